// Stands in for System.Management.Automation.Runspaces.WSManConnectionInfo and
// AuthenticationMechanism of Windows PowerShell: the address of a remote session.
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
            ConnectionUri = uri;
            ShellUri = shellUri;
            Credential = credential;
        }

        internal Uri ConnectionUri { get; private set; }

        internal string ShellUri { get; private set; }

        internal PSCredential Credential { get; private set; }

        public AuthenticationMechanism AuthenticationMechanism { get; set; }

        public int MaximumConnectionRedirectionCount { get; set; }
    }

    public enum AuthenticationMechanism
    {
        Basic = 1
    }
}
