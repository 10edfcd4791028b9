using System;
using System.Diagnostics;
using System.IO;
using IDComponent.Utility;

namespace BrimeRel
{
    /// <summary>
    /// Controls helper programs the monitor starts.
    /// </summary>
    class ApplicationController
    {
        private Util objUtil;

        public ApplicationController(Util objUtil)
        {
            this.objUtil = objUtil;
        }

        /// <summary>
        /// Ends every running copy of the given program ("SystemBackUp.exe" or "SystemBackUp")
        /// and waits up to five seconds for each to exit, so a fresh copy can be started.
        /// </summary>
        public void KillProcess(string exeName)
        {
            foreach (Process process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(exeName)))
            {
                try
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace("ApplicationController.KillProcess: " + exeName + " " + ex.Message);
                }
            }
        }
    }
}
