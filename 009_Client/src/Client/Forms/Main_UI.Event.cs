/*
 * Holds the main window's event logic. It switches the restore tree between a local-drive view and
 * an account view, then rebuilds the remote tree on a worker thread. It also opens the scheduler
 * tab from the backup tab and custom-paints the borderless form, its resize grip and its top
 * strip. It handles moving, maximizing and minimizing, and the whole shutdown path.
 * ApplicationExit decides from the running-operation flags, m_OperComplete and the vmwrst.txt
 * marker whether to warn, stop work or cancel, then hands off to ApplicationClose.
 * ApplicationClose notifies over TCPClientWrapper, saves the window geometry that
 * LoadFormSizePosition reads back, and ends the process.
 */
#region Namespace

using System;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Text;
using System.Threading;

using Microsoft.Win32;
using Backup.Controls;
using Client.Utility;
using System.Runtime.InteropServices.ComTypes;
using CircularProgressBar;
using System.Diagnostics.Eventing.Reader;
using System.Windows.Forms.Design;
using System.Globalization;
using System.Security.AccessControl;
using System.Security.Principal;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Drawing.Imaging;
using System.Security.Cryptography.X509Certificates;

using IDComponent;
using IDComponent.Utility;
using IDComponent.TCP;
using IDComponent.AppResource;

using xmlnodes = Backup.XMLNodes.Nodes;
using DialogResult = System.Windows.Forms.DialogResult;
using ListViewItem = System.Windows.Forms.ListViewItem;
using ListView = System.Windows.Forms.ListView;
using Application = System.Windows.Forms.Application;
using UserControls;
using UserControls.Utility;

#endregion Namespace
namespace Client.Forms
{
    #region

    public partial class Main_UI
    {
        #region Store/Device

        /// <summary>
        /// Lays out the restore view for the selected tree type and ends by rebuilding the remote
        /// tree on a new thread. The local-drive layout is used when IsLocalTreeview is set or the
        /// user is an rsync user. Otherwise the account layout is used, but only after any
        /// unfinished reindexing has been dealt with. Changes made before an exception stay in
        /// place, because the catch only logs.
        /// </summary>
        private void cmbbox_RestoreTreeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // This hides the snapshots icon for private cloud users, but the dedup branch
                // below can show it again when the view is not local.
                if (Client.Utility.UserDetails.GetUserDetailsObj().bPrivateCloud)
                {
                    pic_Snapshots.Visible = false;
                }
                if (UtilDedup.Instance.IsDedupServer)
                {
                    // For a dedup server, the device entries are cleared and the remote tree is
                    // disabled before GetDeviceList(false) runs.
                    cmbbox_DeviceList.Items.Clear();
                    this.TreeView_Remote.m_treeViewAdv.Enabled = false;
                    
                    if (IsLocalTreeview)
                    {
                        pic_Snapshots.Hide();
                    }
                    else
                    {
                        pic_Snapshots.Show();
                        cmbbox_drivelist.Hide();
                    }
                    GetDeviceList(false);
                }
                else
                {
                    pic_Snapshots.Hide();
                }
                // Rsync users always get the local-drive layout, even when the account view was
                // chosen.
                if (IsLocalTreeview || Client.Utility.UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_MAINUI_SEARCHPORTABLE");
                    strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Search your Device" : strResourceValue;
                    SearchBar.m_RoundTextbox.Text = strResourceValue;
                    pic_Trash.Visible = false;
                    cmbbox_drivelist.Visible = true;
                    // Each logical drive root becomes a bare letter: "C:\" loses its trailing '\'
                    // and ':' and becomes "C". This is the same form as the stored PortableDrive
                    // value and the fallback below, so Items.Contains and IndexOf can match them.
                    string[] allDrive = Environment.GetLogicalDrives();
                    cmbbox_drivelist.Items.Clear();
                    foreach (string id in allDrive)
                    {
                        cmbbox_drivelist.Items.Add(id.TrimEnd(new char[] { '\\', ':' }));
                    }

                    String strPortableDrive = "";
                    // The last chosen portable drive is read from the profile stored under
                    // sAppPath plus IBCOMMON. An empty value means nothing was saved.
                    objUtil.ReadUserProfile(Client.Utility.UserDetails.GetUserDetailsObj().sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref strPortableDrive);
                    if (string.IsNullOrEmpty(strPortableDrive))
                    {
                        // This falls back to the system drive letter. For example,
                        // "C:\Windows\System32" gives root "C:\", and its first character gives
                        // "C".
                        strPortableDrive = Path.GetPathRoot(Environment.SystemDirectory)[0].ToString();
                    }
                    DriveInfo driveInfo = new DriveInfo(strPortableDrive);
                    // The saved drive is selected only when it is still listed and ready.
                    // Otherwise the system drive is selected. If that letter were not listed
                    // either, IndexOf would return -1 and the combo box would have no selection.
                    if (cmbbox_drivelist.Items.Contains(strPortableDrive) && driveInfo.IsReady)
                    {
                        cmbbox_drivelist.SelectedIndex = cmbbox_drivelist.Items.IndexOf(strPortableDrive);
                    }
                    else
                    {
                        cmbbox_drivelist.SelectedIndex = cmbbox_drivelist.Items.IndexOf(Path.GetPathRoot(Environment.SystemDirectory)[0].ToString());
                    }
                    pictTreeViewShare.Visible = false;
                    // Icons are placed from the right-hand one leftwards. With Delete at 75 and a
                    // Refresh width of 30, Refresh sits 20 px left of it at 25.
                    pic_Delete.Left = 75;
                    pic_Refresh.Left = pic_Delete.Left - pic_Refresh.Width - 20;
                    pic_RestoreSch.Hide();
                    // The icon panel is right-aligned in the blue strip, leaving 10 px plus the
                    // help icon's width. For a 900 px strip, a 200 px panel and a 30 px help icon,
                    // X = 900 - 210 - 30 = 660.
                    pnl_RestoreIcons.Location = new Point((this.pnl_BlueStrip.Width - (pnl_RestoreIcons.Width + 10)) - pictHelp.Width, 5);
                    // AddRemoveVerColumn gets false in this branch and true in the account branch,
                    // so the two layouts differ in that column.
                    AddRemoveVerColumn(false);
                    Application.DoEvents();
                }
                else
                {
                    Application.DoEvents();
                    // Unfinished reindexing must be settled before the account view loads. Yes
                    // writes "2" to terminate_reindex.txt in the user's IDTEMP folder and marks
                    // reindexing complete. ApplicationExit performs the same check.
                    if (!m_OperComplete.IsReindexingComplete)
                    {
                        // Builds its own GlobalOperation and Util from the current paths, instead
                        // of using the objUtil field, to write the terminate file.
                        GlobalOperation objOper_1 = new GlobalOperation();
                        Util objUtil_1 = new Util(objOper_1.sLogPath, objOper_1.sEXEPath);
                        if (MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_STOPREINDEXING"), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                        {
                            objUtil_1.WriteFile(objOper_1.sAppPath + Util.CurrentUser(objUtil_1.APPDATA_PATH) + "\\IDTEMP\\", "terminate_reindex.txt", "2", System.Text.Encoding.Unicode);
                            m_OperComplete.IsReindexingComplete = true;
                        }
                        else
                        {
                            // When the user keeps reindexing, the processing indicator is shown
                            // and drive selection is disabled.
                            ShowProcessing(true, LocalizationUtility.GetLocalizedMessage("MSG_REINDEX_DB"));
                            this.cmbbox_drivelist.Enabled = false;
                            {
                                // Returning here skips the account layout and the
                                // InitializeRemoteTree thread. This is the only path through the
                                // method that does not rebuild the tree.
                                return;
                            }
                        }
                    }

                    strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_MAINUI_SEARCHACCOUNT");
                    strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Search your account" : strResourceValue;
                    SearchBar.m_RoundTextbox.Text = strResourceValue;
                    pic_Trash.Visible = !IsLocalTreeview;
                    pictTreeViewShare.Visible = true;
                    cmbbox_drivelist.Visible = false;
                    // Trash is placed 10 px to the right of the snapshots icon, and the share,
                    // refresh and delete icons get fixed left positions for the account view.
                    pic_Trash.Left = pic_Snapshots.Right + 10;
                    pictTreeViewShare.Left = 88;
                    pic_Refresh.Left = 17;
                    pic_Delete.Left = 51;
                    
                    // Only when IDRIVEAPPLICATION equals 4 is the restore scheduler icon shown. In
                    // that case the icon panel moves 173 px left of the strip's right edge to
                    // leave room for pnl_RestoreSch. That panel is right-aligned with a 15 px gap
                    // plus the help icon width.
                    if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 4)
                    {
                        pic_RestoreSch.Show();
                        pnl_RestoreIcons.Left = (this.pnl_BlueStrip.Width - pnl_RestoreIcons.Width - 173); //Offset
                        pnl_RestoreSch.Location = new Point((this.pnl_BlueStrip.Width - (pnl_RestoreSch.Width + 15)) - pictHelp.Width, 5);
                    }
                    else
                    {
                        // Without the scheduler, the icon panel uses the same right alignment as
                        // the local-drive layout.
                        pnl_RestoreIcons.Location = new Point((this.pnl_BlueStrip.Width - (pnl_RestoreIcons.Width + 10)) - pictHelp.Width, 5);
                    }
                    AddRemoveVerColumn(true);
                    Application.DoEvents();
                }
                label5.Hide();
                pictureBox33.Hide();
                Application.DoEvents();
                // InitializeRemoteTree runs on a separate thread so this handler can return to the
                // message loop. Both layouts reach this point unless the reindexing prompt
                // returned early.
                Thread t = new Thread(() =>
                {
                    InitializeRemoteTree();
                });
                t.Start();

            }
            catch (Exception ex)
            {
                // Failures are logged with the handler name as a prefix and are not rethrown.
                Write_Trace("cmbbox_RestoreTreeType_SelectedIndexChanged: " + ex.Message);
            }
        }
        #endregion Store/Device

        #region Backup

        //This function handles the Scheduling Icon click which is in backup tab page needs to navigate to schedule tab page and adds the backup set into scheduler cmbbox
        private void BackupCtrl_LaunchSchedulerScreen(string e)
        {
            try
            {
                // Switches to the scheduler tab and passes it the backup set named by e. The back
                // button is then placed on the blue strip at X 10, level with the header, and the
                // source tab is recorded in sFromTabPage.
                tab_MainTabCntrl.SelectedTab = tab_MainTabCntrl.TabPages["Schtabpage"];
                schControl.AddBackupsetToSchCmbbox(e);
                pic_Back.Parent = pnl_BlueStrip;
                Point PointFromScreen = this.PointToScreen(pic_Back.Location);
                PointFromScreen = pnl_BlueStrip.PointToClient(PointFromScreen);
                pic_Back.Location = new Point(10, lbl_Header.Top);
                pic_Back.Visible = true;
                sFromTabPage = "Backuptabpage";
                // BringToFront keeps the back button above the other controls on the strip.
                pic_Back.BringToFront();
            }
            catch (Exception ex)
            {
                Write_Trace("localBackupCtrl_LaunchSchedulerScreen: " + ex.Message);
            }
        }

        #endregion Backup

        #region Overrided Methods

        /// <summary>
        /// Paints the borderless form itself. It fills the client area near-white, draws a 1 px
        /// grey border on all four edges and adds a resize grip in the bottom-right corner. The
        /// border rectangles use the full form Width and Height rather than ClientSize.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            try
            {
                Rectangle r1 = new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height);
                Rectangle bottomLine = new Rectangle(0, this.Height - 1, this.Width, 1);
                Rectangle leftLine = new Rectangle(0, 0, 1, this.Height);
                Rectangle topLine = new Rectangle(0, 0, this.Width, 1);
                Rectangle RightLine = new Rectangle(this.Width - 1, 0, 1, this.Height);

                // The fill is skipped when the client area has no width or height.
                if (r1.Width > 0 && r1.Height > 0)
                {
                    SolidBrush b = new SolidBrush(System.Drawing.Color.FromArgb(251, 253, 254));
                    e.Graphics.FillRectangle(b, r1);
                    // Each brush is disposed right after use, because painting runs often.
                    b.Dispose();
                }

                SolidBrush BorderBrush = new SolidBrush(System.Drawing.Color.FromArgb(255, 144, 144, 144));
                e.Graphics.FillRectangle(BorderBrush, bottomLine);
                e.Graphics.FillRectangle(BorderBrush, leftLine);
                e.Graphics.FillRectangle(BorderBrush, topLine);
                e.Graphics.FillRectangle(BorderBrush, RightLine);
                BorderBrush.Dispose();
                // The grip is drawn only when not maximized. It sits flush with the corner: on a
                // 975x635 form with a 16x16 image it is drawn at (959, 619).
                if (!m_WindowMaximized)
                {
                    e.Graphics.DrawImage(Backup.Properties.Resources.ide_main_dragresize, this.Width - (Backup.Properties.Resources.ide_main_dragresize.Width), this.Height - (Backup.Properties.Resources.ide_main_dragresize.Height), Backup.Properties.Resources.ide_main_dragresize.Width, Backup.Properties.Resources.ide_main_dragresize.Height);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("OnPaintBackground: " + ex.Message);
            }
        }

        #endregion

        #region From Event

        //<<Form Move>> ..Common Form Details should be displayed on MAIN DOCKFORM
        //Toll tip issue also included in this function 
        private void Form1_Move(object sender, EventArgs e)
        {
            // Tooltips are cleared on every move so none stay at the old position. FormMove then
            // updates the cursor and the tab control.
            toolTips.RemoveAll();
            FormMove();
        }

        //<<Sub Routine of Form Move>>
        private void FormMove()
        {
            try
            {
                // A SizeAll cursor is shown while bMoveFlag is set. The tab control is invalidated
                // so it repaints at the new position.
                if (bMoveFlag == true)
                {
                    this.Cursor = Cursors.SizeAll;
                }
                this.tab_MainTabCntrl.Invalidate();
            }
            catch (Exception FromMove)
            {
                Write_Trace("FormMove: " + FromMove.Message);
            }
        }

        //<<Draw BRIVEDOR BANNER IMAGE>>
        private void DrawImages(Graphics g)
        {
            try
            {
                // The logo is drawn at (50, 10) at its natural size. The min/max/close image is
                // right-aligned with a 50 px margin at Y 5: for a 975 px form and a 100 px image,
                // X = 825.
                g.DrawImage(m_BriveDorLogo, 50, 10, m_BriveDorLogo.Width, m_BriveDorLogo.Height);
                g.DrawImage(Backup.Properties.Resources.ide_MinMaxClose, new Point(this.Width - (Backup.Properties.Resources.ide_MinMaxClose.Width + 50), 5));
            }
            catch (Exception e)
            {
                Write_Trace("DrawImages: " + e.Message);
            }
        }

        #region Close,Maximize,Minimize Option

        //Close Button's Click Function which is used by top and bottom right side
        private void pic_Close_Click(object sender, EventArgs e)
        {
            try
            {
                // Close starts the form's normal closing sequence rather than exiting the process
                // directly. Any exception is only logged.
                this.Close();
            }
            catch (Exception exp)
            {
                Write_Trace("pic_Close_Click: " + exp.Message);
            }
        }

        //Application Exit function which show messages as per whether catalog,backup,restore are going on 
        private bool ApplicationExit()
        {
            // Returns false when the user chooses to keep the application open and true otherwise,
            // including after an exception. Every path that does not return false calls
            // ApplicationClose first. The helpers are built from GlobalOperation, so the profile
            // compared below is GlobalOperation.sprofilename.
            GlobalOperation objOper1 = new GlobalOperation();
            Util objUtil1 = new Util(objOper1.sLogPath, objOper1.sEXEPath, Util.StripSpecialChars(objOper1.sprofilename));
            string strmsg = string.Empty;
            try
            {
                Application.DoEvents();
                // The reindexing prompt comes first. Declining it returns false before any
                // operation check is made.
                if (!m_OperComplete.IsReindexingComplete)
                {
                    if (MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_STOPREINDEXING"), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                    {
                        objUtil1.WriteFile(objOper1.sAppPath + Util.CurrentUser(objUtil1.APPDATA_PATH) + "\\IDTEMP\\", "terminate_reindex.txt", "2", System.Text.Encoding.Unicode);
                        m_OperComplete.IsReindexingComplete = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                // While a scheduled backup runs, the running-operation warning is skipped. Only
                // the vmwrst.txt check and the quit confirmation apply.
                if (!bSchBackupIsRunning)
                {
                    // A manual backup, a manual restore or an incomplete local backup leads to the
                    // detailed warning. Scheduled runs are excluded by the bSch flags.
                    if ((bBackupIsRunning && !bSchBackupIsRunning) || (bRestoreIsRunning && !bSchRestoreIsRunning) || (!m_OperComplete.IsLocalBackupComplete))
                    {
                        // The warning is shown only when the running backup or restore belongs to
                        // the current profile or a disk image operation is active. Otherwise the
                        // plain quit flow below applies.
                        if (bckuprunningforprofile == objOper1.sprofilename || restrunningforprofile == objOper1.sprofilename || diskImageForm.DiskImageControl.bDiskImageRunning != DiskImageOpType.None)
                        {
                            string strmessage = string.Empty;
                            // The first matching branch names the running work. For example, a
                            // manual backup plus a manual restore gives the localized "MSG_BKP /
                            // MSG_RESTORE". A disk image restore alone gives "MSG_DISK_IMAGE
                            // MSG_RESTORE". If no branch matches, strmessage stays empty.
                            if (((bBackupIsRunning && !bSchBackupIsRunning) || (!m_OperComplete.IsLocalBackupComplete)) && bRestoreIsRunning && !bSchRestoreIsRunning)
                            {
                                strmessage = LocalizationUtility.GetLocalizedMessage("MSG_BKP") + " / " + LocalizationUtility.GetLocalizedMessage("MSG_RESTORE");
                            }
                            else if (diskImageForm.DiskImageControl.bDiskImageRunning != DiskImageOpType.None && diskImageForm.DiskImageControl.bDiskImageRunning == DiskImageOpType.Backup && bRestoreIsRunning && !bSchRestoreIsRunning)
                            {
                                strmessage = LocalizationUtility.GetLocalizedMessage("MSG_DISK_IMAGE") + " " + LocalizationUtility.GetLocalizedMessage("MSG_BKP") + " / " + LocalizationUtility.GetLocalizedMessage("MSG_RESTORE");
                            }
                            else if (((bBackupIsRunning && !bSchBackupIsRunning) || (!m_OperComplete.IsLocalBackupComplete)) && diskImageForm.DiskImageControl.bDiskImageRunning != DiskImageOpType.None && diskImageForm.DiskImageControl.bDiskImageRunning == DiskImageOpType.Restore)
                            {
                                strmessage = LocalizationUtility.GetLocalizedMessage("MSG_BKP") + " / " + LocalizationUtility.GetLocalizedMessage("MSG_DISK_IMAGE") + " " + LocalizationUtility.GetLocalizedMessage("MSG_RESTORE");
                            }
                            else if ((bBackupIsRunning && !bSchBackupIsRunning) || (!m_OperComplete.IsLocalBackupComplete))
                            {
                                strmessage = LocalizationUtility.GetLocalizedMessage("MSG_BKP");
                            }
                            else if (diskImageForm.DiskImageControl.bDiskImageRunning != DiskImageOpType.None && diskImageForm.DiskImageControl.bDiskImageRunning == DiskImageOpType.Backup)
                            {
                                strmessage = LocalizationUtility.GetLocalizedMessage("MSG_DISK_IMAGE") + " " + LocalizationUtility.GetLocalizedMessage("MSG_BKP");
                            }
                            else if (diskImageForm.DiskImageControl.bDiskImageRunning != DiskImageOpType.None && diskImageForm.DiskImageControl.bDiskImageRunning == DiskImageOpType.Restore)
                            {
                                strmessage = LocalizationUtility.GetLocalizedMessage("MSG_DISK_IMAGE") + " " + LocalizationUtility.GetLocalizedMessage("MSG_RESTORE");
                            }
                            else if (bRestoreIsRunning && !bSchRestoreIsRunning)
                            {
                                strmessage = LocalizationUtility.GetLocalizedMessage("MSG_RESTORE");
                            }

                            // MSG_APPCLOSEWARNING is used as the format string, and strmessage
                            // fills its {0} placeholder in the Show call below.
                            strmsg = LocalizationUtility.GetLocalizedMessage("MSG_APPCLOSEWARNING");
                            // vmwrst.txt in sLogPath plus IBCOMMON marks a restore that
                            // EndVMwareRestore can close out. When it is present, a fixed English
                            // note is added to the warning.
                            if (File.Exists(objOper1.sLogPath + IBCOMMON + "\\vmwrst.txt"))
                            {
                                strmsg += "\n\n[VMware restore operation is in progress, closing the application will cancel the VMware restore]";
                            }
                            // There are three answers. No stops this profile's backup and restore,
                            // requests disk image termination, ends the vmwrst.txt restore, and
                            // then closes. Yes closes after sending CLIENT_APPLICATION_EXIT and
                            // does not stop the work here. Cancel returns false.
                            DialogResult dResult = MessageBoxForm.Show(string.Format(strmsg, strmessage), Util.ProductName, MessageBoxFormButtons.YesNoCancel);
                            if (dResult == DialogResult.No)
                            {
                                if (bckuprunningforprofile == objOper1.sprofilename)
                                {
                                    StopBackupTransfer(true);
                                    BackupEnd();
                                }
                                if (restrunningforprofile == objOper1.sprofilename)
                                {
                                    StopRestoreTransfer(true);
                                    RestoreEnd();
                                }
                                if (diskImageForm.DiskImageControl.bDiskImageRunning != DiskImageOpType.None)
                                {
                                    // Disk image termination is requested by writing "3" to
                                    // sch_term_diskimg.txt in sLogPath before DiskImageEnd runs.
                                    objUtil1.WriteintoUTF8file(objOper1.sLogPath, "sch_term_diskimg.txt", "3", true);
                                    DiskImageEnd();
                                }
                                if (File.Exists(objOper1.sLogPath + IBCOMMON + "\\vmwrst.txt"))
                                {
                                    EndVMwareRestore(objOper1);
                                }
                            }
                            if (dResult != DialogResult.Cancel)
                            {
                                if (dResult == DialogResult.Yes)
                                {
                                    // The flags are checked again for Yes. Here an incomplete
                                    // local backup counts only when
                                    // OnlineBackupControl.ScheduleBkpRunning is false. The message
                                    // carries "MSG_BCKUPRESTRUNNING:" followed by the operation
                                    // text.
                                    if ((bBackupIsRunning && !bSchBackupIsRunning) || (bRestoreIsRunning && !bSchRestoreIsRunning) || (!m_OperComplete.IsLocalBackupComplete && !OnlineBackupControl.ScheduleBkpRunning) || (diskImageForm.DiskImageControl.bDiskImageRunning != DiskImageOpType.None))
                                    {
                                        TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.CLIENT_APPLICATION_EXIT, "MSG_BCKUPRESTRUNNING:" + strmessage));
                                    }
                                    // On Yes, the vmwrst.txt restore is ended only if
                                    // advancedBackup1 reports a restore in progress.
                                    if (advancedBackup1.IsRestoreInProgress && File.Exists(objOper1.sLogPath + IBCOMMON + "\\vmwrst.txt"))
                                    {
                                        EndVMwareRestore(objOper1);
                                    }
                                }
                                ApplicationClose();
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // The running work belongs to another profile, so only the vmwrst.txt
                            // restore gets its own Yes/No prompt.
                            if (File.Exists(objOper1.sLogPath + IBCOMMON + "\\vmwrst.txt"))
                            {
                                strmsg = "VMware restore operation is in progress. Would you like to close the application?\n\n[VMware restore operation will be cancelled]";
                                if (MessageBoxForm.Show(strmsg, Util.ProductName, MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                                {
                                    EndVMwareRestore(objOper1);
                                    ApplicationClose();
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // APPCLOSEMSG set to "1" means the user ticked the do-not-show
                                // option, so the quit confirmation is skipped. Whenever the dialog
                                // is shown, the checkbox state is written back as "1" or "0".
                                string strAppCloseMsg = "";
                                objUtil1.ReadUserProfile(objOper1.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "APPCLOSEMSG", ref strAppCloseMsg);
                                if (strAppCloseMsg.Trim() != "1")
                                {
                                    MessageBoxForm _msgbox = new MessageBoxForm();
                                    _msgbox.SetMessage(LocalizationUtility.GetLocalizedMessage("MSG_LIKE_QUIT_APP"), this.strDonotShowAgain);
                                    DialogResult sresult = _msgbox.ShowDialog();
                                    string isChecked = (_msgbox.IsChecked) ? "1" : "0";
                                    objUtil1.WriteUserProfile(objOper1.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "APPCLOSEMSG", isChecked);

                                    // Only No cancels the close. Any other result goes on to
                                    // ApplicationClose.
                                    if (sresult == DialogResult.No)
                                    {
                                        return false;
                                    }
                                }
                                ApplicationClose();
                            }
                        }
                    }
                    else
                    {
                        // No manual operation is running. This path uses the same vmwrst.txt
                        // prompt and APPCLOSEMSG confirmation as the other-profile path.
                        if (File.Exists(objOper1.sLogPath + IBCOMMON + "\\vmwrst.txt"))
                        {
                            strmsg = "VMware restore operation is in progress. Would you like to close the application?\n\n[VMware restore operation will be cancelled]";
                            if (MessageBoxForm.Show(strmsg, Util.ProductName, MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                            {
                                EndVMwareRestore(objOper1);
                                ApplicationClose();
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            string strAppCloseMsg = "";
                            objUtil1.ReadUserProfile(objOper1.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "APPCLOSEMSG", ref strAppCloseMsg);
                            if (strAppCloseMsg.Trim() != "1")
                            {
                                MessageBoxForm _msgbox = new MessageBoxForm();
                                _msgbox.SetMessage(LocalizationUtility.GetLocalizedMessage("MSG_LIKE_QUIT_APP"), this.strDonotShowAgain);
                                DialogResult iresult = _msgbox.ShowDialog();
                                string isChecked = (_msgbox.IsChecked) ? "1" : "0";
                                objUtil1.WriteUserProfile(objOper1.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "APPCLOSEMSG", isChecked);

                                if (iresult == DialogResult.No)
                                {
                                    return false;
                                }
                            }
                            ApplicationClose();
                        }
                    }
                }
                else
                {
                    // This is the scheduled-backup path. The user is not warned about the
                    // schedule, only about a vmwrst.txt restore or through the optional quit
                    // confirmation.
                    if (File.Exists(objOper1.sLogPath + IBCOMMON + "\\vmwrst.txt"))
                    {
                        strmsg = "VMware restore operation is in progress. Would you like to close the application?\n\n[VMware restore operation will be cancelled]";
                        if (MessageBoxForm.Show(strmsg, Util.ProductName, MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                        {
                            EndVMwareRestore(objOper1);
                            ApplicationClose();
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        string strAppCloseMsg = "";
                        objUtil1.ReadUserProfile(objOper1.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "APPCLOSEMSG", ref strAppCloseMsg);
                        if (strAppCloseMsg.Trim() != "1")
                        {
                            MessageBoxForm _msgbox = new MessageBoxForm();
                            _msgbox.SetMessage(LocalizationUtility.GetLocalizedMessage("MSG_LIKE_QUIT_APP"), this.strDonotShowAgain);
                            DialogResult result = _msgbox.ShowDialog();
                            string isChecked = (_msgbox.IsChecked) ? "1" : "0";
                            objUtil1.WriteUserProfile(objOper1.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "APPCLOSEMSG", isChecked);

                            if (result == DialogResult.No)
                            {
                                return false;
                            }
                        }
                        ApplicationClose();
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // An exception is logged under the pic_Close_Click prefix with the full trace. The
                // method returns true, so an error here never blocks closing.
                Write_Trace("pic_Close_Click: " + e.Message + e.ToString());
                return true;
            }
        }

        private void EndVMwareRestore(GlobalOperation objOper)
        {
            try
            {
                if (File.Exists(objOper.sLogPath + IBCOMMON + "\\vmwrst.txt"))
                {
                    string sDetails = string.Empty;
                    objUtil.Read_File(objOper.sLogPath + IBCOMMON + "\\", "vmwrst.txt", Encoding.Unicode, ref sDetails);
                    // The marker is deleted before parsing. A repeated call therefore finds
                    // nothing to do, and a parse error cannot leave the marker behind.
                    Util.DeleteFileEx(objOper.sLogPath + IBCOMMON + "\\vmwrst.txt");
                    // Blank lines are dropped after trimming. With fewer than two lines, no log or
                    // report entry is written.
                    string[] split = sDetails.Trim().Split(new Char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    if (split.Length >= 2)
                    {
                        // Convert.ToInt64 throws on a non-numeric first line. The catch then logs
                        // the error and the log and report writes are skipped, but the marker is
                        // already gone.
                        DateTime UpdDate = new DateTime(Convert.ToInt64(split[0]));
                        string strLogFileName = split[1];
                        if (split.Length >= 3)
                        {
                            for (int index = 2; index <= split.Length - 1; index++)
                            {
                                objUtil.Write_Log(string.Format("\\{0}\\{1}\\{2}\\{3}", Util.CurrentUser(objOper.sLogPath), "Session", "Restore", strLogFileName), split[index], 0);
                            }
                        }
                        objUtil.Write_Log(string.Format("\\{0}\\{1}\\{2}\\{3}", Util.CurrentUser(objOper.sLogPath), "Session", "Restore", strLogFileName), "VMware restore operation cancelled by user.", 2);
                        // The report count is (split.Length - 2) / 2 with integer division. For
                        // example, 7 lines leave 5 detail lines, which gives 2.
                        objUtil.WriteToXMLFile(UpdDate, DateTime.Now.ToLocalTime(), Util.CurrentUser(objOper.sLogPath), strLogFileName, 0, (split.Length - 2) / 2, 0, 0, 0, Backup.XMLNodes.Nodes.Report_VMwareRestore, System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator, true);
                    }
                }
                Util.IsExeRunning("vmdisk.exe", true);
                Util.IsExeRunning("vmdisk6.5.exe", true);
            }
            catch (Exception ex)
            {
                Write_Trace("Main_UI.EndVMwareRestore: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Asks whether to stop the running work. On Yes, it stops the backup and restore only
        /// where their running profile equals UserDetails.sProfilename, and returns true. No or an
        /// exception returns false.
        /// </summary>
        private bool BackupRestoreTerminationMsg()
        {
            try
            {
                if (MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_STOPBACKUPRESTORE"), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                {
                    if (bckuprunningforprofile == Client.Utility.UserDetails.GetUserDetailsObj().sProfilename)
                    {
                        StopBackupTransfer(true);
                        BackupEnd();
                    }
                    if (restrunningforprofile == Client.Utility.UserDetails.GetUserDetailsObj().sProfilename)
                    {
                        StopRestoreTransfer(true);
                        RestoreEnd();
                    }
                    return true;
                }
                return false;
            }
            catch (Exception exp)
            {
                Write_Trace("BackupRestoreTerminationMsg: " + exp.Message);
                return false;
            }
        }

        //<<load Form Position>>
        private void LoadFormSizePosition()
        {


            // Restores window geometry from the NDPI section written by SaveFormLocationPostion. A
            // saved maximized state takes priority. Next come saved width, height, left and top,
            // and failing those a default size. A value that fails Int32.Parse throws, is logged,
            // and leaves any sizes already applied.
            GlobalOperation objOper = new GlobalOperation();
            Util objUtil = new Util(objOper.sLogPath, objOper.sEXEPath);
            string sMainUIWidth = "";
            string sMainUIHeight = "";
            string sMainUITop = "";
            string sMainUILeft = "";
            string sMainUIMaximize = "";
            try
            {
                objUtil.ReadUserProfile(objOper.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, "NDPI", "MainUIMAX", ref sMainUIMaximize);
                objUtil.ReadUserProfile(objOper.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, "NDPI", "MainUIWidth", ref sMainUIWidth);
                // When maximized, the form fills the primary screen's working area at (0, 0). The
                // current bounds are kept in m_prvFormPosition so that MaxMinWindow can restore to
                // them.
                if (sMainUIMaximize == "1")//Form Maximized
                {
                    pic_Maximize.Image = Backup.Properties.Resources.ide_ico_fitsize_nor;
                    m_prvFormPosition = this.Bounds;
                    this.Height = Screen.PrimaryScreen.WorkingArea.Height;
                    this.Width = Screen.PrimaryScreen.WorkingArea.Width;
                    this.Location = new Point(0, 0);
                    m_WindowMaximized = true;
                }
                else if (sMainUIWidth != string.Empty && (sMainUIWidth != "0"))
                {
                    objUtil.ReadUserProfile(objOper.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, "NDPI", "MainUIHeight", ref sMainUIHeight);
                    objUtil.ReadUserProfile(objOper.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, "NDPI", "MainUILeft", ref sMainUILeft);
                    objUtil.ReadUserProfile(objOper.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, "NDPI", "MainUITop", ref sMainUITop);
                    this.Width = Int32.Parse(Util.ConvertToType("int32", sMainUIWidth));
                    this.Height = Int32.Parse(Util.ConvertToType("int32", sMainUIHeight));
                    // A negative saved Left or Top is clamped to 0, just as
                    // SaveFormLocationPostion clamps before writing.
                    this.Left = Int32.Parse(Util.ConvertToType("int32", sMainUILeft)) >= 0 ? Int32.Parse(Util.ConvertToType("int32", sMainUILeft)) : 0;
                    this.Top = Int32.Parse(Util.ConvertToType("int32", sMainUITop)) >= 0 ? Int32.Parse(Util.ConvertToType("int32", sMainUITop)) : 0;
                    Cursor = Cursors.Default;
                }
                else//default Form size
                {
                    // The default is 975x635, reduced to fit the working area. On a 1366x728 area
                    // it stays 975x635. On an 800x600 area it becomes 800x600.
                    if (Screen.PrimaryScreen.WorkingArea.Height < 635)
                    {
                        this.Height = Screen.PrimaryScreen.WorkingArea.Height;
                    }
                    else
                    {
                        this.Height = 635;
                    }

                    if (Screen.PrimaryScreen.WorkingArea.Width < 975)
                    {
                        this.Width = Screen.PrimaryScreen.WorkingArea.Width;
                    }
                    else
                    {
                        this.Width = 975;
                    }
                    this.StartPosition = FormStartPosition.WindowsDefaultBounds;
                }
            }
            catch (Exception e)
            {
                objUtil.Write_Trace("LoadFormSizePosition: " + e.Message);
            }
        }

        //Function used for operation needs to stop while closing the application
        private void ApplicationClose()
        {
            // Shuts the application down, and the process is always killed, even after an error.
            // The inner block notifies the tray, sends EXIT_APPLICATION and closes the
            // advancedBackup1 connection. Its errors go to TCPServer.WriteLog and do not stop the
            // remaining steps.
            GlobalOperation objOper1 = new GlobalOperation();
            string _alterStatus = "";
            Util objUtil = new Util(objOper1.sAppPath, objOper1.sEXEPath, Util.StripSpecialChars(objOper1.sprofilename));
            try
            {
                try
                {
                    // The tray is told "MainAppMin" only when its executable is running.
                    if (Util.IsExeRunning(Client.Utility.UserDetails.strTrayExeName, false) == true)
                    {
                        TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.UPDATE_MAININFO, "MainAppMin"));
                    }

                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.EXIT_APPLICATION, "MAINUI"));
                    objUtil.ReadUserProfile(objOper1.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref _alterStatus);
                    // When StatusKey in the sLogPath profile is "0", Loggedin is reset to "0" in
                    // the sAppPath profile.
                    if (_alterStatus == "0")
                    {
                        objUtil.WriteUserProfile(objOper1.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "Loggedin", "0");
                    }
                    advancedBackup1.VMWareControlCloseConnection();
                }
                catch (Exception ex)
                {
                    TCPServer.WriteLog("App Close " + ex.Message + Environment.NewLine);
                }
                // Geometry is saved before StopOperation and the temp deletion. A failure in those
                // later steps jumps to the catch, which kills the process without saving.
                SaveFormLocationPostion();
                StopOperation();
                objUtil.WriteUserProfile(objOper1.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AlignBackupControls", BkpCtrlLastVal.ToString());
                if (Directory.Exists(objOper1.sAppPath + objOper1.sLocalTemp))
                {
                    // The local temp folder is deleted recursively. If the delete throws, pUnHook
                    // and the rsync cleanup are skipped on the way to the kill.
                    Directory.Delete(objOper1.sAppPath + objOper1.sLocalTemp, true);
                }

                pUnHook();

                // ExitThread leaves the message loop, but the steps below still run in this
                // method.
                System.Windows.Forms.Application.ExitThread();
                // For rsync users, snapshots are switched off through SnapshotsThread(false), and
                // the two SSL helper executables are passed to IsExeRunning with true.
                if (Client.Utility.UserDetails.GetUserDetailsObj().bIsRsyncUser && IsSnapshotsEnabled)
                {
                    this.IsSnapshotsEnabled = false;
                    this.SnapshotsThread(false);
                }
                if (Client.Utility.UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    Util.IsExeRunning(ResourceDictionary.Resources.GetResource("SSLINT"), true);
                    Util.IsExeRunning(ResourceDictionary.Resources.GetResource("SSLRST"), true);
                }
                Application.Exit();
                // Killing the current process ends it immediately, including any threads still
                // running, so nothing after this line runs.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            catch (Exception)
            {
                // The fallback repeats the exit sequence so the process ends even when cleanup
                // failed.
                System.Windows.Forms.Application.ExitThread();
                Application.Exit();
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
        }

        //Save form window position while closing the application
        private void SaveFormLocationPostion()
        {
            // Writes width, height, top, left and the maximized flag to the NDPI section. Negative
            // Top or Left values are stored as "0": a window at Left -8 saves "0". When maximized,
            // the saved size is the working area, but the next load uses the "1" flag instead of
            // it.
            GlobalOperation objOper1 = new GlobalOperation();
            Util objUtil = new Util(objOper1.sLogPath, objOper1.sEXEPath, Util.StripSpecialChars(objOper1.sprofilename));
            try
            {
                objUtil.WriteUserProfile(objOper1.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, "NDPI", "MainUIWidth", this.Width.ToString());
                objUtil.WriteUserProfile(objOper1.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, "NDPI", "MainUIHeight", this.Height.ToString());
                objUtil.WriteUserProfile(objOper1.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, "NDPI", "MainUITop", this.Top >= 0 ? this.Top.ToString() : "0");
                objUtil.WriteUserProfile(objOper1.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, "NDPI", "MainUILeft", this.Left >= 0 ? this.Left.ToString() : "0");
                objUtil.WriteUserProfile(objOper1.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, "NDPI", "MainUIMAX", m_WindowMaximized ? "1" : "0");
            }
            catch (Exception exp)
            {
                Write_Trace("SaveFormLocationPostion: " + exp.Message);
            }
        }

        //Maximization of window Click
        private void pic_Maximize_Click(object sender, EventArgs e)
        {
            // The button toggles between the working-area "maximized" state and the previous
            // bounds. MaxMinWindow keeps this separate from WindowState.
            MaxMinWindow();
        }

        //Maximization of window
        private void MaxMinWindow()
        {
            try
            {
                // Restoring brings back m_prvFormPosition, which was saved when maximizing or by
                // LoadFormSizePosition.
                if (m_WindowMaximized == true)
                {
                    this.pic_Maximize.Image = Backup.Properties.Resources.ide_pic_Maximize_nor;
                    this.Bounds = this.m_prvFormPosition;
                    m_WindowMaximized = false;
                }
                else
                {
                    pic_Maximize.Image = Backup.Properties.Resources.ide_ico_fitsize_nor;
                    this.m_prvFormPosition = this.Bounds;
                    // Maximizing uses the screen that holds the form, or the primary screen if
                    // there is none. The form takes that screen's working area, so the taskbar
                    // stays visible.
                    Screen scrn = Screen.FromControl(this);
                    if (scrn == null) scrn = Screen.PrimaryScreen;
                    this.Location = scrn.Bounds.Location;
                    this.Left = scrn.WorkingArea.Left;
                    this.Top = scrn.WorkingArea.Top;
                    this.Height = scrn.WorkingArea.Height;
                    this.Width = scrn.WorkingArea.Width;
                    m_WindowMaximized = true;
                }
            }
            catch (Exception exp)
            {
                Write_Trace("MaxMinWindow: " + exp.Message);
            }
        }

        //Minimize the window Click
        private void pic_Minimize_Click(object sender, EventArgs e)
        {
            // Minimizes the form. When the tray executable runs, MainAppMin is recorded as "1" in
            // the ELMERAIDRIVE profile. Any exception is silently ignored.
            GlobalOperation objOper1 = new GlobalOperation();
            Util objUtil = new Util(objOper1.sLogPath, objOper1.sEXEPath);
            try
            {
                this.WindowState = FormWindowState.Minimized;
                if (Util.IsExeRunning(Client.Utility.UserDetails.strTrayExeName, false) == true)
                {
                    objUtil.WriteUserProfile(objOper1.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "MainAppMin", "1");
                }
            }
            catch { }
        }

        //Blue strip Paint
        private void lbl_BlueStrip_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                SolidBrush stripBrush = new SolidBrush(System.Drawing.Color.FromArgb(80, 94, 104));
                // The strip is filled in dark slate over pnl_BlueStrip.Bounds, with 8 px rounded
                // top corners and square bottom corners. The brush is disposed afterwards.
                e.Graphics.FillRoundedRectangle(stripBrush, pnl_BlueStrip.Bounds,
                    new Point(0, 0),
                    new CornerRadius
                    {
                        TopLeft = 8,
                        TopRight = 8,
                        BottomRight = 0,
                        BottomLeft = 0
                    });
                stripBrush.Dispose();
            }
            catch (Exception ex)
            {
                Write_Trace("lbl_BlueStrip_Paint: " + ex.Message);
            }
        }

        #endregion

		#endregion

	}

	#endregion 
}
