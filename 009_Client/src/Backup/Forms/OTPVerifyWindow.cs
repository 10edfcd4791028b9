/*
 * Runs a two-factor sign-in check inside a WinForms dialog. The caller sets userName and password,
 * then Check2FAEnable posts a sendOTP request on a worker thread. It parses the reply, sets the
 * mail, mobile or authenticator-app mode flag, and masks the contact detail shown in mailId;
 * SetPositions then reads those flags to lay out and show the matching panels. A typed code goes
 * through btnSend_Click or customButton2_Click to Validate2FAEnable, which posts verifyOTP; on
 * success validationSucess is set, the trusted-computer choice is stored with Set2FAValue and the
 * form closes. strOutVal is written by whichever worker thread ran last and read on the UI thread
 * after the join.
 */
using Client.Utility;
using IDComponent.AppResource;
using IDComponent.Connect;
using IDComponent.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using UserControls;

namespace Backup.Forms
{
    public class OTPVerifyWindow : Form
    {
        /// <summary>
        /// Both credentials must be set before either request runs, since each request builder
        /// passes them through Encoding.UTF8.GetBytes and encrypts them into the form body.
        /// </summary>
        public string userName;
        public string password;
        /// <summary>
        /// FILEPATHNAME and LOCALPATH come from the constructor and are handed to every HttpConnect
        /// this form creates.
        /// </summary>
        string FILEPATHNAME = "", LOCALPATH = "", IBWINIDRIVEINI = "", ELMERAIDRIVE = "", IBCOMMON = "";
        /// <summary>
        /// Nothing in this class sets this to true, so window dragging in Form1_MouseDown always
        /// goes ahead.
        /// </summary>
        private bool m_WindowMaximized = false;
        /// <summary>
        /// Check2FAEnable only sets these flags and never clears them, so more than one can be true
        /// after a switch to email delivery. GetCurrentStatusType and SetWindowVisibilities decide
        /// which mode wins in that case.
        /// </summary>
        bool isMailIdRequested = false, isMobileIdRequested = false, isBarCodeIdRequested = false;
        /// <summary>
        /// Set to true only when the server reports two-factor as enabled with status "0". Every
        /// other Check2FAEnable outcome leaves it false, so a caller can tell that case apart from
        /// other failures.
        /// </summary>
        public bool errorMessage = false;
        /// <summary>
        /// Win32 values for a non-client left button press on the caption; sending them makes the
        /// system start a window move as if the title bar were dragged.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        /// <summary>
        /// Result read by the caller after the dialog closes. It is true only after a verifyOTP
        /// reply with error "0".
        /// </summary>
        public bool validationSucess = false;
        Clientutil Clientutil;
        string MaildId = string.Empty;
        /// <summary>
        /// Set just before a successful Close so FormClosing does not reset validationSucess.
        /// Calling Close() from code also reports CloseReason.UserClosing.
        /// </summary>
        bool submitted = false;
        /// <summary>
        /// Raw response body, filled through the out parameter of ExecutePost on the worker thread.
        /// Callers clear it before each request, and ShowValidError searches it for the rate-limit
        /// message.
        /// </summary>
        string strOutVal;
        /// <summary>
        /// Set only by linkLabel2 and never reset, so every later sendOTP request, including
        /// "Resend code", asks for email delivery.
        /// </summary>
        bool isResendMail;
        /// <summary>
        /// When false, the next LostFocus leaves an empty code box empty instead of putting the
        /// placeholder back. LostFocus then sets it to true again.
        /// </summary>
        bool isChekValid = true;
        /// <summary>
        /// Remember the most recent one-shot message timers, so a new error can stop the previous
        /// timer before its tick hides the message that was just shown.
        /// </summary>
        System.Windows.Forms.Timer lastRegularErrTimer, lastRatelimiterTimer;
        System.Windows.Forms.Timer lastBarcodeErrTimer, lastBarcodeRatelimiterTimer;
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// The countdown starts here, before the mode is known. SetBarCodeVisibilities stops it
        /// again for the authenticator-app mode.
        /// </summary>
        public OTPVerifyWindow(string strEmailUser, string filePath, string localPath)
        {
            InitializeComponent();
            Text = Util.ProductName;
            Icon = Properties.Resources.form_icon;
            FILEPATHNAME = filePath;
            LOCALPATH = localPath;
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            // The designer wires only Enter, Click, KeyPress, Leave and KeyDown for the code box;
            // the focus events are wired here and are detached and reattached in
            // textBox_Code_Enter.
            textBox_Code.LostFocus += new EventHandler(TextBox_Code_LostFocus);
            textBox_Code.GotFocus += new EventHandler(TextBox_Code_GotFocus);
            VerificationFail.Visible = false;
            panel_RATE_LIMITER_BLOCKED.Visible = false;
            panel_Rate_limiter_barcode.Visible = false;
            GlobalOperation option = new GlobalOperation();
            Clientutil = new Clientutil();
            Util util = new Util(option.sAppPath, option.sEXEPath, Util.StripSpecialChars(option.sprofilename));
            errorMessage = false;
            isMailIdRequested = false;
            isMobileIdRequested = false;
            isBarCodeIdRequested = false;
            MaildId = string.Empty;
            TimeAlert.Visible = false;
            timerPanel.Visible = true;
            // The authenticator code box is masked from the start. The emailed or texted code box
            // switches masking on and off with its grey "Enter Code" placeholder.
            textBox1.UseSystemPasswordChar = true;
            timer1.Start();
        }
        /// <summary>
        /// Clears the placeholder and switches to masked black input. Setting isChekValid to false
        /// keeps the next LostFocus from restoring the placeholder at once.
        /// </summary>
        private void TextBox_Code_GotFocus(object sender, EventArgs e)
        {
            if (textBox_Code.Text.Equals("Enter Code"))
            {
                textBox_Code.Text = string.Empty;
                isChekValid = false;
                textBox_Code.ForeColor = Color.Black;
                textBox_Code.UseSystemPasswordChar = true;
            }
        }
        /// <summary>
        /// Must run after Check2FAEnable, because the mode flags and the measured mailId width
        /// decide the layout. Each block stacks controls below the one above it with fixed gaps.
        /// For example, the header height is 10 + label1.Height + 5 + mailId.Height + 16, which
        /// with heights 18 and 25 gives 74. In authenticator mode panel1 takes the slot below the
        /// header that panel2 uses in the other modes.
        /// </summary>
        public void SetPositions()
        {
            flowLayoutPanel1.Height = 10 + label1.Height + 5 + mailId.Height + 16;
            panel2.Location = new Point(panel2.Location.X, flowLayoutPanel1.Bottom + 10);
            if (isBarCodeIdRequested)
            {
                // In authenticator mode Enter submits through customButton2 instead of the
                // designer's btnSend.
                AcceptButton = customButton2;
                panel1.Location = new Point(panel2.Location.X, flowLayoutPanel1.Bottom + 10);
                pictureBox1.Location = new Point(label1.Location.X - panel1.Location.X, 20);
                label9.Location = new Point(pictureBox1.Location.X + pictureBox1.Width + 10, 20);
                panel3.Location = new Point(pictureBox1.Location.X + pictureBox1.Width + 10, label9.Bottom + 10);
                label11.Location = new Point(panel3.Location.X, panel3.Bottom + 5);
                customButton2.Location = new Point(panel3.Location.X, panel3.Bottom + 30);
                customButton1.Location = new Point(customButton2.Right + 20, panel3.Bottom + 30);
                panel_Rate_limiter_barcode.Location = new Point(panel1.Left, 30);
            }
            // ResentText and linkLabel1 sit in different panels; when their Y positions differ,
            // the resend row is moved up 5 pixels and resized to hold both rows of text.
            if (ResentText.Location.Y != linkLabel1.Location.Y)
            {
                flowLayoutPanel2.Location = new Point(flowLayoutPanel2.Location.X, flowLayoutPanel2.Location.Y - 5);
                flowLayoutPanel2.Height = ResentText.Top + ResentText.Height + linkLabel1.Height + 5;
            }
            suceesfulMesg.Location = new Point((panel2.Width - suceesfulMesg.Width) / 2, panel_Code.Bottom + 15);
            VerificationFail.Location = new Point((panel2.Width - VerificationFail.Width) / 2, panel_Code.Bottom + 15);
            panel_RATE_LIMITER_BLOCKED.Location = new Point(0, panel_Code.Top + 20);
            timerPanel.Location = new Point(timerPanel.Location.X, panel2.Bottom + 10);
            // Equal Y positions mean the whole countdown sentence fits on one row, and the panel
            // height mirrors the top margin below the text (15 + 18 + 15 = 48). Otherwise
            // "minutes" has wrapped to a second row: top margins shrink to 5 and the height adds
            // that row.
            if (label5.Location.Y == label3.Location.Y)
            {
                timerPanel.Height = label3.Top + label3.Height + label3.Top;
            }
            else
            {
                label3.Margin = new Padding(label3.Margin.Left, 5, 0, 0);
                minutesLabel.Margin = new Padding(minutesLabel.Margin.Left, 5, 0, 0);
                label4.Margin = new Padding(label4.Margin.Left, 5, 0, 0);
                secondsLabel.Margin = new Padding(secondsLabel.Margin.Left, 5, 0, 0);
                label5.Margin = new Padding(label3.Location.X, 2, 0, 0);
                timerPanel.Height = label3.Top + label3.Height + label5.Height + label3.Top;
            }
            TimeAlert.Location = new Point(TimeAlert.Location.X, panel2.Bottom + 10);
            // The same check for the expired banner: if "Resend Now!" wrapped below the first
            // label, its top margin is set to 2 and the banner grows by its height plus 2.
            if (label6.Location.Y == label7.Location.Y)
            {
                TimeAlert.Height = label6.Top + label6.Height + label6.Top;
            }
            else
            {
                label7.Margin = new Padding(label6.Margin.Left, 2, 0, 0);
                TimeAlert.Height = label6.Top + label6.Height + label7.Height + 2 + label6.Top;
            }
            EnableCheckBox.Location = new Point(EnableCheckBox.Location.X, timerPanel.Bottom + 10);
            label8.Location = new Point(Width - label8.Width - 5, timerPanel.Bottom + 10);
            linkLabel2.Location = new Point(label8.Location.X - linkLabel2.Width, timerPanel.Bottom + 10);
            // The form height is set twice on purpose. Non-authenticator modes end below the trust
            // checkbox, and authenticator mode ends 40 pixels below panel1, after its visibilities
            // are applied.
            if (!isBarCodeIdRequested)
            {
                Height = EnableCheckBox.Location.Y + EnableCheckBox.Height + 10;
            }
            SetWindowVisibilities();
            if (isBarCodeIdRequested)
            {
                Height = panel1.Bottom + 40;
            }
        }
        /// <summary>
        /// Applies each requested mode in turn: mobile, then mail, then authenticator. A later call
        /// overwrites the texts and visibilities of an earlier one, so mail wins over mobile when
        /// both flags are set.
        /// </summary>
        private void SetWindowVisibilities()
        {
            if (isMobileIdRequested)
            {
                SetMobileVisibilities();
            }
            if (isMailIdRequested)
            {
                SetMailVisibilities();
            }
            if (isBarCodeIdRequested)
            {
                SetBarCodeVisibilities();
            }
        }
        /// <summary>
        /// Widths follow the form width: the title spans it minus 9, and the content panels are 30
        /// narrower than the title.
        /// </summary>
        private void OTPVerifyWindow_Load(object sender, EventArgs e)
        {
            pictBoxLogo.Image = Properties.Resources.ib_logo;
            pnl_Title.Width = Width - 9;
            panel1.Width = pnl_Title.Width - 30;
            panel2.Width = panel1.Width;
            TimeAlert.Width = panel1.Width;
            timerPanel.Width = panel1.Width;
        }
        private void pic_Close_Click(object sender, EventArgs e)
        {
            validationSucess = false;
            Close();
        }
        /// <summary>
        /// A user close without a successful submit always reports failure. The else branch runs
        /// after a successful Close and clears submitted for any later reuse of the form.
        /// </summary>
        private void OTPVerifyWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && !submitted)
            {
                validationSucess = false;
            }
            else
            {
                submitted = false;
            }
        }
        /// <summary>
        /// Fills the client area with a near-white colour, then draws a thin rounded strip below
        /// the title area. The pen and fill are both transparent, so that strip leaves no visible
        /// mark. Painting errors are swallowed so a failed paint cannot end the form.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            try
            {
                Rectangle baseRect = new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height);
                Rectangle borderBottom = new Rectangle(0, Height - 1, Width, 1);
                Rectangle borderLeft = new Rectangle(0, 0, 1, Height);
                Rectangle borderTop = new Rectangle(0, 0, Width, 1);
                Rectangle borderRight = new Rectangle(Width - 1, 0, 1, Height);
                if (baseRect.Width > 0 && baseRect.Height > 0)
                {
                    using (SolidBrush spanBrush = new SolidBrush(Color.FromArgb(251, 253, 254)))
                    {
                        e.Graphics.FillRectangle(spanBrush, baseRect);
                    }
                }
                Graphics g = e.Graphics;
                Rectangle r = new Rectangle(-1, -1, Width + 1, Height + 1);
                r = new Rectangle(-1, 60, Width + 1, 6);
                Pen borderPen = new Pen(Color.Transparent);
                DrawRoundedRectangle(g, r, 1, borderPen, Color.Transparent);
                borderPen.Dispose();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Insets the bounds by the pen width rounded up (a 1-pixel pen shrinks each side by 1). It
        /// then adds four arcs of diameter CornerRadius clockwise from the top-left corner, closes
        /// the figure, fills it and strokes it.
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                int strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);
                DrawPen.EndCap = DrawPen.StartCap = LineCap.Round;
                GraphicsPath gfxPath = new GraphicsPath();
                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height -
                    CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();
                using (SolidBrush fillBrush = new SolidBrush(FillColor))
                {
                    gfx.FillPath(fillBrush, gfxPath);
                }
                gfx.DrawPath(DrawPen, gfxPath);
                gfxPath.Dispose();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Releasing mouse capture and sending a caption hit message hands the drag to the system
        /// window manager. This lets the title panel or the form surface move the window.
        /// </summary>
        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (m_WindowMaximized == false)
                {
                    ReleaseCapture();
                    SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Counts down on the label text once per second (timer1.Interval is 1000). For example,
        /// 04:00 becomes 03:59 and 03:10 becomes 03:09, with single digits padded back to two
        /// characters. At 00:00 the timer stops, the expired banner replaces the countdown, code
        /// entry and Verify are disabled, the placeholder is restored and the checkbox row moves 7
        /// pixels below the banner.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (minutesLabel.Text.Equals("00") && secondsLabel.Text.Equals("00"))
            {
                timer1.Stop();
                TimeAlert.Visible = true;
                timerPanel.Visible = false;
                panel_Code.Enabled = false;
                EnableCheckBox.Visible = false;
                flowLayoutPanel2.Enabled = false;
                btnSend.Enabled = false;
                panel_RATE_LIMITER_BLOCKED.Visible = false;
                panel_Code.Visible = true;
                textBox_Code.Text = string.Empty;
                textBox_Code.UseSystemPasswordChar = false;
                textBox_Code.ForeColor = Color.LightGray;
                textBox_Code.Text = "Enter Code";
                EnableCheckBox.Location = new Point(EnableCheckBox.Location.X, TimeAlert.Bottom + 7);
                label8.Location = new Point(Width - label8.Width - 5, TimeAlert.Bottom + 7);
                linkLabel2.Location = new Point(label8.Location.X - linkLabel2.Width, TimeAlert.Bottom + 7);
                Refresh();
            }
            else
            {
                if (secondsLabel.Text.Equals("00"))
                {
                    secondsLabel.Text = "59";
                    minutesLabel.Text = (int.Parse(minutesLabel.Text) - 1).ToString();
                    if (minutesLabel.Text.Length == 1)
                    {
                        minutesLabel.Text = "0" + minutesLabel.Text;
                    }
                }
                else
                {
                    secondsLabel.Text = (int.Parse(secondsLabel.Text) - 1).ToString();
                    if (secondsLabel.Text.Length == 1)
                    {
                        secondsLabel.Text = "0" + secondsLabel.Text;
                    }
                }
            }
        }
        /// <summary>
        /// Each call builds both one-shot 10-second timers but starts only one of them. The choice
        /// comes from a case-insensitive search of strOutVal for the rate-limit phrase. On the
        /// empty-input path no request runs, so the text searched is the reply from the previous
        /// request.
        /// </summary>
        private void ShowValidError()
        {
            System.Windows.Forms.Timer regularErrTimer = new System.Windows.Forms.Timer();
            regularErrTimer.Interval = 10000;
            regularErrTimer.Tick += (s, e) =>
            {
                VerificationFail.Visible = false;
                flowLayoutPanel2.Visible = false;
                suceesfulMesg.Visible = false;
                regularErrTimer.Stop();
            };
            System.Windows.Forms.Timer ratelimiterTimer = new System.Windows.Forms.Timer();
            ratelimiterTimer.Interval = 10000;
            ratelimiterTimer.Tick += (s, e) =>
            {
                VerificationFail.Visible = false;
                panel_RATE_LIMITER_BLOCKED.Visible = false;
                btnSend.Enabled = true;
                flowLayoutPanel2.Visible = false;
                suceesfulMesg.Visible = false;
                panel_Code.Visible = true;
                linkLabel1.Enabled = true;
                ratelimiterTimer.Stop();
            };
            // Rate-limited: the code panel, Verify and resend link stay disabled until this
            // timer's tick, 10 seconds later, restores them. Stopping the previous rate timer
            // means the 10 seconds always count from the latest block.
            if (strOutVal.ToLowerInvariant().Contains("you have exceeded the number of attempts"))
            {
                if (lastRegularErrTimer != null && lastRegularErrTimer.Enabled)
                {
                    lastRegularErrTimer.Stop();
                }
                if (lastRatelimiterTimer != null)
                {
                    lastRatelimiterTimer.Stop();
                }
                lastRatelimiterTimer = ratelimiterTimer;
                ratelimiterTimer.Start();
                panel_Code.Visible = false;
                btnSend.Enabled = false;
                linkLabel1.Enabled = false;
                VerificationFail.Visible = false;
                panel_RATE_LIMITER_BLOCKED.Visible = true;
            }
            else
            {
                // An ordinary failure does not stop a running rate-limit timer, so an earlier
                // block still lifts on its own schedule.
                if (lastRegularErrTimer != null)
                {
                    lastRegularErrTimer.Stop();
                }
                lastRegularErrTimer = regularErrTimer;
                regularErrTimer.Start();
                VerificationFail.Visible = true;
            }
            flowLayoutPanel2.Visible = false;
            suceesfulMesg.Visible = false;
        }
        /// <summary>
        /// The authenticator-mode version of ShowValidError. Unlike the other modes, it matches the
        /// full rate-limit sentence with a case-sensitive Contains.
        /// </summary>
        private void ShowVaildErrorForBarCode()
        {
            System.Windows.Forms.Timer regularErrTimer = new System.Windows.Forms.Timer();
            regularErrTimer.Interval = 10000;
            regularErrTimer.Tick += (s, e) =>
            {
                label11.Visible = false;
                regularErrTimer.Stop();
            };
            System.Windows.Forms.Timer ratelimiterTimer = new System.Windows.Forms.Timer();
            ratelimiterTimer.Interval = 10000;
            ratelimiterTimer.Tick += (s, e) =>
            {
                panel_Rate_limiter_barcode.Visible = false;
                label11.Visible = false;
                customButton2.Enabled = true;
                panel3.Visible = true;
                pictureBox1.Visible = true;
                label9.Visible = true;
                ratelimiterTimer.Stop();
            };
            if (strOutVal.Contains("You have exceeded the number of attempts. Retry after 5 minutes"))
            {
                if (lastBarcodeErrTimer != null && lastBarcodeErrTimer.Enabled)
                {
                    lastBarcodeErrTimer.Stop();
                }
                if (lastBarcodeRatelimiterTimer != null)
                {
                    lastBarcodeRatelimiterTimer.Stop();
                }
                lastBarcodeRatelimiterTimer = ratelimiterTimer;
                ratelimiterTimer.Start();
                panel3.Visible = false;
                pictureBox1.Visible = false;
                label9.Visible = false;
                customButton2.Enabled = false;
                label11.Visible = false;
                panel_Rate_limiter_barcode.Visible = true;
            }
            else
            {
                if (lastBarcodeErrTimer != null)
                {
                    lastBarcodeErrTimer.Stop();
                }
                lastBarcodeErrTimer = regularErrTimer;
                regularErrTimer.Start();
                panel_Rate_limiter_barcode.Visible = false;
                label11.Visible = true;
            }
        }
        /// <summary>
        /// Enter in the authenticator box submits through customButton2; the code box below does
        /// the same for btnSend.
        /// </summary>
        private void TextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                customButton2.PerformClick();
            }
        }
        private void TextBox_Code_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnSend.PerformClick();
            }
        }
        /// <summary>
        /// Shows the "sent" message for 10 seconds. This timer is not tracked in the last* fields,
        /// so its tick also hides a VerificationFail label shown after it started. It shows
        /// panel_Code again unless the rate-limit panel is up.
        /// </summary>
        private void ShowSuccessFulResentMesg()
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 10000;
            timer.Tick += (s, e) =>
            {
                suceesfulMesg.Visible = false;
                flowLayoutPanel2.Visible = false;
                VerificationFail.Visible = false;
                if (!panel_RATE_LIMITER_BLOCKED.Visible)
                {
                    panel_Code.Visible = true;
                }
                timer.Stop();
            };
            timer.Start();
            flowLayoutPanel2.Visible = false;
            VerificationFail.Visible = false;
            panel_RATE_LIMITER_BLOCKED.Visible = false;
            suceesfulMesg.Visible = true;
        }
        /// <summary>
        /// An empty box or the grey placeholder counts as a wrong code without a network call. On
        /// success the checkbox maps to the stored value: checked (trust this computer) stores "0"
        /// and unchecked stores "1". submitted is set before Close so FormClosing keeps
        /// validationSucess true.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            string codeVerify = textBox_Code.Text;
            if (!String.IsNullOrEmpty(codeVerify) && !codeVerify.Equals("Enter Code"))
            {
                if (Validate2FAEnable())
                {
                    validationSucess = true;
                    GlobalOperation option = new GlobalOperation();
                    Util util = new Util(option.sLogPath, option.sEXEPath);
                    if (EnableCheckBox.Checked)
                    {
                        util.Set2FAValue(userName, "0");
                    }
                    else
                    {
                        util.Set2FAValue(userName, "1");
                    }
                    submitted = true;
                    Close();
                }
                else
                {
                    ShowValidError();
                    // The wrong code is cleared. The placeholder is not restored here, only later
                    // by LostFocus.
                    textBox_Code.Text = string.Empty;
                }
            }
            else
            {
                ShowValidError();
            }
        } 
        private void btnCancel_SelectiveSync_Click(object sender, EventArgs e)
        {
            validationSucess = false;
            Close();
        }
        /// <summary>
        /// Blocks the UI thread for up to two minutes while the verifyOTP request runs on a worker
        /// thread. It returns true only when the parsed reply has error "0". A timeout, an empty
        /// reply, a parse failure or a missing "error" key (KeyNotFoundException, caught below) all
        /// return false. The reply is written to the trace only in the form returned by
        /// Util.EncryptString.
        /// </summary>
        public bool Validate2FAEnable()
        {
            GlobalOperation option = new GlobalOperation();
            Util util = new Util(option.sLogPath, option.sEXEPath);
            try
            {
                Dictionary<string, string> dictVerifyResponse = new Dictionary<string, string>();
                strOutVal = string.Empty;
                if (!RunWithTimeout(new ThreadStart(GetServerinfoForValidationCode), TimeSpan.FromMinutes(2)))
                {
                    util.Write_Trace("Time out error from script otp ");
                    return false;
                }
                else if (!String.IsNullOrEmpty(strOutVal))
                {
                    util.Write_Trace("Successfully got script call otp ");
                    util.Write_Trace(Util.EncryptString(strOutVal));
                    dictVerifyResponse = ParseParameters(strOutVal);
                    if (dictVerifyResponse == null)
                    {
                        return false;
                    }
                    else
                    {
                        if (dictVerifyResponse["error"] == "0")
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                util.Write_Trace("Exception in Validate2FAEnable ");
                return false;
            }
        }
        /// <summary>
        /// Runs on the worker thread started by RunWithTimeout. It encrypts and URL-encodes both
        /// credentials, then posts them with the mode code and the typed code. The server endpoint
        /// name comes from the TomcatServerName resource, and the reply lands in strOutVal.
        /// </summary>
        private void GetServerinfoForValidationCode()
        {
            HttpConnect httpconnector = new HttpConnect(LOCALPATH, FILEPATHNAME);
            string strPort = ResourceDictionary.Resources.GetResource("TomcatServerName");
            byte[] iv = null;
            string strUrl = "/newelmera/twofa/v1/verifyOTP";
            string encUser = HttpUtility.UrlEncode(Util.AESEncrypt(Encoding.UTF8.GetBytes(userName), Encoding.UTF8.GetBytes("AES_KEY_16_CHARS"), ref iv));
            // iv is cleared between the two calls so the password encryption does not receive
            // whatever the username call left in it.
            iv = null;
            string encPwd = HttpUtility.UrlEncode(Util.AESEncrypt(Encoding.UTF8.GetBytes(password), Encoding.UTF8.GetBytes("AES_KEY_16_CHARS"), ref iv));
            var currentTwoFAStatus = GetCurrentStatusType();
            var otp = GetCurrentOtp();
            String strInput = $"username={encUser}&password={encPwd}&twofatype={currentTwoFAStatus}&otp={otp}";
            httpconnector.ExecutePost(strPort, strUrl, strInput, false, "POST", out  strOutVal, "application/x-www-form-urlencoded");
        }

        /// <summary>
        /// Authenticator mode reads textBox1; the other modes read the code box, which by this
        /// point holds digits rather than the placeholder.
        /// </summary>
        private string GetCurrentOtp()
        {
            if (isBarCodeIdRequested)
            {
                return textBox1.Text;
            }
            return textBox_Code.Text;
        }
        /// <summary>
        /// Maps the mode flags to the server's type codes: mail "1", mobile "3", authenticator "2",
        /// with "1" when no flag is set. Mail is checked first, so after a switch to email delivery
        /// it wins even though the mobile flag stays set.
        /// </summary>
        private string GetCurrentStatusType()
        {
            if (isMailIdRequested)
            {
                return "1";
            }
            if (isMobileIdRequested)
            {
                return "3";
            }
            if (isBarCodeIdRequested)
            {
                return "2";
            }
            return "1";
        }
        /// <summary>
        /// Thread.Join returns true only if the thread ended within the timeout; otherwise the
        /// thread is aborted and false is returned. Callers then ignore strOutVal from the aborted
        /// thread.
        /// </summary>
        private bool RunWithTimeout(ThreadStart threadStart, TimeSpan timeout)
        {
            Thread thread = new Thread(threadStart);
            thread.Start();
            bool isRunning = thread.Join(timeout);
            if (!isRunning)
                thread.Abort();
            return isRunning;
        }
        /// <summary>
        /// Mail mode hides the "Receive verification code / via email address" link, since the code
        /// already goes to email.
        /// </summary>
        public void SetMailVisibilities()
        {
            lblOTPVerify.Text = "Two-factor authentication";
            label1.Text = "Enter the verification code sent to your registered email address";
            linkLabel2.Visible = false;
            mailId.Visible = true;
            panel2.Visible = true;
            label2.Visible = false;
            label8.Visible = false;
            panel1.Visible = false;
        }
        /// <summary>
        /// Mobile mode shows linkLabel2 with label8 so the user can switch delivery to email
        /// through linkLabel2_LinkClicked.
        /// </summary>
        public void SetMobileVisibilities()
        {
            lblOTPVerify.Text = "Two-factor authentication";
            label1.Text = "Enter the verification code sent to your registered mobile number";
            label2.Visible = false;
            mailId.Visible = true;
            linkLabel2.Visible = true;
            panel2.Visible = true;
            label8.Visible = true;
            panel1.Visible = false;
        }
        /// <summary>
        /// Authenticator-app codes are not sent, so the countdown, expiry banner and trust checkbox
        /// are hidden and timer1 is stopped. The prompt is split across label1 and label2.
        /// </summary>
        public void SetBarCodeVisibilities()
        {
            lblOTPVerify.Text = "Two-factor authentication";
            label1.Text = "Enter the one-time code generated by the Google Authenticator";
            label2.Text = "app in your mobile device, to login to your account";
            panel2.Visible = false;
            panel1.Visible = true;
            label2.Visible = true;
            mailId.Visible = false;
            linkLabel2.Visible = false;
            label8.Visible = false;
            timerPanel.Visible = false;
            TimeAlert.Visible = false;
            EnableCheckBox.Visible = false;
            timer1.Stop();
        }
        /// <summary>
        /// Asks the server to send a code and reads the reply. Error "1" and "2" return false (only
        /// "2" is logged). Otherwise enabled "true" with status "1", "2" or "3" sets the matching
        /// mode flag and returns true. Status "0" sets errorMessage and returns false, and any
        /// other status or enabled value returns false. A missing key or a masking error is caught
        /// below and returns false.
        /// </summary>
        public bool Check2FAEnable()
        {
            Dictionary<string, string> dictVerifyResponse = new Dictionary<string, string>();
            GlobalOperation option = new GlobalOperation();
            Util util = new Util(option.sLogPath, option.sEXEPath);
            errorMessage = false;

            try
            {
                strOutVal = string.Empty;
                if (!RunWithTimeout(new ThreadStart(GetVerificationCodeServerinfo), TimeSpan.FromMinutes(2)))
                {
                    util.Write_Trace("Error in ScriptCall otp ");
                    return false;
                }
                else if (!String.IsNullOrEmpty(strOutVal))
                {
                    util.Write_Trace("Successfully got script call otp ");
                    util.Write_Trace(Util.EncryptString(strOutVal));
                    dictVerifyResponse = ParseParameters(strOutVal);
                    if (dictVerifyResponse == null)
                    {
                        return false;
                    }
                    else
                    {
                        // Cleared before masking because both masking helpers append to
                        // mailId.Text; without this a resend would repeat the masked detail.
                        mailId.Text = string.Empty;
                        if (dictVerifyResponse["error"] == "1")
                        {
                            errorMessage = false;
                            return false;
                        }
                        else if (dictVerifyResponse["error"] == "2")
                        {
                            util.Write_Trace("There is some problem getting 2fa details");
                            return false;
                        }
                        else
                        {
                            if (dictVerifyResponse["enabled"] == "true")
                            {
                                var twofaType = dictVerifyResponse["status"];
                                if (twofaType == "0")
                                {
                                    util.Write_Trace("Rev : Status 0");
                                    errorMessage = true;
                                    return false;
                                }
                                if (twofaType == "1")//mail
                                {
                                    isMailIdRequested = true;
                                    // A mail-mode reply without an "email" key still returns true,
                                    // with mailId left empty.
                                    if (dictVerifyResponse.Keys.Contains("email"))
                                    {
                                        if (String.IsNullOrEmpty(dictVerifyResponse["email"]))
                                        {
                                            return false;
                                        }
                                        isMailIdRequested = true;
                                        RegisteredMailId(dictVerifyResponse); 
                                    }
                                }
                                else if (twofaType == "3")
                                {
                                    isMobileIdRequested = true;
                                    RegisteredMobileId(dictVerifyResponse);
                                }
                                else if(twofaType == "2")
                                {
                                    isBarCodeIdRequested = true;
                                }
                                else
                                {
                                    return false;
                                }
                                // mailId is centred using its current width, then resized to the
                                // measured width of its new text.
                                mailId.Location = new Point((flowLayoutPanel1.Width - mailId.Width) / 2, label1.Bottom + 6);
                                Size size = TextRenderer.MeasureText(mailId.Text, mailId.Font);
                                mailId.Width = size.Width;
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                util.Write_Trace("Exception in Check2FAEnable");
                util.Write_Trace(strOutVal);
                return false;
            }
        }
        private void RegisteredMailId(Dictionary<string, string> response)
        {
            string[] decpwd = response["email"].Split('@');
            for (int i = 0; i < decpwd[0].Length; i++)
            {
                mailId.Text += "*";
            }
            mailId.Text += "@" + decpwd[1].TrimEnd('"');
        }
        /// <summary>
        /// Keeps the first three and last three characters and stars the middle: "9876543210"
        /// becomes "987****210". Shorter numbers overlap, so "12345" becomes "123345", and fewer
        /// than three characters throws, which Check2FAEnable catches.
        /// </summary>
        private void RegisteredMobileId(Dictionary<string, string> response)
        {
            string mobile = response["phono"];
            for (int i = 0; i < 3; i++)
            {
                mailId.Text += mobile[i];
            }
            for (int i = 3; i < mobile.Length - 3; i++)
            {
                mailId.Text += "*";
            }
            for (int i = mobile.Length - 3; i < mobile.Length; i++)
            {
                mailId.Text += mobile[i];
            }
        }
        /// <summary>
        /// Always sends first=true. After linkLabel2 has set isResendMail, it also sends
        /// twofatype=email to request email delivery.
        /// </summary>
        private void GetVerificationCodeServerinfo()
        {
            HttpConnect httpconnector = new HttpConnect(LOCALPATH, FILEPATHNAME);
            string strPort = ResourceDictionary.Resources.GetResource("TomcatServerName");
            byte[] iv = null;
            string strUrl = "/newelmera/twofa/v1/sendOTP";
            string encUser = HttpUtility.UrlEncode(Util.AESEncrypt(Encoding.UTF8.GetBytes(userName), Encoding.UTF8.GetBytes("AES_KEY_16_CHARS"), ref iv));
            iv = null;
            string encPwd = HttpUtility.UrlEncode(Util.AESEncrypt(Encoding.UTF8.GetBytes(password), Encoding.UTF8.GetBytes("AES_KEY_16_CHARS"), ref iv));
            string strInput = string.Empty;
            if (isResendMail)
            {
                strInput = string.Format("username={0}&password={1}&first=true&twofatype={2}", encUser, encPwd, "email");
            }
            else
            {
                strInput = string.Format("username={0}&password={1}&first=true", encUser, encPwd);
            }
            httpconnector.ExecutePost(strPort, strUrl, strInput, false, "POST", out  strOutVal, "application/x-www-form-urlencoded");
        }
        /// <summary>
        /// A flat parser for a one-level object, not a general JSON reader. For example,
        /// {"error":"0","status":"1"} splits on commas into {"error":"0" and "status":"1"}; braces
        /// are trimmed, each part is split on ':', and the value loses its quotes. Values that
        /// contain a comma or colon are cut short. A token with no colon, or two tokens mapping to
        /// the same key, throws, and the method then returns null.
        /// </summary>
        private Dictionary<string, string> ParseParameters(string strOutVal)
        {
            try
            {
                Dictionary<string, string> dictVerifyResponse = new Dictionary<string, string>();
                string[] tokens = strOutVal.Split(',');
                foreach (var item in tokens)
                {
                    var parts = item.TrimStart('{').TrimEnd('}').Split(':');
                    if (!String.IsNullOrEmpty(parts[1]))
                    {
                        parts[1] = parts[1].TrimStart('\"').TrimEnd('\"');
                    }
                    // Keys are matched with Contains in this order, so any name containing "error"
                    // maps to "error" before the later checks are tried. Unrecognised keys are
                    // skipped.
                    if (parts[0].Contains("error"))
                    {
                        dictVerifyResponse.Add("error", parts[1]);
                    }
                    else if (parts[0].Contains("email"))
                    {
                        dictVerifyResponse.Add("email", parts[1]);
                    }
                    else if (parts[0].Contains("status"))
                    {
                        dictVerifyResponse.Add("status", parts[1]);
                    }
                    else if (parts[0].Contains("enabled"))
                    {
                        dictVerifyResponse.Add("enabled", parts[1]);
                    }
                    else if (parts[0].Contains("phono"))
                    {
                        dictVerifyResponse.Add("phono", parts[1]);
                    }
                }
                return dictVerifyResponse;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Stops the countdown and repaints before the blocking sendOTP call. On success it resets
        /// the countdown to 05:00, re-enables entry, restores the placeholder and shows the "sent"
        /// message. On failure the timer stays stopped and the display is left as it was.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            timer1.Stop();
            Refresh();
            if (Check2FAEnable())
            {
                TimeAlert.Visible = false;
                timerPanel.Visible = true;
                btnSend.Enabled = true;
                panel_Code.Enabled = true;
                panel_Code.Visible = true;
                EnableCheckBox.Visible = true;
                btnSend.Enabled = true;
                linkLabel1.Enabled = true;
                minutesLabel.Text = "05";
                secondsLabel.Text = "00";
                textBox_Code.Text = string.Empty;
                textBox_Code.UseSystemPasswordChar = false;
                textBox_Code.ForeColor = Color.LightGray;
                textBox_Code.Text = "Enter Code";
                timer1.Start();
                flowLayoutPanel2.Enabled = true;
                ShowSuccessFulResentMesg();
                EnableCheckBox.Location = new Point(EnableCheckBox.Location.X, timerPanel.Bottom + 7);
                label8.Location = new Point(Width - label8.Width - 5, timerPanel.Bottom + 7);
                linkLabel2.Location = new Point(label8.Location.X - linkLabel2.Width, timerPanel.Bottom + 7);
                Refresh();
            }
        }
        private void linkLabel1_MouseHover(object sender, EventArgs e)
        {
            linkLabel1.Cursor = Cursors.Hand;
        }
        /// <summary>
        /// The event arguments are passed as null because linkLabel1_LinkClicked does not read
        /// them.
        /// </summary>
        private void ResentText_Click(object sender, EventArgs e)
        {
            linkLabel1_LinkClicked(sender, null);
        }
        /// <summary>
        /// Enter fires before GotFocus. This handler removes each focus handler and itself, clears
        /// the placeholder through textBox_Code_Click and sets isChekValid to true, then adds each
        /// handler back once. As a result, leaving the box empty later restores the placeholder.
        /// </summary>
        private void textBox_Code_Enter(object sender, EventArgs e)
        {
            textBox_Code.GotFocus -= new EventHandler(TextBox_Code_GotFocus);
            textBox_Code.Enter -= new EventHandler(textBox_Code_Enter);
            textBox_Code.LostFocus -= new EventHandler(TextBox_Code_LostFocus);
            textBox_Code_Click(sender, null);
            isChekValid = true;
            textBox_Code.Enter += new EventHandler(textBox_Code_Enter);
            textBox_Code.LostFocus += new EventHandler(TextBox_Code_LostFocus);
            textBox_Code.GotFocus += new EventHandler(TextBox_Code_GotFocus);
        }
        private void textBox_Code_Click(object sender, EventArgs e)
        {
            if (textBox_Code.Text.Equals("Enter Code"))
            {
                textBox_Code.Text = string.Empty;
                isChekValid = false;
                textBox_Code.ForeColor = Color.Black;
                textBox_Code.UseSystemPasswordChar = true;
            }
        }
        /// <summary>
        /// Restores the grey, unmasked placeholder only when the box is empty and the previous step
        /// has not just cleared it.
        /// </summary>
        private void TextBox_Code_LostFocus(object sender, EventArgs e)
        {
            if (textBox_Code.Text.Equals("") && isChekValid)
            {
                textBox_Code.UseSystemPasswordChar = false;
                textBox_Code.Text = "Enter Code";
                textBox_Code.ForeColor = Color.LightGray;
            }
            isChekValid = true;
        }
        private void textBox_Code_Leave(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The expired banner and both of its labels share three colours: lighter on hover, the
        /// base red on leave and darker on click.
        /// </summary>
        private void TimeAlert_MouseHover(object sender, EventArgs e)
        {
            TimeAlert.BackColor = Color.FromArgb(252, 102, 103);
        }
        private void TimeAlert_MouseLeave(object sender, EventArgs e)
        {
            TimeAlert.BackColor = Color.FromArgb(206, 74, 74);
        }
        /// <summary>
        /// Clicking the banner or either label darkens it and then runs the same resend path as
        /// "Resend code".
        /// </summary>
        private void TimeAlert_Click(object sender, EventArgs e)
        {
            TimeAlert.BackColor = Color.FromArgb(163, 55, 55);
            linkLabel1_LinkClicked(sender, null);
        }
        private void label6_Click_1(object sender, EventArgs e)
        {
            TimeAlert.BackColor = Color.FromArgb(163, 55, 55);
            linkLabel1_LinkClicked(sender, null);
        }
        private void label7_Click(object sender, EventArgs e)
        {
            TimeAlert.BackColor = Color.FromArgb(163, 55, 55);
            linkLabel1_LinkClicked(sender, null);
        }
        private void label6_MouseHover(object sender, EventArgs e)
        {
            TimeAlert.BackColor = Color.FromArgb(252, 102, 103);
        }

        private void label6_MouseLeave(object sender, EventArgs e)
        {
            TimeAlert.BackColor = Color.FromArgb(206, 74, 74);
        }
        private void label7_MouseLeave(object sender, EventArgs e)
        {
            TimeAlert.BackColor = Color.FromArgb(206, 74, 74);
        }
        private void label7_MouseHover(object sender, EventArgs e)
        {
            TimeAlert.BackColor = Color.FromArgb(252, 102, 103);
        }
        private void btnCancel_SelectiveSync_ForeColorChanged(object sender, EventArgs e)
        {
        }
        private void suceesfulMesg_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Opens the help page in the default browser; any failure to start it is ignored.
        /// </summary>
        private void pictHelp_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("https://www.vaultsync.example/help-center/windows/two_step_verification.htm");
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Switches mobile delivery to email. isResendMail stays true, so this and every later
        /// sendOTP request asks for email, and mail mode then takes precedence over the mobile flag
        /// that remains set. On success it resets the countdown and applies the mail layout; on
        /// failure the timer stays stopped.
        /// </summary>
        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            isResendMail = true;
            timer1.Stop();
            if (Check2FAEnable())
            {
                TimeAlert.Visible = false;
                timerPanel.Visible = true;
                btnSend.Enabled = true;
                panel_Code.Enabled = true;
                EnableCheckBox.Visible = true;
                minutesLabel.Text = "05";
                secondsLabel.Text = "00";
                textBox_Code.Text = string.Empty;
                textBox_Code.UseSystemPasswordChar = false;
                textBox_Code.ForeColor = Color.LightGray;
                textBox_Code.Text = "Enter Code";
                timer1.Start();
                flowLayoutPanel2.Enabled = true;
                SetMailVisibilities();
            }
        }
        /// <summary>
        /// Authenticator-mode submit. An empty box shows the error without a network call. Success
        /// always stores "1", because the trust checkbox is hidden in this mode.
        /// </summary>
        private void customButton2_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(textBox1.Text))
            {
                ShowVaildErrorForBarCode();
                return;
            }
            if (Validate2FAEnable())
            {
                GlobalOperation option = new GlobalOperation();
                Util util = new Util(option.sLogPath, option.sEXEPath);
                util.Set2FAValue(userName, "1");
                validationSucess = true;
                submitted = true;
                Close();
            }
            else
            {
                ShowVaildErrorForBarCode();
                textBox1.Text = string.Empty;
            }
        }

        /// <summary>
        /// Checking the box asks for confirmation. Cancel unchecks it, which raises CheckedChanged
        /// again with Checked false, so the prompt does not repeat.
        /// </summary>
        private void EnableCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (EnableCheckBox.Checked) {
                var result2 = MessageBoxForm.Show("On adding this computer as a trusted device you will not be prompted for two-factor authentication while logging in to the desktop application on this computer. " + Util.ProductName + " does not recommend to use this option. If using trusted device, in case the computer is lost / stolen, log in to " + Util.ProductName + " via web and block the computer.", UserControls.MessageBoxFormButtons.OKCancel);
                if (result2 == DialogResult.Cancel) {
                    EnableCheckBox.Checked = false;
                }
            }
        }

        /// <summary>
        /// Both support labels in the rate-limit panels share this handler, which opens the
        /// feedback page in the default browser.
        /// </summary>
        private void lb2_RATE_LIMITER_BLOCKED_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.vaultsync.example/feedback_new.htm");
        }

        /// <summary>
        /// Shared by both code boxes: only digits and control keys such as Backspace get through,
        /// and the designer limits each box to six characters.
        /// </summary>
        private void textBox_Code_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar);
        }

        /// <summary>
        /// Owns timer1, which is created with this container so Dispose releases it.
        /// </summary>
        private IContainer components = null;
        private Panel pnl_Title;
        private PictureBox pictBoxLogo;
        private Label lblOTPVerify;
        private PictureBox pictHelp;
        private PictureBox pic_Close;
        private Label label1;
        private Panel panel2;
        private Label ResentText;
        private LinkLabel linkLabel1;
        private CustomButton btnSend;
        private CustomButton btnCancel_SelectiveSync;
        private FlowLayoutPanel timerPanel;
        private Label label3;
        private System.Windows.Forms.Timer timer1;
        private Label label5;
        private Label secondsLabel;
        private Label label4;
        private Label minutesLabel;
        private CheckBox EnableCheckBox;
        private Panel panel_Code;
        private TextBox textBox_Code;
        private FlowLayoutPanel TimeAlert;
        private Label label6;
        private Label label7;
        private Label mailId;
        private Label VerificationFail;
        private Label suceesfulMesg;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private Label label8;
        private LinkLabel linkLabel2;
        private Label label2;
        private Panel panel1;
        private CustomButton customButton1;
        private CustomButton customButton2;
        private Label label10;
        private Label label11;
        private PictureBox pictureBox1;
        private Label label9;
        private Panel panel3;
        private TextBox textBox1;
        private Panel panel_RATE_LIMITER_BLOCKED;
        private Label lb3_RATE_LIMITER_BLOCKED;
        private Label lb2_RATE_LIMITER_BLOCKED;
        private Label lb1_RATE_LIMITER_BLOCKED;
        private Panel panel_Rate_limiter_barcode;
        private Label lb3_RATE_LIMITER_BLOCKED_BARCODE;
        private Label lb2_RATE_LIMITER_BLOCKED_BARCODE;
        private Label lb1_RATE_LIMITER_BLOCKED_BARCODE;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Both code boxes have MaxLength 6, customButton1 reuses the Cancel
        /// handler, timer1 ticks every 1000 ms and btnSend is the default AcceptButton until
        /// SetPositions switches it. TimeAlert and timerPanel share one location, so only one of
        /// them is shown at a time.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            pnl_Title = new Panel();
            pictBoxLogo = new PictureBox();
            lblOTPVerify = new Label();
            pictHelp = new PictureBox();
            pic_Close = new PictureBox();
            label1 = new Label();
            panel2 = new Panel();
            flowLayoutPanel2 = new FlowLayoutPanel();
            ResentText = new Label();
            linkLabel1 = new LinkLabel();
            panel_Code = new Panel();
            textBox_Code = new TextBox();
            btnCancel_SelectiveSync = new CustomButton();
            btnSend = new CustomButton();
            suceesfulMesg = new Label();
            VerificationFail = new Label();
            panel_RATE_LIMITER_BLOCKED = new Panel();
            lb3_RATE_LIMITER_BLOCKED = new Label();
            lb2_RATE_LIMITER_BLOCKED = new Label();
            lb1_RATE_LIMITER_BLOCKED = new Label();
            panel1 = new Panel();
            panel_Rate_limiter_barcode = new Panel();
            lb3_RATE_LIMITER_BLOCKED_BARCODE = new Label();
            lb2_RATE_LIMITER_BLOCKED_BARCODE = new Label();
            lb1_RATE_LIMITER_BLOCKED_BARCODE = new Label();
            panel3 = new Panel();
            textBox1 = new TextBox();
            label9 = new Label();
            pictureBox1 = new PictureBox();
            customButton1 = new CustomButton();
            customButton2 = new CustomButton();
            label10 = new Label();
            label11 = new Label();
            EnableCheckBox = new CheckBox();
            timerPanel = new FlowLayoutPanel();
            label3 = new Label();
            minutesLabel = new Label();
            label4 = new Label();
            secondsLabel = new Label();
            label5 = new Label();
            TimeAlert = new FlowLayoutPanel();
            label6 = new Label();
            label7 = new Label();
            timer1 = new System.Windows.Forms.Timer(components);
            mailId = new Label();
            flowLayoutPanel1 = new FlowLayoutPanel();
            label2 = new Label();
            label8 = new Label();
            linkLabel2 = new LinkLabel();
            pnl_Title.SuspendLayout();
            ((ISupportInitialize)pictBoxLogo).BeginInit();
            ((ISupportInitialize)pictHelp).BeginInit();
            ((ISupportInitialize)pic_Close).BeginInit();
            panel2.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            panel_Code.SuspendLayout();
            panel_RATE_LIMITER_BLOCKED.SuspendLayout();
            panel1.SuspendLayout();
            panel_Rate_limiter_barcode.SuspendLayout();
            panel3.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            timerPanel.SuspendLayout();
            TimeAlert.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // pnl_Title
            // 
            pnl_Title.BackColor = Color.FromArgb(234, 241, 247);
            pnl_Title.Controls.Add(pictBoxLogo);
            pnl_Title.Controls.Add(lblOTPVerify);
            pnl_Title.Controls.Add(pictHelp);
            pnl_Title.Controls.Add(pic_Close);
            pnl_Title.Location = new Point(1, 1);
            pnl_Title.Margin = new Padding(0);
            pnl_Title.Name = "pnl_Title";
            pnl_Title.Size = new Size(552, 50);
            pnl_Title.TabIndex = 132;
            pnl_Title.MouseDown += new MouseEventHandler(Form1_MouseDown);
            // 
            // pictBoxLogo
            // 
            pictBoxLogo.Image = Properties.Resources.ib_logo;
            pictBoxLogo.Location = new Point(10, 7);
            pictBoxLogo.Name = "pictBoxLogo";
            pictBoxLogo.Size = new Size(40, 30);
            pictBoxLogo.SizeMode = PictureBoxSizeMode.AutoSize;
            pictBoxLogo.TabIndex = 130;
            pictBoxLogo.TabStop = false;
            // 
            // lblOTPVerify
            // 
            lblOTPVerify.AutoSize = true;
            lblOTPVerify.Font = new Font("Arial", 16F, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            lblOTPVerify.ForeColor = Color.FromArgb(0, 113, 188);
            lblOTPVerify.Location = new Point(43, 15);
            lblOTPVerify.Name = "lblOTPVerify";
            lblOTPVerify.Size = new Size(167, 19);
            lblOTPVerify.TabIndex = 132;
            lblOTPVerify.Text = "Two-step verification";
            // 
            // pictHelp
            // 
            pictHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pictHelp.BackColor = Color.Transparent;
            pictHelp.Cursor = Cursors.Hand;
            pictHelp.Image = Properties.Resources.ide_ico_help_clk;
            pictHelp.InitialImage = null;
            pictHelp.Location = new Point(500, 10);
            pictHelp.Name = "pictHelp";
            pictHelp.Size = new Size(25, 25);
            pictHelp.SizeMode = PictureBoxSizeMode.AutoSize;
            pictHelp.TabIndex = 74;
            pictHelp.TabStop = false;
            pictHelp.Click += new EventHandler(pictHelp_Click);
            // 
            // pic_Close
            // 
            pic_Close.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pic_Close.BackColor = Color.Transparent;
            pic_Close.Image = Properties.Resources.close;
            pic_Close.Location = new Point(497, 18);
            pic_Close.Name = "pic_Close";
            pic_Close.Size = new Size(16, 16);
            pic_Close.SizeMode = PictureBoxSizeMode.AutoSize;
            pic_Close.TabIndex = 133;
            pic_Close.TabStop = false;
            pic_Close.Visible = false;
            pic_Close.Click += new EventHandler(pic_Close_Click);
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.None;
            label1.AutoSize = true;
            label1.BackColor = Color.Transparent;
            label1.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label1.Location = new Point(30, 10);
            label1.Margin = new Padding(50, 10, 10, 0);
            label1.Name = "label1";
            label1.Size = new Size(449, 18);
            label1.TabIndex = 99;
            label1.Text = "Enter the verification code sent to your registered email address";
            label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // panel2
            // 
            panel2.BackColor = Color.FromArgb(235, 239, 246);
            panel2.Controls.Add(flowLayoutPanel2);
            panel2.Controls.Add(panel_Code);
            panel2.Controls.Add(btnCancel_SelectiveSync);
            panel2.Controls.Add(btnSend);
            panel2.Controls.Add(suceesfulMesg);
            panel2.Controls.Add(VerificationFail);
            panel2.Controls.Add(panel_RATE_LIMITER_BLOCKED);
            panel2.Location = new Point(15, 147);
            panel2.Margin = new Padding(0);
            panel2.Name = "panel2";
            panel2.Size = new Size(519, 150);
            panel2.TabIndex = 134;
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.BackColor = Color.Transparent;
            flowLayoutPanel2.Controls.Add(ResentText);
            flowLayoutPanel2.Location = new Point(0, 75);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new Size(496, 51);
            flowLayoutPanel2.TabIndex = 10;
            flowLayoutPanel2.Visible = false;
            // 
            // ResentText
            // 
            ResentText.Anchor = AnchorStyles.None;
            ResentText.AutoSize = true;
            ResentText.BackColor = Color.Transparent;
            ResentText.Cursor = Cursors.Hand;
            ResentText.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ResentText.Location = new Point(54, 5);
            ResentText.Margin = new Padding(54, 5, 0, 0);
            ResentText.Name = "ResentText";
            ResentText.Size = new Size(245, 18);
            ResentText.TabIndex = 1;
            ResentText.Text = "If you have not received your code,";
            ResentText.Visible = false;
            ResentText.Click += new EventHandler(ResentText_Click);
            // 
            // linkLabel1
            // 
            linkLabel1.ActiveLinkColor = Color.FromArgb(0, 113, 188);
            linkLabel1.Anchor = AnchorStyles.None;
            linkLabel1.AutoSize = true;
            linkLabel1.Cursor = Cursors.Hand;
            linkLabel1.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            linkLabel1.LinkBehavior = LinkBehavior.NeverUnderline;
            linkLabel1.LinkColor = Color.FromArgb(0, 113, 188);
            linkLabel1.Location = new Point(310, 15);
            linkLabel1.Margin = new Padding(10, 15, 0, 0);
            linkLabel1.Name = "linkLabel1";
            linkLabel1.Size = new Size(101, 18);
            linkLabel1.TabIndex = 7;
            linkLabel1.TabStop = true;
            linkLabel1.Text = "Resend code";
            linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
            linkLabel1.MouseHover += new EventHandler(linkLabel1_MouseHover);
            // 
            // panel_Code
            // 
            panel_Code.BackColor = Color.White;
            panel_Code.BorderStyle = BorderStyle.FixedSingle;
            panel_Code.Controls.Add(textBox_Code);
            panel_Code.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            panel_Code.Location = new Point(80, 23);
            panel_Code.Name = "panel_Code";
            panel_Code.Size = new Size(360, 40);
            panel_Code.TabIndex = 0;
            // 
            // textBox_Code
            // 
            textBox_Code.BackColor = Color.White;
            textBox_Code.BorderStyle = BorderStyle.None;
            textBox_Code.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            textBox_Code.ForeColor = Color.LightGray;
            textBox_Code.Location = new Point(4, 10);
            textBox_Code.Margin = new Padding(2, 3, 2, 3);
            textBox_Code.MaxLength = 6;
            textBox_Code.Name = "textBox_Code";
            textBox_Code.Size = new Size(352, 19);
            textBox_Code.TabIndex = 0;
            textBox_Code.Text = "Enter Code";
            textBox_Code.Click += new EventHandler(textBox_Code_Click);
            textBox_Code.Enter += new EventHandler(textBox_Code_Enter);
            textBox_Code.KeyPress += new KeyPressEventHandler(textBox_Code_KeyPress);
            textBox_Code.Leave += new EventHandler(textBox_Code_Leave);
            textBox_Code.KeyDown += new KeyEventHandler(TextBox_Code_KeyDown);
            // 
            // btnCancel_SelectiveSync
            // 
            btnCancel_SelectiveSync.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel_SelectiveSync.BackColor = Color.FromArgb(0, 113, 188);
            btnCancel_SelectiveSync.BorderThicknes = 1;
            btnCancel_SelectiveSync.CornerRadius.All = 0;
            btnCancel_SelectiveSync.CornerRadius.BottomLeft = 0;
            btnCancel_SelectiveSync.CornerRadius.BottomRight = 0;
            btnCancel_SelectiveSync.CornerRadius.TopLeft = 0;
            btnCancel_SelectiveSync.CornerRadius.TopRight = 0;
            btnCancel_SelectiveSync.Cursor = Cursors.Hand;
            btnCancel_SelectiveSync.CustomStyle.BorderColor = Color.FromArgb(0, 113, 188);
            btnCancel_SelectiveSync.CustomStyle.ClickColor = Color.FromArgb(169, 214, 244);
            btnCancel_SelectiveSync.CustomStyle.Color1 = Color.Empty;
            btnCancel_SelectiveSync.CustomStyle.Color2 = Color.Empty;
            btnCancel_SelectiveSync.CustomStyle.EndPoint1 = 0;
            btnCancel_SelectiveSync.CustomStyle.EndPoint2 = 0;
            btnCancel_SelectiveSync.CustomStyle.HasMultiColor = false;
            btnCancel_SelectiveSync.CustomStyle.MouseHoverBorderColor = Color.FromArgb(0, 73, 122);
            btnCancel_SelectiveSync.CustomStyle.NormalColor = Color.FromArgb(255, 255, 255);
            btnCancel_SelectiveSync.CustomStyle.SelectionColor = Color.FromArgb(220, 241, 255);
            btnCancel_SelectiveSync.FlatAppearance.BorderSize = 0;
            btnCancel_SelectiveSync.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnCancel_SelectiveSync.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btnCancel_SelectiveSync.FlatStyle = FlatStyle.Flat;
            btnCancel_SelectiveSync.Font = new Font("Arial", 13F, FontStyle.Bold, GraphicsUnit.Pixel);
            btnCancel_SelectiveSync.ForeColor = Color.FromArgb(0, 113, 188);
            btnCancel_SelectiveSync.ImageStyle.ImageSize = new Size(0, 0);
            btnCancel_SelectiveSync.ImageStyle.Padding = new Padding(0);
            btnCancel_SelectiveSync.ImageStyle.ShowImage = false;
            btnCancel_SelectiveSync.Location = new Point(254, 110);
            btnCancel_SelectiveSync.Name = "btnCancel_SelectiveSync";
            btnCancel_SelectiveSync.Size = new Size(90, 27);
            btnCancel_SelectiveSync.TabIndex = 3;
            btnCancel_SelectiveSync.Text = "&Cancel";
            btnCancel_SelectiveSync.UseVisualStyleBackColor = false;
            btnCancel_SelectiveSync.ForeColorChanged += new EventHandler(btnCancel_SelectiveSync_ForeColorChanged);
            btnCancel_SelectiveSync.Click += new EventHandler(btnCancel_SelectiveSync_Click);
            // 
            // btnSend
            // 
            btnSend.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnSend.BackColor = Color.Transparent;
            btnSend.BorderThicknes = 0;
            btnSend.CornerRadius.All = 0;
            btnSend.CornerRadius.BottomLeft = 0;
            btnSend.CornerRadius.BottomRight = 0;
            btnSend.CornerRadius.TopLeft = 0;
            btnSend.CornerRadius.TopRight = 0;
            btnSend.Cursor = Cursors.Hand;
            btnSend.CustomStyle.BorderColor = Color.Empty;
            btnSend.CustomStyle.ClickColor = Color.FromArgb(0, 73, 122);
            btnSend.CustomStyle.Color1 = Color.Empty;
            btnSend.CustomStyle.Color2 = Color.Empty;
            btnSend.CustomStyle.EndPoint1 = 0;
            btnSend.CustomStyle.EndPoint2 = 0;
            btnSend.CustomStyle.HasMultiColor = false;
            btnSend.CustomStyle.MouseHoverBorderColor = Color.FromArgb(0, 53, 96);
            btnSend.CustomStyle.NormalColor = Color.FromArgb(0, 113, 188);
            btnSend.CustomStyle.SelectionColor = Color.FromArgb(38, 134, 198);
            btnSend.FlatAppearance.BorderColor = Color.FromArgb(213, 228, 239);
            btnSend.FlatAppearance.BorderSize = 0;
            btnSend.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnSend.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btnSend.FlatStyle = FlatStyle.Flat;
            btnSend.Font = new Font("Arial", 13F, FontStyle.Bold, GraphicsUnit.Pixel);
            btnSend.ForeColor = SystemColors.Window;
            btnSend.ImageStyle.ImageSize = new Size(0, 0);
            btnSend.ImageStyle.Padding = new Padding(0);
            btnSend.ImageStyle.ShowImage = false;
            btnSend.Location = new Point(154, 110);
            btnSend.Name = "btnSend";
            btnSend.Size = new Size(90, 27);
            btnSend.TabIndex = 1;
            btnSend.Text = "&Verify";
            btnSend.UseVisualStyleBackColor = false;
            btnSend.Click += new EventHandler(btnSend_Click);
            // 
            // suceesfulMesg
            // 
            suceesfulMesg.AutoSize = true;
            suceesfulMesg.BackColor = Color.Transparent;
            suceesfulMesg.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            suceesfulMesg.Location = new Point(13, 162);
            suceesfulMesg.Name = "suceesfulMesg";
            suceesfulMesg.Size = new Size(244, 18);
            suceesfulMesg.TabIndex = 9;
            suceesfulMesg.Text = "Successfully sent verification code";
            suceesfulMesg.Visible = false;
            suceesfulMesg.Click += new EventHandler(suceesfulMesg_Click);
            // 
            // VerificationFail
            // 
            VerificationFail.AutoSize = true;
            VerificationFail.BackColor = Color.Transparent;
            VerificationFail.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            VerificationFail.ForeColor = Color.Red;
            VerificationFail.Location = new Point(253, 23);
            VerificationFail.Name = "VerificationFail";
            VerificationFail.Size = new Size(199, 18);
            VerificationFail.TabIndex = 8;
            VerificationFail.Text = "Enter valid verification code";
            VerificationFail.Visible = false;
            // 
            // panel_RATE_LIMITER_BLOCKED
            // 
            panel_RATE_LIMITER_BLOCKED.Controls.Add(lb3_RATE_LIMITER_BLOCKED);
            panel_RATE_LIMITER_BLOCKED.Controls.Add(lb2_RATE_LIMITER_BLOCKED);
            panel_RATE_LIMITER_BLOCKED.Controls.Add(lb1_RATE_LIMITER_BLOCKED);
            panel_RATE_LIMITER_BLOCKED.Location = new Point(3, 2);
            panel_RATE_LIMITER_BLOCKED.Name = "panel_RATE_LIMITER_BLOCKED";
            panel_RATE_LIMITER_BLOCKED.Size = new Size(513, 52);
            panel_RATE_LIMITER_BLOCKED.TabIndex = 138;
            // 
            // lb3_RATE_LIMITER_BLOCKED
            // 
            lb3_RATE_LIMITER_BLOCKED.AutoSize = true;
            lb3_RATE_LIMITER_BLOCKED.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lb3_RATE_LIMITER_BLOCKED.ForeColor = Color.Red;
            lb3_RATE_LIMITER_BLOCKED.Location = new Point(235, 21);
            lb3_RATE_LIMITER_BLOCKED.Name = "lb3_RATE_LIMITER_BLOCKED";
            lb3_RATE_LIMITER_BLOCKED.Size = new Size(156, 18);
            lb3_RATE_LIMITER_BLOCKED.TabIndex = 2;
            lb3_RATE_LIMITER_BLOCKED.Text = "for further assistance.";
            // 
            // lb2_RATE_LIMITER_BLOCKED
            // 
            lb2_RATE_LIMITER_BLOCKED.AutoSize = true;
            lb2_RATE_LIMITER_BLOCKED.Cursor = Cursors.Hand;
            lb2_RATE_LIMITER_BLOCKED.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lb2_RATE_LIMITER_BLOCKED.ForeColor = Color.FromArgb(0, 113, 188);
            lb2_RATE_LIMITER_BLOCKED.Location = new Point(100, 21);
            lb2_RATE_LIMITER_BLOCKED.Name = "lb2_RATE_LIMITER_BLOCKED";
            lb2_RATE_LIMITER_BLOCKED.Size = new Size(133, 19);
            lb2_RATE_LIMITER_BLOCKED.TabIndex = 1;
            lb2_RATE_LIMITER_BLOCKED.Text = "Contact support";
            lb2_RATE_LIMITER_BLOCKED.Click += new EventHandler(lb2_RATE_LIMITER_BLOCKED_Click);
            // 
            // lb1_RATE_LIMITER_BLOCKED
            // 
            lb1_RATE_LIMITER_BLOCKED.AutoSize = true;
            lb1_RATE_LIMITER_BLOCKED.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lb1_RATE_LIMITER_BLOCKED.ForeColor = Color.Red;
            lb1_RATE_LIMITER_BLOCKED.Location = new Point(25, 4);
            lb1_RATE_LIMITER_BLOCKED.Name = "lb1_RATE_LIMITER_BLOCKED";
            lb1_RATE_LIMITER_BLOCKED.Size = new Size(463, 18);
            lb1_RATE_LIMITER_BLOCKED.TabIndex = 0;
            lb1_RATE_LIMITER_BLOCKED.Text = "You have exceeded the number of attempts. Retry after 5 minutes. ";
            // 
            // panel1
            // 
            panel1.BackColor = Color.FromArgb(235, 239, 246);
            panel1.Controls.Add(panel_Rate_limiter_barcode);
            panel1.Controls.Add(panel3);
            panel1.Controls.Add(label9);
            panel1.Controls.Add(pictureBox1);
            panel1.Controls.Add(customButton1);
            panel1.Controls.Add(customButton2);
            panel1.Controls.Add(label10);
            panel1.Controls.Add(label11);
            panel1.Location = new Point(9, 162);
            panel1.Margin = new Padding(0, 0, 0, 20);
            panel1.Name = "panel1";
            panel1.Size = new Size(519, 173);
            panel1.TabIndex = 135;
            // 
            // panel_Rate_limiter_barcode
            // 
            panel_Rate_limiter_barcode.Controls.Add(lb3_RATE_LIMITER_BLOCKED_BARCODE);
            panel_Rate_limiter_barcode.Controls.Add(lb2_RATE_LIMITER_BLOCKED_BARCODE);
            panel_Rate_limiter_barcode.Controls.Add(lb1_RATE_LIMITER_BLOCKED_BARCODE);
            panel_Rate_limiter_barcode.Location = new Point(9, 80);
            panel_Rate_limiter_barcode.Name = "panel_Rate_limiter_barcode";
            panel_Rate_limiter_barcode.Size = new Size(513, 52);
            panel_Rate_limiter_barcode.TabIndex = 139;
            // 
            // lb3_RATE_LIMITER_BLOCKED_BARCODE
            // 
            lb3_RATE_LIMITER_BLOCKED_BARCODE.AutoSize = true;
            lb3_RATE_LIMITER_BLOCKED_BARCODE.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lb3_RATE_LIMITER_BLOCKED_BARCODE.ForeColor = Color.Red;
            lb3_RATE_LIMITER_BLOCKED_BARCODE.Location = new Point(235, 21);
            lb3_RATE_LIMITER_BLOCKED_BARCODE.Name = "lb3_RATE_LIMITER_BLOCKED_BARCODE";
            lb3_RATE_LIMITER_BLOCKED_BARCODE.Size = new Size(156, 18);
            lb3_RATE_LIMITER_BLOCKED_BARCODE.TabIndex = 2;
            lb3_RATE_LIMITER_BLOCKED_BARCODE.Text = "for further assistance.";
            // 
            // lb2_RATE_LIMITER_BLOCKED_BARCODE
            // 
            lb2_RATE_LIMITER_BLOCKED_BARCODE.AutoSize = true;
            lb2_RATE_LIMITER_BLOCKED_BARCODE.Cursor = Cursors.Hand;
            lb2_RATE_LIMITER_BLOCKED_BARCODE.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lb2_RATE_LIMITER_BLOCKED_BARCODE.ForeColor = Color.FromArgb(0, 113, 188);
            lb2_RATE_LIMITER_BLOCKED_BARCODE.Location = new Point(100, 21);
            lb2_RATE_LIMITER_BLOCKED_BARCODE.Name = "lb2_RATE_LIMITER_BLOCKED_BARCODE";
            lb2_RATE_LIMITER_BLOCKED_BARCODE.Size = new Size(133, 19);
            lb2_RATE_LIMITER_BLOCKED_BARCODE.TabIndex = 1;
            lb2_RATE_LIMITER_BLOCKED_BARCODE.Text = "Contact support";
            lb2_RATE_LIMITER_BLOCKED_BARCODE.Click += new EventHandler(lb2_RATE_LIMITER_BLOCKED_Click);
            // 
            // lb1_RATE_LIMITER_BLOCKED_BARCODE
            // 
            lb1_RATE_LIMITER_BLOCKED_BARCODE.AutoSize = true;
            lb1_RATE_LIMITER_BLOCKED_BARCODE.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lb1_RATE_LIMITER_BLOCKED_BARCODE.ForeColor = Color.Red;
            lb1_RATE_LIMITER_BLOCKED_BARCODE.Location = new Point(25, 4);
            lb1_RATE_LIMITER_BLOCKED_BARCODE.Name = "lb1_RATE_LIMITER_BLOCKED_BARCODE";
            lb1_RATE_LIMITER_BLOCKED_BARCODE.Size = new Size(463, 18);
            lb1_RATE_LIMITER_BLOCKED_BARCODE.TabIndex = 0;
            lb1_RATE_LIMITER_BLOCKED_BARCODE.Text = "You have exceeded the number of attempts. Retry after 5 minutes. ";
            // 
            // panel3
            // 
            panel3.BackColor = Color.White;
            panel3.BorderStyle = BorderStyle.FixedSingle;
            panel3.Controls.Add(textBox1);
            panel3.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            panel3.Location = new Point(135, 71);
            panel3.Name = "panel3";
            panel3.Size = new Size(335, 40);
            panel3.TabIndex = 12;
            // 
            // textBox1
            // 
            textBox1.BackColor = Color.White;
            textBox1.BorderStyle = BorderStyle.None;
            textBox1.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            textBox1.ForeColor = Color.Black;
            textBox1.Location = new Point(4, 10);
            textBox1.Margin = new Padding(2, 3, 2, 3);
            textBox1.MaxLength = 6;
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(292, 19);
            textBox1.TabIndex = 0;
            textBox1.KeyDown += new KeyEventHandler(TextBox1_KeyDown);
            textBox1.KeyPress += new KeyPressEventHandler(textBox_Code_KeyPress);
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label9.Location = new Point(177, 34);
            label9.Name = "label9";
            label9.Size = new Size(149, 18);
            label9.TabIndex = 11;
            label9.Text = "Enter one-time code";
            // 
            // pictureBox1
            // 
            pictureBox1.Image = Properties.Resources.barcode_icon;
            pictureBox1.Location = new Point(29, 37);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(83, 78);
            pictureBox1.TabIndex = 10;
            pictureBox1.TabStop = false;
            // 
            // customButton1
            // 
            customButton1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            customButton1.BackColor = Color.FromArgb(0, 113, 188);
            customButton1.BorderThicknes = 1;
            customButton1.CornerRadius.All = 0;
            customButton1.CornerRadius.BottomLeft = 0;
            customButton1.CornerRadius.BottomRight = 0;
            customButton1.CornerRadius.TopLeft = 0;
            customButton1.CornerRadius.TopRight = 0;
            customButton1.Cursor = Cursors.Hand;
            customButton1.CustomStyle.BorderColor = Color.FromArgb(0, 113, 188);
            customButton1.CustomStyle.ClickColor = Color.FromArgb(169, 214, 244);
            customButton1.CustomStyle.Color1 = Color.Empty;
            customButton1.CustomStyle.Color2 = Color.Empty;
            customButton1.CustomStyle.EndPoint1 = 0;
            customButton1.CustomStyle.EndPoint2 = 0;
            customButton1.CustomStyle.HasMultiColor = false;
            customButton1.CustomStyle.MouseHoverBorderColor = Color.FromArgb(0, 73, 122);
            customButton1.CustomStyle.NormalColor = Color.FromArgb(255, 255, 255);
            customButton1.CustomStyle.SelectionColor = Color.FromArgb(220, 241, 255);
            customButton1.FlatAppearance.BorderSize = 0;
            customButton1.FlatAppearance.MouseDownBackColor = Color.Transparent;
            customButton1.FlatAppearance.MouseOverBackColor = Color.Transparent;
            customButton1.FlatStyle = FlatStyle.Flat;
            customButton1.Font = new Font("Arial", 13F, FontStyle.Bold, GraphicsUnit.Pixel);
            customButton1.ForeColor = Color.FromArgb(0, 113, 188);
            customButton1.ImageStyle.ImageSize = new Size(0, 0);
            customButton1.ImageStyle.Padding = new Padding(0);
            customButton1.ImageStyle.ShowImage = false;
            customButton1.Location = new Point(254, 132);
            customButton1.Name = "customButton1";
            customButton1.Size = new Size(100, 27);
            customButton1.TabIndex = 3;
            customButton1.Text = "Cancel";
            customButton1.UseVisualStyleBackColor = false;
            customButton1.Click += new EventHandler(btnCancel_SelectiveSync_Click);
            // 
            // customButton2
            // 
            customButton2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            customButton2.BackColor = Color.Transparent;
            customButton2.BorderThicknes = 0;
            customButton2.CornerRadius.All = 0;
            customButton2.CornerRadius.BottomLeft = 0;
            customButton2.CornerRadius.BottomRight = 0;
            customButton2.CornerRadius.TopLeft = 0;
            customButton2.CornerRadius.TopRight = 0;
            customButton2.Cursor = Cursors.Hand;
            customButton2.CustomStyle.BorderColor = Color.Empty;
            customButton2.CustomStyle.ClickColor = Color.FromArgb(0, 73, 122);
            customButton2.CustomStyle.Color1 = Color.Empty;
            customButton2.CustomStyle.Color2 = Color.Empty;
            customButton2.CustomStyle.EndPoint1 = 0;
            customButton2.CustomStyle.EndPoint2 = 0;
            customButton2.CustomStyle.HasMultiColor = false;
            customButton2.CustomStyle.MouseHoverBorderColor = Color.FromArgb(0, 53, 96);
            customButton2.CustomStyle.NormalColor = Color.FromArgb(0, 113, 188);
            customButton2.CustomStyle.SelectionColor = Color.FromArgb(38, 134, 198);
            customButton2.FlatStyle = FlatStyle.Flat;
            customButton2.Font = new Font("Arial", 13F, FontStyle.Bold, GraphicsUnit.Pixel);
            customButton2.ForeColor = SystemColors.Window;
            customButton2.ImageStyle.ImageSize = new Size(0, 0);
            customButton2.ImageStyle.Padding = new Padding(0);
            customButton2.ImageStyle.ShowImage = false;
            customButton2.Location = new Point(154, 132);
            customButton2.Name = "customButton2";
            customButton2.Size = new Size(100, 27);
            customButton2.TabIndex = 1;
            customButton2.Text = "Submit Code";
            customButton2.UseVisualStyleBackColor = false;
            customButton2.Click += new EventHandler(customButton2_Click);
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.BackColor = Color.Transparent;
            label10.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label10.Location = new Point(13, 162);
            label10.Name = "label10";
            label10.Size = new Size(244, 18);
            label10.TabIndex = 9;
            label10.Text = "Successfully sent verification code";
            label10.Visible = false;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.BackColor = Color.Transparent;
            label11.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label11.ForeColor = Color.Red;
            label11.Location = new Point(253, 23);
            label11.Name = "label11";
            label11.Size = new Size(199, 18);
            label11.TabIndex = 8;
            label11.Text = "Enter valid verification code";
            label11.Visible = false;
            // 
            // EnableCheckBox
            // 
            EnableCheckBox.AutoSize = true;
            EnableCheckBox.BackColor = Color.Transparent;
            EnableCheckBox.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            EnableCheckBox.Location = new Point(15, 424);
            EnableCheckBox.Name = "EnableCheckBox";
            EnableCheckBox.Size = new Size(139, 20);
            EnableCheckBox.TabIndex = 4;
            EnableCheckBox.Text = "Trust this computer";
            EnableCheckBox.UseVisualStyleBackColor = false;
            EnableCheckBox.CheckedChanged += new EventHandler(EnableCheckBox_CheckedChanged);
            // 
            // timerPanel
            // 
            timerPanel.BackColor = Color.FromArgb(219, 219, 219);
            timerPanel.Controls.Add(label3);
            timerPanel.Controls.Add(minutesLabel);
            timerPanel.Controls.Add(label4);
            timerPanel.Controls.Add(secondsLabel);
            timerPanel.Controls.Add(label5);
            timerPanel.Controls.Add(linkLabel1);
            timerPanel.Cursor = Cursors.Default;
            timerPanel.Location = new Point(15, 353);
            timerPanel.Name = "timerPanel";
            timerPanel.Size = new Size(519, 55);
            timerPanel.TabIndex = 135;
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.None;
            label3.AutoSize = true;
            label3.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label3.Location = new Point(65, 15);
            label3.Margin = new Padding(15, 15, 0, 0);
            label3.Name = "label3";
            label3.Size = new Size(244, 18);
            label3.TabIndex = 0;
            label3.Text = "Your verification code will expire in";
            // 
            // minutesLabel
            // 
            minutesLabel.Anchor = AnchorStyles.None;
            minutesLabel.AutoSize = true;
            minutesLabel.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            minutesLabel.Location = new Point(309, 15);
            minutesLabel.Margin = new Padding(0, 15, 0, 0);
            minutesLabel.Name = "minutesLabel";
            minutesLabel.Size = new Size(27, 19);
            minutesLabel.TabIndex = 5;
            minutesLabel.Text = "05";
            // 
            // label4
            // 
            label4.Anchor = AnchorStyles.None;
            label4.AutoSize = true;
            label4.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label4.Location = new Point(336, 15);
            label4.Margin = new Padding(0, 15, 0, 0);
            label4.Name = "label4";
            label4.Size = new Size(15, 19);
            label4.TabIndex = 4;
            label4.Text = ":";
            label4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // secondsLabel
            // 
            secondsLabel.AutoSize = true;
            secondsLabel.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            secondsLabel.Location = new Point(351, 15);
            secondsLabel.Margin = new Padding(0, 15, 0, 0);
            secondsLabel.Name = "secondsLabel";
            secondsLabel.Size = new Size(27, 19);
            secondsLabel.TabIndex = 3;
            secondsLabel.Text = "00";
            // 
            // label5
            // 
            label5.Anchor = AnchorStyles.None;
            label5.AutoSize = true;
            label5.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label5.Location = new Point(378, 15);
            label5.Margin = new Padding(0, 15, 0, 0);
            label5.Name = "label5";
            label5.Size = new Size(62, 18);
            label5.TabIndex = 2;
            label5.Text = "minutes";
            // 
            // TimeAlert
            // 
            TimeAlert.BackColor = Color.FromArgb(206, 74, 74);
            TimeAlert.Controls.Add(label6);
            TimeAlert.Controls.Add(label7);
            TimeAlert.Cursor = Cursors.Hand;
            TimeAlert.Location = new Point(15, 353);
            TimeAlert.Name = "TimeAlert";
            TimeAlert.Size = new Size(519, 55);
            TimeAlert.TabIndex = 6;
            TimeAlert.Click += new EventHandler(TimeAlert_Click);
            TimeAlert.MouseLeave += new EventHandler(TimeAlert_MouseLeave);
            TimeAlert.MouseHover += new EventHandler(TimeAlert_MouseHover);
            // 
            // label6
            // 
            label6.Anchor = AnchorStyles.None;
            label6.AutoSize = true;
            label6.BackColor = Color.Transparent;
            label6.Cursor = Cursors.Hand;
            label6.Font = new Font("Arial", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label6.ForeColor = Color.White;
            label6.Location = new Point(35, 16);
            label6.Margin = new Padding(35, 16, 0, 0);
            label6.Name = "label6";
            label6.Size = new Size(299, 22);
            label6.TabIndex = 0;
            label6.Text = "Your verification code has expired!";
            label6.Click += new EventHandler(label6_Click_1);
            label6.MouseLeave += new EventHandler(label6_MouseLeave);
            label6.MouseHover += new EventHandler(label6_MouseHover);
            // 
            // label7
            // 
            label7.Anchor = AnchorStyles.None;
            label7.AutoSize = true;
            label7.BackColor = Color.Transparent;
            label7.Cursor = Cursors.Hand;
            label7.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label7.ForeColor = Color.White;
            label7.Location = new Point(334, 16);
            label7.Margin = new Padding(0, 16, 3, 0);
            label7.Name = "label7";
            label7.Size = new Size(130, 22);
            label7.TabIndex = 1;
            label7.Text = "Resend Now!";
            label7.Click += new EventHandler(label7_Click);
            label7.MouseLeave += new EventHandler(label7_MouseLeave);
            label7.MouseHover += new EventHandler(label7_MouseHover);
            // 
            // timer1
            // 
            timer1.Interval = 1000;
            timer1.Tick += new EventHandler(timer1_Tick);
            // 
            // mailId
            // 
            mailId.Anchor = AnchorStyles.None;
            mailId.BackColor = Color.Transparent;
            mailId.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            mailId.Location = new Point(492, 10);
            mailId.Margin = new Padding(3, 10, 3, 0);
            mailId.Name = "mailId";
            mailId.Size = new Size(100, 25);
            mailId.TabIndex = 136;
            mailId.Text = "****";
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.BackColor = Color.Transparent;
            flowLayoutPanel1.Controls.Add(label1);
            flowLayoutPanel1.Controls.Add(label2);
            flowLayoutPanel1.Controls.Add(mailId);
            flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            flowLayoutPanel1.Location = new Point(1, 60);
            flowLayoutPanel1.Margin = new Padding(0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(548, 86);
            flowLayoutPanel1.TabIndex = 136;
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.None;
            label2.AutoSize = true;
            label2.BackColor = Color.Transparent;
            label2.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label2.Location = new Point(79, 38);
            label2.Margin = new Padding(30, 10, 10, 0);
            label2.Name = "label2";
            label2.Size = new Size(351, 18);
            label2.TabIndex = 137;
            label2.Text = "app in your mobile device, to login to your account";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label8.Location = new Point(420, 426);
            label8.Name = "label8";
            label8.Size = new Size(108, 16);
            label8.TabIndex = 138;
            label8.Text = "via email address";
            // 
            // linkLabel2
            // 
            linkLabel2.ActiveLinkColor = Color.FromArgb(0, 113, 188);
            linkLabel2.AutoSize = true;
            linkLabel2.Cursor = Cursors.Hand;
            linkLabel2.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            linkLabel2.LinkBehavior = LinkBehavior.NeverUnderline;
            linkLabel2.LinkColor = Color.FromArgb(0, 113, 188);
            linkLabel2.Location = new Point(304, 426);
            linkLabel2.Name = "linkLabel2";
            linkLabel2.Size = new Size(149, 16);
            linkLabel2.TabIndex = 5;
            linkLabel2.TabStop = true;
            linkLabel2.Text = "Receive verification code";
            linkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel2_LinkClicked);
            // 
            // OTPVerifyWindow
            // 
            AcceptButton = btnSend;
            AutoScaleMode = AutoScaleMode.None;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = Color.White;
            ClientSize = new Size(548, 456);
            Controls.Add(panel1);
            Controls.Add(panel2);
            Controls.Add(linkLabel2);
            Controls.Add(label8);
            Controls.Add(flowLayoutPanel1);
            Controls.Add(EnableCheckBox);
            Controls.Add(pnl_Title);
            Controls.Add(TimeAlert);
            Controls.Add(timerPanel);
            Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OTPVerifyWindow";
            RightToLeftLayout = true;
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "BriveDor";
            Load += new EventHandler(OTPVerifyWindow_Load);
            MouseDown += new MouseEventHandler(Form1_MouseDown);
            pnl_Title.ResumeLayout(false);
            pnl_Title.PerformLayout();
            ((ISupportInitialize)pictBoxLogo).EndInit();
            ((ISupportInitialize)pictHelp).EndInit();
            ((ISupportInitialize)pic_Close).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            flowLayoutPanel2.ResumeLayout(false);
            flowLayoutPanel2.PerformLayout();
            panel_Code.ResumeLayout(false);
            panel_Code.PerformLayout();
            panel_RATE_LIMITER_BLOCKED.ResumeLayout(false);
            panel_RATE_LIMITER_BLOCKED.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel_Rate_limiter_barcode.ResumeLayout(false);
            panel_Rate_limiter_barcode.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            timerPanel.ResumeLayout(false);
            timerPanel.PerformLayout();
            TimeAlert.ResumeLayout(false);
            TimeAlert.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
