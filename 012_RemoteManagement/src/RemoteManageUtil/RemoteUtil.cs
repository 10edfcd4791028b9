/*
 * Static helpers for remote management: a static constructor loads file and section names from the
 * resource dictionary and builds a table mapping setting keys to character positions in a per-user
 * lock string, which IsLocked reads and CheckLockBitIndex pads. GetAccStatus and GetAlerts read
 * profile values through Util and turn them into a status code or a list of XML item lines, with
 * GetAlerts asking GetSchParameters for the user's entry in the schedule data file. Most helpers
 * catch exceptions and return a default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IDComponent;
using IDComponent.Utility;
using IDComponent.AppResource;

namespace RemoteManagement.RemoteManageUtil
{
    /// <summary>
    /// Utility class for RemoteManagement
    /// </summary>
    public class RemoteUtil
    {
        /// <summary>
        /// Resource values loaded once by the static constructor and joined into folder and file
        /// paths by GetAccStatus, GetAlerts and GetSchParameters.
        /// </summary>
        static string IBCOMMON = String.Empty;
        static string IBWINSERVERINI = String.Empty;
        static string IBWINIDRIVEINI = String.Empty;
        static string ELMERAIDRIVE = String.Empty;
        static string SCHDATAFILE = String.Empty;        
        
        /// <summary>
        /// Maps a setting key to its character index in the lock string; several keys share one
        /// index, such as the four at 6, so one flag locks them together.
        /// </summary>
        static Dictionary<string, int> lockBitInfo;

        /// <summary>
        /// Gets LockBitInfo. <br />
        /// </summary>
        public static Dictionary<string, int> LockBitInfo
        {
            // Returns the shared dictionary itself, so a change made by a caller also changes what
            // IsLocked and CheckLockBitIndex see.
            get { return RemoteUtil.lockBitInfo; }
        }

        private static bool _IsOldAPI = false;

        /// <summary>
        /// Gets or sets RunOldAPI. <br />
        /// </summary>
        public static bool RunOldAPI
        {
            get { return RemoteUtil._IsOldAPI; }
            set { RemoteUtil._IsOldAPI = value; }
        }

        #region Req:MscMigration-MP/CDBExceptionHandling

        /// <summary>
        /// Gets or sets UseHttps. <br />
        /// </summary>
        public static bool UseHttps { get; set; }
        
        private static bool _IsDataPropagated = false;

        /// <summary>
        /// Gets or sets IsDataPropagated. <br />
        /// </summary>
        public static bool IsDataPropagated
        {
            get { return RemoteUtil._IsDataPropagated; }
            set { RemoteUtil._IsDataPropagated = value; }
        }

        #endregion

        /// <summary>
        /// Initializes the lockddictionary from the resource file
        /// </summary>
        static RemoteUtil()
        {
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            SCHDATAFILE = ResourceDictionary.Resources.GetResource("schDataFile");
            
            // Add throws on a duplicate key, so each key may appear only once; the highest index,
            // 34, means a lock string needs 35 characters for every key to be readable.
            lockBitInfo = new Dictionary<string, int>();
            lockBitInfo.Add("chk_cdp", 0);
            lockBitInfo.Add("cmb_cdp", 0);
            lockBitInfo.Add("cmb_7dayalert", 1);
            lockBitInfo.Add("chk_7dayalert", 1);
            lockBitInfo.Add("chk_pwroff", 2);
            lockBitInfo.Add("chk_wake", 3);
            lockBitInfo.Add("chk_asksave", 4);
            lockBitInfo.Add("chk_update", 5);
            lockBitInfo.Add("chk_autopause", 6);
            lockBitInfo.Add("slide_pcuse", 6);
            lockBitInfo.Add("slide_pcnotuse", 6);
            lockBitInfo.Add("slide_throttle", 6);
            lockBitInfo.Add("lst_fullexclude", 9);
            lockBitInfo.Add("lst_partexclude", 9);
            lockBitInfo.Add("Default BackupSet", 7);
            lockBitInfo.Add("LocalBackupSet", 8);
            lockBitInfo.Add("dnxttrftime", 10);
            lockBitInfo.Add("dfreq", 11);
            lockBitInfo.Add("dcutoff", 12);
            lockBitInfo.Add("demail", 13);
            lockBitInfo.Add("dmailnoti", 13);
            lockBitInfo.Add("lnxttrftime", 16);
            lockBitInfo.Add("lfreq", 17);
            lockBitInfo.Add("lcutoff", 18);
            lockBitInfo.Add("lemail", 19);
            lockBitInfo.Add("lmailnoti", 19);
            lockBitInfo.Add("desknoti", 14);
            lockBitInfo.Add("misssch", 15);
            lockBitInfo.Add("notify_missing", 29);
            lockBitInfo.Add("chk_multiupld", 30);
	        lockBitInfo.Add("check_opnbkp", 34);
       }

        /// <summary>
        /// Pads the lock value with '0' so that the index of the given key exists
        /// </summary>
        /// <param name="lockVal"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string CheckLockBitIndex(string lockVal, string key)
        {
            // An unknown key throws KeyNotFoundException from the indexer. Example: lockVal "101"
            // with "chk_update" (index 5): length 3 is at most 5, diff is 2, three zeros are
            // appended giving "101000", whose index 5 exists; with "chk_pwroff" (index 2) the
            // string comes back unchanged.
            StringBuilder sb = new StringBuilder(lockVal);
            if (sb.Length <= LockBitInfo[key])
            {
                int diff = LockBitInfo[key] - sb.Length;
                sb.Append('0', diff + 1);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Generates a random number between 0 and the length of the array.
        /// If an error occurs returns the first element in the array.
        /// </summary>
        /// <param name="randomArray"></param>
        /// <returns></returns>
        public static string GetAPICommand(string[] randomArray)
        {
            try
            {
                // Next excludes its upper bound, so rindex runs from 0 to Length - 1 and each
                // element is equally likely.
                Random r = new Random();
                int rindex = r.Next(0, randomArray.Length);
                return randomArray[rindex];
            }
            catch
            {
                return randomArray[0];
            }
        }

        /// <summary>
        /// Checks if the corresponding bit in the lockflag is "1"
        /// </summary>
        /// <param name="username"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool IsLocked(string APPPATH, string EXEPATH, string username, string key)
        {
            try
            {
                // An unknown key, a lock string too short for the key's index, or an error reading
                // the settings all end in false, the same as an unlocked setting.
                string lockSetting = new Util(APPPATH, EXEPATH).GetRemoteManageLockSettings(username);
                if (LockBitInfo.ContainsKey(key))
                {
                    // Only the exact character '1' counts as locked.
                    return lockSetting[LockBitInfo[key]] == '1';
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Get the enum values for the corresponding string Type of ChannelType
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static ChannelType GetChannelType(string type)
        {
            // The text is lowercased before a case-sensitive Enum.Parse, so it matches only a
            // member whose name is that lowercase text; an unmatched name throws ArgumentException
            // and a null type throws NullReferenceException, neither caught here.
            return (ChannelType)Enum.Parse(typeof(ChannelType),type.ToLowerInvariant());
        }

        /// <summary>
        /// Gets account status whether profile is paused, logged out or both
        /// </summary>
        public static string GetAccStatus(string APPPATH, string EXEPATH, string username, string profilename)
        {
            string logout = string.Empty;
            string pause = string.Empty;
            // Status codes: "0" normal, "1" when RemoteManage is "0", "2" when RemoteLogout is
            // "1", "3" when both hold.
            string status = "0"; //normal

            // Created outside the try, so an exception from the Util constructor reaches the
            // caller instead of yielding "0".
            Util CommonUtiltyObj = new Util(APPPATH, EXEPATH, profilename);
            try
            {
               
                CommonUtiltyObj.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "RemoteManage", ref pause);
                if (pause == "0") //laptop user, paused
                {
                    status = "1";
                }

                CommonUtiltyObj.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "RemoteLogout", ref logout);
                // Checked after pause, so it overwrites "1"; with pause "0" and logout "1" status
                // goes "1", then "2", then "3" below. If a read throws, the status reached so far
                // is returned.
                if (logout == "1")
                {
                    status = "2";
                }

                if (pause == "0" && logout == "1")
                {
                    status = "3"; //both paused and logged out
                }
            }
            catch
            {
            }
            return status; 
        }

        /// <summary>
        /// Get errors for 403 subscriber profiles
        /// </summary>
        /// <param name="username"></param>
        /// <param name="profilename"></param>
        /// <returns></returns>
        public static string GetAlerts(string APPPATH, string EXEPATH, string username, string profilename)
        {
            string CDPNotificationcontentDetails = String.Empty;
            Util CommonUtiltyObj = new Util(APPPATH, EXEPATH, profilename);
            // Each alert becomes a line such as <item type="2" errcode="201"/> plus a newline;
            // type 1 carries the last backup result, type 2 the notification flags.
            String eachNotificationelementTag = "<item type=\"{0}\" errcode=\"{1}\"/>" + Environment.NewLine;
            try
            {
                //read last backupstatus
                string LastBackupStatus = String.Empty;
                // Read from the user's own folder with IBWINSERVERINI; the two notification flags
                // below come from the IBCOMMON folder with IBWINIDRIVEINI instead.
                CommonUtiltyObj.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "LastBackupStatus", ref LastBackupStatus);

                // An empty status adds no type 1 item; a first character of '1' reports the code
                // from GetBackupError, and any other first character reports errcode 0.
                if (!string.IsNullOrEmpty(LastBackupStatus))
                {
                    if (LastBackupStatus[0] == '1')
                    {
                        int errorcode = CommonUtiltyObj.GetBackupError(username);
                        CDPNotificationcontentDetails = CDPNotificationcontentDetails + String.Format(eachNotificationelementTag, "1", errorcode.ToString());
                    }
                    else
                    {
                        CDPNotificationcontentDetails = CDPNotificationcontentDetails + String.Format(eachNotificationelementTag, "1", "0");
                    }
                }

                string desknvalflag = string.Empty;
                CommonUtiltyObj.ReadUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "desktopnotify", ref desknvalflag);
                if (desknvalflag == "0") //alert is set to no
                {
                    CDPNotificationcontentDetails = CDPNotificationcontentDetails + String.Format(eachNotificationelementTag, "2", "201");
                }

                // Reset before each ref read, so a read that leaves the value untouched does not
                // reuse the previous flag's "0".
                desknvalflag = string.Empty;
                CommonUtiltyObj.ReadUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "MISSEDBACKUP", ref desknvalflag);
                if (desknvalflag == "0")
                {
                    CDPNotificationcontentDetails = CDPNotificationcontentDetails + String.Format(eachNotificationelementTag, "2", "202");
                }

                desknvalflag = string.Empty;
                // GetSchParameters returns "no event" also when the schedule file has no usable
                // entry for the user or fails to read, so those cases produce the 203 item too.
                string mailnvalflag = GetSchParameters(APPPATH, EXEPATH, username, "email");
                if (mailnvalflag == "no event")
                {
                    CDPNotificationcontentDetails = CDPNotificationcontentDetails + String.Format(eachNotificationelementTag, "2", "203");
                }
            }
            catch (Exception e)
            {
                // Items appended before the failure are still returned.
                RemoteLog.Write_Trace("GetAlerts: " + e.Message);
            }

            return CDPNotificationcontentDetails;
        }

        /// <summary>
        /// Get email and desktop notification flag
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        private static string GetSchParameters(string apppath, string exepath, string username, string attribute)
        {
            // Returned for an empty file, a single-line file, no matching user, or an error.
            string noevent = "no event";
            string schFileContent = string.Empty;
            Util objCommon = new Util(apppath, exepath);
            try
            {
                // Unlike the profile reads, this path puts a backslash between apppath and
                // IBCOMMON.
                objCommon.Read_File(apppath + "\\" + IBCOMMON + "\\", SCHDATAFILE, ref schFileContent);
                if (string.IsNullOrEmpty(schFileContent))
                {
                    return noevent;
                }

                // Splitting on both CR and LF with empty entries removed gives one string per
                // non-empty line; only files with two or more such lines are searched.
                string[] eachItem = schFileContent.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (eachItem.Length > 1)
                {
                    foreach (string str in eachItem)
                    {
                        // The first line starting with "<item" whose uname attribute equals
                        // username exactly wins, and its value for the requested attribute is
                        // returned.
                        if (str.StartsWith("<item") && Util.GetAttributeValue("uname=\"", str) == username)
                        {
                            noevent = Util.GetAttributeValue(attribute + "=\"", str);
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                RemoteLog.Write_Trace("GetSchParameters: " + e.Message);
            }

            return noevent;
        }
    }
}
