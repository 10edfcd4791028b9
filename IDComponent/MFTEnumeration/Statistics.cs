namespace IDComponent.MFTEnumeration
{
    using System;
    using System.Collections.Generic;

    /// <summary>Files and bytes under one backup-set item, as the last enumeration counted them.</summary>
    public class Statistics
    {
        public string Path { get; set; }
        public string Size { get; set; }
        public string Count { get; set; }
    }

    /// <summary>The counts of every enumerated backup set, per user and set.</summary>
    public class EnumerationStatistics
    {
        private static readonly EnumerationStatistics m_Instance = new EnumerationStatistics();
        private readonly Dictionary<string, List<Statistics>> m_Stats = new Dictionary<string, List<Statistics>>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> m_Completed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static EnumerationStatistics Instance
        {
            get { return m_Instance; }
        }

        /// <summary>The item counts of the set; <paramref name="isEnumCompleted"/> tells whether its last enumeration ended.</summary>
        public List<Statistics> GetStatistics(string sUserName, string sBackupSetName, ref bool isEnumCompleted)
        {
            string key = Key(sUserName, sBackupSetName);
            lock (m_Stats)
            {
                isEnumCompleted = m_Completed.Contains(key);
                List<Statistics> stats;
                return m_Stats.TryGetValue(key, out stats) ? new List<Statistics>(stats) : new List<Statistics>();
            }
        }

        /// <summary>Stores the counts of one item; <paramref name="bCompleted"/> marks the set's enumeration ended.</summary>
        public void SetStatistics(string sUserName, string sBackupSetName, Statistics item, bool bCompleted)
        {
            string key = Key(sUserName, sBackupSetName);
            lock (m_Stats)
            {
                List<Statistics> stats;
                if (!m_Stats.TryGetValue(key, out stats))
                {
                    stats = new List<Statistics>();
                    m_Stats[key] = stats;
                }
                if (item != null)
                {
                    stats.RemoveAll(s => string.Equals(s.Path, item.Path, StringComparison.OrdinalIgnoreCase));
                    stats.Add(item);
                }
                if (bCompleted)
                {
                    m_Completed.Add(key);
                }
                else
                {
                    m_Completed.Remove(key);
                }
            }
        }

        /// <summary>Forgets the counts of items no longer in the set.</summary>
        public void RemoveStatistics(string sUserName, string sBackupSetName, ICollection<string> lstItems)
        {
            lock (m_Stats)
            {
                List<Statistics> stats;
                if (m_Stats.TryGetValue(Key(sUserName, sBackupSetName), out stats))
                {
                    stats.RemoveAll(s => lstItems.Contains(s.Path));
                }
            }
        }

        private static string Key(string sUserName, string sBackupSetName)
        {
            return sUserName + "|" + sBackupSetName;
        }
    }
}
