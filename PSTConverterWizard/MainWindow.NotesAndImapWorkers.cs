/*
 * Copies every queued source mailbox either into a new Lotus Notes database or into IMAP folders,
 * using the Chilkat or the Aspose IMAP client depending on a checkbox. Both paths first open the
 * target: a Notes session plus a database built from a template, or an IMAP connection. They then
 * walk srcMboxFiles in order and turn each file's path relative to strSourceDirectory into a
 * target folder path. Each file is handed to ReadFolderStructure after the target objects are
 * stored in shared fields. Both check abortRequested per file, release the target, write closing
 * log lines, reset the UI, show a summary and a trial notice, and open the log file if it exists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Text;
using System.IO;
using Aspose.Email;
using Aspose.Email.Clients.Imap;
using Bootstrap;
using Domino;

namespace PSTConverterWizard
{
    /// <summary>
    /// Summary description for MainWindow.
    /// </summary>
    public partial class MainWindow : System.Windows.Forms.Form
    {

        /// <summary>
        /// Starts a Notes session, derives a template file name from the Notes version, and creates
        /// the output database at the path typed in outputPathTextBox. It then converts each queued
        /// source file into a folder path under that database. A failure in session start or
        /// database creation stops the run with a message before any file is read. A failure on one
        /// file is logged and counted in errorCount, and the loop moves on to the next file.
        /// </summary>
        private void ConvertToNotesDatabase()
        {
            try
            {
                string dominoVer = string.Empty;
                string constDominoVersion = string.Empty;
                string errorMessage = string.Empty;

                try
                {
                    ShowBusyState(-1);
                    notesSession = new NotesSessionClass();
                    // Initialize must run before any other session member is read; the empty
                    // string is passed as the password argument.
                    notesSession.Initialize("");

                    dominoVer = notesSession.NotesVersion;
                    dominoVer = dominoVer.Replace(StringResources.GetString(21170), "");
                    // The version key is the first three characters of the version text after the
                    // resource substring is removed. For a cleaned text such as 8.5.3 the key is
                    // 8.5. Text shorter than three characters makes Substring throw, which the
                    // catch below turns into the session error message.
                    constDominoVersion = dominoVer.Substring(0, 3);

                    if (constDominoVersion.Length > 0)
                    {
                        constDominoVersion = constDominoVersion.Replace(StringResources.GetString(21187), "");
                        constDominoVersion = constDominoVersion.Replace(StringResources.GetString(6497), "");
                    }
                }
                catch
                {
                    // Any failure while starting the session or reading its version ends the
                    // conversion here, before any database exists.
                    errorMessage = StringResources.GetString(21190);
                    TopMostMessageBox.Show(errorMessage, messageCaption, MessageBoxButtons.OK);
                    ResetUi();
                    return;
                }

                NotesDatabase dbStart = null;

                try
                {
                    // Both database fields are cleared first so that a reference from an earlier
                    // run is never left in place if creation fails below.
                    targetDatabase = null;
                    createdDatabase = null;

                    string dominoProviderServer = outputPathTextBox.Text;
                    // The template file name is the two resource pieces with the version key
                    // between them, so the template chosen depends on the installed Notes version.
                    string strTemplatePath = StringResources.GetString(21338) + constDominoVersion + StringResources.GetString(21347);

                    // The empty server argument addresses a local database; the third argument is
                    // passed as true.
                    dbStart = notesSession.GetDatabase("", strTemplatePath, true);
                    // The new database is created locally at the path in outputPathTextBox,
                    // inheriting from the template, with 0 passed as the size limit.
                    createdDatabase = dbStart.CreateFromTemplate("", dominoProviderServer, true, 0);
                    createdDatabase.GrantAccess(StringResources.GetString(21356), ACLLEVEL.ACLLEVEL_READER);
                }
                catch
                {
                    errorMessage = StringResources.GetString(21371);
                    TopMostMessageBox.Show(errorMessage, messageCaption, MessageBoxButtons.OK);
                    ResetUi();
                    return;
                }

                // The flag is set only after both the template lookup and the database creation
                // succeeded.
                blNsfURL = true;

                // Each source file path begins with strSourceDirectory plus one separator, so this
                // length plus one is where the relative part starts.
                int sourceLength = strSourceDirectory.Length;

                string DominoFolderPath = string.Empty;

                int folderCount = 0;

                // folderCount is advanced at the bottom of every pass, even when the pass throws,
                // because the outer catch swallows the exception.
                while (folderCount < srcMboxFiles.Count)
                {
                    try
                    {
                        // The abort check runs before each file; breaking out still runs the
                        // cleanup, log and summary steps below.
                        if (abortRequested == true)
                            break;

                        string DominoFoldername = string.Empty;
                        string sourceFolderName = string.Empty;

                        // The root folder name is the last segment of the source directory. For
                        // C:\Mail\Archive it is Archive. When the directory has no backslash, the
                        // output path text is used instead.
                        int lastFolderIndex2 = strSourceDirectory.LastIndexOf('\\');
                        if (lastFolderIndex2 != -1)
                        {
                            sourceFolderName = strSourceDirectory.Substring(lastFolderIndex2 + 1);
                            DominoFoldername = sourceFolderName;

                            try
                            {
                                if (DominoFoldername.Length > 5)
                                {
                                    string ext = DominoFoldername.Substring(DominoFoldername.Length - 5, 5);

                                    // Only a name whose last five characters equal the resource
                                    // suffix is changed. Replace then removes every occurrence of
                                    // that suffix in the name, not just the trailing one.
                                    if (ext == StringResources.GetString(5275))
                                        DominoFoldername = DominoFoldername.Replace(StringResources.GetString(5275), "");
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            DominoFoldername = outputPathTextBox.Text;
                        }

                        string strIFileName = string.Empty;
                        bool blIsNSFFile = false;
                        bool blIsPSTFile = false;
                        bool blIsOSTFile = false;


                        try
                        {
                            // Three sibling files are probed by appending a separator resource and
                            // a suffix to the source path. Any one that exists forces the leaf
                            // name into the folder path at the check below, whatever its ending.
                            string iFileName = string.Concat(srcMboxFiles[folderCount], StringResources.GetString(4210), StringResources.GetString(5286));
                            if (File.Exists(iFileName) == true)
                                blIsNSFFile = true;

                            iFileName = string.Concat(srcMboxFiles[folderCount], StringResources.GetString(4210), StringResources.GetString(5311));
                            if (File.Exists(iFileName) == true)
                                blIsPSTFile = true;

                            iFileName = string.Concat(srcMboxFiles[folderCount], StringResources.GetString(4210), StringResources.GetString(5336));
                            if (File.Exists(iFileName) == true)
                                blIsOSTFile = true;
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Strips the source directory and one separator. With source C:\Mail
                            // (length 7) and file C:\Mail\Work\Inbox, Substring(8) gives
                            // Work\Inbox. A path too short to cut throws, and the name becomes
                            // empty.
                            strIFileName = srcMboxFiles[folderCount].ToString().Substring(sourceLength + 1);

                            if (strIFileName.Length > 5)
                            {
                                string ext = strIFileName.Substring(strIFileName.Length - 5, 5);

                                if (ext == StringResources.GetString(5275))
                                    strIFileName = strIFileName.Replace(StringResources.GetString(5275), "");
                            }
                        }
                        catch
                        {
                            strIFileName = string.Empty;
                        }

                        // The loop runs only when the source directory has a backslash, and it
                        // moves each leading segment of the relative name onto the folder path.
                        // Tracing Archive with Work\Inbox: the first pass gives Archive\Work with
                        // Inbox left. The next pass finds no separator and appends Inbox only if
                        // the ending or flag check passes.
                        lastFolderIndex2 = strSourceDirectory.LastIndexOf('\\');
                        if (lastFolderIndex2 != -1)
                        {
                            // The loop ends only through the break after the last segment, because
                            // every pass that finds a separator shortens the name.
                            while (true)
                            {
                                lastFolderIndex2 = strIFileName.IndexOf('\\');
                                if (lastFolderIndex2 != -1)
                                {
                                    DominoFolderPath = strIFileName.Substring(0, lastFolderIndex2);
                                    DominoFoldername = DominoFoldername + '\\' + DominoFolderPath;
                                    strIFileName = strIFileName.Remove(0, (lastFolderIndex2 + 1));
                                }
                                else
                                {
                                    // Only the leaf name is lower-cased; the twelve resource
                                    // endings are compared as they are, so they must already be
                                    // lower case to match.
                                    if (strIFileName.ToLower().EndsWith(StringResources.GetString(21496)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21513)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21532)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21571)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21612)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21631)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21650)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21667)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21688)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21709)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21726)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21737)) == true
                                        || blIsNSFFile == true
                                        || blIsPSTFile == true
                                        || blIsOSTFile == true)
                                    {
                                        DominoFolderPath = strIFileName;
                                        DominoFoldername = DominoFoldername + '\\' + DominoFolderPath;
                                    }
                                    break;
                                }
                            }
                        }

                        try
                        {
                            // The same built folder path is passed in two argument positions along
                            // with the full source path. Any exception is logged and counted so
                            // the remaining files still convert.
                            ReadFolderStructure(folderCount, 10, null, null, null, DominoFoldername,
                                srcMboxFiles[folderCount].ToString(), DominoFoldername, null, null, null, null);
                        }
                        catch (Exception ex)
                        {
                            // errorCount decides below whether the summary reports full success.
                            errorCount++;
                            AppendLogLine(ex.Message);
                        }
                    }
                    catch
                    {
                    }
                    folderCount++;
                }
                // Dropping the references lets the session and database objects be released; the
                // next run builds a new session at its start.
                try
                {
                    targetDatabase = null;
                    createdDatabase = null;
                    dbStart = null;
                    notesSession = null;
                }
                catch
                { }

                string strCounter;

                // One summary text covers an abort or any counted error and the other covers a
                // clean run; the output path is appended to either.
                if (abortRequested == true || errorCount > 0)
                    strCounter = StringResources.GetString(21748);
                else
                    strCounter = StringResources.GetString(21787);

                string outputPath = outputPathTextBox.Text.Trim();
                strCounter += string.Concat(StringResources.GetString(21856), outputPath);

                try
                {
                    // The closing log records the output path, then either the abort line or the
                    // completion line.
                    string logEntry = StringResources.GetString(21923) + outputPathTextBox.Text.Trim();
                    AppendLogLine(logEntry);

                    if (abortRequested == true)
                        AppendLogLine(StringResources.GetString(21962));
                    else
                        AppendLogLine(StringResources.GetString(22017));
                }
                catch
                {
                }


                string outputFolder = string.Empty;
                // outputFolder keeps the output path up to and including its last backslash. For
                // C:\Out\mail.nsf it becomes C:\Out\. Without a backslash it stays empty, so no
                // folder is opened at the end.
                int lastSlashIndex = outputPathTextBox.Text.LastIndexOf('\\');
                if (lastSlashIndex != -1)
                {
                    outputFolder = outputPathTextBox.Text.Substring(0);
                    outputFolder = outputFolder.Remove(lastSlashIndex + 1);
                }

                // The UI is reset before the modal summary so the window is usable again while the
                // dialog is up.
                ResetUi();


                TopMostMessageBox.Show(strCounter, messageCaption);

                // The second dialog appears only in trial mode, and its text depends on
                // blFullTrialSaving; its result is not used.
                if (showTrialNotice == true)
                {
                    if (blFullTrialSaving == true)
                        strCounter = StringResources.GetString(22102);
                    else
                        strCounter = StringResources.GetString(22334);

                    DialogResult sendResult = TopMostMessageBox.Show(strCounter, messageCaption);
                }

                // The log file sits under the installation path and is opened with the program
                // named by the resource only if it exists.
                string logFile = strInstallationPath + StringResources.GetString(1406);
                if (File.Exists(logFile) == true)
                {
                    Process.Start(StringResources.GetString(22612), logFile);
                }


                // The output folder is opened the same way, which also covers the case where the
                // log file is missing.
                if (Directory.Exists(outputFolder) == true)
                {
                    Process.Start(StringResources.GetString(22612), outputFolder);
                }
            }
            catch (System.Exception exMessage)
            {
                // Anything not handled inside is shown as a plain message box and the UI is reset.
                MessageBox.Show(exMessage.Message);
                ResetUi();
            }
        }


        /// <summary>
        /// Opens one IMAP connection, with Chilkat when imapCheckBox is checked and Aspose
        /// otherwise, and converts each queued source file into a folder path on the server. A
        /// failed Chilkat connect or login does not stop the loop, but every file is then skipped
        /// and the summary reports failure. Any exception inside the loop shows a message, resets
        /// the UI and ends the run at once.
        /// </summary>
        private void ConvertToImapFolders()
        {
            try
            {
                int sourceLength = strSourceDirectory.Length;

                // Connect to IMAP and login.
                Chilkat.Imap imap = null;
                ImapClient client = null;

                bool loginSuccess = true;
                // The checkbox selects the client for the whole run, and the same check is
                // repeated per file and at disconnect, so it must not change while the run is
                // going.
                if (imapCheckBox.Checked == true)
                {
                    try
                    {
                        // An exception while creating or unlocking the component shows a message
                        // and ends the conversion before any connection is attempted.
                        imap = new Chilkat.Imap();

                        bool success = imap.UnlockComponent(StringResources.GetString(19440));
                    }
                    catch
                    {
                        MessageBoxButtons messageBox = MessageBoxButtons.OK;

                        DialogResult result = MessageBox.Show(StringResources.GetString(19495),
                            messageCaption, messageBox, MessageBoxIcon.Hand);
                        return;
                    }

                    // The Chilkat connection always uses SSL on the configured imapPort.
                    imap.Ssl = true;
                    imap.Port = imapPort;

                    // A failed connect or login sets loginSuccess to false; files are then skipped
                    // per iteration rather than the run ending here.
                    bool blImapConnect = imap.Connect(imapServer);

                    if (blImapConnect == true)
                    {
                        loginSuccess = imap.Login(imapUserName, imapPassword);
                    }
                    else
                    {
                        loginSuccess = false;
                    }
                }
                else
                {
                    // The Aspose client is built from the same server, port and credentials;
                    // Timeout is in milliseconds, so 400000 allows 400 seconds per operation.
                    client = new ImapClient(imapServer, imapPort, imapUserName, imapPassword);
                    client.Timeout = 400000;
                }

                int folderCount = 0;

                while (folderCount < srcMboxFiles.Count)
                {
                    try
                    {
                        string folderName = string.Empty;
                        string sourceFolderName = string.Empty;

                        // Unlike the Notes path, the root folder here is the output path text
                        // followed by the source directory's last segment. Output Imported with
                        // source C:\Mail\Archive gives Imported\Archive.
                        int lastFolderIndex2 = strSourceDirectory.LastIndexOf('\\');
                        if (lastFolderIndex2 != -1)
                        {
                            sourceFolderName = strSourceDirectory.Substring(lastFolderIndex2 + 1);
                            folderName = sourceFolderName;

                            try
                            {
                                folderName = outputPathTextBox.Text + '\\' + folderName;

                                if (folderName.Length > 5)
                                {
                                    string ext = folderName.Substring(folderName.Length - 5, 5);

                                    if (ext == StringResources.GetString(5275))
                                        folderName = folderName.Replace(StringResources.GetString(5275), "");
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            folderName = outputPathTextBox.Text;
                        }

                        string folderPart = string.Empty;

                        string strIFileName = string.Empty;
                        bool blIsNSFFile = false;
                        bool blIsPSTFile = false;
                        bool blIsOSTFile = false;

                        try
                        {
                            // The relative name is cut before the sibling probes. If the cut
                            // throws, the probes are skipped, all three flags stay false and the
                            // name becomes empty.
                            strIFileName = srcMboxFiles[folderCount].ToString().Substring(sourceLength + 1);

                            string iFileName = string.Concat(srcMboxFiles[folderCount], StringResources.GetString(4210), StringResources.GetString(5286));
                            if (File.Exists(iFileName) == true)
                                blIsNSFFile = true;

                            string mFileName = string.Concat(srcMboxFiles[folderCount], StringResources.GetString(4210), StringResources.GetString(5311));
                            if (File.Exists(mFileName) == true)
                                blIsPSTFile = true;

                            string xFileName = string.Concat(srcMboxFiles[folderCount], StringResources.GetString(4210), StringResources.GetString(5336));
                            if (File.Exists(xFileName) == true)
                                blIsOSTFile = true;

                            if (strIFileName.Length > 5)
                            {
                                string ext = strIFileName.Substring(strIFileName.Length - 5, 5);

                                if (ext == StringResources.GetString(5275))
                                    strIFileName = strIFileName.Replace(StringResources.GetString(5275), "");
                            }
                        }
                        catch
                        {
                            strIFileName = string.Empty;
                        }

                        // Leading segments are moved onto folderName the same way as in the Notes
                        // path, and the leaf is appended only when its ending or a sibling flag
                        // matches.
                        int lastFolderIndex = strSourceDirectory.LastIndexOf('\\');
                        if (lastFolderIndex != -1)
                        {
                            while (true)
                            {
                                lastFolderIndex = strIFileName.IndexOf('\\');
                                if (lastFolderIndex != -1)
                                {
                                    folderPart = strIFileName.Substring(0, lastFolderIndex);
                                    folderName = folderName + '\\' + folderPart;
                                    strIFileName = strIFileName.Remove(0, (lastFolderIndex + 1));
                                }
                                else
                                {
                                    if (strIFileName.ToLower().EndsWith(StringResources.GetString(21496)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21513)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21532)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21571)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21612)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21631)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21650)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21667)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21688)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21709)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21726)) == true
                                        || strIFileName.ToLower().EndsWith(StringResources.GetString(21737)) == true
                                        || blIsNSFFile == true
                                        || blIsPSTFile == true
                                        || blIsOSTFile == true)
                                    {
                                        folderPart = strIFileName;
                                        folderName = folderName + '\\' + folderPart;
                                    }
                                    break;
                                }
                            }

                        }

                        // For Chilkat the abort check sits inside the login test, so after a
                        // failed login every file is skipped without checking abortRequested.
                        if (imapCheckBox.Checked == true)
                        {
                            if (loginSuccess == true)
                            {
                                if (abortRequested == true)
                                    break;

                                // The connection is stored in the shared field as well as being
                                // passed as an argument to ReadFolderStructure.
                                chilkatImap = imap;

                                // Every occurrence of the resource suffix is removed from the
                                // whole path, including the output path part.
                                folderName = folderName.Replace(StringResources.GetString(5275), "");

                                ReadFolderStructure(folderCount, 21, null, null, null, folderName,
                                     srcMboxFiles[folderCount].ToString(), "", null, null, imap, null);
                            }
                        }
                        else
                        {
                            if (abortRequested == true)
                                break;

                            try
                            {
                                // The root folder named by outputPathTextBox is created if
                                // missing, and this check runs for every file. Errors here are
                                // ignored, so folder creation is left to the call below.
                                if (client.ExistFolder(outputPathTextBox.Text) == false)
                                {
                                    client.CreateFolder(outputPathTextBox.Text);
                                }
                            }
                            catch
                            {
                            }

                            // The client and the current source path are stored in shared fields
                            // before the call.
                            asposeImapClient = client;
                            currentMboxFile = srcMboxFiles[folderCount].ToString();

                            folderName = folderName.Replace(StringResources.GetString(5275), "");

                            // The Aspose call passes exchangeFolderInfo and the client where the
                            // Chilkat call passes the Chilkat object, with an empty third path in
                            // both.
                            ReadFolderStructure(folderCount, 21, null, null, null, folderName,
                                    srcMboxFiles[folderCount].ToString(), "", exchangeFolderInfo, client, null, null);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Unlike the Notes loop, one failing file ends the whole run here,
                        // skipping the disconnect, closing log and summary below.
                        MessageBox.Show(ex.Message);
                        ResetUi();
                        return;
                    }

                    folderCount++;
                }

                // The connection is closed with whichever client was opened; errors while closing
                // are ignored.
                if (imapCheckBox.Checked == true)
                {
                    try
                    {
                        imap.Disconnect();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        client.Dispose();
                    }
                    catch { }
                }

                string strCounter;

                // A failed login also selects the failure summary, along with an abort or a
                // counted error.
                if (abortRequested == true || errorCount > 0 || loginSuccess == false)
                    strCounter = StringResources.GetString(21748);
                else
                    strCounter = StringResources.GetString(21787);

                string serverName = outputPathTextBox.Text.Trim();

                // A suffix naming the target is picked by currentMode. When the mode matches none
                // of the listed values, nothing is added and the server name is left out of the
                // summary.
                if (currentMode == StringResources.GetString(3910))
                {
                    strCounter += string.Concat(StringResources.GetString(22637), serverName);
                }
                else if (currentMode == StringResources.GetString(3960))
                {
                    strCounter += string.Concat(StringResources.GetString(22769), serverName);
                }
                else if (currentMode == StringResources.GetString(4018))
                {
                    strCounter += string.Concat(StringResources.GetString(22905), serverName);
                }
                else if (currentMode == StringResources.GetString(4068)
                    || currentMode == StringResources.GetString(4114))
                {
                    strCounter += string.Concat(StringResources.GetString(23037), serverName);
                }

                try
                {
                    string logEntry = string.Empty;

                    // The log entry follows the same mode choice; for an unmatched mode an empty
                    // line is logged.
                    if (currentMode == StringResources.GetString(3910))
                    {
                        logEntry = StringResources.GetString(23156) + serverName;
                    }
                    else if (currentMode == StringResources.GetString(3960))
                    {
                        logEntry = StringResources.GetString(23187) + serverName;
                    }
                    else if (currentMode == StringResources.GetString(4018))
                    {
                        logEntry = StringResources.GetString(23222) + serverName;
                    }
                    else if (currentMode == StringResources.GetString(4068)
                        || currentMode == StringResources.GetString(4114))
                    {
                        logEntry = StringResources.GetString(23253) + serverName;
                    }

                    AppendLogLine(logEntry);

                    if (abortRequested == true)
                        AppendLogLine(StringResources.GetString(21962));
                    else
                        AppendLogLine(StringResources.GetString(22017));
                }
                catch
                {
                }

                // The UI is reset before the modal summary, as in the Notes path; no output folder
                // is opened here because the target is a server.
                ResetUi();

                TopMostMessageBox.Show(strCounter, messageCaption);

                // The trial notice depends on blFullTrialSaving, and its result is not used.
                if (showTrialNotice == true)
                {
                    if (blFullTrialSaving == true)
                        strCounter = StringResources.GetString(22102);
                    else
                        strCounter = StringResources.GetString(22334);

                    DialogResult sendResult = TopMostMessageBox.Show(strCounter, messageCaption);
                }

                // The log file is opened with the same external program only if it exists.
                string logFile = strInstallationPath + StringResources.GetString(1406);
                if (File.Exists(logFile) == true)
                {
                    Process.Start(StringResources.GetString(22612), logFile);
                }
            }
            catch (System.Exception exMessage)
            {
                // Errors raised outside the per-file loop, such as a failed connect that throws,
                // end here with a message and a UI reset.
                MessageBox.Show(exMessage.Message);
                ResetUi();
            }
        }
    }
}
