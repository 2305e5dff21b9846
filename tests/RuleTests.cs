using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PSTConverterWizard.Tests
{
	/// <summary>The rules the jobs share: the filters, the naming list, abort, the log.</summary>
	public class RuleTests
	{
		static MainWindow AtOptions(Scratch dir, int mode, string source, params string[] items)
		{
			var window = Ui.AtOptions(source, items);
			Ui.Mode(window, mode);
			Ui.Text(window, "outputPathTextBox", Ui.Win(dir["out"]));
			return window;
		}

		// Each filter passes the second message only (from Carol, to Dan, 4 Feb 2025, "Second note").
		[Theory]
		[InlineData("cbAccessDBCountOnly", "textBox1", "SECOND")]
		[InlineData("cbProcessACCDBRecover", "textBoxACCDBFilePath", "carol")]
		[InlineData("cbAccessDBHasUsernameValue", "textBoxAccessDBContents", "dan")]
		[InlineData("cbResumeProcess", null, null)]
		public void FilterKeepsTheMatchingMessagesOnly(string filter, string box, string text)
		{
			using (var dir = new Scratch())
			{
				using (var window = AtOptions(dir, 2689, dir["src"], dir.SmallSource()))
				{
					Ui.Tick(window, "cbRECOVERYMAILDELETED");
					Ui.Tick(window, filter);
					if (box != null)
						Ui.Text(window, box, text);
					Ui.Get<DateTimePicker>(window, "dateTimePicker2").Value = new DateTime(2025, 2, 1);
					Ui.Get<DateTimePicker>(window, "dateTimePicker1").Value = new DateTime(2025, 3, 1);
					Ui.Run(window);
				}
				Assert.Contains("Second note", Ui.TextOf(dir.Files("out").Single()));
			}
		}

		[Fact]
		public void FilterWithoutItsTextIsRefused()
		{
			using (var dir = new Scratch())
			{
				using (var window = AtOptions(dir, 2689, dir["src"], dir.SmallSource()))
				{
					Ui.Tick(window, "cbRECOVERYMAILDELETED");
					Ui.Tick(window, "cbAccessDBCountOnly");
					Assert.Equal(new[] { "s2185" }, Ui.Run(window));
				}
				Assert.False(Directory.Exists(dir["out"]));
			}
		}

		// naming entry 1: subject, 5781, day, 11106, month, 11106, year
		[Fact]
		public void NamingListNamesTheFiles()
		{
			using (var dir = new Scratch())
			{
				using (var window = AtOptions(dir, 2689, dir["src"], dir.SmallSource()))
				{
					Ui.Get<ComboBox>(window, "serviceComboBox").SelectedIndex = 1;
					Ui.Run(window);
				}
				var names = dir.Files("out").Select(Path.GetFileName).OrderBy(name => name);
				Assert.Equal(new[] { "First notes57816s111061s111062025.eml", "Second notes57814s111062s111062025.eml" }, names);
			}
		}

		// Clicking the action button during the run asks (1941); Yes stops the worker.
		[Fact]
		public void AbortStopsTheRun()
		{
			using (var dir = new Scratch())
			{
				bool asked = false;
				using (var window = AtOptions(dir, 3219, Path.GetDirectoryName(Ui.SamplePst), Ui.SamplePst))
				{
					var messages = Ui.Run(window, DialogResult.Yes, () =>
					{
						if (!asked && dir.Files("out").Length > 0)
						{
							asked = true;
							Ui.Get<Button>(window, "actionButton").PerformClick();
						}
					});
					Assert.Contains("s1941", messages);
					Assert.Contains(messages, message => message.StartsWith("s21748"));
				}
				Assert.InRange(dir.Files("out").Length, 1, 70);
			}
		}

		// The log (install folder + 1406: the working folder in trial mode) gets the run's header, a line per source
		// item with its count, the output and the end line.
		[Fact]
		public void LogGetsTheRunsLines()
		{
			using (var dir = new Scratch())
			{
				string path = Path.Combine(Environment.CurrentDirectory, "s1406");
				long start = File.Exists(path) ? new FileInfo(path).Length : 0;
				string inbox = dir.SmallSource();
				using (var window = AtOptions(dir, 3219, dir["src"], inbox))
					Ui.Run(window);
				string text;
				using (var stream = File.OpenRead(path))
				{
					stream.Position = start;
					text = new StreamReader(stream).ReadToEnd();
				}
				var lines = text.Split('\n').Select(line => line.TrimEnd('\r')).Where(line => line.Length > 0).ToList();
				Assert.StartsWith("s2374", lines[1]);
				lines.RemoveAt(1);
				Assert.Equal(new[] { "s2415", "s2415", "s3230", "s23323s15177" + Ui.Win(inbox) + "s57812", "s21923" + Ui.Win(dir["out"]), "s22017" }, lines);
			}
		}
	}
}
