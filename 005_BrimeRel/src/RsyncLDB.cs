/*
 * Rebuilds each signed-in rsync account's local backup database from a reindex listing the engine
 * fetches from the server. StartRsyncLDB checks the guid and runs RecreateForAllUsers on a
 * background thread. That method filters the profiles by application id and account type, reads
 * each account's password and key, and sets up a reindex run. Every record the engine lists is
 * written into that account's database, which is closed again whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IDComponent.AppResource;
using IDComponent.BackupRestore;
using IDComponent.LDB;
using IDComponent.Utility;

namespace BrimeRel
{
    /// <summary>
    /// Rebuilds the local backup database (LDB) of the signed-in rsync accounts from the server,
    /// so that their listings and restores are answered locally again after a restart.
    /// </summary>
    class RsyncLDB
    {
        private string GUID = string.Empty;
        private string APPPATH = string.Empty;
        private string EXEPATH = string.Empty;
        private string IBCOMMON = string.Empty;
        private string ELMERAIDRIVE = string.Empty;
        private string IBWINSERVERINI = string.Empty;
        private Util objUtil;

        public RsyncLDB(string sGuid, string localPath, string exePath)
        {
            GUID = sGuid;
            APPPATH = localPath;
            EXEPATH = exePath;
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            objUtil = new Util(APPPATH, EXEPATH);
        }

        /// <summary>
        /// Starts the rebuild on a thread of its own, for the service (guid "BrimeRel") only.
        /// </summary>
        public void StartRsyncLDB()
        {
            // The guid is lowercased first, so "BrimeRel" matches in any letter case.
            if (GUID.ToLowerInvariant() != "brimerel")
            {
                return;
            }
            Thread rsyncThread = new Thread(RecreateForAllUsers);
            // As a background thread it does not keep the process alive when the service exits.
            rsyncThread.IsBackground = true;
            rsyncThread.Start();
        }

        /// <summary>
        /// For each signed-in rsync account (application 4, ACCTYPE "IBWIN") the engine's reindex
        /// listing is stored record by record in the account's database.
        /// </summary>
        private void RecreateForAllUsers()
        {
            if (objUtil.ApplicationId != "4")
            {
                return;
            }
            // The key is the profile user and the value is the account name. Each pair is handled
            // on its own, and a failure ends only that pair's pass.
            foreach (KeyValuePair<string, string> profile in objUtil.GetLoggedInProfileUsers())
            {
                string username = profile.Value;
                // Declared outside the try so the finally can close it. It stays null when the
                // account is skipped or fails before the database is opened.
                EVSLDBOPerations ldb = null;
                try
                {
                    string accountType = string.Empty;
                    objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref accountType);
                    // The type is trimmed and compared ignoring case, so " ibwin " still counts.
                    if (!string.Equals(accountType.Trim(), Constants.OBMPIBWIN, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    EVSAPIParameters evsParam = new EVSAPIParameters();
                    // Fills the password and private key of the parameters in place.
                    objUtil.ReadEvsEncPswdPvtKey(username, false, ref evsParam.sPassword, ref evsParam.sPvtKey);
                    evsParam.Globals = new EVSGlobals();
                    evsParam.OperationTypes = new GlobalType.OperationTypes();
                    evsParam.OperationTypes.reindex = true;
                    evsParam.sUsername = username;
                    evsParam.sOpType = "reindex";
                    evsParam.bIsRsyncUser = true;
                    evsParam.bProxy = objUtil.GetProxyStatus();
                    evsParam.sLocalTemp = IBCOMMON + "\\" + username + "\\IDTEMP";
                    evsParam.sArgsFile = "RsyncLDBArgs.txt";
                    evsParam.sOutputFile = "OutputFile_RsyncLDB.txt";
                    evsParam.sErrorFile = "ErrorFile_RsyncLDB.txt";
                    evsParam.sProfileUser = profile.Key;

                    ldb = EVSLDBOPerations.GetLDBObject(APPPATH, EXEPATH, profile.Key);
                    // The database must be open before the engine runs, because the callback below
                    // writes into it.
                    ldb.DB_InitializeDB(APPPATH, username, DBOpType.DB_BACKUP, string.Empty);
                    EVSOperations evsOperations = new EVSOperations(APPPATH, EXEPATH, true);
                    // The lambda captures ldb, so every listed record goes straight into this
                    // account's database while the engine runs.
                    evsOperations.AuthListOutputReceived += record => ldb.DB_RecreateDatabase(record);
                    if (!evsOperations.EVS_API_EXECUTE(evsParam, null))
                    {
                        // A failed run is only traced; the loop goes on with the next profile.
                        objUtil.Write_Trace("RsyncLDB: rebuilding the database of " + username + " failed: " + evsParam.sErrors);
                    }
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace("RsyncLDB: " + username + " " + ex.Message);
                }
                finally
                {
                    if (ldb != null)
                    {
                        // Runs after a skip, a failure or an exception alike, so no opened
                        // database is left open.
                        ldb.DB_UnInitializeDB();
                    }
                }
            }
        }
    }
}
