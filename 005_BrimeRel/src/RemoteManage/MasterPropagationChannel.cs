using System;
using System.Threading;
using IDComponent.Connect;
using IDComponent.Utility;
using RemoteManagement.RemoteManageUtil;

namespace BrimeRel.RemoteManage
{
    /// <summary>
    /// Links a machine to its account's administrator: listens on the account's
    /// "_master_prop_serv" channel for what the admin propagates to every machine (schedules,
    /// sets, locks, installs) and reports this machine's alive time and last backup status back.
    /// One instance may serve several profiles of the same account.
    /// </summary>
    class MasterPropagationChannel
    {
        public delegate void MasterPropagationDataReceivedHandler(string username, string data, bool IsMemoryCall);
        public event MasterPropagationDataReceivedHandler MasterPropagationDataReceived;

        /// <summary>
        /// Set to true to end the polling thread after its current pass.
        /// </summary>
        public bool Stop { get; set; }

        /// <summary>
        /// Notify server of the account, "ip" without the port.
        /// </summary>
        public string ServerIP
        {
            get { return channelParams.ServerIP; }
        }

        /// <summary>
        /// The user whose machine the channel serves.
        /// </summary>
        public string UserName
        {
            get { return channelParams.Username; }
        }

        private const int PollInterval = 10000;
        private ChannelParams channelParams;
        private HttpConnect httpcall;
        private Util objUtil;

        /// <summary>
        /// With startPolling the channel starts listening at once; otherwise the caller starts it
        /// with StartPollingThread.
        /// </summary>
        public MasterPropagationChannel(ChannelParams channelParams, bool startPolling)
        {
            this.channelParams = channelParams;
            httpcall = new HttpConnect(channelParams.AppPath, channelParams.ExePath);
            objUtil = new Util(channelParams.AppPath, channelParams.ExePath);
            if (startPolling)
            {
                StartPollingThread();
            }
        }

        /// <summary>
        /// Starts listening; each message the admin sends is handed on as a memory call.
        /// </summary>
        public void StartPollingThread()
        {
            Thread pollThread = new Thread(Poll);
            pollThread.IsBackground = true;
            pollThread.Start();
        }

        private void Poll()
        {
            while (!Stop)
            {
                try
                {
                    string data = PropagationChannel.ReadChannel(httpcall, objUtil, ServerAddress, channelParams.UsernameforChannel + "_master_prop_serv", channelParams.TokenServerTime);
                    if (!string.IsNullOrEmpty(data) && !Stop && MasterPropagationDataReceived != null)
                    {
                        MasterPropagationDataReceived(channelParams.Username, data, true);
                    }
                }
                catch (Exception ex)
                {
                    RemoteLog.Write_Trace("MasterPropagationChannel.Poll: " + ex.Message);
                }
                Thread.Sleep(PollInterval);
            }
        }

        /// <summary>
        /// Tells the admin this machine is alive now. After a network change the server clock is
        /// fetched again first, since the old token may have gone stale while offline.
        /// </summary>
        public void UpdateAliveTimetoAdmin(bool isNetworkChange)
        {
            try
            {
                if (isNetworkChange)
                {
                    channelParams.TokenServerTime.StartServerTime(channelParams.ServerIP, channelParams.PortNo);
                }
                string content = string.Format("<item alivetime=\"{0}\"/>", channelParams.TokenServerTime.GetServerTime());
                PropagationChannel.WriteChannel(httpcall, objUtil, ServerAddress, MachineChannel(channelParams.ProfileName) + "_sysalive", content, channelParams.TokenServerTime);
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("UpdateAliveTimetoAdmin: " + ex.Message);
            }
        }

        /// <summary>
        /// Tells the admin how the last backup of the profile ended: status "0" success, "1"
        /// failure, as the web console's status items carry it.
        /// </summary>
        public void UpdateBkpStatustoAdmin(string profilename, string status)
        {
            try
            {
                string content = string.Format("<item inprogress=\"0\" status=\"{0}\" time=\"{1}\"/>", status, channelParams.TokenServerTime.GetServerTime());
                PropagationChannel.WriteChannel(httpcall, objUtil, ServerAddress, MachineChannel(profilename) + "_backupstatus", content, channelParams.TokenServerTime);
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("UpdateBkpStatustoAdmin: " + ex.Message);
            }
        }

        private string ServerAddress
        {
            get { return channelParams.ServerIP + ":" + channelParams.PortNo; }
        }

        /// <summary>
        /// The account's channel name for one profile of this machine.
        /// </summary>
        private string MachineChannel(string profilename)
        {
            return channelParams.UsernameforChannel + channelParams.SytemUUID + profilename;
        }
    }
}
