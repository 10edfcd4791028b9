using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using IDComponent.AdvanceBackup.SQLUserDefinedTypes;
using IDComponent.Utility;
using IDComponent.TCP;
using IDComponent.AppResource;
using System.Diagnostics;
using UserControls;
using UserControls.Utility;
using System.Drawing;

namespace AdvanceBackup.SQLServer
{
    public class SQLServerControl : UserControl
    {
        /// <summary>
        /// Counts parsed dump rows: it goes up by one for each SQLParseDMP reply added, down by one
        /// in RemoveDMPFile, and back to zero in Reset.
        /// </summary>
        int nGlobalindex = 0;
        /// <summary>
        /// Index of the restore row whose details the detail boxes show now. SelectedIndexChanged
        /// uses it to skip reloading that row and to move the selection back to it while
        /// bRevertSelection is set.
        /// </summary>
        int selectedIndex = 0;
        private BackupType BackupTypeValue = 0;
        /// <summary>
        /// Server name, user name and password from the SQLLogin dialog. Every SQLParseDMP and
        /// SQLRestore request and the saved backup set content reuse them, so they stay empty until
        /// Launch gets OK from that dialog.
        /// </summary>
        string m_strServerName = "";
        string m_strUserName = "";
        string m_strPassword = "";
        /// <summary>
        /// Resource values loaded by the constructor and passed to Util.ReadUserProfile and
        /// WriteUserProfile as the ini file and section names for the per-user and common settings.
        /// </summary>
        string IBWINIDRIVEINI = string.Empty;
        string ELMERAIDRIVE = string.Empty;
        string IBWINSERVERINI = string.Empty;
        string IBCOMMON = string.Empty;

        /// <summary>
        /// Runs RestoreDB off the UI thread. Its ProgressChanged and RunWorkerCompleted handlers
        /// come back on the UI thread that started it.
        /// </summary>
        BackgroundWorker bgWorkerRestore;
        /// <summary>
        /// Set by Launch. The handlers that log through this field, rather than building a local
        /// Util, rely on Launch having run first.
        /// </summary>
        Util util;
        LocalFolderBrowseDialog folderBrowserDialog1;
        /// <summary>
        /// Parsed dump details, created by Launch in restore mode. Entries are added and removed
        /// together with rows of lvwRstDatabases, so a row's index is the index of its entry here.
        /// </summary>
        List<DMPDetails> dmpDetailsList;
        /// <summary>
        /// One status per SQLRestore reply in the current run; btnRestore_Click clears it before
        /// each run.
        /// </summary>
        List<SQLRestoreStatus> lstSqlRestoreStatus = new List<SQLRestoreStatus>();
        string AppPath = string.Empty;
        string IB_ID_SQLDBLISTEXE = ResourceDictionary.Resources.GetResource("IB_ID_SQLDBLISTEXE");
        string IB_ID_SQLBACKUPEXE = ResourceDictionary.Resources.GetResource("IB_ID_SQLBACKUPEXE");
        /// <summary>
        /// File names joined to AppPath. ErrorLog is deleted at the start of RestoreDB and again
        /// before each restore request.
        /// </summary>
        private string TraceFile = "SQLAttachTraceFile.txt";
        private string OutputLog = "SQLAttachLog.txt";
        private string ErrorLog = "SQLErrorAttachFile.txt";
        /// <summary>
        /// Handshake between the restore loop on the worker thread and the reply handler on the UI
        /// thread. RestoreDB clears it before each request, and a SQLRestore reply or a server stop
        /// sets it back to true. It starts as true so nothing waits before the first request.
        /// </summary>
        private bool restCompleted = true;

        /// <summary>
        /// Collection of user simple mode database names.
        /// </summary>
        private List<string> SimpleDBList;

        /// <summary>
        /// True only while RemoveDMPFile reselects a row, so the SelectedIndexChanged this raises
        /// loads the new row instead of reverting the selection.
        /// </summary>
        bool bLoading = false;
        /// <summary>
        /// Set by txtDatabaseName_Leave when the name box is left blank and no original name
        /// exists. While it is set, SelectedIndexChanged moves the selection back to selectedIndex
        /// and puts focus back in the name box.
        /// </summary>
        bool bRevertSelection = false;
        /// <summary>
        /// Set by Launch in backup mode from the ACCTYPE and DATACENTER profile values.
        /// </summary>
        bool bIsRSyncUser = false;

        /// <summary>
        /// Raised with "1" after a parse or restore request is sent and with "0" when an
        /// AdvanceBackupResponse arrives. Events from SQLLogin and DiskImageMapDetails pass through
        /// it unchanged, with this control as sender.
        /// </summary>
        public event EventHandler<Util.StatusEventArgs> StopServicePolling;

        /// <summary>
        /// Wires the restore worker and loads the resource values. ApplicationDetails is not read
        /// here, so it can be set after construction, but it must be set before Launch.
        /// </summary>
        public SQLServerControl()
        {
            InitializeComponent();

            bgWorkerRestore = new BackgroundWorker();
            bgWorkerRestore.DoWork += new DoWorkEventHandler(bgWorkerRestore_DoWork);
            bgWorkerRestore.ProgressChanged += new ProgressChangedEventHandler(bgWorkerRestore_ProgressChanged);
            bgWorkerRestore.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorkerRestore_RunWorkerCompleted);
            // Needed because UpdateProgress calls ReportProgress, which throws
            // InvalidOperationException when the worker is not set to report progress.
            bgWorkerRestore.WorkerReportsProgress = true;

            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
        }

        /// <summary>
        /// Gets or sets the AppDetails Collections 
        /// </summary>
        public AppDetails ApplicationDetails { get; set; }

        /// <summary>
        /// True from btnRestore_Click until the worker completes or the server stops. The wait loop
        /// in RestoreDB ends as soon as it turns false.
        /// </summary>
        public bool IsRestoreInProgress { get; set; }

        /// <summary>
        /// The Delete key on the restore list removes the selected dump once the user confirms in
        /// RemoveDMPFile. Setting Handled keeps the key from being processed further.
        /// </summary>
        void m_ListViewControl_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyData == Keys.Delete && lvwRstDatabases.m_ListViewControl.SelectedItems.Count > 0 && lvwRstDatabases.m_ListViewControl.SelectedIndices.Count > 0)
                {
                    int index = lvwRstDatabases.m_ListViewControl.SelectedIndices[0];
                    RemoveDMPFile(index);
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                util.Write_Trace(util.FormatExceptionData(exception));
            }
        }

        /// <summary>
        /// Copies the dmpDetailsList entry of the selected row into the detail boxes, cutting
        /// stored file paths down to their folders for display.
        /// </summary>
        void m_ListViewControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // With two or more rows, an empty selection or a reselection of the row already
                // shown returns early, so edits in the boxes are not overwritten with stored
                // values.
                if (lvwRstDatabases.m_ListViewControl.Items.Count > 1)
                {
                    if (lvwRstDatabases.m_ListViewControl.SelectedItems.Count == 0)
                    {
                        return;
                    }

                    string fileName = lvwRstDatabases.m_ListViewControl.SelectedItems[0].Text;
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        fileName = Path.GetFileName(fileName);
                        if (fileName == lblDMPFileName.Text && lvwRstDatabases.m_ListViewControl.SelectedIndices[0] == selectedIndex)
                        {
                            return;
                        }
                    }
                }

                // bRevertSelection means the name box was left blank. The selection goes back to
                // the previous row and focus returns to the name box instead of loading the new
                // row.
                if (!bLoading && bRevertSelection)
                {
                    lvwRstDatabases.m_ListViewControl.Items[selectedIndex].Selected = true;
                    txtDatabaseName.Focus();
                    return;
                }

                // Uses the row index as an index into dmpDetailsList, which relies on the two
                // staying in the same order.
                string sDataFileName = dmpDetailsList[lvwRstDatabases.m_ListViewControl.SelectedItems[0].Index].sDMPDataPath;
                string sLogFileName = dmpDetailsList[lvwRstDatabases.m_ListViewControl.SelectedItems[0].Index].sDMPLogPath;
                string sDatabaseName = dmpDetailsList[lvwRstDatabases.m_ListViewControl.SelectedItems[0].Index].sRstDataBaseName;
                string sDataPath = dmpDetailsList[lvwRstDatabases.m_ListViewControl.SelectedItems[0].Index].sRstDataPath;
                string sLogPath = dmpDetailsList[lvwRstDatabases.m_ListViewControl.SelectedItems[0].Index].sRstLogPath;
                string sDMPName = dmpDetailsList[lvwRstDatabases.m_ListViewControl.SelectedItems[0].Index].sDMPName;

                txtDataFileName.Text = sDataFileName;
                txtLogFileName.Text = sLogFileName;

                if (!string.IsNullOrEmpty(sDatabaseName))
                {
                    // Names from the server carry brackets and names saved from the text box do
                    // not; trimming covers both, so "[Sales]" and "Sales" both show as Sales.
                    txtDatabaseName.Text = sDatabaseName.TrimStart('[').TrimEnd(']');
                }
                else
                {
                    txtDatabaseName.Text = string.Empty;
                }

                if (!string.IsNullOrEmpty(sDataPath))
                {
                    // Keeps the folder part of a stored file path: "D:\Data\Sales.mdf" gives
                    // "D:\Data". A file in a drive root gives "D:", which is two characters, so a
                    // backslash is added to make "D:\".
                    txtRstDataFileName.Text = sDataPath.Substring(0, sDataPath.LastIndexOf('\\'));
                    if (txtRstDataFileName.Text.Trim().Length == 2)
                    {
                        txtRstDataFileName.Text += "\\";
                    }
                }
                else
                {
                    txtRstDataFileName.Text = string.Empty;
                }

                if (!string.IsNullOrEmpty(sLogPath))
                {
                    txtRstLogFileName.Text = sLogPath.Substring(0, sLogPath.LastIndexOf('\\'));
                    if (txtRstLogFileName.Text.Trim().Length == 2)
                    {
                        txtRstLogFileName.Text += "\\";
                    }
                }
                else
                {
                    txtRstLogFileName.Text = string.Empty;
                }

                // Shows just the file name: "E:\Bk\[Sales].dmp" shows "[Sales].dmp".
                lblDMPFileName.Text = sDMPName.Substring(sDMPName.LastIndexOf("\\") + 1);

                // Remembered so that a later blank database name can move the selection back here.
                selectedIndex = lvwRstDatabases.m_ListViewControl.SelectedIndices[0];               
            }
            catch (Exception ex)
            {
                Util util = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
                util.Write_Trace("m_ListViewControl_SelectedIndexChanged. Reason : " + ex.ToString());
            }
        }

        /// <summary>
        /// Keeps a running byte total of the checked databases. ItemCheck fires before the check
        /// state changes, so CheckedItems does not yet reflect the item being changed.
        /// </summary>
        void m_ListViewControl_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            try
            {
                long ll_size = 0, ll_TotalBackupSize = 0;

                // The hidden lblTotalSize holds the exact byte total as text. Until that total is
                // first written it still shows its initial text "TotalSize", so the total is
                // parsed back from the formatted size label instead.
                if (string.IsNullOrEmpty(lblTotalSize.Text.Trim()) || lblTotalSize.Text == "TotalSize")
                {
                    ll_TotalBackupSize = Util.GetSizeinBytes(lblBkpSizeValue.Text.Trim());
                }
                else
                {
                    ll_TotalBackupSize = (long)Convert.ToUInt64(lblTotalSize.Text.Trim());
                }

                // With nothing checked, the total starts from zero. This drops any stale value
                // left in lblTotalSize after LoadSQLBkpSetContent has unchecked everything and
                // reset the size label.
                if (lvwBkpDatabases.m_ListViewControl.CheckedItems.Count == 0)
                {
                    ll_TotalBackupSize = 0;
                }

                // Column 1 holds the formatted size added by Launch. For example, a total of 3000
                // bytes with an item of 500 bytes becomes 3500 when the item is checked and 2500
                // when it is unchecked.
                ll_size = Util.GetSizeinBytes(lvwBkpDatabases.m_ListViewControl.Items[e.Index].SubItems[1].Text);

                if (e.NewValue == CheckState.Checked)
                {
                    ll_TotalBackupSize += ll_size;
                }
                else if (e.NewValue == CheckState.Unchecked)
                {
                    ll_TotalBackupSize -= ll_size;
                }

                lblBkpSizeValue.Text = Util.FormatSize(ll_TotalBackupSize);
                // Re-anchors the size value to the right edge of the list, because its width
                // changes with its text, and keeps the caption 5 pixels to its left.
                lblBkpSizeValue.Left = lvwBkpDatabases.Right - lblBkpSizeValue.Width;
                lblBkpSize.Left = lblBkpSizeValue.Left - lblBkpSize.Width - 5;

                lblTotalSize.Text = Convert.ToString(ll_TotalBackupSize);

                // Lets pending paint messages run so the new size shows even while a loop is still
                // changing checks.
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                Util util = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
                util.Write_Trace("m_ListViewControl_ItemCheck. Reason : " + ex.ToString());
            }
        }

        /// <summary>
        /// This method checks whether the destination drive has sufficient free space against selected backup size
        /// </summary>
        /// <returns></returns>
        private bool CheckIsSpaceAvailable()
        {
            // Compares the selected size with the free space on the destination drive. An empty
            // destination returns true without any check, and any error returns false.
            Util util = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
            try
            {
                string provideDrive = string.Empty;
                string dataBaseBackupLocalPath = txtBackupDest.Text.Trim();
                if (!string.IsNullOrEmpty(dataBaseBackupLocalPath))
                {
                    // A path that starts with a backslash is treated as UNC and mapped back to a
                    // drive. Otherwise the first character is the drive letter: "E:\Backups" gives
                    // "E", which DriveInfo accepts.
                    if (dataBaseBackupLocalPath.Trim().StartsWith(@"\"))
                    {
                        provideDrive = util.UNCPathToMappedDrive(dataBaseBackupLocalPath);
                    }
                    else
                    {
                        provideDrive = dataBaseBackupLocalPath.Substring(0, 1);
                    }

                    DriveInfo driveInfo = new DriveInfo(provideDrive);
                    // The size is parsed back from the formatted label text, so the check uses the
                    // displayed size rather than the exact total in lblTotalSize.
                    if (Util.GetSizeinBytes(lblBkpSizeValue.Text.Trim()) > driveInfo.AvailableFreeSpace)
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("BKPSET_SIZE_MORE"));
                        return false;
                    }
                }
            }
            catch (Exception exception)
            {
                util.Write_Trace("Error in CheckIsSpaceAvailable, Reason:" + exception.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Lets the user add .dmp files, including files on network drives. Errors here are dropped
        /// without being logged.
        /// </summary>
        private void btnBrowseDMP_Click(object sender, EventArgs e)
        {
            try
            {
                LocalFileBrowseDialog localFolderBrowseDialog = new LocalFileBrowseDialog();
                localFolderBrowseDialog.Filter = "*.dmp";
                localFolderBrowseDialog.IsMultiSelect = true;
                localFolderBrowseDialog.IncludeNetworkDrive = true;
                localFolderBrowseDialog.Caption = string.Format(UserControls.Utility.LocalizationUtility.GetLocalizationString("LBLSELDBFILE"), Constants.SQL_BKP_FOLDER);

                if (localFolderBrowseDialog.ShowDialog() == DialogResult.OK)
                {
                    LoadSelectedDMPFiles(localFolderBrowseDialog.FileNames.ToArray());
                }
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Sends one SQLParseDMP request per new file. The replies arrive later in
        /// Instance_MessageReceived, which fills dmpDetailsList and the list view.
        /// </summary>
        private void LoadSelectedDMPFiles(string[] dmpFiles)
        {
            try
            {
                string srcFilePath = string.Empty;
                string mapPullDrives = string.Empty;

                string AppDataPath = IDComponent.Utility.Util.GetLocalPath();
                Util util = new Util(AppDataPath, Application.StartupPath);

                string originalUNCPath = string.Empty;

                foreach (var dmpFile in dmpFiles)
                {
                    // Skips a file whose path equals the sDMPName of an entry already parsed. The
                    // comparison is exact and case-sensitive, and files still waiting for a reply
                    // are not in the list yet.
                    if (dmpDetailsList != null && dmpDetailsList.Count > 0
                        && dmpDetailsList.Any(item => item.sDMPName.Equals(dmpFile)))
                    {
                        continue;
                    }

                    // Drive letter taken from the path root: "Z:\Bk\[Sales].dmp" gives "Z".
                    string driveLetter = Path.GetPathRoot(dmpFile)[0].ToString();

                    srcFilePath = util.GetUNCPath(dmpFile);

                    // mapPullDrives collects tokens such as "Z::" so the map dialog opens only
                    // once per network drive in this call, even when several files come from the
                    // same drive.
                    if (srcFilePath.StartsWith(@"\\") && !mapPullDrives.Contains(driveLetter))
                    {
                        originalUNCPath = util.LetterToUNCPath(driveLetter);
                        mapPullDrives = mapPullDrives + driveLetter + "::";

                        util.Write_Trace("LoadSelectedDMPFiles(): UncPath before opening form: " + originalUNCPath);

                        DiskImageMapDetails mapDriveFormDetails = new DiskImageMapDetails(driveLetter, originalUNCPath);
                        mapDriveFormDetails.StopServicePolling += new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);
                        DialogResult result = mapDriveFormDetails.ShowDialog();
                        mapDriveFormDetails.StopServicePolling -= new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);
                        // If the user does not confirm the mapping, that file is skipped and no
                        // request is sent for it.
                        if (result != DialogResult.OK)
                        {
                            MessageBoxForm.Show("Unable to get the UNC path for drive: " + driveLetter);
                            continue;
                        }
                    }

                    // originalUNCPath travels with the request and comes back as sOriginalUncPath,
                    // which RestoreDB sends again in the restore request.
                    TCPClientWrapper.Instance.SendMessage(new SQLParseDMP(m_strUserName, m_strPassword, m_strServerName, srcFilePath, originalUNCPath));

                    // "1" tells the host that a request is now pending.
                    if (StopServicePolling != null)
                    {
                        StopServicePolling(this, new Util.StatusEventArgs("1"));
                    }
                }
            }
            catch (Exception ex)
            {
                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace("LoadSelectedDMPFiles. Reason : " + ex.ToString());
            }
        }

        /// <summary>
        /// Writes the restore name and folders from the boxes into the dmpDetailsList entry of the
        /// selected row.
        /// </summary>
        private void SaveDatabaseDetails()
        {
            try
            {
                Thread.Sleep(500);

                if (lvwRstDatabases.m_ListViewControl.SelectedItems.Count > 0)
                {
                    // A backslash is appended so the stored value reads as a path inside the
                    // folder, and readers take the part before the last backslash: "D:\Data" is
                    // stored as "D:\Data\" and read back as "D:\Data". An empty box is stored as
                    // "\" and read back as an empty folder.
                    Savedatabasedetails(ref dmpDetailsList, lvwRstDatabases.m_ListViewControl.SelectedItems[0].Text, txtDatabaseName.Text, txtRstDataFileName.Text + "\\", txtRstLogFileName.Text + "\\");
                }
            }
            catch (Exception ex)
            {
                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace("SaveDatabaseDetails. Reason : " + ex.ToString());
            }
        }

        /// <summary>
        /// Prepares the control for backup when isBackup is true, and for restore otherwise.
        /// Returns false if the user cancels the login or the backup folder dialog, or if an error
        /// occurs. IsFromLocalBackup preselects a local-only backup to the portable drive.
        /// </summary>
        public bool Launch(bool isBackup, bool IsFromLocalBackup)
        {
            // Sets the shared util field. Other handlers log through it, so this must run before
            // they do.
            util = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
            try
            {
                // The save and delete buttons stay hidden unless LoadSQLBkpSetContent finds a
                // saved set for this server.
                btnSaveBkpset.Visible = false;
                btnDeleteBkpset.Visible = false;

                SQLLogin sqlLogin = null;

                lblBkpSizeValue.Text = "0 B";
                this.IsRestoreInProgress = false;

                sqlLogin = new SQLLogin();
                sqlLogin.StopServicePolling += new EventHandler<Util.StatusEventArgs>(sqlLogin_StopServicePolling);
                sqlLogin.ApplicationDetails = this.ApplicationDetails;

                List<DatabaseDetail> databases;
                // Cancelling the login ends Launch with false before any list or TCP handler is
                // set up.
                if (sqlLogin.ShowDialog() == DialogResult.OK)
                {
                    databases = sqlLogin.Databases;
                    m_strServerName = sqlLogin.ServerName;
                    m_strUserName = sqlLogin.UserName;
                    m_strPassword = sqlLogin.Password;

                    //Set the user defined DB list with Simple mode objects.
                    SimpleDBList = new List<string>();
                    SimpleDBList = sqlLogin.SimpleDbList;
                }
                else
                {
                    return false;
                }

                // Don't hide the selection for restore.
                lvwRstDatabases.m_ListViewControl.HideSelection = false;

                // SQLLogin has closed, so its polling events no longer need forwarding.
                sqlLogin.StopServicePolling -= new EventHandler<Util.StatusEventArgs>(sqlLogin_StopServicePolling);

                lvwBkpDatabases.chk_Selectall.Visible = true;
                lvwBkpDatabases.m_ListViewControl.CheckBoxes = true;
                lvwBkpDatabases.m_ListViewControl.Columns.Clear();
                lvwBkpDatabases.m_ListViewControl.Columns.Add(UserControls.Utility.LocalizationUtility.GetLocalizationString("LVW_COL_DBNAME"), 417);
                lvwBkpDatabases.m_ListViewControl.Columns.Add(UserControls.Utility.LocalizationUtility.GetLocalizationString("MAINUI_BCKUPSET_HEADER_SIZE"), 250);

                // Removing the handler first stops repeated Launch calls from attaching ItemCheck
                // twice, which would count each size twice. Removing a handler that is not
                // attached does nothing.
                try
                {
                    lvwBkpDatabases.m_ListViewControl.ItemCheck -= new ItemCheckEventHandler(m_ListViewControl_ItemCheck);
                }
                catch
                {
                }

                lvwBkpDatabases.m_ListViewControl.ItemCheck += new ItemCheckEventHandler(m_ListViewControl_ItemCheck);

                #region 'Restore'

                lvwRstDatabases.m_ListViewControl.Columns.Clear();
                lvwRstDatabases.m_ListViewControl.CheckBoxes = false;
                lvwRstDatabases.m_ListViewControl.Columns.Add(UserControls.Utility.LocalizationUtility.GetLocalizationString("LVW_COL_DB_BKPFILE"), 317);
                lvwRstDatabases.m_ListViewControl.Columns.Add(UserControls.Utility.LocalizationUtility.GetLocalizationString("MAINUI_BCKUPSET_HEADER_SIZE"), 112);
                lvwRstDatabases.m_ListViewControl.Columns.Add(UserControls.Utility.LocalizationUtility.GetLocalizationString("LVW_COL_MOD_DATE"), 143);
                lvwRstDatabases.m_ListViewControl.Columns.Add(UserControls.Utility.LocalizationUtility.GetLocalizationString("LV_STATUS"), 119);
                lvwRstDatabases.m_ListViewControl.SelectedIndexChanged += new EventHandler(m_ListViewControl_SelectedIndexChanged);
                // The same remove-then-add pattern, so one Delete key press runs RemoveDMPFile
                // only once.
                lvwRstDatabases.m_ListViewControl.KeyDown -= new KeyEventHandler(m_ListViewControl_KeyDown);
                lvwRstDatabases.m_ListViewControl.KeyDown += new KeyEventHandler(m_ListViewControl_KeyDown);
                // Only one row can be selected, because the detail boxes show a single entry.
                lvwRstDatabases.m_ListViewControl.MultiSelect = false;


                if (isBackup)
                {
                    string AccType = string.Empty;
                    // Both values come from the user's server ini under AppDataPath. An "IBWIN"
                    // account type or a "privatecloud" data center hides the panel with the online
                    // and local choices.
                    util.ReadUserProfile(this.ApplicationDetails.AppDataPath + IBCOMMON + "\\" + this.ApplicationDetails.UserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref AccType);
                    string dataCenter = string.Empty;
                    util.ReadUserProfile(this.ApplicationDetails.AppDataPath + IBCOMMON + "\\" + this.ApplicationDetails.UserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "DATACENTER", ref dataCenter);
                    if (AccType == "IBWIN" || dataCenter.ToLowerInvariant() == "privatecloud")
                    {
                        bIsRSyncUser = true;
                        this.pnlBackupOptions.Hide();
                    }
                    else
                    {
                        bIsRSyncUser = false;
                        this.pnlBackupOptions.Show();
                    }

                    // Positions the buttons and options relative to the destination box and the
                    // database list, whose sizes vary with the localized text.
                    btnSqlBkpSchNow.Top = txtBackupDest.Bottom + 30;
                    lblTopMessage.Top = 15;
                    pnlBackupOptions.Top = lblTopMessage.Bottom + 10;
                    pnlSqlBackup.BringToFront();
                    pnlSqlBackup.Visible = true;
                    pnlSqlRestore.Visible = false;

                    pictOnlineBkpHelp.Left = rbOnlineBkp.Right + 4;
                    rbLocalBkp.Left = pictOnlineBkpHelp.Right + 80;
                    cmbLocalEncrypt.Left = rbLocalBkp.Right + 4;
                    pictLocalBkpHelp.Left = cmbLocalEncrypt.Right + 4;
                    // Index 1 is "Encrypt local backup data". Setting it raises
                    // cmbLocalEncrypt_SelectedIndexChanged.
                    cmbLocalEncrypt.SelectedIndex = 1;
                    txtBackupDest.Left = lblSQLLocalBkpPath.Right + 5;
                    btnBrowsePath.Top = txtBackupDest.Top - 1;
                    btnBrowsePath.Left = lvwBkpDatabases.Right - btnBrowsePath.Width;
                    txtBackupDest.Width = btnBrowsePath.Left - txtBackupDest.Left - 5;
                    lblBkpSizeValue.Left = lblBkpSize.Right + 5;
                    btnDeleteBkpset.Left = btnSaveBkpset.Right + 5;
                    btnSaveBkpset.Top = btnDeleteBkpset.Top = btnSqlBkpSchNow.Top;
                    lblBkpSizeValue.Left = lvwBkpDatabases.Right - lblBkpSizeValue.Width;
                    lblBkpSize.Left = lblBkpSizeValue.Left - lblBkpSize.Width - 5;
                    pnlBackupType.Location = new Point(lvwBkpDatabases.Left - 4, lvwBkpDatabases.Bottom + 5);

                    // A local backup launch targets the portable drive. Only the first character
                    // of the stored value is used, so "F" gives "F:\", and browsing is turned off
                    // so the destination stays there.
                    if (IsFromLocalBackup)
                    {
                        rbLocalBkp.Checked = true;
                        string PortableDrive = string.Empty;
                        util.ReadUserProfile(this.ApplicationDetails.AppDataPath + @"IBCOMMON\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref PortableDrive);

                        if (PortableDrive.Length > 0)
                        {
                            PortableDrive = PortableDrive[0].ToString();
                            txtBackupDest.Text = PortableDrive + ":\\";
                            btnBrowsePath.Enabled = false;
                        }
                    }
                    else
                    {
                        rbOnlineBkp.Checked = true;
                    }
                }
                else
                {
                    // A fresh list for each restore session; rows added from here on follow its
                    // order.
                    this.dmpDetailsList = new List<DMPDetails>();

                    // Add an event handler to the TCP message arrival.
                    TCPClientWrapper.Instance.MessageReceived += new MessageReceivedEventHandler(Instance_MessageReceived);

                    // Add an event to the server disconnection.
                    TCPClientWrapper.Instance.ServerStopped += new EventHandler<EventArgs>(Instance_ServerStopped);

                    // The message handlers are attached before LoadSelectedDMPFiles sends any
                    // request, so no reply is missed. backUpFolder ends up as the folder the user
                    // chose.
                    string backUpFolder = string.Empty;
                    List<string> dmpCollection = new List<string>();

                    try
                    {
                        LocalFolderBrowseDialog frmDirDialog = new LocalFolderBrowseDialog();
                        frmDirDialog.IncludeNetworkDrive = true;
                        frmDirDialog.Caption = string.Format(LocalizationUtility.GetLocalizationString("MSG_SQL_SEL_BKP_DIR"), IDComponent.Utility.Constants.SQL_BKP_FOLDER);
                        // Reopens the folder dialog until the last segment of the chosen path
                        // equals Constants.SQL_BKP_FOLDER. Cancelling detaches both TCP handlers
                        // and returns false.
                        do
                        {
                            frmDirDialog.Refresh();

                            if (frmDirDialog.ShowDialog() == DialogResult.OK)
                            {
                                backUpFolder = frmDirDialog.SelectedFolder.Trim();
                                if (!backUpFolder.EndsWith(IDComponent.Utility.Constants.SQL_BKP_FOLDER))
                                {
                                    MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_SQL_SEL_BKP_DIR"),
                                          IDComponent.Utility.Constants.SQL_BKP_FOLDER));
                                }
                            }
                            else
                            {
                                TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);

                                // Remove the event from the server disconnection.
                                TCPClientWrapper.Instance.ServerStopped -= new EventHandler<EventArgs>(Instance_ServerStopped);

                                return false;
                            }
                        }
                        while (backUpFolder.Substring(backUpFolder.LastIndexOf(@"\") + 1) != IDComponent.Utility.Constants.SQL_BKP_FOLDER);
                    }
                    catch
                    {
                    }

                    // If the folder holds a Sqlbackup.ini, dump paths are built from its entries;
                    // otherwise the folder itself is scanned.
                    if (File.Exists(backUpFolder + @"\Sqlbackup.ini"))
                    {
                        string BackupInstance = string.Empty;
                        string _Instance = string.Empty;

                        util.ReadUserProfile(backUpFolder + @"\", "Sqlbackup.ini", "BackupInstance", "Instance", ref BackupInstance);

                        if (!string.IsNullOrEmpty(BackupInstance))
                        {
                            string[] BackupInstances = BackupInstance.Split(new char[] { '\u0008' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (var strInstance in BackupInstances)
                            {
                                // BackupInstance is reused as the buffer for each instance's
                                // "BackupDB" list. The instance names were already split into
                                // BackupInstances, so overwriting it does not disturb the loop.
                                util.ReadUserProfile(backUpFolder + @"\", "Sqlbackup.ini", strInstance, "BackupDB", ref BackupInstance);

                                if (!string.IsNullOrEmpty(BackupInstance))
                                {
                                    string[] DatabaseTime = BackupInstance.Split(new char[] { '\u0008' }, StringSplitOptions.RemoveEmptyEntries);
                                    foreach (var strDBTime in DatabaseTime)
                                    {
                                        // Backslashes and slashes in the instance name become
                                        // spaces to form its folder name. For example, instance
                                        // "HOST\SQLEXPRESS" and database "Sales" give
                                        // "<folder>\HOST SQLEXPRESS\Sales\[Sales].dmp".
                                        _Instance = strInstance.Replace("\\", " ");
                                        _Instance = _Instance.Replace("/", " ");

                                        // Only dump files that exist on disk are added.
                                        if (File.Exists(backUpFolder + @"\" + _Instance + @"\" + strDBTime + @"\[" + strDBTime + "].dmp"))
                                        {
                                            dmpCollection.Add(backUpFolder + @"\" + _Instance + @"\" + strDBTime + "\\[" + strDBTime + "].dmp");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without an ini, only files directly in the folder whose names end in
                        // "].dmp" are taken; subfolders are not searched.
                        string[] files = Directory.GetFiles(backUpFolder + @"\");

                        foreach (var file in files)
                        {
                            if (file.EndsWith("].dmp"))
                            {
                                dmpCollection.Add(file);
                            }
                        }
                    }

                    // Only sends the parse requests; rows appear as the replies arrive, not before
                    // this call returns.
                    LoadSelectedDMPFiles(dmpCollection.ToArray());

                    pnlSqlRestore.BringToFront();
                    pnlSqlRestore.Visible = true;
                    pnlSqlBackup.Visible = false;

                    // Places the add button below the list and the progress text below the detail
                    // table.
                    btnBrowseDMP.Top = lvwRstDatabases.Bottom + 10;
                    lblRestoreProgress.Top = tableLayoutPanel1.Bottom + 10;
                }

                #endregion

                this.BringToFront();

                if (isBackup)
                {
                    // Load the database name and the size in the List View
                    lvwBkpDatabases.m_ListViewControl.Items.Clear();

                    // tempdb is left out. Size is read as kilobytes: "2048" becomes 2097152 bytes
                    // before formatting, and a value that does not parse shows as zero.
                    if (databases != null && databases.Count > 0)
                    {
                        databases.ForEach(database =>
                        {
                            if (database.Name.Trim().ToLowerInvariant() != "tempdb")
                            {
                                ListViewItem item = new ListViewItem();
                                item.Text = database.Name;
                                long size = 0;
                                long.TryParse(database.Size, out size);
                                item.SubItems.Add(Util.FormatSize(size * 1024));
                                lvwBkpDatabases.m_ListViewControl.Items.Add(item);
                            }
                        });

                        // Set names take the form "<SQL_BKPSET>(<server>)", with each backslash in
                        // the server name replaced by "##": "HOST\SQLEXPRESS" becomes
                        // "(HOST##SQLEXPRESS)".
                        LoadSQLBkpSetContent(String.Format("{0}({1})", IDComponent.Utility.Constants.SQL_BKPSET, m_strServerName.Replace("\\", "##")));
                    }
                }

                // Called directly to apply the current radio state. Each handler acts only when
                // its own button is checked, so at most one of them loads a set.
                rbOnlineBackup_CheckedChanged(null, null);
                rbLocalBackup_CheckedChanged(null, null);

                return true;
            }
            catch (Exception ex)
            {
                util.Write_Trace("Error in SQL Launch. Reason : " + ex.ToString());
                return false;
            }
            finally
            {
                // Runs on every exit, including cancel and error, and expects the control to have
                // a parent already.
                this.Parent.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Passes the login dialog's polling events on to the host, with this control as sender.
        /// </summary>
        private void sqlLogin_StopServicePolling(object sender, Util.StatusEventArgs e)
        {
            if (StopServicePolling != null)
            {
                StopServicePolling(this, e);
            }
        }

        /// <summary>
        /// Raised by TCPClientWrapper when the server stops, possibly off the UI thread; the rest
        /// of the method touches controls.
        /// </summary>
        void Instance_ServerStopped(object sender, EventArgs e)
        {
            // Releases the wait loop in RestoreDB, since no reply will arrive.
            restCompleted = true;
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the call on the UI thread without blocking the raising
                // thread; restCompleted has already been set on that thread.
                this.BeginInvoke(new EventHandler<EventArgs>(Instance_ServerStopped), new object[] { sender, e });
                return;
            }
            EnableDisableCtrl(true);
            lblRestoreProgress.Visible = false;
            // Clearing this also fails the wait condition in RestoreDB for each dump that follows,
            // so those dumps do not wait.
            IsRestoreInProgress = false;
        }

        /// <summary>
        /// This method reads response from TCP
        /// </summary>
        void Instance_MessageReceived(object sender, TCPMessage message)
        {
            try
            {
                // Messages can arrive on the TCP thread. Invoke reruns this handler on the UI
                // thread and blocks the caller until that run finishes.
                if (this.InvokeRequired)
                {
                    this.Invoke(new SQLLogin.ParameterizedMethodInvoker(Instance_MessageReceived), new object[] { sender, message });
                }
                else
                {

                    if (message is AdvanceBackupResponse)
                    {
                        // "0" tells the host that the pending request has been answered.
                        if (StopServicePolling != null)
                        {
                            StopServicePolling(this, new Util.StatusEventArgs("0"));
                        }

                        AdvanceBackupResponse response = message as AdvanceBackupResponse;
                        switch (response.CommandType)
                        {
                            // A parsed dump: its entry and its row are added together so the
                            // indexes stay aligned, and the detail boxes show the new entry.
                            case AdvanceCommands.SQLParseDMP:
                                if (response.Response is DMPDetails)
                                {
                                    DMPDetails resDMPDetails = response.Response as DMPDetails;
                                    dmpDetailsList.Add(resDMPDetails);

                                    if (!string.IsNullOrEmpty(resDMPDetails.sDMPName))
                                    {
                                        lblDMPFileName.Text = resDMPDetails.sDMPName.Substring(resDMPDetails.sDMPName.LastIndexOf("\\") + 1);
                                    }

                                    txtDataFileName.Text = resDMPDetails.sDMPDataPath;
                                    txtLogFileName.Text = resDMPDetails.sDMPLogPath;

                                    if (resDMPDetails.sRstDataName != null)
                                    {
                                        // Drops the first and last character, the brackets around
                                        // the name: "[Sales]" gives "Sales".
                                        txtDatabaseName.Text = resDMPDetails.sRstDataBaseName.Substring(1, resDMPDetails.sRstDataBaseName.Length - 2);
                                    }

                                    if (resDMPDetails.sRstDataPath != null)
                                    {
                                        // Folder of the suggested restore path, with "D:" turned
                                        // into "D:\". It is shown only if that folder exists on
                                        // this machine; otherwise the box is left empty.
                                        string tempDataPath = resDMPDetails.sRstDataPath.Substring(0, resDMPDetails.sRstDataPath.LastIndexOf('\\'));
                                        if (tempDataPath.Trim().Length == 2)
                                        {
                                            tempDataPath += "\\";
                                        }

                                        if (Directory.Exists(tempDataPath))
                                        {
                                            txtRstDataFileName.Text = tempDataPath;
                                        }
                                        else
                                        {
                                            txtRstDataFileName.Text = string.Empty;
                                        }
                                    }

                                    if (resDMPDetails.sRstLogPath != null)
                                    {
                                        string tempLogPath = resDMPDetails.sRstLogPath.Substring(0, resDMPDetails.sRstLogPath.LastIndexOf('\\'));
                                        if (tempLogPath.Trim().Length == 2)
                                        {
                                            tempLogPath += "\\";
                                        }

                                        if (Directory.Exists(tempLogPath))
                                        {
                                            txtRstLogFileName.Text = tempLogPath;
                                        }
                                        else
                                        {
                                            txtRstLogFileName.Text = string.Empty;
                                        }
                                    }

                                    nGlobalindex = nGlobalindex + 1;
                                    ListViewItem lvwItem = new ListViewItem();

                                    lvwItem.Text = resDMPDetails.sDMPName;

                                    // Size and modified date are shown only when the dump path can
                                    // be reached from this machine. Either way the row gets three
                                    // sub-items, so the status column at SubItems[3] exists on
                                    // every row.
                                    if (File.Exists(resDMPDetails.sDMPName))
                                    {
                                        FileInfo fi = new FileInfo(resDMPDetails.sDMPName);
                                        string sSize = Util.FormatSize(Convert.ToInt64(fi.Length));
                                        string sModifiedDate = File.GetLastWriteTime(resDMPDetails.sDMPName).ToString();

                                        lvwItem.SubItems.Add(sSize);
                                        lvwItem.SubItems.Add(sModifiedDate);
                                        lvwItem.SubItems.Add(string.Empty);
                                    }
                                    else
                                    {
                                        lvwItem.SubItems.Add(string.Empty);
                                        lvwItem.SubItems.Add(string.Empty);
                                        lvwItem.SubItems.Add(string.Empty);
                                    }

                                    // Inserting at Count appends the row, which keeps row order
                                    // equal to dmpDetailsList order.
                                    lvwRstDatabases.m_ListViewControl.Items.Insert(lvwRstDatabases.m_ListViewControl.Items.Count, lvwItem);

                                    if (lvwRstDatabases.m_ListViewControl.Items.Count > 0)
                                    {
                                        // Selecting the new last row raises SelectedIndexChanged,
                                        // which reloads the boxes from dmpDetailsList.
                                        lvwRstDatabases.m_ListViewControl.Items[lvwRstDatabases.m_ListViewControl.Items.Count - 1].Selected = true;
                                        lvwRstDatabases.m_ListViewControl.Focus();
                                    }
                                }

                                break;
                            // A finished restore: the reply carries the dump path, which finds the
                            // row whose status column shows the result.
                            case AdvanceCommands.SQLRestore:
                                string result = string.Empty;
                                SQLRestoreStatus restoreStatus = new SQLRestoreStatus();
                                if (response.IsSuccess)
                                {
                                    result = "Completed";
                                }
                                else
                                {
                                    result = "Failed";
                                }

                                string dmpfile = response.Response.ToString();
                                var foundIndex = lvwRstDatabases.m_ListViewControl.Items.Cast<ListViewItem>().Where(item => item.Text.Equals(dmpfile)).Select(item => lvwRstDatabases.m_ListViewControl.Items.IndexOf(item)).FirstOrDefault();
                                
                                lvwRstDatabases.m_ListViewControl.Items[foundIndex].SubItems[3].Text = result;
                                restoreStatus.DBName = lvwRstDatabases.m_ListViewControl.Items[foundIndex].Text.Trim();
                                restoreStatus.Status = result;
                                
                                lstSqlRestoreStatus.Add(restoreStatus);
                                // Releases the RestoreDB wait loop so the next dump can be sent.
                                restCompleted = true;

                                break;
                        }
                    }
                    else if (message is TCPCommand)
                    {
                        TCPCommand cmd = message as TCPCommand;

                        // This command turns the wait cursor on when its content is "1" and off
                        // for any other content.
                        if (cmd != null && cmd.Command == Commands.Retain_Process_On_Client_Disconnect)
                        {
                            if (cmd.Contents == "1")
                            {
                                this.Cursor = Cursors.WaitCursor;
                            }
                            else
                            {
                                this.Cursor = Cursors.Default;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                util.Write_Trace("Error in SQLServerControl.Instance_MessageReceived: " + ex.ToString());
            }
        }

        /// <summary>
        /// Applies a saved backup set to the database checks, the destination, the backup type and
        /// the save and delete buttons. sBkpSetName picks the online set or the "[Local]" one.
        /// </summary>
        private void LoadSQLBkpSetContent(string sBkpSetName)
        {
            try
            {
                string sSelectAll = string.Empty;

                //Unchecking all items
                lvwBkpDatabases.m_ListViewControl.Items.OfType<ListViewItem>().ToList().ForEach(item => item.Checked = false);

                // Get the content of the backupset.
                Hashtable ht = util.GetSQLBackupsetContent(this.ApplicationDetails.UserName, sBkpSetName);
                // Unchecking raised ItemCheck for each item, so the label is reset here. The next
                // check starts again from zero because nothing is checked.
                lblBkpSizeValue.Text = "0 B";

                // An empty table, such as when no set has been saved, leaves every database
                // unchecked and the other fields as they were.
                if (ht.Count > 0)
                {
                    if (ht["LocalPath"] != null)
                    {
                        txtBackupDest.Text = ht["LocalPath"].ToString();
                    }

                    if (ht["SelectAll"] != null)
                    {
                        sSelectAll = ht["SelectAll"].ToString();
                    }


                    if (ht["BackupType"] != null)
                    {
                        // "inc" in any letter case selects Incremental; any other stored value
                        // selects Differential.
                        if (ht["BackupType"].ToString().Trim().ToLower() == "inc")
                        {
                            rbInc.Checked = true;
                        }
                        else
                        {
                            rbDiff.Checked = true;
                        }
                    }

                    // A set saved with select-all checks every current database, including ones
                    // added to the server since. Otherwise only names under "Databases" that
                    // exactly match a row are checked.
                    if (sSelectAll.Trim().ToLower().Equals(Constants.SELECTALLTRUE))
                    {
                        lvwBkpDatabases.chk_Selectall.Checked = true;
                        lvwBkpDatabases.m_ListViewControl.Items.OfType<ListViewItem>().ToList().ForEach(item => item.Checked = true);
                    }
                    else
                    {
                        if (ht["Databases"] != null && ht["Databases"] is string[])
                        {
                            string[] backupSetDatabases = ht["Databases"] as string[];

                            foreach (ListViewItem item in lvwBkpDatabases.m_ListViewControl.Items)
                            {
                                if (new List<string>(backupSetDatabases).Contains(item.Text))
                                {
                                    item.Checked = true;
                                }
                            }
                        }
                    }
                }

                List<string> sList = new List<string>();
                int Ntype = Convert.ToInt32(BackupSetType.SQLServer);

                util.ReadXMLBackupset(this.ApplicationDetails.UserName, ref sList, Ntype);

                // The buttons appear only when the set list for the SQL Server type holds the name
                // without a "[Local]" or "[Both]" suffix.
                if (sList.Count > 0 && sList.Contains(string.Format("{0}({1})", IDComponent.Utility.Constants.SQL_BKPSET, m_strServerName.Replace("\\", "##"))))
                {
                    btnSaveBkpset.Visible = true;
                    btnDeleteBkpset.Visible = true;
                }
            }
            catch (Exception ex)
            {
                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace("Error in LoadSQLBkpSetContent. Reason : " + ex.ToString());
            }
        }

        /// <summary>
        /// Saves the set first and opens the scheduler only if that succeeds. The suffix tells the
        /// scheduler which variant of the set to use.
        /// </summary>
        private void btnSqlBkpSchNow_Click(object sender, EventArgs e)
        {
            try
            {
                if (SaveBackupSet())
                {
                    string sSetName = string.Format("{0}({1})", IDComponent.Utility.Constants.SQL_BKPSET, m_strServerName.Replace("\\", "##"));

                    if (rbLocalBkp.Checked)
                    {
                        sSetName = sSetName + "[Local]";
                    }
                    else if (rbBothBackup.Checked)
                    {
                        sSetName = sSetName + "[Both]";
                    }

                    if (LaunchSchedulerScreen != null)
                    {
                        LaunchSchedulerScreen(new ScheduleEventArgs() { BackupSet = sSetName, IsLocalBackup = rbLocalBkp.Checked });
                    }
                }
            }
            catch (Exception ex)
            {
                util.Write_Trace("Error in SQL btnSqlBkpSchNow_Click. Reason : " + ex.ToString());
            }
        }

        /// <summary>
        /// Validates the selection, confirms a network destination and local encryption, then
        /// registers the set and writes its content file. Each failed check shows a message and
        /// returns false.
        /// </summary>
        private bool SaveBackupSet()
        {
            try
            {
                string sDestinationPath = string.Empty;

                sDestinationPath = txtBackupDest.Text.ToString();

                //Include only the System databases in the list for testing Differential Restriction.
                List<string> SystemDBCollection = new List<string>() { "master",
                    "model",
                    "msdb" };

                string sErrorDBs = string.Empty;
                int deltaRestrictorCount = 0;
                int deltaRestrictorLimit = 10;

                // The checks run in this order and stop at the first failure: no destination,
                // drive not ready, nothing checked, then too little free space.
                if (string.IsNullOrEmpty(sDestinationPath))
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SQL_SEL_SQL"));
                    return false;
                }
                else if (!IDComponent.Utility.Util.IsDriveReady(sDestinationPath))
                {
                    // The first three characters of the path, such as "E:\", name the drive in the
                    // message.
                    MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_SEL_DRIVE_NOT_READY"), sDestinationPath.Substring(0, 3)), ELMERAIDRIVE);
                    return false;
                }
                else if (this.lvwBkpDatabases.m_ListViewControl.CheckedItems.Count <= 0)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SQL_SEL_DB"));
                    return false;
                }
                else if (!CheckIsSpaceAvailable())
                {
                    return false;
                }

                List<string> selectedDbs = new List<string>();

                foreach (ListViewItem item in this.lvwBkpDatabases.m_ListViewControl.CheckedItems)
                {
                    if (item != null)
                    {
                        selectedDbs.Add(item.Text);
                    }

                    //Set the value of check to compare the rule for INC backup..
                    if (rbInc.Checked)
                    {
                        // Incremental backups need a recovery model other than simple. Each
                        // checked database found in SimpleDBList, compared trimmed and
                        // case-insensitively, is collected, except master, model and msdb.
                        foreach (string sSimpleDB in this.SimpleDBList)
                        {
                            //Include only the new user defined databases and ignore the system databases.
                            if (item.Text.Trim().ToLower() == sSimpleDB.Trim().ToLower()
                                && !SystemDBCollection.Contains(item.Text.Trim().ToLower()))
                            {
                                // At most deltaRestrictorLimit (10) names go into the message, but
                                // every match is counted. For example, 12 matches list 10 names
                                // and, since 12 > 10, add " [. . .]"; exactly 10 matches list all
                                // ten without the suffix.
                                if (deltaRestrictorCount < deltaRestrictorLimit)
                                {
                                    sErrorDBs = sErrorDBs + item.Text.Trim() + "; ";
                                }

                                deltaRestrictorCount++;
                            }
                        }
                    }
                }

                //Display the alert message to end user listing the databases in SIMPLE recovery model.
                if (!string.IsNullOrEmpty(sErrorDBs))
                {
                    sErrorDBs = sErrorDBs.TrimEnd(';');
                    if (deltaRestrictorCount > deltaRestrictorLimit)
                    {
                        sErrorDBs += " [. . .]";
                    }

                    MessageBoxForm.Show(string.Format("Following databases are in Simple recovery model.\nTo Support Incremental backup, Please change the\nrecovery model of database to Bulk-logged or Full.\n\n{0}"
                        , sErrorDBs));
                    // Any simple-model database among the checked ones blocks saving an
                    // incremental set.
                    return false;
                }

                string sTargetUNCPath = string.Empty;
                #region 'Check whether the destination path is OK'

                // The first character of the destination is used as the drive letter.
                string driveLetter = sDestinationPath[0].ToString();
                string driveName = sDestinationPath.Substring(0, 2);

                DriveInfo drive = new DriveInfo(driveLetter);
                // For a network drive, the UNC path must be found and then confirmed in
                // DiskImageMapDetails; a failure at either step stops the save.
                if (drive.DriveType == DriveType.Network)
                {
                    sTargetUNCPath = util.LetterToUNCPath(driveLetter); ;
                    if (string.IsNullOrEmpty(sTargetUNCPath.Trim()))
                    {
                        MessageBoxForm.Show("Unable to get the UNC path for destination drive: " + driveLetter);
                        return false;
                    }
                    
                    DiskImageMapDetails mapDriveFormDetails = new DiskImageMapDetails(driveLetter, sTargetUNCPath);
                    mapDriveFormDetails.StopServicePolling += new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);
                    DialogResult result = mapDriveFormDetails.ShowDialog();
                    mapDriveFormDetails.StopServicePolling -= new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);
                    if (result != DialogResult.OK)
                    {
                        return false;
                    }
                }

                #endregion

                // SelectAll is stored so that LoadSQLBkpSetContent can check every database again
                // later.
                string sSelectAll = lvwBkpDatabases.chk_Selectall.Checked ? Constants.SELECTALLTRUE : Constants.SELECTALLFALSE;
                string sBackupSet = string.Format("{0}({1})", IDComponent.Utility.Constants.SQL_BKPSET, m_strServerName.Replace("\\", "##"));

                if (rbLocalBkp.Checked)
                {
                    int encryptBkpSetIndex = 1;
                    // Index 1 is the encrypt choice; answering No cancels the save.
                    if (cmbLocalEncrypt.SelectedIndex == encryptBkpSetIndex)
                    {
                        var result = MessageBoxForm.Show("Would you like to encrypt the local backup data?", MessageBoxFormButtons.YesNo);
                        if (result == DialogResult.No)
                        {
                            return false;
                        }
                    }
                    // The local set name gets "[Local]", and the chosen encryption index is stored
                    // in the common ini.
                    sBackupSet += "[Local]";
                    util.WriteUserProfile(this.ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "SQLServerLocalEnc", Convert.ToString(cmbLocalEncrypt.SelectedIndex));
                }
                else if (rbBothBackup.Checked)
                {
                    sBackupSet += "[Both]";
                }

                // Registers the set name first; the content file is written only if that succeeds.
                if (util.WriteBackupSetXML(sBackupSet, ApplicationDetails.UserName, BackupSetType.SQLServer))
                {
                    // Content lines use the keys Server, Username, Password, LocalPath, BackupType
                    // ("diff" or "inc") and SelectAll, followed by one checked database name per
                    // line. The password is stored after Util.EncryptPwd.
                    string sContents = string.Format("Server={0}", m_strServerName);
                    sContents = string.Format("{0}\r\n{1}", sContents, "Username=" + m_strUserName);
                    sContents = string.Format("{0}\r\n{1}", sContents, "Password=" + Util.EncryptPwd(m_strPassword));
                    sContents = string.Format("{0}\r\n{1}", sContents, "LocalPath=" + sDestinationPath);
                    sContents = string.Format("{0}\r\n{1}", sContents, "BackupType=" + (rbDiff.Checked ? "diff" : "inc"));
                    sContents = string.Format("{0}\r\n{1}", sContents, "SelectAll=" + sSelectAll);
                    sContents = string.Format("{0}\r\n{1}", sContents, string.Join(Environment.NewLine, selectedDbs.ToArray()));


                    // Written as Unicode text named "<config>_bkpdata.txt" under
                    // AppDataPath\IBCOMMON\<user>\, with the base name taken from
                    // GetBackupsetFilename.
                    string _ConfigFile = util.GetBackupsetFilename(sBackupSet, ApplicationDetails.UserName, false);
                    if (!util.WriteFile(string.Format(@"{0}\{1}\{2}\", this.ApplicationDetails.AppDataPath, "IBCOMMON", ApplicationDetails.UserName), _ConfigFile + "_bkpdata.txt", sContents, System.Text.Encoding.Unicode))
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SQL_ERR_BKSET"));
                        return false;
                    }

                }
                else
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SQL_ERR_BKSETXML"));
                    return false;
                }

            }
            catch (Exception ex)
            {
                util.Write_Trace("Error in SQL SaveBackupSet. Reason : " + ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Passes the map dialog's polling events on to the host, with this control as sender.
        /// </summary>
        private void MapDriveDetails_StopServicePolling(object sender, Util.StatusEventArgs e)
        {
            if (StopServicePolling != null)
            {
                StopServicePolling(this, e);
            }
        }

        /// <summary>
        /// Restores every row in the list in display order, not just the selected row.
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            try
            {
                if (lvwRstDatabases.m_ListViewControl.Items.Count <= 0)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SQL_SEL_DMP_RST"));
                    return;
                }

                List<string> sDbCollection = new List<string>();

                foreach (ListViewItem item in lvwRstDatabases.m_ListViewControl.Items)
                {
                    sDbCollection.Add(item.Text);
                }
                lblRestoreProgress.Visible = true;

                this.BTNVIEWERRORLOG.Visible = false;
                IsRestoreInProgress = true;
                // The old error log is removed so that RunWorkerCompleted finds only errors from
                // this run.
                string logFile = @"\SQLRestoreError.txt";
                string tempLogDir = string.Format(@"{0}\{1}\{2}", this.ApplicationDetails.AppDataPath, "IBCOMMON", logFile);
                Util.Delete(false, tempLogDir);

                // Clears the previous run's results from the status column.
                foreach (var listItem in lvwRstDatabases.m_ListViewControl.Items)
                {
                    ((ListViewItem)listItem).SubItems[3].Text = string.Empty;
                }

                lstSqlRestoreStatus.Clear();

                // Disables the restore button among others, so a second run cannot start;
                // RunWorkerAsync throws InvalidOperationException while the worker is busy.
                EnableDisableCtrl(false);

                // The list goes in as the worker argument, and bgWorkerRestore_DoWork checks its
                // type before calling RestoreDB.
                bgWorkerRestore.RunWorkerAsync(sDbCollection);
            }
            catch (Exception ex)
            {
                util.Write_Trace("Error in SQL btnRestore_Click. Reason : " + ex.ToString());
            }
        }

        /// <summary>
        /// Turns the restore inputs on or off as a group. btnRestore_Click turns them off, and
        /// RunWorkerCompleted or Instance_ServerStopped turns them back on.
        /// </summary>
        private void EnableDisableCtrl(bool bEnable)
        {
            try
            {
                btnBrowseDMP.Enabled = bEnable;
                this.lvwRstDatabases.Enabled = bEnable;
                txtDatabaseName.Enabled = bEnable;
                btnDataBrowse.Enabled = bEnable;
                btnLogBrowse.Enabled = bEnable;
                btnRestore.Enabled = bEnable;
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method removes selected DMP file from the structure and UI,
        /// after prompting for User Consent.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool RemoveDMPFile(int index)
        {
            try
            {
                // A negative index returns false without asking the user.
                if (index < 0)
                {
                    return false;
                }

                var result = MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SQL_REM_DMP"), string.Empty, MessageBoxFormButtons.YesNo);
                if (result != DialogResult.Yes)
                {
                    return false;
                }

                string dmpName = lvwRstDatabases.m_ListViewControl.Items[index].Text;
                // The entry is found by exact name. If none matches, First throws and the catch
                // returns false before anything is removed.
                var remItem = dmpDetailsList.Cast<DMPDetails>().Where<DMPDetails>(dmp => dmp.sDMPName.Equals(dmpName)).First();

                // The row and its entry are removed together so the indexes stay aligned.
                lvwRstDatabases.m_ListViewControl.Items.Remove(lvwRstDatabases.m_ListViewControl.Items[index]);

                dmpDetailsList.Remove(remItem);

                txtDatabaseName.Text = string.Empty;
                txtDataFileName.Text = string.Empty;
                txtLogFileName.Text = string.Empty;
                txtRstDataFileName.Text = string.Empty;
                txtRstLogFileName.Text = string.Empty;

                // bLoading stops SelectedIndexChanged from reverting while the neighbouring row is
                // selected.
                bLoading = true;

                if (lvwRstDatabases.m_ListViewControl.Items.Count > 0)
                {
                    // Selects the row above, or the new first row when the first was removed:
                    // removing row 2 selects row 1, and removing row 0 selects the new row 0.
                    int newIndex = index > 0 ? index - 1 : index;
                    lvwRstDatabases.m_ListViewControl.Items[newIndex].Selected = true;
                }
                nGlobalindex = nGlobalindex - 1;

                bLoading = false;

                return true;
            }
            catch (Exception ex)
            {
                IDComponent.Utility.Util util = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace("RemoveDMPFile. Reason : " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Resets the entire UI controls.
        /// </summary>
        public void Reset()
        {
            // Empties both lists and all boxes, then detaches the handlers Launch attached. Launch
            // adds the TCP handlers without removing them first, so detaching them here keeps a
            // later Launch from getting each message twice. Any error is ignored.
            try
            {
                if (dmpDetailsList != null)
                {
                    dmpDetailsList.Clear();
                }

                lblBkpSizeValue.Text = "0 B";
                lvwBkpDatabases.m_ListViewControl.Items.Clear();
                txtBackupDest.Text = string.Empty;

                txtDatabaseName.Text = string.Empty;
                txtDataFileName.Text = string.Empty;
                txtLogFileName.Text = string.Empty;
                txtRstDataFileName.Text = string.Empty;
                txtRstLogFileName.Text = string.Empty;

                lvwRstDatabases.m_ListViewControl.Items.Clear();
                nGlobalindex = 0;
                lblRestoreProgress.Visible = false;

                IsRestoreInProgress = false;
                this.BTNVIEWERRORLOG.Visible = false;

                TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);

                // Remove the event handler from the server disconnection.
                TCPClientWrapper.Instance.ServerStopped -= new EventHandler<EventArgs>(Instance_ServerStopped);

                lvwRstDatabases.m_ListViewControl.KeyDown -= new KeyEventHandler(m_ListViewControl_KeyDown);

                lvwBkpDatabases.m_ListViewControl.ItemCheck -= new ItemCheckEventHandler(m_ListViewControl_ItemCheck);
            }
            catch(Exception)
            {
               
            }
        }

        /// <summary>
        /// Marks every other key as handled, so only the Right, Left, Home and End keys reach the
        /// box.
        /// </summary>
        void txtbox_AvoidKeyEvents(object sender, KeyEventArgs e)
        {
            try
            {
                #region 'Allow only Right and Left Arrow keys'

                if (e.KeyCode != Keys.Right && e.KeyCode != Keys.Left && e.KeyCode != Keys.Home && e.KeyCode != Keys.End)
                {
                    e.Handled = true;
                }

                #endregion
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// When the name box loses focus, a blank name is refilled from the selected entry. If it
        /// is still blank, bRevertSelection is set and nothing is saved.
        /// </summary>
        private void txtDatabaseName_Leave(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtDatabaseName.Text))
                {
                    // With no row selected, SelectedItems[0] throws, and the empty catch ends the
                    // method without saving.
                    string sOriginalDBName = dmpDetailsList[lvwRstDatabases.m_ListViewControl.SelectedItems[0].Index].sRstDataBaseName;
                    if (!string.IsNullOrEmpty(sOriginalDBName))
                    {
                        txtDatabaseName.Text = sOriginalDBName.TrimStart('[').TrimEnd(']');
                    }
                }

                if (string.IsNullOrEmpty(txtDatabaseName.Text))
                {
                    bRevertSelection = true;
                    return;
                }

                bRevertSelection = false;

                SaveDatabaseDetails();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on the UI thread once RestoreDB has returned.
        /// </summary>
        void bgWorkerRestore_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                EnableDisableCtrl(true);
                lblRestoreProgress.Visible = false;
                IsRestoreInProgress = false;
                string tempLogDir = string.Format(@"{0}\{1}\{2}", this.ApplicationDetails.AppDataPath, "IBCOMMON", @"SQLRestoreError.txt");

                // The View Error Log button shows only when the restore has written
                // SQLRestoreError.txt.
                this.BTNVIEWERRORLOG.Visible = File.Exists(tempLogDir);

                if (File.Exists(tempLogDir))
                {
                    using (StreamReader sReader = new StreamReader(tempLogDir))
                    {
                        string messageReader = sReader.ReadToEnd();
                        sReader.Close();
                        // These two texts in the log bring up the message asking for administrator
                        // privileges; any other error only shows the log button.
                        if (messageReader.Contains("DATABASE permission denied") || messageReader.Contains("\"NT AUTHORITY\\SYSTEM\" is not able to access"))
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SQL_ADM_PRVG"), string.Empty, MessageBoxFormButtons.OK);
                        }
                    }
                }
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call from UpdateProgress. A percentage of
        /// 100 marks the row Completed and any other value marks it Failed.
        /// </summary>
        void bgWorkerRestore_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                string dmpfile = e.UserState.ToString();
                string result = e.ProgressPercentage == 100 ? "Completed" : "Failed";
                var foundIndex = lvwRstDatabases.m_ListViewControl.Items.Cast<ListViewItem>().Where(item => item.Text.Equals(dmpfile)).Select(item => lvwRstDatabases.m_ListViewControl.Items.IndexOf(item)).FirstOrDefault();               
                lvwRstDatabases.m_ListViewControl.Items[foundIndex].SubItems[3].Text = result;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Runs on the worker thread; only a List&lt;string&gt; argument starts RestoreDB.
        /// </summary>
        void bgWorkerRestore_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (e.Argument is List<string>)
                {
                    List<string> list = e.Argument as List<string>;
                    RestoreDB(ref list, new AsyncCallback(UpdateProgress));
                }
            }
            catch (Exception ex)
            {
                util.Write_Trace("Error in bgWorkerRestore_DoWork, Reason : " + ex.ToString());
            }
        }
        /// <summary>
        /// This method report the restoration progress status
        /// </summary>
        /// <param name="asyncres"></param>
        public void UpdateProgress(IAsyncResult asyncres)
        {
            try
            {
                // Maps IsCompleted to 100 or 0 and passes AsyncState on as the user state, which
                // the progress handler matches against row text as a dump path.
                int progress = asyncres.IsCompleted ? 100 : 0;
                bgWorkerRestore.ReportProgress(progress, asyncres.AsyncState);
            }
            catch (Exception ex)
            {
                util.Write_Trace("Error in UpdateProgress, Reason : " + ex.ToString());
            }
        }

        private void btnViewErrorLog_Click(object sender, EventArgs e)
        {
            string logFile = @"\SQLRestoreError.txt";
            string tempLogDir = string.Format(@"{0}\{1}\{2}", this.ApplicationDetails.AppDataPath, "IBCOMMON", logFile);
            try
            {
                if (File.Exists(tempLogDir))
                {
                    // Process.Start with a file path opens the file in the program associated with
                    // its type.
                    Process.Start(tempLogDir);
                }
            }
            catch (Exception ex)
            {
                Util util = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
                util.Write_Trace("btnViewErrorLog_Click. Reason : " + ex.ToString());
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The context menu's Delete takes the same path as the Delete key.
                if (lvwRstDatabases.m_ListViewControl.SelectedItems.Count > 0 && lvwRstDatabases.m_ListViewControl.SelectedIndices.Count > 0)
                {
                    int index = lvwRstDatabases.m_ListViewControl.SelectedIndices[0];
                    RemoveDMPFile(index);
                }
            }
            catch (Exception exception)
            {
                util.Write_Trace(util.FormatExceptionData(exception));
            }
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Opening the menu is cancelled when no row is selected, so Delete always has a row to
            // act on.
            e.Cancel = (lvwRstDatabases.m_ListViewControl.SelectedItems.Count <= 0);
        }

        private void pnlSqlBackup_MouseMove(object sender, MouseEventArgs e)
        {
            // Moving over the backup panel removes the help tooltips that icon clicks have set.
            toolTip1.RemoveAll();
        }

        private void TextBox_MouseHover(object sender, EventArgs e)
        {
            if (sender is TextBox)
            {
                var txtBox = sender as TextBox;
                // Shows the box's full text, so a path wider than the box can still be read.
                txtBoxToolTip.SetToolTip(txtBox, txtBox.Text);
            }
        }

        private void TextBox_MouseLeave(object sender, EventArgs e)
        {
            txtBoxToolTip.RemoveAll();
        }

        /// <summary>
        /// Deletes the saved set for the current mode after the user confirms.
        /// </summary>
        private void btnDeleteBkpset_Click(object sender, EventArgs e)
        {
            string localname = string.Empty;

            try
            {
                // Only local mode adds "[Local]"; online mode uses the plain set name.
                if (rbLocalBkp.Checked)
                {
                    localname = "[Local]";
                }
                string sBackupSetNameWithoutLocal = string.Format("{0}({1})", IDComponent.Utility.Constants.SQL_BKPSET, m_strServerName.Replace("\\", "##"));
                string sBackupSetName = sBackupSetNameWithoutLocal + localname;

                var result = MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_DELETE"), sBackupSetName), string.Empty, MessageBoxFormButtons.YesNo);

                if (result != DialogResult.Yes)
                {
                    return;
                }

                // Once the set is removed, the checks are cleared, each raising ItemCheck so the
                // size total drops. The destination is then blanked, the buttons hidden, the
                // scheduler refreshed and the job removed.
                if (util.RemoveBackupSet(sBackupSetName, BackupSetType.SQLServer, this.ApplicationDetails.UserName))
                {
                    foreach (ListViewItem item in lvwBkpDatabases.m_ListViewControl.CheckedItems)
                    {
                        if (item != null)
                        {
                            item.Checked = false;
                        }
                    }
                    txtBackupDest.Text = string.Empty;
                    btnDeleteBkpset.Visible = false;
                    btnSaveBkpset.Visible = false;

                    if (RefreshSchedulerScreen != null)
                    {
                        RefreshSchedulerScreen();
                    }

                    util.RemoveBackupJob(sBackupSetName, BackupSetType.SQLServer, this.ApplicationDetails.UserName);
                }
            }
            catch (Exception ex)
            {
                util.Write_Trace("Error in btnDeleteBkpset_Click. Reason : " + ex.ToString());
            }
        }

        private void btnSaveBkpset_Click(object sender, EventArgs e)
        {
            if (SaveBackupSet())
            {
                // Failure messages are shown inside SaveBackupSet, so only success is reported
                // here.
                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_SAVE_SUCCESS"));
            }
        }

        /// <summary>
        /// Raised by btnSqlBkpSchNow_Click with the suffixed set name and the local flag.
        /// </summary>
        public event AdvancedBackup.LaunchScheduleHandler LaunchSchedulerScreen;

        /// <summary>
        /// Raised after a set has been deleted so the host can refresh its schedule view.
        /// </summary>
        public event AdvancedBackup.RefreshScheduleHandler RefreshSchedulerScreen;

        /// <summary>
        /// Raised with false when online mode is selected.
        /// </summary>
        public event EventHandler<VersionInfoArgs> VersionInfoVisibleChanged;

        private enum BackupType
        {
            OnlineBackup, LocalBackup, Both
        }

        /// <summary>
        /// CheckedChanged fires when the button is checked and when it is unchecked, but this body
        /// runs only when online is checked. The format's third argument is empty, so the name
        /// equals the plain set name.
        /// </summary>
        private void rbOnlineBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rbOnlineBkp.Checked)
                {
                    cmbLocalEncrypt.Enabled = false;
                    this.lblSQLLocalBkpPath.Text = LocalizationUtility.GetLocalizationString("LBL_SQL_ONLINE_BKP_PATH");
                    txtBackupDest.Left = lblSQLLocalBkpPath.Right + 5;
                    txtBackupDest.Width = btnBrowsePath.Left - txtBackupDest.Left - 5;
                    btnBrowsePath.Enabled = true;

                    this.LoadSQLBkpSetContent(string.Format("{0}({1}{2})", IDComponent.Utility.Constants.SQL_BKPSET, m_strServerName.Replace("\\", "##"), ""));

                    if (VersionInfoVisibleChanged != null)
                    {
                        VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                    }
                }
            }
            catch (Exception ex)
            {
                util.Write_Trace("Error in rbOnlineBackup_CheckedChanged. Reason : " + ex.ToString());
            }
        }

        /// <summary>
        /// Wired to both rbLocalBkp and rbBothBackup, but it acts only when rbLocalBkp is checked.
        /// </summary>
        private void rbLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            string localBackpupPath = string.Empty;
            try
            {
                if (rbLocalBkp.Checked)
                {
                    cmbLocalEncrypt.Enabled = true;
                    // Index 0 is the unencrypted choice: the destination becomes the portable
                    // drive root from the common ini and browsing is turned off. The encrypted
                    // choice clears the destination so the user has to browse.
                    if (cmbLocalEncrypt.SelectedIndex == 0)
                    {
                        lblSQLLocalBkpPath.Text = LocalizationUtility.GetLocalizationString("LBL_SQL_LOCAL_BKP_PATH");

                        util.ReadUserProfile(ApplicationDetails.AppDataPath + @"IBCOMMON\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref localBackpupPath);
                        if (localBackpupPath.Length > 0)
                        {
                            localBackpupPath = localBackpupPath[0].ToString();
                            txtBackupDest.Text = localBackpupPath + ":\\";
                            btnBrowsePath.Enabled = false;
                        }
                    }
                    else
                    {
                        lblSQLLocalBkpPath.Text = LocalizationUtility.GetLocalizationString("LBL_SQL_LOCAL_ENC_BKP_PATH");
                        txtBackupDest.Text = string.Empty;
                        btnBrowsePath.Enabled = true;
                    }

                    txtBackupDest.Left = lblSQLLocalBkpPath.Right + 5;
                    txtBackupDest.Width = btnBrowsePath.Left - txtBackupDest.Left - 5;

                    // Loads the "[Local]" variant of the server's set.
                    LoadSQLBkpSetContent(string.Format("{0}({1}{2})", IDComponent.Utility.Constants.SQL_BKPSET, m_strServerName.Replace("\\", "##"), "") + "[Local]");
                }
            }
            catch (Exception ex)
            {
                util.Write_Trace("Error in rbLocalOrBothBackup_CheckedChanged. Reason : " + ex.ToString());

                // Even after an error, the portable drive root is applied if it was read before
                // the failure.
                if (!string.IsNullOrEmpty(localBackpupPath))
                {
                    localBackpupPath = localBackpupPath[0].ToString();
                    txtBackupDest.Text = localBackpupPath + ":\\";
                }
            }

        }

        /// <summary>
        /// Each help icon sets its tooltip text when clicked; pnlSqlBackup_MouseMove clears the
        /// tooltips again.
        /// </summary>
        private void pictDiffHelp_Click(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(pictDiffHelp, "A \"Differential\" backup is a backup of any extent that \nhas changed since the last \"Full\" backup was created.");
            }
            catch
            {
            }
        }

        private void pictIncHelp_Click(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(pictIncHelp, "Incremental (Log) backups transactions \nthat have changed since the last backup.");
            }
            catch
            {
            }
        }

        private void pictOnlineBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(pictOnlineBkpHelp, "Backup database(s) to local \ndestination and upload to cloud.");
            }
            catch
            {
            }
        }

        private void pictLocalBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(pictLocalBkpHelp, "Backup database(s) to local destination.");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reopens the folder dialog until the user picks a writable folder or cancels; cancelling
        /// leaves the destination unchanged.
        /// </summary>
        private void btnBrowsePath_Click(object sender, EventArgs e)
        {
            try
            {
                folderBrowserDialog1 = new LocalFolderBrowseDialog();
                folderBrowserDialog1.IncludeNetworkDrive = true;
                folderBrowserDialog1.Caption = LocalizationUtility.GetLocalizationString("MSG_SEL_LOCAL_DIR");

                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                string selectedPath = string.Empty;
                bool bResult = false;
                do
                {
                    folderBrowserDialog1.Refresh();
                    if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                    {
                        selectedPath = folderBrowserDialog1.SelectedFolder;

                        if (!string.IsNullOrEmpty(selectedPath))
                        {
                            // An empty selection leaves bResult false, so the dialog opens again.
                            bResult = util.ChkforWriteAccess_Folder(selectedPath);
                            if (!bResult)
                            {
                                MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), selectedPath), string.Empty, MessageBoxFormButtons.OK);
                            }
                        }
                    }
                    else
                    {
                        return ;
                    }
                }
                while (!bResult);
                txtBackupDest.Text = selectedPath;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Network drives are excluded. The chosen folder is saved at once into the selected entry
        /// through SaveDatabaseDetails.
        /// </summary>
        private void btnDataBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                folderBrowserDialog1 = new LocalFolderBrowseDialog();
                folderBrowserDialog1.IncludeNetworkDrive = false;
                folderBrowserDialog1.Caption = LocalizationUtility.GetLocalizationString("MSG_SQL_SEL_DIR");
                folderBrowserDialog1.Refresh();

                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    txtRstDataFileName.Text = folderBrowserDialog1.SelectedFolder.Trim();
                    SaveDatabaseDetails();
                }
            }
            catch (Exception exception)
            {
                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace("btnDataBrowse_Click. Reason : " + exception.ToString());
            }
        }

        /// <summary>
        /// Same as the data folder browse, but for the transaction log folder.
        /// </summary>
        private void btnLogBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                folderBrowserDialog1 = new LocalFolderBrowseDialog();
                folderBrowserDialog1.IncludeNetworkDrive = false;
                folderBrowserDialog1.Caption = LocalizationUtility.GetLocalizationString("MSG_SQL_SEL_FILE");
                folderBrowserDialog1.Refresh();

                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    txtRstLogFileName.Text = folderBrowserDialog1.SelectedFolder.Trim();
                    SaveDatabaseDetails();
                }
            }
            catch (Exception exception)
            {
                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace("btnLogBrowse_Click. Reason : " + exception.ToString());
            }
        }

        /// <summary>
        /// Updates every entry whose sDMPName equals DMPNamepath exactly; an empty argument keeps
        /// the existing value. Each entry is read, changed and stored back at its index, which is
        /// what makes the change stick if DMPDetails is a value type. Errors are swallowed.
        /// </summary>
        public void Savedatabasedetails(ref List<DMPDetails> DmpStructure, string DMPNamepath, string dbname, string Datapath, string LogPath)
        {
            try
            {

                for (int i = 0; i < DmpStructure.Count; i++)
                {
                    DMPDetails tempDetails = DmpStructure[i];

                    if (DmpStructure[i].sDMPName == DMPNamepath)
                    {
                        if (dbname != "")
                        {
                            tempDetails.sRstDataBaseName = dbname;
                        }
                        if (Datapath != "")
                        {
                            tempDetails.sRstDataPath = Datapath;
                        }
                        if (LogPath != "")
                        {
                            tempDetails.sRstLogPath = LogPath;
                        }
                    }

                    DmpStructure[i] = tempDetails;
                }


            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs on the worker thread. It takes each path in DbCollection in order, finds the
        /// matching entries in dmpDetailsList, builds the restore field string, and sends one
        /// SQLRestore request, waiting for its reply before sending the next.
        /// </summary>
        public void RestoreDB(ref List<string> DbCollection, AsyncCallback callback)
        {
            string mdfloc = "";

            string AppDataPath = IDComponent.Utility.Util.GetLocalPath();
            Util util = new Util(AppDataPath, Application.StartupPath);

            try
            {
                string sTempCmds = "";
                string logFile = @"\SQLRestoreError.txt";
                bool IsDiffer = false;
                AppPath = this.ApplicationDetails.AppDataPath + "\\IBCOMMON";

                // Clears the logs left by earlier runs.
                Util.Delete(false, this.AppPath + @"\" + logFile);
                Util.Delete(false, this.AppPath + @"\" + ErrorLog);


                for (int k = 0; k < DbCollection.Count; k++)
                {
                    string tempSelDMPFilePath = DbCollection[k];


                    for (int i = 0; i < dmpDetailsList.Count; i++)
                    {
                        DMPDetails tmpDmpDetails = dmpDetailsList[i];
                        // Paths are compared case-insensitively here, unlike the exact comparison
                        // in LoadSelectedDMPFiles.
                        if (tempSelDMPFilePath.ToLowerInvariant() == tmpDmpDetails.sDMPName.ToLowerInvariant())
                        {
                            int index = 0;
                            string fileName = string.Empty;
                            string rstDataMdfPath = string.Empty;
                            string rstLogMdfPath = string.Empty;
                            string sDmpDataPath = string.Empty;
                            string sDmpLogPath = string.Empty;

                            // mdfloc starts as the dump's folder and fileName as the dump name
                            // without ".dmp": "D:\SQLBK\HOST SQLEXPRESS\Sales\[Sales].dmp" gives
                            // "D:\SQLBK\HOST SQLEXPRESS\Sales" and "[Sales]".
                            index = tempSelDMPFilePath.LastIndexOf('\\');
                            mdfloc = tempSelDMPFilePath.Substring(0, index);
                            string mdfpath = "";
                            fileName = tempSelDMPFilePath.Substring(index + 1);
                            fileName = fileName.Replace(".dmp", "");
                            string tempmdfpath = "";
                            try
                            {
                                if (!string.IsNullOrEmpty(mdfloc))
                                {
                                    // For local paths, doubled backslashes collapse; a UNC path
                                    // keeps its leading "\\".
                                    if (mdfloc[0] != '\\')
                                    {
                                        mdfloc = mdfloc.Replace(@"\\", @"\");
                                    }
                                    // If the folder two levels up holds Sqlbackup.ini, the layout
                                    // Launch reads, mdfloc moves up one level. In the example the
                                    // code checks "D:\SQLBK\Sqlbackup.ini", and if the file exists
                                    // mdfloc becomes "D:\SQLBK\HOST SQLEXPRESS".
                                    index = mdfloc.LastIndexOf('\\');
                                    if (index > 0)
                                    {
                                        tempmdfpath = mdfloc.Substring(0, index);
                                        index = tempmdfpath.LastIndexOf('\\');
                                        if (index > 0)
                                        {
                                            mdfpath = tempmdfpath;
                                            tempmdfpath = tempmdfpath.Substring(0, index);
                                            if (File.Exists(tempmdfpath + @"\Sqlbackup.ini"))
                                            {
                                                mdfloc = mdfpath;
                                            }
                                        }
                                    }
                                }
                            }
                            catch { }


                            // Folders of the chosen restore paths and of the original paths from
                            // the dump, each being the part before the last backslash; an empty
                            // value stays empty.
                            if (!string.IsNullOrEmpty(tmpDmpDetails.sRstLogPath))
                            {
                                rstLogMdfPath = tmpDmpDetails.sRstLogPath.Substring(0, tmpDmpDetails.sRstLogPath.LastIndexOf('\\'));
                            }

                            if (!string.IsNullOrEmpty(tmpDmpDetails.sRstDataPath))
                            {
                                rstDataMdfPath = tmpDmpDetails.sRstDataPath.Substring(0, tmpDmpDetails.sRstDataPath.LastIndexOf('\\'));
                            }

                            if (!string.IsNullOrEmpty(tmpDmpDetails.sDMPDataPath))
                            {
                                sDmpDataPath = tmpDmpDetails.sDMPDataPath.Substring(0, tmpDmpDetails.sDMPDataPath.LastIndexOf('\\'));
                            }

                            if (!string.IsNullOrEmpty(tmpDmpDetails.sDMPLogPath))
                            {
                                sDmpLogPath = tmpDmpDetails.sDMPLogPath.Substring(0, tmpDmpDetails.sDMPLogPath.LastIndexOf('\\'));
                            }

                            // The dump and restore folders go through util.GetUNCPath, as in
                            // LoadSelectedDMPFiles; the original data and log folders do not.
                            mdfloc = util.GetUNCPath(mdfloc);
                            rstDataMdfPath = util.GetUNCPath(rstDataMdfPath);
                            rstLogMdfPath = util.GetUNCPath(rstLogMdfPath);

                            // IsDiffer is false when any folder is missing or when all four are
                            // equal, and true otherwise. For example, restore data and log both
                            // "D:\Data" with originals in "C:\SQL\Data" gives true.
                            if (string.IsNullOrEmpty(rstLogMdfPath) || string.IsNullOrEmpty(rstDataMdfPath) || string.IsNullOrEmpty(sDmpDataPath) || string.IsNullOrEmpty(sDmpLogPath))
                            {
                                IsDiffer = false;
                            }
                            else if (rstLogMdfPath == rstDataMdfPath && rstLogMdfPath == sDmpDataPath && rstLogMdfPath == sDmpLogPath)
                            {
                                IsDiffer = false;
                            }
                            else
                            {
                                IsDiffer = true;
                            }

                            sTempCmds = m_strServerName + "\u0008" + m_strUserName + "\u0008" + m_strPassword + "\u0008" + fileName + "\u0008" + mdfloc + "\u0008" + rstDataMdfPath + "\u0008" + rstLogMdfPath + "\u0008" + dmpDetailsList[i].sRstDataBaseName + "\u0008" + (IsDiffer ? "true" : "false");

                            util.Write_Trace("Deleting: " + AppPath + @"\" + ErrorLog);
                            Util.Delete(false, this.AppPath + @"\" + ErrorLog);
                            util.Write_Trace("tmpDmpDetails.sDMPName: " + tmpDmpDetails.sDMPName);
                            // The password field is masked in the trace.
                            util.Write_Trace("sTempCmds: " + sTempCmds.Replace("\u0008" + m_strPassword + "\u0008", "\u0008****\u0008"));
                            // Must be cleared before SendMessage; the reply handler sets it to
                            // true, and clearing it after sending could overwrite an early reply.
                            this.restCompleted = false;
                            TCPClientWrapper.Instance.SendMessage(new SQLRestore(tmpDmpDetails.sDMPName, sTempCmds, tmpDmpDetails.sOriginalUncPath));

                            if (StopServicePolling != null)
                            {
                                StopServicePolling(this, new Util.StatusEventArgs("1"));
                            }

                            // Blocks the restore loop until the SQLRestore reply sets
                            // restCompleted back to true, so only one restore request is
                            // outstanding at a time and replies map to files in send order.
                            // DoEvents keeps pumping messages while the loop waits. No timeout
                            // exists; once the server has stopped, Instance_ServerStopped ends
                            // this wait and those of the dumps that follow.
                            while (!this.restCompleted && this.IsRestoreInProgress)
                            {
                                Application.DoEvents();
                                Thread.Sleep(1000);
                            }
                            // Sets the flag back to true when the loop ended because
                            // IsRestoreInProgress turned false.
                            this.restCompleted = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                util.Write_Trace("Error in SQLServerControl.RestoreDB: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Repeats the encryption part of rbLocalBackup_CheckedChanged. It also runs when Launch
        /// sets SelectedIndex.
        /// </summary>
        private void cmbLocalEncrypt_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbLocalEncrypt.SelectedIndex == 0)
                {
                    lblSQLLocalBkpPath.Text = LocalizationUtility.GetLocalizationString("LBL_SQL_LOCAL_BKP_PATH");
                    string localBackpupPath = string.Empty;

                    util.ReadUserProfile(ApplicationDetails.AppDataPath + @"IBCOMMON\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref localBackpupPath);
                    if (localBackpupPath.Length > 0)
                    {
                        localBackpupPath = localBackpupPath[0].ToString();
                        txtBackupDest.Text = localBackpupPath + ":\\";
                        btnBrowsePath.Enabled = false;
                    }
                }
                else
                {
                    lblSQLLocalBkpPath.Text = LocalizationUtility.GetLocalizationString("LBL_SQL_LOCAL_ENC_BKP_PATH");
                    txtBackupDest.Text = string.Empty;
                    btnBrowsePath.Enabled = true;
                }

                txtBackupDest.Left = lblSQLLocalBkpPath.Right + 5;
                txtBackupDest.Width = btnBrowsePath.Left - txtBackupDest.Left - 5;
            }
            catch { }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltips and the context menu, so disposing it releases them
            // with the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLServerControl));
            this.pnlSqlServer = new System.Windows.Forms.Panel();
            this.pnlSqlBackup = new System.Windows.Forms.Panel();
            this.pnlBackupType = new System.Windows.Forms.Panel();
            this.pictIncHelp = new System.Windows.Forms.PictureBox();
            this.pictDiffHelp = new System.Windows.Forms.PictureBox();
            this.lblBkpType = new System.Windows.Forms.Label();
            this.rbDiff = new System.Windows.Forms.RadioButton();
            this.rbInc = new System.Windows.Forms.RadioButton();
            this.lblTotalSize = new System.Windows.Forms.Label();
            this.btnBrowsePath = new UserControls.CustomButton();
            this.pnlBackupOptions = new UserControls.BufferedPanel();
            this.cmbLocalEncrypt = new System.Windows.Forms.ComboBox();
            this.pictOnlineBkpHelp = new System.Windows.Forms.PictureBox();
            this.pictLocalBkpHelp = new System.Windows.Forms.PictureBox();
            this.rbBothBackup = new System.Windows.Forms.RadioButton();
            this.rbLocalBkp = new System.Windows.Forms.RadioButton();
            this.rbOnlineBkp = new System.Windows.Forms.RadioButton();
            this.btnSaveBkpset = new UserControls.CustomButton();
            this.btnDeleteBkpset = new UserControls.CustomButton();
            this.btnSqlBkpSchNow = new UserControls.CustomButton();
            this.lblBkpSizeValue = new System.Windows.Forms.Label();
            this.lvwBkpDatabases = new UserControls.ListViewControl();
            this.txtBackupDest = new System.Windows.Forms.TextBox();
            this.lblSQLLocalBkpPath = new System.Windows.Forms.Label();
            this.lblBkpSize = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.pnlSqlRestore = new System.Windows.Forms.Panel();
            this.lblRestoreProgress = new System.Windows.Forms.Label();
            this.btnBrowseDMP = new UserControls.CustomButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.bufferedPanel1 = new UserControls.BufferedPanel();
            this.bufferedFlowLayoutPanel1 = new UserControls.BufferedFlowLayoutPanel();
            this.LBLFILENAME = new System.Windows.Forms.Label();
            this.lblDMPFileName = new System.Windows.Forms.Label();
            this.LBLLOGFILE = new System.Windows.Forms.Label();
            this.LBLDBFILEDETAILS = new System.Windows.Forms.Label();
            this.LBLDATAFILE = new System.Windows.Forms.Label();
            this.txtDataFileName = new System.Windows.Forms.TextBox();
            this.txtLogFileName = new System.Windows.Forms.TextBox();
            this.bufferedPanel2 = new UserControls.BufferedPanel();
            this.btnDataBrowse = new UserControls.CustomButton();
            this.btnLogBrowse = new UserControls.CustomButton();
            this.LBLRESTOREDBDETAILS = new System.Windows.Forms.Label();
            this.LBLDBNAME = new System.Windows.Forms.Label();
            this.LBLDATAFILELOC = new System.Windows.Forms.Label();
            this.LBLTXNLOGLOC = new System.Windows.Forms.Label();
            this.txtRstLogFileName = new System.Windows.Forms.TextBox();
            this.txtDatabaseName = new System.Windows.Forms.TextBox();
            this.txtRstDataFileName = new System.Windows.Forms.TextBox();
            this.btnRestore = new UserControls.CustomButton();
            this.lvwRstDatabases = new UserControls.ListViewControl();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LBLSELDBFILE = new System.Windows.Forms.Label();
            this.BTNVIEWERRORLOG = new UserControls.CustomButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtBoxToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lblTopMessage = new System.Windows.Forms.Label();
            this.pnlSqlServer.SuspendLayout();
            this.pnlSqlBackup.SuspendLayout();
            this.pnlBackupType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictIncHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictDiffHelp)).BeginInit();
            this.pnlBackupOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).BeginInit();
            this.pnlSqlRestore.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.bufferedPanel1.SuspendLayout();
            this.bufferedFlowLayoutPanel1.SuspendLayout();
            this.bufferedPanel2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSqlServer
            // 
            this.pnlSqlServer.BackColor = System.Drawing.Color.Transparent;
            this.pnlSqlServer.Controls.Add(this.pnlSqlBackup);
            this.pnlSqlServer.Controls.Add(this.pnlSqlRestore);
            this.pnlSqlServer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSqlServer.Location = new System.Drawing.Point(0, 0);
            this.pnlSqlServer.Name = "pnlSqlServer";
            this.pnlSqlServer.Size = new System.Drawing.Size(748, 482);
            this.pnlSqlServer.TabIndex = 0;
            // 
            // pnlSqlBackup
            // 
            this.pnlSqlBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSqlBackup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(239)))), ((int)(((byte)(246)))));
            this.pnlSqlBackup.Controls.Add(this.lblTopMessage);
            this.pnlSqlBackup.Controls.Add(this.pnlBackupType);
            this.pnlSqlBackup.Controls.Add(this.lblTotalSize);
            this.pnlSqlBackup.Controls.Add(this.btnBrowsePath);
            this.pnlSqlBackup.Controls.Add(this.pnlBackupOptions);
            this.pnlSqlBackup.Controls.Add(this.btnSaveBkpset);
            this.pnlSqlBackup.Controls.Add(this.btnDeleteBkpset);
            this.pnlSqlBackup.Controls.Add(this.btnSqlBkpSchNow);
            this.pnlSqlBackup.Controls.Add(this.lblBkpSizeValue);
            this.pnlSqlBackup.Controls.Add(this.lvwBkpDatabases);
            this.pnlSqlBackup.Controls.Add(this.txtBackupDest);
            this.pnlSqlBackup.Controls.Add(this.lblSQLLocalBkpPath);
            this.pnlSqlBackup.Controls.Add(this.lblBkpSize);
            this.pnlSqlBackup.Controls.Add(this.lblInfo);
            this.pnlSqlBackup.Location = new System.Drawing.Point(14, 9);
            this.pnlSqlBackup.Margin = new System.Windows.Forms.Padding(20);
            this.pnlSqlBackup.Name = "pnlSqlBackup";
            this.pnlSqlBackup.Size = new System.Drawing.Size(721, 458);
            this.pnlSqlBackup.TabIndex = 1;
            this.pnlSqlBackup.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlSqlBackup_MouseMove);
            // 
            // pnlBackupType
            // 
            this.pnlBackupType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlBackupType.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlBackupType.BackColor = System.Drawing.Color.Transparent;
            this.pnlBackupType.Controls.Add(this.pictIncHelp);
            this.pnlBackupType.Controls.Add(this.pictDiffHelp);
            this.pnlBackupType.Controls.Add(this.lblBkpType);
            this.pnlBackupType.Controls.Add(this.rbDiff);
            this.pnlBackupType.Controls.Add(this.rbInc);
            this.pnlBackupType.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnlBackupType.Location = new System.Drawing.Point(35, 322);
            this.pnlBackupType.Name = "pnlBackupType";
            this.pnlBackupType.Size = new System.Drawing.Size(320, 28);
            this.pnlBackupType.TabIndex = 117;
            // 
            // pictIncHelp
            // 
            this.pictIncHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictIncHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictIncHelp.Image")));
            this.pictIncHelp.Location = new System.Drawing.Point(261, 7);
            this.pictIncHelp.Name = "pictIncHelp";
            this.pictIncHelp.Size = new System.Drawing.Size(13, 13);
            this.pictIncHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictIncHelp.TabIndex = 119;
            this.pictIncHelp.TabStop = false;
            this.pictIncHelp.Click += new System.EventHandler(this.pictIncHelp_Click);
            // 
            // pictDiffHelp
            // 
            this.pictDiffHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictDiffHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictDiffHelp.Image")));
            this.pictDiffHelp.Location = new System.Drawing.Point(144, 8);
            this.pictDiffHelp.Name = "pictDiffHelp";
            this.pictDiffHelp.Size = new System.Drawing.Size(13, 13);
            this.pictDiffHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictDiffHelp.TabIndex = 118;
            this.pictDiffHelp.TabStop = false;
            this.pictDiffHelp.Click += new System.EventHandler(this.pictDiffHelp_Click);
            // 
            // lblBkpType
            // 
            this.lblBkpType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblBkpType.AutoSize = true;
            this.lblBkpType.BackColor = System.Drawing.Color.Transparent;
            this.lblBkpType.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBkpType.Location = new System.Drawing.Point(1, 6);
            this.lblBkpType.Name = "lblBkpType";
            this.lblBkpType.Size = new System.Drawing.Size(73, 15);
            this.lblBkpType.TabIndex = 117;
            this.lblBkpType.Text = "Backup type";
            // 
            // rbDiff
            // 
            this.rbDiff.AutoSize = true;
            this.rbDiff.Checked = true;
            this.rbDiff.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rbDiff.Location = new System.Drawing.Point(70, 5);
            this.rbDiff.Name = "rbDiff";
            this.rbDiff.Size = new System.Drawing.Size(84, 19);
            this.rbDiff.TabIndex = 115;
            this.rbDiff.TabStop = true;
            this.rbDiff.Text = "Differential";
            this.rbDiff.UseVisualStyleBackColor = true;
            // 
            // rbInc
            // 
            this.rbInc.AutoSize = true;
            this.rbInc.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rbInc.Location = new System.Drawing.Point(183, 5);
            this.rbInc.Name = "rbInc";
            this.rbInc.Size = new System.Drawing.Size(90, 19);
            this.rbInc.TabIndex = 115;
            this.rbInc.TabStop = true;
            this.rbInc.Text = "Incremental";
            this.rbInc.UseVisualStyleBackColor = true;
            // 
            // lblTotalSize
            // 
            this.lblTotalSize.AutoSize = true;
            this.lblTotalSize.Location = new System.Drawing.Point(484, 334);
            this.lblTotalSize.Name = "lblTotalSize";
            this.lblTotalSize.Size = new System.Drawing.Size(51, 13);
            this.lblTotalSize.TabIndex = 114;
            this.lblTotalSize.Text = "TotalSize";
            this.lblTotalSize.Visible = false;
            // 
            // btnBrowsePath
            // 
            this.btnBrowsePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowsePath.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowsePath.BorderThicknes = 0;
            this.btnBrowsePath.CornerRadius.All = 4;
            this.btnBrowsePath.CornerRadius.BottomLeft = 4;
            this.btnBrowsePath.CornerRadius.BottomRight = 4;
            this.btnBrowsePath.CornerRadius.TopLeft = 4;
            this.btnBrowsePath.CornerRadius.TopRight = 4;
            this.btnBrowsePath.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnBrowsePath.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnBrowsePath.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnBrowsePath.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnBrowsePath.CustomStyle.EndPoint1 = 0;
            this.btnBrowsePath.CustomStyle.EndPoint2 = 0;
            this.btnBrowsePath.CustomStyle.HasMultiColor = false;
            this.btnBrowsePath.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnBrowsePath.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnBrowsePath.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnBrowsePath.FlatAppearance.BorderSize = 0;
            this.btnBrowsePath.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBrowsePath.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBrowsePath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowsePath.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBrowsePath.ForeColor = System.Drawing.Color.White;
            this.btnBrowsePath.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnBrowsePath.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnBrowsePath.ImageStyle.ShowImage = false;
            this.btnBrowsePath.Location = new System.Drawing.Point(678, 356);
            this.btnBrowsePath.Name = "btnBrowsePath";
            this.btnBrowsePath.Size = new System.Drawing.Size(32, 21);
            this.btnBrowsePath.TabIndex = 112;
            this.btnBrowsePath.Text = ". . .";
            this.btnBrowsePath.UseVisualStyleBackColor = false;
            this.btnBrowsePath.Click += new System.EventHandler(this.btnBrowsePath_Click);
            // 
            // pnlBackupOptions
            // 
            this.pnlBackupOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBackupOptions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(214)))), ((int)(((byte)(228)))));
            this.pnlBackupOptions.Controls.Add(this.cmbLocalEncrypt);
            this.pnlBackupOptions.Controls.Add(this.pictOnlineBkpHelp);
            this.pnlBackupOptions.Controls.Add(this.pictLocalBkpHelp);
            this.pnlBackupOptions.Controls.Add(this.rbBothBackup);
            this.pnlBackupOptions.Controls.Add(this.rbLocalBkp);
            this.pnlBackupOptions.Controls.Add(this.rbOnlineBkp);
            this.pnlBackupOptions.Location = new System.Drawing.Point(35, 40);
            this.pnlBackupOptions.Name = "pnlBackupOptions";
            this.pnlBackupOptions.Size = new System.Drawing.Size(647, 29);
            this.pnlBackupOptions.TabIndex = 111;
            // 
            // cmbLocalEncrypt
            // 
            this.cmbLocalEncrypt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocalEncrypt.FormattingEnabled = true;
            this.cmbLocalEncrypt.Items.AddRange(new object[] {
            "Do not encrypt local backup data",
            "Encrypt local backup data"});
            this.cmbLocalEncrypt.Location = new System.Drawing.Point(365, 4);
            this.cmbLocalEncrypt.Margin = new System.Windows.Forms.Padding(6, 3, 2, 3);
            this.cmbLocalEncrypt.Name = "cmbLocalEncrypt";
            this.cmbLocalEncrypt.Size = new System.Drawing.Size(189, 21);
            this.cmbLocalEncrypt.TabIndex = 58;
            this.cmbLocalEncrypt.SelectedIndexChanged += new System.EventHandler(this.cmbLocalEncrypt_SelectedIndexChanged);
            // 
            // pictOnlineBkpHelp
            // 
            this.pictOnlineBkpHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictOnlineBkpHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictOnlineBkpHelp.Image")));
            this.pictOnlineBkpHelp.Location = new System.Drawing.Point(180, 8);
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
            this.pictLocalBkpHelp.Location = new System.Drawing.Point(560, 8);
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
            this.rbBothBackup.Location = new System.Drawing.Point(600, 6);
            this.rbBothBackup.Name = "rbBothBackup";
            this.rbBothBackup.Size = new System.Drawing.Size(47, 17);
            this.rbBothBackup.TabIndex = 4;
            this.rbBothBackup.Text = "Both";
            this.rbBothBackup.UseVisualStyleBackColor = true;
            this.rbBothBackup.Visible = false;
            this.rbBothBackup.CheckedChanged += new System.EventHandler(this.rbLocalBackup_CheckedChanged);
            // 
            // rbLocalBkp
            // 
            this.rbLocalBkp.AutoSize = true;
            this.rbLocalBkp.Location = new System.Drawing.Point(250, 6);
            this.rbLocalBkp.Name = "rbLocalBkp";
            this.rbLocalBkp.Size = new System.Drawing.Size(115, 17);
            this.rbLocalBkp.TabIndex = 3;
            this.rbLocalBkp.Text = "Local Backup Only";
            this.rbLocalBkp.UseVisualStyleBackColor = true;
            this.rbLocalBkp.CheckedChanged += new System.EventHandler(this.rbLocalBackup_CheckedChanged);
            // 
            // rbOnlineBkp
            // 
            this.rbOnlineBkp.AutoSize = true;
            this.rbOnlineBkp.Checked = true;
            this.rbOnlineBkp.Location = new System.Drawing.Point(11, 6);
            this.rbOnlineBkp.Name = "rbOnlineBkp";
            this.rbOnlineBkp.Size = new System.Drawing.Size(170, 17);
            this.rbOnlineBkp.TabIndex = 2;
            this.rbOnlineBkp.TabStop = true;
            this.rbOnlineBkp.Text = "Local Backup + Cloud Backup";
            this.rbOnlineBkp.UseVisualStyleBackColor = true;
            this.rbOnlineBkp.CheckedChanged += new System.EventHandler(this.rbOnlineBackup_CheckedChanged);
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
            this.btnSaveBkpset.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnSaveBkpset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnSaveBkpset.FlatAppearance.BorderSize = 0;
            this.btnSaveBkpset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSaveBkpset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSaveBkpset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveBkpset.ForeColor = System.Drawing.SystemColors.Window;
            this.btnSaveBkpset.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnSaveBkpset.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnSaveBkpset.ImageStyle.ShowImage = false;
            this.btnSaveBkpset.Location = new System.Drawing.Point(33, 415);
            this.btnSaveBkpset.MinimumSize = new System.Drawing.Size(65, 27);
            this.btnSaveBkpset.Name = "btnSaveBkpset";
            this.btnSaveBkpset.Size = new System.Drawing.Size(65, 27);
            this.btnSaveBkpset.TabIndex = 67;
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
            this.btnDeleteBkpset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnDeleteBkpset.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.btnDeleteBkpset.FlatAppearance.BorderSize = 0;
            this.btnDeleteBkpset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteBkpset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteBkpset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteBkpset.ForeColor = System.Drawing.SystemColors.Window;
            this.btnDeleteBkpset.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnDeleteBkpset.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnDeleteBkpset.ImageStyle.ShowImage = false;
            this.btnDeleteBkpset.Location = new System.Drawing.Point(103, 415);
            this.btnDeleteBkpset.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnDeleteBkpset.MinimumSize = new System.Drawing.Size(118, 27);
            this.btnDeleteBkpset.Name = "btnDeleteBkpset";
            this.btnDeleteBkpset.Size = new System.Drawing.Size(118, 27);
            this.btnDeleteBkpset.TabIndex = 66;
            this.btnDeleteBkpset.Text = "&Delete Backupset";
            this.btnDeleteBkpset.UseVisualStyleBackColor = false;
            this.btnDeleteBkpset.Visible = false;
            this.btnDeleteBkpset.Click += new System.EventHandler(this.btnDeleteBkpset_Click);
            // 
            // btnSqlBkpSchNow
            // 
            this.btnSqlBkpSchNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSqlBkpSchNow.AutoSize = true;
            this.btnSqlBkpSchNow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSqlBkpSchNow.BackColor = System.Drawing.Color.Transparent;
            this.btnSqlBkpSchNow.BorderThicknes = 0;
            this.btnSqlBkpSchNow.CornerRadius.All = 4;
            this.btnSqlBkpSchNow.CornerRadius.BottomLeft = 4;
            this.btnSqlBkpSchNow.CornerRadius.BottomRight = 4;
            this.btnSqlBkpSchNow.CornerRadius.TopLeft = 4;
            this.btnSqlBkpSchNow.CornerRadius.TopRight = 4;
            this.btnSqlBkpSchNow.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnSqlBkpSchNow.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnSqlBkpSchNow.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnSqlBkpSchNow.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnSqlBkpSchNow.CustomStyle.EndPoint1 = 0;
            this.btnSqlBkpSchNow.CustomStyle.EndPoint2 = 0;
            this.btnSqlBkpSchNow.CustomStyle.HasMultiColor = false;
            this.btnSqlBkpSchNow.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnSqlBkpSchNow.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnSqlBkpSchNow.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnSqlBkpSchNow.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnSqlBkpSchNow.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.btnSqlBkpSchNow.FlatAppearance.BorderSize = 0;
            this.btnSqlBkpSchNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSqlBkpSchNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSqlBkpSchNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSqlBkpSchNow.ForeColor = System.Drawing.SystemColors.Window;
            this.btnSqlBkpSchNow.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnSqlBkpSchNow.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnSqlBkpSchNow.ImageStyle.ShowImage = false;
            this.btnSqlBkpSchNow.Location = new System.Drawing.Point(581, 415);
            this.btnSqlBkpSchNow.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnSqlBkpSchNow.MinimumSize = new System.Drawing.Size(110, 27);
            this.btnSqlBkpSchNow.Name = "btnSqlBkpSchNow";
            this.btnSqlBkpSchNow.Size = new System.Drawing.Size(110, 27);
            this.btnSqlBkpSchNow.TabIndex = 3;
            this.btnSqlBkpSchNow.Text = "Schedule &Now";
            this.btnSqlBkpSchNow.UseVisualStyleBackColor = false;
            this.btnSqlBkpSchNow.Click += new System.EventHandler(this.btnSqlBkpSchNow_Click);
            // 
            // lblBkpSizeValue
            // 
            this.lblBkpSizeValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBkpSizeValue.AutoSize = true;
            this.lblBkpSizeValue.BackColor = System.Drawing.Color.Transparent;
            this.lblBkpSizeValue.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBkpSizeValue.Location = new System.Drawing.Point(641, 332);
            this.lblBkpSizeValue.Name = "lblBkpSizeValue";
            this.lblBkpSizeValue.Size = new System.Drawing.Size(47, 15);
            this.lblBkpSizeValue.TabIndex = 64;
            this.lblBkpSizeValue.Text = "0 Bytes";
            // 
            // lvwBkpDatabases
            // 
            this.lvwBkpDatabases.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwBkpDatabases.ChkSelectAll = false;
            this.lvwBkpDatabases.EnableDynamicColumns = true;
            this.lvwBkpDatabases.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvwBkpDatabases.IsSorting = false;
            this.lvwBkpDatabases.Location = new System.Drawing.Point(35, 96);
            this.lvwBkpDatabases.Name = "lvwBkpDatabases";
            this.lvwBkpDatabases.Size = new System.Drawing.Size(655, 220);
            this.lvwBkpDatabases.TabIndex = 2;
            // 
            // txtBackupDest
            // 
            this.txtBackupDest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBackupDest.BackColor = System.Drawing.Color.White;
            this.txtBackupDest.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtBackupDest.Location = new System.Drawing.Point(215, 357);
            this.txtBackupDest.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtBackupDest.Name = "txtBackupDest";
            this.txtBackupDest.ReadOnly = true;
            this.txtBackupDest.Size = new System.Drawing.Size(473, 21);
            this.txtBackupDest.TabIndex = 1;
            this.txtBackupDest.TabStop = false;
            this.txtBackupDest.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtbox_AvoidKeyEvents);
            // 
            // lblSQLLocalBkpPath
            // 
            this.lblSQLLocalBkpPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSQLLocalBkpPath.AutoSize = true;
            this.lblSQLLocalBkpPath.BackColor = System.Drawing.Color.Transparent;
            this.lblSQLLocalBkpPath.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSQLLocalBkpPath.Location = new System.Drawing.Point(33, 360);
            this.lblSQLLocalBkpPath.Name = "lblSQLLocalBkpPath";
            this.lblSQLLocalBkpPath.Size = new System.Drawing.Size(168, 15);
            this.lblSQLLocalBkpPath.TabIndex = 57;
            this.lblSQLLocalBkpPath.Text = "SQL Server local backup path";
            // 
            // lblBkpSize
            // 
            this.lblBkpSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBkpSize.AutoSize = true;
            this.lblBkpSize.BackColor = System.Drawing.Color.Transparent;
            this.lblBkpSize.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBkpSize.Location = new System.Drawing.Point(568, 332);
            this.lblBkpSize.Name = "lblBkpSize";
            this.lblBkpSize.Size = new System.Drawing.Size(76, 15);
            this.lblBkpSize.TabIndex = 58;
            this.lblBkpSize.Text = "Backup size:";
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblInfo.Location = new System.Drawing.Point(35, 76);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(364, 15);
            this.lblInfo.TabIndex = 56;
            this.lblInfo.Text = "Select the database(s) that you want to backup to your account";
            // 
            // pnlSqlRestore
            // 
            this.pnlSqlRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSqlRestore.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(239)))), ((int)(((byte)(246)))));
            this.pnlSqlRestore.Controls.Add(this.lblRestoreProgress);
            this.pnlSqlRestore.Controls.Add(this.btnBrowseDMP);
            this.pnlSqlRestore.Controls.Add(this.tableLayoutPanel1);
            this.pnlSqlRestore.Controls.Add(this.btnRestore);
            this.pnlSqlRestore.Controls.Add(this.lvwRstDatabases);
            this.pnlSqlRestore.Controls.Add(this.LBLSELDBFILE);
            this.pnlSqlRestore.Controls.Add(this.BTNVIEWERRORLOG);
            this.pnlSqlRestore.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnlSqlRestore.Location = new System.Drawing.Point(14, 9);
            this.pnlSqlRestore.Name = "pnlSqlRestore";
            this.pnlSqlRestore.Size = new System.Drawing.Size(721, 458);
            this.pnlSqlRestore.TabIndex = 2;
            // 
            // lblRestoreProgress
            // 
            this.lblRestoreProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRestoreProgress.AutoSize = true;
            this.lblRestoreProgress.BackColor = System.Drawing.Color.Transparent;
            this.lblRestoreProgress.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblRestoreProgress.ForeColor = System.Drawing.Color.Red;
            this.lblRestoreProgress.Location = new System.Drawing.Point(26, 421);
            this.lblRestoreProgress.Name = "lblRestoreProgress";
            this.lblRestoreProgress.Size = new System.Drawing.Size(266, 15);
            this.lblRestoreProgress.TabIndex = 108;
            this.lblRestoreProgress.Text = "Restore operation is in progress, please wait ...";
            this.lblRestoreProgress.Visible = false;
            // 
            // btnBrowseDMP
            // 
            this.btnBrowseDMP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseDMP.AutoSize = true;
            this.btnBrowseDMP.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowseDMP.BorderThicknes = 0;
            this.btnBrowseDMP.CornerRadius.All = 4;
            this.btnBrowseDMP.CornerRadius.BottomLeft = 4;
            this.btnBrowseDMP.CornerRadius.BottomRight = 4;
            this.btnBrowseDMP.CornerRadius.TopLeft = 4;
            this.btnBrowseDMP.CornerRadius.TopRight = 4;
            this.btnBrowseDMP.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnBrowseDMP.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnBrowseDMP.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnBrowseDMP.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnBrowseDMP.CustomStyle.EndPoint1 = 0;
            this.btnBrowseDMP.CustomStyle.EndPoint2 = 0;
            this.btnBrowseDMP.CustomStyle.HasMultiColor = false;
            this.btnBrowseDMP.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnBrowseDMP.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnBrowseDMP.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnBrowseDMP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBrowseDMP.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.btnBrowseDMP.FlatAppearance.BorderSize = 0;
            this.btnBrowseDMP.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseDMP.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseDMP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseDMP.ForeColor = System.Drawing.SystemColors.Window;
            this.btnBrowseDMP.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnBrowseDMP.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnBrowseDMP.ImageStyle.ShowImage = false;
            this.btnBrowseDMP.Location = new System.Drawing.Point(534, 205);
            this.btnBrowseDMP.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnBrowseDMP.Name = "btnBrowseDMP";
            this.btnBrowseDMP.Size = new System.Drawing.Size(156, 27);
            this.btnBrowseDMP.TabIndex = 5;
            this.btnBrowseDMP.Text = "&Add database files to list";
            this.btnBrowseDMP.UseVisualStyleBackColor = false;
            this.btnBrowseDMP.Click += new System.EventHandler(this.btnBrowseDMP_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 48.73096F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.5076142F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.76142F));
            this.tableLayoutPanel1.Controls.Add(this.bufferedPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.bufferedPanel2, 2, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(29, 235);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(678, 177);
            this.tableLayoutPanel1.TabIndex = 106;
            // 
            // bufferedPanel1
            // 
            this.bufferedPanel1.Controls.Add(this.bufferedFlowLayoutPanel1);
            this.bufferedPanel1.Controls.Add(this.LBLLOGFILE);
            this.bufferedPanel1.Controls.Add(this.LBLDBFILEDETAILS);
            this.bufferedPanel1.Controls.Add(this.LBLDATAFILE);
            this.bufferedPanel1.Controls.Add(this.txtDataFileName);
            this.bufferedPanel1.Controls.Add(this.txtLogFileName);
            this.bufferedPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bufferedPanel1.Location = new System.Drawing.Point(3, 3);
            this.bufferedPanel1.Name = "bufferedPanel1";
            this.bufferedPanel1.Size = new System.Drawing.Size(324, 171);
            this.bufferedPanel1.TabIndex = 104;
            // 
            // bufferedFlowLayoutPanel1
            // 
            this.bufferedFlowLayoutPanel1.Controls.Add(this.LBLFILENAME);
            this.bufferedFlowLayoutPanel1.Controls.Add(this.lblDMPFileName);
            this.bufferedFlowLayoutPanel1.Location = new System.Drawing.Point(3, 35);
            this.bufferedFlowLayoutPanel1.Name = "bufferedFlowLayoutPanel1";
            this.bufferedFlowLayoutPanel1.Size = new System.Drawing.Size(316, 21);
            this.bufferedFlowLayoutPanel1.TabIndex = 104;
            // 
            // LBLFILENAME
            // 
            this.LBLFILENAME.AutoSize = true;
            this.LBLFILENAME.BackColor = System.Drawing.Color.Transparent;
            this.LBLFILENAME.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLFILENAME.Location = new System.Drawing.Point(3, 0);
            this.LBLFILENAME.Name = "LBLFILENAME";
            this.LBLFILENAME.Size = new System.Drawing.Size(65, 15);
            this.LBLFILENAME.TabIndex = 89;
            this.LBLFILENAME.Text = "File name:";
            // 
            // lblDMPFileName
            // 
            this.lblDMPFileName.AutoSize = true;
            this.lblDMPFileName.BackColor = System.Drawing.Color.Transparent;
            this.lblDMPFileName.Location = new System.Drawing.Point(74, 0);
            this.lblDMPFileName.Name = "lblDMPFileName";
            this.lblDMPFileName.Size = new System.Drawing.Size(10, 15);
            this.lblDMPFileName.TabIndex = 102;
            this.lblDMPFileName.Text = ":";
            // 
            // LBLLOGFILE
            // 
            this.LBLLOGFILE.AutoSize = true;
            this.LBLLOGFILE.BackColor = System.Drawing.Color.Transparent;
            this.LBLLOGFILE.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLLOGFILE.Location = new System.Drawing.Point(11, 106);
            this.LBLLOGFILE.Name = "LBLLOGFILE";
            this.LBLLOGFILE.Size = new System.Drawing.Size(50, 15);
            this.LBLLOGFILE.TabIndex = 103;
            this.LBLLOGFILE.Text = "Log file:";
            // 
            // LBLDBFILEDETAILS
            // 
            this.LBLDBFILEDETAILS.AutoSize = true;
            this.LBLDBFILEDETAILS.BackColor = System.Drawing.Color.Transparent;
            this.LBLDBFILEDETAILS.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLDBFILEDETAILS.Location = new System.Drawing.Point(3, 11);
            this.LBLDBFILEDETAILS.Name = "LBLDBFILEDETAILS";
            this.LBLDBFILEDETAILS.Size = new System.Drawing.Size(170, 15);
            this.LBLDBFILEDETAILS.TabIndex = 88;
            this.LBLDBFILEDETAILS.Text = "Database backup file details:";
            // 
            // LBLDATAFILE
            // 
            this.LBLDATAFILE.AutoSize = true;
            this.LBLDATAFILE.BackColor = System.Drawing.Color.Transparent;
            this.LBLDATAFILE.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLDATAFILE.Location = new System.Drawing.Point(6, 64);
            this.LBLDATAFILE.Name = "LBLDATAFILE";
            this.LBLDATAFILE.Size = new System.Drawing.Size(55, 15);
            this.LBLDATAFILE.TabIndex = 83;
            this.LBLDATAFILE.Text = "Data file:";
            // 
            // txtDataFileName
            // 
            this.txtDataFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDataFileName.BackColor = System.Drawing.Color.White;
            this.txtDataFileName.Location = new System.Drawing.Point(6, 82);
            this.txtDataFileName.Name = "txtDataFileName";
            this.txtDataFileName.ReadOnly = true;
            this.txtDataFileName.Size = new System.Drawing.Size(303, 21);
            this.txtDataFileName.TabIndex = 7;
            this.txtDataFileName.MouseLeave += new System.EventHandler(this.TextBox_MouseLeave);
            this.txtDataFileName.MouseHover += new System.EventHandler(this.TextBox_MouseHover);
            // 
            // txtLogFileName
            // 
            this.txtLogFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogFileName.BackColor = System.Drawing.Color.White;
            this.txtLogFileName.Location = new System.Drawing.Point(6, 126);
            this.txtLogFileName.Name = "txtLogFileName";
            this.txtLogFileName.ReadOnly = true;
            this.txtLogFileName.Size = new System.Drawing.Size(303, 21);
            this.txtLogFileName.TabIndex = 8;
            this.txtLogFileName.MouseLeave += new System.EventHandler(this.TextBox_MouseLeave);
            this.txtLogFileName.MouseHover += new System.EventHandler(this.TextBox_MouseHover);
            // 
            // bufferedPanel2
            // 
            this.bufferedPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bufferedPanel2.Controls.Add(this.btnDataBrowse);
            this.bufferedPanel2.Controls.Add(this.btnLogBrowse);
            this.bufferedPanel2.Controls.Add(this.LBLRESTOREDBDETAILS);
            this.bufferedPanel2.Controls.Add(this.LBLDBNAME);
            this.bufferedPanel2.Controls.Add(this.LBLDATAFILELOC);
            this.bufferedPanel2.Controls.Add(this.LBLTXNLOGLOC);
            this.bufferedPanel2.Controls.Add(this.txtRstLogFileName);
            this.bufferedPanel2.Controls.Add(this.txtDatabaseName);
            this.bufferedPanel2.Controls.Add(this.txtRstDataFileName);
            this.bufferedPanel2.Location = new System.Drawing.Point(336, 3);
            this.bufferedPanel2.Name = "bufferedPanel2";
            this.bufferedPanel2.Size = new System.Drawing.Size(339, 171);
            this.bufferedPanel2.TabIndex = 105;
            // 
            // btnDataBrowse
            // 
            this.btnDataBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDataBrowse.BackColor = System.Drawing.Color.Transparent;
            this.btnDataBrowse.BorderThicknes = 0;
            this.btnDataBrowse.CornerRadius.All = 4;
            this.btnDataBrowse.CornerRadius.BottomLeft = 4;
            this.btnDataBrowse.CornerRadius.BottomRight = 4;
            this.btnDataBrowse.CornerRadius.TopLeft = 4;
            this.btnDataBrowse.CornerRadius.TopRight = 4;
            this.btnDataBrowse.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnDataBrowse.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnDataBrowse.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnDataBrowse.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnDataBrowse.CustomStyle.EndPoint1 = 0;
            this.btnDataBrowse.CustomStyle.EndPoint2 = 0;
            this.btnDataBrowse.CustomStyle.HasMultiColor = false;
            this.btnDataBrowse.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnDataBrowse.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnDataBrowse.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnDataBrowse.FlatAppearance.BorderSize = 0;
            this.btnDataBrowse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDataBrowse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDataBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDataBrowse.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnDataBrowse.ForeColor = System.Drawing.Color.White;
            this.btnDataBrowse.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnDataBrowse.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnDataBrowse.ImageStyle.ShowImage = false;
            this.btnDataBrowse.Location = new System.Drawing.Point(288, 79);
            this.btnDataBrowse.Name = "btnDataBrowse";
            this.btnDataBrowse.Size = new System.Drawing.Size(32, 21);
            this.btnDataBrowse.TabIndex = 112;
            this.btnDataBrowse.Text = ". . .";
            this.btnDataBrowse.UseVisualStyleBackColor = false;
            this.btnDataBrowse.Click += new System.EventHandler(this.btnDataBrowse_Click);
            // 
            // btnLogBrowse
            // 
            this.btnLogBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLogBrowse.BackColor = System.Drawing.Color.Transparent;
            this.btnLogBrowse.BorderThicknes = 0;
            this.btnLogBrowse.CornerRadius.All = 4;
            this.btnLogBrowse.CornerRadius.BottomLeft = 4;
            this.btnLogBrowse.CornerRadius.BottomRight = 4;
            this.btnLogBrowse.CornerRadius.TopLeft = 4;
            this.btnLogBrowse.CornerRadius.TopRight = 4;
            this.btnLogBrowse.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnLogBrowse.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnLogBrowse.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnLogBrowse.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnLogBrowse.CustomStyle.EndPoint1 = 0;
            this.btnLogBrowse.CustomStyle.EndPoint2 = 0;
            this.btnLogBrowse.CustomStyle.HasMultiColor = false;
            this.btnLogBrowse.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnLogBrowse.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnLogBrowse.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnLogBrowse.FlatAppearance.BorderSize = 0;
            this.btnLogBrowse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnLogBrowse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnLogBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLogBrowse.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnLogBrowse.ForeColor = System.Drawing.Color.White;
            this.btnLogBrowse.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnLogBrowse.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnLogBrowse.ImageStyle.ShowImage = false;
            this.btnLogBrowse.Location = new System.Drawing.Point(288, 123);
            this.btnLogBrowse.Name = "btnLogBrowse";
            this.btnLogBrowse.Size = new System.Drawing.Size(32, 21);
            this.btnLogBrowse.TabIndex = 111;
            this.btnLogBrowse.Text = ". . .";
            this.btnLogBrowse.UseVisualStyleBackColor = false;
            this.btnLogBrowse.Click += new System.EventHandler(this.btnLogBrowse_Click);
            // 
            // LBLRESTOREDBDETAILS
            // 
            this.LBLRESTOREDBDETAILS.AutoSize = true;
            this.LBLRESTOREDBDETAILS.BackColor = System.Drawing.Color.Transparent;
            this.LBLRESTOREDBDETAILS.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLRESTOREDBDETAILS.Location = new System.Drawing.Point(12, 9);
            this.LBLRESTOREDBDETAILS.Name = "LBLRESTOREDBDETAILS";
            this.LBLRESTOREDBDETAILS.Size = new System.Drawing.Size(152, 15);
            this.LBLRESTOREDBDETAILS.TabIndex = 90;
            this.LBLRESTOREDBDETAILS.Text = "Restore database details:";
            // 
            // LBLDBNAME
            // 
            this.LBLDBNAME.AutoSize = true;
            this.LBLDBNAME.BackColor = System.Drawing.Color.Transparent;
            this.LBLDBNAME.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLDBNAME.Location = new System.Drawing.Point(12, 35);
            this.LBLDBNAME.Name = "LBLDBNAME";
            this.LBLDBNAME.Size = new System.Drawing.Size(99, 15);
            this.LBLDBNAME.TabIndex = 84;
            this.LBLDBNAME.Text = "Database name:";
            // 
            // LBLDATAFILELOC
            // 
            this.LBLDATAFILELOC.AutoSize = true;
            this.LBLDATAFILELOC.BackColor = System.Drawing.Color.Transparent;
            this.LBLDATAFILELOC.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLDATAFILELOC.Location = new System.Drawing.Point(12, 62);
            this.LBLDATAFILELOC.Name = "LBLDATAFILELOC";
            this.LBLDATAFILELOC.Size = new System.Drawing.Size(101, 15);
            this.LBLDATAFILELOC.TabIndex = 85;
            this.LBLDATAFILELOC.Text = "Data file location:";
            // 
            // LBLTXNLOGLOC
            // 
            this.LBLTXNLOGLOC.AutoSize = true;
            this.LBLTXNLOGLOC.BackColor = System.Drawing.Color.Transparent;
            this.LBLTXNLOGLOC.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLTXNLOGLOC.Location = new System.Drawing.Point(12, 106);
            this.LBLTXNLOGLOC.Name = "LBLTXNLOGLOC";
            this.LBLTXNLOGLOC.Size = new System.Drawing.Size(145, 15);
            this.LBLTXNLOGLOC.TabIndex = 86;
            this.LBLTXNLOGLOC.Text = "Transaction Log location:";
            // 
            // txtRstLogFileName
            // 
            this.txtRstLogFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRstLogFileName.BackColor = System.Drawing.Color.White;
            this.txtRstLogFileName.Location = new System.Drawing.Point(12, 124);
            this.txtRstLogFileName.Name = "txtRstLogFileName";
            this.txtRstLogFileName.ReadOnly = true;
            this.txtRstLogFileName.Size = new System.Drawing.Size(269, 21);
            this.txtRstLogFileName.TabIndex = 10;
            this.txtRstLogFileName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtbox_AvoidKeyEvents);
            this.txtRstLogFileName.MouseLeave += new System.EventHandler(this.TextBox_MouseLeave);
            this.txtRstLogFileName.MouseHover += new System.EventHandler(this.TextBox_MouseHover);
            // 
            // txtDatabaseName
            // 
            this.txtDatabaseName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDatabaseName.Location = new System.Drawing.Point(103, 32);
            this.txtDatabaseName.Name = "txtDatabaseName";
            this.txtDatabaseName.Size = new System.Drawing.Size(178, 21);
            this.txtDatabaseName.TabIndex = 97;
            this.txtDatabaseName.Leave += new System.EventHandler(this.txtDatabaseName_Leave);
            // 
            // txtRstDataFileName
            // 
            this.txtRstDataFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRstDataFileName.BackColor = System.Drawing.Color.White;
            this.txtRstDataFileName.Location = new System.Drawing.Point(12, 80);
            this.txtRstDataFileName.Name = "txtRstDataFileName";
            this.txtRstDataFileName.ReadOnly = true;
            this.txtRstDataFileName.Size = new System.Drawing.Size(269, 21);
            this.txtRstDataFileName.TabIndex = 9;
            this.txtRstDataFileName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtbox_AvoidKeyEvents);
            this.txtRstDataFileName.MouseLeave += new System.EventHandler(this.TextBox_MouseLeave);
            this.txtRstDataFileName.MouseHover += new System.EventHandler(this.TextBox_MouseHover);
            // 
            // btnRestore
            // 
            this.btnRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRestore.AutoSize = true;
            this.btnRestore.BackColor = System.Drawing.Color.Transparent;
            this.btnRestore.BorderThicknes = 0;
            this.btnRestore.CornerRadius.All = 4;
            this.btnRestore.CornerRadius.BottomLeft = 4;
            this.btnRestore.CornerRadius.BottomRight = 4;
            this.btnRestore.CornerRadius.TopLeft = 4;
            this.btnRestore.CornerRadius.TopRight = 4;
            this.btnRestore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRestore.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnRestore.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnRestore.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnRestore.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnRestore.CustomStyle.EndPoint1 = 0;
            this.btnRestore.CustomStyle.EndPoint2 = 0;
            this.btnRestore.CustomStyle.HasMultiColor = false;
            this.btnRestore.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnRestore.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnRestore.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnRestore.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnRestore.FlatAppearance.BorderSize = 0;
            this.btnRestore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRestore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestore.ForeColor = System.Drawing.SystemColors.Window;
            this.btnRestore.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnRestore.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnRestore.ImageStyle.ShowImage = false;
            this.btnRestore.Location = new System.Drawing.Point(601, 420);
            this.btnRestore.MinimumSize = new System.Drawing.Size(90, 27);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(90, 27);
            this.btnRestore.TabIndex = 11;
            this.btnRestore.Text = "&Restore";
            this.btnRestore.UseVisualStyleBackColor = false;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // lvwRstDatabases
            // 
            this.lvwRstDatabases.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwRstDatabases.ChkSelectAll = false;
            this.lvwRstDatabases.ContextMenuStrip = this.contextMenuStrip1;
            this.lvwRstDatabases.EnableDynamicColumns = true;
            this.lvwRstDatabases.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvwRstDatabases.IsSorting = false;
            this.lvwRstDatabases.Location = new System.Drawing.Point(29, 48);
            this.lvwRstDatabases.Name = "lvwRstDatabases";
            this.lvwRstDatabases.Size = new System.Drawing.Size(661, 149);
            this.lvwRstDatabases.TabIndex = 6;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(108, 26);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // LBLSELDBFILE
            // 
            this.LBLSELDBFILE.AutoSize = true;
            this.LBLSELDBFILE.BackColor = System.Drawing.Color.Transparent;
            this.LBLSELDBFILE.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLSELDBFILE.Location = new System.Drawing.Point(26, 18);
            this.LBLSELDBFILE.Name = "LBLSELDBFILE";
            this.LBLSELDBFILE.Size = new System.Drawing.Size(444, 15);
            this.LBLSELDBFILE.TabIndex = 87;
            this.LBLSELDBFILE.Text = "Select the database backup file (\'.dmp\') to be restored to your MS SQL Server";
            // 
            // BTNVIEWERRORLOG
            // 
            this.BTNVIEWERRORLOG.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BTNVIEWERRORLOG.AutoSize = true;
            this.BTNVIEWERRORLOG.BackColor = System.Drawing.Color.Transparent;
            this.BTNVIEWERRORLOG.BorderThicknes = 0;
            this.BTNVIEWERRORLOG.CornerRadius.All = 4;
            this.BTNVIEWERRORLOG.CornerRadius.BottomLeft = 4;
            this.BTNVIEWERRORLOG.CornerRadius.BottomRight = 4;
            this.BTNVIEWERRORLOG.CornerRadius.TopLeft = 4;
            this.BTNVIEWERRORLOG.CornerRadius.TopRight = 4;
            this.BTNVIEWERRORLOG.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BTNVIEWERRORLOG.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.BTNVIEWERRORLOG.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.BTNVIEWERRORLOG.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.BTNVIEWERRORLOG.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.BTNVIEWERRORLOG.CustomStyle.EndPoint1 = 0;
            this.BTNVIEWERRORLOG.CustomStyle.EndPoint2 = 0;
            this.BTNVIEWERRORLOG.CustomStyle.HasMultiColor = false;
            this.BTNVIEWERRORLOG.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.BTNVIEWERRORLOG.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.BTNVIEWERRORLOG.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.BTNVIEWERRORLOG.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.BTNVIEWERRORLOG.FlatAppearance.BorderSize = 0;
            this.BTNVIEWERRORLOG.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BTNVIEWERRORLOG.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BTNVIEWERRORLOG.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTNVIEWERRORLOG.ForeColor = System.Drawing.SystemColors.Window;
            this.BTNVIEWERRORLOG.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.BTNVIEWERRORLOG.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.BTNVIEWERRORLOG.ImageStyle.ShowImage = false;
            this.BTNVIEWERRORLOG.Location = new System.Drawing.Point(476, 420);
            this.BTNVIEWERRORLOG.MinimumSize = new System.Drawing.Size(118, 27);
            this.BTNVIEWERRORLOG.Name = "BTNVIEWERRORLOG";
            this.BTNVIEWERRORLOG.Size = new System.Drawing.Size(118, 27);
            this.BTNVIEWERRORLOG.TabIndex = 107;
            this.BTNVIEWERRORLOG.Text = "View Error Log";
            this.BTNVIEWERRORLOG.UseVisualStyleBackColor = false;
            this.BTNVIEWERRORLOG.Visible = false;
            this.BTNVIEWERRORLOG.Click += new System.EventHandler(this.btnViewErrorLog_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // lblTopMessage
            // 
            this.lblTopMessage.AutoSize = true;
            this.lblTopMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblTopMessage.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTopMessage.Location = new System.Drawing.Point(35, 15);
            this.lblTopMessage.Name = "lblTopMessage";
            this.lblTopMessage.Size = new System.Drawing.Size(313, 15);
            this.lblTopMessage.TabIndex = 119;
            this.lblTopMessage.Text = "Performs one or more MS SQL server database backup.";
            // 
            // SQLServerControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pnlSqlServer);
            this.Name = "SQLServerControl";
            this.Size = new System.Drawing.Size(748, 482);
            this.pnlSqlServer.ResumeLayout(false);
            this.pnlSqlBackup.ResumeLayout(false);
            this.pnlSqlBackup.PerformLayout();
            this.pnlBackupType.ResumeLayout(false);
            this.pnlBackupType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictIncHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictDiffHelp)).EndInit();
            this.pnlBackupOptions.ResumeLayout(false);
            this.pnlBackupOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).EndInit();
            this.pnlSqlRestore.ResumeLayout(false);
            this.pnlSqlRestore.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.bufferedPanel1.ResumeLayout(false);
            this.bufferedPanel1.PerformLayout();
            this.bufferedFlowLayoutPanel1.ResumeLayout(false);
            this.bufferedFlowLayoutPanel1.PerformLayout();
            this.bufferedPanel2.ResumeLayout(false);
            this.bufferedPanel2.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Container for the tooltips and the context menu; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlSqlServer;
        private System.Windows.Forms.Panel pnlSqlRestore;
        private System.Windows.Forms.TextBox txtRstLogFileName;
        private System.Windows.Forms.TextBox txtLogFileName;
        private System.Windows.Forms.TextBox txtDatabaseName;
        private System.Windows.Forms.TextBox txtRstDataFileName;
        private System.Windows.Forms.TextBox txtDataFileName;
        private System.Windows.Forms.Label LBLTXNLOGLOC;
        private System.Windows.Forms.Label LBLDATAFILELOC;
        private System.Windows.Forms.Label LBLDATAFILE;
        private System.Windows.Forms.Label LBLDBNAME;
        private System.Windows.Forms.Label LBLFILENAME;
        private System.Windows.Forms.Label LBLRESTOREDBDETAILS;
        private System.Windows.Forms.Label LBLDBFILEDETAILS;
        private System.Windows.Forms.Label LBLSELDBFILE;
        private System.Windows.Forms.Panel pnlSqlBackup;
        private System.Windows.Forms.Label lblBkpSizeValue;
        private UserControls.ListViewControl lvwBkpDatabases;
        /// <summary>
        /// Read-only for the user; the code fills it from the portable drive, the browse dialog or
        /// a saved set.
        /// </summary>
        public System.Windows.Forms.TextBox txtBackupDest;
        private System.Windows.Forms.Label lblSQLLocalBkpPath;
        private System.Windows.Forms.Label lblBkpSize;
        private System.Windows.Forms.Label lblInfo;
        private UserControls.ListViewControl lvwRstDatabases;
        private System.Windows.Forms.Label lblDMPFileName;
        private UserControls.BufferedPanel bufferedPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private UserControls.BufferedPanel bufferedPanel2;
        private System.Windows.Forms.Label lblRestoreProgress;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolTip txtBoxToolTip;
        private System.Windows.Forms.Label LBLLOGFILE;
        private UserControls.BufferedPanel pnlBackupOptions;
        /// <summary>
        /// Hidden at start; the "[Both]" branches in the save and schedule paths run only if this
        /// button is checked.
        /// </summary>
        private System.Windows.Forms.RadioButton rbBothBackup;
        private System.Windows.Forms.RadioButton rbLocalBkp;
        private System.Windows.Forms.RadioButton rbOnlineBkp;
        private System.Windows.Forms.PictureBox pictOnlineBkpHelp;
        private System.Windows.Forms.PictureBox pictLocalBkpHelp;
        private UserControls.CustomButton btnSqlBkpSchNow;
        private UserControls.CustomButton btnRestore;
        private UserControls.CustomButton BTNVIEWERRORLOG;
        private UserControls.CustomButton btnSaveBkpset;
        private UserControls.CustomButton btnDeleteBkpset;
        private UserControls.CustomButton btnBrowseDMP;
        private UserControls.CustomButton btnBrowsePath;
        private UserControls.CustomButton btnDataBrowse;
        private UserControls.CustomButton btnLogBrowse;
        private UserControls.BufferedFlowLayoutPanel bufferedFlowLayoutPanel1;
        private System.Windows.Forms.ComboBox cmbLocalEncrypt;
        /// <summary>
        /// Hidden; holds the exact byte total of the checked databases as plain digits for
        /// m_ListViewControl_ItemCheck.
        /// </summary>
        private System.Windows.Forms.Label lblTotalSize;
        private System.Windows.Forms.Panel pnlBackupType;
        private System.Windows.Forms.Label lblBkpType;
        private System.Windows.Forms.RadioButton rbDiff;
        private System.Windows.Forms.RadioButton rbInc;
        private System.Windows.Forms.PictureBox pictIncHelp;
        private System.Windows.Forms.PictureBox pictDiffHelp;
        private System.Windows.Forms.Label lblTopMessage;
    }
}
