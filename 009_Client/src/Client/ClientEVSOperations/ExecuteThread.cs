/*
 * Runs one client operation for the main window and reports whether it succeeded. ThreadInterface
 * picks the port, builds an EVSOperations object and calls LaunchThread. LaunchThread either hands
 * Backup and Restore to a separate process as a command over the shared TCP client, or starts a
 * worker thread. That thread calls the EVS API or, for private-cloud quota requests, posts to a
 * quota web endpoint. The worker thread or the TCP event handlers set the volatile THREAD_ENGINE_*
 * flags, while ThreadInterface polls them on the UI thread, joins the worker and turns the error
 * flag and sEVSErrors into its result.
 */
using IDComponent;
using IDComponent.Utility;
using IDComponent.Connect;
using System;
using System.Threading;
using System.Windows.Forms;
using System.Web;
using Client.Utility;
using Client.Forms;
using IDComponent.TCP;

namespace Client.ClientEVSOperations
{
    /* This is the ExecuteThread class */
    class ExecuteThread
    {
        #region Private variables

        // Threading info
        private Thread thrBackupEnum;

        #endregion

        /// <summary>
        /// Completion flag polled by ThreadInterface and checked by GetError. The worker thread or
        /// the TCP handlers set it, and LaunchThread resets it before each run. It is volatile so
        /// the polling loop on the UI thread sees writes made on other threads.
        /// </summary>
        public volatile bool THREAD_ENGINE_COMPLETE;
        /// <summary>
        /// True when the last run failed. It is set from the EVS API result in ThreadMethod, on an
        /// exception in QuotaThreadMethod, or from the negated Result of a BackupRestoreResult
        /// message.
        /// </summary>
        private volatile bool THREAD_ENGINE_ERROR;
        /// <summary>
        /// Read by GetBackupThreadStatus. It is raised after a launch when neither abort nor cancel
        /// is flagged, and lowered at the end of ThreadMethod.
        /// </summary>
        private volatile bool THREAD_ENGINE_STATUS;

        // Output and error information
        private string sEVSErrors = string.Empty;
        /// <summary>
        /// ThreadMethod copies the engine's output and error log paths here; QuotaThreadMethod also
        /// assigns sOutData.
        /// </summary>
        public string sOutData = "";
        public string sErrorData = "";

        /// <summary>
        /// Resource values loaded in the constructor and passed to every ReadUserProfile and
        /// ReadServerProfile call in this class.
        /// </summary>
        string IBWINSERVERINI = string.Empty;
        string IBWINIDRIVEINI = string.Empty;
        string ELMERAIDRIVE = string.Empty;
        string IBCOMMON = string.Empty;

        /* ExecuteThread initialisation */
        public ExecuteThread()
        {
            // These must be loaded before any launch, because each profile lookup below passes
            // them along.
            IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
        }

        /* Join backup thread */
        private bool JoinBackupThread()
        {
            try
            {
                // thrBackupEnum is only created on the non-Backup/Restore path. After a Backup or
                // Restore launch on a fresh instance this returns false without waiting, and the
                // TCP handlers signal the end of the run instead. An exception from Join also
                // gives false.
                if (thrBackupEnum != null)
                {
                    thrBackupEnum.Join();
                }
                else
                    return false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /* To return the backup thread status */
        public bool GetBackupThreadStatus()
        {
            try
            {
                // True only when a worker thread object exists and THREAD_ENGINE_STATUS is set.
                // Backup and Restore create no thread, so they report false here unless an earlier
                // launch on this instance created one.
                if (thrBackupEnum != null)
                {
                    if (THREAD_ENGINE_STATUS == true)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /* To get error while backup arises */
        public bool GetError(ref string sErrors)
        {
            try
            {
                // While the run is still in progress this returns true and leaves sErrors
                // unchanged, so a true result alone does not mean success.
                if (THREAD_ENGINE_COMPLETE == true)
                {
                    // wait for the thread to exit
                    JoinBackupThread();
                    // After the join, failure copies sEVSErrors out and returns false, and success
                    // clears sErrors.
                    if (THREAD_ENGINE_ERROR == false)
                    {
                        sErrors = "";
                        return true;
                    }
                    else
                    {
                        sErrors = sEVSErrors;
                        return false;
                    }
                }
                else
                    return true;
            }
            catch
            {
                return false;
            }
        }


        /* To launch the thread */
        private void LaunchThread(IDComponent.BackupRestore.EVSOperations objExecute, GlobalOperation objEngine, GlobalType.OperationTypes strucOptType, GlobalType.SearchMethods strucSearch, GlobalType.RenameDetail strucRename, bool otherRestore, object param = null)
        {
            try
            {
                string sServerAddrFromIni = string.Empty;
                // Both flags are reset before any work starts, so results from an earlier run on
                // this instance cannot end the polling loop early.
                THREAD_ENGINE_COMPLETE = false;
                THREAD_ENGINE_ERROR = false;

                EVSGlobals evsGlobals = new IDComponent.Utility.EVSGlobals();
                
                // BackupThread runs on the calling thread, builds and sends a command, and
                // returns. Completion arrives later through Instance_MessageReceived or
                // Instance_ServerStopped.
                if ((objEngine.OpType == "Backup") || (objEngine.OpType == "Restore"))
                {
                    BackupThread(objEngine, otherRestore, param);
                }
                else
                {
                    Util objUtil = new Util(objEngine.sLogPath, objEngine.sEXEPath);
                    objUtil.ReadUserProfile(objEngine.sAppPath + IBCOMMON + "\\" + objEngine.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "DATACENTER", ref sServerAddrFromIni);
                    // The DATACENTER profile value picks the route. For example, "PrivateCloud"
                    // uppercases to PRIVATECLOUD and sends getquota to QuotaThreadMethod; every
                    // other operation, and getquota with any other value, goes to ThreadMethod.
                    if (objEngine.OpType == "getquota" && sServerAddrFromIni.ToUpper() == "PRIVATECLOUD")
                        thrBackupEnum = new Thread(() => QuotaThreadMethod(objEngine, objUtil, false));
                    else
                        thrBackupEnum = new Thread(() => ThreadMethod(objExecute, objEngine, strucOptType, strucSearch, strucRename, param));
                    // Start returns at once, so the caller learns the outcome only through the
                    // flags.
                    thrBackupEnum.Start();
                }
                // The status flag is raised only when neither abort nor cancel is flagged on the
                // EVSGlobals instance created above.
                if (evsGlobals.OPER_ABORT == false && evsGlobals.OPER_CANCEL == false)
                    THREAD_ENGINE_STATUS = true;
            }
            catch (Exception ex)
            {
                // Creation errors are written to the trace log using paths from a new
                // GlobalOperation, and are not rethrown.
                GlobalOperation objOps = new GlobalOperation();
                Util objUtil = new Util(objOps.sLogPath, objOps.sEXEPath);
                objUtil.Write_Trace("Error in backup thread creation - " + ex.ToString());
            }
        }

        /// <summary>
        /// Runs on the worker thread. It sets THREAD_ENGINE_COMPLETE only after the response has
        /// been written to the output file. Any exception is swallowed, and in that case the error
        /// flag and the completion flag are both set.
        /// </summary>
        private void QuotaThreadMethod(GlobalOperation objEngine, Util objUtil, bool bProxy)
        {
            string sServerAddrIni = string.Empty, sWebPort = string.Empty, sPostArguments = string.Empty, sOutputFile = string.Empty, sDataCenterType = string.Empty;

            HttpConnect objHttpConnect = new HttpConnect(objEngine.sLogPath, objEngine.sEXEPath);
            Parser evsParser = new Parser();
            AttributeDetails attributeDetails = new AttributeDetails();

            #region get tcp3 server
            try
            {
                // The data-center type decides which profile key holds the quota server address.
                // LOCALPRIVATECLOUD in any case reads QUOTASERVERIP; anything else, including
                // empty, reads QUOTASERVER.
                objUtil.ReadUserProfile(objEngine.sLogPath + this.IBCOMMON + "\\" + objEngine.sUsername.Trim() + "\\", IBWINSERVERINI, this.ELMERAIDRIVE, "DATACENTERTYPE", ref sDataCenterType);

                if (!string.IsNullOrEmpty(sDataCenterType) && sDataCenterType.ToUpper() == "LOCALPRIVATECLOUD")
                    objUtil.ReadServerProfile(objEngine.sLogPath + this.IBCOMMON + "\\", IBWINSERVERINI, ELMERAIDRIVE, "QUOTASERVERIP", objEngine.sUsername.Trim(), objEngine.sPassword.Trim(), ref sServerAddrIni);
                else
                    objUtil.ReadServerProfile(objEngine.sLogPath + IBCOMMON + "\\", IBWINSERVERINI, ELMERAIDRIVE, "QUOTASERVER", objEngine.sUsername.Trim(), objEngine.sPassword.Trim(), ref sServerAddrIni);

                // The trimmed credentials are URL-encoded into a form body, e.g. a user name "a b"
                // becomes uid=a+b.
                sPostArguments = "uid=" + HttpUtility.UrlEncode(objEngine.sUsername.Trim()) + "&pwd=" + HttpUtility.UrlEncode(objEngine.sPassword.Trim());
                objUtil.ReadServerProfile(objEngine.sLogPath + this.IBCOMMON + "\\", IBWINSERVERINI, ELMERAIDRIVE, "WEBPORT", objEngine.sUsername.Trim(), objEngine.sPassword.Trim(), ref sWebPort);

                // A configured web port is appended, e.g. address host and port 8080 give
                // host:8080; with no port the address is used as read.
                if (!string.IsNullOrEmpty(sWebPort))
                {
                    sServerAddrIni = sServerAddrIni + ":" + sWebPort;
                }

                #region Get Quota API
                // For getquota this yields /evs/getAccountQuota?. ExecutePost sends the form body
                // with POST and returns a value in sOutputFile, which is then passed to
                // WriteintoUTF8file.
                string sRESTAPIName = GetRESRAPIName(objEngine.OpType);

                HttpConnect objProxyConnect = new HttpConnect(objEngine.sLogPath, objEngine.sEXEPath);
                Main_UI mainUI = (Main_UI)System.Windows.Forms.Application.OpenForms["Main_UI"];
                objProxyConnect.AuthListOutputReceived += new HttpConnect.AuthListOutputHandler(httpConnect_AuthListOutputReceived);

                objHttpConnect.ExecutePost(sServerAddrIni, sRESTAPIName, sPostArguments, bProxy, "POST", out sOutputFile, "application/x-www-form-urlencoded");
                this.sOutData = objEngine.sOutputLog;
                // The write receives the app path joined with the local temp folder, the output
                // log path and the value returned by ExecutePost.
                objUtil.WriteintoUTF8file(objEngine.sAppPath + "\\" + objEngine.sLocalTemp + "\\", this.sOutData, sOutputFile, true);

                THREAD_ENGINE_COMPLETE = true;
                #endregion
            }
            catch
            {
                THREAD_ENGINE_ERROR = true;
                THREAD_ENGINE_COMPLETE = true;
            }
            #endregion
        }

        /*  Default authlist output received method */
        void httpConnect_AuthListOutputReceived(string authlist)
        {
            Main_UI mainUI = (Main_UI)System.Windows.Forms.Application.OpenForms["Main_UI"];
        }

        /* To get the rest api name for the operation */
        private string GetRESRAPIName(string sOptType)
        {
            string sRESTAPIName = string.Empty;
            try
            {
                // Matching is exact and case-sensitive. Any other operation type, including null,
                // returns the empty string.
                switch (sOptType)
                {
                    case "getquota":
                        sRESTAPIName = "/evs/getAccountQuota?";
                        break;
                    case "getdevicelist":
                        sRESTAPIName = "/evs/listDevices?";
                        break;
                    case "createbucket":
                        sRESTAPIName = "/evs/createBucket?";
                        break;
                    case "updatenicname":
                        sRESTAPIName = "/evs/updateNickname";
                        break;
                }
                return sRESTAPIName;
            }
            catch (Exception)
            {
                return sRESTAPIName;
            }
        }

        
        /* To create the thread method */
        private void ThreadMethod(IDComponent.BackupRestore.EVSOperations objExecute, GlobalOperation objEngine, GlobalType.OperationTypes strucOptType, GlobalType.SearchMethods strucSearch, GlobalType.RenameDetail strucRename, object param = null)
        {
            string loggedUser = "";
            string syncUsername = string.Empty;
            string syncPassword = string.Empty;
            string destinationPath = string.Empty;

            EVSGlobals evsGlobals = new EVSGlobals();

            Util objUtil = new Util(objEngine.sLogPath, objEngine.sEXEPath);
            // CreateTimeStampFile fills loggedUser, which is passed into the EVS API parameters
            // below.
            Util.CreateTimeStampFile(ref loggedUser);

            // These are the same log paths handed to IntialiseEVSAPIParameters below.
            sOutData = objEngine.sOutputLog;
            sErrorData = objEngine.sErrorLog;

            string sNoMirrorPath = string.Empty;
            // A MIRROR value of "0" marks the run as having no mirror path; any other value,
            // including empty, clears the mark.
            objUtil.ReadUserProfile(objEngine.sAppPath + IBCOMMON + "\\" + objEngine.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "MIRROR", ref sNoMirrorPath);
            if (sNoMirrorPath == "0")
            {
                objEngine.bNoMirrorPath = true;
            }
            else
            {
                objEngine.bNoMirrorPath = false;
            }

            /*
			 * If no enc values For OFB cases set enc type to null,since pvt key algo is same as FTP
			 */

            if (!UserDetails.GetUserDetailsObj().bIsRsyncUser)
            {
                // For non-rsync users an empty or null private key is replaced with DEFAULTACCOUNT
                // on objEngine itself, so the change stays on that GlobalOperation for later runs.
                if (objEngine.sPvtKey == null || objEngine.sPvtKey == "")
                {
                    objEngine.sPvtKey = "DEFAULTACCOUNT";
                }
            }

            // nPortable becomes the application type that selects the sync and mirror branches
            // below.
            evsGlobals.IDRIVEAPPLICATION = objEngine.nPortable;
            evsGlobals.sPortablePath = objEngine.sPortablePath;

            /* If it is SyncLocation Backup */
            if (objUtil.IsSyncEnabled(objEngine.sUsername) && objEngine.nPortable == Convert.ToInt16(ApplicationType.SYNC) && !strucOptType.getquotasize)
            {
                syncUsername = Client.Utility.UserDetails.GetUserDetailsObj().sSyncUsername;
                syncPassword = Client.Utility.UserDetails.GetUserDetailsObj().sSyncPassword;
                evsGlobals.sPortablePath = evsGlobals.sPortablePath.Replace("\\" + UserDetails.GetUserDetailsObj().sUsername + "\\", "\\" + UserDetails.GetUserDetailsObj().sSyncUsername + "\\");
                destinationPath = objEngine.sSourcePath.Replace("\\" + UserDetails.GetUserDetailsObj().sUsername + "\\", "\\" + UserDetails.GetUserDetailsObj().sSyncUsername + "\\");
            }
            else
            {
                // Otherwise the main account credentials and the unchanged source path are used.
                syncUsername = Client.Utility.UserDetails.GetUserDetailsObj().sUsername;
                syncPassword = Client.Utility.UserDetails.GetUserDetailsObj().sPassword;
                destinationPath = objEngine.sSourcePath;
            }

            EVSAPIParameters evsAPIParameters = new EVSAPIParameters();

            evsGlobals.DeviceId = objEngine.deviceID;

            /* For Mapped Drive Backup */
            if (objEngine.bIsLocalBackup)
            {
                // For local backups the device ID also serves as the device name.
                evsGlobals.DeviceName = objEngine.deviceID;
            }

            // Defaults to "0". It is read from the profile only for MIRROR application runs that
            // search trash or empty it.
            string isTrashOptimizedDB = "0";
            if (evsGlobals.IDRIVEAPPLICATION == Convert.ToInt16(ApplicationType.MIRROR))
            {
                if (strucSearch.Trash || strucOptType.emptyTrash)
                {
                    objUtil.ReadUserProfile(Util.GetLocalPath() + IBCOMMON + "\\" + objEngine.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "IsOptimizedDB", ref isTrashOptimizedDB);
                }
            }

            // The trash flag near the end of the argument list is true when the profile reported
            // "1" or the engine marks a trash restore. After execution, the error text is read
            // back from evsAPIParameters.sErrors.
            evsAPIParameters.IntialiseEVSAPIParameters(evsGlobals, strucOptType, strucSearch, strucRename, syncUsername, syncPassword, objEngine.sTerminateFile, objEngine.sFilesFrom, destinationPath, objEngine.sOutputLog, objEngine.sErrorLog, objEngine.sCancelFile, objEngine.sArgsFile, objEngine.sDestPath, objEngine.sLocalTemp, "", sEVSErrors, objEngine.sPvtKey, objEngine.nTotRetryCount, objEngine.GetProxyStatus(), 0, false, loggedUser, string.Empty, objEngine.OpType, UserDetails.GetUserDetailsObj().bIsRsyncUser, objEngine.sPortNum, string.Empty, objEngine.bNoMirrorPath, "0", objEngine.sSSLExeName, 0, objEngine.bIsLocalBackup, Util.CurrentUser(objEngine.sAppPath), objEngine.org_loc_restore, UtilDedup.Instance.IsDedupServer, UtilDedup.Instance.IsDedupUser, objEngine.IsImpersonationRequired, "", false, isTrashOptimizedDB == "1" || objEngine.isTrashRestore, "", false);

            if (UtilDedup.Instance.IsDedupServer)
            {
                // On a dedup server the device name set during initialisation is replaced with the
                // device ID.
                evsAPIParameters.DeviceName = objEngine.deviceID;
            }

            // An empty device ID uses the short EVS_API_EXECUTE overload; otherwise the overload
            // that also takes the device ID and device name runs. Both paths set the flags the
            // same way.
            if (objEngine.deviceID == string.Empty)
            {
                if (objExecute.EVS_API_EXECUTE(evsAPIParameters, param))
                {
                    // sEVSErrors is refreshed on success too. If a successful call still reports
                    // text, ThreadInterface returns false.
                    sEVSErrors = evsAPIParameters.sErrors;
                    THREAD_ENGINE_ERROR = false;
                }
                else
                {
                    sEVSErrors = evsAPIParameters.sErrors;
                    THREAD_ENGINE_ERROR = true;
                }
                // These two messages, compared without case, open the private key screen on the
                // main form. A StatusKey of "1", empty or null passes true as the third argument;
                // any other value passes false.
                if (sEVSErrors.ToLowerInvariant() == "encryption verification failed" || sEVSErrors.ToLowerInvariant() == "private encryption key should have minimum 4 characters")
                {
                    Main_UI lv = (Main_UI)System.Windows.Forms.Application.OpenForms["Main_UI"];
                    Login frmLogin = new Login();
                    string sStatuskey = string.Empty;
                    objUtil.ReadUserProfile(objEngine.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref sStatuskey);
                    objUtil.Write_Trace("CreateNewLocation:Pvt Key Verification Failed");
                    if (sStatuskey == "1" || sStatuskey == "" || sStatuskey == null)
                    {
                        lv.ShowPrivateKeyScreen(frmLogin, objEngine.sUsername, objEngine.sPassword, true, true);
                    }
                    else
                    {
                        lv.ShowPrivateKeyScreen(frmLogin, objEngine.sUsername, objEngine.sPassword, false, true);
                    }
                }
                // Completion is raised after the error text and error flag are stored, so
                // ThreadInterface reads a finished result once its loop exits.
                THREAD_ENGINE_COMPLETE = true;
                THREAD_ENGINE_STATUS = false;
                return;
            }

            /* To execute final API */
            if (objExecute.EVS_API_EXECUTE(evsAPIParameters, string.Empty, objEngine.deviceID, string.Empty, evsAPIParameters.DeviceName, param))
            {
                sEVSErrors = evsAPIParameters.sErrors;
                THREAD_ENGINE_ERROR = false;
            }
            else
            {
                sEVSErrors = evsAPIParameters.sErrors;
                THREAD_ENGINE_ERROR = true;
            }       
            // Same private key handling as in the empty device ID branch.
            if (sEVSErrors.ToLowerInvariant() == "encryption verification failed" || sEVSErrors.ToLowerInvariant() == "private encryption key should have minimum 4 characters")
            {
                Main_UI lv = (Main_UI)System.Windows.Forms.Application.OpenForms["Main_UI"];
                Login frmLogin = new Login();
                string sStatuskey = string.Empty;
                objUtil.ReadUserProfile(objEngine.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref sStatuskey);
                objUtil.Write_Trace("CreateNewLocation:Pvt Key Verification Failed");
                if (sStatuskey == "1" || sStatuskey == "" || sStatuskey == null)
                {
                    lv.ShowPrivateKeyScreen(frmLogin, objEngine.sUsername, objEngine.sPassword, true, true);
                }
                else
                {
                    lv.ShowPrivateKeyScreen(frmLogin, objEngine.sUsername, objEngine.sPassword, false, true);
                }
            }
            THREAD_ENGINE_COMPLETE = true;
            // Lowering the status makes GetBackupThreadStatus stop reporting an active worker.
            THREAD_ENGINE_STATUS = false;
        }

        /* To get the device name */
        private static string GetDeviceName()
        {
            string DeviceName = string.Empty;
            try
            {
                // Reads the selected device from the main form's combo box. Off the UI thread the
                // read is marshalled through Invoke, because WinForms controls must be accessed on
                // the thread that created them.
                Main_UI listView = (Main_UI)System.Windows.Forms.Application.OpenForms["Main_UI"];
                ComboBox listComboBox = listView.cmbbox_DeviceList;

                var item = new object();
                if (listComboBox.InvokeRequired)
                {
                    listComboBox.Invoke(new MethodInvoker(() => item = listComboBox.SelectedItem));
                }
                else
                {
                    item = listComboBox.SelectedItem;
                }

                // With a selection its NickName is returned; with none, the computer name for the
                // current user is used. Any exception, such as the main form not being open,
                // yields an empty string.
                if (item != null)
                {
                    DeviceName = (item as ComboBoxItemDeviceID).NickName;
                }
                else
                {
                    GlobalOperation objOps = new GlobalOperation();
                    Util objUtil = new Util(objOps.sLogPath, objOps.sEXEPath);
                    DeviceName = objUtil.GetCompName(objOps.sUsername);
                }
            }
            catch (Exception)
            {
            }
            return DeviceName;
        }

        /* To get the disk ID */
        private static string GetDiskId(string userName = "")
        {
            string deviceId = string.Empty;
            try
            {
                Main_UI listView = (Main_UI)System.Windows.Forms.Application.OpenForms["Main_UI"];
                ComboBox listComboBox = listView.cmbbox_DeviceList;

                var item = new object();
                if (listComboBox.InvokeRequired)
                {
                    listComboBox.Invoke(new MethodInvoker(() => item = listComboBox.SelectedItem));
                }
                else
                {
                    item = listComboBox.SelectedItem;
                }

                // The selected device ID is used only for dedup server users. Otherwise, or with
                // no selection, the computer name is returned.
                if (item != null && UtilDedup.Instance.IsDedupServerUser(userName))
                {
                    deviceId = (item as ComboBoxItemDeviceID).DeviceID;
                    // When the ID starts with 5c0b and ends with 4b5z, three characters are cut
                    // from each end, e.g. an ID of length 20 becomes length 14.
                    if (deviceId.StartsWith("5c0b") && deviceId.EndsWith("4b5z"))
                    {
                        deviceId = deviceId.Substring(3);
                        deviceId = deviceId.Substring(0, deviceId.Length - 3);
                    }
                }
                else
                {
                    GlobalOperation objOps = new GlobalOperation();
                    Util objUtil = new Util(objOps.sLogPath, objOps.sEXEPath);
                    deviceId = objUtil.GetCompName(objOps.sUsername);
                }
            }
            catch (Exception)
            {
            }
            return deviceId;
        }

        /* To start the backup operation */
        private void BackupThread(GlobalOperation objEngine, bool otherRestore, object param = null)
        {
            IDComponent.BackupRestore.Backup objBackup = new IDComponent.BackupRestore.Backup();
            Util objUtil = new Util(objEngine.sLogPath, objEngine.sEXEPath);

            // The handlers are attached before the command is sent, so a result message or server
            // stop that follows cannot be missed. Each handler detaches itself once it fires.
            TCPClientWrapper.Instance.MessageReceived += Instance_MessageReceived;
            TCPClientWrapper.Instance.ServerStopped += Instance_ServerStopped;

            // The struct carries the settings for the backup or restore process and is turned into
            // the command text by CommandBuilder below.
            GlobalType.StructParams m_objStructParam = new GlobalType.StructParams();

            m_objStructParam.deviceId = objEngine.deviceID;
            m_objStructParam.sUsername = objEngine.sUsername;
            m_objStructParam.sPassword = objEngine.sPassword;
            m_objStructParam.sPvtKey = objEngine.sPvtKey;
            m_objStructParam.sSourcePath = objEngine.sSourcePath;
            m_objStructParam.sDestination = objEngine.sDestPath;
            m_objStructParam.nRetryCnt = objEngine.nTotRetryCount;
            m_objStructParam.sCLUTempPath = objEngine.sLocalTemp;
            m_objStructParam.sOpType = objEngine.OpType;
            m_objStructParam.OpName = objEngine.OpName;
            m_objStructParam.bProxy = objEngine.GetProxyStatus();
            m_objStructParam.sCLUCloseFile = objEngine.sTerminateFile;
            m_objStructParam.sAppDataPath = objEngine.sLogPath;
            m_objStructParam.sExePath = objEngine.sEXEPath;
            m_objStructParam.sVSSTemp = objEngine.sVSSTempPath;
            m_objStructParam.sBWFile = objEngine.sBWfile;
            // The app ID comes from the Id resource, passed through ConvertToType and then parsed
            // as Int16.
            m_objStructParam.nAppID = Int16.Parse(Util.ConvertToType("int16", IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Id")));
            m_objStructParam.sPortablePath = objEngine.sPortablePath;
            m_objStructParam.sSessionFile = objEngine.sSessionFile;
            m_objStructParam.bRsync = UserDetails.GetUserDetailsObj().bIsRsyncUser;
            // Dedup servers always use port 443; other servers keep the port chosen in
            // ThreadInterface.
            m_objStructParam.sPortNum = UtilDedup.Instance.IsDedupServer ? "443" : objEngine.sPortNum;
            m_objStructParam.sBksetFile = objEngine.sBkpsetFile;
            m_objStructParam.sCuttoffTime = "";
            m_objStructParam.sRestoreVersion = objEngine.sRestoreVersion;
            m_objStructParam.bIsLocalBackup = objEngine.bIsLocalBackup;
            m_objStructParam.IsMappedDriveBackup = objEngine.IsMappedDriveBackup;
            m_objStructParam.IsImpersonationRequired = objEngine.IsImpersonationRequired;
            m_objStructParam.sProfileUser = Util.CurrentUser(m_objStructParam.sAppDataPath);

            m_objStructParam.isTrashRestore = objEngine.isTrashRestore;
            m_objStructParam.IsSnapshotRestore = objEngine.IsSnapShotRestore;
            m_objStructParam.org_loc_restore = objEngine.org_loc_restore;
            m_objStructParam.IsDedupServer = UtilDedup.Instance.IsDedupServer;
            m_objStructParam.IsDedupUser = UtilDedup.Instance.IsDedupUser;
            m_objStructParam.DeviceName = objEngine.deviceID;

            m_objStructParam.bMultiEngine = objEngine.IsMultiEngineBackup;

            // For snapshot restores, param must be a GlobalType.SnapshotDetail, or the cast
            // throws. The start and end dates are sent as DatetimeToLong values converted to
            // strings.
            if (param != null && m_objStructParam.IsSnapshotRestore)
            {
                GlobalType.SnapshotDetail snapshotDetail = (GlobalType.SnapshotDetail)param;
                m_objStructParam.StartDate = Convert.ToString(Util.DatetimeToLong(snapshotDetail.startDate));
                m_objStructParam.EndDate = Convert.ToString(Util.DatetimeToLong(snapshotDetail.endDate));
            }


            #region Rsync Changes
            GlobalOperation globalOperation = new GlobalOperation();
            string doUnifiedEnc = string.Empty;
            Util util = new Util(globalOperation.sLogPath, globalOperation.sEXEPath);
            string sNoMirrorPath = string.Empty;
            util.ReadUserProfile(objEngine.sAppPath + IBCOMMON + "\\" + objEngine.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "MIRROR", ref sNoMirrorPath);
            if (sNoMirrorPath == "0")
            {
                m_objStructParam.bNoMirrorTrf = true;
            }
            else
            {
                m_objStructParam.bNoMirrorTrf = false;
            }
            // For rsync users, an ENCON value of "1" turns on encrypted storage in the shared
            // UserDetails object, which the struct copies below. Rsync runs also disable
            // multi-engine backup, and non-rsync users always get false for encrypted storage.
            if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
            {
                util.ReadUserProfile(globalOperation.sLogPath + IBCOMMON + "\\" + globalOperation.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ENCON", ref doUnifiedEnc);
                if (doUnifiedEnc == "1")
                    UserDetails.GetUserDetailsObj().bRsyncEncStorage = true;
                else
                    UserDetails.GetUserDetailsObj().bRsyncEncStorage = false;

                m_objStructParam.bMultiEngine = false;
            }
            else
                UserDetails.GetUserDetailsObj().bRsyncEncStorage = false;

            m_objStructParam.bRsyncEncStorage = UserDetails.GetUserDetailsObj().bRsyncEncStorage;

            #endregion
            // Final mirror-transfer decision. With otherRestore set and no snapshot, the engine's
            // no-mirror flag is kept only for trash restores on an optimized DB, otherwise it is
            // false; all other runs take objEngine.bNoMirrorPath. Local backups then force false,
            // so an otherRestore trash restore without an optimized DB sends false.
            if (otherRestore && !m_objStructParam.IsSnapshotRestore)
            {
                if (m_objStructParam.isTrashRestore && UserDetails.IsOptimizedDB)
                    m_objStructParam.bNoMirrorTrf = objEngine.bNoMirrorPath;
                else
                    m_objStructParam.bNoMirrorTrf = false;
            }
            else
            {
                m_objStructParam.bNoMirrorTrf = objEngine.bNoMirrorPath;
            }

            if (m_objStructParam.bIsLocalBackup)
            {
                m_objStructParam.bNoMirrorTrf = false;
            }

            m_objStructParam.sNoMirrorPath = objEngine.sNoMirrorPath;
            if (!m_objStructParam.bRsync)
            {
                // Same DEFAULTACCOUNT substitution as in ThreadMethod, applied to objEngine before
                // the struct copies the key.
                if (objEngine.sPvtKey == null || objEngine.sPvtKey == "")
                {
                    objEngine.sPvtKey = "DEFAULTACCOUNT";
                }
            }
            m_objStructParam.sPvtKey = objEngine.sPvtKey;
            // The backup set name is resolved from the user and backup set file, and is also
            // passed as the last argument of the ApplicationCommand.
            m_objStructParam.sBksetName = util.GetBackupSetName(m_objStructParam.sUsername, m_objStructParam.sBksetFile);
            objBackup.TotBackedupSize = 0;
            var commandJson = new IDComponent.Utility.CommandBuilder(m_objStructParam).ToString();
            // Backup sends StartBackup and Restore sends StartRestore. Each command carries this
            // process ID and the Windows user name.
            if (m_objStructParam.sOpType == "Backup")
                TCPClientWrapper.Instance.SendMessage(new ApplicationCommand("MAINUI", IDComponent.TCP.ApplicationCommands.StartBackup, commandJson, System.Diagnostics.Process.GetCurrentProcess().Id, Environment.UserName, m_objStructParam.sBksetName));
            else if (m_objStructParam.sOpType == "Restore")
                TCPClientWrapper.Instance.SendMessage(new ApplicationCommand("MAINUI", IDComponent.TCP.ApplicationCommands.StartRestore, commandJson, System.Diagnostics.Process.GetCurrentProcess().Id, Environment.UserName, m_objStructParam.sBksetName));

        }

        private void Instance_ServerStopped(object sender, EventArgs e)
        {
            // Ends the polling wait. The error flag keeps the false value set at launch.
            this.THREAD_ENGINE_COMPLETE = true;
            TCPClientWrapper.Instance.ServerStopped -= Instance_ServerStopped;
        }

        private void Instance_MessageReceived(object sender, TCPMessage message)
        {
            // Other message types are ignored and leave the handler attached, so only the first
            // BackupRestoreResult completes the run.
            if (message.Type == IDComponent.TCP.MessageType.BackupRestoreResult && message is BackupRestoreResult)
            {
                BackupRestoreResult result = message as BackupRestoreResult;
                // The error flag that GetError and ThreadInterface read is set when the service
                // reports a failed job.
                this.THREAD_ENGINE_ERROR = !result.Result;
                this.THREAD_ENGINE_COMPLETE = true;
                // Detaching here keeps later results from changing the flags of a finished run.
                TCPClientWrapper.Instance.MessageReceived -= Instance_MessageReceived;
                TCPServer.WriteLog("Execute Thread recieved backuprestoreresult");
            }
        }


        /* Thread interface */
        public bool ThreadInterface(GlobalOperation objEngine, GlobalType.SearchMethods strucSearch, GlobalType.RenameDetail strucRename, ref string sErrors, bool otherRestore, object param = null)
        {
            string sPortNum = string.Empty;
            Util objUtil = new Util(objEngine.sLogPath, objEngine.sEXEPath);

            GlobalType.OperationTypes strucOptType = new GlobalType.OperationTypes();

            // Port choice, e.g. an rsync user with SSL_Enabled "0" and an SSL exe name gets 65367,
            // while "1" or empty gets 443. A missing SSL exe name forces 65367, and non-rsync
            // users keep 443.
            sPortNum = "443";
            if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
            {
                objUtil.ReadUserProfile(objEngine.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "SSL_Enabled", ref sPortNum);

                if (sPortNum == "1" || sPortNum == "")
                {
                    sPortNum = "443";
                }
                else
                {
                    sPortNum = "65367";
                }

                if (String.IsNullOrEmpty(objEngine.sSSLExeName))
                {
                    sPortNum = "65367";
                }
            }

            // Private cloud users override the choice with the port from GetServerPortNumber.
            if (UserDetails.GetUserDetailsObj().bPrivateCloud)
            {
                sPortNum = objUtil.GetServerPortNumber(objEngine.sUsername);
            }

            // The port is stored on objEngine, from which ThreadMethod and BackupThread read it.
            objEngine.sPortNum = sPortNum;

            // The EVS object's auth-list event is relayed through
            // objExecute_AuthListOutputReceived to this class's own event, and detached after the
            // wait.
            IDComponent.BackupRestore.EVSOperations objExecute = new IDComponent.BackupRestore.EVSOperations(objEngine.sLogPath, objEngine.sEXEPath, UserDetails.GetUserDetailsObj().bIsRsyncUser);
            objExecute.AuthListOutputReceived += new IDComponent.BackupRestore.EVSOperations.AuthListOutputHandler(objExecute_AuthListOutputReceived);

            try
            {
                Main_UI lv = (Main_UI)System.Windows.Forms.Application.OpenForms["Main_UI"];
                // InitializeOpStruct fills the operation flags from OpType before launch, because
                // ThreadMethod reads them, e.g. getquotasize.
                objExecute.InitializeOpStruct(objEngine.OpType, ref strucOptType);
                LaunchThread(objExecute, objEngine, strucOptType, strucSearch, strucRename, otherRestore, param);

                // Waits on the UI thread. Each pass sleeps 2 ms and every 20th pass calls
                // DoEvents, so the form processes messages about every 40 ms or more. A static
                // SPECIAL_ERROR ends the wait early even if the run is not complete.
                int count = 0;
                do
                {
                    if (EVSGlobals.SPECIAL_ERROR == true)
                    {
                        objUtil.Write_Trace(objEngine.OpType + "--" + "Special Error is True:");
                        break;
                    }

                    count++;

                    Thread.Sleep(2);
                    if (count % 20 == 0)
                    {
                        Application.DoEvents();
                        count = 0;
                    }
                } while (THREAD_ENGINE_COMPLETE == false);

                objExecute.AuthListOutputReceived -= new IDComponent.BackupRestore.EVSOperations.AuthListOutputHandler(objExecute_AuthListOutputReceived);

                // wait for the thread to exit
                JoinBackupThread();

                // Success needs both a clear error flag and an empty sEVSErrors. Otherwise the
                // text is returned and shown on the main form as a user status message.
                if (THREAD_ENGINE_ERROR == false && sEVSErrors == "")
                {
                    sErrors = "";
                    return true;
                }
                else
                {
                    sErrors = sEVSErrors;
                    lv.UserStatusMessage(sEVSErrors, objEngine.sUsername);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from setup or from the wait return the full exception text as the
                // error.
                sErrors = ex.ToString();
                return false;
            }
        }

        public delegate void AuthListOutputHandler(String authlist);
        /// <summary>
        /// Event fired when authlist output needs to be shown in UI.
        /// </summary>
        public event AuthListOutputHandler AuthListOutputReceived;

        /// <summary>
        /// Method to notify authlist event.
        /// </summary>
        /// <param name="authlist">string authlist data with "Authentication failed".</param>
        public void objExecute_AuthListOutputReceived(String authlist)
        {
            // Raises this class's event only when it has subscribers; with none, the auth list is
            // dropped.
            if (AuthListOutputReceived != null)
                AuthListOutputReceived(authlist);
        }
    }
}
