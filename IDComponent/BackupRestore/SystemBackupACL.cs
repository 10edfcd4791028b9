namespace IDComponent.BackupRestore
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.AccessControl;

    /// <summary>
    /// The permission database of the whole-machine backup: one row per backed-up file or
    /// folder with its access rules (SDDL), keyed by the drive-letter path the restore uses.
    /// Rows touched by the current run carry its flag; SetInitialFlagsForUpdate clears the flags
    /// first so that an update run can tell current rows from stale ones.
    /// </summary>
    public class SystemBackupACL
    {
        private static readonly Dictionary<string, SystemBackupACL> m_Instances = new Dictionary<string, SystemBackupACL>(StringComparer.OrdinalIgnoreCase);
        private SqliteDatabase m_Db;

        private SystemBackupACL(string sDbPath)
        {
            string folder = Path.GetDirectoryName(sDbPath);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            m_Db = new SqliteDatabase(sDbPath);
            m_Db.Execute("CREATE TABLE IF NOT EXISTS acl (path TEXT PRIMARY KEY, source TEXT, isdir INTEGER, sddl TEXT, flag INTEGER)");
        }

        /// <summary>The open database of that file, opened on first use.</summary>
        public static SystemBackupACL GetInstance(string sDbPath, string sEmbDataPath)
        {
            lock (m_Instances)
            {
                SystemBackupACL instance;
                if (!m_Instances.TryGetValue(sDbPath, out instance) || instance.m_Db == null)
                {
                    instance = new SystemBackupACL(sDbPath);
                    m_Instances[sDbPath] = instance;
                }
                return instance;
            }
        }

        /// <summary>True when the folder is a junction or other reparse point.</summary>
        public static bool IsDirectoryjunction(string sPath)
        {
            try
            {
                return (File.GetAttributes(sPath) & FileAttributes.ReparsePoint) == FileAttributes.ReparsePoint;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Clears the flag of every row before an update run.</summary>
        public void SetInitialFlagsForUpdate()
        {
            m_Db.Execute("UPDATE acl SET flag = 0");
        }

        public void BeginTransaction()
        {
            m_Db.Execute("BEGIN TRANSACTION");
        }

        /// <summary>Commits the open transaction, if any.</summary>
        public void CommitAll()
        {
            try
            {
                m_Db.Execute("COMMIT");
            }
            catch (InvalidOperationException)
            {
                // no transaction was open: every row is already stored
            }
        }

        /// <summary>Records the access rules of folder <paramref name="sSourcePath"/> under <paramref name="sPath"/>.</summary>
        public void AddAcl_directory(string sSourcePath, string sPath, int nFlag)
        {
            Add(sSourcePath, sPath, true, nFlag);
        }

        /// <summary>Records the access rules of file <paramref name="sSourcePath"/> under <paramref name="sPath"/>.</summary>
        public void AddAcl_forfile(string sSourcePath, string sPath, int nFlag)
        {
            Add(sSourcePath, sPath, false, nFlag);
        }

        /// <summary>Closes the database; the next GetInstance opens it again.</summary>
        public void DisposeItems()
        {
            if (m_Db != null)
            {
                m_Db.Dispose();
                m_Db = null;
            }
        }

        private void Add(string sSourcePath, string sPath, bool bIsDirectory, int nFlag)
        {
            m_Db.Execute("INSERT OR REPLACE INTO acl (path, source, isdir, sddl, flag) VALUES (?, ?, ?, ?, ?)",
                sPath, sSourcePath, bIsDirectory ? "1" : "0", ReadSddl(sSourcePath, bIsDirectory), nFlag.ToString());
        }

        private static string ReadSddl(string sPath, bool bIsDirectory)
        {
            try
            {
                FileSystemSecurity security = bIsDirectory ? (FileSystemSecurity)Directory.GetAccessControl(sPath) : File.GetAccessControl(sPath);
                return security.GetSecurityDescriptorSddlForm(AccessControlSections.Access | AccessControlSections.Owner);
            }
            catch (Exception)
            {
                // no access rules can be read here (other file system or platform)
                return string.Empty;
            }
        }
    }
}
