namespace IDComponent.MFTEnumeration
{
    using System.Collections.Generic;

    /// <summary>A request to (re)count the files and sizes of the items of a backup set.</summary>
    public class FileEnumRequest : EnumReqeuestData
    {
        public FileEnumRequest(string sBackupSetName, string sUserName, string sProfileName, bool bIsLocalBackup, BackupSetChangeType changeType, List<string> lstChangedItems, bool bFullScan, EnumRequestSource requestSource)
        {
            BackupSetName = sBackupSetName;
            UserName = sUserName;
            ProfileName = sProfileName;
            ChangeType = changeType;
            ChangedItems = lstChangedItems ?? new List<string>();
            FullScan = bFullScan;
        }

        public BackupSetChangeType ChangeType { get; private set; }
        /// <summary>Items added or removed; empty for the whole set.</summary>
        public List<string> ChangedItems { get; private set; }
        public bool FullScan { get; private set; }
    }
}
