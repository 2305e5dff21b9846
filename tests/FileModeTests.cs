using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Xunit;

namespace PSTConverterWizard.Tests
{
	/// <summary>The modes that write files into the output folder, keeping the source's folder tree under out/src.</summary>
	public class FileModeTests
	{
		static List<string> Convert(Scratch dir, int mode, string source)
		{
			using (var window = Ui.AtOptions(Path.GetDirectoryName(source), source))
			{
				Ui.Mode(window, mode);
				Ui.Text(window, "outputPathTextBox", Ui.Win(dir["out"]));
				return Ui.Run(window);
			}
		}

		[Theory]
		[InlineData(2647, ".mbox")]
		[InlineData(2689, ".eml")]
		[InlineData(3079, ".mht")]
		[InlineData(2865, ".msg")]
		[InlineData(2911, ".txt")]
		[InlineData(3311, ".pdf")]
		[InlineData(2953, ".html")]
		public void EachMessageBecomesOneFile(int mode, string ending)
		{
			using (var dir = new Scratch())
			{
				var messages = Convert(dir, mode, dir.SmallSource());
				OneFilePerMessage(dir, ending);
				// the end: the message of a whole run, and the log and the output folder opened by the shell
				Assert.False(messages[0].StartsWith("Some of the Files") || messages[0].StartsWith("s21748"), messages[0]);
				Assert.DoesNotContain(messages, message => message.Contains("Cannot find"));
			}
		}

		// the two files of the small source's Inbox (below out/src, or out/src/small.ost for HTML), one per message,
		// with its subject; no other folder has mail
		static string[] OneFilePerMessage(Scratch dir, string ending)
		{
			var files = dir.Files("out");
			Assert.Equal(2, files.Length);
			Assert.All(files, file => Assert.EndsWith("/Inbox/" + Path.GetFileName(file), file));
			Assert.All(files, file => Assert.EndsWith(ending, file));
			var texts = files.Select(Ui.TextOf).ToArray();
			Assert.Single(texts, text => text.Contains("single PDF") && !text.Contains(Welcome));
			Assert.Single(texts, text => text.Contains(Welcome) && !text.Contains("single PDF"));
			return files;
		}

		const string Welcome = "Welcome to your new Outlook.com account";

		[Fact]
		public void EmlxModeWritesLengthMessageAndPlist()
		{
			using (var dir = new Scratch())
			{
				Convert(dir, 2731, dir.SmallSource());
				byte[] bytes = File.ReadAllBytes(OneFilePerMessage(dir, ".emlx").First());
				int newline = System.Array.IndexOf(bytes, (byte)'\n');
				int length = int.Parse(System.Text.Encoding.ASCII.GetString(bytes, 0, newline));
				string tail = System.Text.Encoding.UTF8.GetString(bytes, newline + 1 + length, bytes.Length - newline - 1 - length);
				Assert.StartsWith("<?xml", tail);
				Assert.Contains("<plist", tail);
			}
		}

		[Fact]
		public void PdfWithAttachmentsModeEmbedsThem()
		{
			using (var dir = new Scratch())
			{
				Convert(dir, 3481, dir.SmallSource());
				string pdf = OneFilePerMessage(dir, ".pdf").Single(file => Ui.TextOf(file).Contains("single PDF"));
				Assert.Contains("Clinometer Usage.pdf", Ui.Tool("pdfdetach", "-list \"" + pdf + "\""));
			}
		}

		[Fact]
		public void MboxModeWritesOneMboxPerFolder()
		{
			using (var dir = new Scratch())
			{
				Convert(dir, 2819, dir.SmallSource());
				string mbox = File.ReadAllText(dir.Files("out/src/Inbox").Single());
				Assert.Equal(2, mbox.Split('\n').Count(line => line.StartsWith("From ")));
				Assert.Contains("Subject: single PDF", mbox);
				Assert.Contains("Subject: " + Welcome, mbox);
			}
		}

		[Fact]
		public void MaildirModePutsEachMessageInNew()
		{
			using (var dir = new Scratch())
			{
				Convert(dir, 3219, dir.SmallSource());
				Assert.True(Directory.Exists(dir["out/src/Inbox/cur"]) && Directory.Exists(dir["out/src/Inbox/tmp"]));
				var texts = dir.Files("out/src/Inbox/new").Select(File.ReadAllText).ToArray();
				Assert.Equal(2, texts.Length);
				Assert.Single(texts, text => text.Contains("Subject: single PDF"));
			}
		}

		// a row per message, and one per calendar item in the calendar folder's own file
		[Fact]
		public void CsvModeWritesARowPerMessageAndCalendarItem()
		{
			using (var dir = new Scratch())
			{
				Convert(dir, 3269, dir.SmallSource());
				string csv = File.ReadAllText(dir.Files("out/src/Inbox", "*.csv").Single());
				Assert.Contains("\"single PDF\"", csv);
				Assert.Contains("\"" + Welcome + "\"", csv);
				string[] rows = File.ReadAllLines(dir["out/src/Calendar/United States holidays/United States holidays.csv"]);
				Assert.Equal(160, rows.Length);
				Assert.Contains(rows, row => row.StartsWith("\"Independence Day\""));
			}
		}

		// A subject's quote (CSV) and markup (HTML) are escaped, so the row keeps its fields and the page its text.
		[Theory]
		[InlineData(3269, "Say \"hi\"", "\"Say \"\"hi\"\"\",")]
		[InlineData(2953, "<b>hi</b>", "&lt;b&gt;hi&lt;/b&gt;")]
		public void SubjectIsEscapedForTheFormat(int mode, string subject, string written)
		{
			using (var dir = new Scratch())
			{
				string pst = dir["src/subject.pst"];
				Directory.CreateDirectory(dir["src"]);
				using (var storage = PersonalStorage.Create(pst, FileFormatVersion.Unicode))
					storage.CreatePredefinedFolder("Inbox", StandardIpmFolder.Inbox).AddMessage(FlowTests.Message(subject, "Bob", new System.DateTime(2025, 3, 11)));
				Convert(dir, mode, pst);
				Assert.Contains(written, File.ReadAllText(dir.Files("out").Single()));
			}
		}

		// No sample holds a contact: one written into a PST (the stand-in's container) reaches each contact writer.
		[Theory]
		[InlineData(3177, ".vcf")]
		[InlineData(3269, ".csv")]
		[InlineData(2953, ".html")]
		public void ContactReachesTheContactWriters(int mode, string ending)
		{
			using (var dir = new Scratch())
			{
				string pst = dir["src/contacts.pst"];
				Directory.CreateDirectory(dir["src"]);
				using (var storage = PersonalStorage.Create(pst, FileFormatVersion.Unicode))
				{
					var contact = new MapiContact();
					contact.NameInfo.GivenName = "Ada";
					contact.NameInfo.Surname = "Lovelace";
					contact.ElectronicAddresses.Email1.EmailAddress = "ada@example.com";
					contact.Telephones.HomeTelephoneNumber = "555-0100";
					storage.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts).AddMapiMessageItem(contact);
				}
				Convert(dir, mode, pst);
				string text = File.ReadAllText(dir.Files("out", "*" + ending).Single());
				Assert.Contains("Lovelace", text);
				Assert.Contains("ada@example.com", text);
				if (mode != 2953)
					Assert.Contains("555-0100", text);
			}
		}

		// The sample holds no contacts: the vCard mode makes the folders and writes no mail.
		[Fact]
		public void VcardModeMakesTheFolderButWritesNoMail()
		{
			using (var dir = new Scratch())
			{
				Convert(dir, 3177, dir.SmallSource());
				Assert.True(Directory.Exists(dir["out/src/Inbox"]));
				Assert.Empty(dir.Files("out"));
			}
		}
	}
}
