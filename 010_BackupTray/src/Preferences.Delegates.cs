/*
 * Adds to the Preferences form a set of delegate signatures, a struct laid out like the Win32
 * COPYDATASTRUCT, two static fields and a helper that hides the progress window.
 */
namespace BackupTray
{
    using IDComponent;
    using IDComponent.AppResource;
    using IDComponent.TCP;
    using IDComponent.Utility;
    using System;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using System.Web.UI;

    public partial class Preferences : Form
    {
        private static bool m_MainUILoadComplete = true;
        public static string strData = "";

        private delegate int Win32WndProc(int hWnd, int msg, IntPtr Wparam, IntPtr lparam);
        private delegate void delegateAddcmbItems();
        private delegate void delegateLoadPref();
        private delegate void RemoteLoadDelegate(TCPCommand command);

        private void HideProgress()
        {
            // Hides the progress form only while it is shown, so a call when it is already hidden
            // does nothing.
            if (frmProgress.Visible)
            {
                frmProgress.Hide();
            }
        }

        /// <summary>
        /// Field order and types follow the Win32 COPYDATASTRUCT: an integer tag, a byte count,
        /// then a pointer to the data block that cbData measures.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        public delegate void DataReceiveHandler(ProgressResponse response);
    }
}
