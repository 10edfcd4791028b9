namespace BrimeRel
{
    /// <summary>
    /// Key names of the values the service keeps in a user's server profile.
    /// </summary>
    static class BriveDorKeys
    {
        /// <summary>
        /// Last file index number the dedup server reported for the user.
        /// </summary>
        public const string FileIndexNumber = "FileIndexNumber";

        /// <summary>
        /// Time the dedup server last recreated the user's database file.
        /// </summary>
        public const string LastServerDBFileCreationTime = "LastServerDBFileCreationTime";
    }
}
