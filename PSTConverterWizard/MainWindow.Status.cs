/*
 * Loads the source accounts, pairs each target account with one of them, and reports progress and
 * outcome from background work on the form's controls. Background work calls the status methods
 * with integer codes, and each method marshals itself onto the UI thread through Invoke before
 * touching any control. HandleSearchProgress drives the account-pairing flow. Code 0 clears the
 * grid, the label list and the context menu. Code 1 then builds display labels from contacts, or
 * from the accounts chosen in a search dialog, fills one grid row per entry of accountNames, and
 * fills the context menu from displayLabels. Every step swallows its own exceptions, so a failure
 * leaves the UI partly updated and raises no error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Aspose.Email;

using Exception = System.Exception;

namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Copies the combo box selection into namingMode; SelectedIndex is -1 when nothing is
        /// selected, so namingMode can be -1.
        /// </summary>
        private void OnSourceIndexChanged(object sender, EventArgs e)
        {
            namingMode = serviceComboBox.SelectedIndex;
        }

        /// <summary>
        /// Takes a code from the search worker: 0 starts a connection attempt, 1 means the accounts
        /// are loaded and the pairing grid should be built, -1 reports bad credentials, and any
        /// positive value also moves the progress bar.
        /// </summary>
        private void HandleSearchProgress(int value)
        {           
            try
            {                
                // Background threads reach this branch; the call is re-dispatched with the same
                // value to the UI thread, and all control access happens in the else branch.
                if (hostPanel.InvokeRequired)
                {
                    MainWindow.TotalChangedHandler thr = new MainWindow.TotalChangedHandler(HandleSearchProgress);
                    this.Invoke(thr, new object[] { value });
                }
                else
                {

                   
                    progressBar.Visible = true;
                    statusLabel.Visible = true;

                    // A value of 1 also sets the bar to 1 before the grid is built. A value beyond
                    // the bar's Maximum throws here and is caught by the outer handler, which
                    // skips the rest of the method.
                    if (value > 0)
                    {
                        progressBar.Value = value;
                    }
                    
                    try
                    {
                        if (value == 0)
                        {
                            statusLabel.Visible = true;
                            statusLabel.Text = "Connecting to your Exchange...\r\nPlease wait for some time...";
                            backButton.Enabled = false;
                            // Clearing here is a precondition for stage 1, which adds rows and
                            // then indexes them from 0; rows left over from an earlier run would
                            // shift every index.
                            resultsGrid.Rows.Clear();
                            displayLabels.Clear();
                            gridContextMenu.Items.Clear();

                            // The second column's header depends on the selected source type;
                            // other modes keep whatever header the designer set.
                            if (currentMode == "Microsoft Outlook")
                            {
                                this.resultsGrid.Columns[1].HeaderText = "Outlook Account(s)";

                            }
                            else if ((currentMode == "Outlook Web Access") || (currentMode == "Office 365"))
                            {
                                this.resultsGrid.Columns[1].HeaderText = "OWA Account(s)";

                            }
                        }
                        else if (value == 1)
                        {


                            System.Collections.Generic.List<string> strSelectedAccounts = new System.Collections.Generic.List<string>();
                            System.Collections.Generic.List<string> strUserNameOutlook = new System.Collections.Generic.List<string>();

                            // Only large contact sets, 100 or more, go through the search dialog
                            // so the user can pick accounts instead of receiving every contact.
                            if (contacts.Length >= 100)
                            {


                                SearchMails frmSearchMails = new SearchMails(contacts, currentMode);
                                try
                                {
                                    frmSearchMails.strMessageBoxCaption = messageCaption;
                                    frmSearchMails.selectedComboBoxSavingItem = currentMode;
                                }
                                catch
                                {
                                }

                                frmSearchMails.ShowDialog();

                                // The dialog's user-name and account lists are paired by index. A
                                // missing entry throws inside the loop and that pair is skipped,
                                // so labels are built only from complete pairs.
                                if (frmSearchMails.iButtonPressed == 2)
                                {
                                    strUserNameOutlook = frmSearchMails.strUserName;
                                    strSelectedAccounts = frmSearchMails.strAccountsSelected;

                                    for (int i = 0; i < strUserNameOutlook.Count; i++)
                                    {
                                        try
                                        {
                                            #region "get all accounts outlook"

                                            string strEmail = strSelectedAccounts[i];
                                            string strTempUsername = strUserNameOutlook[i];

                                            #endregion

                                            string strDisplayText = strTempUsername + " " + strEmail + "";
                                            displayLabels.Add(strDisplayText);
                                        }
                                        catch
                                        {
                                        }
                                    }

                                 
                                }

                            }

                            // This runs when the dialog was not shown, was closed with another
                            // button, or produced no labels, so every contact becomes a label.
                            if (displayLabels.Count == 0)
                            {
                            

                                for (int i = 0; i < contacts.Length; i++)
                                {

                                    try
                                    {
                                        #region "get all accounts outlook"

                                        // The first address is used unless it starts with "/". In
                                        // that case the second address is taken when one exists,
                                        // and otherwise the slash form is kept.
                                        string strEmail = ((MailAddress)contacts[i].EmailAddresses[0]).Address;

                                        if (strEmail.IndexOf("/", 0, StringComparison.OrdinalIgnoreCase) == 0)
                                        {
                                            if (contacts[i].EmailAddresses.Count > 1)
                                            {
                                                strEmail = ((MailAddress)contacts[i].EmailAddresses[1]).Address;
                                            }

                                        }

                                        string strTempUsername = strEmail;

                                        // Only the text before the first comma is kept; an address
                                        // with no comma passes through whole.
                                        string[] strEmailPlusDomain = strTempUsername.Split(',');
                                        string OutlookAccnt = contacts[i].DisplayName + " " + strEmailPlusDomain[0] + "";
                                        displayLabels.Add(OutlookAccnt);

                                       #endregion
                                    }
                                    catch
                                    {
                                    }

                                }


                            }

                            // Removing and re-inserting moves the summary tab to position 2 so
                            // that the SelectedIndex of 2 below selects it. If fewer than two
                            // other tabs exist, Insert throws and the rest of stage 1 is skipped.
                            mainTabControl.TabPages.Remove(summaryTab);
                            mainTabControl.TabPages.Insert(2, summaryTab);
                            statusLabel.Visible = false;
                            statusLabel.Text = "";
                            progressBar.Visible = false;
                            mainTabControl.SelectedIndex = 2;

                            backButton.Enabled = true;

                            // One row per target account, starting as "Select Account" until a
                            // match is found below; column 2 is always set to "Exported".
                            for (int i = 0; i < accountNames.Count; i++)
                            {
                                try
                                {
                                    resultsGrid.Rows.Add();
                                    resultsGrid.Rows[i].Cells[0].Value = accountNames[i];
                                    resultsGrid.Rows[i].Cells[1].Value = "Select Account";
                                    resultsGrid.Rows[i].Cells[2].Value = "Exported";
                                }
                                catch
                                {

                                }

                            }


                            // Every label becomes a menu entry wired to MenuItemClicked, so the
                            // user can change a row's pairing by hand.
                            ToolStripMenuItem item = null;

                            for (int i = 0; i < displayLabels.Count; i++)
                            {
                                try
                                {

                                   item = (ToolStripMenuItem)gridContextMenu.Items.Add(displayLabels[i]);
                                   item.Click +=new EventHandler(MenuItemClicked);

                                }
                                catch
                                {

                                }
                            }

                               

                            // Matching per row. A label containing the whole account name wins at
                            // once: first case-sensitive, then case-insensitive. Otherwise a label
                            // containing the part before "@" (or before the first "." if there is
                            // no "@") is assigned, and the search keeps going.
                            for (int i = 0; i < accountNames.Count; i++)
                            {
                               try
                               {
                                  string strPrimaryKey = accountNames[i];
                                  
                                    for (int j = 0; j < displayLabels.Count; j++)
                                    {

                                        try
                                        {
                                            string strCurrentOutlookEmail =displayLabels[j];
                                            

                                            // Contains is an ordinal case-sensitive check, so the
                                            // IndexOf branch below catches the same text in
                                            // different case.
                                            if (strCurrentOutlookEmail.Contains(strPrimaryKey))
                                            {
                                                    resultsGrid.Rows[i].Cells[1].Value = strCurrentOutlookEmail;
                                                    break;
                                            }

                                            else if (strCurrentOutlookEmail.IndexOf(strPrimaryKey, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                resultsGrid.Rows[i].Cells[1].Value = strCurrentOutlookEmail;
                                                break;
                                            }

                                            // This prefix step runs only when neither full-name
                                            // check matched this label.
                                            string strcurrentPrimaryKey = strPrimaryKey;

                                            int nIndex = strcurrentPrimaryKey.IndexOf('@');

                                            if (nIndex == -1)
                                            {
                                                nIndex = strcurrentPrimaryKey.IndexOf('.');
                                            }
                                            if (nIndex != -1)
                                            {
                                                strcurrentPrimaryKey = strcurrentPrimaryKey.Substring(0, nIndex);

                                                if (strCurrentOutlookEmail.Contains(strcurrentPrimaryKey))
                                                {
                                                    resultsGrid.Rows[i].Cells[1].Value = strCurrentOutlookEmail;
                                                }
                                                else if(strCurrentOutlookEmail.IndexOf(strcurrentPrimaryKey, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    resultsGrid.Rows[i].Cells[1].Value = strCurrentOutlookEmail;
                                                }
                                            }

                                           
                                        }

                                        catch
                                        {
                                        }

                                    

                                    }

                               }
                               catch
                               {

                               }


                           }

                           
                           
                        }

                        else if (value == -1)
                        {
                            
                            // The grid is left as stage 0 cleared it, and the back button stays
                            // disabled.
                            statusLabel.Visible = true;
                            statusLabel.Text = "Connection to exchange has been terminated because username/password was incorrect!";
                        }

                        
                    }
                    catch (Exception)
                    {
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Receives conversion codes. The first block shows the bar and the label and moves the bar
        /// for positive values. The second block sets the final message: -1 for bad credentials, 0
        /// for success, 1 and other values for completion with losses. -2 leaves the text
        /// unchanged.
        /// </summary>
        private void ShowProgressStatus(int value)
        {
            
            try
            {

                if (hostPanel.InvokeRequired)
                {
                    MainWindow.UpdateTotalHandler thr = new MainWindow.UpdateTotalHandler(ShowProgressStatus);
                    this.Invoke(thr, new object[] { value });
                    
                }
                else
                {
                   
                    progressBar.Visible = true;
                    statusLabel.Visible = true;

                    if (value > 0)
                    {
                        progressBar.Value = value;
                    }

                }

            }
            catch
            {
            }

            // This block repeats the UI-thread check on its own, because it reads a different
            // control from the first block.
            try
            {
                if (statusLabel.InvokeRequired)
                {
                    MainWindow.UpdateTotalHandler thr = new MainWindow.UpdateTotalHandler(ShowProgressStatus);
                    this.Invoke(thr, new object[] { value });

                }

                else if (value == -1)
                {

                    statusLabel.Visible = true;
                    statusLabel.Text = "Connection to exchange has been terminated because username/password was incorrect!";
                }

                

                else if (value == 0)
                {

                    statusLabel.Visible = true;
                    // An empty OutputFolder gives only the success sentence; otherwise the folder
                    // path is appended on a second line.
                    if(OutputFolder.Length > 0)
                        statusLabel.Text = "Conversion has been successfully completed." + "\r\n" + OutputFolder + " folder has the resultant file(s).";
                    else
                        statusLabel.Text = "Conversion has been successfully completed.";
                }

                else if (value == 1)
                {
                    String strLabel = "";
                    // OutputFolder is placed directly before "Conversion is complete." with no
                    // separator, and the count is printed on the next line.
                    strLabel = strLabel + OutputFolder + "Conversion is complete." + "\r\n" + value.ToString() + " may be lost as they could not be parsed properly by Outlook. Please refer to the errors logged in LogFile.txt of Errors folder for these failed emails.";
                    statusLabel.Visible = true;
                    statusLabel.Text = strLabel;
                }
                else if (value != -2)
                {
                    String strLabel = "";
                    strLabel = strLabel + OutputFolder + "Conversion is complete." + "\r\n" + value.ToString() + "Some emails may be lost as they could not be parsed properly by Outlook. Please refer to the errors logged in LogFile.txt of Errors folder for these failed emails.";
                    statusLabel.Visible = true;
                    statusLabel.Text = strLabel;
                }
            }
            catch
            {

            }


        }

        /// <summary>
        /// Shows text on progressLabel, or hides that label when hide is true. Long text is trimmed
        /// so that it keeps its end.
        /// </summary>
        private void SetInfoText(string text, bool hide)
        {
            try
            {
                // Off the UI thread, the call is re-dispatched with both arguments; on the UI
                // thread, the progress bar and the label are made visible before the text is set.
                if (hostPanel.InvokeRequired)
                {
                    MainWindow.StatusUpdateHandler thr = new MainWindow.StatusUpdateHandler(SetInfoText);
                    this.Invoke(thr, new object[] { text, hide });
                }
                else
                {
                    progressBar.Visible = true;
                    progressLabel.Visible = true;
                }
            }
            catch
            {
            }
            
            try
            {
                if (progressLabel.InvokeRequired)
                {
                    MainWindow.StatusUpdateHandler thr = new MainWindow.StatusUpdateHandler(SetInfoText);
                    this.Invoke(thr, new object[] { text, hide });
                }
                else if (hide)
                {
                    progressLabel.Visible = false;
                }
                else
                {
                    progressLabel.Visible = true;
                    string strStatus = text;
                    // Keeps only the last 80 characters behind a "..." prefix. A 100-character
                    // path loses its first 20 characters and is shown as 83 characters.
                    if (strStatus.Length > 80)
                    {
                        strStatus = strStatus.Remove(0, strStatus.Length - 80);
                        strStatus = "..." + strStatus;
                    }
                    progressLabel.Text = strStatus;
                    
                }

            }
            catch
            {
            }
        }



        /// <summary>
        /// Receives error and completion codes: -1 for a network failure, -2 for an inaccessible
        /// resource or unconfigured Outlook, -3 for a Notes-to-PST failure. Other values update the
        /// bar, and 0, 1 and values above 1 also set completion messages in the second block.
        /// </summary>
        private void ShowErrorStatus(int value)
        {
            try
            {
                if (hostPanel.InvokeRequired)
                {
                    MainWindow.ProgressHandler thr = new MainWindow.ProgressHandler(ShowErrorStatus);
                    this.Invoke(thr, new object[] { value });

                }
                else if (value == -1)
                {
                    statusLabel.Visible = true;
                    statusLabel.Text = "Operation has been terminated due to some network issue!!";
                    progressBar.Visible = false;

                }
                else if (value == -2)
                {
                    // The Outlook mode gets its own explanation for code -2; every other mode
                    // reports an inaccessible server resource.
                    statusLabel.Visible = true;

                    if(currentMode == "Microsoft Outlook")
                    {
                        statusLabel.Text = "Conversion terminated because Microsoft Outlook is not configured on your machine. Please configure Microsoft Outlook on your machine before trying conversion.";
                    }
                    else
                    {
                        statusLabel.Text = "Conversion terminated because requested resource is not accessible on the server.";
                    }

                    progressBar.Visible = false;

                }
                else if (value == -3)
                {
                    statusLabel.Visible = true;
                    statusLabel.Text = "Error occured while converting IBM Notes database to PST. Please make sure that you have Micorsoft Office installed on your machine.";

                }
                else
                {
                    progressBar.Visible = true;
                    statusLabel.Visible = true;

                    // Only positive values move the bar, so 0 shows the bar without resetting its
                    // position.
                    if (value > 0)
                    {
                        progressBar.Value = value;
                    }
                }

            }
            catch
            {
            }

            // Second pass over the same codes, on its own UI-thread check. The error cases set the
            // label again (-2 keeps the Outlook mode's own explanation), and 0, 1 and values above 1
            // get completion text that the first block never sets.
            try
            {
                if (statusLabel.InvokeRequired)
                {
                    MainWindow.ProgressHandler thr = new MainWindow.ProgressHandler(ShowErrorStatus);
                    this.Invoke(thr, new object[] { value });
                }
                else if (value == -1)
                {
                    statusLabel.Visible = true;
                    statusLabel.Text = "Operation has been terminated due to some network issue!!";
                    progressBar.Visible = false;
                }
                else if (value == -2)
                {
                    statusLabel.Visible = true;
                    if (currentMode != "Microsoft Outlook")
                        statusLabel.Text = "Conversion terminated because requested resource is not accessible on the server.";
                    progressBar.Visible = false;
                }
                else if (value == -3)
                {
                    statusLabel.Visible = true;
                    statusLabel.Text = "Error occured while converting IBM Notes database to PST. Please make sure that you have Micorsoft Office installed on your machine.";
                }
                else if (value == 0)
                {
                    statusLabel.Visible = true;
                    statusLabel.Text = "Conversion has been successfully completed.";
                }
                else if (value == 1)
                {
                    statusLabel.Visible = true;
                    String strLabel = "";
                    strLabel = strLabel + "Conversion is complete." + "\r\n" + "Some emails may be lost as they could not be parsed properly by Outlook. Please refer to the errors logged in LogFile.txt of Errors folder for these failed emails.";
                    statusLabel.Text = strLabel;
                }
                else if (value > 1)
                {
                    statusLabel.Visible = true;
                    String strLabel = "";
                    // For values above 1 the count begins the second line of the message.
                    strLabel = strLabel + "Conversion is complete." + "\r\n" + value.ToString() + " may be lost as they could not be parsed properly by Outlook. Please refer to the errors logged in LogFile.txt of Errors folder for these failed emails.";
                    statusLabel.Text = strLabel;
                }
            }
            catch
            {
            }

            return;

        }

        /// <summary>
        /// Loads the mail library licence from an embedded Base64 string. Any decoding or licensing
        /// failure is swallowed, and the program carries on without the licence applied.
        /// </summary>
        private void ApplyLicense()
        {
            try
            {
                string strLicenseBase64 = "ASPOSE_LICENSE_BASE64_PLACEHOLDER";
                // FromBase64String throws FormatException on invalid input, which the empty catch
                // absorbs. The bytes are decoded to UTF-8 text and re-encoded into a MemoryStream
                // for SetLicense.
                byte[] licenseBytes = Convert.FromBase64String(strLicenseBase64);
                string strLicense = Encoding.UTF8.GetString(licenseBytes);
                MemoryStream licenseStream = new MemoryStream(Encoding.UTF8.GetBytes(strLicense));
                new Aspose.Email.License().SetLicense(licenseStream);
            }
            catch
            {
            }
        }

    }
}
