/*
 * Supports a disk-image control for backup and restore. Before a backup it works out how much
 * space the checked source drives need and how much the destination drive can offer. Before a
 * restore to a whole disk it checks the chosen disk and compares its size with values read from
 * Backup.ini. A restore starts by writing a command file and then polling for status files.
 * Progress reaches the UI through a BackgroundWorker: it rereads a shared progress file and parses
 * its attributes into labels and the progress bar. SubscribeToMessages should run first, because
 * it loads sTempUserName, and progress updates are only shown when the reported user matches that
 * name.
 */
namespace Backup.Controls
{
    using Client.Utility;
    using Backup;
    using IDComponent.AppResource;
    using IDComponent.Utility;
    using IDComponent.TCP;
    using BriveDor.DiskImageBackup;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Microsoft.CSharp;
    using UserControls.Utility;
    using System.Runtime.CompilerServices;
    using UserControls;
    using System.Collections.Generic;

    public partial class DiskImageControl : UserControl
    {
        /// <summary>
        /// Adds up the full capacity of every checked drive, not just its used space. For the OS
        /// drive it also adds the size of the bootable partition. If an exception is thrown part
        /// way, the method logs it and returns the total reached so far.
        /// </summary>
        private long GetRequiredSize()
        {
            long requiredSpace = 0;
            try
            {
                DiskBackup objDiskBackup = new DiskBackup();
                string osDrive = objDiskBackup.GetOSDrive();
                // The item text must match a value such as "C:\" exactly for the system-partition
                // extra to be added, so the list items are expected to hold the drive root.
                string systemDrive = osDrive + Path.DirectorySeparatorChar.ToString();
                foreach (ListViewItem lvi in listView_DrivesList.m_ListViewControl.CheckedItems)
                {
                    // Only the first character of the item text is used as the drive letter.
                    DriveInfo di = new DriveInfo(lvi.Text[0].ToString());
                    requiredSpace += di.TotalSize;

                    //If the source drive is a system partition, add the MBR and GPT size
                    // calc MBR and GPT
                    if (systemDrive.Equals(lvi.Text))
                    {
                        // The extra size is only added when the OS partition is not the sole
                        // system partition. When it is the sole one, no separate boot area is
                        // counted.
                        if (objDiskBackup.IsSingleSystemOSPartition() == false)
                        {
                            string DiskIndex = objDiskBackup.GetDiskIndex(systemDrive);
                            List<DiskBackup.PartitionInfo> pInfo = objDiskBackup.GetBootablePartitionInfo(DiskIndex);
                            if (pInfo != null && pInfo.Count > 0)
                            {
                                // Multiplies in UInt64 before narrowing to long. For example,
                                // 1,048,576 blocks of 512 bytes gives 536,870,912 bytes added to
                                // the total.
                                UInt64 sizeMBRGPT = (UInt64)pInfo[0].NumberOfBlocks * (UInt64)pInfo[0].BlockSize;
                                requiredSpace += Convert.ToInt64(sizeMBRGPT);
                            }
                        }
                    }
                }
            }
            catch (Exception excpn)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(excpn));
            }
            return requiredSpace;
        }

        /// <summary>
        /// Calculates the free space on the destination drive based on the files with .img extension ending
        /// with the drive letter of the selected source drive.
        /// </summary>
        /// <returns>A long value representing the free size on the destination drive.</returns>
        private long GetDestinationFreeSize()
        {
            // Stays 0 if the destination drive cannot be read, because the catch returns whatever
            // was accumulated.
            long freeSpace = 0;
            try
            {
                DiskBackup objDiag = new DiskBackup();
                string compname = string.Empty;
                compname = Environment.MachineName;
                // Falls back to the stored user's computer name only when Environment.MachineName
                // is empty. The name forms one folder level of the image path.
                if (string.IsNullOrEmpty(compname))
                    compname = objUtil.GetCompName(sTempUserName);

                string osDrive = objDiag.GetOSDrive();
                string systemDrive = osDrive + Path.DirectorySeparatorChar;

                string destinationDrivePath = cmbbox_Drives.Text.Trim() + ":\\";
                DriveInfo di = new DriveInfo(destinationDrivePath);
                // Starts from the real free space. The existing image files below are then added,
                // so space already held by a previous image of the same drive counts as available.
                // For example, 10 GB free plus an existing 40 GB DiskImage[C].img gives 50 GB.
                freeSpace = di.TotalFreeSpace;

                foreach (ListViewItem lvi in listView_DrivesList.m_ListViewControl.CheckedItems)
                {
                    // Then calculate the free size in the destination Hard disk with the corresponding suffix.
                    string destFilesPath = destinationDrivePath + IBIDDISKIMAGEDATA + "\\" + compname + Path.DirectorySeparatorChar +
                                          lvi.Text[0].ToString();

                    string imageFileName = string.Format("DiskImage[{0}].img", lvi.Text[0].ToString());

                    string imageFilePath = destFilesPath + Path.DirectorySeparatorChar + imageFileName;
                    if (File.Exists(imageFilePath))
                    {
                        FileInfo fi = new FileInfo(imageFilePath);
                        freeSpace += fi.Length;
                    }

                    // Only the OS drive's folder is checked for MBR.img and GPT.img, which matches
                    // the extra boot-area size that GetRequiredSize adds for that drive.
                    if (systemDrive.Equals(lvi.Text))
                    {
                        string MBRFilePath = destFilesPath + Path.DirectorySeparatorChar + "MBR.img";
                        string GPTFilePath = destFilesPath + Path.DirectorySeparatorChar + "GPT.img";

                        if (File.Exists(MBRFilePath))
                        {
                            FileInfo fi = new FileInfo(MBRFilePath);
                            freeSpace += fi.Length;
                        }

                        if (File.Exists(GPTFilePath))
                        {
                            FileInfo fi = new FileInfo(GPTFilePath);
                            freeSpace += fi.Length;
                        }
                    }
                }
            }
            catch (Exception excpn)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(excpn));
            }

            return freeSpace;
        }

        /// <summary>
        /// Looks up the volume device ID for a drive letter through WMI Win32_Volume. The match on
        /// "X:" ignores case. It returns an empty string when no volume has that letter or when the
        /// query fails.
        /// </summary>
        private string GetDriveID(string strDriveLetter)
        {
            string strDriveID = string.Empty;
            try
            {
                // Win32_Volume reports DriveLetter with a trailing colon, so the colon is added
                // before comparing.
                strDriveLetter += ":";
                ManagementObjectSearcher objMOS = new ManagementObjectSearcher("Select * from Win32_Volume");
                foreach (ManagementObject objMO in objMOS.Get())
                {
                    string deviceid = objMO["DeviceID"].ToString();
                    object driveLetter = objMO["DriveLetter"];
                    // Volumes without a drive letter report null here and are skipped.
                    if (driveLetter != null && strDriveLetter.ToLowerInvariant() == driveLetter.ToString().ToLowerInvariant())
                    {
                        strDriveID = deviceid.ToString();
                        break;
                    }
                }
            }
            catch (Exception excpn)
            {
                objUtil.Write_Trace("Error in DiskImageControl.GetDriveID: " + excpn.Message);
            }
            return strDriveID;
        }

        /// <summary>
        /// Runs "mountvol" with no arguments through cmd.exe and returns its output split into
        /// non-empty lines. On any failure it shows a localized error and returns an empty array,
        /// so callers can iterate without a null check.
        /// </summary>
        private string[] GetMountVolOp()
        {
            string[] disks;
            try
            {
                string result = string.Empty;
                string arg = "/c mountvol";

                Process volProcess = new Process();
                volProcess.StartInfo.FileName = "cmd.exe";
                volProcess.StartInfo.Arguments = arg;
                volProcess.StartInfo.UseShellExecute = false;
                volProcess.StartInfo.RedirectStandardOutput = true;
                volProcess.StartInfo.CreateNoWindow = true;
                volProcess.Start();

                // Output is read to the end before WaitForExit. This avoids a hang when the child
                // process fills the redirected output buffer and waits for it to be drained.
                result = volProcess.StandardOutput.ReadToEnd();
                volProcess.WaitForExit();
                volProcess.Close();
                volProcess.Dispose();

                disks = result.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                return disks;
            }
            catch (Exception excpn)
            {
                MessageBoxForm.Show(LocalizationUtility.GetLocalizationString("ERR_GET_MOUNT_VOL") + excpn.Message);
                return new string[0];
            }
        }

        /// <summary>
        /// Checks run in a fixed order and return false at the first failure, after showing a
        /// message. They are: a disk must be selected, more than one disk must be listed, the
        /// target must not be the disk holding the image, the target must not be the disk running
        /// the OS, and the target must not be a removable USB disk. Exceptions are logged and also
        /// give false.
        /// </summary>
        private bool IsHardDiskRestoreInputValid()
        {
            bool isValid = false;
            try
            {
                if (lvwRestoreHDD.m_ListViewControl.SelectedItems.Count <= 0)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SELECT_DISK_FOR_RESTORE"));
                    lvwRestoreHDD.Focus();
                    return isValid;
                }

                if (lvwRestoreHDD.m_ListViewControl.Items.Count == 1)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ATTACH_DISK_FOR_RESTORE"));
                    lvwRestoreHDD.Focus();
                    return isValid;
                }

                // Takes the first two characters of the image path, such as "E:" from
                // "E:\...\DiskImage[C].img", and resolves the disk index that holds it.
                string sourceDrive = txtDiskImgFilePath.Text.Substring(0, 2);
                string sourceDiskIndex = restoreUtil.GetDrivePartitionIndex(sourceDrive);

                // The selected row text is split on a space and its second token is treated as the
                // disk index. For example, "Disk 1" gives "1", which is compared with the source
                // and system disk indexes.
                string[] targetDrive = lvwRestoreHDD.m_ListViewControl.SelectedItems[0].Text.Split(' ');
                if (targetDrive.Length == 2)
                {
                    if (targetDrive[1] == sourceDiskIndex)
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SAME_SOURCE_DESTINATION"), ELMERAIDRIVE);
                        listView_DrivesList.Focus();
                        return isValid;
                    }

                    // Derives the OS drive, such as "C:", from the System folder path so that the
                    // disk running Windows can be refused as a target.
                    string strSystemDrive = Environment.GetFolderPath(Environment.SpecialFolder.System).Substring(0, 2);
                    string systemDiskIndex = restoreUtil.GetDrivePartitionIndex(strSystemDrive);
                    if (targetDrive[1] == systemDiskIndex)
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_DISK_RUNNING_LIVE_OS"), ELMERAIDRIVE);
                        return isValid;
                    }
                }

                if (restoreUtil.IsUSBRemovableDisk(targetDrive[1]))
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REMOVABLE_DISK_SELECTED"), ELMERAIDRIVE);
                    return isValid;
                }

                isValid = true;
            }
            catch (Exception excpn)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(excpn));
            }
            return isValid;
        }

        /// <summary>
        /// Compares the selected disk's size, from sub-item 4, with the space the image needs. That
        /// space is a boot-area size plus an optional partition size, both taken from Backup.ini in
        /// the image's folder. Returns false and shows a message when the disk is too small or a
        /// required size key is missing.
        /// </summary>
        private bool IsHardDiskRestoreSizeValid()
        {
            bool isValid = false;
            try
            {
                string diskSize = String.Empty;
                string diskType = string.Empty;
                string partitionSize = string.Empty;
                string mbrGptSize = string.Empty;
                // Reading Image Size from Backup.ini
                bool isSinglePartition = false;
                string imgDirPath = Directory.GetParent(txtDiskImgFilePath.Text).FullName;
                // The boot-area size comes from DiskSize, then from ImageSize, then from the image
                // file's length. Ini values are cut at their last "bytes", so "123456 bytes"
                // becomes "123456". A value without "bytes" makes Substring throw, and the catch
                // then returns false.
                objUtil.ReadDiskBackupIniFile(imgDirPath, "Backup.ini", "DiskBackup", "DiskSize", ref diskSize);
                if (!string.IsNullOrEmpty(diskSize))
                {
                    diskSize = diskSize.Substring(0, diskSize.LastIndexOf("bytes")).Trim();
                    mbrGptSize = diskSize;
                }
                else
                {
                    objUtil.Write_Trace("[HDD Restore]: Backup.ini => DiskSize key value is empty. Trying to read ImageSize next.");
                    string imageSizeStr = string.Empty;
                    objUtil.ReadDiskBackupIniFile(imgDirPath, "Backup.ini", "DiskBackup", "ImageSize", ref imageSizeStr);
                    if (!string.IsNullOrEmpty(imageSizeStr))
                    {
                        imageSizeStr = imageSizeStr.Substring(0, imageSizeStr.LastIndexOf("bytes")).Trim();
                        mbrGptSize = imageSizeStr;
                    }
                    else
                    {
                        objUtil.Write_Trace("[HDD Restore]: Backup.ini => ImageSize key value is empty. Trying to read size of the physical image file next.");
                        if (File.Exists(txtDiskImgFilePath.Text))
                        {
                            FileInfo fi = new FileInfo(txtDiskImgFilePath.Text);
                            mbrGptSize = Convert.ToString(fi.Length);
                        }
                        else
                        {
                            objUtil.Write_Trace("[HDD Restore]: Backup.ini => Image file not found. Cannot read MBR/GPT size.");
                        }
                    }
                }

                string sSinglePartition = string.Empty;
                objUtil.ReadDiskBackupIniFile(imgDirPath, "Backup.ini", "DiskBackup", "IsSinglePartition", ref sSinglePartition);
                // Only the text "true", in any case, marks a single-partition image. A missing or
                // empty key means a multi-partition image.
                if (!string.IsNullOrEmpty(sSinglePartition) && sSinglePartition.ToLowerInvariant() == "true")
                {
                    isSinglePartition = true;
                }

                if (isSinglePartition)
                {
                    // A single-partition image uses this fixed partition size instead of reading
                    // one from the ini file.
                    partitionSize = "524288000";
                }
                else
                {
                    objUtil.ReadDiskBackupIniFile(imgDirPath, "Backup.ini", "DiskBackup", "DiskType", ref diskType);
                    if (!string.IsNullOrEmpty(diskType))
                    {
                        // The partition size key is named after the DiskType value, so a DiskType
                        // of D is read from key "D_Size". A missing value stops validation with a
                        // message.
                        objUtil.ReadDiskBackupIniFile(imgDirPath, "Backup.ini", "DiskBackup", string.Format("{0}_Size", diskType), ref partitionSize);
                        if (!string.IsNullOrEmpty(partitionSize))
                            partitionSize = partitionSize.Substring(0, partitionSize.LastIndexOf("bytes")).Trim();
                        else
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_MBRGPT_SIZE_MISSING"), ELMERAIDRIVE);
                            return isValid;
                        }
                    }
                }

                // An empty partition size counts as 0. If every boot-area source was empty,
                // mbrGptSize is still the empty string, Convert.ToInt64 throws, and the catch
                // returns false. For example, 1,000,000 plus 524,288,000 gives 525,288,000 bytes
                // required.
                long requiredSize = Convert.ToInt64(mbrGptSize) + (string.IsNullOrEmpty(partitionSize) ? 0 : Convert.ToInt64(partitionSize));

                // Sub-item 4 of the selected disk row must hold a plain byte count, because it is
                // parsed with Convert.ToInt64.
                if (Convert.ToInt64(lvwRestoreHDD.m_ListViewControl.SelectedItems[0].SubItems[4].Text) < requiredSize)
                {
                    string targetDrive = lvwRestoreHDD.m_ListViewControl.SelectedItems[0].SubItems[0].Text;
                    MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_RESTORE_INSUFFICIENT_SPACE"), targetDrive), ELMERAIDRIVE);
                    return isValid;
                }

                isValid = true;
            }
            catch (Exception excpn)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(excpn));
            }
            return isValid;
        }

        /// <summary>
        /// Checks whether the process named by the SERVICEEXE resource is running. When it is not,
        /// the method raises HandleServiceStopped, if anyone subscribed, and returns false.
        /// Exceptions also give false but do not raise the event.
        /// </summary>
        private bool IsServiceRunning()
        {
            try
            {
                string serviceexe = ResourceDictionary.Resources.GetResource("SERVICEEXE");
                if (!Util.IsExeRunning(serviceexe, false))
                {
                    if (HandleServiceStopped != null)
                        HandleServiceStopped(this, new EventArgs());
                    return false;
                }

                return true;
            }
            catch (Exception excpn)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(excpn));
                return false;
            }
        }

        /// <summary>
        /// Pulls named attributes from one progress message into a DiskImageParserResponse. If any
        /// lookup or the boolean conversion throws, the error is logged and null is returned.
        /// </summary>
        private DiskImageParserResponse Parse(string content)
        {
            DiskImageParserResponse parseresponse = null;
            try
            {
                parseresponse = new DiskImageParserResponse
                {
                    ProgressStatus = Util.GetAttributeValue("desc=\"", content),
                    ProgressPercentage = Util.GetAttributeValue("totpers=\"", content),
                    TotElapsedTime = Util.GetAttributeValue("telapse=\"", content),
                    TotTimeLeft = Util.GetAttributeValue("tleft=\"", content),
                    SourceDrive = Util.GetAttributeValue("srcdrive=\"", content),
                    DestinationDrive = Util.GetAttributeValue("destdrive=\"", content),
                    IsIncrementalBackup = Convert.ToBoolean(Util.GetAttributeValue("isincremental=\"", content))
                };
            }
            catch (Exception excon)
            {
                if (objUtil != null)
                    objUtil.Write_Trace("Error in diskimage response Parse " + excon.ToString());
            }
            return parseresponse;
        }

        private void SetControlValues(bool isBackup)
        {
            try
            {
                if (isBackup)
                {
                    // Cached contents have the form "<code>::<attributes>", the same form
                    // Worker_ProgressChanged builds with the prefix "16::". Index 1 is therefore
                    // the attribute text.
                    string[] contentcollection = cachedresponse.Contents.Split(new string[] { "::" },
                                                                               StringSplitOptions.None);
                    DiskImageParserResponse parseresponse = Parse(contentcollection[1]);
                    // FirstOrDefault gives null when no drive matches. Setting Selected then
                    // throws, and the catch logs it.
                    listView_DrivesList.m_ListViewControl.Items.Cast<ListViewItem>().Where(item => item.Text == parseresponse.SourceDrive).FirstOrDefault().Selected = true;
                    // IndexOf returns -1 when the destination is not listed, and setting
                    // SelectedIndex to -1 clears the combo box selection.
                    cmbbox_Drives.SelectedIndex = cmbbox_Drives.Items.IndexOf(parseresponse.DestinationDrive);
                }
                else // Restore Handling
                {
                    listView_DrivesList.m_ListViewControl.Items.Cast<ListViewItem>().Where(item => item.Text == strRestoreDestDrivePath).FirstOrDefault().Selected = true;
                }
            }
            catch (Exception excon)
            {
                objUtil.Write_Trace("Error in SetControlValues " + excon.ToString());
            }
        }

        /// <summary>
        /// Asks another process to run the disk image tool by writing a command file, then blocks
        /// until a result file appears. It must run off the UI thread, as bgDiskImgRestore_DoWork
        /// does, because it sleeps in 10-second steps.
        /// </summary>
        private void ShellExecDiskImage(string executablepath, string cmdlineargs)
        {
            try
            {
                // The command file holds three lines: the executable path, its arguments, and the
                // name of the file that will report termination.
                string command = executablepath + Environment.NewLine + cmdlineargs + Environment.NewLine + "sch_term_diskimg.txt";
                string status = string.Empty;

                // Old status, command and termination files are deleted before the new command is
                // written. Otherwise a leftover file could end the wait loop at once.
                if (File.Exists(GlobalOp.sLogPath + this.IBCOMMON + @"\" + ADM_STATUS_DISKIMG))
                    File.Delete(GlobalOp.sLogPath + this.IBCOMMON + @"\" + ADM_STATUS_DISKIMG);


                if (File.Exists(GlobalOp.sLogPath + this.IBCOMMON + @"\" + ADMIN_ADV_FILE_DISKIMG))
                    File.Delete(GlobalOp.sLogPath + this.IBCOMMON + @"\" + ADMIN_ADV_FILE_DISKIMG);

                if (File.Exists(GlobalOp.sLogPath + "sch_term_diskimg.txt"))
                    File.Delete(GlobalOp.sLogPath + "sch_term_diskimg.txt");

                objUtil.Write_Trace("Enter cleient commands: " + command);

                objUtil.WriteFile(GlobalOp.sLogPath + this.IBCOMMON + @"\", ADMIN_ADV_FILE_DISKIMG, command, Encoding.Unicode);

                do
                {
                    // Polls every 10 seconds. Only the first line of the termination file is read
                    // into status.
                    Thread.Sleep(10000);
                    Util.FileReadLineAll(GlobalOp.sLogPath, "sch_term_diskimg.txt", true, Encoding.UTF8, 1, ref status);
                }
                // Waiting stops on the first of three signals: a PermissionError.txt file, the
                // status file appearing, or the termination file's first line reading "3". There
                // is no time limit.
                while (!Util.FileExists_Long(GlobalOp.sLogPath + this.IBCOMMON + @"\PermissionError.txt")
                       && !File.Exists(GlobalOp.sLogPath + this.IBCOMMON + @"\" + ADM_STATUS_DISKIMG)
                       && string.Compare(status.Trim(), "3") != 0);

                // All three exchange files are removed again so that the next call starts clean.
                if (File.Exists(GlobalOp.sLogPath + this.IBCOMMON + @"\" + ADM_STATUS_DISKIMG))
                    File.Delete(GlobalOp.sLogPath + this.IBCOMMON + @"\" + ADM_STATUS_DISKIMG);

                if (File.Exists(GlobalOp.sLogPath + this.IBCOMMON + @"\" + ADMIN_ADV_FILE_DISKIMG))
                    File.Delete(GlobalOp.sLogPath + this.IBCOMMON + @"\" + ADMIN_ADV_FILE_DISKIMG);

                if (File.Exists(GlobalOp.sLogPath + "sch_term_diskimg.txt"))
                    File.Delete(GlobalOp.sLogPath + "sch_term_diskimg.txt");
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DiskImageControl.ShellExecDiskImage: " + ex.ToString());
                // Rethrows so that the BackgroundWorker records the error in e.Error for
                // bgDiskImgRestore_RunWorkerCompleted.
                throw;
            }
        }

        public void SubscribeToMessages()
        {
            try
            {
                // Each handler is removed before it is added so that repeated calls leave exactly
                // one subscription. Removing a handler that was never added does nothing.
                TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
                TCPClientWrapper.Instance.MessageReceived += new MessageReceivedEventHandler(Instance_MessageReceived);

                TCPClientWrapper.Instance.ServerStopped -= new EventHandler<EventArgs>(Instance_ServerStopped);
                TCPClientWrapper.Instance.ServerStopped += new EventHandler<EventArgs>(Instance_ServerStopped);

                // Loads the user name that UpdateDiskImageProgress and Worker_ProgressChanged
                // compare incoming progress against.
                objUtil.ReadUserProfile(GlobalOp.sLogPath + this.IBCOMMON + @"\", this.IBWINIDRIVEINI, this.ELMERAIDRIVE, "username",
                                      ref sTempUserName);
            }
            catch (Exception ex)
            {
                if (objUtil != null)
                    objUtil.Write_Trace("Error in SubscribeToMessages " + ex.ToString());
            }
        }

        /// <summary>
        /// Updates the progress bar, labels and times from one message, but only when its user
        /// matches sTempUserName, ignoring case, and a user is logged in. Messages marked as cached
        /// are kept in cachedresponse for SetControlValues.
        /// </summary>
        private void UpdateDiskImageProgress(ProgressResponse response, string strMsgArr)
        {
            if (string.Compare(response.UserName, sTempUserName, true) == 0)
            {
                if (UserDetails.GetUserDetailsObj().bLogedin)
                {
                    if (!progressBarBkp.Visible)
                        HideShowPanels(this, new EventArgs());

                    BackupProgressCtrl(true);
                    pnlDummyProg.Visible = false;
                    // Records which kind of disk image operation is running, based on the
                    // message's op type.
                    bdiskimagerunning = GetDiskImageOpType(response.OpType);

                    string contentcollection = strMsgArr;
                    string strPercent = string.Empty;
                    DiskImageParserResponse parseresponse = Parse(contentcollection);
                    if (response.IsCached)
                    {
                        cachedresponse = response;
                        bcachedresponserecieved = true;
                    }

                    // The percentage must be an integer string. A missing or non-numeric value
                    // makes int.Parse throw, and this method has no catch of its own.
                    progressBarBkp.Value = int.Parse(parseresponse.ProgressPercentage);
                    strPercent = int.Parse(parseresponse.ProgressPercentage) + "%";
                    progressBarBkp.ProgressText = strPercent;
                    // Centres the text using its character count rather than pixels. For example,
                    // a bar 300 wide with "45%" gives x = (300 − 3) / 2 = 148.
                    progressBarBkp.ProgressTextLocation = new Point((progressBarBkp.Width - strPercent.Length) / 2, 2);
                    lblDiskImgFilePath.Text = parseresponse.ProgressStatus; // Source File
                    if (response.OpType == OpType.DiskImageRestore)
                    {
                        lblDiskImgBkpProg.Text = string.Format("Disk Image Restore to Drive {0} is in progress ...",
                                                                parseresponse.DestinationDrive);
                    }
                    else if (response.OpType == OpType.DiskImageRestoreHDD)
                    {
                        lblDiskImgBkpProg.Text = string.Format("Disk Image Restore to {0} is in progress ...",
                                                                parseresponse.DestinationDrive);
                    }
                    else if (response.OpType == OpType.DiskImageBackup)
                    {
                        // ProgDestination is filled by LoadBackupSet. When it is empty the label
                        // leaves out the destination.
                        if (string.IsNullOrEmpty(ProgDestination))
                        {
                            lblDiskImgBkpProg.Text = string.Format("Disk Image local {0} backup for drive {1} is in progress ...",
                                                                parseresponse.IsIncrementalBackup ? "incremental" : "full", parseresponse.SourceDrive);
                        }
                        else
                        {
                            lblDiskImgBkpProg.Text = string.Format("Disk Image local {0} backup for drive {1} to {2} is in progress ...",
                                                               parseresponse.IsIncrementalBackup ? "incremental" : "full", parseresponse.SourceDrive, ProgDestination);
                        }
                        if (!String.IsNullOrEmpty(lblDiskImgFilePath.Text))
                        {
                            // Only backup progress has "out of" replaced with the localized text.
                            // Restore status text is shown as received.
                            if (lblDiskImgFilePath.Text.Contains("out of"))
                            {
                                lblDiskImgFilePath.Text = lblDiskImgFilePath.Text.Replace("out of",LocalizationUtility.GetLocalizedMessage("MSG_OUT_OF"));
                            }
                        }
                    }
                    lblTimeElapsed_Val.Text = parseresponse.TotElapsedTime;
                    lblTimeRemaining_Val.Text = parseresponse.TotTimeLeft;

                    flow_DiskImgProg_TimeElapsed.Show();
                    flow_DiskImgProg_TimeEstimated.Show();
                }
            }
        }

        /// <summary>
        /// Maps the message op type to the local enum. Any other op type gives None.
        /// </summary>
        private DiskImageOpType GetDiskImageOpType(OpType type)
        {
            DiskImageOpType optype = DiskImageOpType.None;
            if (type == OpType.DiskImageBackup)
                optype = DiskImageOpType.Backup;
            else if (type == OpType.DiskImageRestore)
                optype = DiskImageOpType.Restore;
            else if (type == OpType.DiskImageRestoreHDD)
                optype = DiskImageOpType.RestoreHDD;
            return optype;
        }

        /// <summary>
        /// Runs on the thread that owns the worker's synchronization context. A value of 100 from
        /// Worker_DoWork means the operation finished and the controls are reset. Any other value
        /// means the progress file is read and shown.
        /// </summary>
        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.ProgressPercentage == 100)
                {
                    BackupProgressCtrl(false);
                    // After a finished operation, controls are re-enabled only when the
                    // restore-to-disk tab is not the active mode.
                    if (this.RestoreHDDTab == false)
                    {
                        this.EnableDisableCtrls(true);
                    }
                }
                else
                {
                    string progFile = GlobalOp.sLogPath + this.IBCOMMON + @"\disk_progress_ui.txt";
                    string strMsgArr = string.Empty;

                    if (File.Exists(progFile))
                    {
                        // Opens the file with FileShare.ReadWrite so it can be read while another
                        // process still has it open for writing.
                        using (var fs = new FileStream(progFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            using (var sr = new StreamReader(fs))
                            {
                                strMsgArr = sr.ReadToEnd().Trim();
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(strMsgArr))
                    {
                        string currentUserName = string.Empty;
                        // Every time username is read from the ini file to avoid timing issue.
                        objUtil.ReadUserProfile(GlobalOp.sLogPath + this.IBCOMMON + @"\", this.IBWINIDRIVEINI, this.ELMERAIDRIVE, "username", ref currentUserName);
                        // Wraps the file text in a ProgressResponse marked with opTypeActive and
                        // the prefix "16::". SetControlValues later splits on "::" to recover the
                        // attribute text.
                        var pr = new ProgressResponse("MAINUI", 16 + "::" + strMsgArr, opTypeActive, currentUserName, "");
                        if (string.Compare(pr.UserName, sTempUserName, true) == 0)
                        {
                            if (UserDetails.GetUserDetailsObj().bLogedin)
                                EnableDisableCtrls(false);
                        }
                        UpdateDiskImageProgress(pr, strMsgArr);
                        RestoreProgressCtrl(true);
                    }
                }
            }
            catch (Exception excpn)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(excpn));
            }
            finally
            {
                // Clearing the flag in finally lets the next worker cycle poll again, even when
                // this update failed.
                this.isProgressMessageReceived = false;
            }
        }

        /// <summary>
        /// Marks the polling thread as finished, resets the progress display, re-enables the
        /// controls and releases resources through DisposeItems.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            isProgressThreadCompleted = true;
            BackupProgressCtrl(false);
            EnableDisableCtrls(true);
            DisposeItems();
        }

        /// <summary>
        /// Polls about every 10 seconds until cancelled. While the disk image executable runs it
        /// reports 0 so that ProgressChanged rereads the progress file. Once the executable has
        /// stopped and the file holds exactly "Completed", it reports 100 and deletes the file.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                while (true)
                {

                    if (worker.CancellationPending == true)
                        break;
                    isProgressThreadCompleted = false;
                    // When a progress message has just been received, this cycle skips polling so
                    // the display is not updated twice.
                    if (isProgressMessageReceived == false)
                    {
                        string diskbkpProcExeName = this.IBID_DISKIMAGEBACKUPEXE;
                        if (Util.IsExeRunning(diskbkpProcExeName, false))
                            worker.ReportProgress(0);

                        else
                        {
                            string filePath = this.objUtil.APPDATA_PATH + this.IBCOMMON + @"\disk_progress_ui.txt";

                            if (worker.CancellationPending == false && System.IO.File.Exists(filePath))
                            {
                                string fileContent = string.Empty;
                                fileContent = File.ReadAllText(filePath);
                                // The whole file must equal "Completed". Any other content,
                                // including trailing whitespace or ordinary progress text, is left
                                // alone.
                                if (fileContent == "Completed")
                                {
                                    // Reporting progress to reset the controls at the end of operation.(ProgressPercentage=100)
                                    worker.ReportProgress(100);
                                    Util.DeleteFileEx(filePath);
                                }
                            }
                        }
                    }

                    isProgressMessageReceived = false;
                    int i = 0;
                    // Sleeps ten 1-second steps, for i from 0 to 9, checking for cancellation each
                    // second. A cancel therefore ends the inner wait within about a second, and
                    // the outer check then leaves the loop.
                    while (i <= 9)
                    {
                        if (worker.CancellationPending == true)
                            break;
                        Thread.Sleep(1000);
                        i++;
                    }
                }
            }
            catch (Exception excpn)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(excpn));
            }
        }

        /// <summary>
        /// Reports how a restore ended. Errors from the worker, a missing image file or an
        /// unreadable target end up in the catch and produce the restore error message. Otherwise
        /// the target drive's IsReady decides between the success and terminated messages.
        /// </summary>
        private void bgDiskImgRestore_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Sleeps 5 seconds on the UI thread, then repaints with Refresh and DoEvents so
                // that hiding the label shows before any message box appears.
                Thread.Sleep(5000);
                this.lblChkDsk.Hide();
                this.Refresh();
                Application.DoEvents();
                this.EnableDisableCtrls(true);
                if (e.Error != null)
                    throw e.Error;
                // FileInfo.Length throws when the image file no longer exists, which also leads to
                // the error message.
                FileInfo fi = new FileInfo(this.txtDiskImgFilePath.Text.Trim());
                long dataSize = fi.Length;
                // Check if the drive used for Restore is available
                DriveInfo di = new DriveInfo(listView_DrivesList.m_ListViewControl.SelectedItems[0].SubItems[0].Text.Trim());
                if (di.IsReady)
                {
                    objUtil.ReadUserProfile(GlobalOp.sLogPath + this.IBCOMMON + @"\", this.IBWINIDRIVEINI,
                                      this.ELMERAIDRIVE, "username", ref this.sTempUserName);
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("DISKIMG_RST_SUCCESS"), this.ELMERAIDRIVE);

                    objUtil.Write_Log(string.Format(@"\{0}\{1}\{2}\{3}", Util.CurrentUser(GlobalOp.sLogPath), "Session", "Backup",
                                              this.sSessionlog),
                                      "Disk Image restore is complete.", 0);
                    // Records the session with result 1 for success. The terminated branch below
                    // records 0.
                    objUtil.WriteToXMLFile(startTime, System.DateTime.Now.ToLocalTime(), this.sTempUserName,
                                         this.sSessionlog,
                                         1, 1L, 0L, 0L, 0L, "DiskImage restore", "string", true);
                }
                else
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("DISKIMG_RST_TERMINATE"),
                                      this.ELMERAIDRIVE);
                    objUtil.Write_Log(string.Format(@"\{0}\{1}\{2}\{3}", Util.CurrentUser(GlobalOp.sLogPath), "Session", "Backup",
                                              this.sSessionlog), "Disk Image Restore has been abruptly terminated.", 0);
                    objUtil.WriteToXMLFile(startTime, DateTime.Now.ToLocalTime(), this.sTempUserName,
                                         this.sSessionlog,
                                         0, 1L, 0L, 0L, 0L, "DiskImage restore", "string", true);
                }

                // Copying the disk trace file to the logs folder
                string log = GlobalOp.sLogPath + this.IBCOMMON + @"\" + this.DISKIMAGETRACE;
                // Copies the tool's trace file from the executable folder to the log folder,
                // overwriting any earlier copy.
                if (File.Exists(GlobalOp.sEXEPath + "Disk_trace.txt"))
                {
                    File.Copy(GlobalOp.sEXEPath + "Disk_trace.txt", log, true);
                }

            }
            catch (Exception excpn)
            {
                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_DISK_IMG_RESTORE_ERR") + excpn.Message, this.ELMERAIDRIVE);
                this.objUtil.Write_Trace("Error in DiskImageControl.bgDiskImgRestore_RunWorkerCompleted: " +
                                        excpn.ToString());
            }
        }

        private void bgDiskImgRestore_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The argument must be a string array with the executable path at index 0 and its
                // arguments at index 1. Anything else throws and is rethrown as the worker error.
                string[] argument = e.Argument as string[];
                this.ShellExecDiskImage(argument[0], argument[1]);
            }
            catch (Exception excpn)
            {
                objUtil.Write_Trace("Error in DiskImageControl.bgDiskImgRestore_DoWork: " + excpn.Message);
                throw;
            }
        }

        /// <summary>
        /// Restores the saved selection for the current backup mode. Every drive is unchecked, then
        /// the drives listed in the stored backup set are checked again, and the destination drive
        /// is selected in the combo box.
        /// </summary>
        private void LoadBackupSet()
        {
            try
            {
                // remove any selected items.
                foreach (ListViewItem lvi in listView_DrivesList.m_ListViewControl.Items)
                    lvi.Checked = false;

                string diskBkpSetPath = IDComponent.Utility.Constants.DISKIMG_BKPSET;
                // The local backup option reads a separate backup set whose name ends in
                // "[Local]".
                if (rbLocalBkp.Checked)
                    diskBkpSetPath += @"[Local]";
                string strSourceLetter = string.Empty;
                string strDestinationPath = string.Empty;

                List<IDComponent.Utility.Util.DiskImageDetails> diskimginf = objUtil.GetDiskImageBkpsetContent(sTempUserName,
                                                                          diskBkpSetPath);

                if (diskimginf != null && diskimginf.Count > 0)
                {
                    foreach (ListViewItem lvi in listView_DrivesList.m_ListViewControl.Items)
                    {
                        foreach (IDComponent.Utility.Util.DiskImageDetails di in diskimginf)
                        {
                            strSourceLetter = di.SourceDiveLetter;
                            strDestinationPath = di.DestinationPath;
                            // This is set on every pass, so ProgDestination and the combo box
                            // choice below come from the last entry in the list.
                            ProgDestination = strDestinationPath;
                            if (lvi.Text.Trim() == strSourceLetter)
                            {
                                lvi.Checked = true;
                            }
                        }
                    }

                    // The destination is only selected when its root still exists. Its first
                    // character, the drive letter, is matched with FindString, and a result of -1
                    // clears the selection.
                    if (Directory.Exists(Path.GetPathRoot(strDestinationPath)))
                    {
                        cmbbox_Drives.SelectedIndex = cmbbox_Drives.FindString(strDestinationPath[0].ToString());
                    }
                }

            }
            catch (Exception excpn)
            {
                objUtil.Write_Trace("Error in DiskImageControl.LoadBackupSet. Reason : " + excpn.ToString());
            }
        }

    }
}
