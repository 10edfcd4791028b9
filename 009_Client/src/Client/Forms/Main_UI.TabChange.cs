/*
 * Handles the main window's tab switching, the remote-tree context menu for rename, delete,
 * refresh and search, the restore progress panel, and placement of the login form.
 * tab_MainTabCntrl_SelectedIndexChanged is the hub: NextScheduleClick and ShowRestProgress switch
 * tabs in code, and that switch runs this handler, which re-syncs the shared panels. It decides
 * what to show from form-wide flags such as bBackupShowProgreesPanel, bRestoreShowProgreesPanel,
 * bIsRstDemoShown, IsLocalTreeview and the m_OperComplete status object. Rename and search both
 * refuse to run until m_OperComplete.IsReindexingComplete is true. ShowRestProgress and
 * pictRestProgHide_Click work as a pair: one locks the split container open around the full
 * restore panel, and the other collapses it and shows the bottom strip again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TreeView.Controls.Tree;
using System.ServiceProcess;
using System.Linq;
using System.Text.RegularExpressions; //used in search
using System.Web;

using Client.TreeViews;
using Client.ClientEVSOperations;

using UserControls;
using UserControls.Utility;

using IDComponent;
using IDComponent.Utility;
using IDComponent.AppResource;
using TCP = IDComponent.TCP;
using Client.Utility;
using TreeView;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Management.Automation;
using System.Management;
using Microsoft.Win32;

namespace Client.Forms
{
    public partial class Main_UI : Form
    {
        /// <summary>
        /// Runs on every tab selection change. Common widgets are reset first. A switch on the
        /// trimmed, lowercased tab page name then re-shows whichever backup or restore progress
        /// panels the running-operation flags ask for. Exceptions are only traced, so a failure
        /// partway leaves the panels as the earlier steps set them.
        /// </summary>
        private void tab_MainTabCntrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Removes balloon tooltips from the previous page so they do not stay over the new
                // one.
                toolTipBalloon.RemoveAll();
                // Recorded before the switch, so m_LastTabIndex is updated even when no case
                // matches the page name.
                m_LastTabIndex = tab_MainTabCntrl.SelectedIndex;

                // The sync refresh timer stops on every tab change, and none of the cases below
                // turns it back on.
                timer_SyncRefresh.Enabled = false;
                bShowBckupProgressClicked = false;

                // The snapshot date controls and the Empty Trash button are hidden for all tabs,
                // and no case here shows them again.
                btnChange.Visible = lbl_snapshotdate.Visible = false;
                btn_Empty_Trash.Hide();
                // Keeps the help panel 5 pixels from the right edge of the blue strip at y = 8.
                // For example, a strip 800 wide and a help panel 100 wide gives x = 800 - (100 +
                // 5) = 695.
                pnl_Help.Location = new Point(pnl_BlueStrip.Width - (pnl_Help.Width + 5), 8);

                // The match is on the page Name, trimmed and lowercased, not on its index. A page
                // whose name matches no case gets only the common reset above.
                switch (tab_MainTabCntrl.SelectedTab.Name.Trim().ToLowerInvariant())
                {
                    case "backuptabpage":
                        
                        // On the backup tab the bottom restore strip comes back only when a
                        // restore has asked for it.
                        if (bRestoreShowProgreesPanel)
                        {
                            pnl_MainUI_ProgRest.Visible = true;
                        }

                        // While a backup is running or the local backup is unfinished, the bottom
                        // backup panel is shown only if the control for the current backup type is
                        // not already showing its own progress. Any type other than online or
                        // local falls through to the network control.
                        if(bBackupIsRunning || !m_OperComplete.IsLocalBackupComplete)
                        {  
                            if(bkptype==TCP.BackupType.OnlineBackup)
                                pnl_BkpMainUI_Progress.Visible = !OnlineBackupControl.IsProgressShown;
                            else if(bkptype==TCP.BackupType.LocalBackup)
                                pnl_BkpMainUI_Progress.Visible = !LocalBackupControl.IsProgressShown;
                            else
                                pnl_BkpMainUI_Progress.Visible =  !NetworkBackupControl.IsProgressShown;
                            // The verification panel is always hidden in this branch, even when
                            // the backup panel stays hidden too.
                            pnl_Verificationprogress.Visible = false;
                        }
                        // The restore demo image is taken down when the backup tab is entered
                        // while it is showing.
                        if (bIsRstDemoShown)
                        {
                            ShowHideVisualImg(false,"restore",false);
                        }

                        if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 1 || Client.Utility.UserDetails.IDRIVEAPPLICATION == 4)
                        {
                            lbl_VisualHelp.Hide();
                        }
                        else
                        {
                            lbl_VisualHelp.Hide();
                        }
                        break;

                    case "restoretabpage":
                        // Backup progress shows either the plain progress panel or the
                        // verification panel, picked by IsVerificationpnlShown, and never both
                        // from this branch.
                        if (bBackupShowProgreesPanel)
                        {
                            if (!IsVerificationpnlShown)
                            {
                                pnl_BkpMainUI_Progress.Visible = true;
                            }
                            else
                            {
                                pnl_Verificationprogress.Visible = true;
                            }
                        }
                        // When the full restore panel is open, it is raised and the bottom restore
                        // strip is hidden, since both report the same restore.
                        if (panelRestoreProg.Visible)
                        {
                            panelRestoreProg.BringToFront();
                            pnl_MainUI_ProgRest.Visible = false;
                        }

                        // The restore demo image is switched on or off only when the search window
                        // is not open, so search results are not covered.
                        if (!IsSearchWindow)
                        {
                            if (bShowRestoreDemo)
                            {
                                ShowHideVisualImg(true, "restore",false);
                            }
                            else
                            {
                                ShowHideVisualImg(false,"restore",false);
                            }
                        }

                        if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 1 || Client.Utility.UserDetails.IDRIVEAPPLICATION == 4)
                        {
                            lbl_VisualHelp.Hide();
                        }
                        else
                        {
                            lbl_VisualHelp.Hide();
                        }
                        // On the local tree, the account search placeholder is swapped for the
                        // device placeholder. The comparison is trimmed and case-insensitive, and
                        // empty localized strings fall back to English defaults. Text the user
                        // typed is left alone because it will not equal the placeholder.
                        if (IsLocalTreeview)
                        {
                            strResourceValue = LocalizationUtility.GetLocalizationString("SEARCHACCOUNT");
                            strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Search your account" : strResourceValue;
                            if (SearchBar.m_RoundTextbox.Text.Trim().ToLowerInvariant() == strResourceValue.Trim().ToLowerInvariant())
                            {
                                strResourceValue = LocalizationUtility.GetLocalizationString("SEARCHPORTABLE");
                                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Search your Device" : strResourceValue;
                                SearchBar.m_RoundTextbox.Text = strResourceValue;
                            }
                        }
                        // A remote tree whose first root child is "My Trash" is rebuilt before the
                        // restore tab uses it. The checks before Equals guard against a null tree,
                        // a null root and an empty child list.
                        if (_treeView_Remote != null && _treeView_Remote.Root != null && _treeView_Remote.Root.Children.Count !=0 && _treeView_Remote.Root.Children[0].ToString().Equals("My Trash"))
                        {
                            InitializeRemoteTree();
                        }
                        ContextMenuItemsDisplay(true, false);//true for isselected
                        // Private cloud users never see the snapshot icon, and dedup server users
                        // see it only on the remote tree. Otherwise its visibility is left as it
                        // was.
                        if (UserDetails.GetUserDetailsObj().bPrivateCloud)
                        {
                            pic_Snapshots.Visible = false;
                        }
                        else if (UtilDedup.Instance.IsDedupServer)
                        {
                            pic_Snapshots.Visible = !IsLocalTreeview;
                        }
                        // For rsync users this break leaves the trash, share and drive list
                        // visibility unchanged.
                        if(UserDetails.GetUserDetailsObj().bIsRsyncUser)
                            break;
                        // The remote tree gets the trash and share icons and the local tree gets
                        // the drive picker; one set is always visible and the other hidden.
                        pic_Trash.Visible= pictTreeViewShare.Visible = !IsLocalTreeview;
                        cmbbox_drivelist.Visible = IsLocalTreeview;
                        break;

                    case "localbkptabpage":
                        // The backup panel is first shown by the flag, then forced hidden while
                        // the local backup is incomplete, so the second check wins when both
                        // apply.
                        if (bBackupShowProgreesPanel)
                        {
                            pnl_BkpMainUI_Progress.Visible = true;
                        }
                        if (!m_OperComplete.IsLocalBackupComplete)
                        {  
                            pnl_BkpMainUI_Progress.Visible = false;
                        }
                        
                        if (bRestoreShowProgreesPanel)
                        {
                            pnl_MainUI_ProgRest.Visible = true;
                        }

                        // Entering this tab clears bShowLocalBkpDemo; the test only skips the
                        // write when it is already false.
                        if (bShowLocalBkpDemo)
                        {
                            bShowLocalBkpDemo = false;
                        }
                        if(bIsRstDemoShown == true)
                        {
                            ShowHideVisualImg(false,"restore",false);
                        }
                        break;

                    case "schtabpage":
                        if (bBackupShowProgreesPanel)
                        {
                            pnl_BkpMainUI_Progress.Visible = true;
                        }
                        if (bRestoreShowProgreesPanel)
                        {
                            pnl_MainUI_ProgRest.Visible = true;
                        }
                       

                        if (bIsRstDemoShown == true)
                        {
                            ShowHideVisualImg(false, "restore",false);
                        }
                        lbl_VisualHelp.Hide();
                       
                        break;

                    // The log tab shows the same progress panels as the restore tab, including the
                    // choice between backup and verification panels.
                    case "logtabpage":
                        if (bBackupShowProgreesPanel)
                        {
                            if (!IsVerificationpnlShown)
                            {
                                pnl_BkpMainUI_Progress.Visible = true;
                            }
                            else
                            {
                                pnl_Verificationprogress.Visible = true;
                            }
                        }

                        
                        if (bRestoreShowProgreesPanel)
                        {
                            pnl_MainUI_ProgRest.Visible = true;
                        }

                        if (bIsRstDemoShown == true)
                        {
                            ShowHideVisualImg(false, "restore",false);
                        }
                        lbl_VisualHelp.Hide();

                        // Re-runs the log filter handler with this event's sender and arguments,
                        // so the log list is filtered again every time the tab is shown.
                        FilterLogFiles_SelectedIndexChanged(sender, e);

                        break;
                    case "synctabpage":
                        // This case has its own try, so a failure is logged with the tab name and
                        // does not reach the outer catch.
                        try
                        {
                            if (bBackupShowProgreesPanel)
                            {
                                pnl_BkpMainUI_Progress.Visible = true;
                            }
                            if (bRestoreShowProgreesPanel)
                            {
                                pnl_MainUI_ProgRest.Visible = true;
                            }
                            
                            if (bIsRstDemoShown == true)
                            {
                                ShowHideVisualImg(false, "restore",false);
                            }
                            lbl_VisualHelp.Hide();
                        }
                        catch (Exception ex)
                        {
                            Write_Trace("Error in Main_UI.tab_MainTabCntrl_SelectedIndexChanged - synctabpage :  " + ex.Message.ToString());
                        }
                        break;

                    case "servertabpage":
                        if (bBackupShowProgreesPanel)
                        {
                            if (!IsVerificationpnlShown)
                            {
                                pnl_BkpMainUI_Progress.Visible = true;
                            }
                            else
                            {
                                pnl_Verificationprogress.Visible = true;
                            }
                        }
                        if (bRestoreShowProgreesPanel)
                        {
                            pnl_MainUI_ProgRest.Visible = true;
                        }
                        
                        if (bIsRstDemoShown == true)
                        {
                            ShowHideVisualImg(false, "restore",false);
                        }
                        lbl_VisualHelp.Hide();
                        // The version info handler is called once with a null sender after a
                        // server local backup selection, and the flag is then cleared. Later
                        // entries therefore skip the call until the flag is set again.
                        if (bIsSrvrLocalBkpSelected)
                        {
                        
                            advancedBackup1_VersionInfoVisibleChanged(null, new AdvanceBackup.VersionInfoArgs(true));
                            bIsSrvrLocalBkpSelected = false;
                        }
                        // isFromSchTab is used up here. Advanced backup controls are reset unless
                        // the user came from the schedule tab, and the flag is cleared either way,
                        // so the next entry resets them.
                        if (!isFromSchTab)
                        {
                            advancedBackup1.ResetControls();
                        }
                        isFromSchTab = false;

                        // The versions panel is hidden while the advanced backup home screen is
                        // up; any exception from that check is dropped silently.
                        try
                        {
                            if (advancedBackup1.IsHomeScreenVisible == true)
                            {
                                pnl_AdvBkpVersions.Visible = false;
                            }
                        }
                        catch
                        {
                        }
                        break;

                    case "settingstabpage":
                        if (bBackupShowProgreesPanel)
                        {
                            pnl_BkpMainUI_Progress.Visible = true;
                        }
                        if (bRestoreShowProgreesPanel)
                        {
                            pnl_MainUI_ProgRest.Visible = true;
                        }
                        if (bIsRstDemoShown == true)
                        {
                            ShowHideVisualImg(false, "restore",false);
                        }
                        lbl_VisualHelp.Hide();
                        // The settings control is launched every time its tab is shown, not only
                        // the first time.
                        settingsControl.Launch();
                        break;
                    case "dummytabpage":
                        if (bBackupShowProgreesPanel)
                        {
                            pnl_BkpMainUI_Progress.Visible = true;
                        }
                        if (bRestoreShowProgreesPanel)
                        {
                            pnl_MainUI_ProgRest.Visible = true;
                        }
                       
                        if (bIsRstDemoShown == true)
                        {
                            ShowHideVisualImg(false, "restore",false);
                        }
                        lbl_VisualHelp.Hide();
                        break;
                }
                // Lets queued window messages, including paints for the visibility changes above,
                // be handled before the handler returns.
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                // ex.ToString() puts the stack trace in the log, not just the message.
                Write_Trace("tab_MainTabCntrl_SelectedIndexChanged: " + ex.ToString());
            }
        }

        /// <summary>
        /// Deletes from the remote tree only when the root's first child has children. Otherwise it
        /// shows the "nothing selected" message for a delete. EVSDelete receives the tree by
        /// reference along with the local/remote flag.
        /// </summary>
        private void pictureBox12_Click(object sender, EventArgs e)
        {
            try
            {
                if (_treeView_Remote.Root != null && _treeView_Remote.Root.Children.Count > 0 && _treeView_Remote.Root.Children[0].Children.Count > 0)
                {
                    EVSDelete treeView_Delete = new EVSDelete(ref _treeView_Remote, objGlobal,IsLocalTreeview);
                    treeView_Delete.cont_Delete();
                }
                else
                {
                    ShowNotSelected(IDComponent.Utility.Util.MessageBoxOperation.Delete);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("pictureBox12_Click :  " + ex.Message);
            }
        }
        
        /// <summary>
        /// Reloads the remote tree through the shared RefreshTree routine.
        /// </summary>
        private void mnu_RefreshFolder_Click(object sender, EventArgs e)
        {
            RefreshTree(_treeView_Remote);
        }

        #region "Create folder"
        private void mnu_CreateFolder_Click(object sender, EventArgs e)
        {
            
        }
        private void mnu_CreateDirTextbox_KeyPress(object sender, KeyPressEventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// Guards renames from the textbox. Each keystroke is filtered for characters not allowed
        /// in names. On Enter the whole text is checked again, along with reindexing state,
        /// reserved names and rsync rules, before EVSRename runs.
        /// </summary>
        private void mnu_RenameTextbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            EVSGlobals ObjGlobal = new EVSGlobals();
            GlobalOperation g = new GlobalOperation();
            Util ObjUtil = new Util(g.sLogPath, g.sEXEPath);

            BaseItem fileItem = null;
            try
            {
                // A dot is blocked for folders. For files the slot is set to '/', which is already
                // blocked, so dots remain allowed in file names.
                char invalidChrForDir = '.';
                if(_treeView_Remote.SelectedNode != null)
                    fileItem = (BaseItem)_treeView_Remote.SelectedNode.Tag;
                if (fileItem != null && fileItem.IsFile == true)
                {
                    invalidChrForDir = '/';
                }
                // Setting Handled drops the key before it reaches the textbox. Rsync users are
                // also kept from typing '#'.
                if (e.KeyChar == 15 || e.KeyChar == '/' || e.KeyChar == '\\' || e.KeyChar == '<' || e.KeyChar == '>'
                    || e.KeyChar == '/' || e.KeyChar == '\\' || e.KeyChar == ':' || e.KeyChar == '*' || e.KeyChar == '?'
                    || e.KeyChar == '<' || e.KeyChar == '>' || e.KeyChar == '|' || e.KeyChar == '\"' || e.KeyChar == invalidChrForDir
                    || (UserDetails.GetUserDetailsObj().bIsRsyncUser && e.KeyChar == '#'))
                {
                    e.Handled = true;
                }
                // 13 is the carriage return sent by Enter. Enter on blank or whitespace-only text
                // does nothing.
                if (e.KeyChar == 13 && mnu_RenameTextbox.Text.Trim() != "")
                {
                    // The whole text is checked again because pasted text does not raise KeyPress.
                    // Any forbidden character here leads to the message in the else branch.
                    if (mnu_RenameTextbox.Text.Contains('<') == false && mnu_RenameTextbox.Text.Contains('>') == false && mnu_RenameTextbox.Text.Contains('/') == false
                        && mnu_RenameTextbox.Text.Contains('\\') == false && mnu_RenameTextbox.Text.Contains((char)15) == false && mnu_RenameTextbox.Text.Contains('\"') == false
                        && mnu_RenameTextbox.Text.Contains('?') == false && mnu_RenameTextbox.Text.Contains('*') == false && mnu_RenameTextbox.Text.Contains(':') == false
                        && mnu_RenameTextbox.Text.Contains('|') == false && (!UserDetails.GetUserDetailsObj().bIsRsyncUser ||  !mnu_RenameTextbox.Text.Contains('#')))
                    {
                        // While reindexing is still running, no rename starts and the user is told
                        // why.
                        if (m_OperComplete.IsReindexingComplete)
                        {
                            Menu_Restore.Hide();
                            if (_treeView_Remote.SelectedNode == null)
                            {
                                e.Handled = true;
                                return;
                            }
                            // The tree root names are refused silently, so a node cannot be
                            // renamed to "My Account" or "My Device".
                            if (mnu_RenameTextbox.Text.Trim() == "My Account" || mnu_RenameTextbox.Text.Trim() == "My Device")
                            {
                                return;
                            }

                            // Rsync users get a message if they try the name "encrypted_data" in
                            // any letter case. A name that starts with "backup_nightly" (IndexOf
                            // equals 0) is refused silently.
                            if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                            {
                                if (mnu_RenameTextbox.Text.Trim().ToLowerInvariant() == "encrypted_data")
                                {
                                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENC_FODLER_RENAME"), "", MessageBoxFormButtons.OK);
                                    return;
                                }

                                if(mnu_RenameTextbox.Text.Trim().ToLowerInvariant().IndexOf("backup_nightly") == 0)
                                {
                                    return;
                                }
                            }
                            // For rsync users, the rename stops silently if any child of the
                            // selected node's parent already has the trimmed name. The comparison
                            // is exact and case-sensitive, and the node itself is included, so
                            // renaming to the same name does nothing.
                            if(UserDetails.GetUserDetailsObj().bIsRsyncUser )
                            {
                                
                                BaseItem parent = (BaseItem)fileItem.Parent;
                                foreach (TreeNodeAdv node in _treeView_Remote.SelectedNode.Parent.Children)
                                {
                                    BaseItem childItem = (BaseItem)node.Tag;
                                    if (childItem.Name == mnu_RenameTextbox.Text.Trim())
                                    {
                                        return;
                                    }
                                }
                                
                            }
                            // The rename runs with the trimmed text, the login form and the
                            // local/remote flag.
                            EVSRename ObjEVSRename = new EVSRename(ref TreeView_Remote, mnu_RenameTextbox.Text.Trim(), frmLogin, IsLocalTreeview);
                            ObjEVSRename.cont_Rename();
                        }
                        else
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REINDEXINGUNDERWAY"), "", MessageBoxFormButtons.OK);
                        }
                    }
                    else
                    {
                        // Rsync users see " #" added to the special-character message, because '#'
                        // is also refused for them.
                        MessageBoxForm.Show(UserDetails.GetUserDetailsObj().bIsRsyncUser ? LocalizationUtility.GetLocalizedMessage("MSG_NO_SPL_CHARS") + " #" : LocalizationUtility.GetLocalizedMessage("MSG_NO_SPL_CHARS"), string.Empty, MessageBoxFormButtons.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the cursor, the "Renaming" indicator and IsRenameComplete are all
                // reset, so the form is not left showing a rename in progress.
                Write_Trace("mnu_RenameTextbox_KeyPress :  " + ex.Message);
                TreeView_Remote.Cursor = Cursors.Arrow;
                ShowProcessing(false, "Renaming");
                m_OperComplete.IsRenameComplete = true;
            }
        }
        private void pnl_VersionHistory_Leave(object sender, EventArgs e)
        {
        }

        private void pict_CloseVerHistory_Click(object sender, EventArgs e)
        {
            CloseVersionHistory();
        }

        /// <summary>
        /// Collapses the split container's second panel and hides every version history element
        /// along with the restore-set list. It is public, so it can be called from outside this
        /// form.
        /// </summary>
        public void CloseVersionHistory()
        {
            try
            {
                splitContainer2.Panel2Collapsed = true;
                pnl_VersionHistory.Hide();
                lblVersionFileName.Hide();
                pict_CloseVerHistory.Hide();
                Sch_LV_Restoreset_Ctrl.Visible = false;
            }
            catch (Exception ex)
            {
                Write_Trace("CloseVersionHistory: " + ex.ToString());
            }
        }

        /// <summary>
        /// Opens the schedule tab for backup scheduling, not restore. The header falls back to
        /// English when the localized title is empty. Assigning SelectedTab runs the tab change
        /// handler's schedule case.
        /// </summary>
        private void NextScheduleClick(object sender, EventArgs e)
        {
            GlobalOperation g = new GlobalOperation();
            Util ObjUtil = new Util(g.sLogPath, g.sEXEPath);
            CloseDisconnectForm();
            try
            {
                string sTabTitle = LocalizationUtility.GetLocalizationString("LBL_SCH_HEADER");
                if (!string.IsNullOrEmpty(sTabTitle))
                {
                    lbl_Header.Text = sTabTitle;
                }
                else
                {
                    lbl_Header.Text = "Schedule  backup";
                }
                schControl.ShowBackupsetCmbBox = true;
                bRestoreSchedule = false;
                schControl.SetCurrBckName();
                tab_MainTabCntrl.SelectedTab = this.Schtabpage;

                // When the schedule status check returns 4, the enable menu pops up at the status
                // label.
                if (CheckSchBkpStatus() == 4)
                {
                    // The label location is converted to screen coordinates through its container.
                    // The menu is then centred on the label: a label at screen x = 300 and 80 wide
                    // gives x = 340.
                    Point cnextschpoint = pnl_NextSchTime.PointToScreen(lbl_schstatus.Location);
                    Menu_SchEnable.Show(cnextschpoint.X + (lbl_schstatus.Width / 2), cnextschpoint.Y);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("NextScheduleClick: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs a search on Enter. Rsync users are refused while a backup or restore is running,
        /// and everyone is refused during reindexing. The results list is cleared, the
        /// search-location label is built, and Search then fills listView_Search.
        /// </summary>
        private void mnu_SearchTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            string sSearchPath = "";
            try
            {
                if (e.KeyChar == 13)
                {
                    if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                    {
                        if (bBackupIsRunning)
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPUNDERWAY"), "", MessageBoxFormButtons.OK);
                            return;
                        }
                        if (bRestoreIsRunning)
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_RSTUNDERWAY"), "", MessageBoxFormButtons.OK);
                            return;
                        }
                    }
                    if (m_OperComplete.IsReindexingComplete)
                    {
                        Menu_Restore.Visible = false;
                        listView_Search.m_ListViewControl.Items.Clear();

                        if (TreeView_Remote.m_treeViewAdv.SelectedNode != null)
                        {
                            // The displayed node path uses forward slashes and is cut to 30
                            // characters plus "...". A 42-character path becomes 33 characters,
                            // and this shortened form is only used for the label and the value
                            // that is overwritten below.
                            string sNode = TreeView_Remote.m_treeViewAdv.SelectedNode.ToString().Trim();
                            sNode = sNode.Replace("\\", "/");
                            if (sNode.Length > 30)
                            {
                                sNode = sNode.Substring(0, 30);
                                sNode += "...";
                            }
                            // Application type 1 or 4 builds the label as prefix + "/" + node + "
                            // ]". Types 2 and 3 add a trailing slash to m_SreachPath and reuse it
                            // in the label. The bIsLocalBkp set here is replaced further down.
                            if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 1 || Client.Utility.UserDetails.IDRIVEAPPLICATION == 4)
                            {

                                if (tab_MainTabCntrl.SelectedTab == Restoretabpage && IsLocalTreeview)
                                    bIsLocalBkp = true;
                                else
                                    bIsLocalBkp = false;
                                lblSearchPath.Text = LocalizationUtility.GetLocalizedMessage("SEARCHLOCATION") + "/" + sNode + " ]";
                                m_SreachPath = "/" + sNode;
                            }
                            else if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 2 || Client.Utility.UserDetails.IDRIVEAPPLICATION == 3)
                            {
                                m_SreachPath = "/" + sNode + "/";
                                lblSearchPath.Text = LocalizationUtility.GetLocalizedMessage("SEARCHLOCATION") + m_SreachPath + " ]";
                            }
                            SearchBar.m_RoundTextbox.Text = mnu_SearchTextBox.Text.Trim();
                        }
                        UpdateSearchWindow();
                        
                        // The real search path comes from the selected item's full ItemPath, not
                        // the shortened label. For example, "Docs\Work" becomes "/Docs/Work/". A
                        // root item searches from "/" and leaves m_SreachPath as set above.
                        var fileItem = (BaseItem)_treeView_Remote.SelectedNode.Tag;
                        if (fileItem.ItemPath != "My Account" && fileItem.ItemPath != "My Device")
                        {
                            sSearchPath ="/" + fileItem.ItemPath.Replace('\\', '/') + "/";
                            m_SreachPath = sSearchPath;
                        }
                        else
                        {
                            sSearchPath = "/";
                        }

                        // bIsLocalBkp ends up following only IsLocalTreeview and decides whether
                        // cont_Search looks at local backup data.
                        bIsLocalBkp = false;
                        if (IsLocalTreeview)
                            bIsLocalBkp = true;

                        // The query text is passed untrimmed, while the search bar copy above was
                        // trimmed.
                        Search ObjSrch = new Search(mnu_SearchTextBox.Text, sSearchPath, "0", ref listView_Search, 2, false, objGlobal);
                        ObjSrch.cont_Search(bIsLocalBkp);
                        Menu_Restore.Hide();
                    }
                    else
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REINDEXINGUNDERWAY"), "", MessageBoxFormButtons.OK);
                    }
                }

            }
            catch (Exception ex)
            {
                Write_Trace("mnu_SearchTextBox_KeyPress: " + ex.ToString());
            }
        }

        /// <summary>
        /// Pre-fills the rename textbox with the selected item's name and selects it all, so typing
        /// replaces it. The box is cleared first, so a null Tag leaves it empty.
        /// </summary>
        private void mnu_Rename_MouseHover(object sender, EventArgs e)
        {
            try
            {
                BaseItem fileItem = (BaseItem)_treeView_Remote.SelectedNode.Tag;
                mnu_RenameTextbox.Text = "";
        
                if (fileItem != null)
                {
                    mnu_RenameTextbox.Text = fileItem.Name;
                    mnu_RenameTextbox.SelectAll();
                }
            }
            catch (Exception ex)
            {
                Write_Trace("mnu_Rename_MouseHover: " + ex.ToString());
            }
        }

        private void mnu_RenameTextbox_VisibleChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets up the search results menu before it opens. If nothing is selected, the menu is
        /// cancelled and does not open.
        /// </summary>
        private void Menu_Search_Opening(object sender, CancelEventArgs e)
        {
            try
            {              
                // Share visibility comes from a resource string parsed as a bool. A value other
                // than "true" or "false" throws, and the exception is logged by the catch below.
                mnuSearchShare.Visible = bool.Parse(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("MenuSearchShareVisible"));
                if (lbl_Header.Text.Trim() == "Trash")//If we are at trash search then sharing not supported we need to unshare in account tab.
                {
                    mnuSearchShare.Visible = false;
                }

                if (listView_Search.m_ListViewControl.SelectedItems.Count > 0)
                {
                    // Application types 2 and 3 and local backup results never offer sharing. For
                    // type 2, the versions entry is hidden when sync is on for the current user.
                    if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 2 || Client.Utility.UserDetails.IDRIVEAPPLICATION == 3 || bIsLocalBkp)
                    {
                        mnuSearchShare.Visible = false;
                        if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 2)
                        {
                            if(objPortableLDBUtil.IsSyncEnabled(UserDetails.GetUserDetailsObj().sUsername))
                            {
                                mnuSearchVersion.Visible = false;
                            }
                            else
                            {
                                mnuSearchVersion.Visible = true;
                            }
                        }
                    }
                    // For non-rsync users, the second column holds a version count. Versions stay
                    // disabled at 1 or less, so "1" disables the entry and "3" enables it. Local
                    // backup results hide the entry. Rsync users never see it.
                    if(!UserDetails.GetUserDetailsObj().bIsRsyncUser)
                    {
                        ListViewItem nDashBoardSearch = listView_Search.m_ListViewControl.SelectedItems[0];
                        if (nDashBoardSearch != null && nDashBoardSearch.SubItems[1].Text !="")
                        {
                            mnuSearchVersion.Visible = (bIsLocalBkp ? false : true);
                            if (Convert.ToInt32(nDashBoardSearch.SubItems[1].Text) <= 1)
                            {
                                mnuSearchVersion.Enabled = false;
                            }
                            else
                            {
                                mnuSearchVersion.Enabled = true;
                            }
                        }
                    }
                    else
                    {
                        mnuSearchVersion.Visible = false;
                    }
                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                Write_Trace("Menu_Search_Opening :  " + ex.Message);
            }
        }

        

        /// <summary>
        /// Draws a sunken border: darker gray on the top and left edges, lighter on the bottom and
        /// right. The bottom and right lines are drawn 1 pixel in so they stay inside the client
        /// area, and the using blocks dispose both pens.
        /// </summary>
        private void panelRestoreProg_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Rectangle rect = panelRestoreProg.ClientRectangle;

                using (Pen darkPen = new Pen(Color.FromArgb(255, 143, 143, 143)))
                using (Pen lightPen = new Pen(Color.FromArgb(255, 242, 240, 228)))
                {
                    e.Graphics.DrawLine(darkPen, rect.X, rect.Y, rect.Right, rect.Y);
                    e.Graphics.DrawLine(darkPen, rect.X, rect.Y, rect.X, rect.Bottom);
                    e.Graphics.DrawLine(lightPen, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
                    e.Graphics.DrawLine(lightPen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("panelRestoreProg_Paint :  " + ex.Message);
            }
        }

        /// <summary>
        /// Keeps the panel's controls anchored to its width. For example, at width 600 with a
        /// 16-wide hide icon, the icon sits at x = 579. The stop panel sits 50 pixels from the
        /// right at y = 37, the progress bar fills the gap up to it minus 10, and the bar text
        /// starts 100 pixels left of the bar's centre.
        /// </summary>
        private void panelRestoreProg_Resize(object sender, EventArgs e)
        {
            try
            {
                pictRestProgHide.Location = new Point(panelRestoreProg.Width - pictRestProgHide.Width - 5, 5);
                pnl_PrgsResStopRest.Location = new Point(panelRestoreProg.Width - pnl_PrgsResStopRest.Width - 50, 37);
                progressBarRest.Width = (pnl_PrgsResStopRest.Left - progressBarRest.Left) - 10;
                progressBarRest.ProgressTextLocation = new Point(progressBarRest.Width / 2 - 100, 1);
            }
            catch (Exception ex)
            {
                Write_Trace("panelRestoreProg_Resize :  " + ex.Message);
            }
        }

        /// <summary>
        /// Reverses ShowRestProgress. The full restore panel is hidden and sent back, the bottom
        /// strip is shown instead, and the splitter is unlocked and its second panel collapsed.
        /// </summary>
        private void pictRestProgHide_Click(object sender, EventArgs e)
        {
            try
            {
                panelRestoreProg.Hide();
                panelRestoreProg.SendToBack();
                pnl_MainUI_ProgRest.Visible = true;
                pict_VisualSyncExp.Hide();
                btnRestoreNow_MainUI_Rstfrm.Visible = true;
                chkRestoreOrigLoc.Visible = true;
                chkRestoreOrigLoc.Hide();
                splitContainer2.IsSplitterFixed = false;
                splitContainer2.Panel2Collapsed = true;
            }
            catch (Exception ex)
            {
                Write_Trace("pictRestProgHide_Click :  " + ex.Message);
            }
        }

        /// <summary>
        /// Shows "Preparing file list..." (or its localized form) before real restore progress
        /// arrives. It resets rst_elapsed and the progress controls and starts the restore progress
        /// timer. Any exception is dropped silently.
        /// </summary>
        private void ShowRestDummyProg()
        {
            try
            {
                string sPreparingMessage = LocalizationUtility.GetLocalizationString("MSG_PREP_FILE_LIST");
                if (string.IsNullOrEmpty(sPreparingMessage))
                {
                    sPreparingMessage = "Preparing file list...";
                }
                lblRestFilePath.Text = sPreparingMessage;
                rst_elapsed.Reset();
                SetResetRestoreProgressctl(false);
                timer_RestoreProgress.Enabled = true;
            }
            catch
            {

            }

        }

        /// <summary>
        /// Calls from other threads are sent through Invoke to the UI thread. It returns early when
        /// the search list is visible and CheckforOperationandCancel returns false. Otherwise, only
        /// while a restore is running, it opens the full restore panel.
        /// </summary>
        private void ShowRestProgress()
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new ShowProgressDelegate(ShowRestProgress));
                }
                else
                {
                    if (listView_Search.Visible && CheckforOperationandCancel() == false)
                    {
                        return;
                    }
                    //Checking restore is running or not.
                    if (bRestoreIsRunning)
                    {
                        // Selecting the tab runs the tab change handler's restore case before the
                        // panel setup below.
                        tab_MainTabCntrl.SelectedTab = tab_MainTabCntrl.TabPages[1]; //setting current tab to restore tab

                        //Adding control
                        panelRestoreProg.Show();
                        ShowRestDummyProg();
                        panelRestoreProg.BringToFront();

                        //Hiding restore panel bottom
                        pnl_MainUI_ProgRest.Visible = false;

                        tab_MainTabCntrl.Invalidate();
                        // The second panel is opened and the splitter locked while progress is
                        // shown; pictRestProgHide_Click undoes both.
                        splitContainer2.Panel2Collapsed = false;
                        pnl_VersionHistory.Visible = false;
                        panelRestoreProg.Visible = true;
                        splitContainer2.IsSplitterFixed = true;
                        lblRestoreProg.ForeColor = Color.Black;
                        lblRestFilePath.ForeColor = Color.Black;
                        lblProgPercRest.ForeColor = Color.Black;
                        chkRestAutoPause.ForeColor = Color.Black;
                        lblRestTimeElapsed.ForeColor = Color.Black;
                        lblRestTimeLeft.ForeColor = Color.Black;

                        // Filling the dock makes the panel cover its whole container, so the Left
                        // and Top settings only take effect if the dock style is changed.
                        panelRestoreProg.Dock = DockStyle.Fill;
                        panelRestoreProg.Left = 0;
                        panelRestoreProg.Top = 0;

                        // Set only after the panel is shown: bShowRestProgressClicked becomes true
                        // and bShowProgressRecieved becomes false.
                        bShowRestProgressClicked = true;
                        bShowProgressRecieved = false;
                        Application.DoEvents();
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("Error in ShowRestProgress" + ex.Message);
            }

        }

        private void pic_ShowRestPrgs1_Click(object sender, EventArgs e)
        {
            try
            {
                ShowRestProgress();
            }
            catch (Exception ex)
            {
                Write_Trace("pic_ShowRestPrgs1_Click :  " + ex.Message);
            }
        }

        /// <summary>
        /// Sets the restore flags and shows the bottom restore strip directly, without starting any
        /// restore.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            bRestoreIsRunning = true;
            bRestoreShowProgreesPanel = true;
            pnl_MainUI_ProgRest.Visible = true;
        }
        /// <summary>
        /// Shows the login form. If it is already visible, only a "PrivateKey" request goes on to
        /// re-initialize it. A disposed form is replaced with a new Login. When the user is not
        /// logged in during installation, the backup visual cue is also shown.
        /// </summary>
        public void ShowLoginScreen(string strWinType, string encSet)
        {
            try
            {
                if(frmLogin.Visible == true)
                {
                    if(strWinType != "PrivateKey")
                    {
                        return;
                    }
                }
                if (frmLogin.IsDisposed == true)
                {
                    frmLogin = new Login();
                }
                if(UserDetails.GetUserDetailsObj().bLogedin == false)
                {
                    if (bIsInstallation)
                    {
                        objUtil.Write_Trace("Visual Cues : Conditions -> login" + UserDetails.GetUserDetailsObj().bLogedin.ToString());

                        ShowHideVisualImg(true, "backup",false);
                    }

                }

                frmLogin.InitialPanelSettings(strWinType, encSet);
                LoginLocation(frmLogin);
                frmLogin.Show();
                frmLogin.Activate();
            }
            catch (Exception ex)
            {
                GlobalOperation ObjGlobal = new GlobalOperation();
                Util ObjUtil = new Util(ObjGlobal.sLogPath, ObjGlobal.sEXEPath);
                ObjUtil.Write_Trace("Error in ShowLoginScreen. Reason: " + ex.ToString());
            }
        }

        /// <summary>
        /// Places the login form under the username arrow. x is arrow X + arrow width - form width
        /// + 80, and y is arrow Y + arrow height + 11. For example, an arrow at (500, 20) sized
        /// 16x16 with a 300-wide form gives (296, 47).
        /// </summary>
        public void LoginLocation(Form frmLogin)
        {
            try
            {
                Point pictTransferMenu = frmLogin.PointToScreen(pic_UsernameDownArrow.Location);
                pictTransferMenu = frmLogin.PointToClient(pictTransferMenu);
                frmLogin.Location = new Point(pictTransferMenu.X + pic_UsernameDownArrow.Width - frmLogin.Width + 80,
                            (pictTransferMenu.Y + pic_UsernameDownArrow.Height + 11));
            }
            catch (Exception ex)
            {
                Write_Trace("LoginLocation :  " + ex.Message);
            }
        }

        /// <summary>
        /// Rsync users refresh the quota through Clientutil's listing recalculation, while everyone
        /// else gets CalculateQuota(true).
        /// </summary>
        private void lbl_Quota_Click(object sender, EventArgs e)
        {
            // Quota recalculates on mouse click.
            if (Client.Utility.UserDetails.GetUserDetailsObj().bIsRsyncUser)
            {
                Clientutil objCUtil = new Clientutil();
                objCUtil.RecalculateListing("Quota");
            }
            else
            {
               CalculateQuota(true);
            }
        }
    }
}
