/*
 * Drives the login form: completing a login, loading saved credentials into the form, switching
 * the main window between logged-in and logged-out states, and refreshing the Wi-Fi list.
 * btnContinue_Click checks the user's KEYSTATUS in the per-user server ini. If a key is already
 * set, it stores the private key and logs in without contacting the server. Otherwise it posts a
 * form-encoded configure-account request, parses the reply, and on success records the key type
 * and logs in. Both paths end in SetUserDetails, which fills the shared UserDetails singleton and
 * persists credentials, and then SetLogin, which updates the main window. Login_Load reads back
 * the ini values and password file that SetUserDetails writes, and uses them to prefill the form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using IDComponent.Utility;
using System.IO;
using System.Web;
using Client.Utility;
using UserControls;
using UserControls.Utility;
using System.Drawing;
using IDComponent;
using IDComponent.Connect;
using System.Threading;
using IDComponent.Wifi;

namespace Client.Forms
{
    /// <summary>
    /// provvides login, sign up and forgot password UI
    /// </summary>
    public partial class Login : Form
    {
        /// <summary>
        /// Handles the Continue button. The per-user folder is always built as glb.sLogPath +
        /// IBCOMMON + "\" + the trimmed strPvtUserName. The KEYSTATUS value read from it decides
        /// between a local-only login ("SET") and a server request ("NOT SET").
        /// </summary>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            // Status holds KEYSTATUS at first and is later overwritten by ConfigInfoParsing. sVal
            // stays empty unless KEYSTATUS is "NOT SET".
            string Status = "", status = "", pwd = "", url = "", resp = "", sVal = "", tokenval = "", pvtkey = "", datacenter = String.Empty;
            // This is the relative request path. When APP_ID is "1" it becomes
            // "/sc/evs/configureAccount?".
            string ctrlpaneltemp = "/evs/configureAccount?";
            GlobalOperation glb = new GlobalOperation();
            HttpConnect httpCon = new HttpConnect(glb.sLogPath, glb.sEXEPath);
            Util objUtil = new Util(glb.sLogPath, glb.sEXEPath);
            Main_UI objMainUi = null;
            // Main_UI is looked up only outside CopyMigrate and CMCFMWithTray mode. Every later
            // use of objMainUi in this method is guarded by the same condition, so it is never
            // dereferenced while null.
            if (!IDGlobal.CopyMigrate && !IDGlobal.CMCFMWithTray)
            {
                objMainUi = (Main_UI)Application.OpenForms["Main_UI"];
            }

            try
            {

                // KEYSTATUS is read before OkClick runs. OkClick returning false ends the handler
                // before anything is written to files, the registry or the server.
                objUtil.ReadUserProfile(glb.sLogPath + IBCOMMON + "\\" + strPvtUserName.Trim() + "\\",
                    IBWINSERVERINI, ELMERAIDRIVE, "KEYSTATUS", ref Status);

                if (!OkClick())
                    return;
                // The proxy setting is read once and reused for both the configure request and the
                // private-cloud follow-up login.
                bool bUseProxy = glb.GetProxyStatus();

                // The key is already configured on the server, so the encrypted key is written
                // locally and login completes without a request. The same encrypted value goes to
                // the PVT_KEY file in the login user's folder and in the sync user's folder.
                if (Status == "SET")
                {
                    objUtil.WriteFile(glb.sLogPath + IBCOMMON + "\\" + strPvtUserName.Trim(),
                        Constants.PVT_KEY, Util.EncryptPwd(textBox_PvtKey.Text.Trim()), System.Text.Encoding.Unicode);

                    objUtil.WriteFile(glb.sLogPath + IBCOMMON + "\\" + Client.Utility.UserDetails.GetUserDetailsObj().sSyncUsername.Trim(),
                        Constants.PVT_KEY, Util.EncryptPwd(textBox_PvtKey.Text.Trim()), System.Text.Encoding.Unicode);

                    // The encrypted key is stored under both HKEY_CURRENT_USER and
                    // HKEY_LOCAL_MACHINE, with the value name set to the username followed by
                    // "encw".
                    Util.WriteIntoRegistry("HKEY_CURRENT_USER", "SOFTWARE\\" + IDREGPATH, strPvtUserName.Trim() + "encw", Util.EncryptPwd(textBox_PvtKey.Text.Trim()), "String");
                    Util.WriteIntoRegistry("HKEY_LOCAL_MACHINE", "SOFTWARE\\" + IDREGPATH, strPvtUserName.Trim() + "encw", Util.EncryptPwd(textBox_PvtKey.Text.Trim()), "String");

                    string strTemp = "";
                    // Reads the encrypted password that SetUserDetails saved as <user>.txt. It is
                    // decrypted next and used only when the user is already logged in.
                    objUtil.Read_File(glb.sLogPath + IBCOMMON + "\\" + strPvtUserName.Trim() + "\\",
                        strPvtUserName.Trim() + ".txt", ref strTemp);

                    strTemp = Util.DecryptPwd(strTemp);

                    // objMainUi stays null in CopyMigrate or CMCFMWithTray mode, so the main
                    // window is updated only outside those modes.
                    if (!IDGlobal.CopyMigrate && !IDGlobal.CMCFMWithTray)
                    {
                        objMainUi.ShowHideVisualImg(false, "backup", false);
                        objMainUi.IsShowUpgrade();
                        this.Hide();
                    }

                    // On a first login the typed password is used. If bLogedin is already true,
                    // the stored password replaces whatever is in the password box.
                    if (!Client.Utility.UserDetails.GetUserDetailsObj().bLogedin)
                    {
                        pwd = textBox_Password.Text.Trim();
                    }
                    else
                    {
                        pwd = strTemp.Trim();
                    }


                    // Both flags are true, so SetUserDetails also rewrites the ini entries,
                    // password file and registry values before SetLogin enables the main window.
                    SetUserDetails(strPvtUserName.Trim(),
                        pwd,
                        textBox_PvtKey.Text.Trim(), true, true);

                    SetLogin(true);
                    return;
                }

                // Builds the form body for the configure request. UrlEncode keeps characters such
                // as "&", "=" or spaces in the values from splitting fields; for example, a
                // password "a b&c" is sent as "a+b%26c". For any other KEYSTATUS value sVal stays
                // empty, and the request below is sent with an empty body.
                if (Status == "NOT SET")
                {
                    if (rbDefaultKey_Lgn.Checked)
                    {
                        sVal = "uid=" + HttpUtility.UrlEncode(strPvtUserName.Trim()) + "&" +
                        "pwd=" + HttpUtility.UrlEncode(textBox_Password.Text.Trim()) + "&" +
                        "enctype=default";
                    }
                    else
                    {
                        // With a private key, the value from the confirmation box is the one sent
                        // to the server.
                        sVal = "uid=" + HttpUtility.UrlEncode(strPvtUserName.Trim()) + "&" +
                        "pwd=" + HttpUtility.UrlEncode(textBox_Password.Text.Trim()) + "&" +
                        "enctype=private&pvtkey=" + HttpUtility.UrlEncode(textBox_PvtKeyCnf.Text.Trim());
                    }

                }

                // The default server address comes from the QUOTASERVER entry of the server
                // profile.
                objUtil.ReadServerProfile(glb.sLogPath + IBCOMMON + "\\", IBWINSERVERINI, ELMERAIDRIVE,
                    "QUOTASERVER", strPvtUserName.Trim(), textBox_Password.Text.Trim(), ref url);

                objUtil.ReadUserProfile(glb.sLogPath + "\\" + IBCOMMON + "\\"
                    + strPvtUserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "DATACENTER", ref datacenter);

                if (!string.IsNullOrEmpty(datacenter) && datacenter.ToUpper() == "PRIVATECLOUD")
                {
                    string Val_DataCenterType = string.Empty;
                    objUtil.ReadUserProfile(glb.sLogPath + IBCOMMON + "\\" + strPvtUserName.Trim() + "\\",
                        IBWINSERVERINI, ELMERAIDRIVE, "DATACENTERTYPE", ref Val_DataCenterType);
                    if (!string.IsNullOrEmpty(Val_DataCenterType) && Val_DataCenterType.ToUpper() == "LOCALPRIVATECLOUD")
                        objUtil.ReadServerProfile(glb.sLogPath + IBCOMMON + "\\", IBWINSERVERINI, ELMERAIDRIVE,
                        "QUOTASERVERIP", strPvtUserName.Trim(), textBox_Password.Text.Trim(), ref url);

                    string val_webPort = string.Empty;
                    objUtil.ReadServerProfile(glb.sLogPath + IBCOMMON + "\\", IBWINSERVERINI, ELMERAIDRIVE,
                        "WEBPORT", strPvtUserName.Trim(), textBox_Password.Text.Trim(), ref val_webPort);

                    if (!string.IsNullOrEmpty(val_webPort))
                    {
                        url = url + ":" + val_webPort;
                    }
                }


                // For APP_ID "1" the address is re-read from QUOTASERVER, which replaces any
                // private-cloud address and port chosen above. The path also gains the "/sc"
                // prefix.
                if (APP_ID == "1")
                {
                    objUtil.ReadServerProfile(glb.sLogPath + IBCOMMON + "\\", IBWINSERVERINI, ELMERAIDRIVE,
                    "QUOTASERVER", strPvtUserName.Trim(), textBox_Password.Text.Trim(), ref url);
                    ctrlpaneltemp = "/sc" + ctrlpaneltemp;
                }
                // The raw server reply lands in resp and is parsed next.
                httpCon.ExecutePost(url, ctrlpaneltemp, sVal, bUseProxy, "POST", out resp, "application/x-www-form-urlencoded");


                // ConfigInfoParsing overwrites Status, url, pwd and the other out values, but only
                // Status is checked afterwards. When parsing returns false, no message is shown
                // and control falls through to hiding the form.
                if (ConfigInfoParsing(resp, out Status, out status, out url, out pwd, out tokenval, out pvtkey, true))
                {
                    if (Status == "SUCCESS")
                    {
                        // For a default key, "DEFAULTACCOUNT" is passed as the key. Because it is
                        // non-empty, SetUserDetails writes it to the PVT_KEY file.
                        if (rbDefaultKey_Lgn.Checked)
                        {
                            objUtil.WriteUserServerProfile("KEYSTATUS", "SET", strPvtUserName.Trim());
                            objUtil.WriteUserServerProfile("KEYTYPE", "DEFAULT", strPvtUserName.Trim());
                            SetUserDetails(strPvtUserName.Trim(), textBox_Password.Text.Trim(), "DEFAULTACCOUNT", true, true);
                            SetLogin(true);
                        }
                        else
                        {

                            // The private key is stored in files and the registry before KEYSTATUS
                            // is set to "SET". The next Continue click therefore takes the
                            // local-only branch.
                            objUtil.WriteFile(glb.sLogPath + IBCOMMON + "\\" + strPvtUserName.Trim()
                                , Constants.PVT_KEY, Util.EncryptPwd(textBox_PvtKeyCnf.Text.Trim()), System.Text.Encoding.Unicode);

                            objUtil.WriteFile(glb.sLogPath + IBCOMMON + "\\" + Client.Utility.UserDetails.GetUserDetailsObj().sSyncUsername.Trim(),
                                Constants.PVT_KEY, Util.EncryptPwd(textBox_PvtKey.Text.Trim()), System.Text.Encoding.Unicode);

                            Util.WriteIntoRegistry("HKEY_CURRENT_USER", "SOFTWARE\\" + IDREGPATH, strPvtUserName.Trim() + "encw", Util.EncryptPwd(textBox_PvtKeyCnf.Text.Trim()), "String");
                            Util.WriteIntoRegistry("HKEY_LOCAL_MACHINE", "SOFTWARE\\" + IDREGPATH, strPvtUserName.Trim() + "encw", Util.EncryptPwd(textBox_PvtKeyCnf.Text.Trim()), "String");

                            // KEYSTATUS and KEYTYPE are recorded in the user's server profile so
                            // that later runs skip the configure request.
                            objUtil.WriteUserServerProfile("KEYSTATUS", "SET", strPvtUserName.Trim());
                            objUtil.WriteUserServerProfile("KEYTYPE", "PRIVATE", strPvtUserName.Trim());

                            SetUserDetails(strPvtUserName.Trim(), textBox_Password.Text.Trim(), textBox_PvtKeyCnf.Text.Trim(), true, true);
                            SetLogin(true);
                        }

                        string datacenter1 = string.Empty;
                        objUtil.ReadUserProfile(glb.sLogPath + "\\" + IBCOMMON + "\\"
                            + strPvtUserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "DATACENTER", ref datacenter1);

                        // For a private-cloud data center, a further login call is made with the
                        // "AppLogin" tag, using the same credentials and proxy setting.
                        if (!string.IsNullOrEmpty(datacenter) && datacenter.ToUpper() == "PRIVATECLOUD")
                        {
                            Authentication objAuthentication = new Authentication(glb.sLogPath, glb.sEXEPath);
                            GlobalOperation objGb = new GlobalOperation();
                            string strResponse = String.Empty;
                            SyncLoginOutData objData = new SyncLoginOutData();
                            objAuthentication.Cont_login(strPvtUserName.Trim(), textBox_Password.Text.Trim(), bUseProxy, ref strResponse, ref objData, "AppLogin");
                        }

                    }
                    else
                    {
                        // Any status other than SUCCESS shows the localized error and returns,
                        // leaving the login form visible for another attempt.
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_UNABLESETPVTKEY"), "", MessageBoxFormButtons.Info);
                        return;
                    }
                }

                // Reached after a successful setup, or when the reply could not be parsed. The
                // main window refreshes and the login form hides.
                if (!IDGlobal.CopyMigrate && !IDGlobal.CMCFMWithTray)
                {
                    objMainUi.ShowHideVisualImg(false, "backup", false);
                    objMainUi.IsShowUpgrade();


                    this.Hide();
                }
            }
            catch (Exception ex)
            {
                // Errors are only written to the trace log. The form keeps whatever state it
                // reached.
                objUtil.Write_Trace("Error in Login.btnContinue_Click: " + ex.Message);
            }

        }

        /// <summary>
        /// Records the logged-in user in the UserDetails singleton. When bWrittoINIFile is true, it
        /// also persists the credentials to ini files, password and key files, and the registry. It
        /// then launches helper executables where needed, encodes the stored credentials, and
        /// clears the form's text boxes.
        /// </summary>
        private void SetUserDetails(string strUsername, string strPassword, string pvtkey, bool bLogin, bool bWrittoINIFile)
        {
            GlobalOperation glb = new GlobalOperation();
            Util objUtil = new Util(glb.sLogPath, glb.sEXEPath);
            string rsynctype = "";
            string isEncStorage = string.Empty;
            try
            {
                // The singleton fields are set first, so code triggered later in this method
                // already sees the new user.
                Client.Utility.UserDetails.GetUserDetailsObj().sUsername = strUsername;
                Client.Utility.UserDetails.GetUserDetailsObj().sPassword = strPassword;
                Client.Utility.UserDetails.GetUserDetailsObj().sPvtKey = pvtkey;

                Client.Utility.UserDetails.GetUserDetailsObj().bLogedin = bLogin;
                if (!string.IsNullOrEmpty(strUsername))
                {
                    // Detects a change of user by comparing case-insensitively: "Alice" after
                    // "alice" counts as the same user. On a change, the previous user's records
                    // are deleted, DELETEUSERDETAILS is sent over TCP, LoginChanged is raised with
                    // the old and new names, and prevuser takes strPvtUserName.
                    if (!string.IsNullOrEmpty(prevuser) && prevuser.ToLowerInvariant() != strUsername.Trim().ToLowerInvariant())
                    {
                        FileBackup fileBack = null;
                        fileBack = new FileBackup(glb.sLogPath);
                        fileBack.DeletePrevUserRecord(strUsername, IDComponent.Utility.Util.StripSpecialChars(System.Environment.UserName));
                        string fname = IDComponent.Utility.Util.StripSpecialChars(System.Environment.UserName);
                        IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(new IDComponent.TCP.TCPCommand(IDComponent.TCP.Commands.DELETEUSERDETAILS, fname));
                        if (LoginChanged != null)
                        {
                            LoginChanged(this, new Util.UserChangedEventArgs(prevuser, strPvtUserName));
                        }
                        prevuser = strPvtUserName;

                        IsUserChanged = true;
                    }
                    else if (string.IsNullOrEmpty(prevuser) && !string.IsNullOrEmpty(strUsername))
                    {
                        IsUserChanged = true;
                    }
                    else
                    {
                        IsUserChanged = false;
                    }
                }


                Main_UI objMainUi = null;
                if (!IDGlobal.CopyMigrate && !IDGlobal.CMCFMWithTray)
                {
                    objMainUi = (Main_UI)Application.OpenForms["Main_UI"];
                }

                // Runs only for the IBWIN application, and only when ReadServerProfile reports
                // that it found ACCTYPE. A type equal to OBMPIBWIN marks the user as an rsync
                // user. ENCON "1" marks encrypted storage; any other value, including empty,
                // clears the flag. The listing is then recalculated.
                if (Client.Utility.UserDetails.IDRIVEAPPLICATION == (int)AppIDs.IBWIN && //IBWIN = 4
                    objUtil.ReadServerProfile(glb.sLogPath + IBCOMMON + "\\", IBWINSERVERINI, ELMERAIDRIVE,
                    "ACCTYPE", strUsername, strPassword, ref rsynctype))
                {
                    if (rsynctype != "" && rsynctype == Constants.OBMPIBWIN) //IBWIN
                    {
                        Client.Utility.UserDetails.GetUserDetailsObj().bIsRsyncUser = true;
                        objUtil.ReadUserProfile(glb.sLogPath + IBCOMMON + "\\" + glb.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ENCON", ref isEncStorage);
                        if (isEncStorage == "1")
                        {
                            Client.Utility.UserDetails.GetUserDetailsObj().bRsyncEncStorage = true;
                        }
                        else
                        {
                            Client.Utility.UserDetails.GetUserDetailsObj().bRsyncEncStorage = false;
                        }
                        Clientutil clUtil = new Clientutil();
                        clUtil.RecalculateListing("Login");
                    }
                    else
                    {
                        Client.Utility.UserDetails.GetUserDetailsObj().bIsRsyncUser = false;
                    }
                }

                if (!IDGlobal.CopyMigrate && !IDGlobal.CMCFMWithTray)
                {
                    objMainUi.UpdateRemoteManageLockSettings(strUsername);
                }
                // For the rsync applications, or an rsync user, the bandwidth label and icon are
                // hidden and the main window's sync CGI flag is reset.
                if (Client.Utility.UserDetails.IDRIVEAPPLICATION == (int)AppIDs.RSYNC || //RSYNC
                    Client.Utility.UserDetails.IDRIVEAPPLICATION == (int)AppIDs.RSYNCCONSOLE || //RSYNCCONSOLE
                    Client.Utility.UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    lblBWRate_Lgn.Hide();
                    pic_ShowBW.Hide();

                    if (!IDGlobal.CopyMigrate && !IDGlobal.CMCFMWithTray)
                    {
                        objMainUi.bIsSyncCGICalled = false;
                    }
                }

                // EmailUserName takes the text typed in the form. The previous UserName is read
                // before it is overwritten, so that the LoginCommand sent below carries both the
                // new and the old names.
                if (bWrittoINIFile)
                {
                    objUtil.WriteUserProfile(glb.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "EmailUserName",
                        textBox_Username.Text.Trim());

                    string existusername = string.Empty;
                    objUtil.ReadUserProfile(glb.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref existusername);

                    objUtil.WriteUserProfile(glb.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName",
                        strUsername);

                    // The encrypted password goes to <user>\<user>.txt. Login_Load and
                    // btnContinue_Click read this same file back.
                    objUtil.WriteFile(glb.sLogPath + IBCOMMON + "\\" + strUsername.Trim() + "\\"
                        , strUsername.Trim() + ".txt", Util.EncryptPwd(strPassword), System.Text.Encoding.Unicode);

                    // The PVT_KEY file is written only when a key was passed. An empty key leaves
                    // any existing file untouched.
                    if (pvtkey != "")
                    {
                        objUtil.WriteFile(glb.sLogPath + IBCOMMON + "\\" + strUsername.Trim() + "\\"
                            , Constants.PVT_KEY, Util.EncryptPwd(pvtkey), System.Text.Encoding.Unicode);
                    }

                    IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(new IDComponent.TCP.LoginCommand(true, strUsername, existusername));

                    IDComponent.LDB.ManageDBWrapper.Instance.AddDBManager(Util.StripSpecialChars(Util.GetCurrentProfilename()), strUsername);

                    // StatusKey records the Remember Me box as "1" or "0". Login_Load uses it to
                    // decide whether to prefill the password.
                    if (checkBox_RememberMe_Lgn.Checked) //StatusKey
                    {
                        objUtil.WriteUserProfile(glb.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                            ELMERAIDRIVE, "StatusKey", "1");
                    }
                    else
                    {
                        objUtil.WriteUserProfile(glb.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                            ELMERAIDRIVE, "StatusKey", "0");
                    }

                    if (!IDGlobal.CopyMigrate && !IDGlobal.CMCFMWithTray)
                    {
                        objMainUi.SetUserName(strUsername);
                    }
                    objUtil.WriteUserProfile(glb.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                        ELMERAIDRIVE, "MultiPC", "1");

                    objUtil.WriteUserProfile(glb.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                       ELMERAIDRIVE, "LocalDBVer", "1");

                    // CurrLogin is written under both registry hives, with the same value in each.
                    Util.WriteIntoRegistry("HKEY_CURRENT_USER", "SOFTWARE\\" + IDREGPATH, "CurrLogin", strUsername.Trim(), "String");
                    Util.WriteIntoRegistry("HKEY_LOCAL_MACHINE", "SOFTWARE\\" + IDREGPATH, "CurrLogin", strUsername.Trim(), "String");
                }

                try
                {
                    // The ini keeps a comma-separated list of usernames for auto-complete. Stored
                    // "a,b" plus typed "c" becomes "a,b,c". Starting from an empty list gives
                    // ",c", which Trim(',') saves as "c". The Contains check is case-sensitive, so
                    // "A" and "a" are both kept. Any error here is swallowed so the login
                    // continues.
                    string sAutoCompVal = string.Empty;
                    objUtil.ReadFromIni(glb.sLogPath + Constants.IBCOMMON + "\\", Constants.STR_AUTOCOMPLINI, Constants.STR_AUTOCOMPLINI_APPLOGIN, "UserName", ref sAutoCompVal);

                    List<string> listChk = new List<string>(sAutoCompVal.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries));

                    if (!listChk.Contains(textBox_Username.Text))
                    {
                        sAutoCompVal = sAutoCompVal + "," + textBox_Username.Text;

                        objUtil.WriteIntoIni(glb.sLogPath + Constants.IBCOMMON + "\\", Constants.STR_AUTOCOMPLINI, Constants.STR_AUTOCOMPLINI_APPLOGIN, "UserName", sAutoCompVal.Trim(','));
                    }

                    textBox_Username.Invalidate();

                    // The suggestion source is rebuilt from the updated list, with empty entries
                    // dropped.
                    if (!string.IsNullOrEmpty(sAutoCompVal.Trim(',')))
                    {
                        string[] sTempChkpathArry = sAutoCompVal.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        AutoCompleteStringCollection acscollection = new AutoCompleteStringCollection();
                        acscollection.AddRange(sTempChkpathArry);
                        textBox_Username.AutoCompleteCustomSource = acscollection;
                    }

                    listChk.Clear();
                }
                catch { }

                // Only for a login under APP_ID "4". For other account types, the check is only
                // whether the web executable is running. For the OBMPIBWIN type in CMCFMWithTray
                // mode, the auth-key executable is started if it is not running and its file
                // exists.
                if (bLogin && APP_ID == "4")//IBWIN
                {
                    string IsWebManage = "";
                    string strAcctype = string.Empty;
                    objUtil.ReadUserProfile(glb.sLogPath + IBCOMMON + "\\" + strUsername.Trim() + "\\",
                        IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref strAcctype);

                    if (strAcctype.ToLowerInvariant() != Constants.OBMPIBWIN.ToLowerInvariant()) //IBWIN
                    {
                        IDComponent.Utility.Util.IsExeRunning(Constants.strWebExe);
                    }
                    else // IF IBWIN
                    {
                        if (IDGlobal.CMCFMWithTray)
                        {
                            if (!IDComponent.Utility.Util.IsAuthKeyRunning())
                            {
                                if (File.Exists(glb.sEXEPath + Constants.strAuthExe))
                                {
                                    IDComponent.Utility.Util.StartAuthKeyExe(strUsername.Trim(), strPassword.Trim());
                                    Thread.Sleep(7000); //SLEEPING SINCE ACCOUNT CREATION BY AUTHKEYEXE.
                                }
                            }
                        }
                        // When ProceedWithOperation is true, ErrVal and WebManage are reset to
                        // "0". The WebManage read that follows then returns "0", so the web
                        // executable is not launched in that case.
                        if (ProceedWithOperation())
                        {
                            objUtil.WriteUserProfile(glb.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, "OLWA", "ErrVal", "0");
                            objUtil.WriteUserProfile(glb.sLogPath + IBCOMMON + "\\" + strUsername.Trim() + "\\", IBWINSERVERINI,
        ELMERAIDRIVE, "WebManage", "0");
                            IDComponent.Utility.Util.IsExeRunning(Constants.strWebExe);
                        }
                        objUtil.ReadUserProfile(glb.sLogPath + IBCOMMON + "\\" + strUsername.Trim() + "\\",
                                IBWINSERVERINI, ELMERAIDRIVE, "WebManage", ref IsWebManage);
                        // An empty or "1" WebManage starts the web executable. WebManage is set to
                        // "1" first, and the executable gets the numeric application ID as its
                        // argument; for example, an ID of 4 is passed as "4".
                        if (IsWebManage == "" || IsWebManage == "1")
                        {
                            if (File.Exists(glb.sEXEPath + Constants.strWebExe))
                            {
                                objUtil.WriteUserProfile(glb.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, "OLWA", "ErrVal", "0");
                                objUtil.WriteUserProfile(glb.sLogPath + IBCOMMON + "\\" + strUsername.Trim() + "\\", IBWINSERVERINI,
                                ELMERAIDRIVE, "WebManage", "1");
                                IDComponent.Utility.Util.IsExeRunning(Constants.strWebExe);
                                // The short sleep and DoEvents let the form process pending
                                // messages before the launch.
                                Thread.Sleep(100);
                                Application.DoEvents();
                                ProcessStartInfo pinfo = new ProcessStartInfo();



                                pinfo.FileName = glb.sEXEPath + Constants.strWebExe;

                                pinfo.Arguments = Client.Utility.UserDetails.IDRIVEAPPLICATION.ToString();

                                // The process is started with no window and without the shell, so
                                // it runs hidden.
                                pinfo.CreateNoWindow = true;
                                pinfo.UseShellExecute = false;
                                pinfo.WindowStyle = ProcessWindowStyle.Hidden;
                                if (File.Exists(pinfo.FileName))
                                {
                                    Process.Start(pinfo);
                                }
                            }
                        }
                    }
                }

                // For RSYNC with sync enabled, the sync account's password and key files are also
                // written, into the sync user's folder.
                if (Client.Utility.UserDetails.IDRIVEAPPLICATION == (int)AppIDs.RSYNC && objUtil.IsSyncEnabled(strUsername))
                {
                    objUtil.WriteFile(glb.sLogPath + IBCOMMON + "\\" + Client.Utility.UserDetails.GetUserDetailsObj().sSyncUsername.Trim() + "\\"
                        , Client.Utility.UserDetails.GetUserDetailsObj().sSyncUsername.Trim() + ".txt", Util.EncryptPwd(Client.Utility.UserDetails.GetUserDetailsObj().sSyncPassword), System.Text.Encoding.Unicode);

                    if (pvtkey != "")
                    {
                        objUtil.WriteFile(glb.sLogPath + IBCOMMON + "\\" + Client.Utility.UserDetails.GetUserDetailsObj().sSyncUsername.Trim() + "\\"
                            , Constants.PVT_KEY, Util.EncryptPwd(pvtkey), System.Text.Encoding.Unicode);
                    }

                    if (Client.Utility.UserDetails.GetUserDetailsObj().sSyncUsername != string.Empty &&
                        Client.Utility.UserDetails.GetUserDetailsObj().sSyncPassword != string.Empty)
                    {
                        // The password is encoded, and the key is encoded only when the enctxtfile
                        // is missing, so an existing key encoding is not redone.
                        Encode_EVS(objUtil, "stringencodepswd");

                        if (!File.Exists(glb.sLogPath + IBCOMMON + "\\" + Client.Utility.UserDetails.GetUserDetailsObj().sSyncUsername.Trim()
                            + "\\" + Constants.enctxtfile))
                        {
                            Encode_EVS(objUtil, "stringencodekey");
                        }
                    }
                }

                // The same encoding is applied for the login user, but only when both the name and
                // the password are non-empty.
                if (strUsername != "" && strPassword != "")
                {
                    Encode_EVS(objUtil, "stringencodepswd");

                    if (!File.Exists(glb.sLogPath + IBCOMMON + "\\" + strUsername.Trim() + "\\" + Constants.enctxtfile))
                    {
                        Encode_EVS(objUtil, "stringencodekey");
                    }
                }

                // The fields are cleared only when every step above succeeded. An exception skips
                // this and is only traced.
                textBox_Username.Text = "";
                textBox_Password.Text = "";
                textBox_PvtKey.Text = "";
                textBox_PvtKeyCnf.Text = "";
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.SetUserDetails: " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the Loggedin flag under glb.sAppPath and switches the main window's controls on
        /// or off. On login it also passes bLoginContinue as the forced-login flag and reloads the
        /// user details. If no form named Main_UI is open, the lookup yields null. The resulting
        /// exception is only traced, after the ini value has already been written.
        /// </summary>
        public void SetLogin(bool bLogin)
        {
            GlobalOperation glb = new GlobalOperation();
            Util objUtil = new Util(glb.sLogPath, glb.sEXEPath);
            try
            {
                Main_UI objMainUi = (Main_UI)Application.OpenForms["Main_UI"];
                if (bLogin)
                {
                    objUtil.WriteUserProfile(glb.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                        ELMERAIDRIVE, "Loggedin", "1");
                    objMainUi.IsForcedLogin = bLoginContinue;
                    objMainUi.EnableControls(true);
                    objMainUi.LoadUserDetails();
                }
                else
                {
                    objUtil.WriteUserProfile(glb.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                        ELMERAIDRIVE, "Loggedin", "0");
                    objMainUi.EnableControls(false);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.SetLogin: " + ex.Message);
            }
        }

        /// <summary>
        /// Prepares the form when it loads. For the rsync applications the bandwidth and
        /// account-settings controls are hidden. StatusKey is read first, because it decides both
        /// the password prefill and the Remember Me box.
        /// </summary>
        private void Login_Load(object sender, EventArgs e)
        {
            string sStatKey = "", strUsername = "", pwd = "";
            GlobalOperation glb = new GlobalOperation();
            Util objUtil = new Util(glb.sLogPath, glb.sEXEPath);
            try
            {
                if (Client.Utility.UserDetails.IDRIVEAPPLICATION == (int)AppIDs.RSYNC || //RSYNC
                    Client.Utility.UserDetails.IDRIVEAPPLICATION == (int)AppIDs.RSYNCCONSOLE) //RSYNCCONSOLE
                {
                    lblBWRate_Lgn.Hide();
                    pic_ShowBW.Hide();
                    lblAccSettings_Lgn.Hide();
                }

                objUtil.ReadUserProfile(glb.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                            ELMERAIDRIVE, "StatusKey", ref sStatKey);

                // In CMCFMWithTray mode with Loggedin "1", if the auth-key executable is not
                // running, it is restarted with the saved username and decrypted password. The
                // form then waits seven seconds.
                if (IDGlobal.CMCFMWithTray)
                {
                    string IsLoggedIn = string.Empty;
                    objUtil.ReadUserProfile(glb.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                                ELMERAIDRIVE, "Loggedin", ref IsLoggedIn);
                    if (IsLoggedIn == "1")
                    {
                        if (!IDComponent.Utility.Util.IsAuthKeyRunning())
                        {
                            objUtil.ReadUserProfile(glb.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                                ELMERAIDRIVE, "UserName", ref strUsername);
                            if (strUsername != "")
                            {
                                objUtil.Read_File(glb.sLogPath + Constants.IBCOMMON + "\\" + strUsername.Trim() + "\\",
                                strUsername.Trim() + ".txt", ref pwd);

                                pwd = Util.DecryptPwd(pwd);

                                if (File.Exists(glb.sEXEPath + Constants.strAuthExe))
                                {
                                    IDComponent.Utility.Util.StartAuthKeyExe(strUsername.Trim(), pwd.Trim(), false);
                                    Thread.Sleep(7000);
                                }
                            }
                        }
                    }
                }

                string strEmailUser = "";
                objUtil.ReadUserProfile(glb.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE,
                    "EmailUserName", ref strEmailUser);

                // Prefill happens only when no EmailUserName is stored. The saved UserName then
                // fills the box and locks it.
                if (strEmailUser == "")
                {
                    strEmailUser = "";
                    objUtil.ReadUserProfile(glb.sLogPath + IBCOMMON + "\\",
                        IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref strEmailUser);
                    if (strEmailUser.Trim() != "")
                    {
                        textBox_Username.Text = strEmailUser.Trim();
                        textBox_Username.Enabled = false;

                        strUsername = "";
                        // With StatusKey "1" or missing, the saved password file is read and
                        // decrypted into the locked password box. The strUsername variable is
                        // reused here to hold the encrypted text.
                        if (sStatKey == "1" || sStatKey == "")
                        {
                            objUtil.Read_File(glb.sLogPath + Constants.IBCOMMON + "\\" + strEmailUser.Trim() + "\\",
                                strEmailUser.Trim() + ".txt", ref strUsername);

                            if (strUsername.Trim() != "")
                            {
                                textBox_Password.Text = Util.DecryptPwd(strUsername);
                                textBox_Password.Enabled = false;
                            }
                        }
                        else
                        {
                            textBox_Password.Text = "";
                        }
                    }

                }

                // Only "0" clears Remember Me. An empty value or any other value checks it.
                if (sStatKey == "0")
                {
                    checkBox_RememberMe_Lgn.Checked = false;
                }
                else
                {
                    checkBox_RememberMe_Lgn.Checked = true;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.Login_Load: " + ex.Message);
            }
        }

        /// <summary>
        /// Fills the Wi-Fi list box. A call from another thread re-invokes this method on the UI
        /// thread and returns.
        /// </summary>
        private void RefreshWifiList()
        {
            try
            {
                if (listBox_WifiList.InvokeRequired)
                {
                    Invoke(new MethodInvoker(() => { RefreshWifiList(); }));
                    return;
                }

                // The list binds each entry's Key as the displayed text and its Value as the
                // selected value. When any networks are found, the first one is selected and the
                // password box is shown for it. Any error is swallowed.
                m_WifiList = IDComponent.Wifi.WifiManager.Instance.GetSSIDWithMacID();
                listBox_WifiList.DataSource = new BindingSource(m_WifiList, null);
                listBox_WifiList.DisplayMember = "Key";
                listBox_WifiList.ValueMember = "Value";

                if (listBox_WifiList.Items.Count > 0)
                {
                    listBox_WifiList.SelectedIndex = 0;
                    ShowWiFiPasswordtextbox();
                }
            }
            catch { }

        }

        //exit
        private void btnExit_Click(object sender, EventArgs e)
        {
            // The form is hidden rather than closed, so the same instance can be shown again.
            // Errors are logged through the objUtil field.
            try
            {
                this.Hide();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Login.btnExit_Click: " + ex.Message);
            }
        }

        private void panel_DisConnect_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Measures the label's text with word wrapping at the label's current width and unbounded
        /// height. A result below one line is raised to the font height, and the label's vertical
        /// padding is added. For example, three wrapped lines of height 15 with padding 2+2 give
        /// about 49.
        /// </summary>
        public int CalcLabelHeight(Label lbl)
        {
            Size proposedSize = new Size(lbl.ClientSize.Width, int.MaxValue);
            proposedSize = TextRenderer.MeasureText(lbl.Text, lbl.Font, proposedSize, TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
            int ht = proposedSize.Height;
            if (ht < lbl.Font.Height) ht = lbl.Font.Height;
            return ht + lbl.Padding.Vertical;
        }

        /// <summary>
        /// The parameterless form passes 0 to the overload.
        /// </summary>
        private void SetWinSizeProper()
        {
            SetWinSizeProper(0);
        }
    }
}
