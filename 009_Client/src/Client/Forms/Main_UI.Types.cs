/*
 * Declares nested structs, delegate signatures and static flags for the main form's partial class.
 * Every static field here belongs to the type, so all Main_UI instances share one copy for the
 * life of the process. The other parts of the partial class can use these types and flags as if
 * they were declared in the same file.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Windows.Forms;

using TreeView.Controls;
using TreeView.Controls.Tree;
using Backup.Forms;
using Client.Utility;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Client.TreeViews;

namespace Client.Forms 
{
    public partial class Main_UI : Form 
    {

        #region Struct
        /// <summary>
        /// Both fields are static, so they belong to the type rather than to any instance, and
        /// every reader shares one pair of values.
        /// </summary>
        public struct SearchPage
        {
            public static string m_SearchPageStart = "";
            public static string m_SearchPageEnd = "";
        }

        /// <summary>
        /// Matches the layout of the Win32 COPYDATASTRUCT sent with WM_COPYDATA: a caller-defined
        /// value, the byte count of the data, then a pointer to it. Field order must stay as it is
        /// for marshaling to line up.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        /// <summary>
        /// The timestamp is stored as a long in a field named DateTime, not as a System.DateTime
        /// value.
        /// </summary>
        public struct FolderSizeList
        {
            public string Folderpath;
            public long FolderSize;
            public long DateTime;
            public int EnumStatus;
        }

        /// <summary>
        /// As a struct, every path field starts as null until it is assigned.
        /// </summary>
        public struct STRUCTAUTOFILELIST
        {
            public string sGetLotusNotes;
            public string sGetYahooPath;
            public string sGetMSNPath;
            public string sGetDesktopPath;
            public string sGetMyDocumentsPath;
            public string sGetMyMusicPath;
            public string sGetMyPicturesPath;
            public string sGetMyVideosPath;
            public string sGetMyFavouritesPath;
            public string sGetOutlkExpAddrBookPath;
            public string sGetMozillaPath;
            public string sGetAutoOutlkExpPath;
            public string sGetAutoMSOutlkPath;
        }
        #endregion Struct

        #region Delegates
        private delegate void AddItemCallback();
        private delegate void ChangeTabIndex();
        private delegate void DataReceiveHandler(object sender, EventArgs e);
        private delegate void DataReceivedHandler(IDComponent.TCP.ProgressResponse response);
        private delegate void EndDelegate();
        private delegate void PauseDelegate(bool bpause);
        private delegate string PortableDelegate();
        private delegate void ShowProgressDelegate();
        private delegate void ViewLog();
        /// <summary>
        /// If an instance of this delegate is handed to native code as a window procedure, it must
        /// stay referenced, or the garbage collector may reclaim it while it is still being called.
        /// </summary>
        private delegate int Win32WndProc(int hWnd, int msg, IntPtr Wparam, IntPtr lparam);
        private delegate string[] copydelegate();
        private delegate DialogResult delDisplaySummary();
        private delegate string delGetMirrorPath();
        private delegate bool delMirrorPath();
        private delegate void delUICall();
        private delegate void valueDelegate();
        #endregion Delegates

        #region Private Members
        private static bool mutexIsLocked = false;
        /// <summary>
        /// Both lists start with a single "0" entry, so neither is empty at startup.
        /// </summary>
        private static List<String> SearchPages = new List<string> { "0" };
        private static List<String> SearchRefIds = new List<string> { "0" };

        /// <summary>
        /// Public and static, so any code can read or set these flags without a Main_UI instance.
        /// </summary>
        public static bool m_bRefreshRemoteTree = false;
        public static bool bShowQuotaExceed = true;
        public static bool STOP_PORTABLE_DELETE = false;
        public static bool bBackupIsRunning = false;
        public static bool bBackupShowProgreesPanel = false;

        public static bool bRestoreIsRunning = false;
        public static bool bRestoreShowProgreesPanel = false;

        static bool bSchBackupIsRunning = false;
        static bool bSchRestoreIsRunning = false;
        static bool bDiskImageRunning = false;

        public static bool IsCPUThrottleEnabled = false;

        static double BACKUP_DUMMY_PROGRESS = 0.0;
        static double RESTORE_DUMMY_PROGRESS = 0.0;

        #endregion Private Members
    }
}
