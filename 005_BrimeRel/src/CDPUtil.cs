/*
 * Watches the items of continuous-backup profiles and runs a backup of their changed files at a
 * fixed interval. Watcher events arrive on other threads and go through AddChange into
 * pendingChanges, a per-profile map keyed by path, which TakeChanges empties. pendingChanges and
 * the watcher list are guarded by lockobj. StartCDPBackup loops: it sleeps, takes each enabled
 * profile's changes and passes them to BackupChanges. Changes that cannot be backed up yet,
 * because another backup is running or the backup failed, are added back so the next pass retries
 * them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using IDComponent.AppResource;
using IDComponent.Scheduler;
using IDComponent.Utility;
using IDComponent.Utility.CDP;

namespace BrimeRel
{
    /// <summary>
    /// Continuous backup (CDP): watches the items of the profiles whose account has CDP on (see
    /// CDPBkpsetUtil) and, at the frequency set under CDPFREQ, backs up the files changed since
    /// the previous pass to the destination of the profile's default backup set.
    /// </summary>
    class CDPUtil
    {
        private string APPPATH = string.Empty;
        private string EXEPATH = string.Empty;
        private string IBCOMMON = string.Empty;
        private string ELMERAIDRIVE = string.Empty;
        private string IBWINIDRIVEINI = string.Empty;
        private Util objUtil;

        /// <summary>Seconds between two passes: 30 for "Real-time", otherwise the minutes of CDPFREQ.</summary>
        private int cdpIntervalSecs = 30;

        /// <summary>Per profile, the changes seen since the last pass, by full path.</summary>
        private Dictionary<string, Dictionary<string, CDPNotificationInfo>> pendingChanges = new Dictionary<string, Dictionary<string, CDPNotificationInfo>>(StringComparer.OrdinalIgnoreCase);
        private List<FileSystemWatcher> watchers = new List<FileSystemWatcher>();
        private object lockobj = new object();

        public CDPUtil(string localPath, string exePath)
        {
            APPPATH = localPath;
            EXEPATH = exePath;
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            objUtil = new Util(APPPATH, EXEPATH);
        }

        /// <summary>
        /// Reads the pass interval from CDPFREQ ("Real-time" or "10 Minutes", "30 Minutes", ...).
        /// </summary>
        public void InitializeCDPTimer()
        {
            string frequency = string.Empty;
            objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CDPFREQ", ref frequency);
            int minutes;
            // Only the first word counts: "10 Minutes" gives "10", so 600 seconds. "Real-time" or
            // an empty value fails to parse and falls back to 30 seconds, as does zero or a
            // negative number.
            if (int.TryParse(frequency.Trim().Split(' ')[0], out minutes) && minutes > 0)
            {
                cdpIntervalSecs = minutes * 60;
            }
            else
            {
                cdpIntervalSecs = 30;
            }
        }

        /// <summary>
        /// Starts watching every item continuous backup covers: a folder with its sub folders, a
        /// file through its folder.
        /// </summary>
        public void StartCDPWatcher()
        {
            // Disposing and clearing the old watchers first means calling this again rebuilds the
            // set rather than doubling the events for each item.
            lock (lockobj)
            {
                foreach (FileSystemWatcher watcher in watchers)
                {
                    watcher.Dispose();
                }
                watchers.Clear();
                foreach (KeyValuePair<string, List<string>> profileItems in CDPBkpsetUtil.Instance.CDPItems)
                {
                    foreach (string item in profileItems.Value)
                    {
                        // Declared inside the loop, so each watcher's handlers capture their own
                        // profile.
                        string profile = profileItems.Key;
                        bool isFolder = Directory.Exists(item);
                        // A file is watched through its parent folder: "C:\Docs\a.txt" gives a
                        // watcher on C:\Docs with filter "a.txt" and no sub folders. An item that
                        // no longer exists is treated as a file, and it is skipped if its folder
                        // is gone too.
                        string folder = isFolder ? item : Path.GetDirectoryName(item);
                        if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                        {
                            continue;
                        }
                        try
                        {
                            FileSystemWatcher watcher = new FileSystemWatcher(folder);
                            watcher.IncludeSubdirectories = isFolder;
                            if (!isFolder)
                            {
                                watcher.Filter = Path.GetFileName(item);
                            }
                            watcher.Created += (sender, e) => AddChange(profile, e.FullPath, CDPChangeType.Added);
                            watcher.Changed += (sender, e) => AddChange(profile, e.FullPath, CDPChangeType.Modified);
                            watcher.Deleted += (sender, e) => AddChange(profile, e.FullPath, CDPChangeType.Removed);
                            // A rename yields two entries: the old path as OldName, which
                            // BackupChanges never backs up, and the new path as NewName, which it
                            // does.
                            watcher.Renamed += (sender, e) =>
                            {
                                AddChange(profile, e.OldFullPath, CDPChangeType.OldName);
                                AddChange(profile, e.FullPath, CDPChangeType.NewName);
                            };
                            // Events are raised only from here on, after every handler is
                            // attached.
                            watcher.EnableRaisingEvents = true;
                            watchers.Add(watcher);
                        }
                        catch (Exception ex)
                        {
                            objUtil.Write_Trace("CDPUtil.StartCDPWatcher: " + item + " " + ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs a pass every interval while the service runs: for each profile with changes, the
        /// changed files still present are backed up, unless continuous backup is switched off
        /// for the profile (CDPCHECKED not "1" in its section) or another backup of the account is running.
        /// </summary>
        public void StartCDPBackup(string guid, SchBackup objSch)
        {
            try
            {
                // guid is not changed inside the loop, so with "brimerel" in any case the loop
                // runs until an exception ends it, and that exception is traced. Any other value
                // returns at once.
                while (guid.ToLowerInvariant() == "brimerel")
                {
                    // The sleep comes before the work, so the first pass runs one interval after
                    // start. cdpIntervalSecs is read on every pass, so a later InitializeCDPTimer
                    // call takes effect at the next sleep.
                    Thread.Sleep(cdpIntervalSecs * 1000);
                    Dictionary<string, string> loggedInUsers = objUtil.GetLoggedInProfileUsers();
                    foreach (string profile in loggedInUsers.Keys)
                    {
                        string enabled = string.Empty;
                        new Util(APPPATH, EXEPATH, profile).ReadUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CDPCHECKED", ref enabled);
                        // A profile with CDP switched off keeps its pending changes, since they
                        // are taken only after this check.
                        if (enabled != "1")
                        {
                            continue;
                        }
                        List<CDPNotificationInfo> changes = TakeChanges(profile);
                        if (changes.Count > 0)
                        {
                            // Another backup of the account is running, so the taken changes are
                            // put back for the next pass.
                            if (Util.IsBackupRunning(loggedInUsers[profile]))
                            {
                                changes.ForEach(change => AddChange(profile, change.FileName, change.Action));
                                continue;
                            }
                            BackupChanges(profile, loggedInUsers[profile], changes, objSch);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in StartCDPBackup->" + ex.ToString());
            }
        }

        /// <summary>
        /// Keyed by path without regard to case, so a later event for a path replaces the earlier
        /// one: Added then Modified on one file leaves only Modified. Called from watcher threads
        /// as well as the backup loop, hence the lock.
        /// </summary>
        private void AddChange(string profile, string path, CDPChangeType action)
        {
            lock (lockobj)
            {
                if (!pendingChanges.ContainsKey(profile))
                {
                    pendingChanges[profile] = new Dictionary<string, CDPNotificationInfo>(StringComparer.OrdinalIgnoreCase);
                }
                pendingChanges[profile][path] = new CDPNotificationInfo() { FileName = path, Action = action };
            }
        }

        /// <summary>
        /// Returns the profile's changes and removes them in one locked step, so events arriving
        /// afterwards start a fresh entry. Yields an empty list when the profile has none.
        /// </summary>
        private List<CDPNotificationInfo> TakeChanges(string profile)
        {
            lock (lockobj)
            {
                List<CDPNotificationInfo> changes = new List<CDPNotificationInfo>();
                if (pendingChanges.ContainsKey(profile))
                {
                    changes.AddRange(pendingChanges[profile].Values);
                    pendingChanges.Remove(profile);
                }
                return changes;
            }
        }

        /// <summary>
        /// Backs up the changed files of one profile through the engine. The changes are listed in
        /// IBCOMMON\user\CDPChanges.txt ("path>>action" a line); BACKUPTYPE reads CDP_UNDERWAY
        /// while the pass runs.
        /// </summary>
        private void BackupChanges(string profile, string username, List<CDPNotificationInfo> changes, SchBackup objSch)
        {
            string userFolder = APPPATH + IBCOMMON + "\\" + username + "\\";
            try
            {
                // Keeps Added, Modified and NewName entries whose path is still an existing file.
                // Folders fail File.Exists and are left out.
                List<string> files = changes.Where(change => change.Action != CDPChangeType.Removed && change.Action != CDPChangeType.OldName && File.Exists(change.FileName))
                                            .Select(change => change.FileName).ToList();
                // The change list, removals included, is written before the empty check, so it is
                // refreshed even when nothing is backed up.
                objUtil.WriteFile(userFolder, "CDPChanges.txt", string.Join(Environment.NewLine, changes.Select(change => change.ToString()).ToArray()), Encoding.Unicode);
                if (files.Count == 0)
                {
                    return;
                }

                string encryption = string.Empty;
                // The computed destination is the fallback when no schedule entry below supplies
                // one.
                string destination = objUtil.BuildBackupDestination(username, false, ref encryption, objUtil.GetCompName(username), string.Empty);
                GlobalType.Scheduledval defaultSch = new GlobalType.Scheduledval();
                int backupOnLogin = 0;
                objSch.LoadSchData(ref defaultSch, false, false, false, ref backupOnLogin);
                foreach (GlobalType.Scheduledval sch in objSch.m_schlist)
                {
                    // An entry counts only if its user and profile match, its set name starts with
                    // "Default BackupSet", and its destination is neither empty nor "/". When
                    // several match, the last one wins.
                    if (string.Equals(sch.username, username, StringComparison.OrdinalIgnoreCase) && string.Equals(sch.ProfileUser, profile, StringComparison.OrdinalIgnoreCase)
                        && sch.BackupsetName.StartsWith("Default BackupSet", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(sch.destination) && sch.destination != "/")
                    {
                        destination = sch.destination;
                    }
                }

                string password = string.Empty, pvtKey = string.Empty, errors = string.Empty;
                objUtil.ReadEvsEncPswdPvtKey(username, false, ref password, ref pvtKey);
                string listFile = userFolder + "CDPBackupList.txt";
                // The list file the engine reads is UTF-8 without a byte order mark.
                File.WriteAllLines(listFile, files.ToArray(), new UTF8Encoding(false));

                objUtil.WriteUserServerProfile("BACKUPTYPE", "CDP_UNDERWAY", username);
                objUtil.Write_Trace("[CDP]: backing up " + files.Count + " changed file(s) of " + profile);
                IDComponent.BackupRestore.Backup backup = new IDComponent.BackupRestore.Backup();
                if (!backup.StartBackup(APPPATH, EXEPATH, username, password, pvtKey, listFile, destination, objUtil.GetDeviceInfo(username).DeviceID, objUtil.GetProxyStatus(), ref errors))
                {
                    objUtil.Write_Trace("[CDP]: backup of " + profile + " failed: " + errors);
                    // On failure every file is queued again as Modified, so the next pass retries
                    // it.
                    files.ForEach(file => AddChange(profile, file, CDPChangeType.Modified));
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("CDPUtil.BackupChanges: " + ex.Message);
            }
            finally
            {
                // Runs on every exit from the try, including the early return when no files
                // remain, so BACKUPTYPE is cleared even where it was never set.
                objUtil.WriteUserServerProfile("BACKUPTYPE", string.Empty, username);
            }
        }
    }
}
