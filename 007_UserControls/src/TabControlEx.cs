using System;
using System.Drawing;
using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// A tab control that draws its own tab headers: each header shows its page's text in
    /// HeaderFont, placed by HeaderAlignment, the selected one highlighted in the colours of the
    /// control type.
    /// </summary>
    public class TabControlEx : TabControl
    {
        /// <summary>
        /// The kinds of account the main tabs are shown for.
        /// </summary>
        public enum MAINTABCONTROL
        {
            DEFAULT,
            SERVER_USER
        }

        private MAINTABCONTROL controlType = MAINTABCONTROL.DEFAULT;
        private int headerHeight;

        public TabControlEx()
        {
            this.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.HeaderFont = this.Font;
            this.HeaderAlignment = ContentAlignment.MiddleCenter;
            this.DrawItem += new DrawItemEventHandler(TabControlEx_DrawItem);
        }

        public ContentAlignment HeaderAlignment { get; set; }

        public Font HeaderFont { get; set; }

        /// <summary>
        /// Height of each header; 0 keeps the height of ItemSize.
        /// </summary>
        public int HeaderHeight
        {
            get
            {
                return headerHeight;
            }
            set
            {
                headerHeight = value;
                if (value > 0)
                {
                    this.ItemSize = (this.Alignment == TabAlignment.Left || this.Alignment == TabAlignment.Right)
                        ? new Size(value, this.ItemSize.Height)
                        : new Size(this.ItemSize.Width, value);
                }
            }
        }

        /// <summary>
        /// Width of the header strip: the long side of ItemSize for headers on the left or right.
        /// </summary>
        public int HeaderWidth
        {
            get
            {
                return (this.Alignment == TabAlignment.Left || this.Alignment == TabAlignment.Right) ? this.ItemSize.Height : this.ItemSize.Width;
            }
        }

        /// <summary>
        /// Bounds of the last tab's header, or empty without tabs.
        /// </summary>
        public Rectangle LastTabBounds
        {
            get
            {
                return this.TabCount > 0 ? this.GetTabRect(this.TabCount - 1) : Rectangle.Empty;
            }
        }

        public void SetControlType(MAINTABCONTROL type)
        {
            controlType = type;
            this.Invalidate();
        }

        /// <summary>
        /// Takes the control type as its number, as the resource data holds it.
        /// </summary>
        public void SetControlType(int type)
        {
            SetControlType((MAINTABCONTROL)type);
        }

        private void TabControlEx_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                Rectangle bounds = this.GetTabRect(e.Index);
                bool selected = e.Index == this.SelectedIndex;
                Color selectedColor = controlType == MAINTABCONTROL.SERVER_USER ? Color.FromArgb(0, 73, 122) : Color.FromArgb(0, 113, 188);
                using (Brush back = new SolidBrush(selected ? selectedColor : Color.FromArgb(238, 243, 248)))
                {
                    e.Graphics.FillRectangle(back, bounds);
                }
                TextRenderer.DrawText(e.Graphics, this.TabPages[e.Index].Text, this.HeaderFont ?? this.Font, Rectangle.Inflate(bounds, -8, 0),
                    selected ? Color.White : Color.FromArgb(0, 113, 188), GetTextFlags(this.HeaderAlignment));
            }
            catch (Exception)
            {
            }
        }

        private static TextFormatFlags GetTextFlags(ContentAlignment alignment)
        {
            TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    flags |= TextFormatFlags.Left;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Right;
                    break;
                default:
                    flags |= TextFormatFlags.HorizontalCenter;
                    break;
            }
            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    flags |= TextFormatFlags.Top;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Bottom;
                    break;
                default:
                    flags |= TextFormatFlags.VerticalCenter;
                    break;
            }
            return flags;
        }
    }
}
