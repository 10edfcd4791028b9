/*
 * Handles the main window's toolbar, tab and icon events and keeps its backup-location and
 * restore-location displays current. Two timers drive the refresh. One hides the backup, restore
 * and schedule visual images once the user is logged in. The other redraws the mirror-path label
 * through DisplayMPCname, toggles the restore-destination panel and, for rsync users, redraws the
 * quota. Settings come from INI profiles read through IDComponent.Utility.Util, with a new
 * GlobalOperation and Util built in each method that needs them. Tab switches are held back by
 * unsaved-settings prompts and by a check that no long operation is running, and most remaining
 * handlers swap icons between normal and clicked images.
 */
using System;
using System.IO;
using System.Web;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using System.Management;
using System.Windows.Forms;
using System.Security.Principal;
using Microsoft.Win32;
using Client.Utility;

namespace Client.Forms
{
    #region PUBLIC CLASS MAIN_UI
    public partial class Main_UI : Form
    {
        #region MpcNameLocDispLabel
        /// <summary>
        /// A left-button release starts the same SyncButtonClick path as the archive-cleanup icon,
        /// but without that icon's encryption and reindexing checks, and any exception is
        /// swallowed.
        /// </summary>
        private void pictureBox10_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    SyncButtonClick();
                }
            }
            catch { }
        }

        /// <summary>
        /// Acts only while logged in. Because it runs on every tick, the three named visual images
        /// and the online-backup image are hidden again each time the timer fires after login.
        /// </summary>
        private void timer_Demo_Tick(System.Object sender, System.EventArgs e)
        {
            if (UserDetails.GetUserDetailsObj().bLogedin)
            {
                ShowHideVisualImg(false, "backup", false);
                ShowHideVisualImg(false, "restore", false);
                ShowHideVisualImg(false, "schedule", false);
                OnlineBackupControl.ShowHideVisualImg(false);
            }
        }

        private void pic_RefreshTooltip_Click(object sender, EventArgs e)
        {
            pic_RefreshTooltip.Hide();
        }

        /// <summary>
        /// Returns the pixel height a label needs to show all its text wrapped at its current
        /// client width. The int.MaxValue height limit lets MeasureText grow without clipping. The
        /// result is raised to at least one font line, then the vertical padding is added. Example:
        /// font height 15 and text wrapping to two lines measure 30, and padding of 2 top and 2
        /// bottom gives 34. Empty text measures below 15 and gives 15 + 4 = 19.
        /// </summary>
        public int CalcLabelHeight(Label lbl)
        {
            Size size2 = new Size(lbl.ClientSize.Width, 0x7fffffff);
            size2 = TextRenderer.MeasureText(lbl.Text, lbl.Font, size2, TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
            int height = size2.Height;
            if (height < lbl.Font.Height)
            {
                height = lbl.Font.Height;
            }
            return (height + lbl.Padding.Vertical);
        }

        /// <summary>
        /// Sets the text and visibility of lbl_MPC, its edit icon and the related panels. For
        /// application values 2 and 3 the choice depends on the portable drive, and otherwise on
        /// the MIRROR key of the user's server INI. Errors go to the trace and leave the controls
        /// as they were when the failure happened.
        /// </summary>
        private void DisplayMPCname()
        {
            GlobalOperation __GLOBALOBJECT = new GlobalOperation();
            IDComponent.Utility.Util __UTILOBJECT = new IDComponent.Utility.Util(__GLOBALOBJECT.sAppPath, __GLOBALOBJECT.sEXEPath);
            var pcName = "";
            try
            {
                // Application values 2 and 3 show a local backup path built from the drive combo
                // letter and UserDetails.strPortablePath. For example, drive E with folder Data
                // gives E:\Data\.
                if (UserDetails.IDRIVEAPPLICATION == 2 || UserDetails.IDRIVEAPPLICATION == 3)
                {
                    pcName = cmbbox_PortableDrive.Text + ":" + "\\" + UserDetails.strPortablePath + "\\";
                                        
                    if (pcName == "")
                        pcName = System.Environment.MachineName.ToUpper();
                   
                    if (pcName != "")
                    {
                        // If the localized resource is missing, the English format string is used
                        // instead, and GetMsg then fills {0} with the path.
                        strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_BACKUPPATH");
                        strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Backup path '{0}'" : strResourceValue;
                        lbl_MPC.Text = IDComponent.Utility.Util.GetMsg(strResourceValue, pcName);
                        // The label is reset to 285 pixels wide before measuring, so
                        // CalcLabelHeight wraps at a fixed width. When the measured height exceeds
                        // 20, the label is moved up to the top of the drive-selection panel.
                        lbl_MPC.Size = new Size(285, 35);
                        lbl_MPC.Height = CalcLabelHeight(lbl_MPC);
                        if (lbl_MPC.Height > 20)
                            lbl_MPC.Top = pnl_SelectDrive.Top;
                    }
                    else
                        lbl_MPC.Hide();
                }
                else
                {
                    string MpcStatus = "";
                    // MIRROR is read from the server INI in the per-user folder. A trimmed value
                    // of "0" means not configured, and anything else, including an empty read,
                    // takes the configured branch.
                    __UTILOBJECT.ReadUserProfile(__GLOBALOBJECT.sAppPath + IBCOMMON + "\\" + __GLOBALOBJECT.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "MIRROR", ref MpcStatus);
                    if (MpcStatus.Trim() == "0")
                    {
                        //Back Up Mirror Path not configured
                        if (pic_MultipleBackupset.Visible == true)
                        {
                            // The backup-location panel appears only when the multiple-backupset
                            // icon is visible.
                            pnl_BackupLocation.Visible = true;
                        }
                        lbl_MPC.Visible = false;
                        textBox_MPC.Visible = false;
                        pictEditMPC.Visible = false;
                        // Both branches reset bDonotLoadAgain to false and set _NoMirrorPath to
                        // match the MIRROR value.
                        bDonotLoadAgain = false;
                        _NoMirrorPath = true;
                        pnl_Sync.Visible = false;
                    }
                    else
                    {
                        //Back Up Mirror Path configured
                        pnl_BackupLocation.Visible = false;

                        if (pic_MultipleBackupset.Visible == true)
                            pictEditMPC.Visible = false;

                        bDonotLoadAgain = false;
                        _NoMirrorPath = false;
                        // The sync panel is shown only on the backup tab, with search results
                        // hidden and online backup chosen. It is right-aligned in the blue strip,
                        // for example strip 800, panel 120 and help icon 20 give x = 800 - 135 -
                        // 20 = 645.
                        if (tab_MainTabCntrl.SelectedTab == Backuptabpage)
                        {
                            if (!listView_Search.Visible && rdbOnlineBackup.Checked)
                            {
                                pnl_Sync.Visible = true;
                                pnl_Sync.Location = new Point(pnl_BlueStrip.Width - (pnl_Sync.Width + 15) - pictHelp.Width, 5);
                            }
                        }                        
                    }
                    if (MpcStatus != "0")
                    {
                        // The folder name shown in the label comes from GetCompName for the
                        // current user.
                        pcName = __UTILOBJECT.GetCompName(__GLOBALOBJECT.sUsername);
                        string configuredMsg = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_MAINUI_APP_CONFIGURED_TO_BACKUP");
                        configuredMsg = string.IsNullOrEmpty(configuredMsg) ? "Application is configured to backup to '{0}' folder in your account." : configuredMsg;
                        lbl_MPC.Text = IDComponent.Utility.Util.GetMsg(configuredMsg, pcName);
                        // The edit icon ends up hidden on both paths. The label is hidden too when
                        // the multiple-backupset panel is visible or IsNoMirrorPath reports true.
                        if (!pnl_MultelmeRaset.Visible && !IsNoMirrorPath())
                            pictEditMPC.Hide();
                        else
                        {
                            lbl_MPC.Hide();
                            pictEditMPC.Hide();
                        }

                        // Keeps the edit icon level with the label's top, one pixel past its right
                        // edge.
                        pictEditMPC.Top = lbl_MPC.Top;
                        pictEditMPC.Left = lbl_MPC.Right + 1;
                    }
                }
            }
            catch (System.Exception __exception)
            {
                Write_Trace("DisplayMPCname: " + __exception.Message);
            }
        }

        /// <summary>
        /// Shows or hides the restore-destination panel according to the RESTORELOC key, and stores
        /// the outcome in bShowRestoreLoc. Exceptions are swallowed.
        /// </summary>
        public void ShowHideRestoreLoc()
        {
            try
            {
                // If any listed operation is still unfinished, the method returns early and leaves
                // the panel, lbl_NotSelected and bShowRestoreLoc as they are.
                if (!m_OperComplete.IsSearchComplete || !m_OperComplete.IsAuthlistComplete
                    || !m_OperComplete.IsDeleteComplete || !m_OperComplete.IsReindexingComplete
                    || !m_OperComplete.IsSnapshotsComplete || !m_OperComplete.IsVersionHistryComplete
                    || !m_OperComplete.IsGetFldSizeComplete || !m_OperComplete.IsMTOComplete
                    || !m_OperComplete.IsRenameComplete || !m_OperComplete.IsGetPropertiesComplete
                    || !m_OperComplete.IsRestoreFileWriteComplete) return;

                string sRestLocStatus = "";
                GlobalOperation __GLOBALOBJECT = new GlobalOperation();
                IDComponent.Utility.Util __UTILOBJECT = new IDComponent.Utility.Util(__GLOBALOBJECT.sLogPath, __GLOBALOBJECT.sEXEPath);
                lbl_NotSelected.Hide();

                // RESTORELOC is read from the shared INI under the log path, not from the per-user
                // folder.
                __UTILOBJECT.ReadUserProfile(__GLOBALOBJECT.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "RESTORELOC", ref sRestLocStatus);


                // A value of "1" hides the destination panel. Any other value, including empty,
                // allows it, but the panel appears only while restoring to the original location
                // is unchecked.
                if (sRestLocStatus.Trim() == "1")
                {
                    bShowRestoreLoc = false;
                    pnl_RestoreDestSelect.Hide();
                }
                else
                {
                    bShowRestoreLoc = true;
                    if (!chkRestoreOrigLoc.Checked)
                        pnl_RestoreDestSelect.Show();
                }
            }
            catch { }
        }

        /// <summary>
        /// Refreshes the displays on each tick. The mirror-path label is updated only for
        /// application values 1 and 4 while logged in, and the restore-location panel every time.
        /// For rsync users, the quota is drawn from file.
        /// </summary>
        private void timer_MPCDisplay_Tick(object sender, System.EventArgs e)
        {
            if (
                UserDetails.IDRIVEAPPLICATION == 1
                ||
                UserDetails.IDRIVEAPPLICATION == 4
            )
                if (UserDetails.GetUserDetailsObj().bLogedin == true)
                    DisplayMPCname();

            ShowHideRestoreLoc();

            if (UserDetails.GetUserDetailsObj().bIsRsyncUser == true)
            {
                ClientEVSOperations.EVSGetQuota __EVSGetQuota = new ClientEVSOperations.EVSGetQuota();
                __EVSGetQuota.RSyncQuotaDisplay("QuotaFromFile", string.Empty);
            }
        }
        #endregion
        #region ArchiveCleanup

        /// <summary>
        /// A left-button release runs SyncButtonClick only after two checks, each of which shows a
        /// message and returns. Rsync users whose ENCON profile key is exactly "1" are refused, and
        /// so is anyone while reindexing is running.
        /// </summary>
        private void pic_ArchiveCleanup_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (UserDetails.GetUserDetailsObj().bIsRsyncUser == true)
                    {
                        string sencystatus = string.Empty;
                        GlobalOperation __GLOBALOBJECT = new GlobalOperation();
                        IDComponent.Utility.Util __UTILOBJECT = new IDComponent.Utility.Util(__GLOBALOBJECT.sAppPath, __GLOBALOBJECT.sEXEPath);
                        __UTILOBJECT.ReadUserProfile(__GLOBALOBJECT.sLogPath + IBCOMMON + "\\" + __GLOBALOBJECT.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ENCON", ref sencystatus);
                        if (sencystatus == "1")
                        {
                            UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_AC_ENC"), "", UserControls.MessageBoxFormButtons.OK);
                            return;
                        }
                    }

                    if (!m_OperComplete.IsReindexingComplete)
                    {
                        UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_REINDEXINGUNDERWAY"), "", UserControls.MessageBoxFormButtons.OK);
                        return;
                    }

                    SyncButtonClick();
                }
            }
            catch { }
        }

        private void pic_ArchiveCleanup_MouseHover(object sender, EventArgs e)
        {
           
        }
        #endregion

        #region SEARCH TAB

        /// <summary>
        /// The cursor is re-evaluated on every mouse move, so the wait cursor stays only while the
        /// search is incomplete.
        /// </summary>
        private void listView_Search_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_OperComplete.IsSearchComplete)
                listView_Search.Cursor = Cursors.Default;
            else
                listView_Search.Cursor = Cursors.WaitCursor;
        }
        #endregion

        #region SPECIFIC TO TABS

        #region COMMON FUNCTIONS FOR TABS

        /// <summary>
        /// Runs before a tab change and refuses it by setting e.Cancel. The checks run in order:
        /// dummy tab, unsaved settings, unsaved schedule, mobile-only schedule account, then
        /// CheckforOperationComplete. A cancel from the dummy-tab check does not return, so the
        /// later prompts can still appear.
        /// </summary>
        private void tab_MainTabCntrl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            try
            {
                if (e.TabPage.Name == "DummyTabPage" && isclickfrombutton == false)
                {
                    e.Cancel = true;
                }

                // Answering Yes saves the settings and cancels the switch if saving fails.
                // Answering No clears the change flag, so the prompt is not repeated, and the
                // switch goes ahead.
                if (settingsControl.bSettingsChanged == true)
                {
                    if (UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SETTINGS_CHANGED"), IDComponent.Utility.Util.ProductName, UserControls.MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                    {

                        if (settingsControl.SaveSettings() == false)
                        {
                            e.Cancel = true;
                            return;
                        }
                        DisplaySaveChangesPopup(true);
                    }
                    else
                        settingsControl.bSettingsChanged = false;
                }
                if (schControl.bSettingsChanged == true)
                {
                    if (UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SETTINGS_CHANGED"), IDComponent.Utility.Util.ProductName, UserControls.MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                    {
                        // Schedule changes are saved only when the email is valid. An invalid
                        // email keeps the user on the current tab.
                        if (schControl.IfEmailValid() == true)
                        {
                            schControl.SaveScheduleData();
                        }
                        else
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    else
                        schControl.bSettingsChanged = false;
                }

                // On the schedule page, with bIsLocalSchBackup false, a mobile-only account cannot
                // switch. Both Upgrade and Cancel cancel the change, and Upgrade also calls
                // UpgradeAccount.
                if (tab_MainTabCntrl.SelectedTab.Name.Trim().ToLowerInvariant() == "schtabpage" && bIsLocalSchBackup == false)
                {
                    GlobalOperation __GLOBALOBJECT = new GlobalOperation();
                    IDComponent.Utility.Util __UTILOBJECT = new IDComponent.Utility.Util(__GLOBALOBJECT.sLogPath, __GLOBALOBJECT.sEXEPath);
                    if (__UTILOBJECT.CheckforMobileOnlyAcc(__GLOBALOBJECT.sUsername))
                    {
                        if (UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_ACCT_MOBILE_ONLY"), "", UserControls.MessageBoxFormButtons.UpgradeCancel) == DialogResult.Yes)
                        {
                            UpgradeAccount();
                            e.Cancel = true;
                        }
                        else
                            e.Cancel = true;
                        return;
                    }
                }

                // bIsLocalSchBackup is cleared on both outcomes here, so a true value affects only
                // one tab change.
                if (CheckforOperationComplete() == false)
                {
                    e.Cancel = true;
                    bIsLocalSchBackup = false;
                    return;
                }
                bIsLocalSchBackup = false;
            }
            catch { }
        }

        /// <summary>
        /// Re-enables the schedulers. It writes DisableAllSchdulers=0 to the shared INI, sends
        /// WM_SCH_DISABLE with "0" as a command that is not profile-specific, then recomputes the
        /// next schedule time in schControl.
        /// </summary>
        private void mnu_SchEnable_Click(object sender, EventArgs e)
        {
            GlobalOperation __GLOBALOBJECT = new GlobalOperation();
            IDComponent.Utility.Util __UTILOBJECT = new IDComponent.Utility.Util(__GLOBALOBJECT.sLogPath, __GLOBALOBJECT.sEXEPath);
            try
            {
                __UTILOBJECT.WriteUserProfile(__GLOBALOBJECT.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "DisableAllSchdulers", "0");
                IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(new IDComponent.TCP.TCPCommand(IDComponent.TCP.Commands.WM_SCH_DISABLE, "0") { IsProfileSpecific = false });
                schControl.GetNextScheduleTime(false);
            }
            catch (Exception ex)
            {
                Write_Trace("mnu_SchEnable_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// Clears PAUSEBACKUP_SCH in the shared INI. The TCP resume command, which carries the user
        /// name read from the log-path INI, is sent only while a scheduled backup is running. The
        /// profile read happens outside the try, so its exceptions are not traced here.
        /// </summary>
        private void mnu_SchResume_Click(object sender, EventArgs e)
        {
            GlobalOperation __GLOBALOBJECT = new GlobalOperation();
            IDComponent.Utility.Util __UTILOBJECT = new IDComponent.Utility.Util(__GLOBALOBJECT.sLogPath, __GLOBALOBJECT.sEXEPath);
            string UserName = "";
            __UTILOBJECT.ReadUserProfile(__GLOBALOBJECT.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref UserName);
            try
            {
                __UTILOBJECT.WriteUserProfile(__GLOBALOBJECT.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", "0");
                if (bSchBackupIsRunning)
                    IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(new IDComponent.TCP.PauseCommand(IDComponent.TCP.PauseType.WM_SCH_BACKUP, UserName, "0"));
            }
            catch (Exception ex)
            {
                Write_Trace("Menu_Resume_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// Shows scheduled-backup progress through the tray process. If the tray window or process
        /// is missing, it starts the tray executable with the "mini" argument, waits for the
        /// window, then asks over TCP for progress and focuses the window. If the service is
        /// stopped, HandleServiceStop runs instead, and if the window never appears nothing is
        /// shown.
        /// </summary>
        private void pnl_SchBackup_Progress()
        {
            GlobalOperation __GLOBALOBJECT = new GlobalOperation();
            IDComponent.Utility.Util __UTILOBJECT = new IDComponent.Utility.Util(__GLOBALOBJECT.sAppPath, __GLOBALOBJECT.sEXEPath);
            string SchFileName = "";
            try
            {
                int hwnd = FindWindow(null, UserDetails.strPrefWindow);
                SchFileName = UserDetails.strTrayExeName;
                if (hwnd == 0 || !IDComponent.Utility.Util.IsExeRunning(SchFileName,false))
                {
                    // The executable is started only if the file exists under the executable path;
                    // otherwise the wait loop below runs until it times out.
                    if (File.Exists(__GLOBALOBJECT.sEXEPath + SchFileName))
                    {
                        // Backslashes are converted to the platform directory separator before the
                        // process is started.
                        Process.Start((__GLOBALOBJECT.sEXEPath + SchFileName).Replace('\\', Path.DirectorySeparatorChar), "mini");
                    }
                }
                // A tray process that was just started may not own its window yet, so the window
                // is looked up again every 100 ms, pumping messages, for up to five seconds.
                for (int nWait = 0; (hwnd = FindWindow(null, UserDetails.strPrefWindow)) == 0 && nWait < 50; nWait++)
                {
                    Thread.Sleep(100);
                    Application.DoEvents();
                }
                if (hwnd != 0)
                {
                    if (IDComponent.Utility.Util.IsServiceStopped())
                    {
                        HandleServiceStop();
                        return;
                    }
                    IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(new IDComponent.TCP.TCPCommand(IDComponent.TCP.Commands.WM_SHOW_PROGRESS, "WM_SCH_PROG"));
                    SetForegroundWindow(hwnd);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("Error in Menu_Resume_Click, Reason: " + ex.Message);
            }

        }

        #endregion // COMMON FUNCTIONS FOR TABS

        #region TAB-COMMON
        private void pic_ArchiveCleanup_MouseLeave(object sender, EventArgs e)
        {
           
        }

        private void pic_ArchiveCleanup_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
           
        }
        #endregion // TAB-COMMON

        #region RESTORE TAB

        private void pic_Back_MouseLeave(object sender, EventArgs e)
        {
            // The back icon shows its clicked image only while the button is held; leave and up
            // restore the normal image.
            pic_Back.Image = Backup.Properties.Resources.ide_back_nor;
        }

        private void pic_Back_MouseDown(object sender, MouseEventArgs e)
        {
            pic_Back.Image = Backup.Properties.Resources.ide_back_clk;
        }

        private void pic_Back_MouseUp(object sender, MouseEventArgs e)
        {
            pic_Back.Image = Backup.Properties.Resources.ide_back_nor;
        }
        #endregion // RESTORE TAB

        #region SETTINGS TAB

        private void pic_Close_MouseLeave(object sender, EventArgs e)
        {
            // The close icon uses the same normal and clicked swap as the back icon.
            pic_Close.Image = Backup.Properties.Resources.ide_pic_Close_nor;
        }

        private void pic_Close_MouseDown(object sender, MouseEventArgs e)
        {
            pic_Close.Image = Backup.Properties.Resources.ide_pic_Close_clk;
        }

        private void pic_Close_MouseUp(object sender, MouseEventArgs e)
        {
            pic_Close.Image = Backup.Properties.Resources.ide_pic_Close_nor;
        }


        private void pic_Minimize_MouseLeave(object sender, EventArgs e)
        {
            // The minimize icon uses the same normal and clicked swap.
            pic_Minimize.Image = Backup.Properties.Resources.ide_ico_minimize_nor;
        }

        private void pic_Minimize_MouseDown(object sender, MouseEventArgs e)
        {
            pic_Minimize.Image = Backup.Properties.Resources.ide_ico_minimize_clk;
        }

        private void pic_Minimize_MouseUp(object sender, MouseEventArgs e)
        {
            pic_Minimize.Image = Backup.Properties.Resources.ide_ico_minimize_nor;
        }


        private void pic_Maximize_MouseLeave(object sender, EventArgs e)
        {
        }

        private void pic_Maximize_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void pic_Maximize_MouseUp(object sender, MouseEventArgs e)
        {
        }
        #endregion // SETTINGS TAB

        #endregion // SPECIFIC TO TABS


        #region SEPERATE TAB CONTROL FUNCTIONS

        #region RESTORE CONTEXT MENUS
        /// <summary>
        /// The image is set on the sender rather than on a named field, so one handler set serves
        /// whichever PictureBox is wired to it.
        /// </summary>
        private void pictureBox12_MouseLeave(object sender, EventArgs e)
        {
            (sender as PictureBox).Image = Backup.Properties.Resources.ide_main_ico_delete_nor;
        }

        private void pictureBox12_MouseDown(object sender, MouseEventArgs e)
        {
            (sender as PictureBox).Image = Backup.Properties.Resources.ide_main_ico_delete_clk;
        }

        private void pictureBox12_MouseUp(object sender, MouseEventArgs e)
        {
            (sender as PictureBox).Image = Backup.Properties.Resources.ide_main_ico_delete_nor;
        }



        private void pictureBox1111_MouseLeave(object sender, EventArgs e)
        {
            (sender as PictureBox).Image = Backup.Properties.Resources.ide_main_ico_refresh_nor;
        }

        private void pictureBox1111_MouseDown(object sender, MouseEventArgs e)
        {
            (sender as PictureBox).Image = Backup.Properties.Resources.ide_main_ico_refresh_clk;
        }

        private void pictureBox1111_MouseUp(object sender, MouseEventArgs e)
        {
            (sender as PictureBox).Image = Backup.Properties.Resources.ide_main_ico_refresh_nor;
        }



        private void pictTreeViewShare_MouseLeave(object sender, EventArgs e)
        {
            (sender as PictureBox).Image = Backup.Properties.Resources.ide_main_ico_share_nor;
        }

        /// <summary>
        /// The clicked share image appears only when the tree view is not the local one; leave and
        /// up always restore the normal image.
        /// </summary>
        private void pictTreeViewShare_MouseDown(object sender, MouseEventArgs e)
        {
            if (!IsLocalTreeview)
                (sender as PictureBox).Image = Backup.Properties.Resources.ide_main_ico_share_clk;
        }

        private void pictTreeViewShare_MouseUp(object sender, MouseEventArgs e)
        {
            (sender as PictureBox).Image = Backup.Properties.Resources.ide_main_ico_share_nor;
        }


        /// <summary>
        /// Trash images are looked up by resource name in the localization store, and a null result
        /// keeps the current image. The label beside the icon is reset to white.
        /// </summary>
        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            System.Drawing.Image localizeImage = (Image)UserControls.Utility.LocalizationUtility.GetLocalizationObject("ide_main_ico_trash_nor");
            if (localizeImage != null)
            {
                pic_Trash.Image = localizeImage;
            }
            label2.ForeColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Pressing the trash icon on the remote tree clears bIsLocalBkp before showing the clicked
        /// image. On the local tree nothing changes.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (!IsLocalTreeview)
            {
                bIsLocalBkp = false;
                System.Drawing.Image localizeImage = (Image)UserControls.Utility.LocalizationUtility.GetLocalizationObject("ide_main_ico_trash_clk");
                if (localizeImage != null)
                {
                    pic_Trash.Image = localizeImage;
                }
            }
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            System.Drawing.Image localizeImage = (Image)UserControls.Utility.LocalizationUtility.GetLocalizationObject("ide_main_ico_trash_nor");
            if (localizeImage != null)
            {
                pic_Trash.Image = localizeImage;
            }
        }



        private void pictureBox3_MouseLeave(object sender, EventArgs e)
        {
            // The put-back icon uses the same normal and clicked swap, always on pic_TrashPutBack.
            pic_TrashPutBack.Image = Backup.Properties.Resources.ide_main_ico_putback_nor;
        }

        private void pictureBox3_MouseDown(object sender, MouseEventArgs e)
        {
            pic_TrashPutBack.Image = Backup.Properties.Resources.ide_main_ico_putback_clk;
        }

        private void pictureBox3_MouseUp(object sender, MouseEventArgs e)
        {
            pic_TrashPutBack.Image = Backup.Properties.Resources.ide_main_ico_putback_nor;
        }



        private void Restore_Trash_MouseLeave(object sender, EventArgs e)
        {
            (sender as PictureBox).Image = Backup.Properties.Resources.ide_main_ico_restore_nor;
        }

        private void Restore_Trash_MouseDown(object sender, MouseEventArgs e)
        {
            (sender as PictureBox).Image = Backup.Properties.Resources.ide_main_ico_restore_clk;
        }

        private void Restore_Trash_MouseUp(object sender, MouseEventArgs e)
        {

        }



        private void label2_MouseLeave(object sender, EventArgs e)
        {
            label2.ForeColor = System.Drawing.Color.White;
            System.Drawing.Image localizeImage = (Image)UserControls.Utility.LocalizationUtility.GetLocalizationObject("ide_main_ico_trash_nor");
            if (localizeImage != null)
            {
                pic_Trash.Image = localizeImage;
            }
        }

        /// <summary>
        /// Label presses call the trash icon handlers with null arguments, which those handlers
        /// never read, so the label and the icon react alike.
        /// </summary>
        private void label2_MouseDown(object sender, MouseEventArgs e)
        {
            label2.ForeColor = System.Drawing.Color.White;
            pictureBox1_MouseDown(null, null);
        }

        private void label2_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBox1_MouseUp(null, null);
        }
        #endregion // RESTORE CONTEXT MENUS

        #region BACKUP PANNEL
        private void pictBkpstop_MouseLeave(object sender, EventArgs e)
        {
            pictBkpstop.Image = Backup.Properties.Resources.ide_ico_stop_nor;
        }

        private void pictBkpstop_MouseDown(object sender, MouseEventArgs e)
        {
            pictBkpstop.Image = Backup.Properties.Resources.ide_ico_stop_clk;
        }

        private void pictBkpstop_MouseUp(object sender, MouseEventArgs e)
        {
            pictBkpstop.Image = Backup.Properties.Resources.ide_ico_stop_nor;
        }

        /// <summary>
        /// Restores the normal image that matches the current state: resume while bPauseBackup is
        /// set, pause otherwise.
        /// </summary>
        private void pictBkpPauseRes_MouseLeave(object sender, EventArgs e)
        {
            if (bPauseBackup)
                pictBkpPauseRes.Image = Backup.Properties.Resources.ide_ico_resume_nor;
            else
                pictBkpPauseRes.Image = Backup.Properties.Resources.ide_ico_pause_nor;
        }

        /// <summary>
        /// Hover shows the over image, while any mouse move over the icon sets the normal image and
        /// mouse down shows the clicked one.
        /// </summary>
        private void pic_StopOperartion_MouseHover(object sender, EventArgs e)
        {
            pic_StopOperartion.Image = Backup.Properties.Resources.ide_ico_stop_ovr;
        }

        private void pic_StopOperartion_MouseLeave(object sender, EventArgs e)
        {
            pic_StopOperartion.Image = Backup.Properties.Resources.ide_ico_stop_nor;
        }

        private void pic_StopOperartion_MouseDown(object sender, MouseEventArgs e)
        {
            pic_StopOperartion.Image = Backup.Properties.Resources.ide_ico_stop_clk;
        }

        private void pic_StopOperartion_MouseMove(object sender, MouseEventArgs e)
        {
            pic_StopOperartion.Image = Backup.Properties.Resources.ide_ico_stop_nor;
        }
        #endregion // BACKUP PANNEL

        #region RESTORE PANNEL
        private void pictReststop_MouseLeave(object sender, EventArgs e)
        {
            // The restore stop icon uses the same normal and clicked swap as the backup stop icon.
            pictReststop.Image = Backup.Properties.Resources.ide_ico_stop_nor;
        }

        private void pictReststop_MouseDown(object sender, MouseEventArgs e)
        {
            pictReststop.Image = Backup.Properties.Resources.ide_ico_stop_clk;
        }

        private void pictReststop_MouseUp(object sender, MouseEventArgs e)
        {
            pictReststop.Image = Backup.Properties.Resources.ide_ico_stop_nor;
        }
        #endregion // RESTORE PANNEL
        #region BACKUP

        #region lbl_UserName_MouseUp
        /// <summary>
        /// A left click on the user name while logged in opens the login screen in DisConnect mode.
        /// Exceptions are traced in full through a newly built Util.
        /// </summary>
        private void lbl_UserName_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (UserDetails.GetUserDetailsObj().bLogedin == true)
                        ShowLoginScreen("DisConnect", "");
                }
            }
            catch (Exception ex)
            {
                GlobalOperation __GLOBALOBJECT = new GlobalOperation();
                IDComponent.Utility.Util __UTILOBJECT = new IDComponent.Utility.Util(__GLOBALOBJECT.sLogPath, __GLOBALOBJECT.sEXEPath);
                __UTILOBJECT.Write_Trace("Error in lbl_UserName_MouseUp. Reason: " + ex.ToString());
            }
        }
        #endregion
        #endregion // BACKUP


        #region ADDITIONAL FUNCTIONS

        #region PORTABLE DRIVE
        /// <summary>
        /// Rebuilds the drive combo from scratch each time it drops down, adding bare drive
        /// letters. GetLogicalDrives returns strings such as C:\, and dropping the last two
        /// characters leaves C. DisplayMPCname and GetPortablePath append ":\" again when they
        /// build paths.
        /// </summary>
        private void AddDrivestocombobox()
        {
            try
            {
                cmbbox_PortableDrive.Items.Clear();
                DriveInfo li;
                foreach (string drive in Environment.GetLogicalDrives())
                {
                    string driveLetter = drive.Substring(0, drive.Length - 2);
                    li = new DriveInfo(driveLetter);
                    cmbbox_PortableDrive.Items.Add(driveLetter);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("AddDrivestocombobox: " + ex.Message);
            }
        }

        private void cmbbox_PortableDrive_DropDown(object sender, EventArgs e)
        {
            AddDrivestocombobox();
        }

        private void cmbbox_PortableDrive_DropDownClosed(object sender, EventArgs e)
        {
            try
            {
                // If the list has drives but nothing is selected when it closes, the first drive
                // is selected, so GetPortablePath has an index to read.
                if (cmbbox_PortableDrive.Items.Count > 0)
                {
                    if (cmbbox_PortableDrive.SelectedItem == null)
                    {
                        cmbbox_PortableDrive.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("cmbbox_PortableDrive_DropDownClosed: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the local backup folder path ending in a backslash, or an empty string on error
        /// or when no drive is chosen. APP_ID values 2 and 3 use the combo's drive letter and
        /// UserDetails.strPortablePath. Other values combine the PortableDrive and
        /// PortableNameAndType profile keys with a fixed folder name.
        /// </summary>
        public string GetPortablePath()
        {
            string sResPath = "";
            GlobalOperation __GLOBALOBJECT = new GlobalOperation();
            IDComponent.Utility.Util __UTILOBJECT = new IDComponent.Utility.Util(__GLOBALOBJECT.sAppPath, __GLOBALOBJECT.sEXEPath);
            string pathCmbPortable = string.Empty;
            try
            {
                if (APP_ID == "2" || APP_ID == "3")
                {
                    // The combo is read on the UI thread. A call from another thread runs this
                    // method again through Invoke and returns that result.
                    if (this.cmbbox_PortableDrive.InvokeRequired)
                    {
                        PortableDelegate dlg = new PortableDelegate(GetPortablePath);
                        return (this.Invoke(dlg).ToString());
                    }
                    // With no selection, SelectedIndex is -1, the indexer throws, and the catch
                    // returns an empty string. An empty item shows a prompt and also returns
                    // empty.
                    if (cmbbox_PortableDrive.Items[cmbbox_PortableDrive.SelectedIndex].ToString() != "")
                    {
                        sResPath = cmbbox_PortableDrive.Items[cmbbox_PortableDrive.SelectedIndex].ToString() + ":" + "\\" + UserDetails.strPortablePath + "\\";
                    }
                    else
                    {
                        UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SELECTLOCALBKPDRIVE"), "", UserControls.MessageBoxFormButtons.OK);
                        return "";
                    }
                }
                else
                {
                    // PortableDrive comes from the app-path INI and PortableNameAndType from the
                    // log-path INI. ParseDriveString combines them into a path and a connection
                    // type.
                    __UTILOBJECT.ReadUserProfile(__GLOBALOBJECT.sAppPath + IBCOMMON + '\\', IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref pathCmbPortable);

                    string driveTypeName = string.Empty;
                    __UTILOBJECT.ReadUserProfile(__GLOBALOBJECT.sLogPath + IBCOMMON + '\\', IBWINIDRIVEINI, ELMERAIDRIVE, "PortableNameAndType", ref driveTypeName);

                    IDComponent.Utility.DriveDetails DriveString = IDComponent.Utility.DriveDetails.ParseDriveString(pathCmbPortable, driveTypeName);
                    string strAppFolderName = string.Empty;
                    // APP_ID "1" uses BriveDorLocal, and every other value reaching this branch
                    // uses ElmeRaLocal.
                    if (APP_ID == "1")
                    {
                        strAppFolderName = "BriveDorLocal";
                    }
                    else
                    {
                        strAppFolderName = "ElmeRaLocal";
                    }

                    if (DriveString.DriveConnectionType == IDComponent.Utility.DriveConnectionType.UNCPATH)
                    {
                        // Both branches build "<path>:\<folder>\". For path "D" and app 1 this
                        // gives "D:\BriveDorLocal\".
                        sResPath = string.Format(@"{0}:\{1}\", DriveString.Path.Trim('\\'), strAppFolderName);
                    }
                    else
                    {
                        // Trimming backslashes from both ends before adding ":\" means a path
                        // given as \E\ still yields E:\ElmeRaLocal\ for an APP_ID other than "1".
                        sResPath = DriveString.Path.Trim('\\') + ":" + "\\" + strAppFolderName + "\\";
                    }
                }

                return sResPath;
            }
            catch (Exception ex)
            {
                Write_Trace("GetPortablePath: " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Finds where an Inno Setup installer placed the given application. It reads the "Inno
        /// Setup: App Path" value of the "&lt;AppID&gt;_is1" uninstall key, checking the current
        /// user's hive before the machine hive. It returns an empty string when neither hive has
        /// the value or on error.
        /// </summary>
        private string GetPathInstalled(string AppID)
        {
            string sInstalledPath = "";
            GlobalOperation __GLOBALOBJECT = new GlobalOperation();
            IDComponent.Utility.Util __UTILOBJECT = new IDComponent.Utility.Util(__GLOBALOBJECT.sLogPath, __GLOBALOBJECT.sEXEPath);
            try
            {
                object PathVal = null;
                PathVal = IDComponent.Utility.Util.ReadFromRegistry("HKEY_CURRENT_USER", IDComponent.Utility.Util.GetMsg("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{0}_is1", AppID), "Inno Setup: App Path");
                if (PathVal == null)
                    PathVal = IDComponent.Utility.Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", IDComponent.Utility.Util.GetMsg("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{0}_is1", AppID), "Inno Setup: App Path");
                if (PathVal != null)
                    sInstalledPath = PathVal.ToString(); ;
                return sInstalledPath;
            }
            catch (Exception ex)
            {
                Write_Trace("Error in Main_UI.GetPathInstalled: " + ex.Message);
                return "";
            }
        }
        #endregion

        #endregion

        #endregion
    }
    #endregion
}
