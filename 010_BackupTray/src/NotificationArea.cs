/*
 * Shows a borderless pop-up near the bottom-right corner of the primary screen, with the user's
 * storage quota and a notification fetched from the server. The caller runs InitialPanelSettings
 * with the account's credentials. It fills the username label and calls GetQuotaValue, which finds
 * the profile paths and creates the trace utility. It then posts the credentials, parses the XML
 * reply into a dictionary and resizes the panel to fit the text; a false return means no
 * notification was loaded. The form paints its own gradient background and borders, can be dragged
 * by pressing on its background, and opens the button's link when the button image is clicked.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using System.Net;
using IDComponent.AppResource;
using UserControls.Utility;
using System.Web;

namespace BackupTray
{
    public partial class NotificationArea : Form
    {
        #region DLL Imports

        /// <summary>
        /// Used by the mouse-down handler to send a message to this form's own window handle.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("User32.dll")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool SetForegroundWindow(int hWnd);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Sending WM_NCLBUTTONDOWN with HT_CAPTION after ReleaseCapture makes Windows treat a
        /// press on the client area as a press on a title bar, so the borderless form can be
        /// dragged.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        #endregion

        #region Constant Notify field names
        /// <summary>
        /// Element names in the server's XML reply, used as dictionary keys. message1 is read from
        /// its desc attribute and the others from their text; result holds the status checked for
        /// "failure".
        /// </summary>
        private const String NOTIFY_MESSAGE1 = "message1";
        private const String NOTIFY_TITLE = "TITLE";
        private const String NOTIFY_LHS_IMG = "LHS_IMG";
        private const String NOTIFY_BTN_IMG = "Button_IMG";
        private const String NOTIFY_BTN_LNK = "Button_LINK";
        private const String NOTIFY_RESULT = "result";
        #endregion

        #region Private variables
        /// <summary>
        /// Assigned in GetQuotaValue, from the profile paths that method also fills.
        /// </summary>
        IDComponent.Utility.Util objUtil;
        /// <summary>
        /// Filled by FileReadWrite.GetLocalandAppDataPath in GetQuotaValue and then passed to the
        /// HTTP connection, so InitialPanelSettings must call GetQuotaValue before posting.
        /// </summary>
        private string LOCALPATH = string.Empty;
        private string FILEPATHNAME = string.Empty;
        private string IBCOMMON = string.Empty;
        /// <summary>
        /// Resource values read once in the constructor and passed to ReadUserProfile to locate the
        /// quota entries in the user's profile.
        /// </summary>
        private string IBWINSERVERINI = string.Empty;
        private string IBWINIDRIVEINI = string.Empty;
        private string ELMERAIDRIVE = string.Empty;
        /// <summary>
        /// An APP_ID of "1" selects the ServerName resource and the /sc script path in
        /// InitialPanelSettings; any other value uses ServerAddress and the plain path.
        /// </summary>
        private string APP_ID = string.Empty;
        /// <summary>
        /// Link from the reply's Button_LINK element, opened by pictSubscribe_Click; it stays empty
        /// until InitialPanelSettings gets that far.
        /// </summary>
        private string strBtnClkLink = string.Empty;
        #endregion

        public NotificationArea()
        {
            try
            {
                // InitializeComponent creates the child controls, so it has to run before
                // LocalizationUtility.RenderControls is handed the form.
                InitializeComponent();
                Icon = Properties.Resources.form_icon;
                this.IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
                this.IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
                this.ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
                this.IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
                this.APP_ID = ResourceDictionary.Resources.GetResource("Id");
                this.FormBorderStyle = FormBorderStyle.None;
                this.DoubleBuffered = true;
                // These styles let OnPaintBackground and the Paint handler draw the whole surface
                // in one buffered pass, and ResizeRedraw repaints everything when
                // InitialPanelSettings changes the height.
                this.SetStyle(ControlStyles.ResizeRedraw, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
                LocalizationUtility.RenderControls(this);
            }
            catch (Exception exc)
            {
                this.objUtil.Write_Trace("Tray - Error in NotificationArea, Reason: " + exc.ToString());
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            try
            {
                // The gradient runs vertically across the client area, from a near-white at the
                // top to a pale blue at the bottom.
                Rectangle bounds = new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
                System.Drawing.Drawing2D.LinearGradientBrush bkgColor = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, Color.FromArgb(255, 251, 253, 254), Color.FromArgb(255, 210, 226, 238), System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                // The fill is skipped when the client area has no width or height.
                if (bounds.Width > 0 && bounds.Height > 0)
                    e.Graphics.FillRectangle(bkgColor, bounds);

                Graphics graph = e.Graphics;

                // The rectangle starts at -1 and is one pixel larger, and DrawRoundedRectangle
                // shrinks it by the pen width. For a 452 by 281 form, (-1,-1,453,282) becomes
                // (0,0,451,280), so the border lands on the outermost pixels.
                bounds = new Rectangle(-1, -1, this.Width + 1, this.Height + 1);
                Pen borderColor = new Pen(Color.FromArgb(120, 150, 166));
                DrawRoundedRectangle(graph, bounds, 1, borderColor, Color.Transparent);
                borderColor.Dispose();
            }
            catch (Exception exc)
            {
                this.objUtil.Write_Trace("Error in NotificationArea.OnPaintBackground: " + exc.Message);
                // consume exception
            }
        }

        /// <summary>
        /// Builds a closed path of four corner arcs, each of diameter CornerRadius, starting
        /// top-left at 180 degrees and going clockwise; CloseAllFigures joins them with straight
        /// edges. With the radius of 1 used by both callers the corners are practically square. A
        /// fill of Color.Transparent leaves the interior as already painted, so only the outline
        /// shows.
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                // The bounds are pulled in by the pen width rounded up, so a 1-pixel pen shrinks
                // each side by one pixel.
                int _strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -_strokeOffset, -_strokeOffset);
                DrawPen.EndCap = DrawPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                System.Drawing.Drawing2D.GraphicsPath gfxPath = new System.Drawing.Drawing2D.GraphicsPath();
                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();
                gfx.FillPath(new System.Drawing.SolidBrush(FillColor), gfxPath);
                gfx.DrawPath(DrawPen, gfxPath);
            }
            catch (Exception exc)
            {
                this.objUtil.Write_Trace("Error in NotificationArea.DrawRoundedRectangle: " + exc.Message);
                // consume exception
            }
        }

        /// <summary>
        /// Method to create POST request and retrieve respons from Servlet
        /// </summary>
        /// <param name="strUserName"></param>
        /// <param name="strPassword"></param>
        /// <returns></returns>
        public bool InitialPanelSettings(string strUserName, string strPassword)
        {
            string value = string.Empty;
            Dictionary<string, string> dictNotify = new Dictionary<string, string>();
            
            try
            {
                // The username is set first because GetQuotaValue builds the profile path from
                // this label. GetQuotaValue must also run before the connection below is created,
                // because it fills LOCALPATH and FILEPATHNAME.
                this.lblUnameTitle.Text = strUserName.Trim();
                this.GetQuotaValue();

                #region Execute Web POST
                // Execute Web Request:
                string strResp = string.Empty;
                string server = string.Empty;
                try
                {
                    IDComponent.Connect.HttpConnect objCon = new IDComponent.Connect.HttpConnect(this.LOCALPATH, this.FILEPATHNAME);

                    // Server and script path both depend on APP_ID: "1" posts to ServerName at
                    // /sc/cgi-bin, and anything else posts to ServerAddress at /cgi-bin.
                    if (APP_ID == "1")
                    {
                       server  = ResourceDictionary.Resources.GetResource("ServerName");
                    }
                    else
                    {
                        server = ResourceDictionary.Resources.GetResource("ServerAddress");
                    }

                    string strScript = "/cgi-bin/get_desktop_notification.cgi";

                    if (APP_ID == "1")
                    {
                        strScript = "/sc/cgi-bin/get_desktop_notification.cgi";
                    }

                    // The credentials are URL-encoded into a form body. A false result from
                    // ExecutePost is traced and ends the method with false.
                    if (objCon.ExecutePost(server, strScript,
                              "username=" + HttpUtility.UrlEncode(strUserName) + "&password=" + HttpUtility.UrlEncode(strPassword),
                              false,
                              "POST",
                              out strResp,
                              "application/x-www-form-urlencoded"))
                    {
                        using (StringReader strRdr = new StringReader(strResp))
                        using (XmlTextReader xmlReader = new XmlTextReader(strRdr))
                        {
                            // With no resolver and DTDs ignored, the reply is parsed without
                            // fetching external entities or applying a DTD.
                            xmlReader.XmlResolver = null;
                            xmlReader.DtdProcessing = DtdProcessing.Ignore;

                            // ReadString can stop on a child's start tag. In that case onChild
                            // skips the next Read, so that child is processed instead of passed
                            // over.
                            bool onChild = false;
                            while (onChild || xmlReader.Read())
                            {
                                onChild = false;
                                if (xmlReader.IsStartElement())
                                {
                                    string strName = xmlReader.Name;

                                    if (strName == NOTIFY_MESSAGE1)
                                    {
                                        // message1 carries its text in the desc attribute; a
                                        // missing attribute stores null.
                                        value = xmlReader.GetAttribute("desc");
                                        // Add throws on a repeated element name, and the catch
                                        // below turns that into a false return.
                                        dictNotify.Add(xmlReader.Name, value);
                                    }
                                    else
                                    {
                                        bool emptyElement = xmlReader.IsEmptyElement;
                                        // ReadString collects the element's text and moves the
                                        // reader on. The key taken from xmlReader.Name is
                                        // therefore the name of the node it stops on; for a
                                        // text-only element that is its own end tag, which has the
                                        // same name.
                                        value = xmlReader.ReadString();
                                        onChild = !emptyElement && xmlReader.NodeType == XmlNodeType.Element;

                                        // Blank or whitespace-only text is not stored, so such
                                        // elements count as missing.
                                        if (!string.IsNullOrEmpty(value.Trim()))
                                            dictNotify.Add(xmlReader.Name, value);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        this.objUtil.Write_Trace("Error in NotificationArea.InitialPanelSettings: Script returned false value");
                        return false;
                    }
            }
                catch (Exception exc)
                {
                    this.objUtil.Write_Trace("Error in NotificationArea.InitialPanelSettings: " + exc.Message);
                    return false;
                }

                #endregion

                // Check status of Server Response and return false

                string strStatus = string.Empty;

                // A reply without result, or with a result of "failure" in any letter case and
                // padding, returns false before the notification controls are changed.
                if (!dictNotify.TryGetValue(NOTIFY_RESULT, out strStatus))
                {
                    return false;
                }
                else
                {
                    if (strStatus.Trim().ToLowerInvariant() == "failure")
                    {
                        return false;
                    }
                }

                // Fewer than five entries returns false. If an entry read below is still missing,
                // its indexer throws KeyNotFoundException and the outer catch returns false.
                if (dictNotify.Count < 5)
                    return false;

                // Each image URL is checked with a HEAD request; if it is not reachable, the
                // designer's default image stays.
                if(IsRemoteImageExist(dictNotify[NOTIFY_LHS_IMG]))                
                    this.pictUpgradeIcon.ImageLocation = dictNotify[NOTIFY_LHS_IMG];                
                
                if(IsRemoteImageExist(dictNotify[NOTIFY_BTN_IMG]))                
                    this.pictSubscribe.ImageLocation = dictNotify[NOTIFY_BTN_IMG];

                this.strBtnClkLink = dictNotify[NOTIFY_BTN_LNK];

                // The labels auto-size and wrap at 280 pixels, and the lines after stack the
                // details, button, panel and form by their real heights. With designer sizes, a
                // title spanning 20 to 46 puts the details at 59 to 77 and the button at 100 to
                // 170. The panel becomes 175 high (bottom 241) and the form 281 high.
                lblMsgTitle.Text = dictNotify[NOTIFY_TITLE];
                lblMsgDetails.Text = dictNotify[NOTIFY_MESSAGE1];

                //Adjust the placement of controls here  
                lblMsgDetails.Top = lblMsgTitle.Bottom + 13;
                pictSubscribe.Top = lblMsgDetails.Bottom + 23;
                pnl_Notification.Height = pictSubscribe.Bottom + 5;
                this.Height = pnl_Notification.Bottom + 40;
                return true;
            }
            catch (Exception exc)
            {
                this.objUtil.Write_Trace("Error in NotificationArea.InitialPanelSettings: " + exc.Message);
                return false;
            }
        }

        public bool IsRemoteImageExist(string uriToImage)
        {
            // WebRequest.Create runs outside the try, so a malformed or null URL throws to the
            // caller; in InitialPanelSettings that reaches the outer catch and returns false.
            var request = (HttpWebRequest)WebRequest.Create(uriToImage);
            // HEAD asks for headers only, so the image body is not downloaded.
            request.Method = "HEAD";
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    // Error statuses such as 404 arrive as a WebException from GetResponse and
                    // never reach this check; only 200 counts as existing.
                    if (response.StatusCode == HttpStatusCode.OK)
                        return true;
                    return false;

                }
            }
            catch (WebException)
            {
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// reads data usage from user profile and calculate quota for progress
        /// </summary>
        private void GetQuotaValue()
        {
            string strDefaultQuota = string.Empty;
            string strUsedQuota = string.Empty;
            int i_percent = 0;
            FileReadWrite objFileReadWrite = new FileReadWrite();
            try
            {
                // Fills LOCALPATH and FILEPATHNAME. The Util object and, later, the HTTP
                // connection in InitialPanelSettings are both built from these values.
                objFileReadWrite.GetLocalandAppDataPath(ref LOCALPATH, ref FILEPATHNAME);
                this.objUtil = new IDComponent.Utility.Util(LOCALPATH, FILEPATHNAME);
                // Read TQuota Size from user profile
                strDefaultQuota = string.Empty;
                // Both values come from the profile folder LOCALPATH + IBCOMMON + \ + username +
                // \; a missing entry becomes "0".
                this.objUtil.ReadUserProfile(LOCALPATH + this.IBCOMMON + "\\" + lblUnameTitle.Text.Trim() + "\\", this.IBWINSERVERINI, this.ELMERAIDRIVE, "TQUOTA", ref strDefaultQuota);
                if (string.IsNullOrEmpty(strDefaultQuota))
                    strDefaultQuota = "0";

                // Read USpaceBytes Size from user profile
                strUsedQuota = string.Empty;
                this.objUtil.ReadUserProfile(LOCALPATH + this.IBCOMMON + "\\" + lblUnameTitle.Text.Trim() + "\\", this.IBWINSERVERINI, this.ELMERAIDRIVE, "USPACEBYTES", ref strUsedQuota);
                if (string.IsNullOrEmpty(strUsedQuota))
                    strUsedQuota = "0";

                // The used share is computed as a truncated percentage, so 536870912 used of
                // 5368709120 gives 10. A total of 0 divides to infinity or NaN, the language does
                // not define the int cast of either, and only the clamp below bounds the result.
                // Non-numeric text throws FormatException into the catch.
                i_percent = (int)((Convert.ToDouble(strUsedQuota) * 100) / Convert.ToDouble(strDefaultQuota));

                // Convert.ToInt64 rejects text with a decimal point. That failure also lands in
                // the catch, and the bar then keeps its previous value.
                this.lblQuota.Text = string.Format(LocalizationUtility.GetLocalizationString("MSG_OF_USED"), IDComponent.Utility.Util.FormatSize(Convert.ToInt64(strUsedQuota)), IDComponent.Utility.Util.FormatSize(Convert.ToInt64(strDefaultQuota)));
                // The clamp keeps the bar within 0 to 100 even when usage exceeds the quota.
                if (i_percent > 100)
                    i_percent = 100;
                else if (i_percent < 0)
                    i_percent = 0;
                this.prgs_Quota.Value = i_percent;
                this.prgs_Quota.ProgressText = i_percent.ToString() + "%";
            }
            catch (Exception exc)
            {
                this.objUtil.Write_Trace("Error in NotificationArea.GetQuotaValue: " + exc.Message);
            }
        }

        private void NotificationArea_Load(object sender, EventArgs e)
        {
            try
            {
                // Load runs when the form is first shown, so the placement uses the height
                // InitialPanelSettings set. The form is placed 10 pixels in from the right and
                // bottom of the primary screen's working area, which excludes the taskbar.
                this.pict_Logo.Image = Properties.Resources.preference_logo;

                // Show Notification on Right Bottom corner of the screen
                this.Left = Screen.PrimaryScreen.WorkingArea.Right - (this.Width + 10);
                this.Top = Screen.PrimaryScreen.WorkingArea.Bottom - (this.Height + 10);
            }
            catch (Exception exc)
            {
                this.objUtil.Write_Trace("Error in NotificationArea.NotificationArea_Load: " + exc.Message);
                this.Close();
            }
        }

        private void pnl_Notification_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Graphics graph = e.Graphics;
                // Uses the same one-pixel inset as the form border, so the pinkish outline is
                // drawn on the panel's outermost pixels.
                Rectangle bounds = new Rectangle(-1, -1, this.pnl_Notification.Width + 1, this.pnl_Notification.Height + 1);
                Pen borderColor = new Pen(Color.FromArgb(223, 183, 183));
                DrawRoundedRectangle(graph, bounds, 1, borderColor, Color.Transparent);
                borderColor.Dispose();
            }
            catch (Exception exc)
            {
                this.objUtil.Write_Trace("Error in NotificationArea.pnl_Notification_Paint: " + exc.Message);
            }
        }

        private void NotificationArea_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Mouse capture is released first so that the simulated caption press can start
                // the window's move loop.
                NotificationArea.ReleaseCapture();
                NotificationArea.SendMessage(this.Handle, NotificationArea.WM_NCLBUTTONDOWN, NotificationArea.HT_CAPTION, 0);
            }
            catch (Exception exc)
            {
                this.objUtil.Write_Trace("Error in NotificationArea.NotificationArea_MouseDown: " + exc.Message);
            }
        } 

        private void pic_Close_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exc)
            {
                this.objUtil.Write_Trace("Error in NotificationArea.pic_Close_Click: " + exc.Message);
            }
        }

        private void pictSubscribe_Click(object sender, EventArgs e)
        {
            try
            {
                Uri linkUri;
                // Only absolute http or https links are passed to Process.Start. An empty link or
                // one with another scheme, such as a file path, does nothing.
                if (Uri.TryCreate(this.strBtnClkLink, UriKind.Absolute, out linkUri)
                    && (linkUri.Scheme == Uri.UriSchemeHttp || linkUri.Scheme == Uri.UriSchemeHttps))
                {
                    Process.Start(linkUri.AbsoluteUri);
                }
            }
            catch 
            {
                // consume exception
            }
        }
    }
}
