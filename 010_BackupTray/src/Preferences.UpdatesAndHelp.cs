/*
 * Holds part of the tray's Preferences form: the log viewer, proxy settings, upgrade, help and
 * referral links, update checks, a daily notification timer, language selection, and a routine
 * that restarts helper processes and the service. Settings go through objUtil INI reads and writes
 * under LOCALPATH + IBCOMMON, either in the shared IBWINIDRIVEINI file or in the per-user
 * IBWINSERVERINI file. ShowNotificMsg arms timer_NotificMsg from the stored NotificMsgTime. Each
 * tick then switches to a daily interval, runs AutoUpdateCall (which uses CheckForNewVersion),
 * stamps the time and shows the notification area. CheckandStartServices relies on
 * ProcessRestartTimer to restart the web process at most about once a day.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Web;
using System.Security.Principal;
using System.Diagnostics;
using System.Globalization;
using System.Net.NetworkInformation;
using IDComponent.Localization;
using IDComponent.Connect;
using IDComponent.AppResource;
using GarviNix = IDComponent;

namespace BackupTray
{
    public partial class Preferences : System.Windows.Forms.Form
    {
        /// <summary>
        /// Brings the log viewer to the front. FindWindow looks for a top-level window titled
        /// "ViewLogs"; a result of 0 means none is open, so the cached frmViewLogs is shown,
        /// activated and pushed to the foreground. Otherwise the existing window only gets focus.
        /// Errors are logged rather than raised.
        /// </summary>
        private void OpenViewLogs()
        {
            try
            {
                int w_ShowProgress = FindWindow(null, "ViewLogs");
                if (w_ShowProgress == 0)
                {
                    frmViewLogs.Show();
                    frmViewLogs.Activate();
                    SetForegroundWindow((int)frmViewLogs.Handle);
                }
                else
                {
                    SetForegroundWindow(w_ShowProgress);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Tray - Error in OpenSendErrReport, Reason: " + ex.Message);
            }
        }

        private void mnuViewLogs_Click(object sender, System.EventArgs e)
        {
            // A closed form is disposed, so it is rebuilt here with LOCALPATH and FILEPATHNAME and
            // centred. An open instance is reused.
            if (frmViewLogs == null || frmViewLogs.IsDisposed)
            {
                Application.DoEvents();
                frmViewLogs = new UserControls.ViewLogs(LOCALPATH, FILEPATHNAME);
                frmViewLogs.StartPosition = FormStartPosition.CenterScreen;
            }
            // Localization and the user name are applied on every click, not only on creation, so
            // a reused form follows the current language and account.
            UserControls.Utility.LocalizationUtility.RenderControls(frmViewLogs);
            frmViewLogs.UserName = sUserName;
            OpenViewLogs();
        }

        private void txtProxyServer_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Runs on every keystroke, so the INI value always matches the box text, including
                // partial edits. Failures are silently ignored.
                objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, "Proxy", "ProxyName", txtProxyServer.Text);
                SaveProxyDetailsForSync();
            }
            catch (Exception)
            {
            }
        }

        private void txtProxyPort_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Same per-keystroke write as the server name, into ProxyPort under the Proxy
                // section. The text is stored unvalidated.
                objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, "Proxy", "ProxyPort", txtProxyPort.Text);
                SaveProxyDetailsForSync();
            }
            catch (Exception)
            {
            }
        }

        private void txtProxyUsername_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Stores the proxy user name as typed, in the same Proxy section.
                objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, "Proxy", "ProxyUser", txtProxyUsername.Text);
                SaveProxyDetailsForSync();
            }
            catch (Exception)
            {
            }
        }

        private void txtProxyPassword_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The password is not written to the INI. A non-empty value is encrypted and
                // stored alone in the file ibpwtemptxt. Clearing the box deletes that file.
                if (txtProxyPassword.Text != "")
                {
                    string encpasstxt = txtProxyPassword.Text;
                    encpasstxt = GarviNix.Utility.Util.EncryptPwd(encpasstxt);
                    // The old file is deleted before the Unicode write, so the file only ever
                    // holds the latest encrypted value.
                    GarviNix.Utility.Util.Delete(false, LOCALPATH + IBCOMMON + "\\ibpwtemptxt");
                    objUtil.WriteFile(LOCALPATH + IBCOMMON + "\\", "ibpwtemptxt", encpasstxt, System.Text.Encoding.Unicode);
                }
                else
                {
                    GarviNix.Utility.Util.Delete(false, LOCALPATH + IBCOMMON + "\\ibpwtemptxt");
                }
                SaveProxyDetailsForSync();
            }
            catch (Exception)
            {
            }
        }

        private void SaveProxyDetailsForSync()
        {
        }

        //Check is upgrade button requires to show or not
        private bool IsShowUpgrade(string strUserName, bool bUpdateMainScreen)
        {
            string strPlanName = "";
            string strSubAccount = "";
            bool bCheckPlanCount = false;
            bool bShowUpgrade = true;

            try
            {
                // An empty user name shows the upgrade option without reading any profile.
                if (strUserName == "")
                    return true;

                strUserName = strUserName.Trim();
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "SUBACC", ref strSubAccount);
                // Sub-accounts never get the upgrade option. The check is trimmed and
                // case-insensitive, so " TRUE " also matches.
                if (strSubAccount.Trim().ToLowerInvariant() == "true".ToLowerInvariant())
                    return false;

                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PLAN", ref strPlanName);
                // bCheckPlanCount holds the CheckforQuotaExceed result. It is read for every plan,
                // though only the Personal and Paid branches use it.
                bCheckPlanCount = CheckforQuotaExceed(strUserName);
                
                // Plan matching is trimmed and case-insensitive. BUSINESS hides the button.
                // Personal or Paid with a false quota result hides it. Paid with a true result and
                // Unpaid show it. Any other case keeps the default of true, for example Personal
                // with a true quota result, or an empty plan.
                if (strPlanName.Trim().ToLowerInvariant() == "BUSINESS".ToLowerInvariant())
                {
                    bShowUpgrade = false;
                }
                else if (((strPlanName.Trim().ToLowerInvariant() == "Personal".ToLowerInvariant()) || (strPlanName.Trim().ToLowerInvariant() == "Paid".ToLowerInvariant())) && (bCheckPlanCount == false))
                {
                    bShowUpgrade = false;
                }
                else if (strPlanName.Trim().ToLowerInvariant() == "Paid".ToLowerInvariant() && bCheckPlanCount != false)
                {
                    bShowUpgrade = true;
                }
                else if (strPlanName.Trim().ToLowerInvariant() == "Unpaid".ToLowerInvariant())
                {
                    bShowUpgrade = true;
                }

                // Re-enables the menu item and button only when asked. The return value still
                // tells the caller whether upgrade should be offered.
                if (bUpdateMainScreen)
                {
                    mnuQuotaUpgrade.Enabled = true;
                    btnUpgrade.Enabled = true;
                }
                return bShowUpgrade;
            }
            catch (Exception)
            {
                // On any failure, upgrade is shown and both controls are enabled, so the user is
                // not left without the option.
                mnuQuotaUpgrade.Enabled = true;
                btnUpgrade.Enabled = true;
                return true;
            }
        }

        /// <summary>
        /// Expects a PictureBox as sender. The four handlers swap hover, pressed and normal images,
        /// and a release restores the normal image.
        /// </summary>
        private void pictHelp_MouseHover(object sender, System.EventArgs e)
        {
            (sender as PictureBox).Image = BackupTray.Properties.Resources.ide_ico_help_ovr;
        }

        private void pictHelp_MouseLeave(object sender, System.EventArgs e)
        {
            (sender as PictureBox).Image = BackupTray.Properties.Resources.ide_ico_help_nor;
        }

        private void pictHelp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            (sender as PictureBox).Image = BackupTray.Properties.Resources.ide_ico_help_clk;
        }

        private void pictHelp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            (sender as PictureBox).Image = BackupTray.Properties.Resources.ide_ico_help_nor;
        }

        private void mnuHelp_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Hide is wrapped in DoEvents so pending messages are handled and the form
                // disappears before the browser is launched.
                Application.DoEvents();
                this.Hide();
                Application.DoEvents();
                // The link opens only when both the base HelpURL and the HelpDefaultLink resource
                // are non-empty. The two are joined without a separator.
                if (GarviNix.AppResource.ResourceDictionary.Resources.GetResource("HelpDefaultLink").Length > 0 && GarviNix.Utility.Util.HelpURL.Length > 0)
                    Process.Start(GarviNix.Utility.Util.HelpURL + GarviNix.AppResource.ResourceDictionary.Resources.GetResource("HelpDefaultLink"));
            }
            catch
            {
            }
        }

        private bool ProceedWithOperation()
        {
            try
            {
                // Looks for SUPPORT_FILE in four places: the install path and its IBCOMMON
                // subfolder, then LOCALPATH and its IBCOMMON subfolder. If it is found anywhere,
                // the user confirms through a localized Yes/No warning, and only Yes lets the
                // operation continue.
                if ((File.Exists(FILEPATHNAME + SUPPORT_FILE)) || (File.Exists(FILEPATHNAME + IBCOMMON + "\\" + SUPPORT_FILE)) || (File.Exists(LOCALPATH + SUPPORT_FILE)) || (File.Exists(LOCALPATH + IBCOMMON + "\\" + SUPPORT_FILE)))
                {
                    DialogResult ret = UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_WARNINGINTRNLSUPPORT"), "", UserControls.MessageBoxFormButtons.YesNo);
                    if (ret == DialogResult.Yes)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                objUtil.Write_Trace("Error in CheckforSupportFile, Reason: " + ex.ToString());
                // If the file check itself throws, the operation goes ahead.
                return true;
            }
        }

        private void mnuReferral_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A logged-in user gets the account-specific referral link. Otherwise the raw
                // HelpDefaultLink resource is opened, without the HelpURL prefix that
                // mnuHelp_Click adds.
                if (CheckforAppLogin())
                    CallBriveDorWebLinks("referral", sUserName);
                else
                    if (GarviNix.AppResource.ResourceDictionary.Resources.GetResource("HelpDefaultLink").Length > 0)
                    Process.Start(GarviNix.AppResource.ResourceDictionary.Resources.GetResource("HelpDefaultLink"));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.mnuReferral_Click: " + ex.Message);
            }
        }

        #region Timer and Process Functions
        /// <summary>
        /// Returns true only once at least one whole day has passed since dtPTimer. For example, 23
        /// hours 59 minutes gives Days = 0 and returns false. A future time gives negative days and
        /// also returns false.
        /// </summary>
        private bool CalculateTimeDifference(System.DateTime dtPTimer)
        {
            try
            {
                TimeSpan d = DateTime.Now.Subtract(dtPTimer);
                if (d.Days >= 1)
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        private void CheckandStartServices()
        {
            string strMutexDetail = string.Empty;
            
            #region Set BuildDetails
            // The fixed string forms the front of the background mutex name checked below.
            strMutexDetail = "D51B6028384E4a4aB430616957BAFE5B";
            #endregion
            try
            {
                // The daily step runs only when no scheduled backup is active. It resets the timer
                // and calls IsExeRunning for the web executable with true, ignoring the result.
                // During a backup, the timer moves forward one hour instead, so the step is
                // retried an hour later. For example, a timer at 00:00 Monday checked at 00:05
                // Tuesday becomes 01:00 Monday and qualifies again at 01:00 Tuesday.
                if (CalculateTimeDifference(ProcessRestartTimer) == true)
                {
                    if (CheckforSchduleBackupStatus() == false)
                    {
                        ProcessRestartTimer = System.DateTime.Now;
                        GarviNix.Utility.Util.IsExeRunning(GarviNix.AppResource.ResourceDictionary.Resources.GetResource("WEBEXE"), true);
                    }
                    else
                        ProcessRestartTimer = ProcessRestartTimer.AddHours(1);

                    System.Threading.Thread.Sleep(100);
                }

                // The background executable is launched only when both the process check and the
                // mutex check say it is absent. The mutex name is "Global\" + the fixed string +
                // AppID + "_" + the current user, so the check works per user across sessions.
                if (GarviNix.Utility.Util.IsExeRunning(GarviNix.AppResource.ResourceDictionary.Resources.GetResource("BackgroundExe"), false) == false)
                {
                    if (!objUtil.IsBackGroundRunning("Global\\" + strMutexDetail + AppID + "_" + GarviNix.Utility.Util.CurrentUser(LOCALPATH)))
                    {
                        GarviNix.Utility.Util.CreateProcess(FILEPATHNAME + GarviNix.AppResource.ResourceDictionary.Resources.GetResource("BackgroundExe"));
                        // After a fresh launch, the SCHJOBSTARTED flag is reset to "0".
                        AddToIniParams("SCHJOBSTARTED", "0");
                    }
                }

                if (GarviNix.Utility.Util.IsExeRunning(GarviNix.AppResource.ResourceDictionary.Resources.GetResource("WEBEXE"), false) == false)
                {
                    // ProceedWithOperation(true) is true when a support file exists. So the web
                    // executable starts only when no support file is present, web management is
                    // checked, and the user's ACCTYPE is "ibwin" in any case.
                    if (ProceedWithOperation(true) == false && mnuWebManagement.Checked)
                    {
                        string strAccType = string.Empty;
                        objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sUserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref strAccType);
                        if (strAccType.ToLowerInvariant() == "ibwin")
                        {
                            GarviNix.Utility.Util.StartProcess(FILEPATHNAME + GarviNix.AppResource.ResourceDictionary.Resources.GetResource("WEBEXE"), AppID);
                        }
                    }
                }

                // When the service process is missing, the install command runs first, then after
                // a 200 ms pause the start command.
                if (GarviNix.Utility.Util.IsExeRunning(GarviNix.AppResource.ResourceDictionary.Resources.GetResource("SERVICEEXE"), false) == false)
                {
                    GarviNix.Utility.Util.StartProcess(FILEPATHNAME + GarviNix.AppResource.ResourceDictionary.Resources.GetResource("INSTALLSERVICE"), "");
                    System.Threading.Thread.Sleep(200);
                    GarviNix.Utility.Util.StartProcess(FILEPATHNAME + GarviNix.AppResource.ResourceDictionary.Resources.GetResource("STARTSERVICE"), "");
                }
            }
            catch (Exception ex)
            {
                // On failure, the restart timer is reset to now, which postpones the next daily
                // step by a full day.
                ProcessRestartTimer = DateTime.Now;
                objUtil.Write_Trace("Tray - Error in CheckandStartServices, Reason: " + ex.ToString());
            }
        }

        /// <summary>
        /// Searches the same four SUPPORT_FILE locations as the parameterless overload but never
        /// prompts. It returns true if the file exists and true on error, so a failure here also
        /// blocks the web executable start in CheckandStartServices.
        /// </summary>
        private bool ProceedWithOperation(bool bNoMessage)
        {
            try
            {
                if ((File.Exists(FILEPATHNAME + SUPPORT_FILE)) || (File.Exists(FILEPATHNAME + IBCOMMON + "\\" + SUPPORT_FILE)) || (File.Exists(LOCALPATH + SUPPORT_FILE)) || (File.Exists(LOCALPATH + IBCOMMON + "\\" + SUPPORT_FILE)))
                    return true;
                else
                    return false;
            }
            catch (System.Exception ex)
            {
                objUtil.Write_Trace("Error in ProceedWithOperation(bool), Reason: " + ex.ToString());
                return true;
            }
        }
        #endregion

        #region Call Help Control
        private void pictHelp_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Opens HelpURL followed by the Networklink resource, only when both are
                // non-empty.
                if (GarviNix.AppResource.ResourceDictionary.Resources.GetResource("Networklink").Length > 0 && GarviNix.Utility.Util.HelpURL.Length > 0)
                    Process.Start(GarviNix.Utility.Util.HelpURL + GarviNix.AppResource.ResourceDictionary.Resources.GetResource("Networklink"));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.pictHelp_Click: " + ex.Message);
            }
        }
        #endregion

        #region Network and Proxy Events
        /// <summary>
        /// These "_1" handlers set the small help icon on the pictHelp field directly, unlike the
        /// earlier handlers that change the sender. Image errors are ignored.
        /// </summary>
        private void pictHelp_MouseDown_1(object sender, MouseEventArgs e)
        {
            try
            {
                pictHelp.Image = BackupTray.Properties.Resources.ide_ico_helpsm_clk;
            }
            catch
            {
            }
        }

        private void pictHelp_MouseUp_1(object sender, MouseEventArgs e)
        {
            try
            {
                pictHelp.Image = BackupTray.Properties.Resources.ide_ico_helpsm_nor;
            }
            catch
            {
            }
        }

        private void pictHelp_MouseHover_1(object sender, EventArgs e)
        {
            try
            {
                pictHelp.Image = BackupTray.Properties.Resources.ide_ico_helpsm_ovr;
            }
            catch
            {
            }
        }

        private void pictHelp_MouseLeave_1(object sender, EventArgs e)
        {
            try
            {
                pictHelp.Image = BackupTray.Properties.Resources.ide_ico_helpsm_nor;
            }
            catch
            {
            }
        }
        #endregion
        /// <summary>
        /// Converts a control's location to coordinates inside its form. Each ancestor's Location
        /// is added until the first Form is reached, and the form's own position is not added. For
        /// example, a button at (10,5) in a panel at (20,30) on the form gives (30,35). The control
        /// must have a Form ancestor.
        /// </summary>
        public Point GetPositionInForm(Control ctrl)
        {
            Point point = ctrl.Location;
            for (Control parent = ctrl.Parent;
                !(parent is Form);
                parent = parent.Parent)
            {
                point.Offset(parent.Location);
            }
            return point;
        }

        private void Preferences_Shown(object sender, EventArgs e)
        {
            try
            {
                // Marks loading as done before the hide check, even if that check throws.
                IsLoadComplete = true;
                // Launch options "min", "mini" and "mininstall" (trimmed, any case), or any option
                // containing "senderr", start the form hidden. m_Options is cleared so a later
                // Shown event will not hide it again.
                if (m_Options.Trim().ToLowerInvariant() == "min" || m_Options.Trim().ToLowerInvariant() == "mini" || m_Options.Trim().ToLowerInvariant() == "mininstall" || m_Options.Trim().IndexOf("senderr", StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    this.Hide();
                    m_Options = string.Empty;
                }
            }
            catch (System.Exception ex)
            {
                objUtil.Write_Trace("Preferences_Shown: " + ex.Message);
            }
        }

        private void ShowServiceStartHelp(LinkLabelLinkClickedEventArgs e)
        {
            // Shows the localized service-stopped help with the service display name filled in.
            // RunDialogHandler handles the "Click here" action.
            UserControls.MessageBoxForm.Show(string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SERVICE_STOP_HELP"), GarviNix.AppResource.ResourceDictionary.Resources.GetResource("ServiceDisplayName")), "Click here", true, RunDialogHandler);
        }
        private void mnu_ViewProgress_Click(object sender, EventArgs e)
        {
            try
            {
                // With the service stopped, progress cannot be shown, so the user gets the stopped
                // message plus the help text and nothing else happens.
                if (GarviNix.Utility.Util.IsServiceStopped())
                {
                    UserControls.MessageBoxForm.Show(string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SERVICE_STOPPED"), GarviNix.Utility.Util.ProductName) + "\n\n" + string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SERVICE_STOP_HELP"), GarviNix.AppResource.ResourceDictionary.Resources.GetResource("ServiceDisplayName")), "Click here", true, RunDialogHandler);
                    return;
                }
                // users lists the owners of the GUI process. It is compared with the current
                // profile name to tell whether this user's GUI is running.
                List<String> users = GarviNix.Utility.Util.GetProcessOwners(BRIVEDOR_GUI_EXE_NAME);
                string strLoggedin = "";
                objUtil.ReadUserProfile(string.Concat(LOCALPATH, IBCOMMON, "\\"), IBWINIDRIVEINI, ELMERAIDRIVE,"Loggedin", ref strLoggedin);

                // While an interactive backup runs, the GUI is launched and the code waits,
                // polling once a second on this thread with no upper bound, until the current
                // profile owns a GUI process. After a further 3-second pause, ShowProgress is sent
                // over TCP.
                if (IniParams.ContainsKey("InteractiveRunning") && IniParams["InteractiveRunning"] == "1")
                {
                    IsSettingsCall = false;
                    LaunchBriveDor();
                    while (!users.Contains(GarviNix.Utility.Util.GetCurrentProfilename()))
                    {
                        users.Clear();
                        users = GarviNix.Utility.Util.GetProcessOwners(BRIVEDOR_GUI_EXE_NAME);
                        System.Threading.Thread.Sleep(1000);
                    }
                    System.Threading.Thread.Sleep(3000);
                    GarviNix.TCP.TCPClientWrapper.Instance.SendMessage(new GarviNix.TCP.TCPCommand(GarviNix.TCP.Commands.ShowProgress, "ShowProgress"));
                }
                else
                {
                    // Otherwise, progress goes to the GUI over TCP only when this profile owns a
                    // GUI process, frmProgress belongs to sUserName (case-insensitive) and the
                    // shared Loggedin flag is "1". In every other case the tray shows its own
                    // scheduled-backup progress.
                    if ((users.Contains(GarviNix.Utility.Util.GetCurrentProfilename())) && ((frmProgress.UserName.ToLowerInvariant() == sUserName.ToLowerInvariant()) && (strLoggedin == "1")))
                    {
                        GarviNix.TCP.TCPClientWrapper.Instance.SendMessage(new GarviNix.TCP.TCPCommand(GarviNix.TCP.Commands.ShowProgress, "ShowProgress"));
                    }
                    else
                    {
                        if (frmProgress != null)
                        {
                            ShowSchProgress();
                        }
                    }
                    ShowSchProgress();
                }
            }
            catch
            {
            }
        }

        private void toolTips_Draw(object sender, DrawToolTipEventArgs e)
        {
            try
            {
                // Owner-drawn tooltip: standard background and border, with the text in 12-pixel
                // Arial, black, offset one pixel from the top-left corner.
                Font f = new Font("Arial", 12, GraphicsUnit.Pixel);
                e.DrawBackground();
                e.DrawBorder();
                e.Graphics.DrawString(e.ToolTipText, f, Brushes.Black, new PointF(1, 1));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("toolTips_Draw: " + ex.Message);
            }
        }

        #region Notification Message
        private void ShowNotificMsg()
        {
            try
            {
                string CurrUserName = string.Empty;
                // The current user comes from the shared INI. That user's folder holds the
                // NotificMsgTime stamp, stored as DateTime ticks by the timer tick.
                objUtil.ReadUserProfile(string.Concat(LOCALPATH, IBCOMMON, "\\"), IBWINIDRIVEINI, ELMERAIDRIVE,"UserName", ref CurrUserName);

                string strNotificMsgTime = string.Empty;
                objUtil.ReadUserProfile(string.Concat(LOCALPATH, IBCOMMON, "\\", CurrUserName.Trim(), "\\"), IBWINSERVERINI, ELMERAIDRIVE, "NotificMsgTime", ref strNotificMsgTime);
                // With no stamp, meaning nothing was ever shown, the first tick fires after 2
                // minutes.
                if (string.IsNullOrEmpty(strNotificMsgTime))
                {
                    timer_NotificMsg.Interval = 120000; //2 min
                }
                else
                {
                    System.DateTime now = System.DateTime.Now;
                    // A stamp that is not numeric makes Convert.ToInt64 throw. The catch only logs
                    // it, so the timer is not started.
                    long longVal = Convert.ToInt64(strNotificMsgTime);
                    System.DateTime lastDay = new System.DateTime(longVal);
                    System.TimeSpan diff = now.Subtract(lastDay);
                    // A stamp at least a day in the future waits one day. A stamp a day or more
                    // old fires after 2 minutes. Otherwise the wait runs until 24 hours after the
                    // stamp, plus 2 minutes. For example, a stamp 10 hours old gives 86,400,000 −
                    // 36,000,000 + 120,000 = 50,520,000 ms, about 14 hours.
                    if (diff.Days < 0)
                        timer_NotificMsg.Interval = 86400000; //1 day
                    else if (diff.Days >= 1)
                        timer_NotificMsg.Interval = 120000; //2 min
                    else
                    {
                        double totalMilliSec = diff.TotalMilliseconds;
                        double leftTimer = 86400000 - totalMilliSec;
                        if (leftTimer > 0)
                        {
                            timer_NotificMsg.Interval = 120000 + (int)(86400000 - diff.TotalMilliseconds);
                        }
                        else
                        {
                            timer_NotificMsg.Interval = 86400000; //1 day	                      
                        }
                    }
                }
                timer_NotificMsg.Start();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.ShowNotificMsg: " + ex.Message);
            }
        }

        private void timer_NotificMsg_Tick(object sender, EventArgs e)
        {
            try
            {
                // The interval is switched to one day first, so every later tick is daily whatever
                // the first interval was.
                timer_NotificMsg.Interval = 86400000;//1 day

                // The auto-update check runs on every tick, before the user and password checks
                // below can end the tick early.
                AutoUpdateCall();

                string sTmpUsername = string.Empty;
                objUtil.ReadUserProfile(string.Concat(LOCALPATH, IBCOMMON, "\\"), IBWINIDRIVEINI, ELMERAIDRIVE,"UserName", ref sTmpUsername);
                if (string.IsNullOrEmpty(sTmpUsername))
                    return;
                System.DateTime now = System.DateTime.Now;
                string strNow = now.Ticks.ToString();
                // The stamp is written as soon as a user name exists, before the password check. A
                // tick that finds no password still counts as shown for the next ShowNotificMsg.
                objUtil.WriteUserProfile(string.Concat(LOCALPATH, IBCOMMON, "\\", sTmpUsername.Trim(), "\\"), IBWINSERVERINI, ELMERAIDRIVE, "NotificMsgTime", strNow);

                string sTmpPassword = string.Empty;
                // The password is read from <user>.txt in the user's folder and decrypted. An
                // empty result ends the tick without a notification.
                objUtil.Read_File(string.Concat(LOCALPATH, IBCOMMON, "\\", sTmpUsername.Trim(), "\\"), sTmpUsername.Trim() + ".txt", ref sTmpPassword);
                sTmpPassword = GarviNix.Utility.Util.DecryptPwd(sTmpPassword);
                if (string.IsNullOrEmpty(sTmpPassword))
                    return;

                // The notification area is rebuilt if it was closed, and shown only when
                // InitialPanelSettings returns true for these credentials.
                if (frmNotifyArea == null || frmNotifyArea.IsDisposed)
                    frmNotifyArea = new NotificationArea();
                if (frmNotifyArea.InitialPanelSettings(sTmpUsername, sTmpPassword))
                    frmNotifyArea.Show();

                // For AppID "1" or "4", the script calls run on a separate thread so their network
                // work does not block the UI thread that raised the tick.
                if (AppID == "1" || AppID == "4")
                {
                    Thread th = new Thread(new ThreadStart(delegate ()
                    {
                        ScriptCalls(sTmpUsername, sTmpPassword);
                    }));
                    th.Start();                    
                }
                System.Threading.Thread.Sleep(10);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.timer_NotificMsg_Tick: " + ex.ToString());
            }
        }
        #endregion
        private void CheckForUpdates()
        {
            try
            {
                string strSetupName = string.Empty;
                // CheckForNewVersion with false compares full versions, so any higher server
                // version counts. strSetupName comes back filled for the co-brand download link.
                if (CheckForNewVersion(false, ref strSetupName) == false)
                {
                    UserControls.MessageBoxForm.Show(GarviNix.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LATESTVERSION"), strPortable), "", UserControls.MessageBoxFormButtons.OK);
                }
                else
                {
                    // AppName is worked out the same way as in CheckForNewVersion. It is the
                    // SAppName resource, but for co-brand builds the product name with spaces
                    // removed.
                    string AppName = string.Empty;
                    if (GarviNix.AppResource.ResourceDictionary.Resources.GetResource("SAppName").Length > 0)
                        AppName = GarviNix.AppResource.ResourceDictionary.Resources.GetResource("SAppName");

                    if (GarviNix.Utility.Util.IsCoBrandProduct)
                        AppName = GarviNix.Utility.Util.ProductName.Replace(" ", "");

                    if (UserControls.MessageBoxForm.Show(GarviNix.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UPGRADETOLATEST"), strPortable), "", UserControls.MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                    {
                        // Co-brand builds open CheckForUpdateLinkCoBrand with the URL-escaped
                        // setup name appended. Other builds format CheckForUpdateLink with a name
                        // taken from AppName.
                        if (GarviNix.Utility.Util.IsCoBrandProduct)
                        {
                            if (GarviNix.AppResource.ResourceDictionary.Resources.GetResource("CheckForUpdateLinkCoBrand").Length > 0) 
                                Process.Start(GarviNix.AppResource.ResourceDictionary.Resources.GetResource("CheckForUpdateLinkCoBrand") + Uri.EscapeDataString(strSetupName.Trim()));
                        }
                        else
                        {
                            if (GarviNix.AppResource.ResourceDictionary.Resources.GetResource("CheckForUpdateLink").Length > 0)
                            {
                                bool bIsCustomBuild = GarviNix.Utility.Util.IsCustomBuildSetup;
                                // Matching is case-insensitive. "BriveDorForWinEVS" maps to
                                // "BriveDorWin" and "BriveDorExpressWin" to "BriveDorExpress".
                                // "IBWIN" maps to "ElmeRa", or to the separate
                                // CheckForUpdateLinkCustom link for custom-build setups. Any other
                                // AppName is passed as is.
                                if (AppName.ToLowerInvariant() == "BriveDorForWinEVS".ToLowerInvariant())
                                    Process.Start(string.Format(GarviNix.AppResource.ResourceDictionary.Resources.GetResource("CheckForUpdateLink"), "BriveDorWin"));
                                else if (AppName.ToLowerInvariant() == "IBWIN".ToLowerInvariant())
                                {
                                    if (bIsCustomBuild)
                                        Process.Start(GarviNix.AppResource.ResourceDictionary.Resources.GetResource("CheckForUpdateLinkCustom"));
                                    else
                                        Process.Start(string.Format(GarviNix.AppResource.ResourceDictionary.Resources.GetResource("CheckForUpdateLink"), "ElmeRa"));
                                }
                                else if (AppName.ToLowerInvariant() == "BriveDorExpressWin".ToLowerInvariant())
                                    Process.Start(string.Format(GarviNix.AppResource.ResourceDictionary.Resources.GetResource("CheckForUpdateLink"), "BriveDorExpress"));
                                else
                                    Process.Start(string.Format(GarviNix.AppResource.ResourceDictionary.Resources.GetResource("CheckForUpdateLink"), AppName));
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.UpdateInstalClick: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns true only when the server reports a newer version than the installed one.
        /// strSetupName is set from the reply even when false is returned. Every failure, including
        /// a bad reply or an unparsable version, is logged and yields false.
        /// </summary>
        private bool CheckForNewVersion(bool IsAutoUpdateCall, ref string strSetupName)
        {
            try
            {
                string AppName = string.Empty;
                string DownloadResult = string.Empty;
                string ServerVersion = string.Empty;

                if (GarviNix.AppResource.ResourceDictionary.Resources.GetResource("SAppName").Length > 0)
                    AppName = GarviNix.AppResource.ResourceDictionary.Resources.GetResource("SAppName");

                if (GarviNix.Utility.Util.IsCoBrandProduct)
                    AppName = GarviNix.Utility.Util.ProductName.Replace(" ", "");

                // The POST honours the current proxy setting and sends the URL-encoded AppName as
                // the appname form field.
                bool bproxyEnabled = GetProxyStatus();
                HttpConnect objHttpCon = new HttpConnect(LOCALPATH, FILEPATHNAME);
                objHttpCon.ExecutePost(GarviNix.AppResource.ResourceDictionary.Resources.GetResource("TomcatServerName"), "/qmanager/jsp/getAppVersionAndSetup.jsp?", "appname=" + System.Web.HttpUtility.UrlEncode(AppName), bproxyEnabled, "POST", out DownloadResult, "application/x-www-form-urlencoded");
                DownloadResult = DownloadResult.Trim();
                objUtil.Write_Trace("CheckForNewVersion call: " + DownloadResult.Trim());
                // The reply is read as JSON. setupname and version are pulled out, and a version
                // holding either server error phrase is treated as no update.
                strSetupName = GarviNix.Utility.Util.GetJsonAttribValue("setupname", DownloadResult);
                ServerVersion = GarviNix.Utility.Util.GetJsonAttribValue("version", DownloadResult);
                if (!string.IsNullOrEmpty(ServerVersion.Trim()) && !ServerVersion.ToLowerInvariant().Contains("enter application name") && !ServerVersion.ToLowerInvariant().Contains("no application with the given name"))
                {
                    string strCurrVersion = GarviNix.Utility.Util.GetAppVersion();
                    // An empty local version, or one ending in "00", never reports an update.
                    if (string.IsNullOrEmpty(strCurrVersion) || strCurrVersion.EndsWith("00"))
                        return false;
                    System.Version DownloadVersion = new System.Version(strCurrVersion);
                    System.Version ServerVer = new System.Version(ServerVersion);

                    if (IsAutoUpdateCall == false || GarviNix.Utility.Util.IsCoBrandProduct)
                    {
                        if (DownloadVersion.CompareTo(ServerVer) == -1)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (DownloadVersion.CompareTo(ServerVer) == -1)
                        {
                            if (DownloadVersion.Major < ServerVer.Major)
                                return true;

                            if (DownloadVersion.Minor < ServerVer.Minor)
                                return true;

                            if (DownloadVersion.Build < ServerVer.Build)
                                return true;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.CheckForUpdates: " + ex.Message.ToString());
            }
            return false;
        }

        private void AutoUpdateCall()
        {
            try
            {
                string strAutoupdateDate = string.Empty;
                string strAutoupdateStatus = string.Empty;
                string appProfileUser = string.Empty;
                objUtil.ReadUserProfile(string.Concat(LOCALPATH, IBCOMMON, "\\"), IBWINIDRIVEINI, ELMERAIDRIVE, "AppProfileUser", ref appProfileUser);
                // Auto-update runs only for the Windows profile named in AppProfileUser. The
                // current profile name, with special characters stripped, must match it
                // case-insensitively. An empty setting skips the check.
                if (string.IsNullOrEmpty(appProfileUser) || (appProfileUser.ToLowerInvariant() != GarviNix.Utility.Util.StripSpecialChars(GarviNix.Utility.Util.GetCurrentProfilename()).ToLowerInvariant()))
                    return;

                objUtil.ReadUserProfile(string.Concat(LOCALPATH, IBCOMMON, "\\"), IBWINIDRIVEINI, ELMERAIDRIVE, "AutoUpdateStatus", ref strAutoupdateStatus);
                // AutoUpdateStatus "0" turns automatic checks off. Any other value, or no value,
                // leaves them on.
                if (!string.IsNullOrEmpty(strAutoupdateStatus) && strAutoupdateStatus == "0")
                    return;

                objUtil.ReadUserProfile(string.Concat(LOCALPATH, IBCOMMON, "\\"), IBWINIDRIVEINI, ELMERAIDRIVE, "AutoUpdateDate", ref strAutoupdateDate);
                if (!string.IsNullOrEmpty(strAutoupdateDate))
                {
                    // AutoUpdateDate must be dd-MM-yyyy, or ParseExact throws and the check is
                    // abandoned through the catch. A date still in the future postpones the check.
                    // For example, tomorrow's date gives negative TotalDays and a return.
                    DateTime oldDate = DateTime.ParseExact(strAutoupdateDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    TimeSpan DiffVal = DateTime.Now.Subtract(oldDate);
                    if (DiffVal.TotalDays < 0)
                        return;
                };
                string strSetupName = string.Empty;
                if (CheckForNewVersion(true, ref strSetupName))
                {
                    // A newer version opens a topmost UpdateNotification carrying the setup name.
                    // DoEvents lets it paint straight away within the tick.
                    BackupTray.Forms.UpdateNotification frmUpdateNotification = new BackupTray.Forms.UpdateNotification(string.Empty, strSetupName);
                    frmUpdateNotification.strSetupName = strSetupName;
                    frmUpdateNotification.TopMost = true;
                    frmUpdateNotification.Show();

                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.AutoUpdateCall: " + ex.Message.ToString());
            }
        }

        private void ScriptCalls(string sTmpUsername, string sTmpPassword)
        {
            try
            {
                // Runs on the worker thread started by the tick. Both script calls use the same
                // credentials and the computer name looked up for the user. A failure in either is
                // only logged.
                objUtil.ActivateLocalScripCall(sTmpUsername, sTmpPassword, objUtil.GetCompName(sTmpUsername), true);
                objUtil.SendOSInfoScriptCall(sTmpUsername, sTmpPassword, objUtil.GetCompName(sTmpUsername), true, false);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("ScriptCalls: " + ex.ToString());
            }
        }

        private bool IsInteractiveBackupCompleted()
        {
            try
            {
                // Reports completion unless InteractiveRunning is exactly "1". A missing key
                // counts as completed, but an exception counts as not completed.
                if (IniParams.ContainsKey("InteractiveRunning") && IniParams["InteractiveRunning"] == "1")
                    return false;
                else
                    return true;
            }
            catch (System.Exception ex)
            {
                objUtil.Write_Trace("IsInteractiveBackupCompleted: " + ex.Message);
                return false;
            }
        }

        #region Upgrade Page Events
        private void btnUpgrade_Click(object sender, EventArgs e)
        {
            try
            {
                // A logged-in user goes through the account upgrade menu handler, called with null
                // arguments. Otherwise the generic UpgradeLink resource is opened when it is
                // defined.
                if (CheckforAppLogin())
                    mnuUpgradeAccount_Click(null, null);
                else
                    if (GarviNix.AppResource.ResourceDictionary.Resources.GetResource("UpgradeLink").Length > 0)
                    Process.Start(GarviNix.AppResource.ResourceDictionary.Resources.GetResource("UpgradeLink"));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.btnUpgrade_Click: " + ex.Message);
            }
        }

        private void btnUpgrade_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // The tooltip is set on each hover, so it picks up the current localization.
                toolTips.SetToolTip(btnUpgrade, GarviNix.AppResource.ToolTips.GetLocalizationString("TT_UPGRADEHIGHSTORAGE"));
            }
            catch
            {
            }
        }

        private void btnCheckUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                CheckForUpdates();
            }
            catch
            {

            }
        }

        private void btnCheckUpdate_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // strPortable is put into the localized check-for-updates tooltip through
                // string.Format.
                toolTips.SetToolTip(btnCheckUpdate, string.Format(GarviNix.AppResource.ToolTips.GetLocalizationString("TT_CHECKLATEST"), strPortable));
            }
            catch
            {
            }
        }
        #endregion
        private void BindLanguages()
        {
            // The flag stays true while the data source and selected value are assigned, because
            // those assignments can raise the combo box's selection-change events. It is cleared
            // only after the user's chosen language is selected.
            isChangeLanguageLoading = true;
            // Binding the dictionary through a BindingSource gives KeyValuePair items. The display
            // member Value shows the language name, and the value member Key is matched against
            // UserChosenLanguage.
            cmbChooseLanguages.DataSource = new BindingSource(LocalizationLanguages.dictLanguages, null);
            cmbChooseLanguages.DisplayMember = "Value";
            cmbChooseLanguages.ValueMember = "Key";
            cmbChooseLanguages.SelectedValue = LocalizationResourceManager.Instance.UserChosenLanguage;
            isChangeLanguageLoading = false;
        }

       
    }
}
