namespace AdvanceBackup
{
    /// <summary>
    /// Where the signed-in user's data and the application live, handed by the Client to the Server
    /// tab and from there to each control.
    /// </summary>
    public class AppDetails
    {
        /// <summary>The local data folder (the one holding IBCOMMON).</summary>
        public string AppDataPath { get; set; }

        /// <summary>The folder of the application's programs.</summary>
        public string ExePath { get; set; }

        /// <summary>The signed-in user; backup sets are kept per user.</summary>
        public string UserName { get; set; }
    }
}
