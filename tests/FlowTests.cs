using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Xunit;

namespace PSTConverterWizard.Tests
{
	/// <summary>The wizard's steps, the mode switch, the source choice and the filters, driven through the form.</summary>
	public class FlowTests
	{
		/// <summary>Pumps the message loop until the step-3 tree load (backgroundWorker2) has ended.</summary>
		static void WaitForTree(MainWindow window, Action during = null)
		{
			var worker = Ui.Get<BackgroundWorker>(window, "backgroundWorker2");
			var stop = DateTime.Now.AddSeconds(60);
			do
			{
				during?.Invoke();
				Application.DoEvents();
				Thread.Sleep(20);
			}
			while (worker.IsBusy && DateTime.Now < stop);
			Application.DoEvents();
		}

		static TreeNode[] Nodes(TreeNodeCollection nodes)
		{
			return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes))).ToArray();
		}

		/// <summary>A source folder as the tree lists it: folders named *.pst that hold a PST file.</summary>
		static string MailboxFolders(Scratch scratch, int count)
		{
			for (int i = 0; i < count; i++)
			{
				Directory.CreateDirectory(scratch["src/user" + i + ".pst"]);
				File.WriteAllText(scratch["src/user" + i + ".pst/mail.pst"], "");
			}
			return scratch["src"];
		}

		/// <summary>Steps 2 and 3 as the user goes through them: the source folder the browse dialog gave, then its tree.</summary>
		static void ToTree(MainWindow window, string source, Action during = null)
		{
			Ui.Run(window);
			Ui.Text(window, "inputTextBox", Ui.Win(source));
			Ui.Set(window, "strSourceDirectory", Ui.Win(source));
			Ui.Get<Button>(window, "actionButton").PerformClick();
			WaitForTree(window, during);
		}

		/// <summary>The window at step 4 with the whole source folder ticked at step 3.</summary>
		static MainWindow AtOptions(Scratch scratch)
		{
			var window = Ui.Open();
			string source = MailboxFolders(scratch, 1);
			ToTree(window, source);
			Nodes(Ui.Get<TreeView>(window, "folderTree").Nodes).Single(n => n.Text == Ui.Win(source)).Checked = true;
			Ui.Run(window);
			return window;
		}

		[Fact]
		public void WizardGoesFromSourceThroughTreeToOptionsAndBack()
		{
			using (var scratch = new Scratch())
			using (var window = Ui.Open())
			{
				string source = MailboxFolders(scratch, 2);
				Ui.Run(window);
				Assert.Equal(2, Ui.Get<int>(window, "currentStep"));
				Assert.Contains("s1683", Ui.Run(window));   // no source chosen yet: the step stays
				Assert.Equal(2, Ui.Get<int>(window, "currentStep"));

				ToTree(window, source);
				Assert.Equal(3, Ui.Get<int>(window, "currentStep"));
				var tree = Ui.Get<TreeView>(window, "folderTree");
				Assert.Equal(2, Nodes(tree.Nodes).Count(n => n.Text.EndsWith("user0.pst") || n.Text.EndsWith("user1.pst")));
				Assert.Contains("s1764", Ui.Run(window));   // nothing ticked: the step stays

				Nodes(tree.Nodes).Single(n => n.Text == Ui.Win(source)).Checked = true;   // ticking a node ticks its children
				Assert.All(Nodes(tree.Nodes).Where(n => n.Text.EndsWith(".pst")), n => Assert.True(n.Checked));
				Ui.Run(window);
				Assert.Equal(4, Ui.Get<int>(window, "currentStep"));
				Assert.NotEmpty(Ui.Get<ArrayList>(window, "srcMboxFiles"));
				Assert.All(Ui.Get<ArrayList>(window, "srcMboxFiles").Cast<string>(), f => Assert.StartsWith(Ui.Win(source), f));
				Assert.Contains(Ui.Get<TabPage>(window, "detailsTab"), Ui.Get<TabControl>(window, "mainTabControl").TabPages.Cast<TabPage>());

				Ui.Run(window, DialogResult.Yes, button: "nextButton");
				Assert.Equal(3, Ui.Get<int>(window, "currentStep"));
			}
		}

		[Fact]
		public void PickedPstFileIsConvertedWithItsMailFolders()
		{
			using (var scratch = new Scratch())
			using (var window = Ui.Open())
			{
				string pst = scratch["in/enron.pst"];
				Directory.CreateDirectory(scratch["in"]);
				File.Copy(Ui.SamplePst, pst);
				Ui.Run(window);
				Pick(window, "convertButton", pst);
				Assert.Equal(Ui.Win(scratch["in"]), Ui.Get<TextBox>(window, "inputTextBox").Text);
				Ui.Get<Button>(window, "actionButton").PerformClick();
				WaitForTree(window);
				Nodes(Ui.Get<TreeView>(window, "folderTree").Nodes).Single(n => n.Text == "enron.pst").Checked = true;
				Ui.Run(window);
				Assert.Equal(new[] { Ui.Win(pst) }, Ui.Get<ArrayList>(window, "srcMboxFiles").Cast<string>());

				Ui.Mode(window, 2689);
				Directory.CreateDirectory(scratch["out"]);
				Pick(window, "browseButton2", scratch["out"]);
				Ui.Run(window);
				var files = scratch.Files("", "*.eml");
				Assert.Equal(71, files.Length);
				Assert.Equal(5, files.Select(Path.GetDirectoryName).Distinct().Count());
			}
		}

		// The ticked source folder's PST/OST files are each converted below their folder's place; the tree lists every
		// folder that holds one, whatever its name, and a folder of OST files only.
		[Fact]
		public void SourceFolderConvertsThePstFilesItHolds()
		{
			using (var scratch = new Scratch())
			using (var window = Ui.Open())
			{
				string source = scratch["src"];
				Directory.CreateDirectory(scratch["src/alice.pst"]);
				Directory.CreateDirectory(scratch["src/bob.pst"]);
				File.Copy(Ui.Sample("pstextractortestpdf@outlook.com.ost"), scratch["src/alice.pst/a.pst"]);
				File.Copy(Ui.Sample("pstextractortest@outlook.com.ost"), scratch["src/bob.pst/b.pst"]);
				Directory.CreateDirectory(scratch["src/carol"]);
				File.Copy(Ui.Sample("pstextractortestpdf@outlook.com.ost"), scratch["src/carol/c.ost"]);
				ToTree(window, source);
				Assert.Contains(Nodes(Ui.Get<TreeView>(window, "folderTree").Nodes), n => n.Text == "carol");
				Nodes(Ui.Get<TreeView>(window, "folderTree").Nodes).Single(n => n.Text == Ui.Win(source)).Checked = true;
				Ui.Run(window);
				Ui.Mode(window, 2689);
				Ui.Text(window, "outputPathTextBox", Ui.Win(scratch["out"]));
				Ui.Run(window);
				Assert.Equal(2, scratch.Files("out/src/alice.pst/Inbox", "*.eml").Length);
				Assert.Equal(14, scratch.Files("out/src/bob.pst", "*.eml").Length);
				Assert.Equal(2, scratch.Files("out/src/carol/Inbox", "*.eml").Length);
				Assert.Equal(18, scratch.Files("out").Length);
			}
		}

		[Fact]
		public void StopButtonEndsTheTreeScan()
		{
			using (var scratch = new Scratch())
			using (var window = Ui.Open())
			{
				string source = MailboxFolders(scratch, 300);
				List<string> asked = null;
				ToTree(window, source, () =>
				{
					if (asked == null)   // the user stops the scan as soon as it starts
						asked = Ui.Run(window, DialogResult.Yes, button: "runButton");
				});
				Assert.Single(asked);
				Assert.InRange(Nodes(Ui.Get<TreeView>(window, "folderTree").Nodes).Count(n => n.Text.EndsWith(".pst")), 0, 299);
			}
		}

		[Fact]
		public void ChoosingASourceFolderGoesThroughTheHelpAndTheFolderDialog()
		{
			using (var scratch = new Scratch())
			using (var window = Ui.Open())
			{
				string source = MailboxFolders(scratch, 2);
				Ui.Run(window);
				Pick(window, "browseButton", source);
				Assert.Equal(Ui.Win(source), Ui.Get<TextBox>(window, "inputTextBox").Text);
				Assert.Equal(Ui.Win(source), Ui.Get<string>(window, "strSourceDirectory"));
				Ui.Get<Button>(window, "actionButton").PerformClick();
				WaitForTree(window);
				var names = Nodes(Ui.Get<TreeView>(window, "folderTree").Nodes).Select(n => n.Text).Where(t => t.EndsWith(".pst"));
				Assert.Equal(new[] { "user0.pst", "user1.pst" }, names.OrderBy(t => t));
			}
		}

		/// <summary>
		/// Clicks the button and answers the dialogs it opens as a user would: the folder help goes on, the folder
		/// dialog gets the folder picked, the file dialog the file; both give the path with '/', as Mono's dialogs do.
		/// </summary>
		static void Pick(MainWindow window, string button, string path)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
			var timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				{
					if (form is AddFolderHelp)
						AllControls(form).OfType<Button>().Single(b => b.Text == "s9218").PerformClick();
					else if (!(form is MainWindow) && form.Visible)
					{
						var dialog = (CommonDialog)form.GetType().GetFields(all).First(f => typeof(CommonDialog).IsAssignableFrom(f.FieldType)).GetValue(form);
						if (dialog is FolderBrowserDialog)
						{
							((FolderBrowserDialog)dialog).SelectedPath = path;
							AllControls(form).OfType<Button>().First(b => b.DialogResult == DialogResult.OK || b.Text == "OK").PerformClick();
						}
						else
						{
							((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", all).GetValue(dialog)).Text = path;
							((Button)typeof(FileDialog).GetField("openSaveButton", all).GetValue(dialog)).PerformClick();
						}
					}
				}
			};
			// Mono's file dialog opens at the desktop folder, and stops at a box where there is none
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
			timer.Start();
			Ui.Get<Button>(window, button).PerformClick();
			timer.Stop();
		}

		static Control[] AllControls(Control parent)
		{
			return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c))).ToArray();
		}

		[Fact]
		public void EachModeShowsItsOwnOptions()
		{
			using (var scratch = new Scratch())
			using (var window = AtOptions(scratch))
			{
				Ui.Mode(window, 2689);   // one file per message: the naming list
				Assert.True(Ui.Get<Control>(window, "serviceComboBox").Visible);
				Assert.False(Ui.Get<Control>(window, "folderModeCheckBox").Visible);
				Ui.Mode(window, 2573);   // PST: one per account and the folder-name language, no naming list
				Assert.True(Ui.Get<Control>(window, "folderModeCheckBox").Visible);
				Assert.True(Ui.Get<Control>(window, "formatComboBox").Visible);
				Assert.False(Ui.Get<Control>(window, "serviceComboBox").Visible);
				Ui.Mode(window, 3910);   // IMAP upload: credentials instead of an output folder
				Assert.True(Ui.Get<Control>(window, "passwordTextBox").Visible);
				Assert.False(Ui.Get<Control>(window, "outputPathTextBox").Visible);
				Assert.False(Ui.Get<Control>(window, "outputNameTextBox").Visible);
				Ui.Mode(window, 4114);   // any IMAP server: its host and port too
				Assert.True(Ui.Get<Control>(window, "outputNameTextBox").Visible);
				Assert.True(Ui.Get<Control>(window, "emailTextBox").Visible);
				Assert.Equal("s" + 4114, Ui.Get<string>(window, "currentMode"));
			}
		}

		[Fact]
		public void FilterBoxShowsTheFilterRows()
		{
			using (var scratch = new Scratch())
			using (var window = AtOptions(scratch))
			{
				var tabs = Ui.Get<TabControl>(window, "mainTabControl");
				tabs.SelectedTab = Ui.Get<TabPage>(window, "detailsTab");
				Application.DoEvents();
				Assert.False(Ui.Get<Panel>(window, "panel5").Visible);
				Ui.Tick(window, "filtersCheckBox");
				Assert.True(Ui.Get<Panel>(window, "panel5").Visible);
				Assert.True(Ui.Get<Control>(window, "subjectFilterTextBox").Visible);
				Ui.Tick(window, "filtersCheckBox", false);
				Assert.False(Ui.Get<Panel>(window, "panel5").Visible);
			}
		}

		internal static MapiMessage Message(string subject, string to, DateTime date)
		{
			var mime = new MimeKit.MimeMessage();
			mime.Subject = subject;
			mime.To.Add(new MimeKit.MailboxAddress(to, to + "@example.com"));
			mime.Date = date;
			mime.Body = new MimeKit.TextPart("plain") { Text = "body" };
			return MapiMessage.FromMailMessage(new Aspose.Email.MailMessage(mime));
		}

		[Fact]
		public void MessageFilterPassesOnlyWhenEveryTickedRowMatches()
		{
			using (var window = Ui.Open())
			{
				var day = new DateTime(2025, 3, 11);
				var plan = Message("Quarterly plan", "Bob", day);
				Func<MapiMessage, string, bool> passes = (m, sender) => (bool)Ui.Call(window, "MatchesMessageFilter", m, sender, day);
				Assert.True(passes(plan, "alice"));   // no row ticked

				Ui.Tick(window, "subjectFilterCheckBox");   // subject row
				Ui.Text(window, "subjectFilterTextBox", "PLAN");
				Assert.True(passes(plan, "alice"));
				Assert.False(passes(Message("Budget", "Bob", day), "alice"));

				Ui.Tick(window, "senderFilterCheckBox");   // sender row
				Ui.Text(window, "senderFilterTextBox", "carol");
				Assert.False(passes(plan, "alice"));
				Assert.True(passes(plan, "Carol <carol@example.com>"));

				Ui.Tick(window, "recipientFilterCheckBox");   // recipient row
				Ui.Text(window, "recipientFilterTextBox", "dan");
				Assert.False(passes(plan, "carol"));

				Ui.Tick(window, "recipientFilterCheckBox", false);
				Ui.Tick(window, "dateFilterCheckBox");   // date row: from the left picker's day through the right one's
				Ui.Get<DateTimePicker>(window, "fromDatePicker").Value = new DateTime(2025, 3, 10);
				Ui.Get<DateTimePicker>(window, "toDatePicker").Value = new DateTime(2025, 3, 12);
				Assert.True(passes(plan, "carol"));
				Ui.Get<DateTimePicker>(window, "toDatePicker").Value = day;
				Assert.True(passes(plan, "carol"));
				Ui.Get<DateTimePicker>(window, "toDatePicker").Value = day.AddDays(-1);
				Assert.False(passes(plan, "carol"));
			}
		}

		[Fact]
		public void CalendarFilterNeedsStartAndEndInTheRange()
		{
			using (var window = Ui.Open())
			{
				Func<DateTime, DateTime, bool> passes = (start, end) =>
					(bool)Ui.Call(window, "MatchesCalendarDateFilter", new MapiCalendar { StartDate = start, EndDate = end });
				Assert.True(passes(new DateTime(2025, 1, 1), new DateTime(2026, 1, 1)));   // box not ticked
				Ui.Tick(window, "dateFilterCheckBox");
				Ui.Get<DateTimePicker>(window, "fromDatePicker").Value = new DateTime(2025, 3, 10);
				Ui.Get<DateTimePicker>(window, "toDatePicker").Value = new DateTime(2025, 3, 12);
				Assert.True(passes(new DateTime(2025, 3, 10, 9, 0, 0), new DateTime(2025, 3, 11, 17, 0, 0)));
				Assert.True(passes(new DateTime(2025, 3, 11), new DateTime(2025, 3, 12, 17, 0, 0)));
				Assert.False(passes(new DateTime(2025, 3, 11), new DateTime(2025, 3, 13)));
			}
		}
	}
}
