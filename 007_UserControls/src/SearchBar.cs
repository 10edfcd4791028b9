/*
 * Draws a pill-shaped frame around a borderless text box and passes the box's key presses on to
 * subscribers. The constructor builds the text box and hooks resize and paint handlers. Each
 * resize re-places the text box and repaints, so the box and the frame stay aligned. The frame is
 * filled with the text box's own back colour, so the two look like one control.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// The search box of the main window: a text box in a rounded frame. Key presses in the text
    /// box are handed on as txt_KeyPress.
    /// </summary>
    public class SearchBar : UserControl
    {
        public TextBox m_RoundTextbox;

        public event KeyPressEventHandler txt_KeyPress;

        public SearchBar()
        {
            this.m_RoundTextbox = new TextBox();
            this.SuspendLayout();
            this.m_RoundTextbox.BorderStyle = BorderStyle.None;
            this.m_RoundTextbox.Name = "m_RoundTextbox";
            // With no subscriber the handler does nothing. The sender passed on is the text box,
            // not the SearchBar.
            this.m_RoundTextbox.KeyPress += new KeyPressEventHandler(this.m_RoundTextbox_KeyPress);
            this.Controls.Add(this.m_RoundTextbox);
            this.DoubleBuffered = true;
            this.Name = "SearchBar";
            this.Size = new Size(200, 27);
            this.Resize += new EventHandler(this.SearchBar_Resize);
            this.Paint += new PaintEventHandler(this.SearchBar_Paint);
            this.ResumeLayout(false);
            // The initial size is set before the Resize handler is hooked, so the text box is
            // placed once here.
            this.PlaceTextBox();
        }

        public string SearchText
        {
            get
            {
                return this.m_RoundTextbox.Text;
            }
            set
            {
                this.m_RoundTextbox.Text = value;
            }
        }

        private void m_RoundTextbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (txt_KeyPress != null)
            {
                txt_KeyPress(sender, e);
            }
        }

        private void SearchBar_Resize(object sender, EventArgs e)
        {
            this.PlaceTextBox();
            this.Invalidate();
        }

        /// <summary>
        /// Centres the text box in the frame, clear of the rounded ends.
        /// </summary>
        private void PlaceTextBox()
        {
            // Half the height is the radius of the rounded ends. At 200 by 27 this gives an inset
            // of 13 and a width of 174. A bar narrower than its height still gets a width of 10.
            int inset = this.Height / 2;
            this.m_RoundTextbox.Width = Math.Max(10, this.Width - 2 * inset);
            this.m_RoundTextbox.Location = new Point(inset, Math.Max(0, (this.Height - this.m_RoundTextbox.Height) / 2));
        }

        private void SearchBar_Paint(object sender, PaintEventArgs e)
        {
            // Height minus one makes the end circles span the full frame.
            int diameter = Math.Max(2, this.Height - 1);
            Rectangle bounds = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            using (GraphicsPath path = new GraphicsPath())
            {
                // This arc sweeps 180 degrees from the bottom round the left to the top. The next
                // arc mirrors it on the right, and the path joins the two with straight edges.
                path.AddArc(bounds.X, bounds.Y, diameter, diameter, 90, 180);
                path.AddArc(bounds.Right - diameter, bounds.Y, diameter, diameter, 270, 180);
                path.CloseFigure();
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                using (Brush back = new SolidBrush(this.m_RoundTextbox.BackColor))
                {
                    e.Graphics.FillPath(back, path);
                }
                using (Pen border = new Pen(Color.FromArgb(190, 198, 206)))
                {
                    e.Graphics.DrawPath(border, path);
                }
            }
        }
    }
}
