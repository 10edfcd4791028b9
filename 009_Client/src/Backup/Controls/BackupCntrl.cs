/*
 * Backs a Windows Forms user control that shows and edits one backup set, saves its contents and
 * reacts to backup progress. The constructor wires the events of the embedded CustomDataGrid
 * (items changing, items changed, grid changed, permission-denied items, archive cleanup) to
 * handlers here. Those handlers write the set's XML and newline-joined content through the shared
 * Util field, update the watermark and stats labels, and raise this control's own events to the
 * hosting form. For local sets, grid changes are also sent as a BackupSetContentChanged message
 * through the TCPClientWrapper singleton, and on a dedup server they can stop a running backup
 * through StopBackup. A System.Timers timer that ticks once a second counts BKP_NOTIFY_INTERVAL
 * down and drives the pending-backup notification.
 */
using IDComponent.MFTEnumeration;
using IDComponent.Utility;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using UserControls;
using IDComponent.TCP;
using UserControls.Utility;
using Microsoft.Win32;
using CircularProgressBar;
using System.Diagnostics;
using System.Management;
using System.Timers;
using Timer = System.Threading.Timer;
#pragma warning disable 1591
namespace Backup.Controls
{
    public partial class BackupCntrl : UserControl
    {
        #region Class Variables

        /// <summary>
        /// Run-state flags for a local backup. Stopped starts false and completed starts true, so
        /// before any backup the control treats the local backup as finished.
        /// </summary>
        private bool IsLocalBackupStopped = false;
        private bool IsLocalBackupCompleted = true;
        /// <summary>
        /// Starts as a prefix. The constructor appends the current profile name, and the grid
        /// handlers use the result as the key when writing the set's XML and content.
        /// </summary>
        private string backupSetName = "Default BackupSet_";

        private Util objUtil;
        private string DEFAULT_BKPSET = "Default BackupSet";
        private bool bIsRemoveCompleted = false;

        /// <summary>
        /// Chooses which path a grid change takes. Local sends TCP content-change messages and
        /// stops the pending notification, while NetworkShare raises setMappedBcksetExists.
        /// </summary>
        private BackupSetType backupsetType = BackupSetType.Local;
        private bool isExcludeLocked;
        /// <summary>
        /// Set while the online or local set is being scanned.
        /// cstmdtgdBkpSetContent_DataGridClicked ignores grid clicks for that control type while
        /// its flag is set.
        /// </summary>
        private bool isOnlineBkpSetLocked;
        private bool isLocalBkpSetLocked;
        private string strResourceValue = "";
        private string strOutofResourceValue = string.Empty;
        private Util.BackupControlType _BackupControlType;
        private System.Timers.Timer _notificationTimer;
        /// <summary>
        /// Remaining ticks of the pending-backup notification. Each timer tick decrements it under
        /// lockObj, and the notification stops once the value is at or below 1.
        /// </summary>
        private int BKP_NOTIFY_INTERVAL;
        /// <summary>
        /// Resource-driven file and section names, filled in by the constructor and combined with
        /// the log or app path plus IBCOMMON to address the user profile INI files.
        /// </summary>
        private string IBWINIDRIVEINI = string.Empty;
        private string ELMERAIDRIVE = string.Empty;
        private string IBCOMMON = string.Empty;
        private bool bPrgsExpanded = false;
        private string SCH_TERM_FILE = string.Empty;
        private string APP_ID = string.Empty;
        private string IBWINSERVERINI = string.Empty;
        private string IBID_DISKIMAGEBACKUPEXE = string.Empty;
        private DriveDetails _selectedDrive;
        private bool _localschbkprunning = false;
        private string userName = string.Empty;
        private DiskImageOpType bdiskimagerunning;
        Client.Forms.frm_PortableSyncDelete frmSyncPortableDelete;
        private bool bPlusImage = true;
        /// <summary>
        /// Guards ReloadBackupSetForPermissionDenied through Monitor.TryEnter, so a call that
        /// overlaps a running reload skips its work instead of waiting.
        /// </summary>
        private object lockObject = new object();
        private int nPrgCnt = 0;
        private bool bckupstopped = false;
        public bool bPauseBackup = false;
        /// <summary>
        /// Display text for space used. It holds "0 KB" until a caller assigns TotalSpaceUsed.
        /// </summary>
        private string _sTotalSpaceUsed = "0 KB";
        /// <summary>
        /// Text shown in txtBackupLocation for the selected drive; the SelectedDrive setter
        /// computes it.
        /// </summary>
        private string displaydrivename = "";
        private bool bLoading = false;
        string mapDriveBkset = "MappedDriveBackupSet_";
        private string prevbkpset = string.Empty;
        private Stopwatch bkp_elapsed = new Stopwatch();
        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tablelayout_Backupcntrl;
        private BufferedPanel pnl_BackupContent;
        private Label lbl_WaterMarkBkpset_BkpCtrl;
        private CustomDataGrid cstmdtgdBkpSetContent;
        private BufferedPanel pnl_BkpProgress_BkpCtrl;
        private Label lblTimeElapsed;
        private Label lblTimeElapsedVal;
        private Label lblTimeLeft;
        private Label lblTimeLeftVal;
        private PictureBox pic_StopBackup;
        private PictureBox pic_PauseResume;
        private UserControls.ProgressBar prgsbar_LocalBackup;
        private PictureBox pic_ShowBkPrgs;
        private Label lblBkpProgressPerc_BkpCtrl;
        private Label lblFilePathName;
        private CustomButton cstbtnBackupNow;
        private Label lblBkpSetStats_BkpCtrl;
        private ToolTip toolTip1;
        private System.Windows.Forms.Timer timer_BackupProgress;
        private System.Windows.Forms.Timer timer_Demo;
        private Panel pnlTitle;
        private Label lblControlHeader;
        private PictureBox picMinusStrip;
        private Label lblSpaceUsed_BkpCtrl;
        private FlowLayoutPanel flyPnlBkpLocn;
        private Label lblBackupLocation_BkpCtrl;
        private TextBox txtBackupLocation;
        private CustomButton cstbtnDriveBrowse;
        private Label lblBackupeUpFiles;
        private Label lblRemainingFiles;
        private FlowLayoutPanel fpnl_BackupButtons;
        private Panel pnlBackupButtons;
        private CircularProgressBar.CircularProgressBar circularProgressBar1;
        private Label lblBackupProgress;
        private Label lblScanning;
        private Panel pnlRoundProgress;
        private Panel pnl_backbuttons;
        private PictureBox pictBoxSchedule;
        private PictureBox pictBoxBackupNow;
        private BufferedPanel pnl_BackupDetails;
        private PictureBox toolTipScanning;
        private CustomButton cstbtnChangeBkpSet_BkpCtrl;
        private FlowLayoutPanel fpnl_MultiBkpSet;
        private CustomButton cstbtnMultiBkpset;
        private BufferedPanel pnl_MultelmeRaset;
        private ComboBox cmbbox_BackupsetName;
        private PictureBox pic_BkpsetRemove;
        private PictureBox pic_BkpsetAdd;
        private PictureBox pic_MultipleBkpset;
        private Label lblSystemBackupProgress;
        #endregion

        #region Class variable Properities

        public string strFileName { get; set; }
        public string strPregressText { get; set; }
        #endregion

        /// <summary>
        /// Only stores the string. No label is refreshed when it is assigned.
        /// </summary>
        public String TotalSpaceUsed
        {
            get
            {
                return _sTotalSpaceUsed;
            }
            set
            {
                _sTotalSpaceUsed = value;

            }
        }

        /// <summary>
        /// Reads and writes the header label directly, so it must be used on the UI thread.
        /// </summary>
        public String ControlHeader
        {
            get
            {
                return lblControlHeader.Text;
            }
            set
            {
                lblControlHeader.Text = value;
            }
        }

        public Util.BackupControlType BackupControlType
        {
            get { return _BackupControlType; }
            set { _BackupControlType = value; }
        }

        /// <summary>
        /// Assigning a drive that differs by != updates the location text box and records the drive
        /// in the user profile INI. Assigning an equal value does nothing, so the profile is not
        /// rewritten.
        /// </summary>
        public DriveDetails SelectedDrive
        {
            get { return _selectedDrive; }
            set
            {
                if (value != _selectedDrive)
                {
                    _selectedDrive = value;
                    // Cloud drives show their display name. Other drives show the path with
                    // trailing backslashes and colons trimmed, so a path E:\ is shown as E.
                    if (_selectedDrive.DriveConnectionType == DriveConnectionType.Cloud)
                    {
                        displaydrivename = _selectedDrive.DisplayName;
                    }
                    else
                    {
                        displaydrivename = _selectedDrive.Path.TrimEnd('\\', ':');
                    }
                    txtBackupLocation.Text = displaydrivename;
                    Client.Utility.GlobalOperation objGlob = new Client.Utility.GlobalOperation();
                    objUtil.WriteUserProfile(objGlob.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", SelectedDrive.Path[0].ToString());
                    objUtil.WriteUserProfile(objGlob.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableNameAndType", String.Format("{0}\u0008{1}", SelectedDrive.DisplayName, SelectedDrive.DriveConnectionType));
                    objUtil.WriteUserProfile(objGlob.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableType", String.Format("{0}", SelectedDrive.DriveConnectionType));
                    // Runs after the three profile writes, with the current user and false.
                    objUtil.CreateLocalDBDeviceInfo(objGlob.sUsername, false);
                }
            }
        }

        public bool ScheduleBkpRunning
        {
            get { return _localschbkprunning; }
            set { _localschbkprunning = value; }
        }

        /// <summary>
        /// The getter trims and the setter does not, so a value with surrounding spaces reads back
        /// without them.
        /// </summary>
        public string MPCName
        {
            get { return txtBackupLocation.Text.Trim(); }
            set { txtBackupLocation.Text = value; }
        }
        //Show or Hide backup progress bar panel
        public bool ShowProgress
        {
            // Showing swaps the button panel for the progress panel and sets table rows 3 and 4 to
            // AutoSize so they fit their content; Local controls also hide the details panel.
            // Hiding only toggles the two panels and leaves row sizing unchanged. Either way the
            // value is kept in pic_ShowBkPrgs.Tag.
            set
            {
                pic_ShowBkPrgs.Tag = value;
                if (value)
                {
                    pnlBackupButtons.Hide();
                    tablelayout_Backupcntrl.RowStyles[4].SizeType = SizeType.AutoSize;
                    pnl_BkpProgress_BkpCtrl.Show();
                    tablelayout_Backupcntrl.RowStyles[3].SizeType = SizeType.AutoSize;
                    pnlRoundProgress.Visible = true;
                    if (BackupControlType == Util.BackupControlType.Local)
                    {
                        pnl_BackupDetails.Visible = false;
                        tablelayout_Backupcntrl.RowStyles[4].SizeType = SizeType.AutoSize;
                    }
                }
                else
                {
                    pnl_BkpProgress_BkpCtrl.Visible = false;
                    pnlBackupButtons.Visible = true;
                }
            }
        }

        public DiskImageOpType bDiskImageRunning
        {
            get { return bdiskimagerunning; }
            set { bdiskimagerunning = value; }
        }
        public string BackupSetName
        {
            get
            {
                return backupSetName;
            }
            set
            {
                backupSetName = value;
            }
        }

        public BackupSetType BackupsetType
        {
            get
            {
                return backupsetType;
            }
            set
            {
                backupsetType = value;
            }
        }

        #region Event Delegates
        /// <summary>
        /// Events raised toward the hosting form. Most are null-checked before they are raised, but
        /// LoadBackupControls is invoked directly. The host must therefore subscribe it before a
        /// mapped-drive paste or before a network-share set is emptied.
        /// </summary>
        public event LaunchScheduleHandler LaunchSchedulerScreen;

        public event EventHandler HandleServiceStopped;

        public event LaunchBackupHandler LaunchBackup;

        public event SelectedIndexChangedHandler SelectedDriveChanged;

        public event RefreshQuotaHandler RefreshQuotaClicked;

        public event EventHandler ShowRestoreTabLocal;

        public event EventHandler ShowBackupSettings;

        public event EventHandler AlignBackupControls;

        public event BackupsetupdateHandler OnBackupsetcontentChanged;

        public event BackupsetupdateHandler OnDeleteBackupSet;

        public event BackupsetupdateHandler OnBackupsetChanged;

        public event BackupsetupdateHandler OnBackupsetAdded;

        public event AlignCtrlHandler LoadBackupControls;

        public event MappedbkpsetExistsHandler setMappedBcksetExists;

        public event BackupsetrenameeHandler OnBackupSetNameRenamed;

        public event ReloadNetworkBackupsetHandler ReloadNetworkBackupset;

        #endregion Event Delegates

        #region Constructor / Cleaup Functions
        /// <summary>
        /// InitializeComponent must run first, because the grid whose events are wired below and
        /// pic_ShowBkPrgs are created there.
        /// </summary>
        public BackupCntrl()
        {
            InitializeComponent();
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            APP_ID = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Id");
            SCH_TERM_FILE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("scheduletermfile");
            IBID_DISKIMAGEBACKUPEXE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBID_DISKIMAGEEXE");
            // Turns the prefix into a per-profile name. For example, a profile named Work gives
            // "Default BackupSet_Work".
            backupSetName += Util.GetCurrentProfilename();
            // Every grid event goes to a handler in this class. Handlers with Lcl in their name
            // run for every control type, not only Local.
            cstmdtgdBkpSetContent.BackupSetSizeChanged += new EventHandler<BackupSetSizeChangedEventArgs>(cstmdtgdLclBkpSetContent_BackupSetSizeChanged);
            cstmdtgdBkpSetContent.ItemsChanged += new EventHandler(cstmdtgdLclBkpSetContent_ItemsChanged);
            cstmdtgdBkpSetContent.ArchiveCleanupClicked += new EventHandler<ArchiveCleanupEventArgs>(cstmdtgdBkpSetContent_ArchiveCleanupClicked);
            cstmdtgdBkpSetContent.BackupSetGridChanged += new EventHandler<BackupSetGridChangedEventArgs>(cstmdtgdBkpSetContent_BackupSetGridChanged);
            cstmdtgdBkpSetContent.ItemsChanging += new EventHandler(cstmdtgdBkpSetContent_ItemsAdding);
            cstmdtgdBkpSetContent.ItemsRemoveComplete += new EventHandler(cstmdtgdLclBkpSetContent_ItemsRemoveComplete);
            cstmdtgdBkpSetContent.AllowChangeBackupSet += new EventHandler<UserControls.CompletedEventArgs>(cstmdtgdLclBkpSetContent_AllowChangeBackupSet);
            cstmdtgdBkpSetContent.DataGridMouseDown += new EventHandler<MouseEventArgs>(cstmdtgdLclBkpSetContent_DataGridMouseDown);
            cstmdtgdBkpSetContent.PermissionDeniedBackupSetAdded += new EventHandler<PermissionDeniedBackupSetAddedEventArgs>(CstmdtgdBkpSetContent_PermissionDeniedBackupSetAdded);
            cstmdtgdBkpSetContent.DataGridClicked += new EventHandler(cstmdtgdBkpSetContent_DataGridClicked);
            Client.Utility.GlobalOperation objGlobOper = new Client.Utility.GlobalOperation();
            new Util(objGlobOper.sLogPath, objGlobOper.sEXEPath);
            // IBWINSERVERINI is taken from resources only when that resource is non-empty;
            // otherwise it stays string.Empty.
            if (IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI").Length > 0)
            { IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI"); }

            pic_ShowBkPrgs.Tag = true;
            onlineMsg = LocalizationUtility.GetLocalizedMessage("MSG_ONLINE_BKP_PROGRESS");
            localMsg = LocalizationUtility.GetLocalizedMessage("MSG_LOCAL_BKP_PROGRESS");
            // The timer is created but not started here. Its Elapsed handler runs on a thread-pool
            // thread, not on the UI thread.
            _notificationTimer = new System.Timers.Timer();
            _notificationTimer.Interval = 1000;//1 second
            _notificationTimer.Elapsed += _notificationTimer_Elapsed;
        }
        #endregion Constructor / Cleaup Functions

        #region Datagrid Events

        /// <summary>
        /// Puts the multi-backup-set panel ahead of the backup buttons: it removes pnl_backbuttons,
        /// adds fpnl_MultiBkpSet, then adds pnl_backbuttons again. This works because a
        /// FlowLayoutPanel lays out children in collection order. Exceptions are swallowed.
        /// </summary>
        private void AlignMuliBkpSetCtrls()
        {
            try
            {
                this.fpnl_BackupButtons.Controls.Remove(this.pnl_backbuttons);
                this.fpnl_BackupButtons.Controls.Add(fpnl_MultiBkpSet);
                fpnl_MultiBkpSet.Margin = new Padding(3, 3, 3, 3);
                fpnl_MultiBkpSet.Show();
                fpnl_MultiBkpSet.BringToFront();
                this.fpnl_BackupButtons.Controls.Add(this.pnl_backbuttons);
              }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Sets the layout for each control type on load. All three types hide the details panel
        /// and auto-size row 4. Only MappedDrive shows picMinusStrip and flags the grid as a
        /// mapped-drive grid, and only Online adds the multi-set controls. Exceptions are
        /// swallowed.
        /// </summary>
        private void BackupCntrl_Load(object sender, EventArgs e)
        {
            try
            {
                if (BackupControlType == Util.BackupControlType.Online)
                {
                    picMinusStrip.Visible = false;
                    pnl_BackupDetails.Visible = false;
                    tablelayout_Backupcntrl.RowStyles[4].SizeType = SizeType.AutoSize;
                    AlignMuliBkpSetCtrls();
                }
                else if (BackupControlType == Util.BackupControlType.MappedDrive)
                {
                    cstmdtgdBkpSetContent.IsMappedDriveDataGrid = true;
                    picMinusStrip.Visible = true;
                    pnl_BackupDetails.Visible = false;
                    tablelayout_Backupcntrl.RowStyles[4].SizeType = SizeType.AutoSize;
                }
                else if (BackupControlType == Util.BackupControlType.Local)
                {
                    picMinusStrip.Visible = false;
                    tablelayout_Backupcntrl.RowStyles[4].SizeType = SizeType.AutoSize;
                    pnl_BackupDetails.Visible = false;
                }
                // Runs for every control type and places the system progress label 80 pixels left
                // of the stop button.
                lblSystemBackupProgress.Left = pic_StopBackup.Left - 80;
            }
            catch
            { }
        }

        /// <summary>
        /// Fills the CurrentBackupInformation singleton with this control's set type, the user and
        /// the online-running flag before asking whether a backup is in progress, so the check
        /// reflects the current state. If a backup is running, it writes the abort reason and
        /// performs the stop through the stop-button click handler.
        /// </summary>
        public void StopBackup(string abortValue)
        {
            Client.Utility.GlobalOperation objGlobOper = new Client.Utility.GlobalOperation();

            CurrentBackupInformation.Instance.BackupsetType = this.backupsetType;
            CurrentBackupInformation.Instance.UserName = objGlobOper.sUsername;
            CurrentBackupInformation.Instance.IsOnlineBackupIsRunning = Client.Forms.Main_UI.bBackupIsRunning;  
            
            if (CurrentBackupInformation.Instance.IsBackupGoingOn())
            {
                // The abort reason goes under ABORT_REASON_sch while a scheduled backup runs and
                // under ABORT_REASON_backup otherwise.
                if (ScheduleBkpRunning)
                {
                    objUtil.WriteUserProfile(objGlobOper.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ABORT_REASON_sch", abortValue);
                }
                else
                {
                    objUtil.WriteUserProfile(objGlobOper.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ABORT_REASON_backup", abortValue);
                }
                objUtil.Write_Trace("BackupSet is changed.Terminating the Backup Process");
                pic_StopBackup_Click(this, new EventArgs());
            }
        }
        /// <summary>
        /// Saves the grid after any change and passes it on. On Online controls, a paste or assign
        /// that is not a mapped-drive paste first clears the path collection. Nothing is saved when
        /// no user is logged in. Exceptions are written to the trace.
        /// </summary>
        public void cstmdtgdBkpSetContent_BackupSetGridChanged(object sender, BackupSetGridChangedEventArgs e)
        {
            try
            {

                if (e.GridChangeType == BackupSetChangeType.Paste || e.GridChangeType == BackupSetChangeType.Assign)
                {
                    if (BackupControlType == Util.BackupControlType.Online && !cstmdtgdBkpSetContent.IsMappedDrivePasted)
                    {
                        this.cstmdtgdBkpSetContent.ClearPathCollection();
                    }
                }
                Client.Utility.GlobalOperation objGlobOper = new Client.Utility.GlobalOperation();
                if (string.IsNullOrEmpty(objGlobOper.sUsername))
                {
                    return;
                }
                objUtil.WriteBackupSetXML(backupSetName, objGlobOper.sUsername, backupsetType);
                // Content is stored as the items joined with CRLF, one path per line.
                objUtil.WriteBackupSetContent(backupSetName, objGlobOper.sUsername, string.Join("\r\n", cstmdtgdBkpSetContent.Items.ToArray()));

                // An emptied grid turns the event into a Remove with an empty modified list, so
                // later listeners see a full removal. Otherwise the stats label shows a
                // calculating text.
                if (this.cstmdtgdBkpSetContent.Items.Count == 0)
                {
                    e.GridChangeType = BackupSetChangeType.Remove;
                    e.ModifiedItems = new List<string>();
                }
                else if (!cstmdtgdBkpSetContent.IsMappedDrivePasted)
                {
                    lblBkpSetStats_BkpCtrl.Text = LocalizationUtility.GetLocalizationString("MSG_CALCULATING");
                }
                // A mapped-drive paste realigns the controls and reloads the set instead of
                // sending a message, then clears IsMappedDrivePasted so the next change takes the
                // normal path.
                if (cstmdtgdBkpSetContent.IsMappedDrivePasted)
                {
                    LoadBackupControls(Util.BackupControlAlign.AlignForBackup);
                    // Uses the host's reload handler when one is subscribed and falls back to
                    // reloading here.
                    if (ReloadNetworkBackupset != null)
                    {
                        ReloadNetworkBackupset();
                    }
                    else
                    {
                        this.ReloadBackupSet();
                    }
                    cstmdtgdBkpSetContent.IsMappedDrivePasted = false;
                }
                else
                {
                    if (backupsetType == BackupSetType.Local)
                    {
                        // For local sets, a content change ends any pending-backup notification
                        // before the change is reported.
                        StopBkpPendingNotification();
                    }
                    if (this.backupsetType == BackupSetType.Local)
                    {
                        TCPClient client = TCPClientWrapper.Instance;
                        // Sends the user, set name, change type and a new list copied from the
                        // modified items, tagged as coming from the backup UI. The profile name
                        // has special characters stripped.
                        BackupSetContentChanged message = new BackupSetContentChanged(objGlobOper.sUsername, this.backupSetName, false, e.GridChangeType, new List<string>(e.ModifiedItems), string.Empty, EnumRequestSource.FromBackupUi);
                        message.ProfileName = Util.StripSpecialChars(Util.GetCurrentProfilename());
                        client.SendMessage(message);
                        // On a dedup server, a running manual or scheduled backup is stopped with
                        // abort value "99" after a 2-second pause, unless BACKUPTYPE in the server
                        // INI is NETWORK_INT.
                        if (UtilDedup.Instance.IsDedupServer)
                        {
                            string strbkpType = string.Empty;
                            objUtil.ReadUserProfile(objGlobOper.sAppPath + IBCOMMON + "\\" + userName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "BACKUPTYPE", ref strbkpType);
                            if (this.backupsetType == BackupSetType.Local && UtilDedup.Instance.IsDedupServer)
                            {
                                if (Client.Forms.Main_UI.bBackupIsRunning || Client.Forms.Main_UI.IsSchBackupRunning)
                                {
                                    if (strbkpType != "NETWORK_INT")
                                    {
                                        Thread.Sleep(2000);
                                        this.StopBackup("99");
                                    }
                                }
                            }
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("cstmdtgdBkpSetContent_BackupSetGridChanged" + ex.Message + Environment.NewLine + ex.StackTrace + Environment.NewLine + ex.GetType().ToString());
            }
        }
        #endregion Datagrid Events

        #region MenuStrip Events

        /// <summary>
        /// Localized progress messages, loaded in the constructor.
        /// </summary>
        string onlineMsg = string.Empty;
        string localMsg = string.Empty;
        #endregion MenuStrip Events

        /// <summary>
        /// Serializes the countdown decrement done by timer ticks.
        /// </summary>
        private object lockObj = new object();

        /// <summary>
        /// Each tick decrements the countdown and shows the notification, until the value is 1 or
        /// less; then the tick stops the notification instead. For example, starting at 3, two
        /// ticks show it (3 to 2, 2 to 1) and the third tick stops it.
        /// </summary>
        void _notificationTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (BKP_NOTIFY_INTERVAL <= 1)
            {
                StopBkpPendingNotification();
                return;
            }

            lock (lockObj)
            {
                BKP_NOTIFY_INTERVAL--;
            }

            ShowBkpPendingNotification();
        }

        public void ShowHideVisualImg(bool bShow)
        {
        }
        private void pict_VisualCues_Clic(object sender, EventArgs e)
        {
            this.ShowHideVisualImg(false);
        }

        /// <summary>
        /// Opens the local tree view on a grid click, unless the set for this control type is
        /// locked. MappedDrive controls are not checked against either flag. Exceptions are
        /// swallowed.
        /// </summary>
        void cstmdtgdBkpSetContent_DataGridClicked(object sender, EventArgs e)
        {
            try
            {
                //To prevent right click on datagrid after clicking on Backupset of resource scanning of Right pannel causes rendering issues.
                //To prevent that we will wait till resource scanning completes.
                if (this.BackupControlType == Util.BackupControlType.Online && this.isOnlineBkpSetLocked)
                    return;
                else if (this.BackupControlType == Util.BackupControlType.Local && this.isLocalBkpSetLocked)
                    return;
                ShowLocalTreeView();
            }
            catch
            { }
        }

        /// <summary>
        /// Sends the grid's selected items to the selective cleanup path.
        /// </summary>
        void cstmdtgdBkpSetContent_ArchiveCleanupClicked(object sender, ArchiveCleanupEventArgs e)
        {
            PerformSelectiveArchiveCleanup(e.SelectedItems);
        }

        void cstmdtgdLclBkpSetContent_DataGridMouseDown(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Asks the service over TCP for statistics on the permission-denied folders. Failures are
        /// only traced.
        /// </summary>
        void CstmdtgdBkpSetContent_PermissionDeniedBackupSetAdded(object sender, PermissionDeniedBackupSetAddedEventArgs e)
        {
            try
            {
                TCPClientWrapper.Instance.SendMessage(new GetPermissionDeniedFoldersStats(e.PermissionDeniedItems));
                objUtil.Write_Trace("Sent TCP Message for PermissionDeniedFolders");
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("CstmdtgdBkpSetContent_PermissionDeniedBackupSetAdded" + ex.Message);
            }
        }
        /// <summary>
        /// Updates grid item sizes from a map of folder path to byte count. Off the UI thread it
        /// re-invokes itself on the grid's thread. On the UI thread it runs only if lockObject is
        /// free, so overlapping calls are dropped rather than queued.
        /// </summary>
        internal void ReloadBackupSetForPermissionDenied(Dictionary<string, long> snapshotFolderStats)
        {
            if (cstmdtgdBkpSetContent.InvokeRequired)
            {
                try
                {
                    // Invoke blocks the caller until the UI-thread pass finishes, and any
                    // exception from marshalling is swallowed.
                    this.cstmdtgdBkpSetContent.Invoke(new delegateLoadBkSet(() =>
                    {
                        this.ReloadBackupSetForPermissionDenied(snapshotFolderStats);
                    }));
                }
                catch { }
            }
            else if (Monitor.TryEnter(lockObject))
            {
                this.objUtil.Write_Trace("Entered Lock : ReloadBackupSetForPermissionDenied");
                try
                {
                    this.objUtil.Write_Trace("Starting ReloadBackupSetForPermissionDenied");

                    if (this.objUtil == null)
                    {
                        Client.Utility.GlobalOperation objGlob = new Client.Utility.GlobalOperation();
                        this.objUtil = new Util(objGlob.sLogPath, objGlob.sEXEPath);
                    }

                    // Paths are matched by exact key. Items missing from the map keep their
                    // current size.
                    foreach (UserControls.FileDetails item in this.cstmdtgdBkpSetContent.PathCollection)
                    {
                        if (snapshotFolderStats.ContainsKey(item.Path))
                        {
                            this.objUtil.Write_Trace("Updating size for " + item.Path);
                            long newSize = snapshotFolderStats[item.Path];
                            // Sizes are stored as text formatted by Util.FormatSize, not as raw
                            // bytes.
                            item.Size = IDComponent.Utility.Util.FormatSize(newSize);
                        }
                    }
                    // After the per-item updates, the set total is recalculated and the grid
                    // repainted. The finally block resets the cursor and releases the lock even
                    // when an update throws.
                    this.cstmdtgdBkpSetContent.CalculateBackupsetSize();
                    this.cstmdtgdBkpSetContent.Refresh();
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace("ReloadBackupSetForPermissionDenied: " + ex.ToString());
                }
                finally
                {
                    this.cstmdtgdBkpSetContent.Cursor = Cursors.Default;
                    Monitor.Exit(lockObject);
                    this.objUtil.Write_Trace("Exit Lock : ReloadBackupSetForPermissionDenied");
                }
            }
        }

        /// <summary>
        /// When the grid reports that a change was not allowed, this restores the cursor and
        /// re-enables the change-set button that the items-adding handler disabled.
        /// </summary>
        void cstmdtgdLclBkpSetContent_AllowChangeBackupSet(object sender, UserControls.CompletedEventArgs e)
        {
            try
            {
                if (!e.Status)
                {
                    this.cstmdtgdBkpSetContent.Cursor = Cursors.Default;
                    this.cstbtnChangeBkpSet_BkpCtrl.Enabled = true;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Records that an item removal has finished.
        /// </summary>
        void cstmdtgdLclBkpSetContent_ItemsRemoveComplete(object sender, EventArgs e)
        {
            try
            {
                this.bIsRemoveCompleted = true;
            }
            catch
            { }
        }

        /// <summary>
        /// Shows work in progress when items start changing: a wait cursor on the grid and a
        /// disabled change-set button.
        /// </summary>
        void cstmdtgdBkpSetContent_ItemsAdding(object sender, EventArgs e)
        {
            try
            {
                this.cstmdtgdBkpSetContent.Cursor = Cursors.WaitCursor;
                this.cstbtnChangeBkpSet_BkpCtrl.Enabled = false;
            }
            catch
            { }
        }

        /// <summary>
        /// Refreshes the watermark text and saves the set after items change. Each resource lookup
        /// prefers the LBL_MAINUI_* key and falls back to the MSG_* key when that is empty. The
        /// watermark label is visible only while the grid is empty.
        /// </summary>
        void cstmdtgdLclBkpSetContent_ItemsChanged(object sender, EventArgs e)
        {
            try
            {
                Client.Utility.GlobalOperation objGlobOper = new Client.Utility.GlobalOperation();

                if (this.cstmdtgdBkpSetContent.Items.Count == 0)
                {
                    this.strResourceValue = LocalizationUtility.GetLocalizationString("LBL_MAINUI_LOCAL_BKP_ADD_BKSET");
                    this.strResourceValue = string.IsNullOrEmpty(this.strResourceValue) ? LocalizationUtility.GetLocalizationString("MSG_ADD_BKSET") : this.strResourceValue;
                    this.lbl_WaterMarkBkpset_BkpCtrl.Visible = true;
                }
                else
                {
                    this.strResourceValue = LocalizationUtility.GetLocalizationString("LBL_MAINUI_LOCAL_BKP_CHANGE_BKSET");
                    this.strResourceValue = string.IsNullOrEmpty(this.strResourceValue) ? LocalizationUtility.GetLocalizationString("MSG_CHANGE_BKSET") : this.strResourceValue;
                    this.lbl_WaterMarkBkpset_BkpCtrl.Visible = false;
                }

                objUtil.WriteBackupSetXML(backupSetName, objGlobOper.sUsername, backupsetType);
                objUtil.WriteBackupSetContent(backupSetName, objGlobOper.sUsername, string.Join("\r\n", cstmdtgdBkpSetContent.Items.ToArray()));
                // For network-share sets, tells the host whether the mapped set has items. If the
                // set is now empty, the original layout is restored.
                if (backupsetType == BackupSetType.NetworkShare && setMappedBcksetExists != null)
                {
                    setMappedBcksetExists(cstmdtgdBkpSetContent.Items.Count > 0);
                    Thread.Sleep(10);
                    if (cstmdtgdBkpSetContent.Items.Count == 0)
                    {
                        LoadBackupControls(Util.BackupControlAlign.OriginalAlignment);
                    }
                }
                // Content-changed is raised only when a user is logged in.
                if (OnBackupsetcontentChanged != null && !string.IsNullOrEmpty(objGlobOper.sUsername))
                    OnBackupsetcontentChanged(this.backupSetName);
            }
            catch (Exception ex)
            {
                this.objUtil.Write_Trace("cstmdtgdLclBkpSetContent_ItemsChanged: " + ex.ToString());
            }
        }
        #region COMPLETE BUTTON FUNCTIONS
        /// <summary>
        /// Shows a message and returns false for an empty set, and returns false on any exception;
        /// otherwise it returns true. The sync dialog opens only when the previous sync is marked
        /// complete. Tracing here uses a local Util built from the app path.
        /// </summary>
        public bool PerformArchiveCleanup()
        {
            Client.Utility.GlobalOperation objGlobOper = new Client.Utility.GlobalOperation();
            List<string> lstNoService = new List<string>();
            Util objUtil = new Util(objGlobOper.sAppPath, objGlobOper.sEXEPath);

            try
            {
                if (cstmdtgdBkpSetContent.Items.Count <= 0)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPSETEMPTY"), "", MessageBoxFormButtons.OK);
                    return false;
                }
                if (Client.Forms.Main_UI.m_OperComplete.IsSyncComplete == true)
                {
                    // IDRIVEAPPLICATION values 1 and 4 get SyncDeleteForm; any other value gets
                    // frm_PortableSyncDelete, which is kept in a field.
                    if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 1 || Client.Utility.UserDetails.IDRIVEAPPLICATION == 4)
                    {
                        Client.Forms.SyncDeleteForm objSyncDelete = new Client.Forms.SyncDeleteForm();
                        // Clears the completed flag before the modal dialog opens, so a second
                        // call does not reopen it unless the flag is set to true again.
                        Client.Forms.Main_UI.m_OperComplete.IsSyncComplete = false;
                        objSyncDelete.ShowSyncScreen("syncmessage");
                        objSyncDelete.ShowDialog();

                    }
                    else
                    {
                        frmSyncPortableDelete = new Client.Forms.frm_PortableSyncDelete();
                        Client.Forms.Main_UI.m_OperComplete.IsSyncComplete = false;
                        frmSyncPortableDelete.ShowSyncScreen("syncmessage");
                        frmSyncPortableDelete.ShowDialog();
                    }
                }
                return true;
            }
            catch (Exception objEx)
            {
                objUtil.Write_Trace("Error in cont_Sync, Reason: " + objEx.ToString());
                return false;
            }
        }

        /// <summary>
        /// Runs archive cleanup for the selected backup set items.
        /// </summary>
        /// <param name="selectedItems"></param>
        private void PerformSelectiveArchiveCleanup(List<string> selectedItems)
        {
            try
            {
                // Rsync or private-cloud users whose server INI has ENCON equal to "1" get a
                // message and no cleanup.
                if (Client.Utility.UserDetails.GetUserDetailsObj().bIsRsyncUser || Client.Utility.UserDetails.GetUserDetailsObj().bPrivateCloud)
                {
                    string sServerEncKey = string.Empty;
                    Client.Utility.GlobalOperation objGlob = new Client.Utility.GlobalOperation();
                    Util objUtil = new Util(objGlob.sAppPath, objGlob.sEXEPath);
                    objUtil.ReadUserProfile(objGlob.sLogPath + IBCOMMON + "\\" + objGlob.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ENCON", ref sServerEncKey);
                    if (sServerEncKey == "1")
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_AC_ENC"), "", MessageBoxFormButtons.OK);
                        return;
                    }
                }
                // Cleanup proceeds only after reindexing completes; otherwise the user is told
                // reindexing is underway. Exceptions in this method are swallowed.
                if (!Client.Forms.Main_UI.m_OperComplete.IsReindexingComplete)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REINDEXINGUNDERWAY"), "", MessageBoxFormButtons.OK);
                }
                else
                {
                    SelArchiveClick(selectedItems);
                }
            }
            catch
            { }
        }
        #endregion COMPLETE BUTTON FUNCTIONS
    }
}
