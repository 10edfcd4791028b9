/*
 * Collects a user's support report and posts it, with diagnostics, to a support notification
 * endpoint, all from a borderless, self-painted form. The constructor resolves resource strings
 * and data folders, and Load fills the fields from saved profile values and autocomplete history.
 * Send validates the input, builds the subject and starts a BackgroundWorker. The worker builds a
 * system summary, appends the tails of any trace files that exist, adds regional settings and
 * posts everything over HTTP. When the worker completes, back on the UI thread, the entered values
 * are merged into the autocomplete history and the outcome is shown in the status label, with
 * bSuccess carrying the result between the two.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using System.Web;
using IDComponent.Connect;
using IDComponent.Utility;
using IDComponent.AppResource;
using UserControls.Utility;

namespace BackupTray
{
    public partial class SendErrorReport : Form
    {
        #region variableDeclaration
        /// <summary>
        /// Base data folder, resolved in the constructor and ending with a backslash when it falls
        /// back to the executable's folder; most data paths here are built from it plus IBCOMMON.
        /// </summary>
        string LOCALPATH = string.Empty;
        /// <summary>
        /// Second data folder from the same lookup; some trace files and the folder given to
        /// objUtil are read from here instead of LOCALPATH.
        /// </summary>
        string FILEPATHNAME = string.Empty;
        /// <summary>
        /// Product text placed at the start of every report subject; set in the constructor from
        /// the product name or from a resource.
        /// </summary>
        string strPortable = string.Empty;
        string strPortablePath = string.Empty;
        /// <summary>
        /// Name of the shared subfolder under LOCALPATH that holds the autocomplete history, the
        /// profile data and most trace files.
        /// </summary>
        string IBCOMMON = String.Empty;
        string IBWINSERVERINI = String.Empty;
        string IBWINIDRIVEINI = String.Empty;
        string ELMERAIDRIVE = String.Empty;
        /// <summary>
        /// File name of the schedule data file, attached to the report only for some application
        /// ids.
        /// </summary>
        string SCHDATAFILE = string.Empty;
        /// <summary>
        /// Numeric application id parsed from the "Id" resource; DoWork checks it for the values 1
        /// and 4.
        /// </summary>
        int IDRIVEAPPLICATION;
        /// <summary>
        /// Loaded in Load from the profile; it names the per-user subfolder used when saving and
        /// reading quota and contact values, so Load must run before Send.
        /// </summary>
        private string strUserName = string.Empty;
        /// <summary>
        /// Runs DoWork off the UI thread; RunWorkerCompleted is raised back on the thread that
        /// created it, where controls may be touched.
        /// </summary>
        System.ComponentModel.BackgroundWorker bgSendErrorReport;
        IDComponent.Utility.Util objUtil;
        /// <summary>
        /// Not read anywhere in this class; localized texts come from LocalizationUtility and
        /// AppResource instead.
        /// </summary>
        private System.Resources.ResourceManager resourceManager = BackupTray.Properties.Resources.ResourceManager;

        /// <summary>
        /// Win32 SendMessage, used with WM_NCLBUTTONDOWN so a drag on the form body moves the
        /// borderless window.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, // handle to destination window 
          int Msg, // message 
          int wParam, // first message parameter 
          int lParam // second message parameter 
          );
        /// <summary>
        /// Releases the mouse capture the form took on the button press, so the window manager can
        /// take over the drag.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// Non-client left-button-down message with the caption hit-test code: sent together, they
        /// make Windows treat a click as a press on the title bar.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// LCTYPE codes for GetLocaleInfo; GetSystemRegionalInfo passes some of them to read
        /// separators, names and formats.
        /// </summary>
        const uint LOCALE_SYSTEM_DEFAULT = 0x0400;
        const uint LOCALE_SDECIMAL = 14;

        public const int LOCALE_ILANGUAGE = 0x0001;
        public const int LOCALE_SLANGUAGE = 0x0002;
        public const int LOCALE_SENGLANGUAGE = 0x1001;
        public const int LOCALE_SABBREVLANGNAME = 0x0003;
        public const int LOCALE_SNATIVELANGNAME = 0x0004;
        public const int LOCALE_STHOUSAND = 0x000F;
        public const int LOCALE_SDATE = 0x001D;
        public const int LOCALE_STIME = 0x001E;
        public const int LOCALE_SSHORTDATE = 0x001F;
        public const int LOCALE_SLONGDATE = 0x0020;
        public const int LOCALE_STIMEFORMAT = 0x1003;
        public const int LOCALE_ICOUNTRY = 0x0005;
        public const int LOCALE_SCOUNTRY = 0x0006;
        public const int LOCALE_SENGCOUNTRY = 0x1002;
        public const int LOCALE_SABBREVCTRYNAME = 0x0007;
        public const int LOCALE_SNATIVECTRYNAME = 0x0008;
        public const int LOCALE_IGEOID = 0x005B;

        /// <summary>
        /// Language id of the system locale; GetSystemRegionalInfo uses it for the "CodePage"
        /// section.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern UInt16 GetSystemDefaultLangID();
        /// <summary>
        /// Locale id of the current user; used for the regional-format section.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern UInt16 GetUserDefaultLCID();
        /// <summary>
        /// Fills lpLCData with one locale value and returns the character count including the
        /// terminating null, or 0 on failure.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Auto)]
        static extern int GetLocaleInfo(uint Locale, uint LCType, [Out] StringBuilder lpLCData, int cchData);

        /// <summary>
        /// Opener tag passed to the constructor; Load compares it case-insensitively with
        /// "FromMain" to choose where the form is placed.
        /// </summary>
        private string g_strFrmTrayOrMain;
        /// <summary>
        /// Result of the last post, written by DoWork on the worker thread and read by
        /// RunWorkerCompleted after the worker has finished.
        /// </summary>
        private bool bSuccess = false;
        #endregion variableDeclaration

        #region Constructor
        /// <summary>
        /// Sets up resources, paths and the worker; the caller passes "FromMain" to have the form
        /// centred, any other value places it bottom-right.
        /// </summary>
        public SendErrorReport(string strFrmTrayOrMain)
        {
            // Any exception here is swallowed, so the fields that come after the failing step keep
            // their empty defaults; for example a non-numeric "Id" resource stops setup before the
            // paths and the worker are created.
            try
            {
                InitializeComponent();
                this.Icon = Properties.Resources.form_icon;
        
                // Double buffering keeps the gradient from OnPaintBackground from flickering when
                // the form is redrawn.
                this.DoubleBuffered = true;

                IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
                IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
                ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
                IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
                // Int16.Parse throws on an empty or non-numeric resource, which the empty catch
                // below absorbs.
                IDRIVEAPPLICATION = System.Int16.Parse(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Id"));
                SCHDATAFILE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("schDataFile");
               
                // The product name is compared after removing spaces and ignoring case, so
                // "Evnonia Backup" also matches.
                if (Util.ProductName.Trim().Replace(" ", "").ToLowerInvariant().Equals("evnoniabackup"))
                    strPortable = Util.ProductName;
                else
                    strPortable = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("StrPortable");
                strPortablePath = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("StrPortablePath");

                // Both are cleared before the ref call so that an untouched value still counts as
                // empty and triggers the fallback to the executable's folder.
                LOCALPATH = FILEPATHNAME = string.Empty;
                FileReadWrite fileReadWrite = new FileReadWrite();
                fileReadWrite.GetLocalandAppDataPath(ref LOCALPATH, ref FILEPATHNAME);
                if (string.IsNullOrEmpty(LOCALPATH))
                    LOCALPATH = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\";
                if (string.IsNullOrEmpty(FILEPATHNAME))
                    FILEPATHNAME = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\";
                // Created only after both paths are final, because Util is built with them;
                // objUtil then serves trace writing, INI and profile access for the whole form.
                objUtil = new IDComponent.Utility.Util(LOCALPATH, FILEPATHNAME);

                g_strFrmTrayOrMain = strFrmTrayOrMain;
                // The shared folder is created up front so later INI and profile writes under it
                // have a place to go.
                if (!Directory.Exists(LOCALPATH + IBCOMMON + "\\"))
                    Directory.CreateDirectory(LOCALPATH + IBCOMMON + "\\");
                bgSendErrorReport = new System.ComponentModel.BackgroundWorker();
                // DoWork gathers and posts the report; RunWorkerCompleted updates the history and
                // status; both handlers are wired once here and reused for every send.
                bgSendErrorReport.DoWork += new System.ComponentModel.DoWorkEventHandler(bgSendErrorReport_DoWork);
                bgSendErrorReport.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bgSendErrorReport_RunWorkerCompleted);
                RerenderWindow();
            }
            catch (Exception)
            {
            }
        }
        #endregion Constructor

        #region GUIDesign
        /// <summary>
        /// Sets the help tooltip, hides the status label and hands the form to
        /// LocalizationUtility.RenderControls; public, so it can be run again from outside the
        /// class.
        /// </summary>
        public void RerenderWindow()
        {
            toolTips.SetToolTip(pictHelp, IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_ONLINE_HELP"));
            this.lblErrorMessage.Hide();
            LocalizationUtility.RenderControls(this); 
        }
        /// <summary>
        /// Strokes and fills a closed path built from four quarter-arcs; CornerRadius is used as
        /// the arc's width and height, so it acts as the corner diameter.
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                // The rectangle is shrunk by the pen width rounded up, so the stroke stays inside
                // Bounds. With the 1-pixel pen from OnPaintBackground, (-1, -1, W+1, H+1) becomes
                // (0, 0, W-1, H-1), an outline along the form's edges.
                int StrokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -StrokeOffset, -StrokeOffset);

                DrawPen.StartCap = DrawPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                System.Drawing.Drawing2D.GraphicsPath gfxPath = new System.Drawing.Drawing2D.GraphicsPath();
                // Arcs run clockwise: top-left from 180°, top-right from 270°, bottom-right from
                // 0° and bottom-left from 90°, each sweeping 90°; CloseAllFigures then joins the
                // last arc back to the first.
                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();

                // Fill comes before the stroke so the outline is drawn on top; a transparent fill
                // colour paints nothing.
                using (SolidBrush fillBrush = new SolidBrush(FillColor))
                    gfx.FillPath(fillBrush, gfxPath);
                gfx.DrawPath(DrawPen, gfxPath);
                gfxPath.Dispose();
            }
            catch (Exception ex)
            { 
                objUtil.Write_Trace("Error in SendErrorReport.DrawRoundedRectangle: " + ex.Message);
            }
        }
        /// <summary>
        /// Paints the whole background itself: a vertical gradient from near-white to light blue, a
        /// one-pixel border around the form and a blue band under the title area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            try
            {
                Rectangle bgRect;
                bgRect = new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);

                LinearGradientBrush bgBrush;

                // LinearGradientBrush throws for an empty rectangle, so the gradient is skipped
                // while the client area has no size, for example when minimized.
                if ((((bgRect.Width > 0) && (bgRect.Height > 0))))
                {
                    bgBrush = new LinearGradientBrush(bgRect, Color.FromArgb(255, 251, 253, 254), Color.FromArgb(255, 210, 226, 238), LinearGradientMode.Vertical);
                    e.Graphics.FillRectangle(bgBrush, bgRect);
                    bgBrush.Dispose();
                }

                Graphics g = e.Graphics;
                Rectangle rect;
                rect = new Rectangle(-1, -1, this.Width + 1, this.Height + 1);
                Pen pen = new Pen(Color.FromArgb(120, 150, 166));

                DrawRoundedRectangle(g, rect, 1, pen, Color.Transparent);

                // The band starts at y 60 with height 6; after the 1-pixel shrink in
                // DrawRoundedRectangle it covers y 61 to 64, filled and stroked in the same blue.
                rect = new Rectangle(-1, 60, this.Width + 1, 6);
                pen.Dispose();
                pen = new Pen(Color.FromArgb(146, 192, 222));
                DrawRoundedRectangle(g, rect, 1, pen, Color.FromArgb(146, 192, 222));
                pen.Dispose();
            }
            catch (Exception ex)
            { 
            objUtil.Write_Trace("Error in SendErrorReport.OnPaintBackground: " + ex.Message);
            }
        }

        /// <summary>
        /// The form has no border or caption, so this lets the user drag it by any empty part of
        /// its surface.
        /// </summary>
        private void SendErrorReport_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ReleaseCapture();
                SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SendErrorReport.SendErrorReport_MouseDown: " + ex.Message);
            }
        }

        private void textBox_ContactNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Handled set to true drops the typed character. Digits, control characters such
                // as Backspace, and ( ) - + / \ pass, so "+1 (555) 010-2000" can be typed; a
                // letter is dropped. Only typed characters pass through this filter.
                e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && !(e.KeyChar == '(') && !(e.KeyChar == ')')
                            && !(e.KeyChar == '-') && !(e.KeyChar == '+') && !(e.KeyChar == '/') && !(e.KeyChar == '\\');
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SendErrorReport.textBox_ContactNo_KeyPress: " + ex.Message);
            }
        }
        #endregion GUIDesign

        #region MethodDefinition
        /// <summary>
        /// This Function is used to check the format of email
        /// </summary>
        /// <param name="strMailId"></param>
        /// <returns></returns>
        private bool ValidateMailId(string strMailId)
        {
            int iAtSymbol = 0;

            strMailId = strMailId.Trim();
            try
            {
                iAtSymbol = strMailId.IndexOf('@');
                // IndexOf returns -1 when there is no '@' and 0 when it is first; both give false
                // here.
                if ((iAtSymbol <= 0) || (strMailId.Contains(",")) || (strMailId.Contains(":")) || (strMailId.Contains(";")) || (strMailId.Contains("\"")) || (strMailId.Contains(" ")))
                    return false;
                // Split gives three or more parts when a second '@' is present.
                if (strMailId.Split('@').Length > 2)
                    return false;
                // An '@' as the last character leaves no domain, and also keeps the Substring call
                // below in range.
                if (iAtSymbol + 1 == strMailId.Length)
                    return false;
                if (strMailId.Substring(iAtSymbol + 1, 1) == ".")
                    return false;
                if (!strMailId.Substring(iAtSymbol + 1).Contains("."))
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SendErrorReport.ValidateMailId: " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// This fuction is used to validate the email 
        /// </summary>
        /// <returns></returns>
        private bool ValidateLogMail()
        {
            // Checks in order: email filled, email well-formed, message filled. The first failure
            // shows its localized text in the status label, moves focus to that box and returns
            // false; contact number and ticket are optional.
            try
            {
                if (string.IsNullOrEmpty(textBox_EmailId.Text.Trim()))
                {
                    lblErrorMessage.Text = LocalizationUtility.GetLocalizationString("MSG_ENTER_EMAIL");
                    lblErrorMessage.Visible = true;
                    this.textBox_EmailId.Focus();
                    return false;
                }
                if (!ValidateMailId(textBox_EmailId.Text.Trim()))
                {
                    lblErrorMessage.Text = LocalizationUtility.GetLocalizationString("MSG_VALID_EMAIL");
                    lblErrorMessage.Visible = true;
                    this.textBox_EmailId.Focus();
                    return false;
                }
              
                if (string.IsNullOrEmpty(textBox_Message.Text.Trim()))
                {
                    lblErrorMessage.Text = LocalizationUtility.GetLocalizationString("MSG_ENTER_FEED_BACK");
                    lblErrorMessage.Visible = true;
                    this.textBox_Message.Focus();
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SendErrorReport.ValidateLogMail: " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// This fuction is ued to mail the logs to the support email 
        /// </summary>
        /// <param name="strToEmailId"></param>
        /// <param name="strFromEmailId"></param>
        /// <param name="strSubject"></param>
        /// <param name="strContent"></param>
        /// <returns></returns>
        private bool SendReport(string strToEmailId, string strFromEmailId, string strSubject, string strContent)
        {
            // Posts the report as form-encoded fields to the notification CGI on the configured
            // server and returns ExecutePost's success flag; the response body is not examined,
            // and any exception gives false.
            string strPostData = string.Empty;
            string strEmailResponse = string.Empty;
            string strServerName = string.Empty;
            // Same "Id" resource the constructor parses; here it is compared as text, and "1"
            // selects the "/sc" path prefix.
            string strServerId = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Id");
            string strPostURL = "/cgi-bin/Notify_unicode?";

            try
            {
                // Semicolons in the recipient list become commas before encoding.
                strToEmailId = strToEmailId.Replace(";", ",");
           
                // Each value is URL-encoded on its own so that &, = and line breaks in the message
                // cannot break the field layout of the post body.
                strPostData = "EMAIL=" + HttpUtility.UrlEncode(strToEmailId);
                strPostData += "&SUBJECT=" + HttpUtility.UrlEncode(strSubject);
                strPostData += "&CONTENT=" + HttpUtility.UrlEncode(strContent);
                strPostData += "&user_email=" + HttpUtility.UrlEncode(strFromEmailId);

                strServerName = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ServerName");
                if (strServerId == "1")
                    strPostURL = "/sc" + strPostURL;

                HttpConnect objHttpConnect = new HttpConnect(LOCALPATH, LOCALPATH);
                // The trailing "?" in the path and the form content type go to ExecutePost as
                // given; the out response is left unused.
                bool bSucces = objHttpConnect.ExecutePost(strServerName, strPostURL, strPostData, false, "POST", out strEmailResponse, "application/x-www-form-urlencoded");
                if (bSucces)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SendErrorReport.SendEmail: " + ex.Message);
                return false;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Runs on the UI thread after the worker ends, whether or not the post succeeded. It
        /// merges the entered email, contact number and ticket number into the comma lists in
        /// AutoComp.ini, reloads each box's autocomplete source, and then restores the cursor, Send
        /// button and status label.
        /// </summary>
        private void bgSendErrorReport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                string strEmailIds = string.Empty;
                string strContactNo = string.Empty;
                string strTicketNo = string.Empty;
                objUtil.ReadFromIni(LOCALPATH + IBCOMMON + "\\", "AutoComp.ini", "SendErrReport", "EmailId", ref strEmailIds);
                List<string> lstEmails = new List<string>(strEmailIds.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
                foreach (string strItem in textBox_EmailId.Text.Replace(';', ',').Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (lstEmails.Contains(strItem) == true)
                        continue;
                    else
                        strEmailIds = strEmailIds + "," + strItem;
                }
                objUtil.WriteIntoIni(LOCALPATH + IBCOMMON + "\\", "AutoComp.ini", "SendErrReport", "EmailId", strEmailIds.Trim(','));
                this.textBox_EmailId.Invalidate();
                // The autocomplete source is replaced with a new collection so the box offers the
                // just-saved values on the next keystroke.
                if (!string.IsNullOrEmpty(strEmailIds.Trim(',')))
                {
                    string[] strEmail = strEmailIds.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    AutoCompleteStringCollection MyCollection = new AutoCompleteStringCollection();
                    MyCollection.AddRange(strEmail);
                    textBox_EmailId.AutoCompleteCustomSource = MyCollection;
                }
                lstEmails.Clear();
                strContactNo = string.Empty;
                objUtil.ReadFromIni(LOCALPATH + IBCOMMON + "\\", "AutoComp.ini", "SendErrReport", "ContactNo", ref strContactNo);
                lstEmails = new List<string>(strContactNo.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
                // Contact number is compared and stored as one whole string, without splitting.
                if (lstEmails.Contains(textBox_ContactNo.Text) == false)
                {
                    strContactNo = strContactNo + "," + textBox_ContactNo.Text;
                    objUtil.WriteIntoIni(LOCALPATH + IBCOMMON + "\\", "AutoComp.ini", "SendErrReport", "ContactNo", strContactNo.Trim(','));
                }
                this.textBox_ContactNo.Invalidate();
                if (!string.IsNullOrEmpty(strContactNo.Trim(',')))
                {
                    string[] strContact = strContactNo.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    AutoCompleteStringCollection MyCollection = new AutoCompleteStringCollection();
                    MyCollection.AddRange(strContact);
                    textBox_ContactNo.AutoCompleteCustomSource = MyCollection;
                }
                lstEmails.Clear();
                strContactNo = string.Empty;
                objUtil.ReadFromIni(LOCALPATH + IBCOMMON + "\\", "AutoComp.ini", "SendErrReport", "TicketNo", ref strTicketNo);
                lstEmails = new List<string>(strTicketNo.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
                // Ticket number follows the same rule: the whole text is appended unless an
                // identical entry is already stored.
                if (lstEmails.Contains(textBox_TicketNo.Text) == false)
                {
                    strTicketNo = strTicketNo + "," + textBox_TicketNo.Text;
                    objUtil.WriteIntoIni(LOCALPATH + IBCOMMON + "\\", "AutoComp.ini", "SendErrReport", "TicketNo", strTicketNo.Trim(','));
                }
                this.textBox_TicketNo.Invalidate();
                if (!string.IsNullOrEmpty(strTicketNo.Trim(',')))
                {
                    string[] strTicketNos = strTicketNo.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    AutoCompleteStringCollection MyCollection = new AutoCompleteStringCollection();
                    MyCollection.AddRange(strTicketNos);
                    textBox_TicketNo.AutoCompleteCustomSource = MyCollection;
                }
                lstEmails.Clear();

                // Restoring the cursor and re-enabling Send here lets the user send again once
                // this run has finished.
                this.Cursor = Cursors.Default;
                btnSend.Enabled = true;
                
                string strStatus = string.Empty;
                // The status text is fixed English, unlike the localized validation messages, and
                // depends only on the flag set by DoWork.
                if (bSuccess)
                    strStatus = " Feedback sent successfully.    ";
                else
                    strStatus = " Unable to send feedback, Try again.";

                lblErrorMessage.Text = strStatus;
                lblErrorMessage.Visible = true;
                lblErrorMessage.Update(); 

            }
            catch (Exception ex)
            {
                // Only the cursor is restored on failure; the Send button keeps whatever state the
                // steps before the exception left it in.
                objUtil.Write_Trace("Error in SendErrorReport.bgSendErrorReport_RunWorkerCompleted: " + ex.Message.ToString());
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Runs on the worker thread. It reads email, contact, subject and message from the
        /// argument array in that order, prefixes the system summary, appends sections for trace
        /// files that exist, adds regional data and the release date, and posts the result.
        /// </summary>
        private void bgSendErrorReport_DoWork(object sender, DoWorkEventArgs e)
        {
            // Reset first so that an exception anywhere below leaves the completion handler
            // reporting failure.
            bSuccess = false;
            string strMessage = string.Empty;
            string strRegional = string.Empty;
            string strSubject = string.Empty;
            string strEmailId = string.Empty;
            string strContactNo = string.Empty;
            string sessionFile = String.Empty;
            try
            {
                // The array layout is fixed by btnSend_Click: [0] email, [1] contact number, [2]
                // subject, [3] message text.
                string[] arg = (string[])e.Argument;
                if (objUtil == null)
                    objUtil = new IDComponent.Utility.Util(LOCALPATH, FILEPATHNAME);
                strEmailId = arg[0];
                strContactNo = arg[1];
                strSubject = arg[2];
                strMessage = arg[3];
                // GetSystemSettings returns a template ending in "{0}" and "{1}" placeholders,
                // filled here with the email and contact number; the user's message follows on a
                // new line.
                strMessage = string.Format(GetSystemSettings(), strEmailId, strContactNo) + "\n" + strMessage;

                // The session log path comes from the profile value "SessionFile" and is used only
                // if that file exists.
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "SessionFile", ref sessionFile);

                if (File.Exists(sessionFile))
                {
                    strMessage += string.Format("\n\n----------{0}LogFile----------------", Util.ProductName);
                    // Each section is a dashed header line and then the text ReadLogFile returns
                    // for the file; the same 20 * 1024 figure and a small final count argument are
                    // passed for every log read this way.
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(sessionFile, '\n', 20 * 1024, 2);
                }
                // Most paths add a backslash after LOCALPATH even though it may already end with
                // one; Windows file APIs accept the doubled separator.
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\TraceFile.txt"))
                {
                    strMessage += string.Format("\n\n----------{0}TraceFile1--------------", Util.ProductName);
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\TraceFile.txt", '\n', 20 * 1024, 2);
                }
                // The profile name is looked up again for both the existence check and the read.
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\" + Util.GetCurrentProfilename().Trim() + "\\TraceFile.txt"))
                {
                    strMessage += string.Format("\n\n----------{0}TraceFile2--------------", Util.ProductName);
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\" + Util.GetCurrentProfilename().Trim() + "\\TraceFile.txt", '\n', 20 * 1024, 2);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\Remote_Trace.txt"))
                {
                    strMessage += string.Format("\n\n----------RemoteTraceFile--------------", Util.ProductName);
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\Remote_Trace.txt", '\n', 20 * 1024, 2);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\" + SCHDATAFILE))
                {
                    // The schedule data file is attached only for application ids 1 and 4, and is
                    // read in full with File.ReadAllText rather than through ReadLogFile.
                    if (IDRIVEAPPLICATION == 1 || IDRIVEAPPLICATION == 4)
                    {
                        strMessage += "\n\n----------ScheduleDataFile--------------";
                        strMessage = strMessage + "\n" + File.ReadAllText(LOCALPATH + "\\" + IBCOMMON + "\\" + SCHDATAFILE);
                    }
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\VSSTraceFile.txt"))
                {
                    strMessage += "\n\n----------Open file Backup Trace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\VSSTraceFile.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\TraceLdb.txt"))
                {
                    strMessage += "\n\n----------Listing Trace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\TraceLdb.txt", '\n', 20 * 1024, 1);
                }
                // Unlike its neighbours, this path joins LOCALPATH and IBCOMMON directly, and the
                // trace file name comes from the "ServiceTraceFileName" resource.
                if (File.Exists(LOCALPATH + IBCOMMON + "\\" + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ServiceTraceFileName")))
                {
                    strMessage += "\n\n----------Service Trace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + IBCOMMON + "\\" + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ServiceTraceFileName"), '\n', 20 * 1024, 1);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\SystemBkpTrace.txt"))
                {
                    strMessage += "\n\n----------Entire Machine Backup Trace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\SystemBkpTrace.txt", '\n', 20 * 1024, 3);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\SystemBackupAcltrace.txt"))
                {
                    strMessage += "\n\n----------Entire Machine Backup ACL Trace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\SystemBackupAcltrace.txt", '\n', 20 * 1024, 2);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\ExchangeVSS_Trace.txt"))
                {
                    strMessage += "\n\n----------ExchangeVSSTrace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\ExchangeVSS_Trace.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\ExchBackupTrace.txt"))
                {
                    strMessage += "\n\n----------ExchangeVSSTrace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\ExchBackupTrace.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\SQLBackupTraceFile.txt"))
                {
                    strMessage += "\n\n----------SQLBackupTraceFile--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\SQLBackupTraceFile.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\SQLtrace.txt"))
                {
                    strMessage += "\n\n----------SQLTraceFile--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\SQLtrace.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\SQLErrorBackupFile.txt"))
                {
                    strMessage += "\n\n----------SQLBackupErrorFile--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\SQLErrorBackupFile.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\IBOracle\\LOGS\\backup_log.txt"))
                {
                    strMessage += "\n\n----------OracleBackupLog--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\IBOracle\\LOGS\\backup_log.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\Hypervbkptrace.txt"))
                {
                    strMessage += "\n\n----------HyperVTrace1--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\Hypervbkptrace.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\hypervbkp.txt"))
                {
                    strMessage += "\n\n----------HyperVTrace2--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\hypervbkp.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\sysbkptracefile.txt"))
                {
                    strMessage += "\n\n----------SystemStateBackupTrace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\sysbkptracefile.txt", '\n', 20 * 1024, 1);
                }
                // From here some files are looked up under FILEPATHNAME instead of LOCALPATH.
                if (File.Exists(FILEPATHNAME + "\\" + IBCOMMON + "\\IBShpTrace.txt"))
                {
                    strMessage += "\n\n----------SystemStateBackupTrace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(FILEPATHNAME + "\\" + IBCOMMON + "\\IBShpTrace.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(FILEPATHNAME + "\\" + IBCOMMON + "\\DiskImageTrace.txt"))
                {
                    strMessage += "\n\n----------DiskImageTrace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(FILEPATHNAME + "\\" + IBCOMMON + "\\DiskImageTrace.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\Disk_trace.txt"))
                {
                    strMessage += "\n\n----------DiskTrace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\Disk_trace.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\DiskImageRstCmds.txt"))
                {
                    strMessage += "\n\n----------DiskRestoreCommandsTrace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\DiskImageRstCmds.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\IDoffice365trace.txt"))
                {
                    strMessage += "\n\n----------Office365Trace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\IDoffice365trace.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(LOCALPATH + "\\" + IBCOMMON + "\\IBORACLE\\LOGS\\backup_log.txt"))
                {
                    strMessage += "\n\n----------OracleTrace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(LOCALPATH + "\\" + IBCOMMON + "\\IBORACLE\\LOGS\\backup_log.txt", '\n', 20 * 1024, 1);
                }
                // These trace files sit under the executable's folder, in "bin" and "bin 6.5", not
                // under the data folders.
                if (File.Exists(Application.StartupPath + "\\bin\\vmwarebkptrace.txt"))
                {
                    strMessage += "\n\n----------VMwareBackupTrace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(Application.StartupPath + "\\bin\\vmwarebkptrace.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(Application.StartupPath + "\\bin 6.5\\vmwarebkptrace6.5.txt"))
                {
                    strMessage += "\n\n----------VMware6.5BackupTrace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(Application.StartupPath + "\\bin 6.5\\vmwarebkptrace6.5.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(Application.StartupPath + "\\bin\\vmwrestoretrace.txt"))
                {
                    strMessage += "\n\n----------VMwareRestoreTrace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(Application.StartupPath + "\\bin\\vmwrestoretrace.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(Application.StartupPath + "\\bin 6.5\\vmwrestoretrace6.5.txt"))
                {
                    strMessage += "\n\n----------VMware6.5RestoreTrace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(Application.StartupPath + "\\bin 6.5\\vmwrestoretrace6.5.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(FILEPATHNAME + "\\" + IBCOMMON + "\\VSS_exchangetrace.txt"))
                {
                    strMessage += "\n\n----------VSS_ExchangeTrace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(FILEPATHNAME + "\\" + IBCOMMON + "\\VSS_exchangetrace.txt", '\n', 20 * 1024, 1);
                }
                if (File.Exists(FILEPATHNAME + "\\" + IBCOMMON + "\\VSS_exchangeerrortrace.txt"))
                {
                    strMessage += "\n\n----------VSS_ExchangeErrorTrace--------------";
                    strMessage = strMessage + "\n" + objUtil.ReadLogFile(FILEPATHNAME + "\\" + IBCOMMON + "\\VSS_exchangeerrortrace.txt", '\n', 20 * 1024, 1);
                }

                //Regional Settings
                strMessage += "\nStandards and format details:";
                // The user-locale section is appended only when GetSystemRegionalInfo returned
                // non-blank text; the heading line is written either way.
                strRegional = GetSystemRegionalInfo("Regional");
                if (!string.IsNullOrEmpty(strRegional.Trim()))
                    strMessage = strMessage + "\n" + strRegional;

                strMessage += "\n\nLanguage for non-Unicode programs:";
                // "CodePage" makes GetSystemRegionalInfo use the system default language instead
                // of the user locale.
                strRegional = GetSystemRegionalInfo("CodePage");
                if (!string.IsNullOrEmpty(strRegional.Trim()))
                    strMessage = strMessage + "\n" + strRegional;

                strMessage = strMessage + "\n\n\nRelease Date : " + IDComponent.Utility.Util.GetReleaseDate();

                //Send the Mail
                bSuccess = SendReport("support@vendor.example", strEmailId, strSubject, strMessage);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SendErrorReport.bgSendErrorReport_DoWork: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Validates the form, builds the subject, shows the sending status, disables Send, saves
        /// email and contact number to the user profile and starts the worker with the four-element
        /// argument array.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            try
            {
                string strSubject = string.Empty;
                // The status label is hidden first so an earlier message does not linger when
                // validation now passes.
                lblErrorMessage.Visible = false;
                if (!ValidateLogMail())
                    return;

                // The subject gets a ticket tag only when one was entered; product text "X" with
                // ticket "123" gives "X Windows error report [#123]".
                if (string.IsNullOrEmpty(textBox_TicketNo.Text.Trim()))
                    strSubject = strPortable + " Windows error report";
                else
                    strSubject = strPortable + " Windows error report" + " [#" + textBox_TicketNo.Text.Trim() + "]";

                string[] arg = { textBox_EmailId.Text.Trim(), textBox_ContactNo.Text.Trim(), strSubject, textBox_Message.Text.Trim() };
                this.Cursor = Cursors.WaitCursor;

                lblErrorMessage.Text = LocalizationUtility.GetLocalizationString("MSG_SEND_FEDBK_RPT");
                lblErrorMessage.Visible = true;

                // Send stays disabled until RunWorkerCompleted; RunWorkerAsync throws
                // InvalidOperationException if called while the worker is still busy.
                btnSend.Enabled = false;

                // Email and contact number go to the profile under the per-user folder named by
                // strUserName before sending, so Load can refill them next time even if the post
                // fails.
                objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\" + strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "EmailSendErrRep", this.textBox_EmailId.Text.Trim());
                objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\" + strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ContactNoSendErrRep", this.textBox_ContactNo.Text.Trim());
                bgSendErrorReport.RunWorkerAsync(arg);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SendErrorReport.btnSend_Click: " + ex.Message.ToString());
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// This fuction is used to get the OS Region 
        /// </summary>
        /// <param name="sInfoType"></param>
        /// <returns></returns>
        private string GetSystemRegionalInfo(string sInfoType)
        {
            // Builds a multi-line locale description for either the system language ("CodePage",
            // matched case-insensitively) or the user locale; each field is included only when its
            // lookup succeeds, and any exception returns an empty string.
            try
            {
                UInt16 sLocale = 0;
                String strRet = string.Empty;
                if (sInfoType.ToLowerInvariant() == "CodePage".ToLowerInvariant())
                    sLocale = GetSystemDefaultLangID();
                else
                    sLocale = GetUserDefaultLCID();
                // One 256-character buffer is reused for every lookup; each result is cut to its
                // own returned length, so text left over from a longer earlier value is never
                // included.
                StringBuilder builder = new StringBuilder(256);
                int retval = GetLocaleInfo(sLocale, LOCALE_ILANGUAGE, builder, builder.Capacity);
                if (retval > 0)
                {
                    // retval counts the terminating null, so retval - 1 characters are kept: a
                    // four-character value returns 5 and yields 4 characters.
                    strRet = strRet + "Locale ID: " + builder.ToString().Substring(0, retval - 1);
                    strRet = strRet + "\n";
                }
                retval = GetLocaleInfo(sLocale, LOCALE_SCOUNTRY, builder, builder.Capacity);
                if (retval > 0)
                {
                    strRet = strRet + "Country: " + builder.ToString().Substring(0, retval - 1);
                    // Country and its abbreviation share one line, written as "Country: name
                    // (ABC)".
                    strRet = strRet + "  ";
                }
                retval = GetLocaleInfo(sLocale, LOCALE_SABBREVCTRYNAME, builder, builder.Capacity);
                if (retval > 0)
                {
                    strRet = strRet + "(" + builder.ToString().Substring(0, retval - 1);
                    strRet = strRet + ")";
                    strRet = strRet + "\n";
                }
                retval = GetLocaleInfo(sLocale, LOCALE_SLANGUAGE, builder, builder.Capacity);
                if (retval > 0)
                {
                    strRet = strRet + "Language: " + builder.ToString().Substring(0, retval - 1);
                    strRet = strRet + "\n";
                }
                retval = GetLocaleInfo(sLocale, LOCALE_SDECIMAL, builder, builder.Capacity);
                if (retval > 0)
                {
                    strRet = strRet + "Decimal: " + builder.ToString().Substring(0, retval - 1);
                    strRet = strRet + "\n";
                }
                retval = GetLocaleInfo(sLocale, LOCALE_STHOUSAND, builder, builder.Capacity);
                if (retval > 0)
                {
                    strRet = strRet + "Thousands: " + builder.ToString().Substring(0, retval - 1);
                    strRet = strRet + "\n";
                }
                retval = GetLocaleInfo(sLocale, LOCALE_STIMEFORMAT, builder, builder.Capacity);
                if (retval > 0)
                {
                    strRet = strRet + "Time Format: " + builder.ToString().Substring(0, retval - 1);
                    strRet = strRet + "\n";
                }
                retval = GetLocaleInfo(sLocale, LOCALE_SSHORTDATE, builder, builder.Capacity);
                if (retval > 0)
                {
                    // Short date is the last item and gets no trailing newline.
                    strRet = strRet + "Short Date: " + builder.ToString().Substring(0, retval - 1);
                }
                return (strRet);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SendErrorReport.GetSystemRegionalInfo: " + ex.Message);
                return (string.Empty);
            }
        }
        /// <summary>
        /// This fuction is used to get the system info
        /// </summary>
        /// <returns></returns>
        private string GetSystemSettings()
        {
            // Builds the system summary that opens the report: app version, OS and architecture,
            // framework, browser version, computer, profile, proxy, user name, CPU throttle, quota
            // and used space. It ends with "{0}" and "{1}" placeholders for email and contact
            // number, filled by DoWork; any exception returns an empty string.
            string strInetVersion = string.Empty;
            string strWindowsVersion = string.Empty;
            string strWindowsBit = string.Empty;
            string strOsVersion = string.Empty;
            string strProxy = string.Empty;
            string strMessage = string.Empty;
            string strAppVersion = string.Empty;
            string strQuota = string.Empty;
            string strUsedSpace = string.Empty;
            string strProfileName = string.Empty;
            string strSubAcc = string.Empty;

            object Rtn2 = null;
            try
            {
                strAppVersion = IDComponent.Utility.Util.GetAppVersion();
                // The browser version is read from the machine-wide key first and from the
                // current-user key only when that returns null; if both fail the version stays
                // empty.
                Rtn2 = IDComponent.Utility.Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", @"SOFTWARE\Microsoft\Internet Explorer", "Version");
                if (Rtn2 != null)
                    strInetVersion = Rtn2.ToString();
                else
                {
                    Rtn2 = IDComponent.Utility.Util.ReadFromRegistry("HKEY_CURRENT_USER", @"SOFTWARE\Microsoft\Internet Explorer", "Version");
                    if (Rtn2 != null)
                        strInetVersion = Rtn2.ToString();
                }

                strWindowsVersion = IDComponent.Utility.Util.GetOperatingSystem();
                strWindowsBit = Convert.ToString(IDComponent.Utility.Util.getOSArchitecture()).Trim() + " Bit";
                strOsVersion = System.Environment.OSVersion.Version.ToString().Trim();

                // Quota, used bytes and the sub-account flag come from the per-user profile folder
                // named by strUserName, which Load sets.
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + strUserName + "\\", IBWINSERVERINI,
                                                           ELMERAIDRIVE, "TQUOTA", ref strQuota);
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + strUserName + "\\", IBWINSERVERINI,
                                                     ELMERAIDRIVE, "USPACEBYTES", ref strUsedSpace);
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + strUserName + "\\", IBWINSERVERINI,
                                              ELMERAIDRIVE, "SUBACC", ref strSubAcc);
                // Empty byte counts become "0" so FormatSize gets a number; a non-numeric stored
                // value makes Convert.ToInt64 throw, and the whole summary is then replaced by an
                // empty string.
                if (string.IsNullOrEmpty(strQuota))
                    strQuota = "0";
                strQuota = Util.FormatSize(System.Convert.ToInt64(strQuota));
                if (string.IsNullOrEmpty(strUsedSpace))
                    strUsedSpace = "0";
                strUsedSpace = Util.FormatSize(System.Convert.ToInt64(strUsedSpace));

                // The caller passes this whole text to string.Format, so only the "{0}" and "{1}"
                // added at the end are meant as placeholders.
                strMessage = "<<< Feedback from " + Util.ProductName + " - version: " + strAppVersion + ">>>\n";
                strMessage = strMessage + "Operating system:  " + strWindowsVersion + " " + strWindowsBit + " - version: " + strOsVersion + "\n";
                // The framework version is read in its own try, so a failure there only drops that
                // line and the rest of the summary is still built.
                try
                {
                    strMessage = strMessage + ".Net version Installed:  " + Util.GeDotNetVersion() + "\n";

                    
                }catch{
                }
                strMessage = strMessage + "Browser: Internet Explorer version  " + strInetVersion + "\n";
                strMessage = strMessage + "Computer Name: " + objUtil.GetCompName(strUserName) + "\n";
                // Profile name falls back in order: the current user from LOCALPATH, then the
                // current profile name, then the Windows user name.
                strProfileName = Util.CurrentUser(LOCALPATH);
                if (string.IsNullOrEmpty(strProfileName))
                {
                    strProfileName = Util.GetCurrentProfilename();
                    if(string.IsNullOrEmpty(strProfileName))
                        strProfileName = System.Environment.UserName;
                }
                strProxy = objUtil.GetProxyStatus() ? "Yes" : "No";
                strMessage = strMessage + "Profile Name: " + strProfileName + "\n";
                strMessage = strMessage + "Proxy server: " + strProxy + "\n";
                string strFormUserName = string.Empty;
                // Runs on the worker thread, so the user-name box is read through Invoke on the UI
                // thread; Invoke blocks until the delegate has run, so strFormUserName is set
                // before it is read.
                this.Invoke((MethodInvoker)delegate { strFormUserName = this.textBox_UserName.Text.Trim(); });
                // "[D]" is appended to the user name when either dedup check is true.
                if (UtilDedup.Instance.IsDedupServerUser(strFormUserName) || UtilDedup.Instance.IsDedupServer)
                    strMessage = strMessage + String.Format("{0} Username", Util.ProductName) + ": " + strFormUserName + "[D]\n";
                else
                    strMessage = strMessage + String.Format("{0} Username", Util.ProductName) + ": " + strFormUserName + "\n";
                strMessage = strMessage + String.Format("CPU Throttle : {0}%", objUtil.GetCPUThrottleValue()) + "\n";
                // The total quota line is left out when SUBACC is "true", ignoring case; used
                // space is always listed.
                if (strSubAcc.ToLowerInvariant() != "true")
                    strMessage = strMessage + "Total Quota: " + strQuota + "\n";
                strMessage = strMessage + "Used space: " + strUsedSpace + "\n";

                strMessage = strMessage + "E-mail address: {0}\n";
                strMessage = strMessage + "Contact phone number: {1}\n";
                strMessage = strMessage + "Technical issues/comments/suggestions:\n\n";
                return strMessage;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SendErrorReport.GetSystemSettings: " + ex.Message);
                return string.Empty;
            }
        }
        private void pic_Close_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SendErrorReport.pic_Close_Click: " + ex.Message);
            }
        }
        /// <summary>
        /// Positions the form and fills the fields from saved values: user name, then email and
        /// contact number from the profile, then the autocomplete lists from AutoComp.ini. It also
        /// sets strUserName, which later profile paths depend on.
        /// </summary>
        private void SendErrorReport_Load(object sender, EventArgs e)
        {
            string strValue = string.Empty;
            try
            {
                lblUserName.Text = String.Format(LocalizationUtility.GetLocalizationString("MSG_IB_USRNAME"), Util.ProductName);
                // With the manual start position, "FromMain" centres the form in the primary
                // working area, otherwise it sits 10 pixels from the bottom-right corner. For a
                // 1920×1040 area and a 597×486 form: centred gives Left 661 and Top 277, corner
                // gives Left 1313 and Top 544.
                if (g_strFrmTrayOrMain.Trim().ToLowerInvariant() == "FromMain".ToLowerInvariant())
                {
                    this.Left = (Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2;
                    this.Top = (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2;
                    Application.DoEvents();
                }
                else
                {
                    this.Left = Screen.PrimaryScreen.WorkingArea.Right - this.Width - 10;
                    this.Top = Screen.PrimaryScreen.WorkingArea.Bottom - this.Height - 10;
                }

                // This read sets strUserName; textBox_UserName_KeyDown blocks typing once it is
                // non-empty.
                objUtil.ReadUserProfile(LOCALPATH+IBCOMMON+"\\", IBWINIDRIVEINI,ELMERAIDRIVE, "UserName", ref strUserName);
                this.textBox_UserName.Text = strUserName;
                strValue = string.Empty;
                objUtil.ReadUserProfile(LOCALPATH + "\\"+IBCOMMON+"\\", IBWINIDRIVEINI, ELMERAIDRIVE, "EmailUserName", ref strValue);

                // A stored login name containing '@' is used as the email, and then the saved
                // contact number is not loaded; otherwise both email and contact number come from
                // the values saved by the last send.
                if (string.IsNullOrEmpty(strValue) == false && strValue.Contains("@"))
                    this.textBox_EmailId.Text = strValue;
                else
                {
                    strValue = string.Empty;
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" +strUserName+ "\\", IBWINSERVERINI, ELMERAIDRIVE, "EmailSendErrRep", ref strValue);
                    if (!string.IsNullOrEmpty(strValue))
                        this.textBox_EmailId.Text = strValue;

                    strValue = string.Empty;
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" +strUserName+ "\\", IBWINSERVERINI, ELMERAIDRIVE, "ContactNoSendErrRep", ref strValue);
                    if (!string.IsNullOrEmpty(strValue))
                        this.textBox_ContactNo.Text = strValue;
                }
                strValue = string.Empty;
                // Each saved history is a comma list, split with empty entries dropped before it
                // becomes the autocomplete source; an empty value leaves the box without one.
                objUtil.ReadFromIni(LOCALPATH + IBCOMMON + "\\", "AutoComp.ini", "SendErrReport", "EmailId", ref strValue);
                if (!string.IsNullOrEmpty(strValue))
                {
                    string[] strEmail = strValue.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    AutoCompleteStringCollection MyCollection = new AutoCompleteStringCollection();
                    MyCollection.AddRange(strEmail);
                    textBox_EmailId.AutoCompleteCustomSource = MyCollection;
                }

                strValue = string.Empty;
                objUtil.ReadFromIni(LOCALPATH + IBCOMMON + "\\", "AutoComp.ini", "SendErrReport", "ContactNo", ref strValue);
                if (!string.IsNullOrEmpty(strValue))
                {
                    string[] strContact = strValue.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    AutoCompleteStringCollection MyCollection = new AutoCompleteStringCollection();
                    MyCollection.AddRange(strContact);
                    textBox_ContactNo.AutoCompleteCustomSource = MyCollection;
                }

                strValue = string.Empty;
                objUtil.ReadFromIni(LOCALPATH + IBCOMMON + "\\", "AutoComp.ini", "SendErrReport", "TicketNo", ref strValue);
                if (!string.IsNullOrEmpty(strValue))
                {
                    string[] strTicketNo = strValue.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    AutoCompleteStringCollection MyCollection = new AutoCompleteStringCollection();
                    MyCollection.AddRange(strTicketNo);
                    textBox_TicketNo.AutoCompleteCustomSource = MyCollection;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SendErrorReport.SendErrorReport_Load: " + ex.Message);
            }
        }
        /// <summary>
        /// Once a user name was loaded, every key is suppressed so the box shows that name
        /// unchanged; with no stored name the user can type one.
        /// </summary>
        private void textBox_UserName_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(strUserName))
                    e.SuppressKeyPress = true;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SendErrorReport.textBox_UserName_KeyDown: " + ex.Message);
            }
        }
     
        /// <summary>
        /// The close tooltip text is assigned on each hover.
        /// </summary>
        private void pic_Close_MouseHover(object sender, EventArgs e)
        {
            try
            {
                toolTips.SetToolTip(pic_Close, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_CLOSE"));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SendErrorReport.pic_Close_MouseHover: " + ex.Message);
            }
        }
     
        private void SendErrorReport_Move(object sender, EventArgs e)
        {
            try
            {
                // Pumps pending messages while the window is being moved.
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SendErrorReport.SendErrorReport_Move: " + ex.Message);
            }
        }
        #endregion Events

        /// <summary>
        /// Opens the help page only when both the base help URL and the page resource are
        /// non-empty; Process.Start with the joined URL hands it to the system's default handler.
        /// </summary>
        private void pictHelp_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("SendErrorReportHelpLink")) && !string.IsNullOrEmpty(Util.HelpURL))
                    System.Diagnostics.Process.Start(Util.HelpURL + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("SendErrorReportHelpLink"));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SendErrorReport.pictHelp_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// Swaps in the pressed image; MouseUp and MouseLeave restore the normal one, and hover
        /// shows the highlighted one, with any image error ignored.
        /// </summary>
        private void pictHelp_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                pictHelp.Image = BackupTray.Properties.Resources.ide_ico_helpsm_clk;
            }
            catch
            {
            }
        }
        private void pictHelp_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                pictHelp.Image = BackupTray.Properties.Resources.ide_ico_helpsm_nor;
            }
            catch
            {
            }
        }

        private void pictHelp_MouseHover(object sender, EventArgs e)
        {
            try
            {
                pictHelp.Image = BackupTray.Properties.Resources.ide_ico_helpsm_ovr;
            }
            catch
            {
            }
        }

        private void pictHelp_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                pictHelp.Image = BackupTray.Properties.Resources.ide_ico_helpsm_nor;
            }
            catch
            {
            }
        }
    }
}
