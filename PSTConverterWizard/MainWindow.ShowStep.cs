using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Bootstrap;

namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        private void ShowStep(int step)
        {
            try
            {
                if (mainTabControl.InvokeRequired)
                {
                    mainTabControl.Invoke(new ScreenCallback(ShowStep), new object[] { step });
                }
                else
                {
                    switch (step)
                    {
                        case 1:
                            mainTabControl.TabPages[0].Text = StringResources.GetString(1435);
                            mainTabControl.TabPages.Remove(detailsTab);
                            mainTabControl.TabPages.Remove(summaryTab);
                            infoTextBox.Visible = true;
                            nextButton.Visible = false;
                            inputLabel.Visible = false;
                            inputTextBox.Visible = false;
                            browseButton.Visible = false;
                            convertButton.Visible = false;
                            pathLabel.Visible = false;
                            stepPanel.Visible = false;
                            folderTree.Visible = false;
                            hostPanel.Visible = false;
                            optionsGroup.Visible = false;
                            runButton.Visible = false;
                            break;
                        case 2:
                            mainTabControl.TabPages[0].Text = StringResources.GetString(1450);
                            nextButton.Visible = true;
                            stepPanel.Visible = true;
                            inputTextBox.Visible = true;
                            browseButton.Visible = true;
                            convertButton.Visible = true;
                            pathLabel.Visible = true;
                            inputLabel.Visible = true;
                            infoTextBox.Visible = false;
                            folderTree.Visible = false;
                            hostPanel.Visible = false;
                            optionsGroup.Visible = false;
                            runButton.Visible = false;
                            mainTabControl.TabPages.Remove(detailsTab);
                            mainTabControl.TabPages.Remove(summaryTab);
                            break;
                        case 3:
                            mainTabControl.TabPages[0].Text = StringResources.GetString(1479);
                            folderTree.Visible = true;
                            nextButton.Visible = true;
                            stepPanel.Visible = true;
                            inputTextBox.Visible = false;
                            browseButton.Visible = false;
                            convertButton.Visible = false;
                            pathLabel.Visible = false;
                            infoTextBox.Visible = false;
                            inputLabel.Visible = false;
                            hostPanel.Visible = false;
                            actionButton.Text = StringResources.GetString(1508);
                            mainTabControl.TabPages.Remove(detailsTab);
                            mainTabControl.TabPages.Remove(summaryTab);
                            break;
                        case 4:
                            mainTabControl.TabPages[0].Text = StringResources.GetString(1523);
                            hostPanel.Visible = true;
                            folderTree.Visible = false;
                            actionButton.Text = StringResources.GetString(1552);
                            if (currentMode == StringResources.GetString(1569) || currentMode == StringResources.GetString(1590) || currentMode == StringResources.GetString(1621))
                            {
                                if (allMailboxesCheckBox.Checked)
                                {
                                    actionButton.Text = StringResources.GetString(1666);
                                }
                            }
                            mainTabControl.TabPages.Insert(1, detailsTab);
                            InitializeDefaults();
                            break;
                    }
                }
            }
            catch
            { }
        }
    }
}
