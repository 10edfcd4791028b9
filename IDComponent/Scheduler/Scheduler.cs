namespace IDComponent.Scheduler
{
    using System;
    using System.Globalization;
    using IDComponent.Utility;

    /// <summary>
    /// Answers the questions the screens ask of the schedules: the next run of a frequency, and
    /// the next job of a user.
    /// </summary>
    public class Scheduler : SchUtil
    {
        public Scheduler(string sAppPath)
            : base(sAppPath)
        {
        }

        /// <summary>
        /// The next run of frequency <paramref name="sFreq"/> from the day <paramref name="dtDate"/>
        /// at the time of day of <paramref name="dtTime"/>; with <paramref name="bNext"/> the first
        /// such run that is not in the past. Stored form "MM-dd-yyyy H:mm:ss".
        /// </summary>
        public string DaysAdd(string sFreq, DateTime dtDate, DateTime dtTime, bool bNext)
        {
            DateTime start = dtDate.Date.Add(dtTime.TimeOfDay);
            return NextRun(sFreq, start, bNext ? DateTime.Now : start, false).ToString(TimeFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The user's schedule that runs first: its time, backup set, frequency and record
        /// number, and whether it is an immediate job. Nothing is set when the user has none.
        /// </summary>
        public void GetImmediateSchedulerData(string sUsername, Util objUtil, string sIBCommon, ref string sNextTime, ref string sBackupsetName, ref string sFrequency, ref string sRecordNo, ref bool bImmediate)
        {
            DateTime first = DateTime.MaxValue;
            foreach (string item in GetSchListItems(sIBCommon))
            {
                GlobalType.Scheduledval sch = new GlobalType.Scheduledval();
                Util.LoadSchedulerStructure(item, ref sch);
                DateTime time;
                if (!string.Equals(sch.username, sUsername, StringComparison.OrdinalIgnoreCase) || !TryParseTime(sch.Nexttransfer, out time))
                {
                    continue;
                }
                bool immediate = string.Equals(sch.ScheduledForDay, "Immediate", StringComparison.OrdinalIgnoreCase);
                if (immediate && !bImmediate || (immediate == bImmediate && time < first))
                {
                    first = time;
                    bImmediate = immediate;
                    sNextTime = time.ToString(TimeFormat, CultureInfo.InvariantCulture);
                    sBackupsetName = sch.BackupsetName;
                    sFrequency = sch.ScheduledForDay;
                    sRecordNo = sch.recordno;
                }
            }
        }
    }
}
