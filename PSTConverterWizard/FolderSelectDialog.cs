using System;
using System.Windows.Forms;

namespace FolderSelect
{
    /// <summary>Lets the user pick a folder; FileName is the folder chosen, with '\' between its levels as the program reads paths.</summary>
    public class FolderSelectDialog
    {
        public string FileName { get; private set; }

        /// <summary>Shows the dialog owned by the window with the given handle; true when a folder
        /// was chosen.</summary>
        public bool ShowDialog(IntPtr owner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                Control ownerControl = Control.FromHandle(owner);
                DialogResult result = ownerControl != null ? dialog.ShowDialog(ownerControl) : dialog.ShowDialog();
                if (result != DialogResult.OK)
                    return false;
                FileName = dialog.SelectedPath.Replace('/', '\\');
                return true;
            }
        }
    }
}
