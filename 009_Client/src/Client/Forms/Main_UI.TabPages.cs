/*
 * Handles tab switching in the main window. When a tab is selected, the code checks that the user
 * is logged in and refreshes the search bar text. It then passes the new page's name to
 * UpdateUIComponents, which calls the matching UpdateXxxTabPage method. Each of those sets the
 * header label and shows or hides the panels in the shared blue strip for its tab. The schedule
 * tab also loads schedule data here, and CheckforOperationComplete asks the user whether to stop a
 * running delete, put-back, search or snapshot operation. Form fields such as bRestoreSchedule,
 * IsTrashSearch, IsSnapshotSearch, m_bRefreshRemoteTree, restoreCount and strResourceValue carry
 * state between these calls.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using UserControls;
using System.Net.Security;
using Microsoft.Win32;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;

namespace Client.Forms
{
    public partial class Main_UI : Form
    {     
          
        /// <summary>
        /// Copies the sender's text into lbl_UserName and keeps the label from running into
        /// pnl_TopRight, leaving a 10 pixel gap. Example: with pnl_TopRight at X=500 and a 120
        /// pixel label whose Right is 520, 520 &gt; 490, so Left becomes 500 - 10 - 120 = 370 and
        /// the label ends at 490.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // If the sender is not a TextBox, the 'as' cast yields null and the resulting
                // NullReferenceException is handled by the catch below.
                lbl_UserName.Text = (sender as TextBox).Text;
                if (lbl_UserName.Right > pnl_TopRight.Location.X - 10)
                {
                    lbl_UserName.Left = pnl_TopRight.Location.X - 10 - lbl_UserName.Width;
                }
            }
            catch(Exception ex)
            {
                // Errors are only written to the trace; the label keeps whatever text and position
                // it had reached.
                Write_Trace("textBox1_TextChanged: " + ex.Message);
            }
            
        }

        /// <summary>
        /// Each click moves the search bar down by one pixel.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            SearchBar.Top = SearchBar.Top + 1;
        }
        
        private void Restoretabpage_Click(object sender, EventArgs e)
        {
            CloseDisconnectForm();
        }

       
        /// <summary>
        /// The order here matters. The tooltip and version history are closed first, then the login
        /// gate runs, then the search text is refreshed. Only after that does the per-page update
        /// run, followed by the schedule-specific loading. pic_MultipleBkpset_Click is always the
        /// last step, unless the login gate returned or an exception was traced.
        /// </summary>
        private void tab_MainTabCntrl_Selected(object sender, TabControlEventArgs e)
        {
            try
            {
                pic_RefreshTooltip.Hide();
                CloseVersionHistory();
                // A user who is not logged in is sent back to the first tab, and the return skips
                // every refresh below. SelectTab(0) runs once this event is over, and raises this
                // Selected event again for that tab.
                if (!Utility.UserDetails.GetUserDetailsObj().bLogedin)
                {
                    this.BeginInvoke(new MethodInvoker(() => this.tab_MainTabCntrl.SelectTab(0)));
                    return;
                }
                // The trash-search flag is cleared on every successful tab change.
                // UpdateUIComponents, called below, reads this flag in its restore-tab case.
                IsTrashSearch = false;

                // The search bar text is recomputed if the search results list is showing, the
                // search box is empty, or the new tab is not the restore page. A further condition
                // is that the "UpdateSearchBarText" resource must be non-empty.
                if (listView_Search.Visible || SearchBar.m_RoundTextbox.Text == "" || tab_MainTabCntrl.SelectedTab != Restoretabpage)
                {
                    if (IDComponent.AppResource.ResourceDictionary.Resources.GetResource("UpdateSearchBarText").Length > 0)
                    {
                        UpdateSearchBarText(GetSearchDeviceKey());
                    }
                }

                (sender as UserControls.TabControlEx).Invalidate();
                // UpdateSchTabPage reads bRestoreSchedule through this call, before the schedule
                // block below clears that flag. So the header matches the restore/backup mode that
                // is about to be loaded.
                UpdateUIComponents(tab_MainTabCntrl.SelectedTab.Name);

                // Schedule data is only loaded here for the ElmeRa and Rmanager application types;
                // for the others, only the header update above runs.
                if (tab_MainTabCntrl.SelectedTab == Schtabpage)
                {
                    if (((Utility.UserDetails.IDRIVEAPPLICATION == (int)ApplicationType.ElmeRa) ||
                        (Utility.UserDetails.IDRIVEAPPLICATION == (int)ApplicationType.Rmanager)) == true)
                    {
                        // This is the one-shot restore-schedule view. The backup set combo is
                        // hidden, the restore schedule for the current user and trimmed
                        // destination path is shown, and the flag is cleared so the next visit
                        // shows the backup schedule again.
                        if ((Utility.UserDetails.IDRIVEAPPLICATION == (int)ApplicationType.Rmanager) && bRestoreSchedule)
                        {
                            schControl.ShowBackupsetCmbBox = false;
                            schControl.DisplayRestoreSchData(Utility.UserDetails.GetUserDetailsObj().sUsername, txtbox_RestoreDestination.Text.Trim());
                            bRestoreSchedule = false;
                        }
                        else
                        {
                            if ((Utility.UserDetails.IDRIVEAPPLICATION == (int)ApplicationType.Rmanager) ||
                                (Utility.UserDetails.IDRIVEAPPLICATION == (int)ApplicationType.ElmeRa))
                            {
                                // A null or empty current backup set falls back to DEFAULT_BKPSET,
                                // so the scheduler always receives a name.
                                if (!string.IsNullOrEmpty(m_CurrentBackupSet))
                                {
                                    schControl.CurrentBackupsetName = m_CurrentBackupSet;
                                }
                                else
                                {
                                    schControl.CurrentBackupsetName = DEFAULT_BKPSET;
                                }
                                schControl.ShowBackupsetCmbBox = true;
                            }
                            // Schedule data is read before preferences are loaded onto the
                            // control.
                            schControl.ReadSchData(false, true);
                            schControl.LoadPreference();
                            // The next-run label is only recomputed while the scheduled backup is
                            // not in the Backedup state; otherwise it keeps its previous text.
                            if (CheckSchBkpStatus() != (int)BackupRestoreStatus.Backedup)
                            {
                                lbl_NxtSchTime.Text = schControl.GetNextScheduleTime(false);
                            }
                            // The no-schedule view is chosen by comparing the label with the
                            // localized "No Event" string, so both strings must come from the same
                            // localization.
                            if (lbl_NxtSchTime.Text == UserControls.Utility.LocalizationUtility.GetLocalizedMessage("No Event"))
                            {
                                schControl.DisplayNoSchData(true);
                            }
                        }
                        
                    }
                }

                if (tab_MainTabCntrl.SelectedTab == DummyTabPage)
                {
                    // Returning to DummyTabPage clears isclickfrombutton.
                    isclickfrombutton = false;
                }

                // The restore visual help image is hidden when the restore demo is off and the tab
                // is not the restore page, or when search results are on screen.
                if (((bShowRestoreDemo == false) && (tab_MainTabCntrl.SelectedTab != Restoretabpage)) || listView_Search.Visible)
                {
                    ShowHideVisualImg(false, "restore", false);
                }

                // Invoked directly with null sender and args, so that handler must not rely on
                // either.
                pic_MultipleBkpset_Click(null, null);
            }
            catch (Exception ex)
            {
                Write_Trace("tab_MainTabCntrl_Selected: " + ex.Message);
            } 
        }

        /// <summary>
        /// Checks for pending operations in a fixed order: rsync delete, delete, put-back (MTO),
        /// rsync search, search, snapshots. Only the first unfinished one is asked about. Answering
        /// No returns false and leaves it running; Yes calls StopOperation and returns true without
        /// checking the rest. With nothing pending, it returns false only while the advanced
        /// restore is in progress.
        /// </summary>
        public bool CheckforOperationComplete()
        {
            try
            {
                #region
                // Rsync deletes are tracked by a "stopped" flag on m_RsyncOperComplete, while
                // normal deletes use a "complete" flag on m_OperComplete; both lead to the same
                // prompt.
                if (m_RsyncOperComplete.IsDeleteStopped == false)
                {
                    if (MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_STOPDELETE"), "",
                        MessageBoxFormButtons.YesNo) == DialogResult.No)
                    {
                        // When the user keeps the delete running, the backup progress panel is
                        // shown again if bBackupShowProgreesPanel is set.
                        if (bBackupShowProgreesPanel)
                            pnl_BkpMainUI_Progress.Visible = true;

                        return false;
                    }
                    StopOperation();
                    return true;
                }

                if (m_OperComplete.IsDeleteComplete == false)
                {
                    if (MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_STOPDELETE"), "",
                        MessageBoxFormButtons.YesNo) == DialogResult.No)
                    {
                        if (bBackupShowProgreesPanel)
                            pnl_BkpMainUI_Progress.Visible = true;

                        return false;
                    }
                    StopOperation();
                    return true;
                }
                // The put-back prompt does not touch the progress panel on No, unlike the two
                // delete cases above.
                if (m_OperComplete.IsMTOComplete == false)
                {
                    if (MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_STOPPUTBACK"), "",
                        MessageBoxFormButtons.YesNo) == DialogResult.No)
                    {
                        return false;
                    }
                    StopOperation();
                    return true;
                }
                if (m_RsyncOperComplete.IsSearchStopped == false)
                {
                    if (MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_STOPSEARCH"),
                        "", MessageBoxFormButtons.YesNo) == DialogResult.No)
                    {
                        return false;
                    }
                    StopOperation();
                    return true;
                }
                if (m_OperComplete.IsSearchComplete == false)
                {
                    if (MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_STOPSEARCH"),
                        "", MessageBoxFormButtons.YesNo) == DialogResult.No)
                    {
                        return false;
                    }
                    StopOperation();
                    return true;
                }
                if (m_OperComplete.IsSnapshotsComplete == false)
                {
                    if (MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_STOPSNAPSHOT"),
                        "", MessageBoxFormButtons.YesNo) == DialogResult.No)
                    {
                        return false;
                    }
                    StopOperation();
                    return true;
                }
                // A running advanced restore blocks without any prompt, so the caller gets false
                // with no message shown.
                if (advancedBackup1.IsRestoreInProgress == true)
                {
                    return false;
                }
                return true;
                #endregion
            }
            catch (Exception e)
            {
                // Any exception falls through to return true, treating the operations as complete.
                Write_Trace("CheckforOperationComplete: " + e.Message);
            }
            return true;
        }
        
        /// <summary>
        /// The page name is trimmed and matched against fixed tab page names. A name not listed,
        /// including an empty one, does nothing, and a null name throws inside the try and is
        /// traced.
        /// </summary>
        private void UpdateUIComponents(string tpName)
        {
            try
            {

                switch (tpName.Trim())
                {
                    case "Backuptabpage": UpdateBackupTabPage();
                        break;
                    case "Restoretabpage":
                        #region "Deduplication Rstore restoreset refresh"
                        // On a dedup server, leaving trash search resets the restore set header,
                        // watermark and context menu. It then clears every restore item and
                        // rebuilds the remote tree.
                        if ((IDComponent.Utility.UtilDedup.Instance.IsDedupServer == true) && (IsTrashSearch == true))
                        {
                            Sch_LV_Restoreset_Ctrl.m_ListViewControl.Columns[0].Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("MAINUI_RESTORESET_HEADER_NAME");
                            lbl_WaterMarkRstset_Mainfrm.Text = "Add contents to restore set";
                            IsTrashSearch = false;
                            ContextMenuItemsDisplay(true, false);
                            DeleteAllRestoreItems(false, true);
                            // The tree is rebuilt on a new thread. The UI thread continues into
                            // UpdateRestoreTabPage without waiting for it.
                            new Thread(() =>
                            {
                                InitializeRemoteTree();
                            }).Start();
                        }
                        // Leaving snapshot search gets the same clear-and-rebuild, independently
                        // of the dedup case above, so both rebuilds can start in one call.
                        if (IsSnapshotSearch == true)
                        {
                            IsSnapshotSearch = false;
                            DeleteAllRestoreItems(false, true);
                            new Thread(() =>
                            {
                                InitializeRemoteTree();
                            }).Start();
                        }
                        #endregion

                        UpdateRestoreTabPage();
                        break;
                    case "Schtabpage": UpdateSchTabPage();
                        break;
                    case "Synctabpage": UpdateSyncTabPage();
                        break;
                    case "Logtabpage": UpdateLogTabPage();
                        break;
                    case "Servertabpage": UpdateServerTabPage();
                        break;
                    case "Settingstabpage": UpdateSettingsTabPage();
                        break;
                    case "DummyTabPage": UpdateEMBTabPage();
                        break;

                }

            }
            catch (Exception e)
            {
                // Unlike the other handlers, this traces e.ToString(), which includes the stack
                // trace.
                Write_Trace("Error in UpdateUIComponents: " + e.ToString());
            }
        }

        /// <summary>
        /// On the log tab, pnl_LogFilter is the only header panel shown; every other panel set here
        /// is hidden.
        /// </summary>
        private void UpdateLogTabPage()
        {
            try
            {
                lbl_snapshotdate.Visible = false;
                lbl_Header.Text = "Activity  log";
                pnl_Sync.Visible = false;
                pnlChooseLanguage.Visible = false;
                pnl_BriveDorSync.Visible = false;
                pictSelectiveSync.Visible = false;
                pnl_RestorePortable.Visible = false;
                pnl_RestoreIcons.Visible = false;
                pnl_SearchIcons.Visible = false;
                lblSearchPath.Visible = false;
                pnl_TrashIcons.Visible = false;
                pic_Back.Visible = false;
                pnl_LogFilter.Visible = true;
                pnl_RestoreSch.Visible = false;
                cmbbox_RestoreTreeType.Visible = false;
            }
            catch (Exception ex)
            {
                Write_Trace("Error in Main_UI.UpdateLogTabPage: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// The header key depends on bRestoreSchedule. If the localization lookup returns null or
        /// empty, a literal English title is used instead.
        /// </summary>
        private void UpdateSchTabPage()
        {
            try
            {
                string strSubMainTitle = string.Empty;
                if (!bRestoreSchedule)
                {
                    strSubMainTitle = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_SCH_HEADER");
                    if (!string.IsNullOrEmpty(strSubMainTitle))
                    {
                        lbl_Header.Text = strSubMainTitle;
                    }
                    else
                    {
                        lbl_Header.Text = "Schedule  backup";
                    }
                }
                else
                {
                    strSubMainTitle = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_SCH_HEADER_RESTORE");
                    if (!string.IsNullOrEmpty(strSubMainTitle))
                    {
                        lbl_Header.Text = strSubMainTitle;
                    }
                    else
                    {
                        lbl_Header.Text = "Schedule  restore";
                    }
                }

                // Every header-strip panel is hidden; the schedule tab shows only the header text.
                lbl_snapshotdate.Visible = false;
                pnl_Sync.Visible = false;
                pnlChooseLanguage.Visible = false;
                pnl_BriveDorSync.Visible = false;
                pictSelectiveSync.Visible = false;
                pnl_RestorePortable.Visible = false;
                pnl_RestoreIcons.Visible = false;
                pnl_SearchIcons.Visible = false;
                lblSearchPath.Visible = false;
                pnl_TrashIcons.Visible = false;
                pic_Back.Visible = false;
                pnl_LogFilter.Visible = false;
                pnl_RestoreSch.Visible = false;
                cmbbox_RestoreTreeType.Visible = false;
                pnl_AdvBkpVersions.Visible = false;
                pnl_DeviceList.Visible = false;
            }
            catch (Exception ex)
            {
                Write_Trace("Error in Main_UI.UpdateSchTabPage: " + ex.Message.ToString());
            }
        }
        
        /// <summary>
        /// Applies lock settings to the scheduler, preferences and backup set controls in that
        /// order. Only the scheduler receives the username.
        /// </summary>
        public void UpdateRemoteManageLockSettings(string username)
        {
            UpdateSchedulerLockSettings(username);
            settingsControl.UpdatePreferencesLockSettings();
            OnlineBackupControl.UpdateBackupSetLockSettings();            
        }

        private void UpdateSchedulerLockSettings(string username)
        {
            // The username is assigned before the control's UpdateSchedulerLockSettings call.
            schControl.CurrentUserName = username;
            schControl.UpdateSchedulerLockSettings();
        }

        /// <summary>
        /// Sets the sync header, falling back to a literal title, and shows only the
        /// pnl_BriveDorSync strip panel.
        /// </summary>
        private void UpdateSyncTabPage()
        {
            try
            {
                lbl_snapshotdate.Visible = false;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_MAINUI_SYNC_HEADER");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Sync files with linked devices" : strResourceValue;
                lbl_Header.Text = strResourceValue;
                pnl_Sync.Visible = false;
                pnlChooseLanguage.Visible = false;
                pnl_BriveDorSync.Visible = true;
                pnl_RestorePortable.Visible = false;
                pnl_RestoreIcons.Visible = false;
                pnl_SearchIcons.Visible = false;
                lblSearchPath.Visible = false;
                pnl_TrashIcons.Visible = false;
                pic_Back.Visible = false;
                pnl_LogFilter.Visible = false;
                pnl_RestoreSch.Visible = false;
                pnl_AdvBkpVersions.Visible = false;
                cmbbox_RestoreTreeType.Visible = false;
                pnl_DeviceList.Visible = false;
            }
            catch (Exception ex)
            {
                Write_Trace("Error in Main_UI.UpdateSyncTabPage: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Rebuilds the restore tab layout. It sets the header, applies resource-driven panel
        /// visibility and the application-specific icon placement, and starts an optional one-shot
        /// remote tree refresh. The Rsync/private-cloud and local/remote split decides the trash,
        /// snapshot and split container layout. restoreCount is incremented after every call,
        /// including failed ones.
        /// </summary>
        private void UpdateRestoreTabPage()
        {
            try
            {
                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_MAINUI_RST_HEADER");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Select files / folders for restore" : strResourceValue;

                // Long headers are truncated to 36 characters plus "...". For example, a 40
                // character title becomes 36 characters followed by "..." (39 in total).
                if(strResourceValue.Length > 36)
                    strResourceValue = strResourceValue.Substring(0,36) + "...";

                pic_Back.Visible = false;

                // The restore set list is hidden here and docked back in by ShowRestoreListView
                // further down.
                splitContainer2.Panel2Collapsed = true;
                lbl_snapshotdate.Visible = false;
                Sch_LV_Restoreset_Ctrl.Hide();
                panelRestoreProg.Show();
                lbl_Header.Text = strResourceValue;

                RestoreRelatedControlsVisibility(true);

                // The tree-type combo is placed to the right of the header: X = header Right +
                // combo width + 80. With Right 300 and width 150, X is 530.
                cmbbox_RestoreTreeType.Location = new Point(lbl_Header.Right + cmbbox_RestoreTreeType.Width + 80, cmbbox_RestoreTreeType.Location.Y);
                
                pnl_Sync.Visible = false;
                pnlChooseLanguage.Visible = false;
                pnl_BriveDorSync.Visible = false;
                pictSelectiveSync.Visible = false;
                // These visibilities come from resource strings passed to bool.Parse. A value
                // other than "True" or "False" (any case) throws FormatException, which ends this
                // method early through the catch.
                pnl_RestorePortable.Visible = bool.Parse(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("PnlRestorePortableVisible"));
                pnl_RestoreIcons.Visible = bool.Parse(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("PnlRestoreIconsVisible"));
                pnl_SearchIcons.Visible = false;
                lblSearchPath.Visible = bool.Parse(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("LblSearchPathVisible"));

                // For Calvozo and TalviVel, the search path label shows the portable path and is
                // placed 15 pixels right of the header. The search path resets to "/".
                if ((Utility.UserDetails.IDRIVEAPPLICATION == (int)ApplicationType.Calvozo) ||
                        (Utility.UserDetails.IDRIVEAPPLICATION == (int)ApplicationType.TalviVel))
                {
                    lblSearchPath.Text = "[Location: " + GetPortablePath() + "]";
                    m_SreachPath = "/";
                    lblSearchPath.Location = new Point(lbl_Header.Right + 15, (lbl_Header.Top + 2));
                    lblSearchPath.Show();
                }

                pnl_TrashIcons.Visible = false;
                lblNoItems.Hide();
                pnl_LogFilter.Visible = false;
                lbl_NotSelected.Hide();
                TreeView_Remote.Visible = true;
                listView_Search.Visible = false;
                pnl_SearchPage.Visible = false;
                btnRestoreNow_MainUI_Rstfrm.Visible = true;
                chkRestoreOrigLoc.Visible = true;
                chkRestoreOrigLoc.Hide();
                fpnlRestoreFrom.Show();
                // The split container sits 2 pixels below the restore-from panel, with height =
                // tab height - panel height - 55 (e.g. 600 - 30 - 55 = 515). Both values are set
                // again in the region at the end of this method.
                splitContainer2.Top = fpnlRestoreFrom.Bottom + 2;
                splitContainer2.Height = Restoretabpage.Height - fpnlRestoreFrom.Height - 55;
                btnChange.Hide();

                // Both icon groups are right-aligned in the blue strip. With a 900 pixel strip and
                // a 120 pixel trash panel, X = 900 - (120 + 20) = 760.
                pnl_TrashIcons.Location = new Point(pnl_BlueStrip.Width - (pnl_TrashIcons.Width + 20), 3);
                pnl_Help.Location = new Point(pnl_BlueStrip.Width - (pnl_Help.Width + 10), 8);

                btn_Empty_Trash.Hide();
                // While the message panel shows the "retrieving data" text, it and the destination
                // selector are left as they are. Otherwise the message is hidden, its timer
                // stopped, and the destination picker shown only when bShowRestoreLoc is set and
                // original-location restore is unchecked.
                if (lbl_OpeartionMessage.Text != UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_RETRVNG_DATA"))
                {
                    pnl_OpMessage.Hide();
                    timer_Message.Enabled = false;
                    if (bShowRestoreLoc && !(this.chkRestoreOrigLoc.Checked))
                    {
                        pnl_RestoreDestSelect.Show();
                    }
                    else
                    {
                        pnl_RestoreDestSelect.Hide();
                    }
                }
                listView_Search.Invalidate();

                // While reindexing is unfinished, a processing message is shown and the drive list
                // is disabled. Both are reverted once it completes.
                if (m_OperComplete.IsReindexingComplete == false)
                {
                    ShowProcessing(true, UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_REINDEX_DB"));
                    cmbbox_drivelist.Enabled = false;                    
                }
                else
                {
                    ShowProcessing(false, UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_REINDEX_DB"));
                    cmbbox_drivelist.Enabled = true;
                }
                ShowRestoreListView();
                // m_bRefreshRemoteTree requests a single refresh and is cleared at the end of this
                // block, so later visits skip it until it is set again.
                if(m_bRefreshRemoteTree)
                {
                    if((Utility.UserDetails.IDRIVEAPPLICATION == (int)ApplicationType.Calvozo) ||
                        (Utility.UserDetails.IDRIVEAPPLICATION == (int)ApplicationType.TalviVel))
                    {
                            // The refresh tooltip is anchored 25 pixels left of the portable
                            // panel, just above the bottom of the blue strip.
                            pic_RefreshTooltip.Location = new Point(pnl_RestorePortable.Left-25, pnl_BlueStrip.Bottom - 10);
                            pic_RefreshTooltip.Show();
                            // Root.Children[0] needs at least one top-level node, so an empty
                            // tree is not selected.
                            if (_treeView_Remote.Root.Children.Count > 0)
                                _treeView_Remote.SelectedNode = _treeView_Remote.Root.Children[0];
                            // In this branch _treeView_Remote is refreshed here on the calling
                            // thread, in addition to the background refresh of
                            // TreeView_Remote.m_treeViewAdv below.
                            this.RefreshTree(_treeView_Remote);

                    }
                    else if(IsLocalTreeview == false)
                    {
                        // restoreCount is still 0 only on the first pass through this method,
                        // because it is incremented at the end. On that pass, the tooltip sits 110
                        // pixels further left.
                        if (restoreCount == 0)
                        {
                            pic_RefreshTooltip.Location = new Point(pnl_RestoreIcons.Left + 55 + pic_Refresh.Left + tab_MainTabCntrl.HeaderWidth - 110, pnl_BlueStrip.Bottom - 10);
                        }
                        else
                        {
                            pic_RefreshTooltip.Location = new Point(pnl_RestoreIcons.Left + 55 + pic_Refresh.Left + tab_MainTabCntrl.HeaderWidth, pnl_BlueStrip.Bottom - 10);
                           
                        }
                        pic_RefreshTooltip.Show();
                    }
                    pic_RefreshTooltip.BringToFront();
                    // Enables timer_BackupMsg whenever this refresh block runs.
                    timer_BackupMsg.Enabled = true;
                    if (TreeView_Remote.m_treeViewAdv.Root.Children.Count > 0)
                        TreeView_Remote.m_treeViewAdv.SelectedNode = TreeView_Remote.m_treeViewAdv.Root.Children[0];
                    // The refresh runs on a new thread that is not awaited; this method continues
                    // and clears the flag at once.
                    new Thread(() =>
                    {
                        RefreshTree(TreeView_Remote.m_treeViewAdv);
                    }).Start();
                    m_bRefreshRemoteTree = false;
                }
                // For ElmeRa, the restore icons sit at the right of the strip, left of the help
                // icon. Rmanager also shows the restore schedule panel, and with the remote tree
                // the icons move further left by that panel's width.
                if(Utility.UserDetails.IDRIVEAPPLICATION == (int)ApplicationType.ElmeRa)
                {
                    pnl_RestoreIcons.Location = new Point(this.pnl_BlueStrip.Width - (this.pnl_RestoreIcons.Width + 10) - this.pictHelp.Width, 5);
                }
                else if (Utility.UserDetails.IDRIVEAPPLICATION == (int)ApplicationType.Rmanager)
                {
                    this.pnl_RestoreSch.Visible = true;
                    if (IsLocalTreeview)
                    {
                        pnl_RestoreIcons.Left = this.pnl_BlueStrip.Width - (this.pnl_RestoreIcons.Width + 10) - this.pictHelp.Width;
                    }
                    else
                    {
                        pnl_RestoreIcons.Location = new System.Drawing.Point(this.pnl_BlueStrip.Width - (this.pnl_RestoreIcons.Width + 20) - this.pictHelp.Width - pnl_RestoreSch.Width, 3);
                    }
                }
                if ((Utility.UserDetails.IDRIVEAPPLICATION == (int)ApplicationType.ElmeRa) ||
                    (Utility.UserDetails.IDRIVEAPPLICATION == (int)ApplicationType.Rmanager))
                {
                    lbl_VisualHelp.Hide();
                }
                else
                {
                    lbl_VisualHelp.Hide();
                }
                cmbbox_RestoreTreeType.Visible = false;
                pnl_AdvBkpVersions.Visible = false;
                // The device list is shown here; the backup, schedule, sync, server, settings and
                // local backup updates hide it.
                pnl_DeviceList.Visible = true;
                #region "Hide snapshot if user is PVT Rsync"

                // Rsync and private-cloud users have no trash icon or restore-from panel, and
                // snapshots stay visible only for Rsync. Both layouts leave 50 pixels below the
                // split container: 600 - 10 - 540 = 50 here, and 600 - 33 - 517 = 50 in the other
                // branch.
                if (Utility.UserDetails.GetUserDetailsObj().bIsRsyncUser ||
                    Utility.UserDetails.GetUserDetailsObj().bPrivateCloud)
                {
                    pic_Trash.Hide();                      //Hide Trash Icon
                    if (Utility.UserDetails.GetUserDetailsObj().bPrivateCloud)
                    {
                        pic_Snapshots.Visible = false;              //Snapshot should be Hide For Private Cloud
                    }
                    else
                    {
                        pic_Snapshots.Visible = true;               //Snapshot should be visible For Pvt Rsync
                    }
                    fpnlRestoreFrom.Visible = false;
                    splitContainer2.Top = 10;
                    splitContainer2.Height = Restoretabpage.Height - 60;

                }
                else
                {
                    //Verify whether the machine is in Dedup mode or Normal Mode
                    if (IDComponent.Utility.UtilDedup.Instance.IsDedupServer)
                    {
                        // On a dedup server, snapshots are shown only for the remote tree;
                        // otherwise pic_Snapshots keeps its current visibility.
                        pic_Snapshots.Visible = !IsLocalTreeview;
                    }

                    // Trash and share icons belong to the remote tree, and the drive list to the
                    // local tree, so exactly one side is visible.
                    pic_Trash.Visible = pictTreeViewShare.Visible = !IsLocalTreeview;
                    cmbbox_drivelist.Visible = IsLocalTreeview;
                    fpnlRestoreFrom.Visible = true;
                    splitContainer2.Top = 33;
                    splitContainer2.Height = Restoretabpage.Height - 83;
                }
                #endregion "Hide snapshot if user is PVT Rsync"
            }
            catch (Exception ex)
            {
                Write_Trace("UpdateRestoreTabPage: " + ex.Message);
            }

            // This is outside the try, so the count also grows when the method throws part-way
            // through.
            restoreCount++;
        }

        /// <summary>
        /// Docks the restore set list to fill its container, brings it to the front and lets the
        /// splitter move again.
        /// </summary>
        private void ShowRestoreListView()
        {
            Sch_LV_Restoreset_Ctrl.Dock = DockStyle.Fill;
            Sch_LV_Restoreset_Ctrl.Visible = true;
            Sch_LV_Restoreset_Ctrl.BringToFront();
            splitContainer2.IsSplitterFixed = false;
        }
        
        /// <summary>
        /// Sets the backup header from one localization key, falling back to a second key. For
        /// ElmeRa and Rmanager, it reads the MIRROR value from the user's INI profile under the
        /// application path. A value of "1" shows the sync panel at the strip's right, left of the
        /// help icon; any other value leaves pnl_Sync as it was.
        /// </summary>
        private void UpdateBackupTabPage()
        {
            try
            {
                lbl_snapshotdate.Visible = false;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_MAINUI_SELECT_FILES_FOR_BKP");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? UserControls.Utility.LocalizationUtility.GetLocalizationString("SEL_FILE_FLD_4_BKP")  : strResourceValue;
                lbl_Header.Text = strResourceValue;
                
                Client.Utility.GlobalOperation ObjGlobalOper = new Client.Utility.GlobalOperation();
                IDComponent.Utility.Util util = new IDComponent.Utility.Util(ObjGlobalOper.sAppPath, ObjGlobalOper.sEXEPath);
                if ((Utility.UserDetails.IDRIVEAPPLICATION == (int)ApplicationType.ElmeRa) || (Utility.UserDetails.IDRIVEAPPLICATION == (int)ApplicationType.Rmanager))  
                {  
                    string sMirrorPath = "";
                    // The profile folder is built as sAppPath + IBCOMMON + "\" + username + "\",
                    // and the value comes back through the ref parameter.
                    util.ReadUserProfile(ObjGlobalOper.sAppPath + IBCOMMON + "\\" + ObjGlobalOper.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "MIRROR", ref sMirrorPath);
                    if (sMirrorPath.Trim() == "1")
                    {
                        pnl_Sync.Visible = true;
                        pnl_Sync.Location = new System.Drawing.Point(this.pnl_BlueStrip.Width - (this.pnl_Sync.Width + 15) - this.pictHelp.Width, 5);
                    }
                }
                else
                {
                    pnl_Sync.Visible = false;
                    pic_ArchiveCleanup.Visible = false;
                }
                // The search box text follows isLocalBackupSelected, switching between the
                // portable-device and account prompts.
                if (isLocalBackupSelected == true)
                {
                    SearchBar.m_RoundTextbox.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("LBL_MAINUI_SEARCHPORTABLE");
                }
                else
                {
                    SearchBar.m_RoundTextbox.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("LBL_MAINUI_SEARCHACCOUNT");
                }

                pnl_BriveDorSync.Visible = false;
                pictSelectiveSync.Visible = false;
                lbl_Header.Text = strResourceValue;
                pnl_RestorePortable.Visible = false;
                pnl_RestoreIcons.Visible = false;
                pnl_SearchIcons.Visible = false;
                lblSearchPath.Visible = false;
                pnl_TrashIcons.Visible = false;
                pic_Back.Visible = false;
                pnl_LogFilter.Visible = false;
                pnl_RestoreSch.Visible = false;
                cmbbox_RestoreTreeType.Visible = false;
                pnl_AdvBkpVersions.Visible = false;
                pnlChooseLanguage.Visible = false;
                pnl_DeviceList.Visible = false;
            }
            catch (Exception ex)
            {
                Write_Trace("UpdateBackupTabPage: " + ex.Message);
            }
        }

        /// <summary>
        /// Sets the advanced backup/restore header and hides the strip panels. It reparents the
        /// back icon onto the blue strip, placing it at X=10 aligned with the header top.
        /// pic_Back's Visible flag is not changed here, and the advanced backup control is switched
        /// out of local-backup mode.
        /// </summary>
        private void UpdateServerTabPage()
        {
            try
            {
                lbl_snapshotdate.Visible = false;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_ADV_BKP_RESTORE");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Advanced backup / restore" : strResourceValue;
                lbl_Header.Text = strResourceValue;

                pnl_Sync.Visible = false;
                pnlChooseLanguage.Visible = false;
                pnl_BriveDorSync.Visible = false;
                pictSelectiveSync.Visible = false;
                pnl_RestorePortable.Visible = false;
                pnl_RestoreIcons.Visible = false;
                pnl_SearchIcons.Visible = false;
                lblSearchPath.Visible = false;
                pnl_TrashIcons.Visible = false;
                pic_Back.Parent = this.pnl_BlueStrip;
                Point scrPos = this.PointToScreen(pic_Back.Location);
                scrPos = pnl_BlueStrip.PointToClient(scrPos);
                pic_Back.Location = new Point(10, lbl_Header.Top);
                pnl_LogFilter.Visible = false;
                pnl_RestoreSch.Visible = false;
                cmbbox_RestoreTreeType.Visible = false;
                advancedBackup1.IsFromLocalBackup = false;

                pnl_AdvBkpVersions.Visible = false;
                pnl_DeviceList.Visible = false;
            }
            catch (Exception ex)
            {
                Write_Trace("UpdateServerTabPage: " + ex.Message);
            }
        }

        /// <summary>
        /// Sets the local backup header and search text, each with a literal fallback when
        /// localization returns null or empty. strResourceValue is reused, so it ends up holding
        /// the search text.
        /// </summary>
        private void UpdateLocalBackupTabPage()
        {
            try
            {
                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_MAINUI_LOCALBKP_HEADER");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Backup files / folders to your local device" : strResourceValue;
                lbl_Header.Text = strResourceValue;
                pnl_Sync.Visible = false;
                pnlChooseLanguage.Visible = false;
                pnl_BriveDorSync.Visible = false;
                pictSelectiveSync.Visible = false;
                pnl_RestorePortable.Visible = false;
                pnl_RestoreIcons.Visible = false;
                pnl_SearchIcons.Visible = false;
                lblSearchPath.Visible = false;
                pnl_TrashIcons.Visible = false;
                pic_Back.Visible = false;
                pnl_LogFilter.Visible = false;
                pnl_RestoreSch.Visible = false;
                cmbbox_RestoreTreeType.Visible = false;
                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_MAINUI_SEARCHPORTABLE");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Search your Device" : strResourceValue;
                SearchBar.m_RoundTextbox.Text = strResourceValue;
                pnl_AdvBkpVersions.Visible = false;
                pnl_DeviceList.Visible = false;
            }
            catch (Exception ex)
            {
                Write_Trace("UpdateLocalBackupTabPage: " + ex.Message);
            }
        }

        /// <summary>
        /// Settings is the only tab here that shows the language chooser. Its two labels are given
        /// new Arial 10 fonts on every call. The header has no literal fallback, and exceptions are
        /// swallowed without a trace entry.
        /// </summary>
        private void UpdateSettingsTabPage()
        {
            try
            {
             
                lbl_snapshotdate.Visible = false;
                lbl_Header.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SETTINGS");
                pnl_Sync.Visible = false;
                
                pnlChooseLanguage.Visible = true;
                pnl_BriveDorSync.Visible = false;
                pictSelectiveSync.Visible = false;
                pnl_RestorePortable.Visible = false;
                pnl_RestoreIcons.Visible = false;
                pnl_SearchIcons.Visible = false;
                lblSearchPath.Visible = false;
                pnl_TrashIcons.Visible = false;
                pic_Back.Visible = false;
                pnl_LogFilter.Visible = false;
                pnl_RestoreSch.Visible = false;
                cmbbox_RestoreTreeType.Visible = false;
                pnl_AdvBkpVersions.Visible = false;
                pnl_DeviceList.Visible = false;
                cmbChooseLanguages.Font = new System.Drawing.Font("Arial", (float)10.0, FontStyle.Regular);
                lblChooseLang.Font = new System.Drawing.Font("Arial", (float)10.0, FontStyle.Bold);               
            }
            catch
            {

            }
        }
    }
}
