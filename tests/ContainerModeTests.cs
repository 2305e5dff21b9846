using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Aspose.Email.Storage.Pst;
using Xunit;

namespace PSTConverterWizard.Tests
{
	/// <summary>The modes that pack the messages into one container: PST, tar.gz, ZIP, the mail client's profile, a Notes database.</summary>
	public class ContainerModeTests
	{
		static void Convert(Scratch dir, int mode, string output, Action<MainWindow> options, string source, params string[] items)
		{
			using (var window = Ui.AtOptions(source, options != null && items.Length > 1, items))
			{
				Ui.Mode(window, mode);
				options?.Invoke(window);
				if (output != null)
					Ui.Text(window, "outputPathTextBox", Ui.Win(output));
				Ui.Run(window);
			}
		}

		// the items in a PST container: "folder path: message class"
		static List<string> Items(string pst)
		{
			var items = new List<string>();
			using (var storage = PersonalStorage.FromFile(pst))
			{
				var folders = new Stack<FolderInfo>(new[] { storage.RootFolder });
				while (folders.Count > 0)
				{
					var folder = folders.Pop();
					items.AddRange(folder.GetContents().Select(info => folder.RetrieveFullPath() + ": " + info.MessageClass));
					folder.GetSubFolders().ForEach(folders.Push);
				}
			}
			return items;
		}

		// pstextractortest@outlook.com.ost: 14 messages (with the sync log), and 9 + 160 appointments in Calendar and its subfolder
		[Fact]
		public void PstModeCopiesEveryMessageAndCalendarItem()
		{
			using (var dir = new Scratch())
			{
				string ost = Ui.Sample("pstextractortest@outlook.com.ost");
				Convert(dir, 2573, dir["out.pst"], null, Path.GetDirectoryName(ost), ost);
				var items = Items(dir["out.pst"]);
				Assert.Equal(14, items.Count(item => item.EndsWith(": IPM.Note")));
				Assert.Equal(9, items.Count(item => item.EndsWith("\\Calendar: IPM.Appointment")));
				Assert.Equal(160, items.Count(item => item.EndsWith("\\Calendar\\United States holidays: IPM.Appointment")));
			}
		}

		// The split size is read from the file currentPstPath names: pointed at a file beyond the 2 GB limit once the
		// worker has set it, the PST is split after its first message.
		[Fact]
		public void PstModeSplitsWhenTheFileGrowsBeyondTheLimit()
		{
			using (var dir = new Scratch())
			using (var big = File.Create(dir["big"]))
			{
				big.SetLength(3L << 30);
				using (var window = Ui.AtOptions(Path.GetDirectoryName(Ui.SamplePst), Ui.SamplePst))
				{
					Ui.Mode(window, 2573);
					Ui.Text(window, "outputPathTextBox", Ui.Win(dir["out.pst"]));
					Ui.Run(window, during: () =>
					{
						if (Ui.Get<string>(window, "currentPstPath") == Ui.Win(dir["out.pst"]))
							Ui.Set(window, "currentPstPath", dir["big"]);
					});
				}
				Assert.Single(Items(dir["out.pst"]));
				Assert.Equal(70, Items(dir["out_1.pst"]).Count);
			}
		}

		[Fact]
		public void TarGzModePacksTheEmlTree()
		{
			using (var dir = new Scratch())
			{
				Convert(dir, 3427, dir["out"], null, dir["src"], dir.SmallSource());
				string archive = Directory.GetFiles(dir.Root, "outs4210*s4213").Single();
				var entries = Ui.Tool("tar", "tzf \"" + archive + "\"").Split('\n').Where(entry => entry.EndsWith(".eml"));
				Assert.Equal(2, entries.Count(entry => entry.StartsWith("outs4222/src/Inbox/")));
				Assert.False(Directory.Exists(dir["outs4222"]));
			}
		}

		[Fact]
		public void ZipModePacksEachSourceItem()
		{
			using (var dir = new Scratch())
			{
				Convert(dir, 3613, dir["out"], null, dir["src"], dir.SmallSource());
				string archive = dir.Files("out", "*.zip").Single();
				Assert.Contains("No errors detected", Ui.Tool("unzip", "-t \"" + archive + "\""));
				using (var zip = ZipFile.OpenRead(archive))
					Assert.Equal(2, zip.Entries.Count(entry => entry.Name.EndsWith(".eml")));
				Assert.False(Directory.Exists(dir["outs4210s45430"]));
			}
		}

		// A folder that carries other attributes too (Mono marks a name beginning with '.' hidden) is packed as a folder.
		[Fact]
		public void ZipKeepsAHiddenFolderAsAFolder()
		{
			using (var dir = new Scratch())
			using (var window = Ui.Open())
			{
				Directory.CreateDirectory(dir["tree/.hidden"]);
				File.WriteAllText(dir["tree/.hidden/a.txt"], "a");
				Ui.Call(window, "ZipDirectory", dir["tree"], dir["tree.zip"]);
				Assert.Contains("No errors detected", Ui.Tool("unzip", "-t \"" + dir["tree.zip"] + "\""));
			}
		}

		// The profile is the first folder ending in 14535 under the application-data folder + 14266.
		[Fact]
		public void ProfileModeWritesIntoTheMailClientProfile()
		{
			using (var dir = new Scratch())
			{
				Directory.CreateDirectory(dir["cfgs14266/users14535"]);
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir["cfg"]);
				try
				{
					Convert(dir, 3539, null, null, dir["src"], dir.SmallSource());
				}
				finally
				{
					Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
				}
				string folder = Directory.GetDirectories(dir["cfgs14266"], "users14535s14552s4210s4237*s4256").Single();
				Assert.True(File.Exists(folder.Substring(0, folder.Length - "s4256".Length)));
				string mbox = File.ReadAllText(Path.Combine(folder, "srcs4256", "Inbox"));
				Assert.Equal(2, mbox.Split('\n').Count(line => line.StartsWith("From ")));
				Assert.Contains("Subject: single PDF", mbox);
			}
		}

		[Fact]
		public void NotesModeWritesADocumentPerMessage()
		{
			using (var dir = new Scratch())
			{
				Convert(dir, 3353, dir["out.nsf"], null, dir["src"], dir.SmallSource());
				var documents = new Domino.NotesSessionClass().GetDatabase("", dir["out.nsf"], false).AllDocuments;
				var subjects = new List<string>();
				for (var document = documents.GetFirstDocument(); document != null; document = documents.GetNextDocument(document))
					subjects.Add((string)document.GetItemValue("Subject")[0]);
				Assert.Equal(new[] { "single PDF", "Welcome to your new Outlook.com account" }, subjects.OrderBy(s => s));
			}
		}
	}
}
