/*
 * Fills an HTML template with one mail message and writes it to a target file. It copies the
 * template from the installation folder, then rewrites marked spans of its text one at a time:
 * attachment rows, body, CC, From, To, subject, three date fields and, for HTML bodies, one more
 * section. Both a MailMessage and a MapiMessage of the same message are needed, because the
 * address lists come from the first and the body, subject and delivery time come from the second.
 * Each span edit sits in its own try block, so one failed edit leaves that placeholder as it was
 * and the rest still run.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;
using Bootstrap;
using PSTConverterWizard;
using SautinSoft;

namespace PSTConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
		/// <summary>
		/// Saves attachments under outputFolder and rewrites the copied template at targetPath in
		/// memory, writing it to disk only once at the end. Later steps search for markers that
		/// earlier steps insert or remove, so the order of the blocks matters.
		/// </summary>
		private void ConvertMessageToHtml(Aspose.Email.MailMessage mailMessage, Aspose.Email.Mapi.MapiMessage mapiMessage, string targetPath, string outputFolder)
		{
			try
			{
				// The template is copied over targetPath first, overwriting any older output, and
				// then read back as UTF-8 text. All edits below work on that string.
				string templatePath = strInstallationPath + StringResources.GetString(4210) + StringResources.GetString(33732);
				File.Copy(templatePath, targetPath, true);
				byte[] bytes = File.ReadAllBytes(targetPath);
				string content = Encoding.UTF8.GetString(bytes);
				// This resource string wraps every attribute value written below.
				string quote = StringResources.GetString(26324);
				try
				{
					string attachmentRows = string.Empty;
					string attachmentFolder = outputFolder + StringResources.GetString(4210) + StringResources.GetString(33757);
					// The attachment folder and the header row are created only if either
					// collection has attachments. A message without attachments gets no folder and
					// no table.
					if (mailMessage.Attachments.Count > 0 || mapiMessage.Attachments.Count > 0)
					{
						if (!Directory.Exists(attachmentFolder))
						{
							Directory.CreateDirectory(attachmentFolder);
						}
						try
						{
							string header = StringResources.GetString(33812);
							attachmentRows = header + StringResources.GetString(31494);
						}
						catch
						{
						}
					}
					// A MAPI attachment is listed only if its display name appears somewhere in
					// the HTML body. If BodyHtml is null, Contains throws outside the
					// per-attachment try, and the outer catch ends the whole attachment step.
					foreach (Aspose.Email.Mapi.MapiAttachment attachment in mapiMessage.Attachments)
					{
						if (mapiMessage.BodyHtml.Contains(attachment.DisplayName))
						{
							try
							{
								string contentId = string.Empty;
								try
								{
									// Either content ID property is accepted, and the non-wide tag
									// wins when both are present. Any read failure leaves
									// contentId empty, so no content ID attribute is written for
									// that attachment.
									if (attachment.Properties.ContainsKey(Aspose.Email.Mapi.MapiPropertyTag.PR_ATTACH_CONTENT_ID) || attachment.Properties.ContainsKey(Aspose.Email.Mapi.MapiPropertyTag.PR_ATTACH_CONTENT_ID_W))
									{
										contentId = attachment.Properties.ContainsKey(Aspose.Email.Mapi.MapiPropertyTag.PR_ATTACH_CONTENT_ID) ? attachment.Properties[Aspose.Email.Mapi.MapiPropertyTag.PR_ATTACH_CONTENT_ID].GetString() : attachment.Properties[Aspose.Email.Mapi.MapiPropertyTag.PR_ATTACH_CONTENT_ID_W].GetString();
									}
								}
								catch
								{
								}
								// Names are tried in this order: long file name, display name,
								// short file name. If all three are null, fileName stays empty and
								// the attachment is saved under the folder path plus the joining
								// string alone.
								string fileName = string.Empty;
								if (attachment.LongFileName != null)
								{
									fileName = attachment.LongFileName;
								}
								else if (attachment.DisplayName != null)
								{
									fileName = attachment.DisplayName;
								}
								else if (attachment.FileName != null)
								{
									fileName = attachment.FileName;
								}
								string savedPath = attachmentFolder + StringResources.GetString(4210) + fileName;
								// A name such as "..\x" resolves outside the attachment folder.
								// That attachment is skipped without being saved or listed.
								if (!IsInsideFolder(attachmentFolder, savedPath))
								{
									continue;
								}
								attachment.Save(savedPath);
								// A row is built only when the saved file exists, because its size
								// is read from disk.
								if (File.Exists(savedPath))
								{
									long length = new FileInfo(savedPath).Length;
									string cell = StringResources.GetString(33934) + StringResources.GetString(21167);
									string extension = string.Empty;
									// The extension comes from the attachment's own property when
									// set. Otherwise it is the text after the last occurrence of
									// the extension separator string, and stays empty if there is
									// none.
									if (attachment.Extension != null)
									{
										extension = attachment.Extension;
									}
									else
									{
										int dotIndex = fileName.LastIndexOf(StringResources.GetString(21187));
										if (dotIndex != -1)
										{
											extension = fileName.Substring(dotIndex + 1);
										}
									}
									cell = cell + StringResources.GetString(34013) + quote + extension + quote + StringResources.GetString(21167);
									// The byte count is formatted with a resource format string.
									string sizeText = length.ToString(StringResources.GetString(34074));
									cell = cell + StringResources.GetString(34079) + quote + sizeText + quote + StringResources.GetString(21167);
									// The content ID attribute is the only optional one. All other
									// attributes are always written, even when empty.
									if (contentId.Length > 0)
									{
										cell = cell + StringResources.GetString(34138) + quote + contentId + quote + StringResources.GetString(21167);
									}
									cell = cell + StringResources.GetString(34185) + quote + attachment.MimeTag.ToString() + quote + StringResources.GetString(21167);
									cell = cell + StringResources.GetString(34236) + quote + System.Net.WebUtility.HtmlEncode(fileName) + quote + StringResources.GetString(21167);
									// The link is made relative by removing the output path text
									// plus one character. This requires savedPath to start with
									// that text and one separator. The joining string is then
									// swapped for another resource string.
									string relativePath = savedPath.Remove(0, outputPathTextBox.Text.Length + 1);
									relativePath = relativePath.Replace(StringResources.GetString(4210), StringResources.GetString(18936));
									cell = cell + StringResources.GetString(34273) + quote + System.Net.WebUtility.HtmlEncode(relativePath) + quote + StringResources.GetString(34308);
									attachmentRows += cell;
								}
							}
							catch
							{
							}
						}
					}
					// Unlike the MAPI loop, every attachment here is saved and listed with no body
					// check. No content ID is written, and the extension always comes from the
					// name.
					foreach (Aspose.Email.Attachment attachment in mailMessage.Attachments)
					{
						try
						{
							string savedPath = attachmentFolder + StringResources.GetString(4210) + attachment.Name;
							if (!IsInsideFolder(attachmentFolder, savedPath))
							{
								continue;
							}
							attachment.Save(savedPath);
							if (File.Exists(savedPath))
							{
								long length = new FileInfo(savedPath).Length;
								string cell = StringResources.GetString(33934) + StringResources.GetString(21167);
								string extension = string.Empty;
								int dotIndex = attachment.Name.LastIndexOf(StringResources.GetString(21187));
								if (dotIndex != -1)
								{
									extension = attachment.Name.Substring(dotIndex + 1);
								}
								cell = cell + StringResources.GetString(34013) + quote + extension + quote + StringResources.GetString(21167);
								string sizeText = length.ToString(StringResources.GetString(34074));
								cell = cell + StringResources.GetString(34079) + quote + sizeText + quote + StringResources.GetString(21167);
								cell = cell + StringResources.GetString(34185) + quote + attachment.ContentType.MediaType.ToString() + quote + StringResources.GetString(21167);
								cell = cell + StringResources.GetString(34236) + quote + System.Net.WebUtility.HtmlEncode(attachment.Name) + quote + StringResources.GetString(21167);
								string relativePath = savedPath.Remove(0, outputPathTextBox.Text.Length + 1);
								relativePath = relativePath.Replace(StringResources.GetString(4210), StringResources.GetString(18936));
								cell = cell + StringResources.GetString(34273) + quote + System.Net.WebUtility.HtmlEncode(relativePath) + quote + StringResources.GetString(34308);
								attachmentRows += cell;
							}
						}
						catch
						{
						}
					}
					// The table is closed and inserted before the marker that also opens the
					// plain-text body section. If the marker is missing, IndexOf gives -1, Insert
					// throws, and the catch drops the whole table.
					if (mailMessage.Attachments.Count > 0 || mapiMessage.Attachments.Count > 0)
					{
						attachmentRows += StringResources.GetString(33871);
						string marker = StringResources.GetString(34351);
						int position = content.IndexOf(marker, 0);
						content = content.Insert(position, attachmentRows);
					}
				}
				catch
				{
				}
				// The body span runs from the start of startTag to the end of endTag. For example,
				// startTag at 100 and a 7-character endTag at 150 give endIndex 157, so 57
				// characters are removed and the new text is inserted at 100. The tag pair is
				// chosen by body type, so a template can hold separate HTML and plain-text
				// sections.
				try
				{
					string startTag = string.Empty;
					string endTag = string.Empty;
					if (mapiMessage.BodyType == Aspose.Email.Mapi.BodyContentType.Html)
					{
						startTag = StringResources.GetString(34390);
						endTag = StringResources.GetString(34437);
					}
					else
					{
						startTag = StringResources.GetString(34351);
						endTag = StringResources.GetString(34488);
					}
					int startIndex = content.IndexOf(startTag, 0);
					int endIndex = content.IndexOf(endTag, startIndex);
					endIndex += endTag.Length;
					content = content.Remove(startIndex, endIndex - startIndex);
					string replacement = string.Empty;
					string body = string.Empty;
					if (mapiMessage.BodyType == Aspose.Email.Mapi.BodyContentType.Html)
					{
						body = mapiMessage.BodyHtml;
					}
					else
					{
						body = mapiMessage.Body;
					}
					// Two resource-defined substitutions are applied to the raw body before it is
					// placed between the tags.
					body = body.Replace(StringResources.GetString(31473), StringResources.GetString(31476));
					body = body.Replace(StringResources.GetString(31320), StringResources.GetString(31485));
					replacement = startTag + StringResources.GetString(31494) + body + endTag;
					content = content.Insert(startIndex, replacement);
				}
				catch
				{
				}
				// CC entries are inserted before the To section's start marker. This must happen
				// before the To step, because that step removes the marker, and its replacement
				// begins with a different string.
				try
				{
					string replacement = string.Empty;
					if (mailMessage.CC.Count > 0)
					{
						replacement = StringResources.GetString(34531);
					}
					for (int index = 0; index < mailMessage.CC.Count; index++)
					{
						string user = mailMessage.CC[index].User;
						string address = mailMessage.CC[index].Address;
						replacement += StringResources.GetString(34628);
						// Each entry carries the HTML-encoded address, then the user part, built
						// the same way in the CC, From and To loops.
						replacement = replacement + StringResources.GetString(33091) + quote + System.Net.WebUtility.HtmlEncode(address) + quote + StringResources.GetString(21167);
						replacement = replacement + StringResources.GetString(34699) + quote + System.Net.WebUtility.HtmlEncode(user) + quote + StringResources.GetString(21167);
						replacement += StringResources.GetString(34754);
					}
					if (mailMessage.CC.Count > 0)
					{
						replacement += StringResources.GetString(34847);
					}
					if (mailMessage.CC.Count > 0 && replacement.Length > 0)
					{
						string marker = StringResources.GetString(34904);
						int position = content.IndexOf(marker, 0);
						content = content.Insert(position, replacement);
					}
				}
				catch
				{
				}
				// The whole From span, start tag included, is replaced by a block that opens with
				// another resource string and ends with the original end tag. Running this step
				// again would not find its start tag.
				try
				{
					string startTag = StringResources.GetString(34957);
					string endTag = StringResources.GetString(35014);
					int startIndex = content.IndexOf(startTag, 0);
					int endIndex = content.IndexOf(endTag, startIndex);
					endIndex += endTag.Length;
					content = content.Remove(startIndex, endIndex - startIndex);
					string replacement = StringResources.GetString(35075);
					for (int index = 0; index < mailMessage.From.Count; index++)
					{
						string user = mailMessage.From[index].User;
						string address = mailMessage.From[index].Address;
						replacement += StringResources.GetString(34628);
						replacement = replacement + StringResources.GetString(33091) + quote + System.Net.WebUtility.HtmlEncode(address) + quote + StringResources.GetString(21167);
						replacement = replacement + StringResources.GetString(34699) + quote + System.Net.WebUtility.HtmlEncode(user) + quote + StringResources.GetString(21167);
						replacement += StringResources.GetString(34754);
					}
					replacement += StringResources.GetString(35014);
					content = content.Insert(startIndex, replacement);
				}
				catch
				{
				}
				// The To span is rebuilt the same way as From. Any CC block inserted just before
				// it stays outside the removed range.
				try
				{
					string startTag = StringResources.GetString(34904);
					string endTag = StringResources.GetString(35176);
					int startIndex = content.IndexOf(startTag, 0);
					int endIndex = content.IndexOf(endTag, startIndex);
					endIndex += endTag.Length;
					content = content.Remove(startIndex, endIndex - startIndex);
					string replacement = StringResources.GetString(35233);
					for (int index = 0; index < mailMessage.To.Count; index++)
					{
						string user = mailMessage.To[index].User;
						string address = mailMessage.To[index].Address;
						replacement += StringResources.GetString(34628);
						replacement = replacement + StringResources.GetString(33091) + quote + System.Net.WebUtility.HtmlEncode(address) + quote + StringResources.GetString(21167);
						replacement = replacement + StringResources.GetString(34699) + quote + System.Net.WebUtility.HtmlEncode(user) + quote + StringResources.GetString(21167);
						replacement += StringResources.GetString(34754);
					}
					replacement += StringResources.GetString(35176);
					content = content.Insert(startIndex, replacement);
				}
				catch
				{
				}
				try
				{
					string startTag = StringResources.GetString(35330);
					string endTag = StringResources.GetString(35375);
					int startIndex = content.IndexOf(startTag, 0);
					int endIndex = content.IndexOf(endTag, startIndex);
					endIndex += endTag.Length;
					content = content.Remove(startIndex, endIndex - startIndex);
					// The subject is HTML-encoded, while the body inserted earlier is not.
					string replacement = startTag + StringResources.GetString(31494) + System.Net.WebUtility.HtmlEncode(mapiMessage.Subject) + endTag;
					content = content.Insert(startIndex, replacement);
				}
				catch
				{
				}
				try
				{
					string startTag = StringResources.GetString(35424);
					string endTag = StringResources.GetString(35469);
					int startIndex = content.IndexOf(startTag, 0);
					int endIndex = content.IndexOf(endTag, startIndex);
					endIndex += endTag.Length;
					content = content.Remove(startIndex, endIndex - startIndex);
					// Each date part is written without zero padding, so month 3 and minute 7
					// appear as 3 and 7, not 03 and 07.
					string dateText = mapiMessage.DeliveryTime.Year.ToString() + StringResources.GetString(11106) + mapiMessage.DeliveryTime.Month.ToString() + StringResources.GetString(11106) + mapiMessage.DeliveryTime.Day.ToString() + StringResources.GetString(26731) + mapiMessage.DeliveryTime.Hour.ToString() + StringResources.GetString(26728) + mapiMessage.DeliveryTime.Minute.ToString() + StringResources.GetString(26728) + mapiMessage.DeliveryTime.Second.ToString();
					string replacement = startTag + StringResources.GetString(31494) + dateText + endTag;
					content = content.Insert(startIndex, replacement);
				}
				catch
				{
				}
				// The same delivery time fills a second date section.
				try
				{
					string startTag = StringResources.GetString(35518);
					string endTag = StringResources.GetString(35573);
					int startIndex = content.IndexOf(startTag, 0);
					int endIndex = content.IndexOf(endTag, startIndex);
					endIndex += endTag.Length;
					content = content.Remove(startIndex, endIndex - startIndex);
					string dateText = mapiMessage.DeliveryTime.Year.ToString() + StringResources.GetString(11106) + mapiMessage.DeliveryTime.Month.ToString() + StringResources.GetString(11106) + mapiMessage.DeliveryTime.Day.ToString() + StringResources.GetString(26731) + mapiMessage.DeliveryTime.Hour.ToString() + StringResources.GetString(26728) + mapiMessage.DeliveryTime.Minute.ToString() + StringResources.GetString(26728) + mapiMessage.DeliveryTime.Second.ToString();
					string replacement = startTag + StringResources.GetString(31494) + dateText + endTag;
					content = content.Insert(startIndex, replacement);
				}
				catch
				{
				}
				// A third date section gets the same delivery time text.
				try
				{
					string startTag = StringResources.GetString(35632);
					string endTag = StringResources.GetString(35679);
					int startIndex = content.IndexOf(startTag, 0);
					int endIndex = content.IndexOf(endTag, startIndex);
					endIndex += endTag.Length;
					content = content.Remove(startIndex, endIndex - startIndex);
					string dateText = mapiMessage.DeliveryTime.Year.ToString() + StringResources.GetString(11106) + mapiMessage.DeliveryTime.Month.ToString() + StringResources.GetString(11106) + mapiMessage.DeliveryTime.Day.ToString() + StringResources.GetString(26731) + mapiMessage.DeliveryTime.Hour.ToString() + StringResources.GetString(26728) + mapiMessage.DeliveryTime.Minute.ToString() + StringResources.GetString(26728) + mapiMessage.DeliveryTime.Second.ToString();
					string replacement = startTag + StringResources.GetString(31494) + dateText + endTag;
					content = content.Insert(startIndex, replacement);
				}
				catch
				{
				}
				// For HTML bodies only, the content of this section is replaced by a fixed
				// resource string and the tags are kept.
				if (mapiMessage.BodyType == Aspose.Email.Mapi.BodyContentType.Html)
				{
					try
					{
						string startTag = StringResources.GetString(35730);
						string endTag = StringResources.GetString(35773);
						int startIndex = content.IndexOf(startTag, 0);
						int endIndex = content.IndexOf(endTag, startIndex);
						endIndex += endTag.Length;
						content = content.Remove(startIndex, endIndex - startIndex);
						string replacement = startTag + StringResources.GetString(35820) + endTag;
						content = content.Insert(startIndex, replacement);
					}
					catch
					{
					}
				}
				// The result is written back as UTF-8 over the template copy.
				File.WriteAllBytes(targetPath, Encoding.UTF8.GetBytes(content));
			}
			catch
			{
				// Only failures outside the inner blocks reach the caller, such as copying or
				// reading the template or writing the result. Failures while filling a section are
				// swallowed.
				throw;
			}
		}

		/// <summary>
		/// Both paths are made absolute before comparing. The root gets exactly one trailing
		/// separator, so a folder "att" does not accept a sibling path "att2\f". The comparison
		/// ignores case.
		/// </summary>
		private static bool IsInsideFolder(string folder, string path)
		{
			string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}
	}
}
