/*
 * Supplies a lazily loaded tree of folders and files, taken either from the local disk or from a
 * remote account, through the ITreeModel calls GetChildren and IsLeaf. Local children come from a
 * FindFirstFile/FindNextFile walk and are cached per item path. Remote children are fetched on a
 * thread that StartCLUThread starts to run GetAuthList. Each listing line reaches
 * threadExecute_AuthListOutputReceived, which buffers it as an item, and AddNodesToTreeView pushes
 * the buffers to the tree through NodesInserted. GetChildren polls the shared flags
 * bDataReceiveCompleted and bFailAuthlist, which EVSResponseReceived sets when the fetch ends.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using TreeView.Controls.Tree;
using IDComponent.Utility;
using Client.TreeViews;
using System.Threading;
using Client.Forms;
using System.Windows.Forms;
using Client.Utility;
using UserControls;
using System.Linq;
using UserControls.Utility;
using System.Runtime.InteropServices;
using Client.ClientEVSOperations;
using IDComponent.WebDAV;

namespace Client.Utility
{
    /// <summary>
    /// This class handles all the details needed to render the tree.  It 
    /// is important to realize that this class does not "contain" a list of
    /// items to paint: rather it is an interface between the tree and your
    /// backing store.
    /// </summary>
    public class FolderBrowserModel : ITreeModel
    {
        #region "Member Variables"

        #region "private variables"
        // Declare the API constants
        private long nLUniqueCount = 0;
        /// <summary>
        /// Used only as the SizeConst of WIN32_FIND_DATA.cFileName, so it fixes the length of that
        /// in-line string buffer and with it the size of the marshaled struct that the find calls
        /// fill in.
        /// </summary>
        public const int MAX_PATH = 3072;
        /// <summary>
        /// Used only as the SizeConst of WIN32_FIND_DATA.cAlternate. It fixes the length of the
        /// second in-line string buffer, which follows cFileName in the struct layout.
        /// </summary>
        public const int MAX_ALTERNATE = 14;
        public const int FILE_ATTRIBUTE_DIRECTORY = 16;
        /// <summary>
        /// This field used for Authlist request
        /// </summary>
        private Main_UI m_mainUI;
        /// <summary>
        /// Cleared by StartCLUThread and GetAuthList when a fetch starts and set by
        /// EVSResponseReceived when it ends. GetChildren polls it to know when to stop waiting, and
        /// a More... expansion checks it to decide which file to read.
        /// </summary>
        bool bDataReceiveCompleted;
        /// <summary>
        /// Runner whose AuthListOutputReceived event delivers one listing line at a time to
        /// threadExecute_AuthListOutputReceived. Each constructor subscribes to it once, so the
        /// handler stays attached for the life of the model.
        /// </summary>
        ExecuteThread threadExecute ;
        private List<WebDavResource> m_lstWebDavResource;

        /// <summary>
        /// To check wheather request is fail or not
        /// </summary>
        bool bFailAuthlist;
        /// <summary>
        /// Which treeview request has been placed
        /// </summary>
        private string m_TreeType = "Local";

        /// <summary>
        /// Copied from Main_UI.IsLocalTreeview by each remote GetChildren call. The output handler
        /// reads it to set bIsLocalBackup on the field GlobalOp before parsing, because that
        /// handler works on the shared field and not on the per-call GlobalOperation.
        /// </summary>
        bool bIsLocalBackupRestoreTree;

        /// <summary>
        /// Outlook Default Export path
        /// </summary>
        string sOutlookExpPath;
        /// <summary>
        /// Default Outlook Path
        /// </summary>
        string sOutlookPath;
        int BRIVEDOR_APPLICATION = 0;
        TreeView.Controls.Tree.Node tmpNode;
        /// <summary>
        /// Loading message test to show in the tree.
        /// </summary>
        string strResourceValue = string.Empty;

        #endregion

        /// <summary>
        /// Reports progress so that ProgressChanged can raise NodesChanged for a reported item.
        /// GetChildren starts it only while it is idle, after adding new items to _itemsToRead.
        /// </summary>
        private BackgroundWorker _worker;
        /// <summary>
        /// Receives every local child list that GetChildren builds; the code here only appends to
        /// it, so the list grows with each new folder listed.
        /// </summary>
        private List<BaseItem> _itemsToRead;
        /// <summary>
        /// FindFirstFile returns a handle equal to -1 when nothing matches or the directory cannot
        /// be opened. GetLocalFolderContents compares against this value to skip both the read loop
        /// and FindClose.
        /// </summary>
        private IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        /// <summary>
        /// Child lists keyed by the parent's ItemPath, with "ROOT" looked up for an empty path.
        /// Only the local branch of GetChildren adds entries, and it checks ContainsKey first, so
        /// each local path is read from disk once per model and later disk changes stay invisible
        /// while its entry exists.
        /// </summary>
        public Dictionary<string, List<BaseItem>> _cache = new Dictionary<string, List<BaseItem>>();
        /// <summary>
        /// False while an expansion or fetch is running; GetOperationFinished exposes it.
        /// GetAuthList, StartCLUThread and both branches of GetChildren set or clear it, so it
        /// tracks the latest of these calls rather than counting outstanding work.
        /// </summary>
        private bool OPER_EXPAND_COMPLETE = true;
        bool bParse = true;

        #region Application Dependent Variables
        /// <summary>
        /// These four names are filled once by SetMemberVariables from the resource dictionary.
        /// They name the common folder, the INI files and the section used in every profile read
        /// below, so profile reads before SetMemberVariables would use empty names.
        /// </summary>
        private string IBWINSERVERINI = string.Empty;
        private string IBWINIDRIVEINI = string.Empty;
        private string ELMERAIDRIVE = string.Empty;
        private string IBCOMMON = string.Empty;
        #endregion
        /// <summary>
        /// Loads each resource-backed name only while it is still null or empty, so repeated calls
        /// keep the earlier values. It then refreshes the localized loading text through Localize.
        /// Both constructors call it before anything else.
        /// </summary>
        private void SetMemberVariables()
        {
            if (string.IsNullOrEmpty(IBWINSERVERINI))
            {
                IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            }
            if (string.IsNullOrEmpty(IBWINIDRIVEINI))
            {
                IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            }
            if (string.IsNullOrEmpty(ELMERAIDRIVE))
            {
                ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            }
            if (string.IsNullOrEmpty(IBCOMMON))
            {
                IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            }
            Localize();
        }

        /// <summary>
        /// Public, so the loading text can be reloaded without rebuilding the model. Every
        /// ShowProcessing call in this class passes strResourceValue, so the new text shows from
        /// the next call on.
        /// </summary>
        public void Localize()
        {
            strResourceValue = LocalizationUtility.GetLocalizedMessage("MSG_RETRVNG_DATA");
        }

        #region Importing Dll

        //declaration of class
        [System.Runtime.InteropServices.DllImport("kernel32",
           EntryPoint = "FindFirstFile",
           CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern IntPtr FindFirstFile(
           string lpFileName,
           out WIN32_FIND_DATA lpFindFileData);

        /// <summary>
        /// Returns false once no entries remain, and that ends the do/while loop in
        /// GetLocalFolderContents. The struct passed out is overwritten with the next entry on each
        /// call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32",
           EntryPoint = "FindNextFile",
           CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern bool FindNextFile(
           IntPtr hFindFile,
           out WIN32_FIND_DATA lpFindFileData);

        /// <summary>
        /// Releases the search handle opened by FindFirstFile; GetLocalFolderContents calls it once
        /// for each valid handle after its loop ends.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll",
            EntryPoint = "FindClose", SetLastError = true)]
        public static extern bool FindClose(
           IntPtr hFindFile);

        /// <summary>
        /// Returns the attribute bits of a path as an int. GetLocalFolderContents compares this
        /// result with a fixed value to decide whether an entry is listed at all.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll",
            EntryPoint = "GetFileAttributes",
            CharSet = System.Runtime.InteropServices.CharSet.Auto,
            SetLastError = true)]
        static extern int GetFileAttributes(
            string lpFileName);

        #endregion

        #region Private enumration and delegate declaration
        /// <summary>
        /// Managed mirror of the data block carried by a WM_COPYDATA message: a caller-defined
        /// value, a byte count and a pointer to the payload. pReceiveMsg reads one from the
        /// message's lParam.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }
        /// <summary>
        /// Lets EnableTreeViewMode re-invoke itself on the form's thread with its bool argument
        /// when it is called from another thread.
        /// </summary>
        delegate void ValueDelegate(bool value);
        /// <summary>
        /// Window-procedure signature that newWndProc wraps. The delegate is kept in a field
        /// because the function pointer handed to SetWindowLong stays valid only while the delegate
        /// is still reachable.
        /// </summary>
        delegate int Win32WndProc(int hWnd, int msg, IntPtr Wparam, IntPtr lparam);
        #endregion

        #region private invokers
        /// <summary>
        /// Folder paths listed under "My Local" ahead of the drive letters. GetChildren removes
        /// duplicates from it in place and skips empty strings, so repeated or blank entries added
        /// by callers do not show up twice.
        /// </summary>
        public List<String> EnumMyFilesSet = new List<string>();
        /// <summary>
        /// These four buffers are filled by threadExecute_AuthListOutputReceived for the folder
        /// being fetched and emptied by AddNodesToTreeView. They hold PC folders, snapshot folders,
        /// ordinary folders and files, and are sent to the tree in that grouping.
        /// </summary>
        List<BaseItem> lstPCFolder = new List<BaseItem>();
        List<BaseItem> lstSnapShotFolder = new List<BaseItem>();
        List<BaseItem> lstFolderitems = new List<BaseItem>();
        List<BaseItem> lstFileitems = new List<BaseItem>();
        /// <summary>
        /// Path prefix of the folder being fetched, taken by GetChildren from StartCLUThread's ref
        /// output. The handler prepends it to each received name to build item paths. Example:
        /// prefix Docs\ and name a.txt give Docs\a.txt.
        /// </summary>
        string strPath = string.Empty;
        /// <summary>
        /// Shared by the output handler across every line of every fetch. Its OpType and restore
        /// flags are overwritten on each line from the current search mode before the line is
        /// parsed.
        /// </summary>
        GlobalOperation GlobalOp = new GlobalOperation();
        /// <summary>
        /// Parses each received listing line into an AttributeDetails and extracts snapshot folder
        /// names; one instance is reused for every line the handler sees.
        /// </summary>
        Parser objXmlparser = new Parser();

        /// <summary>
        /// Sequential Unicode layout matching the record that FindFirstFile and FindNextFile fill
        /// in. The marshaler maps fields by position, so their order and the two string sizes must
        /// stay as they are.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WIN32_FIND_DATA
        {
            public FileAttributes dwFileAttributes;
            public System.Runtime.InteropServices.FILETIME ftCreationTime;
            public System.Runtime.InteropServices.FILETIME ftLastAccessTime;
            public System.Runtime.InteropServices.FILETIME ftLastWriteTime;
            /// <summary>
            /// The 64-bit file size comes in two 32-bit halves; GetLocalFolderContents joins them
            /// as high times 2^32 plus low.
            /// </summary>
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public uint dwReserved0;
            public uint dwReserved1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public string cFileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_ALTERNATE)]
            public string cAlternate;
        }

        /**** Private Variables ****/
        Win32WndProc newWndProc = null;
        #region Win32 API
      
       private static readonly Object _lockobject = new Object();
        #endregion Win32 API

        /// <summary>
        /// Previous window procedure returned by SetWindowLong in pHook. fWindowProc forwards every
        /// message to it and pUnHook writes it back.
        /// </summary>
        int lpPrevWndProc = 0;
        /// <summary>
        /// Index that makes SetWindowLong replace the window procedure instead of another window
        /// attribute.
        /// </summary>
        const int GWL_WNDPROC = -4;
        /// <summary>
        /// Message id of WM_COPYDATA, the only message fWindowProc inspects before forwarding.
        /// </summary>
        const int WM_COPYDATA = 74;
        /// <summary>
        /// Handle to hook
        /// </summary>
        long nFromeHandle;
        /// <summary>
        /// Holds the last COPYDATASTRUCT read by pReceiveMsg; each WM_COPYDATA message overwrites
        /// it.
        /// </summary>
        COPYDATASTRUCT dt_struct;
        /// <summary>
        /// Struct contains the information about the operation being currently performed
        /// </summary>
        IDComponent.Utility.GlobalType.OperationTypes strucOptType;
        /// <summary>
        /// Insertion index into lstSnapShotFolder, raised only for snapshot names and reset by
        /// AddNodesToTreeView. Example: snapshot A, then Encrypted_Data E, then snapshot B give [A,
        /// B, E], because E sits at the index and later snapshots are inserted before it.
        /// </summary>
        int snapShotCount = 0;
        int DirectoryIndex = 0;
        /// <summary>
        /// Folder whose listing is in progress, set by GetChildren. The handler makes it the parent
        /// of each built item, AddNodesToTreeView uses its path for NodesInserted and
        /// HideProgressStatus tests its name.
        /// </summary>
        private BaseItem parentNode = null;
        /// <summary>
        /// Counts lines received since EVSResponseReceived last reset it; the handler uses it to
        /// flush the buffers at fixed intervals during long listings.
        /// </summary>
        private int itemCount = 0;
        /// <summary>
        /// Replaces a window attribute and returns the previous value; with GWL_WNDPROC it swaps
        /// the window procedure.
        /// </summary>
        [DllImport("user32", EntryPoint = "SetWindowLong", SetLastError = true)]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int newProc);

        /// <summary>
        /// Passes a message to a window procedure given by pointer; fWindowProc forwards through
        /// this to the saved procedure.
        /// </summary>
        [DllImport("user32", EntryPoint = "CallWindowProc")]
        private static extern int CallWindowProc(int lpPrevWndFunc, int hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        #endregion Private variables

        #endregion

        #region private functions

        #region Hook and Unhook functions
        /// <summary>
        /// Converts newWndProc into an unmanaged function pointer and installs it, saving the old
        /// procedure in lpPrevWndProc for pUnHook and fWindowProc. Exceptions, including the null
        /// delegate left by the one-argument constructor, are only traced.
        /// </summary>
        private void pHook()
        {
            try
            {
                Int32 pNewWndProc = Marshal.GetFunctionPointerForDelegate(newWndProc).ToInt32();
                // Subclass this window instance so it can handle WM_COPYDATA
                lpPrevWndProc = SetWindowLong(IntPtr.Zero, GWL_WNDPROC, pNewWndProc);
            }
            catch (Exception ex)
            {
                Write_Trace(ex.Message);
            }
        }
        /// <summary>
        /// Puts back the procedure saved by pHook; called before pHook it writes back the initial
        /// value of lpPrevWndProc, which is zero.
        /// </summary>
        private void pUnHook()
        {
            SetWindowLong(IntPtr.Zero, GWL_WNDPROC, lpPrevWndProc);
        }

        /// <summary>
        /// Copies the COPYDATASTRUCT that lParam points to into dt_struct. The payload is read as a
        /// UTF-16 string only when dwData is positive.
        /// </summary>
        private void pReceiveMsg(IntPtr lparam)
        {
            // Create local instance of our structure to use with message
            dt_struct = new COPYDATASTRUCT();
            dt_struct = (COPYDATASTRUCT)Marshal.PtrToStructure(lparam, typeof(COPYDATASTRUCT));

            if ((int)dt_struct.dwData > 0)
            {
                Marshal.PtrToStringUni(dt_struct.lpData);
            }
        }


        #endregion Hook and Unhook functions

        #region Windows fuction
        /// <summary>
        /// Inspects WM_COPYDATA and then hands every message, that one included, to the saved
        /// procedure, so the window's normal handling still runs.
        /// </summary>
        private int fWindowProc(int hWnd, int msg, IntPtr Wparam, IntPtr lparam)
        {
            if (msg == WM_COPYDATA)
            {
                pReceiveMsg(lparam);
            }
            // Pass message to original WndProc
            return CallWindowProc(lpPrevWndProc, hWnd, msg,
                Wparam, lparam);
        }
        #endregion Windows fuction

        #endregion private functions

        #region createing EnumerateShellPidls

        /// <summary>
        /// Builds a model without window hooking, so newWndProc stays null. GetChildren takes the
        /// remote branch for any tree type that contains "remote" in any case, and other code
        /// compares it with "Remote" and "RemoteBrowser". Errors are traced and can leave later
        /// fields unset.
        /// </summary>
        public FolderBrowserModel(string strTreeType)
        {
            try
            {
                SetMemberVariables();
                _itemsToRead = new List<BaseItem>();
                _worker = new BackgroundWorker { WorkerReportsProgress = true };
                _worker.ProgressChanged += ProgressChanged;
                m_TreeType = strTreeType;
                threadExecute = new ExecuteThread();
                threadExecute.AuthListOutputReceived += new ExecuteThread.AuthListOutputHandler(threadExecute_AuthListOutputReceived);
            }
            catch (Exception ex)
            {
                Write_Trace("Failed in FolderBrowserModel constructor.Reason: " + ex.Message);
            }
        }

        /// <summary>
        /// Same setup as the other constructor, plus the window-procedure delegate and the window
        /// handle. Unlike that constructor it catches nothing, so any exception reaches the caller.
        /// </summary>
        public FolderBrowserModel(long hwnd, string strTreeType)
        {
            SetMemberVariables();
            _itemsToRead = new List<BaseItem>();
            _worker = new BackgroundWorker { WorkerReportsProgress = true };
            _worker.ProgressChanged += ProgressChanged;
            newWndProc = new Win32WndProc(fWindowProc);
            nFromeHandle = hwnd;
            m_TreeType = strTreeType;
            threadExecute = new ExecuteThread();
            threadExecute.AuthListOutputReceived += new ExecuteThread.AuthListOutputHandler(threadExecute_AuthListOutputReceived);
        }

        /// <summary>
        /// Expects the worker to report a BaseItem as UserState. Any other value arrives as null,
        /// and OnNodesChanged then throws on item.Parent when NodesChanged has subscribers.
        /// </summary>
        void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            OnNodesChanged(e.UserState as BaseItem);
        }
        #endregion

        #region Private functions

        /// <summary>
        /// Walks the Parent links up to the top, pushing each item on a stack. Stack.ToArray
        /// returns the last pushed item first, so the array runs from root to item. Example: file F
        /// under folder D under root R gives [R, D, F]. A null item gives TreePath.Empty.
        /// </summary>
        private TreePath GetPath(BaseItem item)
        {
            try
            {
                if (item == null)
                    return TreePath.Empty;

                Stack<object> stack = new Stack<object>();
                while (item != null)
                {
                    stack.Push(item);
                    item = item.Parent;
                }
                return new TreePath(stack.ToArray());
            }
            catch (Exception Ex) { Write_Trace("Failed in GetPath.Reason: " + Ex.ToString()); return TreePath.Empty; }
        }

        /// <summary>
        /// Lists one directory with the Win32 find calls. Folders are inserted at a running index
        /// and files appended, so before SortEx runs all folders sit ahead of all files in find
        /// order. ftype is the search pattern appended to the directory. On any exception the items
        /// gathered so far are returned.
        /// </summary>
        public List<BaseItem> GetLocalFolderContents(BaseItem ParentPath, string ftype, bool Dontshowfile)
        {
            IntPtr hFind = new IntPtr(-1);
            string sFunc = "";
            WIN32_FIND_DATA findData = new WIN32_FIND_DATA();
            bool bMoreFile = false;

            string FileName = "";
            long size = 0;
            string modifiedDate = "";
            string nextpath = "";
            int index = 0;
            // Extended-length prefix; Windows accepts paths beyond the usual length limit when
            // they begin with it.
            string pszExt = "\\\\?\\";
            List<BaseItem> FSitems = new List<BaseItem>();
            int iiterloop = 0;

            try
            {
                string node_Path = ParentPath.ItemPath;
                // Shell-style names of special folders are mapped to their real paths; any other
                // path passes through unchanged.
                switch (node_Path)
                {
                    case "My Desktop":
                    case "Desktop":
                        node_Path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                        break;
                    case "My Documents":
                    case "Documents":
                        node_Path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                        break;
                    case "Favorites":
                        node_Path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Favorites);
                        break;
                }
                // A bare drive letter becomes its root. Example: "D" becomes "D:\\". A root that
                // is no letter ("/" where drives are mount points) is its own path already.
                if (node_Path.Length == 1 && char.IsLetter(node_Path[0]))
                {
                    node_Path = node_Path + ":\\";
                }
                // Adds a trailing backslash unless one, or a forward slash, is already there, so
                // the pattern and child names can be appended. Example: C:\Data becomes C:\Data\.
                if (!node_Path.EndsWith("\\") && !node_Path.EndsWith("/"))
                {
                    node_Path = node_Path + "\\";
                }
                // Example: C:\Data\ with pattern *.* gives C:\Data\*.* followed by a null
                // character, which also counts toward the length test below.
                nextpath = node_Path + ftype + "\0";
                // Pattern strings longer than 240 characters get the extended-length prefix;
                // shorter ones are passed as they are.
                if (nextpath.Length > 240)
                {
                    hFind = FindFirstFile(pszExt + nextpath, out findData);
                }
                else
                {
                    hFind = FindFirstFile(nextpath, out findData);
                }
                // An invalid handle means nothing matched or the directory could not be opened;
                // the method then returns an empty list.
                if (hFind != INVALID_HANDLE_VALUE)
                {
                    do
                    {
                        size = 0;
                        modifiedDate = "";
                        // Names come back padded; StripNull cuts them at the first carriage return
                        // or null character before they are compared with the dot entries.
                        sFunc = StripNull(findData.cFileName);
                        // Skips the . and .. entries, which refer to the folder itself and its
                        // parent.
                        if (sFunc != "." && sFunc != "..")
                        {
                            findData.cFileName = StripNull(findData.cFileName);
                            // An empty name is skipped by fetching the next entry and continuing.
                            // The continue jumps to the loop condition, which tests that fetch's
                            // result, so the FindNextFile call at the bottom is not reached for
                            // this entry.
                            if (findData.cFileName.CompareTo("") == 0)
                            { bMoreFile = FindNextFile(hFind, out findData); continue; }
                            FileName = findData.cFileName;
                            //if windows reserved file skip the file
                            if (GetFileAttributes(node_Path + FileName) != 22)
                            {
                                // The directory bit decides between a FolderItem and a FileItem.
                                if ((findData.dwFileAttributes & FileAttributes.Directory) != 0)
                                {
                                    try
                                    {
                                        // The two FILETIME halves are recombined into a 64-bit
                                        // count. FromFileTime throws for out-of-range values, and
                                        // the catch then leaves the date empty.
                                        DateTime ft = DateTime.FromFileTime(findData.ftLastWriteTime.dwHighDateTime * 0x100000000 + (uint)findData.ftLastWriteTime.dwLowDateTime);
                                        modifiedDate = ft.ToString();
                                    }
                                    catch
                                    {
                                        modifiedDate = "";
                                    }
                                    // The constructor receives the path with a doubled separator,
                                    // while ItemPath is then set to the single-separator form that
                                    // GetChildren caches and recurses on.
                                    FolderItem infoitem = new FolderItem(node_Path + "\\" + FileName, ParentPath, this);
                                    infoitem.Date = modifiedDate;
                                    infoitem.ItemPath = node_Path + FileName;
                                    // Shown by its name, also under a root whose path ends in "/".
                                    infoitem.DisplayName = FileName;
                                    // nPortable is inherited from the parent, so every item in a
                                    // local subtree carries the value of its top folder.
                                    infoitem.nPortable = ParentPath.nPortable;
                                    // Inserting at a running index keeps every folder ahead of
                                    // every file and in the order the find calls return them.
                                    FSitems.Insert(index, infoitem);
                                    index++;
                                    infoitem = null;
                                }
                                else
                                {
                                    // Files are added only for the "Local" tree type; any other
                                    // tree listed through this method shows folders only.
                                    if (m_TreeType == "Local")
                                    {
                                        // Example: high half 1 and low half 5 give 4294967301
                                        // bytes.
                                        size = findData.nFileSizeHigh * 0x100000000 + findData.nFileSizeLow;
                                        try
                                        {
                                            DateTime ft = DateTime.FromFileTime(findData.ftLastWriteTime.dwHighDateTime * 0x100000000 + (uint)findData.ftLastWriteTime.dwLowDateTime);
                                            modifiedDate = ft.ToString();
                                        }
                                        catch
                                        {
                                            modifiedDate = "";
                                        }
                                        FileItem fileitem = new FileItem(node_Path + FileName, ParentPath, this);
                                        fileitem.Date = modifiedDate;
                                        fileitem.Size = size.ToString();
                                        fileitem.ItemPath = node_Path + FileName;
                                        fileitem.nPortable = ParentPath.nPortable;
                                        FSitems.Add(fileitem);
                                        fileitem = null;
                                    }
                                }
                            }
                        }
                        bMoreFile = FindNextFile(hFind, out findData);
                        iiterloop++;
                        // Every 20 entries the message loop is pumped so the UI keeps responding
                        // during long listings; other handlers can run at that point, in the
                        // middle of the listing.
                        if (iiterloop % 20 == 0)
                        {
                            Application.DoEvents();
                            iiterloop = 0;
                        }
                    } while (bMoreFile);
                }

                // The handle is closed only when FindFirstFile returned a valid one.
                if (hFind != INVALID_HANDLE_VALUE)
                {
                    FindClose(hFind);
                }
                FSitems.SortEx();
                return FSitems;
            }
            catch (Exception ex)
            {
                // Failures are traced through a newly built Util and the partial list is returned,
                // so the caller gets whatever was listed before the error.
                GlobalOperation GlobalOp = new GlobalOperation();
                Util utility = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                utility.Write_Trace("Failed in GetLocalFolderContents.Reason: " + ex.Message);
                return FSitems;
            }
        }

        /// <summary>
        /// Runs on the thread StartCLUThread starts. Depending on account flags and the UseCLU
        /// profile value it posts an HTTP browse or snapshot request, runs an EVS snapshot command,
        /// or calls threadExecute.ThreadInterface. In every case listing lines arrive through
        /// AuthListOutputReceived; the returned list is always empty. The finally block invokes
        /// callBack with a CallBackResult that carries success, which reaches EVSResponseReceived.
        /// </summary>
        public List<BaseItem> GetAuthList(string itempath, GlobalOperation GlobalOp, AsyncCallback callBack,BaseItem parent)
        {
            if (!UserDetails.GetUserDetailsObj().bDeviceList)
            {
                UserDetails.GetUserDetailsObj().bDeviceList = true;
            }
            // Starts as success. Each failing branch below clears IsSuccess, and
            // EVSResponseReceived turns that into bFailAuthlist.
            CallBackResult callBackResult = new CallBackResult(GlobalOp, itempath);
            callBackResult.IsSuccess = true;

            // For IDRIVEAPPLICATION values 1 and 4 backslashes become forward slashes before the
            // path is wrapped below. Example: Docs\Work becomes Docs/Work.
            if (UserDetails.IDRIVEAPPLICATION == 1 || UserDetails.IDRIVEAPPLICATION == 4)
            {
                itempath = itempath.Replace('\\', '/');
            }
            string sErrorfile = "";

            Util utility = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);

            List<BaseItem> itemlist = new List<BaseItem>();

            IDComponent.Utility.GlobalType.SearchMethods searchMethods = new IDComponent.Utility.GlobalType.SearchMethods();

            IDComponent.Utility.GlobalType.RenameDetail renameDetail = new IDComponent.Utility.GlobalType.RenameDetail();
            m_lstWebDavResource = new List<WebDavResource>();

            string strResult = string.Empty;

            // UseCLU from the user INI decides between the HTTP listing and the command runner.
            // Snapshot searches, and optimized trash searches below, force it to "1", which skips
            // the HTTP branch.
            utility.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UseCLU", ref strResult);
            
            if (m_mainUI.IsSnapshotSearch == true)
            {
                strResult = "1";
            }

            #region RSYNC Parsing
            // Except for IDRIVEAPPLICATION values 2 and 3 and local backups, the path gets a
            // leading and a trailing slash. Example: Docs/Work becomes /Docs/Work/, and the empty
            // path of an account root becomes //.
            if (UserDetails.IDRIVEAPPLICATION != 2 
                && UserDetails.IDRIVEAPPLICATION != 3 
                && !GlobalOp.bIsLocalBackup )
            {
                itempath = "/" + itempath + "/";
            }
            #endregion
            try
            {
                // Both flags are cleared before any work, so GetChildren keeps waiting until the
                // callback runs; sDestPath carries the wrapped path to the runner.
                OPER_EXPAND_COMPLETE = false;
                bDataReceiveCompleted = false;
                GlobalOp.sDestPath = itempath;
                string strEncryptionFlag = string.Empty;
                // Rsync users on the remote tree get the SSLRST helper name from resources;
                // everyone else gets an empty helper name.
                if (UserDetails.GetUserDetailsObj().bIsRsyncUser && this.m_TreeType == "Remote")
                {
                    GlobalOp.sSSLExeName = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("SSLRST");
                }
                else
                {
                    GlobalOp.sSSLExeName = "";
                }

                #region Rsync encrypted parsing
                // For IDRIVEAPPLICATION 4 rsync users outside the Remote tree with ENCON set to
                // "1", the destination moves under /Encrypted_Data. The account or trash root maps
                // to /Encrypted_Data/, anything else to /Encrypted_Data plus the wrapped path.
                // Example: /Docs/ becomes /Encrypted_Data/Docs/.
                if (UserDetails.IDRIVEAPPLICATION == 4 && this.m_TreeType != "Remote" && UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    utility.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + GlobalOp.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ENCON", ref strEncryptionFlag);
                    if (strEncryptionFlag == "1")
                    {
                        if (parent.Name == "My Account" || parent.Name == "My Trash")
                        {
                            GlobalOp.sDestPath = "/Encrypted_Data/";
                        }
                        else
                        {
                            GlobalOp.sDestPath = "/Encrypted_Data" + itempath;
                        }
                    }
                }
                #endregion

                // Trash searches on an optimized database for IDRIVEAPPLICATION 4 also force the
                // non-HTTP branch.
                if (UserDetails.IDRIVEAPPLICATION == 4 && m_mainUI.IsTrashSearch && utility.IsOptimizedDB(GlobalOp.sUsername))
                {
                    strResult = "1";
                }

                if (!(strResult == "1"))
                {
                    #region http Parsing
                    // HTTP browsing runs when UseCLU is not "1" and either the account is
                    // non-rsync, not IDRIVEAPPLICATION 2 or 3 and not a local backup, or a trash
                    // or snapshot search is active.
                    if ((!UserDetails.GetUserDetailsObj().bIsRsyncUser
                        && UserDetails.IDRIVEAPPLICATION != 2
                        && UserDetails.IDRIVEAPPLICATION != 3
                        && !GlobalOp.bIsLocalBackup)
                        || (m_mainUI.IsTrashSearch || m_mainUI.IsSnapshotSearch))
                    {
                        {
                            string strServerName = string.Empty;
                            string ptype = string.Empty;
                            string strPort = string.Empty;
                            IDComponent.Connect.HttpConnect connect = new IDComponent.Connect.HttpConnect(GlobalOp.sAppPath, GlobalOp.sEXEPath);
                            // Refresh is disabled during the request; the line after the request
                            // and the finally block both re-enable it.
                            m_mainUI.EnableDisableRefreshButton(false);
                            // The HTTP client raises the same per-line event as the command
                            // runner, so the same handler builds the items. It is unsubscribed
                            // once the request call returns.
                            connect.AuthListOutputReceived += new IDComponent.Connect.HttpConnect.AuthListOutputHandler(threadExecute_AuthListOutputReceived);
                            utility.ReadServerProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINSERVERINI,
                                ELMERAIDRIVE, "QUOTASERVER", GlobalOp.sUsername.Trim(), GlobalOp.sPassword.Trim(),
                                ref strServerName);

                            IDComponent.Utility.Util.UpdateModuleString(string.Empty);
                            utility.ReadServerProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINSERVERINI,
                               ELMERAIDRIVE, "DATACENTER", GlobalOp.sUsername.Trim(), GlobalOp.sPassword.Trim(),
                               ref ptype);
                            // For a PRIVATECLOUD data center the quota server is read again when
                            // DATACENTERTYPE is LOCALPRIVATECLOUD, and WEBPORT is appended when
                            // set. Example: host h and port 8443 give h:8443.
                            if (!string.IsNullOrEmpty(ptype) && ptype.ToUpper() == "PRIVATECLOUD")
                            {
                                string strDCType = string.Empty;
                                utility.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\" + GlobalOp.sUsername.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "DATACENTERTYPE", ref   strDCType);
                                if (!string.IsNullOrEmpty(strDCType) && strDCType.ToUpper() == "LOCALPRIVATECLOUD")
                                {
                                    // Private cloud, query quotaserver.
                                    utility.ReadServerProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINSERVERINI,
                                                                        ELMERAIDRIVE, "QUOTASERVER", GlobalOp.sUsername.Trim(), GlobalOp.sPassword.Trim(),
                                                                        ref strServerName);
                                }
                                utility.ReadServerProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINSERVERINI,
                                    ELMERAIDRIVE, "WEBPORT", GlobalOp.sUsername.Trim(), GlobalOp.sPassword.Trim(),
                                    ref strPort);
                                if (!string.IsNullOrEmpty(strPort))
                                {
                                    strServerName = strServerName + ":" + strPort;
                                }
                            }

                            // Waits while another HTTP request is in progress, writing "3" to the
                            // terminate file and pumping messages every 100 ms; the loop is
                            // skipped when no request is active.
                            while (IDComponent.Connect.HttpConnect.InProgress)
                            {
                                utility.WriteintoUTF8file(GlobalOp.sAppPath, GlobalOp.sTerminateFile, "3", true);
                                Thread.Sleep(100);
                                Application.DoEvents();
                            }
                            string pszCmd = "/evs/browseFolder?";
                            // Form-encoded credentials and path, with the private key added only
                            // when set. Example: user "a b", password p and path /x/ give
                            // uid=a+b&pwd=p&p=%2fx%2f.
                            string strPostData = strPostData = "uid=" + System.Web.HttpUtility.UrlEncode(GlobalOp.sUsername.Trim()) +
                                "&pwd=" + System.Web.HttpUtility.UrlEncode(GlobalOp.sPassword.Trim());
                            if (!string.IsNullOrEmpty(GlobalOp.sPvtKey))
                                strPostData = strPostData + "&pvtkey=" + System.Web.HttpUtility.UrlEncode(GlobalOp.sPvtKey);
                            strPostData = strPostData + "&p=" + System.Web.HttpUtility.UrlEncode(itempath);

                            if (IDComponent.Utility.UtilDedup.Instance.IsDedupServer)
                            {
                                // The device id is cut by four characters at each end before
                                // sending. Example: a 16-character id sends its middle 8
                                // characters. An id shorter than 8 characters makes Substring
                                // throw, and the outer catch turns that into a failed result.
                                strPostData = strPostData + "&device_id=" + GlobalOp.deviceID.Substring(0, GlobalOp.deviceID.Length - 4).Substring(4);
                                if (m_mainUI.IsTrashSearch)
                                {
                                    strPostData += "&trash=yes";
                                }
                                else if (m_mainUI.IsSnapshotSearch)
                                {
                                    // Snapshot searches switch to the snapshot endpoint and send
                                    // the date range as DatetimeToLong values, each followed by
                                    // the same fixed suffix.
                                    pszCmd = "/evs/snapshot?";
                                    strPostData = strPostData + "&start_date=" + Util.DatetimeToLong(m_mainUI.SnapShotStartDate) + "000123" + "&end_date=" + Util.DatetimeToLong(m_mainUI.SnapShotEndDate) + "000123";
                                }
                            }
                            else if (m_mainUI.IsTrashSearch)
                                strPostData += "&trash=yes";
                            bool bUseproxy = false;
                            
                            bUseproxy = GlobalOp.GetProxyStatus();

                            // Every endpoint gets the /sc prefix, giving /sc/evs/browseFolder? or
                            // /sc/evs/snapshot?.
                            pszCmd = "/sc" + pszCmd;
                            if (!connect.ExecuteRESTAPI(strServerName.Trim(), pszCmd, strPostData, bUseproxy, Util.StripSpecialChars(Util.GetCurrentProfilename())))
                            {
                                callBackResult.IsSuccess = false;
                            }
                            connect.AuthListOutputReceived -= threadExecute_AuthListOutputReceived;
                            m_mainUI.EnableDisableRefreshButton(true);
                            // Jumps to the common exit, so the HTTP branch and the runner never
                            // both run for one fetch.
                            goto exitLable;
                        }
                        #endregion
                    }
                }

                // On dedup or optimized accounts, trash, snapshot and UseCLU listings are handled
                // here and then exit. A snapshot search hands the parent path and date range to
                // EVSSnapshot instead of calling the runner.
                if (UtilDedup.Instance.IsDedupServer || UserDetails.IsOptimizedDB)
                {
                    if (m_mainUI.IsTrashSearch || m_mainUI.IsSnapshotSearch || strResult == "1")
                    {
                        if (GlobalOp.OpType == "authlist")
                        {

                            if (m_mainUI.IsSnapshotSearch)
                            {
                                EVSSnapshot evsCommand = new EVSSnapshot();
                                evsCommand.ExecuteSnapshotCommand(threadExecute, parent.ItemPath, new GlobalType.SnapshotDetail { startDate = m_mainUI.SnapShotStartDate, endDate = m_mainUI.SnapShotEndDate });
                                goto exitLable;
                            }
                            else if (m_mainUI.IsTrashSearch)
                            {
                                searchMethods.Trash = true;
                            }

                            string snapshotName = string.Empty;
                            // The account and trash roots send an empty module string; any other
                            // parent sends its item path.
                            if (!string.IsNullOrEmpty(parent.ItemPath) && parent.ItemPath != "My Account" && parent.ItemPath != "My Trash")
                            {
                                snapshotName = parent.ItemPath;
                            }
                            else
                            {
                                snapshotName = string.Empty;
                            }

                            IDComponent.Utility.Util.UpdateModuleString(snapshotName);
                            if (!(threadExecute.ThreadInterface(GlobalOp, searchMethods, renameDetail, ref sErrorfile, false, null)))
                            {
                                if (sErrorfile != "")
                                {
                                    Write_Trace(sErrorfile);
                                }
                                callBackResult.IsSuccess = false;
                            }

                            goto exitLable;
                        }
                        // Cases here with any other OpType skip the runner entirely but still
                        // report success.
                        goto exitLable;
                    }
                }
                // Local backups lock the drive selector during the runner call; the finally block
                // unlocks it.
                if (GlobalOp.bIsLocalBackup == true)
                {
                    m_mainUI.EnableDisableDriveCmbbox(false);
                }

                if (!(threadExecute.ThreadInterface(GlobalOp, searchMethods, renameDetail, ref sErrorfile, false, null)))
                {
                    if (sErrorfile != "")
                    {
                        Write_Trace(sErrorfile);
                        // On an encryption verification failure a message is shown and the key
                        // screen is reopened. StatusKey "1", empty or null passes true as the
                        // first flag, "0" passes false, and any other value opens nothing.
                        if (sErrorfile.ToLowerInvariant() == "encryption verification failed")
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"));
                            string m_szStatusKey = string.Empty;
                            Main_UI mainform = (Main_UI)Application.OpenForms["Main_UI"];
                            Client.Forms.Login loginform = new Client.Forms.Login();
                            utility.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref m_szStatusKey);
                            if ((m_szStatusKey == "1") || (m_szStatusKey == "") || (m_szStatusKey == null))
                            {
                                mainform.ShowPrivateKeyScreen(loginform, GlobalOp.sUsername, GlobalOp.sPassword, true, true);
                            }
                            else if ((m_szStatusKey == "0"))
                            {
                                mainform.ShowPrivateKeyScreen(loginform, GlobalOp.sUsername, GlobalOp.sPassword, false, true);
                            }
                        }
                    }
                    callBackResult.IsSuccess = false;
                }
            // Common exit of every branch: for rsync users IsExeRunning is called with the SSLRST
            // helper name and true, and the expansion is then marked complete.
            exitLable:
                if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    string exename = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("SSLRST");
                    IDComponent.Utility.Util.IsExeRunning(exename, true);
                }
               OPER_EXPAND_COMPLETE = true;
            }
            catch
            {
                // Any exception from the branches above is traced with whatever error text was
                // captured and reported as failure.
                utility.Write_Trace("Failed to get the directery content. Reason: " + sErrorfile);
                callBackResult.IsSuccess = false;
            }
            finally
            {
                // callBack runs on this fetch thread, so EVSResponseReceived runs here too and
                // must marshal its own UI work.
                if (callBack != null)
                {
                    callBack.Invoke(callBackResult);
                }
                m_mainUI.EnableDisableRefreshButton(true);
                m_mainUI.EnableDisableDriveCmbbox(true);
            }

            return itemlist;
        }

        /// <summary>
        /// Turns one listing line into an item under parentNode, with strPath as the path prefix,
        /// and buffers it. Nothing reaches the tree until AddNodesToTreeView runs, either at the
        /// periodic flush or from EVSResponseReceived. Self-closing XML element lines carry F or D
        /// records; for rsync users while strPath is empty, other lines may name a snapshot folder.
        /// Exceptions are traced, so one bad line does not stop later ones.
        /// </summary>
        void threadExecute_AuthListOutputReceived(string authlist)
        {
            try
            {
                Util utility = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath); //log
                // The shared GlobalOp is updated from the current search mode on every line,
                // before the line is parsed.
                GlobalOp.OpType = "authlist";
                string strUseCLU = string.Empty;
                // UseCLU is re-read from the INI for each line; it decides whether dates are
                // converted below.
                utility.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UseCLU", ref strUseCLU);
                GlobalOp.IsSnapShotRestore = m_mainUI.IsSnapshotSearch;
                GlobalOp.isTrashRestore = m_mainUI.IsTrashSearch;

                AttributeDetails XmlAttrib = new AttributeDetails();
                string sSnapShotFolder = string.Empty;
                string sCompare = authlist;
                if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    if (string.IsNullOrEmpty(this.strPath))
                        sSnapShotFolder = objXmlparser.ParseSnapShotFolders(sCompare);
                }

                #region Add xml nodes to ListSet
                // Only a whole self-closing element is parsed; any other line falls to the
                // snapshot-folder branch.
                if (sCompare.StartsWith("<") && sCompare.EndsWith("/>"))
                {
                    if (bIsLocalBackupRestoreTree == true)
                    {
                        GlobalOp.bIsLocalBackup = true;
                    }
                    objXmlparser.XMLParser(GlobalOp, sCompare, ref XmlAttrib);
                    // Files are kept only for the "Remote" tree type; other tree types receive
                    // folders only.
                    if (XmlAttrib.frestype == "F" && m_TreeType == "Remote")
                    {
                        /* Hide Temporay download files, lock files and client log files*/
                        if (UserDetails.GetUserDetailsObj().bIsRsyncUser && (parentNode.Name == "My Account" || parentNode.Name == "My Trash"))
                            if (XmlAttrib.fName.ToLowerInvariant() == "filelist_final.ldb" || XmlAttrib.fName.ToLowerInvariant() == "filelist.ldb")
                            {
                                // The skip jumps to rsyncExit, so a hidden line still counts
                                // toward the flush interval.
                                goto rsyncExit;
                            }

                        FileItem infoitem = new FileItem((strPath + XmlAttrib.fName), parentNode, this);

                        // Dates are converted only when UseCLU is not "1" and the account is
                        // neither a local backup nor rsync. The server time is read as Pacific
                        // Standard Time and shown in the local zone as yyyy/MM/dd HH:mm:ss. When
                        // parsing or a zone lookup fails, the raw text is kept.
                        if (strUseCLU != "1" && !GlobalOp.bIsLocalBackup && !UserDetails.GetUserDetailsObj().bIsRsyncUser)
                        {
                            try
                            {
                                TimeZoneInfo TimeZoneAsiaKolkata = TimeZoneInfo.FindSystemTimeZoneById("Pacific Standard Time");
                                // Clearing the cached zone data makes TimeZoneInfo.Local reflect
                                // the current system setting before the local zone is looked up.
                                TimeZoneInfo.ClearCachedData();
                                TimeZoneInfo AsiaKolkata = TimeZoneInfo.FindSystemTimeZoneById(TimeZoneInfo.Local.Id);
                                DateTime dtAsiaKolkata = TimeZoneInfo.ConvertTime(DateTime.Parse(XmlAttrib.fMod_Time), TimeZoneAsiaKolkata, AsiaKolkata);
                                infoitem.Date = dtAsiaKolkata.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                                infoitem.Date = XmlAttrib.fMod_Time;
                            }
                        }
                        else
                        {
                            infoitem.Date = XmlAttrib.fMod_Time;
                        }

                        infoitem.Size = m_mainUI.FormatSize(XmlAttrib.fSize);
                        infoitem.Version = XmlAttrib.fVersion;
                        infoitem.nPortable = UserDetails.IDRIVEAPPLICATION;
                        infoitem.ItemPath = strPath + XmlAttrib.fName;
                        lstFileitems.Add(infoitem);
                    }
                    else if (XmlAttrib.frestype == "D" &&
                             XmlAttrib.fName != @"IBThumbImages" &&
                             XmlAttrib.fName != @"backup_restore_logs_do_not_delete")
                    {
                        // Two fixed folder names are never shown. A folder's name is replaced by a
                        // device name when that device's RefFolder equals /name/, ignoring case.
                        // Example: folder ABC and a device with RefFolder /abc/ show that device's
                        // Name. With no match, First throws and the folder name is kept.
                        var itemName = string.Empty;

                        if (devices != null && devices.Count > 0)
                        {
                            try
                            {
                                itemName = (from dev in devices.Cast<Device>()
                                            where string.Compare(dev.RefFolder, @"/" + XmlAttrib.fName + @"/", true) == 0
                                            select dev.Name).ToList().First();
                            }
                            catch
                            {
                                itemName = XmlAttrib.fName;
                            }
                        }

                        if (string.IsNullOrEmpty(itemName))
                        {
                            itemName = XmlAttrib.fName;
                        }

                        if (XmlAttrib.frestype == "D")
                        {
                            FolderItem DirItem = new FolderItem((strPath + XmlAttrib.fName), parentNode, this);
                            if (strUseCLU != "1" && !GlobalOp.bIsLocalBackup && !UserDetails.GetUserDetailsObj().bIsRsyncUser)
                            {
                                try
                                {
                                    TimeZoneInfo.ClearCachedData();
                                    TimeZoneInfo TimeZoneAsiaKolkata = TimeZoneInfo.FindSystemTimeZoneById("Pacific Standard Time");
                                    TimeZoneInfo AsiaKolkata = TimeZoneInfo.FindSystemTimeZoneById(TimeZoneInfo.Local.Id);
                                    DateTime dtAsiaKolkata = TimeZoneInfo.ConvertTime(DateTime.Parse(XmlAttrib.fMod_Time), TimeZoneAsiaKolkata, AsiaKolkata);
                                    DirItem.Date = dtAsiaKolkata.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                                }
                                catch
                                {
                                    DirItem.Date = XmlAttrib.fMod_Time;
                                }
                            }
                            else
                            {
                                DirItem.Date = XmlAttrib.fMod_Time;
                            }
                            DirItem.Size = "";
                            DirItem.ItemPath = strPath + XmlAttrib.fName;
                            if (!string.IsNullOrEmpty(itemName))
                            {
                                DirItem.DisplayName = itemName;
                            }
                            else
                            {
                                DirItem.DisplayName = XmlAttrib.fName;
                            }
                            DirItem.nPortable = UserDetails.IDRIVEAPPLICATION;

                            // For rsync users Encrypted_Data and folders ending in -PC are kept
                            // apart from the others; AddNodesToTreeView sends them in the first
                            // batch.
                            if (XmlAttrib.fName == "Encrypted_Data" && UserDetails.GetUserDetailsObj().bIsRsyncUser)
                            {
                                lstSnapShotFolder.Insert(snapShotCount, DirItem);
                            }
                            else if (XmlAttrib.fName.EndsWith("-PC") && UserDetails.GetUserDetailsObj().bIsRsyncUser)
                            {
                                lstPCFolder.Add(DirItem);
                            }
                            else
                            {
                                // A folder whose Name is already buffered is not added again; each
                                // check scans the buffered folders, and DirectoryIndex counts the
                                // line either way.
                                if (DirItem != null && lstFolderitems.Where(x => x.Name == DirItem.Name).ToList().Count == 0)
                                {
                                    lstFolderitems.Add(DirItem);
                                }
                                DirectoryIndex++;
                            }
                            DirItem = null;
                        }
                    }
                }
                else
                {
                    // A non-element line becomes a snapshot folder when the rsync parse produced a
                    // name; its date is the time the line was received.
                    if (sSnapShotFolder.Trim() != "")
                    {
                        FolderItem DirItem1 = new FolderItem((strPath + sSnapShotFolder), parentNode, this);
                        DirItem1.Date = DateTime.Now.ToString();
                        DirItem1.Size = "";
                        DirItem1.ItemPath = strPath + sSnapShotFolder;
                        DirItem1.nPortable = UserDetails.IDRIVEAPPLICATION;
                        lstSnapShotFolder.Insert(snapShotCount, DirItem1);
                        snapShotCount++;
                        DirItem1 = null;
                    }
                }
            rsyncExit:
                if (itemCount > 5000 && (itemCount % 5000 == 0))
                {
                    AddNodesToTreeView();
                }
                itemCount++;
                #endregion
            }
            catch (Exception ex)
            {
                Write_Trace("Error in threadExecute_AuthListOutputReceived : " + ex.ToString());
            }
        }

        /// <summary>
        /// Sends the buffered items to the tree under parentNode in up to three NodesInserted
        /// batches: snapshot folders followed by name-sorted PC folders, then sorted ordinary
        /// folders, then sorted files. Every buffer and the snapshot index are cleared afterwards.
        /// Each flush forms its own batches, so items from a later flush follow earlier ones
        /// instead of merging in sort order.
        /// </summary>
        void AddNodesToTreeView()
        {
            try
            {
                if (lstPCFolder.Count > 0)
                {
                    // Sorting uses string.CompareTo on Name, which compares by the current
                    // culture.
                    lstPCFolder.Sort((c1, c2) => c1.Name.CompareTo(c2.Name));
                    lstSnapShotFolder.AddRange(lstPCFolder);
                }

                // Without a NodesInserted subscriber the buffers are still cleared, so those items
                // are dropped.
                if (lstSnapShotFolder.Count > 0 && NodesInserted != null)
                {
                    this.NodesInserted(this, new TreeModelEventArgs(GetPath(parentNode), lstSnapShotFolder.Cast<object>().ToArray()));
                }

                if (lstFolderitems.Count > 0)
                {
                    lstFolderitems.Sort((c1, c2) => c1.Name.CompareTo(c2.Name));
                    if (NodesInserted != null)
                    {
                        this.NodesInserted(this, new TreeModelEventArgs(GetPath(parentNode), lstFolderitems.Cast<object>().ToArray()));
                    }
                }
                if (lstFileitems.Count > 0)
                {
                    lstFileitems.Sort((c1, c2) => c1.Name.CompareTo(c2.Name));

                    if (NodesInserted != null)
                    {
                        this.NodesInserted(this, new TreeModelEventArgs(GetPath(parentNode), lstFileitems.Cast<object>().ToArray()));
                    }
                }
                lstPCFolder.Clear();
                lstSnapShotFolder.Clear();
                lstFolderitems.Clear();
                lstFileitems.Clear();
                snapShotCount = 0;
            }
            catch (Exception ex)
            {
                Write_Trace("Error in AddNodesToTreeView : " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns the child items of the given path, for the local tree or for the online account.
        /// </summary>
        public System.Collections.IEnumerable GetChildren(TreePath treePath)
        {
            // Refreshed on every call so the methods that run later in this fetch see the current
            // form.
            m_mainUI = (Main_UI)Application.OpenForms["Main_UI"];
            List<BaseItem> items = null;
            bool bLoadRestoreSet = false;
            // Any tree type that contains "remote" in any case takes the remote branch; every
            // other value is listed from the local disk.
            if (!m_TreeType.ToLowerInvariant().Contains("remote"))
            {
                try
                {
                    GlobalOperation localGlobalOp = new GlobalOperation();
                    Util localUtility = new Util(localGlobalOp.sAppPath, localGlobalOp.sEXEPath);
                    if (treePath.IsEmpty())
                    {
                        // "ROOT" is read from the cache when present; otherwise a single "My
                        // Local" root is built on each call.
                        if (_cache.ContainsKey("ROOT"))
                        {
                            items = _cache["ROOT"];
                        }
                        else
                        {
                            items = new List<BaseItem>();
                            RootItem rootItem = new RootItem("My Local", this);
                            items.Add(rootItem);
                        }
                    }
                    else
                    {
                        BaseItem parent = treePath.LastNode as BaseItem;
                        if (parent != null)
                        {
                            // A cached path returns its stored list without touching the disk.
                            if (_cache.ContainsKey(parent.ItemPath))
                            {
                                items = _cache[parent.ItemPath];
                            }
                            else
                            {
                                items = new List<BaseItem>();
                                try
                                {
                                    // Under "My Local" come the EnumMyFilesSet folders, then one
                                    // item per logical drive letter, then network drive letters
                                    // that do not already equal an item's ItemPath.
                                    if (parent.ItemPath == "My Local")
                                    {
                                        EnumMyFilesSet = EnumMyFilesSet.Distinct().ToList();
                                        foreach (string folderName in EnumMyFilesSet)
                                        {
                                            if (folderName != "")
                                            {
                                                FolderItem folderItem = new FolderItem(folderName, parent, this);
                                                items.Add(folderItem);
                                            }
                                        }
                                        foreach (string drive in Environment.GetLogicalDrives().Distinct())
                                        {
                                            if (drive.Trim().Length > 0)
                                            {
                                                // Only the first character of each drive string is
                                                // kept. Example: C:\ gives C, which
                                                // GetLocalFolderContents later turns back into C:\.
                                                string driveLetter = drive.Trim().Substring(0, 1);
                                                items.Add(new FolderItem(driveLetter, parent, this));
                                            }
                                        }
                                        List<string> networkDrives = new List<string>();
                                        networkDrives = Util.GetNetworkDrivesInfo();
                                        // Network drive strings are cut to their first character
                                        // as well, so they can be compared with the ItemPath of
                                        // the items already listed.
                                        networkDrives = networkDrives.Select(netDrive => netDrive.Substring(0, 1)).ToList();
                                        foreach (BaseItem existingItem in items)
                                        {
                                            if (networkDrives.Contains(existingItem.ItemPath))
                                            {
                                                networkDrives.Remove(existingItem.ItemPath);
                                            }
                                        }
                                        for (int index = 0; index < networkDrives.Count; index++)
                                        {
                                            items.Add(new FolderItem(networkDrives[index], parent, this));
                                        }
                                    }
                                    else
                                    {
                                        // Every other folder is listed from disk with the *.*
                                        // pattern.
                                        items = GetLocalFolderContents(parent, "*.*", false);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Write_Trace("Error in GetChildern : " + ex.Message);
                                }
                                // The result, even an empty one after an error, is cached under
                                // the parent path, so a failed listing is not retried on the next
                                // expansion.
                                _cache.Add(parent.ItemPath, items);
                                // New items are queued for the worker, which is started only while
                                // idle, because RunWorkerAsync throws on a busy worker.
                                _itemsToRead.AddRange(items);
                                if (!_worker.IsBusy)
                                {
                                    _worker.RunWorkerAsync();
                                }
                            }
                        }
                    }
                    return items;
                }
                catch (Exception Ex)
                {
                    Write_Trace("Error in GetChildern : " + Ex.Message);
                    return items;
                }
            }
            else
            {
                // Remote expansions on this model run one at a time: the lock is held through the
                // whole wait, so a second expansion blocks until the first returns.
                lock (this)
                {
                    OPER_EXPAND_COMPLETE = false;
                    // The root is listed without the server, so nothing ends a listing for it:
                    // the tree is locked only for a folder's listing.
                    if (m_mainUI != null && m_TreeType == "Remote" && !treePath.IsEmpty())
                    {
                        // UI changes go through Invoke when the call is off the form's thread;
                        // both paths do the same work.
                        if (m_mainUI.TreeView_Remote.InvokeRequired)
                        {
                            m_mainUI.TreeView_Remote.Invoke(new MethodInvoker(() =>
                            {
                                Main_UI.m_OperComplete.IsAuthlistComplete = false;
                                m_mainUI.TreeView_Remote.Enabled = false;
                                m_mainUI.TreeView_Remote.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                                m_mainUI.ShowProcessing(true, strResourceValue);
                            }));
                        }
                        else
                        {
                            Main_UI.m_OperComplete.IsAuthlistComplete = false;
                            m_mainUI.TreeView_Remote.Enabled = false;
                            m_mainUI.TreeView_Remote.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                            m_mainUI.ShowProcessing(true, strResourceValue);
                        }
                    }
                    GlobalOperation remoteGlobalOp = new GlobalOperation();
                    Util utility = new Util(remoteGlobalOp.sLogPath, remoteGlobalOp.sEXEPath);
                    Parser xmlParser = new Parser();
                    // OpType is set to authlist whenever the last node is a BaseItem; the dedup
                    // branch of GetAuthList checks it.
                    if (treePath.LastNode is BaseItem)
                    {
                        remoteGlobalOp.OpType = "authlist";
                    }
                    // The failure flag is cleared for each call; EVSResponseReceived sets it again
                    // from the callback result.
                    bFailAuthlist = false;
                    string[] lines = null;
                    string line = "";
                    AttributeDetails xmlAttrib = new AttributeDetails();
                    int folderCount = 0;
                    string sOutFilename = string.Empty;
                    // The remote tree uses one set of output, argument, error and terminate file
                    // names, other tree types another; for the remote tree the terminate file is
                    // reset to "0" before a new fetch.
                    if (m_TreeType == "Remote")
                    {
                        sOutFilename = CreateOutPutAndErrorFiles(remoteGlobalOp, utility, sOutFilename, true);
                        remoteGlobalOp.nPortable = UserDetails.IDRIVEAPPLICATION;
                        m_mainUI.WriteTerminateFile(remoteGlobalOp.sTerminateFile, "0");
                        // Local-backup state is copied both into this call's GlobalOperation and
                        // into a field that the output handler reads.
                        if (m_mainUI.IsLocalTreeview)
                        {
                            remoteGlobalOp.bIsLocalBackup = true;
                            bIsLocalBackupRestoreTree = true;
                        }
                        else
                        {
                            remoteGlobalOp.bIsLocalBackup = false;
                            bIsLocalBackupRestoreTree = false;
                        }
                    }
                    else
                    {
                        sOutFilename = CreateOutPutAndErrorFiles(remoteGlobalOp, utility, sOutFilename, false);
                        remoteGlobalOp.nPortable = UserDetails.IDRIVEAPPLICATION;
                    }
                    remoteGlobalOp.nTotRetryCount = 4;

                    if (treePath.IsEmpty())
                    {
                        if (_cache.ContainsKey("ROOT"))
                        {
                            items = _cache["ROOT"];
                        }
                        else
                        {
                            items = new List<BaseItem>();
                            // Root choice: "My Device" for IDRIVEAPPLICATION 2 or 3 or a local
                            // tree view, except on the RemoteBrowser tree; on dedup or optimized
                            // accounts "My Account", or "My Trash" during a trash search;
                            // otherwise "My Account".
                            if (m_TreeType != "RemoteBrowser" &&
                                (UserDetails.IDRIVEAPPLICATION == 2 || UserDetails.IDRIVEAPPLICATION == 3 || m_mainUI.IsLocalTreeview))
                            {
                                RootItem deviceItem = new RootItem("My Device", this);
                                deviceItem.nPortable = UserDetails.IDRIVEAPPLICATION;
                                items.Add(deviceItem);
                            }
                            else if ((UtilDedup.Instance.IsDedupServer || UserDetails.IsOptimizedDB) && !m_mainUI.IsTrashSearch)
                            {
                                items.Add(new RootItem("My Account", this));
                            }
                            else if (UtilDedup.Instance.IsDedupServer || UserDetails.IsOptimizedDB)
                            {
                                RootItem trashItem = new RootItem("My Trash", this);
                                trashItem.DisplayName = "My Trash";
                                items.Add(trashItem);
                            }
                            else
                            {
                                items.Add(new RootItem("My Account", this));
                            }
                        }
                    }
                    else
                    {
                        BaseItem parent = treePath.LastNode as BaseItem;
                        // On dedup servers the device id comes from the tree control, the disk id
                        // for local backups. With an empty id the expansion ends at once, the UI
                        // is restored and items, still null here, is returned.
                        if (UtilDedup.Instance.IsDedupServer && m_mainUI != null && m_mainUI.TreeView_Remote != null && m_mainUI.TreeView_Remote.m_treeViewAdv != null)
                        {
                            if (m_mainUI.TreeView_Remote.m_treeViewAdv.DeviceID != null)
                            {
                                if (remoteGlobalOp.bIsLocalBackup)
                                {
                                    remoteGlobalOp.deviceID = m_mainUI.TreeView_Remote.m_treeViewAdv.DiskID;
                                }
                                else
                                {
                                    remoteGlobalOp.deviceID = m_mainUI.TreeView_Remote.m_treeViewAdv.DeviceID;
                                }
                            }
                            if (remoteGlobalOp.deviceID == string.Empty)
                            {
                                OPER_EXPAND_COMPLETE = true;
                                if (m_TreeType == "Remote")
                                {
                                    Main_UI.m_OperComplete.IsAuthlistComplete = true;
                                    m_mainUI.TreeView_Remote.Cursor = System.Windows.Forms.Cursors.Arrow;
                                    m_mainUI.TreeView_Remote.Enabled = true;
                                }
                                m_mainUI.ShowProcessing(false, strResourceValue);
                                return items;
                            }
                        }
                        if (parent != null)
                        {
                            items = new List<BaseItem>();
                            string sFileContent = string.Empty;
                            string sNodePath = string.Empty;
                            string sLogFile = string.Empty;
                            long nSeekPosition = 0;
                            bool bEndOfFile = true;
                            string sItemPath = string.Empty;
                            // Per-folder file name: the item path with backslashes turned into
                            // underscores, plus the tree type. Example: Docs\Work on the Remote
                            // tree gives Docs_Work_Remote.txt in the local temp folder.
                            string sNodeFile = remoteGlobalOp.sAppPath + "\\" + remoteGlobalOp.sLocalTemp + "\\" + parent.ItemPath.Replace("\\", "_") + "_" + m_TreeType + ".txt";
                            string sOutputFile = remoteGlobalOp.sAppPath + "\\" + remoteGlobalOp.sLocalTemp + "\\" + remoteGlobalOp.sOutputLog;
                            string sSnapShotFolder = "";
                            try
                            {
                                // EVSResponseReceived is the completion callback that GetAuthList
                                // invokes from its finally block.
                                AsyncCallback callBack = new AsyncCallback(EVSResponseReceived);
                                // Expanding the account or trash root reloads the restore set once
                                // the UI is restored.
                                if (parent.ToString() == "My Account" || parent.ToString() == "My Trash")
                                {
                                    bLoadRestoreSet = true;
                                }
                                else
                                {
                                    bLoadRestoreSet = false;
                                }
                                sItemPath = parent.ItemPath;
                                ReplaceSpecialChars(ref sItemPath);
                                bool bIsExpander = false;
                                // A More... node continues a listing that was too long for one
                                // read. It names the file to read and the offset already reached,
                                // and its own parent takes its place for the rest of the call.
                                if (parent.GetType() == typeof(ExpanderItem))
                                {
                                    bIsExpander = true;
                                    ExpanderItem expanderItem = parent as ExpanderItem;
                                    sLogFile = expanderItem.LogFile;
                                    parent = parent.Parent;
                                    nSeekPosition = expanderItem.FileSeekPosition;
                                    if (!sItemPath.Equals("More...") && !sItemPath.Equals(parent.ItemPath))
                                    {
                                        sNodeFile = remoteGlobalOp.sAppPath + "\\" + remoteGlobalOp.sLocalTemp + "\\" + sItemPath.Replace("\\", "_") + "_" + m_TreeType + ".txt";
                                    }
                                    else
                                    {
                                        sNodeFile = remoteGlobalOp.sAppPath + "\\" + remoteGlobalOp.sLocalTemp + "\\" + parent.ItemPath.Replace("\\", "_") + "_" + m_TreeType + ".txt";
                                    }
                                    FileInfo nodeFileInfo = new FileInfo(sNodeFile);
                                    // A new fetch for the parent starts only when the earlier one
                                    // has finished and its per-folder file is gone; otherwise
                                    // reading continues in the existing output.
                                    if (bDataReceiveCompleted && !nodeFileInfo.Exists)
                                    {
                                        StartCLUThread(parent, utility, remoteGlobalOp, ref sNodePath, callBack);
                                    }
                                }
                                else
                                {
                                    StartCLUThread(parent, utility, remoteGlobalOp, ref sNodePath, callBack);
                                }
                                // Published for the output handler, which builds item paths from
                                // strPath and parents from parentNode.
                                strPath = sNodePath;
                                parentNode = parent;

                                if (!bIsExpander)
                                {
                                    // An ordinary expansion returns no items directly. It pumps
                                    // messages until the fetch ends or fails, and the children
                                    // arrive through NodesInserted from the handler and
                                    // EVSResponseReceived.
                                    while (!bDataReceiveCompleted && !bFailAuthlist)
                                    {
                                        Thread.Sleep(20);
                                        Application.DoEvents();
                                    }
                                }
                                else
                                {
                                    // A More... expansion waits until the output file holds
                                    // roughly one more chunk past the saved offset. Example:
                                    // offset 0 needs 1024000 bytes, and offset 500 needs 500 + 1 +
                                    // 1024000 = 1024501 bytes. The wait also ends when the fetch
                                    // completes or fails.
                                    long nMinLength = nSeekPosition > 0 ? nSeekPosition + 1 + 1024000 : 1024000;
                                    FileInfo outputFileInfo = new FileInfo(sOutputFile);
                                    while ((!outputFileInfo.Exists || outputFileInfo.Length < nMinLength) && !bDataReceiveCompleted && !bFailAuthlist)
                                    {
                                        Thread.Sleep(200);
                                        Application.DoEvents();
                                        outputFileInfo = new FileInfo(sOutputFile);
                                    }
                                    // After completion the per-folder file is read; while the
                                    // fetch is still running the live output file is read instead.
                                    if (bDataReceiveCompleted)
                                    {
                                        if (!sItemPath.Equals("More...") && !sItemPath.Equals(parent.ItemPath))
                                        {
                                            sLogFile = remoteGlobalOp.sAppPath + "\\" + remoteGlobalOp.sLocalTemp + "\\" + sItemPath.Replace("\\", "_") + "_" + m_TreeType + ".txt";
                                        }
                                        else
                                        {
                                            sLogFile = remoteGlobalOp.sAppPath + "\\" + remoteGlobalOp.sLocalTemp + "\\" + parent.ItemPath.Replace("\\", "_") + "_" + m_TreeType + ".txt";
                                        }
                                    }
                                    else
                                    {
                                        sLogFile = sOutputFile;
                                    }

                                    // Reads up to 1024000 bytes from the seek position, with "<"
                                    // and "/>" as start and end markers; it advances nSeekPosition
                                    // and reports whether the file end was reached. A failed read
                                    // or empty content leaves items empty.
                                    if (utility.ReadUTF8file(sLogFile, ref nSeekPosition, 1024000, "<", "/>", ref sFileContent, ref bEndOfFile) && !string.IsNullOrEmpty(sFileContent))
                                    {
                                        lines = sFileContent.Trim().Split(new char[] { '\n', '\r' });
                                        int snapShotIndex = 0;
                                        List<BaseItem> pcFolders = new List<BaseItem>();
                                        List<BaseItem> snapShotFolders = new List<BaseItem>();
                                        List<BaseItem> folders = new List<BaseItem>();
                                        List<BaseItem> files = new List<BaseItem>();
                                        if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                                        {
                                            // Rsync listings are sorted as raw lines before
                                            // parsing, so the per-kind lists receive them in
                                            // string order.
                                            Array.Sort(lines);
                                        }
                                        for (int index = 0; index < lines.Length; index++)
                                        {
                                            if (lines[index] == "")
                                            {
                                                continue;
                                            }
                                            line = lines[index];
                                            // Snapshot names are parsed only at the account root,
                                            // where sNodePath is empty.
                                            if (UserDetails.GetUserDetailsObj().bIsRsyncUser && sNodePath == "")
                                            {
                                                sSnapShotFolder = xmlParser.ParseSnapShotFolders(line);
                                            }
                                            else
                                            {
                                                sSnapShotFolder = "";
                                            }

                                            if (line.StartsWith("<") && line.EndsWith("/>"))
                                            {
                                                xmlParser.XMLParser(remoteGlobalOp, line, ref xmlAttrib);
                                                if (xmlAttrib.frestype == "F" && m_TreeType == "Remote")
                                                {
                                                    FileItem fileItem = new FileItem(sNodePath + xmlAttrib.fName, parent, this);
                                                    fileItem.Date = xmlAttrib.fMod_Time;
                                                    fileItem.Size = m_mainUI.FormatSize(xmlAttrib.fSize);
                                                    fileItem.Version = xmlAttrib.fVersion;
                                                    fileItem.nPortable = UserDetails.IDRIVEAPPLICATION;
                                                    fileItem.ItemPath = sNodePath + xmlAttrib.fName;
                                                    /* Hide lock files of the account root */
                                                    bool bHideFile = UserDetails.GetUserDetailsObj().bIsRsyncUser
                                                        && (parent.Name == "My Account" || parent.Name == "My Trash")
                                                        && (xmlAttrib.fName.ToLowerInvariant() == "filelist_final.ldb" || xmlAttrib.fName.ToLowerInvariant() == "filelist.ldb");
                                                    if (!bHideFile)
                                                    {
                                                        files.Add(fileItem);
                                                    }
                                                    fileItem = null;
                                                }
                                                else if (xmlAttrib.frestype == "D" &&
                                                         xmlAttrib.fName != @"IBThumbImages" &&
                                                         xmlAttrib.fName != @"backup_restore_logs_do_not_delete")
                                                {
                                                    FolderItem folderItem = new FolderItem(sNodePath + xmlAttrib.fName, parent, this);
                                                    folderItem.Date = xmlAttrib.fMod_Time;
                                                    folderItem.Size = "";
                                                    folderItem.ItemPath = sNodePath + xmlAttrib.fName;
                                                    folderItem.nPortable = UserDetails.IDRIVEAPPLICATION;
                                                    if (xmlAttrib.fName == "Encrypted_Data" && UserDetails.GetUserDetailsObj().bIsRsyncUser)
                                                    {
                                                        // Encrypted_Data is inserted at the current snapshot
                                                        // index, so snapshot names parsed after it end up
                                                        // before it.
                                                        snapShotFolders.Insert(snapShotIndex, folderItem);
                                                    }
                                                    else if (xmlAttrib.fName.EndsWith("-PC") && UserDetails.GetUserDetailsObj().bIsRsyncUser)
                                                    {
                                                        pcFolders.Add(folderItem);
                                                    }
                                                    else
                                                    {
                                                        folders.Add(folderItem);
                                                        folderCount++;
                                                    }
                                                    folderItem = null;
                                                }
                                            }
                                            else if (sSnapShotFolder.Trim() != "")
                                            {
                                                FolderItem snapShotItem = new FolderItem(sNodePath + sSnapShotFolder, parent, this);
                                                snapShotItem.Date = DateTime.Now.ToString();
                                                snapShotItem.Size = "";
                                                snapShotItem.ItemPath = sNodePath + sSnapShotFolder;
                                                snapShotItem.nPortable = UserDetails.IDRIVEAPPLICATION;
                                                snapShotFolders.Insert(snapShotIndex, snapShotItem);
                                                snapShotIndex++;
                                                snapShotItem = null;
                                            }
                                        }
                                        // Result order: snapshot folders, PC folders by name,
                                        // other folders by name, files by name, then a More...
                                        // node when the read stopped before the file end.
                                        if (pcFolders.Count > 0)
                                        {
                                            pcFolders.Sort((c1, c2) => c1.Name.CompareTo(c2.Name));
                                            snapShotFolders.AddRange(pcFolders);
                                        }
                                        if (snapShotFolders.Count > 0)
                                        {
                                            items.InsertRange(0, snapShotFolders);
                                        }
                                        if (folders.Count > 0)
                                        {
                                            folders.Sort((c1, c2) => c1.Name.CompareTo(c2.Name));
                                            items.AddRange(folders);
                                        }
                                        if (files.Count > 0)
                                        {
                                            files.Sort((c1, c2) => c1.Name.CompareTo(c2.Name));
                                            items.AddRange(files);
                                        }
                                        // A fully read file is deleted. Otherwise a More... node
                                        // carries the file and the new offset, and its expansion
                                        // goes through the branch above.
                                        if (bEndOfFile)
                                        {
                                            Util.Delete(false, sLogFile);
                                        }
                                        else
                                        {
                                            items.Add(new ExpanderItem("More...", parent, this) { LogFile = sLogFile, FileSeekPosition = nSeekPosition });
                                        }
                                    }

                                    if (m_mainUI != null && m_TreeType == "Remote")
                                    {
                                        if (m_mainUI.TreeView_Remote.InvokeRequired)
                                        {
                                            m_mainUI.TreeView_Remote.Invoke(new MethodInvoker(() =>
                                            {
                                                Main_UI.m_OperComplete.IsAuthlistComplete = true;
                                                m_mainUI.TreeView_Remote.Cursor = System.Windows.Forms.Cursors.Arrow;
                                                // The tree is re-enabled only once the fetch has
                                                // ended, so a partial More... read leaves it
                                                // disabled until EVSResponseReceived.
                                                if (bDataReceiveCompleted)
                                                {
                                                    m_mainUI.TreeView_Remote.Enabled = true;
                                                }
                                                m_mainUI.ShowProcessing(false, strResourceValue);
                                                if (bLoadRestoreSet)
                                                {
                                                    m_mainUI.LoadRestoreSet();
                                                }
                                            }));
                                        }
                                        else
                                        {
                                            Main_UI.m_OperComplete.IsAuthlistComplete = true;
                                            m_mainUI.TreeView_Remote.Cursor = System.Windows.Forms.Cursors.Arrow;
                                            if (bDataReceiveCompleted)
                                            {
                                                m_mainUI.TreeView_Remote.Enabled = true;
                                            }
                                            m_mainUI.ShowProcessing(false, strResourceValue);
                                            if (bLoadRestoreSet)
                                            {
                                                m_mainUI.LoadRestoreSet();
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Write_Trace("Error in GetChildern " + ex.Message);
                            }
                            // As in the local branch, the worker is started only while idle.
                            if (!_worker.IsBusy)
                            {
                                _worker.RunWorkerAsync();
                            }
                        }
                    }
                }
                OPER_EXPAND_COMPLETE = true;
                return items;
            }
        }

        /// <summary>
        /// Assigns the output, error, argument and terminate file names used for the listing.
        /// </summary>
        private static string CreateOutPutAndErrorFiles(GlobalOperation GlobalOp, Util utility, string sOutFilename, bool isRemote)
        {
            if (isRemote)
            {
                utility.VerifyAndReassignFileName(GlobalOp.sAppPath, "Outfile_Authlist", ".txt", ref sOutFilename);
                GlobalOp.sOutputLog = sOutFilename;
                sOutFilename = "";
                utility.VerifyAndReassignFileName(GlobalOp.sAppPath, "Authlist_Args", ".txt", ref sOutFilename);
                GlobalOp.sArgsFile = sOutFilename;
                sOutFilename = "";
                utility.VerifyAndReassignFileName(GlobalOp.sAppPath, "ErrorFile_Authlist", ".txt", ref sOutFilename);
                GlobalOp.sErrorLog = sOutFilename;
                sOutFilename = "";
                utility.VerifyAndReassignFileName(GlobalOp.sAppPath, "authlist_term_" + Util.CurrentUser(GlobalOp.sAppPath), ".txt", ref sOutFilename);
                GlobalOp.sTerminateFile = sOutFilename;
            }
            else
            {
                sOutFilename = "";
                utility.VerifyAndReassignFileName(GlobalOp.sAppPath, "Outfile_Authlist_Browser", ".txt", ref sOutFilename);
                GlobalOp.sOutputLog = sOutFilename;
                sOutFilename = "";
                utility.VerifyAndReassignFileName(GlobalOp.sAppPath, "ErrorFile_Authlist_Browser", ".txt", ref sOutFilename);
                GlobalOp.sErrorLog = sOutFilename;
                sOutFilename = "";
                utility.VerifyAndReassignFileName(GlobalOp.sAppPath, "authlist_term_Browser_" + Util.CurrentUser(GlobalOp.sAppPath), ".txt", ref sOutFilename);
                GlobalOp.sTerminateFile = sOutFilename;
                sOutFilename = "";
                utility.VerifyAndReassignFileName(GlobalOp.sAppPath, "Authlist_Args_Browser", ".txt", ref sOutFilename);
                GlobalOp.sArgsFile = sOutFilename;
            }
            return sOutFilename;
        }

        private void ps_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {

        }
        /// <summary>
        /// Start Expand details thread
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="utility"></param>
        /// <param name="GlobalOp"></param>
        /// <param name="path"></param>
        private void StartCLUThread(BaseItem parent, Util utility, GlobalOperation GlobalOp, ref string path, AsyncCallback callBack)
        {

            OPER_EXPAND_COMPLETE = false;
            bDataReceiveCompleted = false;
            string sErrorfile = string.Empty;
            string outFileName = GlobalOp.sAppPath + "\\" + GlobalOp.sLocalTemp + "\\" + (parent.ItemPath).Replace("\\", "_") + "_" + m_TreeType + ".txt";
            string filename = GlobalOp.sAppPath + "\\" + GlobalOp.sLocalTemp + "\\" + GlobalOp.sOutputLog;
            string getpath = string.Empty;
            if (parent.ItemPath == "My Account" || parent.ItemPath == "My Trash")
            { if (parent.Parent == null) { getpath = ""; goto brctrlpath; } }
            if (parent.nPortable == 2 || parent.nPortable == 3 || GlobalOp.bIsLocalBackup == true)
            {
                GlobalOp.nPortable = parent.nPortable;
                GlobalOp.sPortablePath = m_mainUI.GetPortablePath() + GlobalOp.sUsername + "\\";
                GlobalOp.sSourcePath = m_mainUI.GetPortablePath() + GlobalOp.sUsername + "\\";
                if (parent.ItemPath == "My Device")
                {
                    getpath = "\\";
                }
                else
                {
                    getpath = parent.ItemPath + "\\";
                }

                // Example: Docs becomes \Docs\ as the request path, and TrimStart then gives Docs\
                // as the prefix.
                if (!getpath.StartsWith("\\"))
                {
                    getpath = "\\" + getpath;
                }
                if (getpath.StartsWith("\\"))
                    path = getpath.TrimStart('\\');
            }
            else
            {
                getpath = parent.ItemPath;
                if (getpath != "")
                {
                    path = getpath + "\\";
                }
            }

        brctrlpath: ;

            // The thread captures getpath, GlobalOp, callBack and parent. It is a foreground
            // thread, so the process stays alive until GetAuthList returns.
            Thread fetchThread = new Thread(new ThreadStart(() => GetAuthList(getpath, GlobalOp, callBack, parent)));
            fetchThread.Start();
        }
        /// <summary>
        /// Set by GetDeviceList; while it is non-null and non-empty, the handler maps folder names
        /// to device names.
        /// </summary>
        public List<Device> devices { get; set; }
        /// <summary>
        /// Downloads the user's device list XML from the quota server and maps each Device element
        /// to a Device with its Name, Type, Identifier and ReferencingFolder texts. A failed
        /// request or empty output leaves devices unchanged. Any exception, including a missing
        /// child element, is swallowed before the assignment, so devices keeps its old value.
        /// </summary>
        public void GetDeviceList(GlobalOperation GlobalOp)
        {
            string output = string.Empty;
            string sServer = string.Empty;
            IDComponent.Connect.HttpConnect connect = new IDComponent.Connect.HttpConnect(GlobalOp.sAppPath, GlobalOp.sEXEPath);
            Util utility = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
            try
            {
                utility.ReadServerProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINSERVERINI,ELMERAIDRIVE, "QUOTASERVER", GlobalOp.sUsername.Trim(), GlobalOp.sPassword.Trim(),ref sServer);
                if (connect.ExecutePost(sServer.Trim(), "/sc/evs/downloadFile?",
                    "uid=" + System.Web.HttpUtility.UrlEncode(GlobalOp.sUsername.Trim()) +
                    "&pwd=" + System.Web.HttpUtility.UrlEncode(GlobalOp.sPassword.Trim()) +
                    "&p=" + System.Web.HttpUtility.UrlEncode( @"/backup_restore_logs_do_not_delete/" + GlobalOp.sUsername.Trim() + @"_DeviceList.xml") +
                    "&logs=yes"
                    , false, "post", out output, "application/x-www-form-urlencoded") && !string.IsNullOrEmpty(output))
                {
                   
                    var doc = new System.Xml.XmlDocument();
                    // With no resolver the document does not load external DTDs or entities while
                    // parsing.
                    doc.XmlResolver = null;
                    doc.LoadXml(output);
                    devices = doc.GetElementsByTagName("Device").Cast<System.Xml.XmlNode>().Select(node => new Device()
                        {
                            Name = node["Name"].InnerText,
                            Type = node["Type"].InnerText,
                            ID = node["Identifier"].InnerText,
                            RefFolder = node["ReferencingFolder"].InnerText
                        }).ToList<Device>();
                }
            }
            catch { }
        }

        /// <summary>
        /// Completion callback for a fetch. It expects a CallBackResult whose AsyncState is a list
        /// holding the operation and the path. It resets the line counter, sets
        /// bDataReceiveCompleted, derives bFailAuthlist from IsSuccess and flushes the remaining
        /// buffers. HideProgressStatus runs in the finally block even when a step throws.
        /// </summary>
        private void EVSResponseReceived(IAsyncResult asyncResult)
        {
            try
            {
                CallBackResult callBackResult = asyncResult as CallBackResult;
                var results = asyncResult.AsyncState as List<object>;
                var globalOp = results[0];
                var path = results[1].ToString();
                string sNextPath = string.Empty;

                // Dedup servers: an empty path means My Trash during a trash search and My Account
                // otherwise, and \ means My Device. Other servers: empty means My Account and \
                // means My Device.
                if (UtilDedup.Instance.IsDedupServer && string.IsNullOrEmpty(path))
                {
                    if (m_mainUI.IsTrashSearch)
                    {
                        path = @"My Trash";
                    }
                    else
                    {
                        path = @"My Account";
                    }
                }
                else if (UtilDedup.Instance.IsDedupServer)
                {
                    path = path.Equals(@"\") ? @"My Device" : path;
                }
                else
                {
                    path = string.IsNullOrEmpty(path) ? @"My Account" : path.Equals(@"\") ? @"My Device" : path;
                }
                
                itemCount = 0;
                sNextPath = path;
                this.ReplaceSpecialChars(ref sNextPath);

                // GetChildren's wait loop ends once this is set, which can be before the flush
                // below has raised NodesInserted.
                bDataReceiveCompleted = true;

                bFailAuthlist = !callBackResult.IsSuccess;
                AddNodesToTreeView();
            }

            catch (Exception ex)
            {
                Write_Trace("EVSResponseReceived : " + ex.Message);
            }
            finally
            {
                HideProgressStatus();
            }
        }

        /// <summary>
        /// Restores the remote tree's cursor, enabled state and processing message on the form's
        /// thread, and after the account or trash root reloads the restore set. It does nothing for
        /// other tree types. A null parentNode makes ToString throw, and that is traced.
        /// </summary>
        private void HideProgressStatus()
        {
            try
            {
                if (m_mainUI != null && this.m_TreeType == "Remote")
                {
                    if (m_mainUI.TreeView_Remote.InvokeRequired)
                    {
                        m_mainUI.TreeView_Remote.Invoke(new MethodInvoker(() =>
                        {
                            Main_UI.m_OperComplete.IsAuthlistComplete = true;
                            m_mainUI.TreeView_Remote.Cursor = System.Windows.Forms.Cursors.Arrow;
                            m_mainUI.TreeView_Remote.Enabled = true;
                            m_mainUI.ShowProcessing(false, strResourceValue);
                            if (this.parentNode.ToString() == "My Account" || this.parentNode.ToString() == "My Trash")
                            {
                                m_mainUI.LoadRestoreSet();
                            }
                        }));
                    }
                    else
                    {
                        Main_UI.m_OperComplete.IsAuthlistComplete = true;
                        m_mainUI.TreeView_Remote.Cursor = System.Windows.Forms.Cursors.Arrow;
                        m_mainUI.TreeView_Remote.Enabled = true;
                        m_mainUI.ShowProcessing(false, strResourceValue);
                        if (this.parentNode.ToString() == "My Account" || this.parentNode.ToString() == "My Trash")
                        {
                            m_mainUI.LoadRestoreSet();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("Error in HideProgressStatus : " + ex.ToString());
            }
        }

        /// <summary>
        /// Replaces each of the characters * / : " &lt; &gt; | ? with (_). Example: a/b:c becomes
        /// a(_)b(_)c. Backslashes are left alone.
        /// </summary>
        private void ReplaceSpecialChars(ref string fileName)
        {
            char[] invalidCharacters = { '*', '/', ':', '"', '<', '>', '|', '?' };
            foreach (char invalidChar in invalidCharacters)
            {
                if (fileName.Contains(invalidChar))
                {
                    fileName = fileName.Replace(invalidChar.ToString(), "(_)");
                }
            }
        }
        #endregion

        #region Public functions
        /// <summary>
        /// Reports the shared completion flag, which reflects only the most recent start or end of
        /// an expansion.
        /// </summary>
        public bool GetOperationFinished()
        {
            return OPER_EXPAND_COMPLETE;
        }

        #region Dependent code but simple code
        /// <summary>
        /// Marshals itself onto the form's thread through ValueDelegate. There it either shows the
        /// processing message and disables the inner tree control, or hides the message and enables
        /// the control.
        /// </summary>
        private void EnableTreeViewMode(bool enable)
        {
            if (m_mainUI.InvokeRequired)
            {
                m_mainUI.Invoke(new ValueDelegate(EnableTreeViewMode), new object[] { enable });
            }
            else
            {
                try
                {
                    if (enable == true)
                    {
                        m_mainUI.ShowProcessing(false, strResourceValue);
                        m_mainUI.TreeView_Remote.m_treeViewAdv.Enabled = true;

                    }
                    else
                    {
                        m_mainUI.ShowProcessing(true, strResourceValue);
                        m_mainUI.TreeView_Remote.m_treeViewAdv.Enabled = false;
                    }
                }
                catch (Exception Ex)
                {
                    Write_Trace("EnableTreeViewMode: " + Ex.Message);
                }
            }
        }
        #endregion

        /// <summary>
        /// Checks to see if a TreePath is a leaf node.  Leaf nodes must be identified
        /// before hand since we support lazy initialization.  The underlying data
        /// structure must support this by knowing beforehand whether or not a certain
        /// node is a leaf or not.
        /// </summary>
        public bool IsLeaf(TreePath treePath)
        {
            // Only FileItem nodes are leaves; folders, roots and More... nodes all count as
            // expandable, so the tree calls GetChildren on them.
            if (treePath.LastNode is FileItem)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

       

        ///<summary>
        /// The following events are used to refresh the treeview, when we change something
        ///</summary>
        public event EventHandler<TreeModelEventArgs> NodesChanged;
        
        /// <summary>
        /// Raises NodesChanged with the path of the item's parent and the item itself; with no
        /// subscribers the item is never read.
        /// </summary>
        internal void OnNodesChanged(BaseItem item)
        {
            if (NodesChanged != null)
            {
                TreePath path = GetPath(item.Parent);
                NodesChanged(this, new TreeModelEventArgs(path, new object[] { item }));
            }
        }

        /// <summary>
        /// Cuts a string at the first '\r' and then at the first '\0'. A terminator at position 0
        /// leaves the string unchanged.
        /// </summary>
        public string StripNull(string WhatStr)
        {
            // Example: "ab\r\ncd" gives "ab", while "\0ab" is returned whole because a terminator
            // at index 0 is not cut. A null input throws inside the try, and the catch returns an
            // empty string.
            try
            {
                int iNull = WhatStr.IndexOf('\r');
                string sRet;
                if (iNull > 0)
                    sRet = WhatStr.Substring(0, iNull);
                else
                    sRet = WhatStr;
                iNull = sRet.IndexOf('\0');               // windows delimits w/ \0
                if (iNull > 0)                          // as well as \r\n
                    return sRet.Substring(0, iNull);
                else
                    return sRet;
            }
            catch (Exception Ex)
            { Write_Trace("Failed in StripNull.Reason: " + Ex.Message); return ""; }
        }
        /// <summary>
        /// The following events are used to refresh the treeview, when we change something
        /// </summary>
        public event System.EventHandler<TreeModelEventArgs> NodesInserted;
        public event System.EventHandler<TreeModelEventArgs> NodesRemoved;
        public event System.EventHandler<TreePathEventArgs> StructureChanged;

        /// <summary>
        /// Raises StructureChanged, with arguments from the parameterless TreePathEventArgs
        /// constructor, only when there are subscribers.
        /// </summary>
        public void OnStructureChanged()
        {
            if (StructureChanged != null)
            {
                StructureChanged(this, new TreePathEventArgs());
            }
        }

        /// <summary>
        /// Builds a new GlobalOperation and Util on every call to reach the log folder, and
        /// swallows any error so that tracing never throws to the caller.
        /// </summary>
        public void Write_Trace(string str)
        {
            try
            {
                GlobalOperation GlobalOp = new GlobalOperation();
                Util utility = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                utility.Write_Trace(str);
            }
            catch
            {
            }
        }
        #endregion
    }
}
