/*
 * Handles the login window's mouse and key events and the account disconnect that resets it. Label
 * and picture clicks open signup, help and settings targets, run speed tests, hide or exit the
 * window, and drive the Wi-Fi screens. Disconnect clears the session state and reads the saved
 * username, the StatusKey, the SSO flag and the remote-logout flag from INI profiles. It then
 * rebuilds either the SSO panel or the normal login panel and positions the window against
 * Main_UI. btnLogin_Click disables the visible panel's controls around a synchronous Login_Click.
 * GetAssociatedUsername waits on a background lookup while pumping messages, then fills
 * cmbUserNames when the reply lists several names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Management;
using System.Text;
using System.IO;
using System.Windows.Forms;

using Client.Utility;
using System.Threading;
using System.Diagnostics;
using Microsoft.Win32;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using System.Security.AccessControl;
using UserControls;
using IDComponent;
using Backup;
using IDComponent.Utility;
using Backup.Properties;
using IDComponent.AppResource;

namespace Client.Forms
{
    public partial class Login : Form
    {
        #region Contorls Events

        /// <summary>
        /// Shared MouseUp handler for the link labels. The fore colour is reset on any button, but
        /// an action runs only on a left-button release and is chosen by the control's Name, so a
        /// renamed label stops matching any case. A sender that is not a Label makes curR null, and
        /// the resulting exception is only traced.
        /// </summary>
        private void Labels_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                Label curR = sender as Label;
                curR.ForeColor = Color.FromArgb(0, 113, 188);
                if (e.Button == MouseButtons.Left)
                {
                    switch (curR.Name)
                    {
                        // Both signup labels go through StartProcess, so they open the same link.
                        case "lblNewSignup_Lgn":
                            StartProcess();
                            break;
                        case "ssoSignup":
                            StartProcess();
                            break;
                        case "lblForgotPassword_Lgn":
                            Process.Start(ResourceDictionary.Resources.GetResource("ForgotPasswordLink"));
                            break;
                        case "lblHelp_Lgn":
                            // DoEvents around Hide lets the window disappear and repaint before
                            // the help page is launched.
                            Application.DoEvents();
                            Hide();
                            Application.DoEvents();
                            // The help page opens only when both the HelpURL base and the
                            // HelpDefaultLink page are non-empty; otherwise the window is just
                            // hidden.
                            if ((!string.IsNullOrEmpty(ResourceDictionary.Resources.GetResource("HelpDefaultLink"))) && (!string.IsNullOrEmpty(IDComponent.Utility.Util.HelpURL)))
                            {
                                Process.Start(IDComponent.Utility.Util.HelpURL + ResourceDictionary.Resources.GetResource("HelpDefaultLink"));
                            }
                            break;
                        case "lblSendErrReport_Lgn":
                            lblSendErrReportClick();
                            break;
                        case "lblAccSettings_Lgn":
                            Application.DoEvents();
                            Hide();
                            Application.DoEvents();
                            // Account settings run on a thread-pool thread, so this handler
                            // returns at once with the login form already hidden.
                            ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(Click_AccountSettings));
                            break;
                        case "lblProxySettings_Lgn":
                            lblPreferencesClick();
                            break;
                        case "lblBWRate_Lgn":
                            pic_ShowBWClick();
                            break;
                        case "lblBWDnRate_Lgn":
                            // The speed-test direction is passed as the lowercase word, here
                            // "download" and below "upload".
                            SpeedTest("Download".ToLowerInvariant());
                            break;
                        case "lblBWUpRate_Lgn":
                            SpeedTest("Upload".ToLowerInvariant());
                            break;
                    }
                }               
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.Labels_MouseUp: " + ex.Message);
            }        
        }
        #region getLoginMethods
        /// <summary>
        /// Prefers the product-specific signup link and falls back to the SignupLink resource when
        /// it is null or empty; Process.Start with a URL hands it to the shell's default handler.
        /// </summary>
        private void StartProcess()
        {
            string p = IDComponent.Utility.Util.ProductSignUpLink;
            if (string.IsNullOrEmpty(p))
                p = ResourceDictionary.Resources.GetResource("SignupLink");
            System.Diagnostics.Process.Start(p);
        }

        /// <summary>
        /// Returns true when SUPPORT_FILE exists under FILEPATHNAME or LOCALPATH, either directly
        /// or inside the IBCOMMON subfolder. The four paths are tested in that order and the first
        /// hit ends the check. Paths are built by plain concatenation, so both base paths must
        /// already end with a separator. Any exception is traced and yields false.
        /// </summary>
        public bool ProceedWithOperation()
        {
            try
            {
                if ((File.Exists(FILEPATHNAME + SUPPORT_FILE)) || (File.Exists(FILEPATHNAME + IBCOMMON + "\\" + SUPPORT_FILE)) || (File.Exists(LOCALPATH + SUPPORT_FILE)) || (File.Exists(LOCALPATH + IBCOMMON + "\\" + SUPPORT_FILE)))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.ProceedWithOperation: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Unticking Remember me writes StatusKey "0" to the common INI; ticking writes nothing
        /// here. Disconnect later reads this key and leaves the password box empty when it is "0".
        /// </summary>
        private void checkBox_RememberMe_Click(object sender, EventArgs e)
        {
            GlobalOperation GO = new GlobalOperation();
            // This local objUtil hides the form's field of the same name for the rest of the
            // method.
            Util objUtil = new Util(GO.sLogPath, GO.sEXEPath);
            try
            {
                if (checkBox_RememberMe_Lgn.Checked == false)
                {                   
                    objUtil.WriteUserProfile(GO.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", "0");
                }      
            }
            catch (Exception ex)
            {              
                objUtil.Write_Trace("Error in Login.checkBox_RememberMe_Click: " + ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// In the PrivateKey window type, closing asks whether to give up the login; Yes ends the
        /// whole process. In every other window type the form is only hidden.
        /// </summary>
        private void pict_close_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                GlobalOperation GO = new GlobalOperation();
                if (e.Button == MouseButtons.Left)
                {
                    if (g_strWindowType == "PrivateKey")
                    {
                        DialogResult result = MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOGINNOTSUCCESSFUL"), string.Empty, MessageBoxFormButtons.YesNo);
                        if (result == DialogResult.Yes)
                        {
                            Application.ExitThread();
                            // Killing the current process ends it immediately, without the normal
                            // form-closing handlers.
                            Process.GetCurrentProcess().Kill();
                            Application.Exit();
                        }
                    }
                    else
                    {
                        Hide();
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.pict_close_MouseUp: " + ex.Message);
            }
        }

        /// <summary>
        /// Used for Alt+F4. When no user is logged in it asks before exiting the application; when
        /// one is, it only hides the form. Every exception is swallowed.
        /// </summary>
        private void CloseForm()
        {
            try
            {
                if (UserDetails.GetUserDetailsObj().bLogedin == false)
                {
                    DialogResult dlgres = MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOGINNOTSUCCESSFUL"), string.Empty, MessageBoxFormButtons.YesNo);
                    if (dlgres == DialogResult.Yes)
                    {
                        Application.Exit();
                    }
                }
                else
                {
                    Hide();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// IsDisconnected is set before the button test, so a release of any mouse button marks the
        /// form disconnected, even though only a left release goes on to disconnect.
        /// </summary>
        private void pictDisconnect_MouseUp(object sender, MouseEventArgs e)
        {
            GlobalOperation GO = new GlobalOperation();
            Util objUtil = new Util(GO.sLogPath, GO.sEXEPath);
            IsDisconnected = true;
            try
            {                
                bAutoLogin = false;
                if (e.Button != MouseButtons.Left)
                    return;

                // Main_UI is looked up by form name; if it is not open, MUI is null and the later
                // calls throw into the trace handler.
                Main_UI MUI = (Main_UI)Application.OpenForms["Main_UI"];

                //If reindexing is running, stop it.
                if (Main_UI.m_OperComplete.IsReindexingComplete == false)
                {
                    // Confirming writes "2" into terminate_reindex.txt in the current user's
                    // IDTEMP folder and then carries on with the disconnect; declining abandons
                    // the disconnect entirely.
                    DialogResult res = MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_STOPREINDEXING"), string.Empty, MessageBoxFormButtons.YesNo);
                    if (res == DialogResult.Yes)
                    {
                        objUtil.WriteFile(GO.sAppPath + Util.CurrentUser(GO.sAppPath) + "\\IDTEMP\\", "terminate_reindex.txt", "2", Encoding.Unicode);                        
                    }
                    else
                        return;
                }               

                //If any operation is running, stop it.
                if (Main_UI.bRestoreIsRunning || Main_UI.bBackupIsRunning || Main_UI.m_OperComplete.IsLocalBackupComplete == false)
                {
                    // The form stays hidden while TerminateAllOperations runs. A false result
                    // returns with the form still hidden and no disconnect; true shows the form
                    // again before continuing.
                    Hide();
                    bool bRet = MUI.TerminateAllOperations();
                    if (bRet == false)
                        return;

                    Show();
                }
                // Even after termination, the disconnect goes ahead only when
                // CheckforOperationComplete reports true; otherwise the form is hidden and nothing
                // is reset.
                if (MUI.CheckforOperationComplete() == false)
                {
                    Hide();
                    return;
                }
                // restoreCount is also reset in Disconnect's finally block, so this second reset
                // only repeats it.
                Disconnect(MUI);
                MUI.restoreCount = 0;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.pictDisconnect_MouseUp: " + ex.Message);
            }
        }

        /// <summary>
        /// LinkArea(0, 0) leaves no part of the message clickable, so error text never acts as a
        /// link.
        /// </summary>
        public void SetErrorMessage(string msg)
        {
            lblMessage_Loginfrm.Text = msg;
            lblMessage_Loginfrm.LinkArea = new LinkArea(0, 0);
            lblMessage_Loginfrm.Show();
        }

        /// <summary>
        /// Resets the session, then rebuilds the login UI from saved profile values. The per-user
        /// INI paths depend on LogUsername, so that value must be read first. The finally block
        /// resets restoreCount on both success and failure.
        /// </summary>
        public void Disconnect(Main_UI m_mainUI)
        {
            string UserName = string.Empty;

            string LogUsername = string.Empty;

            string StatusKey = string.Empty;

            string strPVTKey = string.Empty;

            string remoteLogout = string.Empty;

            GlobalOperation GO = new GlobalOperation();
            Util objUtil = new Util(GO.sLogPath, GO.sEXEPath, Util.StripSpecialChars(Util.GetCurrentProfilename()));
            try
            {
                // Session state is cleared before anything is read, so a failure later in this
                // method still leaves the user logged out.
                SetUserDetails(string.Empty, string.Empty, string.Empty, false, false);
                UserDetails.GetUserDetailsObj().bDeviceList = false;
                SetLogin(false);
                m_mainUI.SetUserName(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOGIN_URACCT"));
                panel_DisConnect.Visible = false;
                panel_PrivateKey.Visible = false;
                flowLoginConnecting.Visible = false;
                sso_Progress.Visible = false;

                UserName = string.Empty;
                // EmailUserName is the preferred display name; the plain UserName key is used when
                // it is blank or only whitespace.
                objUtil.ReadUserProfile(GO.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "EmailUserName", ref UserName);

                LogUsername = string.Empty;
                objUtil.ReadUserProfile(GO.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref LogUsername);

                if (UserName.Trim() == string.Empty) UserName = LogUsername;

                StatusKey = string.Empty;
                objUtil.ReadUserProfile(GO.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref StatusKey);

                // ISSSOACCOUNT is read from the per-user folder under sAppPath into the IsItSSO
                // field, while RemoteLogout below comes from the per-user folder under sLogPath.
                objUtil.ReadUserProfile(GO.sAppPath + IBCOMMON + "\\" + LogUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ISSSOACCOUNT", ref IsItSSO);

                objUtil.ReadUserProfile(GO.sLogPath + IBCOMMON + "\\" + LogUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "RemoteLogout", ref remoteLogout);

                this.Size = new Size(375, 255);

                // An SSO account gets the SSO panel with the username shown but locked; any other
                // value gets the normal login panel.
                if (IsItSSO == "1")
                {
                    ssoPanel.Parent.Visible = true;
                    ssoPanel.Visible = true;
                    ssoPanel.Location = new Point(10, 17);
                    sso_UserName.Text = UserName;
                    sso_UserName.Enabled = false;

                    InitialPanelSettings("SSO", string.Empty);                   
                }
                else
                {
                    panel_Login_Lgn.Parent.Visible = true;

                    // The login panel takes the SSO panel's position, so both panels occupy the
                    // same spot in the fixed-size window.
                    panel_Login_Lgn.Location = ssoPanel.Location;
                    panel_Login_Lgn.Size = new Size(375, 255);
                    panel_Login_Lgn.Visible = true;
                    lblSwitchAcc.Visible = true;
                    strPVTKey = string.Empty;
                    // The per-user "<LogUsername>.txt" file holds an encrypted password;
                    // DecryptPwd turns it into the text that may prefill the password box.
                    objUtil.Read_File(GO.sLogPath + IBCOMMON + "\\" + LogUsername.Trim() + "\\", LogUsername.Trim() + ".txt", ref strPVTKey);
                    strPVTKey = IDComponent.Utility.Util.DecryptPwd(strPVTKey);

                    textBox_Username.Text = UserName;
                    textBox_Username.Enabled = false;

                    // The password is prefilled only when StatusKey is "1" or empty and
                    // RemoteLogout is not "1". For example, StatusKey "0", written when Remember
                    // me is unticked, or RemoteLogout "1" leaves the box empty.
                    if ((StatusKey == "1") || (StatusKey == string.Empty))
                    {
                        if (remoteLogout != "1")
                            textBox_Password.Text = strPVTKey;
                        else
                            textBox_Password.Text = "";
                    }
                    else
                        textBox_Password.Text = "";

                    // A name containing '@' is treated as an email: auto-login is turned off, and
                    // the combo takes the name only if it already has entries. Any other name
                    // clears the combo.
                    if (textBox_Username.Text.Contains('@'))
                    {
                        bAutoLogin = false;
                        if (cmbUserNames.Items.Count > 0)
                            cmbUserNames.Text = textBox_Username.Text;
                    }
                    else
                    {
                        cmbUserNames.Items.Clear();
                        cmbUserNames.Text = "";
                    }
                    InitialPanelSettings("Login", string.Empty);                   
                }
                m_mainUI.LoginLocation(this);

                // Subscribers to UpdateSaveStatus are told the status is now false; with no
                // subscribers nothing is raised.
                if (UpdateSaveStatus != null)
                    UpdateSaveStatus(this, new Util.UpdateStatusEventArgs(false));

                objUtil.ReadUserProfile(GO.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref LogUsername);
                // The window is forced visible only after a remote logout; otherwise its
                // visibility is left as it was.
                if (remoteLogout == "1")
                    this.Show();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Disconnect: " + ex.Message);
            }
            finally
            {
                m_mainUI.restoreCount = 0;
            }
        }

        /// <summary>
        /// Only a left-button release shows the bandwidth view.
        /// </summary>
        private void pic_ShowBW_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    pic_ShowBWClick();
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.pic_ShowBW_MouseUp: " + ex.Message);
            }
        }
        /// <summary>
        /// Login_Click runs synchronously on the UI thread. The visible panel's controls are
        /// disabled beforehand so the login cannot be submitted twice, and re-enabled once it
        /// returns.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                if (ssoPanel.Visible)
                {
                    sso_UserName.Enabled = false;
                    normalLogin.Enabled = false;
                    ssoLoginBtn.Visible = false;
                    ssoSignup.Enabled = false;
                    // With the SSO login button hidden, the picture and signup link move up: 18 px
                    // below normalLogin, then 15 px below that picture.
                    pictureBox4.Top = normalLogin.Bottom   + 18;
                    ssoSignup.Top = pictureBox4.Bottom + 15;
                    edit_SSOUser.Enabled = false;
                    bAutoLogin = false;
                }
                else
                {
                    btnLogin_Lgn.Visible = false;
                    lbl_SSO.Enabled = false;
                    lblForgotPassword_Lgn.Enabled = false;
                    lblNewSignup_Lgn.Enabled = false;
                    lblSwitchAcc.Enabled = false;
                    // The divider sits 15 px below lbl_SSO when that label is visible and 18 px
                    // below it when it is not.
                    pictureBox3.Top = lbl_SSO.Visible ? lbl_SSO.Bottom + 15 : lbl_SSO.Bottom + 18;
                    lblNewSignup_Lgn.Top = pictureBox3.Bottom + 15;
                    bAutoLogin = false;
                }

                this.Size = new Size(375, 255);
                checkBox_RememberMe_Lgn.Enabled = false;
                // An SSO-originated login keeps its FROM_SSO_LOGIN source; every other press is
                // recorded as FROM_LOGIN_BUTTON.
                currentLoginSource = currentLoginSource == LoginSource.FROM_SSO_LOGIN ? currentLoginSource : LoginSource.FROM_LOGIN_BUTTON;
                Login_Click(currentLoginSource);
         
                checkBox_RememberMe_Lgn.Enabled = true;
                if (ssoPanel.Visible)
                {
                    sso_UserName.Enabled = true;
                    normalLogin.Enabled = true;
                    ssoLoginBtn.Visible = true;
                    ssoSignup.Enabled = true;
                }
                else
                {
                    btnLogin_Lgn.Visible = true;
                    btnLogin_Lgn.Enabled = true;
                    lblForgotPassword_Lgn.Enabled = true;
                    lblNewSignup_Lgn.Enabled = true;
                    lblSwitchAcc.Enabled = true;
                    // The SSO link is enabled again only when APP_ID is "1".
                    lbl_SSO.Enabled = APP_ID == "1" ? true : false;
                    this.ActiveControl = null;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.btnLogin_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// Both paste menu items share PasswordPaste and differ only in the target box, the
        /// password box here and the private-key box below.
        /// </summary>
        private void mnu_Paste_Click(object sender, EventArgs e)
        {
            PasswordPaste(textBox_Password);
        }
        private void mnu_pvtPaste_Click(object sender, EventArgs e)
        {
            PasswordPaste(textBox_PvtKey);
        }
        
        /// <summary>
        /// A help picture other than ssoHelp opens HelpURL plus the LoginLink resource, and only
        /// when both are non-empty. ssoHelp opens HelpURL plus "sso_login.htm" without that check.
        /// </summary>
        private void pictHelp_Click(object sender, EventArgs e)
        {
            try
            {
                
                    if ((sender as PictureBox).Name != "ssoHelp")
                    {
                        if ((!string.IsNullOrEmpty(ResourceDictionary.Resources.GetResource("LoginLink"))) && (!string.IsNullOrEmpty(IDComponent.Utility.Util.HelpURL)))
                        {
                            Process.Start(IDComponent.Utility.Util.HelpURL + ResourceDictionary.Resources.GetResource("LoginLink"));
                        }
                    }
                    else Process.Start(IDComponent.Utility.Util.HelpURL + "sso_login.htm");
            
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.pictHelp_Click: " + ex.Message);
            }
        }

        private void pictHelp_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {               
                    // Only the pressed-state image is set; the page itself opens on mouse-up or
                    // click.
                    pictHelp.Image = Backup.Properties.Resources.ide_ico_helpsm_clk;                
            }
            catch
            {

            }
        }

        /// <summary>
        /// Restores the normal image, then opens the same help target as pictHelp_Click. The inner
        /// try traces launch failures, and the outer catch silently drops image failures.
        /// </summary>
        private void pictHelp_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {               
                    pictHelp.Image = Backup.Properties.Resources.ide_ico_helpsm_nor;
                    try
                    {
                        if ((sender as PictureBox).Name != "ssoHelp")
                        {
                            if ((!string.IsNullOrEmpty(ResourceDictionary.Resources.GetResource("LoginLink")))&&(!string.IsNullOrEmpty(IDComponent.Utility.Util.HelpURL)))
                            {
                                Process.Start(IDComponent.Utility.Util.HelpURL + ResourceDictionary.Resources.GetResource("LoginLink"));
                            }
                        }
                        else Process.Start(IDComponent.Utility.Util.HelpURL+"sso_login.htm");
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("Error in Login.pictHelp_Click: " + ex.Message);
                    }               
            }
            catch
            {

            }
        }        

        /// <summary>
        /// Sets the hover image on pictHelp and, only while the SSO panel is visible, the localized
        /// online-help tooltip on ssoHelp.
        /// </summary>
        private void ssoHelp_MouseHover(object sender, EventArgs e)
        {
            try
            {                
                    pictHelp.Image = Backup.Properties.Resources.ide_ico_helpsm_ovr;
                    if (ssoPanel.Visible)
                        toolTips.SetToolTip(ssoHelp, ToolTips.GetLocalizationString("MSG_ONLINE_HELP"));
                return;
            }
            catch
            {

            }
        }


        private void ssoHelp_MouseLeave(object sender, EventArgs e)
        {
            try
            {                
                pictHelp.Image = Backup.Properties.Resources.ide_ico_helpsm_nor;               
            }
            catch
            {

            }
        }

        private void ssoHelp_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {                
                    // As in pictHelp_MouseDown, the pressed image is applied to pictHelp.
                    pictHelp.Image = Backup.Properties.Resources.ide_ico_helpsm_clk;                
            }
            catch
            {
            }
        }
        /// <summary>
        /// Same launch rule as pictHelp_MouseUp: a sender named ssoHelp opens sso_login.htm, and
        /// any other sender opens the LoginLink page.
        /// </summary>
        private void ssoHelp_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {               
                
                    pictHelp.Image = Backup.Properties.Resources.ide_ico_helpsm_nor;
                    try
                    {
                        if ((sender as PictureBox).Name != "ssoHelp")
                        {
                            if ((!string.IsNullOrEmpty(ResourceDictionary.Resources.GetResource("LoginLink"))) && (!string.IsNullOrEmpty(IDComponent.Utility.Util.HelpURL)))
                            {
                                Process.Start(IDComponent.Utility.Util.HelpURL + ResourceDictionary.Resources.GetResource("LoginLink"));
                            }
                        }
                        else Process.Start(IDComponent.Utility.Util.HelpURL + "sso_login.htm");
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("Error in Login.pictHelp_Click: " + ex.Message);
                    }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Mirrors ssoHelp_MouseHover: hover image on pictHelp, and the tooltip on ssoHelp only
        /// while the SSO panel is shown.
        /// </summary>
        private void pictHelp_MouseHover(object sender, EventArgs e)
        {
            try
            {                
                    pictHelp.Image = Backup.Properties.Resources.ide_ico_helpsm_ovr;
                    if (ssoPanel.Visible)
                        toolTips.SetToolTip(ssoHelp, ToolTips.GetLocalizationString("MSG_ONLINE_HELP"));
                    return;                
            }
            catch
            {

            }
        }

        private void pictHelp_MouseLeave(object sender, EventArgs e)
        {
            try
            {                
                pictHelp.Image = Backup.Properties.Resources.ide_ico_helpsm_nor;                
            }
            catch
            {

            }
        }
        /// <summary>
        /// Only names containing '@' are looked up; any other name returns true at once. An invalid
        /// email address returns false before any lookup. Any exception returns false.
        /// </summary>
        private bool GetAssociatedUsername(string sUserName, bool bIsAutoLogin)
        {
            string stravailableUsernames = string.Empty;            
            string currentUserName = string.Empty;
            try
            {
                if (sUserName.Contains('@'))
                {
                    if (!ValidateMailId(sUserName))
                        return false;

                    stravailableUsernames = "";
                    // ExecutePost runs on its own thread. The UI thread sleeps 2 ms and pumps
                    // messages until that thread ends, so the window keeps repainting, and other
                    // UI events can run during the wait.
                    Thread backgroundThread = new Thread(() =>
                    {
                        ExecutePost(sUserName.Trim(), bIsAutoLogin);
                    });
                    backgroundThread.Start();
                    do
                    {
                        Thread.Sleep(2);
                        Application.DoEvents();
                    }
                    while (backgroundThread.IsAlive);
                    // The reply is read from m_EmailUserName only after the worker thread has
                    // ended; an empty reply returns false.
                    stravailableUsernames = m_EmailUserName;
                    if (string.IsNullOrEmpty(stravailableUsernames))
                        return false;

                    if (stravailableUsernames.ToLowerInvariant().Contains("invalid characters in email"))
                    {
                        return false;
                    }

                    // Line breaks are removed before the error checks, so multi-line replies are
                    // compared as one string.
                    stravailableUsernames = stravailableUsernames.Replace("\n", "");
                    stravailableUsernames = stravailableUsernames.Trim();

                    stravailableUsernames = stravailableUsernames.Replace("\r", "");
                    stravailableUsernames = stravailableUsernames.Trim();

                    // Replies starting with "error: " or containing "not found" or "too many
                    // rows", in any letter case, all return false; the inner branches differ only
                    // in clearing the local copy.
                    if (stravailableUsernames.ToLowerInvariant().StartsWith("error: ") ||
                        stravailableUsernames.Trim().ToLowerInvariant().Contains("not found") ||
                        stravailableUsernames.Trim().ToLowerInvariant().Contains("too many rows"))
                    {
                        if (stravailableUsernames.Trim().ToLowerInvariant().Contains("not found"))
                        {
                            
                            stravailableUsernames = string.Empty;
                            return false;
                        }
                        else if (stravailableUsernames.Trim().ToLowerInvariant().Contains("too many rows"))
                        {
                            
                            stravailableUsernames = string.Empty;
                            return false;
                        }
                        else
                            return false;
                    }
                    // For the BRIVEDOR and HOME application kinds the reply must start with
                    // "success:"; for BACKUP and PROMAX any non-empty reply is accepted.
                    if (
                            (!string.IsNullOrEmpty(stravailableUsernames)&& (stravailableUsernames.ToLowerInvariant().StartsWith("success:")&&
                            (UserDetails.IDRIVEAPPLICATION == BriveDorApplication.BRIVEDOR|| UserDetails.IDRIVEAPPLICATION == BriveDorApplication.HOME)))
                        ||(!string.IsNullOrEmpty(stravailableUsernames) && (UserDetails.IDRIVEAPPLICATION == BriveDorApplication.BACKUP|| UserDetails.IDRIVEAPPLICATION == BriveDorApplication.PROMAX))
                       )
                    {
                        stravailableUsernames = stravailableUsernames.Replace("Success:", "");
                        stravailableUsernames = stravailableUsernames.Trim();
                        string[] splitWords = { "\r", "\n", " " };
                        // Tokens are split on CR, LF and space. For example, "Success: alice bob"
                        // becomes ["alice", "bob"], so the combo is filled with both, "alice" is
                        // selected, and the combo is placed over the username box. A single token
                        // leaves the combo untouched.
                        string[] tokens = stravailableUsernames.Split(splitWords, StringSplitOptions.RemoveEmptyEntries);
                        if (tokens.Length > 1 && !stravailableUsernames.ToLowerInvariant().Contains("invalid characters in email"))
                        {
                            cmbUserNames.Items.Clear();
                            cmbUserNames.Text = "";
                            foreach (string strToken in tokens)
                            {
                                cmbUserNames.Items.Add(strToken);
                            }
                            cmbUserNames.Text = cmbUserNames.Items[0].ToString();
                            cmbUserNames.Top = textBox_Username.Top;
                            cmbUserNames.Visible = true;
                            return true;
                        }                        
                    }
                    
                   
                }
                // Also reached for non-email names and for replies that neither failed nor listed
                // more than one name.
                return true;
            }
            catch (Exception)
            { return false; }
        }

        #endregion
        /// <summary>
        /// Returns the minutes since the stored attempt stamp for this user, read from LTRYTIME_ or
        /// PTRYTIME_ depending on bIsPvtKey. The stamp is stored as
        /// month/day/year/hour/minute/second. For example, a stamp 90 seconds old gives 1.5. Parse
        /// or read errors are traced and give 0.
        /// </summary>
        public double GetLoginFailedBlockTime(string sUsername, bool bIsPvtKey)
        {
            GlobalOperation GO = new GlobalOperation();
            Util objUtil = new Util(GO.sAppPath, GO.sEXEPath);
            try
            {
                String ExistingDateTime = string.Empty;
                if (bIsPvtKey == false)
                {
                    objUtil.ReadUserProfile(GO.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "LTRYTIME_" + sUsername, ref ExistingDateTime);
                }
                else
                {
                    objUtil.ReadUserProfile(GO.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PTRYTIME_" + sUsername, ref ExistingDateTime);

                }
           
                if (!string.IsNullOrEmpty(ExistingDateTime))
                {
                    string[] dt = ExistingDateTime.Split("/".ToCharArray());
                    if (dt.Length >= 5)
                    {
                        // Fields map by position: dt[2] is the year, dt[0] the month, dt[1] the
                        // day, and dt[3] to dt[5] the hour, minute and second.
                        DateTime old = new DateTime(int.Parse(Util.ConvertToType("Int32", dt[2])), int.Parse(Util.ConvertToType("Int32", dt[0])), int.Parse(Util.ConvertToType("Int32", dt[1])), int.Parse(Util.ConvertToType("Int32", dt[3])), int.Parse(Util.ConvertToType("Int32", dt[4])), int.Parse(Util.ConvertToType("Int32", dt[5])));
                        // The current time is rebuilt without milliseconds, so the difference is a
                        // whole number of seconds expressed in minutes.
                        TimeSpan tsp = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second) - old;
                        return tsp.TotalMinutes;
                    }
                }
                // This is reached only when no usable stamp was read, so the first call records
                // the time and returns zero; it writes the PTRYTIME_ key when bIsPvtKey is set
                // and the LTRYTIME_ key otherwise.
                objUtil.WriteUserProfile(GO.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, (bIsPvtKey ? "PTRYTIME_" : "LTRYTIME_") + sUsername, DateTime.Now.Month.ToString("00") + "/" + DateTime.Now.Day.ToString("00") + "/" + DateTime.Now.Year.ToString("0000") + "/" + DateTime.Now.Hour + "/" + DateTime.Now.Minute + "/" + DateTime.Now.Second);
            
                return 0;           
            }
            catch (Exception e)
            {
            objUtil.Write_Trace("GetTimeForLastSupportMail: " + e.Message);
            return 0;
}
        }

        private void lblSwitchAcc_Click(object sender, EventArgs e)
        {

        }

        private void pictDisconnect_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// After a Yes to the localized switch warning, which includes Util.ProductName, the
        /// username and password boxes are cleared and unlocked. The switch link is hidden, and "3"
        /// is written to SCH_TERM_FILE under the app path.
        /// </summary>
        private void lblSwitchAcc_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                MessageBoxForm msg = new MessageBoxForm();                
                msg.SetMessage(string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_USER_SWITCH_WARNING"), Util.ProductName), @"YesNo");
                if (msg.ShowDialog() == DialogResult.Yes)
                {
                    lblMessage_Loginfrm.Text = "";
                    textBox_Username.Text = "";
                    textBox_Username.Focus();
                    textBox_Username.Enabled = true;
                    textBox_Password.Text = "";
                    textBox_Password.Enabled = true;
                    lblSwitchAcc.Visible = false;
                    
                    GlobalOperation GO = new GlobalOperation();
                    objUtil.WriteintoUTF8file(GO.sAppPath, SCH_TERM_FILE, "3", true);

                    // The SSO link is shown only when APP_ID is "1", but it is enabled either way.
                    lbl_SSO.Visible = APP_ID == "1" ?true:false;
                    lbl_SSO.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("GetTimeForLastSupportMail: " + ex.Message);
            }
        }

        /// <summary>
        /// Hides both progress indicators and sets IsDisconnected to true.
        /// </summary>
        public void Disconnect_Cancel()
        {
            try
            {
                flowLoginConnecting.Visible = false;
                sso_Progress.Visible = false;
                IsDisconnected = true;
               
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Disconnect_Cancel: " + ex.Message);
            }
        }

        /// <summary>
        /// To close the f4 key
        /// </summary>
        private void Login_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Alt+F4 is marked as handled so it goes no further and is routed to CloseForm,
                // which asks before exiting when no one is logged in and hides otherwise.
                if (e.KeyCode == Keys.F4 && e.Alt)
                {
                    e.SuppressKeyPress = true;
                    CloseForm();
                }
            }
            catch
            {

            }
        }

        #region Wifi Password

        /// <summary>
        /// Sizes are reset both before and after InitialPanelSettings swaps in the requested
        /// screen, then Main_UI places the window. This assumes Main_UI is open.
        /// </summary>
        private void ShowWifiScreen(string sScreenType)
        {
            ResetSetWinSizes();
            string sRetVal = string.Empty;
            InitialPanelSettings(sScreenType, string.Empty);
    
            ResetSetWinSizes();
            Main_UI m_mainUI = (Main_UI)Application.OpenForms["Main_UI"];
            m_mainUI.LoginLocation(this);
        }
        private void lblWifiLabel_Click(object sender, EventArgs e)
        {
            try
            {                
                ShowWifiScreen("WifiScreen1");            
            }
            catch
            {
            }        
        }
        /// <summary>
        /// The second screen also reloads the network list under a wait cursor; any exception is
        /// swallowed.
        /// </summary>
        private void lblWifiLabel22_Click(object sender, EventArgs e)
        {
            try
            {                
                ShowWifiScreen("WifiScreen2");
                Cursor = Cursors.WaitCursor;
                RefreshWifiList();
                Cursor = Cursors.Default;
                ResetSetWinSizes();
            }
            catch
            {
            }        
        }
        /// <summary>
        /// A successful device login moves to the second screen with a fresh network list; a
        /// failure shows a plain, non-link message and resizes the window. The progress label and
        /// picture are hidden in both cases.
        /// </summary>
        private void btnWifiConnect1_Lgn_Click(object sender, EventArgs e)
        {            
            try
            {
                ResetSetWinSizes();
                lblWifiConnecting1_Lgn.Show();
                pictWifiConnecting1_Lgn.Show();
                if (objWifiPass.AuthenticateWifiDevice(txtWifiUsername.Text.Trim(), txtWifiPassword.Text.Trim()))
                {                    
                    ShowWifiScreen("WifiScreen2");
                    RefreshWifiList();
                }
                else
                {                    
                    lblMessage_Loginfrm.Text = "Authentication failed.";
                    lblMessage_Loginfrm.LinkArea = new LinkArea(0, 0);                    
                    lblMessage_Loginfrm.Show();
                    SetWinSizeProper();
                }
                lblWifiConnecting1_Lgn.Hide();
                pictWifiConnecting1_Lgn.Hide();
                try
                {
                    string s = string.Empty;
                    GlobalOperation goC = new GlobalOperation();
                    // Remembered Wi-Fi usernames are a comma-separated list in AutoComp.ini. The
                    // entered name is added whether or not authentication succeeded. For example,
                    // an empty list and "bob" give ",bob", which is trimmed to "bob" before
                    // writing.
                    objUtil.ReadFromIni(goC.sLogPath + IBCOMMON + "\\", "AutoComp.ini", "AppLoginWifi", "UserName", ref s);
                    var arrusers = new List<string>(s.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries));
                    // The membership test uses the untrimmed text and is case-sensitive, while
                    // authentication used the trimmed text.
                    if (!arrusers.Contains(txtWifiUsername.Text))
                    {
                        s = s + "," + txtWifiUsername.Text;
                        objUtil.WriteIntoIni(goC.sLogPath + IBCOMMON + "\\", "AutoComp.ini", "AppLoginWifi", "UserName", s.Trim(','));
                    }
                    txtWifiUsername.Invalidate();
                    // The autocomplete source is rebuilt from the updated list, so a newly added
                    // name is offered at once; errors here are swallowed.
                    if (!string.IsNullOrEmpty(s.Trim(',')))
                    {
                        string[] usernames = s.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                        AutoCompleteStringCollection col = new AutoCompleteStringCollection();
                        col.AddRange(usernames);

                        txtWifiUsername.AutoCompleteCustomSource = col;
                    }
                    arrusers.Clear();
                }
                catch { }
            }
            catch
            {
            }        
        }
        #endregion

 
    }
}
