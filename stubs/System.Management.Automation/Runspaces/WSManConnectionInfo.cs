// Stands in for System.Management.Automation.Runspaces.WSManConnectionInfo and
// AuthenticationMechanism of Windows PowerShell: the address of a remote session, which the stand-in
// serves from its own organisation wherever it points.
using System;

namespace System.Management.Automation.Runspaces
{
    /// <summary>
    /// Where and as whom a remote runspace connects.
    /// </summary>
    public class WSManConnectionInfo
    {
        public WSManConnectionInfo(Uri uri, string shellUri, PSCredential credential)
        {
        }

        public AuthenticationMechanism AuthenticationMechanism { get; set; }

        public int MaximumConnectionRedirectionCount { get; set; }
    }

    public enum AuthenticationMechanism
    {
        Basic = 1
    }
}
