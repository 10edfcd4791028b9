/*
 * Starts a backup run for the backup set selected on the Main_UI form. The constructor keeps the
 * form handle and backup path and resolves resource names. cont_Backup then fills a
 * GlobalOperation with backup settings, destination and temp paths, runs EVSEncode in one case,
 * and hands everything to ExecuteThread.ThreadInterface. If an exception occurs inside its try,
 * BackupEnd tells Main_UI the backup is over, crossing to the UI thread when needed. Write_Trace
 * logs without throwing.
 */
using Client.Forms;
using Client.Utility;
using IDComponent.AppResource;
using IDComponent.Localization;
using IDComponent.Utility;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Client.ClientEVSOperations
{
    class UElmeRa
    {
        #region Events

        public delegate void ShowLogHandler();

        public event UElmeRa.ShowLogHandler ViewLog;

        #endregion Events

        #region Constructors

        string IBWINSERVERINI = "";
        string IBWINIDRIVEINI = "";
        string ELMERAIDRIVE = "";
        string IBCOMMON = "";

        /// <summary>
        /// formhandle becomes the operation's frmHandle; an empty or null sBkpPath becomes "/", the
        /// value used as the no-mirror path when that mode is on.
        /// </summary>
        public UElmeRa(long formhandle, string sBkpPath)
        {
            m_Handle = formhandle;

            //additional
            IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            OPENFILEPATH = ResourceDictionary.Resources.GetResource("openfilepath");
            if (!string.IsNullOrEmpty(sBkpPath))
            {
                m_BackupPath = sBkpPath;
            }
            else
            {
                m_BackupPath = "/";
            }
        }

        private void BackupEnd(Main_UI m_UIForm)
        {
            // Form members must run on the thread that created the form; Invoke waits until
            // BackupEnd has run there, and the return keeps it from running a second time.
            if (m_UIForm.InvokeRequired)
            {
                m_UIForm.Invoke((MethodInvoker)delegate
                {
                    m_UIForm.BackupEnd();
                });
                return;
            }
            m_UIForm.BackupEnd();
        }

        public void Write_Trace(String str)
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
        #endregion Constructors
        string OPENFILEPATH = string.Empty;
        string m_BackupPath = string.Empty;
        long m_Handle;

        /// <summary>
        /// Gathers every setting the backup needs and runs it through ThreadInterface, ignoring the
        /// result. The setup before the try is unguarded: if Main_UI is not open, m_UIForm is null
        /// and the exception reaches the caller without BackupEnd being called.
        /// </summary>
        public void cont_Backup()
        {
            ExecuteThread m_ExeThreadNew = new ExecuteThread();
            GlobalType.SearchMethods m_SearchEventArgs = new GlobalType.SearchMethods();
            GlobalType.RenameDetail multirnamedtl = new GlobalType.RenameDetail();
            Main_UI m_UIForm = (Main_UI)Application.OpenForms["Main_UI"];
            Login m_LoginForm = new Login();
            String temp = "";
            GlobalOperation m_GlobalOp = new GlobalOperation();
            Util objUtil = new Util(m_GlobalOp.sLogPath, m_GlobalOp.sEXEPath);
            String sCompName = "";
            String sVSSTempPath = "";
            string timeStampContents = "";
            // Fills timeStampContents, which becomes the session file of this run.
            Util.CreateTimeStampFile(ref timeStampContents);
            m_GlobalOp.sArgsFile = "BackupArgs.txt";
            m_GlobalOp.OpType = "Backup";
            m_GlobalOp.OpName = "backup";
            m_GlobalOp.sOutputLog = "OutputFile_Backup.txt";
            m_GlobalOp.sErrorLog = "ErrorFile_Backup.txt";
            m_GlobalOp.sSourcePath = "/";
            // These file names are fixed rather than resolved through VerifyAndReassignFileName;
            // the terminate and bandwidth files carry the user name, so different users keep
            // separate files.
            m_GlobalOp.nTotRetryCount = 100;
            m_GlobalOp.frmHandle = m_Handle;
            m_GlobalOp.IsMappedDriveBackup = objUtil.GetBackupsetType(m_UIForm.m_CurrentBackupSet, m_GlobalOp.sUsername) == BackupSetType.BackupnSyncMappedDrives ? true : false;
            m_GlobalOp.sTerminateFile = "backup_term_" + m_GlobalOp.sUsername + ".txt";
            m_GlobalOp.sBWfile = "Backup_BW_" + m_GlobalOp.sUsername + ".txt";
            m_GlobalOp.sLocalTemp = Util.CurrentUser(m_GlobalOp.sLogPath) + "\\BackupTemp";
            m_GlobalOp.pWinProcess = Process.GetCurrentProcess();
            m_GlobalOp.bNoMirrorPath = m_UIForm.IsNoMirrorPath();
            m_GlobalOp.sSessionFile = timeStampContents;
            m_GlobalOp.sBkpsetFile = m_GlobalOp.sAppPath + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\" + objUtil.GetBackupsetFilename(m_UIForm.m_CurrentBackupSet, m_GlobalOp.sUsername, false) + ".txt";

            if (m_GlobalOp.bNoMirrorPath)
            {
                m_GlobalOp.sNoMirrorPath = m_BackupPath;
            }
            else
            {
                m_GlobalOp.sNoMirrorPath = "";
            }

            // An empty line, or any failure while reading it, makes the backup use sAppPath as its
            // VSS temp folder.
            sVSSTempPath = GetVSSTempPath(objUtil, m_GlobalOp);
            if (sVSSTempPath == "")
            {
                sVSSTempPath = m_GlobalOp.sAppPath;
            }

            m_GlobalOp.sVSSTempPath = sVSSTempPath;
            m_GlobalOp.deviceID = objUtil.GetDeviceInfo(m_GlobalOp.sUsername).DeviceID;
            

            try
            {
                sCompName = objUtil.GetCompName(m_GlobalOp.sUsername);

                string sMultiEngineflag = string.Empty;
                
                //Reads flag value to create multi-backup engine processes
                objUtil.ReadUserProfile(m_GlobalOp.sAppPath + @IBCOMMON + "\\", @IBWINIDRIVEINI, @ELMERAIDRIVE, "MULTIENGINE", ref sMultiEngineflag);

                // Multi-engine mode is on by default: an unset MULTIENGINE value or "1" turns it
                // on, and any other value, such as "0", turns it off.
                if (String.IsNullOrEmpty(sMultiEngineflag) || sMultiEngineflag == "1")
                {
                    m_GlobalOp.IsMultiEngineBackup = true;
                }
                else
                {
                    m_GlobalOp.IsMultiEngineBackup = false;
                }

                String sBackupLocation = "";
                objUtil.ReadUserProfile(m_GlobalOp.sAppPath + @IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\", @IBWINSERVERINI, @ELMERAIDRIVE, "ENCON", ref sBackupLocation);
                // sBackupLocation starts as the ENCON value and is passed by ref, so
                // BuildBackupDestination may change it; the destination also takes the no-mirror
                // path when one is set.
                m_GlobalOp.sDestPath = objUtil.BuildBackupDestination(UserDetails.GetUserDetailsObj().sUsername, UserDetails.GetUserDetailsObj().bIsRsyncUser, ref sBackupLocation, sCompName, m_GlobalOp.sNoMirrorPath);

                // Runs only when IDRIVEAPPLICATION is 4 and the user is an rsync user. With ENCON
                // "1", EVSEncode runs when ibwtemptxt exists under sAppPath and ibwtempenctxt is
                // not yet under sLogPath; if ibwtemptxt is missing, ENCON is reset to "0" instead.
                // Any other ENCON value skips this block.
                if ((UserDetails.IDRIVEAPPLICATION == 4) && (UserDetails.GetUserDetailsObj().bIsRsyncUser == true))
                {
                    string encryptedData = string.Empty;
                    objUtil.ReadUserProfile(m_GlobalOp.sAppPath + @IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\", @IBWINSERVERINI, @ELMERAIDRIVE, "ENCON", ref encryptedData);
                    if (encryptedData == "1")
                    {
                        if (System.IO.File.Exists(m_GlobalOp.sAppPath + @IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\" + "ibwtemptxt"))
                        {
                            if (System.IO.File.Exists(m_GlobalOp.sLogPath + @IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\" + "ibwtempenctxt") == false)
                            {
                                EVSEncode m_EVSEncode = new EVSEncode(m_GlobalOp.sUsername, "stringencodekey", objUtil, UserDetails.IDRIVEAPPLICATION, true);
                                m_EVSEncode.cont_EVSEncode();
                            }
                        }
                        else
                        {
                            objUtil.WriteUserProfile(m_GlobalOp.sAppPath + @IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\", @IBWINSERVERINI, @ELMERAIDRIVE, "ENCON", "0");
                        }
                    }
                }

                // temp receives the verification text but is not examined here; the outcome of the
                // run is left to ExecuteThread.
                m_ExeThreadNew.ThreadInterface(m_GlobalOp, m_SearchEventArgs, multirnamedtl, ref temp, false, null);
                // Selects the first child of the remote tree root; a root with no children throws
                // here and ends in the catch.
                m_UIForm.TreeView_Remote.m_treeViewAdv.SelectedNode = m_UIForm.TreeView_Remote.m_treeViewAdv.Root.Children[0];
                string sBKPSUMMARYflag = "";
                objUtil.ReadUserProfile(m_GlobalOp.sLogPath + @IBCOMMON + "\\", @IBWINIDRIVEINI, @ELMERAIDRIVE, "BKPSUMMARYMSG", ref sBKPSUMMARYflag);
            }
            catch (Exception ex)
            {
                // Traces the error and then ends the UI's backup state, so the form does not stay
                // in backup mode after a failed start.
                Write_Trace("cont_Backup: " + ex.Message);
                this.BackupEnd(m_UIForm);
            }
        }

        /// <summary>
        /// Reads one line from the file named by the openfilepath resource in the user's folder and
        /// returns "" on any exception, so cont_Backup can fall back to sAppPath.
        /// </summary>
        private string GetVSSTempPath(Util objUtil, GlobalOperation GlobalOp)
        {
            string sVSSTempPath = "";
            try
            {
                objUtil.Read_File_Line(GlobalOp.sAppPath + @IBCOMMON + "\\" + GlobalOp.sUsername + "\\", OPENFILEPATH, ref sVSSTempPath);
                return sVSSTempPath;
            }
            catch
            {
                return "";
            }
        }
    }
}
