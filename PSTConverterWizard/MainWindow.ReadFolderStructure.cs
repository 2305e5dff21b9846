/*
 * The conversion engine. Every worker hands one selected source item (srcMboxFiles[fileIndex]) to
 * ReadFolderStructure with its code. A source item is a PST/OST file, opened through
 * PersonalStorage.FromFile, or a ticked folder of the source folder's tree, whose PST/OST files (as the tree's
 * scan finds them) are each converted in the same way below the folder's place. Their folder trees are kept
 * under the target the worker prepared. Mail passes the filters when the filter box is ticked, is named by
 * BuildFileName where the mode shows the naming list, written, counted in totalCount and logged per item.
 *
 * Each mode is named by a string id; the output each worker code and mode id give:
 *
 * code | mode id              | output
 * 0    | 2573                 | PST (the stand-in container): AddMessage/AddMapiMessageItem, split by CheckPstSize
 * 1    | 2647                 | one .mbox (mboxrd) file per message
 * 2    | 2689                 | one .eml file per message
 * 2    | 2731                 | one .emlx file per message (byte count, message, plist)
 * 2    | 3079                 | one .mht file per message (the MIME message)
 * 3    | 2865                 | one .msg file per message (MapiMessage.Save)
 * 3    | 2911                 | one .txt file per message (header lines and plain body)
 * 4    | 2819                 | one .mbox file per folder (mboxWriter, disposed by the worker)
 * 5    | 3311                 | one .pdf file per message (iTextSharp)
 * 6    | 2953                 | one .html file per message (ConvertMessageToHtml); contacts to one .html per folder (ExportContact)
 * 7    | 2995                 | one .doc file per message (HTML through UseOffice)
 * 8    | 3037                 | one .docx file per message (HTML through UseOffice)
 * 9    | 3427                 | .eml tree in the worker's temporary folder, which the worker packs into a .tar.gz
 * 10   | 3353                 | one Notes document per message in the worker's database
 * 11   | 1569, 3704           | upload through EWS (Client.AppendMessage) into folders under the worker's folder
 * 12   | 3539                 | mbox files in the mail client's profile: folder file plus a 4256-suffixed folder of subfolders
 * 16   | 3481                 | one .pdf file per message with the message's attachments embedded
 * 17   | 3177                 | one .vcf file per folder (MapiContact.Save as vCard); mail is not written
 * 18   | 3219                 | Maildir: cur/new/tmp per folder, each message a file in new
 * 19   | 3269                 | one .csv file per folder (MessageToCsvRow, CalendarToCsvRow, ContactToCsvRow)
 * 20   | 2777                 | one .rtf file per message (HTML through UseOffice)
 * 21   | 3910, 3960, 4018, 4068, 4114 | upload through IMAP (Chilkat AppendMime or ImapClient.AppendMessage) under the run's time-stamped folder
 * 22   | 3613                 | one .zip per source item (.eml tree in the worker's temporary folder 45430, packed by ZipDirectory)
 * 23   | 1590, 1621           | upload through EWS, as code 11
 *
 * The other items of a folder (contacts, calendar items, tasks, notes) come as the storage lists them, and
 * MapiMessage.ToMapiMessageItem gives the MapiContact, MapiCalendar, MapiTask or MapiNote: code 0 keeps them all,
 * 19 writes calendar items and contacts, 6 and 17 contacts; other modes write mail only.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using Bootstrap;

namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
        int engineMode;
        int engineSplits;
        string engineSource;
        string engineRoot;
        FolderInfo enginePst;
        ExchangeFolderInfo engineEws;
        FolderInfo itemPst;
        ExchangeFolderInfo itemEws;

        private void ReadFolderStructure(int fileIndex, int mode, object a3, object a4, FolderInfo pstFolder, string targetFolder, string sourcePath, string dominoFolder, ExchangeFolderInfo a9, ImapClient asposeImap, Chilkat.Imap chilkatImap, ExchangeFolderInfo exchangeFolder)
        {
            int before = totalCount;
            string source = sourcePath.TrimEnd('\\', '/');
            // a ticked folder ends with the path separator (4210)
            string separator = StringResources.GetString(4210);
            if (source.EndsWith(separator))
                source = source.Substring(0, source.Length - separator.Length);
            engineMode = mode;
            engineSource = source;
            engineRoot = mode == 22 ? outputPathTextBox.Text + StringResources.GetString(4210) + StringResources.GetString(45430) + Path.DirectorySeparatorChar + fileIndex : targetFolder;
            enginePst = pstFolder;
            engineSplits = ExportedCount;
            engineEws = exchangeFolder;
            if (mode == 21)
            {
                this.chilkatImap = chilkatImap;
                asposeImapClient = asposeImap;
            }
            if (File.Exists(source))
            {
                ConvertStorage(source, "");
            }
            else
            {
                foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                {
                    if (file.ToLower().EndsWith(".pst") || file.ToLower().EndsWith(".ost"))
                        ConvertStorage(file, Path.GetDirectoryName(file).Substring(source.Length).Trim('\\', '/').Replace('/', '\\'));
                }
            }
            if (mode == 22)
            {
                ZipDirectory(engineRoot, Path.Combine(targetFolder, Path.GetFileNameWithoutExtension(source) + ".zip"));
            }
            AppendLogLine(StringResources.GetString(23323) + StringResources.GetString(15177) + sourcePath + StringResources.GetString(5781) + (totalCount - before));
            try
            {
                progressBar.Invoke((MethodInvoker)delegate { progressBar.Value = Math.Min(fileIndex + 1, progressBar.Maximum); });
            }
            catch
            {
            }
        }

        // a PST/OST file's folders below place (the levels of the file's folder below a folder source, joined by '\')
        private void ConvertStorage(string file, string place)
        {
            currentMboxFile = file;
            using (PersonalStorage pst = PersonalStorage.FromFile(file))
            {
                foreach (FolderInfo folder in pst.RootFolder.GetSubFolders())
                {
                    ConvertFolder(pst, folder, (place.Length > 0 ? place + "\\" : "") + FolderName(folder.DisplayName));
                }
            }
        }

        // rel: the folder's path below the target, levels joined by '\'
        private void ConvertFolder(PersonalStorage pst, FolderInfo src, string rel)
        {
            if (abortRequested)
                return;
            string[] levels = rel.Split('\\');
            string name = levels[levels.Length - 1];
            string home = engineRoot;
            for (int i = 0; i < levels.Length; i++)
                home = Path.Combine(home, levels[i] + (engineMode == 12 && i < levels.Length - 1 ? StringResources.GetString(4256) : ""));
            try
            {
                if (engineMode == 0)
                {
                    itemPst = engineSplits == ExportedCount ? enginePst : PstFolder;
                    for (int i = 0; i < levels.Length; i++)
                        itemPst = itemPst.GetSubFolder(levels[i]) ?? itemPst.AddSubFolder(levels[i], i < levels.Length - 1 ? "IPF.Note" : src.ContainerClass);
                }
                else if (engineMode == 11 || engineMode == 23)
                {
                    itemEws = engineEws;
                    foreach (string level in levels)
                    {
                        ExchangeFolderInfo found;
                        itemEws = Client.FolderExists(itemEws.Uri, level, out found) ? found : Client.CreateFolder(itemEws.Uri, level);
                    }
                }
                else if (engineMode == 21)
                {
                    if (chilkatImap != null)
                        chilkatImap.CreateMailbox(engineRoot + "\\" + rel);
                    else if (!asposeImapClient.ExistFolder(engineRoot + "\\" + rel))
                        asposeImapClient.CreateFolder(engineRoot + "\\" + rel);
                }
                else if (engineMode == 4 || engineMode == 12)
                {
                    Directory.CreateDirectory(engineMode == 4 ? home : Path.GetDirectoryName(home));
                    if (mboxWriter != null)
                        mboxWriter.Dispose();
                    mboxWriter = new MboxrdStorageWriter(engineMode == 4 ? Path.Combine(home, name + ".mbox") : home, false);
                }
                else if (engineMode != 10)
                {
                    Directory.CreateDirectory(home);
                    if (engineMode == 18)
                    {
                        Directory.CreateDirectory(Path.Combine(home, "cur"));
                        Directory.CreateDirectory(Path.Combine(home, "new"));
                        Directory.CreateDirectory(Path.Combine(home, "tmp"));
                    }
                }
            }
            catch (Exception ex)
            {
                errorCount++;
                AppendLogLine(ex.Message);
                return;
            }

            foreach (MessageInfo info in src.GetContents())
            {
                if (abortRequested)
                    break;
                try
                {
                    MapiMessage mapi = pst.ExtractMessage(info);
                    if (info.MessageClass == "IPM.Note")
                        WriteMessage(mapi.ToMailMessage(new MailConversionOptions()), mapi, home, rel, src);
                    else
                        WriteItem(mapi.ToMapiMessageItem(), home, name);
                }
                catch (Exception ex)
                {
                    errorCount++;
                    AppendLogLine(ex.Message);
                }
            }

            foreach (FolderInfo sub in src.GetSubFolders())
                ConvertFolder(pst, sub, rel + "\\" + FolderName(sub.DisplayName));
        }

        // a folder name as one level of a path; the standard folders follow the chosen language where the mode shows it
        private string FolderName(string name)
        {
            name = name.Replace('\\', '_').Replace('/', '_');
            if ((engineMode == 0 || engineMode == 11 || engineMode == 23) && enableFormatCheckBox.Checked)
            {
                string localized = LocalizeFolderName(ref name);
                if (localized.Length > 0)
                    name = localized;
            }
            return name;
        }

        // a free file name in home from the naming list, with the given ending
        private string ItemPath(string home, MailMessage mail, string ending)
        {
            string name = BuildFileName(mail, totalCount + 1, engineSource);
            if (name.Length == 0)
                name = (totalCount + 1).ToString();
            if (name.Length > 100)
                name = name.Substring(0, 100);
            string path = Path.Combine(home, name);
            for (int n = 2; File.Exists(path + ending); n++)
                path = Path.Combine(home, name + StringResources.GetString(5781) + n);
            return path + ending;
        }

        private static string HeaderText(MailMessage mail)
        {
            return "From: " + mail.From + "\r\nTo: " + mail.To + "\r\nSubject: " + mail.Subject + "\r\nDate: " + mail.Date + "\r\n\r\n";
        }

        private static byte[] MimeBytes(MailMessage mail)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                mail.Save(stream);
                return stream.ToArray();
            }
        }

        private void WriteMessage(MailMessage mail, MapiMessage mapi, string home, string rel, FolderInfo src)
        {
            if (filtersCheckBox.Checked && !MatchesMessageFilter(mapi, mail.From.ToString(), mail.Date))
                return;
            switch (engineMode)
            {
                case 0:
                    itemPst.AddMessage(mapi);
                    CheckPstSize(ref itemPst, "", rel, src ?? itemPst);
                    break;
                case 1:
                    using (MboxrdStorageWriter writer = new MboxrdStorageWriter(ItemPath(home, mail, ".mbox"), false))
                        writer.WriteMessage(mail);
                    break;
                case 2:
                    if (currentMode == StringResources.GetString(2731))
                    {
                        byte[] bytes = MimeBytes(mail);
                        File.WriteAllBytes(ItemPath(home, mail, ".emlx"), Encoding.ASCII.GetBytes(bytes.Length + "\n").Concat(bytes)
                            .Concat(Encoding.ASCII.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<plist version=\"1.0\"><dict/></plist>\n")).ToArray());
                    }
                    else
                        mail.Save(ItemPath(home, mail, currentMode == StringResources.GetString(3079) ? ".mht" : ".eml"));
                    break;
                case 3:
                    if (currentMode == StringResources.GetString(2865))
                        mapi.Save(ItemPath(home, mail, ".msg"));
                    else
                        File.WriteAllText(ItemPath(home, mail, ".txt"), HeaderText(mail) + mapi.Body);
                    break;
                case 4:
                case 12:
                    mboxWriter.WriteMessage(mail);
                    break;
                case 5:
                case 16:
                    WritePdf(ItemPath(home, mail, ".pdf"), mail, mapi);
                    break;
                case 6:
                    ConvertMessageToHtml(mail, mapi, ItemPath(home, mail, ".html"), home);
                    break;
                case 7:
                case 8:
                case 20:
                    string document = ItemPath(home, mail, engineMode == 7 ? ".doc" : engineMode == 8 ? ".docx" : ".rtf");
                    string html = Path.ChangeExtension(document, ".html");
                    ConvertMessageToHtml(mail, mapi, html, home);
                    int result = wordApplication.ConvertFile(html, document, engineMode == 7 ? SautinSoft.UseOffice.eDirection.HTML_to_DOC
                        : engineMode == 8 ? SautinSoft.UseOffice.eDirection.HTML_to_DOCX : SautinSoft.UseOffice.eDirection.HTML_to_RTF);
                    File.Delete(html);
                    if (result != 0)
                        return;
                    break;
                case 9:
                case 22:
                    mail.Save(ItemPath(home, mail, ".eml"));
                    break;
                case 10:
                    Domino.NotesDocument note = createdDatabase.CreateDocument();
                    note.ReplaceItemValue("Form", "Memo");
                    note.ReplaceItemValue("Subject", mail.Subject);
                    note.ReplaceItemValue("From", mail.From.ToString());
                    note.ReplaceItemValue("SendTo", mail.To.ToString());
                    note.ReplaceItemValue("CopyTo", mail.CC.ToString());
                    note.ReplaceItemValue("PostedDate", mail.Date);
                    note.ReplaceItemValue("Body", mapi.Body);
                    note.Save(true, false);
                    break;
                case 11:
                case 23:
                    Client.AppendMessage(itemEws.Uri, mail);
                    break;
                case 18:
                    mail.Save(Path.Combine(home, "new", DateTime.UtcNow.Ticks + "." + totalCount + "." + Environment.MachineName));
                    break;
                case 19:
                    File.AppendAllText(Path.Combine(home, Path.GetFileName(home) + ".csv"), MessageToCsvRow(mapi) + Environment.NewLine);
                    break;
                case 21:
                    if (chilkatImap == null)
                        asposeImapClient.AppendMessage(engineRoot + "\\" + rel, mail);
                    else if (!chilkatImap.AppendMime(engineRoot + "\\" + rel, Encoding.UTF8.GetString(MimeBytes(mail))))
                        return;
                    break;
                default:
                    return;
            }
            totalCount++;
        }

        // a contact, calendar item, task or note of a folder
        private void WriteItem(IMapiMessageItem item, string home, string name)
        {
            if (item is MapiCalendar && filtersCheckBox.Checked && !MatchesCalendarDateFilter((MapiCalendar)item))
                return;
            if (engineMode == 0 && item != null)
                itemPst.AddMapiMessageItem(item);
            else if (engineMode == 6 && item is MapiContact)
            {
                int written = 0;
                ExportContact((MapiContact)item, Path.Combine(home, name + ".html"), ref written);
                return;
            }
            else if (engineMode == 17 && item is MapiContact)
            {
                using (FileStream vcf = new FileStream(Path.Combine(home, name + ".vcf"), FileMode.Append))
                    ((MapiContact)item).Save(vcf, ContactSaveFormat.VCard);
            }
            else if (engineMode == 19 && item is MapiCalendar)
                File.AppendAllText(Path.Combine(home, name + ".csv"), CalendarToCsvRow((MapiCalendar)item) + Environment.NewLine);
            else if (engineMode == 19 && item is MapiContact)
                File.AppendAllText(Path.Combine(home, name + ".csv"), ContactToCsvRow((MapiContact)item) + Environment.NewLine);
            else
                return;
            totalCount++;
        }

        private void WritePdf(string path, MailMessage mail, MapiMessage mapi)
        {
            iTextSharp.text.Document document = new iTextSharp.text.Document();
            iTextSharp.text.pdf.PdfWriter writer = iTextSharp.text.pdf.PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
            document.Open();
            document.Add(new iTextSharp.text.Paragraph(HeaderText(mail) + mapi.Body));
            if (engineMode == 16)
            {
                foreach (Attachment attachment in mail.Attachments)
                {
                    string temp = Path.GetTempFileName();
                    attachment.Save(temp);
                    writer.AddFileAttachment(attachment.Name, null, temp, attachment.Name);
                    File.Delete(temp);
                }
            }
            document.Close();
        }
    }
}
