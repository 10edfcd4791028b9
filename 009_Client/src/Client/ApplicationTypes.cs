namespace Client
{
    // The application kinds UserDetails.IDRIVEAPPLICATION is compared with. This program sets it
    // to Backup_or_Online.Online_BackUp (1), the online backup application, so every "backup
    // application" member below is 1 as well.

    /// <summary>
    /// The application this program runs as, set once by Main_UI.
    /// </summary>
    public enum Backup_or_Online
    {
        Online_BackUp = 1,
        Online_EzelmeRa = 2,
        SYBackup = 3
    }

    /// <summary>
    /// Application kinds that decide which schedule and search views are shown.
    /// </summary>
    public enum ApplicationType
    {
        ElmeRa = 1,
        Rmanager = 2,
        Calvozo = 3,
        TalviVel = 4,
        SYNC = 5,
        MIRROR = 6
    }

    /// <summary>
    /// Application kinds that decide the layout of the search results.
    /// </summary>
    public enum ApplicationTypes
    {
        BACKUP = 1,
        SERVERBACKUP = 2,
        BACKUPSET = 3,
        NEWBACKUPSET = 4
    }

    /// <summary>
    /// Application kinds that show the bandwidth throttle with the backup progress.
    /// </summary>
    public enum BackupApp
    {
        AccidentalBackup = 1,
        SmallBusiness = 2
    }

    /// <summary>
    /// Application ids of the rsync-based accounts; IBWIN is 4.
    /// </summary>
    public enum AppIDs
    {
        IBWIN = 4,
        RSYNC = 5,
        RSYNCCONSOLE = 6
    }

    public static class Enumerations
    {
        /// <summary>
        /// The application selected: backup, or the disk copy source and destination tools.
        /// </summary>
        public enum SELECTEDAPPLICATION
        {
            BACKUP = 1,
            SOURCE_DISK = 2,
            DESTINATION_DISK = 3
        }
    }

    /// <summary>
    /// Program-wide modes: a copy-migrate run (with or without the tray) leaves the account
    /// settings of the machine alone; this client never runs as one.
    /// </summary>
    public static class IDGlobal
    {
        public static bool CopyMigrate = false;
        public static bool CMCFMWithTray = false;
    }

    /// <summary>
    /// State of the scheduled backup as Main_UI.CheckSchBkpStatus reads it.
    /// </summary>
    public enum BackupSchedulerStatus
    {
        Stopped = 0,
        Running = 1,
        Paused = 2,
        Disabled = 3
    }

    /// <summary>
    /// Backedup: the scheduled backup is running (the same value as BackupSchedulerStatus.Running).
    /// </summary>
    public enum BackupRestoreStatus
    {
        Backedup = 1
    }

    /// <summary>
    /// Error codes the service reports in BackupRestoreResult.Errors by name.
    /// </summary>
    public enum BACKUP_ERROR_CODE
    {
        BKP_UNDERWAY
    }

    /// <summary>
    /// The message box state Login.SetWinSizeProper lays out; Error shows the message without
    /// the .NET download button.
    /// </summary>
    public enum LoginResponseBoxState
    {
        Error = 0
    }

    public static class UtilConstants
    {
        /// <summary>
        /// The kind of machine the program runs on.
        /// </summary>
        public enum OSType
        {
            WIN7,
            Workstation,
            Server,
            MAC
        }
    }

    /// <summary>
    /// Receives the status text of a local backup.
    /// </summary>
    public delegate void UpdateBackupStatus(string status);
}
