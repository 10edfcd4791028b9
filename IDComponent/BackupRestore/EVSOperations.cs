/*
 * The transfer engine: command line and output format.
 *
 * EVSOperations runs every cloud and local transfer through the engine, a separate console
 * program in the exe folder whose file name is the resource value "EVSEXE". One engine run is
 * one operation. Its command line is
 *
 *     <exe folder>/<EVSEXE> --<operation> --args-file="<args>" --output-file="<out>"
 *         --error-file="<err>" [--<option>="<value>" ...]
 *
 * Options appear in the order below, each only when its value is set, a trailing '\' cut off.
 * A relative file name is taken under the operation's temp folder, <app data folder>\<sLocalTemp>
 * (also the engine's working folder), except the terminate file, which is taken under the app data
 * folder, where the programs write it.
 *
 *     --terminate-file  sTerminateFile: the programs write "0" when they start a job and "3" to
 *                       stop it; the engine stops when it ends in "3" and leaves the file
 *                       (a backup holds while PAUSEBACKUP of IBCOMMON\<account>\IBServer.ini is 1)
 *     --cancel-file     sCancelFile: the engine stops, and fails, as soon as this file exists
 *     --files-from      sFilesFrom: the items, one path a line (UTF-16 with its byte order mark or
 *                       UTF-8; local Windows or server paths): backup and restore sets, the
 *                       paths to delete, put back, clean up or empty from the trash ("/" all).
 *                       A restore set's file line is "<path>:<size>", an older version's
 *                       "<path>_IBVERnnn:<size>" (version nnn, 001 the oldest); a folder line is
 *                       the path alone. A backup leaves out what the exclude lists of IBCOMMON
 *                       exclude (MFTEnumeration.ExcludedItems) in the folders of its set
 *     --source          sDestinationPath, else sSourcePath: the item of a listing, search (folder
 *                       and search text), versions, size or properties; "/" or the set for a
 *                       backup or restore; the portable folder for a reindex
 *     --dest            sDestPath: the server folder a backup goes to, the local folder a restore
 *                       goes to, the folder an auth-list lists
 *     --server-root     bucket (server root) of the device
 *     --device-id       the device: 5c0b<id>4b5z, the bare id or its server root
 *     --device-name     DeviceName (callers set the device id here too)
 *     --port            server port;  --proxy  use the proxy settings (flag, no value)
 *     --retry           retry count;  --profile  the Windows profile the run belongs to
 *     --session-file    sLoggedUser: the session log a backup or restore writes, in
 *                       IBCOMMON\<profile>\Session\Backup|Restore\
 *     --version         sFileVersion: the version of the file a restore gives back (0 the current)
 *     --portable-path   Globals.sPortablePath, for a local job: the user's local backups folder
 *     --old-name, --new-name   RenameDetail: the item a rename renames and its new path
 *     --start, --limit  SearchMethods.nStartVal and nMaxLimit, when Limit is set: the page of a
 *                       search (the results after ref_id "start", at most "limit")
 *     --rsync, --dedup, --local, --no-mirror (bNoMirror)   flags, no value, as are the next four
 *     --trash           bIsTrashOptimizedDB or SearchMethods.Trash: the job works in the trash
 *     --snapshot        SearchMethods.Snapshot or bIsSnapshotRestore; --snapshot-size
 *                       SearchMethods.snapshotSize: a snapshots run gives the size, not the list
 *     --original-location  bOrgLocRestore: a restore goes back to where the files came from
 *     --from, --to      the snapshot period when the param is a GlobalType.SnapshotDetail, as
 *                       numbers (Util.DatetimeToLong)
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
 *     rename --rename   last-index --last-index
 *     any other name: "--" + the name in lower case, spaces and '_' as '-' (the tray's mdt-check).
 *
 * Output. The engine writes each record to its standard output and to the output file (UTF-8),
 * one self-closing element a line ending in CRLF; EVSOperations raises AuthListOutputReceived
 * with each non-blank line as it comes, and the callers read the output file after the run.
 * Attributes by operation:
 *     get-quota        message="SUCCESS", desc, totalquota, usedquota (bytes), files_count
 *     quota-fromfile   quota_used="<bytes> bytes", files_count
 *     get-size         message, desc, folder_size, files_count
 *     properties       size="<bytes> bytes", files_count, create_time
 *     backup, restore  fname, size, file_ver, cumsize, totrfsize, totpers (whole percent),
 *                      telapse, tleft, trfrate, bckstart ("0" while sending), type (1 new, 2 changed), username,
 *                      bkpSetName, backedupFilesCount, remainingFilesCount; a status line has desc
 *     auth-list        fname, size, file_ver, mod_time, restype F|D, and the older form resname,
 *                      ver, lmd with restype 1 (file) for the trash; snapshots the same, the
 *                      older form without --dedup; with --snapshot-size folder_size, files_count
 *     search           fname (full path), size, file_ver, ref_id (position), mod_time, restype
 *     versions         fname, size, ver, mod_time
 *     delete, archive-cleanup, empty-trash   fname, tot_items_deleted
 *     move-to-original fname, tot_items_moved         rename  fname (the new path)
 *     bandwidth-*      trf_rate="<n> MB/s"            db-type  dbtype
 *     list-devices     server_root, device_id, nick_name, os, uid, loc, ip, bucket_ctime, bucket_type
 *     last-index       index, db_time                 reindex  fname, size, file_ver, mod_time, restype
 * A backup or restore also writes its session log (with a "Summary" section and "Files
 * considered for backup: N" / "Files considered for restore : N") and its operation log
 * IBCOMMON\<profile>\Session\LOGXML\<session>.xml.
 *
 * Errors. The engine exits with 0 on success. On failure it exits non-zero and writes the
 * reason as the first line of the error file, e.g. "encryption verification failed", "private
 * encryption key should have minimum 4 characters", "account has been cancelled" or "invalid
 * username or password". That line comes back in EVSAPIParameters.sErrors.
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
            AddOption(args, "terminate-file", FullPath(m_AppPath, p.sTerminateFile));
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
            AddOption(args, "session-file", p.sLoggedUser);
            AddOption(args, "version", p.sFileVersion);
            AddOption(args, "portable-path", p.bIsLocalBackup && p.Globals != null ? p.Globals.sPortablePath : string.Empty);
            AddOption(args, "old-name", p.RenameDetail.sOldName);
            AddOption(args, "new-name", p.RenameDetail.sNewName);
            AddOption(args, "start", p.SearchMethods.Limit ? p.SearchMethods.nStartVal.ToString() : string.Empty);
            AddOption(args, "limit", p.SearchMethods.Limit ? p.SearchMethods.nMaxLimit.ToString() : string.Empty);
            AddFlag(args, "no-mirror", p.bNoMirror);
            AddFlag(args, "trash", p.bIsTrashOptimizedDB || p.SearchMethods.Trash);
            AddFlag(args, "snapshot", p.SearchMethods.Snapshot || p.bIsSnapshotRestore);
            AddFlag(args, "snapshot-size", p.SearchMethods.snapshotSize);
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

                ProcessStartInfo startInfo = new ProcessStartInfo(Util.NativePath(Path.Combine(m_ExePath, GetEngineName())), arguments);
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;
                startInfo.RedirectStandardOutput = true;
                startInfo.StandardOutputEncoding = Encoding.UTF8;
                startInfo.WorkingDirectory = Util.NativePath(tempFolder);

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
