/*
 * Exports each selected mailbox source file into a mirrored folder tree under the chosen output
 * path, as HTML (ExportToHtml) or as Word documents (ConvertToDoc). Both methods share one
 * per-file routine. It computes a target directory from outputPathTextBox, the last segment of
 * strSourceDirectory and the file's path relative to that directory, creating each folder on the
 * way. It then hands the file and that directory to ReadFolderStructure, with only the second
 * argument differing between the two modes. After the loop, both methods log a summary, reset the
 * UI, show result dialogs and open the output location. ConvertToDoc also starts the Word engine
 * before the loop and closes it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Media;
using System.Windows.Forms;

namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Walks srcMboxFiles in order and calls ReadFolderStructure with mode 6 for each file,
        /// then runs the shared completion steps. Per-file exceptions are counted in errorCount and
        /// logged so the remaining files still run. Anything thrown outside the loop goes to the
        /// outer catch, which shows the exception message.
        /// </summary>
        private void ExportToHtml()
        {
            try
            {
                string strFileNameOnly = string.Empty;
                // The relative path of each file is taken from just past this length plus one,
                // which skips the separator after the source directory.
                int iSourceDirectoryLength = strSourceDirectory.Length;
                for (int iCounter = 0; iCounter < srcMboxFiles.Count; iCounter++)
                {
                    try
                    {
                        // Checked before each file, so once abortRequested is set, the current
                        // file finishes and no further files start.
                        if (abortRequested == true)
                            break;

                        strFileNameOnly = string.Empty;
                        // Strips the directory and the last extension, so "C:\Mail\Box.pst" gives
                        // "Box".
                        int iPos = srcMboxFiles[iCounter].ToString().LastIndexOf('\\');

                        if (iPos != -1)
                        {
                            strFileNameOnly = srcMboxFiles[iCounter].ToString().Substring(iPos + 1);
                            iPos = strFileNameOnly.LastIndexOf('.');

                            if (iPos != -1)
                            {
                                strFileNameOnly = strFileNameOnly.Substring(0, iPos);
                            }
                        }

                        string strFolderName = string.Empty;

                        string strDirectoryName = string.Empty;
                        // With strSourceDirectory "C:\Mail" and output "D:\Out", the base becomes
                        // "D:\Out\Mail". A source directory without a backslash uses the output
                        // path directly.
                        int iPosition = strSourceDirectory.LastIndexOf('\\');

                        if (iPosition != -1)
                        {
                            strFolderName = strSourceDirectory.Substring(iPosition + 1);
                            strDirectoryName = strFolderName;

                            try
                            {
                                strDirectoryName = outputPathTextBox.Text + '\\' + strDirectoryName;

                                // A length over 5 guarantees the six-character tail read below is
                                // in range. Replace then removes every occurrence of "_issue" in
                                // the string, not only the trailing one.
                                if (strDirectoryName.Length > 5)
                                {
                                    string strLast = strDirectoryName.Substring(strDirectoryName.Length - 6, 6);
                                    if (strLast == "_issue")
                                        strDirectoryName = strDirectoryName.Replace("_issue", "");
                                }

                                // Any failure while building or creating this directory is
                                // swallowed, and processing continues with the computed path.
                                if (!Directory.Exists(strDirectoryName))
                                {
                                    System.IO.Directory.CreateDirectory(strDirectoryName);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            strDirectoryName = outputPathTextBox.Text;
                        }

                        string strCheckPath = String.Empty;
                        // Marks files that have a sibling with the same full name plus .dws, .dwp
                        // or .dwsc. Any of these flags makes the final path segment count as a
                        // mailbox below, whatever its extension.
                        bool blWS = false; bool blWP = false; bool blWSC = false;
                        try
                        {
                            string wsFilePath = srcMboxFiles[iCounter] + ".dws";
                            if (System.IO.File.Exists(wsFilePath))
                                blWS = true;

                            string wpFilePath = srcMboxFiles[iCounter] + ".dwp";
                            if (System.IO.File.Exists(wpFilePath))
                                blWP = true;

                            string wscFilePath = srcMboxFiles[iCounter] + ".dwsc";
                            if (System.IO.File.Exists(wscFilePath))
                                blWSC = true;
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Example: "C:\Mail\Sub\Box.pst" with source "C:\Mail" gives
                            // "Sub\Box.pst". If the file path is not longer than the source
                            // directory plus one, Substring throws and the catch leaves an empty
                            // relative path.
                            strCheckPath = srcMboxFiles[iCounter].ToString().Substring(iSourceDirectoryLength + 1);

                            if (strCheckPath.Length > 5)
                            {
                                string strLast = strCheckPath.Substring(strCheckPath.Length - 6, 6);
                                if (strLast == "_issue")
                                    strCheckPath = strCheckPath.Replace("_issue", "");
                            }
                        }
                        catch
                        {
                            strCheckPath = string.Empty;
                        }

                        // This only decides whether the loop runs at all. Inside the loop, iSlash
                        // is reassigned from strCheckPath.
                        int iSlash = strSourceDirectory.LastIndexOf('\\');

                        if (iSlash != -1)
                        {
                            // Peels one leading folder per pass and appends it to
                            // strDirectoryName, creating it if absent. With "Sub\Box.pst", the
                            // first pass builds "D:\Out\Mail\Sub" and leaves "Box.pst".
                            while (iSlash != -1)
                            {
                                iSlash = strCheckPath.IndexOf('\\');

                                if (iSlash != -1)
                                {
                                    string strFolderPath = strCheckPath.Substring(0, iSlash);

                                    if (!Directory.Exists(strDirectoryName + '\\' + strFolderPath))
                                    {
                                        strDirectoryName = strDirectoryName + '\\' + strFolderPath;
                                        System.IO.Directory.CreateDirectory(strDirectoryName);
                                    }
                                    else
                                        strDirectoryName = strDirectoryName + '\\' + strFolderPath;

                                    // Drops the consumed folder and its separator, so the next
                                    // pass looks at the following segment.
                                    strCheckPath = strCheckPath.Remove(0, iSlash + 1);
                                }
                                else
                                {
                                    // The last segment becomes a directory of its own when it has
                                    // one of the listed extensions, ends with the resource string,
                                    // or has a sibling file flagged above. "Box.pst" therefore
                                    // yields "D:\Out\Mail\Sub\Box.pst" as a folder that receives
                                    // the output.
                                    if (strCheckPath.ToLower().EndsWith(".pst") || strCheckPath.ToLower().EndsWith(".mbox") || strCheckPath.ToLower().EndsWith(".ost") || strCheckPath.ToLower().EndsWith(".dbx") || strCheckPath.ToLower().EndsWith(".eml") || strCheckPath.ToLower().EndsWith(".emlx") || strCheckPath.ToLower().EndsWith(".msg") || strCheckPath.ToLower().EndsWith(".mht") || strCheckPath.ToLower().EndsWith(".mhtml") || strCheckPath.ToLower().EndsWith(".nsf") || strCheckPath.ToLower().EndsWith(".wab") || strCheckPath.ToLower().EndsWith(Bootstrap.StringResources.GetString(21737)) || blWS || blWP || blWSC)
                                    {
                                        string strFolderPath = strCheckPath;

                                        if (!Directory.Exists(strDirectoryName + '\\' + strFolderPath))
                                        {
                                            strDirectoryName = strDirectoryName + '\\' + strFolderPath;
                                            System.IO.Directory.CreateDirectory(strDirectoryName);
                                        }
                                        else
                                            strDirectoryName = strDirectoryName + '\\' + strFolderPath;
                                    }

                                    // The last segment has been handled, so the loop ends whether
                                    // or not it matched.
                                    break;
                                }
                            }
                        }

                        // Mode 6 selects HTML output in the shared reader; the file path and the
                        // computed directory are passed, and the other arguments are left empty or
                        // null.
                        ReadFolderStructure(iCounter, 6, null, null, null, strDirectoryName, srcMboxFiles[iCounter].ToString(), "", null, null, null, null);
                    }
                    catch (Exception ex)
                    {
                        // One failing file only increments the counter and logs its message, and
                        // the loop moves on to the next index.
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }

                // The first line of the dialog text depends on abortRequested. Both choices are
                // followed by the same sentence naming the output path.
                string strMessage = string.Empty;

                if (abortRequested == true)
                    strMessage = "Done!";
                else
                    strMessage = "It may take 30 seconds or more for PST conversion completion. Please do not interrupt!";

                string strConvPath = strMessage + "\nThe MBOX file is converted successfully and files have been saved at: " + outputPathTextBox.Text.Trim();

                try
                {
                    // Logs the resource prefix with the trimmed output path, then one of two
                    // resource lines chosen by abortRequested. Logging failures are ignored.
                    string strLogEntry = Bootstrap.StringResources.GetString(21923) + outputPathTextBox.Text.Trim();
                    AppendLogLine(strLogEntry);
                    if (abortRequested == true)
                        AppendLogLine(Bootstrap.StringResources.GetString(21962));
                    else
                        AppendLogLine(Bootstrap.StringResources.GetString(22017));
                }
                catch
                {
                }
                
                // Holds the output path as read before ResetUi runs; the later existence check and
                // browser launch use this copy.
                string strTargetPath = outputPathTextBox.Text;

                // The UI is reset before the blocking dialogs, so the form is back in its idle
                // state while they are open.
                ResetUi();
                MainWindow.TopMostMessageBox.Show(strConvPath, messageCaption);

                // With showTrialNotice set, a second dialog follows. blFullTrialSaving picks
                // between the unexported-messages text and the all-exported text.
                if (showTrialNotice == true)
                {
                    if (blFullTrialSaving == true)
                        strConvPath = "Messages 101 to 300 were not exported, please register the product to export all messages!";
                    else
                        strConvPath = "All messages have been exported, please check the target location.";

                    System.Windows.Forms.DialogResult dialogResult12345 = MainWindow.TopMostMessageBox.Show(strConvPath, messageCaption);
                }

                // strInstallationPath is concatenated directly, so it must already end with a
                // separator for this file to be found.
                string strLicPath = strInstallationPath + "LicenseAgreement.htm";

                if (File.Exists(strLicPath))
                {
                    System.Diagnostics.Process.Start("IExplore.exe", strLicPath);
                }

                // Opens the output folder in IExplore.exe only if it exists.
                if (System.IO.Directory.Exists(strTargetPath))
                    System.Diagnostics.Process.Start("IExplore.exe", strTargetPath);

                try
                {
                    // Also opens the parent of the trimmed output path with the shell's default
                    // handler. Errors from ParentFolderPath or Process.Start are ignored.
                    System.Diagnostics.Process.Start(ParentFolderPath(outputPathTextBox.Text.Trim()));
                }
                catch
                {
                }
            }

            catch (Exception exRead)
            {
                // Reached for failures outside the per-file loop, for example in the completion
                // dialogs or launches.
                System.Windows.Forms.MessageBox.Show(exRead.Message);
            }
        }

        /// <summary>
        /// Follows the same steps as ExportToHtml, with mode 7, but first sets up wordApplication.
        /// The loop and the completion steps run only after InitWord reports Word as available.
        /// </summary>
        private void ConvertToDoc()
        {

            try
            {

                try
                {

                    // Creation and serial assignment are rethrown, so a failure here skips every
                    // file and reaches the outer catch.
                    wordApplication = new SautinSoft.UseOffice();
                    wordApplication.Serial = "YOUR-USEOFFICE-SERIAL";
                }
                catch
                {
                    throw;
                }



                try
                {
                    // A return code of 4 means Word is absent. The method then shows the message
                    // and returns before processing any file or running the completion steps.
                    int code = wordApplication.InitWord();
                    if (code == 4) //not installed
                    {
                        //Error since Microsoft Word is not present in system
                        string strErrorWord = "Microsoft Word must be installed for writing in .doc/.docx formats. Your system doesn't have it. Please select either HTML or Text Format or install MS Word!";

                        MainWindow.TopMostMessageBox.Show(strErrorWord, messageCaption);
                        return;
                    }
                }
                catch
                {
                    throw;
                }
                
                string strFileNameOnly = string.Empty;
                int iSourceDirectoryLength = strSourceDirectory.Length;
                // The loop body matches ExportToHtml: the abort check, the base directory from the
                // source folder name, the sibling-file flags, the relative-path walk and per-file
                // error counting.
                for (int iCounter = 0; iCounter < srcMboxFiles.Count; iCounter++)
                {
                    try
                    {
                        if (abortRequested == true)
                            break;
                        strFileNameOnly = string.Empty;
                        int iPos = srcMboxFiles[iCounter].ToString().LastIndexOf('\\');

                        if (iPos != -1)
                        {
                            strFileNameOnly = srcMboxFiles[iCounter].ToString().Substring(iPos + 1);
                            iPos = strFileNameOnly.LastIndexOf('.');

                            if (iPos != -1)
                                strFileNameOnly = strFileNameOnly.Substring(0, iPos);
                        }

                        string strFolderName = string.Empty;
                        string strDirectoryName = string.Empty;
                        // Same base-directory rule as in ExportToHtml, including the trailing
                        // "_issue" removal and the ignored creation errors.
                        int iPosition = strSourceDirectory.LastIndexOf('\\');

                        if (iPosition != -1)
                        {
                            strFolderName = strSourceDirectory.Substring(iPosition + 1);
                            strDirectoryName = strFolderName;

                            try
                            {
                                strDirectoryName = outputPathTextBox.Text + '\\' + strDirectoryName;

                                if (strDirectoryName.Length > 5)
                                {
                                    string strLast = strDirectoryName.Substring(strDirectoryName.Length - 6, 6);
                                    if (strLast == "_issue")
                                        strDirectoryName = strDirectoryName.Replace("_issue", "");
                                }

                                if (!Directory.Exists(strDirectoryName))
                                {
                                    System.IO.Directory.CreateDirectory(strDirectoryName);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            strDirectoryName = outputPathTextBox.Text;
                        }

                        //folder creation
                        string strCheckPath = String.Empty;
                        bool blWS = false; bool blWP = false; bool blWSC = false;
                        try
                        {
                            string wsFilePath = srcMboxFiles[iCounter] + ".dws";
                            if (System.IO.File.Exists(wsFilePath))
                                blWS = true;

                            string wpFilePath = srcMboxFiles[iCounter] + ".dwp";
                            if (System.IO.File.Exists(wpFilePath))
                                blWP = true;

                            string wscFilePath = srcMboxFiles[iCounter] + ".dwsc";
                            if (System.IO.File.Exists(wscFilePath))
                                blWSC = true;
                        }
                        catch
                        {
                        }
                        
                        try
                        {
                            // The same relative-path split as in ExportToHtml; a file path not
                            // longer than the source directory plus one gives an empty path.
                            strCheckPath = srcMboxFiles[iCounter].ToString().Substring(iSourceDirectoryLength + 1);

                            if (strCheckPath.Length > 5)
                            {
                                string strLast = strCheckPath.Substring(strCheckPath.Length - 6, 6);
                                if (strLast == "_issue")
                                    strCheckPath = strCheckPath.Replace("_issue", "");
                            }
                        }
                        catch
                        {
                            strCheckPath = string.Empty;
                        }
                        
                        int iSlash = strSourceDirectory.LastIndexOf('\\');

                        // The same folder-peeling loop: each leading segment becomes a
                        // subdirectory, and a mailbox-like final segment becomes one too.
                        if (iSlash != -1)
                        {
                            while (iSlash != -1)
                            {
                                iSlash = strCheckPath.IndexOf('\\');

                                if (iSlash != -1)
                                {
                                    string strFolderPath = strCheckPath.Substring(0, iSlash);

                                    if (!Directory.Exists(strDirectoryName + '\\' + strFolderPath))
                                    {
                                        strDirectoryName = strDirectoryName + '\\' + strFolderPath;
                                        System.IO.Directory.CreateDirectory(strDirectoryName);
                                    }
                                    else
                                        strDirectoryName = strDirectoryName + '\\' + strFolderPath;

                                    strCheckPath = strCheckPath.Remove(0, iSlash + 1);
                                }
                                else
                                {
                                    if (strCheckPath.ToLower().EndsWith(".pst") || strCheckPath.ToLower().EndsWith(".mbox") || strCheckPath.ToLower().EndsWith(".ost") || strCheckPath.ToLower().EndsWith(".dbx") || strCheckPath.ToLower().EndsWith(".eml") || strCheckPath.ToLower().EndsWith(".emlx") || strCheckPath.ToLower().EndsWith(".msg") || strCheckPath.ToLower().EndsWith(".mht") || strCheckPath.ToLower().EndsWith(".mhtml") || strCheckPath.ToLower().EndsWith(".nsf") || strCheckPath.ToLower().EndsWith(".wab") || strCheckPath.ToLower().EndsWith(Bootstrap.StringResources.GetString(21737)) || blWS || blWP || blWSC)
                                    {
                                        string strFolderPath = strCheckPath;

                                        if (!Directory.Exists(strDirectoryName + '\\' + strFolderPath))
                                        {
                                            strDirectoryName = strDirectoryName + '\\' + strFolderPath;
                                            System.IO.Directory.CreateDirectory(strDirectoryName);
                                        }
                                        else
                                            strDirectoryName = strDirectoryName + '\\' + strFolderPath;
                                    }

                                    break;
                                }
                            }
                        }

                        // Mode 7 is the Word path; wordApplication, started above, must stay open
                        // until every file has been read.
                        ReadFolderStructure(iCounter, 7, null, null, null, strDirectoryName, srcMboxFiles[iCounter].ToString(), "", null, null, null, null);
                    }
                    catch (Exception ex)
                    {
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }

                try
                {
                    // Word is closed once after all files, and a failure to close is ignored so
                    // the summary still appears.
                    wordApplication.CloseWord();
                }
                catch
                {
                }
                // From here on the completion steps match ExportToHtml: summary text, resource log
                // lines, ResetUi, then the dialogs.
                string strMessage = string.Empty;

                if (abortRequested == true)
                    strMessage = "Done!";
                else
                    strMessage = "It may take 30 seconds or more for PST conversion completion. Please do not interrupt!";

                string strConvPath = strMessage + "\nThe MBOX file is converted successfully and files have been saved at: " + outputPathTextBox.Text.Trim();

                try
                {
                    string strLogEntry = Bootstrap.StringResources.GetString(21923) + outputPathTextBox.Text.Trim();
                    AppendLogLine(strLogEntry);
                    if (abortRequested == true)
                        AppendLogLine(Bootstrap.StringResources.GetString(21962));
                    else
                        AppendLogLine(Bootstrap.StringResources.GetString(22017));
                }
                catch
                {
                }

                string strTargetPath = outputPathTextBox.Text;

                ResetUi();
                MainWindow.TopMostMessageBox.Show(strConvPath, messageCaption);

                // The same trial notice as in ExportToHtml, shown only when showTrialNotice is
                // set.
                if (showTrialNotice == true)
                {
                    if (blFullTrialSaving == true)
                        strConvPath = "Messages 101 to 300 were not exported, please register the product to export all messages!";
                    else
                        strConvPath = "All messages have been exported, please check the target location.";

                    System.Windows.Forms.DialogResult dialogResult123 = MainWindow.TopMostMessageBox.Show(strConvPath, messageCaption);
                }

                // Opens the license page and then the output folder in IExplore.exe, each only if
                // it exists.
                string strLicPath = strInstallationPath + "LicenseAgreement.htm";

                if (File.Exists(strLicPath))
                    System.Diagnostics.Process.Start("IExplore.exe", strLicPath);

                if (System.IO.Directory.Exists(strTargetPath))
                    System.Diagnostics.Process.Start("IExplore.exe", strTargetPath);

                try
                {
                    // Opens the parent of the output path; any error is ignored.
                    System.Diagnostics.Process.Start(ParentFolderPath(outputPathTextBox.Text.Trim()));
                }
                catch
                {
                }
            }

            catch (Exception exRead)
            {
                // Also receives exceptions rethrown from creating wordApplication or from
                // InitWord, and shows their message.
                System.Windows.Forms.MessageBox.Show(exRead.Message);
            }
        }
    }
}
