/*
 * Three export routines on the main form walk the source entries in srcMboxFiles, rebuild each
 * entry's folder path under the output folder from outputPathTextBox, and pass each entry to
 * ReadFolderStructure. Each routine passes its own integer mode (2, 1 or 5), and that value is the
 * only difference between them. For each entry, the destination is the output path plus the last
 * segment of strSourceDirectory, followed by the entry's path relative to strSourceDirectory, and
 * missing folders are created along the way. The loops check the shared abortRequested flag before
 * each entry and add per-entry failures to the shared errorCount field; both values then choose
 * the completion message. After the loop, each routine writes summary lines through AppendLogLine,
 * calls ResetUi, shows the result in a TopMostMessageBox, and opens the log file, the output
 * folder and its parent where it can.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;

using SautinSoft;
using System.Drawing.Printing;
using iTextSharp.text;

using Chilkat;

using System.Collections.Concurrent;
using NReco.PdfGenerator;
using System.Security.Cryptography;
using System.Security;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;

namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Runs the export that passes mode 2 to ReadFolderStructure for each source entry, then
        /// reports the outcome. strSourceDirectory, srcMboxFiles and outputPathTextBox must already
        /// be set. Any exception that gets past the inner handlers ends in a plain MessageBox
        /// showing its text.
        /// </summary>
        private void ExportToMessageFiles()
        {
            try
            {
                string strMessage = string.Empty;
                // Length of the source root, used to cut each entry down to its relative path. An
                // entry that does not begin with strSourceDirectory plus one separator gets a
                // wrong cut, or a failing one, further down.
                int sourceLength = strSourceDirectory.Length;
                for (int mboxi = 0; (mboxi < srcMboxFiles.Count); mboxi++)
                {
                    // Checked once per entry, so an abort takes effect between entries and never
                    // in the middle of a ReadFolderStructure call.
                    if (abortRequested)
                        break;

                    try
                    {
                        string strDestDir = string.Empty;
                        string strSrcDirectoryName = string.Empty;

                        // Source Directory Name
                        #region Source Directory Name
                        int slashIndex = strSourceDirectory.LastIndexOf('\\');
                        // The destination root is the output path plus the last segment of the
                        // source directory. For example, source C:\Mail with output D:\Out gives
                        // D:\Out\Mail. A source path with no backslash takes the else branch and
                        // uses the output path as it is.
                        if (slashIndex != -1)
                        {
                            strSrcDirectoryName = strSourceDirectory.Substring(slashIndex + 1);
                            strDestDir = strSrcDirectoryName;
                            // Destination Directory Creation
                            #region Destination Directory Creation
                            try
                            {
                                strDestDir = outputPathTextBox.Text + '\\' + strDestDir;
                                if (strDestDir.Length > 5)
                                {
                                    string strLast5Chars = strDestDir.Substring(strDestDir.Length - 5, 5);
                                    if (strLast5Chars == ".dbx")
                                        strDestDir = strDestDir.Replace(".dbx", "");
                                }
                                // Exceptions here, including a failed CreateDirectory, are
                                // swallowed, so the entry is still processed with the computed
                                // path whether or not the folder was made.
                                if (!(Directory.Exists(strDestDir)))
                                {
                                    DirectoryInfo destDIRINFO1 = Directory.CreateDirectory(strDestDir);
                                }
                            }
                            catch
                            {
                            }
                            #endregion
                        }
                        else
                        {
                            // With no backslash in the source path, no folder level is added here,
                            // and the folder walk below is also skipped because it tests the same
                            // index.
                            strDestDir = outputPathTextBox.Text;
                        }
                        #endregion

                        string strMailboxPath = string.Empty;
                        bool blHasSubfolderPathFile = false, blHasFolderPathFile = false, blHasRulesFile = false;

                        try
                        {
                            // Marker files are looked for inside the entry, treating it as a
                            // folder. If any of the three exists, the entry's last path segment
                            // later gets its own destination folder. File.Exists gives false when
                            // the entry is a plain file, and an exception leaves the remaining
                            // flags false.
                            string subfolderpath = srcMboxFiles[mboxi] + "\\" + "subfolderpath";
                            if (File.Exists(subfolderpath))
                                blHasSubfolderPathFile = true;
                            string folderpath = srcMboxFiles[mboxi] + "\\" + "folderpath";
                            if (File.Exists(folderpath))
                                blHasFolderPathFile = true;
                            string strrulefiletxt = srcMboxFiles[mboxi] + "\\" + "rules.txt";
                            if (File.Exists(strrulefiletxt))
                                blHasRulesFile = true;
                        }
                        catch
                        { }

                        try
                        {
                            // Drops the source root and the separator after it. For example,
                            // C:\Mail\Inbox\Sub\msgs.dbx with root C:\Mail (length 7) becomes
                            // Inbox\Sub\msgs.dbx. An entry shorter than root plus separator makes
                            // Substring throw, and the catch leaves the relative path empty.
                            strMailboxPath = srcMboxFiles[mboxi].ToString().Substring(sourceLength + 1);
                            if (strMailboxPath.Length > 5)
                            {
                                string strLast5Chars = strMailboxPath.Substring(strMailboxPath.Length - 5, 5);
                                if (strLast5Chars == ".dbx")
                                    strMailboxPath = strMailboxPath.Replace(".dbx", "");
                            }
                        }
                        catch
                        {
                            strMailboxPath = string.Empty;
                        }

                        // Recomputed from the source root only to seed the loop condition. With no
                        // backslash in strSourceDirectory the walk is skipped; otherwise it runs
                        // until the break on the last segment.
                        slashIndex = strSourceDirectory.LastIndexOf('\\');
                        if (slashIndex != -1)
                        {
                            while (slashIndex != -1)
                            {
                                // Each pass takes the leading folder name off the relative path
                                // and appends it to strDestDir. In the example, the first two
                                // passes add Inbox and Sub and leave msgs.dbx.
                                slashIndex = strMailboxPath.IndexOf('\\');
                                if (slashIndex != -1)
                                {
                                    string strMailFolderComponent = strMailboxPath.Substring(0, slashIndex);

                                    // Both branches extend strDestDir the same way; the existence
                                    // check only decides whether CreateDirectory is called.
                                    if (!(Directory.Exists(strDestDir + '\\' + strMailFolderComponent)))
                                    {
                                        strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                        DirectoryInfo destMailComponentDIRINFO = Directory.CreateDirectory(strDestDir);
                                    }
                                    else
                                        strDestDir = strDestDir + '\\' + strMailFolderComponent;

                                    // Removes the folder name and its separator so the next
                                    // IndexOf finds the following segment.
                                    strMailboxPath = strMailboxPath.Remove(0, slashIndex + 1);
                                }
                                else
                                {
                                    // The double negation reduces to this: the last segment ends,
                                    // ignoring case, in one of the listed extensions or in .dbx,
                                    // or one of the three marker files was found. Only then is the
                                    // segment added as a further folder, so msgs.dbx gives
                                    // D:\Out\Mail\Inbox\Sub\msgs.dbx. A segment that matches none
                                    // of these, with no marker files, leaves strDestDir at its
                                    // parent folder.
                                    if (!((!strMailboxPath.ToLower().EndsWith(".dat")) && (!strMailboxPath.ToLower().EndsWith(".db")) && (!strMailboxPath.ToLower().EndsWith(".iml")) && (!strMailboxPath.ToLower().EndsWith(".msf")) && (!strMailboxPath.ToLower().EndsWith(".wdseml")) && (!strMailboxPath.ToLower().EndsWith(".fdb")) && (!strMailboxPath.ToLower().EndsWith(".im0")) && (!strMailboxPath.ToLower().EndsWith(".ctf")) && (!strMailboxPath.ToLower().EndsWith(".rnd")) && (!strMailboxPath.ToLower().EndsWith(".noabook")) && (!strMailboxPath.ToLower().EndsWith(".gtcidx")) && ((!strMailboxPath.ToLower().EndsWith(".dbx")) && (!blHasSubfolderPathFile) && (!blHasFolderPathFile) && (!blHasRulesFile))))
                                    {
                                        string strMailFolderComponent = strMailboxPath;
                                        if (!(Directory.Exists(strDestDir + '\\' + strMailFolderComponent)))
                                        {
                                            strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                            DirectoryInfo destMailComponentDIRINFO = Directory.CreateDirectory(strDestDir);
                                        }
                                        else
                                            strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                    }
                                    // The remaining segment has no separator, so the walk ends
                                    // here whichever way the check went.
                                    break;
                                }
                            }
                        }
                        #region progress bar
                        // The actual conversion of the entry happens inside ReadFolderStructure.
                        // It receives the entry index, mode 2, the destination folder built above
                        // and the full source entry path.
                        ReadFolderStructure(mboxi, 2, null, null, null, strDestDir, srcMboxFiles[mboxi].ToString(), "", null, null, null, null);
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // A failure on one entry is counted and logged, and the loop goes on to
                        // the next entry. This method only increases errorCount, so any value it
                        // holds on entry also counts toward the message below.
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }

                #region Information
                // The full-success text needs both no abort and errorCount at zero. An abort or
                // any counted failure gives the partial text instead.
                if (!abortRequested && errorCount == 0)
                    strMessage = "All Files converted." + "\n" + "\n";
                else
                    strMessage = "Some of the Files are converted.";

                // Both texts end with the trimmed output path.
                strMessage += "\n" + "\n" + "Output Directory Location : " + outputPathTextBox.Text.Trim();
                #endregion

                #region Create LOG File
                try
                {
                    // The abort flag chooses which summary heading is logged. An exception from
                    // logging is ignored so the reporting steps still run.
                    string strLogLine = "\\LogReports.txt" + outputPathTextBox.Text.Trim();
                    AppendLogLine(strLogLine);
                    if (abortRequested)
                    {
                        AppendLogLine("Summary Part 1: " + "\n");
                    }
                    else
                    {
                        AppendLogLine("Summary Part 2: " + "\n");
                    }
                }
                catch
                {
                }
                #endregion
                // The output folder is read from the text box before ResetUi runs. This value is
                // used for the existence check and the explorer launch further down.
                string strOutputDirectory = outputPathTextBox.Text;
                ResetUi();
                DialogResult drresult = TopMostMessageBox.Show(strMessage, messageCaption);

                // When showTrialNotice is set, a second box follows. Its text depends on
                // blFullTrialSaving rather than on the abort and error state.
                if (showTrialNotice)
                {
                    if (blFullTrialSaving)
                        strMessage = "All Files converted." + "\n" + "\n";
                    else
                        strMessage = "Some of the Files are converted.";

                    DialogResult drresult1 = TopMostMessageBox.Show(strMessage, messageCaption);
                }

                // The log is looked for under strInstallationPath, not the output folder, and is
                // opened with explorer.exe only if the file exists.
                string strLogFilePath = strInstallationPath + "\\" + "LogReports.txt";
                if (File.Exists(strLogFilePath))
                {
                    Process proc = Process.Start("explorer.exe", strLogFilePath);
                }

                // These launches have no inner try, so a failure here reaches the outer handler
                // and is shown in a MessageBox.
                if (Directory.Exists(strOutputDirectory))
                {
                    Process proc = Process.Start("explorer.exe", strOutputDirectory);
                }

                #region "Open Browse"
                try
                {
                    // Starts whatever ParentFolderPath returns for the trimmed output path; any
                    // failure to start it is ignored.
                    Process lProc = Process.Start(ParentFolderPath(outputPathTextBox.Text.Trim()));
                }
                catch
                {
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Errors from outside the per-entry handlers end here, for example from ResetUi,
                // the message boxes or the explorer launches. The method then returns without
                // logging them.
                DialogResult dr = MessageBox.Show(ex.Message);
            }
        }

        #region Save in MBOX
        /// <summary>
        /// Follows the same steps as ExportToMessageFiles but passes mode 1 to ReadFolderStructure.
        /// A change to the path building or reporting has to be repeated in each of the three
        /// routines to keep their output folders alike.
        /// </summary>
        private void ExportToMboxPerMessage()
        {
            try
            {
                string strMessage = string.Empty;
                int sourceLength = strSourceDirectory.Length;
                #region Lan MBOX Folder Structure
                for (int mboxi = 0; (mboxi < srcMboxFiles.Count); mboxi++)
                {
                    // Abort is honoured only between entries; an entry already handed to
                    // ReadFolderStructure runs to the end of that call.
                    if (abortRequested)
                        break;

                    try
                    {
                        string strDestDir = string.Empty;
                        string strSrcDirectoryName = string.Empty;
                        // Source Directory Name
                        #region Source Directory Name
                        int slashIndex = strSourceDirectory.LastIndexOf('\\');
                        // Root example: source E:\Src\Lan with output F:\Exp gives F:\Exp\Lan,
                        // created if missing. Without a backslash in the source, the output path
                        // itself is the root.
                        if (slashIndex != -1)
                        {
                            strSrcDirectoryName = strSourceDirectory.Substring(slashIndex + 1);
                            strDestDir = strSrcDirectoryName;

                            // Destination Directory Creation
                            #region Destination Directory Creation
                            try
                            {
                                strDestDir = outputPathTextBox.Text + '\\' + strDestDir;
                                if (strDestDir.Length > 5)
                                {
                                    string strLast5Chars = strDestDir.Substring(strDestDir.Length - 5, 5);
                                    if (strLast5Chars == ".dbx")
                                        strDestDir = strDestDir.Replace(".dbx", "");
                                }

                                if (!(Directory.Exists(strDestDir)))
                                {
                                    DirectoryInfo destDIRINFO1 = Directory.CreateDirectory(strDestDir);
                                }
                            }
                            catch
                            {
                            }
                            #endregion
                        }
                        else
                        {
                            strDestDir = outputPathTextBox.Text;
                        }
                        #endregion

                        string strMailboxPath = string.Empty;
                        bool blHasSubfolderPathFile = false, blHasFolderPathFile = false, blHasRulesFile = false;
                        // The three marker files are looked for inside the entry as if it were a
                        // folder. Any one of them forces the last segment to become a folder
                        // below.
                        try
                        {
                            string subfolderpath = srcMboxFiles[mboxi] + "\\" + "subfolderpath";
                            if (File.Exists(subfolderpath))
                                blHasSubfolderPathFile = true;
                            string folderpath = srcMboxFiles[mboxi] + "\\" + "folderpath";
                            if (File.Exists(folderpath))
                                blHasFolderPathFile = true;
                            string strrulefiletxt = srcMboxFiles[mboxi] + "\\" + "rules.txt";
                            if (File.Exists(strrulefiletxt))
                                blHasRulesFile = true;
                        }
                        catch
                        { }

                        try
                        {
                            // Relative path example: root E:\Src\Lan has length 10, so
                            // E:\Src\Lan\Work\a.mbox becomes Work\a.mbox after Substring(11). On
                            // an exception the path is set empty and the walk adds no folders.
                            strMailboxPath = srcMboxFiles[mboxi].ToString().Substring(sourceLength + 1);
                            if (strMailboxPath.Length > 5)
                            {
                                string strLast5Chars = strMailboxPath.Substring(strMailboxPath.Length - 5, 5);
                                if (strLast5Chars == ".dbx")
                                    strMailboxPath = strMailboxPath.Replace(".dbx", "");
                            }
                        }
                        catch
                        {
                            strMailboxPath = string.Empty;
                        }
                        slashIndex = strSourceDirectory.LastIndexOf('\\');
                        if (slashIndex != -1)
                        {
                            while (slashIndex != -1)
                            {
                                // For Work\a.mbox, the first pass appends Work, giving
                                // F:\Exp\Lan\Work, and leaves a.mbox for the next pass.
                                slashIndex = strMailboxPath.IndexOf('\\');
                                if (slashIndex != -1)
                                {
                                    string strMailFolderComponent = strMailboxPath.Substring(0, slashIndex);
                                    if (!(Directory.Exists(strDestDir + '\\' + strMailFolderComponent)))
                                    {
                                        strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                        DirectoryInfo destMailComponentDIRINFO = Directory.CreateDirectory(strDestDir);
                                    }
                                    else
                                        strDestDir = strDestDir + '\\' + strMailFolderComponent;

                                    strMailboxPath = strMailboxPath.Remove(0, slashIndex + 1);
                                }
                                else
                                {
                                    // For a.mbox, none of the listed extensions match. Unless a
                                    // marker file was found, strDestDir stays F:\Exp\Lan\Work and
                                    // a.mbox gets no folder of its own.
                                    if (!((!strMailboxPath.ToLower().EndsWith(".dat")) && (!strMailboxPath.ToLower().EndsWith(".db")) && (!strMailboxPath.ToLower().EndsWith(".iml")) && (!strMailboxPath.ToLower().EndsWith(".msf")) && (!strMailboxPath.ToLower().EndsWith(".wdseml")) && (!strMailboxPath.ToLower().EndsWith(".fdb")) && (!strMailboxPath.ToLower().EndsWith(".im0")) && (!strMailboxPath.ToLower().EndsWith(".ctf")) && (!strMailboxPath.ToLower().EndsWith(".rnd")) && (!strMailboxPath.ToLower().EndsWith(".noabook")) && (!strMailboxPath.ToLower().EndsWith(".gtcidx")) && ((!strMailboxPath.ToLower().EndsWith(".dbx")) && (!blHasSubfolderPathFile) && (!blHasFolderPathFile) && (!blHasRulesFile))))
                                    {
                                        string strMailFolderComponent = strMailboxPath;
                                        if (!(Directory.Exists(strDestDir + '\\' + strMailFolderComponent)))
                                        {
                                            strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                            DirectoryInfo destMailComponentDIRINFO = Directory.CreateDirectory(strDestDir);
                                        }
                                        else
                                            strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                    }
                                    break;
                                }
                            }
                        }
                        #region progress bar
                        // Same handoff as in the other routines, with mode 1 as the only differing
                        // argument.
                        ReadFolderStructure(mboxi, 1, null, null, null, strDestDir, srcMboxFiles[mboxi].ToString(), "", null, null, null, null);
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // The entry's exception message goes to the log, and the raised errorCount
                        // later turns the final message into the partial one.
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }
                #endregion
                #region Information
                // Success text only when the loop was not aborted and no entry failed.
                if (!abortRequested && errorCount == 0)
                    strMessage = "All Files converted." + "\n" + "\n";
                else
                    strMessage = "Some of the Files are converted.";

                strMessage += "\n" + "\n" + "Output Directory Location : " + outputPathTextBox.Text.Trim();
                #endregion

                #region Create LOG File
                try
                {
                    string strLogLine = "\\LogReports.txt" + outputPathTextBox.Text.Trim();
                    AppendLogLine(strLogLine);
                    if (abortRequested)
                    {
                        AppendLogLine("Summary Part 1: " + "\n");
                    }
                    else
                    {
                        AppendLogLine("Summary Part 2: " + "\n");
                    }
                }
                catch
                {
                }
                #endregion
                string strOutputDirectory = outputPathTextBox.Text;
                // ResetUi runs before the message boxes, after the output folder has been
                // captured.
                ResetUi();

                DialogResult drresult = TopMostMessageBox.Show(strMessage, messageCaption);

                // The trial notice depends only on blFullTrialSaving, so it can disagree with the
                // first box.
                if (showTrialNotice)
                {
                    if (blFullTrialSaving)
                        strMessage = "All Files converted." + "\n" + "\n";
                    else
                        strMessage = "Some of the Files are converted.";

                    DialogResult drresult1 = TopMostMessageBox.Show(strMessage, messageCaption);
                }

                // The log path is fixed under strInstallationPath, and explorer.exe is started on
                // it only if it exists.
                string strLogFilePath = strInstallationPath + "\\" + "LogReports.txt";
                if (File.Exists(strLogFilePath))
                {
                    Process proc = Process.Start("explorer.exe", strLogFilePath);
                }

                // Opens the output folder captured before ResetUi; a launch failure is handled by
                // the outer catch.
                if (Directory.Exists(strOutputDirectory))
                {
                    Process proc = Process.Start("explorer.exe", strOutputDirectory);
                }

                #region "Open Browse"
                try
                {
                    // The parent-folder launch is wrapped separately, so its failure does not
                    // reach the outer handler.
                    Process lProc = Process.Start(ParentFolderPath(outputPathTextBox.Text.Trim()));
                }
                catch
                {
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any error that escapes the steps above is shown in a MessageBox and the method
                // returns.
                DialogResult dr = MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region Save in MDaemon
        /// <summary>
        /// Repeats the same walk and reporting, this time passing mode 5 to ReadFolderStructure for
        /// each entry.
        /// </summary>
        private void ExportToPdf()
        {
            try
            {
                string strMessage = string.Empty;
                int sourceLength = strSourceDirectory.Length;
                #region Lan MDaemon Folder Structure
                for (int mboxi = 0; (mboxi < srcMboxFiles.Count); mboxi++)
                {
                    // The shared abortRequested flag is read before each entry; once set, the
                    // remaining entries are skipped and reporting starts.
                    if (abortRequested)
                        break;

                    try
                    {
                        string strDestDir = string.Empty;
                        string strSrcDirectoryName = string.Empty;
                        // Source Directory Name
                        #region Source Directory Name
                        int slashIndex = strSourceDirectory.LastIndexOf('\\');
                        // The destination root is the output path plus the source directory's last
                        // segment. Exceptions while creating it are swallowed.
                        if (slashIndex != -1)
                        {
                            strSrcDirectoryName = strSourceDirectory.Substring(slashIndex + 1);
                            strDestDir = strSrcDirectoryName;

                            // Destination Directory Creation
                            #region Destination Directory Creation
                            try
                            {
                                strDestDir = outputPathTextBox.Text + '\\' + strDestDir;
                                if (strDestDir.Length > 5)
                                {
                                    string strLast5Chars = strDestDir.Substring(strDestDir.Length - 5, 5);
                                    if (strLast5Chars == ".dbx")
                                        strDestDir = strDestDir.Replace(".dbx", "");
                                }

                                if (!(Directory.Exists(strDestDir)))
                                {
                                    DirectoryInfo destDIRINFO1 = Directory.CreateDirectory(strDestDir);
                                }
                            }
                            catch
                            {
                            }
                            #endregion
                        }
                        else
                        {
                            strDestDir = outputPathTextBox.Text;
                        }
                        #endregion

                        string strMailboxPath = string.Empty;
                        bool blHasSubfolderPathFile = false, blHasFolderPathFile = false, blHasRulesFile = false;
                        try
                        {
                            // The marker files affect only the folder walk's final step, where
                            // they force the last segment to become its own folder.
                            string subfolderpath = srcMboxFiles[mboxi] + "\\" + "subfolderpath";
                            if (File.Exists(subfolderpath))
                                blHasSubfolderPathFile = true;
                            string folderpath = srcMboxFiles[mboxi] + "\\" + "folderpath";
                            if (File.Exists(folderpath))
                                blHasFolderPathFile = true;
                            string strrulefiletxt = srcMboxFiles[mboxi] + "\\" + "rules.txt";
                            if (File.Exists(strrulefiletxt))
                                blHasRulesFile = true;
                        }
                        catch
                        { }
                        try
                        {
                            // The relative path is the entry without the root and its separator.
                            // If the cut fails, it is set empty and no subfolders are added.
                            strMailboxPath = srcMboxFiles[mboxi].ToString().Substring(sourceLength + 1);
                            if (strMailboxPath.Length > 5)
                            {
                                string strLast5Chars = strMailboxPath.Substring(strMailboxPath.Length - 5, 5);
                                if (strLast5Chars == ".dbx")
                                    strMailboxPath = strMailboxPath.Replace(".dbx", "");
                            }
                        }
                        catch
                        {
                            strMailboxPath = string.Empty;
                        }
                        slashIndex = strSourceDirectory.LastIndexOf('\\');
                        if (slashIndex != -1)
                        {
                            while (slashIndex != -1)
                            {
                                // Each segment before a backslash becomes a nested folder under
                                // strDestDir and is created only if it is missing.
                                slashIndex = strMailboxPath.IndexOf('\\');
                                if (slashIndex != -1)
                                {
                                    string strMailFolderComponent = strMailboxPath.Substring(0, slashIndex);

                                    if (!(Directory.Exists(strDestDir + '\\' + strMailFolderComponent)))
                                    {
                                        strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                        DirectoryInfo destMailComponentDIRINFO = Directory.CreateDirectory(strDestDir);
                                    }
                                    else
                                        strDestDir = strDestDir + '\\' + strMailFolderComponent;

                                    strMailboxPath = strMailboxPath.Remove(0, slashIndex + 1);
                                }
                                else
                                {
                                    // The last segment becomes a folder only if it has a listed
                                    // extension or .dbx, ignoring case, or a marker file was
                                    // found; otherwise strDestDir stays at the deepest folder
                                    // already added.
                                    if (!((!strMailboxPath.ToLower().EndsWith(".dat")) && (!strMailboxPath.ToLower().EndsWith(".db")) && (!strMailboxPath.ToLower().EndsWith(".iml")) && (!strMailboxPath.ToLower().EndsWith(".msf")) && (!strMailboxPath.ToLower().EndsWith(".wdseml")) && (!strMailboxPath.ToLower().EndsWith(".fdb")) && (!strMailboxPath.ToLower().EndsWith(".im0")) && (!strMailboxPath.ToLower().EndsWith(".ctf")) && (!strMailboxPath.ToLower().EndsWith(".rnd")) && (!strMailboxPath.ToLower().EndsWith(".noabook")) && (!strMailboxPath.ToLower().EndsWith(".gtcidx")) && ((!strMailboxPath.ToLower().EndsWith(".dbx")) && (!blHasSubfolderPathFile) && (!blHasFolderPathFile) && (!blHasRulesFile))))
                                    {
                                        string strMailFolderComponent = strMailboxPath;
                                        if (!(Directory.Exists(strDestDir + '\\' + strMailFolderComponent)))
                                        {
                                            strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                            DirectoryInfo destMailComponentDIRINFO = Directory.CreateDirectory(strDestDir);
                                        }
                                        else
                                            strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                    }

                                    break;
                                }
                            }
                        }
                        #region progress bar
                        // The entry goes to ReadFolderStructure with mode 5 and the destination
                        // folder computed above.
                        ReadFolderStructure(mboxi, 5, null, null, null, strDestDir, srcMboxFiles[mboxi].ToString(), "", null, null, null, null);
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // A failed entry is logged and counted, and the loop continues with the
                        // next one.
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }
                #endregion
                #region Information
                // The message wording depends on the abort flag and on whether errorCount is still
                // zero.
                if (!abortRequested && errorCount == 0)
                    strMessage = "All Files converted." + "\n" + "\n";
                else
                    strMessage = "Some of the Files are converted.";

                strMessage += "\n" + "\n" + "Output Directory Location : " + outputPathTextBox.Text.Trim();
                #endregion
                #region Create LOG File
                try
                {
                    string strLogLine = "\\LogReports.txt" + outputPathTextBox.Text.Trim();
                    AppendLogLine(strLogLine);
                    if (abortRequested)
                    {
                        AppendLogLine("Summary Part 1: " + "\n");
                    }
                    else
                    {
                        AppendLogLine("Summary Part 2: " + "\n");
                    }
                }
                catch
                {
                }
                #endregion
                string strOutputDirectory = outputPathTextBox.Text;
                ResetUi();
                DialogResult drresult = TopMostMessageBox.Show(strMessage, messageCaption);

                // With showTrialNotice set, a second box repeats the outcome based on
                // blFullTrialSaving.
                if (showTrialNotice)
                {
                    if (blFullTrialSaving)
                        strMessage = "All Files converted." + "\n" + "\n";
                    else
                        strMessage = "Some of the Files are converted.";

                    DialogResult drresult1 = TopMostMessageBox.Show(strMessage, messageCaption);
                }

                // The log file is looked for in the installation folder and opened with
                // explorer.exe if present.
                string strLogFilePath = strInstallationPath + "\\" + "LogReports.txt";
                if (File.Exists(strLogFilePath))
                {
                    Process.Start("explorer.exe", strLogFilePath);
                }

                // The output folder is opened only if it exists. An exception here is shown by the
                // outer handler, and the parent-folder launch is then skipped.
                if (Directory.Exists(strOutputDirectory))
                {
                    Process.Start("explorer.exe", strOutputDirectory);
                }

                #region "Open Browse"
                try
                {
                    // A failure to start the parent folder is ignored, so it cannot produce an
                    // error box.
                    Process lProc = Process.Start(ParentFolderPath(outputPathTextBox.Text.Trim()));
                }
                catch
                {
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Exceptions from outside the per-entry handlers are reported in a MessageBox and
                // end the method.
                DialogResult dr = MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
