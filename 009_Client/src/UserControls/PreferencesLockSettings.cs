namespace UserControls
{
    /// <summary>
    /// Which preferences the account administrator has locked, read from the remote manage lock
    /// string (one '0' or '1' per setting); a locked setting is shown but cannot be changed.
    /// </summary>
    public class PreferencesLockSettings
    {
        public bool IsCDPLocked { get; set; }
        public bool IsSchBkpFailureAlertLocked { get; set; }
        public bool IsPowerOffCheckLocked { get; set; }
        public bool IsWakeUpCheckLocked { get; set; }
        public bool IsWhereToSaveBeforeRestoreLocked { get; set; }
        public bool IsSoftwareUpdatesAlertLocked { get; set; }
        public bool IsAutoPauseCheckLocked { get; set; }
        public bool IsExcludeLocked { get; set; }
        public bool IsFailurePercLocked { get; set; }
        public bool IsIgnoreProtectionErrorsLocked { get; set; }
        public bool IsVerifyBkpSetLocked { get; set; }
        public bool IsMissingPercLocked { get; set; }
        public bool IsUpldMultiChunksLocked { get; set; }
        public bool IsOpenFileBkpLocked { get; set; }
    }
}
