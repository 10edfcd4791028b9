namespace IDComponent.Utility
{
    /// <summary>The state of one engine operation that the client and the engine share.</summary>
    public class EVSGlobals
    {
        /// <summary>Set when an engine run ended with an error the user must be shown as it is.</summary>
        public static bool SPECIAL_ERROR;

        /// <summary>The application id (1 to 4) the engine runs for.</summary>
        public int IDRIVEAPPLICATION;

        /// <summary>Set when the operation was aborted.</summary>
        public bool OPER_ABORT;

        /// <summary>Set when the user cancelled the operation.</summary>
        public bool OPER_CANCEL;

        public string DeviceId;

        public string DeviceName;

        /// <summary>The folder of local backups on the portable drive.</summary>
        public string sPortablePath;
    }

    /// <summary>
    /// Everything one engine call needs, filled by IntialiseEVSAPIParameters and handed to
    /// IDComponent.BackupRestore.EVSOperations.EVS_API_EXECUTE.
    /// </summary>
    public class EVSAPIParameters
    {
        public EVSGlobals Globals;
        public GlobalType.OperationTypes OperationTypes;
        public GlobalType.SearchMethods SearchMethods;
        public GlobalType.RenameDetail RenameDetail;
        public string sUsername;
        public string sPassword;
        public string sTerminateFile;
        public string sFilesFrom;
        public string sDestinationPath;
        public string sOutputFile;
        public string sErrorFile;
        public string sCancelFile;
        public string sArgsFile;
        public string sDestPath;
        public string sLocalTemp;
        public string sSourcePath;
        /// <summary>The engine's error text, read by the caller after the call.</summary>
        public string sErrors;
        public string sPvtKey;
        public int nRetryCount;
        public bool bProxy;
        public int nBandwidth;
        public bool bShowProgress;
        public string sLoggedUser;
        public string sAppPath;
        public string sOpType;
        public bool bIsRsyncUser;
        public string sPORT;
        public string sServer;
        public bool bNoMirror;
        public string sMirror;
        public string sSSLExeName;
        public int nVersion;
        public bool bIsLocalBackup;
        public string sProfileUser;
        public bool bOrgLocRestore;
        public bool bIsDedupServer;
        public bool bIsDedupUser;
        public bool bIsImpersonationRequired;
        public string sSnapshot;
        public bool bIsSnapshotRestore;
        public bool bIsTrashOptimizedDB;
        public string sFileVersion;
        public bool bIsMappedDrive;
        /// <summary>The device the operation works on (dedup servers).</summary>
        public string DeviceName;
        /// <summary>The server root (disk id) of the device.</summary>
        public string ServerRoot;

        /// <summary>Fills every field; the argument order is the one the callers pass.</summary>
        public void IntialiseEVSAPIParameters(EVSGlobals evsGlobals, GlobalType.OperationTypes operationTypes, GlobalType.SearchMethods searchMethods, GlobalType.RenameDetail renameDetail,
            string username, string password, string terminateFile, string filesFrom, string destinationPath, string outputFile, string errorFile, string cancelFile, string argsFile,
            string destPath, string localTemp, string sourcePath, string errors, string pvtKey, int retryCount, bool proxy, int bandwidth, bool showProgress, string loggedUser,
            string appPath, string opType, bool isRsyncUser, string port, string server, bool noMirror, string mirror, string sslExeName, int version, bool isLocalBackup,
            string profileUser, bool orgLocRestore, bool isDedupServer, bool isDedupUser, bool isImpersonationRequired = false, string snapshot = "", bool isSnapshotRestore = false,
            bool isTrashOptimizedDB = false, string fileVersion = "", bool isMappedDrive = false)
        {
            Globals = evsGlobals;
            OperationTypes = operationTypes;
            SearchMethods = searchMethods;
            RenameDetail = renameDetail;
            sUsername = username;
            sPassword = password;
            sTerminateFile = terminateFile;
            sFilesFrom = filesFrom;
            sDestinationPath = destinationPath;
            sOutputFile = outputFile;
            sErrorFile = errorFile;
            sCancelFile = cancelFile;
            sArgsFile = argsFile;
            sDestPath = destPath;
            sLocalTemp = localTemp;
            sSourcePath = sourcePath;
            sErrors = errors;
            sPvtKey = pvtKey;
            nRetryCount = retryCount;
            bProxy = proxy;
            nBandwidth = bandwidth;
            bShowProgress = showProgress;
            sLoggedUser = loggedUser;
            sAppPath = appPath;
            sOpType = opType;
            bIsRsyncUser = isRsyncUser;
            sPORT = port;
            sServer = server;
            bNoMirror = noMirror;
            sMirror = mirror;
            sSSLExeName = sslExeName;
            nVersion = version;
            bIsLocalBackup = isLocalBackup;
            sProfileUser = profileUser;
            bOrgLocRestore = orgLocRestore;
            bIsDedupServer = isDedupServer;
            bIsDedupUser = isDedupUser;
            bIsImpersonationRequired = isImpersonationRequired;
            sSnapshot = snapshot;
            bIsSnapshotRestore = isSnapshotRestore;
            bIsTrashOptimizedDB = isTrashOptimizedDB;
            sFileVersion = fileVersion;
            bIsMappedDrive = isMappedDrive;
        }
    }
}
