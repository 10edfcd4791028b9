/*
 * Drives the local-backup panel. It chooses and stores the destination drive, keeps the grid of
 * files and folders in step with the stored backup set, and starts, pauses and stops backups while
 * showing their progress. Settings are kept in profile files and small flag files written through
 * Util. The backup itself is started through events raised to the host, such as LaunchLocalBackup
 * and LaunchSchedulerScreen, and paused through TCP PauseCommand messages. LocalBackup_Load must
 * run before most handlers, because it creates objUtil and restores SelectedDrive, whose setter
 * writes through objUtil. Progress arrives through UpdateLocalProgress, which hands off from a
 * dummy ticking bar to real figures, and BackupEnd returns the progress controls to their idle
 * state.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Management;
using System.Net.NetworkInformation;
using Microsoft.Win32;

using UserControls;
using UserControls.Utility;
using IDComponent.AppResource;
using IDComponent.Utility;
using Client.Utility;
using Client.Forms;
using IDComponent.TCP;
using Backup.Forms;
using Backup.Properties;

#endregion

namespace Backup.Controls
{
    /// <summary>
    /// Class for Backup UI
    /// </summary>
    public partial class LocalBackup : UserControl
    {
        #region Variables

        /// <summary>
        /// Scratch holder for the localized caption chosen for a button or label. Each caller
        /// overwrites it before use, so it carries nothing from one call to the next.
        /// </summary>
        private string strResourceValue = "";

        /// <summary>
        /// Cached localized separator placed between the transferred size and the total size in the
        /// progress text. It is filled by the first progress update that finds it empty.
        /// </summary>
        private string strOutofResourceValue = string.Empty;
        /// <summary>
        /// Profile file name, section name and common folder name, read from resources in the
        /// constructor. Combined with GlobalOperation paths, they locate most of the profile reads
        /// and writes in this control.
        /// </summary>
        private string IBWINIDRIVEINI = string.Empty;
        private string ELMERAIDRIVE = string.Empty;
        private string IBCOMMON = string.Empty;
        /// <summary>
        /// Terminate flag files that Backup Now, Stop and the Wi-Fi check write "3" into. The
        /// disk-image variant is a fixed file name rather than a resource.
        /// </summary>
        private string SCH_TERM_FILE = string.Empty;
        private string SCH_TERM_FILE_DISKIMG = string.Empty;
        /// <summary>
        /// Resource id compared with "4" in btnSchNow_Click to choose the profile-aware backup-set
        /// reader.
        /// </summary>
        private string APP_ID = string.Empty;
        /// <summary>
        /// Starts true and is changed through SetBackupEndFlag or the ONLINE_SCH branch of Backup
        /// Now. UpdateLocalProgress reloads the pause state only while this is false and the
        /// progress panel is hidden.
        /// </summary>
        private bool IsLocalBackupCompleted = true;
        private bool IsLocalBackupStopped = false;
        /// <summary>
        /// Shared Util, created in LocalBackup_Load, or on demand in LoadLocalBackupSet and
        /// UpdateLocalProgress. The SelectedDrive setter and most handlers dereference it, so they
        /// depend on Load having run first.
        /// </summary>
        private Util objUtil;

        /// <summary>
        /// Handshake flag between the grid and ShowLocalTreeView. The grid's ItemsRemoveComplete
        /// event sets it; ShowLocalTreeView waits for it and then clears it before adding items.
        /// </summary>
        private bool bIsRemoveCompleted = false;
        /// <summary>
        /// Name of this profile's local backup set. The constructor appends the current profile
        /// name, so a profile "Work" gives "LocalBackupSet_Work".
        /// </summary>
        private string LOCALBKPSET_NAME = "LocalBackupSet_";
        /// <summary>
        /// Handler receives the backup set name; the event is raised from btnSchNow_Click once the
        /// set is registered.
        /// </summary>
        public delegate void LaunchScheduleHandler(string e);
        /// <summary>
        /// Scheduler UI launching
        /// </summary>
        public event LaunchScheduleHandler LaunchSchedulerScreen;

        /// <summary>
        /// Raised by Backup Now and Restore when Util reports the service stopped; the click
        /// handler then returns without doing anything else.
        /// </summary>
        public event EventHandler HandleServiceStopped;

        /// <summary>
        /// Per-user server profile name. It stays the empty string when the resource is empty,
        /// because the constructor copies only a non-empty value.
        /// </summary>
        private string IBWINSERVERINI = string.Empty;
        /// <summary>
        /// Called with the selected drive path as the last step of Backup Now, after the set has
        /// been checked and the flag files written.
        /// </summary>
        public delegate bool LaunchBackupHandler(string sPortableDrive);
        /// <summary>
        /// Backup processing launching
        /// </summary>
        public event LaunchBackupHandler LaunchLocalBackup;
        public delegate void LaunchAdvanceBkpHandler();
        /// <summary>
        /// Advanced Backup UI launching
        /// </summary>
        public event LaunchAdvanceBkpHandler LaunchAdvanceBkpScreen;
        /// <summary>
        /// Raised after cstbtnDriveBrowse_Click has validated and stored a new destination drive.
        /// </summary>
        public delegate void SelectedIndexChangedHandler();
        /// <summary>
        /// Event fired when user selects different portable drive
        /// </summary>
        public event SelectedIndexChangedHandler SelectedDriveChanged;
        /// <summary>
        /// Raised when the refresh icon beside the used-space figure is clicked.
        /// </summary>
        public delegate void RefreshQuotaHandler();
        public event RefreshQuotaHandler RefreshQuotaClicked;

        /// <summary>
        /// Backing field for TotalSpaceUsed. Its "0 KB" default matches the designer text of
        /// lblSpaceUsed.
        /// </summary>
        private string _sTotalSpaceUsed = "0 KB";
        /// <summary>
        /// Drive name shown to the user. Wi-Fi drives use the device display name; other drives use
        /// the path with trailing backslashes and colons removed.
        /// </summary>
        private string displaydrivename = "";
        
        //To be used for restore selection
        public event EventHandler ShowRestoreTabLocal;
        /// <summary>
        /// Backup progress file name
        /// </summary>        
        public string strFileName { get; set; }
        /// <summary>
        /// Backup progress percentage
        /// </summary>
        public string strPregressText { get; set; }
        /// <summary>
        /// Online quota in backup UI
        /// </summary>
        public string TotalSpaceUsed
        {
            get { return _sTotalSpaceUsed; }
            set { _sTotalSpaceUsed = value; }
        }
        private DriveDetails _selectedDrive;
        /// <summary>
        /// Currently being used drive for local backup
        /// </summary>
        public DriveDetails SelectedDrive
        {
            get
            {
                return _selectedDrive;
            }
            set
            {
                // Only a changed value is applied, so assigning the same drive again does not
                // rewrite the profile.
                if (value != _selectedDrive)
                {
                    _selectedDrive = value;
                    // The new value is dereferenced at once, so null must not be assigned here.
                    if (_selectedDrive.DriveConnectionType == DriveConnectionType.Wifi)
                    {
                        displaydrivename = _selectedDrive.DisplayName;
                    }
                    else
                    {
                        // Example: path "E:\" trims to "E", which gives the path link text
                        // "E:\<portable folder>\".
                        displaydrivename = _selectedDrive.Path.TrimEnd('\\', ':');
                    }
                    txtDrive.Text = displaydrivename;
                    lbl_LocalBkpPath.Text = string.Format("{0}:\\{1}\\", displaydrivename, UserDetails.strPortablePath);
                    // The three profile writes below go through objUtil, so objUtil must already
                    // exist; LocalBackup_Load creates it before its first assignment.
                    GlobalOperation global = new GlobalOperation();
                    // Only the first character of the path is stored, e.g. 'E' for "E:\".
                    // LocalBackup_Load appends ":" when it reads the value back.
                    objUtil.WriteUserProfile(global.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", SelectedDrive.Path[0].ToString());
                    // The display name and connection type are joined by a backspace character
                    // into one value. Load reads it back and passes it as the second argument of
                    // DriveDetails.ParseDriveString.
                    objUtil.WriteUserProfile(global.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableNameAndType", string.Format("{0}\b{1}", SelectedDrive.DisplayName, SelectedDrive.DriveConnectionType));

                    // The connection type is also stored on its own under PortableType.
                    objUtil.WriteUserProfile(global.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableType", SelectedDrive.DriveConnectionType.ToString());
                }
            }
        }
        /// <summary>
        /// Set by callers while a scheduled local backup runs. Stop and pause use it to choose
        /// which flag file, profile key and PauseCommand type to write, and BackupEnd clears it.
        /// </summary>
        private bool _localschbkprunning=false;
        /// <summary>
        /// Condition that denotes whether Local backup is running
        /// </summary>
        public bool LocalSchBkpRunning
        {
            get { return _localschbkprunning; }
            set { _localschbkprunning = value; }
        }

        /// <summary>
        /// To check if the UI controls are getting populated
        /// </summary>
        bool bLoading = false;
        /// <summary>
        /// Counter that gates UpdateBackupProgressBar to values divisible by ten; it is reset to
        /// zero after each update.
        /// </summary>
        int nPrgCnt = 0;
        /// <summary>
        /// Value of the indeterminate bar, advanced by timer_BackupProgress_Tick; BackupEnd resets
        /// it to zero.
        /// </summary>
        int nDummyProgressValue = 0;
        /// <summary>
        /// Set through BckupStopped. Backup Now clears it, then waits, pumping messages, until it
        /// becomes true.
        /// </summary>
        bool bckupstopped = false;
        /// <summary>
        /// Measures elapsed backup time. It starts when real progress arrives, stops on pause,
        /// restarts on resume and is reset in BackupEnd.
        /// </summary>
        private System.Diagnostics.Stopwatch bkp_elapsed = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// Whether ShowLocalProgress last expanded the progress layout; each call flips it.
        /// </summary>
        private bool bPrgsExpanded = false;
        /// <summary>
        /// Mirrors the PAUSEBACKUP profile value: true while the running backup is paused.
        /// </summary>
        private bool bPauseBackup=false;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public LocalBackup()
        {            
            // The designer controls must exist before the grid events below are wired to them.
            InitializeComponent();
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            LOCALBKPSET_NAME += Util.GetCurrentProfilename();
            APP_ID = ResourceDictionary.Resources.GetResource("Id");
            SCH_TERM_FILE = ResourceDictionary.Resources.GetResource("scheduletermfile");
            SCH_TERM_FILE_DISKIMG = "sch_term_diskimg.txt";
            
            // These grid events drive the panel's state: size text, persisting changed items, the
            // wait cursor while adding, remove completion for ShowLocalTreeView, and re-enabling
            // the change button.
            cstmdtgdLclBkpSetContent.BackupSetSizeChanged += new EventHandler<BackupSetSizeChangedEventArgs>(cstmdtgdLclBkpSetContent_BackupSetSizeChanged);
            cstmdtgdLclBkpSetContent.ItemsChanged += new EventHandler(cstmdtgdLclBkpSetContent_ItemsChanged);
            cstmdtgdLclBkpSetContent.ItemsChanging += new EventHandler(cstmdtgdLclBkpSetContent_ItemsAdding);
            cstmdtgdLclBkpSetContent.ItemsRemoveComplete += new EventHandler(cstmdtgdLclBkpSetContent_ItemsRemoveComplete);
            cstmdtgdLclBkpSetContent.AllowChangeBackupSet += new EventHandler<UserControls.CompletedEventArgs>(cstmdtgdLclBkpSetContent_AllowChangeBackupSet);
            cstmdtgdLclBkpSetContent.DataGridMouseDown += new EventHandler<System.Windows.Forms.MouseEventArgs>(cstmdtgdLclBkpSetContent_DataGridMouseDown);
            GlobalOperation sGlobalOP = new GlobalOperation();
            Util localutil = new Util(sGlobalOP.sLogPath, sGlobalOP.sEXEPath);
            // An empty resource leaves IBWINSERVERINI as the empty string, so per-user server
            // profile paths then use an empty file name.
            if (ResourceDictionary.Resources.GetResource("IBWINSERVERINI").Length > 0)
            {
                IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            }
        }
        #endregion
        #region Events



        /// <summary>
        /// Any mouse press inside the grid dismisses the visual cues.
        /// </summary>
        void cstmdtgdLclBkpSetContent_DataGridMouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ShowHideLocalBkpVisCues(false);
            }
            catch { }
        }

        /// <summary>
        /// Restores the cursor and the change button only when the grid reports Status false;
        /// cstmdtgdLclBkpSetContent_ItemsAdding disabled them.
        /// </summary>
        void cstmdtgdLclBkpSetContent_AllowChangeBackupSet(object sender, UserControls.CompletedEventArgs e)
        {
            try
            {
                if (e.Status == false)
                {
                    cstmdtgdLclBkpSetContent.Cursor = Cursors.Default;
                    btnChangeBkpSet_LocalBkpfrm.Enabled = true;
                }

            }
            catch { }
        }

        void cstmdtgdLclBkpSetContent_ItemsRemoveComplete(object sender, EventArgs e)
        {
            try
            {
                bIsRemoveCompleted = true;
            }
            catch { }
        }

        /// <summary>
        /// Raised as items start being added. It blocks further changes until AllowChangeBackupSet
        /// reports completion. The calculating text appears only when the grid already holds items;
        /// an empty grid shows the watermark instead.
        /// </summary>
        void cstmdtgdLclBkpSetContent_ItemsAdding(object sender, EventArgs e)
        {
            try
            {
                cstmdtgdLclBkpSetContent.Cursor = Cursors.WaitCursor;
                btnChangeBkpSet_LocalBkpfrm.Enabled = false;
                if (cstmdtgdLclBkpSetContent.Items.Count > 0)
                {
                    lblBkpSetSize.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_CALCULATING");//LOCALIZATION

                }
            }
            catch { }
        }

        /// <summary>
        /// Shows or hides the four callout images that point at the destination link, the backup
        /// set grid and the two action buttons.
        /// </summary>
        public void ShowHideLocalBkpVisCues(bool bShow)
        {
            try
            {
                if (bShow)
                {
                    // Each image comes from localization resources and is used only when the
                    // lookup returns an Image; a missing key leaves the previous image in place.
                    Image imgBkpLoc = UserControls.Utility.LocalizationUtility.GetLocalizationObject("localbkp_viscue_bkpdest") as Image;
                    if (imgBkpLoc != null)
                    {
                        pictVisCueBkpLoc.Image = imgBkpLoc;
                    }

                    Image imgBkpSet = UserControls.Utility.LocalizationUtility.GetLocalizationObject("localbkp_viscue_bkpset") as Image;
                    if (imgBkpSet != null)
                    {
                        pictVisCueBkpSet.Image = imgBkpSet;
                    }

                    Image imgBkpSch = UserControls.Utility.LocalizationUtility.GetLocalizationObject("localbkp_viscue_bkpsch") as Image;
                    if (imgBkpSch != null)
                    {
                        pictVisCueBkpSch.Image = imgBkpSch;
                    }

                    Image imgBkpNow = UserControls.Utility.LocalizationUtility.GetLocalizationObject("localbkp_viscue_bkpnow") as Image;
                    if (imgBkpNow != null)
                    {
                        pictVisCueBkpNow.Image = imgBkpNow;
                    }


                   

                    // Each cue is placed relative to the control it points at. For example, the
                    // destination cue sits 20 px right of the path link's left edge and 15 px
                    // above the bottom of the location panel. These offsets must change if the
                    // panels move.
                    pictVisCueBkpLoc.Location = new Point(lbl_LocalBkpPath.Left+20, pnl_BackupLoc.Bottom - 15);
                    pictVisCueBkpSet.Location = new Point(cstmdtgdLclBkpSetContent.Left + 150, pnl_BackupContent.Top + 25);
                    pictVisCueBkpNow.Location = new Point(btnBackupNow_LocalBkpfrm.Left - 55, pnl_BkpNowSch.Top - pictVisCueBkpNow.Height + 17);
                    pictVisCueBkpSch.Location = new Point(btnSchNow_LocalBkpfrm.Left - pictVisCueBkpSch.Width + 20, pnl_BkpNowSch.Top - 5);
                    // The main form is found by name in Application.OpenForms and cast. Its
                    // Transparent method returns a GraphicsPath for each image, and that path
                    // becomes the picture box Region, which limits drawing and clicks to it.
                    Main_UI main_ui = (Main_UI)Application.OpenForms["Main_UI"];

                    GraphicsPath gp = null;

                    gp = main_ui.Transparent(pictVisCueBkpLoc.Image);
                    pictVisCueBkpLoc.Region = new Region(gp);

                    gp = main_ui.Transparent(pictVisCueBkpSet.Image);
                    pictVisCueBkpSet.Region = new Region(gp);

                    gp = main_ui.Transparent(pictVisCueBkpSch.Image);
                    pictVisCueBkpSch.Region = new Region(gp);

                    gp = main_ui.Transparent(pictVisCueBkpNow.Image);
                    pictVisCueBkpNow.Region = new Region(gp);

                    pictVisCueBkpLoc.Show();

                    // The backup-set cue appears only when the stored set can be read for the
                    // current user.
                    GlobalOperation G = new GlobalOperation();
                    List<string> lstOutBkpSet = new List<string>();
                    if (objUtil.ReadBackupSetContent(LOCALBKPSET_NAME, G.sUsername, ref lstOutBkpSet))
                    {
                        pictVisCueBkpSet.Show();
                    }
                    pictVisCueBkpNow.Show();

                    // timer_Demo has a 10-second interval; its first tick hides the cues again.
                    timer_Demo.Enabled = true;
                    timer_Demo.Start();
                }
                else
                {
                    // Hiding also stops the demo timer and writes "0" for ShowLocalBkpDemo under
                    // the application path. Every dismissal route therefore records that value.
                    pictVisCueBkpLoc.Hide();
                    pictVisCueBkpSet.Hide();
                    pictVisCueBkpNow.Hide();
                    pictVisCueBkpSch.Hide();

                    timer_Demo.Stop();
                    timer_Demo.Enabled = false;


                    GlobalOperation G = new GlobalOperation();
                    objUtil.WriteUserProfile(G.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ShowLocalBkpDemo", "0");


                }
            }
            catch
            { }
        }

        /// <summary>
        /// Runs after the grid's items change. It switches the button caption between its add and
        /// change forms, toggles the watermark, and rewrites both the stored set definition and its
        /// content.
        /// </summary>
        void cstmdtgdLclBkpSetContent_ItemsChanged(object sender, EventArgs e)
        {
            try
            {
                GlobalOperation globaloperation = new GlobalOperation();

                if (cstmdtgdLclBkpSetContent.Items.Count == 0)
                {
                    strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_MAINUI_LOCAL_BKP_ADD_BKSET");
                    // When the screen-specific key has no text, the generic MSG_ADD_BKSET string
                    // is used; the change branch below does the same with MSG_CHANGE_BKSET.
                    strResourceValue = (string.IsNullOrEmpty(strResourceValue)) ? UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_ADD_BKSET") : strResourceValue;
                    btnChangeBkpSet_LocalBkpfrm.Text = strResourceValue;
                    lbl_WaterMarkLocalBkpset.Visible = true;
                }
                else
                {
                    strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_MAINUI_LOCAL_BKP_CHANGE_BKSET");
                    strResourceValue = (string.IsNullOrEmpty(strResourceValue)) ? UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_CHANGE_BKSET") : strResourceValue;
                    btnChangeBkpSet_LocalBkpfrm.Text = strResourceValue;
                    lbl_WaterMarkLocalBkpset.Visible = false;
                }
                // Content is stored one path per line, joined with CRLF. Items C:\Docs and
                // D:\Photos become "C:\Docs\r\nD:\Photos", and an empty grid writes an empty
                // string.
                objUtil.WriteBackupSetXML(LOCALBKPSET_NAME, globaloperation.sUsername, BackupSetType.LOCALBACKUPSET);
                objUtil.WriteBackupSetContent(LOCALBKPSET_NAME, globaloperation.sUsername, string.Join("\r\n", cstmdtgdLclBkpSetContent.Items.ToArray()));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("cstmdtgdLclBkpSetContent_ItemsChanged: " + ex.ToString());
            }
        }

        /// <summary>
        /// Backup UI default load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LocalBackup_Load(object sender, EventArgs e)
        {
            // objUtil is created before anything else, because the SelectedDrive setter and later
            // handlers use it.
            GlobalOperation GlobalOp = new GlobalOperation();
            objUtil = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
            try
            {
                string localBackupDrive = string.Empty;
                // The stored value is a single drive letter. When none is stored, the control
                // falls back to drive C with connection type Drive.
                objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref localBackupDrive);
                if (!string.IsNullOrEmpty(localBackupDrive))
                {
                    string strPortableType = string.Empty;
                    objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableNameAndType", ref strPortableType);
                    // Example: a stored "E" becomes "E:" and is parsed together with the stored
                    // name-and-type value.
                    SelectedDrive = DriveDetails.ParseDriveString(localBackupDrive + ":",strPortableType);
                }
                else
                {
                    SelectedDrive = new DriveDetails("C", @"C:", DriveConnectionType.Drive);
                }
                if (IsLocalBackupCompleted)
                 {
                     ShowBackupProgress(false);
                 }               
                // The grid needs the user name and set name before LoadLocalBackupSet fills it.
                cstmdtgdLclBkpSetContent.UserName = GlobalOp.sUsername;
                cstmdtgdLclBkpSetContent.BACKUPSET_NAME = LOCALBKPSET_NAME;

                // The set is loaded on a new thread, and LoadLocalBackupSet marshals back to the
                // UI thread with Invoke. AlignLocalBackupControls runs without waiting for it.
                ThreadStart ths = delegate
                {
                    LoadLocalBackupSet(GlobalOp.sUsername);
                };
                Thread lblbkpsetthread = new Thread(ths);
                lblbkpsetthread.Start();
                AlignLocalBackupControls();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in LocalBackup_Load: " + ex.ToString());
            }
        }

        /// <summary>
        /// Lays out the location panel from left to right, starting at the browse button, because
        /// the labels AutoSize and their widths change with localized text. With designer values,
        /// the browse button's right edge at 293 puts the path caption at (323, 11). The Schedule
        /// button ends 20 px left of Backup Now: 546 - 20 - 140 = 386.
        /// </summary>
        public void AlignLocalBackupControls()
        {
            btnSchNow_LocalBkpfrm.Left = btnBackupNow_LocalBkpfrm.Left - 20 - btnSchNow_LocalBkpfrm.Width;
            lbl_StaticBkpPath_LocalBkpfrm.Location = new Point(cstbtnDriveBrowse.Right + 30, cstbtnDriveBrowse.Top-15);
            lbl_LocalBkpPath.Location = new Point(lbl_StaticBkpPath_LocalBkpfrm.Right +2,  lbl_StaticBkpPath_LocalBkpfrm.Top);

            lblSpaceOnDev_LocalBkpfrm.Location = new Point(lbl_StaticBkpPath_LocalBkpfrm.Left, lbl_StaticBkpPath_LocalBkpfrm.Bottom + 8);
            lblSpaceUsed.Location = new Point(lblSpaceOnDev_LocalBkpfrm.Right + 1, lblSpaceOnDev_LocalBkpfrm.Top);
            pic_RefreshSpace.Location = new Point(lblSpaceUsed.Right + 2, lblSpaceUsed.Top - 3);

            // The size value starts exactly at the right edge of its caption.
            lblBkpSetSize.Left =lblBkpSetSizeLabel_LocalBkpfrm.Right;
        }
        private void AddDrivesToCmbbox()
        {

        }
        /// <summary>
        /// Fills the grid from the stored set; it can be called from any thread.
        /// </summary>
        public void LoadLocalBackupSet(string sUsername)
        {

            // On a worker thread it re-enters itself through Invoke and blocks until the UI thread
            // has run it. Exceptions from Invoke are swallowed.
            if (cstmdtgdLclBkpSetContent.InvokeRequired)
            {
                delegateLoadBkSet dLoadLocalBkSet = null;

                if (dLoadLocalBkSet == null)
                {

                    dLoadLocalBkSet = delegate
                    {
                        this.LoadLocalBackupSet(sUsername);
                    };
                }
                try
                {
                    this.Invoke(dLoadLocalBkSet);
                }
                catch
                {
                }
            }
            else
            {

                try
                {
                    // Public callers may reach this before Load has created objUtil, so it is
                    // created on demand.
                    if (objUtil == null)
                    {
                        GlobalOperation GlobalOp = new GlobalOperation();
                        objUtil = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                    }
                    cstmdtgdLclBkpSetContent.Items.Clear();
                    List<string> lstOutBkpSet = new List<string>();
                    cstmdtgdLclBkpSetContent.Cursor = Cursors.WaitCursor;
                    // When the set cannot be read, the grid stays empty, the size shows "0.00 B"
                    // and the watermark is shown. The finally block still restores the cursor
                    // after this early return.
                    if (!objUtil.ReadBackupSetContent(LOCALBKPSET_NAME, sUsername, ref lstOutBkpSet))
                    {
                        lblBkpSetSize.Text = "0.00 B";
                        lbl_WaterMarkLocalBkpset.Show();
                        return;
                    }
                    lbl_WaterMarkLocalBkpset.Hide();
                    // Items is replaced with a new list built from the stored lines rather than
                    // filled in place.
                    cstmdtgdLclBkpSetContent.Items = new ExtendedList<String>(lstOutBkpSet);
                    cstmdtgdLclBkpSetContent.Refresh();
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace("LoadLocalBackupSet: " + ex.ToString());
                }
                finally
                {
                    cstmdtgdLclBkpSetContent.Cursor = Cursors.Default;
                }
            }
        }

        void cstmdtgdLclBkpSetContent_BackupSetSizeChanged(object sender, BackupSetSizeChangedEventArgs e)
        {
            // The grid computes the set size itself and reports it as ready-made text.
            lblBkpSetSize.Text = e.Size;
        }

        /// <summary>
        /// Click event to trigger backup set selection UI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChangeBkpSet_Click(object sender, EventArgs e)
        {
            try
            {
                ShowLocalTreeView();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in btnChangeBkpSet_Click. Reason : " + ex.ToString());
            }
        }

        /// <summary>
        /// Method to launch backup set selection UI
        /// </summary>
        /// <returns></returns>
        private bool ShowLocalTreeView()
        {
            try
            {
                // Opens the selection dialog seeded with a copy of the current items. Returns true
                // only when the user confirms.
                LocalBackupForm objLocalTreeView = new LocalBackupForm();
                GlobalOperation Global = new GlobalOperation();

                objLocalTreeView.SelectedFiles = new ExtendedList<string>(cstmdtgdLclBkpSetContent.Items.ToList());
                if (objLocalTreeView.ShowDialog() == DialogResult.OK)
                {

                   // The grid is updated by difference rather than rebuilt. For current {A, B} and
                   // selection {B, C}, A is removed and C added, and B is left untouched.
                   var itemsToRemove= cstmdtgdLclBkpSetContent.Items.Except(objLocalTreeView.SelectedFiles);

                    cstmdtgdLclBkpSetContent.Items.RemoveRange(itemsToRemove.ToList());

                    // Except is deferred, so this set is computed at the ToList call below,
                    // against the items left after removal.
                    var itemsToAdd = objLocalTreeView.SelectedFiles.Except(cstmdtgdLclBkpSetContent.Items);
                    
                    // Adding waits until the grid raises ItemsRemoveComplete, pumping messages so
                    // that event can be handled. The flag is then cleared for the next change.
                    while (!bIsRemoveCompleted)
                    {
                        Thread.Sleep(10);
                        Application.DoEvents();
                    }
                    bIsRemoveCompleted = false;                    
                    cstmdtgdLclBkpSetContent.Items.AddRange(itemsToAdd.ToList());
                    // The result is saved immediately, in the same CRLF-joined format that
                    // ItemsChanged uses.
                    objUtil.WriteBackupSetXML(LOCALBKPSET_NAME, Global.sUsername, BackupSetType.LOCALBACKUPSET);
                    objUtil.WriteBackupSetContent(LOCALBKPSET_NAME, Global.sUsername, string.Join("\r\n", cstmdtgdLclBkpSetContent.Items.ToArray()));
                    objLocalTreeView.SelectedFiles.Clear();
                    objLocalTreeView.SelectedFiles = null;
                    return true;
                }
                else
                {
                    // On cancel the grid is left unchanged and the dialog's list is released.
                    objLocalTreeView.SelectedFiles.Clear();
                    objLocalTreeView.SelectedFiles = null;
                    return false;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("ShowLocalTreeView: " + ex.ToString());
                return false;
            }
            finally
            { GC.Collect(); }
        }

        /// <summary>
        /// Method to show/hide progress control on UI
        /// </summary>
        /// <param name="bShowProgress"></param>
        public void ShowBackupProgress(bool bShowProgress)
        {            
        }

        /// <summary>
        /// Method to update backup progress on UI
        /// </summary>
        public  void UpdateLocalProgress(AttributeDetails attribs)
        {
            GlobalOperation global = new GlobalOperation();
            try
            {
                // First update of a run while the panel is hidden: the pause icon is restored from
                // the per-user PAUSEBACKUP value, so a backup that was paused earlier shows
                // Resume.
                if (!pnl_BkpProgress.Visible && !IsLocalBackupCompleted)
                {
                    if (objUtil == null)
                        objUtil = new Util(global.sLogPath, global.sEXEPath);
                    string result="";
                    ShowBackupProgress(true);                    
                    objUtil.ReadUserProfile(global.sAppPath + IBCOMMON + "\\" + global.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PAUSEBACKUP", ref result);                    
                    if (result == "1")
                    {
                        bPauseBackup = true;
                        pic_PauseResume.Image = Resources.ide_main_ico_resume;
                    }
                }
                // A record without a description carries real file and total figures.
                if (attribs.fDesc == "" || attribs.fDesc==null)
                {
                    // Figures are applied only when the counter is divisible by ten, and the
                    // counter is then reset to zero.
                    if (nPrgCnt % 10 == 0)
                    {
                        UpdateBackupProgressBar(attribs);
                        nPrgCnt = 0;
                    }
                    pic_PauseResume.Visible = true;
                }
                else
                {
                    // A description switches to status mode. The time labels are hidden, and the
                    // localized text, or the raw key when no translation exists, replaces the file
                    // name. The dummy timer starts and the pause icon is hidden.
                    lblTimeElapsed.Visible = false;
                    lblTimeElapsedVal.Visible = false;
                    lblTimeLeft.Visible = false;
                    lblTimeLeftVal.Visible = false;
                    var localizationString = LocalizationUtility.GetLocalizationString(attribs.fDesc);
                    if (string.IsNullOrEmpty(localizationString))
                    {
                        localizationString = attribs.fDesc;
                    }
                    lblFilePathName.Text = localizationString;
                    // UpdateBackupProgressBar later sees this timer enabled and uses that as the
                    // signal to start the elapsed clock.
                    timer_BackupProgress.Enabled = true;
                    pic_PauseResume.Visible = false;
                }
            }
            catch { throw; }
        }

        private void UpdateBackupProgressBar(AttributeDetails attribs)
        {
            try
            {
                // Transition from status mode to real progress: the dummy bar is reset, its timer
                // stopped, and the elapsed stopwatch and its 1-second display timer started.
                if (timer_BackupProgress.Enabled == true)
                {
                    prgsbar_LocalBackup.Value = 0;
                    timer_BackupProgress.Enabled = false;
                    lblTimeElapsed.Text = LocalizationUtility.GetLocalizedMessage("MSG_TIME_ELAPSED");//LOCALIZATION
                    timer_BkpElapsed.Enabled = true;
                    bkp_elapsed.Start();
                }

                if (!string.IsNullOrEmpty(attribs.fName))
                {
                    // The label shows the file name with its formatted size in brackets, prefixed
                    // by the caption chosen by fType.
                    lblFilePathName.Text = FormatFileName(attribs.fName + "    [" + FormatSize(attribs.fSize) + "]", attribs.fType);
                }

                if (!string.IsNullOrEmpty(attribs.fTotpercentage))
                {
                    lblLocalBkpPerc.Visible = true;
                    lblLocalBkpPerc.Text = attribs.fTotpercentage + "%";
                    // The percent text is shown as received, but the bar takes the truncated
                    // integer. "42.7" shows "42.7%" and sets Value to 42.
                    prgsbar_LocalBackup.Value = (int)Convert.ToDouble(attribs.fTotpercentage);
                }
                else { lblLocalBkpPerc.Visible = false; }

                // Time left and time elapsed are filled only when a time-left value is present;
                // otherwise only the time-left pair is hidden.
                if (!string.IsNullOrEmpty(attribs.fTotleft))
                {
                    lblTimeLeft.Visible = true;
                    lblTimeLeftVal.Visible = true;
                    lblTimeLeftVal.Text = attribs.fTotleft;
                    lblTimeElapsedVal.Visible = true;
                    lblTimeElapsedVal.Text = attribs.fTotelapse;
                }
                else { lblTimeLeft.Visible = false; lblTimeLeftVal.Visible = false;}
                if (string.IsNullOrEmpty(strOutofResourceValue))
                {
                    strOutofResourceValue = LocalizationUtility.GetLocalizationString("MSG_OUTOF");//LOCALIZATION
                    strOutofResourceValue = (string.IsNullOrEmpty(strOutofResourceValue)) ? UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_OUTOF") : strOutofResourceValue;
                }
                // Progress text reads: transferred size, the cached separator, total size, then
                // the raw transfer rate in parentheses. Figures that FormatSize cannot parse
                // appear as "0".
                prgsbar_LocalBackup.ProgressText = FormatSize(attribs.fCumSize) + strOutofResourceValue + FormatSize(attribs.fTottrfrate) + "       (" + attribs.fTrfrate + ")";
            }
            catch { }
        }

        /// <summary>
        /// Click event to trigger schedule UI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSchNow_Click(object sender, EventArgs e)
        {
            GlobalOperation GlobalOp = new GlobalOperation();

            try
            {
                List<string> backupsetcnt = new List<string>();
                // Id "4" reads the sets filtered by the stripped current profile name; other ids
                // read them without a profile.
                if (APP_ID != "4")
                {
                    objUtil.ReadXMLBackupset(GlobalOp.sUsername, ref backupsetcnt, (int)BackupSetType.LOCALBACKUPSET);
                }
                else
                {
                    objUtil.ReadXMLBackupsetWithProfile(GlobalOp.sUsername, ref backupsetcnt, (int)BackupSetType.LOCALBACKUPSET, Util.StripSpecialChars(Util.GetCurrentProfilename()));
                }
                
                // The set definition is written when its name is missing from the list, so the
                // scheduler receives a registered set name.
                if (!backupsetcnt.Any(k => k.Equals(LOCALBKPSET_NAME)))
                {
                    objUtil.WriteBackupSetXML(LOCALBKPSET_NAME, GlobalOp.sUsername, BackupSetType.LOCALBACKUPSET);
                }

                if (LaunchSchedulerScreen != null)
                    LaunchSchedulerScreen(LOCALBKPSET_NAME);
            }
            catch { }
        }

        /// <summary>
        /// Click event to switch between Progress on and off UI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pic_ShowBkPrgs_Click(object sender, EventArgs e)
        {
            try
            {
                ShowLocalProgress();
            }
            catch { }
        }

        public void ShowLocalProgress()
        {
            try
            {
                // Marshals to the UI thread before changing any layout.
                if (InvokeRequired)
                {
                    Invoke(new ShowProgressDelegate(ShowLocalProgress));
                }
                else
                {
                    // Expanding stacks the three lower panels with 16 px gaps. Example: a control
                    // height of 406 gives a content height of 65. With its top at 69, the buttons
                    // panel starts at 150 and the progress panel at 219, 130 px tall.
                    if (!bPrgsExpanded)
                    {
                        pnl_BackupContent.Height =this.Height - 341;                        
                        pnl_BkpNowSch.Top = pnl_BackupContent.Bottom + 16;
                        pnl_BkpProgress.Top = pnl_BkpNowSch.Bottom + 16;
                        pnl_BkpProgress.Height =130;
                        bPrgsExpanded = true;
                    }
                    else
                    {
                        // Collapsing only clears the flag and shows the content panel.
                        bPrgsExpanded = false;
                        pnl_BackupContent.Show();
                        ShowBackupProgress(true);
                    }
                }
            }
            catch { }

        }


        /// <summary>
        /// Click event to trigger Backup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBackupNow_Click(object sender, EventArgs e)
        {
            GlobalOperation GlobalOp = new GlobalOperation();
            try
            {
                // This local Util hides the field inside the try block; the catch below still logs
                // through the field.
                Util objUtil = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);

                string userName = "";

                objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref userName);
                // ABORT_REASON_backup is reset to "0" before any checks run.
                objUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ABORT_REASON_backup", "0");

                // Service state is checked here and again after the running-backup branch, which
                // can wait indefinitely while pumping messages.
                if (Util.IsServiceStopped())
                {
                    #region Check Service Status
                    if (HandleServiceStopped != null)
                        HandleServiceStopped(this, new EventArgs());
                    return;
                    #endregion
                }
                // A running backup is classified by the BACKUPTYPE value in the per-user server
                // profile.
                bool bFlag = Util.IsBackupRunning(userName);
                if (bFlag)
                {
                    string sStatus = string.Empty;

                    objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\" + userName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "BACKUPTYPE", ref sStatus);

                    // These three types refuse the new start with a message.
                    if ((sStatus == "ONLINE_INT") || (sStatus == "LOCAL_INT") || (sStatus == "LOCAL_SCH")) 
                    {
                        MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPUNDERWAY"));
                        return;
                    }
                    else if (sStatus == "CDP_UNDERWAY")
                    {
                        // CDP_UNDERWAY writes "3" to the schedule terminate file and continues
                        // without asking the user.
                        objUtil.WriteintoUTF8file(GlobalOp.sAppPath, SCH_TERM_FILE, "3", true);
                    }
                    else if (sStatus == "ONLINE_SCH")
                    {
                        // For ONLINE_SCH and DISK_IMAGE, the user is asked whether to stop the
                        // other backup. On Yes, "3" is written to the matching terminate file,
                        // Backup Now is disabled, and the method spins with DoEvents until
                        // BckupStopped(true) is called. Nothing in this method makes that call.
                        bckupstopped = false;

                        IDComponent.TCP.TCPServer.WriteLog("LOCAL_SCH ||ONLINE_SCH recieved" + Util.GetCurrentProfilename() + Environment.NewLine);
                        if (MessageBoxForm.Show(string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_STOP_START"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_ONLINE"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_LOCAL")), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                        {
                            objUtil.WriteintoUTF8file(GlobalOp.sAppPath, SCH_TERM_FILE, "3", true);
                            // BackupEnd resets the progress UI before the wait. Setting
                            // IsLocalBackupCompleted keeps UpdateLocalProgress from reloading the
                            // pause state until SetBackupEndFlag(false).
                            BackupEnd();
                            IsLocalBackupCompleted = true;
                            btnBackupNow_LocalBkpfrm.Enabled = false;

                            while (!bckupstopped)
                            {
                                Thread.Sleep(1);
                                Application.DoEvents();
                            }
                            btnBackupNow_LocalBkpfrm.Enabled = true;
                        }
                        else
                            return;
                    }
                    else if (sStatus == "DISK_IMAGE")
                    {
                        bckupstopped = false;
                        if (MessageBoxForm.Show(string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_STOP_START"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_DSKIMAGE_BKP"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_LOCAL")), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                        {
                            // The disk-image case uses its own terminate file and does not call
                            // BackupEnd.
                            objUtil.WriteintoUTF8file(GlobalOp.sAppPath, SCH_TERM_FILE_DISKIMG, "3", true);
                            btnBackupNow_LocalBkpfrm.Enabled = false;

                            while (!bckupstopped)
                            {
                                Thread.Sleep(1);
                                Application.DoEvents();
                            }
                            btnBackupNow_LocalBkpfrm.Enabled = true;
                        }
                        else 
                            return;
                    }                       
                }
                if (Util.IsServiceStopped())
                {
                    #region Check Service Status
                    if (HandleServiceStopped != null)
                        HandleServiceStopped(this, new EventArgs());
                    return;
                    #endregion
                }

                // The destination must be ready. The message names the Wi-Fi device or the drive,
                // depending on the connection type.
                if (!new DriveInfo(SelectedDrive.Path).IsReady)
                {
                    if (SelectedDrive.DriveConnectionType == DriveConnectionType.Wifi)
                        MessageBoxForm.Show(string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BACKUP_WIFI_NOT_CONNECTED"), SelectedDrive.DisplayName));
                    else
                        MessageBoxForm.Show(string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BACKUP_DRIVE_NOT_CONNECTED"), SelectedDrive.DisplayName));
                    return;
                }

                //Check whether we have write access for selected drive
                if (!objUtil.ChkforWriteAccess_Folder(SelectedDrive.Path + "\\" + UserDetails.strPortablePath + "\\"))
                {
                    // Write access is checked on the backup folder under the drive, e.g.
                    // "E:\<portable folder>\", not on the drive root.
                    MessageBoxForm.Show(Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), SelectedDrive.DisplayName));
                    return;
                }

                // Starting is refused while the grid reports IsBusy.
                if (cstmdtgdLclBkpSetContent.IsBusy)
                {
                    MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UPDBCKPSET"));
                    return;
                }

                // For Wi-Fi destinations with WifelmeRaSch set to "1", a running background or
                // service executable prompts the user. Yes writes "3" to the schedule terminate
                // file; No cancels the start.
                if (SelectedDrive.DriveConnectionType == DriveConnectionType.Wifi)
                {
                    string temp = "0";
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "WifelmeRaSch", ref temp);
                    if (temp.Equals("1"))
                    {
                        if (Util.IsExeRunning(ResourceDictionary.Resources.GetResource("BackgroundExe"), false) || Util.IsExeRunning(ResourceDictionary.Resources.GetResource("ServiceExe"),false))
                        {
                            if (MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_WIFI_SCH_IN_PROG"), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                            {
                                objUtil.WriteintoUTF8file(GlobalOp.sAppPath, SCH_TERM_FILE, "3", true);
                            }
                            else return;
                        }
                    }
                }

                // An empty set opens the selection dialog first, and cancelling that dialog
                // cancels the start.
                if (cstmdtgdLclBkpSetContent.Items.Count == 0)
                {
                    if (!ShowLocalTreeView())
                        return;
                }

                // Flag files are written with start values before the host is asked to launch the
                // backup.
                UpdateBackupFiles(false);
                if (LaunchLocalBackup != null)
                {
                    LaunchLocalBackup(SelectedDrive.Path);
                }
                
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("btnBackupNow_Click: " + ex.ToString());
                 
            }
        }

        /// <summary>
        /// To show some activity while processing the backup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_BackupProgress_Tick(object sender, EventArgs e)
        {
            try
            {
                // Each 1-second tick advances the dummy bar by one and clears the progress text
                // and the taskbar status while only status messages arrive.
                prgsbar_LocalBackup.Value = nDummyProgressValue = nDummyProgressValue + 1;               
                prgsbar_LocalBackup.ProgressText = "";
                IDComponent.Utility.TaskBarAnimator.TaskBarHelper.ShowStatus("");
            }
            catch { }
        }

        /// <summary>
        /// Method to stop backup progress on UI
        /// </summary>
        public void BackupEnd()
        {
            try
            {
                // Stops both timers and resets the stopwatch and dummy value, so the next run
                // starts from zero.
                nDummyProgressValue = 0;
                prgsbar_LocalBackup.ProgressText = string.Empty;
                timer_BackupProgress.Enabled = false;
                bkp_elapsed.Stop();
                bkp_elapsed.Reset();
                timer_BkpElapsed.Enabled = false;                
                ShowBackupProgress(false);
                btnBackupNow_LocalBkpfrm.Enabled = true;
                prgsbar_LocalBackup.Value = 0;
                lblLocalBkpPerc.Visible = false;
                lblTimeElapsed.Visible = false;
                lblTimeElapsedVal.Visible = false;
                lblTimeLeft.Visible = false;
                lblTimeLeftVal.Visible = false;
                // The file label returns to the prepare-file-list text; the same key is looked up
                // again when it returns empty.
                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_PREP_FILE_LIST");
                strResourceValue = (string.IsNullOrEmpty(strResourceValue)) ? UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_PREP_FILE_LIST") : strResourceValue;
                lblFilePathName.Text = strResourceValue;
                // Clearing LocalSchBkpRunning makes later pause and stop actions take the
                // interactive path.
                LocalSchBkpRunning = false;

                //Enable/Disable the SelectedDrive Controls

                cstbtnDriveBrowse.Enabled = true;
                UpdateUserList(UserDetails.GetUserDetailsObj().sUsername, false);
            }
            catch { }
        }

        public void BckupStopped(bool bstopped)
        {
            // Called with true, this releases the wait loops in btnBackupNow_Click.
            bckupstopped = bstopped;
        }

        public void SetBackupEndFlag(bool bState)
        {
            try
            {
                // Decides whether UpdateLocalProgress reloads the pause state at the next update
                // that finds the panel hidden.
                IsLocalBackupCompleted = bState;
            }
            catch (Exception)
            {

            }
        }

        private void timer_BkpElapsed_Tick(object sender, EventArgs e)
        {
            // The hour field is at least two digits wide and grows with the number of hours.
            TimeSpan ts = bkp_elapsed.Elapsed;            
            int totalhrs = (int)ts.TotalHours;
            string strLength = totalhrs.ToString();
            if (strLength.Length < 2)
                strLength = "2";
            else
                strLength = strLength.Length.ToString();

            string elapsedtime;
            try
            {
                // Example: 3 h 5 min 9 s formats as "03:05:09", while 125 hours widens the field
                // to "125:05:09".
                elapsedtime = String.Format("{0:D" + strLength.Trim() + "}:{1:D2}:{2:D2}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
                lblTimeElapsed.Visible = true;
                lblTimeElapsedVal.Visible = true;
                lblTimeElapsedVal.Text = elapsedtime;
            }
            catch { }

        }

        /// <summary>
        /// Format file size
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private string FormatSize(string bytes)
        {
            try
            {
                // The text goes through Util.ConvertToType and then long.Parse; any exception on
                // the way yields "0".
                return IDComponent.Utility.Util.FormatSize((long.Parse(Util.ConvertToType("int64",bytes)))).ToString();
            }
            catch { return "0"; }
        }

        /// <summary>
        /// Format file name
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private string FormatFileName(string filename, string type)
        {
            // Type "1" prefixes the MSG_FULLBKP caption and "2" the MSG_INCRMTLBKP caption; any
            // other type returns the name unchanged.
            switch (type)
            {
                case "1":
                    return UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_FULLBKP") + filename;

                case "2":
                    return UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_INCRMTLBKP") + filename;
            }
            return filename;
        }

        private void lbl_LocalBkpPath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the backup folder in the shell, creating it first when the drive is ready;
                // an unready drive shows a message instead. A path of "E:" opens "E:\<portable
                // folder>".
                if (!string.IsNullOrEmpty(SelectedDrive.Path))
                {
                    string strlocalbackupdrive = string.Format(@"{0}\{1}", SelectedDrive.Path, UserDetails.strPortablePath);

                    DriveInfo check_local_drive = new DriveInfo(SelectedDrive.Path);
                    if (check_local_drive.IsReady) {
                        if (!Directory.Exists(strlocalbackupdrive))
                        {
                            Directory.CreateDirectory(strlocalbackupdrive);
                        } 
                    
                    }
                    else {
                        MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOCALBKP_CANTACESS"));
                        return;
                    
                    }
                    Process.Start(strlocalbackupdrive);
                }
            }
            catch { }
        }

        private void UpdateBackupFiles(bool bstop)
        {
            GlobalOperation GlobalOp = new GlobalOperation();
            string userName = "";
            try
            {
                objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref userName);
                // Writes the per-user terminate file ("3" on stop, "0" on start) and
                // InteractiveBackup.txt ("0" on stop, "1" on start).
                objUtil.WriteintoUTF8file(GlobalOp.sAppPath, "Localbackup_term_"+userName+".txt", (bstop ? "3" : "0"), true);
                objUtil.WriteintoUTF8file(GlobalOp.sAppPath, "InteractiveBackup.txt", (bstop ? "0" : "1"), true);

                objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref userName);
                // Both pause keys are cleared, so a new or stopped run starts unpaused; the icon
                // and flag below are reset to match.
                objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\" + userName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PAUSEBACKUP", "0");
                objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", "0");

                pic_PauseResume.Image = Resources.ide_main_ico_pause;
                bPauseBackup = false;

                ShowBackupProgress(false);
            }
            catch { }
        }

        private void pic_StopLocalBkp_Click(object sender, EventArgs e)
        {
            try
            {                
                // The taskbar status is set to "0" first.
                IDComponent.Utility.TaskBarAnimator.TaskBarHelper.ShowStatus("0");
                // A scheduled local run is also sent a "3" through the schedule terminate file
                // under the log path.
                if (LocalSchBkpRunning)
                {
                    GlobalOperation GlobalOp = new GlobalOperation();
                    objUtil.WriteintoUTF8file(GlobalOp.sLogPath, SCH_TERM_FILE, "3", true);
                }
                // The UI is reset before the flag files are written with their stop values.
                BackupEnd();
                UpdateBackupFiles(true);
            }
            catch { }
        }

        public void SetLocalQuota(string sQuota)
        {
            QuotaUpdate dSetQuota = null;
            try
            {
                // Can be called from any thread: off the UI thread it re-enters itself through
                // Invoke.
                if (lblSpaceUsed.InvokeRequired)
                {
                    if (dSetQuota == null)
                    {

                        dSetQuota = delegate
                        {
                            this.SetLocalQuota(sQuota);
                        };
                    }
                    this.Invoke(dSetQuota);
                }
                else
                {
                    lblSpaceUsed.Text = sQuota;
                }
                // The refresh icon follows the AutoSized label, 2 px to its right and 3 px higher.
                pic_RefreshSpace.Location = new Point(lblSpaceUsed.Right + 2, lblSpaceUsed.Top - 3);                
            }
            catch { }
        }
        public delegate void QuotaUpdate();

        private void pic_PauseResume_Click(object sender, EventArgs e)
        {
            try
            {
                GlobalOperation GlobalOp = new GlobalOperation();
                // Uses its own Util and the user name read from the drive profile.
                Util objUtil = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                string strusername = "";
                objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref strusername);
                               
                // Resume clears PAUSEBACKUP_SCH (scheduled runs only) and the per-user
                // PAUSEBACKUP, then sends a PauseCommand with "0". The command type is LOCALBACKUP
                // for a scheduled local run and ONLINEBACKUP otherwise.
                if (bPauseBackup)
                {
                    if (LocalSchBkpRunning)
                        objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", "0");
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\" + strusername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PAUSEBACKUP", "0");
                    bPauseBackup = false;
                    if (LocalSchBkpRunning)
                        TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.LOCALBACKUP, strusername, "0"));
                    else
                        TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.ONLINEBACKUP, strusername, "0"));
                }
                else
                {
                    // Pause does the same with "1", writing the per-user key first.
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\" + strusername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PAUSEBACKUP", "1");
                    if (LocalSchBkpRunning)
                        objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", "1");
                    bPauseBackup = true;
                    if (LocalSchBkpRunning)
                        TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.LOCALBACKUP, strusername, "1"));
                    else
                        TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.ONLINEBACKUP, strusername, "1"));
                }
                // The UI update goes through the public PauseResumeClicked.
                PauseResumeClicked(bPauseBackup);
            }
            catch { }
        }

        public void PauseResumeClicked(bool bpause)
        {
            GlobalOperation GlobalOp = new GlobalOperation();
            Util objUtil = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);

            // The flag is set before the thread check, so it is already updated by the time the
            // call is marshalled.
            bPauseBackup = bpause;

            if (InvokeRequired)
            {
                Invoke(new PauseDelegate(PauseResumeClicked), new object[] { bpause });
                return;
            }
            // Pausing stops both the stopwatch and its display timer, so paused time is not
            // counted. 10 minutes running, 5 paused and 2 more running shows 00:12:00.
            if (bPauseBackup)
            {
                pic_PauseResume.Image = Resources.ide_main_ico_resume;
                timer_BkpElapsed.Enabled = false;
                bkp_elapsed.Stop();
            }
            else
            {
                pic_PauseResume.Image = Resources.ide_main_ico_pause;
                timer_BkpElapsed.Enabled = true;
                bkp_elapsed.Start();
            }
        }
        private delegate void PauseDelegate(bool bpause);

        public void UpdateUserList(string username, bool add)
        {
        }

        private delegate void ShowBackupProgressDelegate(bool bShowProgress);
        private delegate void ShowProgressDelegate();
        private delegate void delegateLoadBkSet();
        private void lbl_WaterMarkLocalBkpset_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (lbl_WaterMarkLocalBkpset.Visible)
                {

                    // Centres the watermark horizontally over the grid, at half the grid's height.
                    // With designer sizes (grid 662 x 31, label width 662), that gives (0, 15).
                    int x = cstmdtgdLclBkpSetContent.Width / 2 - lbl_WaterMarkLocalBkpset.Width / 2;
                    int y = cstmdtgdLclBkpSetContent.Height / 2;
                    lbl_WaterMarkLocalBkpset.Location = new Point(x, y);
                    // Left and Right anchors make it stretch horizontally with its parent.
                    lbl_WaterMarkLocalBkpset.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                }
            }
            catch { }
        }

        private void lbl_WaterMarkLocalBkpset_Click(object sender, EventArgs e)
        {
            try
            {
                // Clicking the watermark opens the same selection dialog as the change button.
                ShowLocalTreeView();
            }
            catch { }
        }

        private void pictVisCue_Click(object sender, EventArgs e)
        {
            try
            {
                // Each dismissal route, here and in the handlers below, calls
                // ShowHideLocalBkpVisCues(false), which also writes the demo profile key.
                ShowHideLocalBkpVisCues(false);
            }
            catch { }
        }

        private void cmbbox_Drives_DropDown(object sender, EventArgs e)
        {           
        }

        private void cmbbox_Drives_DropDownClosed(object sender, EventArgs e)
        {
               
        }

        private void timer_Demo_Tick(object sender, EventArgs e)
        {
            try
            {
                // Fires after the 10-second interval; hiding stops the timer, so it does not fire
                // again until the cues are shown again.
                ShowHideLocalBkpVisCues(false);
            }
            catch { }
        }

        private void Panels_Click(object sender, EventArgs e)
        {
            try
            {  
                ShowHideLocalBkpVisCues(false);
            }
            catch { }
        }

        private void pic_RefreshSpace_Click(object sender, EventArgs e)
        {
            try
            {
                 // Only raises RefreshQuotaClicked; a failure is traced with its message alone.
                 if (RefreshQuotaClicked != null)
                {
                    RefreshQuotaClicked();
                }

            }
            catch(Exception ex)
            { objUtil.Write_Trace("LocalBackup.pic_RefreshSpace_Click: " + ex.Message); }
        }
        #endregion

        private void btnRestore_Click(object sender, EventArgs e)
        {
            // Restore checks the service state first, then asks the host to show the restore tab,
            // passing null event args.
            if (Util.IsServiceStopped())
            {
                #region Check Service Status
                if (HandleServiceStopped != null)
                    HandleServiceStopped(this, new EventArgs());
                
                return;
                #endregion
            }
            if (ShowRestoreTabLocal != null)
                ShowRestoreTabLocal(this, null);
        }


        /// <summary>
        /// Maps a share on the connected Wi-Fi device's gateway to a local drive letter and returns
        /// a Wi-Fi DriveDetails for it. It returns null when no network is connected, when the
        /// login dialog is cancelled, or when no local path results.
        /// </summary>
        private DriveDetails ConnectToWifi(IDComponent.Wifi.WifiDetails wifidevice, DriveDetails drivedetails)
        {
            //Get connected network name. Check is it same as wifi device(user who registered a different network may get the link which he clickd)

            string remotehost = string.Empty;
            var selectedwifidevice = wifidevice;
            // The currently connected network replaces the passed device, so the mapping targets
            // the network this machine is on.
            selectedwifidevice = IDComponent.Wifi.WifiManager.Instance.GetConnectedWifiDetails();
            if (selectedwifidevice == null)
                return null;
            // The host is the gateway IP prefixed with two backslashes, UNC style.
            remotehost = @"\\" + selectedwifidevice.GatewayIP;
            bool bshowlogin_withoutuserhost = false;
            bool bshowlogin_withhost = false;
            List<string> lstsharenames = new List<string>();

            string localpath = string.Empty;

            string remotepath = string.Empty;
            string username = string.Empty;
            string password = string.Empty;

            // Saved Wi-Fi record; its LocalPath holds the SSID, as written at the end of this
            // method.
            var savedwifi = objUtil.GetWifiDetails();

            //Authenicate with host username and password
            var connectionstatus = IDComponent.Wifi.WifiManager.Instance.AuthenicateWifiDevice(remotehost, username, password, out lstsharenames);
            // The first attempt uses empty credentials. On a credential failure it retries with
            // the saved credentials when the saved SSID matches the connected one, ignoring case;
            // otherwise it uses a fixed default user name and an empty password.
            if (connectionstatus == NetworkResourceEnumerator.ConnectionStatus.AuthenticationFailedWithCredentials || connectionstatus == NetworkResourceEnumerator.ConnectionStatus.AuthenticationFailedWithBadCredentials)
            {

                //Have a check whether Saved wifi ssid and  connected wifi ssid is same. Only if they are same then use saved username and password
                if (savedwifi != null && savedwifi.LocalPath.Equals(selectedwifidevice.SSID, StringComparison.InvariantCultureIgnoreCase))
                {
                    username = savedwifi.UserName;
                    password = savedwifi.Password;
                }
                else
                {
                    username = "admin";
                }
                connectionstatus = IDComponent.Wifi.WifiManager.Instance.AuthenicateWifiDevice(remotehost, username, password, out lstsharenames);
            }
            switch (connectionstatus)
            {
                case NetworkResourceEnumerator.ConnectionStatus.AuthenticationPassed:
                    if (lstsharenames.Count > 0)
                    {
                        // With exactly one share, the last letter in the free-letter list is
                        // chosen and that share becomes the remote path. Free letters G, H, Z give
                        // "Z:".
                        if (lstsharenames.Count == 1)
                        {
                            List<char> freedriveletters = Util.GetFreeDriveLetters();

                            var backupdriveletter = freedriveletters[freedriveletters.Count - 1];
                            localpath = string.Format("{0}:", backupdriveletter);

                            remotepath = lstsharenames[0];
                        }

                        // Each share is mounted, with the same one-time credential swap on
                        // failure, until a mount either fails on credentials or succeeds. Success
                        // with several shares still opens the login dialog, which receives the
                        // share list.
                        foreach (string remoteshare in lstsharenames)
                        {
                            bool bstoploop = false;
                            var _connectionstatus = IDComponent.Wifi.WifiManager.Instance.MountWifiDevice(localpath, remoteshare, username, password);
                            if (_connectionstatus == NetworkResourceEnumerator.ConnectionStatus.AuthenticationFailedWithCredentials || _connectionstatus == NetworkResourceEnumerator.ConnectionStatus.AuthenticationFailedWithBadCredentials)
                            {
                                //Have a check whether Saved wifi ssid and  connected wifi ssid is same. Only if they are same then use saved username and password
                                if (savedwifi != null && savedwifi.LocalPath.Equals(selectedwifidevice.SSID, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    username = savedwifi.UserName;
                                    password = savedwifi.Password;
                                }
                                else
                                {
                                    username = "admin";
                                }
                            }
                            _connectionstatus = IDComponent.Wifi.WifiManager.Instance.MountWifiDevice(localpath, remoteshare, username, password);
                            switch (_connectionstatus)
                            {
                                case NetworkResourceEnumerator.ConnectionStatus.AuthenticationFailedWithCredentials:
                                case NetworkResourceEnumerator.ConnectionStatus.AuthenticationFailedWithBadCredentials:
                                    bshowlogin_withoutuserhost = true;
                                    bstoploop = true;
                                    break;
                                case NetworkResourceEnumerator.ConnectionStatus.AuthenticationPassed:
                                case NetworkResourceEnumerator.ConnectionStatus.Connected:
                                    if (lstsharenames.Count > 1)
                                    {
                                        bshowlogin_withhost = true;
                                    }
                                    bstoploop = true;
                                    break;
                            }
                            if (bstoploop)
                                break;
                        }
                    }
                    else
                    {
                        // An empty share list also leads to the login dialog.
                        bshowlogin_withoutuserhost = true;
                    }
                    break;
                case NetworkResourceEnumerator.ConnectionStatus.AuthenticationFailedWithCredentials:
                case NetworkResourceEnumerator.ConnectionStatus.AuthenticationFailedWithBadCredentials:
                    bshowlogin_withoutuserhost = true;
                    break;
                // The remaining statuses only show a message; localpath stays empty, so the method
                // returns null below.
                case NetworkResourceEnumerator.ConnectionStatus.IsStorageDevice:
                    MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_WIFI_NOT_A_STORAGE"));
                    break;
                case NetworkResourceEnumerator.ConnectionStatus.AccessDenied:
                    MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_WIFI_CANNOT_ACCESS"));
                    break;
                case NetworkResourceEnumerator.ConnectionStatus.Unknown:
                    MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_WIFI_CONNECT_ERROR"));
                    break;
            }
            if (bshowlogin_withoutuserhost || bshowlogin_withhost)
            {
                // The dialog is seeded with the last credentials tried. On OK, its mapped drive,
                // remote path and credentials replace the computed ones.
                WifiLogin wifilogin = new WifiLogin(remotehost, bshowlogin_withhost, lstsharenames);
                wifilogin.UserName = username;
                wifilogin.Password = password;

                if (wifilogin.ShowDialog() == DialogResult.OK)
                {
                    localpath = wifilogin.MappedDrive;
                    remotepath = wifilogin.RemotePath;
                    username = wifilogin.UserName;
                    password = wifilogin.Password;
                }
                else
                {
                    return null;
                }
            }

            if (string.IsNullOrEmpty(localpath))
                return null;

            // The mapping is saved under the drive letter plus a colon, e.g. "Z:". The same object
            // is then saved again as the Wi-Fi record with the SSID in LocalPath.
            var objwifi = new MapDetails();
            objwifi.Autenticate = 1;
            objwifi.LocalPath = string.Format("{0}:", localpath[0].ToString());
            objwifi.RemotePath = remotepath;
            objwifi.UserName = username;
            objwifi.Password = password;
            objUtil.SaveMapDriveDetails(objwifi);

            //If we are trying to access for 1st time or accessing new host then save details
            if (selectedwifidevice != null)
            {
                objwifi.LocalPath = selectedwifidevice.SSID;
                objUtil.SaveWifiDetails(objwifi);
            }

            // The display name gets the letter in brackets, e.g. "Device [Z]", and localpath
            // becomes the drive path.
            return new DriveDetails(string.Format("{0} [{1}]", drivedetails.DisplayName, localpath[0].ToString()), localpath, DriveConnectionType.Wifi);
        }

        public void AlignCtrls()
        {
        }

        private void cstbtnDriveBrowse_Click(object sender, EventArgs e)
        {
            // Lets the user choose a destination, connecting first when a Wi-Fi device is chosen.
            // The choice is applied only when the drive is ready and its backup folder is
            // writable.
            DriveBrowse driveBrowse = new DriveBrowse();
            DriveDetails selecteddrive = null;
            if (driveBrowse.ShowDialog() == DialogResult.OK)
            {
                if (driveBrowse.SelectedDrive != null)
                {
                    IDComponent.Wifi.WifiDetails wifidevice = driveBrowse.WifiDevice;
                    if (driveBrowse.SelectedDrive.DriveConnectionType == DriveConnectionType.WifiDevice)
                    {
                        selecteddrive = ConnectToWifi(wifidevice, driveBrowse.SelectedDrive);
                    }
                    else
                    {
                        selecteddrive = driveBrowse.SelectedDrive;
                    }
                }
                if (selecteddrive != null)
                {
                    if (!new DriveInfo(selecteddrive.Path).IsReady)
                    {
                        if (selecteddrive.DriveConnectionType == DriveConnectionType.Wifi)
                        {
                            MessageBoxForm.Show(string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SELECT_WIFI_NOT_CONNECTED"), selecteddrive.DisplayName));
                            return;
                        }
                        MessageBoxForm.Show(string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SELECT_DRIVE_NOT_CONNECTED"), selecteddrive.DisplayName));
                        return;
                    }

                    //Check whether we have write access for selected drive
                    if (!objUtil.ChkforWriteAccess_Folder(selecteddrive.Path + "\\" + UserDetails.strPortablePath + "\\"))
                    {
                        // A failed write check names the drive the same way as elsewhere: the
                        // device name for Wi-Fi, the trimmed letter otherwise.
                        if (selecteddrive.DriveConnectionType == DriveConnectionType.Wifi)
                        {
                            displaydrivename = selecteddrive.DisplayName;
                        }
                        else
                        {
                            displaydrivename = selecteddrive.Path.TrimEnd('\\', ':');
                        }
                        MessageBoxForm.Show(Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), displaydrivename));
                        return;
                    }
                    // Assigning the property stores the drive in the profile before
                    // SelectedDriveChanged listeners are told.
                    SelectedDrive = selecteddrive;
                    if (SelectedDriveChanged != null)
                        SelectedDriveChanged();
                }
            }
        }

        private void LocalBackup_Resize(object sender, EventArgs e)
        {
            // Labels are laid out again on every resize, because their positions depend on one
            // another rather than on anchors.
            AlignLocalBackupControls();
        }

    }


}
