using System;
using System.Collections.Generic;

namespace IDComponent.Utility.CDP
{
    /// <summary>
    /// The items continuous backup (CDP) watches: for each signed-in profile whose section of the
    /// machine INI has "CDPCHECKED" set to 1 (the client's Settings switch), the items of its backup sets.
    /// </summary>
    public class CDPBkpsetUtil
    {
        private static readonly CDPBkpsetUtil s_Instance = new CDPBkpsetUtil();
        private readonly object m_Lock = new object();
        private Dictionary<string, List<string>> m_Items = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public static CDPBkpsetUtil Instance
        {
            get { return s_Instance; }
        }

        /// <summary>Profile name to the items its continuous backup watches, as this system's file calls take them.</summary>
        public Dictionary<string, List<string>> CDPItems
        {
            get
            {
                lock (m_Lock)
                {
                    return new Dictionary<string, List<string>>(m_Items, StringComparer.OrdinalIgnoreCase);
                }
            }
        }

        /// <summary>Reads the watched items again from the profiles, accounts and backup sets.</summary>
        public void RefreshCDPDictionary()
        {
            Util util = new Util(Util.GetLocalPath(), AppDomain.CurrentDomain.BaseDirectory);
            Dictionary<string, List<string>> items = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            try
            {
                foreach (KeyValuePair<string, string> profile in util.GetLoggedInProfileUsers())
                {
                    string cdp = string.Empty;
                    new Util(util.APPDATA_PATH, null, profile.Key).ReadUserProfile(util.APPDATA_PATH + Util.IBCOMMON + "\\", Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "CDPCHECKED", ref cdp);
                    if (cdp.Trim() != "1")
                    {
                        continue;
                    }
                    List<string> sets = new List<string>();
                    util.ReadXMLBackupsetWithProfile(profile.Value, ref sets, (int)BackupSetType.Default, profile.Key);
                    List<string> paths = new List<string>();
                    foreach (string set in sets)
                    {
                        util.ReadBackupSetContent(set, profile.Value, ref paths);
                    }
                    items[profile.Key] = paths.ConvertAll(Util.NativePath);
                }
            }
            catch (Exception ex)
            {
                util.Write_Trace("RefreshCDPDictionary: " + ex.Message);
            }
            lock (m_Lock)
            {
                m_Items = items;
            }
            util.Write_Trace("RefreshCDPDictionary: " + items.Count + " profile(s) with continuous backup");
        }
    }
}
