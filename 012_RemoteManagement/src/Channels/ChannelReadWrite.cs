using System;
using System.Threading;
using System.Web;
using IDComponent.Connect;
using IDComponent.Utility;
using RemoteManagement.RemoteManageUtil;

namespace RemoteManagement.Channels
{
    /// <summary>
    /// One channel between this machine's profile and one live browser of the web console. Its
    /// name on the notify server is the channel user, the machine UUID, the profile name and the
    /// browser id, followed by a suffix per channel kind. A polling thread long-polls the server
    /// on it until Stop is set; each kind does its own work in PollOnce. The service's channels
    /// of the whole account (propagation) are polled the same way, without a browser id.
    /// </summary>
    public abstract class ChannelReadWrite
    {
        public delegate void WebManageDataReceivedHandler(WebManageDataDetails datadetails);

        /// <summary>
        /// Raised for each request the browser sends on this channel.
        /// </summary>
        public event WebManageDataReceivedHandler DataReceived;

        /// <summary>
        /// Set to true to end the polling thread after its current pass.
        /// </summary>
        public bool Stop { get; set; }

        protected ChannelParams channelParam;
        protected string browserID = string.Empty;
        /// <summary>
        /// The notify server, "ip:port".
        /// </summary>
        protected string serverIPPort;
        protected HttpConnect httpcall;
        protected Util objUtil;

        private const int PollInterval = 1000;

        protected ChannelReadWrite(ChannelParams channelparams, string browserid)
        {
            channelParam = channelparams;
            browserID = browserid;
            serverIPPort = channelparams.ServerIP + ":" + channelparams.PortNo;
            httpcall = new HttpConnect(channelparams.AppPath, channelparams.ExePath);
            objUtil = new Util(channelparams.AppPath, channelparams.ExePath);
        }

        /// <summary>
        /// Starts the polling thread of the channel.
        /// </summary>
        public void StartPollingThread()
        {
            Thread pollThread = new Thread(new ThreadStart(Poll));
            pollThread.IsBackground = true;
            pollThread.Start();
        }

        private void Poll()
        {
            while (!Stop)
            {
                try
                {
                    PollOnce();
                }
                catch (Exception ex)
                {
                    RemoteLog.Write_Trace(GetType().Name + " " + browserID + ": " + ex.Message);
                }
                Thread.Sleep(PollInterval);
            }
        }

        /// <summary>
        /// One pass of the polling thread.
        /// </summary>
        protected abstract void PollOnce();

        /// <summary>
        /// The name of this browser's channel of one kind, e.g. "u1" + "M1" + "Work" + "b7" + "_request".
        /// </summary>
        protected string ChannelName(string suffix)
        {
            return channelParam.UsernameforChannel + channelParam.SytemUUID + channelParam.ProfileName + browserID + suffix;
        }

        /// <summary>
        /// Waits on a channel for the next item (a sub or websock call) and returns its decrypted
        /// content, or an empty string when nothing came or the call failed.
        /// </summary>
        protected string Read(string[] command, string oldcommand, string channelname)
        {
            string outdata = string.Empty;
            if (RemoteUtil.RunOldAPI)
            {
                httpcall.HttpWebManagePost(serverIPPort, "/" + oldcommand,
                                           "?" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(channelname) + "&seq=1&st=" + channelParam.TokenServerTime.Token,
                                           objUtil.GetProxyStatus(),
                                           RemoteUtil.UseHttps ? "POST" : "GET",
                                           out outdata);
            }
            else
            {
                httpcall.HttpWebManagePost(serverIPPort, "/" + WebManageConstants.ENTRYPOINT +
                                           "?" + WebManageConstants.API_ID + "=" + RemoteUtil.GetAPICommand(command) + "&" + WebManageConstants.CNAME + "=" + Util.EncryptContent(channelname) + "&" +
                                           WebManageConstants.SEQ + "=1&" + WebManageConstants.CON + "=1&" + WebManageConstants.ST + "=" + channelParam.TokenServerTime.Token,
                                           string.Empty,
                                           objUtil.GetProxyStatus(),
                                           "GET",
                                           out outdata);
            }
            string type = Util.GetJsonAttribValue(WebManageConstants.TYPE, outdata);
            if (string.IsNullOrEmpty(type) || type == WebManageConstants.NOOP || type == WebManageConstants.USER_AUTHENTICATION_FAILED)
            {
                return string.Empty;
            }
            return Util.DecryptContent(Util.GetJsonAttribValue(WebManageConstants.CONTENT, outdata));
        }

        /// <summary>
        /// Sends one encrypted item on a channel (a push or websockr call).
        /// </summary>
        protected void Write(string[] command, string oldcommand, string channelname, string content)
        {
            string outdata = string.Empty;
            if (RemoteUtil.RunOldAPI)
            {
                httpcall.HttpWebManagePost(serverIPPort, "/" + oldcommand,
                                           "?" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(channelname) + "&" +
                                           WebManageConstants.CONTENT + "=" + Util.EncryptContent(content) + "&st=" + channelParam.TokenServerTime.Token,
                                           objUtil.GetProxyStatus(),
                                           RemoteUtil.UseHttps ? "POST" : "GET",
                                           out outdata);
            }
            else
            {
                httpcall.HttpWebManagePost(serverIPPort, "/" + WebManageConstants.ENTRYPOINT +
                                           "?" + WebManageConstants.API_ID + "=" + RemoteUtil.GetAPICommand(command) + "&" + WebManageConstants.CNAME + "=" + Util.EncryptContent(channelname) + "&" +
                                           WebManageConstants.CONTENT + "=" + Util.EncryptContent(content) + "&" +
                                           WebManageConstants.CON + "=1&" + WebManageConstants.ST + "=" + channelParam.TokenServerTime.Token,
                                           string.Empty,
                                           objUtil.GetProxyStatus(),
                                           "GET",
                                           out outdata);
            }
        }

        /// <summary>
        /// Hands a request of the browser to the subscribers of DataReceived.
        /// </summary>
        protected void OnDataReceived(ChannelType datatype, string data)
        {
            if (DataReceived != null)
            {
                WebManageDataDetails datadetail = new WebManageDataDetails();
                datadetail.DataType = datatype;
                datadetail.Username = channelParam.Username;
                datadetail.ProfileName = channelParam.ProfileName;
                datadetail.Data = data;
                DataReceived(datadetail);
            }
        }
    }
}
