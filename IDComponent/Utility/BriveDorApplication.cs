namespace IDComponent.Utility
{
    /// <summary>
    /// The application ids ("Id" of the resource data, 1 to 4) the programs compare their
    /// IDRIVEAPPLICATION value with, under the names each program uses for them. Constants, so
    /// they compare with an int directly or through a cast.
    /// </summary>
    public static class BriveDorApplication
    {
        // Names of the main program.
        public const int BRIVEDOR = 1;
        public const int HOME = 2;
        public const int BACKUP = 3;
        public const int PROMAX = 4;

        // Names of the tray.
        public const int BriveDor_Win = 1;
        public const int BriveDor_MAC = 2;
        public const int ElmeRa_MAC = 3;
        public const int ElmeRa_Win = 4;
    }
}
