namespace BackupTray
{
    /// <summary>
    /// The tab index handed to Preferences.OpenSelectedTab: the settings tab for a logged-in user,
    /// the sign-in tab otherwise.
    /// </summary>
    public static class Tabs
    {
        public const int Settings = 0;
        public const int SignIn = 2;
    }
}
