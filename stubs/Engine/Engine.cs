// Stand-in for the transfer engine (Engine.exe, resource EVSEXE) that
// IDComponent.BackupRestore.EVSOperations starts for every backup, restore, listing, search, quota
// and trash job; the maker's engine is not here. It takes the command line EVSOperations builds
// (written out at the top of EVSOperations.cs), checks the user, password and private key of the
// args file against the cloud stand-in's accounts and does the work for real on the files.
//
// Data: the cloud stand-in's folder, Cloud/ beside this exe unless CLOUD_DATA names another:
// accounts.txt (email|account|password|status|keytype|keystatus|pvtkey|2fa|quota|dedup) and
// devices/<account>.txt (device_id|server_root|nick_name|os|uid|location|ip|create_time|bucket_type) are read;
// store/<account>/<device>/ is written: files/ (current versions), versions/<path>/<n> (older
// versions, oldest first), trash/ and trash-versions/. <device> is the device that --device-id
// names in any of its forms (5c0b<id>4b5z, bare id, server root), "default" without one.
// A --local job works on a folder of this machine instead: the backup's --dest, else
// --portable-path; there the files lie as they are, without versions or trash.
//
// Local path to server path: a backed-up file's server path is the backup location (the
// backup's --dest, e.g. /PC1/) followed by the file's local path in the '/' form of
// Util.ConvertToUnixPath, so C:\Users\a\f.txt backed up to /PC1/ is /PC1/C/Users/a/f.txt and
// /home/a/f.txt is /PC1/home/a/f.txt. With --no-mirror only the selected item's name and what
// lies under it follow the location (/PC1/Docs/f.txt). Going back to the original location, the
// leading folders of a server path are dropped up to the first that is a drive letter (Windows)
// or a folder at the root of this machine.
namespace Engine
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Xml;
    using IDComponent.AppResource;
    using IDComponent.MFTEnumeration;
    using IDComponent.Utility;

    /// <summary>
    /// One engine run: the operation its command line names, for the account its args file names.
    /// Records go to standard output and the output file, one "&lt;item .../&gt;" a line ending in
    /// CRLF; a failure puts its reason on the first line of the error file and exits with 1.
    /// </summary>
    public class EngineRun
    {
        private const string KeyError = "encryption verification failed";

        private readonly Dictionary<string, string> m_Options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly DateTime m_Start = DateTime.Now;
        private readonly string m_AppPath = Util.GetLocalPath();
        private readonly Util m_Util;
        private string m_Operation = string.Empty;
        private string m_CloudFolder;
        private string[] m_Account;
        private string m_User;
        private TextWriter m_StdOut;
        private StreamWriter m_Output;
        private string m_SessionLog;
        private string m_Files;
        private string m_Versions;
        private string m_Trash;
        private string m_TrashVersions;

        public EngineRun()
        {
            m_Util = new Util(m_AppPath, AppDomain.CurrentDomain.BaseDirectory);
        }

        public static int Main(string[] args)
        {
            return new EngineRun().Run(args);
        }

        /// <summary>Runs the operation of the command line; 0 on success.</summary>
        public int Run(string[] args)
        {
            foreach (string arg in args)
            {
                string text = arg.StartsWith("--") ? arg.Substring(2) : arg;
                int equals = text.IndexOf('=');
                string name = equals < 0 ? text : text.Substring(0, equals);
                if (m_Operation.Length == 0)
                {
                    m_Operation = name.ToLowerInvariant();
                    continue;
                }
                m_Options[name] = equals < 0 ? "1" : text.Substring(equals + 1).Trim('"');
            }
            m_StdOut = new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false)) { AutoFlush = true };
            string cloud = Environment.GetEnvironmentVariable("CLOUD_DATA");
            m_CloudFolder = string.IsNullOrEmpty(cloud) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cloud") : cloud;
            try
            {
                if (Option("output-file").Length > 0)
                {
                    string output = Native(Option("output-file"));
                    EnsureFolder(output);
                    m_Output = new StreamWriter(output, false, new UTF8Encoding(false)) { AutoFlush = true };
                }
                SignIn();
                OpenStore();
                RunOperation();
                return 0;
            }
            catch (Exception ex)
            {
                string error = Native(Option("error-file"));
                if (error.Length > 0)
                {
                    EnsureFolder(error);
                    File.WriteAllText(error, ex.Message + "\r\n", new UTF8Encoding(false));
                }
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
            finally
            {
                if (m_Output != null)
                {
                    m_Output.Dispose();
                }
            }
        }

        private void RunOperation()
        {
            switch (m_Operation)
            {
                case "backup":
                    Backup();
                    break;
                case "restore":
                    Restore();
                    break;
                case "auth-list":
                    ListFolder(ServerPath(Option("dest")), null, Flag("trash") && m_Trash != null);
                    break;
                case "snapshots":
                    Snapshots();
                    break;
                case "search":
                    Search();
                    break;
                case "versions":
                    Versions();
                    break;
                case "get-size":
                case "properties":
                    Size();
                    break;
                case "get-quota":
                case "quota-fromfile":
                case "mdt-check":
                    Quota();
                    break;
                case "delete":
                case "archive-cleanup":
                    Delete();
                    break;
                case "move-to-original":
                    MoveToOriginal();
                    break;
                case "empty-trash":
                    EmptyTrash();
                    break;
                case "rename":
                    Rename();
                    break;
                case "list-devices":
                    foreach (string[] device in Devices())
                    {
                        Record("server_root", device[1], "device_id", device[0], "nick_name", device[2], "os", device[3], "uid", device[4], "loc", device[5], "ip", device[6], "bucket_ctime", device[7], "bucket_type", device[8]);
                    }
                    break;
                case "db-type":
                    Record("dbtype", "new db optimized");
                    break;
                case "last-index":
                    List<string> all = FilesUnder(m_Files, "/");
                    DateTime newest = all.Select(f => File.GetLastWriteTime(Under(m_Files, f))).DefaultIfEmpty(DateTime.Now).Max();
                    Record("index", all.Count.ToString(), "db_time", Util.DatetimeToLong(newest).ToString());
                    break;
                case "reindex":
                    Reindex();
                    break;
                case "bandwidth-up":
                case "bandwidth-down":
                    Bandwidth();
                    break;
                default:
                    throw new InvalidOperationException("Unknown operation " + m_Operation);
            }
        }

        #region Account and store

        /// <summary>Checks the args file's user, password and private key against accounts.txt.</summary>
        private void SignIn()
        {
            Dictionary<string, string> secrets = new Dictionary<string, string>();
            foreach (string line in ReadList(Option("args-file")))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                {
                    secrets[line.Substring(0, equals)] = line.Substring(equals + 1);
                }
            }
            m_User = Secret(secrets, "user");
            m_Account = DataLines(Path.Combine(m_CloudFolder, "accounts.txt")).Select(l => l.Split('|'))
                .FirstOrDefault(f => f.Length >= 10 && (string.Equals(f[0], m_User, StringComparison.OrdinalIgnoreCase) || string.Equals(f[1], m_User, StringComparison.OrdinalIgnoreCase)));
            if (m_Account == null || m_Account[2] != Secret(secrets, "password"))
            {
                throw new InvalidOperationException("invalid username or password");
            }
            switch (m_Account[3])
            {
                case "C":
                    throw new InvalidOperationException("account has been cancelled");
                case "E":
                    throw new InvalidOperationException("account has expired");
                case "B":
                    throw new InvalidOperationException("account is blocked");
                case "M":
                    throw new InvalidOperationException("account is under maintenance");
            }
            string key = Secret(secrets, "pvtkey") == "DEFAULTACCOUNT" ? string.Empty : Secret(secrets, "pvtkey");
            if (key.Length > 0 && key.Length < 4)
            {
                throw new InvalidOperationException("private encryption key should have minimum 4 characters");
            }
            bool keySet = m_Account[4] == "PRIVATE" && m_Account[5] == "SET";
            if (keySet ? key != m_Account[6] : key.Length > 0 && m_Account[4] != "PRIVATE")
            {
                throw new InvalidOperationException(KeyError);
            }
        }

        /// <summary>
        /// The folders of the job: the device's store in the cloud data, or for --local the local
        /// folder (the backup's --dest, else --portable-path or the portable drive's folder of the
        /// user), where the files lie as they are.
        /// </summary>
        private void OpenStore()
        {
            if (Flag("local"))
            {
                string folder = m_Operation == "backup" ? Option("dest") : Option("portable-path");
                m_Files = Native(folder.Length > 0 ? folder : m_Util.GetPortablePath(m_AppPath) + m_User + "\\");
                return;
            }
            string root = Path.Combine(Path.Combine(Path.Combine(m_CloudFolder, "store"), m_Account[1]), Device());
            m_Files = Path.Combine(root, "files");
            m_Versions = Path.Combine(root, "versions");
            m_Trash = Path.Combine(root, "trash");
            m_TrashVersions = Path.Combine(root, "trash-versions");
        }

        /// <summary>The device folder that --device-id names: 5c0b&lt;id&gt;4b5z, the id or the server root.</summary>
        private string Device()
        {
            string id = Option("device-id");
            if (id.Length == 0)
            {
                return "default";
            }
            string bare = id.Length > 8 && id.StartsWith("5c0b") && id.EndsWith("4b5z") ? id.Substring(4, id.Length - 8) : id;
            foreach (string[] device in Devices())
            {
                if (device[0] == bare || string.Equals(device[1], id, StringComparison.OrdinalIgnoreCase))
                {
                    return device[0];
                }
            }
            return bare.Replace('/', '_').Replace('\\', '_');
        }

        private IEnumerable<string[]> Devices()
        {
            return DataLines(Path.Combine(Path.Combine(m_CloudFolder, "devices"), m_Account[1] + ".txt")).Select(l => l.Split('|')).Where(f => f.Length >= 9);
        }

        #endregion

        #region Backup and restore

        /// <summary>
        /// Copies the items of --files-from (or of --source, the list itself) into the store,
        /// less what the exclude lists exclude; a changed file's current copy becomes its newest
        /// older version.
        /// </summary>
        private void Backup()
        {
            string list = Option("files-from").Length > 0 ? Option("files-from") : Option("source");
            string setName = m_Util.GetBackupSetName(m_User, list);
            StartSessionLog("Backup", setName);
            Record("desc", "Preparing the list of files to back up", "username", m_User, "bkpSetName", setName);
            List<string> items = AdvancedStep(setName) ?? ReadList(list);
            string location = Flag("local") ? "/" : ServerPath(Option("dest"));
            List<KeyValuePair<string, string>> files = new List<KeyValuePair<string, string>>();
            int failed = 0;
            foreach (string item in items)
            {
                string local = Native(item).TrimEnd('/', '\\');
                string itemPath = ServerPath(location + "/" + (Flag("no-mirror") ? Path.GetFileName(local) : Util.ConvertToUnixPath(local)));
                if (Directory.Exists(local))
                {
                    files.AddRange(Directory.GetFiles(local, "*", SearchOption.AllDirectories).Where(f => !ExcludedItems.Instance.IsExcluded(f)).OrderBy(f => f, StringComparer.Ordinal)
                        .Select(f => new KeyValuePair<string, string>(f, ServerPath(itemPath + "/" + f.Substring(local.Length)))));
                }
                else if (File.Exists(local))
                {
                    files.Add(new KeyValuePair<string, string>(local, itemPath));
                }
                else
                {
                    failed++;
                    SessionLine("[FAILED] [" + item + "] No such file or directory");
                }
            }

            long total = files.Sum(f => new FileInfo(f.Key).Length), done = 0;
            int copied = 0, present = 0;
            try
            {
                for (int i = 0; i < files.Count; i++)
                {
                    CheckStop();
                    FileInfo source = new FileInfo(files[i].Key);
                    string target = Under(m_Files, files[i].Value);
                    int older = OlderVersions(m_Versions, files[i].Value).Count;
                    string type = string.Empty;
                    try
                    {
                        if (File.Exists(target) && new FileInfo(target).Length == source.Length && Math.Abs((File.GetLastWriteTimeUtc(target) - source.LastWriteTimeUtc).TotalSeconds) < 1)
                        {
                            present++;
                        }
                        else
                        {
                            type = File.Exists(target) ? "2" : "1";
                            if (File.Exists(target) && m_Versions != null)
                            {
                                MovePath(target, Path.Combine(Under(m_Versions, files[i].Value), (++older).ToString()));
                            }
                            CopyFile(source.FullName, target);
                            copied++;
                            SessionLine("[SUCCESS] [" + source.FullName + "] [" + source.Length + "]");
                        }
                    }
                    catch (Exception ex) when (!(ex is OperationCanceledException))
                    {
                        failed++;
                        SessionLine("[FAILED] [" + source.FullName + "] " + ex.Message);
                    }
                    done += source.Length;
                    Progress(source.FullName, source.Length, older + 1, type, done, total, i + 1, files.Count, setName);
                }
            }
            catch (OperationCanceledException)
            {
                EndSessionLog("Backup", items.Count == 0 ? 0 : files.Count + failed, copied, present, failed, done, "3");
                throw;
            }
            EndSessionLog("Backup", files.Count + failed, copied, present, failed, total, failed == 0 ? "1" : "2");
            if (failed > 0 && copied + present == 0)
            {
                throw new InvalidOperationException("None of the " + failed + " items could be backed up");
            }
        }

        /// <summary>
        /// Copies the items of --files-from (server paths, a file's with ":&lt;size&gt;", an older
        /// version's with "_IBVERnnn:&lt;size&gt;") to --dest, keeping what lies under each item, or
        /// with --original-location to where they came from; --version or the version line picks
        /// an older version of a file, --from/--to a snapshot, --trash the trash.
        /// </summary>
        private void Restore()
        {
            StartSessionLog("Restore", string.Empty);
            bool trash = Flag("trash") && m_Trash != null;
            string area = trash ? m_Trash : m_Files, versions = trash ? m_TrashVersions : m_Versions;
            int version;
            int.TryParse(Option("version"), out version);
            DateTime? end = Option("to").Length > 0 ? Util.LongtoDatetime(Option("to")) : null;
            List<string[]> files = new List<string[]>();
            int failed = 0;
            foreach (string line in ReadList(Option("files-from")))
            {
                // a file line is "<path>:<size>", an older version's "<path>_IBVERnnn:<size>"
                Match entry = Regex.Match(line, @"^(.*?)(?:_IBVER(\d+))?:\d[^:/\\]*$");
                int lineVersion = entry.Groups[2].Success ? int.Parse(entry.Groups[2].Value) : version;
                string sp = ServerPath(entry.Success ? entry.Groups[1].Value : line);
                string parent = sp.Substring(0, sp.LastIndexOf('/'));
                List<string> under = FilesUnder(area, sp);
                bool single = under.Count == 1 && under[0] == sp;
                if (under.Count == 0 && OlderVersions(versions, sp).Count > 0)
                {
                    under.Add(sp);
                }
                foreach (string file in under)
                {
                    string source = PickVersion(area, versions, file, single ? lineVersion : 0, end);
                    string target = Flag("original-location") ? OriginalPath(file) : null;
                    target = target ?? Path.Combine(Native(Option("dest")), file.Substring(parent.Length + 1).Replace('/', Path.DirectorySeparatorChar));
                    files.Add(new[] { file, source, target });
                }
                if (under.Count == 0)
                {
                    failed++;
                    SessionLine("[FAILED] [" + sp + "] No such file or directory");
                }
            }

            long total = files.Where(f => f[1] != null).Sum(f => new FileInfo(f[1]).Length), done = 0;
            int restored = 0;
            try
            {
                for (int i = 0; i < files.Count; i++)
                {
                    CheckStop();
                    long size = files[i][1] == null ? 0 : new FileInfo(files[i][1]).Length;
                    try
                    {
                        if (files[i][1] == null)
                        {
                            throw new FileNotFoundException("No version of the file in the period");
                        }
                        CopyFile(files[i][1], files[i][2]);
                        restored++;
                        SessionLine("[SUCCESS] [" + files[i][2] + "] [" + size + "]");
                    }
                    catch (Exception ex) when (!(ex is OperationCanceledException))
                    {
                        failed++;
                        SessionLine("[FAILED] [" + files[i][0] + "] " + ex.Message);
                    }
                    done += size;
                    Progress(files[i][2], size, OlderVersions(versions, files[i][0]).Count + 1, string.Empty, done, total, i + 1, files.Count, null);
                }
            }
            catch (OperationCanceledException)
            {
                EndSessionLog("Restore", files.Count + failed, restored, 0, failed, done, "3");
                throw;
            }
            EndSessionLog("Restore", files.Count + failed, restored, 0, failed, total, failed == 0 ? "1" : "2");
            if (failed > 0 && restored == 0)
            {
                throw new InvalidOperationException("None of the " + failed + " items could be restored");
            }
        }

        /// <summary>A progress record of a backup or restore, as the client's parser reads it.</summary>
        private void Progress(string name, long size, int version, string type, long done, long total, int count, int allCount, string setName)
        {
            TimeSpan elapsed = DateTime.Now - m_Start;
            double rate = done / Math.Max(elapsed.TotalSeconds, 0.001);
            TimeSpan left = TimeSpan.FromSeconds(rate > 0 ? (total - done) / rate : 0);
            Record("fname", name, "size", size.ToString(), "file_ver", version.ToString(), "cumsize", done.ToString(), "totrfsize", total.ToString(),
                "totpers", (total == 0 ? 100 : done * 100 / total).ToString(), "telapse", Clock(elapsed), "tleft", Clock(left),
                "trfrate", (rate / 1024).ToString("0.00", CultureInfo.InvariantCulture) + " KB/s", "bckstart", "0", "type", type, "username", m_User,
                "bkpSetName", setName, "backedupFilesCount", count.ToString(), "remainingFilesCount", (allCount - count).ToString());
        }

        /// <summary>
        /// For a set of one of 004's kinds (SQL Server, Exchange, Microsoft 365, VMware, Hyper-V,
        /// System State) hands the set's pre-backup step to the service's monitor: the command file
        /// named by "admadv" in the lines AdvMonitor.GetCommandInfoandLunch reads (command, source,
        /// terminate file, kind, session log; no line break after the last, a program path with the
        /// '\' the monitor cuts its name at), built from the files 004 wrote for the set; waits for
        /// the status file "admstatus" and gives the folder the step filled. Null for other sets.
        /// </summary>
        private List<string> AdvancedStep(string setName)
        {
            BackupSetType? type = setName.Length == 0 ? null : m_Util.GetBackupsetType(setName, m_User);
            string itemFile = setName.Length == 0 ? string.Empty : m_Util.GetBackupsetFilename(setName, m_User, true);
            string dataFile = itemFile.Length > 4 ? itemFile.Substring(0, itemFile.Length - 4) + "_bkpdata.txt" : string.Empty;
            List<string> lines = ReadList(dataFile);
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            List<string> names = new List<string>();
            foreach (string line in lines)
            {
                int equals = line.IndexOf('=');
                if (equals > 0 && Regex.IsMatch(line, "^[A-Za-z]+="))
                {
                    values[line.Substring(0, equals)] = line.Substring(equals + 1).Trim('"');
                }
                else
                {
                    names.Add(line);
                }
            }
            Func<string, string> value = k => values.ContainsKey(k) ? values[k] : string.Empty;
            string password = value("Password").Length > 0 ? Util.DecryptPwd(value("Password")) : string.Empty;
            string common = m_AppPath + Util.IBCOMMON + "\\", term = "admadv_term_" + Util.StripSpecialChars(m_User) + ".txt", session = Path.GetFileName(m_SessionLog);
            string exeFolder = AppDomain.CurrentDomain.BaseDirectory.Replace('/', '\\'), produced;
            string[] command;
            switch (type)
            {
                case BackupSetType.SQLServer:
                    produced = value("LocalPath");
                    command = new[] { exeFolder + ResourceDictionary.Resources.GetResource("IB_ID_SQLBACKUPEXE"), string.Join("\b", value("Server"), value("Username"), password, produced, value("BackupType"), string.Empty, value("SelectAll"), setName, m_User) + "||" + string.Join("\b", names), term, "SQL Server", session };
                    break;
                case BackupSetType.Exchange:
                    produced = string.Empty;
                    m_Util.ReadUserProfile(common, Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, setName.EndsWith("[Local]") ? "APIEXCHANGE_LOCAL" : "APIEXCHANGE_ONLINE", ref produced);
                    command = new[] { common + "TmpExchangeBackupSet.txt", produced, term, "Exchange Server", session };
                    break;
                case BackupSetType.Office365:
                    produced = value("LocalPath");
                    command = new[] { exeFolder + "office365bkp.exe", string.Join("\b", value("Server"), value("Username"), password, produced, value("SelectAll")) + "||" + string.Join("\b", names), term, "Office 365", session };
                    break;
                case BackupSetType.VMware:
                    produced = value("BackupPath");
                    command = new[] { setName, string.Join("\b", produced, setName, session, setName, dataFile), term, "VMware", session };
                    break;
                case BackupSetType.HyperV:
                    produced = lines.FirstOrDefault() ?? string.Empty;
                    command = new[] { exeFolder + ResourceDictionary.Resources.GetResource("IB_ID_HYPERVBKPEXE") + "\b" + produced, produced, term, "Hyper-V", session };
                    break;
                case BackupSetType.SYSTEMSTATE:
                    produced = ReadList(itemFile).FirstOrDefault() ?? string.Empty;
                    command = new[] { exeFolder + ResourceDictionary.Resources.GetResource("IB_ID_SYSTEMBKPEXE"), produced, term };
                    break;
                default:
                    return null;
            }

            string status = ResourceDictionary.Resources.GetResource("admstatus"), result = string.Empty;
            File.Delete(Native(common + status));
            m_Util.WriteintoUTF8file(m_AppPath, term, "0", true);
            m_Util.WriteFile(common, ResourceDictionary.Resources.GetResource("admadv"), string.Join(Environment.NewLine, command), Encoding.Unicode);
            SessionLine("[The pre-backup step of " + setName + " is handed to the service]");
            while (!m_Util.Read_File(common, status, ref result) || result.Trim().Length == 0)
            {
                try
                {
                    CheckStop();
                }
                catch (OperationCanceledException)
                {
                    m_Util.WriteintoUTF8file(m_AppPath, term, "3", true);
                    throw;
                }
                Thread.Sleep(1000);
            }
            File.Delete(Native(common + status));
            if (result.Trim() == "3")
            {
                throw new OperationCanceledException("The pre-backup step of " + setName + " was stopped");
            }
            if (result.Trim() != "1")
            {
                throw new InvalidOperationException("The pre-backup step of " + setName + " failed: " + result.Trim());
            }
            return new List<string> { produced };
        }

        /// <summary>The session log the client opens: IBCOMMON\profile\Session\Backup|Restore\--session-file.</summary>
        private void StartSessionLog(string kind, string setName)
        {
            string name = Path.GetFileName(Native(Option("session-file")));
            if (name.Length == 0)
            {
                Util.CreateTimeStampFile(ref name);
            }
            m_SessionLog = Native(m_AppPath + Util.IBCOMMON + "\\" + Profile() + "\\Session\\" + kind + "\\" + name);
            Directory.CreateDirectory(Path.GetDirectoryName(m_SessionLog));
            File.WriteAllText(m_SessionLog, "[HEADER:]\r\n[Username: " + m_User + " ]\r\n" + (setName.Length > 0 ? "[Backup set: " + setName + " ]\r\n" : string.Empty)
                + "[Start Time: " + Time(m_Start) + " ]\r\n[" + kind + " Operation]\r\n", Encoding.Unicode);
        }

        private void SessionLine(string line)
        {
            if (m_SessionLog != null)
            {
                File.AppendAllText(m_SessionLog, line + "\r\n", Encoding.Unicode);
            }
        }

        /// <summary>
        /// Ends the session log with its summary and lists the job among the operation logs
        /// (IBCOMMON\profile\Session\LOGXML\*.xml); status 1 success, 2 failure, 3 stopped.
        /// </summary>
        private void EndSessionLog(string kind, int considered, int copied, int present, int failed, long bytes, string status)
        {
            DateTime end = DateTime.Now;
            string operation = kind.ToLowerInvariant();
            SessionLine("[Summary:]");
            SessionLine("[" + kind + " start time: " + Time(m_Start) + "]");
            SessionLine("[" + kind + " end time: " + Time(end) + "]");
            SessionLine(kind == "Backup" ? "[Files considered for backup: " + considered + "]" : "[Files considered for restore : " + considered + "]");
            SessionLine("[Files " + (kind == "Backup" ? "backed up" : "restored") + " now: " + copied + "]");
            if (kind == "Backup")
            {
                SessionLine("[Files already present in your account: " + present + "]");
            }
            SessionLine("[Files failed to " + operation + ": " + failed + "]");
            SessionLine("[" + kind + " status: " + (status == "1" ? "Success" : status == "2" ? "Failure" : "Stopped") + "]");

            string xmlName = string.Empty;
            Util.CreateXMLTimeStampFile(m_SessionLog, ref xmlName);
            string folder = Native(m_AppPath + Util.IBCOMMON + "\\" + Profile() + "\\Session\\LOGXML\\");
            Directory.CreateDirectory(folder);
            XmlDocument document = new XmlDocument();
            XmlElement log = document.CreateElement("log");
            string[] attributes = { "optype", (Flag("local") ? "Local " : string.Empty) + kind, "datetime", m_Start.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture),
                "duration", Clock(end - m_Start), "status", status, "files", considered.ToString(), "bkpfiles", (copied + present).ToString(), "type", Flag("local") ? "Local" : "Online",
                "size", bytes.ToString(), "alert", failed > 0 ? "1" : "0", "mpc", m_Util.GetCompName(m_User) ?? string.Empty, "lpath", Option("dest"), "filename", m_SessionLog, "username", m_User };
            for (int i = 0; i < attributes.Length; i += 2)
            {
                log.SetAttribute(attributes[i], attributes[i + 1]);
            }
            document.AppendChild(log);
            document.Save(Path.Combine(folder, xmlName));
        }

        private string Profile()
        {
            return Option("profile").Length > 0 ? Option("profile") : Util.StripSpecialChars(Environment.UserName);
        }

        #endregion

        #region Listings

        /// <summary>
        /// The folders and files in a folder of the store (the trash with --trash), as auth-list and
        /// snapshots give them: fname/size/file_ver/mod_time and the older resname/ver/lmd, restype F
        /// or D (1 for a file in the older form, which the client reads for the trash and for the
        /// snapshots of an account without --dedup). With a snapshot end only what existed then.
        /// </summary>
        private void ListFolder(string sp, DateTime? end, bool legacy)
        {
            bool trash = Flag("trash") && m_Trash != null;
            string area = trash ? m_Trash : m_Files, versions = trash ? m_TrashVersions : m_Versions;
            string folder = Under(area, sp);
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string directory in Directory.GetDirectories(folder).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
            {
                string path = ServerPath(sp + "/" + Path.GetFileName(directory));
                if (end == null || FilesUnder(area, path).Any(f => PickVersion(area, versions, f, 0, end) != null))
                {
                    ListRecord(Path.GetFileName(directory), "0", string.Empty, Directory.GetLastWriteTime(directory), legacy ? "0" : "D");
                }
            }
            foreach (string file in Directory.GetFiles(folder).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                string path = ServerPath(sp + "/" + Path.GetFileName(file));
                string version = PickVersion(area, versions, path, 0, end);
                if (version != null)
                {
                    List<string> older = OlderVersions(versions, path);
                    int number = version == file ? older.Count + 1 : older.IndexOf(version) + 1;
                    ListRecord(Path.GetFileName(file), new FileInfo(version).Length.ToString(), number.ToString(), File.GetLastWriteTime(version), legacy ? "1" : "F");
                }
            }
        }

        private void ListRecord(string name, string size, string version, DateTime modified, string restype)
        {
            Record("fname", name, "resname", name, "size", size, "file_ver", version, "ver", version, "mod_time", Time(modified), "lmd", Time(modified), "restype", restype);
        }

        /// <summary>The snapshot of --source at --to: its listing, or with --snapshot-size its size.</summary>
        private void Snapshots()
        {
            string sp = ServerPath(Option("source"));
            DateTime end = (Option("to").Length > 0 ? Util.LongtoDatetime(Option("to")) : null) ?? DateTime.Now;
            if (!Flag("snapshot-size"))
            {
                ListFolder(sp, end, !Flag("dedup"));
                return;
            }
            List<string> versions = FilesUnder(m_Files, sp).Select(f => PickVersion(m_Files, m_Versions, f, 0, end)).Where(v => v != null).ToList();
            Record("message", "SUCCESS", "folder_size", versions.Sum(v => new FileInfo(v).Length).ToString(), "files_count", versions.Count.ToString());
        }

        /// <summary>
        /// The files under the folder part of --source whose name matches the rest (a pattern with
        /// * and ?, else a part of the name; nothing lists all), in the trash with --trash; each
        /// has its position as ref_id, and --start/--limit give the page.
        /// </summary>
        private void Search()
        {
            string source = Option("source").Replace('\\', '/');
            int cut = source.LastIndexOf('/');
            string pattern = source.Substring(cut + 1);
            Regex match = new Regex(pattern.IndexOfAny(new[] { '*', '?' }) >= 0 ? "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$" : Regex.Escape(pattern), RegexOptions.IgnoreCase);
            bool trash = Flag("trash") && m_Trash != null;
            string area = trash ? m_Trash : m_Files, versions = trash ? m_TrashVersions : m_Versions;
            long start, limit;
            long.TryParse(Option("start"), out start);
            if (!long.TryParse(Option("limit"), out limit) || limit <= 0)
            {
                limit = long.MaxValue;
            }
            long position = 0, listed = 0;
            foreach (string file in FilesUnder(area, ServerPath(cut < 0 ? "/" : source.Substring(0, cut))))
            {
                if (!match.IsMatch(file.Substring(file.LastIndexOf('/') + 1)) || ++position <= start)
                {
                    continue;
                }
                if (listed++ >= limit)
                {
                    break;
                }
                CheckStop();
                FileInfo info = new FileInfo(Under(area, file));
                Record("fname", file, "size", info.Length.ToString(), "file_ver", (OlderVersions(versions, file).Count + 1).ToString(), "ref_id", position.ToString(), "mod_time", Time(info.LastWriteTime), "restype", "F");
            }
        }

        /// <summary>The versions of the --source file, newest first (ver 1 is the oldest).</summary>
        private void Versions()
        {
            string sp = ServerPath(Option("source"));
            bool trash = Flag("trash") && m_Trash != null;
            string current = Under(trash ? m_Trash : m_Files, sp);
            List<string> all = OlderVersions(trash ? m_TrashVersions : m_Versions, sp);
            if (File.Exists(current))
            {
                all.Add(current);
            }
            if (all.Count == 0)
            {
                throw new FileNotFoundException("No such file: " + sp);
            }
            for (int i = all.Count - 1; i >= 0; i--)
            {
                Record("fname", sp, "size", new FileInfo(all[i]).Length.ToString(), "ver", (i + 1).ToString(), "mod_time", Time(File.GetLastWriteTime(all[i])));
            }
        }

        /// <summary>get-size and properties: bytes and files under --source (a local path with --local).</summary>
        private void Size()
        {
            string source = Option("source");
            string path = Flag("local") && (Directory.Exists(Native(source)) || File.Exists(Native(source))) ? Native(source) : Under(Flag("trash") && m_Trash != null ? m_Trash : m_Files, ServerPath(source));
            if (!Directory.Exists(path) && !File.Exists(path))
            {
                throw new FileNotFoundException("No such file or directory: " + source);
            }
            List<string> files = Directory.Exists(path) ? Directory.GetFiles(path, "*", SearchOption.AllDirectories).ToList() : new List<string> { path };
            long bytes = files.Sum(f => new FileInfo(f).Length);
            if (m_Operation == "properties")
            {
                Record("size", bytes + " bytes", "files_count", files.Count.ToString(), "create_time", Time(Directory.Exists(path) ? Directory.GetCreationTime(path) : File.GetLastWriteTime(path)));
            }
            else
            {
                Record("message", "SUCCESS", "desc", string.Empty, "folder_size", bytes.ToString(), "files_count", files.Count.ToString());
            }
        }

        /// <summary>The account's used bytes (all devices, versions and trash) and its files.</summary>
        private void Quota()
        {
            string account = Path.Combine(Path.Combine(m_CloudFolder, "store"), m_Account[1]);
            long used = 0;
            int count = 0;
            if (Directory.Exists(account))
            {
                foreach (string file in Directory.GetFiles(account, "*", SearchOption.AllDirectories))
                {
                    used += new FileInfo(file).Length;
                    string[] parts = file.Substring(account.Length).Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
                    count += parts.Length > 2 && parts[1] == "files" ? 1 : 0;
                }
            }
            if (m_Operation == "quota-fromfile")
            {
                Record("quota_used", used + " bytes", "files_count", count.ToString());
            }
            else
            {
                Record("message", "SUCCESS", "desc", string.Empty, "totalquota", m_Account[8], "usedquota", used.ToString(), "files_count", count.ToString());
            }
        }

        /// <summary>Every folder and file of the store, for the local database (at least the root).</summary>
        private void Reindex()
        {
            if (Directory.Exists(m_Files))
            {
                foreach (string directory in Directory.GetDirectories(m_Files, "*", SearchOption.AllDirectories).OrderBy(d => d, StringComparer.Ordinal))
                {
                    Record("fname", ServerPath(directory.Substring(m_Files.Length)), "size", "0", "file_ver", "1", "mod_time", Time(Directory.GetLastWriteTime(directory)), "restype", "D");
                }
            }
            foreach (string file in FilesUnder(m_Files, "/"))
            {
                FileInfo info = new FileInfo(Under(m_Files, file));
                Record("fname", file, "size", info.Length.ToString(), "file_ver", (OlderVersions(m_Versions, file).Count + 1).ToString(), "mod_time", Time(info.LastWriteTime), "restype", "F");
            }
            Record("fname", "/", "size", "0", "file_ver", "1", "mod_time", Time(DateTime.Now), "restype", "D");
        }

        /// <summary>A timed transfer of 4 MB into the account's store (up) or out of it (down).</summary>
        private void Bandwidth()
        {
            string account = Path.Combine(Path.Combine(m_CloudFolder, "store"), m_Account[1]);
            Directory.CreateDirectory(account);
            string file = Path.Combine(account, "bandwidth.tmp");
            byte[] data = new byte[4 << 20];
            new Random().NextBytes(data);
            File.WriteAllBytes(file, data);
            Stopwatch watch = Stopwatch.StartNew();
            if (m_Operation == "bandwidth-up")
            {
                using (FileStream stream = new FileStream(file, FileMode.Create, FileAccess.Write))
                {
                    stream.Write(data, 0, data.Length);
                    stream.Flush(true);
                }
            }
            else
            {
                data = File.ReadAllBytes(file);
            }
            watch.Stop();
            File.Delete(file);
            Record("trf_rate", Math.Max(data.Length / 1048576.0 / Math.Max(watch.Elapsed.TotalSeconds, 0.001), 0.01).ToString("0.00", CultureInfo.InvariantCulture) + " MB/s");
        }

        #endregion

        #region Changes to the store

        /// <summary>
        /// delete: the --files-from items go to the trash (out of the trash for good with --trash);
        /// archive-cleanup: the files under the items (local paths, or "/" for all) whose original
        /// file is gone from this machine go to the trash.
        /// </summary>
        private void Delete()
        {
            List<string> items = ReadList(Option("files-from"));
            if (m_Operation == "archive-cleanup")
            {
                List<string> scope = items.Where(i => i != "/").Select(i => Native(i).TrimEnd('/', '\\')).ToList();
                items = FilesUnder(m_Files, "/").Where(f =>
                {
                    string original = OriginalPath(f);
                    return original != null && !File.Exists(original) && (scope.Count == 0 || scope.Any(s => original.StartsWith(s + Path.DirectorySeparatorChar) || original == s));
                }).ToList();
            }
            bool fromTrash = Flag("trash") && m_Trash != null && m_Operation == "delete";
            long deleted = 0;
            foreach (string item in items)
            {
                CheckStop();
                string sp = ServerPath(item), path = Under(fromTrash ? m_Trash : m_Files, sp);
                if (!File.Exists(path) && !Directory.Exists(path))
                {
                    continue;
                }
                deleted += Math.Max(FilesUnder(fromTrash ? m_Trash : m_Files, sp).Count, 1);
                if (fromTrash || m_Trash == null)
                {
                    DeletePath(path);
                    DeletePath(m_Trash == null ? null : Under(m_TrashVersions, sp));
                }
                else
                {
                    MovePath(path, Under(m_Trash, sp));
                    MovePath(Under(m_Versions, sp), Under(m_TrashVersions, sp));
                }
                Record("fname", sp, "tot_items_deleted", deleted.ToString());
            }
        }

        /// <summary>Puts the --files-from items of the trash back where they were, with their versions.</summary>
        private void MoveToOriginal()
        {
            long moved = 0;
            foreach (string item in ReadList(Option("files-from")))
            {
                CheckStop();
                string sp = ServerPath(item);
                List<string> files = m_Trash == null ? new List<string>() : FilesUnder(m_Trash, sp);
                foreach (string file in files)
                {
                    List<string> versions = OlderVersions(m_Versions, file).Concat(OlderVersions(m_TrashVersions, file)).ToList();
                    if (File.Exists(Under(m_Files, file)))
                    {
                        versions.Add(Under(m_Files, file));
                    }
                    string merged = Under(m_Versions, file) + ".merge";
                    int number = 0;
                    foreach (string version in versions.OrderBy(v => File.GetLastWriteTimeUtc(v)))
                    {
                        MovePath(version, Path.Combine(merged, (++number).ToString()));
                    }
                    DeletePath(Under(m_Versions, file));
                    DeletePath(Under(m_TrashVersions, file));
                    MovePath(merged, Under(m_Versions, file));
                    MovePath(Under(m_Trash, file), Under(m_Files, file));
                }
                if (files.Count > 0)
                {
                    DeletePath(Under(m_Trash, sp));
                    moved += files.Count;
                    Record("fname", sp, "tot_items_moved", moved.ToString());
                }
            }
        }

        /// <summary>Deletes for good what the trash holds under the --files-from items ("/" for all).</summary>
        private void EmptyTrash()
        {
            long deleted = 0;
            foreach (string item in ReadList(Option("files-from")).DefaultIfEmpty("/"))
            {
                string sp = ServerPath(item);
                foreach (string file in m_Trash == null ? new List<string>() : FilesUnder(m_Trash, sp))
                {
                    CheckStop();
                    DeletePath(Under(m_Trash, file));
                    DeletePath(Under(m_TrashVersions, file));
                    Record("fname", file, "tot_items_deleted", (++deleted).ToString());
                }
                foreach (string folder in new[] { m_Trash, m_TrashVersions }.Where(f => f != null && Directory.Exists(Under(f, sp))))
                {
                    foreach (string entry in Directory.GetFileSystemEntries(Under(folder, sp)))
                    {
                        DeletePath(entry);
                    }
                }
            }
        }

        /// <summary>Gives the --old-name item (and its versions) the --new-name.</summary>
        private void Rename()
        {
            string from = ServerPath(Option("old-name")), to = ServerPath(Option("new-name"));
            string source = Under(m_Files, from), target = Under(m_Files, to);
            if (from == "/" || to == "/" || (!File.Exists(source) && !Directory.Exists(source)))
            {
                throw new FileNotFoundException("No such file or directory: " + Option("old-name"));
            }
            if (File.Exists(target) || Directory.Exists(target))
            {
                throw new IOException("An item named " + to + " is already there");
            }
            MovePath(source, target);
            if (m_Versions != null)
            {
                MovePath(Under(m_Versions, from), Under(m_Versions, to));
            }
            Record("fname", to);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Stops the job when its terminate file ends in "3" (written after the start) or its cancel file exists;
        /// a backup holds here while the account's PAUSEBACKUP (IBCOMMON\account\IBServer.ini) is 1.
        /// </summary>
        private void CheckStop()
        {
            string term = Native(Option("terminate-file")), pause = "1";
            while (pause.Trim() == "1")
            {
                try
                {
                    if (term.Length > 0 && File.Exists(term) && File.GetLastWriteTime(term) >= m_Start && File.ReadAllText(term).Trim().EndsWith("3"))
                    {
                        throw new OperationCanceledException("Operation stopped");
                    }
                }
                catch (IOException)
                {
                }
                if (Option("cancel-file").Length > 0 && File.Exists(Native(Option("cancel-file"))))
                {
                    throw new OperationCanceledException("Operation cancelled");
                }
                pause = "0";
                if (m_Operation == "backup")
                {
                    m_Util.ReadUserProfile(m_AppPath + Util.IBCOMMON + "\\" + m_User + "\\", Util.IBWINSERVERINI, Util.ELMERAIDRIVE, "PAUSEBACKUP", ref pause);
                }
                if (pause.Trim() == "1")
                {
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// The version of a file to give back: older version n (1 the oldest), else for a snapshot
        /// the newest version modified by its end, else the current file; null when there is none.
        /// </summary>
        private static string PickVersion(string area, string versions, string sp, int version, DateTime? end)
        {
            List<string> all = OlderVersions(versions, sp);
            if (File.Exists(Under(area, sp)))
            {
                all.Add(Under(area, sp));
            }
            if (version > 0 && version <= all.Count)
            {
                return all[version - 1];
            }
            return end != null ? all.Where(v => File.GetLastWriteTime(v) <= end.Value).LastOrDefault() : all.LastOrDefault();
        }

        /// <summary>The older versions of a file, oldest first.</summary>
        private static List<string> OlderVersions(string versions, string sp)
        {
            string folder = versions == null ? null : Under(versions, sp);
            int number;
            if (folder == null || !Directory.Exists(folder))
            {
                return new List<string>();
            }
            return Directory.GetFiles(folder).Where(f => int.TryParse(Path.GetFileName(f), out number)).OrderBy(f => int.Parse(Path.GetFileName(f))).ToList();
        }

        /// <summary>The files of an area under a server path (the path itself for a file), as server paths.</summary>
        private static List<string> FilesUnder(string area, string sp)
        {
            string path = Under(area, sp);
            if (File.Exists(path))
            {
                return new List<string> { sp };
            }
            if (!Directory.Exists(path))
            {
                return new List<string>();
            }
            return Directory.GetFiles(path, "*", SearchOption.AllDirectories).Select(f => ServerPath(sp + "/" + f.Substring(path.Length))).OrderBy(f => f, StringComparer.Ordinal).ToList();
        }

        /// <summary>
        /// A path of the tree in server form: '/' separators, a Windows path as ConvertToUnixPath
        /// gives it, without the tree's root names "My Account" and "My Trash"; "/" for the root.
        /// </summary>
        private static string ServerPath(string path)
        {
            string text = (path ?? string.Empty).Trim().Replace('\\', '/');
            if (text.Length >= 2 && text[1] == ':')
            {
                text = Util.ConvertToUnixPath(text);
            }
            List<string> parts = text.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (parts.Count > 0 && (parts[0] == "My Account" || parts[0] == "My Trash"))
            {
                parts.RemoveAt(0);
            }
            return "/" + string.Join("/", parts);
        }

        /// <summary>Where a server path of the store lies in one of its folders.</summary>
        private static string Under(string folder, string serverPath)
        {
            return serverPath == "/" ? folder : Path.Combine(folder, serverPath.Substring(1).Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// The local path a backed-up file came from: the server path from its first folder that is
        /// a drive letter (Windows) or a folder at the root of this machine; null when none is.
        /// </summary>
        private static string OriginalPath(string sp)
        {
            string[] parts = sp.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length - 1; i++)
            {
                string rest = "/" + string.Join("/", parts, i, parts.Length - i);
                if (Path.DirectorySeparatorChar == '\\' ? parts[i].Length == 1 && Directory.Exists(parts[i] + ":\\") : Directory.Exists("/" + parts[i]))
                {
                    return Path.DirectorySeparatorChar == '\\' ? Util.ConvertToWinPath(rest) : rest;
                }
            }
            return null;
        }

        private static void EnsureFolder(string file)
        {
            if (!string.IsNullOrEmpty(Path.GetDirectoryName(file)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
            }
        }

        private static void CopyFile(string source, string target)
        {
            EnsureFolder(target);
            File.Copy(source, target, true);
            File.SetLastWriteTimeUtc(target, File.GetLastWriteTimeUtc(source));
        }

        /// <summary>Moves a file or folder, merging into a folder that is already there.</summary>
        private static void MovePath(string source, string target)
        {
            if (File.Exists(source))
            {
                DeletePath(target);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Move(source, target);
            }
            else if (Directory.Exists(source))
            {
                foreach (string entry in Directory.GetFileSystemEntries(source))
                {
                    MovePath(entry, Path.Combine(target, Path.GetFileName(entry)));
                }
                Directory.Delete(source, true);
            }
        }

        private static void DeletePath(string path)
        {
            if (path != null && File.Exists(path))
            {
                File.Delete(path);
            }
            else if (path != null && Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        /// <summary>The non-empty lines of a list file: UTF-16 with its byte order mark or UTF-8.</summary>
        private static List<string> ReadList(string file)
        {
            List<string> lines = new List<string>();
            string path = Native(file);
            if (path.Length > 0 && File.Exists(path))
            {
                using (StreamReader reader = new StreamReader(path, new UTF8Encoding(false), true))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Trim().Length > 0)
                        {
                            lines.Add(line.Trim());
                        }
                    }
                }
            }
            return lines;
        }

        /// <summary>The records of a cloud data file: no blank lines, no "#" lines.</summary>
        private static IEnumerable<string> DataLines(string file)
        {
            return File.Exists(file) ? File.ReadAllLines(file, Encoding.UTF8).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")) : Enumerable.Empty<string>();
        }

        /// <summary>A record "&lt;item name="value" .../&gt;" to standard output and the output file.</summary>
        private void Record(params string[] pairs)
        {
            StringBuilder record = new StringBuilder("<item");
            for (int i = 0; i < pairs.Length; i += 2)
            {
                record.Append(' ').Append(pairs[i]).Append("=\"").Append(Util.xmlCharConversion(pairs[i + 1] ?? string.Empty)).Append('"');
            }
            record.Append("/>\r\n");
            m_StdOut.Write(record.ToString());
            if (m_Output != null)
            {
                m_Output.Write(record.ToString());
            }
        }

        private string Option(string name)
        {
            string value;
            return m_Options.TryGetValue(name, out value) ? value : string.Empty;
        }

        private bool Flag(string name)
        {
            return m_Options.ContainsKey(name);
        }

        private static string Secret(Dictionary<string, string> secrets, string name)
        {
            string value;
            return secrets.TryGetValue(name, out value) ? value : string.Empty;
        }

        /// <summary>A path of the callers (which write '\') as this system's file calls take it.</summary>
        private static string Native(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? (path ?? string.Empty).Replace('\\', '/') : path ?? string.Empty;
        }

        private static string Time(DateTime time)
        {
            return time.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static string Clock(TimeSpan time)
        {
            return ((int)time.TotalHours).ToString("00") + time.ToString(@"\:mm\:ss", CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
