/*
 * A borderless login window that obtains Microsoft 365 admin consent in an embedded browser and
 * then asks the backup service to log in. Load opens the consent URL. While the user signs in, the
 * Navigating and Navigated handlers pull the signed-in user name out of the page source into
 * user.txt. When the consent redirect arrives, Navigated writes the redirect URL to tenant.txt and
 * sets the static completed flag. DocumentCompleted then reduces both files to bare values and
 * sends Office365LoginCommand over the shared TCP client, and Instance_MessageReceived sets
 * DialogResult from the service's reply and stores the returned mailbox list.
 */
using IDComponent.TCP;

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace AdvanceBackup.Office365
{
    public partial class Office365Login : UserControls.RoundEdgedForm
    {
        /// <summary>
        /// Posting WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat a click as a press on the
        /// title bar, so this borderless form can be dragged by any empty area.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// Win32 imports used only by Office365Login_MouseDown to start the window drag.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [System.Runtime.InteropServices.DllImportAttribute("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Must be set before the form loads: every file path in this class is built from its
        /// AppDataPath, and if it is null those handlers throw into their catch blocks.
        /// </summary>
        public AdvanceBackup.AppDetails ApplicationDetails { get; set; }

        /// <summary>
        /// Raised with "1" after a request is sent to the service and with "0" when an
        /// AdvanceBackupResponse arrives.
        /// </summary>
        public event EventHandler<IDComponent.Utility.Util.StatusEventArgs> StopServicePolling;

        /// <summary>
        /// Set from the service's reply to the login command; callers read it after the form
        /// returns OK.
        /// </summary>
        public List<string> Office365MailBoxes { get; set; }

        /// <summary>
        /// Admin consent endpoint for the configured application ID. After consent, the browser is
        /// redirected with admin_consent and tenant in the query string, and webBrowser1_Navigated
        /// watches for those parameters.
        /// </summary>
        public string url = string.Concat("https://login.microsoftonline.com/common/adminconsent?client_id=", IDComponent.Utility.Constants.office365AppID);

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Full consent redirect URL, captured in webBrowser1_Navigated before it is written to
        /// tenant.txt.
        /// </summary>
        public string tenantUrl = string.Empty;
        public string userName = string.Empty;

        /// <summary>
        /// Set by webBrowser1_Navigated when the consent redirect arrives and cleared by
        /// webBrowser1_DocumentCompleted when that handler acts on it. Because it is static, every
        /// instance of this form shares it.
        /// </summary>
        private static bool completed;

        IDComponent.Utility.Util objUtil;
        public Office365Login()
        {
            InitializeComponent();

            try
            {
                // The reply handler is attached before any request is sent, so no response can
                // arrive unhandled. Each exit path removes it again, because
                // TCPClientWrapper.Instance is shared beyond this form.
                this.objUtil = new IDComponent.Utility.Util(IDComponent.Utility.Util.GetLocalPath(), System.Windows.Forms.Application.StartupPath);
                TCPClientWrapper.Instance.MessageReceived += new MessageReceivedEventHandler(Instance_MessageReceived);
                TCPClientWrapper.Instance.SendMessage(new SQLInstanceList());
                if (StopServicePolling != null)
                {
                    StopServicePolling(this, new IDComponent.Utility.Util.StatusEventArgs("1"));
                }
            }
            catch
            {
            }


        }

        /// <summary>
        /// Navigate only starts an asynchronous load, and the browser events are handled on this UI
        /// thread after Load returns. The two deletions therefore happen before any handler writes
        /// fresh files.
        /// </summary>
        private void Office365Login_Load(object sender, EventArgs e)
        {
            try
            {
                lblMessage.Visible = true;
                this.pnlConnecting.Visible = false;
                webBrowser1.Navigate(new Uri(url));
                // Removes tenant and user values left by an earlier run, so DocumentCompleted
                // cannot act on stale data.
                IDComponent.Utility.Util.DeleteFileEx(this.ApplicationDetails.AppDataPath + "\\IBCOMMON\\tenant.txt");
                IDComponent.Utility.Util.DeleteFileEx(this.ApplicationDetails.AppDataPath + "\\IBCOMMON\\user.txt");
            }
            catch
            {
            }

        }

        /// <summary>
        /// Signature that matches Instance_MessageReceived, so the handler can re-invoke itself
        /// through Control.Invoke.
        /// </summary>
        public delegate void ParameterizedMethodInvoker(object param, TCPMessage message);

        /// <summary>
        /// Handles replies from the service. Only an AdvanceBackupResponse for the Office365Login
        /// command changes the form; every other message is ignored.
        /// </summary>
        void Instance_MessageReceived(object sender, TCPMessage message)
        {
            // Replies arrive on the TCP client's thread. The call is forwarded synchronously to
            // the UI thread and this invocation returns, so the code below always touches controls
            // on their own thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new ParameterizedMethodInvoker(Instance_MessageReceived), new object[] { sender, message });
                return;
            }

            try
            {
                if (message is AdvanceBackupResponse)
                {
                    if (StopServicePolling != null)
                    {
                        StopServicePolling(this, new IDComponent.Utility.Util.StatusEventArgs("0"));
                    }

                    AdvanceBackupResponse response = message as AdvanceBackupResponse;

                    // Only the login reply is handled; other command types fall through the switch
                    // without effect.
                    switch (response.CommandType)
                    {
                        case AdvanceCommands.Office365Login:

                            this.pnlConnecting.Visible = false;

                            // A failed reply shows an error, unsubscribes, cancels and closes the
                            // form, so no further reply is processed by this instance.
                            if (!response.IsSuccess)
                            {
                                this.objUtil.Write_Trace("Office365Login - Error Message: " + response.ErrorMessage.ToString());
                                string errorMessage = string.Empty;

                                // Both 404 and 401 get the same credential-mismatch text with the
                                // raw reason appended. Any other non-empty reason is shown as it
                                // is.
                                if (response.ErrorMessage.Contains("(404)"))
                                {
                                    errorMessage = "Unable to connect to server. Username or password mismatch.\n\nReason: " + response.ErrorMessage;
                                }
                                else if (response.ErrorMessage.Contains("(401)"))
                                {
                                    errorMessage = "Unable to connect to server. Username or password mismatch.\n\nReason: " + response.ErrorMessage;
                                }
                                else
                                {
                                    errorMessage = response.ErrorMessage;
                                }
                                // Guarantees the message box is never blank when the service sends
                                // an empty reason.
                                if (string.IsNullOrEmpty(errorMessage))
                                {
                                    errorMessage = "Unable to connect to server.";
                                }
                                UserControls.MessageBoxForm.Show(errorMessage);
                                // Removing a new delegate instance still detaches the handler,
                                // because delegates compare equal by target and method.
                                TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
                                this.DialogResult = DialogResult.Cancel;
                                this.Close();
                                return;
                            }

                          
                            if (response.Response != null)
                            {
                                // The "as" cast yields null for any payload that is not a
                                // List<string>, and that null is then caught by the empty-list
                                // check below.
                                List<string> rowsOutput = response.Response as List<string>;

                                this.Office365MailBoxes = rowsOutput;

                                try
                                {
                                    string outputVal = string.Empty;

                                    // Joins the names for the trace with a leading '#'; for
                                    // example, ["a","b"] gives "#a#b".
                                    foreach (string item in this.Office365MailBoxes)
                                    {
                                        outputVal += "#" + item; 
                                    }

                                    this.objUtil.Write_Trace("Office365 Login output: " + outputVal);
                                }
                                catch { }
                            }

                            // A null or empty mailbox list counts as a failure. DialogResult
                            // becomes Cancel but Close is not called here.
                            if (this.Office365MailBoxes == null || this.Office365MailBoxes.Count <= 0)
                            {
                                UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_OFFICE365_NO_DBS"), string.Empty, UserControls.MessageBoxFormButtons.OK);
                                this.objUtil.Write_Trace("Unable to retrieve the database details.");
                                this.DialogResult = DialogResult.Cancel;
                                TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
                                return;
                            }

                            // Setting DialogResult is what ends the form when it is shown with
                            // ShowDialog.
                            this.DialogResult = DialogResult.OK;
                            TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
                            break;

                    }
                }
            }
            catch (Exception ex)
            {
                this.objUtil.Write_Trace("Error in Office365Login.Instance_MessageReceived: " + ex.ToString());
            }
        }

        /// <summary>
        /// Runs before the browser leaves a page, so DocumentStream still holds the page being
        /// left. That page is scanned for the signed-in user name only on the reprocess URL.
        /// </summary>
        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            try
            {
                List<KeyValuePair<string, string>> eq = new List<KeyValuePair<string, string>>();

                WebBrowser wb = sender as WebBrowser;

                // Pages with no title are skipped, for example the bare consent redirect that
                // webBrowser1_Navigated handles.
                if (!(webBrowser1.DocumentTitle.Equals("")))
                {
                    if (this.webBrowser1.Url.ToString().StartsWith("https://login.microsoftonline.com/common/reprocess"))
                    {
                        this.pnlConnecting.Visible = true;
                        List<string> summary;

                        string fPath;
                        // Each line mentioning sPOST_Username is split on commas, and each piece
                        // that contains a colon becomes a key/value pair. For example,
                        // "sPOST_Username":"name" gives the key "sPOST_Username" and the value
                        // "name", both with their quotes.
                        using (StreamReader sr = new StreamReader(this.webBrowser1.DocumentStream))
                        {
                            while (!sr.EndOfStream)
                            {
                                string line = sr.ReadLine();

                                if (!(string.IsNullOrEmpty(line)) && line.IndexOf("sPOST_Username", StringComparison.CurrentCultureIgnoreCase) >= 0)
                                {
                                    string[] attributes = line.Split(',');


                                    foreach (string item in attributes)
                                    {
                                        if (item.Contains(":"))
                                        {
                                            // Only the text before the first colon and between the
                                            // first and second colons is kept, so a value that
                                            // itself contains a colon is cut short.
                                            eq.Add(new KeyValuePair<string, string>(item.Split(':')[0], item.Split(':')[1]));
                                        }
                                    }
                                }
                            }
                        }

                        // The key must match exactly, quotes included, and the match is
                        // case-sensitive. If nothing matches, summary[0] throws and the catch only
                        // logs it.
                        summary = eq.Where(kvp => kvp.Key == "\"sPOST_Username\"").Select(kvp => kvp.Value).ToList();
                        this.userName = summary[0];

                        // The value is stored with its quotes and a "User Name: " prefix;
                        // DocumentCompleted strips both later.
                        fPath = this.ApplicationDetails.AppDataPath + "\\IBCOMMON\\user.txt";
                        if (File.Exists(fPath))
                        {
                            File.Delete(fPath);
                        }

                        using (StreamWriter sw = File.CreateText(fPath))
                        {
                            sw.WriteLine("User Name: " + this.userName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.objUtil.Write_Trace("Error in Office365Login.webBrowser1_Navigating: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Attached to each loaded document by webBrowser1_DocumentCompleted. Certain clicks send
        /// the user back to the consent page instead of leaving the admin flow.
        /// </summary>
        private void htmlDoc_Click(object sender, HtmlElementEventArgs e)
        {
            try
            {
                HtmlDocument activeHTML = (HtmlDocument)sender;
                string activeId = string.Empty;

                // The inner text is checked only when Id is null; an element with an empty Id
                // matches neither branch.
                if (activeHTML.ActiveElement.Id != null)
                {
                    activeId = activeHTML.ActiveElement.Id.ToString();
                }
                else if (!(string.IsNullOrEmpty(activeHTML.ActiveElement.InnerText.ToString())))
                {
                    if (activeHTML.ActiveElement.InnerText.ToString().Equals("Sign-in options"))
                    {
                        this.lblMessage.Visible = true;
                        this.pnlConnecting.Visible = false;
                        webBrowser1.Navigate(new Uri(url));
                    }

                }

                if (!(string.IsNullOrEmpty(activeId)))
                {

                    // This ID steps the browser back one page instead of restarting the flow.
                    if (activeId.Equals("reportSuspiciousApp"))
                    {
                        this.lblMessage.Visible = true;
                        this.pnlConnecting.Visible = false;
                        webBrowser1.GoBack();
                    }

                    // Sign-up, password recovery, account-help and app-return links all stop the
                    // current load and reopen the consent URL.
                    if (activeId.Equals("signup") || activeId.Equals("idA_PWD_ForgotPassword") || activeId.Equals("cantAccessAccount") || activeId.Equals("idA_IL_ForgotPassword0") || activeId.Equals("idA_PWD_SignUp") || activeId.Equals("iRecoveryLink") || activeId.Equals("sign_as_admin") || activeId.Equals("return_to_app"))
                    {
                        this.lblMessage.Visible = true;
                        this.pnlConnecting.Visible = false;
                        webBrowser1.Stop();
                        webBrowser1.Navigate(new Uri(url));

                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Runs after each navigation. It scrapes the user name on the login and reprocess pages,
        /// and it detects the consent result from the redirect URL.
        /// </summary>
        private void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Restores the default state first; the branches below hide the message again when
            // they recognise a page.
            this.lblMessage.Visible = true;
            this.pnlConnecting.Visible = false;
            try
            {
                List<KeyValuePair<string, string>> attr = new List<KeyValuePair<string, string>>();

                WebBrowser wb = sender as WebBrowser;
                HtmlDocument doc = webBrowser1.Document;
                HtmlElementCollection headTag = doc.GetElementsByTagName("HEAD");
                HtmlElementCollection bodyTag = doc.GetElementsByTagName("BODY");
                string headVal = string.Empty;
                string btnIdVal = string.Empty;

                // HEAD and BODY markup are read only to test the redirect branches below. If
                // either tag is missing, its value stays an empty string rather than null.
                if (headTag.Count > 0)
                {
                    headVal = headTag[0].InnerHtml;
                }

                if (bodyTag.Count > 0)
                {
                    btnIdVal = bodyTag[0].InnerHtml;
                }

                // Same user-name extraction as in webBrowser1_Navigating, also run on the login
                // page and with the same quoted-key match and prefix format.
                if (!(webBrowser1.DocumentTitle.Equals("")))
                {
                    if (this.webBrowser1.Url.ToString().StartsWith("https://login.microsoftonline.com/common/login") || this.webBrowser1.Url.ToString().StartsWith("https://login.microsoftonline.com/common/reprocess"))
                    {
                        this.lblMessage.Visible = false;
                        List<string> summary;

                        string fPath;
                        using (StreamReader sr = new StreamReader(this.webBrowser1.DocumentStream))
                        {
                            while (!sr.EndOfStream)
                            {
                                string line = sr.ReadLine();

                                if (!(string.IsNullOrEmpty(line)) && line.IndexOf("sPOST_Username", StringComparison.CurrentCultureIgnoreCase) >= 0)
                                {
                                    string[] attributes = line.Split(',');


                                    foreach (string item in attributes)
                                    {
                                        if (item.Contains(":"))
                                        {
                                            attr.Add(new KeyValuePair<string, string>(item.Split(':')[0], item.Split(':')[1]));
                                        }
                                    }
                                }
                            }
                        }

                        summary = attr.Where(kvp => kvp.Key == "\"sPOST_Username\"").Select(kvp => kvp.Value).ToList();

                        this.userName = summary[0];
                        fPath = this.ApplicationDetails.AppDataPath + "\\IBCOMMON\\user.txt";
                        if (File.Exists(fPath))
                        {
                            File.Delete(fPath);
                        }

                        using (StreamWriter sw = File.CreateText(fPath))
                        {
                            sw.WriteLine("User Name: " + this.userName);
                        }
                    }
                }

                // Consent redirect: the page must have no title, the URL must contain the
                // admin_consent and tenant parameters, and both captured HEAD and BODY values must
                // be null.
                if (webBrowser1.DocumentTitle.Equals(string.Empty) && webBrowser1.Url.ToString().Contains("?admin_consent=True&tenant") && btnIdVal == null && headVal == null)
                {

                    this.lblMessage.Visible = false;
                    this.tenantUrl = this.webBrowser1.Url.AbsoluteUri;
                    if (string.IsNullOrEmpty(this.tenantUrl))
                    {
                        return;
                    }

                    // Only the raw URL is saved here; webBrowser1_DocumentCompleted parses it once
                    // the completed flag is seen.
                    string fPath = this.ApplicationDetails.AppDataPath + "\\IBCOMMON\\tenant.txt";
                    if (File.Exists(fPath))
                    {
                        File.Delete(fPath);
                    }

                    using (StreamWriter sw = File.CreateText(fPath))
                    {
                        sw.WriteLine(this.tenantUrl);
                    }

                    // Tells the next DocumentCompleted event to finish the login.
                    completed = true;

                }
                else if (webBrowser1.DocumentTitle.Equals(string.Empty) && webBrowser1.Url.ToString().Contains("nativeclient?error=access_denied") && btnIdVal == null && headVal == null)
                {
                    // A denied consent leaves the flow on the consent page again, and the error
                    // text is decoded from the query.
                    this.lblMessage.Visible = false;
                    string urlAuthorizationCode = (this.webBrowser1.Url.Query);
                    string UnescapeValue;

                    // Unescapes repeatedly until the text stops changing, so multiply encoded
                    // values are fully decoded. For example, "%2520" becomes "%20" and then " ".
                    while (urlAuthorizationCode != (UnescapeValue = Uri.UnescapeDataString(urlAuthorizationCode)))
                    {
                        urlAuthorizationCode = UnescapeValue;
                    }

                    // Takes the value of the second query parameter, turns '+' into spaces and
                    // splits it on periods. If the query has fewer than two parameters, or the
                    // second has no '=', indexing throws into the catch before the consent page
                    // reopens.
                    string[] errorDispcode = urlAuthorizationCode.Split('&')[1]?.Split('=')[1]?.Replace("+", " ").Split('.');

                    string tenanSt = string.Empty;

                    for (int i = 0; i < errorDispcode.Count(); i++)
                    {
                        tenanSt = tenanSt + errorDispcode[i] + ".";
                    }

                    webBrowser1.Navigate(new Uri(url));
                }
            }
            catch (Exception ex)
            {
                this.objUtil.Write_Trace("Error in Office365Login.webBrowser1_Navigated: " + ex.ToString());
            }
        }

        /// <summary>
        /// Hooks clicks on each loaded document and, when completed is set, finishes the consent
        /// flow: it rewrites the saved files to bare values and asks the service to log in.
        /// </summary>
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                if (this.webBrowser1.Document != null)
                {
                    // A new document is loaded after each navigation, so the click handler is
                    // attached to each one.
                    this.webBrowser1.Document.Click += new HtmlElementEventHandler(this.htmlDoc_Click);
                }

                // The flag is cleared on the first pass and nothing in the body sets it again, so
                // the body runs at most once per consent redirect.
                while (completed)
                {
                    this.lblMessage.Visible = false;
                    completed = false;
                    string fPath = this.ApplicationDetails.AppDataPath + "\\IBCOMMON\\tenant.txt";
                    string tenantName = string.Empty;
                    string tenUrl = string.Empty;
                    string adminConsent = string.Empty;

                    if (File.Exists(fPath))
                    {
                        // The file holds the URL saved by webBrowser1_Navigated. Below, it is cut
                        // down to just the tenant parameter's value.
                        tenUrl = File.ReadAllText(fPath);

                        if (!(string.IsNullOrEmpty(tenUrl)))
                        {
                            // A denied consent is logged and the consent page reopened, and no
                            // command is sent.
                            if (tenUrl.Contains("error=access_denied"))
                            {
                                this.objUtil.Write_Trace("Office365Login.webBrowser1_DocumentCompleted: Operation cancelled ");
                                this.pnlConnecting.Visible = false;
                                webBrowser1.Navigate(new Uri(url));
                                break;
                            }


                            // Parsing starts at admin_consent= and splits on '&'. For example,
                            // "admin_consent=True&tenant=abc" sets adminConsent to "True" and
                            // tenUrl to "abc". Keys are compared trimmed and case-insensitively.
                            if (tenUrl.Contains("admin_consent=") && tenUrl.Contains("tenant="))
                            {
                                string[] documentTitle = tenUrl.Substring(tenUrl.IndexOf("admin_consent=")).Split('&');

                                if (documentTitle.Length > 0)
                                {
                                    foreach (string character in documentTitle)
                                    {
                                        string[] keyValuePair = character.Split('=');

                                        if (keyValuePair[0].Trim().ToLowerInvariant().Equals("admin_consent".Trim().ToLowerInvariant()))
                                        {
                                            adminConsent = keyValuePair[1];
                                        }
                                        if (keyValuePair[0].Trim().ToLowerInvariant().Equals("tenant".Trim().ToLowerInvariant()))
                                        {
                                            tenUrl = keyValuePair[1];
                                        }
                                    }
                                }
                            }
                            else
                            {
                                tenUrl = "";
                            }
                        }
                    }
                    string usernameFilePath = this.ApplicationDetails.AppDataPath + "\\IBCOMMON\\user.txt";
                    string userVal = string.Empty;

                    if (File.Exists(usernameFilePath))
                    {
                        userVal = File.ReadAllText(usernameFilePath);
                        // Undoes the format written by the navigation handlers. For example, User
                        // Name: "name" becomes name.
                        userVal = userVal.Replace("User Name:", string.Empty).Trim();
                        userVal = userVal.Trim('"');
                    }

                    // An explicit false consent stops here, case-insensitively. An empty value
                    // does not stop the flow; only an empty tenant does.
                    if (adminConsent.ToLower().Equals("false"))
                    {
                        this.pnlConnecting.Visible = false;
                        this.objUtil.Write_Trace("Office365Login.webBrowser1_DocumentCompleted: Unable to fetch graph token Id. Reason: Admin Consent is false");
                        return;
                    }

                    if (string.IsNullOrEmpty(tenUrl))
                    {
                        this.pnlConnecting.Visible = false;
                        this.objUtil.Write_Trace("Office365Login.webBrowser1_DocumentCompleted: Unable to fetch graph token Id. Reason: Tenant is empty");
                        return;
                    }

                    // FileMode.Create truncates both files, so each now holds only the bare user
                    // name or tenant value in UTF-8.
                    using (StreamWriter writer = new StreamWriter(new FileStream((this.ApplicationDetails.AppDataPath + "\\IBCOMMON\\user.txt"), FileMode.Create), Encoding.UTF8))
                    {
                        writer.Write(userVal);
                    }
                    using (StreamWriter writer = new StreamWriter(new FileStream((this.ApplicationDetails.AppDataPath + "\\IBCOMMON\\tenant.txt"), FileMode.Create), Encoding.UTF8))
                    {
                        writer.Write(tenUrl);
                    }
                    // Moves the connecting indicator over the browser panel and enlarges it to
                    // show that the login request is pending.
                    this.panel1.Controls.Add(this.pnlConnecting);

                    this.pnlConnecting.Size = new Size(175, 35);

                    this.lblConnecting_Lgn.Font = new System.Drawing.Font("Arial", 20f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
                    this.lblConnecting_Lgn.Location = new Point(4, 6);
                    this.lblConnecting_Lgn.Margin = new Padding(4, 6, 1, 4);
                    this.lblConnecting_Lgn.Size = new Size(113, 23);

                    this.pictConnecting.Location = new Point(123, 15);
                    this.pictConnecting.Margin = new Padding(1, 20, 2, 3);
                    this.pictConnecting.SizeMode = PictureBoxSizeMode.AutoSize;

                    // Centres the indicator in panel1 with integer halves; with the designer size
                    // of 528x372 and 175x35, it lands at (177, 169).
                    this.pnlConnecting.Location = new Point((panel1.Width / 2) - (this.pnlConnecting.Width / 2), (panel1.Height / 2) - (this.pnlConnecting.Height / 2));
                    this.pnlConnecting.Visible = true;
                    this.pnlConnecting.BringToFront();

                    // The command carries three empty strings; the replies it produces are handled
                    // in Instance_MessageReceived.
                    TCPClientWrapper.Instance.SendMessage(new Office365LoginCommand(string.Empty, string.Empty, string.Empty));
                    if (StopServicePolling != null)
                    {
                        StopServicePolling(this, new IDComponent.Utility.Util.StatusEventArgs("1"));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while finishing the flow abandons the login: the reply handler is
                // removed and the form closes as cancelled.
                this.objUtil.Write_Trace("Error in Office365Login.webBrowser1_DocumentCompleted: " + ex.ToString());
                TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// Closing by the image button unsubscribes first, so a late reply cannot act on a closed
        /// form.
        /// </summary>
        private void pictLoginClose_Click(object sender, EventArgs e)
        {
            try
            {
                TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Any mouse press on the form's own surface starts a window drag, since the form has no
        /// normal title bar.
        /// </summary>
        private void Office365Login_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Capture must be released before posting the title-bar message, so Windows can
                // take over the drag.
                Office365Login.ReleaseCapture();
                Office365Login.SendMessage(this.Handle, Office365Login.WM_NCLBUTTONDOWN, Office365Login.HT_CAPTION, 0);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draws a one-pixel border around the form with a transparent fill.
        /// </summary>
        private void Office365Login_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Rectangle iFormRectangle = new System.Drawing.Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
                Rectangle iLeftRectangle = new System.Drawing.Rectangle(0, this.Height - 1, this.Width, 1);
                Rectangle iRightRectangle = new System.Drawing.Rectangle(0, 0, 1, this.Height);
                Rectangle iTopBarRectangle = new System.Drawing.Rectangle(0, 0, this.Width, 1);
                Rectangle iHorizontalRectangle = new System.Drawing.Rectangle(this.Width - 1, 0, 1, this.Height);

                Graphics g = e.Graphics;
                // Starts one pixel outside the form on each side; after DrawRoundedRectangle
                // insets it by the pen width of 1, the outline runs from (0,0) to (Width-1,
                // Height-1).
                Rectangle r = new Rectangle(-1, -1, this.Width + 1, this.Height + 1);
                Pen DrawPen = new Pen(Color.FromArgb(120, 150, 166));
                DrawRoundedRectangle(g, r, 1, DrawPen, Color.Transparent);
                DrawPen.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a closed path from four corner arcs and fills, then strokes, it. CornerRadius is
        /// used as the width and height of each arc's bounding box, so a value of 1 gives almost
        /// square corners.
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                // Insets the bounds by the pen width rounded up, so a pen of width 1.5 moves each
                // edge in by 2 pixels.
                int StrokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -StrokeOffset, -StrokeOffset);
                DrawPen.EndCap = DrawPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                System.Drawing.Drawing2D.GraphicsPath gfxPath = new System.Drawing.Drawing2D.GraphicsPath();
                // The arcs go clockwise from the top-left corner, starting at 180, 270, 0 and 90
                // degrees and each sweeping 90 degrees.
                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                // Closing the figure adds the straight edges between the arcs.
                gfxPath.CloseAllFigures();
                using (SolidBrush fillBrush = new SolidBrush(FillColor))
                {
                    gfx.FillPath(fillBrush, gfxPath);
                }
                gfx.DrawPath(DrawPen, gfxPath);
                gfxPath.Dispose();

            }
            catch
            {
            }
        }

    }
}
