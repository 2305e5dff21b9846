// Stands in for Aspose.Email.Mapi: MapiMessage (a MAPI-style view of a MimeKit 4.18.2 MimeMessage; Save writes an
// Outlook .msg through MsgKit 3.0.5), MapiAttachment, and the plain item classes MapiContact, MapiCalendar, MapiNote
// and MapiTask, which the PST stand-in stores as vCard, iCalendar and text (ToText below). ToMapiMessageItem reads
// them back from the vCard and iCalendar text that readpst or the PST stand-in gives (the fields the program reads).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Email.Calendar;
using MimeKit;

namespace Aspose.Email.Mapi
{
    public interface IMapiMessageItem
    {
    }

    public enum BodyContentType
    {
        PlainText,
        Html,
        Rtf
    }

    public class MapiConversionOptions
    {
        public static MapiConversionOptions UnicodeFormat { get; } = new MapiConversionOptions();
    }

    public class MailConversionOptions
    {
    }

    public class MapiMessage
    {
        internal MapiMessage(MimeMessage message)
        {
            MimeMessage = message;
        }

        internal MimeMessage MimeMessage { get; }
        internal string MessageClass = "IPM.Note";

        public static MapiMessage FromMailMessage(MailMessage message)
        {
            return new MapiMessage(message.MimeMessage);
        }

        public static MapiMessage FromMailMessage(MailMessage message, MapiConversionOptions options)
        {
            return new MapiMessage(message.MimeMessage);
        }

        public MailMessage ToMailMessage(MailConversionOptions options)
        {
            return new MailMessage(MimeMessage);
        }

        // Outlook .msg through MsgKit
        public void Save(string msgPath)
        {
            using (MemoryStream eml = new MemoryStream())
            using (FileStream msg = File.Create(msgPath))
            {
                MimeMessage.WriteTo(eml);
                eml.Position = 0;
                MsgKit.Converter.ConvertEmlToMsg(eml, msg);
            }
        }

        public string Subject => MimeMessage.Subject ?? string.Empty;
        public string Body => MimeMessage.TextBody ?? string.Empty;
        public string BodyHtml => MimeMessage.HtmlBody ?? string.Empty;
        public BodyContentType BodyType => MimeMessage.HtmlBody != null ? BodyContentType.Html : BodyContentType.PlainText;
        public DateTime DeliveryTime => MimeMessage.Date.DateTime;
        public string SenderEmailAddress => Sender?.Address ?? string.Empty;
        public string SenderName => Sender == null ? string.Empty : string.IsNullOrEmpty(Sender.Name) ? Sender.Address : Sender.Name;
        public string DisplayTo => Display(MimeMessage.To);
        public string DisplayCc => Display(MimeMessage.Cc);

        MailboxAddress Sender => MimeMessage.From.Mailboxes.FirstOrDefault() ?? MimeMessage.Sender;

        // "Name; Name" as Outlook shows recipients
        static string Display(InternetAddressList list)
        {
            return string.Join("; ", list.Mailboxes.Select(m => string.IsNullOrEmpty(m.Name) ? m.Address : m.Name));
        }

        // as in MAPI, inline parts (images of an HTML body) are attachments too; text parts only when attached
        public MapiAttachmentCollection Attachments
        {
            get
            {
                MapiAttachmentCollection list = new MapiAttachmentCollection();
                list.AddRange(MimeMessage.BodyParts.Where(p => p is MessagePart || p is MimePart part && (part.IsAttachment || !(part is TextPart))).Select(a => new MapiAttachment(a)));
                return list;
            }
        }

        // a contact (text/vcard), an appointment, task or journal entry (text/calendar, as a meeting request has it)
        // or a note (IPM.StickyNote); any other message gives null
        public IMapiMessageItem ToMapiMessageItem()
        {
            if (MessageClass == "IPM.StickyNote")
            {
                return new MapiNote(Subject, Body) { CreationDate = DeliveryTime };
            }
            TextPart part = MimeMessage.BodyParts.OfType<TextPart>().FirstOrDefault(p => p.ContentType.IsMimeType("text", "calendar") || p.ContentType.IsMimeType("text", "vcard"));
            List<string> c = part == null ? null : Ics.Components(part.Text, "VCARD", "VEVENT", "VTODO", "VJOURNAL").FirstOrDefault();
            if (c == null)
            {
                return null;
            }
            switch (c[0])
            {
                case "BEGIN:VCARD":
                    return MapiContact.FromVcard(c);
                case "BEGIN:VTODO":
                    string owner = Ics.Get(c, "ORGANIZER");
                    return new MapiTask(Ics.Text(c, "SUMMARY"), Ics.Text(c, "DESCRIPTION"), Ics.Date(c, "DTSTART"), Ics.Date(c, "DUE")) { Users = { Owner = owner == null ? null : Ics.Param(owner, "CN") ?? Ics.Address(owner) } };
                case "BEGIN:VJOURNAL":
                    return new MapiNote(Ics.Text(c, "SUMMARY"), Ics.Text(c, "DESCRIPTION")) { CreationDate = Ics.Date(c, "DTSTART") };
                default:
                    return MapiCalendar.FromIcs(c);
            }
        }
    }

    public static class MapiPropertyTag
    {
        // MAPI property tags PidTagAttachContentId (0x3712) as PT_STRING8 and PT_UNICODE
        public const long PR_ATTACH_CONTENT_ID = 0x3712001E;
        public const long PR_ATTACH_CONTENT_ID_W = 0x3712001F;
    }

    public class MapiProperty
    {
        readonly string value;

        internal MapiProperty(string value)
        {
            this.value = value;
        }

        public string GetString()
        {
            return value;
        }
    }

    public class MapiPropertyCollection : Dictionary<long, MapiProperty>
    {
    }

    public class MapiAttachmentCollection : List<MapiAttachment>
    {
        public void Add(string name, byte[] data)
        {
            Add(new MapiAttachment(new MimePart(MimeTypes.GetMimeType(name)) { FileName = name, Content = new MimeContent(new MemoryStream(data)) }));
        }
    }

    public class MapiAttachment
    {
        internal readonly MimeEntity Entity;

        internal MapiAttachment(MimeEntity entity)
        {
            Entity = entity;
            if (!string.IsNullOrEmpty(entity.ContentId))
            {
                Properties.Add(MapiPropertyTag.PR_ATTACH_CONTENT_ID_W, new MapiProperty(entity.ContentId));
            }
        }

        public string LongFileName => new Attachment(Entity).Name;
        public string DisplayName => LongFileName;
        public string FileName => LongFileName;
        public string Extension => LongFileName.LastIndexOf('.') is int dot && dot >= 0 ? LongFileName.Substring(dot + 1) : null;
        public string MimeTag => Entity.ContentType.MimeType;
        public MapiPropertyCollection Properties { get; } = new MapiPropertyCollection();

        public void Save(string path)
        {
            using (FileStream stream = File.Create(path))
            {
                Attachment.SaveTo(Entity, stream);
            }
        }
    }

    public enum MapiRecipientType
    {
        MAPI_TO,
        MAPI_CC,
        MAPI_BCC
    }

    public class MapiRecipientCollection : List<MailAddress>
    {
        public void Add(string emailAddress, string displayName, MapiRecipientType type)
        {
            Add(new MailAddress(emailAddress, displayName));
        }
    }

    public class MapiCalendarAttendees
    {
        public MapiRecipientCollection AppointmentRecipients { get; set; } = new MapiRecipientCollection();
        public bool ResponseRequested { get; set; }
    }

    public class MapiCalendar : IMapiMessageItem
    {
        public string Subject { get; set; } = string.Empty;
        public string Location { get; set; } = string.Empty;
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsAllDay { get; set; }
        public bool ReminderSet { get; set; }
        public string ReminderFileParameter { get; set; } = string.Empty;
        public string Billing { get; set; } = string.Empty;
        public string Mileage { get; set; } = string.Empty;
        public string[] Categories { get; set; } = new string[0];
        public MapiCalendarAttendees Attendees { get; set; } = new MapiCalendarAttendees();
        public MapiAttachmentCollection Attachments { get; } = new MapiAttachmentCollection();
        internal string Body = string.Empty;

        internal static MapiCalendar FromIcs(List<string> vevent)
        {
            MapiCalendar c = new MapiCalendar
            {
                Subject = Ics.Text(vevent, "SUMMARY"),
                Location = Ics.Text(vevent, "LOCATION"),
                Body = Ics.Text(vevent, "DESCRIPTION"),
                StartDate = Ics.Date(vevent, "DTSTART"),
                EndDate = Ics.Date(vevent, "DTEND"),
                IsAllDay = Ics.Get(vevent, "DTSTART")?.ToUpperInvariant().Contains("VALUE=DATE:") == true,
                ReminderSet = vevent.Any(l => l.Equals("BEGIN:VALARM", StringComparison.OrdinalIgnoreCase)),
                Categories = Ics.Get(vevent, "CATEGORIES") == null ? new string[0] : Ics.Value(Ics.Get(vevent, "CATEGORIES")).Split(',').Select(Ics.Unescape).ToArray()
            };
            foreach (string line in vevent.Where(l => Ics.Name(l) == "ATTENDEE"))
            {
                c.Attendees.AppointmentRecipients.Add(Ics.Address(line), Ics.Param(line, "CN") ?? string.Empty, MapiRecipientType.MAPI_TO);
            }
            return c;
        }
    }

    public class MapiNote : IMapiMessageItem
    {
        public MapiNote(string subject, string body)
        {
            Subject = subject;
            Body = body;
        }

        internal readonly string Subject;
        internal readonly string Body;
        public DateTime CreationDate { get; set; } = DateTime.Now;
    }

    public class MapiTaskUsers
    {
        public string Owner { get; set; }
    }

    public class MapiTask : IMapiMessageItem
    {
        public MapiTask(string subject, string body, DateTime startDate, DateTime dueDate)
        {
            Subject = subject;
            Body = body;
            StartDate = startDate;
            DueDate = dueDate;
        }

        internal readonly string Subject;
        internal readonly string Body;
        internal readonly DateTime StartDate;
        internal readonly DateTime DueDate;
        public MapiTaskUsers Users { get; } = new MapiTaskUsers();
    }

    public enum MapiContactGender
    {
        Unspecified,
        Female,
        Male
    }

    public class MapiContactNamePropertySet
    {
        public string DisplayNamePrefix { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Generation { get; set; }
    }

    public class MapiContactPersonalInfoPropertySet
    {
        public MapiContactGender Gender { get; set; }
        public string Notes { get; set; }
    }

    public class MapiContactProfessionalPropertySet
    {
        public string CompanyName { get; set; }
        public string DepartmentName { get; set; }
        public string Title { get; set; }
    }

    public class MapiContactTelephonePropertySet
    {
        public string BusinessTelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
    }

    public class MapiContactPhysicalAddress
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    public class MapiContactPhysicalAddressPropertySet
    {
        public MapiContactPhysicalAddress WorkAddress { get; set; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress HomeAddress { get; set; } = new MapiContactPhysicalAddress();
    }

    public class MapiContactElectronicAddress
    {
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }
    }

    public class MapiContactElectronicAddressPropertySet
    {
        public MapiContactElectronicAddress Email1 { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress BusinessFax { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress HomeFax { get; set; } = new MapiContactElectronicAddress();
    }

    public enum ContactSaveFormat
    {
        VCard
    }

    public class MapiContact : IMapiMessageItem
    {
        public MapiContactNamePropertySet NameInfo { get; set; } = new MapiContactNamePropertySet();
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; set; } = new MapiContactPersonalInfoPropertySet();
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; set; } = new MapiContactProfessionalPropertySet();
        public MapiContactTelephonePropertySet Telephones { get; set; } = new MapiContactTelephonePropertySet();
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; set; } = new MapiContactPhysicalAddressPropertySet();
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; set; } = new MapiContactElectronicAddressPropertySet();
        public string Body { get; set; } = string.Empty;
        public string BodyHtml { get; set; } = string.Empty;
        public BodyContentType BodyType { get; set; }

        public void Save(Stream stream, ContactSaveFormat format)
        {
            byte[] vcard = Encoding.UTF8.GetBytes(ToText.Of(this).Item2);
            stream.Write(vcard, 0, vcard.Length);
        }

        // the vCard fields the program reads (vCard 2.1 and 3.0: TYPE=WORK,FAX or WORK;FAX)
        internal static MapiContact FromVcard(List<string> vcard)
        {
            MapiContact c = new MapiContact();
            foreach (string line in vcard.Skip(1))
            {
                string head = line.Substring(0, line.Length - Ics.Value(line).Length).ToUpperInvariant();
                string[] v = Regex.Split(Ics.Value(line), @"(?<!\\);").Select(Ics.Unescape).Concat(Enumerable.Repeat(string.Empty, 7)).ToArray();
                switch (Ics.Name(line))
                {
                    case "N":
                        c.NameInfo = new MapiContactNamePropertySet { Surname = v[0], GivenName = v[1], MiddleName = v[2], DisplayNamePrefix = v[3], Generation = v[4] };
                        break;
                    case "ORG":
                        c.ProfessionalInfo.CompanyName = v[0];
                        c.ProfessionalInfo.DepartmentName = v[1];
                        break;
                    case "TITLE":
                        c.ProfessionalInfo.Title = v[0];
                        break;
                    case "EMAIL":
                        c.ElectronicAddresses.Email1.EmailAddress = c.ElectronicAddresses.Email1.EmailAddress ?? v[0];
                        break;
                    case "NOTE":
                        c.PersonalInfo.Notes = c.Body = Ics.Unescape(Ics.Value(line));
                        break;
                    case "TEL":
                        if (head.Contains("FAX"))
                        {
                            (head.Contains("HOME") ? c.ElectronicAddresses.HomeFax : c.ElectronicAddresses.BusinessFax).FaxNumber = v[0];
                        }
                        else if (head.Contains("CELL"))
                        {
                            c.Telephones.MobileTelephoneNumber = v[0];
                        }
                        else if (head.Contains("HOME"))
                        {
                            c.Telephones.HomeTelephoneNumber = v[0];
                        }
                        else
                        {
                            c.Telephones.BusinessTelephoneNumber = v[0];
                        }
                        break;
                    case "ADR":
                        MapiContactPhysicalAddress a = new MapiContactPhysicalAddress { Street = v[2], City = v[3], StateOrProvince = v[4], PostalCode = v[5], Country = v[6] };
                        if (head.Contains("HOME"))
                        {
                            c.PhysicalAddresses.HomeAddress = a;
                        }
                        else
                        {
                            c.PhysicalAddresses.WorkAddress = a;
                        }
                        break;
                }
            }
            return c;
        }

        internal string FullName => string.Join(" ", new[] { NameInfo.DisplayNamePrefix, NameInfo.GivenName, NameInfo.MiddleName, NameInfo.Surname, NameInfo.Generation }.Where(s => !string.IsNullOrEmpty(s)));
    }

    // the text the PST stand-in keeps for an item: (file extension, text, subject, message class)
    internal static class ToText
    {
        internal static Tuple<string, string, string, string> Of(IMapiMessageItem item)
        {
            StringBuilder t = new StringBuilder();
            if (item is MapiContact c)
            {
                MapiContactNamePropertySet n = c.NameInfo;
                t.Append("BEGIN:VCARD\r\nVERSION:3.0\r\n");
                t.Append(Ics.Fold("FN:" + Ics.Escape(c.FullName)));
                t.Append(Ics.Fold("N:" + string.Join(";", new[] { n.Surname, n.GivenName, n.MiddleName, n.DisplayNamePrefix, n.Generation }.Select(Ics.Escape))));
                Line(t, "ORG:", c.ProfessionalInfo.CompanyName, c.ProfessionalInfo.DepartmentName);
                Line(t, "TITLE:", c.ProfessionalInfo.Title);
                Line(t, "EMAIL;TYPE=INTERNET:", c.ElectronicAddresses.Email1?.EmailAddress);
                Line(t, "TEL;TYPE=WORK,VOICE:", c.Telephones.BusinessTelephoneNumber);
                Line(t, "TEL;TYPE=HOME,VOICE:", c.Telephones.HomeTelephoneNumber);
                Line(t, "TEL;TYPE=CELL:", c.Telephones.MobileTelephoneNumber);
                Line(t, "TEL;TYPE=WORK,FAX:", c.ElectronicAddresses.BusinessFax?.FaxNumber);
                Line(t, "TEL;TYPE=HOME,FAX:", c.ElectronicAddresses.HomeFax?.FaxNumber);
                foreach (var a in new[] { Tuple.Create("WORK", c.PhysicalAddresses.WorkAddress), Tuple.Create("HOME", c.PhysicalAddresses.HomeAddress) })
                {
                    if (a.Item2 != null)
                    {
                        Line(t, "ADR;TYPE=" + a.Item1 + ":", "", "", a.Item2.Street, a.Item2.City, a.Item2.StateOrProvince, a.Item2.PostalCode, a.Item2.Country);
                    }
                }
                Line(t, "NOTE:", string.IsNullOrEmpty(c.PersonalInfo.Notes) ? c.Body : c.PersonalInfo.Notes);
                t.Append("END:VCARD\r\n");
                return Tuple.Create(".vcf", t.ToString(), c.FullName, "IPM.Contact");
            }
            if (item is MapiNote note)
            {
                return Tuple.Create(".txt", note.Body ?? string.Empty, note.Subject ?? string.Empty, "IPM.StickyNote");
            }
            t.Append("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//stubs//Aspose.Email stand-in//EN\r\n");
            string subject;
            if (item is MapiTask task)
            {
                subject = task.Subject ?? string.Empty;
                t.Append("BEGIN:VTODO\r\n").Append("UID:" + Guid.NewGuid() + "\r\n");
                Line(t, "SUMMARY:", task.Subject);
                Line(t, "DESCRIPTION:", task.Body);
                t.Append("DTSTART:" + Ics.FormatDate(task.StartDate) + "\r\nDUE:" + Ics.FormatDate(task.DueDate) + "\r\n");
                Line(t, "ORGANIZER:", task.Users.Owner);
                t.Append("END:VTODO\r\n");
            }
            else
            {
                MapiCalendar cal = (MapiCalendar)item;
                subject = cal.Subject ?? string.Empty;
                t.Append("BEGIN:VEVENT\r\n").Append("UID:" + Guid.NewGuid() + "\r\n");
                Line(t, "SUMMARY:", cal.Subject);
                Line(t, "LOCATION:", cal.Location);
                Line(t, "DESCRIPTION:", cal.Body);
                t.Append(cal.IsAllDay
                    ? "DTSTART;VALUE=DATE:" + cal.StartDate.ToString("yyyyMMdd") + "\r\nDTEND;VALUE=DATE:" + cal.EndDate.ToString("yyyyMMdd") + "\r\n"
                    : "DTSTART:" + Ics.FormatDate(cal.StartDate) + "\r\nDTEND:" + Ics.FormatDate(cal.EndDate) + "\r\n");
                if (cal.Categories != null && cal.Categories.Length > 0)
                {
                    t.Append(Ics.Fold("CATEGORIES:" + string.Join(",", cal.Categories.Select(Ics.Escape))));
                }
                foreach (MailAddress a in cal.Attendees?.AppointmentRecipients ?? new MapiRecipientCollection())
                {
                    t.Append(Ics.Fold("ATTENDEE;CN=\"" + a.DisplayName.Replace("\"", "'") + "\":mailto:" + a.Address));
                }
                foreach (MapiAttachment a in cal.Attachments)
                {
                    using (MemoryStream data = new MemoryStream())
                    {
                        Attachment.SaveTo(a.Entity, data);
                        t.Append(Ics.Fold("ATTACH;FMTTYPE=" + a.MimeTag + ";ENCODING=BASE64;VALUE=BINARY;X-FILENAME=\"" + a.LongFileName.Replace("\"", "'") + "\":" + Convert.ToBase64String(data.ToArray())));
                    }
                }
                if (cal.ReminderSet)
                {
                    t.Append("BEGIN:VALARM\r\nACTION:DISPLAY\r\nTRIGGER:-PT15M\r\nEND:VALARM\r\n");
                }
                t.Append("END:VEVENT\r\n");
            }
            t.Append("END:VCALENDAR\r\n");
            return Tuple.Create(".ics", t.ToString(), subject, item is MapiTask ? "IPM.Task" : "IPM.Appointment");
        }

        // one property line unless every value is empty; values escaped and joined by ';'
        static void Line(StringBuilder t, string head, params string[] values)
        {
            if (values.Any(v => !string.IsNullOrEmpty(v)))
            {
                t.Append(Ics.Fold(head + string.Join(";", values.Select(Ics.Escape))));
            }
        }
    }
}
