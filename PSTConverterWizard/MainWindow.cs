/*
 * Holds the main wizard form's state and, at startup, works out which edition applies and
 * configures the window to match. The constructor builds the controls, loads rich text and link
 * captions from StringResources by numeric id, shows the first wizard step and attaches the three
 * mapping-grid columns. DetectOfficeInstallation turns a resource string into a registry subkey
 * name through GetBytes. It then reads values under HKEY_CLASSES_ROOT, sets three shared edition
 * flags and strInstallationPath, picks the window title from the flags, and deletes the log file
 * once it reaches 10 MiB.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Net.Security;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Storage.Mbox;
using Microsoft.Win32;
using Bootstrap;

namespace PSTConverterWizard
{
	public partial class MainWindow : Form
    {
        Aspose.Email.PersonalInfo.Contact[] contacts;
        int selectedSavingIndex;
        int treeNodeCount;
        Chilkat.Imap chilkatImap;
        ImapClient asposeImapClient;
        TreeNode lastAddedNode;
        int splitSizeIndex;
        FolderInfo PstFolder;
        bool IsRegistryKeyFound;
        string currentMboxFile;
        string DestinationPath;
        string currentPstPath;
        string pstDisplayName;
        Domino.NotesSession notesSession;
        Domino.NotesDatabase MailDatabase;
        Domino.NotesDatabase createdDatabase;
        Domino.NotesDatabase targetDatabase;
        string UserName;
        string Password;
        string ServerAddress;
        ExchangeMailboxInfo primaryMailboxInfo;
        ExchangeMailboxInfo selectedMailboxInfo;
        ExchangeFolderInfo exchangeFolderInfo;
        public List<string> ListSelectedPath;
        int namingMode;
        int modeIndex;
        public string strSourceDirectory;
        bool abortRequested;
        Thread workerThread;
        string OutputFolder;
        Thread ExportThread;
        TreeNode rootNode;
        /// <summary>
        /// DetectOfficeInstallation sets this true first. It clears it only when the registry holds
        /// a non-empty value under the id-1022 name. While true, the trial title is used and the
        /// upgrade and purchase buttons stay visible.
        /// </summary>
        bool showTrialNotice;
        /// <summary>
        /// DetectOfficeInstallation uses this as an edition flag. It is true in trial mode and for
        /// the id-1061 and id-1064 editions, and together with includeAllUsers it picks the window
        /// title.
        /// </summary>
        bool itemsLoaded;

        #region Controls
        TabControl mainTabControl;
        TabPage wizardTab;
        Button nextButton;
        ImageList Images;
        ImageList folderTreeImages;
        RichTextBox infoTextBox;
        Button websiteButton;
        Panel colorKeyPanel;
        Label blueSwatchLabel;
        Panel blueSwatchPanel;
        Panel colorKeyDividerPanel;
        Label redSwatchLabel;
        Panel redSwatchPanel;
        Label graySwatchLabel;
        Panel graySwatchPanel;
        Label colorKeyTitleLabel;
        Button actionButton;
        Label wizardTabEmptyLabel;
        Panel pbVisualNag;
        ToolStripMenuItem undoToolStripMenuItem;
        ToolStripSeparator toolStripSeparator10;
        ToolStripMenuItem toolStripMenuItem1;
        ToolStripSeparator toolStripSeparator12;
        ToolStripMenuItem toolStripMenuItem3;
        ToolStripMenuItem copyToClipboardToolStripMenuItem;
        ToolStripSeparator toolStripSeparator14;
        ToolStripMenuItem toolStripMenuItem5;
        ToolStripMenuItem folderNameToolStripMenuItem;
        ContextMenuStrip emptyContextMenu;
        TabPage aboutTab;
        Label label16;
        LinkLabel linkLabel4;
        Label label17;
        LinkLabel linkLabel6;
        Label label12;
        Label label22;
        Label label18;
        Label label14;
        LinkLabel linkLabel11;
        FolderBrowserDialog folderDialog;
        SaveFileDialog saveDialog;
        OpenFileDialog openFileDialog1;
        BackgroundWorker backgroundWorker1;
        Panel hostPanel;
        ComboBox serviceComboBox;
        Label serviceLabel;
        Label secondaryLabel;
        TextBox userNameBox;
        Label passwordLabel;
        TextBox passwordTextBox;
        Button browseButton2;
        Label folderLabel;
        Label mailboxLabel;
        ComboBox modeComboBox;
        TextBox outputPathTextBox;
        Label statusLabel;
        ProgressBar progressBar;
        Panel panel1;
        Panel stepPanel;
        TextBox inputTextBox;
        TreeView folderTree;
        Label inputLabel;
        Label label9;
        Label label8;
        CheckBox sameLocationCheckBox;
        Button pTipChoice2;
        Button pTipChoice;
        Button browseButton;
        BackgroundWorker backgroundWorker2;
        Button convertButton;
        ImageList FilterToolTreeNodeImages;
        OpenFileDialog openFileDialogForMRU;
        Label pathLabel;
        GroupBox optionsGroup;
        Button runButton;
        Label statusLabel2;
        ProgressBar statusProgressBar;
        CheckBox extraOptionCheckBox;
        CheckBox allMailboxesCheckBox;
        ComboBox secondaryComboBox;
        CheckBox folderModeCheckBox;
        Label progressLabel;
        TextBox emailTextBox;
        Label emailLabel;
        TextBox outputNameTextBox;
        Label outputNameLabel;
        CheckBox nestedFoldersCheckBox;
        CheckBox imapCheckBox;
        TabPage detailsTab;
        Panel panel5;
        Label label20;
        CheckBox senderFilterCheckBox;
        Label label10;
        TextBox senderFilterTextBox;
        CheckBox dateFilterCheckBox;
        TextBox recipientFilterTextBox;
        DateTimePicker toDatePicker;
        TextBox subjectFilterTextBox;
        DateTimePicker fromDatePicker;
        CheckBox subjectFilterCheckBox;
        CheckBox recipientFilterCheckBox;
        CheckBox cbPSTDetectFix;
        TextBox searchTextBox;
        CheckBox textFilterCheckBox;
        Button button17;
        Label label21;
        ComboBox formatComboBox;
        CheckBox enableFormatCheckBox;
        TabPage summaryTab;
        DataGridViewTextBoxColumn sourceAccountColumn;
        DataGridViewTextBoxColumn targetAccountColumn;
        DataGridViewButtonColumn exportedColumn;
        ContextMenuStrip gridContextMenu;
        Label lConvertFromLiteList_Status;
        Panel panel3;
        GroupBox groupBox13;
        DataGridView resultsGrid;
        Panel panel4;
        Button backButton;
        Button button20;
        Button bPrepareForAmazonUpload;
        Button bRebuildOnlyIndexAtImportLocation;
        Label allMailboxesLabel;
        CheckBox searchCheckBox;
        CheckBox filtersCheckBox;
        LinkLabel projectLinkLabel;
        CheckBox selectAllCheckBox;
        CheckBox subfoldersCheckBox;
        #endregion

        IEWSClient ExchangeClient;
        /// <summary>
        /// Static, so one callback reference is shared by every MainWindow instance.
        /// </summary>
        static RemoteCertificateValidationCallback certificateCallback;
        string outputFolderPath = String.Empty;
        bool openDirectly = false;
        public bool blFullTrialSaving = false;
        List<String> accountNames = new List<String>();
        List<String> displayLabels = new List<String>();
        bool mailboxesLoaded = false;
        List<String> FailedFiles = new List<String>();
        List<String> SkippedFiles = new List<String>();
        string CurrentFolderPath = String.Empty;
        List<String> fileStatuses = new List<String>();
        LinkedList<AccountEntry> fileRecords = new LinkedList<AccountEntry>();
        string selectedFolderPath = String.Empty;
        int processedCount = 0;
        int errorCount = 0;
        int skippedCount = 0;
        int totalCount = 0;
        List<string> pathSegments = new List<string>();

        MboxrdStorageWriter mboxWriter = null;
        bool multipleUsersFound = false;

        /// <summary>
        /// Install directory read from the registry. It stays empty when the value is missing,
        /// empty or unreadable, and the log path built from it then resolves against the process's
        /// current directory.
        /// </summary>
        public string strInstallationPath = String.Empty;
        string ExportFileName = String.Empty;
        string ExportExtension = String.Empty;
        /// <summary>
        /// 993 is the standard port for IMAP over implicit TLS.
        /// </summary>
        int imapPort = 993;
        string imapUserName = String.Empty;
        string imapPassword = String.Empty;
        string imapServer = String.Empty;
        string ArchivePath = String.Empty;
        string LogPath = String.Empty;

        #region PDFVision
        SautinSoft.PdfVision PdfConverter = null;
        #endregion

        bool isCancelled = false;
        bool isExporting = false;
        string LastError = null;
        string LastStatus = String.Empty;
        List<FolderInfoClass> selectedFolders = new List<FolderInfoClass>();
        bool sourceNeedsRefresh = false;
        LinkedList<MessageRecord> PendingMails = new LinkedList<MessageRecord>();
        int ExportedCount = 0;
        PersonalStorage PstStorage = null;
        string currentMboxPath = String.Empty;
        public ArrayList srcMboxFiles = new ArrayList();
        bool IsFolderSelected = false;
        string lastOutputPath = String.Empty;
        string tarOutputPath = String.Empty;

        #region Lotus
        public bool blNsfURL = false;
        string NsfPath = String.Empty;
        string NotesUserId = String.Empty;
        #endregion

        SautinSoft.UseOffice wordApplication = null;

        List<int> SelectedIndexes = new List<int>();
        string currentMode = String.Empty;
        string lastAction = String.Empty;
        /// <summary>
        /// Set true only in trial mode or when the edition value matches resource 1064.
        /// </summary>
        bool includeAllUsers = false;
        bool IsLicenseValid = false;
        string WindowTitle = String.Empty;
        /// <summary>
        /// DetectOfficeInstallation stores in this field the registry subkey name it derives
        /// through GetBytes.
        /// </summary>
        string exportArguments = String.Empty;
        string messageCaption = String.Empty;
        /// <summary>
        /// The wizard step shown first; the constructor passes it to ShowStep.
        /// </summary>
        int currentStep = 1;
        Stopwatch ElapsedTimer = new Stopwatch();
        IContainer components = null;

        public MainWindow()
        {
            // Must run first, because every following line touches controls that
            // InitializeComponent creates.
            InitializeComponent();
            infoTextBox.Rtf = StringResources.GetString(46868);
            ShowStep(currentStep);
            if (openDirectly)
            {
                label8.Text = StringResources.GetString(48562);
                label12.Text = StringResources.GetString(48562);
                linkLabel11.Text = StringResources.GetString(4608);
                linkLabel4.Text = StringResources.GetString(48637);
                linkLabel6.Text = StringResources.GetString(48680);
            }
            // Columns are added in this order, so source is column 0, target is column 1 and the
            // browse button is column 2.
            resultsGrid.Columns.AddRange(new DataGridViewColumn[] { sourceAccountColumn, targetAccountColumn, exportedColumn });
        }

        /// <summary>
        /// Exposes the Exchange web-service client held in ExchangeClient. The setter only replaces
        /// the reference; it does not dispose the previous client.
        /// </summary>
        public IEWSClient Client
        {
            get { return ExchangeClient; }
            set { ExchangeClient = value; }
        }

        /// <summary>
        /// Determines the edition from registry values and applies it to the title, the upgrade and
        /// purchase buttons and the log file. It always returns true. The three flags start in the
        /// trial state, so a missing subkey or an empty id-1022 value leaves the window in trial
        /// mode. An exception thrown after the id-1022 check has cleared the flags keeps them
        /// cleared.
        /// </summary>
        bool DetectOfficeInstallation()
        {
            showTrialNotice = true;
            itemsLoaded = true;
            includeAllUsers = true;
            // The subkey name is resource 982 passed through GetBytes: each of its UTF-8 bytes is
            // XORed with 10, and the resulting bytes are decoded back as UTF-8.
            string strEncodedKey = StringResources.GetString(982);
            byte[] bEncodedKey = Encoding.UTF8.GetBytes(strEncodedKey);
            byte[] bKey = GetBytes(bEncodedKey, 10);
            exportArguments = Encoding.UTF8.GetString(bKey);
            try
            {
                // OpenSubKey with only a name opens the key read-only. A missing subkey returns
                // null, which skips every edition check and leaves the trial defaults in place.
                RegistryKey Key = Registry.ClassesRoot.OpenSubKey(exportArguments);
                if (Key != null)
                {
                    // The install path read has its own try, so a failure here does not skip the
                    // edition checks that follow.
                    try
                    {
                        object installPath = Key.GetValue(StringResources.GetString(1005));
                        // A null value and an empty string are both treated as absent, so
                        // strInstallationPath keeps its empty default.
                        if (installPath != null && installPath.ToString() != "")
                            strInstallationPath = installPath.ToString();
                    }
                    catch
                    {
                    }
                    // A non-empty value under this name is what switches off trial mode. Only
                    // after it is found is the edition value read.
                    object value = Key.GetValue(StringResources.GetString(1022));
                    if (value != null && value.ToString() != "")
                    {
                        showTrialNotice = false;
                        itemsLoaded = false;
                        includeAllUsers = false;
                        value = Key.GetValue(StringResources.GetString(1049));
                        if (value != null && value.ToString() != "")
                        {
                            // For example, an edition equal to resource 1064 ends with itemsLoaded
                            // and includeAllUsers both true, giving title 1161. One equal to 1061
                            // sets only itemsLoaded, giving title 1246. Resource 1058, or any
                            // value matching none of the three, leaves both false and gives title
                            // 1319.
                            string strEdition = value.ToString();
                            if (strEdition == StringResources.GetString(1058))
                                itemsLoaded = false;
                            else if (strEdition == StringResources.GetString(1061))
                                itemsLoaded = true;
                            else if (strEdition == StringResources.GetString(1064))
                            {
                                itemsLoaded = true;
                                includeAllUsers = true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            if (showTrialNotice)
            {
                // The caption is the same resource in both branches; only the window title
                // differs.
                messageCaption = StringResources.GetString(1067);
                WindowTitle = StringResources.GetString(1100);
            }
            else
            {
                messageCaption = StringResources.GetString(1067);
                if (itemsLoaded && includeAllUsers)
                    WindowTitle = StringResources.GetString(1161);
                else if (itemsLoaded)
                    WindowTitle = StringResources.GetString(1246);
                else
                    WindowTitle = StringResources.GetString(1319);
                // Hidden only outside trial mode; in trial mode the buttons keep whatever
                // visibility the designer gave them.
                pTipChoice2.Visible = false;
                pTipChoice.Visible = false;
            }

            try
            {
                // The log path joins the install directory and resource 1406 by plain
                // concatenation, so any separator must come from one of the two strings. A missing
                // file makes FileInfo.Length throw FileNotFoundException, which the empty catch
                // absorbs, as it does a failed delete.
                string strLogFile = strInstallationPath + StringResources.GetString(1406);
                long lLength = new FileInfo(strLogFile).Length;
                // 10485760 bytes is 10 × 1024 × 1024, i.e. 10 MiB. A file of exactly that size or
                // larger is deleted whole rather than shortened.
                if (lLength >= 10485760L)
                    File.Delete(strLogFile);
            }
            catch
            {
            }
            // The title is assigned only after both the edition decision and the log check, so it
            // always reflects the final flag values.
            this.Text = WindowTitle;
            return true;
        }

        /// <summary>
        /// Returns a new array of the same length with every byte XORed with iValue, leaving the
        /// input unchanged. Applying it twice with the same iValue restores the input, e.g. 0x41 ^
        /// 10 = 0x4B and 0x4B ^ 10 = 0x41. An empty input gives an empty array and a null input
        /// throws NullReferenceException. If an XOR result falls outside 0 to 255, Convert.ToByte
        /// throws OverflowException.
        /// </summary>
        public byte[] GetBytes(byte[] szData, int iValue)
        {
            byte[] bData = new byte[szData.Length];
            for (int i = 0; i < szData.Length; i++)
            {
                //Cast and XOR with cKey
                bData[i] = Convert.ToByte(szData[i] ^ iValue);
            }
            return bData;
        }

    }
}
