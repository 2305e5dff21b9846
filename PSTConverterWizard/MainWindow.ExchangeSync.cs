/*
 * Connects the form to an Exchange Web Services endpoint through Aspose's EWSClient and hands the
 * upload to a worker thread. Office365Option and ExchangeServerOption check the typed fields and
 * build a client. They store the mailbox info, then either load the mailbox list (all-mailboxes
 * box checked) or call the matching Start method. The Start methods switch to the UI thread if
 * needed, lock the input controls and run workerThread. ResetUi restores controls for currentMode
 * and zeroes the shared counters and flags, and the validation and connection failures call it;
 * MenuItemClicked writes a menu choice into a grid row.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Threading;

//Aspose libriries
using Aspose.Email;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;

//Chilkat 
using Chilkat;

//Sautinsoft
using SautinSoft;

//NReco
using NReco;

//Itext 
using iTextSharp;

//Interop
using System.Reflection;
namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Restores the form after a run or a failure. Callable from any thread, and any exception
        /// inside it is swallowed.
        /// </summary>
        private void ResetUi()
        {
            try 
	        {	        
		        MethodInvoker inv;
                // When the caller is not on the thread that owns the controls, the else branch
                // re-enters this method through Invoke, which blocks until the UI thread has run
                // it.
                if (!hostPanel.InvokeRequired)
                {
                    // Clearing the field only forgets the thread object; it does not stop a thread
                    // that is still running.
                    workerThread = null;
                    backButton.Enabled = true;
                    actionButton.Enabled = true;
                    progressBar.Visible = false;

                    statusLabel.Visible = false;
                    progressLabel.Visible = false;
                    // The default label is set first. The three modes below replace it only when
                    // the all-mailboxes box is checked.
                    actionButton.Text = Bootstrap.StringResources.GetString(11482);
                    if (currentMode == Bootstrap.StringResources.GetString(1569) ||
                        currentMode == Bootstrap.StringResources.GetString(1590) ||
                        currentMode == Bootstrap.StringResources.GetString(1621))
                    {
                        if (allMailboxesCheckBox.Checked)
                        {
                            actionButton.Text = Bootstrap.StringResources.GetString(1666);
                        }
                    }

                    abortRequested = false;
                    modeComboBox.Enabled = true;

                    // Eight modes hide and disable the service selector; every other mode shows
                    // and enables it.
                    if (currentMode == Bootstrap.StringResources.GetString(2573) || currentMode == Bootstrap.StringResources.GetString(2819) ||
                        currentMode == Bootstrap.StringResources.GetString(3177) || currentMode == Bootstrap.StringResources.GetString(3219) ||
                        currentMode == Bootstrap.StringResources.GetString(3269) || currentMode == Bootstrap.StringResources.GetString(3353) ||
                        currentMode == Bootstrap.StringResources.GetString(3427) || currentMode == Bootstrap.StringResources.GetString(3613))
                    {
                        serviceComboBox.Enabled = false;
                        serviceComboBox.Visible = false;
                        serviceLabel.Visible = false;
                    }
                    else
                    {
                        serviceComboBox.Visible = true;
                        serviceLabel.Visible = true;
                        serviceComboBox.Enabled = true;
                    }
                    // This block runs after the one above, so for these nine modes it hides the
                    // service selector again even though the else branch just showed it. It also
                    // drops Client, so the next run must build a new connection, and it shows and
                    // enables the credential fields.
                    if (currentMode == Bootstrap.StringResources.GetString(1569) || currentMode == Bootstrap.StringResources.GetString(3704) ||
                        currentMode == Bootstrap.StringResources.GetString(1590) || currentMode == Bootstrap.StringResources.GetString(1621) ||
                        currentMode == Bootstrap.StringResources.GetString(3910) || currentMode == Bootstrap.StringResources.GetString(3960) ||
                        currentMode == Bootstrap.StringResources.GetString(4018) || currentMode == Bootstrap.StringResources.GetString(4068) ||
                        currentMode == Bootstrap.StringResources.GetString(4114))
                    {
                        Client = null;
                        lastAction = Bootstrap.StringResources.GetString(4172);
                        serviceComboBox.Enabled = false;
                        serviceComboBox.Visible = false;
                        serviceLabel.Visible = false;
                        folderLabel.Visible = false;
                        outputPathTextBox.Visible = false;
                        browseButton2.Visible = false;
                        secondaryLabel.Visible = true;
                        userNameBox.Visible = true;
                        passwordLabel.Visible = true;
                        passwordTextBox.Visible = true;
                        userNameBox.Enabled = true;
                        passwordTextBox.Enabled = true;
                        outputNameTextBox.Enabled = true;
                        emailTextBox.Enabled = true;
                    }

                    // These resets run for every mode. The path text, the folder path and all
                    // counters start from empty and zero, so a following run does not inherit
                    // totals from the last one.
                    outputPathTextBox.Enabled = true;
                    browseButton2.Enabled = true;
                    isExporting = false;
                    isCancelled = false;
                    selectedFolderPath = string.Empty;
                    processedCount = 0;
                    outputPathTextBox.Text = "";
                    errorCount = 0;
                    skippedCount = 0;
                    totalCount = 0;
                }
                else
                {
                    inv = new MethodInvoker(ResetUi);
                    this.Invoke(inv);

                }

            }
	        catch (Exception)
	        {
	        }
        }

        /// <summary>
        /// The context menu's Tag is unboxed as the row index. A null Tag throws
        /// NullReferenceException, and a Tag that is not a boxed int throws InvalidCastException.
        /// </summary>
        private void MenuItemClicked(object sender, EventArgs e)
        {
            ToolStripItem item; 
            if (!(sender is ToolStripItem)) return;

            item = (ToolStripItem)sender;
            // One specific menu entry clears column 1 of that row. Any other item copies its own
            // Text into the cell.
            if (item.Text == Bootstrap.StringResources.GetString(18395))
            {
                resultsGrid.Rows[(int)gridContextMenu.Tag].Cells[1].Value = "";
            }
            else
                resultsGrid.Rows[(int)gridContextMenu.Tag].Cells[1].Value = item.Text;
        }

        /// <summary>
        /// Requires user name and password that are not blank after trimming. The untrimmed text is
        /// what goes into NetworkCredential, with an empty domain.
        /// </summary>
        public void Office365Option()
        {
            string message;
            MessageBoxButtons buttons;
            try
            {
                if (userNameBox.Text.Trim() == string.Empty || passwordTextBox.Text.Trim() == string.Empty)
                {
                    message = Bootstrap.StringResources.GetString(18410);
                    buttons = MessageBoxButtons.OK;
                    System.Windows.Forms.MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Warning);
                    ResetUi();
                    return;
                }

                try
                {
                    // With all mailboxes checked, progress is reported through
                    // HandleSearchProgress(0) and later (1). Otherwise ShowBusyState(-1) is used.
                    if (allMailboxesCheckBox.Checked)
                        HandleSearchProgress(0);
                    else
                        ShowBusyState(-1);
                    NetworkCredential credentials = new NetworkCredential(userNameBox.Text, passwordTextBox.Text, "");
                    // The endpoint comes from a fixed string resource rather than from user input,
                    // unlike the URL that ExchangeServerOption builds.
                    Client = EWSClient.GetEWSClient(Bootstrap.StringResources.GetString(18485), (ICredentials)credentials);
                    // Folder paths given to this client are split on '/'.
                    Client.UseSlashAsFolderSeparator = true;
                    // Fetches the info for the mailbox named by the typed user name. It also
                    // becomes the selected mailbox below.
                    primaryMailboxInfo = Client.GetMailboxInfo(userNameBox.Text);
                    if (Client == null)
                    {
                        message = Bootstrap.StringResources.GetString(18580);
                        buttons = MessageBoxButtons.OK;
                        System.Windows.Forms.MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Warning);
                        ResetUi();
                        return;
                    }
                    selectedMailboxInfo = primaryMailboxInfo;
                    // On success the mailbox list goes into contacts and the method returns
                    // without starting an upload. If GetMailboxes throws, the empty catch lets
                    // control fall through to StartOffice365Sync with mailboxesLoaded left
                    // unchanged.
                    if (allMailboxesCheckBox.Checked)
                    {
                        try
                        {
                            contacts = Client.GetMailboxes();
                            mailboxesLoaded = true;
                            HandleSearchProgress(1);
                            return;
                        }
                        catch
                        {
                        }
                    }
                    else
                        mailboxesLoaded = false;
                }
                catch (Exception)
                {
                    message = Bootstrap.StringResources.GetString(18580);
                    buttons = MessageBoxButtons.OK;
                    System.Windows.Forms.MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Warning);
                    ResetUi(); 
                    return;
                }
                StartOffice365Sync();

            }
            catch (Exception)
            {
                message = Bootstrap.StringResources.GetString(18671);
                buttons = MessageBoxButtons.OK;
                System.Windows.Forms.MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Warning);
                ResetUi();
            }
        }

        /// <summary>
        /// Must run on the UI thread because it edits controls. Calls from other threads are
        /// marshalled through Invoke, as in ResetUi.
        /// </summary>
        private void StartOffice365Sync()
        {
            try
            {
                MethodInvoker invk;
                if (!hostPanel.InvokeRequired)
                {
                    actionButton.Enabled = true;

                    // The worker runs UploadToOffice365 and uses the Client set up by
                    // Office365Option, so that method must finish connecting before this one is
                    // called.
                    workerThread = new Thread(new ThreadStart(UploadToOffice365));
                    if (workerThread != null)
                    {
                        actionButton.Text = Bootstrap.StringResources.GetString(1932);
                        // These controls stay disabled during the run. ResetUi always re-enables
                        // browseButton2, but it re-enables the user and password boxes only in the
                        // nine modes it lists.
                        browseButton2.Enabled = false;
                        userNameBox.Enabled = false;
                        passwordTextBox.Enabled = false;
                    }
                    // A new Thread is a foreground thread by default, so the process stays alive
                    // until the upload returns.
                    workerThread.Start();
                }
                else
                {
                    invk = new MethodInvoker(StartOffice365Sync);
                    this.Invoke(invk);
                }
            }
            catch
            {
                // If creating or starting the thread throws, the form is reset instead of being
                // left with its controls locked.
                ResetUi();
            }
        }

        /// <summary>
        /// Also requires outputNameTextBox, whose text becomes the middle part of the service URL
        /// between two fixed resource strings.
        /// </summary>
        public void ExchangeServerOption()
        {
            string message;
            MessageBoxButtons buttons;
            
            try
            {
                if (userNameBox.Text.Trim() == string.Empty || passwordTextBox.Text.Trim() == string.Empty ||
                   outputNameTextBox.Text.Trim() == string.Empty)
                {
                    message = Bootstrap.StringResources.GetString(18744);
                    buttons = MessageBoxButtons.OK;
                    System.Windows.Forms.MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Warning);
                    ResetUi();
                    return;
                }

                try
                {
                    if (allMailboxesCheckBox.Checked)
                        HandleSearchProgress(0);
                    else
                        ShowBusyState(-1);
                    // The host text is concatenated as typed, without trimming.
                    string exchangeUrl = Bootstrap.StringResources.GetString(18882) + outputNameTextBox.Text + Bootstrap.StringResources.GetString(18899);
                    int separatorIndex;
                    // The second separator is searched only when the first is absent, and in each
                    // case IndexOf returns the first occurrence.
                    separatorIndex = userNameBox.Text.IndexOf(Bootstrap.StringResources.GetString(4210));
                    if(separatorIndex == -1)
                        separatorIndex = userNameBox.Text.IndexOf(Bootstrap.StringResources.GetString(18936));
                    string domain = string.Empty; 
                    string userName = string.Empty;
                    // Example: for a 12-character entry with the separator at index 5, domain is
                    // characters 0–4 and userName is characters 6–11. With no separator, domain
                    // stays empty and the whole text is the user name.
                    if (separatorIndex != -1)
                    {
                        domain = userNameBox.Text.Substring(0, separatorIndex);
                        userName = userNameBox.Text.Substring(separatorIndex + 1);
                    }
                    else
                    {
                        userName = userNameBox.Text;
                    }
                    try
                    {
                        // Only domain and user name are trimmed. The password is passed exactly as
                        // typed.
                        domain = domain.Trim();
                        userName = userName.Trim();
                    }
                    catch
                    { }
                    // Uses the overload that takes user, password and domain separately instead of
                    // an ICredentials object.
                    Client = EWSClient.GetEWSClient(exchangeUrl, userName,passwordTextBox.Text, domain);
                    Client.UseSlashAsFolderSeparator = true;
                    // Without an argument, this returns the info for the mailbox of the signed-in
                    // account.
                    primaryMailboxInfo = Client.GetMailboxInfo();
                    if (Client == null)
                    {
                        message = Bootstrap.StringResources.GetString(18939);
                        buttons = MessageBoxButtons.OK;
                         System.Windows.Forms.MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Warning);
                         ResetUi();
                        return;
                    }
                    selectedMailboxInfo = primaryMailboxInfo;
                    // Same branching as the Office 365 path. When loading the mailbox list fails,
                    // the empty catch lets control fall through to StartExchangeSync.
                    if (allMailboxesCheckBox.Checked)
                    {
                        try
                        {
                            contacts = Client.GetMailboxes();
                            mailboxesLoaded = true;
                            HandleSearchProgress(1);
                            return;
                        }
                        catch
                        {
                        }
                    }
                    else
                        mailboxesLoaded = false;
                }
                catch (Exception)
                {
                    message = Bootstrap.StringResources.GetString(18939);
                    buttons = MessageBoxButtons.OK;
                    System.Windows.Forms.MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Warning);
                    ResetUi(); 
                    return;
                }
                StartExchangeSync();

            }
            catch (Exception)
            {
                message = Bootstrap.StringResources.GetString(18671);
                buttons = MessageBoxButtons.OK;
                System.Windows.Forms.MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Warning);
                ResetUi();

            }
        }

        /// <summary>
        /// Matches StartOffice365Sync, except that the worker runs UploadToExchange and the server
        /// name box is locked as well. ResetUi unlocks that box only in its nine listed modes.
        /// </summary>
        private void StartExchangeSync()
        {
            try
            {
                MethodInvoker invk;
                if (!hostPanel.InvokeRequired)
                {
                    actionButton.Enabled = true;

                    workerThread = new Thread(new ThreadStart(UploadToExchange));
                    if (workerThread != null)
                    {
                        actionButton.Text = Bootstrap.StringResources.GetString(1932);
                        browseButton2.Enabled = false;
                        userNameBox.Enabled = false;
                        passwordTextBox.Enabled = false;
                        outputNameTextBox.Enabled = false;
                    }
                    // Started only after the controls are locked, so the worker never runs while
                    // the credential fields can still be edited.
                    workerThread.Start();
                }
                else
                {
                    invk = new MethodInvoker(StartExchangeSync);
                    this.Invoke(invk);
                }
            }
            catch
            {
                ResetUi();
            }
        }
    }
}
