using System;
using System.Globalization;

namespace IDComponent.Utility
{
    /// <summary>
    /// Whether accounts back up to a deduplicating server: "IsDedupServer" (on such a server) and
    /// "IsDedupUser" (deduplication turned on) of each account INI, as stored at sign-in.
    /// </summary>
    public class UtilDedup
    {
        private static readonly UtilDedup s_Instance = new UtilDedup();

        private UtilDedup()
        {
            UpdateUsersInfo();
        }

        public static UtilDedup Instance
        {
            get { return s_Instance; }
        }

        /// <summary>True when the signed-in account of this profile is on a deduplicating server.</summary>
        public bool IsDedupServer { get; set; }

        /// <summary>True when the signed-in account of this profile has deduplication turned on.</summary>
        public bool IsDedupUser { get; private set; }

        /// <summary>Reads the flags of the account signed in under this profile again.</summary>
        public void UpdateUsersInfo()
        {
            string user = string.Empty;
            new Util().ReadUserProfile(Util.GetLocalPath() + Util.IBCOMMON + "\\", Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "UserName", ref user);
            IsDedupServer = !string.IsNullOrEmpty(user) && IsDedupServerUser(user);
            IsDedupUser = !string.IsNullOrEmpty(user) && IsDedupServerEnabledUser(user);
        }

        /// <summary>True when the account is on a deduplicating server.</summary>
        public bool IsDedupServerUser(string strUserName)
        {
            return AccountFlag(strUserName, "IsDedupServer");
        }

        /// <summary>True when the account has deduplication turned on.</summary>
        public bool IsDedupServerEnabledUser(string strUserName)
        {
            return AccountFlag(strUserName, "IsDedupUser");
        }

        /// <summary>Adds a time-stamped line to the retrieval log strPath\IBCOMMON\strFileName.txt.</summary>
        public void WriteRetrivalLog(string strMessage, string strFileName, string strPath)
        {
            Util util = new Util(strPath, null);
            util.WriteFile_Append(util.APPDATA_PATH + Util.IBCOMMON + "\\", strFileName + ".txt",
                "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "] " + strMessage + Environment.NewLine, System.Text.Encoding.Unicode);
        }

        private static bool AccountFlag(string strUserName, string strKey)
        {
            if (string.IsNullOrEmpty(strUserName))
            {
                return false;
            }
            Util util = new Util(Util.GetLocalPath(), null);
            string value = string.Empty;
            util.ReadFromIni(util.APPDATA_PATH + Util.IBCOMMON + "\\" + strUserName.Trim() + "\\", Util.IBWINSERVERINI, Util.ELMERAIDRIVE, strKey, ref value);
            return value.Trim() == "1";
        }
    }
}
