/*
 * Gathers the files a conversion wizard will work on, and handles a few form events. At startup it
 * prepares an empty, timestamped output folder under the temp path, then runs the Office check,
 * licensing and certificate-callback setup. CollectPstFiles scans one folder, and with two of the
 * suffixes also its parent. It matches each file against account records read from a stores file,
 * filling the shared fileStatuses list alongside the returned paths. GetCheckedPaths walks the
 * source tree recursively and rebuilds a path for each checked node. It rebuilds that path from
 * node names or from FullPath, depending on sourceNeedsRefresh. BuildTreeView builds the machine
 * root node and hands it to the UI thread through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Windows.Forms;
using Bootstrap;

namespace PSTConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        #region " ** Cancel Button ** "
        /// <summary>
        /// Cancel works in one of two ways. If a worker thread exists, it is paused while a notice
        /// is shown and resumed afterwards. If there is none, the user is asked to confirm, and on
        /// Yes the wizard goes back one step.
        /// </summary>
        private void HandleCancelClick(object sender, System.EventArgs e)
        {
            string message;
            MessageBoxButtons buttons;
            if (workerThread != null)
            {
                // The null and IsAlive checks are repeated before Resume because the field and the
                // thread's state are read again after the modal dialog returns.
                if (workerThread.IsAlive)
                    workerThread.Suspend();
                message = StringResources.GetString(4331);
                buttons = MessageBoxButtons.OK;
                // The message box is modal, so the worker stays suspended until the user dismisses
                // it.
                MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Exclamation);
                if (workerThread != null && workerThread.IsAlive)
                    workerThread.Resume();
            }
            else
            {
                message = StringResources.GetString(4513);
                buttons = MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(message, messageCaption, buttons, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // For example, currentStep 3 becomes 2, and ShowStep then shows step 2 again.
                    currentStep--;
                    ShowStep(currentStep);
                }
            }
        }
        #endregion

        #region " ** Website Link ** "
        private void OpenWebsite(object sender, System.EventArgs e)
        {
            // openDirectly chooses which of two resource strings is started: one is passed as a
            // plain string, the other wrapped in a ProcessStartInfo.
            if (openDirectly)
            {
                Process.Start(StringResources.GetString(4608));
            }
            else
            {
                Process.Start(new ProcessStartInfo(StringResources.GetString(4705)));
            }
        }
        #endregion

        private void OnMainWindowActivated(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Protected overridden dispose method.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components; they are released only on an
            // explicit Dispose, not when called from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Method to Bypass Certificate Error.
        /// </summary>
        public static void BypassCertificateError()
        {
            RemoteCertificateValidationCallback previousCallback = ServicePointManager.ServerCertificateValidationCallback;
            // The handler delegate is created once, kept in the static certificateCallback and
            // reused on later calls.
            if (certificateCallback == null)
                certificateCallback = new RemoteCertificateValidationCallback(AcceptValidCertificate);
            // Delegate.Combine appends the handler to whatever callback is already registered for
            // the whole process; if there was none, the result is just certificateCallback.
            ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback)Delegate.Combine(previousCallback, certificateCallback);
        }

        #region " ** Prepare Temporary Output Folder **"
        /// <summary>
        /// Sets outputFolderPath to a new folder under the user's temp path. The name is two
        /// resource strings plus a timestamp, the folder is recreated empty, and then the joining
        /// string 4210 used throughout this file is appended.
        /// </summary>
        private void PrepareTempFolder(object sender, System.EventArgs e)
        {
            // GetTempPath returns a path ending in a backslash, so the following concatenation
            // needs no separator of its own.
            outputFolderPath = Path.GetTempPath();
            // If anything throws before the concatenation completes, outputFolderPath stays the
            // bare temp path.
            try
            {
                // The timestamp format comes from resource 2341.
                string timeStamp = DateTime.Now.ToString(StringResources.GetString(2341));
                outputFolderPath = outputFolderPath + StringResources.GetString(5752) + StringResources.GetString(5781) + timeStamp;
                try
                {
                    // A folder left over with the same name is deleted recursively and recreated,
                    // so the output folder always starts empty when this succeeds.
                    if (!Directory.Exists(outputFolderPath))
                    {
                        Directory.CreateDirectory(outputFolderPath);
                    }
                    else
                    {
                        Directory.Delete(outputFolderPath, true);
                        Directory.CreateDirectory(outputFolderPath);
                    }
                }
                catch
                {
                    // DO NOTHING.
                }
                // The joining string is appended even when creating the folder failed, because
                // that inner catch swallows the error.
                outputFolderPath += StringResources.GetString(4210);
            }
            catch
            {
                // DO NOTHING.
            }
            // These three calls run even when folder preparation failed, because both catch blocks
            // above swallow their exceptions.
            bool isOpen = DetectOfficeInstallation();
            ApplyLicense();
            BypassCertificateError();
        }
        #endregion

        #region " ** Method to Build the Source Tree View **"
        /// <summary>
        /// Builds a root node named after the machine, with one child for the path in inputTextBox,
        /// and stores that path in the child's Tag.
        /// </summary>
        private void BuildTreeView()
        {
            rootNode = new TreeNode(System.Environment.MachineName, 0, 0);
            TreeNode sourceNode;
            TreeNode newNode = new TreeNode(inputTextBox.Text, 2, 2);
            newNode.Tag = inputTextBox.Text;
            sourceNode = newNode;
            sourceNode.Text = inputTextBox.Text;
            sourceNode.Nodes.Add(StringResources.GetString(4798)); // FOR ADD + SIGN;
            rootNode.Nodes.Add(sourceNode);
            // Invoke runs AddRootTreeNode on the thread that owns the form, so this method can be
            // called from a background thread.
            this.Invoke(new System.Windows.Forms.MethodInvoker(AddRootTreeNode));
        }
        #endregion

        #region " ** Method to Find Files in Directory Selected by User **"
        /// <summary>
        /// Returns matching files from selectedPath. If the path ends with either data-file suffix,
        /// a second pass also scans its parent folder. For each kept file, a status is added to
        /// fileStatuses at the same index.
        /// </summary>
        private List<string> CollectPstFiles(string selectedPath)
        {
            // fileStatuses is cleared so that, on return, fileStatuses[i] is the status of the
            // i-th returned path; every Add below is paired.
            fileStatuses.Clear();
            List<string> filePaths = new List<string>();
            bool isDataFile = false;
            int passCount, pass;
            if (selectedPath.ToLower().EndsWith(StringResources.GetString(4805)) || selectedPath.ToLower().EndsWith(StringResources.GetString(4816)))
                isDataFile = true;

            passCount = 1;
            if (isDataFile)
            {
                passCount = 2;
            }
            for (pass = 0; pass < passCount; pass++)
            {
                string folderPath = selectedPath;
                if (pass == 1)
                {
                    // Pass 1 drops the last backslash-separated part, so "C:\Data\Box" becomes
                    // "C:\Data". A path with no backslash is left unchanged.
                    int separatorIndex = folderPath.LastIndexOf('\\');
                    if (separatorIndex != -1)
                    {
                        folderPath = folderPath.Substring(0, separatorIndex);
                    }
                }

                string storesFilePath = folderPath + StringResources.GetString(4210) + StringResources.GetString(4837);
                // fileRecords is cleared on each pass, so each folder's files match only that
                // folder's own stores file.
                fileRecords.Clear();
                if (File.Exists(storesFilePath))
                {
                    try
                    {
                        #region " ** Reading Account Entries ** "
                        long fileLength = new FileInfo(storesFilePath).Length;
                        // The first 36 bytes are skipped, and records are read every 36 bytes
                        // after that. A 108-byte file gives records at offsets 36 and 72. A record
                        // needs at least 24 bytes; a shorter tail throws, and the catch keeps the
                        // records already added.
                        if (fileLength > 36)
                        {
                            byte[] fileBytes = System.IO.File.ReadAllBytes(storesFilePath);
                            for (int offset = 36; offset < fileLength; offset += 36)
                            {
                                // The name is copied up to the first zero byte or 23 bytes.
                                // nameBytes always has 23 bytes, so the decoded string includes
                                // the unused tail, which the Replace with resource 4854 then
                                // strips.
                                byte[] nameBytes = new byte[23];
                                int count = 0;
                                for (int index = offset; index < (offset + 23); index++)
                                {
                                    if (fileBytes[index] == 0)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        nameBytes[count] = fileBytes[index];
                                        count++;
                                    }
                                }
                                string username = System.Text.Encoding.UTF8.GetString(nameBytes);
                                username = username.Replace(StringResources.GetString(4854), string.Empty);
                                // Byte 23 of the record becomes the status as decimal text, so
                                // byte 5 is stored as "5" in AccountAddress.
                                byte flagValue = fileBytes[offset + 23];
                                AccountEntry entry = new AccountEntry();
                                entry.Username = username;
                                entry.AccountAddress = Convert.ToString(flagValue);
                                fileRecords.AddLast(entry);
                            }
                        }
                        #endregion
                    }
                    catch { }
                }

                // When the folder is missing, this array holds only nulls. Each iteration then
                // throws at the suffix check and the catch skips it, so nothing is added.
                string[] fileNames = new string[this.Controls.Count];
                if (Directory.Exists(folderPath))
                    fileNames = System.IO.Directory.GetFiles(folderPath, StringResources.GetString(4857), System.IO.SearchOption.TopDirectoryOnly);
                for (int i = 0; i < fileNames.Length; i++)
                {
                    try
                    {
                        // Unless blFullTrialSaving is set, showTrialNotice limits the scan to the
                        // first 25 entries (indices 0–24) returned by GetFiles. That counts every
                        // entry, not just the matches.
                        if (!blFullTrialSaving)
                        {
                            if (showTrialNotice && i >= 25)
                            {
                                break;
                            }
                        }
                        string fileName = fileNames[i];
                        if (fileName.ToLower().EndsWith(StringResources.GetString(4864)))
                        {
                            string filePath = fileNames[i];
                            // Resource 4871 is the default status, used when no account record
                            // matches.
                            string status = StringResources.GetString(4871);

                            if (fileRecords.Count > 0)
                            {
                                // The first record whose Username appears anywhere in the path,
                                // ignoring case, supplies the status; later records are not
                                // checked.
                                foreach (AccountEntry record in fileRecords)
                                {
                                    try
                                    {
                                        if (filePath.IndexOf(record.Username, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            status = record.AccountAddress; break;
                                        }
                                    }
                                    catch { }
                                }
                            }
                            // In the parent-folder pass, every occurrence of folderPath in the
                            // file's path is replaced with folderPath plus resource 4874 before it
                            // is added.
                            if (pass == 1)
                            {
                                string location = folderPath + StringResources.GetString(4874);
                                filePath = filePath.Replace(folderPath, location);
                                filePaths.Add(filePath);
                                fileStatuses.Add(status);
                            }
                            else
                            {
                                // In this pass folderPath equals selectedPath, so all ten checks
                                // look under the selected folder. A file is kept only if none of
                                // those ten folders exist.
                                string markerPath1 = folderPath + StringResources.GetString(4210) + StringResources.GetString(4897);
                                string markerPath2 = selectedPath + StringResources.GetString(4210) + StringResources.GetString(4916);
                                string markerPath3 = selectedPath + StringResources.GetString(4210) + StringResources.GetString(4947);
                                string markerPath4 = selectedPath + StringResources.GetString(4210) + StringResources.GetString(4984);
                                string markerPath5 = selectedPath + StringResources.GetString(4210) + StringResources.GetString(5025);
                                string markerPath6 = selectedPath + StringResources.GetString(4210) + StringResources.GetString(5068);
                                string markerPath7 = selectedPath + StringResources.GetString(4210) + StringResources.GetString(5115);
                                string markerPath8 = selectedPath + StringResources.GetString(4210) + StringResources.GetString(5160);
                                string markerPath9 = selectedPath + StringResources.GetString(4210) + StringResources.GetString(5207);
                                string markerPath10 = selectedPath + StringResources.GetString(4210) + StringResources.GetString(5232);
                                if (!Directory.Exists(markerPath1) && !Directory.Exists(markerPath2) && !Directory.Exists(markerPath3)
                                    && !Directory.Exists(markerPath4) && !Directory.Exists(markerPath5) && !Directory.Exists(markerPath6)
                                    && !Directory.Exists(markerPath7) && !Directory.Exists(markerPath8) && !Directory.Exists(markerPath9)
                                    && !Directory.Exists(markerPath10))
                                {
                                    filePaths.Add(filePath);
                                    fileStatuses.Add(status);
                                }
                            }
                        }
                    }
                    catch
                    {
                        // DO NOTHING.
                    }
                }
            }

            return filePaths;
        }
        #endregion

        #region " ** Recursion Call to Collect Checked Paths under Nodes Selected by the User ** "
        /// <summary>
        /// Walks the tree depth-first and collects a path for each checked node. It recurses into
        /// the children of every node, checked or not, and appends their results after the node's
        /// own entry.
        /// </summary>
        private List<string> GetCheckedPaths(System.Windows.Forms.TreeNodeCollection nodes)
        {
            List<string> filePaths = new List<string>();
            if (nodes != null)
            {
                foreach (System.Windows.Forms.TreeNode tn in nodes)
                {
                    if (tn.Checked)
                    {
                        FileAttributes attributes = FileAttributes.Normal;
                        string selectedPath = string.Empty;
                        if (!sourceNeedsRefresh)
                        {
                            // pathSegments is a shared field, cleared for each node. The recursive
                            // call happens only after the path is built, so it cannot overwrite
                            // the segments while they are in use.
                            pathSegments.Clear();
                            pathSegments.Add(tn.Name);
                            TreeNode parentNode = tn.Parent;
                            while (parentNode != null)
                            {
                                pathSegments.Add(parentNode.Name);
                                parentNode = parentNode.Parent;
                            }
                            // Segments are joined from the root down. After each segment, if the
                            // partial path is an existing folder that contains subfolder 5275,
                            // that subfolder is appended. The Replace removes a leading
                            // machine-name segment.
                            for (int index = pathSegments.Count - 1; index >= 0; index--)
                            {
                                string segment = pathSegments[index];
                                selectedPath += segment;
                                if (Directory.Exists(selectedPath))
                                {
                                    string extendedPath = selectedPath + StringResources.GetString(5275);
                                    if (Directory.Exists(extendedPath))
                                        selectedPath += StringResources.GetString(5275);
                                }
                                if (index != 0) selectedPath += StringResources.GetString(4210);
                                string machinePrefix = System.Environment.MachineName + StringResources.GetString(4210);
                                selectedPath = selectedPath.Replace(machinePrefix, "");
                            }

                            // attributes stays Normal unless the rebuilt path is an existing
                            // directory.
                            if (Directory.Exists(selectedPath))
                                attributes = File.GetAttributes(selectedPath);
                        }
                        else
                        {
                            string machinePrefix = System.Environment.MachineName + folderTree.PathSeparator;
                            string fullPath = tn.FullPath.Replace(machinePrefix, "");
                            // File.GetAttributes throws when the path does not exist, and nothing
                            // in this method catches it.
                            attributes = File.GetAttributes(fullPath);
                            selectedPath = fullPath;
                        }
                        if (sourceNeedsRefresh)
                        {
                            // In refresh mode only non-directories are added, and fileStatuses is
                            // not touched.
                            if ((attributes & FileAttributes.Directory) != FileAttributes.Directory)
                            {
                                filePaths.Add(selectedPath);
                            }
                        }
                        else
                        {
                            bool isDataFile = false;
                            if (selectedPath.ToLower().EndsWith(StringResources.GetString(4805)) || selectedPath.ToLower().EndsWith(StringResources.GetString(4816)))
                                isDataFile = true;

                            // Outside refresh mode, a node qualifies if it is an existing folder
                            // or its path ends with one of the two data-file suffixes.
                            if (Directory.Exists(selectedPath) || isDataFile)
                            {
                                if (((attributes & FileAttributes.Directory) == FileAttributes.Directory) || isDataFile)
                                {
                                    string markerFile1 = selectedPath + StringResources.GetString(4210) + StringResources.GetString(5286);
                                    string markerFile2 = selectedPath + StringResources.GetString(4210) + StringResources.GetString(5311);
                                    string markerFile3 = selectedPath + StringResources.GetString(4210) + StringResources.GetString(5336);
                                    string markerFile4 = selectedPath + StringResources.GetString(4210) + StringResources.GetString(5361);
                                    // The suffixes are compared against the lowercased path, so a
                                    // resource suffix with uppercase letters never matches.
                                    string lowerPath = selectedPath.ToLower();
                                    // There are three groups of suffix and marker-file tests. Each
                                    // adds the path with the default status; the order decides
                                    // only which branch matches.
                                    if (lowerPath.EndsWith(StringResources.GetString(5380)) || lowerPath.EndsWith(StringResources.GetString(5407)) || lowerPath.EndsWith(StringResources.GetString(5436)) ||
                                        lowerPath.EndsWith(StringResources.GetString(5485)) || lowerPath.EndsWith(StringResources.GetString(5536)) || lowerPath.EndsWith(StringResources.GetString(5565)) ||
                                        File.Exists(markerFile1))
                                    {
                                        filePaths.Add(selectedPath);
                                        fileStatuses.Add(StringResources.GetString(4871));
                                    }
                                    else if (lowerPath.EndsWith(StringResources.GetString(5594)) || lowerPath.EndsWith(StringResources.GetString(5621)) ||
                                            lowerPath.EndsWith(StringResources.GetString(5652)) || lowerPath.EndsWith(StringResources.GetString(5683)) || File.Exists(markerFile2))
                                    {
                                        filePaths.Add(selectedPath);
                                        fileStatuses.Add(StringResources.GetString(4871));
                                    }
                                    else if (lowerPath.EndsWith(StringResources.GetString(5710)) || lowerPath.EndsWith(StringResources.GetString(5731)) ||
                                            File.Exists(markerFile3) || File.Exists(markerFile4))
                                    {
                                        filePaths.Add(selectedPath);
                                        fileStatuses.Add(StringResources.GetString(4871));
                                    }
                                    else
                                    {
                                        // Any other folder is added with the joining string
                                        // appended and no status, unlike the three branches above.
                                        filePaths.Add(selectedPath + StringResources.GetString(4210));
                                    }
                                }
                            }
                        }
                    }
                    // Recursion covers unchecked nodes too, so a checked child under an unchecked
                    // parent is still collected.
                    filePaths.AddRange(GetCheckedPaths(tn.Nodes));
                }
            }
            return filePaths;
        }
        #endregion
    }
}
