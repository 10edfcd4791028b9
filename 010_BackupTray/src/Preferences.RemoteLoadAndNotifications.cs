/*
 * Handles commands that arrive over TCP for the tray's preferences form and turns them into UI
 * actions, cached settings and notifications. RemoteLoadMethod moves each command onto the UI
 * thread and switches on its type. Most cases either store the command's Contents in the in-memory
 * IniParams cache through AddToIniParams or set flags such as bNoSchEvent, bEmptySch and
 * bShowDesktopNotification. ThreadNotifyMethod polls IniParams once a second to drive quotatimer
 * and the tray icon. The notification helpers combine shared profile values (the "<<"-separated
 * NotifyUsers list, MSPALERTBLOCK, CURRBACC) with a per-profile ibwincurjobname marker file.
 * nCount is shared between ThreadNotifyMethod and ScheduleProgressDetails.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;
using IDComponent;

namespace BackupTray
{
    public partial class Preferences : System.Windows.Forms.Form
    {
        /// <summary>
        /// Dispatches one TCP command. The outer catch swallows every exception, so a malformed
        /// command never reaches the TCP caller. There is no default case, so command types that
        /// are not listed do nothing, the same as the listed cases whose only statement is break.
        /// </summary>
        private void RemoteLoadMethod(IDComponent.TCP.TCPCommand command)
        {
            try
            {
                // These two steps run before the thread check, so a command that is re-posted to
                // the UI thread stops waittimer and clears serveractivecalls twice: once on the
                // calling thread and again inside the invoked call.
                waittimer.Stop();
                serveractivecalls.Clear();

                if (this.InvokeRequired)                                         //In order to fix "Cross-thread operation not valid" error
                {
                    // Invoke blocks the calling thread until the UI-thread run of this same method
                    // has finished. That run performs the switch, and this thread then returns
                    // without entering it.
                    this.Invoke(new RemoteLoadDelegate(RemoteLoadMethod), new object[] { command });
                }
                else
                {
                    switch (command.Command)
                    {
                        case IDComponent.TCP.Commands.StartUpdateVersionInfo:
                            break;
                        case IDComponent.TCP.Commands.WRITE_MOUNTPT:
                            break;
                        case IDComponent.TCP.Commands.WRITEAM_VAULTDETAILS:
                            break;
                        case IDComponent.TCP.Commands.UPDATE_PROD:
                            break;
                        case IDComponent.TCP.Commands.USERSTATUSPRODUPDATE:
                            break;
                        case IDComponent.TCP.Commands.UNINSTALL_ONPREMISE_COMPLETED_CHILD:
                            break;
                        case IDComponent.TCP.Commands.UNINSTALL_ONPREMISE_COMPLETED:
                            break;
                        case IDComponent.TCP.Commands.U57_UPD_COMPLETED:
                            break;
                        case IDComponent.TCP.Commands.U57_UPD_ALERT:
                            break;
                        // Opens tab index 0 and centres the form on the primary screen's working
                        // area. For example, a working area 1920x1040 and a form 600x400 give
                        // Location (660, 320).
                        case IDComponent.TCP.Commands.WM_PREF:
                            try
                            {
                                IDComponent.TCP.TCPServer.WriteLog("WM_PREF" + Environment.NewLine);
                                OpenSelectedTab(0);
                                this.Location = new System.Drawing.Point(Screen.PrimaryScreen.WorkingArea.Width / 2 - this.Width / 2, System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height / 2 - this.Height / 2);
                            }
                            catch { }
                            break;
                        // Same as WM_PREF, except that it opens tab index 3.
                        case IDComponent.TCP.Commands.WM_PREF_PROXY:
                            try
                            {
                                IDComponent.TCP.TCPServer.WriteLog("WM_PREF_PROXY" + Environment.NewLine);
                                OpenSelectedTab(3);
                                this.Location = new System.Drawing.Point(Screen.PrimaryScreen.WorkingArea.Width / 2 - this.Width / 2, System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height / 2 - this.Height / 2);
                            }
                            catch { }
                            break;
                        // Opens tab index 1 and, unlike the two cases above, leaves the form's
                        // position unchanged.
                        case IDComponent.TCP.Commands.WM_PREF_EXCL:
                            try
                            {
                                IDComponent.TCP.TCPServer.WriteLog("WM_PREF_EXCL" + Environment.NewLine);
                                OpenSelectedTab(1);
                            }
                            catch { }
                            break;
                        // Logs the command and calls notifyIconTray_Progress with true. Any
                        // exception is swallowed.
                        case IDComponent.TCP.Commands.WM_SCH_PROG:
                            try
                            {
                                if (this.InvokeRequired)                                         //In order to fix "Cross-thread operation not valid" error
                                {
                                    this.Invoke(new RemoteLoadDelegate(RemoteLoadMethod), new object[] { command });
                                }
                                IDComponent.TCP.TCPServer.WriteLog("WM_SCH_PROG" + Environment.NewLine);
                                notifyIconTray_Progress(true);
                            }
                            catch { }
                            break;
                        // Shows the tray icon and hides both this form and frmProgress, but only
                        // when this form is visible and in the Normal state. A minimized or
                        // already hidden form is left alone. Both branches do the same work, and
                        // the first one marshals it to the UI thread.
                        case IDComponent.TCP.Commands.MainAppMin:
                            if (this.InvokeRequired )                                         //In order to fix "Cross-thread operation not valid" error
                            {
                                this.Invoke((MethodInvoker)delegate
                                {                                       
                                    notifyIconTray.Visible = true;
                                    if (this.Visible == true && this.WindowState == FormWindowState.Normal)
                                    {
                                        this.Hide();
                                        frmProgress.Hide();
                                    }
                                    return;
                                }, new object[] { command });
                                IDComponent.TCP.TCPServer.WriteLog("MainAppMin" + Environment.NewLine);
                            }
                            else
                            {
                                notifyIconTray.Visible = true;
                                if (this.Visible == true && this.WindowState == FormWindowState.Normal)
                                {
                                    this.Hide();
                                    frmProgress.Hide();
                                }
                                IDComponent.TCP.TCPServer.WriteLog("MainAppMin" + Environment.NewLine);
                            }
                            break;
                        // Disposes the current error-report form and builds a new one with
                        // "FromMain" before opening it, so every request starts from a fresh
                        // instance.
                        case IDComponent.TCP.Commands.WM_ERR_REP:
                            try
                            {
                                frmSendReport.Dispose();
                                frmSendReport = new SendErrorReport("FromMain");
                                OpenSendErrReport();
                                // FindWindow looks up a top-level window by its title. A result of
                                // 0 means no match, and in that case no window is brought to the
                                // foreground.
                                int tmpWindowPos = FindWindow(null, "SendErrorReport");
                                if (tmpWindowPos != 0)
                                {
                                    SetForegroundWindow((int)tmpWindowPos);
                                }
                                IDComponent.TCP.TCPServer.WriteLog("WM_ERR_REP" + Environment.NewLine); 
                            }
                            catch { }
                            break;
                        // Contents carries the new user name. If it differs from sUserName in a
                        // case-insensitive comparison, InteractiveRunning is reset to "0" before
                        // the name is replaced. A re-login by the same user keeps the current
                        // value.
                        case IDComponent.TCP.Commands.WM_LOGIN_CHANGE:
                            try
                            {
                                if (string.Compare(sUserName, ((IDComponent.TCP.TCPMessage)command).Contents, true) != 0)
                                {
                                    AddToIniParams("InteractiveRunning", "0");
                                }
                                // sUserName must be updated first, because the profile path used
                                // below is built from it.
                                sUserName = ((IDComponent.TCP.TCPMessage)command).Contents;
                                ((IDComponent.Utility.Util)objUtil).Write_Trace("Preference.RemoteLoadMethod - WM_LOGIN_CHANGE: " + sUserName);
                                IDComponent.Utility.UtilDedup.Instance.UpdateUsersInfo();
                                LoadIniDetails();
                                LoadPreferences();
                                // The quota timer is stopped on a user switch. ThreadNotifyMethod
                                // restarts it within about a second if IniParams still holds
                                // QUOTALIMIT = "1".
                                quotatimer.Stop();
                                quotatimer.Enabled = false;
                                IDComponent.TCP.TCPServer.WriteLog("WM_LOGIN_CHANGE" + Environment.NewLine); 
                                string res = string.Empty;
                                ((IDComponent.Utility.Util)objUtil).ReadUserProfile(IDComponent.Utility.Util.GetLocalPath() + IBCOMMON + "\\" + sUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "IsDedupServer", ref res);
                                // Only the exact string "1" marks a dedup server. Any other value,
                                // including an empty result when the key is absent, clears the
                                // flag.
                                if (res == "1")
                                {
                                    IDComponent.Utility.UtilDedup.Instance.IsDedupServer = true;
                                }
                                else
                                {
                                    IDComponent.Utility.UtilDedup.Instance.IsDedupServer = false;
                                }
                            }
                            catch { }
                            break;
                        // Sets bFromMainUI before calling the menu click handler directly with a
                        // null sender and null event arguments.
                        case IDComponent.TCP.Commands.WM_MNGALLSCH:
                            try
                            {
                                bFromMainUI = true;
                                mnuManageAllSchJob_Click(null, null);
                                IDComponent.TCP.TCPServer.WriteLog("WM_MNGALLSCH" + Environment.NewLine); 
                            }
                            catch { }
                            break;
                        // A finished backup triggers the per-user alert check in
                        // ShowBackupNotification.
                        case IDComponent.TCP.Commands.EVS_BACKUP_FINISHED:
                            try
                            {
                                ShowBackupNotification();
                            }
                            catch { }
                            break;
                        case IDComponent.TCP.Commands.QUOTA_CHECK:
                            try
                            {
                                // Contents has the form "<limit>\x0003<user>". For example,
                                // "1\x0003u1" with sUserName "u1" calls
                                // ShowQuotaLimitNotification("1"). The user name is compared
                                // case-sensitively. If the separator is missing, quotaLimit[1]
                                // throws, and the exception is swallowed.
                                string[] quotaLimit = ((IDComponent.TCP.TCPMessage)command).Contents.Split('\x0003');
                                if (quotaLimit[1] == sUserName)
                                    ShowQuotaLimitNotification(quotaLimit[0]);
                            }
                            catch { }
                            break;
                        case IDComponent.TCP.Commands.SCH_JOB_STARTED:
                            try
                            {
                                // Stores the raw Contents under SCHJOBSTARTED. Nothing in this
                                // class reads it back.
                                AddToIniParams("SCHJOBSTARTED", ((IDComponent.TCP.TCPMessage)command).Contents);
                            }
                            catch { }
                            break;
                        case IDComponent.TCP.Commands.DISABLE_SCHEDULED_JOB:
                            try
                            {
                                // Stores the flag in IniParams, where ThreadNotifyMethod reads it
                                // to choose the disabled tray icon. bNoSchEvent becomes true only
                                // for "1".
                                AddToIniParams("DisableAllSchdulers", ((IDComponent.TCP.TCPMessage)command).Contents);
                                if (((IDComponent.TCP.TCPMessage)command).Contents == "1")
                                {
                                    bNoSchEvent = true;
                                }
                                else
                                {
                                    bNoSchEvent = false;
                                }
                            }
                            catch { }
                            break;
                        case IDComponent.TCP.Commands.PAUSE_STATUS:
                            try
                            {
                                // Contents "1" marks frmProgress as paused and "0" as resumed. Any
                                // other value is still stored but does not change frmProgress.
                                AddToIniParams("PauseStatus", ((IDComponent.TCP.TCPMessage)command).Contents);
                                if (((IDComponent.TCP.TCPMessage)command).Contents == "1")
                                {
                                    frmProgress.SetRestPauseStatus((object)true);
                                }
                                else if (((IDComponent.TCP.TCPMessage)command).Contents == "0")
                                {
                                    frmProgress.SetRestPauseStatus((object)false);
                                }
                            }
                            catch { }
                            break;
                        case IDComponent.TCP.Commands.SCHEDULE_EMPTY:
                            // Acts only when the key already exists and its value has changed. If
                            // the key is absent, nothing is stored. A change to "1" also runs
                            // ShowBackupNotification.
                            if (IniParams.ContainsKey("ScheduleEmpty") && IniParams["ScheduleEmpty"] != ((IDComponent.TCP.TCPMessage)command).Contents)
                            {
                                AddToIniParams("ScheduleEmpty", ((IDComponent.TCP.TCPMessage)command).Contents);
                                if (((IDComponent.TCP.TCPMessage)command).Contents == "1")
                                {
                                    bEmptySch = true;
                                    ShowBackupNotification();
                                }
                                else
                                {
                                    bEmptySch = false;
                                }
                            }
                            break;
                        case IDComponent.TCP.Commands.VersionInfoDetailsBackground:
                            // Removes Contents from serveractivecalls if it is present and stops
                            // waittimer.
                            if (serveractivecalls.Contains(((IDComponent.TCP.TCPMessage)command).Contents))
                            {
                                serveractivecalls.Remove(((IDComponent.TCP.TCPMessage)command).Contents);
                            }
                            waittimer.Stop();
                            break;
                        case IDComponent.TCP.Commands.WM_SYNCRESTART:
                            // This case and the next two store Contents unchanged under their own
                            // keys and take no other action.
                            AddToIniParams("RestartSync", ((IDComponent.TCP.TCPMessage)command).Contents);
                            break;
                        case IDComponent.TCP.Commands.syncfolderchanged:
                            AddToIniParams("SyncFolderChanged", ((IDComponent.TCP.TCPMessage)command).Contents);
                            break;
                        case IDComponent.TCP.Commands.syncpasswordReset:
                            AddToIniParams("SyncPasswordReset", ((IDComponent.TCP.TCPMessage)command).Contents);
                            break;
                        case IDComponent.TCP.Commands.ShowdesktopNotification:
                            ShowDesktopNotification();
                            break;
                        case IDComponent.TCP.Commands.HIDEPROGRESS:
                            // Hides the progress form only when it belongs to the current user.
                            if (frmProgress.UserName == sUserName)
                                frmProgress.Hide();
                            break;
                        case IDComponent.TCP.Commands.LoginDetailsUpdatedinLogin:
                            notifyIconTray.BalloonTipTitle =  IDComponent.Utility.Util.ProductName;
                            // Contents is either "code" or "code:arg". Splitting on ':' drops
                            // empty pieces, so "MSG_X:5" becomes ["MSG_X", "5"] and the text is
                            // the localized MSG_X formatted with "5". Segments after the second
                            // are ignored. An empty Contents leaves msgCode empty, msgCode[0]
                            // throws, and the outer catch swallows it.
                            string[] msgCode = ((IDComponent.TCP.TCPMessage)command).Contents.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                            if (msgCode.Length > 1)
                            {
                                this.notifyIconTray.BalloonTipText = String.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage(msgCode[0]), msgCode[1]);
                            }
                            else
                            {
                                this.notifyIconTray.BalloonTipText = UserControls.Utility.LocalizationUtility.GetLocalizedMessage(msgCode[0]);
                            }
                            // The icon is first set to None and then to toolTip1's icon. The
                            // balloon is requested with a 20000 ms timeout.
                            this.notifyIconTray.BalloonTipIcon = ToolTipIcon.None;
                            this.notifyIconTray.BalloonTipIcon = this.toolTip1.ToolTipIcon;
                            this.notifyIconTray.ShowBalloonTip(20000);
                            break;
                        case IDComponent.TCP.Commands.UpdateInteractiveUIRunningState:
                            AddToIniParams("InteractiveRunning", ((IDComponent.TCP.TCPMessage)command).Contents);
                            break;
                        case IDComponent.TCP.Commands.RestartAppCmd: //Re-starting the mainApp
                            try
                            {
                                // The restart is requested before this application closes itself.
                                IDComponent.Utility.Util.RestartApp();
                                ApplicationClose();
                            }
                            catch { }
                            break;
                        case IDComponent.TCP.Commands.Start_IdleState_App:
                            try
                            {
                                // Starts the executable path given in Contents with no window and
                                // without shell execution. A failure to start is traced together
                                // with the exception text.
                                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                                startInfo.FileName = ((IDComponent.TCP.TCPMessage)command).Contents;
                                startInfo.CreateNoWindow = true;
                                startInfo.UseShellExecute = false;
                                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                                ((IDComponent.Utility.Util)objUtil).Write_Trace("Command received to laucnh IdleState exe from tray");
                                System.Diagnostics.Process.Start(startInfo);
                            }
                            catch (Exception ex)
                            {
                                ((IDComponent.Utility.Util)objUtil).Write_Trace("Error while launching the Idle state exe..." + ex);
                            }
                            break;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Re-applies localized text to each owned form that exists and is visible, then to this
        /// form if it is visible. Hidden or null forms are skipped and keep their old text until
        /// they are refreshed again.
        /// </summary>
        private void RefreshTrayForms()
        {
             if (this.frm_ManageSch != null && this.frm_ManageSch.Visible)
             {
                 UserControls.Utility.LocalizationUtility.RenderControls(this.frm_ManageSch);
             }
             if (this.frmViewLogs != null && this.frmViewLogs.Visible)
             {
                 UserControls.Utility.LocalizationUtility.RenderControls(this.frmViewLogs);
             }
             if (this.frmSendReport != null && this.frmSendReport.Visible)
             {
                 UserControls.Utility.LocalizationUtility.RenderControls(this.frmSendReport);
             }
             if (this.frmStatusNotify != null && this.frmStatusNotify.Visible)
             {
                 UserControls.Utility.LocalizationUtility.RenderControls(this.frmStatusNotify);
             }
             if (this.frmNotifyBackupStatus != null && this.frmNotifyBackupStatus.Visible)
             {
                 UserControls.Utility.LocalizationUtility.RenderControls(this.frmNotifyBackupStatus);
             }
             if (frmProgress != null && frmProgress.Visible)
             {
                 UserControls.Utility.LocalizationUtility.RenderControls(frmProgress);
             }
             if (this.frmNotifyArea != null && this.frmNotifyArea.Visible)
             {
                 UserControls.Utility.LocalizationUtility.RenderControls(this.frmNotifyArea);
             }
             if (this.Visible)
             {
                 UserControls.Utility.LocalizationUtility.RenderControls(this);
             }
        }

        /// <summary>
        /// For "1", starts quotatimer and sets the tray tooltip to the localized quota-exceeded
        /// message. Any other value stops the timer. QUOTALIMIT is updated only if the key already
        /// exists. If it was never added, ThreadNotifyMethod treats it as not "1" and stops the
        /// timer again within about a second.
        /// </summary>
        private void ShowQuotaLimitNotification(string quotalimit)
        {
            try
            {
                if (quotalimit == "1")
                {
                    quotatimer.Enabled = true;
                    quotatimer.Start();
                    brivedorTrayToolTipText = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_QUOTA_EXCEEDED");
                }
                else
                {
                    quotatimer.Stop();
                    quotatimer.Enabled = false;
                }

                if (IniParams.ContainsKey("QUOTALIMIT"))
                {
                    AddToIniParams("QUOTALIMIT", quotalimit);
                }
            }
            catch (Exception ex)
            {
                ((IDComponent.Utility.Util)objUtil).Write_Trace("Error in ShowQuotaLimitNotification: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the shared NotifyUsers list and calls LoadPreferences once for each entry. It then
        /// checks the shared WM_MNGALLSCH flag and, when it is "1", resets it and opens the
        /// manage-all-schedules view. Finally it writes NotifyUsers back unchanged and mirrors it
        /// into IniParams. This method removes no entries; ShowBackupNotification does that.
        /// </summary>
        private void ShowNotification()
        {
            string str_notify = string.Empty;
            string[] strTodayLogs = null;
            string str_manageschedule = string.Empty;

            try
            {
                ((IDComponent.Utility.Util)objUtil).ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "NotifyUsers", ref str_notify);

                if (str_notify.Trim() != "")
                {
                    // For example, "<<a<<b" splits to ["a", "b"], and RemoveEmptyEntries drops the
                    // empty piece before the first separator.
                    strTodayLogs = str_notify.Split(new string[] { "<<" }, StringSplitOptions.RemoveEmptyEntries);
                }

                if (strTodayLogs != null)
                {
                    if (strTodayLogs.Length >= 0)
                    {
                        foreach (string strTempUsrName in strTodayLogs)
                        {
                            try
                            {
                                if (this.InvokeRequired)
                                {
                                    // When called off the UI thread, the method re-posts itself
                                    // and returns. The invoked run reads the profile again from
                                    // the start.
                                    this.Invoke(new MethodInvoker(ShowNotification));
                                    return;
                                }

                                if (str_manageschedule != "0" && str_manageschedule != "")
                                    ((IDComponent.Utility.Util)objUtil).WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "WM_LOGIN_CHANGE", "0");

                                LoadPreferences();
                            }
                            catch { }
                        }

                        str_manageschedule = string.Empty;

                        ((IDComponent.Utility.Util)objUtil).ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "WM_MNGALLSCH", ref str_manageschedule);

                        if (str_manageschedule == "1")
                        {
                            try
                            {
                                if (this.InvokeRequired)
                                {
                                    this.Invoke(new MethodInvoker(ShowNotification));
                                    return;
                                }

                                // The flag is reset to "0" before the view opens, so a later call
                                // does not open it again.
                                if (str_manageschedule != "0" && str_manageschedule != "")
                                    ((IDComponent.Utility.Util)objUtil).WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "WM_MNGALLSCH", "0");

                                bFromMainUI = true;
                                mnuManageAllSchJob_Click(null, null);
                            }
                            catch { }
                        }

                        // Pumps pending window messages and then pauses 300 ms before NotifyUsers
                        // is written back.
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(300);
                    }
                }
                ((IDComponent.Utility.Util)objUtil).WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "NotifyUsers", str_notify);
                AddToIniParams("NotifyUsers", str_notify);
            }
            catch { }
        }

        /// <summary>
        /// Returns an empty string when the schedule data file can be read, is longer than 10
        /// characters and contains "bksetname=" in any case. Otherwise it returns the localized
        /// no-scheduled-jobs message. An exception also returns an empty string, which is the same
        /// result as finding jobs.
        /// </summary>
        private string CheckForNoSchJob()
        {
            string strMsg = string.Empty;
            string strSchdata = string.Empty;
            try
            {
                // objUtil is created here on demand, because the read below and the trace in the
                // catch block both cast it.
                if (objUtil == null)
                {
                    objUtil = new IDComponent.Utility.Util(LOCALPATH, FILEPATHNAME);
                }
                if (((IDComponent.Utility.Util)objUtil).Read_File(LOCALPATH + IBCOMMON + "\\", SCHDATAFILE, ref strSchdata))
                {
                    // For example, "BkSetName=Daily" has 15 characters and contains the key after
                    // lowercasing, so the result is empty. "abc" is too short and produces the
                    // message.
                    if (strSchdata.Length > 10 && strSchdata.ToLowerInvariant().Contains("bksetname="))
                    {
                        Application.DoEvents();
                    }
                    else
                    {
                        strMsg = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_NO_SCH_JOBS");
                    }
                }
                else
                {
                    strMsg = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_NO_SCH_JOBS");
                }
                return strMsg;
            }
            catch (Exception ex)
            {
                ((IDComponent.Utility.Util)objUtil).Write_Trace("Error in Preferences.ReadScheduleJob: " + ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// This tick handler has an empty body, so ticks of its timer have no effect.
        /// </summary>
        private void timer_ReadSchData_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Consumes the per-profile marker file ibwincurjobname_&lt;profile&gt;.txt. With no marker
        /// the method does nothing. When an admin block is set for the user, it deletes the marker
        /// and returns without a popup. Otherwise it gathers counts and quota state, reads the
        /// operation type from the marker and deletes it, and shows the summary screen only if the
        /// delete succeeded. This gives at most one popup per marker. When bShowDesktopNotification
        /// is false, the popup is skipped once and the flag is set back to true.
        /// </summary>
        private void ShowDesktopNotification()
        {
            string strUserName = "";
            strUserName = sUserName;

            bool bQuotaExceededMessage = false;
            bool ret = false;

            if (new FileInfo(LOCALPATH + "\\" + IBCOMMON + "\\" + "ibwincurjobname" + "_" + IDComponent.Utility.Util.StripSpecialChars(IDComponent.Utility.Util.GetCurrentProfilename()) + ".txt").Exists)
            {
                long nTotCnt = 0, nTotSyncCnt = 0, nTotErrCnt = 0, nTotBkdCnt = 0;
                String strNextTransferTime = "";

                string blockstatus = string.Empty;
                ((IDComponent.Utility.Util)objUtil).ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "MSPALERTBLOCK", ref blockstatus);
                // A blocked user's marker is still deleted, so the same job does not retry the
                // popup on the next request.
                if (blockstatus == "1")
                {
                    IDComponent.Utility.Util.Delete(false, LOCALPATH + "\\" + IBCOMMON + "\\" + "ibwincurjobname" + "_" + IDComponent.Utility.Util.StripSpecialChars(IDComponent.Utility.Util.GetCurrentProfilename()) + ".txt");
                    ((IDComponent.Utility.Util)objUtil).Write_Trace("Desktop notification is blocked by Admin for " + strUserName);
                    return;
                }
                
                // Counts and the next transfer time come back through out parameters. The marker
                // is checked again afterwards, and if it has disappeared in the meantime nothing
                // is shown.
                BackupNotificaiton(false, out nTotCnt, out nTotSyncCnt, out nTotErrCnt, out nTotBkdCnt, out strNextTransferTime);
                bQuotaExceededMessage = getQuotaExceedMessageStatus(strUserName, CheckforQuotaExceed(strUserName));

                if (new FileInfo(LOCALPATH + "\\" + IBCOMMON + "\\" + "ibwincurjobname" + "_" + IDComponent.Utility.Util.StripSpecialChars(IDComponent.Utility.Util.GetCurrentProfilename()) + ".txt").Exists)
                {
                    string sOpType = string.Empty;
                    try
                    {
                        ((IDComponent.Utility.Util)objUtil).Read_File_ASCII(LOCALPATH + "\\" + IBCOMMON + "\\", "ibwincurjobname" + "_" + IDComponent.Utility.Util.StripSpecialChars(IDComponent.Utility.Util.GetCurrentProfilename()) + ".txt", ref sOpType);
                        IDComponent.Utility.Util.Delete(false, LOCALPATH + "\\" + IBCOMMON + "\\" + "ibwincurjobname" + "_" + IDComponent.Utility.Util.StripSpecialChars(IDComponent.Utility.Util.GetCurrentProfilename()) + ".txt");
                        // After the delete, the method waits 100 ms and checks again. ret is true
                        // only if the file is really gone, and any exception while reading or
                        // deleting also leaves ret false, so no popup appears.
                        System.Threading.Thread.Sleep(100);
                        if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\" + "ibwincurjobname" + "_" + IDComponent.Utility.Util.StripSpecialChars(IDComponent.Utility.Util.GetCurrentProfilename()) + ".txt"))
                            ret = false;
                        else
                            ret = true;
                    }
                    catch
                    {
                        ret = false;
                    }

                    if (ret)
                    {
                        if (bShowDesktopNotification)
                        {
                            string strSchUserName = string.Empty;
                            ((IDComponent.Utility.Util)objUtil).ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CURRBACC", ref strSchUserName);
                            if (strSchUserName.Trim() == "")
                            {
                                strSchUserName = strUserName;
                            }
                            // An empty marker file is treated as a backup operation.
                            if (string.IsNullOrEmpty(sOpType))
                                sOpType = "Backup";

                            // Invoke blocks until the screen is shown on the UI thread.
                            // frmNotifyBackupStatus is passed by ref, so
                            // ShowBackupNotificationScreen can replace the form instance.
                            if (this.InvokeRequired) {
                                this.Invoke((MethodInvoker)delegate
                                {
                                    ShowBackupNotificationScreen(ref frmNotifyBackupStatus, strSchUserName, nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, sOpType, bQuotaExceededMessage);
                                    return;
                                });
                            }
                            else {
                                ShowBackupNotificationScreen(ref frmNotifyBackupStatus, strSchUserName, nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, sOpType, bQuotaExceededMessage);
                            }
                        }
                        else
                        {
                            // ShowBackupNotification clears this flag after it shows an error
                            // popup. Setting it back here means only the one summary right after
                            // an error popup is skipped.
                            bShowDesktopNotification = true;
                        }
                    }
                    ret = true;
                }
            }
        }

        /// <summary>
        /// Background loop that runs one iteration per second and leaves only through an exception,
        /// which is traced and ends the thread. It creates the desktop notification form if none
        /// exists yet. It drives quotatimer and the tray icon from IniParams values written by
        /// RemoteLoadMethod, and every 50 iterations (about 50 seconds) it calls
        /// CheckandStartServices.
        /// </summary>
        private void ThreadNotifyMethod()
        {
            if (frmNotifyBackupStatus == null)
                frmNotifyBackupStatus = new DesktopNotify();

            int checkServiceCount = 0;

            try
            {
                while (true)
                {
                    // The UI culture is set again on every iteration, so localized lookups on this
                    // thread follow a change of the user's chosen language within a second.
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(IDComponent.Localization.LocalizationResourceManager.Instance.UserChosenLanguage);
                    string strErrorMessage = string.Empty;
                    System.Threading.Thread.Sleep(1000);
                    // nCount is a field that ScheduleProgressDetails also reads and resets to 0,
                    // so its value here is not a plain iteration count.
                    nCount = nCount + 1;
                    checkServiceCount = checkServiceCount + 1;
                    if (nCount % 5 == 0)
                    {
                        Application.DoEvents();
                    }
                    if (checkServiceCount % 50 == 0)
                    {
                        CheckandStartServices();
                        // Resetting the counter keeps it small. Only the modulo test at 50 depends
                        // on it.
                        checkServiceCount = 0;
                    }
                    strErrorMessage = string.Empty;

                    // While QUOTALIMIT is "1", the quota timer runs and this loop does not touch
                    // the tray icon.
                    if (IniParams.ContainsKey("QUOTALIMIT") && IniParams["QUOTALIMIT"] == "1")
                    {
                        quotatimer.Enabled = true;
                        quotatimer.Start();
                    }
                    else
                    {
                        quotatimer.Stop();
                        quotatimer.Enabled = false;
                        // Uses the disabled icon when the schedule is empty or all schedulers are
                        // disabled, and the normal icon otherwise.
                        if ((IniParams.ContainsKey("ScheduleEmpty") && IniParams["ScheduleEmpty"] == "1") || (IniParams.ContainsKey("DisableAllSchdulers") && IniParams["DisableAllSchdulers"] == "1"))
                        {
                            this.notifyIconTray.Icon = trayIcon_dis;
                        }
                        else
                        {
                            this.notifyIconTray.Icon = trayIcon;
                        }
                        if (strErrorMessage == UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHJOB_PRGS"))
                        {
                            brivedorTrayToolTipText = strErrorMessage;
                        }
                    }

                    // nPauseCount advances only when IDRIVEAPPLICATION is 1.
                    // AlignControlsByApplication sets it to 4.
                    if (IDRIVEAPPLICATION == 1)
                        nPauseCount = nPauseCount + 1;
                }
            }
            catch (Exception ex)
            {
                ((IDComponent.Utility.Util)objUtil).Write_Trace("Error in Preferences.ThreadNotifyMethod: " + ex.Message);
            }
        }

        /// <summary>
        /// Processes the NotifyUsers entry that matches the current user after trimming and
        /// ignoring case. A blocked user is skipped and keeps its entry. If CheckforBackupError
        /// reports an error, the method shows the error popup and stops, and the entry stays in the
        /// list. If there is no error, the entry is removed from both the shared profile and
        /// IniParams.
        /// </summary>
        private void ShowBackupNotification()
        {
            string strErrorString;
            string strAdminUsrName = "";
            string strLogPath = "";
            string[] strTodayLogs = null;
            string strTempUsrName = "";
            bool bQuotaExceededMessage = false;
            bool bCheckExceed = false;
            string blockstatus = string.Empty;

            try
            {
                strAdminUsrName = sUserName;

                string str_backupnotify = string.Empty;

                ((IDComponent.Utility.Util)objUtil).ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "NotifyUsers", ref str_backupnotify);

                if (str_backupnotify.Trim() != "")
                {
                    strTodayLogs = str_backupnotify.Split(new string[] { "<<" }, StringSplitOptions.RemoveEmptyEntries);
                }

                if (strTodayLogs != null)
                {
                    if (strTodayLogs.Length >= 0)
                    {
                        foreach (string strTempName in strTodayLogs)
                        {
                            strTempUsrName = strTempName;
                            // Empty entries and every other user's entries are skipped, so only
                            // the logged-in user's pending alert is handled.
                            if (string.IsNullOrEmpty(strTempUsrName))
                                continue;
                            if (strAdminUsrName.Trim().ToLowerInvariant() != strTempUsrName.Trim().ToLowerInvariant())
                                continue;

                            ((IDComponent.Utility.Util)objUtil).ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + strTempUsrName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "MSPALERTBLOCK", ref blockstatus);
                            if (blockstatus == "1")
                            {
                                ((IDComponent.Utility.Util)objUtil).Write_Trace("Alert notification is blocked by Admin for " + strTempUsrName);
                                continue;
                            }

                            strErrorString = CheckforBackupError(strTempUsrName);
                            if (!string.IsNullOrEmpty(strErrorString) && strErrorString.Trim().Length > 0)
                            {
                                //adding to check for account access
                                string mcusername = string.Empty;
                                ((IDComponent.Utility.Util)objUtil).CheckForCancelAccount(strLogPath, "", ref mcusername);
                                // When mcusername is "E" or "C", the quota or upgrade flag is
                                // forced off. Otherwise the flag ends up equal to IsShowUpgrade's
                                // result for the trimmed user name.
                                if (mcusername != "E" && mcusername != "C")
                                {
                                    bQuotaExceededMessage = getQuotaExceedMessageStatus(strTempUsrName, bCheckExceed);
                                    if (!IsShowUpgrade(strTempUsrName.Trim(), true))
                                    {
                                        bQuotaExceededMessage = false;
                                    }
                                    else
                                    {
                                        bQuotaExceededMessage = true;
                                    }
                                }
                                else
                                {
                                    bQuotaExceededMessage = false;
                                }

                                // Creates the notification form on demand if ThreadNotifyMethod
                                // has not created it yet.
                                if (frmNotifyBackupStatus == null)
                                    frmNotifyBackupStatus = new DesktopNotify();

                                // Both branches show a single error popup, clear
                                // bShowDesktopNotification so the next desktop summary is
                                // suppressed once, and break out of the foreach before the removal
                                // below.
                                if (this.InvokeRequired)
                                {
                                    this.Invoke((MethodInvoker)delegate
                                    {
                                        frmNotifyBackupStatus.SetUserName(strTempUsrName);
                                        frmNotifyBackupStatus.SetErrorMessage(strErrorString);
                                        frmNotifyBackupStatus.InitialPanelSettings("errornotification", 0, 0, 0, 0, "",bQuotaExceededMessage, false);
                                        frmNotifyBackupStatus.Show();
                                        bShowDesktopNotification = false;
                                        return;
                                    });
                                    break;
                                }
                                else {
                                    frmNotifyBackupStatus.SetUserName(strTempUsrName);
                                    frmNotifyBackupStatus.SetErrorMessage(strErrorString);
                                    frmNotifyBackupStatus.InitialPanelSettings("errornotification", 0, 0, 0, 0, "",bQuotaExceededMessage, false);
                                    frmNotifyBackupStatus.Show();                                    
                                    bShowDesktopNotification = false;
                                    break;
                                }
                            }

                            // Rebuilds the list without this user. For example, ["a", "b", "c"]
                            // with user "b" becomes "<<a<<c". This comparison is exact, so an
                            // entry that differs only in case or spaces is kept.
                            str_backupnotify = "";

                            if (strTempUsrName.Trim() != "")
                            {
                                for (int i = 0; i < strTodayLogs.Length; i++)
                                {
                                    if (strTempUsrName != strTodayLogs[i])
                                    {

                                        str_backupnotify += "<<" + strTodayLogs[i];
                                    }
                                }
                            }
                            ((IDComponent.Utility.Util)objUtil).WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "NotifyUsers", str_backupnotify);
                            AddToIniParams("NotifyUsers", str_backupnotify);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ((IDComponent.Utility.Util)objUtil).Write_Trace("Error in ShowBackupNotification() " + ex.Message);
            }
        }

        /// <summary>
        /// Produces status text only when nCount is a multiple of 10 (including 0), and then resets
        /// nCount to 0. Other calls return "". The next-schedule text is used first and is replaced
        /// by the in-progress message, or the paused message, while a scheduled backup is running.
        /// When nothing is running, it clears the balloon text, hides the progress form and resets
        /// both call flags.
        /// </summary>
        private string ScheduleProgressDetails(ref bool bOnceCall)
        {
            string strErrorMessage = "";
            string strTempMsg = "";
            try
            {
                if (nCount % 10 == 0)
                {
                    strTempMsg = GetNextImmediateSchedulerData(sUserName);

                    if (strTempMsg.Trim() != "")
                    {
                        strErrorMessage = strTempMsg;
                    }

                    if (CheckforSchduleBackupStatus() == true)
                    {
                        // The first running check after a received call clears bpReceiveCall and
                        // sets bOnceCall, so this switch happens once until the schedule stops and
                        // bOnceCall is reset.
                        if (bpReceiveCall == true && bOnceCall == false)
                        {
                            bpReceiveCall = false;
                            bOnceCall = true;
                        }

                        strErrorMessage = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHJOB_PRGS");

                        string strPauseEnabled = string.Empty;
                        ((IDComponent.Utility.Util)objUtil).ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", ref strPauseEnabled);
                        // PAUSEBACKUP_SCH = "1" replaces the in-progress text with the paused
                        // message.
                        if (strPauseEnabled == "1")
                        {
                            strErrorMessage = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKP_PAUSE");
                        }

                        if (bpReceiveCall == false)
                        {
                            // Called with a zero handle and false whenever bpReceiveCall is false,
                            // including straight after it was cleared above.
                            pReceiveMsg((IntPtr)0, false);
                        }
                    }
                    else
                    {
                        strBalloonTipText = "";
                        if (frmProgress.Visible)
                            frmProgress.Hide();

                        bOnceCall = false;
                        bpReceiveCall = false;
                    }
                    nCount = 0;
                }
                return strErrorMessage;
            }
            catch (Exception ex)
            {
                ((IDComponent.Utility.Util)objUtil).Write_Trace("Error in ScheduleProgressDetails, Reason: " + ex.ToString());
                return "";
            }
        }

        /// <summary>
        /// Inserts the key or overwrites its value in the in-memory IniParams only. It writes
        /// nothing to the profile files. Any exception is traced and not rethrown.
        /// </summary>
        private void AddToIniParams(string Key, string value)
        {
            try
            {
                if (IniParams.ContainsKey(Key))
                {
                    IniParams[Key] = value;
                }
                else
                {
                    IniParams.Add(Key, value);
                }
            }
            catch (Exception ex)
            {
                ((IDComponent.Utility.Util)objUtil).Write_Trace("Error in AddToIniParams: " + ex.Message);
            }
        }

        private void AlignControlsByApplication()
        {
            // Sets the application id to 4 and loads resources for that id. The same value is
            // assigned again after loading.
            IDRIVEAPPLICATION = 4;
            IDComponent.AppResource.ResourceDictionary.Resources.LoadResources(IDRIVEAPPLICATION);
            IDRIVEAPPLICATION = 4;
        }

        private void AlignCommonControls()
        {
            // Places the proxy picture directly to the right of the proxy details label.
            this.pictProxy.Left = this.lblProxyDetails.Right;
        }
    }
}
