/*
 * Links each logged-in profile on this machine to a web management service through one shared
 * instance reached via Instance. For each profile it builds ChannelParams from per-user ini values
 * and opens a ConnectedChannels object. When APPID is "1" it also opens a MasterPropagationChannel
 * that all profiles of one user share. Local TCP messages and channel events go through handlers
 * that read or clear flags in remotemanage.ini and send item strings back through SendData. A
 * timer and network events re-read settings and restart channels whose server or protocol changed.
 * StartWebManagement opens the first channels.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using RemoteManagement.RemoteManageUtil;
using RemoteManagement.Channels;
using IDComponent;
using IDComponent.TCP;
using System.IO;
using System.Reflection;
using IDComponent.Utility;
using System.Web.Script.Serialization;
using System.Web;

using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using System.Management;
using System.Globalization;
using System.Xml.XPath;
using IDComponent.MFTEnumeration;
using IDComponent.Impersonation;

namespace BrimeRel.RemoteManage
{
    /// <summary>
    /// handler class for Remote Manage
    /// </summary>
    class CloudManagement
    {
        /// <summary>
        /// Util built only from the application and executable paths, with no profile bound. It
        /// does the machine-wide reads, most per-user reads and all writes to the flag files.
        /// Methods that need a profile-bound view create their own objUtil1 for that profile
        /// instead.
        /// </summary>
        private IDComponent.Utility.Util objUtil = null;
        /// <summary>
        /// Implements the singleton pattern
        /// <para>Singleton instance for the <see cref="CloudManagement"></see> class</para>
        /// </summary>
        private static CloudManagement instance;

        /// <summary>
        /// profileChannelList
        /// </summary>
        private Dictionary<string, RemoteManagement.Channels.ConnectedChannels> profileChannelList;
        /// <summary>
        /// remote manage ini file name
        /// </summary>
        private const string WEBMANAGEINI = "remotemanage.ini";
        /// <summary>
        /// private Dictionary collection of PropagationChannel objects for remote manage channel update
        /// </summary>
        private Dictionary<string, PropagationChannel> propagationChannels;
        /// <summary>
        /// private Dictionary collection of MasterPropagationChannel objects, for username tokens
        /// </summary>
        private Dictionary<string, MasterPropagationChannel> masterPropagationChannels;
        /// <summary>
        /// userProfileMapping
        /// </summary>
        private Dictionary<string, List<string>> userProfileMapping;
        /// <summary>
        /// private lockobj
        /// </summary>
        private object lockobj;
        /// <summary>
        /// System.Threading.Timer used to check for network change
        /// </summary>
        private System.Threading.Timer _timer;

        /// <summary>
        /// Variable to hold app path
        /// </summary>
        private string APPPATH = string.Empty;
        /// <summary>
        /// Variable to hold Executable path
        /// </summary>
        private string EXEPATH = string.Empty;
        /// <summary>
        /// Variable to hold driver drive
        /// </summary>
        private string ELMERAIDRIVE = string.Empty;
        /// <summary>
        /// Variable to hold common drive
        /// </summary>
        private string IBCOMMON = string.Empty;
        /// <summary>
        /// Variable to hold schedule file
        /// </summary>
        private string SCHDATAFILE = string.Empty;
        /// <summary>
        /// Variable to hold drive ini file
        /// </summary>
        private string IBWINIDRIVEINI = string.Empty;
        /// <summary>
        /// Variable to hold server ini file
        /// </summary>
        private string IBWINSERVERINI = string.Empty;
        /// <summary>
        /// Variable to hold user ElmeRa
        /// </summary>
        private string ELMERAID = "_295A88EC";
        /// <summary>
        /// Variable to hold BackupID
        /// </summary>
        private int BackupID = 0;
        /// <summary>
        /// Variable to hold RestoreID
        /// </summary>
        private int RestoreID = 0;
        /// <summary>
        /// Variable to holds schedule backup ID
        /// </summary>
        private int SchBkpID = 0;
        /// <summary>
        /// Variable to hold application ID (S-IBWin1/P-IBWin2/WL-IBWin3/CP-IBWin4)
        /// </summary>
        string APPID = string.Empty;

        /// <summary>
        /// Default constructor
        /// </summary>
        private CloudManagement()
        {
            // Both paths are fixed for the life of the process. Every ini path below is built as
            // APPPATH + IBCOMMON + "\\" plus a user or profile folder, so these must be set before
            // any channel work starts.
            APPPATH = IDComponent.Utility.Util.GetLocalPath();
            EXEPATH = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            objUtil = new IDComponent.Utility.Util(APPPATH, EXEPATH);
            lockobj = new object();
            // These resource values name the ini section (ELMERAIDRIVE), the common folder
            // (IBCOMMON) and the schedule and ini file names. They are read once and then reused
            // by every read and write in the class.
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            SCHDATAFILE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("schDataFile");
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            APPID = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Id");
            string webManageConstant = string.Empty;
            // RMENC is read from the machine-wide drive ini, not from a user folder. The value
            // decides whether the old API layout is used.
            objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "RMENC", ref webManageConstant);
            // RunOldAPI is true only when RMENC is exactly "0". An empty or missing value leaves
            // it false, at least until the HTTPS check below overrides it.
            RemoteUtil.RunOldAPI = !string.IsNullOrEmpty(webManageConstant) && webManageConstant == "0";
            string httpsConstant = string.Empty;
            // EnableHttps is read from the same machine-wide ini. Afterwards it picks the key
            // family, NOTIFYSERVERIP_RM_HTTPS or NOTIFYSERVERIP_RM, that GetChannelParams and the
            // restart logic read.
            objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "EnableHttps", ref httpsConstant);
            if (string.IsNullOrEmpty(httpsConstant) || httpsConstant == "1")
            {
                RemoteUtil.UseHttps = true;
                RemoteUtil.RunOldAPI = true;
            }
                
            else
                RemoteUtil.UseHttps = false;
            // ConvertToOldAPI is called here and again on every timer pass while RunOldAPI is set.
            // The constants it switches are therefore rewritten each time the flag stays true.
            if (RemoteUtil.RunOldAPI)
                WebManageConstants.ConvertToOldAPI();

            // All four dictionaries are created before the event subscriptions and the timer
            // below. Handlers that fire right away therefore never see a null collection.
            profileChannelList = new Dictionary<string, RemoteManagement.Channels.ConnectedChannels>();
            propagationChannels = new Dictionary<string, PropagationChannel>();
            masterPropagationChannels = new Dictionary<string, MasterPropagationChannel>();
            userProfileMapping = new Dictionary<string, List<string>>();
            // TCPIP.Instance is shared, so from here on every local message and every server-sent
            // message reaches this singleton's handlers for as long as the process runs.
            TCPIP.Instance.MessageReceived += Instance_MessageReceived;
            TCPIP.Instance.ServerMessageSent += Instance_ServerMessageSent;
            // The event is only passed as the timer's state object. CheckForNotifyIPChange ignores
            // its state argument.
            System.Threading.AutoResetEvent autoEvent = new System.Threading.AutoResetEvent(false);
            // The timer first fires 30000 ms (30 s) after construction and then every 3600000 ms
            // (one hour). Each tick runs CheckForNotifyIPChange on a thread-pool thread.
            _timer = new System.Threading.Timer(new TimerCallback(CheckForNotifyIPChange), autoEvent, 30000, 3600000);
            // Every availability change, up or down, calls ConnectionStatusChanged.
            // GetAllPropagatedData then checks the current state itself.
            NetworkManager.NetworkManager.AvailabilityChanged += new NetworkManager.NetworkConnectionStatusChangedHandler(ConnectionStatusChanged);
        }

        /// <summary>
        /// handles the network status change event
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event parameters</param>
        void ConnectionStatusChanged(object sender, NetworkManager.NetworkConnectionStatusChangedArgs e)
        {
            // Availability is not taken from the event arguments. GetAllPropagatedData asks
            // NetworkManager again, so a drop in the network only logs a trace.
            GetAllPropagatedData();
        }

        /// <summary>
        /// get all propagated data if net is available
        /// </summary>
        private void GetAllPropagatedData()
        {
            // Runs only when the network is up. It then pulls pending propagated data for every
            // logged-in profile, so changes made remotely while the machine was offline are
            // applied.
            if (NetworkManager.NetworkManager.IsAvailable)//if network state is up
            {
                RemoteLog.Write_Trace("Network is available.");
                // Keys are profile names and values are user names. Profiles are passed on as the
                // profile argument and values as the user, lowercased for channel lookups.
                Dictionary<string, string> loggedinprofileusers = objUtil.GetLoggedInProfileUsers();
                foreach (KeyValuePair<string, string> keyValue in loggedinprofileusers)//get all logged in users
                {
                    IDComponent.Utility.Util objUtil1 = new IDComponent.Utility.Util(APPPATH, EXEPATH, keyValue.Key);
                    // For APPID "4", a user whose ACCTYPE is "ibwin" in any letter case is
                    // skipped. Neither its propagation nor its master data is read.
                    if (APPID == "4")
                    {
                        string acctype = string.Empty;
                        objUtil1.ReadUserProfile(APPPATH + IBCOMMON + "\\" + keyValue.Value.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref acctype);
                        if (acctype.ToLowerInvariant() == "ibwin")
                        {
                            RemoteLog.Write_Trace(keyValue.Value + " old user");
                            continue;
                        }
                    }
                    // Builds fresh parameters for each profile. GetChannelParams returns null when
                    // no notify server IP is stored or when StartServerTime fails, and in that
                    // case the propagation update is skipped.
                    ChannelParams newChannel = GetChannelParams(keyValue.Value.ToLowerInvariant(), keyValue.Key);//get channel params if valid
                    // The running channel is looked up by a case-insensitive match on the profile
                    // name. If none matches, the default pair's Value is null, and the catch in
                    // UpdatefromPropagationChannel ends that call with no effect.
                    if (newChannel != null)
                        UpdatefromPropagationChannel(newChannel.Username, profileChannelList.Where(x => x.Key.ToLowerInvariant() == newChannel.ProfileName.ToLowerInvariant()).FirstOrDefault().Value);//update from propagated data

                    // Master parameters are read for every APPID here. GetMasterChannelParams
                    // returns null for unpaid-without-special or personal plans, when a server IP
                    // is missing, or when the server time cannot be started.
                    ChannelParams channelParmObj = GetMasterChannelParams(keyValue.Value.ToLowerInvariant(), keyValue.Key);//get master channel params
                    // Passing true as forceupdate hands the master data to ParasePropagationData
                    // as a forced update.
                    if (channelParmObj != null)
                        UpdatefromMasterPropagationChannel(channelParmObj, true);//update from propagated data if valid
                }
                // Returns early so that the "not available" trace below is written only when the
                // network check fails.
                return;
            }
            RemoteLog.Write_Trace("Network is not available");
        }

        /// <summary>
        /// handles notify ip change
        /// </summary>
        /// <param name="state">call back object</param>
        private void CheckForNotifyIPChange(object state)
        {
            // Hourly maintenance for each logged-in profile. It stops suspended accounts, restarts
            // channels whose notify server changed, and restarts them again if the HTTPS setting
            // changed since the last pass.
            Dictionary<string, string> loggedinprofileusers = objUtil.GetLoggedInProfileUsers();
            foreach (KeyValuePair<string, string> keyValue in loggedinprofileusers)
            {
                string isautoadopt = string.Empty;
                // AdoptLogout "1" skips the profile completely, including the HTTPS re-check at
                // the end of this loop body.
                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + keyValue.Value + "\\", IBWINSERVERINI, ELMERAIDRIVE, "AdoptLogout", ref isautoadopt);
                if (isautoadopt == "1")//no need to send notify requests for autoadopted machines
                    continue;
                IDComponent.Utility.Util objUtil1 = new IDComponent.Utility.Util(APPPATH, EXEPATH, keyValue.Key);
                string suspended = string.Empty;
                // ACCSTATUS is read through the profile-bound Util. The values "C" and "E" stop
                // the profile's connected channels. This path leaves the master propagation
                // channel running.
                objUtil1.ReadUserProfile(APPPATH + IBCOMMON + "\\" + keyValue.Value + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCSTATUS", ref suspended);
                if (suspended == "C" || suspended == "E")
                {
                    Stop(keyValue.Key);
                }
                else
                {
                    // The APPID "4" skip on "ibwin" accounts uses continue, so for those users the
                    // HTTPS re-check below is also skipped.
                    if (APPID == "4")
                    {
                        string acctype = string.Empty;
                        objUtil1.ReadUserProfile(APPPATH + IBCOMMON + "\\" + keyValue.Value.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref acctype);
                        if (acctype.ToLowerInvariant() == "ibwin")
                        {
                            RemoteLog.Write_Trace(keyValue.Value + " old user");
                            continue;
                        }
                    }
                    // Compares the stored notify server IP with the running channels and restarts
                    // them when they differ. If no channels exist yet, it starts them through
                    // LoginChanged.
                    CheckandRestartChannels(keyValue.Value, keyValue.Key);
                }

                // The protocol in effect before this profile's pass is saved so a change can be
                // detected. The setting is machine-wide, so normally only the first profile
                // processed after the change sees the difference.
                bool prevUseHttps = RemoteUtil.UseHttps;
                string httpsConstant = string.Empty;
                // Same parsing as the constructor: an empty value or "1" enables HTTPS and forces
                // RunOldAPI. RunOldAPI is never reset to false on this path.
                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "EnableHttps", ref httpsConstant);
                if (string.IsNullOrEmpty(httpsConstant) || httpsConstant == "1")
                {
                    RemoteUtil.UseHttps = true;
                    RemoteUtil.RunOldAPI = true;
                }
                else
                    RemoteUtil.UseHttps = false;


                if (RemoteUtil.RunOldAPI)
                    WebManageConstants.ConvertToOldAPI();

                // When the protocol flips, the profile's connected channels are stopped and
                // started again without force-enable. The new channels then read the notify IP key
                // for the new protocol.
                if (prevUseHttps != RemoteUtil.UseHttps)//restart the channels if the protocol has changed
                {
                    RemoteLog.Write_Trace("Shifting to http: " + RemoteUtil.UseHttps);
                    Stop(keyValue.Key);
                    Start(keyValue.Value, keyValue.Key,false);
                }
            }
        }

        /// <summary>
        /// get handler object
        /// </summary>
        public static CloudManagement Instance
        {
            // Lazy creation on first access. The constructor subscribes to TCP and network events
            // and starts the timer, so that first access also switches on all background activity.
            get
            {
                if (instance == null)
                    instance = new CloudManagement();
                return instance;
            }
        }

        /// <summary>
        /// handles the ServerMessageSent event
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event args object</param>
        void Instance_ServerMessageSent(object sender, MessageEventArgs e)
        {
            // Reacts to messages the local TCP server has sent. Progress is rewritten into a
            // tagged item for the browser, a backup or restore result becomes log, status and stop
            // notices, and scheduler commands are re-sent.
            string content = string.Empty;
            try
            {
                if (e.Message.Type == MessageType.ProgressResponse)
                {
                    ProgressResponse response = e.Message as ProgressResponse;
                    // Only backup, scheduled backup, restore and CDP progress is forwarded, and
                    // only when the contents end in a self-closing "/>".
                    if ((response.OpType == OpType.Backup || response.OpType == OpType.SchBackup || response.OpType == OpType.Restore || response.OpType == OpType.CDP) && e.Message.Contents.EndsWith("/>"))
                    {
                        // The text is cut down to the last item element so tags can be added. For
                        // example, `<r><item p="40"/>` becomes `<item p="40"` and then `<item
                        // p="40" prgtype="1" gid="0"/>` for a manual backup. If there is no
                        // "<item", IndexOf gives -1, Remove throws, and the outer catch logs it.
                        content = e.Message.Contents.Remove(0, e.Message.Contents.IndexOf("<item"));
                        content = content.Remove(content.LastIndexOf("/>"));
                        // prgtype codes: 1 manual backup, 2 scheduled backup, 3 restore, 4 CDP.
                        // Scheduled and manual backups both take gid from BackupID, and restore
                        // and CDP both take it from RestoreID.
                        if (response.OpType == OpType.SchBackup)
                            content += " prgtype=\"2\" gid=\"" + BackupID + "\"/>";
                        else if (response.OpType == OpType.Backup)
                            content += " prgtype=\"1\" gid=\"" + BackupID + "\"/>";
                        else if (response.OpType == OpType.Restore)
                            content += " prgtype=\"3\" gid=\"" + RestoreID + "\"/>";
                        else if (response.OpType == OpType.CDP)
                            content += " prgtype=\"4\" gid=\"" + RestoreID + "\"/>";

                        // Progress is sent only while a browser is attached to the profile's
                        // channels. A missing channel counts as not connected.
                        if (IsBrowserConnected(e.Message.ProfileName))
                        {
                            SendDataDetails objinfo = new SendDataDetails();
                            objinfo.profilename = e.Message.ProfileName;
                            objinfo.channeltype = ChannelType.progress;
                            objinfo.datatosend = content;
                            SendData(objinfo);
                        }
                    }
                }
                else if (e.Message.Type == MessageType.BackupRestoreResult && e.Message is BackupRestoreResult)
                {
                    // Every result first pushes the latest 30 units of log, the same argument the
                    // websock log request fills from noofdays, to the browser's log channel.
                    BackupRestoreResult bkpResult = e.Message as BackupRestoreResult;
                    SendDataDetails objinfolog = new SendDataDetails();
                    objinfolog.profilename = bkpResult.ProfileName;
                    objinfolog.username = bkpResult.UserName;
                    objinfolog.channeltype = ChannelType.log;
                    objinfolog.datatowrite = (new LogviewProcess(APPPATH, EXEPATH)).ReadLatestLogs(bkpResult.UserName, 30);
                    SendData(objinfolog);

                    // SendData starts a new thread for each send. The 50 ms pauses space out the
                    // log, status and stop messages, but they do not strictly guarantee arrival
                    // order.
                    Thread.Sleep(50);
                    if (bkpResult.OpType.ToLowerInvariant() == "backup" || bkpResult.OpType.ToLowerInvariant() == "schbackup" || bkpResult.OpType.ToLowerInvariant() == "restore")
                    {
                        // Server time is preferred as the status timestamp. An empty result, for
                        // example when the profile has no channels, falls back to
                        // Util.DatetimeToLong(DateTime.Now).
                        string datatwrite = GetserverTime(bkpResult.ProfileName);

                        string content1 = string.Empty;
                        string success = string.Empty;
                        // LastBackupStatus from the user's server ini takes priority when it has
                        // at least three characters. Only its first character is kept, so "1xy"
                        // becomes "1".
                        objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + bkpResult.UserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "LastBackupStatus", ref success);
                        // Otherwise the status comes from the result itself. It is "0" only when
                        // Errors is empty and Result is true, and "1" in every other case.
                        if(!string.IsNullOrEmpty(success) && success.Length >= 3)
                            success = success[0].ToString();
                        else
                            success = (string.IsNullOrEmpty(bkpResult.Errors) && bkpResult.Result) ? "0" : "1";

                        // The status item always reports inprogress="0", because it describes a
                        // finished operation.
                        if (!string.IsNullOrEmpty(datatwrite))
                            content1 = string.Format("<item inprogress=\"0\" status=\"{0}\" time=\"{1}\"/>", success, datatwrite);
                        else
                            content1 = string.Format("<item inprogress=\"0\" status=\"{0}\" time=\"{1}\"/>", success, Util.DatetimeToLong(DateTime.Now));

                        RemoteLog.Write_Trace("[BackupRestoreResult] : " + content1);

                        try
                        {
                            // masterPropagationChannels is filled only when APPID is "1".
                            // Elsewhere the indexer throws, and the empty catch just skips the
                            // admin update.
                            masterPropagationChannels[bkpResult.ProfileName].UpdateBkpStatustoAdmin(bkpResult.ProfileName, success);
                        }
                        catch { }

                        // A restore still sends its log and stop notice, but it does not replace
                        // the last backup status the browser shows.
                        if (bkpResult.OpType.ToLowerInvariant() != "restore")
                        {
                            SendDataDetails data = new SendDataDetails();
                            data.channeltype = ChannelType.backupstatus;
                            data.profilename = e.Message.ProfileName;
                            data.datatowrite = content1;
                            SendData(data);
                        }


                        // The defaults of 1 and 0 are always replaced, since only backup,
                        // schbackup and restore reach this point. Here a scheduled backup takes
                        // SchBkpID, unlike its progress messages, which use BackupID.
                        int prgType = 1, gid = 0;
                        if (bkpResult.OpType.ToLowerInvariant() == "schbackup")
                        {
                            prgType = 2;
                            gid = SchBkpID;
                        }
                        else if (bkpResult.OpType.ToLowerInvariant() == "backup")
                        {
                            prgType = 1;
                            gid = BackupID;
                        }
                        else if (bkpResult.OpType.ToLowerInvariant() == "restore")
                        {
                            prgType = 3;
                            gid = RestoreID;
                        }


                        Thread.Sleep(50);
                        // The desc="?stop" item uses the same prgtype and gid as the progress
                        // items, so the browser can close the matching progress display.
                        string content2 = string.Format("<item desc=\"?stop\" prgtype=\"{0}\" gid=\"{1}\"/>", prgType.ToString(), gid);
                        SendDataDetails objinfo1 = new SendDataDetails();
                        objinfo1.profilename = e.Message.ProfileName;
                        objinfo1.channeltype = ChannelType.progress;
                        objinfo1.datatosend = content2;
                        SendData(objinfo1);
                    }
                }
                else if (e.Message.Type == MessageType.TCPCommand && e.Message is TCPCommand)
                {
                }
                else if (e.Message is RemoteManageSchCommand)
                {
                    // A scheduler command sent by the local server is answered the same way as one
                    // received, by pushing the schedule to the profile's channels.
                    SchedulerFormat(e.Message);
                }


            }
            catch (Exception ex)
            {
                // Any failure is logged and the event is dropped. Later messages are still
                // handled.
                RemoteLog.Write_Trace("Instance_ServerMessageSent: " + ex.Message);
            }
        }

        /// <summary>
        /// gets the old machine configuration and data
        /// </summary>
        /// <param name="message">incoming message</param>
        private void GetOldMachineData(TCPMessage message)
        {
            try
            {
                // Moves an adopted machine's backup sets, schedules and settings from persistent
                // storage to the current profile. It feeds each through
                // connectedchannel_DataReceived as if the browser had sent it, then reports the
                // adoption.
                RemoteManageAdoptionRequestCommand objAdoption = message as RemoteManageAdoptionRequestCommand;
                RemoteLog.Write_Trace("RemoteManageAdoptionRequestCommand received.");
                // When old data is not requested, only SendAdoptionDetails runs. IsDataPropagated
                // is not set in that case.
                if (objAdoption.IsOldDataRequired)
                {
                    // Default and local backup sets are read separately, but both are later
                    // written as the single backupset channel type.
                    ChannelType[] channelTypes = new ChannelType[] { ChannelType.defaultbackupset, ChannelType.localbackupset, ChannelType.scheduler, ChannelType.settings };
                    foreach (ChannelType channelType in channelTypes)
                    {
                        // Storage is read through the current profile's channel, keyed by the old
                        // machine's profile and MAC ID. An empty result skips that channel type.
                        string content = profileChannelList[objAdoption.CurrentProfName].PersistantStorageRead(objAdoption.OldMachineProfile, objAdoption.OldMacID, channelType);
                        if (!string.IsNullOrEmpty(content))
                        {
                            RemoteLog.Write_Trace("[CONTENT] : " + content);
                            string datatowrite = content;
                            //parse backupset path and remove stats
                            if (channelType == ChannelType.defaultbackupset || channelType == ChannelType.localbackupset)
                            {
                                // Backup set data may be compressed JSON. The non-short-circuit &
                                // below still requires both a successful decompression and
                                // non-empty output before the JSON is parsed.
                                bool success = Util.DecompressString(content, ref datatowrite);
                                RemoteLog.Write_Trace("[AFTER-COMPRESSION] : " + datatowrite);
                                if (!string.IsNullOrEmpty(datatowrite) & success)
                                {
                                    JavaScriptSerializer deserializer = new JavaScriptSerializer();
                                    // Only the path of each BackupsetStats entry is kept. This
                                    // drops the other stored fields and leaves one path per line.
                                    List<BackupsetStats> bksetInfo = deserializer.Deserialize<List<BackupsetStats>>(datatowrite);
                                    datatowrite = string.Join(Environment.NewLine, bksetInfo.Select(x => x.path));
                                }
                                else
                                    datatowrite = content;
                                // The set name is derived from the current profile, so "Default
                                // BackupSet_" + profile or "LocalBackupSet_" + profile. The old
                                // machine's paths are merged into that set.
                                List<string> bkpContent = new List<string>();
                                string bkpSetName = channelType == ChannelType.defaultbackupset ? "Default BackupSet_" : "LocalBackupSet_";
                                bkpSetName += objAdoption.CurrentProfName;
                                objUtil.GetBackupSetContent(bkpSetName, objAdoption.UserName, ref bkpContent);//get the default backupset
                                bkpContent.AddRange(datatowrite.Split(new string[] { Environment.NewLine }, StringSplitOptions.None));//merge it with the backupset created
                                // The merge removes duplicates without regard to case, so C:\Data
                                // and c:\data collapse into a single entry.
                                bkpContent = bkpContent.Distinct(StringComparer.InvariantCultureIgnoreCase).ToList();
                                List<string> finalbkpset = new List<string>();
                                // Content that starts with "/" skips the sub-path pruning in
                                // PrepareBackupset and is kept as merged.
                                if (!datatowrite.StartsWith("/"))//its a relative path - proceed only if its not a root directory ('/')
                                    finalbkpset = PrepareBackupset(bkpContent);//initial test script for parsing a backup set
                                else
                                    finalbkpset = bkpContent;
                                // The header line carrying the URL-decoded set name is added only
                                // when paths remain. An empty result leaves datatowrite as the
                                // decompressed paths, with no header.
                                if (finalbkpset.Count > 0)
                                {
                                    datatowrite = string.Join(Environment.NewLine, finalbkpset.Distinct(StringComparer.InvariantCultureIgnoreCase));
                                    datatowrite = "<backupsetname=\"" + HttpUtility.UrlDecode(bkpSetName) + "\"/>" + Environment.NewLine + datatowrite;
                                }
                                RemoteLog.Write_Trace("[AFTER-BKPSETPARSING] : " + datatowrite);
                            }
                            else if (channelType == ChannelType.scheduler)//parse scheduler data
                            {
                                // Schedule lines are rebuilt one at a time. A line with no
                                // bksetname attribute is copied unchanged.
                                datatowrite = string.Empty;
                                foreach (string data in content.Split(new string[] { Environment.NewLine }, StringSplitOptions.None))
                                {
                                    string newdata = string.Empty;
                                    string val = Util.GetAttributeValue("bksetname=\"", data);
                                    if (string.IsNullOrEmpty(val))
                                    {
                                        datatowrite += (string.IsNullOrEmpty(newdata) ? data : newdata) + Environment.NewLine;
                                        continue;
                                    }
                                    // A line whose set name starts with "Default" or "Local" and
                                    // contains the old profile name is rewritten. For example,
                                    // bksetname="Default BackupSet_old" ProfileUser="old" becomes
                                    // bksetname="Default BackupSet_new" ProfileUser="new". Every
                                    // other line that names a set is dropped.
                                    if (val.StartsWith("Default") || val.StartsWith("Local"))
                                    {
                                        if (val.Contains(objAdoption.OldMachineProfile))
                                        {
                                            string oldProf = "ProfileUser=\"" + objAdoption.OldMachineProfile + "\"";
                                            string newProf = "ProfileUser=\"" + objAdoption.CurrentProfName + "\"";
                                            newdata = data.Replace(oldProf, newProf);
                                            string oldName = "bksetname=\"" + val + "\"";
                                            string newName = val.StartsWith("Default") ? "Default BackupSet_" : "LocalBackupSet_";
                                            newName = "bksetname=\"" + newName + objAdoption.CurrentProfName + "\"";
                                            datatowrite += newdata.Replace(oldName, newName) + Environment.NewLine;
                                        }
                                    }
                                }
                            }
                            else if (channelType == ChannelType.settings)//parse settings data
                            {
                                // The txt_mpc value is replaced with the current computer name
                                // from GetCompName, and the pipe-separated exclusion lists are
                                // then turned into one entry per line.
                                string bkpmpc = Util.GetAttributeValue("txt_mpc=\"", content);
                                string oldmpc = "txt_mpc=\"" + bkpmpc + "\"";
                                string computerName = objUtil.GetCompName(objAdoption.UserName);
                                string newmpc = "txt_mpc=\"" + computerName + "\"";
                                datatowrite = datatowrite.Replace(oldmpc, newmpc);
                                datatowrite = ParseExcludedData(datatowrite);
                            }

                            RemoteLog.Write_Trace("Transferring channel : " + channelType + ", data : " + datatowrite);
                            WebManageDataDetails connectchanneldata = new WebManageDataDetails();
                            connectchanneldata.Username = objAdoption.UserName;
                            connectchanneldata.ProfileName = objAdoption.CurrentProfName;
                            // Both backup set types go out as ChannelType.backupset. The other
                            // types keep their own channel type.
                            connectchanneldata.DataType = channelType == ChannelType.defaultbackupset || channelType == ChannelType.localbackupset ? ChannelType.backupset : channelType;
                            connectchanneldata.Data = datatowrite;
                            // The data is handed to the same handler as browser data, so it is
                            // written locally through RequestProcess.ParseRequest.
                            connectedchannel_DataReceived(connectchanneldata);
                        }
                    }
                    // This is set once after all four channel types are done, whether or not any
                    // of them had content.
                    RemoteUtil.IsDataPropagated = true;
                }
                // This runs even when old data was not requested. If the current profile has no
                // channels, the indexer throws and the empty catch skips the report.
                profileChannelList[objAdoption.CurrentProfName].SendAdoptionDetails(objAdoption.OldMachineProfile, objAdoption.OldMacID, objAdoption.OldDeviceID);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// parses the schedule time format
        /// </summary>
        /// <param name="nxtTrfValue">event</param>
        /// <returns>parsed event</returns>
        private string ParseSchTimeFormat(string nxtTrfValue)
        {
            // Accepts three input layouts and always produces "MM-dd-yyyy H:mm:ss". An input that
            // matches none of them is returned unchanged.
            string parsedvalue = string.Empty;
            try
            {
                // The first attempt re-parses text already in the target layout, which normalises
                // hour padding, for example "07" to "7".
                parsedvalue = DateTime.ParseExact(nxtTrfValue, "MM-dd-yyyy H:mm:ss", CultureInfo.InvariantCulture).ToString("MM-dd-yyyy H:mm:ss", CultureInfo.InvariantCulture);
            }
            catch { }
            if (string.IsNullOrEmpty(parsedvalue))
                try
                {
                    // DateTime.ParseExact converts an input that carries a zzz offset to local
                    // time before it is formatted.
                    parsedvalue = DateTime.ParseExact(nxtTrfValue, "yyyy-MM-dd HH:mm:ss zzz", CultureInfo.InvariantCulture).ToString("MM-dd-yyyy H:mm:ss", CultureInfo.InvariantCulture);
                }
                catch { }
            if (string.IsNullOrEmpty(parsedvalue))
                try
                {
                    parsedvalue = DateTime.ParseExact(nxtTrfValue, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture).ToString("MM-dd-yyyy H:mm:ss", CultureInfo.InvariantCulture);
                }
                catch { }
            // Each failed attempt leaves parsedvalue empty, so the next layout is tried only after
            // the previous one threw.
            if (!string.IsNullOrEmpty(parsedvalue))
                return parsedvalue;
            return nxtTrfValue;
        }

        /// <summary>
        /// verifies and polishes the backupset content
        /// </summary>
        /// <param name="bkpContent">backupset content list</param>
        /// <returns>polished backupset content</returns>
        private List<string> PrepareBackupset(List<string> bkpContent)
        {
            // The caller's list is sorted in place. That reorders the list the caller passed in as
            // well as the result.
            bkpContent.Sort();
            List<string> finalbkpset = new List<string>();
            List<string> tempbkpset = new List<string>();
            List<string> foldersetlist = new List<string>();
            List<string> filelist = new List<string>();
            try
            {
                // foreach walks the original sorted list. Each reassignment of bkpContent builds a
                // new list, so the enumeration is never invalidated, while the lambda below reads
                // the latest pruned list.
                foreach (string bkpitem in bkpContent)
                {
                    // Collects entries for which IsSubPathOf(bkpitem) is true, other than the item
                    // itself. For example, if C:\a\b.txt is reported under C:\a\, only C:\a\
                    // survives.
                    tempbkpset.AddRange(bkpContent.Where(x => (x.IsSubPathOf(bkpitem) && x != bkpitem)));
                    // Except also removes duplicates, so repeated paths collapse to one as the
                    // pruning goes on.
                    bkpContent = bkpContent.Except(tempbkpset).ToList();
                }

                // Entries ending in a backslash are placed first, followed by all other entries in
                // sorted order.
                foldersetlist.AddRange(bkpContent.Where(a => a.EndsWith(@"\")));
                filelist.AddRange(bkpContent.Except(foldersetlist));
                finalbkpset.AddRange(foldersetlist);
                finalbkpset.AddRange(filelist);
                return finalbkpset;
            }
            catch (Exception)
            {
                RemoteLog.Write_Trace("Exception occured in PrepareBackupset");
                return finalbkpset;
            }
            finally
            {
                // Only the working lists are cleared. finalbkpset holds its own copies of the
                // strings, so the returned list is unaffected.
                tempbkpset.Clear();
                foldersetlist.Clear();
                filelist.Clear();
            }
        }

        /// <summary>
        /// handles the MessageReceived event
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="message">incoming message</param>
        void Instance_MessageReceived(object sender, TCPMessage message)
        {
            try
            {
                // Dispatches local TCP messages by type. Each branch answers the browser through
                // SendData or starts or stops channels, and most of them refresh the master
                // channel's alive time.
                if (message is RemoteManageSchCommand)
                {
                    SchedulerFormat(message);
                    try
                    {
                        // The alive time is refreshed only if a master channel exists for the
                        // profile, which requires APPID "1".
                        if (masterPropagationChannels.Keys.Contains(message.ProfileName))
                        {
                            masterPropagationChannels[message.ProfileName].UpdateAliveTimetoAdmin(false);
                        }
                    }
                    catch { }
                }
                else if (message is RemoteManageBkpSetCommand || message is BackupSetChangedFromContextMenu)//backupset request and selective backupset change from context menu
                {
                    // Both the backup set request and a context-menu change resend the named set's
                    // content.
                    BackupsetFormat(message);
                }
                else if (message is RemoteManageSettingsCommand)//Settings request
                {
                    RemoteManageSettingsCommand cmdmessage = message as RemoteManageSettingsCommand;
                    SettingsFormat(cmdmessage.UserName, cmdmessage.ProfileName);
                }
                else if (message is RemoteManageLogCommand)//log request
                {
                    LogviewFormat(message);
                }
                else if (message is RemoteManageStatusCommand)//status request
                {
                    // The status reply is built with forceupdate true, so it is always produced.
                    // It reflects RemoteManage and RemoteLogout before any start or stop below.
                    RemoteManageStatusCommand cmdmessage = message as RemoteManageStatusCommand;
                    SendDataDetails objinfo = new SendDataDetails();
                    objinfo.profilename = cmdmessage.ProfileName;
                    objinfo.channeltype = ChannelType.startstop;
                    objinfo.datatowrite = GetstatusContent(cmdmessage.UserName, cmdmessage.ProfileName, true);
                    // Contents "0" force-enables and starts the profile's channels before the
                    // status is sent. The new channels can then receive it.
                    if (cmdmessage.Contents == "0")
                    {
                        Start(cmdmessage.UserName, cmdmessage.ProfileName, true);
                        SendData(objinfo);
                    }
                    else
                    {
                        // Any other value sends the status, then a disable item on the progress
                        // channel, and only then stops the channels. The stop comes last so both
                        // messages can still find the channel.
                        SendData(objinfo);
                        objinfo = new SendDataDetails();
                        objinfo.profilename = cmdmessage.ProfileName;
                        objinfo.channeltype = ChannelType.progress;
                        objinfo.datatosend = "<item disable=\"1\"/>";
                        SendData(objinfo);
                        Stop(cmdmessage.ProfileName);
                    }
                    try
                    {
                        masterPropagationChannels[cmdmessage.ProfileName].UpdateAliveTimetoAdmin(false);
                    }
                    catch { }
                }
                else if (message is RemoteManagBkpsetNameCommand)//backupset names request
                {
                    BkpsetNamesFormat(message);
                }
                else if (message.Type == MessageType.TCPCommand)
                {
                    if (message is LoginCommand)
                    {
                        // Login handling runs on a task, because it may stop and start channels,
                        // wait on StartServerTime and sleep. The TCP event thread is not held up.
                        Task.Factory.StartNew(() => LoginChangedEvent(message));
                    }
                    else if (message is TCPCommand)
                    {
                        TCPCommand objclientmsg = message as TCPCommand;
                        if (objclientmsg.Command == Commands.UpdatedCredentials)
                        {
                            // Non-empty contents are forwarded to the browser on the startstop
                            // channel. Empty contents make the profile's channel register again
                            // for a new token.
                            if (!string.IsNullOrEmpty(objclientmsg.Contents))
                            {
                                SendDataDetails objinfo = new SendDataDetails();
                                objinfo.profilename = objclientmsg.ProfileName;
                                objinfo.channeltype = ChannelType.startstop;
                                objinfo.datatosend = objclientmsg.Contents;
                                objinfo.datatowrite = objclientmsg.Contents;
                                SendData(objinfo);
                            }
                            else
                            {
                                // If the profile has no channels, this throws and the outer catch
                                // ends handling, so the alive-time update below is skipped.
                                profileChannelList[objclientmsg.ProfileName].ReRegisterandGetNewToken();
                            }
                            try
                            {
                                masterPropagationChannels[objclientmsg.ProfileName].UpdateAliveTimetoAdmin(false);
                            }
                            catch { }
                        }
                        else if (objclientmsg.Command == Commands.GetBackupSetChange)
                        {
                            BackupsetFormat(message);
                        }
                        else if (objclientmsg.Command == Commands.NetworkChange)
                        {
                            try
                            {
                                // Only a network change passes true to UpdateAliveTimetoAdmin.
                                // Every other caller passes false.
                                masterPropagationChannels[objclientmsg.ProfileName].UpdateAliveTimetoAdmin(true);
                            }
                            catch { }

                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// handles login changed event
        /// </summary>
        /// <param name="message">incoming message</param>
        private void LoginChangedEvent(TCPMessage message)
        {
            try
            {
                // Contents holds the newly logged-in user. The comparison with PreviousUser
                // ignores case, so "Bob" to "bob" is treated as the same user.
                LoginCommand objclientmsg = message as LoginCommand;
                if (objclientmsg.PreviousUser.ToLowerInvariant() != objclientmsg.Contents.ToLowerInvariant())
                {
                    // A different user stops both channel kinds for the profile and rebuilds them
                    // with the new user's settings.
                    LoginChanged(objclientmsg.ProfileName, objclientmsg.Contents);
                }
                else
                {
                    string usersuspended = string.Empty;
                    // The ACCSTATUS_<user> key is written as "stop" by
                    // connectedchannel_UpdateServerRequest when the account status was C, E or M.
                    objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + objclientmsg.Contents + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCSTATUS_" + objclientmsg.Contents, ref usersuspended);
                    if (usersuspended == "stop")
                    {
                        // A stopped user gets channels again only if none are present. The flag is
                        // cleared afterwards, so this restart happens once per stop.
                        if (!profileChannelList.ContainsKey(objclientmsg.ProfileName) || profileChannelList[objclientmsg.ProfileName] == null)
                        {
                            Start(objclientmsg.Contents, objclientmsg.ProfileName,false);
                        }
                        objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + objclientmsg.Contents + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCSTATUS_" + objclientmsg.Contents, string.Empty);
                    }
                    else
                        CheckandRestartChannels(objclientmsg.Contents, objclientmsg.ProfileName);
                }
            }
            catch (Exception ex)
            {
                // Failures, including a null PreviousUser, are written to the trace log through
                // objUtil.
                objUtil.Write_Trace("LoginChangedEvent: " + ex.Message);
            }
        }

        /// <summary>
        /// parses the backupset name format
        /// </summary>
        /// <param name="message">incoming message</param>
        private void BkpsetNamesFormat(TCPMessage message)
        {
            try
            {
                RemoteManagBkpsetNameCommand cmdmessage = message as RemoteManagBkpsetNameCommand;
                SendDataDetails objinfo = new SendDataDetails();
                objinfo.channeltype = ChannelType.bkpsetnames;
                objinfo.profilename = cmdmessage.ProfileName;
                objinfo.username = cmdmessage.UserName;
                // With forceupdate true the list is always built and the bkpnames flag is cleared.
                // A reply is sent only when at least one local backup set exists.
                string content = GetBkpsetnames(cmdmessage.UserName, cmdmessage.ProfileName, true);
                if (!string.IsNullOrEmpty(content))
                {
                    objinfo.datatowrite = content;
                    SendData(objinfo);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// parses the logview format command
        /// </summary>
        /// <param name="message">incoming message</param>
        private void LogviewFormat(TCPMessage message)
        {
            try
            {
                RemoteManageLogCommand cmdmessage = message as RemoteManageLogCommand;
                SendDataDetails objinfo = new SendDataDetails();
                LogviewProcess processlogview = new LogviewProcess(APPPATH, EXEPATH);
                objinfo.channeltype = ChannelType.log;
                objinfo.profilename = cmdmessage.ProfileName;
                objinfo.username = cmdmessage.UserName;
                // The log sent on request uses the same fixed argument of 30 as the backup-result
                // path in Instance_ServerMessageSent.
                objinfo.datatowrite = processlogview.ReadLatestLogs(cmdmessage.UserName, 30);
                SendData(objinfo);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// parses the settings format command
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        private void SettingsFormat(string username, string profilename)
        {
            // This has no try block. An exception from reading the settings reaches the catch in
            // Instance_MessageReceived, and no reply is sent.
            SendDataDetails objinfo = new SendDataDetails();
            SettingsReadWrite settings = new SettingsReadWrite(APPPATH, EXEPATH);
            objinfo.channeltype = ChannelType.settings;
            objinfo.profilename = profilename;
            objinfo.username = username;
            objinfo.datatowrite = settings.ReadAllINIvalue(username, profilename);
            SendData(objinfo);
        }

        /// <summary>
        /// parses the backup set format command
        /// </summary>
        /// <param name="message">incoming message</param>
        private void BackupsetFormat(TCPMessage message)
        {
            try
            {
                // Both message types carry UserName, ProfileName and BackupSetName, and they are
                // answered the same way.
                if (message is RemoteManageBkpSetCommand)
                {
                    RemoteManageBkpSetCommand cmdmessage = message as RemoteManageBkpSetCommand;
                    RemoteLog.Write_Trace("RemoteManageBkpSetCommand recieved, " + cmdmessage.UserName + "::" + cmdmessage.ProfileName + "::" + cmdmessage.BackupSetName + "::" + cmdmessage.Contents);
                    SendBackupData(cmdmessage.UserName, cmdmessage.ProfileName, cmdmessage.BackupSetName);
                }
                else if (message is BackupSetChangedFromContextMenu)
                {
                    BackupSetChangedFromContextMenu cmdmessage = message as BackupSetChangedFromContextMenu;
                    RemoteLog.Write_Trace("BackupSetChangedFromContextMenu recieved, " + cmdmessage.UserName + "::" + cmdmessage.ProfileName + "::" + cmdmessage.BackupSetName + "::" + cmdmessage.Contents);
                    SendBackupData(cmdmessage.UserName, cmdmessage.ProfileName, cmdmessage.BackupSetName);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// sends the backup data to web management
        /// </summary>
        /// <param name="userName">user name</param>
        /// <param name="profName">profile name</param>
        /// <param name="backupsetName">name of the backup set to sent</param>
        private void SendBackupData(string userName, string profName, string backupsetName)
        {
            try
            {
                RemoteLog.Write_Trace("value recieved, " + userName + "::" + profName + "::" + backupsetName);
                List<string> bkpContent = new List<string>();
                SendDataDetails objinfo = new SendDataDetails();
                objinfo.channeltype = ChannelType.backupset;
                objinfo.profilename = profName;
                objinfo.username = userName;
                // ReadBackupSetContent fills the list for the named set. An unknown set leaves it
                // empty, and an empty content string is still sent.
                objUtil.ReadBackupSetContent(backupsetName, userName, ref bkpContent);
                // datatosend carries the set name and datatowrite the newline-joined paths, so the
                // channel knows which set the content belongs to.
                objinfo.datatosend = backupsetName;
                objinfo.datatowrite = string.Join(Environment.NewLine, bkpContent.ToArray());
                SendData(objinfo);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// parses the schedule format command
        /// </summary>
        /// <param name="message">incoming message</param>
        private void SchedulerFormat(TCPMessage message)
        {
            try
            {
                RemoteManageSchCommand cmdmessage = message as RemoteManageSchCommand;
                SendDataDetails objinfo = new SendDataDetails();
                objinfo.channeltype = ChannelType.scheduler;
                objinfo.profilename = cmdmessage.ProfileName;
                objinfo.username = cmdmessage.UserName;
                // The command's own schedule text goes in datatosend. datatowrite gets a fresh
                // schedule built with forceupdate true, which also clears the schdata flag.
                string schedulercontent = cmdmessage.SchContent;
                objinfo.datatosend = schedulercontent;
                objinfo.datatowrite = GetScheduleData(cmdmessage.UserName, cmdmessage.ProfileName, true);
                SendData(objinfo);
            }
            catch { }
        }

        /// <summary>
        /// checks if the browser is connected
        /// </summary>
        /// <param name="profilename">profile name</param>
        /// <returns>true if connected false otherwise</returns>
        private bool IsBrowserConnected(string profilename)
        {
            try
            {
                // A profile with no channels throws KeyNotFoundException here, and the method
                // reports it as not connected.
                return profileChannelList[profilename].IsBrowserConnected();
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// gets the server time
        /// </summary>
        /// <param name="profilename">profile name</param>
        /// <returns>server time</returns>
        private string GetserverTime(string profilename)
        {
            try
            {
                // Returns an empty string when the profile has no channels or the lookup fails.
                // Callers use that value as the signal to fall back to local time.
                return profileChannelList[profilename].GetServerTime();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// stops the connected channel
        /// </summary>
        /// <param name="profilename">profile name</param>
        public void Stop(String profilename)
        {
            try
            {
                // The entry is removed only after StopAllChannels returns. An unknown profile
                // throws on the indexer first, so Stop is then a silent no-op.
                profileChannelList[profilename].StopAllChannels(true);
                profileChannelList.Remove(profilename);
            }
            catch { }
        }

        /// <summary>
        /// starts the Connected channels
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        private void Start(string username, string profilename, bool forceEnable)
        {
            try
            {
                // The user name is lowercased before the ini paths are built and the channel user
                // name is formed. Null parameters mean nothing is started.
                ChannelParams channelinfo = GetChannelParams(username.ToLowerInvariant(), profilename);
                if (channelinfo != null)
                {
                    StartChannelsforProfile(channelinfo, forceEnable);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// checks if a restart is required for the connected channels
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        private void CheckandRestartChannels(string username, string profilename)
        {
            // Restarts the master channel when a subaccount's parent notify IP changed. It
            // restarts the connected channels when the profile's own notify IP changed. With no
            // connected channels and no master restart, the profile is rebuilt through
            // LoginChanged.
            string notifyserverip = string.Empty;
            try
            {
                bool isRestarted = false;

                //restart Master propagation channels
                if (userProfileMapping.Keys.Contains(username))
                {
                    //get server ip, port
                    string ismpsub = string.Empty;
                    // Only subaccounts set notifyserverip in this block. For a main account it
                    // stays empty, so the master channel is not restarted here.
                    objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "SUBACC", ref ismpsub);
                    if (!string.IsNullOrEmpty(ismpsub) && ismpsub.ToLowerInvariant() == "true")//if subuser check for Notify server IP of main user
                    {
                        string mainacc = string.Empty;
                        // The parent's notify IP key follows the current protocol. Under HTTPS it
                        // is PARENTNOTIFYSERVERIP_RM_HTTPS.
                        objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, RemoteUtil.UseHttps ? "PARENTNOTIFYSERVERIP_RM_HTTPS" : "PARENTNOTIFYSERVERIP_RM", ref mainacc);
                        if (string.IsNullOrEmpty(mainacc))
                            objUtil.Write_Trace("CheckandRestartChannels: Parent Notify server for " + username + " is empty.");

                        notifyserverip = mainacc;
                    }
                    try
                    {
                        //compare each with the dictionary('notifyserip', others can be ignored as anything that has been changed except IP wont make much differnece)
                        string mpserver = masterPropagationChannels[profilename].ServerIP;
                        // A missing master channel throws KeyNotFoundException into the empty
                        // catch. An empty parent IP never triggers a restart.
                        if (!string.IsNullOrEmpty(notifyserverip) && mpserver != notifyserverip)
                        {
                            RestartMasterPropChannel(username, profilename);
                            RemoteLog.Write_Trace("Master channel restarted, prevIP : " + mpserver + "currentIP : " + notifyserverip);
                            isRestarted = true;
                        }
                    }
                    catch { }
                }

                //restart propagation channels
                if (profileChannelList.Keys.Contains(profilename))
                {
                    // notifyserverip is overwritten with the profile's own notify IP, so a parent
                    // IP read above is not used for this comparison.
                    objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, RemoteUtil.UseHttps ? "NOTIFYSERVERIP_RM_HTTPS" : "NOTIFYSERVERIP_RM", ref notifyserverip);
                    // Without a stored notify IP the method returns without changing the running
                    // channels.
                    if (string.IsNullOrEmpty(notifyserverip))
                        return;
                    //get server ip, port
                    string channelserverip = string.IsNullOrEmpty(profileChannelList[profilename].GetServerIPAddress()) ? string.Empty : profileChannelList[profilename].GetServerIPAddress();

                    //compare each with the dictionary('notifyserip', others can be ignored as anything that has been changed except IP wont make much differnece)
                    if (!string.IsNullOrEmpty(notifyserverip) && channelserverip != notifyserverip)
                    {
                        // The 2000 ms pause between stop and start gives the old channels time to
                        // shut down before new ones are made for the same profile.
                        Stop(profilename);
                        Thread.Sleep(2000);
                        RemoteLog.Write_Trace("propagation channel restarted, prevIP : " + channelserverip + "currentIP : " + notifyserverip);
                        Start(username, profilename, false);
                    }

                }
                else
                {
                    // A profile with no connected channels is rebuilt from scratch, but only when
                    // the master channel was not just restarted on this pass.
                    if (!isRestarted)
                        LoginChanged(profilename, username);
                }

            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// gets the channel params
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        private ChannelParams GetChannelParams(string username, string profilename)
        {
            // The server time object is built before the try block, so a failure in its
            // constructor goes to the caller. Later exceptions return the partly filled params
            // instead of null.
            ChannelParams channelinfo = new ChannelParams();
            /** Synctoserver to get the server time **/
            ServerTime tokenservertime = new ServerTime(APPPATH, EXEPATH, username);
            string serverip = string.Empty;
            try
            {
                channelinfo.AppPath = APPPATH;
                channelinfo.ExePath = EXEPATH;
                channelinfo.MachineName = Environment.MachineName.ToUpper();
                // The port is always "443". It does not change with UseHttps; only the IP key read
                // below changes.
                channelinfo.PortNo = "443";
                channelinfo.ProfileName = profilename;
                /** Read channel information**/
                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, RemoteUtil.UseHttps ? "NOTIFYSERVERIP_RM_HTTPS" : "NOTIFYSERVERIP_RM", ref serverip);
                if (string.IsNullOrEmpty(serverip))
                {
                    objUtil.Write_Trace("GetChannelParams: Notify server for " + username + " is empty.");
                    return null;
                }
                channelinfo.ServerIP = serverip;
                // Channels are built only after StartServerTime succeeds against that server and
                // port. A failure returns null and no channel is created.
                if (!tokenservertime.StartServerTime(channelinfo.ServerIP, channelinfo.PortNo))
                    return null;
                channelinfo.TokenServerTime = tokenservertime;
                channelinfo.SytemUUID = objUtil.GetUUID(true);
                channelinfo.Username = username;
                // With APPID "1" the channel uses the plain user name. Otherwise ELMERAID is
                // appended, for example "alice" becomes "alice" + ELMERAID.
                if (APPID == "1") //infralogin
                    channelinfo.UsernameforChannel = username;
                else
                    channelinfo.UsernameforChannel = username + ELMERAID;
            }
            catch (Exception)
            { }
            return channelinfo;
        }

        /// <summary>
        /// stops all channels and restarts the channel with new user
        /// </summary>
        /// <param name="profilename">profile name</param>
        /// <param name="newusername">new user name</param>
        public void LoginChanged(string profilename, string newusername)
        {
            try
            {
                // Both channel kinds are stopped first, so the old user's connections are gone
                // before the new user's parameters are read.
                Stop(profilename);
                StopMasterPropChannel(profilename);
                IDComponent.Utility.Util objUtil1 = new IDComponent.Utility.Util(APPPATH, EXEPATH, profilename);
                // For APPID "4", an "ibwin" account returns after the stop. The profile is left
                // with no channels.
                if (APPID == "4")
                {
                    string acctype = string.Empty;
                    objUtil1.ReadUserProfile(APPPATH + IBCOMMON + "\\" + newusername.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref acctype);
                    if (acctype.ToLowerInvariant() == "ibwin")
                    {
                        RemoteLog.Write_Trace(newusername + " old user");
                        return;
                    }
                }
                // A null from GetChannelParams skips only the connected channels. The master
                // channel is still attempted with the user name as given.
                ChannelParams channelinfo = GetChannelParams(newusername.ToLowerInvariant(), profilename);
                if (channelinfo != null)
                    StartChannelsforProfile(channelinfo, false);
                StartMasterPropChannel(newusername, profilename);
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("LoginChanged: " + newusername + " : " + ex.Message);
            }
        }

        /// <summary>
        /// starts the Web Management
        /// </summary>
        public void StartWebManagement()
        {
            try
            {

                    // Every logged-in profile name is traced in one block before any channel is
                    // opened.
                    Dictionary<string, string> loggedinprofileusers = objUtil.GetLoggedInProfileUsers();
                    string profiles = "Active ProfileNames : " + Environment.NewLine;
                    foreach (KeyValuePair<string, string> keyValue in loggedinprofileusers)
                    {
                        profiles = profiles + "ProfileName : " + keyValue.Key + Environment.NewLine;
                    }
                    objUtil.Write_Trace(profiles);

                    // Each profile is handled on its own. A null channel setup for one profile
                    // does not prevent the next from starting.
                    foreach (KeyValuePair<string, string> keyValue in loggedinprofileusers)
                    {
                        IDComponent.Utility.Util objUtil1 = new IDComponent.Utility.Util(APPPATH, EXEPATH, keyValue.Key);
                        if (APPID == "4")
                        {
                            string acctype = string.Empty;
                            objUtil1.ReadUserProfile(APPPATH + IBCOMMON + "\\" + keyValue.Value.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref acctype);
                            if (acctype.ToLowerInvariant() == "ibwin")
                            {
                                RemoteLog.Write_Trace(keyValue.Value + " old user");
                                continue;
                            }
                        }
                        ChannelParams channelinfo = GetChannelParams(keyValue.Value.ToLowerInvariant(), keyValue.Key);
                        if (channelinfo != null)
                            StartChannelsforProfile(channelinfo, false);

                        // The master channel receives the lowercased user name, so
                        // userProfileMapping is keyed in lower case on this path.
                        StartMasterPropChannel(keyValue.Value.ToLowerInvariant(), keyValue.Key);
                    }
               
            }
            catch
            { }
        }

        /// <summary>
        /// method to start Master Propagation channel
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        private void StartMasterPropChannel(string username, string profilename)
        {
            try
            {
                // Master propagation runs only for APPID "1". For any other APPID,
                // masterPropagationChannels and userProfileMapping stay empty.
                if (APPID != "1") //non-infralogin
                    return;

                ChannelParams channelinfo = GetMasterChannelParams(username, profilename);//get channel params
                if (channelinfo == null)
                {
                    RemoteLog.Write_Trace("masterChannelParams is null for " + username + "::" + profilename);
                    return;
                }
                // One master channel serves every profile of a user. For example, user u with
                // profile A creates a channel, and profile B then maps to the same object, giving
                // u to [A, B].
                if (userProfileMapping.Keys.Contains(channelinfo.Username))//if there is existing channel for this user, check fr profile map
                {
                    List<string> lstProfile = userProfileMapping[channelinfo.Username];
                    if (!lstProfile.Contains(channelinfo.ProfileName))//if the dictionary does not contain a key entry for the incoming profile
                    {
                        // lstProfile[0] is the profile that created the shared channel, so the new
                        // profile gets the same instance rather than a second poller.
                        masterPropagationChannels.Add(channelinfo.ProfileName, masterPropagationChannels[lstProfile[0]]);
                        lstProfile.Add(channelinfo.ProfileName);
                        userProfileMapping[channelinfo.Username] = lstProfile;//add to the existing user
                    }
                    RemoteLog.Write_Trace("Already in userProfileMapping " + username + "::" + profilename);
                    return;
                }
                // The mapping entry is written before the channel is created, so the user counts
                // as served even if the code below fails.
                userProfileMapping[channelinfo.Username] = new List<string> { channelinfo.ProfileName };
                MasterPropagationChannel channel = new MasterPropagationChannel(channelinfo, false);//create new channel
                if (channel != null)
                {
                    masterPropagationChannels.Add(channelinfo.ProfileName, channel);
                    // Stored master data is read once, as a forced update, before polling starts.
                    // State saved while no channel was running gets applied.
                    UpdatefromMasterPropagationChannel(channelinfo, true);
                    channel.MasterPropagationDataReceived += new MasterPropagationChannel.MasterPropagationDataReceivedHandler(masterpropchannel_MasterPropagationDataReceived);
                    // The handler is attached before polling begins, so no polled data arrives
                    // without a handler.
                    channel.StartPollingThread();//start the polling of the master propagation channel
                }
                RemoteLog.Write_Trace("Master Propagation started for " + channelinfo.Username);
            }
            catch { }
        }

        /// <summary>
        /// get master channel params
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        /// <returns>channel parmeters</returns>
        private ChannelParams GetMasterChannelParams(string username, string profilename)//get channel params
        {
            // Builds parameters for the master channel. A subaccount follows its main account's
            // channel and parent notify server, and a main account uses its own. The server time
            // is started before the params are returned.
            ChannelParams channelinfo = new ChannelParams();
            string servertime = string.Empty;
            ServerTime tokenservertime = new ServerTime(APPPATH, EXEPATH, username);
            try
            {
                channelinfo.AppPath = APPPATH;
                channelinfo.ExePath = EXEPATH;
                channelinfo.MachineName = Environment.MachineName.ToUpper();
                channelinfo.PortNo = "443";
                channelinfo.ProfileName = profilename;

                string iS_subuser = "";
                // The same variable is reused. After this read it holds SUBACC, and after the next
                // read it holds the MAINACCOUNT value.
                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "SUBACC", ref iS_subuser);
                if (!string.IsNullOrEmpty(iS_subuser) && iS_subuser.ToLowerInvariant() == "true")
                {
                    string serverip = string.Empty;
                    objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "MAINACCOUNT", ref iS_subuser);
                    // The channel user is the main account, lowercased, with ELMERAID appended
                    // unless APPID is "1".
                    if (APPID == "1") //infralogin
                        channelinfo.UsernameforChannel = iS_subuser.ToLowerInvariant();
                    else
                        channelinfo.UsernameforChannel = iS_subuser.ToLowerInvariant() + ELMERAID;
                    /** Read channel information**/
                    objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, RemoteUtil.UseHttps ? "PARENTNOTIFYSERVERIP_RM_HTTPS" : "PARENTNOTIFYSERVERIP_RM", ref serverip);
                    // A subaccount without a parent notify IP gets no master channel.
                    if (string.IsNullOrEmpty(serverip))
                    {
                        objUtil.Write_Trace("GetMasterChannelParams: Parent Notify server for " + username + " is empty.");
                        return null;
                    }
                    channelinfo.ServerIP = serverip;
                    // For a subaccount, the main account name without ELMERAID is passed to
                    // StartServerTime as its third argument. For a main account that argument
                    // stays empty.
                    servertime = channelinfo.UsernameforChannel.Replace(ELMERAID, string.Empty);
                }
                else
                {
                    string planpaid = string.Empty;
                    string planspecial = string.Empty;
                    objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PLAN", ref planpaid);
                    objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PLAN_SPECIAL", ref planspecial);
                    // Unpaid plans without a PLAN_SPECIAL value, and personal plans, return null,
                    // so no master channel starts for them.
                    if ((planpaid.ToLowerInvariant() == "unpaid" && string.IsNullOrEmpty(planspecial)) || planpaid.ToLowerInvariant() == "personal")//if account is unpaid or personal no need to load MPC
                        return null;
                    string serverip = string.Empty;
                    if (APPID == "1") //infralogin
                        channelinfo.UsernameforChannel = username;
                    else
                        channelinfo.UsernameforChannel = username + ELMERAID;
                    /** Read channel information**/
                    objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, RemoteUtil.UseHttps ? "NOTIFYSERVERIP_RM_HTTPS" : "NOTIFYSERVERIP_RM", ref serverip);
                    if (string.IsNullOrEmpty(serverip))
                    {
                        objUtil.Write_Trace("GetMasterChannelParams: Notify server for " + username + " is empty.");
                        return null;
                    }
                    channelinfo.ServerIP = serverip;
                }
                // Any failure to start the server time returns null, for both main accounts and
                // subaccounts.
                if (!tokenservertime.StartServerTime(channelinfo.ServerIP, channelinfo.PortNo, servertime))
                {
                    RemoteLog.Write_Trace("GetMasterChannelParams server time is null");
                    return null;
                }
                channelinfo.TokenServerTime = tokenservertime;
                channelinfo.SytemUUID = objUtil.GetUUID(true);
                // Username stays the local user even for a subaccount. userProfileMapping is
                // therefore keyed by the local user, not the main account.
                channelinfo.Username = username;
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("GetMasterChannelParams:" + ex.Message);
            }
            return channelinfo;
        }

        /// <summary>
        /// restarts the master propagation channel
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        private void RestartMasterPropChannel(string username, string profilename)
        {
            List<string> profileList = new List<string>();
            try
            {
                // An unknown user throws KeyNotFoundException here, and the restart is abandoned
                // by the catch.
                profileList = userProfileMapping[username];//dictionary entries with username as key and a list of usages for that account as its value
                ChannelParams channelParmObj = GetMasterChannelParams(username.ToLowerInvariant(), profilename); //get new channel params
                // When new parameters cannot be built, the old master channel is left running
                // unchanged.
                if (channelParmObj == null)
                {
                    RemoteLog.Write_Trace("masterChannelParams is null for " + username + "::" + profilename);
                    return;
                }
                // The old shared channel is stopped and every profile entry is dropped, so all
                // profiles can be re-pointed at one new instance.
                if (profileList.Contains(profilename))
                {
                    masterPropagationChannels[profilename].Stop = true;//stop the polling thread
                    foreach (var value in profileList)
                    {
                        masterPropagationChannels.Remove(value);//remove all values, we will be stating anew
                    }
                    userProfileMapping.Remove(username);//remove the key too
                }
                // The 2000 ms pause lets the old polling thread see Stop before the new channel
                // starts polling.
                Thread.Sleep(2000);
                if (profileList.Count > 0)
                {
                    // Dictionary.Add throws on a key that is still present, so this block
                    // completes only when the step above removed the profile entries.
                    userProfileMapping[channelParmObj.Username] = profileList;//userProfileMapping map with username as key and list of profiles(array of tokens)
                    MasterPropagationChannel channel = new MasterPropagationChannel(channelParmObj, false); //dictionary entry for MasterPropagationChannel obj with key as profilename. eg:infa,infb(profile under same account)
                    foreach (var value in profileList)
                    {
                        // Every profile of the user points at the single new channel. This keeps
                        // the sharing rule StartMasterPropChannel set up.
                        masterPropagationChannels.Add(value, channel);//masterPropagationChannels map with token as key and masterpropagation instance as value
                    }
                    channel.MasterPropagationDataReceived += new MasterPropagationChannel.MasterPropagationDataReceivedHandler(masterpropchannel_MasterPropagationDataReceived);
                    channel.StartPollingThread();
                    RemoteLog.Write_Trace("Master Propagation restarted for " + channelParmObj.Username);
                }
            }
            catch { }
        }

        /// <summary>
        /// handles the incoming Master Propagation channel data
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="data">data received</param>
        /// <param name="IsMemoryCall">true if it is a memory call false if file based</param>
        void masterpropchannel_MasterPropagationDataReceived(string username, string data, bool IsMemoryCall)
        {
            try
            {
                // A new RequestProcess parses each batch of master data. Parse errors are logged
                // and do not reach the channel's polling thread.
                RequestProcess processwman = new RequestProcess(APPPATH, EXEPATH);
                processwman.ParaseMasterPropagationData(username, data, IsMemoryCall);
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("masterpropchannel_MasterPropagationDataReceived: " + ex.Message);
            }
        }

        /// <summary>
        /// stops the master propagation channel
        /// </summary>
        /// <param name="profilename">profile name</param>
        public void StopMasterPropChannel(string profilename)
        {
            try
            {
                // Removes one profile from a shared master channel. Polling stops only when that
                // was the user's last profile; for example, stopping A from [A, B] leaves B
                // polling.
                if (masterPropagationChannels.ContainsKey(profilename))
                {
                    MasterPropagationChannel channel = masterPropagationChannels[profilename];
                    if (userProfileMapping.Keys.Contains(channel.UserName))
                    {
                        List<string> profileList = userProfileMapping[channel.UserName];
                        // The list is the object stored in userProfileMapping, so removing the
                        // profile here updates the mapping directly.
                        profileList.Remove(profilename);
                        // Stop is set on the same object the other profiles share, so it is set
                        // only when no profile still uses the channel.
                        if (profileList.Count <= 0)
                        {
                            masterPropagationChannels[profilename].Stop = true;//send stop if last profile
                            userProfileMapping.Remove(channel.UserName);
                        }
                        masterPropagationChannels.Remove(profilename);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// stops master propagation channel for a username
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        /// <returns>list of profiles</returns>
        public List<string> StopMasterPropChannelforUsername(string username, string profilename)//stop master propagation channel
        {
            List<string> profileList = new List<string>();
            try
            {
                // A user not in the mapping throws here. The catch then returns the empty list
                // created above.
                profileList = userProfileMapping[username];//dictionary entries with username as key and a list of usages for that account as its value
                if (profileList.Contains(profilename))//if profilename exists in the incoming list
                {
                    masterPropagationChannels[profilename].Stop = true;//stop the polling thread
                    foreach (var value in profileList)
                    {
                        masterPropagationChannels.Remove(value);//remove all values, we will be stating anew
                    }
                    userProfileMapping.Remove(username);//remove the key too
                }
                // The stored profile list is returned after all its entries are removed, so the
                // caller knows which profiles to re-attach.
                return profileList;
            }
            catch
            {
                return profileList;
            }
        }

        /// <summary>
        /// handles the connected channels data
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="usernameforchannel">the user name for channel</param>
        /// <param name="serverIPPort">server IP</param>
        /// <param name="servertoken">server time</param>
        /// <param name="IsBrowserCleared">true if brower clossed(clears the propagation)</param>
        void connectedchannel_BrowserCollectionChanged(string username, string usernameforchannel, string serverIPPort, ServerTime servertoken, bool IsBrowserCleared)
        {
            try
            {
                // A browser attaching starts one PropagationChannel per lowercased user. Profiles
                // of the same user do not create a second poller.
                if (!IsBrowserCleared)
                {
                    // Polling starts before the channel is added to the dictionary, so the channel
                    // is running by the time another event can find it.
                    if (!propagationChannels.Keys.Contains(username.ToLowerInvariant()))
                    {
                        PropagationChannel channel = new PropagationChannel(username.ToLowerInvariant(), usernameforchannel, APPPATH, EXEPATH);
                        channel.PropagationDataReceived += new PropagationChannel.PropagationDataReceivedHandler(propchannel_PropagationDataReceived);
                        channel.StartPollingThread(serverIPPort, servertoken);
                        propagationChannels.Add(username.ToLowerInvariant(), channel);
                        RemoteLog.Write_Trace("Propagation started for " + username);
                    }
                }
                else
                {
                    if (propagationChannels.Keys.Contains(username.ToLowerInvariant()))
                    {
                        // Clearing the browser stops polling and removes the entry. A later attach
                        // creates a new channel.
                        propagationChannels[username.ToLowerInvariant()].Stop = true;
                        propagationChannels.Remove(username.ToLowerInvariant());
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// handles the propagation channel data
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="data">received data</param>
        /// <param name="forceupdate">true if forced update(used in restarting the channel)</param>
        void propchannel_PropagationDataReceived(string username, string data, bool forceupdate)
        {
            try
            {
                // Exceptions are rethrown to the code that raised PropagationDataReceived inside
                // PropagationChannel.
                RequestProcess processwman = new RequestProcess(APPPATH, EXEPATH);
                processwman.ParasePropagationData(username, data, forceupdate);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// handles the connected channel data update request
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        /// <param name="forceupdate">true if force update(scheduler format only)</param>
        /// <returns>upadated data</returns>
        private Dictionary<ChannelType, ServerWriteResponse> connectedchannel_UpdateServerRequest(string username, string profilename, bool forceupdate)
        {
            Dictionary<ChannelType, ServerWriteResponse> retrun_list = new Dictionary<ChannelType, ServerWriteResponse>();
            string content = string.Empty;
            try
            {
                // ACCSTATUS "C", "E" or "M" stops the profile and writes ACCSTATUS_<user>="stop".
                // LoginChangedEvent later checks that flag to start the profile again once.
                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCSTATUS", ref content);
                if (content == "C" || content == "E" || content == "M")
                {
                    Stop(profilename); //while for loading further channels
                    objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCSTATUS_" + username, "stop");
                    return retrun_list;
                }
                // Each Get* helper reads its own flag in the profile's remotemanage.ini and clears
                // it when it sends. Data therefore goes out only after a change has been flagged,
                // unless forceupdate is set.
                string status = GetBackupStatus(username, profilename, forceupdate);
                if (!string.IsNullOrEmpty(status))
                    retrun_list.Add(ChannelType.backupstatus, new ServerWriteResponse { BackupsetDetails = null, content = status });

                Dictionary<string, string> bkpsetcontent = GetBackupsetData(username, profilename, forceupdate);
                // The non-short-circuit | is used with plain booleans. With forceupdate an empty
                // dictionary is still sent, so the browser learns there are no sets.
                if (bkpsetcontent.Count > 0 | forceupdate)
                    retrun_list.Add(ChannelType.backupset, new ServerWriteResponse { BackupsetDetails = bkpsetcontent, content = string.Empty });

                string schdata = GetScheduleData(username, profilename, forceupdate);
                if (!string.IsNullOrEmpty(schdata) | forceupdate)
                    retrun_list.Add(ChannelType.scheduler, new ServerWriteResponse { BackupsetDetails = null, content = schdata });

                string settingsdata = GetSettingsContent(username, profilename, forceupdate);
                if (!string.IsNullOrEmpty(settingsdata) | forceupdate)
                    retrun_list.Add(ChannelType.settings, new ServerWriteResponse { BackupsetDetails = null, content = settingsdata });

                string logdata = string.Empty;
                // GetLogContent is always called first. It clears the logdata flag whenever it
                // reads logs, even when the caller ignores the result.
                if (GetLogContent(username, profilename, forceupdate, ref logdata) | forceupdate)
                    retrun_list.Add(ChannelType.log, new ServerWriteResponse { BackupsetDetails = null, content = logdata });

                // Backup set names are added only when the list is non-empty, even under
                // forceupdate.
                string bkpsetnames = GetBkpsetnames(username, profilename, forceupdate);//backupset names
                if (!string.IsNullOrEmpty(bkpsetnames))
                    retrun_list.Add(ChannelType.bkpsetnames, new ServerWriteResponse { BackupsetDetails = null, content = bkpsetnames });


                // The archive cleanup values are always read but sent only on a forced update. No
                // flag in remotemanage.ini controls them.
                string archiveData = GetArchiveCleanupContent(username,profilename,forceupdate);
                if (forceupdate)
                    retrun_list.Add(ChannelType.archivecleanup, new ServerWriteResponse { BackupsetDetails = null, content = archiveData });
            }
            catch (Exception)
            { }
            return retrun_list;
        }

        /// <summary>
        /// returns the archive cleanup content
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        /// <param name="forceupdate">true if force update(scheduler format only)</param>
        /// <returns>archive cleanup status</returns>
        private string GetArchiveCleanupContent(string username,string profilename,bool forceupdate)
        {
            string data = string.Empty;
            try
            {
                string enableClenup = string.Empty;
                string clenupFreqDays = string.Empty;
                string cleanupFreqPercent = string.Empty;
                // The three raw values go into the item attributes. Missing keys give empty
                // attributes, for example arch_cleanup_checked="".
                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "AUTOSYNC", ref enableClenup);
                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "AutoSyncDays", ref clenupFreqDays);
                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "AutoSyncPercent", ref cleanupFreqPercent);
                data = String.Format("<item arch_cleanup_checked=\"{0}\" freq_days=\"{1}\" freq_percent=\"{2}\"/>",enableClenup,clenupFreqDays,cleanupFreqPercent);
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("GetArchiveCleanupContent: "+ex.Message);
            }
            return data;
        }

        /// <summary>
        /// handles the websock request
        /// </summary>
        /// <param name="requestcontent">request</param>
        /// <returns>request response</returns>
        private string connectedchannel_WebsockRequestReceived(WebsockRequest requestcontent)
        {
            string content = string.Empty;
            try
            {
                // The channel type picks the handler. Any type other than treeview, log or restore
                // gets an empty reply.
                if (requestcontent.channeltype == ChannelType.treeview)
                {
                    string explorerpath = Util.GetAttributeValue("name=\"", requestcontent.request);
                    if (!string.IsNullOrEmpty(explorerpath))
                    {
                        // Without a type attribute, the children come from the profile's file
                        // system through TreeviewProcess. With one, they come from the user's
                        // local backup tree.
                        if (string.IsNullOrEmpty(Util.GetAttributeValue("type=\"", requestcontent.request)))
                            content = TreeviewProcess.GetChildrens(explorerpath, requestcontent.profilename);
                        else
                            content = objUtil.GetRemoteTreeLocalBackupChilds(requestcontent.username, requestcontent.profilename, explorerpath);
                    }
                }
                else if (requestcontent.channeltype == ChannelType.log)
                {
                    LogviewProcess processlogview = new LogviewProcess(APPPATH, EXEPATH);
                    // Log requests are checked in order: noofdays, then setting, then cmd, and
                    // only then a plain log file name.
                    string noofdays = Util.GetAttributeValue("noofdays=\"", requestcontent.request);
                    if (!string.IsNullOrEmpty(noofdays))
                    {
                        // Convert.ToInt32 throws on a non-numeric noofdays. The outer catch then
                        // returns an empty reply.
                        content = processlogview.ReadLatestLogs(requestcontent.username, Convert.ToInt32(noofdays));
                    }
                    else if (!string.IsNullOrEmpty(Util.GetAttributeValue("setting=\"", requestcontent.request)))
                    {
                        // The value of the setting attribute is passed as the first argument to
                        // GetBackupsettings.
                        content = GetBackupsettings(Util.GetAttributeValue("setting=\"", requestcontent.request), requestcontent.profilename);
                    }
                    else if (!string.IsNullOrEmpty(Util.GetAttributeValue("cmd=\"", requestcontent.request)))
                    {
                        string cmd = Util.GetAttributeValue("cmd=\"", requestcontent.request);
                        if (cmd.ToLowerInvariant() == "senderr")
                        {
                            content = SendErrorReport(requestcontent.username, requestcontent.profilename, requestcontent.request);
                        }
                        else if (cmd.ToLowerInvariant() == "setdrive")
                        {
                            content = SetLocalBackupDrive(requestcontent.username, requestcontent.profilename, Util.GetAttributeValue("drive=\"", requestcontent.request));
                        }
                        else if (cmd.ToLowerInvariant() == "getlsize")
                        {
                            content = GetLocalBackupSize(requestcontent.username);
                        }
                        else if (cmd.ToLowerInvariant() == "logdelete")
                        {
                            content = processlogview.LogDelete(requestcontent.profilename, requestcontent.request);
                        }
                        else if (cmd.ToLowerInvariant() == "getsystime")
                        {
                            // DateTime.Now.ToString() uses the current culture, so the reply's
                            // format follows the machine's regional settings.
                            content = "<item systime=\""+ DateTime.Now.ToString() + "\"/>";
                        }
                    }
                    else if(!requestcontent.request.StartsWith("<item ip"))
                    {
                        // Requests starting with "<item ip" are not read as a log file name and
                        // get an empty reply.
                        content = processlogview.ReadLogfile(requestcontent.request, requestcontent.profilename);
                    }
                }
                else if (requestcontent.channeltype == ChannelType.restore)
                {
                    RestoreProcess processrestore = new RestoreProcess(APPPATH, EXEPATH);
                    content = processrestore.ProcessRestoreRequest(requestcontent);
                }
            }
            catch (Exception) { }
            return content;
        }

        /// <summary>
        /// gets the local backup drive size
        /// </summary>
        /// <param name="username">user name</param>
        /// <returns>local backup drive size</returns>
        private string GetLocalBackupSize(string username)
        {
            // If reading the size fails, the reply is the bare string "0" rather than an item
            // element.
            string content = "0";
            try
            {
                string size = objUtil.GetLocalBkpSetSize(username, "lsize.txt").ToString();
                content = string.Format("<item lsize=\"{0}\"/>",size);
            }
            catch { }
            return content;
        }

        /// <summary>
        /// sets the local backup drive
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        /// <param name="drive">drive to backup</param>
        /// <returns>command response</returns>
        private string SetLocalBackupDrive(string username, string profilename, string drive)
        {
            try
            {
                string localdrive = drive;
                // A name in brackets is a mapped drive. The single character after the last '[' is
                // the drive letter, so "Share [Z]" gives "Z".
                if (drive.Contains('[') && drive.Contains(']'))
                {
                    localdrive = drive.Substring(drive.LastIndexOf('[') + 1, 1);
                    // "\b" in a normal C# string is a backspace character, so the name and the
                    // type WifiMap are stored with that character between them.
                    objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableNameAndType", string.Format("{0}\bWifiMap", drive));
                    objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableType", "WifiMap");
                }
                else
                {
                    // The drive is checked while impersonating the profile's user, so mapped and
                    // removable drives are seen as that user sees them.
                    using (ImpersonationUtil.ImpersonateAsUser(profilename))
                    {
                        DriveInfo dinfo = new DriveInfo(localdrive[0].ToString());
                        string fromtitle = "";
                        // Unknown, NoRootDirectory and Ram drives match no case and leave the
                        // title empty, for example " [R]\bDefault".
                        switch (dinfo.DriveType)
                        {
                            case DriveType.Fixed:
                            case DriveType.CDRom:
                                fromtitle = "Local Disk";
                                break;
                            case DriveType.Network:
                                fromtitle = "NetworkDrive";
                                break;
                            case DriveType.Removable:
                                fromtitle = "RemovableDisk";
                                break;
                        }
                        objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableNameAndType", string.Format("{0} [{1}]\bDefault", fromtitle, localdrive[0].ToString()));
                        objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableType", "Default");
                    }
                }
                // Only the first character is stored as the drive. An empty drive string throws
                // here or earlier, and the method still replies ok.
                objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", localdrive[0].ToString());

                TCPServer server = TCPIP.Instance;

                // The change is announced to the local TCP server as a profile-specific backup set
                // command, with the drive text as its last argument.
                RemoteManageBkpSetCommand remotemanageBkpset = new RemoteManageBkpSetCommand(username, string.Empty, profilename, drive)
                {
                    ProfileName = profilename,
                    IsProfileSpecific = true
                };
                server.SendMessage(remotemanageBkpset);
            }
            catch (Exception){}
            // The reply is always ok, whether the writes succeeded or not.
            return "<item cmd=\"ok\"/>";
        }

        /// <summary>
        /// handles the connected channel data request
        /// </summary>
        /// <param name="datadetails">request</param>
        void connectedchannel_DataReceived(WebManageDataDetails datadetails)
        {
            try
            {
                // A new RequestProcess handles each message. Its status event is attached only for
                // this call, so status changes refresh the master channel's alive time.
                RequestProcess processwman = new RequestProcess(APPPATH, EXEPATH);
                processwman.RemotemanageStatusChanged += new RequestProcess.RemoteManageStatusHandler(requestprocess_RemotemanageStatusChanged);
                if (datadetails.DataType == ChannelType.startstop)
                {
                    // The install command triggers a reinstall for the profile. Any other
                    // startstop data is parsed as a status change.
                    if (Util.GetAttributeValue("cmd=\"", datadetails.Data).ToLowerInvariant() == "install")
                    {
                        RemoteLog.Write_Trace("Inside cmd.ToLowerInvariant() == install,  datadetails.DataType : " + datadetails.DataType + "\nTrace : \n" + Environment.StackTrace);
                        processwman.ReinstallDesktopApp(datadetails.ProfileName);
                    }
                    else
                    {
                        // When ParseStatus returns false, the profile's channels are stopped.
                        if (!processwman.ParseStatus(datadetails))
                            Stop(datadetails.ProfileName);
                    }
                }
                else
                {
                    processwman.ParseRequest(datadetails);
                }
                // Removing with a new delegate works because delegates compare equal by target and
                // method. If an exception skips this line, the local instance is dropped anyway.
                processwman.RemotemanageStatusChanged -= new RequestProcess.RemoteManageStatusHandler(requestprocess_RemotemanageStatusChanged);
            }
            catch { }
        }

        /// <summary>
        /// handles the RemotemanageStatusChanged event
        /// </summary>
        /// <param name="profilename">profile name</param>
        void requestprocess_RemotemanageStatusChanged(string profilename)
        {
            try
            {
                // Profiles without a master channel throw KeyNotFoundException here, and the empty
                // catch ignores it.
                masterPropagationChannels[profilename].UpdateAliveTimetoAdmin(false);
            }
            catch { }
        }

        /// <summary>
        /// returns the status content
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        /// <param name="forceupdate">true if force update(scheduler format only)</param>
        /// <returns>state </returns>
        private string GetstatusContent(string username, string profilename, bool forceupdate)
        {
            string content = string.Empty;
            string remotemanage = string.Empty;
            string iSblocked = string.Empty;
            string status = string.Empty;
            IDComponent.Utility.Util objUtil1 = new IDComponent.Utility.Util(APPPATH, EXEPATH, profilename);
            try
            {
                // The status flag is read with the shared Util and is not cleared. With
                // forceupdate false, a reply is built only while the flag holds a value.
                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + profilename + "\\", WEBMANAGEINI, ELMERAIDRIVE, "status", ref status);
                if (!string.IsNullOrEmpty(status) | forceupdate)
                {
                    objUtil1.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "RemoteManage", ref remotemanage);
                    objUtil1.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "RemoteLogout", ref iSblocked);
                    // disable is "0" only when RemoteManage is "1". block falls back to "0". For
                    // example, RemoteManage "1" with no RemoteLogout gives <item disable="0"
                    // block="0"/>.
                    content = string.Format("<item disable=\"{0}\" block=\"{1}\"/>", remotemanage == "1" ? "0" : "1", string.IsNullOrEmpty(iSblocked) ? "0" : iSblocked);
                }
            }
            catch (Exception)
            { }
            return content;
        }

        /// <summary>
        /// returns the backup status
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        /// <param name="forceupdate">true if force update(scheduler format only)</param>
        /// <returns>backup status</returns>
        private string GetBackupStatus(string username, string profilename, bool forceupdate)
        {
            string content = string.Empty;
            string contents = string.Empty;
            try
            {
                // The pending status text is read and then cleared in the same call, so each
                // status is returned once. forceupdate is not consulted.
                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + profilename + "\\", WEBMANAGEINI, ELMERAIDRIVE, "bkpstatus", ref contents);
                if (!string.IsNullOrEmpty(contents))
                {
                    objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + profilename + "\\", WEBMANAGEINI, ELMERAIDRIVE, "bkpstatus", string.Empty);
                    content = contents;
                }
            }
            catch (Exception)
            { }
            return content;
        }

        /// <summary>
        /// returns the log contents
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        /// <param name="forceupdate">true if force update(scheduler format only)</param>
        /// <param name="logcontent">out parameter to hold the logcontent</param>
        /// <returns>true if log must be sent</returns>
        private bool GetLogContent(string username, string profilename, bool forceupdate, ref string logcontent)
        {
            string contents = string.Empty;
            try
            {
                // The logdata flag must equal "1" exactly. Any other value needs forceupdate to
                // trigger a read.
                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + profilename + "\\", WEBMANAGEINI, ELMERAIDRIVE, "logdata", ref contents);
                // The flag is cleared before the logs are read, so a failed read does not resend
                // on the next update.
                if (contents == "1" | forceupdate)
                {
                    objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + profilename + "\\", WEBMANAGEINI, ELMERAIDRIVE, "logdata", string.Empty);
                    LogviewProcess processlogview = new LogviewProcess(APPPATH, EXEPATH);
                    logcontent = processlogview.ReadLatestLogs(username, 30);
                    return true;
                }
            }
            catch (Exception)
            { }
            return false;
        }

        /// <summary>
        /// returns the settings content
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        /// <param name="forceupdate">true if force update(scheduler format only)</param>
        /// <returns>settings content</returns>
        private string GetSettingsContent(string username, string profilename, bool forceupdate)
        {
            string content = string.Empty;
            string contents = string.Empty;
            try
            {
                // UpdateCDPBackwardCompatability runs on every call, before the settingsdata flag
                // is checked.
                objUtil.UpdateCDPBackwardCompatability(username);
                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + profilename + "\\", WEBMANAGEINI, ELMERAIDRIVE, "settingsdata", ref contents);
                // Settings are read only for flag "1" or a forced update. The flag is cleared
                // before the read.
                if (contents == "1" | forceupdate)
                {
                    objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + profilename + "\\", WEBMANAGEINI, ELMERAIDRIVE, "settingsdata", string.Empty);

                    SettingsReadWrite settings = new SettingsReadWrite(APPPATH, EXEPATH);
                    content = settings.ReadAllINIvalue(username, profilename);
                    content = ParseExcludedData(content);
                    
                }
            }
            catch (Exception)
            { }
            return content;
        }

        /// <summary>
        /// parses the excluded data
        /// </summary>
        /// <param name="setcontent">setting content</param>
        /// <returns>parsed content</returns>
        private string ParseExcludedData(string setcontent)
        {
            try
            {
                // Each list is converted only when its value contains "|". A single entry without
                // a pipe is left as it is.
                if (setcontent.Contains("lst_fullexclude"))
                {
                    string lst_fullexclude = Util.GetAttributeValue("lst_fullexclude=\"", setcontent);
                    if (!string.IsNullOrEmpty(lst_fullexclude) && lst_fullexclude.Contains("|"))
                    {
                        string oldval = "lst_fullexclude=\"" + lst_fullexclude + "\"";
                        // Pipes become Environment.NewLine, for example lst_fullexclude="a|b"
                        // becomes lst_fullexclude="a\r\nb". All exact copies of the old attribute
                        // text are replaced.
                        string modifyValue = lst_fullexclude.Replace("|", Environment.NewLine);
                        string newval = "lst_fullexclude=\"" + modifyValue + "\"";
                        setcontent = setcontent.Replace(oldval, newval);
                    }
                }

                if (setcontent.Contains("lst_partexclude"))
                {
                    string lst_partexclude = Util.GetAttributeValue("lst_partexclude=\"", setcontent);
                    if (!string.IsNullOrEmpty(lst_partexclude) && lst_partexclude.Contains("|"))
                    {
                        string oldval = "lst_partexclude=\"" + lst_partexclude + "\"";
                        string modifyValue = lst_partexclude.Replace("|", Environment.NewLine);
                        string newval = "lst_partexclude=\"" + modifyValue + "\"";
                        setcontent = setcontent.Replace(oldval, newval);
                    }

                }

            }
            catch {
                RemoteLog.Write_Trace("Exception in ParseExcludedData");
            }
           return setcontent;
        }

        /// <summary>
        /// returns the schedule data
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        /// <param name="forceupdate">true if force update(scheduler format only)</param>
        /// <returns>scheduler data</returns>
        private string GetScheduleData(string username, string profilename, bool forceupdate)
        {
            string content = string.Empty;
            string status = string.Empty;
            try
            {
                string contents = string.Empty;
                // The schdata flag must be "1" unless forced. The flag is cleared only after the
                // whole schedule is built.
                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + profilename + "\\", WEBMANAGEINI, ELMERAIDRIVE, "schdata", ref contents);
                if (contents == "1" | forceupdate )
                {
                    string INIvalue = string.Empty;
                    // The schedule file is read from the shared common folder, so it contains
                    // entries for every user and profile.
                    objUtil.Read_File(APPPATH + "\\" + IBCOMMON + "\\", SCHDATAFILE, ref INIvalue);
                    // Splitting on both \n and \r with RemoveEmptyEntries gives one schedule per
                    // line, whatever line ending the file uses.
                    string[] scheduledinfo = INIvalue.Split(new[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string schsetting in scheduledinfo)
                    {
                        string uname = Util.GetAttributeValue("uname=\"", schsetting);
                        string profileuser = Util.GetAttributeValue("ProfileUser=\"", schsetting);
                        // Only entries whose uname and ProfileUser both match the request,
                        // ignoring case, are converted.
                        if (uname.ToLowerInvariant() == username.ToLowerInvariant() && profileuser.ToLowerInvariant() == profilename.ToLowerInvariant())
                        {
                            string formatsch = string.Empty;
                            IDComponent.Utility.GlobalType.Scheduledval val = new IDComponent.Utility.GlobalType.Scheduledval();
                            // Each matching line is parsed into a Scheduledval and written back as
                            // remote-manage XML, one element per line.
                            IDComponent.Utility.Util.LoadSchedulerStructure(schsetting, ref val);
                            IDComponent.Utility.Util.BuildRemoteManageXMLOutput(val, ref formatsch);
                            content += formatsch + Environment.NewLine;
                        }
                    }
                    string missedbkpStatus = string.Empty;
                    string deskNotify = string.Empty;
                    // MISSEDBACKUP and desktopnotify come from the machine-wide drive ini, not
                    // from the user's settings.
                    objUtil.ReadUserProfile(string.Concat(APPPATH, IBCOMMON, "\\"), IBWINIDRIVEINI, ELMERAIDRIVE, "MISSEDBACKUP", ref missedbkpStatus);
                    objUtil.ReadUserProfile(string.Concat(APPPATH, IBCOMMON, "\\"), IBWINIDRIVEINI, ELMERAIDRIVE, "desktopnotify", ref deskNotify);

                    // A missing value counts as enabled, so with neither key set the trailing item
                    // is <item desknoti="1" misssch="1"/>.
                    if (string.IsNullOrEmpty(missedbkpStatus)) missedbkpStatus = "1";
                    if (string.IsNullOrEmpty(deskNotify)) deskNotify = "1";

                    content += string.Format("<item desknoti=\"{0}\" misssch=\"{1}\"/>", deskNotify, missedbkpStatus);
                    objUtil.WriteUserProfile(string.Concat(APPPATH, IBCOMMON, "\\", profilename, "\\"), WEBMANAGEINI, ELMERAIDRIVE, "schdata", string.Empty);
                }
            }
            catch (Exception)
            { }
            return content;
        }

        /// <summary>
        /// gets the backupset data
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        /// <param name="forceupdate">true if force update(scheduler format only)</param>
        /// <returns>backup set information</returns>
        private Dictionary<string, string> GetBackupsetData(string username, string profilename, bool forceupdate)
        {
            string content = string.Empty;
            Dictionary<string, string> bkpsetcontent = new Dictionary<string, string>();
            try
            {
                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + profilename + "\\", WEBMANAGEINI, ELMERAIDRIVE, "backupset", ref content);
                if (!string.IsNullOrEmpty(content))
                {
                    // The flag stores backup set names separated by "<<". For example, "A<<B"
                    // sends the contents of sets A and B.
                    string[] bkpname = content.Split(new string[] { "<<" }, StringSplitOptions.RemoveEmptyEntries);
                    if (bkpname.Length > 0)
                    {
                        foreach (string name in bkpname)
                        {
                            List<string> bkpContent = new List<string>();
                            objUtil.ReadBackupSetContent(name, username, ref bkpContent);
                            string contentlist = string.Join(Environment.NewLine, bkpContent.ToArray());
                            // A name listed twice makes Dictionary.Add throw. The catch then
                            // returns the sets added so far and leaves the flag uncleared.
                            bkpsetcontent.Add(name, contentlist);
                        }
                    }
                    // The flag is cleared only after every named set has been read.
                    objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + profilename + "\\", WEBMANAGEINI, ELMERAIDRIVE, "backupset", string.Empty);
                }
                else if (forceupdate)
                {
                    List<string> bkpsetlist = new List<string>();
                    // A forced update with no flagged names sends every set of types 0 and 8. For
                    // APPID "4" the sets are limited to the profile's name with special characters
                    // stripped.
                    if (APPID != "4")
                    {
                        objUtil.ReadXMLBackupset(username, ref bkpsetlist, 0);//read local backupset
                        objUtil.ReadXMLBackupset(username, ref bkpsetlist, 8);//read cloud backupset
                    }
                    else
                    {
                        objUtil.ReadXMLBackupsetWithProfile(username, ref bkpsetlist, 0, Util.StripSpecialChars(profilename));//read local backupset for a profile
                        objUtil.ReadXMLBackupsetWithProfile(username, ref bkpsetlist, 8, Util.StripSpecialChars(profilename));
                    }
                    foreach (string name in bkpsetlist)
                    {
                        List<string> bkpContent = new List<string>();
                        objUtil.ReadBackupSetContent(name, username, ref bkpContent);
                        string contentlist = string.Join(Environment.NewLine, bkpContent.ToArray());
                        bkpsetcontent.Add(name, contentlist);
                    }
                }
            }
            catch
            { }
            return bkpsetcontent;
        }

        /// <summary>
        /// gets the backup set names
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        /// <param name="forceupdate">true if force update(scheduler format only)</param>
        private string GetBkpsetnames(string username, string profilename, bool forceupdate)
        {
            string content = string.Empty;
            List<string> bkpsetlist = new List<string>();
            string bkpnames = string.Empty;
            try
            {
                // The bkpnames flag must be "1" unless forced. It is cleared before the list is
                // read.
                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + profilename + "\\", WEBMANAGEINI, ELMERAIDRIVE, "bkpnames", ref content);
                if (content == "1" | forceupdate)
                {
                    objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + profilename + "\\", WEBMANAGEINI, ELMERAIDRIVE, "bkpnames", string.Empty);
                    // Only type-0 sets of this profile are listed, each as its own <item
                    // bkpsetname=.../> line.
                    objUtil.ReadXMLBackupsetWithProfile(username, ref bkpsetlist, 0, Util.StripSpecialChars(profilename));//Read local backupset
                    if (bkpsetlist.Count() > 0)
                    {
                        foreach (string name in bkpsetlist)
                        {
                            bkpnames += "<item bkpsetname=\"" + name + "\"/>" + Environment.NewLine;
                        }
                    }
                }
            }
            catch (Exception)
            { }
            return bkpnames;
        }

        /// <summary>
        /// sends the error report
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        /// <param name="content">actual error message</param>
        /// <returns></returns>
        private string SendErrorReport(string username, string profilename, string content)
        {
            try
            {
                // Each field is pulled from its attribute in the request item. A missing attribute
                // gives an empty value.
                string email = Util.GetAttributeValue("email=\"", content);
                string contactno = Util.GetAttributeValue("cno=\"", content);
                string ticketno = Util.GetAttributeValue("tno=\"", content);
                string msg = Util.GetAttributeValue("msg=\"", content);
                string subject = string.Empty;
                // The ticket number, trimmed, is appended to the subject as " [#" + tno + "]" only
                // when one is given.
                if (string.IsNullOrEmpty(ticketno))
                    subject = ELMERAIDRIVE + " Windows error report";
                else
                    subject = ELMERAIDRIVE + " Windows error report" + " [#" + ticketno.Trim() + "]";
                // Without an email nothing is sent. When one is present, the report goes out on a
                // separate thread, so the reply does not wait for it.
                if (!string.IsNullOrEmpty(email))
                    new Thread(() => objUtil.SendErrorReport(username, email, contactno, subject, msg)).Start();
            }
            catch { }
            return "<item cmd=\"ok\"/>";
        }

        /// <summary>
        /// gets the backup settings
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        /// <returns>backup setting content</returns>
        private string GetBackupsettings(string username, string profilename)
        {
            StringBuilder content = new StringBuilder();
            string drive = string.Empty;
            IDComponent.Utility.Util objUtil1 = new IDComponent.Utility.Util(APPPATH, EXEPATH, profilename);
            try
            {
                content.Append("<item ");
                // The ip attribute is left out entirely when no local address is found.
                // GetLocalIPAddress is called a second time to fill it.
                if (!string.IsNullOrEmpty(Util.GetLocalIPAddress()))
                    content.Append("ip=\"" + Util.GetLocalIPAddress() + "\" ");
                content.Append("version=\"" + Util.GetAppVersion() + "\" ");
                content.Append("bkploc=\"" + objUtil.GetCompName(username) + "\" ");
                // The drive attribute is always written, empty when PortableDrive is not set.
                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref drive);
                if (!string.IsNullOrEmpty(drive))
                    content.Append("drive=\"" + drive + "\" ");
                else
                    content.Append("drive=\"" + string.Empty + "\" ");
                bool isImmediateSchedule = false;
                // nxtsch is "Immediate" for an immediate schedule, the next run's DateTime text
                // otherwise, and "No Event" when there is none. On an exception, the text appended
                // so far is returned unterminated.
                DateTime? datetime = objUtil1.GetImmediateSchedulerData(username, ref isImmediateSchedule);
                if (datetime != null)
                    content.Append("nxtsch=\"" + (isImmediateSchedule ? "Immediate" : datetime.ToString()) + "\"/>");
                else
                    content.Append("nxtsch=\"No Event\"/>");

            }
            catch (Exception)
            { }
            return content.ToString();
        }

        /// <summary>
        /// start the channels with profile information
        /// </summary>
        /// <param name="channelparams">channel parameters</param>
        /// <param name="forceenable">true if force enble required</param>
        /// <returns>connected channel object</returns>
        private ConnectedChannels StartChannelsforProfile(ChannelParams channelparams, bool forceenable)
        {
            string remotemanage = string.Empty;
            try
            {
                IDComponent.Utility.Util objUtil1 = new IDComponent.Utility.Util(APPPATH, EXEPATH, channelparams.ProfileName);
                // The lock makes the check and the add below one step, so two callers cannot both
                // create channels for the same profile.
                lock (lockobj)
                {
                    // Existing channels are never replaced. The caller gets null, and any
                    // parameters it built for the profile are not used.
                    if (profileChannelList.Keys.Contains(channelparams.ProfileName))//if the channels are active for this profile
                        return null; //return, no need of creating channels again
                    objUtil1.ReadUserProfile(APPPATH + IBCOMMON + "\\" + channelparams.Username.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "RemoteManage", ref remotemanage);
                    // The channel is added to profileChannelList as soon as it is created. Stop
                    // and SendData can find it before the handlers are attached.
                    ConnectedChannels channel = new ConnectedChannels(channelparams, true);
                    if (channel != null)
                    {
                        // Handlers are attached in one place here: data, websock requests, server
                        // update requests, browser attach or clear, and adoption.
                        profileChannelList.Add(channelparams.ProfileName, channel);//add the profile and channel object to dictionary so that only one instance of channel exists
                        channel.DataReceived += new ConnectedChannels.WebManageDataReceived(connectedchannel_DataReceived);
                        channel.WebsockRequestReceived += new ConnectedChannels.WebManageWebsockHandler(connectedchannel_WebsockRequestReceived);
                        channel.UpdateServerRequest += new ConnectedChannels.ServerUpdateHandler(connectedchannel_UpdateServerRequest);
                        channel.BrowserCollectionChanged += new ConnectedChannels.BrowserCollectionChangedHandler(connectedchannel_BrowserCollectionChanged);
                        channel.AdoptMachineReceived += new ConnectedChannels.AdoptMachineDataReceived(NewChannel_AdoptMachineReceived);
                        // ForceEnable is set after the handlers are attached and before the
                        // initial reads below.
                        channel.ForceEnable = forceenable;
                        // Stored propagation data is applied as soon as the channel exists, so
                        // changes made while it was not running are caught up.
                        UpdatefromPropagationChannel(channelparams.Username, channel);
                        // UpdatePersistentStorage(true) is the last step, after propagation data
                        // has been applied to local settings.
                        channel.UpdatePersistentStorage(true);
                    }
                    return channel;
                }
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("StartChannelsforProfile: " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// handles the adopt machine received event
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="profilename">profile name</param>
        void NewChannel_AdoptMachineReceived(string username, string profilename)
        {
            try
            {
                RemoteLog.Write_Trace("Channels are stopped due to adoption. "+username+" ::: "+profilename);
                // Adoption stops both channel kinds. The master channel keeps running while other
                // profiles of the user remain.
                Stop(profilename);
                StopMasterPropChannel(profilename);
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("NewChannel_AdoptMachineReceived: "+ex.Message);
            }
        }

        /// <summary>
        /// update from the propagated channel
        /// </summary>
        /// <param name="username">user name</param>
        /// <param name="channel">ConnectedChannels object</param>
        private void UpdatefromPropagationChannel(string username, ConnectedChannels channel)
        {
            string readvalue = string.Empty;
            try
            {
                // Reads whatever the channel currently holds for propagation. Empty data skips
                // parsing, and any exception is swallowed.
                readvalue = channel.ReadPropagationChannel();
                if (!string.IsNullOrEmpty(readvalue))
                {
                    RequestProcess processwman = new RequestProcess(APPPATH, EXEPATH);
                    processwman.ParasePropagationData(username, readvalue, false);
                }
            }
            catch { }
        }

        /// <summary>
        /// update from the propagated channel
        /// </summary>
        /// <param name="channelParmObj">channel parameters</param>
        /// <param name="forceupdate">true if force renable needed</param>
        private void UpdatefromMasterPropagationChannel(ChannelParams channelParmObj, bool forceupdate)
        {
            string readvalue = string.Empty;
            try
            {
                // The master data is read through a static call with the params alone, so no
                // running master channel is needed.
                readvalue = ConnectedChannels.ReadMasterPropagationChannel(channelParmObj);
                if (!string.IsNullOrEmpty(readvalue))
                {
                    RequestProcess processwman = new RequestProcess(APPPATH, EXEPATH);
                    processwman.ParasePropagationData(channelParmObj.Username, readvalue, forceupdate);
                }
            }
            catch { }
        }

        /// <summary>
        /// sends the data
        /// </summary>
        /// <param name="data">data to send</param>
        public void SendData(SendDataDetails data)
        {
            try
            {
                RemoteManagement.Channels.ConnectedChannels channels;
                // A profile without channels makes the send a silent no-op.
                if (profileChannelList.TryGetValue(data.profilename, out channels))
                {
                    // Each send runs on its own thread, so callers never block on the network. Two
                    // quick sends may reach the channel in either order.
                    new Thread(() => channels.SendData(data)).Start();
                }
            }
            catch { }
        }
    }
}
