namespace IDComponent.Utility
{
    /// <summary>
    /// Fixed names: backup set names and data folders of the server applications, helper
    /// programs and files. IBCOMMON and IBWINIDRIVEINI come from the resource data.
    /// </summary>
    public static class Constants
    {
        public const string SQL_BKPSET = "SQLServerBackupSet";
        public const string SQL_BKP_FOLDER = "IBSQLServerData";
        public const string EXCH_BKPSET = "ExchangeServerBackupSet";
        public const string EXCH_BACKUP_FOLDER = "IBExchangeServerData";
        public const string EXCH_BRICK_BKPSET = "ExchangeMailboxBackupSet";
        public const string EXCH_BRICK_NOW_BKPSET = "ExchangeMailboxBackupNowSet";
        public const string EXCH_BRICK_BKPSET_FOLDER = "IBExchangeMailboxData";
        public const string EXCH_BRICK_EXE = "ExchBrickLevel.exe";
        public const string EXCH_2010_EXE = "WindowsApplication4.exe";
        public const string EXCH_2013_EXE = "WindowsApplication4.exe";
        public const string ALLMAILBOXFILE = "AllMailboxes.txt";
        public const string SYSST_BKPSET = "SystemStateBackupSet";
        public const string SYS_BACKUP_FOLDER = "IBSystemStateData";
        public const string SYSTEM_BKPSET = "IBMachineBkset";
        public const string SHP_BKPSET = "SharePointBackupSet";
        public const string SHP_BACKUP_FOLDER = "IBSharePointData";
        public const string VMWARE_BKPSET = "VMwareBackupSet";
        public const string VMWARE_BKP_FOLDER = "IBVMwareData";
        public const string HYPERV_BKPSET = "HyperVBackupSet";
        public const string OFFICE365_BKPSET = "Office365BackupSet";
        public const string OFFICE365_BKP_FOLDER = "IBOffice365Data";
        public const string ORACLE_BKPSET_NAME = "OracleBackupSet";
        public const string ORACLE_BACKUP_FOLDER = "IBOracleData";
        public const string ORC_BACKUP_FOLDER = "IBOracleData";
        public const string ORACLE_LOG_FILE = "OracleBackupLog.txt";
        public const string DISKIMG_BKPSET = "DiskImageBackupSet";
        public const string SELECTALLTRUE = "true";
        public const string SELECTALLFALSE = "false";
        public const string OBMPIBWIN = "IBWIN";
        public const string PVT_KEY = "ibwpvtkey.txt";
        public const string enctxtfile = "ibwtempenctxt";
        public const string STR_AUTOCOMPLINI = "AutoComplete.ini";
        public const string STR_AUTOCOMPLINI_APPLOGIN = "AppLogin";
        public const string strAuthExe = "AuthKey.exe";
        public const string strWebExe = "WebHelper.exe";

        /// <summary>The common folder, from the resource data.</summary>
        public static string IBCOMMON
        {
            get { return Util.IBCOMMON; }
        }

        /// <summary>The machine INI, from the resource data.</summary>
        public static string IBWINIDRIVEINI
        {
            get { return Util.IBWINIDRIVEINI; }
        }

        /// <summary>The client id of the Office 365 application, from the resource data.</summary>
        public static string office365AppID
        {
            get { return AppResource.ResourceDictionary.Resources.GetResource("Office365AppId") ?? string.Empty; }
        }

        /// <summary>The client secret of the Office 365 application, from the resource data.</summary>
        public static string office365ClientSecret
        {
            get { return AppResource.ResourceDictionary.Resources.GetResource("Office365ClientSecret") ?? string.Empty; }
        }

        /// <summary>What a progress message is about.</summary>
        public enum OPT_PROGRESS_IDENTIFIER
        {
            BACKUP_PROGRESS = 1,
            RESTORE_PROGRESS = 2,
            OPT_PROGRESS = 3
        }
    }
}
