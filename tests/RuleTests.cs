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

		// Each filter passes "single PDF" only (from Ed, to pstextractortestpdf@outlook.com), not the Outlook Team's welcome.
		[Theory]
		[InlineData("subjectFilterCheckBox", "subjectFilterTextBox", "PDF")]
		[InlineData("senderFilterCheckBox", "senderFilterTextBox", "epfromer")]
		[InlineData("recipientFilterCheckBox", "recipientFilterTextBox", "pstextractortestpdf@")]
		public void FilterKeepsTheMatchingMessagesOnly(string filter, string box, string text)
		{
			using (var dir = new Scratch())
			{
				using (var window = AtOptions(dir, 2689, dir["src"], dir.SmallSource()))
				{
					Ui.Tick(window, "filtersCheckBox");
					Ui.Tick(window, filter);
					Ui.Text(window, box, text);
					Ui.Run(window);
				}
				Assert.Contains("single PDF", Ui.TextOf(dir.Files("out").Single()));
			}
		}

		// The date row keeps the calendar items whose start and end days lie in the range: of the 160 holidays, Independence
		// Day (Observed) on 5 July and Labor Day on 6 September 2021; both messages (14 August 2021) pass too.
		[Fact]
		public void DateFilterKeepsTheCalendarItemsInTheRange()
		{
			using (var dir = new Scratch())
			{
				using (var window = AtOptions(dir, 3269, dir["src"], dir.SmallSource()))
				{
					Ui.Tick(window, "filtersCheckBox");
					Ui.Tick(window, "dateFilterCheckBox");
					Ui.Get<DateTimePicker>(window, "fromDatePicker").Value = new DateTime(2021, 7, 1);
					Ui.Get<DateTimePicker>(window, "toDatePicker").Value = new DateTime(2021, 9, 8);
					Ui.Run(window);
				}
				var rows = File.ReadAllLines(dir["out/src/Calendar/United States holidays/United States holidays.csv"]);
				Assert.Equal(new[] { "\"Independence Day (Observed)\"", "\"Labor Day\"" }, rows.Select(row => row.Split(',')[0]).OrderBy(s => s));
				Assert.Equal(2, File.ReadAllLines(dir["out/src/Inbox/Inbox.csv"]).Length);
			}
		}

		[Fact]
		public void FilterWithoutItsTextIsRefused()
		{
			using (var dir = new Scratch())
			{
				using (var window = AtOptions(dir, 2689, dir["src"], dir.SmallSource()))
				{
					Ui.Tick(window, "filtersCheckBox");
					Ui.Tick(window, "subjectFilterCheckBox");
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
				Assert.Equal(new[] { "single PDFs578114s111068s111062021.eml", "Welcome to your new Outlook.com accounts578114s111068s111062021.eml" }, names);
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

		// A source item that cannot be read is logged, the others are converted, and the run ends with the message of a
		// partial run.
		[Theory]
		[InlineData(2689, "Some of the Files are converted.")]
		[InlineData(3219, "s21748")]
		public void UnreadableSourceMakesThePartialEnd(int mode, string message)
		{
			using (var dir = new Scratch())
			{
				string good = dir.SmallSource();
				File.WriteAllText(dir["src/bad.pst"], "not a PST");
				using (var window = AtOptions(dir, mode, dir["src"], dir["src/bad.pst"], good))
					Assert.StartsWith(message, Ui.Run(window)[0]);
				Assert.Equal(2, dir.Files("out").Length);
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
				string source = dir.SmallSource();
				using (var window = AtOptions(dir, 3219, dir["src"], source))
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
				Assert.Equal(new[] { "s2415", "s2415", "s3230", "s23323s15177" + Ui.Win(source) + "s57812", "s21923" + Ui.Win(dir["out"]), "s22017" }, lines);
			}
		}
	}
}
