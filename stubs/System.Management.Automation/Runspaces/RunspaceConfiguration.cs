// Stands in for System.Management.Automation.Runspaces.RunspaceConfiguration of Windows PowerShell:
// the snap-ins a local runspace loads.
using System;

namespace System.Management.Automation.Runspaces
{
    /// <summary>
    /// Snap-ins for a runspace. The Exchange management snap-ins (2007/2013 "SnapIn", 2010 "E2010")
    /// are the ones installed here.
    /// </summary>
    public class RunspaceConfiguration
    {
        private RunspaceConfiguration()
        {
        }

        internal bool HasExchangeSnapIn { get; private set; }

        public static RunspaceConfiguration Create()
        {
            return new RunspaceConfiguration();
        }

        /// <summary>
        /// Loads an installed snap-in; a name that is not installed throws.
        /// </summary>
        public void AddPSSnapIn(string name, out PSSnapInException warning)
        {
            warning = null;
            if (!string.Equals(name, "Microsoft.Exchange.Management.PowerShell.E2010", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(name, "Microsoft.Exchange.Management.PowerShell.SnapIn", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The Windows PowerShell snap-in '" + name + "' is not installed on this computer.");
            }
            HasExchangeSnapIn = true;
        }
    }
}
