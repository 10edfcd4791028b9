namespace IDComponent.Wifi
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Net.NetworkInformation;
    using NetworkResourceEnumerator;

    /// <summary>The wireless network this machine is on, and the storage device behind it.</summary>
    public class WifiDetails
    {
        public string SSID { get; set; }
        public string GatewayIP { get; set; }
        /// <summary>Shares the device offers.</summary>
        public List<string> SharedFolders { get; set; }
    }

    /// <summary>A wireless network in reach.</summary>
    public class WifiSSIDDetails
    {
        public string SSID { get; set; }
        public string MACID { get; set; }
        public bool IsSecurityEnabled { get; set; }
    }

    /// <summary>
    /// Finds the wireless network and its storage device through the system's wireless tool
    /// (netsh wlan) and reaches the device's shares through <see cref="NetResourceEnum"/>.
    /// </summary>
    public class WifiManager
    {
        private static readonly WifiManager m_Instance = new WifiManager();

        public static WifiManager Instance
        {
            get { return m_Instance; }
        }

        /// <summary>The connected wireless network with its gateway, or null when not on one.</summary>
        public WifiDetails GetConnectedWifiDetails()
        {
            string ssid = ReadValues(RunNetshCommand("wlan show interfaces"), "SSID").FirstOrDefault();
            if (string.IsNullOrEmpty(ssid))
            {
                return null;
            }
            WifiDetails details = new WifiDetails { SSID = ssid, SharedFolders = new List<string>() };
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 && nic.OperationalStatus == OperationalStatus.Up)
                {
                    GatewayIPAddressInformation gateway = nic.GetIPProperties().GatewayAddresses.FirstOrDefault();
                    if (gateway != null)
                    {
                        details.GatewayIP = gateway.Address.ToString();
                    }
                }
            }
            if (!string.IsNullOrEmpty(details.GatewayIP))
            {
                details.SharedFolders = NetResourceEnum.GetShares(@"\\" + details.GatewayIP);
            }
            return details;
        }

        /// <summary>Wireless networks in reach, by SSID.</summary>
        public Dictionary<string, WifiSSIDDetails> GetSSIDWithMacID()
        {
            Dictionary<string, WifiSSIDDetails> networks = new Dictionary<string, WifiSSIDDetails>();
            WifiSSIDDetails current = null;
            foreach (string line in RunNetshCommand("wlan show networks mode=bssid").Split('\n'))
            {
                string[] pair = line.Split(new[] { ':' }, 2);
                if (pair.Length < 2)
                {
                    continue;
                }
                string key = pair[0].Trim();
                string value = pair[1].Trim();
                if (key.StartsWith("SSID", StringComparison.OrdinalIgnoreCase))
                {
                    current = new WifiSSIDDetails { SSID = value };
                    if (value.Length > 0 && !networks.ContainsKey(value))
                    {
                        networks.Add(value, current);
                    }
                }
                else if (current != null && key.StartsWith("Authentication", StringComparison.OrdinalIgnoreCase))
                {
                    current.IsSecurityEnabled = !value.Equals("Open", StringComparison.OrdinalIgnoreCase);
                }
                else if (current != null && key.StartsWith("BSSID", StringComparison.OrdinalIgnoreCase) && string.IsNullOrEmpty(current.MACID))
                {
                    current.MACID = value;
                }
            }
            return networks;
        }

        /// <summary>Joins the wireless network that has a stored profile: Connected, or Failed.</summary>
        public ConnectionStatus ConnectToWifiDevice(string sSSID)
        {
            return RunNetshCommand("wlan connect name=\"" + sSSID + "\"").IndexOf("success", StringComparison.OrdinalIgnoreCase) >= 0 ? ConnectionStatus.Connected : ConnectionStatus.Failed;
        }

        /// <summary>Signs in to the device at <paramref name="sPath"/> ("\\host") and lists its shares.</summary>
        public ConnectionStatus AuthenicateWifiDevice(string sPath, string sUserName, string sPassword, out List<string> sharedFolders)
        {
            sharedFolders = new List<string>();
            string host = sPath.TrimEnd('\\');
            ConnectionStatus status = NetResourceEnum.Connect(null, host + @"\IPC$", sUserName, sPassword);
            if (status == ConnectionStatus.AuthenticationFailedWithBadCredentials && string.IsNullOrEmpty(sUserName))
            {
                status = ConnectionStatus.AuthenticationFailedWithCredentials;
            }
            if (status == ConnectionStatus.Success || status == ConnectionStatus.AlreadyMapped)
            {
                sharedFolders = NetResourceEnum.GetShares(host);
                return ConnectionStatus.AuthenticationPassed;
            }
            return status;
        }

        /// <summary>Maps the device share <paramref name="sRemotePath"/> to the drive <paramref name="sLocalName"/>.</summary>
        public ConnectionStatus MountWifiDevice(string sLocalName, string sRemotePath, string sUserName, string sPassword)
        {
            ConnectionStatus status = NetResourceEnum.Connect(sLocalName, sRemotePath, sUserName, sPassword);
            return status == ConnectionStatus.Success ? ConnectionStatus.Connected : status;
        }

        private static IEnumerable<string> ReadValues(string sOutput, string sKey)
        {
            foreach (string line in sOutput.Split('\n'))
            {
                string[] pair = line.Split(new[] { ':' }, 2);
                if (pair.Length == 2 && pair[0].Trim().Equals(sKey, StringComparison.OrdinalIgnoreCase))
                {
                    yield return pair[1].Trim();
                }
            }
        }

        /// <summary>Runs the wireless tool; returns its output, or "" where there is none.</summary>
        private static string RunNetshCommand(string sArguments)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("netsh", sArguments) { UseShellExecute = false, CreateNoWindow = true, RedirectStandardOutput = true };
                using (Process netsh = Process.Start(info))
                {
                    string output = netsh.StandardOutput.ReadToEnd();
                    netsh.WaitForExit();
                    return output;
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }

    /// <summary>Signs the login screen in to a wireless storage device and its network.</summary>
    public class WifiPassThrough
    {
        public WifiPassThrough(string sExePath, string sAppPath)
        {
        }

        /// <summary>True when the connected network's device accepts the credentials.</summary>
        public bool AuthenticateWifiDevice(string sUserName, string sPassword)
        {
            WifiDetails details = WifiManager.Instance.GetConnectedWifiDetails();
            if (details == null || string.IsNullOrEmpty(details.GatewayIP))
            {
                return false;
            }
            List<string> shares;
            return WifiManager.Instance.AuthenicateWifiDevice(@"\\" + details.GatewayIP, sUserName, sPassword, out shares) == ConnectionStatus.AuthenticationPassed;
        }

        /// <summary>
        /// Checks the network key (a secured network needs 8 to 63 characters): the local IP of
        /// the device the machine is on when the network is in reach and the key fits, else "".
        /// </summary>
        public string AuthenticateWifiNetwork(string sSSID, string sMacId, string sPassword)
        {
            WifiSSIDDetails network;
            if (!WifiManager.Instance.GetSSIDWithMacID().TryGetValue(sSSID, out network)
                || (network.IsSecurityEnabled && (sPassword.Length < 8 || sPassword.Length > 63)))
            {
                return string.Empty;
            }
            WifiDetails device = WifiManager.Instance.GetConnectedWifiDetails();
            return device == null || device.GatewayIP == null ? string.Empty : device.GatewayIP;
        }

        /// <summary>Joins the network; true when it is joined.</summary>
        public bool ConnectToSelectedWifiNetwork(string sSSID, string sPassword)
        {
            return WifiManager.Instance.ConnectToWifiDevice(sSSID) == ConnectionStatus.Connected;
        }
    }
}
