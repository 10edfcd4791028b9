namespace BackupTray
{
    /// <summary>
    /// Which progress panels the progress window and the desktop notice show: the backup panel,
    /// the sync panel, or both.
    /// </summary>
    public enum ProgressType
    {
        BriveDor,
        Sync,
        BriveDorSync
    }
}
