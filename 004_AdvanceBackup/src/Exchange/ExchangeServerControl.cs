/*
 * Shows either an Exchange backup page or a restore page in one Windows Forms control, chosen by
 * the flag passed to Launch. Launch stores the installed version in sExchangeVersion, which then
 * selects tree handling (2000, 2003, 2007) or list handling (2010, 2013) across the backup, save
 * and restore paths. For backup, a worker thread fetches store names while the UI thread pumps
 * messages, and picks that SaveBackupSet wrote to TmpExchangeBackupSet.txt are checked again. For
 * restore, a chosen folder's ExchBackupINI.ini fills the view, and bgRestore runs the restore with
 * an argument array whose shape depends on the version.
 */
#region Namespace
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.Threading;

using IDComponent.TCP;
using IDComponent.Utility;
using UserControls;
using UserControls.Utility;
using IDComponent.AppResource;
using ExchDBBkp;
using Microsoft.Win32;
using AdvanceBackup.Properties;


#endregion Namespace

/// <summary>
/// Container for all Exchange server controls
/// </summary>
namespace AdvanceBackup.Exchange
{
    #region ExchangeServerControl class
    /// <summary>
    /// This class has all Controls needs for Exchange application
    /// (Backup and Restore)
    /// </summary>
    public class ExchangeServerControl : UserControl
    {
        #region ExchangeServerControl Constructors and Methods
        /// <summary>
        ///  Delegate instance holds all ExchangeServerControl control method
        ///  to invoke it rigth place 
        /// </summary>
        /// <param name="serverName" type="String">
        ///     <para>
        ///     Exchange server name
        ///     </para>
        /// </param>
        /// <param name="arrData" type="Hastable">
        ///     <para>
        ///     Exchange data
        ///     </para>
        /// </param>     
        public delegate void MethodInvokerDelegate(string serverName, Hashtable arrData);
        #endregion

        /// <summary>
        /// Modes of backup
        /// </summary>
        private enum BackupType : int
        {
            /// <summary>
            /// The radio handlers store one of these values in BackupTypeValue. SaveBackupSet
            /// passes its own mode codes to WriteDestinationAndVersion: local uses LocalBackup (1),
            /// while online and both pass the literals 2 and 3.
            /// </summary>
            OnlineBackup = 0,
            LocalBackup = 1,
            Both = 2,
        }

        #region Variable Deceleration

        /// <summary>
        /// Set to OnlineBackup or LocalBackup by rbOnlineBackup_CheckedChanged and
        /// rbLocalBackup_CheckedChanged whenever the matching radio becomes checked.
        /// </summary>
        ExchangeServerControl.BackupType BackupTypeValue;

        /// <summary>
        /// ExchangeServer object to talk to ExchangeServ application
        /// and get Exchange information (backup & restore).
        /// </summary>
        ExchangeServer objExchangeServer = new ExchangeServer();
        /// <summary>
        /// Created in Launch only when the version is 2010 or 2013, so it stays null for the other
        /// versions. GetExchange2010Data and the 2010/2013 branch of bgRestore_DoWork rely on it.
        /// </summary>
        ExchangeServer2010 objExchangeServer2010;
        /// <summary>
        /// Exchange version number
        /// </summary>
        long sExchangeVersion;

        /// <summary>
        /// Backgroundworks for restore operation
        /// </summary>
        BackgroundWorker bgRestore;

        /// <summary>
        /// Handshake with the fetch threads. Launch sets it to true before starting a thread, and
        /// the thread sets it to false when the fetched hashtable is empty. If the thread throws,
        /// its empty catch leaves the flag true, so Launch does not show the not-running message.
        /// </summary>
        bool isMISrunning;
        private string ibLocalpath = string.Empty;
        /// <summary>
        /// Re-entry guard for tvExchange_AfterCheck. It is cleared only while the handler sets the
        /// parent's Checked state, so that nested AfterCheck call returns early and does not push
        /// the parent's new state down onto every sibling.
        /// </summary>
        private bool bCall = true;
        private Panel pnlExchngBakup;
        private IContainer components;
        private ListViewControl lvwExchBackup;
        private Panel pnlExchngRestore;
        private TreeView tvExchange;
        private Label lblExchName;
        private Label LBLSELECTSTOREMAILBOX;
        private Label lblTempLocation;
        private TextBox txtTempLocation;
        private Panel pnlExchRestLocal;
        private Label lblMSExchServer;
        private TextBox txtExchTmpLoc;
        private TextBox txtExchBkpDir;
        private Label lblSelectTempLoc;
        private Label lblSelBkpFolderRest;
        private Label LBLSELFOLDERMAILBOX;
        private ListViewControl lvwExchRestore;
        private TreeView tvExchRestore;
        private Label lblNote;
        private Label label10;
        private Label label9;
        private Label label8;
        private Label label7;
        private Panel pnlSelectTempLoc;
        private IDComponent.Utility.Util util;
        private Label lblRestoreProgress;
        private Label lblRestoreHints;
        private PictureBox pictExchRstHelp;
        private ToolTip toolTip1;
        private BufferedPanel pnlBackupOptions;
        private RadioButton rbBothBackup;
        private RadioButton rbLocalBackup;
        private RadioButton rbOnlineBackup;
        private PictureBox pictOnlineBkpHelp;
        private PictureBox pictLocalBkpHelp;
        private UserControls.CustomButton btnExchBkpSchNow;
        private UserControls.CustomButton btnDeleteBkpset;
        private UserControls.CustomButton btnSaveBkpset;
        private UserControls.CustomButton btnExchRestore;
        private UserControls.CustomButton btnExchBkpFolderBrowse;
        private UserControls.CustomButton btnExchRstBkpFolderBrowse;
        private UserControls.CustomButton btnExchRestTempLocBrowse;
        private PictureBox pictClusterHelp;
        private Panel pnlRestoreSettings;
        private Label lblRestoreTo;
        private TextBox txtRecDBName;
        private Label lblRecDBName;
        private RadioButton rbRecoveryDB;
        private RadioButton rbOriginalLoc;
        private ComboBox cmbLocalEncrypt;
        /// <summary>
        /// Looked up once when the type is first used. IBWININI and IBWINSERVERINI are passed as
        /// profile file names, ELMERAIDRIVE as the section for ReadUserProfile and
        /// WriteUserProfile, and IBCOMMON as a folder segment under AppDataPath.
        /// </summary>
        private static string IBWININI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
        private static string IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
        /// <summary>
        /// The folder name that btnExchRstBkpFolderBrowse_Click requires as the last segment of the
        /// chosen restore path. The comparison is exact and case-sensitive.
        /// </summary>
        private static string ELMERAIDRIVEEXCHBACKUPSET = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVEEXCHBACKUPSET");
        private static string ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
        private static string IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
        /// <summary>
        /// The path Launch reads from the APIEXCHANGE_ONLINE or APIEXCHANGE_LOCAL profile key.
        /// rbOnlineBackup_CheckedChanged puts it back into txtTempLocation each time online mode is
        /// chosen.
        /// </summary>
        private string strTempBackupLocation = string.Empty;
        #endregion Variable Deceleration

        #region Exchange event and handler
        /// <summary>
        ///  Events and delegete for ExchangeServerControl
        ///  Launch the Schedule backup window
        /// </summary>
        public event AdvancedBackup.LaunchScheduleHandler LaunchSchedulerScreen;
        /// <summary>
        /// Raised by btnDeleteBkpset_Click after a backup set has been removed, before the matching
        /// backup job is removed.
        /// </summary>
        public event AdvancedBackup.RefreshScheduleHandler RefreshSchedulerScreen;
        #endregion Exchange event and handler

        #region Constructors and Methods on load
        /// <summary>
        /// Wires the restore worker once, so each RunWorkerAsync reports through the same DoWork
        /// and RunWorkerCompleted handlers. Because the worker is created on the UI thread, its
        /// completion handler runs on that thread.
        /// </summary>
        public ExchangeServerControl()
        {
            InitializeComponent();
            bgRestore = new BackgroundWorker();
            bgRestore.DoWork += new DoWorkEventHandler(bgRestore_DoWork);
            bgRestore.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgRestore_RunWorkerCompleted);

            #region Localization
            // The designer texts are English, so controls are re-rendered from localized resources
            // only when another language is chosen.
            if (IDComponent.Localization.LocalizationResourceManager.Instance.UserChosenLanguage != "en-US")
            {
                LocalizationUtility.RenderControls(this);
            }    
            #endregion
        }

        /// <summary>
        /// Application Details
        /// </summary>
        public AppDetails ApplicationDetails { get; set; }

        /// <summary>
        /// To check before restore job started, whether restore is in progress or not
        /// </summary>
        public bool IsRestoreInProgress { get; set; }

        /// <summary>
        /// Main method calls before ExchangeServerControl loded.
        /// This will instiate Exchange application all processes.
        /// </summary>
        /// <param name="isBackup" type="Boolean">
        ///     <para>
        ///     Before initiating the Exchange application control set the 
        ///     flag wither the user whether using Backup or Restore operation
        ///     because it will use the same Control interface to display the Exchange
        ///     application.
        ///     </para>
        /// </param>
        /// <param name="IsFromLocalBackup" type="Boolean">
        ///     <para>
        ///     To differentiate Local Backup(True) /  Online Backup(False)
        ///     </para>
        /// </param>        
        public bool Launch(bool isBackup, bool IsFromLocalBackup)
        {
            // Any exception in setup makes Launch return false. The finally block resets
            // Parent.Cursor on every exit, so the control must already have a parent, and
            // ApplicationDetails must be set before the call.
            try
            {
                // Columns are cleared and rebuilt on every Launch, so calling it again does not
                // stack duplicate columns. The single backup column takes the full list width.
                lvwExchBackup.m_ListViewControl.Columns.Clear();
                lvwExchBackup.m_ListViewControl.CheckBoxes = true;
                lvwExchBackup.m_ListViewControl.Columns.Add(LocalizationUtility.GetLocalizationString("LVW_COL_DBNAME"), lvwExchBackup.m_ListViewControl.Width);

                lvwExchRestore.m_ListViewControl.Columns.Clear();
                lvwExchRestore.m_ListViewControl.CheckBoxes = true;               
                // The restore list gets four fixed-width columns (250 + 112 + 143 + 119 = 624 px).
                // FillExchangeListView fills only the first column and one empty subitem.
                lvwExchRestore.m_ListViewControl.Columns.Add(LocalizationUtility.GetLocalizationString("LVW_COL_DB_BKPFILE"), 250);
                lvwExchRestore.m_ListViewControl.Columns.Add(LocalizationUtility.GetLocalizationString("LVW_COL_DATASIZE"), 112);
                lvwExchRestore.m_ListViewControl.Columns.Add(LocalizationUtility.GetLocalizationString("LVW_COL_MOD_DATE"), 143);
                lvwExchRestore.m_ListViewControl.Columns.Add(LocalizationUtility.GetLocalizationString("LV_STATUS"), 119);
                lvwExchRestore.m_ListViewControl.HideSelection = false;

                // Handle the TCPClientWrapper.ServerStopped event  
                TCPClientWrapper.Instance.ServerStopped += new EventHandler<EventArgs>(Instance_ServerStopped);

                btnSaveBkpset.Visible = false;
                btnDeleteBkpset.Visible = false;


                // The version is read before any branch because 0 stops Launch with the
                // not-installed message. Every later branch compares against 2000, 2003, 2007,
                // 2010 or 2013.
                objExchangeServer.GetExchangeVersionInfo();
                IsRestoreInProgress = false;
                sExchangeVersion = objExchangeServer.sExchangeVersion;
                // Created before both branches because ReadUserProfile, SetStoredValues,
                // SaveBackupSet and the radio handlers all use this field.
                util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                lblSelBkpFolderRest.Text = String.Format(LocalizationUtility.GetLocalizationString("MSG_EXCH_SELECTEXCHBKPFLDR_RESTORE"), ELMERAIDRIVEEXCHBACKUPSET);
                if (sExchangeVersion == 0)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_EXCH_NOTINSTALLED"));
                    return false;
                }
                // Only 2010 and 2013 need the separate server object. GetExchange2010Data and the
                // restore worker call it for those versions.
                if (sExchangeVersion == 2010 || sExchangeVersion == 2013)
                {
                    objExchangeServer2010 = new ExchangeServer2010();
                    objExchangeServer2010.ExchVersion = sExchangeVersion;
                }

                #region Restore
                if (isBackup == false)
                {
                    pnlExchngBakup.Visible = false;
                    pnlExchngRestore.Visible = true;
                    pnlExchngRestore.BringToFront();

                    // Places the backup-folder box 5 px right of its label and stretches it to 10
                    // px short of the browse button. With designer sizes, the list's Right is 23 +
                    // 630 = 653, the button's Left is 653 − 32 = 621, the label's Right is 23 +
                    // 330 = 353, so the width is 621 − 353 − 10 = 258.
                    txtExchBkpDir.Left = lblSelBkpFolderRest.Right + 5;
                    btnExchRstBkpFolderBrowse.Left = (lvwExchRestore).Right - btnExchRstBkpFolderBrowse.Width;
                    txtExchBkpDir.Width = btnExchRstBkpFolderBrowse.Left - lblSelBkpFolderRest.Right-10;
                    txtExchTmpLoc.Width = txtExchBkpDir.Width;
                    btnExchRestTempLocBrowse.Left = btnExchRstBkpFolderBrowse.Left;
                    pictExchRstHelp.Location = new Point(btnExchRstBkpFolderBrowse.Right + 5, btnExchRstBkpFolderBrowse.Top + 5);
                    // The temp-location row is moved again after its width was copied, so its
                    // browse button follows the box's new right edge at 5 px.
                    lblSelectTempLoc.Left = 140;
                    txtExchTmpLoc.Left = lblSelectTempLoc.Right + 5;
                    btnExchRestTempLocBrowse.Left = txtExchTmpLoc.Right + 5;

                    // Each restore launch starts in original-location mode. If this changes the
                    // radio state, rbRestoreTypeCheckedChanged runs and clears both restore views.
                    rbOriginalLoc.Checked = true;

                    // Older versions restore through the tree plus a local temp location. The
                    // recovery-database panel is hidden because only the 2010/2013 branch of
                    // btnExchRestore_Click uses it.
                    if (sExchangeVersion == 2000 || sExchangeVersion == 2003 || sExchangeVersion == 2007)
                    {
                        tvExchRestore.BringToFront();
                        tvExchRestore.Visible = true;                        
                        tvExchRestore.Top = pnlSelectTempLoc.Bottom;                        
                        lvwExchRestore.Visible = false;
                        lblExchName.Visible = false;
                        lblMSExchServer.Visible = false;
                        txtExchTmpLoc.Left = lblSelectTempLoc.Right + 5;
                        btnExchRestTempLocBrowse.Left = txtExchTmpLoc.Right + 5;
                        pnlRestoreSettings.Hide();
                    }
                    else if (sExchangeVersion == 2010 || sExchangeVersion == 2013)
                    {
                        tvExchRestore.Visible = false;
                        lvwExchRestore.BringToFront();
                        lvwExchRestore.Visible = true;
                        lblExchName.Visible = true;
                        lblMSExchServer.Visible = true;
                        pnlSelectTempLoc.Visible = false;

                        // Stacks the settings panel 20 px under the folder label and the list 10
                        // px under the panel. The list height is set so it ends 7 px above the
                        // restore button.
                        pnlRestoreSettings.Top = lblSelBkpFolderRest.Bottom + 20;
                        lvwExchRestore.Top = pnlRestoreSettings.Bottom + 10;
                        lvwExchRestore.Height = btnExchRestore.Top - lvwExchRestore.Top - 7;
                        pnlRestoreSettings.Show();
                    }
                }
                #endregion
                #region Backup
                else
                {
                    string Operation = string.Empty;
                    // Reads ACCTYPE and DATACENTER from the per-user profile folder AppDataPath +
                    // IBCOMMON + "\" + trimmed user name + "\".
                    util.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\" + ApplicationDetails.UserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref Operation);
                    string ServerName = string.Empty;
                    util.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\" + ApplicationDetails.UserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "DATACENTER", ref ServerName);
                    // For account type "IBWIN" or data centre "privatecloud" (compared in lower
                    // case), the online/local options are hidden and the schedule button moves up
                    // into their space, 15 px below the panel's top.
                    if (Operation == "IBWIN" || ServerName.ToLowerInvariant() == "privatecloud")
                    {
                        this.pnlBackupOptions.Hide();
                        this.btnExchBkpSchNow.Top = this.pnlBackupOptions.Top + 15;
                    }
                    else
                    {
                        this.pnlBackupOptions.Show();
                        this.btnExchBkpSchNow.Top = this.pnlBackupOptions.Bottom + 25;
                    }
                    pnlExchngBakup.BringToFront();
                    pnlExchngBakup.Visible = true;
                    pnlExchngRestore.Visible = false;

                    lvwExchBackup.m_ListViewControl.Items.Clear();
                    tvExchange.Nodes.Clear();

                    // Lays the option row out left to right: online radio, help icon 4 px after
                    // it, local radio 120 px further, then the encrypt combo and its help icon.
                    pictOnlineBkpHelp.Left = rbOnlineBackup.Right + 4;
                    rbLocalBackup.Left = pictOnlineBkpHelp.Right + 120;
                    cmbLocalEncrypt.Left = rbLocalBackup.Right + 4;
                    pictLocalBkpHelp.Left = cmbLocalEncrypt.Right + 4;
                    cmbLocalEncrypt.SelectedIndex = 1;
                   
                    txtTempLocation.Left = lblTempLocation.Right + 5;       
                    btnExchBkpFolderBrowse.Top = txtTempLocation.Top - 1;
                    // The browse button is right-aligned to the options panel, and the path box
                    // fills the gap up to 5 px before it.
                    btnExchBkpFolderBrowse.Left = pnlBackupOptions.Right - btnExchBkpFolderBrowse.Width;
                    txtTempLocation.Width = btnExchBkpFolderBrowse.Left - txtTempLocation.Left - 5;                    

                    btnSaveBkpset.Left = this.pnlBackupOptions.Left;
                    btnDeleteBkpset.Left = btnSaveBkpset.Right + 5;
                    btnExchBkpSchNow.Left = this.pnlBackupOptions.Right - btnExchBkpSchNow.Width;

                    ibLocalpath = objExchangeServer.IBLocalpath;

                    // One chained assignment gives Save and Delete the same Top as the schedule
                    // button, which the account-type check above has already placed.
                    btnSaveBkpset.Top = btnDeleteBkpset.Top = btnExchBkpSchNow.Top;
                    Util objUtilClass = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
                    string Data = string.Empty;
                    List<string> bkpsets = new List<string>();

                    // Checking the local radio fires rbLocalBackup_CheckedChanged with the real
                    // radio as sender, and that handler sets label and path from the combo index.
                    // The PortableDrive lookup below then sets the drive path again.
                    if (IsFromLocalBackup)
                    {
                        rbLocalBackup.Checked = true;
                        string szDrive = string.Empty;
                        util.ReadUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWININI, ELMERAIDRIVE, "PortableDrive", ref szDrive);

                        if (szDrive.Length > 0)
                        {
                            // Only the first character of the stored value is kept as a drive
                            // letter. For example, "E:\Data" becomes "E", then "E:\". Browsing is
                            // disabled so the portable drive is kept.
                            szDrive = szDrive[0].ToString();
                            txtTempLocation.Text = szDrive + ":\\";
                            btnExchBkpFolderBrowse.Enabled = false;
                        }

                    }
                    else
                    {
                        rbOnlineBackup.Checked = true;
                    }

                    // The saved path is read from a different profile key for each mode:
                    // APIEXCHANGE_ONLINE or APIEXCHANGE_LOCAL.
                    if (rbOnlineBackup.Checked)
                    {
                        objUtilClass.ReadUserProfile(string.Format("{0}\\{1}", this.ApplicationDetails.AppDataPath, IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON")), "\\" + IBWININI, ELMERAIDRIVE, "APIEXCHANGE_ONLINE", ref Data);
                    }
                    else if (rbLocalBackup.Checked)
                    {
                        objUtilClass.ReadUserProfile(string.Format("{0}\\{1}", this.ApplicationDetails.AppDataPath, IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON")), "\\" + IBWININI, ELMERAIDRIVE, "APIEXCHANGE_LOCAL", ref Data);
                    }

                    // A non-empty saved path replaces whatever the radio and combo handlers put in
                    // the box, and it is kept in strTempBackupLocation so switching back to online
                    // restores it.
                    if (!string.IsNullOrEmpty(Data))
                    {
                        txtTempLocation.Text = Data;
                        strTempBackupLocation = Data;
                    }

                    Parent.Cursor = Cursors.WaitCursor;
                    /* Here we find the exchange server 2010 or 2007 or 2003 and populate 
                     the exchange server storegroup name and its name in treeview.
                     Bcoz. of exchange MIS thread we could not populate this without thread.*/
                    if (sExchangeVersion == 2003)
                    {
                        // 2003 and 2007 show the tree in place of the list. Version 2000 matches
                        // none of these three branches, so no stores are fetched for it here.
                        lvwExchBackup.Visible = false;
                        tvExchange.BringToFront();
                        tvExchange.Visible = true;
                        pictClusterHelp.Visible = false;
                        lblTempLocation.Top = tvExchange.Bottom + 10;
                        txtTempLocation.Top = tvExchange.Bottom + 10;
                        // The list and the tree share the same designer location and size (25,68,
                        // 626×250), so placing the browse button 9 px under the hidden list also
                        // puts it under the visible tree.
                        btnExchBkpFolderBrowse.Top = lvwExchBackup.Bottom+9;

                        // An IsExchange result of 0 is treated as Exchange not being installed,
                        // and Launch stops before starting the fetch thread.
                        if (objExchangeServer.IsExchange() == 0)
                        {
                            this.Cursor = Cursors.Default;
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_EXCH_NOTINSTALLED"));
                            return false;
                        }
                        isMISrunning = true;
                        // The fetch runs on its own thread while this loop pumps messages every
                        // 100 ms. A blocking Join would hang: the thread hands its result to the
                        // UI through Control.Invoke, which waits until the UI thread processes the
                        // call.
                        Thread getExchangeData = new Thread(GetExchangeData);
                        getExchangeData.Start();
                        while (getExchangeData.IsAlive)
                        {
                            Application.DoEvents();
                            Thread.Sleep(100);//wait for the data to receive from MIS.
                        }

                        // false here means the fetch returned an empty hashtable. The control's
                        // cursor is reset before the message, and the finally block resets the
                        // parent's cursor.
                        if (isMISrunning == false)
                        {
                            this.Cursor = Cursors.Default;
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BRICK_EIS_NOTRUNNING"));
                            return false;
                        }
                    }
                    else if (sExchangeVersion == 2007)
                    {
                        lvwExchBackup.Visible = false;
                        tvExchange.BringToFront();
                        tvExchange.Visible = true;
                        pictClusterHelp.Visible = false;
                        lblTempLocation.Top = tvExchange.Bottom + 10;
                        txtTempLocation.Top = tvExchange.Bottom + 10;
                        btnExchBkpFolderBrowse.Top = lvwExchBackup.Bottom + 9;                       
                        ExchangeServer2007 objExchangeserver07 = new ExchangeServer2007();

                        if (objExchangeserver07.IsExchange() == 0)
                        {
                            this.Cursor = Cursors.Default;
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_EXCH_NOTINSTALLED"));
                            return false;
                        }
                        isMISrunning = true;
                        Thread getExchangeData = new Thread(GetExchange2007Data);
                        getExchangeData.Start();
                        while (getExchangeData.IsAlive)
                        {
                            Application.DoEvents();
                            Thread.Sleep(100);//wait for the data to receive from MIS.
                        }
                        if (isMISrunning == false)
                        {
                            this.Cursor = Cursors.Default;
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BRICK_EIS_NOTRUNNING"));
                            return false;
                        }
                    }
                    else if (sExchangeVersion == 2010 || sExchangeVersion == 2013)
                    {
                        // For 2010 and 2013 the flat list is shown, the cluster help icon is
                        // visible, and the path row sits 10 px below the list. These versions skip
                        // the IsExchange check.
                        lvwExchBackup.BringToFront();
                        lvwExchBackup.Visible = true;
                        tvExchange.Visible = false;
                        pictClusterHelp.Visible = true;
                        lblTempLocation.Top = lvwExchBackup.Bottom + 10;
                        txtTempLocation.Top = lvwExchBackup.Bottom + 10;
                        btnExchBkpFolderBrowse.Top = lvwExchBackup.Bottom + 9;
                        isMISrunning = true;
                        Thread getExchangeData = new Thread(GetExchange2010Data);
                        getExchangeData.Start();
                        while (getExchangeData.IsAlive)
                        {
                            Application.DoEvents();
                            Thread.Sleep(100);//wait for the data to receive from MIS.
                        }
                        // For 2010/2013 an empty fetch is reported with the not-installed message
                        // instead of the not-running message used for older versions.
                        if (isMISrunning == false)
                        {
                            this.Cursor = Cursors.Default;
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_EXCH_NOTINSTALLED"));
                            return false;
                        }
                    }

                    Parent.Cursor = Cursors.Default;                        
                    // Reads the user's Exchange backup sets from XML. Save and Delete are shown
                    // only when the list contains an entry equal to Constants.EXCH_BKPSET.
                    bkpsets = new List<string>();
                    int type = Convert.ToInt32(BackupSetType.Exchange);
                    objUtilClass.ReadXMLBackupset(this.ApplicationDetails.UserName, ref bkpsets, type);

                    if (bkpsets.Count > 0 && bkpsets.Contains(Constants.EXCH_BKPSET))
                    {
                        this.btnSaveBkpset.Visible = true;
                        this.btnDeleteBkpset.Visible = true;
                    }
                    pictClusterHelp.Left = LBLSELECTSTOREMAILBOX.Right + 5;
                    // Runs after the fetch has filled the tree or list, because SetStoredValues
                    // can only check nodes and items that already exist.
                    SetStoredValues();
                }
                #endregion
                // Called directly so that, when online mode is active, the label, path and combo
                // state are set again after the combo's SelectedIndexChanged handler changed them
                // during setup.
                rbOnlineBackup_CheckedChanged(null, null);
                rbLocalBackup_CheckedChanged(null, null);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                Parent.Cursor = Cursors.Default;
            }
            
        }
       
        /// <summary>
        /// ServerStopped may be raised off the UI thread, so the handler queues itself on the UI
        /// thread with BeginInvoke and returns. The second call then re-enables the restore
        /// controls that btnExchRestore_Click disabled.
        /// </summary>
        private void Instance_ServerStopped(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<EventArgs>(Instance_ServerStopped), new object[] { sender, e });
                return;
            }
            this.btnExchRestore.Enabled = this.rbOriginalLoc.Enabled = rbRecoveryDB.Enabled = txtRecDBName.Enabled = true;            
            lblRestoreProgress.Visible = false;
            IsRestoreInProgress = false;
        }

        /// <summary>
        ///  Initiate the exchange thread to get data from exchange
        ///  and add treeview nodes with help of 'FillExchangeBackupTreeView' method.
        /// </summary>
        private void GetExchangeData()
        {
            // Runs on the fetch thread started by Launch. FillExchangeview fills the server name
            // and the group/store table. A non-empty table is handed to FillExchangeBackupTreeView
            // on the UI thread through Invoke. An empty table tells Launch, through isMISrunning,
            // that no data came back.
            try
            {
                string serverName = string.Empty;
                Hashtable arrData = new Hashtable();
                Application.DoEvents();
                /* Fetch the exchange 2003,2000 data form MIS */
                objExchangeServer.FillExchangeview(ref serverName, ref arrData);

                if (arrData.Count > 0)
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvokerDelegate(FillExchangeBackupTreeView), new object[] { serverName, arrData });
                    }
                    else
                    {
                        FillExchangeBackupTreeView(serverName, arrData);
                    }
                }
                else
                {
                    isMISrunning = false;
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Initiate the exchange thread to get data from exchange
        /// and add treeview nodes with help of 'FillExchangeBackupTreeView' method.
        /// </summary>
        private void GetExchange2007Data()
        {
            try
            {
                string serverName = string.Empty;
                Hashtable arrData = new Hashtable();
                Application.DoEvents();
                /* Fetch the exchange 2007 data form MIS */
                ExchangeServer2007 objExchangeserver07 = new ExchangeServer2007();
                // Same flow as GetExchangeData, but the data comes from a new ExchangeServer2007
                // instance.
                objExchangeserver07.FillExchangeTreefor2007(ref serverName, ref arrData);

                if (arrData.Count > 0)
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvokerDelegate(FillExchangeBackupTreeView), new object[] { serverName, arrData });
                    }
                    else
                    {
                        FillExchangeBackupTreeView(serverName, arrData);
                    }
                }
                else
                {
                    isMISrunning = false;
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion Constructors and Methods on load

        /// <summary>
        /// Clears both views, the three path boxes and the progress state. It also removes the
        /// ServerStopped handler that Launch added; a new delegate instance can remove it because
        /// delegates compare equal by target and method.
        /// </summary>
        public void Reset()
        {
            tvExchange.Nodes.Clear();
            tvExchRestore.Nodes.Clear();
            lvwExchBackup.m_ListViewControl.Items.Clear();
            lvwExchRestore.m_ListViewControl.Items.Clear();

            txtExchBkpDir.Text = string.Empty;
            txtExchTmpLoc.Text = string.Empty;
            txtTempLocation.Text = string.Empty;
            lblRestoreProgress.Visible = false;
            IsRestoreInProgress = false;

            // Remove the handler on cancel  
            TCPClientWrapper.Instance.ServerStopped -= new EventHandler<EventArgs>(Instance_ServerStopped);  
        }


        #region Exchange Server 2010 

        /// <summary>
        /// Initiates the exchange thread to get data from exchange
        /// and add listview items with help of 'FillExchangeBackupListView' method.
        /// </summary>
        private void GetExchange2010Data()
        {
            /* Fetch the exchange 2010,2013 data form MIS */
            try
            {
                string ServerName = "";
                Hashtable arrData = new Hashtable();
                string Error = "";
                Application.DoEvents();
                // Same worker-thread pattern as the 2003 and 2007 fetches. The table goes to
                // FillExchangeBackupListView instead of the tree.
                objExchangeServer2010.Fillexchangetreeview(ref ServerName, ref arrData, ref Error);
                if (arrData.Count > 0)
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvokerDelegate(FillExchangeBackupListView), new object[] { ServerName, arrData });
                    }
                    else
                    {
                        FillExchangeBackupListView(ServerName, arrData);
                    }
                }
                else
                {
                    isMISrunning = false;
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Fill Listview with item text exchange store
        /// </summary>
        /// <param name="servername"></param>
        /// <param name="m_ExchDb"></param>
        private void FillExchangeBackupListView(string servername, Hashtable m_ExchDb)
        {
            // Builds one checkable list row per database name. Runs on the UI thread through
            // Invoke from GetExchange2010Data. The header label uses the local machine name, not
            // the server name passed in.
            this.BringToFront();
            this.Visible = true;
            try
            {
                // A server name of "0" adds no rows, and the list stays empty.
                if (servername != "0")
                {

                    lblExchName.Text = "MS Exchange Server: " + Environment.MachineName.ToUpper();
                    object objDataTemp = m_ExchDb["EXCHDatabaseNames"];
                    if (objDataTemp != null)
                    {
                        // Names are separated by character code 8. For example, "DB01", code 8,
                        // "DB02", code 8 splits into DB01, DB02 and an empty tail, and the empty
                        // tail is skipped.
                        string[] sDBList = objDataTemp.ToString().Split((char)8);
                        for (int i = 0; i < sDBList.Length; i++)
                        {
                            if (sDBList[i] != "")
                            {
                                ListViewItem item = new ListViewItem();
                                item.Text = sDBList[i];
                                // One empty subitem is added so the row has a cell for the list's
                                // second column.
                                item.SubItems.Add("");
                                lvwExchBackup.m_ListViewControl.Items.Add(item);
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {

            }
            this.Refresh();
            this.Cursor = Cursors.Default;
        }

        #endregion Exchange Server 2010 

       
        #region Exchange Server 2007, 2003 whole part of treeview view data


        /// <summary>
        /// Fill treeview node for all exchange data view
        /// (Exchange 2007 and 2003)
        /// </summary>
        /// <param name="sServerName" type="string">
        ///     <para>
        ///     Exchange store group names
        ///     </para>
        /// </param>
        /// <param name="exchangeDataTable" type="Hastable">
        ///     <para>
        ///     Each StoreGroup hold storeroup names
        ///     The hashtable key is StroreGroup and the value is store names
        ///     holds in it.
        ///     </para>
        /// </param>
        private void FillExchangeBackupTreeView(string sServerName, Hashtable exchangeDataTable)
        {
            // Builds the backup tree as server > the EXCHAnnotName value > storage groups >
            // databases. For a table {srv: "SG1#SG2#", SG1: "Mail#Pub#", SG2: "DB3#"} the result
            // is srv > annot > SG1 (Mail, Pub) and SG2 (DB3). If a group key is absent, ToString
            // on null throws and the catch keeps the nodes built so far.
            tvExchange.Nodes.Clear();

            try
            {
                // The two top levels are tagged ROOT, so tvExchange_AfterCheck refuses to let them
                // stay checked and GetCheckedNodes never emits them.
                TreeNode RootNode = tvExchange.Nodes.Add(sServerName);
                RootNode.Tag = "ROOT";

                string exchStorageGroupsName = string.Empty;
                if (exchangeDataTable["EXCHAnnotName"] != null)
                {
                    exchStorageGroupsName = exchangeDataTable["EXCHAnnotName"].ToString();
                }

                // If EXCHAnnotName is absent, this level is added with empty text.
                TreeNode chlRoot = RootNode.Nodes.Add(exchStorageGroupsName);
                chlRoot.Tag = "ROOT";

                if (exchangeDataTable.Count > 0)
                {
                    string[] sSGList = exchangeDataTable[sServerName].ToString().Split('#');
                    foreach (string sSG in sSGList)
                    {
                        if (sSG != string.Empty)
                        {
                            // Nodes.Add(key, text) sets the node's Name to "SG". GetCheckedNodes
                            // relies on that name to choose the group format instead of the
                            // database format.
                            chlRoot.Nodes.Add("SG", sSG);
                            string[] sDBList = exchangeDataTable[sSG].ToString().Split('#');
                            foreach (string sDB in sDBList)
                            {
                                if (sDB != string.Empty)
                                {
                                    // Databases are attached to the group node just added, which
                                    // is always the last child at that moment.
                                    chlRoot.Nodes[chlRoot.Nodes.Count - 1].Nodes.Add("Databases", sDB);
                                }
                            }
                        }
                    }
                }
                // Expands only the server node, so the annotation level is visible and the groups
                // stay collapsed.
                if (tvExchange.Nodes[0].Nodes.Count > 0)
                {
                    tvExchange.Nodes[0].Expand();
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion Exchange Server 2007, 2003 whole part of treeview view data

        #region Backup Control
        /// <summary>
        /// Initiate schedule backup widnow launch with saving selected backup
        /// items in a text file(TmpExchangeBackupSet.txt).
        /// </summary>
        private void btnExchBkpSchNow_Click(object sender, EventArgs e)
        {
            // The set is saved first, so it is written even when no scheduler listener is
            // attached. The screen is launched only when saving succeeds.
            if (SaveBackupSet() && LaunchSchedulerScreen != null)
            {
                string backupSetName = IDComponent.Utility.Constants.EXCH_BKPSET;

                // Builds the same suffixed name as SaveBackupSet: EXCH_BKPSET for online, plus
                // "[Local]" or "[Both]".
                if (rbLocalBackup.Checked)
                {
                    backupSetName += "[Local]";
                }
                else if (rbBothBackup.Checked)
                {
                    backupSetName += "[Both]";
                }

                LaunchSchedulerScreen(new ScheduleEventArgs()
                {
                    BackupSet = backupSetName,
                    IsLocalBackup = rbLocalBackup.Checked,
                });
            }
        }

        /// <summary>
        /// Saving the backup set chosen by the user in a text file.
        /// </summary>
        /// <returns></returns>
        private bool SaveBackupSet()
        {
            // Checks the path, then the drive, then the selection, and stops with a message at the
            // first failure. After that it writes destination and version, the backup-set XML
            // entry and TmpExchangeBackupSet.txt. It returns true only when both writes succeed.
            string strSelectedItems = string.Empty;
            string strBackupSetName;

            try
            {
                if (txtTempLocation.Text == "")
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_EXCH_SELECTTEMPLOC"));
                    return false;
                }

                // When the drive is not ready, the first three characters of the path go into the
                // message. For "E:\Backup" that is "E:\". A path shorter than three characters
                // throws, and the catch returns false.
                if(!IDComponent.Utility.Util.IsDriveReady(txtTempLocation.Text))
                {
                    MessageBoxForm.Show(String.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_SEL_DRIVE_NOT_READY")
                    , txtTempLocation.Text.ToString().Substring(0, 3)), ELMERAIDRIVE);
                    return false;
                }

                // Tree versions serialise checked nodes with a D_ or F_ prefix. 2010 and 2013
                // serialise the checked list names.
                if (sExchangeVersion == 2000 || sExchangeVersion == 2003 || sExchangeVersion == 2007)
                {
                    strSelectedItems = this.GetCheckedNodes(tvExchange.Nodes, true);
                    string[] strSplitItems = strSelectedItems.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    // Every line, including the last, ends with a backslash and CRLF. For example,
                    // "D_srv\annot\SG1" becomes "D_srv\annot\SG1\" plus CRLF. SetStoredValues
                    // splits on exactly that sequence and then drops the two-character prefix.
                    strSelectedItems = strSplitItems.Length > 0 ? string.Join("\\" + "\r\n", strSplitItems) + "\\" + "\r\n" : string.Empty;
                }
                else if (sExchangeVersion == 2010 || sExchangeVersion == 2013)
                {
                    string[] items = lvwExchBackup.m_ListViewControl.CheckedItems.Cast<ListViewItem>().Select(lstItem => lstItem.Text).ToArray();
                    // Joined with character code 8, the same separator SetStoredValues splits on
                    // for these versions.
                    strSelectedItems = string.Join(((char)8).ToString(), items);
                }
                if (string.IsNullOrEmpty(strSelectedItems))
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_EXCH_SELECTPUBFOLDER_BKP"));
                    return false;
                }

                strBackupSetName = Constants.EXCH_BKPSET;

                if (rbLocalBackup.Checked)
                {
                    #region Warning for Encryption
                    // With encryption selected (index 1), answering No cancels the whole save and
                    // returns false.
                    if (cmbLocalEncrypt.SelectedIndex == 1
                        && MessageBoxForm.Show("Would you like to encrypt the local backup data?", MessageBoxFormButtons.YesNo) == DialogResult.No)
                    {
                        return false;
                    }
                    #endregion

                    // Local mode passes mode code 1 and adds "[Local]" to the set name. The
                    // encryption index is written to the ExchServerLocalEnc profile key only in
                    // this mode.
                    ExchangeUtil.WriteDestinationAndVersion(txtTempLocation.Text, sExchangeVersion.ToString(), (int)BackupType.LocalBackup);
                    strBackupSetName += "[Local]";
                    util.WriteUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWININI, ELMERAIDRIVE, "ExchServerLocalEnc", Convert.ToString(cmbLocalEncrypt.SelectedIndex));
                }
                else if (rbOnlineBackup.Checked)
                {
                    ExchangeUtil.WriteDestinationAndVersion(txtTempLocation.Text, sExchangeVersion.ToString(), 2);
                }
                else if (rbBothBackup.Checked)
                {
                    ExchangeUtil.WriteDestinationAndVersion(txtTempLocation.Text, sExchangeVersion.ToString(), 3);
                    strBackupSetName += "[Both]";
                }

                // The XML entry is written before the selection file, and a failure of either
                // write shows the same backup-set error and returns false.
                if (util.WriteBackupSetXML(strBackupSetName, ApplicationDetails.UserName,
                        BackupSetType.Exchange))
                {
                    if (!util.WriteFile(string.Format(@"{0}\{1}\", ApplicationDetails.AppDataPath, "IBCOMMON"), "TmpExchangeBackupSet.txt", strSelectedItems, Encoding.ASCII))
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_ERROR"));
                        return false;
                    }
                }
                else
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_ERROR"));
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any step are traced with full details and reported to the caller
                // as false, with no message box.
                util.Write_Trace("Error in SaveBackupSet. Reason : " + ex.ToString());
                return false;
            }
            return true;
        }
        #endregion

        #region Backup internal functions
        private void RecursiveNode(TreeNode node)
        {
            try
            {
                if (node.Nodes.Count > 0)
                {
                    RecursiveNode(node.Nodes[0]);
                }
            }
            catch (System.Exception)
            {
            }
        }


        /// <summary>
        /// Walks the tree depth first and emits one line per checked node, built from FullPath. For
        /// backup the line is "D_" plus the path for a group and "F_" plus the path for any other
        /// node. For restore it is the path or "parent\text", ended by character code 8.
        /// </summary>
        private string GetCheckedNodes(TreeNodeCollection tnc, bool isBackup)
        {
            StringBuilder strBuilder = new StringBuilder();
            try
            {
                foreach (TreeNode item in tnc)
                {
                    // Only checked nodes are emitted. An unchecked node still has its children
                    // visited through the recursion below.
                    if (item.Checked)
                    {
                        string currNodeText = item.FullPath.Trim();
                        if (currNodeText.Length > 0)
                        {
                            // A checked group emits one line and skips its children through
                            // continue, so "D_srv\annot\SG1" stands for the whole group.
                            if (item.Name == "SG")
                            {
                                currNodeText = isBackup ? string.Format("D_{0}", currNodeText) : string.Format("{0}{1}", currNodeText, (char)8);
                                strBuilder.AppendLine(currNodeText);
                                continue;
                            }
                            else
                            {
                                currNodeText = isBackup ? string.Format("F_{0}", currNodeText) : string.Format("{0}\\{1}{2}", item.Parent.Text, currNodeText, (char)8);
                                strBuilder.AppendLine(currNodeText);
                            }
                        }
                    }
                    // The nested result is already trimmed, and AppendLine restores one line break
                    // between it and the next sibling's line.
                    string childNodes = GetCheckedNodes(item.Nodes, true);
                    if (childNodes.Length > 0)
                    {
                        strBuilder.AppendLine(childNodes);
                    }
                }
            }
            catch (System.Exception)
            {
            }
            // Trim removes the trailing CRLF that AppendLine leaves, so an empty selection gives
            // an empty string.
            return strBuilder.ToString().Trim();
        }
        #endregion

        #region Restore Control
       
        /// <summary>
        /// Filling Exchange treeview with treenode childs for restore
        /// </summary>
        /// <param name="sServerName"></param>
        /// <param name="exchangeDataTable"></param>
        private void FillExchangeRestoreTreeView(string sServerName, Hashtable exchangeDataTable)
        {
            // Builds the restore tree under two fixed ROOT-tagged nodes. The entry for sServerName
            // lists the groups and each group's entry lists its databases, both split on character
            // code 8 instead of the '#' used by the backup tree. Groups get Name "SG" and
            // databases Name "DB", which GetCheckedChildren relies on.
            tvExchRestore.BringToFront();
            lvwExchRestore.Hide();
            try
            {
                tvExchRestore.Nodes.Clear();

                TreeNode RootNode = new TreeNode("Exchange Backupset");
                RootNode.Tag = "ROOT";
                tvExchRestore.Nodes.Add(RootNode);

                TreeNode chlRoot = new TreeNode();
                chlRoot = tvExchRestore.Nodes[0].Nodes.Add("Exchange Backupset Files");
                chlRoot.Tag = "ROOT";

                    // If the server key is absent, ToString on null throws. The catch leaves only
                    // the two fixed nodes.
                    foreach (string sSG in exchangeDataTable[sServerName].ToString().Split((char)8))
                    {
                        if (sSG != string.Empty)
                        {
                            TreeNode nodeSG = chlRoot.Nodes.Add("SG", sSG);

                            foreach (string sDB in exchangeDataTable[sSG].ToString().Split((char)8))
                            {
                                if (sDB != string.Empty)
                                {
                                    nodeSG.Nodes.Add("DB", sDB);
                                }
                            }
                        }
                    }

                // Expands both fixed levels so the groups are visible right after a folder is
                // chosen.
                if (tvExchRestore.Nodes[0].Nodes.Count > 0)
                {
                    tvExchRestore.Nodes[0].Expand();
                    tvExchRestore.Nodes[0].Nodes[0].Expand();
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Filling Exchange Listview with items for Restore Exchange 2010, 2013
        /// </summary>
        /// <param name="sServerName"></param>
        /// <param name="exchangeDataTable"></param>
        private void FillExchangeListView(string sServerName, Hashtable exchangeDataTable)
        {
            // Fills the 2010/2013 restore list from the entry keyed by the name read from the ini,
            // split on character code 8. Errors are traced, not shown to the user.
            lvwExchRestore.BringToFront();
            tvExchRestore.Hide();
            try
            {
                try
                {
                    lvwExchRestore.m_ListViewControl.Items.Clear();
                }
                catch { }

                // Original location allows several checked rows. Recovery mode turns checkboxes
                // and multi-select off, so the restore uses the single selected row as the source
                // database.
                bool isCheckBox = rbOriginalLoc.Checked ? true : false;
                lvwExchRestore.m_ListViewControl.CheckBoxes = isCheckBox;
                lvwExchRestore.m_ListViewControl.MultiSelect = isCheckBox;

                if (sServerName != "0")
                {
                    object objDataTemp = exchangeDataTable[sServerName];
                    lblExchName.Text = "MS Exchange Server: " + Environment.MachineName.ToUpper();
                    if (objDataTemp != null)
                    {
                        string[] sDBList = objDataTemp.ToString().Split((char)8);
                        for (int i = 0; i < sDBList.Length; i++)
                        {
                            if (sDBList[i] != "")
                            {
                                ListViewItem item = new ListViewItem();
                                item.Text = sDBList[i];
                                item.SubItems.Add("");
                                lvwExchRestore.m_ListViewControl.Items.Add(item);

                            }
                        }
                    }
                }


                // A lone row is preselected and focused, so recovery mode has a SelectedItems[0]
                // without a click. With more rows the user must select one.
                if (lvwExchRestore.m_ListViewControl.Items.Count == 1)
                {
                    lvwExchRestore.m_ListViewControl.Items[0].Selected = true;
                    lvwExchRestore.m_ListViewControl.Focus();
                }
            }
            catch (System.Exception ex)
            {
                new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath).Write_Trace("Error in ExchangeServerControl.FillExchangeListView: " + ex.Message.ToString());

            }
        }
        #endregion

        #region Mouse over Events
        private void btnExchBkpSchNow_MouseLeave(object sender, EventArgs e)
        {
            this.btnExchBkpSchNow.Image = AdvanceBackup.Properties.Resources.ide_btn_medium_nor;
        }

        /// <summary>
        /// Validates the selection for the current version, asks for confirmation, disables the
        /// restore controls and starts bgRestore. The argument is {backup dir, temp dir, string[]
        /// "SG\DB"} for tree versions, {backup dir, List} for original location, or {backup dir,
        /// List with one name, recovery DB name}.
        /// </summary>
        private void btnExchRestore_Click(object sender, EventArgs e)
        {
            try
            {
                string message = string.Empty;
                // For tree versions the string built here only proves something is checked. The
                // items actually restored come from GetCheckedChildren further down.
                if (sExchangeVersion == 2000 || sExchangeVersion == 2003 || sExchangeVersion == 2007)
                {
                    if (String.IsNullOrEmpty(txtExchTmpLoc.Text.Trim()))
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_EXCH_SELECT_LOCAL_RST_LOCN"));
                        return;
                    }
                    message = GetCheckedNodes(tvExchRestore.Nodes, false);
                }
                else if (sExchangeVersion == 2010 || sExchangeVersion == 2013)
                {
                    /* In restore original location CheckBox value is True.
                     When you select a Database already, you will not select some other option */
                    if (rbOriginalLoc.Checked)
                    {
                        // In original-location mode every checked row counts, and the names are
                        // joined only for the emptiness test below.
                        string[] items = lvwExchRestore.m_ListViewControl.CheckedItems.Cast<ListViewItem>().Select(lstItem => lstItem.Text).ToArray();
                        message = string.Join("\r\n", items);
                    }
                    else
                    {
                        // With no selected row, SelectedItems[0] throws and the empty catch leaves
                        // message empty. The recovery-name check still runs first, so an empty
                        // name is reported before the missing selection.
                        try
                        {
                            message = lvwExchRestore.m_ListViewControl.SelectedItems[0].Text.Trim();
                        }
                        catch { }
                        if (String.IsNullOrEmpty(txtRecDBName.Text.Trim()))
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_EXCH_REC_DB"));
                            txtRecDBName.Focus();
                            return;
                        }
                    }
                }


                if (String.IsNullOrEmpty(message))
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_EXCH_SELECTPUBFOLDER_RESTORE"));
                    return;
                }

                ExchangeRestoreSteps ExchangeRestore = new ExchangeRestoreSteps(true);
                ExchangeRestore.ExchVersion = sExchangeVersion;
                DialogResult result = DialogResult.None;

                // Original-location restores go through the ExchangeRestoreSteps dialog. Recovery
                // restores use a plain OK/Cancel confirmation. Only OK continues.
                if (rbOriginalLoc.Checked)
                {
                    result = ExchangeRestore.ShowDialog();
                }
                else
                {
                    result = MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_EXCH_RESTORE_CNF"), MessageBoxFormButtons.OKCancel);
                }

                if (result == DialogResult.OK)
                {
                    // GetExchangeStatusinfo is called before the restore only for 2000 and 2003.
                    if (sExchangeVersion == 2000 || sExchangeVersion == 2003)
                    {
                        objExchangeServer.GetExchangeStatusinfo();
                    }
                    lblRestoreProgress.Visible = true;
                    // One chained assignment disables the restore button, both restore-target
                    // radios and the name box until the worker finishes. Calling RunWorkerAsync
                    // again while the worker is busy throws InvalidOperationException.
                    this.btnExchRestore.Enabled = this.rbOriginalLoc.Enabled = rbRecoveryDB.Enabled = txtRecDBName.Enabled = false;
                    if (sExchangeVersion == 2000 || sExchangeVersion == 2003 || sExchangeVersion == 2007)
                    {
                        // Each checked database under a group node becomes "SG\DB". For example,
                        // DB1 checked under SG1 gives "SG1\DB1". Empty lines are dropped.
                        string[] subItems = GetCheckedChildren(tvExchRestore.Nodes).Trim().Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                        bgRestore.RunWorkerAsync(new Object[] { txtExchBkpDir.Text.Trim(), txtExchTmpLoc.Text.Trim(), subItems });
                    }
                    else if (sExchangeVersion == 2010 || sExchangeVersion == 2013)
                    {
                        if (rbOriginalLoc.Checked)
                        {
                            List<string> lstItems = lvwExchRestore.m_ListViewControl.CheckedItems.Cast<ListViewItem>().Select(item => item.Text).ToList();
                            bgRestore.RunWorkerAsync(new Object[] { txtExchBkpDir.Text.Trim(), lstItems });
                        }
                        else
                        {
                            message = lvwExchRestore.m_ListViewControl.SelectedItems[0].Text.Trim();
                            string RecoveryDB = txtRecDBName.Text.Trim();
                            string Version = "";
                            string DatabaseGUID = "";
                            string DbGroupGUID = "";
                            string MailStore = "";
                            bool Status = false;
                            try
                            {
                                // Looks up the named recovery database. An exception counts as not
                                // found, the same as a false return.
                                Status = Exch_db.getrecoverydatabaseguid(RecoveryDB, ref Version, ref DatabaseGUID, ref DbGroupGUID, ref MailStore);
                            }
                            catch
                            {
                            }
                            if (Status == false)
                            {
                                lblRestoreProgress.Visible = false;
                                this.btnExchRestore.Enabled = this.rbOriginalLoc.Enabled = rbRecoveryDB.Enabled = txtRecDBName.Enabled = true;
                                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_EXCH_CHECK_DB"));
                                return;
                            }
                            // The three-element array tells bgRestore_DoWork to pass the recovery
                            // database name through. The two-element array used for original
                            // location leaves it null.
                            bgRestore.RunWorkerAsync(new Object[] { txtExchBkpDir.Text.Trim(), new List<string>() { message }, RecoveryDB });
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath).Write_Trace("Error in ExchangeServerControl.btnExchRestore_Click: " + ex.ToString());
            }
        }

        #region Restore internal logic

        /// <summary>
        /// Keeps parent and child check states in sync
        /// </summary>
        private void tvExchange_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Shared by tvExchange and tvExchRestore. A ROOT-tagged node is unchecked again as
                // soon as it is checked, and the warning shows only for a mouse click. The
                // unchecking re-enters this handler and returns here because the node is now
                // unchecked.
                if (e.Node.Tag != null && string.Compare(e.Node.Tag.ToString(), "ROOT", true) == 0)
                {
                    if (e.Node.Checked)
                    {
                        if (e.Action == TreeViewAction.ByMouse)
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_INVALIDFOLDER_BKP"));
                        }
                        e.Node.Checked = false;
                    }
                    return;
                }

                // First pushes the node's state to its whole subtree. Each child change re-enters
                // this handler, which sets the child's own subtree and then its parent. The final
                // pass leaves a parent checked only when all of its children are checked.
                if (!bCall)
                    return;
                CheckChildren_ParentSelected(e.Node, e.Node.Checked);
                bCall = false;
                // Only the direct parent is evaluated, and with bCall cleared its own AfterCheck
                // returns early. For example, unchecking one database unchecks its group but keeps
                // the other databases checked. A ROOT parent that would become checked is
                // unchecked silently by the check above.
                if (e.Node.Parent != null)
                {
                    if (IsAllChildChecked(e.Node.Parent))
                        e.Node.Parent.Checked = true;
                    else
                        e.Node.Parent.Checked = false;
                }
                bCall = true;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Recursively sets every descendant to the given state, and each assignment raises
        /// AfterCheck. Nodes with blank text are skipped together with their subtrees.
        /// </summary>
        private void CheckChildren_ParentSelected(TreeNode node, bool isChecked)
        {
            try
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    if (childNode.Text.Trim() == "")//for empty node
                        continue;
                    childNode.Checked = isChecked;
                    if (childNode.Nodes.Count > 0)
                    {
                        CheckChildren_ParentSelected(childNode, isChecked);
                    }
                }

            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Whether all child nodes are checked
        /// </summary>
        /// <param name="currentNode"></param>
        /// <returns></returns>
        private bool IsAllChildChecked(TreeNode currentNode)
        {
            // Returns true for a node with no children, because the loop never finds an unchecked
            // child.
            foreach (TreeNode childNode in currentNode.Nodes)
            {
                if (!childNode.Checked)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion Restore internal logic

        /// <summary>
        /// thread execution completed before enable the ui handling events
        /// </summary>
        private void bgRestore_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {           
            // Runs on the UI thread because the worker was created there. Re-enables the controls
            // disabled by btnExchRestore_Click and clears the in-progress flag.
            this.btnExchRestore.Enabled = this.rbOriginalLoc.Enabled = rbRecoveryDB.Enabled = txtRecDBName.Enabled = true;
            lblRestoreProgress.Visible = false;
            IsRestoreInProgress = false;

            // bgRestore_DoWork assigns a bool to Result after its catch, so a failed restore also
            // shows the failure message.
            if (e.Result is bool)
            {
                if ((bool)e.Result)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_EXCH_RESTORECOMPLETE"));
                }
                else
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_EXCH_RESTOREFAILED"));
                }
            }
        }

        /// <summary>
        /// Thread start with doing Exchange restore work
        /// </summary>
        private void bgRestore_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread. Reads the backup folder's ExchBackupINI.ini into arrData,
            // then restores either each "SG\DB" item for tree versions or the list through the
            // 2010 server object, and hands success back through e.Result.
            string strLogFile = "";
            string strVersion = "";
            int Complete = 0;
            int pCount = 0;
            bool resultRstr = false;
            Hashtable arrData = new Hashtable();
            Util util = new Util(ApplicationDetails.AppDataPath,ApplicationDetails.ExePath);
            try
            {
                // Any argument other than an object array is traced and leaves the result false.
                if (e.Argument != null && e.Argument is System.Object[])
                {
                    IsRestoreInProgress = true;
                    object[] objArr = e.Argument as object[];
                    objExchangeServer.ReadExchnageBackupIni(objArr[0].ToString() + "\\ExchBackupINI.ini", ref strLogFile, ref strVersion, ref arrData);
                    util.Write_Trace("Started ExchangeServer  restore operation.");
                    if (sExchangeVersion == 2000 || sExchangeVersion == 2003 || sExchangeVersion == 2007)
                    {
                        // The third element is the string[] built from GetCheckedChildren. An
                        // empty array yields false, because resultRstr starts as "is there at
                        // least one item".
                        string[] subItems = objArr[2] as string[];
                        if (subItems != null)
                        {
                            resultRstr = subItems.Length > 0;
                            foreach (string subItem in subItems)
                            {
                                objExchangeServer.WriteExchangeProfile(ref arrData, objArr[0].ToString() + "\\", subItem, (int)sExchangeVersion, ref Complete, ref pCount);
                                // For bool, &= evaluates both sides, so every later item is still
                                // restored after a failure, but the overall result stays false.
                                // Complete and pCount are reset to 0 before the next item.
                                resultRstr &= objExchangeServer.ExchSrvrRestore(objArr[1].ToString(), objArr[0].ToString() + "\\ExchBackupINI.ini", sExchangeVersion);
                                Complete = 0;
                                pCount = 0;
                            }
                        }
                    }
                    /* Invoking Exchnage 2010 BackUpAgnet 2010 method */
                    else if (sExchangeVersion == 2010 || sExchangeVersion == 2013)
                    {
                        // Original-location arrays have only two elements, so objArr[2] throws,
                        // the empty catch leaves RecDBName null, and the restore targets the
                        // original databases.
                        string RecDBName = null;
                        try
                        {
                            RecDBName = objArr[2].ToString().Trim();
                        }
                        catch { }
                        List<string> selectedItems = objArr[1] as List<string>;
                        resultRstr = objExchangeServer2010.ExchangeRestore(selectedItems, ApplicationDetails.UserName, objArr[0].ToString(), RecDBName);
                            
                    }

                    util.Write_Trace("Completed ExchangeServer  restore operation.");
                }
                else
                {
                    util.Write_Trace("Null arguments for  bgRestore_DoWork of ExchServer.");
                }
             
           }
           catch (Exception ex)
            {
                util.Write_Trace("Error in ExchangeServerControl.bgRestore_DoWork of ExchServer: " + ex.ToString());
            }
               // Assigned after the catch, so an exception yields the value reached so far,
               // usually false.
               e.Result = resultRstr;
        }

        /// <summary>
        /// Returns one "group\database" line for each checked node whose parent is named "SG",
        /// searching the whole tree recursively. Lines for nested results are trimmed and joined
        /// with CRLF.
        /// </summary>
        private string GetCheckedChildren(TreeNodeCollection tnc)
        {
            StringBuilder strBuilder = new StringBuilder();
            try
            {
                foreach (TreeNode childItem in tnc)
                {
                    if (childItem.Checked && childItem.Parent != null && childItem.Parent.Name == "SG")
                    {
                        string childNodeText = childItem.Parent.Text + "\\" + childItem.Text;
                        strBuilder.AppendLine(childNodeText);
                    }
                    string childNodes = GetCheckedChildren(childItem.Nodes);
                    if (childNodes.Length > 0)
                    {
                        strBuilder.AppendLine(childNodes);
                    }
                }
            }
            catch (System.Exception)
            {
            }
            return strBuilder.ToString().Trim();
        }

        #endregion Restore Control

        #region UserControl Draw

        #region Private Methods

        /// <summary>
        /// Paints a rounded border for the Panel.
        /// </summary>
        private void PanelsPaint(object sender, PaintEventArgs e)
        {
            try
            {
                Graphics graph = e.Graphics;
                // Starts one pixel outside the panel on each side. DrawRoundedRectangle then
                // shrinks it by the pen width, rounded up: for a 1 px pen, (−1, −1, W+1, H+1)
                // becomes (0, 0, W−1, H−1), so the border runs along the panel's edge pixels.
                Rectangle rect = new Rectangle(-1, -1, (sender as Panel).Width + 1, (sender as Panel).Height + 1);

                Pen pen = new Pen(Color.FromArgb(120, 150, 166));

                DrawRoundedRectangle(graph, rect, 1, pen, Color.Transparent);

                pen.Dispose();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Draws rounded rectangle for the Panel.
        /// </summary>
        /// <param name="gfx">Graphics instance for drawing</param>
        /// <param name="Bounds">Bounds for Rectangle</param>
        /// <param name="CornerRadius">radius of rounded corners</param>
        /// <param name="DrawPen">Pen to Draw</param>
        /// <param name="FillColor">Color to Fill</param>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                // Insets the outline by the pen width, rounded up, and rounds the pen's line caps.
                int strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);
                DrawPen.EndCap = DrawPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;

                GraphicsPath gfxPath = new GraphicsPath();
                // Each corner arc fits in a CornerRadius×CornerRadius square, so the value acts as
                // the arc's diameter. With 1, the corners are effectively square.
                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();

                // Fills first and then strokes, so the border stays on top. With a transparent
                // fill colour only the outline is visible.
                gfx.FillPath(new SolidBrush(FillColor), gfxPath);
                gfx.DrawPath(DrawPen, gfxPath);
            }
            catch (System.Exception)
            {
            }
        }

        #endregion Private Methods

        #endregion UserControl Draw

        #region Controls
        private void lblRestoreHints_Click(object sender, EventArgs e)
        {
            // Opens the same steps dialog used before an original-location restore, built with
            // false and set to the current version. Its result is ignored.
            ExchangeRestoreSteps Restoresteps = new ExchangeRestoreSteps(false);
            Restoresteps.ExchVersion = sExchangeVersion;
            Restoresteps.ShowDialog();
        }

        

        private void pictExchRstHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // The tooltip is attached only when the icon is clicked, with the backup folder
                // name and product name put into the localized text.
                string message = string.Format(ToolTips.GetLocalizationString("MSG_HELP_BROWSE_LOCAL"), Constants.EXCH_BACKUP_FOLDER, "Exchange Server ", Util.ProductName);
                toolTip1.ToolTipTitle = string.Format(ToolTips.GetLocalizationString("MSG_HELP_TOOLTIP_TITLE"), Constants.EXCH_BACKUP_FOLDER);
                toolTip1.SetToolTip(this.pictExchRstHelp, message);
            }
            catch { }
        }

        private void Panels_MouseHover(object sender, EventArgs e)
        {
            // Hovering over either panel removes every tooltip set by the help icons, so a clicked
            // tip does not stay attached.
            toolTip1.RemoveAll();
        }

        private void btnDeleteBkpset_Click(object sender, EventArgs e)
        {
            try
            {
                // The set name is built with the same suffix rules as SaveBackupSet, so the entry
                // and job written for the current mode are the ones removed.
                string backupSetName = IDComponent.Utility.Constants.EXCH_BKPSET;

                if (rbLocalBackup.Checked)
                {
                    backupSetName += "[Local]";
                }
                else if (rbBothBackup.Checked)
                {
                    backupSetName += "[Both]";
                }

                if (MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_DELETE"), backupSetName),
                    string.Empty, MessageBoxFormButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }

                // Clears check marks in whichever backup view is visible. For the tree, only the
                // top-level nodes are set.
                if (lvwExchBackup.Visible)
                {
                    foreach (var chkItem in lvwExchBackup.m_ListViewControl.CheckedItems)
                    {
                        ((ListViewItem)chkItem).Checked = false;
                    }
                }
                else if (tvExchange.Visible)
                {
                    foreach (var chkNode in tvExchange.Nodes)
                    {
                        ((TreeNode)chkNode).Checked = false;
                    }
                }
                // The path box is cleared and the Save and Delete buttons hidden only when the set
                // was removed. The scheduler is refreshed before the job is removed.
                if (util.RemoveBackupSet(backupSetName,
                        BackupSetType.Exchange,
                        ApplicationDetails.UserName))
                {
                    txtTempLocation.Text = String.Empty;
                    btnDeleteBkpset.Visible = false;
                    btnSaveBkpset.Visible = false;

                    if (RefreshSchedulerScreen != null)
                    {
                        RefreshSchedulerScreen();
                    }

                    util.RemoveBackupJob(backupSetName,
                        BackupSetType.Exchange,
                        ApplicationDetails.UserName);
                }


            }
            catch (System.Exception)
            {
            }
        }

        private void btnSaveBkpset_Click(object sender, EventArgs e)
        {
            if (SaveBackupSet())
            {
                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_SAVE_SUCCESS"));
            }
        }

        /// <summary>
        /// Restores the items selected earlier.
        /// </summary>
        private void SetStoredValues()
        {
            // Reads TmpExchangeBackupSet.txt from the IBCOMMON folder and re-checks the listed
            // items in the backup view for the current version. A missing or empty file leaves
            // everything unchecked.
            string tmpBkpsetfile = string.Empty;

            util.Read_File_ASCII(string.Format(@"{0}\{1}\", ApplicationDetails.AppDataPath, "IBCOMMON"), "TmpExchangeBackupSet.txt", ref tmpBkpsetfile);

            if (sExchangeVersion == 2003 || sExchangeVersion == 2007 || sExchangeVersion == 2000)
            {
                // Each entry is one SaveBackupSet line without its "\" plus CRLF ending. For
                // example, "F_srv\annot\SG1\Mail" becomes "srv\annot\SG1\Mail" once the
                // two-character prefix is dropped, and CheckUncheckTree follows that path.
                string[] exchangeItems = tmpBkpsetfile.Split(new string[] { "\\" + "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string Items in exchangeItems)
                {
                    if (Items.Length > 2)
                    {
                        // Entries of two characters or fewer hold only a prefix and are skipped.
                        CheckUncheckTree(tvExchange.Nodes, Items.Substring(2).TrimEnd(new char[] { '\\' }));
                    }
                }
            }
            else if (sExchangeVersion == 2010 || sExchangeVersion == 2013)
            {
                // Names are split on character code 8 and matched exactly against row text. Names
                // with no matching row are ignored.
                string[] items = tmpBkpsetfile.Split(new string[] { ((char)8).ToString() }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < items.Length; i++)
                {
                    string item = items[i];
                    // Uses the first row whose text equals the stored name exactly, including
                    // case.
                    ListViewItem listitem = lvwExchBackup.m_ListViewControl.Items.Cast<ListViewItem>().Where(lstItem => item.Equals(lstItem.Text)).FirstOrDefault();
                    if (listitem != null)
                    {
                        listitem.Checked = true;
                    }
                }
            }
        }

        private void CheckUncheckTree(TreeNodeCollection nodes, string text)
        {
            // Walks the tree one path segment per level. At each level it uses the first node
            // whose text matches exactly, expands it and recurses with the rest of the path. At
            // the last segment it checks the node, which fires AfterCheck. If no node matches at
            // some level, nothing is checked.
            string[] nodeText = text.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (TreeNode node in nodes)
            {
                // When several siblings share the same text, break stops at the first match.
                if (node.Text.Equals(nodeText[0]))
                {
                    if (nodeText.Length > 1)
                    {
                        node.Expand();
                        CheckUncheckTree(node.Nodes, text.Substring(text.IndexOf('\\') + 1));
                        break;
                    }
                    else
                    {
                        node.Checked = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Raised with false when online mode is selected. The shown code never raises it with
        /// true.
        /// </summary>
        public event EventHandler<VersionInfoArgs> VersionInfoVisibleChanged;

        /// <summary>
        /// About 3 Modes of backup 
        /// online ,local and both
        /// </summary>
        private void rbOnlineBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // CheckedChanged fires on both checking and unchecking, so the body runs only for
                // the checked case. It locks the encrypt combo and puts back the path saved in
                // strTempBackupLocation.
                if (this.rbOnlineBackup.Checked)
                {
                    this.cmbLocalEncrypt.Enabled = false;
                    BackupTypeValue = ExchangeServerControl.BackupType.OnlineBackup;
                    lblTempLocation.Text = LocalizationUtility.GetLocalizationString("LBL_EXCH_ONLINE_BKP_PATH");
                    txtTempLocation.Left = lblTempLocation.Right + 5;
                    txtTempLocation.Width = btnExchBkpFolderBrowse.Left - txtTempLocation.Left - 5;
                    btnExchBkpFolderBrowse.Enabled = true;
                    // An empty saved path leaves the box empty, and SaveBackupSet will then ask
                    // for a location.
                    txtTempLocation.Text = string.IsNullOrEmpty(strTempBackupLocation) ? String.Empty : strTempBackupLocation;

                    if (VersionInfoVisibleChanged != null)
                    {
                        VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                    }
                }
            }
            catch 
            {
            }
        }

        private void rbLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The name test limits this handler to events from the real radio. In local mode
                // the encrypt combo is enabled and the path row is set from its index.
                if ((sender as RadioButton).Name == "rbLocalBackup" && rbLocalBackup.Checked)
                {
                    BackupTypeValue = ExchangeServerControl.BackupType.LocalBackup;
                    this.cmbLocalEncrypt.Enabled = true;
                    // Index 0 means no encryption. The portable drive letter is used as the path
                    // and browsing is locked. Index 1 clears the path and asks the user to browse.
                    if (cmbLocalEncrypt.SelectedIndex == 0)
                    {
                        lblTempLocation.Text = LocalizationUtility.GetLocalizationString("LBL_EXCH_LOCAL_BKP_PATH");
                        string szDrive = string.Empty;
                        util.ReadUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWININI, ELMERAIDRIVE, "PortableDrive", ref szDrive);

                        if (szDrive.Length > 0)
                        {
                            szDrive = szDrive[0].ToString();
                            txtTempLocation.Text = szDrive + ":\\";
                            btnExchBkpFolderBrowse.Enabled = false;
                        }

                    }
                    else
                    {
                        lblTempLocation.Text = LocalizationUtility.GetLocalizationString("LBL_EXCH_LOCAL_ENC_BKP_PATH");
                        txtTempLocation.Text = string.Empty;
                        btnExchBkpFolderBrowse.Enabled = true;
                    }
                    // The label text just changed and the label auto-sizes, so the box's left edge
                    // and width are recalculated from the label's new Right.
                    txtTempLocation.Left = lblTempLocation.Right + 5;
                    txtTempLocation.Width = btnExchBkpFolderBrowse.Left - txtTempLocation.Left - 5;
                }
            }
            catch
            {
            }

        }

        private void pictOnlineBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Attached on click only, like the other help icons. Panels_MouseHover removes it
                // again.
                toolTip1.SetToolTip(this.pictOnlineBkpHelp, IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_ADV_ONLINE_BKP"));
            }
            catch
            { }
        }

        private void pictLocalBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(this.pictLocalBkpHelp, IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_ADV_LOCAL_BKP"));
            }
            catch
            { }
        }
        #endregion Mouse over Events
        #region Browse folder

        private void btnExchBkpFolderBrowse_Click(object sender, EventArgs e)
        {
            try
            {              
                // Network drives are offered. The dialog reopens until a folder with write access
                // is chosen or the user cancels, and cancelling leaves the path box unchanged.
                LocalFolderBrowseDialog fldbrwsdlg = new LocalFolderBrowseDialog();
                fldbrwsdlg.IncludeNetworkDrive = true;
                fldbrwsdlg.Caption = LocalizationUtility.GetLocalizationString("MSG_SEL_LOCAL_DIR");
                Util objUtilClass = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                string szExchangeSelectedPath = string.Empty;
                bool isWriteable = false;

                // An OK with an empty folder reopens the dialog without a message. A non-writable
                // folder shows the permission message first.
                while (!isWriteable)
                {
                    if (fldbrwsdlg.ShowDialog() == DialogResult.OK)
                    {
                        szExchangeSelectedPath = fldbrwsdlg.SelectedFolder;

                        if (!string.IsNullOrEmpty(szExchangeSelectedPath))
                        {
                            // Only this text box is updated. strTempBackupLocation keeps the path
                            // read from the profile.
                            isWriteable = objUtilClass.ChkforWriteAccess_Folder(szExchangeSelectedPath);

                            if (!isWriteable)
                            {
                                MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), szExchangeSelectedPath), string.Empty, MessageBoxFormButtons.OK);
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                this.txtTempLocation.Text = szExchangeSelectedPath;
                
            }
            catch { }
        }

        /// <summary>
        /// Makes the user pick a folder whose last segment is ELMERAIDRIVEEXCHBACKUPSET, then reads
        /// its ExchBackupINI.ini and fills the restore tree or list. The name read as strLogFile is
        /// the key of the group or database list.
        /// </summary>
        private void btnExchRstBkpFolderBrowse_Click(object sender, EventArgs e)
        {
            string path = string.Empty;
            string selectedFolder = string.Empty;
            string strLogFile = string.Empty;
            string strVersion = string.Empty;
            string strRestart = string.Empty;

            Hashtable arrData = new Hashtable();

            try
            {
                LocalFolderBrowseDialog fldbrwsdlg = new LocalFolderBrowseDialog();
                fldbrwsdlg.IncludeNetworkDrive = true;
                fldbrwsdlg.Caption = string.Format(LocalizationUtility.GetLocalizationString("MSG_EXCH_SELECTEXCHBKPFLDR_RESTORE"), ELMERAIDRIVEEXCHBACKUPSET);
                // Select folder with specified msg
                do
                {
                    // Cancelling returns at once and leaves the earlier folder and views as they
                    // were.
                    if (fldbrwsdlg.ShowDialog() == DialogResult.OK)
                    {
                        path = fldbrwsdlg.SelectedFolder;
                    }
                    else
                    {
                        return;
                    }

                    selectedFolder = path.Trim(new char[] { '\\' });
                    // This keeps the last path segment. For "E:\data\X" it takes "\X" and then
                    // trims it to "X". The loop repeats until that name equals
                    // ELMERAIDRIVEEXCHBACKUPSET or the dialog is cancelled.
                    selectedFolder = path.Substring(path.LastIndexOf('\\'), path.Length - path.LastIndexOf('\\'));
                    selectedFolder = selectedFolder.Trim(new char[] { '\\' });

                    // A drive root such as "E:\" fails: the last segment is "\", which trims to
                    // empty, so the message shows and the dialog reopens.
                    if (selectedFolder != ELMERAIDRIVEEXCHBACKUPSET)
                    {
                        MessageBoxForm.Show(String.Format(LocalizationUtility.GetLocalizedMessage("MSG_EXCH_SELECTEXCHBKPFLDR_RESTORE"),
                            ELMERAIDRIVEEXCHBACKUPSET));
                    }
                } while (selectedFolder != ELMERAIDRIVEEXCHBACKUPSET);

                // This path is what bgRestore_DoWork later combines with "\ExchBackupINI.ini".
                txtExchBkpDir.Text = fldbrwsdlg.SelectedFolder;
                string iniFile = path + "\\ExchBackupINI.ini";
                
                lvwExchRestore.m_ListViewControl.Items.Clear();
                tvExchRestore.Nodes.Clear();

                ExchangeServer obj_ExchangeServer = new ExchangeServer();
                obj_ExchangeServer.ReadExchnageBackupIni(iniFile, ref strLogFile, ref strVersion, ref arrData);
                // Both views were cleared above, so a different folder replaces the earlier
                // contents instead of adding to them.
                if (sExchangeVersion == 2003 || sExchangeVersion == 2007 || sExchangeVersion == 2000)
                {
                    FillExchangeRestoreTreeView(strLogFile, arrData);
                }
                else if (sExchangeVersion == 2010 || sExchangeVersion == 2013)
                {
                    strRestart = string.Empty;
                    // Reads the VSS_NOSPLIT key from the EXCHDB_BACKUP section of the folder's
                    // ini.
                    util.ReadUserProfile(path, "ExchBackupINI.ini", "EXCHDB_BACKUP", "VSS_NOSPLIT", ref strRestart);
                    // Only "yes" (case-insensitive, trimmed) allows the recovery-database choice.
                    // Any other value forces original location and locks both radios.
                    if (strRestart.Trim().ToLowerInvariant() == "yes")
                    {
                        rbOriginalLoc.Enabled = rbRecoveryDB.Enabled = true;
                    }
                    else
                    {
                        rbOriginalLoc.Checked = true;
                        rbOriginalLoc.Enabled = rbRecoveryDB.Enabled = false;
                    }
                    // Forcing original location above can already refill the list through
                    // rbRestoreTypeCheckedChanged. FillExchangeListView clears the list first, so
                    // rows are not duplicated.
                    FillExchangeListView(strLogFile, arrData);
                }
                
            }
           catch { }
        }

        private void btnExchRestTempLocBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                // Browsing here sets only the temp location used by tree-version restores.
                LocalFolderBrowseDialog fldbrwsdlg = new LocalFolderBrowseDialog();
                fldbrwsdlg.Caption = LocalizationUtility.GetLocalizationString("MSG_EXCH_SELECTTEMPLOC_RESTORE");
                if (fldbrwsdlg.ShowDialog() == DialogResult.OK)
                {
                    txtExchTmpLoc.Text = fldbrwsdlg.SelectedFolder;
                }
            }
            catch { }
        }
        
        #endregion
        private void pictClusterHelp_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Storage group or Public folder Store listview fill with checked
        /// </summary>
        private void rbRestoreTypeCheckedChanged(object sender, EventArgs e)
        {
            string iniFile = string.Empty;
            string strLogFile = string.Empty;
            string strVersion = string.Empty;
            Hashtable arrData = new Hashtable();
            try
            {
                // Wired to both restore-target radios, so it runs twice per switch, once for the
                // radio being unchecked and once for the one being checked. Each run rereads the
                // ini from the chosen backup folder.
                iniFile = txtExchBkpDir.Text + "\\ExchBackupINI.ini";
                
                // Both views are cleared for every version, but only 2010 and 2013 refill anything
                // below.
                lvwExchRestore.m_ListViewControl.Items.Clear();
                tvExchRestore.Nodes.Clear();

                ExchangeServer obj_ExchangeServer = new ExchangeServer();
                obj_ExchangeServer.ReadExchnageBackupIni(iniFile, ref strLogFile, ref strVersion, ref arrData);
                if (sExchangeVersion == 2010 || sExchangeVersion == 2013)
                {
                    FillExchangeListView(strLogFile, arrData);
                    // Original location clears and locks the recovery-name box. Recovery mode
                    // unlocks it. FillExchangeListView has already set checkbox or single-select
                    // mode from the same radio.
                    if (rbOriginalLoc.Checked)
                    {
                        txtRecDBName.Text = string.Empty;
                        txtRecDBName.Enabled = false;
                    }
                    else
                    {
                        txtRecDBName.Enabled = true;
                    }
                }
            }
            catch { }
        }

        private void cmbLocalEncrypt_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Applies the same label, path and browse rules as the local branch of
                // rbLocalBackup_CheckedChanged. It runs on any index change, including while
                // online mode is checked.
                if (cmbLocalEncrypt.SelectedIndex == 0)
                {
                    lblTempLocation.Text = LocalizationUtility.GetLocalizationString("LBL_EXCH_LOCAL_BKP_PATH");
                    string szDrive = string.Empty;
                    util.ReadUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWININI, ELMERAIDRIVE, "PortableDrive", ref szDrive);

                    if (szDrive.Length > 0)
                    {
                        szDrive = szDrive[0].ToString();
                        txtTempLocation.Text = szDrive + ":\\";
                        btnExchBkpFolderBrowse.Enabled = false;
                    }

                }
                else
                {
                    lblTempLocation.Text = LocalizationUtility.GetLocalizationString("LBL_EXCH_LOCAL_ENC_BKP_PATH");
                    txtTempLocation.Text = string.Empty;
                    btnExchBkpFolderBrowse.Enabled = true;
                }
                txtTempLocation.Left = lblTempLocation.Right + 5;
                txtTempLocation.Width = btnExchBkpFolderBrowse.Left - txtTempLocation.Left - 5;
            }
            catch
            {
            }
        }
        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container holds toolTip1, so disposing it also disposes the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExchangeServerControl));
            this.pnlExchngBakup = new System.Windows.Forms.Panel();
            this.pictClusterHelp = new System.Windows.Forms.PictureBox();
            this.btnExchBkpFolderBrowse = new UserControls.CustomButton();
            this.pnlBackupOptions = new UserControls.BufferedPanel();
            this.cmbLocalEncrypt = new System.Windows.Forms.ComboBox();
            this.pictOnlineBkpHelp = new System.Windows.Forms.PictureBox();
            this.pictLocalBkpHelp = new System.Windows.Forms.PictureBox();
            this.rbBothBackup = new System.Windows.Forms.RadioButton();
            this.rbLocalBackup = new System.Windows.Forms.RadioButton();
            this.rbOnlineBackup = new System.Windows.Forms.RadioButton();
            this.btnSaveBkpset = new UserControls.CustomButton();
            this.btnDeleteBkpset = new UserControls.CustomButton();
            this.btnExchBkpSchNow = new UserControls.CustomButton();
            this.lblExchName = new System.Windows.Forms.Label();
            this.LBLSELECTSTOREMAILBOX = new System.Windows.Forms.Label();
            this.lblTempLocation = new System.Windows.Forms.Label();
            this.txtTempLocation = new System.Windows.Forms.TextBox();
            this.lvwExchBackup = new UserControls.ListViewControl();
            this.tvExchange = new System.Windows.Forms.TreeView();
            this.pnlExchngRestore = new System.Windows.Forms.Panel();
            this.lblRestoreHints = new System.Windows.Forms.Label();
            this.lblRestoreProgress = new System.Windows.Forms.Label();
            this.btnExchRestore = new UserControls.CustomButton();
            this.pnlExchRestLocal = new System.Windows.Forms.Panel();
            this.pnlRestoreSettings = new System.Windows.Forms.Panel();
            this.rbRecoveryDB = new System.Windows.Forms.RadioButton();
            this.rbOriginalLoc = new System.Windows.Forms.RadioButton();
            this.lblRecDBName = new System.Windows.Forms.Label();
            this.lblRestoreTo = new System.Windows.Forms.Label();
            this.txtRecDBName = new System.Windows.Forms.TextBox();
            this.btnExchRstBkpFolderBrowse = new UserControls.CustomButton();
            this.pictExchRstHelp = new System.Windows.Forms.PictureBox();
            this.pnlSelectTempLoc = new System.Windows.Forms.Panel();
            this.btnExchRestTempLocBrowse = new UserControls.CustomButton();
            this.lblMSExchServer = new System.Windows.Forms.Label();
            this.lblSelectTempLoc = new System.Windows.Forms.Label();
            this.txtExchTmpLoc = new System.Windows.Forms.TextBox();
            this.txtExchBkpDir = new System.Windows.Forms.TextBox();
            this.lblSelBkpFolderRest = new System.Windows.Forms.Label();
            this.LBLSELFOLDERMAILBOX = new System.Windows.Forms.Label();
            this.lvwExchRestore = new UserControls.ListViewControl();
            this.tvExchRestore = new System.Windows.Forms.TreeView();
            this.lblNote = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlExchngBakup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictClusterHelp)).BeginInit();
            this.pnlBackupOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).BeginInit();
            this.pnlExchngRestore.SuspendLayout();
            this.pnlExchRestLocal.SuspendLayout();
            this.pnlRestoreSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictExchRstHelp)).BeginInit();
            this.pnlSelectTempLoc.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlExchngBakup
            // 
            this.pnlExchngBakup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlExchngBakup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(239)))), ((int)(((byte)(246)))));
            this.pnlExchngBakup.Controls.Add(this.pictClusterHelp);
            this.pnlExchngBakup.Controls.Add(this.btnExchBkpFolderBrowse);
            this.pnlExchngBakup.Controls.Add(this.pnlBackupOptions);
            this.pnlExchngBakup.Controls.Add(this.btnSaveBkpset);
            this.pnlExchngBakup.Controls.Add(this.btnDeleteBkpset);
            this.pnlExchngBakup.Controls.Add(this.btnExchBkpSchNow);
            this.pnlExchngBakup.Controls.Add(this.lblExchName);
            this.pnlExchngBakup.Controls.Add(this.LBLSELECTSTOREMAILBOX);
            this.pnlExchngBakup.Controls.Add(this.lblTempLocation);
            this.pnlExchngBakup.Controls.Add(this.txtTempLocation);
            this.pnlExchngBakup.Controls.Add(this.lvwExchBackup);
            this.pnlExchngBakup.Controls.Add(this.tvExchange);
            this.pnlExchngBakup.Location = new System.Drawing.Point(14, 9);
            this.pnlExchngBakup.Name = "pnlExchngBakup";
            this.pnlExchngBakup.Size = new System.Drawing.Size(677, 453);
            this.pnlExchngBakup.TabIndex = 2;
            // 
            // pictClusterHelp
            // 
            this.pictClusterHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictClusterHelp.Location = new System.Drawing.Point(479, 21);
            this.pictClusterHelp.Name = "pictClusterHelp";
            this.pictClusterHelp.Size = new System.Drawing.Size(13, 13);
            this.pictClusterHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictClusterHelp.TabIndex = 115;
            this.pictClusterHelp.TabStop = false;
            this.pictClusterHelp.Click += new System.EventHandler(this.pictClusterHelp_Click);
            // 
            // btnExchBkpFolderBrowse
            // 
            this.btnExchBkpFolderBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExchBkpFolderBrowse.BackColor = System.Drawing.Color.Transparent;
            this.btnExchBkpFolderBrowse.BorderThicknes = 0;
            this.btnExchBkpFolderBrowse.CornerRadius.All = 4;
            this.btnExchBkpFolderBrowse.CornerRadius.BottomLeft = 4;
            this.btnExchBkpFolderBrowse.CornerRadius.BottomRight = 4;
            this.btnExchBkpFolderBrowse.CornerRadius.TopLeft = 4;
            this.btnExchBkpFolderBrowse.CornerRadius.TopRight = 4;
            this.btnExchBkpFolderBrowse.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnExchBkpFolderBrowse.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnExchBkpFolderBrowse.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnExchBkpFolderBrowse.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnExchBkpFolderBrowse.CustomStyle.EndPoint1 = 0;
            this.btnExchBkpFolderBrowse.CustomStyle.EndPoint2 = 0;
            this.btnExchBkpFolderBrowse.CustomStyle.HasMultiColor = false;
            this.btnExchBkpFolderBrowse.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnExchBkpFolderBrowse.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnExchBkpFolderBrowse.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnExchBkpFolderBrowse.FlatAppearance.BorderSize = 0;
            this.btnExchBkpFolderBrowse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExchBkpFolderBrowse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExchBkpFolderBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExchBkpFolderBrowse.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnExchBkpFolderBrowse.ForeColor = System.Drawing.Color.White;
            this.btnExchBkpFolderBrowse.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnExchBkpFolderBrowse.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnExchBkpFolderBrowse.ImageStyle.ShowImage = false;
            this.btnExchBkpFolderBrowse.Location = new System.Drawing.Point(637, 326);
            this.btnExchBkpFolderBrowse.Name = "btnExchBkpFolderBrowse";
            this.btnExchBkpFolderBrowse.Size = new System.Drawing.Size(32, 22);
            this.btnExchBkpFolderBrowse.TabIndex = 113;
            this.btnExchBkpFolderBrowse.Text = ". . .";
            this.btnExchBkpFolderBrowse.UseVisualStyleBackColor = false;
            this.btnExchBkpFolderBrowse.Click += new System.EventHandler(this.btnExchBkpFolderBrowse_Click);
            // 
            // pnlBackupOptions
            // 
            this.pnlBackupOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBackupOptions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(214)))), ((int)(((byte)(228)))));
            this.pnlBackupOptions.Controls.Add(this.cmbLocalEncrypt);
            this.pnlBackupOptions.Controls.Add(this.pictOnlineBkpHelp);
            this.pnlBackupOptions.Controls.Add(this.pictLocalBkpHelp);
            this.pnlBackupOptions.Controls.Add(this.rbBothBackup);
            this.pnlBackupOptions.Controls.Add(this.rbLocalBackup);
            this.pnlBackupOptions.Controls.Add(this.rbOnlineBackup);
            this.pnlBackupOptions.Location = new System.Drawing.Point(25, 362);
            this.pnlBackupOptions.Name = "pnlBackupOptions";
            this.pnlBackupOptions.Size = new System.Drawing.Size(626, 29);
            this.pnlBackupOptions.TabIndex = 112;
            this.pnlBackupOptions.MouseHover += new System.EventHandler(this.Panels_MouseHover);
            // 
            // cmbLocalEncrypt
            // 
            this.cmbLocalEncrypt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocalEncrypt.FormattingEnabled = true;
            this.cmbLocalEncrypt.Items.AddRange(new object[] {
            "Do not encrypt local backup data",
            "Encrypt local backup data"});
            this.cmbLocalEncrypt.Location = new System.Drawing.Point(347, 4);
            this.cmbLocalEncrypt.Margin = new System.Windows.Forms.Padding(6, 3, 2, 3);
            this.cmbLocalEncrypt.Name = "cmbLocalEncrypt";
            this.cmbLocalEncrypt.Size = new System.Drawing.Size(189, 21);
            this.cmbLocalEncrypt.TabIndex = 59;
            this.cmbLocalEncrypt.SelectedIndexChanged += new System.EventHandler(this.cmbLocalEncrypt_SelectedIndexChanged);
            // 
            // pictOnlineBkpHelp
            // 
            this.pictOnlineBkpHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictOnlineBkpHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictOnlineBkpHelp.Image")));
            this.pictOnlineBkpHelp.Location = new System.Drawing.Point(112, 8);
            this.pictOnlineBkpHelp.Name = "pictOnlineBkpHelp";
            this.pictOnlineBkpHelp.Size = new System.Drawing.Size(13, 13);
            this.pictOnlineBkpHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictOnlineBkpHelp.TabIndex = 57;
            this.pictOnlineBkpHelp.TabStop = false;
            this.pictOnlineBkpHelp.Click += new System.EventHandler(this.pictOnlineBkpHelp_Click);
            // 
            // pictLocalBkpHelp
            // 
            this.pictLocalBkpHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictLocalBkpHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictLocalBkpHelp.Image")));
            this.pictLocalBkpHelp.Location = new System.Drawing.Point(347, 8);
            this.pictLocalBkpHelp.Name = "pictLocalBkpHelp";
            this.pictLocalBkpHelp.Size = new System.Drawing.Size(13, 13);
            this.pictLocalBkpHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictLocalBkpHelp.TabIndex = 56;
            this.pictLocalBkpHelp.TabStop = false;
            this.pictLocalBkpHelp.Click += new System.EventHandler(this.pictLocalBkpHelp_Click);
            // 
            // rbBothBackup
            // 
            this.rbBothBackup.AutoSize = true;
            this.rbBothBackup.Location = new System.Drawing.Point(570, 6);
            this.rbBothBackup.Name = "rbBothBackup";
            this.rbBothBackup.Size = new System.Drawing.Size(47, 17);
            this.rbBothBackup.TabIndex = 4;
            this.rbBothBackup.Text = "Both";
            this.rbBothBackup.UseVisualStyleBackColor = true;
            this.rbBothBackup.Visible = false;
            // 
            // rbLocalBackup
            // 
            this.rbLocalBackup.AutoSize = true;
            this.rbLocalBackup.Location = new System.Drawing.Point(250, 6);
            this.rbLocalBackup.Name = "rbLocalBackup";
            this.rbLocalBackup.Size = new System.Drawing.Size(91, 17);
            this.rbLocalBackup.TabIndex = 3;
            this.rbLocalBackup.Text = "Local Backup";
            this.rbLocalBackup.UseVisualStyleBackColor = true;
            this.rbLocalBackup.CheckedChanged += new System.EventHandler(this.rbLocalBackup_CheckedChanged);
            // 
            // rbOnlineBackup
            // 
            this.rbOnlineBackup.AutoSize = true;
            this.rbOnlineBackup.Checked = true;
            this.rbOnlineBackup.Location = new System.Drawing.Point(11, 6);
            this.rbOnlineBackup.Name = "rbOnlineBackup";
            this.rbOnlineBackup.Size = new System.Drawing.Size(95, 17);
            this.rbOnlineBackup.TabIndex = 2;
            this.rbOnlineBackup.TabStop = true;
            this.rbOnlineBackup.Text = "Online Backup";
            this.rbOnlineBackup.UseVisualStyleBackColor = true;
            this.rbOnlineBackup.CheckedChanged += new System.EventHandler(this.rbOnlineBackup_CheckedChanged);
            // 
            // btnSaveBkpset
            // 
            this.btnSaveBkpset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveBkpset.AutoSize = true;
            this.btnSaveBkpset.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSaveBkpset.BackColor = System.Drawing.Color.Transparent;
            this.btnSaveBkpset.BorderThicknes = 0;
            this.btnSaveBkpset.CornerRadius.All = 4;
            this.btnSaveBkpset.CornerRadius.BottomLeft = 4;
            this.btnSaveBkpset.CornerRadius.BottomRight = 4;
            this.btnSaveBkpset.CornerRadius.TopLeft = 4;
            this.btnSaveBkpset.CornerRadius.TopRight = 4;
            this.btnSaveBkpset.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSaveBkpset.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnSaveBkpset.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnSaveBkpset.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnSaveBkpset.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnSaveBkpset.CustomStyle.EndPoint1 = 0;
            this.btnSaveBkpset.CustomStyle.EndPoint2 = 0;
            this.btnSaveBkpset.CustomStyle.HasMultiColor = false;
            this.btnSaveBkpset.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnSaveBkpset.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnSaveBkpset.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.btnSaveBkpset.FlatAppearance.BorderSize = 0;
            this.btnSaveBkpset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSaveBkpset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSaveBkpset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveBkpset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnSaveBkpset.ForeColor = System.Drawing.SystemColors.Window;
            this.btnSaveBkpset.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnSaveBkpset.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnSaveBkpset.ImageStyle.ShowImage = false;
            this.btnSaveBkpset.Location = new System.Drawing.Point(24, 410);
            this.btnSaveBkpset.MinimumSize = new System.Drawing.Size(65, 27);
            this.btnSaveBkpset.Name = "btnSaveBkpset";
            this.btnSaveBkpset.Size = new System.Drawing.Size(65, 27);
            this.btnSaveBkpset.TabIndex = 102;
            this.btnSaveBkpset.Text = "&Save";
            this.btnSaveBkpset.UseVisualStyleBackColor = false;
            this.btnSaveBkpset.Visible = false;
            this.btnSaveBkpset.Click += new System.EventHandler(this.btnSaveBkpset_Click);
            // 
            // btnDeleteBkpset
            // 
            this.btnDeleteBkpset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDeleteBkpset.AutoSize = true;
            this.btnDeleteBkpset.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnDeleteBkpset.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteBkpset.BorderThicknes = 0;
            this.btnDeleteBkpset.CornerRadius.All = 4;
            this.btnDeleteBkpset.CornerRadius.BottomLeft = 4;
            this.btnDeleteBkpset.CornerRadius.BottomRight = 4;
            this.btnDeleteBkpset.CornerRadius.TopLeft = 4;
            this.btnDeleteBkpset.CornerRadius.TopRight = 4;
            this.btnDeleteBkpset.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnDeleteBkpset.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnDeleteBkpset.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnDeleteBkpset.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnDeleteBkpset.CustomStyle.EndPoint1 = 0;
            this.btnDeleteBkpset.CustomStyle.EndPoint2 = 0;
            this.btnDeleteBkpset.CustomStyle.HasMultiColor = false;
            this.btnDeleteBkpset.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnDeleteBkpset.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnDeleteBkpset.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnDeleteBkpset.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.btnDeleteBkpset.FlatAppearance.BorderSize = 0;
            this.btnDeleteBkpset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteBkpset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteBkpset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteBkpset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnDeleteBkpset.ForeColor = System.Drawing.SystemColors.Window;
            this.btnDeleteBkpset.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnDeleteBkpset.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnDeleteBkpset.ImageStyle.ShowImage = false;
            this.btnDeleteBkpset.Location = new System.Drawing.Point(94, 410);
            this.btnDeleteBkpset.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnDeleteBkpset.MinimumSize = new System.Drawing.Size(120, 27);
            this.btnDeleteBkpset.Name = "btnDeleteBkpset";
            this.btnDeleteBkpset.Size = new System.Drawing.Size(120, 27);
            this.btnDeleteBkpset.TabIndex = 101;
            this.btnDeleteBkpset.Text = "&Delete Backupset";
            this.btnDeleteBkpset.UseVisualStyleBackColor = false;
            this.btnDeleteBkpset.Visible = false;
            this.btnDeleteBkpset.Click += new System.EventHandler(this.btnDeleteBkpset_Click);
            // 
            // btnExchBkpSchNow
            // 
            this.btnExchBkpSchNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExchBkpSchNow.AutoSize = true;
            this.btnExchBkpSchNow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnExchBkpSchNow.BackColor = System.Drawing.Color.Transparent;
            this.btnExchBkpSchNow.BorderThicknes = 0;
            this.btnExchBkpSchNow.CornerRadius.All = 4;
            this.btnExchBkpSchNow.CornerRadius.BottomLeft = 4;
            this.btnExchBkpSchNow.CornerRadius.BottomRight = 4;
            this.btnExchBkpSchNow.CornerRadius.TopLeft = 4;
            this.btnExchBkpSchNow.CornerRadius.TopRight = 4;
            this.btnExchBkpSchNow.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnExchBkpSchNow.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnExchBkpSchNow.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnExchBkpSchNow.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnExchBkpSchNow.CustomStyle.EndPoint1 = 0;
            this.btnExchBkpSchNow.CustomStyle.EndPoint2 = 0;
            this.btnExchBkpSchNow.CustomStyle.HasMultiColor = false;
            this.btnExchBkpSchNow.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnExchBkpSchNow.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnExchBkpSchNow.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.btnExchBkpSchNow.FlatAppearance.BorderSize = 0;
            this.btnExchBkpSchNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExchBkpSchNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExchBkpSchNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExchBkpSchNow.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnExchBkpSchNow.ForeColor = System.Drawing.SystemColors.Window;
            this.btnExchBkpSchNow.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnExchBkpSchNow.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnExchBkpSchNow.ImageStyle.ShowImage = false;
            this.btnExchBkpSchNow.Location = new System.Drawing.Point(545, 412);
            this.btnExchBkpSchNow.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnExchBkpSchNow.MinimumSize = new System.Drawing.Size(110, 27);
            this.btnExchBkpSchNow.Name = "btnExchBkpSchNow";
            this.btnExchBkpSchNow.Size = new System.Drawing.Size(110, 27);
            this.btnExchBkpSchNow.TabIndex = 87;
            this.btnExchBkpSchNow.Text = "Schedule &Now";
            this.btnExchBkpSchNow.UseVisualStyleBackColor = true;
            this.btnExchBkpSchNow.Click += new System.EventHandler(this.btnExchBkpSchNow_Click);
            // 
            // lblExchName
            // 
            this.lblExchName.AutoSize = true;
            this.lblExchName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblExchName.Location = new System.Drawing.Point(22, 47);
            this.lblExchName.Name = "lblExchName";
            this.lblExchName.Size = new System.Drawing.Size(128, 15);
            this.lblExchName.TabIndex = 82;
            this.lblExchName.Text = "MS Exchange Server:";
            // 
            // LBLSELECTSTOREMAILBOX
            // 
            this.LBLSELECTSTOREMAILBOX.AutoSize = true;
            this.LBLSELECTSTOREMAILBOX.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLSELECTSTOREMAILBOX.Location = new System.Drawing.Point(22, 21);
            this.LBLSELECTSTOREMAILBOX.Name = "LBLSELECTSTOREMAILBOX";
            this.LBLSELECTSTOREMAILBOX.Size = new System.Drawing.Size(451, 15);
            this.LBLSELECTSTOREMAILBOX.TabIndex = 84;
            this.LBLSELECTSTOREMAILBOX.Text = "Select the Public Folder Store / Mailbox stores to be backed up to your account";
            // 
            // lblTempLocation
            // 
            this.lblTempLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTempLocation.AutoSize = true;
            this.lblTempLocation.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTempLocation.Location = new System.Drawing.Point(23, 330);
            this.lblTempLocation.Name = "lblTempLocation";
            this.lblTempLocation.Size = new System.Drawing.Size(217, 15);
            this.lblTempLocation.TabIndex = 81;
            this.lblTempLocation.Text = "Exchange Server local backup location";
            // 
            // txtTempLocation
            // 
            this.txtTempLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTempLocation.BackColor = System.Drawing.Color.White;
            this.txtTempLocation.Location = new System.Drawing.Point(238, 328);
            this.txtTempLocation.Name = "txtTempLocation";
            this.txtTempLocation.ReadOnly = true;
            this.txtTempLocation.Size = new System.Drawing.Size(403, 20);
            this.txtTempLocation.TabIndex = 80;
            // 
            // lvwExchBackup
            // 
            this.lvwExchBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwExchBackup.ChkSelectAll = false;
            this.lvwExchBackup.EnableDynamicColumns = true;
            this.lvwExchBackup.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvwExchBackup.IsSorting = false;
            this.lvwExchBackup.Location = new System.Drawing.Point(25, 68);
            this.lvwExchBackup.Name = "lvwExchBackup";
            this.lvwExchBackup.Size = new System.Drawing.Size(626, 250);
            this.lvwExchBackup.TabIndex = 88;
            // 
            // tvExchange
            // 
            this.tvExchange.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvExchange.CheckBoxes = true;
            this.tvExchange.Location = new System.Drawing.Point(25, 68);
            this.tvExchange.Name = "tvExchange";
            this.tvExchange.Size = new System.Drawing.Size(626, 250);
            this.tvExchange.TabIndex = 79;
            this.tvExchange.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvExchange_AfterCheck);
            // 
            // pnlExchngRestore
            // 
            this.pnlExchngRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlExchngRestore.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(239)))), ((int)(((byte)(246)))));
            this.pnlExchngRestore.Controls.Add(this.lblRestoreHints);
            this.pnlExchngRestore.Controls.Add(this.lblRestoreProgress);
            this.pnlExchngRestore.Controls.Add(this.btnExchRestore);
            this.pnlExchngRestore.Controls.Add(this.pnlExchRestLocal);
            this.pnlExchngRestore.Location = new System.Drawing.Point(14, 9);
            this.pnlExchngRestore.Name = "pnlExchngRestore";
            this.pnlExchngRestore.Size = new System.Drawing.Size(677, 453);
            this.pnlExchngRestore.TabIndex = 3;
            // 
            // lblRestoreHints
            // 
            this.lblRestoreHints.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRestoreHints.AutoSize = true;
            this.lblRestoreHints.BackColor = System.Drawing.Color.Transparent;
            this.lblRestoreHints.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblRestoreHints.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblRestoreHints.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(143)))), ((int)(((byte)(201)))));
            this.lblRestoreHints.Location = new System.Drawing.Point(19, 404);
            this.lblRestoreHints.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblRestoreHints.Name = "lblRestoreHints";
            this.lblRestoreHints.Size = new System.Drawing.Size(92, 14);
            this.lblRestoreHints.TabIndex = 97;
            this.lblRestoreHints.Text = "How to Restore";
            this.lblRestoreHints.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblRestoreHints.Click += new System.EventHandler(this.lblRestoreHints_Click);
            // 
            // lblRestoreProgress
            // 
            this.lblRestoreProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRestoreProgress.AutoSize = true;
            this.lblRestoreProgress.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.lblRestoreProgress.ForeColor = System.Drawing.Color.Red;
            this.lblRestoreProgress.Location = new System.Drawing.Point(23, 424);
            this.lblRestoreProgress.Name = "lblRestoreProgress";
            this.lblRestoreProgress.Size = new System.Drawing.Size(266, 15);
            this.lblRestoreProgress.TabIndex = 96;
            this.lblRestoreProgress.Text = "Restore operation is in progress, please wait ...";
            this.lblRestoreProgress.Visible = false;
            // 
            // btnExchRestore
            // 
            this.btnExchRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExchRestore.AutoSize = true;
            this.btnExchRestore.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnExchRestore.BackColor = System.Drawing.Color.Transparent;
            this.btnExchRestore.BorderThicknes = 0;
            this.btnExchRestore.CornerRadius.All = 4;
            this.btnExchRestore.CornerRadius.BottomLeft = 4;
            this.btnExchRestore.CornerRadius.BottomRight = 4;
            this.btnExchRestore.CornerRadius.TopLeft = 4;
            this.btnExchRestore.CornerRadius.TopRight = 4;
            this.btnExchRestore.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnExchRestore.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnExchRestore.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnExchRestore.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnExchRestore.CustomStyle.EndPoint1 = 0;
            this.btnExchRestore.CustomStyle.EndPoint2 = 0;
            this.btnExchRestore.CustomStyle.HasMultiColor = false;
            this.btnExchRestore.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnExchRestore.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnExchRestore.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnExchRestore.FlatAppearance.BorderSize = 0;
            this.btnExchRestore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExchRestore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExchRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExchRestore.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnExchRestore.ForeColor = System.Drawing.SystemColors.Window;
            this.btnExchRestore.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnExchRestore.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnExchRestore.ImageStyle.ShowImage = false;
            this.btnExchRestore.Location = new System.Drawing.Point(576, 400);
            this.btnExchRestore.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnExchRestore.MinimumSize = new System.Drawing.Size(80, 27);
            this.btnExchRestore.Name = "btnExchRestore";
            this.btnExchRestore.Size = new System.Drawing.Size(80, 27);
            this.btnExchRestore.TabIndex = 91;
            this.btnExchRestore.Text = "&Restore";
            this.btnExchRestore.UseVisualStyleBackColor = true;
            this.btnExchRestore.Click += new System.EventHandler(this.btnExchRestore_Click);
            // 
            // pnlExchRestLocal
            // 
            this.pnlExchRestLocal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlExchRestLocal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(239)))), ((int)(((byte)(246)))));
            this.pnlExchRestLocal.Controls.Add(this.pnlRestoreSettings);
            this.pnlExchRestLocal.Controls.Add(this.btnExchRstBkpFolderBrowse);
            this.pnlExchRestLocal.Controls.Add(this.pictExchRstHelp);
            this.pnlExchRestLocal.Controls.Add(this.pnlSelectTempLoc);
            this.pnlExchRestLocal.Controls.Add(this.txtExchBkpDir);
            this.pnlExchRestLocal.Controls.Add(this.lblSelBkpFolderRest);
            this.pnlExchRestLocal.Controls.Add(this.LBLSELFOLDERMAILBOX);
            this.pnlExchRestLocal.Controls.Add(this.lvwExchRestore);
            this.pnlExchRestLocal.Controls.Add(this.tvExchRestore);
            this.pnlExchRestLocal.Location = new System.Drawing.Point(2, 0);
            this.pnlExchRestLocal.Name = "pnlExchRestLocal";
            this.pnlExchRestLocal.Size = new System.Drawing.Size(677, 404);
            this.pnlExchRestLocal.TabIndex = 85;
            this.pnlExchRestLocal.MouseHover += new System.EventHandler(this.Panels_MouseHover);
            // 
            // pnlRestoreSettings
            // 
            this.pnlRestoreSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlRestoreSettings.Controls.Add(this.rbRecoveryDB);
            this.pnlRestoreSettings.Controls.Add(this.rbOriginalLoc);
            this.pnlRestoreSettings.Controls.Add(this.lblRecDBName);
            this.pnlRestoreSettings.Controls.Add(this.lblRestoreTo);
            this.pnlRestoreSettings.Controls.Add(this.txtRecDBName);
            this.pnlRestoreSettings.Location = new System.Drawing.Point(18, 155);
            this.pnlRestoreSettings.Name = "pnlRestoreSettings";
            this.pnlRestoreSettings.Size = new System.Drawing.Size(647, 59);
            this.pnlRestoreSettings.TabIndex = 115;
            // 
            // rbRecoveryDB
            // 
            this.rbRecoveryDB.AutoSize = true;
            this.rbRecoveryDB.Location = new System.Drawing.Point(180, 9);
            this.rbRecoveryDB.Name = "rbRecoveryDB";
            this.rbRecoveryDB.Size = new System.Drawing.Size(171, 17);
            this.rbRecoveryDB.TabIndex = 37;
            this.rbRecoveryDB.Text = "Exchange Recovery Database";
            this.rbRecoveryDB.UseVisualStyleBackColor = true;
            this.rbRecoveryDB.CheckedChanged += new System.EventHandler(this.rbRestoreTypeCheckedChanged);
            // 
            // rbOriginalLoc
            // 
            this.rbOriginalLoc.AutoSize = true;
            this.rbOriginalLoc.Checked = true;
            this.rbOriginalLoc.Location = new System.Drawing.Point(70, 9);
            this.rbOriginalLoc.Name = "rbOriginalLoc";
            this.rbOriginalLoc.Size = new System.Drawing.Size(104, 17);
            this.rbOriginalLoc.TabIndex = 36;
            this.rbOriginalLoc.TabStop = true;
            this.rbOriginalLoc.Text = "Original Location";
            this.rbOriginalLoc.UseVisualStyleBackColor = true;
            this.rbOriginalLoc.CheckedChanged += new System.EventHandler(this.rbRestoreTypeCheckedChanged);
            // 
            // lblRecDBName
            // 
            this.lblRecDBName.AutoSize = true;
            this.lblRecDBName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblRecDBName.Location = new System.Drawing.Point(5, 37);
            this.lblRecDBName.Name = "lblRecDBName";
            this.lblRecDBName.Size = new System.Drawing.Size(153, 15);
            this.lblRecDBName.TabIndex = 19;
            this.lblRecDBName.Text = "Recovery database name: ";
            // 
            // lblRestoreTo
            // 
            this.lblRestoreTo.AutoSize = true;
            this.lblRestoreTo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblRestoreTo.Location = new System.Drawing.Point(5, 10);
            this.lblRestoreTo.Name = "lblRestoreTo";
            this.lblRestoreTo.Size = new System.Drawing.Size(64, 15);
            this.lblRestoreTo.TabIndex = 15;
            this.lblRestoreTo.Text = "Restore to";
            // 
            // txtRecDBName
            // 
            this.txtRecDBName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRecDBName.BackColor = System.Drawing.Color.White;
            this.txtRecDBName.Enabled = false;
            this.txtRecDBName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtRecDBName.Location = new System.Drawing.Point(144, 34);
            this.txtRecDBName.Name = "txtRecDBName";
            this.txtRecDBName.Size = new System.Drawing.Size(285, 21);
            this.txtRecDBName.TabIndex = 18;
            // 
            // btnExchRstBkpFolderBrowse
            // 
            this.btnExchRstBkpFolderBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExchRstBkpFolderBrowse.BackColor = System.Drawing.Color.Transparent;
            this.btnExchRstBkpFolderBrowse.BorderThicknes = 0;
            this.btnExchRstBkpFolderBrowse.CornerRadius.All = 4;
            this.btnExchRstBkpFolderBrowse.CornerRadius.BottomLeft = 4;
            this.btnExchRstBkpFolderBrowse.CornerRadius.BottomRight = 4;
            this.btnExchRstBkpFolderBrowse.CornerRadius.TopLeft = 4;
            this.btnExchRstBkpFolderBrowse.CornerRadius.TopRight = 4;
            this.btnExchRstBkpFolderBrowse.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnExchRstBkpFolderBrowse.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnExchRstBkpFolderBrowse.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnExchRstBkpFolderBrowse.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnExchRstBkpFolderBrowse.CustomStyle.EndPoint1 = 0;
            this.btnExchRstBkpFolderBrowse.CustomStyle.EndPoint2 = 0;
            this.btnExchRstBkpFolderBrowse.CustomStyle.HasMultiColor = false;
            this.btnExchRstBkpFolderBrowse.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnExchRstBkpFolderBrowse.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnExchRstBkpFolderBrowse.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnExchRstBkpFolderBrowse.FlatAppearance.BorderSize = 0;
            this.btnExchRstBkpFolderBrowse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExchRstBkpFolderBrowse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExchRstBkpFolderBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExchRstBkpFolderBrowse.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnExchRstBkpFolderBrowse.ForeColor = System.Drawing.Color.White;
            this.btnExchRstBkpFolderBrowse.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnExchRstBkpFolderBrowse.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnExchRstBkpFolderBrowse.ImageStyle.ShowImage = false;
            this.btnExchRstBkpFolderBrowse.Location = new System.Drawing.Point(640, 60);
            this.btnExchRstBkpFolderBrowse.Name = "btnExchRstBkpFolderBrowse";
            this.btnExchRstBkpFolderBrowse.Size = new System.Drawing.Size(32, 22);
            this.btnExchRstBkpFolderBrowse.TabIndex = 114;
            this.btnExchRstBkpFolderBrowse.Text = ". . .";
            this.btnExchRstBkpFolderBrowse.UseVisualStyleBackColor = false;
            this.btnExchRstBkpFolderBrowse.Click += new System.EventHandler(this.btnExchRstBkpFolderBrowse_Click);
            // 
            // pictExchRstHelp
            // 
            this.pictExchRstHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictExchRstHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictExchRstHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictExchRstHelp.Image")));
            this.pictExchRstHelp.Location = new System.Drawing.Point(650, 40);
            this.pictExchRstHelp.Name = "pictExchRstHelp";
            this.pictExchRstHelp.Size = new System.Drawing.Size(13, 13);
            this.pictExchRstHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictExchRstHelp.TabIndex = 89;
            this.pictExchRstHelp.TabStop = false;
            this.pictExchRstHelp.Click += new System.EventHandler(this.pictExchRstHelp_Click);
            // 
            // pnlSelectTempLoc
            // 
            this.pnlSelectTempLoc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSelectTempLoc.Controls.Add(this.btnExchRestTempLocBrowse);
            this.pnlSelectTempLoc.Controls.Add(this.lblMSExchServer);
            this.pnlSelectTempLoc.Controls.Add(this.lblSelectTempLoc);
            this.pnlSelectTempLoc.Controls.Add(this.txtExchTmpLoc);
            this.pnlSelectTempLoc.Location = new System.Drawing.Point(23, 88);
            this.pnlSelectTempLoc.Name = "pnlSelectTempLoc";
            this.pnlSelectTempLoc.Size = new System.Drawing.Size(647, 60);
            this.pnlSelectTempLoc.TabIndex = 87;
            // 
            // btnExchRestTempLocBrowse
            // 
            this.btnExchRestTempLocBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExchRestTempLocBrowse.BackColor = System.Drawing.Color.Transparent;
            this.btnExchRestTempLocBrowse.BorderThicknes = 0;
            this.btnExchRestTempLocBrowse.CornerRadius.All = 4;
            this.btnExchRestTempLocBrowse.CornerRadius.BottomLeft = 4;
            this.btnExchRestTempLocBrowse.CornerRadius.BottomRight = 4;
            this.btnExchRestTempLocBrowse.CornerRadius.TopLeft = 4;
            this.btnExchRestTempLocBrowse.CornerRadius.TopRight = 4;
            this.btnExchRestTempLocBrowse.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnExchRestTempLocBrowse.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnExchRestTempLocBrowse.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnExchRestTempLocBrowse.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnExchRestTempLocBrowse.CustomStyle.EndPoint1 = 0;
            this.btnExchRestTempLocBrowse.CustomStyle.EndPoint2 = 0;
            this.btnExchRestTempLocBrowse.CustomStyle.HasMultiColor = false;
            this.btnExchRestTempLocBrowse.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnExchRestTempLocBrowse.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnExchRestTempLocBrowse.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnExchRestTempLocBrowse.FlatAppearance.BorderSize = 0;
            this.btnExchRestTempLocBrowse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExchRestTempLocBrowse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExchRestTempLocBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExchRestTempLocBrowse.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnExchRestTempLocBrowse.ForeColor = System.Drawing.Color.White;
            this.btnExchRestTempLocBrowse.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnExchRestTempLocBrowse.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnExchRestTempLocBrowse.ImageStyle.ShowImage = false;
            this.btnExchRestTempLocBrowse.Location = new System.Drawing.Point(575, 7);
            this.btnExchRestTempLocBrowse.Name = "btnExchRestTempLocBrowse";
            this.btnExchRestTempLocBrowse.Size = new System.Drawing.Size(32, 22);
            this.btnExchRestTempLocBrowse.TabIndex = 115;
            this.btnExchRestTempLocBrowse.Text = ". . .";
            this.btnExchRestTempLocBrowse.UseVisualStyleBackColor = false;
            this.btnExchRestTempLocBrowse.Click += new System.EventHandler(this.btnExchRestTempLocBrowse_Click);
            // 
            // lblMSExchServer
            // 
            this.lblMSExchServer.AutoSize = true;
            this.lblMSExchServer.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMSExchServer.Location = new System.Drawing.Point(3, 38);
            this.lblMSExchServer.Name = "lblMSExchServer";
            this.lblMSExchServer.Size = new System.Drawing.Size(128, 15);
            this.lblMSExchServer.TabIndex = 24;
            this.lblMSExchServer.Text = "MS Exchange Server:";
            // 
            // lblSelectTempLoc
            // 
            this.lblSelectTempLoc.AutoSize = true;
            this.lblSelectTempLoc.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSelectTempLoc.Location = new System.Drawing.Point(147, 10);
            this.lblSelectTempLoc.Name = "lblSelectTempLoc";
            this.lblSelectTempLoc.Size = new System.Drawing.Size(158, 15);
            this.lblSelectTempLoc.TabIndex = 15;
            this.lblSelectTempLoc.Text = "Select local restore location";
            // 
            // txtExchTmpLoc
            // 
            this.txtExchTmpLoc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExchTmpLoc.BackColor = System.Drawing.Color.White;
            this.txtExchTmpLoc.Location = new System.Drawing.Point(289, 8);
            this.txtExchTmpLoc.Name = "txtExchTmpLoc";
            this.txtExchTmpLoc.ReadOnly = true;
            this.txtExchTmpLoc.Size = new System.Drawing.Size(285, 20);
            this.txtExchTmpLoc.TabIndex = 18;
            // 
            // txtExchBkpDir
            // 
            this.txtExchBkpDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExchBkpDir.BackColor = System.Drawing.Color.White;
            this.txtExchBkpDir.Location = new System.Drawing.Point(351, 61);
            this.txtExchBkpDir.Name = "txtExchBkpDir";
            this.txtExchBkpDir.ReadOnly = true;
            this.txtExchBkpDir.Size = new System.Drawing.Size(285, 20);
            this.txtExchBkpDir.TabIndex = 19;
            // 
            // lblSelBkpFolderRest
            // 
            this.lblSelBkpFolderRest.AutoSize = true;
            this.lblSelBkpFolderRest.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSelBkpFolderRest.Location = new System.Drawing.Point(23, 64);
            this.lblSelBkpFolderRest.Name = "lblSelBkpFolderRest";
            this.lblSelBkpFolderRest.Size = new System.Drawing.Size(330, 15);
            this.lblSelBkpFolderRest.TabIndex = 16;
            this.lblSelBkpFolderRest.Text = "Select the Exchange Backup folder \'ElmeRaExchbackupset\'";
            // 
            // LBLSELFOLDERMAILBOX
            // 
            this.LBLSELFOLDERMAILBOX.AutoSize = true;
            this.LBLSELFOLDERMAILBOX.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLSELFOLDERMAILBOX.Location = new System.Drawing.Point(23, 25);
            this.LBLSELFOLDERMAILBOX.Name = "LBLSELFOLDERMAILBOX";
            this.LBLSELFOLDERMAILBOX.Size = new System.Drawing.Size(486, 15);
            this.LBLSELFOLDERMAILBOX.TabIndex = 17;
            this.LBLSELFOLDERMAILBOX.Text = "Select the Public Folder Store/Mailbox Stores to be restored to your Exchange ser" +
                "ver";
            // 
            // lvwExchRestore
            // 
            this.lvwExchRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwExchRestore.ChkSelectAll = false;
            this.lvwExchRestore.EnableDynamicColumns = true;
            this.lvwExchRestore.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvwExchRestore.IsSorting = false;
            this.lvwExchRestore.Location = new System.Drawing.Point(23, 212);
            this.lvwExchRestore.Name = "lvwExchRestore";
            this.lvwExchRestore.Size = new System.Drawing.Size(630, 179);
            this.lvwExchRestore.TabIndex = 88;
            // 
            // tvExchRestore
            // 
            this.tvExchRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvExchRestore.CheckBoxes = true;
            this.tvExchRestore.Location = new System.Drawing.Point(23, 212);
            this.tvExchRestore.Name = "tvExchRestore";
            this.tvExchRestore.Size = new System.Drawing.Size(630, 235);
            this.tvExchRestore.TabIndex = 22;
            this.tvExchRestore.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvExchange_AfterCheck);
            // 
            // lblNote
            // 
            this.lblNote.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNote.AutoSize = true;
            this.lblNote.Location = new System.Drawing.Point(28, 249);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(398, 13);
            this.lblNote.TabIndex = 6;
            this.lblNote.Text = "Note:Perform steps 3 and 4 listed above for all databases that need to be restore" +
                "d. ";
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(28, 270);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(610, 26);
            this.label10.TabIndex = 4;
            this.label10.Text = "Once the above mentioned steps have been performed, it is recommended that you cl" +
                "ose the \'Exchange Management Console\' \r\nbefore initiating the restore operation." +
                "";
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(28, 202);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(572, 26);
            this.label9.TabIndex = 3;
            this.label9.Text = "4. Click the \'Databases\' tab from \'Properties\' and then enable the option \'This da" +
                "tabase can be overwritten by a restore\'. \r\nNext, click \'Apply\' followed by the \'O" +
                "K\' button to confirm the operation.";
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(28, 170);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(395, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "3. Right-click the \'Public Folder\'/ \'Mailbox\' store and choose the \'Properties\' o" +
                "ption.";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(28, 131);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(562, 13);
            this.label7.TabIndex = 1;
            this.label7.Text = "2. Right-click the \'Public Folder\'/ \'Mailbox\' store that needs to be restored and " +
                "choose the \'Dismount Database\' option.";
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
            // ExchangeServerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlExchngBakup);
            this.Controls.Add(this.pnlExchngRestore);
            this.Name = "ExchangeServerControl";
            this.Size = new System.Drawing.Size(703, 478);
            this.pnlExchngBakup.ResumeLayout(false);
            this.pnlExchngBakup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictClusterHelp)).EndInit();
            this.pnlBackupOptions.ResumeLayout(false);
            this.pnlBackupOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).EndInit();
            this.pnlExchngRestore.ResumeLayout(false);
            this.pnlExchngRestore.PerformLayout();
            this.pnlExchRestLocal.ResumeLayout(false);
            this.pnlExchRestLocal.PerformLayout();
            this.pnlRestoreSettings.ResumeLayout(false);
            this.pnlRestoreSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictExchRstHelp)).EndInit();
            this.pnlSelectTempLoc.ResumeLayout(false);
            this.pnlSelectTempLoc.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code

        #endregion
    }
    #endregion ExchangeServerControl class
}
