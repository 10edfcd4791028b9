/*
 * Keeps one machine profile connected to a remote-management web server. It registers the machine,
 * then polls a browser-list channel on a background thread; for every live browser that targets
 * this machine and profile it creates three polling channels, whose data comes back through this
 * class's events. Requests take either the newer entry-point form or the older path form, chosen
 * by the shared RemoteUtil.RunOldAPI flag, which CheckAccStatus, Register and the monitor loop
 * switch on when the server replies with the reset type. Live browser ids are held in
 * connectedbrowserlist, whose add and remove events create or stop the per-browser channels in
 * browserchannellist. Timers push an alive time while browsers are active and republish stored
 * data hourly, and StopAllChannels(true) ends the loops and timers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using System.Timers;

using IDComponent.Utility;

using RemoteManagement.RemoteManageUtil;
using IDComponent.AppResource;
using IDComponent.Connect;
using System.Security;
using System.Security.Principal;
using System.Web.Script.Serialization;
using RemoteManagement;
using UserControls;

namespace RemoteManagement.Channels
{
    /// <summary>
    /// Several threads use an instance at once: the registration thread, the monitor thread,
    /// System.Timers callbacks on thread-pool threads, and the short-lived sync threads started for
    /// each live entry. Only UpdatePersistentStorage takes a lock.
    /// </summary>
    public class ConnectedChannels
    {
        public delegate void WebManageDataReceived(WebManageDataDetails datadetails);
        public delegate string WebManageWebsockHandler(WebsockRequest requestcontent);
        public delegate void BrowserCollectionChangedHandler(string username, string usernameforchannel, string serveripport, ServerTime token, bool IsBrowserCleared);
        public delegate Dictionary<ChannelType, ServerWriteResponse> ServerUpdateHandler(string username, string profilename, bool forceupdate);
        public delegate void AdoptMachineDataReceived(string username, string profilename);
        /// <summary>
        /// Raised with data forwarded from each browser's progress and request-receiver channels,
        /// with start/stop content read by CheckAccStatus, and with adoption notices from
        /// GetAdoptedMachineList.
        /// </summary>
        public event WebManageDataReceived DataReceived;
        /// <summary>
        /// Receives each websock request text with its parsed channel type. The string the handler
        /// returns goes back to the WebsockChannel as the reply; an empty string is used when no
        /// handler is attached or the handler throws.
        /// </summary>
        public event WebManageWebsockHandler WebsockRequestReceived;
        /// <summary>
        /// Raised with IsBrowserCleared false when the machine channels start, and true when they
        /// stop or all channels are torn down. It also carries the server address as
        /// ServerIP:PortNo and the shared token object.
        /// </summary>
        public event BrowserCollectionChangedHandler BrowserCollectionChanged;
        /// <summary>
        /// Supplies the content to publish. When several handlers are attached, Invoke returns only
        /// the last handler's dictionary, so only that one is written to the server.
        /// </summary>
        public event ServerUpdateHandler UpdateServerRequest;
        /// <summary>
        /// Raised after an adoption entry that matches this device's stored DeviceId has been
        /// handled. It carries this instance's own profile name, not the adopted entry's.
        /// </summary>
        public event AdoptMachineDataReceived AdoptMachineReceived;

        string username = string.Empty;
        string machinename = string.Empty;
        string APPPATH = string.Empty;
        string EXEPATH = string.Empty;
        string profilename = string.Empty;
        /// <summary>
        /// Every HttpWebManagePost address is built as ServerIP + ":" + PortNo;
        /// PersistentStorageReadWrite and StartServerTime receive the two values separately.
        /// </summary>
        string PortNo = string.Empty;

        /// <summary>
        /// SetMachineList and SetBrowserDetails treat a browser as targeting this machine only when
        /// its URL-decoded stage equals UUID + profilename.
        /// </summary>
        string UUID = string.Empty;
        /// <summary>
        /// Every request address appends ":" + PortNo to this value.
        /// </summary>
        string ServerIP = string.Empty; //IP:Port

        #region Member Variables
        /// <summary>
        /// Monitoring thread which monitors new connections
        /// </summary>
        Thread browserWatch;
        /// <summary>
        /// Because this lock is static, it serializes UpdatePersistentStorage across every
        /// ConnectedChannels instance in the process, not just within this one. The hourly timer,
        /// the per-entry sync threads and forced updates all queue on it.
        /// </summary>
        static object persistentlock = new object();
        public string UsernameforMasterChannel { get; set; }
        /// <summary>
        /// When true, a forced UpdatePersistentStorage skips its follow-up CheckAccStatus read.
        /// </summary>
        public bool ForceEnable { get; set; }

        /// <summary>
        /// Delay in milliseconds between monitor polls. It is 10000 while no browser is live and
        /// 5000 after a poll finds a live entry; the parsers and the idle branch of the monitor
        /// loop switch it.
        /// </summary>
        int BrowserThreadSleep = 10000;

        /// <summary>
        /// Ids of live browsers that target this machine and profile. Adding or removing an id here
        /// drives channel creation and shutdown through the handlers subscribed in the constructor,
        /// so other code changes this list rather than browserchannellist.
        /// </summary>
        private ExtendedList<string> connectedbrowserlist;

        private HttpConnect httpcall;
        private Util objUtil;
        /// <summary>
        /// Maps each browser id to the three channels created for it. Entries are added only by the
        /// ItemAdded handler and removed by the removal handlers, StopAllChannels and the cleared
        /// handler.
        /// </summary>
        private Dictionary<string, List<ChannelReadWrite>> browserchannellist;
        /// <summary>
        /// Set only by StopAllChannels(true). The monitor loop and the registration retry loop test
        /// it and exit after their current sleep.
        /// </summary>
        private bool stop;
        private string UsernameforChannel = string.Empty;
        /// <summary>
        /// Runs while the machine channels are active. Its Enabled flag doubles as the state that
        /// startMachineChannels and stoptMachineChannels test, so BrowserCollectionChanged fires
        /// only when that state changes.
        /// </summary>
        private System.Timers.Timer timer_MachineActive;
        private System.Timers.Timer timer_BkpStatus;
        /// <summary>
        /// Republishes stored data every hour through UpdatePersistentStorage(false).
        /// </summary>
        private System.Timers.Timer timer_serverupdate;
        /// <summary>
        /// Controls whether to monitor for new browsers
        /// </summary>
        private bool isRemoteManageEnabled = true;
        private ServerTime servertime;
        private string Backupstatus;
        /// <summary>
        /// Value of the Id resource. "1" and "4" choose different registration requests,
        /// channel-name suffixes and reply parsers; any other value sends no registration request
        /// at all.
        /// </summary>
        string APPID = string.Empty;
        ChannelParams channelParam;

        /// <summary>
        /// Together with APPPATH and the username, these resource values locate the per-user
        /// profile store: DeviceId is read from it and UpdatePersistant is written to it.
        /// </summary>
        string ELMERAIDRIVE = string.Empty;
        string IBCOMMON = string.Empty;
        string IBWINIDRIVEINI = string.Empty;
        string IBWINSERVERINI = string.Empty;

        #endregion

        #region Constructors/Destructors

        /// <summary>
        ///  Ctor User/Machine channel .
        /// </summary>
        /// <param name="channelparams"></param>
        public ConnectedChannels(ChannelParams channelparams, bool isRMEnabled = true)
        {           
            //Constructors
            APPPATH = channelparams.AppPath;
            EXEPATH = channelparams.ExePath;
            username = channelparams.Username;
            profilename = channelparams.ProfileName;

            // The resources are read once per instance and kept as strings, so later resource
            // changes are not seen here.
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");


            APPID = ResourceDictionary.Resources.GetResource("Id");
            channelParam = channelparams;
            ServerIP = channelParam.ServerIP;
            machinename = channelparams.MachineName;
            UsernameforChannel = channelParam.UsernameforChannel;
            isRemoteManageEnabled = isRMEnabled;

            // The list handlers are attached before any thread starts, so the first browser the
            // monitor adds already gets its channels.
            connectedbrowserlist = new ExtendedList<string>();
            connectedbrowserlist.ItemAdded += new EventHandler<ListChangedEventArgs<string>>(connectedbrowserlist_ItemAdded);
            connectedbrowserlist.ItemRemoved += new EventHandler<ListChangedEventArgs<string>>(connectedbrowserlist_ItemRemoved);
            connectedbrowserlist.ItemsCleared += new EventHandler<EventArgs>(connectedbrowserlist_ItemsCleared);
            connectedbrowserlist.ItemRangeRemoved += new EventHandler<ListChangedEventArgs<string>>(connectedbrowserlist_ItemRangeRemoved);

            browserchannellist = new Dictionary<string, List<ChannelReadWrite>>();
            objUtil = new Util(APPPATH,string.Empty);

            httpcall = new HttpConnect(APPPATH, EXEPATH);
            UUID = channelparams.SytemUUID;
            PortNo = channelparams.PortNo;
            // Registration runs on its own thread so the constructor does not wait on the network.
            // That thread keeps retrying until Register reports success or stop is set.
            Thread registertimer = new Thread(new ThreadStart(RegisterMachineDetails));
            registertimer.Start();

            // The browser monitor starts polling immediately on its own thread.
            startMonitorThread();

            // The timer is left disabled here. startMachineChannels enables it when a live browser
            // appears, and from then on it writes the alive time every 26 seconds.
            timer_MachineActive = new System.Timers.Timer();
            timer_MachineActive.Interval = 26 * 1000; //26 sec
            timer_MachineActive.Enabled = false;
            timer_MachineActive.Elapsed += new ElapsedEventHandler(timer_MachineActive_Elapsed);

            timer_BkpStatus = new System.Timers.Timer();
            timer_BkpStatus.Interval = 30 * 1000; //30 sec
            timer_BkpStatus.Elapsed += new ElapsedEventHandler(timer_BkpStatus_Elapsed);
            timer_BkpStatus.Enabled = false;
            // Start is called before the Elapsed handler is attached. The first tick is an hour
            // away, so the handler is in place long before it fires.
            timer_serverupdate = new System.Timers.Timer();
            timer_serverupdate.Interval = 60*60 * 1000; //60 min
            timer_serverupdate.Start();
            timer_serverupdate.Elapsed += new ElapsedEventHandler(timer_serverupdate_Elapsed);
        }

        /// <summary>
        /// Reads the _accstatus channel once. When it holds real content, the content is decrypted
        /// and raised through DataReceived as a startstop item for this user and profile. The
        /// channel name is UsernameforChannel + SytemUUID + profilename + "_accstatus", the suffix
        /// PersistantStorageWrite uses for startstop data. Every exception is swallowed, so callers
        /// get no failure signal.
        /// </summary>
        private void CheckAccStatus()
        {
            string outdata = string.Empty;
            try
            {
                // The old API URL-encodes the channel name, and its method follows UseHttps.
                if (RemoteManagement.RemoteManageUtil.RemoteUtil.RunOldAPI)
                {
                    this.httpcall.HttpWebManagePost(this.ServerIP + ":" + this.PortNo,
                                                        "/" + WebManageConstants.OLDSUB,
                                                        "?" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(this.UsernameforChannel + this.channelParam.SytemUUID + this.profilename + "_accstatus") + "&"
                                                        + WebManageConstants.SEQ + "=1&"
                                                        + WebManageConstants.PS + "=1&"
                                                        + WebManageConstants.ST + "=" + this.channelParam.TokenServerTime.Token,
                                                        this.objUtil.GetProxyStatus(),
                                                        RemoteUtil.UseHttps ? "POST" : "GET",
                                                        out outdata);
                }
                else
                {
                    // The new API encrypts the channel name, prefixes the API id, adds CON=1, and
                    // always uses GET with an empty extra argument.
                    this.httpcall.HttpWebManagePost(this.ServerIP + ":" + this.PortNo,
                        "/" + WebManageConstants.ENTRYPOINT +
                        "?" + WebManageConstants.API_ID + "=" + RemoteManagement.RemoteManageUtil.RemoteUtil.GetAPICommand(WebManageConstants.SUB) + "&" + WebManageConstants.CNAME + "=" + Util.EncryptContent(this.UsernameforChannel + this.channelParam.SytemUUID + this.profilename + "_accstatus") + "&" +
                       WebManageConstants.SEQ + "=1&" + WebManageConstants.CON + "=1&" +
                       WebManageConstants.PS + "=1&" + WebManageConstants.ST + "=" + this.channelParam.TokenServerTime.Token,
                        string.Empty,
                        this.objUtil.GetProxyStatus(),
                        "GET",
                        out outdata);
                }
                // A reset reply switches the process to the old API and sends the request once
                // more in that form.
                if (Util.GetJsonAttribValue(WebManageConstants.TYPE, outdata) == WebManageConstants.RESET)
                {
                    // When the old API is already active, the method simply returns, so the retry
                    // recurses at most once.
                    if (!RemoteUtil.RunOldAPI)
                    {
                        RemoteUtil.RunOldAPI = true;
                        WebManageConstants.ConvertToOldAPI();
                        CheckAccStatus();
                    }
                    return;
                }
                
                string content = Util.GetJsonAttribValue(WebManageConstants.CONTENT, outdata);
                // NOOP content means nothing is stored. Only other non-empty content is decrypted
                // and forwarded.
                if (!string.IsNullOrEmpty(content) && content != WebManageConstants.NOOP)
                {
                    content = Util.DecryptContent(content);
                    WebManageDataDetails datadetail = new WebManageDataDetails();
                    datadetail.DataType = ChannelType.startstop;
                    datadetail.Username = username;
                    datadetail.ProfileName = profilename;
                    datadetail.Data = content;

                    // This goes through the same handler the request-receiver channels use, so
                    // subscribers see it as ordinary DataReceived data.
                    requestreceivechannel_DataReceived(datadetail);
                    RemoteLog.Write_Trace("CheckAccStatus: " + username + "::::" + profilename + ":::::" + content);
                }
            }
            catch (Exception fe)
            { }
        }
        /// <summary>
        /// Runs on a thread-pool thread every 26 seconds while enabled. Exceptions end the tick
        /// quietly, and the next tick tries again.
        /// </summary>
        void timer_MachineActive_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                WriteActiveTimeinServer();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The hourly tick republishes without the forced start/stop check.
        /// </summary>
        void timer_serverupdate_Elapsed(object sender, ElapsedEventArgs e)
        {
            UpdatePersistentStorage(false);
        }
        /// <summary>
        /// Asks the UpdateServerRequest subscriber for the data to publish, then writes each entry
        /// to its server channel through PersistantStorageWrite. For backupset responses, each key
        /// of BackupsetDetails becomes the channel suffix, one write per backupset. Every other
        /// type writes its content with an empty suffix. Nothing happens without a subscriber, and
        /// any exception ends the pass, leaving the remaining entries unwritten.
        /// </summary>
        public void UpdatePersistentStorage(bool forceupdate)
        {
            lock (persistentlock)
            {
                Dictionary<ChannelType, ServerWriteResponse> Allresponse = new Dictionary<ChannelType, ServerWriteResponse>();
                try
                {
                    if (UpdateServerRequest != null)
                    {
                        foreach (var response in UpdateServerRequest.Invoke(username, profilename, forceupdate))
                        {
                            // Example: a backupset response whose BackupsetDetails holds {"Daily":
                            // data} produces one write to UsernameforChannel + uuid + profilename
                            // + "Daily".
                            if (response.Key == ChannelType.backupset)
                            {
                                foreach (var backupset in response.Value.BackupsetDetails)
                                {
                                    PersistantStorageWrite(response.Key, backupset.Value, backupset.Key);
                                }
                            }
                            else
                            {
                                PersistantStorageWrite(response.Key, response.Value.content, "");
                            }
                        }
                        // In the browser parsers, a forced update follows a set
                        // RemoteUtil.IsDataPropagated flag. The start/stop state is then pulled
                        // right after the propagated data is pushed.
                        if (forceupdate  && !ForceEnable)
                        {
                            CheckAccStatus();
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
                
        }


        /// <summary>
        /// Calls Register; while it reports false and stop is unset, calls it again and then sleeps
        /// ten minutes. Trace: the first call fails, so the retry runs at once. If the retry fails
        /// too, the thread waits 600000 ms before the third try. Even a successful retry is
        /// followed by one ten-minute sleep before the loop ends.
        /// </summary>
        void RegisterMachineDetails()
        {
            bool registeredMachine = Register();
            while (registeredMachine == false && !stop)
            {
                registeredMachine = Register();
                Thread.Sleep(600000);
            }
        }
        /// <summary>
        /// Announces this machine and profile to the server. Returns false only when the request
        /// finished without an exception but returned empty output, which makes
        /// RegisterMachineDetails retry. Returns true at once when remote management is disabled,
        /// and true after any exception. Id "1" posts the machine details as query fields, Id "4"
        /// pushes an XML item to the _computers channel, and any other Id sends nothing, so outdata
        /// stays empty and the result is false.
        /// </summary>
        bool Register()
        {
            string outdata = string.Empty;
            try
            {                
                string user = string.Empty;
                // This name is sent as the nname field and also appears in the trace line at the
                // end.
                user = objUtil.GetCompName(channelParam.Username);

                if (!isRemoteManageEnabled)
                {
                    return true;
                }

                if (APPID == "1")
                {
                    if (RemoteManagement.RemoteManageUtil.RemoteUtil.RunOldAPI)
                    {
                        // Only the old API picks the version token by transport; the new request
                        // below always sends evs004.
                        string ver = RemoteUtil.UseHttps ? "evs004" : "evs003";
                        this.httpcall.HttpWebManagePost(ServerIP + ":" + PortNo,
                                                    "/" + WebManageConstants.OLDCDPUSH,
                                                    "?aname=" + HttpUtility.UrlEncode(UsernameforChannel)
                                                    + "&" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(UsernameforChannel)
                                                    + "&mid=" + objUtil.GetUUID(true)
                                                    + "&hname=" + HttpUtility.UrlEncode(machinename)
                                                    + "&pname=" + HttpUtility.UrlEncode(profilename)
                                                    + "&nname=" + HttpUtility.UrlEncode(user)
                                                    + "&ver=" + ver + "&ct=0&type=win&st=" + channelParam.TokenServerTime.Token,
                                                    objUtil.GetProxyStatus(),
                                                    RemoteUtil.UseHttps ? "POST" : "GET",
                                                    out outdata);
                    }
                    else
                    {
                        // In the new API every field value is encrypted with Util.EncryptContent
                        // instead of URL-encoded, and the method is always GET.
                        this.httpcall.HttpWebManagePost(ServerIP + ":" + PortNo,
                        "/" + WebManageConstants.ENTRYPOINT
                        + "?" + WebManageConstants.API_ID + "=" + RemoteManagement.RemoteManageUtil.RemoteUtil.GetAPICommand(WebManageConstants.CDPUSH)
                        + "&" + WebManageConstants.ANAME + "=" + Util.EncryptContent(UsernameforChannel)
                        + "&" + WebManageConstants.CNAME + "=" + Util.EncryptContent(UsernameforChannel)
                        + "&" + WebManageConstants.PNAME + "=" + Util.EncryptContent(profilename)
                        + "&" + WebManageConstants.HNAME + "=" + Util.EncryptContent(machinename)
                        + "&" + WebManageConstants.MID + "=" + Util.EncryptContent(objUtil.GetUUID(true))
                        + "&" + WebManageConstants.NNAME + "=" + Util.EncryptContent(user)
                        + "&" + WebManageConstants.VER + "=" + "evs004" + "&ct=0&" + WebManageConstants.TYPE + "=win&" + WebManageConstants.CON + "=1&dk=1&"
                        + WebManageConstants.ST + "=" + channelParam.TokenServerTime.Token,
                        string.Empty,
                        objUtil.GetProxyStatus(),
                        "GET",
                        out outdata);
                    }
                }

                
                else if (APPID == "4")
                {
                    // SecurityElement.Escape turns quotes, ampersands and angle brackets in the
                    // names into XML entities, so a machine name like A&B becomes A&amp;B. The
                    // item is then encrypted as the pushed content.
                    string psStr = string.Format("<item macid=\"{0}\" macname=\"{1}\" profname=\"{2}\" type=\"win\"/>"
                                            , objUtil.GetUUID(true), SecurityElement.Escape(machinename), SecurityElement.Escape(profilename));
                    if (RemoteManagement.RemoteManageUtil.RemoteUtil.RunOldAPI)
                    {
                        this.httpcall.HttpWebManagePost(ServerIP + ":" + PortNo,
                                                        "/" + WebManageConstants.OLDPUSH,
                                                        "?" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(UsernameforChannel + "_computers")
                                                        + "&" + WebManageConstants.CONTENT + "=" + Util.EncryptContent(psStr)
                                                        + "&" + WebManageConstants.PTV + "=2&ps=1&dc=1&st=" + channelParam.TokenServerTime.Token,
                                                        objUtil.GetProxyStatus(),
                                                        RemoteUtil.UseHttps ? "POST" : "GET",
                                                        out outdata);
                    }
                    else
                    {
                        this.httpcall.HttpWebManagePost(ServerIP + ":" + PortNo,
                                                        "/" + WebManageConstants.ENTRYPOINT
                                                        + "?" + WebManageConstants.API_ID + "=" + RemoteManagement.RemoteManageUtil.RemoteUtil.GetAPICommand(WebManageConstants.PUSH) + "&" + WebManageConstants.CNAME + "=" + Util.EncryptContent(UsernameforChannel + "_computers")
                                                        + "&" + WebManageConstants.CONTENT + "=" + Util.EncryptContent(psStr)
                                                        + "&" + WebManageConstants.PTV + "=2&"
                                                        + WebManageConstants.PS + "=1&" + WebManageConstants.DC + "=1&"
                                                        + WebManageConstants.CON + "=1&" + WebManageConstants.ST + "=" + channelParam.TokenServerTime.Token,
                                                        string.Empty,
                                                        objUtil.GetProxyStatus(),
                                                        "GET",
                                                        out outdata);
                    }
                }
                // A reset here only switches the API mode. The reply text is non-empty, so the
                // method still returns true and this registration is not resent.
                if (Util.GetJsonAttribValue(WebManageConstants.TYPE, outdata) == WebManageConstants.RESET)
                {
                    RemoteUtil.RunOldAPI = true;
                    WebManageConstants.ConvertToOldAPI();
                }
                RemoteLog.Write_Trace("cname: " + UsernameforChannel + objUtil.GetUUID(true) + profilename + "::::::" + ServerIP + ":::" + outdata + "::" + machinename + "nickname:: " + user + ":::OS:: " + Util.GetOperatingSystem() + ":::Appversion:: " + Util.GetAppVersion());
                if (string.IsNullOrEmpty(outdata))
                {
                    return false;
                }
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Stop connection for all browser
        /// </summary>
        public void StopAllChannels(bool stopMonitor)
        {
            // Sets Stop on every channel of every browser. With stopMonitor true it also sets stop
            // and disposes all three timers. connectedbrowserlist keeps its ids, which is why
            // DisableEnableRemoteManage clears it separately. BrowserCollectionChanged is raised
            // with IsBrowserCleared true in both modes.
            try
            {
                // Stop confirms with all channel
                foreach (List<ChannelReadWrite> browserchannel in browserchannellist.Values)
                {
                    foreach (ChannelReadWrite channel in browserchannel)
                    {
                        // Only the flag is set; the channels' threads are not joined or waited
                        // for.
                        channel.Stop = true;
                    }
                }
                if (stopMonitor)
                {
                    // The monitor and registration loops notice this only after their current
                    // sleep, which can last up to BrowserThreadSleep or ten minutes.
                    stop = true;
                    timer_BkpStatus.Close();
                    timer_BkpStatus.Dispose();
                    timer_serverupdate.Close();
                    timer_serverupdate.Dispose();
                    timer_MachineActive.Close();
                    timer_MachineActive.Dispose();
                }
                browserchannellist.Clear();
                if (BrowserCollectionChanged != null)
                {
                    BrowserCollectionChanged(username, channelParam.UsernameforChannel, ServerIP + ":" + PortNo, channelParam.TokenServerTime, true);
                }
            }
            catch { }
        }
       
        /// <summary>
        /// Stops the channels of a removed browser
        /// </summary>        
        private void connectedbrowserlist_ItemRemoved(object sender, ListChangedEventArgs<string> e)
        {
            // Stops and forgets the channels of one removed browser id. If the id has no
            // dictionary entry, the indexer throws, the catch swallows it, and the trace line is
            // skipped.
            try
            {
                foreach (ChannelReadWrite channel in browserchannellist[e.item])
                {
                    channel.Stop = true;
                }
                browserchannellist.Remove(e.item);
                RemoteLog.Write_Trace("Removed browser: " + username + "::::" + profilename + "::::" + e.item);
            }
            catch { }
        }
        /// <summary>
        /// Builds and starts the three channels for a newly added id and stores them under that id.
        /// </summary>
        private void connectedbrowserlist_ItemAdded(object sender, ListChangedEventArgs<string> e)
        {

            try
            {
                List<ChannelReadWrite> createdlist = CreateChannelsForBrowser(e.item);
                browserchannellist.Add(e.item, createdlist);
                RemoteLog.Write_Trace("Connected browser: " + username + "::::" + profilename + "::::" + e.item);
            }
            catch { }
        }
        /// <summary>
        /// Applies the same cleanup as ItemRemoved to each id in e.collection, without the trace
        /// line.
        /// </summary>
        private void connectedbrowserlist_ItemRangeRemoved(object sender, ListChangedEventArgs<string> e)
        {
            try
            {
                foreach (string item in e.collection)
                {
                    foreach (ChannelReadWrite channel in browserchannellist[item])
                    {
                        channel.Stop = true;
                    }
                    browserchannellist.Remove(item);
                }
            }
            catch { }
        }
        /// <summary>
        /// Stops every browser's channels but leaves the monitor thread and timers running
        /// (stopMonitor false), then tells subscribers the browser set is empty.
        /// </summary>
        private void connectedbrowserlist_ItemsCleared(object sender, EventArgs e)
        {
            try
            {
                StopAllChannels(false);
                browserchannellist.Clear();
                if (BrowserCollectionChanged != null)
                {
                    BrowserCollectionChanged(username, channelParam.UsernameforChannel, ServerIP + ":" + PortNo, channelParam.TokenServerTime, true);
                }
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// Checks if any browser is connected
        /// </summary>
        /// <returns></returns>
        public bool IsBrowserConnected()
        {
            // True exactly when at least one live browser id is tracked; an exception reports
            // false.
            try
            {
                if (connectedbrowserlist.Count > 0)
                {
                    return true;
                }
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// Creates a progress channel, a request-receiver channel and a websock channel for one
        /// browser id. Each is subscribed before its polling thread starts, so handlers are
        /// attached before any polling happens. The list is filled only after all three have
        /// started, so an exception anywhere returns an empty list. SendData relies on the
        /// ProgressChannel being in this list.
        /// </summary>
        private List<ChannelReadWrite> CreateChannelsForBrowser(string browserID)
        {
            List<ChannelReadWrite> channellist = new List<ChannelReadWrite>();
            try
            {

                //progress channel
                ProgressChannel progresschannel = new ProgressChannel(channelParam, browserID);
                progresschannel.DataReceived += new ChannelReadWrite.WebManageDataReceivedHandler(BackupsetChannel_DataReceived);
                progresschannel.StartPollingThread(); 
                  
                //request receiver channel
                RequestReceiverChannel requestreceivechannel = new RequestReceiverChannel(channelParam, browserID);
                requestreceivechannel.DataReceived += new ChannelReadWrite.WebManageDataReceivedHandler(requestreceivechannel_DataReceived);
                requestreceivechannel.StartPollingThread();              

                //websock channel
                WebsockChannel longpollingchannel = new WebsockChannel(channelParam, browserID);
                longpollingchannel.WebsockRequestReceived += new WebsockChannel.WebManageWebsockHandler(longpollingchannel_WebsockRequestReceived);
                longpollingchannel.StartPollingThread();


                channellist.Add(progresschannel);
                channellist.Add(requestreceivechannel);
                channellist.Add(longpollingchannel);
            }
            catch
            { }
            return channellist;
        }
        /// <summary>
        /// Reads the text following WebManageConstants.CHANNEL + "=\"" in the raw request to pick a
        /// ChannelType. It then passes the request, with this instance's user and profile, to the
        /// subscriber and returns its reply, or an empty string.
        /// </summary>
        private string longpollingchannel_WebsockRequestReceived(string requestcontent)
        {
            string result = string.Empty;
            try
            {
                if (WebsockRequestReceived != null)
                {
                    ChannelType ctype = RemoteUtil.GetChannelType(Util.GetAttributeValue(WebManageConstants.CHANNEL + "=\"", requestcontent));
                    result = WebsockRequestReceived(new WebsockRequest()
                    {
                        channeltype = ctype,
                        request = requestcontent,
                        profilename = profilename,
                        username = username
                    });
                }
            }
            catch (Exception)
            { }
            return result;
        }

        /// <summary>
        /// Forwards the data unchanged to DataReceived. Subscriber exceptions are swallowed here
        /// and do not propagate back to the channel that raised the data.
        /// </summary>
        private void requestreceivechannel_DataReceived(WebManageDataDetails datadetails)
        {
            try
            {
                if (DataReceived != null)
                {
                    DataReceived(datadetails);
                }
            }
            catch { }
        }
        /// <summary>
        /// Does the same forwarding for data raised by the progress channels.
        /// </summary>
        private void BackupsetChannel_DataReceived(WebManageDataDetails datadetails)
        {

            try
            {
                if (DataReceived != null)
                {
                    DataReceived(datadetails);
                }
            }
            catch { }
        }

        /// <summary>
        /// Aborts any earlier monitor thread before starting a new one, so one
        /// MonitorConnectedBrowsers loop belongs to this instance. The constructor calls it while
        /// browserWatch is still null. Failures starting the thread are rethrown to the
        /// constructor.
        /// </summary>
        private void startMonitorThread()
        {
            try
            {
                if (browserWatch != null)
                {
                    try
                    {
                        browserWatch.Abort();
                    }
                    catch
                    {
                    }
                }
                browserWatch = new Thread(new ThreadStart(MonitorConnectedBrowsers));
                browserWatch.Start();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Posts an adoption entry to the browser channel through /cbpush: device id, old profile,
        /// machine id, and the current server time as dtime. These are the did, pname, mid and
        /// dtime fields GetAdoptedMachineList reads. Trace: with retrycount 5, an empty reply
        /// sleeps 180000 ms and decrements. After the fifth empty reply it sleeps once more and
        /// retrycount reaches 0, so the worst case is five posts and fifteen minutes of waiting on
        /// the caller's thread.
        /// </summary>
        public void SendAdoptionDetails(string oldMachineProfile, string macID, string deviceID)
        {
            string Outdata = string.Empty;
            bool b = RemoteUtil.UseHttps;
            int retrycount = 5;
            try
            {
                do
                {

                    // This path uses URL-encoded fields whatever RunOldAPI says; only the method
                    // follows UseHttps.
                    this.httpcall.HttpWebManagePost(this.ServerIP + ":" + this.PortNo, "/cbpush", "?" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(this.UsernameforChannel + WebManageConstants.BROWSERCHANNEL)
                        + "&did=" + HttpUtility.UrlEncode(deviceID)
                        + "&pname=" + HttpUtility.UrlEncode(oldMachineProfile)
                        + "&mid=" + HttpUtility.UrlEncode(macID)
                        + "&dtime=" + channelParam.TokenServerTime.GetServerTime()
                        + "&st=" + channelParam.TokenServerTime.Token, this.objUtil.GetProxyStatus(), RemoteUtil.UseHttps ? "POST" : "GET", out Outdata);
                    RemoteLog.Write_Trace("In Adoption writing , outdata :  " + Outdata);
                    if (string.IsNullOrEmpty(Outdata))
                    {
                        Thread.Sleep(180000);
                    }
                    retrycount--;
                }
                while (string.IsNullOrEmpty(Outdata) && retrycount > 0);                
            }

            catch (Exception)
            {
                RemoteLog.Write_Trace("Adoption writing failed");
            }
        }

        /// <summary>
        /// Returns the address from the parameters, not the ServerIP field copied at construction;
        /// empty if that read throws.
        /// </summary>
        public string GetServerIPAddress()
        {
            string serverip = string.Empty;
            try
            {
                serverip = channelParam.ServerIP;
            }
            catch (Exception)
            {
            }
            return serverip;
        }

        /// <summary>
        /// Returns the server time string from the shared token object, or empty when it throws.
        /// </summary>
        public string GetServerTime()
        {
            string time = string.Empty;
            try
            {
                time = channelParam.TokenServerTime.GetServerTime();
            }
            catch (Exception)
            {
            }
            return time;
        }

        /// <summary>
        /// Background loop that polls the browser-list channel every BrowserThreadSleep
        /// milliseconds until stop is set. A zero return with real content is parsed by
        /// GetAdoptedMachineList and SetBrowserDetails for Id "1", and by SetMachineList otherwise.
        /// A zero return that is empty or NOOP clears the browsers and stops the machine channels.
        /// A reset type switches to the old API, and an authentication failure refreshes the token.
        /// Exceptions inside one pass are swallowed; the loop sleeps and continues, and while
        /// disabled it only sleeps.
        /// </summary>
        private void MonitorConnectedBrowsers()
        {
            string outdata = string.Empty;
            string sJsonOutData = string.Empty;
            // Starts at 3 and is only incremented. The first authentication failure refreshes the
            // token at once because 3 > 3 is false. Every later failure, on either branch, first
            // sleeps 15 minutes. Trace: failure one gives count 4 with no wait; failure two sleeps
            // 15 minutes, refreshes, and gives count 5.
            int retrycount = 3;
            try
            {
                RemoteLog.Write_Trace("sst: " + channelParam.TokenServerTime.GetServerTime());
                while (!stop)
                {
                    try
                    {
                    if (!isRemoteManageEnabled)
                    {
                        Thread.Sleep(BrowserThreadSleep);
                        continue;
                    }

                    // On the old API the path is OLDSUB alone. On the new API the path already
                    // carries "?" and the API id, so the query string below starts with "&"
                    // instead of "?".
                    string URL = RemoteUtil.RunOldAPI ? WebManageConstants.OLDSUB : WebManageConstants.ENTRYPOINT + "?" + WebManageConstants.API_ID + "=" + RemoteManagement.RemoteManageUtil.RemoteUtil.GetAPICommand(WebManageConstants.SUB);
                    // Only Id "1" sends PS=1 and uses BROWSERCHANNEL as the channel suffix; other
                    // Ids use "_browsers" and no PS field.
                    string responsetype = APPID == "1" ? WebManageConstants.PS + "=1&" : string.Empty;
                    string Browser_String = APPID == "1" ? WebManageConstants.BROWSERCHANNEL : "_browsers";
                    // Example for the old API and Id "4": "?" + CNAME + "=" +
                    // UrlEncode(UsernameforChannel + "_browsers") + "&" + SEQ + "=1&st=". The
                    // token is appended in the call below.
                    string query_string = RemoteUtil.RunOldAPI ? "?" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(this.UsernameforChannel + Browser_String) + "&" + responsetype + WebManageConstants.SEQ + "=1&" + "st=" : "&" + WebManageConstants.CNAME + "=" + Util.EncryptContent(this.UsernameforChannel + Browser_String) + "&" + WebManageConstants.SEQ + "=1&" + WebManageConstants.CON + "=1&" + responsetype + WebManageConstants.ST + "=";
                    string method = RemoteUtil.UseHttps ? "POST" : "GET";

                    // Only a zero return code is parsed. Anything else falls to the branch below,
                    // which inspects the type of whatever output came back.
                    if (this.httpcall.HttpWebManagePost(this.ServerIP + ":" + this.PortNo,
                                                        "/" + URL,
                                                        query_string + this.channelParam.TokenServerTime.Token,
                                                        this.objUtil.GetProxyStatus(),
                                                        method, out outdata) == 0)
                    {
                        // Switches the shared flag so the next pass builds old-API requests;
                        // nothing is parsed this pass.
                        if (Util.GetJsonAttribValue(WebManageConstants.TYPE, outdata) == WebManageConstants.RESET)
                        {
                            RemoteLog.Write_Trace("Started fall-Back mechanism.");
                            RemoteUtil.RunOldAPI = true;
                            WebManageConstants.ConvertToOldAPI();
                        }
                        else if (Util.GetJsonAttribValue(WebManageConstants.TYPE, outdata) == WebManageConstants.USER_AUTHENTICATION_FAILED)
                        {
                            RemoteLog.Write_Trace("Remote Auth failed." + username + ":::" + profilename + ":::" + retrycount);
                            if (retrycount > 3)
                            {
                                RemoteLog.Write_Trace("CC 15 mins sleep");
                                Thread.Sleep(15 * 60 * 1000);
                                
                            }
                            // Asks StartServerTime on the shared TokenServerTime object for fresh
                            // server time and token, which every request reads through Token.
                            channelParam.TokenServerTime.StartServerTime(ServerIP, PortNo);
                            retrycount++;
                        }
                        else if (!string.IsNullOrEmpty(outdata) && Util.GetJsonAttribValue(WebManageConstants.TYPE, outdata) != WebManageConstants.NOOP)
                        {
                            // Id "1" replies are JSON carrying both device and browser arrays, so
                            // the adoption parser and the browser parser read the same reply.
                            // Other Ids use the ###-separated format.
                            if (APPID == "1") { GetAdoptedMachineList(outdata);
                                SetBrowserDetails(outdata);
                            }
                            else
                            {
                                SetMachineList(outdata);
                            }
                        }
                        else
                        {
                            // An empty or NOOP reply means no browser is listed. The tracked list
                            // is cleared, the alive timer stops, and polling slows to 10 seconds.
                            connectedbrowserlist.Clear();
                            stoptMachineChannels();
                            BrowserThreadSleep = 10000;
                        }
                    }
                    else if (Util.GetJsonAttribValue(WebManageConstants.TYPE, outdata) == WebManageConstants.USER_AUTHENTICATION_FAILED || string.IsNullOrEmpty(Util.GetJsonAttribValue(WebManageConstants.TYPE, outdata)))
                    {

                        // A non-zero return with no type is only logged; the loop polls again
                        // after the sleep.
                        if (string.IsNullOrEmpty(Util.GetJsonAttribValue(WebManageConstants.TYPE, outdata)))
                        {
                            RemoteLog.Write_Trace("Monitor empty." + username + ":::" + profilename + ":::" + retrycount);
                        }

                        else
                        {
                            RemoteLog.Write_Trace("1Remote Auth fail." + username + ":::" + profilename + ":::" + retrycount);
                            if (retrycount > 3)
                            {
                                RemoteLog.Write_Trace("CC 15 mins sleep1");
                                Thread.Sleep(15 * 60 * 1000); //15 mins
                            }
                            channelParam.TokenServerTime.StartServerTime(ServerIP, PortNo);
                            retrycount++;
                        }
                    }
                    
                    }
                    catch (Exception)
                    {
                    }
                    // The sleep runs after every pass, failed ones included. The parsers may have
                    // changed its length to 5000 or 10000 during this pass.
                    Thread.Sleep(BrowserThreadSleep);
                }
            }
            catch(Exception)
            {
            }
        }

        
        /// <summary>
        /// Searches the content.device array of the browser-channel reply for adoption entries.
        /// When an entry's did equals the DeviceId in the local profile store, DataReceived is
        /// raised with type adoption and the entry's profile name, the entry is removed from the
        /// server, and AdoptMachineReceived is raised. Entries for other devices are removed only
        /// once their dtime is more than two days behind server time. Nothing happens while
        /// disabled or when content or device is missing.
        /// </summary>
        private void GetAdoptedMachineList(string outdata)
        {
            try
            {
                if (!isRemoteManageEnabled)
                    return;

                var sr = new JavaScriptSerializer();
                object dynObj = sr.Deserialize<object>(outdata);

                object content = JavaScriptSerializerObjectExtensions.JsonPropertyValue(dynObj, WebManageConstants.CONTENT);
                if (content != null)
                {
                    object details = JavaScriptSerializerObjectExtensions.JsonPropertyValue(content, "device");
                    if (details != null)
                    {
                        // If device is not an array, the cast gives null, foreach throws, and the
                        // outer catch logs the failure.
                        foreach (object item in details as object[])
                        {
                            IDictionary<string, object> FileNames = JavaScriptSerializerObjectExtensions.JsonPropertyNames(item);
                            // A missing key throws KeyNotFoundException, which ends the whole loop
                            // through the outer catch, so each device entry needs did, mid, pname
                            // and dtime.
                            string deviceid = FileNames["did"].ToString();
                            string macid = FileNames["mid"].ToString();
                            string name = FileNames["pname"].ToString();
                            string time = FileNames["dtime"].ToString();
                            string m_deviceid = string.Empty;
                            // The profile store is read again for every entry. If the profile has
                            // no DeviceId, m_deviceid stays empty, and the IsNullOrEmpty check
                            // stops an empty did from matching.
                            objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "DeviceId", ref m_deviceid);
                            if (!string.IsNullOrEmpty(deviceid) && deviceid == m_deviceid)
                            {
                                RemoteLog.Write_Trace("stage 2 details, did : " + deviceid + ", mid : " + macid + ", pname : " + name + ", token : " + time);
                                //migration processing

                                //start profile data copy to new profile
                                WebManageDataDetails datadetail = new WebManageDataDetails();
                                datadetail.DataType = ChannelType.adoption;
                                datadetail.Username = username;
                                datadetail.ProfileName = name;
                                datadetail.Data = "1";
                                DataReceived(datadetail);

                                //Inform that remote has completed the data copying process and server can remove the content.
                                RemoveAdoptionDetails(deviceid, macid, name, time);

                                if (AdoptMachineReceived != null)
                                {
                                    AdoptMachineReceived(username, profilename);
                                }
                            }
                            else
                            {
                                try
                                {
                                    // Example: a dtime three days before server time gives
                                    // TotalDays 3, which is greater than 2, so the entry is
                                    // removed; at 1.5 days it stays. If either conversion yields
                                    // null, idleTime is null, .Value throws, and the inner catch
                                    // logs the entry and moves on.
                                    DateTime? startTime = Util.LongtoDatetime(time); // old time
                                    DateTime? now = Util.LongtoDatetime(channelParam.TokenServerTime.GetServerTime()); // current time
                                    var idleTime = now - startTime;
                                                                        
                                    if (idleTime.Value.TotalDays > 2) // if entry is more than 2 days old.
                                    {
                                        RemoteLog.Write_Trace("GetAdoptedMachineList Idle state, did : " + deviceid + ", mid : " + macid + ", pname : " + name + ", token : " + time);
                                        RemoveAdoptionDetails(deviceid, macid, name, time);
                                    }
                                }
                                catch (Exception fe)
                                {
                                    RemoteLog.Write_Trace("Exception in old device removal, did : " + deviceid + ", mid : " + macid + ", pname : " + name + ", token : " + time);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                RemoteLog.Write_Trace("Exception in GetAdoptedMachineList");
            }
        }

        /// <summary>
        /// Asks the server to delete one adoption entry by posting its did, pname, mid and dtime
        /// with rm=1 to /cbpush. Both API modes use URL-encoded fields and differ only in the
        /// cname: the old form appends BROWSERCHANNEL, the other the literal "_browser". The reply
        /// is only logged, with no retry.
        /// </summary>
        private void RemoveAdoptionDetails(string deviceID, string macID, string profileName, string token)
        {
            string Outdata = string.Empty;
            bool b = RemoteUtil.UseHttps;
            try
            {
                if (RemoteUtil.RunOldAPI)
                {
                    this.httpcall.HttpWebManagePost(this.ServerIP + ":" + this.PortNo, "/cbpush", "?" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(this.UsernameforChannel + WebManageConstants.BROWSERCHANNEL)
                        + "&did=" + HttpUtility.UrlEncode(deviceID)
                        + "&pname=" + HttpUtility.UrlEncode(profileName)
                        + "&mid=" + HttpUtility.UrlEncode(macID)
                        + "&dtime=" + HttpUtility.UrlEncode(token)
                        + "&rm=1"
                        + "&st=" + channelParam.TokenServerTime.Token, this.objUtil.GetProxyStatus(), RemoteUtil.UseHttps ? "POST" : "GET", out Outdata);
                }
                else
                {
                    RemoteLog.Write_Trace("In adopt else condition");
                    this.httpcall.HttpWebManagePost(this.ServerIP + ":" + this.PortNo, "/cbpush", "?cname=" + HttpUtility.UrlEncode(this.UsernameforChannel + "_browser")
                        + "&did=" + HttpUtility.UrlEncode(deviceID)
                        + "&pname=" + HttpUtility.UrlEncode(profileName)
                        + "&mid=" + HttpUtility.UrlEncode(macID)
                        + "&dtime=" + HttpUtility.UrlEncode(token)
                        + "&rm=1"
                        + "&st=" + channelParam.TokenServerTime.Token, this.objUtil.GetProxyStatus(), RemoteUtil.UseHttps ? "POST" : "GET", out Outdata);
                }
                RemoteLog.Write_Trace("Adopted machine removal success, outdata : " + Outdata);
            }

            catch (Exception)
            {
                RemoteLog.Write_Trace("Adopted machine removal failed");
            }
        }

        /// <summary>
        /// Acts only when the alive timer is off. It enables the 26-second timer, writes the alive
        /// time at once instead of waiting for the first tick, and raises BrowserCollectionChanged
        /// with IsBrowserCleared false. Later calls during the same active period do nothing, so
        /// the parsers can call it for every live entry.
        /// </summary>
        private void startMachineChannels()
        {
            try
            {
                if (!timer_MachineActive.Enabled)
                {
                    timer_MachineActive.Enabled = true;
                    WriteActiveTimeinServer();
                    if (BrowserCollectionChanged != null)
                    {
                        BrowserCollectionChanged(username, channelParam.UsernameforChannel, ServerIP + ":" + PortNo, channelParam.TokenServerTime, false);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirrors startMachineChannels: only when the timer is running does it stop the timer and
        /// raise BrowserCollectionChanged with true, so repeated idle polls notify once.
        /// </summary>
        private void stoptMachineChannels()
        {
            try
            {
                if (timer_MachineActive.Enabled)
                {
                    timer_MachineActive.Enabled = false;
                    if (BrowserCollectionChanged != null)
                    {
                        BrowserCollectionChanged(username, channelParam.UsernameforChannel, ServerIP + ":" + PortNo, channelParam.TokenServerTime, true);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Parses the ###-separated browser list used when the Id is not "1". Each part is
        /// decrypted, and its browserid, time and stage attributes are read. An entry is live when
        /// its time is under five minutes behind server time, with local DateTime.Now used if
        /// server time cannot be converted. Live entries whose stage matches this machine join
        /// connectedbrowserlist, which creates their channels. Stale entries leave the list and are
        /// pruned on the server. Entries whose time cannot be converted are ignored.
        /// </summary>
        private void SetMachineList(string sJsonOutData)
        {
            List<string> newbrowserlist = new List<string>();
            try
            {
                if (!isRemoteManageEnabled)
                    return;

                List<string> toberemoved = new List<string>();
                string browsers = Util.GetJsonAttribValue(WebManageConstants.CONTENT, sJsonOutData);
                if (!string.IsNullOrEmpty(browsers))
                {
                    // RemoveEmptyEntries drops the empty tail after a trailing ###, so "X###Y###"
                    // yields X and Y.
                    foreach (string csonvalue in browsers.Split(new string[] { "###" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string csonvalue_ = Util.DecryptContent(csonvalue);

                        string browserid = Util.GetAttributeValue("browserid=\"", csonvalue_);
                        string time = Util.GetAttributeValue("time=\"", csonvalue_);
                        string stage = Util.GetAttributeValue("stage=\"", csonvalue_);

                        DateTime? startTime = Util.LongtoDatetime(time);
                        DateTime now = Util.LongtoDatetime(channelParam.TokenServerTime.GetServerTime()) ?? DateTime.Now;
                        if (startTime != null)
                        {
                            // Example: with server time 10:07, an entry time of 10:03 is 4 minutes
                            // old and live, while 10:01 is 6 minutes old and stale.
                            if ((now - startTime.Value).TotalMinutes < 5) //compare browser time with server time.
                            {
                                // The stage must equal this machine's UUID immediately followed by
                                // the profile name: UUID "U1" and profile "P" need stage "U1P"
                                // after URL decoding.
                                if (HttpUtility.UrlDecode(stage) == UUID + profilename)
                                {
                                    if (!connectedbrowserlist.Contains(browserid))
                                    {
                                        connectedbrowserlist.Add(browserid);
                                        startMachineChannels();
                                    }
                                    // A pending propagation is pushed once, synchronously on the
                                    // monitor thread, with a forced update. The flag is then
                                    // cleared, so later polls do normal updates.
                                    if (RemoteUtil.IsDataPropagated)
                                    {
                                        RemoteLog.Write_Trace("Backward propagation started, stage : " + stage);
                                        UpdatePersistentStorage(true);
                                        RemoteUtil.IsDataPropagated = false;                                        
                                    }
                                }
                                else
                                {
                                    // A live entry for another machine or profile is not tracked
                                    // as a browser, but it still starts the alive timer and the
                                    // update below.
                                    newbrowserlist.Add(browserid);
                                    startMachineChannels();
                                }
                                // Each live entry starts its own thread for an unforced update, so
                                // a poll with several live entries queues several updates on
                                // persistentlock. The monitor loop does not wait for them.
                                Thread syncthread = new Thread(new ThreadStart(() => { UpdatePersistentStorage(false); }));
                                syncthread.Start();
                                // Polling speeds up while any browser is live.
                                BrowserThreadSleep = 5000;
                            }
                            else
                            {
                                if (connectedbrowserlist.Contains(browserid))
                                {
                                    connectedbrowserlist.Remove(browserid);
                                }
                                // The raw encrypted part is kept because RemoveInActiveBrowsers
                                // deletes it by exact text match from the original content string.
                                toberemoved.Add(csonvalue); ;
                            }
                        }
                        var missinglist = connectedbrowserlist.Except(newbrowserlist).ToList();
                        // The interval returns to 10 seconds only when no live entry of any stage
                        // was collected and no browser is tracked.
                        if (newbrowserlist.Count == 0 && connectedbrowserlist.Count == 0)
                        {
                            BrowserThreadSleep = 10000;
                        }

                        //marking browsers for removal for server cleanup
                        if (toberemoved.Count > 0)
                        {
                            // This runs inside the entry loop: after any stale entry is collected,
                            // it runs after every remaining entry, each time with all stale parts
                            // gathered so far.
                            RemoveInActiveBrowsers(browsers, toberemoved);
                        }
                    }    
                }
                else
                {
                    // No content means no browser is listed, so every tracked browser is dropped.
                    connectedbrowserlist.Clear();
                }                
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// JSON counterpart of SetMachineList for Id "1". It reads content.browser, takes bid, time
        /// and stage from each item, and applies the same five-minute liveness and stage tests.
        /// Stale entries are deleted one at a time with RemoveBrowserDetails instead of rewriting
        /// the whole list.
        /// </summary>
        private void SetBrowserDetails(string sJsonOutData)
        {
            List<string> newbrowserlist = new List<string>();
            try
            {
                if (!isRemoteManageEnabled)
                    return;

                var sr = new JavaScriptSerializer();
                object dynObj = sr.Deserialize<object>(sJsonOutData);
                object content = JavaScriptSerializerObjectExtensions.JsonPropertyValue(dynObj, WebManageConstants.CONTENT);
                string browserid = string.Empty;
                string stage = string.Empty;
                string time = string.Empty;
                if (content != null)
                {
                    object details = JavaScriptSerializerObjectExtensions.JsonPropertyValue(content, "browser");
                    if (details != null)
                    {
                        foreach (object item in details as object[])
                        {
                            IDictionary<string, object> FileNames = JavaScriptSerializerObjectExtensions.JsonPropertyNames(item);
                            // A missing key throws and ends the whole pass through the outer
                            // catch, as in GetAdoptedMachineList.
                            browserid = FileNames["bid"].ToString();
                            time = FileNames["time"].ToString();
                            stage = FileNames["stage"].ToString();

                            DateTime? startTime = Util.LongtoDatetime(time);
                            DateTime now = Util.LongtoDatetime(channelParam.TokenServerTime.GetServerTime()) ?? DateTime.Now;
                            if (startTime != null)
                            {
                                // Uses the same five-minute window as SetMachineList, against
                                // server time or, failing that, local time.
                                if ((now - startTime.Value).TotalMinutes < 5) //compare browser time with server time.
                                {
                                    if (HttpUtility.UrlDecode(stage) == UUID + profilename)
                                    {
                                        if (!connectedbrowserlist.Contains(browserid))
                                        {
                                            connectedbrowserlist.Add(browserid);
                                            startMachineChannels();
                                        }
                                        if (RemoteUtil.IsDataPropagated)
                                        {
                                            RemoteLog.Write_Trace("Backward propagation started, stage : " + stage);
                                            UpdatePersistentStorage(true);
                                            RemoteUtil.IsDataPropagated = false;
                                        }
                                    }
                                    else
                                    {
                                        newbrowserlist.Add(browserid);
                                        startMachineChannels();
                                    }

                                    Thread syncthread = new Thread(new ThreadStart(() => { UpdatePersistentStorage(false); }));
                                    syncthread.Start();
                                    BrowserThreadSleep = 5000;
                                }
                                else
                                {
                                    if (connectedbrowserlist.Contains(browserid))
                                    {
                                        connectedbrowserlist.Remove(browserid);
                                    }
                                    // The server-side removal is sent with this entry's bid,
                                    // stage and time.
                                    RemoveBrowserDetails(browserid, stage, time, profilename);
                                }
                            }
                        }
                    }                    
                    var missinglist = connectedbrowserlist.Except(newbrowserlist).ToList();
                    // Here the interval reset happens once after the loop, not after each entry.
                    if (newbrowserlist.Count == 0 && connectedbrowserlist.Count == 0)
                    {
                        BrowserThreadSleep = 10000;
                    }

                }
                else
                {
                    // No content means every tracked browser is dropped.
                    connectedbrowserlist.Clear();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rewrites the browser channel without the stale entries, or clears the channel when none
        /// remain. Each stale part is removed together with its trailing ###, so "A###B###C###"
        /// minus B gives "A###C###"; only occurrences followed by ### are removed. The old API
        /// URL-encodes the remaining text, the newer one encrypts it. Replies are ignored.
        /// </summary>
        private void RemoveInActiveBrowsers(string browsers, List<string> removebrowserlist)
        {
            string outdata = string.Empty;
            try
            {
                foreach (string browser in removebrowserlist)
                {
                    browsers = browsers.Replace(browser + "###", string.Empty);
                }
                // A non-empty remainder is pushed back with PS=2; an empty one triggers a clear of
                // the channel instead.
                if (!string.IsNullOrEmpty(browsers))
                {
                    if (RemoteUtil.RunOldAPI)
                    {                        
                        this.httpcall.HttpWebManagePost(this.ServerIP + ":" + this.PortNo,
                                                       "/" + WebManageConstants.OLDPUSH,
                                                       "?" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(this.UsernameforChannel + WebManageConstants.BROWSERCHANNEL) + "&"
                                                       + WebManageConstants.CONTENT + "=" + HttpUtility.UrlEncode(browsers) + "&"
                                                       + "ps=2&"
                                                       + "st=" + this.channelParam.TokenServerTime.Token,
                                                       this.objUtil.GetProxyStatus(),
                                                       RemoteUtil.UseHttps ? "POST" : "GET",
                                                       out outdata
                                                      );
                    }
                    else
                    {
                        this.httpcall.HttpWebManagePost(this.ServerIP + ":" + this.PortNo,
                                                       "/" + WebManageConstants.ENTRYPOINT
                                                       + "?" + WebManageConstants.API_ID + "=" + RemoteManagement.RemoteManageUtil.RemoteUtil.GetAPICommand(WebManageConstants.PUSH) + "&" + WebManageConstants.CNAME + "=" + Util.EncryptContent(this.UsernameforChannel + WebManageConstants.BROWSERCHANNEL) + "&"
                                                       + WebManageConstants.CONTENT + "=" + Util.EncryptContent(browsers) + "&"
                                                       + WebManageConstants.PS + "=2&"
                                                       + WebManageConstants.CON + "=1&" + WebManageConstants.ST + "=" + this.channelParam.TokenServerTime.Token,
                                                       string.Empty,
                                                       this.objUtil.GetProxyStatus(),
                                                       "GET",
                                                       out outdata
                                                      );
                    }
                }
                else
                {
                    // Clearing sends only the channel name, SEQ=1 and the token, with no content.
                    if (RemoteUtil.RunOldAPI)
                    {
                        this.httpcall.HttpWebManagePost(this.ServerIP + ":" + this.PortNo,
                                                       "/" + WebManageConstants.OLDCLEAR,
                                                       "?" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(this.UsernameforChannel + WebManageConstants.BROWSERCHANNEL) + "&"
                                                       + WebManageConstants.SEQ + "=1&"                                                       
                                                       + "st=" + this.channelParam.TokenServerTime.Token,
                                                       this.objUtil.GetProxyStatus(),
                                                       RemoteUtil.UseHttps ? "POST" : "GET",
                                                       out outdata
                                                      );
                    }
                    else
                    {
                        this.httpcall.HttpWebManagePost(this.ServerIP + ":" + this.PortNo,
                                                       "/" + WebManageConstants.ENTRYPOINT
                                                       + "?" + WebManageConstants.API_ID + "=" + RemoteManagement.RemoteManageUtil.RemoteUtil.GetAPICommand(WebManageConstants.CLEAR) + "&" + WebManageConstants.CNAME + "=" + Util.EncryptContent(this.UsernameforChannel + WebManageConstants.BROWSERCHANNEL) + "&" 
                                                       + WebManageConstants.SEQ + "=1&"
                                                       + WebManageConstants.CON + "=1&" + WebManageConstants.ST + "=" + this.channelParam.TokenServerTime.Token,
                                                       string.Empty,
                                                       this.objUtil.GetProxyStatus(),
                                                       "GET",
                                                       out outdata
                                                      );
                    }
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Deletes one browser entry from the server by posting its bid, stage, time and profile
        /// name with rm=1 to /cbpush. SetBrowserDetails passes this instance's profilename. As in
        /// RemoveAdoptionDetails, the cname suffix differs between the two API modes, and the reply
        /// is only logged.
        /// </summary>
        private void RemoveBrowserDetails(string browserID, string stage, string time, string profName)
        {
            string Outdata = string.Empty;
            bool b = RemoteUtil.UseHttps;
            try
            {
                if (RemoteUtil.RunOldAPI)
                {
                    this.httpcall.HttpWebManagePost(this.ServerIP + ":" + this.PortNo, "/cbpush", "?" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(this.UsernameforChannel + WebManageConstants.BROWSERCHANNEL)
                        + "&pname=" + HttpUtility.UrlEncode(profName)
                        + "&bid=" + HttpUtility.UrlEncode(browserID)
                        + "&stage=" + HttpUtility.UrlEncode(stage)
                        + "&time=" + HttpUtility.UrlEncode(time)
                        + "&rm=1"
                        + "&st=" + channelParam.TokenServerTime.Token, this.objUtil.GetProxyStatus(), RemoteUtil.UseHttps ? "POST" : "GET", out Outdata);
                }
                else
                {
                    RemoteLog.Write_Trace("In Browser else condition");
                    this.httpcall.HttpWebManagePost(this.ServerIP + ":" + this.PortNo, "/cbpush", "?cname=" + HttpUtility.UrlEncode(this.UsernameforChannel + "_browser")
                        + "&pname=" + HttpUtility.UrlEncode(profName)
                        + "&bid=" + HttpUtility.UrlEncode(browserID)
                        + "&stage=" + HttpUtility.UrlEncode(stage)
                        + "&time=" + HttpUtility.UrlEncode(time)
                        + "&rm=1"
                        + "&st=" + channelParam.TokenServerTime.Token, this.objUtil.GetProxyStatus(), RemoteUtil.UseHttps ? "POST" : "GET", out Outdata);
                }

                RemoteLog.Write_Trace("Browser detail success. outdata : " + Outdata);             
            }

            catch (Exception)
            {
                RemoteLog.Write_Trace("Browser detail deletion failed.");
            }
        }

        


        /// <summary>
        /// Routes outgoing data by channel type. Progress text is stored on every browser's
        /// ProgressChannel, a register request reruns registration, and everything else goes to
        /// server storage, with datatosend used as the backupset-name suffix.
        /// </summary>
        public void SendData(SendDataDetails datatosend)
        {
            try
            {
                if (datatosend.channeltype == ChannelType.progress)//Progress
                {
                    foreach (List<ChannelReadWrite> browserchannels in browserchannellist.Values)
                    {
                        // First throws when a list holds no ProgressChannel, and that exception
                        // leaves the loop through the outer catch.
                        ChannelReadWrite channel = browserchannels.First(m => m.GetType() == typeof(ProgressChannel));
                        if(channel!=null)
                            ((ProgressChannel)channel).CurrentProgressStatus = datatosend.datatosend;
                    }
                }
                else if(datatosend.channeltype == ChannelType.register)
                {
                    // Runs on the caller's thread and can block through ten-minute sleeps until
                    // Register succeeds or stop is set.
                    RegisterMachineDetails();
                }
                else
                {
                    ServerStorageWrite(datatosend);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Wraps PersistantStorageWrite so storage errors raised through SendData are swallowed.
        /// UpdatePersistentStorage calls the inner method directly inside its own try.
        /// </summary>
        private void ServerStorageWrite(SendDataDetails datatosend)
        {
            try
            {
                PersistantStorageWrite(datatosend.channeltype, datatosend.datatowrite,datatosend.datatosend);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Maps a channel type to a server channel name and writes through the shared
        /// PersistentStorageReadWrite instance. Names are UsernameforChannel + machine UUID +
        /// profilename + a type suffix: user "alice", UUID "U1", profile "P" and the scheduler type
        /// give "aliceU1P_sch". Backupset data uses the backupset name as suffix; start/stop data
        /// goes through WriteRemoteManageStatus. Types without a branch write nothing, and
        /// exceptions reach the caller.
        /// </summary>
        private void PersistantStorageWrite(ChannelType channeltype, string datatowrite,string backupsetname)
        {
            if (channeltype == ChannelType.backupset)//Backupset
            {                
                PersistentStorageReadWrite.Instance.Write(ServerIP, PortNo, UsernameforChannel + objUtil.GetUUID(true) + profilename + backupsetname, datatowrite, channelParam.TokenServerTime.Token);
            }
            else if (channeltype == ChannelType.backupstatus)//Backupstatus
            {

                PersistentStorageReadWrite.Instance.Write(ServerIP, PortNo, UsernameforChannel + objUtil.GetUUID(true) + profilename + "_bkpstatus", datatowrite,channelParam.TokenServerTime.Token);
            }
            else if (channeltype == ChannelType.scheduler)//Schedule
            {
                PersistentStorageReadWrite.Instance.Write(ServerIP, PortNo, UsernameforChannel + objUtil.GetUUID(true) + profilename + "_sch", datatowrite, channelParam.TokenServerTime.Token);
            }
            else if (channeltype == ChannelType.settings)//Settings
            {
                PersistentStorageReadWrite.Instance.Write(ServerIP, PortNo, UsernameforChannel + objUtil.GetUUID(true) + profilename + "_setting", datatowrite,channelParam.TokenServerTime.Token);
            }
            else if (channeltype == ChannelType.log)//log
            {
                // The log channel drops the profile name when the Id is "1", giving "aliceU1_log"
                // instead of "aliceU1P_log", and is written through WriteLog.
                string profNameStr = APPID == "1" ? string.Empty : profilename;
                PersistentStorageReadWrite.Instance.WriteLog(ServerIP, PortNo, UsernameforChannel + objUtil.GetUUID(true) + profNameStr + "_log", datatowrite, channelParam.TokenServerTime.Token);
            }
            else if (channeltype == ChannelType.startstop)//start stop status
            {
                PersistentStorageReadWrite.Instance.WriteRemoteManageStatus(ServerIP, PortNo, UsernameforChannel + objUtil.GetUUID(true) + profilename + "_accstatus", datatowrite, channelParam.TokenServerTime.Token);
            }
            else if (channeltype == ChannelType.bkpsetnames)
            {
                PersistentStorageReadWrite.Instance.Write(ServerIP, PortNo, UsernameforChannel + objUtil.GetUUID(true) + profilename + "_bkpnames", datatowrite, channelParam.TokenServerTime.Token);
            }
            else if (channeltype == ChannelType.archivecleanup)//Archive cleanup
            {
                PersistentStorageReadWrite.Instance.Write(ServerIP, PortNo, UsernameforChannel + objUtil.GetUUID(true) + profilename + "_archivecleanup", datatowrite, channelParam.TokenServerTime.Token);
            }
        }

        /// <summary>
        /// Reads another machine's stored data, building names from the given old machine id and
        /// profile instead of this instance's. Only the four listed types read anything; any other
        /// type, or an exception, gives an empty string.
        /// </summary>
        public string PersistantStorageRead(string oldMacProfile, string oldMacID, ChannelType channelType)
        {
            string result = string.Empty;
            try
            {
                if (channelType == ChannelType.defaultbackupset)
                {
                    // Example: old profile "P" and machine "M" read UsernameforChannel + "M" + "P"
                    // + "Default BackupSet_P"; the profile appears twice.
                    string defaultbackupset = "Default BackupSet_" + oldMacProfile;
                    result = PersistentStorageReadWrite.Instance.Read(ServerIP, PortNo, UsernameforChannel + oldMacID + oldMacProfile + defaultbackupset, channelParam.TokenServerTime.Token); //backupset
                }
                else if (channelType == ChannelType.localbackupset)
                {
                    string localbackupset = "LocalBackupSet_" + oldMacProfile;
                    result = PersistentStorageReadWrite.Instance.Read(ServerIP, PortNo, UsernameforChannel + oldMacID + oldMacProfile + localbackupset, channelParam.TokenServerTime.Token); //backupset
                }
                else if (channelType == ChannelType.scheduler)
                {
                    result = PersistentStorageReadWrite.Instance.Read(ServerIP, PortNo, UsernameforChannel + oldMacID + oldMacProfile + "_sch", channelParam.TokenServerTime.Token); //schedule
                }
                else if (channelType == ChannelType.settings)
                {
                    result = PersistentStorageReadWrite.Instance.Read(ServerIP, PortNo, UsernameforChannel + oldMacID + oldMacProfile + "_setting", channelParam.TokenServerTime.Token); //settings
                }
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("Exception occured in PersistantStorageRead, " + ex.Message);
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Publishes the current server time as an encrypted &lt;item alivetime="..."/&gt; to this
        /// machine's _sysalive channel. It is called by startMachineChannels and by every
        /// alive-timer tick. The reply is ignored.
        /// </summary>
        private void WriteActiveTimeinServer()
        {
            string outdata = string.Empty;
            string result = string.Empty;
            try
            {
                string servertime = channelParam.TokenServerTime.GetServerTime();
                // A NOOP server time, compared in lower case, skips the write. A null time makes
                // ToLowerInvariant throw, and the catch ends the call without writing.
                if (servertime.ToLowerInvariant() != WebManageConstants.NOOP)
                {
                    string iniStr = string.Format("<item alivetime=\"{0}\"/>"
                                            , servertime);
                    if (RemoteUtil.RunOldAPI)
                    {
                        this.httpcall.HttpWebManagePost(this.ServerIP + ":" + this.PortNo,
                                                        "/" + WebManageConstants.OLDPUSH,
                                                        "?" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(this.UsernameforChannel + objUtil.GetUUID(true) + this.profilename + "_sysalive") + "&"
                                                        + WebManageConstants.CONTENT + "=" + Util.EncryptContent(iniStr) + "&"
                                                        + "st=" + this.channelParam.TokenServerTime.Token,
                                                        this.objUtil.GetProxyStatus(),
                                                        RemoteUtil.UseHttps ? "POST" : "GET",
                                                        out outdata);
                    }
                    else
                    {
                        this.httpcall.HttpWebManagePost(this.ServerIP + ":" + this.PortNo,
                                                        "/" + WebManageConstants.ENTRYPOINT
                                                        + "?" + WebManageConstants.API_ID + "=" + RemoteManagement.RemoteManageUtil.RemoteUtil.GetAPICommand(WebManageConstants.PUSH) + "&" + WebManageConstants.CNAME + "=" + Util.EncryptContent(this.UsernameforChannel + objUtil.GetUUID(true) + this.profilename + "_sysalive") + "&"
                                                        + WebManageConstants.CONTENT + "=" + Util.EncryptContent(iniStr) + "&"
                                                        + WebManageConstants.CON + "=1&" + WebManageConstants.ST + "=" + this.channelParam.TokenServerTime.Token,
                                                        string.Empty,
                                                        this.objUtil.GetProxyStatus(),
                                                        "GET",
                                                        out outdata);
                    }
                }
            }
            catch
            {
            }
        }
        
        void timer_BkpStatus_Elapsed(object sender, ElapsedEventArgs e)
        {
            string outdata = string.Empty;
            string result = string.Empty;
        }
        /// <summary>
        /// Reads this user's _prop_serv channel and returns its decrypted content when the reply
        /// type is present and not NOOP. Otherwise it returns an empty string; an exception also
        /// returns empty.
        /// </summary>
        public string ReadPropagationChannel()
        {
            string outdata = string.Empty;
            string result = string.Empty;
            try
            {
               
                if (RemoteUtil.RunOldAPI)
                {
                    httpcall.HttpWebManagePost(ServerIP + ":" + PortNo, "/" + WebManageConstants.OLDSUB, 
                                                    "?" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(UsernameforChannel + "_prop_serv") + "&seq=1&ps=1" +
                                                    "&st=" + channelParam.TokenServerTime.Token,
                                                    objUtil.GetProxyStatus(),
                                                    RemoteUtil.UseHttps? "POST":"GET",
                                                    out outdata);
                }
                else
                {
                    httpcall.HttpWebManagePost(ServerIP + ":" + PortNo, "/" + WebManageConstants.ENTRYPOINT +
                                            "?" + WebManageConstants.API_ID + "=" + RemoteManagement.RemoteManageUtil.RemoteUtil.GetAPICommand(WebManageConstants.SUB) + "&" + WebManageConstants.CNAME + "=" + Util.EncryptContent(UsernameforChannel + "_prop_serv") + "&" +
                                            WebManageConstants.SEQ + "=1&" + WebManageConstants.PS + "=1&" +
                                            WebManageConstants.CON + "=1&" + WebManageConstants.ST + "=" + channelParam.TokenServerTime.Token,
                                            string.Empty,
                                            objUtil.GetProxyStatus(),
                                            "GET",
                                            out outdata);
                }
                string type = Util.GetJsonAttribValue(WebManageConstants.TYPE, outdata);
                if (!string.IsNullOrEmpty(type) && type != WebManageConstants.NOOP)
                {
                    result = Util.GetJsonAttribValue(WebManageConstants.CONTENT, outdata);
                    result = Util.DecryptContent(result);
                }
                else
                {
                    // UpdatePersistant=1 is written to the local profile store only when the reply
                    // had no real type, including an empty reply after a failed request.
                    objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "UpdatePersistant", "1");
                }
            }
            catch (Exception)
            { }

            return result;
        }

        /// <summary>
        /// Registers once, ignoring the result, and never retries, unlike RegisterMachineDetails.
        /// The registration is sent with the current token before StartServerTime refreshes it, and
        /// the refresh runs even when Register returns false.
        /// </summary>
        public void ReRegisterandGetNewToken()
        {
            try
            {
                Register();
                channelParam.TokenServerTime.StartServerTime(ServerIP, PortNo);
            }
            catch (Exception fe)
            {
                RemoteLog.Write_Trace("ReRegisterandGetNewToken: " + fe.Message);
            }
        }

        /// <summary>
        /// Static variant of ReadPropagationChannel for the _master_prop_serv channel, usable
        /// without an instance. It builds its own HttpConnect and Util from the parameters, and
        /// unlike the instance method it writes nothing locally when the channel is empty.
        /// </summary>
        public static string ReadMasterPropagationChannel(ChannelParams channelParamObj)
        {
            string outdata = string.Empty;
            string result = string.Empty;
            try
            {
                HttpConnect httpcall = new HttpConnect(channelParamObj.AppPath, channelParamObj.ExePath);
                Util objUtil = new Util(channelParamObj.AppPath, channelParamObj.ExePath);
                if (RemoteUtil.RunOldAPI)
                {
                    httpcall.HttpWebManagePost(channelParamObj.ServerIP + ":" + channelParamObj.PortNo, "/" + WebManageConstants.OLDSUB,
                                                    "?" + WebManageConstants.CNAME + "=" + HttpUtility.UrlEncode(channelParamObj.UsernameforChannel + "_master_prop_serv") +
                                                    "&seq=1&ps=1&st=" + channelParamObj.TokenServerTime.Token, objUtil.GetProxyStatus(), RemoteUtil.UseHttps ? "POST" : "GET", out outdata);
                }
                else
                {
                    httpcall.HttpWebManagePost(channelParamObj.ServerIP + ":" + channelParamObj.PortNo, "/" + WebManageConstants.ENTRYPOINT +
                                            "?" + WebManageConstants.API_ID + "=" + RemoteManagement.RemoteManageUtil.RemoteUtil.GetAPICommand(WebManageConstants.SUB) + "&" + WebManageConstants.CNAME + "=" + Util.EncryptContent(channelParamObj.UsernameforChannel + "_master_prop_serv") + "&" +
                                            WebManageConstants.SEQ + "=1&" + WebManageConstants.PS + "=1&" +
                                            WebManageConstants.CON + "=1&" + WebManageConstants.ST + "=" + channelParamObj.TokenServerTime.Token,
                                            string.Empty,
                                            objUtil.GetProxyStatus(),
                                            "GET",
                                            out outdata);
                }
                string type = Util.GetJsonAttribValue(WebManageConstants.TYPE, outdata);
                if (!string.IsNullOrEmpty(type) && type != WebManageConstants.NOOP)
                {
                    result = Util.GetJsonAttribValue(WebManageConstants.CONTENT, outdata);
                    result = Util.DecryptContent(result);
                }
            }
            catch (Exception)
            { }

            return result;
        }

        /// <summary>
        /// Disabling stops every browser's channels but keeps the monitor thread and timers; the
        /// loop then only sleeps, and Register and the parsers return early. Re-enabling only sets
        /// the flag, and the next poll rebuilds the browser list and its channels.
        /// </summary>
        public void DisableEnableRemoteManage(bool enable)
        {
            try
            {
                isRemoteManageEnabled = enable;
                if(!enable)
                {
                    StopAllChannels(false);
                    connectedbrowserlist.Clear();
                }

            }
            catch { }
        }
    }  
    
}
