/*
 * Handles the tray menu and the preferences window of the backup client: it turns remote or web
 * management on and off, opens the error-report form, shows status and schedule text, and opens
 * account pages in the browser. Most handlers start the same way. They read the stored user name
 * from the shared INI under LOCALPATH + IBCOMMON, then read and decrypt that user's password file,
 * and they stop with a login prompt if either value is empty. Settings are kept through
 * objUtil.ReadUserProfile and WriteUserProfile, which work on either the shared INI or the
 * per-user server INI inside the user's folder. CallBriveDorWebLinks posts the credentials through
 * HttpConnect and opens the address it gets back, or falls back to the home link; the
 * change-password handlers lead into it. Most members catch exceptions and write them to the trace
 * log rather than showing them.
 */
namespace BackupTray
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Threading;
    using System.Web;
    using System.Windows.Forms;
    using IDComponent;
    using IDComponent.AppResource;
    using IDComponent.Connect;
    using IDComponent.Scheduler;
    using IDComponent.TCP;
    using IDComponent.Utility;
    using UserControls;
    using Microsoft.Win32;
    using IDComponent.Localization;
    using UserControls.Utility;

    public partial class Preferences : Form
    {
        #region Events

        /// <summary>
        /// Toggles remote management from the tray menu, using the item's Checked state as the
        /// current on/off state. Two branches are chosen. Accounts whose type is not "ibwin" record
        /// RemoteManage and tell the service over TCP. An "ibwin" account with AppID "4" launches
        /// the web helper and reads back its result. An "ibwin" account with any other AppID does
        /// nothing. The account type is read from the folder of the sUserName field, while the
        /// later steps use the user name stored in the shared INI.
        /// </summary>
        private void mnuWebManagement_Click(object sender, EventArgs e)
        {
            string sUsername = "";

            try
            {
                string sUserType = "";

                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sUserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref sUserType);

                // ToLowerInvariant makes this test case-insensitive, so "IBWIN" and "ibwin" both
                // go to the AppID branch.
                if (sUserType.ToLowerInvariant() != "ibwin")
                {
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sUsername);

                    string sPwd = "";

                    objUtil.Read_File(LOCALPATH + IBCOMMON + "\\" + sUsername + "\\", sUsername + ".txt", ref sPwd);

                    sPwd = IDComponent.Utility.Util.DecryptPwd(sPwd);

                    // Both the user name and the decrypted password must be non-empty; if not, the
                    // login prompt is formatted with the product name and the handler leaves the
                    // menu state untouched.
                    if ((sUsername == "") || (sPwd == ""))
                    {
                        MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_LOGINTOIDRIVE"), IDComponent.Utility.Util.ProductName), "", MessageBoxFormButtons.OK);
                        return;
                    }

                    // Enabling needs ProceedWithOperation to return true; if it returns false,
                    // nothing is written and the item stays unchecked.
                    if (!mnuWebManagement.Checked)
                    {
                        if (ProceedWithOperation())
                        {
                            string sAdopCheck = string.Empty;
                            // An AdoptLogout value of "1" in the per-user server INI blocks
                            // enabling and shows the same login prompt.
                            objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "AdoptLogout", ref sAdopCheck);
                            if (sAdopCheck == "1")
                            {
                                MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_LOGINTOIDRIVE"), IDComponent.Utility.Util.ProductName), "", MessageBoxFormButtons.OK);
                                return;
                            }
                            // Enabling sets the check mark and the "CLK" image, stores
                            // RemoteManage=1, then sends the status command with "0". The value
                            // sent over TCP is the reverse of the value stored in the INI: "0"
                            // when enabling and "1" when disabling.
                            mnuWebManagement.Checked = true;
                            mnuWebManagement.Image = (Image)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_REMOTEMNG_CLK"));

                            objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\" + sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "RemoteManage", "1");
                            TCPClientWrapper.Instance.SendMessage(new RemoteManageStatusCommand(sUsername, "0"));
                        }
                    }
                    else if (mnuWebManagement.Checked)
                    {
                        // A RemoteLogout value of "1" blocks disabling and shows a separate
                        // message in its place.
                        string serverResult = string.Empty;
                        objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "RemoteLogout", ref serverResult);
                        if (serverResult == "1")
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REMOTEMANAGE_LOGIN"), "", MessageBoxFormButtons.OK);
                            return;
                        }
                        // Disabling needs a Yes answer; on No, the INI, the menu and the service
                        // are all left as they were.
                        if (MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REMOTEMANAGE"), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                        {
                            objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\" + sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "RemoteManage", "0");
                            mnuWebManagement.Checked = false;

                            mnuWebManagement.Image = (Image)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_REMOTEMNG_NOR"));
                            TCPClientWrapper.Instance.SendMessage(new RemoteManageStatusCommand(sUsername, "1"));
                        }
                    }
                }
                else if (AppID == "4")
                {
                    // The AppID "4" path repeats the same credential check before it touches
                    // anything.
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sUsername);

                    string sPwd = "";

                    objUtil.Read_File(LOCALPATH + IBCOMMON + "\\" + sUsername + "\\", sUsername + ".txt", ref sPwd);

                    sPwd = IDComponent.Utility.Util.DecryptPwd(sPwd);

                    if ((sUsername == "") || (sPwd == ""))
                    {
                        MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_LOGINTOIDRIVE"), IDComponent.Utility.Util.ProductName), "", MessageBoxFormButtons.OK);
                        return;
                    }
                    if (!mnuWebManagement.Checked)
                    {
                        if (ProceedWithOperation())
                        {
                            mnuWebManagement.Checked = true;
                            mnuWebManagement.Image = (Image)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_REMOTEMNG_CLK"));

                            // ErrVal is reset to "0" before the helper starts, so that the value
                            // read back later can only come from this launch and not from an
                            // earlier one.
                            objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, "OLWA", "ErrVal", "0");
                            objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\" + sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "WebManage", "1");

                            // IsExeRunning is called with true before each launch, and again on
                            // every path below that turns web management off.
                            IDComponent.Utility.Util.IsExeRunning(ResourceDictionary.Resources.GetResource("WEBEXE"), true);
                            // Thread.Sleep blocks the UI thread for 100 ms; DoEvents then handles
                            // any window messages that queued up in that time.
                            Thread.Sleep(100);
                            Application.DoEvents();

                            // The helper runs hidden, without the shell, and gets AppID as its
                            // only argument. If the file is not under FILEPATHNAME, the start is
                            // skipped and ErrVal stays "0".
                            ProcessStartInfo startInfo = new ProcessStartInfo();
                            startInfo.FileName = FILEPATHNAME + ResourceDictionary.Resources.GetResource("WEBEXE");
                            startInfo.Arguments = AppID;
                            startInfo.CreateNoWindow = true;
                            startInfo.UseShellExecute = false;
                            startInfo.WindowStyle = ProcessWindowStyle.Hidden;

                            if (File.Exists(startInfo.FileName))
                                Process.Start(startInfo);

                            // Only about 100 ms pass before ErrVal is read. If the helper has not
                            // written a value by then, it is still the "0" from the reset, and the
                            // menu stays checked.
                            Thread.Sleep(100);
                            Application.DoEvents();

                            string sExeStatus = "";

                            objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, "OLWA", "ErrVal", ref sExeStatus);

                            // The values "-1", "-2" and "-3" each undo the enable: WebManage goes
                            // back to 0, IsExeRunning is called, and the item is unchecked with
                            // the "NOR" image. Only "-1" and "-2" show a message. Any other value
                            // leaves web management on.
                            if (sExeStatus == "-1")
                            {
                                //Authenication failed
                                MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_AUTHENTICATIONFAILED"), IDComponent.Utility.Util.ProductName), "", MessageBoxFormButtons.OK);
                                objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\" + sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "WebManage", "0");

                                IDComponent.Utility.Util.IsExeRunning(ResourceDictionary.Resources.GetResource("WEBEXE"), true);

                                mnuWebManagement.Checked = false;
                                mnuWebManagement.Image = (Image)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_REMOTEMNG_NOR"));
                            }
                            else if (sExeStatus == "-2")
                            {
                                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ACCOUNTCANCELED"), "", MessageBoxFormButtons.OK);
                                objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\" + sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "WebManage", "0");

                                IDComponent.Utility.Util.IsExeRunning(ResourceDictionary.Resources.GetResource("WEBEXE"), true);

                                mnuWebManagement.Checked = false;
                                mnuWebManagement.Image = (Image)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_REMOTEMNG_NOR"));
                            }
                            else if (sExeStatus == "-3")
                            {
                                //Profile Not Exist
                                objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\" + sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "WebManage", "0");

                                IDComponent.Utility.Util.IsExeRunning(ResourceDictionary.Resources.GetResource("WEBEXE"), true);

                                mnuWebManagement.Checked = false;
                                mnuWebManagement.Image = (Image)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_REMOTEMNG_NOR"));
                            }
                        }
                        else
                        {
                            // When ProceedWithOperation declines, WebManage is still written as 0
                            // and the item reset, so the INI agrees with the unchecked menu.
                            objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\" + sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "WebManage", "0");

                            IDComponent.Utility.Util.IsExeRunning(ResourceDictionary.Resources.GetResource("WEBEXE"), true);

                            mnuWebManagement.Checked = false;
                            mnuWebManagement.Image = (Image)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_REMOTEMNG_NOR"));
                        }
                    }
                    else if (mnuWebManagement.Checked)
                    {
                        // Here the item is unchecked before the question is asked; answering No at
                        // 194 checks it again and rewrites WebManage=1, which restores the state
                        // from before the click.
                        mnuWebManagement.Checked = false;
                        mnuWebManagement.Image = (Image)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_REMOTEMNG_NOR"));

                        if (MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REMOTEMANAGE"), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                        {
                            objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\" + sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "WebManage", "0");

                            IDComponent.Utility.Util.IsExeRunning(ResourceDictionary.Resources.GetResource("WEBEXE"), true);

                            mnuWebManagement.Checked = false;
                            mnuWebManagement.Image = (Image)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_REMOTEMNG_NOR"));
                        }
                        else
                        {
                            mnuWebManagement.Image = (Image)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_REMOTEMNG_CLK"));
                            mnuWebManagement.Checked = true;

                            objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\" + sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "WebManage", "1");
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Failures are only traced, so a partial run can leave the menu state and the INI
                // values out of step with each other.
                objUtil.Write_Trace("Error in mnuWebManagement_Click, Reason: " + ex.Message);
            }
        }

        /// <summary>
        /// Brings the report form forward. Show and Activate may not be enough to take focus from
        /// another application, so the native SetForegroundWindow call gets the window handle cast
        /// to int. Any exception is swallowed.
        /// </summary>
        private void OpenSendErrReport()
        {
            try
            {
                frmSendReport.Show();
                frmSendReport.Activate();
                SetForegroundWindow((int)frmSendReport.Handle);
            }
            catch (Exception) { }
        }

        private void mnuSendErrReport_Click(object sender, EventArgs e)
        {
            // The old form is disposed and a new SendErrorReport is built on each click, so no
            // earlier input carries over. It is localized before it is shown. frmSendReport must
            // already exist when this runs.
            frmSendReport.Dispose();
            frmSendReport = new SendErrorReport("");
            LocalizationUtility.RenderControls(frmSendReport);
            OpenSendErrReport();
        }

        /// <summary>
        /// To get the Next Immediate Scheduled job data from the file
        /// </summary>
        /// <param name="sUsername">Username</param>
        /// <returns></returns>
        private string GetNextImmediateSchedulerData(string sUsername)
        {
            string sScheduleTime = string.Empty;
            string sScheduleJobType = string.Empty;
            string sScheduleOptionType = string.Empty;
            string sScheduleJobName = string.Empty;
            bool bISImmediate = false;
            // A local Util is built here and hides the objUtil field, so the trace at 261 goes
            // through this instance.
            Scheduler objScheduler = new Scheduler(LOCALPATH);
            Util objUtil = new Util(LOCALPATH, FILEPATHNAME);

            try
            {
                objScheduler.GetImmediateSchedulerData(sUsername, objUtil, IBCOMMON, ref sScheduleTime, ref sScheduleJobType, ref sScheduleOptionType, ref sScheduleJobName, ref bISImmediate);

                // The stored time must match "MM-dd-yyyy H:mm:ss" (month first, 24-hour clock,
                // single-digit hour allowed) under the invariant culture. It is then turned back
                // into a string with the current culture's format. If the text does not match, a
                // FormatException is thrown, and the catch returns "".
                if (!string.IsNullOrEmpty(sScheduleTime))
                    sScheduleTime = DateTime.ParseExact(sScheduleTime, "MM-dd-yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture).ToString();

                // There are three results. An immediate job gives the "starts immediately" text, a
                // later job gives "starts on" followed by the time, and an empty time gives the
                // no-jobs text.
                if (!string.IsNullOrEmpty(sScheduleTime))
                {
                    if (bISImmediate)
                        return LocalizationUtility.GetLocalizedMessage("MSG_NXT_SCHD_JOB_START_IMDTLY");
                    else
                        return LocalizationUtility.GetLocalizedMessage("MSG_NXT_SCHD_JOB_START_ON") + " " + sScheduleTime;
                }
                else
                    return LocalizationUtility.GetLocalizedMessage("MSG_YOUR_NXT_SCH_EVENT_NO_SCHJOBS");
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.GetNextImmediateSchedulerData: (" + sScheduleTime + ")" + ex.Message);
                return "";
            }
        }

        private void mnuCheckForUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from CheckForUpdates is written to the trace log, and the menu
                // click does nothing more.
                CheckForUpdates();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.mnuCheckForUpdate_Click: " + ex.Message);
            }
        }

        private void tab_PrefTabCntrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sUsername = "";
            try
            {
                // Program.bLoadResource makes resources load once per process, on the first tab
                // change that finds them missing.
                if (!Program.bLoadResource)
                {
                    ResourceDictionary.Resources.LoadResources(Program.appId);
                    Program.bLoadResource = true;
                }
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sUsername);
                string sPwd = "";

                // All tooltips on toolTip1 are cleared on every tab change, so they have to be set
                // again later.
                toolTip1.RemoveAll();

                if (sUsername != "")
                {
                    // The password file is read only when a user name is stored; a blank name
                    // skips both the read and the decryption.
                    objUtil.Read_File(LOCALPATH + IBCOMMON + "\\" + sUsername.Trim() + "\\", sUsername.Trim() + ".txt", ref sPwd);
                    sPwd = IDComponent.Utility.Util.DecryptPwd(sPwd);
                }
                AlignCtrlDefault();

                // A manual proxy with both server and port blank is switched to "No proxy", so an
                // empty manual setting is never left selected.
                if ((rbManual.Checked) && (String.IsNullOrEmpty(txtProxyServer.Text.Trim())) && (String.IsNullOrEmpty(txtProxyPort.Text.Trim())))
                {
                    rbNoProxy.Checked = true;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in tab_PrefTabCntrl_SelectedIndexChanged, Reason: " + ex.Message);
            }
        }

        private void notifyIconTray_BalloonTipClosed(object sender, EventArgs e)
        {
            try
            {
                // Clears the flag that records a visible balloon, so the next balloon is not held
                // back by one that has already closed.
                bBallonVisible = false;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in notifyIconTray_BalloonTipClosed, Reason: " + ex.Message);
            }
        }

        private void notifyIconTray_MouseUp(object sender, MouseEventArgs e)
        {
            string strBacupModeStatus = string.Empty;

            try
            {
                int hWnd = 0;

                // Only a left click acts, and only when CheckforSchduleBackupStatus reports a
                // scheduled backup.
                if (e.Button == MouseButtons.Left)
                {
                    if (CheckforSchduleBackupStatus())
                    {
                        objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "SchBackupMode", ref strBacupModeStatus);

                        // GetProcessOwners gives the owners of the running GUI executable. The
                        // progress window is shown if the current profile owns no such process, or
                        // owns one while frmProgress belongs to a different user than sUserName.
                        var CurUserProcessID = Util.GetProcessOwners(BRIVEDOR_GUI_EXE_NAME);
                        if (!CurUserProcessID.Contains(IDComponent.Utility.Util.GetCurrentProfilename()) || (CurUserProcessID.Contains(IDComponent.Utility.Util.GetCurrentProfilename()) && frmProgress.UserName != sUserName))
                        {
                            if (!frmProgress.Visible)
                                ShowSchProgress();
                            hWnd = 0;
                            // FindWindow matches the exact title "Backup - Progress"; 0 means no
                            // window was found, and focus is then left alone.
                            hWnd = FindWindow(null, "Backup - Progress");
                            if (hWnd != 0)
                            {
                                SetForegroundWindow(hWnd);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in notifyIconTray_MouseUp, Reason: " + ex.Message);
            }
        }

        private void mnuStatus_Click(object sender, EventArgs e)
        {
            try
            {               
                long lNewFilesCount = 0, lModFilesCount = 0, lDelFilesCount = 0, lConsolFilesCount = 0;
                string sUsername = "";
                string sDailyUsage = "";

                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sUsername);

                // BackupNotificaiton(true, ...) supplies the daily usage text. The panel at 379
                // gets zeros in the four count slots.
                BackupNotificaiton(true, out lNewFilesCount, out lModFilesCount, out lDelFilesCount, out lConsolFilesCount, out sDailyUsage);
                
                // The notify form is created once and then reused; it is localized again on each
                // show, so a change of language takes effect.
                if (frmStatusNotify == null)
                {
                    frmStatusNotify = new DesktopNotify();
                }

                LocalizationUtility.RenderControls(frmStatusNotify);

                frmStatusNotify.SetUserName(sUsername);

                // Opens the panel in "status" mode with the daily usage, whether to show the
                // upgrade option, and the quota-exceeded result for the stored user.
                frmStatusNotify.InitialPanelSettings("status", 0,0,0,0, sDailyUsage, IsShowUpgrade(), CheckforQuotaExceed(sUsername));
                frmStatusNotify.Show();
                frmStatusNotify.BringToFront();
            }
            catch (Exception) { }
        }

        private void pic_Minimize_MouseMove(object sender, MouseEventArgs e)
        {
            // The tooltip is set again on every mouse move over the minimize icon.
            toolTips.SetToolTip(pic_Minimize, ToolTips.GetLocalizationString("TT_MINIMIZE"));
        }

        public bool GetProxyStatus()
        {
            // Uses its own Util instance and reads the Proxy section of the shared INI.
            Util DefaultLocationUtil = new Util(LOCALPATH, FILEPATHNAME);
            string sProxyServerIP = "", sProxyPortNumber = "";
            bool bProxyStatus;

            try
            {
                DefaultLocationUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, "Proxy", "ProxyName", ref sProxyServerIP);
                DefaultLocationUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, "Proxy", "ProxyPort", ref sProxyPortNumber);

                // A proxy counts as set only when both ProxyName and ProxyPort are non-empty; a
                // host with no port gives false.
                if ((sProxyServerIP != "") && (sProxyPortNumber != ""))
                {
                    bProxyStatus = true;
                }
                else
                {
                    bProxyStatus = false;
                }

                return bProxyStatus;
            }
            catch
            {
                // Any exception during the reads is reported as "no proxy".
                return false;
            }
        }

        private void Click_ChangePassword()
        {
            try
            {
                // The operation code depends on the account kind: "pwd_change" for rsync users and
                // "pwd_chng" for the rest. Both use the sUserName field.
                if (bIsRSyncUser)
                {
                    CallBriveDorWebLinks("pwd_change", sUserName);
                }
                else
                {
                    CallBriveDorWebLinks("pwd_chng", sUserName);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.Click_ChangePassword: " + ex.ToString());
            }
        }

        /// <summary>
        /// Opens an account web page for operation sType. It first decides on a server domain, then
        /// posts the URL-encoded credentials and operation to it. A reply containing "SUCCESS:"
        /// becomes a browser link; every failure path opens the localized home link.
        /// </summary>
        public void CallBriveDorWebLinks(string sType, string strUserName)
        {
            string EncPWD = "";
            string Url = "";
            string strHttpURL = "";
            string strAccType = "";
            bool bProxyExists = false;
            
            try
            {
                // An empty parameter is replaced with the user name stored in the shared INI.
                if (String.IsNullOrEmpty(strUserName))
                {
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref strUserName);
                }

                if (strUserName != "")
                {
                    objUtil.Read_File(LOCALPATH + IBCOMMON + "\\" + strUserName.Trim() + "\\", strUserName.Trim() + ".txt", ref EncPWD);
                    EncPWD = IDComponent.Utility.Util.DecryptPwd(EncPWD);
                }

                if ((strUserName == "") || (EncPWD == ""))
                {
                    // Missing credentials end the call at the home link only when that resource is
                    // non-empty; if it is empty, the method carries on with blank values.
                    if (ResourceDictionary.Resources.GetResource("HomeLink").Length > 0)
                    {
                        Process.Start(string.Format(ResourceDictionary.Resources.GetResource("HomeLink"), strCurLanguageCode));
                        return;
                    }
                }

                // ACCTYPE is compared exactly ("IBSYNC", "IBWIN") when choosing the domain and
                // building the request body, but case-insensitively through ToUpper when the reply
                // is handled.
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref strAccType);

                string strServerName = string.Empty;
                string strDomName = string.Empty;
                string strDiffDomName = string.Empty;

                // BriveDor apps take the domain from the TomcatServerName resource. ElmeRa apps
                // take it from the user's SERVERNAME: an IBSYNC account keeps that server unless
                // it is one specific default host, which is swapped for a fixed alternate host,
                // and an IBWIN account always uses that fixed host. Any other account type leaves
                // the domain empty.
                if ((IDRIVEAPPLICATION == (int)BriveDorApplication.BriveDor_Win) || (IDRIVEAPPLICATION == (int)BriveDorApplication.BriveDor_MAC))
                {
                    if (ResourceDictionary.Resources.GetResource("TomcatServerName").Length > 0)
                        strDomName = ResourceDictionary.Resources.GetResource("TomcatServerName");
                }
                else if ((IDRIVEAPPLICATION == (int)BriveDorApplication.ElmeRa_Win) || (IDRIVEAPPLICATION == (int)BriveDorApplication.ElmeRa_MAC))
                {
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "SERVERNAME", ref strServerName);

                    if (!string.IsNullOrEmpty(strServerName))
                    {
                        if (!String.IsNullOrEmpty(strAccType) && strAccType == "IBSYNC")
                        {
                            if (strServerName.ToLowerInvariant() == "www.elmera.com")
                                strDomName = "www5.elmera.com";
                            else 
                                strDomName = strServerName;
                        }
                        else if (!String.IsNullOrEmpty(strAccType) && strAccType == "IBWIN")
                        {
                            strDomName = "www5.elmera.com";
                        }
                    }
                    else
                    {
                        // An ElmeRa user with no SERVERNAME goes straight to the home link.
                        if (ResourceDictionary.Resources.GetResource("HomeLink").Length > 0)
                        {
                            Process.Start(string.Format(ResourceDictionary.Resources.GetResource("HomeLink"), strCurLanguageCode));
                            return;
                        }
                    }
                }
                
                // The body is built only when the ServerParameters resource exists; if it does
                // not, an empty body is posted. IBWIN uses the rsync prefix. The user name and
                // password are URL-encoded, but sType is added as it stands.
                if (ResourceDictionary.Resources.GetResource("ServerParameters").Length > 0)
                {
                    if (!String.IsNullOrEmpty(strAccType) && strAccType == "IBWIN")
                        strHttpURL = ResourceDictionary.Resources.GetResource("ServerParametersrsync") + HttpUtility.UrlEncode(strUserName) + "&pwd=" + HttpUtility.UrlEncode(EncPWD) + "&op_type=" + sType;
                    else
                        strHttpURL = ResourceDictionary.Resources.GetResource("ServerParameters") + HttpUtility.UrlEncode(strUserName) + "&pwd=" + HttpUtility.UrlEncode(EncPWD) + "&op_type=" + sType;
                }

                bProxyExists = GetProxyStatus();

                HttpConnect objHttpConnect = new HttpConnect(LOCALPATH, FILEPATHNAME);

                // ExecutePost returns whether the request succeeded and passes the server's reply
                // out through Url, with the proxy flag deciding whether the proxy settings are
                // used.
                if (objHttpConnect.ExecutePost(strDomName, strHttpURL, "" , bProxyExists, "POST", out Url, "application/x-www-form-urlencoded"))
                {
                    // Only CR and LF are trimmed from the ends; spaces inside the reply are kept
                    // in the token.
                    Url = Url.Trim(new Char[] { '\n', '\r' });

                    if (Url.Contains("SUCCESS:"))
                    {
                        // Every "SUCCESS:" is removed, and what is left is the token that gets
                        // appended to the link.
                        Url = Url.Replace("SUCCESS:", "");

                        if (!String.IsNullOrEmpty(strAccType) && strAccType.ToUpper() == "IBSYNC")
                        {
                            if (ResourceDictionary.Resources.GetResource("SuccessLink").Length > 0)
                            {
                                if ((IDRIVEAPPLICATION == (int)BriveDorApplication.ElmeRa_Win) || (IDRIVEAPPLICATION == (int)BriveDorApplication.ElmeRa_MAC))
                                    Process.Start("https://" + strDomName + ResourceDictionary.Resources.GetResource("SuccessLink") + Url);
                                else if ((IDRIVEAPPLICATION == (int)BriveDorApplication.BriveDor_Win) || (IDRIVEAPPLICATION == (int)BriveDorApplication.BriveDor_MAC))
                                {                                    
                                    Process.Start(string.Format(ResourceDictionary.Resources.GetResource("SuccessLink"), Url,LocalizationResourceManager.Instance.UserChosenLanguage.Split(new char[]{'-'},StringSplitOptions.RemoveEmptyEntries)[0]));
                                }
                            }
                        }
                        else if (!String.IsNullOrEmpty(strAccType) && strAccType.ToUpper() == "IBWIN")
                        {
                            // IBWIN accounts open SuccessLinkrsync followed by the token, with no
                            // domain added.
                            if (ResourceDictionary.Resources.GetResource("SuccessLinkrsync").Length > 0)
                                Process.Start(ResourceDictionary.Resources.GetResource("SuccessLinkrsync") + Url);
                        }
                    }
                    else
                    {
                        // A reply that does not contain "SUCCESS:" opens the home link.
                        if (ResourceDictionary.Resources.GetResource("HomeLink").Length > 0)
                            Process.Start(string.Format(ResourceDictionary.Resources.GetResource("HomeLink"), strCurLanguageCode));
                    }
                }
                else
                {
                    // A failed post opens the home link as well.
                    if (ResourceDictionary.Resources.GetResource("HomeLink").Length > 0)
                        Process.Start(string.Format(ResourceDictionary.Resources.GetResource("HomeLink"), strCurLanguageCode));
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.CallBriveDorWebLinks: " + ex.ToString());
            }
        }

        private void lblChangePswd_Click(object sender, EventArgs e)
        {
            try
            {
                // A logged-in user goes through the change-password flow; anyone else gets the
                // home link if it is set. All exceptions are swallowed.
                if(CheckforAppLogin())
                    Click_ChangePassword();
                else if (ResourceDictionary.Resources.GetResource("HomeLink").Length > 0)
                    Process.Start(string.Format(ResourceDictionary.Resources.GetResource("HomeLink"), strCurLanguageCode));
            }
            catch (Exception) { }
        }

        private void pictProxy_Click(object sender, EventArgs e)
        {
            // The proxy help text is shown as a tooltip when the icon is clicked.
            toolTip1.SetToolTip(pictProxy, TextMessages.ToolTipMessage("Preferences.pictProxy"));
        }

        #endregion

        #region Methods

        public void NullifyBallon()
        {
            try
            {
                // Clears the pending balloon text so that an earlier message is not shown again.
                strBalloonTipText = "";
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in NullifyBallon, Reason: " + ex.ToString());
            }
        }

        private void SetDefaultINIKeys()
        {
            // Two groups of keys are handled here. COMP, INC, UNCOMP, AUTOCON, SHUTDOWN,
            // desktopnotify and MIRROR get a default only when the read returns an empty string,
            // which keeps what the user chose. TempFolder, ENCON, FILEVER and DECRYPT are
            // overwritten on every call.
            string sIni = "";
            try
            {
                //Performance Settings

                sIni = "";
                // sIni is reset before each read, so the length test depends only on what this
                // read gives back.
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "COMP", ref sIni);
                if (sIni.Length == 0)
                {
                    objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "COMP", "0");
                }

                sIni = "";
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "INC", ref sIni);
                if (sIni.Length == 0)
                {
                    objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "INC", "0");
                }

                sIni = "";
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UNCOMP", ref sIni);
                if (sIni.Length == 0)
                {
                    objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UNCOMP", "0");
                }

                sIni = "";
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AUTOCON", ref sIni);
                if (sIni.Length == 0)
                {
                    // AUTOCON, desktopnotify and MIRROR default to "1"; every other key in the
                    // first group defaults to "0".
                    objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AUTOCON", "1");
                }

                //Default Location
                objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "TempFolder", FILEPATHNAME + "\\IBWINTEMP");

                //Encryption
                objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\" + sUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ENCON", "0");

                //System Shutdown 
                sIni = "";
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "SHUTDOWN", ref sIni);
                if (sIni.Length == 0)
                {
                    objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "SHUTDOWN", "0");
                }

                sIni = "";
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "desktopnotify", ref sIni);
                if (sIni.Length == 0)
                {
                    objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "desktopnotify", "1");
                }

                //New Version
                objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "FILEVER", "0");

                //Decryption
                objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "DECRYPT", "0");

                //Mirror image
                sIni = "";
                // MIRROR, like ENCON, lives in the per-user server INI under the sUserName field
                // rather than in the shared INI.
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "MIRROR", ref sIni);
                if (sIni.Length == 0)
                {
                    objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\" + sUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "MIRROR", "1");
                }
            }
            catch (Exception ex)
            {
                // A failure partway through leaves the keys already written in place and the rest
                // unset.
                objUtil.Write_Trace("Error in SetDefaultINIKeys, Reason: " + ex.ToString());
            }
        }

        private void pic_Close_MouseHover(object sender, EventArgs e)
        {
            // The close tooltip is set again each time the mouse rests on the icon.
            toolTips.SetToolTip(pic_Close, ToolTips.GetLocalizationString("TT_CLOSE"));
        }

        private void Preferences_Resize(object sender, EventArgs e)
        {
            // Right-aligned controls are placed at fixed offsets from the form width. At width 800
            // this gives the panel Left 719, the upgrade button 670, the help icon 758, the user
            // name label 439 and the separator 407.
            pnl_TopRight.Left = this.Width - 81;

            btnUpgrade.Left = this.Width - 130;

            pictHelp.Left = this.Width - 42;

            // The change-password label sits 10 px to the left of whichever control is shown. With
            // width 800 and a label 90 px wide, Left is 670 - 90 - 10 = 570 beside the upgrade
            // button, or 758 - 90 - 10 = 658 beside the help icon.
            if (btnUpgrade.Visible)
            {
                lblChangePswd.Left = btnUpgrade.Left - lblChangePswd.Width - 10;
            }
            else
            {
                lblChangePswd.Left = pictHelp.Left - lblChangePswd.Width - 10;
            }

            lblAppUsername.Left = this.Width - 361;

            pic_TopSeparator.Left = this.Width - 393;
        }
        #endregion
    }

}
