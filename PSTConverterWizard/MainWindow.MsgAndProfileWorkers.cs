/*
 * Exports each collected source path in srcMboxFiles by rebuilding its folder path, relative to
 * strSourceDirectory, under the output folder and handing the item to ReadFolderStructure; then it
 * logs a summary, shows it, and opens the log file and output folder in Explorer. The profile
 * variant also names each directory it creates with a resource suffix and creates an mbox file
 * beside it through the shared mboxWriter field, disposing any earlier writer first and the last
 * one after the loop. abortRequested is read before each item, so setting it skips the remaining
 * items but still reaches the summary. The rest of the class guards window closing, picks a
 * default output path for the same-location checkbox, launches two external targets and adds nodes
 * to the folder tree.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Storage.Mbox;
using Bootstrap;

namespace PSTConverterWizard
{

    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Mirrors each source path as directories, then calls ReadFolderStructure with mode 3.
        /// Example: strSourceDirectory "C:\Mail\Users" and source
        /// "C:\Mail\Users\alice\inbox.nsf\nsf1" give the relative path "alice\inbox.nsf"; the
        /// destination becomes Out\Users\alice, and "inbox.nsf" is not added because it matches
        /// none of the leaf rules below.
        /// </summary>
        private void ExportToMsgOrText()
        {

            try
            {

                // The relative path starts one character past this length, which skips the
                // separator after the source directory. This assumes every entry in srcMboxFiles
                // begins with strSourceDirectory followed by a backslash; otherwise the slice is
                // wrong or throws, and strpath falls back to empty.
                int iIndexOfFirstDir = strSourceDirectory.Length;
                int i;

                for (i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        // Checked per item, so an abort between items leaves the rest untouched
                        // without counting them as errors.
                        if (abortRequested == false)
                        {
                            string destMboxPath = string.Empty;
                            string themboxFilename = string.Empty, sourceFolderName = string.Empty;
                            // lastIndex is reused below as the segment cursor; the test before the
                            // walk still sees this value because nothing changes it in between. If
                            // strSourceDirectory has no backslash, output goes straight into the
                            // output folder and the relative path is ignored.
                            int lastIndex = strSourceDirectory.LastIndexOf(@"\");
                            if (lastIndex != -1)
                            {
                                sourceFolderName = strSourceDirectory.Substring(lastIndex + 1);
                                destMboxPath = sourceFolderName;


                                // A failure creating the base directory is ignored here; a later
                                // CreateDirectory or ReadFolderStructure failure reaches the
                                // per-item catch instead.
                                try
                                {
                                    destMboxPath = OutputPathText() + @"\" + destMboxPath;
                                    if (!System.IO.Directory.Exists(destMboxPath))
                                    {
                                        DirectoryInfo subDir = System.IO.Directory.CreateDirectory(destMboxPath);

                                    }
                                }
                                catch
                                {
                                }
                            }
                            else
                            {
                                destMboxPath = OutputPathText();
                            }
                            string strpath = string.Empty;
                            bool isoexist = false;
                            bool isocues = false;
                            bool isotoc = false;
                            // Any of the three PartitionISO marker files under the source entry
                            // forces the leaf segment to become its own directory in the leaf test
                            // below, whatever its extension.
                            try
                            {
                                string strisoPath = srcMboxFiles[i] + @"\" + "PartitionISO" + @"\" + "Lotus_ISO.ISO";

                                if (System.IO.File.Exists(strisoPath))

                                    isoexist = true;
                                string strisoPath1 = srcMboxFiles[i] + @"\" + "PartitionISO" + @"\" + "Lotus_ISO.cues";

                                if (System.IO.File.Exists(strisoPath1))

                                    isocues = true;

                                string strisoPath3 = srcMboxFiles[i] + @"\" + "PartitionISO" + @"\" + "Lotus_ISO.toc";

                                if (System.IO.File.Exists(strisoPath3))

                                    isotoc = true;
                            }
                            catch
                            {
                            }



                            try
                            {
                                strpath = srcMboxFiles[i].ToString().Substring(iIndexOfFirstDir + 1);
                                // Only a trailing "\nsf1" triggers this, but Replace removes every
                                // occurrence, so "a\nsf1\b\nsf1" becomes "a\b".
                                if (strpath.Length > 5)
                                {
                                    string substr = strpath.Substring(strpath.Length - 5, 5);
                                    if (substr == @"\nsf1")
                                        strpath = strpath.Replace(@"\nsf1", "");
                                }
                            }
                            catch
                            {
                                strpath = string.Empty;
                            }

                            if (lastIndex != -1)
                            {
                                // Peels one leading segment per pass and appends it to
                                // destMboxPath. Both branches append the same way, and the
                                // existence check only decides whether CreateDirectory is called.
                                // Example: "alice\inbox.nsf" appends "alice", leaves "inbox.nsf",
                                // then breaks on the next pass.
                                while (true)
                                {


                                    lastIndex = strpath.IndexOf('\\');
                                    if (lastIndex != -1)
                                    {
                                        themboxFilename = strpath.Substring(0, lastIndex);

                                        if (!System.IO.Directory.Exists(destMboxPath + '\\' + themboxFilename))
                                        {
                                            destMboxPath = destMboxPath + '\\' + themboxFilename;
                                            DirectoryInfo subDir = System.IO.Directory.CreateDirectory(destMboxPath);

                                        }
                                        else
                                            destMboxPath = destMboxPath + '\\' + themboxFilename;
                                        strpath = strpath.Remove(0, lastIndex + 1);
                                    }
                                    else
                                    {
                                        // The final segment becomes a directory only if it ends
                                        // with one of these extensions or with "names.nsf", or if
                                        // an ISO marker was found; otherwise items land in the
                                        // parent directory. The comparison lowercases first, so it
                                        // ignores case.
                                        if (strpath.ToLower().EndsWith(".box") || strpath.ToLower().EndsWith(".ntf") || strpath.ToLower().EndsWith(".bak") || strpath.ToLower().EndsWith(".inc") || strpath.ToLower().EndsWith(".chg") || strpath.ToLower().EndsWith(".dbg") || strpath.ToLower().EndsWith(".trc") || strpath.ToLower().EndsWith(".log") || strpath.ToLower().EndsWith(".core") || strpath.ToLower().EndsWith(".dw") || strpath.ToLower().EndsWith(".pmap") || ((strpath.ToLower().EndsWith("names.nsf") || isoexist == true || isocues == true) || isotoc == true))
                                        {
                                            themboxFilename = strpath;

                                            if (!System.IO.Directory.Exists(destMboxPath + '\\' + themboxFilename))
                                            {

                                                destMboxPath = destMboxPath + '\\' + themboxFilename;
                                                DirectoryInfo subDir = System.IO.Directory.CreateDirectory(destMboxPath);

                                            }
                                            else
                                                destMboxPath = destMboxPath + '\\' + themboxFilename;
                                        }
                                        break;
                                    }
                                }
                            }
                            // Items are handled one at a time; an exception here or above is
                            // counted in errorCount and logged, and the loop moves on to the next
                            // index.
                            ReadFolderStructure(i, 3, null, null, null, destMboxPath, srcMboxFiles[i].ToString(), "", null, null, null, null);

                        }
                    }
                    catch (Exception ex)
                    {
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }

                // The summary runs after the loop whether or not an abort occurred, and
                // abortRequested picks the wording.
                string strMessages;
                if (abortRequested == true)
                    strMessages = "NSF to MBX conversion completed. Please check below location.\n\n";
                else
                    strMessages = "NSF to PST conversion completed. Please check below location.\n\n";




                strMessages += @"Destination File Path : " + outputPathTextBox.Text.Trim();
                // Logging failures are swallowed so the completion dialog still appears.
                try
                {
                    string logMsg = @"Destination File Path : " + outputPathTextBox.Text.Trim();
                    AppendLogLine(logMsg);

                    if (abortRequested == true)
                        AppendLogLine("NSF to MBX conversion completed");
                    else
                        AppendLogLine("NSF to PST conversion completed");

                }
                catch
                {


                }
                // The untrimmed text is read before ResetUi runs and is used for the Explorer call
                // below; the parent-folder launch re-reads and trims the text box afterwards.
                string dest_path = outputPathTextBox.Text;
                ResetUi();
                DialogResult dlg1 = TopMostMessageBox.Show(strMessages, messageCaption);
                // Both branches assign the same text, so blFullTrialSaving does not change what is
                // shown.
                if (showTrialNotice == true)
                {
                    if (blFullTrialSaving == true)
                        strMessages = "See error log file for more details. Please check below log file.\n\n";
                    else
                        strMessages = "See error log file for more details. Please check below log file.\n\n";

                    TopMostMessageBox.Show(strMessages, messageCaption);
                }

                // The log has a fixed name under strInstallationPath and is opened only if it
                // exists.
                string strLogPath = strInstallationPath + @"\NSFConverter.log";
                if (File.Exists(strLogPath))
                {
                    Process p4 = Process.Start("explorer.exe", strLogPath);
                }

                if (System.IO.Directory.Exists(dest_path))
                {
                    Process p2 = Process.Start("explorer.exe", dest_path);
                }

                try
                {
                    // Starts the parent of the output path, for example "D:\Out\Run1" gives
                    // "D:\Out"; any launch failure is ignored.
                    Process pRes2 = Process.Start(ParentFolderPath(outputPathTextBox.Text.Trim()));
                }
                catch
                {
                }

            }
            catch (Exception ae)
            {
                // An exception outside the per-item handler skips the summary, the dialogs and the
                // Explorer windows, and shows only its message.
                System.Windows.Forms.MessageBox.Show(ae.Message);
            }
        }

        /// <summary>
        /// Returns the raw text box value without trimming, unlike the summary, which trims.
        /// </summary>
        private string OutputPathText()
        {
            return outputPathTextBox.Text;
        }

        /// <summary>
        /// Same relative-path walk as the message export, except that each newly created directory
        /// gets the resource suffix and a sibling mbox file at the unsuffixed path; it then calls
        /// ReadFolderStructure with mode 12.
        /// </summary>
        private void ExportToMailClientProfile()
        {

            try
            {
                int iIndexOfFirstDir = strSourceDirectory.Length;
                int i;

                for (i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {

                        if (abortRequested == false)
                        {
                            string destMboxPath = string.Empty;
                            string themboxFilename = string.Empty, sourceFolderName = string.Empty;
                            int lastIndex = strSourceDirectory.LastIndexOf(@"\");
                            if (lastIndex != -1)
                            {
                                sourceFolderName = strSourceDirectory.Substring(lastIndex + 1);
                                destMboxPath = sourceFolderName;

                                try
                                {
                                    // The base directory is the output folder plus the last source
                                    // segment plus the resource suffix. The unsuffixed file is
                                    // created only when that directory did not exist yet, so a
                                    // rerun into the same output skips it.
                                    destMboxPath = outputPathTextBox.Text + @"\" + destMboxPath + StringResources.GetString(4256);
                                    if (!System.IO.Directory.Exists(destMboxPath))
                                    {
                                        DirectoryInfo subDir = System.IO.Directory.CreateDirectory(destMboxPath);

                                        // currentMboxPath is shared state, and the walk below
                                        // overwrites it at each newly visited level.
                                        currentMboxPath = outputPathTextBox.Text + '\\' + sourceFolderName;
                                        FileStream stream = File.Create(currentMboxPath);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else
                            {

                                destMboxPath = outputPathTextBox.Text;
                            }

                            string strpath = string.Empty;
                            bool isoexist = false;
                            bool isocues = false;
                            bool isotoc = false;
                            try
                            {
                                string strisoPath = srcMboxFiles[i] + @"\" + "PartitionISO" + @"\" + "Lotus_ISO.ISO";

                                if (System.IO.File.Exists(strisoPath))

                                    isoexist = true;
                                string strisoPath1 = srcMboxFiles[i] + @"\" + "PartitionISO" + @"\" + "Lotus_ISO.cues";

                                if (System.IO.File.Exists(strisoPath1))

                                    isocues = true;

                                string strisoPath3 = srcMboxFiles[i] + @"\" + "PartitionISO" + @"\" + "Lotus_ISO.toc";

                                if (System.IO.File.Exists(strisoPath3))

                                    isotoc = true;
                            }
                            catch
                            {
                            }


                            try
                            {
                                strpath = srcMboxFiles[i].ToString().Substring(iIndexOfFirstDir + 1);
                                if (strpath.Length > 5)
                                {
                                    string substr = strpath.Substring(strpath.Length - 5, 5);
                                    if (substr == @"\nsf1")
                                        strpath = strpath.Replace(@"\nsf1", "");
                                }
                            }
                            catch
                            {
                                strpath = string.Empty;
                            }

                            if (lastIndex != -1)
                            {
                                while (true)
                                {


                                    lastIndex = strpath.IndexOf('\\');
                                    if (lastIndex != -1)
                                    {
                                        themboxFilename = strpath.Substring(0, lastIndex);

                                        // The test uses the unsuffixed path, which is where the
                                        // mbox file lives. Directory.Exists is false for a file,
                                        // so an mbox file left by an earlier item still leads into
                                        // this branch. CreateDirectory then leaves the existing
                                        // suffixed directory alone, and File.Exists keeps the
                                        // current writer. Only a plain directory with the
                                        // unsuffixed name makes the walk descend without the
                                        // suffix.
                                        if (!System.IO.Directory.Exists(destMboxPath + '\\' + themboxFilename))
                                        {
                                            string subdirforfile = destMboxPath + @"\" + themboxFilename;
                                            destMboxPath = destMboxPath + '\\' + themboxFilename + StringResources.GetString(4256);
                                            DirectoryInfo subDir = System.IO.Directory.CreateDirectory(destMboxPath);
                                            currentMboxPath = subdirforfile;
                                            if (!File.Exists(currentMboxPath))
                                            {

                                                // Only one writer is held at a time: the previous
                                                // file is disposed before the next is opened. When
                                                // the file already exists, mboxWriter keeps
                                                // whichever file it last opened.
                                                if (mboxWriter != null)
                                                {
                                                    mboxWriter.Dispose();
                                                    mboxWriter = null;
                                                }

                                                mboxWriter = new MboxrdStorageWriter(currentMboxPath, false);
                                                
                                            }
                                        }
                                        else
                                            destMboxPath = destMboxPath + '\\' + themboxFilename;

                                        strpath = strpath.Remove(0, lastIndex + 1);
                                    }
                                    else
                                    {
                                        // Same leaf rules as the message export; a matching leaf
                                        // gets a suffixed directory and, if new, its own mbox file
                                        // and writer.
                                        if (strpath.ToLower().EndsWith(".box") || strpath.ToLower().EndsWith(".ntf") || strpath.ToLower().EndsWith(".bak") || strpath.ToLower().EndsWith(".inc") || strpath.ToLower().EndsWith(".chg") || strpath.ToLower().EndsWith(".dbg") || strpath.ToLower().EndsWith(".trc") || strpath.ToLower().EndsWith(".log") || strpath.ToLower().EndsWith(".core") || strpath.ToLower().EndsWith(".dw") || strpath.ToLower().EndsWith(".pmap") || ((strpath.ToLower().EndsWith("names.nsf") || isoexist == true || isocues == true) || isotoc == true))
                                        {
                                            themboxFilename = strpath;

                                            if (!System.IO.Directory.Exists(destMboxPath + '\\' + themboxFilename))
                                            {
                                                string subdirforfile = destMboxPath + @"\" + themboxFilename;
                                                destMboxPath = destMboxPath + '\\' + themboxFilename + StringResources.GetString(4256);
                                                DirectoryInfo subDir = System.IO.Directory.CreateDirectory(destMboxPath);
                                                currentMboxPath = subdirforfile;
                                                if (!File.Exists(currentMboxPath))
                                                {
                                                    if (mboxWriter != null)
                                                    {
                                                        mboxWriter.Dispose();
                                                        mboxWriter = null;
                                                    }

                                                    mboxWriter = new MboxrdStorageWriter(currentMboxPath, false);
                                                   
                                                }
                                            }
                                            else
                                                destMboxPath = destMboxPath + '\\' + themboxFilename;
                                        }
                                        break;
                                    }
                                }
                            }
                            // Mode 12 distinguishes this call from the message export's mode 3;
                            // the destination passed is the suffixed directory, or the unsuffixed
                            // one for an existing plain directory.
                            ReadFolderStructure(i, 12, null, null, null, destMboxPath, srcMboxFiles[i].ToString(), "", null, null, null, null);

                        }
                    }
                    catch (Exception ex)
                    {
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }
                // Releases the writer still open from the last item once all items are done.
                if (mboxWriter != null)
                {
                    mboxWriter.Dispose();
                    mboxWriter = null;
                }

                string strMessages;
                if (abortRequested == true)
                    strMessages = "NSF to MBX conversion completed. Please check below location.\n\n";
                else
                    strMessages = "NSF to PST conversion completed. Please check below location.\n\n";

                // The summary, logging, dialogs and Explorer launches repeat the message export's
                // sequence.
                strMessages += @"Destination File Path : " + outputPathTextBox.Text.Trim();

                try
                {
                    string logMsg = @"Destination File Path : " + outputPathTextBox.Text.Trim();
                    AppendLogLine(logMsg);

                    if (abortRequested == true)
                        AppendLogLine("NSF to MBX conversion completed");
                    else
                        AppendLogLine("NSF to PST conversion completed");

                }
                catch
                {

                }
                string dest_path = outputPathTextBox.Text;
                ResetUi();

                DialogResult dlg1 = TopMostMessageBox.Show(strMessages, messageCaption);
                if (showTrialNotice == true)
                {
                    if (blFullTrialSaving == true)
                        strMessages = "See error log file for more details. Please check below log file.\n\n";
                    else
                        strMessages = "See error log file for more details. Please check below log file.\n\n";

                    DialogResult dlg3 = TopMostMessageBox.Show(strMessages, messageCaption);
                }

                string strLogPath = strInstallationPath + @"\NSFConverter.log";
                if (File.Exists(strLogPath))
                {
                    Process p4 = Process.Start("explorer.exe", strLogPath);
                }

                if (System.IO.Directory.Exists(dest_path))
                {
                    Process p2 = Process.Start("explorer.exe", dest_path);
                }

                try
                {
                    Process pRes2 = Process.Start(ParentFolderPath(outputPathTextBox.Text.Trim()));
                }
                catch
                {
                }

            }
            catch (Exception ae)
            {
                System.Windows.Forms.MessageBox.Show(ae.Message);
            }
        }

        /// <summary>
        /// Returns the text before the last backslash, or the whole string if there is none.
        /// Examples: "C:\Out\Run1" gives "C:\Out", "C:\Out\" gives "C:\Out", and "Out" gives "Out".
        /// </summary>
        private string ParentFolderPath(string strFile)
        {
            string fileDirectory;
            
            int idx = strFile.LastIndexOf(@"\");
            if (idx != -1)
                fileDirectory = strFile.Substring(0, idx);
            else
                fileDirectory = strFile;

            return fileDirectory;
        }


        /// <summary>
        /// While workerThread is non-null the close is always refused: the thread is suspended
        /// during the warning and resumed after it. Otherwise a Yes/No prompt either cancels the
        /// close or deletes outputFolderPath and kills the process. The outer catch swallows
        /// everything, so an exception raised before e.Cancel is set lets the close go ahead.
        /// </summary>
        private void OnMainWindowClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                if (workerThread != null)
                {
                    if (workerThread != null)
                    {
                        workerThread.Suspend();
                    }

                    string msg = " NSF Converter is running. You can't abort this process. Please contact PrinoVex support.";
                    MessageBoxButtons button = System.Windows.Forms.MessageBoxButtons.OK;
                    System.Windows.Forms.MessageBox.Show(msg, messageCaption, button, System.Windows.Forms.MessageBoxIcon.Warning);
                    if (workerThread != null)
                        workerThread.Resume();
                    e.Cancel = true;

                }
                else
                {

                    string msg = "Do you want to Close this Window ?";
                    MessageBoxButtons button = System.Windows.Forms.MessageBoxButtons.YesNo;
                    DialogResult result = System.Windows.Forms.MessageBox.Show(msg, messageCaption, button, System.Windows.Forms.MessageBoxIcon.Question);

                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            // Recursive delete of outputFolderPath, a field separate from the
                            // output text box; failures are ignored so the exit still happens.
                            System.IO.Directory.Delete(outputFolderPath, true);
                        }
                        catch
                        {
                        }
                        // Kill ends the process at once, so the normal form close never finishes
                        // and no later cleanup runs.
                        System.Diagnostics.Process.GetCurrentProcess().Kill();
                    }

                    else
                    {
                        e.Cancel = true;
                    }
                }
            }
            catch
            {
            }
        }

        private void OnMainWindowResizeBegin(object sender, EventArgs e)
        {

        }

        private void OnMainWindowResizeEnd(object sender, System.EventArgs e)
        {

        }

        private void OnMainWindowSizeChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Acts only while the checkbox is visible. Checked puts output beside the source, for
        /// example "C:\Mail\Users" gives "C:\Mail", and disables browsing. Unchecked restores a
        /// timestamped Desktop folder and re-enables browsing. Both branches set lastAction to
        /// "NSF".
        /// </summary>
        private void OnSameLocationCheckChanged(object sender, System.EventArgs e)
        {
            if (sameLocationCheckBox.Visible == true)
            {
                if (sameLocationCheckBox.Checked == true)
                {


                    int lastIndex = strSourceDirectory.LastIndexOf(@"\");
                    if (lastIndex != -1)
                    {
                        outputPathTextBox.Text = strSourceDirectory.Substring(0, lastIndex);

                    }
                    else
                        outputPathTextBox.Text = strSourceDirectory;
                    lastAction = "NSF";

                    browseButton2.Enabled = false;
                }

                else
                {
                    DateTime dt = DateTime.Now;
                    // The 12-hour pattern uses dots in place of colons, for example 14:05 gives
                    // "02.05 PM", and is appended after a fixed prefix.
                    string timestamp = dt.ToString("yyyy-MM-dd hh.mm tt");
                    string strTargetFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                    strTargetFolder = strTargetFolder + @"\SysTools_NSF_Mails_" + timestamp;
                    outputPathTextBox.Text = strTargetFolder;
                    lastAction = "NSF";

                    browseButton2.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The leading backslash makes the path relative to the root of the current drive. When the
        /// file exists, it is started with exportArguments and awaited if a Process object is
        /// returned, then the cleanup and default-reset calls run; their results are ignored.
        /// </summary>
        private void OnRunExporterClick(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(@"\Systools-monthly_eng.pdf"))
            {
                Process run1 = Process.Start(@"\Systools-monthly_eng.pdf", exportArguments);
                if (run1 != null)
                    run1.WaitForExit();
                bool res4 = DeleteExporterDocument();
                bool res2 = InitializeDefaults();
            }
        }

        /// <summary>
        /// openDirectly chooses between a bare Explorer window and opening a fixed document address
        /// through the shell.
        /// </summary>
        private void OnOpenOutputClick(object sender, System.EventArgs e)
        {
            if (openDirectly == true)
            {
                Process p = Process.Start(@"Explorer.exe");
            }
            else
                Process.Start(new ProcessStartInfo(@"https://www.product-site.example/user-guide.pdf"));

        }

        /// <summary>
        /// Uses strSource as both the node key and its text, and updates lastAddedNode on every
        /// path. An empty tree gets a root node, which is selected and focused, and parentNode is
        /// ignored. Otherwise parentNode must be non-null. With multipleUsersFound, children of
        /// level-1 nodes use image 22 in place of the passed indexes.
        /// </summary>
        public void AddTreeNode(TreeNode parentNode, string strSource, int imageIndex, int selectedImageIndex)
        {
            statusLabel2.Text = strSource + "     (Select Required Folder)";
            if (folderTree.Nodes.Count == 0)
            {
                lastAddedNode = folderTree.Nodes.Add(strSource, strSource, imageIndex, selectedImageIndex);

                folderTree.SelectedNode = folderTree.Nodes[0];
                folderTree.Focus();
            }
            else
            {
                if (multipleUsersFound == true)
                {
                    if (parentNode.Level == 1)
                    {
                        lastAddedNode = parentNode.Nodes.Add(strSource, strSource, 22, 22);
                    }
                    else
                    {
                        lastAddedNode = parentNode.Nodes.Add(strSource, strSource, imageIndex, selectedImageIndex);
                    }
                }
                else
                {
                    lastAddedNode = parentNode.Nodes.Add(strSource, strSource, imageIndex, selectedImageIndex);
                }
            }
        }
    }
}
