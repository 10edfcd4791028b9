/*
 * Runs the restore flow of the main window and the search-result actions around it. StartRestore
 * checks the service and reindex state, picks a restore-set file for the current mode (normal
 * selection, drag-and-drop or folder version), checks the destination, write permission and device
 * trust, and then passes the file to UIRestore.cont_Restore. WriteVersionFileToFile writes one
 * version entry into ListViewRestoreSet.txt, and StartRestore then uses that file. The static
 * flags bRestoreIsRunning and bRestoreShowProgreesPanel are shared state; many early exits clear
 * them so a later call is not blocked. The remaining handlers page search results through the
 * SearchRefIds and SearchPages lists, swap button images, run delete, empty-trash and
 * move-to-original actions, set the log filter span and refresh the restore tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using System.Management;
using System.Security;
using System.Linq;

using AdvanceBackup;

using BriveDor;
using TreeView.Controls.Tree;
using IDComponent;
using IDComponent.AppResource;
using Backup;
using Backup.Controls;
using Backup.Forms;
using Client.ClientEVSOperations;
using Client.TreeViews;
using Client.Utility;

using UserControls;
using IDComponent.Utility;
using ListViewItem = System.Windows.Forms.ListViewItem;
using AppResource = IDComponent.AppResource;
using UserControls.Utility;
using Client.Forms;

namespace Client.Forms
{
    /// <summary>
    /// Class Main_UI
    /// </summary>
    public partial class Main_UI : System.Windows.Forms.Form
    {
        /// <summary>
        /// otherRestore or isFromPutBack selects the list-view restore set instead of the
        /// tree-based one. version is passed unchanged to cont_Restore. Some early returns leave
        /// the running flags untouched, for example a cancelled browser dialog or a declined
        /// confirmation.
        /// </summary>
        private void StartRestore(bool otherRestore, string version, bool isFromPutBack = false)
        {
            GlobalOperation gOperation = new GlobalOperation();
            // This local Util shadows the form's objUtil field inside this method and is built
            // from the log path rather than the app path.
            Util objUtil = new Util(gOperation.sLogPath, gOperation.sEXEPath);
            // sRestoresetFile ends up holding the path of the file cont_Restore reads. The later
            // branches can overwrite it, so its last assignment wins.
            String sRestoresetFile = String.Empty;
            // Set once the user has picked a folder in m_LocalBrowser, so that the later step does
            // not try to create the text box path as a directory.
            bool restoreLocationChanged = false;
            bool isLocalRestore = false;

            try
            {
                // A stopped service is handed to HandleServiceStop, and nothing else runs. The
                // running flags are not changed on this path.
                if (IsServiceStopped())
                {
                    HandleServiceStop();
                    return;
                }

                // A restore starts only when none is running and reindexing has finished. The two
                // else branches at the end show which of those two conditions blocked it.
                if (!bRestoreIsRunning && m_OperComplete.IsReindexingComplete)
                {
                    #region new code
                    // Three modes are tested in order: normal restore, drag-and-drop restore and
                    // folder-version restore. If both mode flags are false, the normal branch
                    // runs. If bDoDragDropRestore is set, its branch wins even when
                    // bRestoreVersionClicked is also set.
                    if (!bDoDragDropRestore && bRestoreVersionClicked == false)
                    {
                        // An empty destination is filled before anything else. If the user is not
                        // restoring to the original location, the folder browser must supply one,
                        // and Cancel ends the call. Otherwise the app path is used as a
                        // placeholder.
                        if (String.IsNullOrEmpty(txtbox_RestoreDestination.Text.Trim()))
                        {
                            if (!chkRestoreOrigLoc.Checked)
                            {
                               
                                this.m_LocalBrowser.SetWindowType("restore");
                                if (m_LocalBrowser.ShowDialog() == DialogResult.Cancel)
                                {
                                    return;
                                }
                                restoreLocationChanged = true;
                            }
                            else
                            {
                                txtbox_RestoreDestination.Text = gOperation.sAppPath;
                            }
                        }
                        // A plain tree restore uses LocalRestoreSet.txt when the remote panel is
                        // visible and showing the local tree. Otherwise it uses the file name from
                        // the resource dictionary. Other-restore and put-back calls use
                        // ListViewRestoreSet.txt and take the local flag from bIsLocalBkp instead.
                        if (!otherRestore && !isFromPutBack)
                        {
                            isLocalRestore = this.IsLocalTreeview;
                            if (_treeView_Remote.Visible && IsLocalTreeview)
                            {
                                sRestoresetFile = gOperation.sAppPath + AppResource.AppConstants.IBCOMMON + "\\" + gOperation.sUsername + "\\LocalRestoreSet.txt";
                            }
                            else
                            {
                                sRestoresetFile = gOperation.sAppPath + AppResource.AppConstants.IBCOMMON + "\\" + gOperation.sUsername + "\\" + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("RestoresetFileName");
                            }
                        }
                        else
                        {
                            isLocalRestore = this.bIsLocalBkp;
                            sRestoresetFile = gOperation.sAppPath + AppResource.AppConstants.IBCOMMON + "\\" + gOperation.sUsername + "\\ListViewRestoreSet.txt";
                        }

                        // The block below runs when WriteDataToRestoreFile returns false or the
                        // version history list is on screen. In that case the selection is checked
                        // again and the restore set may be replaced.
                        if (!WriteDataToRestoreFile() || listview_VersionHistory.Visible)
                        {
                            var isSnapshotUser = false;
                            // On a dedup server the three ifs run in order, and a later one
                            // overrides an earlier one. Examples: otherRestore=false,
                            // isFromPutBack=true, IsTrashSearch=false gives true then false, so
                            // the result is false. The same call with IsTrashSearch=true stays
                            // true. otherRestore=true with IsTrashSearch=false gives true.
                            // otherRestore=true with IsTrashSearch=true stays false.
                            if (UtilDedup.Instance.IsDedupServer)
                            {
                                if (!otherRestore && isFromPutBack)
                                    isSnapshotUser = true;

                                if (!otherRestore && (!IsTrashSearch))
                                    isSnapshotUser = false;

                                if (otherRestore && (!IsTrashSearch))
                                    isSnapshotUser = true;
                            }
                            else
                            {
                                // Without dedup, the snapshot/version path is taken exactly when
                                // the version history list is visible.
                                isSnapshotUser = listview_VersionHistory.Visible;
                            }
                            // Version or snapshot path. The chosen version entry is written first,
                            // then the tree is unchecked and the selection is checked, and finally
                            // the restore set points at ListViewRestoreSet.txt.
                            if (isSnapshotUser || listview_VersionHistory.Visible)
                            {
                                WriteVersionFileToFile();
                                // Tree checks are cleared from the first child of the root, except
                                // for application type 4 and during trash or snapshot searches, so
                                // the tree selection does not mix with the version entry.
                                if (TVControl != null && UserDetails.IDRIVEAPPLICATION != 4 && !IsTrashSearch && !IsSnapshotSearch)
                                {
                                    TVControl.UnCheckAll(_treeView_Remote.Root.Children[0]);
                                }

                                // In search view the bottom panel collapses. If no row is checked
                                // and there is no version file name, the user sees the
                                // not-selected message and the flags and the original-location box
                                // are reset.
                                if (this.listView_Search.Visible)
                                {
                                    splitContainer2.Panel2Collapsed = true;

                                    if (listView_Search.m_ListViewControl.CheckedItems.Count == 0 && String.IsNullOrEmpty(m_VersionFileName))
                                    {
                                        ShowNotSelected(Util.MessageBoxOperation.restore);
                                        chkRestoreOrigLoc.Checked = false;
                                        Main_UI.bRestoreIsRunning = false;
                                        bRestoreShowProgreesPanel = false;

                                        return;

                                    }
                                }
                                else if (IsSnapshotSearch)
                                {
                                    if (_treeView_Remote.Visible)
                                    {
                                        if (_treeView_Remote.Root != null)
                                        {
                                            if (Sch_LV_Restoreset.Items.Count == 0)
                                            {
                                                ShowNotSelected(Util.MessageBoxOperation.restore);
                                                chkRestoreOrigLoc.Checked = false;
                                                Main_UI.bRestoreIsRunning = false;
                                                bRestoreShowProgreesPanel = false;

                                                return;
                                            }
                                        }
                                    }
                                }
                                else
                                {

                                    // Neither search nor snapshot view is shown, so the version
                                    // history panel is hidden before the restore runs.
                                    pnl_VersionHistory.Visible = false;
                                    splitContainer2.Panel2Collapsed = true;
                                }
                                // This assignment replaces the file chosen at the top of the
                                // normal branch for every case that reaches this point.
                                sRestoresetFile = gOperation.sAppPath + AppResource.AppConstants.IBCOMMON + "\\" + gOperation.sUsername + "\\ListViewRestoreSet.txt";
                            }
                            else
                            {
                                // Tree path. The restore goes on only if the remote tree is
                                // visible, has a root, and the root's first child has children
                                // that are not all unchecked. A partial or full check passes.
                                if (_treeView_Remote.Visible)
                                {
                                    if (_treeView_Remote.Root != null)
                                    {
                                        if (_treeView_Remote.Root.Children.Count > 0)
                                        {
                                            if (_treeView_Remote.Root.Children[0].Children.Count > 0)
                                            {
                                                // An Unchecked top node means nothing is selected.
                                                // The user is told so, and both the flags and the
                                                // original-location box are reset.
                                                if ((_treeView_Remote.Root.Children[0].Tag as BaseItem).IsChecked == CheckState.Unchecked)
                                                {
                                                    chkRestoreOrigLoc.Checked = false;
                                                    Main_UI.bRestoreIsRunning = false;
                                                    bRestoreShowProgreesPanel = false;
                                                    ShowNotSelected(Util.MessageBoxOperation.restore);

                                                    return;
                                                }
                                                // Same file rule as at the top of the branch, and
                                                // the remote tree is already known to be visible
                                                // here.
                                                if (IsLocalTreeview)
                                                {
                                                    sRestoresetFile = gOperation.sAppPath + AppResource.AppConstants.IBCOMMON + "\\" + gOperation.sUsername + "\\LocalRestoreSet.txt";
                                                }
                                                else
                                                {
                                                    sRestoresetFile = gOperation.sAppPath + AppResource.AppConstants.IBCOMMON + "\\" + gOperation.sUsername + "\\" + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("RestoresetFileName");
                                                }
                                            }
                                            else
                                            {
                                                // The top node has no children, so there is nothing
                                                // to restore. The user gets the not-selected
                                                // message.
                                                Main_UI.bRestoreIsRunning = false;
                                                bRestoreShowProgreesPanel = false;
                                                ShowNotSelected(Util.MessageBoxOperation.restore);
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            // A root with no children, or a missing root, aborts
                                            // silently without any message.
                                            Main_UI.bRestoreIsRunning = false;
                                            bRestoreShowProgreesPanel = false;
                                            return;
                                        }

                                    }
                                    else
                                    {
                                        Main_UI.bRestoreIsRunning = false;
                                        bRestoreShowProgreesPanel = false;
                                        return;
                                    }
                                }
                                else
                                {
                                    // The remote tree is hidden, so nothing can be selected from
                                    // it. The user gets the not-selected message and the flags are
                                    // cleared.
                                    ShowNotSelected(Util.MessageBoxOperation.restore);
                                    Main_UI.bRestoreIsRunning = false;
                                    bRestoreShowProgreesPanel = false;
                                    return;
                                }
                            }
                        }

                        // Write permission is checked only for a custom, non-empty destination.
                        // Restoring to the original location skips this check.
                        if (!chkRestoreOrigLoc.Checked && !String.IsNullOrEmpty(txtbox_RestoreDestination.Text) && !CheckForPermission(txtbox_RestoreDestination.Text.Trim()))
                        {
                            UserControls.MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_RST_WRITE_PER_DENIED"), txtbox_RestoreDestination.Text));
                            Main_UI.bRestoreIsRunning = false;
                            bRestoreShowProgreesPanel = false;
                            return;
                        }
                        // Restores from the remote tree need a trusted device; the local tree
                        // skips this. A failed or declined check clears the flags and stops.
                        if (!IsLocalTreeview)
                        {
                            if (!IstrustedDevice())
                            {
                                Main_UI.bRestoreIsRunning = false;
                                bRestoreShowProgreesPanel = false;
                                return;
                            }
                        }

                        // The user confirms the destination only when RestoreDestination.txt is
                        // absent from the log path and the destination panel is shown. Answering
                        // No returns without clearing the running flags.
                        if (!File.Exists(gOperation.sLogPath + AppConstants.IBCOMMON + "\\RestoreDestination.txt") && pnl_RestoreDestSelect.Visible)
                        {
                            if (UserControls.MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_SELECTEDFORRESTORE"), this.txtbox_RestoreDestination.Text), "", UserControls.MessageBoxFormButtons.YesNo) == DialogResult.No)
                            {
                                return;
                            }
                        }

                        string value = "";
                        // The RESTORELOC setting is read from the INI file under the log path. A
                        // value of "1" means the destination is asked for on every restore.
                        objUtil.ReadUserProfile(gOperation.sLogPath + AppConstants.IBCOMMON + "\\", AppConstants.IBWINIDRIVEINI,
                                 AppConstants.ELMERAIDRIVE, "RESTORELOC", ref value);

                        // With RESTORELOC "1" and a custom destination, the browser opens again
                        // even if a folder was already chosen. Cancel clears the flags.
                        if (value.Trim() == "1" && !chkRestoreOrigLoc.Checked)
                        {
                            m_LocalBrowser.SetWindowType("restore");
                            if (m_LocalBrowser.ShowDialog() == DialogResult.Cancel)
                            {
                                Main_UI.bRestoreIsRunning = false;
                                bRestoreShowProgreesPanel = false;
                                return;
                            }
                        }
                        else
                        {
                            // Otherwise a missing destination is created, unless the user just
                            // picked it in the browser. If creation fails, only a custom
                            // destination aborts with a message. When restoring to the original
                            // location the failure is ignored.
                            if (!Directory.Exists(txtbox_RestoreDestination.Text) && !restoreLocationChanged)
                            {
                                try
                                {
                                    System.IO.Directory.CreateDirectory(txtbox_RestoreDestination.Text);
                                }
                                catch
                                {
                                    if (!chkRestoreOrigLoc.Checked)
                                    {
                                        UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_RESTOP_REASON_NO_DEST"));
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    else if (bDoDragDropRestore)
                    {
                        // Drag-and-drop restores check only device trust. Destination, permission
                        // and RESTORELOC are not checked here, and DragDropRestoreSet.txt is the
                        // restore set.
                        if (!IsLocalTreeview)
                        {
                            if (!IstrustedDevice())
                            {
                                Main_UI.bRestoreIsRunning = false;
                                bRestoreShowProgreesPanel = false;
                                return;
                            }
                        }
                        isLocalRestore = this.IsLocalTreeview;
                        sRestoresetFile = gOperation.sAppPath + AppResource.AppConstants.IBCOMMON + "\\" + gOperation.sUsername + "\\DragDropRestoreSet.txt";
                    }
                    else if (bRestoreVersionClicked)
                    {
                        // Folder-version restore. bRestoreVersionClicked is cleared only after the
                        // trust check passes, so a failed check leaves it set for the next call.
                        isLocalRestore = this.IsLocalTreeview;
                        if (!IsLocalTreeview)
                        {
                            if (!IstrustedDevice())
                            {
                                Main_UI.bRestoreIsRunning = false;
                                bRestoreShowProgreesPanel = false;
                                return;
                            }
                        }
                        bRestoreVersionClicked = false;
                        // The selected node's path is wrapped in backslashes and then passed
                        // through ConvertToUnixPath. For example, Docs\Work first becomes
                        // \Docs\Work\.
                        string sSelectedFilePath = (_treeView_Remote.SelectedNode.Tag as BaseItem).ItemPath;
                        if (!sSelectedFilePath.StartsWith("\\"))
                        {
                            sSelectedFilePath = "\\" + sSelectedFilePath;
                        }
                        if (!sSelectedFilePath.EndsWith("\\"))
                        {
                            sSelectedFilePath = sSelectedFilePath + "\\";
                        }
                        sSelectedFilePath = IDComponent.Utility.Util.ConvertToUnixPath(sSelectedFilePath);
                        // The single normalised path is written as the whole of
                        // FolderVersionRestoreSet.txt in Unicode encoding, and that file becomes
                        // the restore set.
                        objUtil.WriteFile(gOperation.sAppPath + AppResource.AppConstants.IBCOMMON + "\\" + gOperation.sUsername + "\\", "FolderVersionRestoreSet.txt", sSelectedFilePath, Encoding.Unicode);
                        sRestoresetFile = gOperation.sAppPath + AppResource.AppConstants.IBCOMMON + "\\" + gOperation.sUsername + "\\FolderVersionRestoreSet.txt";
                        string result = "";
                        objUtil.ReadUserProfile(gOperation.sLogPath + AppConstants.IBCOMMON + "\\", AppConstants.IBWINIDRIVEINI,
                        AppConstants.ELMERAIDRIVE, "RESTORELOC", ref result);

                        // Unlike the normal branch, RESTORELOC "1" opens the browser whatever the
                        // original-location box says. A failure to create the directory always
                        // aborts, and the flags are not cleared.
                        if (result.Trim() == "1")
                        {
                            m_LocalBrowser.SetWindowType("restore");
                            if (m_LocalBrowser.ShowDialog() == DialogResult.Cancel)
                            {
                                Main_UI.bRestoreIsRunning = false;
                                bRestoreShowProgreesPanel = false;
                                return;
                            }
                        }
                        else
                        {
                            if (!Directory.Exists(txtbox_RestoreDestination.Text))
                            {
                                try
                                {
                                    System.IO.Directory.CreateDirectory(txtbox_RestoreDestination.Text);
                                }
                                catch
                                {
                                    UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_RESTOP_REASON_NO_DEST"));
                                    return;
                                }
                            }
                        }
                    }

                    // Restoring to the original location needs a confirmation from
                    // m_RestoreOrigLoc. The answer is written to the INI file under the app path
                    // as RestoreOrigLoc "0" or "1".
                    if (chkRestoreOrigLoc.Checked)
                    {
                        btnRestoreNow_MainUI_Rstfrm.Enabled = false;
                        btnRestoreNow_MainUI_Rstfrm.Enabled = true;
                        btnRestoreNow_MainUI_Rstfrm.Enabled = false;
                        // On No the box is unchecked and "0" is stored, but only when the dialog
                        // was not opened from the restore button. The button is enabled again and
                        // the restore stops.
                        if (m_RestoreOrigLoc.ShowDialog() == DialogResult.No)
                        {
                            if (!m_RestoreOrigLoc.IsFromRestoreButton)
                            {
                                chkRestoreOrigLoc.Checked = false;
                            objUtil.WriteUserProfile(gOperation.sAppPath + AppResource.AppConstants.IBCOMMON + "\\", AppConstants.IBWINIDRIVEINI,
                                AppConstants.ELMERAIDRIVE, "RestoreOrigLoc", "0");
                            }
                            btnRestoreNow_MainUI_Rstfrm.Enabled = true;
                            this.Refresh();
                            return;
                        }
                        else
                        {
                            objUtil.WriteUserProfile(gOperation.sAppPath + AppResource.AppConstants.IBCOMMON + "\\", AppConstants.IBWINIDRIVEINI,
                            AppConstants.ELMERAIDRIVE, "RestoreOrigLoc", "1");
                            btnRestoreNow_MainUI_Rstfrm.Enabled = true;
                            this.Refresh();
                        }
                    }

                    // The progress panel is prepared before the restore starts. Any earlier
                    // transfer display is stopped, and the dummy progress and percentage label
                    // return to zero.
                    pnl_MainUI_ProgRest.Visible = true;
                    pict_VisualSyncExp.Hide();
                    StopRestoreTransfer(false);
                    RESTORE_DUMMY_PROGRESS = 0;
                    lbl_RestPercDispaly.Text = "0%";

                    #endregion new code
                    // UIRestore gets the window handle as a 64-bit value together with objGlobal.
                    // Its ViewLog event goes to m_Restore_ViewLog, which marshals onto the UI
                    // thread.
                    UIRestore m_Restore = new UIRestore(this.Handle.ToInt64(), objGlobal);
                    m_Restore.ViewLog += new Client.ClientEVSOperations.UIRestore.ShowLogHandler(this.m_Restore_ViewLog);
                    // The flags are raised before cont_Restore is called, and the
                    // original-location box is locked while the restore runs.
                    Main_UI.bRestoreIsRunning = true;
                    bRestoreShowProgreesPanel = true;
                    chkRestoreOrigLoc.Enabled = false;
                    // deviceId is null when the selected combo entry is not a ComboBoxItemDeviceID
                    // or nothing is selected.
                    var deviceId = cmbbox_DeviceList.SelectedItem as ComboBoxItemDeviceID;

                    // On a dedup server the call needs a selected device. With no device selected,
                    // nothing is started and the running flags are cleared. Snapshot searches pass
                    // isLocalRestore as false along with the snapshot date range.
                    if (UtilDedup.Instance.IsDedupServer)
                    {
                        if (deviceId != null)
                        {
                            if (this.IsSnapshotSearch)
                            {
                                m_Restore.cont_Restore(otherRestore, sRestoresetFile, version, false, isTrashRestoreClicked, this.IsSnapshotSearch, deviceId.DeviceID, new GlobalType.SnapshotDetail() { startDate = SnapShotStartDate, endDate = SnapShotEndDate });
                            }
                            else
                            {
                                m_Restore.cont_Restore(otherRestore, sRestoresetFile, version, isLocalRestore, isTrashRestoreClicked, this.IsSnapshotSearch, deviceId.DeviceID, null);
                            }
                        }
                        else
                        {
                            Main_UI.bRestoreIsRunning = false;
                            bRestoreShowProgreesPanel = false;
                        }

                    }
                    else
                    {
                        // Without dedup, the snapshot flag is false, the device id is empty and no
                        // snapshot detail is passed.
                        m_Restore.cont_Restore(otherRestore, sRestoresetFile, version, isLocalRestore, isTrashRestoreClicked, false, "", null);
                    }
                    // The trash flag is reset after every dispatch attempt, including the dedup
                    // case with no device, so the next restore is not treated as a trash restore.
                    isTrashRestoreClicked = false;
                }
                else if (m_OperComplete.IsReindexingComplete)
                {
                    // Reindexing is complete here, so the block came from a restore that is
                    // already running.
                    UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_RESTOREINSTANCE"), "", UserControls.MessageBoxFormButtons.OK);
                }
                else
                {
                    UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REINDEXINGUNDERWAY"), "", UserControls.MessageBoxFormButtons.OK);
                }
            }
            catch (Exception ex)
            {
                // Any exception is only traced, with no message to the user, and the flags are
                // cleared so a new restore can start.
                Write_Trace("StartRestore :  " + ex.Message);
                Main_UI.bRestoreIsRunning = false;
                bRestoreShowProgreesPanel = false;
            }
        }
      
        /// <summary>
        /// Returns true at once when the static Util.IS_WHITELISTED flag is set, so trust is asked
        /// for at most once while the flag holds. Otherwise an OTP is sent and the trust window is
        /// shown. Only a successful validation sets the flag and returns true. An OTP send failure
        /// shows a message, and any exception is traced through the objUtil field. Both give false.
        /// </summary>
        private bool IstrustedDevice()
        {
            try
            {
                if (!Util.IS_WHITELISTED)
                {
                    Backup.Forms.TrustComputerWnd trustWnd = new Backup.Forms.TrustComputerWnd();
                    // The dialog is shown only when SendOtp reports success. Otherwise the generic
                    // failure message below is shown.
                    bool isSuccess = trustWnd.SendOtp(false);
                    if (isSuccess) {
                        trustWnd.ShowDialog();
                        // The user closing the dialog without validating returns false without any
                        // message.
                        if (trustWnd.validationSucess)
                        {
                            Util.IS_WHITELISTED = true;
                            return true;
                        }else
                        {
                            return false;
                        }
                    }
                    UserControls.MessageBoxForm.Show("Failed to continue with restore. Try again.", "", UserControls.MessageBoxFormButtons.OK);
                    return false;
                    
                }
                else
                {
                    return true;
                }

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("error in IstrustedDevice: " + ex);
                return false;
            }
        }

        private void m_Restore_RestStatChanged(string status)
        {
        }

        /// <summary>
        /// Invoke runs ShowLog on the thread that owns the form's handle and blocks the caller
        /// until it finishes.
        /// </summary>
        private void m_Restore_ViewLog()
        {
            this.Invoke(new ViewLog(ShowLog));
        }

        /// <summary>
        /// Method to write Version version information file to file
        /// </summary>
        private void WriteVersionFileToFile()
        {
            // Builds one line in the form name_IBVERnnn:size and writes it as the whole of
            // ListViewRestoreSet.txt, which StartRestore then uses as the restore set.
            GlobalOperation gOperation = new GlobalOperation();
            Util objUtil = new Util(gOperation.sAppPath, gOperation.sEXEPath);
            String sWriteToRestoreSetFile = "";
            String sVersionFileName = "";
            String sVersionNo = "";
            try
            {
                // Tree view with a known version file. The version number comes from the selected
                // history row, padded to three digits. For example, a first column of "7" becomes
                // "007", and "1234" stays as it is.
                if (m_VersionFileName != null && _treeView_Remote.Visible)
                {
                    sVersionFileName = m_VersionFileName;
                    if (listview_VersionHistory.m_ListViewControl.SelectedItems.Count == 0)
                    {
                        // With no history row selected, version 001 is used. The size is read
                        // from the history row for that version.
                        sVersionNo = "001";
                    }
                    else
                    {
                        // Example: m_VersionFileName /Docs/a.txt with row "12" selected gives
                        // /Docs/a.txt_IBVER012: followed by the size from GetProperBytes.
                        sVersionNo = listview_VersionHistory.m_ListViewControl.SelectedItems[0].SubItems[0].Text.PadLeft(3, '0');
                    }
                    // With no selection, the row whose padded first column equals "001" supplies
                    // the size. If no such row exists, nothing is written.
                    ListViewItem versionItem = listview_VersionHistory.m_ListViewControl.SelectedItems.Count == 0
                        ? listview_VersionHistory.m_ListViewControl.Items.Cast<ListViewItem>().FirstOrDefault(i => i.SubItems[0].Text.PadLeft(3, '0') == sVersionNo)
                        : listview_VersionHistory.m_ListViewControl.SelectedItems[0];
                    if (versionItem != null)
                        sWriteToRestoreSetFile = (sVersionFileName + "_IBVER" + sVersionNo + ":" + Util.GetProperBytes(versionItem.SubItems[1].Text));
                }
                else if (listview_VersionHistory.m_ListViewControl.SelectedItems[0] != null && m_VersionFileName != null)
                {
                    // In this branch the size text is written as the row shows it, without
                    // GetProperBytes. With no row selected, indexing SelectedItems[0] throws, and
                    // the catch below only traces it.
                    sVersionNo = listview_VersionHistory.m_ListViewControl.SelectedItems[0].SubItems[0].Text.PadLeft(3, '0');
                    sWriteToRestoreSetFile = (m_VersionFileName + "_IBVER" + sVersionNo + ":" + listview_VersionHistory.m_ListViewControl.SelectedItems[0].SubItems[1].Text);
                }
                // Nothing is written when no entry was built. The per-user folder is created if
                // needed and any old file is deleted first.
                if (sWriteToRestoreSetFile != "")
                {
                    if (!Directory.Exists(gOperation.sAppPath + "\\" + AppConstants.IBCOMMON + "\\" + gOperation.sUsername))
                        Directory.CreateDirectory(gOperation.sAppPath + "\\" + AppConstants.IBCOMMON + "\\" + gOperation.sUsername);

                    if (File.Exists(gOperation.sAppPath + "\\" + AppConstants.IBCOMMON + "\\" + gOperation.sUsername + "\\ListViewRestoreSet.txt"))
                        Util.Delete(false, gOperation.sAppPath + "\\" + AppConstants.IBCOMMON + "\\" + gOperation.sUsername + "\\ListViewRestoreSet.txt");

                    // Every backslash becomes a forward slash, including any inside the version
                    // file name, and the file is written as Unicode.
                    File.WriteAllText(gOperation.sAppPath + "\\" + AppConstants.IBCOMMON + "\\" + gOperation.sUsername + "\\ListViewRestoreSet.txt",
                       sWriteToRestoreSetFile.Replace("\\", "/"), Encoding.Unicode);

                }
            }
            catch (Exception e)
            {
                Write_Trace("WriteVersionFileToFile :  " + e.Message);
            }
        }
        /// <summary>
        /// Loading the log tree only reapplies the current filter selection so m_LogFilterDays is
        /// set.
        /// </summary>
        private void treeview_Log_Load(object sender, EventArgs e)
        {
            GlobalOperation gOperation = new GlobalOperation();
            try
            {
                this.FilterLogFiles_SelectedIndexChanged(sender, e);
            }
            catch (Exception ex)
            {
                Write_Trace("treeview_Log_Load: " + ex.ToString());
            }
        }
        private void FilterLogFiles_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Maps the filter index to a span in days: 0→7, 1→14, 2→31, 3→90. Any other index,
                // including -1 when nothing is selected, falls back to 7.
                switch (FilterLogFiles.SelectedIndex)
                {
                    case 0:
                        m_LogFilterDays = 7;
                        break;
                    case 1:
                        m_LogFilterDays = 14;
                        break;
                    case 2:
                        m_LogFilterDays = 31;
                        break;
                    case 3:
                        m_LogFilterDays = 90;
                        break;
                    default:
                        m_LogFilterDays = 7;
                        break;
                }
            }
            catch (Exception ex)
            {
                Write_Trace("FilterLogFiles_SelectedIndexChanged: " + ex.ToString());
            }
        }

        /// <summary>
        /// Performs backup searching of next Page based on the user interactions.
        /// </summary>

        private void pictSearchNext_Click(object sender, System.EventArgs e)
        {
            try
            {
                // SearchStartCount is stored as text, so it is parsed, incremented and turned back
                // into text. For example, "1" becomes "2".
                SearchStartCount = (Convert.ToInt32(SearchStartCount) + 1).ToString();
                pictSearchNext.Image = Backup.Properties.Resources.search_next_nor;
                // bool.Parse accepts only true or false text. Any other resource value throws, and
                // the catch below traces it.
                this.pnl_SearchPage.Visible = bool.Parse(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("PnlSearchPageVisible"));

                // A path starting with /My Account keeps its first slash and loses the ten
                // characters of My Account after it. For example, /My Account/Docs becomes //Docs.
                if (m_SreachPath.IndexOf("/My Account") == 0)
                    m_SreachPath = m_SreachPath.Remove(1, "My Account".Length);

                // For application types 2 and 3, or a local backup, a leading /My Device is
                // removed along with its slash. For example, /My Device/C/x becomes /C/x. After
                // that, both branches build the same Search call.
                if ((Client.Utility.UserDetails.IDRIVEAPPLICATION == 2 ||
                     Client.Utility.UserDetails.IDRIVEAPPLICATION == 3) || bIsLocalBkp == true)
                {
                    if (m_SreachPath.IndexOf("/My Device") == 0)
                        m_SreachPath = m_SreachPath.Remove(0, "/My Device".Length);

                    // The next page is requested with the last entry of SearchRefIds and direction
                    // 1, and results go into listView_Search.
                    Client.ClientEVSOperations.Search obj_Search = new Client.ClientEVSOperations.Search(this.SearchBar.m_RoundTextbox.Text, m_SreachPath, SearchRefIds[SearchRefIds.Count - 1], ref this.listView_Search, 1, IsTrashSearch, objGlobal);
                    obj_Search.cont_Search(bIsLocalBkp);
                }
                else
                {
                    Client.ClientEVSOperations.Search obj_Search = new Client.ClientEVSOperations.Search(this.SearchBar.m_RoundTextbox.Text, m_SreachPath, SearchRefIds[SearchRefIds.Count - 1], ref this.listView_Search, 1, IsTrashSearch, objGlobal);
                    obj_Search.cont_Search(bIsLocalBkp);
                }

                // A forward step always makes a previous page possible, so Prev is enabled.
                pictSearchPrev.Enabled = true;
            }
            catch (Exception ex)
            {
                Write_Trace("pictSearchNext_Click :  " + ex.Message);
            }
        }

        /// <summary>
        /// Performs backup searching of previous Page based on the user interactions.
        /// </summary>
        private void pictSearchPrev_Click(object sender, System.EventArgs e)
        {
            try
            {
                pictSearchPrev.Image= Backup.Properties.Resources.search_prev_nor;

                if (m_SreachPath.IndexOf("/My Account") == 0)
                    m_SreachPath = m_SreachPath.Remove(1, "My Account".Length);

                // Moving back drops the newest entry from both page lists, but only when at least
                // two pages exist.
                if (Main_UI.SearchPages.Count >= 2)
                {
                    Main_UI.SearchRefIds.RemoveAt(SearchRefIds.Count - 1);
                    Main_UI.SearchPages.RemoveAt(SearchPages.Count - 1);
                }

                // The search runs only if two or more reference ids remain, using the
                // second-to-last one with direction 0. Example: [a,b,c] is trimmed to [a,b] and
                // the search uses a. [a,b] is trimmed to [a] and no search runs.
                if (Main_UI.SearchRefIds.Count >= 2)
                {
                    this.pnl_SearchPage.Visible = bool.Parse(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("PnlSearchPageVisible"));
                    if ((Client.Utility.UserDetails.IDRIVEAPPLICATION == 2 ||
                         Client.Utility.UserDetails.IDRIVEAPPLICATION == 3) || bIsLocalBkp == true)
                    {
                        if (m_SreachPath.IndexOf("/My Device") == 0)
                            m_SreachPath = m_SreachPath.Remove(0, "/My Device".Length);

                        Client.ClientEVSOperations.Search obj_Search = new Client.ClientEVSOperations.Search(this.SearchBar.m_RoundTextbox.Text, m_SreachPath, SearchRefIds[SearchRefIds.Count - 2], ref this.listView_Search, 0, IsTrashSearch, objGlobal);
                        obj_Search.cont_Search(bIsLocalBkp);
                    }
                    else
                    {
                        Client.ClientEVSOperations.Search obj_Search = new Client.ClientEVSOperations.Search(this.SearchBar.m_RoundTextbox.Text, m_SreachPath, SearchRefIds[SearchRefIds.Count - 2], ref this.listView_Search, 0, IsTrashSearch, objGlobal);
                        obj_Search.cont_Search(bIsLocalBkp);
                    }
                }
                // Going back always makes a next page available again.
                pictSearchNext.Enabled = true;
            }
            catch (Exception ex)
            {
                Write_Trace("pictSearchPrev_Click :  " + ex.Message);
            }
        }

        private void pictSearchNext_EnabledChanged(object sender, System.EventArgs e)
        {
            // Enabled state only picks between the normal and the disabled image.
            if (pictSearchNext.Enabled == false)
            {
                pictSearchNext.Image = Backup.Properties.Resources.search_next_dis;
            }
            else
            {
                pictSearchNext.Image = Backup.Properties.Resources.search_next_nor;
            }
        }

        private void pictSearchPrev_EnabledChanged(object sender, System.EventArgs e)
        {
            if (pictSearchPrev.Enabled == false)
            {
                pictSearchPrev.Image = Backup.Properties.Resources.search_prev_dis;
            }
            else
            {
                pictSearchPrev.Image = Backup.Properties.Resources.search_prev_nor;
            }
        }

        /// <summary>
        /// Method to handle clicks in delete button in the search result interface
        /// </summary>
        private void DeleteClickFromRestoreSerachResultTabHeader(object sender, System.EventArgs e)
        {
            try
            {
                // Deletes the rows checked in the search list. The second argument is false, and
                // the local-backup flag passes the current mode.
                EVSDelete objBackupSearchSetDeletion = new EVSDelete(ref listView_Search, false, objGlobal, bIsLocalBkp);
                objBackupSearchSetDeletion.cont_Delete();
            }
            catch (Exception ex)
            {
                Write_Trace("DeleteClickFromRestoreSerachResultTabHeader :  " + ex.Message);
            }
        }

        /// <summary>
        /// Method to handle clicks in delete forever button in the search result interface
        /// </summary>
        private void TrashDeleteClick(object sender, System.EventArgs e)
        {
            try
            {
                // Dedup servers and optimized databases empty the trash through the remote tree.
                // Others delete permanently from the search list with the trash flag set to true.
                if (UtilDedup.Instance.IsDedupServer || UserDetails.IsOptimizedDB)
                {
                    EVSEmptyTrash objBackupSearchTrashDeletion1 = new EVSEmptyTrash(ref this._treeView_Remote, true, objGlobal, false);
                    objBackupSearchTrashDeletion1.ExecuteEmptyTrash();
                }
                else
                {
                    EVSDelete objBackupSearchTrashDeletion = new EVSDelete(ref listView_Search, true, objGlobal, false);
                    objBackupSearchTrashDeletion.cont_Delete();
                }
            }
            catch (Exception ex)
            {
                Write_Trace("pictureBox4_Click :  " + ex.Message);
            }
        }
        /// <summary>
        /// Method to handle clicks in move to original button in the search result interface
        /// </summary>
        private void MoveToOriginalClick(object sender, System.EventArgs e)
        {
            try
            {
                EVSMoveToOriginal obj_MTO;
                // Uses objUtil.IsOptimizedDB for the current user here, whereas the trash handler
                // reads UserDetails.IsOptimizedDB. Dedup or optimized users restore from the
                // remote tree, others from the search list.
                if (UtilDedup.Instance.IsDedupServer || objUtil.IsOptimizedDB(UserDetails.GetUserDetailsObj().sUsername))
                {
                    obj_MTO = new EVSMoveToOriginal(ref this._treeView_Remote, objGlobal, true);
                }
                else
                {
                    obj_MTO = new EVSMoveToOriginal(ref this.listView_Search, objGlobal);
                }
                obj_MTO.cont_MTO();
            }
            catch (Exception ex)
            {
                Write_Trace("pictureBox3_Click :  " + ex.Message);
            }
        }

        /// <summary>
        /// Method to handle clicks in the Refresh button in search result interface
        /// </summary>
        private void RefreshClickFromRestoreTabHeader(object sender, System.EventArgs e)
        {
            try
            {
                // Rsync users with a populated tree get a plain tree refresh from the first child
                // of the root, and m_bRefreshRemoteTree is cleared.
                if (this._treeView_Remote.Root.Children.Count > 0 && UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    Write_Trace("[Restore] Children count is greater than zero");
                    this._treeView_Remote.SelectedNode = this._treeView_Remote.Root.Children[0];
                    RefreshTree(this._treeView_Remote);
                    Main_UI.m_bRefreshRemoteTree = false;
                }
                else
                {
                    // On a dedup server bRefreshLock blocks repeated refreshes. This method only
                    // sets the lock, so later clicks return early while it stays set.
                    if (UtilDedup.Instance.IsDedupServer)
                    {
                        if (bRefreshLock)
                        { 
                            return;
                        }
                        bRefreshLock = true;
                    }

                    Write_Trace("[Restore]Refresh from restore tab header clicked");
                    if (IsLocalTreeview)
                    {
                        // The drive combo is rebuilt from the logical drives with the trailing
                        // colon and backslash removed. For example, C:\ becomes C.
                        string[] arrDrives = Environment.GetLogicalDrives();

                        cmbbox_drivelist.Items.Clear();
                        foreach (string sDrive in arrDrives)
                            cmbbox_drivelist.Items.Add(sDrive.TrimEnd(new char[] { '\\', ':' }));

                        string devicetype = "";
                        // The PortableDrive INI value chooses the preferred drive. When it is
                        // empty, the letter of the system directory's root is used, for example C
                        // from C:\Windows\system32.
                        objUtil.ReadUserProfile(UserDetails.GetUserDetailsObj().sAppPath + AppResource.AppConstants.IBCOMMON + "\\",
                            AppConstants.IBWINIDRIVEINI, AppConstants.ELMERAIDRIVE, "PortableDrive", ref devicetype);
                        string portableDriveLetter = string.Empty;
                        if (string.IsNullOrEmpty(devicetype))
                        {
                            devicetype = System.IO.Path.GetPathRoot(Environment.SystemDirectory)[0].ToString();
                        }

                        var portableDrive = new DriveInfo(devicetype);
                        // The preferred drive is selected only if it is listed and ready.
                        // Otherwise the system drive is selected.
                        if (cmbbox_drivelist.Items.Contains(devicetype) && portableDrive.IsReady)
                        {
                            cmbbox_drivelist.SelectedIndex = cmbbox_drivelist.Items.IndexOf(devicetype);
                        }
                        else
                        {
                            cmbbox_drivelist.SelectedIndex = cmbbox_drivelist.Items.IndexOf(System.IO.Path.GetPathRoot(Environment.SystemDirectory)[0].ToString());
                        }
                    }
                    try
                    {
                        // The device list reload runs after the drive list. Errors inside it are
                        // caught here so the tooltip is still hidden.
                        ShowProcessing(true, "Getting Device List");
                        pictRefreshDeviceList_Click(null, null);
                    }
                    catch (Exception ex)
                    {
                    }
                    pic_RefreshTooltip.Hide();
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
