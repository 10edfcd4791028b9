using RemoteManagement.RemoteManageUtil;

namespace RemoteManagement.Channels
{
    /// <summary>
    /// Answers one browser's questions (folder trees, logs, restores): waits for a request on
    /// the browser's "_websock" channel, asks the WebsockRequestReceived handler for the answer
    /// and sends it back on the same channel, an empty answer too.
    /// </summary>
    public class WebsockChannel : ChannelReadWrite
    {
        public delegate string WebManageWebsockHandler(string requestcontent);

        /// <summary>
        /// Raised for each request; the returned text is the answer sent to the browser.
        /// </summary>
        public event WebManageWebsockHandler WebsockRequestReceived;

        public WebsockChannel(ChannelParams channelparams, string browserid)
            : base(channelparams, browserid)
        {
        }

        protected override void PollOnce()
        {
            string request = Read(WebManageConstants.WEBSOCK, WebManageConstants.OLDWEBSOCK, ChannelName("_websock"));
            if (string.IsNullOrEmpty(request) || Stop)
            {
                return;
            }
            string response = string.Empty;
            if (WebsockRequestReceived != null)
            {
                response = WebsockRequestReceived(request);
            }
            Write(WebManageConstants.WEBSOCKR, WebManageConstants.OLDWEBSOCKR, ChannelName("_websock"), response ?? string.Empty);
        }
    }
}
