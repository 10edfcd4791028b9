using System.Management.Automation;
using Microsoft.Exchange.WebServices.Data;

namespace office365lib
{
    /// <summary>
    /// Receives EWS trace messages; Trace discards each one, so enabling tracing produces no
    /// output.
    /// </summary>
    class TraceListener : ITraceListener
    {
        // method that must be implemented as a part of ITraceListener interface
        public void Trace(string traceType, string traceMessage)
        {
        }

        private void CreateXMLTextFile(string fileName, string traceContent)
        {
        }
    }
}
