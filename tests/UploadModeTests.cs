using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using Xunit;

namespace PSTConverterWizard.Tests
{
	/// <summary>
	/// The modes that upload: IMAP against the local dovecot (stubs/dovecot, account pstcw/pstcw), Office 365 and
	/// Exchange against the stand-in's mailboxes on disk (PSTCW_EWS_ROOT).
	/// </summary>
	public class UploadModeTests
	{
		// the small source's messages, ordered
		static readonly string[] Small = { "single PDF", "Welcome to your new Outlook.com account" };

		static MainWindow Upload(Scratch dir, int mode, string user, string password, Action<MainWindow> options = null)
		{
			var window = Ui.AtOptions(dir["src"], dir.SmallSource());
			Ui.Mode(window, mode);
			Ui.Text(window, "userNameBox", user);
			Ui.Text(window, "passwordTextBox", password);
			options?.Invoke(window);
			return window;
		}

		// --- IMAP ---

		static ImapClient Imap()
		{
			var client = new ImapClient { ServerCertificateValidationCallback = (s, c, h, e) => true };
			client.Connect("127.0.0.1", 993, SecureSocketOptions.SslOnConnect);
			client.Authenticate("pstcw", "pstcw");
			return client;
		}

		// the account's folders other than the inbox and the program's login probe folder (s4805)
		static IEnumerable<IMailFolder> UploadFolders(ImapClient client)
		{
			return client.GetFolders(client.PersonalNamespaces[0], false)
				.Where(folder => folder.FullName != "INBOX" && folder.FullName != "s4805");
		}

		static void ClearImapAccount()
		{
			Environment.SetEnvironmentVariable("PSTCW_IMAP_HOST", "127.0.0.1");
			using (var client = Imap())
			{
				foreach (var folder in UploadFolders(client).OrderByDescending(folder => folder.FullName.Length))
					folder.Delete();
				client.Disconnect(true);
			}
		}

		// folder full name → subjects, for the folders holding mail
		static Dictionary<string, string[]> ImapMail()
		{
			using (var client = Imap())
			{
				var mail = new Dictionary<string, string[]>();
				foreach (var folder in UploadFolders(client))
				{
					folder.Open(FolderAccess.ReadOnly);
					if (folder.Count > 0)
						mail[folder.FullName] = folder.Fetch(0, -1, MessageSummaryItems.Envelope).Select(m => m.Envelope.Subject).OrderBy(s => s).ToArray();
					folder.Close();
				}
				client.Disconnect(true);
				return mail;
			}
		}

		// 4068 and 4114 take the server and its port from the form; the others have the provider's server (PSTCW_IMAP_HOST).
		// The box imapCheckBox picks the client: Chilkat's, or Aspose's, which first logs in with the provider's suffix
		// added to the user name (refused here: one slow failed login) and then without it.
		[Theory]
		[InlineData(3910, false)]
		[InlineData(3960, true)]
		[InlineData(4018, true)]
		[InlineData(4068, false)]
		[InlineData(4114, true)]
		public void ImapModeUploadsUnderTheRunsFolder(int mode, bool chilkat)
		{
			ClearImapAccount();
			using (var dir = new Scratch())
			using (var window = Upload(dir, mode, "pstcw", "pstcw", w =>
			{
				Ui.Text(w, "outputNameTextBox", "127.0.0.1");
				Ui.Text(w, "emailTextBox", "993");
				Ui.Tick(w, "imapCheckBox", chilkat);
			}))
			{
				string stamp = "";   // HandleNextClick names the run's folder with a time stamp (format 2341)
				Ui.Run(window, during: () => stamp = stamp.Length > 0 ? stamp : Ui.Get<TextBox>(window, "outputPathTextBox").Text);
				Assert.Matches(@"^\d{1,2}2341$", stamp);
				Assert.Equal(Small, ImapMail()[stamp + "/src/Inbox"]);
			}
		}

		[Theory]
		[InlineData("", "pstcw", false, "s19056")]
		[InlineData("pstcw", "wrong", true, "s19814")]
		public void ImapModeRefusesBadCredentials(string user, string password, bool chilkat, string message)
		{
			ClearImapAccount();
			using (var dir = new Scratch())
			using (var window = Upload(dir, 3910, user, password, w => Ui.Tick(w, "imapCheckBox", chilkat)))
			{
				Assert.Contains(message, Ui.Run(window));
				Assert.Empty(ImapMail());
			}
		}

		// --- Office 365 and Exchange ---

		static string Mailbox(Scratch dir, string address, string password = "secret")
		{
			Directory.CreateDirectory(dir["ews/" + address]);
			File.WriteAllText(dir["ews/" + address + "/password"], password + "\n");
			Environment.SetEnvironmentVariable("PSTCW_EWS_ROOT", dir["ews"]);
			return dir["ews/" + address];
		}

		static string[] Subjects(string mailbox)
		{
			return Directory.GetFiles(mailbox, "*.eml", SearchOption.AllDirectories)
				.Select(file => Aspose.Email.MailMessage.Load(file).Subject).OrderBy(s => s).ToArray();
		}

		[Theory]
		[InlineData(1569)]
		[InlineData(3704)]
		[InlineData(1590)]
		[InlineData(1621)]
		public void EwsModeUploadsIntoTheMailbox(int mode)
		{
			using (var dir = new Scratch())
			{
				string mailbox = Mailbox(dir, "pstcw@example.com");
				using (var window = Upload(dir, mode, "pstcw@example.com", "secret", w => Ui.Text(w, "outputNameTextBox", "exchange.example.com")))
					Ui.Run(window);
				Assert.Equal(Small, Subjects(mailbox));
			}
		}

		// A run finds its folder (time stamp, format 2341 / 18936 / source folder) and the source item's folder below the
		// mailbox when an earlier run made them; the server refuses to make a folder twice.
		[Theory]
		[InlineData(1569)]
		[InlineData(1590)]
		public void EwsModeUsesTheRunsFolderWhenItIsThere(int mode)
		{
			using (var dir = new Scratch())
			{
				string mailbox = Mailbox(dir, "pstcw@example.com");
				for (int second = 0; second < 60; second++)
				{
					Directory.CreateDirectory(Path.Combine(mailbox, second + "2341s18936src"));
					Directory.CreateDirectory(Path.Combine(mailbox, second + "2341s18936srcs18936"));
				}
				using (var window = Upload(dir, mode, "pstcw@example.com", "secret", w => Ui.Text(w, "outputNameTextBox", "exchange.example.com")))
					Ui.Run(window);
				Assert.Equal(Small, Subjects(mailbox));
			}
		}

		[Theory]
		[InlineData(1569, "s18410")]
		[InlineData(1590, "s18744")]
		public void EwsModeWantsAUserName(int mode, string message)
		{
			using (var dir = new Scratch())
			{
				string mailbox = Mailbox(dir, "pstcw@example.com");
				using (var window = Upload(dir, mode, "", "secret", w => Ui.Text(w, "outputNameTextBox", "exchange.example.com")))
					Assert.Contains(message, Ui.Run(window));
				Assert.Empty(Subjects(mailbox));
			}
		}

		// A source folder with one folder per account: the accounts are paired with the mailboxes in the grid, and
		// each account's mail goes into its own mailbox.
		[Theory]
		[InlineData(1569)]
		[InlineData(1590)]
		public void AllMailboxesModeUploadsEachAccountIntoItsMailbox(int mode)
		{
			using (var dir = new Scratch())
			{
				string alice = dir.SmallSource("alice@example.com"), bob = dir["src/bob@example.com/bob.ost"];
				Directory.CreateDirectory(Path.GetDirectoryName(bob));
				File.Copy(Ui.Sample("pstextractortest@outlook.com.ost"), bob);
				string aliceMailbox = Mailbox(dir, "alice@example.com"), bobMailbox = Mailbox(dir, "bob@example.com");
				using (var window = Ui.AtOptions(dir["src"], true, alice, bob))
				{
					Ui.Mode(window, mode);
					Ui.Tick(window, "allMailboxesCheckBox");
					Ui.Text(window, "userNameBox", "alice@example.com");
					Ui.Text(window, "passwordTextBox", "secret");
					Ui.Text(window, "outputNameTextBox", "exchange.example.com");
					Ui.Run(window);
					var rows = Ui.Get<DataGridView>(window, "resultsGrid").Rows.Cast<DataGridViewRow>()
						.Select(row => row.Cells[0].Value + " -> " + row.Cells[1].Value).ToArray();
					Assert.Equal(new[] { "alice@example.com -> alice alice@example.com", "bob@example.com -> bob bob@example.com" }, rows);
					Ui.Run(window, button: "backButton");
				}
				Assert.Equal(Small, Subjects(aliceMailbox));
				Assert.Equal(14, Subjects(bobMailbox).Length);
				Assert.Contains("jpg attachment", Subjects(bobMailbox));
			}
		}
	}
}
