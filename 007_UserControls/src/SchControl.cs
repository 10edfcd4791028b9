/*
 * A WinForms user control for editing a backup or restore schedule. It offers a start time,
 * frequency options (daily with single weekdays, immediate, hourly, monthly), a cutoff time, email
 * and desktop notification, a missed-job option and a list view of schedules. The constructor
 * reads resource names into fields, sets up the list view and hooks EnabledChanged handlers so
 * locked settings cannot be re-enabled. SetUserDetails must be called before preferences exist,
 * since it creates the SchGlobalOperation and SchUtil objects. Change detection compares current
 * control values with string snapshots kept in BriveDorInitSchData, and the click handlers keep
 * the frequency checkboxes mutually exclusive before refreshing the list view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TreeViewControl;
using IDComponent.Scheduler;
using IDComponent.Utility;
using IDComponent;
using static IDComponent.Utility.GlobalType;
namespace UserControls
{
    public partial class SchControl : UserControl
    {
        /// <summary>
        /// Scratch buffer shared by every localized-text lookup in this class; each use overwrites
        /// it before reading, so it never carries meaning between methods.
        /// </summary>
        string strResourceValue = "";
        /// <summary>
        /// These resource-derived names start empty and are filled only by the constructor from the
        /// application's resource dictionary.
        /// </summary>
        string IBWINSERVERINI = "";
        string IBWINIDRIVEINI = "";
        string ELMERAIDRIVE = "";
        string IBCOMMON = "";
        string SCHDATAFILE = "";
        string BACKUP_LOCATION = "";
        string PRV_SCH_DATA_FILE = string.Empty;
        string SCH_TERM_FILE = "";
        string SCH_RESTORE_TERM_FILE = string.Empty;
        string RESTORE_SET = "Restore ItemSet";
        string CurRestoreLocation = string.Empty;
        /// <summary>
        /// The constructor appends "_" plus the stripped current profile name, so later comparisons
        /// against combo box entries use that suffixed form.
        /// </summary>
        string DEFAULT_BKPSET = "Default BackupSet";
        string LOCAL_BKPSET = "LocalBackupSet";
        string MAPPED_BKPSET = "MappedDriveBackupSet_Online_";
        /// <summary>
        /// Snapshot of the schedule settings as strings, keyed by names such as "SCHDATE" or
        /// "EMAIL"; checkboxes are stored as "1"/"0" and pickers as DateTime.ToString(). A key that
        /// is absent never counts as changed.
        /// </summary>
        Dictionary<string, string> BriveDorInitSchData = new Dictionary<string, string>();

        string sBackupnowsetName = string.Empty;

        private int m_SelectedIndex;
        private string m_NextSch = "";
        private string m_NxtSchTime = "";

        /// <summary>
        /// Set to true when the immediate option is clicked.
        /// </summary>
        bool bNeedUpdate = true;

        string sPrvDtpicVal = "";
        private string OperationName;
        /// <summary>
        /// Static, so every instance of this control shares one Scheduler and each new instance's
        /// constructor replaces it.
        /// </summary>
        private static Scheduler m_objSch;
        private bool m_bIsShowMode = false;

        private Dictionary<String, String> ControlIDMap;
        private SchUtil m_SchPresenter;

        private int SelListIndex;
        private Scheduledval m_schstruct;
        private List<Scheduledval> m_schlist;
        private bool m_NoUserNameFlag;
        private bool m_NoSchFlag;
        private bool m_LoadFlag;
        private SchGlobalOperation m_GlobalOp = null;
        /// <summary>
        /// Built once at field initialization from the current profile name; the
        /// CurrentBackupsetName setter replaces it.
        /// </summary>
        private string _currentBkpSet = "Default Backupset_"+IDComponent.Utility.Util.StripSpecialChars(IDComponent.Utility.Util.GetCurrentProfilename());
        private string AppID = string.Empty;
        SchBackup objWriteSch;
        private const int schHeight = 264;
        private bool IsDropDown;
        private bool isEmailValid = true;

        private IContainer components;
        private CheckBox optHourly_schctrl;
        private CheckBox chkMissedBackup_schctrl;
        private CheckBox chkdesktop_schctrl;
        private TextBox txtEmailNotification;
        private CheckBox ChkEmailNotification_schctrl;
        private DateTimePicker DTPCutoffTime;
        private CheckBox chkCutoffTime_schctrl;
        private CheckBox chkImmediate_schctrl;
        private CheckBox ChkBox_Sunday_schctrl;
        private CheckBox ChkBox_Saturday_schctrl;
        private CheckBox ChkBox_Friday_schctrl;
        private CheckBox ChkBox_Thursday_schctrl;
        private CheckBox ChkBox_Wednesday_schctrl;
        private CheckBox ChkBox_Tuesday_schctrl;
        private CheckBox ChkBox_Monday_schctrl;
        private CheckBox chkDaily_schctrl;
        private DateTimePicker DTPicker;
        private Label label11_schctrl;
        public ListView Sch_list_lv;
        private ContextMenuStrip Menu_ManageSchList;
        private ToolStripMenuItem mnu_Stop;
        private ToolStripMenuItem mnu_Delete;
        private PictureBox pictureBox1_ToHide;
        private PictureBox pictureBox2_ToHide;
        private ComboBox cmbbox_Backupsetname;
        private Label lbl_Backupsetname_schctrl;
        private Label lbl_ManageAllSch_schctrl;
        private ToolStripMenuItem mnu_Refresh;
        private BufferedFlowLayoutPanel pnl_SchOperations_schctrl;
        private Label lbl_SchRefresh_schctrl;
        private Label lbl_SchDelete_schctrl;
        private Label lbl_SchStop_schctrl;
        private RadioButton rbnNotifyFailure_schctrl;
        private RadioButton rbnNotifyAlways_schctrl;
        private PictureBox pictBkpStartTimeHelp;
        private PictureBox pictNotifyOnDeskHelp_schctrl;
        private PictureBox pictCutOffTimeHelp;
        private PictureBox pictSelDayHelp;
        private PictureBox pictDailySchHelp;
        private ToolTip schToolTip;
        private BufferedFlowLayoutPanel panelSch1;
        private BufferedFlowLayoutPanel pnl_BackupsetName;
        private Panel panel1;
        private BufferedFlowLayoutPanel flowLayoutPanel1;
        public ListViewControl listview_SchControl;
        private CheckBox optMonthly;
        private DateTimePicker DTPMonthly;
        private Label lbl_BkpsetType_schctrl;
        private Panel panel2;
        private BufferedFlowLayoutPanel flowPnlDays;
        private BufferedFlowLayoutPanel panelSch3_schctrl;
        private BufferedFlowLayoutPanel Panel_DaysCheckBox;
        private BufferedFlowLayoutPanel flowPanelDailySchedule;
        private BufferedFlowLayoutPanel pnlEmailNotification;
        private BufferedFlowLayoutPanel panelSch5_schctrl;
        private BufferedFlowLayoutPanel flowPnlEmailNotification;
        private BufferedFlowLayoutPanel flowLayoutPanel3;
        private BufferedFlowLayoutPanel panelSch6;
        private BufferedFlowLayoutPanel flowLayoutPanel4;
        private BufferedFlowLayoutPanel flowPnlStartMissedBkp;
        private BufferedFlowLayoutPanel flowPnlNotifyMeOnDesktop;
        private BufferedFlowLayoutPanel bufferedFlowLayoutPanel1;
        private CustomButton cstbtnSaveChanges;
        private PictureBox pictJobTimeDis;
        private PictureBox pictSchFreqDis;
        private PictureBox pictCutOffDis;
        private PictureBox pictEmailDis;
        private PictureBox pictDeskNotiDis;
        private PictureBox pictMissedSchDis;
        private PictureBox pictEmailNotifyHelp;

        public event SchUpgradeAcc SchUpgradeClick;
        public event EventHandler HandleServiceStopped;
        public event SchDataChanged ScheduleDataChanged;
        public event EventHandler<IDComponent.Utility.Util.UpdateStatusEventArgs> UpdateSaveStatus;
       
        /// <summary>
        /// Construction order matters: the designer controls are created first, then the list view
        /// is wired, then resource strings are read.
        /// </summary>
        public SchControl()
        {
            strFontName = IDComponent.Utility.Util.GetSysFont();
            InitializeComponent();
            // Runs after InitializeComponent so the wrapped list view inside listview_SchControl
            // exists; it also runs before AppID is read, so column headers get the non-"4" text
            // here.
            IntializeListview();
            IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            SCHDATAFILE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("schDataFile");
            AppID = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Id");
            SCH_TERM_FILE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("scheduletermfile");
            SCH_RESTORE_TERM_FILE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("schedulerestoretermfile");
            BACKUP_LOCATION = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("BackupLocation");
            PRV_SCH_DATA_FILE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("PrvSchData");
            m_objSch = new Scheduler("");
            m_schstruct = new Scheduledval();
            m_schlist = new List<Scheduledval>();
            m_LoadFlag = true;
            
                m_LoadFlag = false;
            // Turns the default set name into its profile-specific form, e.g. "Default BackupSet"
            // becomes "Default BackupSet_" followed by the stripped profile name.
            DEFAULT_BKPSET = DEFAULT_BKPSET + "_" + IDComponent.Utility.Util.StripSpecialChars(IDComponent.Utility.Util.GetCurrentProfilename());
            sBackupnowsetName = "BackupNowSet_";
            Sch_list_lv.HideSelection = false;
            if (_showlistview)
            {
                flowLayoutPanel1.Controls.Remove(panelSch5_schctrl);
                flowLayoutPanel1.Controls.Remove(flowLayoutPanel4);
            }

            // The four email controls share one EnabledChanged handler, so any attempt to enable
            // them is reverted while email notification is locked.
            ControlIDMap = new Dictionary<string, string>();
            ChkEmailNotification_schctrl.EnabledChanged += new EventHandler(SchedulerEmailNotificationEnabledChanged);
            rbnNotifyAlways_schctrl.EnabledChanged += new EventHandler(SchedulerEmailNotificationEnabledChanged);
            rbnNotifyFailure_schctrl.EnabledChanged += new EventHandler(SchedulerEmailNotificationEnabledChanged);
            txtEmailNotification.EnabledChanged += new EventHandler(SchedulerEmailNotificationEnabledChanged);            
        }


        /// <summary>
        /// Keeps weekday checkboxes disabled while days are locked. It ignores senders that are not
        /// CheckBox, and forces Enabled back to false whenever anything enables them.
        /// </summary>
        private void SchedulerDaysEnabledChanged(object sender, EventArgs args)
        {
            if (!(sender is CheckBox))
            {
                return;
            }
            CheckBox chkCtrl = sender as CheckBox;
            // The handler unhooks itself before setting Enabled, because that assignment raises
            // EnabledChanged again and would re-enter this method; it is rehooked afterwards.
            chkCtrl.EnabledChanged -= new EventHandler(SchedulerDaysEnabledChanged);
            if (schLockSettings_Instance.IsDaysLocked)
            {
                chkCtrl.Enabled = false;
            }
            chkCtrl.EnabledChanged += new EventHandler(SchedulerDaysEnabledChanged);
        }

        /// <summary>
        /// Same re-entry-guarded pattern as the days handler, applied to any email notification
        /// control while IsEMailNotificationLocked is set.
        /// </summary>
        private void SchedulerEmailNotificationEnabledChanged(object sender, EventArgs args)
        {
            Control ctrCtrl = sender as Control;
            ctrCtrl.EnabledChanged -= new EventHandler(SchedulerEmailNotificationEnabledChanged);
            if (schLockSettings_Instance.IsEMailNotificationLocked)
            {
                ctrCtrl.Enabled = false;
            }
            ctrCtrl.EnabledChanged += new EventHandler(SchedulerEmailNotificationEnabledChanged);
        }

        /// <summary>
        /// Lock flags read by both EnabledChanged handlers; a freshly constructed instance is used
        /// here.
        /// </summary>
        private SchLockSettings schLockSettings_Instance = new SchLockSettings();

        /// <summary>
        /// Exposes the inner ListView of the ListViewControl wrapper as Sch_list_lv and wires its
        /// click and selection events. Multiselect is off, so at most one schedule row is selected.
        /// </summary>
        private void IntializeListview()
        {
            Sch_list_lv = listview_SchControl.m_ListViewControl;
            Sch_list_lv.Click += new EventHandler(Sch_list_lv_Click);
            Sch_list_lv.SelectedIndexChanged += new EventHandler(Sch_list_lv_SelectedIndexChanged);
            Sch_list_lv.CheckBoxes = false;
            Sch_list_lv.GridLines = true;
            Sch_list_lv.FullRowSelect = true;
            Sch_list_lv.MultiSelect = false;
            listview_SchControl.VersionColumn = true;
            RerenderControl();

            // Fixed pixel widths for the first three columns; the fourth column, relabelled in
            // RerenderControl, keeps its existing width.
            Sch_list_lv.Columns[0].Width = 60;
            Sch_list_lv.Columns[1].Width = 60;
            Sch_list_lv.Columns[2].Width = 100;

        }

        /// <summary>
        /// Relabels the four column headers from localization and can be called again to refresh
        /// them. AppID "4" gets the backup/restore set header, and every other value gets the
        /// backup set header.
        /// </summary>
        public void RerenderControl()
        {
            Sch_list_lv.Columns[0].Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("SCH_COLUMN_HEADER_NEXTTRANSFER");
            Sch_list_lv.Columns[1].Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("SCH_COLUMN_HEADER_STATUS");
            Sch_list_lv.Columns[2].Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("SCH_COLUMN_HEADER_USRNAME");
            String bkpSet = UserControls.Utility.LocalizationUtility.GetLocalizationString("SCH_COLUMN_HEADER_BKPRESTORESET");
            if (AppID == "4")
            {
                Sch_list_lv.Columns[3].Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("SCH_COLUMN_HEADER_BKPRESTORESET");
            }
            else
                Sch_list_lv.Columns[3].Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("SCH_COLUMN_HEADER_BKPSET");

        }
        /// <summary>
        /// The Delete label is shown only while a row is selected; any exception here is swallowed.
        /// </summary>
        private void Sch_list_lv_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (Sch_list_lv.SelectedItems.Count == 0)
                {
                    lbl_SchDelete_schctrl.Visible = false;                    
                }
                else
                {
                    lbl_SchDelete_schctrl.Visible = true;                    
                }

            }
            catch
            {
            }

        }


        public bool ShowMultiBkpset { get; set; }


        /// <summary>
        /// Setting true hides the backup set name panel; setting false stores the flag but leaves
        /// the panel's visibility unchanged.
        /// </summary>
        public bool ShowSchListview
        {
            get
            {
                return _showlistview;
            }
            set
            {
                _showlistview = value;
                if (value)
                {
                    this.pnl_BackupsetName.Visible = false;
                }
            }
        }

        bool _showlistview = false;
        /// <summary>
        /// Plain flag with no side effects in this control's shown members.
        /// </summary>
        public bool BlockUpdateSch
        {
            get
            {
                return _blockkupdate;
            }
            set
            {
                _blockkupdate = value;
            }
        }

        bool _blockkupdate = false;

        /// <summary>
        /// Reads and writes the start-time picker directly, so the value is whatever the picker
        /// currently holds.
        /// </summary>
        public DateTime SchDateTime
        {
            get
            {
                return DTPicker.Value;
            }
            set
            {
                DTPicker.Value = value;
            }
        }
        public DateTime CutoffTime
        {
            get
            {
                return DTPCutoffTime.Value;
            }
            set
            {
                DTPCutoffTime.Value = value;
            }
        }
        /// <summary>
        /// A true value maps to CheckState.Checked and false to Unchecked; reading returns the
        /// Checked state.
        /// </summary>
        public bool DesktopNotify
        {
            get
            {
                return chkdesktop_schctrl.Checked;

            }
            set
            {
                chkdesktop_schctrl.CheckState = value ? CheckState.Checked : CheckState.Unchecked;
            }
        }
        public bool MissedBackup
        {
            get
            {
                return chkMissedBackup_schctrl.Checked;
            }
            set
            {
                chkMissedBackup_schctrl.CheckState = value ? CheckState.Checked : CheckState.Unchecked;
            }
        }
        public string EmailNotification
        {
            get
            {
                return txtEmailNotification.Text;
            }
            set
            {
                txtEmailNotification.Text = value;
            }
        }
        /// <summary>
        /// The setter stores the name first, then calls SetCurrentBkpsetinCmbBox, so the new value
        /// is in place when that call runs.
        /// </summary>
        public string CurrentBackupsetName
        {
            get
            {
                return _currentBkpSet;
            }
            set
            {
                _currentBkpSet = value;
                SetCurrentBkpsetinCmbBox();
            }
        }
        bool _restoremode = false;
        /// <summary>
        /// The getter returns _restoremode, which only the AppID "4" branch updates; for other apps
        /// the setter changes visibility and text but the getter keeps its previous value.
        /// </summary>
        public bool ShowBackupsetCmbBox
        {
            get
            {
                return _restoremode;
            }
            set
            {
                if (AppID == "4")
                {
                    _restoremode = value;
                    pnl_BackupsetName.Visible = value;

                    strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_SCH_MISSED_JOB_CAPTION");
                    if (!string.IsNullOrEmpty(strResourceValue))
                    {
                        // The localized caption is passed to GetMsg with "backup / restore",
                        // matching the {0} placeholder used in the English fallback template.
                        chkMissedBackup_schctrl.Text = IDComponent.Utility.Util.GetMsg(strResourceValue, "backup / restore");
                    }
                    else
                    {
                        chkMissedBackup_schctrl.Text = IDComponent.Utility.Util.GetMsg("Start the missed scheduled {0} when the computer is turned on", "backup / restore");
                    }

                    // AppID is already "4" here, so this reduces to value == false. Hiding the
                    // combo box switches the layout to restore mode; showing it keeps backup mode
                    // and calls WriteMultipleBkpSet(true).
                    if (AppID == "4" && value == false)
                    {
                        ChangeScheduleType(true);
                        // Overrides the immediate-option text that ChangeScheduleType just set,
                        // using GetLocalizedMessage without an English fallback.
                        chkImmediate_schctrl.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_START_REST_IMDLY");
                    }
                    else
                    {
                        strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_START_BKP_IMDLY");
                        ChangeScheduleType(false);

                        WriteMultipleBkpSet(true);
                    }
                }
                else
                {
                    pnl_BackupsetName.Visible = value;
                    strResourceValue = string.Empty;
                    strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_SCH_MISSED_JOB_CAPTION");
                    if (!string.IsNullOrEmpty(strResourceValue))
                    {
                        chkMissedBackup_schctrl.Text = IDComponent.Utility.Util.GetMsg(strResourceValue, "backup");
                    }
                    else
                    {
                        chkMissedBackup_schctrl.Text = IDComponent.Utility.Util.GetMsg("Start the missed scheduled {0} when the computer is turned on", "backup");
                    }
                    
                    //Start Backup Immediately
                    strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_START_BKP_IMDLY");
                    ChangeScheduleType(false);

                    // Seeds the combo box with the profile-specific default set so that it is
                    // never empty.
                    if (cmbbox_Backupsetname.Items.Count == 0)
                    {
                        cmbbox_Backupsetname.Items.Add(DEFAULT_BKPSET);
                    }


                    // When the panel is shown, it stays hidden if the default set is the only
                    // entry. For example, a single "Default BackupSet_X" entry hides it, and
                    // adding any second set makes it visible.
                    if (value)
                    {
                        if (cmbbox_Backupsetname.Items.Count == 1 && cmbbox_Backupsetname.Items[0].ToString() == DEFAULT_BKPSET)
                        {
                            pnl_BackupsetName.Visible = false;
                        }
                        else
                        {
                            pnl_BackupsetName.Visible = true;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Cache for bSettingsChanged; every read of the property recomputes and overwrites it.
        /// </summary>
        private bool bsettingschanged = false;
        public bool bSettingsChanged
        {
            get
            {
                // Every read re-runs the full comparison against the snapshot, so the result
                // always reflects the controls' current state.
                return bsettingschanged = IsSettingsChanged();
            }

            set
            {
                bsettingschanged = value;
                // Clearing the snapshot makes IsValueChanged return false for every key, so the
                // property reads false until the snapshot is filled again.
                if (bsettingschanged == false)
                {
                    BriveDorInitSchData.Clear();
                }
            }
        }

        /// <summary>
        /// Reports true as soon as one snapshot key differs from its control, checking the keys
        /// left to right with short-circuit evaluation. Exceptions, such as a non-numeric day tag
        /// in GetSchedule, are rethrown to the caller.
        /// </summary>
        private bool IsSettingsChanged()
        {
            try
            {
                if (IsValueChanged("SCHDATE") || IsValueChanged("SCHEDULEDFORDAY") || IsValueChanged("CUTOFFTIME") || IsValueChanged("EMAIL") || IsValueChanged("EMAILADDRESS") || IsValueChanged("NOTIFYALWAYS") || IsValueChanged("NOTIFYFAILURE") || IsValueChanged("NOTIFYDESKTOP") || IsValueChanged("MISSEDBACKUP") || IsValueChanged("CUTOFFTIMEVAL"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Compares one snapshot entry with the matching control's current value. A missing key or
        /// an unknown key returns false, so only settings that were captured can report a change.
        /// </summary>
        private bool IsValueChanged(string key)
        {
            if (BriveDorInitSchData.ContainsKey(key))
            {
                switch (key)
                {
                    case "SCHDATE":
                        // The picker value is compared as DateTime.ToString(), so a difference of
                        // one second or a snapshot taken with a different format counts as a
                        // change.
                        if (BriveDorInitSchData["SCHDATE"] != DTPicker.Value.ToString())
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    case "SCHEDULEDFORDAY":
                        // A null snapshot for the day pattern is never treated as changed;
                        // otherwise it is compared with the string that GetSchedule builds.
                        if (BriveDorInitSchData["SCHEDULEDFORDAY"] != null && BriveDorInitSchData["SCHEDULEDFORDAY"] != GetSchedule())
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    case "CUTOFFTIMEVAL":
                        if (BriveDorInitSchData["CUTOFFTIMEVAL"] != DTPCutoffTime.Value.ToString())
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    case "CUTOFFTIME":
                        if (BriveDorInitSchData["CUTOFFTIME"] != (chkCutoffTime_schctrl.Checked ? "1" : "0"))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    case "EMAIL":
                        if (BriveDorInitSchData["EMAIL"] != (ChkEmailNotification_schctrl.Checked ? "1" : "0"))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    case "EMAILADDRESS":

                        // When the textbox holds the literal English example placeholder, the
                        // snapshot is compared with the localized example message instead of the
                        // raw text.
                        if (string.IsNullOrEmpty(txtEmailNotification.Text) == false && txtEmailNotification.Text == "Example: test@myworld.com;test@sample.com")
                        {
                            if (BriveDorInitSchData["EMAILADDRESS"] != UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_EXAMPLE_EMAIL"))
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // Otherwise the raw text must match exactly, so added spaces or a
                            // different separator count as a change.
                            if (BriveDorInitSchData["EMAILADDRESS"] != txtEmailNotification.Text)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    case "NOTIFYALWAYS":
                        if (BriveDorInitSchData["NOTIFYALWAYS"] != (rbnNotifyAlways_schctrl.Checked ? "1" : "0"))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    case "NOTIFYFAILURE":
                        if (BriveDorInitSchData["NOTIFYFAILURE"] != (rbnNotifyFailure_schctrl.Checked ? "1" : "0"))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    case "NOTIFYDESKTOP":
                        if (BriveDorInitSchData["NOTIFYDESKTOP"] != (chkdesktop_schctrl.Checked ? "1" : "0"))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }

                    case "MISSEDBACKUP":
                        if (BriveDorInitSchData["MISSEDBACKUP"] != (chkMissedBackup_schctrl.Checked ? "1" : "0"))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    default:
                        return false;

                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Encodes the frequency as a string. Daily with every day gives "1234567"; daily with only
        /// some days joins their Tags in numeric order; otherwise the result is "Immediate" or
        /// "Hourly", or empty when none applies, as with monthly.
        /// </summary>
        private string GetSchedule()
        {
            string strSchDays = string.Empty;
            if (chkDaily_schctrl.Checked && IsAllDaysChecked())
            {
                strSchDays = "1234567";
            }
            else if (chkDaily_schctrl.Checked)
            {
                // Checked day boxes are sorted by their Tag parsed as short, so boxes tagged "2"
                // and "4" give "24" in any control order. A non-numeric or missing Tag makes
                // short.Parse throw.
                var days = this.Panel_DaysCheckBox.Controls.Cast<Control>()
                    .Where(
                        chkbox => (chkbox as CheckBox) != null && (chkbox as CheckBox).Checked).ToList()
                    .Select(chkbox => (chkbox as CheckBox)).OrderBy(chkbox => short.Parse((chkbox.Tag as string))).Select(chkbox => (chkbox.Tag as string));
                strSchDays = String.Join(string.Empty, days.ToArray());
            }
            else if (chkImmediate_schctrl.Checked)
            {
                strSchDays = "Immediate";
            }
            else if (optHourly_schctrl.Checked)
            {
                strSchDays = "Hourly";
            }
            return strSchDays;
        }

        /// <summary>
        /// Switches the shared controls between restore and backup wording and records the
        /// operation name. An empty localization lookup falls back to the English text shown.
        /// </summary>
        private void ChangeScheduleType(bool IsRestoreSch)
        {
            try
            {
                if (IsRestoreSch)
                {
                    //Start the restore immediately
                    strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_START_REST_IMDLY");
                    strResourceValue = !string.IsNullOrEmpty(strResourceValue) ? strResourceValue : "Start the restore immediately";
                    chkImmediate_schctrl.Text = strResourceValue;

                    //Restore starttime
                    strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_REST_STARTTIME");
                    strResourceValue = !string.IsNullOrEmpty(strResourceValue) ? strResourceValue : "Restore start time:";
                    label11_schctrl.Text = strResourceValue;

                    //Hide Cutoff time - Since this is not applicable for Restore
                    chkCutoffTime_schctrl.Hide();
                    DTPCutoffTime.Hide();
                    pictureBox2_ToHide.Hide();
                    pictCutOffTimeHelp.Hide();
                    OperationName = "Restore";
                }
                else
                {
                    //Start the backup immediately
                    strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_START_BKP_IMDLY");
                    strResourceValue = !string.IsNullOrEmpty(strResourceValue) ? strResourceValue : "Start the backup immediately";
                    chkImmediate_schctrl.Text = strResourceValue;
                    //Backup starttime
                    strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_BKP_STARTTIME");
                    strResourceValue = !string.IsNullOrEmpty(strResourceValue) ? strResourceValue : "Backup start time:";
                    label11_schctrl.Text = strResourceValue;
                    chkCutoffTime_schctrl.Show();
                    DTPCutoffTime.Show();
                    pictureBox2_ToHide.Show();
                    pictCutOffTimeHelp.Show();
                    OperationName = "Backup";
                }
            }
            catch
            {
                throw;
            }

        }
        #region "Common Methods"

        /// <summary>
        /// Must run before the control can load preferences. The SchUtil is built from
        /// m_GlobalOp.sAppPath, so m_GlobalOp has to be created first; LoadPreference then runs
        /// before SetDefaults.
        /// </summary>
        public void SetUserDetails(string username, string apppath, string exepath)
        {
            m_GlobalOp = new SchGlobalOperation(apppath, exepath, username);

            m_SchPresenter = new SchUtil(m_GlobalOp.sAppPath);
            LoadPreference();
            SetDefaults();
        }
        #endregion

        #region "Conversion methods"
        /// <summary>
        /// Recomputes the daily option and its caption from the weekday checkboxes in three passes.
        /// Any checked day checks daily; all checked or none checked shows "Daily Schedule" with
        /// its help icon; a partial set shows "Week-Day(s)" and hides the icon.
        /// </summary>
        private void Days_ChkBox_Clicked(bool IsChecked)
        {
            int i = 0;
            bool checkcheckbox = false;

            try
            {
                // First pass: the daily option is checked if at least one day box is checked, and
                // unchecked otherwise.
                for (i = 0; i < this.Panel_DaysCheckBox.Controls.Count; i++)
                {
                    if (this.Panel_DaysCheckBox.Controls[i] is CheckBox)
                    {
                        if (((CheckBox)(this.Panel_DaysCheckBox.Controls[i])).Checked)
                        {
                            checkcheckbox = true;
                        }
                    }
                }

                if (checkcheckbox)
                {
                    this.chkDaily_schctrl.CheckState = CheckState.Checked;
                }
                else
                {
                    this.chkDaily_schctrl.CheckState = CheckState.Unchecked;
                }
                // A click that checked something makes daily the only active frequency by clearing
                // immediate, hourly and monthly.
                if (IsChecked)
                {
                    this.chkDaily_schctrl.CheckState = CheckState.Checked;
                    chkImmediate_schctrl.CheckState = CheckState.Unchecked;
                    this.optHourly_schctrl.CheckState = CheckState.Unchecked;
                    this.optMonthly.CheckState = CheckState.Unchecked;
                }

                // Second pass stops at the first unchecked box, so i reaches Count only when no
                // day box is unchecked. A panel with no checkboxes also reaches Count.
                for (i = 0; i < this.Panel_DaysCheckBox.Controls.Count; i++)
                {
                    if (this.Panel_DaysCheckBox.Controls[i] is CheckBox)
                    {
                        if (((CheckBox)(this.Panel_DaysCheckBox.Controls[i])).Checked == false)
                        {
                            break;
                        }
                    }
                }

                if (i == this.Panel_DaysCheckBox.Controls.Count)
                {
                    strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_DLYSCH");
                    strResourceValue = !string.IsNullOrEmpty(strResourceValue) ? strResourceValue : "Daily Schedule";
                    chkDaily_schctrl.Text = " " + strResourceValue;
                    this.pictSelDayHelp.Show();
                }
                else
                {
                    // Third pass stops at the first checked box. For example, with Monday and
                    // Tuesday checked, pass two stops early and pass three stops early too, which
                    // selects the "Week-Day(s)" caption.
                    for (i = 0; i < this.Panel_DaysCheckBox.Controls.Count; i++)
                    {
                        if (this.Panel_DaysCheckBox.Controls[i] is CheckBox)
                        {
                            if (((CheckBox)(this.Panel_DaysCheckBox.Controls[i])).Checked)
                            {
                                break;
                            }
                        }
                    }
                    if (i == this.Panel_DaysCheckBox.Controls.Count)
                    {
                        strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_DLYSCH");
                        strResourceValue = !string.IsNullOrEmpty(strResourceValue) ? strResourceValue : "Daily Schedule";
                        chkDaily_schctrl.Text = " " + strResourceValue;
                        this.pictSelDayHelp.Show();
                    }
                    else
                    {
                        strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_WEEKDAYS");
                        strResourceValue = !string.IsNullOrEmpty(strResourceValue) ? strResourceValue : " Week-Day(s)";
                        chkDaily_schctrl.Text = strResourceValue;

                        this.pictSelDayHelp.Hide();
                    }
                }
                // The list view refresh runs last, after the captions are settled. Any exception
                // in this method is swallowed, which can leave the controls partly updated.
                UpdateSchListView();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Checking daily checks every day checkbox in the panel, and unchecking clears them all;
        /// Days_ChkBox_Clicked then recomputes the caption and exclusivity from that state.
        /// </summary>
        private void chkDaily_Click(object sender, EventArgs e)
        {
            try
            {
                if ((sender as CheckBox).Checked)
                {
                    foreach (Control ctrl in this.Panel_DaysCheckBox.Controls)
                    {
                        if (ctrl is CheckBox)
                        {
                            (ctrl as CheckBox).CheckState = CheckState.Checked;
                        }
                    }
                }
                else
                {
                    foreach (Control ctrl in this.Panel_DaysCheckBox.Controls)
                    {
                        if (ctrl is CheckBox)
                        {
                            (ctrl as CheckBox).CheckState = CheckState.Unchecked;
                        }
                    }
                }

                this.Days_ChkBox_Clicked((sender as CheckBox).Checked);
            }
            catch { }
        }

        /// <summary>
        /// Unchecking daily clears every day box. Checking it re-enables the start-time picker,
        /// which immediate mode disables.
        /// </summary>
        private void chkDaily_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if ((sender as CheckBox).Checked == false)
                {
                    foreach (Control ctrl in this.Panel_DaysCheckBox.Controls)
                    {
                        if (ctrl is CheckBox)
                        {
                            (ctrl as CheckBox).CheckState = CheckState.Unchecked;
                        }
                    }
                }
                else
                {
                    DTPicker.Enabled = true;
                }  
            }
            catch { }
        }

        /// <summary>
        /// A single weekday click goes through the shared logic. Checking a day switches to daily
        /// mode, and unchecking the last day leaves daily unchecked.
        /// </summary>
        private void ChkBox_Weeks_Click(object sender, EventArgs e)
        {
            Days_ChkBox_Clicked((sender as CheckBox).Checked);

        }

        /// <summary>
        /// The start time is meaningless for an immediate run, so the picker is disabled while
        /// immediate is checked and hourly is cleared.
        /// </summary>
        private void chkImmediate_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkImmediate_schctrl.Checked)
                {
                    DTPicker.Enabled = false;
                    this.optHourly_schctrl.CheckState = CheckState.Unchecked;
                }
                else
                {
                    DTPicker.Enabled = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Checking immediate clears daily, hourly and monthly, then resets the start time to now
        /// and locks the picker. Unchecking it changes no other option, but the list view is still
        /// refreshed.
        /// </summary>
        private void chkImmediate_Click(object sender, EventArgs e)
        {
            try
            {
                if ((sender as CheckBox).Checked)
                {
                    chkImmediate_schctrl.CheckState = CheckState.Checked;
                    chkDaily_schctrl.CheckState = CheckState.Unchecked;
                    optHourly_schctrl.CheckState = CheckState.Unchecked;
                    optMonthly.CheckState = CheckState.Unchecked;
                    bNeedUpdate = true;
                    DTPicker.Value = DateTime.Now;
                    DTPicker.Enabled = false;
                }
                UpdateSchListView();
            }
            catch { }
        }
        #endregion

    }
}
