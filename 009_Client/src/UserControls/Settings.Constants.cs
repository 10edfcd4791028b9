namespace UserControls
{
    /// <summary>
    /// The part of the settings page the other files read but none declares: the INI key and
    /// value constants, the app data path, the encryption and mirror state and the exclude
    /// list change event's delegate.
    /// </summary>
    public partial class Settings
    {
        /// <summary>
        /// Raised after a save that changed the exclude list; the flag tells whether a scan was
        /// running at the time.
        /// </summary>
        public delegate void ExcludeListChangedDelegate(bool isBackupRunning);

        #region INI keys and sections
        private const string CDPCHECKED = "CDPCHECKED";
        private const string CDPFREQ = "CDPFREQ";
        private const string USEVSS = "USEVSS";
        private const string SHUTDOWN = "SHUTDOWN";
        private const string RESTORELOC = "RESTORELOC";
        private const string SLEEPMODE = "SLEEPMODE";
        private const string IGNOREPROTECTIONERRORS = "IGNOREPROTECTIONERRORS";
        private const string MULTIENGINE = "MULTIENGINE";
        private const string ISNETWORKRESOURCEOPTIMISED = "ISNETWORKRESOURCEOPTIMISED";
        private const string BANDWIDTH = "BANDWIDTH";
        private const string BANDWIDTHPAUSE = "BANDWIDTHPAUSE";
        private const string AUTOPAUSECHECK = "AUTOPAUSECHECK";
        private const string PCNOTINUSE = "PCNOTINUSE";
        private const string CPUTHROTTLE = "CPUTHROTTLE";
        private const string ENCON = "ENCON";
        private const string MIRROR = "MIRROR";
        private const string ENCKEY = "ENCKEY";
        private const string CONFIRMENCKEY = "CONFIRMENCKEY";
        private const string MPCNAME = "MPCNAME";

        /// <summary>
        /// INI section that holds the auto-pause levels (BANDWIDTHPAUSE, PCNOTINUSE).
        /// </summary>
        private const string AUTOPAUSE = "AUTOPAUSE";
        #endregion

        #region Values
        private const int ZERO = 0;
        private const int ONE = 1;
        private const string ZEROCHAR = "0";
        private const string ONECHAR = "1";
        private const string TWENTYFIVE = "25";
        private const string HUNDRED = "100";
        private const string PERCENTCHAR = "%";
        #endregion

        /// <summary>
        /// Whether the encryption and mirror settings take part in the change check; set by
        /// UpdateEncryptionSettings.
        /// </summary>
        private bool isEncryptionEnabled = false;

        /// <summary>
        /// The mirror/relative path choice last picked in its combo box.
        /// </summary>
        private string cmbMirrorRelativeText = string.Empty;

        /// <summary>
        /// The application data folder the INI files and the user folders sit under.
        /// </summary>
        private string sAppPath
        {
            get
            {
                return GlobalOp.sAppPath;
            }
        }
    }
}
