using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// A panel drawn through a back buffer, so that it does not flicker while it is redrawn.
    /// </summary>
    public class BufferedPanel : Panel
    {
        public BufferedPanel()
        {
            this.DoubleBuffered = true;
        }
    }
}
