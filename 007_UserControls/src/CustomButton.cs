/*
 * Draws a flat WinForms button with rounded corners itself, first painting the parent's pixels
 * behind it so the corners and the transparent back show what lies beneath. Mouse, keyboard, focus
 * and enabled-state overrides store an EventType in enmEventType, and OnPaint reads it to choose
 * the fill brush, the border pen and the segment colors. Drawing goes through two private helpers
 * that call GraphicsExtension: a pen-colored border shape first, then the body. The body is either
 * one brush inset by BorderThicknes or, with HasMultiColor, two side-by-side segments split at
 * EndPoint1. Text is drawn last, cut with an ellipsis when too wide, with an optional image from
 * ImageStyle.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using UserControls.Utility;


namespace UserControls
{
    /// <summary>
    /// Custom Button with Rounded Corner.
    /// </summary>
    public class CustomButton : System.Windows.Forms.Button
    {
        /// <summary>
        /// Text actually drawn on the face; OnPaint copies Text into it on every paint and may
        /// shorten it to fit, so Text itself is never altered.
        /// </summary>
        private string buttonText = string.Empty;

        #region CustomStyle

        /// <summary>
        /// Custome Butoon Style Properties.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        TypeConverter(typeof(ExpandableObjectConverter))]
        public CustomButtonStyle CustomStyle { get; set; }

        /// <summary>
        /// Custome Image Style Properties.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        TypeConverter(typeof(ExpandableObjectConverter))]
        public ImageButtonStyle ImageStyle { get; set; }

        /// <summary>
        /// Get or Set Value is ToolTip is Enabled  or Disabled.
        /// </summary>
        [DefaultValue(false)]
        public bool HasToolTip { get; set; }

        /// <summary>
        /// Get or Set Value is Shadow is Enable  or Disable.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowShadow { get; set; }

        #endregion

        /// <summary>
        /// Sets up a flat, borderless, transparent-backed button so that OnPaint alone decides the
        /// look, then seeds CustomStyle with the CustomButtonColor defaults, an image style with
        /// ShowImage off, and a corner radius of 4 on every corner. Any exception here is
        /// swallowed, leaving the later members unset.
        /// </summary>
        public CustomButton()
        {
            try
            {
                //This Code line helps to remove the flickering effect
                this.DoubleBuffered = true;
                this.AutoSize = false;
                this.BackColor = Color.Transparent;
                this.ForeColor = Color.White;
                this.FlatAppearance.BorderSize = 0;
                // Transparent press and hover back colors keep the Flat style's own tints from
                // painting over the custom drawing.
                this.FlatAppearance.MouseDownBackColor = Color.Transparent;
                this.FlatAppearance.MouseOverBackColor = Color.Transparent;
                this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;

                CustomStyle = new CustomButtonStyle()
                {
                    NormalColor = CustomButtonColor.Default_Normal,
                    ClickColor = CustomButtonColor.Default_Click,
                    MouseHoverBorderColor = CustomButtonColor.Default_MouseHoverBorder,
                    SelectionColor = CustomButtonColor.Default_Selection,
                    ClickBorderColor = CustomButtonColor.Default_ClickBorder,
                    MouseHoverColor = CustomButtonColor.Default_MouseHoverColor
                };
                toolTip = new ToolTip();
                // Every text change clears the tooltip, so a tooltip set for old text does not
                // survive; OnPaint or ToolTipText must set it again.
                this.TextChanged += new EventHandler(CustomButton_TextChanged);
                ImageStyle = new ImageButtonStyle()
                {
                    ShowImage = false
                };                
                CornerRadius = new CornerRadius()
                {
                    All = 4
                };
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Handle the Text changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CustomButton_TextChanged(object sender, EventArgs e)
        {
            toolTip.SetToolTip(this, string.Empty);
        }
        /// <summary>
        /// Single tooltip shared by the TextChanged handler, the ToolTipText setter and OnPaint.
        /// </summary>
        ToolTip toolTip;

        /// <summary>
        /// Set ToolTip Text.
        /// </summary>
        public string ToolTipText
        {
            set
            {
                // Write-only: the value is applied only when HasToolTip is already true and the
                // value is non-empty, so HasToolTip must be set before ToolTipText; null or empty
                // leaves any existing tooltip in place.
                if (HasToolTip)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        toolTip.SetToolTip(this, value);
                    }
                }

            }
        }

        #region CornerRadius

        /// <summary>
        /// Custom Button Corner Radius.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        TypeConverter(typeof(ExpandableObjectConverter))]
        public CornerRadius CornerRadius { get; set; }
        #endregion

        #region BorderThickness

        /// <summary>
        /// Get or Set Border Thicke
        /// </summary>
        public int BorderThicknes
        {
            get
            {
                return borderThicknes;
            }
            set
            {
                // Inset, in pixels, applied on every side of the single-brush body fill; the
                // two-segment fill ignores it. The default of 0 lets the body cover the whole
                // paint area.
                borderThicknes = value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Fills Rectangle with Round Edges.
        /// </summary>
        /// <param name="gfx"></param>
        /// <param name="Bounds"></param>
        /// <param name="DrawPen"></param>
        /// <param name="fillBrush"></param>
        private void FillRoundedRectangle(System.Drawing.Graphics gfx, Rectangle Bounds, Pen DrawPen, Brush fillBrush)
        {
            // Drawing exceptions are swallowed, so a failed fill simply leaves that part
            // unpainted.
            try
            {
                // Fill Rectangle with Round Edges
                if (CustomStyle.HasMultiColor && this.Enabled)
                {
                    // Two-segment mode: the left segment keeps only the control's left corner
                    // radii and the right segment only the right ones, so the join between them
                    // stays square.
                    CornerRadius cornerRadius = new CornerRadius();
                    cornerRadius.TopLeft = this.CornerRadius.TopLeft;
                    cornerRadius.BottomLeft = this.CornerRadius.BottomLeft;
                    cornerRadius.TopRight = cornerRadius.BottomRight = 0;

                    // The left segment is EndPoint1 pixels wide, spans the full height, and is
                    // filled with color1.
                    GraphicsExtension.FillRoundedRectangle(gfx, new SolidBrush(color1), 0, 0, CustomStyle.EndPoint1, Bounds.Height, Bounds.Location, cornerRadius);

                    cornerRadius.TopLeft = cornerRadius.BottomLeft = 0;
                    cornerRadius.TopRight = this.CornerRadius.TopRight;
                    cornerRadius.BottomRight = this.CornerRadius.BottomRight;
                    int width = CustomStyle.EndPoint2;

                    // An EndPoint2 of 0 means the right segment takes the rest of the width: for
                    // Bounds.Width 100 and EndPoint1 40 it is 60 pixels wide, starting 40 pixels
                    // right of Bounds.Location.
                    if (CustomStyle.EndPoint2 == 0)
                    {
                        width = Bounds.Width - CustomStyle.EndPoint1;
                    }
                    Point loc = new Point(Bounds.Location.X + CustomStyle.EndPoint1, Bounds.Location.Y);
                    GraphicsExtension.FillRoundedRectangle(gfx, new SolidBrush(color2), CustomStyle.EndPoint1, 0, width, Bounds.Height, loc, cornerRadius);
                }
                else
                {
                    // Bounds is a struct copy, so moving it here does not affect the caller. The
                    // body shrinks by BorderThicknes on each side: bounds of 100x30 at (0,0) with
                    // a thickness of 2 become 96x26 at (2,2).
                    Bounds.Location = new Point(Bounds.Location.X + borderThicknes, Bounds.Location.Y + borderThicknes);
                    GraphicsExtension.FillRoundedRectangle(gfx, fillBrush, 0, 0, Bounds.Width - borderThicknes * 2, Bounds.Height - borderThicknes * 2, Bounds.Location, this.CornerRadius);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Draw Rounds the Rectangle.
        /// </summary>
        /// <param name="gfx"></param>
        /// <param name="Bounds"></param>
        /// <param name="DrawPen"></param>
        /// <param name="FillColor"></param>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds,
                                             Pen DrawPen, Color FillColor)
        {
            try
            {
                // Paints the border shape with the brush of the current myPen field, so it is only
                // valid while OnPaint holds a live pen; it runs before the body fill, which covers
                // it except where the body is inset or shifted.
                GraphicsExtension.FillRoundedRectangle(gfx, myPen.Brush, Bounds, new Point(1, 1), this.CornerRadius);
            }
            catch
            {

            }
        }

        #endregion

        #region

        /// <summary>
        /// Per-paint drawing objects: OnPaint creates them, the helpers read myPen, and OnPaint
        /// disposes and nulls both at its end.
        /// </summary>
        Pen myPen;
        Brush brush;
        #endregion

        #region Events

        /// <summary>
        /// Overrides Paint method.
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Any exception inside the paint is swallowed, leaving whatever was drawn so far.
            try
            {
                // Calling the base class OnPaint
                if (this.Parent == null)
                {
                    // Without a parent there is nothing to show through, so the base Button paints
                    // normally and none of the custom drawing happens.
                    base.OnPaint(pe);
                }
                else
                {
                    System.Drawing.Drawing2D.GraphicsContainer gcont = pe.Graphics.BeginContainer();
                    // Shifting by the control's negative position lets the parent paint its
                    // background and content in its own coordinates straight onto this control's
                    // surface, so the rounded corners show the parent.
                    pe.Graphics.TranslateTransform(-this.Left, -this.Top);

                    Rectangle rect = pe.ClipRectangle;
                    // The clip rectangle is moved into parent coordinates to match the translated
                    // graphics.
                    rect.Offset(this.Left, this.Top);

                    PaintEventArgs e = new PaintEventArgs(pe.Graphics, rect);

                    this.InvokePaintBackground(this.Parent, e);
                    this.InvokePaint(this.Parent, e);

                    // Restores the original transform before the button itself is drawn in its own
                    // coordinates.
                    e.Graphics.EndContainer(gcont);

                    Rectangle paintArea = new Rectangle(0, 0, this.Width, this.Height);
                    // Border shape area, inset by 1 on every side: for a 100x30 button it is 98x28
                    // at (1,1).
                    Rectangle paintAreaDropShadow = new Rectangle(1, 1, this.Width - 2, this.Height - 2);

                    myPen = new Pen(new SolidBrush(CustomStyle.BorderColor));

                    // Segment colors are reloaded from CustomStyle on each paint, since the hover
                    // case below replaces them for that paint only.
                    color1 = CustomStyle.Color1;
                    color2 = CustomStyle.Color2;

                    // Paint Normal Button
                    switch (enmEventType)
                    {
                        case EventType.Normal:
                            // normalColor is kept across paints; the style's NormalColor is used
                            // only while it still holds the empty default. Because Select writes
                            // SelectionColor into it, a later Normal paint keeps that color until
                            // a Leave paint resets it.
                            if (normalColor == default(Color))
                            {
                                normalColor = CustomStyle.NormalColor;
                            }
                            brush = new SolidBrush(normalColor);
                            break;

                        case EventType.Select:
                            normalColor = CustomStyle.SelectionColor;
                            brush = new SolidBrush(normalColor);
                            break;

                        case EventType.Hover:
                        case EventType.Enter:
                            if (normalColor == default(Color))
                            {
                                normalColor = CustomStyle.NormalColor;
                            }
                            brush = new SolidBrush(CustomStyle.SelectionColor);
                            // Hover and focus entry change the border pen and, in two-segment
                            // mode, swap in fixed segment colors; the brush set just above is
                            // replaced by MouseHoverColor below.
                            myPen = new Pen(CustomStyle.MouseHoverBorderColor);
                            color1 = Color.FromArgb(9, 67, 95);
                            color2 = Color.FromArgb(14, 116, 175);
                            paintArea = new Rectangle(0, 0, this.Width, this.Height);
                            paintArea.Location = new Point(0, 0);
                            brush = new SolidBrush(CustomStyle.MouseHoverColor);
                            this.Cursor = Cursors.Hand;
                            break;

                        case EventType.Click:
                            brush = new SolidBrush(CustomStyle.ClickColor);
                            myPen = new Pen(CustomStyle.ClickBorderColor);
                            paintArea = new Rectangle(0, 0, this.Width, this.Height);
                            paintArea.Location = new Point(0, 0);
                            break;
                        case EventType.Disable:
                            // Disabled paints force white text and a fixed fill and border color,
                            // whatever CustomStyle holds.
                            this.ForeColor = Color.White;
                            brush = new SolidBrush(Color.FromArgb(220, 220, 220));
                            myPen = new Pen(Color.FromArgb(220, 220, 220));
                            break;

                        case EventType.Leave:
                        default:
                            // Leave and any unlisted state reset the cached normalColor to the
                            // style's NormalColor.
                            normalColor = CustomStyle.NormalColor;
                            brush = new SolidBrush(normalColor);
                            break;
                    }

                    if (ShowShadow)
                    {
                        // Shadow mode moves the border shape to (0,1) and the body to (2,1), one
                        // pixel shorter and two narrower: for 100x30 the border is 98x28 at (0,1)
                        // and the body 98x29 at (2,1), so the border shape shows along the left
                        // edge.
                        paintAreaDropShadow.Location = new Point(0, 1);
                        this.DrawRoundedRectangle(pe.Graphics, paintAreaDropShadow,
                             myPen, Color.Transparent);
                        paintArea.Location = new Point(2, 1);
                        paintArea.Height -= 1;
                        paintArea.Width -= 2;
                        this.FillRoundedRectangle(pe.Graphics, paintArea, myPen, brush);

                    }
                    else
                    {
                        // Without a shadow the body covers the full 100x30 area over the 98x28
                        // border shape at (1,1).
                        this.DrawRoundedRectangle(pe.Graphics, paintAreaDropShadow,
                                             myPen, Color.Transparent);
                        this.FillRoundedRectangle(pe.Graphics, paintArea, myPen, brush);
                    }
                    System.Drawing.Rectangle rec = this.ClientRectangle;

                    TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.WordBreak;

                    if (this.TextAlign == ContentAlignment.BottomCenter)
                    {
                        flags |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                    }
                    else if (this.TextAlign == ContentAlignment.MiddleLeft)
                    {
                        flags |= TextFormatFlags.VerticalCenter;
                        // MiddleLeft text starts 10 pixels in and loses those 10 pixels of width;
                        // every alignment other than BottomCenter and MiddleLeft is centered both
                        // ways.
                        rec.X = 10;
                        rec.Width = rec.Width - 10;
                    }
                    else
                    {
                        flags |= TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                    }
                    buttonText = this.Text;
                    System.Drawing.Size ss = TextRenderer.MeasureText(this.Text, this.Font);

                    if (ss.Width > this.ClientRectangle.Width)
                    {
                        // When the full text is wider than the client area and no explicit tooltip
                        // is in use, the full text becomes the tooltip, so a shortened label can
                        // still be read.
                        if (!HasToolTip)
                        {
                            toolTip.SetToolTip(this, this.Text);
                        }
                    }

                    ss = TextRenderer.MeasureText(buttonText, this.Font);

                    if (ss.Width > this.ClientRectangle.Width)
                    {
                        // Drops one trailing character at a time until the text fits, then
                        // replaces its last three characters with an ellipsis, clamped so text of
                        // three characters or fewer becomes just the ellipsis. If "Change
                        // Settings" first fits as "Change Se", the drawn text is "Change" followed
                        // by "...".
                        while (ss.Width > this.ClientRectangle.Width)
                        {
                            buttonText = buttonText.Substring(0, buttonText.Length - 1);
                            ss = TextRenderer.MeasureText(buttonText, this.Font);
                        }
                        buttonText = buttonText.Substring(0, Math.Max(0, buttonText.Length - 3)) + "...";
                    }

                    if (ImageStyle.ShowImage)
                    {
                        // Only MiddleLeft and MiddleRight image alignments draw the image; with any
                        // other ImageAlign and ShowImage true, only the text is drawn.
                        if (this.ImageAlign == ContentAlignment.MiddleLeft)
                        {

                            // The image is placed at the padding's left and top offset and scaled
                            // to ImageSize. The text starts ImageSize.Width plus Padding.Right
                            // from the left and is centered vertically by hand: with a client
                            // height of 30 and a text height of 15, y is 15 - 7 = 8.
                            pe.Graphics.DrawImage(this.Image, ImageStyle.Padding.Left, ImageStyle.Padding.Top, ImageStyle.ImageSize.Width, ImageStyle.ImageSize.Height);
                            System.Windows.Forms.TextRenderer.DrawText(pe.Graphics, buttonText, this.Font, new Point(ImageStyle.ImageSize.Width + ImageStyle.Padding.Right, rec.Height / 2 - ss.Height / 2), this.ForeColor);
                        }
                        else if (this.ImageAlign == ContentAlignment.MiddleRight)
                        {
                            // The image is right-aligned: for a 120-pixel-wide button with
                            // Padding.Right 5 and ImageSize.Width 16, its left edge is at 120 - 21
                            // = 99, while the text keeps the alignment flags and the full
                            // rectangle.
                            pe.Graphics.DrawImage(this.Image, this.Width - (ImageStyle.Padding.Right + ImageStyle.ImageSize.Width), ImageStyle.Padding.Top, ImageStyle.ImageSize.Width, ImageStyle.ImageSize.Height);
                            System.Windows.Forms.TextRenderer.DrawText(pe.Graphics, buttonText, this.Font, rec, this.ForeColor, flags);

                        }
                        else
                        {
                            System.Windows.Forms.TextRenderer.DrawText(pe.Graphics, buttonText, this.Font, rec, this.ForeColor, flags);
                        }
                    }
                    else
                    {
                        System.Windows.Forms.TextRenderer.DrawText(pe.Graphics, buttonText, this.Font, rec, this.ForeColor, flags);
                    }

                    // Both per-paint objects are released and nulled so the next paint starts
                    // afresh.
                    if (myPen != null)
                        myPen.Dispose();

                    if (brush != null)
                        brush.Dispose();

                    myPen = null;
                    brush = null;
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// Override Mouse Enter method.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(EventArgs e)
        {
            try
            {
                base.OnMouseEnter(e);
                // These state overrides only record the state; apart from OnMouseUp and
                // OnEnabledChanged none of them invalidates, so the new state shows on the next
                // repaint.
                enmEventType = EventType.Hover;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Override Mouse leave method.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            try
            {
                base.OnMouseLeave(e);
                // The Enabled check keeps a disabled button in the Disable state; OnMouseUp,
                // OnLeave and OnKeyUp use the same guard, while OnMouseEnter, OnMouseDown,
                // OnEnter, OnGotFocus, OnLostFocus and OnKeyPress set their state unconditionally.
                if (this.Enabled)
                {
                    enmEventType = EventType.Normal;
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Public, so callers can preset the color used by Normal paints; OnPaint caches into it as
        /// described there.
        /// </summary>
        public Color normalColor;
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            try
            {
                base.OnMouseDown(mevent);
                // The click look lasts until OnMouseUp returns the state to Normal and repaints.
                enmEventType = EventType.Click;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Override OnMouse Up method.
        /// </summary>
        /// <param name="mevent"></param>
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            try
            {
                base.OnMouseUp(mevent);
                if (this.Enabled)
                {
                    enmEventType = EventType.Normal;
                }
                // Explicit repaint so the click colors are replaced at once.
                Invalidate();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Override OnEnter method.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnter(EventArgs e)
        {
            try
            {
                base.OnEnter(e);
                enmEventType = EventType.Enter;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Override OnLeave method.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e)
        {
            try
            {
                base.OnLeave(e);
                if (this.Enabled)
                {
                    enmEventType = EventType.Normal;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Override OnEnabledChanged method.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            try
            {
                base.OnEnabledChanged(e);

                if (!this.Enabled)
                {
                    enmEventType = EventType.Disable;
                }
                else
                {
                    enmEventType = EventType.Normal;

                    // Only for these two specific ClickColor values does re-enabling also set a
                    // matching text color; any other style keeps its current ForeColor, including
                    // the white set by a Disable paint.
                    if (CustomStyle.ClickColor == Color.FromArgb(169, 214, 244))
                    {
                        this.ForeColor = Color.FromArgb(0, 113, 188);
                    }
                    else if (CustomStyle.ClickColor == Color.FromArgb(193, 221, 241))
                    {
                        this.ForeColor = Color.FromArgb(64, 89, 106);
                    }
                }
                this.Invalidate();
                // Pumps pending messages so the invalidated button repaints before this handler
                // returns.
                System.Windows.Forms.Application.DoEvents();
            }
            catch
            {

            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Gaining focus shows the selection color, which the paint also writes into
            // normalColor.
            enmEventType = EventType.Select;
        }

        protected override void OnKeyUp(KeyEventArgs kevent)
        {
            base.OnKeyUp(kevent);
            if (this.Enabled)
            {
                enmEventType = EventType.Normal;
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // During paint, Leave differs from Normal only in resetting normalColor to the style's
            // NormalColor.
            enmEventType = EventType.Leave;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // A key press shows the click look until OnKeyUp resets it, if the button is enabled.
            enmEventType = EventType.Click;
        }

        #endregion

        #region Declaration

        /// <summary>
        /// Visual states that OnPaint switches on; Leave shares the default branch.
        /// </summary>
        private enum EventType
        {
            Normal,
            Hover,
            Enter,
            Leave,
            Click,
            Disable,
            Select
        }

        /// <summary>
        /// Button Type.
        /// </summary>
        private EventType enmEventType;


        /// <summary>
        /// Segment colors for the two-segment fill, set during each OnPaint.
        /// </summary>
        private Color color1, color2;

        int borderThicknes = 0;

        #endregion

        #region Initialize Components
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Builds a container-owned tooltip and assigns it to toolTip, replacing whatever instance
        /// the field held.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // CustomButton
            // 
            this.ResumeLayout(false);

        }
        #endregion
    }
}
