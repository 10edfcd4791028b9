/*
 * Lays out the login window for whichever screen is current and handles the links, clicks and keys
 * on it. SetWinSizeProper grows the login or SSO panel and the form to fit the status message, and
 * records each panel's height before its first growth. ResetSetWinSizes restores those recorded
 * heights, sets the markers back to -1 and clears the message, so a grow followed by a reset
 * returns the panel to its earlier height. Both methods choose their layout from g_strWindowType,
 * trimmed and compared without regard to case. Several click handlers first look for the
 * preferences window: if none is found they start the tray executable, and otherwise they send a
 * TCP command to the running service and bring that window to the front. Defining TRACE compiles
 * in calls to methods marked Conditional("TRACE") within this file.
 */
#define TRACE

using System;
using System.IO;
using System.Diagnostics;
using System.Management;
using System.Management.Automation;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Web;

using Microsoft.Win32;
using System.Security.Authentication;
using System.Windows.Forms;
using System.Drawing;
using UserControls;

using Client.Utility;
using Client.ClientEVSOperations;
using IDComponent.Utility;
using IDComponent.AppResource;
using IDComponent.Connect;
using IDComponent.TCP;
using System.IO.Pipes;
using IDComponent.Localization;
using UserControls.Utility;
using static IDComponent.Utility.Constants;
using IDComponent;

namespace Client.Forms
{
    // Class Login : Inherit from Form
    public partial class Login : Form
    {
        // Panel heights before SetWinSizeProper grows them; -1 when not recorded.
        private int iLoginPanelBaseHeight = -1;
        private int iSsoPanelBaseHeight = -1;

        #region Public Methods

        /// <summary>
        /// Puts the message label 15 pixels under lbl_SSO and sizes it with CalcLabelHeight, then
        /// lays out the current screen around it. On the Login screen a positive shownet45error
        /// forces the download-button layout even while that button is hidden. Each call made
        /// before a reset adds the message height to the panel again, but the recorded base height
        /// keeps the value from the first call.
        /// </summary>
        public void SetWinSizeProper(int shownet45error)
        {
            try
            {
                lblMessage_Loginfrm.Top = lbl_SSO.Bottom + 15;
                int iOriginalLblMsgTextHght = lblMessage_Loginfrm.Height;
                lblMessage_Loginfrm.Height = CalcLabelHeight(lblMessage_Loginfrm);

                int iLblMsgTextHght = lblMessage_Loginfrm.Height;

                // Both sides are trimmed and lower-cased, so " LOGIN " selects this branch. A
                // screen type that matches no branch only gets the label top and height set above.
                if (g_strWindowType.Trim().ToLowerInvariant() == "Login".ToLowerInvariant())
                {
                    // The height is recorded only while the marker is negative, that is, on the
                    // first growth since the last ResetSetWinSizes. That method restores the panel
                    // to this height.
                    if (iLoginPanelBaseHeight < 0)
                    {
                        iLoginPanelBaseHeight = panel_Login_Lgn.Height;
                    }
                    // The download button is centred on the form with integer division. For
                    // example, a form width of 375 and a button width of 120 give Left = 187 - 60
                    // = 127. The signup label goes 25 pixels below the button, the panel ends 10
                    // pixels below the label, and the form ends 10 pixels below the panel.
                    if (btn_downloadnet45.Visible || shownet45error > 0)
                    {
                        btn_downloadnet45.Top = lblMessage_Loginfrm.Bottom + 10;
                        btn_downloadnet45.Left = this.Width / 2 - btn_downloadnet45.Width / 2;
                        lblNewSignup_Lgn.Top = btn_downloadnet45.Bottom + 25;

                        panel_Login_Lgn.Height = lblNewSignup_Lgn.Bottom + 10;

                        this.Height = panel_Login_Lgn.Bottom + 10;
                    }
                    else
                    {
                        // Without the download button, the picture and signup label stack under
                        // the message. The form height becomes 250 plus the message height, so a
                        // 40-pixel message gives 375 by 290. The panel grows by that same 40.
                        pictureBox3.Top = lblMessage_Loginfrm.Bottom + 10;
                        lblNewSignup_Lgn.Top = pictureBox3.Bottom + 10;
                        this.Size = new System.Drawing.Size(375, 250 + lblMessage_Loginfrm.Height);
                        panel_Login_Lgn.Height = panel_Login_Lgn.Height + lblMessage_Loginfrm.Height;
                        // The label is moved into panel_Login_Lgn, so its new Location counts from
                        // the panel's corner and not the form's.
                        lblMessage_Loginfrm.Parent = panel_Login_Lgn;
                        lblMessage_Loginfrm.Location = new Point(lbl_SSO.Left, lbl_SSO.Bottom + 15);
                        lblMessage_Loginfrm.Visible = true;
                    }
                }
                else if (g_strWindowType.Trim().ToLowerInvariant() == "SSO".ToLowerInvariant())
                {
                    // The SSO layout changes only when there is message text; an empty message
                    // leaves the SSO panel and the form size as they were.
                    if (lblMessage_Loginfrm.Text != "")
                    {
                        lblMessage_Loginfrm.Parent = ssoPanel;
                        lblMessage_Loginfrm.Location = new Point(normalLogin.Left, normalLogin.Bottom + 15);
                        lblMessage_Loginfrm.Visible = true;

                        // sso_UserName has just been enabled, so edit_SSOUser is always hidden
                        // here.
                        sso_UserName.Enabled = true;
                        edit_SSOUser.Visible = !sso_UserName.Enabled;

                        pictureBox4.Top = lblMessage_Loginfrm.Bottom + 10;
                        ssoSignup.Top = pictureBox4.Bottom + 10;
                        this.Size = new System.Drawing.Size(375, 250 + lblMessage_Loginfrm.Height);
                        // The base height is taken before the growth on the next line, so a reset
                        // returns ssoPanel to its height before the message was added.
                        if (iSsoPanelBaseHeight < 0)
                        {
                            iSsoPanelBaseHeight = ssoPanel.Height;
                        }
                        ssoPanel.Height = ssoPanel.Height + lblMessage_Loginfrm.Height;
                        ssoPanel.Visible = true;
                    }
                }
                else if (g_strWindowType.Trim().ToLowerInvariant() == "WifiScreen1".ToLowerInvariant())
                {
                    // On the first Wi-Fi screen the connect button goes 7 pixels under the
                    // message, the panel ends 10 pixels below the button, and the form ends 10
                    // pixels below the panel.
                    btnWifiConnect1_Lgn.Top = lblMessage_Loginfrm.Bottom + 7;
                    panel_WifiLogin1_Lgn.Height = btnWifiConnect1_Lgn.Bottom + 10;
                    this.Height = panel_WifiLogin1_Lgn.Bottom + 10;
                }
                else if (g_strWindowType.Trim().ToLowerInvariant() == "WifiScreen2".ToLowerInvariant())
                {
                    // The label moves into the second Wi-Fi panel, 4 pixels left of the password
                    // box and 15 pixels below it. Both the connect and refresh buttons are made
                    // visible and enabled.
                    lblMessage_Loginfrm.Parent = panel_WifiLogin2_Lgn;
                    lblMessage_Loginfrm.Location = new Point(txtWifiNetworkPassword.Left - 4, txtWifiNetworkPassword.Bottom + 15);
                    btnWifiConnect2_Lgn.Enabled = btnWifiConnect2_Lgn.Visible = true;
                    btnWifiConnect2_Lgn.Top = lblMessage_Loginfrm.Bottom + 7;
                    // This later assignment decides where the button ends up: 20 pixels under the
                    // password box. The refresh button then takes the same top.
                    btnWifiConnect2_Lgn.Top = txtWifiNetworkPassword.Bottom+20;
                    btnWifiRefresh_Lgn.Visible = btnWifiRefresh_Lgn.Enabled = true;
                    btnWifiRefresh_Lgn.Top = btnWifiConnect2_Lgn.Top;
                    panel_WifiLogin2_Lgn.Height = btnWifiConnect2_Lgn.Bottom + 10;
                    this.Height = panel_WifiLogin2_Lgn.Bottom + 10 + lblMessage_Loginfrm.Height;
                    // Size is set after Height, so its height wins: 371 plus the message height,
                    // for example 401 for a 30-pixel message.
                    this.Size = new System.Drawing.Size(375, 371 + lblMessage_Loginfrm.Height);
                }
                else if (g_strWindowType.Trim().ToLowerInvariant() == "PrivateKey".ToLowerInvariant())
                {
                }


            }
            catch (Exception e)
            {
                // An exception is only traced, so any layout steps already applied before it stay
                // in place.
                objUtil.Write_Trace("Error in Login.SetWinSizeProper: " + e.Message);
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Puts the current screen back to its default layout and empties the message. Recorded
        /// panel heights are restored first and their markers reset to -1, so the next
        /// SetWinSizeProper records a fresh base height.
        /// </summary>
        private void ResetSetWinSizes()
        {
            try
            {
                // For a screen type with no branch below, such as SSO, the form keeps this height.
                this.Height = CalcLabelHeight(lblMessage_Loginfrm);
                if (iLoginPanelBaseHeight >= 0)
                {
                    panel_Login_Lgn.Height = iLoginPanelBaseHeight;
                    iLoginPanelBaseHeight = -1;
                }
                if (iSsoPanelBaseHeight >= 0)
                {
                    ssoPanel.Height = iSsoPanelBaseHeight;
                    iSsoPanelBaseHeight = -1;
                }
                // This branch reads the message text as it was before the reset, because the text
                // is only cleared after all the branches.
                if (g_strWindowType.Trim().ToLowerInvariant() == "Login".ToLowerInvariant())
                {
                    btn_downloadnet45.Visible = false;
                    this.Size = new System.Drawing.Size(375, 283);
                    // With a message showing, lbl_SSO sits 10 pixels under it and the
                    // switch-account link is hidden. Without one, lbl_SSO sits 25 pixels under the
                    // remember-me box.
                    if (lblMessage_Loginfrm.Text != "")
                    {
                        lbl_SSO.Top = lblMessage_Loginfrm.Bottom + 10;
                        lblSwitchAcc.Visible = false;
                    }
                    else
                    {
                        // The link shows only when the user name box is disabled. In this branch
                        // the text test is always true, because the text is already known to be
                        // empty.
                        lblSwitchAcc.Visible = !textBox_Username.Enabled && lblMessage_Loginfrm.Text == "";
                        lbl_SSO.Top = checkBox_RememberMe_Lgn.Bottom + 25;
                    }
                    btnLogin_Lgn.Enabled = true;
                    // With the switch-account link showing, the login button lines up with
                    // lbl_SSO, the link goes 10 pixels below it and the picture 15 pixels below
                    // the link. Otherwise the button sits 10 pixels higher and the picture follows
                    // it. The final form height is 263 or 250 to match.
                    if (lblSwitchAcc.Visible)
                    {
                        btnLogin_Lgn.Top = lbl_SSO.Top;
                        lblSwitchAcc.Top = lbl_SSO.Bottom + 10;
                        pictureBox3.Top = lblSwitchAcc.Bottom + 15;
                    }
                    else
                    {
                        btnLogin_Lgn.Top = lbl_SSO.Top - 10;
                        pictureBox3.Top = btnLogin_Lgn.Bottom + 10;
                    }
                    lblNewSignup_Lgn.Top = pictureBox3.Bottom + 10;
                    this.Size =  lblSwitchAcc.Visible ? new System.Drawing.Size(375, 263) : new System.Drawing.Size(375, 250);

                }
                else if (g_strWindowType.Trim().ToLowerInvariant() == "PrivateKey".ToLowerInvariant())
                {
                   this.Size = new System.Drawing.Size(375, 395);
                }
                else if (g_strWindowType.Trim().ToLowerInvariant() == "WifiScreen1".ToLowerInvariant())
                {
                    // The connect button goes back to 25 pixels under the Wi-Fi password box, the
                    // panel ends 28 pixels below the button, and the "connecting" label and
                    // picture are hidden.
                    btnWifiConnect1_Lgn.Top = txtWifiPassword.Bottom + 25;
                    panel_WifiLogin1_Lgn.Height = btnWifiConnect1_Lgn.Bottom + 28;
                    this.Height = panel_WifiLogin1_Lgn.Bottom + 10;
                    lblWifiConnecting1_Lgn.Hide();
                    pictWifiConnecting1_Lgn.Hide();
                }
                else if (g_strWindowType.Trim().ToLowerInvariant() == "WifiScreen2".ToLowerInvariant())
                {
                    lblWifiConnecting2_Lgn.Hide();
                    pictWifiConnecting2_Lgn.Hide();
                    // When the password box is hidden, the connect button follows the network list
                    // instead, and the message label goes 5 pixels under the button rather than 15
                    // pixels under the password box.
                    if (txtWifiNetworkPassword.Visible)
                    {
                        btnWifiConnect2_Lgn.Top = txtWifiNetworkPassword.Bottom + 20;
                        lblMessage_Loginfrm.Location = new Point(txtWifiNetworkPassword.Left - 4, txtWifiNetworkPassword.Bottom + 15);

                    }
                    else
                    {
                        btnWifiConnect2_Lgn.Top = listBox_WifiList.Bottom + 20;
                        lblMessage_Loginfrm.Location = new Point(txtWifiNetworkPassword.Left - 4, btnWifiConnect2_Lgn.Bottom + 5);
                    }
                    this.Size = new System.Drawing.Size(375, 360);
                    btnWifiRefresh_Lgn.Top = btnWifiConnect2_Lgn.Top;
                    // The connecting label and picture sit 16 and 23 pixels below the button top.
                    // Height is set last, so the panel bottom plus 10 replaces the 360 set just
                    // above.
                    lblWifiConnecting2_Lgn.Top = btnWifiConnect2_Lgn.Top + 16;
                    pictWifiConnecting2_Lgn.Top = btnWifiConnect2_Lgn.Top + 23;
                    panel_WifiLogin2_Lgn.Height = btnWifiConnect2_Lgn.Bottom + 30;
                    this.Height = panel_WifiLogin2_Lgn.Bottom + 10;
                }
                // Clearing and hiding the label happens on every path that raises no exception,
                // whatever the screen type.
                lblMessage_Loginfrm.Text = "";
                lblMessage_Loginfrm.Visible = false;
            }
            catch (Exception e)
            {
                objUtil.Write_Trace("Error in Login.ResetSetWinSizes: " + e.Message);
            }
        }

        // Method to send err report
        private void lblSendErrReportClick()
        {
            try
            {
                // DoEvents processes pending window messages, so the hide takes effect on screen
                // before the lookup and the process start.
                Application.DoEvents();
                this.Hide();
                Application.DoEvents();
                GlobalOperation cSeeEVSGlobals = new GlobalOperation();
                int hwndmain = 0;
                String sDisplayExeName = "";
                hwndmain = FindWindow(null, UserDetails.strPrefWindow);
                sDisplayExeName = UserDetails.strTrayExeName;

                if (hwndmain == 0)
                {
                    if (File.Exists(cSeeEVSGlobals.sEXEPath + sDisplayExeName))
                    {
                        Application.DoEvents();
                        // On Windows, Path.DirectorySeparatorChar is a backslash, so the Replace
                        // leaves the path unchanged there.
                        Process.Start((cSeeEVSGlobals.sEXEPath + sDisplayExeName).Replace('\\', Path.DirectorySeparatorChar), "senderr");
                        Application.DoEvents();
                    }
                }
                else
                {
                    if (IsServiceRunning())
                    {
                        TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.STATUSRETRIEVAL, "WM_ERR_REP"));
                        // The window is brought forward only when the command was sent. A stopped
                        // service leaves focus where it was.
                        SetForegroundWindow(hwndmain);
                    }

                    Application.DoEvents();
                }
            }
            catch (Exception e)
            {
                objUtil.Write_Trace("Error in Login.lblSendErrReport_Click: " + e.Message);
                // The form is hidden on the error path too, so a failure does not leave it
                // showing.
                this.Hide();
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Asks the account server for the account page and opens the result in the browser. The
        /// server name and parameter resources are chosen from APP_ID, the application type and
        /// whether the user is an rsync user. The user name and password are URL-encoded into a
        /// form-encoded POST body.
        /// </summary>
        private void Click_AccountSettings(object ignored)
        {
            //get server url, port as per config
            GlobalOperation cSeeEVSGlobals = new GlobalOperation();
            String sHttpResponse = "";
            bool bUseProxy = false;
            String szDisplayMessage = "";
            String submitprm = string.Empty;
            try
            {
                if (APP_ID == "1")
                {
                    submitprm = ResourceDictionary.Resources.GetResource("TomcatServerName");
                }
                else
                {
                    submitprm = ResourceDictionary.Resources.GetResource("Server");
                }           
                String sParams = ResourceDictionary.Resources.GetResource("ServerParameters") + HttpUtility.UrlEncode(cSeeEVSGlobals.sUsername) + "&pwd=" + HttpUtility.UrlEncode(cSeeEVSGlobals.sPassword) + "&op_type=account";

                // Application types 3 and 4 read SERVERNAME from the user's profile file under the
                // common application folder. When that value is empty, the home link is opened and
                // the method returns. If the home link resource is also empty, the method goes on
                // with the default server.
                if (UserDetails.IDRIVEAPPLICATION == 3 || UserDetails.IDRIVEAPPLICATION == 4)
                {
                    objUtil.ReadUserProfile(cSeeEVSGlobals.sAppPath + IBCOMMON + "\\" + cSeeEVSGlobals.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "SERVERNAME", ref szDisplayMessage);
                    if (!string.IsNullOrEmpty(szDisplayMessage))
                    {
                        if (!UserDetails.GetUserDetailsObj().bIsRsyncUser)
                        {
                            // One specific configured host name is swapped for a fixed alternative
                            // host; any other value is used as it is. Rsync users always post to
                            // the fixed host, using the rsync parameter resource.
                            if (szDisplayMessage.ToLowerInvariant() == "www.elmera.com")
                            {
                                submitprm = "www5.elmera.com";
                            }
                            else
                            {
                                submitprm = szDisplayMessage;
                            }
                        }
                        else
                        {
                            submitprm = "www5.elmera.com";
                            sParams = ResourceDictionary.Resources.GetResource("ServerParametersrsync") + HttpUtility.UrlEncode(cSeeEVSGlobals.sUsername) + "&pwd=" + HttpUtility.UrlEncode(cSeeEVSGlobals.sPassword) + "&op_type=account";
                        }
                    }
                    else
                    {
                        if (ResourceDictionary.Resources.GetResource("HomeLink").Length > 0)
                        {
                            // The home link resource is used as a format string, so any {0}
                            // placeholder in it receives strCurLanguageCode.
                            Process.Start(String.Format(ResourceDictionary.Resources.GetResource("HomeLink"), strCurLanguageCode));
                            return;
                        }
                    }
                }

                bUseProxy = cSeeEVSGlobals.GetProxyStatus();
                HttpConnect objHttpConnect = new HttpConnect(LOCALPATH, FILEPATHNAME);
                // ExecutePost returns true when the request succeeded and puts the body in
                // sHttpResponse. A failed post opens the home link instead.
                if (objHttpConnect.ExecutePost(submitprm, sParams, "", bUseProxy, "POST", out sHttpResponse, "application/x-www-form-urlencoded"))
                {
                    // Only line breaks at the two ends are trimmed. The marker may appear anywhere
                    // in the body, and Replace removes every copy of it, so "SUCCESS:abc" leaves
                    // "abc" to append to the link.
                    sHttpResponse = sHttpResponse.Trim(new char[] { '\n', '\r' });
                    if (sHttpResponse.Contains("SUCCESS:"))
                    {
                        sHttpResponse = sHttpResponse.Replace("SUCCESS:", "");
                        if (!UserDetails.GetUserDetailsObj().bIsRsyncUser)
                        {
                            if (ResourceDictionary.Resources.GetResource("SuccessLink").Length > 0)
                            {
                                // A non-rsync user of application type 4 gets https, the server
                                // name, the link path and the response. Type 1 fills the link's
                                // {0} with the response and {1} with the language prefix. Any
                                // other type opens nothing on success.
                                if (UserDetails.IDRIVEAPPLICATION == 4)
                                {
                                    Process.Start("https://" + submitprm + ResourceDictionary.Resources.GetResource("SuccessLink") + sHttpResponse);
                                }
                                else if (UserDetails.IDRIVEAPPLICATION == 1)
                                {
                                    // The chosen language is split on '-' and its first part kept,
                                    // so "en-US" gives "en". An empty language string leaves no
                                    // parts, so the index throws and the catch traces the error.
                                    Process.Start(String.Format(ResourceDictionary.Resources.GetResource("SuccessLink"), sHttpResponse, IDComponent.Localization.LocalizationResourceManager.Instance.UserChosenLanguage.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0]));
                                }
                            }
                        }
                        else
                        {
                            if (ResourceDictionary.Resources.GetResource("SuccessLinkrsync").Length > 0)
                            {
                                Process.Start(ResourceDictionary.Resources.GetResource("SuccessLinkrsync") + sHttpResponse);
                            }
                        }
                    }
                    else
                    {
                        Process.Start(String.Format(ResourceDictionary.Resources.GetResource("HomeLink"), strCurLanguageCode));
                    }
                }
                else
                {
                    Process.Start(String.Format(ResourceDictionary.Resources.GetResource("HomeLink"), strCurLanguageCode));
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.Click_AccountSettings: " + ex.Message);
            }
        }
        #endregion
        /// <summary>
        /// Checks whether the service executable named by the SERVICEEXE resource is running. When
        /// it is not, HandleServiceStopped is raised if anything is subscribed, and the method
        /// returns false. An exception also returns false, but without raising the event.
        /// </summary>
        private bool IsServiceRunning()
        {
            try
            {
                if (!Util.IsExeRunning(ResourceDictionary.Resources.GetResource("SERVICEEXE"), false))
                {
                    if (this.HandleServiceStopped != null)
                    {
                        this.HandleServiceStopped.Invoke(this, new EventArgs());
                    }
                    return false;
                }
                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// Opens preferences. With no preferences window found, the tray executable is started with
        /// no argument if its file exists. With a window found, the service is checked through
        /// Util.IsServiceStopped. If it has stopped, HandleServiceStopped is raised and nothing is
        /// sent; otherwise the preferences command is sent and logged, and the window is brought
        /// forward.
        /// </summary>
        private void lblPreferencesClick()
        {
            try
            {
                this.Hide();
                GlobalOperation cSeeEVSGlobals = new GlobalOperation();
                int hwndmain = 0;
                String sDisplayExeName = "";
                hwndmain = FindWindow(null, UserDetails.strPrefWindow);
                sDisplayExeName = UserDetails.strTrayExeName;
                if (hwndmain == 0)
                {
                    if (File.Exists(cSeeEVSGlobals.sEXEPath + sDisplayExeName))
                    {
                        Process.Start((cSeeEVSGlobals.sEXEPath + sDisplayExeName).Replace('\\', Path.DirectorySeparatorChar));
                    }
                }
                else
                {
                    if (Util.IsServiceStopped())
                    {
                        if (this.HandleServiceStopped != null)
                        {
                            this.HandleServiceStopped.Invoke(this, new EventArgs());
                        }
                        return;
                    }
                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.VERIFYEMAIL, "WM_PREF"));
                    TCPServer.WriteLog("Preference Sent from mainui" + Environment.NewLine);
                    SetForegroundWindow(hwndmain);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.lblPreferences_Click: " + ex.Message);
            }
        }

        private void Login_VisibleChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fills the login boxes and keeps a copy of the user name in strPvtUserName, which the
        /// reactivation link in lblMessage_LinkClicked prefers over the text box. This overload
        /// always turns auto-login off.
        /// </summary>
        public void setLoginDetails(string strUserNameParam, string strPasswordParam, bool bRememberMe)
        {
            try
            {
                textBox_Username.Text = strUserNameParam;
                strPvtUserName = strUserNameParam;
                textBox_Password.Text = strPasswordParam;
                checkBox_RememberMe_Lgn.Checked = bRememberMe;
                bAutoLogin = false;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.setLoginDetails: " + ex.Message);
            }
        }

        /// <summary>
        /// Same as the three-argument overload, except that auto-login is set from the caller
        /// instead of cleared.
        /// </summary>
        public void setLoginDetails(string strUserNameParam, string strPasswordParam, bool bRememberMe, bool bAutoLoginParam)
        {
            try
            {
                textBox_Username.Text = strUserNameParam;
                strPvtUserName = strUserNameParam;
                textBox_Password.Text = strPasswordParam;
                checkBox_RememberMe_Lgn.Checked = bRememberMe;
                bAutoLogin = bAutoLoginParam;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.setLoginDetails: " + ex.Message);
            }
        }

        /// <summary>
        /// Moves focus to the user name box every time the form is activated, not only the first
        /// time.
        /// </summary>
        private void Login_Activated(object sender, EventArgs e)
        {
            try
            {
                textBox_Username.Focus();
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.Login_Activated: " + ex.Message);
            }
        }
        /// <summary>
        /// LinkClicked event handler of lblMessage_Loginfrm 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblMessage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                GlobalOperation cSeeEVSGlobals = new GlobalOperation();
                // The action depends on which localized phrase the message text contains. The
                // phrases are tested in order and the first match wins. With no preferences
                // window, the tray executable is started with the "proxytab" argument. With a
                // window, the proxy command is sent only while the service runs, but the window is
                // brought forward either way.
                if (lblMessage_Loginfrm.Text.Contains(LocalizationUtility.GetLocalizedMessage("MSG_PREF")) || lblMessage_Loginfrm.Text.Contains(LocalizationUtility.GetLocalizedMessage("MSG_CLICK_HERE")))
                {
                    int hwndmain = 0;
                    hwndmain = FindWindow(null, UserDetails.strPrefWindow);
                    if (hwndmain == 0)
                    {

                        Process.Start((cSeeEVSGlobals.sEXEPath + UserDetails.strTrayExeName).Replace('\\', Path.DirectorySeparatorChar), "proxytab");
                    }
                    else
                    {
                        if (IsServiceRunning())
                        {
                            TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.FILEPROCESS, "WM_PREF_PROXY"));
                        }
                        SetForegroundWindow(hwndmain);
                    }
                }
                else if (lblMessage_Loginfrm.Text.Contains(LocalizationUtility.GetLocalizedMessage("MSG_WWW_ID_COM")))
                {
                    Process.Start("http://www.brivedor.com/index.html");
                }
                else if (lblMessage_Loginfrm.Text.Contains(LocalizationUtility.GetLocalizedMessage("MSG_WWW_IB_COM")))
                {
                    Process.Start("http://www.elmera.com/index.html");
                }
                else if (lblMessage_Loginfrm.Text.Contains(LocalizationUtility.GetLocalizedMessage("MSG_CLICK")))
                {
                    Process.Start("http://www.brivedor.com/downloads/BriveDorSetup.exe");
                }
                else if (lblMessage_Loginfrm.Text.Contains(LocalizationUtility.GetLocalizedMessage("MSG_CONTACT")) && lblMessage_Loginfrm.Text.Contains(LocalizationUtility.GetLocalizedMessage("MSG_RE_ACTIVATE")))
                {
                    if (string.IsNullOrEmpty(strPvtUserName))
                    {
                        Process.Start(ResourceDictionary.Resources.GetResource("ReActivateLink") + this.textBox_Username.Text.Trim());
                    }
                    else
                    {
                        Process.Start(ResourceDictionary.Resources.GetResource("ReActivateLink") + strPvtUserName.Trim());
                    }
                }
                else if (lblMessage_Loginfrm.Text.Contains("http://10.10.10.254"))
                {
                    ExecuteWifiPassthrough();
                }
            }            
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.lblMessage_LinkClicked: " + ex.Message);
            }
        }
        /// <summary>
        /// Blocks the space key in the password box. A Ctrl+V whose clipboard text is longer than
        /// 255 characters is suppressed, a message is shown and the box is cleared. The limit
        /// applies to the clipboard length alone, not to that length added to text already in the
        /// box.
        /// </summary>
        private void textBox_Password_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Space) // Restricting "Space" character
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }

                // Restricting Password length is more than 255 characters
                if (e.Control && e.KeyCode == Keys.V) // Handle the keyboard event by analyzing the key strokes on keyboard
                {
                    if (System.Windows.Forms.Clipboard.ContainsText())
                    {
                        if (Clipboard.GetText().Length > 255)
                        {
                            e.Handled = true;
                            e.SuppressKeyPress = true;
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PWDCANTEXCEED255"), "");
                            textBox_Password.Text = "";
                        }
                    }
                }

                // KeyData must equal Control+A, so this matches only when Control and A are
                // pressed without other modifiers.
                if (e.Control && e.KeyData == (Keys.Control | Keys.A))// Handle "Ctrl + A" key strokes along with anyother key on keyboard
                {
                    textBox_Password.SelectAll();
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.textBox_Password_KeyDown: " + ex.Message);
            }
        }

        /// <summary>
        /// Pastes into the given box only when the clipboard text has 255 or fewer characters: 255
        /// is accepted and 256 is refused. The refusal message depends on the box's name:
        /// textBox_Password gets the password message, and any other box gets the private-key
        /// message.
        /// </summary>
        private void PasswordPaste(TextBox textbox)
        {
            try
            {
                if (System.Windows.Forms.Clipboard.ContainsText())
                {
                    if (Clipboard.GetText().Length <= 255)
                    {
                        // The text colour is set to black before pasting, so the pasted text does
                        // not take the colour of any placeholder styling.
                        textbox.ForeColor = System.Drawing.Color.Black;
                        textbox.Paste();
                    }
                    else
                    {
                        if (textbox.Name == "textBox_Password")
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PWDCANTEXCEED255"), "");
                        }
                        else
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYCANTEXCEED255"), "");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in PasswordPaste: " + ex.Message);
            }
        }

        /// <summary>
        /// Switches the form to the private-key screen at 375 by 395. The private-key option is
        /// selected and the default-key option is disabled, so the user must supply a key. The
        /// continue button's right edge lines up with the key box, 38 pixels below its top. The
        /// user name list is hidden and emptied.
        /// </summary>
        public void LoadPrivateKeyScreen()
        {
            try
            {
                    this.Size = new Size(375, 395);
                    textBox_PvtKeyCnf.Visible = false;
                    rbPrivateKey_Lgn.Enabled = true;
                    rbDefaultKey_Lgn.Enabled = false;
                    rbPrivateKey_Lgn.Checked = true;
                    btnContinue_Lgn.Location = new Point(textBox_PvtKey.Right - btnContinue_Lgn.Width, textBox_PvtKey.Top + 38);
                    panel_Login_Lgn.Visible = false;
                    panel_PrivateKey.Visible = true;
                    InitialPanelSettings("PrivateKey", "");
                    panel_DisConnect.Visible = false;
                    textBox_PvtKey.Focus();
                    panel_DisConnect.Visible = false;
                    panel_PrivateKey.Location = new Point(4, 35);
                cmbUserNames.Visible = false;
                cmbUserNames.Items.Clear();
                cmbUserNames.Text = "";
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.LoadPrivateKeyScreen: " + ex.Message);
            }
        }

        /// <summary>
        /// On the first key press the placeholder text is cleared and the colour set to black. The
        /// placeholder must match exactly, including case.
        /// </summary>
        private void textBox_PvtKeyCnf_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                textBox_PvtKeyCnf.ForeColor = Color.Black;
                Application.DoEvents();
                if (this.textBox_PvtKeyCnf.Text == "Confirm Encryption Key")
                {
                    textBox_PvtKeyCnf.Text = "";
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.textBox_PvtKeyCnf_KeyPress: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs a bandwidth test of the given type, lower-cased, and reports the result. It writes
        /// "0" to the test's terminate file through the open Main_UI form, so that form must be
        /// open or the call throws and the catch traces it. A result is reported only when it is
        /// not empty, is not the in-progress message and the user is logged in.
        /// </summary>
        private void SpeedTest(String sType)
        {
            string sMessage = "";
            lblBWTestProgress_Lgn.Visible = true;
            EVSGlobals cCMSEVSGlobals = new EVSGlobals();
            GlobalOperation cGOp = new GlobalOperation();
            Util objUtils = new Util(cGOp.sAppPath, cGOp.sEXEPath);
            String szData = "";
            try
            {
                Main_UI cMain_UI = (Main_UI)Application.OpenForms["Main_UI"];
                cMain_UI.WriteTerminateFile("BWTest_term.txt", "0");
                EVSBWTest cBWTest = new EVSBWTest();
                sMessage = cBWTest.cont_BWTest(sType.ToLowerInvariant());
                if (sMessage != "" && sMessage != LocalizationUtility.GetLocalizedMessage("MSG_BW_INPRGS") && UserDetails.GetUserDetailsObj().bLogedin)
                {
                    Application.DoEvents();
                    this.Hide();
                    Application.DoEvents();
                    // A key-verification failure shows the failure message and then reopens the
                    // private-key screen on a new Login form. The StatusKey value chooses the flag
                    // passed to it: "1", empty or null pass true, and "0" passes false. Any other
                    // value reopens nothing.
                    if (sMessage.ToLowerInvariant().LastIndexOf("encryption key verification has failed".ToLowerInvariant()) > 0)
                    {
                        Application.DoEvents();
                        Login loginfrm = new Login();
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"), "");
                        objUtils.ReadUserProfile(cGOp.sLogPath + Constants.IBCOMMON + "\\", Constants.IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref szData);
                        if (szData == "1" || szData == "" || szData == null)
                        {
                            cMain_UI.ShowPrivateKeyScreen(loginfrm, cGOp.sUsername, cGOp.sPassword, true, true);
                        }
                        else if (szData == "0")
                        {
                            cMain_UI.ShowPrivateKeyScreen(loginfrm, cGOp.sUsername, cGOp.sPassword, false, true);
                        }
                        Application.DoEvents();

                    }
                    else
                    {
                        Application.DoEvents();
                        // The logged-in flag is read again here, so a logout that happens while
                        // the form hides suppresses the message.
                        if (UserDetails.GetUserDetailsObj().bLogedin)
                        {
                            MessageBoxForm.Show(sMessage, "");
                            Application.DoEvents();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objUtils.Write_Trace("Error in Login.SpeedTest: " + ex.Message);
            }
            finally
            {
                // The progress label is hidden on every path, including an exception.
                lblBWTestProgress_Lgn.Visible = false;
            }
        }

        /// <summary>
        /// Toggles the upload and download rate labels on and off, with bBWTest tracking the state;
        /// rsync users are ignored. When shown, the upload label's left margin is set so its right
        /// edge lines up with the download label's. For example, a download right edge of 200 and
        /// an upload width of 80 give a margin of 120.
        /// </summary>
        private void pic_ShowBWClick()
        {
            try
            {
                if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    return;
                }
                if (!bBWTest)
                {
                    lblBWUpRate_Lgn.Visible = true;
                    lblBWDnRate_Lgn.Visible = true;
                    bBWTest = true;
                    lblBWUpRate_Lgn.Margin = new Padding(lblBWDnRate_Lgn.Right - lblBWUpRate_Lgn.Width, 0, 0, 0);
                }
                else
                {
                    lblBWUpRate_Lgn.Visible = false;
                    lblBWDnRate_Lgn.Visible = false;
                    bBWTest = false;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.pic_ShowBW_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// Any change of the default-key option empties both key boxes. The boxes are disabled
        /// while the default key is selected and enabled otherwise.
        /// </summary>
        private void rbDefaultKey_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                textBox_PvtKey.Text = "";
                textBox_PvtKeyCnf.Text = "";
                if (rbDefaultKey_Lgn.Checked)
                {
                    this.textBox_PvtKey.Enabled = false;
                    this.textBox_PvtKeyCnf.Enabled = false;
                }
                else
                {
                    this.textBox_PvtKey.Enabled = true;
                    this.textBox_PvtKeyCnf.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.rbDefaultKey_CheckedChanged: " + ex.Message);
            }
        }

        /// <summary>
        /// Mirrors rbDefaultKey_CheckedChanged: both key boxes are emptied, then enabled only while
        /// the private key is selected.
        /// </summary>
        private void rbPrivateKey_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                textBox_PvtKey.Text = "";
                textBox_PvtKeyCnf.Text = "";
                if (rbPrivateKey_Lgn.Checked)
                {
                    this.textBox_PvtKey.Enabled = true;
                    this.textBox_PvtKeyCnf.Enabled = true;

                }
                else
                {
                    this.textBox_PvtKey.Enabled = false;
                    this.textBox_PvtKeyCnf.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.rbPrivateKey_CheckedChanged: " + ex.Message);
            }
        }

        /// <summary>
        /// The tooltip text is fetched again on each hover, so it follows the current localization.
        /// </summary>
        private void checkBox_RememberMe_MouseHover(object sender, EventArgs e)
        {
            try
            {
                toolTips.SetToolTip(checkBox_RememberMe_Lgn, ToolTips.GetLocalizationString("TT_REMEMBER"));

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.checkBox_RememberMe_MouseHover: " + ex.Message);
            }
        }

        private void pict_close_MouseHover(object sender, EventArgs e)
        {
            try
            {
                toolTips.SetToolTip(pict_close, ToolTips.GetLocalizationString("TT_CLOSE"));

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.pict_close_MouseHover: " + ex.Message);
            }
        }

        /// <summary>
        /// The test uses KeyCode, so Ctrl+A also selects all when other modifiers such as Shift are
        /// held. The password box instead requires exactly Control+A.
        /// </summary>
        private void textBox_Username_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control && e.KeyCode == Keys.A)
                {
                    textBox_Username.SelectAll();
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.textBox_Username_KeyDown: " + ex.Message);
            }
        }

        /// <summary>
        /// The three label handlers give link-style labels a lighter blue on hover, the normal blue
        /// on leave and a darker blue while the mouse is down. A sender that is not a Label fails
        /// the cast, and the catch traces it.
        /// </summary>
        private void Labels_MouseHover(object sender, EventArgs e)
        {
            try
            {
                ((System.Windows.Forms.Label)sender).ForeColor = System.Drawing.Color.FromArgb(106, 159, 197);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.Labels_MouseHover: " + ex.Message);
            }
        }

        private void Labels_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                ((System.Windows.Forms.Label)sender).ForeColor = System.Drawing.Color.FromArgb(0, 113, 188);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.Labels_MouseLeave: " + ex.Message);
            }
        }

        private void Labels_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ((System.Windows.Forms.Label)sender).ForeColor = System.Drawing.Color.FromArgb(0, 66, 109);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.Labels_MouseDown: " + ex.Message);
            }
        }

    }
}
