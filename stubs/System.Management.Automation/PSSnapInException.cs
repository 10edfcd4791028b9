// Stands in for System.Management.Automation.PSSnapInException of Windows PowerShell: the warning
// that RunspaceConfiguration.AddPSSnapIn hands back.
using System;

namespace System.Management.Automation
{
    /// <summary>
    /// A problem met while a snap-in was loaded.
    /// </summary>
    public class PSSnapInException : Exception
    {
        private PSSnapInException()
        {
        }
    }
}
