namespace IDComponent.BackupRestore
{
    /// <summary>
    /// One bucket (backup location of a device) of an account, as the server lists it.
    /// </summary>
    public class BucketInfo
    {
        public string DeviceId { get; set; }
        public string NickName { get; set; }
        public string ServerRoot { get; set; }
        public string OS { get; set; }
        public string Location { get; set; }
        public string UID { get; set; }
        public string IPAddress { get; set; }
        public string CreationTime { get; set; }
    }
}
