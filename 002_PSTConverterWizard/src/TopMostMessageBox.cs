using System.Windows.Forms;

namespace PSTConverterWizard
{
    public partial class MainWindow
    {
        /// <summary>
        /// A message box that stays above other windows, for messages shown from worker threads at
        /// the end of a conversion: its owner is a hidden top-most form made on the calling thread.
        /// </summary>
        public static class TopMostMessageBox
        {
            public static DialogResult Show(string text, string caption)
            {
                return Show(text, caption, MessageBoxButtons.OK);
            }

            public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
            {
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
