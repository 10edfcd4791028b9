/*
 * Builds a Windows Forms settings page that reads and seeds keys in per-profile INI files and lays
 * out its option rows. The constructor does most of the work, and runs in a fixed order. It
 * resolves file and key names from the resource dictionary, creates GlobalOp and then objUtil,
 * writes or defaults several keys under ELMERAIDRIVE, loads auto-complete lists from AutoComp.ini,
 * and positions the options panel for the running Windows version. The string maps and MapDetails
 * lists hold snapshots that bSettingsChanged compares against, and clears when it is set to false.
 * A display-change handler later re-chains each row's controls horizontally, and
 * UpdateEncryptionSettings decides whether the mirror and encryption panels appear at all.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Management;
using System.Windows.Forms;
using System.Net.NetworkInformation;

using IDComponent.Utility;
using IDComponent.AppResource;
using UserControls;

using System.Security.Cryptography;
using System.Security.Principal;
using Client.Forms;
using BriveDor;
using Client.Utility;

namespace UserControls
{
    public partial class Settings : UserControl
    {
        #region Variable Declaration

        /// <summary>
        /// Public so the hosting code can assign a browser instance; it starts as null, so a reader
        /// must check for null before use.
        /// </summary>
        public LocalBrowse m_RemoteBrowser = null;  
        /// <summary>
        /// These three string maps and the two MapDetails lists are emptied together whenever
        /// bSettingsChanged is set to false. They must be refilled before the next change
        /// comparison is meaningful.
        /// </summary>
        private Dictionary<string, string> BriveDorIniValues = new Dictionary<string, string>();
        private Dictionary<string, string> BriveDorServerIniValues = new Dictionary<string, string>();
        private Dictionary<string, string> BriveDorSettingsInitValues = new Dictionary<string, string>();
        /// <summary>
        /// Unlike the maps around it, this one is not created here and stays null until something
        /// assigns it.
        /// </summary>
        private Dictionary<string, string> dictCDPFrequencyItems;
        /// <summary>
        /// The three bool maps hold exclude entries, and ReloadExcludeItems runs when
        /// bSettingsChanged is reset.
        /// </summary>
        private Dictionary<string, bool> dictExcludeItems = new Dictionary<string, bool>();
        private Dictionary<string, bool> dictPartialExcludeFileItems = new Dictionary<string, bool>();
        private Dictionary<string, bool> dictPartialExcludeFolderItems = new Dictionary<string, bool>();
        /// <summary>
        /// Holds no items; the constructor assigns it to UpDnNotify so right-clicking the spin box
        /// shows an empty menu instead of the default edit menu.
        /// </summary>
        ContextMenu emptyContextMenu = new ContextMenu();
        private List<MapDetails> arrMapDetails = new List<MapDetails>();
        private List<MapDetails> arrMapInitDetails = new List<MapDetails>();
        
        /// <summary>
        /// Created in the constructor from GlobalOp's log and exe paths plus the stripped profile
        /// name; every INI read and write in this control goes through it.
        /// </summary>
        private IDComponent.Utility.Util objUtil;
        private int IDRIVEAPPLICATION = 1;
        /// <summary>
        /// Set to GlobalOp.sEXEPath in the constructor.
        /// </summary>
        string FILEPATHNAME = string.Empty;
        /// <summary>
        /// Filled from the resource dictionary in the constructor; each INI folder path is sAppPath
        /// + IBCOMMON + "\\".
        /// </summary>
        string IBCOMMON = string.Empty;
        string IBWINSERVERINI = string.Empty;
        string IBWINIDRIVEINI = string.Empty;
        string ELMERAIDRIVE = string.Empty;
        string OPENFILEPATH = string.Empty;
        string EXLUDE_PARTIALFOLDERPATH = string.Empty;
        int nDefaultCount = 0;
        string g_strUserName = string.Empty;
        string strPortable = String.Empty;
        string strPortablePath = String.Empty;
        string BACKUP_LOCATION = string.Empty;
        /// <summary>
        /// The default "1" is replaced by the "Id" resource during construction.
        /// </summary>
        string AppID = "1";
        private bool _NoMirrorPath = false;
        private GlobalOperation GlobalOp;
        private bool isChangeLanguageLoading = false;
        private string strSyncConfigFile = string.Empty;
        private bool bLockSyncWrite = false;
        private bool bsettingschanged = false;
        private string iscputhrottleenabled = null;
        /// <summary>
        /// Created eagerly with the control, so it is never null.
        /// </summary>
        private PreferencesLockSettings prefLockSettings_Instance = new PreferencesLockSettings();
        #endregion

        #region Controls

        /// <summary>
        /// Standard designer container for components that need disposing with the control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Outer flow panel for all setting rows; its MouseWheel is routed to pnl_MouseDown.
        /// pnlMirrRel and pnlEncryption are added to it and removed from it at run time.
        /// </summary>
        private FlowLayoutPanel fpnl_OuterPanel;
        private Label lblGeneralSettings;
        private PictureBox pictCDPHelp;
        private ComboBox cmbCDPFreq;
        private Label lblCDPFreq;
        private CheckBox chkCDP;
        private PictureBox pictEnableAutoUpdate;
        private CheckBox chkEnableAutoUpdate;
        private PictureBox pictMultiProfileHelp;
        private CheckBox chkMultiProfile;
        private PictureBox pictRestoreHelp;
        private CheckBox chkRestoreDest;
        private CheckBox chkSleepMode;
        private PictureBox pictSleepModeHelp;
        private PictureBox pictAlert7days;
        private CheckBox chk7DaysAlert;
        private NumericUpDown UpDnNotify;
        private Label lblAlertMsg;
        private Panel pnlOpenFile;
        private CustomButton btnVSStemppath;
        private PictureBox pictOpenFileBrowse;
        private PictureBox pictOpenFile;
        private TextBox txtVSStemppath;
        private Label lblCache;
        private CheckBox chkVSSforOPenfiles;
        private Panel pnlMapped;
        private TextBox txtMapPassword;
        private Label lblPassword;
        private Label lblUsername;
        private TextBox txtMapUsername;
        private PictureBox pictMapSetupHelp;
        private CheckBox chkAuthentication;
        private Label lblMessage;
        private TextBox txtShareName;
        private Label lblShareName;
        private Label lblDrives;
        private ComboBox cmbMapDriveList;
        private PictureBox pictMapDriveHelp;
        private Label lblMapDriveSetup;
        private CustomButton btnSaveSettings;
        private ImageList imageListFilesDir;
        private ContextMenuStrip mnu_lvwExclPartPath;
        private ToolStripMenuItem mnuExclInserPartPathFile;
        private ToolStripMenuItem mnuExclInsertPartPathDir;
        private ToolStripMenuItem mnuExclDeletePartPath;
        private ContextMenuStrip mnu_lvwExclFullPath;
        private ToolStripMenuItem mnuExclInsertFullPathFile;
        private ToolStripMenuItem mnuExclDeleteFullPath;
        private ToolTip toolTip1;
        private ComboBox cmbChooseLanguages;
        private Label lblChooseLang;
        private FlowLayoutPanel fpnl_CDP2;
        private FlowLayoutPanel pnlChooseLanguage;
        private FlowLayoutPanel flowLayoutPanel13;
        private FlowLayoutPanel flowLayoutPanel14;
        private FlowLayoutPanel flowLayoutPanel16;
        private FlowLayoutPanel flowLayoutPanel15;
        private FlowLayoutPanel fpnl_CDP1;
        private FlowLayoutPanel flowLayoutPanel20;
        private FlowLayoutPanel flowLayoutPanel18;
        private CheckBox checkBoxpowerstat;
        private CheckBox checkBoxdntslp;
        private NumericUpDown numericUpDownPower;
        private FlowLayoutPanel fpnl_BackupLocation;
        private Label lblBackupLocation;
        private TextBox txtMPCName;
        /// <summary>
        /// Removed from fpnl_OuterPanel during construction; only UpdateEncryptionSettings puts it
        /// back.
        /// </summary>
        private BufferedPanel pnlMirrRel;
        private CheckBox chkMirrRel;
        private ComboBox cmbMirrRel;
        private Label lblMirrorRelative2;
        private FlowLayoutPanel pnlMirrorPath;
        private Panel pnlEncryption;
        private BufferedPanel pnlEncryptionContents;
        private FlowLayoutPanel flowLayoutPanel3;
        private Label lblMsg1;
        private Label lblMsg2;
        private Label lblMsg3;
        private Label lblMsg4;
        private Label lblMsg5;
        private Label lblMsg6;
        private FlowLayoutPanel flowPnlEncKey;
        private Label lblEncKey;
        private TextBox txtEncKey;
        private Label lblCnfEncKey;
        private TextBox txtChfEncKey;
        private FlowLayoutPanel flowLayoutPanel11;
        private CheckBox chkEncryption;
        private CustomButton cstBtnEncryption;
        private CustomButton btnBackupLocation;
        private PictureBox pictMirrorRelative;
        private PictureBox pictCDPDis;
        private PictureBox pictUpdateDis;
        private PictureBox pictRestoreDis;
        private PictureBox pictAlertDis;
        private PictureBox pictSleepModDis;
        private CheckBox chkshutdown;
        private PictureBox pictShutDownDis;
        private Label lblVerifyBkpSet;
        private NumericUpDown UpDownVerifySelection;
        private ComboBox ComboVerifySelection;
        private Label lblAt;
        private DateTimePicker DTPickerVerifySelection;
        private CustomButton btn_VerifySelectionNow;
        private FlowLayoutPanel flowLayoutPanel5;
        private Label lblBW2;
        private TrackBar Sliderpause;
        private Label lblPause;
        private FlowLayoutPanel flowLayoutPanel4;
        private Label lblBW1;
        private TrackBar sliderBandwidth;
        private Label lablBandWidth;
        private FlowLayoutPanel flowLayoutPanel7;
        private Label lblBWThrottle;
        private PictureBox pictBW;
        private CheckBox chkbandwidth;
        private PictureBox pictAutoPause;
        private Panel pnlExclude;
        private FlowLayoutPanel flowLyt_RadioButtons;
        private RadioButton PREF_EXCLUDE_LSTVIEW_HEADER1;
        private RadioButton PREF_EXCLUDE_LSTVIEW_HEADER2;
        private Label lblExclInfo;
        private FlowLayoutPanel flowLayoutPanel12;
        private Label lblExclTitle;
        private PictureBox pictExclHelp;
        private CheckBox chkStartAutoBkp;
        private NumericUpDown UpDnStartAutoBkpInMinutes;
        private Label lblAutoBkp;
        private PictureBox pictStartAutoBkp;
        private FlowLayoutPanel pnlCDP;
        private Label lblCDP;
        private PictureBox pictVerifyBkpSet;
        private PictureBox pictBkpLocation;
        private FlowLayoutPanel pnlBWThrottle;
        private CheckBox chkIgnoreErrors;
        private PictureBox pictIgnoreErrorsHelp;
        private PictureBox pictIgnoreErrorsDis;
        private PictureBox pictBWDis;
        private PictureBox pictExclDis;
        private ListView lvwExclPartPath;
        private ColumnHeader columnHeader1;
        private ListView lvwExclFullPath;
        private ColumnHeader colmn1;
        private Label lblOR;
        private PictureBox pictVerifyLock;
        private CheckBox chkMultiEngine;
        private PictureBox pictMultiEngineHelp;
        private Panel pnlKnowMore;
        private PictureBox pictMoreClose;
        private Label lblknowMore;
        private PictureBox picMutliChunksLock;
        private PictureBox picOpenBkpLock;
        private PictureBox allowCurrentProfLock;
        private CheckBox chkFailPerc;
        private NumericUpDown UpDnFailPerc;
        private Label lblFailPerc;
        private PictureBox pictFailPerc;
        private Panel fpnl_VerifySelection;
        private Panel fpnlStartAutoBkp;
        /// <summary>
        /// MakeOptNetworkVisible sets its height to 307 when chkoptintwrk is shown and 277
        /// otherwise, leaving room for one extra row.
        /// </summary>
        private Panel pnlOptions;
        private Panel flowPanelAllowBriveDorForProfile;
        private Panel fpnl_StopBkpBattery;
        private Panel pnlMPC;
        private PictureBox pictFailPercLock;
        private FlowLayoutPanel flowPnlCpuThrottling;
        private FlowLayoutPanel flowLayoutPanel6;
        private Label label3;
        private PictureBox pctCPUThrottle;
        private FlowLayoutPanel flowPnlThrottleCPU;
        private Label label2;
        private TrackBar trackBarCPUThrottle;
        private Label lblThrottlePercentage;
        private PictureBox pictoptintwrkUpdate;
        /// <summary>
        /// Made visible, along with its help picture, only on Windows version 6.2 or later.
        /// </summary>
        private CheckBox chkoptintwrk;
        #endregion

        #region Properties

        /// <summary>
        /// The getter is the inverse of txtMPCName.ReadOnly. The setter also recolours the text:
        /// black when editable, grey when read-only.
        /// </summary>
        public bool IsMPCEditable
        {
            get
            {
                return !txtMPCName.ReadOnly;
            }
            set
            {
                // Writes ReadOnly only when it differs, but the colour below is reapplied on every
                // set.
                if (txtMPCName.ReadOnly != !value)
                {
                    txtMPCName.ReadOnly = !value;
                }
                if (value)
                {
                    txtMPCName.ForeColor = Color.Black;
                }
                else
                {
                    txtMPCName.ForeColor = Color.Gray;
                }
            }
        }

        /// <summary>
        /// Reading this is not a plain field access: each get calls IsSettingsChanged and
        /// overwrites bsettingschanged with the result, so a value stored through the setter
        /// survives only until the next read.
        /// </summary>
        public bool bSettingsChanged
        {
            get
            {
                bsettingschanged = IsSettingsChanged();
                return bsettingschanged;
            }
            set
            {
                bsettingschanged = value;
                // Setting false acts as a reset. It drops every INI and map snapshot and reloads
                // the exclude items, and it must be followed by a reload of fresh values before
                // changes are compared again. Setting true only stores the flag.
                if (!bsettingschanged)
                {
                    BriveDorSettingsInitValues.Clear();
                    BriveDorIniValues.Clear();
                    BriveDorServerIniValues.Clear();
                    arrMapDetails.Clear();
                    arrMapInitDetails.Clear();
                    ReloadExcludeItems();
                }
            }
        }
        #endregion

        #region Constructor        
        /// <summary>
        /// Order matters here. Controls must exist before they are touched, GlobalOp must exist
        /// before objUtil, and the INI defaults are written before any later reader relies on them.
        /// </summary>
        public Settings()
        {
            // Must run first; later steps set properties on UpDnNotify, lblknowMore,
            // fpnl_OuterPanel, txtMPCName and txtMapUsername.
            InitializeComponent();
            
            // These resource lookups supply the INI file name and the ELMERAIDRIVE name used as
            // the third argument of every profile read and write below.
            IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            OPENFILEPATH = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("openfilepath");
            EXLUDE_PARTIALFOLDERPATH = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ExclPartFldPath");
            BACKUP_LOCATION = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("BackupLocation");
            AppID = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Id");
           
            // Whenever display settings change, the handler re-chains each row so that controls no
            // longer overlap after text is re-measured.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);  
            // GlobalOp supplies sAppPath, sEXEPath and sLogPath, so it must be created before
            // objUtil and before any INI path is built.
            GlobalOp = new GlobalOperation();
            objUtil = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath, Util.StripSpecialChars(Util.GetCurrentProfilename()));
            FILEPATHNAME = GlobalOp.sEXEPath;
            // Writes the current stripped profile name under AppProfileUser before any key is
            // read, on every construction.
            objUtil.WriteUserProfile(
                GlobalOp.sAppPath + IBCOMMON + "\\",
                IBWINIDRIVEINI,
                ELMERAIDRIVE,
                "AppProfileUser",
                IDComponent.Utility.Util.StripSpecialChars(IDComponent.Utility.Util.GetCurrentProfilename())
                );
            string StrAppCompany = string.Empty;

            // A blank or missing COMP value is taken as the signal to write the default keys
            // through SetDefaultINIKeys.
            objUtil.ReadUserProfile(
                GlobalOp.sAppPath + IBCOMMON + "\\",
                IBWINIDRIVEINI,
                ELMERAIDRIVE, "COMP", ref StrAppCompany);
            if (String.IsNullOrEmpty(StrAppCompany))
            {
                SetDefaultINIKeys();
            }

            // Unconditional: MultiPC is forced to "1" each time the control is constructed,
            // whatever value was stored.
            objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "MultiPC", "1");

            string protectionError = string.Empty;
            // Read-then-write pattern: an existing value, including "0", is kept, and only an
            // empty result is replaced with "1".
            objUtil.ReadUserProfile(
                GlobalOp.sAppPath + IBCOMMON + "\\",
                IBWINIDRIVEINI,
                ELMERAIDRIVE, "IGNOREPROTECTIONERRORS", ref protectionError);

            if (string.IsNullOrEmpty(protectionError))
            {
                objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "IGNOREPROTECTIONERRORS", "1");
            }
            
            string multiEngine = string.Empty;
            objUtil.ReadUserProfile(
                GlobalOp.sAppPath + IBCOMMON + "\\",
                IBWINIDRIVEINI,
                ELMERAIDRIVE, "MULTIENGINE", ref multiEngine);

            // Same rule as IGNOREPROTECTIONERRORS: MULTIENGINE becomes "1" only when it reads back
            // empty.
            if (string.IsNullOrEmpty(multiEngine))
            {
                objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "MULTIENGINE", "1");
            }            

            string strUsername = string.Empty;

            objUtil.ReadUserProfile(
                GlobalOp.sAppPath + IBCOMMON + "\\",
                IBWINIDRIVEINI,
                ELMERAIDRIVE, "UserName", ref strUsername);
            // Holds whatever ReadUserProfile left in strUsername, which starts out as an empty
            // string.
            g_strUserName = strUsername;
            strPortable = Util.ProductName;
            // The resource is looked up twice. strPortablePath keeps its empty default when the
            // resource has zero length.
            if (IDComponent.AppResource.ResourceDictionary.Resources.GetResource("StrPortablePath").Length > 0)
            {
                strPortablePath = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("StrPortablePath");
            }
            UpDnNotify.ContextMenu = emptyContextMenu;

            // Help text for the CDP "know more" panel; the embedded \n breaks set the line layout
            // inside the label.
            lblknowMore.Text = "The Continuous Data Protection feature backs up files and" +
                                "\nfolders in frequent intervals, on detecting changes in the files. It is" +
                                "\nnot a replacement for the schedule backup operation -  which" +
                                "\nbacks up all the files in your Backup set and takes place even if" +
                                "\nyou have enabled Continuous Data Protection." +
                                "\n\nContinuous Data Protection will be skipped if immediate or" +
                                "\nscheduled backup is running and resume once the ongoing backup job is complete.";
            // Runs after InitializeComponent because it moves and resizes designer-created
            // controls.
            MakeOptNetworkVisible();
            // Failure to attach the wheel handler is swallowed, and construction continues.
            try
            {
                fpnl_OuterPanel.MouseWheel += new MouseEventHandler(pnl_MouseDown);
            }
            catch
            {
            }
            try
            {
                string mpcnames = String.Empty;
                // AutoComp.ini stores comma-separated lists. RemoveEmptyEntries drops blanks, so
                // "PC1,,PC2," yields PC1 and PC2. The custom source is replaced only when the
                // value is non-empty.
                objUtil.ReadFromIni(GlobalOp.sAppPath + IBCOMMON + "\\" , "AutoComp.ini", "Settings", "MPCNames", ref mpcnames);
                if (!String.IsNullOrEmpty(mpcnames))
                {
                    string[] mpcarr = mpcnames.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    AutoCompleteStringCollection AutoComp = new AutoCompleteStringCollection();
                    AutoComp.AddRange(mpcarr);
                    txtMPCName.AutoCompleteCustomSource = AutoComp;
                }
                
                string mapUserNames = String.Empty;
                // The same comma-split pattern feeds txtMapUsername; an empty value leaves its
                // designer-set source in place.
                objUtil.ReadFromIni(GlobalOp.sAppPath + IBCOMMON + "\\", "AutoComp.ini", "Settings", "MapUserName", ref mapUserNames);
                if (!String.IsNullOrEmpty(mapUserNames))
                {
                    string[] mapUserNamesarr = mapUserNames.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    AutoCompleteStringCollection AutoComp = new AutoCompleteStringCollection();
                    AutoComp.AddRange(mapUserNamesarr);
                    txtMapUsername.AutoCompleteCustomSource = AutoComp;
                }
            }
            catch 
            {
            }
            pnlChooseLanguage.Visible = false;
            
            // Taking these panels out of the flow panel means they occupy no space.
            // UpdateEncryptionSettings re-adds them, at the end of the flow, when the build
            // qualifies.
            fpnl_OuterPanel.Controls.Remove(pnlMirrRel);
            fpnl_OuterPanel.Controls.Remove(this.pnlEncryption);
            pnlChooseLanguage.Visible = false;
        }

        /// <summary>
        /// Lays out pnlOptions in one of two fixed arrangements depending on the OS version, with
        /// hard-coded X and Y positions for each row.
        /// </summary>
        private void MakeOptNetworkVisible()
        {
            try
            {
                // Version comparison checks major and then minor, so 6.1 falls to the else branch
                // while 6.2 and 10.0 take this one.
                if (Environment.OSVersion.Version >= new Version(6, 2))
                {
                    // With the extra top row shown, most rows move down by 30 pixels, for example
                    // auto-update from Y 8 to 38. The multi-engine row moves down by 40, from 204
                    // to 244.
                    chkoptintwrk.Visible = true;
                    pictoptintwrkUpdate.Visible = true;
                    pnlOptions.Size = new Size(797, 307);

                    chkoptintwrk.Location = new Point(27, 9);
                    pictoptintwrkUpdate.Location = new Point(207, 11);

                    chkEnableAutoUpdate.Location = new Point(27, 38);                    
                    pictEnableAutoUpdate.Location = new Point(201, 41);
                    pictUpdateDis.Location = new Point(218, 41);

                    chkFailPerc.Location = new Point(27, 68);                   
                    UpDnFailPerc.Location = new Point(394, 68);
                    lblFailPerc.Location = new Point(437, 70);
                    pictFailPerc.Location = new Point(600, 72);
                    pictFailPercLock.Location = new Point(617, 72);

                    chkIgnoreErrors.Location = new Point(27, 97);                    
                    pictIgnoreErrorsHelp.Location = new Point(363, 99);
                    pictIgnoreErrorsDis.Location = new Point(380, 99);


                    chkRestoreDest.Location = new Point(27, 128);                    
                    pictRestoreHelp.Location = new Point(308, 131);
                    pictRestoreDis.Location = new Point(325, 131);

                    chk7DaysAlert.Location = new Point(27, 158);                    
                    UpDnNotify.Location = new Point(274, 158);
                    lblAlertMsg.Location = new Point(317, 160);
                    pictAlert7days.Location = new Point(350, 162);
                    pictAlertDis.Location = new Point(367, 162);

                    chkshutdown.Location = new Point(27, 186);                   
                    pictShutDownDis.Location = new Point(398, 188);

                    chkSleepMode.Location = new Point(27, 214);                   
                    pictSleepModeHelp.Location = new Point(340, 216);
                    pictSleepModDis.Location = new Point(357, 216);

                    chkMultiEngine.Location = new Point(28, 244);                    
                    pictMultiEngineHelp.Location = new Point(293, 246);
                    picMutliChunksLock.Location = new Point(310, 246);                    

                    flowPanelAllowBriveDorForProfile.Location = new Point(3, 265);
                }
                else
                {
                    // Without the extra row, auto-update becomes the top row at Y 8 and the panel
                    // is 30 pixels shorter.
                    chkoptintwrk.Visible = false;
                    pictoptintwrkUpdate.Visible = false;
                    pnlOptions.Size = new Size(797, 277);

                    chkEnableAutoUpdate.Location = new Point(27, 8);
                    pictEnableAutoUpdate.Location = new Point(201, 11);
                    pictUpdateDis.Location = new Point(218, 11);

                    chkFailPerc.Location = new Point(27, 38);                    
                    UpDnFailPerc.Location = new Point(394, 38);
                    lblFailPerc.Location = new Point(437, 40);
                    pictFailPerc.Location = new Point(600, 42);
                    pictFailPercLock.Location = new Point(617, 42);

                    chkIgnoreErrors.Location = new Point(27, 67);                    
                    pictIgnoreErrorsHelp.Location = new Point(363, 69);
                    pictIgnoreErrorsDis.Location = new Point(380, 69);
                    

                    chkRestoreDest.Location = new Point(27, 98);                   
                    pictRestoreHelp.Location = new Point(308, 101);
                    pictRestoreDis.Location = new Point(325, 101);
                    

                    chk7DaysAlert.Location = new Point(27, 128);                    
                    UpDnNotify.Location = new Point(274, 128);
                    lblAlertMsg.Location = new Point(317, 130);
                    pictAlert7days.Location = new Point(350, 132);
                    pictAlertDis.Location = new Point(367, 132);

                    chkshutdown.Location = new Point(27, 156);                    
                    pictShutDownDis.Location = new Point(398, 158);

                    chkSleepMode.Location = new Point(27, 184);
                    pictSleepModeHelp.Location = new Point(340, 186);
                    pictSleepModDis.Location = new Point(357, 186);

                    chkMultiEngine.Location = new Point(28, 204);                   
                    pictMultiEngineHelp.Location = new Point(293, 206);
                    picMutliChunksLock.Location = new Point(310, 206);
                    
                    flowPanelAllowBriveDorForProfile.Location = new Point(3, 235);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Rebuilds each row left to right, placing every control 5 pixels after the previous one's
        /// Right and keeping its Y. For example, if lblVerifyBkpSet.Right is 200,
        /// UpDownVerifySelection goes to X 205; if that control is 40 wide, lblAt goes to X 250.
        /// This replaces the fixed X values set by MakeOptNetworkVisible.
        /// </summary>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            // The order inside each chain is required, because each line reads the Right of a
            // control that the line before has just moved.
            UpDownVerifySelection.Location = new Point(lblVerifyBkpSet.Right + 5, UpDownVerifySelection.Location.Y);
            lblAt.Location = new Point(UpDownVerifySelection.Right + 5, lblAt.Location.Y);
            DTPickerVerifySelection.Location = new Point(lblAt.Right + 5, DTPickerVerifySelection.Location.Y);
            lblOR.Location = new Point(DTPickerVerifySelection.Right + 5, lblOR.Location.Y);
            btn_VerifySelectionNow.Location = new Point(lblOR.Right + 5, btn_VerifySelectionNow.Location.Y);
            pictVerifyBkpSet.Location = new Point(btn_VerifySelectionNow.Right + 5, pictVerifyBkpSet.Location.Y);
            pictVerifyLock.Location = new Point(pictVerifyBkpSet.Right + 5, pictVerifyLock.Location.Y);

            // The fail-percentage row is re-anchored on chkFailPerc.Right, so a longer checkbox
            // text pushes the spin box, label and icons to the right.
            UpDnFailPerc.Location = new Point(chkFailPerc.Right + 5, UpDnFailPerc.Location.Y);
            lblFailPerc.Location = new Point(UpDnFailPerc.Right + 5, lblFailPerc.Location.Y);
            pictFailPerc.Location = new Point(lblFailPerc.Right + 5, pictFailPerc.Location.Y);
            pictFailPercLock.Location = new Point(pictFailPerc.Right + 5, pictFailPercLock.Location.Y);

            UpDnNotify.Location = new Point(chk7DaysAlert.Right + 5, UpDnNotify.Location.Y);
            lblAlertMsg.Location = new Point(UpDnNotify.Right + 5, lblAlertMsg.Location.Y);
            pictAlert7days.Location = new Point(lblAlertMsg.Right + 5, pictAlert7days.Location.Y);
            pictAlertDis.Location = new Point(pictAlert7days.Right + 5, pictAlertDis.Location.Y);

            pictEnableAutoUpdate.Location = new Point(chkEnableAutoUpdate.Right + 5, pictEnableAutoUpdate.Location.Y);
            pictUpdateDis.Location = new Point(pictEnableAutoUpdate.Right + 5, pictUpdateDis.Location.Y);

            pictIgnoreErrorsHelp.Location = new Point(chkIgnoreErrors.Right + 5, pictIgnoreErrorsHelp.Location.Y);
            pictIgnoreErrorsDis.Location = new Point(pictIgnoreErrorsHelp.Right + 5, pictIgnoreErrorsDis.Location.Y);

            pictRestoreHelp.Location = new Point(chkRestoreDest.Right + 5, pictRestoreHelp.Location.Y);
            pictRestoreDis.Location = new Point(pictRestoreHelp.Right + 5, pictRestoreDis.Location.Y);

            pictShutDownDis.Location = new Point(chkshutdown.Right + 5, pictShutDownDis.Location.Y);

            pictSleepModeHelp.Location = new Point(chkSleepMode.Right + 5, pictSleepModeHelp.Location.Y);
            pictSleepModDis.Location = new Point(pictSleepModeHelp.Right + 5, pictSleepModDis.Location.Y);

            pictMultiEngineHelp.Location = new Point(chkMultiEngine.Right + 5, pictMultiEngineHelp.Location.Y);
            picMutliChunksLock.Location = new Point(pictMultiEngineHelp.Right + 5, picMutliChunksLock.Location.Y);

            pictMultiProfileHelp.Location = new Point(chkMultiProfile.Right + 5, pictMultiProfileHelp.Location.Y);
            allowCurrentProfLock.Location = new Point(pictMultiProfileHelp.Right + 5, allowCurrentProfLock.Location.Y);
       
        }

        #endregion

        #region Event Handlers

        #region Client Events
      
        /// <summary>
        /// Public events that let the hosting form react to changes on this page; subscribers are
        /// attached from outside the control.
        /// </summary>
        public event EventHandler LanguageChanged;
        public event ExcludeListChangedDelegate ExcludeListChanged;
        public event EventHandler NickNameUpdated;
        public event EventHandler AutomaticBkpStoppedEvent;
        #endregion
        
        #endregion

        #region Public Methods

        /// <summary>
        /// Carries status through Util.UpdateStatusEventArgs, so subscribers receive that argument
        /// type rather than plain EventArgs.
        /// </summary>
        public event EventHandler<Util.UpdateStatusEventArgs> UpdateSaveStatus;
        public event EventHandler VerifySelectionNowClicked;
        #endregion

        #region Private Methods

        /// <summary>
        /// Both panels are removed first, so repeated calls never add them twice. Re-added panels
        /// are appended after all other rows of the flow panel.
        /// </summary>
        private void UpdateEncryptionSettings()
        {
            fpnl_OuterPanel.Controls.Remove(pnlMirrRel);
            fpnl_OuterPanel.Controls.Remove(this.pnlEncryption);
            // For custom builds, the mirror panel is always shown, and the encryption panel is
            // shown only when the current user's details report bIsRsyncUser. For other builds,
            // both stay hidden and isEncryptionEnabled is false.
            if (Util.IsCustomBuildSetup == true)
            {
                isEncryptionEnabled = true;
                fpnl_OuterPanel.Controls.Add(pnlMirrRel);
                if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                    fpnl_OuterPanel.Controls.Add(this.pnlEncryption);
            }
            else
            {
                isEncryptionEnabled = false;
            }
        }
        #endregion
    }
}
