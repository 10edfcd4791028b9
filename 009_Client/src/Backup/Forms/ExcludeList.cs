/*
 * Shows and edits the backup exclude lists in a borderless, draggable and resizable dialog with
 * two check-box list views: one for full paths and one for partial file or folder names. On load
 * it clears both lists and adds built-in folders: the Windows folder, the program folder and, on
 * Windows Vista or later, several profile folders. It then merges in the saved text files, whose
 * lines are a path followed by a one-character check flag, and snapshots both lists into
 * dictionaries. Saving compares the lists with those snapshots and, only when something differs,
 * rewrites the files, takes a new snapshot and sends a settings command over TCP. A settings or
 * lock message received over TCP reloads everything on the UI thread. A lock flag read from the
 * remote-manage settings blocks saving while the partial-name tab is shown.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IDComponent.Utility;
using System.IO;
using UserControls;
using UserControls.Utility;
using IDComponent.AppResource;
using IDComponent.TCP;
using IDComponent.MFTEnumeration;
using Client.Forms;

namespace Backup.Forms
{
    /// <summary>
    /// Borderless dialog derived from RoundEdgedForm. Its state lives in the two list views and in
    /// the three snapshot dictionaries, and LoadExcludeData always ends by refreshing those
    /// snapshots, so later change checks start from what was just read.
    /// </summary>
    public class ExcludeList : UserControls.RoundEdgedForm
    {
        #region Properties

        #endregion

        #region Declarations

        /// <summary>
        /// Used with ReleaseCapture in ExcludeList_MouseDown to send a non-client left-button-down
        /// on the caption, so Windows starts moving this borderless form.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Releases the mouse capture the control took on mouse-down, so the window manager can
        /// take over the drag started by the following SendMessage.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool ReleaseCapture();

        /// <summary>
        /// Logging, file and settings helper built in the constructor from the log path, the
        /// executable path and the current profile name stripped of special characters. All file
        /// reads, appends and trace writes in this form go through it.
        /// </summary>
        IDComponent.Utility.Util objUtil;
        /// <summary>
        /// Number of built-in rows in lvwExclFullPath after LoadDefaultExcludes. Rows whose index
        /// is below it cannot be removed by the Delete key or the Delete menu item. Example: 7
        /// defaults means indexes 0 to 6 are kept and index 7 onward can be removed.
        /// </summary>
        int nDefaultCount;

        /// <summary>
        /// Supplies sAppPath, where the lists are read from, sLogPath, where SaveExcludes writes
        /// them, and sUsername for the lock and settings calls.
        /// </summary>
        Client.Utility.GlobalOperation GlobalOp;
        public bool IsEnumRunning { get; set; }
        /// <summary>
        /// Set only by UpdateExcludeLockSettings from the remote-manage lock string. Together with
        /// the partial-name radio button, it decides whether the Save click is refused.
        /// </summary>
        public bool IsExcludeLocked { get; set; }

        /// <summary>
        /// Resource value used as the subfolder inserted between the application or log path and
        /// every exclude file name.
        /// </summary>
        string IBCOMMON = string.Empty;
        /// <summary>
        /// Partial-name entry taken from the StrPortablePath resource. LoadNonDefaultExcludes makes
        /// sure it is in the partial list, with spaces removed.
        /// </summary>
        string strPortablePath = string.Empty;
        string strPortable = string.Empty;
        /// <summary>
        /// Resource-provided file name that LoadNonDefaultExcludes appends the portable path entry
        /// to.
        /// </summary>
        string EXLUDE_PARTIALFOLDERPATH = string.Empty;
        /// <summary>
        /// IDRIVEAPPLICATION and AppID steer SaveExcludes and mnuExclDeletePartPath. When
        /// IDRIVEAPPLICATION is 4, every non-file item is written to the folder file. AppID selects
        /// which partial items may be deleted.
        /// </summary>
        int IDRIVEAPPLICATION = 1;
        string AppID = "1";

        /// <summary>
        /// Message and hit-test codes sent by ExcludeList_MouseDown: a left-button press on the
        /// caption area, which makes Windows move the form.
        /// </summary>
        const int WM_NCLBUTTONDOWN = 0xA1;
        const int HT_CAPTION = 0x2;
        /// <summary>
        /// Width in pixels of the border band that WndProc reports as resize edges and corners.
        /// </summary>
        const int cGrip = 8;

        /// <summary>
        /// Snapshots of the last loaded or saved state, keyed by item text, with the check state as
        /// value. The three dictionaries hold full-path items, partial file items and partial
        /// folder items. IsExcludeListChanged compares the live lists against them.
        /// </summary>
        Dictionary<string, bool> dictExcludeItems = new Dictionary<string, bool>();
        Dictionary<string, bool> dictPartialExcludeFileItems = new Dictionary<string, bool>();
        Dictionary<string, bool> dictPartialExcludeFolderItems = new Dictionary<string, bool>();
                
        string ELMERAIDRIVE = string.Empty;

        /// <summary>
        /// Holds one row's text, kind and check state while a column click rebuilds a list. Being a
        /// struct, each Add stores a copy, so a single instance can be reused for every row.
        /// </summary>
        private struct ExclItems
        {
            public string strItemName;
            public bool bIsFile;
            public bool bIsChecked;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// InitializeComponent must run first, because the localization calls and every later
        /// handler use the controls it creates. The TCP handler subscribed here is removed again in
        /// Dispose.
        /// </summary>
        public ExcludeList()
        {
            InitializeComponent();

            GlobalOp = new Client.Utility.GlobalOperation();
            objUtil = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath, IDComponent.Utility.Util.StripSpecialChars(IDComponent.Utility.Util.GetCurrentProfilename()));
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            EXLUDE_PARTIALFOLDERPATH = ResourceDictionary.Resources.GetResource("ExclPartFldPath");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            
            strPortable = IDComponent.Utility.Util.ProductName;

            // The resource is tested for a non-empty value before it is copied. Otherwise
            // strPortablePath keeps its initial value.
            if (ResourceDictionary.Resources.GetResource("StrPortablePath").Length > 0)
            {                
                strPortablePath = ResourceDictionary.Resources.GetResource("StrPortablePath");
            }

            // Subscribes to the shared TCP client. The handler checks InvokeRequired because
            // messages may arrive on a thread other than the UI thread.
            TCPClientWrapper.Instance.MessageReceived += new MessageReceivedEventHandler(Instance_MessageReceived);

            // Applies localized text to the form's controls and to both context menus.
            LocalizationUtility.RenderControls(this);
            LocalizationUtility.RenderContextMenuControls(mnu_lvwExclFullPath);
            LocalizationUtility.RenderContextMenuControls(mnu_lvwExclPartPath);
        }
        #endregion

        /// <summary>
        /// Only remote settings and lock commands trigger a reload; every other message is ignored.
        /// Invoke blocks the calling thread until LoadExcludeData has finished on the UI thread, so
        /// the list views are only touched from the thread that owns them.
        /// </summary>
        void Instance_MessageReceived(object sender, TCPMessage message)
        {
            if (message is RemoteManageSettingsCommand || message is RemoteManageLockCommand)
            {
                if (lvwExclFullPath.InvokeRequired)
                {
                    Invoke((MethodInvoker)delegate { LoadExcludeData(); });
                }
                else
                {
                    LoadExcludeData();
                }
            }
        }

        #region Control Events

        /// <summary>
        /// Rebuilds both lists from scratch in a fixed order. Defaults come first, so that
        /// nDefaultCount counts only them. Saved entries follow, and their check flags override the
        /// defaults' check state. Then the snapshot for change detection is taken, and finally the
        /// lock icon is updated. Unsaved edits in either list are discarded.
        /// </summary>
        private void LoadExcludeData()
        {
            //clear list
            lvwExclFullPath.Items.Clear();
            lvwExclPartPath.Items.Clear();
            //Load default exclude files
            LoadDefaultExcludes();
            //load non default files
            LoadNonDefaultExcludes();
            ReloadExcludeItems();
            UpdateExcludeLockSettings();
        }
        /// <summary>
        /// Runs the same full reload used for remote updates when the form first loads.
        /// </summary>
        private void ExcludeList_Load(object sender, EventArgs e)
        {
            LoadExcludeData();
        }

        /// <summary>
        /// Reads the lock string for the current user. When it is at least 22 characters long, a
        /// '1' at index 9 marks the exclude list locked; a missing or shorter string leaves
        /// IsExcludeLocked unchanged. The lock image on the Save button shows only when locked and
        /// the partial-name tab is selected. The button is then invalidated so the change is
        /// painted at once.
        /// </summary>
        public void UpdateExcludeLockSettings()
        {
            // Local instance used only for sUsername; it hides the field of the same name inside
            // this method.
            Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();

            string Lockstring = objUtil.GetRemoteManageLockSettings(GlobalOp.sUsername);
            if (!String.IsNullOrEmpty(Lockstring) && Lockstring.Length >= 22)
            {
                IsExcludeLocked = Lockstring[9] == '1' ? true : false;
            }
            if (PREF_EXCLUDE_LSTVIEW_HEADER2.Checked && IsExcludeLocked)
            {
                CSTBTNSAVECHANGES.ImageStyle.ShowImage = true;
            }
            else
            {
                CSTBTNSAVECHANGES.ImageStyle.ShowImage = false;
            }
            CSTBTNSAVECHANGES.Invalidate();
        }


        /// <summary>
        /// This is the only method used to load all the
        /// files and folders which needs to be excluded
        /// from backup process
        /// </summary>
        private void LoadDefaultExcludes()
        {
            // Each call resolves one known folder and adds it, checked, as a folder row unless an
            // equal entry is already there. A major version above 5 is Windows Vista or later,
            // where the application, All Users and profile media folders are added as well.
            try
            {
                //Load files and folders present in Windows directory
                ReadAndLoadDefExData("ExcludeOption.txt", ref lvwExclFullPath, "WinDir", true);

                //load IBFLD_FOLDER
                ReadAndLoadDefExData("ExcludeOption.txt", ref lvwExclFullPath, "IBFLD", true);
                
                //For Vista Operating System
                if (Environment.OSVersion.Version.Major > 5)
                {
                    //load IBFLD_FOLDER
                    ReadAndLoadDefExData("ExcludeOption.txt", ref lvwExclFullPath, "IBFLD_APP", true);

                    //load IBFLD_FOLDER
                    ReadAndLoadDefExData("ExcludeOption.txt", ref lvwExclFullPath, "IBFLD_ALLUSERS", true);

                    //load Music files and folders
                    ReadAndLoadDefExData("ExcludeOption.txt", ref lvwExclFullPath, "VistaMusic", true);

                    //load Video files and folders
                    ReadAndLoadDefExData("ExcludeOption.txt", ref lvwExclFullPath, "VistaVideos", true);

                    //load Picture files and folders
                    ReadAndLoadDefExData("ExcludeOption.txt", ref lvwExclFullPath, "VistaPictures", true);
                }

                // Recorded after all defaults and before any saved entry is added, so it marks the
                // boundary between protected built-in rows and user rows. If an exception stops
                // loading early, the field keeps its previous value.
                nDefaultCount = lvwExclFullPath.Items.Count;
            }
            catch (Exception ex)
            {
                // The failure is only traced; LoadExcludeData goes on to load the non-default
                // entries.
                objUtil.Write_Trace("Error in Settings.LoadDefaultExcludes: " + ex.Message);
            }
        }



        /// <summary>
        /// This method read & load it to the list views 
        /// all the files and folders which are added by 
        /// the user to exclude from backup process
        /// </summary>
        private void LoadNonDefaultExcludes()
        {
            try
            {
                //Setting the small imagelist for the files and directory
                lvwExclFullPath.SmallImageList = imageListFilesDir;
                // Both lists share one image list, so an image index means the same kind of item
                // in each.
                lvwExclPartPath.SmallImageList = imageListFilesDir;

                // ExcludeOption.txt holds the saved check flags for full-path folders, built-in
                // ones included. When it does not exist, every row present so far is set checked.
                if (File.Exists(GlobalOp.sAppPath + IBCOMMON + "\\ExcludeOption.txt"))
                {
                    ReadAndLoadNonDefExData("ExcludeOption.txt", ref lvwExclFullPath, true);
                }
                else
                {
                    //Enabling New Items (default files) by default
                    for (int index = 0; index < lvwExclFullPath.Items.Count; index++)
                    {
                        lvwExclFullPath.Items[index].Checked = true;
                    }
                }


                // Full-path file entries go into the same list as folders but are matched only
                // against file rows. The partial folder names, then the partial file names, fill
                // lvwExclPartPath.
                ReadAndLoadNonDefExData("ExcludeFileFullpath.txt", ref lvwExclFullPath, false);

                ReadAndLoadNonDefExData("ExcludeWldFld.txt", ref lvwExclPartPath, true);

                ReadAndLoadNonDefExData("ExcludeWldFile.txt", ref lvwExclPartPath, false);


                // Ensures the portable path, with spaces removed, is in the partial list, tested
                // by item key. When it is missing, it is appended with flag 1 to the
                // resource-named file, preceded by a newline only when the list already has
                // entries. It is then added checked with image index 1.
                if (!(lvwExclPartPath.Items.ContainsKey(strPortablePath.Replace(" ", string.Empty))))
                {
                    string sPartialFolderPath = string.Empty;
               
                    if (lvwExclPartPath.Items.Count > 0)
                    {
                        sPartialFolderPath = Environment.NewLine + strPortablePath.Replace(" ", string.Empty) + "1";
                    }
                    else
                    {
                        sPartialFolderPath = strPortablePath.Replace(" ", string.Empty) + "1";
                    }                       
                        objUtil.File_WriteAppend(GlobalOp.sAppPath + IBCOMMON + "\\", EXLUDE_PARTIALFOLDERPATH, sPartialFolderPath, true, true, 0, Encoding.Unicode);                        
                        lvwExclPartPath.Items.Add(strPortablePath.Replace(" ", string.Empty),1).Checked = true; 
                }                
            }            
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.LoadNonDefaultExcludes: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads one saved list file and merges it into lstExclude. Lines are split on CR and LF
        /// with empty pieces dropped, so CR, LF or CRLF endings all work. The last character of
        /// each line is the check flag and the rest is the path: "C:\Data1" gives row "C:\Data"
        /// checked, and "C:\Data0" gives it unchecked. bFolder chooses the image for new rows and
        /// which kind of existing row a line is matched against. If Read_File returns false,
        /// nothing changes.
        /// </summary>
        private void ReadAndLoadNonDefExData(string sFileName, ref ListView lstExclude, Boolean bFolder)
        {

            char[] trimchar = { '\r', '\n' };          // for trim '\r' & '\n'
            string strTempString = string.Empty;
            string strReadFile = string.Empty;

            try
            {
                if (objUtil.Read_File(GlobalOp.sAppPath + IBCOMMON + "\\", sFileName, ref strReadFile) == true)
                {
                    string[] arrString = strReadFile.Split(trimchar, StringSplitOptions.RemoveEmptyEntries);  //Split on '\r' & '\n'

                    for (int iCount = 0; iCount < arrString.Length; iCount++)
                    {
                        if (!string.IsNullOrEmpty(arrString[iCount]) && arrString[iCount].Length > 0)
                        {
                            // Drops the trailing flag character; a one-character line leaves an
                            // empty path.
                            strTempString = arrString[iCount].Substring(0, arrString[iCount].Length - 1);

                            // Counts of folder and file rows, used only by the condition below.
                            int folderCount = lstExclude.Items.Cast<ListViewItem>().Where(item => item.ImageIndex == (int)LstViewImageFlag.FOLDERIMAGE).Count();
                            int fileCount = lstExclude.Items.Cast<ListViewItem>().Where(item => item.ImageIndex == (int)LstViewImageFlag.FILEIMAGE).Count();

                            // A line becomes a new row when no row of the same kind, told apart by
                            // image index, already has this text. The first clause covers the case
                            // where no row of any kind has it. Otherwise, the matching row of the
                            // same kind only takes the saved check flag. This is how built-in
                            // folders get their saved check state from ExcludeOption.txt without
                            // being duplicated.
                            if ((!lstExclude.Items.Cast<ListViewItem>().Any(item => item.Text == strTempString)) ||
                                ((!bFolder) && ((fileCount == 0) || (fileCount > 0 && (!lstExclude.Items.Cast<ListViewItem>().Where(item => item.ImageIndex == (int)LstViewImageFlag.FILEIMAGE).Any(item => item.Text == strTempString))))) ||
                                ((bFolder) && ((folderCount == 0) || (folderCount > 0 && (!lstExclude.Items.Cast<ListViewItem>().Where(item => item.ImageIndex == (int)LstViewImageFlag.FOLDERIMAGE).Any(item => item.Text == strTempString)))))
                               )
                            {
                                // Full-path entries need more than one non-blank character, and
                                // partial entries need at least one; shorter lines are skipped.
                                // Lines read from any other file name are never added, though they
                                // can still update existing rows through the else branch.
                                if (((sFileName == "ExcludeOption.txt" || sFileName == "ExcludeFileFullpath.txt") && strTempString.Trim().Length > 1) ||
                                    ((sFileName == "ExcludeWldFld.txt" || sFileName == "ExcludeWldFile.txt") && strTempString.Trim().Length > 0))
                                {                                                                                                     
                                    // Key and text are both the path, so Items.ContainsKey and the
                                    // text comparisons above look at the same value. The row is
                                    // checked when the flag is '1'; any other flag leaves it
                                    // unchecked.
                                    lstExclude.Items.Add(strTempString, strTempString, bFolder == false ? (int)LstViewImageFlag.FILEIMAGE : (int)LstViewImageFlag.FOLDERIMAGE).Checked = arrString[iCount].Substring(arrString[iCount].Length - 1, 1) == "1" ? true : false;
                                }
                            }
                            else
                            {
                                // Reaching this branch means a row of the requested kind with this
                                // text exists, so the lookup below finds it.
                                ListViewItem foundItem = null;

                                if (bFolder)
                                {
                                    foundItem = lstExclude.Items.Cast<ListViewItem>().Where(item => item.ImageIndex == (int)LstViewImageFlag.FOLDERIMAGE && item.Text == strTempString).FirstOrDefault();
                                }
                                else
                                {
                                    foundItem = lstExclude.Items.Cast<ListViewItem>().Where(item => item.ImageIndex == (int)LstViewImageFlag.FILEIMAGE && item.Text == strTempString).FirstOrDefault();
                                }

                                if (foundItem != null)
                                {
                                    // The saved flag overrides the state set when the row was
                                    // first added. For example, a built-in folder added checked
                                    // becomes unchecked for a line ending in '0'.
                                    foundItem.Checked = arrString[iCount].Substring(arrString[iCount].Length - 1, 1) == "1" ? true : false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.ReadAndLoadNonDefExData: " + ex.Message);
            }           
        }

        

        /// <summary>
        /// Resolves one known folder from sIniKey and adds it to lvwExclFullPath as a checked
        /// folder row, whichever list is passed in. An unknown key leaves the path empty, so
        /// nothing is added.
        /// </summary>
        private void ReadAndLoadDefExData(string sFileName, ref ListView lstExclude, string sIniKey, bool bFolder)
        {
            string strTempString = "";
            string strMyMusic = "";
            object objRegRootPath = null;

            try
            {				
                switch (sIniKey)
                {
                    case "WinDir":
                        // sIniKey is lowercased, so the "windir" environment variable is read. If
                        // the variable is absent, ToString on the null result throws, and the
                        // catch below traces it.
                        strTempString = Environment.GetEnvironmentVariable(sIniKey.ToLowerInvariant()).ToString();
                        break;
                        
                    case "Temp":				
                        strTempString = Path.GetTempPath().ToString();
                        break;
                        
                    case "IBFLD":
                        // The folder that contains the running executable.
                        strTempString = Path.GetDirectoryName(Application.ExecutablePath).ToString();
                        break;
                    
                    case "TempIntDir":
                        strTempString = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache).ToString();
                        break;
                        
                    case "Cookies":
                        strTempString = Environment.GetFolderPath(Environment.SpecialFolder.Cookies).ToString();
                        break;
                    case "IBFLD_APP":
                        // The application data path from GlobalOperation, the same base that the
                        // saved lists are read from.
                        strTempString = GlobalOp.sAppPath;                        
                        break;                        
                    case "IBFLD_ALLUSERS":                        
                        // Takes the parent of the user profile and appends "All Users": for
                        // example, "C:\Users\X" gives "C:\Users\All Users".
                        string StrUserProfilePath = Environment.GetEnvironmentVariable("UserProfile");
                        var strAllUsers = StrUserProfilePath.Substring(0, StrUserProfilePath.LastIndexOf("\\")) + "\\All Users";
                        strTempString = strAllUsers;
                        break;
                    case "VistaMusic":
                        // The Personal folder is read from the current user's Shell Folders key,
                        // and from the machine key if that value is missing. A trailing backslash
                        // is trimmed before "My Music" is appended. If neither value exists, the
                        // result is just "\My Music", which is still long enough to be added.
                        objRegRootPath = IDComponent.Utility.Util.ReadFromRegistry("HKEY_CURRENT_USER", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Personal");
                        if (objRegRootPath != null)
                        {
                            strMyMusic = objRegRootPath.ToString();
                        }
                        else
                        {
                            objRegRootPath = IDComponent.Utility.Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Personal");
                            if (objRegRootPath != null)
                            {
                                strMyMusic = objRegRootPath.ToString();
                            }
                        }

                        if (!String.IsNullOrEmpty(strMyMusic) && strMyMusic.EndsWith(@"\"))
                        {
                            strMyMusic = strMyMusic.TrimEnd('\\');
                        }

                        strTempString = strMyMusic + "\\My Music";
                        break;

                    // Same two-key lookup as the music case, with "My Videos" appended; strMyMusic
                    // only holds the Personal path here.
                    case "VistaVideos":
                        objRegRootPath = IDComponent.Utility.Util.ReadFromRegistry("HKEY_CURRENT_USER", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Personal");
                        if (objRegRootPath != null)
                        {
                            strMyMusic = objRegRootPath.ToString();
                        }
                        else
                        {
                            objRegRootPath = IDComponent.Utility.Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Personal");
                            if (objRegRootPath != null)
                            {
                                strMyMusic = objRegRootPath.ToString();
                            }
                        }

                        if (!String.IsNullOrEmpty(strMyMusic) && strMyMusic.EndsWith(@"\"))
                        {
                            strMyMusic = strMyMusic.TrimEnd('\\');
                        }

                        strTempString = strMyMusic + "\\My Videos";
                        break;

                    // Same lookup again, ending in "My Pictures".
                    case "VistaPictures":
                        objRegRootPath = IDComponent.Utility.Util.ReadFromRegistry("HKEY_CURRENT_USER", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Personal");
                        if (objRegRootPath != null)
                        {
                            strMyMusic = objRegRootPath.ToString();
                        }
                        else
                        {
                            objRegRootPath = IDComponent.Utility.Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Personal");
                            if (objRegRootPath != null)
                            {
                                strMyMusic = objRegRootPath.ToString();
                            }
                        }

                        if (!String.IsNullOrEmpty(strMyMusic) && strMyMusic.EndsWith(@"\"))
                        {
                            strMyMusic = strMyMusic.TrimEnd('\\');
                        }

                        strTempString = strMyMusic + "\\My Pictures";
                        break;

                    case "VistaApplicationData":
                        // Reads the "Local AppData" value instead of Personal, with the same
                        // user-then-machine fallback, and appends "Application Data".
                        objRegRootPath = IDComponent.Utility.Util.ReadFromRegistry("HKEY_CURRENT_USER", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Local AppData");
                        if (objRegRootPath != null)
                        {
                            strMyMusic = objRegRootPath.ToString();
                        }
                        else
                        {
                            objRegRootPath = IDComponent.Utility.Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Local AppData");
                            if (objRegRootPath != null)
                            {
                                strMyMusic = objRegRootPath.ToString();
                            }
                        }

                        if (!String.IsNullOrEmpty(strMyMusic) && strMyMusic.EndsWith(@"\"))
                        {
                            strMyMusic = strMyMusic.TrimEnd('\\');
                        }

                        strTempString = strMyMusic + "\\Application Data";
                        break;
                }

                //store to the listview
                if (!string.IsNullOrEmpty(strTempString) && !lvwExclFullPath.Items.Cast<ListViewItem>().Any(item => (item.Text.TrimEnd('\\') == strTempString.TrimEnd('\\'))))
                {
                    // Duplicates were found ignoring trailing backslashes on both sides, so
                    // "C:\Windows\" and "C:\Windows" count as one. The stored text also has its
                    // trailing backslashes removed.
                    if (strTempString.EndsWith(@"\"))
                    {
                        strTempString = strTempString.TrimEnd('\\');
                    }
                    // A bare "\" trims to empty and a one-character path is refused. Key and text
                    // are both the path, so ContainsKey lookups match the text.
                    if (strTempString.Trim().Length > 1)
                    {
                        lvwExclFullPath.Items.Add(strTempString, strTempString, (int)LstViewImageFlag.FOLDERIMAGE).Checked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.ReadAndLoadDefExData: " + ex.Message);
            }
        }



        /// <summary>
        /// Lets the user drag the borderless form by pressing on its background or on the title
        /// panel, which is wired to the same handler.
        /// </summary>
        private void ExcludeList_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Closes without saving, so any unsaved edits are dropped.
        /// </summary>
        private void pic_Close_Click(object sender, EventArgs e)
        {
            try
            {
              
                this.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Answers WM_NCHITTEST with resize hit codes for points within cGrip pixels of the client
        /// edges, so the borderless form can be resized from its edges and corners. Corners are
        /// tested before edges, so a point near two edges gets the diagonal code. Example with the
        /// designer size 546 by 404 and cGrip 8: point (540, 400) has X &gt;= 538 and Y &gt;= 396,
        /// giving bottom-right. Point (540, 200) meets only the right-edge test. Other points fall
        /// through to the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x84)
            {  // Trap WM_NCHITTEST
                // LParam packs screen coordinates. The low 16 bits are X, cast to short so
                // negative values on monitors left of the primary keep their sign. The arithmetic
                // shift gives Y with its sign. Both are converted to client coordinates before the
                // tests.
                Point pos = new Point((short)(m.LParam.ToInt32() & 0xffff), m.LParam.ToInt32() >> 16);
                pos = this.PointToClient(pos);
                if (pos.X >= this.ClientSize.Width - cGrip && pos.Y >= this.ClientSize.Height - cGrip)
                {
                    m.Result = (IntPtr)17; // HTBOTTOMRIGHT
                    return;
                }
                if (pos.X >= this.ClientSize.Width - cGrip && pos.Y <= cGrip)
                {
                    m.Result = (IntPtr)14; // HTTOPRIGHT
                    return;
                }
                if (pos.X <= cGrip && pos.Y <= cGrip)
                {
                    m.Result = (IntPtr)13; // HTTOPLEFT
                    return;
                }
                if (pos.X <= cGrip && pos.Y >= this.ClientSize.Height - cGrip)
                {
                    m.Result = (IntPtr)16; // HTBOTTOMLEFT
                    return;
                }
                if (pos.X >= this.ClientSize.Width - cGrip)
                {
                    m.Result = (IntPtr)11; // HTRIGHT
                    return;
                }
                if (pos.X <= cGrip)
                {
                    m.Result = (IntPtr)10; // HTLEFT
                    return;
                }
                if (pos.Y <= cGrip)
                {
                    m.Result = (IntPtr)12; // HTTOP
                    return;
                }
                if (pos.Y >= this.ClientSize.Height - cGrip)
                {
                    m.Result = (IntPtr)15; // HTBOTTOM
                    return;
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Invalidates the whole form on resize so everything is repainted at the new size.
        /// </summary>
        private void ExcludeList_Resize(object sender, EventArgs e)
        {
            try
            {
                this.Invalidate();
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Reports whether either list differs from the snapshot taken by ReloadExcludeItems. Each
        /// list becomes a text-to-check-state dictionary, compared with Except in both directions,
        /// so an added row, a removed row or a changed check mark all count. Example: snapshot {A:
        /// checked} and current {A: unchecked} makes Except yield one pair, so the result is true.
        /// Two rows with the same text make ToDictionary throw, and the method then returns false.
        /// </summary>
        private bool IsExcludeListChanged()
        {

            try
            {
                Dictionary<string, bool> dictExclude = lvwExclFullPath.Items.Cast<ListViewItem>().ToDictionary(item => item.Text, item => item.Checked);
                Dictionary<string, bool> dictExclPartialFileItems = lvwExclPartPath.Items.Cast<ListViewItem>().Where(item => item.ImageIndex == (int)LstViewImageFlag.FILEIMAGE).ToDictionary(item => item.Text, item => item.Checked);
                Dictionary<string, bool> dictExclPartialFolderItems = lvwExclPartPath.Items.Cast<ListViewItem>().Where(item => item.ImageIndex == (int)LstViewImageFlag.FOLDERIMAGE).ToDictionary(item => item.Text, item => item.Checked);

                if (((dictExclude.Except(dictExcludeItems).Count()) > 0) || ((dictExcludeItems.Except(dictExclude).Count()) > 0) || ((dictExclPartialFileItems.Except(dictPartialExcludeFileItems).Count()) > 0) || ((dictPartialExcludeFileItems.Except(dictExclPartialFileItems).Count()) > 0) || ((dictExclPartialFolderItems.Except(dictPartialExcludeFolderItems).Count()) > 0) || ((dictPartialExcludeFolderItems.Except(dictExclPartialFolderItems).Count()) > 0))
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Takes the snapshot that IsExcludeListChanged compares against; it runs after a load and
        /// after a save. Partial rows are split by file or folder image, so a row with any other
        /// image is in neither partial snapshot. On duplicate texts ToDictionary throws and the
        /// exception is swallowed: the dictionary being rebuilt stays cleared and the later ones
        /// keep their old content.
        /// </summary>
        void ReloadExcludeItems()
        {
            try
            {
                dictExcludeItems.Clear();
                dictExcludeItems = lvwExclFullPath.Items.Cast<ListViewItem>().ToDictionary(item => item.Text, item => item.Checked);


                dictPartialExcludeFileItems.Clear();
                dictPartialExcludeFileItems = lvwExclPartPath.Items.Cast<ListViewItem>().Where(item => item.ImageIndex == (int)LstViewImageFlag.FILEIMAGE).ToDictionary(item => item.Text, item => item.Checked);

                dictPartialExcludeFolderItems.Clear();
                dictPartialExcludeFolderItems = lvwExclPartPath.Items.Cast<ListViewItem>().Where(item => item.ImageIndex == (int)LstViewImageFlag.FOLDERIMAGE).ToDictionary(item => item.Text, item => item.Checked);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the lists back only when IsExcludeListChanged reports a difference. It returns
        /// true both then and when nothing changed, and false only when writing throws. Each file
        /// is deleted and rebuilt by appending one Unicode line per row: the text, then '1' or '0',
        /// then a CR, the format ReadAndLoadNonDefExData splits on. After writing, the snapshot is
        /// refreshed and a settings command is sent over TCP.
        /// </summary>
        private bool SaveExcludes()
        {
            if (IsExcludeListChanged())
            {

                try
                {
                    string ExcldWldFld = "ExcludeWldFld.txt";
                    string ExcldWldFile = "ExcludeWldFile.txt";


                    // Full-path file rows go to ExcludeFileFullpath.txt and folder rows to
                    // ExcludeOption.txt, in list order. Rows with neither image are skipped unless
                    // IDRIVEAPPLICATION is 4, in which case they go to ExcludeOption.txt.
                    IDComponent.Utility.Util.Delete(false, GlobalOp.sLogPath + IBCOMMON + "\\ExcludeFileFullpath.txt");
                    IDComponent.Utility.Util.Delete(false, GlobalOp.sLogPath + IBCOMMON + "\\ExcludeOption.txt");

                    //FULL PATH
                    foreach (ListViewItem item in lvwExclFullPath.Items)
                    {
                        if (item.ImageIndex == (int)LstViewImageFlag.FILEIMAGE)
                        {
                            if (item.Checked)
                            {
                                objUtil.WriteFile_Append(GlobalOp.sLogPath + IBCOMMON + "\\", "ExcludeFileFullpath.txt", item.Text + "1\r", Encoding.Unicode);
                            }
                            else
                            {
                                objUtil.WriteFile_Append(GlobalOp.sLogPath + IBCOMMON + "\\", "ExcludeFileFullpath.txt", item.Text + "0\r", Encoding.Unicode);
                            }
                        }
                        else if (item.ImageIndex == (int)LstViewImageFlag.FOLDERIMAGE || IDRIVEAPPLICATION == 4)
                        {
                            if (item.Checked)
                            {
                                objUtil.WriteFile_Append(GlobalOp.sLogPath + IBCOMMON + "\\", "ExcludeOption.txt", item.Text + "1\r", Encoding.Unicode);
                            }
                            else
                            {
                                objUtil.WriteFile_Append(GlobalOp.sLogPath + IBCOMMON + "\\", "ExcludeOption.txt", item.Text + "0\r", Encoding.Unicode);
                            }
                        }
                    }

                    // Partial names follow the same rule: file rows go to ExcludeWldFile.txt and
                    // folder rows to ExcludeWldFld.txt.
                    IDComponent.Utility.Util.Delete(false, GlobalOp.sLogPath + IBCOMMON + "\\ExcludeWldFile.txt");
                    IDComponent.Utility.Util.Delete(false, GlobalOp.sLogPath + IBCOMMON + "\\ExcludeWldFld.txt");
                    
                    //PARTIAL
                    foreach (ListViewItem item in lvwExclPartPath.Items)
                    {
                        if (item.ImageIndex == (int)LstViewImageFlag.FILEIMAGE)
                        {
                            if (item.Checked)
                            {
                                objUtil.WriteFile_Append(GlobalOp.sLogPath + IBCOMMON + "\\", ExcldWldFile, item.Text + "1\r", Encoding.Unicode);
                            }
                            else
                            {
                                objUtil.WriteFile_Append(GlobalOp.sLogPath + IBCOMMON + "\\", ExcldWldFile, item.Text + "0\r", Encoding.Unicode);
                            }
                        }
                        else if (item.ImageIndex == (int)LstViewImageFlag.FOLDERIMAGE || IDRIVEAPPLICATION == 4)
                        {
                            if (item.Checked)
                            {
                                objUtil.WriteFile_Append(GlobalOp.sLogPath + IBCOMMON + "\\", ExcldWldFld, item.Text + "1\r", Encoding.Unicode);
                            }
                            else
                            {
                                objUtil.WriteFile_Append(GlobalOp.sLogPath + IBCOMMON + "\\", ExcldWldFld, item.Text + "0\r", Encoding.Unicode);
                            }
                        }
                    }

                    // The snapshot is taken only after writing, so later change checks compare
                    // against what was just written and a second save with no edits writes
                    // nothing.
                    ReloadExcludeItems();
                    TCPClientWrapper.Instance.SendMessage(new RemoteManageSettingsCommand(GlobalOp.sUsername, IDComponent.Utility.Util.GetCurrentProfilename(), string.Empty, string.Empty, string.Empty, false));
                }
                catch (Exception ex)
                {
                    // A failure part way through leaves the files partly rewritten and the
                    // snapshot unchanged. The false result makes the Save click skip the popup and
                    // refresh messages.
                    objUtil.Write_Trace("Error in Settings.SaveExcludes: " + ex.Message);
                    return false;
                }
            }
            return true;
        }

        #region lvwExclFullPath Events

        /// <summary>
        /// Rebuilds the full-path list with all folder rows first and all file rows after, keeping
        /// the original order within each group and each row's check state. Example: file A, folder
        /// B, file C becomes B, A, C. Because the struct is reused, a row whose image is neither
        /// file nor folder keeps the kind of the row before it, or folder if it is first.
        /// </summary>
        private void lvwExclFullPath_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            List<ExclItems> lstExclItems = new List<ExclItems>();
            try
            {
                ExclItems objExclItems = new ExclItems();
                foreach (ListViewItem item in lvwExclFullPath.Items)
                {
                    objExclItems.strItemName = item.Text;
                    objExclItems.bIsChecked = item.Checked;
                    if (item.ImageIndex == (int)LstViewImageFlag.FILEIMAGE)
                    {
                        objExclItems.bIsFile = true;
                    }
                    else if (item.ImageIndex == (int)LstViewImageFlag.FOLDERIMAGE)
                    {
                        objExclItems.bIsFile = false;
                    }
                    lstExclItems.Add(objExclItems);
                }
                lvwExclFullPath.Items.Clear();
                lvwExclFullPath.SmallImageList = imageListFilesDir;
                foreach (ExclItems myObjKey in lstExclItems)
                {
                    if (myObjKey.bIsFile == false)
                    {
                        lvwExclFullPath.Items.Add(myObjKey.strItemName,(int)LstViewImageFlag.FOLDERIMAGE);
                        lvwExclFullPath.Items[lvwExclFullPath.Items.Count - 1].Checked = myObjKey.bIsChecked;
                    }
                }
                foreach (ExclItems myObjKey in lstExclItems)
                {
                    if (myObjKey.bIsFile == true)
                    {
                        lvwExclFullPath.Items.Add(myObjKey.strItemName,(int)LstViewImageFlag.FILEIMAGE);
                        lvwExclFullPath.Items[lvwExclFullPath.Items.Count - 1].Checked = myObjKey.bIsChecked;
                    }
                }                
                lstExclItems.Clear();
                lstExclItems = null;
            }
            catch (Exception ee)
            {
                lstExclItems.Clear();
                lstExclItems = null;
                objUtil.Write_Trace("Error in Settings.lvwExclFullPath_ColumnClick: " + ee.Message);
            }
        }

        /// <summary>
        /// Delete removes selected rows at or past nDefaultCount, so built-in rows stay. F2 opens
        /// the context menu beside the first selected row, positioned from that row's width. With
        /// nothing selected, SelectedItems[0] throws and the error is only traced.
        /// </summary>
        private void lvwExclFullPath_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Delete)
                {
                    foreach (ListViewItem i in lvwExclFullPath.SelectedItems)
                    {
                        if (i.Index > nDefaultCount-1)
                        {
                            i.Remove();
                        }
                    }
                }
                else if (e.KeyCode == Keys.F2)
                {
                    Rectangle p = lvwExclFullPath.SelectedItems[0].Bounds;
                    mnu_lvwExclFullPath.Show(lvwExclFullPath, new Point(p.Width - mnu_lvwExclFullPath.Width, p.Y));
                }
            }
            catch (Exception ee)
            {
                objUtil.Write_Trace("Error in Settings.lvwExclFullPath_KeyUp: " + ee.Message);
            }
        }
        #endregion

        #region "lvwExclPartPath Events"
        /// <summary>
        /// Same folders-first regrouping as the full-path column click, applied to the partial-name
        /// list.
        /// </summary>
        private void lvwExclPartPath_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            List<ExclItems> lstExclItems = new List<ExclItems>();
            try
            {
                ExclItems objExclItems = new ExclItems();
                foreach (ListViewItem item in lvwExclPartPath.Items)
                {
                    objExclItems.strItemName = item.Text;
                    objExclItems.bIsChecked = item.Checked;
                    if (item.ImageIndex == (int)LstViewImageFlag.FILEIMAGE)
                    {
                        objExclItems.bIsFile = true;
                    }
                    else if (item.ImageIndex == (int)LstViewImageFlag.FOLDERIMAGE)
                    {
                        objExclItems.bIsFile = false;
                    }
                    lstExclItems.Add(objExclItems);
                }
                lvwExclPartPath.Items.Clear();
                lvwExclPartPath.SmallImageList = imageListFilesDir;
                foreach (ExclItems myObjKey in lstExclItems)
                {
                    if (myObjKey.bIsFile == false)
                    {
                        lvwExclPartPath.Items.Add(myObjKey.strItemName,(int)LstViewImageFlag.FOLDERIMAGE);
                        lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Checked = myObjKey.bIsChecked;
                    }
                }
                foreach (ExclItems myObjKey in lstExclItems)
                {
                    if (myObjKey.bIsFile == true)
                    {
                        lvwExclPartPath.Items.Add(myObjKey.strItemName, (int)LstViewImageFlag.FILEIMAGE);
                        lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Checked = myObjKey.bIsChecked;
                    }
                }
                lstExclItems.Clear();
                lstExclItems = null;
            }
            catch (Exception ee)
            {
                lstExclItems.Clear();
                lstExclItems = null;
                objUtil.Write_Trace("Error in Settings.lvwExclPartPath_ColumnClick: " + ee.Message);
            }
        }

         /// <summary>
         /// Handles keys in the partial list, which allows label editing. Delete removes every
         /// selected row, with no protected rows. F2 opens the context menu at screen point (0, 0)
         /// when nothing is selected, or starts editing a single selected row. After any key, a
         /// blank last row is removed. On Return, the last row is removed if an earlier row has the
         /// same text and image, so a just-edited entry does not duplicate another.
         /// </summary>
         private void lvwExclPartPath_KeyUp(object sender, KeyEventArgs e)
         {
             try
             {
                 if (e.KeyCode == Keys.Delete)
                 {   
                     foreach (ListViewItem i in lvwExclPartPath.SelectedItems)
                     {
                             i.Remove();
                     }
                 }
                 if (e.KeyCode == Keys.F2)
                 {
                     if (lvwExclPartPath.SelectedItems.Count == 0)
                     {
                         mnu_lvwExclPartPath.Show(0, 0);
                     }
                     else if (lvwExclPartPath.SelectedItems.Count == 1)
                     {
                         lvwExclPartPath.SelectedItems[0].BeginEdit();
                     }
                 }
                 if (lvwExclPartPath.Items.Count > 0 && lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Text.Trim() == "")
                 {
                     lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Remove();
                 }
                 if (e.KeyCode == Keys.Return)
                 {
                     for (int i = 0; i < lvwExclPartPath.Items.Count - 1; i++)
                     {
                         if (lvwExclPartPath.Items[i].Text == lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Text && lvwExclPartPath.Items[i].ImageIndex == lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].ImageIndex)
                         {
                             lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Remove();
                         }
                     }
                 }
             }
             catch (Exception ee)
             {
                 objUtil.Write_Trace("Error in Settings.lvwExclPartPath_KeyUp: " + ee.Message);
             }
         }

        /// <summary>
        /// After a mouse click in the list, the delete menu item is enabled only when the list has
        /// rows. The last row is then removed if an earlier row has the same text and image, and
        /// also if it is blank. This cleans up an entry added from the menu that was left empty or
        /// duplicated.
        /// </summary>
        private void lvwExclPartPath_MouseUp(object sender, MouseEventArgs e)
       {
           try
           {
               if (lvwExclPartPath.Items.Count > 0)
               {
                   mnuExclDeletePartPath.Enabled = true;
                   for (int i = 0; i < lvwExclPartPath.Items.Count - 1; i++)
                   {
                       if (lvwExclPartPath.Items[i].Text == lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Text && lvwExclPartPath.Items[i].ImageIndex == lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].ImageIndex)
                       {
                           lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Remove();
                       }
                   }
                   if (lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Text.Trim() == "")
                   {
                       lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Remove();
                   }
               }
               else
               {
                   mnuExclDeletePartPath.Enabled = false;
               }
           }
           catch (Exception ee)
           {
               objUtil.Write_Trace("Error in Settings.lvwExclPartPath_MouseUp: " + ee.Message);
           }
       }
        #endregion

        #region Footer events
        /// <summary>
        /// Refuses to save while the list is locked and the partial-name tab is shown: it sets the
        /// lock tooltip and returns, leaving the form open. Otherwise, after a successful save it
        /// asks the open Main_UI form to show its saved popup, then sends the refresh-exclude-list
        /// command, refreshes ExcludedItems and sends the cache command, in that order. The form
        /// closes even when the save fails. An exception, for example when no form named Main_UI is
        /// open, is swallowed and skips the Close.
        /// </summary>
        private void btnSave_ExcludeList_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsExcludeLocked && PREF_EXCLUDE_LSTVIEW_HEADER2.Checked)
                {
                    string strMessage = ToolTips.GetLocalizationString("MSG_LOCKICON_HELP");
                    if (!string.IsNullOrEmpty(strMessage))
                    {
                        toolTip1.SetToolTip(CSTBTNSAVECHANGES, strMessage);
                    }
                    return;
                }
                if (SaveExcludes())
                {
                    Main_UI browse = (Main_UI)Application.OpenForms["Main_UI"];
                    browse.DisplaySaveChangesPopup(true);
                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(IDComponent.TCP.Commands.SPECIAL_CASE_REFRESHEXCLUDELIST, string.Empty));
                    ExcludedItems.Instance.RefreshExcludedItemsLists();
                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(IDComponent.TCP.Commands.SPECIAL_CASE_SENDCACHE, string.Empty));
                }
                this.Close();
            }
            catch
            {
            }
        }
        #endregion

        #region Context Menu Events
        /// <summary>
        /// Adds the paths picked in a multi-select browse dialog to the full-path list.
        /// </summary>
        private void mnuExclInsertFullPathFile_Click(object sender, EventArgs e)
        {
            try
            {
                LocalFileBrowseDialog dlg = new LocalFileBrowseDialog();
                dlg.Caption = LocalizationUtility.GetLocalizedMessage("MSG_SELECT_EXCLUDE_FILES");// "Please select Files / Folders";
                dlg.IsMultiSelect = true;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    foreach (string strfile in dlg.FileNames)
                    {
                        // Paths of three characters or fewer, such as a drive root like "C:\", are
                        // ignored. So is an entry reading "My Computer" that contains no ":\".
                        if (strfile.Length > 3)
                        {
                            if (!((strfile.ToLowerInvariant().Trim() == ("My Computer".ToLowerInvariant())) && (!strfile.Contains(":\\"))))
                            {
                                // A chosen path that matches an existing item only checks that
                                // item. Otherwise it is added, keyed by its path, and marked
                                // with the file or folder image according to File.Exists.
                                ListViewItem it = lvwExclFullPath.Items.Cast<ListViewItem>().FirstOrDefault(item => strfile == item.Text);
                                if (it != null)
                                {
                                    it.Checked = true;
                                }
                                else
                                {
                                    lvwExclFullPath.SmallImageList = imageListFilesDir;

                                    lvwExclFullPath.Items.Add(strfile, strfile, File.Exists(strfile) ? (int)LstViewImageFlag.FILEIMAGE : (int)LstViewImageFlag.FOLDERIMAGE).Checked = true;
                                }
                            }
                        }
                    }
                    // Scrolls to the last row so the end of the list, where new paths are added,
                    // is visible.
                    if (lvwExclFullPath.Items.Count > 0)
                        lvwExclFullPath.EnsureVisible(lvwExclFullPath.Items.Count - 1);
                }
            }
            catch (Exception ee)
            {
                objUtil.Write_Trace("Error in Settings.mnuExclInsertFullPathFile_Click: " + ee.Message);
            }
        }
        /// <summary>
        /// Adds a checked placeholder partial file name, using localized text, and opens it for
        /// editing. The KeyUp and MouseUp handlers later remove it if its text is cleared or
        /// matches an earlier row of the same kind.
        /// </summary>
        private void mnuExclInserPartPathFile_Click(object sender, EventArgs e)
        {
            try
            {
                lvwExclPartPath.Items.Add(LocalizationUtility.GetLocalizedMessage("MSG_NEW_ITEM"), (int)LstViewImageFlag.FILEIMAGE);
                lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Checked = true;
                lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].BeginEdit();
            }
            catch (Exception ee)
            {
                objUtil.Write_Trace("Error in mnuExclInserPartPathFile_Click: " + ee.Message);
            }
        }

        /// <summary>
        /// Same as the file variant, but adds a folder-image row, which SaveExcludes writes to
        /// ExcludeWldFld.txt.
        /// </summary>
        private void mnuExclInsertPartPathDir_Click(object sender, EventArgs e)
        {
            try
            {
                lvwExclPartPath.Items.Add(LocalizationUtility.GetLocalizedMessage("MSG_NEW_ITEM"), (int)LstViewImageFlag.FOLDERIMAGE);
                lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Checked = true;
                lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].BeginEdit();
            }
            catch (Exception ee)
            {
                objUtil.Write_Trace("Error in mnuExclInsertPartPathDir_Click: " + ee.Message);
            }
        }
        /// <summary>
        /// Removes selected rows except the built-in ones counted by nDefaultCount, the same rule
        /// as the Delete key.
        /// </summary>
        private void mnuExclDeleteFullPath_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (ListViewItem i in lvwExclFullPath.SelectedItems)
                {
                    if (i.Index > nDefaultCount - 1)
                    {
                        lvwExclFullPath.Items.Remove(i);
                    }
                }
            }
            catch (Exception ee)
            {
                objUtil.Write_Trace("Error in Settings.mnuExclDeleteFullPath_Click: " + ee.Message);
            }
        }

        /// <summary>
        /// With AppID 1 or 4 every selected row is removed. With AppID 2 or 3, a row whose text
        /// equals the product name without spaces is kept. Because &amp;&amp; binds tighter than
        /// ||, the condition is grouped exactly this way.
        /// </summary>
        private void mnuExclDeletePartPath_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (ListViewItem i in lvwExclPartPath.SelectedItems)
                {
                    if ((AppID == "2" || AppID == "3") && (i.Text != strPortable.Replace(" ", string.Empty)) || ((AppID == "1")||(AppID == "4")))
                    {                        
                        lvwExclPartPath.Items.Remove(i);
                    }
                }
            }
            catch (Exception ee)
            {
                objUtil.Write_Trace("Error in Settings.mnuExclDeletePartPath_Click: " + ee.Message);
            }
        }
        #endregion

        #region pictExclHelp ( V5 )
        /// <summary>
        /// Sets the help tooltip text on the help picture when it is clicked.
        /// </summary>
        private void pictExclHelp_Click(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(pictExclHelp, TextMessages.ToolTipMessage("Preferences.pictExclHelp"));
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Selecting the full-path tab shows its panel, hides the partial panel and hides the lock
        /// image, since the Save refusal applies only on the partial tab.
        /// </summary>
        private void rbFullPathExclude_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (PREF_EXCLUDE_LSTVIEW_HEADER1.Checked)
                {
                    pnlFullPathExcl.Show();
                    pnlPartialPathExcl.Hide();
                    CSTBTNSAVECHANGES.ImageStyle.ShowImage = false;
                    CSTBTNSAVECHANGES.Invalidate();
                }
                else
                {
                    pnlFullPathExcl.Hide();
                    pnlPartialPathExcl.Show();
                }
            }
            catch { }
        }

        /// <summary>
        /// Selecting the partial tab re-reads the lock settings so the lock image reflects the
        /// current state; leaving it hides the image. Both radio buttons raise their handlers on
        /// each switch, and each handler sets the same panel visibility.
        /// </summary>
        private void rbPartialPathExclude_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (PREF_EXCLUDE_LSTVIEW_HEADER2.Checked)
                {
                    pnlPartialPathExcl.Show();
                    pnlFullPathExcl.Hide();
                    UpdateExcludeLockSettings();
                }
                else
                {
                    pnlPartialPathExcl.Hide();
                    pnlFullPathExcl.Show();
                    CSTBTNSAVECHANGES.ImageStyle.ShowImage = false;
                    CSTBTNSAVECHANGES.Invalidate();
                }
            }
            catch { }
        }

        private void lvwExclFullPath_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clears the tooltips so the lock message does not stay after the pointer leaves the Save
        /// button.
        /// </summary>
        private void CSTBTNSAVECHANGES_MouseLeave(object sender, EventArgs e)
        {
            toolTip1.RemoveAll();
        }

        /// <summary>
        /// Shows the lock help tooltip on hover under the same condition that makes the Save click
        /// refuse to save.
        /// </summary>
        private void CSTBTNSAVECHANGES_MouseHover(object sender, EventArgs e)
        {
            if (IsExcludeLocked && PREF_EXCLUDE_LSTVIEW_HEADER2.Checked)
            {
                string strMessage = ToolTips.GetLocalizationString("MSG_LOCKICON_HELP");
                if (!string.IsNullOrEmpty(strMessage))
                {
                    toolTip1.SetToolTip(CSTBTNSAVECHANGES, strMessage);
                }                
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pic_Close;
        private UserControls.CustomButton btnCancel_ExcludeList;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label MSG_VIEWEXCLUDELIST;
        private System.Windows.Forms.PictureBox pictExclHelp;
        private System.Windows.Forms.Panel pnlFullPathExcl;
        /// <summary>
        /// Full-path list: check boxes, details view with one column and no header, and a context
        /// menu for inserting and deleting; its labels are not editable.
        /// </summary>
        private System.Windows.Forms.ListView lvwExclFullPath;
        private System.Windows.Forms.ColumnHeader colmn1;
        private System.Windows.Forms.Label lblExclInfo;
        private System.Windows.Forms.Panel pnlPartialPathExcl;
        /// <summary>
        /// Partial-name list: like the full-path list, but with LabelEdit on, so rows are typed in
        /// place.
        /// </summary>
        private System.Windows.Forms.ListView lvwExclPartPath;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ContextMenuStrip mnu_lvwExclFullPath;
        private System.Windows.Forms.ToolStripMenuItem mnuExclInsertFullPathFile;
        private System.Windows.Forms.ToolStripMenuItem mnuExclDeleteFullPath;
        private System.Windows.Forms.ContextMenuStrip mnu_lvwExclPartPath;
        private System.Windows.Forms.ToolStripMenuItem mnuExclInserPartPathFile;
        private System.Windows.Forms.ToolStripMenuItem mnuExclInsertPartPathDir;
        private System.Windows.Forms.ToolStripMenuItem mnuExclDeletePartPath;
        /// <summary>
        /// Image list whose keys name index 0 as the file bitmap, 1 as the folder bitmap and 2 as
        /// the drive bitmap.
        /// </summary>
        private System.Windows.Forms.ImageList imageListFilesDir;
        /// <summary>
        /// Save button; the designer starts it with the lock image shown, and
        /// UpdateExcludeLockSettings sets the real state on load.
        /// </summary>
        private UserControls.CustomButton CSTBTNSAVECHANGES;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// The two radio buttons choose which of the two overlapping panels, both placed at (15,
        /// 99), is visible; the full-path one starts checked.
        /// </summary>
        private System.Windows.Forms.RadioButton PREF_EXCLUDE_LSTVIEW_HEADER1;
        private System.Windows.Forms.RadioButton PREF_EXCLUDE_LSTVIEW_HEADER2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;

        /// <summary>
        /// Unhooks the TCP handler first, so the shared client no longer holds a delegate to this
        /// form and cannot call it after disposal. It then disposes the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a title panel wired to the drag handler, a close picture, and two
        /// overlapping list panels chosen by radio buttons. Below them sit an info label and a
        /// right-to-left button row holding Save and a hidden Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExcludeList));
            this.pic_Close = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.MSG_VIEWEXCLUDELIST = new System.Windows.Forms.Label();
            this.pictExclHelp = new System.Windows.Forms.PictureBox();
            this.pnlFullPathExcl = new System.Windows.Forms.Panel();
            this.lvwExclFullPath = new System.Windows.Forms.ListView();
            this.colmn1 = new System.Windows.Forms.ColumnHeader();
            this.mnu_lvwExclFullPath = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuExclInsertFullPathFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExclDeleteFullPath = new System.Windows.Forms.ToolStripMenuItem();
            this.lblExclInfo = new System.Windows.Forms.Label();
            this.pnlPartialPathExcl = new System.Windows.Forms.Panel();
            this.lvwExclPartPath = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.mnu_lvwExclPartPath = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuExclInserPartPathFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExclInsertPartPathDir = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExclDeletePartPath = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListFilesDir = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.CSTBTNSAVECHANGES = new UserControls.CustomButton();
            this.btnCancel_ExcludeList = new UserControls.CustomButton();
            this.PREF_EXCLUDE_LSTVIEW_HEADER1 = new System.Windows.Forms.RadioButton();
            this.PREF_EXCLUDE_LSTVIEW_HEADER2 = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictExclHelp)).BeginInit();
            this.pnlFullPathExcl.SuspendLayout();
            this.mnu_lvwExclFullPath.SuspendLayout();
            this.pnlPartialPathExcl.SuspendLayout();
            this.mnu_lvwExclPartPath.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // pic_Close
            // 
            this.pic_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pic_Close.BackColor = System.Drawing.Color.Transparent;
            this.pic_Close.Image = ((System.Drawing.Image)(resources.GetObject("pic_Close.Image")));
            this.pic_Close.Location = new System.Drawing.Point(525, 12);
            this.pic_Close.Name = "pic_Close";
            this.pic_Close.Size = new System.Drawing.Size(9, 10);
            this.pic_Close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_Close.TabIndex = 48;
            this.pic_Close.TabStop = false;
            this.pic_Close.Click += new System.EventHandler(this.pic_Close_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.MSG_VIEWEXCLUDELIST);
            this.flowLayoutPanel1.Controls.Add(this.pictExclHelp);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 15);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(416, 31);
            this.flowLayoutPanel1.TabIndex = 121;
            this.flowLayoutPanel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ExcludeList_MouseDown);
            // 
            // MSG_VIEWEXCLUDELIST
            // 
            this.MSG_VIEWEXCLUDELIST.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.MSG_VIEWEXCLUDELIST.AutoSize = true;
            this.MSG_VIEWEXCLUDELIST.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.MSG_VIEWEXCLUDELIST.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(137)))), ((int)(((byte)(192)))));
            this.MSG_VIEWEXCLUDELIST.Location = new System.Drawing.Point(3, 0);
            this.MSG_VIEWEXCLUDELIST.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.MSG_VIEWEXCLUDELIST.Name = "MSG_VIEWEXCLUDELIST";
            this.MSG_VIEWEXCLUDELIST.Size = new System.Drawing.Size(149, 19);
            this.MSG_VIEWEXCLUDELIST.TabIndex = 43;
            this.MSG_VIEWEXCLUDELIST.Text = "View Excluded Files";
            // 
            // pictExclHelp
            // 
            this.pictExclHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictExclHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictExclHelp.Image")));
            this.pictExclHelp.Location = new System.Drawing.Point(152, 3);
            this.pictExclHelp.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.pictExclHelp.Name = "pictExclHelp";
            this.pictExclHelp.Size = new System.Drawing.Size(13, 13);
            this.pictExclHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictExclHelp.TabIndex = 44;
            this.pictExclHelp.TabStop = false;
            this.pictExclHelp.Visible = false;
            this.pictExclHelp.Click += new System.EventHandler(this.pictExclHelp_Click);
            // 
            // pnlFullPathExcl
            // 
            this.pnlFullPathExcl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlFullPathExcl.BackColor = System.Drawing.Color.Transparent;
            this.pnlFullPathExcl.Controls.Add(this.lvwExclFullPath);
            this.pnlFullPathExcl.Location = new System.Drawing.Point(15, 99);
            this.pnlFullPathExcl.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.pnlFullPathExcl.Name = "pnlFullPathExcl";
            this.pnlFullPathExcl.Size = new System.Drawing.Size(519, 261);
            this.pnlFullPathExcl.TabIndex = 3;
            // 
            // lvwExclFullPath
            // 
            this.lvwExclFullPath.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.lvwExclFullPath.AllowColumnReorder = true;
            this.lvwExclFullPath.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwExclFullPath.BackColor = System.Drawing.SystemColors.Window;
            this.lvwExclFullPath.CheckBoxes = true;
            this.lvwExclFullPath.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colmn1});
            this.lvwExclFullPath.ContextMenuStrip = this.mnu_lvwExclFullPath;
            this.lvwExclFullPath.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvwExclFullPath.FullRowSelect = true;
            this.lvwExclFullPath.GridLines = true;
            this.lvwExclFullPath.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvwExclFullPath.Location = new System.Drawing.Point(10, 10);
            this.lvwExclFullPath.Name = "lvwExclFullPath";
            this.lvwExclFullPath.ShowGroups = false;
            this.lvwExclFullPath.Size = new System.Drawing.Size(500, 240);
            this.lvwExclFullPath.TabIndex = 124;
            this.lvwExclFullPath.UseCompatibleStateImageBehavior = false;
            this.lvwExclFullPath.View = System.Windows.Forms.View.Details;
            this.lvwExclFullPath.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwExclFullPath_ColumnClick);
            this.lvwExclFullPath.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvwExclFullPath_KeyUp);
            this.lvwExclFullPath.Resize += new System.EventHandler(this.lvwExclFullPath_Resize);
            // 
            // colmn1
            // 
            this.colmn1.Text = "Files / Folders with full path names";
            this.colmn1.Width = 480;
            // 
            // mnu_lvwExclFullPath
            // 
            this.mnu_lvwExclFullPath.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuExclInsertFullPathFile,
            this.mnuExclDeleteFullPath});
            this.mnu_lvwExclFullPath.Name = "mnu_lvwExclFullPath";
            this.mnu_lvwExclFullPath.Size = new System.Drawing.Size(179, 48);
            // 
            // mnuExclInsertFullPathFile
            // 
            this.mnuExclInsertFullPathFile.Image = ((System.Drawing.Image)(resources.GetObject("mnuExclInsertFullPathFile.Image")));
            this.mnuExclInsertFullPathFile.Name = "mnuExclInsertFullPathFile";
            this.mnuExclInsertFullPathFile.Size = new System.Drawing.Size(178, 22);
            this.mnuExclInsertFullPathFile.Text = "Insert Files / Folders";
            this.mnuExclInsertFullPathFile.Click += new System.EventHandler(this.mnuExclInsertFullPathFile_Click);
            // 
            // mnuExclDeleteFullPath
            // 
            this.mnuExclDeleteFullPath.Image = ((System.Drawing.Image)(resources.GetObject("mnuExclDeleteFullPath.Image")));
            this.mnuExclDeleteFullPath.Name = "mnuExclDeleteFullPath";
            this.mnuExclDeleteFullPath.Size = new System.Drawing.Size(178, 22);
            this.mnuExclDeleteFullPath.Text = "Delete";
            this.mnuExclDeleteFullPath.Click += new System.EventHandler(this.mnuExclDeleteFullPath_Click);
            // 
            // lblExclInfo
            // 
            this.lblExclInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblExclInfo.AutoSize = true;
            this.lblExclInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblExclInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(137)))), ((int)(((byte)(137)))));
            this.lblExclInfo.Location = new System.Drawing.Point(15, 370);
            this.lblExclInfo.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblExclInfo.Name = "lblExclInfo";
            this.lblExclInfo.Size = new System.Drawing.Size(185, 15);
            this.lblExclInfo.TabIndex = 123;
            this.lblExclInfo.Text = "*Right click to add / delete items.";
            // 
            // pnlPartialPathExcl
            // 
            this.pnlPartialPathExcl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlPartialPathExcl.BackColor = System.Drawing.Color.Transparent;
            this.pnlPartialPathExcl.Controls.Add(this.lvwExclPartPath);
            this.pnlPartialPathExcl.Location = new System.Drawing.Point(15, 99);
            this.pnlPartialPathExcl.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.pnlPartialPathExcl.Name = "pnlPartialPathExcl";
            this.pnlPartialPathExcl.Size = new System.Drawing.Size(519, 261);
            this.pnlPartialPathExcl.TabIndex = 4;
            // 
            // lvwExclPartPath
            // 
            this.lvwExclPartPath.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.lvwExclPartPath.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwExclPartPath.CheckBoxes = true;
            this.lvwExclPartPath.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvwExclPartPath.ContextMenuStrip = this.mnu_lvwExclPartPath;
            this.lvwExclPartPath.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvwExclPartPath.FullRowSelect = true;
            this.lvwExclPartPath.GridLines = true;
            this.lvwExclPartPath.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvwExclPartPath.LabelEdit = true;
            this.lvwExclPartPath.Location = new System.Drawing.Point(10, 10);
            this.lvwExclPartPath.Name = "lvwExclPartPath";
            this.lvwExclPartPath.ShowGroups = false;
            this.lvwExclPartPath.Size = new System.Drawing.Size(500, 240);
            this.lvwExclPartPath.TabIndex = 47;
            this.lvwExclPartPath.UseCompatibleStateImageBehavior = false;
            this.lvwExclPartPath.View = System.Windows.Forms.View.Details;
            this.lvwExclPartPath.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwExclPartPath_ColumnClick);
            this.lvwExclPartPath.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvwExclPartPath_KeyUp);
            this.lvwExclPartPath.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvwExclPartPath_MouseUp);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Files / Folders with partial names";
            this.columnHeader1.Width = 522;
            // 
            // mnu_lvwExclPartPath
            // 
            this.mnu_lvwExclPartPath.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuExclInserPartPathFile,
            this.mnuExclInsertPartPathDir,
            this.mnuExclDeletePartPath});
            this.mnu_lvwExclPartPath.Name = "mnu_lvwFileFullPath";
            this.mnu_lvwExclPartPath.Size = new System.Drawing.Size(207, 70);
            // 
            // mnuExclInserPartPathFile
            // 
            this.mnuExclInserPartPathFile.Image = ((System.Drawing.Image)(resources.GetObject("mnuExclInserPartPathFile.Image")));
            this.mnuExclInserPartPathFile.Name = "mnuExclInserPartPathFile";
            this.mnuExclInserPartPathFile.Size = new System.Drawing.Size(206, 22);
            this.mnuExclInserPartPathFile.Text = "Insert partial file name";
            this.mnuExclInserPartPathFile.Click += new System.EventHandler(this.mnuExclInserPartPathFile_Click);
            // 
            // mnuExclInsertPartPathDir
            // 
            this.mnuExclInsertPartPathDir.Image = ((System.Drawing.Image)(resources.GetObject("mnuExclInsertPartPathDir.Image")));
            this.mnuExclInsertPartPathDir.Name = "mnuExclInsertPartPathDir";
            this.mnuExclInsertPartPathDir.Size = new System.Drawing.Size(206, 22);
            this.mnuExclInsertPartPathDir.Text = "Insert partial folder name";
            this.mnuExclInsertPartPathDir.Click += new System.EventHandler(this.mnuExclInsertPartPathDir_Click);
            // 
            // mnuExclDeletePartPath
            // 
            this.mnuExclDeletePartPath.Image = ((System.Drawing.Image)(resources.GetObject("mnuExclDeletePartPath.Image")));
            this.mnuExclDeletePartPath.Name = "mnuExclDeletePartPath";
            this.mnuExclDeletePartPath.Size = new System.Drawing.Size(206, 22);
            this.mnuExclDeletePartPath.Text = "Delete";
            this.mnuExclDeletePartPath.Click += new System.EventHandler(this.mnuExclDeletePartPath_Click);
            // 
            // imageListFilesDir
            // 
            this.imageListFilesDir.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListFilesDir.ImageStream")));
            this.imageListFilesDir.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListFilesDir.Images.SetKeyName(0, "idewin_ico_file.bmp");
            this.imageListFilesDir.Images.SetKeyName(1, "idewin_ico_folder.bmp");
            this.imageListFilesDir.Images.SetKeyName(2, "idewin_ico_drive.bmp");
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 3000;
            this.toolTip1.AutoPopDelay = 30000;
            this.toolTip1.InitialDelay = 200;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 200;
            this.toolTip1.ShowAlways = true;
            // 
            // CSTBTNSAVECHANGES
            // 
            this.CSTBTNSAVECHANGES.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CSTBTNSAVECHANGES.BackColor = System.Drawing.Color.Transparent;
            this.CSTBTNSAVECHANGES.BorderThicknes = 0;
            this.CSTBTNSAVECHANGES.CornerRadius.All = 2;
            this.CSTBTNSAVECHANGES.CornerRadius.BottomLeft = 2;
            this.CSTBTNSAVECHANGES.CornerRadius.BottomRight = 2;
            this.CSTBTNSAVECHANGES.CornerRadius.TopLeft = 2;
            this.CSTBTNSAVECHANGES.CornerRadius.TopRight = 2;
            this.CSTBTNSAVECHANGES.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.CSTBTNSAVECHANGES.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.CSTBTNSAVECHANGES.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.CSTBTNSAVECHANGES.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.CSTBTNSAVECHANGES.CustomStyle.EndPoint1 = 0;
            this.CSTBTNSAVECHANGES.CustomStyle.EndPoint2 = 0;
            this.CSTBTNSAVECHANGES.CustomStyle.HasMultiColor = false;
            this.CSTBTNSAVECHANGES.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.CSTBTNSAVECHANGES.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.CSTBTNSAVECHANGES.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(161)))), ((int)(((byte)(217)))));
            this.CSTBTNSAVECHANGES.FlatAppearance.BorderSize = 0;
            this.CSTBTNSAVECHANGES.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.CSTBTNSAVECHANGES.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.CSTBTNSAVECHANGES.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CSTBTNSAVECHANGES.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.CSTBTNSAVECHANGES.ForeColor = System.Drawing.SystemColors.Window;
            this.CSTBTNSAVECHANGES.Image = global::Backup.Properties.Resources.lock_ico;
            this.CSTBTNSAVECHANGES.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CSTBTNSAVECHANGES.ImageStyle.ImageSize = new System.Drawing.Size(11, 14);
            this.CSTBTNSAVECHANGES.ImageStyle.Padding = new System.Windows.Forms.Padding(7, 7, 10, 7);
            this.CSTBTNSAVECHANGES.ImageStyle.ShowImage = true;
            this.CSTBTNSAVECHANGES.Location = new System.Drawing.Point(98, 3);
            this.CSTBTNSAVECHANGES.Name = "CSTBTNSAVECHANGES";
            this.CSTBTNSAVECHANGES.Size = new System.Drawing.Size(137, 28);
            this.CSTBTNSAVECHANGES.TabIndex = 5;
            this.CSTBTNSAVECHANGES.Text = "&Save Changes";
            this.CSTBTNSAVECHANGES.UseVisualStyleBackColor = false;
            this.CSTBTNSAVECHANGES.Click += new System.EventHandler(this.btnSave_ExcludeList_Click);
            this.CSTBTNSAVECHANGES.MouseLeave += new System.EventHandler(this.CSTBTNSAVECHANGES_MouseLeave);
            this.CSTBTNSAVECHANGES.MouseHover += new System.EventHandler(this.CSTBTNSAVECHANGES_MouseHover);
            // 
            // btnCancel_ExcludeList
            // 
            this.btnCancel_ExcludeList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel_ExcludeList.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel_ExcludeList.BorderThicknes = 0;
            this.btnCancel_ExcludeList.CornerRadius.All = 0;
            this.btnCancel_ExcludeList.CornerRadius.BottomLeft = 0;
            this.btnCancel_ExcludeList.CornerRadius.BottomRight = 0;
            this.btnCancel_ExcludeList.CornerRadius.TopLeft = 0;
            this.btnCancel_ExcludeList.CornerRadius.TopRight = 0;
            this.btnCancel_ExcludeList.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnCancel_ExcludeList.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnCancel_ExcludeList.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnCancel_ExcludeList.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnCancel_ExcludeList.CustomStyle.EndPoint1 = 0;
            this.btnCancel_ExcludeList.CustomStyle.EndPoint2 = 0;
            this.btnCancel_ExcludeList.CustomStyle.HasMultiColor = false;
            this.btnCancel_ExcludeList.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnCancel_ExcludeList.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnCancel_ExcludeList.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(161)))), ((int)(((byte)(217)))));
            this.btnCancel_ExcludeList.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel_ExcludeList.FlatAppearance.BorderSize = 0;
            this.btnCancel_ExcludeList.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel_ExcludeList.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel_ExcludeList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel_ExcludeList.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnCancel_ExcludeList.ForeColor = System.Drawing.SystemColors.Window;
            this.btnCancel_ExcludeList.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnCancel_ExcludeList.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnCancel_ExcludeList.ImageStyle.ShowImage = false;
            this.btnCancel_ExcludeList.Location = new System.Drawing.Point(7, 6);
            this.btnCancel_ExcludeList.Name = "btnCancel_ExcludeList";
            this.btnCancel_ExcludeList.Size = new System.Drawing.Size(85, 25);
            this.btnCancel_ExcludeList.TabIndex = 6;
            this.btnCancel_ExcludeList.Text = "&Cancel";
            this.btnCancel_ExcludeList.UseVisualStyleBackColor = false;
            this.btnCancel_ExcludeList.Visible = false;
            // 
            // PREF_EXCLUDE_LSTVIEW_HEADER1
            // 
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.AutoSize = true;
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.BackColor = System.Drawing.Color.Transparent;
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.Checked = true;
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.Location = new System.Drawing.Point(10, 3);
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.Name = "PREF_EXCLUDE_LSTVIEW_HEADER1";
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.Size = new System.Drawing.Size(223, 20);
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.TabIndex = 1;
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.TabStop = true;
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.Text = "Files / folders with full path names";
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.UseVisualStyleBackColor = false;
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.CheckedChanged += new System.EventHandler(this.rbFullPathExclude_CheckedChanged);
            // 
            // PREF_EXCLUDE_LSTVIEW_HEADER2
            // 
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.AutoSize = true;
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.BackColor = System.Drawing.Color.Transparent;
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.Location = new System.Drawing.Point(246, 3);
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.Name = "PREF_EXCLUDE_LSTVIEW_HEADER2";
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.Size = new System.Drawing.Size(213, 20);
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.TabIndex = 2;
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.Text = "Files / folders with partial names";
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.UseVisualStyleBackColor = false;
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.CheckedChanged += new System.EventHandler(this.rbPartialPathExclude_CheckedChanged);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel2.Controls.Add(this.PREF_EXCLUDE_LSTVIEW_HEADER1);
            this.flowLayoutPanel2.Controls.Add(this.PREF_EXCLUDE_LSTVIEW_HEADER2);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(12, 63);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(522, 30);
            this.flowLayoutPanel2.TabIndex = 125;
            this.flowLayoutPanel2.WrapContents = false;
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel3.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel3.Controls.Add(this.CSTBTNSAVECHANGES);
            this.flowLayoutPanel3.Controls.Add(this.btnCancel_ExcludeList);
            this.flowLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(296, 364);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(238, 36);
            this.flowLayoutPanel3.TabIndex = 122;
            // 
            // ExcludeList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(546, 404);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.flowLayoutPanel3);
            this.Controls.Add(this.lblExclInfo);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.pic_Close);
            this.Controls.Add(this.pnlFullPathExcl);
            this.Controls.Add(this.pnlPartialPathExcl);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "ExcludeList";
            this.Text = "ExcludeList";
            this.Load += new System.EventHandler(this.ExcludeList_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ExcludeList_MouseDown);
            this.Resize += new System.EventHandler(this.ExcludeList_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictExclHelp)).EndInit();
            this.pnlFullPathExcl.ResumeLayout(false);
            this.mnu_lvwExclFullPath.ResumeLayout(false);
            this.pnlPartialPathExcl.ResumeLayout(false);
            this.mnu_lvwExclPartPath.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
