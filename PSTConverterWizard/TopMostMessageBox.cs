using System;
using System.Windows.Forms;

namespace PSTConverterWizard
{
    public partial class MainWindow
    {
        /// <summary>
        /// A message box that stays above other windows, for messages shown from worker threads at
        /// the end of a conversion: it is shown on the main window's thread (Mono's X11 driver is not
        /// safe for windows made on several threads), owned by a hidden top-most form.
        /// </summary>
        public static class TopMostMessageBox
        {
            public static DialogResult Show(string text, string caption)
            {
                return Show(text, caption, MessageBoxButtons.OK);
            }

            public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
            {
                Form main = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
                if (main != null && main.InvokeRequired)
                    return (DialogResult)main.Invoke(new Func<DialogResult>(() => Show(text, caption, buttons)));
                using (Form owner = new Form())
                {
                    owner.TopMost = true;
                    owner.ShowInTaskbar = false;
                    return MessageBox.Show(owner, text, caption, buttons);
                }
            }
        }
    }
}
