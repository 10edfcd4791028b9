/*
 * The transfer engine: command line and output format.
 *
 * EVSOperations runs every cloud and local transfer through the engine, a separate console
 * program in the exe folder whose file name is the resource value "EVSEXE". One engine run is
 * one operation. Its command line is
 *
 *     <exe folder>\<EVSEXE> --<operation> --args-file="<args>" --output-file="<out>"
 *         --error-file="<err>" [--<option>="<value>" ...]
 *
 * Options appear in the order below, each only when its value is set. A relative file name is
 * taken under the operation's temp folder, <app data folder>\<sLocalTemp>.
 *
 *     --terminate-file  file that the engine deletes when it ends
 *     --cancel-file     the engine stops, and fails, as soon as this file exists
 *     --files-from      list of items to work on, one path a line
 *     --source          source path (restore: the backed-up path; backup: the backup set)
 *     --dest            destination path
 *     --server-root     bucket (server root) of the device
 *     --device-id       device id;    --device-name   device nick name
 *     --port            server port;  --proxy         use the proxy settings (flag, no value)
 *     --retry           retry count;  --profile       Windows profile the run belongs to
 *     --rsync, --dedup, --local, --no-mirror, --trash, --original-location  (flags)
 *     --from, --to      snapshot period, as numbers (Util.DatetimeToLong)
 *
 * The secrets never go on the command line: the args file (UTF-8, one key=value a line) holds
 *     user=<account>   password=<password>   pvtkey=<private key, or DEFAULTACCOUNT>
 *
 * Operations, from the operation type the callers name (GlobalOperation.OpType) and the flags
 * of GlobalType.OperationTypes (a flag wins over the name):
 *     Backup --backup            Restore --restore           getquota --get-quota
 *     getquotafrom --quota-fromfile (flag getquotasizefrom)  getsize --get-size (getfoldersize)
 *     authlist --auth-list       search --search             versions --versions
 *     delete, dft --delete       archive cleanup --archive-cleanup      mto --move-to-original
 *     bandwidth_up --bandwidth-up   bandwidth_dn --bandwidth-down       getproperties --properties
 *     snap-shot --snapshots (snapshots)   emptyTrash --empty-trash (emptyTrash)
 *     reindex --reindex (reindex)         getdbtype --db-type         getdevicelist --list-devices
 *     any other name: "--" + the name in lower case, spaces as '-'.
 *
 * Output. The output file is UTF-8 text, one record a line, each record one self-closing
 * element whose attributes Client.Utility.Parser reads, e.g.
 *     <item message="SUCCESS" totalquota="10737418240" usedquota="2048" files_count="3"/>
 * Attributes by operation: get-quota message, desc, totalquota, usedquota, files_count;
 * quota-fromfile quota_used="<bytes> bytes", files_count; get-size message, desc, folder_size,
 * files_count; backup/restore progress fname, size, file_ver, cumsize, telapse, tleft, totpers,
 * totrfsize, trfrate, bckstart, type, username, bkpSetName (the closing summary line has desc);
 * auth-list fname, size, file_ver, mod_time, restype (F or D); search fname, size, file_ver,
 * ref_id, mod_time, restype; versions fname, size, ver, mod_time; delete fname,
 * tot_items_deleted; move-to-original fname, tot_items_moved; bandwidth trf_rate; properties
 * create_time, files_count, size; snapshots folder_size, files_count.
 * The engine also writes every record to its standard output; EVSOperations raises
 * AuthListOutputReceived with each such line as it comes (listings and reindex read them so).
 *
 * Errors. The engine exits with 0 on success. On failure it exits non-zero and writes the
 * reason as the first line of the error file, e.g. "encryption verification failed". That line
 * comes back in EVSAPIParameters.sErrors.
 */
namespace IDComponent.BackupRestore
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using IDComponent.AppResource;
    using IDComponent.Utility;

    /// <summary>
    /// Starts the transfer engine for one operation, with arguments built from
    /// <see cref="EVSAPIParameters"/>, and hands back its errors and streamed records.
    /// </summary>
    public class EVSOperations
    {
        /// <summary>Handler for each record the engine streams.</summary>
        public delegate void AuthListOutputHandler(String authlist);

        /// <summary>Raised for each record line the engine writes to its standard output.</summary>
        public event AuthListOutputHandler AuthListOutputReceived;

        private readonly string m_AppPath;
        private readonly string m_ExePath;
        private readonly bool m_IsRsync;

        public EVSOperations(string sAppPath, string sExePath, bool bIsRsyncUser)
        {
            m_AppPath = sAppPath ?? string.Empty;
            m_ExePath = sExePath ?? string.Empty;
            m_IsRsync = bIsRsyncUser;
        }

        /// <summary>
        /// Sets the flag of <paramref name="strucOptType"/> that belongs to the operation type name.
        /// </summary>
        public void InitializeOpStruct(string sOpType, ref GlobalType.OperationTypes strucOptType)
        {
            switch ((sOpType ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "getquota":
                    strucOptType.getquotasize = true;
                    break;
                case "getquotafrom":
                    strucOptType.getquotasizefrom = true;
                    break;
                case "getsize":
                    strucOptType.getfoldersize = true;
                    break;
                case "emptytrash":
                    strucOptType.emptyTrash = true;
                    break;
                case "reindex":
                    strucOptType.reindex = true;
                    break;
                case "snap-shot":
                    strucOptType.snapshots = true;
                    break;
            }
        }

        /// <summary>Runs the operation the parameters describe; true when the engine succeeded.</summary>
        public bool EVS_API_EXECUTE(EVSAPIParameters evsParams, object param)
        {
            return Execute(evsParams, evsParams.ServerRoot, evsParams.Globals == null ? string.Empty : evsParams.Globals.DeviceId, evsParams.DeviceName, param);
        }

        /// <summary>Runs the operation for the given device of the account.</summary>
        public bool EVS_API_EXECUTE(EVSAPIParameters evsParams, string sServerRoot, string sDeviceId, string sLocation, string sDeviceName, object param)
        {
            string serverRoot = string.IsNullOrEmpty(sServerRoot) ? evsParams.ServerRoot : sServerRoot;
            return Execute(evsParams, serverRoot, sDeviceId, string.IsNullOrEmpty(sDeviceName) ? evsParams.DeviceName : sDeviceName, param);
        }

        /// <summary>
        /// Builds the engine command line (without the engine path) and writes the args file.
        /// </summary>
        private string BuildArguments(EVSAPIParameters p, string sServerRoot, string sDeviceId, string sDeviceName, object param)
        {
            string tempFolder = Path.Combine(m_AppPath, p.sLocalTemp ?? string.Empty);
            Directory.CreateDirectory(tempFolder);

            string argsFile = FullPath(tempFolder, string.IsNullOrEmpty(p.sArgsFile) ? "EVSArgs.txt" : p.sArgsFile);
            StringBuilder secrets = new StringBuilder();
            secrets.Append("user=").Append(p.sUsername).Append("\n");
            secrets.Append("password=").Append(p.sPassword).Append("\n");
            secrets.Append("pvtkey=").Append(p.sPvtKey).Append("\n");
            File.WriteAllText(argsFile, secrets.ToString(), new UTF8Encoding(false));

            StringBuilder args = new StringBuilder();
            args.Append("--").Append(GetOperation(p));
            AddOption(args, "args-file", argsFile);
            AddOption(args, "output-file", FullPath(tempFolder, p.sOutputFile));
            AddOption(args, "error-file", FullPath(tempFolder, p.sErrorFile));
            AddOption(args, "terminate-file", FullPath(tempFolder, p.sTerminateFile));
            AddOption(args, "cancel-file", FullPath(tempFolder, p.sCancelFile));
            AddOption(args, "files-from", FullPath(tempFolder, p.sFilesFrom));
            AddOption(args, "source", string.IsNullOrEmpty(p.sDestinationPath) ? p.sSourcePath : p.sDestinationPath);
            AddOption(args, "dest", p.sDestPath);
            AddOption(args, "server-root", sServerRoot);
            AddOption(args, "device-id", sDeviceId);
            AddOption(args, "device-name", sDeviceName);
            AddOption(args, "port", p.sPORT);
            AddFlag(args, "proxy", p.bProxy);
            AddOption(args, "retry", p.nRetryCount > 0 ? p.nRetryCount.ToString() : string.Empty);
            AddOption(args, "profile", p.sProfileUser);
            AddFlag(args, "rsync", p.bIsRsyncUser || m_IsRsync);
            AddFlag(args, "dedup", p.bIsDedupServer);
            AddFlag(args, "local", p.bIsLocalBackup);
            AddFlag(args, "no-mirror", p.bNoMirror);
            AddFlag(args, "trash", p.bIsTrashOptimizedDB);
            AddFlag(args, "original-location", p.bOrgLocRestore);
            if (param is GlobalType.SnapshotDetail)
            {
                GlobalType.SnapshotDetail snapshot = (GlobalType.SnapshotDetail)param;
                AddOption(args, "from", Convert.ToString(Util.DatetimeToLong(snapshot.startDate)));
                AddOption(args, "to", Convert.ToString(Util.DatetimeToLong(snapshot.endDate)));
            }
            return args.ToString();
        }

        /// <summary>The engine option of the operation: a flag of the operation types wins over the name.</summary>
        private static string GetOperation(EVSAPIParameters p)
        {
            GlobalType.OperationTypes op = p.OperationTypes;
            if (op.getquotasizefrom)
            {
                return "quota-fromfile";
            }
            if (op.getquotasize)
            {
                return "get-quota";
            }
            if (op.getfoldersize)
            {
                return "get-size";
            }
            if (op.reindex)
            {
                return "reindex";
            }
            if (op.emptyTrash)
            {
                return "empty-trash";
            }
            if (op.snapshots)
            {
                return "snapshots";
            }
            string name = (p.sOpType ?? string.Empty).Trim().ToLowerInvariant();
            switch (name)
            {
                case "getquota": return "get-quota";
                case "getquotafrom": return "quota-fromfile";
                case "getsize": return "get-size";
                case "authlist": return "auth-list";
                case "dft": return "delete";
                case "mto": return "move-to-original";
                case "bandwidth_up": return "bandwidth-up";
                case "bandwidth_dn": return "bandwidth-down";
                case "getproperties": return "properties";
                case "snap-shot": return "snapshots";
                case "emptytrash": return "empty-trash";
                case "getdbtype": return "db-type";
                case "getdevicelist": return "list-devices";
            }
            return name.Replace(' ', '-').Replace('_', '-');
        }

        private bool Execute(EVSAPIParameters p, string sServerRoot, string sDeviceId, string sDeviceName, object param)
        {
            Util objUtil = new Util(m_AppPath, m_ExePath);
            p.sErrors = string.Empty;
            try
            {
                string tempFolder = Path.Combine(m_AppPath, p.sLocalTemp ?? string.Empty);
                string errorFile = FullPath(tempFolder, p.sErrorFile);
                if (!string.IsNullOrEmpty(errorFile) && File.Exists(errorFile))
                {
                    File.Delete(errorFile);
                }
                string arguments = BuildArguments(p, sServerRoot, sDeviceId, sDeviceName, param);

                ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(m_ExePath, GetEngineName()), arguments);
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;
                startInfo.RedirectStandardOutput = true;
                startInfo.StandardOutputEncoding = Encoding.UTF8;
                startInfo.WorkingDirectory = tempFolder;

                int exitCode;
                using (Process engine = Process.Start(startInfo))
                {
                    string line;
                    while ((line = engine.StandardOutput.ReadLine()) != null)
                    {
                        if (line.Trim().Length > 0 && AuthListOutputReceived != null)
                        {
                            AuthListOutputReceived(line);
                        }
                    }
                    engine.WaitForExit();
                    exitCode = engine.ExitCode;
                }

                if (!string.IsNullOrEmpty(errorFile) && File.Exists(errorFile))
                {
                    string[] lines = File.ReadAllLines(errorFile, Encoding.UTF8);
                    p.sErrors = lines.Length > 0 ? lines[0].Trim() : string.Empty;
                }
                if (exitCode != 0 && p.sErrors == string.Empty)
                {
                    p.sErrors = "Engine failed with exit code " + exitCode;
                }
                return exitCode == 0 && p.sErrors == string.Empty;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("EVS_API_EXECUTE: " + ex.Message);
                p.sErrors = ex.Message;
                return false;
            }
        }

        private static string GetEngineName()
        {
            string name = ResourceDictionary.Resources.GetResource("EVSEXE");
            return string.IsNullOrEmpty(name) ? "Engine.exe" : name;
        }

        private static string FullPath(string folder, string file)
        {
            if (string.IsNullOrEmpty(file))
            {
                return string.Empty;
            }
            return Path.IsPathRooted(file) || file.StartsWith("\\") ? file : Path.Combine(folder, file);
        }

        private static void AddOption(StringBuilder args, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                args.Append(" --").Append(name).Append("=\"").Append(value.TrimEnd('\\')).Append("\"");
            }
        }

        private static void AddFlag(StringBuilder args, string name, bool value)
        {
            if (value)
            {
                args.Append(" --").Append(name);
            }
        }
    }
}
