/*
 * Border settings for a custom data grid: whether to draw a border, its thickness on each side,
 * and its colour.
 */
using System.Drawing;
using System.Windows.Forms;

namespace UserControls
{
    public class CustomDataGridBorderStyle
    {
        /// <summary>
        /// Starts with zero thickness on every side and a transparent colour, while ShowBorder
        /// keeps its default of false.
        /// </summary>
        public CustomDataGridBorderStyle()
        {
            this.BorderThickness = new Padding();
            this.BorderBrush = Color.Transparent;
        }

        public bool ShowBorder
        {
            get;
            set;
        }

        public Padding BorderThickness
        {
            get;
            set;
        }

        public Color BorderBrush
        {
            get;
            set;
        }
    }
}
