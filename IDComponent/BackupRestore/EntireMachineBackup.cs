namespace IDComponent.BackupRestore
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using IDComponent.Utility;

    /// <summary>Kind of the whole-machine backup under way.</summary>
    public enum EntireMachineBackupType
    {
        None,
        Full,
        Incremental
    }

    /// <summary>How far the enumeration of a volume has come.</summary>
    public enum EnumerationStatus
    {
        Complete
    }

    /// <summary>A volume taking part in the current whole-machine backup.</summary>
    public class EntireMachineBackupDriveInfo
    {
        public string Drive { get; set; }

        public EnumerationStatus EnumerationCompleteStatus { get; set; }

        public string SnapshotPath { get; set; }

        public long TotalFilesCount { get; set; }
    }

    /// <summary>
    /// State of the whole-machine backup shared by the service's monitor, the change-journal
    /// reader and the permission-database steps: the paths of the metadata database and of the
    /// status file NtfsReaderSync writes, the volumes of the current run, and, per user in the
    /// account INI, whether a machine backup has run before and how many backups its database
    /// has seen (online and local sets counted apart).
    /// </summary>
    public class EntireMachineBackup
    {
        private static readonly EntireMachineBackup s_Instance = new EntireMachineBackup();

        private readonly List<EntireMachineBackupDriveInfo> m_Drives = new List<EntireMachineBackupDriveInfo>();

        public static EntireMachineBackup Instance
        {
            get { return s_Instance; }
        }

        /// <summary>The working permission database (IBMetadata_db.dat).</summary>
        public string EMBdbPath { get; set; }

        /// <summary>The archive of the permission databases (IBMetadata.dat).</summary>
        public string EMBdbZipPath { get; set; }

        /// <summary>The status file the running NtfsReaderSync step writes SUCCESS or FAILURE to.</summary>
        public string EMBStatusPath { get; set; }

        /// <summary>The current user's enumeration folder (…\IBCOMMON\user\EMB\), with a trailing separator.</summary>
        public string EnumerationFolderPath { get; private set; }

        public EntireMachineBackupType OperationType { get; set; }

        /// <summary>True while the incremental set has no changed volume yet.</summary>
        public bool isEmptyBackupSet { get; set; }

        /// <summary>Set by the change-journal step once it has decided whether the set is empty.</summary>
        public ManualResetEvent emptyBkpsetEvent { get; private set; }

        /// <summary>True when adding the disks to state.xml failed.</summary>
        public bool isDiskInfoUpdateFailed { get; set; }

        /// <summary>Disk elements still to be put into state.xml.</summary>
        public List<XmlElement> diskXmlelement { get; set; }

        /// <summary>The loaded state.xml of the current run.</summary>
        public XmlDocument stateXmlreport { get; set; }

        /// <summary>When set, local machine backups may not use the change journal.</summary>
        public bool EMBLocalBackupBlock { get; set; }

        /// <summary>True when the current local backup runs without the change journal.</summary>
        public bool EMBBlockCurrentLocalBackup { get; set; }

        private EntireMachineBackup()
        {
            emptyBkpsetEvent = new ManualResetEvent(false);
            diskXmlelement = new List<XmlElement>();
        }

        /// <summary>
        /// Starts a run: the enumeration folder of the signed-in user and an empty volume list.
        /// </summary>
        public void Initialize(string sApplicationStartupPath)
        {
            string appDataPath = Util.GetAppDataPath();
            EnumerationFolderPath = appDataPath + Util.IBCOMMON + "\\" + Util.CurrentUser(appDataPath) + "\\EMB\\";
            lock (m_Drives)
            {
                m_Drives.Clear();
            }
        }

        /// <summary>Adds a volume to the current run.</summary>
        public void AddDrive(EntireMachineBackupDriveInfo driveInfo)
        {
            lock (m_Drives)
            {
                m_Drives.Add(driveInfo);
            }
        }

        /// <summary>1 when a machine backup of the user has run before, 0 for the first one.</summary>
        public int GetBackupStatus(string sUserName)
        {
            string value = ReadValue(sUserName, "EMBBackupStatus");
            return value == "1" ? 1 : 0;
        }

        /// <summary>Records whether a machine backup of the user has run.</summary>
        public void SetBackupStatus(string sUserName, bool bStatus)
        {
            WriteValue(sUserName, "EMBBackupStatus", bStatus ? "1" : "0");
        }

        /// <summary>How many backups the user's permission database has seen for online or local sets.</summary>
        public int GetBackupCount(string sUserName, bool bIsOnlineBackup)
        {
            int count;
            return int.TryParse(ReadValue(sUserName, CountKey(bIsOnlineBackup)), out count) ? count : 0;
        }

        /// <summary>
        /// Sets the count for the current backup; with bNewDatabase the database is new (a full
        /// backup), otherwise the count continues the existing one.
        /// </summary>
        public void SetBackupCountForCurrentBackup(string sUserName, bool bIsOnlineBackup, int nCount, bool bNewDatabase)
        {
            int count = bNewDatabase ? nCount : GetBackupCount(sUserName, bIsOnlineBackup) + nCount;
            WriteValue(sUserName, CountKey(bIsOnlineBackup), count.ToString());
        }

        private static string CountKey(bool bIsOnlineBackup)
        {
            return bIsOnlineBackup ? "EMBBackupCount" : "EMBLocalBackupCount";
        }

        private static string ReadValue(string sUserName, string sKey)
        {
            string appDataPath = Util.GetAppDataPath();
            string value = string.Empty;
            new Util(appDataPath, null).ReadUserProfile(appDataPath + Util.IBCOMMON + "\\" + sUserName + "\\", Util.IBWINSERVERINI, Util.ELMERAIDRIVE, sKey, ref value);
            return (value ?? string.Empty).Trim();
        }

        private static void WriteValue(string sUserName, string sKey, string sValue)
        {
            string appDataPath = Util.GetAppDataPath();
            new Util(appDataPath, null).WriteUserProfile(appDataPath + Util.IBCOMMON + "\\" + sUserName + "\\", Util.IBWINSERVERINI, Util.ELMERAIDRIVE, sKey, sValue);
        }
    }
}
