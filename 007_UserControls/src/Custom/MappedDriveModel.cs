/*
 * Supplies the nodes of a file-browser tree through ITreeModel. An empty path yields one root
 * item; the root yields network drives found on the machine plus removable drives from the
 * constructor's dictionary; any other node yields its folders, then its files. Listing a folder
 * runs GetFilesFolders on a separate thread while the UI thread keeps pumping messages, then marks
 * items that match exclusion lists reloaded from the common folder on every call. Paths listed in
 * the user's backup-set file that no longer exist on disk come back as placeholder items flagged
 * IsMissing. CancelThreads lets a caller stop a listing part way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using TreeViewControl.Tree;
using System.ComponentModel;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using BriveDor.IBwin.CommonCode;

namespace UserControls.Custom
{
    public class MappedDriveModel : ITreeModel
    {
        #region Member Variables
        /// <summary>
        /// Recreated at the start of each folder listing and filled with that folder's children in
        /// display order, folders first, then files.
        /// </summary>
        private List<BaseItem> _itemsToRead;
        private List<SpecialItem> _spclitems;
        public const int MAX_PATH = 3072;
        public const int MAX_ALTERNATE = 14;
        private IDComponent.Utility.Util objUtil;
        /// <summary>
        /// A file beside the executable. The constructor reads it once, so changing
        /// ExcludedFileName later does not reload excluded_paths.
        /// </summary>
        private string ExFilePath = Application.StartupPath + "\\excluded_list.txt";
        /// <summary>
        /// Raw lines of the excluded-list file, one entry per line, exposed through ExcludedItems.
        /// </summary>
        private ExtendedList<string> excluded_paths = new ExtendedList<string>();
        private BackgroundWorker _worker;
        /// <summary>
        /// Resource string used as the folder segment between the local path and the exclusion and
        /// backup-set files.
        /// </summary>
        private string IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
        /// <summary>
        /// Full paths matched exactly, ignoring case, by CheckIfExcluded. GetExcludedPaths rebuilds
        /// this list.
        /// </summary>
        private List<string> excludedfolders = new List<string>();
        private List<string> excludedfiles = new List<string>();
        /// <summary>
        /// Patterns for folders and files, tested with IsItemMatchingWithRegEx against each item's
        /// full path.
        /// </summary>
        private List<string> excludedpartialfolders = new List<string>();
        private List<string> excludedpartialfiles = new List<string>();
        /// <summary>
        /// Replaced by the constructor argument. Only its Removable entries are used, as extra
        /// children of the root.
        /// </summary>
        private Dictionary<string, DriveType> DrivesInfo = new Dictionary<string, DriveType>();
        /// <summary>
        /// Read by the worker loop before each directory entry. This class never sets it back to
        /// false, so once it is set every later listing stops at its first entry.
        /// </summary>
        private bool _cancelthreads;
        /// <summary>
        /// Path string handed to the RootItem that is created for an empty tree path.
        /// </summary>
        public string RootStr;


        #endregion

        #region Dll Import
        /// <summary>
        /// FindFirstFile
        /// </summary>
        /// <param name="lpFileName"></param>
        /// <param name="lpFindFileData"></param>
        /// <returns></returns>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindFirstFile(string lpFileName, out WIN32_FIND_DATA lpFindFileData);
        /// <summary>
        /// Releases the search handle opened by FindFirstFile. SetFileSizeDate calls it only when
        /// the handle is valid.
        /// </summary>
        [DllImport("kernel32")]
        private static extern bool FindClose(IntPtr hFindFile);
        #endregion
        #region "Constructor"
        /// <summary>
        /// Constrcutor
        /// </summary>
        /// <param name="str"></param>
        /// <param name="userName"></param>
        /// <param name="drivesInfo"></param>
        public MappedDriveModel(string str, string backupSetName, string userName, Dictionary<string, DriveType> drivesInfo)
        {
            objUtil = new IDComponent.Utility.Util(IDComponent.Utility.Util.GetLocalPath(), Application.StartupPath);
            // The backup-set file name is combined with UserName in GetFilesFolders to locate the
            // list of backed-up paths.
            BkpSetFileName = objUtil.GetBackupsetFilename(backupSetName, userName, false);
            UserName = userName;
            DrivesInfo = drivesInfo;
            // The excluded list is optional. Without the file, excluded_paths stays empty. With
            // it, every line, blank ones included, becomes an entry.
            if (System.IO.File.Exists(ExFilePath))
            {
                StreamReader sr = new StreamReader(ExFilePath);
                string pathitem = null;
                while ((pathitem = sr.ReadLine()) != null)
                {
                    excluded_paths.Add(pathitem);
                }
                sr.Close();
            }
            // Starts as an empty list, so SpclItems is non-null unless a caller assigns null.
            _spclitems = new List<SpecialItem>();
            RootStr = str;
            objUtil = new IDComponent.Utility.Util(IDComponent.Utility.Util.GetLocalPath(), Application.StartupPath);
        }
        #endregion
        #region Mapped drive Member functions

        /// <summary>
        /// CheckIfExcluded
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        /// Name search not casesensitive
        private bool CheckIfExcluded(string str)
        {
            // Only exact full-path matches count, and a path is checked against both lists, so a
            // file path placed in excludedfolders still marks the item.
            if (excludedfolders.Contains(str, StringComparer.InvariantCultureIgnoreCase)) { return true; }
            else if (excludedfiles.Contains(str, StringComparer.InvariantCultureIgnoreCase)) { return true; }
            return false;
        }

        /// <summary>
        /// FetchExcludedPaths
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private List<string> FetchExcludedPaths(string filename)
        {
            // Returns null when the file is missing or empty, so callers coalesce with an empty
            // list. Splitting on both CR and LF with RemoveEmptyEntries drops line ends and blank
            // lines: "C:\\A1\r\n\r\nD:\\B0" gives "C:\\A1" and "D:\\B0".
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(IDComponent.Utility.Util.GetLocalPath(), Application.StartupPath);
            string content = "";
            if (File.Exists(IDComponent.Utility.Util.GetLocalPath() + IBCOMMON + "\\" + filename))
            {
                objUtil.Read_File(IDComponent.Utility.Util.GetLocalPath() + IBCOMMON + "\\", filename, ref content);
                if (!string.IsNullOrEmpty(content))
                {
                    char[] split = { '\r', '\n' };
                    return content.Split(split, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
                }
                else { return null; }
            }
            else { return null; }
        }

        /// <summary>
        /// GetExcludedPaths
        /// </summary>
        private void GetExcludedPaths()
        {
            // GetChildren calls this on every expansion, so edits to the exclusion files show up
            // the next time a node is opened.
            string filename = string.Empty;
            // Only the two exact-match lists are cleared. A pattern list keeps its previous
            // contents when its file has since been removed.
            excludedfolders.Clear(); excludedfiles.Clear();

            filename = "ExcludeOption.txt";//COMMON/ExcludeOption.txt
            if (File.Exists(IDComponent.Utility.Util.GetLocalPath() + IBCOMMON + "\\" + filename))
            {
                excludedfolders = FetchExcludedPaths(filename) ?? new List<string>();
            }

            filename = "ExcludeFileFullpath.txt";//COMMON/ExcludeFileFullpath.txt
            if (File.Exists(IDComponent.Utility.Util.GetLocalPath() + IBCOMMON + "\\" + filename))
            {
                excludedfiles = FetchExcludedPaths(filename) ?? new List<string>();
            }

            filename = "ExcludeWldFld.txt";//COMMON/ExcludeWldFld.txt
            if (File.Exists(IDComponent.Utility.Util.GetLocalPath() + IBCOMMON + "\\" + filename))
            {
                excludedpartialfolders = FetchExcludedPaths(filename) ?? new List<string>();
            }

            filename = "ExcludeWldFile.txt";//COMMON/ExcludeWldFile.txt
            if (File.Exists(IDComponent.Utility.Util.GetLocalPath() + IBCOMMON + "\\" + filename))
            {
                excludedpartialfiles = FetchExcludedPaths(filename) ?? new List<string>();
            }

            if (excludedfolders != null)
            {
                 // Keeps only entries whose last character is "1" and strips that character:
                 // "C:\\Temp1" becomes "C:\\Temp", while "C:\\Old0" is dropped. The same filter is
                 // applied to all four lists.
                 excludedfolders = (from str in excludedfolders.Cast<string>()
                                               where str.EndsWith("1")
                                               select str.Remove(str.Length - 1, 1))
                                               .ToList<string>();
            }

            if (excludedfiles != null)
            {
                excludedfiles = (from str in excludedfiles.Cast<string>()
                                           where str.EndsWith("1")
                                           select str.Remove(str.Length - 1, 1))
                                           .ToList<string>();
            }

            if (excludedpartialfolders != null)
            {
                excludedpartialfolders = (from str in excludedpartialfolders.Cast<string>()
                                             where str.EndsWith("1")
                                             select str.Remove(str.Length - 1, 1))
                                             .ToList<string>();
            }

            if (excludedpartialfiles != null)
            {
                excludedpartialfiles = (from str in excludedpartialfiles.Cast<string>()
                                             where str.EndsWith("1")
                                             select str.Remove(str.Length - 1, 1))
                                             .ToList<string>();
            }
        }
      
        #endregion
        #region Properties
        /// <summary>
        /// Special Items
        /// </summary>
        public List<SpecialItem> SpclItems
        {
            get
            {
                return _spclitems;
            }
            set
            {
                _spclitems = value;
            }
        }
        /// <summary>
        /// Backup set file name
        /// </summary>
        public string BkpSetFileName { get; set; }
        /// <summary>
        /// UserName
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// Excluded Items
        /// </summary>
        public ExtendedList<string> ExcludedItems
        {
            get
            {
                return excluded_paths;
            }
            set
            {
                excluded_paths = value;
            }
        }
        
        /// <summary>
        /// Setting this after construction changes only the stored path; the excluded list is not
        /// read again.
        /// </summary>
        public string ExcludedFileName
        {
            get
            {
                return ExFilePath;
            }
            set
            {
                ExFilePath = value;
            }
        }

        /// <summary>
        /// Setting it to true makes GetFilesFolders stop before the next directory entry.
        /// GetChildren still returns whatever was gathered up to that point.
        /// </summary>
        public bool CancelThreads
        {
            get
            {
                return _cancelthreads;
            }
            set
            {
                _cancelthreads = value;
            }
        }
        #endregion

        #region Custom Methods

        /// <summary>
        /// Looks up path + "*.*" and reports size and last-write time from the first match. For a
        /// folder path ending in a backslash, that match is an entry inside the folder.
        /// </summary>
        private void SetFileSizeDate(string path, out string size, out string date)
        {

            WIN32_FIND_DATA fileInfo = new WIN32_FIND_DATA();
            string baseDirectory = @"\\?\"; 
            string driveLetter = path + "*.*" + '\0';
            IntPtr hFind;
            // The trailing NUL counts toward the length. A 237-character path gives 237 + 3 + 1 =
            // 241, which exceeds 240, so the "\\?\" prefix is added to get past the usual
            // path-length limit.
            if (driveLetter.Length > 240)
            {
                hFind = FindFirstFile(baseDirectory + driveLetter, out fileInfo);
            }
            else
            {
                hFind = FindFirstFile(driveLetter, out fileInfo);
            }
            // FindFirstFile returns INVALID_HANDLE_VALUE (-1) on failure. Only a real handle is
            // closed.
            if (hFind != new IntPtr(-1)) { FindClose(hFind); }
            
            // The size is rebuilt from two 32-bit halves: high 1 and low 0 give 4294967296 bytes.
            size = IDComponent.Utility.Util.FormatSize(((long)fileInfo.nFileSizeHigh << 32) + fileInfo.nFileSizeLow);
            // The low FILETIME half is cast to uint so that a value with its top bit set is not
            // sign-extended. FromFileTime converts the value to local time.
            date = DateTime.FromFileTime(((long)fileInfo.ftLastWriteTime.dwHighDateTime << 32) + (uint)fileInfo.ftLastWriteTime.dwLowDateTime).ToString();
        }

        /// <summary>
        /// Takes an object so it can serve as a thread start. The argument must be a
        /// List&lt;BaseItem&gt;; anything else leaves items null. Folders receive only a date;
        /// files receive both date and size.
        /// </summary>
        private void GetItemSizeDate(object parameter)
        {
            string size = "";
            string date = "";
            List<BaseItem> items = parameter as List<BaseItem>;

            foreach (var item in items)
            {
                SetFileSizeDate(item.ItemPath, out size, out date);

                if (item is FolderItem)
                {
                    item.Date = date;
                }
                else if (item is FileItem)
                {
                    item.Date = date;
                    item.Size = size;
                }
            }
        }

        #endregion

    #region ITreeModel Members
        /// <summary>
        /// This is an iterator, so nothing here runs until the tree starts enumerating. The
        /// exclusion reload and the reset of _itemsToRead happen on the first MoveNext, not when
        /// the method is called.
        /// </summary>
        public System.Collections.IEnumerable GetChildren(TreePath treePath)
        {
            _itemsToRead = new List<BaseItem>();
            GetExcludedPaths();
            bool isExcluded = false;
            // An empty path asks for the top level, which is the single root node.
            if (treePath.IsEmpty())
            {

                RootItem rootItem = new RootItem(RootStr);
                rootItem.IsRoot = true;
                yield return rootItem;
            }
            else
            {
                // The children of the root are drives: network drives reported by the system
                // first, then removable drives from DrivesInfo, each using image index 4 and never
                // marked excluded.
                if (treePath.LastNode is RootItem)
                {
                    BaseItem item = treePath.LastNode as BaseItem;

                    List<DirectoryItem> lstItems = new List<DirectoryItem>();

                    IEnumerable<DriveInfo> mappedDrives = DriveInfo.GetDrives().Where(drive => drive.DriveType == DriveType.Network);
                    var sc = (from drive in mappedDrives
                              select drive.Name).ToList();


                    IEnumerable<KeyValuePair<string, DriveType>> removableDrives = DrivesInfo.Where(drive => drive.Value == DriveType.Removable);

                    for (int i = 0; i < sc.Count; i++)
                    {
                        DirectoryItem diritem = (new DirectoryItem(sc[i], item, 4));
                        diritem.IsExcluded = isExcluded;
                        lstItems.Add(diritem);
                        diritem.ImageIndex = 4;
                        yield return diritem;
                    }

                    var drive_names2 = (from drive in removableDrives
                                        select drive.Key).ToList();

                    for (int j = 0; j < drive_names2.Count; j++)
                    {
                        DirectoryItem diritem = new DirectoryItem(drive_names2[j], item, 4);
                        diritem.IsExcluded = isExcluded;
                        diritem.ImageIndex = 4;
                        lstItems.Add(diritem);
                        yield return diritem;
                    }

                }
                else
                {
                    List<BaseItem> folderItems = new List<BaseItem>();
                    List<BaseItem> fileItems = new List<BaseItem>();

                    BaseItem item = treePath.LastNode as BaseItem;
                    // A last node that is not a BaseItem has no children.
                    if (item == null)
                    {
                        yield break; // break if there is no item
                    }
                    else
                    {
                        // The list order must match the indexes read in GetFilesFolders: folders
                        // at 0, the parent item at 1, files at 2.
                        ArrayList arrListParameter = new ArrayList();
                        
                        try
                        {
                            arrListParameter = new ArrayList();
                            arrListParameter.Add(folderItems);
                            arrListParameter.Add(item);
                            arrListParameter.Add(fileItems);
                            Thread newThread = new Thread(GetFilesFolders);
                            newThread.Start(arrListParameter);
                            // The UI thread polls every 10 ms and calls DoEvents, so the window
                            // keeps painting during a slow listing. Other UI handlers can run
                            // during this wait. The shared lists are read only after the worker
                            // has ended.
                            while (newThread.IsAlive)
                            {
                                Thread.Sleep(10);
                                Application.DoEvents();
                            }
                        }
                        catch (Exception)
                        {
                        }
                        // Folders and files are each sorted by Name, and the files are appended
                        // after the folders, so the tree shows all folders first.
                        folderItems = folderItems.OrderBy(x => x.Name).ToList();
                        fileItems = fileItems.OrderBy(x => x.Name).ToList();
                        folderItems.AddRange(fileItems);
                        _itemsToRead.AddRange(folderItems);

                        IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(IDComponent.Utility.Util.GetLocalPath(), Application.StartupPath);
                        foreach (BaseItem item1 in folderItems)
                        {
                            if (item1 is FolderItem)
                            {
                                // A folder is flagged when its full path is an exact match or any
                                // folder pattern matches it. Files are tested the same way against
                                // the file patterns.
                                if (CheckIfExcluded(item1.ItemPath) || excludedpartialfolders.Any(strpath => objUtil.IsItemMatchingWithRegEx(strpath, item1.ItemPath)))
                                {
                                    item1.IsExcluded = true;
                                }
                            }
                            else if (item1 is FileItem)
                            {
                                if (CheckIfExcluded(item1.ItemPath) || excludedpartialfiles.Any(strpath => objUtil.IsItemMatchingWithRegEx(strpath, item1.ItemPath)))
                                {
                                    item1.IsExcluded = true;
                                }
                            }
                            // Every item is yielded. Exclusion only sets IsExcluded and does not
                            // hide the item.
                            yield return item1;
                        }
                    }
                }
            }
        }
         
        /// <summary>
        /// Runs on the worker thread started by GetChildren and appends to the lists that
        /// GetChildren created. After listing the real entries, it adds IsMissing placeholders for
        /// paths in the backup-set file that are gone from disk.
        /// </summary>
        private void GetFilesFolders(object parameter)
        {
            try
            {
                ArrayList arrListParameter = parameter as ArrayList;

                List<BaseItem> folderItems = arrListParameter[0] as List<BaseItem>;
                BaseItem item = arrListParameter[1] as BaseItem;
                List<string> strcontent = new List<string>();
                List<BaseItem> fileItems = arrListParameter[2] as List<BaseItem>;
                // Each line of this file is a path. A line ending in a backslash is treated as a
                // folder; any other line is treated as a file.
                string path = IDComponent.Utility.Util.GetLocalPath() + IBCOMMON + "\\" + UserName + "\\" + BkpSetFileName + ".txt";
                if (System.IO.File.Exists(path))
                {
                    strcontent = System.IO.File.ReadAllLines(path).ToList();
                }
                foreach (FileData each_item in FastDirectoryEnumerator.EnumerateFiles(item.ItemPath))
                {
                    if (CancelThreads) break;

                    // The attribute test is an exact equality, so only entries whose attributes
                    // are exactly Hidden, Directory and System are skipped. An entry that also has
                    // Archive set, for instance, is still listed.
                    if (!each_item.Name.Equals(".") && !each_item.Name.Equals("..") && each_item.Attributes != (FileAttributes.Hidden | FileAttributes.Directory | FileAttributes.System))
                    {
                        if ((each_item.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            folderItems.Add(new FolderItem(each_item.Path, item));
                        }
                        else
                        {
                            fileItems.Add(new FileItem(each_item.Path, item));
                        }
                    }
                }

                foreach (string itemfolder in strcontent)
                {
                    // Folder entries are considered only when the folder no longer exists.
                    if (itemfolder.EndsWith("\\"))
                    {
                        if (!System.IO.Directory.Exists(itemfolder))
                        {
                            string tempfolder = itemfolder.Substring(0, itemfolder.Length - 1);
                            // The entry must lie strictly below the expanded node, with a
                            // backslash right after the prefix unless the node path already ends
                            // in one. With node "D:\Data", the entry "D:\DataOld\x" is rejected
                            // because index 7 holds 'O'.
                            if (tempfolder.StartsWith(item.ItemPath) && tempfolder != item.ItemPath && (item.ItemPath.EndsWith("\\") || tempfolder[item.ItemPath.Length] == '\\'))
                            {
                                // Reduces the entry to the first segment below the node. Node
                                // "D:\Data" and entry "D:\Data\a\b" give "\a\b", then "a\b", then
                                // "\a\". A single segment "D:\Data\a" gives "\a".
                                tempfolder = tempfolder.Substring(item.ItemPath.Length);
                                if (tempfolder.StartsWith("\\"))
                                {
                                    tempfolder = tempfolder.Substring(1, tempfolder.Length - 1);
                                }

                                if (tempfolder.Contains("\\"))
                                {
                                    tempfolder = "\\" + tempfolder.Substring(0, tempfolder.IndexOf(@"\") + 1);
                                }
                                else { tempfolder = "\\" + tempfolder; }

                                // If that immediate child still exists on disk, the enumeration
                                // above already listed it, so no placeholder is added.
                                if (!System.IO.Directory.Exists(item.ItemPath + tempfolder))
                                {
                                    string tempitempath2 = string.Empty;

                                    // Joins the paths without doubling the separator: node "D:\"
                                    // and "\a\" give "D:" + "\a\" = "D:\a\", which is trimmed to
                                    // "D:\a".
                                    if (item.ItemPath.EndsWith("\\")) { tempitempath2 = item.ItemPath.Substring(0, item.ItemPath.Length - 1); }
                                    else { tempitempath2 = item.ItemPath; }
                                    tempfolder = tempitempath2 + tempfolder;

                                    if (tempfolder.EndsWith("\\")) { tempfolder = tempfolder.Substring(0, tempfolder.Length - 1); }
                                    List<BaseItem> selItems = new List<BaseItem>();
                                    // Several missing entries under the same child collapse into
                                    // one placeholder. The path comparison is case-sensitive.
                                    selItems = folderItems.Where(x => x.ItemPath == tempfolder).ToList();
                                    if (selItems.Count == 0)
                                    {
                                        folderItems.Add(new FolderItem(tempfolder, item) { IsMissing = true });
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // File entries are considered only when the file itself is missing. The
                        // same descendant test and first-segment reduction follow.
                        if (!System.IO.File.Exists(itemfolder))
                        {
                            string tempfolder = itemfolder;

                            if (tempfolder.StartsWith(item.ItemPath) && tempfolder != item.ItemPath && (item.ItemPath.EndsWith("\\") || tempfolder[item.ItemPath.Length] == '\\'))
                            {
                                tempfolder = tempfolder.Substring(item.ItemPath.Length);
                                if (tempfolder.StartsWith("\\"))
                                {
                                    tempfolder = tempfolder.Substring(1, tempfolder.Length - 1);
                                }

                                if (tempfolder.Contains("\\"))
                                {
                                    tempfolder = "\\" + tempfolder.Substring(0, tempfolder.IndexOf(@"\") + 1);
                                }
                                else { tempfolder = "\\" + tempfolder; }

                                // A segment without a trailing backslash is a direct child file of
                                // the node and becomes a missing FileItem. A deeper entry instead
                                // yields a missing FolderItem for its first folder segment, as in
                                // the folder branch.
                                if (!System.IO.Directory.Exists(item.ItemPath + tempfolder) || !tempfolder.EndsWith("\\"))
                                {
                                    if (!tempfolder.EndsWith("\\"))
                                    {
                                        if (!System.IO.File.Exists(item.ItemPath + tempfolder))
                                        {
                                            fileItems.Add(new FileItem(item.ItemPath + tempfolder, item) { IsMissing = true });
                                        }
                                    }
                                    else
                                    {
                                        string tempitempath2 = string.Empty;

                                        if (item.ItemPath.EndsWith("\\")) { tempitempath2 = item.ItemPath.Substring(0, item.ItemPath.Length - 1); }
                                        else { tempitempath2 = item.ItemPath; }
                                        tempfolder = tempitempath2 + tempfolder;

                                        if (tempfolder.EndsWith("\\")) { tempfolder = tempfolder.Substring(0, tempfolder.Length - 1); }
                                        List<BaseItem> selItems = new List<BaseItem>();
                                        selItems = folderItems.Where(x => x.ItemPath == tempfolder).ToList();
                                        if (selItems.Count == 0)
                                        {
                                            folderItems.Add(new FolderItem(tempfolder, item) { IsMissing = true });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are traced and swallowed. Items added before the failure stay in the
                // lists, and GetChildren still shows them.
                objUtil.Write_Trace(ex.ToString());
            }
        }

        /// <summary>
        /// Only files are leaves. Root, drives and folders can always be expanded, including empty
        /// or missing ones.
        /// </summary>
        public bool IsLeaf(TreePath treePath)
        {
            if (treePath.LastNode is FileItem)
                return true;
            else
                return false;
        }
        public bool IsRoot(TreePath treePath)
        {
            if (treePath.LastNode is RootItem)
                return true;
            else
                return false;
        }
        #endregion

        /// <summary>
        /// Declared to satisfy ITreeModel. This class never raises them.
        /// </summary>
        public event EventHandler<TreeModelEventArgs> NodesChanged;
        public event EventHandler<TreeModelEventArgs> NodesInserted;
        public event EventHandler<TreeModelEventArgs> NodesRemoved;
        public event EventHandler<TreePathEventArgs> StructureChanged;

        /// <summary>
        /// Sequential Unicode layout in the field order of the Win32 find-data record, filled by
        /// FindFirstFile.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WIN32_FIND_DATA
        {
            public FileAttributes dwFileAttributes;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public uint dwReserved0;
            public uint dwReserved1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public string cFileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_ALTERNATE)]
            public string cAlternate;
        }
    }
}
