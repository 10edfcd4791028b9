/*
 * Renames one remote item through the same operation engine used by the other operations.
 * cont_Rename takes the node selected in the tree, builds the old full path and a new path in the
 * same parent folder, and passes both to ExecuteThread.ThreadInterface in a RenameDetail. On
 * success it selects the parent node and asks Main_UI to refresh the tree, then logs the
 * operation. A static Main_UI flag blocks a second rename while one is running, and a finally
 * block restores the cursor, the processing display and the flag, and sends READY.
 */
using IDComponent.TCP;
using IDComponent.Utility;
using System;
using System.Windows.Forms;
using static IDComponent.Utility.GlobalType;

using Client.Forms;
using Client.TreeViews;
using Client.Utility;
using UserControls.Utility;

namespace Client.ClientEVSOperations
{
    /// <summary>
    /// Renames the item selected in the remote tree on the account, then shows the new name in
    /// the tree and logs the operation.
    /// </summary>
    class EVSRename
    {
        private Main_UI m_UIForm;
        private TreeControl m_RemoteTree;
        /// <summary>
        /// The login form is used only when the private key fails verification, to bring the user
        /// back to the private-key screen.
        /// </summary>
        private Login m_frmLogin;
        /// <summary>
        /// This is a bare item name, not a path; the parent path is added in cont_Rename.
        /// </summary>
        private string m_NewName;
        private bool m_IsLocalBackup;
        private string sVerificationCheck = "";

        public EVSRename(ref TreeControl remoteTree, string sNewName, Login frmLogin, bool isLocalBackupTree)
        {
            m_RemoteTree = remoteTree;
            m_NewName = sNewName;
            m_frmLogin = frmLogin;
            m_IsLocalBackup = isLocalBackupTree;
            m_UIForm = (Main_UI)Application.OpenForms["Main_UI"];
        }

        /// <summary>
        /// Operation rename: the selected item's path goes to the engine as the old name and the
        /// same folder with the new name as the new one.
        /// </summary>
        public void cont_Rename()
        {
            ExecuteThread clsThread = new ExecuteThread();
            SearchMethods oSearchmethods = new SearchMethods();
            RenameDetail oRenamedetail = new RenameDetail();
            GlobalOperation m_GlobalOp = new GlobalOperation();
            Util objUtil = new Util(m_GlobalOp.sLogPath, m_GlobalOp.sEXEPath);
            DateTime _StartDateTime = DateTime.Now;

            // While another rename is running the call returns silently; this is before the try,
            // so nothing is reset.
            if (!Main_UI.m_OperComplete.IsRenameComplete)
            {
                return;
            }
            try
            {
                TreeView.Controls.Tree.TreeNodeAdv node = m_RemoteTree.m_treeViewAdv.SelectedNode;
                BaseItem item = node == null ? null : node.Tag as BaseItem;
                // This return is inside the try, so the finally block still runs, sets the rename
                // flag, restores the UI and sends READY even though nothing was renamed.
                if (item == null || string.IsNullOrEmpty(m_NewName) || item.Name == m_NewName)
                {
                    return;
                }
                Main_UI.m_OperComplete.IsRenameComplete = false;

                string oldPath = item.ItemPath;
                // The separator follows the item path: any '/' means '/', otherwise '\'.
                char separator = oldPath.Contains("/") ? '/' : '\\';
                // The parent is kept up to its last separator, ignoring a trailing one:
                // "/Docs/old.txt" gives "/Docs/" (last '/' at index 5, length 6), "/Docs/Sub/"
                // also gives "/Docs/", and a name with no separator gives "".
                string parentPath = oldPath.Substring(0, Math.Max(0, oldPath.TrimEnd(separator).LastIndexOf(separator) + 1));
                oRenamedetail.sOldName = oldPath;
                oRenamedetail.sNewName = parentPath + m_NewName;

                m_GlobalOp.OpType = "rename";
                m_GlobalOp.bIsLocalBackup = m_IsLocalBackup;
                // The device id comes from the tree the selection was made in.
                m_GlobalOp.deviceID = m_RemoteTree.m_treeViewAdv.DeviceID;
                m_GlobalOp.sLocalTemp = Util.CurrentUser(m_GlobalOp.sAppPath) + "\\IDTEMP";
                string filename = "";
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "OutputFile_Rename", ".txt", ref filename);
                m_GlobalOp.sOutputLog = filename;
                filename = "";
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "ErrorFile_Rename", ".txt", ref filename);
                m_GlobalOp.sErrorLog = filename;
                filename = "";
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "Rename_Args", ".txt", ref filename);
                m_GlobalOp.sArgsFile = filename;
                // The stop button writes this name (Main_UI.StopOperations), so it is not made unique.
                m_GlobalOp.sTerminateFile = "rename_term_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename) + ".txt";
                m_GlobalOp.nTotRetryCount = 4;

                // The wait cursor and processing display are undone in the finally block, so they
                // are cleared on every path through the try.
                m_RemoteTree.Cursor = Cursors.WaitCursor;
                m_UIForm.ShowProcessing(true, "Renaming");
                // Success needs both a true return and an empty verification message, as in the
                // delete operation.
                if (clsThread.ThreadInterface(m_GlobalOp, oSearchmethods, oRenamedetail, ref sVerificationCheck, false) && sVerificationCheck == "")
                {
                    // The tree reloads the parent folder, so the item shows under its new name.
                    m_RemoteTree.m_treeViewAdv.SelectedNode = node.Parent;
                    m_UIForm.RefreshTree(m_RemoteTree.m_treeViewAdv);
                    WriteLog cwritelog = new WriteLog();
                    cwritelog.OperationWriteLog(objUtil, m_GlobalOp, _StartDateTime, null, null);
                }
                else if (sVerificationCheck != "")
                {
                    Write_Trace(sVerificationCheck);
                    if (sVerificationCheck.ToLowerInvariant() == "encryption verification failed")
                    {
                        UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"), "", UserControls.MessageBoxFormButtons.OK);
                        // After a private key failure, the saved credentials go back to the login
                        // form and the private-key screen is shown so the key can be entered
                        // again.
                        m_frmLogin.setLoginDetails(m_GlobalOp.sUsername, m_GlobalOp.sPassword, true);
                        m_UIForm.ShowLoginScreen("privatekey", "private");
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is only traced; the UI and flag are restored by the finally block.
                Write_Trace("cont_Rename: " + ex.Message);
            }
            finally
            {
                m_RemoteTree.Cursor = Cursors.Arrow;
                m_UIForm.ShowProcessing(false, "Renaming");
                Main_UI.m_OperComplete.IsRenameComplete = true;
                TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.READY, string.Empty));
            }
        }

        /// <summary>
        /// Trace errors are swallowed so that logging never throws out of the callers.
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
    }
}
