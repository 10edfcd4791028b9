namespace IDComponent.LDB
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml;
    using IDComponent.BackupRestore;
    using IDComponent.Utility;

    /// <summary>How a local backup database is opened.</summary>
    public enum DBOpType
    {
        BACKUP,
        DB_BACKUP,
        DB_RW,
        DB_OPEN_FAILED
    }

    /// <summary>Names of the local backup database shared by the dedup code.</summary>
    public static class DedupUtility
    {
        /// <summary>How a local backup database is opened (same values as <see cref="LDB.DBOpType"/>).</summary>
        public enum DBOpType
        {
            DB_OPEN_FAILED = LDB.DBOpType.DB_OPEN_FAILED
        }
    }

    /// <summary>
    /// A request to remove deleted items from a user's local backup database, handed to the
    /// service in a DeleteDBEntriesApplicationCommand.
    /// </summary>
    public class DBDelete
    {
        public DBDelete(List<string> items, bool isDirectory, string userName, string profileName, DedupUtility.DBOpType dbOpType, string keyColumn, bool isTrash, string jobId, bool isRsync, string deviceId)
        {
            Items = items;
            IsDirectory = isDirectory;
            UserName = userName;
            ProfileName = profileName;
            DbOpType = dbOpType;
            KeyColumn = keyColumn;
            IsTrash = isTrash;
            JobId = jobId;
            IsRsync = isRsync;
            DeviceId = deviceId;
        }

        public List<string> Items { get; set; }
        public bool IsDirectory { get; set; }
        public string UserName { get; set; }
        public string ProfileName { get; set; }
        public DedupUtility.DBOpType DbOpType { get; set; }
        public string KeyColumn { get; set; }
        public bool IsTrash { get; set; }
        public string JobId { get; set; }
        public bool IsRsync { get; set; }
        public string DeviceId { get; set; }
    }

    /// <summary>
    /// The local database of backed-up files of a user (one per server root), kept beside the
    /// user's data in IBCOMMON\&lt;user&gt;\LDB\&lt;root&gt;.db: path, size, version and time of each file.
    /// </summary>
    public class EVSLDBOPerations
    {
        private SqliteDatabase m_Db;
        private readonly List<string[]> m_PendingDeletes = new List<string[]>();

        protected EVSLDBOPerations()
        {
        }

        public static EVSLDBOPerations GetLDBObject(string sAppPath, string sExePath, string sProfile)
        {
            return new EVSLDBOPerations();
        }

        /// <summary>The database file of the user and root.</summary>
        protected virtual string GetDBPath(string sAppPath, string sUser, string sRoot)
        {
            return sAppPath + Util.IBCOMMON + "\\" + sUser + "\\LDB\\" + (string.IsNullOrEmpty(sRoot) ? "default" : sRoot) + ".db";
        }

        public void DB_InitializeDB(string sAppPath, string sUser, DBOpType opType, string sRoot)
        {
            string path = GetDBPath(sAppPath, sUser, sRoot);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            m_Db = new SqliteDatabase(path);
            m_Db.Execute("CREATE TABLE IF NOT EXISTS files (path TEXT PRIMARY KEY, size INTEGER, version INTEGER, mod_time TEXT, isdir INTEGER)");
        }

        public void DB_UnInitializeDB()
        {
            if (m_Db != null)
            {
                m_Db.Dispose();
                m_Db = null;
            }
        }

        /// <summary>Bytes of the latest version of every file.</summary>
        public string DB_GetUsedQuotaFromLDB()
        {
            List<string[]> rows = m_Db.Execute("SELECT IFNULL(SUM(size), 0) FROM files WHERE isdir = 0");
            return rows.Count > 0 ? rows[0][0] : "0";
        }

        /// <summary>Queues the removal of a file or folder (mode 1); mode 2 applies the queue.</summary>
        public void DB_DeleteRecordDB(string sPath, bool bIsFolder, int nMode)
        {
            if (nMode == 1)
            {
                m_PendingDeletes.Add(new[] { sPath, bIsFolder ? "1" : "0" });
                return;
            }
            m_Db.Execute("BEGIN TRANSACTION");
            foreach (string[] item in m_PendingDeletes)
            {
                m_Db.Execute(item[1] == "1" ? "DELETE FROM files WHERE path = ? OR path LIKE ? || '/%'" : "DELETE FROM files WHERE path = ? OR path = ?", item[0], item[0]);
            }
            m_Db.Execute("COMMIT");
            m_PendingDeletes.Clear();
        }

        /// <summary>Removes folder rows that no longer hold any file.</summary>
        public void DB_CleanupDB(string sUser)
        {
            m_Db.Execute("DELETE FROM files WHERE isdir = 1 AND NOT EXISTS (SELECT 1 FROM files f WHERE f.path LIKE files.path || '/%')");
        }

        /// <summary>Compacts the database after changes.</summary>
        public void DB_BackupMerge(string sUser)
        {
            m_Db.Execute("VACUUM");
        }

        /// <summary>Stores one engine record (fname, size, file_ver, mod_time, restype); true when stored.</summary>
        public bool DB_RecreateDatabase(string sRecord)
        {
            string name = Util.GetAttributeValue("fname=\"", sRecord);
            if (m_Db == null || string.IsNullOrEmpty(name))
            {
                return false;
            }
            string size = Util.GetAttributeValue("size=\"", sRecord);
            string version = Util.GetAttributeValue("file_ver=\"", sRecord);
            m_Db.Execute("INSERT OR REPLACE INTO files (path, size, version, mod_time, isdir) VALUES (?, ?, ?, ?, ?)",
                name, string.IsNullOrEmpty(size) ? "0" : size, string.IsNullOrEmpty(version) ? "1" : version, Util.GetAttributeValue("mod_time=\"", sRecord), Util.GetAttributeValue("restype=\"", sRecord) == "D" ? "1" : "0");
            return true;
        }

        /// <summary>
        /// Answers a search or listing from the database into <paramref name="sOutFile"/>: an XML
        /// root with one file element (fname, size, file_ver, mod_time, restype) per match.
        /// </summary>
        public void DB_GetDatabaseOperations(string sAppPath, string sUser, string sHome, string sTermFile, string sLocalTemp, string sOutFile, string sSearchTerm, string sOperation, string sPortablePath, GlobalType.SearchMethods search, string sRoot)
        {
            bool opened = m_Db == null;
            if (opened)
            {
                DB_InitializeDB(sAppPath, sUser, DBOpType.DB_RW, sRoot);
            }
            try
            {
                string term = (sSearchTerm ?? string.Empty).Trim('"', '\'');
                List<string[]> rows = m_Db.Execute("SELECT path, size, version, mod_time, isdir FROM files WHERE path LIKE ? AND path LIKE ?", (sHome ?? string.Empty) + "%", "%" + term + "%");
                WriteRows(sOutFile, rows);
            }
            finally
            {
                if (opened)
                {
                    DB_UnInitializeDB();
                }
            }
        }

        /// <summary>Writes rows as the XML listing the version and search screens read.</summary>
        protected static void WriteRows(string sOutFile, List<string[]> rows)
        {
            StringBuilder xml = new StringBuilder("<root>\n");
            foreach (string[] row in rows)
            {
                xml.Append("<file fname=\"").Append(SecurityElementEscape(row[0])).Append("\" size=\"").Append(row[1]).Append("\" file_ver=\"").Append(row[2])
                   .Append("\" mod_time=\"").Append(row[3]).Append("\" restype=\"").Append(row[4] == "1" ? "D" : "F").Append("\"/>\n");
            }
            xml.Append("</root>\n");
            File.WriteAllText(sOutFile, xml.ToString(), Encoding.UTF8);
        }

        private static string SecurityElementEscape(string s)
        {
            return System.Security.SecurityElement.Escape(s);
        }
    }

    /// <summary>The local backup database kept on a portable drive, beside the backed-up data.</summary>
    public class PortableEVSLDBOPerations : EVSLDBOPerations
    {
        private readonly string m_PortableDrive;

        public PortableEVSLDBOPerations(string sAppPath, string sExePath, string sProfile, int nPortable)
            : this(string.Empty)
        {
        }

        private PortableEVSLDBOPerations(string sPortableDrive)
        {
            m_PortableDrive = sPortableDrive;
        }

        /// <summary>Name of the reference database that was checked valid.</summary>
        public string sValidRefDBName;

        /// <summary>How many times the portable database was recovered.</summary>
        public int nPortableRecoverCnt;

        public static PortableEVSLDBOPerations GetPortableLDBObject(string sAppPath, string sExePath, string sProfile, string sPortableDrive)
        {
            return new PortableEVSLDBOPerations(sPortableDrive);
        }

        protected override string GetDBPath(string sAppPath, string sUser, string sRoot)
        {
            if (string.IsNullOrEmpty(m_PortableDrive))
            {
                return base.GetDBPath(sAppPath, sUser, sRoot);
            }
            return m_PortableDrive.TrimEnd('\\') + "\\" + sUser + "\\LDB\\" + (string.IsNullOrEmpty(sRoot) ? "default" : sRoot) + ".db";
        }

        /// <summary>Lists the versions under <paramref name="sPortableDir"/> into the output file for a restore.</summary>
        public void GetDatabaseOperations_RestoreProcess(string sAppPath, string sUser, string sHome, string sTermFile, string sLocalTemp, string sOutFile, string sSearch, string s8, string s9, string sPortableDir, int nRecoverCnt, string sValidRefDB, int nFlag, string sOperation)
        {
            nPortableRecoverCnt = nRecoverCnt;
            sValidRefDBName = sValidRefDB;
            DB_GetDatabaseOperations(sAppPath, sUser, sPortableDir, sTermFile, sLocalTemp, sOutFile, sSearch, sOperation, sPortableDir, new GlobalType.SearchMethods(), string.Empty);
        }
    }

    /// <summary>Keeps one local database handler per profile and user.</summary>
    public class ManageDBWrapper
    {
        private static readonly ManageDBWrapper m_Instance = new ManageDBWrapper();
        private readonly Dictionary<string, EVSLDBOPerations> m_Managers = new Dictionary<string, EVSLDBOPerations>(StringComparer.OrdinalIgnoreCase);

        public static ManageDBWrapper Instance
        {
            get { return m_Instance; }
        }

        public EVSLDBOPerations AddDBManager(string sProfile, string sUser)
        {
            lock (m_Managers)
            {
                EVSLDBOPerations manager;
                if (!m_Managers.TryGetValue(sProfile + "|" + sUser, out manager))
                {
                    manager = EVSLDBOPerations.GetLDBObject(Util.GetAppDataPath(), AppDomain.CurrentDomain.BaseDirectory, sProfile);
                    m_Managers[sProfile + "|" + sUser] = manager;
                }
                return manager;
            }
        }
    }

    /// <summary>Edits the XML listings that the local database writes.</summary>
    public class EVSDBManager
    {
        /// <summary>Sets the text of the node the XPath query finds in the file; false when none.</summary>
        public bool UpdateChildElementIntoXml(string sQuery, string sValue, string sXmlFile)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(sXmlFile);
                XmlNode node = document.SelectSingleNode(sQuery);
                if (node == null)
                {
                    return false;
                }
                node.InnerText = sValue;
                document.Save(sXmlFile);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
