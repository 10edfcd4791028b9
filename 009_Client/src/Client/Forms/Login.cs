/*
 * Runs a borderless WinForms login window that swaps between several panels in one form: password
 * login, single sign-on, private-key entry, disconnect, and two Wi-Fi screens. The constructor
 * builds the utility used for tracing and INI access, loads resource-named file keys, applies
 * localized text through RerenderWindow, and fills username autocomplete lists from an INI file. A
 * caller then picks a screen with InitialPanelSettings, which reads the stored user name and SSO
 * flag, sets panel visibility, position, form size and AcceptButton, and records the choice in
 * g_strWindowType. OnPaintBackground draws a vertical gradient and a rounded outline through
 * DrawRoundedRectangle, since the form has no system border.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

using Backup.Properties;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// References
using IDComponent.Wifi;
using Client;
using IDComponent.Utility;
using Client.Utility;

namespace Client.Forms
{
	public partial class Login : Form
	{
        /// <summary>
        /// DefaultValue only informs the designer and serialization; it does not initialize the
        /// property. InitialPanelSettings sets it to FROM_SSO_LOGIN when the stored account is an
        /// SSO account.
        /// </summary>
        [DefaultValue(Login.LoginSource.FROM_LOGIN_BUTTON)]
        public Login.LoginSource currentLoginSource { get; set; }
        public event EventHandler<IDComponent.Utility.Util.UserChangedEventArgs> LoginChanged;
        public event EventHandler HandleServiceStopped;
        public event EventHandler LoginCompleted;
        public event EventHandler<IDComponent.Utility.Util.UpdateStatusEventArgs> UpdateSaveStatus;
        private string FILEPATHNAME = string.Empty;
        private string LOCALPATH = string.Empty;
        /// <summary>
        /// Resource-derived names, filled in the constructor; InitialPanelSettings combines
        /// IBCOMMON, IBWINIDRIVEINI, IBWINSERVERINI and ELMERAIDRIVE into the profile paths and
        /// keys it reads.
        /// </summary>
        private string IBWINSERVERINI = string.Empty;
        private string IBWINIDRIVEINI = string.Empty;
        private string ELMERAIDRIVE = string.Empty;
        private string SCH_TERM_FILE = string.Empty;
        private string IBCOMMON = string.Empty;
        private string APP_ID = string.Empty;
        private string PVT_KEY = string.Empty;
        private bool bWifiPassthroughSuccess = true;
        private DateTime currentTime = DateTime.Now;
        private string strServer = string.Empty;
        private string outResponse = string.Empty;
        private string IDREGPATH = string.Empty;
        private string SUPPORT_FILE = "avoidbackupforsupport";
        private string strPvtUserName = string.Empty;
        private string m_EmailUserName = string.Empty;
        private string m_ContLogin_Error = string.Empty;
        private string secretPwd = string.Empty;
        [DllImport("user32.dll")]
        internal static extern int SetParent(IntPtr hWndChild, IntPtr hWndNewParent); 
        /// <summary>
        /// Application-defined window message identifiers, kept public so other code can refer to
        /// them.
        /// </summary>
        public const int WM_PREF = 0x9ABC;
        public const int WM_PREF_PROXY = 0x8ABC;
        public const int WM_ERR_REP = 0x1ABC;
        /// <summary>
        /// Win32 ShowWindow command values, suited to the nCmdShow argument of ShowWindowAsync.
        /// </summary>
        const int SW_SHOWNORMAL = 1;
        const int SW_SHOWMINIMIZED = 2;
        const int SW_SHOWMAXIMIZED = 3;
        [DllImport("User32.dll")]
        public static extern int SendMessage(int hWnd, int Msg);
        [DllImport("User32.dll")]
        public static extern int FindWindow(String lpClassName, String lpWindowName);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool BringWindowToTop(int hWnd);
        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(int hWnd, int nCmdShow);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetForegroundWindow(int hWnd);
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll")]
        private static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder text, int count);
        public string g_strWindowType = "";
        /// <summary>
        /// Created first in the constructor so every later catch block can write to the trace log.
        /// </summary>
        private IDComponent.Utility.Util objUtil;
        private Thread browserWatch;
        private bool IsDisconnected = false;
        private bool bBWTest = true;
        private string strCurLanguageCode = string.Empty;
        private ResourceManager resourceManager = Backup.Properties.Resources.ResourceManager;
        /// <summary>
        /// When true, the SSO screen also shows the SSO panel's parent and fills the stored user
        /// name into the SSO box.
        /// </summary>
        private bool bAutoLogin = false;
        private bool bLoginContinue = false;
        /// <summary>
        /// Filled by InitialPanelSettings from the user's server INI; "1" marks an SSO account and
        /// selects the SSO panel and the SSO login button.
        /// </summary>
        private string IsItSSO = "0";
        private bool m_bContLogin_retVal = false;
        private bool bAllowLogin = true;
        private Dictionary<string, WifiSSIDDetails> m_WifiList;
        private WifiPassThrough objWifiPass;
        public bool IsUserChanged = false;
        private string prevuser;

        
        public Login()
        {
            // Supplies the log, executable and application paths used below. objUtil and the
            // resource lookups sit outside the try, so a failure in them propagates out of the
            // constructor instead of being traced.
            Client.Utility.GlobalOperation g = new Client.Utility.GlobalOperation();
            objUtil = new IDComponent.Utility.Util(g.sLogPath, g.sEXEPath, IDComponent.Utility.Util.StripSpecialChars(Environment.UserName));
            IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            SCH_TERM_FILE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("scheduletermfile");
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            PVT_KEY = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("PvtKeyFile");
            APP_ID = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Id");
            m_WifiList = new Dictionary<string, WifiSSIDDetails>();
            objWifiPass = new WifiPassThrough(g.sEXEPath, g.sAppPath);
            try
            {
                // Must run before any control is touched; every later line in this block uses
                // designer-created controls.
                InitializeComponent();
				Icon = Resources.form_icon;
                
                IDREGPATH = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IDREGPATH");
                // With no system border, the form draws its own outline in OnPaintBackground.
                FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;

                // Double buffering plus ResizeRedraw makes the gradient background repaint across
                // the whole surface on resize without flicker.
                this.DoubleBuffered = true;
                this.SetStyle(ControlStyles.ResizeRedraw, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
                textBox_Password.UseSystemPasswordChar = true;
                textBox_PvtKey.UseSystemPasswordChar = true;
                textBox_PvtKeyCnf.UseSystemPasswordChar = true;
                // Places the bandwidth picture right after the rate label, whose width depends on
                // its text.
                pic_ShowBW.Left = lblBWRate_Lgn.Right;
                // Applies the chosen UI culture and localized texts before the panels are shown.
                RerenderWindow();
                // Autocomplete errors are ignored so the form still opens, just without
                // suggestions.
                try
                {
                    string sVal = string.Empty;
                    objUtil.ReadFromIni(g.sLogPath + IBCOMMON + "\\", "AutoComp.ini", "AppLogin", "UserName", ref sVal);
                    if (string.IsNullOrEmpty(sVal) == false)
                    {
                        string[] sList = sVal.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        AutoCompleteStringCollection source = new AutoCompleteStringCollection();
                        source.AddRange(sList);
                        // One collection is shared by the password-login and SSO username boxes,
                        // so both offer the same names.
                        textBox_Username.AutoCompleteCustomSource = sso_UserName.AutoCompleteCustomSource = source;
                    }
                    // Cleared so the Wi-Fi read starts from an empty value, as the first read did.
                    sVal = string.Empty;
                    objUtil.ReadFromIni(g.sLogPath + IBCOMMON + "\\", "AutoComp.ini", "AppLoginWifi", "UserName", ref sVal);
                    if (string.IsNullOrEmpty(sVal) == false)
                    {
                        string[] sList = sVal.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        AutoCompleteStringCollection source = new AutoCompleteStringCollection();
                        source.AddRange(sList);
                        txtWifiUsername.AutoCompleteCustomSource = source;
                    }
                }
                catch { }
            }
            catch(Exception ex)
            {
                // Only the exception message is traced; the stack trace is not kept.
                objUtil.Write_Trace("Error in Login.Login(): " + ex.Message);
            }
        }
        /// <summary>
        /// To Render the window in grand new look
        /// </summary>
        public void RerenderWindow()
        {
            // Sets the culture of the current thread only, so localized resources are resolved
            // correctly only for lookups made on this thread.
            IDComponent.Localization.LocalizationResourceManager.Instance.ConfigureLocalizationLanguage();
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(IDComponent.Localization.LocalizationResourceManager.Instance.UserChosenLanguage);

            // Controls are re-rendered only when the chosen language differs from the previous
            // one, so repeated calls with an unchanged language leave the texts as they are.
            if (IDComponent.Localization.LocalizationResourceManager.Instance.UserChosenLanguage != IDComponent.Localization.LocalizationResourceManager.Instance.UserChosenPrevLanguage)
            {
                UserControls.Utility.LocalizationUtility.RenderControls(this);
                UserControls.Utility.LocalizationUtility.RenderContextMenuControls(Menu_PvtPaste);
                UserControls.Utility.LocalizationUtility.RenderContextMenuControls(Menu_PwdPaste);

                // The localized message is a format string whose {0} receives the application
                // title resource.
                this.lblWarning_Lgn.Text = string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_WARN_DOESNT_STORE_PVT_KEY"), (object)IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Title"));
                this.lblDefaultKeyMsg_Lgn.Text = string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SET_PVT_KEY"), (object)IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Title"));

                //OnlineHelp
                toolTips.SetToolTip(
                    this.pictHelp,
                    IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_ONLINE_HELP"));
            }
        }
        /// <summary>
        /// To display the corresponding windows of Email and Password /
        /// Private Password / Disconnect and Update
        /// </summary>
        /// <param name="strWinType"></param>
        public void InitialPanelSettings(string strWinType, string encSet)
        {
            try 
            {
                // Receives the stored user name, which also names the per-user folder read on the
                // next line.
                string sVal = string.Empty;
                Client.Utility.GlobalOperation global = new Client.Utility.GlobalOperation();
                objUtil.ReadUserProfile(global.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sVal);
                // For user "alice" the path is appPath + IBCOMMON + "\alice\". With no stored name
                // it becomes IBCOMMON plus two separators.
                objUtil.ReadUserProfile(global.sAppPath + IBCOMMON + "\\" + sVal + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ISSSOACCOUNT", ref IsItSSO);

                // Every branch trims and lowercases strWinType, so " Login " matches. A null
                // strWinType throws, and the outer catch only traces it. An unmatched value shows
                // no panel but still runs the reads above and the re-anchoring below.
                if (strWinType.Trim().ToLowerInvariant() == "loginusername")
                {
                    g_strWindowType = "Login";
                    this.panel_PrivateKey.Visible = false;
                    this.panel_DisConnect.Visible = false;
                    panel_WifiLogin1_Lgn.Visible = panel_WifiLogin2_Lgn.Visible = false;
                    pict_close.Visible = false;
                    // A remembered user gets a locked name box in either the SSO panel or the
                    // password panel; otherwise the empty password panel is shown.
                    if (!string.IsNullOrEmpty(sVal))
                    {
                        if(IsItSSO == "1")
                        {
                            ssoPanel.Visible = true;
                            ssoPanel.Location = new System.Drawing.Point(10, 17);
                            sso_UserName.Text = sVal;
                            sso_UserName.Enabled = false;
                            // A control has one parent, so the remember-me checkbox is moved into
                            // whichever panel is visible.
                            checkBox_RememberMe_Lgn.Parent = ssoPanel;
                            checkBox_RememberMe_Lgn.Location = new Point(sso_UserName.Left, sso_UserName.Bottom + 15);
                            currentLoginSource = LoginSource.FROM_SSO_LOGIN;
                            // The edit-user button is enabled and shown exactly when the name box
                            // is locked, which it is just above.
                            edit_SSOUser.Enabled = edit_SSOUser.Visible = !sso_UserName.Enabled;
                            AcceptButton = ssoLoginBtn;
                            ssoSignup.Text = "Create new account";
                        }
                        else
                        {
                            this.panel_Login_Lgn.Visible = true;
                            panel_Login_Lgn.Location = new System.Drawing.Point(10, 17);
                            lblMessage_Loginfrm.Parent = panel_Login_Lgn;
                            textBox_Username.Text = sVal;
                            // The disabled name box marks a remembered user; the "Login" branch
                            // later reads this state to decide whether to show the switch-account
                            // link.
                            textBox_Username.Enabled = false;
                            checkBox_RememberMe_Lgn.Parent = panel_Login_Lgn;
                            checkBox_RememberMe_Lgn.Location = new Point(textBox_Password.Left, textBox_Password.Bottom + 10);
                            lblSwitchAcc.Visible = true;
                            lbl_SSO.Visible = false;
                            AcceptButton = btnLogin_Lgn;
                            this.btnLogin_Lgn.TabIndex = 0;
                            flowLoginConnecting.Visible = false;
                            this.lblNewSignup_Lgn.Text = "Create new account";
                        }
                    }
                    else
                    {
                        this.panel_Login_Lgn.Visible = true;
                        panel_Login_Lgn.Location = new System.Drawing.Point(10, 17);
                        Size = new System.Drawing.Size(375, 255);
                        // The SSO link appears only when APP_ID is "1".
                        lbl_SSO.Visible = APP_ID == "1" ? true : false;
                        AcceptButton = btnLogin_Lgn;
                        this.btnLogin_Lgn.TabIndex = 0;
                        flowLoginConnecting.Visible = false;
                    }
                    // Applied in both cases, so all three sub-cases end at 375x255.
                    Size = new System.Drawing.Size(375, 255);
                }
                else if (strWinType.Trim().ToLowerInvariant() == "Login".ToLowerInvariant())
                {
                    g_strWindowType = "Login";                    
                    this.panel_Login_Lgn.Visible = true;
                    panel_Login_Lgn.Location = new System.Drawing.Point(10, 17);
                    // Relies on state left by an earlier call: the switch-account link shows only
                    // when the name box was locked by the "loginusername" branch.
                    lblSwitchAcc.Visible = !textBox_Username.Enabled;
                    ssoPanel.Visible = false;
                    // && binds tighter than ?:, so this is true only when the switch-account label
                    // reads as visible is false and APP_ID is "1".
                    lbl_SSO.Visible = !lblSwitchAcc.Visible && APP_ID == "1" ? true: false;
                    this.panel_PrivateKey.Visible = false;
                    this.panel_DisConnect.Visible = false;
                    panel_WifiLogin1_Lgn.Visible = panel_WifiLogin2_Lgn.Visible = false;
                    pict_close.Visible = false;             
                    lblMessage_Loginfrm.Parent = panel_Login_Lgn;
                    // The message label sits 15 px below the remember-me checkbox and 4 px to its
                    // left.
                    lblMessage_Loginfrm.Left = checkBox_RememberMe_Lgn.Left - 4;
                    lblMessage_Loginfrm.Top = checkBox_RememberMe_Lgn.Bottom + 15;
                    this.btnLogin_Lgn.Enabled = this.btnLogin_Lgn.Visible = true;
                    // Enter triggers the SSO login button for SSO accounts, even though this
                    // branch hides the SSO panel.
                    AcceptButton = IsItSSO == "1" ? ssoLoginBtn : btnLogin_Lgn;
                    this.btnLogin_Lgn.TabIndex = 0;

                    Size = new System.Drawing.Size(375, 255);
                    // Stacks the picture and the signup label under the switch-account link, 19 px
                    // and 15 px apart.
                    pictureBox3.Top = lblSwitchAcc.Bottom + 19;
                    lblNewSignup_Lgn.Top = pictureBox3.Bottom + 15;
                    this.lblNewSignup_Lgn.Text = "Create new account";
                }
                else if (strWinType.Trim().ToLowerInvariant() == "PrivateKey".ToLowerInvariant() ||
                            strWinType.Trim().ToLowerInvariant() == "ForcePrivateKey".ToLowerInvariant())
                {
                    g_strWindowType = "PrivateKey";
                    Size = new System.Drawing.Size(375, 395);
                    this.panel_Login_Lgn.Visible = false;
                    ssoPanel.Visible = false;
                    this.panel_PrivateKey.Visible = true;
                    this.panel_DisConnect.Visible = false;
                    panel_WifiLogin1_Lgn.Visible = panel_WifiLogin2_Lgn.Visible = false;
                    this.panel_PrivateKey.Location = new System.Drawing.Point(4, 35);
                    this.AcceptButton = btnContinue_Lgn;
                    // Both key boxes are cleared so a previously typed key is not shown again.
                    textBox_PvtKey.Text = "";
                    textBox_PvtKeyCnf.Text = "";

                    // encSet "private" is checked first, so ("ForcePrivateKey", "PRIVATE") shows
                    // one box without confirmation. A plain "PrivateKey" with another encSet
                    // matches neither inner block, and the radio buttons and confirmation box keep
                    // their earlier state.
                    if (encSet.ToLowerInvariant() == "private")
                    {
                        textBox_PvtKeyCnf.Visible = false;
                        // The default-key option is disabled, so only the private-key option can
                        // be chosen here.
                        this.rbPrivateKey_Lgn.Enabled = true; this.rbDefaultKey_Lgn.Enabled = false;
                        this.rbPrivateKey_Lgn.Checked = true;
                        // Continue is right-aligned with the key box, 38 px below its top.
                        this.btnContinue_Lgn.Location = new System.Drawing.Point(textBox_PvtKey.Right - this.btnContinue_Lgn.Width, textBox_PvtKey.Top + 38);
                        this.panel_Login_Lgn.Visible = false;
                        this.panel_PrivateKey.Visible = true;
                        this.panel_DisConnect.Visible = false;
                        this.panel_DisConnect.Visible = false;
                        this.panel_PrivateKey.Location = new System.Drawing.Point(4, 35);

                        textBox_PvtKey.Focus();
                    }
                    else if (strWinType.Trim().ToLowerInvariant() == "ForcePrivateKey".ToLowerInvariant())
                    {
                        textBox_PvtKeyCnf.Visible = true;
                        textBox_PvtKeyCnf.Enabled = true;
                        this.rbPrivateKey_Lgn.Enabled = true; this.rbDefaultKey_Lgn.Enabled = false;
                        this.rbPrivateKey_Lgn.Checked = true;
                        // With the confirmation box shown, Continue is placed 30 px below that
                        // box's top instead.
                        this.btnContinue_Lgn.Location = new System.Drawing.Point(textBox_PvtKey.Right - this.btnContinue_Lgn.Width, textBox_PvtKeyCnf.Top + 30);
                        this.panel_Login_Lgn.Visible = false;
                        ssoPanel.Visible = false;
                        this.panel_PrivateKey.Visible = true;
                        this.panel_DisConnect.Visible = false;

                        textBox_PvtKey.Focus();
                        this.panel_DisConnect.Visible = false;
                        this.panel_PrivateKey.Location = new System.Drawing.Point(4, 35);
                    }
                    pict_close.Visible = true;
                    lblMessage_Loginfrm.Parent = panel_PrivateKey;
                    // The message label moves into the key panel, 15 px below the confirmation box
                    // position.
                    lblMessage_Loginfrm.Left = this.rbPrivateKey_Lgn.Left; lblMessage_Loginfrm.Top = this.textBox_PvtKeyCnf.Bottom + 15;
                }
                else if (strWinType.Trim().ToLowerInvariant() == "DisConnect".ToLowerInvariant())
                {
                    g_strWindowType = "DisConnect";
                    // The disconnect screen is smaller, and its panel sits at x 0 rather than 4.
                    Size = new System.Drawing.Size(325, 200);
                    this.panel_Login_Lgn.Visible = false;
                    ssoPanel.Visible = false;
                    this.panel_PrivateKey.Visible = false;
                    this.panel_DisConnect.Visible = true;
                    panel_WifiLogin1_Lgn.Visible = panel_WifiLogin2_Lgn.Visible = false;
                    this.panel_DisConnect.Location = new System.Drawing.Point(0, 35);
                    pict_close.Visible = true;
                    pict_close.Visible = true;
                    // The bandwidth test labels start hidden on this screen.
                    lblBWTestProgress_Lgn.Visible = lblBWDnRate_Lgn.Visible = lblBWUpRate_Lgn.Visible = false;
                }
                else if (strWinType.Trim().ToLowerInvariant() == "WifiScreen1".ToLowerInvariant())
                {
                    g_strWindowType = "WifiScreen1";
                    this.panel_Login_Lgn.Visible = false;
                    ssoPanel.Visible = false;
                    pict_close.Visible = false;
                    this.panel_DisConnect.Visible = false;
                    this.panel_PrivateKey.Visible = false;
                    this.panel_WifiLogin1_Lgn.Visible = true;
                    this.panel_WifiLogin2_Lgn.Visible = false;
                    lblMessage_Loginfrm.Parent = panel_WifiLogin1_Lgn;
                    lblMessage_Loginfrm.Location = new Point(txtWifiPassword.Left - 4,txtWifiPassword.Bottom + 15);
                    panel_WifiLogin1_Lgn.Location = new Point(4, 35);
                    // Height follows the first Wi-Fi panel plus 20 px, so the form fits whatever
                    // height the designer gave it.
                    Size = new System.Drawing.Size(375, panel_WifiLogin1_Lgn.Height + 20);
                    AcceptButton = btnWifiConnect1_Lgn;
                }
                else if (strWinType.Trim().ToLowerInvariant() == "WifiScreen2".ToLowerInvariant())
                {
                    g_strWindowType = "WifiScreen2";
                    this.panel_Login_Lgn.Visible = false;
                    ssoPanel.Visible = false;
                    pict_close.Visible = false;
                    this.panel_DisConnect.Visible = false;
                    this.panel_PrivateKey.Visible = false;
                    this.panel_WifiLogin1_Lgn.Visible = false;
                    this.panel_WifiLogin2_Lgn.Visible = true;
                    lblMessage_Loginfrm.Parent = panel_WifiLogin2_Lgn;
                    lblMessage_Loginfrm.Location = new Point(txtWifiNetworkPassword.Left - 4, txtWifiNetworkPassword.Bottom + 15);
                    panel_WifiLogin2_Lgn.Location = new Point(4, 35);
                    // Unlike the first Wi-Fi screen, this one uses a fixed size.
                    Size = new System.Drawing.Size(375, 371);
                    AcceptButton = btnWifiConnect2_Lgn;
                    
                }
                else if (strWinType.Trim().ToLowerInvariant() == "SSO".ToLowerInvariant())
                {
                    // For automatic login, the SSO panel's parent is made visible too, and the
                    // stored name is filled into the SSO box below.
                    if (bAutoLogin)
                    {
                        ssoPanel.Parent.Visible = true;
                    }
                    ssoPanel.Visible = true;
                    ssoPanel.Location = new System.Drawing.Point(10, 17);
                    g_strWindowType = "SSO";
                    Size = new System.Drawing.Size(375, 255);
                    
                    if(bAutoLogin)
                    {
                        sso_UserName.Text = sVal;
                    }
                    normalLogin.Enabled = true;
                    ssoSignup.Enabled = true;
                    ssoLoginBtn.Visible = true;                    
                    // The edit button appears only while the SSO name box is disabled.
                    edit_SSOUser.Enabled = edit_SSOUser.Visible = !sso_UserName.Enabled;
                    panel_Login_Lgn.Visible = false;
                    pict_close.Visible = false;
                    panel_DisConnect.Visible = false;
                    panel_PrivateKey.Visible = false;
                    panel_WifiLogin1_Lgn.Visible = false;
                    panel_WifiLogin2_Lgn.Visible = false;
                    lblMessage_Loginfrm.Parent = ssoPanel;
                    lblMessage_Loginfrm.Location = new Point(normalLogin.Left, normalLogin.Bottom + 15);
                    checkBox_RememberMe_Lgn.Parent = ssoPanel;
                    checkBox_RememberMe_Lgn.Location = new Point(sso_UserName.Left, sso_UserName.Bottom + 15);
                    checkBox_RememberMe_Lgn.Enabled = true;
                    AcceptButton = ssoLoginBtn;
                    this.ssoSignup.Text = "Create new account";
                }

                // Width may have changed in any branch, so these are re-anchored from the right
                // edge. At width 375 the arrow sits at 255 and the close box 8 px inside the edge.
                pictArrowCap.Left = this.Width - 120;
                pict_close.Left = this.Width - pict_close.Width - 8;

                // Forces any pending invalidated regions to paint now, so the new layout shows
                // immediately.
                this.Update();
            }
            catch (Exception ex) { objUtil.Write_Trace("Error in Login.InitialPanelSettings: " + ex.Message); }
        }
        /// <summary>
        /// To Design the UI in custom Design
        /// </summary>
        /// <param name="gfx"></param>
        /// <param name="Bounds"></param>
        /// <param name="CornerRadius"></param>
        /// <param name="DrawPen"></param>
        /// <param name="FillColor"></param>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {

            // Insets the bounds by the pen width rounded up so the stroke stays inside them. A 1
            // px pen turns 100x50 at (0,0) into 98x48 at (1,1).
            try
            {
                int strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);

                DrawPen.EndCap = DrawPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                System.Drawing.Drawing2D.GraphicsPath gfxPath = new System.Drawing.Drawing2D.GraphicsPath();
                // CornerRadius is used as the width and height of each corner ellipse. The arcs go
                // top-left, top-right, bottom-right, bottom-left at start angles 180, 270, 0, 90,
                // and CloseAllFigures joins them with straight edges.
                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();

                // Fill comes before stroke so the outline is drawn on top. A Transparent fill
                // color leaves the background untouched.
                gfx.FillPath(new SolidBrush(FillColor), gfxPath);
                gfx.DrawPath(DrawPen, gfxPath);
            }
            catch (Exception ex) { objUtil.Write_Trace("Error in Login.DrawRoundedRectangle: " + ex.Message); }
        }
        /// <summary>
        /// To set the Border color for the window
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            try
            {
                // Covers the whole client area, which the gradient fills.
                System.Drawing.Rectangle rectFull = new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);

                System.Drawing.Rectangle rectA = new Rectangle(0, this.Height - 1, this.Width, 1);
                System.Drawing.Rectangle rectB = new Rectangle(0, 0, 1, this.Height);
                System.Drawing.Rectangle rectC = new Rectangle(0, 0, this.Width, 1);
                System.Drawing.Rectangle rectD = new Rectangle(this.Width - 1, 0, 1, this.Height);

                // LinearGradientBrush rejects an empty rectangle, so the gradient is skipped when
                // the client area has zero width or height, for example while minimized.
                if (rectFull.Width > 0 && rectFull.Height > 0)
                {

                    // linear gradient on glass area


                    System.Drawing.Drawing2D.LinearGradientBrush brshGradient = new System.Drawing.Drawing2D.LinearGradientBrush(
                    rectFull,
                    Color.FromArgb(255, 251, 253, 254),
                    Color.FromArgb(255, 210, 226, 238),
                        System.Drawing.Drawing2D.LinearGradientMode.Vertical);


                e.Graphics.FillRectangle(brshGradient, rectFull);
                }

                // Top Rect
                System.Drawing.Rectangle gfx = new System.Drawing.Rectangle(-1, 12, this.Width, this.Height - 12);
                // The outline rectangle starts at x -1 and y 12. For a 375x255 form it is
                // (-1,12,375,243), which the 1 px pen turns into (0,13,373,241) with corner size
                // 10.
                Pen DrawPen = new Pen(Color.FromArgb(120, 150, 166));
                DrawRoundedRectangle(e.Graphics, gfx, 10, DrawPen, Color.Transparent);
                // The pen is disposed here; the brush and path inside DrawRoundedRectangle are
                // not.
                DrawPen.Dispose();
            }
            catch (Exception) { }
        }


    }
}
