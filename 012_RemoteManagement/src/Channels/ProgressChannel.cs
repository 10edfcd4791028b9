using System.Threading;
using RemoteManagement.RemoteManageUtil;

namespace RemoteManagement.Channels
{
    /// <summary>
    /// Carries the live progress of this profile's backups and restores to one browser. The
    /// latest progress item is set in CurrentProgressStatus; the polling thread pushes it on the
    /// browser's "_progress" channel once, so an item set between two passes replaces the one
    /// before it.
    /// </summary>
    public class ProgressChannel : ChannelReadWrite
    {
        private string currentProgressStatus;

        public ProgressChannel(ChannelParams channelparams, string browserid)
            : base(channelparams, browserid)
        {
        }

        /// <summary>
        /// Gets or sets the latest progress item, waiting to be pushed.
        /// </summary>
        public string CurrentProgressStatus
        {
            get { return currentProgressStatus; }
            set { currentProgressStatus = value; }
        }

        protected override void PollOnce()
        {
            string status = Interlocked.Exchange(ref currentProgressStatus, null);
            if (!string.IsNullOrEmpty(status))
            {
                Write(WebManageConstants.PUSH, WebManageConstants.OLDPUSH, ChannelName("_progress"), status);
            }
        }
    }
}
