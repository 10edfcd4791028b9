namespace IDComponent.MFTEnumeration
{
    /// <summary>What changed in a backup set, for its re-enumeration.</summary>
    public enum BackupSetChangeType
    {
        Undefined,
        Default,
        Add,
        Insert,
        Paste,
        Assign,
        Remove,
        MODIFIED,
        ContentChanged,
        NewBackupset,
        RefreshBoth,
        AdoptedComputer
    }

    /// <summary>Who asked for an enumeration.</summary>
    public enum EnumRequestSource
    {
        DEFAULT,
        CLIENT,
        FromBackupUi,
        BACKUPSET_FIRST,
        ONLINE_WITHOUT_SCHEDULER,
        ONLINE_INTERNAL_RETRY,
        REMOTEMANAGE,
        RemoteManage
    }
}
