namespace IDComponent.Scheduler
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using IDComponent.AppResource;
    using IDComponent.BackupRestore;
    using IDComponent.TCP;
    using IDComponent.Utility;

    /// <summary>
    /// Keeps the schedule file (see <see cref="SchUtil"/>) and runs the scheduled backups that
    /// are due. A schedule is due when its next time (nxttrftime) has come; an Immediate one at
    /// once. A missed run, more than <see cref="MissedWindow"/> late, is only run when the
    /// MISSEDBACKUP setting is not "0"; otherwise it is moved to its next time. A run is not
    /// started past the schedule's cut-off time of that day. After a run the schedule moves to
    /// its next time after now; an Immediate schedule is removed. Nothing starts while the
    /// profile's PAUSEBACKUP_SCH or DisableAllSchdulers is "1" (the tray's Scheduler menu); "3" in
    /// the schedule terminate file (scheduletermfile) stops the running backup; a pause holds it
    /// until resumed. Start, progress and end go to the programs as for the client's own backups.
    /// </summary>
    public class SchBackup
    {
        /// <summary>Handler of <see cref="ScheduleListUpdated"/>.</summary>
        public delegate void ScheduleListUpdatedHandler(List<GlobalType.Scheduledval> schlist);

        /// <summary>Raised with the new list after a schedule was written.</summary>
        public event ScheduleListUpdatedHandler ScheduleListUpdated;

        /// <summary>How late a run may start before it counts as missed.</summary>
        public static readonly TimeSpan MissedWindow = TimeSpan.FromMinutes(10);

        private const string WEBMANAGEINI = "remotemanage.ini";

        private readonly string m_AppPath;
        private readonly string m_ExePath;
        private readonly Util m_Util;

        /// <summary>The schedules as last read or written.</summary>
        public List<GlobalType.Scheduledval> m_schlist;

        /// <summary>Reads the file and computes times.</summary>
        public SchUtil m_SchPresenter;

        /// <summary>Name of the default backup set the default schedule belongs to.</summary>
        public string BackupsetName = "Default BackupSet";

        /// <summary>While set, the default schedule is written for the backup-now set of the context menu.</summary>
        public bool IsContextMenuBkpset;

        public SchBackup(string sAppPath, string sExePath)
        {
            m_AppPath = sAppPath ?? string.Empty;
            m_ExePath = sExePath ?? string.Empty;
            m_Util = new Util(m_AppPath, m_ExePath);
            m_SchPresenter = new Scheduler(m_AppPath);
            m_schlist = new List<GlobalType.Scheduledval>();
        }

        public SchBackup(string sAppPath, string sExePath, ref List<GlobalType.Scheduledval> schlist)
            : this(sAppPath, sExePath)
        {
            if (schlist != null)
            {
                m_schlist = schlist;
            }
        }

        private string IBCOMMON
        {
            get { return Util.IBCOMMON; }
        }

        /// <summary>
        /// Reads every schedule into m_schlist; <paramref name="sch"/> gets the default backup set's
        /// schedule of the current profile and <paramref name="nBackupOnLogin"/> the backup-on-login
        /// mode (setting BACKUPONLOGIN).
        /// </summary>
        public void LoadSchData(ref GlobalType.Scheduledval sch, bool bAllUsers, bool bCreateDefault, bool bDisplay, ref int nBackupOnLogin)
        {
            ReadList();
            string defaultSet = BackupsetName + "_" + Util.CurrentUser(m_AppPath);
            foreach (GlobalType.Scheduledval item in m_schlist)
            {
                if (string.Equals(item.BackupsetName, defaultSet, StringComparison.OrdinalIgnoreCase))
                {
                    sch = item;
                    break;
                }
            }
            string mode = string.Empty;
            m_Util.ReadUserProfile(m_AppPath + IBCOMMON + "\\", Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "BACKUPONLOGIN", ref mode);
            int.TryParse(mode, out nBackupOnLogin);
        }

        /// <summary>Rereads the schedules and moves Immediate jobs, which start on the next pass, to now.</summary>
        public void CreateTimerObject()
        {
            ReadList();
            for (int i = 0; i < m_schlist.Count; i++)
            {
                GlobalType.Scheduledval sch = m_schlist[i];
                DateTime time;
                if (string.Equals(sch.ScheduledForDay, "Immediate", StringComparison.OrdinalIgnoreCase) && !SchUtil.TryParseTime(sch.Nexttransfer, out time))
                {
                    sch.Nexttransfer = DateTime.Now.ToString(SchUtil.TimeFormat, CultureInfo.InvariantCulture);
                    m_schlist[i] = sch;
                    Save();
                }
            }
        }

        /// <summary>True when the schedule should start at <paramref name="now"/>.</summary>
        public bool IsDue(GlobalType.Scheduledval sch, DateTime now, bool bRunMissed)
        {
            if (string.Equals(sch.ScheduledForDay, "Immediate", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            DateTime next;
            if (!SchUtil.TryParseTime(sch.Nexttransfer, out next) || next > now)
            {
                return false;
            }
            if (!bRunMissed && now - next > MissedWindow)
            {
                return false;
            }
            DateTime cutoff;
            if (!string.IsNullOrEmpty(sch.CuttOffTime) && DateTime.TryParse(sch.CuttOffTime, out cutoff))
            {
                DateTime cutoffToday = next.Date.Add(cutoff.TimeOfDay);
                if (cutoffToday <= next)
                {
                    cutoffToday = cutoffToday.AddDays(1);
                }
                if (now >= cutoffToday)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs every due schedule of the profile, one after the other, and moves each to its next
        /// time. Returns the number of backups started.
        /// </summary>
        public int ExecuteSchBackup(string sCaller, string sProfileName, string sOperation, int nPercent, bool bForce)
        {
            ReadList();
            string missed = string.Empty;
            m_Util.ReadUserProfile(m_AppPath + IBCOMMON + "\\", Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "MISSEDBACKUP", ref missed);
            if (ProfileSetting(sProfileName, "PAUSEBACKUP_SCH") == "1" || ProfileSetting(sProfileName, "DisableAllSchdulers") == "1")
            {
                return 0;
            }
            bool runMissed = missed != "0";
            int started = 0;
            foreach (GlobalType.Scheduledval item in m_schlist.ToList())
            {
                if (!string.IsNullOrEmpty(item.ProfileUser) && !string.Equals(item.ProfileUser, sProfileName, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                DateTime now = DateTime.Now;
                DateTime next;
                if (!SchUtil.TryParseTime(item.Nexttransfer, out next) && !string.Equals(item.ScheduledForDay, "Immediate", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                bool due = bForce || IsDue(item, now, runMissed);
                if (due)
                {
                    SetCurrentRecord(item.recordno);
                    try
                    {
                        m_Util.Write_Trace("[Schedule Backup]: " + sCaller + " starts " + item.BackupsetName + " of " + item.username);
                        RunEngineBackup(item, sProfileName);
                        started++;
                    }
                    finally
                    {
                        SetCurrentRecord(string.Empty);
                    }
                }
                else if (next > now)
                {
                    continue;
                }
                MoveToNextRun(item);
            }
            return started;
        }

        /// <summary>Adds or replaces the schedule with the record number of <paramref name="sch"/>.</summary>
        public bool WriteSchData(GlobalType.Scheduledval sch, string sUsername, bool bNoSchedule = false, bool bFromRemote = false, bool bSilent = false)
        {
            try
            {
                ReadList();
                if (string.IsNullOrEmpty(sch.username))
                {
                    sch.username = sUsername;
                }
                if (string.IsNullOrEmpty(sch.recordno))
                {
                    sch.recordno = m_SchPresenter.GetNewSchRecordNo(IBCOMMON).ToString();
                }
                if (string.IsNullOrEmpty(sch.ProfileUser))
                {
                    sch.ProfileUser = Util.CurrentUser(m_AppPath);
                }
                int index = m_schlist.FindIndex(s => s.recordno == sch.recordno);
                if (index >= 0)
                {
                    m_schlist[index] = sch;
                }
                else
                {
                    m_schlist.Add(sch);
                }
                Save();
                if (!bFromRemote)
                {
                    WriteWebMgmtSchINI("1", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                if (ScheduleListUpdated != null)
                {
                    ScheduleListUpdated(m_schlist);
                }
                return true;
            }
            catch (Exception ex)
            {
                m_Util.Write_Trace("WriteSchData: " + ex.Message);
                return false;
            }
        }

        /// <summary>Removes the schedule with the record number of <paramref name="sch"/>.</summary>
        public void DeleteRecord(GlobalType.Scheduledval sch)
        {
            DeleteRecordbyNo(sch.recordno);
        }

        /// <summary>Removes the schedule with that record number.</summary>
        public void DeleteRecordbyNo(string sRecordNo)
        {
            ReadList();
            if (m_schlist.RemoveAll(s => s.recordno == sRecordNo) > 0)
            {
                Save();
            }
        }

        /// <summary>True when the profile's schedules belong to <paramref name="sUsername"/> and to another user.</summary>
        public bool IsMultiUserforProfile(string sUsername, string sProfileName)
        {
            ReadList();
            List<string> users = m_schlist.Where(s => string.Equals(s.ProfileUser, sProfileName, StringComparison.OrdinalIgnoreCase))
                .Select(s => (s.username ?? string.Empty).ToLowerInvariant()).Distinct().ToList();
            return users.Contains((sUsername ?? string.Empty).ToLowerInvariant()) && users.Count > 1;
        }

        /// <summary>Removes the schedules of <paramref name="sUsername"/> in the profile.</summary>
        public void DeletePrevUserRecord(string sUsername, string sProfileName)
        {
            ReadList();
            if (m_schlist.RemoveAll(s => string.Equals(s.username, sUsername, StringComparison.OrdinalIgnoreCase)
                && string.Equals(s.ProfileUser, sProfileName, StringComparison.OrdinalIgnoreCase)) > 0)
            {
                Save();
            }
        }

        /// <summary>
        /// Writes the schedule of the default backup set (the backup-now set while
        /// IsContextMenuBkpset is set) from the settings Frequency, NTT (next time) and Cutoff.
        /// </summary>
        public bool WriteDefaultBkupSch(string sUsername)
        {
            string frequency = string.Empty, next = string.Empty, cutoff = string.Empty;
            string folder = m_AppPath + IBCOMMON + "\\";
            m_Util.ReadUserProfile(folder, Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "Frequency", ref frequency);
            m_Util.ReadUserProfile(folder, Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "NTT", ref next);
            m_Util.ReadUserProfile(folder, Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "Cutoff", ref cutoff);
            DateTime nextTime;
            if (string.IsNullOrEmpty(frequency) || !SchUtil.TryParseTime(next, out nextTime))
            {
                return false;
            }
            string setName = IsContextMenuBkpset ? "BackupNowSet_" + Util.CurrentUser(m_AppPath) : BackupsetName;
            ReadList();
            GlobalType.Scheduledval sch = m_schlist.FirstOrDefault(s => string.Equals(s.BackupsetName, setName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(s.username, sUsername, StringComparison.OrdinalIgnoreCase)) ?? new GlobalType.Scheduledval();
            sch.BackupsetName = setName;
            sch.username = sUsername;
            sch.ScheduledForDay = frequency;
            sch.Nexttransfer = nextTime.ToString(SchUtil.TimeFormat, CultureInfo.InvariantCulture);
            sch.Actualtransfer = DateTime.Now.ToString(SchUtil.TimeFormat, CultureInfo.InvariantCulture);
            sch.CuttOffTime = cutoff;
            sch.Mirroring = string.IsNullOrEmpty(sch.Mirroring) ? "1" : sch.Mirroring;
            return WriteSchData(sch, sUsername);
        }

        /// <summary>Puts the default backup set's schedule into the settings Frequency, NTT and Cutoff.</summary>
        public void LoadDefaultSchData(string sUsername)
        {
            ReadList();
            GlobalType.Scheduledval sch = m_schlist.FirstOrDefault(s => string.Equals(s.BackupsetName, BackupsetName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(s.username, sUsername, StringComparison.OrdinalIgnoreCase)) ?? new GlobalType.Scheduledval();
            string folder = m_AppPath + IBCOMMON + "\\";
            m_Util.WriteUserProfile(folder, Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "Frequency", sch.ScheduledForDay ?? string.Empty);
            m_Util.WriteUserProfile(folder, Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "NTT", sch.Nexttransfer ?? string.Empty);
            m_Util.WriteUserProfile(folder, Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "Cutoff", sch.CuttOffTime ?? string.Empty);
        }

        /// <summary>
        /// Marks the schedules of the current profile for upload to web management ("schdata") and
        /// keeps the given web values (freq, nxttrftime, cutoff, email, desknoti, misssch) that are set.
        /// </summary>
        public void WriteWebMgmtSchINI(string sSchData, string sFreq, string sNextTime, string sCutoff, string sEmail, string sDeskNotify, string sMissedSch)
        {
            string folder = m_AppPath + IBCOMMON + "\\" + Util.CurrentUser(m_AppPath) + "\\";
            m_Util.WriteUserProfile(folder, WEBMANAGEINI, Util.ELMERAIDRIVE, "schdata", sSchData);
            string[] keys = { "freq", "nxttrftime", "cutoff", "email", "desknoti", "misssch" };
            string[] values = { sFreq, sNextTime, sCutoff, sEmail, sDeskNotify, sMissedSch };
            for (int i = 0; i < keys.Length; i++)
            {
                if (!string.IsNullOrEmpty(values[i]))
                {
                    m_Util.WriteUserProfile(folder, WEBMANAGEINI, Util.ELMERAIDRIVE, keys[i], values[i]);
                }
            }
        }

        private void MoveToNextRun(GlobalType.Scheduledval sch)
        {
            ReadList();
            int index = m_schlist.FindIndex(s => s.recordno == sch.recordno);
            if (index < 0)
            {
                return;
            }
            if (string.Equals(sch.ScheduledForDay, "Immediate", StringComparison.OrdinalIgnoreCase))
            {
                m_schlist.RemoveAt(index);
            }
            else
            {
                DateTime next;
                SchUtil.TryParseTime(sch.Nexttransfer, out next);
                DateTime now = DateTime.Now;
                sch.Actualtransfer = now.ToString(SchUtil.TimeFormat, CultureInfo.InvariantCulture);
                sch.Nexttransfer = SchUtil.NextRun(sch.ScheduledForDay, next, now > next ? now : next, true).ToString(SchUtil.TimeFormat, CultureInfo.InvariantCulture);
                m_schlist[index] = sch;
            }
            Save();
        }

        /// <summary>A setting of the profile's section of the machine INI, trimmed.</summary>
        private string ProfileSetting(string sProfileName, string sKey)
        {
            string value = string.Empty;
            new Util(m_AppPath, m_ExePath, sProfileName).ReadUserProfile(m_AppPath + IBCOMMON + "\\", Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, sKey, ref value);
            return value.Trim();
        }

        /// <summary>
        /// Backs the schedule's set up and reports it to the programs. A pause stops the engine,
        /// which starts again once resumed; "3" in the terminate file ends the run.
        /// </summary>
        private void RunEngineBackup(GlobalType.Scheduledval sch, string sProfileName)
        {
            string user = sch.username;
            string userFolder = m_AppPath + IBCOMMON + "\\" + user + "\\";
            string password = string.Empty, pvtKey = string.Empty, errors = string.Empty, encryption = string.Empty;
            m_Util.Read_File(userFolder, user + ".txt", ref password);
            password = Util.DecryptPwd(password);
            m_Util.GetPvtKey(user, ref pvtKey);

            string listFile = m_Util.GetBackupsetFilename(sch.BackupsetName, user, true);
            string destination = string.IsNullOrEmpty(sch.destination) || sch.destination == "/" ? m_Util.BuildBackupDestination(user, false, ref encryption, m_Util.GetCompName(user), string.Empty) : sch.destination;

            string termFile = m_AppPath + ResourceDictionary.Resources.GetResource("scheduletermfile");
            TCPIP.Instance.SendMessage(new TCPCommand(Commands.SCH_JOB_STARTED, "1") { ProfileName = sProfileName });
            Backup backup = new Backup();
            backup.RecordReceived += record => TCPIP.Instance.SendMessage(new ProgressResponse(string.Empty, (int)ProgressType.Backup + "::" + record, OpType.BackupSchedule, user, sProfileName));
            bool paused, result;
            do
            {
                Util.DeleteFileEx(termFile);
                paused = false;
                using (new Timer(state =>
                {
                    if (!paused && ProfileSetting(sProfileName, "PAUSEBACKUP_SCH") == "1")
                    {
                        paused = true;
                        File.WriteAllText(Util.NativePath(termFile), "3");
                    }
                }, null, 1000, 1000))
                {
                    result = backup.StartBackup(m_AppPath, m_ExePath, user, password, pvtKey, listFile, destination, m_Util.GetDeviceInfo(user).DeviceID, m_Util.GetProxyStatus(), ref errors, termFile);
                }
                Util.DeleteFileEx(termFile);
                while (paused && ProfileSetting(sProfileName, "PAUSEBACKUP_SCH") == "1" && !File.Exists(Util.NativePath(termFile)))
                {
                    Thread.Sleep(1000);
                }
            }
            while (paused && !File.Exists(Util.NativePath(termFile)));
            if (!result)
            {
                m_Util.Write_Trace("[Schedule Backup]: " + sch.BackupsetName + " failed: " + errors);
            }
            TCPIP.Instance.SendMessage(new ProgressResponse(string.Empty, (int)ProgressType.Backup + "::stop", OpType.BackupSchedule, user, sProfileName));
            TCPIP.Instance.SendMessage(new BackupRestoreResult { OpType = "Backup", IsSchedule = true, Result = result, Errors = errors, UserName = user, ProfileName = sProfileName });
        }

        private void SetCurrentRecord(string sRecordNo)
        {
            ReadList();
            Save(sRecordNo);
        }

        private void ReadList()
        {
            List<GlobalType.Scheduledval> list = new List<GlobalType.Scheduledval>();
            foreach (string item in m_SchPresenter.GetSchListItems(IBCOMMON))
            {
                GlobalType.Scheduledval sch = new GlobalType.Scheduledval();
                Util.LoadSchedulerStructure(item, ref sch);
                if (!string.IsNullOrEmpty(sch.BackupsetName))
                {
                    list.Add(sch);
                }
            }
            m_schlist.Clear();
            m_schlist.AddRange(list);
        }

        private void Save(string sCurrentRecord = null)
        {
            string path = m_SchPresenter.GetSchFilePath(IBCOMMON);
            if (sCurrentRecord == null && File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    if (line.Trim().StartsWith("<cur_rec>", StringComparison.OrdinalIgnoreCase))
                    {
                        sCurrentRecord = line.Trim().Replace("<cur_rec>", string.Empty).Replace("</cur_rec>", string.Empty);
                    }
                }
            }
            StringBuilder content = new StringBuilder();
            content.Append("<cur_rec>").Append(sCurrentRecord ?? string.Empty).Append("</cur_rec>\n");
            foreach (GlobalType.Scheduledval sch in m_schlist)
            {
                content.Append(BuildItem(sch)).Append("\n");
            }
            Directory.CreateDirectory(path.Substring(0, Math.Max(0, path.LastIndexOfAny(new[] { '\\', '/' }))));
            File.WriteAllText(path, content.ToString(), Encoding.Unicode);
        }

        /// <summary>The schedule file element of one schedule.</summary>
        public static string BuildItem(GlobalType.Scheduledval sch)
        {
            return "<item recno=\"" + sch.recordno + "\" bksetname=\"" + sch.BackupsetName + "\" nxttrftime=\"" + sch.Nexttransfer + "\" schtime=\"" + sch.Actualtransfer + "\" dstpath=\"" + sch.destination + "\" encopt=\"" + sch.EncOption + "\" mirropt=\"" + sch.Mirroring + "\" mailnoti=\"" + sch.mailnoti + "\" email=\"" + sch.Mailto + "\" uname=\"" + sch.username + "\" freq=\"" + sch.ScheduledForDay + "\" cutoff=\"" + sch.CuttOffTime + "\" ProfileUser=\"" + sch.ProfileUser + "\" Drive=\"" + sch.Drive + "\"/>";
        }
    }
}
