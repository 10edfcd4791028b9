using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using IDComponent.Scheduler;
using IDComponent.Utility;
using Xunit;

namespace Tests.IDComponent
{
    public class SchBackupTests
    {
        private static readonly DateTime Wednesday10 = new DateTime(2024, 3, 6, 10, 0, 0);

        private static GlobalType.Scheduledval Schedule(string freq, DateTime next, string cutoff = "")
        {
            return new GlobalType.Scheduledval { recordno = "1", BackupsetName = "Default BackupSet_p", username = "u", ScheduledForDay = freq, Nexttransfer = next.ToString(SchUtil.TimeFormat, CultureInfo.InvariantCulture), CuttOffTime = cutoff };
        }

        [Fact]
        public void DueOnlyFromItsTimeUntilMissedOrCutOff()
        {
            SchBackup sch = new SchBackup(Path.GetTempPath(), Path.GetTempPath());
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
            Assert.Equal(new DateTime(2024, 3, 8, 10, 0, 0), SchUtil.NextRun("26", Wednesday10, Wednesday10, true));
            Assert.Equal(new DateTime(2024, 3, 11, 10, 0, 0), SchUtil.NextRun("2", Wednesday10, Wednesday10, false));
            Assert.Equal(Wednesday10.AddHours(3), SchUtil.NextRun("Hourly", Wednesday10, Wednesday10.AddHours(2).AddMinutes(5), true));
            Assert.Equal(new DateTime(2024, 4, 30, 10, 0, 0), SchUtil.NextRun("Monthly", new DateTime(2024, 3, 31, 10, 0, 0), new DateTime(2024, 4, 1), true));
            SchUtil util = new SchUtil(Path.GetTempPath());
            string notToday = string.Join(",", "1234567".Replace(((int)DateTime.Today.DayOfWeek + 1).ToString(), string.Empty).ToCharArray());
            Assert.Equal(DateTime.Today.AddDays(1).AddHours(9.5).ToString(SchUtil.TimeFormat, CultureInfo.InvariantCulture), util.pSch_Build_Date(notToday, Wednesday10, new DateTime(1, 1, 1, 9, 30, 0)));
            Assert.Equal(string.Empty, util.pSch_Build_Date("", Wednesday10, Wednesday10));
        }

        [Fact]
        public void ServicePassRunsDueScheduleAndMovesItOn()
        {
            string app = Path.Combine(Path.GetTempPath(), "schtest_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(app);
            new Util(app, app).WriteUserProfile(app + Util.IBCOMMON + "\\", Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "UserName", "u");
            List<GlobalType.Scheduledval> list = new List<GlobalType.Scheduledval>();
            SchBackup sch = new SchBackup(app, app, ref list);
            DateTime now = DateTime.Now;
            DateTime dueTime = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second).AddMinutes(-1);
            GlobalType.Scheduledval due = Schedule("1234567", dueTime);
            due.ProfileUser = "p";
            GlobalType.Scheduledval later = Schedule("1234567", dueTime.AddHours(5));
            later.recordno = "2";
            later.BackupsetName = "Other";
            later.ProfileUser = "p";
            Assert.True(sch.WriteSchData(due, "u", false, true));
            Assert.True(sch.WriteSchData(later, "u", false, true));

            Assert.Equal(1, sch.ExecuteSchBackup("Service", "p", "backup", 100, false));

            // the backup of a schedule starts from its item list in the signed-in user's IDTEMP folder
            Assert.True(File.Exists(Path.Combine(app, "u", "IDTEMP", "SchBackup_1.txt")));
            Assert.False(File.Exists(Path.Combine(app, "u", "IDTEMP", "SchBackup_2.txt")));
            Assert.Equal(dueTime.AddDays(1).ToString(SchUtil.TimeFormat, CultureInfo.InvariantCulture), sch.m_schlist.Find(s => s.recordno == "1").Nexttransfer);
            Assert.Equal(later.Nexttransfer, sch.m_schlist.Find(s => s.recordno == "2").Nexttransfer);
        }
    }
}
