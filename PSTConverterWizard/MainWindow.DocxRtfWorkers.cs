/*
 * Converts each source file listed in srcMboxFiles by driving a SautinSoft.UseOffice Word session
 * and handing every file to ReadFolderStructure, once in a DOCX-labelled method and once in an
 * RTF-labelled one. Both methods follow the same order. They create the office object and set its
 * Serial, call InitWord, then loop over the files building a target folder that mirrors the file's
 * path under strSourceDirectory inside the output path, then call CloseWord, log and report the
 * outcome. They share form state: abortRequested, errorCount, showTrialNotice, blFullTrialSaving,
 * strSourceDirectory, strInstallationPath and outputPathTextBox. The two per-file
 * ReadFolderStructure calls differ only in their second argument, 8 versus 20.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Bootstrap;

namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Runs the whole batch on the UI thread's caller and returns only after the summary
        /// dialogs are shown. Any exception that escapes, including those rethrown while creating
        /// the office object or starting Word, lands in the outer catch and is shown in a plain
        /// message box.
        /// </summary>
        private void ConvertToDocx()
        {
            try
            {
                try
                {
                    // The object is stored in the wordApplication field, so ReadFolderStructure
                    // and the later CloseWord call work on this same session; the Serial is taken
                    // from resource string 45441.
                    wordApplication = new SautinSoft.UseOffice();
                    SautinSoft.UseOffice u = wordApplication;
                    u.Serial = StringResources.GetString(45441);
                }
                catch (Exception)
                {
                    throw;
                }

                try
                {
                    // When InitWord returns 4, the method shows resource message 45464 and returns
                    // before any file is read, so no CloseWord call, logging or summary follows.
                    int nWordResult = wordApplication.InitWord();

                    if (nWordResult == 4)
                    {
                        string strWordError = StringResources.GetString(45464);
                        DialogResult result0 = TopMostMessageBox.Show(strWordError, messageCaption);
                        return;
                    }
                }
                catch
                {
                    throw;
                }

                // Each entry's relative path is later cut after this length plus one for the
                // separating backslash. For example, with a source of C:\In (length 5),
                // C:\In\a\b\x.mbox yields a\b\x.mbox.
                int nSourceLength = strSourceDirectory.Length;
                string strFolderName = string.Empty;
                int nPos, k;
                for (k = 0; k < srcMboxFiles.Count; k++)
                {
                    // The abort flag is checked only between files, so a file already handed to
                    // ReadFolderStructure finishes before the loop stops.
                    if (abortRequested == true)
                        break;

                    try
                    {
                        string strBaseName = string.Empty;
                        nPos = srcMboxFiles[k].ToString().LastIndexOf('\\');
                        if (nPos != -1)
                        {

                            strBaseName = srcMboxFiles[k].ToString().Substring(nPos + 1);
                            nPos = strBaseName.LastIndexOf('.');
                            if (nPos != -1)
                                strBaseName = strBaseName.Substring(0, nPos);
                        }


                        string strTargetFolder = string.Empty;
                        string strSourceLeaf = string.Empty;
                        // The target root is the output path plus the last segment of the source
                        // directory. For example, an output of D:\Out and a source of C:\In give
                        // D:\Out\In.
                        nPos = strSourceDirectory.LastIndexOf('\\');
                        if (nPos != -1)
                        {
                            strSourceLeaf = strSourceDirectory.Substring(nPos + 1);
                            strTargetFolder = strSourceLeaf;

                            try
                            {
                                strTargetFolder = outputPathTextBox.Text + '\\' + strTargetFolder;
                                // If the last five characters equal resource string 5275, Replace
                                // swaps that text for resource string 17425 wherever it occurs in
                                // the path, not only at the tail.
                                if (strTargetFolder.Length > 5)
                                {
                                    string strLast5Chars = strTargetFolder.Substring(strTargetFolder.Length - 5, 5);
                                    if (strLast5Chars == StringResources.GetString(5275))
                                    {
                                        strTargetFolder = strTargetFolder.Replace(StringResources.GetString(5275), StringResources.GetString(17425));
                                    }
                                }

                                // Failures while building or creating this root are swallowed, so
                                // the file still goes on to the subfolder walk and conversion.
                                if (!Directory.Exists(strTargetFolder))
                                    Directory.CreateDirectory(strTargetFolder);
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // A source directory with no backslash writes straight into the output
                            // path, and the subfolder walk further down is skipped for the same
                            // reason.
                            strTargetFolder = outputPathTextBox.Text;
                        }


                        string strShortMboxFileName = string.Empty;
                        bool blLogFileSelected = false;
                        bool blPSTFileSelected = false;
                        bool blOSTFileSelected = false;

                        try
                        {
                            // Each flag is set when a sibling file exists whose name is the
                            // entry's path plus resource 4210 and one of resources 5286, 5311 or
                            // 5336. Any flag that is set later forces the leaf name to become a
                            // folder of its own.
                            string strFilePath = srcMboxFiles[k] + StringResources.GetString(4210) + StringResources.GetString(5286);

                            if (File.Exists(strFilePath))
                                blLogFileSelected = true;

                            string strFilePath2 = srcMboxFiles[k] + StringResources.GetString(4210) + StringResources.GetString(5311);

                            if (File.Exists(strFilePath2))
                                blPSTFileSelected = true;

                            string strFilePath3 = srcMboxFiles[k] + StringResources.GetString(4210) + StringResources.GetString(5336);

                            if (File.Exists(strFilePath3))
                                blOSTFileSelected = true;
                        }
                        catch
                        {

                        }

                        try
                        {

                            // The resource 5275 to 17425 tail replacement is applied here as well.
                            // If the entry is shorter than the source prefix, Substring throws and
                            // the relative name becomes empty.
                            strShortMboxFileName = (srcMboxFiles[k].ToString()).Substring(nSourceLength + 1);

                            if (strShortMboxFileName.Length > 5)
                            {
                                string strLast5Chars = strShortMboxFileName.Substring(strShortMboxFileName.Length - 5, 5);
                                if (strLast5Chars == StringResources.GetString(5275))
                                {
                                    strShortMboxFileName = strShortMboxFileName.Replace(StringResources.GetString(5275), StringResources.GetString(17425));
                                }
                            }
                        }
                        catch
                        {
                            strShortMboxFileName = string.Empty;
                        }



                        // This re-test of the source directory only decides whether the walk runs;
                        // inside the loop nPos is reused for positions in the relative name.
                        nPos = strSourceDirectory.LastIndexOf('\\');
                        if (nPos != -1)
                        {

                            while (nPos != -1)
                            {
                                // Each pass peels one leading directory segment off the relative
                                // name and appends it to strTargetFolder, creating it if missing.
                                // For a\b\x.mbox the target gains \a, then \b, and x.mbox is left.
                                nPos = strShortMboxFileName.IndexOf('\\');
                                if (nPos != -1)
                                {
                                    strFolderName = strShortMboxFileName.Substring(0, nPos);
                                    if (Directory.Exists(strTargetFolder + '\\' + strFolderName))
                                    {
                                        strTargetFolder = strTargetFolder + '\\' + strFolderName;
                                    }
                                    else
                                    {
                                        strTargetFolder = strTargetFolder + '\\' + strFolderName;
                                        DirectoryInfo di = Directory.CreateDirectory(strTargetFolder);
                                    }

                                    strShortMboxFileName = strShortMboxFileName.Remove(0, nPos + 1);
                                }
                                else
                                {
                                    // With no backslash left, the remaining file name becomes a
                                    // final folder when, in lower case, it ends with any of the
                                    // twelve resource suffixes or any of the three sibling-file
                                    // flags is set. Otherwise the target stays at the last
                                    // directory segment; either way the loop ends here.
                                    if (strShortMboxFileName.ToLower().EndsWith(StringResources.GetString(21496)) || strShortMboxFileName.ToLower().EndsWith(StringResources.GetString(21513)) || strShortMboxFileName.ToLower().EndsWith(StringResources.GetString(21532)) || strShortMboxFileName.ToLower().EndsWith(StringResources.GetString(21571)) || strShortMboxFileName.ToLower().EndsWith(StringResources.GetString(21612)) || strShortMboxFileName.ToLower().EndsWith(StringResources.GetString(21631)) || strShortMboxFileName.ToLower().EndsWith(StringResources.GetString(21650)) || strShortMboxFileName.ToLower().EndsWith(StringResources.GetString(21667)) || strShortMboxFileName.ToLower().EndsWith(StringResources.GetString(21688)) || strShortMboxFileName.ToLower().EndsWith(StringResources.GetString(21709)) || strShortMboxFileName.ToLower().EndsWith(StringResources.GetString(21726)) || (strShortMboxFileName.ToLower().EndsWith(StringResources.GetString(21737)) || blLogFileSelected || blPSTFileSelected || blOSTFileSelected))
                                    {
                                        strFolderName = strShortMboxFileName;

                                        if (!Directory.Exists(strTargetFolder + '\\' + strFolderName))
                                        {
                                            strTargetFolder = strTargetFolder + '\\' + strFolderName;
                                            DirectoryInfo di = Directory.CreateDirectory(strTargetFolder);
                                        }
                                        else
                                            strTargetFolder = strTargetFolder + '\\' + strFolderName;
                                    }

                                    break;
                                }
                            }//while ( nPos != -1 )

                        }

                        // The file's index, the mode value 8, the computed target folder and the
                        // full source path go to ReadFolderStructure, which does the per-file work
                        // in the shared Word session.
                        ReadFolderStructure(k, 8, null, null, null, strTargetFolder, srcMboxFiles[k].ToString(), string.Empty, null, null, null, null);

                        continue;

                    }
                    catch (Exception ex)
                    {
                        // A failure on one file is counted and its message logged, and the loop
                        // moves on to the next file.
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }//for ( int k = 0; k < srcMboxFiles.Count; k++ )


                try
                {
                    // Errors from closing Word are ignored so the summary is still shown.
                    wordApplication.CloseWord();
                }
                catch
                {
                }

                string strMsg = string.Empty;

                // An abort or a nonzero errorCount selects resource message 21748; otherwise 21787
                // is used. The output path is appended after resource 21856.
                if (abortRequested == true || errorCount > 0)
                    strMsg = StringResources.GetString(21748);
                else
                    strMsg = StringResources.GetString(21787);

                strMsg = strMsg + StringResources.GetString(21856) + outputPathTextBox.Text.Trim();

                try
                {
                    // The log gets the output path and then an abort line (21962) or a finished
                    // line (22017), and any logging failure is ignored.
                    string strLogLine = StringResources.GetString(21923) + outputPathTextBox.Text.Trim();
                    AppendLogLine(strLogLine);

                    if (abortRequested == true)
                    {
                        AppendLogLine(StringResources.GetString(21962));
                    }
                    else
                    {
                        AppendLogLine(StringResources.GetString(22017));
                    }
                }
                catch
                {

                }

                // The output path is copied before ResetUi runs; the later folder check uses this
                // copy, while the final launch reads the text box again.
                string strDestinationFolder = outputPathTextBox.Text;
                ResetUi();
                DialogResult result1 = TopMostMessageBox.Show(strMsg, messageCaption);

                // A second dialog appears only when showTrialNotice is set, and blFullTrialSaving
                // picks resource 22102 or 22334.
                if (showTrialNotice == true)
                {

                    if (blFullTrialSaving == true)
                        strMsg = StringResources.GetString(22102);
                    else
                        strMsg = StringResources.GetString(22334);

                    result1 = TopMostMessageBox.Show(strMsg, messageCaption);
                }

                // The read-me path is the installation path plus resource 1406. When it exists, it
                // is opened with the program named by resource 22612; this call is outside any
                // inner try, so a launch failure goes to the outer catch.
                string strReadMeFile = strInstallationPath + StringResources.GetString(1406);
                if (File.Exists(strReadMeFile) == true)
                    System.Diagnostics.Process.Start(StringResources.GetString(22612), strReadMeFile);

                // The same program is launched on the destination folder only when that folder
                // exists.
                if (Directory.Exists(strDestinationFolder) == true)
                {
                    System.Diagnostics.Process proc = System.Diagnostics.Process.Start(StringResources.GetString(22612), strDestinationFolder);
                }

                try
                {
                    // The shell is asked to open ParentFolderPath of the trimmed output path, and
                    // any failure here is ignored.
                    System.Diagnostics.Process p = System.Diagnostics.Process.Start(ParentFolderPath(outputPathTextBox.Text.Trim()));
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                // Uses plain MessageBox, not TopMostMessageBox, so this error dialog is not forced
                // on top.
                DialogResult dr1 = MessageBox.Show(ex.Message);
            }

            return;

        }//private void ConvertToDocx()

        /// <summary>
        /// Follows the same steps as ConvertToDocx, with the same InitWord check, abort handling,
        /// error counting, logging and closing dialogs. It differs only in passing 20 to
        /// ReadFolderStructure and in a shorter subfolder walk.
        /// </summary>
        private void ConvertToRtf()
        {
            try
            {
                try
                {
                    wordApplication = new SautinSoft.UseOffice();
                    SautinSoft.UseOffice office = wordApplication;
                    office.Serial = StringResources.GetString(45441);
                }
                catch (Exception)
                {
                    throw;
                }

                try
                {
                    int nWordResult = wordApplication.InitWord();

                    // As in ConvertToDocx, a result of 4 shows resource 45464 and returns with
                    // nothing processed.
                    if (nWordResult == 4)
                    {
                        string strWordError = StringResources.GetString(45464);
                        DialogResult resultWord = TopMostMessageBox.Show(strWordError, messageCaption);
                        return;
                    }
                }
                catch
                {
                    throw;
                }

                int nSourceLength = strSourceDirectory.Length;
                string strSubFolder = string.Empty;
                int nIndex, nFile;
                for (nFile = 0; nFile < srcMboxFiles.Count; nFile++)
                {
                    if (abortRequested == true)
                        break;

                    try
                    {
                        string strBaseName = string.Empty;
                        nIndex = srcMboxFiles[nFile].ToString().LastIndexOf('\\');
                        if (nIndex != -1)
                        {
                            strBaseName = srcMboxFiles[nFile].ToString().Substring(nIndex + 1);
                            nIndex = strBaseName.LastIndexOf('.');
                            if (nIndex != -1)
                                strBaseName = strBaseName.Substring(0, nIndex);
                        }

                        string strTargetFolder = string.Empty;
                        string strSourceLeaf = string.Empty;
                        nIndex = strSourceDirectory.LastIndexOf('\\');
                        if (nIndex != -1)
                        {
                            strSourceLeaf = strSourceDirectory.Substring(nIndex + 1);
                            strTargetFolder = strSourceLeaf;

                            try
                            {
                                strTargetFolder = outputPathTextBox.Text + '\\' + strTargetFolder;
                                if (strTargetFolder.Length > 5)
                                {
                                    string strTail = strTargetFolder.Substring(strTargetFolder.Length - 5, 5);
                                    if (strTail == StringResources.GetString(5275))
                                    {
                                        strTargetFolder = strTargetFolder.Replace(StringResources.GetString(5275), StringResources.GetString(17425));
                                    }
                                }

                                if (!Directory.Exists(strTargetFolder))
                                    Directory.CreateDirectory(strTargetFolder);
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            strTargetFolder = outputPathTextBox.Text;
                        }

                        string strRelativeName = string.Empty;
                        bool blHasLog = false;
                        bool blHasPst = false;
                        bool blHasOst = false;

                        try
                        {
                            string strMarker1 = srcMboxFiles[nFile] + StringResources.GetString(4210) + StringResources.GetString(5286);

                            if (File.Exists(strMarker1))
                                blHasLog = true;

                            string strMarker2 = srcMboxFiles[nFile] + StringResources.GetString(4210) + StringResources.GetString(5311);

                            if (File.Exists(strMarker2))
                                blHasPst = true;

                            string strMarker3 = srcMboxFiles[nFile] + StringResources.GetString(4210) + StringResources.GetString(5336);

                            if (File.Exists(strMarker3))
                                blHasOst = true;
                        }
                        catch
                        {
                        }

                        try
                        {
                            strRelativeName = (srcMboxFiles[nFile].ToString()).Substring(nSourceLength + 1);

                            if (strRelativeName.Length > 5)
                            {
                                string strTail = strRelativeName.Substring(strRelativeName.Length - 5, 5);
                                if (strTail == StringResources.GetString(5275))
                                {
                                    strRelativeName = strRelativeName.Replace(StringResources.GetString(5275), StringResources.GetString(17425));
                                }
                            }
                        }
                        catch
                        {
                            strRelativeName = string.Empty;
                        }

                        // Unlike the DOCX walk, each segment is appended first and then created
                        // when missing, which leaves the same final target folder.
                        nIndex = strSourceDirectory.LastIndexOf('\\');
                        if (nIndex != -1)
                        {
                            while (nIndex != -1)
                            {
                                nIndex = strRelativeName.IndexOf('\\');
                                if (nIndex != -1)
                                {
                                    strSubFolder = strRelativeName.Substring(0, nIndex);
                                    strTargetFolder = strTargetFolder + '\\' + strSubFolder;
                                    if (!Directory.Exists(strTargetFolder))
                                    {
                                        DirectoryInfo diSub = Directory.CreateDirectory(strTargetFolder);
                                    }

                                    strRelativeName = strRelativeName.Remove(0, nIndex + 1);
                                }
                                else
                                {
                                    string strLower = strRelativeName.ToLower();
                                    // The lower-cased leaf name is computed once here. The test is
                                    // the same twelve suffixes plus the three sibling-file flags,
                                    // and a match appends the name as a last folder.
                                    if (strLower.EndsWith(StringResources.GetString(21496)) || strLower.EndsWith(StringResources.GetString(21513)) || strLower.EndsWith(StringResources.GetString(21532)) || strLower.EndsWith(StringResources.GetString(21571)) || strLower.EndsWith(StringResources.GetString(21612)) || strLower.EndsWith(StringResources.GetString(21631)) || strLower.EndsWith(StringResources.GetString(21650)) || strLower.EndsWith(StringResources.GetString(21667)) || strLower.EndsWith(StringResources.GetString(21688)) || strLower.EndsWith(StringResources.GetString(21709)) || strLower.EndsWith(StringResources.GetString(21726)) || strLower.EndsWith(StringResources.GetString(21737)) || blHasLog || blHasPst || blHasOst)
                                    {
                                        strSubFolder = strRelativeName;
                                        strTargetFolder = strTargetFolder + '\\' + strSubFolder;

                                        if (!Directory.Exists(strTargetFolder))
                                        {
                                            DirectoryInfo diLeaf = Directory.CreateDirectory(strTargetFolder);
                                        }
                                    }

                                    break;
                                }
                            }
                        }

                        // Mode value 20 is the only per-file difference from ConvertToDocx, which
                        // passes 8.
                        ReadFolderStructure(nFile, 20, null, null, null, strTargetFolder, srcMboxFiles[nFile].ToString(), string.Empty, null, null, null, null);
                    }
                    catch (Exception ex)
                    {
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }

                try
                {
                    wordApplication.CloseWord();
                }
                catch
                {
                }

                // The same abort or error rule picks between resource messages 21748 and 21787.
                string strResult = abortRequested == true || errorCount > 0 ? StringResources.GetString(21748) : StringResources.GetString(21787);

                strResult = strResult + StringResources.GetString(21856) + outputPathTextBox.Text.Trim();

                try
                {
                    AppendLogLine(StringResources.GetString(21923) + outputPathTextBox.Text.Trim());

                    if (abortRequested == true)
                        AppendLogLine(StringResources.GetString(21962));
                    else
                        AppendLogLine(StringResources.GetString(22017));
                }
                catch
                {
                }

                string strOutputFolder = outputPathTextBox.Text;
                ResetUi();
                DialogResult resultDone = TopMostMessageBox.Show(strResult, messageCaption);

                if (showTrialNotice == true)
                {
                    strResult = blFullTrialSaving == true ? StringResources.GetString(22102) : StringResources.GetString(22334);
                    resultDone = TopMostMessageBox.Show(strResult, messageCaption);
                }

                string strReadMe = strInstallationPath + StringResources.GetString(1406);
                if (File.Exists(strReadMe) == true)
                    System.Diagnostics.Process.Start(StringResources.GetString(22612), strReadMe);

                if (Directory.Exists(strOutputFolder) == true)
                {
                    System.Diagnostics.Process procFolder = System.Diagnostics.Process.Start(StringResources.GetString(22612), strOutputFolder);
                }

                try
                {
                    System.Diagnostics.Process procOutput = System.Diagnostics.Process.Start(ParentFolderPath(outputPathTextBox.Text.Trim()));
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                // Catches anything thrown outside the per-file loop, including the rethrows from
                // creating the office object and from InitWord.
                DialogResult drError = MessageBox.Show(ex.Message);
            }
        }//private void ConvertToRtf()

    }
}
