using System;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Web;
using System.Net.NetworkInformation;

namespace Client.Utility
{
    /// <summary>
    /// Process-wide singleton holding the signed-in user's credentials, paths and flags, reached
    /// through GetUserDetailsObj.
    /// </summary>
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
        public static bool IsOptimizedDB { get; set; }

        static UserDetails m_UserDetails;

        /// <summary>
        /// Not thread-safe: two threads calling this first at once could each build an instance.
        /// The statics are loaded inside the null check, so they only hold values after the first
        /// call.
        /// </summary>
        public static UserDetails GetUserDetailsObj()
        {
            if (m_UserDetails == null)
            {
                m_UserDetails = new UserDetails();

                strPortable = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("StrPortable");
                strPortablePath = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("StrPortablePath");
                strPrefWindow = IDComponent.Utility.Util.ProductName + " Backup Settings";

                strTrayExeName = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("StrTrayExeName");
                // Must run before GetAppDataPath, because that path is built from IDRIVEAPPDIR;
                // strPortable must already be loaded here or Replace throws.
                SetAppDirName();
                m_UserDetails.sEXEPath = Application.StartupPath + "\\";

                m_UserDetails.sLogPath = m_UserDetails.GetAppDataPath();
                // The app path and the log path are the same folder.
                m_UserDetails.sAppPath = m_UserDetails.sLogPath;
                m_UserDetails.sProfilename = IDComponent.Utility.Util.GetCurrentProfilename();
            }

            return m_UserDetails;
        }
        private static void SetAppDirName()
        {
            // Spaces are removed so the resource text can be used as a folder name.
            IDRIVEAPPDIR = strPortable.Replace(" ", string.Empty);
        }

        UserDetails()
        {
            IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
        }

        /// <summary>
        /// Returns a path ending in a backslash, or an empty string if the lookup throws.
        /// </summary>
        string GetAppDataPath()
        {
            string sApppath = "";
            try
            {
                //All OSes begin with version above 5 [Vista, Windows Server 2008, Win 7 etc]
                if (Environment.OSVersion.Version.Major > 5)
                {
                    // Gives, for example, "C:\ProgramData\<dir>\" on Vista and later; on XP the
                    // startup folder is used instead.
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
        public bool bIsRsyncUser;
        public bool bRsyncEncStorage;
        public bool bPrivateCloud;
    }
}
