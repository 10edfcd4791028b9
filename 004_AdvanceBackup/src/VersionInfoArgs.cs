using System;

namespace AdvanceBackup
{
    /// <summary>
    /// Whether the host shows the panel of versions of the open backup folder.
    /// </summary>
    public class VersionInfoArgs : EventArgs
    {
        public VersionInfoArgs(bool isVisible)
        {
            IsVisible = isVisible;
        }

        public bool IsVisible { get; private set; }
    }
}
