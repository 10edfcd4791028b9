using System;
using System.Diagnostics;

namespace BrimeRel
{
    /// <summary>
    /// Helpers of the service host: where its module lies and how failures reach the event log.
    /// </summary>
    class ServiceUtil
    {
        /// <summary>
        /// Full path of the service's own module file, e.g. "C:\App\BrimeRel.exe". The running
        /// process may be a host (mono-service), so the path is taken from this assembly rather
        /// than from the process.
        /// </summary>
        public string GetWindowModuleFileName()
        {
            return typeof(ServiceUtil).Assembly.Location;
        }

        /// <summary>
        /// Writes an error entry under the service's name to the Application event log; where no
        /// event log can be written, the entry goes to the trace listeners instead.
        /// </summary>
        public void WriteEntryToEventLog(string message)
        {
            try
            {
                string source = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ServiceName");
                if (!EventLog.SourceExists(source))
                {
                    EventLog.CreateEventSource(source, "Application");
                }
                EventLog.WriteEntry(source, message, EventLogEntryType.Error);
            }
            catch (Exception)
            {
                Trace.WriteLine(message);
            }
        }
    }
}
