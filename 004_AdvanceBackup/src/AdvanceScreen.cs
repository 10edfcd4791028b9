namespace AdvanceBackup
{
    /// <summary>
    /// The screen of the Server tab the user is on. AdvancedBackup sets it when a tile is opened and
    /// reads it to ask the open control whether a restore is running; the Client picks the help page
    /// by it.
    /// </summary>
    public enum AdvanceScreen
    {
        /// <summary>The tab before any of its screens was shown.</summary>
        Applications,
        /// <summary>The home tiles.</summary>
        AdvanceHome,
        SqlBackup,
        SqlRestore,
        ExchangeBackup,
        ExchangeRestore,
        /// <summary>Exchange brick level (mailboxes) backup.</summary>
        DataBackup,
        /// <summary>Exchange brick level (mailboxes) restore.</summary>
        DataRestore,
        OracleBackup,
        OracleRestore,
        HyperVBackup,
        HyperVRestore,
        /// <summary>SharePoint backup.</summary>
        ShadowBackup,
        /// <summary>SharePoint restore.</summary>
        ShadowRestore,
        /// <summary>System State backup.</summary>
        SystemImageBackup,
        /// <summary>System State restore.</summary>
        SystemImageRestore,
        VmwareBackup,
        VmwareRestore,
        Office365Backup,
        Office365Restore
    }
}
