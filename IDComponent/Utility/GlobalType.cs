using System;

namespace IDComponent.Utility
{
    /// <summary>
    /// The structures that travel between the programs and into the engine: a backup or restore
    /// request, a schedule record, and the options of a listing, search or rename.
    /// </summary>
    public class GlobalType
    {
        /// <summary>
        /// A backup or restore request as the client or service hands it to the service that runs
        /// it (serialized to JSON by CommandBuilder).
        /// </summary>
        public class StructParams
        {
            public string sUsername;
            public string sPassword;
            public string sPvtKey;
            public string sOpType;
            public string OpName;
            public string sBksetName;
            public string sBksetFile;
            public string sSourcePath;
            public string sDestination;
            public string sNoMirrorPath;
            public string sAppDataPath;
            public string sExePath;
            public string sBWFile;
            public string sPortNum;
            public string sPortablePath;
            public string sSessionFile;
            public string sProfileUser;
            public string sRestoreVersion;
            public string sCuttoffTime;
            public string sCLUCloseFile;
            public string sCLUTempPath;
            public string sVSSTemp;
            public string deviceId;
            public string DeviceName;
            public string StartDate;
            public string EndDate;
            public short nAppID;
            public int nRetryCnt;
            public bool bProxy;
            public bool bRsync;
            public bool bRsyncEncStorage;
            public bool bMultiEngine;
            public bool bNoMirrorTrf;
            public bool bIsLocalBackup;
            public bool org_loc_restore;
            public bool isTrashRestore;
            public bool IsSnapshotRestore;
            public bool IsMappedDriveBackup;
            public bool IsImpersonationRequired;
            public bool IsDedupServer;
            public bool IsDedupUser;
        }

        /// <summary>
        /// One schedule record; Util.LoadSchedulerStructure reads it from its item line.
        /// </summary>
        public class Scheduledval
        {
            public string recordno;
            public string BackupsetName;
            public string Nexttransfer;
            public string Actualtransfer;
            public string destination;
            public string Frequency;
            public string Type;
            public string Mailto;
            public string Ccto;
            public string hostname;
            public string Attachlog;
            public string EncOption;
            public string Mirroring;
            public string mailnoti;
            public string Datesort;
            public string username;
            public string deletefile;
            public string ScheduledForDay;
            public string CuttOffTime;
            public string ProfileUser;
            public string Drive;
            public string Operation;
        }

        /// <summary>How a listing is asked: a search, the trash, a snapshot, and its paging.</summary>
        public struct SearchMethods
        {
            public bool search;
            public bool Trash;
            public bool delete;
            public bool Snapshot;
            public bool snapshotSize;
            public bool Limit;
            public long nStartVal;
            public int nMaxLimit;
        }

        /// <summary>The account operations other than backup and restore.</summary>
        public struct OperationTypes
        {
            public bool getquotasize;
            public bool getquotasizefrom;
            public bool getfoldersize;
            public bool emptyTrash;
            public bool reindex;
            public bool snapshots;
        }

        /// <summary>A rename on the server.</summary>
        public struct RenameDetail
        {
            public string sOldName;
            public string sNewName;
        }

        /// <summary>The period a snapshot listing covers.</summary>
        public class SnapshotDetail
        {
            public DateTime startDate;
            public DateTime endDate;
        }
    }
}
