using System;
using System.Threading;
using System.Web;
using IDComponent.Connect;
using IDComponent.Utility;
using RemoteManagement.RemoteManageUtil;

namespace BrimeRel.RemoteManage
{
    /// <summary>
    /// Listens on a user's "_prop_serv" channel while a browser of that user is connected, and
    /// hands every change the web console propagates (schedules, sets, settings) to the handler.
    /// </summary>
    class PropagationChannel
    {
        public delegate void PropagationDataReceivedHandler(string username, string data, bool forceupdate);
        public event PropagationDataReceivedHandler PropagationDataReceived;

        /// <summary>
        /// Set to true to end the polling thread after its current pass.
        /// </summary>
        public bool Stop { get; set; }

        private const int PollInterval = 5000;
        private string username = string.Empty;
        private string usernameforchannel = string.Empty;
        private HttpConnect httpcall;
        private Util objUtil;

        public PropagationChannel(string username, string usernameforchannel, string apppath, string exepath)
        {
            this.username = username;
            this.usernameforchannel = usernameforchannel;
            httpcall = new HttpConnect(apppath, exepath);
            objUtil = new Util(apppath, exepath);
        }

        /// <summary>
        /// Starts polling the channel on the notify server "ip:port" with the given token clock.
        /// </summary>
        public void StartPollingThread(string serverIPPort, ServerTime servertoken)
        {
            Thread pollThread = new Thread(() => Poll(serverIPPort, servertoken));
            pollThread.IsBackground = true;
            pollThread.Start();
        }

        private void Poll(string serverIPPort, ServerTime servertoken)
        {
            while (!Stop)
            {
                try
                {
                    string data = ReadChannel(httpcall, objUtil, serverIPPort, usernameforchannel + "_prop_serv", servertoken);
                    if (!string.IsNullOrEmpty(data) && !Stop && PropagationDataReceived != null)
                    {
                        PropagationDataReceived(username, data, false);
                    }
                }
                catch (Exception ex)
                {
                    RemoteLog.Write_Trace("PropagationChannel.Poll: " + ex.Message);
                }
                Thread.Sleep(PollInterval);
            }
        }

        /// <summary>
        /// One subscribe call on a channel; returns the decrypted content, or an empty string when
        /// nothing is pending or the call fails.
        /// </summary>
        internal static string ReadChannel(HttpConnect httpcall, Util objUtil, string serverIPPort, string channelname, ServerTime servertoken)
        {
            string outdata = string.Empty;
            if (RemoteUtil.RunOldAPI)
            {
                httpcall.HttpWebManagePost(serverIPPort, "/" + WebManageConstants.OLDSUB,
                                           "?" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(channelname) + "&seq=1&st=" + servertoken.Token,
                                           objUtil.GetProxyStatus(),
                                           RemoteUtil.UseHttps ? "POST" : "GET",
                                           out outdata);
            }
            else
            {
                httpcall.HttpWebManagePost(serverIPPort, "/" + WebManageConstants.ENTRYPOINT +
                                           "?" + WebManageConstants.API_ID + "=" + RemoteUtil.GetAPICommand(WebManageConstants.SUB) + "&" + WebManageConstants.CNAME + "=" + Util.EncryptContent(channelname) + "&" +
                                           WebManageConstants.SEQ + "=1&" + WebManageConstants.CON + "=1&" + WebManageConstants.ST + "=" + servertoken.Token,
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
        /// One push of an item to a channel; returns the server's reply.
        /// </summary>
        internal static string WriteChannel(HttpConnect httpcall, Util objUtil, string serverIPPort, string channelname, string content, ServerTime servertoken)
        {
            string outdata = string.Empty;
            if (RemoteUtil.RunOldAPI)
            {
                httpcall.HttpWebManagePost(serverIPPort, "/" + WebManageConstants.OLDPUSH,
                                           "?" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(channelname) + "&" +
                                           WebManageConstants.CONTENT + "=" + Util.EncryptContent(content) + "&st=" + servertoken.Token,
                                           objUtil.GetProxyStatus(),
                                           RemoteUtil.UseHttps ? "POST" : "GET",
                                           out outdata);
            }
            else
            {
                httpcall.HttpWebManagePost(serverIPPort, "/" + WebManageConstants.ENTRYPOINT +
                                           "?" + WebManageConstants.API_ID + "=" + RemoteUtil.GetAPICommand(WebManageConstants.PUSH) + "&" + WebManageConstants.CNAME + "=" + Util.EncryptContent(channelname) + "&" +
                                           WebManageConstants.CONTENT + "=" + Util.EncryptContent(content) + "&" +
                                           WebManageConstants.CON + "=1&" + WebManageConstants.ST + "=" + servertoken.Token,
                                           string.Empty,
                                           objUtil.GetProxyStatus(),
                                           "GET",
                                           out outdata);
            }
            return outdata;
        }
    }
}
