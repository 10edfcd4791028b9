using RemoteManagement.Channels;
using RemoteManagement.RemoteManageUtil;

namespace BrimeRel.RemoteManage
{
    /// <summary>
    /// Listens on a user's "_prop_serv" channel while a browser of that user is connected, and
    /// hands every change the web console propagates (schedules, sets, settings) to the handler.
    /// </summary>
    class PropagationChannel : ChannelReadWrite
    {
        public delegate void PropagationDataReceivedHandler(string username, string data, bool forceupdate);
        public event PropagationDataReceivedHandler PropagationDataReceived;

        public PropagationChannel(string username, string usernameforchannel, string apppath, string exepath)
            : base(new ChannelParams { Username = username, UsernameforChannel = usernameforchannel, AppPath = apppath, ExePath = exepath }, string.Empty)
        {
        }

        /// <summary>
        /// Starts polling the channel on the notify server "ip:port" with the given token clock.
        /// </summary>
        public void StartPollingThread(string serverIPPort, ServerTime servertoken)
        {
            this.serverIPPort = serverIPPort;
            channelParam.TokenServerTime = servertoken;
            StartPollingThread();
        }

        protected override void PollOnce()
        {
            string data = Read(WebManageConstants.SUB, WebManageConstants.OLDSUB, channelParam.UsernameforChannel + "_prop_serv");
            if (!string.IsNullOrEmpty(data) && !Stop && PropagationDataReceived != null)
            {
                PropagationDataReceived(channelParam.Username, data, false);
            }
        }
    }
}
