using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TreeViewExtends
{
    public static class TreeViewExtensions
    {
        const int TVIF_STATE = 0x8;
        const int TVIS_STATEIMAGEMASK = 0xF000;
        const int TVM_SETITEM = 0x1100 + 63;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            public IntPtr pszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TVITEM lParam);

        /// <summary>
        /// Removes the check box of one node of a check-box tree (state image 0). Only the native
        /// Windows tree view knows TVM_SETITEM; elsewhere (Mono) the node keeps its check box.
        /// </summary>
        public static void HideCheckBox(this TreeNode node)
        {
            if (node.TreeView == null || Type.GetType("Mono.Runtime") != null)
                return;
            TVITEM item = new TVITEM();
            item.hItem = node.Handle;
            item.mask = TVIF_STATE;
            item.stateMask = TVIS_STATEIMAGEMASK;
            item.state = 0;
            SendMessage(node.TreeView.Handle, TVM_SETITEM, IntPtr.Zero, ref item);
        }
    }
}
