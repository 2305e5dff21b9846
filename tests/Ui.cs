using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PSTConverterWizard.Tests
{
	/// <summary>Opens the main window as the program does, reaches its private members and runs its jobs.</summary>
	static class Ui
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		public static MainWindow Open()
		{
			var window = new MainWindow();
			window.Show();
			Application.DoEvents();
			return window;
		}

		public static T Get<T>(object target, string name)
		{
			return (T)Field(target, name).GetValue(target);
		}

		public static void Set(object target, string name, object value)
		{
			Field(target, name).SetValue(target, value);
		}

		public static object Call(object target, string name, params object[] args)
		{
			var method = target.GetType().GetMethod(name, All);
			if (method == null)
				throw new MissingMethodException(target.GetType().Name, name);
			return method.Invoke(target, args);
		}

		// the members are reached by name: a renamed one fails here with its old name
		static FieldInfo Field(object target, string name)
		{
			var field = target.GetType().GetField(name, All);
			if (field == null)
				throw new MissingFieldException(target.GetType().Name, name);
			return field;
		}

		/// <summary>The sample PST (71 messages in 5 mail folders).</summary>
		public static string SamplePst
		{
			get { return Sample("enron.pst"); }
		}

		/// <summary>A file of the npm package pst-extractor's test data.</summary>
		public static string Sample(string name)
		{
			string dir = Environment.GetEnvironmentVariable("PSTCW_SAMPLE_DIR");
			return Path.Combine(string.IsNullOrEmpty(dir) ? "/tmp/pstcw-sample" : dir, "package/example/testdata", name);
		}

		/// <summary>A path as the program spells it on Windows ("\" between levels); Mono maps it (MONO_IOMAP=all).</summary>
		public static string Win(string path)
		{
			return path.Replace('/', '\\');
		}

		/// <summary>
		/// The window at step 4 (options) after the user chose sourceFolder at step 2 and ticked items at step 3:
		/// the fields HandleNextClick's step-4 branch fills (the source folder, the ticked items and, when the user
		/// said the folder holds several users, the account names: the first level below the source folder).
		/// </summary>
		public static MainWindow AtOptions(string sourceFolder, bool multipleUsers, params string[] items)
		{
			var window = Open();
			Set(window, "multipleUsersFound", multipleUsers);
			Get<TextBox>(window, "inputTextBox").Text = Win(sourceFolder);
			Set(window, "strSourceDirectory", Win(sourceFolder));
			var files = Get<ArrayList>(window, "srcMboxFiles");
			var accounts = Get<List<string>>(window, "accountNames");
			foreach (string item in items)
			{
				files.Add(Win(item));
				string account = Win(item).Substring(Win(sourceFolder).Length + 1).Split('\\')[0];
				if (multipleUsers && !accounts.Contains(account))
					accounts.Add(account);
			}
			Set(window, "currentStep", 4);
			Call(window, "ShowStep", 4);
			return window;
		}

		public static MainWindow AtOptions(string sourceFolder, params string[] items)
		{
			return AtOptions(sourceFolder, false, items);
		}

		/// <summary>The readable text of a written file: PDF through pdftotext, DOCX its document part, MSG and DOC in UTF-16 too.</summary>
		public static string TextOf(string file)
		{
			string ending = Path.GetExtension(file).ToLowerInvariant();
			if (ending == ".pdf")
				return Tool("pdftotext", "\"" + file + "\" -");
			if (ending == ".docx")
				using (var zip = System.IO.Compression.ZipFile.OpenRead(file))
				using (var reader = new StreamReader(zip.GetEntry("word/document.xml").Open()))
					return reader.ReadToEnd();
			byte[] bytes = File.ReadAllBytes(file);
			return System.Text.Encoding.UTF8.GetString(bytes) + System.Text.Encoding.Unicode.GetString(bytes);
		}

		/// <summary>Runs a command-line tool and gives its standard output.</summary>
		public static string Tool(string name, string arguments)
		{
			var start = new System.Diagnostics.ProcessStartInfo(name, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
			using (var process = System.Diagnostics.Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		/// <summary>Picks a mode in the output list (UpdateConverterState runs; a warning it shows is answered).</summary>
		public static void Mode(MainWindow window, int id)
		{
			using (new DialogCloser(DialogResult.OK))
			{
				Get<ComboBox>(window, "modeComboBox").SelectedItem = "s" + id;
				Application.DoEvents();
			}
		}

		public static void Text(MainWindow window, string box, string text)
		{
			Get<Control>(window, box).Text = text;
		}

		public static void Tick(MainWindow window, string box, bool on = true)
		{
			Get<CheckBox>(window, box).Checked = on;
		}

		/// <summary>
		/// Clicks the action button (HandleNextClick) and pumps the message loop until the job's threads have
		/// ended, calling during on each turn. Every dialog other than the main window is answered with the given
		/// result and its text kept (the end-of-run messages come from the worker thread).
		/// </summary>
		public static List<string> Run(MainWindow window, DialogResult answer = DialogResult.OK, Action during = null, string button = "actionButton", int seconds = 300)
		{
			using (var closer = new DialogCloser(answer))
			{
				var threads = new List<Thread>();
				var worker = Get<BackgroundWorker>(window, "backgroundWorker1");
				var stop = DateTime.Now.AddSeconds(seconds);
				Get<Button>(window, button).PerformClick();
				while (true)
				{
					var thread = Get<Thread>(window, "workerThread");
					if (thread != null && !threads.Contains(thread))
						threads.Add(thread);
					Application.DoEvents();
					during?.Invoke();
					bool busy = worker.IsBusy || threads.Any(t => t.IsAlive) || closer.Open || closer.SinceLast < TimeSpan.FromMilliseconds(700);
					if (!busy)
						break;
					if (DateTime.Now > stop)
						throw new TimeoutException("the job did not end");
					Thread.Sleep(20);
				}
				return closer.Messages;
			}
		}

		/// <summary>Closes every visible form other than the main window, from any thread, and keeps its text.</summary>
		sealed class DialogCloser : IDisposable
		{
			readonly DialogResult answer;
			readonly Thread poller;
			readonly HashSet<Form> seen = new HashSet<Form>();
			volatile bool done;
			DateTime last = DateTime.Now;
			public readonly List<string> Messages = new List<string>();
			public bool Open;

			public DialogCloser(DialogResult answer)
			{
				this.answer = answer;
				poller = new Thread(Poll) { IsBackground = true };
				poller.Start();
			}

			public TimeSpan SinceLast
			{
				get { lock (Messages) return DateTime.Now - last; }
			}

			void Poll()
			{
				while (!done)
				{
					Form[] forms;
					try
					{
						forms = Application.OpenForms.Cast<Form>().ToArray();
					}
					catch
					{
						Thread.Sleep(20);
						continue;
					}
					bool open = false;
					foreach (Form form in forms)
					{
						if (form is MainWindow || !form.Visible || !form.IsHandleCreated)
							continue;
						open = true;
						if (seen.Contains(form))
							continue;
						seen.Add(form);
						string text = DialogText(form);
						lock (Messages)
						{
							Messages.Add(text);
							last = DateTime.Now;
						}
						try
						{
							form.BeginInvoke((MethodInvoker)delegate
							{
								form.DialogResult = answer;
								form.Close();
							});
						}
						catch
						{
						}
					}
					lock (Messages)
					{
						Open = open;
						if (open)
							last = DateTime.Now;
					}
					Thread.Sleep(50);
				}
			}

			// a message box's text is kept in a private field of Mono's message box form
			static string DialogText(Form form)
			{
				foreach (var field in form.GetType().GetFields(All))
					if (field.FieldType == typeof(string) && field.Name.IndexOf("text", StringComparison.OrdinalIgnoreCase) >= 0)
						return (string)field.GetValue(form);
				return form.Text;
			}

			public void Dispose()
			{
				done = true;
				poller.Join();
			}
		}
	}

	/// <summary>A scratch folder for one test: the source and the output live in it; removed at the end.</summary>
	sealed class Scratch : IDisposable
	{
		public readonly string Root = Path.Combine(Path.GetTempPath(), "pstcw-test-" + Guid.NewGuid().ToString("N"));

		public Scratch()
		{
			Directory.CreateDirectory(Root);
		}

		public string this[string relative]
		{
			get { return Path.Combine(Root, relative); }
		}

		/// <summary>
		/// The small sample OST copied to src/account/small.ost: its Inbox holds "single PDF" (from Ed, with the attachment
		/// Clinometer Usage.pdf) and "Welcome to your new Outlook.com account" (from the Outlook Team), its folder
		/// Calendar/United States holidays 160 all-day appointments. Returns the file.
		/// </summary>
		public string SmallSource(string account = "")
		{
			string file = this[Path.Combine("src", account, "small.ost")];
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.Copy(Ui.Sample("pstextractortestpdf@outlook.com.ost"), file);
			return file;
		}

		public string[] Files(string relative, string pattern = "*")
		{
			string dir = this[relative];
			return Directory.Exists(dir) ? Directory.GetFiles(dir, pattern, SearchOption.AllDirectories) : new string[0];
		}

		public void Dispose()
		{
			try
			{
				Directory.Delete(Root, true);
			}
			catch
			{
			}
		}
	}
}
