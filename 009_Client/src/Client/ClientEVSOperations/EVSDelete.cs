/*
 * Runs a delete of remote items through the shared operation engine. A constructor binds the
 * instance either to the remote tree or to the search list. cont_Delete collects the checked paths
 * from that source, writes them one per line to a work file, and hands a GlobalOperation to
 * ExecuteThread.ThreadInterface. After a success it removes the same items from the source view
 * and writes the operation log. Static flags on Main_UI keep two deletes from overlapping; once
 * the guards pass, a finally block resets them and sends READY over TCP. DeleteFolder is separate
 * and works directly on a local folder path.
 */
using IDComponent.TCP;
using IDComponent.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static IDComponent.Utility.GlobalType;

using Client.Forms;
using Client.TreeViews;
using Client.Utility;
using UserControls.Utility;

namespace Client.ClientEVSOperations
{
    /// <summary>
    /// Deletes the items checked in the remote tree or in the search list from the account (or,
    /// from the trash search, deletes them for good), then updates the view the selection came
    /// from and logs the operation. Also removes a local backup folder on request.
    /// </summary>
    class EVSDelete
    {
        #region "private variable"
        private Main_UI m_UIForm;
        /// <summary>
        /// Only one of listview_Search and m_RemoteTree is set, depending on the constructor;
        /// cont_Delete and GetSelectedPaths test listview_Search first to decide which source to
        /// use.
        /// </summary>
        UserControls.ListViewControl listview_Search;
        TreeView.Controls.Tree.TreeViewAdv m_RemoteTree;
        /// <summary>
        /// This flag is passed to the engine as isTrashRestore and also picks the trash wording of
        /// the processing message.
        /// </summary>
        private bool m_IsTrashDelete;
        private bool m_IsLocalBackup;
        /// <summary>
        /// ThreadInterface fills this through ref; any non-empty text means the operation failed
        /// verification, even if the call returned true.
        /// </summary>
        private string sVerificationCheck = "";
        private IDComponent.Utility.EVSGlobals objGlobal;

        string IBWINIDRIVEINI = "";
        string ELMERAIDRIVE = "";
        string IBCOMMON = "";
        #endregion

        /// <summary>
        /// Tree-based constructor: deletes the checked nodes of the remote (or local backup) tree.
        /// </summary>
        public EVSDelete(ref TreeView.Controls.Tree.TreeViewAdv remoteTree, IDComponent.Utility.EVSGlobals objGlobalParam, bool isLocalBackupTree)
        {
            m_RemoteTree = remoteTree;
            objGlobal = objGlobalParam;
            m_IsLocalBackup = isLocalBackupTree;
            Initialize();
        }

        /// <summary>
        /// Search-list constructor: deletes the checked search results; trashDelete deletes them
        /// from the trash for good.
        /// </summary>
        public EVSDelete(ref UserControls.ListViewControl listview, bool trashDelete, IDComponent.Utility.EVSGlobals objGlobalParam, bool isLocalBackup)
        {
            listview_Search = listview;
            m_IsTrashDelete = trashDelete;
            objGlobal = objGlobalParam;
            m_IsLocalBackup = isLocalBackup;
            Initialize();
        }

        private void Initialize()
        {
            // This cast throws if no open form is named Main_UI, so both constructors need the
            // main window to be open.
            m_UIForm = (Main_UI)Application.OpenForms["Main_UI"];
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
        }

        /// <summary>
        /// Operation delete: asks, writes the checked paths to the engine's input file, runs the
        /// delete and removes the deleted items from the view.
        /// </summary>
        public void cont_Delete()
        {
            ExecuteThread clsThread = new ExecuteThread();
            SearchMethods oSearchmethods = new SearchMethods();
            RenameDetail oRenamedetail = new RenameDetail();
            GlobalOperation m_GlobalOp = new GlobalOperation();
            Util objUtil = new Util(m_GlobalOp.sLogPath, m_GlobalOp.sEXEPath);
            DateTime _StartDateTime = DateTime.Now;

            // A delete or MTO operation is already in progress, so the call returns silently; this
            // is before the try, so the finally block does not run and the flags stay as they are.
            if (Main_UI.m_OperComplete.IsDeleteComplete == false || Main_UI.m_OperComplete.IsMTOComplete == false)
            {
                return;
            }
            if (!Main_UI.m_OperComplete.IsReindexingComplete)
            {
                UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REINDEXINGUNDERWAY"), "", UserControls.MessageBoxFormButtons.OK);
                return;
            }
            try
            {
                // The search list keeps its device id in Tag; when Tag is null the id falls back
                // to the tree, and stays unset when neither is available.
                if (listview_Search != null && listview_Search.Tag != null)
                {
                    m_GlobalOp.deviceID = listview_Search.Tag.ToString();
                }
                else if (m_RemoteTree != null)
                {
                    m_GlobalOp.deviceID = m_RemoteTree.DeviceID;
                }

                TreeViewControl_Old objTreeView = new TreeViewControl_Old();
                List<string> selected = GetSelectedPaths(objTreeView);
                // If nothing is checked, the code returns inside the try, so the finally block
                // still resets the flags and sends READY.
                if (selected.Count == 0)
                {
                    m_UIForm.ShowNotSelected(Util.MessageBoxOperation.Delete);
                    return;
                }

                // This marks a delete as running, so a second call is stopped by the check above
                // until the finally block sets the flag back.
                Main_UI.m_OperComplete.IsDeleteComplete = false;
                Main_UI.m_RsyncOperComplete.IsDeleteStopped = false;
                m_GlobalOp.OpType = "dft";
                m_GlobalOp.isTrashRestore = m_IsTrashDelete;
                m_GlobalOp.bIsLocalBackup = m_IsLocalBackup;
                m_GlobalOp.sLocalTemp = Util.CurrentUser(m_GlobalOp.sAppPath) + "\\IDTEMP";
                string filename = "";
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "OutputFile_Delete", ".txt", ref filename);
                m_GlobalOp.sOutputLog = filename;
                filename = "";
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "ErrorFile_Delete", ".txt", ref filename);
                m_GlobalOp.sErrorLog = filename;
                filename = "";
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "Delete_Args", ".txt", ref filename);
                m_GlobalOp.sArgsFile = filename;
                filename = "";
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "DeleteFile", ".txt", ref filename);
                m_GlobalOp.sFilesFrom = filename;
                // The stop button writes this name (Main_UI.StopOperations), so it is not made unique.
                m_GlobalOp.sTerminateFile = "delete_term_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename) + ".txt";
                m_GlobalOp.nTotRetryCount = 4;
                // The selected paths go to the engine through this file, one per line, and the
                // file is named by sFilesFrom.
                objUtil.WriteintoUTF8file(m_GlobalOp.sAppPath + "\\" + m_GlobalOp.sLocalTemp, m_GlobalOp.sFilesFrom, string.Join(Environment.NewLine, selected), true);

                ShowProcessing(true);
                // Success needs both a true return and an empty verification message.
                if (clsThread.ThreadInterface(m_GlobalOp, oSearchmethods, oRenamedetail, ref sVerificationCheck, false) && sVerificationCheck == "")
                {
                    if (listview_Search != null)
                    {
                        DeleteListViewItems();
                        // A delete made from the search list does not touch the tree nodes, so the
                        // remote tree is only flagged to be reloaded.
                        Main_UI.m_bRefreshRemoteTree = true;
                    }
                    else
                    {
                        // Calling DeleteTreeNodes with false is the counterpart of the collecting
                        // call in GetSelectedPaths, which passes true; the tree is then redrawn in
                        // full.
                        objTreeView.DeleteTreeNodes(m_RemoteTree.Root.Children[0], false);
                        m_RemoteTree.FullUpdate();
                    }
                    WriteLog cwritelog = new WriteLog();
                    cwritelog.OperationWriteLog(objUtil, m_GlobalOp, _StartDateTime, null, null);
                }
                else if (sVerificationCheck != "")
                {
                    Write_Trace(sVerificationCheck);
                    // Only the encryption verification failure is shown to the user; any other
                    // verification message is only traced.
                    if (sVerificationCheck.ToLowerInvariant() == "encryption verification failed")
                    {
                        UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"), "", UserControls.MessageBoxFormButtons.OK);
                    }
                }
                ShowProcessing(false);
            }
            catch (Exception ex)
            {
                Write_Trace("cont_Delete: " + ex.Message);
                ShowProcessing(false);
            }
            finally
            {
                // This runs after a success, a failure, an exception or an empty selection, so a
                // later delete is never blocked by a stale flag.
                Main_UI.m_OperComplete.IsDeleteComplete = true;
                Main_UI.m_RsyncOperComplete.IsDeleteStopped = true;
                TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.READY, string.Empty));
            }
        }

        /// <summary>
        /// Tells whether the local backup folder holds files; with bDelete the folder is also
        /// removed, one file at a time so the stop button (STOP_PORTABLE_DELETE) can end it.
        /// Returns true when files were found (and, with bDelete, all of them removed).
        /// </summary>
        public bool DeleteFolder(string sFolderPath, bool bDelete, Util objUtil, bool bCheckFiles)
        {
            try
            {
                if (!Directory.Exists(sFolderPath))
                {
                    return false;
                }
                // All files under the folder, in any subfolder depth, are gathered up front, so
                // the stop check below is made once per file.
                string[] files = Directory.GetFiles(sFolderPath, "*", SearchOption.AllDirectories);
                // With bCheckFiles an existing but empty folder counts as false; without it, an
                // empty folder falls through.
                if (bCheckFiles && files.Length == 0)
                {
                    return false;
                }
                // In check-only mode, an existing folder returns true here without changing
                // anything.
                if (!bDelete)
                {
                    return true;
                }
                // The stop flag is cleared first, so a stop left over from an earlier run does not
                // end this one at once.
                Main_UI.STOP_PORTABLE_DELETE = false;
                foreach (string file in files)
                {
                    if (Main_UI.STOP_PORTABLE_DELETE)
                    {
                        // After a stop, the files deleted so far stay deleted, while the rest and
                        // the folder remain.
                        return false;
                    }
                    // File.Delete fails on a read-only file, so the attributes are reset to Normal
                    // first.
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
                // The recursive delete removes the subfolders that are left empty once their files
                // are gone.
                Directory.Delete(sFolderPath, true);
                return true;
            }
            catch (Exception ex)
            {
                // Any I/O error is traced and reported as false, the same result as a missing
                // folder.
                objUtil.Write_Trace("DeleteFolder: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The checked search results (Search_Cache keys set true), or the checked tree nodes.
        /// </summary>
        private List<string> GetSelectedPaths(TreeViewControl_Old objTreeView)
        {
            if (listview_Search != null)
            {
                // Only cache entries whose value is true count as checked, and the keys are
                // returned as the paths.
                return listview_Search.Search_Cache.Where(item => item.Value).Select(item => item.Key).ToList();
            }
            if (m_RemoteTree == null || m_RemoteTree.Root.Children.Count == 0)
            {
                return new List<string>();
            }
            // DeleteTreeNodes with true is used only to read the checked paths here; the nodes are
            // removed later only if the delete succeeds.
            List<string> lst = objTreeView.DeleteTreeNodes(m_RemoteTree.Root.Children[0], true);
            if (IDComponent.Utility.UtilDedup.Instance.IsDedupServer)
            {
                // For a dedup server the separators become forward slashes, so "\Docs\a.txt"
                // becomes "/Docs/a.txt"; a path of exactly two backslashes becomes a single "/"
                // instead of "//".
                lst = lst.Select(path => path == @"\\" ? "/" : path.Replace(@"\", "/")).ToList();
            }
            return lst;
        }

        /// <summary>
        /// Removes the checked rows and their cache entries from the search list.
        /// </summary>
        private void DeleteListViewItems()
        {
            try
            {
                // The keys are copied with ToList so that removing entries does not change the
                // collection being enumerated.
                foreach (string key in listview_Search.Search_Cache.Keys.ToList())
                {
                    if (listview_Search.Search_Cache[key])
                    {
                        listview_Search.Search_Cache.Remove(key);
                    }
                }
                // The cache and the rows are cleared separately: the cache by its true values and
                // the rows by their check state.
                listview_Search.m_ListViewControl.BeginUpdate();
                // The checked rows are copied first because removing an item changes CheckedItems
                // during the loop.
                foreach (ListViewItem item in listview_Search.m_ListViewControl.CheckedItems.Cast<ListViewItem>().ToList())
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

        private void ShowProcessing(bool show)
        {
            try
            {
                // A failure here is only traced, so a broken progress display never ends the
                // delete.
                m_UIForm.ShowProcessing(show, LocalizationUtility.GetLocalizedMessage(m_IsTrashDelete ? "MSG_DELETING_FROM_TRASH" : "MSG_DELETING"));
            }
            catch (Exception ex)
            {
                Write_Trace("ShowProcessing:  " + ex.Message);
            }
        }

        /// <summary>
        /// Trace errors are swallowed so that logging never throws out of the callers.
        /// </summary>
        public void Write_Trace(string str)
        {
            try
            {
                // A fresh GlobalOperation and Util are built on each call to get the log paths.
                GlobalOperation GlobalOp = new GlobalOperation();
                Util oUtilWT = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                oUtilWT.Write_Trace(str);
            }
            catch
            { }
        }
    }
}
