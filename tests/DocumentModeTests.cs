using System.IO;
using System.Linq;
using Xunit;

namespace PSTConverterWizard.Tests
{
	/// <summary>The modes that write a word-processor document per message (HTML through UseOffice: LibreOffice here).</summary>
	public class DocumentModeTests
	{
		[Theory]
		[InlineData(2995, ".doc")]
		[InlineData(3037, ".docx")]
		[InlineData(2777, ".rtf")]
		public void EachMessageBecomesOneDocument(int mode, string ending)
		{
			using (var dir = new Scratch())
			{
				using (var window = Ui.AtOptions(dir["src"], dir.SmallSource()))
				{
					Ui.Mode(window, mode);
					Ui.Text(window, "outputPathTextBox", Ui.Win(dir["out"]));
					Ui.Run(window);
				}
				var files = dir.Files("out");   // below out/src/Inbox, or out/src/small.ost/Inbox for .doc
				Assert.Equal(2, files.Length);
				Assert.All(files, file => Assert.Contains("/Inbox/", file));
				Assert.All(files, file => Assert.EndsWith(ending, file));
				var texts = files.Select(Ui.TextOf).ToArray();
				Assert.Single(texts, text => text.Contains("single PDF"));
				Assert.Single(texts, text => text.Contains("Welcome to your new Outlook.com account"));
			}
		}
	}
}
