namespace BrimeRel.RemoteManage
{
    /// <summary>
    /// One entry of the backup-set statistics the web console keeps in server storage; only the
    /// item's path is read back.
    /// </summary>
    public class BackupsetStats
    {
        public string path { get; set; }
    }
}
