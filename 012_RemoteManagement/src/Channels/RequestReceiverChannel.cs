using IDComponent.Utility;
using RemoteManagement.RemoteManageUtil;

namespace RemoteManagement.Channels
{
    /// <summary>
    /// Receives what one browser asks of this profile: schedules, backup sets, settings, backup
    /// start/stop, status, set names, archive cleanup. Each request on the browser's "_request"
    /// channel names its kind in a channel attribute (channel="scheduler", a ChannelType
    /// name); the request is handed on as data of that type, without the attribute.
    /// </summary>
    public class RequestReceiverChannel : ChannelReadWrite
    {
        public RequestReceiverChannel(ChannelParams channelparams, string browserid)
            : base(channelparams, browserid)
        {
        }

        protected override void PollOnce()
        {
            string request = Read(WebManageConstants.SUB, WebManageConstants.OLDSUB, ChannelName("_request"));
            if (string.IsNullOrEmpty(request) || Stop)
            {
                return;
            }
            // An unknown or missing kind throws here; the polling loop logs it and goes on.
            string channel = Util.GetAttributeValue(WebManageConstants.CHANNEL + "=\"", request);
            ChannelType datatype = RemoteUtil.GetChannelType(channel);
            OnDataReceived(datatype, request.Replace(" " + WebManageConstants.CHANNEL + "=\"" + channel + "\"", string.Empty));
        }
    }
}
