using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// Base of the application's borderless dialogs: without a window border the form's corners
    /// are cut round, and the region follows the form's size.
    /// </summary>
    public class RoundEdgedForm : Form
    {
        /// <summary>
        /// Diameter of the arc at each corner.
        /// </summary>
        private const int CornerDiameter = 10;

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            SetRoundRegion();
        }

        protected override void OnShown(EventArgs e)
        {
            SetRoundRegion();
            base.OnShown(e);
        }

        private void SetRoundRegion()
        {
            if (FormBorderStyle != FormBorderStyle.None || Width <= CornerDiameter || Height <= CornerDiameter)
            {
                Region = null;
                return;
            }
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddArc(0, 0, CornerDiameter, CornerDiameter, 180, 90);
                path.AddArc(Width - CornerDiameter, 0, CornerDiameter, CornerDiameter, 270, 90);
                path.AddArc(Width - CornerDiameter, Height - CornerDiameter, CornerDiameter, CornerDiameter, 0, 90);
                path.AddArc(0, Height - CornerDiameter, CornerDiameter, CornerDiameter, 90, 90);
                path.CloseFigure();
                Region = new Region(path);
            }
        }
    }
}
