using System;

namespace AdvanceBackup
{
    /// <summary>
    /// The view of the Server tab changed: to a child control (FromHomeScreen true) or back to the
    /// home tiles; HeaderText is the title the host shows.
    /// </summary>
    public class NavigationEventArgs : EventArgs
    {
        public bool FromHomeScreen { get; set; }

        public string HeaderText { get; set; }
    }
}
