// Stands in for Aspose.Email.Clients.Exchange (ExchangeMailboxInfo, ExchangeFolderInfo, ExchangeFolderType,
// ItemChoice) and Aspose.Email.Clients.Exchange.WebService (EWSClient, IEWSClient). No Exchange server or EWS
// client library is at hand, so this is a small working replacement that keeps mailboxes on disk.
// Setting: environment variable PSTCW_EWS_ROOT, the directory holding the mailboxes (the service URL is not used).
// A mailbox is a directory under it named by the mailbox's SMTP address, holding a file "password" with the
// password (the first line); its folders are directories, its messages .eml files (written through
// Aspose.Email.MailMessage.Save). A folder URI is the folder's path relative to PSTCW_EWS_ROOT with "/" between
// levels ("user@example.com/Inbox"); a URI that does not start with a mailbox is taken inside the current one.
// Login: the user name is the mailbox's address or the part before "@", and the password must match; else the
// client is not made (System.Net.WebException). The standard folders are made when a mailbox is first used.
// CreateFolder refuses a folder that is there already, as a server does.
using System;
using System.IO;
using System.Linq;
using System.Net;
using Aspose.Email.PersonalInfo;

namespace Aspose.Email.Clients.Exchange
{
    public enum ExchangeFolderType
    {
        Appointment,
        Contact,
        Journal,
        Task
    }

    public enum ItemChoice
    {
        SmtpAddress
    }

    public class ExchangeFolderInfo
    {
        public string Uri { get; internal set; }
    }

    public class ExchangeMailboxInfo
    {
        internal ExchangeMailboxInfo(string mailbox)
        {
            RootUri = mailbox;
            InboxUri = mailbox + "/Inbox";
            DraftsUri = mailbox + "/Drafts";
            SentItemsUri = mailbox + "/Sent Items";
            DeletedItemsUri = mailbox + "/Deleted Items";
            OutboxUri = mailbox + "/Outbox";
            JunkeMailsUri = mailbox + "/Junk Email";
            CalendarUri = mailbox + "/Calendar";
            ContactsUri = mailbox + "/Contacts";
            TasksUri = mailbox + "/Tasks";
            NotesUri = mailbox + "/Notes";
            JournalUri = mailbox + "/Journal";
        }

        public string RootUri { get; }
        public string InboxUri { get; }
        public string DraftsUri { get; }
        public string SentItemsUri { get; }
        public string DeletedItemsUri { get; }
        public string OutboxUri { get; }
        public string JunkeMailsUri { get; }
        public string CalendarUri { get; }
        public string ContactsUri { get; }
        public string TasksUri { get; }
        public string NotesUri { get; }
        public string JournalUri { get; }
    }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    public interface IEWSClient
    {
        bool UseSlashAsFolderSeparator { get; set; }
        ExchangeMailboxInfo GetMailboxInfo();
        ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress);
        Contact[] GetMailboxes();
        void ImpersonateUser(ItemChoice itemChoice, string itemValue);
        ExchangeFolderInfo GetFolderInfo(string folderUri);
        bool FolderExists(string parentFolderUri, string folderName, out ExchangeFolderInfo folderInfo);
        ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName);
        ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName, ExchangeFolderType folderType);
        string AppendMessage(string folderUri, MailMessage message);
    }

    public static class EWSClient
    {
        public static IEWSClient GetEWSClient(string mailboxUri, ICredentials credentials)
        {
            NetworkCredential credential = credentials.GetCredential(null, "Basic");
            return GetEWSClient(mailboxUri, credential.UserName, credential.Password, credential.Domain);
        }

        public static IEWSClient GetEWSClient(string mailboxUri, string username, string password, string domain)
        {
            return new DiskEwsClient(username, password);
        }
    }

    class DiskEwsClient : IEWSClient
    {
        static readonly string[] StandardFolders =
            { "Inbox", "Drafts", "Sent Items", "Deleted Items", "Outbox", "Junk Email", "Calendar", "Contacts", "Tasks", "Notes", "Journal" };

        readonly string root = Environment.GetEnvironmentVariable("PSTCW_EWS_ROOT");
        string mailbox;

        internal DiskEwsClient(string username, string password)
        {
            string found = string.IsNullOrEmpty(root) ? null : Match(username);
            if (found == null || File.ReadAllLines(Path.Combine(root, found, "password")).FirstOrDefault() != password)
            {
                throw new WebException("The remote server returned an error: (401) Unauthorized.");
            }
            mailbox = found;
        }

        public bool UseSlashAsFolderSeparator { get; set; }

        // names of the directories under the root that hold a password file
        string[] Mailboxes()
        {
            return Directory.GetDirectories(root).Select(Path.GetFileName)
                .Where(m => File.Exists(Path.Combine(root, m, "password"))).ToArray();
        }

        // a mailbox is named by its full address or by the part before "@"
        string Match(string address)
        {
            return Mailboxes().FirstOrDefault(m =>
                string.Equals(m, address, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(m.Split('@')[0], address, StringComparison.OrdinalIgnoreCase));
        }

        string Find(string address)
        {
            string found = Match(address);
            if (found == null)
            {
                throw new ArgumentException("No mailbox " + address);
            }
            return found;
        }

        public ExchangeMailboxInfo GetMailboxInfo()
        {
            return GetMailboxInfo(mailbox);
        }

        public ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress)
        {
            string found = Find(mailboxAddress);
            foreach (string folder in StandardFolders)
            {
                Directory.CreateDirectory(Path.Combine(root, found, folder));
            }
            return new ExchangeMailboxInfo(found);
        }

        public Contact[] GetMailboxes()
        {
            return Mailboxes().Select(m =>
            {
                Contact contact = new Contact { DisplayName = m.Split('@')[0] };
                contact.EmailAddresses.Add(new MailAddress(m));
                return contact;
            }).ToArray();
        }

        public void ImpersonateUser(ItemChoice itemChoice, string itemValue)
        {
            mailbox = Find(itemValue);
        }

        // the URI of a folder: starts with a mailbox, or is taken inside the current one
        string Uri(string folderUri)
        {
            string first = folderUri.Split('/')[0];
            return Mailboxes().Contains(first, StringComparer.OrdinalIgnoreCase) ? folderUri : mailbox + "/" + folderUri;
        }

        string PathOf(string uri)
        {
            return Path.Combine(root, uri.Replace('/', Path.DirectorySeparatorChar));
        }

        string ChildUri(string parentFolderUri, string folderName)
        {
            return Uri(parentFolderUri) + "/" + (UseSlashAsFolderSeparator ? folderName : folderName.Replace("/", "%2F"));
        }

        public ExchangeFolderInfo GetFolderInfo(string folderUri)
        {
            string uri = Uri(folderUri);
            if (!Directory.Exists(PathOf(uri)))
            {
                throw new DirectoryNotFoundException("No folder " + folderUri);
            }
            return new ExchangeFolderInfo { Uri = uri };
        }

        public bool FolderExists(string parentFolderUri, string folderName, out ExchangeFolderInfo folderInfo)
        {
            string uri = ChildUri(parentFolderUri, folderName);
            folderInfo = Directory.Exists(PathOf(uri)) ? new ExchangeFolderInfo { Uri = uri } : null;
            return folderInfo != null;
        }

        public ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName)
        {
            string uri = ChildUri(parentFolderUri, folderName);
            if (Directory.Exists(PathOf(uri)))
            {
                throw new InvalidOperationException("A folder with the same name already exists: " + uri);
            }
            Directory.CreateDirectory(PathOf(uri));
            return new ExchangeFolderInfo { Uri = uri };
        }

        public ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName, ExchangeFolderType folderType)
        {
            return CreateFolder(parentFolderUri, folderName);
        }

        public string AppendMessage(string folderUri, MailMessage message)
        {
            string uri = GetFolderInfo(folderUri).Uri + "/" + Guid.NewGuid().ToString("N") + ".eml";
            message.Save(PathOf(uri));
            return uri;
        }
    }
}
