/*
 * Handles the main window's actions for folder sizing, restore starts, quota display, search
 * paging, tree refreshes, exclude lists and the operation-message panel. Most handlers read the
 * selected node's BaseItem tag and pass its ItemPath to an operation object, with the root items
 * mapped to "/". The flags in m_OperComplete and bRefreshCompleted are shared with other code and
 * gate work: a refresh, size or restore is skipped while the matching flag shows that another run
 * is still underway. Exclude lists are stored as text files of '\r'-ended lines, each carrying a
 * trailing '1' or '0' flag. Restore selections from the search list are written to a per-user
 * ListViewRestoreSet.txt.
 */
namespace Client.Forms
{
    using ClientEVSOperations;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows.Forms;
    using TreeView.Controls.Tree;
using Client.Utility;
    using Client.TreeViews;
    using IDComponent.Utility;
    using AdvanceBackup;
    using Backup.Forms;
    using UserControls.Utility;
using UserControls;
using System.Security.Authentication;
    using System.Runtime.CompilerServices;
    using Client.ClientEVSOperations;
    using Newtonsoft.Json;

    public partial class Main_UI : Form
    {
        private void mnu_GetFolderSize_Click(object sender, EventArgs e)
        {
            // When no remote node is selected, tag is null and nothing is sized.
            BaseItem tag = (BaseItem)this._treeView_Remote.SelectedNode?.Tag;
            // Built only when not in snapshot mode; in snapshot mode EVSSnapshot does the sizing
            // and this stays unused.
            EVSGetFolderSize folderSize;
            GlobalOperation op = new GlobalOperation();
            try
            {
                // Writes "0" to the per-user GetSize terminate file before any sizing starts, even
                // when no node is selected.
                WriteTerminateFile("GetSize_term_" + Util.CurrentUser(op.sAppPath) + ".txt", "0");
                if (tag != null)
                {
                    if (!this.IsSnapshotSearch)
                    {
                        // The root items have no real path, so they are sized from "/". For
                        // example, "My Device" becomes "/", while "/Docs/a" is passed as it is.
                        if ((tag.ItemPath == "My Account") || (tag.ItemPath == "My Device"))
                        {
                            folderSize = new EVSGetFolderSize("/", this.objGlobal,this.IsLocalTreeview);
                        }
                        else
                        {
                            folderSize = new EVSGetFolderSize(tag.ItemPath, this.objGlobal, this.IsLocalTreeview);
                        }
                        // The size object is already built at this point, but sizing runs only
                        // once reindexing has finished; otherwise the user just gets a message.
                        if (m_OperComplete.IsReindexingComplete)
                        {
                            folderSize.cont_GetFolderSize(true);
                        }
                        else
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REINDEXINGUNDERWAY"), "", MessageBoxFormButtons.OK);
                        }
                    }
                    else if ((tag.ItemPath == "My Account") || (tag.ItemPath == "My Device"))
                    {
                        EVSSnapshot snapshot = new EVSSnapshot();
                        snapshot.cont_GetFolderSize(new ExecuteThread(), "/", new GlobalType.SnapshotDetail { startDate = this.SnapShotStartDate, endDate = this.SnapShotEndDate });
                    }
                    else
                    {
                        EVSSnapshot snapshot1 = new EVSSnapshot();
                        snapshot1.cont_GetFolderSize(new ExecuteThread(), tag.ItemPath, new GlobalType.SnapshotDetail { startDate = this.SnapShotStartDate, endDate = this.SnapShotEndDate });
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not shown; the terminate file stays as it was written
                // above.
                Write_Trace("mnu_GetFolderSize_Click :  " + ex.Message);
            }
        }
        private void Restore_Trash_Click(object sender, EventArgs e)
        {
            // Set before any checks, so the flag is on even when no restore actually starts.
            this.isTrashRestoreClicked = true;
            // On a non-dedup server the restore starts only if the previous restore-file write has
            // finished; if it has not, the click does nothing else.
            if (m_OperComplete.IsRestoreFileWriteComplete && !UtilDedup.Instance.IsDedupServer)
            {
                m_RestoreOrigLoc.IsFromRestoreButton = true;
                StartRestore(true, "0",false);
            }
            else if (UtilDedup.Instance.IsDedupServer)
            {
                // On a dedup server, the selection is taken from the first child of the remote
                // root.
                var selectedNodes = TVControl.DeleteTreeNodes(_treeView_Remote.Root.Children[0], true);

                // A restore needs at least one source: a selected tree node, a checked search item
                // or a version file name. With none of them, the restore state flags are cleared
                // and nothing starts.
                if ((selectedNodes.Count < 1) && listView_Search.m_ListViewControl.CheckedItems.Count == 0 && String.IsNullOrEmpty(m_VersionFileName))
                {
                    ShowNotSelected(Util.MessageBoxOperation.restore);
                    chkRestoreOrigLoc.Checked = false;
                    bRestoreIsRunning = false;
                    bRestoreShowProgreesPanel = false;
                    return;
                }

                m_RestoreOrigLoc.IsFromRestoreButton = true;
                StartRestore(false, "0",true);
            }
        }

        /// <summary>
        /// Starts a restore from the search results only when no restore-file write is in progress;
        /// otherwise the click is ignored.
        /// </summary>
        private void Restore_Search_Click(object sender, EventArgs e)
        {
            if (m_OperComplete.IsRestoreFileWriteComplete)
            {
                m_RestoreOrigLoc.IsFromRestoreButton = true;
                StartRestore(true, "0", false);
            }
        }
        /// <summary>
        /// Writes the checked search items to ListViewRestoreSet.txt as "name:bytes" lines. It
        /// returns true only after the file is written, and false when nothing is checked, nothing
        /// was built, or any exception occurs.
        /// </summary>
        private bool WriteDataToRestoreFile()
        {
            string sContent = "";
            StringBuilder sbFailedFolder = new StringBuilder();
            char sep = Path.DirectorySeparatorChar;
            GlobalOperation op = new GlobalOperation();
            Util objUtil = new Util(op.sAppPath, op.sEXEPath);
            try
            {
                if (listView_Search.m_ListViewControl.CheckedItems.Count > 0)
                {
                    ShowProcessing(true, LocalizationUtility.GetLocalizedMessage("MSG_INI_RESTORE"));
                    // Cleared while the file is built; the finally block sets it back on every
                    // exit path, including the early return when nothing is checked.
                    m_OperComplete.IsRestoreFileWriteComplete = false;
                    for (int iLoop = 0; iLoop < listView_Search.m_ListViewControl.CheckedItems.Count; iLoop++)
                    {
                        // The size column depends on the application type. BACKUP, and
                        // SERVERBACKUP for non-rsync users, read SubItems[2]; BACKUPSET,
                        // NEWBACKUPSET and rsync SERVERBACKUP read SubItems[1].
                        if (((UserDetails.IDRIVEAPPLICATION == (int)ApplicationTypes.BACKUP) || ( (UserDetails.IDRIVEAPPLICATION == (int)ApplicationTypes.SERVERBACKUP) && !UserDetails.GetUserDetailsObj().bIsRsyncUser)))
                        {
                            // Each line starts with a newline, so the file begins with an empty
                            // line. For example, two items give "\r\na.txt:N\r\nb.txt:M", where N
                            // and M come from Util.GetProperBytes.
                            sContent = Environment.NewLine + listView_Search.m_ListViewControl.CheckedItems[iLoop].Text + ":" + Util.GetProperBytes(listView_Search.m_ListViewControl.CheckedItems[iLoop].SubItems[2].Text);
                        }
                        else if (UserDetails.IDRIVEAPPLICATION == (int)ApplicationTypes.BACKUPSET || UserDetails.IDRIVEAPPLICATION == (int)ApplicationTypes.NEWBACKUPSET || (UserDetails.IDRIVEAPPLICATION == (int)ApplicationTypes.SERVERBACKUP && UserDetails.GetUserDetailsObj().bIsRsyncUser) )
                        {
                            sContent = Environment.NewLine + listView_Search.m_ListViewControl.CheckedItems[iLoop].Text + ":" + Util.GetProperBytes(listView_Search.m_ListViewControl.CheckedItems[iLoop].SubItems[1].Text);
                        }
                        // If neither branch matched, sContent keeps its last value: an empty
                        // string on the first item, or the previous item's line after that.
                        sbFailedFolder.Append(sContent);
                        // Pumps messages on items 0, 10, 20 and so on, so the window stays
                        // responsive during long lists.
                        if (iLoop % 10 == 0)
                            Application.DoEvents();
                    }
                }
                else
                {
                    return false;
                }
                // The check looks only at the last computed line. When no branch ever matched, it
                // is empty and no file is written.
                if (sContent != "")
                {
                    if (!System.IO.Directory.Exists(op.sAppPath + sep + IBCOMMON + sep + op.sUsername))
                    {
                        System.IO.Directory.CreateDirectory(op.sAppPath + sep + IBCOMMON + sep + op.sUsername);
                    }
                    // Any old file is removed first, and a failed delete is ignored. WriteAllText
                    // below overwrites the file in either case.
                    if (System.IO.File.Exists(op.sAppPath + sep + IBCOMMON + sep + op.sUsername + sep + "ListViewRestoreSet.txt"))
                    {
                        try
                        {
                            System.IO.File.Delete(op.sAppPath + sep + IBCOMMON + sep + op.sUsername + sep + "ListViewRestoreSet.txt");
                        }
                        catch { }
                    }
                    // Written as UTF-16 (Encoding.Unicode), so readers of this file must use the
                    // same encoding.
                    System.IO.File.WriteAllText(op.sAppPath + sep + IBCOMMON + sep + op.sUsername + sep + "ListViewRestoreSet.txt", sbFailedFolder.ToString(), System.Text.Encoding.Unicode);
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                ShowProcessing(false, LocalizationUtility.GetLocalizedMessage("MSG_INI_RESTORE"));
                m_OperComplete.IsRestoreFileWriteComplete = true;
            }
        }

        /// <summary>
        /// Rsync users get their quota read from a file; other users get it through
        /// cont_GetQuota(false).
        /// </summary>
        private void UpdateDBStatus()
        {
            ClientEVSOperations.EVSGetQuota Getquota = new EVSGetQuota();
            if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
            {
                Getquota.RSyncQuotaDisplay("QuotaFromFile", string.Empty);
                return;
            }

            Getquota.cont_GetQuota(false);
        }

        /// <summary>
        /// Uses the same rsync/file versus cont_GetQuota(false) choice as UpdateDBStatus.
        /// </summary>
        private void CalculateQuota()
        {
            ClientEVSOperations.EVSGetQuota Getquota = new EVSGetQuota();
            if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
            {
                Getquota.RSyncQuotaDisplay("QuotaFromFile", string.Empty);
                return;
            }

            Getquota.cont_GetQuota(false);
        }

        /// <summary>
        /// Passes the caller's flag straight to cont_GetQuota and ignores any exception, so a
        /// failed quota call leaves the display unchanged.
        /// </summary>
        private void CalculateQuota(bool bQuotaFrom)
        {
            try
            {
                ClientEVSOperations.EVSGetQuota Getquota = new EVSGetQuota();
                Getquota.cont_GetQuota(bQuotaFrom);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Clicking the quota bar behaves the same as clicking the quota label; the null sender and
        /// arguments are passed on as they are.
        /// </summary>
        private void prgs_Quota_Click(object sender, EventArgs e)
        {
            lbl_Quota_Click(null, null);
        }

        /// <summary>
        /// Returns search paging to its first page. The page list and ref-id list each restart with
        /// one "0" entry, Previous is disabled, Next is enabled and the result cache is emptied.
        /// </summary>
        private void ResetSearchPages()
        {
            try
            {
                SearchTotalCount = LocalizationUtility.GetLocalizedMessage("MSG_OF_MANY");
                SearchStartCount = "1";
                // With the start at "1" and the end at "0", no result range has been shown yet.
                SearchEndCount = "0";
                pictSearchNext.Enabled = true;
                pictSearchPrev.Enabled = false;

                listView_Search.Search_Cache.Clear();
                SearchPages = new List<string> { "0" };
                SearchRefIds = new List<string> { "0" };

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                Write_Trace("ResetSearchPages :  " + ex.Message);
            }
        }

        /// <summary>
        /// Lays out the quota area to the left of pnl_Upgrade, and swaps in the sub-account label
        /// when the user profile's SUBACC value is "true".
        /// </summary>
        private void lbl_Quota_SizeChanged(object sender, EventArgs e)
        {
            GlobalOperation op = new GlobalOperation();
            Util objUtil = new Util(op.sLogPath, op.sEXEPath);
            string isSubAcc = string.Empty;
            objUtil.ReadUserProfile(op.sLogPath + IBCOMMON + Path.DirectorySeparatorChar + op.sUsername + Path.DirectorySeparatorChar, IBWINSERVERINI, ELMERAIDRIVE, "SUBACC", ref isSubAcc);
            // The comparison ignores case and surrounding spaces, so " TRUE " also counts. A
            // missing value leaves isSubAcc empty and takes the else branch.
            if ((isSubAcc.Trim().ToLowerInvariant() == "true"))
            {
                lbl_Quota.Hide();
                lblSubAcc.Show();
                lblSubAcc.Text = lbl_Quota.Text;
                lblSubAcc.BringToFront();
                lblSubAcc.Text = lbl_Quota.Text;
                // Places the sub-account label so its right edge sits 10 px left of the view-logs
                // icon, on the quota label's row.
                lblSubAcc.Location = new Point(pnl_Upgrade.Right - pic_ViewLogs.Width - lblSubAcc.Width - 10, lbl_Quota.Top);
            }
            else
            {
                lblSubAcc.Text = string.Empty;
                lbl_Quota.Show();
                lblSubAcc.Hide();
            }

            // Right-aligns the quota label against pnl_Upgrade. For example, with pnl_Upgrade.Left
            // 800 and a label width of 120, Left is 680; a 16 px alert icon then goes at 680 - 16
            // - 5 = 659.
            lbl_Quota.Left = pnl_Upgrade.Left - lbl_Quota.Width;
            pic_QuotaAlert.Left = lbl_Quota.Left - pic_QuotaAlert.Width - 5;
            pic_QuotaAlert.Top = lbl_Quota.Top + 1;
        }

        /// <summary>
        /// Keeps the user-name label ending 2 px before the drop-down arrow, and sizes the maximize
        /// strip to fill the space on its left. For example, with the arrow at X 500 and a label
        /// width of 100, Left is 398 and the strip width is 393.
        /// </summary>
        private void lbl_UserName_SizeChanged(object sender, EventArgs e)
        {
            lbl_UserName.Left = pic_UsernameDownArrow.Location.X - 2 - lbl_UserName.Width;
            lbl_Maximize.Width = lbl_UserName.Left - 5;
            lbl_Maximize.Height = lbl_UserName.Bottom - 3;
        }

        /// <summary>
        /// Rebuilds the selected local node's children after evicting that node's entries from the
        /// local model cache, so the children are read again and not served from the cache.
        /// </summary>
        public void LocalRefreshtree(TreeViewAdv treeView)
        {
            try
            {
                if (treeView.InvokeRequired)
                {
                    // Calls from other threads are marshalled to the UI thread, and the method
                    // then runs again there.
                    Invoke(new MethodInvoker(() => LocalRefreshtree(treeView)));
                    return;
                }
                 // The exclude list is reloaded before any tree work, even when the guard below
                 // then returns.
                 RefreshExcludeList();
                 var _treeView = treeView;

                 // Nothing is refreshed when nothing is selected or when the selection is the root
                 // itself.
                 if (_treeView is null || _treeView.SelectedNode is null || _treeView.SelectedNode.Parent is null)
                     return;               
                    _treeView.Cursor = Cursors.WaitCursor;
                    if (_treeView.SelectedNode.Parent == null || _treeView.SelectedNode.ToString() == "My Local")
                    {
                        _treeView.SelectedNode.Collapse();
                    }

                    string strSelectedNode = _treeView.SelectedNode.ToString();
                    List<string> keyList = new List<string>();

                    if (strSelectedNode == "My Local")
                    {
                        m_FBLocalModel._cache.Clear();
                    }
                    else
                    {
                        // Builds the cache-key prefix. A one-letter drive name "C" becomes "C:\",
                        // and a folder such as "C:\Data" becomes "C:\Data\", so "C:\Database" is
                        // not evicted along with it.
                        if (strSelectedNode.Length == 1)
                        {
                            strSelectedNode += @":\";
                        }
                        else if (!_treeView.SelectedNode.IsLeaf)
                        {
                            strSelectedNode += @"\";
                        }

                        // Keys are gathered first and removed in a second loop, so the cache is
                        // not changed while its keys are being enumerated.
                        foreach (string key in m_FBLocalModel._cache.Keys)
                        {
                            if (key.StartsWith(strSelectedNode))
                            {
                                keyList.Add(key);
                            }
                        }

                        foreach (var key in keyList)
                        {
                            m_FBLocalModel._cache.Remove(key);
                        }

                        // The node's own key has no trailing separator and so does not match the
                        // prefix; it is removed here on its own.
                        if (m_FBLocalModel._cache.ContainsKey(_treeView.SelectedNode.ToString()))
                        {
                            m_FBLocalModel._cache.Remove(_treeView.SelectedNode.ToString());
                        }
                    }

                    // Re-reads the node's children now that their cached entries are gone.
                    _treeView.ReadChilds(_treeView.SelectedNode, true);
                    _treeView.Refresh();

                    // After a full "My Local" refresh, the node is expanded and the reference
                    // paths are loaded again.
                    if (_treeView.SelectedNode.ToString() == "My Local")
                    {
                        _treeView.SelectedNode.Expand();
                        LoadRefPath();
                    }
                    // The collapse and expand make the tree show the newly read children.
                    _treeView.SelectedNode.Collapse();
                    _treeView.SelectedNode.Expand();
            }
            catch (Exception ex)
            {
                Write_Trace("LocalRefreshtree :  " + ex.Message);
            }
            finally
            {
                try
                {
                    // The cursor is reset on every exit path; any error while doing so is ignored.
                    treeView.Cursor = Cursors.Arrow;
                }
                catch { }
            }
        }

        /// <summary>
        /// Re-reads the children of the selected node, or of the first root child when nothing is
        /// selected. bRefreshCompleted serves as a single-run guard, and IsAuthlistComplete blocks
        /// a refresh while another listing runs.
        /// </summary>
        public void RefreshTree(TreeViewAdv treeView)
        {
            try
            {
                // Sorting is cleared before the children are reloaded.
                treeView.SortedColumn = null;
                if (treeView.InvokeRequired)
                {
                    treeView.Invoke(new valueDelegate(() => RefreshTree(treeView)));
                    return;
                }
                else
                {
                    // If another refresh is running, this call returns at once. Every later exit
                    // path, including the catch, sets the flag back to true.
                    if (bRefreshCompleted)
                    {
                        bRefreshCompleted = false;
                    }
                    else
                    {
                        return;
                    }

                    // Rsync users cannot refresh the remote tree while a restore is running.
                    if( UserDetails.GetUserDetailsObj().bIsRsyncUser && bRestoreIsRunning && treeView == _treeView_Remote)
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_RSTUNDERWAY"), "", MessageBoxFormButtons.OK);
                        // This return, and the one below, reset bRefreshCompleted so later
                        // refreshes can run.
                        bRefreshCompleted = true;
                        return;
                    }

                    if (!m_OperComplete.IsAuthlistComplete)
                    {
                        bRefreshCompleted = true;
                        return;
                    }

                    TreeViewAdv _treeView = treeView;
                    // With no selection, the first child of the root is used.
                    if (treeView.SelectedNode == null)
                        treeView.SelectedNode = treeView.Root.Children[0];

                    BaseItem parentItem = (BaseItem)_treeView.SelectedNode.Tag;
                    if (parentItem != null)
                    {
                        _treeView.Cursor = Cursors.WaitCursor;

                        // Marked false around the reload so that other refreshes and listings skip
                        // while it runs.
                        m_OperComplete.IsAuthlistComplete = false;
                        if (_treeView.SelectedNode != null)
                        {
                            // Reloading a top-level item first unchecks it, so its children do not
                            // come back with its earlier check state.
                            if (_treeView.SelectedNode.ToString() == "My Account" || _treeView.SelectedNode.ToString() == "My Device" || _treeView.SelectedNode.ToString() == "My Trash")
                                parentItem.IsChecked = CheckState.Unchecked;
                            _treeView.SelectedNode.Collapse();
                        }
                        // The node is collapsed before ReadChilds and then collapsed and expanded
                        // again, so the tree shows the reloaded children.
                        _treeView.ReadChilds(_treeView.SelectedNode, true);
                        m_OperComplete.IsAuthlistComplete = false;
                        if (_treeView.SelectedNode != null && _treeView.SelectedNode.CanExpand)
                        {
                            _treeView.SelectedNode.Collapse();
                            _treeView.SelectedNode.Expand();
                        }
                        _treeView.Cursor = Cursors.Arrow;
                    }
                    m_OperComplete.IsAuthlistComplete = true;
                    bRefreshCompleted = true;
                }
            }
            catch (Exception ex)
            {
                // On failure, the cursor and both flags are still reset, so later refreshes are
                // not blocked for good.
                Write_Trace("mnu_RefreshFolder_Click :  " + ex.Message);
                treeView.Cursor = Cursors.Arrow;
                m_OperComplete.IsAuthlistComplete = true;
                bRefreshCompleted = true;
            }
        }

        /// <summary>
        /// Works like RefreshTree but always reloads from the first root child, replacing any
        /// current selection, and logs why it skips a call.
        /// </summary>
        public void CollapseTree_ReadChilds(TreeViewAdv treeView)
        {
            try
            {
                treeView.SortedColumn = null;
                if (treeView.InvokeRequired)
                {
                    treeView.Invoke(new valueDelegate(() => CollapseTree_ReadChilds(treeView)));
                    return;
                }
                else
                {
                    if (bRefreshCompleted)
                    {
                        bRefreshCompleted = false;
                    }
                    else
                    {
                        Write_Trace("[CollapseTree_ReadChilds]Returning and bRefreshCompleted is :" + bRefreshCompleted.ToString());
                        return;
                    }

                    if (UserDetails.GetUserDetailsObj().bIsRsyncUser && bRestoreIsRunning && treeView == _treeView_Remote)
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_RSTUNDERWAY"), "", MessageBoxFormButtons.OK);
                        bRefreshCompleted = true;
                        return;
                    }

                    if (!m_OperComplete.IsAuthlistComplete)
                    {
                        Write_Trace("[CollapseTree_ReadChilds]Returning and IsAuthlistComplete is :" + m_OperComplete.IsAuthlistComplete.ToString());
                        bRefreshCompleted = true;
                        return;
                    }

                    TreeViewAdv _treeView = treeView;
                    // Unlike RefreshTree, the selection is moved to the first root child even when
                    // another node is selected.
                    treeView.SelectedNode = treeView.Root.Children[0];

                    BaseItem parentItem = (BaseItem)_treeView.SelectedNode.Tag;
                    if (parentItem != null)
                    {
                        _treeView.Cursor = Cursors.WaitCursor;

                        if (_treeView.SelectedNode != null)
                        {
                            if (_treeView.SelectedNode.ToString() == "My Account" || _treeView.SelectedNode.ToString() == "My Device" || _treeView.SelectedNode.ToString() == "My Trash")
                                parentItem.IsChecked = CheckState.Unchecked;
                            _treeView.SelectedNode.Collapse();
                        }
                        // IsAuthlistComplete is still true during this read; it is cleared only
                        // afterwards, and set back to true below.
                        _treeView.ReadChilds(_treeView.SelectedNode, true);
                        m_OperComplete.IsAuthlistComplete = false;
                        if (_treeView.SelectedNode != null && _treeView.SelectedNode.CanExpand)
                        {
                            _treeView.SelectedNode.Collapse();
                            _treeView.SelectedNode.Expand();
                        }
                        _treeView.Cursor = Cursors.Arrow;
                    }
                    m_OperComplete.IsAuthlistComplete = true;
                    bRefreshCompleted = true;
                }
            }
            catch (Exception ex)
            {
                // Resets the cursor and both flags, so a failed call does not block later
                // refreshes.
                Write_Trace("mnu_RefreshFolder_Click :  " + ex.Message);
                treeView.Cursor = Cursors.Arrow;
                m_OperComplete.IsAuthlistComplete = true;
                bRefreshCompleted = true;
            }
        }

        private void Menu_Local_Opening(object sender, CancelEventArgs e)
        {
        }
        /// <summary>
        /// Clears the exclude flag of one entry by rewriting its last character to '0'. For
        /// example, the line "C:\Data\1" matched by "C:\Data" becomes "C:\Data\0". Unmatched lines
        /// are copied unchanged.
        /// </summary>
        public void RemoveItemExcludeList(string strFileOrFolder, string strItemToRemove)
        {
            List<string> _excludedItemsUpdated = new List<string>();
            GlobalOperation op = new GlobalOperation();
            Util objUtil = new Util(op.sLogPath, op.sEXEPath);
            string sExcludedItems = "";
            string sExcludedFile = "";
            try
            {
                // The first argument picks the list file. "file" and "folder" are matched without
                // regard to case or surrounding spaces, and any other value returns with no
                // change.
                if (strFileOrFolder.Trim().ToLowerInvariant() == "file")
                    sExcludedFile = "IDExcludeFileFullpath.txt";
                else if (strFileOrFolder.Trim().ToLowerInvariant() == "folder")
                    sExcludedFile = "IDExclude.txt";
                else
                    return;
                // When the file is empty or cannot be read, nothing below runs and the file is
                // left untouched.
                objUtil.Read_File(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar, sExcludedFile, ref sExcludedItems);
                if (!string.IsNullOrEmpty(sExcludedItems))
                {
                    char[] splitChar = { '\r', '\n' };
                    string[] arrExcludedItem = sExcludedItems.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string sTempItem in arrExcludedItem)
                    {
                        if (!string.IsNullOrEmpty(sTempItem))
                        {
                            string sTempItem1 = sTempItem.Trim();
                            // Drops the trailing flag character. A line that is only whitespace
                            // makes Remove throw; the catch logs it, and since the delete comes
                            // after the loop, the file stays as it was.
                            sTempItem1 = sTempItem1.Remove(sTempItem1.Length - 1, 1);
                            // Trailing separators are trimmed on both sides before comparing, so
                            // "C:\Data\" matches "C:\Data". The comparison still depends on
                            // culture and case.
                            if (sTempItem1.TrimEnd(new char[] { Path.DirectorySeparatorChar }).CompareTo(strItemToRemove.TrimEnd(new char[] { Path.DirectorySeparatorChar })) != 0)
                            {
                                _excludedItemsUpdated.Add(sTempItem);
                            }
                            else
                            {
                                _excludedItemsUpdated.Add(sTempItem1 + '0');
                            }
                        }
                    }
                    try
                    {
                        // The list is rebuilt by deleting the file and appending each kept line
                        // with a '\r' terminator in UTF-16. A failed delete is ignored, and the
                        // lines are then appended to the old content.
                        File.Delete(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar + sExcludedFile);
                    }
                    catch { }
                    foreach (var _strFileOrFolder in _excludedItemsUpdated)
                    {
                        objUtil.WriteFile_Append(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar, sExcludedFile, _strFileOrFolder + '\r', System.Text.Encoding.Unicode);

                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("Error in function - RemoveItemExcludeList:  " + ex.Message);
            }
        }
        /// <summary>
        /// Sets the exclude flag of an entry to '1', adding the entry as "path1" if no line has
        /// exactly that path once the flag character is removed.
        /// </summary>
        public void AddItemExcludeList(string strFileOrFolder, string strItemToAdd)
        {
            List<string> _excludedItemsUpdated = new List<string>();
            GlobalOperation op = new GlobalOperation();
            Util objUtil = new Util(op.sLogPath, op.sEXEPath);
            string sExcludedItems = "";
            string sExcludedFile = "";
            bool bIsExcluded = false;
            try
            {
                if (strFileOrFolder.Trim().ToLowerInvariant() == "file")
                    sExcludedFile = "IDExcludeFileFullpath.txt";
                else if (strFileOrFolder.Trim().ToLowerInvariant() == "folder")
                    sExcludedFile = "IDExclude.txt";
                else
                    return;
                objUtil.Read_File(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar, sExcludedFile, ref sExcludedItems);

                if (!string.IsNullOrEmpty(sExcludedItems))
                {
                    char[] splitChar = { '\r', '\n' };
                    string[] arrExcludedItem = sExcludedItems.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string sTempItem in arrExcludedItem)
                    {
                        string sTempItem1 = sTempItem.Trim();

                        sTempItem1 = sTempItem1.Remove(sTempItem1.Length - 1, 1);

                        // Uses an exact comparison with no separator trimming, unlike
                        // RemoveItemExcludeList, so "C:\Data\" and "C:\Data" count as different
                        // entries here.
                        if (string.Compare(sTempItem1, strItemToAdd) != 0)
                        {
                            _excludedItemsUpdated.Add(sTempItem);
                        }
                        else
                        {
                            _excludedItemsUpdated.Add(sTempItem1 + '1');
                            bIsExcluded = true;
                        }
                    }
                }

                // A new entry is appended at the end, so an empty or missing file ends up with
                // just this one line.
                if (!bIsExcluded)
                {
                    _excludedItemsUpdated.Add(strItemToAdd + '1');
                }

                // The old file is deleted first, and every line in the updated list is appended
                // again in order.
                if (System.IO.File.Exists(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar + sExcludedFile))
                {
                    try
                    {
                        File.Delete(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar + sExcludedFile);
                    }
                    catch { }
                }
                string strItem = string.Empty;
                foreach (var _strFileOrFolder in _excludedItemsUpdated)
                {
                    strItem = _strFileOrFolder;
                    if (!string.IsNullOrEmpty(strItem))
                    {
                        if (strItem.EndsWith(@"\"))
                        {
                            strItem = _strFileOrFolder.TrimEnd(new char[] { Path.DirectorySeparatorChar });
                        }
                        objUtil.WriteFile_Append(op.sAppPath + "IBCOMMON" + Path.DirectorySeparatorChar, sExcludedFile, strItem + '\r', System.Text.Encoding.Unicode);
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("Error in function - RemoveItemExcludeList:  " + ex.Message);
            }
        }

        /// <summary>
        /// Sends files to the file-path exclude list and folders to the folder list, by the node's
        /// IsFile value.
        /// </summary>
        private void RemoveExcludedItem(BaseItem node)
        {
            try
            {
                if (node.IsFile)
                    RemoveItemExcludeList("file", node.ItemPath);
                else
                    RemoveItemExcludeList("folder", node.ItemPath);
            }
            catch (Exception ex)
            {
                Write_Trace("mnu_ExcludeItem_Click :  " + ex.Message);
            }
        }

        /// <summary>
        /// If the path is one of the default-excluded system folders, writes "False" to that
        /// folder's key in the IDrive INI. A path that matches none of them writes nothing.
        /// </summary>
        public void RemoveDefaultExcludedItem(string sExcludedItem)
        {
            try
            {
                GlobalOperation op = new GlobalOperation();
                Util objUtil = new Util(op.sAppPath, op.sEXEPath);
                string sWindowsDir = "";
                StringBuilder sbWindowsDir = new StringBuilder(255);
                // GetWindowsDirectory returns the number of characters it wrote, and only those
                // are kept from the 255-character buffer.
                uint tmp = GetWindowsDirectory(sbWindowsDir, 255);
                sWindowsDir = sbWindowsDir.ToString(0, (int)tmp);
                sWindowsDir = sWindowsDir.TrimEnd(new char[] { Path.DirectorySeparatorChar });
                string sTempDir = System.IO.Path.GetTempPath();
                sTempDir = sTempDir.TrimEnd(new char[] { Path.DirectorySeparatorChar });
                // The Windows, temp and install paths all have trailing separators trimmed, so
                // sExcludedItem must have none either to match.
                string sInstFldr = op.sEXEPath.TrimEnd(new char[] { Path.DirectorySeparatorChar });
                if (sExcludedItem == sWindowsDir)
                {
                    objUtil.WriteUserProfile(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar, IBWINIDRIVEINI, ELMERAIDRIVE, "WinDir", "False");
                }
                else if (sExcludedItem == sTempDir)
                {
                    objUtil.WriteUserProfile(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar, IBWINIDRIVEINI, ELMERAIDRIVE, "Temp", "False");
                }
                else if (sExcludedItem == sInstFldr)
                {
                    objUtil.WriteUserProfile(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar, IBWINIDRIVEINI, ELMERAIDRIVE, "IBFLD", "False");
                }
                else if (!(GetVersion(1) == 2 && GetVersion(2) == 4))
                {
                    if (sExcludedItem == Environment.GetFolderPath(Environment.SpecialFolder.InternetCache))
                    {
                        objUtil.WriteUserProfile(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar, IBWINIDRIVEINI, ELMERAIDRIVE, "TempIntDir", "False");
                    }
                    else if (sExcludedItem == Environment.GetFolderPath(Environment.SpecialFolder.Cookies))
                    {
                        objUtil.WriteUserProfile(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar, IBWINIDRIVEINI, ELMERAIDRIVE, "Cookies", "False");
                    }
                    else
                    {
                        string strComFav = "";
                        StringBuilder all_users_favorites = new StringBuilder(255);
                        // Reads the all-users favorites folder into a 255-character buffer, using
                        // the shell's special-folder lookup for CSIDL_COMMON_FAVORITES.
                        SHGetSpecialFolderPath(IntPtr.Zero, all_users_favorites, CSIDL_COMMON_FAVORITES, false);
                        strComFav = all_users_favorites.ToString().TrimEnd(new char[] { Path.DirectorySeparatorChar });
                        if (sExcludedItem == strComFav)
                        {
                            objUtil.WriteUserProfile(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar, IBWINIDRIVEINI, ELMERAIDRIVE, "CommFav", "False");
                        }
                    }
                }
                // This block runs apart from the chain above, so the install folder writes both
                // IBFLD and IBFLD_APP when GetVersion(2) is 6 or more.
                if (GetVersion(2) >= 6)
                {
                    string strPersonalPath = "";
                    string strLocAppData = "";
                    // Either path comes back empty if the registry has no value, and the
                    // comparisons below then check against "\My Music" and similar.
                    strPersonalPath = GetDocumetPath("Personal");
                    strLocAppData = GetDocumetPath("Local AppData");

                    if (sExcludedItem.ToLowerInvariant() == (strPersonalPath + @"\My Music").ToLowerInvariant())
                    {
                        objUtil.WriteUserProfile(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar, IBWINIDRIVEINI, ELMERAIDRIVE, "VistaMusic", "False");
                    }
                    else if (sExcludedItem.ToLowerInvariant() == (strPersonalPath + @"\My Videos").ToLowerInvariant())
                    {
                        objUtil.WriteUserProfile(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar, IBWINIDRIVEINI, ELMERAIDRIVE, "VistaVideos", "False");
                    }
                    else if (sExcludedItem.ToLowerInvariant() == (strPersonalPath + @"\My Pictures").ToLowerInvariant())
                    {
                        objUtil.WriteUserProfile(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar, IBWINIDRIVEINI, ELMERAIDRIVE, "VistaPictures", "False");
                    }
                    else if (sExcludedItem.ToLowerInvariant() == (strLocAppData + "\\Application Data").ToLowerInvariant())
                    {
                        objUtil.WriteUserProfile(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar, IBWINIDRIVEINI, ELMERAIDRIVE, "VistaApplicationData", "False");
                    }
                    string strAllUserFolder = System.Environment.GetEnvironmentVariable("UserProfile");
                    // Uses the parent of the user-profile folder. For example, C:\Users\Admin
                    // becomes C:\Users\All Users. A profile value with no backslash, or no value
                    // at all, makes this throw, and the catch logs the error.
                    strAllUserFolder = strAllUserFolder.Substring(0, strAllUserFolder.LastIndexOf(@"\")) + @"\All Users";
                    if (sExcludedItem == strAllUserFolder)
                    {
                        objUtil.WriteUserProfile(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar, IBWINIDRIVEINI, ELMERAIDRIVE, "IBFLD_ALLUSERS", "False");
                    }
                    if (sExcludedItem == sInstFldr)
                    {
                        objUtil.WriteUserProfile(op.sAppPath + IBCOMMON + Path.DirectorySeparatorChar, IBWINIDRIVEINI, ELMERAIDRIVE, "IBFLD_APP", "False");
                    }
                }
            }
            catch (Exception e)
            {
                Write_Trace("Error in RemoveDefaultExcludedItem " + e.Message);
            }
        }
        /// <summary>
        /// Looks up a Shell Folders value under HKEY_CURRENT_USER and then under
        /// HKEY_LOCAL_MACHINE. It returns the first value found, with trailing separators removed,
        /// or an empty string when neither has it or the read fails.
        /// </summary>
        private string GetDocumetPath(string sRegKey)
        {
            object sResult = null;
            try
            {
                sResult = Util.ReadFromRegistry("HKEY_CURRENT_USER", "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders", sRegKey);
                if (sResult != null)
                {
                    return sResult.ToString().TrimEnd(new char[] { Path.DirectorySeparatorChar });
                }
                else
                {
                    sResult = Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders", sRegKey);
                    if (sResult != null)
                    {
                        return sResult.ToString().TrimEnd(new char[] { Path.DirectorySeparatorChar });
                    }
                }
                return string.Empty;
            }
            catch (Exception e)
            {
                Write_Trace("Error in GetDocumetPath: " + e.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Shows the operation-message panel with the given text and hides the restore-destination
        /// panel. The stop icon is hidden for BACKUP, SERVERBACKUP, BACKUPSET and NEWBACKUPSET, and
        /// left as it was for other application types.
        /// </summary>
        public void ShowOperationMsg(string OpName)
        {
            try
            {
                pnl_RestoreDestSelect.Hide();
                lbl_OpeartionMessage.Text = OpName;
                if (UserDetails.IDRIVEAPPLICATION == (int)ApplicationTypes.BACKUP || UserDetails.IDRIVEAPPLICATION == (int)ApplicationTypes.SERVERBACKUP )
                {
                    pic_StopOperartion.Visible = false;
                }
                else if (UserDetails.IDRIVEAPPLICATION == (int)ApplicationTypes.BACKUPSET || UserDetails.IDRIVEAPPLICATION == (int)ApplicationTypes.NEWBACKUPSET)
                {
                    pic_StopOperartion.Visible = false;
                }
                pnl_OpMessage.Show();
            }
            catch (Exception ex)
            {
                Write_Trace("ShowOperationMsg :  " + ex.Message);
            }
        }

        /// <summary>
        /// Hides the operation-message panel. The restore-destination panel comes back only when
        /// bShowRestoreLoc is set and the restore-to-original-location box is unchecked.
        /// </summary>
        private void StopProcessing()
        {
            try
            {
                pnl_OpMessage.Hide();
                lbl_OpeartionMessage.Text = "";
                if (bShowRestoreLoc && !chkRestoreOrigLoc.Checked)
                    pnl_RestoreDestSelect.Show();
                else
                    pnl_RestoreDestSelect.Hide();
            }
            catch (Exception ex)
            {
                Write_Trace("timer_Message_Tick :  " + ex.Message);
            }
        }

        /// <summary>
        /// Keeps the progress icon 2 px right of the message text and the stop icon 10 px right of
        /// the progress icon, so both follow the text as it resizes.
        /// </summary>
        private void lbl_OpeartionMessage_SizeChanged(object sender, EventArgs e)
        {
            pic_OnProcess.Location = new Point(lbl_OpeartionMessage.Right + 2, lbl_OpeartionMessage.Bottom - 7);
            pic_StopOperartion.Location = new Point(pic_OnProcess.Right + 10, lbl_OpeartionMessage.Top - 2);
        }


        /// <summary>
        /// Stops the running operation first, and only then hides the message panel and restores
        /// the destination panel's visibility.
        /// </summary>
        private void pic_StopOperartion_Click(object sender, EventArgs e)
        {
            StopOperation();
            StopProcessing();
        }
    }
}
