/*
 * Connects the login form to the server and turns the result into a localized message.
 * ConnectServer drives the flow. It may first post an email address to resolve it to an account
 * name, then runs the account login. Each step runs on a worker thread that writes its result into
 * form fields (m_EmailUserName, m_ContLogin_Error, m_bContLogin_retVal), while the UI thread pumps
 * messages until that thread ends and then reads the fields. A per-user failure counter in a
 * profile file (LTRY_ and LTRYTIME_ keys) blocks sign-in after ten failures, and timer_LoginCheck
 * and GetLoginFailedBlockTime together allow it again. Helpers check .NET 4.5 support after a send
 * failure, switch to Wi-Fi screens when a fixed gateway is found, validate the private encryption
 * key fields and pull attributes from a configuration XML response.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using IDComponent.Utility;
using IDComponent.Wifi;
using IDComponent.Connect;
using IDComponent.AppResource;
using UserControls;
using UserControls.Utility;
using System.Runtime.InteropServices;
using System.Management;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using Client.Utility;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using System.Threading;
using System.Web;
using System.Linq;

namespace Client.Forms
{
    /// <summary>
    /// Login Form - 
    /// UI for Application Login to our ElmeRa servers
    /// </summary>
    public partial class Login : System.Windows.Forms.Form
    {
        /// <summary>
        /// Ends the block started on the tenth recorded failure: ConnectServer sets bAllowLogin
        /// false and enables this timer, and the first tick sets bAllowLogin true and disables the
        /// timer, so it fires once. bAllowLogin alone does not unlock the user; ConnectServer also
        /// requires GetLoginFailedBlockTime to return at least 10.
        /// </summary>
        private void timer_LoginCheck_Tick(object sender, EventArgs e)
        {
            try
            {
                bAllowLogin = true;
                timer_LoginCheck.Enabled = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true only when the worker login leaves no error text; strEmailUserName then
        /// holds the account name used and the failure counter is cleared. Results come back
        /// through the ref parameters: sErrorMsg gets the message, bIsWifiLogin is set when the
        /// Wi-Fi screens were shown instead (the method then returns false with no message), and
        /// net45check is passed in and updated by Checkfornet45error. Any exception is traced and
        /// gives false.
        /// </summary>
        public bool ConnectServer(IDComponent.Utility.Util objUtil, GlobalOperation GlobalOp, string sUserName, string sPassword, ref string sErrorMsg, ref string strEmailUserName, bool bEmailLogin, bool bIsAutoLogin, ref bool bIsWifiLogin, ref int net45check)
        {
            // Outputs are reset first so a value from an earlier call cannot leak into this one.
            strEmailUserName = "";

            bIsWifiLogin = false;

            try
            {
                // Email resolution runs only when the name contains '@' and the caller did not
                // pass bEmailLogin; any other name goes straight to the account login below.
                if (sUserName.Contains('@') && bEmailLogin != true)
                {
                    // SSO users (IsItSSO other than "0" or empty) skip the lookup and log in with
                    // the email as typed.
                    if (IsItSSO == "0" || String.IsNullOrEmpty(IsItSSO))
                    {
                        if (!ValidateMailId(sUserName))
                        {
                            sErrorMsg = LocalizationUtility.GetLocalizedMessage("MSG_VALID_EMAIL");
                            return false;
                        }
                        strEmailUserName = "";
                        // ExecutePost stores its raw server response in m_EmailUserName; the loop
                        // sleeps 2 ms and calls DoEvents so the form keeps painting and handling
                        // input, and the field is read only after the thread has ended.
                        Thread postThread = new Thread(() => ExecutePost(sUserName.Trim(), bIsAutoLogin));
                        postThread.Start();
                        do { Thread.Sleep(2); Application.DoEvents(); } while (postThread.IsAlive);

                        strEmailUserName = m_EmailUserName;
                        // An empty response is treated as no reply; if the fixed-gateway Wi-Fi
                        // check takes over, the method returns false with bIsWifiLogin set and
                        // sErrorMsg untouched.
                        if (string.IsNullOrEmpty(strEmailUserName))
                        {
                            if (ExecuteWifiPassthrough())
                            {
                                bIsWifiLogin = true;
                                return false;
                            }
                            sErrorMsg = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_NO_CONNECTION");
                            return false;
                        }
                        else
                        {
                            // Responses are classified by case-insensitive substring. On
                            // "sendfailure" the .NET check runs, and its message is shown only
                            // when it reports a problem (net45check above 0); otherwise sErrorMsg
                            // keeps its prior value.
                            if (strEmailUserName.ToLowerInvariant().Contains("sendfailure"))
                            {
                                net45check = Checkfornet45error(objUtil, GlobalOp, net45check);
                                if (net45check > 0)
                                {
                                    sErrorMsg = m_ContLogin_Error;
                                }
                                strEmailUserName = m_EmailUserName = string.Empty;
                                return false;
                            }

                            if (strEmailUserName.ToLowerInvariant().Contains(("invalid characters in email")))
                            {
                                sErrorMsg = LocalizationUtility.GetLocalizedMessage("MSG_EMAIL_CONTAIN_INVALID_CHARS");
                                return false;
                            }

                            // Line-break characters are removed and the text trimmed, so the
                            // prefix checks below see the response as one line.
                            strEmailUserName = strEmailUserName.Replace("\n", "").Trim();
                            strEmailUserName = strEmailUserName.Replace("\r", "").Trim();

                            if (strEmailUserName.ToLowerInvariant().StartsWith("an unknown error occured"))
                            {
                                sErrorMsg = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_NO_CONNECTION");
                                return false;
                            }
                            //if user is not available on server this code will execute
                            else if (strEmailUserName.ToLowerInvariant().StartsWith("error: ") || strEmailUserName.Trim().ToLowerInvariant().Contains("not found") || strEmailUserName.Trim().ToLowerInvariant().Contains("too many rows"))
                            {
                                if (strEmailUserName.Trim().ToLowerInvariant().Contains("not found"))
                                {
                                    strEmailUserName = string.Empty;
                                    sErrorMsg = LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_CON_ENSURE_ASS_EMAIL");
                                    return false;
                                }
                                else if (strEmailUserName.Trim().ToLowerInvariant().Contains("too many rows"))
                                {
                                    strEmailUserName = string.Empty;
                                    sErrorMsg = LocalizationUtility.GetLocalizedMessage("MSG_MULTIPLE_ACCT_ASS_EMAIL");
                                    return false;
                                }
                                else
                                {
                                    sErrorMsg = LocalizationUtility.GetLocalizedMessage("MSG_MULTIPLE_ACCT_ASS_EMAIL");
                                    return false;
                                }
                            }
                            //if user is available on server this code will execute
                            else if ((!String.IsNullOrEmpty(strEmailUserName) && strEmailUserName.ToLowerInvariant().StartsWith("success:") && (Client.Utility.UserDetails.IDRIVEAPPLICATION == 4 || Client.Utility.UserDetails.IDRIVEAPPLICATION == 3)) || (!string.IsNullOrEmpty(strEmailUserName) && (Client.Utility.UserDetails.IDRIVEAPPLICATION == 1 || Client.Utility.UserDetails.IDRIVEAPPLICATION == 2)))
                            {
                                // Replace is case-sensitive, so only the exact "Success:" prefix
                                // is stripped. Example: "Success: user1:active user2:cancel"
                                // becomes "user1:active user2:cancel", splits into two entries,
                                // and only "user1" goes into the combo box.
                                strEmailUserName = strEmailUserName.Replace("Success:", "");
                                strEmailUserName = strEmailUserName.Trim();
                                string[] ArrUserName = strEmailUserName.Split(new string[] { "\r", "\n", " " }, StringSplitOptions.RemoveEmptyEntries);
                                // With several entries, only those containing ":active" are
                                // listed, lowercased and without the suffix. One active entry
                                // becomes the login name; none gives the cancelled-account
                                // message; several show the combo box and return false, so the
                                // user picks one and retries.
                                if (ArrUserName.Length > 1 && !strEmailUserName.ToLowerInvariant().Contains("invalid characters in email"))
                                {
                                    cmbUserNames.Items.Clear();
                                    cmbUserNames.Text = "";
                                    foreach (string sName in ArrUserName)
                                    {
                                        if( sName.ToLowerInvariant().Contains(":active"))
                                            cmbUserNames.Items.Add(sName.ToLowerInvariant().Replace(":active", ""));                                        
                                    }
                                    if (cmbUserNames.Items.Count == 1)
                                    {
                                        sUserName = cmbUserNames.Items[0].ToString();
                                    }
                                    else if (cmbUserNames.Items.Count == 0)
                                    {
                                        // The typed email is put back in the username box, and the
                                        // cancelled-account message is filled in with it.
                                        textBox_Username.Text = sUserName;
                                        sErrorMsg = IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_CON_ACCT_CANCEL"), sUserName.ToLowerInvariant().Replace(":cancel", ""));
                                        return false;
                                    }
                                    else
                                    {
                                        cmbUserNames.Text = cmbUserNames.Items[0].ToString();
                                        // The combo box is placed at the username box's top so it
                                        // shows in that box's place.
                                        cmbUserNames.Top = textBox_Username.Top;
                                        cmbUserNames.Visible = true;
                                        sErrorMsg = LocalizationUtility.GetLocalizedMessage("MSG_MULTIPLE_ACCT_ASS_EMAIL");
                                        return false;
                                    }
                                }
                                else if (strEmailUserName.ToLowerInvariant().Contains(":active"))
                                {
                                    sUserName = strEmailUserName.ToLowerInvariant().Replace(":active", "");
                                }
                                else if (strEmailUserName.ToLowerInvariant().Contains(":cancel"))
                                {
                                    sErrorMsg = IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_CON_ACCT_CANCEL"), strEmailUserName.ToLowerInvariant().Replace(":cancel", ""));
                                    return false;
                                }
                            }
                        }
                    }
                }
                string strConnectStatus = string.Empty;
                string strAccStatus = string.Empty;
                string strIsAccBlocked = string.Empty;
                // bLoginContinue is cleared here and tested later. A failed login with no error
                // text returns false there unless the flag has been set true meanwhile.
                bLoginContinue = false;

                // OkClick reads the key status from this user's folder under strPvtUserName, so it
                // relies on this assignment.
                strPvtUserName = sUserName;

                string sFailed = "";
                int iFailed = 0;
                // The failure count is read from the shared profile under key LTRY_<user>; when
                // the key is missing, iFailed stays 0.
                objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, @"LTRY_" + sUserName, ref sFailed);
                if (!String.IsNullOrEmpty(sFailed))
                {
                    iFailed = Convert.ToInt16(IDComponent.Utility.Util.ConvertToType("int16", sFailed));
                    // At ten or more failures, sign-in is refused unless GetLoginFailedBlockTime
                    // returns at least 10 and the timer has set bAllowLogin; in that case the
                    // count and the stored time are reset and this attempt goes ahead.
                    if (iFailed >= 10)
                    {
                        if (GetLoginFailedBlockTime(sUserName, false) >= 10 && bAllowLogin == true)
                        {
                            iFailed = 0;
                            objUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, @"LTRY_" + sUserName, @"0");
                            objUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, @"LTRYTIME_" + sUserName, @"");
                        }
                        else
                        {
                            sErrorMsg = LocalizationUtility.GetLocalizedMessage("MSG_TOO_MANY_SIGNIN_ATTEMPTS");
                            return false;
                        }
                    }
                }

                // Execute_Cont_Login writes m_bContLogin_retVal and m_ContLogin_Error, which are
                // read only after the thread ends.
                Thread th = new Thread(() => Execute_Cont_Login(sUserName, sPassword, bIsAutoLogin));
                th.Start();

                DateTime t1 = DateTime.Now;
                // Messages are pumped every 10 ms. Once the Minutes component of the elapsed time
                // reaches 3, Join blocks the UI thread until the worker finishes.
                do
                {
                    Thread.Sleep(10);
                    Application.DoEvents();
                    if ((DateTime.Now - t1).Minutes >= 3)
                    {
                        th.Join();
                    }

                } while (th.IsAlive);
                // The certificate error code is replaced by the localized unable-to-connect text
                // before the general handling below.
                if (!string.IsNullOrEmpty(m_ContLogin_Error) && m_ContLogin_Error.Equals("INVALID_CERT"))
                {
                    m_ContLogin_Error = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_TO_CONNECT");
                }
                if (!string.IsNullOrEmpty(m_ContLogin_Error))
                {
                    if (IsItSSO == "0" || string.IsNullOrEmpty(IsItSSO))
                    {
                        // Non-SSO error codes use "::" separators. The first part is a
                        // localization key, and the rest are joined with commas into its {0}.
                        // Example: "KEY::a::b" becomes the localized KEY formatted with "a,b". SSO
                        // users see the raw text.
                        string[] errorResult = m_ContLogin_Error.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
                        if (errorResult.Length > 1)
                        {
                            string confirmMsg = string.Empty;
                            for (int i = 1; i < errorResult.Length; i++)
                            {
                                confirmMsg += errorResult[i] + ",";
                            }
                            confirmMsg = confirmMsg.TrimEnd(',');
                            m_ContLogin_Error = string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage(errorResult[0]), confirmMsg);
                        }
                        else if (m_ContLogin_Error.Equals("sendfailure"))
                        {
                            // Checkfornet45error overwrites m_ContLogin_Error with its own
                            // message, or with empty text when the framework is fine.
                            net45check = Checkfornet45error(objUtil, GlobalOp, net45check);
                            // Everytime we get this error we have to rewrite the proper login key to be used next. In this case we reset server response file so that we can login with proper Login key
                            IDComponent.Utility.Util.Delete(false, GlobalOp.sAppPath + IBCOMMON + @"\" + sUserName +
                                @"\" + sUserName + "_chk");
                        }
                        else if(m_ContLogin_Error.Equals("INVALID_CERT")){
                            m_ContLogin_Error = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_TO_CONNECT");
                        }
                        else
                        {
                            // A single token is used as a localization key. For the password-reset
                            // key, a note is appended when IsSchDataAvailable reports scheduled
                            // data for the user.
                            m_ContLogin_Error = UserControls.Utility.LocalizationUtility.GetLocalizedMessage(errorResult[0]);

                            if (errorResult[0] == "MSG_EVS_LOGIN_ERR_USER_PWD_RESET" && objUtil.IsSchDataAvailable(sUserName) == true)
                                m_ContLogin_Error = m_ContLogin_Error + Environment.NewLine + Environment.NewLine + UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_EVS_LOGIN_ERR_USER_PWD_RESET_NOTE");
                        }
                    }
                }
                strConnectStatus = m_ContLogin_Error;
                // This block handles a failed login that returned no error text. The account
                // status from the user's server INI maps C, E and M, and a blocked flag of "y", to
                // specific messages.
                if (m_bContLogin_retVal == false && string.IsNullOrEmpty(strConnectStatus))
                {
                    objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\" + sUserName + @"\", IBWINSERVERINI, ELMERAIDRIVE, @"ACCSTATUS", ref strAccStatus);
                    objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\" + sUserName + @"\", IBWINSERVERINI, ELMERAIDRIVE, @"ACCBLOCKED", ref strIsAccBlocked);

                    if (strAccStatus == "C")
                        sErrorMsg = IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_CON_ACCT_CANCEL"), sUserName);
                    else if (strAccStatus == "E")
                        sErrorMsg = IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_CON_ACCT_EXPIRE"), sUserName);
                    else if (strAccStatus == "M")
                        sErrorMsg = IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_CON_ACCT_UNDER_MAINT"), sUserName);
                    else if (strIsAccBlocked.ToLowerInvariant() == "y")
                        sErrorMsg = IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_CON_SUB_ACCT_BLOCKED"), sUserName);
                    else if (strConnectStatus != string.Empty)
                    {
                        if (net45check > 0)
                        {
                            sErrorMsg = strConnectStatus;
                        }
                        else
                        {
                            sErrorMsg = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_CON") + strConnectStatus;
                        }
                    }
                    else if (strConnectStatus == "")
                    {
                        //***SSO***Avoid displaying error message for SSO user once logins
                        if (UserDetails.IDRIVEAPPLICATION == 1 || UserDetails.IDRIVEAPPLICATION == 2)
                        {
                            objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "OLDIDRIVEUSER", ref strAccStatus);
                            if (strAccStatus == "1")
                            {
                                sErrorMsg = LocalizationUtility.GetLocalizedMessage("MSG_ACCT_CREATED_PRIOR_DOWNLOAD");
                            }
                            else if (strAccStatus == "2")
                            {
                                sErrorMsg = LocalizationUtility.GetLocalizedMessage("MSG_ACCT_CREATED_PRIOR");
                            }
                            else if (strAccStatus == "3")
                            {
                                sErrorMsg = LocalizationUtility.GetLocalizedMessage("MSG_ACCT_CREATED_PRIOR_DOWNLOAD_IDMAC");
                            }
                            else if (ExecuteWifiPassthrough())
                            {
                                bIsWifiLogin = true;
                            }
                            else if (IsItSSO != "1")
                            {
                                sErrorMsg = LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_TO_CONNECT");
                            }
                            else
                            {
                                sErrorMsg = "Unable to connect to server as the username / email address is incorrect.\n\nLogin may also fail if the application has not been granted the necessary firewall privileges. If you are behind a proxy server, click here to set the relevant proxy server setting parameters.";
                            }
                        }
                        else if (UserDetails.IDRIVEAPPLICATION == 3 || UserDetails.IDRIVEAPPLICATION == 4)
                        {
                            // Applications 3 and 4 check their own flag key, where only "1" has a
                            // message, then try Wi-Fi, then fall back to the generic message.
                            objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "OLDELMERAUSER", ref strAccStatus);
                            if (strAccStatus == "1")
                            {
                                sErrorMsg = LocalizationUtility.GetLocalizedMessage("MSG_APPN_SUPPORT_ONLY_AFTER");
                            }
                            else if (ExecuteWifiPassthrough())
                            {
                                bIsWifiLogin = true;
                            }
                            else
                            {
                                sErrorMsg = LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_TO_CONNECT");
                            }
                        }
                    }
                    // Returning here skips the failure counter, so these outcomes never count
                    // toward the ten-attempt block. If bLoginContinue is true, the code goes on
                    // and sErrorMsg is overwritten below.
                    if (!bLoginContinue) return false;
                }

                // if login failed with any error then login error would be displayed.

                sErrorMsg = strConnectStatus.Trim();

                // Empty error text counts as success even if the worker returned false with
                // bLoginContinue set. The resolved name is returned and the failure state is
                // cleared.
                if (sErrorMsg == "")
                {
                    strEmailUserName = sUserName;
                    objUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, @"LTRY_" + sUserName, @"0");
                    objUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, @"LTRYTIME_" + sUserName, @"");
                    return true;
                }
                else
                {
                    // Each failure adds one to the stored count. On exactly the tenth, the time is
                    // written as month/day/year/hour/minute/second, with the last three not
                    // zero-padded, and the block timer starts.
                    iFailed = iFailed + 1;
                    objUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, @"LTRY_" + sUserName, iFailed.ToString());
                    if (iFailed == 10)
                    {
                        objUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, @"LTRYTIME_" + sUserName, DateTime.Now.Month.ToString("00") + "/" + DateTime.Now.Day.ToString("00") + "/" + DateTime.Now.Year.ToString("0000") + "/" + DateTime.Now.Hour + "/" + DateTime.Now.Minute + "/" + DateTime.Now.Second);

                        bAllowLogin = false;
                        timer_LoginCheck.Enabled = true;
                    }
                    return false;
                }
            }
            catch (Exception e)
            {
                // Exceptions end the attempt without a message; ref outputs keep whatever was set
                // before the throw.
                objUtil.Write_Trace("Login.ConnectServer: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs only when IsOSismorethanVista is true; on older systems the input value and
        /// m_ContLogin_Error come back unchanged. Returns 1 when .NET 4.5 or later is missing, and
        /// also persists an updatedotnet flag. Returns 2 when that flag was set before or the
        /// referenced System.Core version starts with "3.5". Otherwise it clears the error and
        /// returns the input.
        /// </summary>
        private int Checkfornet45error(IDComponent.Utility.Util objUtil, GlobalOperation GlobalOp, int net45check)
        {
            if (IsOSismorethanVista())
            {
                if (!IDComponent.Utility.Util.CheckNet45OrHigh())
                {
                    m_ContLogin_Error = "Unable to connect to server. Install .NET Framework 4.5 and try again.";
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, @"updatedotnet", "1");
                    net45check = 1;
                }
                else
                {
                    string strdotnet = string.Empty;
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, @"updatedotnet", ref strdotnet);
                    // First throws if the assembly references no System.Core; in ConnectServer
                    // that lands in its catch and the login returns false.
                    string CanReadSystemCore = (from x in System.Reflection.Assembly.GetExecutingAssembly().GetReferencedAssemblies() where x.Name == "System.Core" select x).First().Version.ToString();

                    // The updatedotnet flag stays set after .NET 4.5 is installed, so later send
                    // failures give the reinstall message (result 2).
                    if (strdotnet == "1" ||  CanReadSystemCore.StartsWith("3.5") )
                    {
                        m_ContLogin_Error = "To be compatible with the latest .NET Framework, reinstall the " + ELMERAIDRIVE + " application.";

                        net45check = 2;
                    }
                    else
                    {
                        m_ContLogin_Error = string.Empty;
                    }
                }


            }
            return net45check;
        }

        /// <summary>
        /// Method to detect which Wifi it was connected and intiate the appropriate WIFi Passthrough events
        /// </summary>
        /// <returns></returns>
        private bool ExecuteWifiPassthrough()
        {
            try
            {
                WifiDetails wifiConnectedTo = WifiManager.Instance.GetConnectedWifiDetails();
                if (wifiConnectedTo != null && wifiConnectedTo.GatewayIP == "10.10.10.254")
                {
                    // Authentication is tried with fixed credentials. On failure WifiScreen1 is
                    // shown; on success the credential boxes are filled, WifiScreen2 is shown and
                    // the network list is refreshed.
                    if (!objWifiPass.AuthenticateWifiDevice("admin", ""))
                    {
                        ShowWifiScreen("WifiScreen1");
                        Application.DoEvents();
                    }
                    else
                    {
                        txtWifiUsername.Text = "admin";
                        txtWifiPassword.Text = "";
                        ShowWifiScreen("WifiScreen2");
                        RefreshWifiList();
                    }
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                objUtil.Write_Trace("ExecuteWifiPassthrough: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Authenticates the user against the server and keeps the result and the error for the login form
        /// </summary>
        public void Execute_Cont_Login(string sUserName, string sPassword, bool bIsAutoLogin)
        {
            string sError = "";
            bool bRetVal = false;
            bool bProxyState = false;
            new GlobalOperation();
            try
            {
                GlobalOperation GlobalOp = new GlobalOperation();
                Authentication objAuth = new Authentication(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                bProxyState = GlobalOp.GetProxyStatus();
                objAuth.IsAutoLogin = bIsAutoLogin;
                SyncLoginOutData objLoginData = new SyncLoginOutData();
                bRetVal = objAuth.Cont_login(sUserName, sPassword, bProxyState, ref sError, ref objLoginData, "AppLogin");
                m_bContLogin_retVal = bRetVal;
                m_ContLogin_Error = sError;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.Execute_Cont_Login: " + ex.Message);
            }
        }

        /// <summary>
        /// Asks the server for the accounts that belong to the given email address
        /// </summary>
        public void ExecutePost(string sUserName, bool bIsAutoLogin)
        {
            string sResponse = "";
            bool bProxyState = false;
            ResourceDictionary.Resources.GetResource("Id");
            try
            {
                GlobalOperation GlobalOp = new GlobalOperation();
                HttpConnect objHttp = new HttpConnect(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                bProxyState = GlobalOp.GetProxyStatus();
                objHttp.IsAutoLogin = bIsAutoLogin;
                // UrlEncode makes the address safe in a form body, for example '@' becomes "%40".
                objHttp.ExecutePost(ResourceDictionary.Resources.GetResource("ServerName"), ResourceDictionary.Resources.GetResource("CGIPath"), ResourceDictionary.Resources.GetResource("CGIParam") + HttpUtility.UrlEncode(sUserName.Trim()), bProxyState, "POST", out sResponse, "application/x-www-form-urlencoded");
                m_EmailUserName = sResponse;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.ExecutePost: " + ex.Message);
            }
        }

        /// <summary>
        /// Checks that the private encryption key is given and has a valid length
        /// </summary>
        private bool ValidatePrivateKey()
        {
            try
            {
                if (this.textBox_PvtKey.Text == "")
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENTERENCRYPTIONKEY"), "", MessageBoxFormButtons.OK);
                    this.textBox_PvtKey.Focus();
                    return false;
                }

                if (this.textBox_PvtKey.Text.Length < 4)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENCRYPTIONKEYCONTAIN4ORMORE"), "", MessageBoxFormButtons.OK);
                    this.textBox_PvtKey.Focus();
                    return false;
                }

                if (this.textBox_PvtKey.Text.Length >= 255)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENCRYPTIONKEYCONTAINUPTO255"), "", MessageBoxFormButtons.OK);
                    this.textBox_PvtKey.Focus();
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.ValidatePrivateKey: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Private encryption key textfield - 
        /// event to handle the change in text for .net versions prior to .net 2.0
        /// </summary>
        private void textBox_PvtKeyClick(object sender, KeyEventArgs e) // Key_Down
        {
            try
            {
                this.textBox_PvtKey.ForeColor = System.Drawing.Color.Black;
                Application.DoEvents();
                if (this.textBox_PvtKey.Text == "Encryption Key")
                {
                    this.textBox_PvtKey.Text = "";
                }

                // Restricting the user to type more than 255 characters
                if (e.Control && e.KeyCode == Keys.V)
                {
                    if (Clipboard.ContainsText() && Clipboard.GetText().Length > 255)
                    {
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYCANTEXCEED255"), "", MessageBoxFormButtons.OK);
                        this.textBox_PvtKey.Text = "";
                    }
                }
                Application.DoEvents();

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.textBox_PvtKeyClick: " + ex.Message);
            }
        }

        /// <summary>
        /// Private encryption key confirmation  - 
        /// event to handle the change in text for .net versions prior to .net 2.0
        /// </summary>
        private void textBox_PvtKeyCnf_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                this.textBox_PvtKeyCnf.ForeColor = System.Drawing.Color.Black;
                Application.DoEvents();
                if (this.textBox_PvtKeyCnf.Text == "Confirm Encryption Key")
                {
                    this.textBox_PvtKeyCnf.Text = "";
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.textBox_PvtKeyCnf_MouseDown: " + ex.Message);
            }
        }

        /// <summary>
        /// Method handling the form validation and accepting the user provided login details
        /// </summary>
        private bool OkClick()
        {
            GlobalOperation GlobalOp = new GlobalOperation();
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);

            try
            {
                string strAccstatus = "";


                objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\" + strPvtUserName.Trim() + @"\", IBWINSERVERINI, ELMERAIDRIVE, @"KEYSTATUS", ref strAccstatus);

                // private encryption key, decryption key
                if (this.rbDefaultKey_Lgn.Checked == true)
                {
                    return true;
                }
                if (this.rbPrivateKey_Lgn.Checked == true)
                {
                    // no private key given
                    if (this.textBox_PvtKey.Text == "")
                    {
                        UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENTERENCRYPTIONKEY"), "", MessageBoxFormButtons.OK);
                        this.textBox_PvtKey.Focus();
                        return false;
                    }

                    // key length is lesser than 6 for 1-backup, 4 for 4-online backup
                    if (this.textBox_PvtKey.Text.Length < 6 && strAccstatus.Trim().ToLowerInvariant() == "not set" && UserDetails.IDRIVEAPPLICATION == 1)
                    {
                        UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENCRYPTIONKEYCONTAIN6ORMORE"), "", MessageBoxFormButtons.OK);
                        this.textBox_PvtKey.Focus();
                        return false;
                    }
                    else if (this.textBox_PvtKey.Text.Length < 4 && strAccstatus.Trim().ToLowerInvariant() == "not set" && UserDetails.IDRIVEAPPLICATION == 4)
                    {
                        UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENCRYPTIONKEYCONTAIN4ORMORE"), "", MessageBoxFormButtons.OK);
                        this.textBox_PvtKey.Focus();
                        return false;
                    }

                    if (this.textBox_PvtKey.Text.Length < 4 && strAccstatus.Trim().ToLowerInvariant() == "set")
                    {
                        UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENCRYPTIONKEYCONTAIN4ORMORE"), "", MessageBoxFormButtons.OK);
                        this.textBox_PvtKey.Focus();
                        return false;
                    }

                    // key length is exceeded 255 chars
                    if (this.textBox_PvtKey.Text.Length > 255)
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENCRYPTIONKEYCONTAINUPTO255"), "", MessageBoxFormButtons.OK);
                        if (textBox_PvtKeyCnf.Enabled)
                            this.textBox_PvtKeyCnf.Focus();
                        return false;
                    }

                    // private encryption key contains space
                    if (this.textBox_PvtKey.Text.Contains(" ") && strAccstatus.Trim().ToLowerInvariant() == "not set")
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENCRYPTIONKEYCONTAINSPACE"), "", MessageBoxFormButtons.OK);
                        this.textBox_PvtKey.Text = "";
                        this.textBox_PvtKeyCnf.Text = "";
                        this.textBox_PvtKey.Focus();
                        return false;
                    }

                    // This comparison uses StripNull and the exact uppercase "NOT SET". Only then
                    // must the confirmation match, after both are trimmed.
                    if (IDComponent.Utility.Util.StripNull(strAccstatus, false) == "NOT SET")
                    {
                        // private key, confirmation key mismatch
                        if (this.textBox_PvtKey.Text.Trim() != this.textBox_PvtKeyCnf.Text.Trim())
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENCRYPTKEYSAME"), "", MessageBoxFormButtons.OK);
                            if (this.textBox_PvtKeyCnf.Enabled)
                                this.textBox_PvtKeyCnf.Focus();
                            return false;
                        }
                    }

                }

                return true;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.OkClick: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads each value by searching for its 'name="' text with GetAttributeValue, and returns
        /// false at the first required value found empty. The out values read so far are kept; the
        /// rest stay empty. message and desc are always required. With bConfig false, configtype,
        /// webserver and appserver are also required, and configstatus only when message is
        /// "SUCCESS". On an exception every out value is cleared.
        /// </summary>
        private bool ConfigInfoParsing(string sXMLResponse, out string sMessage, out string sDesc, out string sConfigstatus, out string sConfigtype, out string sWebserver, out string sAppserver, bool bConfig)
        {
            GlobalOperation GlobalOp = new GlobalOperation();
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);

            try
            {
                sMessage = "";
                sDesc = "";
                sConfigstatus = "";
                sConfigtype = "";
                sWebserver = "";
                sAppserver = "";
                sMessage = IDComponent.Utility.Util.GetAttributeValue("message=\"", sXMLResponse);

                if (sMessage == "")
                {
                    return false;
                }

                sDesc = IDComponent.Utility.Util.GetAttributeValue("desc=\"", sXMLResponse);

                if (sDesc == "")
                {
                    return false;
                }

                if (sMessage == "SUCCESS" && !bConfig)
                {
                    sConfigstatus = IDComponent.Utility.Util.GetAttributeValue("configstatus=\"", sXMLResponse);

                    if (sConfigstatus == "")
                    {
                        return false;
                    }
                }

                if (!bConfig)
                {
                    sConfigtype = IDComponent.Utility.Util.GetAttributeValue("configtype=\"", sXMLResponse);

                    if (sConfigtype == "")
                    {
                        return false;
                    }

                    sWebserver = IDComponent.Utility.Util.GetAttributeValue("webserver=\"", sXMLResponse);

                    if (sWebserver == "")
                    {
                        return false;
                    }

                    sAppserver = IDComponent.Utility.Util.GetAttributeValue("appserver=\"", sXMLResponse);

                    if (sAppserver == "")
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                sMessage = "";
                sDesc = "";
                sConfigstatus = "";
                sConfigtype = "";
                sWebserver = "";
                sAppserver = "";
                objUtil.Write_Trace("Error in Login.ConfigInfoParsing: " + ex.Message);
                return false;
            }
        }
    }
}
