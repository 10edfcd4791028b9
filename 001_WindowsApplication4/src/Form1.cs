/*
 * Runs Exchange database and mailbox backup and restore as a single-instance command-line process:
 * the constructor reads a mode from the arguments, runs it, then ends the process. Database backup
 * gathers database paths and volumes through the Exchange PowerShell snap-in into the fields
 * datainfo and volumes. It then runs diskshadow with a generated script that creates shadow copies
 * and pauses in a VBScript wait loop, while the native library copies EDB, log and checkpoint
 * files from the shadow devices. Database restore drives diskshadow the same way, restores each
 * database during the pause, then mounts them. The pause lasts while VSS_status.txt holds 1 and
 * ends once it holds 2. Cluster modes share one runspace from runspace() to issue and poll mailbox
 * export and import requests.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Management.Automation.Runspaces;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Net;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;


namespace WindowsApplication4
{
   
    public class Form1 : Form
    {
        /// <summary>
        /// Called by exchange_database with a handle of 0 and true for the last flag. Only the EDB
        /// path is marshalled as a wide string; the backup path uses the default ANSI string
        /// marshalling of DllImport.
        /// </summary>
        [DllImport("ExchangeAPI64.dll")]
        static extern bool DoEdbBackup(long Handle, [MarshalAs(UnmanagedType.LPWStr)] string Edbpath, string backuppath, bool vssbackup);

        /// <summary>
        /// Called once per database after the checkpoint is read. It receives the database's backup
        /// subfolder, the log folder on the shadow device and a relative name built from database,
        /// log prefix and checkpoint. All strings use the default ANSI marshalling.
        /// </summary>
        [DllImport("ExchangeAPI64.dll")]
        static extern bool DoLogBackup(string backuppath, string logpath, string database,  bool vssbackup);

        [DllImport("ExchangeAPI64.dll")]
        static extern bool DoCheckFileBackup(char[] logpath, char[] bkpath, char[] chkprefix, int version);

        /// <summary>
        /// Called by Do_EdbRestore, which passes 0 for the 64-bit handle, 1 for the version and
        /// true for the last flag.
        /// </summary>
        [DllImport("ExchangeRestore64.dll")]
        static extern bool RestoreEDBFile(long Handle,string cEdbFilePath, string database, string cBackupINIPath, Int32 g_nVersion, bool vssbackup);

        /// <summary>
        /// Its result is what Do_LogRestore returns, and ExchangeRestore mounts only the databases
        /// for which it was true.
        /// </summary>
        [DllImport("ExchangeRestore64.dll")]
        static extern bool Exchange2010LogfileRestore(string logfile, string database, string cBkpINIFilePath, bool vssbackup);

        /// <summary>
        /// exchange_database uses this check and Directoryexists on shadow-copy device paths to
        /// find which device holds a database's files.
        /// </summary>
        [DllImport("ExchangeAPI64.dll")]
        static extern bool Filexists(string pzPath);

        [DllImport("ExchangeAPI64.dll")]
        static extern bool Directoryexists(string pzpath);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetShortPathName(
         [MarshalAs(UnmanagedType.LPTStr)] string path,
        [MarshalAs(UnmanagedType.LPTStr)] System.Text.StringBuilder shortPath,
         int shortPathLength);

        /// <summary>
        /// ChkfileBackup calls this with bFailIfExists set to true, so an existing checkpoint copy
        /// at the target is kept and the call returns false.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern bool CopyFile(string lpExistingFileName, string lpNewFileName, bool bFailIfExists);

        /// <summary>
        /// Used for every INI write in this class, both to ExchBackupINI.ini in the backup folder
        /// and to ExchTreeInfo.ini in the application folder. No CharSet is set, so strings go
        /// through the ANSI marshalling.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern Int64 WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// Fills retVal with the stored value, or with def when the key is absent, cut to size
        /// minus one characters. The callers here pass 255, so longer values come back truncated.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern Int32 GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, Int32 size, string filePath);

        /// <summary>
        /// Called on a failed shadow copy to end diskshadow. Only the first process returned by the
        /// name lookup is killed. When none is running, indexing the empty array throws and the
        /// empty catch swallows it.
        /// </summary>
        public void kill_diskshadow()
        {
            try
            {
                Process[] kills = Process.GetProcessesByName("diskshadow");
                kills[0].Kill();
            }
            catch (Exception ex)
            {
            }
            try
            {
                Process[] kills = Process.GetProcessesByName("diskshadow.exe");
                kills[0].Kill();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Drive roots such as "E:" recorded by GetDiskExposerure; CreateEndShadowScript turns each
        /// into a delete-shadows line.
        /// </summary>
        ArrayList arr_Exposedisk = new ArrayList();
        /// <summary>
        /// Distinct upper-case drive prefixes such as "D:" of every EDB file and log folder.
        /// ExchangeDatabaseBackup fills it and CreateDiskShadowScript turns each entry into an Add
        /// volume line. Inside its loop, exchange_database declares a local of the same name that
        /// hides this field.
        /// </summary>
        ArrayList volumes = new ArrayList();
        /// <summary>
        /// Maps a database name to its EDB path, log folder path and log prefix, joined by
        /// character 8. ExchangeDatabaseBackup fills it and exchange_database splits it.
        /// Hashtable.Add throws on a repeated name.
        /// </summary>
        Hashtable datainfo = new Hashtable();
        /// <summary>
        /// Names of mounted databases appended by mount_databases; exchange_database backs up only
        /// databases listed here.
        /// </summary>
        ArrayList mountdb = new ArrayList();
        /// <summary>
        /// Base folder for the IBCOMMON trace, status and script files. The constructor sets it
        /// before any mode runs, and every helper that builds a path from it depends on that order.
        /// </summary>
        string Applocation = "";
        /// <summary>
        /// Log file prefix of the database being handled. ExchangeDatabaseBackup leaves the last
        /// database's prefix here, and exchange_database overwrites it for each database before
        /// use.
        /// </summary>
        string logprefix = "";
        /// <summary>
        /// Backup path as it was before getbackuppath rewrote it. ClusterBackup prefixes it to the
        /// organizational-unit folders it creates for each mailbox.
        /// </summary>
        string dynamic_path = "";
        /// <summary>
        /// Dispatches the whole program. It claims the single-instance mutex, resolves the
        /// application folder, runs every mode named on the command line in argument order and ends
        /// the process. Any exception that escapes a mode is written to the VSS trace by the outer
        /// catch.
        /// </summary>
        public Form1()
        {
            try
            {
                string appGuid = "c0a76b5a-12ab-45c5-b9d9-d693faa6e7b9";
               String[] arguments = Environment.GetCommandLineArgs();
                // The Global\ prefix makes the mutex visible across sessions. WaitOne(0) returns
                // at once, so a second instance exits immediately instead of waiting for the first
                // to finish.
                instanceMutex = new Mutex(false, @"Global\" + appGuid);
                if (!instanceMutex.WaitOne(0, false))
                { Environment.Exit(0); }
                Applocation = System.Windows.Forms.Application.StartupPath;
                // When IBLocalAppPath.txt sits next to the executable, its first line replaces the
                // startup folder as the base for all IBCOMMON paths.
                if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\IBLocalAppPath.txt"))
                {
                    using (StreamReader sr = new StreamReader(System.Windows.Forms.Application.StartupPath + "\\IBLocalAppPath.txt"))
                    {
                        string localval = sr.ReadLine();
                        sr.Close();
                        Applocation = localval;
                    }
                }
                // Each argument is compared against every mode name. That includes the executable
                // path at index 0 and the positional values, so a positional value equal to a mode
                // name would run that mode too. Modes that take inputs read them from fixed
                // indexes 2 and 3, so the mode name is expected at index 1.
                foreach (string val in arguments)
                {
                    // Mode 0 writes server and database names to ExchTreeInfo.ini.
                    // Fillexchangetreeview ends the process itself, so no later argument is
                    // handled.
                    if (val == "0")
                    { Fillexchangetreeview(); }
                    // Mode 1 takes the file listing databases to back up at index 2 and the backup
                    // folder at index 3. The folder is joined to file names by plain
                    // concatenation, so it needs a trailing separator.
                    if (val == "1")
                    {
                        string file_path = "";
                        string Backup_path = "";
                        // With too few arguments this indexing throws IndexOutOfRangeException,
                        // which skips every remaining mode through the outer catch.
                        if (arguments[2].ToString() != "")
                        {
                            file_path = arguments[2].ToString();
                        }
                        if (arguments[3].ToString() != "")
                        {
                            Backup_path = arguments[3].ToString();
                        }
                        ExchangeDatabaseBackup(file_path, Backup_path);
                    }
                    // Mode 3 takes the backup folder at index 2; it holds the per-database
                    // subfolders and ExchBackupINI.ini. Index 3 is a file of database names
                    // separated by character 8. Generated script files are removed afterwards
                    // whatever the restore returned.
                    if (val == "3")
                    {
                        string Backuppath = "";
                        string databasename = "";
                        if (arguments[2].ToString() != "")
                        {
                            Backuppath = arguments[2].ToString();
                        }
                        if (arguments[3].ToString() != "")
                        {
                            databasename = arguments[3].ToString();
                        }
                        ExchangeRestore(Backuppath, databasename);
                        deletefiles();
                    }

                    if (val == "4")
                    { FillMailboxfortree(); }

                    // runspace() opens the shared cluster runspace first. BackupclusterMailbox
                    // then grants the role in its own separate runspace.
                    if (val == "InitiateBkRs")
                    {
                        runspace();
                        BackupclusterMailbox();
                    }

                    // ClusterRestore takes the target mailbox at index 2 and the PST file path at
                    // index 3; the path may be local or UNC.
                    if (val == "ClusterRestore")
                    {
                        try
                        {
                            DateTime epNumber = DateTime.Now;
                            // Ticks makes the job name differ on every run, so the
                            // Get-MailboxImportRequest -Name lookup below finds only this request.
                            string jobName = "ID" + epNumber.Ticks;
                            string[] Commandline = Environment.GetCommandLineArgs();
                            runspace();
                            // This check only writes a trace. With fewer than four arguments the
                            // Commandline[3] access below throws, and the empty catch ends this
                            // mode silently.
                            if (Commandline.Length < 2)
                            {
                                writetraceforcluster("Invalid Commandline arguements ");
                            }
                            string path = Commandline[3].ToString();
                            // Rewrites the file path into the forward-slash administrative-share
                            // form that the import cmdlet receives; getbackuppath shows a traced
                            // example.
                            getbackuppath(ref path);
                            writetraceforcluster("Started the Cluster Mailbox restore " + Commandline[2].ToString());
                            // Mailbox and path are passed as session variables rather than spliced
                            // into the command text, so spaces or quotes in them cannot break the
                            // command. Only the generated job name is placed in the text.
                            runSpace_cluster.SessionStateProxy.SetVariable("restoreMailbox", Commandline[2].ToString());
                            runSpace_cluster.SessionStateProxy.SetVariable("restoreFilePath", path);
                            string cmd = "New-MailboxImportRequest -Mailbox $restoreMailbox -Name " + jobName + " -FilePath $restoreFilePath -TargetRootFolder / -baditemlimit 200 -AcceptLargeDataLoss";
                            writetraceforcluster("Commands of Exchange 2013 " + cmd);
                            Pipeline pipeline = runSpace_cluster.CreatePipeline(cmd);
                            Collection<PSObject> psOutput = pipeline.Invoke();
                            // An empty result from New-MailboxImportRequest means no request was
                            // created, so there is nothing to poll.
                            if (psOutput.Count > 0)
                            {
                                bool commandexec = false;
                                // Polls once a second. The loop ends when a request reports a
                                // status containing "Completed" or "Failed", or when the request
                                // can no longer be found.
                                while (true)
                                {
                                    String CheckCommand = "Get-MailboxImportRequest -Name " + jobName;
                                    Pipeline CheckDomainpipe = runSpace_cluster.CreatePipeline(CheckCommand);
                                    Collection<PSObject> psOutputCheckDomain = CheckDomainpipe.Invoke();
                                    if (psOutputCheckDomain.Count > 0)
                                    {
                                        foreach (PSObject resultObj in psOutputCheckDomain)
                                        {
                                            // A Status of Queued keeps the loop polling.
                                            // "Completed" or "Failed" ends it.
                                            string status = resultObj.Properties["Status"].Value.ToString();
                                            if (status.Contains("Completed"))
                                            {
                                                writetraceforcluster("completed the restore operaion for user :: " + Commandline[2].ToString());
                                                commandexec = true;
                                                // This break only leaves the foreach. commandexec
                                                // carries the outcome out so the check after the
                                                // foreach can leave the while loop.
                                                break;
                                            }
                                            if (status.Contains("Failed"))
                                            {
                                                writetraceforcluster("Failed the restore operaion for user :: " + Commandline[2].ToString());
                                                commandexec = true;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        writetraceforcluster("Failed completed the restore operaion for user due to restore cmd failure:: " + Commandline[2].ToString());
                                        break;
                                    }

                                    if (commandexec)
                                    {
                                        break;
                                    }
                                    Thread.Sleep(1000);
                                }
                            }
                            else
                            {
                                string I = "failed to Communicate with the Mailbox database";
                                writetraceforcluster(I);
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    // ClusterBackup takes a settings file at index 2, read by getdatabaseusers.
                    // Afterwards value1 holds the server, value2 the domain, value3 the
                    // ';'-separated selection and value4 the converted backup path.
                    if (val == "ClusterBackup")
                    {
                        string value1 = "";
                        string value2 = "";
                        string value3 = "";
                        string value4 = "";
                        string[] Commandline = Environment.GetCommandLineArgs();
                        runspace();
                        writetraceforcluster("Started Cluster Mailbox backup");
                        // Cleared here because getdatabaseusers sets it again, through
                        // getbackuppath, to the unconverted backup path.
                        dynamic_path = "";
                        getdatabaseusers(Commandline[2].ToString(),ref value1, ref value2, ref value3, ref value4);
                        List<string> arraymailbox = new List<string>();
                        #region Files
                        // Each entry containing a backslash adds the text after its first
                        // backslash as a mailbox name; "US_X\alice" adds "alice". Entries without
                        // a backslash, or with nothing after it, add nothing.
                        if (value3.Contains("US_"))
                        {
                            string[] users =value3.Split(';');
                            for (int i = 0; i < users.Length; i++)
                            {
                                if (users[i].Contains(@"\"))
                                {
                                    string[] namesparate = users[i].Split(@"\".ToCharArray());
                                    if (namesparate.Length > 1 && namesparate[1].Length > 0) { 
                                    arraymailbox.Add(namesparate[1]);
                                    }
                                }
                            }
                        }
                        #endregion
                        #region Mailbox
                        // Each non-empty entry loses its first three characters and any leading or
                        // trailing backslashes. The rest is a database name whose mailboxes
                        // Getclustermailbox appends as "OU/Name". Both prefix tests look at the
                        // whole value3 string, so if both prefixes occur, every entry goes through
                        // both loops.
                        if (value3.Contains("MB_"))
                        {
                            string[] users = value3.Split(';');
                            if (users.Length > 0)
                            {
                                for (int i = 0; i < users.Length; i++)
                                {
                                    if (users[i].Length > 0)
                                    {
                                        string user = users[i].Substring(3);
                                        if (user.Length > 0)
                                        {
                                            user=user.Trim(@"\".ToCharArray());
                                            Getclustermailbox(user, value1, ref arraymailbox);
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                        // Cancellation is checked once after gathering and again before each
                        // mailbox. A cancel returns from the constructor and leaves the remaining
                        // mailboxes unexported.
                        if (Checkforclustercancel())
                        {
                            arraymailbox.Clear();
                            return;
                        }
                        if (arraymailbox.Count > 0)
                        {

                            for (int i = 0; i < arraymailbox.Count; i++)
                            {
                                bool permission = true;
                                if (!permission)
                                {
                                    writetraceforcluster("Mailbox permission for backup/restore operation is not granted :: " + arraymailbox[i]);
                                    writetraceforcluster("Unable to perform the Mailbox backup/restore operation. Please grant the mailbox permission from the link  https://www.backupvendor.example/online-backup-exchange-server/exchange_brickrights");
                                }
                                if (Checkforclustercancel())
                                {
                                    arraymailbox.Clear();
                                    return;
                                }
                                if (permission)
                                {
                                    // Directory.Delete without the recursive flag removes the
                                    // folder only when it is empty. A non-empty folder throws, the
                                    // catch keeps it, and its earlier exports stay.
                                    if (System.IO.Directory.Exists(value4))
                                    {
                                        try
                                        {
                                            System.IO.Directory.Delete(value4);
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }
                                    if (!System.IO.Directory.Exists(value4))
                                    {
                                        try
                                        {
                                            System.IO.Directory.CreateDirectory(value4);
                                        }
                                        catch (Exception ex)
                                        {
                                            writetraceforcluster("Directory creation error1" + ex.ToString());
                                        }
                                    }
                                    string name = "";
                                    string path = "";
                                    string dir = "";
                                    // Names from Getclustermailbox look like
                                    // "corp.local/Users/alice". That gives dir "corp.local/Users"
                                    // and name "alice", and creates the folder dynamic_path +
                                    // "corp.local\Users".
                                    if (arraymailbox[i].Contains("/"))
                                    {
                                        path = arraymailbox[i];
                                        writetraceforcluster("Directory creation path::" + path);
                                        name = arraymailbox[i];
                                        if (name.Contains("/"))
                                        {
                                            writetraceforcluster("Directory creation path1::" + path);
                                            int index = name.LastIndexOf('/');
                                            // A slash at index 0 leaves dir empty and name
                                            // unchanged. createdirname then stays empty,
                                            // CreateDirectory throws, and the error is traced and
                                            // passed over.
                                            if (index >= 0)
                                            {
                                                dir = name.Substring(0, index);
                                            }
                                            if (index > 0)
                                            {
                                                name = name.Substring(index + 1);
                                            }
                                            writetraceforcluster("Directory creation path1::" + name);
                                        }
                                        string createdirname = "";
                                        if (dir.Length > 0)
                                        {
                                            string tempdir = dir.Replace('/', '\\');
                                            createdirname = dynamic_path + tempdir;
                                        }
                                        try
                                        {
                                            writetraceforcluster("Directory creation path1 createdirname::" + createdirname);
                                            System.IO.Directory.CreateDirectory(createdirname);
                                        }
                                        catch (Exception ex)
                                        {
                                            writetraceforcluster("Directory creation error2" + ex.ToString());
                                        }
                                    }
                                    else
                                    {
                                        name = arraymailbox[i];
                                    }
                                    // A slashed name keeps its full OU path in the PST name, e.g.
                                    // value4 + "corp.local/Users/alice.pst". Plain names from the
                                    // US_ branch give value4 + "alice.pst".
                                    if (path.Length > 1)
                                    {
                                        BackupReplicationMailbox(arraymailbox[i], value1, value4 + path + ".pst");
                                    }
                                    else
                                    {
                                        BackupReplicationMailbox(arraymailbox[i], value1, value4 + name + ".pst");
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached after every argument has been handled; the process exits with code 0
                // whatever each mode returned.
                Environment.Exit(0);
                InitializeComponent();
            }
            catch (Exception ex) { writetrace("Error in Form1 : " + ex.ToString(), 2); }
        }
        /// <summary>
        /// Scans every interface of the given type that is up and keeps its IPv4 unicast addresses.
        /// With several matches the last one enumerated is returned; with none, or on an error, the
        /// result is an empty string.
        /// </summary>
        public string GetLocalIPv4(NetworkInterfaceType _type)
        {
            string output = "";
            try { 
            foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (item.NetworkInterfaceType == _type && item.OperationalStatus == OperationalStatus.Up)
                {
                    foreach (UnicastIPAddressInformation ip in item.GetIPProperties().UnicastAddresses)
                    {
                        if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            output = ip.Address.ToString();
                        }
                    }
                }
            }
            }
            catch (Exception ex)
            {
                writetraceforcluster("error in getting IP "+ex.ToString());
            }
            return output;
        }
        /// <summary>
        /// Converts a backup path into a forward-slash form for the cluster cmdlets and saves the
        /// unconverted input in dynamic_path. The result is written back through the ref parameter.
        /// </summary>
        void getbackuppath(ref string backuppath)
        {
            try
            {
                writetraceforcluster("backup Consideration ::"+backuppath);
                bool unc = false;
                // A path starting with a backslash counts as UNC and only has its separators
                // flipped; \\srv\share\bk becomes //srv/share/bk.
                if (backuppath.StartsWith(@"\"))
                {
                    unc = true;
                }
                string strHostName = Dns.GetHostName();
                IPHostEntry ipEntry = Dns.GetHostEntry(strHostName);
                IPAddress[] addr = ipEntry.AddressList;
                string Computername = Environment.MachineName;
                // The input is stored before rewriting, so ClusterBackup can still create folders
                // through the local form.
                dynamic_path = backuppath;
                backuppath = backuppath.Replace(':', '$');
                backuppath = backuppath.Replace("\\", "/");
                if (unc)
                {
                    backuppath = backuppath;
                }
                else
                {
                    // On host HOST, D:\Backups\ becomes D$\Backups\, then D$/Backups/, and finally
                    // ////HOST//D$/Backups/, the administrative-share form of the same folder.
                    backuppath = "////" + Computername + "//" + backuppath;
                }
            }
            catch (Exception ex)
            {
                writetraceforcluster("backup Consideration error::" + ex.ToString());
            }
            writetraceforcluster("backup Consideration after conversion::" + backuppath);
        }
        /// <summary>
        /// Creates the shared runspace used by Getclustermailbox, checkMailboxRights,
        /// BackupReplicationMailbox, removeclustermailbox and the ClusterRestore loop, so it must
        /// run before them. The snap-in warning is not inspected. If opening fails, the error is
        /// traced, and the later cluster calls fail inside their own catch blocks.
        /// </summary>
        void runspace()
        {
            try
            {
                rsconfig_cluster = RunspaceConfiguration.Create();
                PSSnapInException snapInException_cluster = null;
                rsconfig_cluster.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.E2010", out snapInException_cluster);
                runSpace_cluster = RunspaceFactory.CreateRunspace(rsconfig_cluster);
                runSpace_cluster.Open();
               
            }
            catch (Exception ex)
            {
                writetraceforcluster("error in runspace " + ex.ToString());
            }
        }
        /// <summary>
        /// Appends one "OrganizationalUnit/Name" entry for each mailbox in the given database to
        /// the caller's list. The database name goes in as a session variable. A cancel seen after
        /// the query clears the whole list, including entries the caller added earlier, so
        /// ClusterBackup then has nothing to export.
        /// </summary>
        void Getclustermailbox(string database, string server, ref List<string> arraymailbox)
        {
            try
            {
                if (Checkforclustercancel())
                {
                    return;
                }
                
                runSpace_cluster.SessionStateProxy.SetVariable("clusterDatabase", database);
                string CheckCommand = "Get-mailbox -database $clusterDatabase";
                Pipeline CheckDomainpipe = runSpace_cluster.CreatePipeline(CheckCommand);
                Collection<PSObject> psOutputCheckDomain = CheckDomainpipe.Invoke();
                if (psOutputCheckDomain.Count > 0)
                {
                    foreach (PSObject resultObj in psOutputCheckDomain)
                    {
                        // If either property is missing, Value is null and ToString throws. The
                        // empty catch then stops adding the remaining mailboxes of this database.
                        string cnvalue= resultObj.Properties["OrganizationalUnit"].Value.ToString();
                        string mailbox = resultObj.Properties["Name"].Value.ToString();
                        arraymailbox.Add(cnvalue + "/" + mailbox);
                    }
                }
                if (Checkforclustercancel())
                {
                    arraymailbox.Clear();
                    return;
                }
                    
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Reads the whole settings file and splits it on two consecutive character-8 separators.
        /// Field 1 is the server, field 2 the domain, field 11 the selection and the last field the
        /// backup path, which getbackuppath then converts (also setting dynamic_path). A file with
        /// fewer than twelve fields throws at index 11; the empty catch then leaves users and
        /// backuppath as they were.
        /// </summary>
        void getdatabaseusers(string filepath,ref string servername,ref string domain,ref string users,ref string backuppath)
        {
            try
            {
                using (StreamReader s = new StreamReader(filepath))
                {
                    char rchar = (char)8;
                    if (s != null)
                    {
                        string content = s.ReadToEnd();
                        s.Close();
                        // Character 8 has no special meaning in a regular expression, so "a" + 8 +
                        // 8 + "b" splits into "a" and "b".
                        string[] backupstrings = Regex.Split(content, rchar.ToString() + rchar.ToString());
                        servername = backupstrings[1];
                        domain = backupstrings[2];
                        users = backupstrings[11];
                        backuppath = backupstrings[backupstrings.Length - 1];
                        getbackuppath(ref backuppath);
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Restores databases from a VSS backup folder. It checks that every requested database is
        /// dismounted and allows file restore, then starts diskshadow with a restore script. While
        /// diskshadow waits, it restores each database's EDB and logs through the native library.
        /// It then releases diskshadow, mounts the restored databases and records the outcome in
        /// mount.txt, mountfailure.txt or Restorefailure.txt under IBCOMMON.
        /// </summary>
        bool ExchangeRestore(string Backuppath, String databasename)
        {
            try
            {
                // Deleting the VSS trace here means it holds only this restore's lines.
                if (File.Exists(Applocation + "\\IBCOMMON\\ExchangeVSS_Trace.txt"))
                {
                    File.Delete(Applocation + "\\IBCOMMON\\ExchangeVSS_Trace.txt");
                }
                string Scrippath = Applocation + "\\IBCOMMON\\";
                string databasestatus = "";
                string backpugroup = "";
                // Only dismounted databases that allow file restore are eligible. Any requested
                // name outside this set stops the restore before diskshadow starts.
                string cmdstring = "Get-Mailboxdatabase  -status |  Where-Object { $_.mounted -eq $false} | where-Object{ $_.AllowFileRestore -eq $true}";
                string cmd2 = "Get-PublicFolderdatabase -status |  Where-Object { $_.mounted -eq $false} | where-Object{ $_.AllowFileRestore -eq $true}";
                RunspaceConfiguration rsconfig = RunspaceConfiguration.Create();
                PSSnapInException snapInException = null;
                rsconfig.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.E2010", out snapInException);
                Runspace runSpace = RunspaceFactory.CreateRunspace(rsconfig);
                runSpace.Open();
                Pipeline pipeline = runSpace.CreatePipeline(cmdstring);
                Pipeline pipeline1 = runSpace.CreatePipeline(cmd2);
                Collection<PSObject> psOutput = pipeline.Invoke();
                Collection<PSObject> psOutput3 = pipeline1.Invoke();
                    if (File.Exists(databasename))
                    {
                        StreamReader sr = new StreamReader(databasename);
                        databasestatus = sr.ReadToEnd();
                        sr.Close();
                    }
                    // The request file separates names with character 8. Empty entries, such as
                    // one from a trailing separator, are skipped by every loop below.
                    string[] datas = databasestatus.Split((char)8);
                    ArrayList databasehashtable = new ArrayList();
                    ArrayList mountfaileddbs = new ArrayList();
                ArrayList mountdbs = new ArrayList();
                foreach (PSObject resultObj in psOutput)
                {
                    string value = resultObj.Properties["Name"].Value.ToString();
                    databasehashtable.Add(value);
                }
                foreach (PSObject resultObj in psOutput3)
                {
                    string value = resultObj.Properties["Name"].Value.ToString();
                    databasehashtable.Add(value);
                }
                for (int ind = 0; ind < datas.Length; ind++)
                {
                    if (datas[ind] != "" && !databasehashtable.Contains(datas[ind]))
                    {
                        mountfaileddbs.Add(datas[ind]);
                    }
                }
                // Restorefailure.txt is created if needed and overwritten with 2. The method
                // returns before any file is restored.
                if (mountfaileddbs.Count > 0)
                {
                    if (!System.IO.File.Exists(Applocation + "\\IBCOMMON\\Restorefailure.txt"))
                    {
                        using (FileStream fs = System.IO.File.Create(Applocation + "\\IBCOMMON\\Restorefailure.txt"))
                        {
                            fs.Close();
                        }
                    }
                    using (StreamWriter wrr = new StreamWriter(Applocation + "\\IBCOMMON\\Restorefailure.txt"))
                    {
                        wrr.Write(2);
                        wrr.Close();
                    }
                    return false;
                }
                // The metadata cab is copied to a path relative to the current directory, the same
                // relative path that the restore script's load metadata line uses.
                if (File.Exists(Backuppath + "ib-data.cab"))
                {
                    System.IO.File.Copy(Backuppath + "ib-data.cab", "IBCOMMON\\ib-data.cab", true);
                }
                backpugroup = createrestorescript(Backuppath, Scrippath);
                // Three files are written: the script, the vssdisk.cmd it runs between begin and
                // end restore, and the vss_wait.vbs that the command waits on.
                using (StreamWriter wr = new StreamWriter(Scrippath + "VSS_restore.dsh"))
                {
                    wr.Write(backpugroup);
                    wr.Close();
                }
                using (StreamWriter wr = new StreamWriter("IBCOMMON\\vssdisk.cmd"))
                {
                    wr.Write("START /Wait wscript " + '"' + Scrippath + "vss_wait.vbs" + '"');
                    wr.Close();
                }
                Create_waitscript(Scrippath);
                string getshadowstring = "-s " + '"' + Scrippath + "VSS_restore.dsh" + '"';
                ProcessStartInfo info = new ProcessStartInfo(Environment.SystemDirectory + "\\diskshadow.exe", getshadowstring);
                info.UseShellExecute = false;
                info.ErrorDialog = false;
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                Process proc = Process.Start(info);
                System.IO.StreamReader reader = proc.StandardOutput;
                string line = "";
                string lineval = "The restore operation has started. Please issue END RESTORE when it is complete";
                // Writing 1 before reading output keeps vss_wait.vbs looping, so diskshadow stays
                // paused at its exec step until this file holds 2.
                using (StreamWriter wrr = new StreamWriter(Scrippath + "VSS_status.txt"))
                {
                    wrr.Write("1");
                    wrr.Close();
                }
                string loopcont = "1";
                string consoleout = "";
                // Reads diskshadow output until the line saying the restore has started. If the
                // output ends first, diskshadow has quit and the method returns false at once.
                do
                {
                    loopcont = "1";
                    line = reader.ReadLine();
                    consoleout = consoleout + line+"\r\n";
                    if (line == null)
                        loopcont = "5";
                    if (line == null)
                    {
                        return false;
                    }
                    writetrace(line, 2);
                    if (line.Contains(lineval))
                    {
                        loopcont = "5";
                        writetrace("Exit from the diskshadow with null", 2);
                    }
                } while (loopcont != "5");
                writetrace(consoleout, 2);
                // During the pause each requested database is restored from Backuppath\<name>\ and
                // its logs from Backuppath\<name>\Log Files\, both using ExchBackupINI.ini from
                // the backup folder. Only databases whose log restore returned true are queued for
                // mounting.
                for (int jk = 0; jk < datas.Length; jk++)
                {
                    if (datas[jk] != "")
                    {
                        string newpath = "";
                        string currentpath = "";
                        string databasebackup = "";
                        databasebackup = null;
                        databasebackup = datas[jk];
                        newpath = null;
                        newpath = Backuppath + databasebackup + "\\";
                        currentpath = null;
                        currentpath = Backuppath + databasebackup + "\\Log Files\\";
                        databasestatus = null;
                        databasestatus = databasebackup;
                        Application.DoEvents();
                        string ExchBackupINI_ini_local = Backuppath + "ExchBackupINI.ini";
                        writetrace("Started the Restore for the database :" + databasestatus, 1);
                        writetrace("Started the Restore for the database in Do_EdbRestore for the database :" + databasestatus, 2);
                        Do_EdbRestore(newpath,databasestatus,Backuppath+ "ExchBackupINI.ini");
                        writetrace("Started the Restore for the database in Do_EdbRestore for the database :" + databasestatus, 2);
                        bool bcompleted = false;
                        bcompleted = Do_LogRestore(currentpath,databasestatus, Backuppath + "ExchBackupINI.ini");
                        if (bcompleted)
                        {
                            mountdbs.Add(datas[jk]);
                                Application.DoEvents();
                        }
                        writetrace("Completed the Restore for the database :" + databasestatus, 1);
                    }
                }
                // Writing 2 releases vss_wait.vbs at its next 5-second poll, and diskshadow then
                // runs end restore. The rest of the output is drained until the stream closes.
                System.Threading.Thread.Sleep(100);
                try
                {
                    using (StreamWriter wrr = new StreamWriter(Scrippath + "VSS_status.txt"))
                    {
                        wrr.Write("2");
                        wrr.Close();
                    }
                }
                catch { }
                do
                {
                    loopcont = "1";
                    line = reader.ReadLine();
                    consoleout = consoleout + line + "\r\n";
                    if (line == null)
                        loopcont = "5";
                } while (loopcont != "5");
                reader.Close();
                proc.Close();
                // The copied cab is removed under the same condition as the copy above, namely
                // that the cab exists in the backup folder.
                if (System.IO.File.Exists(Backuppath + "ib-data.cab"))
                {
                    System.IO.File.Delete("IBCOMMON\\ib-data.cab");
                }
                // A fresh runspace is used for mounting. Each database gets its own mount-database
                // call, so one failure does not stop the others.
                RunspaceConfiguration rsconfignew = RunspaceConfiguration.Create();
                PSSnapInException snapInExceptionnew = null;
                rsconfignew.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.E2010", out snapInExceptionnew);
                Runspace runSpacenew = RunspaceFactory.CreateRunspace(rsconfignew);
                runSpacenew.Open();

                for (int jk = 0; jk < mountdbs.Count; jk++)
                {
                    Collection<PSObject> psOutputnew = null;
                    runSpacenew.SessionStateProxy.SetVariable("mountDatabase", mountdbs[jk]);
                    string mountcommand = "mount-database $mountDatabase";
                    Pipeline pipelinenew = runSpacenew.CreatePipeline(mountcommand);
                    try
                    {
                        // When a mount throws, the database name is appended to mountfailure.txt.
                        psOutputnew = pipelinenew.Invoke();
                    }
                    catch
                    {
                        writetrace("Failed in mounting the database", 3);
                        if (psOutputnew != null)
                        {
                            foreach (PSObject resultObj in psOutputnew)
                            {
                                writetrace(resultObj.ToString(), 2);
                            }
                        }
                        using (StreamWriter streamwriter = new System.IO.StreamWriter(Applocation + "\\IBCOMMON\\mountfailure.txt", true))
                        {
                            streamwriter.WriteLine(mountdbs[jk]);
                            streamwriter.Close();
                        }
                    }
                }
                // Mounted state is queried afterwards rather than taken from the mount calls. Each
                // queued database found mounted is appended to mount.txt. If none is found,
                // Restorefailure.txt gets 2, but the method still returns true.
                String cmdstringmount = "Get-Mailboxdatabase  -status |  Where-Object { $_.mounted -eq $true}";
                string cmd2mount = "Get-PublicFolderdatabase -status |  Where-Object { $_.mounted -eq $true}";
                RunspaceConfiguration rsconfigmount = RunspaceConfiguration.Create();
                PSSnapInException snapInExceptionmount = null;
                rsconfigmount.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.E2010", out snapInExceptionmount);
                Runspace runSpacemount = RunspaceFactory.CreateRunspace(rsconfigmount);
                runSpacemount.Open();
                Pipeline pipelinemount = runSpacemount.CreatePipeline(cmdstringmount);
                Pipeline pipeline1mount = runSpacemount.CreatePipeline(cmd2mount);
                bool mountFlag = false;
                Collection<PSObject> psOutputmount = pipelinemount.Invoke();
                foreach (PSObject resultObj in psOutputmount)
                {
                    string value = resultObj.Properties["Name"].Value.ToString();
                    if (mountdbs.Contains(value))
                    {
                        writetrace("Successfully mounted the database ::"+value, 1);
                        StreamWriter streamwriter = null;
                        streamwriter = new System.IO.StreamWriter(Applocation + "\\IBCOMMON\\mount.txt", true);
                        streamwriter.WriteLine(value);
                        streamwriter.Close();
                        mountFlag = true;
                    }
                }
                Collection<PSObject> psOutput3mount = pipeline1mount.Invoke();
                foreach (PSObject resultObj in psOutput3mount)
                {
                    string value = resultObj.Properties["Name"].Value.ToString();
                    if (mountdbs.Contains(value))
                    {
                        writetrace("Successfully mounted the database ::" + value, 1);
                        using (StreamWriter streamwriter = new System.IO.StreamWriter(Applocation + "\\IBCOMMON\\mount.txt", true))
                        {
                            streamwriter.WriteLine(value);
                            streamwriter.Close();
                        }
                        mountFlag = true;
                    }
                }
                if (!mountFlag)
                {
                    if (!System.IO.File.Exists(Applocation + "\\IBCOMMON\\Restorefailure.txt"))
                    {
                        using (FileStream fs = System.IO.File.Create(Applocation + "\\IBCOMMON\\Restorefailure.txt"))
                        {
                            fs.Close();
                        }
                    }
                    using (StreamWriter wrr = new StreamWriter(Applocation + "\\IBCOMMON\\Restorefailure.txt"))
                    {
                        wrr.Write(2);
                        wrr.Close();
                    }
                }
                return true;
            }
            catch (Exception ex) { writetrace("Error in Do_EdbRestore : " + ex.ToString(), 2); return false; }
        }
        /// <summary>
        /// Returns a fixed diskshadow restore script. Its paths are relative to the current
        /// directory, matching where ExchangeRestore puts ib-data.cab and vssdisk.cmd. The exec
        /// line runs while the restore is open, which is when the database files are restored.
        /// </summary>
        string createrestorescript(string Backuppath, string Scrippath)
        {
            string content = "";
            content = "set context volatile \r\n";
            content = content+ "set verbose on \r\n";
            content = content+"load metadata IBCOMMON\\ib-data.cab\r\n";
            content = content+"begin restore\r\n";
            content = content+"exec IBCOMMON\\vssdisk.cmd\r\n";
            content =content+ "end restore";
            return content;
        }
        /// <summary>
        /// Adds a trailing backslash to the database name and the INI path, then calls the native
        /// restore with handle 0, version 1 and the VSS flag. The native result is not passed back,
        /// so only the log restore decides whether a database is mounted. Exceptions are traced and
        /// swallowed.
        /// </summary>
        void Do_EdbRestore(string backuppath, string database, string inifile)
        {
            try
            {
                database = database + "\\";
                inifile = inifile + "\\";
                writetrace("Entered the Do_EdbRestore for Database :" + database, 2);
                RestoreEDBFile(0,backuppath, database, inifile, 1, true);
                System.Threading.Thread.Sleep(100);
                writetrace("Exist from the Do_EdbRestore" + database, 2);
            }
            catch (Exception ex) { writetrace("Error in Do_EdbRestore : " + ex.ToString(), 2); }
        }
        /// <summary>
        /// Returns the native log-restore result. An exception leaves it false, so that database is
        /// not queued for mounting.
        /// </summary>
        bool Do_LogRestore(string logbackuppath, string database, string inifile)
        {
            database = database + "\\";
            inifile = inifile + "\\";
            bool vaalid = false;
            try
            {
                writetrace("Entered the Exchange2010LogfileRestore for databae :" + database, 2);
                vaalid = Exchange2010LogfileRestore(logbackuppath, database, inifile, true);
                
                writetrace("Exist from Exchange2010LogfileRestore for database :" + database, 2);
            }
            catch (Exception ex)
            {
                writetrace("Error in Do_LogRestore : " + ex.ToString(), 2);
            }
            return vaalid;
        }
        /// <summary>
        /// Overwrites the file with value, creating the file if it does not exist. Errors are
        /// swallowed, so a failed status write does not interrupt the backup.
        /// </summary>
        void writestatusfile(string path, string value)
        {
            try
            {
                System.IO.StreamWriter file = null;            
                file = new System.IO.StreamWriter(path, false);
                file.Write(value);
                file.Close();
               }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Appends a line to clusterMailTrace.txt in IBCOMMON, written in Unicode and prefixed with
        /// the time. The H:mm pattern gives hours without a leading zero and no seconds, e.g. 9:05.
        /// Errors are swallowed.
        /// </summary>
        void writetraceforcluster(string tracecontent)
        {
            try
            {

                using (System.IO.StreamWriter file = new System.IO.StreamWriter(Applocation + "\\IBCOMMON\\clusterMailTrace.txt", true, Encoding.Unicode))
                {
                    DateTime time = DateTime.Now;
                    string strDatetime = time.ToString("MM/dd/yyyy H:mm");
                    file.WriteLine(strDatetime + " :: " + tracecontent);
                    file.Close();
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Writes a trace line at one of three levels. Level 1 goes to IBWServiceLog.txt, level 2
        /// to ExchangeVSS_Trace.txt, and level 3 to the session file named in IBDetails.ini. Levels
        /// 1 and 3 get an "Information :" prefix with date and time and are written in Unicode. All
        /// errors are swallowed.
        /// </summary>
        void writetrace(string tracecontent, int value)
        {
            try
            {
                string path = "";
                string latesttracepath = "";
                string sessionpath = "";
                StringBuilder data = new StringBuilder(255);
                // Level 3 takes its file path from key SessionFile in section ElmeRa of
                // IBDetails.ini. If that value is empty, the path is empty, File.Create throws and
                // the line is dropped by the catch.
                if (value == 3)
                {
                    GetPrivateProfileString("ElmeRa", "SessionFile", "", data, 255, Applocation + "\\IBCOMMON\\IBDetails.ini");
                    sessionpath = data.ToString();
                }
                System.IO.StreamWriter file = null;
                if (value == 1)
                {
                    latesttracepath = Applocation + "\\IBCOMMON\\IBWServiceLog.txt";
                    tracecontent = "Information : " + System.DateTime.Today.ToString("MM/dd/yyyy") + " " + System.DateTime.Now.ToString("HH:mm:ss") + " : " + tracecontent;
                }
                else if (value == 2)
                {
                    path = Applocation + "\\IBCOMMON\\ExchangeVSS_Trace.txt";
                }
                else if (value == 3)
                {
                    path = sessionpath;
                    tracecontent = "Information : " + System.DateTime.Today.ToString("MM/dd/yyyy") + " " + System.DateTime.Now.ToString("HH:mm:ss") + " : " + tracecontent;
                }
                if (value == 1 || value == 3)
                {
                    if (value == 1)
                    {
                        if (!System.IO.File.Exists(latesttracepath))
                        {
                            using (FileStream fs = System.IO.File.Create(latesttracepath))
                            {
                                fs.Close();
                            }
                        }
                        using (file = new System.IO.StreamWriter(latesttracepath, true, Encoding.Unicode))
                        {
                            file.WriteLine(tracecontent);
                            file.Close();
                        }
                    }
                    if (value == 3)
                    {
                        if (!System.IO.File.Exists(path))
                        {
                            using (FileStream fs = System.IO.File.Create(path))
                            {
                                fs.Close();
                            }
                        }
                        using (file = new System.IO.StreamWriter(path, true, Encoding.Unicode))
                        {
                            file.WriteLine(tracecontent);
                            file.Close();
                        }
                    }
                }
                else
                {
                    if (!System.IO.File.Exists(path))
                    {
                        using (FileStream fs = System.IO.File.Create(path))
                        {
                            fs.Close();
                        }
                    }
                    using (file = new System.IO.StreamWriter(path, true))
                    {
                        file.WriteLine(tracecontent);
                        file.Close();
                    }
                }
               }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// A non-blank Services value under the v15 Setup key gives "2013". A blank value gives
        /// "2010", and so does a missing key, because the null subkey makes GetValue throw, or any
        /// other error.
        /// </summary>
        public string GetExchangeServerVersion()
        {
            try
            {
                RegistryKey machinekyy = Registry.LocalMachine;
                RegistryKey subkey = machinekyy.OpenSubKey(@"SOFTWARE\Microsoft\ExchangeServer\v15\Setup");
                string servicevalue = (string)subkey.GetValue("Services");
                if (servicevalue.Trim().Length > 0)
                {
                    return "2013";
                }
                else
                {
                    return "2010";
                }
            }
            catch (Exception ex)
            {
                return "2010";
            }
        }
        /// <summary>
        /// Writes mailbox server and database names to ExchTreeInfo.ini using the
        /// Microsoft.Exchange.Management.PowerShell.SnapIn snap-in, then ends the process. Unlike
        /// Fillexchangetreeview it does not delete the INI first, so keys not rewritten here keep
        /// their earlier values.
        /// </summary>
        void Fillexchangetreeview_2013()
        {
            string MailboxCommand = "Get-MailboxDatabase";
            string servername = "";
            string mailboxdata = "";
            string inifile;
            String cmdstring = "Get-MailboxServer | Where-Object { $_.RedundantMachines -eq $Localhst }";
            inifile = Applocation + "\\ExchTreeInfo.ini";
            try
            {
                using (PowerShell PowerShellInstance = PowerShell.Create())
                {
                    PowerShellInstance.AddCommand("Get-Mailboxserver");
                    PowerShellInstance.Invoke();
                }
                RunspaceConfiguration rsconfig = RunspaceConfiguration.Create();
                PSSnapInException snapInException = null;
                rsconfig.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.SnapIn", out snapInException);
                Runspace runSpace = RunspaceFactory.CreateRunspace(rsconfig);
                runSpace.Open();
                Pipeline pipeline = runSpace.CreatePipeline();
                Command cmd2 = new Command("Get-PublicFolderdatabase");
                Command cmd = new Command("Get-Mailboxdatabase");
                Command cmd1 = new Command("Get-Mailbox");
                Pipeline pipeline1 = runSpace.CreatePipeline(cmdstring);
                Collection<PSObject> psOutput = pipeline1.Invoke();
                // Each returned server overwrites EXCHServer, so with several servers the INI
                // keeps the last one. EXCHANGE ends as 1 or 0 depending on the last name.
                foreach (PSObject resultObj in psOutput)
                {
                    servername = resultObj.BaseObject.ToString();
                    if (servername.Length > 0)
                    {
                        WritePrivateProfileString("IBEXCHINFO", "EXCHServer", servername, inifile);
                        WritePrivateProfileString("IBEXCHINFO", "EXCHANGE", "1", inifile);
                    }
                    else
                    {
                        WritePrivateProfileString("IBEXCHINFO", "EXCHANGE", "0", inifile);
                    }
                }
                string server = "";
                string recovery = "";
                Pipeline pipeline3 = runSpace.CreatePipeline();
                pipeline3.Commands.Add(cmd);
                Collection<PSObject> psOutput3 = pipeline3.Invoke();
                foreach (PSObject resultObj in psOutput3)
                {
                    server = resultObj.Properties["Server"].Value.ToString();
                    recovery = resultObj.Properties["Recovery"].Value.ToString();
                    // Recovery databases are left out. Each name is prepended with a character-8
                    // separator, so databases A then B give "B" + 8 + "A" + 8.
                    if (recovery.ToLower() == "false")
                    {
                        mailboxdata = resultObj.BaseObject.ToString() + (char)8 + mailboxdata;
                    }
                }

                Pipeline pipeline2 = runSpace.CreatePipeline();
                pipeline2.Commands.Add(cmd2);
                psOutput = pipeline2.Invoke();
                // Public folder databases are prepended to the same list and so come before the
                // mailbox databases.
                foreach (PSObject resultObj in psOutput)
                {
                    server = resultObj.Properties["Server"].Value.ToString();
                    mailboxdata = resultObj.BaseObject.ToString() + (char)8 + mailboxdata;

                }


                WritePrivateProfileString("IBEXCHINFO", "EXCHDatabaseNames", mailboxdata, inifile);
            }
            catch (Exception ex) { WritePrivateProfileString("IBEXCHINFO", "ExExecution", "Failure", inifile); }
             // The process ends here whether or not the queries succeeded.
             Environment.Exit(0);
        }
        /// <summary>
        /// Runs the named cmdlet with -database and returns "OU/Name" plus character 8 for each
        /// result, e.g. "corp.local/Users/alice" + 8. On an error the text collected so far is
        /// returned and the error is traced.
        /// </summary>
        string GetMaibox(Runspace runSpace, string dbcmd, String database, string inifile)
        {
            string data = "";
            try
            {
                Command cmd1 = new Command(dbcmd);
                cmd1.Parameters.Add("database", database);
                Pipeline pipeline1 = runSpace.CreatePipeline();
                pipeline1.Commands.Add(cmd1);
                Collection<PSObject> psOutput = pipeline1.Invoke();
                foreach (PSObject resultObj in psOutput)
                {
                    string OU = resultObj.Properties["OrganizationalUnit"].Value.ToString();
                    string Name = resultObj.Properties["Name"].Value.ToString();
                    data = data + OU + "/" + Name + (char)8;
                }
            }
            catch (Exception ex)
            { writetrace("Error in GetMaibox" + ex.ToString(),2); }
            return data;
        }
        public string getemailaddress(string servername, string mailbox)
        {
            return "";
        }
        public void BackupclusterMailbox()
        {
            try
            {

              string account_name = Environment.UserDomainName + "\\" + Environment.UserName;
                RunspaceConfiguration rsconfig = RunspaceConfiguration.Create();
                PSSnapInException snapInException = null;
                rsconfig.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.E2010", out snapInException);
                Runspace runSpace = RunspaceFactory.CreateRunspace(rsconfig);
                runSpace.Open();
                runSpace.SessionStateProxy.SetVariable("roleUser", account_name);
                string cmd1 = "New-ManagementRoleAssignment -Role \"Mailbox Import Export\" -User $roleUser";
                Pipeline pipeline = runSpace.CreatePipeline();
                Pipeline pipeline1 = runSpace.CreatePipeline(cmd1);
                Collection<PSObject> psOutput = pipeline1.Invoke();
                foreach (PSObject resultObj in psOutput)
                {
                }
            }
            catch (Exception ex)
            { writetraceforcluster("Error in BackupclusterMailbox " + ex.ToString()); }
        }
        /// <summary>
        /// Uses the shared runspace, so runspace() must run first. Returns true when any FullAccess
        /// entry on the mailbox names a user containing "Domain Admins", "Administrator", the
        /// current user name or "Enterprise Admins". Matching is by substring, so "Administrators"
        /// also counts. Errors leave the result false.
        /// </summary>
        public bool checkMailboxRights(string username, string Servername, string domainname)
        {
            bool booldeleg = false;
            try
            {
                writetraceforcluster("Checking the Mailbox Permission for Username");
                string account_name = System.Environment.UserDomainName;
                runSpace_cluster.SessionStateProxy.SetVariable("permissionMailbox", username);
                // The pipeline keeps only FullAccess entries and selects User, Identity and
                // AccessRights, so each result carries the User property read below.
                string cmd1 = "get-mailboxPermission -Identity $permissionMailbox  |Where {$_.AccessRights -like '*FullAccess*'} | select User, identity,accessrights";
                DateTime epNumber = DateTime.Now;
                Pipeline pipeline = runSpace_cluster.CreatePipeline(cmd1);
                Collection<PSObject> psOutput = pipeline.Invoke();
                if (psOutput.Count > 0)
                {
                    foreach (PSObject resultObj in psOutput)
                    {
                        string user = resultObj.Properties["User"].Value.ToString();
                        writetraceforcluster("Checking the Mailbox Permission for Username ::  " + user);
                        if (user.Contains("Domain Admins") || user.Contains("Administrator") || user.Contains(Environment.UserName)|| user.Contains("Enterprise Admins"))
                        {
                            writetraceforcluster("Mailbox Permission Granted :: "+ user);
                            booldeleg = true;
                            break;
                        }
                    }
                }
                psOutput.Clear();
                pipeline.Dispose();
                return booldeleg;
            }
            catch (Exception ex)
            {
                writetraceforcluster("Error in checkMailboxRights "+ex.ToString());
            }
            return booldeleg;
        }
        /// <summary>
        /// Creates a mailbox export request to Backuppath on the shared runspace and waits for it.
        /// Each pass first checks the cluster cancel flag; a cancel removes the request and stops
        /// waiting. A Completed or Failed status ends the wait and the request is removed. A
        /// request that can no longer be found ends the wait without removal.
        /// </summary>
        public void BackupReplicationMailbox(string username, string Servername, string Backuppath)
        {
            try
            {
                if (Checkforclustercancel())
                {
                    return;
                }
                writetraceforcluster("Started the cluster mailbox backup operation "+ username);
                DateTime epNumber = DateTime.Now;
                // Ticks makes each job name unique per call, so the lookup by -Name finds only
                // this export.
                string jobName = "ID" + epNumber.Ticks;
                runSpace_cluster.SessionStateProxy.SetVariable("exportMailbox", username);
                runSpace_cluster.SessionStateProxy.SetVariable("exportFilePath", Backuppath);
                string cmd1 = "New-MailboxExportRequest -Mailbox $exportMailbox -Name " + jobName + " -FilePath $exportFilePath -baditemlimit 200 -AcceptLargeDataLoss";
                writetraceforcluster("Cluster cmdlets " + cmd1);
                Pipeline pipeline = runSpace_cluster.CreatePipeline(cmd1);
                Collection<PSObject> psOutput = pipeline.Invoke();
                if (psOutput.Count > 0)
                {
                    bool commandexec = false;
                    while (true)
                    {
                        if (Checkforclustercancel())
                        {
                            // The request is identified as mailbox\jobName, the same identity used
                            // after a normal finish.
                            removeclustermailbox(username+"\\"+jobName);
                            break;
                        }
                        // The short sleep and DoEvents only let pending window messages run; the
                        // actual polling interval is the one-second sleep at the end of the loop.
                        Thread.Sleep(10);
                        Application.DoEvents();
                        String CheckCommand = "Get-MailboxExportRequest -Name " + jobName;
                        Pipeline CheckDomainpipe = runSpace_cluster.CreatePipeline(CheckCommand);
                        Collection<PSObject> psOutputCheckDomain = CheckDomainpipe.Invoke();
                        if (psOutputCheckDomain.Count > 0)
                        {
                            foreach (PSObject resultObj in psOutputCheckDomain)
                            {
                                string status = resultObj.Properties["Status"].Value.ToString();
                                if (status.Contains("Completed"))
                                {
                                    writetraceforcluster("Finished the cluster mailbox backup operation "+ username);
                                    commandexec = true;
                                    break;
                                }
                                if (status.Contains("Failed"))
                                {
                                    writetraceforcluster("Failed the cluster mailbox backup operation "+ username);
                                    commandexec = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            break;
                        }

                        if (commandexec)
                        {
                            CheckDomainpipe.Dispose();
                            break;
                        }
                        // Polls once a second. A "Completed" or "Failed" status ends the wait normally.
                        Thread.Sleep(1000);
                    }
                    if (commandexec)
                    {
                        // Completed or failed requests are removed so they do not build up on the server.
                        removeclustermailbox(username+"\\"+jobName);
                    }
                    psOutput.Clear();
                }
                else
                {
                    string I = "Failed to Communicate with the Mailbox database";
                    writetraceforcluster(I);
                }
                pipeline.Dispose();
            }
            catch (Exception ex)
            {
                writetraceforcluster("Error in BackupReplicationMailbox " + ex.ToString());
            }
        }
        public void BackpMailbox(string servername, string mailbox, string backuppath)
        {
            try
            {
                string emailaddress = getemailaddress(@"exchange-host.example", "Administrator");
             }
            catch {  }
        }
        /// <summary>
        /// Rebuilds ExchTreeInfo.ini with the mailbox servers and, for every non-recovery mailbox
        /// database, its mailbox list. Public folder databases are added for the last server.
        /// Failures write ExExecution=Failure; the constructor then ends the process.
        /// </summary>
        public void FillMailboxfortree()
        {
            string MailboxCommand = "Get-MailboxDatabase";
            string mailboxdata = "";
            string servername = "";
            string mailboxdata1 = "";
            string inifile;
            String cmdstring = "Get-MailboxServer";
            inifile = Applocation + "\\ExchTreeInfo.ini";
            // The INI is deleted first, so it contains only keys written in this run.
            if (File.Exists(inifile))
            {
                File.Delete(inifile);
            }

            string DATABASES = "";
            string Remoteserver = "";
            try
            {
                RunspaceConfiguration rsconfig = RunspaceConfiguration.Create();
                PSSnapInException snapInException = null;
                rsconfig.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.E2010", out snapInException);
                Runspace runSpace = RunspaceFactory.CreateRunspace(rsconfig);
                runSpace.Open();
                Pipeline pipeline = runSpace.CreatePipeline();
                Command cmd2 = new Command("Get-PublicFolderdatabase");
                Command cmd = new Command("Get-Mailboxdatabase");
                Command cmd1 = new Command("Get-Mailbox");
                Pipeline pipeline1 = runSpace.CreatePipeline(cmdstring);
                Collection<PSObject> psOutput = pipeline1.Invoke();
                // Every server name is appended to Remoteserver with a character-8 separator.
                // After the loop, servername and mailboxdata1 hold the last server listed.
                foreach (PSObject resultObj in psOutput)
                {
                    servername = resultObj.BaseObject.ToString();
                    mailboxdata1 = servername;
                    if (servername.Length > 0)
                    {
                        Remoteserver = Remoteserver + servername + (char)8;
                        WritePrivateProfileString("IBEXCHINFO", "EXCHServer", servername, inifile);
                        WritePrivateProfileString("IBEXCHINFO", "EXCHANGE", "1", inifile);
                    }
                    else
                    {
                        WritePrivateProfileString("IBEXCHINFO", "EXCHANGE", "0", inifile);
                    }
                }
                // A joined list longer than three characters replaces the single EXCHServer value
                // written in the loop; "MBX1" + 8 has length 5 and is written.
                if (Remoteserver.Length > 3)
                {
                    WritePrivateProfileString("IBEXCHINFO", "EXCHServer", Remoteserver, inifile);
                }
                string server = "";
                string recovery = "";
                {
                    Pipeline pipeline3 = runSpace.CreatePipeline();
                    pipeline3.Commands.Add(cmd);
                    Collection<PSObject> psOutput3 = pipeline3.Invoke();
                    foreach (PSObject resultObj in psOutput3)
                    {
                        server = resultObj.Properties["Server"].Value.ToString();
                         recovery = resultObj.Properties["Recovery"].Value.ToString();
                        // For each non-recovery database, the mailbox list from GetMaibox is
                        // stored in a section named after the database's server, keyed by database
                        // name. That server's Exchdatabase key grows by one name per database. The
                        // old value is read back with a size of 255, so a list longer than 254
                        // characters is cut before the append.
                        if (recovery.ToLower() == "false")
                        {
                            string mailbox = "Get-Mailbox";
                            string mailboxdatabe1 = GetMaibox(runSpace, mailbox, resultObj.BaseObject.ToString(), inifile);
                            mailboxdata = resultObj.BaseObject.ToString() + (char)8 + mailboxdata;
                            StringBuilder s = new StringBuilder(10240);
                            GetPrivateProfileString(server, "Exchdatabase", "", s, 255, inifile);
                            // With DB1 then DB2 on MBX1, Exchdatabase holds 8 + "DB1" and then 8 +
                            // "DB1" + 8 + "DB2".
                            string datafinal = s.ToString() + (char)8 + resultObj.BaseObject.ToString();
                            WritePrivateProfileString(server, resultObj.BaseObject.ToString(), mailboxdatabe1, inifile);
                            WritePrivateProfileString(server, "Exchdatabase", datafinal, inifile);
                        }

                    }

                    {
                        Pipeline pipeline2 = runSpace.CreatePipeline();
                        pipeline2.Commands.Add(cmd2);
                        psOutput = pipeline2.Invoke();
                        foreach (PSObject resultObj in psOutput)
                        {
                            string server1 = resultObj.Properties["Server"].Value.ToString();
                            // A public folder database is kept only when its server equals the
                            // last mailbox server name from the first query.
                            if (server1 == servername)
                            {
                                mailboxdata = resultObj.BaseObject.ToString() + (char)8 + mailboxdata;
                            }

                        }
                        // The combined list of mailbox and kept public folder databases is stored
                        // under IBEXCHINFO, keyed by the last server's name.
                        WritePrivateProfileString("IBEXCHINFO", mailboxdata1, mailboxdata, inifile);
                    }
                }
            }
            catch (Exception ex) { WritePrivateProfileString("IBEXCHINFO", "ExExecution", "Failure", inifile); }
        }
        /// <summary>
        /// Produces the same INI keys as Fillexchangetreeview_2013, using the E2010 snap-in and
        /// starting from a deleted INI. The keys are EXCHServer, EXCHANGE and EXCHDatabaseNames,
        /// the last listing non-recovery mailbox databases and public folder databases, each
        /// prepended with character 8. It ends the process itself.
        /// </summary>
        void Fillexchangetreeview()
        {
            try
            {
                string Remoteserver = "";
                string servername = "";
                string inifile;
                String cmdstring = "Get-MailboxServer | Where-Object { $_.RedundantMachines -eq $Localhst }";
                inifile = Applocation + "\\ExchTreeInfo.ini";
                if (File.Exists(inifile))
                {
                    File.Delete(inifile);
                }
                try
                {
                    RunspaceConfiguration rsconfig = RunspaceConfiguration.Create();
                    PSSnapInException snapInException = null;
                    rsconfig.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.E2010", out snapInException);
                    Runspace runSpace = RunspaceFactory.CreateRunspace(rsconfig);
                    runSpace.Open();
                    Pipeline pipeline = runSpace.CreatePipeline();
                    Command cmd2 = new Command("Get-PublicFolderdatabase");
                    Command cmd = new Command("Get-Mailboxdatabase");
                    Command cmd1 = new Command("Get-Mailbox");
                    Pipeline pipeline1 = runSpace.CreatePipeline(cmdstring);
                    Collection<PSObject> psOutput = pipeline1.Invoke();
                    foreach (PSObject resultObj in psOutput)
                    {
                        servername = resultObj.BaseObject.ToString();
                        if (servername.Length > 0)
                        {
                            WritePrivateProfileString("IBEXCHINFO", "EXCHServer", servername, inifile);
                            WritePrivateProfileString("IBEXCHINFO", "EXCHANGE", "1", inifile);
                        }
                        else
                        {
                            WritePrivateProfileString("IBEXCHINFO", "EXCHANGE", "0", inifile);
                        }
                    }
                    string server = "";
                    string recovery = "";
                    {
                        Pipeline pipeline3 = runSpace.CreatePipeline();
                        pipeline3.Commands.Add(cmd);
                        Collection<PSObject> psOutput3 = pipeline3.Invoke();
                        foreach (PSObject resultObj in psOutput3)
                        {
                            server = resultObj.Properties["Server"].Value.ToString();
                            recovery = resultObj.Properties["Recovery"].Value.ToString();
                            if (recovery.ToLower() == "false")
                            {
                                Remoteserver = resultObj.BaseObject.ToString() + (char)8 + Remoteserver;
                            }
                        }
                        {
                            Pipeline pipeline2 = runSpace.CreatePipeline();
                            pipeline2.Commands.Add(cmd2);
                            psOutput = pipeline2.Invoke();
                            foreach (PSObject resultObj in psOutput)
                            {
                                server = resultObj.Properties["Server"].Value.ToString();
                                {
                                    Remoteserver = resultObj.BaseObject.ToString() + (char)8 + Remoteserver;
                                }
                            }
                            WritePrivateProfileString("IBEXCHINFO", "EXCHDatabaseNames", Remoteserver, inifile);
                        }
                    }
                }
                catch (Exception ex) { WritePrivateProfileString("IBEXCHINFO", "ExExecution", "Failure", inifile); }
                Environment.Exit(0);
            }
            catch (Exception ex) { writetrace("Error in Fillexchangetreeview" + ex.ToString(),2); }
        }
        /// <summary>
        /// Prepares a database backup. It resets the backup folder, records server and per-database
        /// details in ExchBackupINI.ini, and fills datainfo and volumes. Unless a cancel is
        /// pending, it then calls exchange_database, which depends on those fields.
        /// </summary>
        public void ExchangeDatabaseBackup(string file_path, string Backup_path)
        {
            try
            {
                try
                {
                    // The backup folder is deleted recursively and recreated, so INI keys and
                    // files from an earlier run cannot mix in. Failures are traced and the run
                    // goes on.
                    if (System.IO.Directory.Exists(Backup_path))
                    {
                        System.IO.Directory.Delete(Backup_path, true);
                    }
                    if (File.Exists(Applocation + "\\IBCOMMON\\ExchangeVSS_Trace.txt"))
                    {
                        File.Delete(Applocation + "\\IBCOMMON\\ExchangeVSS_Trace.txt");
                    }
                }
                catch (Exception ex) { writetrace("Unable to delelte the folder backup folder",1); }
                try
                {
                    if (!System.IO.Directory.Exists(Backup_path))
                    {
                        System.IO.Directory.CreateDirectory(Backup_path);
                    }
                }
                catch (Exception ex) { writetrace("Unable to create the folder backup folder", 1); }
                // Removes leftover scripts and the IBVSS folder from an earlier run before new
                // ones are generated.
                deletefiles();
                string servername = "";
                string databasename = "";
                string pathname = "";
                string value = "";
                string backup_path = "";                    
                 backup_path = Backup_path;
                RunspaceConfiguration rsconfig = RunspaceConfiguration.Create();
                PSSnapInException snapInException = null;
                rsconfig.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.E2010", out snapInException);
                Runspace runSpace = RunspaceFactory.CreateRunspace(rsconfig);
                runSpace.Open();
                Pipeline pipeline_notused = runSpace.CreatePipeline();
                Command cmd2 = new Command("Get-PublicFolderdatabase");
                Command cmd = new Command("Get-Mailboxdatabase");
                Pipeline pipeline = runSpace.CreatePipeline();
                pipeline.Commands.Add(cmd);
                Pipeline pipeline1 = runSpace.CreatePipeline();
                pipeline1.Commands.Add(cmd2);
                string cmdstring1 = "Get-MailboxServer | Where-Object { $_.RedundantMachines -eq $Localhst }";
                Pipeline pipeline2 = runSpace.CreatePipeline(cmdstring1);
                Collection<PSObject> psOutput = pipeline2.Invoke();
                // SAName ends up holding the last mailbox server returned; VSSBackup=True is
                // written once for each server.
                foreach (PSObject resultObj in psOutput)
                {
                    servername = resultObj.BaseObject.ToString();
                    WritePrivateProfileString("Microsoft Exchange Server", "SAName", servername, backup_path + "ExchBackupINI.ini");
                    WritePrivateProfileString("Microsoft Exchange Server", "VSSBackup", "True", backup_path + "ExchBackupINI.ini");
                }
                // i numbers databases across both lists. Two mailbox databases and one public
                // folder database leave NODB at 3 in the server's section.
                int i = 1;
                string guid = "";
                {
                    Collection<PSObject> psOutput3 = pipeline.Invoke();
                    foreach (PSObject resultObj in psOutput3)
                    {
                        logprefix = resultObj.Properties["LogFilePrefix"].Value.ToString();
                        pathname = resultObj.Properties["LogFolderPath"].Value.ToString();
                        databasename = resultObj.Properties["Name"].Value.ToString();
                        guid = resultObj.Properties["GUID"].Value.ToString();
                        value = resultObj.Properties["EdbFilePath"].Value.ToString();
                        // Each database gets its own section with name->Guid, name->Database File
                        // Path and name->Database LogFolder Path; the log folder is stored with a
                        // trailing backslash.
                        WritePrivateProfileString(servername, "NODB", i.ToString(), backup_path + "ExchBackupINI.ini");
                        WritePrivateProfileString(databasename, databasename + "->Guid", guid, backup_path + "ExchBackupINI.ini");
                        WritePrivateProfileString(databasename, databasename + "->Database File Path", value, backup_path + "ExchBackupINI.ini");
                        WritePrivateProfileString(databasename, databasename + "->Database LogFolder Path", pathname + "\\", backup_path + "ExchBackupINI.ini");
                      
                        i++;
                        logprefix = resultObj.Properties["LogFilePrefix"].Value.ToString();
                        datainfo.Add(databasename, value + (char)8 + pathname + (char)8 + logprefix);
                        // The first two characters of the EDB path and of the log folder,
                        // upper-cased, name the volumes to shadow. D:\DB\a.edb and e:\Logs\a give
                        // "D:" and "E:". A path shorter than two characters makes Substring throw,
                        // which ends collection through the outer catch.
                        if (!volumes.Contains(value.Substring(0, 2).ToUpper()))
                        {
                            volumes.Add(value.Substring(0, 2).ToUpper());
                        }
                        if (!volumes.Contains(pathname.Substring(0, 2).ToUpper()))
                        {
                            volumes.Add(pathname.Substring(0, 2).ToUpper());
                        }
                    }
                    
                    {
                        Collection<PSObject> psOutput1 = pipeline1.Invoke();
                        foreach (PSObject resultObj in psOutput1)
                        {
                            pathname = resultObj.Properties["LogFolderPath"].Value.ToString();
                            databasename = resultObj.Properties["Name"].Value.ToString();
                            guid = resultObj.Properties["GUID"].Value.ToString();
                            value = resultObj.Properties["EdbFilePath"].Value.ToString();
                            WritePrivateProfileString(servername, "NODB", i.ToString(), backup_path + "ExchBackupINI.ini");
                            WritePrivateProfileString(databasename, databasename + "->Guid", guid, backup_path + "ExchBackupINI.ini");
                            WritePrivateProfileString(databasename, databasename + "->Database File Path", value, backup_path + "ExchBackupINI.ini");
                            WritePrivateProfileString(databasename, databasename + "->Database LogFolder Path", pathname + "\\", backup_path + "ExchBackupINI.ini");
                            i++;
                            logprefix = resultObj.Properties["LogFilePrefix"].Value.ToString();
                            datainfo.Add(databasename, value + (char)8 + pathname + (char)8 + logprefix);
                            if (!volumes.Contains(value.Substring(0, 2).ToUpper()))
                            {
                                volumes.Add(value.Substring(0, 2).ToUpper());
                            }
                            if (!volumes.Contains(pathname.Substring(0, 2).ToUpper()))
                            {
                                volumes.Add(pathname.Substring(0, 2).ToUpper());
                            }
                        }
                        // Status.txt in the backup folder is set to 1 before and after
                        // exchange_database. The copy runs only if no cancel is pending once the
                        // details are gathered.
                        if (!Checkforcancel())
                        {
                            writestatusfile(backup_path + "\\Status.txt", "1");
                            exchange_database(file_path, backup_path, Applocation + "\\IBCOMMON\\");
                            writestatusfile(backup_path + "\\Status.txt", "1");
                        }
                    }
                }
            }
            catch (Exception ex) { writetrace("Error in ExchangeDatabaseBackup" + ex.ToString(),2); }
        }
        /// <summary>
        /// Builds one line per drive in arr_Exposedisk, e.g. "delete shadows exposed E:". With no
        /// drives recorded it returns an empty string.
        /// </summary>
        string CreateEndShadowScript(string diskdrive)
        {
            string content = "";
            try
            {
                for (int ij = 0; ij < arr_Exposedisk.Count; ij++)
                {
                    content = content + "delete shadows exposed " + arr_Exposedisk[ij] + "\r\n";
                }
            }
            catch (Exception ex) { writetrace("Error in CreateEndShadowScript" + ex.ToString(),2); }
            return content;
        }
        /// <summary>
        /// Finds the lowest drive letter not in use, records it in arr_Exposedisk and returns it
        /// with a colon.
        /// </summary>
        string GetDiskExposerure()
        {
            string returnval = "";
            try
            {
                ArrayList diskdet = new ArrayList();
                int j;
                // Codes 67 to 89 are the letters C through Y; Z lies outside the range.
                for (j = 67; j < 90; j++)
                {
                    diskdet.Add(j.ToString());
                }
                DriveInfo[] allDrives = DriveInfo.GetDrives();
                bool bret;
                foreach (DriveInfo d in allDrives)
                {
                    // A drive's name starts with its letter, so an existing D drive removes 68
                    // from the candidates.
                    string val = d.ToString();
                    char oneval = val[0];
                    int number = (int)oneval;
                    bret = diskdet.Contains(number.ToString());
                    if (bret)
                    {
                        diskdet.Remove(number.ToString());
                    }
                }
                // With C and D in use the result is "E:". If every candidate is taken, diskdet[0]
                // throws, the error is traced, nothing is recorded and ":" is returned.
                returnval = System.Char.ConvertFromUtf32(System.Convert.ToInt32((diskdet[0])));
                arr_Exposedisk.Add(returnval + ":");
            }
            catch (Exception ex) { writetrace("Error in GetDiskExposerure" + ex.ToString(),2); }
            return returnval + ":";
        }
        /// <summary>
        /// Builds the diskshadow backup script. It sets a volatile context, saves metadata to
        /// IBVSS\ib-data.cab on the root of the application's drive, then adds writer lines, one
        /// Add volume per entry in volumes, create, an exec of vssdisk.cmd and end backup. It also
        /// writes vssdisk.cmd and vss_wait.vbs, so it must run before diskshadow starts.
        /// </summary>
        string CreateDiskShadowScript(string backuppath, string VolshadLet, string scrippath)
        {
            string script = "";
            try
            {
                script = "set verbose on \r\n";
                script = "set context volatile \r\n";
                
                
                string vssexportfolder = "";
                // Substring(0, 3) keeps the drive root, so C:\App gives C:\ and the folder
                // C:\IBVSS.
                vssexportfolder = Applocation.ToString().Substring(0, 3) + "IBVSS";
                script = script + "set metadata " + vssexportfolder + "\\ib-data.cab" + "\r\n";
                script = script + GetWriters() + "\r\n";
                script = script + "begin backup \r\n";
                int k;
                for (k = 0; k < volumes.Count; k++)
                {
                    // A volume "D:" becomes "Add volume D: alias shadow_D".
                    script = script + "Add volume " + volumes[k] + " alias shadow_" + volumes[k].ToString().Substring(0, 1) + "\r\n";
                }
                script = script + "create\r\n";
                System.IO.Directory.CreateDirectory(vssexportfolder);
                StreamWriter wr = new StreamWriter(vssexportfolder + "\\vssdisk.cmd");
                wr.Write("START /Wait wscript " + '"' + scrippath + "vss_wait.vbs" + '"');
                wr.Close();
                Create_waitscript(scrippath);
                // exec blocks while vssdisk.cmd runs vss_wait.vbs with START /Wait. The shadow
                // copies stay in place until VSS_status.txt holds 2.
                script = script + "exec  " + vssexportfolder + "\\vssdisk.cmd\r\n";
                script = script + "end backup";
            }
            catch (Exception ex) { writetrace("Error in CreateDiskShadowScript" + ex.ToString(),2); }
            return script;
        }
        /// <summary>
        /// Writes vss_wait.vbs. Every 5 seconds the script reopens VSS_status.txt, reads to its
        /// last line, and stops once that line is exactly 2. The loop variable starts at 1, so the
        /// script always sleeps at least once before its first read.
        /// </summary>
        void Create_waitscript(string scrippath)
        {
            try
            {
                string content = "";
                content = "Const HIDDEN_WINDOW = 0\r\n";
                content = content+"Set objFSO = CreateObject(" + '"' + "Scripting.FileSystemObject" + '"' + ")\r\n";
                content = content+"Const ForReading = 1\r\n";
                content = content+"strNextLine = " + '"' + "1" + '"' + "\r\n";
                content = content+"Do While strNextLine <> " + '"' + "2" + '"' + "\r\n";
                content = content+"WScript.Sleep(5000)\r\n";
                content = content+"Set objFile = objFSO.OpenTextFile(" + '"' + scrippath + "VSS_status.txt" + '"' + ", ForReading)\r\n";
                content = content+"i = 0\r\n";
                content = content+"Do Until objFile.AtEndOfStream\r\n";
                content = content+"strNextLine = objFile.Readline\r\n";
                content = content+"If strNextLine <> " + '"' + '"' + "Then\r\n";
                content = content+"End If\r\n";
                content = content+"i = i + 1\r\n";
                content = content+"Loop\r\n";
                content = content+"objFile.Close\r\n";
                content = content+"Loop";
                using (StreamWriter file = new System.IO.StreamWriter(scrippath + "vss_wait.vbs"))
                {
                    file.Write(content);
                    file.Close();
                }
            }
            catch (Exception ex) { writetrace("Error in Create_waitscript" + ex.ToString(),2); }
        }
        /// <summary>
        /// Runs vssadmin list writers and turns each writer into a diskshadow line. A writer whose
        /// name contains Microsoft Exchange Writer gets writer verify, and every other writer gets
        /// writer exclude. Lines are joined with CRLF.
        /// </summary>
        string GetWriters()
        {
            string val = "";
            try
            {
                string cont = "";
                string skey = "Writer Id:";
                string skey2 = "Writer name:";
                ProcessStartInfo info;
                info = new ProcessStartInfo(Environment.SystemDirectory + "\\vssadmin.exe", "list writers");
                info.UseShellExecute = false;
                info.ErrorDialog = false;
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                Process proc = Process.Start(info);
                System.IO.StreamReader reader = proc.StandardOutput;
                String output = reader.ReadToEnd();
                reader.Close();
                proc.Close();
                string[] strings = Regex.Split(output, "\r\n");
                for (int ij = 0; ij < strings.Length; ij++)
                {
                    if (strings[ij].Contains(skey2))
                    {
                        // The name is read from skey2.Length + 2 characters into the line. The
                        // writer id comes from the next line, starting skey.Length + 4 characters
                        // in, so the id line must follow the name line directly. A name on the
                        // last line indexes past the array, and the catch then returns an empty
                        // string.
                        if (strings[ij].Substring(skey2.Length + 2).Contains("Microsoft Exchange Writer"))
                        {
                            cont = cont + "writer verify " + strings[ij + 1].Substring(skey.Length + 4) + "\r\n";
                        }
                        else
                        {
                            cont = cont + "writer exclude " + strings[ij + 1].Substring(skey.Length + 4) + "\r\n";
                        }
                    }
                }
                val = cont;
            }
            catch (Exception ex) { writetrace("Error in GetWriters" + ex.ToString(),2); }
            return val;
        }
        /// <summary>
        /// Appends the names of mounted mailbox and public folder databases to mountdb, which is
        /// not cleared here. It returns true even if the query failed, so exchange_database checks
        /// mountdb.Count instead.
        /// </summary>
        public bool mount_databases()
        {
            string cmdstring = "Get-Mailboxdatabase  -status |  Where-Object { $_.mounted -eq $true}";
            string cmd2 = "Get-PublicFolderdatabase -status |  Where-Object { $_.mounted -eq $true}";
            try
            {

                RunspaceConfiguration rsconfig = RunspaceConfiguration.Create();
                PSSnapInException snapInException = null;
                rsconfig.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.E2010", out snapInException);
                Runspace runSpace = RunspaceFactory.CreateRunspace(rsconfig);
                runSpace.Open();
                Pipeline pipeline = runSpace.CreatePipeline(cmdstring);
                Pipeline pipeline1 = runSpace.CreatePipeline(cmd2);
                Collection<PSObject> psOutput = pipeline.Invoke();
                foreach (PSObject resultObj in psOutput)
                {
                    string value = resultObj.Properties["Name"].Value.ToString();
                    mountdb.Add(value);
                }
                Collection<PSObject> psOutput3 = pipeline1.Invoke();
                foreach (PSObject resultObj in psOutput3)
                {
                    string value = resultObj.Properties["Name"].Value.ToString();
                    mountdb.Add(value);
                }
            }
            catch (Exception ex) { writetrace("Error in Mount_database" + ex.ToString(),2); }
            return true;
        }
        /// <summary>
        /// Left-pads with zeros to eight characters; "1A3" becomes "000001A3". Input longer than
        /// eight characters makes Substring throw, and an empty string is returned.
        /// </summary>
        private string inserttohex(string strNum)
        {
            string output = "00000000";
            try
            {
                output = output.Substring(0, output.Length - strNum.Length);
                output = output + strNum;
                return output;
            }
            catch (Exception ex)
            {
            }
            return "";
        }
        /// <summary>
        /// Copies the checkpoint file into the Log Files folder under the database's backup folder,
        /// named after the prefix, e.g. E00.chk. It records that name as CHKFILEPATH in section
        /// "BKP INFO OF-&gt;" plus the database name, in ExchBackupINI.ini under inelmera. The
        /// CopyFile result is not checked, so the INI entry is written either way.
        /// </summary>
        void ChkfileBackup(string Backuppath, string chkfilepath, string database, string prefix, string  inelmera)
        {
            try
            {
                if (Filexists(chkfilepath))
                {
                    CopyFile(chkfilepath, Backuppath + "\\Log Files\\" + prefix, true);
                    WritePrivateProfileString("BKP INFO OF->" + database, "CHKFILEPATH", prefix, inelmera + "\\ExchBackupINI.ini");
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Runs the shadow-copy backup using mountdb, datainfo and volumes. It starts diskshadow
        /// with the generated script and reads output until the shadow copies exist. While
        /// diskshadow waits, it copies each requested mounted database's EDB, logs and checkpoint
        /// from the shadow devices. Writing 2 to VSS_status.txt then lets diskshadow finish. Cancel
        /// exits also write 2, and cancel and failure exits remove generated files.
        /// </summary>
        public bool exchange_database(string file_path, string Backup_path, string scrippath)
        {
            string filepath = "";
            string backuppath = "";
            string carr = "";
            string databasename = "";
            int j = 1;
            string finalval = "";
            string[] states = null;
            string edvalue = "";
            string backup_databasename = "";
            string strcommand = "";
            string loopcont = "1";
            string line = "";
            Int64 status = 0;
            string path = Backup_path;
            string tempstr = "";
            System.IO.StreamReader reader;
            string getshadowstring = "";
            try
            {
                mount_databases();
                // No mounted database stops the run before diskshadow starts; the reason goes to
                // the service log and the session file.
                if (mountdb.Count == 0)
                {
                    writetrace("Unable to perform the Backup: Reason:: Databases are dismounted",1);
                    writetrace("Unable to perform the Backup: Reason:: Databases are dismounted",3);
                        return false;
                }
                strcommand = CreateDiskShadowScript(path, filepath, scrippath);
                using (StreamWriter wr = new StreamWriter(scrippath + "VSS_Script.dsh"))
                {
                    wr.Write(strcommand);
                    wr.Close();
                }
                getshadowstring = "-s " + '"' + scrippath + "VSS_Script.dsh" + '"';
                ProcessStartInfo info = new ProcessStartInfo(Environment.SystemDirectory + "\\diskshadow.exe", getshadowstring);
                info.UseShellExecute = false;
                info.ErrorDialog = false;
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;
                Process proc = Process.Start(info);
                reader = proc.StandardOutput;
                line = "";
                string search = "- Shadow copy device name:";
                // Written after diskshadow starts. Until 2 is written, the exec step in the script
                // stays blocked.
                StreamWriter wrr = new System.IO.StreamWriter(scrippath + "VSS_status.txt");
                wrr.Write("1");
                wrr.Close();
                string consoleout = "";
                if (Checkforcancel())
                {
                    writetrace("User canceled the Backup operation",2);
                    // Writing 2 lets diskshadow leave its wait. The 10-second sleeps around Close
                    // give it time to finish before the generated files are deleted.
                    writefile(scrippath + "VSS_status.txt", "2");
                    try
                    {
                        Thread.Sleep(10000);
                        proc.Close();
                        Thread.Sleep(10000);
                        deletefiles();
                    }
                    catch (Exception ex) { writetrace("unable kill the process", 2); }
                    return false;

                }
                string val = "\"Microsoft Exchange Writer\"is in a failed state";
                string val1 = "\"m_pVssBackup->StartSnapshotSet\"failed";
                // Device names go into tempstr, each preceded by character 8. Either failure
                // message stops reading with status 0, the listing summary stops it with status 1,
                // and end of output counts as failure.
                do
                {
                    loopcont = "1";
                    line = reader.ReadLine();
                    writetrace( line,2);
                    consoleout = consoleout + line + "\r\n";
                    if (line == null)
                    {
                        loopcont = "5";
                        writetrace("Exited from the Diskshadow with null", 1);
                        status = 0;
                        break;
                    }
                    if (line.Contains(search))
                    {
                        status = 1;
                        // The device name starts search.Length + 3 characters into the line, which
                        // relies on the fixed layout of that diskshadow line.
                        tempstr = tempstr + (char)8 + line.Substring(search.Length + 3);
                    }
                    if (line.Contains(val))
                    {
                        status = 0;
                        loopcont = "5";
                    }
                    if (line.Contains(val1))
                    {
                        status = 0;
                        loopcont = "5";
                    }
                    if (line.Contains("Number of shadow copies listed"))
                    {
                        status = 1;
                        loopcont = "5";
                    }
                } while (loopcont != "5");
                // On failure, diskshadow is closed and then killed, the generated files are
                // removed and false is returned.
                if (status == 0)
                {
                    writetrace("Unable to perform the Backup: Reason:: Failed to create shadow copy get shadow", 1);
                    writetrace("Unable to perform the Backup: Reason:: Failed to create shadow copy get shadow", 3);
                    writetrace("Unable to perform the Backup: Reason:: Failed to create shadow copy get shadow", 2);
                    try
                    {
                        Thread.Sleep(10000);
                        proc.Close();
                        Thread.Sleep(10000);
                        kill_diskshadow();
                        deletefiles();
                        return false;
                    }
                    catch (Exception ex) { kill_diskshadow(); }
                    return false;
                }

                if (Checkforcancel())
                {
                    writetrace("User canceled the Backup operation", 2);
                    writefile(scrippath + "VSS_status.txt", "2");
                    try
                    {
                        Thread.Sleep(10000);
                        proc.Close();
                        Thread.Sleep(10000);
                        deletefiles();
                    }
                    catch (Exception ex) { writetrace("unable kill the process", 2); }
                    return false;
                }
                // file_path lists the databases to back up, separated by character 8. Names that
                // are not mounted are reported and skipped without ending the run.
                StreamReader exeResult = new StreamReader(file_path);
                finalval = exeResult.ReadToEnd();
                states = finalval.Split((char)8);
                exeResult.Close();
                for (int k = 0; k < states.Length; k++)
                {
                    path = Backup_path;
                    if (states[k] != "")
                    {
                        if (mountdb.Contains(states[k]))
                        {
                            backup_databasename = states[k];
                            // datainfo is looked up by the same name. A mounted database missing
                            // from datainfo gives null, ToString throws, and the outer catch ends
                            // the run.
                            string data = datainfo[states[k]].ToString();
                            string[] datasplitup = data.Split((char)8);
                            // Drive prefixes are cut so the paths can be re-rooted on a shadow
                            // device. D:\DB\DB1.edb becomes \DB\DB1.edb, and E:\Logs\DB1 becomes
                            // Logs\DB1, which also drops the separator.
                            edvalue = datasplitup[0].Substring(2);
                            backuppath = datasplitup[1].Substring(3);
                            logprefix = datasplitup[2];
                            string[] volumes = tempstr.Split((char)8);
                            string pfilepath = "";
                            string backupfoldercheck = "";
                            // Every shadow device is probed, and the last one holding the log
                            // folder and the last one holding the EDB file are kept. If none holds
                            // the EDB, pfilepath stays empty and the path without a drive is used.
                            for (int lm = 0; lm < volumes.Length; lm++)
                            {
                                if (volumes[lm] != "")
                                {
                                    if (Directoryexists(volumes[lm] + "\\" + backuppath))
                                    {
                                        backupfoldercheck = volumes[lm];
                                       
                                    }
                                    if (Filexists(volumes[lm] + edvalue))
                                    {
                                        pfilepath = volumes[lm];
                                    }
                                }
                            }

                            carr = pfilepath + edvalue;
                            filepath = carr;
                            // j only grows after a database finishes, so skipped databases leave
                            // no gap: DB1, DB2 and so on, with NODB equal to the count so far.
                            WritePrivateProfileString("SPLITFILEINFO", "SplitFiles", "yes", path + "ExchBackupINI.ini");
                            WritePrivateProfileString("BACKEDUP Databases", "DB" + Convert.ToString(j), backup_databasename, path + "ExchBackupINI.ini");
                            WritePrivateProfileString("BACKEDUP Databases", "NODB", Convert.ToString(j), path + "ExchBackupINI.ini");
                            WritePrivateProfileString("SPLITFILEINFO", "SplitFiles", "yes", path + "ExchBackupINI.ini");
                            char[] sout_path = new char[256];
                            sout_path.Initialize();
                            sout_path = path.ToCharArray();
                            string path1 = path;
                            writetrace("Started the backup of database :" + states[k],1);
                            writetrace("Started the backup of database :" + states[k],3);
                            writetrace("Entered the DoEdbBackup for database from VSS :" + states[k], 2);
                            if (!Checkforcancel())
                            {
                                string ExchBackupINI_ini_local = path + states[k];
                                // Passes handle 0, the EDB path on the shadow device and the
                                // backup folder. A cancel requested during the copy is checked
                                // right after the call.
                                DoEdbBackup(0, filepath.ToString(), path1, true);
                                if (Checkforcancel())
                                {
                                    writetrace("User canceled the Backup operation :", 2);
                                    writefile(scrippath + "VSS_status.txt", "2");
                                    try
                                    {
                                        Thread.Sleep(10000);
                                        proc.Close();
                                        Thread.Sleep(10000);
                                        deletefiles();
                                    }
                                    catch (Exception ex) { writetrace("unable kill the process",2); }
                                    return false;
                                }
                            }
                            else
                            {
                                writetrace("User canceled the Backup operation :", 2);
                                writefile(scrippath + "VSS_status.txt", "2");
                                try
                                {
                                    Thread.Sleep(10000);
                                    proc.Close();
                                    Thread.Sleep(10000);
                                    deletefiles();
                                }
                                catch (Exception ex) { writetrace("unable kill the process",2); }
                                return false;
                            }
                            writetrace("Exit from the DoEdbBackup for database from the VSS :" + states[k], 2);
                            string filepath23 = "";
                            string logpth = "";
                            bool bret = false;
                            // filepath23 is the log folder on the shadow device, e.g. device +
                            // "\Logs\DB1". logpth is the database's subfolder in the backup
                            // folder.
                            filepath23 = backupfoldercheck+"\\"+ backuppath;
                            logpth = path + backup_databasename + "\\";
                            bret = Checkforcancel();
                            if (!bret)
                            {
                                if (Directoryexists(filepath23))
                                {
                                    filepath23 = filepath23 + "\\";
                                    filepath23.ToCharArray();
                                    string logfiles = "";
                                    string checkpath = "";
                                    // eseutil reads the checkpoint from the .chk file on the
                                    // shadow copy. An empty result skips the log copy, yet the
                                    // database still counts as backed up.
                                    string defpath=
                                        Geteseutillogpath(filepath23 + logprefix + ".chk");
                                    bool bcheckpoint = false;
                                    if (defpath.Length > 0)
                                    {
                                        bcheckpoint = true;
                                        // With prefix E00 and checkpoint 1A3, checkpath is
                                        // 000001A3 and logfiles is DB1\E00000001A3\ for a database
                                        // named DB1.
                                        checkpath = inserttohex(defpath);
                                        logfiles = backup_databasename + "\\" + logprefix + checkpath + "\\";
                                        logfiles.ToCharArray();
                                        writetrace("Entered the logbackup for database from VSS :" + states[k],2);
                                        Application.DoEvents();
                                        Application.DoEvents();
                                    }

                                    if (bcheckpoint)
                                    {
                                        DoLogBackup(logpth, filepath23, logfiles, true);
                                    }
                                    writetrace("Exit from the logbackup of database :" + states[k], 2);
                                    writetrace("Completed the backup of database :" + states[k], 1);
                                    writetrace("Completed the backup of database :" + states[k], 3);
                                }
                                else
                                {
                                    // A missing shadow log folder stops the whole backup:
                                    // diskshadow is released, files are cleaned up and false is
                                    // returned.
                                    writetrace("VSS Path does not exists in DoLogBackup",2);
                                    writefile(scrippath + "VSS_status.txt", "2");
                                    try
                                    {
                                        Thread.Sleep(10000);
                                        proc.Close();
                                        Thread.Sleep(10000);
                                        deletefiles();
                                    }
                                    catch (Exception ex) { writetrace("unable kill the process",2); }
                                    return false;
                                }
                                string ab = logprefix + "\\" + backup_databasename + "\\";
                                Application.DoEvents();
                                // The checkpoint file is copied only when it exists on the shadow
                                // device; otherwise only a trace line is written.
                                if (Filexists(filepath23 + logprefix + ".chk"))
                                {
                                    string chkpath = filepath23 + "\\";
                                    writetrace("Entered checkfilebackup for the  :" + states[k], 2);
                                    ChkfileBackup(logpth, filepath23 + logprefix + ".chk", backup_databasename, logprefix + ".chk", path);
                                    writetrace("Exit from the checkfilebackup for the database  :" + states[k], 2);
                                }
                                else
                                {
                                    writetrace("VSS Path does not exists in checkpoint file backup",2);
                                }
                                logpth = "";
                                j++;
                            }
                            else
                            {
                                writetrace("User canceled the Backup operation", 2);
                                writefile(scrippath + "VSS_status.txt", "2");
                                proc.Close();
                                Thread.Sleep(10000);
                                deletefiles();
                                return false;
                            }
                        }
                        else
                        {
                            writetrace("Unable to Perform the backup for database :" + states[k].ToString() + " Reason :: Database dismounted", 1);
                            writetrace("Unable to Perform the backup for database :" + states[k].ToString() + " Reason :: Database dismounted",3);
                        }
                    }
                }
                if (Checkforcancel())
                {
                    writetrace("User canceled the Backup operation", 2);
                    writefile(scrippath + "VSS_status.txt", "2");
                    try
                    {
                        Thread.Sleep(10000);
                        proc.Close();
                        Thread.Sleep(10000);
                        deletefiles();
                    }
                    catch (Exception ex) { writetrace("unable kill the process", 2); }
                    return false;

                }
                // The metadata diskshadow saved under IBVSS on the drive root is moved into the
                // backup folder as ib-data.cab. ExchangeRestore copies it from there before load
                // metadata.
                if (System.IO.File.Exists(Applocation.ToString().Substring(0, 3) + "IBVSS\\ib-data.cab"))
                {
                    File.Copy(Applocation.ToString().Substring(0, 3) + "IBVSS\\ib-data.cab", Backup_path + "ib-data.cab", true);
                    File.Delete(Applocation.ToString().Substring(0, 3) + "IBVSS\\ib-data.cab");
                }
                try
                {
                    // Writing 2 releases the wait; diskshadow then runs end backup, and its
                    // remaining output is drained until it exits.
                    writefile(scrippath + "VSS_status.txt", "2");
                }
                catch (Exception ex) { writetrace("unable write the file", 1);
                    writefile(scrippath + "VSS_status.txt", "2");
                }
                string readval = "";
                loopcont = "1";
                consoleout = "";
                if (Checkforcancel())
                {
                    writetrace("User canceled the Backup operation", 2);
                    writefile(scrippath + "VSS_status.txt", "2");
                    try
                    {
                        Thread.Sleep(10000);
                        proc.Close();
                        Thread.Sleep(10000);
                        deletefiles();
                    }
                    catch (Exception ex) { writetrace("unable kill the process", 2); }
                    return false;
                }

                do
                {
                    readval = reader.ReadLine();
                    consoleout = consoleout + readval + "\r\n";
                    if (readval == null)
                        loopcont = "5";
                } while (loopcont != "5");
                writetrace(consoleout, 2);
                Application.DoEvents();
                try
                {
                    reader.Close();
                    Thread.Sleep(10000);
                    proc.Close();
                    Thread.Sleep(10000);
                    writefile(scrippath + "VSS_status.txt", "2");
                    deletefiles();
                }
                catch (Exception ex) { writetrace("unable kill the process" + ex.ToString(),2); }
            }
            catch (Exception ex) { writetrace("Error in exchange_database : " + ex.ToString(),2); }
            // Reached when the main flow finishes, and also after the outer catch has traced an
            // exception; the early exits above return false.
            return true;
        }
        /// <summary>
        /// Overwrites the file with value, creating it first when missing; errors go to the VSS
        /// trace.
        /// </summary>
        public void writefile(string filepath, string value)
        {
            try
            {
                if (!File.Exists(filepath))
                {
                    using (FileStream fs = File.Create(filepath))
                    {
                        fs.Close();
                    }
                }
                using (StreamWriter wrr = new StreamWriter(filepath))
                {
                    wrr.Write(value);
                    wrr.Close();
                }
            }
            catch (Exception ex) { writetrace("Error in write file " + ex.ToString(),2); }
        }
        /// <summary>
        /// Finds eseutil.exe through the registry, runs it with /mk on the checkpoint file, and
        /// returns the hex checkpoint number from its output. Any failure returns an empty string.
        /// </summary>
        public string Geteseutillogpath(string  chkpath)
        {
            string strLogFilePrefix ="";
            try
            {
                bool bret = false;
                string output = "";
                RegistryKey key = Registry.LocalMachine;
                // The registered esebcli2 path is cut to its folder by removing the file name's
                // length: C:\X\Bin\esebcli2.dll becomes C:\X\Bin\. A missing key leaves subkey
                // null, and the resulting exception returns an empty string.
                RegistryKey subkey = key.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\BackupRestore\DllPaths");
                output = (string)subkey.GetValue("esebcli2");
                string filename = "esebcli2.dll";
                string path = "";
                path = output.Substring(0, output.Length - filename.Length);
                if (path != "")
                {
                    path = path + "eseutil.exe";

                }
                else
                {
                    writetrace(" Eseutil path doesnot exists", 2);
                    return "";
                }
                string args = "";
                args = " /mk "+ '"' +chkpath +'"';
                ProcessStartInfo infonew;
                infonew = new ProcessStartInfo('"' + path + '"', args);
                infonew.UseShellExecute = false;
                infonew.ErrorDialog = false;
                infonew.CreateNoWindow = true;
                infonew.RedirectStandardOutput = true;
                string skeyEN = "      Checkpoint: (";
                Process proc = Process.Start(infonew);
                System.IO.StreamReader reader = proc.StandardOutput;
                string line = "";
                // Reading stops at the first line containing the checkpoint label. If the output
                // ends first, ReadLine returns null, Contains throws, and the catch returns an
                // empty string.
                do
                {
                    bret = true;
                    line = reader.ReadLine();
                    if (line == null)
                        bret = false;
                    if (line.Contains(skeyEN))
                    {
                        strLogFilePrefix = line; bret = false;
                    }
                } while (bret);
                // From the line "      Checkpoint: (0x1A3,8,16)" this keeps the text between the x
                // and the first comma, "1A3".
                if (strLogFilePrefix.Contains("      Checkpoint: ("))
                {
                    int index = 0;
                    index=strLogFilePrefix.IndexOf(',');
                    int Hexindex=strLogFilePrefix.IndexOf('x');
                    strLogFilePrefix = strLogFilePrefix.Substring(Hexindex + 1, index - Hexindex - 1);
                }           

            }
            catch (Exception ex)
            {
                writetrace("Error in Geteseutillogpath " + ex.ToString(),2);
                strLogFilePrefix = "";
            }
            return strLogFilePrefix;
        }
        /// <summary>
        /// Removes an export request by identity on the shared runspace without a confirmation
        /// prompt. The trace line is written only if Invoke returns; errors are swallowed.
        /// </summary>
        public void removeclustermailbox(string mailbox)
        {
            try
            {
                runSpace_cluster.SessionStateProxy.SetVariable("exportRequest", mailbox);
                string cmd = "Remove-MailboxExportRequest -Identity $exportRequest -Confirm:$false";
                Pipeline pipeline = runSpace_cluster.CreatePipeline(cmd);
                Collection<PSObject> psOutput = pipeline.Invoke();
                writetraceforcluster("Removed from the clustermailbox request"+cmd);
                int count = psOutput.Count;
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Cluster cancel is the value 3 on the first line of ExchBackupStatus.txt. That file is
        /// read only while sch_term.txt exists; otherwise the result is false. There is no catch,
        /// so if sch_term.txt exists without ExchBackupStatus.txt, the exception reaches the
        /// caller.
        /// </summary>
        public bool Checkforclustercancel()
        {
            string value = "";
            if (File.Exists(Applocation + "\\IBCOMMON\\sch_term.txt"))
            {
                using (StreamReader sr = new StreamReader(Applocation + "\\IBCOMMON\\ExchBackupStatus.txt"))
                {
                    value = sr.ReadLine();
                    sr.Close();
                }
            }
            if (value == "3")
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// The value 2 on the first line of ExchBackupStatus.txt requests cancel. A missing file or
        /// any other value means carry on. Read errors are not caught here.
        /// </summary>
        public bool Checkforcancel()
        {
            string value = "";
            if (File.Exists(Applocation + "\\IBCOMMON\\ExchBackupStatus.txt"))
            {
                using (StreamReader sr = new StreamReader(Applocation + "\\IBCOMMON\\ExchBackupStatus.txt"))
                {
                    value = sr.ReadLine();
                    sr.Close();
                }
            }
            if (value == "2")
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Removes the generated scripts and command file from IBCOMMON, plus the IBVSS folder on
        /// the drive root with everything in it, including an ib-data.cab not yet moved. It runs
        /// before a backup and after each finish or cancel. An error stops the remaining deletions
        /// and is traced.
        /// </summary>
        public void deletefiles()
        {
            try
            {
                if (System.IO.File.Exists(Applocation + "\\IBCOMMON\\vss_wait.vbs"))
                {
                    System.IO.File.Delete(Applocation + "\\IBCOMMON\\vss_wait.vbs");
                }
                if (System.IO.File.Exists(Applocation + "\\IBCOMMON\\VSS_restore.dsh"))
                {
                    System.IO.File.Delete(Applocation + "\\IBCOMMON\\VSS_restore.dsh");
                }
                if (System.IO.File.Exists(Applocation + "\\IBCOMMON\\vssdisk.cmd"))
                {
                    System.IO.File.Delete(Applocation + "\\IBCOMMON\\vssdisk.cmd");
                }
                if (System.IO.File.Exists(Applocation + "\\IBCOMMON\\VSS_Script.dsh"))
                {
                    System.IO.File.Delete(Applocation + "\\IBCOMMON\\VSS_Script.dsh");
                }
                if (System.IO.Directory.Exists(Applocation.ToString().Substring(0, 3) + "IBVSS"))
                {
                    System.IO.Directory.Delete(Applocation.ToString().Substring(0, 3) + "IBVSS",true);
                }
            }
            catch (Exception ex) { writetrace("File deleted in the in delete files : " + ex.ToString(),2); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(328, 207);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shared configuration and runspace created by runspace() for the cluster paths; they stay
        /// null until runspace() gets that far.
        /// </summary>
        private RunspaceConfiguration rsconfig_cluster;

        private Runspace runSpace_cluster;

        /// <summary>
        /// Kept in a static field so the single-instance mutex stays referenced for the life of the
        /// process.
        /// </summary>
        private static Mutex instanceMutex;
    }
}
