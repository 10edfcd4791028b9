// Stands in for System.Management.Automation.Runspaces.RunspaceFactory of Windows PowerShell.
namespace System.Management.Automation.Runspaces
{
    /// <summary>
    /// Creates local runspaces from a configuration, and remote Exchange ones from a connection.
    /// </summary>
    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace(RunspaceConfiguration runspaceConfiguration)
        {
            return new Runspace(runspaceConfiguration, false);
        }

        /// <summary>
        /// A remote session with an Exchange endpoint offers the Exchange cmdlets; the stand-in
        /// serves them from its own organisation.
        /// </summary>
        public static Runspace CreateRunspace(WSManConnectionInfo connectionInfo)
        {
            return new Runspace(null, true);
        }
    }
}
