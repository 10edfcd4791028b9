/*
 * Runs the Oracle backup and restore screen. Launch checks the installed Oracle version, takes
 * credentials from the OracleLogin dialog, lays out either the backup panel or the restore panel,
 * and then fills the database list on a worker thread while the UI thread keeps pumping messages.
 * On the backup side, the radio buttons and the encryption combo decide the location field and a
 * "[Local]" name suffix; SaveBackupSet writes a backup-set XML entry and a "_bkpdata.txt" file,
 * and Schedule Now raises LaunchSchedulerScreen with the same set name. On the restore side, a
 * browsed backup folder fills one list row, and its date and time feed a BackgroundWorker that
 * runs complete or incomplete recovery. The fields userName, password, hostString, oracleInstance,
 * m_Backuppath, m_dbname, m_Date, m_time and sError carry state between these steps, and several
 * handlers use the util object that Launch creates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using IDComponent.Utility;
using IDComponent.AppResource;
using IDComponent.Localization;
using IDComponent.TCP;
using OracleLib;
using UserControls.Utility;
using UserControls;
using System.Threading;
using System.Collections;

namespace AdvanceBackup.Oracle
{
    public partial class OracleServerControl : UserControl
    {
        /// <summary>
        /// Credentials and host string come from the OracleLogin dialog in Launch; the password is
        /// passed through Util.EncryptPwd only when it is written into the backup-set data file.
        /// </summary>
        string userName;
        string password;
        string hostString;
        /// <summary>
        /// Launch replaces this with the instance returned by the login dialog, so the one built in
        /// the constructor serves only until a login succeeds.
        /// </summary>
        oraclass oracleInstance;
        /// <summary>
        /// Full path of the timestamped session log that DoWork builds after a restore;
        /// btnViewErrLog_Click opens it.
        /// </summary>
        string m_sessionlog = string.Empty;
        /// <summary>
        /// Restore inputs: the folder picked through the browse button and the database name read
        /// from it; m_Date and m_time are copied from the restore list's first row when Restore is
        /// clicked.
        /// </summary>
        string m_Backuppath = string.Empty;
        string m_dbname = string.Empty;
        /// <summary>
        /// Static, so all instances share whatever value the most recent constructor call loaded.
        /// The restore-panel captions and messages are formatted with it.
        /// </summary>
        public static string IBIDORACLEBACKUP = string.Empty;

        /// <summary>
        /// Local root under which the IBCOMMON, IBOracle\LOGS and Session folders are built for
        /// restore logs.
        /// </summary>
        string ibLocalpath = string.Empty;
        string m_Date = string.Empty;
        string m_time = string.Empty;

        /// <summary>
        /// The recovery calls fill this by ref. RunWorkerCompleted treats an empty value as
        /// success; DoWork sets "Error" on failure when the calls left it empty.
        /// </summary>
        string sError = string.Empty;
        /// <summary>
        /// Resource strings are looked up once per instance at construction. IBCOMMON is used as a
        /// folder name, the two INI values as profile file names, and ELMERAIDRIVE as the third
        /// argument to the profile read/write calls.
        /// </summary>
        public string IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
        public string IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
        public string IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
        public string ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
        BackgroundWorker bgOracleRestore;
        /// <summary>
        /// RESTORELOG and ORACLERESTORE match the file names written out literally in DoWork;
        /// SESSION and IBORACLE are folder names used in the log paths.
        /// </summary>
        public const string RESTORELOG = "restore_log.txt";
        public const string ORACLERESTORE = "IBOracleRestore.txt";
        public const string SESSION = "Session";
        public const string IBORACLE = "IBOracle";
        /// <summary>
        /// Holds the location loaded from a saved backup set. rbOnlineBackup_CheckedChanged puts it
        /// back into the location box whenever online backup is selected.
        /// </summary>
        private string strTempBackupLocation = string.Empty;

        /// <summary>
        /// Applies localized control text only when the chosen language is not en-US. The restore
        /// worker's handlers are wired once here, so repeated Launch calls do not stack duplicate
        /// DoWork handlers.
        /// </summary>
        public OracleServerControl()
        {
            InitializeComponent();
            if (LocalizationResourceManager.Instance.UserChosenLanguage != "en-US")
            {
                LocalizationUtility.RenderControls(this);
            }
            this.ibLocalpath = Util.GetLocalPath();
            oracleInstance = new oraclass();
            bgOracleRestore = new BackgroundWorker();
            bgOracleRestore.DoWork += new DoWorkEventHandler(bgOracleRestore_DoWork);
            bgOracleRestore.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgOracleRestore_RunWorkerCompleted);
            IBIDORACLEBACKUP = ResourceDictionary.Resources.GetResource("IBIDORACLEBACKUP");
        }

        /// <summary>
        /// Runs on the UI thread after DoWork. It re-enables Restore and then shows either the
        /// completion message or the View Error Log button, depending on whether sError stayed
        /// empty. Exceptions are swallowed.
        /// </summary>
        private void bgOracleRestore_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.lblProgress.Visible = false;
                this.IsRestoreInProgress = false;
                this.btnOracleRestore.Enabled = true;
                if (string.IsNullOrEmpty(this.sError))
                {
                    MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_ORC_RESTORECOMPLETED"), Util.ProductName));
                }
                else
                {
                    btnViewErrLog.Show();
                }
            }
            catch
            {
            }
        }

        public bool IsRestoreInProgress { get; set; }

        /// <summary>
        /// Runs off the UI thread. The argument is rbComplete.Checked: true runs complete recovery,
        /// false runs incomplete recovery up to m_Date and m_time. Afterwards the RMAN
        /// restore_log.txt is copied to a timestamped session log and to IBOracleRestore.txt. For
        /// incomplete recovery only, the log text is also scanned for RMAN error codes to decide
        /// failure.
        /// </summary>
        private void bgOracleRestore_DoWork(object sender, DoWorkEventArgs e)
        {
            this.util.Write_Trace("Entered bgOracleRestore_DoWork()");
            bool IsServerRestore = true;
            string result = string.Empty;
            this.IsRestoreInProgress = true;
            try
            {
                DateTime dtStart = System.DateTime.Now;
                // Produces month-day-year, two spaces, then hour-minute-second joined by hyphens.
                // No colons appear because the value becomes part of a file name; the second-level
                // precision means two restores within one second share a name.
                string strTimeStamp = string.Format("{0:MM-dd-yyyy  HH-mm-ss}", dtStart);
                string logdate = string.Format("{0} {1}.txt", Constants.ORACLE_LOG_FILE, strTimeStamp);

                // A null argument keeps the default of true, which selects complete recovery.
                if (e.Argument != null)
                {
                    IsServerRestore = (bool)e.Argument;
                }
                if (IsServerRestore)
                {
                    // Both the local path and the backup path get a trailing backslash appended
                    // before the call; errors come back through sError.
                    oracleInstance.Database_Complete_Recovery(this.ibLocalpath + @"\", userName, password, this.m_dbname, this.m_Backuppath + @"\", ref sError);
                }
                else
                {
                    oracleInstance.Database_InComplete_Recovery(this.ibLocalpath + @"\", userName, password, this.m_dbname, this.m_Backuppath + @"\", this.m_Date, this.m_time, false, ref sError);
                }

                // The log is read only if the recovery produced it. Otherwise result stays empty
                // and neither copy is written, though m_sessionlog below still names the expected
                // file.
                if (System.IO.File.Exists(ibLocalpath + @"\" + IBCOMMON + @"\IBOracle\LOGS\restore_log.txt"))
                {
                    System.IO.StreamReader sr = new StreamReader(ibLocalpath + @"\" + IBCOMMON + @"\" + "IBOracle\\LOGS\\restore_log.txt");
                    if (sr != null)
                    {
                        result = sr.ReadToEnd();
                        sr.Close();
                    }
                }
                // Set even when no log gets written; btnViewErrLog_Click checks that the file
                // exists before opening it.
                this.m_sessionlog = ibLocalpath + @"\" + IBCOMMON + @"\" + SESSION + @"\" + logdate;
                if ((result != ""))
                {
                    Directory.CreateDirectory(ibLocalpath + @"\" + IBCOMMON + @"\" + SESSION + @"\");
                    // Removes any same-named session log first, so a restore started within the
                    // same second overwrites it rather than failing.
                    Util.Delete(false, ibLocalpath + @"\" + IBCOMMON + @"\" + SESSION + @"\" + logdate);
                    StreamWriter sw_r = new StreamWriter(ibLocalpath + @"\" + IBCOMMON + @"\" + SESSION + @"\" + logdate);
                    if (sw_r != null)
                    {
                        sw_r.Write(result);
                        sw_r.Close();
                    }
                    // CreateDirectory does nothing when the folders already exist, so these calls
                    // can repeat across restores.
                    Directory.CreateDirectory(ibLocalpath + @"\" + IBCOMMON + @"\" + IBORACLE + "\\");
                    Directory.CreateDirectory(ibLocalpath + @"\" + IBCOMMON + @"\" + IBORACLE + "\\" + "LOGS");
                    StreamWriter sw = new StreamWriter(ibLocalpath + @"\" + IBCOMMON + @"\" + "IBOracle\\LOGS\\IBOracleRestore.txt");
                    if (sw != null)
                    {
                        sw.Write(result);
                        sw.Close();
                    }
                }
                // The log text is checked only for incomplete recovery; after a complete recovery,
                // success depends on sError alone.
                if (!(IsServerRestore))
                {
                    // "RMAN-00569: " marks an RMAN error block. If the block also contains
                    // "RMAN-20207: UNTIL TIME", incomplete recovery runs once more with the last
                    // flag set to true. Whatever the retry returns, the failure message follows
                    // and sError becomes at least "Error".
                    if (result.Contains("RMAN-00569: "))
                    {
                        if (result.Contains("RMAN-20207: UNTIL TIME"))
                        {
                            oracleInstance.Database_InComplete_Recovery(this.ibLocalpath + @"\", userName, password, this.m_dbname, this.m_Backuppath + @"\", this.m_Date, this.m_time, true, ref sError);
                        }
                        if (string.IsNullOrEmpty(this.sError))
                        {
                            this.sError = "Error";
                        }
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ORC_RESTOREFAILED"));
                    }
                }
                this.util.Write_Trace("Exited bgOracleRestore_DoWork()");
            }
            catch (Exception bk_exp)
            {
                // Any exception also marks failure, so RunWorkerCompleted shows the error-log
                // button instead of the success message.
                if (string.IsNullOrEmpty(this.sError))
                {
                    this.sError = "Error";
                }
                util.Write_Trace(util.FormatExceptionData(bk_exp));
            }
        }

        /// <summary>
        /// Makes sure IBOracle\LOGS exists and takes date and time from the restore list's first
        /// row, which the folder browse creates and a double-click may edit. It then starts the
        /// worker with the complete-recovery choice. With an empty list, Items[0] throws, the catch
        /// logs it, and the worker never starts.
        /// </summary>
        private void btnOracleRestore_Click(object sender, EventArgs e)
        {
            try
            {
                this.util.Write_Trace("Entered btnOracleRestore_Click()");
                if (!(System.IO.Directory.Exists(ibLocalpath + @"\" + IBCOMMON + @"\" + "IBOracle\\")))
                {
                    System.IO.Directory.CreateDirectory(ibLocalpath + @"\" + IBCOMMON + @"\" + "IBOracle\\");
                }
                if (!(System.IO.Directory.Exists(ibLocalpath + @"\" + IBCOMMON + @"\" + "IBOracle\\LOGS")))
                {
                    System.IO.Directory.CreateDirectory(ibLocalpath + @"\" + IBCOMMON + @"\" + "IBOracle\\LOGS");
                }
                this.m_Date = this.lvwOracleRestore.m_ListViewControl.Items[0].SubItems[1].Text;
                this.m_time = this.lvwOracleRestore.m_ListViewControl.Items[0].SubItems[2].Text;
                this.lblProgress.Visible = true;
                // Restore is disabled before RunWorkerAsync, because calling RunWorkerAsync again
                // while the worker is busy makes BackgroundWorker throw.
                this.IsRestoreInProgress = true;
                this.btnOracleRestore.Enabled = false;
                this.bgOracleRestore.RunWorkerAsync(rbComplete.Checked);
                this.util.Write_Trace("Exited btnOracleRestore_Click()");
            }
            catch (Exception oex)
            {
                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace(@"Error in btnOracleRestore_Click. Reason : " + oex.ToString());
            }
        }

        /// <summary>
        /// Returns false when the Oracle check fails, the login is cancelled, or an exception
        /// occurs; otherwise it returns isLoadSuccess from the database-list load. isBackup picks
        /// the panel, and IsFromLocalBackup preselects local backup with the "[Local]" set suffix.
        /// </summary>
        public bool Launch(bool isBackup, bool IsFromLocalBackup)
        {
            try
            {
                this.rbInComplete.Visible = false;
                this.btnSaveBkpset.Visible = false;
                this.btnDeleteBkpset.Visible = false;
                if (!(this.CheckOracleVersion()))
                {
                    return false;
                }

                this.IsRestoreInProgress = false;
                // util is created here. Handlers such as cmbLocalEncrypt_SelectedIndexChanged and
                // rbLocalOrBothBackup_CheckedChanged call util.ReadUserProfile, so they rely on
                // this line having run.
                OracleLogin oracleLogin = new OracleLogin();
                util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                if (oracleLogin.ShowDialog() == DialogResult.OK)
                {
                    string bkpsetNameSuffix = string.Empty;
                    this.Cursor = Cursors.WaitCursor;
                    this.userName = oracleLogin.UserName;
                    this.password = oracleLogin.Password;
                    this.hostString = oracleLogin.HostString;
                    // From here on, the oraclass instance returned by the login dialog serves
                    // DatabaseStatus, OracleRestoreDetails and the recovery calls.
                    this.oracleInstance = oracleLogin.OracleInstance;

                    // Columns are cleared and rebuilt on each launch so that repeated launches do
                    // not add duplicate columns. The order is name, log mode, DBID, matching the
                    // subitems LoadDbListview adds.
                    this.lvwOracleBackup.m_ListViewControl.CheckBoxes = false;
                    this.lvwOracleBackup.m_ListViewControl.Columns.Clear();
                    this.lvwOracleBackup.m_ListViewControl.Columns.Add(LocalizationUtility.GetLocalizationString("LVW_COL_DBNAME"), 317);
                    this.lvwOracleBackup.m_ListViewControl.Columns.Add(LocalizationUtility.GetLocalizationString("LVW_COL_LOG_MOD"), 134);
                    this.lvwOracleBackup.m_ListViewControl.Columns.Add("DBID", 127);

                    this.lvwOracleRestore.m_ListViewControl.CheckBoxes = false;
                    this.lvwOracleRestore.m_ListViewControl.Columns.Clear();
                    // Restore column order is name, date, time, log mode, DBID.
                    // btnOracleRestore_Click reads SubItems[1] and [2] as date and time, and the
                    // browse handler fills rows in this order.
                    this.lvwOracleRestore.m_ListViewControl.Columns.Add(LocalizationUtility.GetLocalizationString("LVW_COL_DBNAME"), 190);
                    this.lvwOracleRestore.m_ListViewControl.Columns.Add(LocalizationUtility.GetLocalizationString("LVW_COL_BKP_DATE"), 108);
                    this.lvwOracleRestore.m_ListViewControl.Columns.Add(LocalizationUtility.GetLocalizationString("LVW_COL_BKP_TIME"), 94);
                    this.lvwOracleRestore.m_ListViewControl.Columns.Add(LocalizationUtility.GetLocalizationString("LVW_COL_LOG_MOD"), 103);
                    this.lvwOracleRestore.m_ListViewControl.Columns.Add("DBID", 126);
                    // Removing the handler before adding it keeps exactly one subscription across
                    // repeated launches; removing a handler that is not subscribed has no effect.
                    this.lvwOracleRestore.m_ListViewControl.MouseDoubleClick -= new MouseEventHandler(lvwOracleRestore_MouseDoubleClick);
                    this.lvwOracleRestore.m_ListViewControl.MouseDoubleClick += new MouseEventHandler(lvwOracleRestore_MouseDoubleClick);

                    // This adds one more ServerStopped subscription on every successful login, and
                    // Reset removes one, so each Launch is meant to be paired with a Reset.
                    TCPClientWrapper.Instance.ServerStopped += new EventHandler<EventArgs>(Instance_ServerStopped);
                    if (isBackup)
                    {
                        // pnlOracleBackup
                        string acctype = string.Empty;
                        // The account type is read from the user's profile. "IBWIN" hides the
                        // online/local option strip and moves Schedule Now up into its space; any
                        // other value shows the strip with the button below it.
                        util.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + @"\" + ApplicationDetails.UserName.Trim() + @"\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref acctype);
                        if (acctype == "IBWIN")
                        {
                            this.pnlBackupOptions.Hide();
                            this.btnOracleBkpSchNow.Top = this.pnlBackupOptions.Top + 15;
                        }
                        else
                        {
                            this.pnlBackupOptions.Show();
                            this.btnOracleBkpSchNow.Top = this.pnlBackupOptions.Bottom + 25;
                        }

                        this.pnlOracleRestore.Visible = false;
                        this.pnlOracleBackup.Visible = true;
                        this.pnlOracleBackup.BringToFront();

                        // set position for controls
                        lblBackupLoc.Top = this.lvwOracleBackup.Bottom + 20;
                        // Positions are computed from the list's runtime bottom, so the location
                        // row and note follow the list's anchored height after resizing.
                        txtOracleBackupLoc.Top = this.lvwOracleBackup.Bottom + 15;
                        btnBackupLocBrowse.Top = this.lvwOracleBackup.Bottom + 13;
                        LBLNOTEORACLE.Top = lblBackupLoc.Bottom + 15;
                        pictOnlineBkpHelp.Left = rbOnlineBackup.Right + 4;
                        rbLocalBackup.Left = pictOnlineBkpHelp.Right + 120;
                        cmbLocalEncrypt.Left = rbLocalBackup.Right + 4;
                        pictLocalBkpHelp.Left = cmbLocalEncrypt.Right + 4;
                        // Setting index 1 raises cmbLocalEncrypt_SelectedIndexChanged at once.
                        // That handler clears the location text and enables browsing before the
                        // saved path is loaded further down.
                        cmbLocalEncrypt.SelectedIndex = 1;

                        txtOracleBackupLoc.Left = lblBackupLoc.Right + 5;
                        btnBackupLocBrowse.Left = this.pnlBackupOptions.Right - btnBackupLocBrowse.Width;
                        // The text box fills the gap up to the browse button. For example, a
                        // browse left of 664 and a text left of 238 give a width of 664 - 238 - 5
                        // = 421.
                        txtOracleBackupLoc.Width = btnBackupLocBrowse.Left - txtOracleBackupLoc.Left - 5;

                        btnSaveBkpset.Left = this.pnlBackupOptions.Left;
                        btnDeleteBkpset.Left = btnSaveBkpset.Right + 5;
                        // The chained assignment puts Save, Delete and Schedule Now on one row.
                        btnSaveBkpset.Top = btnDeleteBkpset.Top = btnOracleBkpSchNow.Top;

                        if (IsFromLocalBackup)
                        {
                            // Checking local backup here raises
                            // rbLocalOrBothBackup_CheckedChanged. Only the first character of
                            // PortableDrive is kept, so a value starting with "E" becomes "E:\".
                            rbLocalBackup.Checked = true;
                            bkpsetNameSuffix = "[Local]";
                            string drive = string.Empty;
                            util.ReadUserProfile(ibLocalpath + @"\" + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref drive);
                            if (drive.Length > 0)
                            {
                                drive = drive[0].ToString();
                                this.txtOracleBackupLoc.Text = drive + @":\";
                            }
                        }
                        else
                        {
                            rbOnlineBackup.Checked = true;
                        }

                        Util _Util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                        // The set name is ORACLE_BKPSET_NAME followed by "(host_DB)" and the
                        // suffix; for example, host "ORCL" gives "...(ORCL_DB)[Local]".
                        // SaveBackupSet, scheduling and delete build the same string, so any
                        // change to the format must be made in all of them.
                        Hashtable htBkpInfo = _Util.GetSQLBackupsetContent(ApplicationDetails.UserName, string.Format("{0}({1}_DB)" + bkpsetNameSuffix, Constants.ORACLE_BKPSET_NAME, this.hostString));
                        // A LocalPath saved in the set overrides the drive root from the profile
                        // and is also kept in strTempBackupLocation for later online switches.
                        if (htBkpInfo != null && htBkpInfo.Count > 0 && htBkpInfo["LocalPath"] != null)
                        {
                            this.txtOracleBackupLoc.Text = htBkpInfo["LocalPath"].ToString();
                            this.strTempBackupLocation = txtOracleBackupLoc.Text.Trim();
                        }

                        List<string> lstBackupSetName = new List<string>();
                        int BkupSetPlanType = Convert.ToInt32(BackupSetType.ORACLE_BACKUP_SET);
                        _Util.ReadXMLBackupset(ApplicationDetails.UserName, ref lstBackupSetName, BkupSetPlanType);
                        // Save and Delete appear only when a set with exactly this name is already
                        // listed for the user.
                        if (lstBackupSetName.Count > 0 && lstBackupSetName.Contains(string.Format("{0}({1}_DB)" + bkpsetNameSuffix, Constants.ORACLE_BKPSET_NAME, this.hostString)))
                        {
                            btnSaveBkpset.Visible = true;
                            btnDeleteBkpset.Visible = true;
                        }
                    }
                    else
                    {
                        // The restore-panel texts are formatted with the IBIDORACLEBACKUP resource
                        // value loaded in the constructor.
                        this.lblMessage3.Text = string.Format(LocalizationUtility.GetLocalizationString("ORACLE_MSG_1"), IBIDORACLEBACKUP);
                        this.lblBackupDir.Text = string.Format(LocalizationUtility.GetLocalizationString("ORACLE_SEL_BKP_DIR"), IBIDORACLEBACKUP);                        
                        this.lblMessage2.Text = string.Format(LocalizationUtility.GetLocalizationString("ORACLE_MSG_2"), IBIDORACLEBACKUP);

                        // pnlOracleRestore
                        this.lvwOracleRestore.m_ListViewControl.Items.Clear();
                        this.pnlOracleRestore.BringToFront();
                        this.pnlOracleRestore.Visible = true;
                        this.pnlOracleBackup.Visible = false;

                        // reset control position
                        btnOracleRestore.Left = lvwOracleRestore.Right - btnOracleRestore.Width;
                        btnViewErrLog.Left = btnOracleRestore.Left - btnViewErrLog.Width - 8;
                        pictOraRstHelp.Left = lvwOracleRestore.Right - pictOraRstHelp.Width;
                        btnOracleBkpFolderBrowse.Left = pictOraRstHelp.Left - btnOracleBkpFolderBrowse.Width - 5;
                        txtBackupDir.Left = lblBackupDir.Right + 2;
                        txtBackupDir.Width = btnOracleBkpFolderBrowse.Left - lblBackupDir.Right - 8;
                        lblMessage3.Top = lblMessage2.Bottom + 2;
                        // lblMessage3 is placed and then hidden, so the radio and list are
                        // positioned from lblMessage2 instead.
                        lblMessage3.Hide();
                        rbComplete.Top = lblMessage2.Bottom + 10;
                        lvwOracleRestore.Top = rbComplete.Bottom + 10;
                        // This reduces to btnOracleRestore.Top - rbComplete.Bottom - 20. With a
                        // button top of 415 and a radio bottom of 130, the list is 265 high, from
                        // 140 down to 405, which leaves 10 px above the Restore button.
                        lvwOracleRestore.Height = ((btnOracleRestore.Top + 10) - (rbComplete.Bottom + 10)) - 20;
                    }

                    // For local backups the handler is called directly and the location put back
                    // afterwards. With the combo at index 1, the handler clears the text, which
                    // would otherwise wipe the path loaded from the saved set.
                    if (isBackup && IsFromLocalBackup)
                    {
                        string strLocation = this.txtOracleBackupLoc.Text;
                        rbLocalOrBothBackup_CheckedChanged(rbLocalBackup, EventArgs.Empty);
                        this.txtOracleBackupLoc.Text = strLocation;
                    }
                    else
                    {
                        // In every other case, including restore mode, the online handler runs. It
                        // sets the location from strTempBackupLocation and raises
                        // VersionInfoVisibleChanged with false.
                        rbOnlineBackup_CheckedChanged(null, null);
                    }

                    this.isLoadSuccess = false;
                    this.lvwOracleBackup.m_ListViewControl.Items.Clear();

                    // The database list loads on a separate thread while this UI-thread loop calls
                    // DoEvents every 100 ms. The screen stays responsive, and Launch still returns
                    // only after loading ends; other UI events can run during the wait.
                    System.Threading.Thread _DBThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.LoadDbListview));
                    _DBThread.Start();

                    while (_DBThread.IsAlive)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(100);
                    }

                    // The control is brought forward and shown only when loading succeeded; the
                    // same flag becomes Launch's return value.
                    if (isLoadSuccess)
                    {
                        this.BringToFront();
                        this.Visible = true;
                    }

                    this.Cursor = Cursors.Default;

                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace(@"Error in Oracle Control Launch. Reason : " + ex.ToString());
                return false;
            }

            return this.isLoadSuccess;
        }

        /// <summary>
        /// ServerStopped can arrive on another thread, so the handler re-posts itself through
        /// BeginInvoke. It then resets the restore UI without touching the worker.
        /// </summary>
        void Instance_ServerStopped(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<EventArgs>(Instance_ServerStopped), new object[] { sender, e });
                return;
            }
            this.lblProgress.Visible = false;
            this.IsRestoreInProgress = false;
            this.btnOracleRestore.Enabled = true;
        }

        /// <summary>
        /// Written by LoadDbListview on the worker thread and read by Launch after that thread has
        /// ended.
        /// </summary>
        bool isLoadSuccess = false;
        /// <summary>
        /// Asks for the status of the database behind the stored credentials. Error text, or a mode
        /// containing "NOARCHIVELOG", shows a message and leaves the flag false. Otherwise it adds
        /// one row when the mode is non-empty, using Invoke when called off the UI thread. An empty
        /// mode with no error still counts as success and leaves the list empty.
        /// </summary>
        private void LoadDbListview()
        {
            try
            {
                // This local m_dbname shadows the field of the same name, so loading the backup
                // list does not change the database name used for restore.
                string m_dbname = string.Empty;
                string m_mode = string.Empty;
                string m_size = string.Empty;
                string m_dbsize = string.Empty;
                string m_DbId = string.Empty;
                string m_error = string.Empty;

                if (oracleInstance != null)
                {
                    oracleInstance.DatabaseStatus(this.userName, this.password, this.hostString, ref m_dbname, ref m_DbId, ref m_dbsize, ref m_mode, ref m_size, ref m_error);
                }
                if (!string.IsNullOrEmpty(m_error))
                {
                    MessageBoxForm.Show(m_error);
                    this.isLoadSuccess = false;
                    return;
                }
                if ((m_mode != string.Empty))
                {
                    // Matching "NOARCHIVELOG" lets a plain "ARCHIVELOG" mode pass, since that text
                    // does not contain the longer string.
                    if (m_mode.Contains("NOARCHIVELOG"))
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ORC_ARCHIVELOGERROR"));
                        this.isLoadSuccess = false;
                        return;
                    }
                    else
                    {
                        if (lvwOracleBackup.InvokeRequired)
                        {
                            lvwOracleBackup.Invoke((MethodInvoker)delegate ()
                            {
                                ListViewItem lstItem = new ListViewItem();
                                lstItem.Text = m_dbname;
                                lstItem.SubItems.Add(m_mode);
                                lstItem.SubItems.Add(m_DbId);
                                this.lvwOracleBackup.m_ListViewControl.Items.Add(lstItem);
                            });
                        }
                        else
                        {
                            ListViewItem lstItem = new ListViewItem();
                            lstItem.Text = m_dbname;
                            lstItem.SubItems.Add(m_mode);
                            lstItem.SubItems.Add(m_DbId);
                            this.lvwOracleBackup.m_ListViewControl.Items.Add(lstItem);
                        }
                    }
                }
                // Reached only if no early return occurred. An exception skips this line, so the
                // flag keeps the false value that Launch set.
                this.isLoadSuccess = true;
            }
            catch (Exception sqlExp)
            {
                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace(@"Error in LoadDbListview. Reason : " + sqlExp.ToString());
            }
        }

        /// <summary>
        /// Returns false, after showing the not-installed message, when a detected version is not
        /// 10g, 11g or 12c, when the Oracle home path is blank, or when either lookup throws.
        /// NotDetected passes the version test, so the home-path check decides in that case.
        /// </summary>
        private bool CheckOracleVersion()
        {
            bool isNotInstalled = false;
            try
            {
                oraclass obj = new oraclass();
                OracleVersion oracleVer = obj.GetOracleVersion();
                string oracleHomePath = obj.GetOraclehomepath();
                if ((oracleVer != OracleVersion.NotDetected) &&
                    ((oracleVer != OracleVersion.Oracle10g) && (oracleVer != OracleVersion.Oracle11g) && (oracleVer != OracleVersion.Oracle12c)))
                {
                    isNotInstalled = true;
                }
                // A null home path makes Trim throw; the catch then counts Oracle as not
                // installed.
                if (oracleHomePath.Trim() == string.Empty)
                {
                    isNotInstalled = true;
                }

                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace(@"Available Oracle version :" + oracleVer.ToString());
            }

            catch (Exception ex)
            {
                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace(@"Error in CheckOracleVersion. Reason : " + ex.ToString());
                isNotInstalled = true;
            }
            if (isNotInstalled)
                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ORC_NOTINSTALLED"));
            return !isNotInstalled;
        }

        /// <summary>
        /// Clears the text boxes, both lists and the progress state, and removes one ServerStopped
        /// subscription. It does not stop a restore worker that is already running.
        /// </summary>
        public void Reset()
        {
            try
            {
                this.txtBackupDir.Text = string.Empty;
                this.txtOracleBackupLoc.Text = string.Empty;
                this.lvwOracleBackup.m_ListViewControl.Items.Clear();
                this.lvwOracleRestore.m_ListViewControl.Items.Clear();
                this.lblProgress.Visible = false;
                this.IsRestoreInProgress = false;
                TCPClientWrapper.Instance.ServerStopped -= new EventHandler<EventArgs>(Instance_ServerStopped);
            }
            catch
            {
            }
        }

        public AppDetails ApplicationDetails { get; set; }

        public event AdvancedBackup.LaunchScheduleHandler LaunchSchedulerScreen;

        public event AdvancedBackup.RefreshScheduleHandler RefreshSchedulerScreen;

        /// <summary>
        /// Saves the set first. The scheduler event is raised only when saving succeeds and someone
        /// subscribes, and it carries the same set name and local flag that SaveBackupSet used.
        /// </summary>
        private void btnOracleBkpSchNow_Click(object sender, EventArgs e)
        {
            string typeSuffix = string.Empty;
            string bkptype = string.Empty;
            try
            {
                if (SaveBackupSet())
                {
                    if (this.LaunchSchedulerScreen != null)
                    {
                        if (this.rbLocalBackup.Checked)
                            typeSuffix = "[Local]";
                        else
                            typeSuffix = string.Empty;
                        bkptype = Constants.ORACLE_BKPSET_NAME;
                        LaunchSchedulerScreen(new ScheduleEventArgs()
                        {
                            BackupSet = string.Format("{0}({1}_DB)" + typeSuffix, bkptype, this.hostString),
                            IsLocalBackup = this.rbLocalBackup.Checked
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace(@"Error in btnOracleBkpSchNow_Click. Reason : " + ex.ToString());
            }
        }

        /// <summary>
        /// Stops when the location is empty or its drive is not ready; the not-ready message shows
        /// the first three characters, e.g. "D:\" from "D:\Backups". For a local backup with
        /// encryption chosen, answering No to the prompt aborts. On success it writes the XML set
        /// entry and then the data file.
        /// </summary>
        private bool SaveBackupSet()
        {
            string bkptype = string.Empty;
            string bkpsetNameSuffix = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(this.txtOracleBackupLoc.Text.Trim()))
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ORC_BKPFOLDEREMPTY"));
                    return false;
                }
                if (!Util.IsDriveReady(this.txtOracleBackupLoc.Text))
                {
                    MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_SEL_DRIVE_NOT_READY"), this.txtOracleBackupLoc.Text.ToString().Substring(0, 3)), ELMERAIDRIVE);
                    return false;
                }
                Util _Util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                bkptype = Constants.ORACLE_BKPSET_NAME;
                if (rbLocalBackup.Checked)
                {
                    // Index 1 is the "Encrypt local backup data" item, following the combo's item
                    // order.
                    if (cmbLocalEncrypt.SelectedIndex == 1)
                        if (MessageBoxForm.Show("Would you like to encrypt the local backup data?", MessageBoxFormButtons.YesNo) == DialogResult.No)
                            return false;
                    bkpsetNameSuffix = "[Local]";
                    // The encryption choice is stored as the index text, "0" or "1", under
                    // OracleLocalEnc in the drive INI.
                    _Util.WriteUserProfile(ibLocalpath + @"\" + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "OracleLocalEnc", Convert.ToString(cmbLocalEncrypt.SelectedIndex));
                }
                else
                {
                    bkpsetNameSuffix = string.Empty;
                }
                // Collects the name of every row in the backup list; LoadDbListview adds at most
                // one.
                List<string> dblist = this.lvwOracleBackup.m_ListViewControl.Items.Cast<ListViewItem>()
                                        .Select(lstItem => lstItem.Text)
                                        .ToList();
                string Backupdata = hostString + "\r\n" + userName + "\r\n" + Util.EncryptPwd(password) + "\r\n" + this.txtOracleBackupLoc.Text.Trim() + "\r\n" + this.lvwOracleBackup.m_ListViewControl.Items[0].Text;
                // Written as key=value lines: Server, Username, the password passed through
                // EncryptPwd, and LocalPath, followed by each database name on its own line.
                string Backupdata1 = "Server=" + this.hostString + "\r\n" +
                                    "Username=" + this.userName + "\r\n" +
                                    "Password=" + Util.EncryptPwd(password) + "\r\n" +
                                    "LocalPath=" + this.txtOracleBackupLoc.Text.Trim() + "\r\n" + string.Join(Environment.NewLine, dblist.ToArray());
                if (_Util.WriteBackupSetXML(string.Format("{0}({1}_DB)" + bkpsetNameSuffix, bkptype, this.hostString), ApplicationDetails.UserName, BackupSetType.ORACLE_BACKUP_SET))
                {
                    string strBkpsetFileName = _Util.GetBackupsetFilename(string.Format("{0}({1}_DB)" + bkpsetNameSuffix, bkptype, this.hostString), ApplicationDetails.UserName, false);
                    if (!_Util.WriteFile(string.Format(@"{0}\{1}\{2}\", this.ApplicationDetails.AppDataPath, IBCOMMON, this.ApplicationDetails.UserName), strBkpsetFileName + "_bkpdata.txt", Backupdata1, Encoding.Unicode))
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
            catch (Exception oex)
            {
                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace(@"Error in SaveBackupSet. Reason : " + oex.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows the folder dialog repeatedly until the last path segment equals
        /// ORACLE_BACKUP_FOLDER; Cancel returns an empty string at any point.
        /// </summary>
        private string BrowseIBORACLEBackup()
        {
            string strFolderPath = string.Empty;
            string strSelPath = string.Empty;
            try
            {
                LocalFolderBrowseDialog _ibvraultBrowseDialog = new LocalFolderBrowseDialog();
                _ibvraultBrowseDialog.Caption = string.Format(LocalizationUtility.GetLocalizationString("MSG_ORC_SELECTBKPFOLDERCAPTION"), IBIDORACLEBACKUP);
                do
                {
                    if (_ibvraultBrowseDialog.ShowDialog() == DialogResult.OK)
                    {
                        strFolderPath = _ibvraultBrowseDialog.SelectedFolder;
                    }
                    else
                    {
                        return "";
                    }
                    strSelPath = strFolderPath.Trim('\\');
                    // Takes the text from the last backslash to the end; for "C:\Data\X" that is
                    // "\X", and the trim below leaves "X". A path ending in a backslash yields an
                    // empty segment and triggers the message again.
                    strSelPath = strFolderPath.Substring((strFolderPath.LastIndexOf('\\')), strFolderPath.Length - strFolderPath.LastIndexOf('\\'));
                    strSelPath = strSelPath.Trim('\\');
                    if (strSelPath != Constants.ORACLE_BACKUP_FOLDER)
                    {
                        MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_ORC_SELECTBKPFOLDER"), IBIDORACLEBACKUP));
                    }
                } while (strSelPath != Constants.ORACLE_BACKUP_FOLDER);

                // Returns the dialog's own SelectedFolder unchanged, not the trimmed segment.
                return _ibvraultBrowseDialog.SelectedFolder;
            }
            catch (Exception oex)
            {
                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace(@"Error in BrowseIBORACLEBackup. Reason : " + oex.ToString());
                return "";
            }
        }

        public event EventHandler<VersionInfoArgs> VersionInfoVisibleChanged;

        private void rbComplete_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The incomplete-recovery hint shows whenever Complete Recovery is unchecked.
                this.lblMessage4.Visible = !rbComplete.Checked;
            }
            catch (Exception)
            {
            }
        }

        private void btnViewErrLog_Click(object sender, EventArgs e)
        {
            try
            {
                if (System.IO.File.Exists(this.m_sessionlog))
                {
                    // Process.Start with a file path opens the log in the shell's default
                    // application for its extension. The button is hidden afterwards either way.
                    Process.Start(this.m_sessionlog);
                }
                this.btnViewErrLog.Hide();
            }
            catch (Exception oex)
            {
                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace(@"Error in btnViewErrLog_Click. Reason : " + oex.ToString());
            }
        }

        /// <summary>
        /// Only in incomplete-recovery mode, a double-click opens the date/time picker and writes
        /// the result into the selected row. btnOracleRestore_Click later reads row 0, which is the
        /// only row the browse handler creates.
        /// </summary>
        private void lvwOracleRestore_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (rbInComplete.Checked)
                {
                    OracleIncomplete _Oracleincomplete = new OracleIncomplete();

                    if (_Oracleincomplete.ShowDialog() == DialogResult.OK)
                    {
                        this.lvwOracleRestore.m_ListViewControl.SelectedItems[0].SubItems[1].Text = _Oracleincomplete.SelectedDate;
                        this.lvwOracleRestore.m_ListViewControl.SelectedItems[0].SubItems[2].Text = _Oracleincomplete.SelectedTime;
                    }
                }
            }
            catch (Exception oex)
            {
                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace(@"Error in lvwOracleRestore_MouseDoubleClick. Reason : " + oex.ToString());
            }
        }

        private void pictOraRstHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // The tooltip text is built on each click and attached to the icon; toolTip2's
                // balloon style and delays come from the designer settings.
                string sToolTip = string.Format(ToolTips.GetLocalizationString("MSG_HELP_BROWSE_LOCAL"), Constants.ORC_BACKUP_FOLDER, ToolTips.GetLocalizationString("TT_ORACLESERVER"), Util.ProductName);
                this.toolTip2.ToolTipTitle = string.Format(ToolTips.GetLocalizationString("MSG_HELP_TOOLTIP_TITLE"), Constants.ORC_BACKUP_FOLDER);
                this.toolTip2.SetToolTip(this.pictOraRstHelp, sToolTip);
            }
            catch
            {
            }
        }

        private void pnlOracleRestore_MouseHover(object sender, EventArgs e)
        {
            try
            {
                this.toolTip1.RemoveAll();
            }
            catch
            {
            }
        }

        private void btnSaveBkpset_Click(object sender, EventArgs e)
        {
            try
            {
                // Success is reported only when SaveBackupSet returns true; that method shows its
                // own messages for each failure.
                if (SaveBackupSet())
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_SAVE_SUCCESS"));
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds the set name from the current radio choice, so the set deleted depends on whether
        /// local backup is checked. After a Yes and a successful removal, it clears the location,
        /// hides Save and Delete, refreshes the scheduler, and then removes the backup job.
        /// </summary>
        private void btnDeleteBkpset_Click(object sender, EventArgs e)
        {
            Util _Util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
            string bkptype = string.Empty;
            string bkpsetNameSuffix = string.Empty;
            try
            {
                if (this.rbLocalBackup.Checked)
                {
                    bkpsetNameSuffix = "[Local]";
                }
                else
                {
                    bkpsetNameSuffix = string.Empty;
                }
                bkptype = Constants.ORACLE_BKPSET_NAME;
                string bkpNameToDel = string.Format("{0}({1}_DB)" + bkpsetNameSuffix, bkptype, this.hostString);

                if (MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_DELETE"), bkpNameToDel), string.Empty, MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                {
                    if (_Util.RemoveBackupSet(bkpNameToDel, BackupSetType.ORACLE_BACKUP_SET, ApplicationDetails.UserName))
                    {
                        txtOracleBackupLoc.Text = string.Empty;
                        btnDeleteBkpset.Visible = false;
                        btnSaveBkpset.Visible = false;

                        if (this.RefreshSchedulerScreen != null)
                        {
                            this.RefreshSchedulerScreen();
                        }
                        _Util.RemoveBackupJob(bkpNameToDel, BackupSetType.ORACLE_BACKUP_SET, ApplicationDetails.UserName);
                    }
                }
            }
            catch (Exception ex)
            {
                _Util.Write_Trace(@"Error in btnDeleteBkpset_Click. Reason : " + ex.ToString());
            }
        }

        #region Region: Oracle Backup

        private OracleServerControl.BackupType BackupTypeValue;
        Util util;
        private enum BackupType
        {
            OnlineBackup,
            LocalBackup,
            Both
        }

        /// <summary>
        /// Shared by rbLocalBackup and rbBothBackup, and also called directly by Launch with
        /// rbLocalBackup. Because it never reads Checked, its body also runs when either button
        /// becomes unchecked.
        /// </summary>
        private void rbLocalOrBothBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if ((sender as RadioButton).Name == "rbLocalBackup")
                {
                    BackupTypeValue = OracleServerControl.BackupType.LocalBackup;
                }
                else if ((sender as RadioButton).Name == "rbBothBackup")
                {
                    BackupTypeValue = OracleServerControl.BackupType.Both;
                }
                cmbLocalEncrypt.Enabled = true;

                // With no encryption, the location is fixed to the portable drive root and
                // browsing is disabled once a drive value exists. With encryption, the location is
                // cleared and the user must browse.
                if (cmbLocalEncrypt.SelectedIndex == 0)
                {
                    this.lblBackupLoc.Text = LocalizationUtility.GetLocalizationString("LBL_ORA_LOCAL_BKP_PATH");
                    string drive = string.Empty;
                    util.ReadUserProfile(ApplicationDetails.AppDataPath + @"IBCOMMON\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref drive);
                    if (drive.Length > 0)
                    {
                        drive = drive[0].ToString();
                        this.txtOracleBackupLoc.Text = drive + @":\";
                        btnBackupLocBrowse.Enabled = false;
                    }
                }
                else
                {
                    this.lblBackupLoc.Text = LocalizationUtility.GetLocalizationString("LBL_ORA_LOCAL_ENC_BKP_PATH");
                    this.txtOracleBackupLoc.Text = string.Empty;
                    btnBackupLocBrowse.Enabled = true;
                }
                // Re-laid out because the label text just changed length; the box starts 5 px
                // after the label and ends 5 px before the browse button.
                txtOracleBackupLoc.Left = lblBackupLoc.Right + 5;
                txtOracleBackupLoc.Width = btnBackupLocBrowse.Left - txtOracleBackupLoc.Left - 5;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disables the encryption combo and restores any saved location (or blank). It then raises
        /// VersionInfoVisibleChanged with false. Launch calls it with null arguments, which the
        /// body never reads.
        /// </summary>
        private void rbOnlineBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cmbLocalEncrypt.Enabled = false;
                BackupTypeValue = OracleServerControl.BackupType.OnlineBackup;

                this.lblBackupLoc.Text = LocalizationUtility.GetLocalizationString("LBL_ORA_ONLINE_BKP_PATH");
                txtOracleBackupLoc.Left = lblBackupLoc.Right + 5;
                txtOracleBackupLoc.Width = btnBackupLocBrowse.Left - txtOracleBackupLoc.Left - 5;
                btnBackupLocBrowse.Enabled = true;

                this.txtOracleBackupLoc.Text = string.IsNullOrEmpty(this.strTempBackupLocation) ? string.Empty : this.strTempBackupLocation;

                if (VersionInfoVisibleChanged != null)
                {
                    this.VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Repeats the dialog until the chosen folder passes the write-access check; network drives
        /// may be picked. An empty selection repeats without a message, and Cancel leaves the
        /// current text as it was.
        /// </summary>
        private void btnBackupLocBrowse_Click(object sender, EventArgs e)
        {
            Util oUtil = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);

            try
            {
                LocalFolderBrowseDialog _ibvraultBrowseDialog = new LocalFolderBrowseDialog();
                _ibvraultBrowseDialog.IncludeNetworkDrive = true;
                _ibvraultBrowseDialog.Caption = LocalizationUtility.GetLocalizationString("MSG_SEL_LOCAL_DIR");
                string strFolderPath = string.Empty;
                bool hasWriteAccess = false;
                do
                {
                    if (_ibvraultBrowseDialog.ShowDialog() == DialogResult.OK)
                    {
                        strFolderPath = _ibvraultBrowseDialog.SelectedFolder;
                        if (!string.IsNullOrEmpty(strFolderPath))
                        {
                            hasWriteAccess = oUtil.ChkforWriteAccess_Folder(strFolderPath);
                            if (!hasWriteAccess)
                            {
                                MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), strFolderPath), string.Empty, MessageBoxFormButtons.OK);
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                } while (!hasWriteAccess);

                txtOracleBackupLoc.Text = strFolderPath;
            }
            catch (Exception ex)
            {
                oUtil.Write_Trace(@"Error in btnBackupLocBrowse_Click. Reason : " + ex.ToString());
            }
        }

        private void pictOnlineBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // The help text is set on click; the balloon tooltip shows on later hovers using
                // toolTip2's delays.
                string sToolTip = ToolTips.GetLocalizationString("MSG_ADV_ONLINE_BKP");
                this.toolTip2.SetToolTip(this.pictOnlineBkpHelp, sToolTip);
            }
            catch { }
        }

        private void pictLocalBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Same approach as the online help icon, using the local-backup help string.
                string sToolTip = ToolTips.GetLocalizationString("MSG_ADV_LOCAL_BKP");
                this.toolTip2.SetToolTip(this.pictLocalBkpHelp, sToolTip);
            }
            catch { }
        }

        #endregion

        #region Region: Oracle Restore

        /// <summary>
        /// Validates the folder name through BrowseIBORACLEBackup, stores the path, and asks
        /// oraclass for the backup's details. It then replaces the list with one row of name, date,
        /// time, mode and DBID. If no name comes back, the previous m_dbname is reused for the row
        /// and for the restore.
        /// </summary>
        private void btnOracleBkpFolderBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                string m_DbName = string.Empty;
                string mode = string.Empty;
                string m_Date = string.Empty;
                string m_Time = string.Empty;
                string m_Dbid = string.Empty;
                string m_sessionkey = string.Empty;
                string m_bushandle = string.Empty;
                string strFileName = string.Empty;
                strFileName = BrowseIBORACLEBackup();
                if (strFileName == string.Empty)
                {
                    return;
                }
                this.txtBackupDir.Text = strFileName;
                this.m_Backuppath = strFileName;
                this.oracleInstance.OracleRestoreDetails(this.userName, this.password, this.hostString, this.txtBackupDir.Text, ref m_DbName, ref m_Dbid, ref mode, ref m_Date, ref m_Time, ref m_sessionkey, ref m_bushandle);
                if ((m_DbName != string.Empty))
                {
                    this.m_dbname = m_DbName;
                }

                this.lvwOracleRestore.m_ListViewControl.Items.Clear();

                ListViewItem lstItem = new ListViewItem();
                lstItem.Text = this.m_dbname;
                lstItem.SubItems.Add(m_Date);
                lstItem.SubItems.Add(m_Time);
                lstItem.SubItems.Add(mode);
                lstItem.SubItems.Add(m_Dbid);
                this.lvwOracleRestore.m_ListViewControl.Items.Add(lstItem);
            }
            catch (Exception oex)
            {
                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace(@"Error in pictOracleBkpFolderBrowse_Click. Reason : " + oex.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Repeats the encryption branch of rbLocalOrBothBackup_CheckedChanged, so changes to the
        /// location rules must be made in both places. Launch's SelectedIndex = 1 also triggers it.
        /// </summary>
        private void cmbLocalEncrypt_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbLocalEncrypt.SelectedIndex == 0)
                {
                    this.lblBackupLoc.Text = LocalizationUtility.GetLocalizationString("LBL_ORA_LOCAL_BKP_PATH");
                    string drive = string.Empty;
                    util.ReadUserProfile(ApplicationDetails.AppDataPath + @"IBCOMMON\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref drive);
                    if (drive.Length > 0)
                    {
                        drive = drive[0].ToString();
                        this.txtOracleBackupLoc.Text = drive + @":\";
                        btnBackupLocBrowse.Enabled = false;
                    }
                }
                else
                {
                    this.lblBackupLoc.Text = LocalizationUtility.GetLocalizationString("LBL_ORA_LOCAL_ENC_BKP_PATH");
                    this.txtOracleBackupLoc.Text = string.Empty;
                    btnBackupLocBrowse.Enabled = true;
                }
                txtOracleBackupLoc.Left = lblBackupLoc.Right + 5;
                txtOracleBackupLoc.Width = btnBackupLocBrowse.Left - txtOracleBackupLoc.Left - 5;
            }
            catch
            {
            }
        }
    }
}
