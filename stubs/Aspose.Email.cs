// Stands in for the Aspose.Email mail model (MailMessage, MailAddress, MailAddressCollection, Attachment,
// AlternateView, License), Aspose.Email.PersonalInfo (Contact) and Aspose.Email.Calendar (Appointment,
// AppointmentLoadOptions). Hands on to MimeKit 4.18.2: a MailMessage wraps a MimeKit.MimeMessage, addresses wrap
// MimeKit mailboxes, and Appointment reads and writes the iCalendar text itself (Ics below). License refuses every key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace Aspose.Email
{
    public class MailMessage
    {
        public MailMessage() : this(new MimeMessage())
        {
        }

        public MailMessage(MimeMessage message)
        {
            MimeMessage = message;
        }

        public MimeMessage MimeMessage { get; }

        public static MailMessage Load(string emlPath)
        {
            return new MailMessage(MimeMessage.Load(emlPath));
        }

        public static MailMessage Load(Stream stream)
        {
            return new MailMessage(MimeMessage.Load(stream));
        }

        public void Save(string emlPath)
        {
            MimeMessage.WriteTo(emlPath);
        }

        public void Save(Stream stream)
        {
            MimeMessage.WriteTo(stream);
        }

        public string Subject => MimeMessage.Subject ?? string.Empty;
        public string Body => MimeMessage.TextBody ?? string.Empty;
        public string HtmlBody => MimeMessage.HtmlBody ?? string.Empty;
        public string MessageId => MimeMessage.MessageId ?? string.Empty;
        public DateTime Date => MimeMessage.Date.DateTime;
        public MailAddressCollection From => new MailAddressCollection(MimeMessage.From);
        public MailAddressCollection To => new MailAddressCollection(MimeMessage.To);
        public MailAddressCollection CC => new MailAddressCollection(MimeMessage.Cc);

        public AttachmentCollection Attachments
        {
            get
            {
                AttachmentCollection list = new AttachmentCollection();
                list.AddRange(MimeMessage.Attachments.Select(a => new Attachment(a)));
                return list;
            }
        }

        // the view becomes one more alternative of the body (multipart/alternative)
        public void AddAlternateView(AlternateView view)
        {
            if (MimeMessage.Body == null)
            {
                MimeMessage.Body = view.Part;
                return;
            }
            Multipart alternative = MimeMessage.Body as Multipart;
            if (alternative == null || alternative.ContentType.MediaSubtype != "alternative")
            {
                alternative = new Multipart("alternative") { MimeMessage.Body };
                MimeMessage.Body = alternative;
            }
            alternative.Add(view.Part);
        }
    }

    public class AlternateView
    {
        internal AlternateView(MimePart part)
        {
            Part = part;
        }

        internal MimePart Part { get; }
    }

    public class MailAddress
    {
        internal MailboxAddress Mailbox { get; }

        internal MailAddress(MailboxAddress mailbox)
        {
            Mailbox = mailbox;
        }

        public MailAddress(string address)
        {
            MailboxAddress mailbox;
            Mailbox = MailboxAddress.TryParse(address, out mailbox) ? mailbox : new MailboxAddress(string.Empty, address);
        }

        public MailAddress(string address, string displayName)
        {
            Mailbox = new MailboxAddress(displayName, address);
        }

        public string Address => Mailbox.Address ?? string.Empty;
        public string DisplayName => Mailbox.Name ?? string.Empty;
        public string User => Mailbox.LocalPart ?? string.Empty;

        public override string ToString()
        {
            return Mailbox.ToString();
        }
    }

    // a live view of a MimeKit address list (mailboxes only; groups are flattened)
    public class MailAddressCollection : IEnumerable<MailAddress>
    {
        readonly InternetAddressList list;

        public MailAddressCollection() : this(new InternetAddressList())
        {
        }

        internal MailAddressCollection(InternetAddressList list)
        {
            this.list = list;
        }

        public int Count => list.Mailboxes.Count();
        public MailAddress this[int index] => new MailAddress(list.Mailboxes.ElementAt(index));

        public void Add(string address)
        {
            list.Add(new MailAddress(address).Mailbox);
        }

        public void Add(MailAddress address)
        {
            list.Add(address.Mailbox);
        }

        public IEnumerator<MailAddress> GetEnumerator()
        {
            return list.Mailboxes.Select(m => new MailAddress(m)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return list.ToString();
        }
    }

    public class AttachmentCollection : List<Attachment>
    {
    }

    public class Attachment
    {
        readonly MimeEntity entity;

        internal Attachment(MimeEntity entity)
        {
            this.entity = entity;
        }

        public string Name => entity.ContentDisposition?.FileName ?? entity.ContentType.Name ?? string.Empty;

        public System.Net.Mime.ContentType ContentType
        {
            get
            {
                try
                {
                    return new System.Net.Mime.ContentType(entity.ContentType.MimeType);
                }
                catch (FormatException)
                {
                    return new System.Net.Mime.ContentType("application/octet-stream");
                }
            }
        }

        public void Save(string path)
        {
            using (FileStream stream = File.Create(path))
            {
                SaveTo(entity, stream);
            }
        }

        // the decoded content of a part, or the whole text of an attached message
        internal static void SaveTo(MimeEntity entity, Stream stream)
        {
            if (entity is MimePart part)
            {
                part.Content?.DecodeTo(stream);
            }
            else if (entity is MessagePart message)
            {
                message.Message.WriteTo(stream);
            }
        }
    }

    public class License
    {
        // no key is accepted: the program stays in its trial edition
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("This stand-in accepts no licence key.");
        }
    }
}

namespace Aspose.Email.PersonalInfo
{
    public class Contact
    {
        public string DisplayName { get; set; }
        public EmailAddressList EmailAddresses { get; } = new EmailAddressList();
    }

    public class EmailAddressList : List<MailAddress>
    {
    }
}

namespace Aspose.Email.Calendar
{
    public class AppointmentLoadOptions
    {
        public bool IgnoreSmtpAddressCheck { get; set; }
    }

    // one VEVENT of an .ics file: the lines inside it are kept as read, the attendees as a collection
    public class Appointment
    {
        readonly List<string> lines;

        Appointment(List<string> lines)
        {
            this.lines = lines.Skip(1).Take(lines.Count - 2).Where(l => Ics.Name(l) != "ATTENDEE").ToList();
            Attendees = new MailAddressCollection();
            foreach (string line in lines.Where(l => Ics.Name(l) == "ATTENDEE"))
            {
                Attendees.Add(new MailAddress(Ics.Address(line), Ics.Param(line, "CN") ?? string.Empty));
            }
        }

        public MailAddressCollection Attendees { get; set; }

        public static Appointment Load(string path, AppointmentLoadOptions options)
        {
            List<string> vevent = Ics.Components(File.ReadAllText(path), "VEVENT").FirstOrDefault();
            if (vevent == null)
            {
                throw new FormatException("No VEVENT in " + path);
            }
            return new Appointment(vevent);
        }

        // the appointment as a meeting request: a text/calendar part with METHOD:REQUEST
        public AlternateView RequestApointment()
        {
            StringBuilder text = new StringBuilder("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//stubs//Aspose.Email stand-in//EN\r\nMETHOD:REQUEST\r\nBEGIN:VEVENT\r\n");
            foreach (string line in lines)
            {
                text.Append(Ics.Fold(line));
            }
            if (Attendees != null)
            {
                foreach (MailAddress a in Attendees)
                {
                    text.Append(Ics.Fold("ATTENDEE" + (a.DisplayName.Length > 0 ? ";CN=\"" + a.DisplayName.Replace("\"", "'") + "\"" : "") + ":mailto:" + a.Address));
                }
            }
            text.Append("END:VEVENT\r\nEND:VCALENDAR\r\n");
            TextPart part = new TextPart("calendar") { Text = text.ToString() };
            part.ContentType.Parameters.Add("method", "REQUEST");
            return new AlternateView(part);
        }
    }

    // iCalendar / vCard line handling shared by the stand-ins (RFC 5545 / RFC 6350 content lines)
    internal static class Ics
    {
        // unfolded content lines
        internal static List<string> Lines(string text)
        {
            List<string> lines = new List<string>();
            foreach (string raw in text.Replace("\r\n", "\n").Split('\n'))
            {
                if ((raw.StartsWith(" ") || raw.StartsWith("\t")) && lines.Count > 0)
                {
                    lines[lines.Count - 1] += raw.Substring(1);
                }
                else if (raw.Length > 0)
                {
                    lines.Add(raw);
                }
            }
            return lines;
        }

        // the lines inside each BEGIN:name ... END:name, at any depth
        internal static List<List<string>> Components(string text, params string[] names)
        {
            List<List<string>> found = new List<List<string>>();
            List<string> current = null;
            string open = null;
            foreach (string line in Lines(text))
            {
                if (current == null && line.StartsWith("BEGIN:", StringComparison.OrdinalIgnoreCase) && names.Contains(line.Substring(6).Trim().ToUpperInvariant()))
                {
                    open = line.Substring(6).Trim().ToUpperInvariant();
                    current = new List<string> { line.Substring(0, 6).ToUpperInvariant() + open };
                }
                else if (current != null)
                {
                    current.Add(line);
                    if (line.Trim().Equals("END:" + open, StringComparison.OrdinalIgnoreCase))
                    {
                        found.Add(current);
                        current = null;
                    }
                }
            }
            return found;
        }

        internal static string Name(string line)
        {
            int end = line.IndexOfAny(new[] { ';', ':' });
            return (end < 0 ? line : line.Substring(0, end)).ToUpperInvariant();
        }

        // the value after the first colon outside quotes
        internal static string Value(string line)
        {
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == '"')
                {
                    quoted = !quoted;
                }
                else if (line[i] == ':' && !quoted)
                {
                    return line.Substring(i + 1);
                }
            }
            return string.Empty;
        }

        // the address of an ATTENDEE or ORGANIZER line, without its "mailto:"
        internal static string Address(string line)
        {
            string value = Value(line);
            return value.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase) ? value.Substring(7) : value;
        }

        internal static string Param(string line, string name)
        {
            string head = line.Substring(0, line.Length - Value(line).Length);
            foreach (string p in head.TrimEnd(':').Split(';').Skip(1))
            {
                int eq = p.IndexOf('=');
                if (eq > 0 && p.Substring(0, eq).Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    return p.Substring(eq + 1).Trim('"');
                }
            }
            return null;
        }

        // the value of the first property called name at the component's own level (not in a nested VALARM)
        internal static string Get(List<string> component, string name)
        {
            int depth = 0;
            foreach (string line in component.Skip(1))
            {
                string n = Name(line);
                if (n == "BEGIN")
                {
                    depth++;
                }
                else if (n == "END")
                {
                    depth--;
                }
                else if (depth == 0 && n == name)
                {
                    return line;
                }
            }
            return null;
        }

        internal static string Text(List<string> component, string name)
        {
            string line = Get(component, name);
            return line == null ? string.Empty : Unescape(Value(line));
        }

        internal static string Unescape(string value)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\' && i + 1 < value.Length)
                {
                    i++;
                    text.Append(value[i] == 'n' || value[i] == 'N' ? '\n' : value[i]);
                }
                else
                {
                    text.Append(value[i]);
                }
            }
            return text.ToString();
        }

        internal static string Escape(string value)
        {
            return (value ?? string.Empty).Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }

        // DATE or DATE-TIME (UTC when it ends in Z, given back as local time); MinValue when absent or unreadable
        internal static DateTime Date(List<string> component, string name)
        {
            string line = Get(component, name);
            if (line == null)
            {
                return DateTime.MinValue;
            }
            string value = Value(line).Trim();
            DateTime date;
            if (DateTime.TryParseExact(value, "yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out date))
            {
                return date.ToLocalTime();
            }
            if (DateTime.TryParseExact(value, new[] { "yyyyMMdd'T'HHmmss", "yyyyMMdd'T'HHmm", "yyyyMMdd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date;
            }
            return DateTime.MinValue;
        }

        internal static string FormatDate(DateTime date)
        {
            return date.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
        }

        // a content line folded at 75 characters, with its CRLF
        internal static string Fold(string line)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < line.Length; i += i == 0 ? 75 : 74)
            {
                text.Append(i == 0 ? "" : " ").Append(line.Substring(i, Math.Min(line.Length - i, i == 0 ? 75 : 74))).Append("\r\n");
            }
            return text.Length == 0 ? "\r\n" : text.ToString();
        }
    }
}
