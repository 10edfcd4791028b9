/*
 * Hosts the backup tab: it lets the user choose a backup destination drive, switches between the
 * backup details panel and the progress panel, and handles events raised by the backup set content
 * grid. The constructor first reads INI, section and file names from the resource dictionary, then
 * builds the backup set name and creates objUtil; the drive setter and the grid handlers rely on
 * all of these. Choosing a drive writes that drive's letter, name and connection type to a profile
 * file under the log path. When the grid's items change, the backup set definition and its item
 * list are saved through objUtil, and an event carries the set name to the parent. Other actions,
 * such as opening the scheduler, starting a backup or changing the quota, reach the parent form
 * through public events.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using Backup.Forms;
using System.Drawing;
using System.Threading;
using System.Collections;
using AdvanceBackup;
using Client.Utility;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Drawing.Imaging;
using UserControls;
using Client.Forms;
using UserControls.Utility;
using System.Management;
using Client;

namespace Backup.Controls
{
    public partial class BackupControl : UserControl
    {
        bool IsLocalBackupCompleted = true, IsLocalBackupStopped = false;
        IDComponent.Utility.Util objUtil;
        /// <summary>
        /// Set to true when the grid reports that its item removal has finished.
        /// </summary>
        bool bIsRemoveCompleted = false;
        /// <summary>
        /// The constructor appends the current profile name, so a profile named "Work" gives
        /// "Default BackupSet_Work"; this is the key used when the set's XML and content are saved.
        /// </summary>
        string backupSetName = "Default BackupSet_";
        /// <summary>
        /// Unlike backupSetName, this has no underscore and no profile suffix.
        /// </summary>
        string DEFAULT_BKPSET = "Default BackupSet";
        IDComponent.Utility.BackupSetType backupsetType;
        /// <summary>
        /// The online and local lock flags are checked against the selected radio button before a
        /// grid click may open the tree view.
        /// </summary>
        bool isExcludeLocked = false, isOnlineBkpSetLocked = false, isLocalBkpSetLocked = false;
        public event LaunchScheduleHandler LaunchSchedulerScreen;
        public event EventHandler HandleServiceStopped;
        public event LaunchBackupHandler LaunchBackup;

        public event SelectedIndexChangedHandler SelectedDriveChanged;
        public event RefreshQuotaHandler RefreshQuotaClicked;

        public event EventHandler ShowRestoreTabLocal;
        public event EventHandler ShowBackupSettings;

        public event BackupsetupdateHandler OnBackupsetcontentChanged;
        public event BackupsetupdateHandler OnDeleteBackupSet;
        public event BackupsetupdateHandler OnBackupsetChanged;
        public event BackupsetupdateHandler OnBackupsetAdded;
       
        public event BackupsetrenameeHandler OnBackupSetNameRenamed;

        bool bckupstopped;
        public bool bPauseBackup;
        bool bLoading;

        private System.ComponentModel.IContainer components;
        private UserControls.BufferedFlowLayoutPanel pnl_BackupDetails;
        private UserControls.BufferedPanel pnl_BackupContent;
        private System.Windows.Forms.Label lblBackupLocation_BkpCtrl;
        private System.Windows.Forms.Label lblBkpSetSizeLabel_BkpCtrl;
        private System.Windows.Forms.Label lblBkpSetSize_BkpCtrl;
        private UserControls.CustomDataGrid cstmdtgdBkpSetContent;
        private UserControls.CustomButton cstbtnChangeBkpSet_BkpCtrl;
        private UserControls.BufferedPanel pnl_BkpOperations;
        private System.Windows.Forms.Label lblTimeLeft;
        private System.Windows.Forms.Timer timer_BackupProgress;
        private System.Windows.Forms.Label lbl_WaterMarkBkpset_BkpCtrl;
        private System.Windows.Forms.Timer timer_Demo;
        private UserControls.CustomButton cstbtnDriveBrowse;
        private System.Windows.Forms.TextBox txtBackupLocation;
        private System.Windows.Forms.Label lblTimeLeftVal;
        private System.Windows.Forms.FlowLayoutPanel flowLocalBkpEstimatedTimeLeft;
        private UserControls.CustomButton cstbtnScheduleBackup;
        private UserControls.CustomButton cstbtnBackupNow;
        private System.Windows.Forms.RadioButton rdbLocalBackup;
        private System.Windows.Forms.RadioButton rdbOnlineBackup;
        private System.Windows.Forms.Label lblSpaceUsed_BkpCtrl;
        private UserControls.CustomButton cstbtnSendErrReport;
        private UserControls.CustomButton cstbtnBkpSettings;
        private UserControls.BufferedPanel pnl_BkpProgress_BkpCtrl;
        private System.Windows.Forms.FlowLayoutPanel flowLocalBkpTimeElapsed;
        private System.Windows.Forms.Label lblTimeElapsedVal;
        private System.Windows.Forms.Label lblTimeElapsed;
        private System.Windows.Forms.PictureBox pic_StopBackup;
        private System.Windows.Forms.PictureBox pic_PauseResume;
        private UserControls.ProgressBar prgsbar_LocalBackup;
        private System.Windows.Forms.PictureBox pic_ShowBkPrgs;
        private System.Windows.Forms.Label lblBkpProgressPerc_BkpCtrl;
        private System.Windows.Forms.Label lblFilePathName;
        private System.Windows.Forms.Label lblBkpProgress_BkpCtrl;
        private UserControls.BufferedFlowLayoutPanel bufferedFlowLayoutPanel1;
        private UserControls.BufferedFlowLayoutPanel bufferedFlowLayoutPanel2;
        private UserControls.BufferedFlowLayoutPanel flowLaytButtons;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private UserControls.BufferedFlowLayoutPanel flowLaytSettings;
        private UserControls.CustomButton cstBtnBandwidthThrottle;
        private UserControls.CustomButton cstBtnViewExcludeList;
        private System.Windows.Forms.Panel pnlSeperator;
        private UserControls.BufferedFlowLayoutPanel bufferedFlowLayoutPanel3;
        private System.Windows.Forms.PictureBox pict_VisualBkp1;
        private System.Windows.Forms.PictureBox pict_VisualBkp2;
        private UserControls.BufferedPanel pnl_MultelmeRaset;
        private System.Windows.Forms.ComboBox cmbbox_BackupsetName;
        private System.Windows.Forms.PictureBox pic_BkpsetRemove;
        private System.Windows.Forms.PictureBox pic_BkpsetAdd;
        private System.Windows.Forms.PictureBox pic_MultipleBkpset;
        private UserControls.CustomButton cstbtnMultiBkpset;
        private System.Windows.Forms.Panel pnl_BkpsetCtrlContainer;
        private System.Windows.Forms.ToolTip toolTip1;

        public string strFileName
        {
            get;
            set;
        }

        public string strPregressText
        {
            get;
            set;
        }
        string strResourceValue = "";
        string strOutofResourceValue = String.Empty;
        string IBWINIDRIVEINI = string.Empty;
        string ELMERAIDRIVE = string.Empty;
        string IBCOMMON = string.Empty;
        string SCH_TERM_FILE = string.Empty;
        string SCH_TERM_FILE_DISKIMG = string.Empty;
        string APP_ID = string.Empty;
        string IBWINSERVERINI = string.Empty;
        string IBID_DISKIMAGEBACKUPEXE = string.Empty;
        string userName = String.Empty;
        /// <summary>
        /// Shows "0 KB" until a value is assigned through TotalSpaceUsed.
        /// </summary>
        string _sTotalSpaceUsed = "0 KB";
        public string TotalSpaceUsed
        {
            get { return _sTotalSpaceUsed; }
            set { _sTotalSpaceUsed = value; }
        }

        /// <summary>
        /// Filled by the SelectedDrive setter: the display name for network drives, or the trimmed
        /// path for other drives.
        /// </summary>
        private string displaydrivename = "";
        string prevbkpset = string.Empty;

        IDComponent.Utility.DriveDetails _selectedDrive;
        public IDComponent.Utility.DriveDetails SelectedDrive
        {
            get { return _selectedDrive; }
            // The setter does nothing when the new value equals the current one, so assigning the
            // same drive again neither rewrites the text box nor writes to the profile.
            set
            {
                if (value != _selectedDrive)
                {
                    _selectedDrive = value;
                    if (_selectedDrive.DriveConnectionType == IDComponent.Utility.DriveConnectionType.Network)
                    {
                        displaydrivename = _selectedDrive.DisplayName;
                    }
                    else
                    {
                        // TrimEnd strips every trailing backslash and colon, so a path "E:\" is
                        // shown as "E".
                        displaydrivename = _selectedDrive.Path.TrimEnd(new char[] { '\\', ':' });
                    }
                    txtBackupLocation.Text = displaydrivename;
                    // A new GlobalOperation supplies sLogPath, and the profile file is placed in
                    // sLogPath + IBCOMMON + "\"; IBWINIDRIVEINI and ELMERAIDRIVE come from the
                    // constructor, so the constructor must run before any drive is assigned.
                    GlobalOperation objGlobal = new GlobalOperation();
                    // Path[0] is the first character of the path, so for "E:\" the stored value is
                    // "E".
                    objUtil.WriteUserProfile(objGlobal.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", SelectedDrive.Path[0].ToString());
                    // Character code 8 separates the display name from the connection type in one
                    // stored value, for example "Backup Disk", then char 8, then "Network".
                    objUtil.WriteUserProfile(objGlobal.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableNameAndType", String.Format("{0}{1}{2}", SelectedDrive.DisplayName, (char)8, SelectedDrive.DriveConnectionType));
                    objUtil.WriteUserProfile(objGlobal.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableType", SelectedDrive.DriveConnectionType.ToString());
                }
            }
        }

        bool bPrgsExpanded;
        bool _localschbkprunning = false;
        public bool ScheduleBkpRunning
        {
            get { return _localschbkprunning; }
            set { _localschbkprunning = value; }
        }

        DiskImageOpType bdiskimagerunning;

        public DiskImageOpType bDiskImageRunning
        {
            set { bdiskimagerunning = value; }
            get { return bdiskimagerunning; }
        }

        Client.Forms.SyncDeleteForm frmSyncDelete;
        frm_PortableSyncDelete frmSyncPortableDelete;
        int nPrgCnt;

        /// <summary>
        /// Reads the trimmed text box that the SelectedDrive setter fills; setting this property
        /// changes only the text and leaves the selected drive and the profile file as they are.
        /// </summary>
        public string MPCName
        {
            get
            {
                return txtBackupLocation.Text.Trim();
            }
            set
            {
                txtBackupLocation.Text = value;
            }
        }

        public bool ShowProgress
        {
            // The chosen state is stored in pic_ShowBkPrgs.Tag. One of the two panels is then
            // shown and the other hidden; the progress panel is brought to the front and
            // invalidated so that it repaints at once.
            set
            {
                pic_ShowBkPrgs.Tag = value;
                if (value)
                {
                    pnl_BackupDetails.Visible = false;
                    pnl_BkpProgress_BkpCtrl.Visible = true;
                    pnl_BkpProgress_BkpCtrl.BringToFront();
                    pnl_BkpProgress_BkpCtrl.Invalidate();
                }
                else
                {
                    pnl_BkpProgress_BkpCtrl.Visible = false;
                    pnl_BackupDetails.Visible = true;
                    pnl_BackupDetails.BringToFront();
                }
            }
        }

        /// <summary>
        /// A timer for elapsed time whose state is kept across calls because it is a field.
        /// </summary>
        Stopwatch bkp_elapsed = new Stopwatch();

        public delegate void LaunchSchedulerHandler(object sender, EventArgs e);
        public delegate void LaunchScheduleHandler(object sender, EventArgs e);
        public delegate void LaunchBackupHandler(object sender, EventArgs e);
        public delegate void GetNtfsQuotaCompletedHandler(object sender, GetQuotaCompletedEventArgs e);
        public delegate void SelectedIndexChangedHandler(object sender, EventArgs e);
        public delegate void RefreshQuotaHandler(object sender);

        string onlineMsg = string.Empty;
        string localMsg = string.Empty;

        /// <summary>
        /// The resource lookups come first because the SelectedDrive setter and the profile writes
        /// use the names they return.
        /// </summary>
        public BackupControl()
        {
            InitializeComponent();
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            APP_ID = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Id");
            SCH_TERM_FILE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("scheduletermfile");
            // Unlike the other file names, this one is a literal and is not read from the
            // resources.
            SCH_TERM_FILE_DISKIMG = "sch_term_diskimg.txt";
            IBID_DISKIMAGEBACKUPEXE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBID_DISKIMAGEEXE");
            
            // Append CurrentProfileName
            backupSetName = backupSetName + IDComponent.Utility.Util.GetCurrentProfilename();

            // Wires the grid's events: the adding and remove-complete events and the
            // change-permission event handle the wait state; ItemsChanged saves the set; a click
            // opens the tree view unless the set is locked.
            cstmdtgdBkpSetContent.BackupSetSizeChanged += new EventHandler<UserControls.BackupSetSizeChangedEventArgs>(cstmdtgdLclBkpSetContent_BackupSetSizeChanged);
            cstmdtgdBkpSetContent.ItemsChanged += new EventHandler(cstmdtgdLclBkpSetContent_ItemsChanged);
            cstmdtgdBkpSetContent.ArchiveCleanupClicked += new EventHandler<UserControls.ArchiveCleanupEventArgs>(cstmdtgdBkpSetContent_ArchiveCleanupClicked);
            cstmdtgdBkpSetContent.ItemsChanging += new EventHandler(cstmdtgdBkpSetContent_ItemsAdding);
            cstmdtgdBkpSetContent.ItemsRemoveComplete += new EventHandler(cstmdtgdLclBkpSetContent_ItemsRemoveComplete);
            cstmdtgdBkpSetContent.AllowChangeBackupSet += new EventHandler<UserControls.CompletedEventArgs>(cstmdtgdLclBkpSetContent_AllowChangeBackupSet);
            cstmdtgdBkpSetContent.DataGridMouseDown += new EventHandler<MouseEventArgs>(cstmdtgdLclBkpSetContent_DataGridMouseDown);
            cstmdtgdBkpSetContent.DataGridClicked += new EventHandler(cstmdtgdBkpSetContent_DataGridClicked);
            cstmdtgdBkpSetContent.ShowGridHeaders = true;
            GlobalOperation objGlobal = new GlobalOperation();
            // This assigns the objUtil field used by the drive and backup set writers.
            objUtil = new IDComponent.Utility.Util(objGlobal.sLogPath, objGlobal.sEXEPath);
            // IBWINSERVERINI stays string.Empty unless the resource returns a non-empty value; the
            // resource is read twice, once for the test and once for the value.
            if (IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI").Length > 0)
            {
                IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            }
            // Starts true, which matches the progress view that ShowProgress(true) would record.
            pic_ShowBkPrgs.Tag = true;

            onlineMsg = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_ONLINE_BKP_PROGRESS");
            localMsg = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOCAL_BKP_PROGRESS");

            pict_VisualBkp1.Image = Backup.Properties.Resources.ide_visualbackup01;
            pict_VisualBkp2.Image = Backup.Properties.Resources.ide_visualbackup03;

            // The container is made 20 pixels wider than the multi-backup-set button.
            pnl_BkpsetCtrlContainer.Width = cstbtnMultiBkpset.Width + 20;

            // The localized text is a format string whose {0} is replaced by the product name.
            rdbOnlineBackup.Text = string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("RDBONLINEBACKUP"), IDComponent.Utility.Util.ProductName);
        }

        /// <summary>
        /// Places two visual cue images and gives each a Region built from a GraphicsPath returned
        /// by Main_UI.Transparent, so only the area of that path is drawn and takes clicks. The
        /// main form is found by the name "Main_UI" among open forms. Any exception, including a
        /// missing form, is swallowed, and the images keep whatever visibility they had.
        /// </summary>
        public void ShowHideVisualImg(bool bShow)
        {
            try
            {
                if (bShow)
                {
                    // The first image sits 30 px to the right of the change button's width,
                    // measured from flowLayoutPanel2's left edge, and is centred vertically on
                    // that panel: with a panel top of 10, a panel height of 60 and an image height
                    // of 40, y = 10 + 30 - 20 = 20.
                    pict_VisualBkp1.Location = new System.Drawing.Point(flowLayoutPanel2.Left + cstbtnChangeBkpSet_BkpCtrl.Width + 30, flowLayoutPanel2.Top + (flowLayoutPanel2.Height / 2) - (pict_VisualBkp1.Height / 2));
                    // The second image is 10 px in from the content panel's right edge, and its
                    // bottom reaches 20 px below the panel's bottom edge.
                    pict_VisualBkp2.Location = new System.Drawing.Point((pnl_BackupContent.Right - (pict_VisualBkp2.Width) - 10), pnl_BackupContent.Bottom - pict_VisualBkp2.Height + 20);

                    Client.Forms.Main_UI mn = (Client.Forms.Main_UI)Application.OpenForms["Main_UI"];
                    System.Drawing.Drawing2D.GraphicsPath gp = null;

                    gp = mn.Transparent(pict_VisualBkp1.Image);
                    this.pict_VisualBkp1.Region = new System.Drawing.Region(gp);

                    gp = mn.Transparent(pict_VisualBkp2.Image);
                    this.pict_VisualBkp2.Region = new System.Drawing.Region(gp);
                    pict_VisualBkp1.Show();
                    pict_VisualBkp2.Show();
                }
                else
                {
                    pict_VisualBkp1.Hide();
                    pict_VisualBkp2.Hide();
                }
            }
            catch
            { }
        }

        private void pict_VisualCues_Clic(object sender, EventArgs e)
        {
            // Clicking a cue hides both images at once.
            ShowHideVisualImg(false);
        }

        private void cstmdtgdBkpSetContent_DataGridClicked(object sender, EventArgs e)
        {
            try
            {
                // The tree view opens unless the set for the selected mode is locked: with Online
                // checked and isOnlineBkpSetLocked true nothing happens, while with Local checked
                // and only the online set locked it still opens.
                if (!(rdbOnlineBackup.Checked && isOnlineBkpSetLocked) && !(rdbLocalBackup.Checked && isLocalBkpSetLocked))
                    ShowLocalTreeView();
            }
            catch
            { }
        }


        void cstmdtgdBkpSetContent_ArchiveCleanupClicked(object sender, UserControls.ArchiveCleanupEventArgs e)
        {
            // The grid's selected items are passed straight on to the archive cleanup.
            PerformSelectiveArchiveCleanup(e.SelectedItems);
        }

        void cstmdtgdLclBkpSetContent_DataGridMouseDown(object sender, MouseEventArgs e)
        {
        }


        /// <summary>
        /// Undoes the wait state set by ItemsAdding, but only when Status is false; when Status is
        /// true, the cursor stays a wait cursor and the change button stays disabled.
        /// </summary>
        void cstmdtgdLclBkpSetContent_AllowChangeBackupSet(object sender, UserControls.CompletedEventArgs e)
        {
            // Enable Change Button
            try
            {
                if (!e.Status)
                {
                    cstmdtgdBkpSetContent.Cursor = Cursors.Default;
                    cstbtnChangeBkpSet_BkpCtrl.Enabled = true;
                }
            }
            catch
            { }
        }

        void cstmdtgdLclBkpSetContent_ItemsRemoveComplete(object sender, EventArgs e)
        {
            try
            {
                // Notify that the items remove process is complete
                bIsRemoveCompleted = true;
            }
            catch
            { }
        }

        /// <summary>
        /// Runs before the grid changes. It shows a wait cursor and disables the change button
        /// until AllowChangeBackupSet reports a false status.
        /// </summary>
        void cstmdtgdBkpSetContent_ItemsAdding(object sender, EventArgs e)
        {
            try
            {
                cstmdtgdBkpSetContent.Cursor = Cursors.WaitCursor;
                cstbtnChangeBkpSet_BkpCtrl.Enabled = false;
                // The "calculating" text replaces the size only when the grid already holds items.
                if (cstmdtgdBkpSetContent.Items.Count > 0)
                    lblBkpSetSize_BkpCtrl.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_CALCULATING");
            }
            catch
            { }
        }

        /// <summary>
        /// Runs after each change to the grid's items. The watermark is shown only when the grid is
        /// empty, and strResourceValue holds add or change wording, falling back to a second key
        /// when the first returns an empty string. The set's XML and its items are then saved under
        /// backupSetName, and subscribers are told the name.
        /// </summary>
        void cstmdtgdLclBkpSetContent_ItemsChanged(object sender, EventArgs e)
        {
            try
            {
                GlobalOperation objGlobal = new GlobalOperation();
                // An empty grid selects the "add" wording and shows the watermark; any other count
                // selects the "change" wording and hides it.
                if (cstmdtgdBkpSetContent.Items.Count == 0)
                {
                    strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_MAINUI_LOCAL_BKP_ADD_BKSET");
                    strResourceValue = string.IsNullOrEmpty(strResourceValue) ? UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_ADD_BKSET") : strResourceValue;
                    lbl_WaterMarkBkpset_BkpCtrl.Visible = true;
                }
                else
                {
                    strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_MAINUI_LOCAL_BKP_CHANGE_BKSET");
                    strResourceValue = string.IsNullOrEmpty(strResourceValue) ? UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_CHANGE_BKSET") : strResourceValue;
                    lbl_WaterMarkBkpset_BkpCtrl.Visible = false;
                }
                // The backup set type saved here is whatever backupsetType holds at the time of
                // the change.
                objUtil.WriteBackupSetXML(backupSetName, objGlobal.sUsername, backupsetType);
                // Items are joined with CRLF, so the two items "C:\Docs" and "D:\Pics" are saved
                // as "C:\Docs\r\nD:\Pics", and an empty grid saves an empty string.
                objUtil.WriteBackupSetContent(backupSetName, objGlobal.sUsername, String.Join("\r\n", ((IEnumerable<string>)cstmdtgdBkpSetContent.Items).ToArray()));
                // The event is raised only when it has subscribers, and it carries the set name,
                // not the item list.
                if (OnBackupsetcontentChanged != null)
                    this.OnBackupsetcontentChanged(backupSetName);
            }
            catch (Exception ex)
            {
                // This uses the objUtil field, which the constructor assigns.
                objUtil.Write_Trace("cstmdtgdLclBkpSetContent_ItemsChanged: " + ex.ToString());
            }
        }
    }
}
