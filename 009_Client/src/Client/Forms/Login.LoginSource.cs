/*
 * Names the three ways a login can start, as an enum nested in the Login form.
 */
namespace Client.Forms
{
    using Client;
    using System.Runtime.CompilerServices;
    using System.Timers;
    using System.Windows.Forms;

    public partial class Login : Form
    {
        public enum LoginSource
        {
            /// <summary>
            /// Numbering starts at 1, so a default or zero value matches no named source.
            /// </summary>
            FROM_LOGIN_BUTTON = 1,
            FROM_AUTO_LOGIN_OTHERS = 2,
            FROM_SSO_LOGIN = 3
        }
    }
}
