using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;

using SautinSoft;
using System.Drawing.Printing;
using iTextSharp.text;

using Chilkat;

using System.Collections.Concurrent;
using NReco.PdfGenerator;
using System.Security.Cryptography;
using System.Security;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;

namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        private void ExportFoldersMode2()
        {
            try
            {
                string strMsgFilePath = string.Empty;
                int count = strSourceDirectory.Length;
                for (int mboxi = 0; (mboxi < srcMboxFiles.Count); mboxi++)
                {
                    if (abortRequested)
                        break;

                    try
                    {
                        string strDestDir = string.Empty;
                        string strSrcDirectoryName = string.Empty;

                        // Source Directory Name
                        #region Source Directory Name
                        int intcount = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (intcount != -1)
                        {
                            strSrcDirectoryName = strSourceDirectory.ToString().Substring(intcount + 1);
                            strDestDir = strSrcDirectoryName;
                            // Destination Directory Creation
                            #region Destination Directory Creation
                            try
                            {
                                strDestDir = outputPathTextBox.Text + '\\' + strDestDir;
                                if (strDestDir.Length > 5)
                                {
                                    string strLastDirAppended = strDestDir.Substring(strDestDir.Length - 5, 5);
                                    if (strLastDirAppended == ".dbx")
                                        strDestDir = strDestDir.Replace(".dbx", "");
                                }
                                if (!(Directory.Exists(strDestDir)))
                                {
                                    DirectoryInfo destDIRINFO1 = Directory.CreateDirectory(strDestDir);
                                }
                            }
                            catch
                            {
                            }
                            #endregion
                        }
                        else
                        {
                            strDestDir = outputPathTextBox.Text;
                        }
                        #endregion

                        string strMailboxPath = string.Empty;
                        bool blonemail = false, blonefolder = false, blonesubfolder = false;

                        try
                        {
                            string subfolderpath = srcMboxFiles[mboxi] + "\\" + "subfolderpath";
                            if (File.Exists(subfolderpath))
                                blonemail = true;
                            string folderpath = srcMboxFiles[mboxi] + "\\" + "folderpath";
                            if (File.Exists(folderpath))
                                blonefolder = true;
                            string strrulefiletxt = srcMboxFiles[mboxi] + "\\" + "rules.txt";
                            if (File.Exists(strrulefiletxt))
                                blonesubfolder = true;
                        }
                        catch
                        { }

                        try
                        {
                            strMailboxPath = srcMboxFiles[mboxi].ToString().Substring(count + 1);
                            if (strMailboxPath.Length > 5)
                            {
                                string strLastDirAppended = strMailboxPath.Substring(strMailboxPath.Length - 5, 5);
                                if (strLastDirAppended == ".dbx")
                                    strMailboxPath = strMailboxPath.Replace(".dbx", "");
                            }
                        }
                        catch
                        {
                            strMailboxPath = string.Empty;
                        }

                        intcount = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (intcount != -1)
                        {
                            while (intcount != -1)
                            {
                                intcount = strMailboxPath.IndexOf('\\');
                                if (intcount != -1)
                                {
                                    string strMailFolderComponent = strMailboxPath.Substring(0, intcount);

                                    if (!(Directory.Exists(strDestDir + '\\' + strMailFolderComponent)))
                                    {
                                        strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                        DirectoryInfo destMailComponentDIRINFO = Directory.CreateDirectory(strDestDir);
                                    }
                                    else
                                        strDestDir = strDestDir + '\\' + strMailFolderComponent;

                                    strMailboxPath = strMailboxPath.Remove(0, intcount + 1);
                                }
                                else
                                {
                                    if (!((!strMailboxPath.ToLower().EndsWith(".dat")) && (!strMailboxPath.ToLower().EndsWith(".db")) && (!strMailboxPath.ToLower().EndsWith(".iml")) && (!strMailboxPath.ToLower().EndsWith(".msf")) && (!strMailboxPath.ToLower().EndsWith(".wdseml")) && (!strMailboxPath.ToLower().EndsWith(".fdb")) && (!strMailboxPath.ToLower().EndsWith(".im0")) && (!strMailboxPath.ToLower().EndsWith(".ctf")) && (!strMailboxPath.ToLower().EndsWith(".rnd")) && (!strMailboxPath.ToLower().EndsWith(".noabook")) && (!strMailboxPath.ToLower().EndsWith(".gtcidx")) && ((!strMailboxPath.ToLower().EndsWith(".dbx")) && (!blonemail) && (!blonefolder) && (!blonesubfolder))))
                                    {
                                        string strMailFolderComponent = strMailboxPath;
                                        if (!(Directory.Exists(strDestDir + '\\' + strMailFolderComponent)))
                                        {
                                            strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                            DirectoryInfo destMailComponentDIRINFO = Directory.CreateDirectory(strDestDir);
                                        }
                                        else
                                            strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                    }
                                    break;
                                }
                            }
                        }
                        #region progress bar
                        ReadFolderStructure(mboxi, 2, null, null, null, strDestDir, srcMboxFiles[mboxi].ToString(), "", null, null, null, null);
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }

                #region Information
                if (!abortRequested && errorCount == 0)
                    strMsgFilePath = "All Files converted." + "\n" + "\n";
                else
                    strMsgFilePath = "Some of the Files are converted.";

                strMsgFilePath += "\n" + "\n" + "Output Directory Location : " + outputPathTextBox.Text.Trim();
                #endregion

                #region Create LOG File
                try
                {
                    string strLogFilePath = "\\LogReports.txt" + outputPathTextBox.Text.Trim();
                    AppendLogLine(strLogFilePath);
                    if (abortRequested)
                    {
                        string[] strArr = { "Summary Part 1: " + "\n" };
                        AppendLogLine(strArr[0]);
                    }
                    else
                    {
                        string[] strArr = { "Summary Part 2: " + "\n" };
                        AppendLogLine(strArr[0]);
                    }
                }
                catch
                {
                }
                #endregion
                string strOutputDirectory = outputPathTextBox.Text;
                ResetUi();
                DialogResult drresult = TopMostMessageBox.Show(strMsgFilePath, messageCaption);

                if (showTrialNotice)
                {
                    if (blFullTrialSaving)
                        strMsgFilePath = "All Files converted." + "\n" + "\n";
                    else
                        strMsgFilePath = "Some of the Files are converted.";

                    DialogResult drresult1 = TopMostMessageBox.Show(strMsgFilePath, messageCaption);
                }

                string strLogFilePath1 = strInstallationPath + "\\" + "LogReports.txt";
                if (File.Exists(strLogFilePath1))
                {
                    Process proc = Process.Start("explorer.exe", strLogFilePath1);
                }

                if (Directory.Exists(strOutputDirectory))
                {
                    Process proc = Process.Start("explorer.exe", strOutputDirectory);
                }

                #region "Open Browse"
                try
                {
                    Process lProc = Process.Start(StripExtension(outputPathTextBox.Text.Trim()));
                }
                catch
                {
                }
                #endregion
            }
            catch (Exception exctracterr)
            {
                DialogResult dr = MessageBox.Show(exctracterr.Message);
            }
        }

        #region Save in MBOX
        private void ExportFoldersMode1()
        {
            try
            {
                string strMsgFilePath = string.Empty;
                int count = strSourceDirectory.Length;
                #region Lan MBOX Folder Structure
                for (int mboxi = 0; (mboxi < srcMboxFiles.Count); mboxi++)
                {
                    if (abortRequested)
                        break;

                    try
                    {
                        string strDestDir = string.Empty;
                        string strSrcDirectoryName = string.Empty;
                        // Source Directory Name
                        #region Source Directory Name
                        int intcount = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (intcount != -1)
                        {
                            strSrcDirectoryName = strSourceDirectory.ToString().Substring(intcount + 1);
                            strDestDir = strSrcDirectoryName;

                            // Destination Directory Creation
                            #region Destination Directory Creation
                            try
                            {
                                strDestDir = outputPathTextBox.Text + '\\' + strDestDir;
                                if (strDestDir.Length > 5)
                                {
                                    string strLastDirAppended = strDestDir.Substring(strDestDir.Length - 5, 5);
                                    if (strLastDirAppended == ".dbx")
                                        strDestDir = strDestDir.Replace(".dbx", "");
                                }

                                if (!(Directory.Exists(strDestDir)))
                                {
                                    DirectoryInfo destDIRINFO1 = Directory.CreateDirectory(strDestDir);
                                }
                            }
                            catch
                            {
                            }
                            #endregion
                        }
                        else
                        {
                            strDestDir = outputPathTextBox.Text;
                        }
                        #endregion

                        string strMailboxPath = string.Empty;
                        bool blonemail = false, blonefolder = false, blonesubfolder = false;
                        try
                        {
                            string subfolderpath = srcMboxFiles[mboxi] + "\\" + "subfolderpath";
                            if (File.Exists(subfolderpath))
                                blonemail = true;
                            string folderpath = srcMboxFiles[mboxi] + "\\" + "folderpath";
                            if (File.Exists(folderpath))
                                blonefolder = true;
                            string strrulefiletxt = srcMboxFiles[mboxi] + "\\" + "rules.txt";
                            if (File.Exists(strrulefiletxt))
                                blonesubfolder = true;
                        }
                        catch
                        { }

                        try
                        {
                            strMailboxPath = srcMboxFiles[mboxi].ToString().Substring(count + 1);
                            if (strMailboxPath.Length > 5)
                            {
                                string strLastDirAppended = strMailboxPath.Substring(strMailboxPath.Length - 5, 5);
                                if (strLastDirAppended == ".dbx")
                                    strMailboxPath = strMailboxPath.Replace(".dbx", "");
                            }
                        }
                        catch
                        {
                            strMailboxPath = string.Empty;
                        }
                        intcount = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (intcount != -1)
                        {
                            while (intcount != -1)
                            {
                                intcount = strMailboxPath.IndexOf('\\');
                                if (intcount != -1)
                                {
                                    string strMailFolderComponent = strMailboxPath.Substring(0, intcount);
                                    if (!(Directory.Exists(strDestDir + '\\' + strMailFolderComponent)))
                                    {
                                        strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                        DirectoryInfo destMailComponentDIRINFO = Directory.CreateDirectory(strDestDir);
                                    }
                                    else
                                        strDestDir = strDestDir + '\\' + strMailFolderComponent;

                                    strMailboxPath = strMailboxPath.Remove(0, intcount + 1);
                                }
                                else
                                {
                                    if (!((!strMailboxPath.ToLower().EndsWith(".dat")) && (!strMailboxPath.ToLower().EndsWith(".db")) && (!strMailboxPath.ToLower().EndsWith(".iml")) && (!strMailboxPath.ToLower().EndsWith(".msf")) && (!strMailboxPath.ToLower().EndsWith(".wdseml")) && (!strMailboxPath.ToLower().EndsWith(".fdb")) && (!strMailboxPath.ToLower().EndsWith(".im0")) && (!strMailboxPath.ToLower().EndsWith(".ctf")) && (!strMailboxPath.ToLower().EndsWith(".rnd")) && (!strMailboxPath.ToLower().EndsWith(".noabook")) && (!strMailboxPath.ToLower().EndsWith(".gtcidx")) && ((!strMailboxPath.ToLower().EndsWith(".dbx")) && (!blonemail) && (!blonefolder) && (!blonesubfolder))))
                                    {
                                        string strMailFolderComponent = strMailboxPath;
                                        if (!(Directory.Exists(strDestDir + '\\' + strMailFolderComponent)))
                                        {
                                            strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                            DirectoryInfo destMailComponentDIRINFO = Directory.CreateDirectory(strDestDir);
                                        }
                                        else
                                            strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                    }
                                    break;
                                }
                            }
                        }
                        #region progress bar
                        ReadFolderStructure(mboxi, 1, null, null, null, strDestDir, srcMboxFiles[mboxi].ToString(), "", null, null, null, null);
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }
                #endregion
                #region Information
                if (!abortRequested && errorCount == 0)
                    strMsgFilePath = "All Files converted." + "\n" + "\n";
                else
                    strMsgFilePath = "Some of the Files are converted.";

                strMsgFilePath += "\n" + "\n" + "Output Directory Location : " + outputPathTextBox.Text.Trim();
                #endregion

                #region Create LOG File
                try
                {
                    string strLogFilePath = "\\LogReports.txt" + outputPathTextBox.Text.Trim();
                    AppendLogLine(strLogFilePath);
                    if (abortRequested)
                    {
                        string[] strArr = { "Summary Part 1: " + "\n" };
                        AppendLogLine(strArr[0]);
                    }
                    else
                    {
                        string[] strArr = { "Summary Part 2: " + "\n" };
                        AppendLogLine(strArr[0]);
                    }
                }
                catch
                {
                }
                #endregion
                string strOutputDirectory = outputPathTextBox.Text;
                ResetUi();

                DialogResult drresult = TopMostMessageBox.Show(strMsgFilePath, messageCaption);

                if (showTrialNotice)
                {
                    if (blFullTrialSaving)
                        strMsgFilePath = "All Files converted." + "\n" + "\n";
                    else
                        strMsgFilePath = "Some of the Files are converted.";

                    DialogResult drresult1 = TopMostMessageBox.Show(strMsgFilePath, messageCaption);
                }

                string strLogFilePath1 = strInstallationPath + "\\" + "LogReports.txt";
                if (File.Exists(strLogFilePath1))
                {
                    Process proc = Process.Start("explorer.exe", strLogFilePath1);
                }

                if (Directory.Exists(strOutputDirectory))
                {
                    Process proc = Process.Start("explorer.exe", strOutputDirectory);
                }

                #region "Open Browse"
                try
                {
                    Process lProc = Process.Start(StripExtension(outputPathTextBox.Text.Trim()));
                }
                catch
                {
                }
                #endregion
            }
            catch (Exception exctracterr)
            {
                DialogResult dr = MessageBox.Show(exctracterr.Message);
            }
        }
        #endregion

        #region Save in MDaemon
        private void ExportFoldersMode5()
        {
            try
            {
                string strMsgFilePath = string.Empty;
                int count = strSourceDirectory.Length;
                #region Lan MDaemon Folder Structure
                for (int mboxi = 0; (mboxi < srcMboxFiles.Count); mboxi++)
                {
                    if (abortRequested)
                        break;

                    try
                    {
                        string strDestDir = string.Empty;
                        string strSrcDirectoryName = string.Empty;
                        // Source Directory Name
                        #region Source Directory Name
                        int intcount = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (intcount != -1)
                        {
                            strSrcDirectoryName = strSourceDirectory.ToString().Substring(intcount + 1);
                            strDestDir = strSrcDirectoryName;

                            // Destination Directory Creation
                            #region Destination Directory Creation
                            try
                            {
                                strDestDir = outputPathTextBox.Text + '\\' + strDestDir;
                                if (strDestDir.Length > 5)
                                {
                                    string strLastDirAppended = strDestDir.Substring(strDestDir.Length - 5, 5);
                                    if (strLastDirAppended == ".dbx")
                                        strDestDir = strDestDir.Replace(".dbx", "");
                                }

                                if (!(Directory.Exists(strDestDir)))
                                {
                                    DirectoryInfo destDIRINFO1 = Directory.CreateDirectory(strDestDir);
                                }
                            }
                            catch
                            {
                            }
                            #endregion
                        }
                        else
                        {
                            strDestDir = outputPathTextBox.Text;
                        }
                        #endregion

                        string strMailboxPath = string.Empty;
                        bool blonemail = false, blonefolder = false, blonesubfolder = false;
                        try
                        {
                            string subfolderpath = srcMboxFiles[mboxi] + "\\" + "subfolderpath";
                            if (File.Exists(subfolderpath))
                                blonemail = true;
                            string folderpath = srcMboxFiles[mboxi] + "\\" + "folderpath";
                            if (File.Exists(folderpath))
                                blonefolder = true;
                            string strrulefiletxt = srcMboxFiles[mboxi] + "\\" + "rules.txt";
                            if (File.Exists(strrulefiletxt))
                                blonesubfolder = true;
                        }
                        catch
                        { }
                        try
                        {
                            strMailboxPath = srcMboxFiles[mboxi].ToString().Substring(count + 1);
                            if (strMailboxPath.Length > 5)
                            {
                                string strLastDirAppended = strMailboxPath.Substring(strMailboxPath.Length - 5, 5);
                                if (strLastDirAppended == ".dbx")
                                    strMailboxPath = strMailboxPath.Replace(".dbx", "");
                            }
                        }
                        catch
                        {
                            strMailboxPath = string.Empty;
                        }
                        intcount = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (intcount != -1)
                        {
                            while (intcount != -1)
                            {
                                intcount = strMailboxPath.IndexOf('\\');
                                if (intcount != -1)
                                {
                                    string strMailFolderComponent = strMailboxPath.Substring(0, intcount);

                                    if (!(Directory.Exists(strDestDir + '\\' + strMailFolderComponent)))
                                    {
                                        strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                        DirectoryInfo destMailComponentDIRINFO = Directory.CreateDirectory(strDestDir);
                                    }
                                    else
                                        strDestDir = strDestDir + '\\' + strMailFolderComponent;

                                    strMailboxPath = strMailboxPath.Remove(0, intcount + 1);
                                }
                                else
                                {
                                    if (!((!strMailboxPath.ToLower().EndsWith(".dat")) && (!strMailboxPath.ToLower().EndsWith(".db")) && (!strMailboxPath.ToLower().EndsWith(".iml")) && (!strMailboxPath.ToLower().EndsWith(".msf")) && (!strMailboxPath.ToLower().EndsWith(".wdseml")) && (!strMailboxPath.ToLower().EndsWith(".fdb")) && (!strMailboxPath.ToLower().EndsWith(".im0")) && (!strMailboxPath.ToLower().EndsWith(".ctf")) && (!strMailboxPath.ToLower().EndsWith(".rnd")) && (!strMailboxPath.ToLower().EndsWith(".noabook")) && (!strMailboxPath.ToLower().EndsWith(".gtcidx")) && ((!strMailboxPath.ToLower().EndsWith(".dbx")) && (!blonemail) && (!blonefolder) && (!blonesubfolder))))
                                    {
                                        string strMailFolderComponent = strMailboxPath;
                                        if (!(Directory.Exists(strDestDir + '\\' + strMailFolderComponent)))
                                        {
                                            strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                            DirectoryInfo destMailComponentDIRINFO = Directory.CreateDirectory(strDestDir);
                                        }
                                        else
                                            strDestDir = strDestDir + '\\' + strMailFolderComponent;
                                    }

                                    break;
                                }
                            }
                        }
                        #region progress bar
                        ReadFolderStructure(mboxi, 5, null, null, null, strDestDir, srcMboxFiles[mboxi].ToString(), "", null, null, null, null);
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }
                #endregion
                #region Information
                if (!abortRequested && errorCount == 0)
                    strMsgFilePath = "All Files converted." + "\n" + "\n";
                else
                    strMsgFilePath = "Some of the Files are converted.";

                strMsgFilePath += "\n" + "\n" + "Output Directory Location : " + outputPathTextBox.Text.Trim();
                #endregion
                #region Create LOG File
                try
                {
                    string strLogFilePath = "\\LogReports.txt" + outputPathTextBox.Text.Trim();
                    AppendLogLine(strLogFilePath);
                    if (abortRequested)
                    {
                        string[] strArr = { "Summary Part 1: " + "\n" };
                        AppendLogLine(strArr[0]);
                    }
                    else
                    {
                        string[] strArr = { "Summary Part 2: " + "\n" };
                        AppendLogLine(strArr[0]);
                    }
                }
                catch
                {
                }
                #endregion
                string strOutputDirectory = outputPathTextBox.Text;
                ResetUi();
                DialogResult drresult = TopMostMessageBox.Show(strMsgFilePath, messageCaption);

                if (showTrialNotice)
                {
                    if (blFullTrialSaving)
                        strMsgFilePath = "All Files converted." + "\n" + "\n";
                    else
                        strMsgFilePath = "Some of the Files are converted.";

                    DialogResult drresult1 = TopMostMessageBox.Show(strMsgFilePath, messageCaption);
                }

                string strLogFilePath1 = strInstallationPath + "\\" + "LogReports.txt";
                if (File.Exists(strLogFilePath1))
                {
                    Process.Start("explorer.exe", strLogFilePath1);
                }

                if (Directory.Exists(strOutputDirectory))
                {
                    Process.Start("explorer.exe", strOutputDirectory);
                }

                #region "Open Browse"
                try
                {
                    Process lProc = Process.Start(StripExtension(outputPathTextBox.Text.Trim()));
                }
                catch
                {
                }
                #endregion
            }
            catch (Exception exctracterr)
            {
                DialogResult dr = MessageBox.Show(exctracterr.Message);
            }
        }
        #endregion
    }
}
