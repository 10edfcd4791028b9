using System.Diagnostics;
using System.IO;
using IDComponent.AppResource;
using IDComponent.Utility;

namespace AdvanceBackup.Exchange
{
    /// <summary>
    /// Helpers shared by the Exchange screens: running the Exchange helper programs and recording
    /// where and for which Exchange version a database backup set is made.
    /// </summary>
    public static class ExchangeUtil
    {
        private static string IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
        private static string IBWININI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
        private static string ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");

        /// <summary>
        /// Runs a helper program hidden and waits for it to end: the callers read the files it
        /// writes as soon as this returns.
        /// </summary>
        public static void ShellExecuteforSQlExchange(string strExePath, string strArguments)
        {
            string exePath = Path.DirectorySeparatorChar == '\\' ? strExePath : strExePath.Replace('\\', '/');
            ProcessStartInfo startInfo = new ProcessStartInfo(exePath, strArguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                WorkingDirectory = Path.GetDirectoryName(exePath)
            };
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Records the Exchange version ("ExchVersion", read by the service's monitor to pick the
        /// database backup) and the backup destination in the machine INI: APIEXCHANGE_LOCAL for a
        /// local backup (1), APIEXCHANGE_ONLINE for an online one (2), both for both (3). The
        /// Exchange screen shows the stored destination again on its next launch.
        /// </summary>
        public static void WriteDestinationAndVersion(string strDestination, string strVersion, int nBackupType)
        {
            string folder = Util.GetLocalPath() + IBCOMMON + "\\";
            Util objUtil = new Util(Util.GetLocalPath(), System.Windows.Forms.Application.StartupPath);

            objUtil.WriteUserProfile(folder, IBWININI, ELMERAIDRIVE, "ExchVersion", strVersion);
            if (nBackupType == 1 || nBackupType == 3)
            {
                objUtil.WriteUserProfile(folder, IBWININI, ELMERAIDRIVE, "APIEXCHANGE_LOCAL", strDestination);
            }
            if (nBackupType == 2 || nBackupType == 3)
            {
                objUtil.WriteUserProfile(folder, IBWININI, ELMERAIDRIVE, "APIEXCHANGE_ONLINE", strDestination);
            }
        }
    }
}
