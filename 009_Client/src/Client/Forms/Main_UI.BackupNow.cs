/*
 * Handles the main form's backup, restore, version-restore, disk-image, backup-set reload,
 * language and drive-selection controls, as one part of the partial Main_UI form. Most handlers
 * first rebuild a GlobalOperation and Util pair and read or write keys in INI profiles under the
 * application path. They also gate the work on state held in form fields such as m_OperComplete,
 * bRestoreIsRunning and bckupstopped. Backup requests flow from btnBackupNow_Click into
 * StartBackup and then into pictBackup_Now. Restore requests from the buttons, the version combo
 * and the original-location checkbox all end in StartRestore, with a version string of "0" unless
 * a version was picked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Threading;

using IDComponent;
using Client.Utility;
using UserControls;
using UserControls.Utility;
using IDComponent.Utility;
using Backup.Forms;
using Backup;
using IDComponent.TCP;
using IDComponent.Localization;
using IDComponent.AppResource;
using Backup.Controls;
using Client.TreeViews;


namespace Client.Forms
{
    public partial class Main_UI : System.Windows.Forms.Form
    {

        #region Events
        /// <summary>
        /// Resolves a click on Backup Now against whatever backup is already running. It reads
        /// BACKUPTYPE from the user's own server INI and, for most running types, asks to stop that
        /// run, waits for it to stop and then starts a new one. A BACKUPTYPE value that matches
        /// none of the branches ends the method without any action or message.
        /// </summary>
        private void btnBackupNow_Click(object sender, System.EventArgs e)
        {
            GlobalOperation g = new GlobalOperation();
            Util u = new Util(g.sLogPath, g.sEXEPath);
            try
            {
                // A failure while closing the disconnect form is swallowed here, so it cannot stop
                // the backup request.
                CloseDisconnectForm();
            }
            catch
            {

            }
            try
            {
                if (IsServiceStopped())
                {
                    HandleServiceStop();
                    return;
                }

                // The stop flag is cleared and the status request is sent before IsBackupRunning
                // is checked, so a stale stop click from an earlier run is not carried into this
                // one.
                bbkpstopclicked = false;
                TCPClientWrapper.Instance.SendMessage(new BkpRestStopCommand(g.sUsername, true, "0"));
                if (Util.IsBackupRunning(g.sUsername))
                {
                    string sBkpType = string.Empty;
                    // The profile path includes the user name, so the backup type is read per user
                    // rather than from the shared INI written below.
                    u.ReadUserProfile(g.sAppPath + IBCOMMON + "\\" + g.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "BACKUPTYPE", ref sBkpType);
                    if (sBkpType == "LOCAL_INT")
                    {
                        bckupstopped = false;
                        // The same localized prompt is filled with the running type and the new
                        // type, so one message text covers the local and disk-image cases.
                        if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_STOP_START"), LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_LOCAL"), LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_ONLINE")), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                        {
                            // For a manual local run, the shared INI gets BlockLocalSummary set to
                            // "1", and a per-user termination file is written before the local end
                            // handling runs.
                            u.WriteUserProfile(g.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BlockLocalSummary", "1");
                            u.WriteintoUTF8file(g.sAppPath, "Localbackup_term_" + g.sUsername + ".txt", "3", true);
                            m_OperComplete.IsLocalBackupComplete = true;
                            LocalBackupEnd();
                            // Disabling the button means a second Click cannot be raised while
                            // DoEvents pumps messages in the wait loop below.
                            btnBackupNow_Mainfrm.Enabled = false;
                            // Nothing in this method sets bckupstopped, so the loop ends only when
                            // other handlers set it while Application.DoEvents lets them run;
                            // Sleep(1) keeps the poll from spinning at full speed.
                            while (!bckupstopped)              //! Wait until sch run is in progress
                            {
                                System.Threading.Thread.Sleep(1);
                                Application.DoEvents();
                            }
                            btnBackupNow_Mainfrm.Enabled = true;
                            StartBackup();
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (sBkpType == "CDP_UNDERWAY")
                    {
                        // A continuous-protection run is ended by writing the scheduler
                        // termination file, and the new backup starts at once with no prompt and
                        // no wait.
                        u.WriteintoUTF8file(g.sAppPath, SCH_TERM_FILE, "3", true);
                        StartBackup();
                    }
                    //! Just show dialog if online backup is in progress, Don't let user to start backup (in both local and online case)
                    else if (sBkpType == "ONLINE_INT" || sBkpType == "ONLINE_SCH")
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPUNDERWAY"), "", MessageBoxFormButtons.OK);
                        return;
                    }
                    else if (sBkpType == "LOCAL_SCH")  //! If there is a local scheduled backup running, let user to start immediate online backup
                    {
                        bckupstopped = false;
                        if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_STOP_START"), LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_LOCAL"), LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_ONLINE")), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                        {
                            // The scheduled local case differs from the manual one: it writes
                            // SCH_TERM_FILE instead of the per-user file and calls BackupEnd
                            // before LocalBackupEnd.
                            u.WriteintoUTF8file(g.sAppPath, SCH_TERM_FILE, "3", true);
                            BackupEnd();
                            m_OperComplete.IsLocalBackupComplete = true;
                            LocalBackupEnd();
                            btnBackupNow_Mainfrm.Enabled = false;
                            while (!bckupstopped)              //! Wait until sch run is in progress
                            {
                                Thread.Sleep(1);
                                Application.DoEvents();
                            }
                            btnBackupNow_Mainfrm.Enabled = true;
                            StartBackup();
                        }
                        else
                        {
                            return;
                        }
                    }else if(sBkpType == "DISK_IMAGE")
                    {
                        bckupstopped = false;
                        if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_STOP_START"), LocalizationUtility.GetLocalizedMessage("MSG_DSKIMAGE_BKP"), LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_ONLINE")), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                        {
                            u.WriteintoUTF8file(g.sAppPath, "sch_term_diskimg.txt", "3", true);
                            btnBackupNow_Mainfrm.Enabled = false;
                            // Result display of the disk-image control is turned off before
                            // waiting, so the image run being stopped here does not show its
                            // result view.
                            diskImageForm.DiskImageControl.ShowResult = false;
                            while (!bckupstopped)              //! Wait until sch run is in progress
                            {
                                Thread.Sleep(1);
                                Application.DoEvents();
                            }
                            btnBackupNow_Mainfrm.Enabled = true;
                            StartBackup();
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                else
                {
                    StartBackup();
                }

            }
            catch (Exception ex)
            {
                // The trace text names a different handler than this one, so searches of the log
                // must use that text.
                u.Write_Trace("Error in pictBackupNow_MouseUp, Reason: " + ex.ToString());
            }
        }

        /// <summary>
        /// Runs the checks that come before a backup actually starts and then calls pictBackup_Now.
        /// No backup starts while reindexing is incomplete. When UserDetails.IDRIVEAPPLICATION is 2
        /// or 3, the local destination must also be valid, and the user must confirm the
        /// destination unless they have turned that prompt off.
        /// </summary>
        private void StartBackup()
        {
            try
            {
                GlobalOperation g = new GlobalOperation();
                Util u = new Util(g.sLogPath, g.sEXEPath);
                if (m_OperComplete.IsReindexingComplete)
                {
                    if (UserDetails.IDRIVEAPPLICATION == 2 || UserDetails.IDRIVEAPPLICATION == 3)
                    {
                        string sShowMsg = "";
                        string sPortableDrive = "";

                        // An invalid destination stops the backup here, and the message names the
                        // drive chosen in the portable-drive combo if that entry is not empty.
                        if (!IsDestPathValid())
                        {
                            if (cmbbox_PortableDrive.Items[cmbbox_PortableDrive.SelectedIndex].ToString() != "")
                            {
                                sPortableDrive = cmbbox_PortableDrive.Items[cmbbox_PortableDrive.SelectedIndex].ToString();
                            }

                            MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_CANTSELECTPDRIVELOCATION"), sPortableDrive), "", MessageBoxFormButtons.OK);
                            return;
                        }
                        u.ReadUserProfile(g.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BkpDriveDstnMsgShow", ref sShowMsg);

                        // The confirmation shows when BkpDriveDstnMsgShow is "0" or is missing;
                        // any other stored value skips it.
                        if (sShowMsg == "0" || sShowMsg == "")
                        {
                            if (cmbbox_PortableDrive.Items[cmbbox_PortableDrive.SelectedIndex].ToString() != "")
                            {
                                sPortableDrive = cmbbox_PortableDrive.Items[cmbbox_PortableDrive.SelectedIndex].ToString();
                            }

                            MessageBoxForm dlg = new MessageBoxForm();
                            // The message is chosen in order: a remote drive connection gets the
                            // Wi-Fi warning, a removable drive gets the plain notice, and any
                            // other drive gets the warning form of the notice.
                            if (u.PortableDriveType == DriveConnectionType.Remote)
                            {
                                dlg.SetMessage(LocalizationUtility.GetLocalizedMessage("MSG_WIFI_BKP_WARNING"), "YesNoCheckBox:Do not show this message again.");
                            }
                            else if (u.IsRemovableDrive(sPortableDrive))
                            {
                                dlg.SetMessage(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_SELECTEDFORLOCALBKP"), sPortableDrive), "YesNoCheckBox:Do not show this message again.");
                            }
                            else
                            {
                                dlg.SetMessage(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_SELECTEDFORLOCALBKP_WARNING"), sPortableDrive), "YesNoCheckBox:Do not show this message again.");
                            }                            

                            DialogResult ret = dlg.ShowDialog();
                            // The checkbox state is read before Dispose, because the dialog object
                            // is not used after that.
                            string nonshow = dlg.IsChecked == true ? "1" : "0";
                            dlg.Dispose();

                            // The "do not show" choice is saved whatever the answer, so a user who
                            // ticks the box and answers No is not asked again next time.
                            u.WriteUserProfile(g.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BkpDriveDstnMsgShow", nonshow);
                            if (ret == DialogResult.No)
                            {
                                return;
                            }
                        }
                    }
                    pictBackup_Now();
                }
                else
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REINDEXINGUNDERWAY"), "", MessageBoxFormButtons.OK);
                }
            }
            catch (Exception a)
            {
                Write_Trace("StartBackup : " + a.Message);
            }
        }

        /// <summary>
        /// Starts a restore from the Restore Now button. It only starts when no restore is running
        /// and reindexing is complete. Otherwise it explains which of those two conditions blocked
        /// it, and a running restore is reported first.
        /// </summary>
        private void btnRestoreNow_Click(object sender, System.EventArgs e)
        {
            try
            {
                GlobalOperation g = new GlobalOperation();
                CloseDisconnectForm();
                if (IsServiceStopped())
                {
                    HandleServiceStop();
                    return;
                }

                breststopclicked = false;
                TCPClientWrapper.Instance.SendMessage(new BkpRestStopCommand(g.sUsername, false, "0")); //! To get the Restore Status

                if (!bRestoreIsRunning && m_OperComplete.IsReindexingComplete)
                {
                    // Old search results are cleared, and the request is marked as coming from the
                    // restore button before StartRestore runs.
                    listView_Search.m_ListViewControl.Items.Clear();
                    m_RestoreOrigLoc.IsFromRestoreButton = true;

                    // Both branches pass version "0"; only the snapshot-search flag differs
                    // between them.
                    if (IsSnapshotSearch)
                    {
                        StartRestore(true, "0", false);
                    }
                    else
                    {
                        StartRestore(false, "0", false);
                    }
                }
                else if (m_OperComplete.IsReindexingComplete)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_RESTOREINSTANCE"), "", MessageBoxFormButtons.OK);
                }
                else
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REINDEXINGUNDERWAY"), "", MessageBoxFormButtons.OK);
                }
            }
            catch (Exception a)
            {
                Write_Trace("btnRestoreNow_Click :  " + a.Message);
            }
        }

        /// <summary>
        /// UpgradeAccount runs on a new thread so the click handler returns at once. A Thread
        /// created this way is a foreground thread, so it keeps the process alive until it
        /// finishes.
        /// </summary>
        private void btnUpgrade_Click(object sender, EventArgs e)
        {
            try
            {
                Thread t = new Thread(new ThreadStart(this.UpgradeAccount));
                t.Start();
            }
            catch
            {

            }
        }

        private void btnUpgrade_MouseHover(object sender, EventArgs e)
        {
            try
            {
                toolTips.SetToolTip(btnUpgrade_Mainfrm, ToolTips.GetLocalizationString("TT_UPGRADEHIGHSTORAGE"));
            }
            catch
            {

            }
        }

        #endregion

        #region Version
        /// <summary>
        /// Restores the version picked in the combo after the user confirms it. SelectedValue holds
        /// the item's VersionIndex, as set by bindVersionDetailToCombo, and that index is passed to
        /// StartRestore as the version. bRestoreVersionClicked is set even when nothing is
        /// selected.
        /// </summary>
        private void versionsCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                bRestoreVersionClicked = true;
                ToolStripComboBox cmb = (sender as ToolStripComboBox);
                if (cmb.ComboBox.SelectedIndex >= 0)
                {
                    if (CheckToVersionRestore((cmb.ComboBox.SelectedItem as VersionDetails).VersionString) == System.Windows.Forms.DialogResult.Yes)
                    {
                        m_RestoreOrigLoc.IsFromRestoreButton = true;
                        StartRestore(false, cmb.ComboBox.SelectedValue.ToString(), false);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void versionsCombo_DropDown(object sender, System.EventArgs e)
        {
            try
            {
                // The handler is detached while the list is rebound and attached once again, so
                // rebinding starts no restore and one selection runs the handler once.
                versionsCombo.SelectedIndexChanged -= new EventHandler(this.versionsCombo_SelectedIndexChanged);
                bindVersionDetailToCombo(sender);
                versionsCombo.SelectedIndexChanged += new EventHandler(this.versionsCombo_SelectedIndexChanged);
            }
            catch
            {

            }

        }

        /// <summary>
        /// Closing the version dropdown also closes the restore menu that hosts it.
        /// </summary>
        private void versionsCombo_DropDownClosed(object sender, EventArgs e)
        {
            Menu_Restore.Close();
        }

        /// <summary>
        /// The Up and Down keys rebind the version list. Return restores the highlighted version,
        /// except when nothing is selected or the selected entry is the localized "more" item,
        /// which is not a real version.
        /// </summary>
        private void versionsCombo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Down || e.KeyCode == System.Windows.Forms.Keys.Up)
                {
                    bindVersionDetailToCombo(sender);
                }
                else if (e.KeyCode == Keys.Return)
                {
                    bRestoreVersionClicked = true;
                    ToolStripComboBox cmb = (sender as ToolStripComboBox);
                    // The localized "more" text is the default value, so a missing selection and
                    // the "more" entry are both handled by the same return below.
                    string sVersion = LocalizationUtility.GetLocalizedMessage("MSG_MORE");
                    if (cmb.ComboBox.SelectedIndex >= 0)
                    {
                        sVersion = (cmb.ComboBox.SelectedItem as VersionDetails).VersionString;
                    }

                    if (sVersion == LocalizationUtility.GetLocalizedMessage("MSG_MORE"))
                    {
                        return;
                    }
                    // The menu is closed before the confirmation dialog appears, so the dialog is
                    // not shown over the open dropdown.
                    Menu_Restore.Close();
                    if (CheckToVersionRestore(sVersion) == System.Windows.Forms.DialogResult.Yes)
                    {
                        m_RestoreOrigLoc.IsFromRestoreButton = true;
                        StartRestore(false, cmb.ComboBox.SelectedValue.ToString(), false);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Rebinds the version combo to VersionDetailsLst. The hosted ComboBox gets the form's
        /// BindingContext, which its DataSource binding relies on. Setting DataSource to null first
        /// makes the control rebind even when the list object is the same one as before, and that
        /// is how later changes to the list appear. The sender argument is not used.
        /// </summary>
        private void bindVersionDetailToCombo(object sender)
        {
            versionsCombo.ComboBox.BindingContext = this.BindingContext;
            if (versionsCombo.ComboBox.DataSource != null)
            {
                versionsCombo.ComboBox.DataBindings.Clear();
                versionsCombo.ComboBox.DataSource = null;
            }
            versionsCombo.ComboBox.DataSource = VersionDetailsLst;
            versionsCombo.ComboBox.DisplayMember = "VersionString";
            versionsCombo.ComboBox.ValueMember = "VersionIndex";
        }

        /// <summary>
        /// Returns No without asking when a restore is already running and reindexing is complete.
        /// In every other case it asks the user to confirm the named version and returns their
        /// answer.
        /// </summary>
        private System.Windows.Forms.DialogResult CheckToVersionRestore(string sVersion)
        {
            if (bRestoreIsRunning && m_OperComplete.IsReindexingComplete)
            {
                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_RESTOREINSTANCE"), "", MessageBoxFormButtons.OK);
                return System.Windows.Forms.DialogResult.No;
            }
            else
                return MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_VER_RST"), sVersion), "Restore Version", MessageBoxFormButtons.YesNo);

        }
        #endregion

        #region Menu

        /// <summary>
        /// Adds the file paths on the clipboard to the current backup set. The set and the form are
        /// reloaded only when AddToBackupSet returns at least one entry.
        /// </summary>
        private void mnuPaste_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> lstBkpFiles = Util.CopyFromClipboard();
                GlobalOperation g = new GlobalOperation();
                Util u = new Util(g.sLogPath, g.sEXEPath);
                if (u.AddToBackupSet(lstBkpFiles, m_CurrentBackupSet, g.sUsername, false).Count > 0)
                {
                    ReloadCurrentBackupset();
                    this.Refresh();
                }
            }
            catch
            {

            }
        }

        private void mnuCopy_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region Buttons
        /// <summary>
        /// Rebuilds the backup-set combo from the user's XML backup sets and tries to keep the
        /// current set selected. The tree-view set lists and the combo are cleared first. If the
        /// default set is missing from the names read, the method returns with the combo left
        /// empty.
        /// </summary>
        public void ReloadCurrentBackupset()
        {
            TVControl.EnumBkupSet.Clear();
            TVControl.EnumBkupSetTmp.Clear();
            cmbbox_BackupsetName.Items.Clear();
            GlobalOperation g = new GlobalOperation();
            Util u = new Util(g.sLogPath, g.sEXEPath);
            List<string> lstBkpSetNames = new List<string>();
            try
            {
                u.ReadXMLBackupset(g.sUsername, ref lstBkpSetNames);
                if (!lstBkpSetNames.Any(e => e.Equals(DEFAULT_BKPSET)))
                {
                    return;
                }
                else if (lstBkpSetNames.Count > 0)
                {
                    cmbbox_BackupsetName.Items.AddRange(lstBkpSetNames.ToArray());
                    // The current set is kept only when it matches both case-insensitively and
                    // exactly through IndexOf. For example, a current set of "default" against an
                    // item "Default" passes the first test, but IndexOf returns -1, so index 0 is
                    // selected instead.
                    if (cmbbox_BackupsetName.Items.Cast<string>().ToList().Any(s => s.ToLowerInvariant() == m_CurrentBackupSet.Trim().ToLowerInvariant()) && cmbbox_BackupsetName.Items.IndexOf(m_CurrentBackupSet) >= 0)
                        cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.Items.IndexOf(m_CurrentBackupSet);
                    else
                        cmbbox_BackupsetName.SelectedIndex = 0;
                }

            }
            catch (Exception e)
            {
                Write_Trace("ReloadCurrentBackupset: " + e.Message);
            }
        }

        /// <summary>
        /// The local browser is put into browse mode and refreshed before it is shown as a modal
        /// dialog.
        /// </summary>
        private void btnRestoreLocal_Click(object sender, EventArgs e)
        {
            try
            {
                m_LocalBrowser.SetWindowType("browse");
                m_LocalBrowser.RefreshAll();
                m_LocalBrowser.ShowDialog();
            }
            catch
            {

            }
        }

        private void btnRestoreLocal_MouseHover(object sender, EventArgs e)
        {
            try
            {
                toolTips.SetToolTip(btnRestoreLocal, ToolTips.GetLocalizationString("TT_BROWSE"));
            }
            catch
            {
            }
        }
        #endregion

		#region Utility

        /// <summary>
        /// Checks that the service executable is running. When it is not, this calls
        /// HandleServiceStop and returns false. An exception also returns false, but without
        /// calling HandleServiceStop.
        /// </summary>
        private bool IsServiceRunning()
        {
            try
            {
                if (!IDComponent.Utility.Util.IsExeRunning(ResourceDictionary.Resources.GetResource("SERVICEEXE"), false))
                {
                    HandleServiceStop();
                    return false;
                }
                else
                    return true;
            }
            catch (Exception)
            {
                return false;
            }            
        }

        private bool IsServiceStopped()
        {

            try
            {
                return IDComponent.Utility.Util.IsServiceStopped();
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion Utility

        /// <summary>
        /// Swaps the disk-image button between its normal and disabled images whenever its enabled
        /// state changes.
        /// </summary>
        private void Pic_DiskImage_EnabledChanged(object sender, EventArgs e)
        {
            if ((sender as PictureBox).Enabled == true)
                pic_DiskImage.Image = Backup.Properties.Resources.ide_btn_DiskImgBck_norm;
            else
                pic_DiskImage.Image = Backup.Properties.Resources.ide_btn_DiskImgBck_dis;
        }

        /// <summary>
        /// Both flags are set before the tab changes, so they are already true when the change of
        /// selected tab is handled.
        /// </summary>
        private void pic_DiskImage_Click(object sender, EventArgs e)
        {
            try
            {
                bDiskImageClicked4BackClick = true;
                isclickfrombutton = true;
                tab_MainTabCntrl.SelectedTab = DummyTabPage;
            }
            catch (Exception a)
            {
                MessageBoxForm.Show("Error: " + a.Message.ToString());
            }
        }

        private void pic_DiskImage_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void pic_DiskImage_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void pic_DiskImage_MouseHover(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void pic_DiskImage_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void pictDiskImgProgress_Click(object sender, EventArgs e)
        {
            ShowDiskImageProgress();
        }

        /// <summary>
        /// Opens the disk-image progress dialog only while the disk-image executable is running and
        /// an operation type other than None is recorded. It hides the small progress panel and
        /// shows the main progress panel unless local backup is complete. It also resets
        /// bShowProgressRecieved before the modal dialog opens.
        /// </summary>
        private void ShowDiskImageProgress()
        {
            try
            {
                if (IDComponent.Utility.Util.IsExeRunning(IBID_DISKIMAGEBACKUPEXE, false) && diskImageForm.DiskImageControl.bDiskImageRunning != DiskImageOpType.None)
                {
                    pnl_DiskImgProgress.Visible = false;
                    bShowDiskImgProgressClicked = true;
                    if (!m_OperComplete.IsLocalBackupComplete)
                        pnl_BkpMainUI_Progress.Visible = true;
                    bShowProgressRecieved = false;
                    diskImageForm.bIsBackupRunning = diskImageForm.DiskImageControl.bDiskImageRunning == DiskImageOpType.None ? true : false;
                    diskImageForm.ShowDialog();
                } 
            }
            catch (Exception)
            {

            }
        }
        #region Local Restore
        
        /// <summary>
        /// Checking the box hides the destination picker and starts a restore to the original
        /// location, with IsFromRestoreButton false and version "0". Unchecking it stores
        /// RestoreOrigLoc as "0" and hides the not-selected label, without starting anything.
        /// </summary>
        private void chkRestoreOrigLoc_Click(object sender, EventArgs e)
        {
            try
            {
                GlobalOperation g = new GlobalOperation();
                Util u = new Util(g.sLogPath, g.sEXEPath);
                if (chkRestoreOrigLoc.Checked)
                {
                    pnl_RestoreDestSelect.Hide();
                    m_RestoreOrigLoc.IsFromRestoreButton = false;
                    StartRestore(false, "0", false);
                }
                else
                {
                    lbl_NotSelected.Hide();
                    u.WriteUserProfile(g.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "RestoreOrigLoc", "0");
                }
            }
            catch
            {

            }

        }

        #endregion
        
        #region ///
        /// <summary>
        /// Deletes selected restore-set entries; only the restore case does anything. When every
        /// item is selected, everything is removed through DeleteAllRestoreItems, and the result
        /// stays No so that UpdateRestoreSet is not also called. A partial selection is confirmed
        /// through DisplayDialog, and only a Yes updates the set.
        /// </summary>
        private void DeleteBkpRestSet(bool isRestore)
        {
            ListView lstview;
            string message = String.Empty;
            DialogResult dlgresult = DialogResult.No;
            if (isRestore && Sch_LV_Restoreset_Ctrl.m_ListViewControl.SelectedItems.Count > 0)
            {
                if (Sch_LV_Restoreset_Ctrl.m_ListViewControl.Items.Count == Sch_LV_Restoreset_Ctrl.m_ListViewControl.SelectedItems.Count)
                {
                    DeleteAllRestoreItems(true, true);
                    dlgresult = DialogResult.No;
                }
                else
                {
                    lstview = (ListView)Sch_LV_Restoreset_Ctrl.m_ListViewControl;
                    message = "MSG_DELETERSTSET";
                    dlgresult = DisplayDialog(lstview, message);
                }

            }

            if (dlgresult == DialogResult.Yes)
            {
                if (isRestore)
                {
                    UpdateRestoreSet();
                }
            }
            else
            {
                return;
            }

        }

        /// <summary>
        /// Asks the user to confirm a deletion. With more than one item selected, it lists the
        /// first-column path of each item in BackupSetDelForm. With one item, it shows the
        /// localized message with "selected" filled in. The dialog's result is returned unchanged.
        /// </summary>
        private DialogResult DisplayDialog(ListView lstview, string message)
        {
            string sBkpSet = "selected";
            List<string> sBkpFile = new List<string>();
            DialogResult isConfirm;
            List<FileDetails> filepathlist = new List<FileDetails>();
            if (lstview.SelectedItems.Count > 1)
            {
                foreach (string file in (lstview.SelectedItems.Cast<ListViewItem>().Select(lstvew => lstvew.SubItems[0].Text)).ToList())
                {
                    FileDetails fileobj = new FileDetails();
                    fileobj.Path = file;
                    filepathlist.Add(fileobj);
                }
                BackupSetDelForm fm = new BackupSetDelForm((List<FileDetails>)filepathlist);
                isConfirm = fm.ShowDialog();
            }

            else
            {
                isConfirm = MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage(message), sBkpSet), "", MessageBoxFormButtons.YesNo);
            }

            return isConfirm;
        }

        /// <summary>
        /// Refresh all Restore buttons and default states.
        /// </summary>
        /// <param name="isRefreshAll"></param>
        private void RefreshRestoreControls(bool isRefreshAll)
        {
            try
            {
                // A full refresh selects the first child of the remote tree's root and refreshes
                // the tree, then clears m_bRefreshRemoteTree; an empty tree is left as it is.
                if (isRefreshAll && _treeView_Remote.Root.Children.Count > 0)
                {
                    _treeView_Remote.SelectedNode = _treeView_Remote.Root.Children[0];
                    RefreshTree(_treeView_Remote);
                    m_bRefreshRemoteTree = false;

                }
                GlobalOperation g = new GlobalOperation();
                Util u = new Util(g.sAppPath, g.sEXEPath, Util.StripSpecialChars(g.sprofilename));
                string sRestoreDst = "";
                // The restore destination comes from RestoreDestination.txt in the common folder,
                // and the user's Documents folder is used when that text is empty.
                u.Read_File(g.sAppPath + IBCOMMON + "\\", "RestoreDestination.txt", ref sRestoreDst);
                if (sRestoreDst != "")
                {
                    txtbox_RestoreDestination.Text = sRestoreDst;
                }
                else
                {
                    txtbox_RestoreDestination.Text = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
                }

            }
            catch
            {

            }
        }
        #endregion

        #region Notifications


        #endregion

        public void DisconnectUser()
        {
            try
            {
                // The restore count is reset before the login form disconnects this window.
                this.restoreCount = 0;
                frmLogin.Disconnect(this);
            }
            catch (Exception e)
            {
                Write_Trace("DisconnectUser: " + e.Message);
            }
        }

        #region Schedule and Save Status Panel

        private void picSaveStatusClose_Click(object sender, EventArgs e)
        {
            // The timer is disabled along with the panel, so no further status updates tick while
            // the panel is closed.
            UpdateSchAndSaveStatusPanel(false);
            timer_UpdateSaveStatus.Enabled = false;
        }

        #region Refresh Backupset

        /// <summary>
        /// Draws a thin gray border inside the panel. Integer division makes offset 0, and the
        /// width minus 1 keeps the right and bottom edges inside the client area. For example, a
        /// 200x40 panel gets a rectangle at 0,0 of size 199x39.
        /// </summary>
        private void pnlSaveStatus_Paint(object sender, PaintEventArgs e)
        {
            int borderWidth = 1;
            int offset = borderWidth / 2;
            using (Pen pen = new Pen(Color.Gray, 0.5f))
            {
                e.Graphics.DrawRectangle(pen, new Rectangle(offset, offset, pnlSaveStatus.ClientSize.Width - borderWidth, pnlSaveStatus.ClientSize.Height - borderWidth));
            }
        }

        #endregion

        #endregion Schedule and Save Status Panel

        #region Refresh Device List

        /// <summary>
        /// The refresh icon's three handlers swap between its hover, normal and pressed images.
        /// </summary>
        private void pictRefreshDeviceList_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).Image = Backup.Properties.Resources.ide_main_ico_refresh_ovr;
        }

        private void pictRefreshDeviceList_MouseLeave(object sender, EventArgs e)
        {
            (sender as PictureBox).Image = Backup.Properties.Resources.ide_main_ico_refresh_nor;
        }

        private void pictRefreshDeviceList_MouseDown(object sender, MouseEventArgs e)
        {
            (sender as PictureBox).Image = Backup.Properties.Resources.ide_main_ico_refresh_clk;
        }

        private void pictRefreshDeviceList_MouseLeave(object sender, MouseEventArgs e)
        {

        }


        #endregion Refresh Device List

        #region Change Language

        /// <summary>
        /// Applies a newly chosen UI language. It does nothing when the language is already the
        /// current one. The previous choice is saved before it is overwritten, and the new one is
        /// stored as CurrentLanguage in the shared INI and set as the thread's UI culture.
        /// </summary>
        private void ChangeApplicationLanguage(string selectedLanguage, bool isFromMainUI)
        {
            if (LocalizationResourceManager.Instance.UserChosenLanguage != selectedLanguage)
            {
                GlobalOperation globalOperation = new GlobalOperation();
                Util objUtil = new Util(globalOperation.sAppPath, globalOperation.sEXEPath, Util.StripSpecialChars(globalOperation.sprofilename));
                String selectedLan = selectedLanguage.ToString();
                LocalizationResourceManager.Instance.UserChosenPrevLanguage = LocalizationResourceManager.Instance.UserChosenLanguage;
                LocalizationResourceManager.Instance.UserChosenLanguage = selectedLan;
                objUtil.WriteUserProfile(globalOperation.sAppPath + IDComponent.Utility.Util.IBCOMMON + "\\", IDComponent.Utility.Util.IBWINIDRIVEINI, IDComponent.Utility.Util.ELMERAIDRIVE, "CurrentLanguage", selectedLan);
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);
                // isChangeLanguageLoading is true only while the combo's value is set from code,
                // and it is cleared right after.
                isChangeLanguageLoading = true;
                cmbChooseLanguages.SelectedValue = LocalizationResourceManager.Instance.UserChosenLanguage;
                isChangeLanguageLoading = false;
                // The locale change is sent over TCP only when the request did not come from the
                // main UI.
                if (!isFromMainUI)
                {
                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.LOCALECHANGE, selectedLan));
                }
            }

        }

        /// <summary>
        /// Binds the language dictionary to the combo, showing each Value and storing each Key. It
        /// selects the user's language, or "en-US" when none is stored, and isChangeLanguageLoading
        /// stays true while this happens.
        /// </summary>
        private void BindLanguages()
        {
            isChangeLanguageLoading = true;
            cmbChooseLanguages.DataSource = new BindingSource(LocalizationLanguages.dictLanguages, null);
            cmbChooseLanguages.DisplayMember = "Value";
            cmbChooseLanguages.ValueMember = "Key";
            if (String.IsNullOrEmpty(LocalizationResourceManager.Instance.UserChosenLanguage))
            {
                cmbChooseLanguages.SelectedValue = "en-US";
            }
            else
            {
                cmbChooseLanguages.SelectedValue = LocalizationResourceManager.Instance.UserChosenLanguage;
            }
            isChangeLanguageLoading = false;
        }

        #endregion Change Language

        /// <summary>
        /// Saves a newly chosen backup drive and announces it. With no stored PortableDrive, the
        /// system drive letter is used; for example, a system directory of "C:\Windows\system32"
        /// gives "C". Choosing the drive already stored does nothing.
        /// </summary>
        private void Cmbbox_drivelist_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sPortableDrive = "";
            objUtil.ReadUserProfile(UserDetails.GetUserDetailsObj().sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref sPortableDrive);
            string sCurrentSelectedDrv = cmbbox_drivelist.SelectedItem.ToString();
            if (sPortableDrive == "")
            {
                sPortableDrive = System.Environment.SystemDirectory.Substring(0, 2).TrimEnd('\\', ':');
            }

            if (sPortableDrive != sCurrentSelectedDrv)
            {
                DriveInfo dInfo = new DriveInfo(sCurrentSelectedDrv);
                // A drive that is not ready is refused, and the combo is set back to the stored
                // drive. That re-raises this handler, but the stored drive then equals the
                // selection, so nothing more is written.
                if (!dInfo.IsReady)
                {
                    MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_SELECT_DRIVE_NOT_CONNECTED"), dInfo.Name), "", MessageBoxFormButtons.OK);
                    cmbbox_drivelist.SelectedIndex = cmbbox_drivelist.Items.IndexOf(sPortableDrive);
                    return;
                }

                // After the profile is written, the local backup control is updated, and the
                // change is sent as a command that is not tied to a profile.
                objUtil.WriteUserProfile(UserDetails.GetUserDetailsObj().sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", sCurrentSelectedDrv);
                LocalBackupControl.UpdateLocalBackupLocationFromRestore(sCurrentSelectedDrv);
                TCPClient client = TCPClientWrapper.Instance;
                TCPCommand tcpCmd = new TCPCommand(Commands.PORTABLEDRIVE_CHANGE, sCurrentSelectedDrv);
                tcpCmd.IsProfileSpecific = false;
                client.SendMessage(tcpCmd);
            }
        }
    }
}
