namespace IDComponent.Deduplication.Indexing
{
    using System;
    using System.IO;
    using IDComponent.BackupRestore;
    using IDComponent.Utility;

    /// <summary>
    /// Finds the last file index number of a dedup account from its server database: the engine
    /// (operation "last-index") writes it to LastIndex.txt in the profile's data folder as one
    /// element with index and db_time; the number and the database time are then kept in the
    /// user's server profile.
    /// </summary>
    public class LastIndexFinder
    {
        /// <summary>The engine's output file, relative to the profile's data folder.</summary>
        public string FilePath
        {
            get { return "IDTEMP" + Path.DirectorySeparatorChar + "LastIndex.txt"; }
        }

        /// <summary>Runs the engine's last-index operation for the user of the profile.</summary>
        public bool ExecuteLastIndexCommand(string sUsername, string sProfileName)
        {
            string appPath = Util.GetAppDataPath();
            Util util = new Util(appPath, AppDomain.CurrentDomain.BaseDirectory, sProfileName);
            string password = string.Empty, pvtKey = string.Empty;
            util.Read_File(appPath + Util.IBCOMMON + "\\" + sUsername + "\\", sUsername + ".txt", ref password);
            util.GetPvtKey(sUsername, ref pvtKey);
            EVSGlobals globals = new EVSGlobals();
            globals.DeviceId = util.GetDeviceInfo(sUsername).DeviceID;
            EVSAPIParameters parameters = new EVSAPIParameters();
            parameters.IntialiseEVSAPIParameters(globals, new GlobalType.OperationTypes(), new GlobalType.SearchMethods(), new GlobalType.RenameDetail(), sUsername, Util.DecryptPwd(password), "LastIndex_term.txt", "", "", "LastIndex.txt", "ErrorFile_LastIndex.txt", "", "LastIndex_Args.txt", "", sProfileName + "\\IDTEMP", "", "", pvtKey, 1, util.GetProxyStatus(),
                0, false, "", string.Empty, "last-index", false, "443", string.Empty, false, "0", "", 0, false, sProfileName, false, true, true, false, "", false, false, "", false);
            return new EVSOperations(appPath, AppDomain.CurrentDomain.BaseDirectory, false).EVS_API_EXECUTE(parameters, null);
        }

        /// <summary>Reads the index number and database time from the engine's output file.</summary>
        public void GetLastIndexNumber(string sFile, ref string sLastIndex, ref string sDBTime)
        {
            if (!File.Exists(sFile))
            {
                return;
            }
            string content = File.ReadAllText(sFile);
            sLastIndex = Util.GetAttributeValue("index=\"", content);
            sDBTime = Util.GetAttributeValue("db_time=\"", content);
        }

        /// <summary>Finds the user's last index for the current profile and keeps it in the server profile.</summary>
        public void FindLastIndexAndSave(string sUsername)
        {
            string profile = Util.CurrentUser(Util.GetAppDataPath());
            if (!ExecuteLastIndexCommand(sUsername, profile))
            {
                return;
            }
            string index = string.Empty, time = string.Empty;
            GetLastIndexNumber(Util.GetAppDataPath() + profile + Path.DirectorySeparatorChar + FilePath, ref index, ref time);
            Util util = new Util(Util.GetAppDataPath(), AppDomain.CurrentDomain.BaseDirectory);
            if (!string.IsNullOrEmpty(index))
            {
                util.WriteUserServerProfile("FileIndexNumber", index, sUsername);
            }
            if (!string.IsNullOrEmpty(time))
            {
                util.WriteUserServerProfile("LastServerDBFileCreationTime", time, sUsername);
            }
        }
    }
}
