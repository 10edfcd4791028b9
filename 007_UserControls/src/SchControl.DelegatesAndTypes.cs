/*
 * Holds an Arial font-name setting and two delegate signatures on SchControl, plus two plain data
 * holders. SchGlobalOperation carries three path and user strings given once through its
 * constructor. SchLockSettings carries six independent flags.
 */
using System.IO.Pipes;
using System.Windows.Forms;
using IDComponent.Utility;
using Microsoft.Win32;
using System.Drawing;
using IDComponent.AppResource;
using UserControls.Utility;
using System.Resources;
using IDComponent;
using UserControls;

namespace UserControls
{
    public partial class SchControl : UserControl
    {
        /// <summary>
        /// constant - AP Font name
        /// </summary>
        public static string strFontName = "Arial";

        #region Delegates

        /// <summary>
        /// Signature for handlers that take two strings, content then schdata.
        /// </summary>
        public delegate void SchDataChanged(string content, string schdata);
        public delegate void SchUpgradeAcc();

        #endregion
    }

    /// <summary>
    /// Fields are public and writable, so values set by the constructor can be replaced later by
    /// any caller.
    /// </summary>
    public class SchGlobalOperation
    {
        public string sAppPath = "";
        public string sEXEPath = "";
        public string sUsername = "";

        public SchGlobalOperation(string apppath,  string exepath, string username)
        {
            sAppPath = apppath;
            sEXEPath = exepath;
            sUsername = username;
        }
    }

    /// <summary>
    /// All six flags start false because the empty constructor sets nothing, so nothing counts as
    /// locked until a caller sets a property.
    /// </summary>
    public class SchLockSettings
    {
        #region Constructors

        public SchLockSettings()
        {
        }

        #endregion

        //Scheduled Backup - Time
        public bool IsTimeLocked { get; set; }

        //Scheduled Backup - Days
        public bool IsDaysLocked { get; set; }

        //Scheduled Backup - Cut-off time
        public bool IsCutoffTimeLocked { get; set; }
        //email notification
        public bool IsEMailNotificationLocked { get; set; }
        //notify me on desktop
        public bool IsNotifyMeOnDesktopLocked { get; set; }
        //start irrespective of missed backup
        public bool IsStartMissedSchBkpLocked { get; set; }
    }

}
