/*
 * Lays out the search page-number labels and the version-history panel, loads a selected file's
 * version list, and decides, each time the remote tree's context menu opens, which of its items
 * are visible and enabled. Version requests from the search list and from the remote tree both go
 * through VersionMenuClick. It builds a VersionHistory for the path, loads it with the tree mode,
 * device ID and trash flag, then writes a shortened path into the panel heading.
 * Menu_Restore_Opening sets item states in stages, so a later rule can override an earlier one.
 * The search arrow buttons swap images on mouse down and up.
 */
#region "NameSpaces"
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Resources;

using IDComponent;
using IDComponent.Utility;
using IDComponent.AppResource;

using TreeView.Controls.Tree;

using UserControls;
using UserControls.Utility;
using System.Linq;


using System.Web;

using Client.Forms;
using Client.Utility;
using Client.TreeViews;
using Client.ClientEVSOperations;
using System.Drawing;

#endregion
namespace Client.Forms
{
    public partial class Main_UI : Form
    {
        #region Global Methods
        /// <summary>
        /// Lines the labels up right to left, starting from the left edge of pictSearchPrev with a
        /// 2-pixel gap between them. Each label uses the Left just computed for its right
        /// neighbour, so the order of the steps matters. Example: if pictSearchPrev.Left is 500 and
        /// lbl_SrchPgNo3 is 20 wide, that label goes at 478, and lbl_SrchPgNo2 is placed from 478.
        /// </summary>
        private void ArrangeSearchPageNo()
        {
            try
            {
                lbl_SrchPgNo3.Left = pictSearchPrev.Left - lbl_SrchPgNo3.Width - 2;
                lbl_SrchPgNo2.Left = lbl_SrchPgNo3.Left - lbl_SrchPgNo2.Width - 2;
                lbl_SepratorSrchPg.Left = lbl_SrchPgNo2.Left - lbl_SepratorSrchPg.Width - 2;
                lbl_SrchPgNo1.Left = lbl_SepratorSrchPg.Left - lbl_SrchPgNo1.Width - 2;
            }
            catch (Exception ex)
            {
                Write_Trace("ArrangeSearchPageNo: " + ex.ToString());
            }
        }

        public void UpdateSearchCount(string start, string end)
        {
        }

        /// <summary>
        /// Opens the lower split panel and moves the search list into the upper one. It fills the
        /// version panel and stacks the close icon, the file-name label and the version list inside
        /// it.
        /// </summary>
        public void ShowVersionListView()
        {
            try
            {
                splitContainer2.Panel2Collapsed = false;
                // A WinForms control has only one parent, so adding listView_Search here takes it
                // out of its current container.
                splitContainer2.Panel1.Controls.Add(listView_Search);


                pnl_VersionHistory.Dock = DockStyle.Fill;
                // Undocking lets the Width here and the Top set below take effect; Fill docking
                // would override both.
                listview_VersionHistory.Dock = DockStyle.None;
                listview_VersionHistory.Width = pnl_VersionHistory.Width;
                pnl_VersionHistory.Visible = true;
                pnl_VersionHistory.BringToFront();
                pnl_VersionHistory.Focus();
                pict_CloseVerHistory.Top = 5;
                // Puts the close icon 5 pixels in from the panel's right edge, level with the
                // 5-pixel top margin.
                pict_CloseVerHistory.Left = pnl_VersionHistory.Width - pict_CloseVerHistory.Width - 5;

                lblVersionFileName.Show();
                pict_CloseVerHistory.Show();
                lblVersionFileName.Top = 0;
                lblVersionFileName.Left = 2;
                lblVersionFileName.Height = 20;
                lblVersionFileName.Width = pnl_VersionHistory.Width - 5;
                // The list starts under the label: 0 + 20 + 5 puts its Top at 25.
                listview_VersionHistory.Top = lblVersionFileName.Top + lblVersionFileName.Height + 5;
                // Integer arithmetic gives three quarters of the height to the upper panel. A
                // 400-pixel container gives a splitter distance of 300.
                splitContainer2.SplitterDistance = (splitContainer2.Height * 3) / 4;
            }
            catch (Exception ex)
            {
                Write_Trace("ShowVersionListView: " + ex.ToString());
            }
        }
        #endregion

        #region Menu EVENTS Common
        /// <summary>
        /// Get the file version list info
        /// </summary>
        /// <param name="strRemoteFilePath">File path</param>
        private void VersionMenuClick(string strRemoteFilePath, bool isTrash)
        {
            // Called by both version menu handlers with the display path and a trash flag. The
            // heading text is built only after the VersionHistory has loaded. Any exception is
            // only traced, so the panel may be left partly filled.
            var sFuncName = "";
            GlobalOperation objGlobalOpration = new GlobalOperation();
            Util objUtility = new Util(objGlobalOpration.sLogPath, objGlobalOpration.sEXEPath);

            strRemoteFilePath = strRemoteFilePath.Trim();

            try
            {
                // deviceID stays empty when the remote tree or its inner tree view is null, and
                // the empty value is still passed to the loader.
                VersionHistory objVersionHistory = new VersionHistory(ref listview_VersionHistory, pnl_VersionHistory, strRemoteFilePath, objGlobal);
                string deviceID = string.Empty;
                if (TreeView_Remote != null && TreeView_Remote.m_treeViewAdv != null)
                {
                    deviceID = TreeView_Remote.m_treeViewAdv.DeviceID;
                }
                objVersionHistory.cont_VersisonHistory(IsLocalTreeview, deviceID, isTrash);

                //Adding file name on Item of list view.
                if (strRemoteFilePath.Trim() != "")
                {
                    try
                    {
                        // Long paths are shortened for the heading. Slashes become backslashes,
                        // and the last segment, with its leading backslash, is kept. Before it
                        // goes only the first (46 − segment length) characters, followed by
                        // "....". Example: a 70-character path ending in "\report.txt" (11
                        // characters) keeps 35 leading characters, for 50 in all.
                        if (strRemoteFilePath.Length > 60)
                        {
                            strRemoteFilePath = strRemoteFilePath.Replace('/', '\\');
                            // With no separator in the path, LastIndexOf returns -1 and Substring
                            // throws. A final segment of 47 to 49 characters makes the length
                            // negative and also throws. The empty catch then leaves the path
                            // unshortened, except that its slashes are already backslashes.
                            string sFileOrFolderName = strRemoteFilePath.Substring(strRemoteFilePath.LastIndexOf('\\'));
                            if (sFileOrFolderName.Length < 50)
                            {
                                strRemoteFilePath = strRemoteFilePath.Substring(0, 46 - sFileOrFolderName.Length) + "...." + sFileOrFolderName;
                            }
                        }
                    }
                    catch { }
                    // For application types 1 and 4 the heading shows the path with forward
                    // slashes. Other types prefix it with GetPortablePath() and the user name and
                    // use backslashes. Both forms end with an apostrophe.
                    if (UserDetails.IDRIVEAPPLICATION == (1) || UserDetails.IDRIVEAPPLICATION == 4)
                    {
                        lblVersionFileName.Text = LocalizationUtility.GetLocalizedMessage("MSG_PREV_VER") + strRemoteFilePath.Replace("\\", "/") + "'";
                    }
                    else
                    {
                        lblVersionFileName.Text = LocalizationUtility.GetLocalizedMessage("MSG_PREV_VER") + GetPortablePath() + objGlobalOpration.sUsername + "\\" + strRemoteFilePath.Replace('/', '\\') + "'";
                    }
                }
                // Runs after the list is loaded and the heading is set; a blank path skips only
                // the heading.
                ShowProcessing(false, LocalizationUtility.GetLocalizedMessage("MSG_GEN_VER_LIST"));
            }
            catch
            {
                objUtility.Write_Trace("Error in the function - VersionMenuClick: " + sFuncName);
            }
        }

        /// <summary>
        /// Menu version event
        /// </summary>
        /// <param name="sender">Menu item reference</param>
        /// <param name="e">Menu event arguments</param>
        private void mnuSearchVersion_Click(object sender, EventArgs e)
        {
            var sFuncName = "";
            GlobalOperation objGlobalOpration = new GlobalOperation();
            Util objUtility = new Util(objGlobalOpration.sLogPath, objGlobalOpration.sEXEPath);
            try
            {
                // SelectedItems[0] throws when nothing is selected in the search results. The
                // catch below then only writes a trace line.
                ListViewItem selLVI = (ListViewItem)listView_Search.m_ListViewControl.SelectedItems[0];
                m_VersionFileName = listView_Search.m_ListViewControl.SelectedItems[0].Text;
                // Without a dedup server the trash flag follows IsTrashSearch. With one, only
                // non-trash searches open a version list; a dedup trash search does nothing.
                if (!UtilDedup.Instance.IsDedupServer)
                {
                    if (IsTrashSearch)
                    {
                        VersionMenuClick(selLVI.Text, true);
                    }
                    else
                    {
                        VersionMenuClick(selLVI.Text, false);
                    }
                }
                else if (UtilDedup.Instance.IsDedupServer && !IsTrashSearch)
                {
                    VersionMenuClick(selLVI.Text, false);
                }
            }
            catch
            {
                objUtility.Write_Trace("Error in function - mnuSearchVersion_Click: " + sFuncName);
            }
        }

        private void mnu_Version_Click(object sender, EventArgs e)
        {
            const string sFuncName = "";
            GlobalOperation objGlobalOpration = new GlobalOperation();
            Util objUtility = new Util(objGlobalOpration.sLogPath, objGlobalOpration.sEXEPath);

            string fileStrings = string.Empty;
            // The name is built from a resource prefix plus the selected node's text, outside the
            // try. m_VersionFileName is updated even when a running restore makes the handler
            // return straight after.
            fileStrings = ResourceDictionary.Resources.GetResource("MenuVersionFileNamePrefix") + TreeView_Remote.m_treeViewAdv.SelectedNode.ToString();
                       

            m_VersionFileName = fileStrings;
            if (bRestoreIsRunning)
                return;

            try
            {
                // The routing differs from the search handler. Without a dedup server the request
                // is always non-trash. With one, the trash flag follows IsTrashSearch.
                if (!UtilDedup.Instance.IsDedupServer)
                {
                    VersionMenuClick(fileStrings, false);
                }
                else if (UtilDedup.Instance.IsDedupServer && IsTrashSearch)
                {
                    VersionMenuClick(fileStrings, true);
                }
                else if (UtilDedup.Instance.IsDedupServer && !IsTrashSearch)
                {
                    VersionMenuClick(fileStrings, false);
                }
                
            }
            catch
            {
                objUtility.Write_Trace("Error in function - mnu_Version_Click: " + sFuncName);
            }

        }

        #endregion
        /// <summary>
        /// Shows the version panel and then sets up the list for whole-row selection without
        /// checkboxes. Headers are localized only when exactly three columns exist. Column 0's
        /// width and Tag are set regardless, so a list with no columns throws, and only the
        /// exception message is traced.
        /// </summary>
        public void ShowVersionHistory()
        {
            try
            {
                ShowVersionListView();
                listview_VersionHistory.m_ListViewControl.FullRowSelect = true;
                if (listview_VersionHistory.m_ListViewControl.Columns.Count == 3)
                {
                    listview_VersionHistory.m_ListViewControl.Columns[0].Text = LocalizationUtility.GetLocalizedMessage("MAINUI_LOCALTV_COLUMN_VERSION");
                    listview_VersionHistory.m_ListViewControl.Columns[1].Text = LocalizationUtility.GetLocalizedMessage("MAINUI_LOCALTV_COLUMN_SIZE");
                    listview_VersionHistory.m_ListViewControl.Columns[2].Text = LocalizationUtility.GetLocalizedMessage("MAINUI_LOCALTV_COLUMN_DATEMODIFIED");
                }
                listview_VersionHistory.m_ListViewControl.Columns[0].Width = 100;
                listview_VersionHistory.m_ListViewControl.Columns[0].Tag = "int";
                listview_VersionHistory.m_ListViewControl.CheckBoxes = false;
            }
            catch (Exception ex)
            {
                Write_Trace("ShowVersionHistory :  " + ex.Message);
            }
        }

        /// <summary>
        /// Cancels the menu when the remote tree is disabled, when nothing is selected, or when the
        /// selection's Tag is exactly an ExpanderItem. Otherwise item states are set in order:
        /// RecreateDB, Share and Reindex, the version items, then a file branch or a folder branch.
        /// Later assignments override earlier ones. Only the folder branch rebinds versionsCombo.
        /// </summary>
        private void Menu_Restore_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

            try
            {
                if (!TreeView_Remote.m_treeViewAdv.Enabled)
                {
                    e.Cancel = true;
                    return;
                }
                BaseItem selNode = null;
                if (_treeView_Remote.SelectedNode != null)
                {
                    selNode = (BaseItem)_treeView_Remote.SelectedNode.Tag;
                }
                // RecreateDB is offered only on the "My Account" root for non-rsync users. It is
                // visible only when the RecreateDB entry in the user's profile INI reads exactly
                // "1"; any other or missing value hides it.
                if (selNode != null && selNode.ItemPath == "My Account" && !UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    GlobalOperation objGlobal = new GlobalOperation();
                    var bValue = string.Empty;

                    //Read the RecreateDB setting from the user profile INI
                    objUtil.ReadUserProfile(objGlobal.sAppPath + IBCOMMON + "\\" + objGlobal.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "RecreateDB", ref bValue);
                    if (bValue == "1")
                        mnu_RecreateDB.Visible = true;
                    else
                        mnu_RecreateDB.Visible = false;
                    mnu_RecreateDB.Enabled = true;
                }
                else
                {
                    mnu_RecreateDB.Visible = false;
                }

                bool bIsRunningOp = false;
                shareToolStripMenuItem.Visible = bool.Parse(ResourceDictionary.Resources.GetResource("ShareToolStripMenuItemVisible"));
                mnu_Reindex.Visible = bool.Parse(ResourceDictionary.Resources.GetResource("MenuReindexVisible"));
                // Each branch overwrites both values just read from resources. The local tree
                // shows Reindex and hides Share. The remote tree hides Reindex and shows Share
                // except in snapshot search.
                if (IsLocalTreeview)
                {
                    mnu_Reindex.Visible = true;
                    shareToolStripMenuItem.Visible = false;
                }

                else
                {
                    mnu_Reindex.Visible = false;
                    if (!IsSnapshotSearch)
                    {
                        shareToolStripMenuItem.Visible = true;
                    }
                    else
                    {
                        shareToolStripMenuItem.Visible = false;
                    }
                }
                // Baseline for the version items: both are hidden for rsync users, in the local
                // tree, and in snapshot or trash search. Otherwise Version is shown, and Restore
                // Versions too unless on a dedup server. The file and folder branches refine these
                // values.
                if (UserDetails.GetUserDetailsObj().bIsRsyncUser ||
                    IsLocalTreeview || IsSnapshotSearch || IsTrashSearch)
                {
                    mnu_Version.Visible = false;
                    mnu_RestoreVersions.Visible = false;
                }
                else
                {
                    mnu_Version.Visible = true;
                    mnu_RestoreVersions.Visible = !UtilDedup.Instance.IsDedupServer;
                }

                BaseItem selectedNode = null;
                if (_treeView_Remote.SelectedNode != null)
                {
                    selectedNode = (BaseItem)_treeView_Remote.SelectedNode.Tag;
                    // GetType() is compared exactly, so only ExpanderItem itself cancels the menu,
                    // not a type derived from it.
                    if (selectedNode.GetType() == typeof(ExpanderItem))
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {
                    e.Cancel = true;
                    return;
                }



                if (selectedNode.IsFile)
                {

                    // Rename and its textbox are hidden on a dedup server and in trash search
                    // against an optimized DB, and shown otherwise.
                    if (!UtilDedup.Instance.IsDedupServer)
                    {
                        if (IsTrashSearch && UserDetails.IsOptimizedDB)
                        {
                            mnu_Rename.Visible = false;
                            mnu_RenameTextbox.Visible = false;
                        }
                        else
                        {
                            mnu_Rename.Visible = true;
                            mnu_RenameTextbox.Visible = true;
                        }

                    }
                    else
                    {
                        mnu_Rename.Visible = false;
                        mnu_RenameTextbox.Visible = false;
                    }
                    // Files cannot have their size read, be refreshed, be searched, have versions
                    // restored or be reindexed.
                    mnu_GetFolderSize.Enabled = false;
                    mnu_RefreshFolder.Enabled = false;

                    searchToolStripMenuItem.Enabled = false;
                    mnu_RestoreVersions.Visible = false;
                    mnu_Reindex.Visible = false;

                    // This re-decides only Rename's visibility. Application types 2 and 3 and the
                    // local tree hide it, while the textbox keeps the value set above.
                    if (UserDetails.IDRIVEAPPLICATION == 2 || UserDetails.IDRIVEAPPLICATION == 3 || IsLocalTreeview)
                        mnu_Rename.Visible = false;
                    else if (!UtilDedup.Instance.IsDedupServer)
                    {
                        if (IsTrashSearch && UserDetails.IsOptimizedDB)
                        { mnu_Rename.Visible = false; }
                        else
                        { mnu_Rename.Visible = true; }
                    }


                    // The match is case-insensitive and anywhere in the path. Any "backup_nightly"
                    // path disables both Rename and Share. Otherwise Share is enabled unless the
                    // path contains "encrypted_data", and Rename is enabled only off a dedup
                    // server.
                    if (selectedNode.ItemPath.ToLowerInvariant().IndexOf("backup_nightly", 0) == -1)
                    {
                        if (!UtilDedup.Instance.IsDedupServer)
                        {
                            mnu_Rename.Enabled = true;
                        }
                        if (selectedNode.ItemPath.ToLowerInvariant().IndexOf("encrypted_data", 0) == -1)
                        {
                            shareToolStripMenuItem.Enabled = true;
                        }
                        else
                        {
                            shareToolStripMenuItem.Enabled = false;
                        }
                    }
                    else
                    {
                        mnu_Rename.Enabled = false;
                        shareToolStripMenuItem.Enabled = false;
                    }
                    if (selectedNode != null)
                    {
                        // Version is offered only for files with more than one stored version,
                        // outside snapshot and trash search. "3" shows it, while "1" or an empty
                        // value hides it. Over 1 in a snapshot or trash search keeps the hidden
                        // state from above. Non-numeric text or a value above 32767 makes
                        // Convert.ToInt16 throw, and the catch ends the method.
                        if (selectedNode.Version != "" && Convert.ToInt16(selectedNode.Version) > 1)
                        {

                            if (Convert.ToInt16(selectedNode.Version) > 1 && !(IsSnapshotSearch) && !(IsTrashSearch))
                            {
                                mnu_Version.Visible = true;
                                mnu_Version.Enabled = true;
                            }


                        }
                        else
                        {
                            mnu_Version.Visible = false;
                            mnu_Version.Enabled = false;
                        }
                    }

                    // In trash search on a dedup server or optimized DB,
                    // ContextMenuItemsDisplay(false, true) makes the final settings for files and
                    // the method returns.
                    if ((UtilDedup.Instance.IsDedupServer || UserDetails.IsOptimizedDB) && IsTrashSearch)
                    {
                        ContextMenuItemsDisplay(false, true);
                        return;
                    }
                }
                else
                {
                    // Folders never offer Version, and they can always be refreshed and searched.
                    mnu_Version.Visible = false;
                    mnu_Version.Enabled = false;
                    mnu_RefreshFolder.Enabled = true;

                    searchToolStripMenuItem.Enabled = true;

                    // Three folder cases follow: an ordinary folder, the "My Device" node, and the
                    // "My Account" root.
                    if (selectedNode.ItemPath != "My Account")
                    {
                        if (selectedNode.ItemPath != "My Device")
                        {
                            // A folder named exactly "encrypted_data" (any case), or any path
                            // containing "backup_nightly", cannot be renamed or shared. Other
                            // folders also get Create Folder and Search.
                            if (selectedNode.ItemPath.ToLowerInvariant() != "encrypted_data" && selectedNode.ItemPath.ToLowerInvariant().IndexOf("backup_nightly", 0) == -1)
                            {
                                mnu_Rename.Enabled = true;
                                shareToolStripMenuItem.Enabled = true;
                                if (selectedNode.ItemPath.ToLowerInvariant().IndexOf("backup_nightly", 0) == -1)
                                {
                                    mnu_CreateFolder.Enabled = true;
                                    searchToolStripMenuItem.Enabled = true;
                                }
                                else
                                {
                                    mnu_CreateFolder.Enabled = false;
                                    shareToolStripMenuItem.Enabled = false;
                                    searchToolStripMenuItem.Enabled = true;
                                }
                            }
                            else
                            {
                                mnu_Rename.Enabled = false;
                                shareToolStripMenuItem.Enabled = false;
                            }
                            // Share is also disabled when "encrypted_data" appears anywhere in the
                            // path, for example in a subfolder of it.
                            if (shareToolStripMenuItem.Enabled == true)
                            {
                                if (selectedNode.ItemPath.ToLowerInvariant().IndexOf("encrypted_data", 0) != -1)
                                {
                                    shareToolStripMenuItem.Enabled = false;
                                }
                            }

                            // Looks for a device whose RefFolder matches "/" + ItemPath + "/",
                            // ignoring case; ItemPath "Laptop" matches "/laptop/". A match
                            // disables Rename. With no match, First() throws
                            // InvalidOperationException and the empty catch leaves Rename as set
                            // above.
                            string refFolder = string.Empty;
                            try
                            {
                                if (m_FBModel.devices != null && m_FBModel.devices.Count > 0)
                                {
                                    refFolder = ((IEnumerable<string>)((from dev in ((IEnumerable)m_FBModel.devices).Cast<Device>().AsEnumerable()
                                                                        where string.Compare(dev.RefFolder, "/" + selectedNode.ItemPath + "/", true) == 0
                                                                        select dev.RefFolder).ToList<string>())).First<string>();

                                    if (!string.IsNullOrEmpty(refFolder))
                                    {
                                        // The compare ignores case, like the lookup above.
                                        if (string.Compare(refFolder, "/" + selectedNode.ItemPath + "/", true) == 0)
                                        {
                                            mnu_Rename.Enabled = false;
                                        }
                                        else
                                        {
                                            mnu_Rename.Enabled = true;
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }

                            mnu_Reindex.Visible = false;
                        }
                        else
                        {
                            // On "My Device", Reindex is shown but enabled only when every tracked
                            // operation has completed and no backup or restore is running.
                            // bIsRunningOp is set for this node in every case, so Get Folder Size
                            // is disabled here.
                            mnu_Rename.Enabled = false;
                            mnu_Reindex.Visible = true;
                            mnu_RestoreVersions.Visible = false;
                            if (m_OperComplete.IsDeleteComplete && m_OperComplete.IsRenameComplete
                                && m_OperComplete.IsSearchComplete && m_OperComplete.IsReindexingComplete
                                && m_OperComplete.IsGetFldSizeComplete && m_OperComplete.IsAuthlistComplete
                                && !bBackupIsRunning && !bRestoreIsRunning)
                            {
                                mnu_Reindex.Enabled = true;
                            }
                            else
                            {
                                mnu_Reindex.Enabled = false;
                            }
                            bIsRunningOp = true;
                        }
                        if (bIsRunningOp)
                        {
                            mnu_GetFolderSize.Enabled = false;
                        }
                        else
                        {
                            mnu_GetFolderSize.Enabled = true;
                        }


                        // Runs for the "My Device" case too, so the hiding of Restore Versions
                        // above is replaced by this rule. It stays hidden only for rsync users,
                        // the local tree or a dedup server.
                        if (UserDetails.GetUserDetailsObj().bIsRsyncUser ||
                        IsLocalTreeview)
                        {
                            mnu_RestoreVersions.Visible = false;
                        }
                        else
                        {
                            mnu_RestoreVersions.Visible = !UtilDedup.Instance.IsDedupServer;
                        }
                    }
                    else
                    {
                        // The "My Account" root cannot be renamed, sized or shared, and has no
                        // Restore Versions.
                        mnu_Rename.Enabled = false;
                        mnu_GetFolderSize.Enabled = false;

                        shareToolStripMenuItem.Enabled = false;

                        mnu_RestoreVersions.Visible = false;

                    }
                    // Rename visibility for folders follows the same dedup and optimized-DB trash
                    // rules as for files. The local tree hides Rename but leaves its textbox
                    // untouched.
                    if (IsLocalTreeview)
                    {
                        mnu_Rename.Visible = false;
                    }
                    else
                    {
                        if (!UtilDedup.Instance.IsDedupServer)
                        {
                            if (IsTrashSearch && UserDetails.IsOptimizedDB)
                            {
                                mnu_Rename.Visible = false;
                                mnu_RenameTextbox.Visible = false;
                            }
                            else
                            {
                                mnu_Rename.Visible = true;
                                mnu_RenameTextbox.Visible = true;
                            }
                        }
                        else
                        {
                            mnu_Rename.Visible = false;
                            mnu_RenameTextbox.Visible = false;
                        }
                        mnu_RestoreVersions.Enabled = true;

                    }

                    // Application type 3 never offers Version, whatever was decided above.
                    if (UserDetails.IDRIVEAPPLICATION == 3)
                        mnu_Version.Visible = false;

                    // On a dedup server or optimized DB, trash and snapshot searches hand the item
                    // states to ContextMenuItemsDisplay(false, false). Snapshot search then shows
                    // Get Folder Size again.
                    if (UtilDedup.Instance.IsDedupServer || UserDetails.IsOptimizedDB)
                    {
                        if (IsTrashSearch || IsSnapshotSearch)
                        {
                            ContextMenuItemsDisplay(false, false);
                            if (IsSnapshotSearch)
                                mnu_GetFolderSize.Visible = true;
                        }
                    }

                    // The handler is detached first so that resetting the index and rebinding the
                    // data source do not run versionsCombo_SelectedIndexChanged.
                    versionsCombo.SelectedIndexChanged -= versionsCombo_SelectedIndexChanged;
                    if (versionsCombo.ComboBox.DataSource != null)
                    {
                        versionsCombo.ComboBox.SelectedIndex = 0;
                    }
                    // The combo box is hosted in a ToolStrip and needs a BindingContext for
                    // DataSource binding to work, so it takes the form's. Each item shows
                    // VersionString and yields VersionIndex as its value.
                    this.versionsCombo.ComboBox.BindingContext = this.BindingContext;
                    this.versionsCombo.ComboBox.DataSource = VerDetailInitList;

                    this.versionsCombo.ComboBox.DisplayMember = "VersionString";
                    this.versionsCombo.ComboBox.ValueMember = "VersionIndex";
                }
            }

            catch (Exception ex)
            {
                Write_Trace("Menu_Restore_Opening :  " + ex.Message);
            }
        }
        #region Menu EVENTS for TreeView_Remote
        /// <summary>
        /// Shows the pressed image while the mouse button is down; the MouseUp handler below puts
        /// the normal image back.
        /// </summary>
        private void pictSearchPrev_MouseDown(object sender, MouseEventArgs e)
        {
            pictSearchPrev.Image = Backup.Properties.Resources.search_prev_clk;
        }

        private void pictSearchPrev_MouseUp(object sender, MouseEventArgs e)
        {
            pictSearchPrev.Image = Backup.Properties.Resources.search_prev_nor;
        }

        /// <summary>
        /// Same pressed and normal image swap for the next-page arrow.
        /// </summary>
        private void pictSearchNext_MouseDown(object sender, MouseEventArgs e)
        {
            pictSearchNext.Image = Backup.Properties.Resources.search_next_clk;
        }

        private void pictSearchNext_MouseUp(object sender, MouseEventArgs e)
        {
            pictSearchNext.Image = Backup.Properties.Resources.search_next_nor;
        }

        #endregion

    }
}
