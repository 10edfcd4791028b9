using System.Collections.Generic;
using System.Threading;
using IDComponent.AppResource;
using IDComponent.Utility;

namespace BrimeRel
{
    /// <summary>
    /// Open-file backup: files in use are read from a shadow copy, which needs the shadow copy
    /// service running.
    /// </summary>
    class OpenFile
    {
        private string APPPATH = string.Empty;
        private string EXEPATH = string.Empty;
        private string IBCOMMON = string.Empty;
        private string OPENFILEPATH = string.Empty;
        private Util objUtil;

        public OpenFile(string localPath, string exePath)
        {
            APPPATH = localPath;
            EXEPATH = exePath;
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            OPENFILEPATH = ResourceDictionary.Resources.GetResource("openfilepath");
            objUtil = new Util(APPPATH, EXEPATH);
        }

        /// <summary>
        /// Without holding up the caller: when a signed-in account has a temporary path for open
        /// files set (its open-file backup is on), starts the shadow copy service.
        /// </summary>
        public void StartVSS()
        {
            Thread vssThread = new Thread(() =>
            {
                foreach (KeyValuePair<string, string> profile in objUtil.GetLoggedInProfileUsers())
                {
                    string tempPath = string.Empty;
                    objUtil.Read_File(APPPATH + IBCOMMON + "\\" + profile.Value + "\\", OPENFILEPATH, ref tempPath);
                    if (!string.IsNullOrEmpty(tempPath.Trim()))
                    {
                        new VSSAPISnapshot(APPPATH, EXEPATH).StartVSSFromAPI();
                        return;
                    }
                }
            });
            vssThread.IsBackground = true;
            vssThread.Start();
        }
    }
}
