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
            try
            {
                AddFolderHelp add = new AddFolderHelp(includeAllUsers, showTrialNotice);
                DialogResult result = add.ShowDialog();
                multipleUsersFound = add.blMultipleUsers;

                if (add.blClicked)
                {
                    selectedFolders.Clear();
                    FolderSelectDialog dialog = new FolderSelectDialog();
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

        private void HandleFormShownOne(object sender, EventArgs e)
        {
            
        }

        private void ExpandAndSyncCheck(object sender, TreeViewEventArgs e)
        {
            e.Node.ExpandAll();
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
                node.Checked = treeNode.Checked;
            }
            
        }
        private void PropagateCheckToDescendants(TreeNode treeNode)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = treeNode.Checked;
            }
        }

        private void HandleFormShownTwo(object sender, EventArgs e)
        {
        }

        private void HandleFormShownThree(object sender, EventArgs e)
        {
        }

        private void HandleFormShownFour(object sender, EventArgs e)
        {
        }

        private void HandleFormShownFive(object sender, EventArgs e)
        {
        }

        private void HandleFormShownSix(object sender, EventArgs e)
        {
        }

        private void HandleFormShownSeven(object sender, EventArgs e)
        {
        }

        private void HandlePaintOne(object sender, PaintEventArgs e)
        {
        }

        private void HandleLoadOne(object sender, EventArgs e)
        {
        }

        private void HandleLoadTwo(object sender, EventArgs e)
        {
        }

        private void HandlePaintTwo(object sender, PaintEventArgs e)
        {
        }

        private void HandleLoadThree(object sender, EventArgs e)
        {
        }

        private void HandlePaintThree(object sender, PaintEventArgs e)
        {
        }

        private void HandlePaintFour(object sender, PaintEventArgs e)
        {
        }

        private void HandlePaintFive(object sender, PaintEventArgs e)
        {
        }

        private void HandleLoadFour(object sender, EventArgs e)
        {
        }

        private void HandlePaintSix(object sender, PaintEventArgs e)
        {
        }

        private void HandleClosingOne(object sender, CancelEventArgs e)
        {
        }

        private void HandleLoadFive(object sender, EventArgs e)
        {
        }

        private void HandleLoadSix(object sender, EventArgs e)
        {
        }

        private void HandleLoadSeven(object sender, EventArgs e)
        {
        }

        private void HandleLoadEight(object sender, EventArgs e)
        {
        }

        private void HandleLoadNine(object sender, EventArgs e)
        {
        }

        private void HandlePaintSeven(object sender, PaintEventArgs e)
        {
        }

        private void HandleLoadTen(object sender, EventArgs e)
        {
        }

        private void HandleLoadEleven(object sender, EventArgs e)
        {
        }

        private void HandleLoadTwelve(object sender, EventArgs e)
        {
        }

        private void HandleLoadThirteen(object sender, EventArgs e)
        {
        }

        private void HandleLoadFourteen(object sender, EventArgs e)
        {
        }

        private void HandleLoadFifteen(object sender, EventArgs e)
        {
        }

        private void HandleLoadSixteen(object sender, EventArgs e)
        {
        }

        private void OpenHelpLink(object sender, LinkLabelLinkClickedEventArgs e)
        {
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
            if (openDirectly)
            {
                Process.Start(StringResources.GetString(4608));
            }
            else
            {
                Process.Start(new ProcessStartInfo(StringResources.GetString(4705)));
            }
        }

        private void HandleLoadSeventeen(object sender, EventArgs e)
        {
        }
    }
}
