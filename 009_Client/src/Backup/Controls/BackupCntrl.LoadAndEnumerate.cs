/*
 * Loads the saved backup set into the grid, sets up the panel for the online, portable-disk or
 * mapped-drive control type, and shows enumeration progress and pending-backup countdowns.
 * InitializeBackupControl is the entry point. It reads profile settings, may seed default items,
 * calls LoadBackupSet, raises LoadBackupControls so the host can lay out panels, then applies
 * drive and tooltip settings and the remote lock flags. LoadBackupSet moves itself onto the grid's
 * thread and picks the set name from the control type. The enumeration callbacks change labels
 * only when their set name matches BackupSetName. The countdown text is driven by
 * BKP_NOTIFY_INTERVAL and _notificationTimer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using IDComponent.Utility;
using IDComponent.AppResource;
using System.Web;
using Client.Utility;
using UserControls;
using UserControls.Utility;

namespace Backup.Controls
{
    /// <summary>
    /// Allows the user to specify a folder path and select files and folders for backup and bakcuped locations to restore either as overwrite or latest or alternate location
    /// </summary>
    public partial class BackupCntrl : UserControl
    {
        #region Events
        /// <summary>
        /// Signature of the LoadBackupControls event. InitializeBackupControl raises it with
        /// AlignLocalBackupset when a portable-disk set has no paths, and with AlignMappedDrive
        /// when a mapped-drive set has paths.
        /// </summary>
        public delegate void LoadBackupControlsEventHandler(Util.BackupControlAlign alignType);

        #endregion

        #region Function Declarations

        /// <summary>
        /// Opens the sync and archive delete screen for the selected items
        /// </summary>
        /// <param name="selectedItems"></param>
        private void SelArchiveClick(List<string> selectedItems)
        {
            // This local Util hides the objUtil field, so trace output from this method goes
            // through this instance.
            GlobalOperation objGlbOpern = new GlobalOperation();
            Util objUtil = new Util(objGlbOpern.sLogPath, objGlbOpern.sEXEPath);
            try
            {
                // Nothing opens while a backup is running; the user gets MSG_BKPUNDERWAY instead.
                if (!Client.Forms.Main_UI.bBackupIsRunning)
                {
                    List<string> BackupsetItems;
                    Client.Forms.Main_UI MainInstance;
                    GlobalOperation objOperation = new GlobalOperation();
                    BackupsetItems = new List<string>();
                    MainInstance = (Client.Forms.Main_UI)Application.OpenForms["Main_UI"];

                    // An empty backup set grid stops here with a message, so the sync or delete
                    // screen never opens for an empty set.
                    if (cstmdtgdBkpSetContent.Items.Count <= 0)
                    {
                        MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPSETEMPTY"));
                        return;
                    }
                    // Each branch sets IsSyncComplete to false before showing its form, so further
                    // clicks do nothing until the flag is true again.
                    if (Client.Forms.Main_UI.m_OperComplete.IsSyncComplete)
                    {
                        // For application values 1 and 4, the selected items go to a modeless
                        // SyncDeleteForm. For every other value, the portable form opens modally
                        // and gets no item list.
                        if (UserDetails.IDRIVEAPPLICATION == 1 || UserDetails.IDRIVEAPPLICATION == 4)
                        {
                            Client.Forms.SyncDeleteForm SyncDeleteForm = new Client.Forms.SyncDeleteForm();
                            Client.Forms.Main_UI.m_OperComplete.IsSyncComplete = false;
                            SyncDeleteForm.lstSelArchiveItems = selectedItems;
                            SyncDeleteForm.ShowSyncScreen("syncmessage");
                            SyncDeleteForm.Show();
                        }
                        else
                        {
                            // The portable form is kept in the frmSyncPortableDelete field, and
                            // ShowDialog blocks this handler until the form closes.
                            this.frmSyncPortableDelete = new Client.Forms.frm_PortableSyncDelete();
                            Client.Forms.Main_UI.m_OperComplete.IsSyncComplete = false;
                            this.frmSyncPortableDelete.ShowSyncScreen("syncmessage");
                            this.frmSyncPortableDelete.ShowDialog();
                        }
                    }
                }
                else
                {
                    MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPUNDERWAY"));
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only written to the trace log and are not rethrown to the caller.
                objUtil.Write_Trace("Error in SelArchiveClick, Reason: " + ex.ToString());
            }
        }
        /// <summary>
        /// Bkp_Load method is invoked when the Bkp form is loaded  
        /// </summary>
        public void InitializeBackupControl()
        {
            GlobalOperation globalOp = new GlobalOperation();
            // This sets the objUtil field, which LoadBackupSet, Loadcontrolswithbackuptype and
            // UpdateBackupSetLockSettings reuse instead of building their own.
            objUtil = new Util(globalOp.sLogPath, globalOp.sEXEPath);
            try
            {
                userName = globalOp.sUsername;
                cstmdtgdBkpSetContent.UserName = globalOp.sUsername;
                cstmdtgdBkpSetContent.BACKUPSET_NAME = this.backupSetName;
                string enableMirror = string.Empty;
                // The MIRROR entry comes from the per-user ini under sAppPath. Any value other
                // than "0", including the empty string the variable starts with, turns mirror
                // paths on in the grid.
                objUtil.ReadUserProfile(globalOp.sAppPath + IBCOMMON + @"\" + globalOp.sUsername + @"\", IBWINSERVERINI, ELMERAIDRIVE, "MIRROR", ref enableMirror);
                cstmdtgdBkpSetContent.IsMirrorPath = (enableMirror == "0") ? false : true;
                cstmdtgdBkpSetContent.AddContextMenu(true);
                string datacentername = string.Empty;
                objUtil.ReadUserProfile(globalOp.sLogPath + IBCOMMON + @"\" + globalOp.sUsername + @"\", IBWINSERVERINI, ELMERAIDRIVE, "DATACENTER", ref datacentername);

                pnlTitle.Show();
                // Places the grid one pixel below the title panel.
                cstmdtgdBkpSetContent.Top = pnlTitle.Bottom + 1;

                if (BackupControlType == Util.BackupControlType.Online)
                {
                    // Default items are seeded only when there is no user name and the grid is
                    // empty. The three grid handlers are detached around AddRange so the seeding
                    // does not fire them, and are reattached afterwards.
                    if (string.IsNullOrEmpty(globalOp.sUsername) && cstmdtgdBkpSetContent.Items.Count == 0)
                    {
                        cstmdtgdBkpSetContent.ItemsChanged -= new EventHandler(cstmdtgdLclBkpSetContent_ItemsChanged);
                        cstmdtgdBkpSetContent.BackupSetGridChanged -= new EventHandler<UserControls.BackupSetGridChangedEventArgs>(cstmdtgdBkpSetContent_BackupSetGridChanged);
                        cstmdtgdBkpSetContent.ItemsChanging -= new EventHandler(cstmdtgdBkpSetContent_ItemsAdding);
                        cstmdtgdBkpSetContent.Items.AddRange(Util.GetDefaultBackupset());
                        cstmdtgdBkpSetContent.ItemsChanged += new EventHandler(cstmdtgdLclBkpSetContent_ItemsChanged);
                        cstmdtgdBkpSetContent.BackupSetGridChanged += new EventHandler<UserControls.BackupSetGridChangedEventArgs>(cstmdtgdBkpSetContent_BackupSetGridChanged);
                        cstmdtgdBkpSetContent.ItemsChanging += new EventHandler(cstmdtgdBkpSetContent_ItemsAdding);
                    }

                    UpdateBackupDestination();
                }
                else if (BackupControlType == Util.BackupControlType.PortableHardDisk)
                {
                    flyPnlBkpLocn.Visible = true;
                    lblSpaceUsed_BkpCtrl.Visible = true;

                    // An SMB drive shows its display name. Any other drive shows its path with
                    // trailing backslashes and colons trimmed, so "E:\" becomes "E".
                    if (SelectedDrive != null)
                    {
                        if (SelectedDrive.DriveConnectionType == DriveConnectionType.SMB)
                            txtBackupLocation.Text = SelectedDrive.DisplayName;
                        else
                            txtBackupLocation.Text = SelectedDrive.Path.TrimEnd(new char[] { '\\', ':' });
                    }

                }
                // With an empty user name, LoadBackupSet returns at once, so the default items
                // seeded above stay in the grid.
                LoadBackupSet(globalOp.sUsername);

                this.AlignLocalBackupControls();
                // A portable-disk set with no paths asks the host, through the event, to lay out
                // the local backup set view.
                if (BackupControlType == Util.BackupControlType.PortableHardDisk && cstmdtgdBkpSetContent.PathCollection.Count == 0)
                {
                    if (this.LoadBackupControls != null)
                    {
                        this.LoadBackupControls(Util.BackupControlAlign.AlignLocalBackupset);
                    }
                }

                // A mapped-drive set that has paths first reports through setMappedBcksetExists
                // that the set exists, then asks the host to align the mapped-drive view.
                if (BackupControlType == Util.BackupControlType.MappedDrive && cstmdtgdBkpSetContent.PathCollection.Count > 0 && this.LoadBackupControls != null)
                {
                    if (this.setMappedBcksetExists != null)
                    {
                        this.setMappedBcksetExists(true);
                    }
                    System.Threading.Thread.Sleep(10);

                    this.LoadBackupControls(Util.BackupControlAlign.AlignMappedDrive);
                }
                // Loadcontrolswithbackuptype assigns SelectedDrive after the location text above
                // was filled. That text therefore shows the drive held before this call.
                Loadcontrolswithbackuptype();
                UpdateBackupSetLockSettings();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in LocalBackup_Load: " + ex.ToString());
            }
        }

        /// <summary>
        /// Applies settings for the control type. Portable disk resolves the selected drive, sets
        /// the set type to Local and starts a quota lookup. Online and mapped drive only get the
        /// backup-now tooltip.
        /// </summary>
        private void Loadcontrolswithbackuptype()
        {
            GlobalOperation globalOp = new GlobalOperation();
            try
            {
                ToolTip LocalBackupToolTip = new ToolTip();
                if (BackupControlType == Util.BackupControlType.PortableHardDisk)
                {
                    string drivestr = string.Empty;
                    cstmdtgdBkpSetContent.SelectedBackupSetType = BackupSetType.Local;
                    // PortableDrive is read from the shared ini under sLogPath, not from a
                    // per-user folder. A colon is appended, so "E" becomes "E:".
                    objUtil.ReadUserProfile(globalOp.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref drivestr);
                    if (!string.IsNullOrEmpty(drivestr))
                    {
                        string driveNameandType = string.Empty;
                        objUtil.ReadUserProfile(globalOp.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI,
                            ELMERAIDRIVE,
                            "PortableNameAndType",
                            ref driveNameandType);
                        SelectedDrive = DriveDetails.ParseDriveString((drivestr + @":"), driveNameandType);
                    }
                    else
                    {
                        string driveNameandType = string.Empty;
                        objUtil.ReadUserProfile(globalOp.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI,
                            ELMERAIDRIVE,
                            "PortableNameAndType",
                            ref driveNameandType);
                        // With no stored drive, this falls back to the system drive: the first two
                        // characters of Environment.SystemDirectory, for example "C:" from
                        // "C:\Windows\system32".
                        SelectedDrive = DriveDetails.ParseDriveString(Environment.SystemDirectory.Substring(0, 2), driveNameandType);
                    }
                    backupsetType = BackupSetType.Local;

                    LocalBackupToolTip.SetToolTip(pictBoxBackupNow, LocalizationUtility.GetLocalizedMessage("TT_MSG_LOCAL_BACKUPNOW"));

                    if (!string.IsNullOrEmpty(globalOp.sUsername))
                    {
                        // The portable quota is fetched on a new background thread, and only when
                        // a user name exists, so InitializeBackupControl does not wait for it.
                        Thread GetPortableQuat = new Thread(new ThreadStart(GetPortableQuato));
                        GetPortableQuat.Start();
                    }
                }
                else if (BackupControlType == Util.BackupControlType.Online || BackupControlType == Util.BackupControlType.MappedDrive)
                {
                    // Online and mapped-drive controls share one backup-now tooltip text.
                    LocalBackupToolTip.SetToolTip(pictBoxBackupNow, LocalizationUtility.GetLocalizedMessage("TT_CSTBTNBACKUPNOW"));
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Loadcontrolswithbackuptype: " + ex.ToString());
            }
        }
        /// <summary>
        /// Reads the remote-managed lock string. Position 7 is the online-set lock and position 8
        /// is the local-set lock, and '1' means locked. For example, "0000000100..." locks the
        /// online set only. A null, empty or shorter-than-22 string leaves both flags at their
        /// earlier values.
        /// </summary>
        public void UpdateBackupSetLockSettings()
        {
            GlobalOperation globalOp = new GlobalOperation();
            if (objUtil == null)
            {
                // When objUtil is still null, it is built here with sAppPath as the log path.
                objUtil = new Util(globalOp.sAppPath, globalOp.sEXEPath);
            }
            string lockSettings = objUtil.GetRemoteManageLockSettings(globalOp.sUsername);
            if (!string.IsNullOrEmpty(lockSettings) && lockSettings.Length >= 22)
                isOnlineBkpSetLocked = lockSettings[7] == '1';
            if (!string.IsNullOrEmpty(lockSettings) && lockSettings.Length >= 22)
                isLocalBkpSetLocked = lockSettings[8] == '1';
            // The lock image on the change button shows only when the set for the current control
            // type is locked. A mapped-drive control always falls to the else branch and hides it.
            if (BackupControlType == Util.BackupControlType.PortableHardDisk && isLocalBkpSetLocked)
            {
                cstbtnChangeBkpSet_BkpCtrl.ImageStyle.ShowImage = true;
            }
            else if (BackupControlType == Util.BackupControlType.Online && isOnlineBkpSetLocked)
            {
                cstbtnChangeBkpSet_BkpCtrl.ImageStyle.ShowImage = true;
            }
            else
            {
                cstbtnChangeBkpSet_BkpCtrl.ImageStyle.ShowImage = false;
            }

            // Invalidate forces a repaint, so the ShowImage change appears at once.
            cstbtnChangeBkpSet_BkpCtrl.Invalidate();

            // The grid gets both flags, so it can enforce the locks on its own actions.
            this.cstmdtgdBkpSetContent.IsOnlineBackupSetLocked = this.isOnlineBkpSetLocked;
            this.cstmdtgdBkpSetContent.IsLocalBackupSetLocked = this.isLocalBkpSetLocked;
        }
        /// <summary>
        /// Method to Align and Adjust the Objects inside the Local Backup usercontrol
        /// </summary>
        public void AlignLocalBackupControls()
        {
        }

        /// <summary>
        /// Reloads the Backup Set
        /// </summary>
        public void ReloadBackupSet()
        {
            //Actual file count in the Backupset will be added after enum completed
            //Else it will show previous BackupSet/Enumeration file count
            if (BackupControlType != Util.BackupControlType.Online)
                lblBkpSetStats_BkpCtrl.Text = LocalizationUtility.GetLocalizationString("MSG_CALCULATING");

            // userName is set by InitializeBackupControl. Before that runs it is empty, and
            // LoadBackupSet returns without loading.
            LoadBackupSet(userName);
        }
        /// <summary>
        /// Loads the Backup Set
        /// </summary>
        /// <param name="sUsername">Current logged in username</param>
        public void LoadBackupSet(String sUsername)
        {
            // A call from a non-UI thread is sent to the grid's thread with Invoke and re-enters
            // this method there. Any exception from that call is swallowed.
            if (cstmdtgdBkpSetContent.InvokeRequired)
            {
                try
                {
                    this.cstmdtgdBkpSetContent.Invoke(new delegateLoadBkSet(() =>
                    {
                        LoadBackupSet(sUsername);
                    }));
                }
                catch { }
            }
            else
            {
                try
                {
                    // An empty user name returns before Items.Clear, so the grid keeps its current
                    // items.
                    if (string.IsNullOrEmpty(sUsername))
                        return;

                    if (this.objUtil == null)
                    {
                        GlobalOperation g = new GlobalOperation();
                        objUtil = new Util(g.sLogPath, g.sEXEPath);
                    }
                    // The backup set combo box is refilled only for online controls when APP_ID is
                    // "4".
                    if (BackupControlType == Util.BackupControlType.Online && APP_ID == "4")
                    {
                        FillBackupSetCombobox();
                    }

                    // The grid is cleared before reading. If the read fails, the grid stays empty,
                    // shows the watermark and reports "Size: 0.00 B".
                    cstmdtgdBkpSetContent.Items.Clear();

                    List<string> lstBkpSetContent = new List<string>();
                    cstmdtgdBkpSetContent.Cursor = Cursors.WaitCursor;

                    string cbkpSetName;
                    // The set name comes from the control type. Portable disk uses
                    // "LocalBackupSet_" plus the profile name, for example "LocalBackupSet_Home".
                    // Mapped drive uses "MappedDriveBackupSet_Online_" plus the profile name after
                    // StripSpecialChars. Online uses the backupSetName field.
                    if (BackupControlType != Util.BackupControlType.Online)
                    {
                        if (BackupControlType == Util.BackupControlType.PortableHardDisk)
                            cbkpSetName = "LocalBackupSet_" + Util.GetCurrentProfilename();
                        else
                            cbkpSetName = "MappedDriveBackupSet_Online_" + Util.StripSpecialChars(Util.GetCurrentProfilename());
                    }
                    else
                        cbkpSetName = backupSetName;

                    if (!objUtil.ReadBackupSetContent(cbkpSetName, sUsername, ref lstBkpSetContent))
                    {
                        lblBkpSetStats_BkpCtrl.Text = "Size: 0.00 B";
                        lbl_WaterMarkBkpset_BkpCtrl.Show();
                        return;
                    }

                    lbl_WaterMarkBkpset_BkpCtrl.Hide();

                    // Items is replaced with a new ExtendedList built from the list that was read,
                    // rather than filled item by item.
                    cstmdtgdBkpSetContent.Items = new UserControls.ExtendedList<string>(lstBkpSetContent);

                    // On a dedup server, online set statistics are refreshed right away and size
                    // calculation is marked stopped, so the grid does not work out sizes itself.
                    if (BackupControlType == Util.BackupControlType.Online && UtilDedup.Instance.IsDedupServer)
                    {
                        this.cstmdtgdBkpSetContent.RefreshItems(null, new UserControls.UpdateStatsToMainUIEventArgs(sUsername, cbkpSetName));
                        cstmdtgdBkpSetContent.SizeCalculationStopped = true;
                    }

                    cstmdtgdBkpSetContent.Refresh();
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace("LoadBackupSet: " + ex.ToString());
                }
                finally
                {
                    // The cursor is reset in finally, so it returns to normal after the early
                    // return, a success or an exception.
                    cstmdtgdBkpSetContent.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// RefreshItems fills args. After it returns, IsEnumCompleted decides whether to show the
        /// scanning label, and the label stays hidden while the round progress panel is visible.
        /// Errors are swallowed.
        /// </summary>
        public void UpdateEnumerationStatistics(String userName, String backupsetName)
        {
            try
            {
                UserControls.UpdateStatsToMainUIEventArgs args = new UserControls.UpdateStatsToMainUIEventArgs(userName, backupsetName);
                cstmdtgdBkpSetContent.RefreshItems(null, args);

                if (!args.IsEnumCompleted && !pnlRoundProgress.Visible)
                {
                    lblScanning.Show();
                }
            }
            catch { }
        }

        /// <summary>
        /// Empties the grid's path collection and swallows any error.
        /// </summary>
        public void ClearEnumerationStatistics()
        {
            try
            {
                cstmdtgdBkpSetContent.ClearPathCollection();
            }
            catch { }
        }

        /// <summary>
        /// Starts the Notification Timer.
        /// </summary>
        /// <param name="waitingTime">Time left until the backup starts</param>
        public void StartBkpPendingNotifyTimer(TimeSpan waitingTime)
        {
            // The interval is stored in whole seconds, and Convert.ToInt32 rounds to the nearest
            // value with ties to even. Stop followed by Start restarts the timer. The text is
            // shown immediately instead of waiting for the first tick.
            BKP_NOTIFY_INTERVAL = Convert.ToInt32(waitingTime.TotalSeconds);
            _notificationTimer.Stop();
            _notificationTimer.Start();
            ShowBkpPendingNotification();
        }

        /// <summary>
        /// Displays the Notification
        /// </summary>
        private void ShowBkpPendingNotification()
        {
            // Calls from other threads re-enter this method on the UI thread and return.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(ShowBkpPendingNotification));
                return;
            }

            lblScanning.Show();
            string strOperationTime = string.Empty;
            TimeSpan ts = new TimeSpan(0, 0, (BKP_NOTIFY_INTERVAL));
            // Up to 60 seconds (including zero or less) shows seconds. Above that, minutes are
            // rounded with ties to even: 90 s is 1.5 minutes and shows 2, and 150 s is 2.5 minutes
            // and also shows 2.
            if ((BKP_NOTIFY_INTERVAL) <= 60)
            {
                strOperationTime = (BKP_NOTIFY_INTERVAL).ToString() + " seconds";
            }
            else
            {
                strOperationTime = Convert.ToInt32(ts.TotalMinutes) + " minutes";
            }

            lblScanning.Text = String.Format("Your Backup will start within {0} ", strOperationTime);
            // The text was just given that prefix, so this comparison makes the tooltip visible.
            toolTipScanning.Visible = (lblScanning.Text.ToLowerInvariant().StartsWith("Your Backup will start within".ToLowerInvariant()));
        }

        /// <summary>
        /// Stops the Backup Pending Notification.
        /// </summary>
        public void StopBkpPendingNotification()
        {
            // Calls from other threads re-enter on the UI thread. The timer is stopped first, so
            // no countdown text comes back after the label is cleared.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(StopBkpPendingNotification));
                return;
            }
            _notificationTimer.Stop();
            lblScanning.Text = string.Empty;
            toolTipScanning.Visible = false;
        }

        /// <summary>
        /// Makes the Scanning controls visible.
        /// </summary>
        public void EnableScanningControls()
        {
            // This method does not marshal to the UI thread, so callers must already be on it.
            lblScanning.Show();
            toolTipScanning.Show();
        }

        /// <summary>
        /// Runs only when backupSetName equals BackupSetName (case-sensitive). A numeric totalSize
        /// is treated as a byte count and formatted; any other text is shown as given. IsMFTData is
        /// not read.
        /// </summary>
        public void UpdateEnumerationTotalStatistics(string backupSetName, string totalFilesCount, string totalSize, bool IsMFTData, string MFTData)
        {
            if (BackupSetName == backupSetName)
            {
                long bytes;
                totalSize = (long.TryParse(totalSize, out bytes)) ? Util.FormatSize(bytes) : totalSize;

                // The stats label changes here only on a dedup server, using "Total:" for online
                // and "Size:" otherwise. "file" is singular only when the count is exactly "1".
                if (UtilDedup.Instance.IsDedupServer)
                {
                    if (BackupControlType == Util.BackupControlType.Online)
                        lblBkpSetStats_BkpCtrl.Text = "Total: " + totalFilesCount + ((totalFilesCount == "1") ? " file / " : " files / ") + totalSize;
                    else
                        lblBkpSetStats_BkpCtrl.Text = "Size: " + totalFilesCount + ((totalFilesCount == "1") ? " file / " : " files / ") + totalSize;
                }

                if (!string.IsNullOrEmpty(MFTData))
                {
                    string strScanningText = string.Empty;
                    // A scan path longer than 30 characters keeps its first 10 and last 16
                    // characters around "...". A 40-character path therefore becomes 29 characters
                    // after "Scanning: ".
                    if (MFTData.Length > 30)
                    {
                        strScanningText = "Scanning: " + MFTData.Substring(0, 10) + "..." + MFTData.Substring(MFTData.Length - 16, 16);
                    }
                    else
                    {
                        strScanningText = "Scanning: " + MFTData;
                    }

                    lblScanning.Text = strScanningText;
                }
                else
                {
                    lblScanning.Text = string.Empty;
                }
                toolTipScanning.Visible = false;
            }
        }
        /// <summary>
        /// Start-up states show "Initializing..." unless the round progress panel is visible, in
        /// which case the label is hidden. Every other status hides the label and tooltip only
        /// while the pending-backup timer is off, so a running countdown stays on screen.
        /// </summary>
        public void UpdateEnumerationStatus(String backupSetName, EnumOperationType status)
        {
            if (BackupSetName == backupSetName)
            {
                switch (status)
                {
                    case EnumOperationType.InProgress:
                    case EnumOperationType.Initialize:
                    case EnumOperationType.Starting:
                        if (!pnlRoundProgress.Visible)
                        {
                            lblScanning.Show();
                            lblScanning.Text = "Initializing...";
                        }
                        else
                            lblScanning.Hide();
                        toolTipScanning.Visible = false;
                        break;
                    default:
                        if (!_notificationTimer.Enabled)
                        {
                            toolTipScanning.Visible = lblScanning.Visible = false;
                        }
                        break;
                }
            }
        }
        #endregion

        #region Local Methods

        /// <summary>
        /// Lists the backup sets for the current profile. When none exist, it adds
        /// "&lt;DEFAULT_BKPSET&gt;_&lt;profile&gt;" and writes it as an online set so later reads
        /// find it. Duplicate names are skipped. Each Add moves the selection to the new item. The
        /// final selection is prevbkpset if set, otherwise the default name. IndexOf returns -1
        /// when the name is missing, which clears the selection.
        /// </summary>
        private void FillBackupSetCombobox()
        {
            List<string> lstofbackupsets = new List<string>();
            Client.Utility.GlobalOperation objOperation = new Client.Utility.GlobalOperation();

            cmbbox_BackupsetName.Items.Clear();
            if (this.objUtil == null)
            {
                objUtil = new IDComponent.Utility.Util(objOperation.sLogPath,objOperation.sEXEPath);
            }
            objUtil.ReadXMLBackupsetWithProfile(objOperation.sUsername, ref lstofbackupsets, 0, Util.GetCurrentProfilename());

            if (lstofbackupsets.Count == 0)
            {
                cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.Items.Add(DEFAULT_BKPSET + "_" + Util.GetCurrentProfilename());
                objUtil.WriteBackupSetXML(DEFAULT_BKPSET + "_" + Util.GetCurrentProfilename(), objOperation.sUsername, BackupSetType.Online);
            }
            else
            {
                foreach (string strbkpset in lstofbackupsets)
                {
                    if (!cmbbox_BackupsetName.Items.Contains(strbkpset))
                    {
                        cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.Items.Add(strbkpset);
                    }
                }
            }

            if (string.IsNullOrEmpty(prevbkpset))
            {
                cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.Items.IndexOf(DEFAULT_BKPSET + "_" + Util.GetCurrentProfilename());
            }
            else
            {
                cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.Items.IndexOf(prevbkpset);
            }
        }

        /// <summary>
        /// On a dedup server, online sets are skipped here because UpdateEnumerationTotalStatistics
        /// writes their totals. A null set type is not equal to Online, so those sets still show
        /// "Size: " plus e.Size.
        /// </summary>
        void cstmdtgdLclBkpSetContent_BackupSetSizeChanged(object sender, UserControls.BackupSetSizeChangedEventArgs e)
        {
            string cbkpSetName = e.BackupSetName;

            GlobalOperation objOperation = new GlobalOperation();
            BackupSetType? bkpSetType = objUtil.GetBackupsetType(cbkpSetName, objOperation.sUsername);

            if (UtilDedup.Instance.IsDedupServer)
            {
                if (bkpSetType == BackupSetType.Online)
                    return;
            }
            lblBkpSetStats_BkpCtrl.Text = "Size: " + e.Size;
        }

        #endregion

        /// <summary>
        /// Handles the backset change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cstbtnChangeBkpSet_Click(object sender, EventArgs e)
        {
            try
            {
                // When the set for this control type is locked, the button only gets the lock help
                // tooltip, if the message exists, and the tree view does not open. Mapped-drive
                // controls are never blocked here.
                if ((isOnlineBkpSetLocked && BackupControlType == Util.BackupControlType.Online) || (isLocalBkpSetLocked && BackupControlType == Util.BackupControlType.PortableHardDisk))
                {
                    string message = ToolTips.GetLocalizationString("MSG_LOCKICON_HELP");

                    if (!string.IsNullOrEmpty(message))
                        toolTip1.SetToolTip(cstbtnChangeBkpSet_BkpCtrl, message);

                    return;
                }
                ShowLocalTreeView();
            }
            catch (Exception ex)
            {
                // Exceptions are logged to the trace file and not shown to the user.
                objUtil.Write_Trace("Error in btnChangeBkpSet_Click. Reason : " + ex.ToString());
            }
        }
    }
}
