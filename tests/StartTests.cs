using System.Windows.Forms;
using Xunit;

namespace PSTConverterWizard.Tests
{
	public class StartTests
	{
		[Fact]
		public void WindowOpensAtWelcomeStepInTrialMode()
		{
			using (var window = Ui.Open())
			{
				Assert.Equal("s1100", window.Text);
				Assert.Equal(1, Ui.Get<int>(window, "currentStep"));
				Assert.True(Ui.Get<bool>(window, "showTrialNotice"));
				Assert.Equal("s1435", Ui.Get<TabControl>(window, "mainTabControl").TabPages[0].Text);
			}
		}
	}
}
