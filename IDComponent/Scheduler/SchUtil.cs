namespace IDComponent.Scheduler
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using IDComponent.AppResource;
    using IDComponent.Utility;

    /// <summary>
    /// Schedule rules and the schedule file. The file (resource "schDataFile", in the common
    /// folder) holds one schedule a line, each an element
    /// &lt;item recno bksetname nxttrftime schtime dstpath encopt mirropt mailnoti email uname freq
    /// cutoff ProfileUser Drive/&gt;, and a line &lt;cur_rec&gt;N&lt;/cur_rec&gt; naming the schedule
    /// being run. Times are "MM-dd-yyyy H:mm:ss" (invariant). freq is "Immediate", "Hourly",
    /// "Monthly" or the week days to run on as digits, 1 = Sunday .. 7 = Saturday ("1234567" daily).
    /// </summary>
    public class SchUtil
    {
        /// <summary>The fixed form of every stored schedule time.</summary>
        public const string TimeFormat = "MM-dd-yyyy H:mm:ss";

        protected readonly string m_AppPath;

        public SchUtil(string sAppPath)
        {
            m_AppPath = sAppPath ?? string.Empty;
        }

        /// <summary>Full path of the schedule file.</summary>
        public string GetSchFilePath(string sIBCommon)
        {
            return m_AppPath.TrimEnd('\\', '/') + "\\" + sIBCommon + "\\" + ResourceDictionary.Resources.GetResource("schDataFile");
        }

        /// <summary>The schedule element lines of the schedule file.</summary>
        public List<string> GetSchListItems(string sIBCommon)
        {
            List<string> items = new List<string>();
            string path = GetSchFilePath(sIBCommon);
            if (!File.Exists(path))
            {
                return items;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.TrimStart().StartsWith("<item", StringComparison.OrdinalIgnoreCase))
                {
                    items.Add(line.Trim());
                }
            }
            return items;
        }

        /// <summary>One more than the highest record number in the schedule file.</summary>
        public int GetNewSchRecordNo(string sIBCommon)
        {
            int max = 0;
            foreach (string item in GetSchListItems(sIBCommon))
            {
                int recno;
                if (int.TryParse(Util.GetAttributeValue("recno=\"", item), out recno) && recno > max)
                {
                    max = recno;
                }
            }
            return max + 1;
        }

        /// <summary>The time offered for a new daily schedule: 8 PM today.</summary>
        public DateTime RecommendedTimeDefault()
        {
            return DateTime.Now.Date.AddHours(20);
        }

        /// <summary>True when every comma- or semicolon-separated entry is an e-mail address.</summary>
        public bool ValidateMailid(string sMailIds)
        {
            if (string.IsNullOrEmpty(sMailIds) || sMailIds.Trim().Length == 0)
            {
                return false;
            }
            Regex mail = new Regex(@"^[A-Za-z0-9._%+\-']+@[A-Za-z0-9.\-]+\.[A-Za-z]{2,}$");
            return sMailIds.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).All(m => mail.IsMatch(m.Trim()));
        }

        /// <summary>
        /// The next run of a schedule in the stored form: "" for no days, now for Immediate, else
        /// the first time at <paramref name="dtTime"/>'s time of day that is not in the past on a
        /// matching day (Monthly: on the day of month of <paramref name="dtMonthly"/>).
        /// </summary>
        public string pSch_Build_Date(string sDays, DateTime dtMonthly, DateTime dtTime)
        {
            string days = (sDays ?? string.Empty).Replace(",", string.Empty).Trim();
            if (days.Length == 0)
            {
                return string.Empty;
            }
            DateTime now = DateTime.Now;
            if (days.Equals("Immediate", StringComparison.OrdinalIgnoreCase))
            {
                return now.ToString(TimeFormat, CultureInfo.InvariantCulture);
            }
            DateTime start = days.Equals("Monthly", StringComparison.OrdinalIgnoreCase) ? dtMonthly.Date : now.Date;
            return NextRun(days, start.Add(dtTime.TimeOfDay), now, false).ToString(TimeFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The first run at or after <paramref name="dtFrom"/> (after it when <paramref name="bAfter"/>)
        /// that is not before <paramref name="now"/>, for the frequency.
        /// </summary>
        public static DateTime NextRun(string sFreq, DateTime dtFrom, DateTime now, bool bAfter)
        {
            string freq = (sFreq ?? string.Empty).Replace(",", string.Empty).Trim();
            if (freq.Equals("Immediate", StringComparison.OrdinalIgnoreCase))
            {
                return now;
            }
            DateTime next = dtFrom;
            if (freq.Equals("Hourly", StringComparison.OrdinalIgnoreCase))
            {
                while (next < now || (bAfter && next <= dtFrom))
                {
                    next = next.AddHours(1);
                }
                return next;
            }
            if (freq.Equals("Monthly", StringComparison.OrdinalIgnoreCase))
            {
                int day = dtFrom.Day;
                int months = 0;
                while (next < now || (bAfter && next <= dtFrom))
                {
                    months++;
                    DateTime month = new DateTime(dtFrom.Year, dtFrom.Month, 1).AddMonths(months);
                    next = month.AddDays(Math.Min(day, DateTime.DaysInMonth(month.Year, month.Month)) - 1).Add(dtFrom.TimeOfDay);
                }
                return next;
            }
            if (freq.Length == 0 || freq.Any(c => c < '1' || c > '7'))
            {
                throw new FormatException("Unknown schedule frequency: " + sFreq);
            }
            for (int i = 0; i < 8 * 7; i++)
            {
                if ((next >= now && (!bAfter || next > dtFrom)) && freq.IndexOf((char)('1' + (int)next.DayOfWeek)) >= 0)
                {
                    return next;
                }
                next = next.AddDays(1);
            }
            return next;
        }

        /// <summary>Reads a stored schedule time; false when empty or malformed.</summary>
        public static bool TryParseTime(string sTime, out DateTime time)
        {
            return DateTime.TryParseExact((sTime ?? string.Empty).Trim(), TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out time)
                || DateTime.TryParse(sTime, out time);
        }
    }
}
