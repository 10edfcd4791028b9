/*
 * Shows the log window. The filter combo picks how many days back to load, and the embedded
 * logViewer does the loading and reports deletions, which are relayed through this form's own
 * LogItemDeleted event. The constructor stores the app and exe paths, builds the Util used for
 * tracing, and localizes the controls. Load then hands the paths and UserName to logViewer, so
 * UserName must be set before the form loads. WndProc turns an 8-pixel band at the edges into
 * resize zones, and a press on the form body drags the window.
 */
using IDComponent.Utility;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IDComponent.AppResource;
using UserControls.Utility;
using IDComponent;
using System.IO.Pipes;
using System.Resources;
using System.Runtime.InteropServices;

namespace UserControls
{
    public partial class ViewLogs : RoundEdgedForm
    {
        /// <summary>
        /// Width in pixels of the band along each edge that WndProc reports as a resize border; the
        /// corners are the 8 by 8 squares where two bands meet.
        /// </summary>
        private const int cGrip = 8;
        private Util objUtil;
        /// <summary>
        /// Folder passed to Util and logViewer; the constructor replaces an empty value with the
        /// executable's folder plus a trailing backslash.
        /// </summary>
        string LOCALPATH = "";
        string FILEPATHNAME = "";
        string IBCOMMON = "IBCOMMON";
        /// <summary>
        /// Message and hit-test code sent by ViewLogs_MouseDown so that a press on the client area
        /// acts like a press on the title bar.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        /// <summary>
        /// Combo index whose logs were last loaded. It starts at -1 so the first real selection
        /// loads, and picking the same entry again does not reload.
        /// </summary>
        int sPrvItem = -1;
        private System.Resources.ResourceManager resourceManager
              = global::UserControls.Properties.Resources.ResourceManager;
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Raised whenever the embedded logViewer reports a deleted item, with logViewer's sender
        /// and arguments passed through unchanged.
        /// </summary>
        public event EventHandler LogItemDeleted;

        #region events
        /// <summary>
        /// Rebuilds the four filter entries in the order that FilterLogFiles_SelectedIndexChanged
        /// maps to 7, 14, 31 and 90 days. Clearing first keeps repeated RerenderWindow calls from
        /// stacking duplicates.
        /// </summary>
        private void RenderFilterCombo()
        {
            FilterLogFiles_LV.Items.Clear();
            string[] itms = new string[] { LocalizationUtility.GetLocalizedMessage("LV_FILTER_ONE_WEEK"),
                LocalizationUtility.GetLocalizedMessage("LV_FILTER_TWO_WEEKS"), LocalizationUtility.GetLocalizedMessage("LV_FILTER_ONE_MONTH"),
                LocalizationUtility.GetLocalizedMessage("LV_FILTER_BEGINNINF_OF_TIME") };
            FilterLogFiles_LV.Items.AddRange(itms);
        }
        #endregion

        #region constructor

        /// <summary>
        /// objUtil is created here because every catch block in the form writes its trace through
        /// it.
        /// </summary>
        public ViewLogs(string sAppPath, string sExePath)
        {
            InitializeComponent();
            BackColor = AppColors.APP_BACKGRND;
            Icon = global::UserControls.Properties.Resources.form_icon;
            LOCALPATH = sAppPath;
            FILEPATHNAME = sExePath;
            if (LOCALPATH == "")
            {
                LOCALPATH = Path.GetDirectoryName(Application.ExecutablePath) + "\\";
            }
            objUtil = new Util(LOCALPATH, FILEPATHNAME);
            logViewer.LogItemDeleted += new EventHandler(logViewer_LogItemDeleted);
            // ResizeRedraw repaints the whole form on every resize, so drawn edges follow the new
            // size.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor
            | ControlStyles.AllPaintingInWmPaint, true);
            RerenderWindow();
        }
        #endregion
        /// <summary>
        /// The null check avoids an exception when nothing is subscribed.
        /// </summary>
        void logViewer_LogItemDeleted(object sender, EventArgs e)
        {
            if (LogItemDeleted != null)
            {
                LogItemDeleted(sender, e);
            }
        }
        public string UserName { get; set; }

        /// <summary>
        /// Called once by the constructor and again whenever localized text must be re-applied. The
        /// combo is rebuilt before RenderControls runs, and its text is then set to the localized
        /// past-week message.
        /// </summary>
        public void RerenderWindow()
        {
            if (logViewer != null)
            {
                logViewer.RerenderWindow();
            }
            RenderFilterCombo();
            LocalizationUtility.RenderControls(this);
            this.FilterLogFiles_LV.Text = LocalizationUtility.GetLocalizedMessage("MSG_PAST_WEEK");
        }


        #region private methods
        /// <summary>
        /// Shrinks Bounds by the pen width rounded up (a 1.5 pen gives 2 pixels on every side), so
        /// the stroke stays inside the original rectangle. CornerRadius is used as the width and
        /// height of each arc box, so the visible curve radius is half of it. The arcs run
        /// clockwise from the top-left corner, CloseAllFigures adds the straight edges, and the
        /// fill comes before the outline so the outline stays on top.
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                int strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);

                DrawPen.EndCap = DrawPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;

                System.Drawing.Drawing2D.GraphicsPath gfxPath = new System.Drawing.Drawing2D.GraphicsPath();


                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);


                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);


                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);


                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();


                gfx.FillPath(new SolidBrush(FillColor), gfxPath);
                gfx.DrawPath(DrawPen, gfxPath);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in ViewLogs.DrawRoundedRectangle: " + ex.Message);
            }
        }
        private void ViewLogs_Paint(object sender, PaintEventArgs e)
        {
            

        }


        #endregion
        protected override void WndProc(ref Message m)
        {
            try
            {
                if (m.Msg == 0x84)  // Trap WM_NCHITTEST
                {
                    // LParam packs screen coordinates as x in the low word and y in the high word.
                    // Casting each to short keeps negative values for monitors left of or above
                    // the primary one.
                    Point pos = new Point((short)(m.LParam.ToInt32() & 0xffff), (short)(m.LParam.ToInt32() >> 16));
                    pos = this.PointToClient(pos);
                    // Corners are tested before edges, so a point inside a corner square resizes
                    // diagonally. Example: with a 625 by 460 client area, (620, 455) passes 620 >=
                    // 617 and 455 >= 452, so the result is 17.
                    if (pos.X >= this.ClientSize.Width - cGrip && pos.Y >= this.ClientSize.Height - cGrip)
                    {
                        m.Result = (IntPtr)17; // HTBOTTOMRIGHT 
                        return;
                    }
                    if (pos.X >= this.ClientSize.Width - cGrip && pos.Y <= cGrip)
                    {
                        m.Result = (IntPtr)14;// HTTOPRIGHT
                        return;
                    }
                    if (pos.X <= cGrip && pos.Y <= cGrip)
                    {
                        m.Result = (IntPtr)13; // HTTOPLEFT
                        return;
                    }
                    if (pos.X <= cGrip && pos.Y >= this.ClientSize.Height - cGrip)
                    {
                        m.Result = (IntPtr)16; // HTBOTTOMLEFT
                        return;
                    }
                    if (pos.X >= this.ClientSize.Width - cGrip)
                    {
                        m.Result = (IntPtr)(11); // HTRIGHT
                        return;
                    }
                    if (pos.X <= cGrip)
                    {
                        m.Result = (IntPtr)(10); // HTLEFT
                        return;
                    }
                    if (pos.Y <= cGrip)
                    {
                        m.Result = (IntPtr)(12); // HTTOP
                        return;
                    }
                    if (pos.Y >= this.ClientSize.Height - cGrip)
                    {
                        m.Result = (IntPtr)(15); // HTBOTTOM
                        return;
                    }
                }
                // Points outside every band fall through to default handling.
                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in ViewLogs.WndProc: " + ex.Message);
            }
        }

        private void ViewLogs_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Releasing the capture taken by the press lets the system run its own window-move
                // loop for the simulated caption press.
                ReleaseCapture();
                SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in ViewLogs.ViewLogs_MouseDown: " + ex.Message);
            }
        }

        /// <summary>
        /// Wired to both the Close button and the small close picture.
        /// </summary>
        private void pic_Close_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in ViewLogs.pic_Close_Click: " + ex.Message);
            }
        }

        private void ViewLogs_Load(object sender, EventArgs e)
        {
            try
            {
                // Runs the filter handler once so that sPrvItem matches the current combo index.
                // The paths and UserName are then handed to logViewer, and the past week is loaded
                // explicitly.
                FilterLogFiles_SelectedIndexChanged(null, null);
                logViewer.AppPath = LOCALPATH;
                logViewer.ExePath = FILEPATHNAME;
                logViewer.UserName = UserName;
                logViewer.LoadLogs(7);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in ViewLogs.ViewLogs_Load: " + ex.Message);
            }
        }

        private void FilterLogFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                int day;
                // Indexes 0 to 3 map to 7, 14, 31 and 90 days; -1 or any other index falls back to
                // 7.
                switch (FilterLogFiles_LV.SelectedIndex)
                {
                    case 0: day = 7;
                        break;
                    case 1: day = 14;
                        break;
                    case 2: day = 31;
                        break;
                    case 3: day = 90;
                        break;
                    default:
                        day = 7;
                        break;
                }
                // Loads only when the index differs from the last one loaded. For example, picking
                // index 1 after index 0 loads 14 days once, and picking 1 again does nothing.
                if (FilterLogFiles_LV.SelectedIndex != sPrvItem)
                {
                    logViewer.LoadLogs(day);
                    sPrvItem = FilterLogFiles_LV.SelectedIndex;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in ViewLogs.FilterLogFiles_SelectedIndexChanged: " + ex.Message);
            }
        }

        private void treeview_Log_Load(object sender, EventArgs e)
        {
            try
            {
                FilterLogFiles_SelectedIndexChanged(sender, e);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in ViewLogs.treeview_Log_Load: " + ex.Message);
            }
        }

        private void btnClose_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // The text is looked up on each hover, so it follows the current language.
                toolTip1.SetToolTip(this.btnClose_LV, ToolTips.GetLocalizationString("TT_CLOSESCREEN"));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in ViewLogs.btnClose_MouseHover: " + ex.Message);
            }
        }

        private void FilterLogFiles_MouseHover(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(this.FilterLogFiles_LV, ToolTips.GetLocalizationString("TT_SELECTOPTIONS"));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in ViewLogs.FilterLogFiles_MouseHover: " + ex.Message);
            }
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                this.btnClose_LV.Image = global::UserControls.Properties.Resources.ide_btn_small_nor;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in ViewLogs.btnClose_MouseLeave: " + ex.Message);
            }
        }

        private void btnClose_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                this.btnClose_LV.Image = global::UserControls.Properties.Resources.ide_btn_small_clk;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in ViewLogs.btnClose_MouseDown: " + ex.Message);
            }
        }

        private void btnClose_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                this.btnClose_LV.Image = global::UserControls.Properties.Resources.ide_btn_small_nor;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in ViewLogs.btnClose_MouseUp: " + ex.Message);
            }
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {

        }
    }
}
