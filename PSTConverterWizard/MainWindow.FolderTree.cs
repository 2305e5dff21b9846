/*
 * Builds the source tree in folderTree and handles the form events around it. FillTree runs on a
 * background thread through LoadTreeInBackground and takes one of two paths. When
 * sourceNeedsRefresh is false, it recursively scans strSourceDirectory with ScanFolderTree. When
 * it is true (BrowsePstFile sets it), it adds one node per file picked in openFileDialog1. Every
 * node is added through folderTree.Invoke with the Add delegate, and lastAddedNode is read right
 * after each call to get the new node as the next parent. FinishTreeLoad then moves itself onto
 * the UI thread to sort, select and expand, and sets strRootPath.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using Bootstrap;


namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        #region FillTree and all

        /// <summary>
        /// Adds a child under treenode for each immediate subdirectory of directory, but only when
        /// that subdirectory or any folder beneath it holds a .pst or .ost file. It picks an image
        /// index from the folder name and from marker files, then recurses with the new node as
        /// parent. Any exception ends this level silently, leaving the siblings that were not yet
        /// visited out of the tree.
        /// </summary>
        private void ScanFolderTree(string directory, TreeNode treenode)
        {
            try
            {
                string subDirectory = string.Empty;

                // Only the top level is listed here; the recursion below handles each deeper
                // level, so tree depth follows directory depth.
                string[] dirs = Directory.GetDirectories(directory, "*", SearchOption.TopDirectoryOnly);

                for (int i = 0; i < dirs.Length; i++)
                {
                    // Setting blnDownloadMail to true (AskDownloadMail does this) stops this loop,
                    // and each enclosing call also stops at its next iteration; FinishTreeLoad
                    // clears it again.
                    if (blnDownloadMail == true)
                        break;

                    // Normalizing to backslashes lets LastIndexOf find the last segment, e.g.
                    // "C:\src/Alice" gives folderName "Alice"; with no separator folderName stays
                    // empty.
                    subDirectory = dirs[i].Replace('/', '\\');
                    string folderName = string.Empty;

                    int intLastIndex = subDirectory.LastIndexOf('\\');
                    if (intLastIndex != -1)
                    {
                        folderName = subDirectory.Substring(intLastIndex + 1);
                    }



                    #region get folders


                    string[] files = new string[0];
                    // The recursive listing can throw on an unreadable folder anywhere below; the
                    // empty catch leaves files empty, so the whole subdirectory is skipped, not
                    // just the unreadable branch.
                    try
                    {
                        files = Directory.GetFiles(subDirectory, "*", SearchOption.AllDirectories);
                    }
                    catch
                    {
                    }

                    if (files.Length > 0)
                    {
                        bool blnHasSubFiles = false;
                        // Stops at the first file whose lowercased name ends in .pst or .ost, so
                        // "MAIL.PST" counts too.
                        for (int f = 0; f < files.Length; f++)
                        {
                            string strFileName = files[f];
                            if (strFileName.ToLower().EndsWith(".pst") == true || strFileName.ToLower().EndsWith(".ost") == true)
                            {
                                blnHasSubFiles = true;
                                break;
                            }
                        }

                        if (blnHasSubFiles == true)
                        {

                            // Paths of marker files inside the subdirectory; merely existing is
                            // enough to steer the image choice below.
                            string strFoldersListFile = directory + @"\" + folderName + @"\Folders.lst";
                            string strVersionFileForMerging = directory + @"\" + folderName + @"\Version.hlf";
                            string strHashCodeFile = directory + @"\" + folderName + @"\HashCode.lib";
                            string strSubFoldersFile = directory + @"\" + folderName + @"\IMAPSubFolders.lst";

                            // Default image index when none of the rules below matches.
                            int iIndex = 6;

                            // The rules are tested in order and the first match wins, so a name
                            // that fits several rules gets the earliest one; a Folders.lst file in
                            // the subdirectory alone is enough to pick 3.
                            if (folderName.ToLower().Trim().Contains("9878976780000000coff99070900") == true ||
                                 folderName.ToLower().Trim().Contains("smartvendorshirefire") == true ||
                                folderName.ToLower().Trim().Contains("spam") == true ||
                                folderName.ToLower().Trim().Contains("suspect_email") == true ||
                                folderName.ToLower().Trim().Contains("deletedhamaddress") == true ||
                                 folderName.ToLower().Trim().Contains("%mdaemon%") == true ||
                                File.Exists(strFoldersListFile) == true
                                )
                            {
                                iIndex = 3;
                            }
                            else if (folderName.ToLower().Trim().Contains("%mdaemon%>0000000e1d04080030c7") == true ||
                                    folderName.ToLower().Trim().Contains("%mdaemon%.ost") == true ||
                                    folderName.ToLower().EndsWith("1e01080030c700000000080071d1") == true ||
                                    folderName.ToLower().EndsWith("1e01080030c700000000080071d1.ost") == true ||
                                    File.Exists(strVersionFileForMerging) == true
                                    )
                            {
                                iIndex = 2;
                            }
                            else if (folderName.ToLower().Trim().Contains(StringResources.GetString(45899)) == true)
                            {
                                iIndex = 4;
                            }
                            else if (folderName.ToLower().Trim().Contains(StringResources.GetString(45936)) == true)
                            {
                                iIndex = 5;
                            }
                            else if (folderName.ToLower().Trim().Contains(StringResources.GetString(4816)) == true)
                            {
                                iIndex = 8;
                            }
                            else if (folderName.ToLower().Trim().Contains("@smartvendor") == true ||
                                    folderName.ToLower().Trim().Contains("@secureded") == true ||
                                    folderName.ToLower().Trim().Contains(@"@satum") == true ||
                                    folderName.ToLower().Trim().Contains(@"@mdaemon%") == true ||
                                    folderName.ToLower().Trim().Contains(StringResources.GetString(5025)) == true ||
                                    folderName.ToLower().Trim().Contains(StringResources.GetString(5068)) == true ||
                                    folderName.ToLower().Trim().Contains(StringResources.GetString(5160)) == true ||
                                    folderName.ToLower().Trim().Contains(StringResources.GetString(5207)) == true ||
                                    folderName.ToLower().Trim().Contains(StringResources.GetString(5232)) == true ||
                                    folderName.ToLower().Trim().Contains(StringResources.GetString(5115)) == true
                                    )
                            {
                                // For names in this branch, if the scanned directory has no
                                // Quarantine subfolder and treenode has no child keyed "Deleted
                                // Items", a "Deleted Items" node with image 8 is added under
                                // treenode before this folder's node; the folder node itself then
                                // gets 17.
                                string strQuarantineFolder = directory + @"\Quarantine";
                                if (Directory.Exists(strQuarantineFolder) == false)
                                {
                                    if (treenode.Nodes.ContainsKey(@"Deleted Items") == false)
                                    {
                                        iIndex = 8;
                                        folderTree.Invoke(new Add(AddTreeNode), treenode, "Deleted Items", 8, 8);
                                    }

                                }
                                iIndex = 17;
                            }
                            else if (folderName.ToLower().Trim().Contains("hamaddress") == true ||
                                    File.Exists(strSubFoldersFile) == true)
                            {
                                iIndex = 13;
                            }
                            else if (folderName.ToLower().Trim().Contains("smartvendorembgmigr") == true ||
                                    File.Exists(strHashCodeFile) == true)
                            {
                                iIndex = 18;
                            }

                            // Drops ".@old" from the displayed name, e.g. "Alice.@old" shows as
                            // "Alice"; Replace removes every occurrence, and subDirectory keeps
                            // the real path for the recursion.
                            if (folderName.Length > 5)
                            {
                                string strSuffix = folderName.Substring(folderName.Length - 5, 5);
                                if (strSuffix == ".@old")
                                    folderName = folderName.Replace(".@old", "");
                            }


                            // Invoke runs synchronously, so lastAddedNode holds this folder's node
                            // when the recursive call on the next line reads it; the walk is
                            // depth-first.
                            folderTree.Invoke(new Add(AddTreeNode), treenode, folderName, iIndex, iIndex);

                            ScanFolderTree(subDirectory, lastAddedNode);

                        }


                    }


                    #endregion get folders

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds the machine-name root and a source-directory node, then fills them by directory
        /// scan or from the dialog's selected files, and always ends in FinishTreeLoad unless an
        /// exception is swallowed first. The tree is not cleared here.
        /// </summary>
        public void FillTree()
        {
            try
            {
                TreeNode treeparent;
                // False means directory mode using strSourceDirectory as already set; true, set by
                // BrowsePstFile, means file mode driven by openFileDialog1.FileNames.
                if (sourceNeedsRefresh == false)
                {


                    // A null parent makes this a top-level node; lastAddedNode is read right after
                    // to become the parent of the next node.
                    folderTree.Invoke(new Add(AddTreeNode), null, Environment.MachineName, 21, 21);

                    treeparent = lastAddedNode;

                    folderTree.Invoke(new Add(AddTreeNode), treeparent, strSourceDirectory, 0, 0);

                    treeparent = lastAddedNode;
                    ScanFolderTree(strSourceDirectory, treeparent);
                    FinishTreeLoad();

                }
                else
                {
                    string filePath = string.Empty;
                    string[] strFilesNames = openFileDialog1.FileNames;

                    if (strFilesNames.Length > 0)
                    {

                        string strFileFull = string.Empty;


                        // The first selected file decides the source directory, e.g.
                        // "C:\Data\a.pst" gives strSourceDirectory "C:\Data"; if it has no
                        // backslash, no nodes are added at all.
                        int intLastIndex = strFilesNames[0].LastIndexOf('\\');
                        if (intLastIndex != -1)
                        {
                            strFileFull = strFilesNames[0].Substring(0, intLastIndex + 1);
                            strSourceDirectory = strFilesNames[0].Substring(0, intLastIndex);
                            folderTree.Invoke(new Add(AddTreeNode), null, Environment.MachineName, 21, 21);

                            treeparent = lastAddedNode;

                            folderTree.Invoke(new Add(AddTreeNode), treeparent, strSourceDirectory, 0, 0);

                            treeparent = lastAddedNode;


                            // Every selected file becomes a flat child of the source node, passing
                            // 19 and 20 where folder nodes pass the same index twice; files are
                            // assumed to share the first file's folder and are not checked.
                            for (int i = 0; i < strFilesNames.Length; i++)
                            {
                                filePath = strFilesNames[i];
                                string fileName = string.Empty;

                                int intLastIndex1 = filePath.LastIndexOf('\\');
                                if (intLastIndex1 != -1)
                                {
                                    fileName = filePath.Substring(intLastIndex1 + 1);
                                }

                                // Same ".@old" trimming as in ScanFolderTree, applied to the
                                // displayed file name only.
                                if (fileName.Length > 5)
                                {
                                    string strSuffix = fileName.Substring(fileName.Length - 5, 5);
                                    if (strSuffix == ".@old")
                                        fileName = fileName.Replace(".@old", "");

                                }


                                folderTree.Invoke(new Add(AddTreeNode), treeparent, fileName, 19, 20);

                            }
                        }

                        // Runs even when the first name had no backslash, so FinishTreeLoad still
                        // hides the run button and options.
                        openFileDialog1.FileName = strFilesNames[0];
                        strRootPath = openFileDialog1.FileName;
                        FinishTreeLoad();
                    }

                }







            }
            catch
            {

            }
        }

        /// <summary>
        /// Adds a node with key ParentFolder and text value to nodes, sets its ImageIndex from the
        /// first matching name rule, and records the folder in selectedFolders. An empty value does
        /// nothing. An exception after nodes.Add, such as a null folderInfo, leaves the node in
        /// place but unrecorded. Order matters, e.g. "Inbox Tasks" gets 5 because "task" is tested
        /// before "inbox".
        /// </summary>
        public void AddNode(string ParentFolder, TreeNodeCollection nodes, string value, FolderInfo folderInfo)
        {
            try
            {

                if (value.Length > 0)
                {
                    nodes.Add(ParentFolder, value);

                    // Contacts also match by container class: IndexOf equal to 0 means
                    // ContainerClass starts with "IPF.Contact".
                    if (value.ToLower().Trim().Contains("contacts") == true || folderInfo.ContainerClass.IndexOf("IPF.Contact", 0) == 0)
                    {
                        nodes[nodes.Count - 1].ImageIndex = 3;
                    }
                    else if (value.ToLower().Trim().Contains("calendar") == true)
                    {
                        nodes[nodes.Count - 1].ImageIndex = 4;
                    }
                    else if (value.ToLower().Trim().Contains("task") == true)
                    {
                        nodes[nodes.Count - 1].ImageIndex = 5;
                    }
                    else if (value.ToLower().Trim().Contains("outbox") == true)
                    {
                        nodes[nodes.Count - 1].ImageIndex = 8;
                    }
                    else if (value.ToLower().Trim().Contains("sent items") == true || folderInfo.ContainerClass == "IPF.Note.SMIME.MultipartSigned")
                    {
                        nodes[nodes.Count - 1].ImageIndex = 2;

                    }
                    else if (value.ToLower().Trim().Contains("journal") == true)
                    {
                        nodes[nodes.Count - 1].ImageIndex = 14;
                    }
                    else if (value.ToLower().Trim().Contains("deleted") == true)
                    {
                        nodes[nodes.Count - 1].ImageIndex = 17;
                    }
                    else if (value.ToLower().Trim().Contains("inbox") == true)
                    {
                        nodes[nodes.Count - 1].ImageIndex = 18;
                    }
                    else if (value.ToLower().Trim().Contains("junk") == true)
                    {
                        nodes[nodes.Count - 1].ImageIndex = 9;
                    }
                    else if (value.ToLower().Trim().Contains("draft") == true)
                    {
                        nodes[nodes.Count - 1].ImageIndex = 13;
                    }
                    else if (value.ToLower().Trim().Contains("thunderbird") == true)
                    {
                        nodes[nodes.Count - 1].ImageIndex = 6;
                    }
                    // Recorded for every non-empty value, including names that matched no rule and
                    // keep the default image.
                    FolderInfoClass info = new FolderInfoClass();
                    info.FolderName = value;
                    info.Parent = folderInfo.RetrieveFullPath();
                    selectedFolders.Add(info);


                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Does its work only on the UI thread; from any other thread it calls itself through
        /// Invoke, which waits, so the second call takes the first branch.
        /// </summary>
        private void FinishTreeLoad()
        {
            try
            {
                if (folderTree.InvokeRequired == false)
                {
                    this.runButton.Visible = false;



                    // Clearing the stop flag lets the next scan run instead of breaking out at
                    // once.
                    blnDownloadMail = false;
                    this.optionsGroup.Visible = false;

                    // Sorting first makes Nodes[0] the first root in sorted order before it is
                    // selected and used for strRootPath.
                    folderTree.Sort();

                    if (folderTree.Nodes.Count > 0)
                    {

                        strRootPath = folderTree.Nodes[0].FullPath;
                        folderTree.SelectedNode = folderTree.Nodes[0];
                        folderTree.Focus();

                        // With multiple users only the root and its first child open; the inner
                        // catch absorbs the failure when the root has no children and FirstNode is
                        // null.
                        if (multipleUsersFound == true)
                        {
                            try
                            {
                                folderTree.SelectedNode.Expand();
                                folderTree.SelectedNode.FirstNode.Expand();

                            }
                            catch
                            {
                            }

                        }
                        else
                            folderTree.ExpandAll();


                    }
                    else
                    {
                        // With an empty tree the root path falls back to the source directory.
                        strRootPath = strSourceDirectory;
                        folderTree.ExpandAll();
                        folderTree.Focus();

                    }
                }
                else
                {
                    Invoke(new FinishTreeLoadAction(FinishTreeLoad));
                }


            }
            catch
            {
            }

        }


        #endregion FillTree and all

        /// <summary>
        /// DoWork handler, so FillTree runs off the UI thread, which is why every tree change goes
        /// through Invoke.
        /// </summary>
        private void LoadTreeInBackground(object sender, DoWorkEventArgs e)
        {
            try
            {
                FillTree();

            }
            catch
            {
            }

        }

        /// <summary>
        /// Clears selectedFolders before showing the dialog. Any result other than Cancel switches
        /// FillTree to file mode and shows the first file's folder in inputTextBox. An exception
        /// hides the options group.
        /// </summary>
        private void BrowsePstFile(object sender, EventArgs e)
        {
            try
            {
                selectedFolders.Clear();
                DialogResult result = openFileDialog1.ShowDialog();

                if (result != DialogResult.Cancel)
                {
                    sourceNeedsRefresh = true;
                    openFileDialog1.FileName = openFileDialog1.FileName.Replace('/', '\\');

                    string[] strFilesNames = openFileDialog1.FileNames;

                    int intCount = strFilesNames.Length;
                    if (intCount > 0)
                    {
                        int intLastIndex = strFilesNames[0].LastIndexOf('\\');
                        if (intLastIndex != -1)
                        {
                            inputTextBox.Text = strFilesNames[0].Substring(0, intLastIndex);
                        }
                    }



                }
            }
            catch
            {
                optionsGroup.Visible = false;
            }
        }

        /// <summary>
        /// A Yes answer sets blnDownloadMail, which stops ScanFolderTree from adding further
        /// folders; No clears it.
        /// </summary>
        private void AskDownloadMail(object sender, EventArgs e)
        {
            string strMessage = "Do you want to download the outgoing email files into your destination folder? " +
         "In this case you can import the messages into Mailserver with our own MDaemon Migrator software. Please " +
         "open the MDaemon Migrator and select the download folder in source as well as destination.";
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            DialogResult result = MessageBox.Show(strMessage, messageCaption, buttons, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
                blnDownloadMail = true;
            else
                blnDownloadMail = false;

        }

        private void OnComboSelectionChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and that value is stored as it is.
            splitSizeIndex = secondaryComboBox.SelectedIndex;
        }

        private void ToggleComboEnabled(object sender, EventArgs e)
        {

            // The combo box is usable only while extraOptionCheckBox is checked.
            if (extraOptionCheckBox.Checked == true)
                secondaryComboBox.Enabled = true;
            else secondaryComboBox.Enabled = false;
        }

        private void OnPlaceholderClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the help page with the shell's default handler for the address.
        /// </summary>
        private void OpenHelpLink(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://help.converter.example:2020/pages/viewpage.action?pageId=917535");
        }


        /// <summary>
        /// Does nothing when currentMode equals resource string 3427. Otherwise it fills
        /// saveDialog.FileName with "MigratedResults_" plus a timestamp, and outputPathTextBox with
        /// that name under the Desktop. In folder mode the path has no trailing backslash and
        /// folderDialog's path is cleared; otherwise a trailing backslash is added. Both branches
        /// set lastAction to resource string 4265.
        /// </summary>
        private void SetDesktopOutputPath(object sender, EventArgs e)
        {
            if (currentMode != StringResources.GetString(3427))
            {
                if (folderModeCheckBox.Checked == true)
                {
                    outputPathTextBox.Text = string.Empty;
                    folderDialog.SelectedPath = string.Empty;

                    System.DateTime today = System.DateTime.Now;
                    string strToday = today.ToString("yyyy.MM.dd_hh_mm_ss");
                    string strPath = @"MigratedResults_" + strToday;
                    saveDialog.FileName = strPath;

                    string strOutputPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    strOutputPath += @"\MigratedResults_" + strToday;
                    outputPathTextBox.Text = strOutputPath;
                    lastAction = StringResources.GetString(4265);

                }
                else if (folderModeCheckBox.Checked == false)
                {
                    lastAction = StringResources.GetString(4265);

                    string strPath = @"MigratedResults_";
                    System.DateTime today = System.DateTime.Now;
                    string strToday = today.ToString("yyyy.MM.dd_hh_mm_ss");
                    string strPath1 = strPath + strToday;
                    saveDialog.FileName = strPath1;
                    outputPathTextBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    outputPathTextBox.Text = outputPathTextBox.Text + @"\" + strPath1 + @"\";
                }
            }
        }

        private void OpenHelpPage(object sender, EventArgs e)
        {
            // Opens the same help page as OpenHelpLink, through a ProcessStartInfo.
            Process.Start(new ProcessStartInfo("http://help.converter.example:2020/pages/viewpage.action?pageId=917535"));
        }

        private void ToggleAdvancedOptions(object sender, EventArgs e)
        {
            // panel5 is shown exactly while filtersCheckBox is checked.
            panel5.Visible = filtersCheckBox.Checked;
        }
    }
}
