/*
 * Supplies a lazily loaded tree of backup sources to a tree view through ITreeModel. An empty path
 * yields a single root item. The root's children are the default backup-set locations, then the
 * logical drives and, if enabled, the network drives. Any deeper node's children come from a
 * worker thread that lists the directory on disk and adds placeholders for backup-set entries that
 * no longer exist. GetChildren waits for that thread while pumping UI messages, sorts the results,
 * and marks items excluded through the shared ExcludedItems instance.
 */
using System;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Collections;
using System.Threading;
using System.Runtime.InteropServices;
using TreeViewControl.Tree;
using System.Collections.Generic;
using System.Windows.Forms;
using IDComponent.Utility;


namespace UserControls.Custom
{
	/// <summary>
	/// Every GetChildren call builds new item objects for the requested level; the model keeps no
	/// cache of earlier levels.
	/// </summary>
	public class Model : ITreeModel
	{
        /// <summary>
        /// Child items of the most recently expanded non-root node; reset at the start of every
        /// GetChildren enumeration.
        /// </summary>
        private List<BaseItem> _itemsToRead;

        /// <summary>
        /// Default backup-set locations shown under the root; each root expansion appends to this
        /// list rather than replacing it.
        /// </summary>
        private List<SpecialItem> _spclitems;
		private BackgroundWorker _worker;

		/// <summary>
		/// Helper used to resolve backup-set file names and to trace exceptions raised on the
		/// worker thread.
		/// </summary>
		private Util objUtil ;

	    /// <summary>
	    /// Cooperative stop flag that the directory worker reads once for each enumerated entry.
	    /// </summary>
	    private bool _cancelthreads;
		/// <summary>
		/// Character counts for the inline string buffers in WIN32_FIND_DATA below.
		/// </summary>
		public const int MAX_PATH = 3072;
		public const int MAX_ALTERNATE = 14;
       
        /// <summary>
        /// Sequential layout keeps the fields in declaration order for marshaling, and the two
        /// names are inline Unicode buffers of MAX_PATH and MAX_ALTERNATE characters.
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

        /// <summary>
        /// Returns a search handle, or -1 (INVALID_HANDLE_VALUE) on failure; a valid handle must be
        /// released with FindClose.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
		public static extern IntPtr FindFirstFile(string lpFileName, out WIN32_FIND_DATA lpFindFileData);
        [DllImport("kernel32")]
		private static extern bool FindClose(IntPtr hFindFile);


        /// <summary>
        /// Lines of ExFilePath loaded by either constructor; exposed and replaceable through
        /// ExcludedItems.
        /// </summary>
        ExtendedList<string> excluded_paths = new ExtendedList<string>(); 
		

		/// <summary>
		/// Caption for the single root item returned for an empty tree path.
		/// </summary>
		public string RootStr;

        //Paths
        private string ExFilePath = Application.StartupPath + "\\excluded_list.txt";

        /// <summary>
        /// Resource-named subfolder under Util.GetLocalPath() that holds the exclusion text files
        /// and the backup-set text files.
        /// </summary>
        string IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");

        /// <summary>
        /// These lists are refreshed by GetExcludedPaths; each one becomes null when its file
        /// exists but its content is empty.
        /// </summary>
        private List<string> excludedfolders = new List<string>();
        private List<string> excludedfiles = new List<string>();
        private List<string> excludedpartialfolders = new List<string>();
        private List<string> excludedpartialfiles = new List<string>();

        /// <summary>
        /// When true, the root also lists network drives and gives mapped drives the network icon.
        /// </summary>
        public bool bshowmappeddrives = true;

        /// <summary>
        /// Builds a model from a root caption only; BkpSetFileName, MappedBkpSetFileName and
        /// UserName stay null until they are set through their properties.
        /// </summary>
        public Model(string str) 
		{
            // Every line of the exclusion file becomes an entry, blank lines included; a missing
            // file leaves the list empty.
            if (File.Exists(ExFilePath))
            {
                StreamReader Reader = new StreamReader(ExFilePath);
                string _readLine = null;
                while ((_readLine = Reader.ReadLine()) != null)
                {
                    excluded_paths.Add(_readLine);
                }

                Reader.Close();
            }

			_spclitems = new List<SpecialItem>();
			RootStr = str;

            objUtil = new Util(Util.GetLocalPath(),Application.StartupPath);
		}

        /// <summary>
        /// Backup-set file name without the .txt extension; GetFilesFolders reads it from the
        /// user's folder under IBCOMMON.
        /// </summary>
        public string BkpSetFileName
        {
            get; set;
        }

        /// <summary>
        /// Second backup-set file, for mapped drives, read together with BkpSetFileName.
        /// </summary>
        public string MappedBkpSetFileName
        {
            get; set;
        }

        public string UserName
        {
            get; set;
        }

        /// <summary>
        /// Resolves both backup-set file names for the given set and user, then loads the
        /// exclusions in the same way as the short constructor.
        /// </summary>
        public Model(string str, bool isMappedDriveToBeShown, string backupSetName,string userName)
        {
            string MappedBackupSetFileName = "";
            objUtil = new Util(Util.GetLocalPath(), Application.StartupPath);
            UserName = userName;
            BkpSetFileName = objUtil.GetBackupsetFilename(backupSetName, userName,false);
            // Only a set whose name starts with Default gets a mapped-drive companion, named from
            // the signed-in Windows user; any other set passes an empty name to
            // GetBackupsetFilename.
            if (backupSetName.StartsWith("Default"))
            {
                MappedBackupSetFileName = "MappedDriveBackupSet_Online_" + Util.StripSpecialChars(System.Environment.UserName);
            }
            MappedBkpSetFileName = objUtil.GetBackupsetFilename(MappedBackupSetFileName, userName,false);
            bshowmappeddrives = isMappedDriveToBeShown;
            if (File.Exists(ExFilePath))
            {
                StreamReader Reader = new StreamReader(ExFilePath);
                string _readLine = null;
                while ((_readLine = Reader.ReadLine()) != null)
                {
                    excluded_paths.Add(_readLine);
                }

                Reader.Close();
            }

            _spclitems = new List<SpecialItem>();
            RootStr = str;

            objUtil = new Util(Util.GetLocalPath(), Application.StartupPath);
        }



        /// <summary>
        /// Delegates to the process-wide ExcludedItems singleton, so the exclusion lists held by
        /// this class are not consulted here.
        /// </summary>
        private bool CheckIfExcluded(string str)
        {

           return IDComponent.MFTEnumeration.ExcludedItems.Instance.IsExcluded(str);
           
        }

        /// <summary>
        /// Reads a file from the IBCOMMON folder through Util.Read_File and returns its non-empty
        /// lines; returns null when the file is missing or its content is empty.
        /// </summary>
        private List<String> FetchExcludedPaths(String filename)
        {
            
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(Util.GetLocalPath(), Application.StartupPath);


            string str="";
            if (File.Exists(Util.GetLocalPath() + IBCOMMON + "\\" + filename))
            {
                objUtil.Read_File(Util.GetLocalPath() + IBCOMMON + "\\", filename,
                                    ref str);
                if (!string.IsNullOrEmpty(str))
                {
                    // Splitting on both CR and LF with empty entries removed handles either line
                    // ending; for example, "a\r\n\r\nb" gives [a, b].
                    return str.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();


                }
                return null;

            }
            return null;


        }

        /// <summary>
        /// Only the folder list and the file list are cleared first, so the two partial lists keep
        /// their previous contents when their file is absent. After loading, each list keeps only
        /// the entries that end in the character 1, with that character removed; every other entry
        /// is dropped.
        /// </summary>
        private void GetExcludedPaths()
        {
           

            string filename = String.Empty;

            if (excludedfolders != null)
            excludedfolders.Clear();
            if (excludedfiles != null)
            excludedfiles.Clear();

            filename = "ExcludeOption.txt";
            if (File.Exists(Util.GetLocalPath() + IBCOMMON + "\\" + filename))
            {
                excludedfolders = FetchExcludedPaths(filename);
            }
            filename = "ExcludeFileFullpath.txt";
            if (File.Exists(Util.GetLocalPath() + IBCOMMON + "\\" + filename))
            {
                excludedfiles = FetchExcludedPaths(filename);
            }
            filename = "ExcludeWldFld.txt";
            if (File.Exists(Util.GetLocalPath() + IBCOMMON + "\\" + filename))
            {
                excludedpartialfolders = FetchExcludedPaths(filename);
            }
            filename = "ExcludeWldFile.txt";
            if (File.Exists(Util.GetLocalPath() + IBCOMMON + "\\" + filename))
            {
                excludedpartialfiles = FetchExcludedPaths(filename);
            }

            //Remove the trailing character 1 from each path, if any
            if (excludedfolders!=null)
            excludedfolders = excludedfolders
                    .Cast<string>()
                    .Where(str => str.EndsWith("1"))
                    .Select(str => str.Remove(str.Length - 1, 1))
                    .ToList<String>();

            // Example: "C:\Temp\a.txt1" becomes "C:\Temp\a.txt", while "C:\Temp\b.txt0" is removed
            // from the list.
            if (excludedfiles != null)
            excludedfiles = excludedfiles
                    .Cast<string>()
                    .Where(str => str.EndsWith("1"))
                    .Select(str => str.Remove(str.Length - 1, 1))
                    .ToList<String>();

            if (excludedpartialfolders != null)
            excludedpartialfolders = excludedpartialfolders
                    .Cast<string>()
                    .Where(str => str.EndsWith("1"))
                    .Select(str => str.Remove(str.Length - 1, 1))
                    .ToList<String>();

            if (excludedpartialfiles != null)
            excludedpartialfiles = excludedpartialfiles
                    .Cast<string>()
                    .Where(str => str.EndsWith("1"))
                    .Select(str => str.Remove(str.Length - 1, 1))
                    .ToList<String>();
        }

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

        public ExtendedList<String> ExcludedItems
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
        /// Only the constructors read this file, so a new path takes effect only in a model built
        /// afterwards.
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



        public bool bShowMappedDrives
        {
            get
            {
                return bshowmappeddrives;
            }
            set
            {
                bshowmappeddrives = value;
            }

        }

        /// <summary>
        /// Set to true to stop a running directory listing at its next entry. This class never
        /// clears the flag, so later expansions also stop at once until it is reset.
        /// </summary>
        public bool CancelThreads
        {
			get { return _cancelthreads; }
			set { _cancelthreads = value; }
		}


        /// <summary>
        /// Reads the size and date for one path from the first match of FindFirstFile on the path
        /// followed by *.*. Searches longer than 240 characters get the \\?\ prefix for long paths.
        /// When the search fails, findData stays zeroed, so the size formats as 0 and the date is
        /// the FILETIME epoch converted to local time.
        /// </summary>
        private void SetFileSizeDate(string path, out string size, out string date)
        {
            WIN32_FIND_DATA findData;
            findData = new WIN32_FIND_DATA();

            string prepend = @"\\?\";
            IntPtr findHandle = new IntPtr(-1);
            string search = path + @"*.*" + '\0';

            if (search.Length > 240)
                findHandle = FindFirstFile(prepend + search, out findData);
            else
                findHandle = FindFirstFile(search, out findData);
            if (findHandle != new IntPtr(-1)) { FindClose(findHandle); }
            

            // The 64-bit size is the high word shifted left by 32 plus the low word; for example,
            // high 1 and low 5 give 4,294,967,301 bytes.
            size = Util.FormatSize(((long)findData.nFileSizeHigh << 32) + findData.nFileSizeLow);

            // The low half is cast to uint first so that a value above int.MaxValue is not
            // sign-extended into the high half.
            date = DateTime.FromFileTime(
            ((long)findData.ftLastWriteTime.dwHighDateTime << 32) + (uint)findData.ftLastWriteTime.dwLowDateTime).ToString(); 

        }

        /// <summary>
        /// Takes an object so it can serve as a thread-start target; it expects a
        /// List&lt;BaseItem&gt;. Folders receive only a date, while files receive both size and
        /// date.
        /// </summary>
        private void GetItemSizeDate(object parameter)
        {
            string size="";
            string date="";

            List<BaseItem> lstItems = parameter as List<BaseItem>;
            foreach (BaseItem iItem in lstItems)
            {
                SetFileSizeDate(iItem.ItemPath, out size, out date);

                if (iItem is FolderItem)
                {
                   
                    
                    iItem.Date = date;
                }
                else if (iItem is FileItem)
                {
                    iItem.Date = date;
                    iItem.Size = size;
                }
            }
        }

        #region ITreeModel Members
        /// <summary>
        /// Iterator method: nothing below runs until the tree view enumerates the result, and each
        /// enumeration reloads the exclusion lists and resets _itemsToRead.
        /// </summary>
        public IEnumerable GetChildren(TreePath treePath)
        {

            _itemsToRead = new List<BaseItem>();
            GetExcludedPaths();
            bool isExcluded = false;
            
            if (treePath.IsEmpty())
            {
                RootItem itemRoot = new RootItem(RootStr);
                itemRoot.IsRoot = true;
                yield return itemRoot;
            }
            else if (treePath.LastNode is RootItem)
            {
                BaseItem itemRoot = treePath.LastNode as BaseItem;
                List<SpecialItem> lstSpliItems = new List<SpecialItem>();

                // Default backup-set entries are yielded first, with any trailing backslash
                // trimmed; blank entries are skipped.
                foreach (string str in Util.GetDefaultBackupset())
                {
                    string strNew = str.TrimEnd('\\');
                    if (!string.IsNullOrEmpty(strNew))
                        lstSpliItems.Add(new SpecialItem(strNew, null, strNew) { IsExcluded = CheckIfExcluded(strNew) });


                }
                SpclItems.AddRange(lstSpliItems);
                foreach (BaseItem item in lstSpliItems)
                    yield return item;


                // DriveInfo names such as C:\ have the same form as the names returned by
                // GetLogicalDrives, so the two can be compared directly.
                IEnumerable<string> cdDrives = DriveInfo.GetDrives().Where(drive => drive.DriveType == DriveType.CDRom).Select(drive => drive.Name);

                List<string> networkDrives = DriveInfo.GetDrives()
                              .Where(drive => drive.DriveType == DriveType.Network)
                              .Select(drive => drive.Name).ToList();


                List<DirectoryItem> items = new List<DirectoryItem>();

                foreach (string str in Environment.GetLogicalDrives())
                {
                    isExcluded = CheckIfExcluded(str);


                    DirectoryItem item = new DirectoryItem(str, itemRoot) { IsExcluded = isExcluded };

                    // CD-ROM drives get image 5.
                    if (cdDrives.Contains(str))
                        item.ImageIndex = 5;

                    items.Add(item);
                    yield return item;
                }
                // Mapped drives already yielded get image 4 only after every drive has been
                // yielded; network drives absent from GetLogicalDrives are yielded here as new
                // items with image 4.
                if (bshowmappeddrives)
                {
                    List<BaseItem> lstItemstochangeIcons = new List<BaseItem>();
                    foreach (DirectoryItem item in items)
                    {
                        if (networkDrives.Contains(item.ItemPath))
                        {
                            lstItemstochangeIcons.Add(item);
                            // Removing each matched drive leaves the list holding only network
                            // drives that are not logical drives, which the loop below adds.
                            networkDrives.Remove(item.ItemPath);
                        }
                    }

                    for (int i = 0; i < networkDrives.Count; i++)
                    {
                        DirectoryItem item = new DirectoryItem(networkDrives[i], itemRoot, 4) { IsExcluded = isExcluded };
                        //network drives added explicitly
                        items.Add(item);
                        yield return item;
                    }

                    foreach (BaseItem inetem in lstItemstochangeIcons)
                    {
                        inetem.ImageIndex = 4;
                    }
                }


            }
            else
            {

                List<BaseItem> lstItems = new List<BaseItem>();
                List<BaseItem> lstFolderItems = new List<BaseItem>();
                BaseItem pathItem = treePath.LastNode as BaseItem;

               


                if (pathItem != null)
                {
                    try
                    {
                        // The worker fills index 0 with folders and index 2 with files, so after
                        // it finishes, lstItems holds the folders and lstFolderItems holds the
                        // files.
                        ArrayList paramList = new ArrayList();
                        paramList.Add(lstItems);
                        paramList.Add(pathItem);
                        paramList.Add(lstFolderItems);

                        Thread getFilesFolders = new Thread(GetFilesFolders);

                        getFilesFolders.Start(paramList);


                        // Polls every 10 ms and pumps the message loop so the UI stays responsive
                        // while the directory is read; the lists are read only after the thread
                        // ends.
                        while (getFilesFolders.IsAlive)
                        {
                            Thread.Sleep(10);
                            Application.DoEvents();
                        }

                       

                    }
                    catch (Exception exp)
                    {

                    }
                    // Each group is sorted by name and the files are appended after the folders,
                    // giving for example [Docs, src, a.txt, b.txt].
                    lstItems = lstItems.OrderBy(x => x.Name).ToList();
                    lstFolderItems = lstFolderItems.OrderBy(x => x.Name).ToList();

                    lstItems.AddRange(lstFolderItems);

                    _itemsToRead.AddRange(lstItems);


                   


                    Util util = new Util(Util.GetLocalPath(), Application.StartupPath);

                    foreach (BaseItem item in lstItems)
                    {
                        if (item is FolderItem )
                        {

                            // Folders are checked with a suffix appended and files with their
                            // plain path; a match only sets IsExcluded, and the item is still
                            // yielded.
                            if (CheckIfExcluded(item.ItemPath + @"\\"))
                            {
                                item.IsExcluded = true;
                            }
                            item.IsDedup = false;

                        }
                        else if (item is FileItem)
                        {

                            if (CheckIfExcluded(item.ItemPath))
                            {
                                item.IsExcluded = true;
                            }
                         
                            item.IsDedup = false;
                        
                        }

                        yield return item;
                    }
                }
            }

		}

        /// <summary>
        /// Only files are leaves, so drives, folders and special items can all be expanded.
        /// </summary>
        public bool IsLeaf(TreePath treePath)
        {
            return (treePath.LastNode is FileItem);
        }

        public bool IsRoot(TreePath treePath)
        {
            return (treePath.LastNode is RootItem);
        }

        /// <summary>
        /// Worker body for GetChildren: lists the folder's entries on disk, then adds IsMissing
        /// placeholders for backup-set entries under this folder that no longer exist. An exception
        /// stops the work but keeps whatever items were already added.
        /// </summary>
        private void GetFilesFolders(Object parameter)
        {
            try
            {
                ArrayList paramlist = parameter as ArrayList;
                List<BaseItem> lstFolderItems= paramlist[0] as List<BaseItem>;
                    BaseItem pathItem= paramlist[1] as BaseItem;
                List<string> lstBackupFiles = new List<string>();
                List<BaseItem> lstItems = paramlist[2] as List<BaseItem>;
                // Backup-set files live at <local path><IBCOMMON>\<UserName>\<name>.txt with one
                // path per line; a trailing backslash marks a folder.
                string bkpSetFileName = Util.GetLocalPath() + IBCOMMON + "\\" + UserName + "\\" + BkpSetFileName + ".txt";
                string mappedbkpSetFileName = Util.GetLocalPath() + IBCOMMON + "\\" + UserName + "\\" + MappedBkpSetFileName + ".txt";
                // Either file may be absent, in which case its entries are not considered.
                if (File.Exists(bkpSetFileName))
                    lstBackupFiles = File.ReadAllLines(bkpSetFileName).ToList();
                if (File.Exists(mappedbkpSetFileName))
                    lstBackupFiles.AddRange(File.ReadAllLines(mappedbkpSetFileName).ToList());
                    // CancelThreads is checked before each entry, so cancelling returns a partial
                    // listing.
                    foreach (BriveDor.IBwin.CommonCode.FileData fd in BriveDor.IBwin.CommonCode.FastDirectoryEnumerator.EnumerateFiles(pathItem.ItemPath))
                    {
                        if (CancelThreads)
                        {
                            break;
                        }

                        if (fd.Name.Equals(".") || fd.Name.Equals(".."))
                            continue;

                        // Only the exact combination Hidden+System+Directory is skipped; a folder
                        // with any extra attribute, such as Archive, is still listed.
                        if (fd.Attributes == (FileAttributes.Hidden | FileAttributes.System | FileAttributes.Directory))
                            continue;

                        if ((fd.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            lstFolderItems.Add(new FolderItem(fd.Path, pathItem));
                        }
                        else
                        {

                            lstItems.Add(new FileItem(fd.Path, pathItem));
                        }

                    }
                    // Each missing backup-set entry under pathItem is reduced to its first path
                    // segment below pathItem, so a deeply nested missing item appears as a missing
                    // child at this level.
                    foreach (string strFileorFolder in lstBackupFiles)
                    {

                        if (strFileorFolder.EndsWith(@"\"))
                        {
                            if (!Directory.Exists(strFileorFolder))
                            {
                                string strTemp = strFileorFolder.Substring(0, strFileorFolder.Length - 1);

                                // The separator check stops sibling prefixes from matching: under
                                // C:\Data, the entry C:\Data2\x is rejected because the character
                                // after the prefix is 2, not a backslash.
                                if (strTemp.StartsWith(pathItem.ItemPath) && strTemp != pathItem.ItemPath && (pathItem.ItemPath.EndsWith(@"\") || strTemp[pathItem.ItemPath.Length] == '\\'))
                                {
                                    string path;
                                    strTemp = strTemp.Substring(pathItem.ItemPath.Length);
                                    if (strTemp.StartsWith(@"\"))
                                        strTemp = strTemp.Substring(1, strTemp.Length - 1);
                                    // Trace for pathItem C:\Data and entry C:\Data\Old\Sub\:
                                    // strTemp goes from Old\Sub to \Old\, and if C:\Data\Old does
                                    // not exist, it is added as a missing folder.
                                    if (strTemp.Contains(@"\"))
                                        strTemp = @"\" + strTemp.Substring(0, strTemp.IndexOf(@"\") + 1);
                                    else
                                        strTemp = @"\" + strTemp;

                                    if (!Directory.Exists(pathItem.ItemPath + strTemp))
                                    {

                                        string strtmp;
                                        if (pathItem.ItemPath.EndsWith(@"\"))
                                            strtmp = pathItem.ItemPath.Substring(0, pathItem.ItemPath.Length - 1);
                                        else
                                            strtmp = pathItem.ItemPath;
                                        path = (strtmp) + strTemp;
                                        if (path.EndsWith(@"\"))
                                            path = path.Substring(0, path.Length - 1);
                                        List<BaseItem> item = new List<BaseItem>();
                                        // The duplicate check keeps a single placeholder per
                                        // folder when several missing entries share that folder.
                                        if (lstFolderItems.Where(x => x.ItemPath == path).ToList().Count == 0)
                                        {
                                            lstFolderItems.Add(new FolderItem(path, pathItem) { IsMissing = true });
                                        }
                                    }

                                }
                            }
                        }
                        else
                        {
                            if (!File.Exists(strFileorFolder))
                            {
                                string strTemp = strFileorFolder;

                                if (strTemp.StartsWith(pathItem.ItemPath) && strTemp != pathItem.ItemPath && (pathItem.ItemPath.EndsWith(@"\") || strTemp[pathItem.ItemPath.Length] == '\\'))
                                {
                                    string path;
                                    strTemp = strTemp.Substring(pathItem.ItemPath.Length);
                                    if (strTemp.StartsWith(@"\"))
                                        strTemp = strTemp.Substring(1, strTemp.Length - 1);
                                    if (strTemp.Contains(@"\"))
                                        strTemp = @"\" + strTemp.Substring(0, strTemp.IndexOf(@"\") + 1);
                                    else
                                        strTemp = @"\" + strTemp;

                                    // A file entry directly under pathItem, such as C:\Data\a.txt,
                                    // yields \a.txt and becomes a missing FileItem. A deeper one,
                                    // such as C:\Data\Old\b.txt, yields \Old\ and adds a missing
                                    // folder only when C:\Data\Old does not exist.
                                    if (!Directory.Exists(pathItem.ItemPath + strTemp) ||
                                        !strTemp.EndsWith(@"\"))
                                    {
                                        if (!strTemp.EndsWith(@"\"))
                                        {
                                            if (!File.Exists(pathItem.ItemPath + strTemp))
                                            {
                                                lstItems.Add(new FileItem(pathItem.ItemPath + strTemp, pathItem) { IsMissing = true });
                                            }
                                        }
                                        else
                                        {
                                            string strtmp;
                                            if (pathItem.ItemPath.EndsWith(@"\"))
                                                strtmp = pathItem.ItemPath.Substring(0, pathItem.ItemPath.Length - 1);
                                            else
                                                strtmp = pathItem.ItemPath;

                                            path = (strtmp) + strTemp;
                                            if (path.EndsWith(@"\"))
                                                path = path.Substring(0, path.Length - 1);
                                            List<BaseItem> item = new List<BaseItem>();
                                            if (lstFolderItems.Where(x => x.ItemPath == path).ToList().Count == 0)
                                            {
                                                lstFolderItems.Add(new FolderItem(path, pathItem) { IsMissing = true });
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
                // Exceptions stay on this worker thread, so they are written to the trace instead
                // of reaching GetChildren.
                objUtil.Write_Trace(ex.ToString());
            }
        }


        #endregion
        /// <summary>
        /// Declared for ITreeModel; this class itself raises none of these events.
        /// </summary>
        public event EventHandler<TreeModelEventArgs> NodesChanged;
        public event EventHandler<TreeModelEventArgs> NodesInserted;
        public event EventHandler<TreeModelEventArgs> NodesRemoved;
        public event EventHandler<TreePathEventArgs> StructureChanged;
    }



    
}
