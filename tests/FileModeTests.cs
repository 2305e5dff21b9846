using System.IO;
using System.Linq;
using Xunit;

namespace PSTConverterWizard.Tests
{
	/// <summary>The modes that write files into the output folder, keeping the source's folder tree under out/src.</summary>
	public class FileModeTests
	{
		static void Convert(Scratch dir, int mode, string source)
		{
			using (var window = Ui.AtOptions(Path.GetDirectoryName(source), source))
			{
				Ui.Mode(window, mode);
				Ui.Text(window, "outputPathTextBox", Ui.Win(dir["out"]));
				Ui.Run(window);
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
				Convert(dir, mode, dir.SmallSource());
				OneFilePerMessage(dir, ending);
			}
		}

		// the two files of the small source, one per message, with its subject and text
		static string[] OneFilePerMessage(Scratch dir, string ending)
		{
			var files = dir.Files("out/src/Inbox");
			Assert.Equal(2, files.Length);
			Assert.All(files, file => Assert.EndsWith(ending, file));
			var texts = files.Select(Ui.TextOf).ToArray();
			Assert.Single(texts, text => text.Contains("First note") && !text.Contains("Second note"));
			Assert.Single(texts, text => text.Contains("Second note") && text.Contains("Hello Dan") && !text.Contains("First note"));
			return files;
		}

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
				string second = OneFilePerMessage(dir, ".pdf").Single(file => Ui.TextOf(file).Contains("Second note"));
				Assert.Contains("note.txt", Ui.Tool("pdfdetach", "-list \"" + second + "\""));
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
				Assert.Contains("Subject: First note", mbox);
				Assert.Contains("Subject: Second note", mbox);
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
				Assert.Single(texts, text => text.Contains("Subject: Second note"));
			}
		}

		[Fact]
		public void CsvModeWritesARowPerMessage()
		{
			using (var dir = new Scratch())
			{
				Convert(dir, 3269, dir.SmallSource());
				string csv = File.ReadAllText(dir.Files("out/src/Inbox", "*.csv").Single());
				Assert.Contains("\"First note\"", csv);
				Assert.Contains("\"Second note\"", csv);
			}
		}

		// The vCard reader's markers are hidden strings, so no vCard is read; the mode writes no mail either.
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
