using System;
using System.IO;

using IDComponent.AppResource;
using IDComponent.Utility;

namespace Client.Utility
{
    /// <summary>
    /// Brings the data of older versions to where this version keeps it: the common folder
    /// (IBCOMMON) of versions that kept it beside the program, or in the Windows user's own
    /// application data (build 955), moves to the application data folder; the "BackComp" flag
    /// in the machine INI records that this was done.
    /// </summary>
    public class BackWardCompatibe
    {
        private readonly string m_AppPath;
        private readonly string m_ExePath;
        private readonly string m_ProfileName;
        private readonly Util m_Util;
        private readonly string IBCOMMON;
        private readonly string IBWINIDRIVEINI;
        private readonly string ELMERAIDRIVE;

        public BackWardCompatibe(string sAppPath, string sExePath, string sProfileName)
        {
            m_AppPath = sAppPath;
            m_ExePath = sExePath;
            m_ProfileName = sProfileName;
            m_Util = new Util(sAppPath, sExePath, sProfileName);
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
        }

        /// <summary>
        /// Moves the common folder that older versions kept beside the program.
        /// </summary>
        public void MoveIBCommonData(string sAppPath)
        {
            MoveFolder(m_ExePath + IBCOMMON, sAppPath + IBCOMMON);
            m_Util.WriteUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BackComp", "1");
        }

        /// <summary>
        /// Moves the common folder that build 955 kept in the Windows user's application data.
        /// </summary>
        public void MoveOldIBCommonData(string sAppPath)
        {
            string oldFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), UserDetails.strPortable.Replace(" ", string.Empty));
            MoveFolder(Path.Combine(oldFolder, IBCOMMON), sAppPath + IBCOMMON);
        }

        /// <summary>
        /// Machine backups of older versions went under the profile-less set name; their
        /// schedule files are renamed to the machine backup set this version schedules.
        /// </summary>
        public void MachineBackupCompatibility(string sAppPath)
        {
            string common = sAppPath + IBCOMMON;
            if (!Directory.Exists(common))
            {
                return;
            }
            foreach (string userFolder in Directory.GetDirectories(common))
            {
                foreach (string file in Directory.GetFiles(userFolder, "MachineBackup*"))
                {
                    string target = Path.Combine(userFolder, Path.GetFileName(file).Replace("MachineBackup", Constants.SYSTEM_BKPSET));
                    if (!File.Exists(target))
                    {
                        File.Move(file, target);
                    }
                }
            }
        }

        /// <summary>
        /// Moves every file under source into target, keeping files already there, then removes
        /// the source folder.
        /// </summary>
        private void MoveFolder(string source, string target)
        {
            try
            {
                if (!Directory.Exists(source) || string.Equals(Path.GetFullPath(source), Path.GetFullPath(target), StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                {
                    string dest = Path.Combine(target, file.Substring(source.Length).TrimStart('\\', '/'));
                    Directory.CreateDirectory(Path.GetDirectoryName(dest));
                    if (!File.Exists(dest))
                    {
                        File.Move(file, dest);
                    }
                }
                Directory.Delete(source, true);
            }
            catch (Exception ex)
            {
                m_Util.Write_Trace("BackWardCompatibe: " + ex.Message);
            }
        }
    }
}
