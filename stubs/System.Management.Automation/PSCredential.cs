// Stands in for System.Management.Automation.PSCredential of Windows PowerShell: the user name and
// password handed to a remote connection.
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
            UserName = userName;
            Password = password;
        }

        internal string UserName { get; private set; }

        internal SecureString Password { get; private set; }
    }
}
