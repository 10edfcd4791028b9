/*
 * Runs remote operations from the desktop client: emptying the trash, reading the properties of a
 * path, starting a local backup, and snapshot commands and folder-size queries. Each one fills a
 * fresh GlobalOperation with an operation type, argument, output, error and terminate file names
 * and a temp folder, then hands it to ExecuteThread.ThreadInterface. Results come back as a bool
 * and a ref message string. For property and size queries there is also an output file, named by
 * ExecuteThread.sOutData, whose self-closing tag lines are parsed for size, count and date. The
 * empty-trash and properties operations use the static flags on Main_UI.m_OperComplete as shared
 * guards: they return early while a related operation is flagged as running, clear their own flag
 * while working and set it back afterwards. An encryption verification failure sends the user to
 * the private-key login screen.
 */
using System;
using System.IO;
using System.Windows.Forms;
using IDComponent.AppResource;
using IDComponent.Utility;
using Client.Utility;
using Client.Forms;
using TreeView.Controls.Tree;
using UserControls;
using UserControls.Utility;
using System.Diagnostics;

namespace Client.ClientEVSOperations
{
    /// <summary>
    /// Empties the remote trash after the user confirms, showing progress on the main form found by
    /// name and switching the remote tree cursor while the operation runs.
    /// </summary>
    class EVSEmptyTrash
    {
        /// <summary>
        /// ThreadInterface fills this through its ref parameter. After a failed run, a non-empty
        /// value is traced and compared with the encryption verification failure text.
        /// </summary>
        private string sVerificationCheck = "";
        private string m_TotalSpaceUsed = "";
        Main_UI m_MainUI;
        private EVSGlobals objGlobal;
        private bool m_bIsLocalBackupTree;
        private TreeView.Controls.Tree.TreeViewAdv tree = null;

        /// <summary>
        /// Resource values looked up once in the constructor. They are passed with the common
        /// folder path to ReadUserProfile to read the StatusKey value.
        /// </summary>
        string IBWINIDRIVEINI = "";
        string ELMERAIDRIVE = "";
        string IBCOMMON = "";
        string m_RysncSize = "";
        public EVSEmptyTrash(ref TreeView.Controls.Tree.TreeViewAdv listview, bool trashDelete, EVSGlobals objGlobalParam, bool IsLocalBackupTree)
        {
            tree = listview;
            objGlobal = objGlobalParam;
            m_bIsLocalBackupTree = IsLocalBackupTree;            
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
        }

        public void ExecuteEmptyTrash()
        {
            // The confirmation text is built by substituting m_RysncSize into the localized
            // template. A No answer ends the method without touching any completion flag.
            if (MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_EXECUTE_EMPTY_TRASH"), new string[] { m_RysncSize, "" }), "", MessageBoxFormButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
            {
                string msgProcess = "";

                    msgProcess = LocalizationUtility.GetLocalizedMessage("MSG_DELETING_FROM_TRASH");


                GlobalType.SearchMethods objSearchMethods = new GlobalType.SearchMethods();
                GlobalType.RenameDetail renameDetails = new GlobalType.RenameDetail();
                Parser objParse = new Parser();
                ExecuteThread m_threadExecute = new ExecuteThread();
                GlobalOperation GlobalOp = new GlobalOperation();
                Util objUtil = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                
                DateTime OpStartTime;

                try
                {
                    // Returns without any message if a delete or MTO operation is still flagged as
                    // running, even though the user already confirmed. Only the reindexing case
                    // shows a message.
                    if (!Main_UI.m_OperComplete.IsDeleteComplete || !Main_UI.m_OperComplete.IsMTOComplete)
                        return;
                    if (!Forms.Main_UI.m_OperComplete.IsReindexingComplete)
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REINDEXINGUNDERWAY"), MessageBoxFormButtons.OK);
                        return;
                    }
                    // Cleared before the run so another delete cannot start meanwhile. The success
                    // path, the failure path and the catch all set it back to true.
                    Main_UI.m_OperComplete.IsDeleteComplete = false;
                    m_MainUI = (Main_UI)Application.OpenForms["Main_UI"];

                    GlobalOp.OpType = "emptyTrash";
                    GlobalOp.sArgsFile = "emptyTrash_Args.txt";
                    GlobalOp.nTotRetryCount = 4;
                    GlobalOp.frmHandle = 0;
                    GlobalOp.pWinProcess = Process.GetCurrentProcess();
                    // The user folder name from CurrentUser appears twice. If it returns "u1", the
                    // path is u1\IDTEMP\emptyTrash_term_u1.txt.
                    GlobalOp.sTerminateFile = Util.CurrentUser(GlobalOp.sLogPath) + @"\IDTEMP\emptyTrash_term_" + Util.CurrentUser(GlobalOp.sLogPath) + ".txt";
                    GlobalOp.sLocalTemp = Util.CurrentUser(GlobalOp.sLogPath) + @"\IDTEMP";
                    GlobalOp.sOutputLog = "OutputFile_EmptyTrash.txt";
                    GlobalOp.sErrorLog = "ErrorFile_EmptyTrash.txt";
                    GlobalOp.sFilesFrom = "InputFile_EmptyTrash.txt";

                    // The input list is rebuilt to contain only "/" before each run, so no entries
                    // from an earlier run remain in it.
                    if (File.Exists(GlobalOp.sAppPath + GlobalOp.sLocalTemp + @"\" + GlobalOp.sFilesFrom))
                        File.Delete(GlobalOp.sAppPath + GlobalOp.sLocalTemp + @"\" + GlobalOp.sFilesFrom);
                    Util.CreateDirStructure(GlobalOp.sAppPath + GlobalOp.sLocalTemp + @"\" + GlobalOp.sFilesFrom);
                    File.WriteAllText(GlobalOp.sAppPath + GlobalOp.sLocalTemp + @"\" + GlobalOp.sFilesFrom, @"/");

                    // The device ID is taken from the remote tree, so the operation targets the
                    // device the tree currently shows.
                    GlobalOp.deviceID = m_MainUI.TreeView_Remote.m_treeViewAdv.DeviceID;
                    // Cursor failures are only traced, so they never stop the operation.
                    try
                    {
                        m_MainUI.TreeView_Remote.m_treeViewAdv.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    }
                    catch (Exception ex)
                    {
                        Write_Trace("ExecuteEmptyTrash: " + ex.Message);
                    }

                    m_MainUI.ShowProcessing(true, msgProcess);
                    OpStartTime = DateTime.Now;
                    // On success, every node under the remote tree root is collapsed and an
                    // operation log entry is written using OpStartTime. On failure, only the
                    // verification text is inspected.
                    if (m_threadExecute.ThreadInterface(GlobalOp, objSearchMethods, renameDetails, ref sVerificationCheck, false, null))
                    {
                        m_MainUI.TreeView_Remote.m_treeViewAdv.Root.CollapseAll();
                        WriteLog wl = new WriteLog();
                        wl.OperationWriteLog(objUtil, GlobalOp, OpStartTime, null, null);
                    }
                    else
                    {
                        string sCodeUpgrdkey = "";
                        Login frmLogin = new Login();
                        // The login screen is reached only when the failure text equals
                        // "encryption verification failed" after lowercasing, so the check ignores
                        // case.
                        if (sVerificationCheck != "")
                        {
                            Util utilobj = new Util(GlobalOp.sAppPath, GlobalOp.sEXEPath);
                            Write_Trace(sVerificationCheck);
                            if (sVerificationCheck.ToLowerInvariant() == "encryption verification failed")
                            {
                                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"), "", MessageBoxFormButtons.OK);
                                utilobj.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref sCodeUpgrdkey);
                                // StatusKey "1", empty or null, and "0" all lead to the same
                                // result: the credentials are stored on a new Login form and the
                                // private-key login screen opens. Any other value shows only the
                                // message.
                                if (sCodeUpgrdkey == "1" || sCodeUpgrdkey == "" || sCodeUpgrdkey == null)
                                {
                                    frmLogin.setLoginDetails(GlobalOp.sUsername, GlobalOp.sPassword, true);
                                    m_MainUI.ShowLoginScreen("privatekey", "private");
                                }
                                else if (sCodeUpgrdkey == "0")
                                {

                                    frmLogin.setLoginDetails(GlobalOp.sUsername, GlobalOp.sPassword, true);
                                    m_MainUI.ShowLoginScreen("privatekey", "private");
                                }
                            }
                        }
                    }
                    // Reached for both true and false results, so the flag is released and the
                    // processing panel hidden either way.
                    Main_UI.m_OperComplete.IsDeleteComplete = true;
                    m_MainUI.ShowProcessing(false, msgProcess);

                    try
                    {
                        m_MainUI.TreeView_Remote.m_treeViewAdv.Cursor = System.Windows.Forms.Cursors.Arrow;
                    }
                    catch (Exception ex)
                    {
                        Write_Trace("ExecuteEmptyTrash: " + ex.Message);
                    }
                }
                catch (Exception ex)
                {
                    // Restores the flag and hides the processing panel, so an exception does not
                    // leave the delete operation locked.
                    Write_Trace("ExecuteEmptyTrash: " + ex.Message);
                    Forms.Main_UI.m_OperComplete.IsDeleteComplete = true;
                    m_MainUI.ShowProcessing(false, msgProcess);
                    m_MainUI.TreeView_Remote.Cursor = System.Windows.Forms.Cursors.Arrow;
                    return;
                }
            }
        }

        /// <summary>
        /// Writes one trace line through a fresh Util built from a new GlobalOperation's log and
        /// EXE paths. All exceptions are swallowed, so catch blocks can call this without throwing
        /// again.
        /// </summary>
        public void Write_Trace(string str)
        {
            try
            {
                GlobalOperation GlobalOp = new GlobalOperation();
                Util objTrace = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                objTrace.Write_Trace(str);
            }
            catch { }
        }
    }


    /// <summary>
    /// Queries the size, count and modification time of one remote path, shows them in a message
    /// box and returns the formatted size.
    /// </summary>
    class EVSGetProperties
    {
        private string sVerificationCheck = "";
        private string m_TotalSpaceUsed = "";
        /// <summary>
        /// The remote path being queried. A trailing "/" makes the result display as a folder
        /// (size, count, date) instead of a file (size, date).
        /// </summary>
        private string m_sPath;

        string IBWINIDRIVEINI = "";
        string ELMERAIDRIVE = "";
        string IBCOMMON = "";
        string m_RysncSize = "";

        Main_UI m_MainUI;
        public EVSGetProperties(string path)
        {
            m_sPath = path;
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
        }

        /// <summary>
        /// Returns "" when another properties query or reindexing is running, or on any exception.
        /// Otherwise returns m_TotalSpaceUsed, which stays "" unless the output splits into more
        /// than one entry.
        /// </summary>
        public string cont_GetProperties()
        {
            string[] arrFile = null;
            string strLine = "";
            string fSize = "";
            string fCount = "";
            string fModDate = "";
            GlobalType.SearchMethods objSearchMethods = new GlobalType.SearchMethods();
            GlobalType.RenameDetail renameDetails = new GlobalType.RenameDetail();
            Parser objParse = new Parser();
            ExecuteThread m_threadExecute = new ExecuteThread();
            GlobalOperation GlobalOp = new GlobalOperation();
            Util objUtil = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
            try
            {
                // Unlike empty trash, this guard checks the properties flag and reindexing
                // together and shows no message.
                if (!Main_UI.m_OperComplete.IsGetPropertiesComplete || !Main_UI.m_OperComplete.IsReindexingComplete)
                    return "";
                Main_UI.m_OperComplete.IsGetPropertiesComplete = false;
                m_MainUI = (Main_UI)Application.OpenForms["Main_UI"];
                GlobalOp.OpType = "getproperties";
                string argfileName = "";
                // VerifyAndReassignFileName fills argfileName through ref. The variable is reset
                // to "" before each of the three calls, so every name starts from an empty value.
                objUtil.VerifyAndReassignFileName(GlobalOp.sAppPath, "GetProperties_Args", ".txt", ref argfileName);
                GlobalOp.sArgsFile = argfileName;
                GlobalOp.sSourcePath = m_sPath;
                GlobalOp.nTotRetryCount = 4;
                GlobalOp.frmHandle = 0;
                GlobalOp.pWinProcess = Process.GetCurrentProcess();
                // Terminate and temp names here use CurrentUser of the app path, whereas empty
                // trash uses the log path.
                GlobalOp.sTerminateFile = "GetProperties_term_" + Util.CurrentUser(GlobalOp.sAppPath) + ".txt";
                GlobalOp.sLocalTemp = Util.CurrentUser(GlobalOp.sAppPath) + @"\IDTEMP";
                argfileName = "";
                objUtil.VerifyAndReassignFileName(GlobalOp.sAppPath, "OutputFile_GetProperties", ".txt", ref argfileName);
                GlobalOp.sOutputLog = argfileName;
                argfileName = "";
                objUtil.VerifyAndReassignFileName(GlobalOp.sAppPath, "ErrorFile_GetProperties", ".txt", ref argfileName);
                GlobalOp.sErrorLog = argfileName;
                
                // The device ID is set only on a dedup server: DiskID of the remote tree for a
                // local backup, DeviceID otherwise. On other servers it keeps the GlobalOperation
                // default.
                if (UtilDedup.Instance.IsDedupServer)
                {
                    if (GlobalOp.bIsLocalBackup)
                    {
                        GlobalOp.deviceID = m_MainUI.TreeView_Remote.m_treeViewAdv.DiskID;
                    }
                    else
                    {
                        GlobalOp.deviceID = m_MainUI.TreeView_Remote.m_treeViewAdv.DeviceID;
                    }
                }

                bool bexecute = m_threadExecute.ThreadInterface(GlobalOp, objSearchMethods, renameDetails, ref sVerificationCheck, false, null);
                if (bexecute)
                {
                    // Output is parsed only when the run succeeded and left no verification text.
                    if (sVerificationCheck == "")
                    {
                        string sOutputFile = "";
                        AttributeDetails attributeDetails = new AttributeDetails();
                        // The output file name comes from ExecuteThread.sOutData after the run.
                        // The file is read as UTF-8 from the app path plus the local temp folder.
                        if (objUtil.ReadUTF8file(GlobalOp.sAppPath + @"\" + GlobalOp.sLocalTemp + @"\", m_threadExecute.sOutData, ref sOutputFile, 0) && sOutputFile != "")
                        {
                            // Splitting on both '\n' and '\r' turns each CRLF into an empty entry,
                            // which the loop skips. For example, "a\r\nb" gives "a", "", "b".
                            arrFile = sOutputFile.Split(new char[] { '\n', '\r' });
                            // Output with no line break splits into a single entry, so it is
                            // neither parsed nor shown.
                            if (arrFile.Length > 1)
                            {
                                for (int i = 0; i < arrFile.Length; i++)
                                {
                                    if (arrFile[i] != "")
                                    {
                                        strLine = arrFile[i];
                                        // Text before the first '<' is cut off: "x: <p s=\"1\"/>"
                                        // has '<' at index 3 and becomes "<p s=\"1\"/>". A line
                                        // with no '<' (index -1) is kept whole and then fails the
                                        // tag check.
                                        int indexStart = strLine.IndexOf('<');
                                        if (indexStart > 0)
                                            strLine = strLine.Substring(indexStart);

                                        if (strLine.StartsWith("<") && strLine.EndsWith("/>"))
                                        {
                                            if (objParse.XMLParser(GlobalOp, strLine, ref attributeDetails))
                                            {
                                                // Only non-empty attribute values overwrite the
                                                // locals, so size, count and date each hold the last
                                                // non-empty value seen across all lines.
                                                if (attributeDetails.fSize != "")
                                                    fSize = attributeDetails.fSize;
                                                if (attributeDetails.fCount != "")
                                                    fCount = attributeDetails.fCount;
                                                if (attributeDetails.fMod_Time != "")
                                                    fModDate = attributeDetails.fMod_Time;
                                            }
                                        }
                                    }
                                }
                                // Lowercase "bytes" is stripped and the rest goes through
                                // ConvertToType. If Int64.Parse cannot read the result, the
                                // exception reaches the catch and the method returns "".
                                string fSize1 = fSize.Replace("bytes", "").Trim();
                                fSize1 = Util.FormatSize(Int64.Parse(Util.ConvertToType("int64", fSize1)));
                                m_TotalSpaceUsed = fSize1;
                                // This method never calls ShowProcessing(true). It only hides the
                                // panel here and in the catch.
                                m_MainUI.ShowProcessing(false, "Retrieving Properties");
                                if (m_sPath.EndsWith("/"))
                                    MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_EVS_PROPERTY1"), fSize1 + Environment.NewLine, fCount + Environment.NewLine, fModDate), "", MessageBoxFormButtons.OK);
                                else
                                    MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_EVS_PROPERTY2"), fSize1 + Environment.NewLine, fModDate), "", MessageBoxFormButtons.OK);
                            }

                        }
                    }
                }
                else
                {
                    string sCodeUpgrdkey = "";
                    Login frmLogin = new Login();
                    if (sVerificationCheck != "")
                    {
                        Util utilobj = new Util(GlobalOp.sAppPath, GlobalOp.sEXEPath);
                        Write_Trace(sVerificationCheck);
                        // The same StatusKey handling as in EVSEmptyTrash: all three recognised
                        // values open the private-key login screen, and any other value shows only
                        // the message.
                        if (sVerificationCheck.ToLowerInvariant() == "encryption verification failed")
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"), MessageBoxFormButtons.OK);
                            utilobj.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref sCodeUpgrdkey);
                            if (sCodeUpgrdkey == "1" || sCodeUpgrdkey == "" || sCodeUpgrdkey == null)
                            {
                                frmLogin.setLoginDetails(GlobalOp.sUsername, GlobalOp.sPassword, true);
                                m_MainUI.ShowLoginScreen("privatekey", "private");
                            }
                            else if (sCodeUpgrdkey == "0")
                            {

                                frmLogin.setLoginDetails(GlobalOp.sUsername, GlobalOp.sPassword, true);
                                m_MainUI.ShowLoginScreen("privatekey", "private");
                            }
                        }
                    }
                }

                // Also reached after a failed run, so the flag is released on every path that does
                // not throw.
                Main_UI.m_OperComplete.IsGetPropertiesComplete = true;

                return m_TotalSpaceUsed;
            }
            catch (Exception ex)
            {
                // Resets the flag and the UI, then returns "", the same result as a blocked call.
                Write_Trace("cont_GetFolderSize: " + ex.Message);
                Main_UI.m_OperComplete.IsGetPropertiesComplete = true;
                m_MainUI.ShowProcessing(false, "Retrieving Properties");
                m_MainUI.TreeView_Remote.Cursor = System.Windows.Forms.Cursors.Arrow;
                return "";
            }
        }

        public void Write_Trace(string str)
        {
            try
            {
                GlobalOperation GlobalOp = new GlobalOperation();
                Util objTrace = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                objTrace.Write_Trace(str);
            }
            catch { }
        }
    }

    /// <summary>
    /// Starts a backup to a portable local destination for the current profile. The VSS temp path
    /// and the multi-engine setting are read from profile files.
    /// </summary>
    class UILocalBackup
    {
        #region Variable Declarations
        /// <summary>
        /// Passed as frmHandle on every backup started by this instance.
        /// </summary>
        private long m_Handle;
        private string IBWINSERVERINI = "";
        private string IBWINIDRIVEINI = "";
        private string ELMERAIDRIVE = "";
        private string IBCOMMON = "";
        private string OPENFILEPATH = string.Empty;
        private string m_BackupPath = string.Empty;
        #endregion

        /// <summary>
        /// Backup set name prefix. The constructor appends the current profile name to this
        /// initializer, so an instance for profile "P1" gets "LocalBackupSet_P1" with a single
        /// suffix.
        /// </summary>
        public string LOCALBKPSET_NAME = "LocalBackupSet_";
        public UILocalBackup(long formhandle, string sBkpPath)
        {
            m_Handle = formhandle;
            IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            OPENFILEPATH = ResourceDictionary.Resources.GetResource("openfilepath");
            LOCALBKPSET_NAME = LOCALBKPSET_NAME + Util.GetCurrentProfilename();
            // A null or empty path falls back to "/". cont_Backup uses this value as the no-mirror
            // path when that mode is on.
            if (!string.IsNullOrEmpty(sBkpPath))
                m_BackupPath = sBkpPath;
            else
                m_BackupPath = "/";
        }

        public delegate void ShowLogHandler();
        public event ShowLogHandler ViewLog;

        /// <summary>
        /// Builds and runs the local backup. Setup before the try block is outside the catch, so an
        /// exception there propagates to the caller.
        /// </summary>
        public void cont_Backup()
        {
            ExecuteThread m_threadExecute = new ExecuteThread();
            GlobalType.SearchMethods objSearchMethods = new GlobalType.SearchMethods();
            GlobalType.RenameDetail renameDetails = new GlobalType.RenameDetail();
            Main_UI m_UIForm = (Main_UI)Application.OpenForms["Main_UI"];
            Login m_LoginForm = new Login();
            string errMessage = "";
            GlobalOperation GlobalOp = new GlobalOperation();
            Util objUtil = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
            string sCompname = "";
            string sTempPath = "";
            string sessionFile = "";
            // Creates the session timestamp file. Its name comes back through ref and is stored as
            // sSessionFile.
            Util.CreateTimeStampFile(ref sessionFile);
            GlobalOp.sArgsFile = "LocalBackupArgs_" + Util.CurrentUser(GlobalOp.sLogPath) + ".txt";
            GlobalOp.OpType = "Backup";
            GlobalOp.OpName = "backup";
            GlobalOp.sOutputLog = "OutputFile_LocalBackup.txt";
            GlobalOp.sErrorLog = "ErrorFile_LocalBackup.txt";
            GlobalOp.sSourcePath = "/";
            GlobalOp.bIsLocalBackup = true;
            // The backup allows 26 retries, compared with 4 for the trash, properties and snapshot
            // operations.
            GlobalOp.nTotRetryCount = 26;
            GlobalOp.frmHandle = m_Handle;
            GlobalOp.sTerminateFile = "Localbackup_term_" + GlobalOp.sUsername + ".txt";
            GlobalOp.sBWfile = "LocalBackup_BW_" + GlobalOp.sUsername + ".txt";
            GlobalOp.sLocalTemp = Util.CurrentUser(GlobalOp.sLogPath) + @"\LocalBackupTemp";
            GlobalOp.pWinProcess = Process.GetCurrentProcess();
            GlobalOp.bNoMirrorPath = m_UIForm.IsNoMirrorPath();
            GlobalOp.sSessionFile = sessionFile;
            // The backup set file path is the app path, the common folder, the username, then the
            // name GetBackupsetFilename returns for LOCALBKPSET_NAME, plus ".txt".
            GlobalOp.sBkpsetFile = GlobalOp.sAppPath + IBCOMMON + @"\" + GlobalOp.sUsername + @"\" + objUtil.GetBackupsetFilename(LOCALBKPSET_NAME, GlobalOp.sUsername, false) + ".txt";
            // In no-mirror mode, the constructor's backup path (default "/") becomes the no-mirror
            // path. Otherwise an empty string is passed.
            if (GlobalOp.bNoMirrorPath)
                GlobalOp.sNoMirrorPath = m_BackupPath;
            else
                GlobalOp.sNoMirrorPath = "";
            // An empty VSS temp path, including the "" returned after a read error, falls back to
            // the app path.
            sTempPath = GetVSSTempPath(objUtil, GlobalOp);
            if (sTempPath == "")
                sTempPath = GlobalOp.sAppPath;
            GlobalOp.sVSSTempPath = sTempPath;

            try
            {
                sCompname = objUtil.GetCompName(GlobalOp.sUsername);
                string strValue1 = string.Empty;
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "MULTIENGINE", ref strValue1);
                // A missing or empty MULTIENGINE value, or "1", turns multi-engine backup on. Any
                // other value, such as "0", turns it off.
                if (string.IsNullOrEmpty(strValue1) || strValue1 == "1")
                {
                    GlobalOp.IsMultiEngineBackup = true;
                }
                else
                {
                    GlobalOp.IsMultiEngineBackup = false;
                }

                string pspdf = string.Empty;
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + @"\" + GlobalOp.sUsername + @"\", IBWINSERVERINI, ELMERAIDRIVE, "ENCON", ref pspdf);

                if (!UtilDedup.Instance.IsDedupServer)
                {
                    GlobalOp.sDestPath = m_UIForm.GetPortablePath() + GlobalOp.sUsername + @"\" + sCompname + @"\";
                }
                else
                {
                    GlobalOp.sDestPath = m_UIForm.GetPortablePath() + GlobalOp.sUsername + @"\" + objUtil.GetDeviceInfo(GlobalOp.sUsername).ServerRoot + @"\";
                }
                GlobalOp.sPortablePath = m_UIForm.GetPortablePath() + GlobalOp.sUsername + @"\";
                GlobalOp.nPortable = UserDetails.IDRIVEAPPLICATION;

                // bIsLocalBackup was set true above, so on a dedup server deviceID is the
                // ServerRoot, the same value used in the destination path.
                if (UtilDedup.Instance.IsDedupServer)
                {
                    if (GlobalOp.bIsLocalBackup)
                    {
                        GlobalOp.deviceID = objUtil.GetDeviceInfo(GlobalOp.sUsername).ServerRoot;
                    }
                    else
                    {
                        GlobalOp.deviceID = objUtil.GetDeviceInfo(GlobalOp.sUsername).DeviceID;
                    }
                }

                // A false result with a message is only traced. BackupEnd is called only from the
                // catch.
                bool bexecute = m_threadExecute.ThreadInterface(GlobalOp, objSearchMethods, renameDetails, ref errMessage, false, null);

                if (!bexecute)
                {
                    if (errMessage != "")
                        Write_Trace(errMessage);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("cont_Backup: " + ex.Message);
                BackupEnd(m_UIForm);
            }
        }

        /// <summary>
        /// Forwards status text to LocalBckupStatChngd. The null check skips the call when no
        /// handler is attached.
        /// </summary>
        private void m_threadExecute_BckupRestStatusChanged(string status)
        {
            if (LocalBckupStatChngd != null)
                LocalBckupStatChngd(status);
        }

        public event UpdateBackupStatus LocalBckupStatChngd = null;

        /// <summary>
        /// Calls LocalBackupEnd on the form's thread, marshalling with Invoke when called from
        /// another thread, because WinForms controls must be used from the thread that created
        /// them.
        /// </summary>
        private void BackupEnd(Main_UI m_UIForm)
        {
            if (m_UIForm.InvokeRequired)
            {
                m_UIForm.Invoke(new MethodInvoker(() =>
                {
                    m_UIForm.LocalBackupEnd();
                }));
            }
            else
                m_UIForm.LocalBackupEnd();
        }

        public void Write_Trace(string str)
        {
            try
            {
                GlobalOperation GlobalOp = new GlobalOperation();
                Util objTrace = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                objTrace.Write_Trace(str);
            }
            catch { }
        }

        #region GetVSSTempPath
        /// <summary>
        /// Get the path to store VSS Temp files
        /// Path will be read from the open file path file, in respective profile folder
        /// </summary>
        private string GetVSSTempPath(Util objUtil, GlobalOperation GlobalOp)
        {
            string strTempPath = "";
            try
            {
                // Reads from the file named by the openfilepath resource in the user's profile
                // folder. Any exception yields "", and the caller then uses the app path.
                objUtil.Read_File_Line(GlobalOp.sAppPath + IBCOMMON + @"\" + GlobalOp.sUsername + @"\", OPENFILEPATH, ref strTempPath);
                return strTempPath;
            }
            catch
            {
                return "";
            }
        }
        #endregion GetVSSTempPath

    }
    /// <summary>
    /// Runs snapshot commands against a remote path, either as a plain command or as a folder-size
    /// query that shows the size and count.
    /// </summary>
    class EVSSnapshot
    {
        private Util objUtil;
        private Main_UI m_MainUI;
        private string sVerificationCheck = "";

        public EVSSnapshot()
        {
            // Built once from the local path and the startup path. It is shared by output reading
            // and tracing.
            objUtil = new Util(Util.GetLocalPath(), Application.StartupPath);
        }

        /// <summary>
        /// The caller supplies the ExecuteThread and snapshot details. The details go in as the
        /// last ThreadInterface argument, and neither the bool result nor the verification text is
        /// checked here.
        /// </summary>
        public void ExecuteSnapshotCommand(ExecuteThread m_threadExecute, string m_sPath, GlobalType.SnapshotDetail snapshotDetails)
        {
            GlobalOperation GlobalOp = new GlobalOperation();
            string strAccount = ResourceDictionary.Resources.GetResource("Id");
            GlobalType.SearchMethods objSearchMethods = new GlobalType.SearchMethods();
            GlobalType.RenameDetail renameDetails = new GlobalType.RenameDetail();
            GlobalType.SnapshotDetail snapshotDetail = snapshotDetails;

            m_MainUI = (Main_UI)Application.OpenForms["Main_UI"];
            GlobalOp.deviceID = m_MainUI.TreeView_Remote.m_treeViewAdv.DeviceID;

            GlobalOp.OpType = "snap-shot";
            GlobalOp.sArgsFile = "Snapshot_Args.txt";
            GlobalOp.nTotRetryCount = 4;
            GlobalOp.frmHandle = 0;
            GlobalOp.pWinProcess = Process.GetCurrentProcess();
            GlobalOp.sTerminateFile = Util.CurrentUser(GlobalOp.sLogPath) + @"\IDTEMP\Snapshot_term_" + Util.CurrentUser(GlobalOp.sLogPath) + ".txt";
            GlobalOp.sLocalTemp = Util.CurrentUser(GlobalOp.sLogPath) + @"\IDTEMP";
            GlobalOp.sOutputLog = "OutputFile_Snapshot.txt";
            GlobalOp.sErrorLog = "ErrorFile_Snapshot.txt";
            // Backslashes become slashes and a trailing slash is added: "My Account\Docs" becomes
            // "My Account/Docs/".
            m_sPath = m_sPath.Replace("\\", "/");
            if (!m_sPath.EndsWith("/"))
                m_sPath += "/";
            // For the account root label "My Account/", sSourcePath is left unset.
            if (m_sPath != "My Account/")
                GlobalOp.sSourcePath = m_sPath;

            m_threadExecute.ThreadInterface(GlobalOp, objSearchMethods, renameDetails, ref sVerificationCheck, false, (object)snapshotDetail);
        }

        /// <summary>
        /// This function will get the size of the folder
        /// </summary>
        public void cont_GetFolderSize(ExecuteThread m_threadExecute, string m_sPath, GlobalType.SnapshotDetail snapshotDetails)
        {
            try
            {
                string[] arrFile = null;
                string strLine = "";
                string fSize = "";
                string fCount = "";

                GlobalOperation GlobalOp = new GlobalOperation();
                Parser objParse = new Parser();

                string errMessage = LocalizationUtility.GetLocalizedMessage("MSG_CALC_FOLDER_SIZE");
                string strAccount = ResourceDictionary.Resources.GetResource("Id");
                GlobalType.SearchMethods objSearchMethods = new GlobalType.SearchMethods();
                GlobalType.RenameDetail renameDetails = new GlobalType.RenameDetail();
                GlobalType.SnapshotDetail snapshotDetail = snapshotDetails;

                m_MainUI = (Main_UI)Application.OpenForms["Main_UI"];
                try
                {
                    // Calls from a worker thread are marshalled to the tree's thread through
                    // SetWaitCursor. Failures are only traced.
                    if (m_MainUI.TreeView_Remote.InvokeRequired)
                    {
                        m_MainUI.TreeView_Remote.Invoke(new System.Action(SetWaitCursor));
                    }
                    else
                        m_MainUI.TreeView_Remote.m_treeViewAdv.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                }
                catch (Exception ex)
                {
                    Write_Trace("cont_GetFolderSize: " + ex.ToString());
                }

                m_MainUI.ShowProcessing(true, errMessage);

                // The same settings as ExecuteSnapshotCommand, but with argument, output, error
                // and terminate file names of its own.
                GlobalOp.deviceID = m_MainUI.TreeView_Remote.m_treeViewAdv.DeviceID;
                GlobalOp.OpType = "snap-shot";
                GlobalOp.sArgsFile = "Snapshot_Args_GetFolderSize.txt";
                GlobalOp.nTotRetryCount = 4;
                GlobalOp.frmHandle = 0;
                GlobalOp.pWinProcess = Process.GetCurrentProcess();
                GlobalOp.sTerminateFile = Util.CurrentUser(GlobalOp.sLogPath) + @"\IDTEMP\Snapshot_GetFolderSize_term_" + Util.CurrentUser(GlobalOp.sLogPath) + ".txt";
                GlobalOp.sLocalTemp = Util.CurrentUser(GlobalOp.sLogPath) + @"\IDTEMP";
                GlobalOp.sOutputLog = "OutputFile_Snapshot_GetFolderSize.txt";
                GlobalOp.sErrorLog = "ErrorFile_Snapshot_GetFolderSize.txt";
                m_sPath = m_sPath.Replace("\\", "/");
                if (!m_sPath.EndsWith("/"))
                    m_sPath += "/";
                if (m_sPath != "My Account/")
                    GlobalOp.sSourcePath = m_sPath;

                // This flag marks the snapshot request as a size query. Apart from the file names,
                // it is the only difference from ExecuteSnapshotCommand's request.
                objSearchMethods.snapshotSize = true;
                bool bexecute = m_threadExecute.ThreadInterface(GlobalOp, objSearchMethods, renameDetails, ref sVerificationCheck, false, (object)snapshotDetail);
                if (bexecute)
                {
                    if (sVerificationCheck == "")
                    {
                        string sOutputFile = "";
                        AttributeDetails attributeDetails = new AttributeDetails();

                        if (objUtil.ReadUTF8file(GlobalOp.sAppPath + @"\" + GlobalOp.sLocalTemp + @"\", m_threadExecute.sOutData, ref sOutputFile, 0) && sOutputFile != "")
                        {
                            arrFile = sOutputFile.Split(new char[] { '\n', '\r' });
                            if (arrFile.Length > 1)
                            {
                                for (int i = 0; i < arrFile.Length; i++)
                                {
                                    if (arrFile[i] != "")
                                    {
                                        strLine = arrFile[i];
                                        int indexStart = strLine.IndexOf('<');
                                        if (indexStart > 0)
                                            strLine = strLine.Substring(indexStart);

                                        if (strLine.StartsWith("<") && strLine.EndsWith("/>"))
                                        {
                                            if (objParse.XMLParser(GlobalOp, strLine, ref attributeDetails))
                                            {
                                                if (attributeDetails.fSize != "")
                                                    fSize = attributeDetails.fSize;
                                                if (attributeDetails.fCount != "")
                                                    fCount = attributeDetails.fCount;
                                            }
                                        }
                                    }
                                }
                                // The size is parsed the same way as in EVSGetProperties, except
                                // that capitalised "Bytes" is stripped here.
                                string fSize1 = fSize.Replace("Bytes", "").Trim();
                                fSize1 = Util.FormatSize(Int64.Parse(Util.ConvertToType("int64", fSize1)));
                                MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_FOLDERSIZANDCOUNT"), new string[] { fSize1, attributeDetails.fCount }), "", MessageBoxFormButtons.OK);
                            }
                        }
                    }
                }

                // Only reached when nothing above throws; the outer catch also clears the
                // processing panel and wait cursor.
                m_MainUI.ShowProcessing(false, errMessage);
                try
                {
                    if (m_MainUI.TreeView_Remote.InvokeRequired)
                    {
                        m_MainUI.TreeView_Remote.Invoke(new System.Action(SetArrowCursor));
                    }
                    else
                        m_MainUI.TreeView_Remote.m_treeViewAdv.Cursor = System.Windows.Forms.Cursors.Arrow;
                }
                catch (Exception ex)
                {
                    Write_Trace("cont_GetFolderSize: " + ex.ToString());
                }
            }
            catch (Exception ex)
            {
                // m_MainUI can still be null if the exception came before the form lookup, so the
                // UI reset is guarded and any failure in it is only traced.
                Write_Trace(ex.ToString());
                try
                {
                    if (m_MainUI != null)
                    {
                        m_MainUI.ShowProcessing(false, LocalizationUtility.GetLocalizedMessage("MSG_CALC_FOLDER_SIZE"));
                        if (m_MainUI.TreeView_Remote.InvokeRequired)
                            m_MainUI.TreeView_Remote.Invoke(new System.Action(SetArrowCursor));
                        else
                            m_MainUI.TreeView_Remote.m_treeViewAdv.Cursor = System.Windows.Forms.Cursors.Arrow;
                    }
                }
                catch (Exception ex2)
                {
                    Write_Trace("cont_GetFolderSize: " + ex2.ToString());
                }
            }
        }


        /// <summary>
        /// Traces through the shared objUtil and swallows any exception, so catch blocks can call
        /// it safely.
        /// </summary>
        public void Write_Trace(string str)
        {
            try
            {
                objUtil.Write_Trace(str);
            }
            catch { }
        }

        /// <summary>
        /// Invoke target for cursor changes from worker threads. It reads m_MainUI, so
        /// cont_GetFolderSize must have set that field first.
        /// </summary>
        private void SetWaitCursor()
        {
            m_MainUI.TreeView_Remote.m_treeViewAdv.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }

        /// <summary>
        /// Counterpart of SetWaitCursor, used at the end of cont_GetFolderSize and in its catch. It
        /// has the same need for m_MainUI to be set.
        /// </summary>
        private void SetArrowCursor()
        {
            m_MainUI.TreeView_Remote.m_treeViewAdv.Cursor = System.Windows.Forms.Cursors.Arrow;
        }
    }

}
