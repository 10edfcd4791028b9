namespace IDComponent.MFTEnumeration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text.RegularExpressions;
    using IDComponent.Utility;

    /// <summary>
    /// The exclude rules the settings screen saves in the common folder: full paths of files
    /// (ExcludeFileFullpath.txt) and folders (ExcludeOption.txt), one a line, and partial names of
    /// files (ExcludeWldFile.txt) and folders (ExcludeWldFld.txt), separated by carriage returns.
    /// Each entry ends with "1" when the rule is on or "0" when it is off. A partial name matches
    /// a file or folder name that contains it; '*' and '?' in it are wildcards.
    /// </summary>
    public class ExcludedItems
    {
        private static readonly ExcludedItems m_Instance = new ExcludedItems();
        private List<string> m_Files = new List<string>();
        private List<string> m_Folders = new List<string>();
        private List<Regex> m_PartialFiles = new List<Regex>();
        private List<Regex> m_PartialFolders = new List<Regex>();
        private bool m_Loaded;

        public static ExcludedItems Instance
        {
            get { return m_Instance; }
        }

        /// <summary>Reads the exclude files again.</summary>
        public void RefreshExcludedItemsLists()
        {
            string folder = Util.GetAppDataPath() + Util.IBCOMMON + "\\";
            List<string> files = ReadRules(folder, "ExcludeFileFullpath.txt");
            List<string> folders = ReadRules(folder, "ExcludeOption.txt");
            List<Regex> partialFiles = ReadRules(folder, "ExcludeWldFile.txt").ConvertAll(ToPattern);
            List<Regex> partialFolders = ReadRules(folder, "ExcludeWldFld.txt").ConvertAll(ToPattern);
            lock (this)
            {
                m_Files = files.ConvertAll(Normalize);
                m_Folders = folders.ConvertAll(Normalize);
                m_PartialFiles = partialFiles;
                m_PartialFolders = partialFolders;
                m_Loaded = true;
            }
        }

        /// <summary>True when a rule that is on excludes the file or folder.</summary>
        public bool IsExcluded(string sPath)
        {
            if (!m_Loaded)
            {
                RefreshExcludedItemsLists();
            }
            if (string.IsNullOrEmpty(sPath))
            {
                return false;
            }
            string path = Normalize(sPath);
            string[] parts = path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            lock (this)
            {
                if (m_Files.Contains(path))
                {
                    return true;
                }
                foreach (string folder in m_Folders)
                {
                    if (path == folder || path.StartsWith(folder + "\\", StringComparison.Ordinal))
                    {
                        return true;
                    }
                }
                if (parts.Length == 0)
                {
                    return false;
                }
                foreach (Regex pattern in m_PartialFiles)
                {
                    if (pattern.IsMatch(parts[parts.Length - 1]))
                    {
                        return true;
                    }
                }
                for (int i = 1; i < parts.Length; i++)
                {
                    foreach (Regex pattern in m_PartialFolders)
                    {
                        // the last part is a folder only when the path itself is one
                        if ((i < parts.Length - 1 || Directory.Exists(sPath)) && pattern.IsMatch(parts[i]))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private static List<string> ReadRules(string sFolder, string sFile)
        {
            List<string> rules = new List<string>();
            string path = Path.Combine(sFolder, sFile);
            if (!File.Exists(path))
            {
                return rules;
            }
            foreach (string entry in File.ReadAllText(path).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (entry.Length > 1 && entry.EndsWith("1"))
                {
                    rules.Add(entry.Substring(0, entry.Length - 1));
                }
            }
            return rules;
        }

        private static Regex ToPattern(string sPartialName)
        {
            string pattern = Regex.Escape(sPartialName.Trim()).Replace("\\*", ".*").Replace("\\?", ".");
            return new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }

        private static string Normalize(string sPath)
        {
            return sPath.Trim().Replace('/', '\\').TrimEnd('\\').ToLowerInvariant();
        }
    }
}
