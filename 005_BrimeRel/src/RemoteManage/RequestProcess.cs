/*
 * Applies remote-management requests and propagated settings to the local backup agent and tells
 * connected clients what changed. ParseRequest dispatches one request by channel type to a handler
 * that rewrites profile INI values, backup set XML or schedule records through the shared Util
 * object. The handler then sends a profile-specific TCP command through SendDatatoClients and, for
 * some changes, queues a file re-enumeration. ParasePropagationData and
 * ParaseMasterPropagationData apply batches of keyed items to each logged-in profile of an
 * account; for most item types an id stored per profile keeps an unchanged item from being applied
 * twice. Both batch paths reuse ParseSchedulerData, Parsearchivecleanup and
 * ParsePropagateBkpSetData, and the master path can also rewrite the account's adminall lock
 * string and start ReinstallDesktopApp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using System.Management;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Web;
using IDComponent;
using System.Security;
using System.Security.AccessControl;
using System.Security.Policy;
using System.Security.Principal;
using System.ServiceProcess;
using Microsoft.Win32;

using IDComponent.Utility;
using IDComponent.AppResource;
using IDComponent.Scheduler;

using System.Xml.Linq;
using IDComponent.TCP;
using IDComponent.MFTEnumeration;

using IDComponent.Impersonation;
using RemoteManagement.RemoteManageUtil;

namespace BrimeRel.RemoteManage
{
    /// <summary>
    /// Keeps no per-request state. Every handler works from its arguments plus the paths and
    /// resource names fixed in the constructor, so direct requests and propagation batches run
    /// through the same instance members.
    /// </summary>
    class RequestProcess
    {
        #region GlobalDeclaration

        /// <summary>
        /// Shared helper built without a profile name. ParseStatus and the propagation loops build
        /// their own Util with the profile name for the reads and writes they make per profile.
        /// </summary>
        IDComponent.Utility.Util objUtil;
        /// <summary>
        /// Root prefix for every INI path built here. Account and profile folders are formed as
        /// APPPATH + IBCOMMON + "\\" + name + "\\", and IBCOMMON-level files as APPPATH + IBCOMMON
        /// + "\\".
        /// </summary>
        string APPPATH = string.Empty;
        string EXEPATH = string.Empty;
        /// <summary>
        /// Per-profile INI where the web propagation path stores the last applied id for each item
        /// key, together with the schdata, settingsdata and backupset markers.
        /// </summary>
        const string WEBMANAGEINI = "remotemanage.ini";
        /// <summary>
        /// Master-propagation counterpart of WEBMANAGEINI. It holds the same kind of id bookkeeping
        /// in a separate file, so ids seen on one channel do not suppress items arriving on the
        /// other.
        /// </summary>
        const string MASTERPROPINI = "mprop.ini";
        /// <summary>
        /// Prefix of a profile's default backup set name; appending the profile name gives the set
        /// that settings changes re-enumerate, e.g. "Default BackupSet_" + "p1" gives "Default
        /// BackupSet_p1".
        /// </summary>
        const string DEFAULTBKPSET = "Default BackupSet_";
        /// <summary>
        /// These names are loaded once in the constructor and passed to every ReadUserProfile and
        /// WriteUserProfile call. IBWINSERVERINI is used with account folders, and IBWINIDRIVEINI
        /// with the IBCOMMON folder itself.
        /// </summary>
        string IBWINSERVERINI = string.Empty;
        string IBWINIDRIVEINI = string.Empty;
        string ELMERAIDRIVE = string.Empty;
        string IBCOMMON = string.Empty;
        /// <summary>
        /// Resource "Id". It is compared with "4" when building backup set ids in both propagation
        /// paths, and with "1" when choosing installer arguments in ReinstallDesktopApp.
        /// </summary>
        string APPID = string.Empty;

        #endregion

        /// <summary>
        /// Stores both paths and reads the INI and folder names from the resource dictionary; every
        /// path built later in this class depends on these values.
        /// </summary>
        public RequestProcess(string apppath, string exepath)
        {
            APPPATH = apppath;
            EXEPATH = exepath;
            objUtil = new IDComponent.Utility.Util(apppath, exepath);

            IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            APPID = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Id");
        }

        /// <summary>
        /// Raised by ParseStatus with the profile name after a disable or block flag has been
        /// written, so a listener can react for that profile.
        /// </summary>
        public delegate void RemoteManageStatusHandler(string profilename);
        public event RemoteManageStatusHandler RemotemanageStatusChanged;

        #region ParseRequest

        /// <summary>
        /// To decide should processing is correct for received request
        /// </summary>
        /// <param name="requestdetails"></param>
        /// 
        public bool ParseRequest(WebManageDataDetails requestdetails)
        {
            // Routes the request by DataType to one handler. Exceptions from any handler are
            // caught here, and the result is true in every case, including channel types with no
            // case.
            try
            {
                switch (requestdetails.DataType)
                {
                    case ChannelType.scheduler:
                       
                        ParseSchedulerData(requestdetails);
                        break;

                    case ChannelType.backupset:
                        ParseBkpsetData(requestdetails);
                        break;

                    case ChannelType.settings:
                        {
                            // Direct settings are written with the last WritetoINI flag true, as
                            // in the master path; the web propagation path passes false for the
                            // same call.
                            SettingsReadWrite objSettingsReadWrite = new SettingsReadWrite(APPPATH, EXEPATH);
                            objSettingsReadWrite.WritetoINI(requestdetails.Data, requestdetails.Username, requestdetails.ProfileName, true);

                            // The settings command goes to this profile's clients after the INI
                            // write has completed, so what they reload already includes the
                            // change.
                            IDComponent.TCP.RemoteManageSettingsCommand objRemotemanage = new IDComponent.TCP.RemoteManageSettingsCommand(requestdetails.Username, requestdetails.ProfileName, string.Empty, string.Empty, "settingscmd", false);
                            objRemotemanage.ProfileName = requestdetails.ProfileName;
                            objRemotemanage.IsProfileSpecific = true;
                            SendDatatoClients(objRemotemanage);

                            // A change to either exclude list queues the profile's default set
                            // (DEFAULTBKPSET + profile name) for re-enumeration; other settings
                            // changes queue nothing here.
                            if (requestdetails.Data.Contains("lst_fullexclude") || requestdetails.Data.Contains("lst_partexclude"))
                            {
                                RemoteLog.Write_Trace("Enumeration started in PRQ");
                                FileEnumRequest fileEnumRequest = new FileEnumRequest(DEFAULTBKPSET + requestdetails.ProfileName, requestdetails.Username, requestdetails.ProfileName
                                    , false, BackupSetChangeType.Default, new List<string>(), false, EnumRequestSource.RemoteManage);
                                FileEnumHandler.Instance.EnqueueRequest(fileEnumRequest);
                            }

                            // verify_now="1" re-enumerates each backup set that ReadXMLBackupset
                            // returns for the account (third argument 0), not just the default set
                            // of the requesting profile.
                            string verifyflag = IDComponent.Utility.Util.GetAttributeValue("verify_now=\"", requestdetails.Data);

                            if (verifyflag == "1")
                            {
                                List<string> lstbackupsets = new List<string>();
                                objUtil.ReadXMLBackupset(requestdetails.Username, ref lstbackupsets, 0);
                                foreach (var bkpname in lstbackupsets)
                                {
                                    var fileenumreq = new IDComponent.MFTEnumeration.FileEnumRequest(bkpname, requestdetails.Username, requestdetails.ProfileName,
                                        false, BackupSetChangeType.Default, new List<string>(), false, EnumRequestSource.RemoteManage);

                                    IDComponent.MFTEnumeration.FileEnumHandler.Instance.EnqueueRequest(fileenumreq);
                                    objUtil.Write_Trace("Remote Manage Propagate backupset reenumeration for " + bkpname);
                                }
                            }
                        }
                        break;

                    case ChannelType.progress:
                        ParseProgress(requestdetails);
                        break;
                    case ChannelType.startstop:
                        ParseStatus(requestdetails);
                        break;
					case ChannelType.bkpsetnames:
                        ParseBackupsetNames(requestdetails);
                        break;
                    case ChannelType.archivecleanup:
                        Parsearchivecleanup(requestdetails.Username, requestdetails.Data);
                        break;
                    case ChannelType.adoption:
                        // Adoption runs on a background task, so ParseRequest returns without
                        // waiting for it. Nothing observes the task, so failures are handled only
                        // by ParseAdoptionData's own catch.
                        System.Threading.Tasks.Task.Factory.StartNew(() => ParseAdoptionData(requestdetails));
                        break;

                }
            }
            catch (Exception ex)
            {
            }
            return true;
        }

        /// <summary>
        /// Handles an adoption logout, acting only when Data is exactly "1". For each logged-in
        /// profile whose account equals Username, it sends an adoption command to that profile and
        /// sets AdoptLogout to "1" in the account INI. The account match here is ordinal and
        /// case-sensitive, unlike the case-insensitive match in the propagation paths.
        /// </summary>
        private void ParseAdoptionData(WebManageDataDetails requestdetails)
        {
            try
            {
                if (!string.IsNullOrEmpty(requestdetails.Data) && requestdetails.Data == "1")
                {
                    RemoteLog.Write_Trace("Recieved adoption logout message parser");


                    // GetLoggedInProfileUsers maps profile name (Key) to account name (Value);
                    // this selects the profile names signed in under the request's account.
                    var loggedinprfnames = objUtil.GetLoggedInProfileUsers().Where(item => item.Value == requestdetails.Username).Select(item => item.Key).ToList();
                    foreach (var profilename in loggedinprfnames)
                    {
                        RemoteLog.Write_Trace("Logout message sent for account " + requestdetails.Username + ", profileName : " + profilename);
                        IDComponent.TCP.RemoteManageAdoptionRequestCommand objRemotemanage = new IDComponent.TCP.RemoteManageAdoptionRequestCommand(requestdetails.Username, profilename, null, null, false, null, false);
                        objRemotemanage.ProfileName = profilename;
                        objRemotemanage.IsProfileSpecific = true;
                        SendDatatoClients(objRemotemanage);
                        // The same account-level AdoptLogout key is rewritten once per matching
                        // profile, so two matching profiles produce two identical writes.
                        objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + requestdetails.Username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "AdoptLogout", "1");
                    }
                }
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("Exception in parsing adoption request");
            }
        }

        /// <summary>
        /// This method is using for parsing the form data for cleanup arthive
        /// </summary>
        private void Parsearchivecleanup(string username, string content)
        {
            // Acts only on cmd="cleanup". Each of the three values is written to the account INI
            // only when present and non-empty, so <item cmd="cleanup" freq_days="7"/> updates
            // AutoSyncDays alone. Both propagation paths call this with one key per item and rely
            // on that.
            try
            {
                string data = content;
                string a_cmd_type = IDComponent.Utility.Util.GetAttributeValue(@"cmd=""", data);
                if (a_cmd_type == "cleanup")
                {
                    string arch_cleanup = IDComponent.Utility.Util.GetAttributeValue(@"arch_cleanup_checked=""", data);
                    // Frequency values are trimmed before the emptiness check; the checked flag is
                    // stored as received.
                    string freq_days = IDComponent.Utility.Util.GetAttributeValue(@"freq_days=""", data).Trim();
                    string freq_percent = IDComponent.Utility.Util.GetAttributeValue(@"freq_percent=""", data).Trim();
                    if (!string.IsNullOrEmpty(arch_cleanup))
                    {
                        objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "AUTOSYNC", arch_cleanup);

                    }
                    if (!string.IsNullOrEmpty(freq_days))
                        objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "AutoSyncDays", freq_days);
                    if (!string.IsNullOrEmpty(freq_percent))
                        objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "AutoSyncPercent", freq_percent);
                }
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("Parsearchivecleanup: " + ex.Message);
            }
        }

        /// <summary>
        /// Adds or deletes one backup set name for a profile. For cmd="add" the existing names are
        /// compared case-insensitively, so adding "Docs" when "docs" exists only logs and returns.
        /// Clients are notified only when WriteBackupSetXML or RemoveBackupSet reports success,
        /// with true for an add and false for a delete; any other cmd does nothing.
        /// </summary>
        private void ParseBackupsetNames(WebManageDataDetails requestdetails)
        {
            try
            {
                string data = requestdetails.Data;
                string a_cmd_type = IDComponent.Utility.Util.GetAttributeValue(@"cmd=""", data);
                if (a_cmd_type == "add")
                {
                    string a_bkpsetname = IDComponent.Utility.Util.GetAttributeValue(@"bkpsetname=""", data);
                    var backupsets = new List<string>();
                    // The profile name goes through StripSpecialChars for this lookup, while
                    // WriteBackupSetXML below receives the unmodified profile name.
                    objUtil.ReadXMLBackupsetWithProfile(requestdetails.Username, ref backupsets, 0, IDComponent.Utility.Util.StripSpecialChars(requestdetails.ProfileName));
                    if (backupsets.Any(bkpname => bkpname.ToLowerInvariant() == a_bkpsetname.ToLowerInvariant()))
                    {
                        RemoteLog.Write_Trace(a_bkpsetname + " already exists");
                        return;
                    }
                    if (objUtil.WriteBackupSetXML(a_bkpsetname, requestdetails.Username, requestdetails.ProfileName, BackupSetType.Default))
                    {
                        var remoteManagBkpsetNameCommand = new IDComponent.TCP.RemoteManagBkpsetNameCommand(requestdetails.Username
                        , requestdetails.ProfileName, true, a_bkpsetname);
                        remoteManagBkpsetNameCommand.ProfileName = requestdetails.ProfileName;
                        remoteManagBkpsetNameCommand.IsProfileSpecific = true;
                        SendDatatoClients(remoteManagBkpsetNameCommand);
                    }
                }
                else if (a_cmd_type == "del")
                {
                    string a_bkpsetname = IDComponent.Utility.Util.GetAttributeValue(@"bkpsetname=""", data);
                    if (objUtil.RemoveBackupSet(a_bkpsetname, BackupSetType.Default, requestdetails.Username, requestdetails.ProfileName))
                    {
                        var remoteManagBkpsetNameCommand = new IDComponent.TCP.RemoteManagBkpsetNameCommand(requestdetails.Username
                        , requestdetails.ProfileName, false, a_bkpsetname);
                        remoteManagBkpsetNameCommand.ProfileName = requestdetails.ProfileName;
                        remoteManagBkpsetNameCommand.IsProfileSpecific = true;
                        SendDatatoClients(remoteManagBkpsetNameCommand);
                    }
                }

            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("ParseBackupsetNames: " + ex.Message);
            }
        }

        /// <summary>
        /// Applies the disable and block flags from one request; both can appear in the same Data
        /// and each is handled on its own. Returns false only when disable="1" was read, and true
        /// otherwise, also when an exception stopped processing part way.
        /// </summary>
        public bool ParseStatus(WebManageDataDetails requestdetails)
        {
            // This Util is built with the profile name, so these writes are made through a
            // profile-bound helper rather than the shared objUtil.
            IDComponent.Utility.Util objutil = new IDComponent.Utility.Util(APPPATH, EXEPATH, requestdetails.ProfileName);
            string status = string.Empty;
            try
            {
                string data = requestdetails.Data;

                if (data.Contains("disable="))
                {
                    status = IDComponent.Utility.Util.GetAttributeValue(@"disable=""", data);
                    // The stored RemoteManage value is inverted: disable="1" stores "0" and any
                    // other value stores an empty string. ParasePropagationData skips a profile
                    // whose RemoteManage reads "0" unless forceupdate is set.
                    objutil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + requestdetails.Username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "RemoteManage", status == "1" ? "0" : string.Empty);
                    string statusdata = string.Format(@"<type=""disable"" value=""{0}""/>", status);

                    // Disable raises only the event; unlike block it sends no TCP command to the
                    // clients.
                    if (RemotemanageStatusChanged != null)
                        RemotemanageStatusChanged.Invoke(requestdetails.ProfileName);
                }
                if (data.Contains("block="))
                {
                    // The block value is stored unchanged as RemoteLogout and also sent to the
                    // profile's clients inside a <type="block" value="..."/> payload.
                    string accountstatus = IDComponent.Utility.Util.GetAttributeValue(@"block=""", data);
                    objutil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + requestdetails.Username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "RemoteLogout", accountstatus);
                    string statusdata = string.Format(@"<type=""block"" value=""{0}""/>", accountstatus);
                    var RemoteManageStatusCommand = new IDComponent.TCP.RemoteManageStatusCommand(requestdetails.Username, statusdata);
                    RemoteManageStatusCommand.ProfileName = requestdetails.ProfileName;
                    RemoteManageStatusCommand.IsProfileSpecific = true;
                    SendDatatoClients(RemoteManageStatusCommand);
                    if (RemotemanageStatusChanged != null)
                        RemotemanageStatusChanged.Invoke(requestdetails.ProfileName);
                }
            }
            catch (Exception ex)
            {
            }
            // status keeps its empty initial value when Data had no disable attribute, so the
            // result is true in that case.
            if (status == "1")
                return false;
            return true;
        }

        /// <summary>
        /// Starts a backup for any cmd other than stop or pause, compared case-insensitively,
        /// provided a backupsetname attribute is present and non-empty. Stop and pause requests,
        /// and requests without a set name, have no effect here.
        /// </summary>
        private void ParseProgress(WebManageDataDetails requestdetails)
        {
            try
            {
                string a_cmd_type = IDComponent.Utility.Util.GetAttributeValue(@"cmd=""", requestdetails.Data);
                if (a_cmd_type.ToLowerInvariant() != "stop" && a_cmd_type.ToLowerInvariant() != "pause" && !string.IsNullOrEmpty(IDComponent.Utility.Util.GetAttributeValue(@"backupsetname=""", requestdetails.Data)))
                {

                    // BackupProcess receives the whole request and takes the set name and command
                    // from it.
                    BackupProcess backupproc = new BackupProcess(APPPATH, EXEPATH);
                    backupproc.StartBackup(requestdetails);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Every outgoing TCP command in this class goes through here. Send exceptions are caught,
        /// so a failed notification does not undo or abort the write that preceded it.
        /// </summary>
        private void SendDatatoClients(IDComponent.TCP.TCPMessage msgtosend)
        {
            try
            {
                IDComponent.TCPIP.Instance.SendMessage(msgtosend);
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        #region ParseSchedulerData

        /// <summary>
        /// Parse the schedule data to notify the clients
        /// </summary>
        /// <param name="username"></param>
        /// <param name="data"></param>
        private void ParseSchedulerData(WebManageDataDetails schrequestdetails)
        {
            // Direct schedule requests go through the same line parser as propagated items, with
            // the master-channel flag set to true.
            ParseSchedulerData(schrequestdetails.Username, schrequestdetails.ProfileName, schrequestdetails.Data, true);
        }

        /// <summary>
        /// Applies schedule changes line by line; each line names one backup set with bksetname and
        /// carries any of the tags in schtags. For each line the stored schedule list is reloaded
        /// and the record for that set and account is picked, or a default one built. The tags are
        /// applied in list order, and the record is written only if it ends with a Nexttransfer
        /// value. The profile's clients are notified for the line even when nothing was written.
        /// </summary>
        private void ParseSchedulerData(string username, string profilename, string data, bool bCallfromMasterChannel)
        {
            string backupsetname = string.Empty;
            bool bCustom = false;
            IDComponent.Scheduler.SchBackup objSch = null;
            // Order matters. freq comes before nxttrftime, so a supplied time is recomputed
            // against the new frequency. Both come before cutoff, email and mailnoti, which apply
            // only once Nexttransfer is non-empty.
            List<string> schtags = new List<string> { "freq", "nxttrftime", "cutoff", "email", "desknoti", "misssch", "mailnoti" };
            var lockedSettings = objUtil.GetRemoteManageLockSettings(username);

            try
            {
                string data1 = data;
                // Splitting on each of '\r' and '\n' with empty entries removed accepts both CRLF-
                // and LF-separated input.
                foreach (var lines in data.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    data1 = lines;
                    backupsetname = IDComponent.Utility.Util.GetAttributeValue(@"bksetname=""", data1);

                    // A new SchBackup is created and LoadSchData called for every line; its
                    // m_schlist then supplies the records searched below, and the same object
                    // writes the record at the end of the line.
                    objSch = new IDComponent.Scheduler.SchBackup(APPPATH, EXEPATH);
                    int sFound = 0;
                    GlobalType.Scheduledval schUserNew = new GlobalType.Scheduledval();
                    objSch.LoadSchData(ref schUserNew, true, false, false, ref sFound);
                    List<GlobalType.Scheduledval> schList = objSch.m_schlist;
                    GlobalType.Scheduledval matchedSchUser = new GlobalType.Scheduledval();

                    var objScheduler = new IDComponent.Scheduler.Scheduler(APPPATH);
                    if (schList.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(backupsetname))
                        {
                            try
                            {
                                // First throws when no record matches both the set name and the
                                // account (each compared case-insensitively), and the catch turns
                                // that into a new default record. When the list is non-empty but
                                // the line has no bksetname, matchedSchUser stays a fresh,
                                // unfilled value.
                                matchedSchUser = schList.First(schval => schval.BackupsetName.ToLowerInvariant() == backupsetname.ToLowerInvariant()
                                && schval.username.ToLowerInvariant() == username.ToLowerInvariant());
                            }
                            catch (Exception ex)
                            {
                                FillSchDefaultValue(username, backupsetname, profilename, ref matchedSchUser);
                            }
                        }
                    }
                    else
                    {
                        // An empty schedule list always yields a default record, even when the
                        // line has no bksetname.
                        FillSchDefaultValue(username, backupsetname, profilename, ref matchedSchUser);
                    }

                    foreach (string sctag in schtags)
                    {
                        // A tag counts only when it appears as name=" in the line, that is, with a
                        // double-quoted value.
                        if (data1.Contains(sctag + "=\""))
                        {
                            string datavalue = IDComponent.Utility.Util.GetAttributeValue(sctag + "=\"", data1);
                            if (sctag.ToLowerInvariant() == "nxttrftime")
                            {
                                // Immediate and hourly schedules keep the Nexttransfer computed by
                                // freq, so a supplied time is ignored for them.
                                if (matchedSchUser.ScheduledForDay.ToLowerInvariant() != "immediate" && matchedSchUser.ScheduledForDay.ToLowerInvariant() != "hourly")
                                {
                                    matchedSchUser.Nexttransfer = datavalue;

                                    // Only the time part is used: the second token of "MM-dd-yyyy
                                    // H:mm:ss", or the only token when a bare time is given. E.g.
                                    // "14:30:00" becomes today's date at 14:30:00, which DaysAdd
                                    // then moves forward according to ScheduledForDay.
                                    string[] dateInfo = matchedSchUser.Nexttransfer.Trim().Split(' ');
                                    if (dateInfo.Length >= 1)
                                    {
                                        string nextruntime = DateTime.Now.ToString(@"MM-dd-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                        string timestr = string.Empty;
                                        if (dateInfo.Length == 1)
                                        {
                                            timestr = dateInfo[0];
                                        }
                                        else
                                        {
                                            timestr = dateInfo[1];
                                        }

                                        // The time must match H:mm:ss exactly; any other shape
                                        // throws, and the outer catch abandons this line and all
                                        // lines after it.
                                        string scheduledtime = objScheduler.DaysAdd(matchedSchUser.ScheduledForDay, DateTime.ParseExact(nextruntime.Trim(), "MM-dd-yyyy", System.Globalization.CultureInfo.InvariantCulture), DateTime.ParseExact(timestr, "H:mm:ss", System.Globalization.CultureInfo.InvariantCulture), true);

                                        // DaysAdd's result is parsed with the current culture's
                                        // short date plus long time pattern and stored as its
                                        // current-culture ToString. A time set here is therefore
                                        // kept in local format, whereas the freq branch stores the
                                        // invariant MM-dd-yyyy H:mm:ss form.
                                        string cultureInvariantFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
                                        matchedSchUser.Nexttransfer = DateTime.ParseExact(scheduledtime, cultureInvariantFormat, System.Globalization.CultureInfo.CurrentCulture).ToString();
                                    }
                                }
                            }
                            else if (sctag.ToLowerInvariant() == "freq")
                            {
                                string datetime = string.Empty;
                                if (string.IsNullOrEmpty(datavalue))
                                {
                                    // An empty freq marks the schedule as custom and breaks out of
                                    // the tag loop, so every later tag on this line is skipped.
                                    // bCustom is declared outside the line loop and never reset,
                                    // so it stays true for later lines of the same data as well.
                                    bCustom = true;
                                    break;
                                }
                                if (datavalue.ToLowerInvariant() == "immediate")
                                {
                                    // immediate sets the next transfer to now in the invariant
                                    // MM-dd-yyyy H:mm:ss form, with no DaysAdd step.
                                    matchedSchUser.Nexttransfer = DateTime.Now.ToString("MM-dd-yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                                    matchedSchUser.ScheduledForDay = datavalue;
                                }
                                else
                                {
                                    // hourly, or a record with no next transfer yet, starts from
                                    // now; otherwise the existing Nexttransfer is advanced by
                                    // DaysAdd from its own date and time parts.
                                    if (datavalue.ToLowerInvariant() == "hourly" || string.IsNullOrEmpty(matchedSchUser.Nexttransfer))
                                    {
                                        datetime = DateTime.Now.ToString("MM-dd-yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else
                                    {
                                        datetime = matchedSchUser.Nexttransfer;
                                    }
                                    if (!string.IsNullOrEmpty(datetime))
                                    {
                                        string[] dateInfo = datetime.Split(' ');
                                        // A datetime without a space gives a single token, and
                                        // then Nexttransfer is left as it was; only the frequency
                                        // is updated below.
                                        if (dateInfo.Length >= 2)
                                        {
                                            matchedSchUser.Nexttransfer = objScheduler.DaysAdd(datavalue, DateTime.ParseExact(dateInfo[0], "MM-dd-yyyy", System.Globalization.CultureInfo.InvariantCulture), DateTime.ParseExact(dateInfo[1], "H:mm:ss", System.Globalization.CultureInfo.InvariantCulture), true);
                                        }
                                    }
                                    matchedSchUser.ScheduledForDay = datavalue;
                                }
                            }
                            else if (sctag.ToLowerInvariant() == "cutoff")
                            {
                                if (!string.IsNullOrEmpty(matchedSchUser.Nexttransfer))
                                {
                                    // cutoff is parsed with the invariant culture and stored as
                                    // the current culture's long time string, e.g. "18:00" becomes
                                    // "18:00:00" or "6:00:00 PM" depending on the culture. An
                                    // empty cutoff is stored empty and clears the value.
                                    if (!string.IsNullOrEmpty(datavalue))
                                        datavalue = System.DateTime.Parse(datavalue, System.Globalization.CultureInfo.InvariantCulture).ToLongTimeString();
                                    matchedSchUser.CuttOffTime = datavalue;
                                }
                            }
                            else if (sctag.ToLowerInvariant() == "email")
                            {
                                if (!string.IsNullOrEmpty(matchedSchUser.Nexttransfer))
                                    matchedSchUser.Mailto = datavalue;
                            }
                            else if (sctag.ToLowerInvariant() == "mailnoti")
                            {
                                if (!string.IsNullOrEmpty(matchedSchUser.Nexttransfer))
                                {
                                    matchedSchUser.mailnoti = datavalue;
                                    // Turning mail notification off also clears Mailto. Because
                                    // email precedes mailnoti in schtags, this drops an address
                                    // supplied on the same line too.
                                    if (string.IsNullOrEmpty(datavalue))
                                        matchedSchUser.Mailto = string.Empty;
                                }
                            }
                            else if (sctag.ToLowerInvariant() == "desknoti")
                            {
                                // desknoti and misssch are not per set. They go to IBWINIDRIVEINI
                                // under the IBCOMMON folder and are written whether or not a
                                // schedule record was found.
                                objUtil.WriteUserProfile(APPPATH + "\\" + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "desktopnotify", datavalue);
                            }
                            else if (sctag.ToLowerInvariant() == "misssch")
                            {
                                objUtil.WriteUserProfile(APPPATH + "\\" + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "MISSEDBACKUP", datavalue);
                            }
                        }
                    }

                    // A record without Nexttransfer is not written and the line data is traced
                    // instead, but the clients are still notified below.
                    if (!string.IsNullOrEmpty(matchedSchUser.Nexttransfer))
                    {
                        objSch.WriteSchData(matchedSchUser, username, bCustom, true, false);
                    }
                    else
                    {
                        RemoteLog.Write_Trace("ParseSchedulerData: " + username + " nxttrftime is empty." + data);
                    }
                    // One SchCmd is sent per processed line, carrying the set name taken from that
                    // line.
                    var remoteManageBkpSchCommand = new IDComponent.TCP.RemoteManageSchCommand(username, backupsetname,
                    string.Empty, profilename, "SchCmd");
                    remoteManageBkpSchCommand.ProfileName = profilename;
                    remoteManageBkpSchCommand.IsProfileSpecific = true;
                    SendDatatoClients(remoteManageBkpSchCommand);
                }
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("ParseSchedulerData: " + ex.Message);
            }
        }

        /// <summary>
        /// Fills a new schedule record for the set, account and profile. It takes a new record
        /// number from SchUtil, ScheduledForDay "1234567", Mirroring "1", and as Drive the
        /// PortableDrive value from the IBCOMMON-level INI, trimmed, or empty when unset.
        /// Nexttransfer stays unset, so the record is written only if the request's freq or
        /// nxttrftime fills it.
        /// </summary>
        private void FillSchDefaultValue(string username, string sBackupSetName, string sProfileName, ref IDComponent.Utility.GlobalType.Scheduledval schUser)
        {
            IDComponent.Scheduler.SchUtil objSchUtil = new SchUtil(APPPATH);
            string drive = string.Empty;
            try
            {
                schUser.BackupsetName = sBackupSetName;
                schUser.recordno = objSchUtil.GetNewSchRecordNo(IBCOMMON).ToString();
                schUser.ProfileUser = sProfileName;
                schUser.ScheduledForDay = "1234567";
                schUser.username = username;
                schUser.Mirroring = "1";
                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref drive);
                if (!string.IsNullOrEmpty(drive))
                {
                    schUser.Drive = drive.Trim();
                }
                else
                {
                    schUser.Drive = "";
                }
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        #region ParseBkpsetData

        /// <summary>
        /// To parse backupset details 
        /// </summary>
        /// <param name="username"></param>
        /// <param name="data"></param>
        private void ParseBkpsetData(WebManageDataDetails bkpsetrequestdetails)
        {
            // Stores the content for the set named by backupsetname. The header line
            // <backupsetname="X"/> followed by Environment.NewLine is removed first, e.g.
            // "<backupsetname=\"Docs\"/>\r\n<rest>" leaves "<rest>". A header in any other exact
            // form stays in the stored content.
            try
            {
                string backupsetname = IDComponent.Utility.Util.GetAttributeValue(@"backupsetname=""", bkpsetrequestdetails.Data);
                if (!string.IsNullOrEmpty(backupsetname))
                {
                    string pattern = @"<backupsetname=""{0}""/>" + Environment.NewLine;
                    string content = string.Format(pattern, backupsetname);
                    string senddata = bkpsetrequestdetails.Data.Replace(content, string.Empty);
                    // Names starting with "localbackupset_", in any case, are registered as
                    // LocalBackup sets and all others as Default; the XML entry is written before
                    // the content.
                    objUtil.WriteBackupSetXML(backupsetname, bkpsetrequestdetails.Username, bkpsetrequestdetails.ProfileName, (backupsetname.ToLowerInvariant().StartsWith("localbackupset_")) ? BackupSetType.LocalBackup : BackupSetType.Default);
                    objUtil.WriteBackupSetContent(backupsetname, bkpsetrequestdetails.Username, senddata);
                    IDComponent.TCP.RemoteManageBkpSetCommand remoteManageBkpSetCommand = new IDComponent.TCP.RemoteManageBkpSetCommand(bkpsetrequestdetails.Username, backupsetname, bkpsetrequestdetails.ProfileName, "BkpsetCmd");
                    remoteManageBkpSetCommand.ProfileName = bkpsetrequestdetails.ProfileName;
                    remoteManageBkpSetCommand.IsProfileSpecific = true;
                    SendDatatoClients(remoteManageBkpSetCommand);
                    //added to handle the default backupset change related to cff
                    if (IDComponent.Utility.UtilDedup.Instance.IsDedupServerUser(bkpsetrequestdetails.Username) && backupsetname.ToLowerInvariant().StartsWith("default"))
                    {
                        // For dedup server accounts, a change to a set whose name starts with
                        // "default" in any case also queues a re-enumeration of that set.
                        var fileenumreq = new FileEnumRequest(backupsetname, bkpsetrequestdetails.Username, bkpsetrequestdetails.ProfileName, false, BackupSetChangeType.Default, new System.Collections.Generic.List<string>(), false, EnumRequestSource.RemoteManage);
                        FileEnumHandler.Instance.EnqueueRequest(fileenumreq);
                        objUtil.Write_Trace("Remote Manage backupset reenumeration for " + backupsetname);
                    }
                    objUtil.Write_Trace("ParseBkpsetData RefreshCDPDictionary.");
                    // RefreshCDPDictionary runs on a thread that is started and never joined, so
                    // this method returns before the refresh finishes.
                    new System.Threading.Thread(IDComponent.Utility.CDP.CDPBkpsetUtil.Instance.RefreshCDPDictionary).Start();
                }
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        #region ParasePropagationData

        /// <summary>
        /// Applies a web propagation batch for one account. Each CRLF-separated line with a type
        /// attribute (sch, set, bkpset or arch_cleanup) carries key, value and id. For each
        /// logged-in profile of the account, the id is compared with the one stored under a derived
        /// key in that profile's WEBMANAGEINI, and the item is processed only when they differ.
        /// Profiles whose RemoteManage value is "0" are skipped unless forceupdate is true.
        /// </summary>
        public void ParasePropagationData(string username, string data, bool forceupdate)
        {
            List<string> loggedInUsers = new List<string>();
            var lockedSettings = objUtil.GetRemoteManageLockSettings(username);
            string status = string.Empty;
            try
            {

                // users="..." limits the batch. When present, it runs only if the comma list,
                // entries trimmed, contains "all" or the exact username (case-sensitive), so
                // users="a, b" accepts "b" but not "B". Without a users attribute every account
                // proceeds.
                string userlookup = IDComponent.Utility.Util.GetAttributeValue("users=\"", data);
                if (!string.IsNullOrEmpty(userlookup))
                {
                    var lkupUsers = userlookup.Split(',').Select(item => item.Trim()).ToArray();
                    if (Array.IndexOf(lkupUsers, "all") < 0 && Array.IndexOf(lkupUsers, username) < 0)
                        return;
                }

                // Collects the profile names (Keys) signed in under this account, matching the
                // account name case-insensitively.
                foreach (var profile in objUtil.GetLoggedInProfileUsers())
                {
                    if (profile.Value.ToLowerInvariant() == username.ToLowerInvariant())
                        loggedInUsers.Add(profile.Key);
                }

                foreach (var userprofile in loggedInUsers)
                {
                    IDComponent.Utility.Util objutil = new IDComponent.Utility.Util(APPPATH, EXEPATH, userprofile);
                    objutil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "RemoteManage", ref status);
                    if (status != "0" || forceupdate)
                    {
                        // Lines are split on the two-character "\r\n" only, unlike
                        // ParseSchedulerData, so LF-only input is not divided into separate items
                        // here.
                        foreach (var lines in data.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string a_type = IDComponent.Utility.Util.GetAttributeValue("type=\"", lines);
                            if (!string.IsNullOrEmpty(a_type))
                            {
                                string id = IDComponent.Utility.Util.GetAttributeValue("id=\"", lines);
                                string key = IDComponent.Utility.Util.GetAttributeValue("key=\"", lines);
                                string value = IDComponent.Utility.Util.GetAttributeValue("value=\"", lines);
                                string storedId = string.Empty;

                                switch (a_type.ToLowerInvariant())
                                {
                                    case "sch":
                                        {

                                            #region SchedulerPropagation

                                            // Schedule ids with a set name are "d" or "l" (whether
                                            // the name contains "Default", case-sensitive) + key +
                                            // "_" + account. E.g. set "Default BackupSet", key
                                            // "freq" and account "u1" give "dfreq_u1". Without a
                                            // set name only desknoti and misssch are accepted,
                                            // giving e.g. "desknoti_u1"; any other key leaves the
                                            // case.
                                            string bkpid = string.Empty;
                                            string bkpsetname = IDComponent.Utility.Util.GetAttributeValue("bksetname=\"", lines);
                                            if (string.IsNullOrEmpty(bkpsetname))
                                            {
                                                if (!key.Contains("desknoti") && !key.Contains("misssch"))
                                                {
                                                    break;
                                                }
                                                bkpid = key + "_" + username;
                                            }
                                            else
                                            {
                                                bkpid = (bkpsetname.Contains("Default") ? "d" : "l") + key + "_" + username;
                                            }

                                            objUtil.ReadUserProfile(APPPATH + IBCOMMON + "/" + userprofile + "/", WEBMANAGEINI, ELMERAIDRIVE, bkpid, ref storedId);
                                            // The item is applied only when UpdatePersistant in
                                            // the account INI is "1", but the new id is stored
                                            // either way. An item skipped because that flag was
                                            // not yet "1" therefore counts as seen and is not
                                            // applied by a later batch with the same id.
                                            if (storedId != id)
                                            {
                                                string outdata = string.Empty;
                                                objutil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "UpdatePersistant", ref outdata);
                                                if (outdata == "1")
                                                {
                                                    // Rebuilds a one-tag schedule line for
                                                    // ParseSchedulerData, with the set name suffixed by
                                                    // "_" + StripSpecialChars(profile); for desknoti and
                                                    // misssch the bksetname is left empty.
                                                    string data1 = string.Format(@"<item bksetname=""{0}"" {1}=""{2}""/>", string.IsNullOrEmpty(bkpsetname) ? string.Empty : bkpsetname + "_" + IDComponent.Utility.Util.StripSpecialChars(userprofile), key, value);
                                                    ParseSchedulerData(username, userprofile, data1, false);
                                                    // schdata="1" is recorded in the profile's
                                                    // WEBMANAGEINI after a schedule item has been
                                                    // applied through this path.
                                                    objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", WEBMANAGEINI, ELMERAIDRIVE, "schdata", "1");
                                                }
                                                objUtil.WriteUserProfile(APPPATH + IBCOMMON + "/" + userprofile + "/", WEBMANAGEINI, ELMERAIDRIVE, bkpid, id);
                                            }
                                            #endregion
                                        }
                                        break;

                                    case "set":
                                        {
                                            #region SettingsPropagation
                                            // Settings ids are keyed "set_" + key + "_" + account,
                                            // e.g. "set_lst_partexclude_u1".
                                            string setid = "set_" + key + "_" + username;
                                            objUtil.ReadUserProfile(APPPATH + IBCOMMON + "/" + userprofile + "/", WEBMANAGEINI, ELMERAIDRIVE, setid, ref storedId);
                                            if (storedId != id)
                                            {
                                                // For settings the id is written before the
                                                // UpdatePersistant check, with the same effect as in
                                                // the sch case.
                                                objUtil.WriteUserProfile(APPPATH + IBCOMMON + "/" + userprofile + "/", WEBMANAGEINI, ELMERAIDRIVE, setid, id);
                                                string outdata = string.Empty;
                                                objutil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "UpdatePersistant", ref outdata);
                                                if (outdata == "1")
                                                {
                                                    SettingsReadWrite objSettingsReadWrite = new SettingsReadWrite(APPPATH, EXEPATH);
                                                    // Each propagated setting is written alone as a
                                                    // one-attribute item, with the last WritetoINI flag
                                                    // false.
                                                    string senddata = string.Format(@"<item {0}=""{1}""/>", key, value);
                                                    objSettingsReadWrite.WritetoINI(senddata, username, userprofile, false);
                                                    objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", WEBMANAGEINI, ELMERAIDRIVE, "settingsdata", "1");

                                                    IDComponent.TCP.RemoteManageSettingsCommand remotemanageCommand = new IDComponent.TCP.RemoteManageSettingsCommand(username, userprofile, string.Empty, string.Empty, "settingscmd", false);
                                                    remotemanageCommand.ProfileName = userprofile;
                                                    remotemanageCommand.IsProfileSpecific = true;
                                                    SendDatatoClients(remotemanageCommand);
                                                    ////For parteExclude
                                                    if (senddata.Contains("lst_partexclude"))
                                                    {
                                                        // On this path only lst_partexclude queues a
                                                        // re-enumeration of the profile's default set;
                                                        // lst_fullexclude does not, unlike a direct settings
                                                        // request.
                                                        RemoteLog.Write_Trace("Enumeration started in PPD");
                                                        FileEnumRequest fileEnumRequest = new FileEnumRequest(DEFAULTBKPSET + userprofile, username, userprofile
                                                            , false, BackupSetChangeType.Default, new List<string>(), false, EnumRequestSource.RemoteManage);
                                                        FileEnumHandler.Instance.EnqueueRequest(fileEnumRequest);
                                                    }
                                                }
                                            }

                                            #endregion
                                        }
                                        break;
                                    case "bkpset":
                                        {
                                            #region BackupsetPropagation
                                            // For bkpset items the key is the backup set name and
                                            // value holds its path list; an empty key ends the
                                            // case.
                                            string bkspetnameid = key;
                                            if (string.IsNullOrEmpty(bkspetnameid))
                                                break;
                                            string fixid = string.Empty;
                                            //Backupset
                                            if (APPID != "4")
                                            {
                                                // When APPID is not "4", fixid is "defCont_" or
                                                // "locCont_" + account, depending on whether the
                                                // name contains "Default" (case-sensitive), and the
                                                // set name gets "_" + profile. E.g. key "Default
                                                // BackupSet", account "u1" and profile "p1" give
                                                // fixid "defCont_u1" and set "Default BackupSet_p1".
                                                fixid = (bkspetnameid.Contains("Default") ? "defCont" : "locCont") + "_" + username;
                                                bkspetnameid = bkspetnameid + "_" + userprofile;
                                            }
                                            else
                                            {
                                                // When APPID is "4", names starting with "default"
                                                // or equal to "localbackupset" (any case) get the
                                                // same defCont_/locCont_ ids and profile suffix. Any
                                                // other name uses name + account with no separator
                                                // as its id and keeps its unsuffixed name, e.g.
                                                // "Photos" and "u1" give "Photosu1".
                                                if (bkspetnameid.ToLowerInvariant().StartsWith("default"))
                                                {
                                                    fixid = "defCont_" + username;
                                                    bkspetnameid = bkspetnameid + "_" + userprofile;
                                                }
                                                else if (bkspetnameid.ToLowerInvariant().Equals("localbackupset"))
                                                {
                                                    fixid = "locCont_" + username;
                                                    bkspetnameid = bkspetnameid + "_" + userprofile;
                                                }
                                                else
                                                {
                                                    fixid = bkspetnameid + username;
                                                }
                                            }
                                            objUtil.ReadUserProfile(APPPATH + IBCOMMON + "/" + userprofile + "/", WEBMANAGEINI, ELMERAIDRIVE, fixid, ref storedId);
                                            if (storedId != id)
                                            {
                                                string outdata = string.Empty;
                                                objutil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "UpdatePersistant", ref outdata);
                                                if (outdata == "1")
                                                {
                                                    // The line's value attribute is the set's path list;
                                                    // ParsePropagateBkpSetData resolves it for this
                                                    // profile and updates the set.
                                                    ParsePropagateBkpSetData(username, userprofile, bkspetnameid, IDComponent.Utility.Util.GetAttributeValue("value=\"", lines), false);

                                                    // backupset in WEBMANAGEINI lists the propagated set
                                                    // names joined by "<<", and a name is appended only
                                                    // if absent. E.g. "A_p1<<B_p1" plus "C_p1" becomes
                                                    // "A_p1<<B_p1<<C_p1"; an empty list is replaced by
                                                    // the name alone.
                                                    string _currbkpsetlst = string.Empty;
                                                    objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", WEBMANAGEINI, ELMERAIDRIVE, "backupset", ref _currbkpsetlst);
                                                    if (!string.IsNullOrEmpty(_currbkpsetlst))
                                                    {
                                                        if (!_currbkpsetlst.Split(new string[] { "<<" }, StringSplitOptions.RemoveEmptyEntries).Contains(bkspetnameid))
                                                        {
                                                            _currbkpsetlst = _currbkpsetlst + "<<" + bkspetnameid;
                                                            objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", WEBMANAGEINI, ELMERAIDRIVE, "backupset", _currbkpsetlst);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", WEBMANAGEINI, ELMERAIDRIVE, "backupset", bkspetnameid);
                                                    }
                                                }
                                                // The id is stored whether or not UpdatePersistant
                                                // allowed the change, as in the sch and set cases.
                                                objUtil.WriteUserProfile(APPPATH + IBCOMMON + "/" + userprofile + "/", WEBMANAGEINI, ELMERAIDRIVE, fixid, id);
                                            }
                                            #endregion
                                        }
                                        break;
                                    case "arch_cleanup":
                                        {
                                            // arch_cleanup items are keyed "arch_" + key + "_" +
                                            // account. Each is rewritten as a cleanup command
                                            // holding only this key, which Parsearchivecleanup
                                            // writes to the account INI rather than the profile's.
                                            string sFix = "arch_" + key + "_" + username;
                                            objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", WEBMANAGEINI, ELMERAIDRIVE, sFix, ref storedId);
                                            if (storedId != id)
                                            {
                                                string data1 = string.Format(@"<item cmd=""cleanup"" {0}=""{1}""/>", key, value);
                                                Parsearchivecleanup(username, data1);
                                                objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", WEBMANAGEINI, ELMERAIDRIVE, sFix, id);
                                            }

                                        }
                                        break;
                                }

                            }
                        }


                        // Set after each processed profile, so later batches for this account pass
                        // the UpdatePersistant checks above. A profile skipped for RemoteManage
                        // "0" without forceupdate leaves it untouched.
                        objutil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "UpdatePersistant", "1");
                    }
                }
                // True when the batch was non-empty and at least one profile of the account is
                // logged in, whether or not any item changed. A return from the users filter
                // leaves the flag as it was.
                RemoteUtil.IsDataPropagated = (!string.IsNullOrEmpty(data) && loggedInUsers.Count > 0);
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("ParasePropagationData: " + ex.ToString());
            }
        }

        /// <summary>
        /// Resolves a propagated path list into folders for one profile and updates its backup set.
        /// Each line is a path followed by a one-character flag: "0" removes, anything else adds.
        /// E.g. "C:\Data\1" adds "C:\Data\", and "%APPDATA%\0" removes the resolved APPDATA folder.
        /// Lookups and the update run while impersonating the profile's account; the clients are
        /// notified and any re-enumeration queued afterwards.
        /// </summary>
        private void ParsePropagateBkpSetData(string username, string profilename, string backupsetname, string content, bool bCallfromMasterChannel)
        {
            List<string> lstbkpsetcontent = new List<string>();
            List<string> lstremovecontent = new List<string>();
            try
            {
                // Split on each character of Environment.NewLine with empty entries dropped, so
                // CRLF, CR and LF all separate entries.
                List<string> lstbkpset = content.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
                // The profile name loses a "." + UserDomainName suffix before impersonation, e.g.
                // "user1.DOM" with domain DOM becomes "user1"; with no domain name the profile
                // name is used unchanged.
                string finalpname = (!string.IsNullOrEmpty(Environment.UserDomainName)) ? profilename.Replace("." + Environment.UserDomainName, string.Empty) : profilename;
                using (IDComponent.Impersonation.ImpersonationUtil.ImpersonateAsUser(finalpname))
                {
                    RemoteLog.Write_Trace("[DOMAIN-AI] : " + Environment.UserDomainName);
                    RemoteLog.Write_Trace("[ORIGPNAME] : " + profilename);
                    RemoteLog.Write_Trace("[ENVPNAME] : " + finalpname);
                    lstbkpset.ForEach(item =>
                    {
                        // Drops the trailing flag character; a run of trailing backslashes is then
                        // reduced to exactly one.
                        string path = item.Substring(0, item.Length - 1);
                        if (path.EndsWith("\\"))
                        {
                            path = path.TrimEnd('\\');
                            path = path + "\\";
                        }
                        bool isremovepath = (item.Substring(item.Length - 1, 1) == "0");
                        // Fallback folder for the special-name branches, built from the lowercased
                        // path without backslashes. For names SpecialFolderMapper does not know,
                        // it is just that lowercased name plus "\".
                        string parentpath = SpecialFolderMapper(path.TrimEnd('\\').ToLowerInvariant()) + "\\";
                        RemoteLog.Write_Trace("path : " + path);
                        // Entries that start with "%" and end with "\" are environment paths; all
                        // other entries go through the special-name checks below.
                        if (!string.IsNullOrEmpty(path) && path.StartsWith("%") && path.EndsWith("\\"))
                        {
                            //Environment path
                            if (path.EndsWith("\\"))
                            {
                                path = path.TrimEnd('\\');
                            }
                            // A bare variable such as "%APPDATA%\" is looked up by name in the
                            // default, user, process and machine scopes in that order, and the
                            // first non-empty value wins. If none is set, the variable name
                            // without percent signs is kept, e.g. "APPDATA\".
                            if (path.EndsWith("%"))
                            {
                                path = path.TrimEnd('%');
                                path = path.TrimStart('%');

                                try
                                {
                                    path = path.Trim();
                                    string value = Environment.GetEnvironmentVariable(path);
                                    RemoteLog.Write_Trace("[ENVPATH] " + value + "bkpset : " + path + "bkplength : " + path.Length);
                                    if (string.IsNullOrEmpty(value))
                                    {
                                        value = Environment.GetEnvironmentVariable(path, EnvironmentVariableTarget.User);
                                    }
                                    if (string.IsNullOrEmpty(value))
                                    {
                                        value = Environment.GetEnvironmentVariable(path, EnvironmentVariableTarget.Process);
                                    }
                                    if (string.IsNullOrEmpty(value))
                                    {
                                        value = Environment.GetEnvironmentVariable(path, EnvironmentVariableTarget.Machine);
                                    }
                                    RemoteLog.Write_Trace("[ENVPATHVAL] " + value);
                                    path = (string.IsNullOrEmpty(value)) ? path : value;
                                    path = path + "\\";
                                }
                                catch (Exception ex)
                                {
                                }
                                if (!isremovepath)
                                    lstbkpsetcontent.Add(path);
                                else
                                    lstremovecontent.Add(path);
                            }
                            else
                            {
                                // A variable followed by more path, e.g. "%USERPROFILE%\Docs\", is
                                // expanded in place after its trailing backslash is removed, and
                                // then gets one backslash back.
                                path = Environment.ExpandEnvironmentVariables(path) + "\\";
                                if (!isremovepath)
                                    lstbkpsetcontent.Add(path);
                                else
                                    lstremovecontent.Add(path);
                            }
                        }
                        else
                        {
                            // root\ and user\ are placeholders that GetAllMatchingPaths turns into
                            // the fixed drive roots or the user folder.
                            if ((!string.IsNullOrEmpty(path) && path.ToLowerInvariant() == "root\\") || path.ToLowerInvariant() == "user\\")
                            {
                                var dirsFound = GetAllMatchingPaths(path.ToLowerInvariant());
                                if (!isremovepath)
                                    lstbkpsetcontent.AddRange(dirsFound);
                                else
                                    lstremovecontent.AddRange(dirsFound);
                            }
                            else if (path.TrimEnd('\\').ToLowerInvariant() == "my music" || path.TrimEnd('\\').ToLowerInvariant() == "my video" || path.TrimEnd('\\').ToLowerInvariant() == "my pictures")
                            {
                                // Music, video and pictures pass the path itself, trailing
                                // backslash included, as the folder name to GetSpecialFolder;
                                // documents and desktop below pass "Personal" and "Desktop". An
                                // empty result falls back to parentpath from SpecialFolderMapper.
                                string spfolder = objUtil.GetSpecialFolder(profilename, path);
                                if (string.IsNullOrEmpty(spfolder))
                                {
                                    spfolder = parentpath;
                                }
                                else
                                {
                                    spfolder = spfolder + "\\";
                                }
                                if (!isremovepath)
                                    lstbkpsetcontent.Add(spfolder);
                                else
                                    lstremovecontent.Add(spfolder);
                            }
                            else if (path.TrimEnd('\\').ToLowerInvariant() == "my documents")
                            {
                                string spfolder = objUtil.GetSpecialFolder(profilename, "Personal");
                                if (string.IsNullOrEmpty(spfolder))
                                {
                                    spfolder = parentpath;
                                }
                                else
                                {
                                    spfolder = spfolder + "\\";
                                }
                                if (!isremovepath)
                                    lstbkpsetcontent.Add(spfolder);
                                else
                                    lstremovecontent.Add(spfolder);
                            }
                            else if (path.TrimEnd('\\').ToLowerInvariant() == "my desktop")
                            {
                                string spfolder = objUtil.GetSpecialFolder(profilename, "Desktop");
                                if (string.IsNullOrEmpty(spfolder))
                                {
                                    spfolder = parentpath;
                                }
                                else
                                {
                                    spfolder = spfolder + "\\";
                                }
                                if (!isremovepath)
                                    lstbkpsetcontent.Add(spfolder);
                                else
                                    lstremovecontent.Add(spfolder);
                            }
                            else if (path.TrimEnd('\\').ToLowerInvariant() == "downloads" || path.TrimEnd('\\').ToLowerInvariant() == "download")
                            {
                                // Downloads tries GetSpecialFolder with a folder id, then
                                // GetDownloadPath, and only then parentpath. For this name
                                // parentpath is just "downloads\", because SpecialFolderMapper has
                                // no downloads case.
                                string spfolder = objUtil.GetSpecialFolder(profilename, "{374DE290-123F-4565-9164-39C4925E467B}");
                                if (string.IsNullOrEmpty(spfolder))
                                    spfolder = GetDownloadPath();
                                if (string.IsNullOrEmpty(spfolder))
                                {
                                    spfolder = parentpath;
                                }
                                else
                                {
                                    spfolder = spfolder + "\\";
                                }
                                if (!isremovepath)
                                    lstbkpsetcontent.Add(spfolder);
                                else
                                    lstremovecontent.Add(spfolder);
                            }
                            else
                            {
                                // Any other entry is taken literally, apart from the
                                // trailing-backslash normalization above.
                                if (!isremovepath)
                                    lstbkpsetcontent.Add(path);
                                else
                                    lstremovecontent.Add(path);
                            }
                        }
                    });
                    //Backup set propate.
                    objUtil.UpdateBackupSet(backupsetname, username, profilename, lstbkpsetcontent, lstremovecontent);
                }
                // Notification, re-enumeration and refresh happen after the impersonation scope is
                // disposed. If an exception occurs earlier, none of them run and the exception is
                // swallowed.
                IDComponent.TCP.RemoteManageBkpSetCommand remoteManageBkpSetCommand = new IDComponent.TCP.RemoteManageBkpSetCommand(username, backupsetname,
                profilename, "BkpsetCmd");
                remoteManageBkpSetCommand.ProfileName = profilename;
                remoteManageBkpSetCommand.IsProfileSpecific = true;
                SendDatatoClients(remoteManageBkpSetCommand);
                //added to handle the default backupset change related to cff
                if (IDComponent.Utility.UtilDedup.Instance.IsDedupServerUser(username) && backupsetname.ToLowerInvariant().StartsWith("default"))
                {
                    // Same dedup re-enumeration rule as in ParseBkpsetData.
                    var fileenumreq = new FileEnumRequest(backupsetname, username, profilename, false, BackupSetChangeType.Default, new System.Collections.Generic.List<string>(), false, EnumRequestSource.RemoteManage);
                    FileEnumHandler.Instance.EnqueueRequest(fileenumreq);
                    objUtil.Write_Trace("Remote Manage Propagate backupset reenumeration for " + backupsetname);
                }
                objUtil.Write_Trace("ParsePropagateBkpSetData RefreshCDPDictionary.");
                new System.Threading.Thread(IDComponent.Utility.CDP.CDPBkpsetUtil.Instance.RefreshCDPDictionary).Start();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Reads the "Default Download Directory" value under Internet Explorer\Main in the current
        /// user hive. When the key or value is missing or empty, it falls back to UserProfile +
        /// "\downloads". The result is empty only if an exception occurs before the fallback is
        /// assigned.
        /// </summary>
        private string GetDownloadPath()
        {
            string downloadpath = string.Empty;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\Main");
                if (key != null)
                    downloadpath = (string)key.GetValue("Default Download Directory");
                if (string.IsNullOrEmpty(downloadpath))
                    downloadpath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile) + "\\downloads";
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("Exception occured in GetDownloadPath");
            }

            return downloadpath;
        }

        private List<string> GetAllMatchingPaths(string key)
        {
            List<string> dirFound = new List<string>();
            try
            {
                switch (key)
                {
                    case "user\\":
                        {
                            //Getting the Default Backup path
                            string defpath = Directory.GetParent(
                                          Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
                                                        ).FullName;
                            RemoteLog.Write_Trace("[userpath] " + defpath);
                            if (!string.IsNullOrEmpty(defpath))
                            {
                                defpath = defpath + "\\";
                            }
                            else
                            {
                                defpath = key;
                            }
                            dirFound.Add(defpath);
                            break;
                        }
                    case "root\\":
                        {
                            var drives = DriveInfo.GetDrives().Where(x => x.DriveType == DriveType.Fixed).Select(y => y.Name);
                            if (drives.Any())
                                dirFound.AddRange(drives);
                            else
                                dirFound.Add(key);
                            break;
                        }
                    default:
                        break;
                }
            }
            catch
            {
            }
            return dirFound;
        }

        /// <summary>
        /// Maps a lowercased special name without a trailing backslash to
        /// Environment.GetFolderPath's result, which carries no trailing backslash; names other
        /// than the five listed are returned unchanged.
        /// </summary>
        private string SpecialFolderMapper(string name)
        {
            switch (name)
            {
                case "my music":
                    name = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                    RemoteLog.Write_Trace(@"[SPECIAL] My music path : " + name);
                    break;
                case "my video":
                    name = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
                    RemoteLog.Write_Trace(@"[SPECIAL] My video path : " + name);
                    break;
                case "my pictures":
                    name = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                    RemoteLog.Write_Trace(@"[SPECIAL] My pictures path : " + name);
                    break;
                case "my documents":
                    name = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    RemoteLog.Write_Trace(@"[SPECIAL] My documents path : " + name);
                    break;
                case "my desktop":
                    name = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    RemoteLog.Write_Trace(@"[SPECIAL] My desktop path : " + name);
                    break;
            }
            return name;
        }

        #endregion

        #region Master Propagation

        /// <summary>
        /// Entry point for master propagation data, which arrives compressed. With IsMemoryCall the
        /// text is CRLF lines: either a pusers header followed by keyed items, or lousers/ulusers
        /// lines that become lock items. Otherwise the text is XML read by GetUserInfoFromXML, and
        /// a lock item is always included. The resulting list goes to the private overload, and
        /// masterpropinstall is set to "update" at the end.
        /// </summary>
        public void ParaseMasterPropagationData(string username, string data, bool IsMemoryCall)
        {
            try
            {
                data = IDComponent.Utility.Util.DecompressString(data);

                if (IsMemoryCall)
                {
                    // lines[0] is read without a length check, so an empty payload throws and is
                    // only logged by the catch.
                    var lines = data.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                    List<MasterPropInfo> nextlst = new List<MasterPropInfo>();

                    if (lines[0].Contains("pusers=\""))
                    {
                        // pusers accepts the account if it appears in the comma list
                        // (case-insensitive) or the whole value is "all" in any case, so
                        // pusers="U1,u2" accepts "u1". Otherwise the whole batch is dropped.
                        if (!IDComponent.Utility.Util.GetAttributeValue("pusers=\"", lines[0]).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Any(k => k.ToLowerInvariant() == username.ToLowerInvariant())
                            &&
                            IDComponent.Utility.Util.GetAttributeValue("pusers=\"", lines[0]).ToLowerInvariant() != "all")
                            return;

                        // The lines after the header become MasterPropInfo items carrying key,
                        // value, bksetname, id and type.
                        for (int i = 1; i < lines.Length; i++)
                        {
                            RemoteLog.Write_Trace("MP: " + lines[i]);

                            MasterPropInfo info = new MasterPropInfo();
                            info.AttributeName = IDComponent.Utility.Util.GetAttributeValue("key=\"", lines[i]);
                            info.Value = IDComponent.Utility.Util.GetAttributeValue("value=\"", lines[i]);
                            info.BkpsetName = IDComponent.Utility.Util.GetAttributeValue("bksetname=\"", lines[i]);
                            info.ID = IDComponent.Utility.Util.GetAttributeValue("id=\"", lines[i]);
                            info.Type = IDComponent.Utility.Util.GetAttributeValue("type=\"", lines[i]);

                            nextlst.Add(info);
                        }
                    }
                    else
                    {
                        foreach (var item in lines)
                        {
                            string propagationUserkey = string.Empty;

                            // Without a pusers header each line must carry lousers or ulusers. A
                            // line with neither leaves propagationUserkey empty, so it matches no
                            // account and is skipped after the trace.
                            if (item.Contains("lousers=\""))
                            {
                                propagationUserkey = IDComponent.Utility.Util.GetAttributeValue("lousers=\"", item);
                            }
                            else if (item.Contains("ulusers=\""))
                            {
                                propagationUserkey = IDComponent.Utility.Util.GetAttributeValue("ulusers=\"", item);
                            }
                            else
                            {
                                RemoteLog.Write_Trace("ParaseMasterPropagationData: Invalid Key");
                            }

                            // Here "all" must match exactly in lower case, unlike the pusers
                            // check; matching lines become items of type "lock" with no id.
                            if (propagationUserkey.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Any(k => k.ToLowerInvariant() == username.ToLowerInvariant())
                                ||
                                propagationUserkey == "all")
                            {
                                MasterPropInfo info = new MasterPropInfo();
                                info.AttributeName = IDComponent.Utility.Util.GetAttributeValue("key=\"", item);
                                info.Value = IDComponent.Utility.Util.GetAttributeValue("value=\"", item);
                                info.Type = "lock";
                                nextlst.Add(info);
                            }
                        }
                    }



                    if (nextlst.Count > 0)
                        ParaseMasterPropagationData(username, nextlst);
                }
                else // Get DB based on Web store request
                {
                    RemoteLog.Write_Trace("[Persistant] : Entered.");

                    List<MasterPropInfo> nextlst = new List<MasterPropInfo>();
                    // Default lock item whose key and type are both "lock"; in the private
                    // overload a key of "lock" replaces the whole adminall string with this item's
                    // value.
                    MasterPropInfo lockinfo = new MasterPropInfo();
                    lockinfo.AttributeName = "lock";
                    lockinfo.Type = "lock";
                    lockinfo.Value = "00000000000000000000000";

                    // When the XML names this account, its items are used, with the default lock
                    // item added only if none has type lock. When parsing fails or the account is
                    // absent, only the default lock item is applied.
                    if (GetUserInfoFromXML(username, data, out nextlst))
                    {
                        if (!nextlst.Any(item => item.Type.ToLowerInvariant() == "lock"))
                        {
                            nextlst.Add(lockinfo);
                        }
                        ParaseMasterPropagationData(username, nextlst);

                    }
                    else //Restores everything
                    {
                        nextlst.Add(lockinfo);
                        ParaseMasterPropagationData(username, nextlst);
                        RemoteLog.Write_Trace("Master prop xml parsing failed for " + username);
                    }
                }

                // Written after processing, so an install item in this batch reads
                // masterpropinstall before this line runs and sees the value left by an earlier
                // call. An exception above skips this write.
                objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "masterpropinstall", "update");
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("ParaseMasterPropagationData: " + ex.Message);
            }
        }

        /// <summary>
        /// Applies master items to each logged-in profile of the account. sch, set, bkpset and
        /// arch_cleanup mirror ParasePropagationData, but they keep their ids in MASTERPROPINI and
        /// apply changes without the UpdatePersistant check. lock edits the account's adminall
        /// file, noti writes MSPALERTBLOCK, install may start a reinstall, and other types are
        /// ignored.
        /// </summary>
        private void ParaseMasterPropagationData(string username, List<MasterPropInfo> lstmasterinfo)
        {
            List<string> loggedInUsers = new List<string>();
            try
            {
                foreach (var profile in objUtil.GetLoggedInProfileUsers())
                {
                    if (profile.Value.ToLowerInvariant() == username.ToLowerInvariant())
                        loggedInUsers.Add(profile.Key);
                }

                foreach (var userprofile in loggedInUsers)
                {
                    IDComponent.Utility.Util objutil = new IDComponent.Utility.Util(APPPATH, EXEPATH, userprofile);
                    {
                        foreach (var info in lstmasterinfo)
                        {
                            string type = info.Type;
                            string id = info.ID;
                            string key = info.AttributeName;
                            string value = info.Value;
                            string dummydata = string.Empty;

                            switch (type.ToLowerInvariant())
                            {
                                case "sch":
                                    {

                                        #region SchedulerPropagation

                                        string bkpid = string.Empty;
                                        string bkpsetname = info.BkpsetName;
                                        if (string.IsNullOrEmpty(bkpsetname))
                                        {
                                            if (!key.Contains("desknoti") && !key.Contains("misssch"))
                                            {
                                                break;
                                            }
                                            bkpid = key + "_" + username;
                                        }
                                        else
                                        {
                                            bkpid = (bkpsetname.Contains("Default") ? "d" : "l") + key + "_" + username;
                                        }

                                        // Unlike the web path, the id here is stored only after
                                        // the change has been applied, inside the if.
                                        objUtil.ReadUserProfile(APPPATH + IBCOMMON + "/" + userprofile + "/", MASTERPROPINI, ELMERAIDRIVE, bkpid, ref dummydata);
                                        if (dummydata != id)
                                        {
                                            // Builds the same one-tag schedule line as in the web
                                            // path, with the set name suffixed by the stripped
                                            // profile name.
                                            string data1 = string.Format(@"<item bksetname=""{0}"" {1}=""{2}""/>", string.IsNullOrEmpty(bkpsetname) ? string.Empty : bkpsetname + "_" + IDComponent.Utility.Util.StripSpecialChars(userprofile), key, value);
                                            ParseSchedulerData(username, userprofile, data1, true);
                                            objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", MASTERPROPINI, ELMERAIDRIVE, "schdata", "1");
                                            objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", MASTERPROPINI, ELMERAIDRIVE, bkpid, id);
                                        }

                                        #endregion

                                    }
                                    break;

                                case "set":
                                    {
                                        #region SettingsPropagation
                                        string setid = "set_" + key + "_" + username;
                                        objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "/", MASTERPROPINI, ELMERAIDRIVE, setid, ref dummydata);
                                        if (dummydata != id)
                                        {
                                            // Settings are applied through WritetoINI with the
                                            // last flag true, as for a direct settings request.
                                            objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", MASTERPROPINI, ELMERAIDRIVE, setid, id);
                                            {
                                                SettingsReadWrite objSettingsReadWrite = new SettingsReadWrite(APPPATH, EXEPATH);
                                                string senddata = string.Format(@"<item {0}=""{1}""/>", key, value);
                                                objSettingsReadWrite.WritetoINI(senddata, username, userprofile, true);
                                                objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", MASTERPROPINI, ELMERAIDRIVE, "settingsdata", "1");

                                                IDComponent.TCP.RemoteManageSettingsCommand remotemanageCommand = new IDComponent.TCP.RemoteManageSettingsCommand(username, userprofile, string.Empty, string.Empty, "settingscmd", false);
                                                remotemanageCommand.ProfileName = userprofile;
                                                remotemanageCommand.IsProfileSpecific = true;
                                                SendDatatoClients(remotemanageCommand);
                                                ////for parteExclude.
                                                if (senddata.Contains("lst_partexclude"))
                                                {
                                                    RemoteLog.Write_Trace("Enumeration started in PMPD");
                                                    FileEnumRequest fileEnumRequest = new FileEnumRequest(DEFAULTBKPSET + userprofile, username, userprofile,
                                                        false, BackupSetChangeType.Default, new List<string>(), false, EnumRequestSource.RemoteManage);
                                                    FileEnumHandler.Instance.EnqueueRequest(fileEnumRequest);
                                                }
                                            }
                                        }

                                        #endregion
                                    }
                                    break;

                                case "bkpset":
                                    {

                                        #region BackupsetPropagation
                                        // Any key containing "Default" is normalized to "Default
                                        // BackupSet" before the id and profile suffix are built,
                                        // so for profile p1 each such key targets "Default
                                        // BackupSet_p1".
                                        string bkspetnameid = key.Contains("Default") ? "Default BackupSet" : key;
                                        if (string.IsNullOrEmpty(bkspetnameid))
                                            break;

                                        string fixid = string.Empty;
                                        //Backupset
                                        if (APPID != "4")
                                        {
                                            fixid = (bkspetnameid.Contains("Default") ? "defCont" : "locCont") + "_" + username;
                                            bkspetnameid = bkspetnameid + "_" + userprofile;
                                        }
                                        else
                                        {
                                            if (bkspetnameid.ToLowerInvariant().StartsWith("default"))
                                            {
                                                fixid = "defCont_" + username;
                                                bkspetnameid = bkspetnameid + "_" + userprofile;
                                            }
                                            else if (bkspetnameid.ToLowerInvariant().Equals("localbackupset"))
                                            {
                                                fixid = "locCont_" + username;
                                                bkspetnameid = bkspetnameid + "_" + userprofile;
                                            }
                                            else
                                            {
                                                fixid = bkspetnameid + username;
                                            }
                                        }
                                        objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", MASTERPROPINI, ELMERAIDRIVE, fixid, ref dummydata);
                                        if (dummydata != id)
                                        {
                                            // info.Value is the path list. It is applied first,
                                            // and then the backupset list in MASTERPROPINI is
                                            // extended with the "<<" rule used for WEBMANAGEINI.
                                            ParsePropagateBkpSetData(username, userprofile, bkspetnameid, info.Value, true);

                                            string _currbkpsetlst = string.Empty;
                                            objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", MASTERPROPINI, ELMERAIDRIVE, "backupset", ref _currbkpsetlst);
                                            if (!string.IsNullOrEmpty(_currbkpsetlst))
                                            {
                                                if (!_currbkpsetlst.Split(new string[] { "<<" }, StringSplitOptions.RemoveEmptyEntries).Contains(bkspetnameid))
                                                {
                                                    _currbkpsetlst = _currbkpsetlst + "<<" + bkspetnameid;
                                                    objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", MASTERPROPINI, ELMERAIDRIVE, "backupset", _currbkpsetlst);
                                                }
                                            }
                                            else
                                            {
                                                objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", MASTERPROPINI, ELMERAIDRIVE, "backupset", bkspetnameid);
                                            }
                                            objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", MASTERPROPINI, ELMERAIDRIVE, fixid, id);
                                        }
                                        #endregion

                                    }
                                    break;

                                case "lock":
                                    {
                                        string data = string.Empty;
                                        // For any key other than "lock", the key, converted
                                        // through ConvertToType, is a character position in
                                        // adminall, and that character is replaced by the first
                                        // character of value.
                                        int keypos = Convert.ToInt16(IDComponent.Utility.Util.ConvertToType("int16", key));
                                        // adminall sits in the account folder and so is shared by
                                        // all profiles of the account. Its first line is read, and
                                        // a missing file or empty line falls back to a fixed
                                        // string of '0' characters.
                                        if (IDComponent.Utility.Util.FileExists(APPPATH + IBCOMMON + "\\" + username + "\\" + "adminall"))
                                        {
                                            IDComponent.Utility.Util.FileReadLineAll(APPPATH + IBCOMMON + "\\" + username + "\\", "adminall", true, System.Text.Encoding.UTF8, 1, ref data);
                                            
                                        }
                                        if (string.IsNullOrEmpty(data)) //not a valid scenario.
                                        {
                                            data = "0000000000000000000000000000000000000000";
                                        }

                                        System.Text.StringBuilder sbData = new System.Text.StringBuilder(data);
                                        if (key.ToLowerInvariant() != "lock")
                                        {
                                            // A string that is too short is padded with '0' up to
                                            // and including keypos. E.g. length 10 and keypos 12
                                            // give end 2, so three zeros are appended, the length
                                            // becomes 13, and index 12 takes value[0].
                                            if (sbData.Length <= keypos)
                                            {
                                                int end = keypos - sbData.Length;
                                                sbData.Append('0', end + 1);
                                            }
                                            // Only value[0] is used; an empty value throws, and
                                            // the outer catch then ends processing of all
                                            // remaining items and profiles.
                                            sbData[keypos] = value[0];
                                        }
                                        else
                                        {
                                            sbData = new System.Text.StringBuilder(value);
                                        }

                                        // The whole string is written back, and the account's
                                        // clients are told through a lockcmd that is not
                                        // profile-specific; this repeats once per logged-in
                                        // profile with the same content.
                                        objUtil.WriteFile(APPPATH + IBCOMMON + "\\" + username + "\\", "adminall", sbData.ToString(), System.Text.Encoding.UTF8);
                                        IDComponent.TCP.RemoteManageLockCommand remotemanageCommand = new IDComponent.TCP.RemoteManageLockCommand(username, "lockcmd");
                                        remotemanageCommand.ProfileName = userprofile;
                                        remotemanageCommand.IsProfileSpecific = false;
                                        SendDatatoClients(remotemanageCommand);
                                    }
                                    break;

                                case "noti":
                                    // noti stores its value as MSPALERTBLOCK in the account INI,
                                    // with no id check.
                                    objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "MSPALERTBLOCK", info.Value);
                                    break;
                                case "install":
                                    string dataremoteinstall = string.Empty;
                                    int currentrinstallid = 0;
                                    int previousrinstallid = 0;
                                    try
                                    {
                                        // Install ids are compared as numbers, stored under "set_"
                                        // + key + "_" + account in the profile's MASTERPROPINI,
                                        // and a value that does not parse counts as 0. E.g. stored
                                        // "3" with id "5" stores 5 and reinstalls if
                                        // masterpropinstall is "update"; id "3" or "2" is only
                                        // logged.
                                        string setidfield = "set_" + key + "_" + username;
                                        objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", MASTERPROPINI, ELMERAIDRIVE, setidfield, ref dummydata);
                                        int.TryParse(dummydata, out previousrinstallid);
                                        int.TryParse(id, out currentrinstallid);
                                        objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "masterpropinstall", ref dataremoteinstall);
                                        RemoteLog.Write_Trace("[BEFORE REMOTEINSTALL] :" + "CurrentID : " + currentrinstallid + ", PreviousID : " + dummydata + ", INSTALL : " + dataremoteinstall);
                                        if (currentrinstallid > previousrinstallid)
                                        {
                                            objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", MASTERPROPINI, ELMERAIDRIVE, setidfield, id);
                                            if (dataremoteinstall == "update")
                                            {
                                                ReinstallDesktopApp(userprofile);
                                            }
                                        }
                                        else
                                        {
                                            RemoteLog.Write_Trace("[FAILED REMOTEINSTALLATION] :" + "CurrentID : " + currentrinstallid + ", PreviousID : " + dummydata + ", INSTALL : " + dataremoteinstall);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        RemoteLog.Write_Trace("[FAILED REMOTEINSTALLATION] exception occured." + "\n" + ex.Message + "\n" + ex.StackTrace);
                                    }

                                    break;

                                case "arch_cleanup":
                                    {
                                        string sFix = "arch_" + key + "_" + username;
                                        objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", MASTERPROPINI, ELMERAIDRIVE, sFix, ref dummydata);
                                        if (dummydata != id)
                                        {
                                            string data1 = string.Format(@"<item cmd=""cleanup"" {0}=""{1}""/>", key, value);
                                            Parsearchivecleanup(username, data1);
                                            objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + userprofile + "\\", MASTERPROPINI, ELMERAIDRIVE, sFix, id);
                                        }

                                    }
                                    break;
                            }

                        }


                        objutil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "UpdatePersistant", "1");
                    }
                }

                // True when there were items and at least one logged-in profile, regardless of
                // what was applied.
                RemoteUtil.IsDataPropagated = (lstmasterinfo.Count > 0 && loggedInUsers.Count > 0);
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("ParasePropagationData: " + ex.ToString());
            }
        }

        /// <summary>
        /// Looks through /Admin/User elements and takes the first whose id attribute equals the
        /// account exactly (case-sensitive). Each child element becomes one item named after the
        /// element, with id, type, bksetname and value attributes matched case-insensitively.
        /// Returns true once a user is found, and false for empty data, no match or any exception,
        /// such as a document that does not parse or a User without an id.
        /// </summary>
        private bool GetUserInfoFromXML(string username, string data, out List<MasterPropInfo> lstSettingsInfo)
        {
            lstSettingsInfo = new List<MasterPropInfo>();
            try
            {
                if (!string.IsNullOrEmpty(data))
                {
                    var xmlDoc = new XmlDocument();
                    // A null XmlResolver keeps LoadXml from resolving external resources that the
                    // document refers to.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(data);

                    XmlNodeList userNode = xmlDoc.SelectNodes("/Admin/User");
                    foreach (XmlNode node in userNode)
                    {
                        if (node.Attributes["id"].Value == username)
                        {
                            foreach (XmlNode childnode in node.ChildNodes)
                            {
                                MasterPropInfo info = new MasterPropInfo();
                                info.AttributeName = childnode.Name;

                                foreach (XmlAttribute attr in childnode.Attributes)
                                {
                                    if (string.Compare(attr.Name, "id", true) == 0)
                                        info.ID = attr.Value;

                                    if (string.Compare(attr.Name, "type", true) == 0)
                                        info.Type = attr.Value;

                                    if (string.Compare(attr.Name, "bksetname", true) == 0)
                                        info.BkpsetName = attr.Value;

                                    if (string.Compare(attr.Name, "value", true) == 0)
                                        info.Value = attr.Value;

                                }

                                lstSettingsInfo.Add(info);
                            }
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return false;
        }
        #endregion

        #region Remote Install
        /// <summary>
        /// Starts a silent download and install of the desktop app for a remote install request. It
        /// skips when INSTALLEDDATE is set and today is not later than that date. Otherwise it
        /// records which accounts have the GUI running and marks the install as remote for the
        /// given profile. SetupDownloadManager then fetches and runs the setup with arguments
        /// chosen by APPID.
        /// </summary>
        public void ReinstallDesktopApp(string profilename)
        {
            string stprevdate = string.Empty;
            // prevDate starts as now but is compared only when INSTALLEDDATE was non-empty, so a
            // missing date never causes a skip.
            DateTime prevDate = DateTime.Now;
            try
            {
                string guiname = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("GUI_EXE_NAME");
                guiname = guiname.ToLowerInvariant().Replace(".exe", string.Empty);

                objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "INSTALLEDDATE", ref stprevdate);
                if (!string.IsNullOrEmpty(stprevdate))
                {
                    prevDate = objUtil.GetDate(stprevdate);
                }
                DateTime currDate = objUtil.GetDate(objUtil.FormatDate());
                // The comparison uses dates only, so an install date of today or later skips the
                // run.
                if (!string.IsNullOrEmpty(stprevdate) && currDate.Date <= prevDate.Date)
                {
                    RemoteLog.Write_Trace(string.Format("Remote Install skipped: stprevDate = {0} prevDate = {1} curDate = {2}", stprevdate, prevDate.Date.ToString(), currDate.Date.ToString()));
                    return;
                }

                RemoteLog.Write_Trace("Remote Install");
                var launchprofiles = Process.GetProcessesByName(guiname).Select(proc => proc.WindowsIdentity().Name.Substring(proc.WindowsIdentity().Name.LastIndexOf("\\") + 1)).ToArray();
                // Install holds the requesting profile with special characters stripped, and
                // REMOTEINSTALL "1" marks this run as a remote install; both are written before
                // the download starts.
                objUtil.WriteUserProfile(APPPATH + IBCOMMON, IBWINIDRIVEINI, ELMERAIDRIVE, "Install", IDComponent.Utility.Util.StripSpecialChars(profilename));
                objUtil.WriteUserProfile(APPPATH + IBCOMMON, IBWINIDRIVEINI, ELMERAIDRIVE, "REMOTEINSTALL", "1");
                objUtil.WriteUserProfile(APPPATH + IBCOMMON, IBWINIDRIVEINI, ELMERAIDRIVE, "LAUNCHPROFILES", string.Join(",", launchprofiles));
                
                var downndier = new IDComponent.Utility.SetupDownloadManager();
                // APPID "1" uses /silent and every other value /verysilent; both add /remote.
                if (APPID == "1")
                {
                    downndier.CommandlineAgs = "/silent /remote";
                }
                else
                {
                    downndier.CommandlineAgs = "/verysilent /remote";
                }
                downndier.DownloadAndInsatll();
                objUtil.Write_Trace("Downloading Setup...");
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("ReinstallDesktopApp: " + ex.Message);
            }
        }
        #endregion
    }
}
