using System;
using System.Web;
using IDComponent.Connect;
using IDComponent.Utility;
using RemoteManagement.RemoteManageUtil;

namespace RemoteManagement.Channels
{
    /// <summary>
    /// The server storage of the web console: one value per key (backup sets, schedules,
    /// settings, status, logs of a machine profile), kept on the notify server so the console
    /// can show it while the machine is offline. A write replaces the stored value (ps=2); a
    /// read returns it without taking it off (ps=1). One instance serves every profile.
    /// </summary>
    public class PersistentStorageReadWrite
    {
        private static PersistentStorageReadWrite instance = null;
        private static object instanceLock = new object();
        private HttpConnect httpcall;
        private Util objUtil;

        private PersistentStorageReadWrite()
        {
            string apppath = Util.GetLocalPath();
            string exepath = AppDomain.CurrentDomain.BaseDirectory;
            httpcall = new HttpConnect(apppath, exepath);
            objUtil = new Util(apppath, exepath);
        }

        /// <summary>
        /// The one instance of the process.
        /// </summary>
        public static PersistentStorageReadWrite Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new PersistentStorageReadWrite();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Stores a value (backup set, schedule, settings, status, set names, cleanup) under a key.
        /// </summary>
        public void Write(string serverIP, string portNo, string key, string data, string token)
        {
            Store(serverIP, portNo, key, data, token);
        }

        /// <summary>
        /// Stores the latest log lines under a key.
        /// </summary>
        public void WriteLog(string serverIP, string portNo, string key, string data, string token)
        {
            Store(serverIP, portNo, key, data, token);
        }

        /// <summary>
        /// Stores the remote-management start/stop status under the "_accstatus" key that
        /// ConnectedChannels reads back.
        /// </summary>
        public void WriteRemoteManageStatus(string serverIP, string portNo, string key, string data, string token)
        {
            Store(serverIP, portNo, key, data, token);
        }

        /// <summary>
        /// Reads the value stored under a key; an empty string when none is stored or the call fails.
        /// </summary>
        public string Read(string serverIP, string portNo, string key, string token)
        {
            string outdata = string.Empty;
            if (RemoteUtil.RunOldAPI)
            {
                httpcall.HttpWebManagePost(serverIP + ":" + portNo, "/" + WebManageConstants.OLDSUB,
                                           "?" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(key) + "&seq=1&ps=1&st=" + token,
                                           objUtil.GetProxyStatus(),
                                           RemoteUtil.UseHttps ? "POST" : "GET",
                                           out outdata);
            }
            else
            {
                httpcall.HttpWebManagePost(serverIP + ":" + portNo, "/" + WebManageConstants.ENTRYPOINT +
                                           "?" + WebManageConstants.API_ID + "=" + RemoteUtil.GetAPICommand(WebManageConstants.SUB) + "&" + WebManageConstants.CNAME + "=" + Util.EncryptContent(key) + "&" +
                                           WebManageConstants.SEQ + "=1&" + WebManageConstants.PS + "=1&" +
                                           WebManageConstants.CON + "=1&" + WebManageConstants.ST + "=" + token,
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

        private void Store(string serverIP, string portNo, string key, string data, string token)
        {
            string outdata = string.Empty;
            if (RemoteUtil.RunOldAPI)
            {
                httpcall.HttpWebManagePost(serverIP + ":" + portNo, "/" + WebManageConstants.OLDPUSH,
                                           "?" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(key) + "&" +
                                           WebManageConstants.CONTENT + "=" + Util.EncryptContent(data) + "&ps=2&st=" + token,
                                           objUtil.GetProxyStatus(),
                                           RemoteUtil.UseHttps ? "POST" : "GET",
                                           out outdata);
            }
            else
            {
                httpcall.HttpWebManagePost(serverIP + ":" + portNo, "/" + WebManageConstants.ENTRYPOINT +
                                           "?" + WebManageConstants.API_ID + "=" + RemoteUtil.GetAPICommand(WebManageConstants.PUSH) + "&" + WebManageConstants.CNAME + "=" + Util.EncryptContent(key) + "&" +
                                           WebManageConstants.CONTENT + "=" + Util.EncryptContent(data) + "&" + WebManageConstants.PS + "=2&" +
                                           WebManageConstants.CON + "=1&" + WebManageConstants.ST + "=" + token,
                                           string.Empty,
                                           objUtil.GetProxyStatus(),
                                           "GET",
                                           out outdata);
            }
        }
    }
}
