/*
 * Fetches the stored versions of one backed-up file and lists them in the version list view of the
 * open main form. The entry method first claims a static busy flag on the main form, so only one
 * version request runs at a time. It then fills a fresh operation settings object with per-user
 * argument, output, error and terminate file names. For portable or local backups it first
 * resolves the file's real location through a local database lookup run on a worker thread. The
 * prepared settings go to a thread helper, and each self-closing XML line of its UTF-8 output
 * becomes one list row. Every exit after the flag is claimed hides the processing indicator and
 * releases the flag.
 */
using System;
using System.IO;
using System.Windows.Forms;

using IDComponent.Utility;

namespace Client.ClientEVSOperations
{
    class VersionHistory
    {
        /// <summary>
        /// Main form found by name at construction; it supplies the processing indicator, the
        /// portable root, size formatting and the version panel.
        /// </summary>
        private Client.Forms.Main_UI m_UIForm;
        private UserControls.ListViewControl m_VersionListView;
        private Panel pnl_VersionHistory;
        /// <summary>
        /// Path of the file whose versions are listed; the portable branch rewrites it in place
        /// with backslashes.
        /// </summary>
        private string m_VersionPath;
        EVSGlobals objGlobal = null;

        /// <summary>
        /// Filled by ref by the thread helper; empty after a successful run means the output can be
        /// read.
        /// </summary>
        private string sVerificationCheck = "";

        /// <summary>
        /// Keeps the caller's list view, panel, path and globals, and looks up the already open
        /// form named "Main_UI" for all later UI calls.
        /// </summary>
        public VersionHistory(ref UserControls.ListViewControl listview, Panel versionpanel, string path, EVSGlobals objGlobalParam)
        {
            objGlobal = objGlobalParam;
            m_VersionListView = listview;
            pnl_VersionHistory = versionpanel;
            m_VersionPath = path;
            m_UIForm = (Client.Forms.Main_UI)Application.OpenForms["Main_UI"];
        }

        #region continue Operation
        /// <summary>
        /// The function calls the version thread to fetch the version list of the file and fills it into the listview.
        /// </summary>
        public void cont_VersisonHistory(bool bIsLocalBkp, string deviceID, bool isTrash)
        {
            // Search options shared by the optional database lookup and the final thread call; the
            // lookup's settings are reset before that call.
            GlobalType.SearchMethods strucSearch;
            string portableBriveDorHome = "";
            Client.Utility.GlobalOperation m_GlobalOp = new Client.Utility.GlobalOperation();
            Util objUtil = new Util(m_GlobalOp.sLogPath, m_GlobalOp.sEXEPath);

            // Initializing all vars with default value
            strucSearch = new GlobalType.SearchMethods();

            GlobalType.RenameDetail renameDetail;
            renameDetail = new GlobalType.RenameDetail();
            Client.Utility.AttributeDetails m_XMLAttribs = new Client.Utility.AttributeDetails();
            Client.Utility.Parser m_XMLParser = new Client.Utility.Parser();

            IDComponent.LDB.EVSLDBOPerations objLDBOPer = null;//LDBChanges
            System.Threading.Thread t1 = null;//LDBChanges
            String dos_Path = String.Empty;//LDBChanges
            string sQdriveFile = String.Empty;//LDBChanges
            ExecuteThread objExeThread = new ExecuteThread();

            try
            {
                #region Terminate window disable
                // Writes "0" into the per-user version terminate file before the busy check; the
                // same name prefix and user build sTerminateFile below.
                m_UIForm.WriteTerminateFile("version_term_" + Util.CurrentUser(m_GlobalOp.sAppPath) + ".txt", "0");
                #endregion
                // The flag is static, so it blocks a second request from any instance; returning
                // here happens before the indicator is shown, so nothing needs undoing.
                if (!Client.Forms.Main_UI.m_OperComplete.IsVersionHistryComplete)
                {
                    return;
                }
                // From here on, every exit must set the flag back to true, or all later version
                // requests return at once.
                Client.Forms.Main_UI.m_OperComplete.IsVersionHistryComplete = false;

                ShowProcessing(true);

                m_GlobalOp.OpType = "versions";
                string t_sReadFilePath = "";

                // Each call fills the ref string with a usable file name, so the string is cleared
                // between calls to start each one empty.
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "Version_args", ".txt", ref t_sReadFilePath);
                m_GlobalOp.sArgsFile = t_sReadFilePath;
                m_GlobalOp.deviceID = deviceID;
                t_sReadFilePath = "";

                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "OutputFile_Version", ".txt", ref t_sReadFilePath);
                m_GlobalOp.sOutputLog = t_sReadFilePath;
                t_sReadFilePath = "";

                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "ErrortFile_Version", ".txt", ref t_sReadFilePath);
                m_GlobalOp.sErrorLog = t_sReadFilePath;
                m_GlobalOp.sSourcePath = m_VersionPath;
                t_sReadFilePath = "";

                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "version_term_" + Util.CurrentUser(m_GlobalOp.sAppPath), ".txt", ref t_sReadFilePath);
                m_GlobalOp.sTerminateFile = t_sReadFilePath;
                m_GlobalOp.nTotRetryCount = 4;

                if (isTrash)
                {
                    strucSearch.Trash = true;
                }

                #region Portable
                // Portable applications (values 2 or 3) and local backups keep files under a
                // portable root, so the source path must be resolved before versions are asked
                // for.
                if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 2 || Client.Utility.UserDetails.IDRIVEAPPLICATION == 3 || bIsLocalBkp)
                {
                    m_VersionPath = m_VersionPath.Replace('/', '\\');
                    int nStartPos = m_VersionPath.IndexOf('\\', 1);
                    string sTempServer = "";
                    // For "\tmp\docs\a.txt", the second backslash is at 4, so the server segment
                    // is "\tmp" trimmed to "tmp".
                    if (nStartPos > 0) sTempServer = (m_VersionPath.Substring(0, nStartPos)).Trim('\\'); // as we get path like "\tmp\..." we split server as "tmp".
                    else sTempServer = m_VersionPath.Trim('\\'); // path can be like "\hp-10" so we trim them.

                    // With that example the destination becomes portable root + user name +
                    // "\tmp\".
                    m_GlobalOp.sDestPath = m_UIForm.GetPortablePath() + m_GlobalOp.sUsername + "\\" + sTempServer + "\\";
                    m_GlobalOp.nPortable = Client.Utility.UserDetails.IDRIVEAPPLICATION;

                    // The ENCPATH profile value picks the route: empty or "1" uses a plain
                    // database search by file name, anything else uses the encrypted directory
                    // listing.
                    objUtil.ReadUserProfile(m_GlobalOp.sAppPath + m_GlobalOp.sUsername + "\\", "", "", "ENCPATH", ref portableBriveDorHome);

                    if (string.IsNullOrEmpty(portableBriveDorHome) || portableBriveDorHome.Equals("1"))
                    {
                        int index = -1;
                        // The search is limited to three results and includes deleted entries;
                        // both settings are undone after the search.
                        objLDBOPer = IDComponent.LDB.PortableEVSLDBOPerations.GetPortableLDBObject(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath, Util.CurrentUser(m_GlobalOp.sAppPath), objUtil.GetPortableDrive(objUtil.APPDATA_PATH));
                        strucSearch.delete = true;//LDBChanges
                        strucSearch.nMaxLimit = 3;
                        // Splits the path at its last backslash: "\tmp\docs\a.txt" gives the name
                        // "a.txt" and the folder "\tmp\docs\", which is converted to Unix form for
                        // the query.
                        index = m_VersionPath.LastIndexOf("\\");
                        if (index >= 0)
                        {
                            dos_Path = m_VersionPath.Substring(index + 1);
                            portableBriveDorHome = m_VersionPath.Substring(0, index + 1);
                            portableBriveDorHome = Util.ConvertToUnixPath(portableBriveDorHome);
                        }
                        // The search runs on a worker thread while this loop sleeps 2 ms and pumps
                        // window messages, so the form keeps repainting until the thread ends.
                        t1 = new System.Threading.Thread(() =>
                        {
                            objLDBOPer.DB_GetDatabaseOperations(m_GlobalOp.sAppPath, m_GlobalOp.sUsername, portableBriveDorHome, "search_term.txt", m_GlobalOp.sLocalTemp, m_GlobalOp.sAppPath + m_GlobalOp.sLocalTemp + "\\OutFile_Search.txt", "\"'" + dos_Path + "'\"", "search", m_GlobalOp.sPortablePath, strucSearch, "");
                        });
                        t1.Start();
                        while (t1.IsAlive)
                        {
                            System.Threading.Thread.Sleep(2);
                            System.Windows.Forms.Application.DoEvents();
                        }
                        //changes for LDB integration.
                        objUtil.Read_File(m_GlobalOp.sAppPath + Util.CurrentUser(m_GlobalOp.sAppPath) + "\\IDTEMP\\", "OutFile_Search.txt", ref dos_Path);
                        File.Delete(m_GlobalOp.sAppPath + Util.CurrentUser(m_GlobalOp.sAppPath) + "\\IDTEMP\\OutFile_Search.txt");
                        m_GlobalOp.sPortablePath = m_UIForm.GetPortablePath() + m_GlobalOp.sUsername + "\\";
                        if (!string.IsNullOrEmpty(dos_Path))
                            m_GlobalOp.sSourcePath = m_GlobalOp.sPortablePath + dos_Path.Substring(1);
                        dos_Path = string.Empty;
                        // Resets the search-only settings so the final thread call does not
                        // inherit them.
                        strucSearch.delete = false;
                        strucSearch.nMaxLimit = 0;
                    }
                    else
                    {
                        string sPortableDir = m_GlobalOp.sDestPath.Replace(m_GlobalOp.sPortablePath, "").Replace('\\', '/').TrimStart('/');
                        int nIndex = 0;
                        if (sPortableDir.StartsWith("/"))
                            nIndex = sPortableDir.IndexOf("/");
                        else
                            nIndex = sPortableDir.IndexOf("/", 1);
                        //thread function call
                        //DataBase Operation
                        if (m_GlobalOp.nPortable == 2)
                        {
                            IDComponent.LDB.PortableEVSLDBOPerations objEvsOpern = new IDComponent.LDB.PortableEVSLDBOPerations(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath, Util.CurrentUser(m_GlobalOp.sAppPath), m_GlobalOp.nPortable);
                            objEvsOpern.sValidRefDBName = m_GlobalOp.sValidRefDBName;
                            objEvsOpern.nPortableRecoverCnt = m_GlobalOp.nPortableRecoverCnt;
                            t1 = new System.Threading.Thread(() =>
                            {
                                // Passes the first segment of the directory, "user" in the example
                                // above; with no slash after its first character, nIndex is -1 and
                                // Substring throws into the outer catch.
                                objEvsOpern.GetDatabaseOperations_RestoreProcess(m_GlobalOp.sAppPath, m_GlobalOp.sUsername, "", "GET_ENCDIR_VERSION_NOHDR.txt", m_GlobalOp.sLocalTemp, m_GlobalOp.sAppPath + Util.CurrentUser(m_GlobalOp.sAppPath) + "\\IDTEMP\\OutFile_GetENCDirNew.txt", "", "", "", sPortableDir.Substring(0, nIndex), Client.Utility.UserDetails.nPortableRecoverCnt, Client.Utility.UserDetails.sValidRefDBName, 0, "restoredirlistver");
                            });
                            t1.Start();
                            while (t1.IsAlive)
                            {
                                System.Threading.Thread.Sleep(2);
                                System.Windows.Forms.Application.DoEvents();
                            }
                            string sCheckparam = "";
                            // Helper rooted at the user's IDTEMP folder, used to read and write
                            // the lookup's temporary files.
                            Util objUtil1 = new Util(m_GlobalOp.sAppPath + Util.CurrentUser(m_GlobalOp.sAppPath) + "\\IDTEMP\\", m_GlobalOp.sEXEPath);
                            objUtil1.Read_File(m_GlobalOp.sAppPath + Util.CurrentUser(m_GlobalOp.sAppPath) + "\\IDTEMP\\", "OutFile_Search.txt", ref sCheckparam);

                            // A result of two characters or fewer holds no entry, so the update
                            // below is skipped and the version list is still fetched.
                            if (sCheckparam.Length > 2)
                            {
                                IDComponent.Utility.EVSXmlOper objXmlOper = new IDComponent.Utility.EVSXmlOper();
                                // Matches the file entry by the path after the server segment,
                                // "docs\a.txt" for "\tmp\docs\a.txt", quoted so apostrophes cannot
                                // break the XPath.
                                string sQuerry = @"/root/file[@fname=" + XPathLiteral(m_VersionPath.Substring(nStartPos + 1)) + "]";
                                // On success the query string is replaced by the value the helper
                                // returns, which is then passed to the update below.
                                if (objXmlOper.ReadXMLString_By_APIPath(m_GlobalOp.sAppPath + Util.CurrentUser(m_GlobalOp.sAppPath) + "\\IDTEMP\\", "OutFile_Search.txt", "", "", sQuerry, out sQuerry))
                                {
                                    sCheckparam = Util.BackSpaceString(sCheckparam);// getting BackupEngine/IVS with out hex0 char
                                    IDComponent.LDB.EVSDBManager objManager = new IDComponent.LDB.EVSDBManager();
                                    if (!objManager.UpdateChildElementIntoXml(sQuerry, sCheckparam, m_GlobalOp.sAppPath + Util.CurrentUser(m_GlobalOp.sAppPath) + "\\IDTEMP\\OutFile_GetENCDirNew.txt"))
                                    {
                                        Write_Trace("Verion History updating BackupEngine/IVS into DB file is failed. ");
                                        // The indicator is hidden and the flag reset before this
                                        // return, so later version requests are accepted.
                                        ShowProcessing(false);
                                        Client.Forms.Main_UI.m_OperComplete.IsVersionHistryComplete = true;
                                        return;
                                    }

                                }
                            }
                           
                            // When this portable check succeeds, the directory listing is read
                            // into dos_Path; otherwise dos_Path keeps the value left by the
                            // earlier steps.
                            if (Util.GetPortableString("OutFile_GetENCDirNew.txt", m_GlobalOp.sAppPath + Util.CurrentUser(m_GlobalOp.sAppPath) + "\\IDTEMP\\", ref dos_Path, m_GlobalOp.sUsername, m_GlobalOp.sPortablePath, m_GlobalOp.sAppPath, "BackupEngine", "restoredirlistver"))
                            {
                                objUtil1.Read_File(m_GlobalOp.sAppPath + Util.CurrentUser(m_GlobalOp.sAppPath) + "\\IDTEMP\\", "OutFile_GetENCDirNew.txt", ref dos_Path);
                            }
                            // writing dos_path to outfile_getenc
                            objUtil1.Write_File(m_GlobalOp.sAppPath + Util.CurrentUser(m_GlobalOp.sAppPath) + "\\IDTEMP\\", "OutFile_GetENCDirNew.txt", dos_Path);
                            //deleting OutFile_Search.txt because create this file in restoredirlistver.txt operation
                            if (File.Exists(m_GlobalOp.sAppPath + Util.CurrentUser(m_GlobalOp.sAppPath) + "\\IDTEMP\\OutFile_Search.txt"))
                                File.Delete(m_GlobalOp.sAppPath + Util.CurrentUser(m_GlobalOp.sAppPath) + "\\IDTEMP\\OutFile_Search.txt");
                        }
                    }
                    m_GlobalOp.bIsLocalBackup = bIsLocalBkp;
                }
                #endregion
                // Runs the version operation with the prepared settings and search options; the
                // verification text comes back by ref.
                if (objExeThread.ThreadInterface(m_GlobalOp, strucSearch, renameDetail, ref sVerificationCheck,false))
                {
                    //Binary mode fix
                    if (sVerificationCheck == "")
                    {
                        string sUTF8ReadData = "";
                        // The output file name comes from the thread helper, relative to the local
                        // temp folder under the application path.
                        objUtil.ReadUTF8file(m_GlobalOp.sAppPath + "\\" + m_GlobalOp.sLocalTemp + "\\", objExeThread.sOutData, ref sUTF8ReadData, 0);

                        // The list is cleared even when the output is empty, so versions of the
                        // previously selected file do not remain.
                        ClearItemsFromListView();

                        if (sUTF8ReadData != "")
                        {
                            // The version panel is shown only when there is output to list.
                            ShowVersionHistory();
                            AddtoListView(sUTF8ReadData, m_XMLParser,  m_XMLAttribs, m_GlobalOp);
                        }
                    }
                }
                else if (sVerificationCheck != "")
                {
                    // A failed run with a message is traced only; the list is left as it was.
                    Write_Trace(sVerificationCheck);
                }
                ShowProcessing(false);
                Client.Forms.Main_UI.m_OperComplete.IsVersionHistryComplete = true;
                }
            catch (Exception sysex)
            {
                Write_Trace("cont_VersisonHistory: " + sysex.Message);
                ShowProcessing(false);
                Client.Forms.Main_UI.m_OperComplete.IsVersionHistryComplete = true;
            }
        }

        private void ShowVersionHistory()
        {
            m_UIForm.ShowVersionHistory();
        }

        /// <summary>
        /// Builds an XPath 1.0 literal, which has no escape for quotes: no apostrophe gives 'x', no
        /// double quote gives "x", and a'b"c gives concat('a',"'",'b"c').
        /// </summary>
        private static string XPathLiteral(string s)
        {
            if (!s.Contains("'")) return "'" + s + "'";
            if (!s.Contains("\"")) return "\"" + s + "\"";
            return "concat('" + s.Replace("'", "',\"'\",'") + "')";
        }

        #endregion

        #region AddItemsToListView
        /// <summary>
        /// The function opens the file with the data and fills into the listview
        /// </summary>
        /// <param name="strData">data </param>
        private bool AddtoListView(string strData, Client.Utility.Parser xmlparser, Client.Utility.AttributeDetails m_XMLAttribs, Client.Utility.GlobalOperation m_GlobalOp)
        {
            string[] arrFileContents = null;
            string strRecord = "";
            try
            {
                // Splitting on both '\n' and '\r' turns each CRLF into an empty entry, which the
                // loop skips.
                arrFileContents = strData.Split('\n','\r');
                // Text with no line break splits into one entry and returns false without adding
                // rows.
                if (arrFileContents.Length >= 2)
                {
                    for (Int64 i = 0; i < arrFileContents.Length; i++)
                    {
                        if (arrFileContents[i] != "")
                        {
                            strRecord = arrFileContents[i];
                            // Only lines that are one self-closing XML element are version
                            // records; other lines are ignored.
                            if (strRecord.StartsWith("<") && strRecord.EndsWith("/>"))
                            {
                                // The same attribute object is refilled by ref for each record,
                                // and each row is added before the next record overwrites it.
                                xmlparser.XMLParser(m_GlobalOp, strRecord,ref m_XMLAttribs);
                                AddingItemsToListView(m_XMLAttribs);
                            }
                        }
                    }
                    // Selects the first version; if no record was added, the index throws and the
                    // catch traces it and returns false.
                    m_VersionListView.m_ListViewControl.Items[0].Selected = true;
                    return true;
                }
                else
                {
                    return false;
                }
               
            }
            catch (Exception ex)
            {
                Write_Trace("AddtoListView: " + ex.Message);
                return false;
            }
        }
        #endregion

        #region ClearItemsFromListview
        /// <summary>
        /// This function clears all the items from a listview
        /// </summary>
        public void ClearItemsFromListView()
        {
            m_VersionListView.m_ListViewControl.Items.Clear();
        }
        #endregion

        #region AddingItemsToListView
        /// <summary>
        /// This function Adds the values into a listview
        /// </summary>
        /// <param name="arrItem">Values to be added</param>
        public void AddingItemsToListView(Client.Utility.AttributeDetails arrItem)
        {
            // Columns are version, formatted size and modification time, in that order, which must
            // match the list view's column layout.
            ListViewItem Itemstoadd = m_VersionListView.m_ListViewControl.Items.Add(arrItem.fVersion);
            Itemstoadd.SubItems.Add(m_UIForm.FormatSize(arrItem.fSize));
            Itemstoadd.SubItems.Add(arrItem.fMod_Time);
        }
        #endregion

        #region ShowProcessing
        /// <summary>
        /// This function calls the processing GIF
        /// </summary>
        /// <param name="show">boolean value to specify whether to show or hide</param>
        private void ShowProcessing(bool show)
        {
            // Shows or hides the main form's processing indicator with the localized version-list
            // message.
            m_UIForm.ShowProcessing(show, UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_GEN_VER_LIST"));
        }
        #endregion

        public void Write_Trace(string str)
        {
            try
            {
                // A fresh settings object supplies the log path, so tracing needs no state from
                // the running request.
                Client.Utility.GlobalOperation m_GlobalOP = new Client.Utility.GlobalOperation();
                Util objUtil = new Util(m_GlobalOP.sLogPath, m_GlobalOP.sEXEPath);
                objUtil.Write_Trace(str);
            }
            catch { }
        }
    }
}
