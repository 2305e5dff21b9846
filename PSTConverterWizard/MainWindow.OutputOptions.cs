using System;
using Aspose.Email;
using System.IO;
using System.Windows.Forms;
namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Chooses the output location according to currentMode and writes it into
        /// outputPathTextBox. The modes with resource ids 2573 and 3353 go through the save-file
        /// branches. Every other mode takes the folder-dialog branch, which builds a timestamped
        /// folder name. Cancelling any dialog leaves the textbox, lastAction and the path fields as
        /// they were.
        /// </summary>
        private void OnBrowseClick(object sender, EventArgs e)
        {
            // Any mode other than those two falls into the folder-dialog path. Those two modes
            // never create anything on disk here; they only fill in the path text.
            if (this.currentMode != Bootstrap.StringResources.GetString(2573) && this.currentMode != Bootstrap.StringResources.GetString(3353))
            {
                if (this.folderDialog.ShowDialog() == DialogResult.OK)
                {
                    DateTime now = DateTime.Now;
                    // The stamp is the current local time formatted with resource format 2341. The
                    // same format is used in every branch and in InitializeDefaults, so the names
                    // proposed there differ only by the moment they were built.
                    string stamp = now.ToString(Bootstrap.StringResources.GetString(2341));
                    // Forward slashes are turned into backslashes so the stored path uses a single
                    // separator before the separator and stamp are appended.
                    string path = this.folderDialog.SelectedPath.Replace('/', '\\');
                    // The new folder name is the chosen folder plus separator 14802 plus the
                    // stamp. Browsing again at a different stamp value therefore yields a
                    // different folder instead of reusing the old one.
                    path += Bootstrap.StringResources.GetString(14802) + stamp;
                    // Mode 3539 needs both an empty file at the stamped path and a directory
                    // beside it, named with suffix 4256. The folder modes below get only the
                    // directory.
                    if (this.currentMode == Bootstrap.StringResources.GetString(3539))
                    {
                        this.currentMboxPath = path;
                        // File.Create returns an open FileStream, and closing it at once releases
                        // the handle. If a file already exists at that path, it is truncated to
                        // zero length.
                        File.Create(this.currentMboxPath).Close();
                        // After this reassignment currentMboxPath holds the directory path, not
                        // the file path. The file path survives only in the local variable path.
                        this.currentMboxPath = path + Bootstrap.StringResources.GetString(4256);
                        // CreateDirectory does nothing if the folder already exists. Bad paths or
                        // missing permissions throw, and with no try block here the exception
                        // leaves the click handler.
                        Directory.CreateDirectory(this.currentMboxPath);
                        this.outputPathTextBox.Text = this.currentMboxPath;
                    }
                    else
                    {
                        // Folder modes create the target directory as soon as the user browses,
                        // before any conversion starts.
                        Directory.CreateDirectory(path);
                        this.outputPathTextBox.Text = path;
                        // Folder modes record action id 4172, while the save-file branches and
                        // InitializeDefaults record 4265.
                        this.lastAction = Bootstrap.StringResources.GetString(4172);
                    }
                    // Only mode 3539 copies the chosen path into lastOutputPath. For the other
                    // folder modes lastOutputPath keeps whatever value it already had.
                    if (this.currentMode == Bootstrap.StringResources.GetString(3539))
                    {
                        this.lastOutputPath = this.outputPathTextBox.Text;
                    }
                }
            }
            else
            {
                // Mode 2573 can write either into a folder or to a single file, depending on
                // folderModeCheckBox.
                if (this.currentMode == Bootstrap.StringResources.GetString(2573))
                {
                    DateTime now = DateTime.Now;
                    string stamp = now.ToString(Bootstrap.StringResources.GetString(2341));
                    // The default name is prefix 13654 plus the stamp. It is preset on saveDialog
                    // before either dialog opens, so the save dialog suggests it.
                    string defaultName = Bootstrap.StringResources.GetString(13654) + stamp;
                    this.saveDialog.FileName = defaultName;
                    if (this.folderModeCheckBox.Checked)
                    {
                        if (this.folderDialog.ShowDialog() == DialogResult.OK)
                        {
                            // Unlike the general folder branch, no directory is created here; the
                            // stamped folder path is only shown in the textbox.
                            string path = this.folderDialog.SelectedPath.Replace('/', '\\');
                            path += Bootstrap.StringResources.GetString(14802) + stamp;
                            this.outputPathTextBox.Text = path;
                            this.saveDialog.FileName = defaultName;
                            this.lastAction = Bootstrap.StringResources.GetString(4265);
                        }
                    }
                    else
                    {
                        if (this.saveDialog.ShowDialog() == DialogResult.OK)
                        {
                            // saveDialog returns the full path of the chosen file, which is
                            // normalised to backslashes before it is displayed.
                            this.outputPathTextBox.Text = this.saveDialog.FileName.Replace('/', '\\');
                            this.lastAction = Bootstrap.StringResources.GetString(4265);
                            // FileName is restored after a successful pick, so the next opening
                            // suggests the stamped default rather than the path the user just
                            // chose.
                            this.saveDialog.FileName = defaultName;
                        }
                    }
                }
                else
                {
                    // Mode 3353 always writes a single file. It sets the dialog filter from
                    // resource 14226 before showing the dialog.
                    if (this.currentMode == Bootstrap.StringResources.GetString(3353))
                    {
                        DateTime now = DateTime.Now;
                        string stamp = now.ToString(Bootstrap.StringResources.GetString(2341));
                        string defaultName = Bootstrap.StringResources.GetString(13654) + stamp;
                        this.saveDialog.FileName = defaultName;
                        // The filter is not reset in this method, so it stays on saveDialog for
                        // any later opening from the mode-2573 branch.
                        this.saveDialog.Filter = Bootstrap.StringResources.GetString(14226);
                        if (this.saveDialog.ShowDialog() == DialogResult.OK)
                        {
                            this.outputPathTextBox.Text = this.saveDialog.FileName.Replace('/', '\\');
                            this.lastAction = Bootstrap.StringResources.GetString(4265);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets the output options to their first entries, hides the service selector and
        /// proposes a Desktop-based default path. It returns false if any step inside the try
        /// throws; the steps after the failing one are then skipped. The secondaryComboBox reset
        /// runs outside the try, so an exception there escapes the method.
        /// </summary>
        private bool InitializeDefaults()
        {
            bool result = true;
            try
            {
                // Setting SelectedIndex to 0 throws ArgumentOutOfRangeException when the combo box
                // has no items. That lands in the catch, and the method returns false.
                this.formatComboBox.SelectedIndex = 0;
                this.namingMode = 0;
                this.serviceComboBox.SelectedIndex = 0;
                this.modeComboBox.SelectedIndex = 0;
                this.modeIndex = 0;
                this.serviceComboBox.Enabled = false;
                this.serviceComboBox.Visible = false;
                this.serviceLabel.Visible = false;
                // The Desktop folder is the starting point both for the textbox and for the save
                // dialog's initial directory.
                this.outputPathTextBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                this.saveDialog.InitialDirectory = this.outputPathTextBox.Text;
                this.lastAction = Bootstrap.StringResources.GetString(4265);
                DateTime now = DateTime.Now;
                string stamp = now.ToString(Bootstrap.StringResources.GetString(2341));
                string defaultName = Bootstrap.StringResources.GetString(13654) + stamp;
                this.saveDialog.FileName = defaultName;
                // When folder mode is off, a full file path is proposed. For example, Desktop +
                // separator 4210 + defaultName + suffix 13673.
                bool matched = this.folderModeCheckBox.Checked;
                if (!matched)
                {
                    this.outputPathTextBox.Text = this.outputPathTextBox.Text + Bootstrap.StringResources.GetString(4210) + defaultName + Bootstrap.StringResources.GetString(13673);
                }
                this.allMailboxesCheckBox.Enabled = true;
                this.folderModeCheckBox.Enabled = true;
                this.extraOptionCheckBox.Enabled = false;
                this.secondaryComboBox.Enabled = false;
                // The flag variable is reused here. When itemsLoaded is false, the mode list is
                // rebuilt with 21 entries whose order fixes each mode's index. itemsLoaded is not
                // set in this method, so the rebuild repeats on each call while it stays false,
                // and Clear prevents duplicate entries.
                matched = !this.itemsLoaded;
                if (matched)
                {
                    this.modeComboBox.Items.Clear();
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(2573));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(2689));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(2647));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(2731));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(2777));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(3311));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(2819));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(2865));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(2911));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(2953));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(2995));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(3037));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(3079));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(3539));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(3219));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(3269));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(3177));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(3910));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(4018));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(1569));
                    this.modeComboBox.Items.Add(Bootstrap.StringResources.GetString(3704));
                    // Clear sets the selection to -1, so the first mode is reselected after the
                    // list is refilled.
                    this.modeComboBox.SelectedIndex = 0;
                }
            }
            catch
            {
                // The exception is swallowed, and the caller learns only that initialisation
                // failed.
                result = false;
            }
            this.secondaryComboBox.SelectedIndex = 0;
            return result;
        }

        /// <summary>
        /// Builds a base file name, with no extension, for one message from namingMode 0 to 10. Any
        /// other namingMode yields an empty string. A subject, sender or date part that cannot be
        /// read stays empty instead of failing the whole name.
        /// </summary>
        private string BuildFileName(MailMessage message, int messageIndex, string sourcePath)
        {
            string fileName = string.Empty;
            string subject = string.Empty;
            string sender = string.Empty;
            string day = string.Empty;
            string month = string.Empty;
            string year = string.Empty;
            string hour = string.Empty;
            string minute = string.Empty;
            string second = string.Empty;
            try
            {
                // A null Subject throws on Length and leaves subject empty. Trim runs before the
                // replacements, so only inner tabs and newlines become underscores. Characters not
                // allowed in Windows file names are mapped to '_', for example "Re: Q1?" becomes
                // "Re_ Q1_".
                if (message.Subject.Length > 0)
                {
                    subject = message.Subject;
                    subject = subject.Trim();
                    subject = subject.Replace(':', '_');
                    subject = subject.Replace('*', '_');
                    subject = subject.Replace('?', '_');
                    subject = subject.Replace('>', '_');
                    subject = subject.Replace('<', '_');
                    subject = subject.Replace('|', '_');
                    subject = subject.Replace('"', '_');
                    subject = subject.Replace('\\', '_');
                    subject = subject.Replace('/', '_');
                    subject = subject.Replace('\t', '_');
                    subject = subject.Replace('\n', '_');
                }
            }
            catch
            {
            }
            try
            {
                // A null From throws inside the try and leaves sender empty. The address string
                // gets the same character mapping as the subject, so characters such as < > and "
                // become underscores.
                if (message.From.ToString().Length > 0)
                {
                    sender = message.From.ToString();
                    sender = sender.Trim();
                    sender = sender.Replace(':', '_');
                    sender = sender.Replace('*', '_');
                    sender = sender.Replace('?', '_');
                    sender = sender.Replace('>', '_');
                    sender = sender.Replace('<', '_');
                    sender = sender.Replace('|', '_');
                    sender = sender.Replace('"', '_');
                    sender = sender.Replace('\\', '_');
                    sender = sender.Replace('/', '_');
                    sender = sender.Replace('\t', '_');
                    sender = sender.Replace('\n', '_');
                }
            }
            catch
            {
            }
            try
            {
                // The parts are unpadded, so 5 March at 09:07:03 gives day "5", month "3", hour
                // "9", minute "7", second "3". If one access throws, the parts set before it keep
                // their values.
                day = message.Date.Day.ToString();
                month = message.Date.Month.ToString();
                year = message.Date.Year.ToString();
                hour = message.Date.Hour.ToString();
                minute = message.Date.Minute.ToString();
                second = message.Date.Second.ToString();
            }
            catch
            {
            }
            // Mode 0 ignores the message and uses the source file's name without its last
            // extension. For example, "C:\mail\box.pst" gives "box" and "a.b.pst" gives "a.b". A
            // path with no backslash leaves the name empty.
            if (this.namingMode == 0)
            {
                string baseName = string.Empty;
                int position = sourcePath.LastIndexOf('\\');
                if (position != -1)
                {
                    baseName = sourcePath.Substring(position + 1);
                    position = baseName.LastIndexOf('.');
                    if (position != -1)
                    {
                        baseName = baseName.Substring(0, position);
                    }
                }
                fileName = baseName;
            }
            else
            {
                if (this.namingMode == 1)
                {
                    // Separator 5781 joins fields and separator 11106 joins date parts. Each mode
                    // differs only in field order and in which parts it includes.
                    fileName = subject + Bootstrap.StringResources.GetString(5781) + day + Bootstrap.StringResources.GetString(11106) + month + Bootstrap.StringResources.GetString(11106) + year;
                }
                else
                {
                    if (this.namingMode == 2)
                    {
                        fileName = sender + Bootstrap.StringResources.GetString(5781) + subject + Bootstrap.StringResources.GetString(5781) + year + Bootstrap.StringResources.GetString(11106) + month + Bootstrap.StringResources.GetString(11106) + day;
                    }
                    else
                    {
                        if (this.namingMode == 3)
                        {
                            fileName = sender + Bootstrap.StringResources.GetString(5781) + subject + Bootstrap.StringResources.GetString(5781) + day + Bootstrap.StringResources.GetString(11106) + month + Bootstrap.StringResources.GetString(11106) + year;
                        }
                        else
                        {
                            if (this.namingMode == 4)
                            {
                                fileName = day + Bootstrap.StringResources.GetString(11106) + month + Bootstrap.StringResources.GetString(11106) + year + Bootstrap.StringResources.GetString(5781) + sender + Bootstrap.StringResources.GetString(5781) + subject;
                            }
                            else
                            {
                                if (this.namingMode == 5)
                                {
                                    // Mode 5 puts separator 21167 between the date and the hour,
                                    // then joins hour, minute and second with 5781.
                                    fileName = year + Bootstrap.StringResources.GetString(11106) + month + Bootstrap.StringResources.GetString(11106) + day + Bootstrap.StringResources.GetString(21167) + hour + Bootstrap.StringResources.GetString(5781) + minute + Bootstrap.StringResources.GetString(5781) + second + Bootstrap.StringResources.GetString(5781) + sender + Bootstrap.StringResources.GetString(5781) + subject;
                                }
                                else
                                {
                                    if (this.namingMode == 6)
                                    {
                                        // Hour and minute are joined with no separator and no
                                        // padding, so 09:05 becomes "95".
                                        fileName = year + Bootstrap.StringResources.GetString(11106) + month + Bootstrap.StringResources.GetString(11106) + day + Bootstrap.StringResources.GetString(11106) + hour + minute;
                                    }
                                    else
                                    {
                                        if (this.namingMode == 7)
                                        {
                                            // Mode 7 is mode 6 with the sender placed in front.
                                            fileName = sender + Bootstrap.StringResources.GetString(5781) + year + Bootstrap.StringResources.GetString(11106) + month + Bootstrap.StringResources.GetString(11106) + day + Bootstrap.StringResources.GetString(11106) + hour + minute;
                                        }
                                        else
                                        {
                                            if (this.namingMode == 8)
                                            {
                                                fileName = month + Bootstrap.StringResources.GetString(11106) + day + Bootstrap.StringResources.GetString(11106) + year + Bootstrap.StringResources.GetString(5781) + subject + Bootstrap.StringResources.GetString(5781) + sender;
                                            }
                                            else
                                            {
                                                if (this.namingMode == 9)
                                                {
                                                    fileName = year + Bootstrap.StringResources.GetString(11106) + month + Bootstrap.StringResources.GetString(11106) + day + Bootstrap.StringResources.GetString(5781) + sender + Bootstrap.StringResources.GetString(5781) + subject;
                                                }
                                                else
                                                {
                                                    if (this.namingMode == 10)
                                                    {
                                                        // Mode 10 depends only on the index passed in, not
                                                        // on anything in the message.
                                                        fileName = messageIndex.ToString();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The name goes back without an extension and with no length limit applied. It is
            // empty for an unknown namingMode and in the mode-0 case without a backslash.
            return fileName;
        }
    }
}
