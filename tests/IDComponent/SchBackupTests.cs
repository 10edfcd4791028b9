/*
 * Tests when a schedule is due, how the next run time is computed, and the path from the schedule
 * page to the service starting the engine. Schedules hold their next transfer as text in
 * SchUtil.TimeFormat under the invariant culture. ScheduledForDay holds either day digits or a
 * word such as Hourly, Monthly or Immediate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using System.IO;
using System.Threading;
using IDComponent.Scheduler;
using IDComponent.Utility;
using UserControls;
using Xunit;

namespace Tests.IDComponent
{
    public class SchBackupTests
    {
        /// <summary>
        /// A fixed Wednesday at 10:00 gives the weekday arithmetic below known answers.
        /// </summary>
        private static readonly DateTime Wednesday10 = new DateTime(2024, 3, 6, 10, 0, 0);

        private static GlobalType.Scheduledval Schedule(string freq, DateTime next, string cutoff = "")
        {
            return new GlobalType.Scheduledval { recordno = "1", BackupsetName = "Default BackupSet_p", username = "u", ScheduledForDay = freq, Nexttransfer = next.ToString(SchUtil.TimeFormat, CultureInfo.InvariantCulture), CuttOffTime = cutoff };
        }

        [Fact]
        public void DueOnlyFromItsTimeUntilMissedOrCutOff()
        {
            SchBackup sch = new SchBackup(Path.GetTempPath(), Path.GetTempPath());
            // A schedule is due a minute after its time but not a minute before. Two hours late,
            // it counts only when the last argument is true, and a cut-off of 11:00 blocks even
            // that. Immediate is due at once, though its next time is a day ahead.
            Assert.True(sch.IsDue(Schedule("1234567", Wednesday10), Wednesday10.AddMinutes(1), false));
            Assert.False(sch.IsDue(Schedule("1234567", Wednesday10), Wednesday10.AddMinutes(-1), true));
            Assert.False(sch.IsDue(Schedule("1234567", Wednesday10), Wednesday10.AddHours(2), false));
            Assert.True(sch.IsDue(Schedule("1234567", Wednesday10), Wednesday10.AddHours(2), true));
            Assert.False(sch.IsDue(Schedule("1234567", Wednesday10, "11:00:00"), Wednesday10.AddHours(2), true));
            Assert.True(sch.IsDue(Schedule("Immediate", Wednesday10.AddDays(1)), Wednesday10, false));
        }

        [Fact]
        public void NextRunFollowsDaysHoursAndMonths()
        {
            // Day digits run from 1 for Sunday to 7 for Saturday, the same mapping notToday builds
            // below. From Wednesday, "26" gives Friday and "2" gives the next Monday.
            Assert.Equal(new DateTime(2024, 3, 8, 10, 0, 0), SchUtil.NextRun("26", Wednesday10, Wednesday10, true));
            Assert.Equal(new DateTime(2024, 3, 11, 10, 0, 0), SchUtil.NextRun("2", Wednesday10, Wednesday10, false));
            // Hourly steps from the scheduled 10:00 to the first whole hour after 12:05, which is
            // 13:00.
            Assert.Equal(Wednesday10.AddHours(3), SchUtil.NextRun("Hourly", Wednesday10, Wednesday10.AddHours(2).AddMinutes(5), true));
            // Monthly from the 31st lands on the last day of the shorter next month rather than
            // overflowing.
            Assert.Equal(new DateTime(2024, 4, 30, 10, 0, 0), SchUtil.NextRun("Monthly", new DateTime(2024, 3, 31, 10, 0, 0), new DateTime(2024, 4, 1), true));
            SchUtil util = new SchUtil(Path.GetTempPath());
            // Removes today's digit and joins the rest with commas, so the built date has to move
            // to tomorrow.
            string notToday = string.Join(",", "1234567".Replace(((int)DateTime.Today.DayOfWeek + 1).ToString(), string.Empty).ToCharArray());
            // The time of day, 9:30, comes from the third argument, and the day comes from the
            // list.
            Assert.Equal(DateTime.Today.AddDays(1).AddHours(9.5).ToString(SchUtil.TimeFormat, CultureInfo.InvariantCulture), util.pSch_Build_Date(notToday, Wednesday10, new DateTime(1, 1, 1, 9, 30, 0)));
            Assert.Equal(string.Empty, util.pSch_Build_Date("", Wednesday10, Wednesday10));
        }

        [Fact]
        public void ScheduleSavedOnTheSchedulePageIsStartedByTheServiceAtItsTime()
        {
            if (Path.DirectorySeparatorChar != '/')
            {
                return;
            }
            string app = Path.Combine(Path.GetTempPath(), "schtest_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(app);
            Util util = new Util(app, app);
            // The user name goes into the common INI before the profile names are written and read
            // back, and profiles[0] is later handed to the service.
            util.WriteUserProfile(app + Util.IBCOMMON + "\\", Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "UserName", "u");
            util.WriteProfileNames();
            List<string> profiles = new List<string>();
            util.ReadProfileNames(ref profiles);
            // the client's default set, named after the profile, and the engine in the exe folder
            util.WriteBackupSetContent("Default BackupSet_" + Util.StripSpecialChars(Util.GetCurrentProfilename()), "u", new List<string> { "/data/docs" }, (int)BackupSetType.Default, false, false);
            string log = app + "engine.log";
            // For each argument the script appends the argument itself to engine.log. For
            // --files-from it also appends the UTF-16 list converted to UTF-8, with backslashes
            // turned into slashes.
            File.WriteAllText(app + "Engine.exe", "#!/bin/sh\nfor a in \"$@\"; do echo \"$a\"; case \"$a\" in --files-from=*) iconv -f UTF-16 -t UTF-8 \"$(echo \"${a#--files-from=}\" | tr '\\\\' /)\";; esac; done >> " + log + "\n");
            Process.Start("chmod", "+x " + app + "Engine.exe").WaitForExit();

            SchControl page = new SchControl();
            page.SetUserDetails("u", app, app);
            page.ReadSchData(false, false);
            // A time four seconds ahead leaves room to check that the service does not start the
            // engine early.
            DateTime time = DateTime.Now.AddSeconds(4);
            page.Sch_ShowSelectedRecord(new GlobalType.Scheduledval { ScheduledForDay = "1234567", Nexttransfer = time.ToString(SchUtil.TimeFormat, CultureInfo.InvariantCulture), CuttOffTime = "" });
            page.SaveScheduleData();

            SchBackup service = new SchBackup(app, app);
            // The first call returns 0 and writes no log; after sleeping a second past the time,
            // the call returns 1.
            Assert.Equal(0, service.ExecuteSchBackup("Service", profiles[0], "backup", 100, false));
            Assert.False(File.Exists(log));
            Thread.Sleep(time - DateTime.Now + TimeSpan.FromSeconds(1));
            Assert.Equal(1, service.ExecuteSchBackup("Service", profiles[0], "backup", 100, false));

            string[] engine = File.ReadAllLines(log);
            Assert.Equal("--backup", engine[0]);
            Assert.Contains("/data/docs", engine);
            // no MIRROR key: the page saved dstpath="/", and the run goes where Backup Now puts the set
            Assert.Contains("--dest=/" + util.GetCompName("u") + "/", engine);
            // the engine knows the set, and so its kind, by the list it is handed
            Assert.Equal("Default BackupSet_" + Util.StripSpecialChars(Util.GetCurrentProfilename()), util.GetBackupSetName("u", Array.Find(engine, a => a.StartsWith("--files-from=")).Substring(13)));
            // After the run, the one saved schedule's next time has moved more than 23 hours
            // ahead.
            Assert.True(SchUtil.TryParseTime(Assert.Single(service.m_schlist).Nexttransfer, out time) && time > DateTime.Now.AddHours(23));
        }
    }
}
