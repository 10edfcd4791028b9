using System.Drawing;
using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// ImageSize and Padding are in pixels and are used directly to place the image; the button's
    /// Image must be set whenever ShowImage is true.
    /// </summary>
    public class ImageButtonStyle
    {
        /// <summary>
        /// Get or Set Cutsom Button Show Image. True &amp; Flase.
        /// </summary>
        public bool ShowImage { get; set; }

        /// <summary>
        /// Get or Set Image Size.
        /// </summary>
        public Size ImageSize { get; set; }

        /// <summary>
        /// Padding Property
        /// </summary>
        public Padding Padding { get; set; }       
    }
}
