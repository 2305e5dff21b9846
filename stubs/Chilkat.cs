// Stands in for the Chilkat .NET components Chilkat.Imap and Chilkat.Tar.
// Imap hands on to MailKit 4.18.2 (through the folder helpers of the ImapClient stand-in); its host follows the
// same PSTCW_IMAP_HOST setting (see Aspose.Email.Clients.Imap.cs). Like Chilkat, its methods report failure by
// returning false. Tar hands on to SharpZipLib 1.4.2 and writes gzip-compressed tar files; each directory added
// with AddDirRoot is stored under its own name (entries relative to its parent directory).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;
using MailKit.Security;
using MimeKit;
using AsposeImap = Aspose.Email.Clients.Imap.ImapClient;

namespace Chilkat
{
    public class Imap
    {
        readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();

        public bool UnlockComponent(string unlockCode)
        {
            return true;
        }

        public bool Ssl { get; set; }

        public int Port { get; set; } = 143;

        internal static bool Try(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool Connect(string domainName)
        {
            return Try(() => AsposeImap.Connect(client, domainName, Port, Ssl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTlsWhenAvailable));
        }

        public bool Login(string login, string password)
        {
            return Try(() => client.Authenticate(login, password));
        }

        public bool Disconnect()
        {
            return Try(() => client.Disconnect(true));
        }

        public bool CreateMailbox(string mailbox)
        {
            return Try(() => AsposeImap.CreateFolder(client, mailbox));
        }

        public bool SelectMailbox(string mailbox)
        {
            return Try(() => AsposeImap.Folder(client, mailbox).Open(MailKit.FolderAccess.ReadWrite));
        }

        public bool AppendMime(string mailbox, string mimeText)
        {
            return Try(() => AsposeImap.Append(client, mailbox, MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(mimeText)))));
        }
    }

    public class Tar
    {
        readonly List<string> dirRoots = new List<string>();

        public bool UnlockComponent(string unlockCode)
        {
            return true;
        }

        // the tar header format name; SharpZipLib writes its own (ustar/GNU long names)
        public string WriteFormat { get; set; }

        public bool AddDirRoot(string dirPath)
        {
            if (!Directory.Exists(dirPath))
            {
                return false;
            }
            dirRoots.Add(Path.GetFullPath(dirPath).TrimEnd(Path.DirectorySeparatorChar));
            return true;
        }

        // writes the directories added since the last write (the callers add one per archive)
        public bool WriteTarGz(string tarGzPath)
        {
            bool written = Imap.Try(() =>
            {
                using (TarArchive tar = TarArchive.CreateOutputTarArchive(new GZipOutputStream(File.Create(tarGzPath)), Encoding.UTF8))
                {
                    foreach (string dirRoot in dirRoots)
                    {
                        tar.RootPath = Path.GetDirectoryName(dirRoot);
                        tar.WriteEntry(TarEntry.CreateEntryFromFile(dirRoot), true);
                    }
                }
            });
            dirRoots.Clear();
            return written;
        }

    }
}
