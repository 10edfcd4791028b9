using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// A list view drawn through a back buffer, so that it does not flicker while its items
    /// change.
    /// </summary>
    public class BufferdListView : ListView
    {
        public BufferdListView()
        {
            this.DoubleBuffered = true;
        }
    }
}
