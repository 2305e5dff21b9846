// Stands in for Aspose.Email.Storage.Pst (PersonalStorage, FolderInfo, MessageInfo, MessageStore) and
// Aspose.Email.Storage.Mbox (MboxrdStorageWriter).
// Reading a real PST/OST hands on to Debian pst-utils: `readpst -q -j 0 -D -b -r -8 -cv -o <temp> <pst>` writes one folder
// per PST folder holding an `mbox` file (mboxrd, parsed with MimeKit 4.18.2) and `contacts` (vCards), `calendar` and
// `journal` (iCalendar) files, whose items GetContents lists; the temp folder is removed on Dispose.
// No package writes PST, so PersonalStorage.Create writes a plain stand-in container instead, whatever the file is
// called: a ZIP archive (System.IO.Compression) with a directory entry per folder ("Inbox/", "Inbox/Sub/"), one entry
// per item in it (messages as NNNNNN.eml, contacts .vcf, appointments and tasks .ics, notes .txt with the creation date
// as the entry time) and, written on Dispose, "manifest.txt": the store's display name, then a line
// "<folder entry path>\t<container class>\t<display name>" per folder. Entries are flushed as they are added, so the
// file grows with its content. FromFile reads such a container back (after Dispose) with the same folder/item view.
// MboxrdStorageWriter writes mboxrd through MimeKit; readpst's mbox files are read with MimeParser(MimeFormat.Mbox),
// then the mboxrd quote ('>') of ">From " lines in each message is dropped (Mboxrd).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Aspose.Email.Calendar;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using MimeKit;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion
    {
        Unicode
    }

    public enum StandardIpmFolder
    {
        Unspecified,
        Inbox,
        Outbox,
        SentItems,
        DeletedItems,
        Appointments,
        Contacts,
        Journal
    }

    public class MessageStore
    {
        internal MessageStore(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; private set; }

        public void ChangeDisplayName(string displayName)
        {
            DisplayName = displayName;
        }
    }

    public class MessageInfo
    {
        internal MessageInfo(string subject, string sender, string messageClass, string entryId, Func<MimeMessage> load)
        {
            Subject = subject ?? string.Empty;
            Sender = sender ?? string.Empty;
            MessageClass = messageClass;
            EntryIdString = entryId;
            Load = load;
        }

        public string Subject { get; }
        public string Sender { get; }
        public string MessageClass { get; }
        public string EntryIdString { get; }
        internal readonly Func<MimeMessage> Load;

        internal static MessageInfo Of(MimeMessage m, string entryId, Func<MimeMessage> load)
        {
            MailboxAddress from = m.From.Mailboxes.FirstOrDefault();
            return new MessageInfo(m.Subject, from == null ? null : string.IsNullOrEmpty(from.Name) ? from.Address : from.Name, "IPM.Note", entryId, load);
        }

        // the items of a vCard (.vcf, contacts), iCalendar (.ics, calendar, journal) or note (.txt) text
        internal static IEnumerable<MessageInfo> OfText(string text, string kind, string entryId, DateTime date)
        {
            if (kind == ".txt")
            {
                string subject = text.Split('\n')[0].Trim();
                yield return new MessageInfo(subject, null, "IPM.StickyNote", entryId, () => Message(subject, "plain", text, date));
                yield break;
            }
            bool vcard = kind == ".vcf";
            int n = 0;
            foreach (List<string> c in vcard ? Ics.Components(text, "VCARD") : Ics.Components(text, "VEVENT", "VTODO", "VJOURNAL"))
            {
                string subject = Ics.Text(c, vcard ? "FN" : "SUMMARY");
                string organizer = Ics.Get(c, "ORGANIZER");
                string body = vcard ? string.Join("\r\n", c) + "\r\n" : "BEGIN:VCALENDAR\r\nVERSION:2.0\r\n" + string.Join("\r\n", c) + "\r\nEND:VCALENDAR\r\n";
                string messageClass = vcard ? "IPM.Contact" : c[0] == "BEGIN:VTODO" ? "IPM.Task" : c[0] == "BEGIN:VJOURNAL" ? "IPM.Activity" : "IPM.Appointment";
                yield return new MessageInfo(subject, organizer == null ? null : Ics.Param(organizer, "CN") ?? Ics.Value(organizer), messageClass, entryId + "#" + n++, () => Message(subject, vcard ? "vcard" : "calendar", body, date));
            }
        }

        static MimeMessage Message(string subject, string subtype, string text, DateTime date)
        {
            return new MimeMessage { Subject = subject, Date = date, Body = new TextPart(subtype) { Text = text } };
        }
    }

    public class MessageInfoCollection : List<MessageInfo>
    {
    }

    public class FolderInfoCollection : List<FolderInfo>
    {
    }

    public class FolderInfo
    {
        readonly PersonalStorage storage;
        readonly FolderInfo parent;
        readonly string name;
        internal readonly List<FolderInfo> SubFolders = new List<FolderInfo>();
        internal string EntryPath = string.Empty;
        internal Func<IEnumerable<MessageInfo>> LoadContents;
        MessageInfoCollection contents;

        internal FolderInfo(PersonalStorage storage, FolderInfo parent, string name, string containerClass)
        {
            this.storage = storage;
            this.parent = parent;
            this.name = name;
            ContainerClass = containerClass;
        }

        public string DisplayName => parent == null ? storage.Store.DisplayName : name;
        public string ContainerClass { get; }
        public int ContentCount => GetContents().Count;
        public bool HasSubFolders => SubFolders.Count > 0;

        public FolderInfoCollection GetSubFolders()
        {
            FolderInfoCollection list = new FolderInfoCollection();
            list.AddRange(SubFolders);
            return list;
        }

        public MessageInfoCollection GetContents()
        {
            if (contents == null)
            {
                contents = new MessageInfoCollection();
                if (LoadContents != null)
                {
                    contents.AddRange(LoadContents());
                }
            }
            MessageInfoCollection list = new MessageInfoCollection();
            list.AddRange(contents);
            return list;
        }

        public FolderInfo GetSubFolder(string name)
        {
            return GetSubFolder(name, false);
        }

        public FolderInfo GetSubFolder(string name, bool ignoreCase)
        {
            return SubFolders.FirstOrDefault(f => string.Equals(f.name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
        }

        // "\Folder\Sub" below the root folder; "" for the root
        public string RetrieveFullPath()
        {
            return parent == null ? string.Empty : parent.RetrieveFullPath() + "\\" + name;
        }

        public FolderInfo AddSubFolder(string name)
        {
            return AddSubFolder(name, "IPF.Note");
        }

        // an existing subfolder of the same name (any case) is returned as it is
        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            FolderInfo folder = GetSubFolder(name, true);
            if (folder == null)
            {
                string safe = string.IsNullOrEmpty(name) ? "_" : name.Replace('/', '_').Replace('\\', '_');
                folder = new FolderInfo(storage, this, name, containerClass) { EntryPath = (EntryPath.Length > 0 ? EntryPath + "/" : "") + safe };
                storage.AddFolder(folder);
                SubFolders.Add(folder);
            }
            return folder;
        }

        public string AddMessage(MapiMessage message)
        {
            string id = storage.AddEntry(this, ".eml", DateTime.Now, s => message.MimeMessage.WriteTo(s));
            Added(MessageInfo.Of(message.MimeMessage, id, null));
            return id;
        }

        public string AddMapiMessageItem(IMapiMessageItem item)
        {
            Tuple<string, string, string, string> text = ToText.Of(item);
            byte[] bytes = Encoding.UTF8.GetBytes(text.Item2);
            string id = storage.AddEntry(this, text.Item1, item is MapiNote note ? note.CreationDate : DateTime.Now, s => s.Write(bytes, 0, bytes.Length));
            Added(new MessageInfo(text.Item3, null, text.Item4, id, null));
            return id;
        }

        void Added(MessageInfo info)
        {
            GetContents();
            contents.Add(info);
        }
    }

    public class PersonalStorage : IDisposable
    {
        FileStream file;
        ZipArchive zip;
        int entries;
        string extracted;
        readonly List<FolderInfo> folders = new List<FolderInfo>();
        readonly Dictionary<StandardIpmFolder, FolderInfo> predefined = new Dictionary<StandardIpmFolder, FolderInfo>();

        public FolderInfo RootFolder { get; private set; }
        public MessageStore Store { get; private set; }

        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            PersonalStorage storage = new PersonalStorage { Store = new MessageStore(Path.GetFileNameWithoutExtension(path)) };
            storage.file = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
            storage.zip = new ZipArchive(storage.file, ZipArchiveMode.Create, true);
            storage.RootFolder = new FolderInfo(storage, null, null, "IPF.Note");
            return storage;
        }

        public static PersonalStorage FromFile(string path)
        {
            byte[] head = new byte[4];
            using (FileStream stream = File.OpenRead(path))
            {
                stream.Read(head, 0, 4);
            }
            return head[0] == 'P' && head[1] == 'K' && head[2] == 3 && head[3] == 4 ? OpenContainer(path) : Extract(path);
        }

        static PersonalStorage OpenContainer(string path)
        {
            PersonalStorage storage = new PersonalStorage();
            storage.file = File.OpenRead(path);
            storage.zip = new ZipArchive(storage.file, ZipArchiveMode.Read);
            string[] manifest;
            using (StreamReader reader = new StreamReader(storage.zip.GetEntry("manifest.txt").Open(), Encoding.UTF8))
            {
                manifest = reader.ReadToEnd().Split(new[] { "\r\n" }, StringSplitOptions.None);
            }
            storage.Store = new MessageStore(manifest[0]);
            storage.RootFolder = new FolderInfo(storage, null, null, "IPF.Note");
            Dictionary<string, FolderInfo> byPath = new Dictionary<string, FolderInfo> { { string.Empty, storage.RootFolder } };
            foreach (string[] line in manifest.Skip(1).Where(l => l.Length > 0).Select(l => l.Split('\t')))
            {
                int slash = line[0].LastIndexOf('/');
                FolderInfo parent = byPath[slash < 0 ? string.Empty : line[0].Substring(0, slash)];
                FolderInfo folder = new FolderInfo(storage, parent, line[2], line[1]) { EntryPath = line[0] };
                parent.SubFolders.Add(folder);
                byPath[line[0]] = folder;
            }
            foreach (KeyValuePair<string, FolderInfo> pair in byPath)
            {
                List<ZipArchiveEntry> items = storage.zip.Entries.Where(e => !e.FullName.EndsWith("/") && e.FullName != "manifest.txt" && (e.FullName.LastIndexOf('/') < 0 ? string.Empty : e.FullName.Substring(0, e.FullName.LastIndexOf('/'))) == pair.Key).ToList();
                pair.Value.LoadContents = () => items.SelectMany(e => ContainerItems(e));
            }
            return storage;
        }

        static IEnumerable<MessageInfo> ContainerItems(ZipArchiveEntry entry)
        {
            Func<Stream> open = () => { MemoryStream data = new MemoryStream(); using (Stream s = entry.Open()) { s.CopyTo(data); } data.Position = 0; return data; };
            string kind = Path.GetExtension(entry.FullName);
            if (kind == ".eml")
            {
                Func<MimeMessage> load = () => MimeMessage.Load(open());
                return new[] { MessageInfo.Of(load(), entry.FullName, load) };
            }
            return MessageInfo.OfText(new StreamReader(open(), Encoding.UTF8).ReadToEnd(), kind, entry.FullName, entry.LastWriteTime.DateTime);
        }

        // a real PST/OST: readpst extracts it into a temp folder tree
        static PersonalStorage Extract(string path)
        {
            string output = Path.Combine(Path.GetTempPath(), "readpst-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(output);
            string source = Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
            ProcessStartInfo start = new ProcessStartInfo("readpst", "-q -j 0 -D -b -r -8 -cv -o \"" + output + "\" \"" + source + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process readpst = Process.Start(start))
            {
                readpst.StandardOutput.ReadToEndAsync();
                string errors = readpst.StandardError.ReadToEnd();
                readpst.WaitForExit();
                if (readpst.ExitCode != 0)
                {
                    Directory.Delete(output, true);
                    throw new IOException("readpst failed on " + path + ": " + errors);
                }
            }
            string[] tops = Directory.GetDirectories(output);
            string root = tops.Length == 1 && Directory.GetFiles(output).Length == 0 ? tops[0] : output;
            PersonalStorage storage = new PersonalStorage { extracted = output, Store = new MessageStore(root == output ? Path.GetFileNameWithoutExtension(source) : Path.GetFileName(root)) };
            storage.RootFolder = storage.DirectoryFolder(root, null);
            return storage;
        }

        FolderInfo DirectoryFolder(string dir, FolderInfo parent)
        {
            string containerClass = File.Exists(Path.Combine(dir, "contacts")) ? "IPF.Contact" : File.Exists(Path.Combine(dir, "calendar")) ? "IPF.Appointment" : File.Exists(Path.Combine(dir, "journal")) ? "IPF.Journal" : "IPF.Note";
            FolderInfo folder = new FolderInfo(this, parent, Path.GetFileName(dir), containerClass);
            folder.LoadContents = () => DirectoryItems(dir);
            foreach (string sub in Directory.GetDirectories(dir).OrderBy(d => d, StringComparer.Ordinal))
            {
                folder.SubFolders.Add(DirectoryFolder(sub, folder));
            }
            return folder;
        }

        static IEnumerable<MessageInfo> DirectoryItems(string dir)
        {
            List<MessageInfo> items = new List<MessageInfo>();
            string mbox = Path.Combine(dir, "mbox");
            if (File.Exists(mbox))
            {
                using (FileStream stream = File.OpenRead(mbox))
                {
                    MimeParser parser = new MimeParser(stream, MimeFormat.Mbox);
                    while (!parser.IsEndOfStream)
                    {
                        MimeMessage message = parser.ParseMessage();
                        long offset = parser.MboxMarkerOffset;
                        items.Add(MessageInfo.Of(message, mbox + "#" + offset, () => LoadAt(mbox, offset)));
                    }
                }
            }
            foreach (string name in new[] { "contacts", "calendar", "journal" })
            {
                string path = Path.Combine(dir, name);
                if (File.Exists(path))
                {
                    items.AddRange(MessageInfo.OfText(File.ReadAllText(path), name == "contacts" ? ".vcf" : ".ics", path, File.GetLastWriteTime(path)));
                }
            }
            return items;
        }

        static MimeMessage LoadAt(string mbox, long offset)
        {
            using (FileStream stream = File.OpenRead(mbox))
            {
                stream.Seek(offset, SeekOrigin.Begin);
                return Mboxrd.Unquote(new MimeParser(stream, MimeFormat.Mbox).ParseMessage());
            }
        }

        public MapiMessage ExtractMessage(MessageInfo info)
        {
            if (info.Load == null)
            {
                throw new NotSupportedException("Items of a storage being written can be read after it is disposed and opened again.");
            }
            return new MapiMessage(info.Load()) { MessageClass = info.MessageClass };
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder type)
        {
            FolderInfo folder = RootFolder.AddSubFolder(name, type == StandardIpmFolder.Appointments ? "IPF.Appointment" : type == StandardIpmFolder.Contacts ? "IPF.Contact" : type == StandardIpmFolder.Journal ? "IPF.Journal" : "IPF.Note");
            if (!predefined.ContainsKey(type))
            {
                predefined[type] = folder;
            }
            return folder;
        }

        public FolderInfo GetPredefinedFolder(StandardIpmFolder type)
        {
            FolderInfo folder;
            return predefined.TryGetValue(type, out folder) ? folder : null;
        }

        internal void AddFolder(FolderInfo folder)
        {
            Writable();
            zip.CreateEntry(folder.EntryPath + "/");
            folders.Add(folder);
        }

        internal string AddEntry(FolderInfo folder, string extension, DateTime time, Action<Stream> write)
        {
            Writable();
            string name = (folder.EntryPath.Length > 0 ? folder.EntryPath + "/" : "") + (++entries).ToString("D6") + extension;
            ZipArchiveEntry entry = zip.CreateEntry(name, CompressionLevel.Optimal);
            entry.LastWriteTime = time;
            using (Stream stream = entry.Open())
            {
                write(stream);
            }
            file.Flush();
            return name;
        }

        void Writable()
        {
            if (zip == null || zip.Mode != ZipArchiveMode.Create)
            {
                throw new NotSupportedException("This storage was opened for reading.");
            }
        }

        public void Dispose()
        {
            if (zip != null && zip.Mode == ZipArchiveMode.Create)
            {
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("manifest.txt").Open(), new UTF8Encoding(false)))
                {
                    writer.Write(Store.DisplayName + "\r\n");
                    foreach (FolderInfo f in folders)
                    {
                        writer.Write(f.EntryPath + "\t" + f.ContainerClass + "\t" + f.DisplayName.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ') + "\r\n");
                    }
                }
            }
            zip?.Dispose();
            file?.Dispose();
            zip = null;
            file = null;
            if (extracted != null && Directory.Exists(extracted))
            {
                Directory.Delete(extracted, true);
            }
        }
    }
}

namespace Aspose.Email.Storage.Mbox
{
    // mboxrd: a "From <sender> <asctime>" line before each message, and one more ">" before any line matching ^>*From
    public class MboxrdStorageWriter : IDisposable
    {
        readonly FileStream stream;

        // leaveOpen has nothing to leave open when the writer opens the file itself
        public MboxrdStorageWriter(string path, bool leaveOpen)
        {
            stream = File.Create(path);
        }

        // Where the line text[start, end) reads ">*From ": the index past its '>' run; otherwise -1.
        internal static int QuotedFrom(byte[] text, int start, int end)
        {
            int gt = start;
            while (gt < end && text[gt] == '>')
            {
                gt++;
            }
            return end - gt >= 5 && Encoding.ASCII.GetString(text, gt, 5) == "From " ? gt : -1;
        }

        public void WriteMessage(MailMessage message)
        {
            MimeMessage m = message.MimeMessage;
            string sender = m.From.Mailboxes.FirstOrDefault()?.Address;
            DateTime date = m.Date == DateTimeOffset.MinValue ? DateTime.UtcNow : m.Date.UtcDateTime;
            string marker = "From " + (string.IsNullOrEmpty(sender) ? "MAILER-DAEMON" : sender.Replace(' ', '_')) + " "
                + date.ToString("ddd MMM ", CultureInfo.InvariantCulture) + date.Day.ToString().PadLeft(2) + date.ToString(" HH:mm:ss yyyy", CultureInfo.InvariantCulture) + "\n";
            byte[] head = Encoding.ASCII.GetBytes(marker);
            stream.Write(head, 0, head.Length);
            byte[] text;
            using (MemoryStream data = new MemoryStream())
            {
                FormatOptions options = FormatOptions.Default.Clone();
                options.NewLineFormat = NewLineFormat.Unix;
                m.WriteTo(options, data);
                text = data.ToArray();
            }
            for (int start = 0; start < text.Length;)
            {
                int end = Array.IndexOf(text, (byte)'\n', start);
                end = end < 0 ? text.Length : end + 1;
                if (QuotedFrom(text, start, end) >= 0)
                {
                    stream.WriteByte((byte)'>');
                }
                stream.Write(text, start, end - start);
                start = end;
            }
            if (text.Length > 0 && text[text.Length - 1] != '\n')
            {
                stream.WriteByte((byte)'\n');
            }
            stream.WriteByte((byte)'\n');
            stream.Flush();
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }

    // mboxrd reading: MimeParser finds the messages, then one '>' is dropped from each line matching ^>+From  in
    // the content of every part
    internal static class Mboxrd
    {
        internal static MimeMessage Unquote(MimeMessage message)
        {
            Unquote(message.Body);
            return message;
        }

        static void Unquote(MimeEntity entity)
        {
            if (entity is Multipart multipart)
            {
                foreach (MimeEntity child in multipart)
                {
                    Unquote(child);
                }
            }
            else if (entity is MessagePart attached)
            {
                Unquote(attached.Message.Body);
            }
            else if (entity is MimePart part && part.Content != null)
            {
                MemoryStream raw = new MemoryStream();
                part.Content.WriteTo(raw);
                byte[] text = raw.ToArray();
                MemoryStream unquoted = new MemoryStream();
                for (int start = 0; start < text.Length;)
                {
                    int end = Array.IndexOf(text, (byte)'\n', start);
                    end = end < 0 ? text.Length : end + 1;
                    int skip = MboxrdStorageWriter.QuotedFrom(text, start, end) > start ? 1 : 0;
                    unquoted.Write(text, start + skip, end - start - skip);
                    start = end;
                }
                if (unquoted.Length != text.Length)
                {
                    unquoted.Position = 0;
                    part.Content = new MimeContent(unquoted, part.Content.Encoding);
                }
            }
        }
    }
}
