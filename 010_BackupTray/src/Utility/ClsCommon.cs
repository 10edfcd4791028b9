using System;
using IDComponent.Utility;

namespace BackupTray
{
    /// <summary>
    /// Settings the tray takes over from the system.
    /// </summary>
    public static class ClsCommon
    {
        private const string InternetSettingsKey = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";

        /// <summary>
        /// Reads the proxy the browser uses (Internet Settings of the current user). The value is
        /// either "host:port" or per protocol ("http=host:port;https=..."), where the http entry is
        /// taken. Returns false when no proxy is turned on or none is set.
        /// </summary>
        public static bool GetProxyFromIE(ref string strProxyServer, ref string strProxyPort)
        {
            try
            {
                object enabled = Util.ReadFromRegistry("HKEY_CURRENT_USER", InternetSettingsKey, "ProxyEnable");
                string proxy = Convert.ToString(Util.ReadFromRegistry("HKEY_CURRENT_USER", InternetSettingsKey, "ProxyServer"));
                if (enabled == null || Convert.ToString(enabled) != "1" || string.IsNullOrEmpty(proxy))
                {
                    return false;
                }
                string entry = proxy;
                foreach (string part in proxy.Split(';'))
                {
                    if (part.StartsWith("http=", StringComparison.OrdinalIgnoreCase))
                    {
                        entry = part.Substring("http=".Length);
                    }
                }
                int colon = entry.LastIndexOf(':');
                if (colon > 0)
                {
                    strProxyServer = entry.Substring(0, colon);
                    strProxyPort = entry.Substring(colon + 1);
                }
                else
                {
                    strProxyServer = entry;
                    strProxyPort = string.Empty;
                }
                return strProxyServer.Trim().Length > 0;
            }
            catch
            {
                return false;
            }
        }
    }
}
