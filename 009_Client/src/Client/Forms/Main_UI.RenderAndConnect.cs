/*
 * Applies localized text and layout to the main window and its child windows, handles close
 * requests, user switches and disk-image launch checks, and keeps a TCP link to the background
 * service alive. RerenderWindow loads the current language and then refreshes every label, menu,
 * column header, list and child browser in one pass. CreateClient subscribes to TCPClientWrapper
 * events and starts servicetestertimer. Each tick sends an echo, records it in serveractivecalls
 * and starts waittimer. If waittimer then finds entries still recorded while the service
 * executable runs, everything is unsubscribed and CreateClient runs again on a new thread.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Threading;
using UserControls;
using UserControls.Utility;
using IDComponent;
using AppResource = IDComponent.AppResource;
using IDComponent.Utility;
using IDComponent.Localization;
using IDComponent.TCP;
using Newtonsoft.Json.Linq;
using System.Linq;
using Client.Utility;
using TreeView.Controls.Tree;
using Client.Properties;
using System.Web;

namespace Client.Forms
{
    public partial class Main_UI : Form
    {

        #region frmMain Events
        /// <summary>
        /// Refreshes every piece of localized text and text-dependent layout. Call it after the
        /// language changes. Any exception is logged at the end and skips all steps after the
        /// failing one.
        /// </summary>
        private void RerenderWindow()
        {
            try
            {
                // Runs first so that every later lookup in this method returns text in the newly
                // configured language.
                LocalizationResourceManager.Instance.ConfigureLocalizationLanguage();

                // The tab control type is optional. It is applied only when the resource is
                // non-empty, and a non-numeric value makes int.Parse throw into the catch below.
                if (AppResource.ResourceDictionary.Resources.GetResource("MainTabControlType").Length > 0)
                {
                    tab_MainTabCntrl.SetControlType(int.Parse(AppResource.ResourceDictionary.Resources.GetResource("MainTabControlType")));
                }
                LocalizationUtility.RenderControls(this);

                LocalizationUtility.RenderContextMenuControls(this.Menu_Local);
                LocalizationUtility.RenderContextMenuControls(this.Menu_Restore);
                LocalizationUtility.RenderContextMenuControls(this.Menu_Search);
                LocalizationUtility.RenderContextMenuControls(this.Menu_SchEnable);
                LocalizationUtility.RenderContextMenuControls(this.Menu_Restoreset);
                LocalizationUtility.RenderContextMenuControls(this.Menu_BkpSet);
                LocalizationUtility.RenderContextMenuControls(this.Menu_Resume);

                // Set only after all controls and context menus have been rendered.
                LocalizationResourceManager.Instance.IsFormLoaded = true;

                strDonotShowAgain = LocalizationUtility.GetLocalizationString("MSG_YESNO_CHKBOX");
                // An empty or missing localization falls back to the built-in English text.
                strDonotShowAgain = string.IsNullOrEmpty(strDonotShowAgain) ? "YesNoCheckBox:Do not show this message again." : strDonotShowAgain;

                // Columns 0 to 3 of the remote tree must exist. With fewer columns the indexer
                // throws and the rest of the method is skipped.
                _treeView_Remote.Columns[0].Header = LocalizationUtility.GetLocalizedMessage("MAINUI_LOCALTV_COLUMN_NAME");
                _treeView_Remote.Columns[1].Header = LocalizationUtility.GetLocalizedMessage("MAINUI_LOCALTV_COLUMN_SIZE");
                _treeView_Remote.Columns[2].Header = LocalizationUtility.GetLocalizedMessage("MAINUI_LOCALTV_COLUMN_VERSION");
                _treeView_Remote.Columns[2].TooltipText = LocalizationUtility.GetLocalizedMessage("TT_COL_VERSION");
                _treeView_Remote.Columns[3].Header = LocalizationUtility.GetLocalizedMessage("MAINUI_LOCALTV_COLUMN_DATEMODIFIED");
                Sch_LV_Restoreset_Ctrl.m_ListViewControl.Columns[0].Text = LocalizationUtility.GetLocalizationString("MAINUI_RESTORESET_HEADER_NAME");

                //Need to reposition Bandwidth Controls

                sliderBandwidth.Left = lblBwUsage.Right + 2;
                // The bandwidth controls are chained left to right. The slider starts 2 px after
                // its label, the percentage label starts at the slider's right edge, and the help
                // icon overlaps the percentage label by 10 px. Because each position depends on
                // the one before, this order matters.
                lbl_BWPercentage.Left = sliderBandwidth.Right;
                pic_BWHelp.Left = lbl_BWPercentage.Right - 10;
                VerDetailInitList.Add(new VersionDetails(LocalizationUtility.GetLocalizedMessage("MSG_MORE"), "-100"));
                if (VersionDetailsLst != null)
                {
                    VersionDetailsLst.Clear();
                }

                // Builds seven entries, for index 4 through 10. Each text is the number followed
                // by the localized suffix, and each value is one less than the number. For
                // example, index 4 gives the text "4" plus the suffix and the value "3".
                for (int index = 4; index < 11; index++)
                {
                    VersionDetailsLst.Add(new VersionDetails(index + LocalizationUtility.GetLocalizedMessage("MSG_MOST_RECENT"), (index - 1).ToString()));
                }

                #region Set Title

                String sWinTitle = String.Empty;
                // The header text is chosen from the selected tab's name, compared in lower case.
                // A tab not listed here leaves the header empty.
                switch (tab_MainTabCntrl.SelectedTab.Name.ToLowerInvariant())
                {
                    case "backuptabpage":
                        sWinTitle = LocalizationUtility.GetLocalizedMessage("LBL_MAINUI_SELECT_FILES_FOR_BKP");
                        break;
                    case "restoretabpage":
                        sWinTitle = LocalizationUtility.GetLocalizedMessage("LBL_MAINUI_RST_HEADER");
                        // Long restore headers are cut to 36 characters plus "...". A 40-character
                        // title therefore becomes 39 characters.
                        if (sWinTitle.Length > 36)
                            sWinTitle = sWinTitle.Substring(0, 36) + "...";
                        break;
                    case "localbkptabpage":
                        sWinTitle = LocalizationUtility.GetLocalizedMessage("LBL_MAINUI_LOCALBKP_HEADER");
                        break;
                    case "schtabpage":
                        // bRestoreSchedule switches the schedule tab between the backup-schedule
                        // header and the restore-schedule header.
                        if (!bRestoreSchedule)
                        {
                            sWinTitle = LocalizationUtility.GetLocalizedMessage("LBL_SCH_HEADER");
                        }
                        else
                        {
                            sWinTitle = LocalizationUtility.GetLocalizedMessage("LBL_SCH_HEADER_RESTORE");
                        }
                        break;
                    case "synctabpage":
                        sWinTitle = LocalizationUtility.GetLocalizedMessage("LBL_MAINUI_SYNC_HEADER");
                        break;
                    case "servertabpage":
                        sWinTitle = LocalizationUtility.GetLocalizedMessage("MSG_ADV_BKP_RESTORE");
                        break;
                }
                lbl_Header.Text = sWinTitle;
                // Placed relative to the header's right edge, so it must come after the header
                // text is set.
                cmbbox_RestoreTreeType.Location = new Point(lbl_Header.Right + cmbbox_RestoreTreeType.Width + 80, cmbbox_RestoreTreeType.Location.Y);
                #endregion

                #region Backup Label
                lblBkpEstTotalSize.Text = LocalizationUtility.GetLocalizedMessage("LBL_MAINUI_APP_FILES_SIZE_LOADING");
                #endregion Backup Label

                #region Schedule label
                lbl_NxtSchStatic.Text = LocalizationUtility.GetLocalizedMessage("MSG_NEXT_SCH_EVENT");
                #endregion Schedule label

                lbl_Version_MainUI.Text = LocalizationUtility.GetLocalizedMessage("LBL_MAINUI_VERSION") + "  " + Util.GetAppVersion();

                IsShowUpgradeSubAcc();
               
                // The search bar text is updated only when the UpdateSearchBarText resource is
                // present.
                if (AppResource.ResourceDictionary.Resources.GetResource("UpdateSearchBarText").Length > 0)
                {
                    UpdateSearchBarText(GetSearchDeviceKey());
                }
                              
                

                // The user name is written only when logged in. Otherwise the label keeps whatever
                // text it already had.
                if (UserDetails.GetUserDetailsObj().bLogedin)
                {
                    lbl_UserName.Text = UserDetails.GetUserDetailsObj().sUsername;
                }

                // Child windows and models are refreshed only if they exist and, for forms, are
                // not disposed.
                if (frmLogin != null && !frmLogin.IsDisposed)
                {
                    frmLogin.RerenderWindow();
                }
                if (null != m_LocalBrowser && !m_LocalBrowser.IsDisposed)
                {
                    m_LocalBrowser.RerenderWindow();
                }
                if (null != m_RemoteBrowser && !m_RemoteBrowser.IsDisposed)
                {
                    m_RemoteBrowser.RerenderWindow();
                }
                if(m_FBModel != null)//localizing File browse mode
                {
                    m_FBModel.Localize();
                }
                if(m_FBLocalModel!=null)
                {
                    m_FBLocalModel.Localize();
                }

                // Places the checkbox 20 px to the left of the restore button and 15 px below its
                // top.
                chkRestoreOrigLoc.Location = new Point(btnRestoreNow_MainUI_Rstfrm.Left - chkRestoreOrigLoc.Width-20, btnRestoreNow_MainUI_Rstfrm.Top+15);
                m_RestoreOrigLoc.IsFromRestoreButton = true;
                AlignRestorePanel();
                // Saves the current selection before the items are cleared. When the list is
                // empty, the field keeps its earlier value. That value is then reapplied to the
                // two rebuilt items, unless it is -1.
                if (this.cmbbox_RestoreTreeType.Items.Count > 0)
                {
                    lastSelectedIndexOfRestoreTree = cmbbox_RestoreTreeType.SelectedIndex;
                }
                this.cmbbox_RestoreTreeType.Items.Clear();
                this.cmbbox_RestoreTreeType.Items.Add(LocalizationUtility.GetLocalizedMessage("MSG_ONLINE_ACCOUNT"));
                this.cmbbox_RestoreTreeType.Items.Add(LocalizationUtility.GetLocalizedMessage("MSG_LOCAL_DEVICE"));
                if (lastSelectedIndexOfRestoreTree != -1)
                {
                    //newly added to preserver the last selected items 
                    cmbbox_RestoreTreeType.SelectedIndex = lastSelectedIndexOfRestoreTree;
                }
            }
            catch (Exception ex)
            {
                // Logs the formatted exception. Steps after the failure are not retried.
                Write_Trace("Main_UI: " + objUtil.FormatExceptionData(ex));
            }
        }
        /// <summary>
        /// Asks ApplicationExit whether the window may close, except when the application itself
        /// requested the exit.
        /// </summary>
        private void Main_UI_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Closing started by Application.Exit goes ahead without asking ApplicationExit.
                if (e.CloseReason == CloseReason.ApplicationExitCall)
                {   // When Application closes itself.
                    return;
                }
                // avoiding duplicate close event invoke.
                this.FormClosing -= new FormClosingEventHandler(Main_UI_FormClosing);
                // When ApplicationExit returns false, the close is cancelled and the handler is
                // attached again. When it returns true, the handler stays detached, so later
                // closing events for this form skip it.
                if (!ApplicationExit())
                {
                    e.Cancel = true;
                    // once the process is cancelled, again subscribe the event for FormClosing
                    this.FormClosing += new FormClosingEventHandler(Main_UI_FormClosing);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and the close proceeds unless e.Cancel was
                // already set.
                Write_Trace("Main_UI_FormClosing: " + ex.Message);
            }
        }
        /// Returns the search device key based on the license case.
        /// It creates objects for the reasources file and returns the search account/portable based on the license condition.
        private string GetSearchDeviceKey()
        {
            // IDRIVEAPPLICATION values 1 and 4 use the account search text, and 2 and 3 use the
            // device text. Any other value returns whatever strResourceValue already held, because
            // it is a shared field.
            if (UserDetails.IDRIVEAPPLICATION == 1 || UserDetails.IDRIVEAPPLICATION == 4)
            {
                strResourceValue = LocalizationUtility.GetLocalizationString("SEARCHACCOUNT");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Search your account" : strResourceValue;
            }
            else if (UserDetails.IDRIVEAPPLICATION == 2 || UserDetails.IDRIVEAPPLICATION == 3)
            {
                strResourceValue = LocalizationUtility.GetLocalizationString("SEARCHPORTABLE");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Search your Device" : strResourceValue;
            }
            return strResourceValue;
        }

        #endregion frmMain Events

        #region Form related private methods

        private void SetToolTips()
        {
            // Tool tips come from the AppResource.ToolTips localization set, not from the main
            // resource strings. pnl_Help and pictHelp share one text.
            toolTips.SetToolTip(lbl_BackupProgress, AppResource.ToolTips.GetLocalizationString("TT_SCHEDULE_BKP_UNDERWAY"));
            toolTips.SetToolTip(pictSelectiveSync, AppResource.ToolTips.GetLocalizationString("TT_SYNC_SELECTIVE_SYNC"));
            toolTips.SetToolTip(pictEditMPC, AppResource.ToolTips.GetLocalizationString("TT_EDIT_FOLDER_NAME"));
            toolTips.SetToolTip(pnl_Help, AppResource.ToolTips.GetLocalizationString("MSG_ONLINE_HELP"));
            toolTips.SetToolTip(pictHelp, AppResource.ToolTips.GetLocalizationString("MSG_ONLINE_HELP"));
        }
        #region Disk Image implementations
        void diskImageControl1_HideShowPanels(object sender, EventArgs e)
        {
            // Called from a non-UI thread, the handler re-invokes itself on the panel's thread
            // with the same arguments and returns.
            if (pnl_DiskImgProgress.InvokeRequired)
            {
                pnl_DiskImgProgress.Invoke(new EventHandler(diskImageControl1_HideShowPanels), new object[] { sender, e });
                return;
            }
            // Hides the progress panel while a disk-image operation other than Restore is running.
            // In the None or Restore state its visibility is left unchanged.
            if (diskImageForm.DiskImageControl.bDiskImageRunning != Backup.Controls.DiskImageOpType.None && diskImageForm.DiskImageControl.bDiskImageRunning != Backup.Controls.DiskImageOpType.Restore)
            {
                pnl_DiskImgProgress.Visible = false;
            }

        }
        #endregion Disk Image Implementations

        #endregion
        #region SyncInitiation Method for Selective Sync
        /// <summary>
        /// Reacts to a login change. When the user differs, it ends the previous user's running
        /// operations and resizes the backup tab. The backup radio buttons are then laid out for
        /// every login change.
        /// </summary>
        void frmLogin_LoginChanged(object sender, Util.UserChangedEventArgs e)
        {
            try
            {
                GlobalOperation objGlobal = new GlobalOperation();
                Util objUtil = new Util(objGlobal.sLogPath, objGlobal.sEXEPath);
                String sCurrentUser = String.Empty;
                string sPreviousUser = e.PrevUserName;
                sCurrentUser = e.CurrentUser;
                // Nothing below runs when the same user logs in again, apart from the radio-button
                // layout.
                if (sPreviousUser != sCurrentUser)
                {
                    BackupEnd();
                    string sBackupPausedFlag = string.Empty;
                    // Reads the PAUSEBACKUP flag from the previous user's profile folder. A value
                    // of "1" tells the service to reset that user's pause flag and remembers the
                    // user for the later cleanup.
                    objUtil.ReadUserProfile(objGlobal.sAppPath + IBCOMMON + "\\" + sPreviousUser + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PAUSEBACKUP", ref sBackupPausedFlag);
                    if (sBackupPausedFlag == "1")
                    {
                        TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.RESETBACKUPPROCESSPAUSEFLAG, sPreviousUser));
                        clearpausedbckuprestore = true;
                        _prevuser = sPreviousUser;
                    }
                    // The backup transfer is stopped only when it was running for the current
                    // profile. A local-backup completion is then forced before LocalBackupEnd
                    // runs.
                    if (bckuprunningforprofile == objGlobal.sprofilename)
                    {
                        StopBackupTransfer(true);
                        m_OperComplete.IsLocalBackupComplete = true;
                        LocalBackupEnd();
                    }
                    RestoreEnd();
                    // The restore transfer is stopped only when it was running for the current
                    // profile.
                    if (restrunningforprofile == objGlobal.sprofilename)
                    {
                        StopRestoreTransfer(true);
                    }
                    DiskImageEnd();
                    // Rsync users get a backup layout 15 px taller than the tab page. Other users
                    // get one 10 px shorter, anchored at the top.
                    if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                    {
                        tableLayout_Backuptab.Height = Backuptabpage.Height + 15;
                    }
                    else
                    {
                        tableLayout_Backuptab.Top = 0;
                        tableLayout_Backuptab.Height = Backuptabpage.Height - 10;
                    }
                }

                // Private-cloud accounts hide the backup radio buttons and right-align the backup
                // controls. Other accounts show the buttons and left-align the controls.
                if (UserDetails.GetUserDetailsObj().bPrivateCloud == true)
                {
                    fpnl_BackupRadioButtons.Hide();
                    AlignBackupControl(Util.BackupControlAlign.Right);
                }
                else
                {
                    fpnl_BackupRadioButtons.Show();
                    AlignBackupControl(Util.BackupControlAlign.Left);
                }
            }
            catch { }
        }
        void syncSettings_SyncFolderChanged(object sender, Util.StatusEventArgs e)
        {
            // The changed folder, carried in e.Status, is sent to the service as a DELETEDIRECTORY
            // command.
            TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.DELETEDIRECTORY, e.Status));
        }
        #endregion
        /// <summary>
        /// Returns true when a disk-image operation may start. A running online backup or restore
        /// shows an error and returns false. A running local backup asks the user first: No returns
        /// false, while Yes records BlockLocalSummary=1 and writes "3" to the user's
        /// Localbackup_term file. Any exception also returns false.
        /// </summary>
        private bool diskImageControl1_LaunchDiskImgBkpRst(string strBackupOrRestore)
        {
            try
            {
                if (bBackupIsRunning == true)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ONLINE_BKP_PROGRESS_ERR"), "", MessageBoxFormButtons.OK);
                    return false;
                }
                else if (bRestoreIsRunning == true)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ONLINE_RST_PROGRESS_ERR"), "", MessageBoxFormButtons.OK);
                    return false;
                }
                else if (m_OperComplete.IsLocalBackupComplete == false)
                {
                    //If local back is running then promt the user abt termination of local backup
                    GlobalOperation objGlobal = new GlobalOperation();
                    Util objUtil = new Util(objGlobal.sAppPath, objGlobal.sEXEPath, Util.StripSpecialChars(objGlobal.sprofilename));

                    if (MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKP_LOCAL_BKP_CANCEL"), "", MessageBoxFormButtons.YesNo) == DialogResult.No)
                    {
                        return false;
                    }
                    else
                    {
                        objUtil.WriteUserProfile(objGlobal.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BlockLocalSummary", "1");
                        objUtil.WriteintoUTF8file(objGlobal.sAppPath, "Localbackup_term_" + objGlobal.sUsername + ".txt", "3", true);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private void advancedBackup1_ShowRestoreTab(object sender, EventArgs e)
        {
            try
            {
                // Waits 100 ms and processes pending window messages before switching to the
                // restore tab.
                Thread.Sleep(100);
                Application.DoEvents();
                tab_MainTabCntrl.SelectedTab = Restoretabpage;
            }
            catch { }
        }
        #region New Code Updated
        /// <summary>
        /// Connects to the service. Only servicetestertimer is started here, because waittimer is
        /// started by each tester tick. Exceptions are swallowed, so a failure leaves the client
        /// unsubscribed without notice.
        /// </summary>
        private void CreateClient()
        {
            try
            {
                TCPClientWrapper.Instance.clientConnected += client_clientConnected;
                TCPClientWrapper.Instance.MessageReceived += Instance_MessageReceived;
                TCPClientWrapper.Instance.CloseApp += Instance_CloseApp;

                // Each subscription here is undone in waittimer_Elapsed before CreateClient runs
                // again, so repeated reconnects do not stack duplicate handlers.
                servicetestertimer.Elapsed += new System.Timers.ElapsedEventHandler(servicetestertimer_Elapsed);
                waittimer.Elapsed += new System.Timers.ElapsedEventHandler(waittimer_Elapsed);

                servicetestertimer.Start();
            }
            catch { }

        }

        private void waittimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Stopped at once, so each echo gets exactly one check.
                waittimer.Stop();
                // Entries still in serveractivecalls while the service executable runs mean no
                // echo reply arrived. In that case the client is torn down and rebuilt.
                if (serveractivecalls.Count > 0 && Util.IsExeRunning(AppResource.ResourceDictionary.Resources.GetResource("SERVICEEXE"), false))
                {
                    serveractivecalls.Clear();
                    TCPServer.WriteLog("Main UI no reply from service" + Environment.NewLine);
                    // Removing with new delegate instances works because delegates compare equal
                    // by target and method.
                    TCPClientWrapper.Instance.clientConnected -= client_clientConnected;
                    TCPClientWrapper.Instance.MessageReceived -= Instance_MessageReceived;
                    TCPClientWrapper.Instance.ServerStopped -= Instance_ServerStopped;
                    TCPClientWrapper.Instance.CloseApp -= Instance_CloseApp;
                    servicetestertimer.Elapsed -= new System.Timers.ElapsedEventHandler(servicetestertimer_Elapsed);
                    waittimer.Elapsed -= new System.Timers.ElapsedEventHandler(waittimer_Elapsed);
                    TCPClientWrapper.Instance.StopListening();
                    // Reconnects on a new thread, which resubscribes every handler and restarts
                    // the tester timer.
                    Thread clientthread = new Thread(new ThreadStart(CreateClient));
                    clientthread.Start();
                }
                else if (IsServiceStopped())
                {
                    // The service is stopped, so pending echoes are dropped and any running backup
                    // or restore is ended.
                    serveractivecalls.Clear();
                    TCPClientWrapper.Instance.ServerStopped -= Instance_ServerStopped;
                    EndBackupRestore();
                }
            }
            catch (Exception)
            {
            }
        }

        private void servicetestertimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Each echo is the current time string. It is recorded in serveractivecalls before
            // being sent, so waittimer can tell whether it is still present.
            if (!IsServiceStopped())
            {
                string echovalue = System.DateTime.Now.ToLongTimeString();
                serveractivecalls.Add(echovalue);
                TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.ECHOFROMCLIENT, echovalue));
                waittimer.Start();
                return;
            }
            else if (IsServiceStopped() && !bIsSvcStopWarningShown)
            {
                // Set before showing the dialog, so the stopped-service warning appears once.
                // Later ticks only call EndBackupRestore.
                bIsSvcStopWarningShown = true;
                ServiceName = AppResource.ResourceDictionary.Resources.GetResource("ServiceDisplayName");
                MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_SERVICE_STOPPED"), Util.ProductName) + "\n\n" + string.Format(LocalizationUtility.GetLocalizedMessage("MSG_SERVICE_STOP_HELP"), ServiceName), "Click here", true, RunDialogHandler);
            }

            // Reached whenever the service is stopped, whether or not the warning was shown on
            // this tick.
            EndBackupRestore();
        }
        #endregion
    }
}
