/*
 * Handles dashboard TCP messages about disk image backup and restore, and starts a disk image
 * backup. Instance_MessageReceived runs on the UI thread and switches on the message type:
 * progress updates, final results, check-disk and partition-restore notices, placeholder progress,
 * and drive lists. DoDiskImageBackup checks the destination, prepares the folder and command line,
 * and sends a BackupSubprocess command through TCPClientWrapper. It raises StopServicePolling with
 * "1" after sending, and each progress message raises it with "0". State shared between the two
 * paths includes bdiskimagerunning, showresult and diskImageDestinationPath. A "BKP_UNDERWAY"
 * result calls DoDiskImageBackup again with the current drive selection.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Management;
using System.Security.Principal;
using System.Security.AccessControl;

using IDComponent.Utility;
using BriveDor.DiskImageBackup;
using Client.Utility;
using UserControls.Utility;

using Util = IDComponent.Utility.Util;
using IDComponent.TCP;
using UserControls;

namespace Backup.Controls
{
    public partial class DiskImageControl : UserControl
    {
        #region Event(s)
        /// <summary>
        /// Handled to recieve the progress response from DashBoard
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="message">message</param>
        private void Instance_MessageReceived(object sender, TCPMessage message)
        {
            // Messages can arrive on a non-UI thread. Invoke re-enters this handler synchronously
            // on the UI thread, and the return stops the body from also running on the calling
            // thread.
            if (this.InvokeRequired)
            {
                Invoke(new MessageReceivedEventHandler(Instance_MessageReceived), new object[] { sender, message });
                return;
            }

            if (message is ProgressResponse)
            {
                try
                {
                    // Raised with "0" on every progress message. DoDiskImageBackup raises the same
                    // event with "1" just after it sends the backup command.
                    if (StopServicePolling != null)
                        StopServicePolling(this, new Util.StatusEventArgs("0"));
                    ProgressResponse progressresponse = message as ProgressResponse;
                    string contents = progressresponse.Contents;
                    // Contents takes the form "TYPE::payload". For "DECOMPRESS::x" the split gives
                    // two elements, with x in splitContents[1]. With no "::" there is only element
                    // 0, so the later splitContents[1] reads throw, and the general catch below
                    // traces the error.
                    string[] splitContents = contents.Split(new string[] { "::" }, StringSplitOptions.None);
                    if (splitContents.Length == 0)
                    {
                        objUtil.Write_Trace("ERROR: DiskImageControl-Instance_MessageReceived()-Array empty. Contents value:" + contents);
                        return;
                    }
                    // Enum.Parse throws ArgumentException on an unknown name, and the general
                    // catch logs it. Only DECOMPRESS has a case, so progress of any other type is
                    // ignored after the polling event.
                    switch ((ProgressType)Enum.Parse(typeof(ProgressType), splitContents[0]))
                    {
                        case ProgressType.DECOMPRESS:
                            // Backup and placeholder progress switch the layout to the backup
                            // controls unless that tab layout is already active.
                            if (progressresponse.OpType == OpType.BACKUP || progressresponse.OpType == OpType.DUMMY_PROGRESS)
                            {
                                if (!BackupTab)
                                {
                                    //align backup controls
                                    BackupCtrlsAlign();
                                }
                            }
                            // Controls are disabled only when the progress belongs to the same
                            // user name, compared without case, and that user is logged in.
                            if (string.Compare(progressresponse.UserName, sTempUserName, true) == 0 && UserDetails.GetUserDetailsObj().bLogedin)
                                EnableDisableCtrls(false);
                            // Real progress for backup, restore or restore-HDD. The matching
                            // layout is aligned, the payload is passed on to the progress display,
                            // and any placeholder progress is taken down.
                            if (progressresponse.OpType == OpType.BACKUP || progressresponse.OpType == OpType.RESTORE_HDD || progressresponse.OpType == OpType.RESTORE)
                            {
                                if (progressresponse.OpType == OpType.RESTORE)
                                {
                                    if (!RestoreTab)
                                    {
                                        //align restore controls
                                        RestoreCtrlsAlign();
                                    }
                                    // The image path is loaded from the stored
                                    // DiskImageRestoreImagePath setting only when the box is
                                    // empty, so a path already shown is not overwritten.
                                    if (string.IsNullOrEmpty(txtDiskImgFilePath.Text))
                                    {
                                        string strDiskRestorePath = string.Empty;
                                        objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\",
                                                                   IBWINIDRIVEINI,
                                                                   ELMERAIDRIVE,
                                                                   "DiskImageRestoreImagePath", ref strDiskRestorePath);
                                        txtDiskImgFilePath.Text = strDiskRestorePath;
                                    }
                                }
                                if (progressresponse.OpType == OpType.RESTORE_HDD)
                                {
                                    if (!RestoreHDDTab)
                                    {
                                        //align restore controls
                                        RestoreHDDCtrlsAlign();
                                    }
                                     // Same path fill-in as the RESTORE branch, but it uses the
                                     // restore-HDD layout.
                                     if (string.IsNullOrEmpty(txtDiskImgFilePath.Text))
                                    {
                                        string strDiskRestorePath = string.Empty;
                                        objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\",
                                                                   IBWINIDRIVEINI,
                                                                   ELMERAIDRIVE,
                                                                   "DiskImageRestoreImagePath", ref strDiskRestorePath);
                                        txtDiskImgFilePath.Text = strDiskRestorePath;
                                    }
                                }

                                // The first real progress replaces the placeholder that
                                // DoDiskImageBackup shows through ShowHideDummyProgress(true) for
                                // a manual backup.
                                if (bShowDummyProgress)
                                {
                                    ShowHideDummyProgress(false);
                                }
                                UpdateDiskImageProgress(progressresponse, splitContents[1]);
                                isProgressMessageReceived = true;
                                // Called for backup progress as well as restore progress.
                                RestoreProgressCtrl(true);
                            }
                            else if (progressresponse.OpType == OpType.DUMMY_PROGRESS)
                            {
                                // Placeholder progress shows its payload text. The inner catch
                                // traces a missing payload instead of leaving the handler, so the
                                // controls are still disabled.
                                try
                                {
                                    lblDummyProg.Text = splitContents[1].ToString();
                                }
                                catch (Exception ex)
                                {
                                    objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
                                }
                                EnableDisableCtrls(false);
                            }
                            else if (!string.IsNullOrEmpty(splitContents[1]))
                            {
                                string[] contentsplit = splitContents[1].Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                                if (launched)
                                {
                                    if ((contentsplit.Length > 1))
                                    {
                                        string strDestDrive = contentsplit[1].TrimEnd(new char[] { '\r', '\n' });
                                        Func<ListViewItem, bool> srcListViewItem = item => item.Text == strDestDrive;
                                        var existingItem = this.listView_DrivesList.m_ListViewControl.Items.Cast<ListViewItem>().Where(srcListViewItem).FirstOrDefault();
                                        if (existingItem != null)
                                        {
                                            existingItem.Selected = true;
                                        }
                                    }
                                }
                                else
                                {
                                    strRestoreDiskImagePath = contentsplit[0].TrimEnd(new char[] { '\r', '\n' });
                                    if ((contentsplit.Length > 1))
                                    {
                                        strRestoreDestDrivePath = contentsplit[1].TrimEnd(new char[] { '\r', '\n' });
                                    }
                                    bcachedresponserecieved = true;
                                }

                                if (string.Compare(progressresponse.UserName, sTempUserName, true) == 0 && UserDetails.GetUserDetailsObj().bLogedin)
                                {
                                    // Every operation type that reaches this branch and is not
                                    // RESTORE is recorded as RestoreHDD.
                                    bdiskimagerunning = (progressresponse.OpType == OpType.RESTORE) ? DiskImageOpType.Restore : DiskImageOpType.RestoreHDD;
                                    // Panels are swapped only while the check-disk label is
                                    // hidden, so a check-disk or partition notice stays on screen.
                                    if (!this.lblChkDsk.Visible)
                                        HideShowPanels(this, new EventArgs());

                                    //Show progress bar animation
                                    RestoreProgressCtrl(true);
                                }
                            }
                            break;
                    }
                }
                catch (ObjectDisposedException) { }
                catch (Exception ex)
                {
                    if (objUtil != null)
                        objUtil.Write_Trace("Error on receiving disk image progress response " + ex.ToString());
                }
            }
            else if (message is BackupRestoreResult)
            {
                // Result operation types arrive as strings and are compared against enum names.
                // The cached response is cleared for every result.
                BackupRestoreResult bkprestoreresult = message as BackupRestoreResult;
                string ProfileUser = "";
                cachedresponse = null;
                // ProfileUser is compared with the current profile name, with special characters
                // stripped, to decide whether this instance writes the result traces.
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AppProfileUser", ref ProfileUser);
                if (bkprestoreresult.OpType == OpType.BACKUP.ToString())
                {
                    // Another backup is already active. Its kind is read from the BACKUPTYPE value
                    // stored under the result's own user folder.
                    if (bkprestoreresult.Errors == "BKP_UNDERWAY")
                    {
                        bckupstopped = false;
                        string BackupOpType = "";
                        objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\" + bkprestoreresult.UserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "BACKUPTYPE", ref BackupOpType);
                        // The per-kind handling below runs only when both the profile and the user
                        // name match this instance.
                        if (ProfileUser == Util.StripSpecialChars(Util.GetCurrentProfilename()) && string.Compare(bkprestoreresult.UserName, sTempUserName, true) == 0)
                        {
                            if (BackupOpType == "ONLINE_INT")
                            {
                                objUtil.Write_Trace("Unable to proceed as the backup operation is underway");
                            }
                            else if(BackupOpType == "CDP_UNDERWAY")
                            {
                                objUtil.WriteintoUTF8file(GlobalOp.sAppPath, SCH_TERM_FILE, "3", true);
                            }
                            else if (BackupOpType == "LOCAL_INT" || BackupOpType == "LOCAL_SCH" || BackupOpType == "ONLINE_SCH")
                            {
                                string bkptypemsg = string.Empty;
                                if (BackupOpType == "LOCAL_SCH" || BackupOpType == "LOCAL_INT")
                                    bkptypemsg = string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_STOP_START"), LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_LOCAL"), LocalizationUtility.GetLocalizedMessage("MSG_DSKIMAGE_BKP"));
                                else if (BackupOpType == "ONLINE_SCH")
                                    bkptypemsg = string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_STOP_START"), LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_ONLINE"), LocalizationUtility.GetLocalizedMessage("MSG_DSKIMAGE_BKP"));
                                
                                objUtil.Write_Trace(bkptypemsg);
                            }
                            else if (BackupOpType == "DISK_IMAGE")
                            {
                                objUtil.Write_Trace("Disk Image Backup / Restore is already running in one of your system profiles. Stop the running operation and continue.");
                                // Writes the same "3" marker that the CDP branch writes, here to
                                // sch_term_diskimg.txt under the log path. DoDiskImageBackup
                                // deletes this file before it sends its next command. The
                                // one-second sleep delays the retry below.
                                objUtil.WriteintoUTF8file(GlobalOp.sLogPath, "sch_term_diskimg.txt", "3", true);
                                Thread.Sleep(1000);
                            }
                        }
                        btnScheduleNow.Enabled = true;
                        if (!RestoreTab)
                        {
                            pnlBackupOptions1.Visible = pnlBackupOptions.Enabled = true;
                        }
                        // A combo value of "E" gives "E:\". The retry below runs for every
                        // BKP_UNDERWAY result, whichever kind branch ran above or none. It passes
                        // bSchedule false, so it shows placeholder progress instead of blocking.
                        string drive = cmbbox_Drives.Text.Trim() + ":\\";
                        // The backup is retried with the drive chosen in the combo box and the
                        // selected list row, where subitem 4 is the disk id. With no selected row,
                        // the retry is skipped.
                        if (this.listView_DrivesList.m_ListViewControl.SelectedItems.Count > 0)
                            DoDiskImageBackup(drive, this.listView_DrivesList.m_ListViewControl.SelectedItems[0].Text, this.listView_DrivesList.m_ListViewControl.SelectedItems[0].SubItems[4].Text, false);
                    }
                    else
                    {
                        // Any other backup result ends the run. Progress is hidden, controls are
                        // re-enabled and the running state is cleared before the error code is
                        // examined.
                        BackupProgressCtrl(false);
                        EnableDisableCtrls(true);
                        bdiskimagerunning = DiskImageOpType.None;
                        // PERM_DENIED returns early, which skips the Backup.ini trace and the
                        // showresult reset at the end of this branch.
                        if (bkprestoreresult.Errors == "PERM_DENIED")
                        {
                            // Traces are written only when showresult is true.
                            // Instance_ServerStopped clears it, so the first backup result after a
                            // server stop is not traced.
                            if (ProfileUser == Util.StripSpecialChars(Util.GetCurrentProfilename()) && this.showresult)
                            {
                                objUtil.Write_Trace("DiskImage Backup: Unable to continue the operation. Ensure that you have write access permission for the destination location");
                            }
                            return;
                        }
                        else if (bkprestoreresult.Errors == "CANCELLED")
                        {                            
                            if (ProfileUser == Util.StripSpecialChars(Util.GetCurrentProfilename())  && this.showresult)
                            {
                                objUtil.Write_Trace("DiskImage Backup: The backup operation has been cancelled.");                                
                            }
                        }
                        else if (bkprestoreresult.Errors == "CANCELLED_DISK_NOT_READY")
                        {
                            if (ProfileUser == Util.StripSpecialChars(Util.GetCurrentProfilename()) && this.showresult)
                            {
                                objUtil.Write_Trace("DiskImage Backup: The backup operation has been cancelled due to disconnected drive or drive does not exist.");
                            }
                        }
                        else if (bkprestoreresult.Errors == "ABRUPT")
                        {
                            if (ProfileUser == Util.StripSpecialChars(Util.GetCurrentProfilename()) && this.showresult)
                            {
                                objUtil.Write_Trace("Disk Image Backup has been abruptly terminated.");
                            }
                        }
                        else if (bkprestoreresult.Errors == string.Empty)
                        {
                            if (ProfileUser == Util.StripSpecialChars(Util.GetCurrentProfilename()) && this.showresult)
                            {
                                objUtil.Write_Trace("Disk Image backup is complete.");
                            }
                            
                        }
                        try
                        {
                            // diskImageDestinationPath is the per-computer, per-drive folder
                            // stored by DoDiskImageBackup. The file is opened read-only with
                            // shared read. The empty catch means a failure here never blocks the
                            // showresult reset.
                            if (File.Exists(diskImageDestinationPath + "\\Backup.ini"))
                            {
                                string content = string.Empty;
                                using (var fs = new FileStream(diskImageDestinationPath + "\\Backup.ini", FileMode.Open, FileAccess.Read, FileShare.Read))
                                using (var reader = new StreamReader(fs))
                                {
                                    content = reader.ReadToEnd().Trim();
                                    fs.Close();
                                    reader.Close();
                                }
                                if (!string.IsNullOrEmpty(content))
                                {
                                    objUtil.Write_Trace("DiskImage Backup: Backup.ini contents: \n" + content + "\nEnd of Backup.ini");
                                }
                            }

                        }
                        catch {}
                        // Re-arms result tracing after a result that Instance_ServerStopped made
                        // silent.
                        this.showresult = true;
                    }
                }
                else if (bkprestoreresult.OpType == OpType.RESTORE.ToString())
                {
                    try
                    {
                        // A restore result clears the restore progress and running state whatever
                        // its error value. The restore-HDD branch below re-enables controls but
                        // leaves the restore progress display alone.
                        RestoreProgressCtrl(false);
                        EnableDisableCtrls(true);
                        bdiskimagerunning = DiskImageOpType.None;
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("Error in DiskImageControl.bgDiskImgRestore_RunWorkerCompleted: " + ex.ToString());
                    }
                }
                else if (bkprestoreresult.OpType == OpType.RESTORE_HDD.ToString())
                {
                    try
                    {                        
                        EnableDisableCtrls(true);
                        bdiskimagerunning = DiskImageOpType.None;
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("Error in DiskImageControl.bgDiskImgRestore_RunWorkerCompleted: " + ex.ToString());
                    }
                }
            }
            else if (message is ChkdskOpMessage)
            {
                if (!RestoreHDDTab)
                {
                    //align restore controls
                    RestoreHDDCtrlsAlign();
                }
                ChkdskOpMessage chkdskop = message as ChkdskOpMessage;
                // bShow toggles between the progress panel and the check-disk label, so only one
                // of them is visible at a time.
                this.pnlProgress.Visible = !chkdskop.bShow;
                pnlRestorepOptions2.Visible = lblChkDsk.Visible = chkdskop.bShow;
                pnlRestorepOptions2.BringToFront();
                lblChkDsk.Text = LocalizationUtility.GetLocalizedMessage("MSG_RUNNING_CHKDSK");
                lblChkDsk.BringToFront();   
            }
            else if (message is SystemPartitionRestoreMessage)
            {
                if (!RestoreHDDTab)
                {
                    //align restore controls
                    RestoreHDDCtrlsAlign();
                }
                SystemPartitionRestoreMessage syspartrestore = message as SystemPartitionRestoreMessage;
                this.pnlProgress.Visible = !syspartrestore.Show;
                pnlRestorepOptions2.Visible = lblChkDsk.Visible = syspartrestore.Show;
                pnlRestorepOptions2.BringToFront();
                // Same toggle as the check-disk message, but the label text comes from the message
                // itself.
                lblChkDsk.Text = syspartrestore.Message;
                lblChkDsk.BringToFront();
                this.Refresh();
                // Refresh and DoEvents paint the change at once. DoEvents also processes pending
                // messages, so other handlers can run before this one returns.
                Application.DoEvents();
            }
            else if (message is DummyProgressMessage)
            {
                if (!BackupTab)
                {
                    //align backup controls
                    BackupCtrlsAlign();
                }
                // Puts the notice panel 20 pixels below the backup options panel.
                this.pnlRestorepOptions2.Top = this.pnlBackupOptions1.Bottom + 20;
                DummyProgressMessage dummyprogress = message as DummyProgressMessage;
                // Chained assignment. When Show is true, the progress panel and backup options are
                // hidden and the options are disabled, while the notice label appears. Controls
                // are disabled in both cases.
                this.pnlProgress.Visible = pnlBackupOptions1.Visible = pnlBackupOptions.Enabled = !dummyprogress.Show;
                pnlRestorepOptions2.Visible = lblChkDsk.Visible = dummyprogress.Show;
                pnlRestorepOptions2.BringToFront();
                lblChkDsk.Text = "Disk Image backup is in progress...";
                lblChkDsk.BringToFront();
                EnableDisableCtrls(false);
            }
            else if (message is DiskListResponse)
            {
                DiskListResponse diskresponse = message as DiskListResponse;
                // Refreshes the drive list from the service's disk list.
                UpdateListView(diskresponse.DiskList);
            }
        }

        /// <summary>
        /// Handled to clean the progress UI when the server stopped
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event args</param>
        private void Instance_ServerStopped(object sender, EventArgs e)
        {
            // Resets both progress displays and the running state. Clearing showresult mutes the
            // next backup result trace, as noted above.
            BackupProgressCtrl(false);
            RestoreProgressCtrl(false);
            EnableDisableCtrls(true);
            bdiskimagerunning = DiskImageOpType.None;
            showresult = false;
        }
        #endregion Event(s)

        #region Function(s)

        /// <summary>
        /// To clear contents of Back Up folder
        /// </summary>
        private void ClearBackupFolder(string path)
        {
            try
            {
                // A missing folder is a no-op. Only files directly in the folder are deleted, and
                // subfolders are left in place.
                if (Directory.Exists(path) == false)
                {
                    return;
                }
                var files = Directory.GetFiles(path);
                foreach (string fileName in files)
                {
                    // DeleteFileEx is tried first. After 100 ms, if the file still exists,
                    // DeleteBackupFile is tried. An exception stops the loop over the remaining
                    // files and only its message is traced.
                    Util.DeleteFileEx(fileName);
                    Thread.Sleep(100);
                    if (File.Exists(fileName) == true)
                        Util.DeleteBackupFile(fileName);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DiskImageControl.ClearBackupFolder:" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// This is a rough check. It returns false if the file is read-only, if a rule in the
        /// file's ACL (explicit or inherited) denies writing to this account or one of its groups,
        /// or if reading the ACL fails, including when the file does not exist.
        /// </summary>
        private static bool CheckForFileWriteAccess(string sDestinationpath)
        {
            try
            {
                FileInfo fi = new FileInfo(sDestinationpath);
                if (fi.IsReadOnly == true)
                    return false;

                // The true, true arguments include explicit and inherited rules. Identities are
                // returned as SIDs, so they compare directly with identity.User and
                // identity.Groups.
                AuthorizationRuleCollection collectionAccessRules = fi.GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier));
                WindowsIdentity identity = WindowsIdentity.GetCurrent();

                foreach (FileSystemAccessRule accessRule in collectionAccessRules)
                {
                    // Only Deny rules that carry the WriteData or AppendData bit are checked.
                    // Allow rules are never examined, so a true result only means that no such
                    // deny rule matched.
                    if (accessRule.AccessControlType == AccessControlType.Deny
                        && (accessRule.FileSystemRights & (FileSystemRights.WriteData | FileSystemRights.AppendData)) != 0
                        && (accessRule.IdentityReference.Equals(identity.User) || (identity.Groups != null && identity.Groups.Contains(accessRule.IdentityReference))))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Starts a disk image backup of one source drive into a destination drive. It builds the
        /// image name and the per-computer, per-drive folder, clears that folder when its last
        /// status is not success, and checks that the destination is ready, formatted and has
        /// enough space. It then creates the folder, decides between incremental and full, prepares
        /// the command line and sends it to the service. Failures are shown in a message box or
        /// traced and end the call early. When bSchedule is true, it blocks until the backup
        /// process exits.
        /// </summary>
        public bool DoDiskImageBackup(string strDiskImgDestPath, string strSourceDiveLetter, string strDiskId, bool bSchedule)
        {
            bool bStatus = false;
            try
            {
                objUtil.Write_Trace("Entered DiskimageControl.DoDiskImageBackup");

                String sBackupExe = Application.StartupPath + "\\";
                strDiskImageFile = string.Empty;
                string sDestinationpath = strDiskImgDestPath;

                // Only the first character of the source is used. For example, "C:\" gives
                // "DiskImage[C].img". An empty source string throws here, and the outer catch
                // traces the error.
                string ssDiskImgFileName = string.Format("DiskImage[{0}].img", strSourceDiveLetter[0].ToString());
                bool bIsSystemOSDrive = false;
                // A mapped network drive is replaced by its UNC path. When resolution yields
                // nothing, the given path is kept.
                string strDestuncpath = new MappedDriveResolver().ResolveToUNC(sDestinationpath);
                if (!string.IsNullOrEmpty(strDestuncpath) && strDestuncpath.Length > 0)
                {
                    sDestinationpath = strDestuncpath;
                }
                long limgsize = 0;
                string sComputerName = objUtil.GetCompName(sTempUserName);
                try
                {
                    // Removes an image of this name sitting directly under the IBIDDISKIMAGEDATA
                    // folder, not the per-drive folder. A failure is traced and is not fatal.
                    if (File.Exists(sDestinationpath + IBIDDISKIMAGEDATA + "\\" + ssDiskImgFileName))
                    {
                        File.Delete(sDestinationpath + IBIDDISKIMAGEDATA + "\\" + ssDiskImgFileName);
                    }
                }
                catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
                try
                {
                    string sDestPathTemp = string.Empty;
                    string sIniVal = string.Empty;
                    // With destination "E:\", computer "PC1" and source "C:\", this is "E:\" +
                    // IBIDDISKIMAGEDATA + "\PC1\C".
                    sDestPathTemp = sDestinationpath + IBIDDISKIMAGEDATA + "\\" + sComputerName + System.IO.Path.DirectorySeparatorChar + strSourceDiveLetter[0];
                    objUtil.Write_Trace("sDestPathTemp: "+sDestPathTemp);
                    sIniVal = string.Empty;
                    objUtil.ReadUserProfile(sDestPathTemp + "\\", "Backup.ini", "DiskBackup", "BackupStatus", ref sIniVal);
                    // Any BackupStatus other than "success", compared without case, clears the
                    // folder's files. A missing key leaves the value empty, which also counts as
                    // not successful.
                    if (sIniVal.ToLowerInvariant().Trim() != "success".Trim())
                    {
                        ClearBackupFolder(sDestPathTemp);
                    }
                    sIniVal = string.Empty;
                    objUtil.ReadUserProfile(sDestPathTemp + "\\", "Backup.ini", "DiskBackup", "IsSinglePartition", ref sIniVal);
                    objUtil.Write_Trace("sIniVal: " + sIniVal);
                    // For a single-partition backup, the disk type is inserted into the name. With
                    // DiskType "T", "DiskImage[C].img" becomes "DiskImage[T_C].img".
                    if (sIniVal.Trim().ToLowerInvariant() == "true".Trim().ToLowerInvariant())
                    {
                        string sDiskType = string.Empty;
                        objUtil.ReadUserProfile(sDestPathTemp + "\\", "Backup.ini", "DiskBackup", "DiskType", ref sDiskType);
                        ssDiskImgFileName = ssDiskImgFileName.Replace("DiskImage[", "DiskImage[" + sDiskType + "_");
                        objUtil.Write_Trace("checking image file name for single partition in ssDiskImgFileName " + ssDiskImgFileName);
                        objUtil.Write_Trace("checking image file name for single partition in single parition size " + sDestinationpath);
                    }
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace("Exception in inival single part " + ex.ToString());
                }
                // Same folder as sDestPathTemp. From here on it is the working destination.
                sDestinationpath = sDestinationpath + IBIDDISKIMAGEDATA + "\\" + sComputerName + System.IO.Path.DirectorySeparatorChar + strSourceDiveLetter[0];

                objUtil.Write_Trace("sDestinationpath strOldImgFile" + sDestinationpath);

                long lFreeSpacedestination = 0;
                long lExistingImageSize = 0;
                long lSourceDiveSpace = 0;
                try
                {
                    // The first three characters of the destination as given, not the UNC form,
                    // name the drive. "E:\backups" gives "E:\".
                    DriveInfo ddrive = new DriveInfo(strDiskImgDestPath.Substring(0, 3));
                    if (ddrive.IsReady == false)
                    {
                        MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_SEL_DRIVE_NOT_READY"), strDiskImgDestPath.Substring(0, 3)), ELMERAIDRIVE);
                        return bStatus;
                    }
                    try
                    {
                        string strPath = sDestinationpath + "\\" + ssDiskImgFileName;
                        FileInfo info;
                        if (File.Exists(strPath))
                        {
                            info = new FileInfo(strPath);
                            lExistingImageSize = info.Length;
                        }
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
                    }
                    // The existing image's size counts as available space. For example, 10 GB free
                    // plus a 4 GB existing image gives 14 GB.
                    lFreeSpacedestination = ddrive.TotalFreeSpace + lExistingImageSize;
                    ddrive = new DriveInfo(strSourceDiveLetter);
                    // Required space starts at the source drive's total capacity, not its used
                    // space. limgsize keeps this value for the incremental check.
                    lSourceDiveSpace = limgsize = ddrive.TotalSize;


                    DiskBackup objDiskBackup = new DiskBackup();
                    string osdrive = objDiskBackup.GetOSDrive();
                    // The OS drive is compared with the first two characters of the source, for
                    // example "C:".
                    bIsSystemOSDrive = (osdrive.Equals(strSourceDiveLetter.Substring(0, 2)));

                    if(bIsSystemOSDrive)
                    {
                        DiskBackup obj1 = new DiskBackup();
                        DiskBackup.DiskImageDestinationPath = sDestinationpath;
                        if (!obj1.IsSingleSystemOSPartition())
                        {
                            string sDiskIndex = objDiskBackup.GetDiskIndex(osdrive);
                            List<DiskBackup.PartitionInfo> lPartitionList = objDiskBackup.GetBootablePartitionInfo(sDiskIndex);

                            if (lPartitionList != null && lPartitionList.Count > 0)
                            {
                                // If the OS drive is not a single partition, the size of the first
                                // bootable partition is added to the required space. For example,
                                // 204800 blocks × 512 bytes adds 104857600 bytes. The space
                                // message labels this total "(OS + MBR/GPT)".
                                ulong sizeinbytesonpartition = lPartitionList[0].NumberOfBlocks * lPartitionList[0].BlockSize;
                                lSourceDiveSpace = lSourceDiveSpace + Convert.ToInt64(sizeinbytesonpartition);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while reading drive or partition details ends the backup without
                    // a message box. It is only traced.
                    objUtil.Write_Trace("Error in DiskImageControl.DoDiskImageBackup DriveInfo" + objUtil.FormatExceptionData(ex));
                    return bStatus;
                }
                try
                {
                    string sDiveFormat = objUtil.GetDriveFormat(strSourceDiveLetter);
                    string sDestFormat = objUtil.GetDriveFormat(strDiskImgDestPath[0].ToString());
                    // A destination format containing "ntfs", "fat" or "refs" is accepted, and
                    // "fat" also matches exFAT. An empty format, or an exception while reading it,
                    // lets the backup go ahead.
                    if (!string.IsNullOrEmpty(sDestFormat) && sDestFormat.ToLowerInvariant().Contains("ntfs") == false && sDestFormat.ToLowerInvariant().Contains("fat") == false && sDestFormat.ToLowerInvariant().Contains("xfat") == false && sDestFormat.ToLowerInvariant().Contains("refs") == false)
                    {
                        MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_SRC_DEST_DRIVE_FAT_NTFS1"), sDestinationpath[0].ToString()), ELMERAIDRIVE);
                        return bStatus;
                    }
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace("Error in DiskImageControl.DoDiskImageBackup GetDriveFormat" + objUtil.FormatExceptionData(ex));
                }
                // The destination must hold strictly more than the required size. With 14 GB free
                // and 14 GB required, the backup is refused and focus returns to the drive combo
                // box.
                if (lFreeSpacedestination <= lSourceDiveSpace)
                {
                    MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_DISKSPACE"),
                       Util.FormatSize(lFreeSpacedestination),
                       strDiskImgDestPath[0].ToString(),
                       bIsSystemOSDrive ? Util.FormatSize(lSourceDiveSpace) + " (OS + MBR/GPT)" : Util.FormatSize(lSourceDiveSpace), strSourceDiveLetter)
                       , ELMERAIDRIVE);
                    cmbbox_Drives.Select();
                    cmbbox_Drives.Focus();
                    return false;
                }

                Thread.Sleep(100);
                try
                {
                    if (!string.IsNullOrEmpty(sDestinationpath))
                    {
                        // The long-path check and CreateDirStructure build the folder tree. A
                        // failure is reported as a permission error and the backup stops.
                        if (!Util.DirectoryExists_Long(sDestinationpath))
                        {
                            if (!Util.CreateDirStructure(sDestinationpath + "\\"))
                            {
                                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("DISKIMG_SRC_DEST_PERM_ERROR"), ELMERAIDRIVE);
                                return false;
                            }
                        }
                    }
                }
                catch(Exception ex)
                {
                    objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); 
                    return false; 
                }
                try
                {
                    // A second existence check using the standard API. Any exception in either
                    // creation step ends the backup.
                    if (!Directory.Exists(sDestinationpath))
                        Directory.CreateDirectory(sDestinationpath);                    
                }
                catch(Exception ex)
                {
                    objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
                    return false;
                }

                // The executable path is quoted so a startup folder with spaces stays a single
                // argument.
                string psFilepath = "\"" + sBackupExe + this.IBID_DISKIMAGEBACKUPEXE + "\"";


                string sSetupDiskInfoout = "";


                string strIdiskimgdr = sDestinationpath;
                // Stored so the result handler can trace this folder's Backup.ini once the backup
                // ends.
                diskImageDestinationPath = sDestinationpath;
                string strIniFile = strIdiskimgdr + "\\"+ "Backup.ini";

                // From here on, sDestinationpath is the full image file path, not the folder.
                sDestinationpath = strIdiskimgdr + "\\" + ssDiskImgFileName;

                // "\\?\X\" becomes "\\.\X". The result is used only in the start trace below.
                strDiskId = strDiskId.Replace("?", ".").TrimEnd(new char[] { '\\' });

                bool incR = objUtil.CheckForIncremental(limgsize, strIdiskimgdr, strIniFile, sDestinationpath);
                objUtil.Write_Trace("DiskImageControl.DoDiskImageBackup - Incrementalbackup = "+(incR?"true":"false"));
                ulong ullMinSaveSpace = 0;
                DiskBackup obj = new DiskBackup();
                objUtil.Write_Trace("\n\n\n[New Disk Image]: Start ********************************************************************************************************");
                // ullMinSaveSpace is filled through ref and sent as the last line of the command
                // message.
                sSetupDiskInfoout = obj.PrepareDriveBackupCommand(strSourceDiveLetter, strIdiskimgdr + "\\" + ssDiskImgFileName, ref ullMinSaveSpace, incR);
                sSetupDiskInfoout += " srcdrive=" + strSourceDiveLetter;
                objUtil.Write_Trace("Disk Image Backup Cmdline : " + sSetupDiskInfoout);                
                objUtil.Write_Trace("Started Disk Image backup for '" + strSourceDiveLetter + "' drive with disk name: " + strDiskId);


                // For an incremental run, a denied write on the existing image only asks the user
                // whether to continue. For a full run, the folder is cleared, the backup stops if
                // the image survives, and the stored backup count is reset to 0.
                if (incR)
                {
                    if (!CheckForFileWriteAccess(strIdiskimgdr + "\\" + ssDiskImgFileName))
                    {
                        objUtil.Write_Trace("There is no write permission for the file " + strIdiskimgdr + "\\" + ssDiskImgFileName + " Do you still want to continue with the incremental backup?");
                        if (MessageBoxForm.Show("There is no write permission for the file " + strIdiskimgdr + "\\" + ssDiskImgFileName + "\n\nDo you still want to continue with the incremental backup?", ELMERAIDRIVE, MessageBoxFormButtons.YesNo) == DialogResult.No)
                            return bStatus;
                    }
                }
                else
                {
                    ClearBackupFolder(strIdiskimgdr);
                    if (File.Exists(strIdiskimgdr + "\\" + ssDiskImgFileName))
                    {
                        MessageBoxForm.Show("Unable to continue backup as " + strIdiskimgdr + "\\" + ssDiskImgFileName + " file could not be deleted. \n\nTry deleting the file manually and then try the backup again.");
                        objUtil.Write_Trace("Unable to continue backup as " + strIdiskimgdr + "\\" + ssDiskImgFileName + " file could not be deleted. Try deleting the file manually and then try the backup again.");
                        return bStatus;
                    }
                    objUtil.WriteDiskBackupCount(strIdiskimgdr, "Backup.ini", 0);

                }

                // Clears the previous run's progress bar, path and time labels before the new
                // command is sent.
                progressBarBkp.ProgressText = string.Empty;
                lblDiskImgFilePath.Text = string.Empty;
                flow_DiskImgProg_TimeEstimated.Hide();
                lblTimeElapsed_Val.Text = string.Empty;
                lblTimeRemaining_Val.Text = string.Empty;
                flow_DiskImgProg_TimeElapsed.Hide();
                progressBarBkp.Value = 0;
                lblDiskImgFilePath.Text = string.Empty;
                Util.DeleteFileEx(GlobalOp.sAppPath + IBCOMMON + "\\DiskImgOpFile.txt");
                Util.DeleteFileEx(GlobalOp.sAppPath + IBCOMMON + "\\PermissionError.txt");
                // Removes the marker that the DISK_IMAGE branch of the result handler writes, so a
                // marker from an earlier run does not linger into this one.
                if (File.Exists(GlobalOp.sLogPath + "sch_term_diskimg.txt"))
                {
                    File.Delete(GlobalOp.sLogPath + "sch_term_diskimg.txt");
                }
                
                // The message has six lines separated by CRLF: "DiskBackup", the quoted
                // executable, the command line, the source drive, the image file path and the
                // minimum save space.
                string sTCPmessage = string.Format("{0}\r\n{1}\r\n{2}\r\n{3}\r\n{4}\r\n{5}", "DiskBackup", psFilepath, sSetupDiskInfoout, strSourceDiveLetter, sDestinationpath, ullMinSaveSpace);
                TCPClientWrapper.Instance.SendMessage(new ApplicationCommand("MAINUI", ApplicationCommands.BackupSubprocess, sTCPmessage, 0));
                objUtil.Write_Trace("DiskImageControl.DoDiskImageBackup - TCP Message sent. TCP Parameters: " + sTCPmessage);
                // Polling for the windows service progress response is disabled while the backup is executing
                if (StopServicePolling != null)
                    StopServicePolling(this, new Util.StatusEventArgs("1"));
                EnableDisableCtrls(false);

                Util.DeleteFileEx(GlobalOp.sAppPath + IBCOMMON + "\\disk_output.txt");
                if (File.Exists(GlobalOp.sAppPath + IBCOMMON + "\\disk_output.txt"))
                {
                    Util.DeleteBackupFile(GlobalOp.sAppPath + IBCOMMON + "\\disk_output.txt");
                }
                // A scheduled backup blocks the calling thread. It waits 20 seconds, then polls
                // every second until the backup executable is no longer running. A manual backup
                // returns at once, showing placeholder progress and recording the image path.
                if (bSchedule)
                {
                    Thread.Sleep(20000);
                    while (Util.IsExeRunning(IBID_DISKIMAGEBACKUPEXE))
                    {
                        Thread.Sleep(1000);
                    }
                }
                else
                {
                    ShowHideDummyProgress(true);
                    strDiskImageFile = sDestinationpath;
                }
            }
            catch (Exception ex)
            {
                // Any exception not handled earlier is traced, and the method still returns
                // normally.
                objUtil.Write_Trace("Error in DiskImageControl.DoDiskImageBackup : " + ex.ToString());
            }
            return bStatus;
        }

        public void FormClosed()
        {
            // CancelAsync only requests cancellation. The worker's DoWork must check
            // CancellationPending for it to take effect.
            if (worker != null)
                worker.CancelAsync();
        }

        public void DisposeItems()
        {
            if (worker != null)
            {
                worker.ProgressChanged -= Worker_ProgressChanged;
                worker.DoWork -= Worker_DoWork;

                // The progress and work handlers are always detached. The completion handler is
                // detached and the worker disposed only after isProgressThreadCompleted is set, so
                // a running worker can still report completion.
                if (isProgressThreadCompleted)
                {
                    worker.RunWorkerCompleted -= Worker_RunWorkerCompleted;
                    worker.Dispose();
                }
            }
        }

        #endregion Function(s)

    }
}
