/*
 * Converts each source file in srcMboxFiles by working out an output directory for it under the
 * path in outputPathTextBox, creating any missing folders, and passing the file to
 * ReadFolderStructure, with 19 as the second argument for the CSV export and 22 for the ZIP
 * export. Both methods share the fields strSourceDirectory, srcMboxFiles, abortRequested and
 * errorCount. A failure on one file is counted in errorCount and logged, and the loop goes on to
 * the next file; setting abortRequested stops the loop before the next file starts. After the
 * loop, ExportToZip also moves, merges and deletes folders. Both then log the result, reset the
 * UI, show summary messages and start processes on the log file, the output folder and the output
 * folder's parent.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Bootstrap;

namespace PSTConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs the CSV export for every source file, mirroring the source folder layout below a
        /// folder named after the last segment of strSourceDirectory. It then reports the result
        /// and opens the log and output locations.
        /// </summary>
        void ExportToCsv()
        {
            try
            {
                // Each file's path relative to the source root is taken by skipping this many
                // characters plus one separator. For example, with "C:\Mail" (7 characters),
                // "C:\Mail\Inbox\a.msgs" gives Substring(8) = "Inbox\a.msgs".
                int iSourceDirectory = strSourceDirectory.Length;
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        // abortRequested is only checked between files, so a file that has already
                        // started is passed to ReadFolderStructure in full.
                        if (abortRequested == true)
                            break;

                        string strTargetDirectory = "";
                        string strLastSourceFolder = "";
                        // The base target is the output path plus the last folder name of the
                        // source directory, so "C:\Mail" with output "D:\Out" gives "D:\Out\Mail".
                        // This is recomputed for every file because the tree walk below extends
                        // strTargetDirectory.
                        int iLoc = strSourceDirectory.LastIndexOf('\\');
                        if (iLoc != -1)
                        {
                            strLastSourceFolder = strSourceDirectory.Substring(iLoc + 1);
                            strTargetDirectory = strLastSourceFolder;
                            try
                            {
                                strTargetDirectory = outputPathTextBox.Text + '\\' + strTargetDirectory;

                                // A trailing ".msgs" is removed only when the path is longer than
                                // five characters, but Replace removes every occurrence of ".msgs"
                                // in the string, not only the final one.
                                if (strTargetDirectory.Length > 5)
                                {
                                    string extn = strTargetDirectory.Substring(strTargetDirectory.Length - 5, 5);

                                    if (extn == ".msgs")
                                    {
                                        strTargetDirectory = strTargetDirectory.Replace(".msgs", "");
                                    }
                                }

                                // Failures while building or creating the base directory are
                                // swallowed, and strTargetDirectory keeps whatever path was
                                // composed up to that point.
                                if (Directory.Exists(strTargetDirectory) == false)
                                {
                                    Directory.CreateDirectory(strTargetDirectory);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                            strTargetDirectory = outputPathTextBox.Text;
                        string strTreeName = "";
                    
                        // Each flag is set when a path made by appending two resource strings to
                        // the source file path exists. If any flag is set, the last path segment
                        // gets its own folder even when its name matches none of the suffixes
                        // tested below.
                        bool evt_flag = false;
                        bool ics_flag = false;
                        bool vcf_flag = false;

                        // File.Exists does not throw for bad paths, so this catch covers the
                        // resource lookups. If a lookup fails, the flags set before it keep their
                        // values and the later flags stay false.
                        try
                        {
                            string pattern_evt1 = srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5286);
                            if (File.Exists(pattern_evt1) == true) evt_flag = true;

                            string pattern_ics1 = srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5311);
                            if (File.Exists(pattern_ics1) == true) ics_flag = true;

                            string pattern_vcf1 = srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5336);
                            if (File.Exists(pattern_vcf1) == true) vcf_flag = true;
                        }
                        catch
                        {
                        }

                        try
                        {
                            // If the file path is shorter than the source directory plus one
                            // character, Substring throws and the catch sets strTreeName to "".
                            // The walk then creates nothing below the base directory.
                            strTreeName = srcMboxFiles[i].ToString().Substring(iSourceDirectory + 1);

                            if (strTreeName.Length > 5)
                            {
                                string extn = strTreeName.Substring(strTreeName.Length - 5, 5);

                                if (extn == ".msgs")
                                {
                                    strTreeName = strTreeName.Replace(".msgs", "");

                                }
                            }
                        }
                        catch
                        {
                            strTreeName = "";
                        }

                        iLoc = strSourceDirectory.LastIndexOf('\\');
                        if (iLoc != -1)
                        {
                            // Walks the relative path one segment at a time. Each leading segment
                            // before a backslash is appended to strTargetDirectory and created if
                            // missing, then removed from strTreeName. For example, "Inbox\Sub\a"
                            // adds "\Inbox" and then "\Sub", leaving "a" as the final segment.
                            while (true)
                            {
                                iLoc = strTreeName.IndexOf('\\');
                                if (iLoc != -1)
                                {
                                    // Both branches append the segment in the same way; they
                                    // differ only in whether the directory is created first.
                                    String strTempDir = strTreeName.Substring(0, iLoc);
                                    if (Directory.Exists(strTargetDirectory + '\\' + strTempDir) == false)
                                    {
                                        strTargetDirectory = strTargetDirectory + '\\' + strTempDir;
                                        Directory.CreateDirectory(strTargetDirectory);
                                    }
                                    else
                                        strTargetDirectory = strTargetDirectory + '\\' + strTempDir;
                                    strTreeName = strTreeName.Remove(0, iLoc + 1);
                                }
                                else
                                {
                                    // The final segment becomes a folder of its own only if its
                                    // lowercased name ends with one of twelve resource suffixes or
                                    // one of the three flags is set. Otherwise the file's output
                                    // goes into its parent folder. This branch always ends the
                                    // loop.
                                    if (strTreeName.ToLower().EndsWith(StringResources.GetString(21496)) == true ||
                                       strTreeName.ToLower().EndsWith(StringResources.GetString(21513)) == true ||
                                       strTreeName.ToLower().EndsWith(StringResources.GetString(21532)) == true ||
                                       strTreeName.ToLower().EndsWith(StringResources.GetString(21571)) == true ||
                                       strTreeName.ToLower().EndsWith(StringResources.GetString(21612)) == true ||
                                       strTreeName.ToLower().EndsWith(StringResources.GetString(21631)) == true ||
                                       strTreeName.ToLower().EndsWith(StringResources.GetString(21650)) == true ||
                                       strTreeName.ToLower().EndsWith(StringResources.GetString(21667)) == true ||
                                       strTreeName.ToLower().EndsWith(StringResources.GetString(21688)) == true ||
                                       strTreeName.ToLower().EndsWith(StringResources.GetString(21709)) == true ||
                                       strTreeName.ToLower().EndsWith(StringResources.GetString(21726)) == true ||
                                       strTreeName.ToLower().EndsWith(StringResources.GetString(21737)) == true ||
                                       evt_flag == true || 
                                       ics_flag == true || 
                                       vcf_flag == true)
                                    {                                        
                                        String strTempDir = strTreeName;
                                        if (Directory.Exists(strTargetDirectory + '\\' + strTempDir) == false)
                                        {
                                            strTargetDirectory = strTargetDirectory + '\\' + strTempDir;
                                            Directory.CreateDirectory(strTargetDirectory);
                                        }
                                        else
                                            strTargetDirectory = strTargetDirectory + '\\' + strTempDir;
                                    }
                                    break;
                                }
                                if (iLoc == -1)
                                    break;
                            }
                        }
                        // Passes the file index, the value 19, the resolved target directory and
                        // the source file path. The remaining arguments are null or empty.
                        ReadFolderStructure(i, 19, null, null, null, strTargetDirectory, srcMboxFiles[i].ToString(), "", null, null, null, null);
                    }
                    catch (Exception ex)
                    {
                        // errorCount is not reset in this method, so the summary below also counts
                        // any errors recorded before it was called.
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }

                string strMessage;
                // Either an abort or at least one error selects the first message; only a clean,
                // complete run gets the second.
                if (abortRequested == true || errorCount > 0)
                    strMessage = StringResources.GetString(21748);
                else
                    strMessage = StringResources.GetString(21787);

                // The message shows the trimmed output path, while the folder opened later uses
                // the untrimmed text.
                strMessage += "\r\n\r\nTarget folder path: " + outputPathTextBox.Text.Trim();
                try
                {
                    string strOutputPath = outputPathTextBox.Text.Trim();
                    // The output path is logged first, followed by one of two closing lines
                    // depending on whether the run was aborted.
                    AppendLogLine(strOutputPath);
                    if (abortRequested == false)
                    {
                        AppendLogLine(StringResources.GetString(22017));
                    }
                    else
                    {
                        AppendLogLine(StringResources.GetString(21962));
                    }
                }
                catch
                {
                }
                // The output path is read before ResetUi runs and before the message boxes are
                // shown.
                string target_folder = outputPathTextBox.Text;
                ResetUi();
                TopMostMessageBox.Show(strMessage, messageCaption);

                // The second notice is chosen by blFullTrialSaving; the dialog result is not used.
                if (showTrialNotice == true)
                {
                    if (blFullTrialSaving == true)
                        strMessage = StringResources.GetString(22102);
                    else
                        strMessage = StringResources.GetString(22334);

                    DialogResult result1 = TopMostMessageBox.Show(strMessage, messageCaption);
                }

                // The log file is looked for in the installation folder and is opened through the
                // program named by a resource string only when it exists.
                string strFile = strInstallationPath + "\\ConversionLog.txt";
                if (File.Exists(strFile) == true)
                {
                    System.Diagnostics.Process.Start(StringResources.GetString(22612), strFile);
                }

                // The output folder is opened with the same program only if the directory exists
                // at this point.
                if (Directory.Exists(target_folder) == true)
                {
                    System.Diagnostics.Process.Start(StringResources.GetString(22612), target_folder);

                }
                try
                {
                    // Starts a process on the parent of the output path; any exception from
                    // ParentFolderPath or Process.Start is ignored.
                    System.Diagnostics.Process.Start(ParentFolderPath(outputPathTextBox.Text.Trim()));
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                // This catch shows only the message text. If the exception happened before
                // ResetUi, ResetUi is not called on this path.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs the ZIP export. Each file is sorted into one of three groups by its name, which
        /// decides its output folder. After the loop, folders are moved, output files are collected
        /// into a timestamped merged folder, and a temporary folder is deleted before the same
        /// reporting as ExportToCsv.
        /// </summary>
        void ExportToZip()
        {
            try
            {
                int iSourceDirectory = strSourceDirectory.Length;
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (abortRequested == true)
                            break;

                        String strCurrentFile = "";
                        // strCurrentFile is the file name without its last extension, so
                        // "C:\Mail\a.b.c" gives "a.b". If the path has no backslash it stays "",
                        // and neither group flag can be set.
                        int iLoc = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (iLoc != -1)
                        {
                            strCurrentFile = srcMboxFiles[i].ToString().Substring(iLoc + 1);
                            iLoc = strCurrentFile.LastIndexOf('.');
                            if (iLoc != -1)
                                strCurrentFile = strCurrentFile.Substring(0, iLoc);
                        }

                        bool blIsPst = false;
                        bool blIsMbx = false;

                        try
                        {
                            String strName = strCurrentFile;

                            // The four suffixes tested first mark a file as blIsMbx; only if none
                            // of them match are the six tested next checked for blIsPst, so the
                            // first group wins. These ten are among the twelve suffixes used in
                            // ExportToCsv; the other two are not tested here.
                            if (strName.ToLower().EndsWith(StringResources.GetString(21650)) == true ||
                                strName.ToLower().EndsWith(StringResources.GetString(21667)) == true ||
                                strName.ToLower().EndsWith(StringResources.GetString(21688)) == true ||
                                strName.ToLower().EndsWith(StringResources.GetString(21709)) == true)
                            {
                                blIsMbx = true;
                            }
                            else if (strName.ToLower().EndsWith(StringResources.GetString(21496)) == true ||
                                   strName.ToLower().EndsWith(StringResources.GetString(21513)) == true ||
                                   strName.ToLower().EndsWith(StringResources.GetString(21532)) == true ||
                                   strName.ToLower().EndsWith(StringResources.GetString(21571)) == true ||
                                   strName.ToLower().EndsWith(StringResources.GetString(21612)) == true ||
                                   strName.ToLower().EndsWith(StringResources.GetString(21631)) == true)
                            {
                                blIsPst = true;
                            }
                        }
                        catch
                        {
                        }

                        string strTargetDirectory = "";
                        string extn = "";
                        string strLastSourceFolder = "";
                        // The target depends on the group. Files in the blIsPst group all go into
                        // one flat "Converted PST Files" folder. Files in the blIsMbx group go
                        // below a resource-named folder that mirrors their parent tree. All other
                        // files go below the output path, a resource string and the last source
                        // folder name, which was stored in strTargetDirectory just above.
                        int iLoc1 = strSourceDirectory.LastIndexOf('\\');
                        if (iLoc1 != -1)
                        {
                            strLastSourceFolder = strSourceDirectory.Substring(iLoc1 + 1);
                            strTargetDirectory = strLastSourceFolder;
                            try
                            {
                                if (blIsPst == true)
                                {
                                    strTargetDirectory = outputPathTextBox.Text + '\\' + "Converted PST Files";
                                    if (Directory.Exists(strTargetDirectory) == false)
                                    {
                                        Directory.CreateDirectory(strTargetDirectory);
                                    }
                                }
                                else if (blIsMbx == true)
                                {
                                    string strTreeName = "";
                                    try
                                    {
                                        // Builds the relative path as in ExportToCsv, including
                                        // the ".msgs" removal. A path shorter than the source root
                                        // gives "".
                                        strTreeName = srcMboxFiles[i].ToString().Substring(iSourceDirectory + 1);
                                        if (strTreeName.Length > 5)
                                        {
                                            extn = strTreeName.Substring(strTreeName.Length - 5, 5);

                                            if (extn == ".msgs")
                                            {
                                                strTreeName = strTreeName.Replace(".msgs", "");
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        strTreeName = "";
                                    }

                                    try
                                    {
                                        string strParentTree = "";
                                        // Only the parent part of the relative path is kept, so
                                        // "Inbox\Sub\a" becomes "Inbox\Sub". A file directly in
                                        // the source root, with no backslash, maps to "" and lands
                                        // in the base folder.
                                        int iLastSlash = strTreeName.LastIndexOf('\\');
                                        if (iLastSlash != -1)
                                        {
                                            strParentTree = strTreeName.Substring(0, iLastSlash);
                                        }
                                        strTreeName = strParentTree;
                                    }
                                    catch
                                    {
                                    }

                                    // The folder is the output path joined with two resource
                                    // strings and the parent tree; it is created in one call if
                                    // missing.
                                    strTargetDirectory = outputPathTextBox.Text + StringResources.GetString(45158);
                                    strTargetDirectory = strTargetDirectory + StringResources.GetString(4210) + strTreeName;
                                    if (Directory.Exists(strTargetDirectory) == false)
                                    {
                                        Directory.CreateDirectory(strTargetDirectory);
                                    }
                                }
                                else
                                {
                                    strTargetDirectory = outputPathTextBox.Text + '\\' + StringResources.GetString(45177) + strTargetDirectory;
                                    if (Directory.Exists(strTargetDirectory) == false)
                                    {
                                        Directory.CreateDirectory(strTargetDirectory);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            strTargetDirectory = outputPathTextBox.Text;
                        }

                        // Only files in neither group get the per-segment tree walk. Files in the
                        // two groups keep the directory chosen above.
                        if (!(blIsPst == true || blIsMbx == true))
                        {
                            string strTreeName = "";

                            try
                            {
                                strTreeName = srcMboxFiles[i].ToString().Substring(iSourceDirectory + 1);
                                if (strTreeName.Length > 5)
                                {
                                    extn = strTreeName.Substring(strTreeName.Length - 5, 5);

                                    if (extn == ".msgs")
                                    {
                                        strTreeName = strTreeName.Replace(".msgs", "");

                                    }
                                }
                            }
                            catch
                            {
                                strTreeName = "";
                            }

                            iLoc = strSourceDirectory.LastIndexOf('\\');
                            if (iLoc != -1)
                            {
                                // Uses the same segment walk as ExportToCsv, but the final segment
                                // becomes a folder only by suffix match, because this method has
                                // no companion-file flags.
                                while (true)
                                {
                                    iLoc = strTreeName.IndexOf('\\');
                                    if (iLoc != -1)
                                    {
                                        string strTempDir = strTreeName.Substring(0, iLoc);
                                        if (Directory.Exists(strTargetDirectory + '\\' + strTempDir) == false)
                                        {
                                            strTargetDirectory = strTargetDirectory + '\\' + strTempDir;
                                            Directory.CreateDirectory(strTargetDirectory);
                                        }
                                        else
                                            strTargetDirectory = strTargetDirectory + '\\' + strTempDir;
                                        strTreeName = strTreeName.Remove(0, iLoc + 1);
                                    }
                                    else
                                    {
                                        bool blIsMailboxFile = false;

                                        if (strTreeName.ToLower().EndsWith(StringResources.GetString(21496)) == true ||
                                           strTreeName.ToLower().EndsWith(StringResources.GetString(21513)) == true ||
                                           strTreeName.ToLower().EndsWith(StringResources.GetString(21532)) == true ||
                                           strTreeName.ToLower().EndsWith(StringResources.GetString(21571)) == true ||
                                           strTreeName.ToLower().EndsWith(StringResources.GetString(21612)) == true ||
                                           strTreeName.ToLower().EndsWith(StringResources.GetString(21631)) == true ||
                                           strTreeName.ToLower().EndsWith(StringResources.GetString(21650)) == true ||
                                           strTreeName.ToLower().EndsWith(StringResources.GetString(21667)) == true ||
                                           strTreeName.ToLower().EndsWith(StringResources.GetString(21688)) == true ||
                                           strTreeName.ToLower().EndsWith(StringResources.GetString(21709)) == true ||
                                           strTreeName.ToLower().EndsWith(StringResources.GetString(21726)) == true ||
                                           strTreeName.ToLower().EndsWith(StringResources.GetString(21737)) == true)
                                        {
                                            blIsMailboxFile = true;
                                        }
                                                
                                        if (blIsMailboxFile == true)
                                        {
                                            string strTempDir = strTreeName;
                                            if (Directory.Exists(strTargetDirectory + '\\' + strTempDir) == false)
                                            {
                                                strTargetDirectory = strTargetDirectory + '\\' + strTempDir;
                                                Directory.CreateDirectory(strTargetDirectory);
                                            }
                                            else
                                                strTargetDirectory = strTargetDirectory + '\\' + strTempDir;
                                        }
                                        break;
                                    }
                                    if (iLoc == -1)
                                        break;
                                }
                            }
                        }
                        // Passes the value 22 where ExportToCsv passes 19, together with the same
                        // target directory and source path arguments.
                        ReadFolderStructure(i, 22, null, null, null, strTargetDirectory, srcMboxFiles[i].ToString(), "", null, null, null, null);
                    }
                    catch (Exception ex)
                    {
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }

                try
                {
                    // Calls ShowBusyState(-3), then FMove with the "MBOX Files" path first and the
                    // "UnProcessed Files" path second, both under the output path. Any failure is
                    // ignored.
                    ShowBusyState(-3);
                    String strMboxDirectory = outputPathTextBox.Text + '\\' + "MBOX Files";
                    String strUnprocessedDirectory = outputPathTextBox.Text + '\\' + "UnProcessed Files";

                    FMove(strMboxDirectory, strUnprocessedDirectory);
                }
                catch
                {
                }

                try
                {
                    DateTime localtime = DateTime.Now;
                    // The name uses a 12-hour hour field (hh) with no AM/PM marker, so runs at
                    // 02:05:09 and 14:05:09 on the same day produce the same time part.
                    String strFolderTimeStampName = localtime.ToString("yyyyMMddhhmmss");

                    // The merged folder name is a resource prefix, the 14-digit timestamp and
                    // "_Merged". It is joined to the output path with a resource separator and
                    // passed to CollectOutputFiles as the destination, with the output path as the
                    // first argument.
                    String strMergedDirectory = StringResources.GetString(45372) + strFolderTimeStampName + "_Merged";

                    String strMergedPath = outputPathTextBox.Text + StringResources.GetString(4210) + strMergedDirectory;

                    CollectOutputFiles(outputPathTextBox.Text, strMergedPath);
                }
                catch
                {
                }

                try
                {
                    // Deletes a resource-named folder under the output path recursively after
                    // calling ShowBusyState(-2). A missing folder or a locked file raises an
                    // exception that is ignored here.
                    String strTempDirectory = outputPathTextBox.Text + StringResources.GetString(4210) + StringResources.GetString(45430);
                    ShowBusyState(-2);
                    Directory.Delete(strTempDirectory, true);
                }
                catch
                {
                }

                // From here on the reporting, logging and folder opening match ExportToCsv,
                // including the separate untrimmed path used for the folder that is opened.
                string strMessage;
                if (abortRequested == true || errorCount > 0)
                    strMessage = StringResources.GetString(21748);
                else
                    strMessage = StringResources.GetString(21787);

                strMessage += "\r\n\r\nTarget folder path: " + outputPathTextBox.Text.Trim();
                try
                {
                    string strOutputPath = outputPathTextBox.Text.Trim();
                    AppendLogLine(strOutputPath);
                    if (abortRequested == false)
                    {
                        AppendLogLine(StringResources.GetString(22017));
                    }
                    else
                    {
                        AppendLogLine(StringResources.GetString(21962));
                    }
                }
                catch
                {
                }

                string target_folder = outputPathTextBox.Text;
                ResetUi();
                TopMostMessageBox.Show(strMessage, messageCaption);

                if (showTrialNotice == true)
                {
                    if (blFullTrialSaving == true)
                        strMessage = StringResources.GetString(22102);
                    else
                        strMessage = StringResources.GetString(22334);

                    DialogResult result1 = TopMostMessageBox.Show(strMessage, messageCaption);
                }

                string strFile = strInstallationPath + "\\ConversionLog.txt";
                if (File.Exists(strFile) == true)
                {
                    System.Diagnostics.Process.Start(StringResources.GetString(22612), strFile);
                }

                if (Directory.Exists(target_folder))
                {
                    System.Diagnostics.Process.Start(StringResources.GetString(22612), target_folder);

                }

                try
                {
                    System.Diagnostics.Process.Start(ParentFolderPath(outputPathTextBox.Text.Trim()));
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
