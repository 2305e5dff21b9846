/*
 * Uploads the folders of a local source directory into an Exchange mailbox over EWS: for each
 * entry in srcMboxFiles it resolves or creates a target Exchange folder and hands that folder to
 * ReadFolderStructure to copy the contents. A target root name is first derived from the output
 * text box and the last segment of the source directory. When all-mailboxes mode is on and several
 * users were found, the first path segment of each entry is matched to an account, and the client
 * impersonates that account before its folders are resolved. Marker files and the entry's name
 * ending classify it as contacts, calendar, journal or mail, which picks the Exchange parent
 * folder and folder type. Each entry's errors are counted and logged, and the method then reports
 * a summary, resets the UI and may open a log file.
 */
namespace PSTConverterWizard
{
    using Aspose.Email.Clients.Exchange;
    using Aspose.Email.Clients.Exchange.WebService;
    using Bootstrap;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;

    public partial class MainWindow : Form
    {
        /// <summary>
        /// Runs the whole upload pass on the shared Client, using primaryMailboxInfo,
        /// exchangeFolderInfo, errorCount and abortRequested as state that outlives single entries.
        /// The outer catch handles exceptions from setup or the summary stage by showing the
        /// message and calling ResetUi, so a failure there ends the pass without the summary
        /// dialog.
        /// </summary>
        private void UploadToExchange()
        {
            try
            {
                // These locals are reused across the mailbox setup, the folder resolution branches
                // and the summary, so a value left by one branch can be seen by the next.
                IEWSClient client;
                string rootUri;
                string statusText;
                string part;
                string parentUri;
                string targetPath;
                string newFolderName;
                string fullFolderName;
                // The root name starts as the output text box text, and the source folder name is
                // appended to it below.
                string rootFolderName = this.outputPathTextBox.Text;
                string sourceFolderName = string.Empty;
                // Takes the last segment of the source directory. For C:\Data\Export the index is
                // that of the last backslash and sourceFolderName becomes Export. With no
                // backslash it stays empty.
                int index = this.strSourceDirectory.LastIndexOf('\\');
                if (index != -1)
                {
                    sourceFolderName = this.strSourceDirectory.Substring(index + 1);
                }
                // The target root name is the output text, then resource string 18936, then the
                // source folder name. It is kept in targetRootFolderName because the non-nested
                // contacts, calendar, journal and mail branches below prefix every full folder
                // name with it.
                rootFolderName = rootFolderName + StringResources.GetString(18936) + sourceFolderName;
                this.targetRootFolderName = rootFolderName;
                // Length of the source directory prefix. Each entry path is cut after this many
                // characters plus one separator character to get its relative path.
                int sourceLength = this.strSourceDirectory.Length;
                // In single-mailbox mode the root Exchange folder is resolved once, here. In
                // all-mailboxes mode it is resolved again for each account inside the loop, after
                // impersonation.
                if (!this.allMailboxesCheckBox.Checked)
                {
                    client = this.Client;
                    rootUri = string.Empty;
                    // The subfolders option takes the root URI from primaryMailboxInfo. Without
                    // it, a fixed resource string is passed as the root URI.
                    if (this.subfoldersCheckBox.Checked)
                    {
                        rootUri = this.primaryMailboxInfo.RootUri;
                    }
                    else
                    {
                        rootUri = StringResources.GetString(23282);
                    }
                    // With nested folders on, the root folder itself is the target and nothing
                    // named after the source is created. Otherwise FindOrCreateFolder looks up or
                    // makes rootFolderName under rootUri and writes the result into
                    // exchangeFolderInfo by ref.
                    if (this.nestedFoldersCheckBox.Checked)
                    {
                        this.exchangeFolderInfo = client.GetFolderInfo(rootUri);
                    }
                    else
                    {
                        this.FindOrCreateFolder(rootUri, rootFolderName, ref this.exchangeFolderInfo);
                    }
                }
                // Holds the account of the previous entry, so the account status lines are logged
                // only when consecutive entries belong to different accounts.
                string lastAccountName = string.Empty;
                // Entries are processed strictly in list order. The catch at the end of each pass
                // swallows anything not handled inside, so one bad entry never stops the loop.
                for (int fileIndex = 0; fileIndex < this.srcMboxFiles.Count; fileIndex++)
                {
                    try
                    {
                        // When all-mailboxes mode is on but multipleUsersFound is false, this
                        // block is skipped and the entry uses the current Client and
                        // primaryMailboxInfo unchanged.
                        if (this.allMailboxesCheckBox.Checked)
                        {
                            if (this.multipleUsersFound)
                            {
                                try
                                {
                                    string accountName = string.Empty;
                                    // Cuts the source prefix and keeps the first remaining
                                    // segment. Source C:\Data and entry C:\Data\alice\Inbox give
                                    // alice\Inbox first and then alice. An entry with no further
                                    // backslash is used whole.
                                    string mailboxFolder = this.srcMboxFiles[fileIndex].ToString();
                                    mailboxFolder = mailboxFolder.Substring(this.strSourceDirectory.Length + 1);
                                    int separator = mailboxFolder.IndexOf('\\');
                                    if (separator != -1)
                                    {
                                        mailboxFolder = mailboxFolder.Substring(0, separator);
                                    }
                                    // The match against accountNames ignores case. On a hit, the
                                    // display label at the same index becomes the account name, so
                                    // accountNames and displayLabels must stay parallel. With no
                                    // match, accountName stays empty.
                                    for (int accountIndex = 0; accountIndex < this.accountNames.Count; accountIndex++)
                                    {
                                        try
                                        {
                                            if (string.Equals(mailboxFolder, this.accountNames[accountIndex], StringComparison.OrdinalIgnoreCase))
                                            {
                                                accountName = this.displayLabels[accountIndex];
                                                break;
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // Entries whose resolved account equals resource string 4798
                                    // are skipped entirely, with no impersonation, logging or
                                    // upload.
                                    if (accountName == StringResources.GetString(4798))
                                    {
                                        continue;
                                    }
                                    try
                                    {
                                        try
                                        {
                                            // Impersonation by SMTP address has to come before
                                            // GetMailboxInfo so that the mailbox info and all
                                            // later folder calls for this entry target that user's
                                            // mailbox.
                                            this.Client.ImpersonateUser(ItemChoice.SmtpAddress, accountName);
                                        }
                                        catch
                                        {
                                            throw;
                                        }
                                        // primaryMailboxInfo is shared state. Every well-known
                                        // folder URI used below for this entry (root, inbox, sent
                                        // items and so on) is read from it.
                                        this.primaryMailboxInfo = this.Client.GetMailboxInfo(accountName);
                                        // Status lines are written only on an account change and
                                        // only for a non-empty account name. lastAccountName is
                                        // updated even when the name is empty. Logging failures
                                        // are ignored.
                                        if (accountName != lastAccountName)
                                        {
                                            if (accountName.Length > 0)
                                            {
                                                try
                                                {
                                                    // Logs two lines: resource strings 23323 and 15177
                                                    // with the mailbox folder segment, then resource
                                                    // strings 24071 and 15177 with the account name.
                                                    statusText = StringResources.GetString(23323) + StringResources.GetString(15177) + mailboxFolder;
                                                    this.AppendLogLine(statusText);
                                                    statusText = StringResources.GetString(24071) + StringResources.GetString(15177) + accountName;
                                                    this.AppendLogLine(statusText);
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            lastAccountName = accountName;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failed impersonation or mailbox lookup adds one to
                                        // errorCount, logs the exception message and skips the
                                        // entry through continue, so nothing is uploaded for it.
                                        this.errorCount++;
                                        this.AppendLogLine(ex.Message);
                                        continue;
                                    }
                                    // Repeats the root folder resolution for the account now
                                    // impersonated. Here FolderExists and CreateFolder are called
                                    // inline instead of FindOrCreateFolder. Failures in this step
                                    // are swallowed by the enclosing catch, and the entry is still
                                    // processed.
                                    client = this.Client;
                                    rootUri = string.Empty;
                                    if (this.subfoldersCheckBox.Checked)
                                    {
                                        rootUri = this.primaryMailboxInfo.RootUri;
                                    }
                                    else
                                    {
                                        rootUri = StringResources.GetString(23282);
                                    }
                                    if (this.nestedFoldersCheckBox.Checked)
                                    {
                                        this.exchangeFolderInfo = client.GetFolderInfo(rootUri);
                                    }
                                    else
                                    {
                                        // A null exchangeFolderInfo after FolderExists is taken as
                                        // not found, and rootFolderName is then created under
                                        // rootUri.
                                        client.FolderExists(rootUri, rootFolderName, out this.exchangeFolderInfo);
                                        if (this.exchangeFolderInfo == null)
                                        {
                                            this.exchangeFolderInfo = client.CreateFolder(rootUri, rootFolderName);
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                        try
                        {
                            // Abort is checked once per entry, so an entry already inside
                            // ReadFolderStructure finishes before the loop stops.
                            if (this.abortRequested)
                            {
                                break;
                            }
                            // folderPath collects the mailbox-relative folder path built from the
                            // entry's segments. The three flags classify the entry and later
                            // choose the Exchange parent folder and folder type.
                            string folderPath = string.Empty;
                            string remaining = string.Empty;
                            bool hasContacts = false;
                            bool hasCalendar = false;
                            bool hasJournal = false;
                            try
                            {
                                // Relative path of the entry. If the entry is shorter than the
                                // source directory plus one character, Substring throws and
                                // remaining falls back to empty.
                                remaining = this.srcMboxFiles[fileIndex].ToString().Substring(sourceLength + 1);
                                // Every occurrence of resource string 5275 is removed, but only
                                // when remaining is longer than five characters.
                                if (remaining.Length > 5)
                                {
                                    remaining = remaining.Replace(StringResources.GetString(5275), "");
                                }
                            }
                            catch
                            {
                                remaining = string.Empty;
                            }
                            try
                            {
                                // A marker file is the entry path joined with resource string 4210
                                // and one of 5286, 5311 or 5336. If the file exists, the entry
                                // counts as contacts, calendar or journal. File system errors
                                // leave the flags false.
                                string contactsMarker = string.Concat(this.srcMboxFiles[fileIndex], StringResources.GetString(4210), StringResources.GetString(5286));
                                if (File.Exists(contactsMarker))
                                {
                                    hasContacts = true;
                                }
                                string calendarMarker = string.Concat(this.srcMboxFiles[fileIndex], StringResources.GetString(4210), StringResources.GetString(5311));
                                if (File.Exists(calendarMarker))
                                {
                                    hasCalendar = true;
                                }
                                string journalMarker = string.Concat(this.srcMboxFiles[fileIndex], StringResources.GetString(4210), StringResources.GetString(5336));
                                if (File.Exists(journalMarker))
                                {
                                    hasJournal = true;
                                }
                            }
                            catch
                            {
                            }
                            // SanitizeText rewrites remaining in place before it is split, so
                            // segment boundaries are those of the cleaned text.
                            this.SanitizeText(ref remaining);
                            // level counts the segments already taken, which lets the
                            // nested-folder rule act on the first segment only.
                            int level = 0;
                            // The loop runs only when the source directory contains a backslash.
                            // After that, index is reused as the position in remaining, and the
                            // loop actually ends through the break on the last segment.
                            index = this.strSourceDirectory.LastIndexOf('\\');
                            if (index != -1)
                            {
                                while (index != -1)
                                {
                                    // Each pass takes the leading segment off remaining. With
                                    // remaining alice\Inbox\msgs, pass one takes alice, pass two
                                    // takes Inbox, and pass three finds no backslash and treats
                                    // msgs as the last segment.
                                    index = remaining.IndexOf('\\');
                                    if (index != -1)
                                    {
                                        part = remaining.Substring(0, index);
                                        // A segment longer than five characters whose last five
                                        // characters equal resource string 5275 has that string
                                        // removed.
                                        if (part.Length > 5)
                                        {
                                            string extension = part.Substring(part.Length - 5, 5);
                                            if (extension == StringResources.GetString(5275))
                                            {
                                                part = part.Replace(StringResources.GetString(5275), "");
                                            }
                                        }
                                        string displayName = string.Empty;
                                        // With the format option on, LocalizeFolderName gets the
                                        // segment by ref. A non-empty result replaces the segment,
                                        // and an empty result keeps it.
                                        if (this.enableFormatCheckBox.Checked)
                                        {
                                            displayName = this.LocalizeFolderName(ref part);
                                        }
                                        if (displayName.Length > 0)
                                        {
                                            part = displayName;
                                        }
                                        // With nested folders on, the first segment becomes empty.
                                        // Since folderPath is still empty, nothing is added for
                                        // it. So alice\Inbox\msgs gives Inbox instead of
                                        // alice\Inbox, assuming sanitizing and localization leave
                                        // the names as they are.
                                        if ((level == 0) && this.nestedFoldersCheckBox.Checked)
                                        {
                                            part = string.Empty;
                                        }
                                        // Joins the segments with a backslash and adds no leading
                                        // separator, because the first non-empty addition goes
                                        // into an empty folderPath.
                                        if (folderPath.Length == 0)
                                        {
                                            folderPath = folderPath + part;
                                        }
                                        else
                                        {
                                            folderPath = folderPath + @"\" + part;
                                        }
                                        // Drops the segment just taken and its backslash, ready
                                        // for the next pass.
                                        remaining = remaining.Remove(0, index + 1);
                                    }
                                    else
                                    {
                                        bool isPlainFolder;
                                        // The last segment is a plain item only if its lowercase
                                        // form ends with none of the twelve resource suffixes and
                                        // no marker file was found. Lowering only the path means
                                        // each suffix must be stored in lowercase to match.
                                        if (!remaining.ToLower().EndsWith(StringResources.GetString(21496)) && !remaining.ToLower().EndsWith(StringResources.GetString(21513)) && !remaining.ToLower().EndsWith(StringResources.GetString(21532)) && !remaining.ToLower().EndsWith(StringResources.GetString(21571)) && !remaining.ToLower().EndsWith(StringResources.GetString(21612)) && !remaining.ToLower().EndsWith(StringResources.GetString(21631)) && !remaining.ToLower().EndsWith(StringResources.GetString(21650)) && !remaining.ToLower().EndsWith(StringResources.GetString(21667)) && !remaining.ToLower().EndsWith(StringResources.GetString(21688)) && !remaining.ToLower().EndsWith(StringResources.GetString(21709)) && !remaining.ToLower().EndsWith(StringResources.GetString(21726)) && !remaining.ToLower().EndsWith(StringResources.GetString(21737)) && !hasContacts && !hasCalendar)
                                        {
                                            isPlainFolder = !hasJournal;
                                        }
                                        else
                                        {
                                            isPlainFolder = false;
                                        }
                                        // A plain last segment is not added to folderPath, so the
                                        // path names only its containing folders. A typed last
                                        // segment is added as a folder name of its own.
                                        if (!isPlainFolder)
                                        {
                                            part = remaining;
                                            if (folderPath.Length == 0)
                                            {
                                                folderPath = folderPath + part;
                                            }
                                            else
                                            {
                                                folderPath = folderPath + @"\" + part;
                                            }
                                            bool isNotContactsFile;
                                            // Any of the first six suffixes marks the entry as
                                            // contacts even without a marker file. The next four
                                            // suffixes mark it as calendar. The last two set
                                            // neither flag.
                                            if (!remaining.ToLower().EndsWith(StringResources.GetString(21496)) && !remaining.ToLower().EndsWith(StringResources.GetString(21513)) && !remaining.ToLower().EndsWith(StringResources.GetString(21532)) && !remaining.ToLower().EndsWith(StringResources.GetString(21571)) && !remaining.ToLower().EndsWith(StringResources.GetString(21612)))
                                            {
                                                isNotContactsFile = !remaining.ToLower().EndsWith(StringResources.GetString(21631));
                                            }
                                            else
                                            {
                                                isNotContactsFile = false;
                                            }
                                            if (!isNotContactsFile)
                                            {
                                                hasContacts = true;
                                            }
                                            else
                                            {
                                                bool isNotCalendarFile;
                                                if (!remaining.ToLower().EndsWith(StringResources.GetString(21650)) && !remaining.ToLower().EndsWith(StringResources.GetString(21667)) && !remaining.ToLower().EndsWith(StringResources.GetString(21688)))
                                                {
                                                    isNotCalendarFile = !remaining.ToLower().EndsWith(StringResources.GetString(21709));
                                                }
                                                else
                                                {
                                                    isNotCalendarFile = false;
                                                }
                                                if (!isNotCalendarFile)
                                                {
                                                    hasCalendar = true;
                                                }
                                            }
                                        }
                                        // The last segment ends the segment loop whichever way it
                                        // was classified.
                                        break;
                                    }
                                    // Counts one finished non-final segment, so only the first
                                    // pass sees level 0.
                                    level++;
                                }
                            }
                            // The cleaned path is published through CurrentFolderPath before the
                            // folder lookups, so it is set even if resolution throws.
                            this.SanitizeText(ref folderPath);
                            this.CurrentFolderPath = folderPath;
                            // mailFolder starts as an empty info object with a null Uri. The
                            // segment-walking branches rely on that to start at the mailbox root.
                            ExchangeFolderInfo mailFolder = new ExchangeFolderInfo();
                            try
                            {
                                // targetPath is the copy that the substring branches cut down.
                                // folderPath itself stays intact for ReadFolderStructure.
                                targetPath = folderPath;
                                // Nested mode maps entries onto the mailbox's own well-known
                                // folders. The other mode puts everything under names prefixed
                                // with the target root name.
                                if (this.nestedFoldersCheckBox.Checked)
                                {
                                    // Default names come from resource strings. With the format
                                    // option on, LoadLocalizedFolderNames may replace them by ref.
                                    // The inbox, deleted items, drafts and sent items names feed
                                    // the prefix checks below.
                                    string deletedItemsName = StringResources.GetString(23399);
                                    string inboxName = StringResources.GetString(4805);
                                    string outboxName = StringResources.GetString(23426);
                                    string draftsName = StringResources.GetString(23439);
                                    string sentItemsName = StringResources.GetString(23452);
                                    string calendarName = StringResources.GetString(21650);
                                    string contactsName = StringResources.GetString(21496);
                                    if (this.enableFormatCheckBox.Checked)
                                    {
                                        this.LoadLocalizedFolderNames(ref deletedItemsName, ref inboxName, ref outboxName, ref draftsName, ref sentItemsName, ref calendarName, ref contactsName);
                                    }
                                    try
                                    {
                                        // The checks are tried in order and the first match wins.
                                        // Suffix checks on folderPath and the journal flag come
                                        // first, then calendar and contacts, then the substring
                                        // checks on targetPath, and last the root fallback.
                                        if (folderPath.ToLower().EndsWith(StringResources.GetString(21737)))
                                        {
                                            mailFolder = this.Client.GetFolderInfo(this.primaryMailboxInfo.NotesUri);
                                        }
                                        else if (hasJournal)
                                        {
                                            // Walks folderPath one segment at a time from the
                                            // mailbox root, finding or creating each level as a
                                            // journal folder under the one before. For A\B, A is
                                            // found or made under RootUri, then B under A.
                                            remaining = folderPath;
                                            while (true)
                                            {
                                                index = remaining.IndexOf('\\');
                                                if (index != -1)
                                                {
                                                    part = remaining.Substring(0, index);
                                                    // Before the first level mailFolder.Uri is still
                                                    // null, so RootUri is the parent. On later levels
                                                    // the folder just resolved is the parent.
                                                    parentUri = mailFolder.Uri ?? this.primaryMailboxInfo.RootUri;
                                                    this.Client.FolderExists(parentUri, part, out mailFolder);
                                                    if (mailFolder == null)
                                                    {
                                                        mailFolder = this.Client.CreateFolder(parentUri, part, ExchangeFolderType.Journal);
                                                    }
                                                    remaining = remaining.Remove(0, index + 1);
                                                }
                                                else
                                                {
                                                    // The last segment goes under the root when no
                                                    // earlier level was resolved, as for a one-segment
                                                    // path, and otherwise under the last resolved
                                                    // folder.
                                                    if (mailFolder.Uri == null)
                                                    {
                                                        this.Client.FolderExists(this.primaryMailboxInfo.RootUri, remaining, out mailFolder);
                                                        if (mailFolder == null)
                                                        {
                                                            mailFolder = this.Client.CreateFolder(this.primaryMailboxInfo.RootUri, remaining, ExchangeFolderType.Journal);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        parentUri = mailFolder.Uri;
                                                        this.Client.FolderExists(parentUri, remaining, out mailFolder);
                                                        if (mailFolder == null)
                                                        {
                                                            mailFolder = this.Client.CreateFolder(parentUri, remaining, ExchangeFolderType.Journal);
                                                        }
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                        else if (folderPath.ToLower().EndsWith(StringResources.GetString(4805)))
                                        {
                                            // The mail folder suffixes map to existing well-known
                                            // folders through primaryMailboxInfo. Nothing is
                                            // created in these branches.
                                            mailFolder = this.Client.GetFolderInfo(this.primaryMailboxInfo.InboxUri);
                                        }
                                        else if (folderPath.ToLower().EndsWith(StringResources.GetString(23399)))
                                        {
                                            mailFolder = this.Client.GetFolderInfo(this.primaryMailboxInfo.DeletedItemsUri);
                                        }
                                        else if (folderPath.ToLower().EndsWith(StringResources.GetString(23439)))
                                        {
                                            mailFolder = this.Client.GetFolderInfo(this.primaryMailboxInfo.DraftsUri);
                                        }
                                        else if (folderPath.ToLower().EndsWith(StringResources.GetString(23452)) || folderPath.ToLower().EndsWith(StringResources.GetString(23473)))
                                        {
                                            // Either of two suffixes leads to the sent items
                                            // folder.
                                            mailFolder = this.Client.GetFolderInfo(this.primaryMailboxInfo.SentItemsUri);
                                        }
                                        else if (folderPath.ToLower().EndsWith(StringResources.GetString(23426)))
                                        {
                                            mailFolder = this.Client.GetFolderInfo(this.primaryMailboxInfo.OutboxUri);
                                        }
                                        else if (folderPath.ToLower().EndsWith(StringResources.GetString(23482)))
                                        {
                                            mailFolder = this.Client.GetFolderInfo(this.primaryMailboxInfo.JournalUri);
                                        }
                                        else if (hasCalendar)
                                        {
                                            // Builds the same folder chain as the journal branch,
                                            // but each created folder gets the appointment type.
                                            remaining = folderPath;
                                            while (true)
                                            {
                                                index = remaining.IndexOf('\\');
                                                if (index != -1)
                                                {
                                                    part = remaining.Substring(0, index);
                                                    parentUri = mailFolder.Uri ?? this.primaryMailboxInfo.RootUri;
                                                    this.Client.FolderExists(parentUri, part, out mailFolder);
                                                    if (mailFolder == null)
                                                    {
                                                        mailFolder = this.Client.CreateFolder(parentUri, part, ExchangeFolderType.Appointment);
                                                    }
                                                    remaining = remaining.Remove(0, index + 1);
                                                }
                                                else
                                                {
                                                    if (mailFolder.Uri == null)
                                                    {
                                                        this.Client.FolderExists(this.primaryMailboxInfo.RootUri, remaining, out mailFolder);
                                                        if (mailFolder == null)
                                                        {
                                                            mailFolder = this.Client.CreateFolder(this.primaryMailboxInfo.RootUri, remaining, ExchangeFolderType.Appointment);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        parentUri = mailFolder.Uri;
                                                        this.Client.FolderExists(parentUri, remaining, out mailFolder);
                                                        if (mailFolder == null)
                                                        {
                                                            mailFolder = this.Client.CreateFolder(parentUri, remaining, ExchangeFolderType.Appointment);
                                                        }
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                        else if (hasContacts)
                                        {
                                            // Builds the same folder chain again, but each created
                                            // folder gets the contact type.
                                            remaining = folderPath;
                                            while (true)
                                            {
                                                index = remaining.IndexOf('\\');
                                                if (index != -1)
                                                {
                                                    part = remaining.Substring(0, index);
                                                    parentUri = mailFolder.Uri ?? this.primaryMailboxInfo.RootUri;
                                                    this.Client.FolderExists(parentUri, part, out mailFolder);
                                                    if (mailFolder == null)
                                                    {
                                                        mailFolder = this.Client.CreateFolder(parentUri, part, ExchangeFolderType.Contact);
                                                    }
                                                    remaining = remaining.Remove(0, index + 1);
                                                }
                                                else
                                                {
                                                    if (mailFolder.Uri == null)
                                                    {
                                                        this.Client.FolderExists(this.primaryMailboxInfo.RootUri, remaining, out mailFolder);
                                                        if (mailFolder == null)
                                                        {
                                                            mailFolder = this.Client.CreateFolder(this.primaryMailboxInfo.RootUri, remaining, ExchangeFolderType.Contact);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        parentUri = mailFolder.Uri;
                                                        this.Client.FolderExists(parentUri, remaining, out mailFolder);
                                                        if (mailFolder == null)
                                                        {
                                                            mailFolder = this.Client.CreateFolder(parentUri, remaining, ExchangeFolderType.Contact);
                                                        }
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                        else if (targetPath.IndexOf(StringResources.GetString(23497), StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            index = targetPath.IndexOf(StringResources.GetString(23514), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                targetPath = targetPath.Remove(index, 8);
                                            }
                                            targetPath = targetPath.Replace(StringResources.GetString(23514), "");
                                            // Replaces each resource string 4210 with 18936, so
                                            // the remaining multi-level path becomes one folder
                                            // name directly under the chosen parent.
                                            newFolderName = targetPath.Replace(StringResources.GetString(4210), StringResources.GetString(18936));
                                            this.Client.FolderExists(StringResources.GetString(23282), newFolderName, out mailFolder);
                                            if (mailFolder == null)
                                            {
                                                mailFolder = this.Client.CreateFolder(StringResources.GetString(23282), newFolderName);
                                            }
                                        }
                                        else if (targetPath.IndexOf(StringResources.GetString(23531), StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // Like the branch above, but six characters are
                                            // removed at the first match, and the single flattened
                                            // folder goes under the mailbox's notes folder.
                                            index = targetPath.IndexOf(StringResources.GetString(23544), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                targetPath = targetPath.Remove(index, 6);
                                            }
                                            targetPath = targetPath.Replace(StringResources.GetString(23544), "");
                                            newFolderName = targetPath.Replace(StringResources.GetString(4210), StringResources.GetString(18936));
                                            this.Client.FolderExists(this.primaryMailboxInfo.NotesUri, newFolderName, out mailFolder);
                                            if (mailFolder == null)
                                            {
                                                mailFolder = this.Client.CreateFolder(this.primaryMailboxInfo.NotesUri, newFolderName);
                                            }
                                        }
                                        else if (targetPath.IndexOf(StringResources.GetString(23557), StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // Like the branch above, but the flattened folder goes
                                            // under the mailbox's tasks folder.
                                            index = targetPath.IndexOf(StringResources.GetString(23570), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                targetPath = targetPath.Remove(index, 6);
                                            }
                                            targetPath = targetPath.Replace(StringResources.GetString(23570), "");
                                            newFolderName = targetPath.Replace(StringResources.GetString(4210), StringResources.GetString(18936));
                                            this.Client.FolderExists(this.primaryMailboxInfo.TasksUri, newFolderName, out mailFolder);
                                            if (mailFolder == null)
                                            {
                                                mailFolder = this.Client.CreateFolder(this.primaryMailboxInfo.TasksUri, newFolderName);
                                            }
                                        }
                                        else if ((targetPath.IndexOf(StringResources.GetString(23583), StringComparison.OrdinalIgnoreCase) != -1) || (targetPath.IndexOf(inboxName + StringResources.GetString(4210), StringComparison.OrdinalIgnoreCase) != -1))
                                        {
                                            index = targetPath.IndexOf(inboxName + StringResources.GetString(4210), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                targetPath = targetPath.Remove(index, inboxName.Length + 1);
                                            }
                                            index = targetPath.IndexOf(StringResources.GetString(23583), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                targetPath = targetPath.Remove(index, 6);
                                            }
                                            targetPath = targetPath.Replace(StringResources.GetString(23596), "");
                                            newFolderName = targetPath.Replace(StringResources.GetString(4210), StringResources.GetString(18936));
                                            this.Client.FolderExists(this.primaryMailboxInfo.InboxUri, newFolderName, out mailFolder);
                                            if (mailFolder == null)
                                            {
                                                mailFolder = this.Client.CreateFolder(this.primaryMailboxInfo.InboxUri, newFolderName);
                                            }
                                        }
                                        else if ((targetPath.IndexOf(StringResources.GetString(23609), StringComparison.OrdinalIgnoreCase) != -1) || (targetPath.IndexOf(deletedItemsName + StringResources.GetString(4210), StringComparison.OrdinalIgnoreCase) != -1))
                                        {
                                            index = targetPath.IndexOf(deletedItemsName + StringResources.GetString(4210), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                targetPath = targetPath.Remove(index, deletedItemsName.Length + 1);
                                            }
                                            index = targetPath.IndexOf(StringResources.GetString(23609), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                targetPath = targetPath.Remove(index, 14);
                                            }
                                            targetPath = targetPath.Replace(StringResources.GetString(23638), "");
                                            newFolderName = targetPath.Replace(StringResources.GetString(4210), StringResources.GetString(18936));
                                            this.Client.FolderExists(this.primaryMailboxInfo.DeletedItemsUri, newFolderName, out mailFolder);
                                            if (mailFolder == null)
                                            {
                                                mailFolder = this.Client.CreateFolder(this.primaryMailboxInfo.DeletedItemsUri, newFolderName);
                                            }
                                        }
                                        else if ((targetPath.IndexOf(StringResources.GetString(23667), StringComparison.OrdinalIgnoreCase) != -1) || (targetPath.IndexOf(draftsName + StringResources.GetString(4210), StringComparison.OrdinalIgnoreCase) != -1))
                                        {
                                            index = targetPath.IndexOf(draftsName + StringResources.GetString(4210), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                targetPath = targetPath.Remove(index, draftsName.Length + 1);
                                            }
                                            index = targetPath.IndexOf(StringResources.GetString(23667), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                targetPath = targetPath.Remove(index, 7);
                                            }
                                            targetPath = targetPath.Replace(StringResources.GetString(23682), "");
                                            newFolderName = targetPath.Replace(StringResources.GetString(4210), StringResources.GetString(18936));
                                            this.Client.FolderExists(this.primaryMailboxInfo.DraftsUri, newFolderName, out mailFolder);
                                            if (mailFolder == null)
                                            {
                                                mailFolder = this.Client.CreateFolder(this.primaryMailboxInfo.DraftsUri, newFolderName);
                                            }
                                        }
                                        else if ((targetPath.IndexOf(StringResources.GetString(23697), StringComparison.OrdinalIgnoreCase) != -1) || (targetPath.IndexOf(StringResources.GetString(23720), StringComparison.OrdinalIgnoreCase) != -1) || (targetPath.IndexOf(sentItemsName + StringResources.GetString(4210), StringComparison.OrdinalIgnoreCase) != -1))
                                        {
                                            index = targetPath.IndexOf(sentItemsName + StringResources.GetString(4210), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                targetPath = targetPath.Remove(index, sentItemsName.Length + 1);
                                            }
                                            index = targetPath.IndexOf(StringResources.GetString(23697), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                targetPath = targetPath.Remove(index, 11);
                                            }
                                            index = targetPath.IndexOf(StringResources.GetString(23720), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                targetPath = targetPath.Remove(index, 5);
                                            }
                                            targetPath = targetPath.Replace(StringResources.GetString(23731), "");
                                            newFolderName = targetPath.Replace(StringResources.GetString(4210), StringResources.GetString(18936));
                                            this.Client.FolderExists(this.primaryMailboxInfo.SentItemsUri, newFolderName, out mailFolder);
                                            if (mailFolder == null)
                                            {
                                                mailFolder = this.Client.CreateFolder(this.primaryMailboxInfo.SentItemsUri, newFolderName);
                                            }
                                        }
                                        else if (targetPath.IndexOf(StringResources.GetString(23754), StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            index = targetPath.IndexOf(StringResources.GetString(23754), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                targetPath = targetPath.Remove(index, 7);
                                            }
                                            targetPath = targetPath.Replace(StringResources.GetString(23769), "");
                                            newFolderName = targetPath.Replace(StringResources.GetString(4210), StringResources.GetString(18936));
                                            this.Client.FolderExists(this.primaryMailboxInfo.OutboxUri, newFolderName, out mailFolder);
                                            if (mailFolder == null)
                                            {
                                                mailFolder = this.Client.CreateFolder(this.primaryMailboxInfo.OutboxUri, newFolderName);
                                            }
                                        }
                                        else if (targetPath.IndexOf(StringResources.GetString(23784), StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            index = targetPath.IndexOf(StringResources.GetString(23784), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                targetPath = targetPath.Remove(index, 8);
                                            }
                                            targetPath = targetPath.Replace(StringResources.GetString(23801), "");
                                            newFolderName = targetPath.Replace(StringResources.GetString(4210), StringResources.GetString(18936));
                                            this.Client.FolderExists(this.primaryMailboxInfo.JournalUri, newFolderName, out mailFolder);
                                            if (mailFolder == null)
                                            {
                                                mailFolder = this.Client.CreateFolder(this.primaryMailboxInfo.JournalUri, newFolderName);
                                            }
                                        }
                                        else if (targetPath.IndexOf(StringResources.GetString(23818), StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            index = targetPath.IndexOf(StringResources.GetString(23818), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                targetPath = targetPath.Remove(index, 12);
                                            }
                                            targetPath = targetPath.Replace(StringResources.GetString(23843), "");
                                            newFolderName = targetPath.Replace(StringResources.GetString(4210), StringResources.GetString(18936));
                                            this.Client.FolderExists(this.primaryMailboxInfo.JunkeMailsUri, newFolderName, out mailFolder);
                                            if (mailFolder == null)
                                            {
                                                mailFolder = this.Client.CreateFolder(this.primaryMailboxInfo.JunkeMailsUri, newFolderName);
                                            }
                                        }
                                        else
                                        {
                                            // The fallback puts the flattened path directly under
                                            // the mailbox root. If the lookup or the creation
                                            // throws, fallbackFolderName is found or created under
                                            // the root instead, and the entry still gets a target.
                                            newFolderName = targetPath.Replace(StringResources.GetString(4210), StringResources.GetString(18936));
                                            try
                                            {
                                                this.Client.FolderExists(this.primaryMailboxInfo.RootUri, newFolderName, out mailFolder);
                                                if (mailFolder == null)
                                                {
                                                    mailFolder = this.Client.CreateFolder(this.primaryMailboxInfo.RootUri, newFolderName);
                                                }
                                            }
                                            catch
                                            {
                                                this.Client.FolderExists(this.primaryMailboxInfo.RootUri, this.fallbackFolderName, out mailFolder);
                                                if (mailFolder == null)
                                                {
                                                    mailFolder = this.Client.CreateFolder(this.primaryMailboxInfo.RootUri, this.fallbackFolderName);
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // Any failure in nested resolution reaches the per-entry
                                        // catch, where it is counted and logged and the entry is
                                        // skipped.
                                        throw;
                                    }
                                }
                                else if (hasContacts)
                                {
                                    // Non-nested contacts: the full name is the target root name,
                                    // resource string 18936 and the flattened path, created as one
                                    // contact folder under the mailbox's contacts folder.
                                    newFolderName = targetPath.Replace(StringResources.GetString(4210), StringResources.GetString(18936));
                                    fullFolderName = this.targetRootFolderName + StringResources.GetString(18936) + newFolderName;
                                    // Turning slash-as-separator off makes the client take
                                    // fullFolderName as one folder name instead of splitting it
                                    // into a path. It is switched back on right after the call.
                                    this.Client.UseSlashAsFolderSeparator = false;
                                    mailFolder = this.Client.CreateFolder(this.primaryMailboxInfo.ContactsUri, fullFolderName, ExchangeFolderType.Contact);
                                    this.Client.UseSlashAsFolderSeparator = true;
                                }
                                else if (hasCalendar)
                                {
                                    // Non-nested calendar entries build the same prefixed single
                                    // name and create it as an appointment folder under the
                                    // calendar folder.
                                    newFolderName = targetPath.Replace(StringResources.GetString(4210), StringResources.GetString(18936));
                                    fullFolderName = this.targetRootFolderName + StringResources.GetString(18936) + newFolderName;
                                    this.Client.UseSlashAsFolderSeparator = false;
                                    mailFolder = this.Client.CreateFolder(this.primaryMailboxInfo.CalendarUri, fullFolderName, ExchangeFolderType.Appointment);
                                    this.Client.UseSlashAsFolderSeparator = true;
                                }
                                else if (hasJournal)
                                {
                                    // Non-nested journal entries build the same prefixed single
                                    // name and create it as a journal folder under the journal
                                    // folder.
                                    newFolderName = targetPath.Replace(StringResources.GetString(4210), StringResources.GetString(18936));
                                    fullFolderName = this.targetRootFolderName + StringResources.GetString(18936) + newFolderName;
                                    this.Client.UseSlashAsFolderSeparator = false;
                                    mailFolder = this.Client.CreateFolder(this.primaryMailboxInfo.JournalUri, fullFolderName, ExchangeFolderType.Journal);
                                    this.Client.UseSlashAsFolderSeparator = true;
                                }
                                else
                                {
                                    // Plain mail entries use the same prefixed name. The parent
                                    // follows the subfolders option as at the start, and
                                    // FindOrCreateFolder reuses an existing folder with that name.
                                    newFolderName = targetPath.Replace(StringResources.GetString(4210), StringResources.GetString(18936));
                                    fullFolderName = this.targetRootFolderName + StringResources.GetString(18936) + newFolderName;
                                    rootUri = string.Empty;
                                    if (this.subfoldersCheckBox.Checked)
                                    {
                                        rootUri = this.primaryMailboxInfo.RootUri;
                                    }
                                    else
                                    {
                                        rootUri = StringResources.GetString(23282);
                                    }
                                    this.FindOrCreateFolder(rootUri, fullFolderName, ref mailFolder);
                                }
                            }
                            catch
                            {
                                throw;
                            }
                            // Hands the resolved folder to ReadFolderStructure together with the
                            // entry index, the constant 23, folderPath and the entry path. All
                            // other arguments are null or empty here.
                            this.ReadFolderStructure(fileIndex, 23, null, null, null, folderPath, this.srcMboxFiles[fileIndex].ToString(), "", null, null, null, mailFolder);
                        }
                        catch (Exception ex)
                        {
                            // A failure for one entry adds one to errorCount and logs the message,
                            // and the loop goes on with the next entry.
                            this.errorCount++;
                            this.AppendLogLine(ex.Message);
                        }
                    }
                    catch
                    {
                    }
                }
                string message;
                // An abort or any recorded error selects resource string 21748 as the summary
                // text, and a clean run selects 21787. errorCount is not reset in this method, so
                // it includes any count it held on entry.
                if (this.abortRequested || this.errorCount > 0)
                {
                    message = StringResources.GetString(21748);
                }
                else
                {
                    message = StringResources.GetString(21787);
                }
                string destinationPath = this.outputPathTextBox.Text.Trim();
                // In nested mode the uploads went into the mailbox's own folders, so the
                // destination shown is empty instead of the output text.
                if (this.nestedFoldersCheckBox.Checked)
                {
                    destinationPath = string.Empty;
                }
                message = message + string.Concat(StringResources.GetString(24122), destinationPath);
                try
                {
                    // Logs the destination, then one closing line chosen by whether the run was
                    // aborted. Logging failures are ignored.
                    statusText = StringResources.GetString(24272) + destinationPath;
                    this.AppendLogLine(statusText);
                    if (this.abortRequested)
                    {
                        this.AppendLogLine(StringResources.GetString(21962));
                    }
                    else
                    {
                        this.AppendLogLine(StringResources.GetString(22017));
                    }
                }
                catch
                {
                }
                // The UI is reset before the modal summary is shown, so the form is usable again
                // while the dialog is open.
                this.ResetUi();
                MainWindow.TopMostMessageBox.Show(message, this.messageCaption);
                // With the trial notice flag set, a second message follows. blFullTrialSaving
                // chooses between resource strings 22102 and 22334.
                if (this.showTrialNotice)
                {
                    if (this.blFullTrialSaving)
                    {
                        message = StringResources.GetString(22102);
                    }
                    else
                    {
                        message = StringResources.GetString(22334);
                    }
                    MainWindow.TopMostMessageBox.Show(message, this.messageCaption);
                }
                // The log file path is the installation path plus resource string 1406. If that
                // file exists, it is started with the program named by resource string 22612, with
                // the log path as the argument.
                string logFile = this.strInstallationPath + StringResources.GetString(1406);
                if (File.Exists(logFile))
                {
                    Process.Start(StringResources.GetString(22612), logFile);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                this.ResetUi();
            }
        }
    }
}
