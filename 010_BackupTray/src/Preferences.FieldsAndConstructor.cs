/*
 * Builds the hidden tray window of the backup program and keeps its shared state. The constructor
 * runs in a fixed order: resource values first, then the data folders and the Util helper that
 * depend on them, then the UI culture, InitializeComponent, the tray icons, three child windows,
 * three timers, and finally CreateClient. The Win32 imports and the fields declared here are
 * shared with the other parts of the class. While the quota is exceeded, the one-second quota
 * timer swaps the tray icon, and RefreshContextMenuStrips relocalizes the tray menu whenever the
 * language changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

using IDComponent.AppResource;
using IDComponent.Localization;
using IDComponent.Utility;


namespace BackupTray
{
    public partial class Preferences : Form
    {
        #region Windows API

        /// <summary>
        /// In the Win32 API, WM_COPYDATA carries a block of data between processes; its lParam
        /// points to a COPYDATASTRUCT, the type of dt_struct below.
        /// </summary>
        private const int WM_COPYDATA = 0x4A;
        /// <summary>
        /// In the Win32 API, WM_NCLBUTTONDOWN reports a left press outside the client area, and
        /// hit-test value 2 means the caption.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int cCaption = 0x2;

        /// <summary>
        /// Window handles are declared as int in these imports, while SetWindowLong and SendMessage
        /// take IntPtr.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(int hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(int hWnd, int nCmdShow);

        /// <summary>
        /// SetWindowLong and CallWindowProc are the Win32 pair for replacing a window procedure and
        /// passing messages on to the old one; newWndProc and lpPrevWndProc below are typed to
        /// match.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        private static extern int CallWindowProc(int lpPrevWndFunc, int hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        private static extern bool ReleaseCapture();

        #endregion

        #region Fields

        // Resource values
        private string IBCOMMON = string.Empty;
        /// <summary>
        /// Every field in this group stays empty until the constructor reads it from
        /// ResourceDictionary.
        /// </summary>
        private string IBWINIDRIVEINI = string.Empty;
        private string IBWINSERVERINI = string.Empty;
        private string ELMERAIDRIVE = string.Empty;
        private string SCHDATAFILE = string.Empty;
        private string SCH_TERM_FILE = string.Empty;
        private string SCH_RESTORE_TERM_FILE = string.Empty;
        private string OPENFILEPATH = string.Empty;
        private string BRIVEDOR_GUI_EXE_NAME = string.Empty;
        private string AppID = string.Empty;
        private string strPortable = string.Empty;
        private string strCurLanguageCode = string.Empty;
        /// <summary>
        /// Set from AppID in the constructor, so it is 0 only until then.
        /// </summary>
        private int IDRIVEAPPLICATION = 0;
        private const string RESTORE_SET = "Restore ItemSet";
        /// <summary>
        /// Unlike RESTORE_SET, this one is not const, so it can be reassigned.
        /// </summary>
        private string SUPPORT_FILE = "avoidbackupforsupport";

        // Folders: the data folder shared with the service and the main program, its common
        // folder, and the folder of the executables.
        private string LOCALPATH = string.Empty;
        /// <summary>
        /// Filled together with LOCALPATH through ref parameters in the constructor.
        /// </summary>
        private string FILEPATHNAME = string.Empty;
        /// <summary>
        /// LOCALPATH + IBCOMMON + "\\" is simple concatenation with no separator added in between,
        /// so it yields a folder path only if LOCALPATH already ends with one. For example, "X\"
        /// and "Common" give "X\Common\".
        /// </summary>
        private string COMMONPATH = string.Empty;

        /// <summary>
        /// Needs LOCALPATH and FILEPATHNAME, so it is created only after they are filled;
        /// quotatimer_Elapsed uses it for tracing.
        /// </summary>
        private Util objUtil;
        private System.Resources.ResourceManager resourceManager = Properties.Resources.ResourceManager;
        /// <summary>
        /// Bound to the static Util.DisplayRunDialog.
        /// </summary>
        private UserControls.MessageBoxLinkClickedHandler RunDialogHandler = null;

        // Start-up options and the single-instance mutex handed over by Program.Main.
        private string m_Options = string.Empty;
        private Mutex m_AppMutex;
        /// <summary>
        /// Public, so code outside the class can set it.
        /// </summary>
        public bool LaunchedFromRemote = false;

        // The windows the tray opens.
        private frmbkpProgress frmProgress;
        /// <summary>
        /// The constructor creates only frmProgress, frmSendReport and frm_ManageSch. The other
        /// four stay null after construction, and RerenderWindow skips any that are null.
        /// </summary>
        private SendErrorReport frmSendReport;
        private ManageScheduler frm_ManageSch;
        private UserControls.ViewLogs frmViewLogs;
        private DesktopNotify frmStatusNotify;
        private DesktopNotify frmNotifyBackupStatus;
        private NotificationArea frmNotifyArea;

        // The link to the service: pings still waiting for their reply, the timers that send them
        // and wait for the reply, and the state the service reported.
        private System.Timers.Timer servicetestertimer;
        private System.Timers.Timer waittimer;
        private System.Timers.Timer quotatimer;
        private List<string> serveractivecalls = new List<string>();
        private Dictionary<string, string> IniParams = new Dictionary<string, string>();
        private List<string> UserList = new List<string>();
        /// <summary>
        /// Starts as true, so the service counts as stopped until something reports otherwise.
        /// </summary>
        private bool ServiceStopped = true;

        // Progress of the running job.
        private Int16 optype = 0;
        private bool bCallfromThread = false;
        private bool bpReceiveCall = false;
        /// <summary>
        /// Holds the structure that arrives with WM_COPYDATA.
        /// </summary>
        private COPYDATASTRUCT dt_struct;
        private Win32WndProc newWndProc;
        /// <summary>
        /// Zero until a previous window procedure is stored.
        /// </summary>
        private int lpPrevWndProc = 0;
        private string displayusername = string.Empty;

        // Tray icon, balloon and tooltip.
        private Icon trayIcon;
        private Icon trayIcon_dis;
        private string brivedorTrayToolTipText = string.Empty;
        private string strBalloonTipText = string.Empty;
        /// <summary>
        /// Balloons are allowed by default, while desktop notifications start off.
        /// </summary>
        private bool bShowBallon = true;
        private bool bBallonVisible = false;
        private bool bShowDesktopNotification = false;
        private int nCount = 0;
        private int nPauseCount = 0;

        // The account and its schedule.
        private string sUserName = string.Empty;
        private bool bIsRSyncUser = false;
        private bool bEmptySch = false;
        private bool bNoSchEvent = false;
        private bool bFromMainUI = false;
        private bool IsSettingsCall = false;
        private string sSchedulerDateTime = string.Empty;
        private string sSmallDate = string.Empty;
        private string sBackupsetname = string.Empty;
        private string sDesktopName = string.Empty;
        private string strNextTrfValue = string.Empty;
        /// <summary>
        /// Both DateTime fields start at the moment the form is constructed, not at the first job.
        /// </summary>
        private DateTime dtPrvStatus = DateTime.Now;
        private string sDTPrvStatus = string.Empty;
        private DateTime ProcessRestartTimer = DateTime.Now;
        private MapDetails wifiDetails;

        // Window state.
        private bool bLoadCalled = false;
        private bool IsLoadComplete = false;
        private bool isChangeLanguageLoading = false;
        private bool m_WindowMaximized = false;
        private Image m_BriveDorLogo;
        private Bitmap MyBitmap;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the hidden tray window: the folders and resource values, the windows it opens,
        /// the tray icons and the link to the service. options is the first command-line argument
        /// ("min", "mininstall", ... start hidden); appMutex is the single-instance mutex that
        /// ApplicationClose releases.
        /// </summary>
        public Preferences(string options, Mutex appMutex)
        {
            // A null argument becomes empty, so later string checks on m_Options do not meet null.
            m_Options = options ?? string.Empty;
            m_AppMutex = appMutex;

            // IBCOMMON must be read before COMMONPATH is built below.
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            SCHDATAFILE = ResourceDictionary.Resources.GetResource("schDataFile");
            SCH_TERM_FILE = ResourceDictionary.Resources.GetResource("scheduletermfile");
            SCH_RESTORE_TERM_FILE = ResourceDictionary.Resources.GetResource("schedulerestoretermfile");
            OPENFILEPATH = ResourceDictionary.Resources.GetResource("openfilepath");
            BRIVEDOR_GUI_EXE_NAME = ResourceDictionary.Resources.GetResource("GUI_EXE_NAME");
            AppID = ResourceDictionary.Resources.GetResource("Id");
            strPortable = ResourceDictionary.Resources.GetResource("StrPortable");
            // Int16.Parse throws if the "Id" resource is not a whole number or lies outside
            // -32768..32767, and the constructor does not catch it.
            IDRIVEAPPLICATION = Int16.Parse(AppID);

            // Must run before COMMONPATH and Util, both of which use the two paths it fills.
            new FileReadWrite().GetLocalandAppDataPath(ref LOCALPATH, ref FILEPATHNAME);
            COMMONPATH = LOCALPATH + IBCOMMON + "\\";
            objUtil = new Util(LOCALPATH, FILEPATHNAME);
            RunDialogHandler = new UserControls.MessageBoxLinkClickedHandler(Util.DisplayRunDialog);

            // The UI culture is set before InitializeComponent, so the controls built there are
            // created under the chosen language. The CultureInfo constructor throws if
            // UserChosenLanguage is not a known culture name.
            LocalizationResourceManager.Instance.ConfigureLocalizationLanguage();
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);

            InitializeComponent();

            // notifyIconTray exists only after InitializeComponent, so these lines cannot move
            // above it.
            notifyIconTray.Text = strPortable;
            // Keeps the exact Icon object from the designer; quotatimer_Elapsed compares against
            // this reference.
            trayIcon = notifyIconTray.Icon;
            trayIcon_dis = Properties.Resources.tray_icon_dis;

            frmProgress = new frmbkpProgress();
            frmSendReport = new SendErrorReport("");
            frm_ManageSch = new ManageScheduler();

            servicetestertimer = new System.Timers.Timer(30000);
            waittimer = new System.Timers.Timer(10000);
            // With AutoReset off, waittimer fires once per Start instead of every 10 s.
            waittimer.AutoReset = false;
            quotatimer = new System.Timers.Timer(1000);

            // Runs last, once every field it might read has been set.
            CreateClient();
        }

        #endregion

        #region Tray

        /// <summary>
        /// Sets the texts of the tray menu in the chosen language. The menu belongs to the tray
        /// icon, not to the form, so rendering the form's controls does not reach it.
        /// </summary>
        private void RefreshContextMenuStrips()
        {
            // Menu items that follow the usual rendering get their texts here; mnuQuit and
            // mnuCheckForUpdate are then overwritten because their texts include strPortable.
            UserControls.Utility.LocalizationUtility.RenderContextMenuControls(mnuTray);
            // The three parts are joined as they are, with no spaces added, so any spacing must
            // come from the localized strings.
            mnuQuit.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_QUIT") + strPortable + UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_TRAY");
            mnuCheckForUpdate.ToolTipText = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UPGRADE_LATEST") + strPortable;
        }

        /// <summary>
        /// While the quota is exceeded the tray icon blinks between its normal and its disabled
        /// look, once a second.
        /// </summary>
        private void quotatimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // == on Icon compares references. Any icon other than trayIcon switches to
                // trayIcon_dis, and trayIcon_dis switches back to trayIcon, so one full blink
                // takes two ticks, or 2 seconds. An icon set from elsewhere is replaced by
                // trayIcon_dis on the next tick.
                notifyIconTray.Icon = (notifyIconTray.Icon == trayIcon) ? trayIcon_dis : trayIcon;
            }
            catch (Exception ex)
            {
                // The exception is only traced, so one failed tick does not stop later ticks.
                objUtil.Write_Trace("Error in Preferences.quotatimer_Elapsed: " + ex.Message);
            }
        }

        #endregion

        #region Designer Fields

        /// <summary>
        /// Disposed in Dispose(bool) when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnl_TopRight;
        private System.Windows.Forms.PictureBox pic_Close;
        private System.Windows.Forms.PictureBox pic_Minimize;
        private System.Windows.Forms.Label lbl_BlueStrip;
        private System.Windows.Forms.Label lblTitleProxySettings;
        private System.Windows.Forms.Label lblAppUsername;
        private System.Windows.Forms.Label lblChangePswd;
        /// <summary>
        /// Shown from the tray icon, not the form, which is why RefreshContextMenuStrips localizes
        /// it separately.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip mnuTray;
        private System.Windows.Forms.ToolStripMenuItem mnuQuotaUpgrade;
        private System.Windows.Forms.ToolStripMenuItem mnuReferral;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem mnuLaunchBriveDor;
        private System.Windows.Forms.ToolStripMenuItem mnuBriveDorWebsite;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem mnuCheckForUpdate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuProxySettings;
        private System.Windows.Forms.ToolStripMenuItem mnuSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem mnuStatus;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnu_ViewProgress_1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuScheduler;
        private System.Windows.Forms.ToolStripMenuItem mnuManageAllSchJob;
        private System.Windows.Forms.ToolStripMenuItem mnu_ViewProgress;
        private System.Windows.Forms.ToolStripMenuItem mnuPauseBackup;
        private System.Windows.Forms.ToolStripMenuItem mnuStopSchBackup;
        private System.Windows.Forms.ToolStripMenuItem mnuDisableBackupSch;
        private System.Windows.Forms.ToolStripMenuItem mnuBackupNow;
        private System.Windows.Forms.ToolStripMenuItem mnuEditScheduler;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuCDP;
        private System.Windows.Forms.ToolStripMenuItem mnuWebManagement;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuBriveDorSync;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mnuViewLogs_TrayCMItem;
        private System.Windows.Forms.ToolStripMenuItem mnuSendErrReport;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem mnuQuit;
        private System.Windows.Forms.NotifyIcon notifyIconTray;
        /// <summary>
        /// Two ToolTip components exist; RerenderWindow sets the help tooltip on toolTips, not
        /// toolTip1.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox pic_TopSeparator;
        private System.Windows.Forms.ToolTip toolTips;
        private System.Windows.Forms.PictureBox pictHelp;
        /// <summary>
        /// These are Windows Forms timers, which raise Tick on the UI thread, unlike the
        /// System.Timers.Timer fields above.
        /// </summary>
        private System.Windows.Forms.Timer timer_NotificMsg;
        private System.Windows.Forms.ImageList imglstTrayIcons;
        private System.Windows.Forms.Timer timer_ReadSchData;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private UserControls.CustomButton btnUpgrade;
        /// <summary>
        /// Changing its SelectedValue from code raises SelectedIndexChanged, so
        /// isChangeLanguageLoading is set around such changes.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbChooseLanguages;
        private System.Windows.Forms.Label lblChooseLang;
        private System.Windows.Forms.Label lbl_TabControlPatch;
        private System.Windows.Forms.Panel panelNetwork;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel9;
        private System.Windows.Forms.TextBox txtProxyPassword;
        private System.Windows.Forms.Label lblProxyPassword;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel8;
        private System.Windows.Forms.TextBox txtProxyUsername;
        private System.Windows.Forms.Label lblProxyUsername;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.RadioButton rbNoProxy;
        private System.Windows.Forms.RadioButton rbAuto;
        private System.Windows.Forms.RadioButton rbManual;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel10;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TextBox txtProxyServer;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.TextBox txtProxyPort;
        private System.Windows.Forms.PictureBox pictProxy;
        private System.Windows.Forms.Label lblProxyDetails;
        private System.Windows.Forms.CheckBox chkProxyAuthenticate;
        /// <summary>
        /// Holds pict_Logo, lbl_Version_Pref and btnCheckUpdate, which AlignUpdateControls centers
        /// through their left margins.
        /// </summary>
        private UserControls.BufferedFlowLayoutPanel updateFlowPanel;
        private System.Windows.Forms.PictureBox pict_Logo;
        private System.Windows.Forms.Label lbl_Version_Pref;
        private UserControls.CustomButton btnCheckUpdate;

        #endregion
    }
}
