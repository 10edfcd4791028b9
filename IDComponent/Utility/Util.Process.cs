using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;

namespace IDComponent.Utility
{
    /// <summary>
    /// The product's processes: finding them by exe name (also when Mono runs them), their
    /// owners, starting and stopping them, and the service.
    /// </summary>
    public partial class Util
    {
        /// <summary>True when a program of that exe name runs; bKill stops every instance first (and then gives false).</summary>
        public static bool IsExeRunning(string strExeName, bool bKill)
        {
            List<Process> processes = FindProcesses(strExeName);
            if (!bKill)
            {
                return processes.Count > 0;
            }
            foreach (Process process in processes)
            {
                try
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
                catch
                {
                }
            }
            return FindProcesses(strExeName).Count > 0;
        }

        /// <summary>True when a program of that exe name runs.</summary>
        public static bool IsExeRunning(string strExeName)
        {
            return IsExeRunning(strExeName, false);
        }

        /// <summary>True when a program of that exe name runs under the given profile.</summary>
        public static bool IsExeRunning(string strExeName, string strProfileName)
        {
            return GetProcessOwners(strExeName).Contains(strProfileName, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>True when a program of that exe name runs under the current profile.</summary>
        public static bool IsProcessRunningFromCurrentProfile(string strExeName)
        {
            return IsExeRunning(strExeName, GetCurrentProfilename());
        }

        /// <summary>The owner (user name) of the first running instance of a program; "" when none runs.</summary>
        public static string GetProcessOwner(string strExeName)
        {
            return GetProcessOwners(strExeName).FirstOrDefault() ?? string.Empty;
        }

        /// <summary>The owners of the running instances of a program, other than this process.</summary>
        public static List<string> GetProcessOwners(string strExeName)
        {
            int self = Process.GetCurrentProcess().Id;
            return FindProcesses(strExeName).Where(p => p.Id != self).Select(ProcessOwner).Where(o => o.Length > 0).ToList();
        }

        /// <summary>
        /// Checks that the tray is not running for another profile and starts it for this one
        /// when it does not run. False, with the other profile's name, when another profile owns it.
        /// </summary>
        public static bool CheckProfileAndStartTrayExe(ref string strRunningProfile)
        {
            string trayExe = Resource("StrTrayExeName", "BackupTray.exe");
            List<string> owners = GetProcessOwners(trayExe);
            string other = owners.FirstOrDefault(o => !string.Equals(o, GetCurrentProfilename(), StringComparison.OrdinalIgnoreCase));
            if (other != null)
            {
                strRunningProfile = other;
                return false;
            }
            bool isTray = string.Equals(Path.GetFileName(Application.ExecutablePath), trayExe, StringComparison.OrdinalIgnoreCase);
            if (owners.Count == 0 && !isTray)
            {
                StartProcess(Path.Combine(Application.StartupPath, trayExe), "min");
            }
            return true;
        }

        /// <summary>Starts a program with arguments; never throws.</summary>
        public static void StartProcess(string strExePath, string strArguments)
        {
            try
            {
                Process.Start(new ProcessStartInfo(NativePath(strExePath), strArguments ?? string.Empty) { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(NativePath(strExePath)) ?? string.Empty });
            }
            catch
            {
            }
        }

        /// <summary>Starts a program without arguments; never throws.</summary>
        public static void CreateProcess(string strExePath)
        {
            StartProcess(strExePath, string.Empty);
        }

        /// <summary>Starts this program again (the caller then closes the running one).</summary>
        public static void RestartApp()
        {
            string[] args = Environment.GetCommandLineArgs().Skip(1).Select(a => a.Contains(" ") ? "\"" + a + "\"" : a).ToArray();
            StartProcess(Application.ExecutablePath, string.Join(" ", args));
        }

        /// <summary>
        /// True when the product's service (resource "ServiceName") does not run; where the service
        /// manager is missing, when its exe (resource "SERVICEEXE") does not run.
        /// </summary>
        public static bool IsServiceStopped()
        {
            try
            {
                using (ServiceController service = new ServiceController(Resource("ServiceName", "BrimeRel")))
                {
                    return service.Status != ServiceControllerStatus.Running;
                }
            }
            catch
            {
                return !IsExeRunning(Resource("SERVICEEXE", "BrimeRel.exe"), false);
            }
        }

        /// <summary>Starts the helper that keeps the account key (Constants.strAuthExe) for an account.</summary>
        public static void StartAuthKeyExe(string strUserName, string strPassword)
        {
            StartAuthKeyExe(strUserName, strPassword, false);
        }

        /// <summary>Starts the account key helper; bRestart stops a running one first.</summary>
        public static void StartAuthKeyExe(string strUserName, string strPassword, bool bRestart)
        {
            if (bRestart)
            {
                IsExeRunning(Constants.strAuthExe, true);
            }
            else if (IsAuthKeyRunning())
            {
                return;
            }
            StartProcess(Path.Combine(Application.StartupPath, Constants.strAuthExe), "\"" + strUserName + "\" \"" + EncryptPwd(strPassword) + "\"");
        }

        /// <summary>True when the account key helper runs.</summary>
        public static bool IsAuthKeyRunning()
        {
            return IsExeRunning(Constants.strAuthExe, false);
        }

        /// <summary>
        /// True while an interactive backup of the account runs: the client keeps
        /// InteractiveBackup_user.txt at "1" in the data folder during one.
        /// </summary>
        public static bool IsBackupRunning(string strUserName)
        {
            string value = string.Empty;
            ReadText(GetLocalPath() + "InteractiveBackup_" + strUserName + ".txt", System.Text.Encoding.UTF8, true, ref value);
            return (value ?? string.Empty).Trim() == "1";
        }

        /// <summary>True while a background job holds the named mutex.</summary>
        public bool IsBackGroundRunning(string strMutexName)
        {
            try
            {
                Mutex mutex;
                if (Mutex.TryOpenExisting(strMutexName, out mutex))
                {
                    mutex.Dispose();
                    return true;
                }
            }
            catch (UnauthorizedAccessException)
            {
                // It exists but belongs to another user.
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// The running processes of a program. Windows lists them by name; Mono runs a managed exe
        /// as "mono", so there the command line of each process is looked at.
        /// </summary>
        private static List<Process> FindProcesses(string strExeName)
        {
            List<Process> found = new List<Process>();
            if (string.IsNullOrEmpty(strExeName))
            {
                return found;
            }
            string exe = Path.GetFileName(strExeName.Trim().Replace('\\', '/'));
            string name = Path.GetFileNameWithoutExtension(exe);
            try
            {
                found.AddRange(Process.GetProcessesByName(name));
            }
            catch
            {
            }
            if (Directory.Exists("/proc"))
            {
                foreach (string dir in Directory.GetDirectories("/proc"))
                {
                    int pid;
                    if (!int.TryParse(Path.GetFileName(dir), out pid) || found.Any(p => p.Id == pid))
                    {
                        continue;
                    }
                    try
                    {
                        string[] args = File.ReadAllText(Path.Combine(dir, "cmdline")).Split('\0');
                        string program = args.SkipWhile(a => a.StartsWith("-") || Path.GetFileName(a).StartsWith("mono", StringComparison.OrdinalIgnoreCase)).FirstOrDefault() ?? string.Empty;
                        if (string.Equals(Path.GetFileName(program.Replace('\\', '/')), exe, StringComparison.OrdinalIgnoreCase))
                        {
                            found.Add(Process.GetProcessById(pid));
                        }
                    }
                    catch
                    {
                    }
                }
            }
            return found;
        }

        private static string ProcessOwner(Process process)
        {
            try
            {
                string status = Path.Combine("/proc", process.Id.ToString(), "status");
                if (File.Exists(status))
                {
                    string uidLine = File.ReadAllLines(status).FirstOrDefault(l => l.StartsWith("Uid:"));
                    string uid = uidLine == null ? string.Empty : uidLine.Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries)[1];
                    string entry = File.Exists("/etc/passwd") ? File.ReadAllLines("/etc/passwd").FirstOrDefault(l => l.Split(':').Length > 2 && l.Split(':')[2] == uid) : null;
                    return entry == null ? uid : entry.Split(':')[0];
                }
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Process WHERE ProcessId = " + process.Id))
                {
                    foreach (ManagementObject item in searcher.Get())
                    {
                        string[] owner = new string[2];
                        if (Convert.ToInt32(item.InvokeMethod("GetOwner", owner)) == 0)
                        {
                            return owner[0] ?? string.Empty;
                        }
                    }
                }
            }
            catch
            {
            }
            return string.Empty;
        }
    }
}
