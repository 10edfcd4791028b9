/*
 * Holds the state of the main backup client window: feature and progress flags, saved window
 * position and size, helper objects for browsing, threading and parsing, the designer-created
 * controls for the backup, restore, schedule, sync and settings tabs, and native Win32 entry
 * points. The fields have no logic of their own. The partial class's other members read and set
 * them, so the flags stay false and the references stay null until those members assign them. Two
 * status objects are static and are created when the type is first used, before any window exists.
 * The Win32 constants and imports cover sending messages, activating and reparenting windows,
 * replacing the window procedure, reading INI values and finding special folders.
 */
namespace Client.Forms
{
    using Backup;
    using Backup.Forms;
    using Client;
    using Client.ClientEVSOperations;
    using Client.Utility;
    using IDComponent;
    using IDComponent.TCP;
    using IDComponent.Utility;
    using Microsoft.Win32;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using UserControls;

    public partial class Main_UI : Form
    {
        private bool IsSettingsTabOpen = false;


        /// <summary>
        /// Being a private const, its value is compiled into every use inside this class, so
        /// editing the text here changes every comparison or label that reads it.
        /// </summary>
        private const string RESTORE_SET = "Restore ItemSet";
        private bool bDefautAdd;
        private int m_iWindowPosX;
        private int m_iWindowPosY;
        /// <summary>
        /// A long, so a running total can pass int's limit of 2,147,483,647 without overflowing. It
        /// starts at 0.
        /// </summary>
        private long totalBkpSetSize;
        private bool bDonotLoadAgain;
        private bool bSyncEnabled;
        /// <summary>
        /// Public fields, so other forms can read or write these flags directly; no property checks
        /// the values written.
        /// </summary>
        public bool bIsLocalBkp = false;
        public bool bIsLocalSchBackup;
        private bool bIsSrvrLocalBkpSelected = false;
        private bool bOnlineBkpHasMapDrive = false;
        private System.Windows.Forms.TabPage LastTabPage;
        private bool isChangeLanguageLoading;
        private IDComponent.TCP.BackupType bkptype;
        private frm_PortableSyncDelete frmSyncPortableDelete;
        /// <summary>
        /// Static, so one Mutex reference is shared by every Main_UI in the process and lives as
        /// long as the type does. It is null until assigned.
        /// </summary>
        private static Mutex m_AppMutex;
        public bool bDiskImageClicked = false;
        public int restoreCount;
        private ExecuteThread m_threadExcute;
        /// <summary>
        /// Null until a thread is created. A Thread object can be started only once, so each
        /// further run needs a new Thread.
        /// </summary>
        private Thread LDBMerge_thread;
        private Util objPortableLDBUtil;
        private Login frmLogin;
        public LocalBrowse m_LocalBrowser;
        public LocalBrowse m_RemoteBrowser;
        public RestoreOrigLoc m_RestoreOrigLoc;
        private Util.BackupControlAlign BkpCtrlLastVal;
        /// <summary>
        /// Static and created by its initializer when the type is first used. Every Main_UI
        /// instance, and any code holding only the type name, reaches this same object, so
        /// replacing it affects all readers.
        /// </summary>
        public static OperationCompleteStatus m_OperComplete = new OperationCompleteStatus();
        /// <summary>
        /// Same static pattern as m_OperComplete: one shared instance per process, created before
        /// any form exists.
        /// </summary>
        public static RSyncOperationCompleteStatus m_RsyncOperComplete = new RSyncOperationCompleteStatus();
        private bool bMoveFlag;

        /// <summary>
        /// Standard Win32 values. Sending WM_NCLBUTTONDOWN (0xA1) with wParam HT_CAPTION (2), after
        /// ReleaseCapture, makes Windows treat a mouse press as one on the title bar, so the system
        /// moves the window the way it does when the title bar is dragged.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 2;
        /// <summary>
        /// Private message numbers. 0x5ABC, 0x6ABC, 0x2ABC and 0x3FDE all lie in the 0x0400 to
        /// 0x7FFF band that Windows leaves for a window class's own messages, so they cannot clash
        /// with system messages. The sender and receiver must use the same values.
        /// </summary>
        public const int WM_SCH = 0x5ABC;
        public const int WM_SCH_PROG = 0x6ABC;
        public const int WM_PREF_EXCL = 0x2ABC;
        public const int WM_MAINUI_LOADCOMPLETE = 0x3FDE;
        /// <summary>
        /// Used as nCmdShow for ShowWindow: it activates and shows the window and returns it to its
        /// normal size if it was minimized or maximized.
        /// </summary>
        public const int SW_SHOWNORMAL = 1;
        /// <summary>
        /// Standard window style (WS_) and class style (CS_) bits. Each is a single bit, so they
        /// combine with | and are tested with &amp;. WS_CLIPCHILDREN stops the parent from painting
        /// over its child controls, which cuts flicker. CS_DBLCLKS lets the window receive
        /// double-click messages.
        /// </summary>
        private const int WS_CLIPCHILDREN = 0x2000000;
        private const int WS_MINIMIZEBOX = 0x20000;
        private const int WS_MAXIMIZEBOX = 0x10000;
        private const int WS_SYSMENU = 0x80000;
        private const int CS_DBLCLKS = 8;
        private bool IsVerificationpnlShown = false;
        private const int cGrip = 8;
        private System.Drawing.Size Last_formsize = new System.Drawing.Size(0, 0);
        /// <summary>
        /// Loaded from the project resources by a field initializer, which runs before the
        /// constructor body, so the image is ready before any constructor code runs. This instance
        /// keeps that one Image object.
        /// </summary>
        private System.Drawing.Image m_BriveDorLogo = Client.Properties.Resources.BriveDor_Logo;
        public bool IsLoadComplete;
        private bool bRestoreSchedule;
        private bool m_WindowMaximized;
        private System.Drawing.Rectangle m_prvFormPosition;
        private System.Drawing.Size m_prvMinFormSize;
        private System.Drawing.Point m_PrvPrgsPnl;
        private bool IsUsernameFocused;
        private bool IsSearchWindow;
        public bool IsTrashSearch;
        public bool IsSnapshotSearch; // added for showing snapshot version
        private bool bShowLocalBkpDemo;
        private bool bShowRestoreDemo;
        private bool bIsRstDemoShown;
        private bool bIsInstallation;
        private bool bIsDragDropRestore;
        private bool bDoDragDropRestore;
        private bool bDummyFirewallCall;
        private bool bShowRestoreLoc;
        public bool bIsSyncCGICalled;
        private int m_LastTabIndex;
        private int nPrgCnt;
        private bool bRefreshLock;
        private bool bAddBkpsetFlag;
        private int Globalindex;
        private bool bPauseBackup;

        private bool bShowBckupProgressClicked;
        private bool bShowRestProgressClicked;
        private bool bShowDiskImgProgressClicked;
        private bool bShowProgressRecieved;
        private bool clearpausedbckuprestore;
        private bool bbkpstopclicked;
        private bool breststopclicked;
        private bool bIsSvcStopWarningShown;

        private bool isTrashRestoreClicked;
        private WatcherSystem Drivewatcher;
        /// <summary>
        /// Null until created. A Stopwatch counts from Start, and Elapsed keeps growing until Stop;
        /// Reset or Restart is needed to count from zero again.
        /// </summary>
        private Stopwatch bkp_elapsed;
        private Stopwatch rst_elapsed;
        private bool loadCancelled;
        private ListView Sch_LV_Restoreset;
        private bool bRestoreVersionClicked;
        /// <summary>
        /// The global:: prefix starts the lookup at the root namespace, so TreeView resolves to the
        /// top-level TreeView library and not to System.Windows.Forms.TreeView or a name nested
        /// under Client.
        /// </summary>
        private global::TreeView.Controls.Tree.TreeViewAdv _treeView_Remote;
        /// <summary>
        /// Image objects hold unmanaged GDI+ memory, which is freed only by Dispose or by
        /// finalization.
        /// </summary>
        private System.Drawing.Image shadowdown = null;
        private System.Drawing.Image shadowRight = null;
        private System.Drawing.Image MyBitmap = null;
        private bool isclickfrombutton = false;

        /// <summary>
        /// Holds the value SetWindowLong returns when GWL_WNDPROC is replaced, which is the
        /// previous window procedure. CallWindowProc needs this value so that messages the new
        /// procedure does not handle still reach the original one. Zero means either SetWindowLong
        /// failed or it has not been called yet.
        /// </summary>
        private int lpPrevWndProc;
        /// <summary>
        /// Standard constants. GWL_WNDPROC selects the window procedure slot for SetWindowLong.
        /// WM_COPYDATA (0x4A) lets another process pass a block of data; its lParam points to a
        /// COPYDATASTRUCT that is valid only while the message is being handled.
        /// </summary>
        private const int GWL_WNDPROC = -4;
        private const int WM_COPYDATA = 74;
        /// <summary>
        /// A delegate handed to native code as a function pointer must stay referenced from managed
        /// code for as long as Windows may call it. Otherwise the garbage collector can free it,
        /// and the next message jumps to freed memory. Keeping it in a field of the form keeps it
        /// alive as long as the form is.
        /// </summary>
        private Win32WndProc newWndProc;

        private Parser m_XmlParser;
        private IDComponent.Utility.EVSGlobals objGlobal;

        private bool bModeLoadBackupSet;
        private Client.TreeViews.TreeViewControl_Old TVControl;
        private System.Collections.Generic.List<string> EnumCriticalDatasetTmp;
        private System.Collections.Generic.List<string> EnumBksetFilesTmpCont;
        private string sTempStr;


        private FolderBrowserModel m_FBModel;
        private FolderBrowserModel m_FBLocalModel;
        private bool bPermission;

        /// <summary>
        /// Shell folder IDs for SHGetSpecialFolderPath: 14 is the current user's My Videos folder
        /// and 31 is the all-users Favorites folder.
        /// </summary>
        private const int CSIDL_MYVIDEO = 14;
        private const int CSIDL_COMMON_FAVORITES = 31;

        /// <summary>
        /// Null until a handler is assigned; invoking it while null throws NullReferenceException.
        /// </summary>
        UserControls.MessageBoxLinkClickedHandler RunDialogHandler = null;
        public STRUCTAUTOFILELIST SimpAutoAppPath;
        private bool _NoMirrorPath = false;
        private string _prevuser;
        
        Backup.Forms.DiskImageForm diskImageForm;
        private bool isLocalBackupSelected;

        private Util objUtil;
        private bool schStatus;
        private bool schNextStatus;
        /// <summary>
        /// Tcp Client instance.
        /// </summary>
        private IDComponent.TCP.TCPClient client;
        private bool bckupstopped;
        private bool bNodeExpanded = false;
        private bool isAutoLogin = false;
        private bool isLoginSuccessful = false;
        private bool isFromSchTab;
        private bool bDiskImageClicked4BackClick;
        /// <summary>
        /// Auto-property: false until set, and any caller can read or write it.
        /// </summary>
        public bool IsAutoUpdateInstall { get; set; }
        /// <summary>
        /// Null until a handler subscribes, so raising it needs a null check or ?.Invoke.
        /// </summary>
        public event EventHandler LanguageChanged;
        /// <summary>
        /// Auto-property: holds DateTime.MinValue until it is assigned.
        /// </summary>
        public DateTime SnapShotStartDate { get; set; }
        private IContainer components = null;
        private TabControlEx tab_MainTabCntrl;
        private TabPage Schtabpage;
        private PictureBox pic_Logo;
        private Panel pnl_TopRight;
        private PictureBox pic_Close;
        private PictureBox pic_Maximize;
        private PictureBox pic_Minimize;
        private BufferedPanel pnl_BlueStrip;
        private Label lbl_UserName;
        private Panel pnl_Upgrade;
        private PictureBox pic_TopSeparator;
        private Label lbl_Header;
        private Label lbl_Version_MainUI;
        private Panel pnl_NextSchTime;
        private PictureBox pic_TabSeparator1;
        private PictureBox pic_TabSeparator2;
        private Label lbl_NxtSchStatic;
        private Label lbl_NxtSchTime;
        private PictureBox pic_Back;
        private Panel pnl_BkpMainUI_Progress;
        private Label lbl_BkpMsgDisplay;
        private PictureBox pic_TabSeperator;
        private PictureBox pic_ShowBkPrgs;
        private Label lbl_BkpPerctDispaly;
        private TabPage Backuptabpage;
        private Label lbl_TabControlPatch;
        private BufferedPanel pnl_Sync;
        private Label label6;
        private PictureBox pictureBox10;
        private BufferedPanel pnl_SearchIcons;
        private PictureBox Restore_Search;
        private PictureBox pic_SearchDelete;
        private PictureBox pictSearchShare;
        private ContextMenuStrip Menu_Restore;
        private ToolStripMenuItem mnu_Version;
        private ToolStripMenuItem mnu_CreateFolder;
        private ToolStripMenuItem mnu_RefreshFolder;
        private ToolStripMenuItem mnu_Rename;
        private ToolStripTextBox mnu_RenameTextbox;
        private ToolStripTextBox mnu_CreateDirTextbox;
        private ImageList imageListFilesDir;
        private ToolStripMenuItem searchToolStripMenuItem;
        private ContextMenuStrip Menu_Search;
        private ToolStripMenuItem mnuSearchVersion;
        private ToolStripMenuItem mnuSearchShare;
        private ToolStripTextBox mnu_SearchTextBox;
        private Panel panelBackupProg;
        private BufferedPanel pnl_BkpPrgsResumeStop;
        private PictureBox pictBkpPauseRes;
        private PictureBox pictBkpstop;
        private PictureBox pictBkpHide;
        private CheckBox chkAutoPause;
        private Label lblBkpTimeLeft;
        private Label lblBkpTimeElapsed;
        private Label lbl_BkpProgPerc;
        private Label lbl_BkpFilePath;
        private Label lblBkpRestProg;
        private BufferedPanel pnl_TrashIcons;
        private PictureBox Restore_Trash;
        private PictureBox pic_TrashPutBack;
        private PictureBox pic_TrashDelete;
        private PictureBox pict_EmptyTrash;
        private PictureBox pic_Trash;
        private Label label2;
        private Panel pnl_MainUI_ProgRest;
        private BufferedPanel RestorePauseStop;
        private PictureBox pictRestorePauseRes;
        private PictureBox pictStopRestore;
        private Label lbl_RestPercDispaly;
        private PictureBox pic_ShowRestPrgs1;
        private Label lbl_RestMsgDisplay;
        private PictureBox pictureBox7;
        private BufferedPanel BackupPauseStop;
        private PictureBox pictBackupPauseRes;
        private PictureBox pictStopBackup;
        private ToolStripMenuItem mnu_GetFolderSize;
        public UserControls.ProgressBar prgs_Quota;
        public Label lbl_Quota;
        /// <summary>
        /// The full name is needed because System.Threading is also imported and has its own Timer.
        /// This WinForms Timer raises Tick on the UI thread through the message loop, so a Tick
        /// handler may touch controls directly but freezes the window while it runs. Its Interval
        /// is in milliseconds.
        /// </summary>
        private System.Windows.Forms.Timer timer_BkpProgress;
        private Label lblSearchPath;
        public SearchBar SearchBar;
        private System.Windows.Forms.Timer timer_RestoreProgress;


        public PictureBox pic_UsernameDownArrow;
        private ContextMenuStrip Menu_Local;
        private ToolStripMenuItem mnu_LocalRefresh;
        private ToolStripMenuItem mnu_ExcludeItem;
        private System.Windows.Forms.Timer timer_Message;
        private ContextMenuStrip mnu_Empty;
        private System.Windows.Forms.Timer timer_BackupMsg;
        private System.Windows.Forms.Timer timer_SchStatus;
        private TabPage Restoretabpage;
        private BufferedPanel pnl_RestoreDestSelect;
        public TextBox txtbox_RestoreDestination;
        private Label lbl_RestoreLocation_MainUIRstfrm;
        private Label lbl_NotSelected;
        private PictureBox pic_Processing;
        private BufferedPanel pnl_OpMessage;
        private PictureBox pic_OnProcess;
        private PictureBox pic_StopOperartion;
        private Label lbl_OpeartionMessage;
        private BufferedPanel pnl_SearchPage;
        private Label lbl_SepratorSrchPg;
        private Label lbl_SrchPgNo2;
        private Label lbl_SrchPgNo1;
        private Label lbl_SrchPgNo3;
        private PictureBox pictSearchPrev;
        private PictureBox pictSearchNext;
        private Label label7;
        private ListViewControl listViewControl1;
        private SplitContainer splitContainer3;
        public Label label8;
        public Client.TreeViews.TreeControl treeControl1;
        private Panel panel1;
        private Label label9;
        private PictureBox pictureBox6;
        private ListViewControl listViewControl2;
        private Panel panel2;
        private BufferedPanel bufferedPanel1;
        private PictureBox pictureBox8;
        private UserControls.ProgressBar progressBar1;
        private PictureBox pictureBox9;
        private CheckBox checkBox1;
        private Label label10;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private PictureBox pictureBox11;
        private PictureBox pictureBox14;
        private BufferedPanel bufferedPanel2;
        private PictureBox pictureBox18;
        private PictureBox pictureBox19;
        private Label label16;
        private BufferedPanel bufferedPanel3;
        private PictureBox pictureBox20;
        public TextBox textBox1;

        private Label label17;
        private BufferedPanel bufferedPanel4;
        private Label label18;
        private Label label19;
        private Label label20;
        private Label label21;
        private PictureBox pictureBox21;
        private PictureBox pictureBox22;
        private SplitContainer splitContainer2;
        public Label lblNoItems;
        public Client.TreeViews.TreeControl TreeView_Remote;
        private Panel pnl_VersionHistory;
        private Label lblVersionFileName;
        private PictureBox pict_CloseVerHistory;
        private ListViewControl listview_VersionHistory;
        private Panel panelRestoreProg;
        private BufferedPanel pnl_PrgsResStopRest;
        private PictureBox pictReststop;
        private UserControls.ProgressBar progressBarRest;
        private PictureBox pictRestProgHide;
        private CheckBox chkRestAutoPause;
        private Label lblRestTimeLeft;
        private Label lblRestTimeElapsed;
        private Label lblProgPercRest;
        private Label lblRestFilePath;
        private Label lblRestoreProg;
        private ListViewControl listView_Search;
        private PictureBox pict_VisualBkp1;
        private PictureBox pict_VisualBkp3;
        private PictureBox pict_VisualBkp2;
        private SchControl schControl;
        private ToolStripMenuItem shareToolStripMenuItem;
        private ContextMenuStrip Menu_BkpSet;
        private ToolStripMenuItem mnuDeleteItem;
        private ToolStripMenuItem mnuArchiveCleanup;
        private ToolStripMenuItem mnuDeleteAllItems;
        private ToolStripMenuItem mnuViewExclusions;
        private Label lbl_SchNote;
        private ToolTip toolTips;
        private System.Windows.Forms.Timer timer_PanelRelocation;
        private ToolTip toolTipBalloon;
        private System.Windows.Forms.Timer timer_BkpElapsed;
        private System.Windows.Forms.Timer timer_RstElapsed;
        private Label lbl_Maximize;
        private System.Windows.Forms.Timer timer_Demo;
        private PictureBox pict_VisualRest1;
        private PictureBox pict_VisualRest3;
        private PictureBox pict_VisualRest2;
        private PictureBox pic_RefreshTooltip;
        private System.Windows.Forms.Timer timer_MPCDisplay;
        private CustomButton pic_ArchiveCleanup;
        private BufferedPanel bufferedPanel5;
        private PictureBox pictureBox13;
        private PictureBox pictureBox16;
        private Label label1;
        private PictureBox pictureBox23;

        private BufferedPanel pnl_RestorePortable;
        private PictureBox pic_RefreshPortable;
        private PictureBox pic_DeletePortable;
        private BufferedPanel bufferedPanel6;
        private PictureBox pictureBox24;
        private Label label3;
        private PictureBox pictureBox25;
        private ContextMenuStrip Menu_Resume;
        private ContextMenuStrip Menu_SchEnable;
        private ToolStripMenuItem mnu_SchEnable;
        private ToolStripMenuItem mnu_SchResume;
        private PictureBox pic_BriveDorOnlineBackup;
        private BufferedPanel pnl_SelectDrive;
        private ComboBox cmbbox_PortableDrive;
        private PictureBox pic_SelectDrive;
        public Label lblStorageSpace;
        private ToolStripMenuItem mnu_Reindex;
        private PictureBox pictureBox26;
        private PictureBox pictureBox27;
        private Label label4;
        private PictureBox pictureBox28;
        private Label label11;
        private PictureBox pictureBox29;
        private Panel pnl_Verificationprogress;
        private PictureBox pictureBox31;
        private PictureBox pictureBox32;
        private Label label23;
        private BufferedPanel pnl_Help;
        private PictureBox pictHelp;
        private Label lbl_VisualHelp;
        private BufferedFlowLayoutPanel pnl_BandwidthThrottle;
        private Label lblBwUsage;
        private Label lbl_BWPercentage;
        private ToolStripMenuItem mnu_CreateDir;
        private ToolStripTextBox mnu_txtBoxCreateDir;
        private TrackBar sliderBandwidth;
        private PictureBox pic_AutoPauseHelp;
        private PictureBox pic_BWHelp;
        private TextBox textBox_MPC;
        private PictureBox pictEditMPC;
        private Label lbl_MPC;

        private PictureBox pic_VisHlpSch4;
        private PictureBox pic_VisHlpSch3;
        private PictureBox pic_VisHlpSch2;
        private PictureBox pic_VisHlpSch1;
        private TabPage Servertabpage;
        private Panel pnl_Dummy3;
        private Panel pnl_dummy5;
        private BufferedPanel pnl_MultelmeRaset;
        private PictureBox pic_Refresh;
        private PictureBox pic_Delete;
        private PictureBox pictTreeViewShare;
        private PictureBox pic_Snapshots;
        private PictureBox pic_MultipleBkpset;
        private PictureBox pic_BkpsetRemove;
        private PictureBox pic_BkpsetAdd;
        private PictureBox pic_MultipleBackupset;
        private AdvanceBackup.AdvancedBackup advancedBackup1;
        private ComboBox FilterLogFiles;
        private Label lbl_LogFilter;
        private BufferedPanel pnl_LogFilter;
        private BufferedPanel pnl_BackupLocation;
        private PictureBox pic_BackupLocationBrowse;
        public TextBox txt_BackupLocation;
        private Label label24;
        private ComboBox cmbbox_BackupsetName;
        private System.Windows.Forms.Timer timer_SyncRefresh;
        private PictureBox pictureBox5;
        private PictureBox pictureBox2;
        private Label lbl_BackupProgress;
        private Label lbl_schstatus;
        private Panel pnl_SchBackup;
        private ListViewControl Sch_LV_Restoreset_Ctrl;
        private ContextMenuStrip Menu_Restoreset;
        private ToolStripMenuItem mnu_RstsetSelItemsDelete;
        private ToolStripMenuItem mnu_RstsetAllItemsDelete;
        private BufferedPanel pnl_RestoreSch;
        private PictureBox pic_RestoreSch;
        private Label label5;
        private PictureBox pictureBox33;
        private ToolStripMenuItem mnu_GetProperties;
        public Label lbl_WaterMarkRstset_Mainfrm;
        private PictureBox pic_SchStop;
        private BufferedFlowLayoutPanel pnl_StoppingSch;
        private PictureBox pictureBox30;
        private Label lbl_CurrentSchStatus;
        private Panel pnl_bkpset;
        public Label lbl_WaterMarkBkpset_MainUIfrm;
        private Panel pnl_bkpset_footer;
        private Label lblBkpEstTotalSize;
        public PictureBox pic_QuotaAlert;
        private BufferedPanel pnl_BriveDorSync;
        private PictureBox pic_BriveDorSync;
        private TabPage Synctabpage;
        private PictureBox pictSelectiveSync;
        private BufferedPanel pnl_BackupSyncSwitch;
        private PictureBox pictSwichBtn;
        private PictureBox pictBkpSyncBkgd;
        private PictureBox pict_VisualSyncExp;
        private System.Windows.Forms.Timer timer_VisualHelpSyncExp;


        private ToolStripMenuItem mnu_RestoreVersions;
        private ToolStripMenuItem latestToolStripMenuItem;
        private ToolStripMenuItem secondLastToolStripMenuItem;
        private ToolStripMenuItem thirdLastToolStripMenuItem;
        private ToolStripComboBox versionsCombo;
        private PictureBox pic_DiskImage;
        private ComboBox cmbbox_RestoreTreeType;
        private CustomButton pic_ViewLogs;
        private CustomButton btnBackupNow_Mainfrm;
        private CustomButton btnRestoreNow_MainUI_Rstfrm;
        private CustomButton btnUpgrade_Mainfrm;
        private ToolStripMenuItem mnuCopy;
        private ToolStripMenuItem mnuPaste;
        private BufferedFlowLayoutPanel pnl_AdvBkpVersions;
        private Label lblVersionsforLocalBkp;
        private ComboBox cmbbox_AdvBkpVersions;
        private Label lblRetainLast;
        private CustomButton btnRestoreLocal;
        private Panel pnl_DiskImgProgress;
        public ComboBox cmbbox_drivelist;
        private PictureBox pictDiskImgProgress;
        private Label lblDiskImgProgress;
        private PictureBox pictureBox37;
        private CheckBox chkRestoreOrigLoc;
        private Label lblBkpTimeElapsedVal;
        private Label lblBkpTimeLeftVal;
        private FlowLayoutPanel flowBkpTimeElapsed;
        private FlowLayoutPanel flowRestTimeLeft;
        private Label lblRestTimeLeftVal;
        private FlowLayoutPanel flowRestTimeElapsed;
        private Label lblRestTimeElapsedVal;
        private FlowLayoutPanel flowBkpTimeEstimated;
        private TabPage Settingstabpage;
        private UserControls.Settings settingsControl;
        private CustomButton customButton2;
        private Panel pnlSaveStatus;
        private PictureBox picSaveStatus;
        private Label label25;
        private PictureBox picSaveStatusClose;
        private BufferedFlowLayoutPanel pnl_DeviceList;
        public ComboBox cmbbox_DeviceList;
        private FlowLayoutPanel pnlChooseLanguage;
        private Label lblChooseLang;
        private ComboBox cmbChooseLanguages;
        public Label lblSubAcc;
        private TableLayoutPanel tableLayout_Backuptab;
        private Backup.Controls.BackupCntrl LocalBackupControl;
        private Backup.Controls.BackupCntrl NetworkBackupControl;
        private Panel pnl_NetworkBackupStrip;
        private Label lblNetworkBackupStrip;
        private PictureBox picNetworkBackupPlus;
        private Backup.Controls.BackupCntrl OnlineBackupControl;
        private Panel pnl_Dummy1;
        private FlowLayoutPanel fpnlRestoreFrom;
        private RadioButton rbOnlineRestore;
        private RadioButton rbLocalRestore;
        private FlowLayoutPanel fpnl_BackupRadioButtons;
        private RadioButton rdbOnlineBackup;
        private RadioButton rdbLocalBackup;
        private Label lbl_snapshotdate;
        private FlowLayoutPanel pnl_RestoreIcons;
        private CustomButton btnChange;
        private CustomButton btn_Empty_Trash;
        private ToolStripMenuItem mnu_RecreateDB;
        private TabPage DummyTabPage;
        private Backup.Forms.SystemBackupForm systemBackupForm1;

        /// <summary>
        /// Synchronous: it returns only after the target window's procedure has handled the
        /// message, and it returns that procedure's result.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Releases the mouse capture held by a window in the calling thread; returns false on
        /// failure.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Returns nonzero if the window was visible before the call and zero if it was hidden. The
        /// window handle is passed as an int.
        /// </summary>
        [DllImport("user32")]
        private static extern int ShowWindow(int hwnd, int nCmdShow);

        /// <summary>
        /// Returns the previous parent's handle, or zero on failure. A window reparented this way
        /// is drawn inside the new parent's client area.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern int SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        /// <summary>
        /// On failure it returns INVALID_FILE_ATTRIBUTES (0xFFFFFFFF). As a FileAttributes value
        /// that is -1 with every bit set, so a flag test such as HasFlag(Directory) reports true
        /// unless the caller checks for -1 first. SetLastError lets Marshal.GetLastWin32Error
        /// report why the call failed.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern FileAttributes GetFileAttributes(string lpFileName);

        /// <summary>
        /// Returns false when Windows refuses to bring the window to the front; the system limits
        /// which processes may take the foreground.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetForegroundWindow(int hWnd);

        /// <summary>
        /// Returns the number of characters copied, not counting the terminator. If the buffer is
        /// too small it returns the size needed instead, and it returns 0 on failure, so a result
        /// larger than uSize means nothing was copied. uSize counts characters: a StringBuilder
        /// with capacity 260 passes 260.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint GetWindowsDirectory(StringBuilder lpBuffer, uint uSize);

        /// <summary>
        /// Returns 0 when no top-level window matches. A null class name matches any class, so the
        /// window title alone then selects the window.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// lpszPath needs room for MAX_PATH (260) characters. If fCreate is true, a missing folder
        /// is created. Returns false when the folder is not available.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, [Out] StringBuilder lpszPath, int nFolder, bool fCreate);

        /// <summary>
        /// Reads a value from an INI file. When the section or key is missing, def is copied into
        /// retVal instead. Returns the number of characters copied, not counting the terminator. A
        /// longer value is cut to size minus 1 characters: with size 255, at most 254 are kept.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// With GWL_WNDPROC it installs a new window procedure and returns the old one, or returns
        /// 0 on failure, with the error code available through SetLastError.
        /// </summary>
        [DllImport("user32", SetLastError = true)]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int newProc);

        /// <summary>
        /// Passes a message on to an earlier window procedure, such as the one stored in
        /// lpPrevWndProc, and returns its result. Sending unhandled messages here keeps the
        /// window's default behaviour working.
        /// </summary>
        [DllImport("user32")]
        private static extern int CallWindowProc(int lpPrevWndFunc, int hWnd, int Msg, IntPtr wParam, IntPtr lParam);
    }
}
