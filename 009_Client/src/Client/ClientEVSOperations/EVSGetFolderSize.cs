/*
 * Works out the size of a folder chosen in the main window's remote tree and shows it in a message
 * box. cont_GetFolderSize normalises the path and fills a GlobalOperation for a "getsize" run. For
 * rsync users it runs RSyncGetFolderSize on a worker thread while pumping UI events; otherwise it
 * calls ExecuteThread.ThreadInterface and parses the size from the tagged lines of its output
 * file. The static Main_UI.m_OperComplete flags are shared state that stop overlapping size runs
 * and block a run during reindexing, and m_RysncSize carries the worker's result back to the
 * waiting caller.
 */
using Client.Forms;
using Client.Utility;
using IDComponent.AppResource;
using IDComponent.Utility;
using IDComponent.WebDAV;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using UserControls;
using UserControls.Utility;

namespace Client.ClientEVSOperations
{
    class EVSGetFolderSize
    {
        /// <summary>
        /// Rewritten in place by cont_GetFolderSize into forward-slash form with a leading and
        /// trailing slash.
        /// </summary>
        string m_sPath;
        /// <summary>
        /// Filled by reference from ThreadInterface; a non-empty value is a failure message, and
        /// "encryption verification failed" sends the user to the private-key login.
        /// </summary>
        string sVerificationCheck = "";
        Main_UI m_MainUI;
        /// <summary>
        /// The formatted size that cont_GetFolderSize returns; only a successful parse or the rsync
        /// path assigns it.
        /// </summary>
        string m_TotalSpaceUsed = "";
        IDComponent.Utility.EVSGlobals objGlobal;
        bool m_bIsLocalBackupTree;
        /// <summary>
        /// These three resource values locate the user profile INI file that holds StatusKey after
        /// an encryption verification failure.
        /// </summary>
        string IBWINIDRIVEINI = "";
        string ELMERAIDRIVE = "";
        string IBCOMMON = "";
        /// <summary>
        /// Written by the worker thread and read by cont_GetFolderSize only after the thread has
        /// ended; it is reset before each run, so a failed worker yields "".
        /// </summary>
        string m_RysncSize = "";

        public EVSGetFolderSize(string path, IDComponent.Utility.EVSGlobals objGlobalParam, bool IsLocalBackuptree)
        {
            objGlobal = objGlobalParam;
            m_sPath = path;
            m_bIsLocalBackupTree = IsLocalBackuptree;
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
        }

        /// <summary>
        /// Reads the size of the folder at m_sPath and returns it formatted, or "" when another
        /// size or reindexing run is still busy, when the run fails, or when an exception is
        /// caught. The rsync path returns the size its worker read, or "" when the worker failed.
        /// </summary>
        public string cont_GetFolderSize(bool showMsgbox)
        {
            GlobalType.SearchMethods strucSearch = new GlobalType.SearchMethods();
            GlobalType.RenameDetail strucRename = new GlobalType.RenameDetail();
            string[] sArrData = null;
            string sLine = "", sFSize = "";
            string m_StrBusyMsg = LocalizationUtility.GetLocalizedMessage("MSG_CALC_FOLDER_SIZE");
            Parser objParser = new Parser();
            ExecuteThread objEx = new ExecuteThread();
            GlobalOperation m_GlobalOp = new GlobalOperation();
            Util objUtil = new Util(m_GlobalOp.sLogPath, m_GlobalOp.sEXEPath);
            try
            {
                // Both flags must be set; otherwise the method returns "" at once and leaves the
                // flags unchanged.
                if ((Main_UI.m_OperComplete.IsGetFldSizeComplete == true) && (Main_UI.m_OperComplete.IsReindexingComplete == true))
                {
                    // Cleared for the whole run so that a second call made while DoEvents pumps
                    // messages is turned away; it is set back on both the normal and the exception
                    // path.
                    Main_UI.m_OperComplete.IsGetFldSizeComplete = false;
                    // Example: "Docs\Photos" becomes "/Docs/Photos/".
                    m_sPath = m_sPath.Replace("\\", "/");
                    if (!m_sPath.StartsWith("/"))
                        m_sPath = "/" + m_sPath;

                    if (!m_sPath.EndsWith("/"))
                        m_sPath = m_sPath + "/";

                    m_MainUI = (Main_UI)Application.OpenForms["Main_UI"];
                    m_GlobalOp.OpType = "getsize";
                    m_GlobalOp.sArgsFile = "GetSize_Args.txt";
                    m_GlobalOp.sSourcePath = m_sPath;
                    m_GlobalOp.nTotRetryCount = 4;
                    m_GlobalOp.frmHandle = 0;
                    m_GlobalOp.pWinProcess = Process.GetCurrentProcess();
                    // The terminate and temp names include the current user, so each user gets
                    // their own files under the log path.
                    m_GlobalOp.sTerminateFile = "GetSize_term_" + Util.CurrentUser(m_GlobalOp.sLogPath) + ".txt";
                    m_GlobalOp.sLocalTemp = Util.CurrentUser(m_GlobalOp.sLogPath) + "\\" + "IDTEMP";
                    m_GlobalOp.sOutputLog = "OutputFile_GetFolderSize.txt";
                    m_GlobalOp.sErrorLog = "ErrorFile_GetFolderSize.txt";
                    // When IDRIVEAPPLICATION is 2 or 3, or the tree is the local backup tree, the
                    // operation runs in portable mode with a per-user folder under the main
                    // window's portable path.
                    if ((UserDetails.IDRIVEAPPLICATION == 2) || (UserDetails.IDRIVEAPPLICATION == 3) || m_bIsLocalBackupTree)
                    {
                        m_GlobalOp.nPortable = UserDetails.IDRIVEAPPLICATION;
                        m_GlobalOp.sPortablePath = m_MainUI.GetPortablePath() + m_GlobalOp.sUsername + "\\";
                    }
                    if (m_bIsLocalBackupTree)
                    {
                        m_GlobalOp.bIsLocalBackup = true;
                    }

                    // On a dedup server the device id comes from the tree: DiskID for a local
                    // backup and DeviceID otherwise.
                    if (UtilDedup.Instance.IsDedupServer)
                    {
                        if (m_GlobalOp.bIsLocalBackup)
                        {
                            m_GlobalOp.deviceID = m_MainUI.TreeView_Remote.m_treeViewAdv.DiskID;
                        }
                        else
                        {
                            m_GlobalOp.deviceID = m_MainUI.TreeView_Remote.m_treeViewAdv.DeviceID;
                        }
                    }
                    try
                    {
                        // The cursor is set through Invoke when this runs off the UI thread; a
                        // failure here is only logged and does not stop the run.
                        if (m_MainUI.TreeView_Remote.InvokeRequired)
                        {
                            m_MainUI.TreeView_Remote.Invoke(new Action(() => m_MainUI.TreeView_Remote.m_treeViewAdv.Cursor = Cursors.WaitCursor));
                        }
                        else
                        {
                            m_MainUI.TreeView_Remote.m_treeViewAdv.Cursor = Cursors.WaitCursor;
                        }
                    }
                    catch (Exception ex)
                    {
                        Write_Trace("cont_GetFolderSize: " + ex.ToString());
                    }
                    m_MainUI.ShowProcessing(true, m_StrBusyMsg);
                    // The rsync path is taken only for rsync users who are not browsing the local
                    // backup tree.
                    if ((UserDetails.GetUserDetailsObj().bIsRsyncUser == true)&&!m_bIsLocalBackupTree)
                    {                        
                        m_RysncSize = "";
                        Thread getfolderSize = new Thread(() => RSyncGetFolderSize(strucSearch, strucRename, m_GlobalOp, objUtil));
                        getfolderSize.Start();
                        // Polling with a 100 ms sleep and DoEvents keeps the window responsive
                        // while this method waits for the worker to finish.
                        while (getfolderSize.IsAlive)
                        {
                            Thread.Sleep(100);
                            Application.DoEvents();
                        }
                        m_MainUI.ShowProcessing(false, m_StrBusyMsg);
                        m_TotalSpaceUsed = m_RysncSize;
                        // In this branch the message box appears whatever showMsgbox is, and the
                        // second placeholder is filled with "".
                        sFSize = Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_FOLDERSIZE"), new string[] { m_RysncSize, "" });
                        MessageBoxForm.Show(sFSize, "", MessageBoxFormButtons.OK);
                    }
                    else if (objEx.ThreadInterface(m_GlobalOp, strucSearch, strucRename, ref sVerificationCheck, false, null) == true)
                    {
                        if (sVerificationCheck == "")
                        {
                            string m_sInfoWizardOP = "";
                            AttributeDetails objattrb = new AttributeDetails();
                            // The output is read from the temp folder under the application path
                            // and must be non-empty to be parsed.
                            if (objUtil.ReadUTF8file(m_GlobalOp.sAppPath + "\\" + m_GlobalOp.sLocalTemp + "\\", objEx.sOutData, ref m_sInfoWizardOP, 0) && m_sInfoWizardOP != "")
                            {
                                // Splitting on both '\n' and '\r' leaves an empty entry between
                                // the two characters of a CRLF pair; such entries are skipped
                                // below.
                                sArrData = m_sInfoWizardOP.Split('\n', '\r');
                                // Output with no line break is not parsed, so m_TotalSpaceUsed
                                // keeps its earlier value.
                                if (sArrData.Length > 1)
                                {
                                    for (long i = 0; i < sArrData.Length; i++)
                                    {
                                        if (sArrData[i] != "")
                                        {
                                            sLine = sArrData[i];
                                            // Text in front of the first '<' is dropped; for
                                            // example "abc<item .../>" becomes "<item .../>". A
                                            // line with no '<' is left unchanged and then fails
                                            // the tag test.
                                            int index = sLine.IndexOf('<');
                                            if (index > 0)
                                            {
                                                sLine = sLine.Substring(index);
                                            }
                                            if (sLine.StartsWith("<") && sLine.EndsWith("/>"))
                                            {
                                                // The same objattrb is reused for every line, so the
                                                // size and count come from the last parsed line that
                                                // holds them.
                                                if (objParser.XMLParser(m_GlobalOp, sLine, ref objattrb))
                                                {
                                                    if (objattrb.fSize != "")
                                                    {
                                                        sFSize = objattrb.fSize;
                                                    }
                                                    if (objattrb.fCount != "")
                                                    {
                                                        string sFCount = objattrb.fCount;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    m_MainUI.ShowProcessing(false, m_StrBusyMsg);
                                    // Example: "2048 Bytes" becomes "2048" before it is converted
                                    // and formatted; a non-numeric value makes long.Parse throw,
                                    // and the outer catch then returns "".
                                    string fSize = sFSize.Replace("Bytes", "").Trim();
                                    fSize = Util.FormatSize(long.Parse(Util.ConvertToType("int64", fSize)));
                                    m_TotalSpaceUsed = fSize;
                                    if (showMsgbox)
                                    {
                                        sFSize = Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_FOLDERSIZANDCOUNT"), new string[] { fSize, objattrb.fCount });
                                        MessageBoxForm.Show(sFSize, "", MessageBoxFormButtons.OK);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The failure branch reacts only to a verification message; any other
                        // failure just falls through to the cleanup below.
                        string m_nStatusKey = "";
                        Login LoginForm = new Login();
                        if (sVerificationCheck != "")
                        {
                            Util objUtil1 = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                            Write_Trace(sVerificationCheck);
                            // The comparison ignores case.
                            if (sVerificationCheck.ToLowerInvariant() == "encryption verification failed")
                            {
                                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"), "", MessageBoxFormButtons.OK);
                                // StatusKey is read from the profile INI under the log path; for
                                // the values "1", "0", "" or null the stored credentials are set
                                // and the private-key login screen is shown.
                                objUtil1.ReadUserProfile(m_GlobalOp.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref m_nStatusKey);
                                if ((m_nStatusKey == "1") || (m_nStatusKey == "") || (m_nStatusKey == null))
                                {
                                    LoginForm.setLoginDetails(m_GlobalOp.sUsername, m_GlobalOp.sPassword, true);
                                    m_MainUI.ShowLoginScreen("privatekey", "private");
                                }
                                else if (m_nStatusKey == "0")
                                {
                                    LoginForm.setLoginDetails(m_GlobalOp.sUsername, m_GlobalOp.sPassword, true);
                                    m_MainUI.ShowLoginScreen("privatekey", "private");
                                }
                            }
                        }
                    }
                }
                else
                {
                    return "";
                }
                // Cleanup after any run that passed the guard: the flag is restored, the busy
                // indicator is hidden and the arrow cursor is set again.
                Main_UI.m_OperComplete.IsGetFldSizeComplete = true;
                m_MainUI.ShowProcessing(false, m_StrBusyMsg);
                try
                {
                    if (m_MainUI.TreeView_Remote.InvokeRequired)
                    {
                        m_MainUI.TreeView_Remote.Invoke(new Action(() => m_MainUI.TreeView_Remote.m_treeViewAdv.Cursor = Cursors.Arrow));
                    }
                    else
                    {
                        m_MainUI.TreeView_Remote.m_treeViewAdv.Cursor = Cursors.Arrow;
                    }
                }
                catch (Exception ex)
                {
                    Write_Trace("cont_GetFolderSize: " + ex.ToString());
                }

                return m_TotalSpaceUsed;
            }
            catch (Exception ex)
            {
                Write_Trace("cont_GetFolderSize: " + ex.ToString());
                Main_UI.m_OperComplete.IsGetFldSizeComplete = true;
                m_MainUI.ShowProcessing(false, m_StrBusyMsg);
                m_MainUI.TreeView_Remote.Cursor = Cursors.Arrow;
                return "";
            }
        }

        /// <summary>
        /// Builds rsync parameters for a folder-size request from the operation's credentials,
        /// proxy setting, paths and the user's server port, and then asks WebDAV for the data. The
        /// reply is turned into bytes, converted to int64 and formatted into m_RysncSize. Any
        /// exception is only logged, so m_RysncSize stays "".
        /// </summary>
        private void RSyncGetFolderSize(GlobalType.SearchMethods strucSearch, GlobalType.RenameDetail strucRename, GlobalOperation m_GlobalOp, Util objUtil)
        {
            RSyncParameters parameters = new RSyncParameters();
            string op = string.Empty;
            parameters.OpType = new GlobalType.OperationTypes() { getfoldersize = true };
            parameters.sUsername = m_GlobalOp.sUsername;
            parameters.sPassword = m_GlobalOp.sPassword;
            parameters.proxy = m_GlobalOp.GetProxyStatus();
            parameters.sSourcePath = m_GlobalOp.sSourcePath;
            parameters.sDestination = m_GlobalOp.sDestPath;
            parameters.sPORT = objUtil.GetServerPortNumber(m_GlobalOp.sUsername);
            try
            {
                WebDavOperations webdavops = new WebDavOperations(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                webdavops.WebDav_GetData(ref parameters, ref op);
                string fSize = Util.GetProperBytes(op);
                m_RysncSize = Util.FormatSize((Convert.ToInt64(Util.ConvertToType("int64", fSize))));
                return;
            }
            catch (Exception ex)
            {
                Write_Trace("RSyncGetFolderSize: " + ex.Message);
            }
        }

        /// <summary>
        /// Each call creates a new GlobalOperation to get the log path, and any exception is
        /// swallowed, so a logging failure never reaches the caller.
        /// </summary>
        public void Write_Trace(string str)
        {
            try
            {
                GlobalOperation m_GlobalOp = new GlobalOperation();
                Util objUtil = new Util(m_GlobalOp.sLogPath, m_GlobalOp.sEXEPath);
                objUtil.Write_Trace(str);
            }
            catch
            {
            }
        }
    }
}
