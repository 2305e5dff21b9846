using System;
using Aspose.Email;
using System.IO;
using System.Windows.Forms;
namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        private void OnBrowseClick(object sender, EventArgs e)
        {
            if (this.currentMode != Bootstrap.StringResources.GetString(2573) && this.currentMode != Bootstrap.StringResources.GetString(3353))
            {
                if (this.folderDialog.ShowDialog() == DialogResult.OK)
                {
                    DateTime now = DateTime.Now;
                    string stamp = now.ToString(Bootstrap.StringResources.GetString(2341));
                    string path = this.folderDialog.SelectedPath.Replace('/', '\\');
                    path += Bootstrap.StringResources.GetString(14802) + stamp;
                    bool matched = this.currentMode == Bootstrap.StringResources.GetString(3539);
                    if (matched)
                    {
                        this.currentMboxPath = path;
                        File.Create(this.currentMboxPath).Close();
                        this.currentMboxPath = path + Bootstrap.StringResources.GetString(4256);
                        DirectoryInfo directoryInfo = Directory.CreateDirectory(this.currentMboxPath);
                        this.outputPathTextBox.Text = this.currentMboxPath;
                    }
                    else
                    {
                        DirectoryInfo directoryInfo2 = Directory.CreateDirectory(path);
                        this.outputPathTextBox.Text = path;
                        this.lastAction = Bootstrap.StringResources.GetString(4172);
                    }
                    matched = (this.currentMode == Bootstrap.StringResources.GetString(3539));
                    if (matched)
                    {
                        this.lastOutputPath = this.outputPathTextBox.Text;
                    }
                }
            }
            else
            {
                bool matched = (this.currentMode == Bootstrap.StringResources.GetString(2573));
                if (matched)
                {
                    DateTime now = DateTime.Now;
                    string stamp = now.ToString(Bootstrap.StringResources.GetString(2341));
                    string defaultName = Bootstrap.StringResources.GetString(13654) + stamp;
                    this.saveDialog.FileName = defaultName;
                    matched = this.folderModeCheckBox.Checked;
                    if (matched)
                    {
                        matched = (this.folderDialog.ShowDialog() == DialogResult.OK);
                        if (matched)
                        {
                            string path = this.folderDialog.SelectedPath.Replace('/', '\\');
                            path += Bootstrap.StringResources.GetString(14802) + stamp;
                            this.outputPathTextBox.Text = path;
                            this.saveDialog.FileName = defaultName;
                            this.lastAction = Bootstrap.StringResources.GetString(4265);
                        }
                    }
                    else
                    {
                        matched = (this.saveDialog.ShowDialog() == DialogResult.OK);
                        if (matched)
                        {
                            this.outputPathTextBox.Text = this.saveDialog.FileName.Replace('/', '\\');
                            this.lastAction = Bootstrap.StringResources.GetString(4265);
                            this.saveDialog.FileName = defaultName;
                        }
                    }
                }
                else
                {
                    matched = (this.currentMode == Bootstrap.StringResources.GetString(3353));
                    if (matched)
                    {
                        DateTime now = DateTime.Now;
                        string stamp = now.ToString(Bootstrap.StringResources.GetString(2341));
                        string defaultName = Bootstrap.StringResources.GetString(13654) + stamp;
                        this.saveDialog.FileName = defaultName;
                        this.saveDialog.Filter = Bootstrap.StringResources.GetString(14226);
                        matched = (this.saveDialog.ShowDialog() == DialogResult.OK);
                        if (matched)
                        {
                            this.outputPathTextBox.Text = this.saveDialog.FileName.Replace('/', '\\');
                            this.lastAction = Bootstrap.StringResources.GetString(4265);
                        }
                    }
                }
            }
        }

        private bool InitializeDefaults()
        {
            bool result = true;
            try
            {
                this.formatComboBox.SelectedIndex = 0;
                this.namingMode = 0;
                this.serviceComboBox.SelectedIndex = 0;
                this.mailboxCombo.SelectedIndex = 0;
                this.splitIndex = 0;
                this.serviceComboBox.Enabled = false;
                this.serviceComboBox.Visible = false;
                this.serviceLabel.Visible = false;
                this.outputPathTextBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                this.saveDialog.InitialDirectory = this.outputPathTextBox.Text;
                this.lastAction = Bootstrap.StringResources.GetString(4265);
                DateTime now = DateTime.Now;
                string stamp = now.ToString(Bootstrap.StringResources.GetString(2341));
                string defaultName = Bootstrap.StringResources.GetString(13654) + stamp;
                this.saveDialog.FileName = defaultName;
                bool matched = this.folderModeCheckBox.Checked;
                if (!matched)
                {
                    this.outputPathTextBox.Text = this.outputPathTextBox.Text + Bootstrap.StringResources.GetString(4210) + defaultName + Bootstrap.StringResources.GetString(13673);
                }
                this.allMailboxesCheckBox.Enabled = true;
                this.folderModeCheckBox.Enabled = true;
                this.extraOptionCheckBox.Enabled = false;
                this.secondaryComboBox.Enabled = false;
                matched = !this.itemsLoaded;
                if (matched)
                {
                    this.mailboxCombo.Items.Clear();
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(2573));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(2689));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(2647));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(2731));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(2777));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(3311));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(2819));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(2865));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(2911));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(2953));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(2995));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(3037));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(3079));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(3539));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(3219));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(3269));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(3177));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(3910));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(4018));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(1569));
                    this.mailboxCombo.Items.Add(Bootstrap.StringResources.GetString(3704));
                    this.mailboxCombo.SelectedIndex = 0;
                }
            }
            catch
            {
                result = false;
            }
            this.secondaryComboBox.SelectedIndex = 0;
            return result;
        }

        private string BuildFileName(MailMessage message, int messageIndex, string sourcePath)
        {
            string fileName = string.Empty;
            string subject = string.Empty;
            string sender = string.Empty;
            string day = string.Empty;
            string month = string.Empty;
            string year = string.Empty;
            string hour = string.Empty;
            string minute = string.Empty;
            string second = string.Empty;
            try
            {
                bool hasValue = message.Subject.ToString().Length > 0;
                if (hasValue)
                {
                    subject = message.Subject.ToString();
                    subject = subject.Trim();
                    subject = subject.Replace(':', '_');
                    subject = subject.Replace('*', '_');
                    subject = subject.Replace('?', '_');
                    subject = subject.Replace('>', '_');
                    subject = subject.Replace('<', '_');
                    subject = subject.Replace('|', '_');
                    subject = subject.Replace('"', '_');
                    subject = subject.Replace('\\', '_');
                    subject = subject.Replace('/', '_');
                    subject = subject.Replace('\t', '_');
                    subject = subject.Replace('\n', '_');
                }
            }
            catch
            {
            }
            try
            {
                bool hasValue = message.From.ToString().Length > 0;
                if (hasValue)
                {
                    sender = message.From.ToString();
                    sender = sender.Trim();
                    sender = sender.Replace(':', '_');
                    sender = sender.Replace('*', '_');
                    sender = sender.Replace('?', '_');
                    sender = sender.Replace('>', '_');
                    sender = sender.Replace('<', '_');
                    sender = sender.Replace('|', '_');
                    sender = sender.Replace('"', '_');
                    sender = sender.Replace('\\', '_');
                    sender = sender.Replace('/', '_');
                    sender = sender.Replace('\t', '_');
                    sender = sender.Replace('\n', '_');
                }
            }
            catch
            {
            }
            try
            {
                day = message.Date.Day.ToString();
                month = message.Date.Month.ToString();
                year = message.Date.Year.ToString();
                hour = message.Date.Hour.ToString();
                minute = message.Date.Minute.ToString();
                second = message.Date.Second.ToString();
            }
            catch
            {
            }
            bool matches = this.namingMode == 0;
            string result;
            if (matches)
            {
                string baseName = string.Empty;
                int position = sourcePath.LastIndexOf('\\');
                matches = (position != -1);
                if (matches)
                {
                    baseName = sourcePath.Substring(position + 1);
                    position = baseName.ToString().LastIndexOf('.');
                    matches = (position != -1);
                    if (matches)
                    {
                        baseName = baseName.ToString().Substring(0, position);
                    }
                }
                fileName = baseName;
            }
            else
            {
                matches = (this.namingMode == 1);
                if (matches)
                {
                    fileName = subject + Bootstrap.StringResources.GetString(5781) + day + Bootstrap.StringResources.GetString(11106) + month + Bootstrap.StringResources.GetString(11106) + year;
                }
                else
                {
                    matches = (this.namingMode == 2);
                    if (matches)
                    {
                        fileName = sender + Bootstrap.StringResources.GetString(5781) + subject + Bootstrap.StringResources.GetString(5781) + year + Bootstrap.StringResources.GetString(11106) + month + Bootstrap.StringResources.GetString(11106) + day;
                    }
                    else
                    {
                        matches = (this.namingMode == 3);
                        if (matches)
                        {
                            fileName = sender + Bootstrap.StringResources.GetString(5781) + subject + Bootstrap.StringResources.GetString(5781) + day + Bootstrap.StringResources.GetString(11106) + month + Bootstrap.StringResources.GetString(11106) + year;
                        }
                        else
                        {
                            matches = (this.namingMode == 4);
                            if (matches)
                            {
                                fileName = day + Bootstrap.StringResources.GetString(11106) + month + Bootstrap.StringResources.GetString(11106) + year + Bootstrap.StringResources.GetString(5781) + sender + Bootstrap.StringResources.GetString(5781) + subject;
                            }
                            else
                            {
                                matches = (this.namingMode == 5);
                                if (matches)
                                {
                                    fileName = year + Bootstrap.StringResources.GetString(11106) + month + Bootstrap.StringResources.GetString(11106) + day + Bootstrap.StringResources.GetString(21167) + hour + Bootstrap.StringResources.GetString(5781) + minute + Bootstrap.StringResources.GetString(5781) + second + Bootstrap.StringResources.GetString(5781) + sender + Bootstrap.StringResources.GetString(5781) + subject;
                                }
                                else
                                {
                                    matches = (this.namingMode == 6);
                                    if (matches)
                                    {
                                        fileName = year + Bootstrap.StringResources.GetString(11106) + month + Bootstrap.StringResources.GetString(11106) + day + Bootstrap.StringResources.GetString(11106) + hour + minute;
                                    }
                                    else
                                    {
                                        matches = (this.namingMode == 7);
                                        if (matches)
                                        {
                                            fileName = sender + Bootstrap.StringResources.GetString(5781) + year + Bootstrap.StringResources.GetString(11106) + month + Bootstrap.StringResources.GetString(11106) + day + Bootstrap.StringResources.GetString(11106) + hour + minute;
                                        }
                                        else
                                        {
                                            matches = (this.namingMode == 8);
                                            if (matches)
                                            {
                                                fileName = month + Bootstrap.StringResources.GetString(11106) + day + Bootstrap.StringResources.GetString(11106) + year + Bootstrap.StringResources.GetString(5781) + subject + Bootstrap.StringResources.GetString(5781) + sender;
                                            }
                                            else
                                            {
                                                matches = (this.namingMode == 9);
                                                if (matches)
                                                {
                                                    fileName = year + Bootstrap.StringResources.GetString(11106) + month + Bootstrap.StringResources.GetString(11106) + day + Bootstrap.StringResources.GetString(5781) + sender + Bootstrap.StringResources.GetString(5781) + subject;
                                                }
                                                else
                                                {
                                                    matches = (this.namingMode == 10);
                                                    if (matches)
                                                    {
                                                        fileName = messageIndex.ToString();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            result = fileName;
            return result;
        }
    }
}
