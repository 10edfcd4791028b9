using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace IDComponent.Utility
{
    /// <summary>
    /// INI files, read and written in managed code in the format of the Windows profile calls:
    /// "[section]" lines, "key=value" lines, names matched without regard to case.
    /// </summary>
    public partial class Util
    {
        private static readonly object s_IniLock = new object();

        /// <summary>
        /// Reads a key of an INI file into strValue; a missing file or key gives "". Returns true
        /// when the key was found. In the machine INI the ELMERAIDRIVE section is kept per profile
        /// (section profile + ELMERAIDRIVE); a key not yet written there is read from the plain
        /// section.
        /// </summary>
        public bool ReadUserProfile(string strFolder, string strFileName, string strSection, string strKey, ref string strValue)
        {
            string filePath = JoinPath(strFolder, strFileName);
            string value;
            if (IsProfileSection(strFileName, strSection))
            {
                if (IniRead(filePath, ProfileName + strSection, strKey, out value) || IniRead(filePath, strSection, strKey, out value))
                {
                    strValue = value;
                    return true;
                }
                strValue = string.Empty;
                return false;
            }
            if (IniRead(filePath, strSection, strKey, out value))
            {
                strValue = value;
                return true;
            }
            strValue = string.Empty;
            return false;
        }

        /// <summary>
        /// Writes a key of an INI file, creating the file and its folder when missing. In the
        /// machine INI the ELMERAIDRIVE section is the profile's own.
        /// </summary>
        public bool WriteUserProfile(string strFolder, string strFileName, string strSection, string strKey, string strValue)
        {
            string filePath = JoinPath(strFolder, strFileName);
            string section = IsProfileSection(strFileName, strSection) ? ProfileName + strSection : strSection;
            return IniWrite(filePath, section, strKey, strValue);
        }

        /// <summary>Reads a key of any INI file, with no profile rule.</summary>
        public bool ReadFromIni(string strFolder, string strFileName, string strSection, string strKey, ref string strValue)
        {
            string value;
            bool found = IniRead(JoinPath(strFolder, strFileName), strSection, strKey, out value);
            strValue = found ? value : string.Empty;
            return found;
        }

        /// <summary>Writes a key of any INI file, with no profile rule.</summary>
        public bool WriteIntoIni(string strFolder, string strFileName, string strSection, string strKey, string strValue)
        {
            return IniWrite(JoinPath(strFolder, strFileName), strSection, strKey, strValue);
        }

        /// <summary>
        /// Reads a key of a user's account INI (strCommonFolder\user\strFileName). The password is
        /// that of the signed-in account; the values were stored from the server at sign-in.
        /// </summary>
        public bool ReadServerProfile(string strCommonFolder, string strFileName, string strSection, string strKey, string strUserName, string strPassword, ref string strValue)
        {
            string folder = AddSeparator(strCommonFolder) + (strUserName ?? string.Empty).Trim() + "\\";
            return ReadFromIni(folder, strFileName, strSection, strKey, ref strValue);
        }

        /// <summary>Writes a key of a user's account INI in the ELMERAIDRIVE section.</summary>
        public bool WriteUserServerProfile(string strKey, string strValue, string strUserName)
        {
            return IniWrite(JoinPath(UserFolder(strUserName), IBWINSERVERINI), ELMERAIDRIVE, strKey, strValue);
        }

        /// <summary>Reads a key of the Backup.ini kept beside a disk image.</summary>
        public bool ReadDiskBackupIniFile(string strFolder, string strFileName, string strSection, string strKey, ref string strValue)
        {
            return ReadFromIni(strFolder, strFileName, strSection, strKey, ref strValue);
        }

        /// <summary>Writes a key of the Backup.ini kept beside a disk image.</summary>
        public bool WriteDiskBackupIniFile(string strFolder, string strFileName, string strSection, string strKey, string strValue)
        {
            return WriteIntoIni(strFolder, strFileName, strSection, strKey, strValue);
        }

        /// <summary>Stores the number of incremental images taken since the last full one.</summary>
        public bool WriteDiskBackupCount(string strFolder, string strFileName, int nCount)
        {
            return WriteIntoIni(strFolder, strFileName, "DiskBackup", "BackupCount", nCount.ToString());
        }

        /// <summary>Reads the two-factor flag of an account: "1" when a code must be asked for.</summary>
        public string Get2FAValue(string strUserName)
        {
            string value = string.Empty;
            ReadFromIni(UserFolder(strUserName), IBWINSERVERINI, ELMERAIDRIVE, "2FA", ref value);
            return value;
        }

        /// <summary>Stores the two-factor flag of an account.</summary>
        public void Set2FAValue(string strUserName, string strValue)
        {
            WriteIntoIni(UserFolder(strUserName), IBWINSERVERINI, ELMERAIDRIVE, "2FA", strValue);
        }

        /// <summary>
        /// The settings an administrator locked for an account through remote management: the
        /// "0"/"1" flag string (one flag a setting, index 7 for backup set edits) that the service
        /// keeps in IBCOMMON\user\adminall; "" when nothing was propagated.
        /// </summary>
        public string GetRemoteManageLockSettings(string strUserName)
        {
            string value = string.Empty;
            FileReadLineAll(UserFolder(strUserName), "adminall", true, Encoding.UTF8, 1, ref value);
            return (value ?? string.Empty).Trim();
        }

        /// <summary>
        /// Stores a listing flag of the account ("BgdLdb", "SingleProfile", ...) as "1" or "0".
        /// </summary>
        public void SetRestLdbIniUploadListing(string strKey, string strUserName, bool bValue)
        {
            WriteIntoIni(UserFolder(strUserName), IBWINSERVERINI, ELMERAIDRIVE, strKey, bValue ? "1" : "0");
        }

        /// <summary>True when the account has sync turned on ("SyncEnabled" of the "Sync" section of its INI is 1).</summary>
        public bool IsSyncEnabled(string strUserName)
        {
            string value = string.Empty;
            ReadFromIni(UserFolder(strUserName), IBWINSERVERINI, "Sync", "SyncEnabled", ref value);
            return value.Trim() == "1";
        }

        /// <summary>
        /// True when the account's database is the optimized one ("IsOptimizedDB" of its INI is 1;
        /// without it, "UseCLU" of the machine INI).
        /// </summary>
        public bool IsOptimizedDB(string strUserName)
        {
            string value = string.Empty;
            if (!ReadFromIni(UserFolder(strUserName), IBWINSERVERINI, ELMERAIDRIVE, "IsOptimizedDB", ref value))
            {
                ReadUserProfile(CommonFolder, IBWINIDRIVEINI, ELMERAIDRIVE, "UseCLU", ref value);
            }
            return value.Trim() == "1";
        }

        /// <summary>True when the account may only back up mobile devices ("MOBILEONLY" is 1).</summary>
        public bool CheckforMobileOnlyAcc(string strUserName)
        {
            if (string.IsNullOrEmpty(strUserName))
            {
                return false;
            }
            string value = string.Empty;
            ReadFromIni(UserFolder(strUserName), IBWINSERVERINI, ELMERAIDRIVE, "MOBILEONLY", ref value);
            return value.Trim() == "1";
        }

        /// <summary>
        /// True when the user set a proxy in the product ("ProxyName" of the "Proxy" section of
        /// the machine INI) or turned it on in the system's Internet settings.
        /// </summary>
        public bool GetProxyStatus()
        {
            string value = string.Empty;
            ReadFromIni(CommonFolder, IBWINIDRIVEINI, "Proxy", "ProxyName", ref value);
            if (value.Trim().Length > 0)
            {
                return true;
            }
            object enabled = ReadFromRegistry("HKEY_CURRENT_USER", @"Software\Microsoft\Windows\CurrentVersion\Internet Settings", "ProxyEnable");
            return enabled != null && Convert.ToString(enabled) == "1";
        }

        /// <summary>Whether the section of this file is the per-profile one.</summary>
        private static bool IsProfileSection(string strFileName, string strSection)
        {
            string name = (strFileName ?? string.Empty).Trim('\\', '/');
            return string.Equals(name, IBWINIDRIVEINI, StringComparison.OrdinalIgnoreCase)
                && string.Equals(strSection, ELMERAIDRIVE, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Reads one key; false when the file, section or key is missing.</summary>
        internal static bool IniRead(string filePath, string section, string key, out string value)
        {
            value = string.Empty;
            lock (s_IniLock)
            {
                List<string> lines = IniLoad(filePath);
                int sectionStart = IniFindSection(lines, section);
                if (sectionStart < 0)
                {
                    return false;
                }
                for (int i = sectionStart + 1; i < lines.Count && !IsSectionLine(lines[i]); i++)
                {
                    string name, text;
                    if (SplitKey(lines[i], out name, out text) && string.Equals(name, key, StringComparison.OrdinalIgnoreCase))
                    {
                        value = text;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sets one key, adding the section at the end when missing; a null value removes the key.
        /// </summary>
        internal static bool IniWrite(string filePath, string section, string key, string value)
        {
            try
            {
                lock (s_IniLock)
                {
                    List<string> lines = IniLoad(filePath);
                    int sectionStart = IniFindSection(lines, section);
                    string line = key + "=" + (value ?? string.Empty).Replace("\r", " ").Replace("\n", " ");
                    if (sectionStart < 0)
                    {
                        if (value == null)
                        {
                            return true;
                        }
                        lines.Add("[" + section + "]");
                        lines.Add(line);
                    }
                    else
                    {
                        int insertAt = sectionStart + 1;
                        bool done = false;
                        for (int i = sectionStart + 1; i < lines.Count && !IsSectionLine(lines[i]); i++)
                        {
                            string name, text;
                            if (SplitKey(lines[i], out name, out text) && string.Equals(name, key, StringComparison.OrdinalIgnoreCase))
                            {
                                if (value == null)
                                {
                                    lines.RemoveAt(i);
                                }
                                else
                                {
                                    lines[i] = line;
                                }
                                done = true;
                                break;
                            }
                            if (lines[i].Trim().Length > 0)
                            {
                                insertAt = i + 1;
                            }
                        }
                        if (!done && value != null)
                        {
                            lines.Insert(insertAt, line);
                        }
                    }
                    string nativePath = NativePath(filePath);
                    EnsureFolderOf(nativePath);
                    File.WriteAllLines(nativePath, lines.ToArray(), Encoding.Default);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>All section names of an INI file, in file order.</summary>
        internal static List<string> IniSections(string filePath)
        {
            List<string> names = new List<string>();
            lock (s_IniLock)
            {
                foreach (string line in IniLoad(filePath))
                {
                    if (IsSectionLine(line))
                    {
                        string trimmed = line.Trim();
                        names.Add(trimmed.Substring(1, trimmed.IndexOf(']') - 1).Trim());
                    }
                }
            }
            return names;
        }

        private static List<string> IniLoad(string filePath)
        {
            string nativePath = NativePath(filePath);
            if (string.IsNullOrEmpty(nativePath) || !File.Exists(nativePath))
            {
                return new List<string>();
            }
            // A file with a byte order mark is read in that encoding, any other as ANSI text.
            using (StreamReader reader = new StreamReader(nativePath, Encoding.Default, true))
            {
                List<string> lines = new List<string>();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                return lines;
            }
        }

        private static int IniFindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                if (IsSectionLine(lines[i]))
                {
                    string trimmed = lines[i].Trim();
                    string name = trimmed.Substring(1, trimmed.IndexOf(']') - 1).Trim();
                    if (string.Equals(name, (section ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        private static bool IsSectionLine(string line)
        {
            string trimmed = line.Trim();
            return trimmed.StartsWith("[") && trimmed.IndexOf(']') > 0;
        }

        private static bool SplitKey(string line, out string name, out string value)
        {
            name = value = string.Empty;
            string trimmed = line.TrimStart();
            if (trimmed.StartsWith(";") || trimmed.StartsWith("#"))
            {
                return false;
            }
            int equals = line.IndexOf('=');
            if (equals <= 0)
            {
                return false;
            }
            name = line.Substring(0, equals).Trim();
            value = line.Substring(equals + 1).Trim();
            // The profile calls drop one pair of surrounding quotes.
            if (value.Length >= 2 && ((value[0] == '"' && value[value.Length - 1] == '"') || (value[0] == '\'' && value[value.Length - 1] == '\'')))
            {
                value = value.Substring(1, value.Length - 2);
            }
            return true;
        }
    }
}
