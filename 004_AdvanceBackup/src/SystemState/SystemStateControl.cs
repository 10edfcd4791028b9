/*
 * Runs a user control that switches between a system state backup panel and a restore panel, fills
 * paths from per-user INI settings, and saves or deletes the system state backup set. Launch must
 * run first. It picks the panel, lays out the controls and reads account settings, then replays
 * the radio-button handlers, which call GetSysDestpathDetails and GetSysStateDestPath to fill the
 * path box. SaveBackupSet writes the INI keys and set XML that Schedule Now and Save depend on,
 * and names the set with a "[Local]" or "[Both]" suffix that Delete repeats. Restore writes an
 * input file, runs a helper executable and turns the status it leaves in a file into messages.
 * ibLocalPath is static, so every instance and the static restore helpers share it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using System.Security;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Security.Principal;
using Microsoft.Win32;
using IDComponent.TCP;
using IDComponent.Utility;
using IDComponent.AppResource;
using UserControls;
using UserControls.Utility;




namespace AdvanceBackup.SystemState
{
    public partial class SystemStateControl : UserControl
    {
        #region "Private Datamembers"

        /// <summary>
        /// INISECTION uses the same resource key as ELMERAIDRIVE, so the INI section name and the
        /// message caption are the same string.
        /// </summary>
        private static string INISECTION = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");


        /// <summary>
        /// Resource strings read once per instance. ELMERAIDRIVE is used as a message caption.
        /// IBWININI and IBWINSERVERINI are passed as the file argument of ReadUserProfile and
        /// WriteUserProfile, and IBCOMMON names a subfolder under the application data path.
        /// </summary>
        String ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
        String IBWININI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
        String IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
        String IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
        /// <summary>
        /// Folder name of the system state data. GetSysStateDestPath strips it from the stored
        /// online path, the restore browser requires it as the last path segment, and the restore
        /// labels show it.
        /// </summary>
        private static string IBIDSYSTEMSTATEDATA = ResourceDictionary.Resources.GetResource("IBIDSYSTEMSTATEDATA");

        /// <summary>
        /// Created and wired in the constructor. Its DoWork runs the restore off the UI thread, and
        /// its completion handler resets the button and label state.
        /// </summary>
        private readonly BackgroundWorker bgSysStateRestore;

        /// <summary>
        /// Error log name under the IBCOMMON folder. LaunchVistaRestore deletes any old copy before
        /// a run, and CmdViewErrorLogClick opens it afterwards.
        /// </summary>
        private const string SYSST_ERRORLOG = "sysbkperrorfile.txt";

        /// <summary>
        /// Set by each Launch call to the mode it chose.
        /// </summary>
        private bool IsBackupOp = false;

        #endregion

        /// <summary>
        /// Must be assigned before Launch. Launch and most handlers build paths and Util instances
        /// from AppDataPath, ExePath and UserName. If it is null, Launch ends in its catch and
        /// returns false.
        /// </summary>
        public AppDetails ApplicationDetails { get; set; }

        /// <summary>
        /// Static, so the most recently constructed control sets it for all instances; the static
        /// CmdViewErrorLogClick builds the error log path from it.
        /// </summary>
        static String ibLocalPath = "";

        #region "Constructor"

        public SystemStateControl()
        {
            this.InitializeComponent();
            new IDComponent.Utility.Util();
            // Resolves the local application path on every construction, overwriting the shared
            // static value.
            ibLocalPath = IDComponent.Utility.Util.GetLocalPath();

            // Only the handlers are attached here; nothing in the constructor starts the worker.
            bgSysStateRestore = new BackgroundWorker();
            bgSysStateRestore.DoWork += new DoWorkEventHandler(bgSysStateRestore_DoWork);
            bgSysStateRestore.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgSysStateRestore_RunWorkerCompleted);
        }

        /// <summary>
        /// BackgroundWorker raises this on the synchronization context of the thread that started
        /// it, so when started from the UI thread it can touch controls directly. It performs the
        /// same reset as Instance_ServerStopped.
        /// </summary>
        void bgSysStateRestore_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnRestoreNow.Enabled = true;
            IsRestoreInProgress = false;
            lblRestoreProgSysState.Hide();
        }

        /// <summary>
        /// Set true by DoWork and cleared by Reset, the worker completion handler and
        /// Instance_ServerStopped.
        /// </summary>
        public bool IsRestoreInProgress { get; set; }

        /// <summary>
        /// Runs on a worker thread. It reads txtTempPathRst.Text through the UI thread and,
        /// through LaunchVistaRestore, shows message boxes.
        /// </summary>
        void bgSysStateRestore_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string localPath = ibLocalPath;
                // Set before LaunchVistaRestore so it reads true for the whole run; the completion
                // handler clears it.
                IsRestoreInProgress = true;
                // Control properties belong to the UI thread, so the path is read and trimmed
                // through a synchronous Invoke that blocks until the UI thread answers. Any
                // exception, including one from the restore, is swallowed by the empty catch, and
                // the worker completes normally.
                LaunchVistaRestore(localPath, (string)this.Invoke(new Func<string>(() => txtTempPathRst.Text.Trim())));
            }
            catch { }
        }

        #endregion

        #region "Public methods"

        /// <summary>
        /// Raised when user clicks Launch scheduler button
        /// </summary>
        public event AdvancedBackup.LaunchScheduleHandler LaunchSchedulerScreen;

        /// <summary>
        /// Raised when a new backupset is saved/Deleted
        /// </summary>
        public event AdvancedBackup.RefreshScheduleHandler RefreshSchedulerScreen;

        /// <summary>
        /// Reset the control
        /// </summary>
        public void Reset()
        {
            // Clears the backup path and unhooks the server stopped handler. Launch adds a fresh
            // subscription on every call, so pairing each Launch with a Reset keeps a single
            // handler attached.
            txtTempPathBkp.Text = string.Empty;
            IsRestoreInProgress = false;
            btnViewLog.Hide();
            TCPClientWrapper.Instance.ServerStopped -= new EventHandler<EventArgs>(Instance_ServerStopped);
        }

        /// <summary>
        /// Initialize backup or restorte screen based IsBackup
        /// </summary>
        /// <param name="IsBackup"></param>
        /// <returns></returns>
        public bool Launch(bool IsBackup, bool IsFromLocalBackup)
        {
            try
            {
                IsBackupOp = IsBackup;

                // Save and Delete start hidden and are shown further down only if the user's saved
                // sets already include the system state set.
                btnSaveBkpset.Visible = false;
                btnDeleteBkpset.Visible = false;
                //Server stopped event
                TCPClientWrapper.Instance.ServerStopped += new EventHandler<EventArgs>(Instance_ServerStopped);

                // Restore needs OS major version 6 or later. On older systems a message is shown
                // and false is returned, but the server stopped handler has already been added at
                // that point.
                if (!IsBackup && Environment.OSVersion.Version.Major < 6)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SYSSTATE_OS_RST"));
                    return false;
                }
              
                if (IsBackup)
                {
                    IDComponent.Utility.Util util = new IDComponent.Utility.Util();
                    String AccountTypeValue = string.Empty;
                    String DataCenter = string.Empty;
                    // Both values start empty and are read from the server INI under AppDataPath,
                    // IBCOMMON and the trimmed user name, in the section shared with the message
                    // caption.
                    util.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + @"\" + ApplicationDetails.UserName.Trim() + @"\", IBWINSERVERINI, INISECTION, "ACCTYPE", ref AccountTypeValue);
                    util.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + @"\" + ApplicationDetails.UserName.Trim() + @"\", IBWINSERVERINI, INISECTION, "DATACENTER", ref DataCenter);

                    // An "IBWIN" account type or a "privatecloud" data center (compared
                    // case-insensitively) hides the online/local choice. Schedule Now then moves
                    // to 15 px below the hidden panel's top, taking the space the panel would have
                    // used.
                    if (AccountTypeValue == "IBWIN" || DataCenter.ToLowerInvariant() == "privatecloud")
                    {
                        pnlBackupOptions.Hide();
                        btnScheduleNow.Top = pnlBackupOptions.Top + 15;
                    }
                    else
                    {
                        pnlBackupOptions.Show();
                        btnScheduleNow.Top = pnlBackupOptions.Bottom + 20;
                    }

                    // Both panels share the same bounds (14,9 and 717x456), so the inactive one is
                    // hidden and sent to the back to keep it from covering the active one.
                    pnlSysStateRestore.Hide();
                    pnlSysStateRestore.SendToBack();
                    pnlSysStateBackup.Show();
                    pnlSysStateBackup.BringToFront();

                    // Lays out the option row left to right from the actual control widths. With
                    // designer sizes, the online radio at 11 and 105 wide puts its help icon at
                    // 120. That icon is 13 wide, so Local Backup starts at 133 + 120 = 253, the
                    // combo at 253 + 99 + 4 = 356 and its help icon at 356 + 189 + 4 = 549.
                    pictOnlineBkpHelp.Left = rbOnlineBackup.Right + 4;
                    rbLocalBackup.Left = pictOnlineBkpHelp.Right + 120;
                    cmbLocalEncrypt.Left = rbLocalBackup.Right + 4;
                    pictLocalBkpHelp.Left = cmbLocalEncrypt.Right + 4;
                    // Selecting "Encrypt local backup data" raises SelectedIndexChanged when the
                    // index actually changes. That clears the path box and enables Browse before
                    // the steps below fill them again.
                    cmbLocalEncrypt.SelectedIndex = 1;

                    // Browse is right-aligned with the options panel, and the path box is
                    // stretched to end 5 px before it. The later Location assignment puts Browse 5
                    // px after the box's right edge, which is the same spot.
                    txtTempPathBkp.Left = lblTempPath.Right + 5;
                    btnBrowsePath.Top = (txtTempPathBkp.Top - 1);
                    btnBrowsePath.Left = pnlBackupOptions.Right - btnBrowsePath.Width;
                    txtTempPathBkp.Width = (btnBrowsePath.Left - txtTempPathBkp.Left - 5);

                    // Right-aligns Schedule Now with the options panel, as Browse is above it.
                    btnScheduleNow.Left = pnlBackupOptions.Right - btnScheduleNow.Width;

                    txtTempPathBkp.Left = lblTempPath.Right + 5;
                    btnBrowsePath.Location = new System.Drawing.Point(txtTempPathBkp.Right + 5, (txtTempPathBkp.Top - 1));

                    // Save sits at the left with Delete 5 px to its right, both on the same row as
                    // Schedule Now.
                    btnDeleteBkpset.Left = btnSaveBkpset.Right + 5;
                    btnSaveBkpset.Top = btnDeleteBkpset.Top = btnScheduleNow.Top;

                    //To enable or disable backupset delete option
					string AccType;
                    List<string> AllBackupsets;
                    int nBackupsetType; 
 
                    
                    // When entered from a local backup, the Local option is checked, the stored
                    // portable drive path shown and Browse disabled. The handlers replayed at the
                    // end can change both again.
                    if (IsFromLocalBackup)
                    {
                        rbLocalBackup.Checked = true;
                        String sDestPath = string.Empty;
                        GetSysStateDestPath(true, ref sDestPath);
                        btnBrowsePath.Enabled = false;
                        txtTempPathBkp.Text = sDestPath;
                    }
                    else
                    {
                        rbOnlineBackup.Checked = true;
                    }
		
					AccType = string.Empty;
                    
                    IDComponent.Utility.Util u = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);

                    // A stored online destination, with the data folder name stripped, replaces
                    // whatever the path box holds at this point; an empty value leaves the box
                    // alone.
                    GetSysStateDestPath(false, ref AccType);
                    if (!string.IsNullOrEmpty(AccType))
                    {
                        txtTempPathBkp.Text = AccType;
                    }

                    AllBackupsets = new List<string>();
                    nBackupsetType = Convert.ToInt32(BackupSetType.SYSTEMSTATE);
                    
                    // Fills AllBackupsets with the user's saved sets of the system state type.
                    u.ReadXMLBackupset(ApplicationDetails.UserName, ref AllBackupsets, nBackupsetType);                 

                    // Only the unsuffixed set name is looked for, so Save and Delete appear when
                    // the plain system state set exists.
                    if (AllBackupsets.Count > 0 && AllBackupsets.Contains(Constants.SYSST_BKPSET))
                    {
                        btnSaveBkpset.Visible = true;
                        btnDeleteBkpset.Visible = true;
                    }
                }
                else
                {
                    // Restore mode inserts the data folder name into the localized prompt before
                    // the panel is shown.
                    lblSysStateBkpDir.Text = string.Format(LocalizationUtility.GetLocalizationString("SYS_STATE_BKP_DIR"), IBIDSYSTEMSTATEDATA);

                    pnlSysStateBackup.Hide();
                    pnlSysStateBackup.SendToBack();
                    pnlSysStateRestore.Show();
                    pnlSysStateRestore.BringToFront();

                    // Puts View Log 10 px left of Restore and right-aligns Browse with Restore.
                    // The path box is stretched to end 5 px before Browse, and the help icon goes
                    // 5 px right of Browse and 5 px lower.
                    btnViewLog.Left = btnRestoreNow.Left - btnViewLog.Width - 10;
                    btnRestoreBrowse.Left = btnRestoreNow.Right - btnRestoreBrowse.Width;
                    txtTempPathRst.Left = lblSysStateBkpDir.Right + 5;
                    txtTempPathRst.Width = (btnRestoreBrowse.Left - (txtTempPathRst.Left) - 5);
                    pictSysRstHelp.Location = new System.Drawing.Point(btnRestoreBrowse.Right + 5, btnRestoreBrowse.Top + 5);
                }

                // Runs in both modes, so the restore description always carries the current folder
                // name.
                label9.Text = string.Format(LocalizationUtility.GetLocalizationString("SYS_STATE_MSG"), IBIDSYSTEMSTATEDATA);

                // Called directly because setting Checked raises CheckedChanged only when the
                // value changes. Each handler acts only if its radio button is checked, so the
                // selected option refills the path box and label last. In restore mode they still
                // run, against the hidden backup panel.
                rbOnlineBackup_CheckedChanged(null, null);
                rbLocalBackup_CheckedChanged(null, null);

                return true;
            }
            catch { }

            // Reached only through the empty catch, so any exception during setup reports failure.
            return false;
        }

        /// <summary>
        /// TCPClientWrapper may raise this on another thread. BeginInvoke re-posts the call to the
        /// UI thread without waiting, and the second pass resets the restore state the way the
        /// worker completion handler does.
        /// </summary>
        void Instance_ServerStopped(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<EventArgs>(Instance_ServerStopped), new object[] { sender, e });
                return;
            }
            btnRestoreNow.Enabled = true;
            this.IsRestoreInProgress = false;
            lblRestoreProgSysState.Hide();
        }


       
        /// <summary>
        ///  Gets system state destination path
        /// </summary>
        /// <param name="bLocalBackup">flag to denote if it is a local backup op</param>
        /// <param name="sSysDestPath"> out param</param> contains the system state destination path
        /// <returns></returns>
        private bool GetSysStateDestPath(bool bLocalBackup, ref string sSysDestPath)
        {
            // Online mode reads the SYSSTATE key of the IBWININI file under APPDATA_PATH. Local
            // mode reads the PortableDrive key under APPDATA_PATH plus IBCOMMON. After an
            // exception the result is an empty string, the error is traced and false is returned;
            // callers in this file ignore the return value.
            string sTempDestPath = string.Empty;

            // Created outside the try, so a null ApplicationDetails throws to the caller rather
            // than reaching the catch.
            IDComponent.Utility.Util u = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
            

            try
            {
                if (!bLocalBackup)
                {
                    u.ReadUserProfile(u.APPDATA_PATH, IBWININI, INISECTION, "SYSSTATE", ref sTempDestPath);
                    // Trailing backslashes are ignored only for the test. The cut keeps everything
                    // before the last occurrence of the folder name, so "D:\Bkp\<folder>\" becomes
                    // "D:\Bkp\".
                    if (sTempDestPath.TrimEnd(new char[] { '\\' }).EndsWith(IBIDSYSTEMSTATEDATA))
                    {
                        sTempDestPath = sTempDestPath.Substring(0, sTempDestPath.LastIndexOf(IBIDSYSTEMSTATEDATA));
                    }
                }
                else
                {
                    u.ReadUserProfile(u.APPDATA_PATH + IBCOMMON + "\\", IBWININI, INISECTION, "PortableDrive", ref sTempDestPath);
                }

                sSysDestPath = sTempDestPath;

                return true;
            }
            catch (Exception ex)
            {
                sSysDestPath = "";
                u.Write_Trace("Error in GetSysStateDestPath. Reason:" + ex.ToString());
                return false;
            }
        }

        private void btnScheduleNow_Click(object sender, EventArgs e)
        {
            try
            {
                // The scheduler opens only if the save succeeded and someone has subscribed. The
                // set name sent matches the saved one: plain for online, "[Local]" with
                // IsLocalBackup true, and "[Both]" with IsLocalBackup false.
                if (SaveBackupSet())
                {
                    if (LaunchSchedulerScreen != null)
                    {
                        if (rbOnlineBackup.Checked)
                            LaunchSchedulerScreen(new ScheduleEventArgs() { BackupSet = Constants.SYSST_BKPSET, IsLocalBackup = false });
                        else if (rbLocalBackup.Checked)
                            LaunchSchedulerScreen(new ScheduleEventArgs() { BackupSet = Constants.SYSST_BKPSET + "[Local]", IsLocalBackup = true });
                        else if (rbBothBackup.Checked)
                            LaunchSchedulerScreen(new ScheduleEventArgs() { BackupSet = Constants.SYSST_BKPSET + "[Both]", IsLocalBackup = false });
                    }
                }
            }
            catch { }
        }

        private bool SaveBackupSet()
        {
            // Created outside the try, so a null ApplicationDetails throws to the button handlers,
            // whose empty catches swallow it.
            IDComponent.Utility.Util u = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);

            String TempBkpName = string.Empty;

            try
            {
                // Checks run in order: a non-empty path, then a ready drive, then the local
                // encryption confirmation. Each failure returns false before any file or INI key
                // is written.
                if (string.IsNullOrEmpty(txtTempPathBkp.Text.Trim()))
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SYSSTATE_SELTEMPLOC"));
                    txtTempPathBkp.Focus();
                    return false;
                }
                else
                {
                    if (!IDComponent.Utility.Util.IsDriveReady(txtTempPathBkp.Text))
                    {
                        // The message shows the first three characters, the drive root such as
                        // "D:\". A shorter path throws in Substring and ends in the catch,
                        // returning false.
                        MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_SEL_DRIVE_NOT_READY"), txtTempPathBkp.Text.ToString().Substring(0, 3)), ELMERAIDRIVE);
                        return false;
                    }
                }

                String TempPath = txtTempPathBkp.Text.Trim();
                TempBkpName = IDComponent.Utility.Constants.SYSST_BKPSET;

                if (rbLocalBackup.Checked)
                {
                    // With "Encrypt local backup data" selected the user must confirm. Answering
                    // No abandons the save before any INI key is written.
                    if (cmbLocalEncrypt.SelectedIndex == 1 && MessageBoxForm.Show("Would you like to encrypt the local backup data?", MessageBoxFormButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                    {
                        return false; ;
                    }
                    TempBkpName += "[Local]";
                    // Stores the encryption choice as "0" or "1" plus the chosen folder, under
                    // APPDATA_PATH plus IBCOMMON.
                    u.WriteUserProfile(u.APPDATA_PATH + IBCOMMON, IBWININI, INISECTION, "SysStateLocalEnc", Convert.ToString(cmbLocalEncrypt.SelectedIndex));
                    u.WriteUserProfile(u.APPDATA_PATH + IBCOMMON, IBWININI, INISECTION, "SysStateLocalBkpPath", TempPath);
                }
                else if (rbBothBackup.Checked)
                {
                    TempBkpName += "[Both]";
                }

                // Creates the folder, including any missing parent folders, before anything refers
                // to it.
                if (!Directory.Exists(TempPath))
                    Directory.CreateDirectory(TempPath);

                    if (rbOnlineBackup.Checked)
                    {
                        // Only online mode updates SYSSTATE, the key GetSysStateDestPath reads
                        // back for the online path.
                        u.WriteUserProfile(u.APPDATA_PATH, IBWININI, INISECTION, "SYSSTATE", TempPath);
                    }

                    // If the set XML cannot be written, the save is reported as failed.
                    if (u.WriteBackupSetXML(TempBkpName, ApplicationDetails.UserName, BackupSetType.SYSTEMSTATE))
                    {
                        u.GetBackupsetFilename(TempBkpName, ApplicationDetails.UserName, false);

                        // The set content holding TempPath must also be written. If that fails,
                        // the save reports false even though the XML already exists.
                        if (!u.WriteBackupSetContent(TempBkpName, ApplicationDetails.UserName, TempPath))
                            return false;

                        return true;
                    }
                    return false;
            }
            catch (Exception ex)
            {
                u.Write_Trace("Error in SaveBackupSet. Reason : " + ex.ToString());
                return false;
            }
        }
   
      /// <summary>
      /// Execute the given executable file
      /// </summary>
      /// <param name="executablepath">path of the executable file</param>
      /// <param name="cmdlineargs">Command line arguments</param>
         private static void ExecuteShellforSysState(string executablepath , string cmdlineargs)
        {
             try
             {
                 // Starts without the shell and without a window. Standard output is redirected so
                 // it can be drained below, and its text is discarded.
                 var startinfo = new ProcessStartInfo(executablepath, cmdlineargs)
                                     {
                                         UseShellExecute = false,
                                         ErrorDialog = false,
                                         CreateNoWindow = true,
                                         RedirectStandardOutput = true
                                     };
                 // Any failure to start, including a missing executable, is swallowed. The caller
                 // then goes on to read the status file as if the helper had run.
                 var p = Process.Start(startinfo);
                 StreamReader output = p.StandardOutput;
                 output.ReadToEnd();
                 // Polls every millisecond until exit. Standard output is read to the end first,
                 // so the helper cannot block on a full pipe buffer.
                 do
                 {
                     Thread.Sleep(1);
                 } while (!p.HasExited);  
             }
             catch { }

        }
  
        /// <summary>
        /// Runs on the worker thread. It clears stale files, writes the helper's parameters to an
        /// input file and runs the helper synchronously. It then reads a status code from a file to
        /// pick a trace line and a message. Message boxes are shown from this thread.
        /// </summary>
        private static void LaunchVistaRestore(string sLocalAppPath, string sDestinationpath)
        {
            IDComponent.Utility.Util util = new IDComponent.Utility.Util(sLocalAppPath, Application.StartupPath);
            try 
	        {
                string sLocalAppPath1 = Application.StartupPath + @"\";
                string srstcmdline = string.Empty;
                string DEST_PATH = sDestinationpath;
                string icmdline = string.Empty;
                string SHORT_DESTPATH = string.Empty;
                string sshortpath = string.Empty;
                string sattrconvcmdline = string.Empty;
                string chmodcmd = string.Empty;
                string chmodargs = string.Empty;
                string Syslog;

                // File names handed to the helper through the input file, or used to prepare its
                // run.
                string sysbkptracefile = "sysbkptracefile.txt";
                string sysbkpstatusfile = "sysbkpstatusfile.txt";
                string SysLaunchStatus = "SysLaunchStatus.txt";
                string SysStateInput = "SysStateInput.dat";

                string sysBackupRoot = sLocalAppPath + @"" + "IBCOMMON";
                string sErrFile = sLocalAppPath + @"" + "IBCOMMON" + @"\" + SYSST_ERRORLOG;
                //Remove the error file if there is already one existing
                IDComponent.Utility.Util.Delete(false, sErrFile);
                string sLaunchStatusFileName = sLocalAppPath + @"\" + "IBCOMMON" + @"\" + SysLaunchStatus;

                // The launch status file is deleted and created again, empty, for each run.
                IDComponent.Utility.Util.Delete(false, sLaunchStatusFileName);
                if (!File.Exists(sLaunchStatusFileName))
                {
                    // CreateText returns an open writer, which is disposed at once to leave an
                    // empty file.
                    File.CreateText(sLaunchStatusFileName).Dispose();
                }

                string sSysStateInputFileName = sLocalAppPath + @"\" + SysStateInput;
                IDComponent.Utility.Util.Delete(false, sSysStateInputFileName);
                


                // A missing destination folder is created. An empty path skips this step, and
                // SHORT_DESTPATH then becomes just "\" below.
                if (!string.IsNullOrEmpty(sDestinationpath))
                {
                    if (!Directory.Exists(sDestinationpath))
                    {
                        Directory.CreateDirectory(sDestinationpath);
                    }
                }

                if (Directory.Exists(sDestinationpath))
                {
                    SHORT_DESTPATH = IDComponent.Utility.Util.GetShortPath(sDestinationpath);
                }

                if (!SHORT_DESTPATH.EndsWith(@"\"))
                {
                    SHORT_DESTPATH = SHORT_DESTPATH + @"\";
                }

                // Path of IBMetadata.xml inside the chosen backup folder.
                sshortpath = DEST_PATH + @"\IBMetadata.xml";
                sattrconvcmdline = sLocalAppPath;
                if (Directory.Exists(sattrconvcmdline))
                {
                    sattrconvcmdline = IDComponent.Utility.Util.GetShortPath(sattrconvcmdline) + @"\";
                }
                icmdline = "-r";

                // The helper's file name comes from resources and is run from the application's
                // startup folder. The quoted full path is the whole command.
                srstcmdline = ResourceDictionary.Resources.GetResource("IB_ID_SYSTEMBKPEXE");

                chmodcmd = string.Format("\"{0}{1}\"", sLocalAppPath1, srstcmdline);
                util.Write_Trace("System state Cmdline : " + chmodcmd);

                // Seven fields, each followed by a backspace character as separator: the IBCOMMON
                // root with a trailing backslash, the trace file, the error file, the status file,
                // "-r", the backup folder and the metadata path.
                chmodargs = sysBackupRoot + "\\\b" + sysbkptracefile + "\b" + "sysbkperrorfile.txt" + "\b" + sysbkpstatusfile + "\b" + icmdline + "\b" + DEST_PATH + "\b" + sshortpath + "\b";
                util.Write_Trace("System state Input data : " + chmodargs);

                // Written as UTF-16 to the startup folder, replacing any older file. The helper is
                // started with no arguments, so this file carries the request.
                using (StreamWriter sw = new StreamWriter(sLocalAppPath1 + SysStateInput, false, Encoding.Unicode))
                {
                    sw.Write(chmodargs);
                    sw.Close();
                }

                ExecuteShellforSysState(chmodcmd, "");
                Syslog = "";
                // The helper's result is read from the status file under IBCOMMON. "6" is traced
                // as success. "3", "4" and "5" trace different reasons, and any other text,
                // including an empty read, takes the generic failure branch. Every failure branch
                // offers to open the error log.
                util.Read_File_Line_ASCII(sLocalAppPath + @"IBCOMMON\", sysbkpstatusfile, ref Syslog);

                if (Syslog == "6")
                {
                    util.Write_Trace("Successfully completed the restore of System state data.");

                    if (MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SYSSTATE_RESTART_MSG"), string.Empty, MessageBoxFormButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                    }
                }
                else if (Syslog == "3")
                {
                    util.Write_Trace("Unable to complete the System State restore operation.");
                    if (MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SYSSTATE_UNABLE_RST"), string.Empty, MessageBoxFormButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        CmdViewErrorLogClick();
                    }
                }
                else if (Syslog == "4")
                {
                    util.Write_Trace("Unable to complete the System State restore operation.Reason: Failed to assign privilege 'SE_BACKUP_NAME' to the caller.");
                    if (MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SYSSTATE_UNABLE_RST"), string.Empty, MessageBoxFormButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        CmdViewErrorLogClick();
                    }
                }
                else if (Syslog == "5")
                {
                    util.Write_Trace("Unable to complete the System State restore operation.Reason: Insufficient space on the disk.");
                    if (MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SYSSTATE_UNABLE_RST"), string.Empty, MessageBoxFormButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        CmdViewErrorLogClick();
                    }
                }
                else
                {
                    util.Write_Trace("Unable to complete the System State restore operation.");
                    if (MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SYSSTATE_UNABLE_RST"), string.Empty, MessageBoxFormButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        CmdViewErrorLogClick();
                    }
                }

            }
	        catch (Exception Ex)
	        {
		       util.Write_Trace("Error in SystemStateControl.LaunchVistaRestore: " + Ex.Message.ToString());
	        }
        }
      
        /// <summary>
        /// View error log click
        /// </summary>
        private static void CmdViewErrorLogClick()
        {
            try
            {
                // Built from the shared static path plus IBCOMMON and the log name. An existing
                // file is opened with the program associated with its type; otherwise a localized
                // message appears.
                string sErrorFile = string.Format(@"{0}{1}\{2}", ibLocalPath, "IBCOMMON", SYSST_ERRORLOG);
                if (File.Exists(sErrorFile))
                    Process.Start(sErrorFile);
                else
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("OPEN_ERR_LOG"));
            }
            catch { }
        }
        

        private void btnRestoreNow_Click(object sender, EventArgs e)
        {
            try
            {
                // The restore path is checked without trimming. With no selection, the user is
                // prompted with the folder and product names and the box is focused.
                if (string.IsNullOrEmpty(txtTempPathRst.Text))
                {
                    MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_SYSSTATE_SEL_IBSYS_ST_DIR"), IBIDSYSTEMSTATEDATA, IDComponent.Utility.Util.ProductName));
                    txtTempPathRst.Focus();
                    return;
                }

                // With a path chosen, the handler shows a message whose link is handled by
                // Util.DisplayLinkDialog. The same text serves as both message and caption.
                MessageBoxLinkClickedHandler DisplayLearnmore_Href = new MessageBoxLinkClickedHandler(IDComponent.Utility.Util.DisplayLinkDialog);
                String DisplayMessage = "Learn how to restore the system state data.";
                MessageBoxForm.Show(DisplayMessage, DisplayMessage, true, DisplayLearnmore_Href);
            }
            catch { }
        }

        private void btnViewLog_Click(object sender, EventArgs e)
        {
            CmdViewErrorLogClick();
        }

        private void pictSysRstHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // The tooltip is attached only when the icon is clicked, and hovering over the
                // restore or options panel clears it again. The designer settings show it as a
                // balloon for up to 30 seconds.
                String infoMsg = string.Format(ToolTips.GetLocalizationString("MSG_HELP_BROWSE_LOCAL"), Constants.SYS_BACKUP_FOLDER, ToolTips.GetLocalizationString("TT_SYSTEM_STATE"), IDComponent.Utility.Util.ProductName);
                toolTip1.ToolTipTitle = string.Format(ToolTips.GetLocalizationString("MSG_HELP_TOOLTIP_TITLE"), Constants.SYS_BACKUP_FOLDER);
                toolTip1.SetToolTip(pictSysRstHelp, infoMsg);
            }
            catch { }
        }

        private void pnlSysStateRestore_MouseHover(object sender, EventArgs e)
        {
            // Shared by pnlSysStateRestore and pnlBackupOptions. Removing every tooltip means a
            // help balloon shows again only after a fresh click on its icon.
            toolTip1.RemoveAll();
        }

        private void btnDeleteBkpset_Click(object sender, EventArgs e)
        {
            IDComponent.Utility.Util u = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
            string sSysStBkp = Constants.SYSST_BKPSET;

            try
            {
                if (this.rbLocalBackup.Checked)
                    sSysStBkp += "[Local]";
                else if (this.rbBothBackup.Checked)
                    sSysStBkp += "[Both]";

                // The suffix matches the one SaveBackupSet adds for the selected option.
                if (MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_DELETE"), sSysStBkp), string.Empty, MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                {
                    // On success the buttons hide, the path clears, and RefreshSchedulerScreen is
                    // raised before the backup job is removed. If removal of the set fails,
                    // nothing changes on screen.
                    if (u.RemoveBackupSet(sSysStBkp, BackupSetType.SYSTEMSTATE, ApplicationDetails.UserName))
                    {
                        btnDeleteBkpset.Visible = false;
                        btnSaveBkpset.Visible = false;

                        txtTempPathBkp.Text = string.Empty;
                        if (RefreshSchedulerScreen != null)
                            RefreshSchedulerScreen();
                        u.RemoveBackupJob(sSysStBkp, BackupSetType.SYSTEMSTATE, ApplicationDetails.UserName);
                    }
                }
            }
            catch (Exception ex)
            {
                u.Write_Trace("Error in btnDeleteBkpset_Click. Reason : " + ex.ToString());
            }
        }

        private void btnSaveBkpset_Click(object sender, EventArgs e)
        {
            try
            {
                if (SaveBackupSet())
                {
                    // The success message appears only when every save step returned true.
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_SAVE_SUCCESS"));
                }
            }
            catch { }
        }

        /// <summary>
        /// Raised when there is a change is visible status of version infor label
        /// </summary>
        public event EventHandler<VersionInfoArgs> VersionInfoVisibleChanged;


        #endregion

        #region Private Methods

        #region Event handlers

        private void rbOnlineBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // CheckedChanged fires both on checking and on unchecking, so each handler acts
                // only for the button that became checked. Online mode disables the encryption
                // choice and reports the version info as hidden.
                if (rbOnlineBackup.Checked)
                {
                    GetSysDestpathDetails(1);

                    if (VersionInfoVisibleChanged != null)
                        VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                    cmbLocalEncrypt.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                IDComponent.Utility.Util u = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                u.Write_Trace("Error in rbOnlineBackup_CheckedChanged. Reason : " + ex.ToString());
            }
        }

        private void rbLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rbLocalBackup.Checked)
                {
                    // Local mode enables the encryption choice and reports the version info as
                    // visible.
                    GetSysDestpathDetails(2);
                    if (VersionInfoVisibleChanged != null)
                        VersionInfoVisibleChanged(this, new VersionInfoArgs(true));
                    cmbLocalEncrypt.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                IDComponent.Utility.Util u = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                u.Write_Trace("Error in rbLocalBackup_CheckedChanged. Reason : " + ex.ToString());
            }
        }

        private void rbBothBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Both mode only refreshes the path. It leaves the combo's enabled state and the
                // version info as they were.
                if (rbBothBackup.Checked)
                    GetSysDestpathDetails(3);
            }
            catch (Exception ex)
            {
                IDComponent.Utility.Util u = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                u.Write_Trace("Error in rbBothBackup_CheckedChanged. Reason : " + ex.ToString());
            }
        }


        #endregion

        /// <summary>
        /// Gets the destination path
        /// </summary>
        /// <param name="nSelecterOpt">Is Local or not</param>
        /// <returns></returns>
        private bool GetSysDestpathDetails(int nSelecterOpt)
        {
            // Refreshes the path box and its label for option 1 (online), 2 (local) or 3 (both);
            // other values change nothing and still return true. Each case re-lays out the box to
            // start 5 px right of the label and end 5 px before Browse, because the label's width
            // follows its localized text.
            string sSysDestPath = string.Empty;

            IDComponent.Utility.Util u = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);

            try
            {
                switch (nSelecterOpt)
                {
                    case 1:
                        // Online paths can always be browsed; an empty stored path leaves the box
                        // empty.
                        btnBrowsePath.Enabled = true;
                        GetSysStateDestPath(false, ref sSysDestPath);
                        txtTempPathBkp.Text = string.IsNullOrEmpty(sSysDestPath) ? string.Empty : sSysDestPath;
                        lblTempPath.Text = LocalizationUtility.GetLocalizationString("LBL_SYS_STATE_ONLINE_BKP_PATH");
                        txtTempPathBkp.Left = lblTempPath.Right + 5;
                        txtTempPathBkp.Width = btnBrowsePath.Left - txtTempPathBkp.Left - 5;
                        break;
                    case 2:
                    case 3:
                        GetSysStateDestPath(true, ref sSysDestPath);
                        txtTempPathBkp.Text = sSysDestPath;
                        // For unencrypted local data only the drive root of the stored path is
                        // shown and Browse is disabled, so "E:\Backups" becomes "E:\". With no
                        // stored path the box stays empty and Browse keeps its state.
                        if (cmbLocalEncrypt.SelectedIndex == 0)
                        {
                    lblTempPath.Text = LocalizationUtility.GetLocalizationString("LBL_SYS_STATE_LOCAL_BKP_PATH");
                            if (sSysDestPath.Length > 0)
                            {
                                txtTempPathBkp.Text = sSysDestPath[0].ToString() + @":\";
                                btnBrowsePath.Enabled = false;
                            }
                        }
                        else
                        {
                            // For encrypted local data the box is cleared and Browse enabled, so a
                            // folder has to be picked before saving.
                            lblTempPath.Text = LocalizationUtility.GetLocalizationString("LBL_SYS_STATE_LOCAL_ENC_BKP_PATH");
                            txtTempPathBkp.Text = String.Empty;
                            btnBrowsePath.Enabled = true;
                        }
                        
                        txtTempPathBkp.Left = lblTempPath.Right + 5;
                        txtTempPathBkp.Width = btnBrowsePath.Left - txtTempPathBkp.Left - 5;
                        break;

                    default:
                        break;
                }

                return true;
            }
            catch (Exception ex)
            {
                txtTempPathBkp.Text = string.Empty;
                u.Write_Trace("Error in funciton GetSysDestpathDetails. Reason : " + ex.ToString());
                return false;
            }
        }

        private void pictOnlineBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Like the restore help icon, the text is attached on click and cleared by a hover
                // over the options panel.
                toolTip1.SetToolTip(this.pictOnlineBkpHelp, ToolTips.GetLocalizationString("MSG_ADV_ONLINE_BKP"));
            }
            catch { }
        }

        private void pictLocalBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(this.pictLocalBkpHelp, ToolTips.GetLocalizationString("MSG_ADV_LOCAL_BKP"));
            }
            catch { }
        }

        private void btnBrowsePath_Click(object sender, EventArgs e)
        {
            try
            {
                LocalFolderBrowseDialog dlgNode = new LocalFolderBrowseDialog();
                dlgNode.IncludeNetworkDrive = true;
                string sPath = string.Empty;

                dlgNode.Caption = LocalizationUtility.GetLocalizationString("MSG_SEL_LOCAL_DIR");

                IDComponent.Utility.Util u = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);

                bool Retn = false;

                do
                {

                    // Loops until the chosen folder passes ChkforWriteAccess_Folder. An empty
                    // selection reopens the dialog without a message, and Cancel returns with the
                    // path unchanged. Network drives are listed.
                    if (dlgNode.ShowDialog() == DialogResult.OK)
                    {
                        sPath = dlgNode.SelectedFolder;

                        if (!string.IsNullOrEmpty(sPath))
                        {
                            Retn = u.ChkforWriteAccess_Folder(sPath);

                            if (!Retn)
                            {
                                MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), sPath), string.Empty, MessageBoxFormButtons.OK);
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                } while (!Retn);

                // Reached only after a writable folder was chosen.
                txtTempPathBkp.Text = sPath;
            }
            catch { }
        }

        private void btnRestoreBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                LocalFolderBrowseDialog dlgNode = new LocalFolderBrowseDialog();
                dlgNode.IncludeNetworkDrive = true;
                string sPath = string.Empty;
                dlgNode.Caption = string.Format(LocalizationUtility.GetLocalizationString("SYS_STATE_BKP_DIR"), IBIDSYSTEMSTATEDATA);
                do
                {
                    // Loops until the last segment of the chosen path equals the data folder name.
                    // "D:\Data\<folder>" is accepted, while "D:\Data\<folder>\" shows the message
                    // and reopens the dialog. Cancel leaves the restore path unchanged.
                    if (dlgNode.ShowDialog() == DialogResult.OK)
                    {
                        sPath = dlgNode.SelectedFolder.Trim();

                        if (!sPath.EndsWith(IBIDSYSTEMSTATEDATA))
                            MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("SYS_STATE_BKP_DIR"), IBIDSYSTEMSTATEDATA));
                    }
                    else
                    {
                        return;
                    }
                } while (sPath.Substring(sPath.LastIndexOf("\\") + 1) != IBIDSYSTEMSTATEDATA);

                txtTempPathRst.Text = sPath;
            }
            catch { }
        }


        private void cmbLocalEncrypt_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string sSysDestPath = string.Empty;
                // Repeats the encryption branch of GetSysDestpathDetails but runs on every index
                // change, even in online mode. An index of -1 takes the encrypted branch, and the
                // stored drive path is read even when that branch discards it.
                GetSysStateDestPath(true, ref sSysDestPath);
                if (cmbLocalEncrypt.SelectedIndex == 0)
                {
                    lblTempPath.Text = LocalizationUtility.GetLocalizationString("LBL_SYS_STATE_LOCAL_BKP_PATH");
                    if (sSysDestPath.Length > 0)
                    {
                        txtTempPathBkp.Text = sSysDestPath[0].ToString() + @":\";
                        btnBrowsePath.Enabled = false;
                    }
                }
                else
                {
                    lblTempPath.Text = LocalizationUtility.GetLocalizationString("LBL_SYS_STATE_LOCAL_ENC_BKP_PATH");
                    txtTempPathBkp.Text = String.Empty;
                    btnBrowsePath.Enabled = true;
                }

                // Same re-layout as GetSysDestpathDetails, since the label text may have changed
                // width.
                txtTempPathBkp.Left = lblTempPath.Right + 5;
                txtTempPathBkp.Width = btnBrowsePath.Left - txtTempPathBkp.Left - 5;
            }
            catch
            {
            }
        }
        #endregion

    }
}
