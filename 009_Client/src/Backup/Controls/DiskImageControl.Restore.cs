/*
 * Runs the restore side of the disk image screen, along with a few shared event handlers. It lets
 * the user pick an image file, checks it against the Backup.ini stored beside it, confirms the
 * target and hands the restore off as a TCP message. Two modes share the code. RestoreTab writes
 * one image onto a drive letter through a dd-style command line, and RestoreHDDTab writes an OS
 * image onto a whole hard disk. btnBrowseDiskImgFile_Click fills txtDiskImgFilePath, and
 * btnResore_Click reads it later. Cancelling through pictBkpstop_Click writes marker files, and
 * the restore click deletes the disk image marker before it starts again.
 */
using System;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using IDComponent.Utility;
using UserControls;
using UserControls.Utility;
using IDComponent.TCP;
using System.Management;
using BriveDor.DiskImageBackup;
using Newtonsoft.Json.Linq;

namespace Backup.Controls
{
    public partial class DiskImageControl: UserControl
    {
        #region DiskImage Events
        #region DiskImageControl_VisibleChanged
        /// <summary>
        /// In restore mode the backup options panel is hidden. Otherwise the chained assignment
        /// copies btnScheduleNow.Enabled into pnlBackupOptions.Enabled and then into
        /// pnlBackupOptions1.Visible, so both follow the schedule button's state. Any exception is
        /// swallowed.
        /// </summary>
        void DiskImageControl_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (RestoreTab)
                {
                    this.pnlBackupOptions.Hide();
                }
                else
                {
                    this.pnlBackupOptions1.Visible = this.pnlBackupOptions.Enabled = this.btnScheduleNow.Enabled;
                }
            }
            catch { }
        }
        #endregion
        #region picOnlineBkpHelp_Click
        /// <summary>
        /// Attaches help text to the online-backup help icon through the shared tooltipLocalBkp
        /// component. Calling SetToolTip again replaces the earlier text.
        /// </summary>
        private void pictOnlineBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                this.tooltipLocalBkp.SetToolTip(this.pictOnlineBkpHelp, "Backup entire drive to a local \ndestination drive and upload to cloud");
            }
            catch { }
        }
        #endregion
        #region picLocalBkpHelp_Click
        /// <summary>
        /// Same pattern as the online help icon: the local-backup help text is attached to its icon
        /// through the shared tooltip component.
        /// </summary>
        private void pictLocalBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                this.tooltipLocalBkp.SetToolTip(this.pictLocalBkpHelp, "Backup your entire drive to \na local destination drive");
            }
            catch { }
        }
        #endregion
        #region picRefreshHelp_Click
        /// <summary>
        /// Attaches the longer help text to the refresh help icon. The text is built from three
        /// concatenated literals, and embedded newlines keep the tooltip narrow.
        /// </summary>
        private void pictRefreshHelp_Click(object sender, EventArgs e)
        {
            try
            {
                this.tooltipLocalBkp.SetToolTip(this.pictRefreshHelp, "BriveDor will create a single disk image file of the \nentire drive in the selected local destination\n(fixed / external / mapped or NAS drive)." + "\n\nThen, the same disk image file will get backed up \nto the cloud. Therefore, ensure that the selected \nlocal destination drive is equal to or greater " + "\nthan the source drive size.");
            }
            catch { }
        }
        #endregion
        #region picRestoreTabHDD_Click
        /// <summary>
        /// Realigns the hard-disk restore controls before filling the list view, so the list is
        /// populated in its final layout. Errors are ignored.
        /// </summary>
        private void pictRestoreTabHDD_Click(object sender, EventArgs e)
        {
            try
            {
                RestoreHDDCtrlsAlign();
                FillHardDiskRestoreListView();
            }
            catch { }
        }
        #endregion
        #region btnRefreshDrives_Click
        /// <summary>
        /// Reloads the drive combo box. Unlike the tooltip handlers, a failure here is written to
        /// the trace log rather than silently dropped.
        /// </summary>
        private void btnRefreshDrives_Click(object sender, EventArgs e)
        {
            try
            {
                AddDrivesToCmbbox();
            }
            catch (Exception ex)
            {
                this.objUtil.Write_Trace(this.objUtil.FormatExceptionData(ex));
            }
        }
        #endregion
        #region pictBkpstop_Click
        private void pictBkpstop_Click(object sender, EventArgs e)
        {
            try
            {
                string bkpCancelCnfm = string.Empty;
                // The prompt depends on the mode: restore modes use a fixed restore-cancel
                // sentence, and backup mode uses the localized DISKIMG_BKP_CANCEL_CNF text.
                if (this.RestoreHDDTab || this.RestoreTab)
                    bkpCancelCnfm = "Are you sure, you want to cancel Disk Image restore?";
                else
                    bkpCancelCnfm = LocalizationUtility.GetLocalizedMessage("DISKIMG_BKP_CANCEL_CNF");

                if (MessageBoxForm.Show(bkpCancelCnfm, this.ELMERAIDRIVE, MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                {
                    // Only requests cancellation of the worker; the running job is not stopped
                    // here. The value "3" is then written to sch_term_diskimg.txt and sch_term.txt
                    // in the log folder. btnResore_Click deletes sch_term_diskimg.txt before a new
                    // restore, so a leftover marker does not affect the next run.
                    this.worker.CancelAsync();
                    objUtil.WriteintoUTF8file(this.GlobalOp.sLogPath, "sch_term_diskimg.txt", "3", true);
                    objUtil.WriteintoUTF8file(this.GlobalOp.sLogPath, "sch_term.txt", "3", true);
                    // Resets the UI right after the request: it hides the progress display,
                    // re-enables the controls and hides the dummy progress indicator.
                    BackupProgressCtrl(false);
                    EnableDisableCtrls(true);
                    ShowHideDummyProgress(false);
                }
            }
            catch (Exception Ex)
            {
                this.objUtil.Write_Trace("Error in DiskImageControl.pictBkpstop_Click: " + Ex.ToString());
            }
        }
        #endregion
        #region btnBrowseDir_Click
        /// <summary>
        /// Opens a local file browser limited to *.img that also lists network drives. The chosen
        /// path is then checked for the .img extension, its folder layout, partition-table images
        /// and, in hard-disk mode, a matching OS image in Backup.ini. Only a path that passes every
        /// check is written to txtDiskImgFilePath.
        /// </summary>
        private void btnBrowseDiskImgFile_Click(object sender, EventArgs e)
        {
            try
            {
                LocalFileBrowseDialog browse = new LocalFileBrowseDialog();
                browse.Filter = "*.img";
                browse.IsMultiSelect = false;
                browse.IncludeNetworkDrive = true;

                string sSelectedPath = string.Empty;
                if (this.RestoreHDDTab)
                {
                    browse.Caption = "Select the OS Disk Image (.img) file from BriveDorDiskImage folder.";
                }
                else
                {
                    browse.Caption = LocalizationUtility.GetLocalizedMessage("DISKIMG_SEL_BKP_DIR");
                }
                if (browse.ShowDialog() == DialogResult.OK)
                {
                    // The text box is cleared as soon as the user confirms. A rejected selection
                    // therefore never leaves the previous path in place.
                    txtDiskImgFilePath.Text = string.Empty;
                    sSelectedPath = browse.FileName;
                    // The extension is checked again after the dialog, even though the browser is
                    // already filtered to *.img.
                    if (!sSelectedPath.EndsWith(".img"))
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("DISKIMG_SEL_BKP_DIR"));
                        browse.Close();
                        browse.Dispose();
                        return;
                    }

                    var rootPath = Directory.GetDirectoryRoot(sSelectedPath);

                    #region Validation checks to show correct Image location path (backup-path\BriveDorDiskImage\bakWindowsName\image.img)
                    // Strips the file name and then up to two more segments, then keeps the last
                    // remaining segment. For E:\a\X\bakWin\image.img this gives E:\a\X\bakWin,
                    // then E:\a\X, then E:\a, and finally "a". For E:\X\bakWin\image.img it ends
                    // at "E:", which has no backslash.
                    var parentDir = sSelectedPath.Substring(0, sSelectedPath.LastIndexOf('\\'));
                    if (parentDir.Contains('\\'))
                        parentDir = parentDir.Substring(0, parentDir.LastIndexOf('\\'));
                    if (parentDir.Contains('\\'))
                        parentDir = parentDir.Substring(0, parentDir.LastIndexOf('\\'));
                    if (parentDir.Contains('\\'))
                        parentDir = parentDir.Substring(parentDir.LastIndexOf('\\') + 1);
                    #endregion

                    // The path is accepted if the segment found above equals IBIDDISKIMAGEDATA, or
                    // if the path lies under a root-level IBIDDISKIMAGEDATA folder. For example,
                    // E:\X\bakWin\image.img (with X as that folder name) passes only through the
                    // second test.
                    if (!parentDir.Equals(IBIDDISKIMAGEDATA) &&
                        !sSelectedPath.StartsWith(rootPath.TrimEnd('\\') + @"\" + IBIDDISKIMAGEDATA + @"\"))
                    {

                        MessageBoxForm.Show("Invalid Path. Please select image from " + IBIDDISKIMAGEDATA + " folder.");
                        this.txtDiskImgFilePath.Clear();
                        this.txtDiskImgFilePath.Focus();
                        return;
                    }

                    // Files ending in MBR.img or GPT.img hold the partition table that is saved
                    // beside the volume images. The hard-disk restore looks for them later by
                    // DiskType, so they are refused as restore sources.
                    if (sSelectedPath.EndsWith("MBR.img") || sSelectedPath.EndsWith("GPT.img"))
                    {
                        MessageBoxForm.Show("System reserved [MBR / GPT] cannot be restored.");
                        this.txtDiskImgFilePath.Focus();
                        browse.Close();
                        browse.Dispose();
                        return;
                    }

                    if (this.RestoreHDDTab)
                    {
                        string sOSName = string.Empty;

                        // Hard-disk mode needs a Backup.ini in the same folder as the image. Its
                        // DiskBackup/OSName value must be non-empty and must not equal
                        // Non_OS_Drive (compared after trimming, ignoring case). This keeps
                        // data-only images out of a whole-disk restore.
                        string sparentDir = sSelectedPath.Substring(0, sSelectedPath.LastIndexOf("\\"));
                        if (File.Exists(sparentDir + @"\" + "Backup.ini"))
                        {
                            this.objUtil.ReadDiskBackupIniFile(sparentDir, "Backup.ini", "DiskBackup", "OSName", ref sOSName);
                            if (string.IsNullOrEmpty(sOSName))
                            {
                                MessageBoxForm.Show("Select the operating system disk image file.");
                                return;
                            }
                            if (sOSName.Trim().ToLowerInvariant() == "Non_OS_Drive".ToLowerInvariant())
                            {
                                MessageBoxForm.Show("Select the operating system disk image file.");
                                return;
                            }
                        }
                        else
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BACKUP_INI_MISSING"), this.ELMERAIDRIVE);
                            this.txtDiskImgFilePath.Focus();
                            this.txtDiskImgFilePath.Clear();
                            return;
                        }
                        // Collapses doubled backslashes before the path is stored, so later code
                        // that splits on '\\' sees single separators.
                        txtDiskImgFilePath.Text = sSelectedPath.Replace(@"\\", @"\");
                    }
                    else
                    {
                        txtDiskImgFilePath.Text = sSelectedPath.Replace(@"\\", @"\");
                    }
                }
                browse.Close();
                browse.Dispose();
            }
            catch (Exception ex)
            {
                this.objUtil.Write_Trace("Error in DiskImageControl.btnBrowseDiskImgFile_Click : " + ex.ToString());
            }
        }
        #endregion
        #region btnResore_Click
        /// <summary>
        /// Checks the selected image, then mode-specific rules, then size and confirmation. It then
        /// rewrites mapped-drive paths to UNC and builds a CRLF-separated message for the MAINUI
        /// endpoint. Every failed check shows a message and returns. No restore process is started
        /// here; the work is handed off through TCPClientWrapper at the end.
        /// </summary>
        private void btnResore_Click(object sender, EventArgs e)
        {
            try
            {
                #region Validations
                // If the service is stopped, HandleServiceStopped subscribers are notified and
                // nothing else runs.
                if (Util.IsServiceStopped())
                {
                    if (HandleServiceStopped != null)
                        HandleServiceStopped(this, new EventArgs());

                    return;
                }

                // Both restore keys in the user profile are cleared first. They are set again only
                // after a confirmed hard-disk restore, so any abort or partition restore leaves
                // them empty.
                this.objUtil.WriteUserProfile(GlobalOp.sAppPath + this.IBCOMMON + "\\", this.IBWINIDRIVEINI, this.ELMERAIDRIVE, "DiskImageOpType", string.Empty);
                this.objUtil.WriteUserProfile(GlobalOp.sAppPath + this.IBCOMMON + "\\", this.IBWINIDRIVEINI, this.ELMERAIDRIVE, "DiskImageRestoreImagePath", string.Empty);

                // The progress thread is started here, before any validation, and only if the
                // worker exists and is idle.
                if (this.worker != null && !this.worker.IsBusy)
                {
                    StartProgressThread();
                }
                long imageSize = 0;
                string ddCommnadLine = string.Empty;
                string restoreDriveID = string.Empty;
                string driveLetter = string.Empty;
                string hardDiskTitle = string.Empty;
                string filename = txtDiskImgFilePath.Text.Trim();
                // backupIniPath is the image's folder with its trailing backslash. For
                // E:\X\bakWin\image.img it is E:\X\bakWin\, and Backup.ini is read from there.
                // osDrive is the root of the Windows system folder, such as C:\.
                string backupIniPath = filename.Substring(0, filename.LastIndexOf('\\') + 1);
                string osDrive = Path.GetPathRoot(Environment.SystemDirectory).Trim();
                FileInfo imageFileInfo = null;

                if (string.IsNullOrEmpty(filename))
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("DISKIMG_RST_SEL_IMG"), this.ELMERAIDRIVE);
                    this.txtDiskImgFilePath.Focus();
                    return;
                }
                if (!File.Exists(filename))
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("DISKIMG_FILE_NOTFOUND"), this.ELMERAIDRIVE);
                    this.txtDiskImgFilePath.Focus();
                    return;
                }

                string iniFileLocation = backupIniPath + @"Backup.ini";

                // A BackupStatus other than "success" (ignoring case) is refused outright in
                // hard-disk mode. In partition mode the user may choose to continue. If Backup.ini
                // is missing this check is skipped; the hard-disk branch then stops at its own
                // check further down.
                if (File.Exists(iniFileLocation))
                {
                    string backupStatus = string.Empty;
                    this.objUtil.ReadDiskBackupIniFile(backupIniPath, "Backup.ini", "DiskBackup", "BackupStatus", ref backupStatus);
                    if (backupStatus.ToLowerInvariant() != "success")
                    {
                        if (this.RestoreHDDTab)
                        {
                            MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_INVALID_IMAGE_FILE"), filename), this.ELMERAIDRIVE);
                            this.txtDiskImgFilePath.Focus();
                            this.txtDiskImgFilePath.Clear();
                            return;
                        }
                        else
                        {
                            if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_INVALID_IMG_FILE"), filename), this.ELMERAIDRIVE, MessageBoxFormButtons.YesNo) == DialogResult.No)
                            {
                                this.txtDiskImgFilePath.Focus();
                                this.txtDiskImgFilePath.Clear();
                                return;
                            }
                        }
                    }
                }

                if (this.RestoreTab)
                {
                    #region DiskImageRestore

                    // The drive list row text is a root such as D:\, the same form as osDrive and
                    // as the first three characters of the image path. That is why those
                    // comparisons work.
                    if (this.listView_DrivesList.m_ListViewControl.SelectedItems.Count == 0)
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("DISKIMG_SEL_DST_DRIVE"), this.ELMERAIDRIVE);
                        this.listView_DrivesList.Focus();
                        return;
                    }
                    driveLetter = this.listView_DrivesList.m_ListViewControl.SelectedItems[0].Text.Trim();

                    #region Update Drive ID

                    // Column 4 caches the volume device ID. If it is empty, the ID is looked up
                    // once from the row's first column and stored back in the row. For example,
                    // \??\Volume{x} becomes \\?\Volume{x}\.
                    if (string.IsNullOrEmpty(this.listView_DrivesList.m_ListViewControl.SelectedItems[0].SubItems[4].Text.Trim()))
                    {
                        string sDiskID = GetDriveID(this.listView_DrivesList.m_ListViewControl.SelectedItems[0].SubItems[0].Text.Trim());
                        sDiskID = sDiskID.Replace(@"\??\", @"\\?\") + @"\";
                        this.listView_DrivesList.m_ListViewControl.SelectedItems[0].SubItems[4].Text = sDiskID;
                        if (string.IsNullOrEmpty(this.listView_DrivesList.m_ListViewControl.SelectedItems[0].SubItems[4].Text.Trim()))
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("DISKIMG_NO_DRIVE_ID"), this.ELMERAIDRIVE);
                            return;
                        }
                    }
                    #endregion

                    #region Validation for OS Drive and Source and Destination drive
                    // The Windows drive cannot be a destination. Neither can the drive that holds
                    // the image file, found by comparing the image path's first three characters
                    // with the selected root.
                    if (driveLetter.ToLowerInvariant() == osDrive.ToLowerInvariant())
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("DISKIMG_OS_DRIVE_SEL"), this.ELMERAIDRIVE);
                        this.listView_DrivesList.Focus();
                        return;
                    }

                    if (driveLetter == filename.Substring(0, 3))
                    {
                        MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_SAME_SRC_RST"), driveLetter[0]), this.ELMERAIDRIVE);
                        this.listView_DrivesList.Focus();
                        return;
                    }
                    #endregion

                    #endregion
                }
                else if (this.RestoreHDDTab)
                {
                    string sDiskType = string.Empty;
                    string bIsSinglePartition = string.Empty;
                    this.objUtil.ReadDiskBackupIniFile(backupIniPath, "Backup.ini", "DiskBackup", "DiskType", ref sDiskType);
                    this.objUtil.ReadDiskBackupIniFile(backupIniPath, "Backup.ini", "DiskBackup", "IsSinglePartition", ref bIsSinglePartition);
                    // An image whose folder is directly inside a root-level IBIDDISKIMAGEDATA
                    // folder counts as an old-format image and is refused. For E:\X\ with X as
                    // that name, "E" + ":\" + X equals the trimmed folder path.
                    if ((backupIniPath[0].ToString() + @":\" + this.IBIDDISKIMAGEDATA) == backupIniPath.TrimEnd('\\'))
                    {
                        this.objUtil.Write_Trace("[HDD Restore]: Old disk image trying to restore. Aborting Restore.");
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_OLD_IMAGE_SELECTED"), this.ELMERAIDRIVE);
                        this.txtDiskImgFilePath.Focus();
                        this.txtDiskImgFilePath.Clear();
                        return;
                    }
                    if (!File.Exists(iniFileLocation))
                    {
                        this.objUtil.Write_Trace("[HDD Restore]: Backup.ini was not found. Aborting Restore.");
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BACKUP_INI_MISSING"), this.ELMERAIDRIVE);
                        this.txtDiskImgFilePath.Focus();
                        this.txtDiskImgFilePath.Clear();
                        return;
                    }

                    // The partition-table checks run only when IsSinglePartition reads "false"
                    // after trimming and ignoring case; an empty or other value skips them. With
                    // DiskType GPT, both GPT.img and a GPT_BackupStatus of "success" are required.
                    if (!string.IsNullOrEmpty(bIsSinglePartition) && bIsSinglePartition.Trim().ToLowerInvariant() == "false")
                    {
                        if (!string.IsNullOrEmpty(sDiskType))
                        {
                            if (!File.Exists(backupIniPath + sDiskType + ".img"))
                            {
                                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_MBRGPT_FILE_MISSING"));
                                return;
                            }

                        }
                        else
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_DISK_TYPE_MISSING"));
                            return;
                        }

                        string sMbrGptStatus = string.Empty;
                        this.objUtil.ReadDiskBackupIniFile(backupIniPath, "Backup.ini", "DiskBackup", sDiskType + "_BackupStatus", ref sMbrGptStatus);
                        if (sMbrGptStatus.ToLowerInvariant() != "success")
                        {
                            MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_INVALID_IMAGE_FAILURE"), filename), this.ELMERAIDRIVE);
                            this.txtDiskImgFilePath.Focus();
                            this.txtDiskImgFilePath.Clear();
                            return;
                        }
                    }

                    //Validate files
                    if (!IsHardDiskRestoreInputValid()) return;

                    //Validate volume/hard disk size
                    if (!IsHardDiskRestoreSizeValid()) return;

                    restoreDriveID = this.lvwRestoreHDD.m_ListViewControl.SelectedItems[0].SubItems[0].Text;
                }
                #endregion

                #region Get Image Size
                // ImageSize may carry a unit suffix: "1048576 bytes" is trimmed to 1048576 before
                // conversion. If the key is empty, the image file's own length is used instead.
                hardDiskTitle = string.Empty;
                this.objUtil.ReadDiskBackupIniFile(backupIniPath, "Backup.ini", "DiskBackup", "ImageSize", ref hardDiskTitle);
                if (hardDiskTitle.Contains("bytes"))
                {
                    hardDiskTitle = hardDiskTitle.Substring(0, hardDiskTitle.LastIndexOf("bytes")).Trim();
                }
                if (!string.IsNullOrEmpty(hardDiskTitle))
                {
                    imageSize = Convert.ToInt64(hardDiskTitle);
                }
                else
                {
                    imageFileInfo = new FileInfo(filename);
                    imageSize = imageFileInfo.Length;
                }
                #endregion

                #region Confirm Restore
                if (this.RestoreTab)
                {
                    // The destination drive must be ready and its total size (not its free space)
                    // must be at least the image size. The user then confirms overwriting the
                    // drive letter.
                    DriveInfo destinationRoot = new DriveInfo(driveLetter);

                    if (!destinationRoot.IsReady)
                    {
                        MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_SEL_DRIVE_NOT_READY"), driveLetter), this.ELMERAIDRIVE);
                        return;
                    }
                    if (destinationRoot.TotalSize < imageSize)
                    {
                        MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_RST_LESS_SIZE"), driveLetter[0]), this.ELMERAIDRIVE);
                        return;
                    }
                    if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_RST_CNF"), driveLetter[0]), this.ELMERAIDRIVE, MessageBoxFormButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }
                if (this.RestoreHDDTab)
                {
                    // Lists the volumes currently on the target disk so the confirmation names
                    // them. The list is joined with commas and the trailing comma removed, so
                    // ["D:", "E:"] shows as D:,E:, and an empty list shows nothing.
                    string sVolumeDriveID = this.lvwRestoreHDD.m_ListViewControl.SelectedItems[0].SubItems[3].Text;
                    List<string> sNewDisks = restoreUtil.GetVolumesOfDisk(sVolumeDriveID);
                    string hardDiskVolume = string.Empty;
                    foreach (string diskVol in sNewDisks)
                    {
                        hardDiskVolume += diskVol;
                        hardDiskVolume += (",");
                    }
                    hardDiskVolume = hardDiskVolume.TrimEnd(',');

                    if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_RESTORE_HDD_CONFIRMATION"), restoreDriveID, hardDiskVolume), this.ELMERAIDRIVE, MessageBoxFormButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }

                    // Only a confirmed hard-disk restore records RestoreHDDClicked and the image
                    // path in the user profile, replacing the values cleared at the start.
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + this.IBCOMMON + "\\", this.IBWINIDRIVEINI, this.ELMERAIDRIVE, "DiskImageOpType", "RestoreHDDClicked");
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + this.IBCOMMON + "\\", this.IBWINIDRIVEINI, this.ELMERAIDRIVE, "DiskImageRestoreImagePath", this.txtDiskImgFilePath.Text);
                }
                #endregion

                #region For Mapdrive, take user input for UNCPath

                // When the image's drive letter is a mapped network drive, the letter is swapped
                // for its UNC root. For Z:\X\a.img with root \\host\share, filename becomes
                // \\host\share\X\a.img. srcFilename keeps the original Z: path for the message.
                string path = filename[0].ToString();
                string srcFilename = filename;
                if (char.IsLetter(path, 0) && new DriveInfo(path).DriveType == DriveType.Network)
                {
                    string currUncPath = objUtil.LetterToUNCPath(path);

                    if (string.IsNullOrEmpty(currUncPath.Trim()))
                    {
                        MessageBoxForm.Show("DiskImageRestore: Unable to get the UNC path of the source drive: " + path);
                        return;
                    }
                    filename = currUncPath + filename.Substring(2);

                    objUtil.Write_Trace("DiskImageRestore UNC Path - Old: " + filename);

                    // While the map-details dialog is open, its StopServicePolling event is
                    // forwarded to this control. The handler is removed after the dialog closes;
                    // removing a new delegate works because delegates to the same method and
                    // target compare equal. If the dialog ends with anything but OK, the restore
                    // is abandoned.
                    DiskImageMapDetails mapdriveDetails = new DiskImageMapDetails(path, currUncPath);
                    mapdriveDetails.StopServicePolling += new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);
                    DialogResult dResult = mapdriveDetails.ShowDialog();
                    mapdriveDetails.StopServicePolling -= new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);
                    if (dResult != DialogResult.OK)
                        return;

                    // If the user edited the UNC root in the dialog, only that prefix of filename
                    // is replaced and the rest of the path is kept.
                    if (!string.IsNullOrEmpty(mapdriveDetails.UNCPath))
                    {
                        if (mapdriveDetails.UNCPath != currUncPath)
                        {
                            filename = filename.Replace(currUncPath, mapdriveDetails.UNCPath);
                        }
                    }
                    objUtil.Write_Trace("DiskImageRestore UNC Path: After update: " + filename);
                }
                #endregion

                #region For Normal partition restore

                string sDiskId = string.Empty;

                if (this.RestoreTab)
                {
                    string sImageSize = Convert.ToString(imageSize);
                    // The cached device ID is turned into a device path by replacing every '?'
                    // with '.' and dropping the trailing backslash. For example, \\?\Volume{x}\
                    // becomes \\.\Volume{x}. The command line then sets a 4096-byte block size and
                    // uses the image size as count.
                    sDiskId = this.listView_DrivesList.m_ListViewControl.SelectedItems[0].SubItems[4].Text.Replace("?", ".").TrimEnd('\\');
                    /* About ddCommnadLine Strings :-
                     * iflag=COE will ignore input Errors in Case CD/DVD
                     * oflag=COE will ignore out put errors in Case of DVD-R
                     */
                    ddCommnadLine = "if=\"" + filename + "\" iflag=coe of=" + sDiskId + " oflag=coe bs=4096 count=" + sImageSize;

                    objUtil.Write_Trace("Disk Image Restore Cmdline : " + ddCommnadLine);
                }
                #endregion

                #region Logs
                objUtil.Write_Trace("Started Disk Image Restore to '" + (this.RestoreTab ? driveLetter : restoreDriveID));

                // Before the start, any old Disk_trace.txt in the common folder and any leftover
                // sch_term_diskimg.txt cancel marker are deleted.
                if (File.Exists(GlobalOp.sAppPath + this.IBCOMMON + "\\" + "Disk_trace.txt"))
                {
                    Util.DeleteFileEx(GlobalOp.sAppPath + this.IBCOMMON + "\\" + "Disk_trace.txt");
                }
                if (File.Exists(this.GlobalOp.sLogPath + "sch_term_diskimg.txt"))
                {
                    File.Delete(this.GlobalOp.sLogPath + "sch_term_diskimg.txt");
                }
                #endregion

                // Controls are disabled and the start time is recorded before logging and sending
                // the request.
                EnableDisableCtrls(false);
                this.startTime = DateTime.Now.ToLocalTime();

                // The session log path is \<current user>\Session\Restore\<sSessionlog>. A header
                // line is written first, then a start line that names the drive letter and disk
                // ID, or the hard-disk ID.
                objUtil.Write_Log(string.Format(@"\{0}\{1}\{2}\{3}", Util.CurrentUser(this.GlobalOp.sLogPath), "Session", "Restore", sSessionlog), "[HEADER:]", 0);
                if (RestoreTab)
                    objUtil.Write_Log(string.Format(@"\{0}\{1}\{2}\{3}", Util.CurrentUser(this.GlobalOp.sLogPath), "Session", "Restore", sSessionlog), "Started Disk Image Restore to '" + driveLetter + "' drive with disk Id = " + sDiskId, 0);
                else if (RestoreHDDTab)
                    objUtil.Write_Log(string.Format(@"\{0}\{1}\{2}\{3}", Util.CurrentUser(this.GlobalOp.sLogPath), "Session", "Restore", sSessionlog), "Started Disk Image Restore to '" + restoreDriveID + "'", 0);

                // The executable path is wrapped in double quotes so that a startup folder with
                // spaces stays one field.
                string decQuotes = string.Format("\"{0}{1}\"", Application.StartupPath + "\\", IBID_DISKIMAGEBACKUPEXE);
                string arguments = ddCommnadLine;
                string exepath = decQuotes;
                string act = string.Empty;
                string message = string.Empty;
                if (RestoreTab)
                {
                    act = "DiskRestore";

                    this.opTypeActive = OpType.DiskRestore;

                    // The message has seven CRLF-separated lines: action, executable, dd
                    // arguments, image path (possibly UNC), drive letter, device path and original
                    // path. The hard-disk branch keeps the same seven positions, with an empty
                    // arguments line, the disk ID from column 3 and the DiskType from Backup.ini.
                    message = act + "\r\n" +
                        exepath + "\r\n" +
                        arguments + "\r\n" +
                        filename + "\r\n" +
                        driveLetter + "\r\n" +
                        sDiskId + "\r\n" +
                        srcFilename;
                }
                else if (RestoreHDDTab)
                {
                    string sLiveDiskType = string.Empty;
                    this.objUtil.ReadUserProfile(backupIniPath + "\\", "Backup.ini", "DiskBackup", "DiskType", ref sLiveDiskType);

                    act = "DiskRestoreHDD";

                    this.opTypeActive = OpType.DiskRestoreHDD;

                    message = act + "\r\n" +
                        exepath + "\r\n" +
                        string.Empty + "\r\n" +
                        filename + "\r\n" +
                        lvwRestoreHDD.m_ListViewControl.SelectedItems[0].SubItems[3].Text + "\r\n" +
                        sLiveDiskType + "\r\n" +
                        srcFilename;
                }

                objUtil.Write_Trace("[Disk Image]: Sent TCP message from client.");
                // The restore request goes out through the singleton TCP client as an
                // AppBringToFront command for MAINUI, carrying the message built above.
                TCPClientWrapper.Instance.SendMessage(new ApplicationCommand("MAINUI", ApplicationCommands.AppBringToFront, message));
            }
            catch (Exception ex)
            {
                this.objUtil.Write_Trace("Error in DiskImageControl.btnResore_Click: " + ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Passes the dialog's event on to this control's own StopServicePolling subscribers with
        /// this control as sender. If there are no subscribers it does nothing.
        /// </summary>
        private void MapDriveDetails_StopServicePolling(object sender, Util.StatusEventArgs e)
        {
            if (this.StopServicePolling != null)
                this.StopServicePolling(this, e);
        }
        #endregion Disk Image Events
    }
}
