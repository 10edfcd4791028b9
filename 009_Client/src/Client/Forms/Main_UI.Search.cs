/*
 * Builds the search, trash and snapshot views of the main window's Restore tab, and lays out the
 * blue header strip that hosts their icon panels. AlignMainUIComponents moves the header labels
 * and icon panels into pnl_BlueStrip and places them from the strip's width. Pressing Enter in the
 * search box runs a search through the Search class, and first switches the window with
 * UpdateSearchWindow or UpdateTrashWindow. Those two, and UpdateSnapshotWindow, set shared flags
 * such as IsSearchWindow, IsTrashSearch, IsSnapshotSearch and m_LastTabIndex that other parts of
 * the form read. Each method catches its own exceptions, writes them to the trace with its name as
 * a prefix and goes on.
 */
using Client.ClientEVSOperations;
using Client.Utility;
using IDComponent;
using IDComponent.Utility;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using UserControls;
using UserControls.Utility;
using BriveDor;

namespace Client.Forms
{
    public partial class Main_UI : Form
    {
        #region Methods
        /// <summary>
        /// Creates the remote LocalBrowse instance on the thread that owns _treeView_Remote, so the
        /// browser is always built on the UI thread even when this is called from a worker.
        /// </summary>
        private void InitializeBrowseTree()
        {
            try
            {
                if (_treeView_Remote.InvokeRequired)
                {
                    // When the tree's handle belongs to another thread, this.Invoke runs the
                    // construction synchronously on the form's thread before the method returns.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        m_RemoteBrowser = new LocalBrowse("RemoteBrowser", "*.*");
                    }));
                }
                else
                {
                    m_RemoteBrowser = new LocalBrowse("RemoteBrowser", "*.*");
                }
            }
            catch (Exception ex)
            {
                Write_Trace("InitializeRemoteTree: " + ex.Message);
            }
        }

        /// <summary>
        /// Reparents the header labels and toolbar panels into pnl_BlueStrip and anchors them to
        /// its right edge. Positions come from pnl_BlueStrip.Width, so it must run after the strip
        /// has its final width, and again after it is resized.
        /// </summary>
        public void AlignMainUIComponents()
        {
            GlobalOperation globalOperation = new GlobalOperation();
            IDComponent.Utility.Util util = new IDComponent.Utility.Util(globalOperation.sAppPath, globalOperation.sEXEPath);
            string left = string.Empty;

            try
            {
                // The strip becomes a direct child of the form, and a transparent back colour lets
                // the form's background show through behind the strip's children.
                pnl_BlueStrip.Parent = this;
                pnl_BlueStrip.BackColor = System.Drawing.Color.Transparent;

                Point ScreenPos;
                // The label is moved only once: its form coordinates are turned into screen
                // coordinates and then into strip coordinates, so it keeps its place on screen.
                // For example, a label at (40, 12) with the strip at form (0, 30) becomes (40,
                // -18) and is then shifted 10 px to (50, -18).
                if (this.lbl_Header.Parent != this.pnl_BlueStrip)
                {
                    ScreenPos = this.PointToScreen(this.lbl_Header.Location);
                    ScreenPos = this.pnl_BlueStrip.PointToClient(ScreenPos);
                    this.lbl_Header.Parent = this.pnl_BlueStrip;
                    this.lbl_Header.Location = new Point(ScreenPos.X + 10, ScreenPos.Y);
                }

                if (this.lblSearchPath.Parent != this.pnl_BlueStrip)
                {
                    ScreenPos = this.PointToScreen(this.lblSearchPath.Location);
                    ScreenPos = this.pnl_BlueStrip.PointToClient(ScreenPos);
                    this.lblSearchPath.Parent = this.pnl_BlueStrip;
                    this.lblSearchPath.Location = new Point(ScreenPos.X + 10, ScreenPos.Y);
                }

                this.pnl_Help.Parent = this.pnl_BlueStrip;
                // Help sits 5 px from the strip's right edge. With a strip 800 wide and help 60
                // wide, X = 800 - 65 = 735 and Y = 8.
                this.pnl_Help.Location = new Point(this.pnl_BlueStrip.Width - (this.pnl_Help.Width + 5), 8);

                this.pnl_LogFilter.Parent = this.pnl_BlueStrip;
                // The log filter goes 10 px left of the help panel, so it depends on the line
                // above. For example, 735 - 100 - 10 = 625, at help's top.
                this.pnl_LogFilter.Location = new Point(this.pnl_Help.Left - this.pnl_LogFilter.Width - 10, this.pnl_Help.Top);

                this.pnl_Sync.Parent = this.pnl_BlueStrip;
                // The sync and language panels share one slot left of the help icon. For example,
                // 800 - (120 + 15) - 24 = 641. Only one of them is expected to be visible at a
                // time, and the Update*Window methods hide both.
                this.pnl_Sync.Location = new Point(this.pnl_BlueStrip.Width - (this.pnl_Sync.Width + 15) - this.pictHelp.Width, 5);

                this.pnlChooseLanguage.Parent = this.pnl_BlueStrip;
                this.pnlChooseLanguage.Location = new Point(this.pnl_BlueStrip.Width - (this.pnlChooseLanguage.Width + 15) - this.pictHelp.Width, 5);

                this.pictSelectiveSync.Parent = this.pnl_BlueStrip;

                #region restore Panel
                this.pnl_BriveDorSync.Parent = this.pnl_BlueStrip;
                this.pnl_RestoreSch.Parent = this.pnl_BlueStrip;
                this.pnl_RestoreSch.Location = new Point(this.pnl_BlueStrip.Width - (this.pnl_RestoreSch.Width + 15) - this.pictHelp.Width, 5);

                // For application values 2 and 3, the portable panel is placed 20 px from the
                // right edge, and then both it and pnl_RestoreIcons are left hidden.
                if (UserDetails.IDRIVEAPPLICATION == 2 || UserDetails.IDRIVEAPPLICATION == 3)
                {
                    this.pnl_RestorePortable.Show();
                    this.pnl_RestorePortable.Parent = this.pnl_BlueStrip;
                    this.pnl_RestorePortable.Location = new Point(this.pnl_BlueStrip.Width - (this.pnl_RestorePortable.Width + 20), 7);
                    this.pnl_RestoreIcons.Hide();
                    this.pnl_RestorePortable.Hide();
                }
                this.pnl_RestoreIcons.Parent = this.pnl_BlueStrip;
                // For application value 4, the restore icons sit left of the schedule panel. For
                // example, 800 - 150 - 20 - 100 = 530 at Y 3. Otherwise they sit left of the help
                // icon: 800 - (150 + 10) - 24 = 616 at Y 5.
                if (UserDetails.IDRIVEAPPLICATION == 4)
                {
                    this.pnl_RestoreIcons.Location = new Point(this.pnl_BlueStrip.Width - this.pnl_RestoreIcons.Width - 20 - this.pnl_RestoreSch.Width, 3);
                }
                else
                {
                    this.pnl_RestoreIcons.Location = new Point(this.pnl_BlueStrip.Width - (this.pnl_RestoreIcons.Width + 10) - this.pictHelp.Width, 5);
                }

                #endregion

                #region RestoreSet SearchPage

                this.pnl_SearchIcons.Parent = this.pnl_BlueStrip;
                this.pnl_SearchIcons.Location = new Point(this.pnl_BlueStrip.Width - (this.pnl_SearchIcons.Width + 20), 3);

                // Search and trash icons get the same right-edge slot, and UpdateTrashWindow later
                // shifts the trash icons further left by the help icon's width.
                this.pnl_TrashIcons.Parent = this.pnl_BlueStrip;
                this.pnl_TrashIcons.Location = new Point(this.pnl_BlueStrip.Width - (this.pnl_TrashIcons.Width + 20), 3);

                
                #endregion
            }
            catch (Exception ex)
            {
                Write_Trace("AlignMainUIComponents: " + ex.Message);
            }
        }

        /// <summary>
        /// Handles each keystroke in the search box and starts a search on Enter. Keystrokes before
        /// login are swallowed by setting Handled, so nothing is typed.
        /// </summary>
        private void SearchBar_txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (!UserDetails.GetUserDetailsObj().bLogedin)
                {
                    e.Handled = true;
                    return;
                }
                // The placeholder strings are reloaded first so the comparison uses the current
                // language. Placeholder text matched case-insensitively is cleared before the key
                // lands, so typing replaces it.
                setSearchParameters();
                if ((SearchBar.SearchText.ToLowerInvariant() == searchAccount.ToLowerInvariant()) || (SearchBar.SearchText.ToLowerInvariant() == searchTrash.ToLowerInvariant()) || (SearchBar.SearchText.ToLowerInvariant() == searchPoratble.ToLowerInvariant()))
                {
                    SearchBar.SearchText = "";
                }
                SearchBar.m_RoundTextbox.ForeColor = Color.Black;

                // Character 13 is carriage return (Enter), and an empty box never starts a search.
                if (e.KeyChar == 13 && SearchBar.m_RoundTextbox.Text != "")
                {
                    if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                    {
                        // For these users, a search is refused with a message while a backup or
                        // restore is running.
                        if (bBackupIsRunning)
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPUNDERWAY"), "", MessageBoxFormButtons.OK);
                            return;
                        }
                        else if (bRestoreIsRunning)
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_RSTUNDERWAY"), "", MessageBoxFormButtons.OK);
                            return;
                        }
                    }

                    // Searches run only after reindexing reports complete. Otherwise the user gets
                    // a message and the results list is left untouched.
                    if (m_OperComplete.IsReindexingComplete)
                    {
                        this.listView_Search.m_ListViewControl.Items.Clear();

                        // IsTrashSearch is set by UpdateTrashWindow, so once the trash view is
                        // open, later Enter presses search the trash instead of the account or
                        // device.
                        if (!IsTrashSearch)
                        {
                            // bIsLocalBkp must be set before UpdateSearchWindow is called, because
                            // that method reads it to pick the header text and to hide the share
                            // menu and icon.
                            if ((tab_MainTabCntrl.SelectedTab == Backuptabpage && isLocalBackupSelected) || (tab_MainTabCntrl.SelectedTab == Restoretabpage && IsLocalTreeview))
                            {
                                bIsLocalBkp = true;
                            }
                            else
                            {
                                bIsLocalBkp = false;
                            }

                            if (UserDetails.IDRIVEAPPLICATION == 1 || UserDetails.IDRIVEAPPLICATION == 4)
                            {
                                if (bIsLocalBkp)
                                {
                                    lblSearchPath.Text = LocalizationUtility.GetLocalizedMessage("LOCATION")
                                        + LocalizationUtility.GetLocalizedMessage("DEVICELOCATION");
                                }
                                else
                                {
                                    lblSearchPath.Text = LocalizationUtility.GetLocalizedMessage("LOCATION")
                                        + LocalizationUtility.GetLocalizedMessage("ACCOUNTLOCATION");
                                }
                            }
                            else if (UserDetails.IDRIVEAPPLICATION == 2 || UserDetails.IDRIVEAPPLICATION == 3)
                            {
                                // For application values 2 and 3, the location label is built from
                                // the location prefix, the portable path, the username and a
                                // closing bracket.
                                lblSearchPath.Text = LocalizationUtility.GetLocalizedMessage("LOCATION") + GetPortablePath() + UserDetails.GetUserDetailsObj().sUsername + "]";
                            }

                            // Ordinary searches always start at the root path "/".
                            m_SreachPath = "/";
                            ShowOperationMsg(LocalizationUtility.GetLocalizedMessage("MSG_SEARCHING"));
                            UpdateSearchWindow();

                            // Results are written into listView_Search, which is passed by ref.
                            // The local-or-account choice is passed to cont_Search.
                            Search objSearch = new Search(SearchBar.m_RoundTextbox.Text, "/", "0", ref listView_Search, 2, false, objGlobal);
                            objSearch.cont_Search(bIsLocalBkp);
                        }
                        else
                        {
                            // A trash search switches the window with isSearchforTrash set to
                            // true, passes different mode arguments to Search, and always calls
                            // cont_Search with false.
                            UpdateTrashWindow(true);
                            Search objSearch = new Search(SearchBar.m_RoundTextbox.Text, "/", "0", ref listView_Search, 1, true, objGlobal);
                            objSearch.cont_Search(false);
                        }
                    }
                    else
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REINDEXINGUNDERWAY"), "", MessageBoxFormButtons.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("SearchBar_txt_KeyPress: " + ex.Message);
            }
        }

        /// <summary>
        /// Loads the three placeholder strings shown in the search box, falling back to English
        /// when a localized value is missing or empty.
        /// </summary>
        private void setSearchParameters()
        {
            searchAccount = LocalizationUtility.GetLocalizationString("SEARCHACCOUNT");
            searchAccount = string.IsNullOrEmpty(searchAccount) ? "Search your account" : searchAccount;
            searchTrash = LocalizationUtility.GetLocalizationString("SEARCHTRASH");
            searchTrash = string.IsNullOrEmpty(searchTrash) ? "Search trash" : searchTrash;
            searchPoratble = LocalizationUtility.GetLocalizationString("SEARCHPORTABLE");
            searchPoratble = string.IsNullOrEmpty(searchPoratble) ? "Search your Device" : searchPoratble;
        }

        /// <summary>
        /// When the box still shows a placeholder, a click moves the caret to the start instead of
        /// leaving it inside the placeholder text.
        /// </summary>
        private void m_RoundTextbox_Click(object sender, EventArgs e)
        {
            try
            {
                setSearchParameters();
                if (SearchBar.m_RoundTextbox.Text == searchAccount || SearchBar.m_RoundTextbox.Text == searchTrash || SearchBar.m_RoundTextbox.Text == searchPoratble)
                {
                    SearchBar.m_RoundTextbox.SelectionStart = 0;
                }
                CloseDisconnectForm();
            }
            catch (Exception ex)
            {
                Write_Trace("m_RoundTextbox_Click: " + ex.Message);
            }
        }

        private void m_RoundTextbox_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // A right click clears the box, placeholder included, and sets the text colour for
                // typing.
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    SearchBar.m_RoundTextbox.Text = "";
                    SearchBar.m_RoundTextbox.ForeColor = Color.Black;
                }
            }
            catch (Exception ex)
            {
                Write_Trace("m_RoundTextbox_MouseDown: " + ex.Message);
            }
        }

        private void m_RoundTextbox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control && e.KeyCode == Keys.A)
                {
                    SearchBar.m_RoundTextbox.SelectAll();
                }
            }
            catch (Exception ex)
            {
                Write_Trace("m_RoundTextbox_KeyDown: " + ex.Message);
            }
        }

        /// <summary>
        /// Turns the Restore tab into the search results view. It records the previous tab index in
        /// m_LastTabIndex, sets IsSearchWindow, swaps the tree for listView_Search and hides the
        /// restore controls.
        /// </summary>
        private void UpdateSearchWindow()
        {
            try
            {
                btnChange.Hide();
                lbl_snapshotdate.Visible = false;
                IsSearchWindow = true;
                m_LastTabIndex = tab_MainTabCntrl.SelectedIndex;
                ShowHideVisualImg(false, "Restore", false);
                // Pending window messages are processed here so the hides above are painted before
                // the tab switch below.
                Application.DoEvents();
                tab_MainTabCntrl.SelectedTab = this.Restoretabpage;

                if (this.bIsLocalBkp || objGlobal.IDRIVEAPPLICATION == 2 || objGlobal.IDRIVEAPPLICATION == 3)
                {
                    lbl_Header.Text = LocalizationUtility.GetLocalizedMessage("DEVICESEARCH");
                }
                else
                {
                    lbl_Header.Text = LocalizationUtility.GetLocalizedMessage("ACCOUNTSEARCH");
                }
                
                pic_RefreshTooltip.Hide();
                splitContainer2.Panel2Collapsed = true;
                // The path label follows the header and back arrow. For example, a header right
                // edge of 200 and a back arrow 24 wide give Left = 234.
                lblSearchPath.Left = pic_Back.Width + lbl_Header.Right + 10;
                lblSearchPath.Top = lbl_Header.Top + 2;

                this.pnl_SearchIcons.Visible = true;
                this.lblSearchPath.Visible = true;
                this.pic_Back.Visible = true;
                this.pnl_Sync.Visible = false;
                this.pnlChooseLanguage.Visible = false;
                this.pnl_BriveDorSync.Visible = false;
                this.pictSelectiveSync.Visible = false;
                this.pnl_RestorePortable.Visible = false;
                this.pnl_RestoreIcons.Visible = false;
                mnuSearchShare.Visible = true;

                TreeView_Remote.Visible = false;

                this.listView_Search.Visible = true;
                //Search Pages Panel
                pnl_SearchPage.Top = listView_Search.Bottom + 5; 
                // The pager is right-aligned inside the selected tab. For example, 900 - 300 - 10
                // = 590. Its Top is replaced further down by pnl_RestoreDestSelect.Top.
                pnl_SearchPage.Left = tab_MainTabCntrl.SelectedTab.Width - pnl_SearchPage.Width - 10;

                // Adding the list to Panel1's Controls moves it out of its previous parent. It is
                // then pinned to the panel's top-left corner.
                splitContainer2.Panel1.Controls.Add(listView_Search);
                listView_Search.Left = 0;
                listView_Search.Top = 0;

                //Restore BUtton 
                this.btnRestoreNow_MainUI_Rstfrm.Visible = false;
                //checkbox 
                chkRestoreOrigLoc.Visible = false;

                // The back arrow is moved into the strip and placed at X 10, level with the
                // header.
                pic_Back.Parent = pnl_BlueStrip;
                Point ScreenPos = this.PointToScreen(pic_Back.Location);
                ScreenPos = pnl_BlueStrip.PointToClient(ScreenPos);
                pic_Back.Location = new Point(10, lbl_Header.Top);
                pic_Back.BringToFront();

                listView_Search.m_ListViewControl.Items.Clear();
                pnl_SearchPage.Hide();
                this.pnl_SearchPage.Location = new Point(this.pnl_SearchPage.Left, pnl_RestoreDestSelect.Top);
                // The pager is reset and hidden along with the cleared results, so no earlier
                // result pages stay visible.
                ResetSearchPages();
                lblNoItems.Hide();

                lbl_VisualHelp.Hide();
                if (bRestoreShowProgreesPanel)
                    this.pnl_MainUI_ProgRest.Visible = true;
                else
                    this.pnl_MainUI_ProgRest.Visible = false;
                this.pnl_RestoreSch.Visible = false;
                CloseDisconnectForm();
                cmbbox_RestoreTreeType.Visible = false;
                pnl_AdvBkpVersions.Visible = false;
                pnl_DeviceList.Visible = false;

                // Share actions are hidden for local or device results and shown for account
                // results. This overrides the unconditional show set earlier.
                if (IsLocalTreeview || bIsLocalBkp)
                {
                    mnuSearchShare.Visible = false;
                    pictSearchShare.Visible = false;
                }
                else
                {
                    mnuSearchShare.Visible = true;
                    pictSearchShare.Visible = true;
                }
                fpnlRestoreFrom.Hide();
                // With the restore-from panel hidden, the split container moves up into its space.
                // For example, a tab 600 tall and a panel 50 tall give a height of 600 - 50 - 40 =
                // 510.
                splitContainer2.Top = fpnlRestoreFrom.Top + 5;
                splitContainer2.Height = Restoretabpage.Height - fpnlRestoreFrom.Height - 40;
                Application.DoEvents();
            }
            catch(Exception ex)
            {
                Write_Trace("UpdateSearchWindow: " + ex.Message);
            }
        }

        /// <summary>
        /// Turns the Restore tab into the trash view. It also sets IsTrashSearch, which routes
        /// later Enter presses in the search box to trash searches. With isSearchforTrash set to
        /// true, it shows search results inside the trash view instead of the trash tree.
        /// </summary>
        private void UpdateTrashWindow(bool isSearchforTrash = false)
        {
            try
            {
                lbl_snapshotdate.Visible = false;
                IsSearchWindow = true;
                m_LastTabIndex = tab_MainTabCntrl.SelectedIndex;
                pic_RefreshTooltip.Hide();
                IsTrashSearch = true;
                splitContainer2.Panel2Collapsed = true;
                tab_MainTabCntrl.SelectedTab = this.Restoretabpage;
                strResourceValue = LocalizationUtility.GetLocalizationString("MSG_TRASH");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Trash" : strResourceValue;
                // The account-search header is used only for a trash search on a dedup server.
                // Every other case shows the localized trash title, or "Trash" when that is
                // missing.
                if (UtilDedup.Instance.IsDedupServer & isSearchforTrash)
                {
                    lbl_Header.Text = LocalizationUtility.GetLocalizationString("ACCOUNTSEARCH");
                }
                else
                {
                    lbl_Header.Text = strResourceValue;
                }
                pnl_SearchIcons.Visible = false;
                pnl_SearchPage.Visible = false;
                mnuSearchShare.Visible = false;
                pic_Back.Visible = true;
                pnl_Sync.Visible = false;
                pnlChooseLanguage.Visible = false;
                this.pnl_BriveDorSync.Visible = false;
                this.pictSelectiveSync.Visible = false;
                pnl_RestorePortable.Visible = false;
                pnl_RestoreIcons.Visible = false;
                pnl_RestoreSch.Visible = false;
                pnl_TrashIcons.Visible = true;
                btnChange.Visible = false;
                // The trash icons sit left of the help icon. For example, 800 - (140 + 20) - 24 =
                // 616 at Y 3.
                pnl_TrashIcons.Location = new Point(pnl_BlueStrip.Width - (pnl_TrashIcons.Width + 20) - this.pictHelp.Width, 3);
                pnl_Help.Location = new Point(pnl_BlueStrip.Width - (pnl_Help.Width + 5), 8);

                fpnlRestoreFrom.Hide();
                splitContainer2.Top = fpnlRestoreFrom.Top + 5;
                splitContainer2.Height = Restoretabpage.Height - fpnlRestoreFrom.Height - 40;

                if(listview_VersionHistory.m_ListViewControl.Items != null){
                    listview_VersionHistory.m_ListViewControl.Items.Clear();
                }
                // Dedup servers and optimized databases show trash as a remote tree with an
                // empty-trash button. Other setups show a flat list with a delete icon.
                if (UtilDedup.Instance.IsDedupServer || Client.Utility.UserDetails.IsOptimizedDB)
                {
                    if (isSearchforTrash)
                    {
                        // For a trash search, UpdateSearchWindow is run first to set up the
                        // results layout, then the empty-trash button is hidden and the location
                        // label is rewritten. The calls after it hide the share menu again, which
                        // UpdateSearchWindow may have shown.
                        UpdateSearchWindow();
                        btn_Empty_Trash.Hide();
                        lblSearchPath.Text = LocalizationUtility.GetLocalizedMessage("LOCATION") + LocalizationUtility.GetLocalizedMessage(bIsLocalBkp ? "DEVICELOCATION" : "ACCOUNTLOCATION");
                    }
                    btn_Empty_Trash.Parent = pnl_TrashIcons;
                    if (!isSearchforTrash)
                    {
                        btn_Empty_Trash.Show();
                    }
                    pic_TrashDelete.Visible = false;
                    // The icons are placed right to left from Restore_Trash. For example, with
                    // Restore_Trash.Left = 300 and put-back 32 wide, put-back is at 258. An
                    // empty-trash button 100 wide then goes at 148.
                    pic_TrashPutBack.Location = new Point(Restore_Trash.Left - pic_TrashPutBack.Width - 10, 6);
                    btn_Empty_Trash.Location = new Point(pic_TrashPutBack.Left - btn_Empty_Trash.Width - 10, 5);

                    Sch_LV_Restoreset_Ctrl.m_ListViewControl.Columns[0].Text = LocalizationUtility.GetLocalizationString("MAINUI_TRASHSET_HEADER_NAME");
                    lbl_WaterMarkRstset_Mainfrm.Text = "Add contents to trash restore set";
                    if (!isSearchforTrash)
                    {
                        listView_Search.Visible = false;
                        TreeView_Remote.Visible = true;
                    }
                    else
                    {
                        listView_Search.Visible = true;
                        TreeView_Remote.Visible = false;
                    }
                    cmbbox_RestoreTreeType.Visible = false;
                    pnl_AdvBkpVersions.Visible = false;
                    pnl_DeviceList.Visible = false;
                    ContextMenuItemsDisplay(false);
                    ShowRestoreListView();
                    Sch_LV_Restoreset.Items.Clear();
                    _treeView_Remote.ClearSelection();
                    DeleteAllRestoreItems(false, false);
                    // The remote tree is reloaded on a separate thread so this method can go on
                    // laying out the window without waiting for it.
                    Thread t1 = new Thread(new ThreadStart(() =>
                    {
                        InitializeRemoteTree();
                    }));
                    t1.Start();
                }
                else
                {
                    pic_TrashDelete.Visible = true;
                    pic_TrashPutBack.Location = new Point(Restore_Trash.Left - pic_TrashPutBack.Width - 10, 6);
                    pic_TrashDelete.Location = new Point(pic_TrashPutBack.Left - pic_TrashDelete.Width - 10, 6);
                    TreeView_Remote.Visible = false;
                    listView_Search.Visible = true;
                }

                // In the trash view the pager is aligned with the restore destination panel rather
                // than placed below the list.
                pnl_SearchPage.Top = pnl_RestoreDestSelect.Top;
                pnl_SearchPage.Left = tab_MainTabCntrl.SelectedTab.Width - pnl_SearchPage.Width - 10;

                //Restore BUtton 
                this.btnRestoreNow_MainUI_Rstfrm.Visible = false;
                //checkbox 
                chkRestoreOrigLoc.Visible = false;

                pic_Back.Parent = pnl_BlueStrip;
                pic_Back.Location = new Point(10, lbl_Header.Top);
                pic_Back.BringToFront();
                listView_Search.m_ListViewControl.Items.Clear();
                splitContainer2.Panel1.Controls.Add(listView_Search);
                listView_Search.Left = 0;
                listView_Search.Top = 0;
                ResetSearchPages();
                lblNoItems.Hide();
                // The restore progress panel stays visible if a restore is showing progress, so
                // switching views does not hide an ongoing restore.
                if (bRestoreShowProgreesPanel)
                    this.pnl_MainUI_ProgRest.Visible = true;
                else
                    this.pnl_MainUI_ProgRest.Visible = false;

                lbl_VisualHelp.Hide();
                CloseDisconnectForm();
                ShowHideVisualImg(false, "Restore", false);

                cmbbox_RestoreTreeType.Visible = false;
                pnl_AdvBkpVersions.Visible = false;
            }
            catch(Exception ex)
            {
                Write_Trace("UpdateTrashWindow: " + ex.Message);
            }
        }

        /// <summary>
        /// Turns the Restore tab into the snapshot view and sets IsSnapshotSearch and
        /// IsSearchWindow. Unlike the search and trash views, it keeps the Restore Now button and
        /// the original-location checkbox visible.
        /// </summary>
        private void UpdateSnapshotWindow()
        {
            try
            {
                btnChange.Hide();
                IsSearchWindow = true;
                m_LastTabIndex = tab_MainTabCntrl.SelectedIndex;
                pic_RefreshTooltip.Hide();
                IsSnapshotSearch = true;
                tab_MainTabCntrl.SelectedTab = this.Restoretabpage;
                splitContainer2.Panel2Collapsed = true;

                strResourceValue = LocalizationUtility.GetLocalizationString("MSG_SNAPSHOT");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Snapshots" : strResourceValue;
                lbl_Header.Text = strResourceValue;
                this.pnl_SearchIcons.Visible = false;
                this.pnl_SearchPage.Visible = false;
                mnuSearchShare.Visible = false;
                this.pic_Back.Visible = true;
                this.pnl_Sync.Visible = false;
                this.pnlChooseLanguage.Visible = false;
                this.pnl_BriveDorSync.Visible = false;
                this.pictSelectiveSync.Visible = false;
                this.pnl_RestorePortable.Visible = false;
                this.pnl_RestoreIcons.Visible = false;
                this.pnl_TrashIcons.Visible = false;
                fpnlRestoreFrom.Hide();
                splitContainer2.Top = fpnlRestoreFrom.Top + 5;
                splitContainer2.Height = Restoretabpage.Height - fpnlRestoreFrom.Height - 40;
                if(listview_VersionHistory.m_ListViewControl.Items != null){
                     listview_VersionHistory.m_ListViewControl.Items.Clear();
                }
                // On a dedup server the snapshot is browsed as a tree reloaded on a separate
                // thread, with a date label beside the header. Otherwise results go to
                // listView_Search.
                if (UtilDedup.Instance.IsDedupServer)
                {
                    #region Dedup Window for  Restore Tree and List
                    Sch_LV_Restoreset_Ctrl.m_ListViewControl.Columns[0].Text = LocalizationUtility.GetLocalizationString("MAINUI_RESTORESET_HEADER_NAME");
                    lbl_WaterMarkRstset_Mainfrm.Text = "Add contents to restore set";
                    TreeView_Remote.Visible = true;
                    cmbbox_RestoreTreeType.Visible = false;
                    pnl_AdvBkpVersions.Visible = false;
                    pnl_DeviceList.Visible = false;
                    ContextMenuItemsDisplay(false);
                    ShowRestoreListView();
                    Sch_LV_Restoreset.Items.Clear();
                    _treeView_Remote.ClearSelection();
                    DeleteAllRestoreItems(false, false);
                    Thread t1 = new Thread(new ThreadStart(() =>
                    {
                        InitializeRemoteTree();
                    }));
                    t1.Start();
                    listView_Search.Visible = false;
                    // The date label follows the header. For example, a header at X 40 and 120
                    // wide puts the label at X 170, 1 px lower.
                    lbl_snapshotdate.Location = new Point(lbl_Header.Location.X + lbl_Header.Width + 10,
                        lbl_Header.Location.Y + 1);
                    lbl_snapshotdate.Text = "List of files backed up on or before " +
                            SnapShotEndDate.ToString();
                    lbl_snapshotdate.Visible = true;

                    #endregion
                }
                else
                {
                    TreeView_Remote.Visible = false;
                    listView_Search.Visible = true;
                }

                pnl_SearchPage.Top = pnl_RestoreDestSelect.Top;
                pnl_SearchPage.Left = tab_MainTabCntrl.SelectedTab.Width - pnl_SearchPage.Width - 10;

                //Restore BUtton 
                this.btnRestoreNow_MainUI_Rstfrm.Visible = true;
                //checkbox 
                chkRestoreOrigLoc.Visible = true;

                pic_Back.Parent = pnl_BlueStrip;
                pic_Back.Location = new Point(10, lbl_Header.Top);
                pic_Back.BringToFront();
                listView_Search.m_ListViewControl.Items.Clear();
                splitContainer2.Panel1.Controls.Add(listView_Search);
                listView_Search.Left = 0;
                listView_Search.Top = 0;
                ResetSearchPages();
                // A tree with at most one item is treated as empty and shows the no-items label.
                // The count is read right after the loading thread is started, so it reflects the
                // tree at that moment.
                if (TreeView_Remote.m_treeViewAdv.ItemCount <= 1)
                {
                    lblNoItems.Show();
                    lblNoItems.BringToFront();
                }
                else
                    lblNoItems.Hide();

                if (bRestoreShowProgreesPanel)
                    this.pnl_MainUI_ProgRest.Visible = true;
                else
                    this.pnl_MainUI_ProgRest.Visible = false;
                this.pnl_RestoreSch.Visible = false;
                lbl_VisualHelp.Hide();
                CloseDisconnectForm();
                ShowHideVisualImg(false, "Restore", false);
                cmbbox_RestoreTreeType.Visible = false;
                pnl_AdvBkpVersions.Visible = false;
                // The change button is placed only while the Restore tab is selected. Otherwise it
                // is hidden along with the snapshot date label.
                if(tab_MainTabCntrl.SelectedTab == Restoretabpage)
                {
                    btnChange.Parent = pnl_BlueStrip;
                    // The button is placed after the date label. For example, a right edge of 400
                    // and a help icon 24 wide give X = 406 at Y 7.
                    btnChange.Location = new Point(lbl_snapshotdate.Right + 30 - this.pictHelp.Width, 7);
                    // Compares against the snapshot heading, localized or its English default,
                    // so localized headings also show the button.
                    if (lbl_Header.Text == LocalizationUtility.GetLocalizationString("MSG_SNAPSHOT") || lbl_Header.Text == "Snapshots")
                    {
                        btnChange.Show();
                    }
                }
                else
                {
                    btnChange.Visible = lbl_snapshotdate.Visible = false;
                }
            }
            catch (Exception ex)
            {
                Write_Trace("UpdateSnapshotWindow: " + ex.Message);
            }
        }

        /// <summary>
        /// Shows or hides the search-related context menu entries together. When isFile is true,
        /// mnu_RestoreVersions keeps its current visibility. On a dedup server that entry is always
        /// hidden, whatever isShow is.
        /// </summary>
        public void ContextMenuItemsDisplay(bool isShow, bool isFile = false)
        {
            try
            {
                mnu_SearchTextBox.Visible = isShow;
                if (!isFile)
                {
                    mnu_RestoreVersions.Visible = UtilDedup.Instance.IsDedupServer ? false : isShow;
                }
                mnu_GetFolderSize.Visible = isShow;
                mnuSearchShare.Visible = isShow;
                mnuSearchVersion.Visible = isShow;
                shareToolStripMenuItem.Visible = isShow;
                searchToolStripMenuItem.Visible = isShow;
            }
            catch(Exception ex)
            {
                // This handler logs the full exception text, including the stack trace, where the
                // other handlers log only the message.
                Write_Trace("Error in ContextMenuItemsDisplay: " + ex.ToString());
            }
        }
        #endregion
    }
}
