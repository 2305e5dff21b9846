/*
 * Members of the wizard form shared by its other parts: the delegates used to marshal calls onto
 * the UI thread, a few fields, the workers' stage callback, and the designer event handlers of the
 * option check boxes, combo boxes, links and the account grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bootstrap;

namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        delegate void ScreenCallback(int step);
        delegate void CloseHandler();
        delegate void ResetHandler();
        delegate void FinishTreeLoadAction();
        delegate void Add(TreeNode parentNode, string strSource, int imageIndex, int selectedImageIndex);
        delegate void TotalChangedHandler(int value);
        delegate void UpdateTotalHandler(int value);
        delegate void ProgressHandler(int value);
        delegate void StatusUpdateHandler(string text, bool hide);

        /// <summary>
        /// Root folder on the Exchange or Office 365 side that the source folders are copied under.
        /// </summary>
        string targetRootFolderName;
        /// <summary>
        /// Folder used when a folder of the source's own name cannot be created on the server.
        /// </summary>
        string fallbackFolderName = StringResources.GetString(4805);
        int extraInboxNameMatch;
        string Directory_SourceDirectory;
        /// <summary>
        /// Set from runButton's Yes/No question (AskDownloadMail); ScanFolderTree stops when it is true.
        /// </summary>
        bool blnDownloadMail;
        string strRootPath;
        bool flagNewSearch;
        bool userFolderFound;
        List<string> _vlstDistListEmail = new List<string>();
        List<string> _vlstDistListEmailDisplay = new List<string>();
        string _strDistListDisplayName = String.Empty;
        /// <summary>
        /// CSV building: Quote is stripped from free text placed between quotes, and a quote in an
        /// address is written as DoubledQuote.
        /// </summary>
        string Quote = "\"";
        string DoubledQuote = "\"\"";

        /// <summary>
        /// Stage callback of the workers. A negative code (-1 starting or connecting, -2 cleaning
        /// up, -3 moving unprocessed files) shows the marquee progress bar while the work runs.
        /// </summary>
        private void ShowBusyState(int value)
        {
            try
            {
                if (hostPanel.InvokeRequired)
                {
                    MainWindow.ProgressHandler callback = new MainWindow.ProgressHandler(ShowBusyState);
                    this.Invoke(callback, new object[] { value });
                }
                else if (value < 0)
                {
                    progressBar.Visible = true;
                }
            }
            catch
            {
            }
        }

        private void SaveSelectedIndex(object sender, EventArgs e)
        {
            selectedSavingIndex = formatComboBox.SelectedIndex;
        }

        private void ToggleFormatComboEnabled(object sender, EventArgs e)
        {
            formatComboBox.Enabled = enableFormatCheckBox.Checked;
        }

        private void UpdateActionButtonText(object sender, EventArgs e)
        {
            actionButton.Text = allMailboxesCheckBox.Checked ? StringResources.GetString(1666) : StringResources.GetString(1552);
        }

        // The two import-root check boxes exclude each other.
        private void ToggleSubfolderOption(object sender, EventArgs e)
        {
            subfoldersCheckBox.Checked = !selectAllCheckBox.Checked;
        }

        private void SyncSubfolderCheckBoxes(object sender, EventArgs e)
        {
            selectAllCheckBox.Checked = !subfoldersCheckBox.Checked;
        }

        private void ClearSearchText(object sender, EventArgs e)
        {
            searchTextBox.Text = "";
        }

        /// <summary>
        /// Opens the link's own text, as the about-tab links do.
        /// </summary>
        private void OpenProjectLink(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(StringResources.GetString(6194)));
        }

        /// <summary>
        /// Opens the account menu for the clicked row; MenuItemClicked writes the chosen account
        /// into that row.
        /// </summary>
        private void ShowRowContextMenu(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            gridContextMenu.Tag = e.RowIndex;
            gridContextMenu.Show(Cursor.Position);
        }

        /// <summary>
        /// Starts the multi-mailbox sync with the pairing on the summary tab. displayLabels[i]
        /// becomes the address chosen for accountNames[i] (the label ends with it); a row left
        /// unpaired gets resource 4798, which the workers skip.
        /// </summary>
        private void CollectGridRows(object sender, EventArgs e)
        {
            displayLabels.Clear();
            for (int i = 0; i < resultsGrid.Rows.Count; i++)
            {
                string label = Convert.ToString(resultsGrid.Rows[i].Cells[1].Value).Trim();
                if (label.Length == 0 || label == "Select Account")
                    displayLabels.Add(StringResources.GetString(4798));
                else
                    displayLabels.Add(label.Substring(label.LastIndexOf(' ') + 1));
            }
            backButton.Enabled = false;
            mainTabControl.SelectedIndex = 0;
            if (currentMode == StringResources.GetString(1569) || currentMode == StringResources.GetString(3704))
                StartOffice365Sync();
            else
                StartExchangeSync();
        }

        private void ResetToStartState(object sender, EventArgs e)
        {
            mainTabControl.TabPages.Remove(summaryTab);
            mainTabControl.SelectedIndex = 0;
            ResetUi();
        }
    }
}
