namespace Backup.XMLNodes
{
    /// <summary>
    /// Operation names written into the log summary (Util.WriteToXMLFile), one per report kind.
    /// </summary>
    public static class Nodes
    {
        /// <summary>
        /// A VMware restore; the same name the VMware restore screen writes for its own report.
        /// </summary>
        public const string Report_VMwareRestore = "VMware restore";
    }
}
