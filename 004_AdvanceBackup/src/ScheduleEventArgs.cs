using System;

namespace AdvanceBackup
{
    /// <summary>
    /// A backup set was saved and is to be scheduled: its name (with a "[Local]" or "[Both]" suffix
    /// for local and both-ways sets) and whether it backs up locally.
    /// </summary>
    public class ScheduleEventArgs : EventArgs
    {
        public string BackupSet { get; set; }

        public bool IsLocalBackup { get; set; }
    }
}
