using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// A flow layout panel drawn through a back buffer, so that it does not flicker while it is
    /// redrawn.
    /// </summary>
    public class BufferedFlowLayoutPanel : FlowLayoutPanel
    {
        public BufferedFlowLayoutPanel()
        {
            this.DoubleBuffered = true;
        }
    }
}
