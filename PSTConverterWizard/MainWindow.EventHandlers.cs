/*
 * Event handlers for the converter's main form. Picking a source folder runs two dialogs in order:
 * a help dialog whose flags decide whether the folder picker opens at all, then the picker, whose
 * path is stored in both the input box and the source-directory field. A tree view hides the check
 * boxes of root nodes and copies a node's check state down to its direct children. The help,
 * support and website links start a process from a resource string chosen by the shared
 * openDirectly flag. Most remaining handlers have empty bodies, so their events cause no action.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using TreeViewExtends;
using FolderSelect;
using Bootstrap;

namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// The body is empty, so raising the event this handler is attached to has no effect. The
        /// same holds for every other empty handler below.
        /// </summary>
        private void HandleFirstLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        private void HandleSecondLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        private void HandleThirdLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        private void BrowseSourceFolder(object sender, EventArgs e)
        {
            // An exception from either dialog is caught below, and the only response is hiding the
            // options group. A failure before the picker returns leaves the stored source path
            // unchanged.
            try
            {
                AddFolderHelp add = new AddFolderHelp(includeAllUsers, showTrialNotice);
                DialogResult result = add.ShowDialog();
                // The multiple-users flag is copied whatever the help dialog returned, even when
                // the picker never opens. The DialogResult itself is never examined.
                multipleUsersFound = add.blMultipleUsers;

                // The earlier folder selection is cleared and the picker shown only when the help
                // dialog reports that its button was clicked. Otherwise selectedFolders keeps its
                // contents.
                if (add.blClicked)
                {
                    selectedFolders.Clear();
                    FolderSelectDialog dialog = new FolderSelectDialog();
                    // The picker is shown with this form's handle as its owner. If it is
                    // cancelled, selectedFolders has already been cleared, but the text box,
                    // strSourceDirectory and sourceNeedsRefresh keep their old values.
                    if (dialog.ShowDialog(this.Handle))
                    {
                        inputTextBox.Text = dialog.FileName;
                        sourceNeedsRefresh = false;
                        strSourceDirectory = dialog.FileName;
                    }
                }
            }
            catch
            {
                optionsGroup.Visible = false;
            }

        }

        private void OnWizardTabClick(object sender, EventArgs e)
        {
            
        }

        private void ExpandAndSyncCheck(object sender, TreeViewEventArgs e)
        {
            // The whole subtree is expanded first, so every child whose check box changes is
            // visible.
            e.Node.ExpandAll();
            // Leaf nodes have nothing to propagate. Both branches copy the node's current state,
            // checked or unchecked, to its immediate children only.
            if (e.Node.Nodes.Count != 0)
            {
                if (e.Node.Checked)
                {
                    PropagateCheckToChildren(e.Node);

                }
                else
                {
                    PropagateCheckToDescendants(e.Node);
                }
            }

        }

        private void DrawNodeHideRootCheckBox(object sender, DrawTreeNodeEventArgs e)
        {
            // Level 0 is a root node, so every root loses its check box each time it is drawn.
            // Setting DrawDefault hands the actual drawing back to the system.
            if (e.Node.Level == 0)
            {
                TreeViewExtensions.HideCheckBox(e.Node);
            }
            e.DrawDefault = true;
        }

        private void PropagateCheckToChildren(TreeNode treeNode)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                // For example, unchecking a parent with three children leaves all three unchecked.
                // Grandchildren are not visited by this loop.
                node.Checked = treeNode.Checked;
            }
            
        }
        private void PropagateCheckToDescendants(TreeNode treeNode)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                // The body matches PropagateCheckToChildren: only direct children are set, to the
                // parent's current state.
                node.Checked = treeNode.Checked;
            }
        }

        private void OnMainTabControlSelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void OnToolStripSeparator12Click(object sender, EventArgs e)
        {
        }

        private void OnToolStripMenuItem5Click(object sender, EventArgs e)
        {
        }

        private void OnMainTabControlClick(object sender, EventArgs e)
        {
        }

        private void OnPasswordTextBoxTextChanged(object sender, EventArgs e)
        {
        }

        private void OnRedSwatchLabelClick(object sender, EventArgs e)
        {
        }

        private void OnRedSwatchPanelPaint(object sender, PaintEventArgs e)
        {
        }

        private void OnFolderNameMenuItemClick(object sender, EventArgs e)
        {
        }

        private void OnInputLabelClick(object sender, EventArgs e)
        {
        }

        private void OnGraySwatchPanelPaint(object sender, PaintEventArgs e)
        {
        }

        private void OnSearchCheckBoxCheckedChanged(object sender, EventArgs e)
        {
        }

        private void OnColorKeyPanelPaint(object sender, PaintEventArgs e)
        {
        }

        private void OnHeaderPanelPaint(object sender, PaintEventArgs e)
        {
        }

        private void OnColorKeyDividerPanelPaint(object sender, PaintEventArgs e)
        {
        }

        private void OnBlueSwatchLabelClick(object sender, EventArgs e)
        {
        }

        private void HandlePaintSix(object sender, PaintEventArgs e)
        {
        }

        private void OnEmptyContextMenuOpening(object sender, CancelEventArgs e)
        {
        }

        private void OnGraySwatchLabelClick(object sender, EventArgs e)
        {
        }

        private void OnToolStripSeparator14Click(object sender, EventArgs e)
        {
        }

        private void OnInfoTextBoxTextChanged(object sender, EventArgs e)
        {
        }

        private void OnUndoMenuItemClick(object sender, EventArgs e)
        {
        }

        private void OnToolStripMenuItem3Click(object sender, EventArgs e)
        {
        }

        private void OnBlueSwatchPanelPaint(object sender, PaintEventArgs e)
        {
        }

        private void OnCopyToClipboardMenuItemClick(object sender, EventArgs e)
        {
        }

        private void HandleLoadEleven(object sender, EventArgs e)
        {
        }

        private void OnToolStripSeparator10Click(object sender, EventArgs e)
        {
        }

        private void OnColorKeyTitleLabelClick(object sender, EventArgs e)
        {
        }

        private void OnWizardTabEmptyLabelClick(object sender, EventArgs e)
        {
        }

        private void OnAboutTabClick(object sender, EventArgs e)
        {
        }

        private void OnToolStripMenuItem1Click(object sender, EventArgs e)
        {
        }

        private void OpenHelpLink(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // openDirectly chooses between passing the resource string straight to Process.Start
            // and wrapping it in a ProcessStartInfo. Each branch reads a different resource id.
            if (openDirectly)
            {
                Process.Start(StringResources.GetString(13483));
            }
            else
            {
                Process.Start(new ProcessStartInfo(StringResources.GetString(12204)));
            }
        }

        private void OpenSupportLink(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same choice as OpenHelpLink, using its own pair of resource ids.
            if (openDirectly)
            {
                Process.Start(StringResources.GetString(13532));
            }
            else
            {
                Process.Start(new ProcessStartInfo(StringResources.GetString(13589)));
            }
        }

        private void OpenWebsiteLink(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same choice again. Changing the target means changing the string behind the id in
            // the branch that openDirectly selects.
            if (openDirectly)
            {
                Process.Start(StringResources.GetString(4608));
            }
            else
            {
                Process.Start(new ProcessStartInfo(StringResources.GetString(4705)));
            }
        }

        private void OnAboutFirstLineLabelClick(object sender, EventArgs e)
        {
        }
    }
}
