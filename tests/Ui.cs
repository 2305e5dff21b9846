using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PSTConverterWizard.Tests
{
	/// <summary>Opens the main window as the program does and reaches its private members.</summary>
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
			var field = target.GetType().GetField(name, All);
			return (T)field.GetValue(target);
		}

		public static void Set(object target, string name, object value)
		{
			target.GetType().GetField(name, All).SetValue(target, value);
		}

		public static object Call(object target, string name, params object[] args)
		{
			return target.GetType().GetMethod(name, All).Invoke(target, args);
		}
	}
}
