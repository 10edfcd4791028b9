// Stands in for System.Management.Automation.PSCredential of Windows PowerShell: the user name and
// password handed to a remote connection, which the stand-in's remote sessions do not check.
using System.Security;

namespace System.Management.Automation
{
    /// <summary>
    /// A user name with its password.
    /// </summary>
    public class PSCredential
    {
        public PSCredential(string userName, SecureString password)
        {
        }
    }
}
