namespace DATAIngestion.Performance
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using IDComponent.Utility;

    /// <summary>
    /// Timings of named steps of the programs (how long the login or the main window took): a
    /// timer starts under a name and, when it ends, the elapsed time is appended to
    /// PerformanceLog.txt in the common folder. The ending name may carry an id prefix
    /// ("2223_LOGINTIMER" ends "LOGINTIMER").
    /// </summary>
    public static class PerformanceTransactionService
    {
        private static readonly Dictionary<string, Stopwatch> s_Timers = new Dictionary<string, Stopwatch>();
        private static readonly object s_Lock = new object();

        /// <summary>Starts (or restarts) the timer of the named step.</summary>
        public static void StartTimerTransaction(int nUserId, string sTransactionName, int nAppId)
        {
            lock (s_Lock)
            {
                s_Timers[sTransactionName] = Stopwatch.StartNew();
            }
        }

        /// <summary>
        /// Ends the timer of the named step and logs its time; a step that was not started is
        /// logged as not timed.
        /// </summary>
        public static void EndTimerTransaction(int nUserId, string sTransactionName, int nAppId)
        {
            Stopwatch timer = null;
            lock (s_Lock)
            {
                string name = sTransactionName;
                if (!s_Timers.ContainsKey(name) && name.IndexOf('_') >= 0)
                {
                    name = name.Substring(name.IndexOf('_') + 1);
                }
                if (s_Timers.TryGetValue(name, out timer))
                {
                    s_Timers.Remove(name);
                }
            }
            string elapsed = timer == null ? "not timed" : timer.ElapsedMilliseconds.ToString(CultureInfo.InvariantCulture) + " ms";
            try
            {
                string folder = Path.Combine(Util.GetLocalPath(), Util.IBCOMMON);
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, "PerformanceLog.txt"), "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "] " + sTransactionName + ": " + elapsed + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }
    }
}
