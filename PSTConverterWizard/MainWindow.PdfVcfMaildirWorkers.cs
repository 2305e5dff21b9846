/*
 * Walks every path in srcMboxFiles and rebuilds, under the chosen output folder, a directory tree
 * that mirrors each file's position below strSourceDirectory, then hands each file and its target
 * folder to ReadFolderStructure. The three methods share one body and differ only in the mode
 * number they pass: 16, 17 or 18. Shared form state steers them: abortRequested stops the loop
 * before the next file, errorCount collects per-file failures, and outputPathTextBox,
 * strInstallationPath, showTrialNotice and blFullTrialSaving shape the finish. After the loop each
 * method logs, calls ResetUi, shows a summary and optional trial notice, and starts external
 * programs on the launcher and output folders.
 */
#region using directives

using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Collections.Generic;

using Aspose.Email;

using System.Text;
using NReco.PdfGenerator;

using Bootstrap;

#endregion

namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Runs the mirror-and-convert loop with mode 16, then the finishing steps. An exception
        /// outside the per-file catch shows its message and skips whatever finishing steps remain.
        /// </summary>
        private void ExportToPdfWithAttachments()
        {
            try{

                // This is the length of the source root, so Substring(iPath + 1) below drops both
                // the root and the backslash after it. With root C:\in (5 characters) and file
                // C:\in\a\b\x, the relative part is a\b\x.
                int iPath = strSourceDirectory.Length;                
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        // Abort is checked only between files, so a file already handed to
                        // ReadFolderStructure runs to its end before the loop stops.
                        if (abortRequested)
                            break;

                        string strDestDir = string.Empty;
                        string strSourceDirectoryOnly = string.Empty;
                        // The base destination is the output folder plus the last segment of the
                        // source root. For example, root C:\in\Mail with output D:\out gives
                        // D:\out\Mail. A root with no backslash at all uses the output folder
                        // itself, through the else branch.
                        int iSlash = strSourceDirectory.LastIndexOf('\\');
                        if (iSlash != -1)
                        {
                            strSourceDirectoryOnly = strSourceDirectory.Substring(iSlash + 1);
                            strDestDir = strSourceDirectoryOnly;
                            try
                            {
                                strDestDir = outputPathTextBox.Text + '\\' + strDestDir;
                                
                                // Only strings longer than five characters are checked. When the
                                // last five equal resource 5275, Replace strips every occurrence
                                // of that text anywhere in the path, not just the trailing one.
                                if (strDestDir.Length > 5)
                                {
                                    string Last5 = strDestDir.Substring((strDestDir.Length - 5), 5);
                                    if (Last5 == StringResources.GetString(5275))
                                        strDestDir = strDestDir.Replace(StringResources.GetString(5275), "");
                                }
                                
                                // A failure while composing or creating this folder is swallowed
                                // by the empty catch. strDestDir keeps whatever path was composed,
                                // so later steps may receive a folder that does not exist.
                                if (!Directory.Exists(strDestDir))
                                {
                                    Directory.CreateDirectory(strDestDir);
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            strDestDir = outputPathTextBox.Text;                            
                        }                          

                        string sTopLevel = string.Empty;

                        //try to see if we have database files
                        bool befindx = false;
                        bool bedb = false;
                        bool beids = false;

                        try
                        {
                            // Each probe path is the source path with resource 4210 and one
                            // further resource appended. If any of the three flags is true, the
                            // final path segment is later forced to become a folder.
                            string strChkHSTDatabaseFile = (srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5286));
                            if (File.Exists(strChkHSTDatabaseFile))
                                befindx = true;

                            string strChkDatabaseFile = (srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5311));
                            if (File.Exists(strChkDatabaseFile))
                                bedb = true;

                            string strChkidxDatabaseFile = (srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5336));
                            if (File.Exists(strChkidxDatabaseFile))
                                beids = true;
                        }
                        catch { }
                        
                        try
                        {
                            // If the source path is not longer than iPath, Substring throws and
                            // sTopLevel is left empty. The walk below then finds no backslash and
                            // goes straight to the final-segment check.
                            sTopLevel = srcMboxFiles[i].ToString().Substring(iPath + 1);
                            // This applies the same five-character suffix trim as the base
                            // destination, here to the relative path.
                            if (sTopLevel.Length > 5)
                            {
                                string Last5 = sTopLevel.Substring((sTopLevel.Length - 5), 5);
                                if (Last5 == StringResources.GetString(5275))
                                    sTopLevel = sTopLevel.Replace(StringResources.GetString(5275), "");
                            }
                        }
                        catch
                        {
                            sTopLevel = string.Empty;
                        }

                        // iSlash is re-read from strSourceDirectory only to decide whether to
                        // enter the walk. Inside the loop it is reassigned from sTopLevel, so the
                        // loop keeps going while backslashes remain and always leaves through the
                        // break.
                        iSlash = strSourceDirectory.LastIndexOf('\\');
                        if (iSlash != -1)
                        {
                            while (iSlash != -1)
                            {
                                // Each pass peels the leading segment off sTopLevel and descends
                                // into it. For a\b\x the passes give base\a, then base\a\b,
                                // leaving x for the final check.
                                iSlash = sTopLevel.IndexOf('\\');
                                if (iSlash != -1)
                                {
                                    string tmpLevelStore = sTopLevel.Substring(0, iSlash);
                                    // Both branches extend strDestDir the same way; only a missing
                                    // folder is created.
                                    if (!Directory.Exists(strDestDir + '\\' + tmpLevelStore))
                                    {
                                        strDestDir = strDestDir + '\\' + tmpLevelStore;
                                        Directory.CreateDirectory(strDestDir);
                                    }
                                    else
                                        strDestDir = strDestDir + '\\' + tmpLevelStore;

                                    sTopLevel = sTopLevel.Remove(0, iSlash + 1);
                                }
                                else
                                {
                                    // The negations collapse, by De Morgan, to an OR. The last
                                    // segment becomes a folder when its lowercased name ends with
                                    // any of the twelve resource suffixes, or when any sidecar
                                    // flag is set. Otherwise strDestDir stays at the deepest
                                    // folder the walk reached. The name is lowercased before
                                    // comparison, while the suffixes are used as returned.
                                    if (!((!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21496))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21513))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21532))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21571))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21612))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21631))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21650))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21667))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21688))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21709))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21726))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21737))))
                                            && (!(befindx))
                                                && (!(bedb)) && (!(beids))))
                                    {
                                        string tmpLevelStore = sTopLevel;
                                        if (!Directory.Exists(strDestDir + '\\' + tmpLevelStore))
                                        {
                                            strDestDir = strDestDir + '\\' + tmpLevelStore;
                                            Directory.CreateDirectory(strDestDir);
                                        }
                                        else
                                            strDestDir = strDestDir + '\\' + tmpLevelStore;
                                    }
                                    // This break is the loop's only exit, taken whether or not the
                                    // last segment was turned into a folder.
                                    break;
                                }
                            }
                        }
                       
                        // The integer 16 is the only argument that differs from the two sibling
                        // calls, which pass 17 and 18. Besides the index, the computed folder and
                        // the source path, the call passes an empty string and nulls.
                        ReadFolderStructure(
                            i,
                            16,
                            null, null, null, strDestDir,
                            srcMboxFiles[i].ToString(),
                            "",
                            null,
                            null,
                            null,
                            null
                            );
                    }
                    catch (Exception ex)
                    {
                        // A failure on one file is counted and logged, and the loop moves on to
                        // the next file. errorCount is only incremented here, never reset, so a
                        // nonzero value held on entry also produces the failure summary.
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }//End for              
                
                string sTemp;
                // Message 21748 is chosen when an abort was requested or any error was counted,
                // and 21787 otherwise. The trimmed output path is appended after the text from
                // resource 21856.
                if (abortRequested || errorCount > 0)
                    sTemp = StringResources.GetString(21748);
                else
                    sTemp = StringResources.GetString(21787);
                
                sTemp = sTemp + StringResources.GetString(21856) + outputPathTextBox.Text.Trim();

                try
                {
                    // The log gets the output path line first, then an abort line or a completion
                    // line. Any exception while logging is ignored.
                    string strTempPath = StringResources.GetString(21923) + outputPathTextBox.Text.Trim();

                    AppendLogLine(strTempPath);
                    if (abortRequested)
                        AppendLogLine(StringResources.GetString(21962));
                    else
                        AppendLogLine(StringResources.GetString(22017));
                }
                catch { }

                // The output path is copied into strOutputDir before ResetUi runs, and the summary
                // box is shown only after the reset.
                string strOutputDir = outputPathTextBox.Text;
                ResetUi();
                TopMostMessageBox.Show(sTemp, messageCaption);

                // The trial notice picks between two messages by blFullTrialSaving. The dialog
                // result is stored but never read.
                if (showTrialNotice)
                {
                    if (blFullTrialSaving)
                        sTemp = StringResources.GetString(22102);
                    else
                        sTemp = StringResources.GetString(22334);

                    DialogResult somethingConverted = TopMostMessageBox.Show(sTemp, messageCaption);
                }

                // If a file exists at the installation path plus resource 1406, the program named
                // by resource 22612 is started with that path as its argument. The same program is
                // then started on the output folder, but only if that folder exists.
                string strLauncherPath = strInstallationPath + StringResources.GetString(1406);
                if (File.Exists(strLauncherPath))
                {
                    Process.Start(StringResources.GetString(22612), strLauncherPath);
                }

                if (Directory.Exists(strOutputDir))
                    Process.Start(StringResources.GetString(22612), strOutputDir);

                try
                {
                    // The ParentFolderPath result is started directly, and any exception is
                    // ignored. Unlike the earlier starts, this reads the text box again after
                    // ResetUi.
                    Process.Start(ParentFolderPath(outputPathTextBox.Text.Trim()));
                }
                catch { }
                
            }
            catch (Exception exa)
            {
                // Reached only by exceptions that escape the per-file catch, such as a failing
                // Process.Start above. The box is shown without messageCaption.
                MessageBox.Show(exa.Message);
            }
        }

        /// <summary>
        /// Has the same body as ExportToPdfWithAttachments except that ReadFolderStructure receives
        /// mode 17. Path mapping, suffix trimming and the final-segment rule behave identically.
        /// </summary>
        private void ExportContactsToVcf()
        {
            try{

                // A root of 8 characters means the relative part of each source path starts at
                // index 9.
                int iPath = strSourceDirectory.Length;                
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        // Checked once at the top of each iteration, so a later abort takes effect
                        // only when the next file would start.
                        if (abortRequested)
                            break;

                        string strDestDir = string.Empty;
                        string strSourceDirectoryOnly = string.Empty;
                        // For example, root E:\data\Contacts with output F:\res gives base folder
                        // F:\res\Contacts, created if missing, with creation errors swallowed.
                        int iSlash = strSourceDirectory.LastIndexOf('\\');
                        if (iSlash != -1)
                        {
                            strSourceDirectoryOnly = strSourceDirectory.Substring(iSlash + 1);
                            strDestDir = strSourceDirectoryOnly;
                            try
                            {
                                strDestDir = outputPathTextBox.Text + '\\' + strDestDir;
                                
                                if (strDestDir.Length > 5)
                                {
                                    string Last5 = strDestDir.Substring((strDestDir.Length - 5), 5);
                                    if (Last5 == StringResources.GetString(5275))
                                        strDestDir = strDestDir.Replace(StringResources.GetString(5275), "");
                                }
                                
                                if (!Directory.Exists(strDestDir))
                                {
                                    Directory.CreateDirectory(strDestDir);
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            strDestDir = outputPathTextBox.Text;                            
                        }                          

                        string sTopLevel = string.Empty;

                        //try to see if we have database files
                        bool befindx = false;
                        bool bedb = false;
                        bool beids = false;

                        try
                        {
                            // These three File.Exists probes never change the subfolder walk
                            // itself, only whether the final segment gets its own folder.
                            string strChkHSTDatabaseFile = (srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5286));
                            if (File.Exists(strChkHSTDatabaseFile))
                                befindx = true;

                            string strChkDatabaseFile = (srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5311));
                            if (File.Exists(strChkDatabaseFile))
                                bedb = true;

                            string strChkidxDatabaseFile = (srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5336));
                            if (File.Exists(strChkidxDatabaseFile))
                                beids = true;
                        }
                        catch { }
                        
                        try
                        {
                            // A relative path such as x, with no backslash, skips the peeling
                            // branch and reaches the final-segment decision on the first pass.
                            sTopLevel = srcMboxFiles[i].ToString().Substring(iPath + 1);
                            if (sTopLevel.Length > 5)
                            {
                                string Last5 = sTopLevel.Substring((sTopLevel.Length - 5), 5);
                                if (Last5 == StringResources.GetString(5275))
                                    sTopLevel = sTopLevel.Replace(StringResources.GetString(5275), "");
                            }
                        }
                        catch
                        {
                            sTopLevel = string.Empty;
                        }

                        iSlash = strSourceDirectory.LastIndexOf('\\');
                        if (iSlash != -1)
                        {
                            while (iSlash != -1)
                            {
                                // For p\q, the first pass builds base\p and leaves q. The second
                                // pass finds no backslash and ends in the else branch.
                                iSlash = sTopLevel.IndexOf('\\');
                                if (iSlash != -1)
                                {
                                    string tmpLevelStore = sTopLevel.Substring(0, iSlash);
                                    if (!Directory.Exists(strDestDir + '\\' + tmpLevelStore))
                                    {
                                        strDestDir = strDestDir + '\\' + tmpLevelStore;
                                        Directory.CreateDirectory(strDestDir);
                                    }
                                    else
                                        strDestDir = strDestDir + '\\' + tmpLevelStore;

                                    sTopLevel = sTopLevel.Remove(0, iSlash + 1);
                                }
                                else
                                {
                                    // True when q ends with one of the twelve suffixes or any
                                    // sidecar flag is set; base\p\q is then created or reused.
                                    // Otherwise output stays in base\p.
                                    if (!((!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21496))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21513))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21532))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21571))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21612))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21631))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21650))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21667))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21688))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21709))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21726))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21737))))
                                            && (!(befindx))
                                                && (!(bedb)) && (!(beids))))
                                    {
                                        string tmpLevelStore = sTopLevel;
                                        if (!Directory.Exists(strDestDir + '\\' + tmpLevelStore))
                                        {
                                            strDestDir = strDestDir + '\\' + tmpLevelStore;
                                            Directory.CreateDirectory(strDestDir);
                                        }
                                        else
                                            strDestDir = strDestDir + '\\' + tmpLevelStore;
                                    }
                                    break;
                                }
                            }
                        }
                       
                        // The arguments match the sibling calls except for mode 17.
                        ReadFolderStructure(
                            i,
                            17,
                            null, null, null, strDestDir,
                            srcMboxFiles[i].ToString(),
                            "",
                            null,
                            null,
                            null,
                            null
                            );
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from path building or from ReadFolderStructure land here, so
                        // one bad file does not stop the remaining ones.
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }//End for                

                string sTemp;
                // An abort with no counted errors still selects message 21748, the same as a run
                // with errors.
                if (abortRequested || errorCount > 0)
                    sTemp = StringResources.GetString(21748);
                else
                    sTemp = StringResources.GetString(21787);

                sTemp = sTemp + StringResources.GetString(21856) + outputPathTextBox.Text.Trim();

                try
                {
                    string strTempPath = StringResources.GetString(21923) + outputPathTextBox.Text.Trim();

                    AppendLogLine(strTempPath);
                    if (abortRequested)
                        AppendLogLine(StringResources.GetString(21962));
                    else
                        AppendLogLine(StringResources.GetString(22017));
                }
                catch { }

                // strOutputDir is captured before ResetUi, and that captured value drives the
                // Directory.Exists check and the folder start below.
                string strOutputDir = outputPathTextBox.Text;
                ResetUi();
                TopMostMessageBox.Show(sTemp, messageCaption);

                if (showTrialNotice)
                {
                    if (blFullTrialSaving)
                        sTemp = StringResources.GetString(22102);
                    else
                        sTemp = StringResources.GetString(22334);

                    DialogResult somethingConverted = TopMostMessageBox.Show(sTemp, messageCaption);
                }

                // The starts here and on the output folder sit outside any inner try. A failure in
                // either jumps to the outer catch and skips the ParentFolderPath start.
                string strLauncherPath = strInstallationPath + StringResources.GetString(1406);
                if (File.Exists(strLauncherPath))
                {
                    Process.Start(StringResources.GetString(22612), strLauncherPath);
                }
                
                if (Directory.Exists(strOutputDir))
                    Process.Start(StringResources.GetString(22612), strOutputDir);

                try
                {
                    // Any exception from ParentFolderPath or from starting its result is ignored.
                    Process.Start(ParentFolderPath(outputPathTextBox.Text.Trim()));
                }
                catch { }

            }
            catch (Exception exa)
            {
                // Shows only the exception text; the summary and notice boxes above may already
                // have been shown by then.
                MessageBox.Show(exa.Message);
            }
        }

        /// <summary>
        /// This is the mode 18 counterpart of the two methods above, with the same folder
        /// mirroring, error counting and finishing steps.
        /// </summary>
        private void ExportToMaildir()
        {
            try{

                // iPath is fixed for the whole run, so every entry in srcMboxFiles is assumed to
                // lie under strSourceDirectory.
                int iPath = strSourceDirectory.Length;                
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        // An abort ends the loop without counting an error; the summary then
                        // reflects only the abort and earlier failures.
                        if (abortRequested)
                            break;

                        string strDestDir = string.Empty;
                        string strSourceDirectoryOnly = string.Empty;
                        int iSlash = strSourceDirectory.LastIndexOf('\\');
                        if (iSlash != -1)
                        {
                            strSourceDirectoryOnly = strSourceDirectory.Substring(iSlash + 1);
                            strDestDir = strSourceDirectoryOnly;
                            try
                            {
                                // The text box value is used untrimmed here, while the summary,
                                // the log and ParentFolderPath use the trimmed value.
                                strDestDir = outputPathTextBox.Text + '\\' + strDestDir;
                                
                                if (strDestDir.Length > 5)
                                {
                                    string Last5 = strDestDir.Substring((strDestDir.Length - 5), 5);
                                    if (Last5 == StringResources.GetString(5275))
                                        strDestDir = strDestDir.Replace(StringResources.GetString(5275), "");
                                }
                                
                                if (!Directory.Exists(strDestDir))
                                {
                                    Directory.CreateDirectory(strDestDir);
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            strDestDir = outputPathTextBox.Text;                            
                        }                          

                        string sTopLevel = string.Empty;

                        //try to see if we have database files
                        bool befindx = false;
                        bool bedb = false;
                        bool beids = false;

                        try
                        {
                            // Any exception while probing leaves the remaining flags false; the
                            // catch does not stop processing of the file.
                            string strChkHSTDatabaseFile = (srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5286));
                            if (File.Exists(strChkHSTDatabaseFile))
                                befindx = true;

                            string strChkDatabaseFile = (srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5311));
                            if (File.Exists(strChkDatabaseFile))
                                bedb = true;

                            string strChkidxDatabaseFile = (srcMboxFiles[i] + StringResources.GetString(4210) + StringResources.GetString(5336));
                            if (File.Exists(strChkidxDatabaseFile))
                                beids = true;
                        }
                        catch { }
                        
                        try
                        {
                            // The trimmed relative path drives both the nested folders and the
                            // final-segment decision below.
                            sTopLevel = srcMboxFiles[i].ToString().Substring(iPath + 1);
                            if (sTopLevel.Length > 5)
                            {
                                string Last5 = sTopLevel.Substring((sTopLevel.Length - 5), 5);
                                if (Last5 == StringResources.GetString(5275))
                                    sTopLevel = sTopLevel.Replace(StringResources.GetString(5275), "");
                            }
                        }
                        catch
                        {
                            sTopLevel = string.Empty;
                        }

                        iSlash = strSourceDirectory.LastIndexOf('\\');
                        if (iSlash != -1)
                        {
                            while (iSlash != -1)
                            {
                                // Directory.CreateDirectory also creates any missing parents, and
                                // the Exists check keeps an existing folder as it is.
                                iSlash = sTopLevel.IndexOf('\\');
                                if (iSlash != -1)
                                {
                                    string tmpLevelStore = sTopLevel.Substring(0, iSlash);
                                    if (!Directory.Exists(strDestDir + '\\' + tmpLevelStore))
                                    {
                                        strDestDir = strDestDir + '\\' + tmpLevelStore;
                                        Directory.CreateDirectory(strDestDir);
                                    }
                                    else
                                        strDestDir = strDestDir + '\\' + tmpLevelStore;

                                    sTopLevel = sTopLevel.Remove(0, iSlash + 1);
                                }
                                else
                                {
                                    // Any one match among the twelve suffixes or three flags is
                                    // enough; only when none match does the last segment stay out
                                    // of the folder path.
                                    if (!((!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21496))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21513))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21532))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21571))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21612))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21631))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21650))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21667))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21688))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21709))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21726))))
                                        && (!(sTopLevel.ToLower().EndsWith(StringResources.GetString(21737))))
                                            && (!(befindx))
                                                && (!(bedb)) && (!(beids))))
                                    {
                                        string tmpLevelStore = sTopLevel;
                                        if (!Directory.Exists(strDestDir + '\\' + tmpLevelStore))
                                        {
                                            strDestDir = strDestDir + '\\' + tmpLevelStore;
                                            Directory.CreateDirectory(strDestDir);
                                        }
                                        else
                                            strDestDir = strDestDir + '\\' + tmpLevelStore;
                                    }
                                    break;
                                }
                            }
                        }
                       
                        // The index i and the source path from srcMboxFiles are passed alongside
                        // the folder just computed, with mode 18.
                        ReadFolderStructure(
                            i,
                            18,
                            null, null, null, strDestDir,
                            srcMboxFiles[i].ToString(),
                            "",
                            null,
                            null,
                            null,
                            null
                            );
                    }
                    catch (Exception ex)
                    {
                        // errorCount grows by one per failed file. Any value above zero switches
                        // the summary to message 21748 after the loop.
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }//End for                

                string sTemp;
                // The summary text is built before logging and before ResetUi, but it is shown
                // only after the reset.
                if (abortRequested || errorCount > 0)
                    sTemp = StringResources.GetString(21748);
                else
                    sTemp = StringResources.GetString(21787);

                sTemp = sTemp + StringResources.GetString(21856) + outputPathTextBox.Text.Trim();

                try
                {
                    string strTempPath = StringResources.GetString(21923) + outputPathTextBox.Text.Trim();

                    AppendLogLine(strTempPath);
                    if (abortRequested)
                        AppendLogLine(StringResources.GetString(21962));
                    else
                        AppendLogLine(StringResources.GetString(22017));
                }
                catch { }

                // The output path captured here is the one checked with Directory.Exists before
                // the folder start.
                string strOutputDir = outputPathTextBox.Text;
                ResetUi();
                TopMostMessageBox.Show(sTemp, messageCaption);

                if (showTrialNotice)
                {
                    if (blFullTrialSaving)
                        sTemp = StringResources.GetString(22102);
                    else
                        sTemp = StringResources.GetString(22334);

                    DialogResult somethingConverted = TopMostMessageBox.Show(sTemp, messageCaption);
                }

                // The launcher start depends only on that file existing, not on whether any file
                // was converted or the run was aborted.
                string strLauncherPath = strInstallationPath + StringResources.GetString(1406);
                if (File.Exists(strLauncherPath))
                {
                    Process.Start(StringResources.GetString(22612), strLauncherPath);
                }

                // This is the same Process.Start call as above, written with its full namespace.
                if (Directory.Exists(strOutputDir))
                    System.Diagnostics.Process.Start(StringResources.GetString(22612), strOutputDir);

                try
                {
                    // Any exception is ignored, so a failure here never reaches the outer
                    // MessageBox.
                    Process.Start(ParentFolderPath(outputPathTextBox.Text.Trim()));
                }
                catch { }
                
            }
            catch (Exception exa)
            {
                // Any exception raised after the loop that no inner catch handles ends the method
                // here.
                MessageBox.Show(exa.Message);
            }
        }
    }
}
