/*
 * Runs as a Windows service that works out an exe folder and a shared data folder, then starts a
 * set of backup-related workers, most of them on their own threads. Main hides any window and
 * handles --install and --uninstall when run interactively. Otherwise it takes a machine-wide
 * named mutex before handing an instance to ServiceBase.Run. OnStart stores ExePath and localPath
 * in static fields, and every Util, scheduler and worker built afterward takes these two values,
 * so they must be set before anything else. Settings in the shared ini, such as StopCDP,
 * StopUtilityBackup, REMOTEINSTALL and CPUTHROTTLE, decide which workers run. A 15-minute
 * trace-size check and a 3-hour heartbeat timer run alongside the workers, and OnStop notifies TCP
 * clients before closing the channel.
 */
using System;
using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Microsoft.Win32;
using IDComponent;
using IDComponent.Utility;
using IDComponent.AppResource;
using IDComponent.TCP;
using IDComponent.Impersonation;
using IDComponent.Scheduler;
using IDComponent.MFTEnumeration;
using IDComponent.Deduplication.Indexing;
using BrimeRel.RemoteManage;

namespace BrimeRel
{
    /// <summary>
    /// Service host whose worker-start methods all read the static ExePath, localPath and
    /// objScheduler fields, so those fields act as shared state between the service thread and
    /// every worker thread.
    /// </summary>
    class IDBgLauncher : ServiceBase
    {
        /// <summary>
        /// Set to "BrimeRel" in both Main and OnStart. Main uses it in the single-instance mutex
        /// name, and OnStart passes it to the backup, CDP, utility, thumb, auto-sync and rsync
        /// workers.
        /// </summary>
        private static string guid = string.Empty;
        /// <summary>
        /// Loaded from the "Id" resource in Main. It forms part of the process mutex name and of
        /// the per-profile job mutex names built in StartBackup, and it stays empty if Main did not
        /// set it.
        /// </summary>
        private static string APPLICATIONID = string.Empty;
        /// <summary>
        /// These three values come from resources in the constructor. IBCOMMON names the shared
        /// folder under localPath, IBWINIDRIVEINI is the ini file name, and ELMERAIDRIVE goes to
        /// every ReadUserProfile and WriteUserProfile call and is also the folder name under
        /// ProgramData.
        /// </summary>
        private string IBCOMMON = string.Empty;
        private string ELMERAIDRIVE = string.Empty;
        private string IBWINIDRIVEINI = string.Empty;

        /// <summary>
        /// Created in the constructor because GetExePath, and the event-log write in OnStart's
        /// catch, use it before or without OnStart's other setup.
        /// </summary>
        private ServiceUtil objSerUtil = null;
        /// <summary>
        /// Created in OnStart before StartCDPWatcherThread or StartCDPThread can run; both call
        /// through this instance.
        /// </summary>
        private CDPUtil objCdpUtil = null;
        /// <summary>
        /// Shared by the StartBackup loop and the CDP thread. StartBackup returns without looping
        /// if this is still null.
        /// </summary>
        private static SchBackup objScheduler = null;
        /// <summary>
        /// Folder of the running module, ending with a separator. It is null until OnStart sets it.
        /// </summary>
        private static string ExePath;
        /// <summary>
        /// Data folder from GetAppDataPath, which may be an empty string if that lookup failed. It
        /// is null until OnStart sets it.
        /// </summary>
        private static string localPath;
       
        /// <summary>
        /// Heartbeat timer that writes "Serv_on" every 3 hours. Holding it in a field keeps the
        /// timer referenced for the life of the service.
        /// </summary>
        private System.Threading.Timer timer_ServiceLog;
        /// <summary>
        /// Started in the constructor. It checks each profile's Tracefile.txt size every 15
        /// minutes.
        /// </summary>
        private System.Threading.Timer timer_TraceFileSizeMonitor;
        private static IDBgLauncher instance = null;
        /// <summary>
        /// Held for as long as ServiceBase.Run runs in Main, so a second process finds it taken and
        /// exits.
        /// </summary>
        private static Mutex mutex;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Private, so other code reaches the shared object through Instance.
        /// </summary>
        private IDBgLauncher()
        {
            // Resources must be loaded before any GetResource call below.
            ResourceDictionary.Resources.LoadResources(4);
            // InitializeComponent sets a default ServiceName, which the next line replaces with
            // the resource value.
            InitializeComponent();
            this.ServiceName = ResourceDictionary.Resources.GetResource("ServiceName");
            objSerUtil = new ServiceUtil();
            // Without this flag, the service control manager does not deliver session events to
            // OnSessionChange.
            this.CanHandleSessionChangeEvent = true;
            this.CanStop = true;
            this.CanShutdown = true;
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");

            System.Threading.AutoResetEvent autoEvent = new System.Threading.AutoResetEvent(false);
            // 900000 ms is 15 minutes, used both as the first delay and as the period.
            timer_TraceFileSizeMonitor = new System.Threading.Timer(new System.Threading.TimerCallback(timer_TraceFileSizeMonitor_Elapsed), autoEvent, 900000, 900000);
        }

        /// <summary>
        /// For each logged-in profile, deletes that profile's Tracefile.txt once it passes the size
        /// limit, unless KeepTrace is "1". Any exception ends the current pass silently, and the
        /// next pass runs 15 minutes later.
        /// </summary>
        private void timer_TraceFileSizeMonitor_Elapsed(Object state)
        {
            Util objUtil = new Util(localPath, ExePath);
            try
            {
                // The keys are profile names, and each one is a folder under localPath + IBCOMMON.
                Dictionary<String, string> loggedInUsers = objUtil.GetLoggedInProfileUsers();
                foreach (string profile in loggedInUsers.Keys)
                {
                    if (File.Exists(localPath + IBCOMMON + Path.DirectorySeparatorChar + profile + Path.DirectorySeparatorChar + "Tracefile.txt"))
                    {
                        FileInfo objfileInfo = new FileInfo(localPath + IBCOMMON + Path.DirectorySeparatorChar + profile + Path.DirectorySeparatorChar + "Tracefile.txt");
                        long size = objfileInfo.Length;
                        String IsKeepTrace = String.Empty;
                        // KeepTrace is read from the shared ini in the IBCOMMON folder, not from
                        // the profile's folder, so it gives the same answer for every profile.
                        objUtil.ReadUserProfile(localPath + IBCOMMON + Path.DirectorySeparatorChar, IBWINIDRIVEINI, ELMERAIDRIVE, "KeepTrace", ref IsKeepTrace);
                        // 5120000 bytes is 5000 KiB. For example, a 6,000,000-byte trace with
                        // KeepTrace empty or "0" is deleted, while the same file with KeepTrace
                        // "1" is kept.
                        if ((size > 5120000L) && (IsKeepTrace != "1"))
                        {
                            Util.DeleteFileEx(localPath + IBCOMMON + Path.DirectorySeparatorChar + profile + Path.DirectorySeparatorChar + "Tracefile.txt");
                        }
                    }
                }
            }
            catch (Exception)
            {
                // nothing to handle
            }
        }

        /// <summary>
        /// Callback for timer_ServiceLog. StateObj is the empty string passed when the timer was
        /// created.
        /// </summary>
        private void WriteServiceStatus(object StateObj)
        {
            try
            {
                Util objUtil = new Util(localPath, ExePath);
                objUtil.WriteServiceTrace("Serv_on");
            }
            catch
            {
                // do not handle exception
            }
        }

        /// <summary>
        /// Traces only logoff and logon. Every other reason, such as lock or remote connect, passes
        /// through without a trace.
        /// </summary>
        protected override void OnSessionChange(SessionChangeDescription changeDescription)
        {
            try
            {
                // The base handler runs first, so a later tracing failure cannot keep it from
                // running.
                base.OnSessionChange(changeDescription);
                Util objUtil = new Util(localPath, ExePath);
                if (changeDescription.Reason == SessionChangeReason.SessionLogoff)
                {
                    objUtil.WriteServiceTrace("Ses_logoff");
                }
                else if (changeDescription.Reason == SessionChangeReason.SessionLogon)
                {
                    objUtil.WriteServiceTrace("Ses_logoon");
                }
            }
            catch
            {
                // Do not handle exception
            }
        }

        /// <summary>
        /// Runs at system shutdown. OnStop is not called from here, so the TCP terminate messages
        /// are not sent on this path.
        /// </summary>
        protected override void OnShutdown()
        {
            try
            {
                base.OnShutdown();
                Util objUtil = new Util(localPath, ExePath);
                objUtil.WriteServiceTrace("Sys_shutdn");
            }
            catch
            {
                // Do not handle exception
            }
        }

        /// <summary>
        /// Thread entry point for starting the TCP channel. If Start throws, the error is traced
        /// and the service keeps running.
        /// </summary>
        private void CreateClient()
        {
                try
                {
                    TCPIP.Instance.Start();
                }
                catch (Exception e)
                {
                    new Util(localPath, ExePath).Write_Trace("Error in CreateClient->" + e.ToString());
                }
           
        }

        /// <summary>
        /// Returns ProgramData\&lt;ELMERAIDRIVE&gt;\ on Vista and later (major version above 5).
        /// On XP and earlier it returns the exe folder. Any failure yields "", and every data path
        /// is then built relative to the current directory.
        /// </summary>
        private string GetAppDataPath()
        {
            string exeLocalPath = "";
            try
            {
                if (Environment.OSVersion.Version.Major > 5)
                {
                    // For example, with ELMERAIDRIVE "X" on a default install this gives
                    // C:\ProgramData\X\, which already ends with a separator.
                    exeLocalPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + ELMERAIDRIVE + Path.DirectorySeparatorChar;
                }
                else
                {
                    exeLocalPath = GetExePath();
                }
                return exeLocalPath;
            }
            catch
            {
                return "";
            }
        }

        private string GetExePath()
        {
            string IBExePath = string.Empty;
            try
            {
                // Everything after the last separator of this path is dropped below.
                string exePath = objSerUtil.GetWindowModuleFileName();
                // Greater than 0, not greater than or equal to 0, so a path whose only separator
                // is at index 0 is treated as having no folder. IBExePath then stays empty and
                // becomes just the separator.
                if(exePath.LastIndexOf(Path.DirectorySeparatorChar) > 0)
                {
                    // For example, "C:\App\svc.exe" gives "C:\App", and the next step appends the
                    // separator to make "C:\App\".
                    IBExePath = exePath.Substring(0, exePath.LastIndexOf(Path.DirectorySeparatorChar));
                }
                if (!IBExePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    IBExePath += Path.DirectorySeparatorChar.ToString();
                }
            }
            catch (Exception)
            {
                //IGNORE ERROR AND PROCEED FURTHER
            }
            // If an exception occurs, whatever was built so far is returned, which may be an empty
            // string.
            return IBExePath;
        }

        /// <summary>
        /// Start order matters: paths first, then the objects workers share, then the workers
        /// themselves. Any exception in the outer block goes to the event log and skips every later
        /// step.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            try
            {
                // StartBackup only runs its loop when guid matches "brimerel" ignoring case.
                // Changing this value silently turns scheduled backups off.
                guid = "BrimeRel";
                // ExePath is set first because GetAppDataPath falls back to the exe folder on XP
                // and earlier.
                ExePath = GetExePath();
                localPath = GetAppDataPath();
                Util objUtil = new Util(localPath, ExePath);
                // Stores localPath in the exe folder twice, once as UTF-16 (Encoding.Unicode) in
                // IBLocalAppPath.txt and once as ASCII in IBLocalService.txt.
                objUtil.File_WriteAppend(ExePath, "IBLocalAppPath.txt", localPath, false, false, 0, System.Text.Encoding.Unicode);
                objUtil.File_WriteAppend(ExePath, "IBLocalService.txt", localPath, false, false, 0, System.Text.Encoding.ASCII);
                // Both objects must exist before the backup and CDP threads start, since those
                // threads read these fields.
                objScheduler = new SchBackup(localPath, ExePath);
                objCdpUtil = new CDPUtil(localPath, ExePath);
                // The TCP channel starts on its own thread, so OnStart does not wait on it.
                // CreateClient traces any failure.
                var connectionThread = new Thread(CreateClient);
                connectionThread.Start();
                // Failures in tracing, the CDP refresh or the heartbeat timer are swallowed here
                // so that the workers below still start.
                try
                {
                    objUtil.WriteServiceTrace("Ser_started");
                    objUtil.Write_Trace("On Service Start calling RefreshCDPDictionary");
                    // The CDP dictionary is refreshed before the CDP watcher below reads it.
                    IDComponent.Utility.CDP.CDPBkpsetUtil.Instance.RefreshCDPDictionary();
                    System.Threading.TimerCallback timerDelegate = new System.Threading.TimerCallback(WriteServiceStatus);
                    // 10800000 ms is 3 hours, used both as the first delay and as the period.
                    timer_ServiceLog = new System.Threading.Timer(timerDelegate, string.Empty, 10800000, 10800000);
                }
                catch
                {
                    //Ignore exception and do not log it
                }

                // The STOPEXE run starts before any worker thread. Process.Start does not wait, so
                // the workers may start while it is still running.
                StartKillSystemProcess();
                // Enumeration, last-index saving and selection verification each run on a
                // foreground thread.
                Thread enumerationThread = new Thread(StartEnumeration);
                enumerationThread.Start();
                Thread lastIndexThread = new Thread(GetLastIndexAndSave);
                lastIndexThread.Start();
                Thread verifySelectionThread = new Thread(VerifySelectionForAllUsersThreadProc);
                verifySelectionThread.Start();
                StartBackUpThread(guid);
                // Runs on this thread, so OnStart does not continue until StartVSS returns.
                StartOpenFileBackupThread();

                String stopCDP = string.Empty;
                // StopCDP is read from the shared ini under localPath's IBCOMMON folder. A value
                // of "1" turns off the watcher, the settings listener and the CDP thread together.
                objUtil.ReadUserProfile(localPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StopCDP", ref stopCDP);
                if (stopCDP != "1")
                {
                    StartCDPWatcherThread();
                    // The listener is added only when CDP is on, so LOAD_USERSETTINGS messages are
                    // ignored while StopCDP is "1".
                    TCPIP.Instance.MessageReceived += CDPSettingsReceived;
                    // On a dedup server the watcher still runs, but the CDP backup thread does not
                    // start.
                    if (!UtilDedup.Instance.IsDedupServer)
                    {
                        StartCDPThread(guid, objScheduler);
                    }
                }
                else
                {
                    objUtil.Write_Trace("CDP stopped.");
                }

                String stopUtilityBackup = string.Empty;
                objUtil.ReadUserProfile(localPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StopUtilityBackup", ref stopUtilityBackup);
                // A value of "1" for StopUtilityBackup skips the utility, thumb and auto-sync
                // threads together.
                if (stopUtilityBackup != "1")
                {
                    StartUtiltiyBackupThread(guid);
                    StartThumbBackupThread(guid);
                    StartAutoSyncThread(guid); 
                }
                else
                {
                    objUtil.Write_Trace("UtilityBackup stopped.");
                }

                StartAdvanceBackupMonitorThread();
                StartWebManagement();
                // LaunchExes runs on its own thread, so waiting on user-session launches does not
                // hold up the rest of OnStart.
                new Thread(LaunchExes).Start();

                try
                {
                    // The policy is written only when no value exists. An existing value, whatever
                    // it is, is left unchanged.
                    object value_powershell = Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", "SOFTWARE\\Microsoft\\PowerShell\\1\\ShellIds\\Microsoft.PowerShell", "ExecutionPolicy");
                    if (value_powershell == null)
                    {
                        Util.WriteIntoRegistry("HKEY_LOCAL_MACHINE", "SOFTWARE\\Microsoft\\PowerShell\\1\\ShellIds\\Microsoft.PowerShell", "ExecutionPolicy", "RemoteSigned", "string");
                    }
                }
                catch
                {

                }
                
                // StartRsyncLDB runs on this thread before the CPU throttle step.
                StartRsyncLDBRecreation(guid);

                // Windows 8 and later (6.2 and up): the full version is compared.
                if (Environment.OSVersion.Version >= new Version(6, 2))
                {
                    string cpuThrottledValue = "";
                    // CPUTHROTTLE is read from the shared ini.
                    objUtil.ReadUserProfile(localPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CPUTHROTTLE", ref cpuThrottledValue);
                    if (!String.IsNullOrEmpty(cpuThrottledValue))
                    {
                        // The value must parse as an integer. A non-numeric value throws, and the
                        // exception goes to the event log through the outer catch.
                        ThrottleCPUUsage.ThrottleProcessCPU(Convert.ToInt32(cpuThrottledValue), "");
                    }
                    else
                    {
                        // When the setting is absent, "100" is stored, so the next start takes the
                        // branch above.
                        objUtil.WriteUserProfile(localPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CPUTHROTTLE", "100");
                    }
                }

            }
            catch (Exception e)
            {
                // The event log is used here instead of the trace, so start failures are recorded
                // even if the data path is unusable.
                objSerUtil.WriteEntryToEventLog(e.ToString());
            }
        }

        /// <summary>
        /// Enumeration runs for all backup sets only when the server operations manager instance
        /// exists; otherwise the thread ends at once.
        /// </summary>
        private void StartEnumeration()
        {
            Util objUtil = new Util(localPath, ExePath);
            try
            {
                if (IDComponent.TCP.ServerOperationsManager.Instance != null)
                {
                    objUtil.StartEnumerationForAllBkpSets();
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// For each logged-in profile whose user has a server device id, runs the last-index
        /// command, reads its result file, and saves whichever of the two values is non-empty. One
        /// exception ends the whole pass, including any profiles not yet handled.
        /// </summary>
        private void GetLastIndexAndSave()
        {
            Util objUtil = new Util(localPath, ExePath);
            try
            {
                LastIndexFinder objLastIndexFinder = new LastIndexFinder();
                Dictionary<string, string> loggedInUsers = objUtil.GetLoggedInProfileUsers();
                // Key is the profile name and Value is the user name, the same pairing that
                // VerifySelectionForAllUsersThreadProc uses.
                foreach (KeyValuePair<string, string> profile in loggedInUsers)
                {
                    string serverDeviceId = objUtil.GetDeviceId(profile.Value, false);
                    if (!string.IsNullOrEmpty(serverDeviceId))
                    {
                        // objUtil is replaced with a profile-scoped Util, so the catch below
                        // traces through the last profile reached.
                        objUtil = new Util(localPath, ExePath, profile.Key);
                        objLastIndexFinder.ExecuteLastIndexCommand(profile.Value, profile.Key);
                        string lastFileIndexNumber = string.Empty;
                        string serverDBFileRecreationTime = string.Empty;
                        // The result file is found under the app data path, then the profile
                        // folder, then the finder's FilePath.
                        objLastIndexFinder.GetLastIndexNumber(IDComponent.Utility.Util.GetAppDataPath() + profile.Key + Path.DirectorySeparatorChar + objLastIndexFinder.FilePath, ref lastFileIndexNumber, ref serverDBFileRecreationTime);
                        if (!string.IsNullOrEmpty(lastFileIndexNumber))
                        {
                            objUtil.WriteUserServerProfile(BriveDorKeys.FileIndexNumber, lastFileIndexNumber, profile.Value);
                        }
                        if (!string.IsNullOrEmpty(serverDBFileRecreationTime))
                        {
                            objUtil.WriteUserServerProfile(BriveDorKeys.LastServerDBFileCreationTime, serverDBFileRecreationTime, profile.Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Verifies the default backup set selection only for users that are dedup-server users;
        /// other profiles are skipped.
        /// </summary>
        private void VerifySelectionForAllUsersThreadProc()
        {
            Util objUtil = new Util(localPath, ExePath);
            try
            {
                Dictionary<string, string> loggedInUsers = objUtil.GetLoggedInProfileUsers();
                BackupSetVerifier objVerifySelection = BackupSetVerifier.Instance;
                foreach (KeyValuePair<string, string> profile in loggedInUsers)
                {
                    if (UtilDedup.Instance.IsDedupServerUser(profile.Value))
                    {
                        IDComponent.MFTEnumeration.EnumReqeuestData reqeuestData = new IDComponent.MFTEnumeration.EnumReqeuestData();
                        reqeuestData.UserName = profile.Value;
                        reqeuestData.ProfileName = profile.Key;
                        // For example, profile "P1" gives the backup set name "Default
                        // BackupSet_P1".
                        reqeuestData.BackupSetName = @"Default BackupSet_" + profile.Key;
                        objVerifySelection.VerifySelection(reqeuestData, false);
                    }
                }

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Runs only when REMOTEINSTALL is "1". In that case it launches the tray exe with
        /// "mininstall", and the main UI, in user sessions.
        /// </summary>
        private void LaunchExes()
        {
            Util objUtil = new Util(localPath, ExePath);
            try
            {
                //check remote install
                string remoteinstall = string.Empty;
                // Both exe names are joined to the folder of the executing assembly, not to
                // ExePath.
                string trayexe = ResourceDictionary.Resources.GetResource("StrTrayExeName");
                string mainuiexe = ResourceDictionary.Resources.GetResource("GUI_EXE_NAME");
                objUtil.ReadUserProfile(localPath + IBCOMMON, IBWINIDRIVEINI, ELMERAIDRIVE, "REMOTEINSTALL", ref remoteinstall);
                if (remoteinstall == "1")
                {
                    String singleProfile = string.Empty;
                    // The flag is reset to "0" before any launch, so the next service start does
                    // not repeat the remote-install launches even if a launch below fails.
                    objUtil.WriteUserProfile(localPath + IBCOMMON, IBWINIDRIVEINI, ELMERAIDRIVE, "REMOTEINSTALL", "0");
                    objUtil.WriteUserProfile(localPath + IBCOMMON + Path.DirectorySeparatorChar, IBWINIDRIVEINI, ELMERAIDRIVE, "INSTALLEDDATE", objUtil.FormatDate());
                    objUtil.Write_Trace("[DATEPATH] : " + localPath + IBCOMMON + Path.DirectorySeparatorChar + IBWINIDRIVEINI);
                    objUtil.ReadUserProfile(localPath + IBCOMMON, IBWINIDRIVEINI, ELMERAIDRIVE, "SingleProfile", ref singleProfile);
                    string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                    // A SingleProfile value sends both the tray and the main UI to that one
                    // profile. Otherwise the tray goes to every explorer owner, and the main UI
                    // goes to the profiles listed in LAUNCHPROFILES.
                    if (!string.IsNullOrEmpty(singleProfile))
                    {
                        ImpersonationUtil.LaunchAsUser(singleProfile, path + Path.DirectorySeparatorChar + trayexe + " mininstall");
                        ImpersonationUtil.LaunchAsUser(singleProfile, path + Path.DirectorySeparatorChar + mainuiexe);
                    }
                    else
                    {
                        System.Diagnostics.Process.GetProcessesByName("explorer").ToList().ForEach(proc =>
                        {
                            objUtil.Write_Trace("UserName install:" + proc.WindowsIdentity().Name.Substring(proc.WindowsIdentity().Name.LastIndexOf(@"\") + 1));
                            ImpersonationUtil.LaunchAsUser(proc.WindowsIdentity().Name.Substring(proc.WindowsIdentity().Name.LastIndexOf(@"\") + 1), path + Path.DirectorySeparatorChar + trayexe + " mininstall");
                        });
                        string launchprofiles = string.Empty;
                        objUtil.ReadUserProfile(localPath + IBCOMMON, IBWINIDRIVEINI, ELMERAIDRIVE, "LAUNCHPROFILES", ref launchprofiles);
                        // Empty entries are dropped, so "a,,b," launches the main UI for "a" and
                        // "b" only.
                        if (!string.IsNullOrEmpty(launchprofiles))
                        {
                            (launchprofiles.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries)).ToList().ForEach(profile => ImpersonationUtil.LaunchAsUser(profile, path + Path.DirectorySeparatorChar + mainuiexe));
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("LaunchExes: " + ex.ToString());
            }

        }

        /// <summary>
        /// The UUID is set before the web management thread starts. If SetUUID throws, the thread
        /// is not started and the error is traced.
        /// </summary>
        private void StartWebManagement()
        {
            Util objUtil = new Util(localPath, ExePath);
            try
            {                
                objUtil.SetUUID();
                Thread webManageThread = new Thread(CloudManagement.Instance.StartWebManagement);
                webManageThread.Start();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        void connectedchannel_DataReceived(RemoteManagement.RemoteManageUtil.WebManageDataDetails datadetails)
        {
        }

        /// <summary>
        /// Wraps KillAllSysProcess so that OnStart never fails at this step.
        /// </summary>
        private void StartKillSystemProcess()
        {
            try
            {               
                KillAllSysProcess();
            }
            catch
            {
                //Ignore Exception
            }
        }

        /// <summary>
        /// Runs STOPEXE from the exe folder with the arguments "&lt;ELMERAIDRIVE&gt; 1". Output is
        /// redirected but never read. A missing exe is ignored.
        /// </summary>
        private void KillAllSysProcess()
        {
            try
            {
                ProcessStartInfo si = new ProcessStartInfo
                {
                    FileName = ExePath + ResourceDictionary.Resources.GetResource("STOPEXE"),
                    Arguments = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE") + " 1",
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    RedirectStandardOutput = true,
                };
                Process.Start(si);
            }
            catch
            {
                //Ignore Exception
            }
        }

        /// <summary>
        /// Tells connected clients the service terminated and asks them to show the main app
        /// minimized, stops the TCP channel, then traces the stop. TCP failures are traced and do
        /// not block the stop.
        /// </summary>
        protected override void OnStop()
        {
            // The Util is built before the try, so the catch can trace through it.
            Util objUtil = new Util(localPath, ExePath);
            try
            {
                // Both messages are sent before Stop, because they go out over the channel that
                // Stop closes.
                TCPIP.Instance.SendMessage(new TCPCommand(Commands.CMD_IDS_TERMINATE, "Stopped"));
                TCPIP.Instance.SendMessage(new TCPCommand(Commands.CMD_LAUNCH_GUI, "MainAppMin"));
                TCPIP.Instance.Stop();
                objUtil.WriteServiceTrace("Ser_stopped");
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Creates the object on first access and returns the same object after that.
        /// </summary>
        public static IDBgLauncher Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new IDBgLauncher();
                }
                return instance;
            }
        }

        /// <summary>
        /// The scheduled backup loop runs on a background thread, so it does not keep the process
        /// alive.
        /// </summary>
        public void StartBackUpThread(string guid)
        {
            Util objUtil = new Util(localPath, ExePath);
            try
            {
                Thread backupThread = new Thread(() => StartBackup(guid)) { IsBackground = true };
                backupThread.Start();
                objUtil.Write_Trace("Schbackup started->");
            }

            catch (Exception e)
            {
                objUtil.Write_Trace("Error in StartBackUpThread->" + e.ToString());
            }
        }

        /// <summary>
        /// Auto cleanup runs on a background thread that receives the same guid as the other
        /// workers.
        /// </summary>
        public void StartAutoSyncThread(string guid)
        {
            try
            {
                Thread autoSyncCacheThread = new Thread(() => StartAutoCleanup(guid)) { IsBackground = true };
                autoSyncCacheThread.Start();
            }
            catch (Exception e)
            {
                Util objUtil = new Util(localPath, ExePath);
                objUtil.Write_Trace("Error in StartAutoSyncThread->" + e.ToString());
            }
        }

        /// <summary>
        /// Unlike the workers marked IsBackground, this thread is a foreground thread.
        /// </summary>
        public void StartLDBMergeThread(string guid)
        {
            try
            {
                Thread LDBMergeThread = new Thread(() => StartLDBMerge(guid));
                LDBMergeThread.Start();
            }
            catch (Exception e)
            {
                Util objUtil = new Util(localPath, ExePath);
                objUtil.Write_Trace("Error in StartLDBMergeThread->" + e.ToString());
            }
        }

        /// <summary>
        /// Thread body. It builds a new AutoSync from the current paths and traces any exception
        /// that escapes it.
        /// </summary>
        public void StartAutoCleanup(string guid)
        {
            try
            {
                AutoSync objAutoSync = new AutoSync(localPath, ExePath);
                objAutoSync.StartAutoCleanup(guid);
            }
            catch (Exception e)
            {
                Util objUtil = new Util(localPath, ExePath);
                objUtil.Write_Trace("Error in StartAutoCleanup->" + e.ToString());
            }
        }

        /// <summary>
        /// Thread body. It builds a new MonitorLDB from the current paths and traces any exception
        /// that escapes it.
        /// </summary>
        public void StartLDBMerge(string guid)
        {
            try
            {
                MonitorLDB objLDBMerge = new MonitorLDB(localPath, ExePath);
                objLDBMerge.MonitorForLDBMerge(guid);
            }
            catch (Exception e)
            {
                Util objUtil = new Util(localPath, ExePath);
                objUtil.Write_Trace("Error in StartLDBMerge->" + e.ToString());
            }
        }

        /// <summary>
        /// Polls every 50 seconds, forever, and runs the scheduled backup for each profile. An
        /// exception in one pass is traced and polling continues with the next pass.
        /// </summary>
        private void StartBackup(string guid)
        {
            StringBuilder _appLock = new StringBuilder(1024);
            Util objUtil = new Util(localPath, ExePath);

            string SystemDrive = string.Empty;
            SystemDrive = "D51B6028384E4a4aB430616957BAFE5B";
            // Prefix for per-profile job mutex names. Each profile's name is appended, so profile
            // "P1" is checked as this prefix followed by "P1".
            string Created_JobRunningMutex = "Global\\" + SystemDrive + APPLICATIONID + "_";
            try
            {

                _appLock.Append(ResourceDictionary.Resources.GetResource("BackgroundExe"));

                // Null only when OnStart has not yet created the scheduler; the thread then ends
                // without polling.
                if (objScheduler == null)
                {
                    return;
                }

                // Declared outside the loop, so a pass whose BackupsetName is empty keeps the type
                // found in an earlier pass.
                BackupSetType? backupsetType = null;

                while (true)
                {
                    // Sleeps first, so the first pass comes about 50 seconds after the thread
                    // starts.
                    Thread.Sleep(50000);

                    try
                    {
                    // Any other guid leaves the loop sleeping and polling without ever running a
                    // backup.
                    if (guid.ToLowerInvariant() == "brimerel")
                    {
                        List<string> allProfiles = new List<string>();
                        objUtil.ReadProfileNames(ref allProfiles);
                        GlobalType.Scheduledval Scheduledval = new GlobalType.Scheduledval();
                        int isBackupOnLogin = 0;
                        // Fills the schedule and the backup-on-login flag that the steps below
                        // use.
                        objScheduler.LoadSchData(ref Scheduledval, false, false, false, ref isBackupOnLogin);
                        if (!String.IsNullOrEmpty(Scheduledval.BackupsetName))//for default backupset
                        {
                            backupsetType = objUtil.GetBackupsetType(Scheduledval.BackupsetName, Scheduledval.username);
                        }
                        // The schedule timer is created again on every pass, after the schedule
                        // data is loaded.
                        objScheduler.CreateTimerObject();//create backup schedule timer

                        if (allProfiles.Count > 0)
                        {
                            // A flag of 2 sends "0" and a flag of 3 sends "1". Any other value
                            // sends nothing.
                            if (isBackupOnLogin == 2)
                            {
                                TCPIP.Instance.SendMessage(new TCPCommand(Commands.CMD_BACKUP_ONLOGIN, "0") { IsProfileSpecific = false });
                            }
                            else if (isBackupOnLogin == 3)
                            {
                                TCPIP.Instance.SendMessage(new TCPCommand(Commands.CMD_BACKUP_ONLOGIN, "1") { IsProfileSpecific = false });
                            }

                            foreach (String profileName in allProfiles)
                            {
                                // VSS and Exchange sets run on every pass for every profile,
                                // whether or not a job mutex is held.
                                if (backupsetType == BackupSetType.VSS || backupsetType == BackupSetType.MSExchangeServerBackupSet)
                                {
                                    objUtil.Write_Trace("[Schedule Backup]: " + Scheduledval.BackupsetName + " backupset picked by service.");
                                    objScheduler.ExecuteSchBackup("Service", profileName, "backup", 100, false);
                                    continue;
                                }

                                // When the profile's job mutex is held, the backup still runs only
                                // for ManualBackup, LocalBackup, or PORTABLE with a drive type
                                // other than Scheduler. For example, PORTABLE with a Scheduler
                                // drive is skipped, and LocalBackup goes on to run.
                                if (objUtil.IsBackGroundRunning(Created_JobRunningMutex + profileName))
                                {
                                    // With no backup set name there is no type to check, so a
                                    // profile whose job is running is skipped.
                                    if (String.IsNullOrEmpty(Scheduledval.BackupsetName))
                                    {
                                        continue;
                                    }
                                    if (backupsetType != BackupSetType.ManualBackup
                                        && (backupsetType != BackupSetType.PORTABLE || objUtil.PortableDriveType == DriveConnectionType.Scheduler)
                                        && backupsetType != BackupSetType.LocalBackup)
                                    {
                                        continue;
                                    }
                                }
                                objScheduler.ExecuteSchBackup("Service", profileName, "backup", 100, false);
                            }
                        }
                        else
                        {
                            // When no profile names were read, the profile names are written
                            // instead and no backup runs this pass.
                            objUtil.WriteProfileNames();
                        }
                    }
                    }
                    catch (Exception ex)
                    {
                        // Catching here keeps the loop alive after a failed pass.
                        objUtil.Write_Trace("Error in StartBackup->" + ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only through failures before the loop, such as the resource lookup.
                objUtil.Write_Trace("Error in StartBackup->" + ex.ToString());
            }
        }

        /// <summary>
        /// Called from OnStart and again from CDPSettingsReceived. The CDP timer is initialized
        /// before the watcher starts each time.
        /// </summary>
        private void StartCDPWatcherThread()
        {
            try
            {
                objCdpUtil.InitializeCDPTimer();
                objCdpUtil.StartCDPWatcher();
            }
            catch (Exception e)
            {
                Util objUtil = new Util(localPath, ExePath);
                objUtil.Write_Trace("Error in StartCDPWatcherThread->" + e.ToString());
            }
        }

        /// <summary>
        /// The client saved its settings (LOAD_USERSETTINGS): the CDP list, watchers and frequency
        /// are read again, as at start, so the Settings switch takes effect.
        /// </summary>
        private void CDPSettingsReceived(object sender, TCPMessage message)
        {
            // Messages that are not a TCPCommand, or that carry another command, are ignored.
            TCPCommand command = message as TCPCommand;
            if (command != null && command.Command == Commands.LOAD_USERSETTINGS)
            {
                // The refresh runs on a new thread so the TCP message handler returns at once. The
                // dictionary is refreshed before the watcher restarts so the watcher reads the new
                // list.
                new Thread(() =>
                {
                    IDComponent.Utility.CDP.CDPBkpsetUtil.Instance.RefreshCDPDictionary();
                    StartCDPWatcherThread();
                }).Start();
            }
        }

        private void StartCDPThread(string sGuid, SchBackup objSch)
        {
            try
            {
                // Background thread that shares the static scheduler with the scheduled backup
                // loop.
                Thread cdpThread = new Thread(() => objCdpUtil.StartCDPBackup(sGuid, objSch)) { IsBackground = true };
                cdpThread.Start();
            }
            catch (Exception e)
            {
                Util objUtil = new Util(localPath, ExePath);
                objUtil.Write_Trace("Error in StartCDPThread->" + e.ToString());
            }
        }

        private void StartUtiltiyBackupThread(string sGuid)
        {
            try
            {
                // The utility and thumb backups each create their own UtilityLogThumbBackup
                // instance.
                var objThumbLogBkp = new UtilityLogThumbBackup(localPath, ExePath);
                Thread TUtiltiyThread = new Thread(() => objThumbLogBkp.StartUtilityBackup(sGuid)) { IsBackground = true };
                TUtiltiyThread.Start();
            }
            catch (Exception e)
            {
                Util objUtil = new Util(localPath, ExePath);
                objUtil.Write_Trace("Error in StartUtiltiyBackupThread->" + e.ToString());
            }
        }

        private void StartOpenFileBackupThread()
        {
            try
            {
                // Runs on the caller's thread, not on a new one.
                OpenFile objSnap = new OpenFile(localPath, ExePath);
                objSnap.StartVSS();
            }
            catch (Exception e)
            {
                Util objUtil = new Util(localPath, ExePath);
                objUtil.Write_Trace("Error in StartOpenFileBackupThread->" + e.ToString());
            }
        }

        private void StartAdvanceBackupMonitorThread()
        {
            try
            {
                // Runs on the caller's thread, so OnStart waits for StartMonitorAdv to return.
                AdvMonitor objMonitorAdv = new AdvMonitor(localPath, ExePath);
                objMonitorAdv.StartMonitorAdv();
            }
            catch (Exception e)
            {
                Util objUtil = new Util(localPath, ExePath);
                objUtil.Write_Trace("Error in StartOpenFileBackupThread->" + e.ToString());
            }
        }

        private void StartThumbBackupThread(string guid)
        {
            Util objUtil = new Util(localPath, ExePath);
            try
            {
                var objThumbLogBkp = new UtilityLogThumbBackup(localPath, ExePath);
                Thread tThumbThread = new Thread(() => objThumbLogBkp.StartThumbBackup(guid)) { IsBackground = true };
                tThumbThread.Start();
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in StartThumbBackupThread. Reason: " + exp.Message);
            }
        }

        private void StartRsyncLDBRecreation(string sGuid)
        {
            try
            {
                // The rsync LDB object receives the guid along with the two paths.
                RsyncLDB objRsyncLDB = new RsyncLDB(sGuid, localPath, ExePath);
                objRsyncLDB.StartRsyncLDB();
            }
            catch (Exception e)
            {
                Util objUtil = new Util(localPath, ExePath);
                objUtil.Write_Trace("Error in StartRsyncLDBRecreation->" + e.ToString());
            }
        }

        private void StartVSSAPIThread()
        {
            try
            {
                // Foreground thread whose body traces its own exceptions.
                Thread VSSThread = new Thread(() => VSSAPIThread());
                VSSThread.Start();
            }
            catch (Exception e)
            {
                Util objUtil = new Util(localPath, ExePath);
                objUtil.Write_Trace("Error in StartVSSAPIThread->" + e.ToString());
            }
        }

        private void VSSAPIThread()
        {
            Util objUtil = new Util(localPath, ExePath);
            try
            {
                VSSAPISnapshot objVssApi = new VSSAPISnapshot(localPath, ExePath);
                objVssApi.StartVSSFromAPI();
            }
            catch (Exception e)
            {
                objUtil.Write_Trace("Error in VSSAPIThread->" + e.ToString());
            }
        }

        /// <summary>
        /// Entry point. It hides the window, handles install switches, and otherwise runs the
        /// service under a single-instance mutex. Any exception from these steps is swallowed.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                // Registered first, so exceptions from later steps and from any thread are traced.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                IntPtr ptr = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
                if (ptr != IntPtr.Zero)
                {
                    // nCmdShow 0 is SW_HIDE, which hides the window.
                    ShowWindow(ptr, 0);
                }
                if (Environment.UserInteractive)
                {
                    if (args != null && args.Length > 0)
                    {
                        // The arguments are joined with no separator, so {"--install"} and {"--",
                        // "install"} both match "--install".
                        switch (string.Concat(args))
                        {
                            case "--install":
                                ManagedInstallerClass.InstallHelper(new[] { Assembly.GetExecutingAssembly().Location });
                                break;
                            case "--uninstall":
                                ManagedInstallerClass.InstallHelper(new[] { "/u", Assembly.GetExecutingAssembly().Location });
                                break;
                        }
                        // Interactive runs with arguments never reach ServiceBase.Run, even when
                        // no case matches.
                        return;
                    }
                }

                // guid and the Id resource must be ready before the mutex name is built.
                guid = "BrimeRel";
                ResourceDictionary.Resources.LoadResources(4);
                APPLICATIONID = ResourceDictionary.Resources.GetResource("Id");

                // The "Global\" prefix makes the name machine-wide. The using block disposes the
                // mutex after Run returns.
                using (mutex = new Mutex(false, "Global\\" + guid + APPLICATIONID))
                {
                    // limited to a single instance across all sessions
                    if (!mutex.WaitOne(0, false))
                    {
                        return;
                    }

                    GC.Collect();
                    // Blocks until the service stops.
                    ServiceBase.Run(new IDBgLauncher());
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds the Util from the static paths as they are at the time the exception occurs.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Util objUtil = new Util(localPath, ExePath);
            objUtil.Write_Trace("Service Unhandled exception->" + e.ExceptionObject.ToString() + e.ToString());
        }       

        /// <summary>
        /// Standard dispose pattern: the component container is disposed only for an explicit
        /// Dispose, and the base class is always called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the default ServiceName, which the constructor then replaces with the resource
        /// value.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "BriveDorBgLauncher";
        }

        /// <summary>
        /// Win32 ShowWindow, used in Main to hide the process window.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

    }

    class Program
    {
        static void Main1(string[] args)
        {
        }
    }



}
