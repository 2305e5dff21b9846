/*
 * Both methods export every path in srcMboxFiles under the folder named in outputPathTextBox. For
 * each source file they rebuild its folder path relative to strSourceDirectory, creating each
 * level on disk, then hand that folder to ReadFolderStructure (mode 4 for mbox, mode 9 for the
 * archive export). Both watch the shared abortRequested flag between files and add per-file
 * failures to errorCount, so one bad file does not stop the run. ExportToMboxPerFolder then
 * disposes the shared mboxWriter. ExportMailboxesToTarGz packs the written folders into tar.gz
 * archives with the Chilkat Tar component and deletes them. Both finish with the same summary, log
 * lines, trial notice and folder opening.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Chilkat;
using Bootstrap;

namespace PSTConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        // This function is used for saving files as Mbox format
        private void ExportToMboxPerFolder()
        {
            // The outer try catches anything the per-file handler does not, including failures in
            // the summary steps after the loop, and reports it in a plain message box.
            try
            {
                // Length of the source root. It is used below to cut each file path down to the
                // part below that root; the extra +1 skips the separator after the root.
                int pathValue = strSourceDirectory.Length;

                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        // The abort flag is checked only here, before each file starts. A file
                        // already handed to ReadFolderStructure runs to the end before the loop
                        // stops.
                        if (abortRequested)
                            break;

                        string baseName = string.Empty;
                        // baseName becomes the file name after the last backslash with its last
                        // extension removed. A path with no backslash leaves it empty.
                        int intIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (intIndex != -1)
                        {
                            baseName = srcMboxFiles[i].ToString().Substring(intIndex + 1);
                            intIndex = baseName.LastIndexOf('.');
                            if (intIndex != -1)
                                baseName = baseName.Substring(0, intIndex);
                        }

                        string targetFolderPath = string.Empty;
                        string sourceFolderName = string.Empty;
                        // The top output folder is named after the last segment of the source
                        // root, so exporting C:\in\Mail into D:\out writes under D:\out\Mail.
                        // Errors while creating it are swallowed, and the path is kept anyway.
                        intIndex = strSourceDirectory.LastIndexOf('\\');
                        if (intIndex != -1)
                        {
                            sourceFolderName = strSourceDirectory.Substring(intIndex + 1);
                            targetFolderPath = sourceFolderName;
                            try
                            {
                                targetFolderPath = outputPathTextBox.Text + @"\" + targetFolderPath;
                                if (!Directory.Exists(targetFolderPath))
                                {
                                    DirectoryInfo dirInfo = Directory.CreateDirectory(targetFolderPath);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // With no backslash in the source root, files go straight into the
                            // output folder with no extra top level.
                            targetFolderPath = outputPathTextBox.Text;
                        }

                        string subFolderPath = string.Empty;

                        // These three flags record whether sidecar files exist next to the source
                        // file. Each candidate name is the source path plus resource 4210 plus a
                        // second resource string. Any one flag set forces the last path segment to
                        // become a folder below.
                        bool blContact = false, blICS = false, blMon = false;

                        try
                        {
                            // If the existence checks throw, the flags keep whatever was set
                            // before the throw and the remaining ones stay false.
                            string filePath = srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5286);
                            if (File.Exists(filePath))
                                blContact = true;

                            filePath = srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5311);
                            if (File.Exists(filePath))
                                blICS = true;

                            filePath = srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5336);
                            if (File.Exists(filePath))
                                blMon = true;
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Relative path of the file under the root. For source root C:\in
                            // (length 5) and file C:\in\a\b\x, Substring(6) gives a\b\x. If the
                            // file is not longer than the root, Substring throws and the catch
                            // leaves the path empty.
                            subFolderPath = srcMboxFiles[i].ToString().Substring(pathValue + 1);

                            // When the last five characters equal resource 5275, every occurrence
                            // of that string is removed from the whole relative path, not only the
                            // trailing one.
                            if (subFolderPath.Length > 5)
                            {
                                string lastFiveChars = subFolderPath.Substring(subFolderPath.Length - 5, 5);
                                if (lastFiveChars == StringResources.GetString(5275))
                                    subFolderPath = subFolderPath.Replace(StringResources.GetString(5275), "");
                            }
                        }
                        catch
                        {
                            subFolderPath = string.Empty;
                        }

                        // The walk below runs only when the source root contains a backslash.
                        // Otherwise the file is exported straight into the output folder.
                        intIndex = strSourceDirectory.LastIndexOf('\\');

                        if (intIndex != -1)
                        {
                            // The loop peels one leading segment per pass. For a\b\x it appends a,
                            // then b, creating each folder if it is missing, and stops at the
                            // final segment x.
                            while (true)
                            {
                                intIndex = subFolderPath.IndexOf('\\');
                                if (intIndex != -1)
                                {
                                    string subStrFolderPath = subFolderPath.Substring(0, intIndex);

                                    if (!Directory.Exists(targetFolderPath + @"\" + subStrFolderPath))
                                    {
                                        targetFolderPath = targetFolderPath + @"\" + subStrFolderPath;
                                        DirectoryInfo dirInfo = Directory.CreateDirectory(targetFolderPath);
                                    }
                                    else
                                        targetFolderPath = targetFolderPath + @"\" + subStrFolderPath;

                                    // Drops the segment just handled and its backslash, so the
                                    // next pass sees the remainder.
                                    subFolderPath = subFolderPath.Remove(0, intIndex + 1);
                                }
                                else
                                {
                                    // The final segment becomes its own folder only if its
                                    // lowercase form ends with one of the listed resource suffixes
                                    // or a sidecar flag is set. Otherwise the file's contents go
                                    // into its parent folder.
                                    if (subFolderPath.ToLower().EndsWith(StringResources.GetString(21496)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21513)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21532)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21571)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21612)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21631)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21650)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21667)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21688)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21709)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21726)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21737)) || blContact == true || blICS == true || blMon == true)
                                    {
                                        string subStrFolderPath = subFolderPath;
                                        if (!Directory.Exists(targetFolderPath + @"\" + subStrFolderPath))
                                        {
                                            targetFolderPath = targetFolderPath + @"\" + subStrFolderPath;
                                            DirectoryInfo dirInfo = Directory.CreateDirectory(targetFolderPath);
                                        }
                                        else
                                            targetFolderPath = targetFolderPath + @"\" + subStrFolderPath;
                                    }

                                    break;
                                }
                            }
                        }

                        // Mode 4 tells ReadFolderStructure to write mbox output into
                        // targetFolderPath for source index i. The null and empty arguments are
                        // left unset for this mode.
                        ReadFolderStructure(i, 4, null, null, null, targetFolderPath, srcMboxFiles[i].ToString(), string.Empty, null, null, null, null);
                    }
                    catch (Exception ex)
                    {
                        // A failing file is counted and its message logged, then the loop moves
                        // on. errorCount later decides which summary text is shown.
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }

                // mboxWriter is a shared field, so it is disposed here after the last file and set
                // to null so no later code uses the disposed writer.
                if (mboxWriter != null)
                {
                    mboxWriter.Dispose();
                    mboxWriter = null;
                }

                string strMessage;
                // One summary text covers both an abort and any per-file error. Resource 21787 is
                // used only for a fully clean run.
                if (abortRequested == true || errorCount > 0)
                    strMessage = StringResources.GetString(21748);
                else
                    strMessage = StringResources.GetString(21787);

                // The reported path is the trimmed output box text. Untrimmed text is still used
                // for the folder and process calls below.
                strMessage += StringResources.GetString(21856) + outputPathTextBox.Text.Trim();

                try
                {
                    // Log lines are written before the UI reset. A failure while logging is
                    // ignored so the summary dialog still appears.
                    string logLine = StringResources.GetString(21923) + outputPathTextBox.Text.Trim();
                    AppendLogLine(logLine);
                    if (abortRequested == true)
                        AppendLogLine(StringResources.GetString(21962));
                    else
                        AppendLogLine(StringResources.GetString(22017));
                }
                catch
                {
                }

                // The output path is copied into a local before ResetUi runs, and that copy is
                // what the folder check below opens.
                string strOutputPath = outputPathTextBox.Text;
                ResetUi();
                TopMostMessageBox.Show(strMessage, messageCaption);

                // A second dialog appears only when showTrialNotice is set. blFullTrialSaving
                // chooses between its two texts.
                if (showTrialNotice == true)
                {
                    if (blFullTrialSaving == true)
                        strMessage = StringResources.GetString(22102);
                    else
                        strMessage = StringResources.GetString(22334);

                    TopMostMessageBox.Show(strMessage, messageCaption);
                }

                // The help file path is the installation path plus resource 1406. It is opened
                // through the program named by resource 22612 only if the file exists.
                string chmHelpFilepath = strInstallationPath + StringResources.GetString(1406);
                if (File.Exists(chmHelpFilepath) == true)
                    Process.Start(StringResources.GetString(22612), chmHelpFilepath);

                // The output folder is opened through the same program only if it still exists on
                // disk.
                if (Directory.Exists(strOutputPath) == true)
                {
                    Process.Start(StringResources.GetString(22612), strOutputPath);
                }

                try
                {
                    // Also starts whatever ParentFolderPath returns for the output path. Any
                    // failure here, such as an empty or invalid path, is ignored because this is
                    // the last step.
                    Process myProcess = Process.Start(ParentFolderPath(outputPathTextBox.Text.Trim()));
                }
                catch
                {
                }
            }
            catch (Exception fileEx)
            {
                // Only errors outside the per-file handler reach here, so the summary, log lines
                // and folder opening after the failing point are skipped.
                MessageBox.Show(fileEx.Message);
            }
        }

        // This function is used for saving emails as Tar archives
        private void ExportMailboxesToTarGz()
        {
            try
            {
                // Archive name parts, one per distinct mailbox path seen in folder mode. They pair
                // by position with lstTarSourceFolders when the archives are written.
                List<string> lstSuffix = new List<string>();

                // Folders to pack, each cut off at the end of its mailPath segment. A folder is
                // added only once a matching segment is found in the target path.
                List<string> lstTarSourceFolders = new List<string>();

                // Set during the folder-mode scan but not read later in this method.
                bool pathValueMoved = false;

                // pathValue starts at the source root length. The folder-mode scan may move it,
                // but it is reset to this length before each ReadFolderStructure call, so every
                // file's relative path is cut at the root.
                int pathValue = strSourceDirectory.Length;
                string mailPath = string.Empty;
                string suffixValue = string.Empty;
                // flagSuffix goes false the first time a file's mailbox segment cannot be located.
                // The folder-mode scan is then skipped for all later files in this run.
                bool flagSuffix = true;

                // The loop runs through the same path, sidecar-flag and relative-path steps as the
                // mbox export, with the differences commented below.
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (abortRequested)
                            break;

                        string baseName = string.Empty;
                        int intIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (intIndex != -1)
                        {
                            baseName = srcMboxFiles[i].ToString().Substring(intIndex + 1);
                            intIndex = baseName.LastIndexOf('.');
                            if (intIndex != -1)
                                baseName = baseName.Substring(0, intIndex);
                        }

                        string targetFolderPath = string.Empty;
                        string sourceFolderName = string.Empty;
                        intIndex = strSourceDirectory.LastIndexOf('\\');
                        if (intIndex != -1)
                        {
                            sourceFolderName = strSourceDirectory.Substring(intIndex + 1);
                            targetFolderPath = sourceFolderName;
                            try
                            {
                                targetFolderPath = outputPathTextBox.Text + @"\" + targetFolderPath;
                                if (!Directory.Exists(targetFolderPath))
                                {
                                    DirectoryInfo dirInfo = Directory.CreateDirectory(targetFolderPath);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            targetFolderPath = outputPathTextBox.Text;
                        }

                        string subFolderPath = string.Empty;

                        bool blContact = false, blICS = false, blMon = false;

                        try
                        {
                            string filePath = srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5286);
                            if (File.Exists(filePath))
                                blContact = true;

                            filePath = srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5311);
                            if (File.Exists(filePath))
                                blICS = true;

                            filePath = srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5336);
                            if (File.Exists(filePath))
                                blMon = true;
                        }
                        catch
                        {
                        }

                        try
                        {
                            subFolderPath = srcMboxFiles[i].ToString().Substring(pathValue + 1);

                            if (subFolderPath.Length > 5)
                            {
                                string lastFiveChars = subFolderPath.Substring(subFolderPath.Length - 5, 5);
                                if (lastFiveChars == StringResources.GetString(5275))
                                    subFolderPath = subFolderPath.Replace(StringResources.GetString(5275), "");
                            }
                        }
                        catch
                        {
                            subFolderPath = string.Empty;
                        }

                        intIndex = strSourceDirectory.LastIndexOf('\\');

                        // If the parent part of the relative path ends with resource 21726 or
                        // 21737 (lowercased), or the third sidecar file exists, the last segment
                        // is dropped. The file is then exported into that parent instead of its
                        // own folder, e.g. a\Box\x becomes a\Box.
                        try
                        {
                            string parsedValue = string.Empty;
                            // With no backslash, parsedValue stays empty, and when blMon is set
                            // the whole relative path becomes empty.
                            int IndexOfSlash = subFolderPath.LastIndexOf('\\');
                            if (IndexOfSlash != -1)
                            {
                                parsedValue = subFolderPath.Substring(0, IndexOfSlash);
                            }
                            if (parsedValue.ToLower().EndsWith(StringResources.GetString(21726)) || parsedValue.ToLower().EndsWith(StringResources.GetString(21737)) || blMon)
                            {
                                subFolderPath = parsedValue;
                            }
                        }
                        catch
                        {
                        }
                        // The trimmed relative path is kept before the walk consumes it, because
                        // the redirect below rebuilds the target from it.
                        string originalSubPath = subFolderPath;

                        if (intIndex != -1)
                        {
                            while (true)
                            {
                                intIndex = subFolderPath.IndexOf('\\');
                                if (intIndex != -1)
                                {
                                    string subStrFolderPath = subFolderPath.Substring(0, intIndex);
                                    // Unlike the mbox export, each folder segment has resource
                                    // 5275 removed before it is used as a directory name.
                                    subStrFolderPath = subStrFolderPath.Replace(StringResources.GetString(5275), "");

                                    if (!Directory.Exists(targetFolderPath + @"\" + subStrFolderPath))
                                    {
                                        targetFolderPath = targetFolderPath + @"\" + subStrFolderPath;
                                        DirectoryInfo dirInfo = Directory.CreateDirectory(targetFolderPath);
                                    }
                                    else
                                        targetFolderPath = targetFolderPath + @"\" + subStrFolderPath;

                                    subFolderPath = subFolderPath.Remove(0, intIndex + 1);
                                }
                                else
                                {
                                    if (subFolderPath.ToLower().EndsWith(StringResources.GetString(21496)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21513)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21532)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21571)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21612)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21631)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21650)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21667)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21688)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21709)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21726)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21737)) || blContact == true || blICS == true || blMon == true)
                                    {
                                        string subStrFolderPath = subFolderPath;
                                        subStrFolderPath = subStrFolderPath.Replace(StringResources.GetString(5275), "");
                                        if (!Directory.Exists(targetFolderPath + @"\" + subStrFolderPath))
                                        {
                                            targetFolderPath = targetFolderPath + @"\" + subStrFolderPath;
                                            DirectoryInfo dirInfo = Directory.CreateDirectory(targetFolderPath);
                                        }
                                        else
                                            targetFolderPath = targetFolderPath + @"\" + subStrFolderPath;
                                    }

                                    // For these four suffixes the nested path built above is
                                    // replaced. The target becomes output + resource 45158 +
                                    // resource 4210 + the whole original relative path, created if
                                    // missing. The nested folder created just before may remain
                                    // empty on disk.
                                    if (subFolderPath.ToLower().EndsWith(StringResources.GetString(21650)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21667)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21688)) || subFolderPath.ToLower().EndsWith(StringResources.GetString(21709)))
                                    {
                                        targetFolderPath = outputPathTextBox.Text + StringResources.GetString(45158);
                                        targetFolderPath = targetFolderPath + StringResources.GetString(4210) + originalSubPath;
                                        if (!Directory.Exists(targetFolderPath))
                                        {
                                            DirectoryInfo dirInfo = Directory.CreateDirectory(targetFolderPath);
                                        }
                                    }

                                    break;
                                }
                            }
                        }

                        try
                        {
                            // The scan below finds mailPath, the path segment that names the
                            // archive for this file. mailPath and suffixValue live outside the
                            // loop, so a file where no segment is found keeps the previous file's
                            // mailPath.
                            pathValueMoved = false;

                            // Runs only with the folder-mode box checked and while flagSuffix is
                            // still true.
                            if (folderModeCheckBox.Checked == true && flagSuffix == true)
                            {
                                pathValue = strSourceDirectory.Length;
                                bool blFirstFlag = false;
                                int index1 = -1;
                                // With multiple users, the mailbox segment is the text between the
                                // first resource 4210 match after the source root and the next
                                // match.
                                if (multipleUsersFound)
                                {
                                    index1 = srcMboxFiles[i].ToString().IndexOf(StringResources.GetString(4210), strSourceDirectory.Length, StringComparison.CurrentCultureIgnoreCase);

                                    // pathValue moves to the next separator match, or to the end
                                    // of the path when there is none.
                                    int nextIndex = srcMboxFiles[i].ToString().IndexOf(StringResources.GetString(4210), index1 + 1, StringComparison.CurrentCultureIgnoreCase);

                                    if (nextIndex != -1)
                                    {
                                        pathValueMoved = true;
                                        pathValue = nextIndex;
                                    }
                                    else
                                    {
                                        pathValueMoved = true;
                                        pathValue = srcMboxFiles[i].ToString().Length;
                                    }
                                    // Steps one position past the first match so the segment read
                                    // below starts after it.
                                    if (index1 != -1)
                                        index1 = index1 + 1;
                                }
                                else
                                {
                                    // Single-user search: first look for resource 25889 anywhere
                                    // in the path, then for the separator from that point.
                                    index1 = srcMboxFiles[i].ToString().IndexOf(StringResources.GetString(25889), 0, StringComparison.CurrentCultureIgnoreCase);
                                    if (index1 != -1)
                                    {
                                        index1 = srcMboxFiles[i].ToString().IndexOf(StringResources.GetString(4210), index1, StringComparison.CurrentCultureIgnoreCase);
                                    }
                                    // Fallback when that marker is missing: look for resource
                                    // 25916. If that is also missing, take the first separator
                                    // after the source root.
                                    if (index1 == -1)
                                    {
                                        index1 = srcMboxFiles[i].ToString().IndexOf(StringResources.GetString(25916), 0, StringComparison.CurrentCultureIgnoreCase);
                                        if (index1 == -1)
                                            index1 = srcMboxFiles[i].ToString().IndexOf(StringResources.GetString(4210), strSourceDirectory.Length, StringComparison.CurrentCultureIgnoreCase);
                                        else
                                        {
                                            // When resource 25916 is found, take the separator
                                            // after it. If a further separator follows, pathValue
                                            // is moved to it.
                                            index1 = srcMboxFiles[i].ToString().IndexOf(StringResources.GetString(4210), index1, StringComparison.CurrentCultureIgnoreCase);

                                            if (index1 != -1)
                                            {
                                                int nextIndex = srcMboxFiles[i].ToString().IndexOf(StringResources.GetString(4210), index1 + 1, StringComparison.CurrentCultureIgnoreCase);

                                                if (nextIndex != -1)
                                                {
                                                    pathValueMoved = true;
                                                    pathValue = nextIndex;
                                                }
                                            }
                                        }

                                        // If no separator was found by any route, flagSuffix is
                                        // cleared for the rest of the run and pathValue goes back
                                        // to the root length.
                                        if (index1 != -1)
                                            index1 = index1 + 1;
                                        else
                                        {
                                            flagSuffix = false;
                                            pathValue = strSourceDirectory.Length;
                                        }
                                    }
                                    else
                                        blFirstFlag = true;
                                }

                                // Reached with index1 set either just past a separator
                                // (blFirstFlag false) or at the resource 25889 separator match
                                // (blFirstFlag true).
                                if (index1 != -1)
                                {
                                    if (blFirstFlag == false)
                                    {
                                        // mailPath is the text from index1 up to the next
                                        // separator, or to the end. With separators at positions 5
                                        // and 8, index1 is 6 and mailPath is characters 6 and 7.
                                        int lastIndex1 = srcMboxFiles[i].ToString().IndexOf(StringResources.GetString(4210), index1);
                                        if (lastIndex1 != -1)
                                        {
                                            mailPath = srcMboxFiles[i].ToString().Substring(index1, lastIndex1 - index1);
                                        }
                                        else
                                        {
                                            mailPath = srcMboxFiles[i].ToString().Substring(index1, srcMboxFiles[i].ToString().Length - index1);
                                        }
                                    }
                                    else
                                    {
                                        // On the marker route, the search for the next separator
                                        // starts eight positions further on, and the segment after
                                        // that separator becomes mailPath.
                                        index1 = index1 + 8;
                                        int lastIndex1 = srcMboxFiles[i].ToString().IndexOf(StringResources.GetString(4210), index1);
                                        if (lastIndex1 != -1)
                                        {
                                            lastIndex1 = lastIndex1 + 1;
                                            int lastIndex2 = srcMboxFiles[i].ToString().IndexOf(StringResources.GetString(4210), lastIndex1);
                                            if (lastIndex2 != -1)
                                            {
                                                pathValueMoved = true;
                                                mailPath = srcMboxFiles[i].ToString().Substring(lastIndex1, lastIndex2 - lastIndex1);
                                                // lastIndex1 + lastIndex2 - lastIndex1 equals
                                                // lastIndex2, e.g. 10 + 17 - 10 = 17, so pathValue
                                                // lands on the separator that ends mailPath.
                                                pathValue = lastIndex1 + lastIndex2 - lastIndex1;
                                            }
                                            else
                                            {
                                                mailPath = srcMboxFiles[i].ToString().Substring(lastIndex1, srcMboxFiles[i].ToString().Length - lastIndex1);
                                            }
                                        }
                                    }
                                }

                                // A new entry is added only when mailPath differs from the last
                                // one recorded. Consecutive files of one mailbox add it once, but
                                // a name that returns after another one is added again.
                                if (suffixValue != mailPath && mailPath.Length > 0)
                                {
                                    suffixValue = mailPath;
                                    lstSuffix.Add(mailPath);

                                    string tarSourceFolder = targetFolderPath;
                                    // The archive source is the target folder cut right after the
                                    // first mailPath match found at or after resource 45583. If
                                    // either search fails, no folder is added for this suffix and
                                    // the two lists fall out of step.
                                    int index2 = targetFolderPath.IndexOf(StringResources.GetString(45583), 0, StringComparison.OrdinalIgnoreCase);
                                    if (index2 != -1)
                                    {
                                        int index3 = targetFolderPath.IndexOf(mailPath, index2, StringComparison.OrdinalIgnoreCase);
                                        if (index3 != -1)
                                        {
                                            tarSourceFolder = tarSourceFolder.Substring(0, index3 + mailPath.Length);
                                            lstTarSourceFolders.Add(tarSourceFolder);
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            // When the lists differ in length, this retries with the current
                            // file's target and mailPath and adds the folder only if it is not
                            // already listed. This lets a later file of the same mailbox supply
                            // the missing folder.
                            if (folderModeCheckBox.Checked == true && lstTarSourceFolders.Count != lstSuffix.Count)
                            {
                                string tarSourceFolder = targetFolderPath;
                                int index2 = targetFolderPath.IndexOf(StringResources.GetString(45583), 0, StringComparison.OrdinalIgnoreCase);
                                if (index2 != -1)
                                {
                                    int index3 = targetFolderPath.IndexOf(mailPath, index2, StringComparison.OrdinalIgnoreCase);
                                    if (index3 != -1)
                                    {
                                        tarSourceFolder = tarSourceFolder.Substring(0, index3 + mailPath.Length);

                                        if (lstTarSourceFolders.Contains(tarSourceFolder) == false)
                                            lstTarSourceFolders.Add(tarSourceFolder);
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // Reset so the next file's relative path is again cut at the source root,
                        // whatever the folder-mode scan moved it to.
                        pathValue = strSourceDirectory.Length;
                        // Mode 9 writes this file into targetFolderPath for the archive export.
                        ReadFolderStructure(i, 9, null, null, null, targetFolderPath, srcMboxFiles[i].ToString(), string.Empty, null, null, null, null);
                    }
                    catch (Exception ex)
                    {
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }
                // Archiving runs after all files are written, including after an abort. Any
                // failure in this block is swallowed, and the summary below is still shown.
                try
                {
                    ShowBusyState(-1);
                    Tar tar = new Tar();
                    // Archiving happens only if the Chilkat Tar component unlocks. Otherwise the
                    // exported folders stay on disk unpacked.
                    bool blSuccess = tar.UnlockComponent(StringResources.GetString(19440));
                    if (blSuccess == true)
                    {
                        // The tar format is taken from resource 45598 and is set once for every
                        // archive written below.
                        tar.WriteFormat = StringResources.GetString(45598);
                        // In folder mode with mailboxes found, one archive is written per listed
                        // folder. Otherwise the whole output folder becomes a single archive.
                        if (lstTarSourceFolders.Count > 0)
                        {
                            try
                            {
                                // The same Tar object is reused for every archive in this loop. A
                                // failure on one folder is ignored and the next is tried.
                                for (int i = 0; i < lstTarSourceFolders.Count; i++)
                                {
                                    try
                                    {
                                        ShowBusyState(-1);
                                        string sourceFolder = lstTarSourceFolders[i];
                                        // The archive name is output + resource 5781 + the suffix
                                        // at the same index + resource 4213, so lstSuffix must
                                        // hold at least as many entries as lstTarSourceFolders.
                                        string tarFilePath = outputPathTextBox.Text + StringResources.GetString(5781) + lstSuffix[i] + StringResources.GetString(4213);
                                        blSuccess = tar.AddDirRoot(sourceFolder);
                                        if (blSuccess == true)
                                        {
                                            blSuccess = tar.WriteTarGz(tarFilePath);
                                            if (blSuccess == true)
                                            {
                                                ShowBusyState(-2);
                                                // A staging folder is deleted recursively only after
                                                // its archive was written successfully.
                                                System.IO.Directory.Delete(sourceFolder, true);
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }

                                // After all archives, the entire output folder is deleted
                                // recursively, whether or not each archive succeeded.
                                string sourceDestinationFolder = outputPathTextBox.Text;
                                ShowBusyState(-2);
                                System.IO.Directory.Delete(sourceDestinationFolder, true);
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // Single-archive path: the whole output folder is packed to
                            // tarOutputPath and deleted only when the write succeeds.
                            string sourceFolder = outputPathTextBox.Text;
                            blSuccess = tar.AddDirRoot(sourceFolder);
                            if (blSuccess == true)
                            {
                                blSuccess = tar.WriteTarGz(tarOutputPath);
                                if (blSuccess == true)
                                {
                                    ShowBusyState(-2);
                                    System.IO.Directory.Delete(sourceFolder, true);
                                }
                            }
                        }
                    }
                }
                catch
                {
                }

                string strMessage;
                if (abortRequested == true || errorCount > 0)
                    strMessage = StringResources.GetString(21748);
                else
                    strMessage = StringResources.GetString(21787);
                // The displayed and opened path is the trimmed output text with every occurrence
                // of resource 4222 removed.
                string strOutputPath = outputPathTextBox.Text.Trim();
                strOutputPath = strOutputPath.Replace(StringResources.GetString(4222), "");

                strMessage += StringResources.GetString(21856) + strOutputPath;

                try
                {
                    string logLine = StringResources.GetString(21923) + strOutputPath;
                    AppendLogLine(logLine);
                    if (abortRequested == true)
                        AppendLogLine(StringResources.GetString(21962));
                    else
                        AppendLogLine(StringResources.GetString(22017));
                }
                catch
                {
                }

                // strOutputPath was computed before ResetUi, so the dialog and opening below use
                // that cleaned value.
                ResetUi();
                TopMostMessageBox.Show(strMessage, messageCaption);

                if (showTrialNotice == true)
                {
                    if (blFullTrialSaving == true)
                        strMessage = StringResources.GetString(22102);
                    else
                        strMessage = StringResources.GetString(22334);

                    TopMostMessageBox.Show(strMessage, messageCaption);
                }

                // The help file and the output folder are opened through the program named by
                // resource 22612. The folder is opened only if it still exists after the deletions
                // above.
                string chmHelpFilepath = strInstallationPath + StringResources.GetString(1406);
                if (File.Exists(chmHelpFilepath) == true)
                    Process.Start(StringResources.GetString(22612), chmHelpFilepath);

                if (Directory.Exists(strOutputPath) == true)
                {
                    Process.Start(StringResources.GetString(22612), strOutputPath);
                }

                try
                {
                    // Starts whatever ParentFolderPath returns for the cleaned path. Failures are
                    // ignored.
                    Process myProcess = Process.Start(ParentFolderPath(strOutputPath));
                }
                catch
                {
                }
            }
            catch (Exception fileEx)
            {
                // Only failures outside the per-file and archive handlers reach here. In that case
                // the summary and opening steps are skipped.
                MessageBox.Show(fileEx.Message);
            }
        }
    }
}
