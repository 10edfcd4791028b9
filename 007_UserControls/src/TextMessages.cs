/*
 * Holds two lookup tables that are built once, when the class is first used, and read through two
 * static methods. One table maps message numbers to texts and the other maps "Form.control" keys
 * to tool-tip texts. Both methods use TryGetValue and return string.Empty on a miss, so callers
 * never get null from them. A few texts carry format placeholders that the caller has to fill in.
 */
using System.Collections.Generic;

namespace UserControls
{
    /// <summary>
    /// Fixed English texts of the settings screens: numbered messages and the tool tips of the
    /// settings controls, keyed "Form.control". An unknown number or key gives an empty text.
    /// </summary>
    public static class TextMessages
    {
        /// <summary>
        /// Only message number 5 is stored. Every other number gives the empty text.
        /// </summary>
        private static readonly Dictionary<int, string> messages = new Dictionary<int, string>
        {
            { 5, "Unable to read the proxy settings of the browser. Enter the proxy server and port manually." }
        };

        /// <summary>
        /// The keys use the default string comparer, so lookups are case-sensitive:
        /// "Preferences.chkcdp" would not find "Preferences.chkCDP". The texts of pictFailPerc ({0}
        /// and {1}) and pictStartAutoBkp ({0}) come back unformatted, and the caller must pass them
        /// through string.Format.
        /// </summary>
        private static readonly Dictionary<string, string> toolTips = new Dictionary<string, string>
        {
            { "Preferences.CPUThrottle", "Limits the processor time the backup may use, so that other programs stay responsive." },
            { "Preferences.chk7DaysAlert", "Shows an alert when no backup has run for the last 7 days." },
            { "Preferences.chkAuthentication", "Sends the user name and password below to the proxy server." },
            { "Preferences.chkCDP", "Backs up changed files continuously, as soon as they are saved." },
            { "Preferences.chkProxyAuthenticate", "Select if the proxy server asks for a user name and password." },
            { "Preferences.chkVSSforOPenfiles", "Uses volume shadow copies to back up files that are open in other programs." },
            { "Preferences.chkbandwidth", "Limits the network bandwidth the backup may use." },
            { "Preferences.pictBkpLocation", "The folder where the local backup copy is kept." },
            { "Preferences.pictEnableAutoUpdate", "Installs new versions of the application automatically when they are released." },
            { "Preferences.pictExclHelp", "Files and folders in the exclude list are left out of every backup." },
            { "Preferences.pictFailPerc", "{0} reports a backup as failed when more than {1}% of its files could not be backed up." },
            { "Preferences.pictIgnoreErrorsHelp", "Files that cannot be read because access is denied are skipped without counting as failures." },
            { "Preferences.pictMapDriveHelp", "Lets you add files on mapped network drives to the backup set." },
            { "Preferences.pictMirrorRelative", "Mirror keeps the full path of each file; relative keeps the path below the backup set folder." },
            { "Preferences.pictMultiEngineHelp", "Uploads several files at the same time to finish the backup sooner." },
            { "Preferences.pictMultiProfileHelp", "Lets every user of this computer keep a separate backup profile." },
            { "Preferences.pictProxy", "Connects to the server through a proxy server." },
            { "Preferences.pictRestoreHelp", "The folder where restored files are saved when they are not put back to their original location." },
            { "Preferences.pictSleepModeHelp", "Keeps the computer from going to sleep while a backup is running." },
            { "Preferences.pictStartAutoBkp", "Starts a backup {0} minutes after a backup scheduled while the computer was off was missed." },
            { "Preferences.pictVSStemppath", "The folder where shadow copy data is kept while open files are backed up." },
            { "Preferences.pictVerifyBkpSet", "Checks each day that every file in the backup set still exists and alerts you about missing files." },
            { "Preferences.pictoptintwrkUpdate", "Lowers the network resources the backup uses, so that other programs keep their share of the connection." },
            { "Preferences.rbAuto", "Takes the proxy server and port from the browser settings." },
            { "Preferences.rbManual", "Enter the proxy server and port yourself." }
        };

        public static string ShowMessage(int messageNumber)
        {
            string message;
            // For example, ShowMessage(5) returns the proxy text, while ShowMessage(6) or a
            // negative number returns "".
            return messages.TryGetValue(messageNumber, out message) ? message : string.Empty;
        }

        public static string ToolTipMessage(string key)
        {
            string toolTip;
            // The null check must come first, because Dictionary.TryGetValue throws
            // ArgumentNullException on a null key. With it, a null key returns "" just like a key
            // that is not in the table.
            return key != null && toolTips.TryGetValue(key, out toolTip) ? toolTip : string.Empty;
        }
    }
}
