using System;
using System.Collections.Generic;
using System.IO;
using IDComponent.AppResource;

namespace IDComponent.Utility
{
    /// <summary>
    /// The common helper of every program: INI profiles, trace and log files, backup set files,
    /// paths, processes, formatting and the Windows calls around them. An instance is bound to the
    /// data folder (APPDATA_PATH), the exe folder (EXEPATH) and, optionally, a profile name; the
    /// static members need neither.
    /// </summary>
    /// <remarks>
    /// Layout of the data folder, as the callers build it:
    /// <code>
    /// APPDATA_PATH\IBCOMMON\IBWINIDRIVEINI          machine INI; per profile the section is profile + ELMERAIDRIVE
    /// APPDATA_PATH\IBCOMMON\TraceFile.txt           trace of a Util without profile
    /// APPDATA_PATH\IBCOMMON\profile\TraceFile.txt   trace of a Util bound to a profile
    /// APPDATA_PATH\IBCOMMON\user\IBWINSERVERINI     account INI of a signed-in user
    /// APPDATA_PATH\IBCOMMON\user\BackupSet.xml      the user's backup sets, each with its content file
    /// </code>
    /// </remarks>
    public partial class Util
    {
        private static string s_CurrentProfile = string.Empty;

        private readonly string m_AppDataPath;
        private readonly string m_ExePath;
        private readonly string m_ProfileName;

        /// <summary>
        /// Binds the helper to the product's data folder and the running program's folder.
        /// </summary>
        public Util()
            : this(null, null, null)
        {
        }

        /// <summary>
        /// Binds the helper to a data folder and an exe folder; the profile is the current one.
        /// </summary>
        public Util(string localPath, string exePath)
            : this(localPath, exePath, null)
        {
        }

        /// <summary>
        /// Binds the helper to a data folder, an exe folder and a profile (a Windows user whose
        /// settings and trace are kept apart from the other profiles').
        /// </summary>
        public Util(string localPath, string exePath, string profileName)
        {
            m_AppDataPath = AddSeparator(string.IsNullOrEmpty(localPath) ? GetLocalPath() : localPath);
            m_ExePath = AddSeparator(string.IsNullOrEmpty(exePath) ? AppDomain.CurrentDomain.BaseDirectory : exePath);
            m_ProfileName = profileName;
        }

        /// <summary>The data folder with a trailing separator.</summary>
        public string APPDATA_PATH
        {
            get { return m_AppDataPath; }
        }

        /// <summary>The exe folder with a trailing separator.</summary>
        public string EXEPATH
        {
            get { return m_ExePath; }
        }

        /// <summary>The common folder under the data folder.</summary>
        public static string IBCOMMON
        {
            get { return Resource("IBCOMMON", "IBCOMMON"); }
        }

        /// <summary>The product's own folder name, also the section of the machine INI.</summary>
        public static string ELMERAIDRIVE
        {
            get { return Resource("ELMERAIDRIVE", "ElmeRa"); }
        }

        /// <summary>The machine INI in the common folder.</summary>
        public static string IBWINIDRIVEINI
        {
            get { return Resource("IBWINIDRIVEINI", "IBDetails.ini"); }
        }

        /// <summary>The account INI in a user's folder.</summary>
        public static string IBWINSERVERINI
        {
            get { return Resource("IBWINSERVERINI", "IBServer.ini"); }
        }

        /// <summary>File in a user's folder that holds the temporary path for open-file backup.</summary>
        public static string OPENFILEPATH
        {
            get { return Resource("openfilepath", "openfilepath.txt"); }
        }

        /// <summary>File in a user's folder that holds the local backup location.</summary>
        public static string BACKUP_LOCATION
        {
            get { return Resource("BackupLocation", "BackupLocation.txt"); }
        }

        /// <summary>The product name shown in messages.</summary>
        public static string ProductName
        {
            get { return Resource("SAppName", Resource("Title", "ElmeRa")); }
        }

        /// <summary>Base address of the help pages; callers append the page name.</summary>
        public static string HelpURL
        {
            get { return Resource("HelpURL", string.Empty); }
        }

        /// <summary>The sign-up page of the product.</summary>
        public static string ProductSignUpLink
        {
            get { return Resource("SignupLink", string.Empty); }
        }

        /// <summary>The application id from the resource data: "1" to "4".</summary>
        public string ApplicationId
        {
            get { return Resource("Id", "1"); }
        }

        /// <summary>True when the build carries another brand's name (resource "CoBrand" is 1).</summary>
        public static bool IsCoBrandProduct
        {
            get { return Resource("CoBrand", "0") == "1"; }
        }

        /// <summary>True for a custom build (resource "CustomBuild" is 1).</summary>
        public static bool IsCustomBuildSetup
        {
            get { return Resource("CustomBuild", "0") == "1"; }
        }

        /// <summary>Set once the server has white-listed this machine for the session.</summary>
        public static bool IS_WHITELISTED { get; set; }

        /// <summary>Whether mapped drives are offered in the backup set views.</summary>
        public static bool isMappedDriveToBeShown { get; set; }

        /// <summary>UNC paths already connected with "net use" by this process.</summary>
        public static List<string> nUncPaths = new List<string>();

        /// <summary>The UNC path last picked in the network browser.</summary>
        public string newPathUNC { get; set; }

        /// <summary>The profile this helper works for.</summary>
        private string ProfileName
        {
            get
            {
                if (!string.IsNullOrEmpty(m_ProfileName))
                {
                    return m_ProfileName;
                }
                if (!string.IsNullOrEmpty(s_CurrentProfile))
                {
                    return s_CurrentProfile;
                }
                return StripSpecialChars(GetCurrentProfilename());
            }
        }

        /// <summary>
        /// Reads a value from the resource data, or gives the fallback when the data has none.
        /// </summary>
        private static string Resource(string key, string fallback)
        {
            string value = null;
            try
            {
                value = ResourceDictionary.Resources.GetResource(key);
            }
            catch
            {
            }
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        /// <summary>Appends a backslash unless the path already ends in a separator.</summary>
        private static string AddSeparator(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            return (path.EndsWith("\\") || path.EndsWith("/")) ? path : path + "\\";
        }

        /// <summary>
        /// Joins a folder and a file name the way the callers write them: with or without a
        /// separator at either side, or with an empty folder when the name is a full path.
        /// </summary>
        private static string JoinPath(string folder, string fileName)
        {
            folder = folder ?? string.Empty;
            fileName = fileName ?? string.Empty;
            if (folder.Length == 0)
            {
                return fileName;
            }
            if (fileName.Length == 0)
            {
                return folder;
            }
            bool folderEnds = folder.EndsWith("\\") || folder.EndsWith("/");
            bool nameStarts = fileName.StartsWith("\\") || fileName.StartsWith("/");
            if (folderEnds && nameStarts)
            {
                return folder + fileName.Substring(1);
            }
            if (folderEnds || nameStarts)
            {
                return folder + fileName;
            }
            return folder + "\\" + fileName;
        }

        /// <summary>The common folder of this helper's data folder, with a trailing separator.</summary>
        private string CommonFolder
        {
            get { return m_AppDataPath + IBCOMMON + "\\"; }
        }

        /// <summary>A user's folder under the common folder, with a trailing separator.</summary>
        private string UserFolder(string userName)
        {
            return CommonFolder + (userName ?? string.Empty).Trim() + "\\";
        }

        /// <summary>Creates the folder of a file path when it is missing.</summary>
        private static void EnsureFolderOf(string filePath)
        {
            string folder = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
        }
    }
}
