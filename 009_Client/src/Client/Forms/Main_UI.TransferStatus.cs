/*
 * Turns backup and restore progress messages into state on the main form, and turns user clicks on
 * pause, resume and stop into profile entries, marker files and TCP commands.
 * BackupRestoreStatusChanged is the central path: it moves to the UI thread, splits the message,
 * parses its XML payload, picks the backup kind in bkptype and sets running and panel flags.
 * ShowBackupProgress, HideBkpPanel, the pause handler and the End methods read and reset those
 * same flags. A stop click writes termination markers, sends a stop command and then calls
 * BackupEnd or RestoreEnd to return the UI to idle.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using IDComponent.AppResource;
using IDComponent.TCP;
using IDComponent.Utility;
using IDComponent.Utility.TaskBarAnimator;
using Backup.Controls;
using Client.Utility;
namespace Client.Forms
{
    public partial class Main_UI : System.Windows.Forms.Form
    {
        /// <summary>
        /// Receives one progress message and updates the backup or restore UI from it. Contents
        /// must have the form "type::data". The type is the numeric value of a ProgressType, and
        /// the data is the XML or plain payload. Any exception, such as a non-numeric type or a
        /// message with no "::", is caught and only traced, so a bad message leaves the UI
        /// unchanged.
        /// </summary>
        private void BackupRestoreStatusChanged(ProgressResponse response)
        {
            try
            {
                // Messages can arrive on a non-UI thread. Invoke re-enters this method on the UI
                // thread and blocks the caller until that call finishes.
                if (this.InvokeRequired)
                {
                    this.Invoke(new DataReceivedHandler(BackupRestoreStatusChanged), new object[] { response });
                }
                else
                {
                    // Holds the numeric form of the message type, so the bkptype fallback below
                    // can compare it without going through the enum.
                    int elmeRaRestore = 0;
                    bool bIsMBorNetworkBackupSet = false;
                    AttributeDetails objAttributeDetails = new AttributeDetails();
                    // The scheduled flag is set here before parsing. The backup branch below may
                    // set it again from the same OpType when the message has no description or is
                    // not a Status message.
                    if (response.OpType == OpType.BackupSchedule)
                        bSchBackupIsRunning = true;
                    //will be declared to hold the parsed value
                    string parsedMsg = response.Contents;

                    GlobalOperation GlobalObj = new GlobalOperation();
                    Util objCommonUtil = new Util(GlobalObj.sAppPath, GlobalObj.sEXEPath);
                    // Splitting on "::" with None keeps empty entries. A payload that contains
                    // "::" itself is cut at that point, because only the second entry is used:
                    // "a::b::c" gives the payload "b".
                    string[] sEntities = parsedMsg.Split(new string[] { "::" }, StringSplitOptions.None);
                    // short.Parse throws on a non-numeric type token, which sends the whole
                    // message to the catch block. Enum.Parse on the next line accepts the same
                    // numeric text.
                    elmeRaRestore = short.Parse(sEntities[0]);
                    ProgressType MsgType = (ProgressType)Enum.Parse(typeof(ProgressType), sEntities[0]);

                    if (MsgType == ProgressType.Restore)
                        GlobalObj.OpType = "Restore";
                    else if (MsgType == ProgressType.BackupSchedule || MsgType == ProgressType.Backup)
                        GlobalObj.OpType = "Backup";

                    string strData = sEntities[1];
                    // Only restore and backup payloads are parsed as XML into objAttributeDetails.
                    // Other types, such as bandwidth, leave it as newly constructed.
                    switch (MsgType)
                    {
                        case ProgressType.Restore:
                        case ProgressType.BackupSchedule:
                        case ProgressType.Backup:
                            m_XmlParser.XMLParser(GlobalObj, strData, ref objAttributeDetails);
                            break;
                    }

                    string backupType = objAttributeDetails.fBackUpsetName;
                    // Any set whose name starts with one of these prefixes is counted as an online
                    // backup, in addition to sets that start with DEFAULT_BKPSET.
                    if (backupType.StartsWith(Constants.SQL_BKPSET) || backupType.StartsWith(Constants.EXCH_BRICK_BKPSET_FOLDER) || backupType.StartsWith(Constants.ORACLE_BKPSET_NAME) || backupType.StartsWith(Constants.HYPERV_BKPSET) || backupType.StartsWith(Constants.EXCH_BKPSET) || backupType.StartsWith(Constants.SHP_BKPSET) || backupType.StartsWith(Constants.SYSST_BKPSET) || backupType.StartsWith(Constants.VMWARE_BKPSET) || backupType.StartsWith(Constants.OFFICE365_BKPSET) || backupType.StartsWith(Constants.DISKIMG_BKPSET))
                        bIsMBorNetworkBackupSet = true;

                    // bkptype is a field, and it is assigned only when one of these branches
                    // matches. If none matches, it keeps the kind chosen for an earlier message.
                    // The name prefixes are checked first. After them comes the scheduled-backup
                    // case for application 4, and last the numeric message type. For example,
                    // "LocalBackupSet_2" gives LocalBackup, and an unmatched name with a
                    // BackupSchedule type also gives LocalBackup.
                    if (backupType.StartsWith("MappedDriveBackupSet"))
                    {
                        bkptype = BackupType.NetworkBackup;
                    }
                    else if (backupType.StartsWith("LocalBackupSet_"))
                    {
                        bkptype = BackupType.LocalBackup;
                    }
                    else if (backupType.StartsWith(DEFAULT_BKPSET) | bIsMBorNetworkBackupSet)
                    {
                        bkptype = BackupType.OnlineBackup;
                    }
                    else if (response.OpType == OpType.BackupSchedule && MsgType == ProgressType.Backup && UserDetails.IDRIVEAPPLICATION == 4)
                    {
                        bkptype = BackupType.OnlineBackup;
                    }
                    else if (elmeRaRestore == (short)ProgressType.BackupSchedule)
                        bkptype = BackupType.LocalBackup;
                    else if (elmeRaRestore == (short)ProgressType.Backup)
                        bkptype = BackupType.OnlineBackup;
                    // The MPC setting is locked while any backup message arrives or any backup
                    // operation is reported.
                    if (MsgType == ProgressType.BackupSchedule || MsgType == ProgressType.Backup || response.OpType == OpType.Backup || response.OpType == OpType.BackupSchedule)
                        settingsControl.IsMPCEditable = false;
                    // Disk-image progress is shown only when the user has not opened the
                    // disk-image progress view, the service is running and a user is logged in.
                    // The OpType decides whether the label and the shared running flag say backup
                    // or restore.
                    if (MsgType == ProgressType.RestoreBackupProgress && !bShowDiskImgProgressClicked && !IsServiceStopped() && UserDetails.GetUserDetailsObj().bLogedin)
                    {
                        if (response.OpType == OpType.DiskImageBackup)
                        {
                            lblDiskImgProgress.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("DISKIMG_BKPUNDERWAY");
                            OnlineBackupControl.bDiskImageRunning = DiskImageOpType.Backup;
                        }
                        else
                        {
                            lblDiskImgProgress.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("DISKIMG_RESTUNDERWAY");
                            OnlineBackupControl.bDiskImageRunning = DiskImageOpType.Restore;
                        }
                    }
                    
                    if (MsgType == ProgressType.Restore)
                    {
                        GlobalObj.OpType = "Restore";
                        restrunningforprofile = response.ProfileName;
                        // Progress UI is shown only for the logged-in user. The name comparison
                        // ignores case, and messages for another user name skip this block.
                        if (!bShowRestProgressClicked && !IsServiceStopped() && string.Compare(objAttributeDetails.fUserName, GlobalObj.sUsername, true) == 0 && UserDetails.GetUserDetailsObj().bLogedin)
                        {
                            // The small restore banner is shown only while the full restore panel
                            // is hidden, no show-progress request is pending and the user has not
                            // clicked restore stop. breststopclicked is set by the restore stop
                            // handler.
                            if (panelRestoreProg.Visible == false && !bShowProgressRecieved && !breststopclicked)
                                pnl_MainUI_ProgRest.Visible = true;
                            bRestoreIsRunning = true;
                            bRestoreShowProgreesPanel = true;
                            if (bShowProgressRecieved)
                                ShowRestProgress();
                            // A Status message that carries a description does not change the
                            // scheduled-restore flag, so a running scheduled restore keeps its
                            // label.
                            if (string.IsNullOrEmpty(objAttributeDetails.fDesc) || (response.OpType != OpType.Status))
                                bSchRestoreIsRunning = response.OpType == OpType.RestoreSchedule;
                            if (bSchRestoreIsRunning)
                            {
                                lbl_BackupProgress.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHRESTORE") + " ...";
                                lbl_schstatus.Text = "";
                            }
                        }
                        if (string.Compare(objAttributeDetails.fUserName, GlobalObj.sUsername, true) == 0)
                        {
                            if ((objAttributeDetails.fDesc) == "" || (objAttributeDetails.fDesc) == null)
                            {
                                // The progress bar and taskbar are refreshed only when nPrgCnt is
                                // a multiple of ten, for example 0, 10 or 20, and the count is
                                // reset to zero after each refresh. This method reads and resets
                                // nPrgCnt but never increments it.
                                if (nPrgCnt % 10 == 0)
                                {
                                    UpdateRestoreProgressBar(objAttributeDetails);
                                    TaskBarHelper.ShowStatus(objAttributeDetails.fTotpercentage);
                                    nPrgCnt = 0;
                                }
                            }
                            else
                            {
                                // A description is first treated as a localization key. If the
                                // lookup returns nothing, the raw description text is shown.
                                string strTemp = UserControls.Utility.LocalizationUtility.GetLocalizationString(objAttributeDetails.fDesc);
                                if (string.IsNullOrEmpty(strTemp))
                                {
                                    strTemp = objAttributeDetails.fDesc;
                                }
                                lblRestFilePath.Text = strTemp;

                                lblRestTimeElapsed.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_TIME_ELAPSED");
                                lblRestTimeElapsedVal.Text = objAttributeDetails.fTotelapse;
                                // The elapsed stopwatch is reset and the restore timer is enabled,
                                // so the elapsed display restarts from the value the message
                                // carries.
                                rst_elapsed.Reset();
                                SetResetRestoreProgressctl(false);
                                timer_RestoreProgress.Enabled = true;
                            }
                        }
                    }
                    else if (MsgType == ProgressType.BackupSchedule || MsgType == ProgressType.Backup)
                    {
                        GlobalObj.OpType = "Backup";
                        bckuprunningforprofile = response.ProfileName;
                        // Tells the online control whether this is an interactive Backup message
                        // or a scheduled one.
                        OnlineBackupControl.SetBackupType(MsgType == ProgressType.Backup);

                        // As with restore, a Status message that has a description leaves the
                        // scheduled flags unchanged. Online and network backups both update
                        // bSchBackupIsRunning, and a BackupSchedule message only updates the local
                        // control.
                        if (string.IsNullOrEmpty(objAttributeDetails.fDesc) || (response.OpType != OpType.Status))
                        {
                            if (MsgType == ProgressType.Backup)
                            {
                                if (bkptype == BackupType.OnlineBackup)
                                    OnlineBackupControl.ScheduleBkpRunning = bSchBackupIsRunning = response.OpType == OpType.BackupSchedule;
                                else
                                    NetworkBackupControl.ScheduleBkpRunning = bSchBackupIsRunning = response.OpType == OpType.BackupSchedule;
                            }
                            else if (MsgType == ProgressType.BackupSchedule)
                                LocalBackupControl.ScheduleBkpRunning = response.OpType == OpType.BackupSchedule;
                        }

                        // For a cached response, the pause state is rebuilt from the profile
                        // entries that the pause handler writes. The backup is marked paused if
                        // either the per-user PAUSEBACKUP or the shared PAUSEBACKUP_SCH entry is
                        // "1".
                        if (response.IsCached)
                        {
                            string logindir = "";
                            objCommonUtil.ReadUserProfile(GlobalObj.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref logindir);
                            string pause_bkp = "", pause_bkp_sch = "";
                            objCommonUtil.ReadUserProfile(GlobalObj.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", ref pause_bkp_sch);
                            objCommonUtil.ReadUserProfile(GlobalObj.sAppPath + IBCOMMON + "\\" + logindir + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PAUSEBACKUP", ref pause_bkp);
                            if (pause_bkp == "1" || pause_bkp_sch == "1")
                            {
                                OnlineBackupControl.bPauseBackup = true;
                            }
                        }
                        string strBackupType = string.Empty;
                        objCommonUtil.ReadUserProfile(GlobalObj.sAppPath + IBCOMMON + "\\" + GlobalObj.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "BACKUPTYPE", ref strBackupType);
                        if (MsgType == ProgressType.Backup)
                        {
                            // A "stop" payload leaves the underway label as it is. The label is
                            // right-aligned so that it ends 10 pixels left of the show-progress
                            // icon.
                            if (strData != "stop")
                            {
                                lbl_BkpMsgDisplay.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BACKUP_UNDERWAY");
                                lbl_BkpMsgDisplay.Left = pic_ShowBkPrgs.Left - lbl_BkpMsgDisplay.Width - 10;
                            }
                            // Once the user has opened the full progress view,
                            // bShowBckupProgressClicked is true. From then on this block stops
                            // re-showing the small progress panel until HideBkpPanel or BackupEnd
                            // clears the flag.
                            if (!bShowBckupProgressClicked && !IsServiceStopped() && string.Compare(objAttributeDetails.fUserName, GlobalObj.sUsername, true) == 0 && UserDetails.GetUserDetailsObj().bLogedin)
                            {
                                bShowBckupProgressClicked = false;
                                bBackupIsRunning = true;
                                if (bShowProgressRecieved)
                                    ShowBackupProgress();
                                else
                                {
                                    // The small panel is hidden when the backup tab is already
                                    // selected and the online control is showing its own progress,
                                    // so the two views do not appear together.
                                    if (tab_MainTabCntrl.SelectedTab != Backuptabpage || !OnlineBackupControl.IsProgressShown)
                                        pnl_BkpMainUI_Progress.Visible = true;
                                    else
                                        pnl_BkpMainUI_Progress.Visible = false;
                                    bBackupShowProgreesPanel = true;
                                }
                                if (bSchBackupIsRunning)
                                {
                                    pnl_SchBackup.Visible = false;
                                    lbl_BackupProgress.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP") + " ...";
                                    lbl_schstatus.Text = "";
                                }
                            }
                        }
                        else
                        {
                            if (strData != "stop")
                            {
                                lbl_BkpMsgDisplay.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("LOCAL_BKP_UNDERWAY");
                                lbl_BkpMsgDisplay.Left = pic_ShowBkPrgs.Left - lbl_BkpMsgDisplay.Width - 10;
                            }
                            // Local and network backups show the small panel only while the backup
                            // tab is not selected.
                            if (!bShowBckupProgressClicked && !IsServiceStopped() && tab_MainTabCntrl.SelectedTab != Backuptabpage)
                            {
                                if (string.Compare(objAttributeDetails.fUserName, GlobalObj.sUsername, true) == 0 && UserDetails.GetUserDetailsObj().bLogedin)
                                {
                                    // Marks the local backup as not complete. ShowBackupProgress
                                    // also checks this value when it decides whether there is
                                    // progress to show.
                                    m_OperComplete.IsLocalBackupComplete = false;

                                    bBackupShowProgreesPanel = true;
                                    if (bShowProgressRecieved)
                                        ShowBackupProgress();
                                    if (!bShowProgressRecieved)
                                        pnl_BkpMainUI_Progress.Visible = true;
                                }
                                if (bSchBackupIsRunning)
                                {
                                    pnl_SchBackup.Visible = false;
                                    lbl_BackupProgress.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP") + " ...";
                                    lbl_schstatus.Text = "";
                                }
                            }
                            if (string.Compare(objAttributeDetails.fUserName, GlobalObj.sUsername, true) == 0 && UserDetails.GetUserDetailsObj().bLogedin)
                            {
                                // Clears the end flag of the online control, so the message from
                                // this local or network backup is treated as a backup still in
                                // progress.
                                OnlineBackupControl.SetBackupEndFlag(false);
                                m_OperComplete.IsLocalBackupComplete = false;

                                if (OnlineBackupControl.ScheduleBkpRunning == true)
                                {
                                    pnl_SchBackup.Visible = false;
                                    lbl_BackupProgress.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP") + " ...";
                                    lbl_schstatus.Text = "";
                                }                              
                            }
                        }
                        // Per-file progress goes only to the control that matches bkptype, and
                        // "stop" payloads carry no progress to show. If bkptype is none of the
                        // three kinds, only the taskbar is updated.
                        if (strData != "stop" && string.Compare(objAttributeDetails.fUserName, GlobalObj.sUsername, true) == 0 && UserDetails.GetUserDetailsObj().bLogedin)
                        {
                            if (bkptype == BackupType.OnlineBackup)
                                OnlineBackupControl.UpdateLocalProgress(objAttributeDetails);
                            else if (bkptype == BackupType.LocalBackup)
                                LocalBackupControl.UpdateLocalProgress(objAttributeDetails);
                            else if (bkptype == BackupType.NetworkBackup)
                                NetworkBackupControl.UpdateLocalProgress(objAttributeDetails);
                            TaskBarHelper.ShowStatus(objAttributeDetails.fTotpercentage);
                        }

                    }
                    else if (MsgType == ProgressType.BandwithThroattle)
                    {
                        // A bandwidth value of "-1" leaves the slider and label unchanged. An
                        // empty value or "0" shows full bandwidth, 100%. Any other value, for
                        // example "40", is shown as "40%" and set on the slider.
                        if (strData == "-1")
                            return;
                        if (strData != "" && strData != "0")
                        {
                            lbl_BWPercentage.Text = strData + "%";
                            sliderBandwidth.Value = short.Parse(Util.ConvertToType("int16", strData));
                        }
                        else
                        {
                            lbl_BWPercentage.Text = "100%";
                            sliderBandwidth.Value = 100;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Write_Trace("BackupRestoreStatusChanged:  " + e.Message);
            }
        }

        /// <summary>
        /// Returns the scheduler state as an int BackupSchedulerStatus. A status tag of "1" in the
        /// schedule data file gives Paused when PAUSEBACKUP_SCH is "1", and Running otherwise. Any
        /// other status gives Disabled when DisableAllSchdulers is "1", and Stopped otherwise. A
        /// failure while reading is traced and reported as Stopped.
        /// </summary>
        private int CheckSchBkpStatus()
        {
            string temp = "";
            EVSGlobals evsGbls = new EVSGlobals();
            GlobalOperation GlobalObj = new GlobalOperation();
            Util objCommonUtil = new Util(GlobalObj.sLogPath, GlobalObj.sEXEPath);

            try
            {
                if (objCommonUtil.CustomXMLReadTagValue(GlobalObj.sLogPath + "\\" + IBCOMMON + "\\", SCHDATAFILE, "status") == "1")
                {
                    objCommonUtil.ReadUserProfile(GlobalObj.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", ref temp);


                    // The empty-string test adds nothing beyond the comparison with "1".
                    if (temp != "" && temp == "1")
                        return (int)BackupSchedulerStatus.Paused;

                    return (int)BackupSchedulerStatus.Running;

                }
                else
                {

                    objCommonUtil.ReadUserProfile(GlobalObj.sAppPath + IBCOMMON + "\\",
                      IBWINIDRIVEINI, ELMERAIDRIVE, "DisableAllSchdulers", ref temp);

                    if (temp != "" && temp == "1")
                        return (int)BackupSchedulerStatus.Disabled;

                    return (int)BackupSchedulerStatus.Stopped;

                }

            }
            catch (Exception e)
            {
                Write_Trace("CheckSchBkpStatus:  " + e.Message);
                return (int)BackupSchedulerStatus.Stopped;
            }
        }

        /// <summary>
        /// Reloads the schedule data and returns true when the schedule list has at least one
        /// entry. The loop stops at the first item. An empty list, or any exception, returns false.
        /// </summary>
        private bool CheckCDPStatus()
        {
            try
            {
                bool bret = false;
                schControl.ReadSchData(false, false);
                List<GlobalType.Scheduledval> schlist = schControl.GetSchList();
                foreach (GlobalType.Scheduledval value in schlist)
                {
                    bret = true;
                    break;
                }
                return bret;
            }
            catch (Exception e)
            {
                Write_Trace("CheckCDPStatus:  " + e.Message);
                return false;
            }
        }

        private void pic_ShowBkPrgs_Click(object sender, EventArgs e)
        {
            ShowBackupProgress();
        }

        /// <summary>
        /// Switches from the small progress panel to the full progress view of the control that
        /// matches bkptype. It does nothing unless a backup or scheduled backup is running, or a
        /// local backup is flagged as not complete.
        /// </summary>
        private void ShowBackupProgress()
        {
            try
            {

                if (InvokeRequired)
                {
                    Invoke(new ShowProgressDelegate(ShowBackupProgress));
                }
                else
                {

                    // IsLocalBackupComplete being false is enough on its own to open the view,
                    // even when both running flags are false.
                    if ((bBackupIsRunning == true) || bSchBackupIsRunning == true || m_OperComplete.IsLocalBackupComplete == false)
                    {
                        pnl_BkpMainUI_Progress.Visible = false;
                        pnl_Verificationprogress.Visible = false;

                        tab_MainTabCntrl.Invalidate();

                        // The first tab page is selected. The code assumes it holds the backup
                        // controls that receive ShowProgress.
                        tab_MainTabCntrl.SelectedTab = tab_MainTabCntrl.TabPages[0];
                        // Setting this flag stops the status handler from re-showing the small
                        // panel. Clearing bShowProgressRecieved means the next status message does
                        // not call this method again.
                        bShowBckupProgressClicked = true;
                        bShowProgressRecieved = false;
                        if (bkptype == BackupType.OnlineBackup)
                        {
                            OnlineBackupControl.ShowProgress = true;
                        }
                        else if (bkptype == BackupType.LocalBackup)
                        {
                            LocalBackupControl.ShowProgress = true;
                            rdbLocalBackup.Checked = true;
                        }
                        else
                        {
                            NetworkBackupControl.ShowProgress = true;
                        }

                        // Pumps pending window messages, so the tab switch and the hidden panels
                        // repaint before the next status message.
                        Application.DoEvents();
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("Error in ShowBackupProgress:" + ex.Message);
            }
        }

        private void pictBkpHide_Click(object sender, EventArgs e)
        {
            HideBkpPanel();
        }

        /// <summary>
        /// Returns from the full progress view to the backup set view. It clears
        /// bShowBckupProgressClicked so that later status messages can show the small panel again.
        /// The verification panel is shown instead of the progress panel when verification is
        /// flagged as shown.
        /// </summary>
        private void HideBkpPanel()
        {
            pnl_bkpset.Visible = true;
            panelBackupProg.Hide();
            bShowBckupProgressClicked = false;
            if (IsVerificationpnlShown == true)
            {
                pnl_Verificationprogress.Visible = true;
            }
            else
            {
                pnl_BkpMainUI_Progress.Visible = true;
            }
        }

        /// <summary>
        /// Toggles pause for the running backup. The current bPauseBackup value decides the
        /// direction: "0" resumes and "1" pauses. The new state is written to the profile entries
        /// that the status handler reads for cached responses. The same value is then sent over
        /// TCP, as a scheduler pause while a scheduled backup runs and as a backup pause otherwise.
        /// Last, the icon and timers are updated.
        /// </summary>
        private void pictBkpPauseRes_Click(object sender, EventArgs e)
        {
            GlobalOperation GlobalObj = new GlobalOperation();
            Util objCommonUtil = new Util(GlobalObj.sLogPath, GlobalObj.sEXEPath);

            string sBackupUser = "";
            // The backup user name chooses the per-user profile folder that PAUSEBACKUP is written
            // to, and it is also sent in the pause command.
            objCommonUtil.ReadUserProfile(GlobalObj.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sBackupUser);

            if (bPauseBackup == true)
            {
                if (bSchBackupIsRunning)
                {
                    objCommonUtil.WriteUserProfile(GlobalObj.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", "0");

                }
                objCommonUtil.WriteUserProfile(GlobalObj.sAppPath + IBCOMMON + "\\" + sBackupUser + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PAUSEBACKUP", "0");

                bPauseBackup = false;
                if (bSchBackupIsRunning)
                {
                    TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.SchPause, sBackupUser, "0"));
                }
                else {

                    TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.BackupPause, sBackupUser, "0"));
                }


            }
            else
            {
                if (bSchBackupIsRunning)
                {
                    objCommonUtil.WriteUserProfile(GlobalObj.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", "1");
                }
                objCommonUtil.WriteUserProfile(GlobalObj.sAppPath + IBCOMMON + "\\" + sBackupUser + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PAUSEBACKUP", "1");
                bPauseBackup = true;
                if (bSchBackupIsRunning)
                {
                    TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.SchPause, sBackupUser, "1"));
                }
                else
                {
                    TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.BackupPause, sBackupUser, "1"));
                }

            }
            PauseResumeClicked(bPauseBackup);

        }


        /// <summary>
        /// Shows the pause state in the UI. A paused backup gets the resume icon and a stopped
        /// elapsed timer and stopwatch. A running backup gets the pause icon, and both start again.
        /// The state is read from the bPauseBackup field, and the bpause argument is only passed
        /// along when the call is moved to the UI thread.
        /// </summary>
        private void PauseResumeClicked(bool bpause)
        {
            GlobalOperation GlobalObj = new GlobalOperation();
            Util objCommonUtil = new Util(GlobalObj.sLogPath, GlobalObj.sEXEPath);
            if (this.InvokeRequired)
            {
                this.Invoke(new PauseDelegate(PauseResumeClicked), new object[] { bpause });
                return;
            }
            if (bPauseBackup == true)
            {
                pictBkpPauseRes.Image = Backup.Properties.Resources.ide_main_ico_resume;
                timer_BkpElapsed.Enabled = false;
                bkp_elapsed.Stop();
            }
            else
            {
                pictBkpPauseRes.Image = Backup.Properties.Resources.ide_main_ico_pause;
                timer_BkpElapsed.Enabled = true;
                bkp_elapsed.Start();
            }
        }

        /// <summary>
        /// Stops a restore. A scheduled restore also gets "3" written to its termination file. The
        /// stop command is sent with false for restore, breststopclicked stops the restore banner
        /// from reappearing, and the transfer marker and UI are then reset.
        /// </summary>
        private void pictReststop_Click(object sender, EventArgs e)
        {
            GlobalOperation GlobalObj = new GlobalOperation();
            Util objCommonUtil = new Util(GlobalObj.sLogPath, GlobalObj.sEXEPath);
            if (bSchRestoreIsRunning)
            {
                objCommonUtil.WriteintoUTF8file(GlobalObj.sLogPath, SCH_RESTORE_TERM_FILE, "3", true);

            }
            TCPClientWrapper.Instance.SendMessage(new BkpRestStopCommand(GlobalObj.sUsername, false, "1"));
            breststopclicked = true;
            StopRestoreTransfer(true);
            RestoreEnd();
        }

        /// <summary>
        /// Stops a backup in the same order as the restore stop handler. A scheduled backup gets
        /// its termination file set to "3" and shows the stopping-scheduler panel. The command is
        /// sent with true for backup, the marker files are written, and BackupEnd returns the UI to
        /// idle.
        /// </summary>
        private void pictBkpstop_Click(object sender, EventArgs e)
        {
            GlobalOperation GlobalObj = new GlobalOperation();
            Util objCommonUtil = new Util(GlobalObj.sLogPath, GlobalObj.sEXEPath);
            if (bSchBackupIsRunning)
            {
                objCommonUtil.WriteintoUTF8file(GlobalObj.sLogPath, SCH_TERM_FILE, "3", true);
                pnl_StoppingSch.Visible = true;

            }
            TCPClientWrapper.Instance.SendMessage(new BkpRestStopCommand(GlobalObj.sUsername, true, "1"));
            StopBackupTransfer(true);
            bbkpstopclicked = true;
            BackupEnd();

        }

        /// <summary>
        /// Writes the per-user termination markers, "3" when stopping and "0" otherwise, for
        /// backup, local backup and index. It writes the interactive-backup marker the other way
        /// round, "0" when stopping. When clearpausedbckuprestore is set, the markers are named
        /// after _prevuser instead of the profile user. Both pause entries and both interrupt
        /// entries are always reset to "0".
        /// </summary>
        private void StopBackupTransfer(bool stop)
        {
            GlobalOperation objGlobal = new GlobalOperation();
            string sBackupUser = "";
            Util objCommonUtil = new Util(objGlobal.sLogPath, objGlobal.sEXEPath);
            objCommonUtil.ReadUserProfile(objGlobal.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sBackupUser);
            if (clearpausedbckuprestore)
            {
                sBackupUser = _prevuser;
            }
            objCommonUtil.WriteintoUTF8file(objGlobal.sAppPath, "backup_term_" + sBackupUser + ".txt", stop ? "3" : "0", true);
            // Sets the status in the schedule data file to "0", the value CheckSchBkpStatus treats
            // as not running.
            objCommonUtil.ChangeSchFileData("0", ""); //Update schdata.xml file status on stop button has been clicked
            objCommonUtil.WriteintoUTF8file(objGlobal.sAppPath, "Localbackup_term_" + sBackupUser + ".txt", stop ? "3" : "0", true);
            objCommonUtil.WriteintoUTF8file(objGlobal.sAppPath, "index_term_" + sBackupUser + ".txt", stop ? "3" : "0", true);
            objCommonUtil.WriteintoUTF8file(objGlobal.sAppPath, "InteractiveBackup_" + Util.CurrentUser(objGlobal.sAppPath) + ".txt", stop ? "0" : "1", true);
            if (bSchBackupIsRunning)
            {
                objCommonUtil.WriteUserProfile(objGlobal.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", "0");
            }
            objCommonUtil.WriteUserProfile(objGlobal.sAppPath + IBCOMMON + "\\" + sBackupUser + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PAUSEBACKUP", "0");
            objCommonUtil.WriteUserProfile(objGlobal.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "WifelmeRaInt", "0");
            objCommonUtil.WriteUserProfile(objGlobal.sAppPath + IBCOMMON + "\\" + objGlobal.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "BackupInt", "0");
            if (!stop)
            {
                pnl_MultelmeRaset.Visible = false;
                pic_MultipleBackupset.Visible = false;

            }
            // The backup location browse icon is shown only after a stop, and is hidden when the
            // same call clears the markers.
            pic_BackupLocationBrowse.Visible = stop;

        }

        /// <summary>
        /// Writes the restore termination marker, "3" when stopping and "0" otherwise, using
        /// _prevuser when clearpausedbckuprestore is set. The local restore button is visible only
        /// after a stop.
        /// </summary>
        private void StopRestoreTransfer(bool stop)
        {
            GlobalOperation objGlobal = new GlobalOperation();
            string sBackupUser = string.Empty;
            Util objCommonUtil = new Util(objGlobal.sLogPath, objGlobal.sEXEPath);
            objCommonUtil.ReadUserProfile(objGlobal.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sBackupUser);
            if (clearpausedbckuprestore)
            {
                sBackupUser = _prevuser;
            }
            objCommonUtil.WriteintoUTF8file(objGlobal.sAppPath, "restore_term_" + sBackupUser + ".txt", stop ? "3" : "0", true);
            btnRestoreLocal.Visible = stop;

        }

        /// <summary>
        /// Selects a tab by its key in TabPages. An empty or null key does nothing. Calls from
        /// other threads are moved to the tab control's thread, and errors are only traced.
        /// </summary>
        public void OpenTabIndex(string strTabPage)
        {
            try
            {
                if (string.IsNullOrEmpty(strTabPage)) return;
                if (tab_MainTabCntrl.InvokeRequired)
                {
                    tab_MainTabCntrl.Invoke((ChangeTabIndex)(() =>
                    {
                        OpenTabIndex(strTabPage);
                    }));
                }
                else
                {
                    tab_MainTabCntrl.SelectedIndex = tab_MainTabCntrl.TabPages.IndexOf(tab_MainTabCntrl.TabPages[strTabPage]);
                }
            }
            catch (Exception e)
            {
                Write_Trace("OpenTabIndex:  " + e.Message);
            }
        }

        /// <summary>
        /// Resets the taskbar and ends the local and online backup controls. This method does not
        /// move itself to the UI thread, so callers must already be on it. The portable quota is
        /// fetched on a new thread, so this method returns without waiting for it.
        /// </summary>
        public void LocalBackupEnd()
        {
            try
            {
                TaskBarHelper.ShowStatus("0");
                LocalBackupControl.BackupEnd();
                OnlineBackupControl.BackupEnd();
                lbl_BkpPerctDispaly.Text = string.Empty;
                if (UserDetails.IDRIVEAPPLICATION == 4)
                {
                    pic_MultipleBackupset.Visible = false;
                    pic_BackupLocationBrowse.Visible = true;
                }
                // Selecting the first child of the root requires the remote tree to have at least
                // one root child. Otherwise the index throws, and the error is only traced.
                if (IsLocalTreeview)
                {
                    bRefreshCompleted = true;
                    // force rebind
                    _treeView_Remote.SelectedNode = _treeView_Remote.Root.Children[0];
                    RefreshTree(_treeView_Remote);

                }
                Thread quato = new Thread(new ThreadStart(GetPortableQuato));
                quato.Start();
            }
            catch (Exception e)
            {
                Write_Trace("LocalBackupEnd: " + e.Message);
            }
        }

        /// <summary>
        /// Puts all backup UI back to idle: it ends the three backup controls, hides every progress
        /// panel, stops and resets the elapsed stopwatch and clears the running and shown flags.
        /// GlobalObj is created before the try so the finally block can use it. When called off the
        /// UI thread, the finally block runs both inside the marshalled call and again in the outer
        /// call. The File.Exists check means the second pass finds nothing left to delete.
        /// </summary>
        public void BackupEnd()
        {
            GlobalOperation GlobalObj = new GlobalOperation();
            Util objCommonUtil = new Util(GlobalObj.sLogPath, GlobalObj.sEXEPath);

            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EndDelegate(BackupEnd));
                }
                else
                {
                    TaskBarHelper.ShowStatus("0");
                    OnlineBackupControl.BackupEnd();
                    NetworkBackupControl.BackupEnd();
                    LocalBackupControl.BackupEnd();
                    bBackupShowProgreesPanel = false;
                    IsVerificationpnlShown = false;
                    panelBackupProg.Hide();
                    pnl_BkpMainUI_Progress.Hide();
                    pnl_Verificationprogress.Hide();
                    pnl_bkpset.Visible = true;
                    lbl_BkpPerctDispaly.Text = "0%";
                    lbl_BkpPerctDispaly.Visible = false;
                    tab_MainTabCntrl.Invalidate();
                    timer_BkpElapsed.Enabled = false;
                    bkp_elapsed.Stop();
                    bkp_elapsed.Reset();
                    bBackupIsRunning = false;
                    bSchBackupIsRunning = false;
                    pictBkpPauseRes.Image = Backup.Properties.Resources.ide_main_ico_pause;
                    // The portable-drive box is enabled again from a resource value. It must parse
                    // as "True" or "False", otherwise bool.Parse throws and the rest of the reset
                    // is skipped.
                    cmbbox_PortableDrive.Enabled = bool.Parse(ResourceDictionary.Resources.GetResource("CmbBoxPortableDriveEnabled"));
                    bShowBckupProgressClicked = false;
                    // Applications 2 and 3 fetch the portable quota on this thread, unlike
                    // LocalBackupEnd, which uses a separate thread.
                    if (UserDetails.IDRIVEAPPLICATION == 2 || UserDetails.IDRIVEAPPLICATION == 3)
                    {
                        GetPortableQuato();
                    }
                    if (UserDetails.IDRIVEAPPLICATION == 4)
                    {
                        pic_MultipleBackupset.Visible = false;
                        pic_BackupLocationBrowse.Visible = true;
                    }
                }

            }
            catch (Exception e)
            {
                Write_Trace("BackupEnd:  " + e.Message);
            }
            finally
            {
                objCommonUtil.WriteintoUTF8file(GlobalObj.sAppPath, "InteractiveBackup.txt", "0", true);
                if (System.IO.File.Exists(GlobalObj.sAppPath + "Backup_BW.txt"))
                {
                    Util.Delete(false, GlobalObj.sAppPath + "Backup_BW.txt");
                }
            }
        }

        /// <summary>
        /// Puts the restore UI back to idle. It hides the restore panels, resets the percentage,
        /// time and path labels, collapses the second split panel, stops and resets the restore
        /// stopwatch, and clears the restore running, scheduled, drag-and-drop and show-progress
        /// flags, together with the stored drag-and-drop target. The finally block enables the
        /// restore-to-original-location box again even when the reset fails.
        /// </summary>
        public void RestoreEnd()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EndDelegate(RestoreEnd));
                }
                else
                {
                    TaskBarHelper.ShowStatus("0");
                    bRestoreShowProgreesPanel = false;
                    panelRestoreProg.Hide();
                    lblProgPercRest.Text = "0 %";
                    lblRestTimeElapsedVal.Text = lblRestTimeLeftVal.Text = "00:00:00";
                    lblRestFilePath.Text = string.Empty;
                    panelRestoreProg.SendToBack();
                    pnl_MainUI_ProgRest.Hide();
                    if (TreeView_Remote.Visible)
                    {
                        btnRestoreNow_MainUI_Rstfrm.Visible = true;
                        chkRestoreOrigLoc.Visible = true;
                        chkRestoreOrigLoc.Hide();
                    }
                    splitContainer2.Panel2Collapsed = true;
                    splitContainer2.IsSplitterFixed = false;
                    progressBarRest.Value = 0;
                    progressBarRest.ProgressText = "";
                    lbl_RestPercDispaly.Text = "0%";
                    tab_MainTabCntrl.Invalidate();
                    timer_RstElapsed.Enabled = false;
                    rst_elapsed.Stop();
                    rst_elapsed.Reset();
                    btnRestoreLocal.Visible = true;
                    bIsDragDropRestore = false;
                    bDoDragDropRestore = false;
                    bRestoreIsRunning = false;
                    bSchRestoreIsRunning = false;
                    bShowRestProgressClicked = false;
                    UserDetails.GetUserDetailsObj().sDragDropTarget = string.Empty;

                }

            }
            catch (Exception e)
            {
                Write_Trace("RestoreEnd:  " + e.Message);
            }
            finally
            {
                chkRestoreOrigLoc.Enabled = true;
            }
        }

        #region backup now
        private void pictBackupNow_LocationChanged(object sender, EventArgs e)
        {
            Application.DoEvents();
        }
        #endregion

        #region Search

        /// <summary>
        /// The version column is shown in search results only for users that are neither rsync
        /// users nor local-backup users. Any error while setting it is ignored.
        /// </summary>
        private void listView_Search_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (listView_Search.Visible)
                {
                    listView_Search.VersionColumn = (!UserDetails.GetUserDetailsObj().bIsRsyncUser && !bIsLocalBkp);
                }
            }
            catch (Exception)
            {

            }
        }

        #endregion

    }
}
