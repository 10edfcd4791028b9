/*
 * Switches the disk image screen between its backup, restore and hard disk restore layouts, lists
 * the drives that can be imaged and the drives that can hold an image, and saves the chosen drives
 * as a disk image backup set. The three *CtrlsAlign methods set the BackupTab, RestoreTab and
 * RestoreHDDTab flags, which EnableDisableCtrls and the refresh click handler read to decide which
 * panels and list to act on. SaveBackupSet reads the checked rows that FillDrivesListView builds
 * and relies on their fifth column holding the volume identifier. ShowHideDummyProgress starts
 * timer1, whose ticks animate a placeholder bar and poll for disk_output.txt until it appears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using IDComponent;
using IDComponent.Utility;
using BriveDor;
using UserControls;
using UserControls.Utility;
using IDComponent.AppResource;
using IDComponent.TCP;
using BriveDor.DiskImageBackup;
using System.Management.Automation;

namespace Backup.Controls
{
    public partial class DiskImageControl : UserControl
    {
        #region Private Methods

        /// <summary>
        /// Returns true only when both the backup set XML entry and the _bkpdata.txt file are
        /// written. It returns false when the destination is one of the checked sources, when the
        /// user answers No to the encryption prompt, when either write fails, or on any exception,
        /// which is only traced.
        /// </summary>
        private bool SaveBackupSet()
        {
            try
            {
                // Turns the combo's bare letter into a root path, e.g. "E" becomes "E:\". This is
                // the same form DriveInfo.ToString() gives the list rows, so the comparison below
                // can match them.
                string sTemplateName = cmbbox_Drives.Text.Trim() + ":\\";

                // Make sure that the source and destination drives are not the same.
                for (int i = 0; i < listView_DrivesList.m_ListViewControl.CheckedItems.Count; i++)
                {
                    if (sTemplateName.ToLowerInvariant() == listView_DrivesList.m_ListViewControl.CheckedItems[i].Text.Trim().ToLowerInvariant())
                    {
                        string sTest = LocalizationUtility.GetLocalizedMessage("DISKIMG_SAME_SRC_BKP");
                        // The first character of the root is the drive letter, and it fills the
                        // placeholder in the localized clash message.
                        char cTest = (char)sTemplateName[0];
                        MessageBoxForm.Show(string.Format(sTest, cTest), ELMERAIDRIVE);
                        cmbbox_Drives.Focus();
                        return false;
                    }
                }

                // Create the Backup Set
                string sBackupSetName = Constants.DISKIMG_BKPSET;

                // 1. Backup Configuration File
                // ========================================================
                if (rbLocalBkp.Checked)
                {
                    // The "[Local]" suffix gives local backups a set name of their own.
                    // GetBackupsetFilename below derives the data file name from this name.
                    sBackupSetName += "[Local]";
                }

                List<string> lBackupData = new List<string>();

                // The count line comes first. For checked drives C: and D: the lines are
                // "DriveCount=2", then "Drive1_SourceDiveLetter=C:\", "Drive1_DiskId=…", and then
                // the same two lines for Drive2.
                lBackupData.Add("DriveCount=" + listView_DrivesList.m_ListViewControl.CheckedItems.Count.ToString());

                string sTempLine = string.Empty;
                int nIndex = 0;

                foreach (ListViewItem item in listView_DrivesList.m_ListViewControl.CheckedItems)
                {
                    if (item != null)
                    {
                        // Numbering starts at 1 because the index is incremented before each
                        // drive's lines are formatted.
                        nIndex++;
                        sTempLine = string.Format("Drive{0}", nIndex);
                        sTempLine = sTempLine + "_SourceDiveLetter=" + item.Text;
                        lBackupData.Add(sTempLine);

                        sTempLine = string.Format("Drive{0}", nIndex);
                        // SubItems[0] is the row text, and FillDrivesListView adds Type,
                        // TotalSize, FreeSpace and DiskId after it, so index 4 is the volume
                        // identifier.
                        sTempLine = sTempLine + "_DiskId=" + item.SubItems[4].Text;
                        lBackupData.Add(sTempLine);
                    }
                }

                if (rbLocalBkp.Checked)
                {
                    // Index 1 triggers a confirmation. A No answer cancels the whole save before
                    // anything has been written.
                    if (cmbLocalEncrypt.SelectedIndex == 1)
                    {
                        DialogResult dr = MessageBoxForm.Show("Would you like to encrypt the local backup data?", MessageBoxFormButtons.YesNo);
                        if (dr == System.Windows.Forms.DialogResult.No)
                        {
                            return false;
                        }
                    }
                    // Stores the encryption combo index under DiskImageLocalEnc. This happens only
                    // on the local path, and only after the prompt above was accepted or skipped.
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + "\\IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE,
                                            "DiskImageLocalEnc", Convert.ToString(cmbLocalEncrypt.SelectedIndex));
                }

                // Write the bkp settings to the bkp settings file.
                if (objUtil.WriteBackupSetXML(sBackupSetName, sTempUserName, BackupSetType.DISK_IMAGE))
                {
                    var strDestPath = string.Format("DestinationPath={0}", cmbbox_Drives.Text.Trim() + ":\\");
                    // The file body is "DestinationPath=E:\", a CRLF, and then the drive lines
                    // joined with Environment.NewLine.
                    strDestPath = string.Format("{0}\r\n{1}", strDestPath, string.Join(Environment.NewLine, lBackupData.ToArray()));
                    var filename = objUtil.GetBackupsetFilename(sBackupSetName, sTempUserName, false);
                    // The data file goes to the application path\IBCOMMON\<user>\ folder, named
                    // from the backup set file name plus "_bkpdata.txt", written as Unicode text.
                    if (!objUtil.WriteFile(string.Format("{0}\\{1}\\{2}\\", GlobalOp.sAppPath, "IBCOMMON", sTempUserName),
                                        filename + "_bkpdata.txt", strDestPath, Encoding.Unicode))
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
            catch (Exception e)
            {
                objUtil.Write_Trace("Error in DiskImageControl.SaveBackupSet: " + e.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills the destination combo with drive letters, leaving out the system drive and CD/DVD
        /// drives, then sorts them and preselects the first. When none remain it hides the combo
        /// and shows a localized message instead. An exception is only traced and can leave the
        /// combo partly filled.
        /// </summary>
        private void AddDrivesToCmbbox()
        {
            try
            {
                cmbbox_Drives.Items.Clear();

                // Gives the root of the system directory, e.g. "C:\", which has the same form as
                // the GetLogicalDrives entries it is compared with.
                var s1 = Path.GetPathRoot(Environment.SystemDirectory).Trim();

                foreach (string s in Environment.GetLogicalDrives())
                {
                    // Keeps only the letter. That letter is what the combo shows, and
                    // SaveBackupSet later appends ":\" to it.
                    string sDrive = (string)s[0].ToString();

                    // skip if it is system drive
                    if (s.ToLowerInvariant() == s1.ToLowerInvariant())
                        continue;

                    DriveInfo driveInfo = new DriveInfo(sDrive);

                    // skip CD/DVD drive
                    if (driveInfo.DriveType == DriveType.CDRom)
                        continue;

                    cmbbox_Drives.Items.Add(sDrive);
                }

                // Setting Sorted after the items are added sorts the existing items, so Items[0]
                // below is the alphabetically first letter.
                cmbbox_Drives.Sorted = true;

                if (cmbbox_Drives.Items.Count > 0)
                {
                    lblRefreshMsg.Text = "Select a location to create the image file";
                    cmbbox_Drives.Show();
                    cmbbox_Drives.Text = cmbbox_Drives.Items[0].ToString();
                }
                else
                {
                    lblRefreshMsg.Text = LocalizationUtility.GetLocalizedMessage("DISKIMG_CON_EXT_DRV");
                    cmbbox_Drives.Hide();
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DiskImageControl.AddDrivesToCmbbox: " + ex.ToString());
            }
        }

        /// <summary>
        /// Lists each fixed drive as a row of name, type, total size, free space and volume
        /// identifier. The identifier comes from GetVolumeNameForVolumeMountPoint. When that call
        /// fails, it is taken from the GetMountVolOp output as the entry just before the one equal
        /// to the drive root. Rows are built as DiskImgListViewDetails objects first, then added to
        /// the list, and the first row is selected. Exceptions are only traced.
        /// </summary>
        private void FillDrivesListView()
        {
            try
            {
                // fetch disk ids while listing hdd's
                string sVolumeGUID = string.Empty;
                // This array is reused for every drive. Slots 0 to 4 are all overwritten for each
                // fixed drive, so no value carries over from the previous one.
                string[] itemname = new string[6];
                // The capacity of 50 matches the buffer length passed to
                // GetVolumeNameForVolumeMountPoint below.
                StringBuilder sVolumeGUIDInfo = new StringBuilder(50);
                DriveInfo[] allDrives = DriveInfo.GetDrives();
                string[] sDiskIdArr = new string[0];
                // The mount volume output is fetched once before the loop and reused for every
                // drive's fallback lookup.
                sDiskIdArr = GetMountVolOp();
                listView_DrivesList.m_ListViewControl.Items.Clear();

                List<DiskImgListViewDetails> oDisksDetails = new List<DiskImgListViewDetails>();
                DiskImgListViewDetails oDiskDetails;
                foreach (DriveInfo x in allDrives)
                {
                    oDiskDetails = new DiskImgListViewDetails();
                    // Only fixed drives are listed, so removable, network and CD/DVD drives never
                    // become source choices.
                    if (x.DriveType == DriveType.Fixed)
                    {
                        itemname[0] = x.ToString();
                        itemname[1] = x.DriveType.ToString();

                        try
                        {
                            // Sizes can only be read from a ready drive. A drive that is not ready
                            // shows a localized text, and a drive whose size read throws shows
                            // empty cells.
                            if (x.IsReady)
                            {
                                itemname[2] = Util.FormatSize(x.TotalSize);
                                itemname[3] = Util.FormatSize(x.AvailableFreeSpace);
                            }
                            else
                            {
                                itemname[2] = LocalizationUtility.GetLocalizedMessage("DISKIMG_DRIVE_NOT_READY");
                                itemname[3] = LocalizationUtility.GetLocalizedMessage("DISKIMG_DRIVE_NOT_READY");
                            }
                        }
                        catch (Exception)
                        {
                            itemname[2] = string.Empty;
                            itemname[3] = string.Empty;
                        }

                        // Reset for each drive so a previous drive's identifier is not reused when
                        // both lookups fail.
                        sVolumeGUID = string.Empty;
                        if (GetVolumeNameForVolumeMountPoint(x.ToString(), sVolumeGUIDInfo, 50))
                        {
                            // retrieves the unique identifier of the volume mounted on the specified root directory.
                            //this unique identifier of the specified volume mounted does not remain constant across system restarts.
                            sVolumeGUID = sVolumeGUIDInfo.ToString().Trim();
                        }
                        else
                        {
                            // Scans the whole output, so if the root appears more than once the
                            // last match wins.
                            for (int i = 0; i < sDiskIdArr.Length; i++)
                            {
                                if (x.ToString().ToLowerInvariant() == sDiskIdArr[i].Trim().ToLowerInvariant())
                                {
                                    sVolumeGUID = sDiskIdArr[i - 1].Trim();
                                }
                            }
                        }
                        // This value becomes SubItems[4], which SaveBackupSet writes as the DiskId
                        // line.
                        itemname[4] = sVolumeGUID;
                        oDiskDetails.Name = itemname[0];
                        oDiskDetails.Type = itemname[1];
                        oDiskDetails.TotalSize = itemname[2];
                        oDiskDetails.FreeSpace = itemname[3];
                        oDiskDetails.DiskId = itemname[4];
                        oDisksDetails.Add(oDiskDetails);
                    }
                }
                listView_DrivesList.m_ListViewControl.Items.Clear();

                if (oDisksDetails != null && oDisksDetails.Count > 0)
                {
                    oDisksDetails.ForEach((database) =>
                    {
                        ListViewItem item = new ListViewItem();
                        item.Text = database.Name;
                        item.SubItems.Add(database.Type);
                        item.SubItems.Add(database.TotalSize);
                        item.SubItems.Add(database.FreeSpace);
                        item.SubItems.Add(database.DiskId);
                        listView_DrivesList.m_ListViewControl.Items.Add(item);
                    });
                }

                if (listView_DrivesList.m_ListViewControl.Items.Count > 0)
                {
                    // Selecting the first row gives the list an initial selection after each
                    // refresh.
                    listView_DrivesList.m_ListViewControl.Items[0].Selected = true;
                }
            }
            catch (Exception e)
            {
                objUtil.Write_Trace("Error in DiskImageControl.FillDrivesListView: " + e.ToString());
            }
        }

        /// <summary>
        /// Get the list of hard disk's attached with the machine to display as the list of hard disks to perform restore.
        /// </summary>
        private void FillHardDiskRestoreListView()
        {
            try
            {
                lvwRestoreHDD.m_ListViewControl.Items.Clear();

                var devices = restoreUtil.GetDiskInformation();

                // When restoreUtil finds no disks, this sends a GETHARDDISKDETAILS request with an
                // empty message over the shared TCP client. In that case this method fills no
                // rows.
                if (devices.Count() > 0)
                {
                    UpdateListView(devices);
                    objUtil.Write_Trace("Getting Disk List from method 1");
                }
                else
                {
                    var tcpClient = TCPClientWrapper.Instance;
                    string sMsg = string.Empty;
                    tcpClient.SendMessage(new TCPCommand(Commands.GETHARDDISKDETAILS, sMsg));
                    objUtil.Write_Trace("Getting Disk List from method 2 - TCP");
                }
            }
            catch (Exception e)
            {
                objUtil.Write_Trace("Error in DiskImageControl.FillHardDiskRestoreListView: " + e.Message.ToString());
            }
        }

        /// <summary>
        /// Adds one row per disk, in Index order, with the columns "Disk n", DeviceID, formatted
        /// size, raw Index, raw Size and MediaType. An exception is traced and keeps the rows
        /// already added.
        /// </summary>
        private void UpdateListView(IEnumerable<RestoreUtil.DiskData> collection)
        {
            try
            {
                var query = collection.OrderBy(x => x.Index);

                objUtil.Write_Trace("HDD Restore - ListView collection count: " + query.Count());

                foreach (var disk in query)
                {
                    ListViewItem item = new ListViewItem();
                    item.Text = "Disk " + disk.Index;
                    item.SubItems.Add(disk.DeviceID);

                    // An empty size shows as "0". Any other value is parsed with Convert.ToInt64,
                    // which throws on non-numeric text and ends the loop through the catch below.
                    var diskSize = (!string.IsNullOrEmpty(disk.Size)) ? Util.FormatSize(Convert.ToInt64(disk.Size)) : "0";

                    item.SubItems.Add(diskSize);
                    item.SubItems.Add(disk.Index);
                    item.SubItems.Add(disk.Size);
                    item.SubItems.Add(disk.MediaType);
                    lvwRestoreHDD.m_ListViewControl.Items.Add(item);
                }

                // Columns 3 and 4 hold the raw Index and Size. A width of zero keeps those values
                // in the rows but hides them from view.
                lvwRestoreHDD.m_ListViewControl.Columns[3].Width = 0;
                lvwRestoreHDD.m_ListViewControl.Columns[4].Width = 0;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        #endregion Private Methods

        #region Public methods

        public void Reset()
        {
            launched = false;
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Aligns the controls in the UI based on the action Tab (Backup / Restore).
        /// </summary>
        private void BackupCtrlsAlign()
        {
            // The tab flags are set first so that later calls to EnableDisableCtrls and the
            // refresh handler act on the backup layout. Below, each Top is taken from the Bottom
            // of the control above it, so the assignments must stay in this order.
            try
            {
                // Disable the bkp / Rstr Options.
                RestoreTab = false;
                RestoreHDDTab = false;
                BackupTab = true;

                pnlDummyProg.Hide();
                lblBackupDescrption.Show();
                pnlBackupOptions1.Show();
                pnlProgress.Show();
                pnlProgress.BringToFront();
                // Processes pending window messages so the panels just shown repaint now. This
                // also lets other queued events run partway through this method.
                Application.DoEvents();

                pnlRestorepOptions1.Hide();
                pnlRestorepOptions2.Hide();
                btnResore.Hide();

                btnScheduleNow.Show();
                pnlBackupOptions.Show();
                listView_DrivesList.Show();
                lvwRestoreHDD.Hide();

                lblRestoreHDDDescp.Hide();

                // A tab image is replaced only when the localized lookup returns one; otherwise
                // the previous image stays. The tab for the current layout gets its _01 image and
                // the others get _02.
                var image = (Image)LocalizationUtility.GetLocalizationObject("backup_diskimg_01");
                if (image != null)
                {
                    pictBackupTab.Image = image;
                }

                image = (Image)LocalizationUtility.GetLocalizationObject("restore_diskimg_02");
                if (image != null)
                {
                    pictRestoreTab.Image = image;
                }

                pictRestoreTabHDD.Image = global::Backup.Properties.Resources.harddiskrestore_diskimg_02;

                // Update the texts
                lblDrivesList.Text = LocalizationUtility.GetLocalizedMessage("DISKIMG_DRIVE_LIST_LBL_SRC");
                lblTitle.Text = LocalizationUtility.GetLocalizedMessage("DISKIMG_LBL_BKP_TITLE");
                pnlDiskImage.Height = this.Height - 55;
                lblTitle.Location = new Point(30, -20);
                lblBackupDescrption.Top = lblTitle.Bottom + 15;
                pnlBackupOptions.Top = lblBackupDescrption.Bottom + 7;

                lblDrivesList.Top = pnlBackupOptions.Bottom + 15;
                listView_DrivesList.Top = lblDrivesList.Bottom + 10;
                // The list height follows pnlHowTo's height, so resizing that panel also changes
                // the list.
                listView_DrivesList.Height = pnlHowTo.Height - 20;
                pnlProgress.Top = listView_DrivesList.Bottom + 10;
                pnlBackupOptions1.Top = listView_DrivesList.Bottom + 25;
                pnlBackupOptions1.BringToFront();

                pictRefreshList.Location = new Point(lblDrivesList.Right + 8, lblDrivesList.Top - 2);
                btnScheduleNow.Location = new Point(594, 403);
                pnlDummyProg.Location = new Point(pnlProgress.Left, pnlProgress.Top);
                pnlHowTo.Location = new Point(listView_DrivesList.Right + 15, listView_DrivesList.Top - 2);
                pnlHowTo.Show();

                listView_DrivesList.chk_Selectall.Visible = true;
                // Checkboxes are needed here because SaveBackupSet reads CheckedItems. The restore
                // layout turns them off again.
                listView_DrivesList.m_ListViewControl.CheckBoxes = true;

                // The chained assignment lines both panels up with pnlBackupOptions1's left edge.
                pnlBackupOptions.Left = pnlRestorepOptions2.Left = pnlBackupOptions1.Left;
                pnlBackupOptions.Show();
                pnlBackupOptions.BringToFront();
                // Index 1 is restored each time the backup layout is shown. This is the value that
                // makes SaveBackupSet ask for confirmation on a local backup.
                cmbLocalEncrypt.SelectedIndex = 1;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DiskImageControl.BackupCtrlsAlign: " + ex.ToString());
            }
        }

        private void RestoreCtrlsAlign()
        {
            // Sets RestoreTab and swaps the scheduling controls for the restore panels and button,
            // keeping the drive list visible without checkboxes. It also clears any image file
            // path chosen earlier.
            try
            {
                // Disable the bkp / Rstr Options.
                RestoreTab = true;
                RestoreHDDTab = false;
                BackupTab = false;

                lblBackupDescrption.Hide();
                pnlBackupOptions1.Hide();
                pnlProgress.Show();
                pnlProgress.BringToFront();
                pnlDummyProg.Visible = false;
                pnlRestorepOptions1.Show();
                pnlRestorepOptions2.Show();

                pictRefreshList.Show();

                btnScheduleNow.Hide();
                pnlBackupOptions.Hide();
                btnResore.Show();
                listView_DrivesList.Show();
                lvwRestoreHDD.Hide();

                lblRestoreHDDDescp.Hide();

                var image = (Image)LocalizationUtility.GetLocalizationObject("backup_diskimg_02");
                if (image != null)
                {
                    pictBackupTab.Image = image;
                }

                image = (Image)LocalizationUtility.GetLocalizationObject("restore_diskimg_01");
                if (image != null)
                {
                    pictRestoreTab.Image = image;
                }

                pictRestoreTabHDD.Image = global::Backup.Properties.Resources.harddiskrestore_diskimg_02;

                // Update the texts
                lblDrivesList.Text = LocalizationUtility.GetLocalizedMessage("DISKIMG_DRIVE_LIST_LBL_DST");
                lblTitle.Text = LocalizationUtility.GetLocalizedMessage("DISKIMG_LBL_RST_TITLE");
                lblSelDiskImgFile.Text = "Select Disk Image File";
                lblTitle.Location = new Point(30, -20);
                pnlDiskImage.Height = this.Height - 55;
                pnlRestorepOptions1.Top = lblTitle.Bottom + 20;
                lblDrivesList.Top = pnlRestorepOptions1.Bottom + 25;
                listView_DrivesList.Top = lblDrivesList.Bottom + 10;
                listView_DrivesList.Height = pnlHowTo.Height - 10;
                pnlProgress.Top = listView_DrivesList.Bottom + 5;

                // Adjust the controls
                txtDiskImgFilePath.Left = lblSelDiskImgFile.Right + 10;
                // Stretches the path box across the gap between the label and the browse button,
                // leaving 10 px on each side. For example, a label ending at 150 and a button at
                // 500 give Left 160 and Width 330.
                txtDiskImgFilePath.Width = btnBrowseDiskImgFile.Left - txtDiskImgFilePath.Left - 10;
                pictRefreshList.Location = new Point(lblDrivesList.Right + 8, lblDrivesList.Top - 2);
                btnResore.Location = new Point(612, 403);

                txtDiskImgFilePath.Text = string.Empty;

                pnlHowTo.Location = new Point(listView_DrivesList.Right + 15, listView_DrivesList.Top - 2);
                pnlHowTo.Show();
                listView_DrivesList.chk_Selectall.Visible = false;
                // Turning off checkboxes and hiding select-all makes the list work as a plain
                // selection list in this layout.
                listView_DrivesList.m_ListViewControl.CheckBoxes = false;
                pnlBackupOptions.Hide();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DiskImageControl.RestoreCtrlsAlign: " + ex.ToString());
            }
        }

        private void RestoreHDDCtrlsAlign()
        {
            // Sets RestoreHDDTab, shows lvwRestoreHDD in place of the drive list and hides
            // pnlHowTo. This layout's texts are fixed English strings rather than localized ones.
            try
            {
                // Disable the bkp / Rstr Options.
                RestoreTab = false;
                RestoreHDDTab = true;
                BackupTab = false;

                lblBackupDescrption.Hide();
                pnlBackupOptions1.Hide();
                pnlProgress.Show();
                pnlProgress.BringToFront();
                pnlDummyProg.Visible = false;
                pnlRestorepOptions1.Show();
                pnlRestorepOptions2.Show();

                pictRefreshList.Show();

                btnScheduleNow.Hide();
                pnlBackupOptions.Hide();
                btnResore.Show();

                lblRestoreHDDDescp.Show();

                var image = (Image)LocalizationUtility.GetLocalizationObject("backup_diskimg_02");
                if (image != null)
                {
                    pictBackupTab.Image = image;
                }

                image = (Image)LocalizationUtility.GetLocalizationObject("restore_diskimg_02");
                if (image != null)
                {
                    pictRestoreTab.Image = image;
                }

                pictRestoreTabHDD.Image = global::Backup.Properties.Resources.harddiskrestore_diskimg_01;

                // Update the texts
                lblDrivesList.Text = "Select a hard disk for restoring the disk image:";
                lblTitle.Text = "Disk Image Restore";
                lblSelDiskImgFile.Text = "Select the OS image file for restore";

                lblTitle.Location = new Point(30, -20);
                pnlDiskImage.Height = this.Height - 55;

                // The description sits under the title, and the options panel is then placed under
                // the description's Bottom, so the description must be positioned first.
                lblRestoreHDDDescp.Location = new Point(pnlRestorepOptions1.Left + 4, lblTitle.Bottom + 20);

                pnlRestorepOptions1.Top = lblRestoreHDDDescp.Bottom + 20;
                lblDrivesList.Top = pnlRestorepOptions1.Bottom + 25;
                lvwRestoreHDD.Top = lblDrivesList.Bottom + 10;
                lvwRestoreHDD.Left = listView_DrivesList.Left;
                // The height still comes from pnlHowTo even though that panel is hidden below,
                // because a hidden control keeps its Height.
                lvwRestoreHDD.Height = pnlHowTo.Height - 45;
                pnlRestorepOptions2.Top = lvwRestoreHDD.Bottom + 25;
                pnlRestorepOptions2.Left = lvwRestoreHDD.Left;
                pnlProgress.Top = lvwRestoreHDD.Bottom + 5;

                // Adjust the controls
                txtDiskImgFilePath.Left = lblSelDiskImgFile.Right + 10;
                txtDiskImgFilePath.Width = btnBrowseDiskImgFile.Left - txtDiskImgFilePath.Left - 10;
                pictRefreshList.Location = new Point(lblDrivesList.Right + 8, lblDrivesList.Top - 2);
                btnResore.Location = new Point(612, 403);

                txtDiskImgFilePath.Text = string.Empty;

                pnlHowTo.Hide();
                listView_DrivesList.Hide();
                pnlBackupOptions.Hide();

                lvwRestoreHDD.Show();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DiskImageControl.RestoreHDDCtrlsAlign: " + ex.ToString());
            }
        }

        /// <summary>
        /// Enables or Disables the UI Controls in the Disk Image Tab. (Backup and Restore).
        /// </summary>
        /// <param name="bEnable">true if the UI is to be enabled, false to disable the UI.</param>
        public void EnableDisableCtrls(bool bEnable)
        {
            try
            {
                btnScheduleNow.Enabled = bEnable;

                // In either restore layout the backup options panel stays hidden whatever bEnable
                // is. In the backup layout, the chained assignment makes pnlBackupOptions1's
                // visibility and pnlBackupOptions' enabled state both follow bEnable.
                if (RestoreTab || RestoreHDDTab)
                {
                    pnlBackupOptions.Visible = false;
                }
                else
                {
                    pnlBackupOptions1.Visible = pnlBackupOptions.Enabled = bEnable;
                }

                btnRefreshDrives.Enabled = bEnable;
                cmbbox_Drives.Enabled = bEnable;
                listView_DrivesList.Enabled = bEnable;
                lvwRestoreHDD.Enabled = bEnable;
                pictBackupTab.Enabled = bEnable;
                pictRestoreTab.Enabled = bEnable;
                pictRestoreTabHDD.Enabled = bEnable;
                btnBrowseDiskImgFile.Enabled = bEnable;
                btnResore.Enabled = bEnable;
                // Disabling the UI sets RestoreInProgress and enabling clears it, whichever layout
                // made the call.
                RestoreInProgress = !bEnable;
                pictRefreshList.Enabled = bEnable;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Show / hide the backup progress control in the UI.
        /// </summary>
        /// <param name="bVisible">true to show the control, false to hide the control.</param>
        public void BackupProgressCtrl(bool bVisible)
        {
            try
            {
                progressBarBkp.Visible = bVisible;
                lblDiskImgFilePath.Visible = bVisible;
                lblDiskImgBkpProg.Visible = bVisible;
                flow_DiskImgProg_TimeElapsed.Visible = bVisible;
                flow_DiskImgProg_TimeEstimated.Visible = bVisible;

                pictBkpstop.Visible = bVisible;

                // Invalidate queues a repaint so the shown or hidden progress controls redraw.
                this.Invalidate();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Show / hide the restore progress control in the UI.
        /// </summary>
        /// <param name="bVisible">true to show the control, false to hide the control.</param>
        public void RestoreProgressCtrl(bool bVisible)
        {
            pnlProgress.Visible = bVisible;
        }

        private void ShowHideDummyProgress(bool bShow)
        {
            try
            {
                // The flag, the placeholder panel and timer1 change together. Stopping the timer
                // also ends the polling for disk_output.txt in timer1_Tick.
                if (bShow)
                {
                    bShowDummyProgress = true;
                    pnlDummyProg.Show();
                    pnlDummyProg.BringToFront();
                    timer1.Start();
                }
                else
                {
                    bShowDummyProgress = false;
                    pnlDummyProg.Hide();
                    pnlDummyProg.SendToBack();
                    timer1.Stop();
                }

                // Processes pending messages so the panel change is painted right away.
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DiskImageControl.EnableDisableDummyProgress: " + ex.ToString());
            }
        }

        #endregion Private methods

        #region Event Handlers

        private void pictRefreshList_Click(object sender, EventArgs e)
        {
            try
            {
                // The hard disk restore layout refreshes the disk list. Both the backup and
                // restore layouts refresh the drive list instead.
                if (RestoreHDDTab)
                {
                    FillHardDiskRestoreListView();
                }
                else
                {
                    FillDrivesListView();
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        private void pictBackupTab_Click(object sender, EventArgs e)
        {
            try
            {
                BackupCtrlsAlign();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        private void pictRestoreTab_Click(object sender, EventArgs e)
        {
            try
            {
                RestoreCtrlsAlign();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        private void pnlDiskImage_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Graphics grap = e.Graphics;
                using (Pen pen = new Pen(Color.Silver, 1))
                {
                    // Draws a 1 px silver line along the panel's top edge, from x 0 to the panel's
                    // Right less 5.
                    grap.DrawLine(pen, 0, 0, pnlDiskImage.Right - 5, 0);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        private void pictDiskImgHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // The help resource string is formatted with strCurLanguageCode as its {0}.
                // Process.Start then opens the result through the shell's default handler.
                Process.Start(string.Format(ResourceDictionary.Resources.GetResource("DiskImageHowTo"), strCurLanguageCode));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        private void pictDiskImgHelp2_Click(object sender, EventArgs e)
        {
            try
            {
                // Same pattern as the first help link, using the RecoverHD resource.
                Process.Start(string.Format(ResourceDictionary.Resources.GetResource("RecoverHD"), strCurLanguageCode));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        private void pictDiskImgHelp3_Click(object sender, EventArgs e)
        {
            try
            {
                // Same pattern, using the RecoverOS resource.
                Process.Start(string.Format(ResourceDictionary.Resources.GetResource("RecoverOS"), strCurLanguageCode));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        private void pictDiskImgHelp4_Click(object sender, EventArgs e)
        {
            try
            {
                // Same pattern, using the ManageDiskSpace resource.
                Process.Start(string.Format(ResourceDictionary.Resources.GetResource("ManageDiskSpace"), strCurLanguageCode));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        private void pictRefreshList_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // The tooltip text is set again on every hover, so it reflects the current
                // localized string.
                tooltipLocalBkp.SetToolTip(pictRefreshList, ToolTips.GetLocalizationString("MSG_REFRESH_DRIVES_LIST"));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        private void pnlDiskImage_Resize(object sender, EventArgs e)
        {
            // Capping MaximumSize to the control width less 100 makes the description wrap inside
            // that width.
            lblBackupDescrption.MaximumSize = new Size(this.Width - 100, lblBackupDescrption.Height);
            lblBackupDescrption.Width = this.Width - 100;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // The bar advances by one on each tick and wraps, e.g. 99 + 1 = 100, and 100 % 100
                // = 0.
                int nValue = progressBarDummy.Value;

                nValue++;
                nValue = nValue % 100;

                progressBarDummy.Value = nValue;

                if (File.Exists(GlobalOp.sAppPath + IBCOMMON + "\\disk_output.txt"))
                {
                    // Once the file exists, the UI is re-enabled and the timer is stopped through
                    // ShowHideDummyProgress, so the file is handled only once per run.
                    EnableDisableCtrls(true);
                    ShowHideDummyProgress(false);
                    string strDInfo = string.Empty;
                    try
                    {
                        // FileShare.Read makes the open fail while another handle has the file
                        // open for writing. That failure lands in the empty catch and leaves
                        // strDInfo empty, so no message is shown.
                        FileStream fsReadBack = new FileStream(GlobalOp.sAppPath + IBCOMMON + "\\disk_output.txt",
                                                        FileMode.Open,
                                                        FileAccess.Read,
                                                        FileShare.Read);
                        StreamReader srBackupSetDetails = new StreamReader(fsReadBack);

                        strDInfo = srBackupSetDetails.ReadToEnd().Trim();
                        fsReadBack.Close();
                        srBackupSetDetails.Close();
                    }
                    catch
                    { }

                    // Only file content equal to "success", ignoring case and surrounding spaces,
                    // shows the success message. Any other content shows nothing.
                    if (!string.IsNullOrEmpty(strDInfo) && strDInfo.Trim().ToLowerInvariant() == "Success".ToLowerInvariant())
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("DISKIMG_BKP_SUCCESS"), ELMERAIDRIVE);
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        private void rbOnlineBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // CheckedChanged fires on both radio buttons when the choice moves. Acting only on
                // the newly checked one runs LoadBackupSet once per switch, and exceptions are
                // dropped silently.
                if (rbOnlineBkp.Checked)
                {
                    cmbLocalEncrypt.Enabled = false;
                    LoadBackupSet();
                }
            }
            catch (Exception)
            { }
        }

        private void rbLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rbLocalBkp.Checked)
                {
                    // The encryption combo is enabled only for local backups, matching
                    // SaveBackupSet, which reads it only on the local path.
                    cmbLocalEncrypt.Enabled = true;
                    LoadBackupSet();
                }
            }
            catch (Exception)
            { }
        }

        #endregion Event Handlers
    }
}
