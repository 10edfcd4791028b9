using IDComponent.Utility;
using Microsoft.Win32;

using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Linq;
using IDComponent.TCP;
using UserControls.Utility;
using UserControls;
using AdvanceBackup;
using Client.Utility;
namespace Backup.Controls
{
    /// <summary>
    /// Control to Generate a Disk Image file
    /// </summary>
    public partial class DiskImageControl : UserControl
    {
        #region Events

        /// <summary>
        /// Event Handler for Create Disk Image button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCreateDiskImg_Click(object sender, EventArgs e)
        {
            try
            {
                opTypeActive = OpType.DISKIMG;

                if (Util.IsServiceStopped())
                {
                    if (HandleServiceStopped != null)
                    {
                        HandleServiceStopped(this, new EventArgs());
                    }

                    return;
                }

                //clear register
                objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "DiskImageOpType", String.Empty);
                objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "DiskImageRestoreImagePath", String.Empty);

                //Check if Diskimage Scheduled task is already running
                if (Util.IsExeRunning(IBID_DISKIMAGEBACKUPEXE, false))
                {
                    if (UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("DISKIMG_OTHER_PROFILE"),
                    String.Empty, MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                    {
                        // Writing "3" to this file is the signal for the running scheduled disk
                        // image job to stop; the short sleep gives it time to see the file before
                        // continuing. Answering No continues anyway with the job still running.
                        objUtil.WriteintoUTF8file(GlobalOp.sLogPath, "sch_term_diskimg.txt", "3", true);
                        System.Threading.Thread.Sleep(1000);
                    }
                }

                //Check if any Drive is selected for backup
                if (listView_DrivesList.m_ListViewControl.CheckedItems.Count <= 0)
                {
                    UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("DISKIMG_SEL_DRV_BKP"), ELMERAIDRIVE);
                    return;
                }

                //Get selected external Drive for Destination
                if (!cmbbox_Drives.Visible || cmbbox_Drives.Items.Count <= 0 || String.IsNullOrEmpty(cmbbox_Drives.Text.Trim()))
                {
                    UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("DISKIMG_CON_EXT_DRV"), ELMERAIDRIVE);
                    return;
                }

                //Set Destination path
                string sDestPath = cmbbox_Drives.Text.Trim() + @":\";

                //Check if selected destination is same as Source
                for (int iCnt = 0; iCnt < listView_DrivesList.m_ListViewControl.CheckedItems.Count; iCnt++)
                {
                    // The destination is built as letter plus ":\", so this match only works when
                    // the list item text has the same "X:\" form; comparison ignores case.
                    if (sDestPath.ToLowerInvariant() == listView_DrivesList.m_ListViewControl.CheckedItems[iCnt].Text.Trim().ToLowerInvariant())
                    {
                        UserControls.MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_SAME_SRC_BKP"), sDestPath[0].ToString()), ELMERAIDRIVE);
                        cmbbox_Drives.Focus();
                        return;
                    }
                }

                //Get Vol ID of checked Drives
                for (int iCnt = 0; iCnt < listView_DrivesList.m_ListViewControl.CheckedItems.Count; iCnt++)
                {
                    // Sub-item 4 caches the volume ID; a drive whose ID is already filled in is
                    // not looked up again on later clicks.
                    if (String.IsNullOrEmpty(listView_DrivesList.m_ListViewControl.CheckedItems[iCnt].SubItems[4].Text.Trim()))
                    {
                        string sDriveID = GetDriveID(listView_DrivesList.m_ListViewControl.CheckedItems[iCnt].SubItems[0].Text.Trim()[0].ToString());

                        listView_DrivesList.m_ListViewControl.CheckedItems[iCnt].SubItems[4].Text = sDriveID;

                        // An empty ID after lookup stops the whole operation, so no backup set is
                        // saved with a drive it cannot identify.
                        if (String.IsNullOrEmpty(listView_DrivesList.m_ListViewControl.CheckedItems[iCnt].SubItems[4].Text.Trim()))
                        {
                            UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("DISKIMG_NO_DRIVE_ID"), ELMERAIDRIVE);
                            return;
                        }
                    }
                }

                //Check if selected drive is not FAT32 formatted
                if (!String.IsNullOrEmpty(sDestPath) && objUtil.GetDriveFormat(sDestPath).ToLowerInvariant() == "fat32")
                {
                    UserControls.MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_BKP_DEST_FAT32"), sDestPath[0].ToString()), ELMERAIDRIVE);
                    return;
                }

                //Holds the selected destination drive
                string sDrive = sDestPath[0].ToString(), sDriveNoSlash = sDestPath.Substring(0, 2);

                //Get the drive info using the drive name
                DriveInfo objDriveInfo = new DriveInfo(sDrive);

                // If selected Drive is a network drive, then check if mapping credentails are available
                if (objDriveInfo.DriveType == DriveType.Network)
                {
                    string NetPath = objUtil.LetterToUNCPath(sDrive);

                    if (string.IsNullOrEmpty(NetPath.Trim()))
                    {
                        UserControls.MessageBoxForm.Show("Unable to get the UNC path for destination drive: " + sDrive);
                        return;
                    }

                    // From here on the destination is the UNC share with a trailing separator
                    // rather than the mapped letter, so later steps see the network path.
                    sDestPath = NetPath + Path.DirectorySeparatorChar;

                    //Handle Map credential dialog
                    UserControls.DiskImageMapDetails frmMapDriveDetails = new UserControls.DiskImageMapDetails(sDrive, NetPath);

                    //Hook with event handler to stop/restart services
                    frmMapDriveDetails.StopServicePolling += new EventHandler<IDComponent.Utility.Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);

                    // Cancelling the credential dialog aborts before the space check; the polling
                    // handler is attached only while the dialog is open.
                    DialogResult iResult = frmMapDriveDetails.ShowDialog();

                    //Unhook event handler to stop/start services
                    frmMapDriveDetails.StopServicePolling -= new EventHandler<IDComponent.Utility.Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);
                    frmMapDriveDetails.Dispose();

                    if (iResult != DialogResult.OK)
                    {
                        return;
                    }
                }

                //Get available size on Destination
                long lDestFreeSpace = GetDestinationFreeSize();

                //Get required size for creating Disk Image
                long lRequiredSize = GetRequiredSize();

                //Get selected Disk info selected for backed up
                string sSrcDiskInfo = string.Empty;

                for (int iCnt = 0; iCnt < listView_DrivesList.m_ListViewControl.CheckedItems.Count; iCnt++)
                {
                    sSrcDiskInfo += (listView_DrivesList.m_ListViewControl.CheckedItems[iCnt].Text[0].ToString());
                    sSrcDiskInfo += ":, ";
                }

                // Builds text such as "C:, D:, MBR/GPT" for two checked drives, used only in the
                // low space message.
                sSrcDiskInfo += "MBR/GPT";

                //Get the portable drive for storing drive caching information
                string PortableDrive = string.Empty;
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref PortableDrive);

                //Check if destination has enough space for Disk Image creation
                if (lDestFreeSpace < lRequiredSize)
                {
                    UserControls.MessageBoxForm.Show(string.Format("Unable to create Disk Image. \n\nReason: Available disk space ({0}) on selected drive ({1}) is lesser than the space required ({2}) for creating Disk Image of ({3}) drive.",
                    Util.FormatSize(lDestFreeSpace), sDriveNoSlash[0] + ":", Util.FormatSize(lRequiredSize), sSrcDiskInfo));

                    return;
                }

                try
                {
                    //Delete termiate file for Diskimage scheduler, so that if it was terimated in last attempt
                    //then it is reset now so that it can run again
                    if (File.Exists(GlobalOp.sLogPath + "sch_term_diskimg.txt"))
                    {
                        File.Delete(GlobalOp.sLogPath + "sch_term_diskimg.txt");
                    }
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
                }

                // Lets pending UI messages, such as repainting after the dialogs, run before the
                // save.
                Application.DoEvents();

                //Create BackupSet and launch Scheduler
                if (SaveBackupSet())
                {
                    string sDiskImageNode = Constants.DISKIMG_BKPSET;

                    // Local backups use a "[Local]" suffix on the set name, and the same flag is
                    // passed to the scheduler.
                    if (rbLocalBkp.Checked)
                    {
                        sDiskImageNode += "[Local]";
                    }

                    if (LaunchSchedulerScreen != null)
                    {
                        LaunchSchedulerScreen(new ScheduleEventArgs
                        {
                            BackupSet = sDiskImageNode,
                            IsLocalBackup = rbLocalBkp.Checked
                        });
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any unexpected failure is only traced; the user gets no message and no scheduler
                // is opened.
                objUtil.Write_Trace("Error in DiskImageControl." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + Ex.ToString());
            }
        }

        #endregion Events

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
