using System;
using System.Runtime.InteropServices;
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
				// the start keeps the servers' certificates checked: one for another host is refused
				var check = System.Net.ServicePointManager.ServerCertificateValidationCallback;
				Assert.False(check(null, null, null, System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch));
			}
		}

		[Fact]
		public void SupportButtonStartsItsAddressAndKeepsTheWindow()
		{
			using (var window = Ui.Open())
			{
				// The button starts the address s4705 by its name, which only the browser stand-in on the PATH answers
				Ui.Get<Button>(window, "websiteButton").PerformClick();
				Application.DoEvents();
				Assert.True(window.Visible);
			}
		}

		[DllImport("libX11")]
		static extern IntPtr XOpenDisplay(IntPtr name);

		[DllImport("libX11")]
		static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);

		/// <summary>A window's children as the X server stacks them (bottom first), which decides what is painted on top.</summary>
		static IntPtr[] Stack(IntPtr display, IntPtr window, out IntPtr parent)
		{
			IntPtr root, children;
			int count;
			XQueryTree(display, window, out root, out parent, out children, out count);
			var stack = new IntPtr[count];
			if (count > 0)
				Marshal.Copy(children, stack, 0, count);
			return stack;
		}

		[Fact]
		public void StepButtonsStandInFrontOfTrialPanel()
		{
			using (var window = Ui.Open())
			{
				Ui.Run(window);   // step 2, where the back button shows too
				IntPtr display = XOpenDisplay(IntPtr.Zero), frame;
				// Mono's handle is a control's inner window; its frame is the one stacked among its siblings
				IntPtr[] stack = Stack(display, Ui.Get<Control>(window, "wizardTab").Handle, out frame);
				Stack(display, Ui.Get<Control>(window, "pbVisualNag").Handle, out frame);
				int panel = Array.IndexOf(stack, frame);
				Assert.True(panel >= 0);
				foreach (string button in new[] { "actionButton", "nextButton" })
				{
					Stack(display, Ui.Get<Control>(window, button).Handle, out frame);
					Assert.True(Array.IndexOf(stack, frame) > panel, button);
				}
			}
		}
	}
}
