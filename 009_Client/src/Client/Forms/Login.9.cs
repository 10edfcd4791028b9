namespace Client.Forms
{
    using AdvanceControls;
    using Client;
    using Client.Common;
    using Client.Common.OEMCustomization;
    using Client.Forms.AccountInfo;
    using Client.Forms.CommonForms;
    using Client.Forms.Common;
    using Client.Forms.DataValidation;
    using Client.Forms.Databases;
    using Client.Forms.Linux;
    using Client.Forms.MoveSymlink;
    using Client.Forms.Offline;
    using Client.Forms.Opensource;
    using Client.Forms.Restore;
    using Client.Forms.Settings;
    using Client.Forms.SqlRestoreGenericWizard.Wizard.DatabaseSelectionNew;
    using Client.Forms.UserSetting;
    using Client.Main;
    using Client.Work;
    using MrMig.Common.Password.Conversion;
    using System.Runtime.CompilerServices;
    using System.Timers;
    using System.Windows.Forms;

    public partial class Login : Form
    {
        /// <summary>
        /// Where a sign-in attempt was started. Values begin at 1, so a default of zero matches no
        /// member.
        /// </summary>
        public enum LoginSource
        {
            /// <summary>
            /// Explicit values keep each member's number fixed if members are reordered or added.
            /// </summary>
            FROM_LOGIN_BUTTON = 1,
            FROM_AUTO_LOGIN_OTHERS = 2,
            FROM_SSO_LOGIN = 3
        }
    }
}
