/*
 * Builds the main backup window in one constructor. It first gives every field a default value. It
 * then loads the designer layout and branding, reads configuration keys from the resource
 * dictionary and moves older common data forward. Next it writes profile values to ini files,
 * wires the events of the child controls, starts background threads and sets up three backup
 * controls (online, mapped-drive and local). Nearly everything after the field defaults sits
 * inside one outer try, and its catch only writes a trace, so any step that throws skips all the
 * steps after it and leaves the form partly set up. Order matters: IBCOMMON, IBWINIDRIVEINI and
 * ELMERAIDRIVE must be read from resources before any ReadUserProfile or WriteUserProfile call
 * builds a path from them, and the backup-set names must get their profile suffix before the
 * backup controls receive them.
 */
namespace Client.Forms
{
    using Backup.Controls;
    using Backup.Forms;
    using Backup.Properties;
    using Client;
    using Client.ClientEVSOperations;
    using Client.TreeViews;
    using Client.Utility;
    using IDComponent;
    using IDComponent.AppResource;
    using AppResource = IDComponent.AppResource;
    using IDComponent.Localization;
    using IDComponent.Utility;
    using Microsoft.Win32;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.IO;
    using System.Management;
    using System.Threading;
    using System.Windows.Forms;
    using TreeView.Controls.Tree;
    using UserControls;
    using UserControls.Utility;
    using System.Linq;
    using static IDComponent.Utility.Util;

    public partial class Main_UI : Form
    {
        /// <summary>
        /// strArgString selects a start mode: exactly "1" runs the installation branch, and exactly
        /// "settings" sets IsSettingsTabOpen. Any other value, including null, changes neither.
        /// AppMutex is only stored in m_AppMutex here.
        /// </summary>
        public Main_UI(string strArgString, Mutex AppMutex)
        {
            // These defaults are assigned before the try block, so every string and collection
            // field is non-null even if a later step throws. Several of them, such as PVT_KEY, are
            // overwritten below only when the matching resource value is non-empty.
            this.PVT_KEY = "ibwtemptxt";
            this.IBCOMMON = "";
            this.IBWINSERVERINI = string.Empty;
            this.IBWINIDRIVEINI = string.Empty;
            this.ELMERAIDRIVE = string.Empty;
            this.APP_VERSION = string.Empty;
            this.SCHDATAFILE = string.Empty;
            this.BKPSETXML = string.Empty;
            this.BACKUP_LOCATION = string.Empty;
            this.APP_ID = string.Empty;
            this.IBLOCAL_PATH_FILE_NAME = string.Empty;
            this.IBID_DISKIMAGEBACKUPEXE = string.Empty;
            this.SCH_TERM_FILE = string.Empty;
            this.SCH_RESTORE_TERM_FILE = string.Empty;
            // DEFAULT_BKPSET and LOCALBKPSET_NAME are base names only. Further down, the stripped
            // profile name is appended to each of them before the backup controls use them.
            this.DEFAULT_BKPSET = "Default BackupSet";
            this.LOCALBKPSET_NAME = "LocalBackupSet_";
            this.strAdvBkpSetName = string.Empty;
            this.strLastHeaderText = string.Empty;
            this.drivesInfo = new Dictionary<string, DriveType>();
            this.sFromTabPage = string.Empty;
            this.currentLoginSource = Login.LoginSource.FROM_AUTO_LOGIN_OTHERS;
            this.m_ItemCount = "";
            this.FolderDataItems = new List<FolderSizeList>();
            this.Folderpaths = new Hashtable();
            this.pnl_dummy7 = new Panel();
            this.ServiceName = string.Empty;
            this.sPrvItem = "";
            this.g_strCmdOptions = "";
            this.Excludefolderfiles = new Hashtable();
            this.Excludepartialfile = new List<string>();
            this.Excludepartialfolder = new List<string>();
            this.lstExcludefolderfiles = new List<string>();
            this.IDREGPATH = string.Empty;
            // The two timers are created with intervals of 30000 ms (30 s) and 20000 ms (20 s),
            // but they are not started here.
            this.servicetestertimer = new System.Timers.Timer(30000.0);
            this.waittimer = new System.Timers.Timer(20000.0);
            this.serveractivecalls = new List<string>();
            this.bckuprunningforprofile = string.Empty;
            this.restrunningforprofile = string.Empty;
            this.m_VersionFileName = string.Empty;
            this.m_SreachPath = "";
            this.sPrvSizeCalcBackupset = string.Empty;
            this.strCurLanguageCode = string.Empty;
            this.VerDetailInitList = new List<VersionDetails>();
            this.VersionDetailsLst = new List<VersionDetails>();
            this.HASH_DUPLICATE = new Hashtable();
            this.MAPPED_DRIVE_BACKUPSET_NAME = string.Empty;
            this.searchAccount = "";
            this.searchTrash = "";
            this.searchPoratble = "";
            this.m_LogFilterDays = 7;
            this.sOutlookExpPath = "";
            this.sOutlookPath = "";

            this.strSnapshotErrorString = string.Empty;
            this.resourceManager = global::Backup.Properties.Resources.ResourceManager;
            this.strResourceValue = string.Empty;
            // -1 marks that no row of the restore tree has been selected yet.
            this.lastSelectedIndexOfRestoreTree = -1;
            this.strDonotShowAgain = string.Empty;
            this.dictLogSummaryKeys = new Dictionary<string, string>();
            this.timer_UpdateSaveStatus = new System.Windows.Forms.Timer();
            this.lstTmpdeviceIDNodes = new List<IDComponent.Utility.ComboBoxItemDeviceID>();
            this.backupLocation = string.Empty;
            // These three plain objects are used only as lock targets, so each must keep one
            // identity for the whole lifetime of the form.
            this.syncobject = new object();
            this.bRefreshCompleted = true;
            this.privateKeyWindowLock = new object();
            this.lockUpgradeObj = new Object();
            this.sPrevBkpset = string.Empty;
            this.m_CurrentBackupSet = string.Empty;
            try
            {
                // IDRIVEAPPLICATION is set to Online_BackUp before anything else runs, so the
                // application-type check further down always compares against this value.
                Client.Utility.UserDetails.IDRIVEAPPLICATION = Convert.ToInt32(Backup_or_Online.Online_BackUp);

                // This inner try lets the constructor go on after a failure in InitializeComponent
                // or icon loading; the failure is only traced. Later lines use designer controls,
                // so if those were never created the outer catch ends the setup instead.
                try
                {
                    this.InitializeComponent();

                    this.pic_DiskImage.Visible = false;
                    this.SetToolTips();

                    Icon icon1 = null;
                    // The compiled-in icon is used first. The resource dictionary's "Icon" key is
                    // used only when that icon is null and the key is non-empty. If both are
                    // missing, the form's Icon is set to null.
                    icon1 = global::Backup.Properties.Resources.form_icon;
                    if (icon1 == null)
                    {
                        if (AppResource.ResourceDictionary.Resources.GetResource("Icon").Length > 0)
                            icon1 = (Icon)(this.resourceManager.GetObject(AppResource.ResourceDictionary.Resources.GetResource("Icon")));
                    }


                    this.Icon = icon1;
                    this.pnl_NetworkBackupStrip.BackColor = System.Drawing.Color.White;
                }
                catch (Exception evsEx)
                {
                    Write_Trace("InitializeComponent: " + evsEx.ToString());
                }

                // Each of these keys overrides the default from the top of the constructor only
                // when the resource returns non-empty text; otherwise the earlier value is kept.
                // IBCOMMON, by contrast, is assigned unconditionally on the next line.
                if (AppResource.ResourceDictionary.Resources.GetResource("Id").Length > 0) this.APP_ID = AppResource.ResourceDictionary.Resources.GetResource("Id");
                if (AppResource.ResourceDictionary.Resources.GetResource("PvtKeyFile").Length > 0) this.PVT_KEY = AppResource.ResourceDictionary.Resources.GetResource("PvtKeyFile");
                if (AppResource.ResourceDictionary.Resources.GetResource("schDataFile").Length > 0) this.SCHDATAFILE = AppResource.ResourceDictionary.Resources.GetResource("schDataFile");
                if (AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI").Length > 0) this.IBWINSERVERINI = AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
                if (AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI").Length > 0) this.IBWINIDRIVEINI = AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
                if (AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE").Length > 0) this.ELMERAIDRIVE = AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
                if (AppResource.ResourceDictionary.Resources.GetResource("Version").Length > 0) this.APP_VERSION = AppResource.ResourceDictionary.Resources.GetResource("Version");

                this.IBCOMMON = AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");

                if (AppResource.ResourceDictionary.Resources.GetResource("StrPortable").Length > 0)
                    Client.Utility.UserDetails.strPortable = AppResource.ResourceDictionary.Resources.GetResource("StrPortable");

                if (AppResource.ResourceDictionary.Resources.GetResource("StrPortablePath").Length > 0)
                    Client.Utility.UserDetails.strPortablePath = AppResource.ResourceDictionary.Resources.GetResource("StrPortablePath");

                // These three paths are taken as-is from resources, with no emptiness check.
                this.IBID_DISKIMAGEBACKUPEXE = AppResource.ResourceDictionary.Resources.GetResource("IBID_DISKIMAGEEXE");
                this.SCH_TERM_FILE = AppResource.ResourceDictionary.Resources.GetResource("scheduletermfile");
                this.SCH_RESTORE_TERM_FILE = AppResource.ResourceDictionary.Resources.GetResource("schedulerestoretermfile");
                Client.Utility.UserDetails.strPrefWindow = IDComponent.Utility.Util.ProductName + " Backup Settings";

                if (AppResource.ResourceDictionary.Resources.GetResource("StrTrayExeName").Length > 0)
                    Client.Utility.UserDetails.strTrayExeName = AppResource.ResourceDictionary.Resources.GetResource("StrTrayExeName");

                // Both branches hide lbl_VisualHelp, so the label ends up hidden whatever the
                // application type is.
                if (Client.Utility.UserDetails.IDRIVEAPPLICATION == Convert.ToInt32(Backup_or_Online.Online_EzelmeRa) || Client.Utility.UserDetails.IDRIVEAPPLICATION == Convert.ToInt32(Backup_or_Online.SYBackup))
                    this.lbl_VisualHelp.Hide();
                else
                    this.lbl_VisualHelp.Hide();

                this.IBLOCAL_PATH_FILE_NAME = AppResource.ResourceDictionary.Resources.GetResource("IBLocalAppPathFName");
                this.BKPSETXML = AppResource.ResourceDictionary.Resources.GetResource("BackupsetXMLFileName");
                this.BACKUP_LOCATION = AppResource.ResourceDictionary.Resources.GetResource("BackupLocation");
                this.IDREGPATH = AppResource.ResourceDictionary.Resources.GetResource("IDREGPATH");


                this.Text = IDComponent.Utility.Util.ProductName;

                // int.Parse throws on non-numeric text, and that exception would send control to
                // the outer catch and skip the rest of the setup.
                if (AppResource.ResourceDictionary.Resources.GetResource("MainTabControlType").Length > 0)
                    this.tab_MainTabCntrl.SetControlType(int.Parse(AppResource.ResourceDictionary.Resources.GetResource("MainTabControlType")));

                // TabPages.RemoveByKey does nothing when no page has the given key, so an
                // unmatched name from resources is harmless.
                if (AppResource.ResourceDictionary.Resources.GetResource("MainTabControlRemovePage").Length > 0)
                    ((TabControl)this.tab_MainTabCntrl).TabPages.RemoveByKey(AppResource.ResourceDictionary.Resources.GetResource("MainTabControlRemovePage"));
                if (AppResource.ResourceDictionary.Resources.GetResource("RefreshTooltipImage").Length > 0)
                    this.pic_RefreshTooltip.Image = (Image)(this.resourceManager.GetObject(AppResource.ResourceDictionary.Resources.GetResource("RefreshTooltipImage")));
                if (AppResource.ResourceDictionary.Resources.GetResource("BriveDorOnlineBackupImage").Length > 0)
                    this.pic_BriveDorOnlineBackup.Image = (Image)(this.resourceManager.GetObject(AppResource.ResourceDictionary.Resources.GetResource("BriveDorOnlineBackupImage")));

                m_AppMutex = AppMutex;
                // Panel2 of splitContainer2 starts collapsed.
                splitContainer2.Panel2Collapsed = true;
                this.m_threadExcute = new ExecuteThread();
                m_OperComplete = new OperationCompleteStatus();
                m_RsyncOperComplete = new RSyncOperationCompleteStatus();

                // result receives the "BackComp" profile value below. An empty value is later
                // treated as "0".
                string result ="";

                GlobalOperation GlobalOp = new GlobalOperation();
                // objBackComp and objUtil are built from the same application path, executable
                // path and stripped profile name. objBackComp is also passed to the migration
                // thread further down.
                BackWardCompatibe objBackComp = new BackWardCompatibe(GlobalOp.sAppPath,GlobalOp.sEXEPath, Util.StripSpecialChars(GlobalOp.sprofilename));
                this.objUtil = new IDComponent.Utility.Util(GlobalOp.sAppPath, GlobalOp.sEXEPath, Util.StripSpecialChars(GlobalOp.sprofilename));
                // Reads the "BackComp" key from the ini file under sAppPath + IBCOMMON + "\\".
                // This can only happen after IBCOMMON, IBWINIDRIVEINI and ELMERAIDRIVE have been
                // read above.
                objUtil.ReadUserProfile(GlobalOp.sAppPath + @IBCOMMON+"\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BackComp", ref result);


                this.RunDialogHandler = new global::UserControls.MessageBoxLinkClickedHandler(IDComponent.Utility.Util.DisplayRunDialog);



                // The localization manager must be configured first, because UserChosenLanguage is
                // read right after. If it holds a name CultureInfo does not recognise, the
                // constructor throws and the outer catch takes over.
                LocalizationResourceManager.Instance.ConfigureLocalizationLanguage();
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);

                // write current culture to the ini file
                objUtil.WriteUserProfile(GlobalOp.sAppPath + @IBCOMMON + "\\", IBWINIDRIVEINI, 
                    ELMERAIDRIVE, "AppProfileUser", IDComponent.Utility.Util.StripSpecialChars(GlobalOp.sprofilename));
                // The culture entry goes to the ini under sLogPath, not under sAppPath like the
                // profile user line above. The value written is CurrentCulture.Name (the
                // formatting culture), not the UI culture set just before.
                objUtil.WriteUserProfile(GlobalOp.sLogPath + @IBCOMMON + "\\", IBWINIDRIVEINI, 
                    ELMERAIDRIVE, "Current_Culture", System.Globalization.CultureInfo.CurrentCulture.Name);
                objUtil.Write_Trace("Main_UI : Writing current culture info to ini file: "
                    + System.Globalization.CultureInfo.CurrentCulture.Name);

                // An empty BackComp value becomes "0", so a missing key behaves like any value
                // other than "1" in the check below.
                if (string.IsNullOrEmpty(result))
                {
                    result = "0";
                }


                // The old-data check runs only when BackComp is not "1" and APP_ID is "4". For
                // example, a missing key becomes "0", and with APP_ID "4" this branch is taken; a
                // stored "1" goes straight to the else branch. MoveIBCommonData is called on both
                // paths, except when the temp path is empty.
                if (result != "1" && APP_ID == "4")
                {
                    // The temp folder is where the marker file Oldver.txt is looked for. A
                    // trailing backslash is added when missing, so the file name can be appended
                    // directly.
                    string sOldVer = System.IO.Path.GetTempPath();
                    if (!string.IsNullOrEmpty(sOldVer))
                    {
                        if (!sOldVer.EndsWith("\\")) sOldVer += "\\";
                        if (File.Exists(sOldVer + "Oldver.txt"))
                        {
                            string strOldVer = string.Empty;
                            // MoveOldIBCommonData runs only when the file text is exactly "955".
                            // The marker file is deleted afterwards whatever it held, so this
                            // check fires at most once per file.
                            objUtil.Read_File(sOldVer, "Oldver.txt", ref strOldVer);
                            if (strOldVer == "955")
                                objBackComp.MoveOldIBCommonData(GlobalOp.sAppPath);

                            Util.DeleteFileEx(sOldVer + "Oldver.txt");
                        }

                        objBackComp.MoveIBCommonData(GlobalOp.sAppPath);
                        

                    }
                }
                else
                {
                    objBackComp.MoveIBCommonData(GlobalOp.sAppPath);
                }
                    

                try
                {
                    // MachineBackupCompatibilityThread runs on its own thread with the same
                    // GlobalOp and objBackComp, while the constructor goes on. The thread is not
                    // marked as background, so it can keep the process alive until it finishes.
                    // Any exception from creating or starting it is swallowed.
                    Thread machinebackupthread = new Thread(() => MachineBackupCompatibilityThread(GlobalOp, objBackComp));
                    machinebackupthread.Start();
                }
                catch
                {
                }
                // The installation run sets bIsInstallation and bDummyFirewallCall. It also writes
                // the demo flag, the installing profile and the install date under sAppPath, and
                // clears the two disk-image keys in the ini under sLogPath.
                if (!string.IsNullOrEmpty(strArgString) && strArgString == "1")
                {
                    bIsInstallation = true;
                    bDummyFirewallCall = true;
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + @IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ShowLocalBkpDemo", "1");
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + @IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "Install", IDComponent.Utility.Util.StripSpecialChars(GlobalOp.sprofilename));
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + @IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "INSTALLEDDATE", objUtil.FormatDate());

                    // code added to resolve 9880, to remove residual value of diskimagebackup while clone module 
                    objUtil.WriteUserProfile(GlobalOp.sLogPath + @IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "DiskImageOpType", string.Empty);
                    objUtil.WriteUserProfile(GlobalOp.sLogPath + @IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "DiskImageRestoreImagePath", string.Empty);
                }

                
                // These handlers are attached to the inner text box and list views of composite
                // controls, not to the composite controls themselves.
                this.SearchBar.txt_KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SearchBar_txt_KeyPress);

                this.SearchBar.m_RoundTextbox.Click += new System.EventHandler(this.m_RoundTextbox_Click);
                this.SearchBar.m_RoundTextbox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_RoundTextbox_MouseDown);
                this.SearchBar.m_RoundTextbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_RoundTextbox_KeyDown);
                this.sliderBandwidth.Scroll += new EventHandler(sliderBandwidth_Scroll);
                this.systemBackupForm1.LaunchSchedulerScreen += new Backup.Forms.SystemBackupForm.LaunchScheduleHandler(SysBackupForm_LaunchSchedulerScreen);

                // The search bar text is updated only when the "UpdateSearchBarText" resource key
                // is non-empty; the value of that key is not used.
                if (AppResource.ResourceDictionary.Resources.GetResource("UpdateSearchBarText").Length > 0)
                    this.UpdateSearchBarText(GetSearchDeviceKey());

                this.listview_VersionHistory.m_ListViewControl.MouseDown += new MouseEventHandler(m_ListViewControl_MouseDown);
                this.listView_Search.m_ListViewControl.MouseDown += new MouseEventHandler(this.Search_MouseDown);
                // Centres lblNoItems in the restore tab and then shifts it 54 px to the right. For
                // example, a tab 800 px wide with a label 200 px wide gives Left = 300 + 54 = 354.
                this.lblNoItems.Left = ((this.Restoretabpage.Width - this.lblNoItems.Width) / 2) + 54;
                this.lblNoItems.Top = (this.Restoretabpage.Height - this.lblNoItems.Height) / 2;
                // Keeps the starting location of the progress panel so it can be compared with or
                // restored to later.
                m_PrvPrgsPnl = this.pnl_BkpMainUI_Progress.Location;
                // Double buffering plus AllPaintingInWmPaint and UserPaint makes the form paint
                // itself in one pass. ResizeRedraw repaints the whole form whenever it is resized.
                this.DoubleBuffered = true;
                 SetStyle(ControlStyles.ResizeRedraw, true);
                 SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                 SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);

                Last_formsize = this.Size;
                // The logo follows the same fallback as the icon: the compiled-in image first,
                // then the "Logo" resource key. The result is kept in m_BriveDorLogo as well as in
                // pic_Logo.
                Image icon = global::Backup.Properties.Resources.main_logo;
                if (icon == null)
                {
                    if (AppResource.ResourceDictionary.Resources.GetResource("Logo").Length > 0)
                        icon = (Image)(this.resourceManager.GetObject(AppResource.ResourceDictionary.Resources.GetResource("Logo")));
                }


                
                this.pic_Logo.Image = m_BriveDorLogo = icon;
                // The logo is stacked under lbl_Maximize and the version label under the logo. The
                // version label's Top is reset a few lines below with an added offset.
                this.pic_Logo.Top = this.lbl_Maximize.Bottom;
                this.lbl_Version_MainUI.Top = this.pic_Logo.Bottom;

                // Unlike the earlier keys, these visibility flags have no length check. An empty
                // or non-boolean value makes bool.Parse throw, and the outer catch then skips
                // every remaining step, including all event wiring.
                this.pnl_SelectDrive.Visible = bool.Parse(AppResource.ResourceDictionary.Resources.GetResource("PnlSelectDriveVisible"));
                this.cmbbox_PortableDrive.Visible = bool.Parse(AppResource.ResourceDictionary.Resources.GetResource("CmbBoxPortableDriveVisible"));
                this.lblStorageSpace.Visible = bool.Parse(AppResource.ResourceDictionary.Resources.GetResource("LblStorageSpaceVisible"));
                this.pic_BriveDorOnlineBackup.Visible = bool.Parse(AppResource.ResourceDictionary.Resources.GetResource("PicBriveDorOnlineBackupVisible"));
                // The version label's Top becomes the logo's bottom plus the LblVersionTop value
                // minus 2. For example, a bottom of 120 and a value of 10 gives 128.
                this.lbl_Version_MainUI.Top = this.pic_Logo.Bottom + int.Parse(AppResource.ResourceDictionary.Resources.GetResource("LblVersionTop")) - 2;
                this.pnl_NextSchTime.Visible = bool.Parse(AppResource.ResourceDictionary.Resources.GetResource("PnlNextSchTimeVisible"));
                this.lbl_Quota.Visible = bool.Parse(AppResource.ResourceDictionary.Resources.GetResource("LblQuotaVisible"));
                this.prgs_Quota.Visible = bool.Parse(AppResource.ResourceDictionary.Resources.GetResource("PrgsQuotaVisible"));
                this.pnl_Upgrade.Visible = bool.Parse(AppResource.ResourceDictionary.Resources.GetResource("PnlUpgradeVisible"));

                this.pictSearchShare.Visible = bool.Parse(AppResource.ResourceDictionary.Resources.GetResource("PictSearchShareVisible"));
                this.pnl_BandwidthThrottle.Visible = bool.Parse(AppResource.ResourceDictionary.Resources.GetResource("PnlBandWidthVisible"));
                this.shadowdown = global::Backup.Properties.Resources.tshadowdown;
                this.shadowRight = global::Backup.Properties.Resources.tshadowright;
                // frmLogin is created here, but it is made a child of this window and gets its
                // event handlers only further down.
                this.frmLogin = new Login();
                this.objGlobal = new IDComponent.Utility.EVSGlobals();
                this.m_XmlParser = new Parser();

                this.m_LocalBrowser = new LocalBrowse("LocalBrowse", "*");
                this.m_RestoreOrigLoc = new RestoreOrigLoc();
                this.EnumBksetFilesTmpCont = new System.Collections.Generic.List<string>();

                this.TVControl = new Client.TreeViews.TreeViewControl_Old();
                // m_FBModel and m_FBLocalModel refer to the same FolderBrowserModel instance, so a
                // change through either one is seen by both.
                this.m_FBModel = new FolderBrowserModel("Local");
                this.m_FBLocalModel = this.m_FBModel;

                GetMyFilesSet();

                this.EnumCriticalDatasetTmp = new System.Collections.Generic.List<string>();

                LoadRefPath();

                // _treeView_Remote is the inner TreeViewAdv of TreeView_Remote. The lines below
                // set columns 0 to 3, so the tree must already have at least four columns;
                // otherwise an index exception ends the setup.
                this._treeView_Remote = TreeView_Remote.m_treeViewAdv;
                this._treeView_Remote.Name = "_treeViewRemote";
                this._treeView_Remote.Columns[0].Sortable = true;
                this._treeView_Remote.Columns[1].Sortable = true;
                this._treeView_Remote.Columns[2].Sortable = true;
                this._treeView_Remote.Columns[3].Sortable = true;
                this._treeView_Remote.Columns[0].SortOrder = System.Windows.Forms.SortOrder.Ascending;
                this._treeView_Remote.Columns[1].SortOrder = System.Windows.Forms.SortOrder.Ascending;
                this._treeView_Remote.Columns[2].SortOrder = System.Windows.Forms.SortOrder.Ascending;
                this._treeView_Remote.Columns[3].SortOrder = System.Windows.Forms.SortOrder.Ascending;

                this._treeView_Remote.MouseClick += new MouseEventHandler(_treeView_MouseClick1);
                this._treeView_Remote.Expanded += new EventHandler<global::TreeView.Controls.Tree.TreeViewAdvEventArgs>
                    (_treeView_Expanded);
                this._treeView_Remote.MouseDown += new MouseEventHandler(this._treeView_MouseDown);
                this._treeView_Remote.NodeCheck += new EventHandler<TreeNodeAdvMouseEventArgs>(NodeCheck);
                this._treeView_Remote.NodeMouseClick += new EventHandler<TreeNodeAdvMouseEventArgs>(NodeMouseClick);
                this._treeView_Remote.KeyUp += new KeyEventHandler(this._treeView_KeyUp);
                this._treeView_Remote.ColumnClicked += new EventHandler<TreeColumnEventArgs>(this._treeView_ColumnClicked);

                // AllowDrop, together with the ItemDrag and DragOver handlers, enables dragging
                // within the remote tree.
                this._treeView_Remote.AllowDrop = true;
                this._treeView_Remote.ItemDrag += new ItemDragEventHandler(this._treeView_Remote_ItemDrag);

                this._treeView_Remote.DragOver += new DragEventHandler(this._treeView_Remote_DragOver);
                this._treeView_Remote.MouseLeave += new EventHandler(this._treeView_Remote_MouseLeave);

                // For Restore tab
                Sch_LV_Restoreset_Ctrl.EnableDynamicColumns = true;

                // The restore-set list is emptied and then given exactly one column, whose Tag is
                // set to "string".
                this.Sch_LV_Restoreset_Ctrl.m_ListViewControl.Columns.Clear();

                ColumnHeader columnHead = new ColumnHeader();
                columnHead.Tag = "string";
                this.Sch_LV_Restoreset_Ctrl.m_ListViewControl.Columns.Add(columnHead);


                // Sch_LV_Restoreset is a shortcut to the ListView inside Sch_LV_Restoreset_Ctrl.
                // It shares imageListFilesDir with the search results list.
                Sch_LV_Restoreset = Sch_LV_Restoreset_Ctrl.m_ListViewControl;
                this.Sch_LV_Restoreset.CheckBoxes = false;
                this.Sch_LV_Restoreset.SmallImageList = imageListFilesDir;
                this.Sch_LV_Restoreset.KeyDown += new KeyEventHandler(this.Sch_LV_Restoreset_KeyDown);
                this.listView_Search.m_ListViewControl.SmallImageList = imageListFilesDir;

                AlignMainUIComponents();

                // Passes the login form's handle and this form's handle to SetParent. Reading
                // Handle forces each window handle to be created if it does not exist yet.
                SetParent(this.frmLogin.Handle, this.Handle);
                // Both stopwatches start stopped at zero and are not started here.
                bkp_elapsed = new Stopwatch();
                rst_elapsed = new Stopwatch();
                bkp_elapsed.Reset();
                rst_elapsed.Reset();
                this.advancedBackup1.LaunchSchedulerScreen += new AdvanceBackup.AdvancedBackup.LaunchScheduleHandler(advancedBackup1_LaunchSchedulerScreen);
                this.advancedBackup1.Navigated += new AdvanceBackup.AdvancedBackup.ScreenNavigationHandler(advancedBackup1_Navigated);
                this.advancedBackup1.RefreshSchedulerScreen += new AdvanceBackup.AdvancedBackup.RefreshScheduleHandler(advancedBackup1_RefreshSchedulerScreen);
                this.advancedBackup1.VersionInfoVisibleChanged += new EventHandler<AdvanceBackup.VersionInfoArgs>(advancedBackup1_VersionInfoVisibleChanged);
                this.advancedBackup1.StopServicePolling += new System.EventHandler<IDComponent.Utility.Util.StatusEventArgs>(this.advancedBackup1_StopServicePolling);
                this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
                this.mnuPaste.Click += new System.EventHandler(this.mnuPaste_Click);
                this.Drivewatcher = new Client.Utility.WatcherSystem();
                this.Drivewatcher.StartDragDropRestore += new WatcherSystem.RestoreStart(WatcherSystem_StartDragDropRestore);
                ((TabControl)this.tab_MainTabCntrl).TabPages.Remove(this.Synctabpage);

                this.mnu_RestoreVersions.DropDown.Paint += new System.Windows.Forms.PaintEventHandler(this.DropDown_Paint);

                // objUtil is passed in along with true.
                this.ReLaunchTray(objUtil, true);

                // The stripped profile name is appended to each base name. If it were abc, the
                // results would be "Default BackupSet_abc", "LocalBackupSet_abc", and the
                // MappedDriveBackupsetName resource value followed by "_abc".
                this.DEFAULT_BKPSET = this.DEFAULT_BKPSET + "_" + IDComponent.Utility.Util.StripSpecialChars(Client.Utility.UserDetails.GetUserDetailsObj().sProfilename);
                this.LOCALBKPSET_NAME = this.LOCALBKPSET_NAME + IDComponent.Utility.Util.StripSpecialChars(Client.Utility.UserDetails.GetUserDetailsObj().sProfilename);
                this.MAPPED_DRIVE_BACKUPSET_NAME = AppResource.ResourceDictionary.Resources.GetResource("MappedDriveBackupsetName") + "_" + IDComponent.Utility.Util.StripSpecialChars(Client.Utility.UserDetails.GetUserDetailsObj().sProfilename);

                // SystemEvents is static, so this subscription keeps the form referenced until the
                // handler is removed.
                SystemEvents.SessionSwitch += new SessionSwitchEventHandler(this.SystemEvents_SessionSwitch);



                // CreateClient runs on a separate foreground thread at the same time as the
                // remaining setup below.
                Thread backgroundThread = new Thread(CreateClient);
                backgroundThread.Start();

                diskImageForm = new DiskImageForm();
                objUtil.Write_Trace("diskImageForm is Null? " + (diskImageForm == null).ToString());
                // The disk-image control shares advancedBackup1_StopServicePolling with the
                // advanced backup control, so both raise the same service-polling stop handling.
                this.diskImageForm.DiskImageControl.LaunchDiskImgBkpRst += new Backup.Controls.DiskImageControl.LaunchDiskImgHandler(diskImageControl1_LaunchDiskImgBkpRst);
                this.diskImageForm.DiskImageControl.LaunchSchedulerScreen += new AdvanceBackup.AdvancedBackup.LaunchScheduleHandler(this.DiskImageForm_LaunchSchedulerScreen);
                this.diskImageForm.DiskImageControl.StopServicePolling += new System.EventHandler<IDComponent.Utility.Util.StatusEventArgs>(this.advancedBackup1_StopServicePolling);

                result = "";
                // RestoreOrigLoc is read from the same ini location as BackComp. Only "1", after
                // trimming, checks the box and hides the destination panel; any other value,
                // including an empty one, shows the panel.
                objUtil.ReadUserProfile(GlobalOp.sAppPath + @IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "RestoreOrigLoc", ref result);

                if (result.Trim() == "1")
                {
                    this.chkRestoreOrigLoc.Checked = true;
                    this.pnl_RestoreDestSelect.Hide();
                }
                else
                {
                    this.chkRestoreOrigLoc.Checked = false;
                    this.pnl_RestoreDestSelect.Show();
                }

                // The checkbox is hidden in both cases, so its Checked state is kept but the user
                // never sees it.
                this.chkRestoreOrigLoc.Hide();

                // The login handlers are attached after SetParent has linked frmLogin to this
                // window.
                this.frmLogin.LoginChanged += new EventHandler<IDComponent.Utility.Util.UserChangedEventArgs>(frmLogin_LoginChanged);
                this.frmLogin.LoginCompleted += new EventHandler(frmLogin_LoginCompleted);
                this.diskImageForm.DiskImageControl.HideShowPanels += new System.EventHandler(this.diskImageControl1_HideShowPanels);
                this.diskImageForm.HideShowPanels += new EventHandler(this.diskImageControl1_HideShowPanels);
                this.FormClosing += new FormClosingEventHandler(this.Main_UI_FormClosing);
                this.OnlineBackupControl.ShowBackupSettings += new System.EventHandler(this.backupControl_ShowBackupSettings);
                this.OnlineBackupControl.OnBackupsetcontentChanged += new Backup.Controls.BackupCntrl.BackupsetupdateHandler(this.backupControl_OnBackupsetcontentChanged);
                this.OnlineBackupControl.BackupTypeChanged += new Backup.Controls.BackupCntrl.BackupTypeChangedHandler(this.backupControl_BackupTypeChanged);
                this.OnlineBackupControl.UpdatePrgrsPercentage += new System.EventHandler<IDComponent.Utility.Util.ProgressStateEventArgs>(this.backupControl_UpdatePrgrsPercentage);
                this.OnlineBackupControl.OnDeleteBackupSet += new Backup.Controls.BackupCntrl.BackupsetupdateHandler(this.backupControl_OnDeleteBackupSet);
                this.OnlineBackupControl.OnBackupsetAdded += new Backup.Controls.BackupCntrl.BackupsetupdateHandler(this.backupControl_OnBackupsetAdded);
                this.OnlineBackupControl.OnBackupSetNameRenamed += new Backup.Controls.BackupCntrl.BackupsetrenameeHandler(this.backupControl_OnBackupSetNameRenamed);
                this.OnlineBackupControl.OnBackupsetChanged += new Backup.Controls.BackupCntrl.BackupsetupdateHandler(this.backupControl_OnBackupsetChanged);
                this.OnlineBackupControl.ReloadNetworkBackupset += new BackupCntrl.ReloadNetworkBackupsetHandler(OnlineBackupControl_ReloadNetworkBackupset);

                // Settings, scheduler and login changes all report to Main_UI_UpdateSaveStatus, so
                // that single handler handles save-status updates from all three sources.
                this.settingsControl.LanguageChanged += new EventHandler(settingsControl_LanguageChanged);
                this.settingsControl.UpdateSaveStatus += new EventHandler<Util.UpdateStatusEventArgs>(Main_UI_UpdateSaveStatus);
                this.settingsControl.VerifySelectionNowClicked += new EventHandler(settingsControl_VerifySelectionNowClicked);
                this.settingsControl.ExcludeListChanged += new global::UserControls.Settings.ExcludeListChangedDelegate(settingsControl_ExcludeListChanged);
                this.settingsControl.NickNameUpdated += new EventHandler(NickNameUpdatedEventHandler);
                this.schControl.UpdateSaveStatus += new EventHandler<Util.UpdateStatusEventArgs>(Main_UI_UpdateSaveStatus);
                this.frmLogin.UpdateSaveStatus += new EventHandler<Util.UpdateStatusEventArgs>(Main_UI_UpdateSaveStatus);

                SubscribeToServiceStopEvents();

                if (!string.IsNullOrEmpty(strArgString) && strArgString == "settings")
                {
                    this.IsSettingsTabOpen = true;
                }

                // Replaces the empty dictionary created at the top with the localized log-summary
                // keys.
                this.dictLogSummaryKeys = LocalizationUtility.GetLogSummaryKeys();
                RerenderWindow();
                RefreshExcludeList();
                ServiceName = AppResource.ResourceDictionary.Resources.GetResource("ServiceDisplayName");
                // pnl_DeviceList is moved into the blue strip and then placed 385 px plus the help
                // icon's width in from the strip's right edge. For example, a strip 1200 px wide,
                // a panel 200 px wide and a help icon 30 px wide give X = 585; Y is 4 px above the
                // header.
                pnl_DeviceList.Parent = pnl_BlueStrip;
                Point po = this.PointToScreen(pnl_DeviceList.Location);
                po = pnl_BlueStrip.PointToClient(po);
                pnl_DeviceList.Location = new Point(pnl_BlueStrip.Width - pnl_DeviceList.Width - pictHelp.Width - 385, lbl_Header.Top - 4);
                this.pnl_DeviceList.Show();
                this.pnl_DeviceList.BringToFront();
                this.lblSearchPath.Text = LocalizationUtility.GetLocalizationString("Searching_IN");
                this.lblStorageSpace.Text = LocalizationUtility.GetLocalizationString("MSG_PORTSTORAGESPACE");
                label23.Text = LocalizationUtility.GetLocalizationString("VERI_IN_PROG");
                this.lbl_WaterMarkRstset_Mainfrm.Text = LocalizationUtility.GetLocalizationString("ADD_FILE_FLD_4_RST");
                this.label25.Text = LocalizationUtility.GetLocalizationString("MSG_CHANGES_SAVED");


                // Each of the three backup controls gets a header, a control type, a backup-set
                // name and a set type. All three share AlignBackupControl and
                // SetOnlineBkpHasMapDrive. The names used are the suffixed values computed
                // earlier, so that step must come first.
                OnlineBackupControl.ControlHeader = "Files for Online backup";
                OnlineBackupControl.BackupControlType = IDComponent.Utility.Util.BackupControlType.OnlineBackup;
                OnlineBackupControl.LoadBackupControls += new BackupCntrl.AlignCtrlHandler(AlignBackupControl);
                OnlineBackupControl.BackupSetName = DEFAULT_BKPSET;
                OnlineBackupControl.BackupsetType = BackupSetType.Backup;
                OnlineBackupControl.setMappedBcksetExists += new BackupCntrl.MappedbkpsetExistsHandler(SetOnlineBkpHasMapDrive);

                this.NetworkBackupControl.ControlHeader = "Mapped and External drive files for Online backup";
                this.NetworkBackupControl.BackupControlType = Util.BackupControlType.NetworkBackup;
                this.NetworkBackupControl.AlignBackupControls += new EventHandler(NetworkBackupControl_AlignBackupControls);
                this.NetworkBackupControl.LoadBackupControls += new BackupCntrl.AlignCtrlHandler(AlignBackupControl);
                NetworkBackupControl.BackupSetName = MAPPED_DRIVE_BACKUPSET_NAME;
                NetworkBackupControl.BackupsetType = BackupSetType.MAPPED_DRIVE;
                NetworkBackupControl.setMappedBcksetExists += new BackupCntrl.MappedbkpsetExistsHandler(SetOnlineBkpHasMapDrive);

                LocalBackupControl.ControlHeader = "Files for Local backup.";
                LocalBackupControl.BackupControlType = IDComponent.Utility.Util.BackupControlType.LocalBackup;
                this.LocalBackupControl.AlignBackupControls += new EventHandler(LocalBackupControl_AlignBackupControls);
                this.LocalBackupControl.LoadBackupControls += new BackupCntrl.AlignCtrlHandler(AlignBackupControl);
                LocalBackupControl.BackupSetName = LOCALBKPSET_NAME;
                LocalBackupControl.BackupsetType = BackupSetType.Local;
                LocalBackupControl.setMappedBcksetExists += new BackupCntrl.MappedbkpsetExistsHandler(SetOnlineBkpHasMapDrive);
                // The local control shares the content-change handler that OnlineBackupControl
                // already uses.
                LocalBackupControl.OnBackupsetcontentChanged += new BackupCntrl.BackupsetupdateHandler(this.backupControl_OnBackupsetcontentChanged);

                // The online-backup label uses a localized format string, while the online-restore
                // label uses a fixed English format. Both insert the product name.
                rdbOnlineBackup.Text = string.Format(LocalizationUtility.GetLocalizedMessage("RDBONLINEBACKUP"), IDComponent.Utility.Util.ProductName);
                rbOnlineRestore.Text = string.Format("Restore files from my {0} account", IDComponent.Utility.Util.ProductName);
            }
            catch (Exception ex)
            {
                // The exception is only traced, and the constructor returns normally, so the form
                // exists with whatever setup finished before the failure.
                Write_Trace("Main_UI: " + objUtil.FormatExceptionData(ex));
            }
        }
    }
}
