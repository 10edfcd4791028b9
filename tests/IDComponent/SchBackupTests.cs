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
            SchUtil util = new SchUtil(Path.GetTempPath()) { Now = () => Wednesday10 };
            Assert.Equal("03-07-2024 9:30:00", util.pSch_Build_Date("1,2,3,4,5,6,7", Wednesday10, new DateTime(1, 1, 1, 9, 30, 0)));
            Assert.Equal(string.Empty, util.pSch_Build_Date("", Wednesday10, Wednesday10));
        }

        [Fact]
        public void ServicePassRunsDueScheduleAndMovesItOn()
        {
            string app = Path.Combine(Path.GetTempPath(), "schtest_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(app);
            List<GlobalType.Scheduledval> list = new List<GlobalType.Scheduledval>();
            SchBackup sch = new SchBackup(app, app, ref list);
            sch.m_SchPresenter.Now = () => Wednesday10.AddMinutes(1);
            List<string> ran = new List<string>();
            sch.RunBackup = (s, profile) => { ran.Add(s.BackupsetName); return true; };
            GlobalType.Scheduledval due = Schedule("1234567", Wednesday10);
            due.ProfileUser = "p";
            GlobalType.Scheduledval later = Schedule("1234567", Wednesday10.AddHours(5));
            later.recordno = "2";
            later.BackupsetName = "Other";
            later.ProfileUser = "p";
            Assert.True(sch.WriteSchData(due, "u", false, true));
            Assert.True(sch.WriteSchData(later, "u", false, true));

            Assert.Equal(1, sch.ExecuteSchBackup("Service", "p", "backup", 100, false));

            Assert.Equal(new[] { "Default BackupSet_p" }, ran.ToArray());
            Assert.Equal("03-07-2024 10:00:00", sch.m_schlist.Find(s => s.recordno == "1").Nexttransfer);
            Assert.Equal(2, sch.m_SchPresenter.GetNewSchRecordNo(Util.IBCOMMON) - 1);
        }
    }
}
