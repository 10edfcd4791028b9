/*
 * Handles the backup control's "backup now" button together with its pause, stop, progress and
 * status-label helpers. Before launching, the click handler checks the service, then either a
 * running disk-image backup or a backup of another kind found through IsBackupRunning and the
 * BACKUPTYPE profile key. Depending on the answer, it asks the user to stop that run, blocks, or
 * sends them to the scheduler. For local backups it also checks the drive, write access and a
 * Wi-Fi schedule before raising LaunchBackup. State is shared through fields: bckupstopped is set
 * by BckupStopped while the click handler pumps messages, bPauseBackup is toggled by the pause
 * button and PauseResumeClicked, and BackupEnd and UpdateBackupFiles reset the progress UI, marker
 * files and pause keys.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;

using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Management;
using System.Management.Instrumentation;
using System.IO.MemoryMappedFiles;

using IDComponent.Utility;
using IDComponent.Utility.TaskBarAnimator;
using IDComponent.TCP;

using Client.Utility;
using IDComponent.AppResource;
using Backup.Properties;

using UserControls;
using UserControls.Utility;


namespace Backup.Controls
{
    public partial class BackupCntrl : UserControl
    {
        /// <summary>
        /// Runs every check before a manual backup of this control's BackupControlType; any early
        /// return leaves nothing launched, and only reaching the LaunchBackup subscriber starts a
        /// run.
        /// </summary>
        private void cstbtnBackupNow_Click(object sender, EventArgs e)
        {
            // objglo supplies the log, application and exe paths and the user name used for the
            // profile reads and the marker files written below.
            GlobalOperation objglo = new GlobalOperation();
            try
            {
                // The backup runs within this click (its wait pumps messages), so the clicked picture
                // lets go of the mouse first; holding it, it would take every later click in the window.
                ((Control)sender).Capture = false;
                IDComponent.Utility.Util util = new IDComponent.Utility.Util(objglo.sLogPath, objglo.sEXEPath);

                string user = "";
                // user starts empty and is filled from the UserName key of IBWINIDRIVEINI under
                // the log path; it names the per-user profile folder and is passed to
                // IsBackupRunning.
                objUtil.ReadUserProfile(objglo.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref user);

                // When the service is stopped, the HandleServiceStopped event is raised if anyone
                // subscribes and the click ends; btnRestore_Click uses the same guard.
                if (IDComponent.Utility.Util.IsServiceStopped())
                {
                    if (this.HandleServiceStopped != null)
                        HandleServiceStopped(this, new EventArgs());
                    return;
                }

                // BackupType is a localization key used only in the disk-image prompt; every type
                // other than OnlineBackup, NetworkBackup included, maps to the local key.
                string BackupType = string.Empty;
                if (BackupControlType == Util.BackupControlType.OnlineBackup)
                {
                    BackupType = "BACKUPTYPE_BACKUP";
                }
                else
                {
                    BackupType = "BACKUPTYPE_LOCAL";
                }

                // A running disk-image backup is checked first; when it matches, the
                // IsBackupRunning branch is skipped entirely, even if another backup is also
                // running.
                if (IDComponent.Utility.Util.IsExeRunning(IBID_DISKIMAGEBACKUPEXE, false)
                    && bdiskimagerunning == DiskImageOpType.Backup)
                {
                    // Cleared before prompting so the wait loop below stops only on a fresh
                    // BckupStopped(true) call and not on a value left from an earlier run.
                    bckupstopped = false;
                    if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_STOP_START"),
                                          LocalizationUtility.GetLocalizedMessage("MSG_DSKIMAGE_BKP"),LocalizationUtility.GetLocalizedMessage(BackupType)), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                    {
                        // Writes "3" into sch_term_diskimg.txt in the application folder, then
                        // stays in the loop until BckupStopped(true) sets bckupstopped; No returns
                        // without starting anything.
                        util.WriteintoUTF8file(objglo.sAppPath, "sch_term_diskimg.txt", "3", true);
                        while (!bckupstopped)
                        {
                            System.Threading.Thread.Sleep(1);
                            // Sleeping 1 ms and pumping messages keeps the window painting and
                            // handling input while the handler waits inside the click.
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
                    else
                        return;
                }
                else if (IDComponent.Utility.Util.IsBackupRunning(user))
                {
                    string BkpType = string.Empty;
                    bckupstopped = false;
                    // BACKUPTYPE is read from the per-user IBWINSERVERINI profile; its value picks
                    // one of the branches below, and a value matching none of them falls through
                    // to the start checks as if nothing were running.
                    util.ReadUserProfile(objglo.sAppPath + IBCOMMON + "\\" + user + "\\", IBWINSERVERINI, ELMERAIDRIVE, "BACKUPTYPE", ref BkpType);

                    // For an online control, a running local backup may be stopped to make room, a
                    // running online backup blocks, and a network backup sends the user to the
                    // scheduler.
                    if (BackupControlType == Util.BackupControlType.OnlineBackup)
                    {
                        if (BkpType == "LOCAL_INT")
                        {
                            bckupstopped = false;
                            if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_STOP_START"),
                                                     LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_LOCAL"),
                                                     LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_BACKUP")),
                                                             "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                            {
                                // BlockLocalSummary is set to 1 in the shared profile before "3"
                                // goes into Localbackup_term_<sUsername>.txt, and the loop then
                                // waits for BckupStopped(true).
                                util.WriteUserProfile(objglo.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BlockLocalSummary", "1");
                                util.WriteintoUTF8file(objglo.sAppPath, "Localbackup_term_" + objglo.sUsername + ".txt", "3", true);

                                while (!bckupstopped)
                                {
                                    System.Threading.Thread.Sleep(1);
                                    System.Windows.Forms.Application.DoEvents();
                                }
                            }
                            else
                            {
                                // Declining hides the progress panel before returning, so it does
                                // not stay visible for a backup that never starts.
                                pnl_BkpProgress_BkpCtrl.Hide();
                                return;
                            }
                        }
                        else if (BkpType == "CDP_UNDERWAY")
                        {
                            // A CDP_UNDERWAY run gets no prompt and no wait: "3" is written to
                            // SCH_TERM_FILE and the handler goes straight on to the start checks.
                            util.WriteintoUTF8file(objglo.sAppPath, SCH_TERM_FILE, "3", true);

                        }
                        else if (BkpType == "ONLINE_INT" || BkpType == "ONLINE_SCH")
                        {
                            // Another online run is already underway, so the user is only informed
                            // and nothing starts.
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPUNDERWAY"), "", MessageBoxFormButtons.OK);
                            return;
                        }
                        else if (BkpType == "LOCAL_SCH")
                        {
                            bckupstopped = false;
                            if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_STOP_START"),
                                                     LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_LOCAL"),
                                                     LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_BACKUP")),
                                                             "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                            {
                                // For a scheduled local run, BackupEnd resets the progress UI
                                // right after the write, before the loop waits for bckupstopped.
                                util.WriteintoUTF8file(objglo.sAppPath, SCH_TERM_FILE, "3", true);
                                BackupEnd();

                                while (!bckupstopped)
                                {
                                    System.Threading.Thread.Sleep(1);
                                    System.Windows.Forms.Application.DoEvents();
                                }
                            }
                            else
                                return;
                        }
                        else if (BkpType == "NETWORK_INT" || BkpType == "NETWORK_SCH")
                        {
                            // A running network backup is not stopped from here: Yes raises
                            // LaunchSchedulerScreen with the backupSetName field, and both answers
                            // end the click.
                            if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_SCH"),
                                         LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_NETWORK"),
                                         LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_BACKUP")),
                                                "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                            {
                                if (LaunchSchedulerScreen != null)
                                    LaunchSchedulerScreen(backupSetName);
                            }

                            return;
                        }
                    }
                    else  if(BackupControlType == Util.BackupControlType.LocalBackup)
                    {
                        // For a local control, any local run blocks, CDP is asked to stop without
                        // waiting, and online or network runs lead to the scheduler prompt.
                        if (BkpType == "LOCAL_INT" || BkpType == "LOCAL_SCH")
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPUNDERWAY"), "", MessageBoxFormButtons.OK);
                            return;
                        }
                        else if (BkpType == "CDP_UNDERWAY")
                        {
                            // This write goes through objUtil, the control's own helper, rather
                            // than the local util instance used in the other branches.
                            objUtil.WriteintoUTF8file(objglo.sAppPath, SCH_TERM_FILE, "3", true);
                        }
                        else if (BkpType == "ONLINE_INT" || BkpType == "ONLINE_SCH")
                        {
                            // The prompt's first argument names the running backup and the second
                            // names this control's kind, here online before local.
                            if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_SCH"),
                                     LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_BACKUP"),
                                     LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_LOCAL")),
                                            "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                            {
                                if (LaunchSchedulerScreen != null)
                                    LaunchSchedulerScreen(backupSetName);
                            }

                            return;
                        }
                        else if (BkpType == "NETWORK_INT" || BkpType == "NETWORK_SCH")
                        {
                            if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_SCH"),
                                     LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_NETWORK"),
                                     LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_LOCAL")),
                                            "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                            {
                                if (LaunchSchedulerScreen != null)
                                    LaunchSchedulerScreen(backupSetName);
                            }

                            return;
                        }
                    }
                    else if(BackupControlType == Util.BackupControlType.NetworkBackup)
                    {
                        // A network control mirrors the online branch, except that only
                        // NETWORK_INT and NETWORK_SCH block and online runs lead to the scheduler
                        // prompt.
                        if (BkpType == "LOCAL_INT")
                        {
                            bckupstopped = false;
                            if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_STOP_START"),
                                                    LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_LOCAL"), LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_BACKUP")),
                                                             "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                            {
                                util.WriteUserProfile(objglo.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BlockLocalSummary", "1");
                                util.WriteintoUTF8file(objglo.sAppPath, "Localbackup_term_" + objglo.sUsername + ".txt", "3", true);

                                while (!bckupstopped)
                                {
                                    System.Threading.Thread.Sleep(1);
                                    System.Windows.Forms.Application.DoEvents();
                                }
                            }
                            else
                            {
                                pnl_BkpProgress_BkpCtrl.Hide();
                                return;
                            }
                        }
                        else if (BkpType == "CDP_UNDERWAY")
                        {
                            util.WriteintoUTF8file(objglo.sAppPath, SCH_TERM_FILE, "3", true);
                        }
                        else if (BkpType == "NETWORK_INT" || BkpType == "NETWORK_SCH")
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPUNDERWAY"), "", MessageBoxFormButtons.OK);
                            return;
                        }
                        else if (BkpType == "LOCAL_SCH")
                        {
                            bckupstopped = false;
                            // This prompt names local and network as its two arguments, unlike the
                            // online branch's local and backup pair.
                            if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_STOP_START"),
                                    LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_LOCAL"), LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_NETWORK")), 
                                                 "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                            {
                                util.WriteintoUTF8file(objglo.sAppPath, SCH_TERM_FILE, "3", true);
                                BackupEnd();

                                while (!bckupstopped)
                                {
                                    System.Threading.Thread.Sleep(1);
                                    System.Windows.Forms.Application.DoEvents();
                                }
                            }
                            else
                                return;
                        }
                        else if (BkpType == "ONLINE_INT" || BkpType == "ONLINE_SCH")
                        {
                            if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_SCH"),
                                     LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_BACKUP"), LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_NETWORK")),
                                                "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                            {
                                if (LaunchSchedulerScreen != null)
                                    LaunchSchedulerScreen(backupSetName);
                            }

                            return;
                        }
                    }
                }


                // Checks that apply only to local backups: drive readiness, write access, a busy
                // backup-set grid and a Wi-Fi schedule, each ending the click on failure.
                if (BackupControlType == Util.BackupControlType.LocalBackup)
                {
                    // Drive was not ready.
                    if (!new DriveInfo(SelectedDrive.Path).IsReady)
                    {
                        // The not-ready message depends on the connection type; a Wi-Fi drive gets
                        // the Wi-Fi-not-connected text, and both show the drive's DisplayName.
                        if (SelectedDrive.DriveConnectionType == DriveConnectionType.Wifi)
                        {
                            MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BACKUP_WIFI_NOT_CONNECTED"), SelectedDrive.DisplayName), "", MessageBoxFormButtons.OK);
                        }
                        else
                        {
                            MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BACKUP_DRIVE_NOT_CONNECTED"), SelectedDrive.DisplayName), "", MessageBoxFormButtons.OK);
                        }
                        return;
                    }
                    // Write access is tested on <drive path>\<strPortablePath>\, the same folder
                    // that lbl_LocalBkpPath_LinkClicked opens.
                    if (!objUtil.ChkforWriteAccess_Folder(SelectedDrive.Path + "\\" + UserDetails.strPortablePath + "\\"))
                    {
                        MessageBoxForm.Show(IDComponent.Utility.Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), SelectedDrive.DisplayName), "", MessageBoxFormButtons.OK);
                        return;
                    }

                    // While the backup-set grid reports IsBusy, the start is refused with the
                    // update-in-progress message.
                    if (cstmdtgdBkpSetContent.IsBusy)
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_UPDBCKPSET"), "", MessageBoxFormButtons.OK);
                        return;
                    }

                    if (SelectedDrive.DriveConnectionType == DriveConnectionType.Wifi)
                    {
                        string strWifiSch = "0";
                        // strWifiSch defaults to "0"; only the exact value "1" in WifelmeRaSch
                        // leads to the running-process check below.
                        objUtil.ReadUserProfile(objglo.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "WifelmeRaSch", ref strWifiSch);

                        if (strWifiSch == "1")
                        {
                            // If the background or service exe is running during a Wi-Fi schedule,
                            // Yes writes "3" to SCH_TERM_FILE and continues without waiting, while
                            // No ends the click.
                            if (Util.IsExeRunning(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("BackgroundExe"), false)
                                || Util.IsExeRunning(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ServiceExe"), false))
                            {
                                if (MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_WIFI_SCH_IN_PROG"), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                                {
                                    objUtil.WriteintoUTF8file(objglo.sAppPath, SCH_TERM_FILE, "3", true);
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                    }                   

                    // Writes the start values into the marker files and clears both pause keys
                    // before launch; the stop button calls the same method with true.
                    UpdateBackupFiles(false);
                }

                // An empty backup set returns silently when the current type's set is locked;
                // otherwise ShowLocalTreeView lets the user pick items, and a false result aborts.
                if (cstmdtgdBkpSetContent.Items.Count == 0)
                {
                    if ((BackupControlType == Util.BackupControlType.OnlineBackup && isOnlineBkpSetLocked)
                        || (BackupControlType == Util.BackupControlType.LocalBackup && isLocalBkpSetLocked))
                    {
                        return;
                    }

                    if (!ShowLocalTreeView())
                    {
                        return;
                    }

                    // For online, the default set name is "Default BackupSet_" plus the profile
                    // name with special characters stripped, and the start is abandoned if reading
                    // its content yields no entries.
                    if (BackupControlType == Util.BackupControlType.OnlineBackup)
                    {
                        List<string> tempbackupsetdata = new List<string>();
                        // This backupSetName is local to the block; prevbkpset below is assigned
                        // from the field of the same name.
                        string backupSetName = "Default BackupSet_" + IDComponent.Utility.Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename);
                        objUtil.ReadBackupSetContent(backupSetName, userName, ref tempbackupsetdata);
                        if (tempbackupsetdata.Count == 0)
                            return;
                    }
                }

                // Clears the focused child control before the backup is launched.
                this.ActiveControl = null;

                // Without a LaunchBackup subscriber nothing starts and the progress timer stays
                // off.
                if (this.LaunchBackup != null)
                {
                    if (BackupControlType == Util.BackupControlType.OnlineBackup)
                    {
                        // UpdateBackupDestination refreshes txtBackupLocation, whose text is the
                        // location handed to LaunchBackup on the next line.
                        UpdateBackupDestination();
                        prevbkpset = backupSetName;
                    }

                    // Enabled before launch so the bar animates at once; BackupEnd switches it off
                    // again.
                    timer_BackupProgress.Enabled = true;
                    this.LaunchBackup(txtBackupLocation.Text, BackupControlType, false);
                }
            }
            catch (Exception x)
            {
                // Any exception is traced with the handler's name and swallowed, so the UI stays
                // as it was at the point of the throw.
                objUtil.Write_Trace("btnBackupNow_Click: " + x.ToString());
            }
        }

        /// <summary>
        /// Sets txtBackupLocation from the MIRROR key of the per-user IBWINSERVERINI profile, using
        /// the computer name for userName or the content of the file named by the BackupLocation
        /// resource.
        /// </summary>
        private void UpdateBackupDestination()
        {
            string bakupLocation = string.Empty;
            try
            {
                GlobalOperation objglo = new GlobalOperation();
                objUtil.ReadUserProfile(objglo.sAppPath + IBCOMMON + "\\" + objglo.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "MIRROR", ref bakupLocation);
                // Any value other than exactly "0", the empty start value included, selects the
                // computer-name text; errors anywhere are swallowed and leave the box unchanged.
                if (bakupLocation != "0")
                    txtBackupLocation.Text = objUtil.GetCompName(userName);

                else
                {
                    String backup_location = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("BackupLocation");
                    string destLoc = string.Empty;
                    objUtil.Read_File(UserDetails.GetUserDetailsObj().sAppPath + IBCOMMON + "\\" + UserDetails.GetUserDetailsObj().sUsername + "\\", backup_location, ref destLoc);
                    txtBackupLocation.Text = destLoc;

                }
            }
            catch { }
        }

        public void SetBackupType(bool IsOnlineBackup)
        {
        }

        /// <summary>
        /// Sets the progress label text directly without an InvokeRequired check; any exception is
        /// traced by message only.
        /// </summary>
        public void SetScanningText(string statustext)
        {
            try
            {
                lblBackupProgress.Text = statustext;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("SetScanningText: " + ex.Message);
            }
        }

        #region event handlers

        /// <summary>
        /// Animates the local progress bar in a loop: each tick adds 1 and wraps to 0 on reaching
        /// 100, so 98, 99, 100 shows as 98, 99, 0.
        /// </summary>
        private void timer_BackupProgress_Tick(object sender, EventArgs e)
        {
            try
            {
                prgsbar_LocalBackup.Value += 1;

                if (prgsbar_LocalBackup.Value >= 100)
                {
                    prgsbar_LocalBackup.Value = 0;
                }

                // Each tick also clears the bar's text and the taskbar status, so no percentage is
                // shown while the timer runs.
                prgsbar_LocalBackup.ProgressText = "";
                TaskBarHelper.ShowStatus("");
            }
            catch
            {
            }
        }

        
        /// <summary>
        /// Toggles pause: when bPauseBackup is true the run is resumed with "0" values, otherwise
        /// it is paused with "1"; profile keys are written first, then the TCP message, then
        /// PauseResumeClicked updates the UI.
        /// </summary>
        private void pic_PauseResume_Click(object sender, EventArgs e)
        {
           
            try
            {
                GlobalOperation globop = new GlobalOperation();
                IDComponent.Utility.Util util = new IDComponent.Utility.Util(globop.sLogPath, globop.sEXEPath);
                string user = "";
                util.ReadUserProfile(globop.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref user);
                if (bPauseBackup)
                {
                    if (ScheduleBkpRunning)
                    {
                        // PAUSEBACKUP_SCH in the shared IBWINIDRIVEINI is written only for a
                        // scheduled run, while PAUSEBACKUP in the per-user IBWINSERVERINI is
                        // written every time.
                        util.WriteUserProfile(globop.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", "0");
                    }
                    util.WriteUserProfile(globop.sAppPath + IBCOMMON + "\\" + user + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PAUSEBACKUP", "0");
                    bPauseBackup = false;

                    // The pause type is chosen in order: scheduled gives Schedulebackuppaused,
                    // else IsLocalBackupCompleted false gives InteractiveCloudbackuppaused, and
                    // true gives InteractiveClientbackuppaused.
                    if (ScheduleBkpRunning)
                        IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(new IDComponent.TCP.PauseCommand(PauseType.Schedulebackuppaused, user, "0"));
                    else if(!IsLocalBackupCompleted)
                        IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(new IDComponent.TCP.PauseCommand(PauseType.InteractiveCloudbackuppaused, user, "0"));
                    else    
                        IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(new IDComponent.TCP.PauseCommand(PauseType.InteractiveClientbackuppaused, user, "0"));
                }
                else
                {
                    // The pause path mirrors the resume path with "1" for the same keys and the
                    // same PauseType choice.
                    util.WriteUserProfile(globop.sAppPath + IBCOMMON + "\\" + user + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PAUSEBACKUP", "1");
                    if (ScheduleBkpRunning)
                    {
                        util.WriteUserProfile(globop.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", "1");
                    }
                    bPauseBackup = true;
                    if (ScheduleBkpRunning)
                        IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(new IDComponent.TCP.PauseCommand(PauseType.Schedulebackuppaused, user, "1"));
                    else if (!IsLocalBackupCompleted)
                        IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(new IDComponent.TCP.PauseCommand(PauseType.InteractiveCloudbackuppaused, user, "1"));
                    else
                        IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(new IDComponent.TCP.PauseCommand(PauseType.InteractiveClientbackuppaused, user, "1"));
                }

                // Passing the new state swaps the button icon and stops or restarts the
                // elapsed-time stopwatch.
                PauseResumeClicked(bPauseBackup);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stop backup for Online backup, local backup, schedule backup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pic_StopBackup_Click(object sender, EventArgs e)
        {
            // Stops in this order: marker files get stop values, BkpRestStopCommand goes over TCP,
            // the panel hides, the taskbar status is set to "0", and BackupEnd resets the rest.
            GlobalOperation globoutil = new GlobalOperation();
            try
            {
                UpdateBackupFiles(true);
                IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(new IDComponent.TCP.BkpRestStopCommand(globoutil.sUsername, true, "1"));
                ShowBackupProgressPanel(false);
                TaskBarHelper.ShowStatus("0");

                // A scheduled run also gets "3" written into SCH_TERM_FILE, here under the log
                // path.
                if (ScheduleBkpRunning)
                {                                   
                    objUtil.WriteintoUTF8file(globoutil.sLogPath, SCH_TERM_FILE, "3", true);                    
                }
                BackupEnd();
            }
            catch (Exception x)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(x));
            }
        }

        /// <summary>
        /// When called off the UI thread, this re-enters itself through Invoke on the control's
        /// thread and returns, so Show or Hide always runs on the UI thread.
        /// </summary>
        private void ShowBackupProgressPanel(bool show)
        {
            if (pnl_BkpProgress_BkpCtrl.InvokeRequired)
            {
                this.Invoke(new ShowProgressPnl(()=> { ShowBackupProgressPanel(show); }));
                return;
            }

            if (show)
            {
                pnl_BkpProgress_BkpCtrl.Show();
            }
            else
            {
                pnl_BkpProgress_BkpCtrl.Hide();
            }            
        }
        #endregion 

        /// <summary>
        /// Returns the control to its idle look: timer off, pause icon and flag reset, stopwatch
        /// zeroed, counters hidden, and ScheduleBkpRunning cleared; any exception is swallowed,
        /// possibly leaving a partial reset.
        /// </summary>
        public void BackupEnd()
        {

            try
            {
                timer_BackupProgress.Enabled = false;

                pic_PauseResume.Image = Resources.ide_main_ico_pause;
                this.bPauseBackup = false;

                // Stop followed by Reset zeroes the elapsed time so the next run counts from zero;
                // PauseResumeClicked restarts the stopwatch.
                bkp_elapsed.Stop();
                bkp_elapsed.Reset();

                ShowBackupProgress(false);
                prgsbar_LocalBackup.Value = 0;
                lblBkpProgressPerc_BkpCtrl.Visible = false;
                lblTimeElapsed.Visible = (lblTimeElapsedVal.Visible = false);
                lblTimeLeft.Visible = (lblTimeLeftVal.Visible = false);
                lblBackupeUpFiles.Visible = (lblRemainingFiles.Visible = false);

                // The file-path label falls back to the prepare-file-list text until the next run
                // reports a file.
                strResourceValue = LocalizationUtility.GetLocalizationString("MSG_PREP_FILE_LIST");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? LocalizationUtility.GetLocalizationString("MSG_PREP_FILE_LIST") : strResourceValue;
                lblFilePathName.Text = strResourceValue;

                // No scheduler running.
                ScheduleBkpRunning = false;

                cstbtnDriveBrowse.Enabled = true;
                
                prgsbar_LocalBackup.ProgressText = string.Empty;

                pnlRoundProgress.Visible = false;
                lblSystemBackupProgress.Visible = false;
                // Places lblSystemBackupProgress 80 pixels left of the stop button at a top of 62.
                lblSystemBackupProgress.Left = pic_StopBackup.Left - 80;
                lblSystemBackupProgress.Top=  62;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Setting true releases the wait loops in cstbtnBackupNow_Click, which clear the flag
        /// before each wait.
        /// </summary>
        public void BckupStopped(bool bstopped)
        {
            bckupstopped = bstopped;
        }
               

        /// <summary>
        /// IsLocalBackupCompleted decides whether pause and resume messages use the cloud or the
        /// client interactive pause type.
        /// </summary>
        public void SetBackupEndFlag(bool bState)
        {
            try
            {
                IsLocalBackupCompleted = bState;
            }
            catch (Exception)
            {
            }
        }

     
        /// <summary>
        /// The text goes through ConvertToType("int64") and long.Parse before formatting; any
        /// failure, such as non-numeric text or overflow, gives "0".
        /// </summary>
        private string FormatSize(string bytes)
        {
            try
            {
            
                return Util.FormatSize(long.Parse(Util.ConvertToType("int64", bytes))).ToString();
            }
            catch
            {
                return "0";
            }

        }

        /// <summary>
        /// Type "1" prefixes the full-backup text and "2" the incremental text, with no separator
        /// added; so "2" and "a.txt" give that text immediately followed by "a.txt". Any other type
        /// returns the name unchanged.
        /// </summary>
        private String FormatFileName(String filename, string type)
        {
            switch (type)
            {
                case "1":
                    return LocalizationUtility.GetLocalizationString("MSG_FULLBKP") + filename;
                case "2":
                    return LocalizationUtility.GetLocalizationString("MSG_INCRMTLBKP") + filename;

                default:
                    return filename;
            }
        }

        /// <summary>
        /// Opens &lt;drive path&gt;\&lt;strPortablePath&gt;, creating it first when the drive is
        /// ready; an empty drive path does nothing, and errors are swallowed.
        /// </summary>
        private void lbl_LocalBkpPath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(SelectedDrive.Path))
                {
                    string file = string.Format("{0}\\{1}",SelectedDrive.Path, Client.Utility.UserDetails.strPortablePath);

                    DriveInfo drinfo = new DriveInfo(SelectedDrive.Path);
                    if (drinfo.IsReady)
                    {
                        if (!Directory.Exists(file))
                        {
                            Directory.CreateDirectory(file);
                        }

                    }
                    else
                    {
                        // A drive that is not ready shows the cannot-access message and nothing is
                        // opened or created.
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_LOCALBKP_CANTACESS"));
                        return;
                    }

                    // Starting a process on a folder path opens it in the shell's file browser.
                    Process.Start(file);
                }
            }
            catch
            {
            }
        }
        // Update the conditions for running the backup.
        private void UpdateBackupFiles(bool bstop)
        {
            // bstop chooses the value set: stop writes "3" to the backup, Localbackup and index
            // term files and "0" to both InteractiveBackup files, while start writes "0" and "1".
            GlobalOperation objglo = new GlobalOperation();
            string user = "";

            try
            {
                objUtil.ReadUserProfile(objglo.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref user);
                objUtil.WriteintoUTF8file(objglo.sAppPath, "Localbackup_term_" + user + ".txt", bstop ? "3" : "0", true);
                objUtil.WriteintoUTF8file(objglo.sAppPath, "InteractiveBackup.txt", bstop ? "0" : "1", true);

                objUtil.WriteintoUTF8file(objglo.sAppPath, "backup_term_" + user + ".txt", bstop ? "3" : "0", true);
                objUtil.WriteintoUTF8file(objglo.sAppPath, "Localbackup_term_" + user + ".txt", bstop ? "3" : "0", true);
                // This InteractiveBackup file is named after Util.CurrentUser for the application
                // path rather than the profile user read above.
                objUtil.WriteintoUTF8file(objglo.sAppPath, "InteractiveBackup_" + Util.CurrentUser(objglo.sAppPath) + ".txt", bstop ? "0" : "1", true);
                objUtil.WriteintoUTF8file(objglo.sAppPath, "index_term_" + user + ".txt", bstop ? "3" : "0", true);

                objUtil.ReadUserProfile(objglo.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref user);
                // Both pause keys return to "0" whatever bstop is, so a paused run is never left
                // paused by a start or a stop.
                objUtil.WriteUserProfile(objglo.sAppPath + IBCOMMON + "\\" + user + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PAUSEBACKUP", "0");
                objUtil.WriteUserProfile(objglo.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", "0");

                pic_PauseResume.Image = Resources.ide_main_ico_pause;
                this.bPauseBackup = false;

                ShowBackupProgress(false);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Set Local Quota
        /// </summary>
        /// <param name="sQuota"></param>
        public void SetLocalQuota(string sQuota)
        {
            // Re-invokes itself on the UI thread when needed; the label reads "Space used : " and
            // then the quota, e.g. "Space used : 2 GB".
            try
            {
                if (lblSpaceUsed_BkpCtrl.InvokeRequired)
                {
                    this.Invoke(new QuotaUpdate(()=>{ SetLocalQuota(sQuota); }));
                    
                }
                else
                {
                    lblSpaceUsed_BkpCtrl.Text = string.Format("{0} : {1}", "Space used", sQuota);               
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// The flag is set before the InvokeRequired check, so it changes on the calling thread
        /// too; the UI thread then swaps the icon and stops or starts bkp_elapsed.
        /// </summary>
        public void PauseResumeClicked(bool bpause)
        {
            GlobalOperation objglo = new GlobalOperation();
            IDComponent.Utility.Util util = new IDComponent.Utility.Util(objglo.sLogPath, objglo.sEXEPath);

            this.bPauseBackup = bpause;
            if (this.InvokeRequired)
            {
                this.Invoke(new PauseDelegate(PauseResumeClicked), bpause);
                return;
            }
                
            if (bPauseBackup)
            {
                pic_PauseResume.Image = Resources.ide_main_ico_resume;
                bkp_elapsed.Stop();
            }
            else
            {
                pic_PauseResume.Image = Resources.ide_main_ico_pause;
                bkp_elapsed.Start();
            }
        }      
        

        /// <summary>
        /// Centres the watermark in the grid: x = width/2 - labelWidth/2 + 2 and y = height/2, so a
        /// 600x400 grid with a 200-wide label gives (202, 200).
        /// </summary>
        private void lbl_WaterMarkLocalBkpset_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (lbl_WaterMarkBkpset_BkpCtrl.Visible)
                {
                    int modwidth = (cstmdtgdBkpSetContent.Width / 2) - (lbl_WaterMarkBkpset_BkpCtrl.Width/2) + 2;
                    int modheight = cstmdtgdBkpSetContent.Height / 2;

                    lbl_WaterMarkBkpset_BkpCtrl.Location = new System.Drawing.Point(modwidth, modheight);
                    lbl_WaterMarkBkpset_BkpCtrl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clicking the watermark opens the tree view only for an unlocked online or local set; a
        /// network control never opens it here.
        /// </summary>
        private void lbl_WaterMarkLocalBkpset_Click(object sender, EventArgs e)
        {
            try
            {
                if ((BackupControlType == Util.BackupControlType.OnlineBackup && !isOnlineBkpSetLocked)
                    || (BackupControlType == Util.BackupControlType.LocalBackup && !isLocalBkpSetLocked))
                {
                    ShowLocalTreeView();
                }
            }
            catch
            {
            }
        }

        #region Event Handlers

        private void pictVisCue_Click(object sender, EventArgs e)
        {
        }

        private void timer_Demo_Tick(object sender, EventArgs e)
        {
        }

        private void Panels_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raises RefreshQuotaClicked when subscribed; any exception is traced with the handler
        /// name.
        /// </summary>
        private void pic_RefreshSpace_Click(object sender, EventArgs e)
        {
            try
            {
                if (RefreshQuotaClicked != null)
                {
                    RefreshQuotaClicked();
                }
            }
            catch (Exception x)
            {
                objUtil.Write_Trace("LocalBackup.pic_RefreshSpace_Click: " + x.Message);
            }
        }
        #endregion

        /// <summary>
        /// Shows the local restore tab through ShowRestoreTabLocal with null arguments, after the
        /// same stopped-service guard the backup button uses.
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            if (IDComponent.Utility.Util.IsServiceStopped())
            {
                if (this.HandleServiceStopped != null)
                    HandleServiceStopped(this, new EventArgs());
                return;
            }

            if (ShowRestoreTabLocal != null)
                ShowRestoreTabLocal(this, null);
        }
    }
}
