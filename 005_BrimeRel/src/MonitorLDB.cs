using System;
using System.Collections.Generic;
using System.Threading;
using IDComponent.LDB;
using IDComponent.Utility;

namespace BrimeRel
{
    /// <summary>
    /// Keeps the local backup databases (LDB) of the signed-in accounts compact by merging their
    /// changes once a day.
    /// </summary>
    class MonitorLDB
    {
        private string APPPATH = string.Empty;
        private string EXEPATH = string.Empty;
        private Util objUtil;

        public MonitorLDB(string localPath, string exePath)
        {
            APPPATH = localPath;
            EXEPATH = exePath;
            objUtil = new Util(APPPATH, EXEPATH);
        }

        /// <summary>
        /// While the service runs (guid "BrimeRel"), merges each signed-in account's database
        /// every 24 hours, the first time an hour after the start.
        /// </summary>
        public void MonitorForLDBMerge(string guid)
        {
            int waitIntervalInMillSecs = 60 * 60 * 1000;
            while (guid.ToLowerInvariant() == "brimerel")
            {
                Thread.Sleep(waitIntervalInMillSecs);
                waitIntervalInMillSecs = 24 * 60 * 60 * 1000;
                foreach (KeyValuePair<string, string> profile in objUtil.GetLoggedInProfileUsers())
                {
                    EVSLDBOPerations ldb = EVSLDBOPerations.GetLDBObject(APPPATH, EXEPATH, profile.Key);
                    try
                    {
                        ldb.DB_InitializeDB(APPPATH, profile.Value, DBOpType.DB_RW, string.Empty);
                        ldb.DB_BackupMerge(profile.Value);
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("MonitorForLDBMerge: " + profile.Value + " " + ex.Message);
                    }
                    finally
                    {
                        ldb.DB_UnInitializeDB();
                    }
                }
            }
        }
    }
}
