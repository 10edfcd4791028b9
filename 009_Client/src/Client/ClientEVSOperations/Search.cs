/*
 * Runs a file search, a trash listing or a snapshot listing for the main window and fills its
 * results list. The constructor captures the query, path, start position, paging button code and
 * target list. cont_Search then claims the shared search flag, generates temp file names, and
 * stops earlier searches by writing to their terminate files. It then either reads an existing
 * rsync output file line by line or runs the search through ExecuteThread and parses the whole
 * output. Both readers turn each self-closing XML line into an AttributeDetails and add file rows
 * through AddingItemsToListView. They then update the main window's paging counters, polling the
 * terminate file as they go so a newer search can stop an older one.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using IDComponent.Utility;
using Client.Utility;
using Client.Forms;
using UserControls.Utility;
using UserControls;

namespace Client.ClientEVSOperations
{
    /// <summary>
    /// Holds the state of one search request; the fields set by the constructor decide which
    /// listing mode and which paging branch cont_Search and the readers take.
    /// </summary>
    public class Search
    {
        /// <summary>
        /// Text for the processing indicator in the catch block of cont_Search, falling back to a
        /// fixed English string when the localized one is empty.
        /// </summary>
        private string strResourceValue;
        /// <summary>
        /// Main window, looked up by name in cont_Search; the readers and helpers all call into it,
        /// so they must run after that lookup.
        /// </summary>
        private Main_UI m_UIForm;
        /// <summary>
        /// Start position as text; cont_Search converts it with Convert.ToInt64, so it must hold
        /// digits or the conversion throws into the catch.
        /// </summary>
        private string m_StartPage = "";
        private string m_EndPage = "";
        private string m_SearchTxt = "";
        /// <summary>
        /// Paging button code: 0 takes the rewind branch of UpadateSearchCount, any positive value
        /// records page bounds, 3 in AddtoListView updates the reference id instead, and a value
        /// below 2 lets rsync users read the existing output without a new run.
        /// </summary>
        private int m_FrwdBckButtton = 0;
        /// <summary>
        /// True only when trash listing was requested and the server is neither dedup nor an
        /// optimized database; see the constructor.
        /// </summary>
        private bool m_TrashSearch = false;
        private bool isSnapShotSearch = false;
        /// <summary>
        /// Row count after the latest fill, compared with nMaxLimit to detect a short, final page.
        /// </summary>
        private int m_ItemCount = 0;
        /// <summary>
        /// Row count of the list before this search, taken in the constructor and subtracted from
        /// SearchEndCount when the button code is 0.
        /// </summary>
        private int m_PrvItemCount = 0;
        ListViewControl listview_Search;
        private Boolean m_IsLastPage = false;
        /// <summary>
        /// Filled by ExecuteThread.ThreadInterface through ref; empty means the run passed its
        /// checks, any other text is traced and may bring up the private key screen.
        /// </summary>
        private string sVerificationCheck = "";
        /// <summary>
        /// Folder prefix joined with m_SearchTxt to form sSourcePath.
        /// </summary>
        private string m_Path = "";
        private EVSGlobals objGlobal;
        private const int GWL_WNDPROC = -4;
        private const int WM_COPYDATA = 0x004A;
        bool IsOptimizedDb = false;
        /// <summary>
        /// Resource lookups filled by the constructor; IBCOMMON names a folder under the app or log
        /// path, and the other two are passed to ReadUserProfile beside it.
        /// </summary>
        private string IBWINSERVERINI = String.Empty;
        private string IBWINIDRIVEINI = String.Empty;
        private string ELMERAIDRIVE = String.Empty;
        private string IBCOMMON = String.Empty;
        //construct new struct type to hold the data
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;  // ex. size of lpData
            public int cbData;     //Specifies the size, in bytes, of the data pointed to by the lpData member.
            public IntPtr lpData;  //data sent to the other process
            //lpData can be null. 
            //	If cbData is zero, the receiving process cannot access the memory at the address specified by lpData.

        };

        /// <summary>
        /// Stores the request and snapshots the current row count before anything is cleared, so
        /// UpadateSearchCount can later rewind by the size of the previous page.
        /// </summary>
        public Search(string searchtxt, string path, string start, ref ListViewControl listeview, int button, bool trashSearch, EVSGlobals objGlbParam)
        {
            objGlobal  = objGlbParam;
            listview_Search = listeview;
            m_SearchTxt = searchtxt;
            m_Path = path;
            m_StartPage = start;
            m_FrwdBckButtton = button;
            m_PrvItemCount = listview_Search.m_ListViewControl.Items.Count;
            IBWINSERVERINI   = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI   = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE    = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON         = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            // A fresh GlobalOperation supplies the user name and paths used for the
            // optimized-database check.
            GlobalOperation objGlobalOp = new GlobalOperation();
            Util utilGlobal = new Util(objGlobalOp.sLogPath, objGlobalOp.sEXEPath);

            // Trash listing is dropped on a dedup server or an optimized database, so on those
            // cont_Search runs a normal search.
            if (!UtilDedup.Instance.IsDedupServer && !utilGlobal.IsOptimizedDB(objGlobalOp.sUsername))
            {
                m_TrashSearch = trashSearch;
            }
            else
            {
                m_TrashSearch = false;
            }
        }

        /// <summary>
        /// This function will take care of creating the actual commandline to execute search process
        /// </summary>
        public void cont_Search(bool IsLocalSearch)
        {
            ExecuteThread objExecuteThread = new ExecuteThread();
            GlobalOperation objGlobalOP = new GlobalOperation();
            GlobalType.SearchMethods strucSearch = new GlobalType.SearchMethods();
            GlobalType.RenameDetail strucRename = new GlobalType.RenameDetail();
            Parser objXmlparser = new Parser();
            // Reused for every generated file name; it is reset to empty before each reuse so the
            // previous name is not passed back in.
            string sOutputArgFile = "";
            // Whole output of a non-rsync run, read into memory before AddtoListView splits it
            // into lines.
            string sActualData = "";
            string sTermFileData = string.Empty;

            string sReCalculateStatus = string.Empty;
            bool bIsReCalculate = false;
            DateTime startTime = DateTime.Now;
            startTime = startTime.ToLocalTime();
            startTime.ToString();

            Util utilGlobal = new Util(objGlobalOP.sLogPath, objGlobalOP.sEXEPath);
            try
            {
                // Only one search at a time: if a search or reindex is still marked running, the
                // call returns at once without touching the flags; otherwise the search flag is
                // cleared here and set back at the end or in the catch.
                if (!Main_UI.m_OperComplete.IsSearchComplete || !Main_UI.m_OperComplete.IsReindexingComplete)
                {
                    return;
                }
                else
                {
                    Main_UI.m_OperComplete.IsSearchComplete = false;
                }

                objGlobalOP.OpType = "search";
                // Unique names for the argument, output, error and terminate files are generated
                // under the app path; the rsync reader reads the error file when a line read
                // fails.
                utilGlobal.VerifyAndReassignFileName(objGlobalOP.sAppPath, "Search_Args", ".txt", ref sOutputArgFile);
                objGlobalOP.sArgsFile = sOutputArgFile;
                objGlobalOP.nTotRetryCount = 4;
                // Looked up by form name; if the main window is not open the cast yields null and
                // the next line throws into the catch.
                m_UIForm = (Main_UI)Application.OpenForms["Main_UI"];
                m_UIForm.lblNoItems.Hide();
                m_UIForm.CloseVersionHistory();

                ((System.Windows.Forms.Control)this.listview_Search).Cursor = System.Windows.Forms.Cursors.WaitCursor;
                
                // Only a dedup server sets a device id here: the disk id for a local search, the
                // device id otherwise, or empty when the remote tree is missing; elsewhere
                // deviceID keeps whatever GlobalOperation starts with.
                if (UtilDedup.Instance.IsDedupServer)
                {
                    if (m_UIForm != null && m_UIForm.TreeView_Remote != null && m_UIForm.TreeView_Remote.m_treeViewAdv != null)
                    {
                        if (IsLocalSearch)
                        {
                            objGlobalOP.deviceID = m_UIForm.TreeView_Remote.m_treeViewAdv.DiskID;
                        }
                        else
                        {
                            objGlobalOP.deviceID = m_UIForm.TreeView_Remote.m_treeViewAdv.DeviceID;
                        }
                    }
                    else
                    {
                        objGlobalOP.deviceID = string.Empty;
                    }
                }
                // The results' device, where deleting or putting back a result reads it.
                listview_Search.Tag = objGlobalOP.deviceID;

                // Picks the run mode: a normal search unless trash listing was requested, and
                // within trash listing the snapshot flag chooses snapshots over deleted files; the
                // processing text matches the mode.
                if (!m_TrashSearch)
                { 
                    strucSearch.search = true;
                    ShowProcessing(true, LocalizationUtility.GetLocalizedMessage("MSG_SEARCHING"));
                } 
                else
                {
                    if (isSnapShotSearch)
                    {
                        strucSearch.Snapshot = true;
                        ShowProcessing(true, LocalizationUtility.GetLocalizedMessage("MSG_SNAPSHOT_LIST_GEN"));
                    }
                    else
                    {
                        strucSearch.Trash = true;
                        ShowProcessing(true, LocalizationUtility.GetLocalizedMessage("MSG_TRASH_LIST_GEN"));
                    }
                }
                // Results are capped at 1000 rows per run, starting from m_StartPage; the readers
                // treat a count below this cap as the last page.
                strucSearch.nStartVal = Convert.ToInt64(m_StartPage);
                strucSearch.Limit = true;
                strucSearch.nMaxLimit = 1000;

                sOutputArgFile = "";
                utilGlobal.VerifyAndReassignFileName(objGlobalOP.sAppPath, "OutputFile_Search", ".txt", ref sOutputArgFile);
                objGlobalOP.sOutputLog = sOutputArgFile;

                sOutputArgFile = "";
                utilGlobal.VerifyAndReassignFileName(objGlobalOP.sAppPath, "ErrortFile_Search", ".txt", ref sOutputArgFile);
                objGlobalOP.sErrorLog = sOutputArgFile;

                if (UserDetails.GetUserDetailsObj().bIsRsyncUser && (!m_Path.EndsWith("/")))
                { 
                    objGlobalOP.sSourcePath = (m_Path + "/" + m_SearchTxt);
                }
                else
                {
                    objGlobalOP.sSourcePath = (m_Path + m_SearchTxt);
                }

                // Per-user temp folder name, later joined to the app path; the non-rsync reader
                // looks for the output file there.
                objGlobalOP.sLocalTemp = Util.CurrentUser(objGlobalOP.sAppPath) + @"\IDTEMP";

                sOutputArgFile = "";
                utilGlobal.VerifyAndReassignFileName(objGlobalOP.sAppPath, "search_term_" + Util.CurrentUser(objGlobalOP.sAppPath), ".txt", ref sOutputArgFile);
                objGlobalOP.sTerminateFile = sOutputArgFile;

                // Portable values 2 and 3, and local searches, pass the portable folder ending in
                // the user name and a backslash; only local searches also set bIsLocalBackup.
                if ((UserDetails.IDRIVEAPPLICATION == 2 || UserDetails.IDRIVEAPPLICATION == 3) || IsLocalSearch)
                {
                    objGlobalOP.nPortable = UserDetails.IDRIVEAPPLICATION;
                    objGlobalOP.sPortablePath = m_UIForm.GetPortablePath() + objGlobalOP.sUsername + @"\";
                    if (IsLocalSearch)
                    {
                        objGlobalOP.bIsLocalBackup = true;
                    }
                }
                // Writes 3 into every numbered terminate file that exists, checked relative to the
                // process's current directory, then into the unnumbered one and this run's own
                // file; the list readers stop when they read 3, so older searches end.
                int iindex = 1;
                //Terminating Previously running Search Threads
                while (File.Exists("search_term_" + Util.CurrentUser(objGlobalOP.sAppPath) + iindex.ToString() + ".txt"))
                {
                    m_UIForm.WriteTerminateFile("search_term_" + Util.CurrentUser(objGlobalOP.sAppPath) + iindex++.ToString() + ".txt", "3");
                
                }
                m_UIForm.WriteTerminateFile("search_term_" + Util.CurrentUser(objGlobalOP.sAppPath) + ".txt", "3");
                m_UIForm.WriteTerminateFile(objGlobalOP.sTerminateFile, "3");
                // The one-second pause gives older readers time to see 3 before this run's file is
                // reset to 0; without the reset this run's own readers would stop at their first
                // check.
                System.Threading.Thread.Sleep(1000);
                m_UIForm.WriteTerminateFile(objGlobalOP.sTerminateFile, "0");

               string str_trace = "Search done for '" + m_SearchTxt + "'.\r\n";

                //Reading the global setting from the INI file
                utilGlobal.ReadUserProfile(objGlobalOP.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ReCalculate_" + objGlobalOP.sUsername, ref sReCalculateStatus);
                string[] aKeyValue = sReCalculateStatus.Split(new string[] { "<<" }, StringSplitOptions.RemoveEmptyEntries);
                if (aKeyValue != null && aKeyValue.Length > 0 && aKeyValue[0].Equals("1"))
                {
                    bIsReCalculate = true;
                }

                //modified for rsync integration
                if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                { 
                    // Rsync users run through the executable named by the SSLRST resource; others
                    // pass an empty name.
                    objGlobalOP.sSSLExeName = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("SSLRST");
                }
                else
                {
                    objGlobalOP.sSSLExeName = "";
                }

                if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    Main_UI.m_RsyncOperComplete.IsSearchStopped = false;
                }
                
                // Rsync shortcut: without recalculation and with a button code below 2, the output
                // already on disk is read line by line and no new run starts; the executable name
                // is cleared first.
                if (!bIsReCalculate && UserDetails.GetUserDetailsObj().bIsRsyncUser && m_FrwdBckButtton < 2)
                {
                    objGlobalOP.sSSLExeName = "";
                    AddtoListViewForRSync(sActualData, objXmlparser, objGlobalOP, strucSearch, objExecuteThread);
                    str_trace += "Search operation returned with '" + listview_Search.m_ListViewControl.Items.Count.ToString() + "' record(s).";
                }
                else if (objExecuteThread.ThreadInterface(objGlobalOP, strucSearch, strucRename, ref this.sVerificationCheck, false, null))
                {
                    
                    // ThreadInterface succeeded and left no verification message, so its output
                    // can be read.
                    if (this.sVerificationCheck == "")
                    {
                        // Rsync searches read the output line by line with pattern matching;
                        // trash, snapshot and non-rsync runs go through the whole-file reader
                        // below.
                        if (!bIsReCalculate && UserDetails.GetUserDetailsObj().bIsRsyncUser && strucSearch.search)
                        {
                            AddtoListViewForRSync(sActualData, objXmlparser, objGlobalOP, strucSearch, objExecuteThread);
                            str_trace += "Search operation returned with '" + listview_Search.m_ListViewControl.Items.Count.ToString() + "' record(s).";
                        }
                        else
                        {
                            // Waits five seconds, then reads the whole output file from the temp
                            // folder and the terminate file; if the terminate file holds 3, a
                            // newer search has taken over and the list is left alone.
                            Thread.Sleep(5000);
                            bool bFlag = utilGlobal.ReadUTF8file(objGlobalOP.sAppPath + "\\" + objGlobalOP.sLocalTemp + "\\", objExecuteThread.sOutData, ref sActualData, 0);
                            utilGlobal.ReadUTF8file(objGlobalOP.sAppPath, objGlobalOP.sTerminateFile, ref sTermFileData, 0);
                            if (bFlag && (!sTermFileData.Equals("3")))
                            {
                                AddtoListView(sActualData, objXmlparser, objGlobalOP, strucSearch);
                                str_trace += "Search operation returned with '" + listview_Search.m_ListViewControl.Items.Count.ToString() + "' record(s).";
                            }
                            else if (!sTermFileData.Equals("3"))
                            {
                                // The output could not be read and no newer search took over, so
                                // the list is emptied and the no-items label shown.
                                listview_Search.m_ListViewControl.Items.Clear();
                                m_UIForm.lblNoItems.Show();
                                ShowProcessing(false, "");
                                ((System.Windows.Forms.Control)this.listview_Search).Cursor = System.Windows.Forms.Cursors.Arrow;
                            }
                        }
                    } 
                    else
                    {
                        // A verification message came back with a successful run; it is traced,
                        // and only the failed-encryption-verification text, compared without case,
                        // leads to the private key screen.
                        string mode = "";
                        Client.Forms.Login frmLogin = new Client.Forms.Login();
                        if (sVerificationCheck != "")
                        {
                            Write_Trace(sVerificationCheck);
                            if (sVerificationCheck.ToLowerInvariant()=="encryption verification failed")
                            {
                                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"), "", MessageBoxFormButtons.OK);
                                // StatusKey, read from the profile under the log path, picks the
                                // key screen's fourth argument: "1", empty or null pass true, "0"
                                // passes false, and any other value shows no screen.
                                utilGlobal.ReadUserProfile(objGlobalOP.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref mode);
                                if (mode == "1" || mode == "" || mode == null)
                                {
                                    m_UIForm.ShowPrivateKeyScreen(frmLogin, objGlobalOP.sUsername, objGlobalOP.sPassword, true, true);
                                }
                                else if (mode == "0")
                                {
                                    m_UIForm.ShowPrivateKeyScreen(frmLogin, objGlobalOP.sUsername, objGlobalOP.sPassword, false, true);
                                }
                                str_trace += ("Unable to continue the operation as the private encryption key verification has failed.");
                            }

                        }
                    }
                }
                else
                {
                    // ThreadInterface failed; the same verification handling as above runs when a
                    // message was returned.
                    string mode = "";
                    Client.Forms.Login frmLogin = new Client.Forms.Login();
                    if (sVerificationCheck != "")
                    {
                        Write_Trace(sVerificationCheck);
                        if (sVerificationCheck.ToLowerInvariant()=="encryption verification failed")
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"), "", MessageBoxFormButtons.OK);
                            utilGlobal.ReadUserProfile(objGlobalOP.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref mode);
                            if (mode == "1" || mode == "" || mode == null)
                            {
                                m_UIForm.ShowPrivateKeyScreen(frmLogin, objGlobalOP.sUsername, objGlobalOP.sPassword, true, true);
                            }
                            else if (mode == "0")
                            {
                                m_UIForm.ShowPrivateKeyScreen(frmLogin, objGlobalOP.sUsername, objGlobalOP.sPassword, false, true);
                            }
                            str_trace += ("Unable to continue the operation as the private encryption key verification has failed.");

                        }

                    }
                }
                // Both flags are set back so the guard at the top lets the next search start.
                Main_UI.m_RsyncOperComplete.IsSearchStopped = true;
                Main_UI.m_OperComplete.IsSearchComplete = true;
                if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    Util.IsExeRunning(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("SSLRST"), true);
                }
            }
            catch (Exception ex)
            {                
                // Any failure is traced, the indicator hidden and both flags reset, so an
                // exception cannot leave later searches blocked by the guard.
                Write_Trace(ex.Message);
                strResourceValue = LocalizationUtility.GetLocalizationString("MSG_TRASH_LIST_GEN");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Generating trash list" : strResourceValue;
                ShowProcessing(false, strResourceValue);
                Main_UI.m_RsyncOperComplete.IsSearchStopped = true;                
                Main_UI.m_OperComplete.IsSearchComplete = true;
            }
        }

        public static void ThreadSafe(Action action) { }
         
        /// <summary>
        /// Reads the rsync output file one line at a time from the start position and keeps lines
        /// that parse as files matching the pattern. It stops at 1000 matches, end of file, a read
        /// error or a terminate request. Returns false when nothing matched or on an exception,
        /// true otherwise; finally resets the indicator and cursor on every path.
        /// </summary>
        private bool AddtoListViewForRSync(string strData, Parser objXmlparser, GlobalOperation GlobalOp, GlobalType.SearchMethods strucSearch, ExecuteThread threadExecute)
        {
            AttributeDetails objxmlAttrib = new AttributeDetails();
            string outPutData = "";
            string sTermData = string.Empty;
            // Line position for ReadUTF8FileLine, passed by reference so it advances; it starts at
            // nStartVal and ends up as the third value given to SetSearchPages.
            long nLine = 25;
            string sErrorFileContent = string.Empty;
            bool endofFile = false;
            int countChk = 1;
            // Counts matching rows added, not lines read; the loop stops when it reaches
            // rsyncSearchMaxLimit.
            long NoOfLine = 0;
            long rsyncSearchMaxLimit = 0;
            bool isFirstLoop = true;
            string tempPath = string.Empty;

            Util utilGlobal = new Util(GlobalOp.sAppPath, GlobalOp.sEXEPath);
            
            try
            {
                // The output file sits in the temp folder: app path, then sLocalTemp, then the
                // output file name.
                tempPath = GlobalOp.sAppPath + GlobalOp.sLocalTemp + "\\" + GlobalOp.sOutputLog;
                rsyncSearchMaxLimit = strucSearch.nMaxLimit;
                nLine = Convert.ToInt64(strucSearch.nStartVal);
                // SearchPatternMatching drops the first character of each file name, so the
                // leading slash is dropped here to keep the two comparable.
                if (GlobalOp.sSourcePath.StartsWith("/"))
                {
                    GlobalOp.sSourcePath = GlobalOp.sSourcePath.Substring(1);
                }

                while (((!endofFile)&&(NoOfLine<rsyncSearchMaxLimit)) )
                {
                    //This condition is a sleep statement for cancelling the
                    //search nad trash listing when a large number of files are
                    //present in the search result..
                    if (NoOfLine % 100 == 0)
                    {
                        //For listing forward from selection,While list is on process
                        //the user searches for a different term and clicked "back" 
                        //or "list deleted items..." in the dropdown.
                        utilGlobal.ReadUTF8file(GlobalOp.sAppPath, GlobalOp.sTerminateFile, ref sTermData, 0);
                        // The check runs whenever the match count is a multiple of 100, which
                        // includes every pass before the first match since 0 % 100 is 0; a 3 in
                        // the terminate file ends the loop.
                        if (sTermData.Equals("3"))
                        {
                            break;
                        }
                        else
                        {
                            Thread.Sleep(10);
                        }
                    }
                    //Scanning THE FILE
                    if (!utilGlobal.ReadUTF8FileLine(tempPath, ref nLine, ref outPutData, ref endofFile))
                    {
                        // A failed read consults the error file in the user's temp folder: any
                        // content is traced and ends the loop, end of file also ends it, and
                        // otherwise the loop goes round again.
                        utilGlobal.ReadUTF8file(GlobalOp.sAppPath + Util.CurrentUser(GlobalOp.sAppPath) + @"\IDTEMP\", GlobalOp.sErrorLog,
                            ref sErrorFileContent, 0);
                        if (!string.IsNullOrEmpty(sErrorFileContent))
                        {
                            utilGlobal.Write_Trace(sErrorFileContent);
                            break;
                        }
                        else if (endofFile)
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (outPutData != "")
                        {
                            int xmlIndex;
                            // Text before the first '<' is dropped; a line with no '<', or one
                            // that is not a self-closing element, fails the next test and is
                            // skipped.
                            xmlIndex = outPutData.IndexOf('<');
                            if (xmlIndex > 0)
                            {
                                outPutData = outPutData.Substring(xmlIndex);
                            }
                            if (outPutData.StartsWith("<") && outPutData.EndsWith("/>"))
                            {
                                objXmlparser.XMLParser(GlobalOp, outPutData, ref objxmlAttrib);

                                // A row needs a file name, a match against the pattern, and a path
                                // outside /backup_restore_logs_do_not_delete/.
                                if (!string.IsNullOrEmpty(objxmlAttrib.fName) &&
                                    SearchPatternMatching(objxmlAttrib, GlobalOp.sSourcePath, GlobalOp.sUsername) &&
                                    !(objxmlAttrib.fName.Contains("/backup_restore_logs_do_not_delete/")))
                                {
                                    // Old rows are cleared only when the first match arrives, so a
                                    // run with no matches keeps the previous page until the check
                                    // after the loop.
                                    if (isFirstLoop)
                                    {
                                        listview_Search.m_ListViewControl.Items.Clear();
                                        isFirstLoop = false;
                                    }
                                    AddingItemsToListView(objxmlAttrib, utilGlobal);

                                    NoOfLine++;
                                }
                               
                                    
                            }      
                        }
                    }
                    //Helps the UI Thread to refresh at regular interval..
                    if (countChk % 20 == 0)
                    {
                        // Every 20 passes the reader pauses and pumps UI messages with DoEvents,
                        // so the window keeps responding while this loop runs.
                        countChk = 0;
                        System.Threading.Thread.Sleep(2);
                        System.Windows.Forms.Application.DoEvents();
                    }
                    countChk++;
                }
                m_ItemCount = listview_Search.m_ListViewControl.Items.Count;
                // No matches: a visible list is emptied if it holds rows and the no-items label
                // shown; the method reports false either way.
                if (NoOfLine == 0)
                {
                    if (listview_Search.m_ListViewControl.Visible)
                    {
                        //To fix the flickering issue,[07-05-2012]
                        if (m_ItemCount!=0)
                        {
                            listview_Search.m_ListViewControl.Items.Clear();
                        }
                        m_UIForm.lblNoItems.Show();
                    }
                    return false;
                }
                m_ItemCount = listview_Search.m_ListViewControl.Items.Count;
                // A page shorter than the cap is the last one when a paging button was used; the
                // total becomes "of" plus the old end count plus this page, so an end count of
                // 1000 and 250 rows gives 1250.
                if ((m_ItemCount < strucSearch.nMaxLimit) && (m_FrwdBckButtton != 0))
                {
                    m_IsLastPage = true;
                    m_UIForm.SearchTotalCount = LocalizationUtility.GetLocalizedMessage("MSG_OF").Trim() +
                                                "   " + (Convert.ToInt32(m_UIForm.SearchEndCount) + m_ItemCount);
                }
                if (m_FrwdBckButtton > 0)
                {
                    SetSearchPages(m_StartPage, listview_Search.m_ListViewControl.Items.Count.ToString(), nLine.ToString());
                }
                //Update Count only when its either next or prev button is clicked.
                UpadateSearchCount(strucSearch);
            }
            catch (Exception ex)
            {
                Write_Trace("AddtoListView: " + ex.Message);
                return false;
            }
            finally
            {
                ShowProcessing(false, "");
                ((System.Windows.Forms.Control)this.listview_Search).Cursor = System.Windows.Forms.Cursors.Arrow;
            }

            return true;
        }

        private bool SearchPatternMatching(AttributeDetails xmlAttrib, string searchPattern, string sUserName)
        {
            //index will show position of string
            int indexChk = -1;
            // The first character is dropped and the rest lowercased, to compare with the
            // slash-less, lowercased folder prefix.
            string fileName = xmlAttrib.fName.Substring(1).ToLowerInvariant();
            string sourcePath = string.Empty;
            if (!string.IsNullOrEmpty(xmlAttrib.fName) && 
                xmlAttrib.frestype.Equals("F") &&
                !fileName.Equals("filelist_final.ldb")&&
                !fileName.Equals("filelist.ldb"))
            {

                if (searchPattern.Equals("*") || searchPattern.Equals("*.*"))
                {
                    return true;
                }
                else
                {
                    var splitIndex = fileName.LastIndexOf("/");
                    if (splitIndex >= 0)
                    {

                        sourcePath = searchPattern.Substring(0, (searchPattern.LastIndexOf("/") + 1));
                        // When ParseSnapShotFoldersIndex returns an index for the folder, the
                        // BackUp_nightly.<index>_<user>/ segment is removed from both folder and
                        // pattern before comparing.
                        string snapshotIndex = Util.ParseSnapShotFoldersIndex("/" + sourcePath, sUserName);
                        if (!string.IsNullOrEmpty(snapshotIndex))
                        {
                            sourcePath = sourcePath.Replace("BackUp_nightly." + snapshotIndex + "_" + sUserName + "/","");
                            searchPattern = searchPattern.Replace("BackUp_nightly." + snapshotIndex + "_" + sUserName + "/", "");
                        }
                        sourcePath = sourcePath.ToLowerInvariant();
                        if (!fileName.StartsWith(sourcePath))
                        {
                            return false;
                        }
                        // The name keeps only its last segment, with its slash, so pattern pieces
                        // cannot match inside folder names; the pattern loses its folder part.
                        fileName = fileName.Substring(fileName.LastIndexOf("/"));
                        searchPattern = searchPattern.Substring(sourcePath.Length);
                    }


                    char[] seperators = { '*' };

                    // Splitting on '*' gives the literal pieces; each must appear after the
                    // previous one, and an empty piece from a leading, trailing or doubled '*'
                    // always matches, so a pattern with no '*' only needs to appear somewhere in
                    // the name.
                    string[] strSplitText = searchPattern.Split(seperators);

                    foreach (string searchText in strSplitText)
                    {                        
                        if ((indexChk = fileName.IndexOf(searchText.ToLowerInvariant())) == -1)
                        {
                            return false;
                        }
                        fileName = fileName.Substring((indexChk + searchText.Length));
                    }
                    
                    return true;
                }

            }

           
            return false;
        }

        
        /// <summary>
        /// Parses a whole output text into rows: it splits on line breaks, strips text before the
        /// first '&lt;', parses each self-closing element, and adds every entry with a file name,
        /// remembering the last non-empty reference id. It then sets the last-page total and either
        /// hands the id to updateRefID or records page bounds and counters. Returns false when the
        /// text has no lines, the portable value is outside 1 to 4, or an exception occurs.
        /// </summary>
        private bool AddtoListView(string strData, Parser objXmlparser, GlobalOperation GlobalOp,  GlobalType.SearchMethods strucSearch)
        {
            // The ItemChecked handler is detached while rows are cleared and added, and reattached
            // in finally, so filling the list does not run it and an exception cannot leave it
            // detached.
            listview_Search.m_ListViewControl.ItemChecked -= new System.Windows.Forms.ItemCheckedEventHandler(
                listview_Search.m_ListViewControl_ItemChecked);
            AttributeDetails objxmlAttrib = new AttributeDetails();
            string[] arrItems = null;
            string outPutData = "";
            string frefid = "";
            Boolean isFirstLoop = true;
            string sTermData = string.Empty;
            Util objUtil = new Util(GlobalOp.sAppPath, GlobalOp.sEXEPath);
            try
            {
                // Splitting on both \n and \r with empty entries removed turns CRLF endings into
                // one entry per line.
                arrItems = strData.Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                if (((arrItems.Length != 0) && ((UserDetails.IDRIVEAPPLICATION == 1) || (UserDetails.IDRIVEAPPLICATION == 4))) ||
                    ((arrItems.Length != 0) && ((UserDetails.IDRIVEAPPLICATION == 2) || (UserDetails.IDRIVEAPPLICATION == 3)))
                   )
                {
                    int intCount = 0;
                    intCount = arrItems.Length;

                    for (long i = 0; i < intCount; i++)
                    {
                        //This condition is a sleep statement for cancelling the
                        //search nad trash listing when a large number of files are
                        //present in the search result..
                        if (i % 100 == 0)
                        {
                            //For listing forward from selection,While list is on process 
                            //the user searches for a different term and clicked "back" 
                            //or "list deleted items..." in the dropdown.
                            objUtil.ReadUTF8file(GlobalOp.sAppPath, GlobalOp.sTerminateFile, ref sTermData, 0);
                            // Checked on entries 0, 100, 200 and so on; 3 in the terminate file
                            // skips all remaining entries.
                            if (sTermData.Equals("3"))
                            {
                                break;
                            }
                        }
                        if (arrItems[i] != "")
                        {
                            outPutData = arrItems[i];
                            int xmlIndex;
                            xmlIndex = outPutData.IndexOf('<');
                            if (xmlIndex > 0)
                            {
                                outPutData = outPutData.Substring(xmlIndex);
                            }
                            if (outPutData.StartsWith("<") && outPutData.EndsWith("/>"))
                            {
                                objXmlparser.XMLParser(GlobalOp, outPutData, ref objxmlAttrib);

                                // Entries of type "D" pass this test but AddingItemsToListView
                                // skips them, so they add no row.
                                if (objxmlAttrib.fName != "")
                                {
                                    if (isFirstLoop)
                                    {
                                        listview_Search.m_ListViewControl.Items.Clear();
                                        isFirstLoop = false;
                                    }
                                    //added for rotation active/initial/bare
                                    if (!string.IsNullOrEmpty(objxmlAttrib.fRefId))
                                    {
                                        // The last non-empty reference id seen wins and is what
                                        // later goes to updateRefID or SetSearchPages.
                                        frefid = objxmlAttrib.fRefId;
                                    }
                                    AddingItemsToListView(objxmlAttrib, objUtil);
                                }
                            }


                        }
                        //Helps the UI Thread to refresh at regular interval..
                        if (i % 10 == 0)
                        {
                            // Pumps UI messages every tenth entry so the window stays responsive
                            // during long lists.
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
                    m_ItemCount = listview_Search.m_ListViewControl.Items.Count;
                    if ((m_ItemCount < strucSearch.nMaxLimit) && (m_FrwdBckButtton != 0))
                    {
                        m_IsLastPage = true;
                        m_UIForm.SearchTotalCount = LocalizationUtility.GetLocalizedMessage("MSG_OF").Trim() +
                                                    "   " + (Convert.ToInt32(m_UIForm.SearchEndCount) + m_ItemCount);
                    }
                    // Button code 3 only updates the reference id and leaves page bounds and
                    // counters untouched.
                    if (m_FrwdBckButtton == 3)
                    {
                        m_UIForm.updateRefID(frefid);
                    }
                    else
                    {
                        if (m_FrwdBckButtton > 0)
                        {
                            SetSearchPages(m_StartPage, listview_Search.m_ListViewControl.Items.Count.ToString(), frefid);
                        }
                        //Update Count only when its either next or prev button is clicked.
                        UpadateSearchCount(strucSearch);
                    }
                    // The label shows only if the list ended up empty; because old rows are
                    // cleared at the first added entry, a run that adds nothing keeps the previous
                    // rows.
                    if (listview_Search.m_ListViewControl.Visible && listview_Search.m_ListViewControl.Items.Count == 0)
                    {
                        m_UIForm.lblNoItems.Show();
                    }
                    return true;
                }
                else
                {
                    if (listview_Search.m_ListViewControl.Visible)
                        m_UIForm.lblNoItems.Show();

                    return false;
                }
            }
            catch (Exception ex)
            {
                Write_Trace("AddtoListView: " + ex.Message);
                return false;
            }
            finally 
            {
                listview_Search.m_ListViewControl.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(
                   listview_Search.m_ListViewControl_ItemChecked);
                ShowProcessing(false, "");
                ((System.Windows.Forms.Control)this.listview_Search).Cursor = System.Windows.Forms.Cursors.Arrow;
            }
        }
        //Adding the listview object to the file data.
        public void AddingItemsToListView(AttributeDetails arrItem, Util objUtil)
        {

            // Adds a row with the name, made to start with '/', then an optional version, the
            // formatted size and the modified time as sub-items. The version is added only for
            // non-rsync users without sync and only when column 1's header is the localized
            // version text; otherwise the size lands in column 1. Exceptions are traced and
            // swallowed, keeping any row already added.
            ListViewItem item = null;
            try
            {
                // Entries of type "D", compared without case, are skipped.
                if ((arrItem.frestype.ToUpper() != "D"))
                {
                    if (!arrItem.fName.StartsWith("/")) //because of displaying taskbar search
                    {
                        arrItem.fName = "/" + arrItem.fName;
                    }
                    m_UIForm.lblNoItems.Hide();
                    item = listview_Search.m_ListViewControl.Items.Add(arrItem.fName, 0);
                    {
                        //Date OR Version 
                        if ((!UserDetails.GetUserDetailsObj().bIsRsyncUser) && !(objUtil.IsSyncEnabled(UserDetails.GetUserDetailsObj().sUsername)))
                        {
                            if (listview_Search.m_ListViewControl.Columns[1].Text.Equals(LocalizationUtility.GetLocalizationString("MAINUI_BCKUPSET_HEADER_VERSION")))
                                item.SubItems.Add(arrItem.fVersion);
                            
                        }
                        string sSize = m_UIForm.FormatSize(arrItem.fSize);
                        item.SubItems.Add(sSize);
                        
                        item.SubItems.Add(arrItem.fMod_Time);
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("AddingItemsToListView: " + ex.Message);
            }
        }

        private void ShowProcessing(bool show, string str)
        {
            m_UIForm.ShowProcessing(show, str);
        }

        /// <summary>
        /// Passes the page start, this page's row count, and a reference value (the line position
        /// for rsync, the reference id otherwise) to the main window.
        /// </summary>
        private void SetSearchPages(string start, string end, string refid)
        {
            m_UIForm.SetSearchPageValues(start, end, refid);
        }

        /// <summary>
        /// Adjusts the main window's counters by button code: positive adds 1 to the start count; 0
        /// moves the start back by nMaxLimit and the end back by the pre-search row count, so start
        /// 1001, end 2000 and 1000 earlier rows become 1 and 1000; negative codes change nothing.
        /// </summary>
        private void UpadateSearchCount(GlobalType.SearchMethods strucSearch)
        {            
            if (m_FrwdBckButtton > 0)
            {
                m_UIForm.SearchStartCount =
                ((Convert.ToInt32(m_UIForm.SearchStartCount) + 1)).ToString();
            }
            else if (m_FrwdBckButtton == 0)
            {
                m_UIForm.SearchStartCount =
                ((Convert.ToInt32(m_UIForm.SearchStartCount) - strucSearch.nMaxLimit)).ToString();
                m_UIForm.SearchEndCount =
                ((Convert.ToInt32(m_UIForm.SearchEndCount) - m_PrvItemCount)).ToString() ;
            }
        }

        /// <summary>
        /// This function writes trace file
        /// </summary>
        public void Write_Trace(string str)
        {            
            try
            {
                // Builds a fresh GlobalOperation for the log path on each call; any exception,
                // including from the logger, is swallowed so tracing never breaks the caller.
                GlobalOperation objGlobalOP = new GlobalOperation();
                Util utilGlobal = new Util(objGlobalOP.sLogPath, objGlobalOP.sEXEPath);
                utilGlobal.Write_Trace(str);
            }
            catch
            {
                ;
            }
        }
    }
}
