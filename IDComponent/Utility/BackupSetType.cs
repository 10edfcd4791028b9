namespace IDComponent.Utility
{
    /// <summary>
    /// The kind of a backup set, stored as its number in the backup set list. Names that the
    /// programs' versions give the same kind share its number.
    /// </summary>
    public enum BackupSetType
    {
        Default = 0,
        Backup = Default,
        FILE = Default,
        Online = Default,
        OnlineBackup = Default,
        OnlineBackupSet = Default,
        RemoteFile = Default,
        Set = Default,
        Exchange = 1,
        ExchangeServer = Exchange,
        MSExchangeServerBackupSet = Exchange,
        SQLServer = 2,
        SQL = SQLServer,
        SQLDatabase = SQLServer,
        SYSTEMSTATE = 3,
        VSS = SYSTEMSTATE,
        SHAREPOINT = 4,
        VMware = 5,
        HyperV = 6,
        ORACLE_BACKUP_SET = 7,
        OracleDatabase = ORACLE_BACKUP_SET,
        LocalBackup = 8,
        Local = LocalBackup,
        LOCALBACKUPSET = LocalBackup,
        LocalBkpSet = LocalBackup,
        LocalComputer = LocalBackup,
        LocalMachine = LocalBackup,
        Office365 = 9,
        ExchangeBrickLevel = 10,
        DISK_IMAGE = 11,
        BackupNow = 12,
        ManualBackup = BackupNow,
        Machine = 13,
        MappedBkpSet = Machine,
        MAPPED_DRIVE = Machine,
        NetworkShare = Machine,
        MappedDriveBackupSet_Online = Machine,
        BackupnSyncMappedDrives = Machine,
        PORTABLE = 14,
        Edrive = PORTABLE,
        Inclusive = 15,
        Restore = 16,
        None = 17
    }

    /// <summary>How a backup destination or portable drive is reached.</summary>
    public enum DriveConnectionType
    {
        Drive = 0,
        Fixed = Drive,
        Removable = 1,
        Network = 2,
        SMB = Network,
        UNCPATH = 3,
        Wifi = 4,
        WifiDevice = Wifi,
        WiFiNetwork = Wifi,
        MTP = 6,
        Cloud = 7,
        Remote = 8,
        Scheduler = 9
    }
}
