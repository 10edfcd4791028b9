using System;
using RemoteManagement.Channels;
using RemoteManagement.RemoteManageUtil;

namespace BrimeRel.RemoteManage
{
    /// <summary>
    /// Links a machine to its account's administrator: listens on the account's
    /// "_master_prop_serv" channel for what the admin propagates to every machine (schedules,
    /// sets, locks, installs) and reports this machine's alive time and last backup status back.
    /// One instance may serve several profiles of the same account.
    /// </summary>
    class MasterPropagationChannel : ChannelReadWrite
    {
        public delegate void MasterPropagationDataReceivedHandler(string username, string data, bool IsMemoryCall);
        public event MasterPropagationDataReceivedHandler MasterPropagationDataReceived;

        /// <summary>
        /// Notify server of the account, "ip" without the port.
        /// </summary>
        public string ServerIP
        {
            get { return channelParam.ServerIP; }
        }

        /// <summary>
        /// The user whose machine the channel serves.
        /// </summary>
        public string UserName
        {
            get { return channelParam.Username; }
        }

        /// <summary>
        /// With startPolling the channel starts listening at once; otherwise the caller starts it
        /// with StartPollingThread.
        /// </summary>
        public MasterPropagationChannel(ChannelParams channelParams, bool startPolling)
            : base(channelParams, string.Empty)
        {
            if (startPolling)
            {
                StartPollingThread();
            }
        }

        /// <summary>
        /// Each message the admin sends is handed on as a memory call.
        /// </summary>
        protected override void PollOnce()
        {
            string data = Read(WebManageConstants.SUB, WebManageConstants.OLDSUB, channelParam.UsernameforChannel + "_master_prop_serv");
            if (!string.IsNullOrEmpty(data) && !Stop && MasterPropagationDataReceived != null)
            {
                MasterPropagationDataReceived(channelParam.Username, data, true);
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
                    channelParam.TokenServerTime.StartServerTime(channelParam.ServerIP, channelParam.PortNo);
                }
                string content = string.Format("<item alivetime=\"{0}\"/>", channelParam.TokenServerTime.GetServerTime());
                Write(WebManageConstants.PUSH, WebManageConstants.OLDPUSH, MachineChannel(channelParam.ProfileName) + "_sysalive", content);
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
                string content = string.Format("<item inprogress=\"0\" status=\"{0}\" time=\"{1}\"/>", status, channelParam.TokenServerTime.GetServerTime());
                Write(WebManageConstants.PUSH, WebManageConstants.OLDPUSH, MachineChannel(profilename) + "_backupstatus", content);
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("UpdateBkpStatustoAdmin: " + ex.Message);
            }
        }

        /// <summary>
        /// The account's channel name for one profile of this machine.
        /// </summary>
        private string MachineChannel(string profilename)
        {
            return channelParam.UsernameforChannel + channelParam.SytemUUID + profilename;
        }
    }
}
