/*
 * Adapts the converter form's controls to whichever entry is selected in modeComboBox, and fills
 * in a default output location for it. Each call first puts the shared controls back to a common
 * baseline, then reads the selected item's text and compares it with strings from StringResources
 * to pick one of several layouts. One layout asks for a file to save, one asks for credentials,
 * and the rest work with folders and services. The handler also writes the modeIndex, currentMode,
 * lastAction, userFolderFound and lastOutputPath fields, which keep their values after it returns.
 */
namespace PSTConverterWizard
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using Bootstrap;

    public partial class MainWindow : Form
    {
        private void UpdateConverterState(object sender, EventArgs e)
        {
            // Baseline reset: later branches only switch on what their mode needs, so these lines
            // keep a control left visible or checked by the previous mode from carrying over. Note
            // that sameLocationCheckBox is unchecked here and outputPathTextBox is emptied.
            actionButton.Text = StringResources.GetString(1508);
            outputNameLabel.Visible = false;
            outputNameTextBox.Visible = false;
            allMailboxesLabel.Visible = false;
            allMailboxesCheckBox.Visible = false;
            outputPathTextBox.Text = "";
            browseButton2.Enabled = true;
            sameLocationCheckBox.Checked = false;
            nestedFoldersCheckBox.Visible = false;
            imapCheckBox.Visible = false;
            folderModeCheckBox.Text = StringResources.GetString(7334);
            enableFormatCheckBox.Visible = false;
            formatComboBox.Visible = false;
            enableFormatCheckBox.Enabled = false;
            formatComboBox.Enabled = false;
            projectLinkLabel.Visible = false;
            subfoldersCheckBox.Visible = false;
            selectAllCheckBox.Visible = false;
            // The summary tab is taken out of the tab control on every mode change, although the
            // branches below still set its Text.
            mainTabControl.TabPages.Remove(summaryTab);

            // A mode must be selected: if SelectedIndex is -1, the Items indexer throws instead of
            // returning a value.
            modeIndex = modeComboBox.SelectedIndex;
            currentMode = modeComboBox.Items[modeIndex].ToString();
            // Modes are told apart by their display text, so each combo item must match its
            // StringResources string exactly. Any text that matches none of the compared strings
            // ends up in the final else branch, which uses the service/folder layout.
            if (currentMode == StringResources.GetString(2573))
            {
                folderLabel.Visible = true;
                outputPathTextBox.Visible = true;
                browseButton2.Visible = true;
                secondaryLabel.Visible = false;
                userNameBox.Visible = false;
                passwordLabel.Visible = false;
                passwordTextBox.Visible = false;
                outputNameLabel.Visible = false;
                emailLabel.Visible = false;
                outputNameTextBox.Visible = false;
                emailTextBox.Visible = false;
                folderModeCheckBox.Visible = true;
                enableFormatCheckBox.Visible = true;
                formatComboBox.Visible = true;
                enableFormatCheckBox.Enabled = true;
                // The format combo follows the current state of its enabling checkbox, because the
                // reset at the top disabled it unconditionally.
                if (enableFormatCheckBox.Checked == true)
                    formatComboBox.Enabled = true;
                else
                    formatComboBox.Enabled = false;
                sameLocationCheckBox.Visible = false;
                serviceComboBox.Enabled = false;
                serviceComboBox.Visible = false;
                serviceLabel.Visible = false;
                // InitialDirectory gets the bare Desktop folder before the file name is added to
                // the text box further down.
                outputPathTextBox.Text = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                saveDialog.InitialDirectory = outputPathTextBox.Text;
                // In the code shown, the two save-file layouts set lastAction to string 4265, and
                // every other layout sets it to string 4172.
                lastAction = StringResources.GetString(4265);
                saveDialog.Filter = StringResources.GetString(13166);
                DateTime now = DateTime.Now;
                // The timestamp format comes from string 2341, so file and folder names change
                // with each call.
                string dateNow = now.ToString(StringResources.GetString(2341));
                string strfile = StringResources.GetString(13654) + dateNow;
                saveDialog.FileName = strfile;
                // Example: with Desktop folder D and timestamp T, the text becomes D, then string
                // 4210, then string 13654 followed by T, then string 13673. The dialog gets only
                // the middle part as its FileName.
                outputPathTextBox.Text = outputPathTextBox.Text + StringResources.GetString(4210) + strfile + StringResources.GetString(13673);
                folderModeCheckBox.Enabled = true;
                extraOptionCheckBox.Enabled = true;
                secondaryComboBox.Enabled = true;
                allMailboxesCheckBox.Enabled = false;
            }
            else
            {
                folderModeCheckBox.Visible = false;
                enableFormatCheckBox.Visible = false;
                formatComboBox.Visible = false;
                enableFormatCheckBox.Enabled = false;
                formatComboBox.Enabled = false;
                allMailboxesCheckBox.Enabled = true;
                folderModeCheckBox.Enabled = false;
                extraOptionCheckBox.Enabled = false;
                secondaryComboBox.Enabled = false;

                // These nine modes share the credential layout, with secondaryLabel, userNameBox
                // and passwordTextBox shown. The inner chain first sets the per-mode captions and
                // options, and the common settings follow it.
                if (currentMode == StringResources.GetString(1569)
                    || currentMode == StringResources.GetString(3704)
                    || currentMode == StringResources.GetString(1590)
                    || currentMode == StringResources.GetString(1621)
                    || currentMode == StringResources.GetString(3910)
                    || currentMode == StringResources.GetString(3960)
                    || currentMode == StringResources.GetString(4018)
                    || currentMode == StringResources.GetString(4114)
                    || currentMode == StringResources.GetString(4068))
                {
                    if (currentMode == StringResources.GetString(1569))
                    {
                        summaryTab.Text = StringResources.GetString(13682);
                        detailsTab.Text = StringResources.GetString(13713);
                        secondaryLabel.Text = StringResources.GetString(13762);
                        nestedFoldersCheckBox.Visible = true;
                        enableFormatCheckBox.Visible = true;
                        formatComboBox.Visible = true;
                        enableFormatCheckBox.Enabled = true;
                        if (enableFormatCheckBox.Checked == true)
                            formatComboBox.Enabled = true;
                        else
                            formatComboBox.Enabled = false;
                        // The all-mailboxes option is offered only when multipleUsersFound is set.
                        // Otherwise it is unchecked, so a check left over from earlier cannot act
                        // while the box is hidden. The action button caption changes only while
                        // the box is both offered and checked.
                        if (multipleUsersFound)
                        {
                            allMailboxesCheckBox.Visible = true;
                            allMailboxesLabel.Visible = true;
                            allMailboxesLabel.Text = StringResources.GetString(13807);
                            if (allMailboxesCheckBox.Checked == true)
                                actionButton.Text = StringResources.GetString(1666);
                        }
                        else { allMailboxesCheckBox.Checked = false; }
                        // Each time this mode is applied, subfolders is forced on and select-all
                        // is forced off, which overwrites whatever the user had chosen.
                        subfoldersCheckBox.Visible = true;
                        selectAllCheckBox.Visible = true;
                        subfoldersCheckBox.Checked = true;
                        selectAllCheckBox.Checked = false;
                    }
                    else if (currentMode == StringResources.GetString(3704))
                    {
                        // This mode changes only the caption. It gets none of the nested-folder,
                        // format or subfolder options.
                        secondaryLabel.Text = StringResources.GetString(8308);
                    }
                    else if (currentMode == StringResources.GetString(1590)
                        || currentMode == StringResources.GetString(1621))
                    {
                        // Same option set as the first mode in this chain. Only the secondaryLabel
                        // and allMailboxesLabel captions differ.
                        summaryTab.Text = StringResources.GetString(13682);
                        detailsTab.Text = StringResources.GetString(13713);
                        secondaryLabel.Text = StringResources.GetString(13941);
                        nestedFoldersCheckBox.Visible = true;
                        enableFormatCheckBox.Visible = true;
                        formatComboBox.Visible = true;
                        enableFormatCheckBox.Enabled = true;
                        if (enableFormatCheckBox.Checked == true)
                            formatComboBox.Enabled = true;
                        else
                            formatComboBox.Enabled = false;
                        if (multipleUsersFound)
                        {
                            allMailboxesCheckBox.Visible = true;
                            allMailboxesLabel.Visible = true;
                            allMailboxesLabel.Text = StringResources.GetString(6353);
                            if (allMailboxesCheckBox.Checked == true)
                                actionButton.Text = StringResources.GetString(1666);
                        }
                        else { allMailboxesCheckBox.Checked = false; }
                        subfoldersCheckBox.Visible = true;
                        selectAllCheckBox.Visible = true;
                        subfoldersCheckBox.Checked = true;
                        selectAllCheckBox.Checked = false;
                    }
                    else if (currentMode == StringResources.GetString(3910))
                    {
                        secondaryLabel.Text = StringResources.GetString(13978);
                        // projectLinkLabel was hidden by the reset, and only this mode and the
                        // next one show it again.
                        projectLinkLabel.Visible = true;
                    }
                    else if (currentMode == StringResources.GetString(3960))
                    {
                        secondaryLabel.Text = StringResources.GetString(14027);
                        projectLinkLabel.Visible = true;
                    }
                    else if (currentMode == StringResources.GetString(4018))
                    {
                        secondaryLabel.Text = StringResources.GetString(14080);
                    }
                    else if (currentMode == StringResources.GetString(4068)
                        || currentMode == StringResources.GetString(4114))
                    {
                        secondaryLabel.Text = StringResources.GetString(14125);
                    }
                    // The settings below apply to all nine modes in the group, after the per-mode
                    // captions have been set.
                    lastAction = StringResources.GetString(4172);
                    sameLocationCheckBox.Visible = false;
                    serviceComboBox.Enabled = false;
                    serviceComboBox.Visible = false;
                    serviceLabel.Visible = false;
                    // imapCheckBox stays hidden for the first four modes of the group and is shown
                    // for the other five.
                    if (currentMode == StringResources.GetString(1569)
                        || currentMode == StringResources.GetString(3704)
                        || currentMode == StringResources.GetString(1590)
                        || currentMode == StringResources.GetString(1621))
                        imapCheckBox.Visible = false;
                    else
                        imapCheckBox.Visible = true;
                    // Credential entry takes the place of the folder picker, so the path box and
                    // its browse button are hidden.
                    folderLabel.Visible = false;
                    outputPathTextBox.Visible = false;
                    browseButton2.Visible = false;
                    secondaryLabel.Visible = true;
                    userNameBox.Visible = true;
                    passwordLabel.Visible = true;
                    passwordTextBox.Visible = true;
                    DateTime now = DateTime.Now;
                    string dateNow = now.ToString(StringResources.GetString(2341));
                    // The path box is hidden for these modes, but it still receives a bare
                    // timestamp, which other code can read from its Text.
                    outputPathTextBox.Text = dateNow;
                    // Disabled by default here, even though the else branch above enabled it. Only
                    // the three modes below that support it enable it again.
                    allMailboxesCheckBox.Enabled = false;
                    if (currentMode == StringResources.GetString(1569))
                    {
                        allMailboxesCheckBox.Enabled = true;
                    }
                    else if (currentMode == StringResources.GetString(1590)
                        || currentMode == StringResources.GetString(1621))
                    {
                        // These two modes ask for a name, with caption 14168, but not an email
                        // address. The next pair asks for both, and the remaining modes hide both
                        // fields.
                        outputNameLabel.Visible = true;
                        outputNameLabel.Text = StringResources.GetString(14168);
                        outputNameTextBox.Visible = true;
                        emailLabel.Visible = false;
                        emailTextBox.Visible = false;
                        allMailboxesCheckBox.Enabled = true;
                    }
                    else if (currentMode == StringResources.GetString(4068)
                        || currentMode == StringResources.GetString(4114))
                    {
                        outputNameLabel.Visible = true;
                        outputNameLabel.Text = StringResources.GetString(14195);
                        emailLabel.Visible = true;
                        outputNameTextBox.Visible = true;
                        emailTextBox.Visible = true;
                    }
                    else
                    {
                        outputNameLabel.Visible = false;
                        emailLabel.Visible = false;
                        outputNameTextBox.Visible = false;
                        emailTextBox.Visible = false;
                    }
                }
                else if (currentMode == StringResources.GetString(3353))
                {
                    // This save-file layout matches the first branch's path and dialog setup but
                    // uses filter 14226 and suffix 14257. The format and folder-mode controls stay
                    // hidden from the earlier resets.
                    folderLabel.Visible = true;
                    outputPathTextBox.Visible = true;
                    browseButton2.Visible = true;
                    secondaryLabel.Visible = false;
                    userNameBox.Visible = false;
                    passwordLabel.Visible = false;
                    passwordTextBox.Visible = false;
                    outputNameLabel.Visible = false;
                    emailLabel.Visible = false;
                    outputNameTextBox.Visible = false;
                    emailTextBox.Visible = false;
                    sameLocationCheckBox.Visible = false;
                    serviceComboBox.Enabled = false;
                    serviceComboBox.Visible = false;
                    serviceLabel.Visible = false;
                    outputPathTextBox.Text = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    saveDialog.InitialDirectory = outputPathTextBox.Text;
                    lastAction = StringResources.GetString(4265);
                    DateTime now = DateTime.Now;
                    string dateNow = now.ToString(StringResources.GetString(2341));
                    string strfile = StringResources.GetString(13654) + dateNow;
                    saveDialog.FileName = strfile;
                    saveDialog.Filter = StringResources.GetString(14226);
                    outputPathTextBox.Text = outputPathTextBox.Text + StringResources.GetString(4210) + strfile + StringResources.GetString(14257);
                    allMailboxesCheckBox.Enabled = false;
                }
                else
                {
                    // Default folder/service layout. The branches below narrow it by hiding the
                    // service controls for modes that do not use them.
                    serviceComboBox.Enabled = true;
                    serviceComboBox.Visible = true;
                    serviceLabel.Visible = true;
                    folderLabel.Visible = true;
                    outputPathTextBox.Visible = true;
                    browseButton2.Visible = true;
                    secondaryLabel.Visible = false;
                    userNameBox.Visible = false;
                    passwordLabel.Visible = false;
                    passwordTextBox.Visible = false;
                    outputNameLabel.Visible = false;
                    emailLabel.Visible = false;
                    outputNameTextBox.Visible = false;
                    emailTextBox.Visible = false;
                    if (currentMode == StringResources.GetString(3539))
                    {
                        // This mode works on a per-user folder under ApplicationData, so the
                        // service controls shown just above are hidden again. userFolderFound
                        // starts out false until a folder is found.
                        allMailboxesCheckBox.Enabled = false;
                        sameLocationCheckBox.Visible = false;
                        userFolderFound = false;
                        serviceComboBox.Enabled = false;
                        serviceComboBox.Visible = false;
                        serviceLabel.Visible = false;

                        string strAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        strAppDataFolder = strAppDataFolder + StringResources.GetString(14266);
                        // When the base folder is missing, the handler warns and returns early.
                        // outputPathTextBox stays empty, and lastAction keeps whatever value it
                        // had before.
                        if (!Directory.Exists(strAppDataFolder))
                        {
                            string strMsg = StringResources.GetString(14309);
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            DialogResult result = MessageBox.Show(strMsg, messageCaption, buttons, MessageBoxIcon.Warning);
                            return;
                        }
                        // Takes the second line of the settings file as the user name; the first
                        // line is read and not used. If the file has no second line, the name is
                        // empty. Any read failure is caught, which also leaves the name empty and
                        // sends the search to the directory scan below.
                        string strCurrentUser = string.Empty;
                        try
                        {
                            string strFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                            strFilePath = strFilePath + StringResources.GetString(14449);
                            using (StreamReader settingsFile = new StreamReader(strFilePath))
                            {
                                string strfirstline = settingsFile.ReadLine();
                                strCurrentUser = settingsFile.ReadLine() ?? string.Empty;
                                // Every occurrence of string 14500 is stripped from the name
                                // before it is used as a folder name.
                                strCurrentUser = strCurrentUser.Replace(StringResources.GetString(14500), "");
                            }
                        }
                        catch { }
                        lastAction = StringResources.GetString(4172);
                        DirectoryInfo d = new DirectoryInfo(strAppDataFolder);
                        string strLocalUserFolder = string.Empty;
                        // The name is used only if it is non-empty and a folder with that name
                        // exists. An empty name always falls through to the scan, even if the
                        // combined path exists.
                        if (Directory.Exists(strAppDataFolder + StringResources.GetString(4210) + strCurrentUser) && strCurrentUser.Length > 0)
                        {
                            strLocalUserFolder = strAppDataFolder + StringResources.GetString(4210) + strCurrentUser;
                        }
                        else
                        {
                            // Fallback: the first subfolder whose name ends with string 14535
                            // wins. EnumerateDirectories does not guarantee an order, so when
                            // several folders match, the file system decides which one is picked.
                            foreach (var dir in d.EnumerateDirectories())
                            {
                                if (dir.Name.EndsWith(StringResources.GetString(14535)))
                                {
                                    strLocalUserFolder = dir.FullName;
                                    break;
                                }
                            }
                        }
                        // An empty result means neither lookup found a folder. The user gets a
                        // warning, userFolderFound stays false, and the path box stays empty.
                        if (strLocalUserFolder.Length > 0)
                        {
                            userFolderFound = true;
                            // String 14552 is appended to the chosen user folder. The result
                            // becomes both lastOutputPath and the visible output path.
                            strLocalUserFolder = strLocalUserFolder + StringResources.GetString(14552);
                            lastOutputPath = strLocalUserFolder;
                            outputPathTextBox.Text = lastOutputPath;
                        }
                        else
                        {
                            string strMsg = StringResources.GetString(14591);
                            MessageBoxButtons buttons = MessageBoxButtons.OK;
                            DialogResult result = MessageBox.Show(strMsg, messageCaption, buttons, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        // These six modes do not use the service combo or the same-location
                        // option. Every other mode in this branch shows both.
                        if (currentMode == StringResources.GetString(2819)
                            || currentMode == StringResources.GetString(3177)
                            || currentMode == StringResources.GetString(3219)
                            || currentMode == StringResources.GetString(3269)
                            || currentMode == StringResources.GetString(3427)
                            || currentMode == StringResources.GetString(3613))
                        {
                            serviceComboBox.Enabled = false;
                            serviceComboBox.Visible = false;
                            serviceLabel.Visible = false;
                            sameLocationCheckBox.Visible = false;
                        }
                        else
                        {
                            serviceComboBox.Enabled = true;
                            serviceComboBox.Visible = true;
                            serviceLabel.Visible = true;
                            sameLocationCheckBox.Visible = true;
                        }
                        // This mode reuses folderModeCheckBox with its own caption. The reset at
                        // the top restores caption 7334 on the next call.
                        if (currentMode == StringResources.GetString(3427))
                        {
                            folderModeCheckBox.Text = StringResources.GetString(14759);
                            folderModeCheckBox.Visible = true;
                            folderModeCheckBox.Enabled = true;
                        }
                        // This mode keeps the service combo but hides the same-location option.
                        if (currentMode == StringResources.GetString(3481))
                            sameLocationCheckBox.Visible = false;
                        if (sameLocationCheckBox.Checked)
                        {
                            int lastSeparator = strSourceDirectory.LastIndexOf('\\');
                            if (lastSeparator != -1)
                                outputPathTextBox.Text = strSourceDirectory.Substring(0, lastSeparator);
                            else
                                outputPathTextBox.Text = strSourceDirectory;
                            lastAction = StringResources.GetString(4172);
                            browseButton2.Enabled = false;
                        }
                        else
                        {
                            // Default output folder: the Desktop path with string 14802 and the
                            // timestamp appended. browseButton2 stays enabled from the reset so
                            // the user can pick a different folder.
                            DateTime now = DateTime.Now;
                            string dateNow = now.ToString(StringResources.GetString(2341));
                            String strFolderName = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                            strFolderName = strFolderName + string.Concat(StringResources.GetString(14802), dateNow);
                            outputPathTextBox.Text = strFolderName;
                            lastAction = StringResources.GetString(4172);
                        }
                    }
                }
            }
        }
    }
}
