namespace Backup.Forms
{
    #region  Namespaces.
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Net;
    using System.Drawing.Drawing2D;
    using Client.Utility;
    using IDComponent.Utility;
    #endregion Namespaces.
    
    /// <summary>
    /// Class which provides a form for the adopt pc result.
    /// </summary>
    public partial class AdoptPCResult : Form
    {
        #region Public Member Variables.
        /// <summary>
        /// Windows Message.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        /// <summary>
        /// HitTest constant.
        /// </summary>
        public const int HT_CAPTION = 0x2;
        
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ReleaseCapture();
        
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        #endregion Public Member Variables. 
        #region Private Memeber Variables.
        
        /// <summary>
        /// PC Name.
        /// </summary>
        private string pcName = string.Empty;

        /// <summary>
        /// APP directory path.
        /// </summary>
        private string APPPATH = string.Empty;

        /// <summary>
        /// EXE directory path.
        /// </summary>
        private string EXEPATH = string.Empty;
        
        /// <summary>
        /// IBCOMMON directory path.
        /// </summary>
        private string IBCOMMON = string.Empty;
        
        /// <summary>
        /// Grip size.
        /// </summary>
        private const int cGrip = 8;
        /// <summary>
        /// GlobalOperation object.
        /// </summary>
        private GlobalOperation objOper;

        /// <summary>
        /// Object for Util class.
        /// </summary>
        private Util objUtil;
        #endregion

        #region Constructor.
        /// <summary>
        /// Constructor.
        /// </summary>
        public AdoptPCResult()
        {
            InitializeComponent();
            objOper = new GlobalOperation();
            // The Util used for tracing is tied to the log and exe paths held by this
            // GlobalOperation instance.
            objUtil = new Util(objOper.sLogPath, objOper.sEXEPath);
        }
        #endregion Constructor.

        #region Protected Methods.

        /// <summary>
        /// Overrides the OnPaintBackground.
        /// </summary>
        /// <param name="e">PaintEventArgs object</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // This Util instance is built from UserDetails on every background paint. Each paint
            // therefore depends on UserDetails.GetUserDetailsObj() returning an object.
            var objUtilLocal = new Util(UserDetails.GetUserDetailsObj().sLogPath, UserDetails.GetUserDetailsObj().sEXEPath);
            try
            {
                var gfx = e.Graphics;
                // Create a rectangle that represents the client area of our form
                var rc = new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height);

                var rbottom = new Rectangle(0, Height - 1, Width, 1);
                var rleft = new Rectangle(0, 0, 1, Height);
                var rtop = new Rectangle(0, 0, Width, 1);
                var rright = new Rectangle(Width - 1, 0, 1, Height);

                // Check to make sure that the form is at least 0 pixels in width and height
                if (rc.Width > 0 && rc.Height > 0)
                {
                    // Do your color fill for your background of your form
                    SolidBrush SolidBrushobj = new SolidBrush(Color.FromArgb(251, 253, 254));
                    // The fill covers the client area with a near-white color before the borders
                    // and the band are drawn over it. Order matters, because drawing the fill
                    // later would hide them.
                    e.Graphics.FillRectangle(SolidBrushobj, rc);
                    SolidBrushobj.Dispose();
                }

                gfx = e.Graphics;
                // The bounds start at -1 and are one pixel wider and taller than the form. After
                // the 1 px inflate in DrawRoundedRectangle, the path runs along the outer edge of
                // the form, giving the borderless window its frame line.
                var Bounds = new Rectangle(-1, -1, this.Width+1, this.Height+1);
                var DrawPen = new Pen(Color.FromArgb(120, 150, 166));
                DrawRoundedRectangle(gfx, Bounds, 1, DrawPen, Color.Transparent);
                // This draws a 4 px band under the title, inset 10 px from each side. With the
                // fixed 690 px width it spans 670 px before the pen inset.
                Bounds = new Rectangle(10, 45, this.Width - 20, 4);
                DrawPen.Dispose();
                DrawPen = new Pen(Color.FromArgb(146, 192, 222));
                DrawRoundedRectangle(gfx, Bounds, 1, DrawPen, Color.FromArgb(146, 192, 222));
                DrawPen.Dispose();
            }
            catch
            { }
        }

        /// <summary>
        /// Draws rounded Rectangle.
        /// </summary>
        /// <param name="gfx">Graphics object</param>
        /// <param name="Bounds">Rectangle object</param>
        /// <param name="CornerRadius">Corner radius value</param>
        /// <param name="DrawPen">Pen object</param>
        /// <param name="FillColor">Color</param>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                // Shrinking the bounds by the pen width, rounded up, keeps the stroke inside the
                // given rectangle. With a 1 px pen, the rectangle (10, 45, 670, 4) becomes (11,
                // 46, 668, 2).
                int strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);

                // Round caps soften the corners of the path. With a corner radius of 1 the arcs
                // themselves are barely visible.
                DrawPen.EndCap = LineCap.Round;
                DrawPen.StartCap = LineCap.Round;
                GraphicsPath gfxPath = new GraphicsPath();

                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();

                using (var fillBrush = new SolidBrush(FillColor))
                {
                    gfx.FillPath(fillBrush, gfxPath);
                }
                gfx.DrawPath(DrawPen, gfxPath);
                gfxPath.Dispose();
            }
            catch
            { }
        }
        #endregion Protected Methods.        

        #region Private Methods.
        /// <summary>
        /// MouseDown on form, so let's allow the user to move the form by dragging.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">MouseEventArgs object.</param>
        private void AdoptPCResult_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // The mouse capture has to be released first. While the form holds it, the caption
                // press would not start the drag.
                ReleaseCapture();
                // Posting a non-client left-button-down with HT_CAPTION makes Windows treat the
                // press as a press on a title bar and start its own move loop. This lets the form,
                // which has no border or caption, be dragged from any point that raises MouseDown
                // on the form itself.
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch
            { }
        }
        #endregion Private Methods.

        #region Public Methods.
        /// <summary>
        /// Set Adoption Description Text.
        /// </summary>
        /// <param name="nickName">Device name.</param>
        /// <param name="opType">Operation type "adopt" or "create".</param>
        internal void SetAdoptionDescription(string nickName, string opType)
        {
            pcName = nickName;
            string compName;
            // The name is looked up under the logged-in user from objOper. An empty or null result
            // is treated the same as no name.
            compName = objUtil.GetCompName(objOper.sUsername);
            compName = string.IsNullOrEmpty(compName) ? Dns.GetHostName() : compName;
            // opType is compared by exact, case-sensitive match. Any value other than "adopt" or
            // "create" changes no label, so the designer defaults stay: "Successfully adopted the
            // computer" and "note2" remain visible.
            if (opType == "adopt")
            {
                // The tick image is moved, not only the text swapped. Adopt places it 20 px higher
                // (y 111) than create (y 131) to sit over the two-line adopt message.
                pict_rght.Location = new Point(294, 111);
                // The adopt message shows this computer's name, not nickName. The name falls back
                // to the DNS host name when none is stored for the user. nickName names the device
                // whose backups this computer takes over.
                lblAdoptSuccess.Text = "Your computer '" + objUtil.ProcessCompName(compName.ToUpperInvariant()) + "' is ready for backup.";
                lblNote2.Text = "Backups for '" + nickName + "' will stop henceforth.";
                lblAdoptSuccess.Visible = true;
                lblNote2.Visible = true;
                lblCreatSuccess.Visible = false;
            }
            else if (opType == "create")
            {
                pict_rght.Location = new Point(294, 131);
                // The create message uses nickName directly. A null nickName throws here, and this
                // method has no catch.
                lblCreatSuccess.Text = "Your computer '" + nickName.ToUpperInvariant() + "' was successfully added for backup.";
                lblCreatSuccess.Visible = true;
                lblAdoptSuccess.Visible = false;
                lblNote2.Visible = false;
            }
        }
        #endregion Public Methods.

        #region Events
        /// <summary>
        /// Handles the Click event of the pic_Close control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void pic_Close_Click(object sender, EventArgs e)
        {
            try
            {
                // Both close paths set DialogResult.Yes, which overrides the No preset on btnOk in
                // the designer. The caller therefore sees Yes however the dialog is dismissed by
                // these controls.
                DialogResult = DialogResult.Yes;
                Close();
            }
            catch
            { }
        }

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Yes;
            this.Close();
        }

        /// <summary>
        /// Handles the MouseHover event of the pict_Help control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void pict_Help_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // The hover icon is restored to the normal image both on MouseLeave and on click.
                // Clicking opens another window, which can leave the pointer state stale.
                pict_Help.Image = Properties.Resources.ide_ico_helpsm_ovr;
                toolTip1.SetToolTip(pict_Help, "Help");
            }
            catch
            { }
        }

        /// <summary>
        /// Handles the Click event of the pict_Help control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void pict_Help_Click(object sender, EventArgs e)
        {
            try
            {
                pict_Help.Image = Properties.Resources.ide_ico_helpsm_nor;
                try
                {
                    // The help page is opened through the shell with the default handler for the
                    // URL. Only this call's failure is logged. A failure in the outer block is
                    // swallowed silently.
                    Process.Start(Util.HelpURL + "add_new_device.htm");
                }
                catch (Exception hlEx)
                {
                    objUtil.Write_Trace("Error in pictHelp_Click: " + hlEx.Message);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Handles the MouseLeave event of the pict_Help control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void pict_Help_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                pict_Help.Image = Properties.Resources.ide_ico_helpsm_nor;
            }
            catch
            { }
        }
        #endregion
    }
}
