/*
 * Keeps the account and this machine's paths in one shared instance, which GetUserDetailsObj
 * creates on first use and other classes such as GlobalOperation copy from. Statics hold names
 * loaded from resources, plus flags read elsewhere; for example, the parser compares
 * IDRIVEAPPLICATION with 2, 3 and 4. The first call loads resources, derives the application
 * folder name, and then sets the executable, log and application paths and the profile name, in an
 * order that the later steps rely on. ResetUserDetails later clears only the account part.
 */
using System;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Web;
using System.Net.NetworkInformation;

namespace Client.Utility
{
    public class UserDetails
    {

        public static int IDRIVEAPPLICATION = 3;
        private static string IDRIVEAPPDIR = "";

        
        string LOCALPATH = "";
        string FILEPATHNAME = "";
        public string sUsername = "";
        public string sPassword = "";
        public string sSyncUsername = "";
        public string sSyncPassword = "";
        public string sPvtKey = "";
        public string sAppPath = "";
        public string sLogPath = "";
        public string sEXEPath = "";
        public string sProfilename = "";
        string sPortablepath = "";
        public string sDragDropTarget = string.Empty;
        
        string IBWINSERVERINI;
        string IBWINIDRIVEINI;
        string ELMERAIDRIVE;
        string IBCOMMON;    
        public bool bLogedin;
        public bool bDeviceList;

        public static string strPortable;
        public static string strPortablePath;
        public static string strPrefWindow;
        public static string strTrayExeName;
        /// <summary>
        /// A static that ResetUserDetails leaves untouched, along with the other statics and the
        /// paths.
        /// </summary>
        public static bool IsOptimizedDB { get; set; }

        static UserDetails m_UserDetails;

        public static UserDetails GetUserDetailsObj()
        {
            // The instance is stored before its paths are filled. If a later step throws, the
            // exception reaches this caller, and the next call returns the instance as it stands.
            if (m_UserDetails == null)
            {
                m_UserDetails = new UserDetails();

                // strPortable must be loaded before SetAppDirName, which reads it.
                strPortable = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("StrPortable");
                strPortablePath = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("StrPortablePath");
                strPrefWindow = IDComponent.Utility.Util.ProductName + " Backup Settings";

                strTrayExeName = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("StrTrayExeName");
                // Must run before GetAppDataPath, which builds the path from IDRIVEAPPDIR.
                SetAppDirName();
                // Application.StartupPath has no trailing separator, so one is appended. Each path
                // here ends in a backslash unless GetAppDataPath fell back to an empty string.
                m_UserDetails.sEXEPath = Application.StartupPath + "\\";

                m_UserDetails.sLogPath = m_UserDetails.GetAppDataPath();
                // The log and application paths are the same folder.
                m_UserDetails.sAppPath = m_UserDetails.sLogPath;
                m_UserDetails.sProfilename = IDComponent.Utility.Util.GetCurrentProfilename();
            }

            return m_UserDetails;
        }
        private static void SetAppDirName()
        {
            // Spaces are removed: a resource value "A B C" gives "ABC". A null resource throws
            // here.
            IDRIVEAPPDIR = strPortable.Replace(" ", string.Empty);
        }

        /// <summary>
        /// Private, so instances come only from GetUserDetailsObj. Reads four resource names into
        /// instance fields.
        /// </summary>
        UserDetails()
        {
            IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
        }

        /// <summary>
        /// Returns a folder with a trailing backslash, or an empty string if anything throws.
        /// </summary>
        string GetAppDataPath()
        {
            string sApppath = "";
            try
            {
                //All OSes begin with version above 5 [Vista, Windows Server 2008, Win 7 etc]
                if (Environment.OSVersion.Version.Major > 5)
                {
                    // For example, with CommonApplicationData at C:\ProgramData and IDRIVEAPPDIR
                    // set to ABC, the result is C:\ProgramData\ABC\.
                    sApppath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                        + "\\" + IDRIVEAPPDIR + "\\";
                }
                else // for XP
                    sApppath = Application.StartupPath + "\\";
                return sApppath;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Account flags. The parser's authlist case reads bIsRsyncUser, and ResetUserDetails
        /// clears all three.
        /// </summary>
        public bool bIsRsyncUser;
        public bool bRsyncEncStorage;
        public bool bPrivateCloud;

        /// <summary>
        /// The reference database and the recovery count a portable-drive restore listing reads.
        /// </summary>
        public static string sValidRefDBName = string.Empty;
        public static int nPortableRecoverCnt = 0;

        /// <summary>
        /// Account details the server hands back at sign-in; traced by the auto-login.
        /// </summary>
        public string _viewModeIsBackupAccount = string.Empty;
        public string _connectionErrorWithGuidToken = string.Empty;
        public string _RestoreFromLocation = string.Empty;
        public string _AgentDetails = string.Empty;
        public string _PublicIP = string.Empty;
        public string _Is_Mac_List_Need_To_Check = string.Empty;
        public string _AllowAccess = string.Empty;
        public string _AppAllowAccess = string.Empty;
        public string _ShflRes = string.Empty;
        public string _ShflPres = string.Empty;
        public string _ResFlag = string.Empty;

        /// <summary>
        /// Forgets the signed-in account: credentials, keys and the per-account flags. The paths
        /// and the profile name stay, since they belong to this machine, not to the account.
        /// </summary>
        public void ResetUserDetails()
        {
            sUsername = string.Empty;
            sPassword = string.Empty;
            sSyncUsername = string.Empty;
            sSyncPassword = string.Empty;
            sPvtKey = string.Empty;
            sDragDropTarget = string.Empty;
            bLogedin = false;
            bDeviceList = false;
            bIsRsyncUser = false;
            bRsyncEncStorage = false;
            bPrivateCloud = false;
            _viewModeIsBackupAccount = string.Empty;
            _connectionErrorWithGuidToken = string.Empty;
            _RestoreFromLocation = string.Empty;
            _AgentDetails = string.Empty;
            _PublicIP = string.Empty;
            _Is_Mac_List_Need_To_Check = string.Empty;
            _AllowAccess = string.Empty;
            _AppAllowAccess = string.Empty;
            _ShflRes = string.Empty;
            _ShflPres = string.Empty;
            _ResFlag = string.Empty;
        }
    }
}
