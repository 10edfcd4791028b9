/*
 * Runs the Wi-Fi pass-through and single-sign-on parts of the login window. The Wi-Fi connect
 * handler reads the stored user name and SSO flag from profile files. It authenticates the device
 * once and then the selected network. On success it runs the normal login with the login controls
 * locked, restores them in a finally block, and only then joins the network. Picking a network
 * shows or hides its password box and resizes the panel and form to fit. DefaultLoginSettings and
 * the SSO edit handlers switch between the plain and SSO layouts, asking for confirmation before a
 * locked SSO user is replaced.
 */
using System;
using System.Windows.Forms;
using UserControls;
using UserControls.Utility;
using IDComponent.Utility;
using IDComponent.AppResource;
using IDComponent.Wifi;

namespace Client.Forms
{
    public partial class Login : Form
    {
        private void btnWifiConnect2_Lgn_Click(object sender, EventArgs e)
        {
            string displayName = string.Empty;

            Client.Utility.GlobalOperation globalOp = new Client.Utility.GlobalOperation();

            // The user name is read first because the folder holding the SSO flag is built from
            // it.
            objUtil.ReadUserProfile(globalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE,
                  "UserName", ref displayName);
            objUtil.ReadUserProfile(globalOp.sAppPath + IBCOMMON + "\\" + displayName + "\\", IBWINSERVERINI,
                ELMERAIDRIVE, "ISSSOACCOUNT", ref IsItSSO);
            // A typed user name takes priority and an empty box falls back to the stored profile
            // name. Both values are captured now and written back after pictDisconnect_MouseUp
            // runs, so the login uses them whatever that handler does to the fields.
            string sTempUser = textBox_Username.Text == "" ? displayName : textBox_Username.Text;
            string sTempPass = textBox_Password.Text;

            try
            {
                ResetSetWinSizes();

                lblWifiConnecting2_Lgn.Show();
                pictWifiConnecting2_Lgn.Show();

                // Device authentication runs only until a connect attempt gets past the login. The
                // flag is set true after that and reset on authentication failure, so later clicks
                // go straight to network authentication.
                if (!bWifiPassthroughSuccess)
                {
                    objWifiPass.AuthenticateWifiDevice(txtWifiUsername.Text, txtWifiPassword.Text);
                }

                // With nothing selected this is null and the next line throws. The catch below
                // then traces the error and hides the connecting label and picture.
                WifiSSIDDetails wifiSSIDDetails = (WifiSSIDDetails)listBox_WifiList.SelectedValue;

                // A non-empty result is treated as the local IP the device was mapped to. Null or
                // empty means the network rejected the credentials.
                string sAuthenticateWifi = objWifiPass.AuthenticateWifiNetwork(wifiSSIDDetails.SSID, wifiSSIDDetails.MACID, txtWifiNetworkPassword.Text.Trim());

                if (!string.IsNullOrEmpty(sAuthenticateWifi))
                {
                    objUtil.Write_Trace("Device is mapped to local IP: " + sAuthenticateWifi);

                    // A synthetic left-button click at position 0,0 with a null sender drives the
                    // disconnect handler's mouse-up logic as if the user had clicked it.
                    MouseEventArgs evnt = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
                    pictDisconnect_MouseUp(null, evnt);

                    textBox_Username.Text = sTempUser;
                    textBox_Password.Text = sTempPass;

                    // The source defaults to the login button. Only an IsItSSO value of exactly
                    // "1" selects SSO; any other value, including empty, keeps the normal path.
                    // Each branch disables its own login controls so another login can't start
                    // while Login_Click runs.
                    LoginSource LGS = LoginSource.FROM_LOGIN_BUTTON;
                    if (IsItSSO == "1")
                    {
                        LGS = LoginSource.FROM_SSO_LOGIN;
                        sso_UserName.Enabled = false;
                        normalLogin.Enabled = false;
                        ssoLoginBtn.Visible = false;
                        ssoSignup.Enabled = false;
                        pictureBox4.Top = normalLogin.Bottom + 18;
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
                        pictureBox3.Top = lbl_SSO.Visible ? lbl_SSO.Bottom + 15 : lbl_SSO.Bottom + 18;
                        lblNewSignup_Lgn.Top = pictureBox3.Bottom + 15;
                        bAutoLogin = false;
                    }
                    // The finally re-enables the controls whether Login_Click returns or throws.
                    // An exception still reaches the outer catch, which skips setting the flag and
                    // joining the network.
                    checkBox_RememberMe_Lgn.Enabled = false;
                    try
                    {
                        Login_Click(LGS);
                    }
                    finally
                    {
                        checkBox_RememberMe_Lgn.Enabled = true;
                        if (IsItSSO == "1")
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
                            // The SSO label is re-enabled only when APP_ID is "1", the same rule
                            // DefaultLoginSettings uses for its visibility.
                            lbl_SSO.Enabled = APP_ID == "1";
                        }
                    }
                    // The flag is set before joining the network, so if
                    // ConnectToSelectedWifiNetwork throws, the next click still skips device
                    // authentication.
                    bWifiPassthroughSuccess = true;
                    objWifiPass.ConnectToSelectedWifiNetwork(wifiSSIDDetails.SSID, txtWifiNetworkPassword.Text.Trim());
                }
                else
                {
                    lblMessage_Loginfrm.Text=  "Authentication failed.";

                    // An empty link area keeps the failure text from showing as a link.
                    lblMessage_Loginfrm.LinkArea = new LinkArea(0, 0);
                    lblMessage_Loginfrm.Show();

                    SetWinSizeProper();
                    bWifiPassthroughSuccess = false;
                }
                // This hides the progress indicators on both branches; the catch hides them on the
                // exception path.
                lblWifiConnecting2_Lgn.Hide();
                pictWifiConnecting2_Lgn.Hide();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("btnWifiConnect2_Lgn_Click: " + ex.Message);
                lblWifiConnecting2_Lgn.Hide();
                pictWifiConnecting2_Lgn.Hide();
            }
        }

        private void btnWifiRefresh_Lgn_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from the refresh is discarded without a trace.
                RefreshWifiList();
            }
            catch { }
        }

        private void listBox_WifiList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowWiFiPasswordtextbox();
        }

        private void ShowWiFiPasswordtextbox()
        {
            try
            {
                // A null selection, or a value that isn't WifiSSIDDetails, throws here. The empty
                // catch then leaves the layout as it was.
                if (((WifiSSIDDetails)listBox_WifiList.SelectedValue).IsSecurityEnabled)
                {
                    lblWifiPassword2_Lgn.Visible = txtWifiNetworkPassword.Visible = true;
                    // With a password box, both buttons sit 20 px below it; without one, 25 px
                    // below the list. The panel then ends 30 px past the connect button and the
                    // form 10 px past the panel.
                    btnWifiRefresh_Lgn.Top = btnWifiConnect2_Lgn.Top = txtWifiNetworkPassword.Bottom + 20;
                    txtWifiNetworkPassword.Focus();
                }
                else
                {
                    lblWifiPassword2_Lgn.Visible = txtWifiNetworkPassword.Visible = false;
                    btnWifiRefresh_Lgn.Top = btnWifiConnect2_Lgn.Top = listBox_WifiList.Bottom + 25;
                }

                lblMessage_Loginfrm.Hide();
                panel_WifiLogin2_Lgn.Height = btnWifiConnect2_Lgn.Bottom + 30;
                Height = panel_WifiLogin2_Lgn.Bottom + 10;
            }
            catch { }
        }

        public bool IsOSismorethanVista()
        {
            try
            {
                // The full version is compared, so 6.0 gives false and 6.1, 10.0 and later true.
                if (Environment.OSVersion.Version >= new Version(6, 1)) return true;
                return false;
            }
            catch (Exception ex)
            {
                // Any failure in the check is traced and reported as false.
                objUtil.Write_Trace("IsOSismorethanVista: " + ex.Message);
                return false;
            }
        }

        private void btn_downloadnet45_Click(object sender, EventArgs e)
        {
            try
            {
                // A Tag of "1" opens the fixed framework download page. Any other value opens an
                // update page chosen from the application name.
                if (btn_downloadnet45.Tag.ToString() == "1")
                {
                    System.Diagnostics.Process.Start("https://www.microsoft.com/en-in/download/details.aspx?id=30653");

                }
                else
                {
                    bool isCustomBuild = Util.IsCustomBuildSetup;
                    string AppToCheck = string.Empty;
                    // The resource app name is used unless the product is co-branded. In that case
                    // the product name with spaces removed replaces it.
                    if (ResourceDictionary.Resources.GetResource("SAppName").Length > 0)
                        AppToCheck = ResourceDictionary.Resources.GetResource("SAppName");

                    if (Util.IsCoBrandProduct)
                        AppToCheck = Util.ProductName.Replace(" ", ""); //Handling CoBranding

                    // Names are compared in lowercase. Two known names pass a fixed argument into
                    // the CheckForUpdateLink format, and one of them uses CheckForUpdateLinkCustom
                    // for custom builds. Co-brand products append their setup file name to a
                    // separate link and open nothing if that link is empty. Any other name is
                    // substituted into CheckForUpdateLink.
                    if (AppToCheck.ToLowerInvariant() == "idriveforwinevs")
                        System.Diagnostics.Process.Start(string.Format(ResourceDictionary.Resources.GetResource("CheckForUpdateLink"), "BriveDorWin"));
                    else if (AppToCheck.ToLowerInvariant() == "braberix")
                    {
                        if (isCustomBuild)
                            System.Diagnostics.Process.Start(ResourceDictionary.Resources.GetResource("CheckForUpdateLinkCustom"));
                        else
                            System.Diagnostics.Process.Start(string.Format(ResourceDictionary.Resources.GetResource("CheckForUpdateLink"), "ElmeRa"));
                    }
                    else if (Util.IsCoBrandProduct)
                    {
                        string SetupFileName = Util.GetCoBrandSetupName(AppToCheck);
                        if (ResourceDictionary.Resources.GetResource("CheckForUpdateLinkCoBrand").Length > 0)
                            System.Diagnostics.Process.Start(ResourceDictionary.Resources.GetResource("CheckForUpdateLinkCoBrand") + SetupFileName);
                    }
                    else
                        System.Diagnostics.Process.Start(string.Format(ResourceDictionary.Resources.GetResource("CheckForUpdateLink"), AppToCheck));
                }

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("IsOSismorethanVista: " + ex.Message);
            }
        }

        private void pict_close_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Restores the plain user-name and password layout. Enter now triggers the login button.
        /// The remember-me box is moved into the login panel, 10 px below the password box, so it
        /// shows with that panel. The login panel takes the SSO panel's position, and the window is
        /// fixed at 375 by 255.
        /// </summary>
        private void DefaultLoginSettings()
        {
            AcceptButton = btnLogin_Lgn;
            IsDisconnected = false;
            /*---- show username edit box, hide username combobox -----*/
            textBox_Username.Enabled = true;
            textBox_Username.Visible = true;
            textBox_Username.Text = "";
            textBox_Password.Text = "";
            cmbUserNames.Items.Clear();
            cmbUserNames.Visible = false;
            currentLoginSource = LoginSource.FROM_LOGIN_BUTTON;
            lblMessage_Loginfrm.Text = "";
            checkBox_RememberMe_Lgn.Parent = panel_Login_Lgn;
            checkBox_RememberMe_Lgn.Location = new System.Drawing.Point(textBox_Password.Left, textBox_Password.Bottom + 10);
            panel_Login_Lgn.Location = ssoPanel.Location;
            ssoPanel.Hide();
            panel_Login_Lgn.Show();
            g_strWindowType = "Login".ToLowerInvariant();
            lbl_SSO.Visible = APP_ID == "1";
            lblSwitchAcc.Visible = false;

            this.Size = new System.Drawing.Size(375, 255);
            pictureBox3.Top = lbl_SSO.Bottom + 19;
            lblNewSignup_Lgn.Top = pictureBox3.Bottom + 15;

            btnLogin_Lgn.Enabled = true;
        }

        private void lbl_SSO_MouseUp(object sender, MouseEventArgs e)
        {
            // The source is switched before SSOLoginSettings runs, so it already reads SSO during
            // that call.
            currentLoginSource = LoginSource.FROM_SSO_LOGIN;
            SSOLoginSettings();
        }

        #region Label Click
        private void normalLogin_MouseUp(object sender, MouseEventArgs e)
        {
            // An enabled SSO user box means no SSO user is locked in, so the switch happens
            // without asking. Otherwise only a Yes answer switches, and any other answer keeps the
            // SSO layout.
            if (sso_UserName.Enabled)
            {
                DefaultLoginSettings();
                
                return;
            }
            else
            {
                MessageBoxForm MessageBox = new MessageBoxForm();
                MessageBox.SetMessage(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_USER_SWITCH_WARNING"), Util.ProductName), "YesNo");
                if (MessageBox.ShowDialog() == DialogResult.Yes)
                {
                    // show username edit box, hide username combobox 
                    DefaultLoginSettings();
                }
            }
        }

        private void sso_UsernameKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Ctrl+A selects the whole SSO user name; other keys are left untouched.
                if (e.Control && e.KeyCode == Keys.A)
                {
                    this.sso_UserName.SelectAll();
                }
                return;
            }
            catch (Exception ex)
            {
                this.objUtil.Write_Trace("Error in Login.textBox_Username_KeyDown: " + ex.Message);
                return;
            }
        }

        #endregion
        /// <summary>
        /// The tooltip is set again on each hover, along with the hover image.
        /// </summary>
        private void edit_SSOUser_MouseHover(object sender, EventArgs e)
        {
            edit_SSOUser.Image = Backup.Properties.Resources.edit_hvr;
            toolTips.SetToolTip(edit_SSOUser, "Login to a different SSO account");
        }

        private void edit_SSOUser_MouseLeave(object sender, EventArgs e)
        {
            edit_SSOUser.Image = Backup.Properties.Resources.edit_default;
        }

        /// <summary>
        /// Mouse-down runs the same confirmation as this handler. After Yes, the box is enabled,
        /// cleared and focused and the edit icon hidden, so the enabled check finds nothing left to
        /// confirm.
        /// </summary>
        private void edit_SSOUser_MouseUp(object sender, MouseEventArgs e)
        {
            edit_SSOUser.Image = Backup.Properties.Resources.edit_hvr;
            if (!sso_UserName.Enabled)
            {
                MessageBoxForm MessageBox = new MessageBoxForm();
                MessageBox.SetMessage(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_USER_SWITCH_WARNING"), Util.ProductName), "YesNo");
                if (MessageBox.ShowDialog() == DialogResult.Yes)
                {
                    sso_UserName.Enabled = true;
                    sso_UserName.Text = "";
                    sso_UserName.Focus();
                    edit_SSOUser.Visible = false;
                }
            }
        }

        private void edit_SSOUser_MouseDown(object sender, MouseEventArgs e)
        {
            edit_SSOUser.Image = Backup.Properties.Resources.edit_click;
            if (!sso_UserName.Enabled)
            {
                MessageBoxForm MessageBox = new MessageBoxForm();
                MessageBox.SetMessage(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_USER_SWITCH_WARNING"), Util.ProductName), "YesNo");
                if (MessageBox.ShowDialog() == DialogResult.Yes)
                {
                    sso_UserName.Enabled = true;
                    sso_UserName.Text = "";
                    sso_UserName.Focus();
                    edit_SSOUser.Visible = false;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal; when disposing is false,
            // only the base cleanup runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
