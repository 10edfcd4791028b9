using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace IDComponent.Utility
{
    /// <summary>
    /// Profiles (the Windows users sharing this machine's data folder), the accounts signed in
    /// under them, and the computer and device names the server knows this machine by.
    /// </summary>
    public partial class Util
    {
        private const string ProfileNamesFile = "ProfileNames.txt";

        /// <summary>The data folder of the product: CommonApplicationData\ELMERAIDRIVE\.</summary>
        public static string GetLocalPath()
        {
            return AddSeparator(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ELMERAIDRIVE));
        }

        /// <summary>The data folder of the product (the same as GetLocalPath).</summary>
        public static string GetAppDataPath()
        {
            return GetLocalPath();
        }

        /// <summary>The name of the Windows user running this process.</summary>
        public static string GetCurrentProfilename()
        {
            return Environment.UserName;
        }

        /// <summary>Fixes the profile that helpers made without a profile work for.</summary>
        public static void SetCurrentProfileUser(string strProfileName)
        {
            s_CurrentProfile = StripSpecialChars(strProfileName);
        }

        /// <summary>
        /// The current profile, special characters stripped: the suffix of its set names, the
        /// ProfileUser of its schedules and the folder of its temp and session files.
        /// </summary>
        public static string CurrentUser(string strAppDataPath)
        {
            return new Util(strAppDataPath, null).ProfileName;
        }

        /// <summary>
        /// The profiles with an account signed in: profile name to account name, from the profile
        /// sections (profile + ELMERAIDRIVE) of the machine INI whose "Loggedin" is 1.
        /// </summary>
        public Dictionary<string, string> GetLoggedInProfileUsers()
        {
            Dictionary<string, string> users = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string iniPath = CommonFolder + IBWINIDRIVEINI;
            foreach (string section in IniSections(iniPath))
            {
                if (section.Length <= ELMERAIDRIVE.Length || !section.EndsWith(ELMERAIDRIVE, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string profile = section.Substring(0, section.Length - ELMERAIDRIVE.Length);
                string loggedIn, user;
                IniRead(iniPath, section, "Loggedin", out loggedIn);
                IniRead(iniPath, section, "UserName", out user);
                if (loggedIn.Trim() == "1" && !string.IsNullOrEmpty(user.Trim()) && !users.ContainsKey(profile))
                {
                    users.Add(profile, user.Trim());
                }
            }
            return users;
        }

        /// <summary>Adds this helper's profile to the list of profiles the service works for.</summary>
        public void WriteProfileNames()
        {
            List<string> names = new List<string>();
            ReadProfileNames(ref names);
            if (!names.Contains(ProfileName, StringComparer.OrdinalIgnoreCase))
            {
                names.Add(ProfileName);
                WriteFile(CommonFolder, ProfileNamesFile, string.Join(Environment.NewLine, names.ToArray()), Encoding.Unicode);
            }
        }

        /// <summary>Adds the profiles the service works for to the list.</summary>
        public void ReadProfileNames(ref List<string> lstProfiles)
        {
            string text = string.Empty;
            if (lstProfiles == null)
            {
                lstProfiles = new List<string>();
            }
            if (Read_File(CommonFolder, ProfileNamesFile, ref text))
            {
                foreach (string name in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (name.Trim().Length > 0 && !lstProfiles.Contains(name.Trim(), StringComparer.OrdinalIgnoreCase))
                    {
                        lstProfiles.Add(name.Trim());
                    }
                }
            }
        }

        /// <summary>Every profile known on this machine: the listed ones and those with a section in the machine INI.</summary>
        public List<string> GetProfileNames()
        {
            List<string> names = new List<string>();
            ReadProfileNames(ref names);
            foreach (string section in IniSections(CommonFolder + IBWINIDRIVEINI))
            {
                if (section.Length > ELMERAIDRIVE.Length && section.EndsWith(ELMERAIDRIVE, StringComparison.OrdinalIgnoreCase))
                {
                    string profile = section.Substring(0, section.Length - ELMERAIDRIVE.Length);
                    if (!names.Contains(profile, StringComparer.OrdinalIgnoreCase))
                    {
                        names.Add(profile);
                    }
                }
            }
            return names;
        }

        /// <summary>The name this computer has for an account (IBCOMMON\user\IBMPC.txt), else the machine name.</summary>
        public string GetCompName(string strUserName)
        {
            string name = string.Empty;
            Read_File(UserFolder(strUserName), "IBMPC.txt", ref name);
            name = (name ?? string.Empty).Trim();
            return name.Length > 0 ? name : Environment.MachineName.ToUpperInvariant();
        }

        /// <summary>
        /// Stores the name this computer has for an account; bFromServer tells that the name came
        /// from the server and is stored in the account INI as well.
        /// </summary>
        public void SetCompName(string strUserName, string strCompName, bool bFromServer)
        {
            WriteFile(UserFolder(strUserName), "IBMPC.txt", (strCompName ?? string.Empty).Trim(), Encoding.Unicode);
            if (bFromServer)
            {
                WriteUserServerProfile("MPCName", (strCompName ?? string.Empty).Trim(), strUserName);
            }
        }

        /// <summary>Stores the machine name as the computer's name for an account that has none yet.</summary>
        public void UpdateCompName(string strUserName)
        {
            string name = string.Empty;
            if (!Read_File(UserFolder(strUserName), "IBMPC.txt", ref name) || string.IsNullOrEmpty((name ?? string.Empty).Trim()))
            {
                SetCompName(strUserName, Environment.MachineName.ToUpperInvariant(), false);
            }
        }

        /// <summary>A computer name for display: the "_UUID" the server keeps after it is cut off.</summary>
        public string ProcessCompName(string strCompName)
        {
            if (string.IsNullOrEmpty(strCompName))
            {
                return string.Empty;
            }
            return Regex.Replace(strCompName.Trim(), @"_[0-9A-Fa-f]{8}-?[0-9A-Fa-f]{4}-?[0-9A-Fa-f]{4}-?[0-9A-Fa-f]{4}-?[0-9A-Fa-f]{12}$", string.Empty);
        }

        /// <summary>The machine name joined to the machine's id, as the server stores entire machine backups.</summary>
        public static string GetHostNameWithUUID()
        {
            return Environment.MachineName.ToUpperInvariant() + "_" + new Util(null, null).GetUUID(false);
        }

        /// <summary>
        /// The id of this machine (kept in IBCOMMON\uuid.txt, made on first use); bForServer gives
        /// it with the leading "_" the management channel puts before it.
        /// </summary>
        public string GetUUID(bool bForServer)
        {
            string uuid = string.Empty;
            Read_File(CommonFolder, "uuid.txt", ref uuid);
            uuid = (uuid ?? string.Empty).Trim();
            if (uuid.Length == 0)
            {
                SetUUID();
                Read_File(CommonFolder, "uuid.txt", ref uuid);
                uuid = (uuid ?? string.Empty).Trim();
            }
            return bForServer ? "_" + uuid : uuid;
        }

        /// <summary>Makes the id of this machine when it has none.</summary>
        public void SetUUID()
        {
            string uuid = string.Empty;
            if (!Read_File(CommonFolder, "uuid.txt", ref uuid) || string.IsNullOrEmpty((uuid ?? string.Empty).Trim()))
            {
                WriteFile(CommonFolder, "uuid.txt", Guid.NewGuid().ToString().ToUpperInvariant(), Encoding.ASCII);
            }
        }

        /// <summary>The device id the server gave this computer for an account; bFull adds the id prefix.</summary>
        public string GetDeviceId(string strUserName, bool bFull)
        {
            string deviceId = string.Empty;
            ReadFromIni(UserFolder(strUserName), IBWINSERVERINI, ELMERAIDRIVE, "DeviceId", ref deviceId);
            return bFull ? AppendDeviceId(deviceId) : deviceId;
        }

        /// <summary>The device id, server root and name of this computer for an account.</summary>
        public ComboBoxItemDeviceID GetDeviceInfo(string strUserName)
        {
            string deviceId = string.Empty, serverRoot = string.Empty;
            ReadFromIni(UserFolder(strUserName), IBWINSERVERINI, ELMERAIDRIVE, "DeviceId", ref deviceId);
            ReadFromIni(UserFolder(strUserName), IBWINSERVERINI, ELMERAIDRIVE, "ServerRoot", ref serverRoot);
            return new ComboBoxItemDeviceID { DeviceID = deviceId, ServerRoot = serverRoot, NickName = GetCompName(strUserName) };
        }

        /// <summary>
        /// Stores the device id and server root of an account in the registry under the product's
        /// key (the INI copy is written by the caller); bRemove deletes them.
        /// </summary>
        public void WriteDeviceIdToRegistry(string strDeviceId, string strServerRoot, string strUserName, bool bRemove)
        {
            string key = "SOFTWARE\\" + Resource("IDREGPATH", ELMERAIDRIVE) + "\\" + strUserName;
            WriteIntoRegistry("HKEY_CURRENT_USER", key, "D_ID", bRemove ? string.Empty : strDeviceId, "String");
            WriteIntoRegistry("HKEY_CURRENT_USER", key, "SR_ROOT", bRemove ? string.Empty : strServerRoot, "String");
        }

        /// <summary>
        /// Writes the device record of the local (portable) backup of an account:
        /// portable path\user\deviceinfo.xml with device id, server root and computer name.
        /// bOverwrite replaces a record already there.
        /// </summary>
        public void CreateLocalDBDeviceInfo(string strUserName, bool bOverwrite)
        {
            string folder = GetPortablePath(m_AppDataPath);
            if (string.IsNullOrEmpty(folder))
            {
                return;
            }
            string path = NativePath(folder + strUserName + "\\deviceinfo.xml");
            if (File.Exists(path) && !bOverwrite)
            {
                return;
            }
            ComboBoxItemDeviceID info = GetDeviceInfo(strUserName);
            WriteDeviceXml(path, info.ServerRoot, info.DeviceID, info.NickName);
        }

        /// <summary>Puts a new computer name into the device record of a local backup.</summary>
        public void UpdateMPCNameInLocalDBXML(string strServerRoot, string strLocalPath, string strUserName, string strCompName)
        {
            string path = NativePath(AddSeparator(strLocalPath) + "deviceinfo.xml");
            if (!Directory.Exists(Path.GetDirectoryName(path)))
            {
                return;
            }
            WriteDeviceXml(path, strServerRoot, GetDeviceId(strUserName, false), strCompName);
        }

        /// <summary>The port of a private cloud server for an account ("PORT" of its INI, 443 when not set).</summary>
        public string GetServerPortNumber(string strUserName)
        {
            string port = string.Empty;
            ReadFromIni(UserFolder(strUserName), IBWINSERVERINI, ELMERAIDRIVE, "PORT", ref port);
            return string.IsNullOrEmpty(port.Trim()) ? "443" : port.Trim();
        }

        /// <summary>The root of the chosen portable drive, e.g. "D:\" (from "PortableDrive" of the machine INI).</summary>
        public string GetPortableDrive(string strAppDataPath)
        {
            string drive = string.Empty;
            new Util(strAppDataPath, m_ExePath, m_ProfileName).ReadUserProfile(AddSeparator(strAppDataPath) + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref drive);
            drive = (drive ?? string.Empty).Trim().TrimEnd('\\').TrimEnd(':');
            return drive.Length == 0 ? string.Empty : drive + ":\\";
        }

        /// <summary>The folder of local backups on the portable drive, e.g. "D:\ElmeRaLocal\".</summary>
        public string GetPortablePath(string strAppDataPath)
        {
            string drive = GetPortableDrive(strAppDataPath);
            return drive.Length == 0 ? string.Empty : drive + ELMERAIDRIVE + "Local\\";
        }

        /// <summary>How the portable drive is reached ("PortableType" of the machine INI).</summary>
        public DriveConnectionType PortableDriveType
        {
            get
            {
                string type = string.Empty;
                ReadUserProfile(CommonFolder, IBWINIDRIVEINI, ELMERAIDRIVE, "PortableType", ref type);
                DriveConnectionType value;
                return Enum.TryParse(type.Trim(), true, out value) ? value : DriveConnectionType.Drive;
            }
        }

        private void WriteDeviceXml(string path, string serverRoot, string deviceId, string compName)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                XmlElement device = document.CreateElement("device");
                device.SetAttribute("server_root", serverRoot ?? string.Empty);
                device.SetAttribute("device_id", deviceId ?? string.Empty);
                device.SetAttribute("nick_name", compName ?? string.Empty);
                document.AppendChild(device);
                EnsureFolderOf(path);
                document.Save(path);
            }
            catch (Exception ex)
            {
                Write_Trace("WriteDeviceXml: " + ex.Message);
            }
        }
    }
}
