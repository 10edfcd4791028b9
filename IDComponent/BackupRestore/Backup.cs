namespace IDComponent.BackupRestore
{
    using IDComponent.Utility;

    /// <summary>
    /// Runs one backup of a backup set through the transfer engine.
    /// </summary>
    public class Backup
    {
        /// <summary>Bytes sent by the last backup, as the engine's last progress record gives them.</summary>
        public long TotBackedupSize { get; set; }

        /// <summary>Raised with each record the engine streams: the progress and the closing summary.</summary>
        public event EVSOperations.AuthListOutputHandler RecordReceived;

        /// <summary>
        /// Backs up the items listed in <paramref name="sBackupSetFile"/> for the user. The
        /// engine writes its records to OutputFile_Backup.txt and errors to ErrorFile_Backup.txt
        /// in the user's IDTEMP folder. Returns true when the engine succeeded; sErrors gets its
        /// error line. "3" in the terminate file stops the engine.
        /// </summary>
        public bool StartBackup(string sAppPath, string sExePath, string sUsername, string sPassword, string sPvtKey, string sBackupSetFile, string sDestination, string sDeviceId, bool bProxy, ref string sErrors, string sTerminateFile = "Backup_term.txt")
        {
            string localTemp = Util.CurrentUser(sAppPath) + "\\IDTEMP";
            EVSGlobals evsGlobals = new EVSGlobals();
            evsGlobals.DeviceId = sDeviceId;
            GlobalType.OperationTypes operation = new GlobalType.OperationTypes();
            EVSAPIParameters parameters = new EVSAPIParameters();
            parameters.IntialiseEVSAPIParameters(evsGlobals, operation, new GlobalType.SearchMethods(), new GlobalType.RenameDetail(), sUsername, sPassword, sTerminateFile, sBackupSetFile, sBackupSetFile, "OutputFile_Backup.txt", "ErrorFile_Backup.txt", "Backup_cancel.txt", "Backup_Args.txt", sDestination, localTemp, "", "", string.IsNullOrEmpty(sPvtKey) ? "DEFAULTACCOUNT" : sPvtKey, 4, bProxy,
                0, false, "", string.Empty, "Backup", false, "443", string.Empty, false, "0", "", 0, false, Util.CurrentUser(sAppPath), false, false, false, false, "", false, false, "", false);

            TotBackedupSize = 0;
            EVSOperations evsOperations = new EVSOperations(sAppPath, sExePath, false);
            evsOperations.AuthListOutputReceived += delegate (string record)
            {
                long size;
                if (long.TryParse(Util.GetAttributeValue("cumsize=\"", record), out size))
                {
                    TotBackedupSize = size;
                }
                if (RecordReceived != null)
                {
                    RecordReceived(record);
                }
            };
            bool bResult = string.IsNullOrEmpty(sDeviceId)
                ? evsOperations.EVS_API_EXECUTE(parameters, null)
                : evsOperations.EVS_API_EXECUTE(parameters, string.Empty, sDeviceId, string.Empty, parameters.DeviceName, null);
            sErrors = parameters.sErrors;
            return bResult;
        }
    }
}
