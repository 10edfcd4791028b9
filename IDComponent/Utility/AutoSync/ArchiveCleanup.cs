/*
 * Runs the automatic archive cleanup for signed-in accounts when the service calls it.
 * AutoArchiveCleanup walks the logged-in profiles, and CleanupIfDue checks each account's INI
 * settings to see whether a run is due. For a due run, it gathers the items of the account's
 * default backup sets into a file under the user's IDTEMP folder. It then has EVSOperations
 * execute an "archive cleanup" on that list. LastAutoSync is stamped only when the engine reports
 * success.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using IDComponent.BackupRestore;

namespace IDComponent.Utility.AutoSync
{
    /// <summary>
    /// Automatic archive cleanup, as the web console sets it in the account INI: AUTOSYNC "1"
    /// turns it on and AutoSyncDays gives the days between two runs. A run has the engine remove
    /// from the backup what is no longer on this computer under the items of the account's
    /// default backup sets.
    /// </summary>
    public class ArchiveCleanup
    {
        /// <summary>
        /// Interval used when AutoSyncDays is missing, not a number, or zero or less.
        /// </summary>
        private const int DefaultDays = 30;
        private readonly string m_AppPath;
        private readonly string m_ExePath;
        private readonly Util m_Util;

        public ArchiveCleanup(string sAppPath, string sExePath, string sAppId)
        {
            m_AppPath = sAppPath;
            m_ExePath = sExePath;
            m_Util = new Util(sAppPath, sExePath);
        }

        /// <summary>Cleans up every signed-in account whose cleanup is on and due; for the service only.</summary>
        public void AutoArchiveCleanup(string sGuid)
        {
            // Any argument other than this value, compared without regard to case, makes the call
            // do nothing.
            if (!string.Equals(sGuid, "BrimeRel", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            foreach (KeyValuePair<string, string> profile in m_Util.GetLoggedInProfileUsers())
            {
                // Each account gets its own try, so an exception for one profile is traced and the
                // remaining profiles are still checked.
                try
                {
                    CleanupIfDue(profile.Key, profile.Value);
                }
                catch (Exception ex)
                {
                    m_Util.Write_Trace("AutoArchiveCleanup: " + profile.Value + " " + ex.Message);
                }
            }
        }

        private void CleanupIfDue(string sProfileName, string sUserName)
        {
            string userFolder = m_AppPath + Util.IBCOMMON + "\\" + sUserName + "\\";
            string enabled = string.Empty, days = string.Empty, lastRun = string.Empty;
            m_Util.ReadUserProfile(userFolder, Util.IBWINSERVERINI, Util.ELMERAIDRIVE, "AUTOSYNC", ref enabled);
            m_Util.ReadUserProfile(userFolder, Util.IBWINSERVERINI, Util.ELMERAIDRIVE, "AutoSyncDays", ref days);
            m_Util.ReadUserProfile(userFolder, Util.IBWINSERVERINI, Util.ELMERAIDRIVE, "LastAutoSync", ref lastRun);
            int nDays;
            // For example, AutoSyncDays "0" or "abc" both become 30 days.
            if (!int.TryParse(days, out nDays) || nDays <= 0)
            {
                nDays = DefaultDays;
            }
            DateTime last;
            // A missing or malformed LastAutoSync fails TryParseExact, so an enabled account runs
            // right away. Otherwise, with AutoSyncDays 30, a run stamped ten days ago is skipped,
            // and one stamped 30 or more days ago runs. The stamp has no time of day, so the run
            // is due from midnight of the thirtieth day.
            if (enabled.Trim() != "1" || (DateTime.TryParseExact(lastRun, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out last) && DateTime.Now < last.AddDays(nDays)))
            {
                return;
            }

            List<string> items = new List<string>();
            List<string> backupSets = new List<string>();
            m_Util.ReadXMLBackupsetWithProfile(sUserName, ref backupSets, (int)BackupSetType.Default, sProfileName);
            foreach (string backupSet in backupSets)
            {
                m_Util.ReadBackupSetContent(backupSet, sUserName, ref items);
            }
            // Returning here leaves LastAutoSync unchanged, so the account is checked again on the
            // next call.
            if (items.Count == 0)
            {
                return;
            }

            string localTemp = Util.CurrentUser(m_AppPath) + "\\IDTEMP";
            Directory.CreateDirectory(Path.Combine(m_AppPath, localTemp));
            // The list goes into the user's IDTEMP folder under the application path as UTF-8
            // without a byte-order mark. sLocalTemp and sFilesFrom below name this same folder and
            // file for the engine.
            File.WriteAllLines(Path.Combine(Path.Combine(m_AppPath, localTemp), "AutoArchiveCleanupFile.txt"), items.ToArray(), new UTF8Encoding(false));

            EVSAPIParameters parameters = new EVSAPIParameters();
            m_Util.ReadEvsEncPswdPvtKey(sUserName, false, ref parameters.sPassword, ref parameters.sPvtKey);
            parameters.Globals = new EVSGlobals();
            parameters.Globals.DeviceId = m_Util.GetDeviceInfo(sUserName).DeviceID;
            parameters.OperationTypes = new GlobalType.OperationTypes();
            parameters.sUsername = sUserName;
            parameters.sOpType = "archive cleanup";
            parameters.sLocalTemp = localTemp;
            parameters.sFilesFrom = "AutoArchiveCleanupFile.txt";
            parameters.sArgsFile = "AutoArchiveCleanup_Args.txt";
            parameters.sOutputFile = "OutputFile_AutoArchiveCleanup.txt";
            parameters.sErrorFile = "ErrorFile_AutoArchiveCleanup.txt";
            parameters.sTerminateFile = "delete_term_" + sProfileName + ".txt";
            parameters.bProxy = m_Util.GetProxyStatus();
            parameters.sProfileUser = sProfileName;
            // An account with no stored private key gets this fixed value in its place.
            if (string.IsNullOrEmpty(parameters.sPvtKey))
            {
                parameters.sPvtKey = "DEFAULTACCOUNT";
            }

            EVSOperations engine = new EVSOperations(m_AppPath, m_ExePath, false);
            // LastAutoSync is written in the same invariant yyyy-MM-dd form that TryParseExact
            // reads above. Because it is written only on success, a failed run is tried again on
            // the next call.
            if (engine.EVS_API_EXECUTE(parameters, null))
            {
                m_Util.WriteUserProfile(userFolder, Util.IBWINSERVERINI, Util.ELMERAIDRIVE, "LastAutoSync", DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            }
            else
            {
                m_Util.Write_Trace("AutoArchiveCleanup of " + sUserName + " failed: " + parameters.sErrors);
            }
        }
    }
}
