using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using IDComponent.BackupRestore;
using IDComponent.Utility;
using Newtonsoft.Json;

namespace IDComponent.TCP
{
    /// <summary>
    /// Runs in the service the jobs that the programs ask for with an
    /// <see cref="ApplicationCommand"/>, and tells every client how they went: progress as
    /// <see cref="ProgressResponse"/>, the end as <see cref="BackupRestoreResult"/>.
    /// </summary>
    /// <remarks>
    /// StartBackup, StartRestore and ShowProcess carry a <see cref="GlobalType.StructParams"/> as
    /// JSON (what <see cref="CommandBuilder"/> writes); the job runs through the transfer engine
    /// (<see cref="EVSOperations"/>), each record it streams goes out as progress "1::record"
    /// (online backup), "5::record" (local backup) or "2::record" (restore).
    /// RUNJOB, RestartLocalBackup and REMOTE_STOP_BACKUP_OR_RESTORE carry
    /// &lt;item username="..." optype="backup|restore"/&gt;: the running job of that user is told
    /// to stop ("3" in its terminate file) and runs again once it has ended.
    /// BackupSubprocess and AppBringToFront carry a disk image job: lines operation (DiskBackup,
    /// DiskRestore, DiskRestoreHDD), quoted program, arguments, then the operation's own fields;
    /// the program runs and its exit code gives the result (OpType DiskImage, RESTORE or
    /// RESTORE_HDD).
    /// </remarks>
    public class ServerOperationsManager
    {
        private static readonly ServerOperationsManager instance = new ServerOperationsManager();

        private readonly object m_Lock = new object();
        private readonly Dictionary<string, string> m_MPCNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, RunningJob> m_Running = new Dictionary<string, RunningJob>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The service's one manager.</summary>
        public static ServerOperationsManager Instance
        {
            get { return instance; }
        }

        /// <summary>Keeps the computer's new name for the jobs of a profile.</summary>
        public void UpdateMPCName(string profileName, string mpcName)
        {
            lock (m_Lock)
            {
                m_MPCNames[profileName ?? string.Empty] = mpcName;
            }
        }

        /// <summary>
        /// Runs a disk image backup: lines "DiskBackup", quoted program, arguments, source drive,
        /// image folder, space needed. True when the program ended with 0.
        /// </summary>
        public bool StartDiskImageBackup(string command, string userName, string profileName)
        {
            return RunDiskImageJob(command, userName, profileName, OpType.DiskImage);
        }

        /// <summary>Runs one job; called on a worker thread.</summary>
        internal void Process(string profileName, ApplicationCommand command)
        {
            try
            {
                switch (command.Command)
                {
                    case ApplicationCommands.StartBackup:
                    case ApplicationCommands.StartRestore:
                    case ApplicationCommands.ShowProcess:
                        RunJob(profileName, command.ApplicationName, JsonConvert.DeserializeObject<GlobalType.StructParams>(command.Contents));
                        break;
                    case ApplicationCommands.RUNJOB:
                    case ApplicationCommands.RestartLocalBackup:
                    case ApplicationCommands.REMOTE_STOP_BACKUP_OR_RESTORE:
                        Restart(command.Contents);
                        break;
                    case ApplicationCommands.BackupSubprocess:
                    case ApplicationCommands.AppBringToFront:
                        RunDiskImageJob(command.Contents, command.UserName, profileName, DiskImageOpType(command.Contents));
                        break;
                    default:
                        TCPServer.WriteLog("No job for " + command.Command + Environment.NewLine);
                        break;
                }
            }
            catch (Exception ex)
            {
                TCPServer.WriteLog("Job " + command.Command + " failed: " + ex + Environment.NewLine);
            }
        }

        /// <summary>Runs a backup or a restore through the engine, again while a restart is asked for.</summary>
        private void RunJob(string profileName, string clientID, GlobalType.StructParams job)
        {
            bool isRestore = string.Equals(job.sOpType, "Restore", StringComparison.OrdinalIgnoreCase);
            string key = JobKey(job.sUsername, isRestore);
            RunningJob running = new RunningJob { TerminateFile = TerminateFile(job, isRestore) };
            lock (m_Lock)
            {
                if (m_Running.ContainsKey(key))
                {
                    SendResult(job, profileName, false, "BKP_UNDERWAY");
                    return;
                }
                m_Running[key] = running;
            }
            try
            {
                do
                {
                    running.Restart = false;
                    string errors = string.Empty;
                    bool result = RunEngine(profileName, clientID, job, isRestore, running.TerminateFile, ref errors);
                    if (!running.Restart)
                    {
                        SendResult(job, profileName, result, errors);
                    }
                }
                while (running.Restart);
            }
            finally
            {
                lock (m_Lock)
                {
                    m_Running.Remove(key);
                }
            }
        }

        private bool RunEngine(string profileName, string clientID, GlobalType.StructParams job, bool isRestore, string terminateFile, ref string errors)
        {
            string appPath = string.IsNullOrEmpty(job.sAppDataPath) ? Util.GetLocalPath() : job.sAppDataPath;
            string operation = isRestore ? "Restore" : "Backup";
            string localTemp = string.IsNullOrEmpty(job.sCLUTempPath) ? Util.CurrentUser(appPath) + "\\IDTEMP" : job.sCLUTempPath;
            string deviceName = job.DeviceName;
            lock (m_Lock)
            {
                if (m_MPCNames.ContainsKey(profileName ?? string.Empty))
                {
                    deviceName = m_MPCNames[profileName ?? string.Empty];
                }
            }
            WriteFile(terminateFile, "0");

            EVSGlobals evsGlobals = new EVSGlobals();
            evsGlobals.DeviceId = job.deviceId;
            evsGlobals.DeviceName = deviceName;
            evsGlobals.sPortablePath = job.sPortablePath;
            GlobalType.OperationTypes operationTypes = new GlobalType.OperationTypes();
            EVSAPIParameters parameters = new EVSAPIParameters();
            parameters.IntialiseEVSAPIParameters(evsGlobals, operationTypes, new GlobalType.SearchMethods(), new GlobalType.RenameDetail(), job.sUsername, job.sPassword,
                terminateFile, job.sBksetFile, string.IsNullOrEmpty(job.sSourcePath) ? job.sBksetFile : job.sSourcePath, "OutputFile_" + operation + ".txt", "ErrorFile_" + operation + ".txt",
                operation + "_cancel.txt", operation + "_Args.txt", job.sDestination, localTemp, "", "", string.IsNullOrEmpty(job.sPvtKey) ? "DEFAULTACCOUNT" : job.sPvtKey,
                job.nRetryCnt, job.bProxy, 0, false, job.sSessionFile, string.Empty, operation, job.bRsync, job.sPortNum, string.Empty, job.bNoMirrorTrf, "0", string.Empty, 0,
                job.bIsLocalBackup, string.IsNullOrEmpty(profileName) ? Util.CurrentUser(appPath) : profileName, job.org_loc_restore, job.IsDedupServer, job.IsDedupUser, job.IsImpersonationRequired, "", job.IsSnapshotRestore, job.isTrashRestore, job.sRestoreVersion, job.IsMappedDriveBackup);
            parameters.DeviceName = deviceName;

            ProgressType kind = isRestore ? ProgressType.Restore : (job.bIsLocalBackup ? ProgressType.BackupSchedule : ProgressType.Backup);
            OpType opType = isRestore ? OpType.Restore : OpType.Backup;
            EVSOperations engine = new EVSOperations(appPath, job.sExePath, job.bRsync);
            engine.AuthListOutputReceived += delegate (string record)
            {
                TCPIP.Instance.SendMessage(new ProgressResponse(clientID, (int)kind + "::" + record, opType, job.sUsername, profileName));
            };
            // A snapshot restore gives back the files as they were in the period the client chose.
            object snapshot = job.IsSnapshotRestore && Util.LongtoDatetime(job.StartDate) != null && Util.LongtoDatetime(job.EndDate) != null
                ? new GlobalType.SnapshotDetail { startDate = Util.LongtoDatetime(job.StartDate).Value, endDate = Util.LongtoDatetime(job.EndDate).Value }
                : null;
            bool result = string.IsNullOrEmpty(job.deviceId)
                ? engine.EVS_API_EXECUTE(parameters, snapshot)
                : engine.EVS_API_EXECUTE(parameters, string.Empty, job.deviceId, string.Empty, parameters.DeviceName, snapshot);
            errors = parameters.sErrors ?? string.Empty;
            return result;
        }

        /// <summary>Stops the running job named by &lt;item username optype/&gt; so that it runs again.</summary>
        private void Restart(string item)
        {
            string userName = Util.GetAttributeValue("username=\"", item);
            bool isRestore = string.Equals(Util.GetAttributeValue("optype=\"", item), "restore", StringComparison.OrdinalIgnoreCase);
            RunningJob running;
            lock (m_Lock)
            {
                if (!m_Running.TryGetValue(JobKey(userName, isRestore), out running))
                {
                    return;
                }
                running.Restart = true;
            }
            WriteFile(running.TerminateFile, "3");
        }

        /// <summary>Runs the program of a disk image job and reports its end.</summary>
        private bool RunDiskImageJob(string command, string userName, string profileName, OpType opType)
        {
            string[] lines = (command ?? string.Empty).Split(new string[] { "\r\n" }, StringSplitOptions.None);
            bool result = false;
            string errors = string.Empty;
            if (lines.Length < 3)
            {
                errors = "Incomplete disk image command";
            }
            else
            {
                try
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo(lines[1].Trim().Trim('"'), lines[2]);
                    startInfo.UseShellExecute = false;
                    startInfo.CreateNoWindow = true;
                    using (Process program = System.Diagnostics.Process.Start(startInfo))
                    {
                        program.WaitForExit();
                        result = program.ExitCode == 0;
                        errors = result ? string.Empty : "Exit code " + program.ExitCode;
                    }
                }
                catch (Exception ex)
                {
                    errors = ex.Message;
                }
            }
            TCPIP.Instance.SendMessage(new BackupRestoreResult
            {
                OpType = opType.ToString(),
                Result = result,
                Errors = errors,
                UserName = userName,
                ProfileName = profileName,
                Contents = lines.Length > 4 ? lines[3] + "\n" + lines[4] : string.Empty
            });
            return result;
        }

        /// <summary>
        /// The result kind of a disk image job, from its first line: DiskBackup, DiskRestore or
        /// DiskRestoreHDD.
        /// </summary>
        private static OpType DiskImageOpType(string command)
        {
            string operation = (command ?? string.Empty).Split(new string[] { "\r\n" }, StringSplitOptions.None)[0];
            if (operation == "DiskRestore")
            {
                return OpType.RESTORE;
            }
            if (operation == "DiskRestoreHDD")
            {
                return OpType.RESTORE_HDD;
            }
            return OpType.DiskImage;
        }

        private static void SendResult(GlobalType.StructParams job, string profileName, bool result, string errors)
        {
            TCPIP.Instance.SendMessage(new BackupRestoreResult
            {
                OpType = job.sOpType,
                Result = result,
                Errors = errors,
                UserName = job.sUsername,
                ProfileName = profileName,
                SessionFile = job.sSessionFile,
                IsLocalBackup = job.bIsLocalBackup
            });
        }

        private static string JobKey(string userName, bool isRestore)
        {
            return (userName ?? string.Empty) + (isRestore ? "|restore" : "|backup");
        }

        /// <summary>
        /// The job's terminate file: the one the job names, else backup_term_user.txt,
        /// Localbackup_term_user.txt or restore_term_user.txt in the data folder, where the
        /// programs write "3" to stop it.
        /// </summary>
        private static string TerminateFile(GlobalType.StructParams job, bool isRestore)
        {
            string appPath = string.IsNullOrEmpty(job.sAppDataPath) ? Util.GetLocalPath() : job.sAppDataPath;
            string name = job.sCLUCloseFile;
            if (string.IsNullOrEmpty(name))
            {
                name = (isRestore ? "restore_term_" : (job.bIsLocalBackup ? "Localbackup_term_" : "backup_term_")) + job.sUsername + ".txt";
            }
            return Path.IsPathRooted(name) ? name : Path.Combine(appPath, name);
        }

        private static void WriteFile(string path, string text)
        {
            try
            {
                File.WriteAllText(path, text, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                TCPServer.WriteLog("Writing " + path + " failed: " + ex.Message + Environment.NewLine);
            }
        }

        /// <summary>A job the manager runs, and whether it must run again.</summary>
        private class RunningJob
        {
            public string TerminateFile { get; set; }

            public bool Restart { get; set; }
        }
    }
}
