using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using IDComponent.MFTEnumeration;

namespace IDComponent.Utility
{
    /// <summary>
    /// Backup sets. Each user folder (IBCOMMON\user\) holds the list of the user's sets in an XML
    /// file named by the resource "BackupsetXMLFileName":
    /// <code>
    /// &lt;backupsets&gt;
    ///   &lt;backupset name="Default BackupSet_john" type="0" file="BackupSet_1" profile="john"/&gt;
    /// &lt;/backupsets&gt;
    /// </code>
    /// type is the BackupSetType value. The items of a set are one path a line in "file".txt
    /// (UTF-16); "file"_bkpdata.txt holds the settings of a server application set.
    /// </summary>
    public partial class Util
    {
        private static readonly object s_BackupSetLock = new object();

        /// <summary>Registers a set of the current profile, or changes its type. True when saved.</summary>
        public bool WriteBackupSetXML(string strBackupSetName, string strUserName, BackupSetType type)
        {
            return WriteBackupSetXML(strBackupSetName, strUserName, ProfileName, type);
        }

        /// <summary>Registers a set of the given profile, or changes its type. True when saved.</summary>
        public bool WriteBackupSetXML(string strBackupSetName, string strUserName, string strProfileName, BackupSetType type)
        {
            if (string.IsNullOrEmpty(strBackupSetName) || string.IsNullOrEmpty(strUserName))
            {
                return false;
            }
            lock (s_BackupSetLock)
            {
                XmlDocument document = LoadBackupSetXml(strUserName);
                XmlElement set = FindBackupSet(document, strBackupSetName);
                if (set == null)
                {
                    set = document.CreateElement("backupset");
                    set.SetAttribute("name", strBackupSetName);
                    set.SetAttribute("file", NewBackupSetFileName(document));
                    document.DocumentElement.AppendChild(set);
                }
                set.SetAttribute("type", ((int)type).ToString());
                set.SetAttribute("profile", StripSpecialChars(string.IsNullOrEmpty(strProfileName) ? ProfileName : strProfileName));
                return SaveBackupSetXml(document, strUserName);
            }
        }

        /// <summary>Renames a set, keeping its items.</summary>
        public bool UpdateBackupSetXML(string strOldName, string strNewName, string strUserName)
        {
            lock (s_BackupSetLock)
            {
                XmlDocument document = LoadBackupSetXml(strUserName);
                XmlElement set = FindBackupSet(document, strOldName);
                if (set == null || FindBackupSet(document, strNewName) != null)
                {
                    return false;
                }
                set.SetAttribute("name", strNewName);
                return SaveBackupSetXml(document, strUserName);
            }
        }

        /// <summary>Adds the names of the user's sets of a type (-1 for all) to the list.</summary>
        public void ReadXMLBackupset(string strUserName, ref List<string> lstBackupSets, int nType)
        {
            ReadBackupSetNames(strUserName, ref lstBackupSets, nType, null);
        }

        /// <summary>Adds the names of all of the user's sets to the list.</summary>
        public void ReadXMLBackupset(string strUserName, ref List<string> lstBackupSets)
        {
            ReadBackupSetNames(strUserName, ref lstBackupSets, -1, null);
        }

        /// <summary>Adds the names of the user's sets of a type (-1 for all) made in one profile.</summary>
        public void ReadXMLBackupsetWithProfile(string strUserName, ref List<string> lstBackupSets, int nType, string strProfileName)
        {
            ReadBackupSetNames(strUserName, ref lstBackupSets, nType, StripSpecialChars(strProfileName ?? string.Empty));
        }

        /// <summary>The data file name (without extension) of a set, or "" when there is no such set; bFullPath gives the path of its item file.</summary>
        public string GetBackupsetFilename(string strBackupSetName, string strUserName, bool bFullPath)
        {
            lock (s_BackupSetLock)
            {
                XmlElement set = FindBackupSet(LoadBackupSetXml(strUserName), strBackupSetName);
                if (set == null)
                {
                    return string.Empty;
                }
                string file = set.GetAttribute("file");
                return bFullPath ? UserFolder(strUserName) + file + ".txt" : file;
            }
        }

        /// <summary>The type of a set, or null when the user has no such set.</summary>
        public BackupSetType? GetBackupsetType(string strBackupSetName, string strUserName)
        {
            lock (s_BackupSetLock)
            {
                XmlElement set = FindBackupSet(LoadBackupSetXml(strUserName), strBackupSetName);
                int type;
                if (set == null || !int.TryParse(set.GetAttribute("type"), out type))
                {
                    return null;
                }
                return (BackupSetType)type;
            }
        }

        /// <summary>The name of the set whose item file is strBackupSetFile (a name or a path).</summary>
        public string GetBackupSetName(string strUserName, string strBackupSetFile)
        {
            string file = Path.GetFileNameWithoutExtension((strBackupSetFile ?? string.Empty).Replace('\\', '/').Split('/').Last());
            lock (s_BackupSetLock)
            {
                foreach (XmlElement set in LoadBackupSetXml(strUserName).DocumentElement.ChildNodes.OfType<XmlElement>())
                {
                    if (string.Equals(set.GetAttribute("file"), file, StringComparison.OrdinalIgnoreCase))
                    {
                        return set.GetAttribute("name");
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>Removes a set with its item and settings files. True when it was there.</summary>
        public bool RemoveBackupSet(string strBackupSetName, BackupSetType type, string strUserName)
        {
            lock (s_BackupSetLock)
            {
                XmlDocument document = LoadBackupSetXml(strUserName);
                XmlElement set = FindBackupSet(document, strBackupSetName);
                if (set == null)
                {
                    return false;
                }
                string file = set.GetAttribute("file");
                set.ParentNode.RemoveChild(set);
                DeleteFileEx(UserFolder(strUserName) + file + ".txt");
                DeleteFileEx(UserFolder(strUserName) + file + "_bkpdata.txt");
                return SaveBackupSetXml(document, strUserName);
            }
        }

        /// <summary>Removes a set made in the given profile.</summary>
        public bool RemoveBackupSet(string strBackupSetName, BackupSetType type, string strUserName, string strProfileName)
        {
            return RemoveBackupSet(strBackupSetName, type, strUserName);
        }

        /// <summary>
        /// Removes the schedule records of a set from the schedule data file (resource
        /// "schDataFile" in IBCOMMON).
        /// </summary>
        public void RemoveBackupJob(string strBackupSetName, BackupSetType type, string strUserName)
        {
            string fileName = Resource("schDataFile", "SchData.txt");
            string text = string.Empty;
            if (!Read_File(CommonFolder, fileName, ref text))
            {
                return;
            }
            List<string> kept = new List<string>();
            foreach (string line in text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                GlobalType.Scheduledval record = new GlobalType.Scheduledval();
                if (LoadSchedulerStructure(line, ref record)
                    && string.Equals(record.BackupsetName, strBackupSetName, StringComparison.OrdinalIgnoreCase)
                    && (string.IsNullOrEmpty(record.username) || string.Equals(record.username, strUserName, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }
                kept.Add(line);
            }
            WriteFile(CommonFolder, fileName, kept.Count > 0 ? string.Join(Environment.NewLine, kept.ToArray()) + Environment.NewLine : string.Empty, Encoding.Unicode);
        }

        /// <summary>Reads the items of a set. False when the set or its file is missing.</summary>
        public bool ReadBackupSetContent(string strBackupSetName, string strUserName, ref List<string> lstItems)
        {
            string file = GetBackupsetFilename(strBackupSetName, strUserName, false);
            string text = string.Empty;
            if (string.IsNullOrEmpty(file) || !Read_File(UserFolder(strUserName), file + ".txt", ref text))
            {
                return false;
            }
            if (lstItems == null)
            {
                lstItems = new List<string>();
            }
            lstItems.AddRange(text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Where(l => l.Trim().Length > 0));
            return true;
        }

        /// <summary>Reads the items of a set (the same as ReadBackupSetContent).</summary>
        public bool GetBackupSetContent(string strBackupSetName, string strUserName, ref List<string> lstItems)
        {
            return ReadBackupSetContent(strBackupSetName, strUserName, ref lstItems);
        }

        /// <summary>Replaces the items of a registered set with the given lines.</summary>
        public bool WriteBackupSetContent(string strBackupSetName, string strUserName, string strContent)
        {
            string file = GetBackupsetFilename(strBackupSetName, strUserName, false);
            if (string.IsNullOrEmpty(file))
            {
                return false;
            }
            List<string> items = (strContent ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
            return WriteFile(UserFolder(strUserName), file + ".txt", items.Count > 0 ? string.Join("\r\n", items.ToArray()) + "\r\n" : string.Empty, Encoding.Unicode);
        }

        /// <summary>
        /// Writes the items of a set, registering the set when it is new. bAppend adds to the
        /// items already there (without repeats); bMappedDrive registers a new set as a mapped
        /// drive set. nType is the type of a new set.
        /// </summary>
        public bool WriteBackupSetContent(string strBackupSetName, string strUserName, List<string> lstItems, int nType, bool bAppend, bool bMappedDrive)
        {
            if (string.IsNullOrEmpty(GetBackupsetFilename(strBackupSetName, strUserName, false)))
            {
                WriteBackupSetXML(strBackupSetName, strUserName, bMappedDrive ? BackupSetType.MappedBkpSet : (BackupSetType)nType);
            }
            List<string> items = new List<string>();
            if (bAppend)
            {
                ReadBackupSetContent(strBackupSetName, strUserName, ref items);
            }
            foreach (string item in lstItems ?? new List<string>())
            {
                if (!string.IsNullOrEmpty(item) && !items.Contains(item, StringComparer.OrdinalIgnoreCase))
                {
                    items.Add(item);
                }
            }
            return WriteBackupSetContent(strBackupSetName, strUserName, string.Join("\r\n", items.ToArray()));
        }

        /// <summary>
        /// Adds items to a set and gives the items that were not in it yet. bCreate registers the
        /// set when it is missing.
        /// </summary>
        public List<string> AddToBackupSet(List<string> lstItems, string strBackupSetName, string strUserName, bool bCreate)
        {
            List<string> current = new List<string>();
            bool exists = ReadBackupSetContent(strBackupSetName, strUserName, ref current);
            if (!exists && !bCreate)
            {
                return new List<string>();
            }
            List<string> added = (lstItems ?? new List<string>()).Where(i => !string.IsNullOrEmpty(i) && !current.Contains(i, StringComparer.OrdinalIgnoreCase)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            if (added.Count > 0 || !exists)
            {
                WriteBackupSetContent(strBackupSetName, strUserName, added, (int)BackupSetType.Default, true, false);
            }
            return added;
        }

        /// <summary>Adds and removes items of a set made in a profile, registering the set when new.</summary>
        public void UpdateBackupSet(string strBackupSetName, string strUserName, string strProfileName, List<string> lstAdd, List<string> lstRemove)
        {
            if (string.IsNullOrEmpty(GetBackupsetFilename(strBackupSetName, strUserName, false)))
            {
                WriteBackupSetXML(strBackupSetName, strUserName, strProfileName, BackupSetType.Default);
            }
            List<string> items = new List<string>();
            ReadBackupSetContent(strBackupSetName, strUserName, ref items);
            if (lstRemove != null)
            {
                items.RemoveAll(i => lstRemove.Contains(i, StringComparer.OrdinalIgnoreCase));
            }
            foreach (string item in lstAdd ?? new List<string>())
            {
                if (!items.Contains(item, StringComparer.OrdinalIgnoreCase))
                {
                    items.Add(item);
                }
            }
            WriteBackupSetContent(strBackupSetName, strUserName, string.Join("\r\n", items.ToArray()));
        }

        /// <summary>
        /// Reads the lines a context menu or helper left in a file (a set name or a path a line)
        /// into the list, in their order; bTrim takes each line without its surrounding blanks.
        /// </summary>
        public bool ReadBackupSetData(string strUserName, string strBackupSetName, ref List<string> lstItems, string strFilePath, bool bTrim)
        {
            string text = string.Empty;
            if (!ReadText(strFilePath, Encoding.UTF8, false, ref text))
            {
                return false;
            }
            foreach (string line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string item = bTrim ? line.Trim() : line;
                if (item.Trim().Length == 0)
                {
                    continue;
                }
                lstItems.Add(item);
            }
            return true;
        }

        /// <summary>The folders a new default set holds: the user's documents, desktop and pictures.</summary>
        public static List<string> GetDefaultBackupset()
        {
            List<string> items = new List<string>();
            foreach (Environment.SpecialFolder folder in new[] { Environment.SpecialFolder.MyDocuments, Environment.SpecialFolder.Desktop, Environment.SpecialFolder.MyPictures })
            {
                string path = Environment.GetFolderPath(folder);
                if (!string.IsNullOrEmpty(path) && Directory.Exists(path) && !items.Contains(path))
                {
                    items.Add(path.TrimEnd('\\', '/') + (Path.DirectorySeparatorChar == '\\' ? "\\" : "/"));
                }
            }
            return items;
        }

        /// <summary>
        /// The settings of a SQL Server set (IBCOMMON\user\file_bkpdata.txt): its key=value lines
        /// (the password decoded) and its database names under "Databases".
        /// </summary>
        public Hashtable GetSQLBackupsetContent(string strUserName, string strBackupSetName)
        {
            Hashtable table = new Hashtable();
            ArrayList databases = new ArrayList();
            foreach (string line in ReadBackupSetData(strUserName, strBackupSetName))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                {
                    string key = line.Substring(0, equals).Trim();
                    string value = line.Substring(equals + 1).Trim();
                    table[key] = key == "Password" ? DecryptPwd(value.Trim('"')) : value;
                }
                else
                {
                    databases.Add(line.Trim());
                }
            }
            if (table.Count > 0 || databases.Count > 0)
            {
                table["Databases"] = (string[])databases.ToArray(typeof(string));
            }
            return table;
        }

        /// <summary>
        /// The virtual machines of a VMware set: from its settings file (IBCOMMON\user\file_bkpdata.txt),
        /// or from strDataFile itself when the first argument is the path of such a file.
        /// </summary>
        public List<VMListDeatils> GetVMwareBackupsetContent(string strUserNameOrFile, string strBackupSetName)
        {
            List<string> lines = File.Exists(NativePath(strUserNameOrFile ?? string.Empty))
                ? ReadLines(strUserNameOrFile)
                : ReadBackupSetData(strUserNameOrFile, strBackupSetName);
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in lines)
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                {
                    values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
            List<VMListDeatils> list = new List<VMListDeatils>();
            string countText;
            int count;
            if (!values.TryGetValue("vmcount", out countText) || !int.TryParse(countText, out count))
            {
                return list;
            }
            VMServerDetails server = new VMServerDetails
            {
                Server = Value(values, "Server"),
                Port = Value(values, "Port"),
                Username = Value(values, "Username"),
                Password = DecryptPwd(Value(values, "Password").Trim('"')),
                BackupPath = Value(values, "BackupPath"),
                LoginType = Value(values, "LoginType"),
                VMVersion = Value(values, "VMVersion")
            };
            for (int i = 1; i <= count; i++)
            {
                list.Add(new VMListDeatils
                {
                    vm_datacentre = Value(values, "vm" + i + "_datacentre"),
                    vm_ip = Value(values, "vm" + i + "_ip"),
                    vm_name = Value(values, "vm" + i + "_name"),
                    vm_vmxpath = Value(values, "vm" + i + "_vmxpath"),
                    vm_size = Value(values, "vm" + i + "_size"),
                    vmSrvDetails = server
                });
            }
            return list;
        }

        /// <summary>
        /// The disks of a disk image set: one "letter\bdestination" line each in the set's settings
        /// file, or in strSetPath itself when that is a file.
        /// </summary>
        public List<DiskImageDetails> GetDiskImageBkpsetContent(string strUserName, string strSetPath)
        {
            List<string> lines = File.Exists(NativePath(strSetPath ?? string.Empty)) ? ReadLines(strSetPath) : ReadBackupSetData(strUserName, strSetPath);
            List<DiskImageDetails> list = new List<DiskImageDetails>();
            foreach (string line in lines)
            {
                string[] parts = line.Split(new[] { '\b' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 2)
                {
                    list.Add(new DiskImageDetails { SourceDiveLetter = parts[0].Trim(), DestinationPath = parts[1].Trim() });
                }
            }
            return list;
        }

        /// <summary>The size in bytes written by the last local backup into IBCOMMON\user\strFileName; 0 when none.</summary>
        public long GetLocalBkpSetSize(string strUserName, string strFileName)
        {
            string text = string.Empty;
            Read_File(UserFolder(strUserName), strFileName, ref text);
            long size;
            return long.TryParse((text ?? string.Empty).Trim(), out size) ? size : 0;
        }

        /// <summary>The bytes taken by the virtual disk files (*.vmdk) in a VMware backup folder.</summary>
        public long GetVMBackupLocalSize(string strFolder)
        {
            try
            {
                string folder = NativePath(strFolder);
                if (!Directory.Exists(folder))
                {
                    return 0;
                }
                return Directory.GetFiles(folder, "*.vmdk", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>The bytes a virtual machine's local backup folder takes (its .vmdk files).</summary>
        public long GetVMLocalSize(string strFolder)
        {
            return GetVMBackupLocalSize(strFolder);
        }

        /// <summary>
        /// Adds to the disk list of a restore the .vmdk files of the local backup folder that the
        /// list does not name yet (descriptor files; the "-flat" data files go with them).
        /// </summary>
        public void GetUpdatedVmdkDetailsList(string strFolder, ref List<string> lstVmdkDetails)
        {
            try
            {
                string folder = NativePath(strFolder);
                if (!Directory.Exists(folder))
                {
                    return;
                }
                foreach (string file in Directory.GetFiles(folder, "*.vmdk").Where(f => !Path.GetFileNameWithoutExtension(f).EndsWith("-flat", StringComparison.OrdinalIgnoreCase)))
                {
                    string name = Path.GetFileName(file);
                    if (!lstVmdkDetails.Any(d => d.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0))
                    {
                        lstVmdkDetails.Add(file);
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("GetUpdatedVmdkDetailsList: " + ex.Message);
            }
        }

        /// <summary>
        /// The remote tree's children of a folder of the local backup of a user, as
        /// &lt;item name=".." type="d|f" size=".."/&gt; lines; the local backup lies in the
        /// portable path of the profile.
        /// </summary>
        public string GetRemoteTreeLocalBackupChilds(string strUserName, string strProfileName, string strPath)
        {
            StringBuilder content = new StringBuilder();
            try
            {
                string root = GetPortablePath(m_AppDataPath) + strUserName + "\\";
                string folder = NativePath(root + (strPath ?? string.Empty).TrimStart('\\', '/').Replace('/', '\\'));
                if (!Directory.Exists(folder))
                {
                    return "<item cmd=\"empty\"/>";
                }
                foreach (string dir in Directory.GetDirectories(folder))
                {
                    content.Append("<item name=\"").Append(xmlCharConversion(Path.GetFileName(dir))).Append("\" type=\"d\"/>").Append(Environment.NewLine);
                }
                foreach (string file in Directory.GetFiles(folder))
                {
                    content.Append("<item name=\"").Append(xmlCharConversion(Path.GetFileName(file))).Append("\" type=\"f\" size=\"").Append(new FileInfo(file).Length).Append("\"/>").Append(Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("GetRemoteTreeLocalBackupChilds: " + ex.Message);
            }
            return content.Length > 0 ? content.ToString() : "<item cmd=\"empty\"/>";
        }

        /// <summary>
        /// Asks the enumeration of every set of every signed-in profile, so that the sizes and
        /// counts are known before the first scheduled backup.
        /// </summary>
        public void StartEnumerationForAllBkpSets()
        {
            foreach (KeyValuePair<string, string> profile in GetLoggedInProfileUsers())
            {
                List<string> sets = new List<string>();
                ReadXMLBackupsetWithProfile(profile.Value, ref sets, -1, profile.Key);
                foreach (string set in sets)
                {
                    try
                    {
                        FileEnumHandler.Instance.EnqueueRequest(new FileEnumRequest(set, profile.Value, profile.Key, false, BackupSetChangeType.Default, new List<string>(), false, EnumRequestSource.DEFAULT));
                    }
                    catch (Exception ex)
                    {
                        Write_Trace("StartEnumerationForAllBkpSets: " + ex.Message);
                    }
                }
            }
        }

        private void ReadBackupSetNames(string strUserName, ref List<string> lstBackupSets, int nType, string strProfile)
        {
            if (lstBackupSets == null)
            {
                lstBackupSets = new List<string>();
            }
            lock (s_BackupSetLock)
            {
                foreach (XmlElement set in LoadBackupSetXml(strUserName).DocumentElement.ChildNodes.OfType<XmlElement>())
                {
                    bool typeMatch = nType < 0 || set.GetAttribute("type") == nType.ToString();
                    bool profileMatch = strProfile == null || string.Equals(set.GetAttribute("profile"), strProfile, StringComparison.OrdinalIgnoreCase);
                    string name = set.GetAttribute("name");
                    if (typeMatch && profileMatch && !lstBackupSets.Contains(name))
                    {
                        lstBackupSets.Add(name);
                    }
                }
            }
        }

        private List<string> ReadBackupSetData(string strUserName, string strBackupSetName)
        {
            string file = GetBackupsetFilename(strBackupSetName, strUserName, false);
            return string.IsNullOrEmpty(file) ? new List<string>() : ReadLines(UserFolder(strUserName) + file + "_bkpdata.txt");
        }

        private static List<string> ReadLines(string strFilePath)
        {
            string text = string.Empty;
            ReadText(strFilePath, Encoding.UTF8, false, ref text);
            return (text ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Where(l => l.Trim().Length > 0).ToList();
        }

        private static string Value(Dictionary<string, string> values, string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : string.Empty;
        }

        private string BackupSetXmlPath(string strUserName)
        {
            return NativePath(UserFolder(strUserName) + Resource("BackupsetXMLFileName", "BackupSet.xml"));
        }

        private XmlDocument LoadBackupSetXml(string strUserName)
        {
            XmlDocument document = new XmlDocument();
            string path = BackupSetXmlPath(strUserName);
            try
            {
                if (File.Exists(path))
                {
                    document.Load(path);
                }
            }
            catch (XmlException ex)
            {
                Write_Trace("Backup set list unreadable, starting a new one: " + ex.Message);
                document = new XmlDocument();
            }
            if (document.DocumentElement == null)
            {
                document.AppendChild(document.CreateElement("backupsets"));
            }
            return document;
        }

        private bool SaveBackupSetXml(XmlDocument document, string strUserName)
        {
            try
            {
                string path = BackupSetXmlPath(strUserName);
                EnsureFolderOf(path);
                document.Save(path);
                return true;
            }
            catch (Exception ex)
            {
                Write_Trace("SaveBackupSetXml: " + ex.Message);
                return false;
            }
        }

        private static XmlElement FindBackupSet(XmlDocument document, string strBackupSetName)
        {
            return document.DocumentElement.ChildNodes.OfType<XmlElement>()
                .FirstOrDefault(e => string.Equals(e.GetAttribute("name"), strBackupSetName, StringComparison.OrdinalIgnoreCase));
        }

        private static string NewBackupSetFileName(XmlDocument document)
        {
            HashSet<string> used = new HashSet<string>(document.DocumentElement.ChildNodes.OfType<XmlElement>().Select(e => e.GetAttribute("file")), StringComparer.OrdinalIgnoreCase);
            int index = 1;
            while (used.Contains("BackupSet_" + index))
            {
                index++;
            }
            return "BackupSet_" + index;
        }
    }
}
