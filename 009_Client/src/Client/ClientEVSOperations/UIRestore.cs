/*
 * Starts a restore from the main window. It fills a new GlobalOperation from the call arguments,
 * the Main_UI form's controls and user-profile INI entries, then passes it to
 * ExecuteThread.ThreadInterface. The constructor caches four resource strings that cont_Restore
 * uses to build the profile folder and INI lookups. If either try block in cont_Restore throws,
 * the message is traced and the form's RestoreEnd runs on its UI thread. Write_Trace logs through
 * a new Util each time and swallows any failure.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Client.Utility;
using Client.Forms;
using IDComponent.AppResource;
using IDComponent.Utility;

namespace Client.ClientEVSOperations
{

    internal class UIRestore
    {
        /// <summary>
        /// Resource-derived names filled in the constructor: IBCOMMON is a folder under sAppPath,
        /// the two INI values are profile file names, and ELMERAIDRIVE is the section passed to
        /// each ReadUserProfile and WriteUserProfile call.
        /// </summary>
        string IBCOMMON = "";
        string IBWINSERVERINI = "";
        string IBWINIDRIVEINI = "";
        string ELMERAIDRIVE = "";
        /// <summary>
        /// Window handle copied into gblope.frmHandle for the restore operation.
        /// </summary>
        private long m_Handle;
        private EVSGlobals objGlobal;
        public UIRestore(long formhandle, EVSGlobals objGlobalParam)
        {
            this.objGlobal = objGlobalParam;
            this.m_Handle = formhandle;
            this.IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            this.IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            this.ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            this.IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
        }

        public delegate void ShowLogHandler();
        public event ShowLogHandler ViewLog;

        /// <summary>
        /// Reads Application.OpenForms["Main_UI"] and casts it without a null check, so the main
        /// form must already be open when this is called.
        /// </summary>
        public void cont_Restore(bool otherRestore, string sourcefile, string version, bool IsLocalBkpTree,
            bool isTrashRestore, bool isSnapshotRestore = false, string deviceId = "", object param = null)
        {
            Main_UI urf = (Main_UI)Application.OpenForms["Main_UI"];
            new Login();
            // Default values, passed unchanged to ThreadInterface because a restore needs no
            // search or rename data.
            IDComponent.Utility.GlobalType.SearchMethods search = default(IDComponent.Utility.GlobalType.SearchMethods);
            IDComponent.Utility.GlobalType.RenameDetail rename = default(IDComponent.Utility.GlobalType.RenameDetail);
            string errvar = "";
            ExecuteThread exethread = new ExecuteThread();
            GlobalOperation gblope = new GlobalOperation();
            Util lutil = new Util(gblope.sLogPath, gblope.sEXEPath);
            string timestamp = "";

            // Fills timestamp, which later becomes gblope.sSessionFile.
            Util.CreateTimeStampFile(ref timestamp);

            // Device ID precedence: a local backup tree uses the tree's DiskID; otherwise a
            // non-empty deviceId argument wins over the tree's DeviceID.
            if (IsLocalBkpTree == true)
                gblope.deviceID = urf.TreeView_Remote.m_treeViewAdv.DiskID;
            else if (string.IsNullOrEmpty(deviceId))
                gblope.deviceID = urf.TreeView_Remote.m_treeViewAdv.DeviceID;
            else
                gblope.deviceID = deviceId;

            gblope.OpType = "Restore";
            gblope.OpName = "restore";
            gblope.sSourcePath = "/";
            gblope.sRestoreVersion = version;

            if (urf.GetRestore2OriginalStatus() == true)
                gblope.org_loc_restore = true;
            else
                gblope.org_loc_restore = false;

            // For a local backup the portable path is GetPortablePath() followed by the username
            // and a trailing backslash. For example, "E:\Backups\" and user U give
            // "E:\Backups\U\".
            if (IsLocalBkpTree == true)
            {
                gblope.bIsLocalBackup = true;
                gblope.sPortablePath = urf.GetPortablePath() + gblope.sUsername + "\\";
                gblope.nPortable = UserDetails.IDRIVEAPPLICATION;
            }
            try
            {
                EVSDBStatus evsDbObj = new EVSDBStatus();
                evsDbObj.UpdateFastRestoreStatus();
                string sMultiEngineStatus = string.Empty;
                // Reads MULTIENGINE from the common profile file, not the per-user one.
                lutil.ReadUserProfile(gblope.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                    ELMERAIDRIVE, "MULTIENGINE", ref sMultiEngineStatus);
                // A missing value or "1" enables multi-engine restore, but only while no backup is
                // running for this user. A value of "0" always disables it.
                gblope.IsMultiEngineBackup = (string.IsNullOrEmpty(sMultiEngineStatus) ||
                    sMultiEngineStatus == "1") && !Util.IsBackupRunning(gblope.sUsername);
                // Destination precedence: a drag-and-drop target first, then the destination text
                // box, then the user's Documents folder.
                if (!string.IsNullOrEmpty(UserDetails.GetUserDetailsObj().sDragDropTarget))
                {
                    gblope.sDestPath = UserDetails.GetUserDetailsObj().sDragDropTarget;
                }
                else if (urf.txtbox_RestoreDestination.Text != "" && urf.txtbox_RestoreDestination.Text != null)
                {
                    string path = urf.txtbox_RestoreDestination.Text;
                    // A trailing backslash lets GetPathRoot and later path joins work. For
                    // example, "D:\Restore" becomes "D:\Restore\".
                    if (!path.EndsWith("\\"))
                        path = path + "\\";
                    string dirName = Path.GetPathRoot(path);
                    var removableDrives = DriveInfo.GetDrives()
                        .Where(drive => drive.DriveType == DriveType.Network)
                        .Select(drive => drive.Name)
                        .ToList();
                    // Impersonation is needed for every local backup restore, and for any
                    // destination whose root matches a network drive. GetPathRoot of "Z:\Data\"
                    // gives "Z:\", the same form as DriveInfo.Name, so a case-insensitive string
                    // match works.
                    if (gblope.bIsLocalBackup || removableDrives.Any(item => string.Equals(item, dirName, StringComparison.OrdinalIgnoreCase)))
                        gblope.IsImpersonationRequired = true;
                    gblope.sDestPath = path;
                }
                else
                {
                    // Writes the default back into the text box so the form shows the destination
                    // actually used.
                    urf.txtbox_RestoreDestination.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    gblope.sDestPath = urf.txtbox_RestoreDestination.Text;
                }
            }
            catch (Exception ex)
            {
                Write_Trace("cont_Restore" + ex.Message);
                RestoreEnd(urf);
                return;
            }
            gblope.nTotRetryCount = 26;
            gblope.frmHandle = m_Handle;
            gblope.pWinProcess = System.Diagnostics.Process.GetCurrentProcess();
            // For username U this gives "restore_term_U.txt".
            gblope.sTerminateFile = "restore_term_" + gblope.sUsername + ".txt";
            gblope.sLocalTemp = Util.CurrentUser(gblope.sAppPath) + "\\" + "RestoreTemp";
            gblope.sVSSTempPath = gblope.sLogPath;
            gblope.bNoMirrorPath = true;
            gblope.sSessionFile = timestamp;
            gblope.sBkpsetFile = sourcefile;
            // Only for application type 4 with an rsync user restoring from the remote tree. It
            // reads ENCON from the user's own profile folder.
            if (UserDetails.IDRIVEAPPLICATION== 4 && UserDetails.GetUserDetailsObj().bIsRsyncUser && !IsLocalBkpTree)
            {
                string sEncFlag = string.Empty;
                lutil.ReadUserProfile(gblope.sAppPath + IBCOMMON + "\\" + gblope.sUsername + "\\", IBWINSERVERINI,
                    ELMERAIDRIVE, "ENCON", ref sEncFlag);
                if (sEncFlag == "1")
                {
                    // If ibwtemptxt is missing under the user's app folder, ENCON is reset to "0".
                    // If it exists but ibwtempenctxt is missing under the log path, EVSEncode runs
                    // first.
                    if (File.Exists(gblope.sAppPath + IBCOMMON + "\\" + gblope.sUsername + "\\" + "ibwtemptxt"))
                    {
                        if (!File.Exists(gblope.sLogPath + IBCOMMON + @"\" + gblope.sUsername + @"\" + "ibwtempenctxt"))
                        {
                            new EVSEncode(gblope.sUsername, "stringencodekey",
                                lutil, UserDetails.IDRIVEAPPLICATION, true).cont_EVSEncode();
                        }
                    }
                    else
                    {
                        lutil.WriteUserProfile(gblope.sAppPath + IBCOMMON + "\\" + gblope.sUsername + "\\",
                            IBWINSERVERINI, ELMERAIDRIVE, "ENCON", "0");
                    }
                }
            }
            try
            {
                // When both flags are true, trash restore wins and the snapshot flag stays unset.
                if (isTrashRestore)
                {
                    gblope.isTrashRestore = true;
                }
                else if (isSnapshotRestore)
                {
                    gblope.IsSnapShotRestore = true;
                }
                // Receives otherRestore and param unchanged. errvar is passed by ref, but this
                // method never reads it afterwards.
                exethread.ThreadInterface(gblope, search, rename, ref errvar, otherRestore, param);
            }
            catch (Exception ex)
            {
                Write_Trace("cont_Restore" + ex.Message);
                RestoreEnd(urf);
            }
        }

        /// <summary>
        /// Calls the form's RestoreEnd through Invoke when called off the form's thread, because
        /// WinForms controls must be updated on the thread that created them.
        /// </summary>
        private void RestoreEnd(Main_UI m_UIForm)
        {
            if (m_UIForm.InvokeRequired)
            {
                m_UIForm.Invoke(new MethodInvoker(() => { m_UIForm.RestoreEnd(); }));
            }
            else
            {
                m_UIForm.RestoreEnd();
            }
        }

        /// <summary>
        /// Builds a new GlobalOperation and Util on each call. An empty catch means a logging
        /// failure never reaches the restore flow.
        /// </summary>
        public void Write_Trace(string str)
        {
            try
            {
                GlobalOperation gblope = new GlobalOperation();
                Util lutil = new Util(gblope.sLogPath, gblope.sEXEPath);
                lutil.Write_Trace(str);
            }
            catch
            {
            }
        }
    }
}
