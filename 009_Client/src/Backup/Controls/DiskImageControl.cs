/*
 * A Windows Forms user control that drives the disk-image backup and restore screens, including
 * their progress display. The constructor resolves INI and folder names from the resource
 * dictionary, wires a restore BackgroundWorker, builds the utility objects and sets the thread's
 * UI culture. Launch then localizes the controls, reads the saved operation type from an INI
 * profile, starts a progress worker, lays out the tabs and list views, and picks a panel layout
 * for that operation type. Launch needs the constructor's resource names and utilities to be in
 * place, and it reports failure through its return value instead of throwing.
 */
#region IMPORTS REGION ...

#region SYSTEM IMPORTS ...

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

#endregion

#region LOCAL IMPORTS ...

using Backup;
using Backup.Controls;
using Client.Utility;
using IDComponent;
using IDComponent.TCP;
using IDComponent.Utility;
using BriveDor.DiskImageBackup;

#endregion

#endregion


namespace Backup.Controls
{
    public partial class DiskImageControl : System.Windows.Forms.UserControl
    {
        #region GLOBAL DECLARATION REGION ...

        #region REGION STRINGS ...

        //strings
        public string ProgDestination = string.Empty;
        /// <summary>
        /// INI file and folder names resolved once in the constructor; Launch joins them to
        /// GlobalOp paths, e.g. sAppPath + IBCOMMON + "\\" gives the folder that holds the
        /// IBWINIDRIVEINI profile.
        /// </summary>
        private string IBWINIDRIVEINI = string.Empty;
        private string IBWINSERVERINI = string.Empty;
        private string ELMERAIDRIVE = string.Empty;
        private string IBCOMMON = string.Empty;
        /// <summary>
        /// The resource key for this field is "ADMSTATUS_DISKIMG", without the underscore in the
        /// field name, so search by the key when tracing it.
        /// </summary>
        private string ADM_STATUS_DISKIMG = string.Empty;
        private string ADMIN_ADV_FILE_DISKIMG = string.Empty;
        private string IBIDDISKIMAGEDATA = string.Empty;
        /// <summary>
        /// Filled from the resource key "IBID_DISKIMAGEEXE", not a key matching the field name.
        /// </summary>
        private string IBID_DISKIMAGEBACKUPEXE = string.Empty;
        /// <summary>
        /// The only name here set from a literal in the constructor instead of from the resource
        /// dictionary.
        /// </summary>
        private string DISKIMAGETRACE = string.Empty;
        private string sSessionlog = string.Empty;
        /// <summary>
        /// Launch fills this from the "username" key and then uses it as a per-user subfolder when
        /// reading the BACKUPTYPE value from IBWINSERVERINI.
        /// </summary>
        private string sTempUserName = string.Empty;
        private string strDiskImageFile = string.Empty;
        private string strCurLanguageCode = string.Empty;
        private string SCH_TERM_FILE = string.Empty;
        private string strRestoreDiskImagePath = string.Empty;
        private string strRestoreDestDrivePath = string.Empty;
        private const string strImageGUID = "69CADD14-B910-4D6E-877A-A50CBDAEB1AB";
       
        #endregion

        #region REGION OBJECTS ...

        private IDComponent.Utility.Util objUtil;
        private Client.Utility.GlobalOperation GlobalOp;
        private System.Diagnostics.Stopwatch swStopWatch;
        private System.DateTime startTime;
        /// <summary>
        /// Launch restores backup progress values from this only when it is non-null and
        /// bdiskimagerunning is Backup; a null value leaves the progress controls at their
        /// defaults.
        /// </summary>
        private IDComponent.TCP.ProgressResponse cachedresponse;
        private bool bcachedresponserecieved;
        private bool isProgressMessageReceived;
        private bool isProgressThreadCompleted;
        private Client.Utility.Parser m_XmlParser;
        /// <summary>
        /// Replaced by a new BackgroundWorker on every StartProgressThread call, so each Launch
        /// starts another progress worker.
        /// </summary>
        private System.ComponentModel.BackgroundWorker worker;
        public string diskImageDestinationPath { get; set; }
        /// <summary>
        /// A worker separate from the progress worker. It is created and wired once in the
        /// constructor, but not started there.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgDiskImgRestore;
        /// <summary>
        /// Built from the GlobalOp user name and the current profile name with special characters
        /// stripped, so GlobalOp must exist before this is created.
        /// </summary>
        private BriveDor.DiskImageBackup.RestoreUtil restoreUtil;

        #endregion
       
        #region REGION BOOL ...
        private bool bckupstopped;
        private bool launched;
        /// <summary>
        /// Starts as opDiskImageOp and is overwritten by Launch from the saved operation type:
        /// Backup and DummyProgressBackup both give opDiskImageDummyProgressOp, Restore gives
        /// opDiskImageRestoreOp, and RestoreHDD gives opDiskImageRestoreHDDOp. Any other value
        /// leaves it as it was.
        /// </summary>
        public IDComponent.TCP.OpType opTypeActive = IDComponent.TCP.OpType.opDiskImageOp;
        private bool showresult = true;
        /// <summary>
        /// Launch compares this with DiskImageOpType.Backup or Restore to decide whether to call
        /// SetControlValues for an operation already running.
        /// </summary>
        private DiskImageOpType bdiskimagerunning;
        public bool bShowDummyProgress { get; set; }
        #endregion

        #region REGION CONTROLS ...

        private System.Windows.Forms.ImageList imageList1;
        private UserControls.BufferedPanel pnlDiskImage;
        private UserControls.BufferedPanel pnlRestorepOptions2;
        private System.Windows.Forms.Label lblChkDsk;
        private UserControls.CustomButton btnResore;
        private UserControls.BufferedPanel pnlRestorepOptions1;
        private UserControls.CustomButton btnBrowseDiskImgFile;
        private System.Windows.Forms.TextBox txtDiskImgFilePath;
        private System.Windows.Forms.Label lblSelDiskImgFile;
        private UserControls.BufferedPanel pnlProgress;
        private System.Windows.Forms.Label lblDiskImgFilePath;
        private System.Windows.Forms.PictureBox pictBkpstop;
        private UserControls.ProgressBar progressBarBkp;
        private UserControls.CustomButton btnScheduleNow;
        private UserControls.BufferedFlowLayoutPanel pnlBackupOptions1;
        private System.Windows.Forms.Label lblRefreshMsg;
        private UserControls.CustomButton btnRefreshDrives;
        private System.Windows.Forms.ComboBox cmbbox_Drives;
        private System.Windows.Forms.Label lblDrivesList;
        private System.Windows.Forms.PictureBox pictRefreshList;
        private System.Windows.Forms.ToolTip tooltipLocalBkp;
        private System.Windows.Forms.Label lblBackupDescrption;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblTimeRemaining;
        private System.Windows.Forms.Label lblTimeElapsed;
        private System.Windows.Forms.Label lblDiskImgBkpProg;
        private System.Windows.Forms.PictureBox pictBackupTab;
        private System.Windows.Forms.PictureBox pictRestoreTab;
        private System.Windows.Forms.Panel pnlHowTo;
        private System.Windows.Forms.PictureBox pictHowTo;
        private System.Windows.Forms.PictureBox pictDiskImgHelp2;
        private System.Windows.Forms.PictureBox pictDiskImgHelp3;
        private System.Windows.Forms.PictureBox pictDiskImgHelp4;
        private System.Windows.Forms.FlowLayoutPanel flow_DiskImgProg_TimeElapsed;
        private System.Windows.Forms.Label lblTimeRemaining_Val;
        private System.Windows.Forms.Label lblTimeElapsed_Val;
        private System.Windows.Forms.FlowLayoutPanel flow_DiskImgProg_TimeEstimated;
        private UserControls.BufferedPanel pnlDummyProg;
        private System.Windows.Forms.Label lblDummyProg;
        private System.Windows.Forms.PictureBox pictBkpstopDummy;
        private UserControls.ProgressBar progressBarDummy;
        private System.Windows.Forms.Timer timer1;
        private UserControls.BufferedPanel pnlBackupOptions;
        private System.Windows.Forms.ComboBox cmbLocalEncrypt;
        private System.Windows.Forms.PictureBox pictOnlineBkpHelp;
        private System.Windows.Forms.PictureBox pictLocalBkpHelp;
        private System.Windows.Forms.RadioButton rbLocalBkp;
        private System.Windows.Forms.RadioButton rbOnlineBkp;
        private UserControls.ListViewControl listView_DrivesList;
        private UserControls.ListViewControl lvwRestoreHDD;
        private System.Windows.Forms.PictureBox pictRestoreTabHDD;
        private System.Windows.Forms.Label lblRestoreHDDDescp;
        private System.Windows.Forms.PictureBox pictRefreshHelp;

        #endregion

        #endregion

        #region PUBLIC DELEGATES/EVENTS ...

        public event LaunchDiskImgHandler LaunchDiskImgBkpRst;

        public event EventHandler HideShowPanels;

        public event EventHandler HandleServiceStopped;

        public event EventHandler<Util.StatusEventArgs> StopServicePolling;

        public event AdvanceBackup.AdvancedBackup.LaunchScheduleHandler LaunchSchedulerScreen;

        #endregion

        #region CONSTRUCTOR ...

        /// <summary>
        /// Resource names, workers and utilities are set up here; the visible layout is only chosen
        /// later by Launch.
        /// </summary>
        public DiskImageControl()
        {
            // Must run first so the designer-created controls exist before anything else in the
            // control touches them.
            InitializeComponent();

            #region FETCH INI NAMES ...

            // Every GetResource call below uses a fixed key. Renaming a key in the resource
            // dictionary would leave the matching field holding whatever GetResource returns for
            // an unknown key.
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            IBIDDISKIMAGEDATA = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBIDDISKIMAGEDATA");
            ADM_STATUS_DISKIMG = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ADMSTATUS_DISKIMG");
            ADMIN_ADV_FILE_DISKIMG = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ADMIN_ADV_FILE_DISKIMG");
            IBID_DISKIMAGEBACKUPEXE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBID_DISKIMAGEEXE");
            DISKIMAGETRACE = "DiskImageTrace.txt";
            SCH_TERM_FILE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("scheduletermfile");
            #endregion

            // Only the DoWork and RunWorkerCompleted handlers are attached, so this worker does
            // not report progress or accept cancellation.
            bgDiskImgRestore = new BackgroundWorker();
            bgDiskImgRestore.DoWork += new DoWorkEventHandler(bgDiskImgRestore_DoWork);
            bgDiskImgRestore.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgDiskImgRestore_RunWorkerCompleted);
            
            swStopWatch = new System.Diagnostics.Stopwatch();
            
            m_XmlParser = new Parser();
            // Must come before restoreUtil and objUtil, which read sUsername, sLogPath and
            // sEXEPath from this object.
            GlobalOp = new Client.Utility.GlobalOperation();
            restoreUtil = new RestoreUtil(GlobalOp.sUsername, Util.StripSpecialChars(Util.GetCurrentProfilename()));
            objUtil = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
            // Localization is configured before the culture is read, so UserChosenLanguage
            // reflects the configured choice. The new culture applies to the constructing thread
            // only, and only to resources loaded after this point, such as the RenderControls call
            // in Launch.
            IDComponent.Localization.LocalizationResourceManager.Instance.ConfigureLocalizationLanguage(); 
System.Threading.Thread.CurrentThread.CurrentUICulture =  new System.Globalization.CultureInfo(IDComponent.Localization.LocalizationResourceManager.Instance.UserChosenLanguage);
             
        }

        #endregion

        #region PUBLIC FUNCTION ...

        /// <summary>
        /// Plain get/set wrappers with no validation or side effects; nothing in this control reads
        /// bckupstopped.
        /// </summary>
        public bool BckupStopped
        {
            get
            {
                return bckupstopped;
            }
            set
            {
                bckupstopped = value;
            }
        }

        /// <summary>
        /// Launch sets this to true only when every step before it completes, so an exception early
        /// in Launch leaves the previous value.
        /// </summary>
        public bool Launched
        {
            get
            {
                return launched;
            }
            set
            {
                launched = value;
            }
        }

        /// <summary>
        /// Defaults to true through its backing field.
        /// </summary>
        public bool ShowResult
        {
            get
            {
                return showresult;
            }
            set
            {
                showresult = value;
            }
        }

        /// <summary>
        /// Read by Launch together with cachedresponse to decide whether progress values for a
        /// running backup or restore are shown again.
        /// </summary>
        public DiskImageOpType bDiskImageRunning
        {
            get
            {
                return bdiskimagerunning;
            }
            set
            {
                bdiskimagerunning = value;
            }
        }

        /// <summary>
        /// Launch reads RestoreTab to hide the backup options; when it is false, the backup options
        /// follow the enabled state of the schedule button.
        /// </summary>
        public bool BackupTab { get; set; }
        public bool RestoreTab { get; set; }
        public bool RestoreHDDTab { get; set; }
        public bool RestoreInProgress { get; set; }
        /// <summary>
        /// Returns true when every layout step finishes and false when any exception is caught and
        /// traced. Controls already changed before a failure keep their new state, so the screen
        /// may be partly set up after a false result. IsBackup is not read in this body.
        /// </summary>
        public bool Launch(bool IsBackup)
        {
            bool status;
            try
            {
                UserControls.Utility.LocalizationUtility.RenderControls(this);

                // A null result from the localization lookup keeps the designer image in
                // pictHowTo.
                Image imgDiskImg = (Image)UserControls.Utility.LocalizationUtility.GetLocalizationObject("diskimg_howto");
                if (imgDiskImg != null)
                    pictHowTo.Image = imgDiskImg;


                // This read uses sLogPath as its base, while the later profile reads use sAppPath,
                // so the two INI locations can differ.
                objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "username", ref sTempUserName);
                #region BACKUP TAB... 
                // On the restore tab, the whole backup options panel is hidden. Otherwise its
                // enabled state copies btnScheduleNow.Enabled, and pnlBackupOptions1 is shown only
                // when that button is enabled.
                if (RestoreTab)
                {
                    this.pnlBackupOptions.Hide();
                }
                else
                {
                    this.pnlBackupOptions.Enabled= this.btnScheduleNow.Enabled;
                    if (this.btnScheduleNow.Enabled)
                        this.pnlBackupOptions1.Show();
                    else
                        this.pnlBackupOptions1.Hide();
                }
                #endregion

                //to plot progress graph
                StartProgressThread();
				
				#region Form controls alignment for back and restore panel
                // The three tab images sit in a row at y = 10, each starting at the previous one's
                // Right. For example, with pnlDiskImage.Left = 0 and 120-pixel tabs, they land at
                // x = 0, 120 and 240, and the content panel moves up under their bottom edge.
                pictBackupTab.Location = new System.Drawing.Point(this.pnlDiskImage.Left, 10);
                pictRestoreTab.Location = new System.Drawing.Point(pictBackupTab.Right, 10);
                pictRestoreTabHDD.Location = new System.Drawing.Point(pictRestoreTab.Right, 10);
                this.pnlDiskImage.Top = pictBackupTab.Bottom;
				#endregion

                #region ListView CheckBox settings
                // The drive list allows checkboxes with select-all but only one highlighted row at
                // a time.
                this.listView_DrivesList.chk_Selectall.Visible = true;
                this.listView_DrivesList.m_ListViewControl.CheckBoxes = true;
                this.listView_DrivesList.m_ListViewControl.MultiSelect = false;               
                // Columns are cleared before being added, so calling Launch again rebuilds them
                // instead of appending duplicates.
                this.listView_DrivesList.m_ListViewControl.Columns.Clear();
                this.listView_DrivesList.m_ListViewControl.Columns.Add("Name", 100);
                this.listView_DrivesList.m_ListViewControl.Columns.Add("Type", 90);
                this.listView_DrivesList.m_ListViewControl.Columns.Add("Total Size", 125);
                this.listView_DrivesList.m_ListViewControl.Columns.Add("Free Space", 125);
				//Disk ID and GUID columns are hidden
                this.listView_DrivesList.m_ListViewControl.Columns.Add("Disk Id", 1);
                this.listView_DrivesList.m_ListViewControl.Columns.Add(" ", 1);

                // The restore-disk list is emptied of both columns and items so that
                // FillHardDiskRestoreListView starts from a blank list each Launch.
                this.lvwRestoreHDD.m_ListViewControl.Columns.Clear();
                this.lvwRestoreHDD.m_ListViewControl.Items.Clear();
                this.lvwRestoreHDD.m_ListViewControl.CheckBoxes = false;//disable the check box
                this.lvwRestoreHDD.m_ListViewControl.MultiSelect = false;//  select one file at a time
                this.lvwRestoreHDD.chk_Selectall.Visible = false;
                this.lvwRestoreHDD.m_ListViewControl.Columns.Add("Disk Name", 110); 
                this.lvwRestoreHDD.m_ListViewControl.Columns.Add("Disk DeviceId", 160);
                this.lvwRestoreHDD.m_ListViewControl.Columns.Add("Disk Size", 135);
                // Zero-width columns hide the disk index and byte size from view while still
                // holding those values on each row.
                this.lvwRestoreHDD.m_ListViewControl.Columns.Add("Disk Index", 0);
                this.lvwRestoreHDD.m_ListViewControl.Columns.Add("Disk Size in Bytes", 0);
                this.lvwRestoreHDD.m_ListViewControl.Columns.Add("Disk Type", 170);
                #endregion
				
                // Runs after the column setup so rows line up with the six columns just added.
                FillDrivesListView();

                string sDiskImageOpType = string.Empty;
                string strRestoreFilePath = string.Empty;
                // An empty or missing DiskImageOpType value is treated like "Backup" by the first
                // branch below.
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "DiskImageOpType", ref sDiskImageOpType);
                if (string.IsNullOrEmpty(sDiskImageOpType) || sDiskImageOpType.Equals("Backup") || sDiskImageOpType.Equals("DummyProgressBackup"))
                {

                    AddDrivesToCmbbox();
                    BackupCtrlsAlign();
                    // Restores progress only when a backup is flagged as running and a cached
                    // response exists.
                    if (bdiskimagerunning == DiskImageOpType.Backup && cachedresponse != null)
                    {
                        SetControlValues(true);
                    }
                    // For the dummy-progress state, the real progress panel is hidden and the
                    // chkdsk panel is placed 20 pixels below pnlBackupOptions1 and brought to the
                    // front. Inputs are then disabled through EnableDisableCtrls(false).
                    if (sDiskImageOpType.Equals("DummyProgressBackup"))
                    {
                        opTypeActive = IDComponent.TCP.OpType.opDiskImageDummyProgressOp;
                        this.pnlRestorepOptions2.Top = this.pnlBackupOptions1.Bottom + 20;
                        this.pnlBackupOptions1.Visible = this.pnlBackupOptions.Enabled = false;
                        this.pnlProgress.Visible = false;
                        this.pnlRestorepOptions2.Show();
                        this.lblChkDsk.Show();
                        this.pnlRestorepOptions2.BringToFront();

                        this.EnableDisableCtrls(false);

                    }

                    // A real backup also maps to the dummy-progress operation type, not
                    // opDiskImageOp.
                    if (sDiskImageOpType.Equals("Backup"))
                    {
                        //To know if diskimage backup is running
                        opTypeActive = IDComponent.TCP.OpType.opDiskImageDummyProgressOp;
                    }

                    // The backup type comes from the per-user folder under IBCOMMON. Only
                    // "LOCAL_SCH" checks the local radio button; any other value leaves the radio
                    // buttons as they were.
                    if (sDiskImageOpType.Equals("Backup") || sDiskImageOpType.Equals("DummyProgressBackup"))
                    {
                        string sBkpType = string.Empty;
                        objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\" + sTempUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "BACKUPTYPE", ref sBkpType);
                        objUtil.Write_Trace("sBkpType: " + sBkpType);
                        if (sBkpType == "LOCAL_SCH")
                        {
                            rbLocalBkp.Checked = true;
                        }
                    }

                }

                else if (sDiskImageOpType.Equals("Restore"))
                {
                    //restore running
                    opTypeActive = IDComponent.TCP.OpType.opDiskImageRestoreOp;
                    // Restore shows the saved image path in the text box, whether or not a restore
                    // is currently flagged as running.
                    RestoreCtrlsAlign();
                    
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "DiskImageRestoreImagePath", ref strRestoreFilePath);
                    txtDiskImgFilePath.Text = strRestoreFilePath;
                    
                    
                     // Progress values are shown again only when the running flag says Restore.
                     if (bdiskimagerunning == DiskImageOpType.Restore)
                    {
                        SetControlValues(false);
                    }
                }
                else if (sDiskImageOpType.Equals("RestoreHDD"))
                {
                    //restore running
                    opTypeActive = IDComponent.TCP.OpType.opDiskImageRestoreHDDOp;
                    // RestoreHDD also restores progress on DiskImageOpType.Restore, not on a
                    // separate HDD value.
                    RestoreHDDCtrlsAlign();
                    FillHardDiskRestoreListView();
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "DiskImageRestoreImagePath", ref strRestoreFilePath);
                    txtDiskImgFilePath.Text = strRestoreFilePath;
                    if (bdiskimagerunning == DiskImageOpType.Restore)
                    {
                        SetControlValues(false);
                    }
                }              
                else if (sDiskImageOpType.Equals("RestoreSystemPartition") || sDiskImageOpType.Equals("RestoreHDDClicked"))
                {
                    //similuation for restore system partiotion
                    RestoreHDDCtrlsAlign();
                    // These two states reuse the RestoreHDD layout but leave opTypeActive
                    // unchanged, and they show the chkdsk panel with inputs disabled.
                    FillHardDiskRestoreListView();
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "DiskImageRestoreImagePath", ref strRestoreFilePath);
                    txtDiskImgFilePath.Text = strRestoreFilePath;
                    this.pnlRestorepOptions2.Show();
                    this.lblChkDsk.Show();
                    this.pnlRestorepOptions2.BringToFront();
                    this.EnableDisableCtrls(false);
                    
                }

                // Checked regardless of the saved operation type. If chkdsk.exe is running, the
                // RestoreHDD layout and chkdsk panel are applied, even after an earlier branch
                // picked a different layout.
                if (IDComponent.Utility.Util.IsExeRunning("chkdsk.exe", false))
                {
                    //similuation for restore system partiotion
                    RestoreHDDCtrlsAlign();
                    FillHardDiskRestoreListView();
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "DiskImageRestoreImagePath", ref strRestoreFilePath);
                    txtDiskImgFilePath.Text = strRestoreFilePath;
                    this.pnlRestorepOptions2.Show();
                    this.lblChkDsk.Show();                    
                    this.pnlRestorepOptions2.BringToFront();
                    this.EnableDisableCtrls(false);
                }


                // Only Backup and Restore disable the inputs here; RestoreHDD leaves them enabled
                // unless an earlier step disabled them.
                if (sDiskImageOpType.Equals("Backup") || sDiskImageOpType.Equals("Restore"))
                {
                    this.EnableDisableCtrls(false);
                }
                
                // Set before LoadBackupSet, so Launched is true even if LoadBackupSet then throws
                // and Launch returns false.
                launched = true;
                LoadBackupSet();

                status = true;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DiskImageControl.Launch: " + ex.ToString());
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Each call creates and starts a fresh worker with progress reporting and cancellation
        /// enabled. Any earlier worker is no longer referenced by this control but is not cancelled
        /// here, and exceptions are traced rather than rethrown.
        /// </summary>
        private void StartProgressThread()
        {
            try
            {
                worker = new BackgroundWorker();
                worker.WorkerSupportsCancellation = true;
                worker.WorkerReportsProgress = true;
                // Handlers are attached before RunWorkerAsync so that no progress report or
                // completion is raised without a listener.
                worker.ProgressChanged += new ProgressChangedEventHandler(Worker_ProgressChanged);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
                worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        #region RESTORE HDD PART ...

        //  When this function returns its string - it always ends in a folder separator as the last char!
        [DllImport("kernel32.dll", EntryPoint = "GetVolumeNameForVolumeMountPoint", SetLastError = true)]
        private static extern bool GetVolumeNameForVolumeMountPoint(
            string lpszVolumeMountPoint, // input volume mount point or directory 
            [Out] StringBuilder lpszVolumeName,  // output volume name buffer 
            int cchBufferLength  // size of the volume name buffer 
        );

        #endregion

        #endregion
        
    }
}
