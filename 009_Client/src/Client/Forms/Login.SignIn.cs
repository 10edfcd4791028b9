/*
 * Runs the Login form's sign-in flow: it checks the input, connects to the server, looks up the
 * account's private-key state, can run a browser-based SSO handshake, and then switches panels.
 * Login_Click is the entry point. It calls CheckLoginData and then ConnectServer. On failure it
 * turns the server's result text into an account chooser and an error label with a link. On
 * success the return code of SetGetPvtKey decides between finishing sign-in and showing the
 * private-key panel, and each of those paths first passes through IsOTPVerificationDone.
 * CheckSSOAccount opens a token URL and blocks on an AutoResetEvent that CheckStatus sets from a
 * threading timer; the two share the strServer, outResponse and currentTime fields. Results pass
 * between methods through form fields such as secretPwd, m_ContLogin_Error, strPvtUserName and
 * currentLoginSource.
 */
using System;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Management;
using System.Threading;

using Microsoft.Win32;

using UserControls.Utility;
using IDComponent.Connect;
using IDComponent.TCP;
using LocalizationUtility = UserControls.Utility.LocalizationUtility;
using Util = IDComponent.Utility.Util;

using Client.Utility;
using Newtonsoft.Json;
using CsharpAes;



namespace Client.Forms
{
    public partial class Login : Form
    {
        #region Private Constant Property
        /// <summary>
        /// Mouse-move handler that puts the cursor back to the default arrow, for example after
        /// Login_Click has set the wait cursor. Any failure is only written to the trace.
        /// </summary>
        private void MouseMove_DefaultCursor(object sender, MouseEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.MouseMove_DefaultCursor: " + ex.Message);
            }

        }

        /// <summary>
        /// Returns a code that Login_Click branches on. 0 means a key was read, or the status was
        /// not recognised, or an exception occurred. 1 means the key is missing or decrypts to
        /// empty. 2 means the key is not set. 3 means the default key. 4 means the key is not set
        /// and SUBACC_ENC_FLAG is "y". strPvtKey holds a decrypted key only after a PRIVATE read
        /// succeeds. As a side effect the method also writes the user name and password into the
        /// form's text boxes.
        /// </summary>
        public int SetGetPvtKey(string strUserName, string strPassword, Util objUtil, ref string strPvtKey)
        {
            string strKeyType = string.Empty;
            string strKeyStatus = string.Empty;
            // Cleared first, so every early return leaves the ref value empty unless a key was
            // actually read.
            strPvtKey = string.Empty;

            try
            {
                Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();

                // A blank or whitespace-only user name or password gives 1 before any profile file
                // is read. A null argument throws here, and the catch below turns that into 0.
                if (strUserName.Trim() == string.Empty || strPassword.Trim() == string.Empty)
                {
                    return 1;
                }

                // An entry containing '@' is left as typed. Otherwise the box shows the account
                // name that was passed in.
                if (!(textBox_Username.Text.Contains('@')))
                {
                    textBox_Username.Text = strUserName;
                }

                textBox_Password.Text = strPassword;


                // The per-user profile folder is sLogPath + IBCOMMON + "\\" + user name + "\\".
                // KEYSTATUS is trimmed and compared without regard to case, so " set " matches.
                objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE,
                                     "KEYSTATUS", ref strKeyStatus);
                if ((strKeyStatus.Trim().ToLowerInvariant() == "SET".ToLowerInvariant()))
                {
                   
                    objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE,
                                          "KEYTYPE", ref strKeyType);

                    if (strKeyType.Trim().ToLowerInvariant() == "PRIVATE".Trim().ToLowerInvariant())
                    {
                        // For the PRIVATE key type, the PVT_KEY file in the same per-user folder
                        // is tried first.
                        if ((File.Exists(GlobalOp.sLogPath + IBCOMMON + "\\" + strUserName + "\\" + PVT_KEY) == true))
                        {
                            objUtil.Read_File(GlobalOp.sLogPath + IBCOMMON + "\\" + strUserName + "\\", PVT_KEY, ref strPvtKey);
                            // The stored key is encrypted. A result that decrypts to an empty
                            // string counts as missing and gives 1, so the caller asks for the
                            // key.
                            strPvtKey = Util.DecryptPwd(strPvtKey);
                            if (strPvtKey == "")
                            {
                                return 1;
                            }
                        }
                        else
                        {
                            object objAccountSetting = null;
                            strPvtKey = "";
                            // Registry fallback: a value named user name + "encw" under
                            // Software\IDREGPATH, read from HKEY_CURRENT_USER first and from
                            // HKEY_LOCAL_MACHINE only if that gives null.
                            objAccountSetting = Util.ReadFromRegistry("HKEY_CURRENT_USER", "Software\\" + IDREGPATH, strUserName.Trim() + "encw");

                            if (objAccountSetting == null)
                                objAccountSetting = Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", @"SOFTWARE\" + IDREGPATH, strUserName.Trim() + "encw");

                            if (objAccountSetting != null)
                            {
                                strPvtKey = objAccountSetting.ToString();
                                strPvtKey = Util.DecryptPwd(strPvtKey);
                                objAccountSetting = null;
                                if (strPvtKey == "")
                                {
                                    return 1;
                                }
                            }
                            else
                            {
                                // With neither the key file nor a registry value, 1 makes
                                // Login_Click open the private-key entry panel.
                                return 1;
                            }
                        }

                    }
                    else if (strKeyType.Trim().ToLowerInvariant() == "DEFAULT".ToLowerInvariant())
                    {
                        // DEFAULT gives 3, and Login_Click then signs in with "DEFAULTACCOUNT" in
                        // place of a key path.
                        return 3;
                    }

                }
                else if (strKeyStatus.Trim().ToLowerInvariant() == "NOT SET".ToLowerInvariant())
                {
                    string remotelyDeleted = string.Empty;
                    // For NOT SET, SUBACC_ENC_FLAG equal to "y" in any case (not trimmed) gives 4,
                    // which opens the "ForcePrivateKey" panel. Any other value gives 2.
                    objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE,
                                      "SUBACC_ENC_FLAG", ref remotelyDeleted);
                    if (remotelyDeleted.ToLowerInvariant() == "y")
                    {
                        return 4;
                    }
                    else
                    {
                        return 2;
                    }
                }
                // Reached after a successful PRIVATE read, when KEYSTATUS is SET but KEYTYPE is
                // neither PRIVATE nor DEFAULT, and when KEYSTATUS matches neither SET nor NOT SET.
                return 0;

            }
            catch (Exception ex)
            {
                // An exception also gives 0, which Login_Click treats like a key that is ready, so
                // sign-in continues.
                objUtil.Write_Trace("Error in Login.SetGetPvtKey: " + ex.Message);
                return 0;
            }
        }


        /// <summary>
        /// Checks whichever panel is active. On a failed check it shows a localized message in
        /// lblMessage_Loginfrm, resizes the window, focuses the field at fault and returns false.
        /// An exception also gives false, which stops Login_Click.
        /// </summary>
        private bool CheckLoginData()
        {

            try
            {

                // The SSO check applies when the SSO panel is visible or the last attempt came
                // from SSO. In that case only the SSO user name is required and no password is
                // checked.
                if (ssoPanel.Visible || currentLoginSource == LoginSource.FROM_SSO_LOGIN)
                {
                    if (String.IsNullOrEmpty(sso_UserName.Text))
                    {
                        lblMessage_Loginfrm.Text = String.Format(LocalizationUtility.GetLocalizedMessage("MSG_ENTER_UNAME_EMAIL"), Util.ProductName, IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Server"));
                        // Turns the localized "Server" word into a link of fixed length 15 from
                        // where it is found. The test i > 0 excludes both not found (-1) and a
                        // match at index 0. For example, an index of 40 links characters 40
                        // through 54.
                        int i = lblMessage_Loginfrm.Text.IndexOf(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Server"));
                        if (i > 0 && i <= lblMessage_Loginfrm.Text.Length)
                        {
                            lblMessage_Loginfrm.LinkArea = new LinkArea(i, 15);
                        }
                        // The label is moved into ssoPanel so the message shows on the SSO panel
                        // rather than on the hidden login panel.
                        lblMessage_Loginfrm.Parent = this.ssoPanel;
                        lblMessage_Loginfrm.Visible = true;
                        SetWinSizeProper();
                        sso_UserName.Focus();
                        return false;
                    }

                    return true;
                }

                // A user name made only of spaces counts as empty because of Trim.
                if (textBox_Username.Text.Trim() == "")
                {
                    if (Util.IsCoBrandProduct)
                    {
                        lblMessage_Loginfrm.Text = String.Format(LocalizationUtility.GetLocalizedMessage("MSG_ENTER_UNAME_EMAIL_COBRAND"), Util.ProductName);
                        // The co-brand message has no link, and LinkArea(0, 0) clears any link
                        // left by an earlier message.
                        lblMessage_Loginfrm.LinkArea = new LinkArea(0, 0);
                    }
                    else
                    {
                        lblMessage_Loginfrm.Text = String.Format(LocalizationUtility.GetLocalizedMessage("MSG_ENTER_UNAME_EMAIL"), Util.ProductName, IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Server"));
                        int i = lblMessage_Loginfrm.Text.IndexOf(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Server"));
                        if (i > 0 && i <= lblMessage_Loginfrm.Text.Length)
                        {
                            lblMessage_Loginfrm.LinkArea = new LinkArea(i, 15);
                        }
                    }
                    lblMessage_Loginfrm.Visible = true;
                    SetWinSizeProper();
                    textBox_Username.Focus();
                    return false;
                }

                // The password is checked only after the user name passes, so only one message
                // appears at a time.
                if (textBox_Password.Text.Trim() == "")
                {
                    lblMessage_Loginfrm.Text = LocalizationUtility.GetLocalizedMessage("MSG_ENTER_PWD");
                    lblMessage_Loginfrm.LinkArea = new LinkArea(0, 0);
                    lblMessage_Loginfrm.Visible = true;
                    SetWinSizeProper();
                    // The box is enabled before Focus because a disabled control cannot take
                    // focus.
                    textBox_Password.Enabled = true;
                    textBox_Password.Focus();
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.CheckLoginData: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs a browser-based SSO handshake. It asks the server for a token URL, opens that URL,
        /// then polls until a secret, an error code or the two-minute limit ends the wait. status
        /// becomes true only when a non-empty secret arrives, and secretPwd then holds it. If the
        /// final poll reply is empty, status is left as the caller passed it. The calling thread is
        /// blocked for the whole handshake.
        /// </summary>
        private void CheckSSOAccount(string strEmailOrUserName, ref bool status)
        {
            try
            {
                // Cleared so that a secret from an earlier attempt cannot carry over.
                secretPwd = "";
                string strParameters = String.Empty;
                string strOut = String.Empty;
                bool strHttps = false;
                HttpConnect httpObj = new HttpConnect(LOCALPATH, FILEPATHNAME);
                // strServer is a shared field. It is overwritten here and then replaced by the
                // token URL, which CheckStatus polls.
                strServer = "www.sso-service.example";
                // The query carries the user name and an "auth" value (the same name encrypted by
                // Encrypt128 and Base64-encoded). Both are URL-encoded because Base64 can contain
                // '+', '/' and '='.
                strParameters = "/sso/token?username=" + System.Web.HttpUtility.UrlEncode(sso_UserName.Text.Trim()) +
                                     "&auth=" + System.Web.HttpUtility.UrlEncode(Encrypt128(sso_UserName.Text.Trim(), "YOUR_AES_KEY_16B", "YOUR_AES_IV_16B_")) +
                                     "&from=desktop";

                bool result = httpObj.ExecutePost(strServer, strParameters, "", strHttps, "GET", out strOut, "application/x-www-form-urlencoded");
                if (!result)
                {
                    // A failed request that returned a body has its JSON "message" copied into
                    // m_ContLogin_Error for display.
                    if (strOut != "")
                    {
                        CheckForError(strOut);
                    }
                    objUtil.Write_Trace("[result1] : Empty or Error");
                    status = false;
                }
                else
                {
                    // Leading and trailing CR/LF characters are removed before the JSON is parsed.
                    strOut = strOut.Trim(new char[] { '\n', '\r' });
                    // The "token_url" found under "result" becomes both the browser target and the
                    // address that CheckStatus polls.
                    strServer = Util.GetJsonAttribValue("result","token_url",strOut);
                    if (!string.IsNullOrEmpty(strServer))
                    {
                        objUtil.Write_Trace("[result1] : " + Util.EncryptContent(strServer));
                        // The URL is handed to the shell, which opens it in the default handler.
                        // The 3-second pause gives the page time to start before polling begins.
                        System.Diagnostics.Process.Start(strServer);
                        System.Threading.Thread.Sleep(3000);
                        // Marks the start of the polling window. CheckStatus ends the wait on the
                        // first tick at least two minutes after this time.
                        currentTime = DateTime.Now;

                        var threadEvent = new System.Threading.AutoResetEvent(false);
                        // The timer fires CheckStatus at once (due time 0) and then every 5000 ms
                        // on a thread-pool thread. WaitOne blocks until a callback sets the event,
                        // and Dispose then stops further ticks.
                        var timer = new System.Threading.Timer(CheckStatus, threadEvent, 0, 5000);
                        threadEvent.WaitOne();
                        timer.Dispose();

                        // A 1.5-second pause before outResponse is read. That field was written by
                        // the last timer callback.
                        Thread.Sleep(1500);
                        if (!string.IsNullOrEmpty(outResponse))
                        {
                            // The secret is read from "result"/"secret". An empty value sends the
                            // reply through CheckForError and makes status false.
                            secretPwd = Util.GetJsonAttribValue("result","secret",outResponse);
                            if (secretPwd == "")
                            {
                                CheckForError(outResponse);
                                status = false;
                            }
                            else
                            {
                                objUtil.Write_Trace("[pass] : Secret received");
                                status = true;
                            }
                        }
                        else
                        {
                            objUtil.Write_Trace("[pass] : Response empty");
                        }
                        // The window type returns to lower-case "login" whenever a token URL was
                        // obtained, whatever the outcome.
                        g_strWindowType = "Login".ToLowerInvariant();
                        
                    }
                    else
                    {
                        // The request succeeded but no token_url was found, so the server's
                        // message, if any, is kept and the attempt fails.
                        CheckForError(strOut);
                        status = false;
                        objUtil.Write_Trace("[result1] : Value empty");
                    }
                }

            }
            catch(Exception ex)
            {
                // The whole exception, including its stack, goes to the trace, and the attempt is
                // marked as failed.
                objUtil.Write_Trace("[SSO] : Exception thrown, \n " + ex);
                status = false;
            }
        }

        /// <summary>
        /// Uses the UTF-8 bytes of Password as the key and of Iv as the IV for SimpleAes, and
        /// returns the ciphertext as Base64. A 16-character ASCII string gives 16 bytes, which is
        /// the AES-128 key and block size.
        /// </summary>
        public string Encrypt128(string Plaintext, string Password, string Iv)
        {

            SimpleAes csharpAES = new SimpleAes(Encoding.UTF8.GetBytes(Password),
                                      Encoding.UTF8.GetBytes(Iv));

            return Convert.ToBase64String(csharpAES.Encrypt(Plaintext));
        }

        /// <summary>
        /// Copies a non-empty JSON "message" into m_ContLogin_Error. An empty message leaves the
        /// earlier error in place, and parse errors are ignored.
        /// </summary>
        private void CheckForError(string strOut)
        {
            try
            {
                string strError = Util.GetJsonAttribValue("message", strOut);
                if (strError != "")
                {
                    m_ContLogin_Error = strError;
                }
                
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Shows a plain message with no link on the SSO panel and returns focus to the SSO
        /// user-name box.
        /// </summary>
        private void SetErrorMsg(string msg)
        {
            lblMessage_Loginfrm.Text = msg;
            lblMessage_Loginfrm.LinkArea = new LinkArea(0, 0);
            lblMessage_Loginfrm.Parent = this.ssoPanel;
            lblMessage_Loginfrm.Visible = true;
            SetWinSizeProper();
            sso_UserName.Focus();
        }

        /// <summary>
        /// Reads the ProgId of the current user's default http handler from the UserChoice key. It
        /// maps that ProgId to an executable name by substring match without regard to case, and
        /// the first match in order wins. A missing key, a missing value or no match returns the
        /// name set at the start.
        /// </summary>
        public string LaunchBrowser()
        {
            string phrase = "iexplore.exe";
            using (RegistryKey userChoiceKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice"))
            {
                if (userChoiceKey != null)
                {
                    object progIdValue = userChoiceKey.GetValue("Progid");
                    if (progIdValue != null)
                    {
                        if (progIdValue.ToString().ToLowerInvariant().Contains("chrome"))
                        {
                            phrase = "chrome.exe";
                        }
                        else if (progIdValue.ToString().ToLowerInvariant().Contains("firefox"))
                        {
                            phrase = "firefox.exe";
                        }
                        else if (progIdValue.ToString().ToLowerInvariant().Contains("safari"))
                        {
                            phrase = "safari.exe";
                        }
                        else if (progIdValue.ToString().ToLowerInvariant().Contains("opera"))
                        {
                            phrase = "opera.exe";
                        }
                        else if (progIdValue.ToString().ToLowerInvariant().Contains("edge"))
                        {
                            phrase = "MicrosoftEdge.exe";
                        }
                    }
                }
            }
            return phrase;
        }

        /// <summary>
        /// Returns the title of the foreground window using the Win32 GetForegroundWindow and
        /// GetWindowText functions, with a buffer of 256 characters. It returns null when
        /// GetWindowText copies nothing, for example when the window has no title.
        /// </summary>
        private static string GetActiveWindowTitle()
        {
            const int nChars = 256;
            StringBuilder Buff = new StringBuilder(nChars);
            IntPtr handle = GetForegroundWindow();
            if (GetWindowText(handle, Buff, nChars) > 0)
            {
                return Buff.ToString();
            }
            return null;
        }

        /// <summary>
        /// Timer callback that runs off the UI thread. Each tick POSTs to strServer and stores the
        /// reply in the outResponse field that CheckSSOAccount reads after the wait. It sets the
        /// event on any error code, on a reply containing "secret", or when the time limit has
        /// passed. More than one condition can set the event on the same tick.
        /// </summary>
        public void CheckStatus(Object stateInfo)
        {
            AutoResetEvent autoEvent = (AutoResetEvent)stateInfo;
            HttpConnect httpObj = new HttpConnect(LOCALPATH, FILEPATHNAME);
            strServer = strServer.Replace("https://", "");
            bool result = httpObj.ExecutePost(strServer, "", "", false, "POST", out outResponse, "application/x-www-form-urlencoded");
            // CheckErrorCode400 counts any error_code other than empty or "0" as an error, so the
            // wait ends at once.
            if(CheckErrorCode400(outResponse))
            {
                autoEvent.Set();
            }
            if (!string.IsNullOrEmpty(outResponse) && outResponse.Contains("secret"))
            {
                autoEvent.Set();
            }
            // The limit is two minutes after currentTime. With polling starting at 0 s and ticks
            // every 5 s, the tick at 120 s, the 25th, releases the wait with whatever reply came
            // last.
            DateTime fiveMinCheck = currentTime.AddMinutes(2);
            if (DateTime.Now >= fiveMinCheck)
            {
                autoEvent.Set();
            }
        }

        /// <summary>
        /// Returns true for any non-empty error_code other than "0". An empty code, "0" or a parse
        /// exception gives false.
        /// </summary>
        private bool CheckErrorCode400(string outResponse)
        {
            try
            {
                string strError = Util.GetJsonAttribValue("error_code", outResponse);
                if (strError != "" && strError != "0")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Switches the form to SSO mode. The Enter key triggers ssoLoginBtn, the message and user
        /// name are cleared, the window becomes 375x255, the remember-me box moves into ssoPanel 15
        /// px under the user-name box, and ssoPanel takes the login panel's place. Exceptions are
        /// ignored.
        /// </summary>
        private void SSOLoginSettings()
         {
            try
            {
                this.AcceptButton = this.ssoLoginBtn;
                this.lblMessage_Loginfrm.Text = "";
                sso_Progress.Visible = false;
                g_strWindowType = "SSO";
                sso_UserName.Text = "";
                sso_UserName.Enabled = true;
                edit_SSOUser.Visible = false;
                // pictureBox4 and then ssoSignup are stacked 15 px apart below normalLogin, so the
                // order of these two lines matters.
                pictureBox4.Top = normalLogin.Bottom + 15;
                ssoSignup.Top = pictureBox4.Bottom + 15;
                this.Size = new Size(375, 255);
                checkBox_RememberMe_Lgn.Parent = this.ssoPanel;
                checkBox_RememberMe_Lgn.Location = new Point(sso_UserName.Left, sso_UserName.Bottom + 15);
                ssoPanel.Location = panel_Login_Lgn.Location;
                panel_Login_Lgn.Hide();
                ssoPanel.Show();
            }
            catch (Exception)
            {
            }
         }


        private bool ValidateMailId(string strMailId)
        {
            if (String.IsNullOrEmpty(strMailId))
            {
                return false;
            }
            int pos = 0;
            try
            {
                pos = strMailId.IndexOf('@');
                if (pos == 0)
                {
                    return false;
                }
                if (strMailId.Substring(pos + 1, 1) == ".")
                {
                    return false;
                }
                if (!strMailId.Substring(pos + 1).Contains("."))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.ValidateMailId: " + ex.Message);
                return false;
            }


        }

        #endregion

        #region Public Method
        /// <summary>
        /// Entry point for all three sign-in sources. It validates the input, calls ConnectServer,
        /// and either shows the failure with an account chooser and a linked message, or finishes
        /// sign-in and switches panels by the key-state code. After a successful connection it
        /// raises LoginCompleted and sends device and settings messages over TCP.
        /// </summary>
        public void Login_Click(LoginSource source)
        {
            string strSttPath = string.Empty;
            int retCode = 0;
            bool isautologin = false;
            // Clears any error text left by an earlier SSO attempt so that it cannot show for this
            // one.
            m_ContLogin_Error = "";
            GlobalOperation GlobalOp = new GlobalOperation();
            Util objUtil = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);

            prevuser = string.Empty;
            // prevuser is the last user name stored in the shared IBWINIDRIVEINI. It becomes the
            // account name when bAutoLogin is set.
            objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "username", ref prevuser);

            try
            {
                // Clears the current user's cached "_QuotaFrom" entry before connecting.
                objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE,
                                     GlobalOp.sUsername + "_QuotaFrom", "");
                lblMessage_Loginfrm.Text = "";
                lblMessage_Loginfrm.Visible = false;

                lblConnecting_Lgn.Visible = true;
                lblConnecting_Lgn.BringToFront();
                this.Cursor = Cursors.WaitCursor;

                // FILEPATHNAME is the app folder with a trailing backslash. HttpConnect and the
                // OTP window use it.
                FILEPATHNAME = GlobalOp.sAppPath + "\\";

                isautologin = bAutoLogin;

                // A choice in the account combo, which is filled by an earlier failed attempt,
                // replaces the typed user name and makes ConnectServer treat the attempt as
                // auto-login.
                if (cmbUserNames.Text != "")
                {
                    textBox_Username.Text = cmbUserNames.Text.Trim();
                    isautologin = true;
                }

                // When validation fails the attempt stops with the connecting indicators hidden
                // and the default cursor. The message set by CheckLoginData stays visible.
                if (CheckLoginData() == false)
                {

                    if (lblMessage_Loginfrm.Text != "")
                    {
                        IsDisconnected = false;
                    }
                    sso_Progress.Visible = false;
                    flowLoginConnecting.Visible = false;
                    this.Cursor = Cursors.Default;
                    return;
                }

                // The connecting indicator is shown only when APP_ID is "4".
                if (APP_ID == "4")
                    flowLoginConnecting.Visible = true;

                IsItSSO = "0";
                string errorMsg = "";
                string strResval = "";
                bool norRes = false;

                // When bAutoLogin is set, the saved prevuser is used whatever is typed in the box.
                string strUserName = bAutoLogin ? prevuser : IsItSSO == "1" ? sso_UserName.Text.Trim() : textBox_Username.Text.Trim();
                // The password is kept in secretPwd before ConnectServer, and the box is refilled
                // from it after the call on both the failure and the success path.
                secretPwd = textBox_Password.Text.Trim();
                currentLoginSource = source;
                // On success, strResval receives the account name used for the profile paths
                // below. norRes asks only to re-show the form. retCode chooses the download
                // button. The last bool flags auto-login from the other source.
                if (!ConnectServer(objUtil, GlobalOp, strUserName, textBox_Password.Text.Trim(), ref errorMsg, ref strResval, isautologin, source == LoginSource.FROM_AUTO_LOGIN_OTHERS, ref norRes, ref retCode))
                {
                    textBox_Password.Text = secretPwd.Trim();
                    // With norRes set the form is brought back and the method returns without
                    // touching the message or the panels.
                    if (norRes)
                    {
                        Show();
                        Activate();
                        return;
                    }

                    // The result text is parsed as an account list only when it is not one of the
                    // generic error texts.
                    if (!string.IsNullOrEmpty(strResval) && !strResval.Contains("An Unknown error occured") && !strResval.Contains("too many rows") && !strResval.Contains("Error:"))
                    {
                        string[] strArrayDelimiters = new string[] { "\r", "\n", " " };
                        if (strResval.StartsWith("Success: "))
                        {
                            // Removes the 9-character "Success: " prefix.
                            strResval = strResval.Substring(9);
                        }
                        // Splits on CR, LF and space. For example, "alice:active bob:cancel
                        // carol:active" gives three tokens. Only the two ":active" tokens enter
                        // the combo, so it is shown with "alice" selected.
                        string[] strArrayResVal = strResval.Split(strArrayDelimiters, StringSplitOptions.RemoveEmptyEntries);

                        if (strArrayResVal.Length > 1 && !strResval.ToLowerInvariant().Contains("invalid characters in email"))
                        {                            
                            cmbUserNames.Items.Clear();
                            cmbUserNames.Text = "";

                            foreach (string strInterResVal in strArrayResVal)
                            {
                                if (strInterResVal.ToLowerInvariant().Contains(":active"))
                                {
                                    cmbUserNames.Items.Add(strInterResVal.ToLowerInvariant().Replace(":active", ""));
                                }
                            }
                            if (cmbUserNames.Items.Count >= 1)
                            {                                
                                cmbUserNames.Text = cmbUserNames.Items[0].ToString();
                            }

                            // With exactly one active account the combo is hidden again, and
                            // strPvtUserName is derived from the full strResval with ":active"
                            // removed.
                            if (cmbUserNames.Items.Count == 1)
                            {
                                strPvtUserName = strResval.ToLowerInvariant().Replace(":active", "");                                
                                cmbUserNames.Text = "";
                                cmbUserNames.Items.Clear();
                            }
                            else if (cmbUserNames.Items.Count == 0)
                            {
                                // With no active account in the list, strPvtUserName falls back to
                                // the typed user name.
                                strPvtUserName = textBox_Username.Text;                              
                            }
                            else if (cmbUserNames.Items.Count > 1)
                            {
                                cmbUserNames.Text = cmbUserNames.Items[0].ToString();
                                cmbUserNames.Top = textBox_Username.Top;
                                cmbUserNames.Visible = true;
                            }
                        }
                        else if (strResval.ToLowerInvariant().Contains(":active"))
                        {                            
                            // A single token that carries a status suffix has the suffix removed,
                            // and the name is stored in both strResval and strPvtUserName.
                            strPvtUserName =strResval = strResval.ToLowerInvariant().Replace(":active", "");
                        }
                        else if (strResval.ToLowerInvariant().Contains(":cancel"))
                        {                           
                            strPvtUserName = strResval = strResval.ToLowerInvariant().Replace(":cancel", "");
                        }
                    }

                    if (IsItSSO == "1")
                    {
                        sso_UserName.Focus();
                        sso_Progress.Visible = true;
                    }
                    else
                    {
                        textBox_Username.Focus();
                        flowLoginConnecting.Visible = true;
                    }
                    this.Cursor = Cursors.Default;
                    lblMessage_Loginfrm.Text = errorMsg;
                    // The label is hidden when ConnectServer gave no error text.
                    lblMessage_Loginfrm.Visible = !String.IsNullOrEmpty(errorMsg);
                    int startindex = 0;
                    string preferencesString = LocalizationUtility.GetLocalizedMessage("MSG_PREF");
                    string wwwBriveDorCom = LocalizationUtility.GetLocalizedMessage("MSG_WWW_ID_COM");
                    string clickTxt = LocalizationUtility.GetLocalizedMessage("MSG_CLICK");
                    string contactStr = LocalizationUtility.GetLocalizedMessage("MSG_CONTACT");
                    string inorderStr = LocalizationUtility.GetLocalizedMessage("MSG_RE_ACTIVATE");
                    string inCancelMsgClickHerestr = LocalizationUtility.GetLocalizedMessage("MSG_CLICK_HERE");

                    // Only the first localized phrase found, tested in this order, becomes the
                    // link. A phrase at index 0 gets no link because of the > 0 test.
                    if (errorMsg.Contains(preferencesString))
                    {
                        startindex = errorMsg.IndexOf(preferencesString);
                        if (startindex > 0 && startindex <= errorMsg.Length)
                        {
                            lblMessage_Loginfrm.LinkArea = new LinkArea(startindex, preferencesString.Length);
                        }
                    }
                    else if (errorMsg.Contains(inCancelMsgClickHerestr))
                    {
                        startindex = errorMsg.IndexOf(inCancelMsgClickHerestr);
                        if (startindex > 0 && startindex <= errorMsg.Length)
                        {
                            lblMessage_Loginfrm.LinkArea = new LinkArea(startindex, inCancelMsgClickHerestr.Length);
                        }
                    }
                    else if (errorMsg.Contains(wwwBriveDorCom))
                    {
                        startindex = errorMsg.IndexOf(wwwBriveDorCom);
                        if (startindex > 0 && startindex <= errorMsg.Length)
                        {
                            lblMessage_Loginfrm.LinkArea = new System.Windows.Forms.LinkArea(startindex, wwwBriveDorCom.Length);
                        }
                    }
                    else if (errorMsg.Contains(clickTxt))
                    {
                        startindex = errorMsg.IndexOf(clickTxt);
                        if (startindex > 0 && startindex <= errorMsg.Length)
                        {
                            lblMessage_Loginfrm.LinkArea = new LinkArea(startindex, clickTxt.Length);
                        }
                    }
                    else if (errorMsg.Contains(contactStr) && errorMsg.Contains(inorderStr))
                    {
                        startindex = errorMsg.IndexOf(contactStr);
                        if (startindex > 0 && startindex <= errorMsg.Length)
                        {
                            // For the contact and re-activate message, the link runs from the
                            // contact phrase to the end of the label text.
                            lblMessage_Loginfrm.LinkArea = new LinkArea(startindex, lblMessage_Loginfrm.Text.Length - startindex);
                        }
                    }
                    else if (errorMsg.Contains("http://10.10.10.254"))
                    {
                        // A literal address in the message becomes a link covering its own length.
                        startindex = errorMsg.IndexOf("http://10.10.10.254");
                        if (startindex > 0 && startindex <= errorMsg.Length)
                        {
                            lblMessage_Loginfrm.LinkArea = new LinkArea(startindex, "http://10.10.10.254".Length);
                        }
                    }
                    else
                    {
                        // With no known phrase, any earlier link area is cleared.
                        lblMessage_Loginfrm.LinkArea = new LinkArea(0, 0);
                    }
                    // An exact mismatch message during auto-login sets the user's 2FA flag to "1",
                    // so IsOTPVerificationDone runs the server 2FA check on the next attempt.
                    if (bAutoLogin && errorMsg.Equals("Unable to connect to server. Reason: Username or password mismatch"))
                    {
                        objUtil.Set2FAValue(strUserName, "1");
                    }
                    if (errorMsg != "")
                    {
                        IsDisconnected = false;
                    }

                    // retCode 1 and 2 set up the download button with different text, and Tag
                    // records which one was chosen. Any other code hides the button.
                    if (retCode == 1)
                    {
                        btn_downloadnet45.Visible = true;
                        this.btn_downloadnet45.Text = "Download .NET 4.5";
                        btn_downloadnet45.Tag = "1";
                    }
                    else if (retCode == 2)
                    {
                        btn_downloadnet45.Visible = true;
                        this.btn_downloadnet45.Text = "Download " + this.ELMERAIDRIVE;
                        btn_downloadnet45.Tag = "2";
                    }
                    else
                        btn_downloadnet45.Visible = false;

                    // Main_UI is looked up by name among the open forms so that this form can be
                    // positioned relative to it.
                    Main_UI objMain_UI = (Main_UI)System.Windows.Forms.Application.OpenForms["Main_UI"];
                    panel_DisConnect.Visible = false;
                    panel_PrivateKey.Visible = false;
                    if (IsItSSO == "1")
                    {
                        InitialPanelSettings("SSO", "");
                        sso_Progress.Visible = false;

                    }
                    else
                    {
                        flowLoginConnecting.Visible = false;
                        this.panel_Login_Lgn.Visible = true;
                        InitialPanelSettings("Login", "");
                        this.panel_Login_Lgn.Location = new Point(10, 17);
                    }
                    objMain_UI.LoginLocation(this);
                    // The retCode is passed so that the window size allows for the download
                    // button.
                    SetWinSizeProper(retCode);
                    this.Show();
                    Activate();
                }
                else
                {
                    textBox_Password.Text = secretPwd.Trim();

                    // The key state is looked up for the account name the server returned, not for
                    // the typed text. strSttPath receives the decrypted key.
                    int resPrtKey = SetGetPvtKey(strResval.Trim(), textBox_Password.Text.Trim(), objUtil, ref strSttPath);
                    // Added code for remove user specific quota in cache
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE,
                                     strResval.Trim() + "_QuotaFrom", "");

                    // Only explicit sign-ins from the button or SSO reset WebUnlink to "0".
                    // Auto-login from the other source leaves it as it was.
                    if (source == LoginSource.FROM_LOGIN_BUTTON || source == LoginSource.FROM_SSO_LOGIN)
                    {
                        objUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + strResval + "\\",
                                        IBWINSERVERINI, "Sync", "WebUnlink", "0");
                    }

                    if (resPrtKey == 0)
                    {
                        Main_UI objMain_UI = (Main_UI)System.Windows.Forms.Application.OpenForms["Main_UI"];
                        // The OTP check runs only once Main_UI has finished loading. A false
                        // result returns and leaves this form showing, with the password already
                        // cleared by IsOTPVerificationDone.
                        if (objMain_UI.IsLoadComplete && !IsOTPVerificationDone(objUtil, strResval))
                        {
                            return;
                        }
                        // Code 0 signs in with the key from strSttPath, hides this form and marks
                        // the session as logged in.
                        SetUserDetails(strResval, textBox_Password.Text.Trim(), strSttPath, true, true);
                        cmbUserNames.Visible = false;
                        cmbUserNames.Items.Clear();
                        cmbUserNames.Text = "";
                        objMain_UI.ShowHideVisualImg(false, "backup", false);
                        objMain_UI.IsShowUpgrade();

                        this.Hide();

                        SetLogin(true);
                    }
                    else if (resPrtKey == 1)
                    {
                        // Code 1 asks for an existing private key. Only the private option is
                        // enabled and no confirmation box is shown.
                        if (((Main_UI)System.Windows.Forms.Application.OpenForms["Main_UI"]).IsLoadComplete && !IsOTPVerificationDone(objUtil, strResval))
                        {
                            return;
                        }
                        this.Size = new Size(375, 395);
                        textBox_PvtKeyCnf.Visible = false;
                        rbPrivateKey_Lgn.Enabled = true;
                        rbDefaultKey_Lgn.Enabled = false;
                        rbPrivateKey_Lgn.Checked = true;
                        // The Continue button lines up with the right edge of the key box, 38 px
                        // below its top. The 2/4 layout uses 55 px to make room for the
                        // confirmation box.
                        btnContinue_Lgn.Location = new Point(textBox_PvtKey.Right - btnContinue_Lgn.Width, textBox_PvtKey.Top + 38);
                        panel_Login_Lgn.Visible = false;
                        ssoPanel.Visible = false;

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
                    else if (resPrtKey == 2 || resPrtKey == 4)                                                    
                    {
                        // Codes 2 and 4 set up a new key. Default is preselected, both options are
                        // enabled, and the key boxes start disabled. Code 4 opens the
                        // "ForcePrivateKey" variant of the panel.
                        if (((Main_UI)System.Windows.Forms.Application.OpenForms["Main_UI"]).IsLoadComplete && !IsOTPVerificationDone(objUtil, strResval))
                        {
                            return;
                        }
                        this.Size = new Size(375, 395);
                        textBox_PvtKeyCnf.Visible = true;
                        rbDefaultKey_Lgn.Checked = true;
                        textBox_PvtKey.Enabled = false;
                        textBox_PvtKeyCnf.Enabled = false;
                        this.btnContinue_Lgn.Location = new Point(textBox_PvtKey.Right - btnContinue_Lgn.Width, textBox_PvtKey.Top + 55);
                        rbDefaultKey_Lgn.Enabled = true;
                        rbPrivateKey_Lgn.Enabled = true;
                        panel_Login_Lgn.Visible = false;
                        ssoPanel.Visible = false;
                        panel_PrivateKey.Visible = true;
                        ssoPanel.Visible = false;
                        if(resPrtKey == 2)
                        {
                            InitialPanelSettings("PrivateKey", "");
                        }
                        else
                        {
                            InitialPanelSettings("ForcePrivateKey", "");
                        }

                        panel_DisConnect.Visible = false;
                        panel_PrivateKey.Location = new Point(4, 35);
                        cmbUserNames.Visible = false;
                        cmbUserNames.Items.Clear();
                        cmbUserNames.Text = "";
                    }
                    else if (resPrtKey == 3)
                    {
                        Main_UI objMain_UI = (Main_UI)System.Windows.Forms.Application.OpenForms["Main_UI"];
                        if (objMain_UI.IsLoadComplete && !IsOTPVerificationDone(objUtil, strResval))
                        {
                            return;
                        }
                        // Code 3 signs in with "DEFAULTACCOUNT" in place of a key path.
                        SetUserDetails(strResval.Trim(), textBox_Password.Text.Trim(), "DEFAULTACCOUNT", true, true);
                        cmbUserNames.Visible = false;
                        cmbUserNames.Items.Clear();
                        cmbUserNames.Text = "";
                        objMain_UI.ShowHideVisualImg(false, "backup", false);
                        objMain_UI.IsShowUpgrade();
                        this.Hide();
                        SetLogin(true);
                    }
                    string respval = string.Empty;
                    // LoginCompleted is raised only when the shared INI flag "Loggedin" is "1".
                    // This check runs after every key-state branch, including the branches that
                    // open the key panel.
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "Loggedin", ref respval);
                    if (!string.IsNullOrEmpty(respval) && respval == "1")
                    {
                        if (LoginCompleted != null)
                            LoginCompleted(this, null);
                    }

                    string enableSetting = string.Empty;
                    // A pending per-user RemoteLogout flag of "1" is cleared and reported with
                    // disable and block set to "0". Otherwise explicit sign-ins send an empty
                    // status, and auto-login from the other source sends none.
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\" + strResval.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "RemoteLogout", ref enableSetting);
                    if (enableSetting == "1")
                    {
                        objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\" + strResval.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE,
                                      "RemoteLogout", string.Empty);

                        TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.Command_RemoteDeviceLogoutStatus, "<item disable=\"0\" block=\"0\"/>"));
                    }
                    //Added to update device login status
                    else if (source == LoginSource.FROM_LOGIN_BUTTON || source == LoginSource.FROM_SSO_LOGIN)
                    {
                        TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.Command_RemoteDeviceLogoutStatus, String.Empty));
                    }

                    

                    // A settings-change message is sent on every successful connection unless an
                    // OTP check returned early.
                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.Command_SettingsChange, string.Empty));
                }

            }
            catch (Exception ex)
            {

                // Any exception in the flow is only traced, and the form stays in whatever state
                // it had reached.
                objUtil.Write_Trace("Error in Login.Login_Click: " + ex.Message);
            }
        }
        
        /// <summary>
        /// Returns false only when the 2FA dialog did not validate or the server check reported an
        /// error. In either case it hides the connecting indicators and clears the password. The
        /// server check runs only when the stored 2FA flag is "1" or empty, and any other stored
        /// value gives true at once. CheckComputerDeleted runs first so that a pending delete
        /// notice forces the flag to "1".
        /// </summary>
        private bool IsOTPVerificationDone(Util objUtil, string strEmailUser)
        {
            Backup.Forms.OTPVerifyWindow OTPForm = new Backup.Forms.OTPVerifyWindow(strEmailUser, FILEPATHNAME, LOCALPATH);
            OTPForm.userName = strEmailUser;
            OTPForm.password = textBox_Password.Text.Trim();
            GlobalOperation GlobalOp = new GlobalOperation();
            CheckComputerDeleted(strEmailUser, GlobalOp);

            string otpEnableflag = objUtil.Get2FAValue(OTPForm.userName);
            objUtil.Write_Trace(" Is2faenabled - " + otpEnableflag);
            if (otpEnableflag == "1" || string.IsNullOrEmpty(otpEnableflag))
            {
                if (OTPForm.Check2FAEnable())
                {
                    objUtil.Write_Trace("OTP enabled in server ");
                    try
                    {
                        OTPForm.SetPositions();
                        // The dialog is modal and owned by this form. Exceptions from it are
                        // ignored, and validationSucess alone then decides the result.
                        OTPForm.ShowDialog(this);
                    }
                    catch (Exception)
                    { }

                    if (OTPForm.validationSucess == false)
                    {
                        this.lblConnecting_Lgn.Visible = false;
                        flowLoginConnecting.Visible = false;
                        textBox_Password.Text = String.Empty;
                        return false;
                    }
                }
                else
                {
                    // When 2FA is not enabled on the server, the flag still fails the attempt if
                    // the check set errorMessage.
                    if (OTPForm.errorMessage)
                    {
                        this.lblConnecting_Lgn.Visible = false;
                        flowLoginConnecting.Visible = false;
                        textBox_Password.Text = String.Empty;
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// When IS_DELETE_NOTIF_PENDING is "1" in the user's profile, sets the 2FA flag to "1" so
        /// the 2FA check runs. It reads through the form's objUtil field.
        /// </summary>
        private void CheckComputerDeleted(string strUsername,GlobalOperation GlobalOp)
        {

            string respDel = string.Empty;
            objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + strUsername.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE,"IS_DELETE_NOTIF_PENDING", ref respDel);

            //check remote device is deleted or not
            if (respDel == "1")
            {
                objUtil.Set2FAValue(strUsername, "1");
            }
        }



        /// <summary>
        /// Builds an EVSEncode from the current UserDetails user name and rsync flag and the given
        /// operation type, then runs cont_EVSEncode. Failures are only traced.
        /// </summary>
        private void Encode_EVS(Util objUtil, string sOptType)
        {
            try
            {
                IDComponent.Utility.EVSEncode _EVSEncode = new IDComponent.Utility.EVSEncode(Client.Utility.UserDetails.GetUserDetailsObj().sUsername, sOptType, objUtil, UserDetails.IDRIVEAPPLICATION, UserDetails.GetUserDetailsObj().bIsRsyncUser);
                _EVSEncode.cont_EVSEncode();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Encode_EVS, Reason: " + ex.Message);
            }
        }

        #endregion

    }
}
