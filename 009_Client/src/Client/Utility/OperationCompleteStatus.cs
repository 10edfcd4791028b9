/*
 * Two sets of public flags that other code reads and writes. Every flag starts true.
 */
namespace Client.Utility
{
    /// <summary>
    /// One flag per kind of operation. Nothing in this class changes them.
    /// </summary>
    public class OperationCompleteStatus
    {
        public bool IsRenameComplete = true;
        public bool IsSearchComplete = true;
        public bool IsAuthlistComplete = true;
        public bool IsDeleteComplete = true;
        public bool IsMTOComplete = true;
        public bool IsGetFldSizeComplete = true;
        public bool IsVersionHistryComplete = true;
        public bool IsGetQuatoComplete = true;
        public bool IsBWTestComplete = true;
        public bool IsSyncComplete = true;
        public bool IsReindexingComplete = true;
        public bool IsSnapshotsComplete = true;
        public bool IsGetPropertiesComplete = true;
        public bool IsRestoreFileWriteComplete = true;
        public bool IsLocalBackupComplete = true;
    }
    /// <summary>
    /// Search and delete flags kept apart from the set above. These also start true.
    /// </summary>
    public class RSyncOperationCompleteStatus
    {
        public bool IsSearchStopped = true;
        public bool IsDeleteStopped = true;
    }
}
