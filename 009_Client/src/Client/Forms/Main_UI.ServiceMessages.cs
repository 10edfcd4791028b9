/*
 * Routes messages and events from the backup service's TCP link into the main window.
 * Instance_MessageReceived re-enters itself on the UI thread, stops waittimer and clears
 * serveractivecalls, then branches. A message whose Type is BackupRestoreResult closes out a
 * backup, restore or disk-image run and resets the form's running and progress flags; it shows
 * summary or outcome dialogs only when the profile stored in the INI file and the user name match
 * the current ones. Any other message is matched by runtime type to pause, stop, schedule,
 * backup-set, enumeration-statistics or account commands. The close and service-stop handlers end
 * whichever operation is still marked running.
 */
#region Using directives
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Drawing.Text;
using System.Management;
using System.Security.Principal;
using Microsoft.Win32;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Microsoft.CSharp;



using Client;
using Client.Forms;
using Client.Utility;
using IDComponent;
using IDComponent.TCP;
using UserControls;
using UserControls.Utility;
using IDComponent.Utility;
using Backup.Controls;
#endregion

namespace Client.Forms
{
    public partial class Main_UI : Form
    {
        #region MessageReceived handler
        /// <summary>
        /// Handles one incoming TCPMessage. Only messages whose Type is BackupRestoreResult enter
        /// the first branch. Every other message, including one of Type Progress after its status
        /// update, goes on to the chain of runtime type checks below, so a new message class needs
        /// its own else-if there.
        /// </summary>
        void Instance_MessageReceived(object sender, TCPMessage message)
        {
            try
            {
                // Invoke runs this same method synchronously on the thread that owns the form,
                // with the same sender and message, so every control access below happens on the
                // UI thread and the caller waits until it finishes.
                if (this.InvokeRequired)
                    this.Invoke(new MessageReceivedEventHandler(Instance_MessageReceived), new object[] { sender, message });
                else
                {
                    // Any received message counts as a reply from the service: the wait timer is
                    // stopped and the pending-call set is emptied before the message is even
                    // inspected.
                    waittimer.Stop();
                    serveractivecalls.Clear();
                    if (message.Type == MessageType.Progress)
                    {
                        // If the object is not a ProgressResponse, the as-cast yields null and
                        // BackupRestoreStatusChanged receives null.
                        TCPMessage o = message as ProgressResponse;
                        BackupRestoreStatusChanged(o as ProgressResponse);
                    }
                    if (message.Type == MessageType.BackupRestoreResult)
                    {
                        // Type says BackupRestoreResult, but the object may be another class, such
                        // as the ChkdskOpMessage checked below, so the runtime type is tested
                        // before the cast.
                        if (message is BackupRestoreResult)
                        {
                            BackupRestoreResult bckuprestoreresult = message as BackupRestoreResult;

                            // sProfileNameInSettings starts empty and is filled with
                            // AppProfileUser from the INI file under sAppPath + IBCOMMON. Later
                            // dialog decisions compare it with the current profile, so results for
                            // another profile raise no dialog here.
                            string sProfileNameInSettings = "";
                            // A fresh GlobalOperation and Util are built for each result; this
                            // local objUtil hides the form-level member of the same name only
                            // inside this block.
                            GlobalOperation m_GobalOp = new GlobalOperation();
                            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(m_GobalOp.sLogPath, m_GobalOp.sEXEPath);
                            string sSessionFile = null;
                            objUtil.ReadUserProfile(m_GobalOp.sAppPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, @"AppProfileUser", ref sProfileNameInSettings);
                            // OpType is matched case-insensitively against "Backup" and "Restore",
                            // but the disk-image types below are matched exactly against enum
                            // names.
                            if (String.Compare(bckuprestoreresult.OpType, "Backup", true) == 0)
                            {
                                // Once any backup result arrives, the MPC setting becomes editable
                                // again, before the success or failure routine runs.
                                settingsControl.IsMPCEditable = true;
                                if (bckuprestoreresult.Result == true)
                                {
                                    BckupSuccessful(bckuprestoreresult.Errors);
                                }
                                else
                                {
                                    BackupRestoreUnsuccessful(bckuprestoreresult.Errors);
                                }
                                // Scheduled and local backups mark every backup control as
                                // stopped, unless the backup was refused with BKP_UNDERWAY
                                // because another backup is still running.
                                if ((bckuprestoreresult.IsSchedule == true || bckuprestoreresult.IsLocalBackup == true) && bckuprestoreresult.Errors != BACKUP_ERROR_CODE.BKP_UNDERWAY.ToString())
                                {
                                    bckupstopped = true;
                                    diskImageForm.DiskImageControl.BckupStopped = true;
                                    OnlineBackupControl.BckupStopped(true);
                                    NetworkBackupControl.BckupStopped(true);
                                    LocalBackupControl.BckupStopped(true);
                                }

                                // A BKP_UNDERWAY refusal returns here, before the session path,
                                // end routines and flag resets, so the state of the backup that is
                                // still running is left untouched.
                                if (bckuprestoreresult.Errors == BACKUP_ERROR_CODE.BKP_UNDERWAY.ToString())
                                {
                                    return;
                                }

                                // Example: ProfileName "P1" and SessionFile "s.log" give sLogPath
                                // + IBCOMMON + "\P1\Session\Backup\s.log", the file the summary
                                // dialog reads.
                                sSessionFile = m_GobalOp.sLogPath + IBCOMMON + @"\" + bckuprestoreresult.ProfileName + @"\Session\Backup\" +
                                    bckuprestoreresult.SessionFile;
                                if (bckuprestoreresult.IsLocalBackup == true)
                                {
                                    // Local backups end through LocalBackupEnd and set
                                    // IsLocalBackupComplete; the progress panel is hidden before
                                    // the summary decision.
                                    LocalBackupEnd();
                                    m_OperComplete.IsLocalBackupComplete = true;

                                    pnl_BkpMainUI_Progress.Hide();
                                    string sBlockBackupSummary = string.Empty;
                                    // BlockLocalSummary works as a one-shot switch: the value "1"
                                    // suppresses the summary once.
                                    objUtil.ReadUserProfile(m_GobalOp.sAppPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "BlockLocalSummary", ref sBlockBackupSummary);
                                    // The summary shows only when the switch is not "1", the INI
                                    // profile equals the stripped current profile, the run was not
                                    // scheduled and the user names match ignoring case; all four
                                    // must hold.
                                    if (sBlockBackupSummary != "1" && sProfileNameInSettings == IDComponent.Utility.Util.StripSpecialChars(m_GobalOp.sprofilename) &&
                                        bckuprestoreresult.IsSchedule == false && String.Compare(bckuprestoreresult.UserName, m_GobalOp.sUsername, true) == 0)
                                    {
                                        ShowBackupSummaryMessageBox(sSessionFile, true);
                                    }
                                    else
                                    {
                                        // Whenever the summary is not shown, the switch is reset
                                        // to "0". Example: BlockLocalSummary "1" takes this branch
                                        // and writes "0", so the next manual local backup for the
                                        // same profile and user shows its summary.
                                        objUtil.WriteUserProfile(m_GobalOp.sAppPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "BlockLocalSummary", "0");
                                    }
                                    // Scheduled runs hide the schedule panel whether or not a
                                    // summary was shown.
                                    if (bckuprestoreresult.IsSchedule == true)
                                    {
                                        pnl_SchBackup.Hide();
                                    }
                                }
                                else
                                {
                                    // Every backup that is not local ends through BackupEnd and
                                    // clears bBackupIsRunning.
                                    BackupEnd();
                                    bBackupIsRunning = false;
                                    // Unlike the local branch, this compares the profile against
                                    // the unstripped sprofilename, the form in which
                                    // Main_UI_Activated stores it when the window is activated.
                                    if ((sProfileNameInSettings == m_GobalOp.sprofilename && bckuprestoreresult.IsSchedule == false)
                                        && String.Compare(bckuprestoreresult.UserName, m_GobalOp.sUsername, true) == 0)
                                    {
                                        ShowBackupSummaryMessageBox(sSessionFile, true);
                                    }
                                    if (bckuprestoreresult.IsSchedule == true)
                                    {
                                        pnl_SchBackup.Hide();
                                    }
                                }
                                // These resets run for local and non-local backups alike, and only
                                // when the result was not BKP_UNDERWAY.
                                bBackupShowProgreesPanel = false;
                                bShowBckupProgressClicked = false;
                                bckuprunningforprofile = string.Empty;
                                // The substring test means any error text containing this phrase
                                // triggers a logoff. The account is logged off and a
                                // RemoteManageStopCommand for the user and profile is sent. The
                                // return then skips the private-key check.
                                if (bckuprestoreresult.Errors.Contains("replaced by another computer"))
                                {
                                    objUtil.Write_Trace("Backup is failed logging off from account due to invalid device-id");
                                    LogOffFromAccount();
                                    TCPClientWrapper.Instance.SendMessage(new RemoteManageStopCommand(m_GobalOp.sUsername, m_GobalOp.sprofilename, String.Empty));
                                    return;
                                }
                                // Unlike the substring test above, this needs the exact error
                                // text. The user is told, then ShowPrivateKeyScreen opens with a
                                // new Login and the stored user name and password.
                                if (bckuprestoreresult.Errors == "Private key verification failed")
                                {
                                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"), string.Empty);
                                    objUtil.Write_Trace("Backup failed logging off from account due to private key verification failure");
                                    ShowPrivateKeyScreen(new Login(), m_GobalOp.sUsername, m_GobalOp.sPassword, false, true);
                                    return;
                                }
                            }
                            else if (String.Compare(bckuprestoreresult.OpType, "Restore", true) == 0)
                            {
                                // Restore sessions sit under Session\Restore instead of
                                // Session\Backup, with the same profile and file-name layout.
                                sSessionFile = m_GobalOp.sLogPath + IBCOMMON + @"\" + bckuprestoreresult.ProfileName + @"\Session\Restore\" +
                                    bckuprestoreresult.SessionFile;
                                // RestoreEnd and the running flag are cleared before any dialog,
                                // for success and failure alike.
                                RestoreEnd();
                                bRestoreIsRunning = false;
                                // This branch needs Result true, the INI profile equal to the
                                // stripped current profile and matching user names. When any of
                                // the three fails the else branch runs, so a successful restore
                                // for another profile or user is also passed to
                                // BackupRestoreUnsuccessful.
                                if (bckuprestoreresult.Result == true && (sProfileNameInSettings == IDComponent.Utility.Util.StripSpecialChars(m_GobalOp.sprofilename)) && (String.Compare(bckuprestoreresult.UserName, m_GobalOp.sUsername, true) == 0))
                                {
                                    if (bckuprestoreresult.IsSchedule == false)
                                    {
                                        // false selects the restore form of the summary built from
                                        // sSessionFile.
                                        ShowBackupSummaryMessageBox(sSessionFile, false);
                                        // Both the manual and the scheduled paths hide the restore
                                        // controls for a dedup server or an optimized DB.
                                        if (IsTrashSearch && (UtilDedup.Instance.IsDedupServer || Client.Utility.UserDetails.IsOptimizedDB))
                                        {
                                            RestoreRelatedControlsVisibility(false);
                                        }
                                    }
                                    else
                                    {
                                        // Scheduled restores show no summary; only the schedule
                                        // panel is hidden.
                                        pnl_SchBackup.Hide();
                                        if (IsTrashSearch && (UtilDedup.Instance.IsDedupServer || Client.Utility.UserDetails.IsOptimizedDB))
                                        {
                                            RestoreRelatedControlsVisibility(false);
                                        }
                                    }
                                }
                                else
                                {
                                    // The error string goes to the same failure routine used for
                                    // failed backups.
                                    BackupRestoreUnsuccessful(bckuprestoreresult.Errors);
                                    // IsTrashSearch together with a dedup server or an optimized
                                    // DB hides the restore controls here as on the success paths,
                                    // so all three outcomes leave them in the same state.
                                    if (IsTrashSearch)
                                    {
                                        if (UtilDedup.Instance.IsDedupServer || Client.Utility.UserDetails.IsOptimizedDB)
                                        {
                                            RestoreRelatedControlsVisibility(false);
                                        }
                                    }
                                }
                                // Restore progress flags and the running profile are reset on
                                // every restore result; restores have no BKP_UNDERWAY early exit.
                                bRestoreShowProgreesPanel = false;
                                bShowRestProgressClicked = false;
                                restrunningforprofile = string.Empty;
                                // Same device-replacement check as for backups; it is the last
                                // step of this branch, so no return follows.
                                if (bckuprestoreresult.Errors.Contains("replaced by another computer"))
                                {
                                    objUtil.Write_Trace("Restore is failed logging off from account due to invalid device-id");
                                    LogOffFromAccount();
                                    TCPClientWrapper.Instance.SendMessage(new RemoteManageStopCommand(m_GobalOp.sUsername, m_GobalOp.sprofilename, String.Empty));
                                }
                            }
                            else if (bckuprestoreresult.OpType == OpType.DiskImage.ToString() ||  bckuprestoreresult.OpType == OpType.BMR_ExternalDiskImage.ToString() || bckuprestoreresult.OpType == OpType.BMR_BootableDiskImage.ToString())
                            {
                                // Covers the three disk-image types, matched case-sensitively
                                // against the enum names. A BKP_UNDERWAY refusal ends nothing and
                                // only sets ShowResult to false on the disk image control.
                                if (bckuprestoreresult.Errors != BACKUP_ERROR_CODE.BKP_UNDERWAY.ToString())
                                {

                                    // A plain disk image marks the backup controls as stopped and
                                    // resets bDiskImageRunning to None. DiskImageEnd is skipped
                                    // while the disk image control reports Launched.
                                    if (bckuprestoreresult.OpType == OpType.DiskImage.ToString())
                                    {
                                        bckupstopped = true;
                                        diskImageForm.DiskImageControl.BckupStopped = true;
                                        OnlineBackupControl.BckupStopped(true);
                                        OnlineBackupControl.bDiskImageRunning = DiskImageOpType.None;
                                        if (!diskImageForm.DiskImageControl.Launched)
                                        {
                                            DiskImageEnd();
                                        }
                                        pnl_DiskImgProgress.Hide();
                                        bShowDiskImgProgressClicked = false;
                                    }

                                    else if (bckuprestoreresult.OpType == OpType.BMR_ExternalDiskImage.ToString())
                                    {
                                        // An external-disk restore always ends through
                                        // DiskImageEnd first, whatever the result.
                                        DiskImageEnd();
                                        if (bckuprestoreresult.Result == true && !String.IsNullOrEmpty(bckuprestoreresult.Contents))
                                        {
                                            // Contents holds one entry per line: first an image
                                            // file path, then a target drive. Example:
                                            // "C:\img\a.vhd\r\nE:\r\n" splits on "\n" into
                                            // "C:\img\a.vhd\r" and "E:\r", and TrimEnd then drops
                                            // the trailing "\r" from each.
                                            String[] SplitArr = bckuprestoreresult.Contents.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

                                            try
                                            {
                                                // FileInfo.Length throws FileNotFoundException for a
                                                // missing file. The inner catch logs the failure
                                                // with the raw entry, and the handler continues to
                                                // the drive check.
                                                FileInfo fileInfo = new FileInfo(SplitArr[0].TrimEnd(new char[] { '\r', '\n' }));
                                                long fileinfo = fileInfo.Length;
                                            }
                                            catch (Exception e)
                                            {
                                                objUtil.Write_Trace("Restore: FileInfo failed due to: " + e.Message);
                                                objUtil.Write_Trace("Restore: FileInfo failed due to: " + e.Message + " SplitArr[0] value: " + SplitArr[0]);
                                            }

                                            // DriveInfo takes the second entry as the drive. With
                                            // fewer than two entries, the index throws and the
                                            // outer catch logs it, skipping the panel reset below.
                                            DriveInfo targetdriveInfo = new DriveInfo(SplitArr[1].TrimEnd(new char[] { '\r', '\n' }));

                                            // IsReady decides the message: a ready target drive
                                            // counts as success, otherwise the restore is reported
                                            // as terminated.
                                            if (targetdriveInfo.IsReady)
                                            {
                                                // Either message appears only for the profile stored
                                                // in the INI file.
                                                if (sProfileNameInSettings == IDComponent.Utility.Util.StripSpecialChars(m_GobalOp.sprofilename))
                                                {
                                                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("DISKIMG_RST_SUCCESS"), ELMERAIDRIVE);
                                                }
                                            }
                                            else
                                            {
                                                if (sProfileNameInSettings == IDComponent.Utility.Util.StripSpecialChars(m_GobalOp.sprofilename))
                                                {
                                                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("DISKIMG_RST_TERMINATE"), ELMERAIDRIVE);
                                                }
                                            }

                                        }
                                        // For an external-disk restore, the progress panel and its
                                        // click flag are reset whatever the outcome.
                                        pnl_DiskImgProgress.Hide();
                                        bShowDiskImgProgressClicked = false;
                                    }

                                    else if (bckuprestoreresult.OpType == OpType.BMR_BootableDiskImage.ToString())
                                    {
                                        // The bootable-restore status comes from four keys in
                                        // section DiskRestore of diskrestore.ini under sAppPath +
                                        // IBCOMMON, all read before any check.
                                        string sSysPartitionRestore = string.Empty;
                                        string sBCDStatus = string.Empty;
                                        string sDiskClean = string.Empty;
                                        string sExternalDrive = string.Empty;
                                        objUtil.ReadUserProfile(m_GobalOp.sAppPath + IBCOMMON + @"\", "diskrestore.ini", "DiskRestore", "DiskCleanStatus", ref sDiskClean);
                                        objUtil.ReadUserProfile(m_GobalOp.sAppPath + IBCOMMON + @"\", "diskrestore.ini", "DiskRestore", "SystemPartitionRestoreStatus", ref sSysPartitionRestore);
                                        objUtil.ReadUserProfile(m_GobalOp.sAppPath + IBCOMMON + @"\", "diskrestore.ini", "DiskRestore", "BcdBootStatus", ref sBCDStatus);
                                        objUtil.ReadUserProfile(m_GobalOp.sAppPath + IBCOMMON + @"\", "diskrestore.ini", "DiskRestore", "IsExternalDrive", ref sExternalDrive);
                                        // The checks run in the order disk clean, boot files,
                                        // system partition; only the first "failure" is reported,
                                        // and that branch ends the disk image. Example:
                                        // DiskCleanStatus "success" with both other statuses
                                        // "failure" shows only the boot-files message.
                                        if (sDiskClean == "failure")
                                        {
                                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_RESTORE_DISK_CLEAN_FAILED"), ELMERAIDRIVE);
                                            DiskImageEnd();
                                        }
                                        else if (sBCDStatus == "failure")
                                        {
                                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_RESTORE_BOOTFILES_COPY_FAILED"), ELMERAIDRIVE);
                                            DiskImageEnd();
                                        }
                                        else if (sSysPartitionRestore == "failure")
                                        {
                                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_RESTORE_MBRGPT_RESTORE_FAILED"), ELMERAIDRIVE);
                                            DiskImageEnd();
                                        }
                                        else if (bckuprestoreresult.Result == true && !String.IsNullOrEmpty(bckuprestoreresult.Contents))
                                        {
                                            // Same line layout as in the external case, but only
                                            // the second entry, the target drive, is used here.
                                            // This success path does not call DiskImageEnd; only
                                            // the panel below is hidden.
                                            String[] SplitArr = bckuprestoreresult.Contents.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

                                            DriveInfo targetdriveInfo = new DriveInfo(SplitArr[1].TrimEnd(new char[] { '\r', '\n' }));

                                            if (targetdriveInfo.IsReady)
                                            {
                                                if (sProfileNameInSettings == IDComponent.Utility.Util.StripSpecialChars(m_GobalOp.sprofilename))
                                                {
                                                    string sSysPartitionType = string.Empty;
                                                    string sMessage = string.Empty;
                                                    // SystemPartitionType, read from the same INI
                                                    // section, picks the success text.
                                                    objUtil.ReadUserProfile(m_GobalOp.sAppPath + IBCOMMON + @"\", "diskrestore.ini", "DiskRestore", "SystemPartitionType", ref sSysPartitionType);
                                                    // "MBR" gives the legacy-mode text and "GPT" the
                                                    // UEFI-mode text, each in its external variant when
                                                    // IsExternalDrive is "true" in any letter case. Any
                                                    // other type leaves sMessage empty, and it is still
                                                    // shown.
                                                    if (sSysPartitionType == "MBR")
                                                    {
                                                        sMessage = sExternalDrive.ToLower() == "true" ? LocalizationUtility.GetLocalizedMessage("MSG_RESTORE_SUCCESS_LEGACY_MODE_EXTERNAL") : LocalizationUtility.GetLocalizedMessage("MSG_RESTORE_SUCCESS_LEGACY_MODE");
                                                    }
                                                    else if (sSysPartitionType == "GPT")
                                                    {
                                                        sMessage = sExternalDrive.ToLower() == "true" ? LocalizationUtility.GetLocalizedMessage("MSG_RESTORE_SUCCESS_UEFI_MODE_EXTERNAL") : LocalizationUtility.GetLocalizedMessage("MSG_RESTORE_SUCCESS_UEFI_MODE");
                                                    }
                                                    MessageBoxForm.Show(sMessage, ELMERAIDRIVE);
                                                }
                                            }
                                            else
                                            {
                                                if (sProfileNameInSettings == IDComponent.Utility.Util.StripSpecialChars(m_GobalOp.sprofilename))
                                                {
                                                    string sTermStatus = string.Empty;
                                                    // When the target drive is not ready,
                                                    // sch_term_diskimg.txt under sAppPath is read to
                                                    // choose between a cancelled run and an interrupted
                                                    // one.
                                                    objUtil.ReadUTF8file(m_GobalOp.sAppPath, "sch_term_diskimg.txt", ref sTermStatus, -1);
                                                    // Only a trimmed value of "3" chooses the cancelled
                                                    // message; any other content, an empty file
                                                    // included, chooses the abruptly-terminated one.
                                                    if (sTermStatus.Trim() == "3")
                                                    {
                                                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_RESTORE_OPERATION_CANCELLED"), ELMERAIDRIVE);
                                                    }
                                                    else
                                                    {
                                                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_RESTORE_OPERATION_ABRUPTLY_TERMINATED"), ELMERAIDRIVE);
                                                    }
                                                }
                                            }

                                        }
                                        else
                                        {
                                            // Reached when Result is false or Contents is empty.
                                            // DiskImageEnd runs, and for the current profile the
                                            // same termination-status file chooses between the
                                            // cancelled and abruptly-terminated messages.
                                            DiskImageEnd();
                                            if (sProfileNameInSettings == IDComponent.Utility.Util.StripSpecialChars(m_GobalOp.sprofilename))
                                            {
                                                string sTermStatus = string.Empty;
                                                objUtil.ReadUTF8file(m_GobalOp.sAppPath, "sch_term_diskimg.txt", ref sTermStatus, -1);
                                                if (sTermStatus.Trim() == "3")
                                                {
                                                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_RESTORE_OPERATION_CANCELLED"), ELMERAIDRIVE);
                                                }
                                                else
                                                {
                                                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_RESTORE_OPERATION_ABRUPTLY_TERMINATED"), ELMERAIDRIVE);
                                                }
                                            }
                                        }
                                        // Every bootable-restore outcome ends with the progress
                                        // panel hidden and its click flag cleared.
                                        pnl_DiskImgProgress.Hide();
                                        bShowDiskImgProgressClicked = false;
                                    }
                                }
                                else if (bckuprestoreresult.Errors == BACKUP_ERROR_CODE.BKP_UNDERWAY.ToString())
                                {
                                    diskImageForm.DiskImageControl.ShowResult = false;
                                }
                            }
                        }

                        // This check sits inside the BackupRestoreResult-Type branch, so a
                        // ChkdskOpMessage is seen only when its Type is BackupRestoreResult. When
                        // bShow is false, the disk image is ended.
                        if (message is ChkdskOpMessage && !(message as ChkdskOpMessage).bShow)
                        {
                            DiskImageEnd();
                        }
                    }
                    else if (message is TCPCommand)
                    {
                        TCPCommand command = message as TCPCommand;
                        // Command values not listed here pass through with no effect.
                        switch (command.Command)
                        {
                            case Commands.BackupStopPauseCmd:
                                // "0" means resume; any other content, null included, pauses. The
                                // form and OnlineBackupControl both receive the new state.
                                if (command.Contents == "0")
                                {
                                    bPauseBackup = false;
                                }
                                else
                                {
                                    bPauseBackup = true;
                                }

                                PauseResumeClicked(bPauseBackup);
                                OnlineBackupControl.PauseResumeClicked(bPauseBackup);
                                break;
                            case Commands.BackupShowProgress:
                                TCPServer.WriteLog("ShowProgress Recieved");
                                bShowProgressRecieved = true;
                                break;
                            case Commands.OperationCompleted:
                                // Removes the call id carried in Contents from the pending set
                                // when present, then stops the wait timer.
                                if (serveractivecalls.Contains(command.Contents))
                                {
                                    serveractivecalls.Remove(command.Contents);
                                }
                                waittimer.Stop();
                                break;
                            case Commands.OperationStarted:
                                // Only the content "1" clears both stop-clicked flags; any other
                                // value leaves them as they are.
                                if (command.Contents == "1")
                                {
                                    bbkpstopclicked = false;
                                    breststopclicked = false;
                                }
                                break;
                            case Commands.RestartApp:
                                // The restart is requested before this instance closes.
                                IDComponent.Utility.Util.RestartApp();
                                ApplicationClose();
                                break;
                            case Commands.ShowWindow:
                                // Restores a minimized window, then raises it with SetForeGround.
                                WindowState = FormWindowState.Normal;
                                SetForeGround();
                                break;
                            case Commands.RefreshuserExclist:
                                UpdateTreeForExclude();
                                break;
                            case Commands.BackupsetFileMap:
                                // All three backup controls reload before ShowNetworkControl
                                // checks the mapped-drive set.
                                OnlineBackupControl.ReloadBackupSet();
                                NetworkBackupControl.ReloadBackupSet();
                                LocalBackupControl.ReloadBackupSet();
                                ShowNetworkControl();
                                break;
                            case Commands.ShowSettingsScreen:
                                tab_MainTabCntrl.SelectedTab = Settingstabpage;
                                break;
                            case Commands.SaveCDPSettings:
                                settingsControl.SaveCDPSettings();
                                break;
                            case Commands.ChangeLocalBackupLocation:
                                // Contents carries the new local backup location.
                                OnlineBackupControl.UpdateLocalBackupLocation(command.Contents);
                                break;
                            case Commands.ArchiveCleanupDBRecreationStatus:
                                MessageBoxForm.Show("Archive Cleanup Database Recreation Completed Successfully!", "Success", MessageBoxFormButtons.OK);
                                break;
                        }
                    }
                    else if (message is PauseCommand)
                    {
                        PauseCommand PCommand = message as PauseCommand;
                        PauseType pause = PCommand.Pausetype;
                        // PauseType values not listed here are ignored.
                        switch (pause)
                        {
                            case PauseType.BkpStopPauseCmd:
                            case PauseType.NwBkpStopPauseCmd:
                                // Online and network pause commands update the form's bPauseBackup
                                // flag and both pause handlers.
                                if (PCommand.Contents == "0")
                                {
                                    bPauseBackup = false;
                                }
                                else
                                {
                                    bPauseBackup = true;
                                }
                                PauseResumeClicked(bPauseBackup);
                                OnlineBackupControl.PauseResumeClicked(bPauseBackup);
                                break;
                            case PauseType.LocalBkpStopPauseCmd:
                            case PauseType.CDPLocalBkpStopPauseCmd:

                                // Local and CDP pause commands only update OnlineBackupControl;
                                // bPauseBackup keeps its value.
                                bool bPauseStatus = false;
                                if (PCommand.Contents == "0")
                                {
                                    bPauseStatus = false;
                                }
                                else
                                {
                                    bPauseStatus = true;
                                }
                                OnlineBackupControl.PauseResumeClicked(bPauseStatus);
                                break;
                        }
                    }
                    else if (message is BackupSetChangedFromContextMenu)
                    {
                        // Nothing changes on screen; the message is only traced.
                        Write_Trace("[Identifier]: BackupSetChangedFromContextMenu received");
                    }
                    else if (message is BkpRestStopCommand)
                    {
                        BkpRestStopCommand BRStopCommand = message as BkpRestStopCommand;
                        if (BRStopCommand != null)
                        {
                            // IsBackup chooses which flag to set; Contents "1" sets it and any
                            // other value clears it. OperationStarted with "1" clears both flags
                            // again.
                            if (BRStopCommand.IsBackup == true)
                            {
                                if (BRStopCommand.Contents == "1")
                                {
                                    bbkpstopclicked = true;
                                }
                                else
                                {
                                    bbkpstopclicked = false;
                                }
                            }
                            else
                            {
                                if (BRStopCommand.Contents == "1")
                                {
                                    breststopclicked = true;
                                }
                                else
                                {
                                    breststopclicked = false;
                                }
                            }
                        }
                    }
                    else if (message is RemoteManageSchCommand)
                    {
                        // Keeps the current set name when there is one and otherwise falls back to
                        // DEFAULT_BKPSET, so ReadSchData always has a set to load.
                        string strCurBkpsetname = schControl.CurrentBackupsetName;
                        if (!string.IsNullOrEmpty(strCurBkpsetname))
                            schControl.CurrentBackupsetName = strCurBkpsetname;
                        else
                            schControl.CurrentBackupsetName = DEFAULT_BKPSET;
                        schControl.ReadSchData(false, true);
                    }
                    else if (message is RemoteManageBkpSetCommand)
                    {
                        RemoteManageBkpSetCommand BKPCommand = message as RemoteManageBkpSetCommand;
                        // A named set is loaded; with no name, Contents goes to the local backup
                        // control for a refresh.
                        if (!string.IsNullOrEmpty(BKPCommand.BackupSetName))
                            LoadBackupSet(BKPCommand.BackupSetName);
                        else
                            LocalBackupControl.RefreshLocalBackupControls(BKPCommand.Contents);
                    }
                    else if (message is RemoteManageSettingsCommand)
                    {
                        settingsControl.Launch();
                    }
                    else if (message is RemoteManageRestoreCommand)
                    {
                        RemoteManageRestoreCommand RestCommand = message as RemoteManageRestoreCommand;
                        RefreshRestoreControls(RestCommand.RefreshAll);
                    }
                    else if (message is RemoteManageStatusCommand)
                    {
                        RemoteManageStatusCommand RSCommand = message as RemoteManageStatusCommand;
                        // Disconnects only when Contents contains "block", its value attribute
                        // reads "1" and the command targets the signed-in profile. The form-level
                        // objUtil is used here, since the local one exists only in the result
                        // branch.
                        if (RSCommand.Contents.Contains("block") && IDComponent.Utility.Util.GetAttributeValue("value=\"", RSCommand.Contents) == "1" &&
                            RSCommand.ProfileName == Client.Utility.UserDetails.GetUserDetailsObj().sProfilename)
                        {
                            // Before disconnecting, restoreCount is reset and Set2FAValue stores
                            // "1" for the command's user.
                            restoreCount = 0;
                            objUtil.Set2FAValue(RSCommand.UserName, "1");
                            DisconnectUser();
                        }
                    }
                    else if (message is RemoteManagBkpsetNameCommand)
                    {
                        RemoteManagBkpsetNameCommand BckpNameCommand = message as RemoteManagBkpsetNameCommand;
                        // An added set reloads all sets. Otherwise Contents names the set whose
                        // schedule record and backup-set entry are removed, schedule first.
                        if (BckpNameCommand.IsBkpsetAdd)
                        {
                            OnlineBackupControl.ReloadBackupSet();
                        }
                        else
                        {
                            schControl.RemoveSchRecord(BckpNameCommand.Contents);
                            OnlineBackupControl.RemoveBackupSet(BckpNameCommand.Contents);
                        }
                    }
                    else if (message is BackupEnumerationStats)
                    {
                        BackupEnumerationStats BckpEnumStats = message as BackupEnumerationStats;
                        // Counts and sizes are passed as strings, together with the MFT scanning
                        // flag and folder name.
                        OnlineBackupControl.UpdateEnumerationTotalStatistics(
                            BckpEnumStats.Contents, BckpEnumStats.FileCount.ToString(), BckpEnumStats.FileSize.ToString(),
                            BckpEnumStats.IsMFTScanningProgressData, BckpEnumStats.MFTFileFolderName);
                    }
                    else if (message is BackupSetDetailsResponse)
                    {
                        BackupSetDetailsResponse BackupsetCountUpdate = message as BackupSetDetailsResponse;

                        // Each set in BkpSetDetails gets its totals, with the MFT arguments set to
                        // false and empty.
                        foreach (KeyValuePair<string, BackupSetEnumData> bkpSet in BackupsetCountUpdate.BkpSetDetails)
                        {
                            OnlineBackupControl.UpdateEnumerationTotalStatistics(
                                bkpSet.Key, bkpSet.Value.TotalFileCount.ToString(), bkpSet.Value.TotalFileSize.ToString(), false, string.Empty);
                        }
                    }
                    else if (message is BackupSetEnumOperationStatusMessage)
                    {
                        BackupSetEnumOperationStatusMessage enumStatus = message as BackupSetEnumOperationStatusMessage;
                        if (enumStatus != null)
                        {
                            OnlineBackupControl.UpdateEnumerationStatus(enumStatus.BackupSetName, enumStatus.Status);
                        }
                    }
                    else if (message is RemoteManageLockCommand)
                    {
                        RemoteManageLockCommand dedupOnOff = message as RemoteManageLockCommand;
                        UpdateRemoteManageLockSettings(dedupOnOff.UserName);
                    }
                    else if (message is RemoteManagArchiveCleanupCommand)
                    {
                        RemoteManagArchiveCleanupCommand archiveCleanup = message as RemoteManagArchiveCleanupCommand;
                        OnlineBackupControl.UpdateArchiveCleanup(archiveCleanup.Contents);
                    }
                    else if (message is UpdateEnumerationStatistics)
                    {
                        UpdateEnumerationStatistics updateEnumStatistics = message as UpdateEnumerationStatistics;
                        // Statistics updates and clears act only on a dedup server; on any other
                        // server they are dropped.
                        if (updateEnumStatistics != null && UtilDedup.Instance.IsDedupServer)
                        {
                            OnlineBackupControl.UpdateEnumerationStatistics(updateEnumStatistics.UserName, updateEnumStatistics.BackupSetName);
                        }
                    }
                    else if (message is ClearEnumerationStatistics)
                    {
                        ClearEnumerationStatistics clearStats = message as ClearEnumerationStatistics;
                        if (clearStats is ClearEnumerationStatistics && UtilDedup.Instance.IsDedupServer)
                        {
                            OnlineBackupControl.ClearEnumerationStatistics();
                        }
                    }
                    else if (message is StartAutoBkpTimerMessage)
                    {
                        StartAutoBkpTimerMessage startBkpTimerMessage = message as StartAutoBkpTimerMessage;
                        if (startBkpTimerMessage != null)
                        {
                            // WaitingTime starts the pending-backup notification timer on the
                            // online control.
                            OnlineBackupControl.StartBkpPendingNotifyTimer(startBkpTimerMessage.WaitingTime);
                        }
                    }
                    else if (message is StopAutoBkpTimerMessage)
                    {
                        StopAutoBkpTimerMessage stopBkpTimerMessage = message as StopAutoBkpTimerMessage;
                        // The notification stops only when the message names the set held in
                        // m_CurrentBackupSet.
                        if (stopBkpTimerMessage != null && m_CurrentBackupSet == stopBkpTimerMessage.BackupsetName)
                        {
                            OnlineBackupControl.StopBkpPendingNotification();
                        }
                    }
                    else if (message is ArchiveCleanupDBRecreationStatusResponse)
                    {
                        ArchiveCleanupDBRecreationStatusResponse dBRecreationStatus = message as ArchiveCleanupDBRecreationStatusResponse;

                        // A new GlobalOperation supplies the signed-in user. The user name must
                        // match exactly, letter case included, and this code only ever makes the
                        // menu item visible.
                        GlobalOperation objGlobalOperation = new GlobalOperation();
                        if (dBRecreationStatus.Response.IsEnabled && objGlobalOperation.sUsername == dBRecreationStatus.Response.UserName)
                        {
                            mnu_RecreateDB.Visible = true;
                        }
                    }
                    else if (message is RemoteManageAdoptionRequestCommand)
                    {
                        RemoteManageAdoptionRequestCommand AdoptionRequestCommand = message as RemoteManageAdoptionRequestCommand;
                        // An adoption request for the current user logs the account off; requests
                        // for other users are ignored.
                        if (AdoptionRequestCommand.UserName == Client.Utility.UserDetails.GetUserDetailsObj().sUsername)
                        {
                            LogOffFromAccount();
                        }
                    }
                    else if (message is SnapshotFolderStatsMessage)
                    {
                        SnapshotFolderStatsMessage folderStatsMessage = message as SnapshotFolderStatsMessage;

                        objUtil.Write_Trace("Backup Stats recieved for Permission Denied folders.");
                        // Permission-denied folder stats reload both the local and online
                        // controls, and only for the current profile.
                        if (folderStatsMessage != null && folderStatsMessage.ProfileName == Client.Utility.UserDetails.GetUserDetailsObj().sProfilename)
                        {
                            LocalBackupControl.ReloadBackupSetForPermissionDenied(folderStatsMessage.snapshotFolderStats);
                            OnlineBackupControl.ReloadBackupSetForPermissionDenied(folderStatsMessage.snapshotFolderStats);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception in the handler is logged and swallowed, so it never leaves this
                // method.
                TCPServer.WriteLog("Main_UI message recieved exception :" + ex.ToString() + Environment.NewLine);
            }

        }
        #endregion
        #region Private Methods
        
        /// <summary>
        /// Builds the mapped-drive set name from "MappedDriveBackupSet_Online_" plus the stripped
        /// current profile name and reads its entries for the current user. When there is at least
        /// one entry, the backup controls are aligned centerRight. An empty set changes nothing,
        /// and exceptions are traced.
        /// </summary>
        private void ShowNetworkControl()
        {
            try
            {
                List<string> NwList = new List<string>();
                string NwBpkSetName = "MappedDriveBackupSet_Online_" + IDComponent.Utility.Util.StripSpecialChars(IDComponent.Utility.Util.GetCurrentProfilename());
                GlobalOperation m_GlobalOp = new GlobalOperation();
                objUtil.ReadBackupSetContent(NwBpkSetName, m_GlobalOp.sUsername, ref NwList);
                if (NwList.Count > 0)
                {
                    AlignBackupControl(IDComponent.Utility.Util.BackupControlAlign.centerRight);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Exception in ShowNetworkControl" + ex.ToString());
            }

        }

        /// <summary>
        /// Shows or hides the four restore-related controls together.
        /// </summary>
        void RestoreRelatedControlsVisibility(bool isVisible)
        {
            pnl_RestoreIcons.Visible = isVisible;
            pnl_RestoreDestSelect.Visible = isVisible;
            btnRestoreNow_MainUI_Rstfrm.Visible = isVisible;
            chkRestoreOrigLoc.Visible = isVisible;
        }

        /// <summary>
        /// Setting TopMost to true raises the window above the others; putting the saved value back
        /// leaves the form's own TopMost setting as it was.
        /// </summary>
        private void SetForeGround()
        {
            bool topmost = this.TopMost;
            this.TopMost = true;
            this.TopMost = topmost;
        }

        void StopSchStartIntBkp(BackupRestoreResult bckuprestoreresult, GlobalOperation m_GobalOp, IDComponent.Utility.Util objUtil)
        {
        }
        #endregion
        #region MainUI Application Events

        /// <summary>
        /// Marshals to the UI thread like the message handler. ApplicationClose runs first, then
        /// BackupEnd if a backup is marked running, or otherwise RestoreEnd if a restore is.
        /// Exceptions are ignored.
        /// </summary>
        void Instance_CloseApp(object sender, EventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                    this.Invoke(new DataReceiveHandler(Instance_CloseApp), new object[] { sender, e });
                else
                {
                    ApplicationClose();
                    if (bBackupIsRunning)
                    {
                        BackupEnd();
                    }
                    else if (bRestoreIsRunning)
                    {
                        RestoreEnd();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the service-stopped warning at most once, guarded by bIsSvcStopWarningShown and
        /// only when IsServiceStopped confirms the stop. It then unsubscribes itself from
        /// ServerStopped, so later events do not reach it, and ends any backup or restore through
        /// EndBackupRestore.
        /// </summary>
        void Instance_ServerStopped(object sender, EventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                    this.Invoke(new DataReceiveHandler(Instance_ServerStopped), new object[] { sender, e });
                else
                {
                    if (IsServiceStopped() && !bIsSvcStopWarningShown)
                    {
                        bIsSvcStopWarningShown = true;
                        ServiceName = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ServiceDisplayName");
                        // The text joins the stopped message, formatted with the product name, and
                        // the help message, formatted with the service display name, separated by
                        // a blank line. "Click here" is wired to RunDialogHandler.
                        MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_SERVICE_STOPPED"), IDComponent.Utility.Util.ProductName) + "\n\n" + string.Format(LocalizationUtility.GetLocalizedMessage("MSG_SERVICE_STOP_HELP"), ServiceName), "Click here", true, this.RunDialogHandler);
                    }
                    TCPClientWrapper.Instance.ServerStopped -= new EventHandler<EventArgs>(Instance_ServerStopped);
                    EndBackupRestore();
                }
            }
            catch (Exception ex)
            {
                Write_Trace("Main_Ui recieved service stopped" + ex.Message);
            }
        }
        /// <summary>
        /// Shows the same warning as on a server stop, but with no once-only guard, unsubscribe or
        /// cleanup.
        /// </summary>
        void HandleServiceStop()
        {
            ServiceName = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ServiceDisplayName");
            MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_SERVICE_STOPPED"), IDComponent.Utility.Util.ProductName) + "\n\n" + string.Format(LocalizationUtility.GetLocalizedMessage("MSG_SERVICE_STOP_HELP"), ServiceName), "Click here", true, this.RunDialogHandler);       
        }
        /// <summary>
        /// Shows only the help part of the warning, with the same link handler.
        /// </summary>
        void ShowServiceStartHelp(LinkLabelLinkClickedEventArgs e)
        {
            ServiceName = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ServiceDisplayName");
            MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_SERVICE_STOP_HELP"), ServiceName), "Click here", true, this.RunDialogHandler);  
        }               
        #endregion
    }
}
