/*
 * Stops running operations by writing per-profile terminate files, shows "nothing selected"
 * messages and clears them with one-shot timers, and keeps the destination text box from being
 * edited. It also gates the private-key prompt behind a lock and a retry counter saved in the
 * profile ini, polls scheduled-backup status to lay out panels, and posts an account-upgrade
 * request before opening a browser page. State shared across calls includes the m_OperComplete and
 * m_RsyncOperComplete flags, nPvtRetryCnt, bSchBackupIsRunning and bSchRestoreIsRunning, and the
 * privateKeyWindowLock and lockUpgradeObj monitors.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Management;
using System.Threading;
using System.Web;
using System.Windows.Forms;

using Client.Utility;

using IDComponent;
using IDComponent.Connect;
using IDComponent.Utility;
using IDComponent.AppResource;
using static IDComponent.AppResource.ResourceDictionary;
using IDComponent.Localization;

using UserControls;


namespace Client.Forms
{
    public partial class Main_UI : Form
    {
        /// <summary>
        /// For each operation whose m_OperComplete flag is still false, this writes "3" into a file
        /// named "&lt;op&gt;_term_&lt;profile&gt;.txt", resets the related control's cursor and
        /// sets the flag true. A second call therefore writes no files. The profile name goes
        /// through Util.StripSpecialChars before it is used in the file name. WriteTerminateFile
        /// handles its own errors, but any other exception ends the remaining checks and is only
        /// traced.
        /// </summary>
        private void StopOperation()
        {
            try
            {
                if (!m_OperComplete.IsSearchComplete)
                {
                    string terminatefileforserch = "search_term_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename) + ".txt";

                    WriteTerminateFile(terminatefileforserch, "3");

                    listView_Search.Cursor = Cursors.Arrow;
                    // The rsync-side stop flag is raised only when it is not already set, and
                    // IsSearchComplete is set on the next lines either way.
                    if (!m_RsyncOperComplete.IsSearchStopped)
                    {
                        m_RsyncOperComplete.IsSearchStopped = true;
                        m_OperComplete.IsSearchComplete = true;
                    }
                    m_OperComplete.IsSearchComplete = true;
                }

                if (!m_OperComplete.IsRenameComplete)
                {
                    string terminatefileforrename = "rename_term_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename) + ".txt";

                    WriteTerminateFile(terminatefileforrename, "3");

                    _treeView_Remote.Cursor = Cursors.Arrow;
                    m_OperComplete.IsRenameComplete = true;
                }

                if (!m_OperComplete.IsAuthlistComplete)
                {
                    string terminatefileforauthlist = "authlist_term_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename) + ".txt";

                    WriteTerminateFile(terminatefileforauthlist, "3");

                    _treeView_Remote.Cursor = Cursors.Arrow;
                    m_OperComplete.IsAuthlistComplete = true;
                }

                if (!m_OperComplete.IsDeleteComplete)
                {
                    string terminatefileforrename = "delete_term_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename) + ".txt";

                    WriteTerminateFile(terminatefileforrename, "3");
                    // STOP_PORTABLE_DELETE is raised together with the delete terminate file, and
                    // this method never clears it.
                    STOP_PORTABLE_DELETE = true;
                    if (!m_RsyncOperComplete.IsDeleteStopped)
                    {
                        m_RsyncOperComplete.IsDeleteStopped = true;
                        m_OperComplete.IsDeleteComplete = true;
                    }

                    listView_Search.Cursor = Cursors.Arrow;
                    _treeView_Remote.Cursor = Cursors.Arrow;
                    m_OperComplete.IsDeleteComplete = true;
                }

                if (!m_OperComplete.IsGetFldSizeComplete)
                {
                    string terminatefileforfldsize = "GetSize_term_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename) + ".txt";

                    WriteTerminateFile(terminatefileforfldsize, "3");

                    _treeView_Remote.Cursor = Cursors.Arrow;
                    m_OperComplete.IsGetFldSizeComplete = true;
                }

                if (!m_OperComplete.IsVersionHistryComplete)
                {
                    string terminatefileforfldsize = "version_term_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename) + ".txt";

                    WriteTerminateFile(terminatefileforfldsize, "3");

                    _treeView_Remote.Cursor = Cursors.Arrow;
                    m_OperComplete.IsVersionHistryComplete = true;
                }

                if (!m_OperComplete.IsGetPropertiesComplete)
                {
                    string terminatefileforgetprop = "GetProperties_term_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename) + ".txt";
                    WriteTerminateFile(terminatefileforgetprop, "3");
                    // The properties, quota, MTO and snapshot blocks reset the restore-set list
                    // cursor to Default, while the blocks above use Arrow on the search list or
                    // remote tree.
                    Sch_LV_Restoreset_Ctrl.Cursor = Cursors.Default;
                    m_OperComplete.IsGetPropertiesComplete = true;
                }

                if (!m_OperComplete.IsGetQuatoComplete)
                {
                    string terminatefileforgetprop = "GetQuota_term_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename) + ".txt";
                    WriteTerminateFile(terminatefileforgetprop, "3");
                    Sch_LV_Restoreset_Ctrl.Cursor = Cursors.Default;
                    m_OperComplete.IsGetQuatoComplete = true;
                }

                if (!m_OperComplete.IsMTOComplete)
                {
                    string terminatefileformto = "mto_term_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename) + ".txt";
                    WriteTerminateFile(terminatefileformto, "3");
                    Sch_LV_Restoreset_Ctrl.Cursor = Cursors.Default;
                    m_OperComplete.IsMTOComplete = true;
                }

                if (!m_OperComplete.IsSnapshotsComplete)
                {
                    string terminatefileformto = "snapshot_term_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename) + ".txt";
                    WriteTerminateFile(terminatefileformto, "3");
                    Sch_LV_Restoreset_Ctrl.Cursor = Cursors.Default;
                    m_OperComplete.IsSnapshotsComplete = true;
                }

            }
            catch (Exception objEx)
            {
                Write_Trace("StopOperation :  " + objEx.Message);
            }
        }

        /// <summary>
        /// Each call builds a fresh GlobalOperation and Util and writes data as UTF-8 into the
        /// named file under sAppPath. Failures are traced and not rethrown, so StopOperation goes
        /// on to the next operation.
        /// </summary>
        public void WriteTerminateFile(string file, string data)
        {
            GlobalOperation objGlobal = new GlobalOperation();
            Util objutil = new Util(objGlobal.sLogPath, objGlobal.sEXEPath);
            try
            {
                objutil.WriteintoUTF8file(objGlobal.sAppPath, file, data, true);
            }
            catch (Exception objEx)
            {
                Write_Trace("StopWrite :  " + objEx.Message);
            }
        }

        /// <summary>
        /// Paired with the KeyDown handler below, which blocks non-character keys.
        /// </summary>
        private void txtbox_RestoreDestination_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Workaround to avoid text modification
            e.Handled = true;
        }

        #region error msg controls

        /// <summary>
        /// Hides the operation-message panel, then shows an OK message chosen by op. Any op other
        /// than Delete, restore, Share or MOVE, including the default SHOW_NOT_SELECTED, gets the
        /// generic text. timer_Message is enabled afterwards, and its tick puts the destination
        /// panel back.
        /// </summary>
        public void ShowNotSelected(Util.MessageBoxOperation op = Util.MessageBoxOperation.SHOW_NOT_SELECTED)
        {
            pnl_OpMessage.Hide();
            if (op == Util.MessageBoxOperation.Delete)
            {
                MessageBoxForm.Show("Please select file/folder that you wish to Delete.", MessageBoxFormButtons.OK);
            }
            else if (op == Util.MessageBoxOperation.restore)
            {
                MessageBoxForm.Show("Please select file/folder that you wish to Restore.", MessageBoxFormButtons.OK);
            }
            else if (op == Util.MessageBoxOperation.Share)
            {
                MessageBoxForm.Show("Please select file/folder that you wish to Share.", MessageBoxFormButtons.OK);
            }
            else if (op == Util.MessageBoxOperation.MOVE)
            {
                MessageBoxForm.Show("Please select file/folder that you wish to Move.", MessageBoxFormButtons.OK);
            }
            else
            {
                MessageBoxForm.Show("No file/folder selected. Please select file/folder to continue.", MessageBoxFormButtons.OK);
            }


            timer_Message.Enabled = true;
        }

        /// <summary>
        /// One-shot handler that disables its own timer. The restore-destination selector is shown
        /// only when bShowRestoreLoc is set and "restore to original location" is unchecked.
        /// </summary>
        private void timer_Message_Tick(object sender, EventArgs e)
        {
            if (bShowRestoreLoc && !chkRestoreOrigLoc.Checked)
            {
                pnl_RestoreDestSelect.Show();
            }
            else
            {
                pnl_RestoreDestSelect.Hide();
            }

            lbl_NotSelected.Hide();
            timer_Message.Enabled = false;
            Thread.Sleep(2);
        }

        #endregion

        /// <summary>
        /// Builds a GlobalOperation and Util per call and swallows every exception, so tracing
        /// never throws into the catch blocks that call it.
        /// </summary>
        public void Write_Trace(string str)
        {

            try
            {
                GlobalOperation objGlobal = new GlobalOperation();
                new Util(objGlobal.sLogPath, objGlobal.sEXEPath).Write_Trace(str);
            }
            catch
            {

            }

        }
        /// <summary>
        /// Lets only Right, Left, Home and End through, so the caret can move. Every other key,
        /// Delete and Backspace included, is suppressed, so the text cannot change.
        /// </summary>
        private void txtbox_RestoreDestination_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Right && e.KeyCode != Keys.Left && e.KeyCode != Keys.Home && e.KeyCode != Keys.End)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void txtbox_RestoreDestination_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Removes two temp files from the per-user folder sLogPath + IBCOMMON + "\\" + trimmed
        /// username, then clears the cached sPvtKey. If the first Delete throws, the second delete
        /// and the key clearing are skipped.
        /// </summary>
        private void DeleteEncFile()
        {
            GlobalOperation objGlobal = new GlobalOperation();
            Util objUtil = new Util(objGlobal.sAppPath, objGlobal.sEXEPath);
            try
            {
                Util.Delete(false, objGlobal.sLogPath + IBCOMMON + "\\" + objGlobal.sUsername.Trim() + "\\ibwtemptxt");
                Util.Delete(false, objGlobal.sLogPath + IBCOMMON + "\\" + objGlobal.sUsername.Trim() + "\\ibwtempenctxt");
                UserDetails.GetUserDetailsObj().sPvtKey = string.Empty;
            }
            catch (Exception objEx)
            {
                Write_Trace("DeleteEncFile:  " + objEx.Message);
            }
        }

        /// <summary>
        /// Shows the private-key login screen and counts the attempt in nPvtRetryCnt, saving the
        /// count in the profile ini as PTRY_&lt;user&gt;. The tenth attempt also records
        /// PTRYTIME_&lt;user&gt;. Example: with 9 earlier attempts, this call raises the count to
        /// 10 and writes the time. The next call then checks the block time before allowing another
        /// try.
        /// </summary>
        public void ShowPrivateKeyScreen(Login frmLogin, string strUserName, string strPassword, bool bRememberMe, bool EncVerificationFailed)
        {
            GlobalOperation objGlobal = new GlobalOperation();
            Util objUtil = new Util(objGlobal.sAppPath, objGlobal.sEXEPath);

            // TryEnter does not wait: a call made while another is inside is only logged and does
            // nothing.
            if (Monitor.TryEnter(privateKeyWindowLock))
            {
                objUtil.Write_Trace("Entered Lock : ShowPrivateKeyScreen");
                try
                {
                    // Once the limit is reached, the block time is checked only when a login form
                    // was passed. Without one, the counter and both ini keys are reset at once.
                    if (nPvtRetryCnt >= 10)
                    {
                        if (frmLogin != null)
                        {
                            // While the block time from the login form is below 10, the message is
                            // shown and the method returns without showing the screen or counting.
                            // The finally block still releases the lock.
                            if (frmLogin.GetLoginFailedBlockTime(strUserName, true) < (10))
                            {
                                // Invalid Login, Too many Attempts
                                UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_TOO_MANY_ATTEMPTS"));
                                return;
                            }
                        }

                        nPvtRetryCnt = 0;
                        objUtil.WriteUserProfile(objGlobal.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                                                           ELMERAIDRIVE, "PTRY_" + strUserName, "0");
                        objUtil.WriteUserProfile(objGlobal.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                                                           ELMERAIDRIVE, "PTRYTIME_" + strUserName, "");

                    }
                    // The login form is prefilled on its own UI thread before the private-key
                    // screen is shown.
                    if (frmLogin != null)
                    {
                        if (frmLogin.InvokeRequired)
                        {
                            frmLogin.Invoke((MethodInvoker)(() =>
                             {
                                 frmLogin.setLoginDetails(strUserName, strPassword, bRememberMe);
                             }));
                        }
                        else
                        {
                            frmLogin.setLoginDetails(strUserName, strPassword, bRememberMe);
                        }

                    }

                    // Deleting the encryption files and showing the login screen must run on this
                    // form's UI thread, so a call from a worker thread is marshalled with Invoke.
                    if (this.InvokeRequired)
                    {
                        this.Invoke((MethodInvoker)(() =>
                        {
                            if (EncVerificationFailed)
                            {
                                DeleteEncFile();
                            }
                            ShowLoginScreen("PrivateKey", "private");
                        }));
                    }
                    else
                    {
                        if (EncVerificationFailed)
                        {
                            DeleteEncFile();
                        }
                        ShowLoginScreen("PrivateKey", "private");
                    }

                    // The count is incremented and saved after the screen call returns, so an
                    // exception while showing the screen skips the increment.
                    nPvtRetryCnt = ++nPvtRetryCnt;
                    objUtil.WriteUserProfile(objGlobal.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                                                           ELMERAIDRIVE, "PTRY_" + strUserName, nPvtRetryCnt.ToString());

                    if (nPvtRetryCnt == 10)
                    {
                        // Month and day are padded to two digits and the year to four, but hour,
                        // minute and second are not padded, so 9:05:07 ends as "9/5/7".
                        objUtil.WriteUserProfile(objGlobal.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PTRYTIME_" + strUserName, DateTime.Now.Month.ToString("00") + "/" + DateTime.Now.Day.ToString("00") + "/" + DateTime.Now.Year.ToString("0000") + "/" + DateTime.Now.Hour + "/" + DateTime.Now.Minute + "/" + DateTime.Now.Second); // for timing
                    }
                }
                catch (Exception objEx)
                {
                    Write_Trace("ShowPrivateKeyScreen :  " + objEx.Message);
                }
                finally
                {
                    // Exit sits in finally, so the lock is also released after the early return
                    // and after exceptions.
                    Monitor.Exit(privateKeyWindowLock);
                }
            }
            else
            {
                objUtil.Write_Trace("Skipped Lock as already someone is inside ShowPrivateKeyScreen");
            }
        }

        #region empty bkpset msg timer events

        /// <summary>
        /// One-shot: hides the refresh tooltip picture and stops its own timer.
        /// </summary>
        private void timer_BackupMsg_Tick(object sender, EventArgs e)
        {
            pic_RefreshTooltip.Hide();

            timer_BackupMsg.Enabled = false;

            Thread.Sleep(2);
        }

        /// <summary>
        /// Only stops the timer, so a tooltip already shown stays visible until something else
        /// hides it.
        /// </summary>
        private void HideEmptyBkpMsg()
        {
            timer_BackupMsg.Enabled = false;
        }

        #endregion

        #region oth
        /// <summary>
        /// When the operation panel appears, the not-selected label is hidden and timer_Message is
        /// stopped, so its tick cannot rearrange panels over the shown message.
        /// </summary>
        private void pnl_OpMessage_VisibleChanged(object sender, EventArgs e)
        {
            if (pnl_OpMessage.Visible)
            {
                lbl_NotSelected.Hide();
                timer_Message.Enabled = false;
            }
        }
        #endregion

        #region Sch Settings
        /// <summary>
        /// Polls CheckSchBkpStatus and does nothing until the user is logged in. Results 1, 2 and 4
        /// have their own branches, and any other value shows the next schedule time. Every branch
        /// ends with a short sleep and DoEvents inside the try.
        /// </summary>
        private void timer_SchStatus_Tick(object sender, EventArgs e)
        {
            try
            {
                if (!UserDetails.GetUserDetailsObj().bLogedin)
                {
                    return;
                }
                int result = CheckSchBkpStatus();
                GlobalOperation objGlobal = new GlobalOperation();

                // The label is cleared whatever SchBackupMode holds. pnl_SchBackup is hidden when
                // the progress panel is visible during a scheduled run, and shown when nothing is
                // running. Otherwise only the next-time panel is hidden, which happens below
                // anyway. BlockUpdateSch is true only when the schedule belongs to the current
                // user.
                if (result == 1)
                {
                    string isService = string.Empty;
                    Util objUtil = new Util(objGlobal.sAppPath, objGlobal.sEXEPath);
                    schControl.CurrentSchBkpsetName();
                    objUtil.ReadUserProfile(objGlobal.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                                                      ELMERAIDRIVE, "SchBackupMode", ref isService);
                    if (!string.IsNullOrEmpty(isService))
                    {
                        lbl_schstatus.Text = "";
                    }
                    else
                    {
                        lbl_schstatus.Text = "";
                    }
                    if (pnl_MainUI_ProgRest.Visible && (bSchBackupIsRunning || bSchRestoreIsRunning))
                    {
                        pnl_SchBackup.Hide();
                    }
                    else if (!bSchBackupIsRunning && !bSchRestoreIsRunning)
                    {
                        pnl_SchBackup.Show();
                    }
                    else
                    {
                        pnl_NextSchTime.Visible = false;
                    }
                    pnl_NextSchTime.Hide();

                    if (schControl.IsSchForCurrentUser(objGlobal.sUsername))
                        schControl.BlockUpdateSch = true;
                    else
                        schControl.BlockUpdateSch = false;
                }
                else if (result == 2)
                {
                    // Result 2 shows the localized paused status and keeps the backup panel
                    // visible unless a scheduled backup is running.
                    lbl_schstatus.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_STAT_PAUSED");//"Backup Status : Paused";
                    if (!bSchBackupIsRunning)
                    {
                        pnl_SchBackup.Show();
                    }
                    pnl_NextSchTime.Hide();
                }
                else if (result == 4)
                {
                    pnl_SchBackup.Hide();
                    // The value returned by GetNextScheduleTime is not used here. The label gets
                    // the localized disabled text, or the English fallback when the resource is
                    // empty.
                    schControl.GetNextScheduleTime(false);
                    strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_MAINUI_SCH_BKP_STAT_DISABLED");
                    strResourceValue = String.IsNullOrEmpty(strResourceValue) ? "Backup Status : Disabled" : strResourceValue;
                    lbl_NxtSchTime.Text = strResourceValue;
                    // Boolean.Parse throws on any resource value other than "True" or "False" (any
                    // case). The catch then traces it, and BlockUpdateSch is left unchanged for
                    // this tick.
                    pnl_NextSchTime.Visible = Boolean.Parse(Resources.GetResource("PnlNextSchTimeVisible"));
                    schControl.BlockUpdateSch = false;
                }
                else
                {
                    pnl_SchBackup.Hide();
                    lbl_NxtSchTime.Text = schControl.GetNextScheduleTime(false);
                    // The next-time panel is hidden while the restore-progress panel reaches below
                    // its top edge, so the two panels do not overlap.
                    if ((pnl_MainUI_ProgRest.Visible) && (pnl_MainUI_ProgRest.Bottom > pnl_NextSchTime.Top))
                    {
                        pnl_NextSchTime.Hide();
                    }
                    else
                    {
                        pnl_NextSchTime.Visible = Boolean.Parse(Resources.GetResource("PnlNextSchTimeVisible"));
                    }
                    schControl.BlockUpdateSch = false;
                }
                Thread.Sleep(2);
                // DoEvents processes pending window messages inside the tick handler.
                Application.DoEvents();
            }
            catch (Exception objEx)
            {
                Write_Trace("timer_SchStatus_Tick: " + objEx.Message);
            }
        }

        private void SchBackup_Click(object sender, EventArgs e)
        {
            SchBackupprgs();
        }

        /// <summary>
        /// For result 2, this pops the resume menu horizontally centred on the status label.
        /// Otherwise it opens the backup progress panel only when no scheduled backup or restore is
        /// running. Example: with the label at (10,4) and width 120, and the panel's screen origin
        /// at (300,500), the menu opens at (370,504).
        /// </summary>
        private void SchBackupprgs()
        {
            GlobalOperation objGlobal = new GlobalOperation();
            Util objUtil = new Util(objGlobal.sLogPath, objGlobal.sEXEPath);
            try
            {
                int result = CheckSchBkpStatus();
                if (result == 2)
                {
                    // The label location is converted with the next-time panel's PointToScreen, so
                    // it is treated as relative to that panel.
                    Point p = pnl_NextSchTime.PointToScreen(lbl_schstatus.Location);
                    Menu_Resume.Show(p.X + (lbl_schstatus.Width / 2), p.Y);
                }
                else
                {
                    string isService = string.Empty;
                    objUtil.ReadUserProfile(objGlobal.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                                                      ELMERAIDRIVE, "SchBackupMode", ref isService);
                    if (!bSchBackupIsRunning && !bSchRestoreIsRunning)
                        pnl_SchBackup_Progress();
                }
            }
            catch (Exception objEx)
            {
                Write_Trace("SchBackupprgs: " + objEx.Message);
            }
        }

        #endregion

        #region Upgrade Click EVENT HANDLER
        /// <summary>
        /// TryEnter does not wait, so a second call while one runs returns silently. The server
        /// name comes from the per-user server ini (application types 3 and 4) or the
        /// TomcatServerName resource. Credentials are posted with op_type=upgrade, and a browser
        /// page is opened based on the reply.
        /// </summary>
        public void UpgradeAccount()
        {
            if (Monitor.TryEnter(lockUpgradeObj))
            {
                GlobalOperation objGlobal = new GlobalOperation();
                Util objUtil = new Util(objGlobal.sAppPath, objGlobal.sEXEPath);
                string httpOutput = "";
                string Param_string = "";
                string strAesKey = "";
                string strServerName = "";
                bool proxyStatus = false;

                try
                {
                    if (UserDetails.IDRIVEAPPLICATION == 3 || UserDetails.IDRIVEAPPLICATION == 4)
                    {
                        // SERVERNAME is read into strAesKey, which from here on holds the server
                        // host.
                        objUtil.ReadUserProfile(objGlobal.sAppPath + IBCOMMON + "\\" + objGlobal.sUsername + "\\", IBWINSERVERINI,
                                                ELMERAIDRIVE, "SERVERNAME", ref strAesKey);
                        if (!string.IsNullOrEmpty(strAesKey))
                        {
                            if (!UserDetails.GetUserDetailsObj().bIsRsyncUser)
                            {
                                // The stored host is compared case-insensitively; one specific
                                // host is swapped for a fixed alternate, and any other host is
                                // used as stored.
                                if (strAesKey.ToLowerInvariant() == "www.vendorportal.example")
                                {
                                    strServerName = "www5.vendorportal.example";
                                }
                                else
                                {
                                    strServerName = strAesKey;
                                }
                            }
                            else
                            {
                                // For Rsync Upgrade, use the secondary server
                                strServerName = "www5.vendorportal.example";
                            }                            
                        }
                        else
                        {
                            // Redirect to the user home page
                            if (Resources.GetResource("HomeLink").Length > 0)
                            {
                                Process.Start(String.Format(Resources.GetResource("HomeLink"), strCurLanguageCode));
                                // This early return still runs the finally block, so the
                                // one-second sleep and the lock release happen here too.
                                return;
                            }
                        }
                    }
                    else if (Resources.GetResource("TomcatServerName").Length > 0)
                    {
                        strServerName = Resources.GetResource("TomcatServerName");                            
                    }                    
                    // If ServerParameters is empty, Param_string stays empty and the POST is still
                    // sent with an empty body.
                    if (Resources.GetResource("ServerParameters").Length > 0)
                    {
                        if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                        {
                            // UrlEncode escapes the credentials for the form body; a username "a
                            // b&c" is sent as "a+b%26c".
                            Param_string = Resources.GetResource("ServerParametersrsync") + HttpUtility.UrlEncode(objGlobal.sUsername) + "&pwd=" + HttpUtility.UrlEncode(objGlobal.sPassword) +
                                "&op_type=upgrade";
                        }
                        else
                        {
                            Param_string = Resources.GetResource("ServerParameters") + HttpUtility.UrlEncode(objGlobal.sUsername) + "&pwd=" + HttpUtility.UrlEncode(objGlobal.sPassword) +
                                "&op_type=upgrade";
                        }
                    }
                    proxyStatus = objGlobal.GetProxyStatus();
                    HttpConnect objHttpConnect = new HttpConnect(objGlobal.sLogPath, objGlobal.sEXEPath);

                    // The body is sent as application/x-www-form-urlencoded, with the proxy
                    // setting read just before. A false return leads to the generic UpgradeLink
                    // page.
                    if (objHttpConnect.ExecutePost(strServerName, Param_string, "", proxyStatus, "POST", out httpOutput, "application/x-www-form-urlencoded"))
                    {
                        // Only the leading and trailing CR and LF characters are trimmed.
                        // "SUCCESS:" may appear anywhere, and Replace removes every occurrence, so
                        // "SUCCESS:abc\r\n" leaves the token "abc".
                        httpOutput = httpOutput.Trim('\n', '\r');

                        if (httpOutput.Contains("SUCCESS:"))
                        {
                            httpOutput = httpOutput.Replace("SUCCESS:", "");
                            if (!UserDetails.GetUserDetailsObj().bIsRsyncUser)
                            {
                                if (Resources.GetResource("SuccessLink").Length > 0)
                                {
                                    if (UserDetails.IDRIVEAPPLICATION == 4)
                                    {
                                        // Application type 4 builds an https URL from the server
                                        // host, the SuccessLink path and the token. Type 1 uses
                                        // SuccessLink as a format string instead, and any other
                                        // type opens nothing.
                                        Process.Start("https://" + strServerName + Resources.GetResource("SuccessLink") + httpOutput);
                                    }
                                    else if (UserDetails.IDRIVEAPPLICATION == 1)
                                    {                                       
                                        // {0} receives the token and {1} the part of the chosen
                                        // language before the first '-', so "en-US" gives "en".
                                        Process.Start(String.Format(Resources.GetResource("SuccessLink"), httpOutput, LocalizationResourceManager.Instance.UserChosenLanguage.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0]));
                                    }
                                }
                            }
                            else if (Resources.GetResource("SuccessLinkrsync").Length > 0)
                            {
                                Process.Start(Resources.GetResource("SuccessLinkrsync") + httpOutput);
                            }
                        }
                    }
                    else
                    {
                        if (Resources.GetResource("UpgradeLink").Length > 0)
                        {
                            Process.Start(Resources.GetResource("UpgradeLink"));
                        }
                    }
                }
                catch (Exception objEx)
                {
                    Write_Trace("UpgradeAccount: " + objEx.Message);
                }
                finally
                {
                    // The one-second sleep holds the lock, so repeat calls in that time return
                    // without doing anything.
                    Thread.Sleep(1000);
                    Monitor.Exit(lockUpgradeObj);
                }
            }
        }
        #endregion
    }

}
