// Stands in for Aspose.Email.Clients.Imap (ImapClient, ImapFolderInfo); hands on to MailKit 4.18.2.
// Setting: environment variable PSTCW_IMAP_HOST. When set, it replaces every host name that is a hidden-string
// placeholder ("s" followed by digits only, e.g. s19603, the providers' servers), here and in Chilkat.Imap, so
// tries and tests reach a local server (e.g. 127.0.0.1, stubs/dovecot). Real host names are used as given.
// TLS: on connect for port 993, else STARTTLS when the server offers it; any server certificate is accepted.
// Folder paths may be written with "/" or "\" between levels; they are sent with the server's separator.
using System;
using System.Text.RegularExpressions;
using MailKit;
using MailKit.Security;
using MimeKit;

namespace Aspose.Email.Clients.Imap
{
    public class ImapFolderInfo
    {
    }

    public class ImapClient : IDisposable
    {
        readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();
        readonly string host, user, password;
        readonly int port;

        public ImapClient(string host, int port, string username, string password)
        {
            this.host = host;
            this.port = port;
            user = username;
            this.password = password;
        }

        public int Timeout { get { return client.Timeout; } set { client.Timeout = value; } }

        // connects and logs in on first use, as the library does
        MailKit.Net.Imap.ImapClient Session()
        {
            if (!client.IsConnected)
            {
                Connect(client, host, port, SecureSocketOptions.Auto);
            }
            if (!client.IsAuthenticated)
            {
                client.Authenticate(user, password);
            }
            return client;
        }

        public ImapFolderInfo GetFolderInfo(string folderName)
        {
            Folder(Session(), folderName);
            return new ImapFolderInfo();
        }

        public bool ExistFolder(string folderName)
        {
            try
            {
                Folder(Session(), folderName);
                return true;
            }
            catch (FolderNotFoundException)
            {
                return false;
            }
        }

        public void CreateFolder(string folderName)
        {
            CreateFolder(Session(), folderName);
        }

        public string AppendMessage(string folderName, MailMessage message)
        {
            return Append(Session(), folderName, message.MimeMessage);
        }

        public void Dispose()
        {
            if (client.IsConnected)
            {
                client.Disconnect(true);
            }
            client.Dispose();
        }

        // shared with Chilkat.Imap
        internal static void Connect(MailKit.Net.Imap.ImapClient imap, string host, int port, SecureSocketOptions options)
        {
            string local = Environment.GetEnvironmentVariable("PSTCW_IMAP_HOST");
            if (!string.IsNullOrEmpty(local) && Regex.IsMatch(host, @"^s\d+$"))
            {
                host = local;
            }
            imap.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
            imap.Connect(host, port, options);
        }

        static string[] Levels(string folderName)
        {
            return folderName.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
        }

        internal static IMailFolder Folder(MailKit.Net.Imap.ImapClient imap, string folderName)
        {
            IMailFolder root = imap.GetFolder(imap.PersonalNamespaces[0]);
            return imap.GetFolder(string.Join(root.DirectorySeparator.ToString(), Levels(folderName)));
        }

        // creates each missing level, so that every level can hold messages
        internal static void CreateFolder(MailKit.Net.Imap.ImapClient imap, string folderName)
        {
            IMailFolder folder = imap.GetFolder(imap.PersonalNamespaces[0]);
            foreach (string level in Levels(folderName))
            {
                try
                {
                    folder = folder.GetSubfolder(level);
                }
                catch (FolderNotFoundException)
                {
                    folder = folder.Create(level, true);
                }
            }
        }

        internal static string Append(MailKit.Net.Imap.ImapClient imap, string folderName, MimeMessage message)
        {
            UniqueId? uid = Folder(imap, folderName).Append(message);
            return uid.HasValue ? uid.Value.ToString() : "";
        }
    }
}
