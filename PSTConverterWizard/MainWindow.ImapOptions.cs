/*
 * Checks mail account credentials for the IMAP-style modes and, when they work, starts the
 * conversion on a new thread. OnWorkerDoWork chooses a path from currentMode and imapCheckBox.
 * IMAPOption tests the login with Chilkat.Imap. GmailOption tests it with an Aspose ImapClient,
 * which also makes sure the output folder exists on the server. Both read the credential boxes
 * and, for the last two modes, the server and port boxes, and store server, port, user name and
 * password in the form's fields. On success they hand off to BeginImapConversion or
 * BeginGmailConversion, which run on the form's thread, disable the inputs and start
 * ConvertToImapFolders.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net.Mail;
using Aspose.Email.Clients.Imap;
using System.Threading;
using Bootstrap;

namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Checks the credentials with a real SSL login through Chilkat.Imap, and only starts the
        /// conversion if that login succeeds.
        /// </summary>
        public void IMAPOption()
        {

            try
            {
                // Trim makes whitespace-only input count as empty. The warning depends on the
                // mode, and if currentMode matches none of the five mode strings, errorMessage
                // stays empty and an empty warning is shown.
                if (userNameBox.Text.Trim() == string.Empty || passwordTextBox.Text.Trim() == string.Empty)
                {


                    string errorMessage = string.Empty;

                    if (currentMode == StringResources.GetString(3910))
                    {
                        errorMessage = StringResources.GetString(19056);
                    }
                    else if (currentMode == StringResources.GetString(3960))
                    {
                        errorMessage = StringResources.GetString(19151);
                    }
                    else if (currentMode == StringResources.GetString(4018))
                    {
                        errorMessage = StringResources.GetString(19250);
                    }
                    else if ((currentMode == StringResources.GetString(4068)) || (currentMode == StringResources.GetString(4114)))
                    {
                        errorMessage = StringResources.GetString(19345);
                    }

                    MessageBox.Show(errorMessage, messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    ResetUi();
                    return;
                }


                // Validate IMAP account settings
                Chilkat.Imap ImapLicence;
                bool licenceIM;
                try
                {
                    // The component has to be unlocked with the resource key before it is used. A
                    // false result and an exception both end the run with the same error message.
                    ImapLicence = new Chilkat.Imap();
                    licenceIM = ImapLicence.UnlockComponent(StringResources.GetString(19440));
                    if (!licenceIM)
                    {
                        DialogResult result = MessageBox.Show(StringResources.GetString(19495), messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                catch
                {
                    DialogResult result = MessageBox.Show(StringResources.GetString(19495), messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                string Foldername = outputPathTextBox.Text;
                try
                {
                    ShowBusyState(-1);
                    string AccountName = string.Empty;
                    // The first two modes share one fixed server, and mode 4018 uses another. Both
                    // use port 993, the standard port for IMAP over SSL.
                    if ((currentMode == StringResources.GetString(3910)) || (currentMode == StringResources.GetString(3960)))
                    {
                        AccountName = StringResources.GetString(19582);
                        imapServer = StringResources.GetString(19603);
                        imapPort = 993;
                    }
                    else if (currentMode == StringResources.GetString(4018))
                    {
                        AccountName = StringResources.GetString(19632);
                        imapServer = StringResources.GetString(19653);
                        imapPort = 993;
                    }
                    else if ((currentMode == StringResources.GetString(4068)) || (currentMode == StringResources.GetString(4114)))
                    {
                        // For the last two modes the server comes from outputNameTextBox and the
                        // port from emailTextBox. The server box is checked first, so when both
                        // are empty the server message is the one shown.
                        if (outputNameTextBox.Text.Trim() == string.Empty || emailTextBox.Text.Trim() == string.Empty)
                        {
                            string errorMessage = string.Empty;
                            if (outputNameTextBox.Text.Trim() == string.Empty)
                                errorMessage = StringResources.GetString(19692);
                            else
                                errorMessage = StringResources.GetString(19749);
                            MessageBox.Show(errorMessage, messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            ResetUi();
                            return;
                        }

                        AccountName = "";
                        imapServer = outputNameTextBox.Text;
                        // TryParse does not throw on bad text. It sets imapPort to 0 instead, so
                        // "99x" or an empty string gives port 0.
                        int.TryParse(emailTextBox.Text, out imapPort);
                    }
                    imapUserName = userNameBox.Text;

                    imapPassword = passwordTextBox.Text;

                    string loginName = imapUserName;
                    // Ssl and Port have to be set before Connect, because Connect opens the
                    // connection using these properties.
                    ImapLicence.Ssl = true;
                    ImapLicence.Port = imapPort;
                    bool connected;
                    connected = ImapLicence.Connect(imapServer);
                    // loggedIn starts as true, so when Connect fails the test below is decided by
                    // connected alone. After a successful login the connection is closed straight
                    // away, because this step only proves the credentials.
                    bool loggedIn = true;
                    if (connected)
                    {

                        loggedIn = ImapLicence.Login(loginName, imapPassword);
                        if (loggedIn)
                        {
                            ImapLicence.Disconnect();
                        }
                    }
                    if (!connected || !loggedIn)

                    {
                        // These messages match the ones in the catch below, so a refused login and
                        // a thrown exception look the same to the user. Mode 4018 also passes
                        // resource 20760 to Process.Start.
                        if ((currentMode == StringResources.GetString(3910)) || (currentMode == StringResources.GetString(3960)))
                            MessageBox.Show(StringResources.GetString(19814), messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        else if (currentMode == StringResources.GetString(4018))
                        {
                            MessageBox.Show(StringResources.GetString(20254), messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            System.Diagnostics.Process.Start(StringResources.GetString(20760));
                        }
                        else if ((currentMode == StringResources.GetString(4068)) || (currentMode == StringResources.GetString(4114)))
                        {
                            MessageBox.Show(StringResources.GetString(20881), messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        ResetUi();
                        return;
                    }
                    else
                    {
                        imapUserName = loginName;
                    }

                }
                catch (Exception)
                {

                    if ((currentMode == StringResources.GetString(3910)) || (currentMode == StringResources.GetString(3960)))
                        MessageBox.Show(StringResources.GetString(19814), messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else if (currentMode == StringResources.GetString(4018))
                    {
                        MessageBox.Show(StringResources.GetString(20254), messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        System.Diagnostics.Process.Start(StringResources.GetString(20760));
                    }
                    else if ((currentMode == StringResources.GetString(4068)) || (currentMode == StringResources.GetString(4114)))
                    {
                        MessageBox.Show(StringResources.GetString(20881), messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    ResetUi();
                    return;
                }

                // This line is reached only after a successful login. Every failure above has
                // already returned.
                BeginImapConversion();
            }
            catch (Exception)
            {
                string ErrorStr = StringResources.GetString(18671);
                MessageBox.Show(ErrorStr, messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ResetUi();
            }

        }
        /// <summary>
        /// Checks the credentials with an Aspose ImapClient and makes sure the folder named in
        /// outputPathTextBox exists on the server, creating it if needed. After that it starts the
        /// conversion. If the first attempt throws, it retries once with the user name exactly as
        /// typed.
        /// </summary>
        public void GmailOption()
        {
            // Declared outside the try so that the catch can dispose the client from the first
            // attempt before it builds the retry client.
            ImapClient imapClient = null;
            try
            {
                if (userNameBox.Text.Trim() == String.Empty || passwordTextBox.Text.Trim() == String.Empty)
                {
                    string errorMessage = string.Empty;

                    if (currentMode == StringResources.GetString(3910))
                    {
                        errorMessage = StringResources.GetString(19056);
                    }
                    else if (currentMode == StringResources.GetString(3960))
                    {
                        errorMessage = StringResources.GetString(19151);
                    }
                    else if (currentMode == StringResources.GetString(4018))
                    {
                        errorMessage = StringResources.GetString(19250);
                    }
                    else if ((currentMode == StringResources.GetString(4068)) || (currentMode == StringResources.GetString(4114)))
                    {
                        errorMessage = StringResources.GetString(19345);
                    }

                    MessageBox.Show(errorMessage, messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    ResetUi();
                    return;
                }

                string Foldername = outputPathTextBox.Text;
                try
                {
                    ShowBusyState(-1);
                    string AccountName = string.Empty;
                    // Maps the mode to server, port and AccountName in the same way IMAPOption
                    // does. In this method AccountName is also used below to build the login name.
                    if ((currentMode == StringResources.GetString(3910)) || (currentMode == StringResources.GetString(3960)))
                    {
                        AccountName = StringResources.GetString(19582);
                        imapServer = StringResources.GetString(19603);
                        imapPort = 993;
                    }
                    else if (currentMode == StringResources.GetString(4018))
                    {
                        AccountName = StringResources.GetString(19632);
                        imapServer = StringResources.GetString(19653);
                        imapPort = 993;
                    }
                    else if ((currentMode == StringResources.GetString(4068)) || (currentMode == StringResources.GetString(4114)))
                    {
                        if (outputNameTextBox.Text.Trim() == string.Empty || emailTextBox.Text.Trim() == string.Empty)
                        {
                            string errorMessage = string.Empty;
                            if (outputNameTextBox.Text.Trim() == string.Empty)
                                errorMessage = StringResources.GetString(19692);
                            else
                                errorMessage = StringResources.GetString(19749);
                            MessageBox.Show(errorMessage, messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            ResetUi();
                            return;
                        }
                        AccountName = "";
                        imapServer = outputNameTextBox.Text;
                        int.TryParse(emailTextBox.Text, out imapPort);
                    }

                    // To support MailBox LIST INDIVIDUAL_USER_PASSWORD or USER_PASSWORD to validate with @ or validate with User name 
                    imapUserName = userNameBox.Text;
                    imapPassword = passwordTextBox.Text;


                    string loginName = imapUserName;
                    // If the lower-cased, trimmed user name already contains AccountName, the name
                    // is used as typed. Otherwise AccountName is appended. For example, "alice"
                    // becomes "alice" followed by AccountName. For the last two modes AccountName
                    // is "", and every string contains "", so they always take the first branch.
                    if (imapUserName.ToLower().Trim().Contains(AccountName))
                        imapClient = new ImapClient(imapServer, imapPort, loginName, imapPassword);
                    else
                    {
                        imapClient = new ImapClient(imapServer, imapPort, loginName + AccountName, imapPassword);
                        loginName = loginName + AccountName;
                    }
                    // Timeout is in milliseconds, so the first attempt waits up to 40 seconds. The
                    // retry below waits up to 30.
                    imapClient.Timeout = 40000;
                    // Asking for the folder named by resource 4805 needs a logged-in session, so
                    // bad credentials or an unreachable server throw here and send control to the
                    // retry.
                    imapClient.GetFolderInfo(StringResources.GetString(4805));

                    // Creates the output folder on the server when ExistFolder reports that it is
                    // missing. An existing folder is left as it is.
                    if (!imapClient.ExistFolder(Foldername))
                    {
                        imapClient.CreateFolder(Foldername);
                    }


                    imapClient.Dispose();
                    // Only a successful first attempt stores the possibly suffixed login name. If
                    // the retry is the attempt that succeeds, imapUserName keeps the name as
                    // typed.
                    imapUserName = loginName;

                }
                catch
                {


                    // To support MailBox either LIST INDIVIDUAL_USER_PASSWORD / USER_PASSWORD type to Validete with @ or with User Name
                    try
                    {
                        if (imapClient != null)
                            imapClient.Dispose();
                        // The retry logs in with imapUserName, which still holds the untouched box
                        // text, so any suffix added above is dropped on this attempt.
                        imapClient = new ImapClient(imapServer, imapPort, imapUserName, imapPassword);  // try only with Username 
                        imapClient.Timeout = 30000;
                        imapClient.GetFolderInfo(StringResources.GetString(4805));

                        if (!imapClient.ExistFolder(Foldername))
                        {
                            imapClient.CreateFolder(Foldername);
                        }


                        imapClient.Dispose();

                    }
                    catch
                    {

                        // Both attempts have failed, so the user sees the same per-mode login
                        // messages as in IMAPOption, including the Process.Start call for mode
                        // 4018.
                        if ((currentMode == StringResources.GetString(3910)) || (currentMode == StringResources.GetString(3960)))
                            MessageBox.Show(StringResources.GetString(19814), messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        else if (currentMode == StringResources.GetString(4018))
                        {
                            MessageBox.Show(StringResources.GetString(20254), messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            System.Diagnostics.Process.Start(StringResources.GetString(20760));
                        }
                        else if ((currentMode == StringResources.GetString(4068)) || (currentMode == StringResources.GetString(4114)))
                        {
                            MessageBox.Show(StringResources.GetString(20881), messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        ResetUi();
                        return;
                    }
                }

                // This line is reached only if one of the two attempts passed its folder check
                // without throwing.
                BeginGmailConversion();
            }
            catch (Exception)
            {
                string errorstr = StringResources.GetString(18671);
                MessageBox.Show(errorstr, messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ResetUi();
            }
        }// GmailOption()

        /// <summary>
        /// Starts ConvertToImapFolders. When called from a thread that does not own hostPanel, it
        /// calls itself again through Invoke and returns. This way the control changes below always
        /// run on the form's thread.
        /// </summary>
        private void BeginImapConversion()
        {
            try
            {
                if (hostPanel.InvokeRequired)
                {
                    this.Invoke(new CloseHandler(BeginImapConversion), new object[0]);
                    return;
                }

                actionButton.Enabled = true;
                // The new thread runs ConvertToImapFolders. The action button gets the text from
                // resource 1932, and the browse button and all four input boxes are disabled while
                // it runs.
                workerThread = new Thread(new ThreadStart(ConvertToImapFolders));
                if (workerThread != null)
                {
                    actionButton.Text = StringResources.GetString(1932);
                    browseButton2.Enabled = false;
                    userNameBox.Enabled = false;
                    passwordTextBox.Enabled = false;
                    outputNameTextBox.Enabled = false;
                    emailTextBox.Enabled = false;
                }
                workerThread.Start();
            }
            catch
            {
                // If anything above throws, for example while starting the thread, ResetUi is
                // called instead of leaving the controls half changed.
                ResetUi();
            }
        }

        /// <summary>
        /// Follows the same steps as BeginImapConversion and starts the same ConvertToImapFolders
        /// worker. It differs only in the delegate type passed to Invoke, which must match this
        /// parameterless method.
        /// </summary>
        private void BeginGmailConversion()
        {
            try
            {
                if (hostPanel.InvokeRequired)
                {
                    this.Invoke(new ResetHandler(BeginGmailConversion), new object[0]);
                    return;
                }

                actionButton.Enabled = true;
                workerThread = new Thread(new ThreadStart(ConvertToImapFolders));
                if (workerThread != null)
                {
                    actionButton.Text = StringResources.GetString(1932);
                    browseButton2.Enabled = false;
                    userNameBox.Enabled = false;
                    passwordTextBox.Enabled = false;
                    outputNameTextBox.Enabled = false;
                    emailTextBox.Enabled = false;
                }
                workerThread.Start();
            }
            catch
            {
                ResetUi();
            }
        }

        /// <summary>
        /// Picks the validation path from currentMode. For the five IMAP-style modes, GmailOption
        /// runs when imapCheckBox is unchecked and IMAPOption when it is checked. Four other mode
        /// strings go to Office365Option or ExchangeServerOption. A mode that matches none of these
        /// does nothing. The Begin methods check InvokeRequired, so it does not matter which thread
        /// this handler runs on when it reaches them.
        /// </summary>
        private void OnWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if ((currentMode == StringResources.GetString(3910)) || (currentMode == StringResources.GetString(3960)) || (currentMode == StringResources.GetString(4018)) || (currentMode == StringResources.GetString(4068)) || (currentMode == StringResources.GetString(4114)))
                {
                    if (imapCheckBox.Checked == false)
                        GmailOption();
                    else
                        IMAPOption();
                }
                else if ((currentMode == StringResources.GetString(1569)) || (currentMode == StringResources.GetString(3704)))
                {
                    Office365Option();
                }
                else if ((currentMode == StringResources.GetString(1590)) || (currentMode == StringResources.GetString(1621)))
                {
                    ExchangeServerOption();
                }
            }
            catch
            {
            }
        }
    }
}
