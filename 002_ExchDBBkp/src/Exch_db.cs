/*
 * Backs up and restores Exchange mailbox and public folder databases on the local server by
 * driving an external vss_exch.exe and packaging its output with DotNetZip. ExchangeDatabaseBackup
 * reads each database's properties through the Exchange management snap-in. It records them in
 * ExchBackupINI.ini and in the circular_log and replica_tab tables, then hands over to
 * exchange_database, which picks a full or incremental run per database and folds the results into
 * .inc.v, .linc and metadata.dat archives. ExchangeRestore reads the same INI keys, unzips logs
 * and the renamed database file, runs vss_exch.exe in restore or recovery mode, and mounts the
 * databases. Each vss_exch.exe run is preceded by writetofile, which puts the backspace-separated
 * argument string into ExchInput.dat. Applocation, set by getlocalapp, roots every trace, status
 * and marker file, and Checkforcancel polls a status file so long steps can stop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections;
using Ionic.Zip;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Management.Automation.Runspaces;
using System.Management.Automation;
using System.Diagnostics;
using System.Text;
using System.Reflection;

namespace ExchDBBkp
{
    /// <summary>
    /// Keeps run state in instance fields (circular_log, replica_tab, inc_log, Exchan_success,
    /// nchkcancel, tmp_backuppath), so a method called on one instance sees what earlier calls on
    /// it left behind; several helpers that touch none of this state are static.
    /// </summary>
    public class Exch_db
    {
        #region MemberVariables

        /// <summary>
        /// Overwritten with the LogFilePrefix of each mailbox database and of each public folder
        /// database whose EDB file exists, as ExchangeDatabaseBackup walks them, so after that
        /// method it holds the prefix of the last one visited.
        /// </summary>
        private string logprefix = "";
        /// <summary>
        /// Starts as the folder of the running assembly; getlocalapp may replace it with the first
        /// line of IBLocalAppPath.txt, and every trace, status and marker path below is built as
        /// this value plus "\\IBCOMMON\\..." or "\\ExchInput.dat".
        /// </summary>
        public string Applocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// Set to true by runexchangeVSS when a cancel request makes it kill vss_exch.exe;
        /// exchange_database resets it before each database and, when it is true after the run,
        /// marks that database failed and leaves the database loop with break.
        /// </summary>
        bool nchkcancel;
        /// <summary>
        /// Maps database name to the text of its CircularLoggingEnabled property ("True" or
        /// "False"), filled by ExchangeDatabaseBackup; exchange_database skips any database whose
        /// entry lower-cases to "true". Hashtable.Add throws on a repeated name, and that exception
        /// is caught, so a second fill on the same instance keeps the first value.
        /// </summary>
        public Hashtable circular_log = new Hashtable();
        /// <summary>
        /// Holds the value "remote" for each database whose ReplicationType lower-cases to
        /// "remote"; getstatusofbackup turns any such database into a full backup. Databases with
        /// other replication types get no entry at all, so a lookup returns null for them.
        /// </summary>
        public Hashtable replica_tab = new Hashtable();
        /// <summary>
        /// Accumulates "#"-prefixed names of databases whose .linc archive was saved by
        /// zip_inclogs, for example "#DB1#DB2" after two successes; ExchangeDatabaseBackup empties
        /// it on entry and writes it to exchange_bkpstatus.txt when it finishes, including after a
        /// failure.
        /// </summary>
        string Exchan_success = "";
        RunspaceConfiguration rsconfig_cluster;
        Runspace runSpace_cluster;
        bool nfound_db = false;
        /// <summary>
        /// Full paths of the files unzip_inc pulled out of a database's .linc archive;
        /// ExchangeRestore clears it before each database and passes it to deleteunzip_inc
        /// afterwards, so only that database's extracted files are removed.
        /// </summary>
        public ArrayList inc_log = new ArrayList();
        /// <summary>
        /// Backup root that zip_inclogs uses to locate ExchBackupINI.ini when it stores the DT-
        /// timestamp of a packed file; exchange_database sets it on entry, empties it before
        /// checking for incremental logs and sets it back to Backup_path just before calling
        /// add_zipincanddelte.
        /// </summary>
        public string tmp_backuppath = "";
        private Hashtable datainfo = new Hashtable();

        #endregion
        #region INIFunctions
        //To Write to INI - IBDetails
        [DllImport("kernel32.dll")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        //To get the details from IBDetails INI
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Win32 directory creation, used with the "\\?\" prefix as a second attempt whenever
        /// Directory.CreateDirectory did not leave the folder in place; the prefix lets the call
        /// take paths longer than the usual MAX_PATH limit, and it returns false on failure.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool CreateDirectory(string lpPathName, IntPtr lpSecurityAttributes);

        #endregion

        #region FileFolders

        /// <summary>
        /// Deletes the given files, ignoring failures
        /// </summary>
        /// <param name="logpath"></param>
        public static void deletefiles(string[] logpath)
        {
            // The outer catch covers a null array, whose Length access would otherwise throw; the
            // inner catch lets the loop go on past a missing, locked or read-only file, so one bad
            // entry does not stop the rest.
            try
            {
                for (int i = 0; i < logpath.Length; i++)
                {
                    try
                    {
                        System.IO.File.Delete(logpath[i]);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Makes up to seven attempts to remove the folder through ForceDeleteDirectory and stops
        /// at the first check that finds the folder gone. The counter moves only when an attempt
        /// fails or the folder still exists, so the loop ends after seven tries and about seven
        /// seconds of waiting. A folder that survives all seven is left in place with no error
        /// reported.
        /// </summary>
        public static void DeleteBackupsetfolder(string Folderpath)
        {
            try
            {
                for (int k = 0; k < 7; )
                {
                    try
                    {
                        // The one-second pause comes before every attempt, including the first, so
                        // even a path that does not exist costs one second before the Exists check
                        // breaks out of the loop.
                        System.Threading.Thread.Sleep(1000);
                        ForceDeleteDirectory(Folderpath);
                        if (Directory.Exists(Folderpath))
                        {
                            k++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    catch
                    {
                        k++;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Walks the tree depth-first with an explicit stack, clearing the read-only, hidden and
        /// archive flags on each folder and file and deleting each file as it goes, then removes
        /// the emptied tree with one recursive delete. Per-file failures are skipped, while a
        /// failure listing a folder (including a path that does not exist) ends the whole walk
        /// silently.
        /// </summary>
        public static void ForceDeleteDirectory(string path)
        {
            try
            {
                var directory = new DirectoryInfo(path);


                Stack<DirectoryInfo> DirStack = new Stack<DirectoryInfo>();
                DirStack.Push(directory);
                while (DirStack.Count > 0)
                {
                    DirectoryInfo di = DirStack.Pop();
                    // "&= ~(...)" clears only these three flags and keeps the others; clearing
                    // ReadOnly matters because the framework refuses to delete read-only files and
                    // folders.
                    di.Attributes &= ~(FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.Archive);

                    foreach (DirectoryInfo dri in di.GetDirectories())
                    {
                        DirStack.Push(dri);
                    }
                    foreach (FileInfo fi in di.GetFiles())
                    {
                        fi.Attributes &= ~(FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.Archive);
                        try
                        {
                            fi.Delete();
                        }
                        catch
                        {
                        }
                    }
                }
                // The recursive delete removes the now empty subfolders; if any file survived the
                // loop above this throws and is ignored, and DeleteBackupsetfolder's next attempt
                // tries again.
                try
                {
                    directory.Delete(true);
                }
                catch
                {
                }

            }
            catch
            {
            }
        }

        #endregion

        #region MISC

       /// <summary>
       /// value picks the target. 1 appends a timestamped line to IBWServiceLog.txt in Unicode. 2
       /// appends to ExchangeVSS_Trace.txt in the default encoding, with the timestamp added here.
       /// 3 appends to the file named by ElmeRa/SessionFile in IBDetails.ini. Any other value
       /// leaves the path empty, and the failed write ends in the catch.
       /// </summary>
       private void writetrace(string tracecontent, int value)
        {
            // Every failure, including an unset path for value 3 or any value other than 1, 2 or
            // 3, ends in the empty catch, so tracing never throws to its caller.
            try
            {
                string tracelogfile = "";
                string tracelogfile1 = "";
                string ascfile = "";
                StringBuilder filename = new StringBuilder(255);
                // The session file path is read with a 255-character buffer; a missing key or
                // missing IBDetails.ini yields an empty path, and creating the file then fails
                // into the catch.
                if (value == 3)
                {
                    GetPrivateProfileString("ElmeRa", "SessionFile", "", filename, 255, Applocation + "\\IBCOMMON\\IBDetails.ini");
                    ascfile = filename.ToString();
                }
                if (value == 1)
                {
                    tracelogfile1 = Applocation + "\\IBCOMMON\\IBWServiceLog.txt";
                    // The time stamp is built as "MM/dd/yyyy HH:mm:ss" from Today for the date and
                    // Now for the time, prefixed by "Information : " and followed by " : " and the
                    // message.
                    tracecontent = "Information : " + System.DateTime.Today.ToString("MM/dd/yyyy") + " " + System.DateTime.Now.ToString("HH:mm:ss") + " : " + tracecontent;
                }
                else if (value == 2)
                {
                    tracelogfile = Applocation + "\\IBCOMMON\\ExchangeVSS_Trace.txt"; ;
                }
                else if (value == 3)
                {
                    tracelogfile = ascfile;
                    tracecontent = "Information : " + System.DateTime.Today.ToString("MM/dd/yyyy") + " " + System.DateTime.Now.ToString("HH:mm:ss") + " : " + tracecontent;

                }
                if (value == 1 || value == 3)
                {
                    //if the file not exists, then create the file
                    if (value == 1)
                    {

                        // Creating an empty file first and then opening it for append gives the
                        // same result as appending to an existing file, so old lines are kept
                        // across calls.
                        if (!File.Exists(tracelogfile1))
                        {
                            using (FileStream fs = File.Create(tracelogfile1))
                            {
                                fs.Close();
                            }
                        }

                        using (StreamWriter sw = new StreamWriter(tracelogfile1, true, System.Text.Encoding.Unicode))
                        {
                            sw.WriteLine(tracecontent);
                            sw.Close();
                        }


                    }
                    else if (value == 3)
                    {
                        if (!File.Exists(tracelogfile))
                        {
                            using (FileStream fs = File.Create(tracelogfile))
                            {
                                fs.Close();
                            }
                        }

                        using (StreamWriter sw = new StreamWriter(tracelogfile, true, System.Text.Encoding.Unicode))
                        {
                            sw.WriteLine(tracecontent);
                            sw.Close();
                        }


                    }
                }
                else
                {
                    if (!File.Exists(tracelogfile))
                    {
                        using (FileStream fs = File.Create(tracelogfile))
                        {
                            fs.Close();
                        }
                    }

                    // Unlike values 1 and 3, this writer gets no encoding argument, so the trace
                    // file is written with StreamWriter's default UTF-8 encoding.
                    using (StreamWriter sw = new StreamWriter(tracelogfile, true))
                    {
                        tracecontent = "Information : " + System.DateTime.Today.ToString("MM/dd/yyyy") + " " + System.DateTime.Now.ToString("HH:mm:ss") + " : " + tracecontent;
                        sw.WriteLine(tracecontent);
                        sw.Close();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Starts the given executable with no window and no shell and then polls once a second
        /// until it exits. On each poll a cancel request from Checkforcancel sets nchkcancel and
        /// kills the process, after which the loop ends at the next HasExited check. The cmdline
        /// value is not given to the process here; each caller writes the same string to
        /// ExchInput.dat through writetofile just before this call.
        /// </summary>
        public void runexchangeVSS(string vssexepath, string cmdline)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo info = new ProcessStartInfo(vssexepath);
                info.UseShellExecute = false;
                info.ErrorDialog = false;
                info.Verb = "runas";
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = false;

                // Process.Start with a path that cannot be run throws, which lands in the outer
                // catch and is traced to ExchangeVSS_Trace.txt; nchkcancel is left as it was in
                // that case.
                Process p = System.Diagnostics.Process.Start(info);
                do
                {
                    // Sleeping before the first check holds the caller for at least one second
                    // even when the child exits at once.
                    Thread.Sleep(1000);

                    // Checkforcancel reads ExchBackupStatus.txt on every pass, so writing "2" to
                    // its first line from another process stops the child within about a second.
                    if (Checkforcancel())
                    {
                        try
                        {
                            nchkcancel = true;
                            // Kill throws when the child exits between the HasExited test and this
                            // call; the catch absorbs that and the loop still ends because
                            // HasExited is then true.
                            p.Kill();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
                while (!p.HasExited);

            }
            catch (Exception ex)
            {
                writetrace("Error in getting executed VSS EXE " + ex.ToString(), 2);
            }
        }

        /// <summary>
        /// Replaces ExchInput.dat in the Applocation folder itself (not under IBCOMMON) with the
        /// given text, and swallows any failure, so the caller cannot tell whether the file was
        /// written.
        /// </summary>
        public void writetofile(string content)
        {
            try
            {

                if (File.Exists(Applocation + "\\ExchInput.dat"))
                {
                    File.Delete(Applocation + "\\ExchInput.dat");
                }
                // Encoding.Unicode writes UTF-16 little-endian with a byte-order mark, so whatever
                // reads this file must expect two-byte characters.
                StreamWriter sw = new StreamWriter(Applocation + "\\ExchInput.dat", false, System.Text.Encoding.Unicode);
                if (sw != null)
                {
                    sw.Write(content);
                    sw.Close();
                }
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Unzips one incremental archive into a sibling folder and, unless moveedb is given,
        /// copies every .log file found anywhere under that folder into log_Directory and then
        /// deletes the folder. Extraction errors per entry are traced and skipped; an unreadable
        /// archive is skipped silently but the copy step still runs on whatever folder exists.
        /// </summary>
        public void logfolder_restore(string log_Directory, string source_directory, string moveedb = null, string edbpath = null)
        {
            try
            {
                // The extraction folder is the argument minus its last four characters, taken
                // before the trailing backslash is trimmed; ExchangeRestore passes
                // "E:\Bkp\\DB1\DB1.inc.v2\", and dropping "\", "2", "v" and "." gives
                // "E:\Bkp\\DB1\DB1.inc".
                string folder = source_directory.Substring(0, source_directory.Length - 4);
                if (source_directory.EndsWith("\\"))
                {
                    // Trimming the trailing backslash turns the argument back into the archive's
                    // file path, for example "E:\Bkp\\DB1\DB1.inc.v2", so ZipFile.Read opens the
                    // file and not a folder name.
                    source_directory = source_directory.Substring(0, source_directory.Length - 1);
                }
                try
                {
                    writetrace("unzipping Folder" + source_directory, 2);
                    using (ZipFile zip1 = ZipFile.Read(source_directory))
                    {
                        foreach (ZipEntry file in zip1)
                        {
                            try
                            {
                                // OverwriteSilently lets a restore run again over a folder left
                                // behind by an earlier attempt; a failing entry is traced and the
                                // remaining entries are still extracted.
                                file.Extract(folder, ExtractExistingFileAction.OverwriteSilently);
                            }
                            catch (System.Exception ex)
                            {
                                writetrace("error in unzipping " + ex.ToString(), 2);
                            }

                        }
                    }
                }
                catch (System.Exception ex)
                {

                }
                // With moveedb set, the extracted folder is left in place and no logs are copied;
                // ExchangeRestore calls this method with only two arguments, so it takes the copy
                // branch.
                if (moveedb == null)
                {
                    if (Directory.Exists(folder))
                    {
                        // AllDirectories flattens the tree: two logs with the same name in
                        // different subfolders go to the same target name, and the one copied last
                        // is what remains in log_Directory.
                        string[] logpath = Directory.GetFiles(folder, "*.log", SearchOption.AllDirectories);
                        for (int k = 0; k < logpath.Length; k++)
                        {
                            string logfile = "";
                            int pos = logpath[k].LastIndexOf('\\');
                            if (pos > 0)
                            {
                                logfile = logpath[k].Substring(pos + 1);
                                try
                                {

                                    // The overwrite flag replaces a log of the same name already
                                    // in the target folder; a failed copy is traced and the loop
                                    // goes on with the next file.
                                    System.IO.File.Copy(logpath[k], log_Directory + "\\" + logfile, true);
                                    writetrace("copying file " + log_Directory + "\\" + logfile, 2);
                                }
                                catch (System.Exception ex1)
                                {
                                    writetrace("error in copying " + ex1.ToString(), 2);
                                }
                            }
                        }
                        // The extracted folder is removed only here, after the copies, so in the
                        // moveedb branch it stays on disk for the caller.
                        ForceDeleteDirectory(folder);
                    }
                }
            }
            catch (System.Exception ex)
            {
            }

        }

        /// <summary>
        /// Deletes every listed path that still exists and ignores per-file failures; the list
        /// itself is left unchanged, and ExchangeRestore clears inc_log before filling it again.
        /// </summary>
        public void deleteunzip_inc(ArrayList log_files)
        {
            try
            {

                for (int k = 0; k < log_files.Count; k++)
                {
                    // Each entry is turned into a path with ToString, so the ArrayList may hold
                    // any object whose string form is a file path.
                    if (File.Exists(log_files[k].ToString()))
                    {
                        try
                        {
                            File.Delete(log_files[k].ToString());
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Extracts "&lt;backuppath&gt;\&lt;database&gt;\&lt;database&gt;.linc" into that same
        /// database folder and appends each extracted entry's path to inc_log for later removal by
        /// deleteunzip_inc. When the archive does not exist nothing is extracted and inc_log is
        /// left as it was.
        /// </summary>
        public void unzip_inc(string backuppath, string database)
        {
            try
            {
                // For backuppath "E:\Bkp" and database "DB1" this builds "E:\Bkp\DB1\DB1.linc",
                // the archive zip_inclogs fills during backup.
                string zippath = backuppath + "\\" + database + "\\" + database + ".linc";
                writetrace("zippath in  unzip_inc::" + zippath, 2);
                if (File.Exists(zippath))
                {

                    try
                    {
                        using (ZipFile zip1 = ZipFile.Read(zippath))
                        {
                            foreach (ZipEntry inclog in zip1)
                            {
                                try
                                {
                                    inclog.Extract(backuppath + "\\" + database + "\\", ExtractExistingFileAction.OverwriteSilently);
                                    // A path is recorded only after its entry extracted without
                                    // error, and the entry's FileName is appended as stored, so
                                    // entries saved at the archive root (as zip_inclogs saves
                                    // them) map straight into the database folder.
                                    inc_log.Add(backuppath + "\\" + database + "\\" + inclog.FileName);
                                }
                                catch (Exception ex1)
                                {
                                    writetrace("Error in unzip_inc in restore " + ex1.ToString(), 2);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        writetrace("Error in unzip_inc in restore catch " + ex.ToString(), 2);
                    }
                }
            }
            catch (System.Exception ex)
            {
            }

        }

        /// <summary>
        /// Opens a runspace with the Exchange 2010 management snap-in and runs Mount-Database for
        /// the given identity; errors from the invoke and from opening the session are both
        /// swallowed, so the caller gets no sign of whether the mount worked.
        /// </summary>
        public void mount_recoverydb(string db_name)
        {
            try
            {
                RunspaceConfiguration rsconfig = RunspaceConfiguration.Create();
                PSSnapInException warning = null;
                // Create powershell session
                rsconfig.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.E2010", out warning);
                // A failure to load the snap-in is reported through the warning out value, which
                // is not inspected, so the runspace opens and the later invoke fails into the
                // catch instead.
                Runspace runSpace = RunspaceFactory.CreateRunspace(rsconfig);
                runSpace.Open();

                // Create a pipeline and add the command for execution
                Pipeline pipeline = runSpace.CreatePipeline();
                Command mountCommand = new Command("Mount-Database");
                mountCommand.Parameters.Add("Identity", db_name);
                pipeline.Commands.Add(mountCommand);
                // Invoke the runspace
                try
                {
                    pipeline.Invoke();
                }
                catch (System.Exception ex)
                {
                }
                runSpace.Close();

            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Stops the named service when it is running or starting, waits for it to stop, starts it
        /// and waits for it to run. WaitForStatus is called without a timeout, so a service that
        /// never reaches the requested state keeps the caller waiting.
        /// </summary>
        private static void RestartWindowsService(string serviceName)
        {
            // Trace.WriteLine goes to the configured trace listeners, not to any of the writetrace
            // files.
            Trace.WriteLine(serviceName);
            ServiceController MyTestService = new ServiceController(serviceName);
            try
            {
                if (MyTestService.Status.Equals(ServiceControllerStatus.Running) || MyTestService.Status.Equals(ServiceControllerStatus.StartPending))
                {
                    MyTestService.Stop();
                }
                // When the service was already stopped this wait returns at once, so the method
                // then only starts it.
                MyTestService.WaitForStatus(ServiceControllerStatus.Stopped);
                MyTestService.Start();
                MyTestService.WaitForStatus(ServiceControllerStatus.Running);

            }
            catch
            {
            }

        }



        /// <summary>
        /// Creates a recovery mailbox database through New-MailboxDatabase -Recovery on this
        /// machine, with its EDB file at edb_recoverypath and its logs in log_recoverypath with
        /// dbname appended, then restarts the MSExchangeIS service. Failures while creating the
        /// database are swallowed, and the restart still follows.
        /// </summary>
        public static void create_recoverydb(string servername, string dbname, string edb_recoverypath, string log_recoverypath)
        {
            try
            {
                // The servername argument is replaced by the local machine name, so the recovery
                // database is always created on the computer running this code.
                servername = System.Environment.MachineName;

                RunspaceConfiguration rsconfig = RunspaceConfiguration.Create();
                PSSnapInException warning = null;
                // Create powershell session
                rsconfig.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.E2010", out warning);
                Runspace runSpace = RunspaceFactory.CreateRunspace(rsconfig);
                runSpace.Open();

                runSpace.CreatePipeline();
                Pipeline pipeline0 = runSpace.CreatePipeline();
                Command newDatabaseCommand = new Command("New-MailboxDatabase");
                newDatabaseCommand.Parameters.Add("Recovery", true);
                newDatabaseCommand.Parameters.Add("Server", servername);
                newDatabaseCommand.Parameters.Add("Name", dbname);
                newDatabaseCommand.Parameters.Add("EdbFilePath", edb_recoverypath);
                // The log folder is a plain concatenation, so the caller must end log_recoverypath
                // with a backslash: "L:\Logs\" plus "RDB1" gives "L:\Logs\RDB1", while "L:\Logs"
                // would give "L:\LogsRDB1".
                newDatabaseCommand.Parameters.Add("LogFolderPath", log_recoverypath + dbname);
                pipeline0.Commands.Add(newDatabaseCommand);
                System.Collections.ObjectModel.Collection<PSObject> ps = pipeline0.Invoke();
                if (ps.Count > 0)
                {
                    foreach (PSObject the_result in ps)
                    {
                    }
                }
                runSpace.Close();

            }
            catch (System.Exception ex)
            {
            }

            // Placed after the try/catch, the restart runs whether or not New-MailboxDatabase
            // succeeded.
            RestartWindowsService("MSExchangeIS");

        }
        /// <summary>
        /// Runs eseutil in recovery mode against the given checkpoint prefix, log folder and
        /// database folder and copies each line of its output into ExchangeVSS_Trace.txt. The
        /// eseutil.exe path is taken from the folder of the esebcli2.dll that the registry lists
        /// under BackupRestore\DllPaths.
        /// </summary>
        public string cleardirtyshutdown(string chkpathprefix, string logpath, string edbpath)
        {
            string recoverylogpath = "";
            // Collapses each doubled backslash to a single one, so a path held as "D:\\Logs\\DB1"
            // becomes "D:\Logs\DB1" before it is quoted into the arguments.
            logpath = logpath.Replace("\\\\", "\\");
            edbpath = edbpath.Replace("\\\\", "\\");
            string exe_eseutilpath;
            try
            {

                // When this key or the esebcli2 value is missing, the null result throws at the
                // next use and the catch traces the error and returns an empty string.
                Microsoft.Win32.RegistryKey regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\BackupRestore\DllPaths");

                string esebpath = (string)regkey.GetValue("esebcli2");

                string esebcli22 = "esebcli2.dll";

                // Strips the 12-character "esebcli2.dll" from the end of the registry value, so
                // "C:\Exch\Bin\esebcli2.dll" gives "C:\Exch\Bin\"; a value shorter than 12
                // characters throws and is traced by the catch.
                string path = esebpath.Substring(0, esebpath.Length - esebcli22.Length);

                // The folder is empty only when the registry value is exactly "esebcli2.dll"; that
                // case is traced and returns before eseutil is started.
                if (path != "")
                {
                    exe_eseutilpath = path + "eseutil.exe";
                }
                else
                {
                    writetrace(" Eseutil path doesnot exists", 2);
                    return "";
                }
                string arguments = "";
                // Builds ` /r "<prefix>" /l "<logpath>" /d "<edbpath>"` with each value in double
                // quotes, so paths that contain spaces reach eseutil as single arguments.
                arguments = " " + "/r" + " " + '"' + chkpathprefix + '"' + " " + "/l" + " " + '"' + logpath + '"' + " " + "/d" + " " + '"' + edbpath + '"';
                // The executable path itself is wrapped in quotes as well, which keeps an install
                // folder with spaces intact.
                var startInfo = new ProcessStartInfo(@"""" + exe_eseutilpath + @"""", arguments);
                startInfo.UseShellExecute = false;

                startInfo.ErrorDialog = false;
                startInfo.CreateNoWindow = true;
                // Redirecting standard output requires UseShellExecute false, set above; it lets
                // the loop below read eseutil's text line by line.
                startInfo.RedirectStandardOutput = true;

                var process = Process.Start(startInfo);

                var output = process.StandardOutput;
                string line = "";
                // ReadLine returns null only when eseutil closes its output, so this loop waits
                // for the tool to finish writing; its exit code is not read.
                do
                {
                    line = output.ReadLine();

                    if (line != null)
                    {
                        writetrace("output from eseutil ::" + line, 2);
                    }
                } while (line != null);

            }
            catch (System.Exception ex)
            {
                writetrace("Error in Geteseutillogpath " + ex.ToString(), 2);
                recoverylogpath = "";
            }
            return recoverylogpath;
        }


        /// <summary>
        /// Copies every .edb file found anywhere under orginalfiles into edbpath, and every .log
        /// and .chk file into logpath, dropping their folder structure and overwriting files of the
        /// same name. edblocation receives the folder of the last .edb found. A failed copy ends
        /// the method through the catch, so files after it are not copied.
        /// </summary>
        public void restoretorecovery(string orginalfiles, string edbpath, string logpath, string database, ref string edblocation, bool recoverydb = false)
        {
            try
            {

                // The search covers all subfolders, so an .edb nested at any depth in the
                // extracted backup set is found.
                string[] files = System.IO.Directory.GetFiles(orginalfiles, "*.edb", System.IO.SearchOption.AllDirectories);

                string RDBFilename = "";
                int pos = 0;
                for (int k = 0; k < files.Length; k++)
                {
                    pos = files[k].LastIndexOf("\\");
                    if (pos > 0)
                    {
                        RDBFilename = files[k].Substring(pos + 1);
                        // With several .edb files the last one in GetFiles order decides
                        // edblocation, and all of them go into the same target folder, where
                        // same-named files replace each other.
                        edblocation = files[k].Substring(0, pos);
                    }
                    System.IO.File.Copy(files[k], edbpath + "\\" + RDBFilename, true);

                }

                // Log files go to logpath under their bare file names, so the folder structure of
                // the backup set is not kept in the target.
                string[] logfile = System.IO.Directory.GetFiles(orginalfiles, "*.log", System.IO.SearchOption.AllDirectories);
                for (int k = 0; k < logfile.Length; k++)
                {

                    string logfilename = "";
                    int pos1 = logfile[k].LastIndexOf("\\");
                    if (pos1 > 0)
                    {
                        logfilename = logfile[k].Substring(pos1 + 1);
                    }
                    System.IO.File.Copy(logfile[k], logpath + "\\" + logfilename, true);
                }

                //copying chk files

                string[] chkfile = System.IO.Directory.GetFiles(orginalfiles, "*.chk", System.IO.SearchOption.AllDirectories);
                // Checkpoint files are copied into the same log folder as the .log files, again
                // under their bare names.
                for (int k = 0; k < chkfile.Length; k++)
                {

                    string logfilename = "";
                    int pos1 = chkfile[k].LastIndexOf("\\");
                    if (pos1 > 0)
                    {
                        logfilename = chkfile[k].Substring(pos1 + 1);
                    }


                    System.IO.File.Copy(chkfile[k], logpath + "\\" + logfilename, true);

                }

            }
            catch (System.Exception ex)
            {

            }


        }

        /// <summary>
        /// Finds a recovery database by name, ignoring case, among mailbox and public folder
        /// databases that allow file restore, and returns its GUID, EDB file path and log folder
        /// path through the ref parameters. A match that is currently mounted is passed over. The
        /// result is true only when a GUID of at least three characters was found; otherwise error
        /// holds a message and the result is false.
        /// </summary>
        public static bool getrecoverydatabaseguid(string database, ref string GUID, ref string EDbfilepath, ref string LogFolderPath, ref string error)
        {
            try
            {
                // Both queries ask for -status so the Mounted property is filled in, and keep only
                // databases with AllowFileRestore set.
                string commandname = "Get-Mailboxdatabase  -status  | where-Object{ $_.AllowFileRestore -eq $true}";
                string commandname1 = "Get-PublicFolderdatabase -status |  where-Object{ $_.AllowFileRestore -eq $true}";
                RunspaceConfiguration rsconfig = RunspaceConfiguration.Create();
                PSSnapInException warning = null;

                // Create powershell session
                rsconfig.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.E2010", out warning);
                Runspace runSpace = RunspaceFactory.CreateRunspace(rsconfig);
                runSpace.Open();

                // Create pipeline which containes the server commands
                Pipeline pipeline1 = runSpace.CreatePipeline(commandname);
                Pipeline pipeline2 = runSpace.CreatePipeline(commandname1);

                // Invoke the runspace
                System.Collections.ObjectModel.Collection<PSObject> ps = pipeline1.Invoke();
                // This invoke sits outside the inner try, so if the public folder query throws,
                // the outer catch returns false without setting error.
                System.Collections.ObjectModel.Collection<PSObject> ps1 = pipeline2.Invoke();
                foreach (PSObject the_result in ps)
                {
                    string dbname = ((the_result.Properties["Name"]).Value).ToString();
                    string recoverydb = ((the_result.Properties["Recovery"]).Value).ToString();
                    string guid = ((the_result.Properties["Guid"]).Value).ToString();
                    string dbmounted = ((the_result.Properties["Mounted"]).Value).ToString();

                    // Recovery and Mounted are booleans whose ToString gives "True" or "False", so
                    // lower-casing and comparing to "true" tests the flag.
                    if ((database.ToLower() == dbname.ToLower()) && (recoverydb.ToLower() == "true"))
                    {
                        // A mounted match leaves GUID and the paths untouched, so a caller that
                        // passes empty strings gets false and the error text below.
                        string recovermount = ((the_result.Properties["Mounted"]).Value).ToString();
                        if (recovermount != null)
                        {
                            if (recovermount.ToLower() != "true")
                            {
                                GUID = guid;
                                EDbfilepath = ((the_result.Properties["EDbfilepath"]).Value).ToString();
                                LogFolderPath = ((the_result.Properties["LogFolderPath"]).Value).ToString();
                            }
                        }
                    }

                }
                // Public folder matches are read after mailbox matches, so if both kinds match,
                // the public folder database's values are the ones returned.
                try
                {
                    foreach (PSObject the_result1 in ps1)
                    {
                        string dbname = ((the_result1.Properties["Name"]).Value).ToString();
                        string recoverydb = ((the_result1.Properties["Recovery"]).Value).ToString();
                        string guid = ((the_result1.Properties["Guid"]).Value).ToString();
                        string dbmounted = ((the_result1.Properties["Mounted"]).Value).ToString();
                        if ((database.ToLower() == dbname.ToLower()) && (recoverydb.ToLower() == "true"))
                        {
                            string recovermount = ((the_result1.Properties["Mounted"]).Value).ToString();
                            if (recovermount != null)
                            {
                                if (recovermount.ToLower() != "true")
                                {
                                    GUID = guid;
                                    EDbfilepath = ((the_result1.Properties["EDbfilepath"]).Value).ToString();

                                    LogFolderPath = ((the_result1.Properties["LogFolderPath"]).Value).ToString();
                                }
                            }
                        }

                    }
                }
                catch(System.Exception ex)
                {
                    
                }

                // GUID must not be null on entry; ExchangeRestore passes an empty string, which is
                // shorter than three characters and leads to the error text and false, while a
                // real GUID string is 36 characters long.
                if (GUID.Length < 3)
                {
                    error = "Please check the recovery database name and set the allow file restore for database";
                    return false;
                }
                else
                {
                    return true;
                }

            }
            catch (System.Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the text between the escaped tags "&amp;lt;EDB_FILENAME_ORIGINAL&amp;gt;" and
        /// "&amp;lt;/EDB_FILENAME_ORIGINAL&amp;gt;", so it matches only documents that store these
        /// tags as entities; it returns an empty string when the start tag is absent or sits at
        /// index 0.
        /// </summary>
        private static string getedbfilenameoriginal(string input)
        {
            string edbname = "";

            string original_tag = "&lt;EDB_FILENAME_ORIGINAL&gt;";
            string original_endtag = "&lt;/EDB_FILENAME_ORIGINAL&gt;";

            int tagpos = input.IndexOf(original_tag);
            int endpostag = input.IndexOf(original_endtag);

            if (tagpos > 0)
            {
                // For "...&lt;EDB_FILENAME_ORIGINAL&gt;DB1.edb&lt;/EDB_FILENAME_ORIGINAL&gt;..."
                // the value starts just after the start tag and runs up to the end tag, giving
                // "DB1.edb"; a missing end tag makes the length negative and Substring throws to
                // the caller.
                edbname = input.Substring(tagpos + original_tag.Length, endpostag - (tagpos + original_tag.Length));

            }

            return edbname;
        }
        /// <summary>
        /// Returns the text inside the escaped DATABASE_GUID_ORIGINAL tags and, only when that
        /// start tag is not found, the text inside the escaped DATABASE_GUID tags; an empty string
        /// comes back when neither start tag is found after index 0.
        /// </summary>
        private static string getdatabaseguid(string input)
        {
            string databaseguid = "";

            string original_tag = "&lt;DATABASE_GUID_ORIGINAL&gt;";
            string original_endtag = "&lt;/DATABASE_GUID_ORIGINAL&gt;";

            string new_tag = "&lt;DATABASE_GUID&gt;";
            string new_endtag = "&lt;/DATABASE_GUID&gt;";

            // The ORIGINAL form is searched first, so a document holding both tag forms yields the
            // ORIGINAL value.
            int tagpos = input.IndexOf(original_tag);

            if (tagpos > 0)
            {
                int endpostag = input.IndexOf(original_endtag);
                if (tagpos > 0)
                {
                    databaseguid = input.Substring(tagpos + original_tag.Length, endpostag - (tagpos + original_tag.Length));

                }
            }
            else
            {
                // Reached only when the ORIGINAL start tag is missing or at index 0, which is the
                // form used when the document names only one GUID.
                tagpos = input.IndexOf(new_tag);
                if (tagpos > 0)
                {
                    int endpostag = input.IndexOf(new_endtag);
                    if (tagpos > 0)
                    {
                        databaseguid = input.Substring(tagpos + new_tag.Length, endpostag - (tagpos + new_tag.Length));

                    }
                }

            }
            return databaseguid;
        }

        /// <summary>
        /// Reads a UTF-16 VSS XML document and returns through xmloutput a copy whose database
        /// location block and log path block name the recovery target. First it keeps the text up
        /// to the end of the database GUID tag, inserts a new EDB_LOCATION and EDB_FILENAME block,
        /// and resumes at the PRIVATE_MDB tag, dropping whatever was in between. Then it replaces
        /// everything from LOG_PATH_ORIGINAL up to CIRCULAR_LOGGING with new log and system path
        /// tags. Any failure leaves xmloutput unchanged.
        /// </summary>
        public void rewritevssxml(string xmlinput, string edbfilelocation, string logfolderpath, string targerdbname, ref string xmloutput)
        {
            try
            {
                string output = "";
                // The document is read as Encoding.Unicode, matching the UTF-16 encoding that
                // ExchangeRestore uses when it writes the rewritten "_rec.xml".
                string str1 = System.IO.File.ReadAllText(xmlinput, Encoding.Unicode);

                string edbnameoriginal = getedbfilenameoriginal(str1);
                string databaseguidvalue = getdatabaseguid(str1);




                string edblocation = edbfilelocation;
                string edbfilename = edbnameoriginal;
                // The target file name slot receives targerdbname, which ExchangeRestore fills
                // with the recovery database's EDB file name, while the original name comes from
                // the document itself.
                string edbguid = targerdbname;

                // Original and target locations are both set to edbfilelocation, so the recovery
                // restore reads and writes its database in the recovery folder.
                string EDB_LOCATION = "&lt;EDB_LOCATION_ORIGINAL&gt;" + edblocation + "&lt;/EDB_LOCATION_ORIGINAL&gt;&lt;EDB_LOCATION_TARGET&gt;" + edblocation + "&lt;/EDB_LOCATION_TARGET&gt;&lt;EDB_FILENAME_ORIGINAL&gt;" + edbfilename + "&lt;/EDB_FILENAME_ORIGINAL&gt;&lt;EDB_FILENAME_TARGET&gt;" + edbguid + "&lt;/EDB_FILENAME_TARGET&gt;";

                string DBGUIDORGINALENDTAG = "/DATABASE_GUID_ORIGINAL&gt;";
                string DBGUIDENDTAG = "/DATABASE_GUID&gt;";

                // The search string lacks the final ";" of "&gt;", so it matches the start of the
                // escaped PRIVATE_MDB tag as a prefix.
                string PRIVATE_MDB = "&lt;PRIVATE_MDB&gt";

                // IndexOf returns -1 when the tag is absent; "<= 0" treats that and a match at
                // index 0 alike and falls back to the shorter DATABASE_GUID end tag.
                int Dbguidendpos = str1.IndexOf(DBGUIDORGINALENDTAG);
                if (Dbguidendpos <= 0)
                {
                    Dbguidendpos = str1.IndexOf(DBGUIDENDTAG);
                    Dbguidendpos = Dbguidendpos + DBGUIDENDTAG.Length;
                }
                else
                {
                    // "/DATABASE_GUID_ORIGINAL&gt;" is 27 characters long, so adding 27 to the
                    // index of its "/" gives the position just after the whole closing tag, where
                    // the new block is spliced in.
                    Dbguidendpos = Dbguidendpos + DBGUIDORGINALENDTAG.Length;
                }


                int private_mdbpos = str1.IndexOf(PRIVATE_MDB);
                // The kept tail starts at the PRIVATE_MDB tag; if that tag is missing, IndexOf
                // gives -1, Substring throws and the catch leaves xmloutput unchanged.
                string strnew = str1.Substring(private_mdbpos);
                output = str1.Substring(0, Dbguidendpos) + EDB_LOCATION + strnew;

                string logpathnew = logfolderpath;

                string LOGLOCATIONPATH = "&lt;LOG_PATH_ORIGINAL&gt;" + logpathnew + "&lt;/LOG_PATH_ORIGINAL&gt;&lt;SYSTEM_PATH_ORIGINAL&gt;" + logpathnew + "&lt;/SYSTEM_PATH_ORIGINAL&gt;";

                string LOGORIGINALENDTAG = "&lt;CIRCULAR_LOGGING&gt;";
                string LOGORIGINALSTARTTAG = "&lt;LOG_PATH_ORIGINAL&gt;";
                // Both positions are searched in the already rewritten output, so the log rewrite
                // sees the new database block.
                int logendpos = output.IndexOf(LOGORIGINALSTARTTAG);
                int log_private_mdbpos = output.IndexOf(LOGORIGINALENDTAG);
                string strnewlog = output.Substring(log_private_mdbpos);

                // Everything from the LOG_PATH_ORIGINAL start tag up to, but not including, the
                // CIRCULAR_LOGGING start tag is replaced, so any tags between them in the source
                // document are dropped.
                string outputxml = output.Substring(0, logendpos) + LOGLOCATIONPATH + strnewlog;
                xmloutput = outputxml;

            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Restores each database named in the backspace-separated list file whose path is given by
        /// databasename. In normal mode it works only on databases that are dismounted and allow
        /// file restore. In recovery mode the target paths come from getrecoverydatabaseguid. Each
        /// database's incremental logs, full-backup logs and renamed database file are unpacked,
        /// vss_exch.exe is run, and the extracted set is deleted. The queued databases are then
        /// mounted and the outcome is reported through mount.txt, mountfailure.txt and
        /// Restorefailure.txt.
        /// </summary>
        public bool ExchangeRestore(string Backuppath, string databasename, string recoverydatabasename = null, string Recoverydbpath = null, string recoverylogpath = null, bool restorerecovery = false)
        {

            try
            {
                // Refreshes Applocation first so every trace and marker path below points at the
                // configured folder.
                getlocalapp();
                string recovery_guid = "";
                string edbrestorepath = "";
                string RDBFilename = "";
                string error = "";
                string curent_directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string databasename1 = "";
                // Deleting the trace file starts each restore with an empty ExchangeVSS_Trace.txt.
                if (File.Exists(Applocation + "\\IBCOMMON\\ExchangeVSS_Trace.txt"))
                {
                    File.Delete(Applocation + "\\IBCOMMON\\ExchangeVSS_Trace.txt");
                }
                // When the list file is missing, databasename1 stays empty and Split yields one
                // empty name that every loop skips; the mount phase then finds nothing mounted and
                // writes "2" to Restorefailure.txt, and the method still returns true.
                if (File.Exists(databasename))
                {
                    System.IO.StreamReader reader = new System.IO.StreamReader(databasename);
                    databasename1 = reader.ReadToEnd();
                    reader.Close();
                }


                // Names are separated by the backspace character (char 8), so "DB1\bDB2\b" splits
                // into "DB1", "DB2" and a trailing empty entry.
                String[] dbname = databasename1.Split((char)8);
                // Selects databases that are dismounted and allow file restore, which are the only
                // ones a normal restore may overwrite.
                string commandname = "Get-Mailboxdatabase  -status |  Where-Object { $_.mounted -eq $false} | where-Object{ $_.AllowFileRestore -eq $true}";
                string commandname1 = "Get-PublicFolderdatabase -status |  Where-Object { $_.mounted -eq $false} | where-Object{ $_.AllowFileRestore -eq $true}";
                ArrayList dblist_1 = new System.Collections.ArrayList();
                ArrayList dblist_2 = new System.Collections.ArrayList();
                ArrayList dbmountlist_2 = new System.Collections.ArrayList();
                if (restorerecovery == false)
                {
                    RunspaceConfiguration rsconfig = RunspaceConfiguration.Create();
                    PSSnapInException warning = null;

                    // Create powershell session
                    rsconfig.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.E2010", out warning);

                    Runspace runSpace = RunspaceFactory.CreateRunspace(rsconfig);
                    runSpace.Open();


                    // Create pipeline which containes the server commands
                    Pipeline pipeline1 = runSpace.CreatePipeline(commandname);
                    Pipeline pipeline2 = runSpace.CreatePipeline(commandname1);

                    // Invoke the runspace
                    System.Collections.ObjectModel.Collection<PSObject> ps = pipeline1.Invoke();
                    System.Collections.ObjectModel.Collection<PSObject> ps1 = pipeline2.Invoke();

                    foreach (PSObject the_result in ps)
                    {
                        string servername1 = ((the_result.Properties["Name"]).Value).ToString();

                        dblist_1.Add(servername1);

                    }
                    foreach (PSObject the_result1 in ps1)
                    {
                        string servername1 = ((the_result1.Properties["Name"]).Value).ToString();
                        dblist_1.Add(servername1);
                    }

                    // Any listed name that is not among the eligible databases is collected, and
                    // even one such name makes the block below write "2" to Restorefailure.txt.
                    for (int i = 0; i <= dbname.Length - 1; i++)
                    {
                        if (dbname[i] != "")
                        {
                            if (!dblist_1.Contains(dbname[i]))
                            {
                                dblist_2.Add(dbname[i]);
                            }
                        }

                    }
                    if (dblist_2.Count > 0)
                    {
                        try
                        {
                            if (!File.Exists(Applocation + "\\IBCOMMON\\Restorefailure.txt"))
                            {

                                using (FileStream fs = File.Create(Applocation + "\\IBCOMMON\\Restorefailure.txt"))
                                {
                                    fs.Close();
                                }
                            }
                            // Opened without append, so the file ends up holding just the text "2"
                            // whatever it held before.
                            StreamWriter sw = new StreamWriter(Applocation + "\\IBCOMMON\\Restorefailure.txt");
                            sw.Write(2);
                            sw.Close();
                        }

                        catch (Exception ex)
                        {
                        }
                    }
                }
                else
                {
                    // Recovery mode fills recovery_guid, Recoverydbpath and recoverylogpath from
                    // the recovery database's settings and returns false before touching any file
                    // when no usable recovery database is found.
                    bool recovery_flg = getrecoverydatabaseguid(recoverydatabasename, ref recovery_guid, ref Recoverydbpath, ref recoverylogpath, ref error);

                    if (recovery_flg == false)
                    {

                        return false;
                    }


                    // Splits the EDB file path into folder and file name: "R:\RDB\RDB1.edb" gives
                    // RDBFilename "RDB1.edb" and Recoverydbpath "R:\RDB"; logs then go to
                    // recoverylogpath plus "\_restoredLogs\", for example
                    // "L:\RLogs\_restoredLogs\".
                    if (Recoverydbpath.Length > 3)
                    {
                        int pos = Recoverydbpath.LastIndexOf('\\');
                        if (pos > 0)
                        {
                            RDBFilename = Recoverydbpath.Substring(pos + 1);
                            Recoverydbpath = Recoverydbpath.Substring(0, pos);
                        }

                        recoverylogpath = recoverylogpath + "\\_restoredLogs\\";
                    }
                }


                for (int i = 0; i <= dbname.Length - 1; i++)
                {
                    string recoverydatabasepath = "";
                    if (dbname[i] != "")
                    {
                        if (restorerecovery == true)
                        {
                            recoverydatabasepath = dbname[i];
                            // These appends run once for each processed database, so the first
                            // sees "R:\RDB\" and the second "R:\RDB\\"; Windows treats the
                            // repeated separator as one.
                            Recoverydbpath = Recoverydbpath + "\\";
                            recoverylogpath = recoverylogpath + "\\";

                        }

                        // Normal mode skips names that are not dismounted with file restore
                        // allowed; this check ignores case, unlike the list comparison above.
                        if (restorerecovery == false)
                        {

                            bool dbmountflag = false;
                            for (int j = 0; j < dblist_1.Count; j++)
                            {
                                if (dblist_1[j].ToString().ToLower() == dbname[i].ToLower())
                                {
                                    dbmountflag = true;
                                }
                            }
                            if (dbmountflag == false)
                            {
                                continue;
                            }

                        }


                        // Clearing first keeps deleteunzip_inc from touching files extracted for
                        // an earlier database in this run.
                        if (inc_log.Count > 0)
                        {
                            inc_log.Clear();
                        }
                        // Paths mix "Backuppath + \\" here with "Backuppath + ExchBackupINI.ini"
                        // below, so Backuppath must end with a backslash: "E:\Bkp\" gives
                        // "E:\Bkp\ExchBackupINI.ini" and "E:\Bkp\\DB1\DB1.linc".
                        unzip_inc(Backuppath, dbname[i]);

                        string restorepath = "";
                        string path_s = "";
                        restorepath = null;
                        restorepath = dbname[i];

                        string dbname_1 = null;
                        dbname_1 = restorepath;

                        writetrace("Started the Restore for the database :" + dbname_1, 1);

                        writetrace("Started the Restore for the database in Do_EdbRestore for the database :" + dbname_1, 2);

                        StringBuilder guidBuffer = new StringBuilder(255);
                        // ExchangeDatabaseBackup stores this key as "<name>->Guid"; the profile
                        // API matches key names without regard to case, so "->GUID" finds it.
                        GetPrivateProfileString(dbname[i], dbname[i] + "->GUID", "", guidBuffer, 255, Backuppath + "ExchBackupINI.ini");

                        StringBuilder sblog = new StringBuilder(255);
                        // The stored log folder already ends with a backslash, added when
                        // ExchangeDatabaseBackup wrote it.
                        GetPrivateProfileString(dbname[i], dbname[i] + "->Database LogFolder Path", "", sblog, 255, Backuppath + "ExchBackupINI.ini");

                        string logpath_values = sblog.ToString();
                        string guid_values = guidBuffer.ToString();
                        StringBuilder incremental = new StringBuilder(255);
                        // Holds the "#"-joined relative archive names written by
                        // exchange_database, for example "#DB1\DB1.inc.v2#DB1\DB1.inc.v3"; the
                        // 255-character buffer returns at most 254 characters of it.
                        GetPrivateProfileString(dbname[i], "Incremental-Logs", "", incremental, 255, Backuppath + "ExchBackupINI.ini");
                        string incremental_values = incremental.ToString();

                        StringBuilder edbpathlog = new StringBuilder(255);
                        GetPrivateProfileString(dbname[i], dbname[i] + "->Database File Path", "", edbpathlog, 255, Backuppath + "ExchBackupINI.ini");
                        string edbpathorginal = edbpathlog.ToString();

                        // A leading "#" gives an empty first element, which the check below skips,
                        // so each archive is visited in the order it was recorded.
                        String[] result1 = Regex.Split(incremental_values, "#");
                        path_s = "";
                        if ((result1 != null) && (result1.Length > 0))
                        {
                            for (int k = 0; k < result1.Length; k++)
                            {
                                if (result1[k] != "")
                                {
                                    // Builds "E:\Bkp\\DB1\DB1.inc.v2\"; logfolder_restore trims
                                    // the final backslash to open the archive and drops four
                                    // characters to name its extraction folder.
                                    path_s = Backuppath + "\\" + result1[k] + "\\";


                                    // The choice follows whether Recoverydbpath is set rather than
                                    // restorerecovery; in recovery mode getrecoverydatabaseguid
                                    // has set it, so logs go to the recovery log folder created
                                    // here.
                                    if (Recoverydbpath != null)
                                    {
                                        System.IO.Directory.CreateDirectory(recoverylogpath);


                                        logfolder_restore(recoverylogpath, path_s);
                                    }
                                    else
                                    {
                                        // Normal restore copies the logs back into the database's
                                        // original log folder as recorded in the INI.
                                        logfolder_restore(logpath_values, path_s);

                                    }
                                }
                            }
                        }
                        StringBuilder fullLogsBuffer = new StringBuilder(255);
                        // FULL-Logs is set by exchange_database after a full backup to
                        // "<name>\<name>.inc.v1", the archive of the full set.
                        GetPrivateProfileString(dbname[i], "FULL-Logs", "", fullLogsBuffer, 255, Backuppath + "ExchBackupINI.ini");
                        string logname = fullLogsBuffer.ToString();

                        StringBuilder sbedbmovelog = new StringBuilder(255);
                        GetPrivateProfileString(dbname[i], "EDB-MOVE", "", sbedbmovelog, 255, Backuppath + "ExchBackupINI.ini");



                        string destinationedbbasepath = "";
                        // When FULL-Logs is empty, no full set is extracted and
                        // destinationedbbasepath stays empty for the steps that follow.
                        if ((logname != null) && (logname.Length > 0))
                        {
                            path_s = Backuppath + "\\" + logname;
                            // Dropping the last three characters removes ".v1", so
                            // "DB1\DB1.inc.v1" gives the extraction folder "E:\Bkp\\DB1\DB1.inc".
                            destinationedbbasepath = Backuppath + "\\" + logname.Substring(0, logname.Length - 3);
                            try
                            {
                                writetrace("unzipping full logs" + path_s, 2);
                                using (ZipFile zip1 = ZipFile.Read(path_s))
                                {
                                    foreach (ZipEntry logfile in zip1)
                                    {
                                        try
                                        {
                                            logfile.Extract(destinationedbbasepath, ExtractExistingFileAction.OverwriteSilently);
                                            writetrace("unzipping full logs files" + destinationedbbasepath, 2);
                                        }
                                        catch (System.Exception ex)
                                        {
                                            writetrace("Error in unzip full logs" + ex, 2);
                                        }

                                    }
                                }
                            }
                            catch (System.Exception ex)
                            {
                                writetrace("Error in unzip full logs1" + ex, 2);
                            }

                        }
                        // .full files are database files renamed by exchange_database after a full
                        // backup; finding one means the database file has to be moved back into
                        // the extracted set before vss_exch.exe runs.
                        string[] fullbackuppath = System.IO.Directory.GetFiles(Backuppath + "\\" + dbname[i] + "\\", "*.full", SearchOption.AllDirectories);
                        string fullpath = "";
                        string edbmovefile = "";
                        if ((fullbackuppath != null) && (fullbackuppath.Length > 0))
                        {
                            sbedbmovelog = new StringBuilder(255);
                            GetPrivateProfileString(dbname[i], "EDB-MOVE", "", sbedbmovelog, 255, Backuppath + "ExchBackupINI.ini");
                            // EDB-MOVE holds the .edb path relative to the database's backup
                            // folder, for example "Vol\DB1.edb", so the move rebuilds the location
                            // the file had inside the set: "...\DB1.inc\Vol\DB1.edb".
                            fullpath = destinationedbbasepath + "\\" + sbedbmovelog.ToString();
                            for (int k = 0; k < fullbackuppath.Length; k++)
                            {
                                try
                                {
                                    // File.Move throws when the target exists or its folder is
                                    // missing; the failure is traced and edbmovefile stays empty,
                                    // so the move back after the run fails in its own catch.
                                    System.IO.File.Move(fullbackuppath[k].ToString(), fullpath);
                                    edbmovefile = fullbackuppath[k].ToString();
                                }
                                catch (System.Exception ex)
                                {
                                    writetrace("Error in Move-1" + ex.ToString(), 2);
                                }

                            }
                        }

                        if (Recoverydbpath != null)
                        {
                            edbrestorepath = "";

                            // The recovery log folder is created again here in case the
                            // incremental step above did not run.
                            System.IO.Directory.CreateDirectory(recoverylogpath);
                            // Copies the database, logs and checkpoint files from the extracted
                            // set into the recovery folders and returns the folder of the copied
                            // .edb through edbrestorepath.
                            restoretorecovery(destinationedbbasepath, Recoverydbpath, recoverylogpath, recoverydatabasepath, ref edbrestorepath, restorerecovery);
                            string recoveryxmloutput = "";

                            // The set's own "<name>.xml" is rewritten to point at the recovery
                            // folders and the recovery database file name RDBFilename.
                            rewritevssxml(destinationedbbasepath + "\\" + dbname[i] + ".xml", Recoverydbpath, recoverylogpath, RDBFilename, ref recoveryxmloutput);

                            // Saved beside the original as "<name>_rec.xml" in UTF-16, the
                            // encoding rewritevssxml reads; this is the XML passed to the recovery
                            // run.
                            System.IO.File.WriteAllText(destinationedbbasepath + "\\" + dbname[i] + "_rec.xml", recoveryxmloutput, Encoding.Unicode);
                            if (edbpathorginal.Length > 0)
                            {
                                // Keeps only the file name of the original database path, for
                                // example "DB1.edb" from "D:\DB\DB1.edb".
                                int pos1 = edbpathorginal.LastIndexOf('\\');
                                if (pos1 > 0)
                                {
                                    edbpathorginal = edbpathorginal.Substring(pos1 + 1);
                                }
                            }

                            // Fields, each followed by a backspace: database name, GUID,
                            // application folder, three trace and status file names, "-r",
                            // extracted folder with a trailing backslash, "_rec.xml" path,
                            // "VSS_RECOVERY", recovery GUID, recovery EDB folder, original EDB
                            // file name and recovery log path.
                            string commandToExecutelogfolderpath = dbname[i] + '\b' + guid_values + '\b' + Applocation + '\b' + "VSS_exchangerestoretrace.txt" + '\b' + "VSS_exchreserrortrace.txt" + '\b' + "VSS_exchangestatus.txt" + '\b' + "-r" + '\b' + destinationedbbasepath + "\\" + '\b' + destinationedbbasepath + "\\" + dbname[i] + "_rec.xml" + '\b' + "VSS_RECOVERY" + '\b' + recovery_guid + '\b' + edbrestorepath + '\b' + edbpathorginal + '\b' + recoverylogpath + '\b';

                            writetofile(commandToExecutelogfolderpath);
                            // The arguments reach vss_exch.exe only through ExchInput.dat, written
                            // just above; this call blocks until the process exits or a cancel
                            // request kills it.
                            this.runexchangeVSS(curent_directory + "\\vss_exch.exe", commandToExecutelogfolderpath);

                            try
                            {
                                // Moving the database file back to its .full name before the
                                // folder delete keeps it out of the extracted set that
                                // DeleteBackupsetfolder removes next.
                                System.IO.File.Move(fullpath, edbmovefile);
                            }
                            catch (System.Exception ex)
                            {
                                writetrace("Error in Move" + ex.ToString(), 2);
                            }
                            DeleteBackupsetfolder(destinationedbbasepath);
                            // Recovery mode queues the recovery database for mounting, not the
                            // source name.
                            dbmountlist_2.Add(recoverydatabasename);
                        }
                        else
                        {
                            // Normal mode passes the set's unchanged "<name>.xml" and ends with
                            // "VSS_RESTORE", with no recovery fields after it.
                            string commandToExecutelogfolderpath = dbname[i] + '\b' + guid_values + '\b' + Applocation + '\b' + "VSS_exchangerestoretrace.txt" + '\b' + "VSS_exchreserrortrace.txt" + '\b' + "VSS_exchangestatus.txt" + '\b' + "-r" + '\b' + destinationedbbasepath + "\\" + '\b' + destinationedbbasepath + "\\" + dbname[i] + ".xml" + '\b' + "VSS_RESTORE" + '\b';

                            writetofile(commandToExecutelogfolderpath);
                            this.runexchangeVSS(curent_directory + "\\vss_exch.exe", commandToExecutelogfolderpath);
                            try
                            {
                                System.IO.File.Move(fullpath, edbmovefile);
                            }
                            catch (System.Exception ex)
                            {

                            }
                            DeleteBackupsetfolder(destinationedbbasepath);

                        }

                        // Normal restore queues the original database for mounting once its files
                        // are back in place.
                        if (Recoverydbpath == null)
                        {
                            dbmountlist_2.Add(dbname[i]);
                        }

                        if (Recoverydbpath == null)
                        {
                            dbmountlist_2.Add(dbname[i]);
                        }
                        // Removes the files that unzip_inc extracted from the .linc archive for
                        // this database.
                        deleteunzip_inc(inc_log);
                    }
                }
                RunspaceConfiguration rsconfig1 = RunspaceConfiguration.Create();
                PSSnapInException warning1 = null;

                // Create powershell session
                rsconfig1.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.E2010", out warning1);

                // A separate runspace serves the mount phase, after every file restore has
                // finished.
                Runspace runSpace1 = RunspaceFactory.CreateRunspace(rsconfig1);
                runSpace1.Open();
                for (int i = 0; i < dbmountlist_2.Count; i++)
                {
                    System.Collections.ObjectModel.Collection<PSObject> ps = null;
                    Pipeline pipeline = runSpace1.CreatePipeline();
                    Command mountCommand = new Command("Mount-Database");
                    // Mounts by name; the names come from the restore list or the recovery
                    // database name given by the caller.
                    mountCommand.Parameters.Add("Identity", Convert.ToString(dbmountlist_2[i]));
                    pipeline.Commands.Add(mountCommand);
                    try
                    {
                        ps = pipeline.Invoke();
                    }
                    catch (Exception ex)
                    {

                        // A failed mount is reported in the session file named in IBDetails.ini
                        // (trace value 3).
                        writetrace("Failed in mounting the database", 3);
                        if (ps != null)
                        {
                            foreach (PSObject the_result2 in ps)
                            {
                                string rs = the_result2.ToString();
                                writetrace(rs, 2);

                            }
                        }

                        // Appends the database name as one line to mountfailure.txt, so the file
                        // accumulates across runs until something else removes it.
                        StreamWriter sw = new StreamWriter(Applocation + "\\IBCOMMON\\mountfailure.txt", true);
                        sw.WriteLine(dbmountlist_2[i]);
                        sw.Close();
                    }
                }
                // Queries which databases are actually mounted now, so success is judged by the
                // server's state rather than by whether Mount-Database threw.
                string commandname2 = "Get-Mailboxdatabase  -status |  Where-Object { $_.mounted -eq $true}";
                string commandname3 = "Get-PublicFolderdatabase -status |  Where-Object { $_.mounted -eq $true}";
                RunspaceConfiguration rsconfig2 = RunspaceConfiguration.Create();
                PSSnapInException warning2 = null;

                // Create powershell session
                rsconfig2.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.E2010", out warning2);

                Runspace runSpace2 = RunspaceFactory.CreateRunspace(rsconfig2);
                runSpace2.Open();


                // Create pipeline which containes the server commands
                Pipeline pipeline1_1 = runSpace2.CreatePipeline(commandname2);
                Pipeline pipeline2_2 = runSpace2.CreatePipeline(commandname3);

                bool mountsuccess = false;

                // Invoke the runspace
                System.Collections.ObjectModel.Collection<PSObject> mountedMailboxDatabases = pipeline1_1.Invoke();
                foreach (PSObject the_result in mountedMailboxDatabases)
                {
                    string servername1 = ((the_result.Properties["Name"]).Value).ToString();
                    // ArrayList.Contains compares strings exactly, with case, so only a name
                    // matching the queued entry letter for letter counts as mounted.
                    if (dbmountlist_2.Contains(servername1))
                    {
                        writetrace("Successfully mounted the database ::" + servername1, 1);
                        System.IO.StreamWriter writer = null;
                        // Appends the mounted name as one line to mount.txt.
                        writer = new System.IO.StreamWriter(Applocation + "\\IBCOMMON\\mount.txt", true);
                        writer.WriteLine(servername1);
                        writer.Close();
                        mountsuccess = true;
                    }

                }
                System.Collections.ObjectModel.Collection<PSObject> mountedPublicFolderDatabases = pipeline2_2.Invoke();
                foreach (PSObject the_result1 in mountedPublicFolderDatabases)
                {
                    string servername1 = ((the_result1.Properties["Name"]).Value).ToString();
                    if (dbmountlist_2.Contains(servername1))
                    {
                        writetrace("Successfully mounted the database ::" + servername1, 1);
                        using (StreamWriter sw = new StreamWriter(Applocation + "\\IBCOMMON\\mount.txt", true))
                        {
                            sw.WriteLine(servername1);
                            sw.Close();
                        }
                        mountsuccess = true;
                    }

                }

                // Writes "2" to Restorefailure.txt when none of the queued names shows as mounted,
                // which includes a run where nothing was queued.
                if (mountsuccess == false)
                {
                    if (!File.Exists(Applocation + "\\IBCOMMON\\Restorefailure.txt"))
                    {

                        using (FileStream fs = File.Create(Applocation + "\\IBCOMMON\\Restorefailure.txt"))
                        {
                            fs.Close();
                        }
                    }
                    using (StreamWriter sw = new StreamWriter(Applocation + "\\IBCOMMON\\Restorefailure.txt"))
                    {
                        sw.Write(2);
                        sw.Close();
                    }

                }
                // Returns true once the mount phase is reached, even if some mounts failed; those
                // outcomes are reported only through the marker files.
                return true;
            }
            catch (Exception ex)
            {
                // Any uncaught error, including a failed PowerShell query or a missing backup
                // folder, ends the restore here with false and a trace entry.
                writetrace("Error in Do_EdbRestore : " + ex.ToString(), 2);
                return false;
            }



        }

        /// <summary>
        /// When IBLocalAppPath.txt exists beside the assembly, replaces Applocation with the file's
        /// first line; read errors are traced and leave Applocation unchanged.
        /// </summary>
        public void getlocalapp()
        {
            try
            {
                string executePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (File.Exists(executePath + "\\IBLocalAppPath.txt"))
                {
                    // The existence test uses the assembly folder, while the file is opened from
                    // Application.StartupPath.
                    using (StreamReader reader = new StreamReader(System.Windows.Forms.Application.StartupPath + "\\IBLocalAppPath.txt"))
                    {
                        string line = reader.ReadLine();
                        reader.Close();
                        // An empty file gives a null first line, and a null Applocation then adds
                        // nothing to every later path, leaving paths that start at "\IBCOMMON\".
                        Applocation = line;
                    }
                }

            }
            catch (System.Exception ex)
            {
                writetrace("Error in getlocalapp " + ex.ToString(), 2);
            }

        }
        /// <summary>
        /// Decides between "full_backup" and "inc_backup" by comparing the last full and
        /// incremental backup times that Exchange reported at the start of this run (stored in
        /// ExchBackupINI.ini) with the times saved in the database's Exchindex.ini after the
        /// previous run. The rules run in order and each later one can only switch the result to
        /// full: a time mismatch, an empty full time, remote replication, or a missing .full file.
        /// Errors are traced and leave backupstatus as last set.
        /// </summary>
        public void getstatusofbackup(string db_name, string Backuppath, ref string backupstatus)
        {
            try
            {
                StringBuilder incrementaltime = new StringBuilder(255);
                StringBuilder fulltime = new StringBuilder(255);
                StringBuilder edbpathvalue = new StringBuilder(1025);
                GetPrivateProfileString(db_name, db_name + "->LastFullBackup", "", fulltime, 255, Backuppath + "ExchBackupINI.ini");
                GetPrivateProfileString(db_name, db_name + "->LastIncrementalBackup", "", incrementaltime, 255, Backuppath + "ExchBackupINI.ini");
                // The buffer holds 1025 characters, but the size passed is 255, so at most 254
                // characters of the database path are read.
                GetPrivateProfileString(db_name, db_name + "->Database File Path", "", edbpathvalue, 255, Backuppath + "ExchBackupINI.ini");

                string edbervalue = edbpathvalue.ToString();
                StringBuilder incrementaltime1 = new StringBuilder(255);
                StringBuilder fulltime1 = new StringBuilder(255);
                // Exchindex.ini is present at this point because exchange_database extracts it
                // from metadata.dat at the start of each database's turn.
                GetPrivateProfileString("EXCHDB_BACKUP", "LastFullBackup", "", fulltime1, 255, Backuppath + "\\" + db_name + "\\Exchindex.ini");
                GetPrivateProfileString("EXCHDB_BACKUP", "LastIncrementalBackup", "", incrementaltime1, 255, Backuppath + "\\" + db_name + "\\Exchindex.ini");
                string log_time = incrementaltime.ToString();
                string full_time = fulltime.ToString();
                string bkp_log_time = incrementaltime1.ToString();
                string bkp_lastfull_time = fulltime1.ToString();
                // Both sides are ToString forms of the same Exchange property, so they match only
                // when no backup has been recorded since the previous run; for example, a full
                // backup taken by other software changes LastFullBackup and forces a full here.
                if ((log_time != bkp_log_time) || (full_time != bkp_lastfull_time))
                {
                    writetrace("log time" + log_time, 2);
                    writetrace("full time" + full_time, 2);
                    writetrace("bkplog time" + bkp_log_time, 2);
                    writetrace("bkpfull" + bkp_lastfull_time, 2);
                    writetrace("Full Backup Selected", 2);
                    backupstatus = "full_backup";
                }
                else
                {
                    writetrace("Incremental Backup Selectd", 2);
                    backupstatus = "inc_backup";
                }
                // An empty full time on either side, as on the first run or after a failed full,
                // forces a full backup even when both sides are equally empty.
                if ((full_time.Length < 1) || (bkp_lastfull_time.Length < 1))
                {
                    backupstatus = "full_backup";
                    writetrace("Full Backup Selected", 2);

                }

                try
                {
                    // The cast yields null for a database without an entry, and the null check
                    // keeps that from throwing.
                    string circular_enable = (string)replica_tab[db_name];
                    if ((circular_enable != null) && (circular_enable.ToLower() == "remote"))
                    {
                        writetrace("replica database found", 2);
                        backupstatus = "full_backup";
                    }
                }
                catch (Exception ex)
                {

                }

                if (backupstatus == "inc_backup")
                {
                    writetrace("Incremental Backup Selected, checking full backup selection", 2);
                    // An empty database file path also forces a full backup, since the .full name
                    // cannot be derived without it.
                    if (edbervalue.Length > 0)
                    {
                        int pos = edbervalue.LastIndexOf("\\");
                        if (pos > 0)
                        {
                            // "D:\DB\DB1.edb" gives "DB1.edb", then "DB1", then "DB1.full", looked
                            // up as "E:\Bkp\DB1\DB1.full", the name exchange_database gives the
                            // database file after a full backup.
                            string name_file = edbervalue.Substring(pos + 1);
                            // EndsWith compares with case, so a file named with ".EDB" skips the
                            // existence check and keeps the incremental choice.
                            if (name_file.EndsWith(".edb"))
                            {
                                int pos1 = name_file.LastIndexOf(".");
                                if (pos1 > 0)
                                {
                                    string name_file1 = name_file.Substring(0, pos1);
                                    name_file1 = name_file1 + ".full";
                                    string full_path = "";
                                    if (Backuppath.EndsWith("\\"))
                                    {
                                        full_path = Backuppath + db_name + "\\" + name_file1;
                                    }
                                    else
                                    {
                                        full_path = Backuppath + "\\" + db_name + "\\" + name_file1;
                                    }

                                    if (!File.Exists(full_path))
                                    {
                                        writetrace("Incremental Backup converting it to full because full file not found name_file" + full_path, 2);
                                        backupstatus = "full_backup";
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        writetrace("Incremental Backup converting it to full edb move key not found ", 2);
                        backupstatus = "full_backup";
                    }

                }


            }
            catch (System.Exception ex)
            {
                writetrace("Error in getstatus " + ex.ToString(), 2);
            }
        }
        /// <summary>
        /// Reads the property named by backupstatus (LastFullBackup or LastIncrementalBackup) for
        /// the given database from Get-MailboxDatabase -Status and then from
        /// Get-PublicFolderDatabase -Status; a public folder result overwrites a mailbox one. A
        /// null property value makes ToString throw, which the catch absorbs, leaving output as the
        /// caller set it.
        /// </summary>
        public void getBackuptime(string databasename, string backupstatus, ref string output)
        {
            try
            {
                RunspaceConfiguration rsconfig = RunspaceConfiguration.Create();
                PSSnapInException warning = null;

                // Create powershell session
                rsconfig.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.E2010", out warning);

                Runspace runSpace = RunspaceFactory.CreateRunspace(rsconfig);
                runSpace.Open();

                runSpace.CreatePipeline();
                Command commandAdd2 = new Command("Get-PublicFolderdatabase");
                commandAdd2.Parameters.Add("Identity", databasename);
                commandAdd2.Parameters.Add("Status", true);
                Command commandAdd3 = new Command("Get-Mailboxdatabase");
                commandAdd3.Parameters.Add("Identity", databasename);
                commandAdd3.Parameters.Add("Status", true);
                Pipeline pipeline0 = runSpace.CreatePipeline();
                pipeline0.Commands.Add(commandAdd3);
                Pipeline pipeline1 = runSpace.CreatePipeline();
                pipeline1.Commands.Add(commandAdd2);
                // The mailbox query runs first; if it throws, the catch also skips the public
                // folder query, so output keeps its value.
                System.Collections.ObjectModel.Collection<PSObject> myCollection = pipeline0.Invoke();
                if (myCollection.Count > 0)
                {
                    foreach (PSObject the_result in myCollection)
                    {
                        // The value is a date whose ToString follows the process culture, the same
                        // form ExchangeDatabaseBackup stores in ExchBackupINI.ini, so
                        // getstatusofbackup can compare the two as strings.
                        output = ((the_result.Properties[backupstatus]).Value).ToString();
                    }
                }
                System.Collections.ObjectModel.Collection<PSObject> myCollection1 = pipeline1.Invoke();
                if (myCollection1.Count > 0)
                {
                    foreach (PSObject the_result in myCollection1)
                    {
                        output = ((the_result.Properties[backupstatus]).Value).ToString();
                    }
                }

                runSpace.Close();
            }
            catch (System.Exception ex)
            {

            }
        }


        /// <summary>
        /// Overwrites IBCOMMON\Exchange_status.txt with the given text and a line break, and
        /// swallows any failure.
        /// </summary>
        public void write_Exchangestatus(string content)
        {
            try
            {
                StreamWriter sw = new StreamWriter(Applocation + "\\IBCOMMON\\Exchange_status.txt", false);

                if (sw != null)
                {
                    sw.WriteLine(content);
                    sw.Close();
                }
            }
            catch (System.Exception ex)
            {

            }
        }
        /// <summary>
        /// Zips the backup folder into a versioned archive, or, when delete is given,
        /// removes its subfolders and xml files
        /// </summary>
        public void add_zipanddelte(string backuppath, string count, string dbname, string delete = null)
        {
            try
            {
                // The zip branch saves "<backuppath>\<dbname>.inc.v<count>" inside the folder it
                // zips, for example "E:\Bkp\DB1\DB1.inc.v1".
                if (delete == null)
                {

                    bool bzip = true;
                    writetrace("Directory path for zipping" + backuppath, 2);
                    // A missing folder returns at once, which also skips the delete branch below;
                    // with delete set this branch is not entered.
                    if (!Directory.Exists(backuppath))
                    {
                        writetrace("Directory not found for zipping" + backuppath, 2);
                        return;
                    }
                    using (ZipFile zip = new ZipFile())
                    {
                        // -1 turns off DotNetZip's parallel compression, and Zip64 AsNecessary
                        // switches to ZIP64 only when the archive grows past the classic 4 GB or
                        // 65535-entry limits.
                        zip.ParallelDeflateThreshold = -1;
                        zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                        if (!Directory.Exists(backuppath))
                        {
                            writetrace("Directory not found for zipping" + backuppath, 2);
                        }
                        try
                        {
                            writetrace("adding in add_zipanddelte backuppath" + backuppath, 2);
                            // AddDirectory stores the folder's contents with paths relative to the
                            // folder, so extracting later rebuilds the same layout under the
                            // target folder, which is what the EDB-MOVE relative path relies on.
                            zip.AddDirectory(backuppath);
                        }
                        catch (System.Exception ex)
                        {
                            bzip = false;
                            writetrace("Zip directory adding error" + backuppath, 2);


                        }
                        try
                        {
                            if (bzip)
                            {
                                writetrace("Zip file saving  add_zipanddelte direcory::" + backuppath + "\\" + dbname + ".inc.v" + count, 2);

                                // Saved only when the folder was added without error; otherwise
                                // the missing archive is traced and nothing is written.
                                zip.Save(backuppath + "\\" + dbname + ".inc.v" + count);
                            }
                            else
                            {

                                writetrace("Zip file not found for version " + backuppath + "\\" + dbname + ".inc.v" + count, 2);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            writetrace("Zip file saving directory failed ::" + backuppath + "\\" + dbname + ".inc.v" + count, 2);
                            writetrace("Reason ERROR " + ex.ToString(), 2);
                        }

                    }
                }
                // The delete branch removes each top-level subfolder, through the retrying
                // DeleteBackupsetfolder, and each top-level .xml file; other top-level files such
                // as archives, .full files and metadata.dat stay.
                if (delete != null)
                {
                    string[] allDirectories1 = Directory.GetDirectories(backuppath, "*.*", SearchOption.TopDirectoryOnly);

                    string[] allFiles1 = Directory.GetFiles(backuppath, "*.xml", SearchOption.TopDirectoryOnly);


                    for (int j = 0; j < allDirectories1.Length; j++)
                    {
                        writetrace("Deleting the directories path ::" + allDirectories1[j], 2);
                        // A missing folder is only traced; DeleteBackupsetfolder is still called
                        // and simply finds nothing to remove.
                        if (!Directory.Exists(allDirectories1[j]))
                        {
                            writetrace(" directories path not found ::" + allDirectories1[j], 2);
                        }
                        DeleteBackupsetfolder(allDirectories1[j]);


                    }
                    for (int k = 0; k < allFiles1.Length; k++)
                    {

                        try
                        {
                            writetrace(" deleting the file  ::" + allFiles1[k], 2);
                            File.Delete(allFiles1[k]);
                        }
                        catch (System.Exception exp)
                        {
                            writetrace(" deleting the file error ::" + exp.ToString(), 2);
                        }
                    }

                }



            }
            catch (System.Exception ex)
            {
                writetrace("Eroor in add_zipanddelte " + ex.ToString(), 2);
            }
        }

        /// <summary>
        /// Packs the file Ziplog into "&lt;backuppath&gt;\&lt;database&gt;.linc", creating the
        /// archive when it is absent and adding to it otherwise. It then records Ziplog's
        /// last-access time as a DT- key in ExchBackupINI.ini under tmp_backuppath and deletes
        /// Ziplog. A successful save appends the database to Exchan_success, and a failed save
        /// marks Exchindex.ini in backuppath with STATUS Failure and an empty BKPcount.
        /// </summary>
        public void zip_inclogs(string backuppath, string database, string Ziplog)
        {

            try
            {
                // add_zipincanddelte passes "E:\Bkp\DB1" and exchange_database passes
                // "E:\Bkp\\DB1\"; both give the same "DB1.linc" file, because Windows treats
                // repeated separators as one.
                string zippath = backuppath + "\\" + database + ".linc";
                writetrace("zip_inclogs path " + zippath, 2);
                if (!File.Exists(zippath))
                {
                    if (File.Exists(Ziplog))
                    {
                        try
                        {
                            using (ZipFile zip = new ZipFile())
                            {
                                zip.ParallelDeflateThreshold = -1;
                                zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                                writetrace("adding zip_inclogs path " + Ziplog, 2);
                                // The empty directory argument stores the entry at the archive
                                // root, so unzip_inc extracts it straight into the database
                                // folder.
                                zip.AddFile(Ziplog, "");
                                try
                                {
                                    zip.Save(zippath);
                                    Exchan_success = Exchan_success + "#" + database;
                                    writetrace("Adding2 the Successful backup to Exchan_success " + Exchan_success + "->" + zippath, 2);
                                }
                                catch (System.Exception ex)
                                {
                                    writetrace("Error in zip save zip_inclogs  " + ex.ToString(), 2);
                                    WritePrivateProfileString("EXCHDB_BACKUP", "STATUS", "Failure", backuppath + "\\Exchindex.ini");
                                    WritePrivateProfileString("EXCHDB_BACKUP", "BKPcount", "", backuppath + "\\Exchindex.ini");
                                }
                                try
                                {
                                    if (File.Exists(Ziplog))
                                    {
                                        try
                                        {
                                            DateTime dt = File.GetLastAccessTime(Ziplog);

                                            long ftick = dt.Ticks;
                                            int pos = Ziplog.LastIndexOf("\\");
                                            if (pos > 0)
                                            {
                                                string filename_1 = Ziplog.Substring(pos + 1);
                                                writetrace("Dt 6 " + tmp_backuppath + "\\ExchBackupINI.ini", 2);
                                                WritePrivateProfileString(database, "DT-" + filename_1, ftick.ToString(), tmp_backuppath + "\\ExchBackupINI.ini");

                                            }
                                        }
                                        catch (Exception ex)
                                        {

                                        }
                                    }

                                }
                                catch (Exception ex)
                                {
                                }

                                try
                                {
                                    if (File.Exists(Ziplog))
                                    {
                                        File.Delete(Ziplog);
                                    }

                                }
                                catch (System.Exception ex)
                                {
                                    // The second delete follows the first with no pause.
                                    try
                                    {
                                        if (File.Exists(Ziplog))
                                        {
                                            File.Delete(Ziplog);
                                        }
                                    }
                                    catch (System.Exception ex1)
                                    {
                                        writetrace("Error in ziplog   " + Ziplog + "Exception " + ex1.ToString(), 2);
                                    }

                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            writetrace("error zip_inclogs path 1" + ex.ToString(), 2);
                        }
                    }
                    else
                    {
                        writetrace("Zipllog path doest not exists" + Ziplog, 2);

                    }
                }
                else
                {
                    // An existing archive is opened and later saved in place with Save(), which
                    // rewrites it with the new entry included.
                    using (ZipFile zip = ZipFile.Read(zippath))
                    {

                        if (File.Exists(Ziplog))
                        {
                            bool success = true;
                            try
                            {
                                zip.ParallelDeflateThreshold = -1;
                                zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                                // AddFile throws when an entry with the same name already exists;
                                // the catch then uses UpdateFile, which replaces it, so packing
                                // the same version file again swaps the old entry for the new one.
                                zip.AddFile(Ziplog, "");
                                writetrace("adding zip_inclogs path111 " + Ziplog, 2);
                            }
                            catch (Exception ex)
                            {
                                try
                                {
                                    zip.UpdateFile(Ziplog, "");
                                }
                                catch (Exception ex1)
                                {
                                    // When both add and update fail, the archive is not saved and
                                    // Exchan_success is not extended, but the timestamp and delete
                                    // steps below still run.
                                    success = false;
                                }

                            }
                            try
                            {
                                if (success)
                                {
                                    zip.Save();
                                    Exchan_success = Exchan_success + "#" + database;
                                    writetrace("Adding1 the Successful backup to Exchan_success " + Exchan_success, 2);
                                    writetrace("Adding1 the Successful backup to Exchan_success " + Exchan_success + "->" + Ziplog, 2);
                                }
                            }
                            catch (System.Exception ex)
                            {
                                writetrace("error zip_inclogs path 2" + ex.ToString(), 2);

                                WritePrivateProfileString("EXCHDB_BACKUP", "STATUS", "Failure", backuppath + "\\Exchindex.ini");
                                WritePrivateProfileString("EXCHDB_BACKUP", "BKPcount", "", backuppath + "\\Exchindex.ini");
                            }

                            try
                            {
                                if (File.Exists(Ziplog))
                                {
                                    try
                                    {
                                        DateTime dt = File.GetLastAccessTime(Ziplog);

                                        long ftick = dt.Ticks;
                                        int pos = Ziplog.LastIndexOf("\\");
                                        if (pos > 0)
                                        {
                                            string filename_1 = Ziplog.Substring(pos + 1);
                                            writetrace("Dt 7" + tmp_backuppath + "\\ExchBackupINI.ini", 2);
                                            WritePrivateProfileString(database, "DT-" + filename_1, ftick.ToString(), tmp_backuppath + "\\ExchBackupINI.ini");

                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                            }

                            try
                            {
                                File.Delete(Ziplog);
                            }
                            catch (System.Exception ex)
                            {
                                try
                                {
                                    File.Delete(Ziplog);
                                }
                                catch (System.Exception ex1)
                                {
                                    writetrace("Error in ziplog   " + Ziplog + "Exception " + ex1.ToString(), 2);
                                }

                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in inc_zip " + ex.ToString(), 2);
            }
        }

        /// <summary>
        /// Zips every top-level subfolder and top-level .xml file of backuppath into
        /// "&lt;dbname&gt;.inc.v&lt;count&gt;" in that folder. The archive goes on to zip_inclogs
        /// to be folded into the .linc archive only when it exists and every add and the save
        /// succeeded; otherwise Exchindex.ini is marked failed. With delete set, the same
        /// subfolders and .xml files are removed afterwards, and any error ends the method
        /// silently.
        /// </summary>
        public void add_zipincanddelte(string backuppath, string count, string dbname, string delete = null)
        {
            try
            {
                bool bzip = true;
                string[] allDirectories = Directory.GetDirectories(backuppath, "*.*", SearchOption.TopDirectoryOnly);

                string[] allFiles = Directory.GetFiles(backuppath, "*.xml", SearchOption.TopDirectoryOnly);
                using (ZipFile zip = new ZipFile())
                {
                    zip.ParallelDeflateThreshold = -1;
                    zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                    // Each subfolder is added separately, and one failing folder clears bzip but
                    // does not stop the others from being added.
                    for (long k = 0; k < allDirectories.Length; k++)
                    {
                        try
                        {
                            writetrace(" adding zipping add_zipincanddelte  " + allDirectories[k].ToString(), 2);
                            zip.AddDirectory(allDirectories[k].ToString());

                        }
                        catch (System.Exception exdb)
                        {
                            bzip = false;
                            writetrace("error in adding zipping add_zipincanddelte 0 reason " + exdb.ToString(), 2);

                        }
                    }
                    try
                    {
                        writetrace(" adding zipping add_zipincanddelte  file " + allFiles, 2);
                        // The .xml files go to the archive root through the empty directory
                        // argument.
                        zip.AddFiles(allFiles, "");
                    }
                    catch (System.Exception exdb)
                    {
                        bzip = false;
                        writetrace(" adding zipping add_zipincanddelte  file error" + exdb.ToString(), 2);
                    }
                    try
                    {
                        zip.Save(backuppath + "\\" + dbname + ".inc.v" + count);
                    }
                    catch (System.Exception exdb)
                    {
                        bzip = false;
                        writetrace("error in zipping add_zipincanddelte " + backuppath + "\\" + dbname + ".inc.v" + count, 2);
                        writetrace("error in zipping add_zipincanddelte 1 reason " + exdb.ToString(), 2);


                    }
                    // Checking the file on disk catches a save that threw, and bzip then decides
                    // whether the archive is trusted: for count "4" and dbname "DB1" the file is
                    // "DB1.inc.v4".
                    if (File.Exists(backuppath + "\\" + dbname + ".inc.v" + count))
                    {

                        if (bzip == true)
                        {
                            zip_inclogs(backuppath, dbname, backuppath + "\\" + dbname + ".inc.v" + count);
                        }
                        else
                        {
                            writetrace("Failed for bzip false " + backuppath + "\\" + dbname + ".inc.v" + count, 2);
                            WritePrivateProfileString("EXCHDB_BACKUP", "STATUS", "Failure", backuppath + "\\Exchindex.ini");
                            WritePrivateProfileString("EXCHDB_BACKUP", "BKPcount", "", backuppath + "\\Exchindex.ini");
                        }
                    }
                    else
                    {
                        writetrace("Failed in finding the path " + backuppath + "\\" + dbname + ".inc.v" + count, 2);
                        WritePrivateProfileString("EXCHDB_BACKUP", "STATUS", "Failure", backuppath + "\\Exchindex.ini");
                        WritePrivateProfileString("EXCHDB_BACKUP", "BKPcount", "", backuppath + "\\Exchindex.ini");
                    }

                }
                if (delete != null)
                {
                    string[] allDirectories1 = Directory.GetDirectories(backuppath, "*.*", SearchOption.TopDirectoryOnly);
                    string[] allFiles1 = Directory.GetFiles(backuppath, "*.xml", SearchOption.TopDirectoryOnly);
                    for (int k = 0; k < allDirectories1.Length; k++)
                    {
                        DeleteBackupsetfolder(allDirectories1[k]);

                    }
                    for (int k = 0; k < allFiles1.Length; k++)
                    {

                        try
                        {
                            File.Delete(allFiles1[k]);
                        }
                        catch (System.Exception exp)
                        {
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Backs up each database named in the backspace-separated list at file_path. For each one
        /// it first restores Exchindex.ini and the XML from metadata.dat, then chooses FULL_BACKUP
        /// or INC_BACKUP, runs vss_exch.exe and packages the output. Circular-logging databases are
        /// skipped, and a cancel request after a run marks that database failed and stops the loop.
        /// The method returns false only when the list file is empty, and true otherwise, including
        /// after a caught error.
        /// </summary>
        public bool exchange_database(string file_path, string Backup_path, string scrippath, ref Hashtable db_hash)
        {
            getlocalapp();
            bool success = false;
            string statusPath = "";
            string databasename = "";
            statusPath = Backup_path;
            // zip_inclogs reads this field to find ExchBackupINI.ini, so it is set before any
            // packing starts.
            tmp_backuppath = statusPath;
            string curent_directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string databasename1 = "";

            writetrace("Entered the exchange_database ", 2);
            nchkcancel = false;
            try
            {
                // A missing list file throws here; the outer catch traces it and the method still
                // returns true.
                System.IO.StreamReader reader = new System.IO.StreamReader(file_path);
                databasename1 = reader.ReadToEnd();
                reader.Close();

                if (databasename1.Length <= 0)
                {
                    return false;
                }
                // Splits on the backspace character (char 8), so "DB1\bDB2" names two databases
                // and empty entries are skipped below.
                String[] email_db = databasename1.Split((char)8);
                for (int i = 0; i < email_db.Length; i++)
                {

                    Backup_path = statusPath;
                    if (email_db[i] != "")
                    {
                        nfound_db = false;
                        // metadata.dat holds the previous run's Exchindex.ini and XML at its root;
                        // extracting them into the database folder brings back the state that the
                        // checks below read.
                        if (File.Exists(Backup_path + "\\" + email_db[i] + "\\metadata.dat"))
                        {
                            string file_metapath = Backup_path + "\\" + email_db[i] + "\\metadata.dat";
                            try
                            {
                                using (ZipFile zip1 = ZipFile.Read(file_metapath))
                                {
                                    foreach (ZipEntry file in zip1)
                                    {
                                        try
                                        {
                                            file.Extract(Backup_path + "\\" + email_db[i] + "\\", ExtractExistingFileAction.OverwriteSilently);
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {

                            }

                        }

                        nchkcancel = false;
                        // Removes carriage-return/line-feed pairs so a list file with line breaks
                        // still yields names that match the db_hash and circular_log keys.
                        email_db[i] = email_db[i].Replace("\r\n", string.Empty);
                        // db_hash maps each name to its GUID; a name Exchange did not report gives
                        // null, which adds nothing to the argument string.
                        string guid = (string)db_hash[email_db[i]];
                        writetrace("Started to Backup for database from VSS for :" + email_db[i], 2);
                        databasename = email_db[i];
                        // VSS_NOSPLIT is written as "yes" right before it is read back below, so
                        // no_split is "yes" unless writing the INI failed.
                        WritePrivateProfileString("EXCHDB_BACKUP", "VSS_NOSPLIT", "yes", Backup_path + "ExchBackupINI.ini");
                        writetrace("Started to Backup for database from VSS :" + email_db[i], 2);

                        if (!Checkforcancel())
                        {
                            // Folder_name is Backup_path plus the name with no separator, so
                            // Backup_path must end with a backslash: "E:\Bkp\" gives "E:\Bkp\DB1".
                            string Folder_name = Backup_path + email_db[i];
                            StringBuilder sb_count = new StringBuilder(255);
                            GetPrivateProfileString("EXCHDB_BACKUP", "VSS_NOSPLIT", "", sb_count, 255, Backup_path + "ExchBackupINI.ini");
                            string no_split = sb_count.ToString();
                            StringBuilder sb_bkpcount = new StringBuilder(255);
                            GetPrivateProfileString("EXCHDB_BACKUP", "BKPcount", "", sb_bkpcount, 255, Folder_name + "\\Exchindex.ini");
                            string bkp_count = sb_bkpcount.ToString();
                            string bkp_type = "";
                            // A full backup sets BKPcount to 1 and each incremental adds one, so a
                            // chain runs from .inc.v1 to .inc.v15, and a count of "15" or an empty
                            // count starts a new full.
                            if ((bkp_count == "15") || (bkp_count == ""))
                            {
                                bkp_type = "FULL_BACKUP";
                                writetrace("Selected the FULL_BACKUP for the database :" + email_db[i], 2);
                            }
                            else
                            {
                                bkp_type = "INC_BACKUP";
                                writetrace("Selected the INC_BACKUP for the database :" + email_db[i], 2);
                            }
                            try
                            {
                                // A database missing from circular_log gives null, ToLower throws
                                // and the catch leaves the choice unchanged, so the database is
                                // backed up.
                                string circular_enable = (string)circular_log[email_db[i].ToString()];
                                if (circular_enable.ToLower() == "true")
                                {
                                    bkp_type = "FULL_BACKUP";
                                    writetrace("Circular Log enabled for the database :" + email_db[i], 2);
                                    writetrace("Circular Log enabled skipping from backup :" + email_db[i], 2);
                                    continue;
                                }
                            }
                            catch (Exception ex)
                            {

                            }
                            StringBuilder sb_result = new StringBuilder(255);
                            // Only the full path writes STATUS "SUCCESS", and every failure path
                            // writes "Failure", so an incremental is allowed only after a
                            // successful full.
                            GetPrivateProfileString("EXCHDB_BACKUP", "STATUS", "", sb_result, 255, Folder_name + "\\Exchindex.ini");

                            if (sb_result.ToString().ToLower() != "success")
                            {
                                bkp_type = "FULL_BACKUP";
                                writetrace("Selected the FULL_BACKUP for the database :" + email_db[i], 2);
                            }
                            // Exchindex.ini is present only when metadata.dat existed and
                            // extracted, so a first run or a lost metadata.dat falls back to a
                            // full backup.
                            if (!File.Exists(Folder_name + "\\Exchindex.ini"))
                            {
                                bkp_type = "FULL_BACKUP";
                                writetrace("Exchindex.ini Doest not exists selected full Backup" + email_db[i], 2);
                            }
                            if (bkp_type.ToLower() == "inc_backup")
                            {
                                string results = "";
                                // getstatusofbackup compares stored and reported backup times and
                                // checks for the .full file, and any disagreement turns this run
                                // into a full backup.
                                getstatusofbackup(email_db[i], Backup_path, ref results);
                                if (results == "full_backup")
                                {
                                    writetrace("Time comparison failed :" + email_db[i], 2);
                                    bkp_type = "FULL_BACKUP";
                                }
                            }

                            if ((no_split.ToLower() == "yes") && (bkp_type.ToLower() != "full_backup"))
                            {
                                string foldername = Backup_path + "\\" + email_db[i];
                                System.IO.Directory.CreateDirectory(foldername);

                                string xmlpath_new = "";

                                xmlpath_new = foldername + "\\" + email_db[i] + ".xml";

                                // Fields, each followed by a backspace: name, GUID,
                                // "<Applocation>\IBCOMMON\", three trace and status file names,
                                // "-b", database folder with a trailing backslash, XML path and
                                // "VSS_INCBKP".
                                string commandToExecute = email_db[i] + '\b' + guid + '\b' + Applocation + '\\' + "IBCOMMON\\" + '\b' + "VSS_exchangetrace.txt" + '\b' + "VSS_exchangeerrortrace.txt" + '\b' + "VSS_exchangestatus.txt" + '\b' + "-b" + '\b' + foldername + "\\" + '\b' + xmlpath_new + '\b' + "VSS_INCBKP" + '\b';
                                writetofile(commandToExecute);
                                this.runexchangeVSS(curent_directory + "\\vss_exch.exe", commandToExecute);

                                WritePrivateProfileString("EXCHDB_BACKUP", "VSS_NOSPLIT", "yes", Backup_path + "ExchBackupINI.ini");
                                StringBuilder sbcount = new StringBuilder(255);
                                GetPrivateProfileString(email_db[i], "Incremental-Logs", "", sbcount, 255, Backup_path + "ExchBackupINI.ini");
                                string incbkpfiles = sbcount.ToString();
                                StringBuilder sbsuccess = new StringBuilder(255);
                                GetPrivateProfileString("BACKEDUP Databases", "DB", "", sbsuccess, 255, Backup_path + "ExchBackupINI.ini");
                                string sucdb = sbsuccess.ToString();
                                if (sucdb.Length > 0)
                                {
                                    if (!sucdb.Contains(email_db[i]))
                                    {
                                        sucdb = sucdb + "#" + email_db[i];
                                        WritePrivateProfileString("BACKEDUP Databases", "DB", sucdb, Backup_path + "ExchBackupINI.ini");
                                    }
                                }
                                else
                                {
                                    WritePrivateProfileString("BACKEDUP Databases", "DB", sucdb, Backup_path + "ExchBackupINI.ini");
                                }
                                // Convert.ToInt32 turns BKPcount "3" into 4, which names the new
                                // archive "DB1\DB1.inc.v4"; a non-numeric count throws, and the
                                // outer catch ends the loop over all remaining databases.
                                int cntr = Convert.ToInt32(bkp_count) + 1;
                                incbkpfiles = incbkpfiles + "#" + email_db[i] + "\\" + email_db[i] + ".inc.v" + cntr.ToString();

                                // New .log files anywhere under the database folder are the sign
                                // that the incremental run produced something.
                                string[] inclogspath = System.IO.Directory.GetFiles(foldername, "*.log", SearchOption.AllDirectories);
                                tmp_backuppath = "";
                                if ((inclogspath.Length > 0))
                                {
                                    string dt = "";
                                    // Stores Exchange's new LastIncrementalBackup time in
                                    // Exchindex.ini so the next getstatusofbackup comparison
                                    // matches when nothing else has changed.
                                    getBackuptime(email_db[i], "LastIncrementalBackup", ref dt);
                                    WritePrivateProfileString("EXCHDB_BACKUP", "LastIncrementalBackup", dt, Folder_name + "\\Exchindex.ini");

                                    WritePrivateProfileString("EXCHDB_BACKUP", "BKPcount", cntr.ToString(), Folder_name + "\\Exchindex.ini");
                                    WritePrivateProfileString(email_db[i], "Incremental-Logs", incbkpfiles, Backup_path + "ExchBackupINI.ini");

                                    WritePrivateProfileString(email_db[i], "Previous-XML", xmlpath_new, Folder_name + "\\Exchindex.ini");
                                    write_Exchangestatus("success");
                                    // Restoring tmp_backuppath before packing lets zip_inclogs
                                    // write the DT- key into "<Backup_path>\ExchBackupINI.ini".
                                    tmp_backuppath = Backup_path;
                                    writetrace("Zipping ", 2);
                                    // Without a delete argument this only zips the new logs and
                                    // XML into "DB1.inc.v4" and hands that file to zip_inclogs,
                                    // which adds it to DB1.linc and deletes it.
                                    add_zipincanddelte(Folder_name, cntr.ToString(), email_db[i]);
                                    writetrace("Completed the Incremental backup for database from VSS :" + email_db[i], 2);
                                    try
                                    {
                                        // metadata.dat is rebuilt from the current Exchindex.ini
                                        // and XML; both are then deleted, so between runs they
                                        // exist only inside metadata.dat.
                                        using (ZipFile zip = new ZipFile())
                                        {
                                            zip.ParallelDeflateThreshold = -1;
                                            zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                                            if (File.Exists(Folder_name + "\\Exchindex.ini"))
                                            {
                                                zip.AddFile(Folder_name + "\\Exchindex.ini", "");

                                            }
                                            else
                                            {
                                                writetrace("zipping File not found " + Folder_name + "\\Exchindex.ini", 2);
                                            }
                                            if (File.Exists(xmlpath_new))
                                            {
                                                zip.AddFile(xmlpath_new, "");
                                            }
                                            try
                                            {
                                                zip.Save(Folder_name + "\\" + "metadata.dat");
                                            }
                                            catch (Exception ex)
                                            {
                                                writetrace("Zipping error in metadata " + Folder_name + "\\" + "metadata.dat", 2);
                                                writetrace("Reason::: " + ex.ToString(), 2);

                                            }
                                            try
                                            {
                                                if (File.Exists(Folder_name + "\\" + "metadata.dat"))
                                                {
                                                    DateTime dt1 = File.GetLastAccessTime(Folder_name + "\\" + "metadata.dat");
                                                    long ftick1 = dt1.Ticks;
                                                    writetrace("Dt 8" + Backup_path + "\\ExchBackupINI.ini", 2);
                                                    WritePrivateProfileString(email_db[i], "DT-metadata.dat", ftick1.ToString(), Backup_path + "\\ExchBackupINI.ini");
                                                }
                                            }
                                            catch (Exception ex)
                                            {

                                            }
                                            try
                                            {
                                                if (File.Exists(Folder_name + "\\Exchindex.ini"))
                                                {
                                                    File.Delete(Folder_name + "\\Exchindex.ini");
                                                }
                                                if (File.Exists(xmlpath_new))
                                                {
                                                    File.Delete(xmlpath_new);
                                                }
                                            }
                                            catch (Exception ex)
                                            {

                                            }


                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        writetrace("Zipping error in xml and ini " + ex.ToString(), 2);
                                    }
                                    // Passing "1" as delete runs only the delete branch, which
                                    // removes the logs' subfolders and the top-level XML while
                                    // keeping archives and the .full file.
                                    add_zipanddelte(Folder_name, "1", "", "1");
                                    string fullpath = Backup_path + "\\" + email_db[i] + "\\" + email_db[i] + ".inc.v" + cntr;
                                    if (File.Exists(fullpath))
                                    {

                                        try
                                        {
                                            DateTime dtinc = File.GetLastAccessTime(fullpath);

                                            long ftick = dtinc.Ticks;
                                            writetrace("DT 1 DT-" + email_db[i] + ".inc.v " + Backup_path + "\\ExchBackupINI.ini", 2);
                                            // The key name "DT-DB1.inc.v4" uses the same file name
                                            // the archive had.
                                            WritePrivateProfileString(email_db[i], "DT-" + email_db[i] + ".inc.v" + cntr, ftick.ToString(), Backup_path + "\\ExchBackupINI.ini");

                                        }
                                        catch (Exception ex)
                                        {

                                        }

                                    }
                                }
                                else
                                {
                                    // No logs after the run counts as a failure: STATUS Failure
                                    // and an empty BKPcount make the next run a full backup.
                                    writetrace("Failed to perform incremental backup for database from VSS :" + email_db[i], 2);
                                    WritePrivateProfileString("EXCHDB_BACKUP", "STATUS", "Failure", Folder_name + "\\Exchindex.ini");
                                    WritePrivateProfileString("EXCHDB_BACKUP", "BKPcount", "", Folder_name + "\\Exchindex.ini");
                                    try
                                    {
                                        using (ZipFile zip = new ZipFile())
                                        {
                                            zip.ParallelDeflateThreshold = -1;
                                            zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                                            if (File.Exists(Folder_name + "\\Exchindex.ini"))
                                            {
                                                zip.AddFile(Folder_name + "\\Exchindex.ini", "");

                                            }
                                            if (File.Exists(xmlpath_new))
                                            {
                                                zip.AddFile(xmlpath_new, "");
                                            }
                                            zip.Save(Folder_name + "\\" + "metadata.dat");
                                            try
                                            {
                                                if (File.Exists(Folder_name + "\\Exchindex.ini"))
                                                {
                                                    File.Delete(Folder_name + "\\Exchindex.ini");
                                                }
                                                if (File.Exists(xmlpath_new))
                                                {
                                                    File.Delete(xmlpath_new);
                                                }
                                            }
                                            catch (Exception ex)
                                            {

                                            }


                                        }
                                        add_zipanddelte(Folder_name, "1", "", "1");
                                    }
                                    catch (Exception ex)
                                    {

                                    }

                                }
                                // Checked after the run: a cancel that killed vss_exch.exe marks
                                // this database failed, saves its state into metadata.dat and
                                // leaves the loop, so later databases are not backed up.
                                if (nchkcancel == true)
                                {
                                    writetrace("Failed to perform backup for database from VSS :" + email_db[i], 2);
                                    WritePrivateProfileString("EXCHDB_BACKUP", "STATUS", "Failure", Folder_name + "\\Exchindex.ini");
                                    WritePrivateProfileString("EXCHDB_BACKUP", "BKPcount", "", Folder_name + "\\Exchindex.ini");
                                    try
                                    {
                                        using (ZipFile zip = new ZipFile())
                                        {
                                            zip.ParallelDeflateThreshold = -1;
                                            zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                                            if (File.Exists(Folder_name + "\\Exchindex.ini"))
                                            {
                                                zip.AddFile(Folder_name + "\\Exchindex.ini", "");

                                            }
                                            if (File.Exists(xmlpath_new))
                                            {
                                                zip.AddFile(xmlpath_new, "");
                                            }
                                            zip.Save(Folder_name + "\\" + "metadata.dat");
                                            try
                                            {
                                                if (File.Exists(Folder_name + "\\Exchindex.ini"))
                                                {
                                                    File.Delete(Folder_name + "\\Exchindex.ini");
                                                }
                                                if (File.Exists(xmlpath_new))
                                                {
                                                    File.Delete(xmlpath_new);
                                                }
                                            }
                                            catch (Exception ex)
                                            {

                                            }


                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                    add_zipanddelte(Folder_name, "1", "", "1");
                                    break;
                                }
                            }
                            else if (bkp_type.ToLower() == "full_backup")
                            {
                                try
                                {
                                    // A full backup starts from an empty database folder;
                                    // DeleteBackupsetfolder retries for a few seconds and the
                                    // non-recursive delete removes the folder only if it is
                                    // already empty.
                                    DeleteBackupsetfolder(Backup_path + email_db[i]);
                                    if (Directory.Exists(Backup_path + email_db[i]))
                                    {
                                        Directory.Delete(Backup_path + email_db[i]);
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    writetrace("unable to delete directory: Path" + Backup_path + email_db[i] + email_db[i] + "Error ::" + ex.ToString(), 2);
                                }
                                try
                                {
                                    // A "<name>-Logs" folder next to the database folder is
                                    // removed too, so no logs from an earlier chain remain.
                                    if (Directory.Exists(Backup_path + email_db[i] + "-Logs"))
                                    {
                                        DeleteBackupsetfolder(Backup_path + email_db[i] + "-Logs");
                                    }
                                    if (Directory.Exists(Backup_path + email_db[i] + "-Logs"))
                                    {
                                        Directory.Delete(Backup_path + email_db[i] + "-Logs");
                                    }

                                }
                                catch (Exception ex)
                                {
                                    writetrace("unable to delete directory: Path" + Backup_path + email_db[i] + email_db[i] + "Error ::" + ex.ToString(), 2);

                                }




                                try
                                {
                                    System.IO.Directory.CreateDirectory(Backup_path + email_db[i]);
                                }
                                catch (System.Exception ex)
                                {
                                    writetrace("Failed to to create the directory Method: Path" + Backup_path + email_db[i] + "Error ::" + ex.ToString(), 2);
                                }
                                if (!Directory.Exists(Backup_path + email_db[i]))
                                {
                                    // When the framework call did not leave the folder in place,
                                    // the Win32 call with the "\\?\" prefix is tried; if that also
                                    // fails the database is marked failed and the loop moves on.
                                    if (!CreateDirectory(@"\\?\" + Backup_path + email_db[i], IntPtr.Zero))
                                    {
                                        writetrace("Failed to to create the kernel32 Method: Path" + Backup_path + email_db[i], 2);
                                        writetrace("Failed to perform  backup for database from VSS :" + email_db[i], 2);
                                        WritePrivateProfileString("EXCHDB_BACKUP", "STATUS", "Failure", Folder_name + "\\Exchindex.ini");
                                        WritePrivateProfileString("EXCHDB_BACKUP", "BKPcount", "", Folder_name + "\\Exchindex.ini");
                                        continue;
                                    }
                                }
                                string xmlpath_new = Backup_path + email_db[i] + "\\" + email_db[i] + ".xml";
                                // Same fields as the incremental run, with the database folder as
                                // target and "VSS_FULLBKP" as the mode.
                                string commandToExecute = email_db[i] + '\b' + guid + '\b' + Applocation + '\\' + "IBCOMMON\\" + '\b' + "VSS_exchangetrace.txt" + '\b' + "VSS_exchangeerrortrace.txt" + '\b' + "VSS_exchangestatus.txt" + '\b' + "-b" + '\b' + Backup_path + email_db[i] + "\\" + '\b' + xmlpath_new + '\b' + "VSS_FULLBKP" + '\b';
                                writetofile(commandToExecute);
                                this.runexchangeVSS(curent_directory + "\\vss_exch.exe", commandToExecute);

                                WritePrivateProfileString("EXCHDB_BACKUP", "VSS_NOSPLIT", "yes", Backup_path + "ExchBackupINI.ini");
                                // Clearing Incremental-Logs starts a new chain, so a later restore
                                // replays only archives made after this full.
                                WritePrivateProfileString(email_db[i], "Incremental-Logs", "", Backup_path + "ExchBackupINI.ini");
                                StringBuilder sucsession1 = new StringBuilder(255);
                                GetPrivateProfileString("BACKEDUP Databases", "DB", "", sucsession1, 255, Backup_path + "ExchBackupINI.ini");
                                string successdb = sucsession1.ToString();
                                String[] successdbarray = successdb.Split('#');
                                bool valexists = false;
                                if (successdbarray.Length > 0)
                                {
                                    for (int k = 0; k < successdbarray.Length; k++)
                                    {
                                        // databasename was set to this entry's name above, and the
                                        // split on "#" checks whole entries, so "DB1" is not found
                                        // inside "DB10".
                                        if (successdbarray[k] == databasename)
                                        {
                                            valexists = true;
                                            break;
                                        }
                                    }
                                }
                                if (!valexists)
                                {
                                    successdb = successdb + "#" + databasename;
                                    WritePrivateProfileString("BACKEDUP Databases", "DB", successdb, Backup_path + "ExchBackupINI.ini");
                                }
                                // BKPcount is set to 1 before the outcome is known; each failure
                                // path below resets it to empty.
                                WritePrivateProfileString("EXCHDB_BACKUP", "BKPcount", "1", Folder_name + "\\Exchindex.ini");
                                string[] exchangeedbfilepath = System.IO.Directory.GetFiles(Backup_path + email_db[i], "*.edb", SearchOption.AllDirectories);
                                string edbfilepath = "";

                                // FULL-Logs and EDB-MOVE are cleared until the full succeeds, so
                                // an interrupted full leaves no reference to incomplete files.
                                WritePrivateProfileString(email_db[i], "FULL-Logs", "", Backup_path + "ExchBackupINI.ini");
                                WritePrivateProfileString(email_db[i], "EDB-MOVE", "", Backup_path + "ExchBackupINI.ini");
                                bool bsuccess1 = true;
                                if (exchangeedbfilepath.Length > 0)
                                {
                                    bool bmovepriv = false;
                                    string databasepriv = "";
                                    for (int j = 0; j < exchangeedbfilepath.Length; j++)
                                    {
                                        try
                                        {
                                            int pos = exchangeedbfilepath[j].LastIndexOf("\\");
                                            string edbfilename = exchangeedbfilepath[j].Substring(pos + 1);
                                            try
                                            {
                                                // Gives the .edb path relative to the database
                                                // folder: with Backup_path "E:\Bkp\" and name "DB1",
                                                // "E:\Bkp\DB1\X\DB1.edb" loses its first 11
                                                // characters and becomes "X\DB1.edb".
                                                edbfilepath = exchangeedbfilepath[j].Substring(Backup_path.Length + email_db[i].Length + 1);
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                            // Holds the .edb name for the rename below; with
                                            // several .edb files it ends with the last one.
                                            databasepriv = edbfilename;

                                            // The tmp folder keeps the .edb outside the database
                                            // folder, so add_zipanddelte zips the rest of the set
                                            // without the database file.
                                            if (Directory.Exists(Backup_path + "\\tmp"))
                                            {
                                                DeleteBackupsetfolder(Backup_path + "\\tmp");
                                            }
                                            try
                                            {
                                                System.IO.Directory.CreateDirectory(Backup_path + "\\tmp");
                                            }
                                            catch (Exception ex)
                                            {
                                                writetrace("unable to create the tmp directory " + Backup_path + "\\tmp\\ Error ::" + ex.ToString(), 2);
                                            }
                                            if (!Directory.Exists(Backup_path + "\\tmp"))
                                            {
                                                if (!CreateDirectory(@"\\?\" + Backup_path + "\\tmp", IntPtr.Zero))
                                                {
                                                    writetrace("Failed to to create the tmp directory using kernel32 Method: Path" + Backup_path + "\\tmp", 2);
                                                    writetrace("Failed to perform  backup for database from VSS :" + email_db[i], 2);
                                                    WritePrivateProfileString("EXCHDB_BACKUP", "STATUS", "Failure", Folder_name + "\\Exchindex.ini");
                                                    WritePrivateProfileString("EXCHDB_BACKUP", "BKPcount", "", Folder_name + "\\Exchindex.ini");
                                                    bsuccess1 = false;
                                                    break;
                                                }
                                            }
                                            try
                                            {
                                                // Moves the database file out of the set; a failed
                                                // move sets success false.
                                                File.Move(exchangeedbfilepath[j].ToString(), Backup_path + "\\tmp\\" + edbfilename);
                                            }
                                            catch (Exception ex)
                                            {
                                                writetrace("Move failed for the database" + Backup_path + "\\tmp\\" + edbfilename, 2);
                                                success = false;
                                            }

                                            writetrace("Move Success for the database" + Backup_path + "\\tmp\\" + edbfilename, 2);
                                        }
                                        catch (Exception ex)
                                        {

                                        }

                                    }

                                    // Reached when the tmp folder could not be created; the
                                    // failure is recorded and the loop goes on to the next
                                    // database.
                                    if(!bsuccess1)
                                    {
                                        writetrace("Failed to to create the kernel32 Method: Path" + Backup_path + "\\tmp", 2);
                                        writetrace("Failed to perform  backup for database from VSS :" + email_db[i], 2);
                                        WritePrivateProfileString("EXCHDB_BACKUP", "STATUS", "Failure", Folder_name + "\\Exchindex.ini");
                                        WritePrivateProfileString("EXCHDB_BACKUP", "BKPcount", "", Folder_name + "\\Exchindex.ini");
                                        bsuccess1 = true;
                                        continue;

                                    }
                                    string dt = "";
                                    // Stores Exchange's new LastFullBackup time in Exchindex.ini,
                                    // which the next getstatusofbackup compares with the value
                                    // Exchange then reports.
                                    getBackuptime(email_db[i], "LastFullBackup", ref dt);
                                    write_Exchangestatus("success");
                                    WritePrivateProfileString("EXCHDB_BACKUP", "STATUS", "SUCCESS", Folder_name + "\\Exchindex.ini");
                                    WritePrivateProfileString("EXCHDB_BACKUP", "LastFullBackup", dt, Folder_name + "\\Exchindex.ini");
                                    WritePrivateProfileString(email_db[i], "Previous-XML", xmlpath_new, Folder_name + "\\Exchindex.ini");
                                    // Empties the stored incremental time for this database in
                                    // ExchBackupINI.ini.
                                    WritePrivateProfileString(email_db[i], email_db[i] + "->LastIncrementalBackup", "", Backup_path + "ExchBackupINI.ini");
                                    writetrace("Zipping fullbackup", 2);

                                    // Zips the whole folder, now without the .edb, into
                                    // "DB1.inc.v1" inside it; FULL-Logs below records that
                                    // relative name for restore.
                                    add_zipanddelte(Backup_path + "\\" + email_db[i], "1", email_db[i], null);
                                    WritePrivateProfileString(email_db[i], "FULL-Logs", email_db[i] + "\\" + email_db[i] + ".inc.v1", Backup_path + "ExchBackupINI.ini");
                                    // EDB-MOVE keeps the relative path from above so
                                    // ExchangeRestore can put the .full file back at "X\DB1.edb"
                                    // inside the extracted set.
                                    WritePrivateProfileString(email_db[i], "EDB-MOVE", edbfilepath, Backup_path + "ExchBackupINI.ini");

                                    writetrace("Completed the Full Backup for database from VSS :" + email_db[i], 2);
                                    // metadata.dat is rebuilt from the new Exchindex.ini and XML,
                                    // after which both files are deleted.
                                    try
                                    {
                                        using (ZipFile zip = new ZipFile())
                                        {
                                            zip.ParallelDeflateThreshold = -1;
                                            zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                                            if (File.Exists(Folder_name + "\\Exchindex.ini"))
                                            {
                                                writetrace("Adding the Exchindex.ini path " + Folder_name + "\\Exchindex.ini", 2);

                                                try
                                                {
                                                    zip.AddFile(Folder_name + "\\Exchindex.ini", "");
                                                }
                                                catch (Exception ex)
                                                {
                                                    writetrace("error Adding the Exchindex.ini path " + Folder_name + "\\Exchindex.ini :::" + ex.ToString(), 2);
                                                }
                                            }
                                            else
                                            {
                                                writetrace("Exchindex.ini File not found " + Folder_name + "\\Exchindex.ini", 2);
                                            }
                                            if (File.Exists(xmlpath_new))
                                            {
                                                writetrace("Adding the metadataxml ::" + xmlpath_new, 2);
                                                zip.AddFile(xmlpath_new, "");
                                            }
                                            else
                                            {
                                                writetrace("Adding the metadataxml not found ::", 2);
                                            }
                                            try
                                            {
                                                zip.Save(Folder_name + "\\" + "metadata.dat");
                                            }
                                            catch (Exception ex)
                                            {
                                                writetrace("Exception in Zip file saving " + Folder_name + "\\" + "metadata.dat  :::" + ex.ToString(), 2);
                                            }
                                            try
                                            {
                                                if (File.Exists(Folder_name + "\\" + "metadata.dat"))
                                                {
                                                    DateTime dt1 = File.GetLastAccessTime(Folder_name + "\\" + "metadata.dat");
                                                    long ftick1 = dt1.Ticks;
                                                    writetrace("DT 2 DT-metadata.dat " + Backup_path + "\\ExchBackupINI.ini", 2);
                                                    WritePrivateProfileString(email_db[i], "DT-metadata.dat", ftick1.ToString(), Backup_path + "\\ExchBackupINI.ini");
                                                }
                                            }
                                            catch (Exception ex)
                                            {

                                            }
                                            try
                                            {
                                                if (File.Exists(Folder_name + "\\Exchindex.ini"))
                                                {
                                                    File.Delete(Folder_name + "\\Exchindex.ini");
                                                }
                                                if (File.Exists(xmlpath_new))
                                                {
                                                    File.Delete(xmlpath_new);
                                                }
                                            }
                                            catch (Exception ex)
                                            {

                                            }


                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        writetrace("Exception in Zip file saving -111 " + ex.ToString(), 2);
                                    }

                                    try
                                    {
                                        if (databasepriv.Length > 3)
                                        {

                                            // Replaces the last three characters "edb" with
                                            // "full", so "DB1.edb" becomes "DB1.full", the name
                                            // getstatusofbackup looks for.
                                            string movednewedbfile = databasepriv.Substring(0, databasepriv.Length - 3);
                                            movednewedbfile = movednewedbfile + "full";
                                            if (File.Exists(Backup_path + "\\tmp\\" + databasepriv))
                                            {

                                                try
                                                {
                                                    // The database file goes back into the database
                                                    // folder under its .full name; a failed move leaves
                                                    // bmovepriv false, which keeps the .inc.v1 archive
                                                    // out of the .linc archive below.
                                                    File.Move(Backup_path + "\\tmp\\" + databasepriv, Folder_name + "\\" + movednewedbfile);
                                                    bmovepriv = true;
                                                }
                                                catch (Exception)
                                                {
                                                    success = false;
                                                }
                                                writetrace("Setting the datetime ::" + Folder_name + "\\" + movednewedbfile, 2);
                                                try
                                                {

                                                    // The file's last write time is set to now.
                                                    File.SetLastWriteTime(Folder_name + "\\" + movednewedbfile, System.DateTime.Now);
                                                    writetrace("Setting the datetime ::" + System.DateTime.Now, 2);
                                                }
                                                catch (System.Exception ex)
                                                {
                                                    writetrace("Setting the datetime failed" + ex.ToString(), 2);
                                                }
                                            }
                                            // success ends up reflecting whether "DB1.full"
                                            // exists, so a finished rename counts as success even
                                            // if an earlier step had set it to false.
                                            if (File.Exists(Folder_name + "\\" + movednewedbfile))
                                            {
                                                success = true;
                                                try
                                                {
                                                    DateTime dt1 = File.GetLastAccessTime(Folder_name + "\\" + movednewedbfile);
                                                    long ftick1 = dt1.Ticks;
                                                    writetrace("DT 3DT-" + Backup_path + "ExchBackupINI.ini", 2);
                                                    WritePrivateProfileString(email_db[i], "DT-" + movednewedbfile, ftick1.ToString(), Backup_path + "ExchBackupINI.ini");
                                                }
                                                catch (Exception ex)
                                                {

                                                }


                                            }
                                            else
                                            {
                                                writetrace("Failed to perform  Backup for database from VSS :" + email_db[i] + " ReasonEDB Full Backup not found", 2);
                                                WritePrivateProfileString("EXCHDB_BACKUP", "STATUS", "Failure", Folder_name + "\\Exchindex.ini");
                                                WritePrivateProfileString("EXCHDB_BACKUP", "BKPcount", "", Folder_name + "\\Exchindex.ini");

                                            }
                                        }

                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                    if (success)
                                    {

                                        try
                                        {
                                            // Removes the extracted subfolders and the XML,
                                            // leaving the .full file and "DB1.inc.v1" at the top
                                            // level.
                                            add_zipanddelte(Folder_name, "1", "", "1");



                                            string fullpath = Backup_path + "\\" + email_db[i] + "\\" + email_db[i] + ".inc.v1";

                                            if (File.Exists(fullpath))
                                            {
                                                try
                                                {
                                                    DateTime dtfull = File.GetLastAccessTime(fullpath);

                                                    long ftick = dtfull.Ticks;
                                                    writetrace("DT 4" + Backup_path + "\\ExchBackupINI.ini", 2);
                                                    WritePrivateProfileString(email_db[i], "DT-" + email_db[i] + ".inc.v1", ftick.ToString(), Backup_path + "\\ExchBackupINI.ini");
                                                }
                                                catch (Exception ex)
                                                {

                                                }
                                                if (File.Exists(fullpath))
                                                {
                                                    if (bmovepriv)
                                                    {

                                                        // zip_inclogs adds "DB1.inc.v1" to "DB1.linc" and
                                                        // deletes it, so a finished full leaves DB1.full,
                                                        // DB1.linc and metadata.dat.
                                                        zip_inclogs(Backup_path + "\\"+email_db[i] + "\\", email_db[i], fullpath);
                                                    }

                                                }

                                                // A missing .linc archive after packing marks the
                                                // database failed, which forces a full backup next
                                                // time.
                                                if (!File.Exists(Backup_path + "\\" + email_db[i] + "\\" + email_db[i] + ".linc"))
                                                {
                                                    writetrace("Failed to perform  Backup for database from VSS due to compression failure:" + email_db[i], 2);
                                                    WritePrivateProfileString("EXCHDB_BACKUP", "STATUS", "Failure", Folder_name + "\\Exchindex.ini");
                                                    WritePrivateProfileString("EXCHDB_BACKUP", "BKPcount", "", Folder_name + "\\Exchindex.ini");
                                                }
                                            }



                                        }
                                        catch (Exception ex)
                                        {

                                        }
                                    }
                                    else
                                    {

                                        // Reached when the .full file is missing: the failure is
                                        // recorded, metadata.dat is rebuilt and the extracted
                                        // files are removed.
                                        writetrace("Failed to perform  Backup for database from VSS due to move :" + email_db[i], 2);
                                        write_Exchangestatus("failure");
                                        WritePrivateProfileString("EXCHDB_BACKUP", "STATUS", "Failure", Folder_name + "\\Exchindex.ini");
                                        WritePrivateProfileString("EXCHDB_BACKUP", "BKPcount", "", Folder_name + "\\Exchindex.ini");
                                        using (ZipFile zip = new ZipFile())
                                        {
                                            zip.ParallelDeflateThreshold = -1;
                                            zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                                            if (File.Exists(Folder_name + "\\Exchindex.ini"))
                                            {
                                                zip.AddFile(Folder_name + "\\Exchindex.ini", "");

                                            }
                                            if (File.Exists(xmlpath_new))
                                            {
                                                zip.AddFile(xmlpath_new, "");
                                            }
                                            zip.Save(Folder_name + "\\" + "metadata.dat");
                                            try
                                            {
                                                if (File.Exists(Folder_name + "\\Exchindex.ini"))
                                                {
                                                    File.Delete(Folder_name + "\\Exchindex.ini");
                                                }
                                                if (File.Exists(xmlpath_new))
                                                {
                                                    File.Delete(xmlpath_new);
                                                }
                                            }
                                            catch (Exception ex)
                                            {

                                            }


                                        }
                                        add_zipanddelte(Folder_name, "1", "", "1");
                                    }
                                    bmovepriv = false;
                                }
                                else
                                {
                                    // Reached when vss_exch.exe left no .edb file in the database
                                    // folder.
                                    writetrace("Failed to perform  Backup for database from VSS :" + email_db[i], 2);
                                    write_Exchangestatus("failure");
                                    WritePrivateProfileString("EXCHDB_BACKUP", "STATUS", "Failure", Folder_name + "\\Exchindex.ini");
                                    WritePrivateProfileString("EXCHDB_BACKUP", "BKPcount", "", Folder_name + "\\Exchindex.ini");
                                    using (ZipFile zip = new ZipFile())
                                    {
                                        zip.ParallelDeflateThreshold = -1;
                                        zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                                        if (File.Exists(Folder_name + "\\Exchindex.ini"))
                                        {
                                            zip.AddFile(Folder_name + "\\Exchindex.ini", "");

                                        }
                                        if (File.Exists(xmlpath_new))
                                        {
                                            zip.AddFile(xmlpath_new, "");
                                        }
                                        zip.Save(Folder_name + "\\" + "metadata.dat");
                                        try
                                        {
                                            if (File.Exists(Folder_name + "\\Exchindex.ini"))
                                            {
                                                File.Delete(Folder_name + "\\Exchindex.ini");
                                            }
                                            if (File.Exists(xmlpath_new))
                                            {
                                                File.Delete(xmlpath_new);
                                            }
                                        }
                                        catch (Exception ex)
                                        {

                                        }


                                    }
                                    add_zipanddelte(Folder_name, "1", "", "1");

                                }
                                // Same cancel handling as for incrementals: the database is marked
                                // failed and break ends the loop over the list.
                                if (nchkcancel == true)
                                {
                                    writetrace("Failed to perform  Backup for database from VSS :" + email_db[i], 2);
                                    WritePrivateProfileString("EXCHDB_BACKUP", "STATUS", "Failure", Folder_name + "\\Exchindex.ini");
                                    WritePrivateProfileString("EXCHDB_BACKUP", "BKPcount", "", Folder_name + "\\Exchindex.ini");
                                    using (ZipFile zip = new ZipFile())
                                    {
                                        zip.ParallelDeflateThreshold = -1;
                                        zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                                        if (File.Exists(Folder_name + "\\Exchindex.ini"))
                                        {
                                            zip.AddFile(Folder_name + "\\Exchindex.ini", "");

                                        }
                                        if (File.Exists(xmlpath_new))
                                        {
                                            zip.AddFile(xmlpath_new, "");
                                        }
                                        zip.Save(Folder_name + "\\" + "metadata.dat");
                                        try
                                        {
                                            if (File.Exists(Folder_name + "\\Exchindex.ini"))
                                            {
                                                File.Delete(Folder_name + "\\Exchindex.ini");
                                            }
                                            if (File.Exists(xmlpath_new))
                                            {
                                                File.Delete(xmlpath_new);
                                            }
                                        }
                                        catch (Exception ex)
                                        {

                                        }


                                    }
                                    add_zipanddelte(Folder_name, "1", "", "1");
                                    break;
                                }



                            }
                        }

                        // Directory.Delete without the recursive flag removes tmp only when it is
                        // empty, and a failure is ignored.
                        if (Directory.Exists(Backup_path + "\\tmp"))
                        {
                            try
                            {
                                Directory.Delete(Backup_path + "\\tmp");
                            }
                            catch (System.Exception ex)
                            {
                            }
                        }
                    }

                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in exchange_database" + ex.ToString(), 2);
            }
            // Reached after the loop finishes or after a caught error, so true does not mean every
            // database succeeded.
            return true;
        }


        /// <summary>
        /// Checks whether the backup was cancelled
        /// </summary>
        /// <returns></returns>
        public bool Checkforcancel()
        {
            // Cancel means the first line of IBCOMMON\ExchBackupStatus.txt is exactly "2"; a
            // missing file, any other content or a read error all give false.
            string cancel_flag = "";

            try
            {
                if (File.Exists(Applocation + "\\IBCOMMON\\ExchBackupStatus.txt"))
                {
                    using (StreamReader reader = new StreamReader(Applocation + "\\IBCOMMON\\ExchBackupStatus.txt"))
                    {
                        string line = reader.ReadLine();
                        reader.Close();
                        cancel_flag = line;
                    }
                    if (cancel_flag == "2")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return false;
        }
        /// <summary>
        /// Method to write a file
        /// </summary>
        /// <param name="path"></param>
        /// <param name="value"></param>
        private void writestatusfile(string path, string value)
        {
            // Overwrites the file with the given text, with no line break added, and swallows any
            // failure.
            try
            {
                StreamWriter sw = null;
                sw = new StreamWriter(path, false);
                sw.Write(value);
                sw.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Collects the mailbox and public folder databases of the server
        /// </summary>
        /// <param name="m_dbdetails">reference variable of the Array list to store the database details</param>
        /// <returns></returns>
        public static void getdbdetails(ref ArrayList m_dbdetails)
        {
            // Only the database queries below fill m_dbdetails; the server query result is kept in
            // a local that goes unused.
            string output = "";
            string cluster_name = "";
            string cmd_clusterserver = "Get-MailboxServer | Where-Object { $_.RedundantMachines -eq $Localhst }";

            try
            {
                // This PowerShell instance runs Get-Mailboxserver in a default session without the
                // Exchange snap-in, and its result and any error are discarded.
                using (PowerShell PowerShellInstance = PowerShell.Create())
                {
                    PowerShellInstance.AddCommand("Get-Mailboxserver");
                    try
                    {
                        PowerShellInstance.Invoke();
                    }
                    catch (System.Exception)
                    {
                    }

                }
                RunspaceConfiguration rsconfig = RunspaceConfiguration.Create();
                PSSnapInException warning = null;

                // Create powershell session
                rsconfig.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.SnapIn", out warning);

                // The session is opened with the "Microsoft.Exchange.Management.PowerShell.SnapIn"
                // snap-in, whose name differs from the E2010 snap-in loaded by the other methods.
                Runspace runSpace = RunspaceFactory.CreateRunspace(rsconfig);
                runSpace.Open();


                runSpace.CreatePipeline();
                Command commandAdd = new Command("Get-PublicFolderdatabase");
                Command commandAdd1 = new Command("Get-Mailboxdatabase");

                Pipeline pipeline1 = runSpace.CreatePipeline(cmd_clusterserver);
                System.Collections.ObjectModel.Collection<PSObject> myCollection1 = pipeline1.Invoke();
                foreach (PSObject the_result in myCollection1)
                {
                    cluster_name = the_result.BaseObject.ToString();


                }
                Pipeline pipeline0 = runSpace.CreatePipeline();
                pipeline0.Commands.Add(commandAdd1);

                // Execute the command and fetch the result
                System.Collections.ObjectModel.Collection<PSObject> myCollection_new = pipeline0.Invoke();
                foreach (PSObject the_result in myCollection_new)
                {
                    string server_name = ((the_result.Properties["Server"]).Value).ToString();
                    string logprefix = ((the_result.Properties["Recovery"]).Value).ToString();
                    output = the_result.BaseObject.ToString();
                    // Adds each mailbox database's BaseObject string form; reading Server or
                    // Recovery first means an object lacking either property throws and ends the
                    // collection through the catch.
                    m_dbdetails.Add(output);

                }
                Pipeline pipeline = runSpace.CreatePipeline();
                pipeline.Commands.Add(commandAdd);

                // Execute the command and fetch the result
                myCollection_new = pipeline.Invoke();
                foreach (PSObject the_result in myCollection_new)
                {
                    string server_name = ((the_result.Properties["Server"]).Value).ToString();
                    output = the_result.BaseObject.ToString();
                    // Public folder databases are appended after the mailbox databases, so callers
                    // see mailbox entries first.
                    m_dbdetails.Add(output);

                }
            }
            catch (System.Exception ex)
            {
            }

        }

        /// <summary>
        /// Seeds a new Random with the current millisecond (0 to 999), so the result is the first
        /// value of one of at most 1000 sequences; the 1 ms sleep makes two back-to-back calls
        /// likely to see different seeds.
        /// </summary>
        private static int GetaRandom()
        {
            System.Threading.Thread.Sleep(1);
            return new Random(DateTime.Now.Millisecond).Next();
        }

        /// <summary>
        /// Appends a random recovery suffix to the database name
        /// </summary>
        /// <param name="databasename"></param>
        /// <param name="nfound"></param>
        /// <returns></returns>
        private static void findexchangedb(ref string databasename, ref bool nfound)
        {
            // The first call's value is discarded and the second, taken at least 1 ms later, is
            // used: "DB1" becomes "DB1-RDB" followed by that number, and nfound is set to true.
            try
            {
                GetaRandom();
                int rgb = GetaRandom();
                databasename = databasename + "-RDB" + rgb.ToString();
                nfound = true;
                return;
            }
            catch(System.Exception ex)
            {
            }
        }

        #endregion
        #region ExchangeBackup

        /// <summary>
        /// Entry point for a backup run. It reads every mailbox and public folder database through
        /// Get-*Database -Status and stores their GUIDs, paths and last backup times in
        /// ExchBackupINI.ini. It fills db_hash, circular_log and replica_tab, then runs
        /// exchange_database unless a cancel is pending. Whatever happens, Exchan_success is
        /// written to exchange_bkpstatus.txt at the end.
        /// </summary>
        public void ExchangeDatabaseBackup(string file_path,string Backup_path)
        {

            try
            {
                getlocalapp();
                writetrace("Entered in ExchangeDatabaseBackup", 2);

                // Starts the success list empty; zip_inclogs adds "#<name>" for each database
                // packed in this run.
                Exchan_success = "";
                string Server_name = "";

                RunspaceConfiguration rsconfig = RunspaceConfiguration.Create();
                PSSnapInException warning = null;
                rsconfig.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.E2010", out warning);

                Runspace runSpace = RunspaceFactory.CreateRunspace(rsconfig);
                runSpace.Open();


                runSpace.CreatePipeline();
                string cmdname_pub = "Get-PublicFolderdatabase -Status";
                string cmdname = "Get-Mailboxdatabase -Status";
                Pipeline pipeline1;
                Pipeline pipeline2;
                pipeline1 = runSpace.CreatePipeline(cmdname);
                pipeline2 = runSpace.CreatePipeline(cmdname_pub);

                string cluster_name = "Get-MailboxServer | Where-Object { $_.RedundantMachines -eq $Localhst }";

                Pipeline pipeline0_cluster = runSpace.CreatePipeline(cluster_name);
                // Server_name takes the string form of the last server the query returns and is
                // used only as the INI section for the NODB key.
                System.Collections.ObjectModel.Collection<PSObject> ps = pipeline0_cluster.Invoke();
                foreach (PSObject the_result in ps)
                {
                    Server_name = the_result.BaseObject.ToString();

                }
                writetrace("Completed  writing  Server name in ExchangeDatabaseBackup", 2);


                // dbcount starts at 1 and grows only for databases whose EDB file exists on this
                // machine, and NODB is written before the increase: with two local databases the
                // writes are 1 and then 2.
                int dbcount=1;
                {

                    string guid1 = "";
                    string edbpath = "";
                    System.Collections.ObjectModel.Collection<PSObject> psObject;
                    psObject = pipeline1.Invoke();

                    Hashtable db_hash = new Hashtable();

                    foreach (PSObject the_result in psObject)
                    {
                        // LogFilePrefix is read for every mailbox database, but for public folder
                        // databases only when their EDB file exists.
                        logprefix = ((the_result.Properties["LogFilePrefix"]).Value).ToString();
                        string logfolderpath_mail_pri = ((the_result.Properties["LogFolderPath"]).Value).ToString() ;
                        string mailboxname_g = ((the_result.Properties["Name"]).Value).ToString();
                        guid1 = ((the_result.Properties["GUID"]).Value).ToString();
                        edbpath = ((the_result.Properties["EdbFilePath"]).Value).ToString();
                        writetrace("written logprefix,logfolderpath,dbname ,guid in ExchangeDatabasebackup", 2);
                        WritePrivateProfileString(Server_name, "NODB", dbcount.ToString(), Backup_path + "ExchBackupINI.ini");
                        WritePrivateProfileString(mailboxname_g, mailboxname_g + "->Guid", guid1, Backup_path + "ExchBackupINI.ini");

                        // db_hash keeps "<name>" mapped to the GUID and "<name>_path" to the EDB
                        // path; Add throws on a repeated name, and here that reaches the outer
                        // catch and skips the whole backup.
                        db_hash.Add(mailboxname_g, guid1);
                        db_hash.Add(mailboxname_g + "_path", edbpath);


                        try
                        {
                            // CircularLoggingEnabled is a boolean, so its string form is "True" or
                            // "False"; a missing property throws and the database gets no entry.
                            string circular_enable = ((the_result.Properties["CircularLoggingEnabled"]).Value).ToString();

                            circular_log.Add(mailboxname_g, circular_enable);
                        }
                        catch (Exception)
                        {

                        }

                        try
                        {
                            string replica_enable = ((the_result.Properties["ReplicationType"]).Value).ToString();

                            if (replica_enable.ToLower() == "remote")
                            {
                                replica_tab.Add(mailboxname_g, "remote");
                            }
                        }
                        catch (Exception)
                        {

                        }
                        WritePrivateProfileString(mailboxname_g, mailboxname_g + "->Database File Path", edbpath, Backup_path + "ExchBackupINI.ini");
                        // A backslash is added after the log folder, and ExchangeRestore relies on
                        // it when it builds log paths.
                        WritePrivateProfileString(mailboxname_g, mailboxname_g + "->Database LogFolder Path", logfolderpath_mail_pri + "\\", Backup_path + "ExchBackupINI.ini");
                        try
                        {
                            string lastfullbackup = "";
                            string lastincbackup = "";
                            try
                            {
                                // A database that has never been backed up has a null
                                // LastFullBackup, so ToString throws and the empty string is
                                // stored, which makes getstatusofbackup choose a full backup.
                                lastfullbackup = ((the_result.Properties["LastFullBackup"]).Value).ToString();
                            }
                            catch (Exception)
                            {


                            }
                            try
                            {
                                lastincbackup = ((the_result.Properties["LastIncrementalBackup"]).Value).ToString();
                            }
                            catch (Exception)
                            {

                            }
                            WritePrivateProfileString(mailboxname_g, mailboxname_g + "->LastFullBackup", lastfullbackup, Backup_path + "ExchBackupINI.ini");
                            WritePrivateProfileString(mailboxname_g, mailboxname_g + "->LastIncrementalBackup", lastincbackup, Backup_path + "ExchBackupINI.ini");
                            writetrace("written  lastincbkp in ExchangeDatabasebackup " + mailboxname_g, 2);

                        }
                        catch (Exception ex)
                        {
                            writetrace("Error lastincbkp in ExchangeDatabasebackup ::" + ex.ToString(), 2);

                        }

                        // Counts only databases whose EDB file is visible on this machine.
                        if (File.Exists(edbpath))
                        {
                            dbcount++;
                        }

                    }

                    {
                        string guid_pub = "";
                        string edbpath_pub = "";
                        string mailboxname_pub = "";
                        System.Collections.ObjectModel.Collection<PSObject> myCollection1;
                        // Public folder databases get the same INI keys and table entries as
                        // mailbox databases, with their own log folder and EDB path.
                        myCollection1 = pipeline2.Invoke();
                        foreach (PSObject the_result in myCollection1)
                        {
                            string lastbackup_pub = "";
                            string last_incbackup_pub = "";
                            string logfolderpath_pub = ((the_result.Properties["LogFolderPath"]).Value).ToString();
                            mailboxname_pub = ((the_result.Properties["Name"]).Value).ToString();
                            guid_pub = ((the_result.Properties["GUID"]).Value).ToString();
                            writetrace("wriiten public folder details in ExchangeDatabasebackup", 2);
                            try
                            {
                                try
                                {
                                    lastbackup_pub = ((the_result.Properties["LastFullBackup"]).Value).ToString();
                                }
                                catch (Exception)
                                {

                                }
                                try
                                {
                                    last_incbackup_pub = ((the_result.Properties["LastIncrementalBackup"]).Value).ToString();
                                }
                                catch (Exception)
                                {

                                }

                                WritePrivateProfileString(mailboxname_pub, mailboxname_pub + "->LastFullBackup", lastbackup_pub , Backup_path + "ExchBackupINI.ini");
                                WritePrivateProfileString(mailboxname_pub, mailboxname_pub + "->LastIncrementalBackup", last_incbackup_pub, Backup_path + "ExchBackupINI.ini");
                                writetrace("writen public folder -> details in ExchangeDatabasebackup", 2);
                            }
                            catch (Exception ex)
                            {
                                writetrace("error in public folder -> details in ExchangeDatabasebackup"  + ex.ToString(), 2);

                            }
                            edbpath_pub = ((the_result.Properties["EdbFilePath"]).Value).ToString();
                            WritePrivateProfileString(Server_name, "NODB", dbcount.ToString(), Backup_path + "ExchBackupINI.ini");

                            WritePrivateProfileString(mailboxname_pub, mailboxname_pub + "->Guid", guid_pub, Backup_path + "ExchBackupINI.ini");
                            db_hash.Add(mailboxname_pub, guid_pub);
                            db_hash.Add(mailboxname_pub + "_path", edbpath_pub);
                            WritePrivateProfileString(mailboxname_pub, mailboxname_pub + "->Database File Path", edbpath_pub, Backup_path + "ExchBackupINI.ini");
                            WritePrivateProfileString(mailboxname_pub, mailboxname_pub + "->Database LogFolder Path", logfolderpath_pub + "\\", Backup_path + "ExchBackupINI.ini");
                            writetrace("written Database File Path ->public folder in ExchangeDatabasebackup", 2);
                            try
                            {
                                string circular_enable = ((the_result.Properties["CircularLoggingEnabled"]).Value).ToString();
                                circular_log.Add(mailboxname_pub, circular_enable);
                            }

                            catch (Exception ex)
                            {
                                writetrace("Error in Database File Path ->public folder in ExchangeDatabasebackup"  + ex.ToString(), 2);

                            }
                            try
                            {
                                string replica_enable = ((the_result.Properties["ReplicationType"]).Value).ToString();

                                if (replica_enable.ToLower() == "remote")
                                {
                                    replica_tab.Add(mailboxname_pub, "remote");
                                    writetrace("Replication details  in ExchangeDatabasebackup" + mailboxname_pub, 2);
                                }
                            }
                            catch (Exception)
                            {

                            }
                            // For public folder databases the count and LogFilePrefix both depend
                            // on the EDB file existing locally.
                            if (File.Exists(edbpath_pub))
                            {
                                dbcount++;

                                logprefix = ((the_result.Properties["LogFilePrefix"]).Value).ToString();
                                writetrace("logprefix  in ExchangeDatabasebackup", 2);
                            }
                        }

                        // A cancel requested before this point skips the whole backup; Status.txt
                        // is then not written.
                        if (!Checkforcancel())
                        {

                            // Status.txt gets "1" before and after the backup, written to
                            // Backup_path plus "\Status.txt".
                            writestatusfile(Backup_path + "\\Status.txt", "1");
                            writetrace("entered  exchange_database", 2);
                            exchange_database(file_path, Backup_path, Applocation +  "\\IBCOMMON\\", ref db_hash);
                            writestatusfile(Backup_path + "\\Status.txt", "1");
                        }

                    }



                }
            }
            catch (Exception ex)
            {
                writetrace("Error in ExchangeDatabaseBackup" + ex.ToString(), 2);
            }

            {
                try
                {
                    // This block sits outside the try, so it runs after success and failure alike
                    // and writes the possibly empty "#"-joined success list, for example
                    // "#DB1#DB2".
                    System.IO.StreamWriter sw = new System.IO.StreamWriter(Applocation + "\\IBCOMMON\\exchange_bkpstatus.txt");

                    if (sw != null)
                    {
                        sw.WriteLine(Exchan_success);
                        sw.Close();
                    }
                }
                catch (Exception ex)
                {

                }

            }
        }
        #endregion
    }
}
