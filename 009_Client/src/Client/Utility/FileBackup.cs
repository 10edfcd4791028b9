using System;

using IDComponent.AppResource;
using IDComponent.Utility;

namespace Client.Utility
{
    /// <summary>
    /// Keeps, for each Windows user of this computer, which account backs up that user's files
    /// (section "FileBackup" of the machine INI, one key per Windows user).
    /// </summary>
    public class FileBackup
    {
        private readonly string m_LogPath;

        public FileBackup(string sLogPath)
        {
            m_LogPath = sLogPath;
        }

        /// <summary>
        /// Drops the record of the account that signed in before and records the new one.
        /// </summary>
        public void DeletePrevUserRecord(string sNewUser, string sWindowsUser)
        {
            try
            {
                Util objUtil = new Util(m_LogPath, UserDetails.GetUserDetailsObj().sEXEPath);
                objUtil.WriteUserProfile(m_LogPath + ResourceDictionary.Resources.GetResource("IBCOMMON") + "\\", ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI"), "FileBackup", sWindowsUser, sNewUser.Trim());
            }
            catch (Exception)
            {
            }
        }
    }
}
