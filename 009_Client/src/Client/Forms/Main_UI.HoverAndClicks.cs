/*
 * Event handlers for the main window's partial class. Hover handlers swap an icon to its
 * highlighted image and attach a localized tooltip, and the schedule and quota hovers build that
 * tooltip from the current state. Most click handlers go through CloseDisconnectForm, which
 * commits the machine-name edit box, hides the disconnect login window, resets the abort-reason
 * profile entries and hides the guide images. A timer restacks the backup, restore and disk-image
 * progress panels under the tab strip or above a bottom anchor, depending on the application mode.
 * The title-bar mouse handlers drag the window using the grab offset held in m_iWindowPosX and
 * m_iWindowPosY.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Client.Utility;
using IDComponent.TCP;

namespace Client.Forms {
    public partial class Main_UI : System.Windows.Forms.Form {
        /// <summary>
        /// Opens the exclusions view of the preferences window. If that window or its tray process
        /// is missing, it starts the tray executable with the "excltab" argument. Otherwise it asks
        /// the service over TCP to write the WM_PREF_EXCL command and raises the existing window.
        /// Any exception is written to the trace log and not shown to the user.
        /// </summary>
        private void mnuViewExclusions_Click(object sender, EventArgs e)
        {
            string AppToBeLaunched = "";
            try
            {
                Utility.GlobalOperation objGlobalOperation = new Utility.GlobalOperation();
                IDComponent.Utility.Util iUtil = new IDComponent.Utility.Util(objGlobalOperation.sLogPath, objGlobalOperation.sEXEPath);

                int hPreference = 0;
                // FindWindow returns 0 when no top-level window has the preferences title, and
                // that 0 sends control to the launch branch below.
                hPreference = FindWindow(null, UserDetails.strPrefWindow);
                AppToBeLaunched = UserDetails.strTrayExeName;

                // Either condition leads to a fresh launch, so a running process with no window
                // and a window with no matching process are both handled by starting the
                // executable again.
                if ((hPreference == 0) ||
                    (!IDComponent.Utility.Util.IsExeRunning(AppToBeLaunched, false)))
                {
                    // If the executable is not in sEXEPath, nothing is launched and no message is
                    // shown.
                    if (File.Exists(objGlobalOperation.sEXEPath + AppToBeLaunched))
                    {
                        // The backslash-to-separator replacement leaves the path unchanged on
                        // Windows. The "excltab" argument tells the launched program which tab to
                        // open.
                        Process.Start((objGlobalOperation.sEXEPath + AppToBeLaunched).Replace('\\', Path.DirectorySeparatorChar), "excltab");
                    }
                }
                else
                {
                    // DoEvents pumps pending window messages so the menu closes and the form
                    // repaints before the TCP send, and again after it.
                    Application.DoEvents();

                    // With no service running, neither the command nor the foreground switch
                    // happens, so the click has no visible effect.
                    if (IsServiceRunning())
                    {
                        TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.WRITE_CMDFILE, "WM_PREF_EXCL"));
                        // The existing preferences window is raised only after the command has
                        // been sent to the service.
                        SetForegroundWindow(hPreference);
                    }

                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                Write_Trace("mnuViewExclusions_Click: " + ex.Message);
            }
        }

        private void Menu_BkpSet_Opening(object sender, CancelEventArgs e)
        {
        }
        private void shareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The "FromTreeViewRtClk" tag tells ShareFilesFolders that the request came from the
            // tree view's right-click menu.
            ShareFilesFolders("FromTreeViewRtClk");
        }
        private void label2_MouseHover(object sender, EventArgs e)
        {
            // The trash label and the trash icon share one highlight: this handler and
            // pictureBox1_MouseHover both set the same ARGB(255, 223, 238, 247) colour and the
            // same hover image.
            toolTips.SetToolTip(label2, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_TRASH"));
            label2.ForeColor = Color.FromArgb(255, 223, 238, 247);
            // The localized lookup can return null. In that case the icon keeps its current image,
            // while the colour and tooltip are still applied.
            Image loaclizedImg = (Image)UserControls.Utility.LocalizationUtility.GetLocalizationObject("ide_main_ico_trash_ovr");
            if (loaclizedImg != null)
            {
                pic_Trash.Image = loaclizedImg; 
            }
        }
        private void pictureBox1_MouseHover(object sender, EventArgs e)
        {
            // While the local tree view is shown, hovering the trash icon changes nothing, neither
            // the image nor the tooltip.
            if (IsLocalTreeview)
            {
                return;
            }
            Image loaclizedImg = (Image)UserControls.Utility.LocalizationUtility.GetLocalizationObject("ide_main_ico_trash_ovr");
            if (loaclizedImg != null)
            {
                pic_Trash.Image = loaclizedImg;
            }
            label2.ForeColor = Color.FromArgb(255, 223, 238, 247);
            toolTips.SetToolTip(pic_Trash, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_TRASH"));
        }
        private void pictTreeViewShare_MouseHover(object sender, EventArgs e) 
        {
            // Like the trash icon, the share icon gets no highlight or tooltip while the local
            // tree view is active.
            if (IsLocalTreeview)
            {
                return;
            }
            pictTreeViewShare.Image = global::Backup.Properties.Resources.ide_main_ico_share_ovr;
            toolTips.SetToolTip(pictTreeViewShare, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_SHARE"));
        }
        private void pictureBox12_MouseHover(object sender, EventArgs e)
        {
            // The handler works on whichever PictureBox raised the event, so several delete icons
            // can share it. A sender that is not a PictureBox makes the cast throw.
            PictureBox pbox = (PictureBox)sender;
            pbox.Image = global::Backup.Properties.Resources.ide_main_ico_delete_ovr;
            toolTips.SetToolTip(pbox, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_DELETE"));
        }
        private void pictureBox1111_MouseHover(object sender, EventArgs e)
        {
            PictureBox ptRefreshTreeview = (PictureBox)sender;
            ptRefreshTreeview.Image = global::Backup.Properties.Resources.ide_main_ico_refresh_ovr;
            // The balloon tooltip on the refresh icon is hidden first so it does not sit on top of
            // the normal hover tooltip.
            toolTipBalloon.Hide(ptRefreshTreeview);
            toolTips.SetToolTip(ptRefreshTreeview, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_RETRIEVE"));
        }
        private void Restore_Trash_MouseHover(object sender, EventArgs e)
        {
            Restore_Trash.Image = global::Backup.Properties.Resources.ide_main_ico_restore_ovr;
            toolTips.SetToolTip(Restore_Trash, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_RESTOREDELFILES"));
        }
        private void pictureBox4_MouseHover(object sender, EventArgs e)
        {
            pic_TrashDelete.Image = global::Backup.Properties.Resources.ide_main_ico_delete_ovr;
            toolTips.SetToolTip(pic_TrashDelete, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_DELETETRASHPERMENTLY"));
        }
        private void pictureBox3_MouseHover(object sender, EventArgs e)
        {
            pic_TrashPutBack.Image = global::Backup.Properties.Resources.ide_main_ico_putback_ovr;
            toolTips.SetToolTip(pic_TrashPutBack, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_MOVETRASHBACK"));
        }
        private void pictSearchShare_MouseHover(object sender, EventArgs e)
        {
            pictSearchShare.Image = global::Backup.Properties.Resources.ide_main_ico_share_ovr;
            toolTips.SetToolTip(pictSearchShare, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_SHAREFILES"));
        }
        private void pictureBox15_MouseHover(object sender, EventArgs e)
        {
            // Only the tooltip is set here; the search delete icon keeps its current image.
            toolTips.SetToolTip(pic_SearchDelete, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_DELETEFILES"));
        }
        private void Restore_Search_MouseHover(object sender, EventArgs e)
        {
            Restore_Search.Image = global::Backup.Properties.Resources.ide_main_ico_restore_ovr;
            toolTips.SetToolTip(Restore_Search, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_RESTOREFILES"));
        }
        private void label6_MouseHover(object sender, EventArgs e)
        {
            toolTips.SetToolTip(label6, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_ARCHIVECLEAN"));
        }
        private void pictureBox10_MouseHover(object sender, EventArgs e)
        {
            toolTips.SetToolTip(pictureBox10, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_ARCHIVECLEAN"));
        }
        private void pnl_PrgsResStopRest_MouseHover(object sender, EventArgs e)
        {
        }
        private void pictReststop_MouseHover(object sender, EventArgs e)
        {
            pictReststop.Image = global::Backup.Properties.Resources.ide_ico_stop_ovr;
            toolTips.SetToolTip(pictReststop, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_STOPRESTORE"));
        }
        private void pnl_BkpPrgsResumeStop_MouseHover(object sender, EventArgs e)
        {
            toolTips.SetToolTip(pnl_BkpPrgsResumeStop, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_STOPBACKUP"));
        }
        private void pictBkpPauseRes_MouseHover(object sender, EventArgs e)
        {
            // bPauseBackup selects the icon and tooltip for the action a click would take: resume
            // while paused, pause while running.
            if (bPauseBackup)
            {
                pictBkpPauseRes.Image = global::Backup.Properties.Resources.ide_ico_resume_ovr;
                toolTips.SetToolTip(pictBkpPauseRes, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_RESUMEBACKUP"));
            }
            else
            {
                pictBkpPauseRes.Image = global::Backup.Properties.Resources.ide_ico_pause_ovr;
                toolTips.SetToolTip(pictBkpPauseRes, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_PAUSEBACKUP"));
            }
        }
        private void pictBkpstop_MouseHover(object sender, EventArgs e)
        {
            pictBkpstop.Image = global::Backup.Properties.Resources.ide_ico_stop_ovr;
            toolTips.SetToolTip(pictBkpstop, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_STOPBACKUP"));
        }
        private void pic_ShowRestPrgs1_MouseHover(object sender, EventArgs e)
        {
            toolTips.SetToolTip(pic_ShowRestPrgs1, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_SHOWPROGRESS"));
        }
        private void pic_ShowBkPrgs_MouseHover(object sender, EventArgs e)
        {
            toolTips.SetToolTip(pic_ShowBkPrgs, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_SHOWPROGRESS"));
        }
        private void pictRestProgHide_MouseHover(object sender, EventArgs e)
        {
            toolTips.SetToolTip(pictRestProgHide, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_HIDEPROGRESS"));
        }
        private void pictBkpHide_MouseHover(object sender, EventArgs e)
        {
            toolTips.SetToolTip(pictBkpHide, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_HIDEPROGRESS"));
        }
        private void pic_Close_MouseHover(object sender, EventArgs e)
        {
            pic_Close.Image = global::Backup.Properties.Resources.ide_pic_Close_ovr;
            toolTips.SetToolTip(pic_Close, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_CLOSE"));
        }
        private void pic_Maximize_MouseHover(object sender, EventArgs e)
        {
            // m_WindowMaximized decides whether the button is described as maximize or as
            // restore-down. Only the tooltip changes, not the image.
            if (!m_WindowMaximized)
            {
                toolTips.SetToolTip(pic_Maximize, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_MAXIMIZE"));
            }
            else
            {
                toolTips.SetToolTip(pic_Maximize, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_RESTOREWINDOW"));
            }
        }
        private void pic_Minimize_MouseHover(object sender, EventArgs e)
        {
            pic_Minimize.Image = global::Backup.Properties.Resources.ide_ico_minimize_ovr;
            toolTips.SetToolTip(pic_Minimize, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_MINIMIZE"));
        }
        /// <summary>
        /// The tooltip is attached to lbl_BackupProgress, not to label5. An empty scheduled-job
        /// user name leaves any earlier tooltip in place. Otherwise the job's set name is compared
        /// with RESTORE_SET ignoring case: a match selects the restore template and anything else
        /// selects the backup template. GetMsg then inserts the user name into the chosen template.
        /// </summary>
        private void label5_MouseHover(object sender, EventArgs e)
        {
            string sCurrentSchBkpUserName = string.Empty;
            sCurrentSchBkpUserName = schControl.CurrentSchUsername();
            if (sCurrentSchBkpUserName != "")
            {
                if (schControl.CurrentSchBkpsetName().ToLowerInvariant() != RESTORE_SET.ToLowerInvariant())
                {
                    toolTips.SetToolTip(lbl_BackupProgress, IDComponent.Utility.Util.GetMsg(IDComponent.AppResource.ToolTips.GetLocalizationString("TT_SCHEDULEBACKUPPROGRESS"), sCurrentSchBkpUserName));
                }
                else
                {
                    toolTips.SetToolTip(lbl_BackupProgress, IDComponent.Utility.Util.GetMsg(IDComponent.AppResource.ToolTips.GetLocalizationString("TT_SCHEDULERESTOREPROGRESS"), sCurrentSchBkpUserName));
                }
            }
        }
        /// <summary>
        /// Same choice as label5_MouseHover, attached to the status label itself: nothing is set
        /// when there is no scheduled user, and the restore template is used only when the set name
        /// equals RESTORE_SET ignoring case.
        /// </summary>
        private void lbl_schstatus_MouseHover(object sender, EventArgs e)
        {
            string sCurrentSchBkpUserName = string.Empty;
            sCurrentSchBkpUserName = schControl.CurrentSchUsername();
            if (sCurrentSchBkpUserName != "")
            {
                if (schControl.CurrentSchBkpsetName().ToLowerInvariant() != RESTORE_SET.ToLowerInvariant())
                {
                    toolTips.SetToolTip(lbl_schstatus, IDComponent.Utility.Util.GetMsg(IDComponent.AppResource.ToolTips.GetLocalizationString("TT_SCHEDULEBACKUPPROGRESS"), sCurrentSchBkpUserName));
                }
                else
                {
                    toolTips.SetToolTip(lbl_schstatus, IDComponent.Utility.Util.GetMsg(IDComponent.AppResource.ToolTips.GetLocalizationString("TT_SCHEDULERESTOREPROGRESS"), sCurrentSchBkpUserName));
                }
            }
        }
        /// <summary>
        /// Same backup-or-restore template choice, attached to the schedule panel that holds the
        /// status label.
        /// </summary>
        private void pnl_SchBackup_MouseHover(object sender, EventArgs e)
        {
            string sCurrentSchBkpUserName = string.Empty;
            sCurrentSchBkpUserName = schControl.CurrentSchUsername();
            if (sCurrentSchBkpUserName != "")
            {
                if (schControl.CurrentSchBkpsetName().ToLowerInvariant() != RESTORE_SET.ToLowerInvariant())
                {
                    toolTips.SetToolTip(pnl_SchBackup, IDComponent.Utility.Util.GetMsg(IDComponent.AppResource.ToolTips.GetLocalizationString("TT_SCHEDULEBACKUPPROGRESS"), sCurrentSchBkpUserName));
                }
                else
                {
                    toolTips.SetToolTip(pnl_SchBackup, IDComponent.Utility.Util.GetMsg(IDComponent.AppResource.ToolTips.GetLocalizationString("TT_SCHEDULERESTOREPROGRESS"), sCurrentSchBkpUserName));
                }
            }
        }

        /// <summary>
        /// Runs on every tick to keep the progress panels positioned while they are on screen,
        /// because their positions depend on the tab count and on which other panels are visible.
        /// </summary>
        private void timer_PanelRelocation_Tick(object sender, EventArgs e)
        {
            // When no progress panel is flagged or visible, the tick does nothing, so the panels
            // keep their last positions.
            if (bBackupShowProgreesPanel || bRestoreShowProgreesPanel || pnl_DiskImgProgress.Visible)
            {

                // Both panels are brought to the front so they draw above tab content that may
                // overlap them.
                pnl_BkpMainUI_Progress.BringToFront();
                pnl_MainUI_ProgRest.BringToFront();

                if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 1 || Client.Utility.UserDetails.IDRIVEAPPLICATION == 4)
                {
                    if (!pnl_BkpMainUI_Progress.Visible)
                    {
                        // The restore panel goes just below the tab strip. Example: a last-tab
                        // height of 40, 4 tab pages and a tab control Top of 60 give 40*4+60+20 =
                        // 240.
                        pnl_MainUI_ProgRest.Top = tab_MainTabCntrl.LastTabBounds.Height * tab_MainTabCntrl.TabPages.Count + tab_MainTabCntrl.Top + 20;
                    }
                    else
                    {
                        // The backup panel sits 5 px higher than the restore panel would alone,
                        // and the restore panel is placed 5 px above the backup panel's bottom, so
                        // the two overlap slightly.
                        pnl_BkpMainUI_Progress.Top = tab_MainTabCntrl.LastTabBounds.Height * tab_MainTabCntrl.TabPages.Count + tab_MainTabCntrl.Top + 15;
                        pnl_MainUI_ProgRest.Top = pnl_BkpMainUI_Progress.Bottom - 5;
                    }

                    if (pnl_DiskImgProgress.Visible)
                    {
                        // The disk-image panel goes 10 px below the restore panel when that panel
                        // is visible. Otherwise it goes 10 px above the disk-image icon, measured
                        // by its own height.
                        if (pnl_MainUI_ProgRest.Visible)
                            pnl_DiskImgProgress.Top = pnl_MainUI_ProgRest.Bottom + 10;
                        else
                            pnl_DiskImgProgress.Top = pic_DiskImage.Top - pnl_DiskImgProgress.Height - 10;
                    }

                    // The next-schedule panel is hidden when the restore panel reaches into it. It
                    // is shown again only when neither a scheduled backup nor a scheduled restore
                    // is running.
                    if (pnl_MainUI_ProgRest.Visible && pnl_MainUI_ProgRest.Bottom > pnl_NextSchTime.Top)
                    {
                        pnl_NextSchTime.Hide();
                    }
                    else if (!bSchRestoreIsRunning && !bSchBackupIsRunning)
                    {
                        pnl_NextSchTime.Show();
                    }
                    // The schedule panel is hidden on the same kind of overlap, but this timer
                    // never shows it again.
                    if (pnl_SchBackup.Visible && pnl_MainUI_ProgRest.Visible && pnl_MainUI_ProgRest.Bottom > pnl_SchBackup.Top)
                    {
                        pnl_SchBackup.Hide();
                    }
                }
                else if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 2  && pnl_BackupSyncSwitch.Visible)
                {
                    // In mode 2 with the switch panel visible, the panels stack upward from that
                    // panel with 10 px gaps. Example: switch Top 500, restore height 60 and backup
                    // height 60 give restore Top 430 and backup Top 360.
                    pnl_MainUI_ProgRest.Top = pnl_BackupSyncSwitch.Top - pnl_MainUI_ProgRest.Height - 10;
                    pnl_BkpMainUI_Progress.Top = pnl_MainUI_ProgRest.Top - pnl_BkpMainUI_Progress.Height - 10;
                }
                else
                {
                    // In all other cases the same upward stacking is anchored to the top of the
                    // next-schedule panel.
                    pnl_MainUI_ProgRest.Top = pnl_NextSchTime.Top - pnl_MainUI_ProgRest.Height - 10;
                    pnl_BkpMainUI_Progress.Top = pnl_MainUI_ProgRest.Top - pnl_BkpMainUI_Progress.Height - 10;
                }
                // The tab control is invalidated so it repaints the areas that the moved panels no
                // longer cover.
                tab_MainTabCntrl.Invalidate();
            }
        }
        private void pnl_VersionHistory_Resize(object sender, System.EventArgs e)
        {
            // The file-name label and the list keep a 9 px margin, the list fills the height below
            // the label, and the close icon stays 5 px from the right edge.
            lblVersionFileName.Width = pnl_VersionHistory.Width - 9;
            listview_VersionHistory.Width = pnl_VersionHistory.Width - 9;
            listview_VersionHistory.Height = pnl_VersionHistory.Height - lblVersionFileName.Height;
            pict_CloseVerHistory.Left = pnl_VersionHistory.Width - pict_CloseVerHistory.Width - 5;
        }
        #region QuotaToolTip
        //FormName :Main_UI  
        //Purpose : to show the the status message that quota calculation is running in case of is rsync case
        //In other cases(either rsync or not) show the tooltip "Total storage space used".
        private void prgs_Quota_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // For rsync users the quota database status decides the tooltip. A flag of "1"
                // gives the storage-used text, a hand cursor and a hidden alert icon. Any other
                // value, including empty, gives the calculating message, a wait cursor and a
                // visible alert icon.
                if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    string sQuotaFlag = string.Empty;
                    int iDate = 0;
                    Clientutil clientUtil = new Clientutil();
                    clientUtil.GetDBStatusAndDate(UserDetails.GetUserDetailsObj().sUsername, ref sQuotaFlag, ref iDate);
                    if (sQuotaFlag == "1")
                    {
                        prgs_Quota.Cursor = Cursors.Hand;
                        toolTips.SetToolTip(prgs_Quota, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_TOTSTORAGESPACEUSED"));
                        pic_QuotaAlert.Visible = false;
                    }
                    else
                    {
                        prgs_Quota.Cursor = Cursors.WaitCursor;
                        toolTips.SetToolTip(prgs_Quota, IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_CAL_QUOTA"));
                        pic_QuotaAlert.Visible = true;
                    }
                }
                else
                {
                    // Users who are not rsync users always get the storage-used tooltip, and the
                    // alert icon is hidden.
                    toolTips.SetToolTip(prgs_Quota, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_TOTSTORAGESPACEUSED"));
                    pic_QuotaAlert.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() logs the stack trace as well as the message, which helps when the
                // database lookup fails.
                Write_Trace("prgs_Quota_MouseHover: " + ex.ToString());
            }
        }


        //FormName :Main_UI  
        //Purpose : to show the the status message that quota calculation is running in case of is rsync case
        //In other cases(either rsync or not) show the tooltip "Total storage space used".
        private void lbl_Quota_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // Same status check as prgs_Quota_MouseHover, except that both lbl_Quota and
                // lblSubAcc receive the tooltip so the two quota labels always agree.
                if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    string sQuotaFlag = string.Empty;
                    int iDate = 0;
                    Clientutil clientUtil = new Clientutil();
                    clientUtil.GetDBStatusAndDate(UserDetails.GetUserDetailsObj().sUsername, ref sQuotaFlag, ref iDate);
                    if (sQuotaFlag == "1")
                    {
                        lbl_Quota.Cursor = Cursors.Hand;
                        toolTips.SetToolTip(lbl_Quota, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_TOTSTORAGESPACEUSED"));
                        toolTips.SetToolTip(lblSubAcc, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_TOTSTORAGESPACEUSED"));
                        pic_QuotaAlert.Visible = false;
                    }
                    else
                    {
                        lbl_Quota.Cursor = Cursors.WaitCursor;
                        toolTips.SetToolTip(lbl_Quota, IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_CAL_QUOTA"));
                        toolTips.SetToolTip(lblSubAcc, IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_CAL_QUOTA"));
                        pic_QuotaAlert.Visible = true;
                    }
                }
                else
                {
                    pic_QuotaAlert.Visible = false;
                    toolTips.SetToolTip(lbl_Quota, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_TOTSTORAGESPACEUSED"));
                    toolTips.SetToolTip(lblSubAcc, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_TOTSTORAGESPACEUSED"));
                }
            }
            catch (Exception ex)
            {
                Write_Trace("lbl_Quota_MouseHover: " + ex.ToString());
            }
        }
        #endregion
        /*/Function Name :txtbox_RestoreDestination_MouseHover  
        //Arguments      :Control Object,Event Object
        //Return Value   :void
        //Description    :The function display the tool tip when mouse hooveron Restore Destination textbox*/
        private void txtbox_RestoreDestination_MouseHover(object sender, EventArgs e)
        {
            // The tooltip repeats the box's full text, so a destination path wider than the text
            // box can still be read.
            toolTips.SetToolTip(txtbox_RestoreDestination, txtbox_RestoreDestination.Text);
        }
        #region Back Button Functions
        /*/Function Name :pic_Back_MouseHover  
        //Arguments      :Control Object,Event Object
        //Return Value   :void
        //Description    :The function change the image when mouse hooveron it*/
        private void pic_Back_MouseHover(object sender, EventArgs e)
        {
            // Highlights the back icon on hover; the highlighted image stays until another handler
            // sets a different one.
            pic_Back.Image = global::Backup.Properties.Resources.ide_back_ovr;
            toolTips.SetToolTip(pic_Back, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_BACK"));
        }
        #endregion
        #region upgrade
        /*Function name : IsShowUpgrade.
        Description   : It checks whether to show the upgrade button in the main UI or not.
        Parameters    : void.
        Return Value  : True/False.*/
        public bool IsShowUpgrade()
        {
            // Reads the PLAN, USPACEBYTES and TQUOTA entries from the user's server ini file under
            // sLogPath, IBCOMMON and the user name. It returns true whether the reads and
            // conversions succeed or not; the upgrade button is enabled only when they succeed.
            string sPlanid = "";
            string sCurrentUsage = "";
            string sUserQuota = "";
            try
            {
                Utility.GlobalOperation objGlobalOperation = new Utility.GlobalOperation();
                IDComponent.Utility.Util iUtil = new IDComponent.Utility.Util(objGlobalOperation.sLogPath, objGlobalOperation.sEXEPath);
                iUtil.ReadUserProfile(objGlobalOperation.sLogPath + IBCOMMON + @"\" + objGlobalOperation.sUsername + @"\", IBWINSERVERINI, ELMERAIDRIVE, "PLAN", ref sPlanid);
                iUtil.ReadUserProfile(objGlobalOperation.sLogPath + IBCOMMON + @"\" + objGlobalOperation.sUsername + @"\", IBWINSERVERINI, ELMERAIDRIVE, "USPACEBYTES", ref sCurrentUsage);
                iUtil.ReadUserProfile(objGlobalOperation.sLogPath + IBCOMMON + @"\" + objGlobalOperation.sUsername + @"\", IBWINSERVERINI, ELMERAIDRIVE, "TQUOTA", ref sUserQuota);
                // Blank entries become "0" because Convert.ToInt64 throws FormatException on an
                // empty string.
                if (sCurrentUsage == "")
                {
                    sCurrentUsage = "0";
                }
                if (sUserQuota == "")
                {
                    sUserQuota = "0";
                }
                // A value that is not numeric or does not fit in a long throws here, which skips
                // enabling the button and goes to the catch.
                long TotalLogicalQuota = Convert.ToInt64(sCurrentUsage);
                long UserQuota = Convert.ToInt64(sUserQuota);
                
                btnUpgrade_Mainfrm.Enabled = true;
                return true;
            }
            catch(Exception)
            {
                // The failure path also returns true but leaves btnUpgrade_Mainfrm.Enabled as it
                // was.
                return true;
            }
        }
        #endregion
        private void timer_BkpElapsed_Tick(object sender, EventArgs e)
        {
        }

        private void timer_RstElapsed_Tick(object sender, EventArgs e)
        {
        }

        private void Main_UI_Click(object sender, EventArgs e)
        {
            CloseDisconnectForm();
        }

        private void SearchBar_Click(object sender, EventArgs e)
        {
            CloseDisconnectForm();
        }

        private void tab_MainTabCntrl_Click(object sender, EventArgs e)
        {
            // Switching tabs clears the disk-image back flag and removes every tooltip, so no
            // tooltip from the previous tab stays on screen.
            bDiskImageClicked4BackClick = false;
            CloseDisconnectForm();
            toolTips.RemoveAll();
        }

        private void pic_Logo_Click(object sender, EventArgs e)
        {
            try
            {
                // Co-branded builds never open the logo link, and an empty LogoClickLink resource
                // opens nothing. CloseDisconnectForm still runs in both cases unless Process.Start
                // throws first.
                if (IDComponent.Utility.Util.IsCoBrandProduct == false)
                {
                    if (IDComponent.AppResource.ResourceDictionary.Resources.GetResource("LogoClickLink").Length > 0)
                    {
                        System.Diagnostics.Process.Start(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("LogoClickLink"));
                    }
                }
                CloseDisconnectForm();
            }
            catch (Exception ex)
            {
                Write_Trace("pic_Logo_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// Commits the machine-name edit box and returns to the label view. An empty entry falls
        /// back to the machine name, and the name is uppercased. The label is rebuilt from a
        /// localized template, and its width is limited so the pencil icon fits before the Backup
        /// Now button. Does nothing when the box is hidden.
        /// </summary>
        private void HideMPCTextBox()
        {
            string sDefaultPCEntry = textBox_MPC.Text.Trim().ToUpper();
            try
            {
                if (textBox_MPC.Visible == false)
                {
                    return;
                }
                if (sDefaultPCEntry == "")
                {
                    sDefaultPCEntry = Environment.MachineName.ToUpper();
                }
                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_APPCONFIGUREDTOBACKUP");
                // A missing or empty resource falls back to a built-in template, whose {0} GetMsg
                // fills with the folder name.
                strResourceValue = (String.IsNullOrEmpty(strResourceValue) ? "Application is configured to backup to '{0}' folder in your account." : strResourceValue);
                lbl_MPC.Text = IDComponent.Utility.Util.GetMsg(strResourceValue, sDefaultPCEntry);
                lbl_MPC.AutoSize = true;
                // A MaximumSize height of 0 leaves the height unlimited, so AutoSize wraps long
                // text onto more lines instead of growing toward the button. The width is the
                // space from the label to the button, minus the pencil icon and 10 px.
                lbl_MPC.MaximumSize = new System.Drawing.Size(btnBackupNow_Mainfrm.Left - lbl_MPC.Left - pictEditMPC.Width - 10, 0);
                // The pencil icon sits 1 px after the label's new right edge, which is known only
                // after AutoSize has resized the label.
                pictEditMPC.Left = lbl_MPC.Right + 1;
                textBox_MPC.Hide();
                // Balloon tooltips, such as the machine-name hint shown during editing, are
                // removed together with the text box.
                toolTipBalloon.RemoveAll();
            }
            catch (Exception ex)
            {
                Write_Trace("HideMPCTextBox: " + ex.Message);
            }
        }

        /// <summary>
        /// Common cleanup for clicks anywhere in the main window. It commits an open machine-name
        /// edit, hides the login form when it is in disconnect mode, resets both abort-reason
        /// entries in the common ini file to "0", and hides the backup, schedule and (when no
        /// restore demo is on) restore guide images. The util object is created outside the try, so
        /// a failure there reaches the caller.
        /// </summary>
        private void CloseDisconnectForm()
        {
            Utility.GlobalOperation objGlobalOperation = new Utility.GlobalOperation();
            IDComponent.Utility.Util iUtil = new IDComponent.Utility.Util(objGlobalOperation.sLogPath, objGlobalOperation.sEXEPath);
            try
            {
                if (textBox_MPC.Visible)
                {
                    HideMPCTextBox();
                }
                // The login form is hidden only when it is visible as the disconnect window,
                // compared ignoring case; other login window types stay open.
                if (frmLogin.Visible && frmLogin.g_strWindowType.ToLowerInvariant() == "disconnect")
                {
                    frmLogin.Hide();
                }
                // Both abort-reason entries are rewritten on every click that reaches this method,
                // even when they are already "0".
                iUtil.WriteUserProfile(objGlobalOperation.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI,
                    ELMERAIDRIVE, "ABORT_REASON_backup", "0");
                iUtil.WriteUserProfile(objGlobalOperation.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI,
                   ELMERAIDRIVE, "ABORT_REASON_restore", "0");
                ShowHideVisualImg(false, "Backup", false);
                // The restore guide image is left visible while bShowRestoreDemo is set. The
                // backup and schedule images are always hidden.
                if (!bShowRestoreDemo)
                {
                    ShowHideVisualImg(false, "Restore", false);
                    bShowRestoreDemo = false;
                }
                ShowHideVisualImg(false, "Schedule", false);
            }
            catch
            {
                // Any failure ends the cleanup silently, and the steps after the failing one are
                // skipped.
                return;
            }
        }

        private void Backuptabpage_Click(object sender, EventArgs e)
        {
            CloseDisconnectForm();
        }

        private void lbl_BlueStrip_MouseClick(object sender, MouseEventArgs e)
        {
            CloseDisconnectForm();
        }

        private void txtbox_RestoreDestination_Click(object sender, EventArgs e)
        {
            CloseDisconnectForm();
        }

        private void panelRestoreProg_Click(object sender, EventArgs e)
        {
            CloseDisconnectForm();
        }

        private void schControl_MouseDown(object sender, MouseEventArgs e)
        {
            CloseDisconnectForm();
        }

        private void Main_UI_MouseUp(object sender, MouseEventArgs e)
        {
            FormMouseUp();
        }
        /// <summary>
        /// Ends a title-bar drag: the cursor goes back to the arrow and bMoveFlag is cleared.
        /// </summary>
        private void FormMouseUp()
        {
            Cursor = Cursors.Arrow;
            bMoveFlag = false;
        }

        /// <summary>
        /// Moves the window while the left button is held, keeping the grabbed point under the
        /// pointer. Example: Location.X 100, m_iWindowPosX 30 and e.X 45 give X = 115, so the
        /// window follows the 15 px that the pointer moved. No dragging happens while the window is
        /// maximized.
        /// </summary>
        private void Main_UI_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (!m_WindowMaximized)
                {
                    bMoveFlag = true;
                    Location = new Point(Location.X - m_iWindowPosX + e.X, Location.Y - m_iWindowPosY + e.Y);
                }
            }
        }
        
        private void lbl_Maximize_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking the title label toggles between maximized and normal size.
            MaxMinWindow();
        }

        private void lbl_Maximize_MouseDown(object sender, MouseEventArgs e)
        {
            FormMouseDown(e);
        }

        private void lbl_Maximize_Move(object sender, EventArgs e)
        {
        }

        private void lbl_Maximize_MouseUp(object sender, MouseEventArgs e)
        {
            FormMouseUp();
        }

        /// <summary>
        /// Same drag rule as Main_UI_MouseMove, but FormMove is called on every mouse move over the
        /// label, whether a button is pressed or not.
        /// </summary>
        private void lbl_Maximize_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (!m_WindowMaximized)
                {
                    bMoveFlag = true;
                    Location = new Point(Location.X - m_iWindowPosX + e.X, Location.Y - m_iWindowPosY + e.Y);
                }
            }
            FormMove();
        }

        private void AvoidSearchPanelOverlap()
        {
        }

        #region Searchpanel events
        //Function Name :pnl_RestoreDestSelect_SizeChanged 
        //Arguments     :object sender,EventArgs e
        //Return value  :void
        //Description : Used to Align the size of the RestoreDestination Panel.
        private void pnl_RestoreDestSelect_SizeChanged(object sender, EventArgs e)
        {
            // Any size change of the destination panel rechecks its overlap with the search page.
            AlignRstDestinationPnl();
        }

        //Function Name :AlignRstDestinationPnl
        //Arguments     :None
        //Return value  :None
        //Description   :Used to Align the size of the Right Panel.
        private void AlignRstDestinationPnl()
        {
            // When the destination panel's right edge passes the search page's left edge, the text
            // box shrinks by the overlap and the local-restore button is placed 5 px after the
            // text box. Example: Right 620 and Left 600 shrink the box by 20 px. The box is never
            // widened again here.
            try
            {
                if ((pnl_RestoreDestSelect.Right) > (pnl_SearchPage.Left))
                {
                    txtbox_RestoreDestination.Width -= (pnl_RestoreDestSelect.Right) - (pnl_SearchPage.Left);
                    btnRestoreLocal.Location = new Point(txtbox_RestoreDestination.Right + 5, btnRestoreLocal.Top);
                }
            }
            catch (Exception exp)
            {
                Write_Trace("AlignRstDestinationPnl: " + exp.Message);
            }
        }

        //Function Name :pnl_SearchPage_VisibleChanged 
        //Arguments     :object sender,EventArgs e
        //Return value  :void
        //Description : Used to Align the size of the RestoreDestination Panel
        private void pnl_SearchPage_VisibleChanged(object sender, EventArgs e)
        {
            // Becoming visible or hidden can change where the search page sits, so the overlap is
            // checked again.
            AlignRstDestinationPnl();
        }

        //Function Name :txtbox_RestoreDestination_Resize 
        //Arguments     :object sender,EventArgs e
        //Return value  :void
        //Description : Processes pending window messages while the RestoreDestination textbox resizes
        private void txtbox_RestoreDestination_Resize(object sender, EventArgs e)
        {
            // Pumps pending window messages while the box resizes, so layout and repaint messages
            // are handled straight away.
            Application.DoEvents();
        }
        #endregion

        /// <summary>
        /// Starts the archive cleanup only when no backup is running; otherwise a "backup underway"
        /// message is shown and nothing else happens. Errors are written to the trace log.
        /// </summary>
        private void SyncButtonClick()
        {
            Utility.GlobalOperation objGlobalOperation = new Utility.GlobalOperation();
            IDComponent.Utility.Util iUtil = new IDComponent.Utility.Util(objGlobalOperation.sLogPath, objGlobalOperation.sEXEPath);
            try
            {
                if (!bBackupIsRunning)
                {
                    OnlineBackupControl.PerformArchiveCleanup();
                }
                else
                {
                    UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPUNDERWAY"), "", UserControls.MessageBoxFormButtons.OK);
                }
            }
            catch (Exception ex)
            {
                iUtil.Write_Trace("Error in label6_Click, Reason: " + ex.ToString());
            }
        }

        #region Sync Scenarios Alert Boxes
        /// <summary>
        /// Opens the sync-delete screen inside the main window, but only when no backup is running
        /// and IsSyncComplete is set. IsSyncComplete is cleared before the screen is shown, so
        /// further calls do nothing until something sets it again. Modes 1 and 4 use a new local
        /// SyncDeleteForm, and other modes store the portable form in frmSyncPortableDelete.
        /// </summary>
        private void SelArchiveClick()
        {
            Utility.GlobalOperation objGlobalOperation = new Utility.GlobalOperation();
            IDComponent.Utility.Util iUtil = new IDComponent.Utility.Util(objGlobalOperation.sLogPath, objGlobalOperation.sEXEPath);
            try
            {
                if (!bBackupIsRunning)
                {
                    Utility.GlobalOperation objParentGlobalConfiguration = new Utility.GlobalOperation();
                    List<string> RightPanelPanels = new List<string>();
                    // If no open form is named Main_UI, uiParent is null. The Handle access below
                    // then throws, and the exception is traced.
                    Main_UI uiParent = (Main_UI)Application.OpenForms["Main_UI"];
                    if (m_OperComplete.IsSyncComplete)
                    {
                        if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 1 || Client.Utility.UserDetails.IDRIVEAPPLICATION == 4)
                        {
                            SyncDeleteForm frmSyncDeleteObj = new SyncDeleteForm();
                            // SetParent makes the form's window a child of the main window, so it
                            // is drawn within the main window and moves with it.
                            SetParent(frmSyncDeleteObj.Handle, uiParent.Handle);

                            m_OperComplete.IsSyncComplete = false;

                            frmSyncDeleteObj.ShowSyncScreen("syncmessage");

                            frmSyncDeleteObj.Show();
                        }
                        else
                        {
                            frmSyncPortableDelete = new frm_PortableSyncDelete();
                            SetParent(frmSyncPortableDelete.Handle, uiParent.Handle);

                            m_OperComplete.IsSyncComplete = false;

                            frmSyncPortableDelete.ShowSyncScreen("syncmessage");

                            frmSyncPortableDelete.Show();
                        }
                    }
                }
                else
                {
                    UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPUNDERWAY"), "", UserControls.MessageBoxFormButtons.OK);
                }
            }
            catch (Exception ex)
            {
                iUtil.Write_Trace("Error in SelArchiveClick, Reason: " + ex.ToString());
            }
        }
        private void label6_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Only the left button starts the sync action, and any exception from it is
                // ignored here.
                if (e.Button == MouseButtons.Left)
                {
                    SyncButtonClick();
                }
            }
            catch { }
        }
        #endregion
    }
}
