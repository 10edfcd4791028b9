namespace IDComponent.TCP
{
    /// <summary>
    /// The command a <see cref="TCPCommand"/> carries between the service, the main window
    /// (MAINUI), the tray (TRAY) and the context-menu helper (CONTEXTMENU).
    /// </summary>
    public enum Commands
    {
        Register,
        MainUI,
        REGISTERCLIENT,
        Ping,
        VersionInfoDetailsBackground,
        ECHOFROMCLIENT,
        OperationCompleted,
        OperationStarted,
        UserName,
        Dirty,
        TimeSync_Service,
        ListOfUsers,
        USERADDED,
        LOGIN_DETAILS,
        UPDATE_NOTIFICATION,
        DELETEUSERDETAILS,
        DELETEDIRECTORY,
        RESETBACKUPPROCESSPAUSEFLAG,
        CloseTray,
        EXIT_APPLICATION,
        CLIENT_APPLICATION_EXIT,
        UPDATE_MAININFO,
        CMD_IDS_TERMINATE,
        CMD_LAUNCH_GUI,
        CMD_BACKUP_ONLOGIN,
        MainAppMin,
        WM_PREF,
        WM_PREF_PROXY,
        WM_PREF_EXCL,
        WM_ERR_REP,
        WM_SCH_PROG,
        WM_SHOW_PROGRESS,
        WM_LOGIN_CHANGE,
        WM_MNGALLSCH,
        WM_SCH_DISABLE,
        WM_SYNCRESTART,
        VERIFYEMAIL,
        FILEPROCESS,
        WRITE_CMDFILE,
        STATUSRETRIEVAL,
        BringToFront,
        ShowProgress,
        BackupShowProgress,
        HIDEPROGRESS,
        ShowWindow,
        ShowSettingsScreen,
        ShowdesktopNotification,
        bb_DialogLaunch,
        bb_LanguageChanged,
        LOCALECHANGE,
        IDRIVESWITCHLANGUAGE,
        RestartApp,
        RestartAppCmd,
        Start_IdleState_App,
        BackupStopPauseCmd,
        PAUSE_STATUS,
        SCH_JOB_STARTED,
        SCHEDULE_EMPTY,
        DISABLE_SCHEDULED_JOB,
        DISABLE_ALLSCHEDULERS,
        SINGLE_SCHEDULED_BACKUP_REQUEST,
        SCHEDULEDBACK_STATUS_GET,
        INSTANT_BACKUP_GET,
        BACKUP_MANAGER_GET,
        GetScheduleReportJobStatus,
        EVS_BACKUP_FINISHED,
        QUOTA_CHECK,
        WHISQUOTA,
        MODIFYBKSET,
        BackupsetFileMap,
        GetBackupSetChange,
        SEND_BACKUPSET_CONTENT_TO_SERVER,
        RefreshuserExclist,
        SPECIAL_CASE_REFRESHEXCLUDELIST,
        SPECIAL_CASE_SENDCACHE,
        LOAD_USERSETTINGS,
        SaveCDPSettings,
        CDP_Enable_Status,
        ChangeLocalBackupLocation,
        PORTABLEDRIVE_CHANGE,
        ConnectWiFi,
        GETHARDDISKDETAILS,
        ArchiveCleanupDBRecreationStatus,
        Command_RemoteDeviceLogoutStatus,
        Command_SettingsChange,
        UpdatedCredentials,
        NetworkChange,
        LoginDetailsUpdatedinLogin,
        UpdateInteractiveUIRunningState,
        READY,
        CURSOR_CHANGE,
        Retain_Process_On_Client_Disconnect,
        StartUpdateVersionInfo,
        WRITE_MOUNTPT,
        WRITEAM_VAULTDETAILS,
        UPDATE_PROD,
        USERSTATUSPRODUPDATE,
        UNINSTALL_ONPREMISE_COMPLETED_CHILD,
        UNINSTALL_ONPREMISE_COMPLETED,
        U57_UPD_COMPLETED,
        U57_UPD_ALERT,
        syncfolderchanged,
        syncpasswordReset
    }

    /// <summary>The kind of a <see cref="TCPMessage"/>, as the receivers test it before casting.</summary>
    public enum MessageType
    {
        TCPCommand,
        Progress,
        /// <summary>Another name of <see cref="Progress"/>: the service's handlers use this one.</summary>
        ProgressResponse = Progress,
        BackupRestoreResult
    }

    /// <summary>The operation a progress message or a result belongs to.</summary>
    public enum OpType
    {
        Backup,
        BackupSchedule,
        SchBackup,
        Restore,
        RestoreSchedule,
        CDP,
        Status,
        OpInteractivestatus,
        OpShowMailreceipt,
        DiskImage,
        DiskImageBackup,
        DiskImageRestore,
        DiskImageRestoreHDD,
        DiskRestore,
        DiskRestoreHDD,
        BMR_ExternalDiskImage,
        BMR_BootableDiskImage,
        BACKUP,
        RESTORE,
        RESTORE_HDD,
        DISKIMG,
        DUMMY_PROGRESS,
        opDiskImageOp,
        opDiskImageDummyProgressOp,
        opDiskImageRestoreOp,
        opDiskImageRestoreHDDOp
    }

    /// <summary>
    /// The kind of a progress message: the number before "::" in <see cref="ProgressResponse.Contents"/>.
    /// 1 is an online backup, 2 a restore, 5 a local backup, 15 a bandwidth value and 16 a disk
    /// image step.
    /// </summary>
    public enum ProgressType
    {
        Backup = 1,
        Restore = 2,
        RestoreBackupProgress = 3,
        BackupSchedule = 5,
        VMwareBackupvDll = 6,
        VMwareBackupLocalVdll = 7,
        BandwithThroattle = 15,
        DECOMPRESS = 16
    }

    /// <summary>Which pause or resume a <see cref="PauseCommand"/> asks for.</summary>
    public enum PauseType
    {
        BackupPause,
        SchPause,
        Backup_Schedule,
        Lobby_Schedule,
        BkpStopPauseCmd,
        NwBkpStopPauseCmd,
        LocalBkpStopPauseCmd,
        CDPLocalBkpStopPauseCmd,
        InteractiveClientbackuppaused,
        InteractiveCloudbackuppaused,
        Schedulebackuppaused,
        LOCALBACKUP,
        ONLINEBACKUP,
        WM_SCH_BACKUP
    }

    /// <summary>The kind of backup a progress message is shown for.</summary>
    public enum BackupType
    {
        OnlineBackup,
        LocalBackup,
        NetworkBackup,
        USERINITIATED,
        MAPPED_DRIVE
    }

    /// <summary>The job an <see cref="ApplicationCommand"/> asks the service to run.</summary>
    public enum ApplicationCommands
    {
        StartBackup,
        StartRestore,
        ShowProcess,
        RUNJOB,
        RestartLocalBackup,
        REMOTE_STOP_BACKUP_OR_RESTORE,
        BackupSubprocess,
        AppBringToFront,
        APPCMD_DELETE_DB_ENTRIES
    }

    /// <summary>The request or the reply kind of the advanced-backup screens.</summary>
    public enum AdvanceCommands
    {
        SQLInstanceList,
        SqlLogin,
        SQLParseDMP,
        SQLRestore,
        DetailsForHyperV,
        HyperVRestoreResult,
        NetUseCommand,
        VDDKDownload,
        Office365Login,
        Office365Restore
    }

    /// <summary>The names the programs register under.</summary>
    public static class ApplicationNames
    {
        public const string MAINUI = "MAINUI";
        public const string TRAY = "TRAY";
    }
}
