/*
 * Handlers on the main window that end running operations, talk to the background service over
 * TCP, drive drag-and-drop restore, sort and expand the tree views, and edit the restore set list.
 * EndBackupRestore stops each running kind of operation by writing marker files and calling its
 * end routine. Drag-and-drop restore is a three-step path: ItemDrag sets bIsDragDropRestore and
 * starts a shell drag of an empty temp file. MouseLeave, while that flag is set, arms Drivewatcher
 * and writes the selected remote path to DragDropRestoreSet.txt.
 * WatcherSystem_StartDragDropRestore then takes the drop target and starts the restore. Column
 * sorting recurses through the tree and keeps folders ahead of files.
 */
using Backup;
using Backup.Controls;
using Backup.Forms;
using IDComponent;
using IDComponent.TCP;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using TreeView.Controls.Tree;
using UserControls;
using AdvanceBackup;
using IDComponent.Utility;
using IDComponent.AppResource;
using CircularProgressBar;
using Client.TreeViews;
using Client.Utility;
using Newtonsoft.Json;
using System.Data;
using System.Web;

namespace Client.Forms
{
    public partial class Main_UI : Form
    {
        #region Methods

        /// <summary>
        /// Stops every operation that is currently flagged as running, so the steps below are
        /// independent checks rather than alternatives, except that a scheduled backup and a
        /// scheduled restore are handled by one if/else.
        /// </summary>
        private void EndBackupRestore()
        {
            GlobalOperation global = new GlobalOperation();
            Util objUtil = new Util(global.sLogPath, global.sEXEPath);
            // For a scheduled backup, the schedule file data is reset with "0" and SCH_TERM_FILE
            // is written with "3" into the log path. The stopping panel is shown because the
            // scheduled job is ended through the file, not stopped in-process. Because of the
            // else, a scheduled restore gets its term file only when no scheduled backup is
            // flagged.
            if (bSchBackupIsRunning == true)
            {
                objUtil.ChangeSchFileData("0", string.Empty);
                objUtil.WriteintoUTF8file(global.sLogPath, string.Concat(SCH_TERM_FILE), "3", true);
                pnl_StoppingSch.Visible = true;
            }
            else if (bSchRestoreIsRunning == true)
            {
                objUtil.WriteintoUTF8file(global.sLogPath, string.Concat(SCH_RESTORE_TERM_FILE), "3", true);
            }
            // Manual backup and manual restore are each stopped in-process, transfer first and
            // then the end routine. Both blocks run if both flags are set.
            if (bBackupIsRunning == true)
            {
                StopBackupTransfer(true);
                BackupEnd();
            }
            if (bRestoreIsRunning == true)
            {
                StopRestoreTransfer(true);
                RestoreEnd();
            }
            // An unfinished local backup gets its term file in the application path rather than
            // the log path, named per user. IsLocalBackupComplete is set to true afterwards, so a
            // second call does not write the file or end the control again.
            if (m_OperComplete.IsLocalBackupComplete == false)
            {
                objUtil.WriteintoUTF8file(global.sAppPath, "Localbackup_term_" + global.sUsername + ".txt", "3", true);
                OnlineBackupControl.BackupEnd();
                pnl_BkpMainUI_Progress.Visible = false;
                bBackupShowProgreesPanel = false;
                m_OperComplete.IsLocalBackupComplete = true;
            }
            // ShowResult is cleared after DiskImageEnd, so a result screen is not shown for a disk
            // image that was cut short.
            if (diskImageForm.DiskImageControl.bDiskImageRunning != DiskImageOpType.None)
            {
                this.DiskImageEnd();
                this.diskImageForm.DiskImageControl.ShowResult = false;
                objUtil.WriteintoUTF8file(global.sLogPath, "sch_term_diskimg.txt", "3", true);
            }
            // Abort reason "31" is recorded for all four operation kinds on every call, whether or
            // not that kind was running.
            objUtil.WriteAbortReason("backup", "31");
            objUtil.WriteAbortReason("schbackup", "31");
            objUtil.WriteAbortReason("restore", "31");
            objUtil.WriteAbortReason("schrestore", "31");
        }

        #endregion

        /// <summary>
        /// Runs once the TCP client reaches the service. It sends a fixed sequence of registration
        /// and sync messages. Any exception is logged and the messages after the failing one are
        /// not sent.
        /// </summary>
        private void client_clientConnected(object sender, EventArgs e)
        {
            try
            {
                GlobalOperation global = new GlobalOperation();
                // The service is told the main UI is up, and the tray process is asked to close,
                // before anything else is sent.
                TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.MainUI, "MAINUI"));
                TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.CloseTray, "CloseTray"));
                //Adding time stamp in trace since time is difference is there in the three programs need to be addressed
                string sTime = DateTime.Now.ToLongTimeString();
                TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.TimeSync_Service, sTime));

                //Code added to send the username to the service as part of the login 
                if (!string.IsNullOrEmpty(global.sUsername))
                {
                    // A login message is sent only when a username is already known. An empty
                    // username skips this step and the rest of the sequence continues.
                    TCPClientWrapper.Instance.SendMessage(new LoginCommand(false, global.sUsername, global.sUsername));
                }
                // The stop warning flag is reset on each connection, so a later ServerStopped
                // event can show its warning again.
                TCPClientWrapper.Instance.ServerStopped += Instance_ServerStopped;
                bIsSvcStopWarningShown = false;
                IDComponent.TCP.TCPServer.WriteLog("MainUI Subscribed to server stopped" + System.Environment.NewLine);
                IDComponent.TCP.TCPServer.WriteTrace("MainUI Registered");

                // The operation status for DEFAULT_BKPSET is requested, and the user list is
                // synced with the lower-cased username.
                TCPClientWrapper.Instance.SendMessage(new EnumOperationStatusRequest(DEFAULT_BKPSET));
                //Sync user list
                TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.ListOfUsers, UserDetails.GetUserDetailsObj().sUsername.ToLowerInvariant()));

                // The schedule report job status is requested only when connected to a dedup
                // server.
                if (IDComponent.Utility.UtilDedup.Instance.IsDedupServer)
                {
                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.GetScheduleReportJobStatus, DEFAULT_BKPSET));
                }
            }
            catch (Exception ex)
            {
                IDComponent.TCP.TCPServer.WriteLog("Mainui client connected " + ex.ToString() + Environment.NewLine);
            }
        }

        /// <summary>
        /// Shows or hides the advanced backup version panel when the control reports a change.
        /// Exceptions are swallowed, so a missing resource string just leaves the panel as it was.
        /// </summary>
        private void advancedBackup1_VersionInfoVisibleChanged(object sender, VersionInfoArgs e)
        {
            try
            {
                // Sets whose name starts with any of these five resource-string prefixes never
                // show the version panel, whatever e.IsVisible says.
                if (strAdvBkpSetName.StartsWith((ResourceDictionary.Resources.GetResource("IBIDEXCHANGESERVERBKSET")))
                   || strAdvBkpSetName.StartsWith((ResourceDictionary.Resources.GetResource("IBIDOFFICE365BKSET")))
                   || strAdvBkpSetName.StartsWith((ResourceDictionary.Resources.GetResource("IBIDVMWAREBKSET")))
                   || strAdvBkpSetName.StartsWith((ResourceDictionary.Resources.GetResource("IBIDHYPERVBKSET")))
                   || strAdvBkpSetName.StartsWith((ResourceDictionary.Resources.GetResource("IBIDSQLSERVERBKSET"))))
                {
                    pnl_AdvBkpVersions.Visible = false;
                }
                else
                {
                    pnl_AdvBkpVersions.Visible = e.IsVisible;
                }
                // Placement runs whenever the event reports visible, even if the prefix check
                // above kept the panel hidden.
                if (e.IsVisible)
                {
                    pnl_AdvBkpVersions.Parent = pnl_BlueStrip;
                    Point p = this.PointToScreen(pnl_AdvBkpVersions.Location);
                    p = pnl_BlueStrip.PointToClient(p);
                    // The panel sits right-aligned in the blue strip, left of the help icon with a
                    // 30 px gap, and 5 px above the header label. With strip width 800, panel
                    // width 200 and help width 24, the panel lands at x = 800 - 200 - 24 - 30 =
                    // 546.
                    pnl_AdvBkpVersions.Location = new Point((((pnl_BlueStrip.Width) - (pnl_AdvBkpVersions.Width)) - pictHelp.Width) - 30, lbl_Header.Top - 5);
                    pnl_AdvBkpVersions.BringToFront();
                }
            }
            catch { }

        }

        /// <summary>
        /// Username of logged in user needs to be sent to the service again if the 
        /// user has switched to the same account again without a restart of login process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {

            // Only reasons that bring a user session back to the console or a remote connection
            // trigger the rewrite. Lock, logoff and disconnect reasons are ignored.
            try
            {
                if (e.Reason == SessionSwitchReason.SessionUnlock || e.Reason == SessionSwitchReason.SessionLogon ||
                    e.Reason == SessionSwitchReason.RemoteConnect || e.Reason == SessionSwitchReason.ConsoleConnect ||
                    e.Reason == SessionSwitchReason.SessionRemoteControl)
                {
                    GlobalOperation global = new GlobalOperation();
                    Util objUtil = new Util(global.sLogPath, global.sEXEPath);
                    // The current profile name is written as "AppProfileUser" into the shared ini
                    // under the common folder of the application path.
                    objUtil.WriteUserProfile(global.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AppProfileUser", global.sprofilename);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("SystemEvents_SessionSwitch: " + ex.ToString());
            }
        }

        #region menu strip-backincroun

        /// <summary>
        /// Paints an icon to the left of each combo box in the restore versions drop-down. Other
        /// item types get nothing, and drawing errors are ignored.
        /// </summary>
        private void DropDown_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                foreach (ToolStripItem item in mnu_RestoreVersions.DropDownItems)
                {
                    if (item.GetType() == typeof(ToolStripComboBox))
                    {
                        float x = 5;
                        // Centres an image of about 16 px tall on the item. With Bounds.Y 40 and
                        // Height 24, y = 40 + (12 - 8) = 44. Height / 2 is integer division.
                        float y = item.Bounds.Y + (item.Bounds.Height / 2 - 8);

                        e.Graphics.DrawImage(Backup.Properties.Resources.BriveDor_folderver_more, x, y);
                    }
                }
            }
            catch { }
        }

        #endregion


        #region Drag n Drop Restore
        /// <summary>
        /// This method is triggered when a file or folder is dragged out of the treeview for restore.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _treeView_Remote_MouseLeave(object sender, EventArgs e)
        {
            // Runs on every mouse leave, but does work only while a drag started by ItemDrag is in
            // progress. It records what is being dragged before the drop target is known.
            try
            {
                if (!bIsDragDropRestore)
                {
                    return;
                }

                GlobalOperation global = new GlobalOperation();
                if (_treeView_Remote.SelectedNode != null)
                {
                    // The selected node is handed to Drivewatcher and the watchers are created
                    // before the account-node check. A drag of "My Account" therefore still arms
                    // the watchers but writes no set file.
                    Drivewatcher.objDragItem = _treeView_Remote.SelectedNode;
                    Drivewatcher.CreateFileWatchers();

                    var selectedFile = _treeView_Remote.SelectedNode.Tag as Client.TreeViews.BaseItem;
                    // to exclude the account node from drop
                    if (selectedFile.Name == "My Account")
                    {
                        return;
                    }

                    // The item path is converted to the remote form: forward slashes, a leading
                    // slash, a trailing slash for folders, and ":" plus the formatted size for
                    // files. For example, "Docs\a.txt" becomes "/Docs/a.txt:" followed by the
                    // GetProperBytes text.
                    string sRestorePath = selectedFile.ItemPath.Replace(@"\", "/");
                    if (!sRestorePath.StartsWith("/"))
                    {
                        sRestorePath = "/" + sRestorePath;
                    }

                    if (!selectedFile.IsFile)
                    {
                        if (!sRestorePath.EndsWith("/"))
                        {
                            sRestorePath += "/";
                        }
                    }
                    else
                    {
                        sRestorePath += ":" + Util.GetProperBytes(selectedFile.Size);
                    }
                    // The set file goes to <app path>\IBCOMMON\<username>\DragDropRestoreSet.txt.
                    // It is written as UTF-16 (Encoding.Unicode) and replaces any earlier content.
                    File.WriteAllText(global.sAppPath + "\\" + IBCOMMON + "\\" + global.sUsername + "\\DragDropRestoreSet.txt", sRestorePath, Encoding.Unicode);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("_treeView_Remote_MouseLeave: " + ex.Message);
            }
        }

        /// <summary>
        /// Lets drops onto the remote tree show a copy cursor, except while the account node is
        /// selected. If there is no selected node, the exception is logged and the effect is left
        /// unchanged.
        /// </summary>
        private void _treeView_Remote_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                // to exclude the account node from drop
                if ((_treeView_Remote.SelectedNode.Tag as Client.TreeViews.BaseItem).Name == "My Account")
                {
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
            catch (Exception ex)
            {
                Write_Trace("_treeView_Remote_DragOver: " + ex.Message);
            }
        }

        /// <summary>
        /// Starts the shell drag-and-drop for a restore. The data object holds an empty temp file,
        /// because the real content only exists on the remote side and the drop location is learned
        /// afterwards.
        /// </summary>
        private void _treeView_Remote_ItemDrag(object sender, ItemDragEventArgs e)
        {
            FileStream fs = null;
            try
            {
                // This is done just in case the cursor goes out of the controls without iTemDrag.
                // This will be the flag to indicate a drag event for drag and drop restore feature
                var selectedFile = _treeView_Remote.SelectedNode.Tag as Client.TreeViews.BaseItem;
                // to exclude the account node from drop
                if (selectedFile.Name == "My Account")
                {
                    return;
                }


                // Create a temporary file to drag out of the app
                var tmpFile = string.Format("{0}{1}{2}.tmp", Path.GetTempPath(), "__DragNDrop__Temp__", selectedFile.Name);
                // The flag is set before DoDragDrop, so MouseLeave fired while the drag is in
                // progress writes the set file.
                bIsDragDropRestore = true;
                try
                {
                    // A failure to create the file is only traced. The drag still proceeds with a
                    // path that may not exist.
                    fs = new FileStream(tmpFile, FileMode.Create);
                }
                catch (Exception ex)
                {
                    Write_Trace("_treeView_Remote_ItemDrag stream: " + ex.Message);
                }
                if (fs != null)
                {
                    fs.Flush();
                    fs.Close();
                    fs.Dispose();
                }

                string[] dragFiles = new string[] { tmpFile };
                DataObject dataObj = new DataObject(DataFormats.FileDrop, dragFiles);
                try
                {
                    // DoDragDrop blocks until the drop finishes. A result of None means nothing
                    // accepted the drop, so both restore flags are cleared and the watchers are
                    // disabled. Any other result leaves the watchers running to catch where the
                    // file landed.
                    if (_treeView_Remote.DoDragDrop(dataObj, DragDropEffects.Move) == DragDropEffects.None)
                    {
                        bDoDragDropRestore = false;
                        bIsDragDropRestore = false;
                        Drivewatcher.EnableFileWatchers(false);
                    }
                }
                catch
                {
                }
                // The temp file is removed once the drag ends. If the target moved it away,
                // File.Exists is false and there is nothing to delete.
                if (File.Exists(tmpFile))
                {
                    File.Delete(tmpFile);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("_treeView_Remote_ItemDrag: " + ex.Message);
            }
        }

        /// <summary>
        /// Receives the folder where the dragged placeholder was dropped and starts a restore to
        /// it. The call is forwarded to the UI thread if needed.
        /// </summary>
        private void WatcherSystem_StartDragDropRestore(string sTargetPath)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Invoke is synchronous, so the nested call has finished, including
                    // StartRestore, before this thread reaches the finally block.
                    this.Invoke(new delUICall(() =>
                    {
                        WatcherSystem_StartDragDropRestore(sTargetPath);
                    }));
                }
                else
                {
                    // The drop target is stored on the shared user details object and
                    // bDoDragDropRestore is set. Both are set before StartRestore, which is how
                    // that call can tell this restore came from a drag.
                    UserDetails.GetUserDetailsObj().sDragDropTarget = sTargetPath;
                    bDoDragDropRestore = true;
                    bIsDragDropRestore = false;
                    m_RestoreOrigLoc.IsFromRestoreButton = true;
                    StartRestore(false, "0", false);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("WatcherSystem_StartDragDropRestore: " + ex.Message);
            }
            finally
            {
                // Both flags are cleared in every case, including after a successful start.
                // Anything that reads bDoDragDropRestore must do so during the StartRestore call
                // itself.
                bDoDragDropRestore = false;
                bIsDragDropRestore = false;
            }
        }

        #endregion

        #region Sorting
        /// <summary>
        /// Sorting by column
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _treeView_ColumnClicked(object sender, TreeColumnEventArgs e)
        {
            // Only the first top-level node of the clicked tree and its subtree are sorted, using
            // the column's current SortOrder. Other top-level nodes keep their order. FullUpdate
            // redraws the tree afterwards.
            try
            {
                if (sender is TreeViewAdv)
                {
                    TreeViewAdv treeView = sender as TreeViewAdv;
                    if (e.Column.Sortable)
                    {
                        SortTreeview(treeView.Root.Children[0], e.Column);
                        treeView.FullUpdate();
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("_treeView_ColumnClicked :  " + ex.ToString());
            }
        }

        /// <summary>
        /// Sort the treeview after the first device node, including all child nodes.
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="treeColumn"></param>
        private void SortTreeview(TreeNodeAdv treeNode, TreeColumn treeColumn)
        {
            // Sorting is post-order: every child subtree is sorted first, then this node's own
            // children are rebuilt. A node with no children returns at once.
            try
            {
                // Continue only if the node has nested items.
                if (treeNode.Children.Count > 0)
                {
                    // Iterate through nodes to sort children.
                    foreach (TreeNodeAdv tna in treeNode.Children)
                    {
                        SortTreeview(tna, treeColumn);
                    }
                    // Create two lists. One for folders list and other for file.
                    List<TreeNodeAdv> nodeList = treeNode.Children.Cast<TreeNodeAdv>().Where(node => node.Tag is FolderItem).ToList();
                    nodeList = SortColumn(nodeList, treeColumn.Name, treeColumn.SortOrder);

                    List<TreeNodeAdv> thisList = treeNode.Children.Cast<TreeNodeAdv>().Where(node => node.Tag is FileItem).ToList();
                    thisList = SortColumn(thisList, treeColumn.Name, treeColumn.SortOrder);

                    // The child collection is cleared and refilled from the two lists, so a child
                    // whose Tag is neither FolderItem nor FileItem is not added back.
                    treeNode.Children.Clear();
                    nodeList.AddRange(thisList);
                    nodeList.ForEach(node => treeNode.Children.Add(node));
                }
            }
            catch (Exception ex)
            {
                Write_Trace("SortTreeview :  " + ex.ToString());
            }
        }

        /// <summary>
        /// Sort the nodes of treeview
        /// </summary>
        /// <param name="nodeList"></param>
        /// <param name="columnName"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        private List<TreeNodeAdv> SortColumn(List<TreeNodeAdv> nodeList, string columnName, SortOrder sortOrder)
        {
            // Maps the column name to a comparer and returns a new sorted list. An unrecognised
            // column name returns the list in its original order.
            try
            {
                switch (columnName)
                {
                    case "colName":
                        if (sortOrder == SortOrder.Ascending)
                        {
                            // OrderBy is stable, so nodes the comparer treats as equal keep their
                            // existing relative order. The descending branch reverses the same
                            // comparer instead of using a separate one.
                            nodeList = nodeList.OrderBy(item => item, new CompareNames()).ToList();
                        }
                        else
                        {
                            nodeList = nodeList.OrderByDescending(item => item, new CompareNames()).ToList();
                        }
                        break;
                    case "colSize":
                        if (sortOrder == SortOrder.Ascending)
                        {
                            nodeList = nodeList.OrderBy(item => item, new CompareSizes()).ToList();
                        }
                        else
                        {
                            nodeList = nodeList.OrderByDescending(item => item, new CompareSizes()).ToList();
                        }
                        break;
                    case "colDateModified":
                        if (sortOrder == SortOrder.Ascending)
                        {
                            nodeList = nodeList.OrderBy(item => item, new CompareModifiedDates()).ToList();
                        }
                        else
                        {
                            nodeList = nodeList.OrderByDescending(item => item, new CompareModifiedDates()).ToList();
                        }
                        break;
                    case "colVersion":
                        if (sortOrder == SortOrder.Ascending)
                        {
                            nodeList = nodeList.OrderBy(item => item, new CompareVersions()).ToList();
                        }
                        else
                        {
                            nodeList = nodeList.OrderByDescending(item => item, new CompareVersions()).ToList();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // On an exception, the list passed in is returned unsorted, because nodeList is
                // only reassigned after ToList completes.
                Write_Trace("SortColumn :  " + ex.ToString());
            }
            return nodeList;
        }

        #endregion

        #region Tree Search

        /// <summary>
        /// Auto-expansion starts only on a node's first expansion, and not when the expansion was
        /// raised by ExpandNode itself (bNodeExpanded).
        /// </summary>
        private void _treeView_Local_Expanding(object sender, TreeViewAdvEventArgs e)
        {
            if (e.Node != null && !bNodeExpanded && !e.Node.IsExpandedOnce)
            {
                ExpandNode(e.Node);
            }
        }

        /// <summary>
        /// This method is used to recursively expand the netswork extended nodes upto last child.
        /// </summary>
        /// <param name="treenode"></param>
        private void ExpandNode(TreeNodeAdv treenode)
        {
            try
            {
                // Only nodes holding a BaseItem in the Indeterminate check state are opened,
                // meaning some but not all of their contents are selected. The "My Local" node is
                // excluded by its Tag text.
                if (treenode != null && treenode.Tag != null && treenode.Tag.ToString() != "My Local" && treenode.Tag is BaseItem && (treenode.Tag as BaseItem).IsChecked == CheckState.Indeterminate)
                {
                    // bNodeExpanded is held true around Expand, so the Expanding event it raises
                    // does not call ExpandNode again for the same node.
                    bNodeExpanded = true;
                    treenode.Expand();
                    bNodeExpanded = false;
                    // The recursion follows only partially checked children. A folder that is
                    // partly selected opens down to each partly selected subfolder, while fully
                    // checked or unchecked branches stay closed.
                    foreach (var childNode in treenode.Children.Cast<TreeNodeAdv>().Where(childNode => childNode.Tag is BaseItem && ((BaseItem)childNode.Tag).IsChecked == CheckState.Indeterminate))
                    {
                        ExpandNode(childNode);
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("ExpandNode :  " + ex.ToString());
            }
        }

        #endregion

        private void Sch_LV_Restoreset_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // A login window shown as a "disconnect" window is hidden on any key press. Errors
                // from that check are ignored.
                try
                {
                    if (frmLogin.Visible == true && frmLogin.g_strWindowType.ToLowerInvariant() == "disconnect")
                    {
                        frmLogin.Hide();
                    }
                }
                catch { }
                // All keys are suppressed until the authorisation list has finished loading.
                if (!m_OperComplete.IsAuthlistComplete)
                {
                    e.SuppressKeyPress = true;
                    return;
                }
                if (e.KeyData == Keys.Delete)
                {
                    // Delete is blocked while the login form is still visible, which after the
                    // hide above means a login window of another type.
                    if (frmLogin.Visible)
                    {
                        e.SuppressKeyPress = true;
                        return;
                    }
                    DeleteBkpRestSet(true);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("Sch_LV_Restoreset_KeyDown :  " + ex.Message);
            }
        }

        /// <summary>
        /// Removes restore set entries from the list view by path, then saves the set once through
        /// UpdateRestoreSet. An empty list does nothing and does not save.
        /// </summary>
        public void DeleteItemFromRestoreSet(List<string> selectedItems)
        {
            string deviceId = GetDiskId();
            if (selectedItems.Count > 0)
            {
                foreach (var item in selectedItems)
                {
                    var replaceText = item;
                    // On a dedup server, paths starting with "\" plus the device id have that text
                    // removed before matching. With device id "PC1", "\PC1\Docs\a.txt" becomes
                    // "\Docs\a.txt", and is then compared as "/Docs/a.txt".
                    if (IDComponent.Utility.UtilDedup.Instance.IsDedupServer && item.StartsWith("\\" + deviceId))
                    {
                        replaceText = item.Replace(@"\" + deviceId, string.Empty);
                    }
                    ListViewItem listViewItem = Sch_LV_Restoreset_Ctrl.m_ListViewControl.Items.Cast<ListViewItem>().FirstOrDefault(q => q.Text.Equals(replaceText.Replace(@"\", "/")));
                    Sch_LV_Restoreset_Ctrl.m_ListViewControl.Items.Remove(listViewItem);
                }
                UpdateRestoreSet();
            }
        }

        /// <summary>
        /// Returns the device id of the selected device in the combo box, read on the UI thread
        /// when needed. With no selection it falls back to the computer name Util stores for the
        /// current user.
        /// </summary>
        private string GetDiskId()
        {
            string deviceId = string.Empty;
            try
            {
                var comboBox = cmbbox_DeviceList;
                object comboBoxItem = new object();
                if (comboBox.InvokeRequired)
                {
                    comboBox.Invoke(new MethodInvoker(delegate
                    {
                        comboBoxItem = comboBox.SelectedItem;
                    }));
                }
                else
                {
                    comboBoxItem = comboBox.SelectedItem;
                }

                if (comboBoxItem != null)
                {
                    // If the selected item is not a ComboBoxItemDeviceID, the cast yields null and
                    // the dereference throws. The catch below then returns an empty string.
                    deviceId = (comboBoxItem as ComboBoxItemDeviceID).DeviceID;
                }
                else
                {
                    GlobalOperation global = new GlobalOperation();
                    Util objUtil = new Util(global.sLogPath, global.sEXEPath);
                    deviceId = objUtil.GetCompName(global.sUsername);
                }
            }
            catch (Exception)
            {
            }
            return deviceId;
        }

        /// <summary>
        /// Renames entries in the restore set. selectedItems[0] is the old path and
        /// selectedItems[1] is the new one, so a non-empty list must hold at least two entries. The
        /// call is forwarded to the UI thread if needed.
        /// </summary>
        public void RenameDeleteItemFromRestoreSet(List<string> selectedItems)
        {
            try
            {

                if (_treeView_Remote.InvokeRequired)
                {
                    this.Invoke(new valueDelegate(() => {
                        RenameDeleteItemFromRestoreSet(selectedItems);
                    }));
                }
                else
                {
                    if (selectedItems.Count > 0)
                    {
                        // Every list view row whose text contains the old path, in slash form, is
                        // updated. That includes rows for items under a renamed folder.
                        foreach (var item in Sch_LV_Restoreset_Ctrl.m_ListViewControl.Items.Cast<ListViewItem>().Where(q => q.Text.Contains(selectedItems[0].Replace(@"\", "/"))))
                        {
                            var selectRestoreItem = TVControl.EnumRstSet.FirstOrDefault(s => s.Equals(CompareString(s, item.Text)));
                            // String.Replace changes every occurrence of the old path in the text.
                            // For example, old "\Docs\Old" and new "\Docs\New" turn
                            // "/Docs/Old/a.txt" into "/Docs/New/a.txt". The matching EnumRstSet
                            // entry is swapped for its renamed form.
                            item.Text = item.Text.Replace(selectedItems[0].Replace(@"\", "/"), selectedItems[1].Replace(@"\", "/"));
                            TVControl.EnumRstSet.Remove(selectRestoreItem);
                            TVControl.EnumRstSet.Add(selectRestoreItem.Replace(selectedItems[0].Replace(@"\", "/"), selectedItems[1].Replace(@"\", "/")));
                        }

                        // EnumRstSetTmp is pointed at the same list as EnumRstSet before saving.
                        TVControl.EnumRstSetTmp = TVControl.EnumRstSet;
                        if (IDComponent.Utility.UtilDedup.Instance.IsDedupServer)
                        {
                            // Only a dedup server passes the current trash and snapshot search
                            // flags to the save. Otherwise both are false.
                            TVControl.SaveRestoreSet(IsLocalTreeview, IsTrashSearch, IsSnapshotSearch);
                        }
                        else
                        {
                            TVControl.SaveRestoreSet(IsLocalTreeview, false, false);
                        }

                        RefreshTree(_treeView_Remote);
                        _treeView_Remote.FullUpdate();
                    }
                }
            }
            catch
            {
                // Exceptions are rethrown unchanged, so the caller sees failures from the save or
                // the refresh.
                throw;
            }
        }
    }
}
