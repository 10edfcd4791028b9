/*
 * Runs ArchiveCleanup.AutoArchiveCleanup for a given guid in an endless timed loop, using the
 * paths passed to the constructor and the application id read from resources.
 */
using System;

using IDComponent.Utility;
using IDComponent.AppResource;
using IDComponent.Utility.AutoSync;
using System.Threading;

namespace BrimeRel
{
    public class AutoSync
    {

        #region Internal Variables
        private Util objUtil;
        private string IBCOMMON = string.Empty;
        private string APPPATH = string.Empty;
        private string EXEPATH = string.Empty;
        private string GUID = string.Empty;
        private string APPLICATIONID = string.Empty;
        #endregion

        #region Constructor
        public AutoSync(string sAppPath, string sExePath)
        {

            APPPATH = sAppPath;
            EXEPATH = sExePath;
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            APPLICATIONID = ResourceDictionary.Resources.GetResource("Id");
            objUtil = new Util(APPPATH, EXEPATH);
        }

        #endregion

        #region Freshdelta Archive Cleanup
        /// <summary>
        /// Blocks its thread for good: the first cleanup runs after 20 seconds, then one every 24
        /// hours (86,400,000 ms, within int range). It never returns true; it returns false only on
        /// an exception, which also stops further cleanups.
        /// </summary>
        public bool StartAutoCleanup(string guid)
            {
            ArchiveCleanup objCleanDelta = null;

            int waitIntervalInMillSecs = 0;

            try
            {
                objCleanDelta = new ArchiveCleanup(APPPATH, EXEPATH, APPLICATIONID);
                waitIntervalInMillSecs = 20 * 1000;

                while (true)
                {
                    Thread.Sleep(waitIntervalInMillSecs);
                    objCleanDelta.AutoArchiveCleanup(guid);
                    waitIntervalInMillSecs = 24 * 60 * 60 * 1000;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in StartAutoCleanup + " + ex.Message);
                return false;
            }
        }
        #endregion
        
    }
}
