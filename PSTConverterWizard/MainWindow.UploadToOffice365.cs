/*
 * Uploads each entry of srcMboxFiles into an Exchange mailbox through the Aspose EWS client held
 * in Client. For each entry, the path below strSourceDirectory is split into folder segments. A
 * target folder is then picked or created: a well-known mailbox folder, a typed contacts, calendar
 * or tasks folder, or a plain folder. ReadFolderStructure is then called with that folder. In
 * multi-user mode the first path segment selects an account, and that account's mailbox info
 * replaces primaryMailboxInfo before any folder is resolved. The check boxes choose between nested
 * placement inside the mailbox and flat placement under one named root folder; failures per entry
 * are counted and logged before a summary is shown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Bootstrap;

namespace PSTConverterWizard
{
    /// <summary>
    /// Main Window of the PST Converter Wizard
    /// </summary>
    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Imports the source folders into the Exchange mailboxes
        /// </summary>
        private void UploadToOffice365()
        {
            // Anything thrown outside the per-entry loop ends the whole run here, and the catch at
            // the bottom shows the message and resets the UI.
            try
            {
                // separator is the path separator in folder names, and nameSeparator replaces it
                // when a whole path is flattened into one folder name. rootPath is the parent used
                // when subfolders are not placed under the mailbox root.
                string separator = StringResources.GetString(4210);
                string nameSeparator = StringResources.GetString(18936);
                string rootPath = StringResources.GetString(23282);

                string root_folder = outputPathTextBox.Text;
                string mboxSubFolderName = string.Empty;
                // Takes the last segment of the source directory; with no backslash the segment
                // stays empty and the name ends with nameSeparator.
                int pos = strSourceDirectory.LastIndexOf('\\');
                if (pos != -1)
                {
                    mboxSubFolderName = strSourceDirectory.Substring(pos + 1);
                }

                // Worked example: output text "Import" and source "C:\Data\Mail" give "Import" +
                // nameSeparator + "Mail". This is kept in targetRootFolderName as the prefix of
                // every flat folder name built further down.
                root_folder = root_folder + nameSeparator + mboxSubFolderName;
                targetRootFolderName = root_folder;

                // Used to cut the source directory and the following backslash off each entry
                // path, so only the relative part is split into folders.
                int sourceLength = strSourceDirectory.Length;

                // Single-mailbox mode resolves the root target once, before the loop, using the
                // identity Client already has. Multi-user mode repeats the same resolution per
                // entry after impersonation.
                if (allMailboxesCheckBox.Checked == false)
                {
                    IEWSClient client = Client;

                    string root = string.Empty;

                    if (subfoldersCheckBox.Checked == true)
                    {
                        root = primaryMailboxInfo.RootUri;
                    }
                    else
                    {
                        root = rootPath;
                    }

                    // In nested mode the root itself is the target; otherwise a folder named
                    // root_folder is found or created below it.
                    if (nestedFoldersCheckBox.Checked == true)
                    {
                        exchangeFolderInfo = client.GetFolderInfo(root);
                    }
                    else
                    {
                        FindOrCreateFolder(root, root_folder, ref exchangeFolderInfo);
                    }
                }

                // Holds the last mailbox logged, so the account and mailbox lines are written only
                // when the mailbox changes between consecutive entries.
                string oldmailboxName = string.Empty;

                // Each entry is handled independently. An exception from one entry is caught at
                // the end of the loop body, counted and logged, and the loop moves on.
                for (int imboxfile = 0; imboxfile < srcMboxFiles.Count; imboxfile++)
                {
                    try
                    {
                        if (allMailboxesCheckBox.Checked == true && multipleUsersFound == true)
                        {
                            try
                            {
                                string mailboxname = string.Empty;

                                string mboxfile = srcMboxFiles[imboxfile].ToString();

                                // Keeps only the first segment below the source directory as the
                                // account name. Worked example: "C:\Src\alice\Inbox" with source
                                // "C:\Src" gives "alice".
                                mboxfile = mboxfile.Substring(strSourceDirectory.Length + 1);
                                pos = mboxfile.IndexOf('\\');

                                if (pos != -1)
                                {
                                    mboxfile = mboxfile.Substring(0, pos);
                                }

                                // The account name is matched case-insensitively against
                                // accountNames; the label at the same index in displayLabels
                                // becomes the mailbox name. With no match, mailboxname stays
                                // empty.
                                for (int imbox = 0; imbox < accountNames.Count; imbox++)
                                {
                                    try
                                    {
                                        if (string.Equals(mboxfile, accountNames[imbox], System.StringComparison.OrdinalIgnoreCase))
                                        {
                                            mailboxname = displayLabels[imbox];
                                            break;
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }

                                // Entries whose mapped label equals resource string 4798 are
                                // skipped entirely; continue moves on to the next entry.
                                if (mailboxname == StringResources.GetString(4798))
                                {
                                    continue;
                                }

                                try
                                {
                                    try
                                    {
                                        // A failed impersonation is swallowed, so the mailbox
                                        // lookup on the next line still runs.
                                        Client.ImpersonateUser(ItemChoice.SmtpAddress, mailboxname);
                                    }
                                    catch (Exception)
                                    {
                                    }

                                    // primaryMailboxInfo must be replaced before folder
                                    // resolution, because every well-known folder URI used later
                                    // for this entry comes from it.
                                    primaryMailboxInfo = Client.GetMailboxInfo(mailboxname);

                                    if (mailboxname != oldmailboxName)
                                    {
                                        if (mailboxname.Length > 0)
                                        {
                                            try
                                            {
                                                string message;

                                                message = StringResources.GetString(23323) + StringResources.GetString(15177) + mboxfile;
                                                AppendLogLine(message);

                                                message = StringResources.GetString(23358) + StringResources.GetString(15177) + mailboxname;
                                                AppendLogLine(message);
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        oldmailboxName = mailboxname;
                                    }
                                }
                                catch (Exception)
                                {
                                    // If the mailbox lookup fails, this entry is skipped without
                                    // counting an error.
                                    continue;
                                }

                                IEWSClient client = Client;

                                string root = string.Empty;

                                if (subfoldersCheckBox.Checked == true)
                                {
                                    root = primaryMailboxInfo.RootUri;
                                }
                                else
                                {
                                    root = rootPath;
                                }

                                if (nestedFoldersCheckBox.Checked == true)
                                {
                                    exchangeFolderInfo = client.GetFolderInfo(root);
                                }
                                else
                                {
                                    // The bool result of FolderExists is not used; a null out
                                    // value is what triggers creation.
                                    client.FolderExists(root, root_folder, out exchangeFolderInfo);

                                    if (exchangeFolderInfo == null)
                                    {
                                        exchangeFolderInfo = client.CreateFolder(root, root_folder);
                                    }
                                }
                            }
                            catch
                            {

                            }
                        }

                        // The abort flag is checked once per entry, after any mailbox switch;
                        // breaking still runs the summary and cleanup after the loop.
                        if (abortRequested == true)
                        {
                            break;
                        }

                        string foldername = string.Empty;
                        string part = string.Empty;
                        string remaining = string.Empty;

                        bool blcontact = false;
                        bool blcalendar = false;
                        bool blunsupported = false;

                        try
                        {
                            // If the entry path is not longer than the source directory plus one
                            // character, Substring throws and remaining falls back to empty.
                            remaining = srcMboxFiles[imboxfile].ToString().Substring(sourceLength + 1);

                            if (remaining.Length > 5)
                            {
                                // All occurrences of resource string 5275 are removed, but only
                                // when the relative path is longer than five characters.
                                remaining = remaining.Replace(StringResources.GetString(5275), "");
                            }
                        }
                        catch
                        {
                            remaining = string.Empty;
                        }

                        try
                        {
                            // Marker files placed inside the entry's own directory flag it as
                            // contact, calendar or unsupported. The flags decide the folder type
                            // created later, and unsupported entries get Task folders.
                            string markerPath = srcMboxFiles[imboxfile] + separator + StringResources.GetString(5286);
                            if (File.Exists(markerPath) == true) blcontact = true;

                            markerPath = srcMboxFiles[imboxfile] + separator + StringResources.GetString(5311);
                            if (File.Exists(markerPath) == true) blcalendar = true;

                            markerPath = srcMboxFiles[imboxfile] + separator + StringResources.GetString(5336);
                            if (File.Exists(markerPath) == true) blunsupported = true;
                        }
                        catch
                        {

                        }

                        SanitizeText(ref remaining);

                        uint level = 0;

                        // The split loop only runs when the source directory contains a backslash.
                        // Its pos is then reused for segment positions in remaining, and the loop
                        // ends through the break in the else branch.
                        pos = strSourceDirectory.LastIndexOf('\\');

                        if (pos != -1)
                        {
                            while (pos != -1)
                            {
                                pos = remaining.IndexOf('\\');

                                if (pos != -1)
                                {
                                    part = remaining.Substring(0, pos);

                                    // Only a trailing five-character match of resource 5275 is
                                    // stripped from a segment; other occurrences elsewhere in the
                                    // segment stay.
                                    if (part.Length > 5)
                                    {
                                        string compare = part.Substring(part.Length - 5, 5);

                                        if (compare == StringResources.GetString(5275))
                                        {
                                            part = part.Replace(StringResources.GetString(5275), "");
                                        }
                                    }

                                    string displayName = string.Empty;

                                    if (enableFormatCheckBox.Checked == true)
                                    {
                                        // LocalizeFolderName may return a display name; an empty
                                        // result keeps the original segment.
                                        displayName = LocalizeFolderName(ref part);
                                    }

                                    if (displayName.Length > 0)
                                    {
                                        part = displayName;
                                    }

                                    // In nested mode the first segment is dropped. Because
                                    // foldername is still empty, the next segment is appended
                                    // without a leading backslash.
                                    if (level == 0 && nestedFoldersCheckBox.Checked == true)
                                    {
                                        part = string.Empty;
                                    }

                                    if (foldername.Length == 0)
                                    {
                                        foldername += part;
                                    }
                                    else
                                    {
                                        foldername += @"\" + part;
                                    }

                                    // Consumes the segment and its backslash, so the next pass
                                    // sees the following segment.
                                    remaining = remaining.Remove(0, pos + 1);
                                }
                                else
                                {
                                    // The last segment is added to foldername only when it ends
                                    // with one of these resource strings or a marker file was
                                    // found; otherwise it is left out of the folder path. Worked
                                    // example: "Top\Inbox\x" with no match gives "Top\Inbox".
                                    if (EndsWithAny(remaining, 21496, 21513, 21532, 21571, 21612, 21631, 21650, 21667, 21688, 21709, 21726, 21737) ||
                                        blcontact || blcalendar || blunsupported)
                                    {
                                        part = remaining;

                                        if (foldername.Length == 0)
                                        {
                                            foldername += part;
                                        }
                                        else
                                        {
                                            foldername += @"\" + part;
                                        }

                                        // The first six suffixes also mark the entry as contacts
                                        // and the next four as calendar. The remaining two only
                                        // affect the path, and 21737 is checked again below.
                                        if (EndsWithAny(remaining, 21496, 21513, 21532, 21571, 21612, 21631))
                                        {
                                            blcontact = true;
                                        }
                                        else if (EndsWithAny(remaining, 21650, 21667, 21688, 21709))
                                        {
                                            blcalendar = true;
                                        }
                                    }

                                    break;
                                }

                                // level counts consumed segments, so only the very first one is
                                // affected by the nested-mode drop above.
                                level++;
                            }
                        }

                        SanitizeText(ref foldername);
                        CurrentFolderPath = foldername;

                        // A fresh folder info with no URI yet; CreateFolderPath starts at the
                        // mailbox root when the URI is null.
                        ExchangeFolderInfo folderInfo = new ExchangeFolderInfo();

                        try
                        {
                            string strfolder = foldername;

                            // Nested mode maps the path onto the mailbox's own folders. The
                            // else-if order matters because the first match wins: suffix checks
                            // for existing well-known folders come before the marker flags, and
                            // those come before the contains checks that create subfolders.
                            if (nestedFoldersCheckBox.Checked == true)
                            {
                                string deletedName = StringResources.GetString(23399);
                                string inboxName = StringResources.GetString(4805);
                                string outboxName = StringResources.GetString(23426);
                                string draftsName = StringResources.GetString(23439);
                                string sentName = StringResources.GetString(23452);
                                string calendarName = StringResources.GetString(21650);
                                string contactsName = StringResources.GetString(21496);

                                if (enableFormatCheckBox.Checked == true)
                                {
                                    // With formatting enabled, localized names replace the
                                    // defaults, so the "name + separator" checks below match
                                    // localized paths.
                                    LoadLocalizedFolderNames(ref deletedName, ref inboxName, ref outboxName, ref draftsName, ref sentName, ref calendarName, ref contactsName);
                                }

                                try
                                {
                                    // When foldername ends with a well-known folder name, that
                                    // existing folder is used as-is and nothing is created.
                                    if (EndsWithAny(foldername, 21737))
                                    {
                                        folderInfo = Client.GetFolderInfo(primaryMailboxInfo.NotesUri);
                                    }
                                    else if (blunsupported == true)
                                    {
                                        // Unsupported, calendar and contact entries get their full
                                        // backslash path recreated segment by segment from the
                                        // mailbox root with the matching folder type.
                                        CreateFolderPath(foldername, ExchangeFolderType.Task, ref folderInfo);
                                    }
                                    else if (EndsWithAny(foldername, 4805))
                                    {
                                        folderInfo = Client.GetFolderInfo(primaryMailboxInfo.InboxUri);
                                    }
                                    else if (EndsWithAny(foldername, 23399))
                                    {
                                        folderInfo = Client.GetFolderInfo(primaryMailboxInfo.DeletedItemsUri);
                                    }
                                    else if (EndsWithAny(foldername, 23439))
                                    {
                                        folderInfo = Client.GetFolderInfo(primaryMailboxInfo.DraftsUri);
                                    }
                                    else if (EndsWithAny(foldername, 23452, 23473))
                                    {
                                        folderInfo = Client.GetFolderInfo(primaryMailboxInfo.SentItemsUri);
                                    }
                                    else if (EndsWithAny(foldername, 23426))
                                    {
                                        folderInfo = Client.GetFolderInfo(primaryMailboxInfo.OutboxUri);
                                    }
                                    else if (EndsWithAny(foldername, 23482))
                                    {
                                        folderInfo = Client.GetFolderInfo(primaryMailboxInfo.JournalUri);
                                    }
                                    else if (blcalendar == true)
                                    {
                                        CreateFolderPath(foldername, ExchangeFolderType.Appointment, ref folderInfo);
                                    }
                                    else if (blcontact == true)
                                    {
                                        CreateFolderPath(foldername, ExchangeFolderType.Contact, ref folderInfo);
                                    }
                                    else if (ContainsIgnoreCase(strfolder, StringResources.GetString(23497)))
                                    {
                                        // Each contains branch cuts a fixed number of characters
                                        // where its marker first occurs, removes further
                                        // occurrences and flattens the rest into one folder name
                                        // under the matching parent. The first branch uses
                                        // rootPath rather than a mailbox URI as that parent.
                                        strfolder = RemoveFirst(strfolder, StringResources.GetString(23514), 8);
                                        strfolder = strfolder.Replace(StringResources.GetString(23514), "");
                                        FindOrCreateFolder(rootPath, strfolder.Replace(separator, nameSeparator), ref folderInfo);
                                    }
                                    else if (ContainsIgnoreCase(strfolder, StringResources.GetString(23531)))
                                    {
                                        strfolder = RemoveFirst(strfolder, StringResources.GetString(23544), 6);
                                        strfolder = strfolder.Replace(StringResources.GetString(23544), "");
                                        FindOrCreateFolder(primaryMailboxInfo.NotesUri, strfolder.Replace(separator, nameSeparator), ref folderInfo);
                                    }
                                    else if (ContainsIgnoreCase(strfolder, StringResources.GetString(23557)))
                                    {
                                        strfolder = RemoveFirst(strfolder, StringResources.GetString(23570), 6);
                                        strfolder = strfolder.Replace(StringResources.GetString(23570), "");
                                        FindOrCreateFolder(primaryMailboxInfo.TasksUri, strfolder.Replace(separator, nameSeparator), ref folderInfo);
                                    }
                                    else if (ContainsIgnoreCase(strfolder, StringResources.GetString(23583)) ||
                                             ContainsIgnoreCase(strfolder, inboxName + separator))
                                    {
                                        // Worked example: a path of inboxName + separator + "A" +
                                        // separator + "B" loses its first inboxName.Length + 1
                                        // characters. The rest becomes "A" + nameSeparator + "B",
                                        // one folder below the Inbox.
                                        strfolder = RemoveFirst(strfolder, inboxName + separator, inboxName.Length + 1);
                                        strfolder = RemoveFirst(strfolder, StringResources.GetString(23583), 6);
                                        strfolder = strfolder.Replace(StringResources.GetString(23596), "");
                                        FindOrCreateFolder(primaryMailboxInfo.InboxUri, strfolder.Replace(separator, nameSeparator), ref folderInfo);
                                    }
                                    else if (ContainsIgnoreCase(strfolder, StringResources.GetString(23609)) ||
                                             ContainsIgnoreCase(strfolder, deletedName + separator))
                                    {
                                        strfolder = RemoveFirst(strfolder, deletedName + separator, deletedName.Length + 1);
                                        strfolder = RemoveFirst(strfolder, StringResources.GetString(23609), 14);
                                        strfolder = strfolder.Replace(StringResources.GetString(23638), "");
                                        FindOrCreateFolder(primaryMailboxInfo.DeletedItemsUri, strfolder.Replace(separator, nameSeparator), ref folderInfo);
                                    }
                                    else if (ContainsIgnoreCase(strfolder, StringResources.GetString(23667)) ||
                                             ContainsIgnoreCase(strfolder, draftsName + separator))
                                    {
                                        strfolder = RemoveFirst(strfolder, draftsName + separator, draftsName.Length + 1);
                                        strfolder = RemoveFirst(strfolder, StringResources.GetString(23667), 7);
                                        strfolder = strfolder.Replace(StringResources.GetString(23682), "");
                                        FindOrCreateFolder(primaryMailboxInfo.DraftsUri, strfolder.Replace(separator, nameSeparator), ref folderInfo);
                                    }
                                    else if (ContainsIgnoreCase(strfolder, StringResources.GetString(23697)) ||
                                             ContainsIgnoreCase(strfolder, StringResources.GetString(23720)) ||
                                             ContainsIgnoreCase(strfolder, sentName + separator))
                                    {
                                        // Sent items can be recognized by two resource strings or
                                        // by the localized sent name, and each possible prefix is
                                        // removed in turn.
                                        strfolder = RemoveFirst(strfolder, sentName + separator, sentName.Length + 1);
                                        strfolder = RemoveFirst(strfolder, StringResources.GetString(23697), 11);
                                        strfolder = RemoveFirst(strfolder, StringResources.GetString(23720), 5);
                                        strfolder = strfolder.Replace(StringResources.GetString(23731), "");
                                        FindOrCreateFolder(primaryMailboxInfo.SentItemsUri, strfolder.Replace(separator, nameSeparator), ref folderInfo);
                                    }
                                    else if (ContainsIgnoreCase(strfolder, StringResources.GetString(23754)))
                                    {
                                        strfolder = RemoveFirst(strfolder, StringResources.GetString(23754), 7);
                                        strfolder = strfolder.Replace(StringResources.GetString(23769), "");
                                        FindOrCreateFolder(primaryMailboxInfo.OutboxUri, strfolder.Replace(separator, nameSeparator), ref folderInfo);
                                    }
                                    else if (ContainsIgnoreCase(strfolder, StringResources.GetString(23784)))
                                    {
                                        strfolder = RemoveFirst(strfolder, StringResources.GetString(23784), 8);
                                        strfolder = strfolder.Replace(StringResources.GetString(23801), "");
                                        FindOrCreateFolder(primaryMailboxInfo.JournalUri, strfolder.Replace(separator, nameSeparator), ref folderInfo);
                                    }
                                    else if (ContainsIgnoreCase(strfolder, StringResources.GetString(23818)))
                                    {
                                        strfolder = RemoveFirst(strfolder, StringResources.GetString(23818), 12);
                                        strfolder = strfolder.Replace(StringResources.GetString(23843), "");
                                        FindOrCreateFolder(primaryMailboxInfo.JunkeMailsUri, strfolder.Replace(separator, nameSeparator), ref folderInfo);
                                    }
                                    else
                                    {
                                        // Anything not matched above becomes one flattened folder
                                        // directly below the mailbox root.
                                        string targetName = strfolder.Replace(separator, nameSeparator);

                                        try
                                        {
                                            FindOrCreateFolder(primaryMailboxInfo.RootUri, targetName, ref folderInfo);
                                        }
                                        catch (Exception)
                                        {
                                            // If finding or creating the flattened name throws,
                                            // the entry goes into fallbackFolderName under the
                                            // root instead.
                                            FindOrCreateFolder(primaryMailboxInfo.RootUri, fallbackFolderName, ref folderInfo);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    throw;
                                }
                            }
                            else
                            {
                                // Flat mode puts every entry into one folder whose name joins
                                // targetRootFolderName and the path with nameSeparator. Worked
                                // example: folder "Inbox\A" becomes the root name + nameSeparator
                                // + "Inbox" + nameSeparator + "A".
                                string targetName = targetRootFolderName + nameSeparator + strfolder.Replace(separator, nameSeparator);

                                if (blcontact == true || blcalendar == true || blunsupported == true)
                                {
                                    // Precedence is contact, then calendar, then unsupported,
                                    // which picks both the parent folder and the folder type.
                                    string parentUri = (blcontact == true) ? primaryMailboxInfo.ContactsUri : ((blcalendar == true) ? primaryMailboxInfo.CalendarUri : primaryMailboxInfo.TasksUri);
                                    ExchangeFolderType folderType = (blcontact == true)
                                        ? ExchangeFolderType.Contact
                                        : ((blcalendar == true) ? ExchangeFolderType.Appointment : ExchangeFolderType.Task);

                                    // Slash separation is turned off only for this creation, so
                                    // slashes in the name are not read as folder separators. The
                                    // finally block sets it back to true even when CreateFolder
                                    // throws.
                                    Client.UseSlashAsFolderSeparator = false;

                                    try
                                    {
                                        folderInfo = Client.CreateFolder(parentUri, targetName, folderType);
                                    }
                                    finally
                                    {
                                        Client.UseSlashAsFolderSeparator = true;
                                    }
                                }
                                else
                                {
                                    string root = string.Empty;

                                    // Plain folders go under the mailbox root or under rootPath,
                                    // following the same check box as the root resolution above.
                                    if (subfoldersCheckBox.Checked == true)
                                    {
                                        root = primaryMailboxInfo.RootUri;
                                    }
                                    else
                                    {
                                        root = rootPath;
                                    }

                                    FindOrCreateFolder(root, targetName, ref folderInfo);
                                }
                            }
                        }
                        catch
                        {
                            throw;
                        }

                        // The folderInfo resolved above is the last argument; if any branch
                        // throws, this call is skipped and the entry is counted as an error.
                        ReadFolderStructure(imboxfile, 11, null, null, null, foldername, srcMboxFiles[imboxfile].ToString(), "", null, null, null, folderInfo);
                    }
                    catch (Exception ex)
                    {
                        // The error count only changes the summary text; the remaining entries are
                        // still processed.
                        errorCount++;
                        AppendLogLine(ex.Message);
                    }
                }

                string strmessage;

                // Any abort or any counted error selects the message from resource string 21748
                // instead of 21787.
                if (abortRequested == true || errorCount > 0)
                    strmessage = StringResources.GetString(21748);
                else
                    strmessage = StringResources.GetString(21787);

                string fileName = outputPathTextBox.Text.Trim();

                // In nested mode no output name is appended, because entries were placed into the
                // mailbox's own folder structure.
                if (nestedFoldersCheckBox.Checked == true)
                    fileName = string.Empty;

                strmessage += StringResources.GetString(23866) + fileName;

                try
                {
                    string message = StringResources.GetString(24006) + fileName;
                    AppendLogLine(message);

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

                // The UI is reset before the modal summary is shown.
                ResetUi();

                MainWindow.TopMostMessageBox.Show(strmessage, messageCaption);

                // The trial notice text depends on whether blFullTrialSaving is set.
                if (showTrialNotice == true)
                {
                    if (blFullTrialSaving == true)
                    {
                        strmessage = StringResources.GetString(22102);
                    }
                    else
                    {
                        strmessage = StringResources.GetString(22334);
                    }

                    MainWindow.TopMostMessageBox.Show(strmessage, messageCaption);
                }

                // The log file is opened with the program named by resource 22612, and only if the
                // file exists.
                string logFile = strInstallationPath + StringResources.GetString(1406);

                if (File.Exists(logFile) == true)
                {
                    Process.Start(StringResources.GetString(22612), logFile);
                }
            }
            catch (Exception exM)
            {
                // Errors that escape the per-entry handling end the run with a plain message box
                // and a UI reset.
                MessageBox.Show(exM.Message);
                ResetUi();
            }
        }

        /// <summary>
        /// Tells whether the text ends, ignoring case, with one of the given resource strings
        /// </summary>
        private static bool EndsWithAny(string text, params int[] resourceIds)
        {
            // Only the text is lowercased; each resource string is compared as returned. The first
            // suffix that matches returns true, and an empty id list returns false.
            foreach (int resourceId in resourceIds)
            {
                if (text.ToLower().EndsWith(StringResources.GetString(resourceId)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Case-insensitive ordinal substring test used by the nested-mode folder branches.
        /// </summary>
        private static bool ContainsIgnoreCase(string text, string value)
        {
            return text.IndexOf(value, StringComparison.OrdinalIgnoreCase) != -1;
        }

        /// <summary>
        /// Removes the given number of characters where the value first occurs
        /// </summary>
        private static string RemoveFirst(string text, string value, int length)
        {
            // The match is case-insensitive, but the count of characters removed is the given
            // length, not the length of value. Worked example: "X\Foo" with value "x\" and length
            // 2 gives "Foo". If the length runs past the end of the text, Remove throws.
            int pos = text.IndexOf(value, StringComparison.OrdinalIgnoreCase);

            if (pos != -1)
            {
                text = text.Remove(pos, length);
            }

            return text;
        }

        /// <summary>
        /// Looks up a folder below the parent and creates it when it does not exist
        /// </summary>
        private void FindOrCreateFolder(string parentUri, string folderName, ref ExchangeFolderInfo folderInfo)
        {
            // The returned bool is ignored and a null out value means the folder is missing; on
            // success folderInfo holds the found or created folder.
            Client.FolderExists(parentUri, folderName, out folderInfo);

            if (folderInfo == null)
            {
                folderInfo = Client.CreateFolder(parentUri, folderName);
            }
        }

        /// <summary>
        /// Creates each folder of a backslash separated path inside the mailbox
        /// </summary>
        private void CreateFolderPath(string path, ExchangeFolderType folderType, ref ExchangeFolderInfo folderInfo)
        {
            // Worked example: "A\B" finds or creates A under the starting parent, then B under A,
            // and folderInfo ends as B.
            string remaining = path;

            while (true)
            {
                int pos = remaining.IndexOf('\\');
                string name = (pos == -1) ? remaining : remaining.Substring(0, pos);

                // Only the first segment can start from the incoming folderInfo; later segments
                // always use the folder found or created for the previous segment.
                string parentUri = (folderInfo == null || folderInfo.Uri == null)
                    ? primaryMailboxInfo.RootUri
                    : folderInfo.Uri;

                Client.FolderExists(parentUri, name, out folderInfo);

                if (folderInfo == null)
                {
                    // Only missing segments are created with folderType; segments that already
                    // exist are reused whatever their type.
                    folderInfo = Client.CreateFolder(parentUri, name, folderType);
                }

                if (pos == -1)
                {
                    break;
                }

                // Drops the handled segment and its backslash; the loop ends after the segment
                // that has no further backslash.
                remaining = remaining.Remove(0, pos + 1);
            }
        }
    }
}
