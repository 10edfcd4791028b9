/*
 * Runs the move-to-original operation for the entries a user has checked. The entries come either
 * from a search list view or from a remote tree, depending on which constructor built the object.
 * cont_MTO uses the shared Main_UI.m_OperComplete flags to keep a move from overlapping another
 * move or a delete, and fills a GlobalOperation with per-run file names. WritetoMoveFile, through
 * WritetoDeleteFileFromTreeView, writes the selected paths into the file named by sFilesFrom, and
 * ExecuteThread.ThreadInterface then runs the operation. On success the moved entries are removed
 * from the list or tree and a log entry is written; on an encryption verification failure the
 * private key screen is offered. Every exit sends a READY command over TCP and saves the operation
 * status to the local history database.
 */
using IDComponent.TCP;
using IDComponent.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static IDComponent.Utility.GlobalType;
using IDComponent.AppResource;

using Client.Forms;
using Client.TreeViews;
using Client.Utility;
using UserControls.Utility;

namespace Client.ClientEVSOperations
{
    class EVSMoveToOriginal
    {
        #region "Public Members"

       
        /// <summary>
        /// Set by the tree constructor. Together with IsDedupServer, it sends cont_MTO down the
        /// tree branch instead of the list view branch.
        /// </summary>
        public bool IsOptimizedDB { get; set; }
        #endregion
        #region "private variable"
        /// <summary>
        /// Main form, used for the processing indicator, the search counts, the device combobox and
        /// the private key screen.
        /// </summary>
        private Main_UI m_UIForm;
        /// <summary>
        /// Set only by the list view constructor; it stays null when the tree constructor is used.
        /// </summary>
        UserControls.ListViewControl listview_Search;
        /// <summary>
        /// Set only by the tree constructor; it stays null when the list view constructor is used.
        /// </summary>
        TreeView.Controls.Tree.TreeViewAdv m_RemoteTree;
        /// <summary>
        /// Created with each instance and passed to ShowPrivateKeyScreen when key verification
        /// fails.
        /// </summary>
        private Login frmLogin = new Login();

        /// <summary>
        /// Passed by ref to ThreadInterface. An empty string after the call is the only case
        /// cont_MTO treats as a clean result.
        /// </summary>
        private string sVerificationCheck = "";
        private IDComponent.Utility.EVSGlobals objGlobal;

        /// <summary>
        /// Read from resources in both constructors. IBCOMMON, IBWINIDRIVEINI and ELMERAIDRIVE form
        /// the ReadUserProfile arguments that look up StatusKey.
        /// </summary>
        string IBWINSERVERINI = "";
        string IBWINIDRIVEINI = "";
        string ELMERAIDRIVE = "";
        string IBCOMMON = "";

        #endregion

        /// <summary>
        /// Builds an instance for the remote tree, leaving listview_Search null. cont_MTO uses the
        /// tree only when IsDedupServer is true or isoptimizedDB is passed as true; otherwise it
        /// takes the list view branch.
        /// </summary>
        public EVSMoveToOriginal(ref TreeView.Controls.Tree.TreeViewAdv remoteTree, IDComponent.Utility.EVSGlobals objGlobalParam, bool isoptimizedDB = false)
        {
            objGlobal = objGlobalParam;
            m_RemoteTree = remoteTree;
            // Looks the main form up by its Name among the open forms, so a Main_UI form must
            // already be open when this object is built.
            m_UIForm = (Main_UI)Application.OpenForms["Main_UI"];
            IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            GlobalOperation objG = new GlobalOperation();
            IsOptimizedDB = isoptimizedDB;
        }

        /// <summary>
        /// Builds an instance for the search list view. m_RemoteTree stays null and IsOptimizedDB
        /// stays false, so cont_MTO takes the list view branch unless IsDedupServer is true.
        /// </summary>
        public EVSMoveToOriginal(ref UserControls.ListViewControl listview, IDComponent.Utility.EVSGlobals objGlobalParam)
        {
            objGlobal = objGlobalParam;
            listview_Search = listview;
            m_UIForm = (Main_UI)Application.OpenForms["Main_UI"];
            IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
        }
        /// <summary>
        /// Opration move to original.
        /// </summary>
        public void cont_MTO()
        {
            ExecuteThread clsThread = new ExecuteThread();
            SearchMethods oSearchmethods = new SearchMethods();
            RenameDetail oRenamedetail = new RenameDetail();
            GlobalOperation m_GlobalOp = new GlobalOperation();
            Util objUtil = new Util(m_GlobalOp.sLogPath, m_GlobalOp.sAppPath);
            WriteLog cwritelog = new WriteLog();
            string CurrentValue = "";

            // Taken before any check, so both the operation log and the history record in finally
            // measure from the call itself.
            DateTime _StartDateTime = DateTime.Now;

            // The device id source depends on the server type. A non dedup server uses the list
            // view Tag as a string, and a dedup server uses the tree's DeviceID, or empty when no
            // tree was given. With no list view or no Tag, deviceID is left as GlobalOperation set
            // it.
            if (!IDComponent.Utility.UtilDedup.Instance.IsDedupServer)
            {
                if (listview_Search != null && listview_Search.Tag != null)
                {
                    m_GlobalOp.deviceID = listview_Search.Tag.ToString();
                }
            }
            else
            {
                if (m_RemoteTree != null)
                {
                    m_GlobalOp.deviceID = m_RemoteTree.DeviceID;
                }
                else
                {
                    m_GlobalOp.deviceID = string.Empty;

                }
            }
            try
            {
                // Returns at once if a move or a delete is still in progress. The return still
                // passes through finally, so even a skipped call sends READY and saves a status
                // record.
                if (Main_UI.m_OperComplete.IsMTOComplete == false || Main_UI.m_OperComplete.IsDeleteComplete == false)
                {
                    return;
                }

                // Marks a move as in progress. It is set back to true at the end of the try and in
                // catch, so a thrown exception does not leave later moves blocked.
                Main_UI.m_OperComplete.IsMTOComplete = false;

                m_GlobalOp.OpType = "mto";
                string filename = "";
                // Each VerifyAndReassignFileName call fills filename through ref from the app
                // path, base name and extension, and the result goes into the matching
                // GlobalOperation field. filename is reset to empty before each call.
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "OutputFile_MTO", ".txt", ref filename);
                m_GlobalOp.sOutputLog = filename;
                filename = "";
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "ErrorFile_MTO", ".txt", ref filename);
                m_GlobalOp.sErrorLog = filename;
                filename = "";
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "MTO_Args", ".txt", ref filename);
                m_GlobalOp.sArgsFile = filename;
                filename = "";
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "MTOFile", ".txt", ref filename);
                m_GlobalOp.sFilesFrom = filename;
                filename = "";
                // The terminate file's base name ends with the current user's name from
                // Util.CurrentUser.
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, string.Concat("mto_term_", Util.CurrentUser(m_GlobalOp.sAppPath)), ".txt", ref filename);
                m_GlobalOp.sTerminateFile = filename;
                m_GlobalOp.nTotRetryCount = 4;
                // Shows the localized moving indicator. The list view success branch and the catch
                // block hide it again.
                ShowProcessing(true);

                TreeViewControl_Old objTreeView = new TreeViewControl_Old();
                bool bResult = false;

                // Dedup servers and optimized databases take the selection from the tree through a
                // TreeViewControl_Old. Otherwise TVControl defaults to null and the list view
                // selection is used.
                if (IDComponent.Utility.UtilDedup.Instance.IsDedupServer || IsOptimizedDB)
                {
                    bResult = WritetoMoveFile(m_GlobalOp, objUtil, objTreeView);
                }
                else
                {
                    bResult = WritetoMoveFile(m_GlobalOp, objUtil);
                }

                // False means nothing was selected or writing the list failed. In that case no
                // move runs; only the completion flag and the finally block apply.
                if (bResult == true)
                {

                    // A true result with sVerificationCheck still empty counts as success. Any
                    // text left in it is traced and compared with the encryption failure message,
                    // whether the call returned true or false.
                    if (clsThread.ThreadInterface(m_GlobalOp, oSearchmethods, oRenamedetail, ref sVerificationCheck, false))
                    {
                        if (sVerificationCheck == "")
                        {
                            // List view success branch: removes the moved rows, flags the remote
                            // tree for refresh, then updates the search counters.
                            if (!IDComponent.Utility.UtilDedup.Instance.IsDedupServer && !IsOptimizedDB)
                            {
                                DeleteListViewItems();
                                Main_UI.m_bRefreshRemoteTree = true;

                                // If the displayed total equals the localized MSG_OF_MANY text,
                                // the search is run again with cont_Search. Otherwise both
                                // counters are rebuilt from the rows that remain; with 40 rows
                                // left, the total shows the MSG_OF text followed by 40, and the
                                // end count shows 40.
                                if (
                                    m_UIForm.SearchTotalCount ==
                                    UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_OF_MANY")
                                )
                                {
                                    Search sreach = new Search(m_UIForm.SearchBar.m_RoundTextbox.Text, "/",
                                        m_UIForm.GetRefID(), ref listview_Search, 2, true, objGlobal);
                                    sreach.cont_Search(false);
                                }
                                else
                                {
                                    m_UIForm.SearchTotalCount = " " +
                                                                UserControls.Utility.LocalizationUtility
                                                                    .GetLocalizedMessage("MSG_OF")
                                                                    .Trim() +
                                                                "   " + listview_Search.m_ListViewControl.Items.Count
                                                                    .ToString();
                                    m_UIForm.SearchEndCount = listview_Search.m_ListViewControl.Items.Count.ToString();
                                }

                                // Only the device id map goes to the log here, while the tree
                                // branch also passes the server root map.
                                Dictionary<string, string> deviceIDList = new Dictionary<string, string>();
                                Dictionary<string, string> serverRootIDList = new Dictionary<string, string>();
                                GetDeviceList(deviceIDList, serverRootIDList);
                                cwritelog.OperationWriteLog(objUtil, m_GlobalOp, _StartDateTime, deviceIDList);
                                ShowProcessing(false);
                            }
                            else
                            {
                                // If the first root child's Get_Devlopment_String value is one of
                                // the four listed names, that node's children are removed and the
                                // node itself is kept.
                                if ((m_RemoteTree.Root.Children[0]).ToString().Get_Devlopment_String() == "My Account" || (m_RemoteTree.Root.Children[0]).ToString().Get_Devlopment_String() == "My Device" || (m_RemoteTree.Root.Children[0]).ToString().Get_Devlopment_String() == "My Trash" || (m_RemoteTree.Root.Children[0]).ToString().Get_Devlopment_String() == "My archive")
                                {
                                    // The count is read once, and every pass deletes Children[0].
                                    // This expects each DeleteTreeNodes call with false to remove
                                    // that child so the next one moves to the front; with 3
                                    // children, three calls act on the front child.
                                    int ichildcount = m_RemoteTree.Root.Children[0].Children.Count;
                                    if (ichildcount > 0)
                                    {
                                        do
                                        {
                                            objTreeView.DeleteTreeNodes(m_RemoteTree.Root.Children[0].Children[0], false);
                                            ichildcount--;
                                        } while (ichildcount > 0);
                                    }
                                }
                                else
                                {
                                    // Otherwise DeleteTreeNodes is applied to the first root child
                                    // itself.
                                    objTreeView.DeleteTreeNodes(m_RemoteTree.Root.Children[0], false);
                                }
                                // Guarded because the deletion above may leave the root with no
                                // children.
                                if (m_RemoteTree.Root.Children.Count > 0)
                                {
                                    objTreeView.UnCheckAll(m_RemoteTree.Root.Children[0]);
                                }
                                // Redraws the tree after nodes were removed and check marks were
                                // cleared.
                                m_RemoteTree.FullUpdate();
                                Dictionary<string, string> deviceIDList = new Dictionary<string, string>();
                                Dictionary<string, string> serverRootIDList = new Dictionary<string, string>();
                                GetDeviceList(deviceIDList, serverRootIDList);
                                cwritelog.OperationWriteLog(objUtil, m_GlobalOp, _StartDateTime, deviceIDList, serverRootIDList);
                            }
                        }
                        else
                        {
                            // The worker's message is traced. Only the text "encryption
                            // verification failed", compared case-insensitively, leads to the
                            // private key prompt.
                            Write_Trace(sVerificationCheck);
                            if (sVerificationCheck.ToLowerInvariant() == "encryption verification failed")
                            {
                                UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"), "", UserControls.MessageBoxFormButtons.OK);
                                // StatusKey from the user profile picks the fourth
                                // ShowPrivateKeyScreen argument. "1", empty or null pass true, "0"
                                // passes false, and any other value shows no screen.
                                objUtil.ReadUserProfile(m_GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref CurrentValue);
                                if (CurrentValue == "1" || CurrentValue == "" || CurrentValue == null)
                                {
                                    m_UIForm.ShowPrivateKeyScreen(frmLogin, m_GlobalOp.sUsername, m_GlobalOp.sPassword, true, true);
                                }
                                else if (CurrentValue == "0")
                                {
                                    m_UIForm.ShowPrivateKeyScreen(frmLogin, m_GlobalOp.sUsername, m_GlobalOp.sPassword, false, true);

                                }
                            }
                        }
                    }
                    else if (sVerificationCheck != "")
                    {
                        // Same handling as above, for a false ThreadInterface result that left a
                        // message. A false result with no message ends here without any notice.
                        Write_Trace(sVerificationCheck);
                        if (sVerificationCheck.ToLowerInvariant() == "encryption verification failed")
                        {
                            UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"), "", UserControls.MessageBoxFormButtons.OK);
                            objUtil.ReadUserProfile(m_GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref CurrentValue);
                            if (CurrentValue == "1" || CurrentValue == "" || CurrentValue == null)
                            {
                                m_UIForm.ShowPrivateKeyScreen(frmLogin, m_GlobalOp.sUsername, m_GlobalOp.sPassword, true, true);
                            }
                            else if (CurrentValue == "0")
                            {
                                m_UIForm.ShowPrivateKeyScreen(frmLogin, m_GlobalOp.sUsername, m_GlobalOp.sPassword, false, true);

                            }
                        }
                    }

                }
                // Reached only when no exception was thrown, including when the selection was
                // empty and nothing moved.
                Main_UI.m_OperComplete.IsMTOComplete = true;
                listview_Search.ChkSelectAll = false;
            }
            catch (Exception ex)
            {
                // The error is only traced. The indicator is hidden and the flag is reset, so
                // later moves and deletes can start.
                Write_Trace(ex.Message);
                ShowProcessing(false);
                Main_UI.m_OperComplete.IsMTOComplete = true;
            }
            finally
            {
                // Runs on every way out of the try, including the early return. The server
                // receives READY and the history database stores a record with the start time.
                TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.READY, string.Empty));
                new HistoryDBAPI().SaveOperationStatusToLocalDB(m_GlobalOp, _StartDateTime);
            }
        }

        /// <summary>
        /// Get Device list from Combobox
        /// </summary>
        /// <param name="deviceIDList"> Empty Dictionary object for storing device ids from combobox </param>
        /// <returns> Dictioanry object containg device ids  and nick names from commbobox </returns>
        private Dictionary<string, string> GetDeviceList(Dictionary<string, string> deviceIDList, Dictionary<string, string> serverRootIDList)
        {
            // Fills both caller-supplied dictionaries, keyed by DeviceID and by ServerRoot, each
            // mapping to the item's NickName. Add throws on a repeated key, and that exception
            // reaches cont_MTO's catch. The returned dictionary is the same deviceIDList object
            // passed in.
            foreach (ComboBoxItemDeviceID cbItem in m_UIForm.cmbbox_DeviceList.Items)
            {
                deviceIDList.Add(cbItem.DeviceID, cbItem.NickName);
                serverRootIDList.Add(cbItem.ServerRoot, cbItem.NickName);
            }

            return deviceIDList;
        }

        #region "Select Operation"

        /// <summary>
        /// Writeto Delete File From Tree View
        /// </summary>
        private bool WritetoDeleteFileFromTreeView(GlobalOperation m_GlobalOp, TreeViewControl_Old TVControl, Util objUtil, Main_UI m_UIForm)
        {
            // Collects the selected paths joined by Environment.NewLine; "a" then "b" gives a,
            // newline, b.
            string serverlist = "";
            bool sresult;
            try
            {
                // A null TVControl selects the list view path, which needs at least one checked
                // row. The paths written are the Search_Cache keys whose value is true, not the
                // text of the checked rows.
                if (TVControl == null)
                {
                    if (listview_Search.m_ListViewControl.CheckedItems.Count <= 0)
                    {
                        m_UIForm.ShowNotSelected(Util.MessageBoxOperation.MsgClearCache);
                        sresult = false;
                        return sresult;
                    }

                    foreach (string keys in listview_Search.Search_Cache.Keys)
                    {
                        if (listview_Search.Search_Cache[keys])
                        {
                            if (serverlist == "")
                            {
                                serverlist = keys;
                            }
                            else
                            {
                                serverlist = serverlist + Environment.NewLine + keys;
                            }
                        }
                    }
                    // Writes the list under sAppPath plus sLocalTemp, using the file name held in
                    // sFilesFrom.
                    objUtil.WriteintoUTF8file(m_GlobalOp.sAppPath + "\\" + m_GlobalOp.sLocalTemp, m_GlobalOp.sFilesFrom, serverlist, true);

                    sresult = true;
                    return sresult;
                }

                // The list returned with true becomes the selection. The nodes themselves are
                // removed only after a successful move, by the calls with false in cont_MTO.
                System.Collections.Generic.List<string> lst = TVControl.DeleteTreeNodes(m_RemoteTree.Root.Children[0], true);

                if (lst.Count < 1)
                {
                    m_UIForm.ShowNotSelected(Util.MessageBoxOperation.MsgClearCache);
                    sresult = false;
                    return sresult;
                }

                for (int i = 0; i < lst.Count; i++)
                {
                    if (serverlist == "")
                    {
                        serverlist = lst[i];
                    }
                    else
                    {
                        serverlist = serverlist + Environment.NewLine + lst[i];
                    }
                    // For dedup servers the whole accumulated string is rewritten after each
                    // append. A string equal to two backslashes becomes "/", and otherwise every
                    // backslash becomes a forward slash, so \docs\a.txt becomes /docs/a.txt.
                    if (IDComponent.Utility.UtilDedup.Instance.IsDedupServer)
                    {
                        if (serverlist == @"\\")
                        {
                            serverlist = "/";
                        }
                        else
                        {
                            serverlist = serverlist.Replace(@"\", "/");
                        }
                    }
                    // At i = 0, 10, 20 and so on, pending window messages are processed so a long
                    // selection does not freeze the UI.
                    if (i % 10 == 0)
                    {
                        Application.DoEvents();
                    }
                }

                objUtil.WriteintoUTF8file(m_GlobalOp.sAppPath + "\\" + m_GlobalOp.sLocalTemp, m_GlobalOp.sFilesFrom, serverlist, true);

                sresult = true;
            }
            catch (Exception ex)
            {
                // Exceptions are traced and returned as false, which WritetoMoveFile passes up so
                // that no move runs.
                Write_Trace("WritetoDeleteFileFromTreeView :  " + ex.Message);
                sresult = false;
            }
            return sresult;

        }



        /// <summary>
        /// Returns the result of WritetoDeleteFileFromTreeView, so an empty selection stops after
        /// its message and never reaches the move; false also when an exception escapes.
        /// </summary>
        private bool WritetoMoveFile(GlobalOperation m_GlobalOp, Util objUtil, TreeViewControl_Old TVControl = null)
        {
            try
            {
                if (!WritetoDeleteFileFromTreeView(m_GlobalOp, TVControl, objUtil, m_UIForm))
                {
                    return false;
                }
                string path = m_GlobalOp.sAppPath + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\" + "ListViewRestoreSet.txt";
                return true;
            }
            catch (Exception ex)
            {
                Write_Trace("WritetoMoveFile:  " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Method to delete the selected item from search list.
        /// </summary>
        private void DeleteListViewItems()
        {
            try
            {
                ListView.CheckedListViewItemCollection items = listview_Search.m_ListViewControl.CheckedItems;
                // Keys are copied with ToList first, so removing entries does not change the
                // collection being looped over.
                var keysToRemove = listview_Search.Search_Cache.Keys.ToList();
                foreach (var key in keysToRemove)
                {
                    // Removes the entries marked true, which are the paths the list view branch
                    // wrote as the selection.
                    if (listview_Search.Search_Cache[key])
                    {
                        listview_Search.Search_Cache.Remove(key);
                    }
                }
                // BeginUpdate and EndUpdate hold off repainting until every checked row has been
                // removed.
                listview_Search.m_ListViewControl.BeginUpdate();
                foreach (ListViewItem item in items)
                {
                    listview_Search.m_ListViewControl.Items.Remove(item);
                }
                listview_Search.m_ListViewControl.EndUpdate();
            }
            catch (Exception ex)
            {
                Write_Trace("DeleteListViewItems:  " + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Shows or hides the main form's indicator with the localized MSG_MOVING text. Failures
        /// are traced and not rethrown, so the indicator cannot interrupt the move flow.
        /// </summary>
        private void ShowProcessing(bool show)
        {
            try
            {
                m_UIForm.ShowProcessing(show, UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_MOVING"));
            }
            catch (Exception ex)
            {
                Write_Trace("ShowProcessing:  " + ex.Message);
            }
        }

        #region "Trace"

        /// <summary>
        /// Builds a new GlobalOperation and Util on each call to get the log and executable paths,
        /// then writes the text. Any exception is swallowed, so tracing never throws to its caller.
        /// </summary>
        public void Write_Trace(string str)
        {
            try
            {
                GlobalOperation GlobalOp = new GlobalOperation();
                Util oUtilWT = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                oUtilWT.Write_Trace(str);
            }
            catch
            { }

        }
        #endregion


    }
}
