namespace IDComponent.Utility
{
    /// <summary>
    /// The backup set a screen is about to change and whether a backup of it runs: the caller
    /// fills in the set type, the user and the client's online-backup flag, then asks
    /// IsBackupGoingOn.
    /// </summary>
    public class CurrentBackupInformation
    {
        private static readonly CurrentBackupInformation m_Instance = new CurrentBackupInformation();

        public static CurrentBackupInformation Instance
        {
            get { return m_Instance; }
        }

        public BackupSetType BackupsetType { get; set; }

        public string UserName { get; set; }

        public bool IsOnlineBackupIsRunning { get; set; }

        /// <summary>
        /// True while the client runs an online backup of an online set, or an interactive backup
        /// of the user runs.
        /// </summary>
        public bool IsBackupGoingOn()
        {
            if (BackupsetType == BackupSetType.Online && IsOnlineBackupIsRunning)
            {
                return true;
            }
            return !string.IsNullOrEmpty(UserName) && Util.IsBackupRunning(UserName);
        }
    }
}
