using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using Ionic.Zip;

namespace SQLWrapperdll
{
    /// <summary>
    /// Every operation builds folders of the form root\server-folder\database, where a backslash in
    /// an instance name such as HOST\INST is replaced by a space (HOST INST). A named instance
    /// therefore gets one folder level, not two. The INI section names, by contrast, keep the raw
    /// server name, e.g. HOST\INST-&gt;Sales.
    /// </summary>
    public class SQLDetails
    {
        /// <summary>
        /// Base folder whose IBCOMMON subfolder holds the command file, the trace log and the
        /// helper's error files; Checkforcancel also looks here for sch_term.txt. It stays empty
        /// until an entry method assigns it from getlocalapp, so writetrace calls made before that
        /// pass an empty prefix.
        /// </summary>
        string sApploc = "";
        /// <summary>
        /// Set to true by ExecuteShellforSQLExchange after it kills the helper on a cancel request.
        /// The backup methods then treat the run as failed even if output files exist. SQLDBbackup
        /// and Restoredatabase reset it to false before each run.
        /// </summary>
        bool nchkcancel;
        /// <summary>
        /// While true, Checkforcancel reports no cancellation. Restoredatabase sets it so that a
        /// pending cancel request cannot kill a restore step, and SQLDBbackup clears it before a
        /// backup.
        /// </summary>
        bool nrestore;

        /// <summary>
        /// Win32 INI writer; its result is never checked here. Writing a key creates the file and
        /// the section when they are missing, and WriteDBdetails relies on that to create Sqldb.ini
        /// in a new set folder.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        /// <summary>
        /// Win32 INI reader. It copies the value into retVal, or the default when the file, section
        /// or key is absent, truncated to size - 1 characters. Every caller passes an empty
        /// default, so a missing key and an empty value read the same.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Connects to the server, reads the latest full, differential and log backup finish times
        /// of every database from msdb history, and writes them with the recovery model into
        /// backuppath + "Sqlbackup.ini" under a section named server-&gt;database. The success path
        /// adds no separator, so backuppath must already end in one; SQLDBbackup supplies it that
        /// way. Returns true when at least one row was written, and false when the connection or
        /// query throws.
        /// </summary>
        public bool GetDBdetails(string servername, string username, string password, string backuppath)
        {
            // Starts false and becomes true only when a row is written, so a query that returns no
            // rows also gives false.
            bool bFailure = false;
            try
            {
                string connectionString = "";

                // SQL login is used only when both user name and password are non-empty; otherwise
                // Windows authentication (SSPI) is used. Example: user "sa" with an empty password
                // still falls back to SSPI.
                if (username.Length >= 1 && password.Length >= 1)
                {
                    connectionString = string.Format("server={0};uid={1};pwd={2};Integrated Security=false",
                        servername, username, password);
                    writetrace("Connection string with username  " + username, sApploc);
                }
                else
                {
                    connectionString = string.Format("server={0};Integrated Security=SSPI",
                        servername);
                    writetrace("Connection string without user  ", sApploc);
                }
                // Joins every database in master.sys.databases to its msdb backupset rows and
                // pivots MAX(backup_finish_date) by backup type. Each database yields one row:
                // column 0 is the name, 1 the recovery model, 2 the state, 3 the latest full (D),
                // 4 the latest differential (I) and 5 the latest log (L). The LEFT JOIN keeps
                // databases with no history; their three time columns come back NULL.
                String strSQL = @"SELECT  name ,
            recovery_model_desc ,
            state_desc ,
            D AS 'Last Full Backup' ,
            I AS 'Last Differential Backup' ,
            L AS 'Last log Backup'
    FROM    ( SELECT    db.name ,
                        db.state_desc ,
                        db.recovery_model_desc ,
                        type ,
                        backup_finish_date
              FROM      master.sys.databases db
                        LEFT OUTER JOIN msdb.dbo.backupset a ON a.database_name = db.name
            ) AS Sourcetable 
        PIVOT 
            ( MAX(backup_finish_date) FOR type IN ( D, I, L ) ) AS MostRecentBackup";
                // The using blocks dispose the connection, command and reader even when a read
                // throws and control jumps to the outer catch.
                using (SqlConnection SQLconnection = new SqlConnection(connectionString))
                {
                    SQLconnection.Open();
                    using (SqlCommand SQLsqlCommand = new SqlCommand(strSQL, SQLconnection))
                    {
                        using (SqlDataReader SQLsqlDataReader = SQLsqlCommand.ExecuteReader())
                        {
                            // Per-row holders. The three time strings are cleared at the top of
                            // each row so a NULL in this row is not filled from the previous row.
                            // database and recoverymodel are not cleared, so a failed read keeps
                            // the earlier row's value.
                            string fullbkptime = "";
                            string diffbkptime = "";
                            string logbkptime = "";
                            string database = "";
                            string recoverymodel = "";
                            while (SQLsqlDataReader.Read())
                            {
                                fullbkptime = "";
                                diffbkptime = "";
                                logbkptime = "";
                                // Each column is read in its own try so that one unreadable column
                                // does not skip the rest of the row.
                                try
                                {
                                    database = SQLsqlDataReader.GetString(0);
                                }
                                catch (System.Exception ex) { }

                                try
                                {
                                    recoverymodel = SQLsqlDataReader.GetString(1);
                                }
                                catch (System.Exception ex) { }
                                try
                                {
                                    // A NULL time comes back as SqlDateTime.Null, and the explicit
                                    // cast to DateTime then throws; the catch swallows it and the
                                    // field stays empty. Real values are formatted with
                                    // DateTime.ToString() in the current culture. WriteDBdetails
                                    // formats them the same way, which matters because checkstatus
                                    // compares these strings for exact equality.
                                    fullbkptime = ((DateTime)SQLsqlDataReader.GetSqlDateTime(3)).ToString();

                                }
                                catch (System.Exception ex) { }
                                try
                                {
                                    diffbkptime = ((DateTime)SQLsqlDataReader.GetSqlDateTime(4)).ToString();
                                }
                                catch (System.Exception ex) { }
                                try
                                {
                                    logbkptime = ((DateTime)SQLsqlDataReader.GetSqlDateTime(5)).ToString();
                                }
                                catch (System.Exception ex) { }
                                // Four keys per database in section server->database, e.g.
                                // SQL01->Sales. These server-side values are what checkstatus
                                // compares with the copies WriteDBdetails saved in Sqldb.ini.
                                WritePrivateProfileString(servername + "->" + database, "Recovery Model", recoverymodel, backuppath + "Sqlbackup.ini");
                                WritePrivateProfileString(servername + "->" + database, "Log Backup Time", logbkptime, backuppath + "Sqlbackup.ini");
                                WritePrivateProfileString(servername + "->" + database, "Diff Backup Time", diffbkptime, backuppath + "Sqlbackup.ini");
                                WritePrivateProfileString(servername + "->" + database, "Full Backup Time", fullbkptime, backuppath + "Sqlbackup.ini");
                                // Set for every written row, so the method returns true once any
                                // database row has been processed.
                                bFailure = true;
                            }
                        }
                    }
                    SQLconnection.Close();
                }

            }
            catch (System.Exception ex)
            {
                bFailure = false;
                // The connection failure is recorded under a section named only after the server,
                // so no per-database section is overwritten.
                WritePrivateProfileString(servername, "Connection", "failure", backuppath + "\\Sqlbackup.ini");
                writetrace("Error in GetDBdetails" + ex.ToString(), sApploc);
            }
            return bFailure;
        }
        /// <summary>
        /// Runs the same backup-history query as GetDBdetails but keeps only the names of databases
        /// whose recovery model equals "simple", ignoring case. Errors are traced and the names
        /// collected so far are returned, so a failed connection yields an empty list instead of an
        /// exception.
        /// </summary>
        public List<string> Getsimplerecoverymodel(string servername, string username, string password)
        {
            writetrace("Enetered Getsimplerecoverymodel ", sApploc);
            List<string> richTextBox1 = new List<string>();
            try
            {
                string connectionString = "";

                // Same authentication choice as GetDBdetails: SQL login only when both credentials
                // are non-empty.
                if (username.Length >= 1 && password.Length >= 1)
                {
                    connectionString = string.Format("server={0};uid={1};pwd={2};Integrated Security=false",
                        servername, username, password);
                    writetrace("Connection string with username  " + username, sApploc);
                }
                else
                {
                    connectionString = string.Format("server={0};Integrated Security=SSPI",
                        servername);
                    writetrace("Connection string without user  ", sApploc);
                }
                String strSQL = @"SELECT  name ,
            recovery_model_desc ,
            state_desc ,
            D AS 'Last Full Backup' ,
            I AS 'Last Differential Backup' ,
            L AS 'Last log Backup'
    FROM    ( SELECT    db.name ,
                        db.state_desc ,
                        db.recovery_model_desc ,
                        type ,
                        backup_finish_date
              FROM      master.sys.databases db
                        LEFT OUTER JOIN msdb.dbo.backupset a ON a.database_name = db.name
            ) AS Sourcetable 
        PIVOT 
            ( MAX(backup_finish_date) FOR type IN ( D, I, L ) ) AS MostRecentBackup";
                using (SqlConnection SQLconnection = new SqlConnection(connectionString))
                {
                    SQLconnection.Open();
                    using (SqlCommand SQLsqlCommand = new SqlCommand(strSQL, SQLconnection))
                    {
                        using (SqlDataReader SQLsqlDataReader = SQLsqlCommand.ExecuteReader())
                        {
                            string database = "";
                            string recoverymodel = "";
                            while (SQLsqlDataReader.Read())
                            {
                                try
                                {
                                    database = SQLsqlDataReader.GetString(0);
                                }
                                catch (System.Exception ex) { }

                                try
                                {

                                    recoverymodel = SQLsqlDataReader.GetString(1);
                                    // Only column 1 decides membership. The pivot returns one row
                                    // per database, so each qualifying database is added once.
                                    if (recoverymodel.ToString().ToLower() == "simple")
                                    {
                                        richTextBox1.Add(database);
                                    }
                                }
                                catch (System.Exception ex) { }

                            }
                        }
                    }
                    SQLconnection.Close();
                }

            }
            catch (System.Exception ex)
            {
                writetrace("Error in retriveing recovery model database" + ex.ToString(), sApploc);
            }
            return richTextBox1;
        }
        /// <summary>
        /// Records this tool's view of one database after a backup: it reruns the history query,
        /// finds the row whose name equals database exactly (case-sensitive) and writes the
        /// recovery model, three backup times, the backup type and an incremented Count into
        /// backuppath\server-folder\database\Sqldb.ini. Returns true only when the matching row was
        /// found and written. A database the server does not list, or any exception such as a
        /// non-numeric Count, returns false.
        /// </summary>
        public bool WriteDBdetails(string servername, string database, string username, string password, string backuppath, string schduletype)
        {
            // Stays false unless the matching database row is reached and written.
            bool isWriteDBdetailsFailure = false;
            try
            {
                string connectionString = "";

                if (username.Length >= 1 && password.Length >= 1)
                {
                    connectionString = string.Format("server={0};uid={1};pwd={2};Integrated Security=false",
                        servername, username, password);
                    writetrace("Connection string with username  " + username, sApploc);
                }
                else
                {
                    connectionString = string.Format("server={0};Integrated Security=SSPI",
                        servername);
                    writetrace("Connection string without user  ", sApploc);
                }
                String strSQL = @"SELECT  name ,
            recovery_model_desc ,
            state_desc ,
            D AS 'Last Full Backup' ,
            I AS 'Last Differential Backup' ,
            L AS 'Last log Backup'
    FROM    ( SELECT    db.name ,
                        db.state_desc ,
                        db.recovery_model_desc ,
                        type ,
                        backup_finish_date
              FROM      master.sys.databases db
                        LEFT OUTER JOIN msdb.dbo.backupset a ON a.database_name = db.name
            ) AS Sourcetable 
        PIVOT 
            ( MAX(backup_finish_date) FOR type IN ( D, I, L ) ) AS MostRecentBackup";
                using (SqlConnection SQLconnection = new SqlConnection(connectionString))
                {
                    SQLconnection.Open();
                    using (SqlCommand SQLsqlCommand = new SqlCommand(strSQL, SQLconnection))
                    {
                        using (SqlDataReader SQLsqlDataReader = SQLsqlCommand.ExecuteReader())
                        {
                            string fullbkptime = "";
                            string diffbkptime = "";
                            string logbkptime = "";
                            string dbname = "";
                            string recoverymodel = "";
                            while (SQLsqlDataReader.Read())
                            {
                                try
                                {

                                    dbname = SQLsqlDataReader.GetString(0);
                                    // Rows for other databases are skipped. The first match is
                                    // handled and then the loop breaks, so at most one Sqldb.ini
                                    // is written per call.
                                    if (dbname != database)
                                        continue;

                                }
                                catch (System.Exception ex) { }
                                try
                                {
                                    recoverymodel = SQLsqlDataReader.GetString(1);

                                }
                                catch (System.Exception ex) { }
                                try
                                {
                                    DateTime fullbkptime1 = (DateTime)SQLsqlDataReader.GetSqlDateTime(3);
                                    fullbkptime = fullbkptime1.ToString();

                                }
                                catch (System.Exception ex) { }
                                try
                                {
                                    DateTime diffbkptime1 = (DateTime)SQLsqlDataReader.GetSqlDateTime(4);
                                    diffbkptime = diffbkptime1.ToString();
                                }
                                catch (System.Exception ex) { }
                                try
                                {
                                    DateTime logbkptime1 = (DateTime)SQLsqlDataReader.GetSqlDateTime(5);
                                    logbkptime = logbkptime1.ToString();

                                }
                                catch (System.Exception ex) { }

                                // Count is the number of backups recorded in this set folder since
                                // it was created. It is read from Backup/Count in Sqldb.ini and
                                // incremented, or starts at 1 when the value is empty. Example:
                                // after a full backup into a freshly created folder Count is 1;
                                // two later incremental backups make it 2 and then 3.
                                int bkpcount = 1;
                                StringBuilder sbackupType = new StringBuilder(1020);
                                string destinationlocalpath = "";
                                string sfile;
                                // Named instances use the folder name with the backslash replaced
                                // by a space, matching the layout the backup methods write to. The
                                // two branches differ only in that folder name.
                                if (servername.Contains("\\"))
                                {
                                    destinationlocalpath = servername.Replace("\\", " ");
                                    sfile = backuppath + "\\" + destinationlocalpath + "\\" + dbname + "\\" + "Sqldb.ini";
                                    if (!System.IO.File.Exists(sfile))
                                        bkpcount = 1;
                                    // A missing Sqldb.ini reads as an empty string, which also
                                    // leads to Count 1.
                                    GetPrivateProfileString("Backup", "Count", "", sbackupType, 1020, sfile);
                                    if (sbackupType.ToString() != "")
                                    {
                                        // A non-numeric Count throws here and the outer catch
                                        // returns false.
                                        bkpcount = Convert.ToInt32(sbackupType.ToString());
                                        bkpcount++;
                                    }
                                    else
                                        bkpcount = 1;
                                }
                                else
                                {
                                    destinationlocalpath = servername;
                                    sfile = backuppath + "\\" + servername + "\\" + dbname + "\\Sqldb.ini";
                                    if (!System.IO.File.Exists(sfile))
                                        bkpcount = 1;
                                    GetPrivateProfileString("Backup", "Count", "", sbackupType, 1020, sfile);
                                    if (sbackupType.ToString() != "")
                                    {
                                        bkpcount = Convert.ToInt32(sbackupType.ToString());
                                        bkpcount++;
                                    }
                                    else
                                        bkpcount = 1;
                                }
                                // The section is keyed by the raw server name, backslash included,
                                // while the file path uses the space-substituted folder.
                                // getdbstatus reads back with the same section name.
                                WritePrivateProfileString(servername + "->" + dbname, "Recovery Model", recoverymodel, sfile);
                                WritePrivateProfileString(servername + "->" + dbname, "Log Backup Time", logbkptime, sfile);
                                WritePrivateProfileString(servername + "->" + dbname, "Diff Backup Time", diffbkptime, sfile);
                                WritePrivateProfileString(servername + "->" + dbname, "Full Backup Time", fullbkptime, sfile);
                                // BackupType stores the schedule type as passed, e.g. "DIFF" from
                                // DoDIffBackup or "INC" from DoINCBackup. checkstatus and
                                // checkforrestorediff compare it ignoring case.
                                WritePrivateProfileString("Backup", "BackupType", schduletype, sfile);
                                WritePrivateProfileString("Backup", "Count", bkpcount.ToString(), sfile);
                                isWriteDBdetailsFailure = true;
                                // Stops after the first matching row, so later rows are never
                                // read.
                                break;
                            }
                        }
                    }
                    SQLconnection.Close();
                }

            }
            catch (System.Exception ex)
            {
                isWriteDBdetailsFailure = false;
                writetrace("Error in WriteDBdetails " + ex.ToString(), sApploc);
            }
            return isWriteDBdetailsFailure;
        }
        public void backupdatabase(string servername, string username, string password, string database)
        {

        }

        /// <summary>
        /// Reports whether a stop was requested by reading only the first line of
        /// sApploc\sch_term.txt; it returns true when that line is exactly "3". A missing file, an
        /// empty file, any other value, a read error, or nrestore being true all give false.
        /// ExecuteShellforSQLExchange calls it once per second while the helper runs.
        /// </summary>
        public bool Checkforcancel()
        {
            string hstate = "";
            try
            {
                if (nrestore)
                {
                    return false;
                }

                if (System.IO.File.Exists(sApploc + "\\sch_term.txt"))
                {
                    using (System.IO.StreamReader objstreamreader = new System.IO.StreamReader(sApploc + "\\sch_term.txt"))
                    {
                        // A missing first line leaves hstate null, which does not equal "3".
                        hstate = objstreamreader.ReadLine();
                        objstreamreader.Close();
                    }
                }
                if (hstate == "3")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception ex)
            {

            }
            return false;
        }
        /// <summary>
        /// Reads back the values WriteDBdetails saved for one database from
        /// backuppath\server-folder\database\Sqldb.ini into the ref arguments. Absent keys or an
        /// absent file give empty strings. The backup type comes from the [Backup] section, not the
        /// per-database section. If an exception occurs, the ref arguments keep whatever the caller
        /// passed in.
        /// </summary>
        public void getdbstatus(string servername, string databasename, string backuppath, ref string recoverymodel, ref string fullbkptime, ref string diffbkptime, ref string logbkptime, ref string backuptype)
        {
            try
            {
                string inifilename = "";
                // Same folder naming as the backup methods: a backslash in the server name becomes
                // a space.
                if (servername.Contains("\\"))
                {
                    string destinationlocalpath = servername.Replace("\\", " ");
                    inifilename = backuppath + "\\" + destinationlocalpath + "\\" + databasename + "\\Sqldb.ini";

                }
                else
                {
                    inifilename = backuppath + "\\" + servername + "\\" + databasename + "\\Sqldb.ini";
                }
                StringBuilder sbackupType1 = new StringBuilder(1020);
                StringBuilder sRecoveryModel = new StringBuilder(1020);
                StringBuilder sfullbkptime = new StringBuilder(1020);
                StringBuilder sdiffbkptime = new StringBuilder(1020);
                StringBuilder slogbkptime = new StringBuilder(1020);
                // The section name keeps the raw server name, matching what WriteDBdetails wrote.
                GetPrivateProfileString(servername + "->" + databasename, "Recovery Model", "", sRecoveryModel, 1020, inifilename);
                GetPrivateProfileString(servername + "->" + databasename, "Full Backup Time", "", sfullbkptime, 1020, inifilename);
                GetPrivateProfileString(servername + "->" + databasename, "Diff Backup Time", "", sdiffbkptime, 1020, inifilename);
                GetPrivateProfileString(servername + "->" + databasename, "Log Backup Time", "", slogbkptime, 1020, inifilename);
                GetPrivateProfileString("Backup", "BackupType", "", sbackupType1, 1020, inifilename);
                recoverymodel = sRecoveryModel.ToString();
                fullbkptime = sfullbkptime.ToString();
                diffbkptime = sdiffbkptime.ToString();
                logbkptime = slogbkptime.ToString();
                backuptype = sbackupType1.ToString();
            }
            catch (System.Exception ex)
            {
                writetrace("Error in getdbstaus " + ex.ToString(), sApploc);
            }


        }

        /// <summary>
        /// True for master, model, msdb and tempdb in any letter case. checkstatus uses it to send
        /// these databases straight to a full backup.
        /// </summary>
        public bool checksystemdb(string database)
        {
            if ((database.ToLower() == "master") || (database.ToLower() == "model") || (database.ToLower() == "msdb") || (database.ToLower() == "tempdb"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Checks that the .linc archive holds the expected number of incremental logs. It counts
        /// entries whose names end in ".log" (any case) and returns true when that count equals
        /// count - 1. Example: with Count 4, logs _1 to _3 should be present, so exactly three .log
        /// entries give true and two or four give false. A missing or unreadable archive is traced
        /// and gives false.
        /// </summary>
        public bool checkincrementalfile(int count, string zipfilepath)
        {

            int incrementalfilecount = 0;
            writetrace("unzipping the folder for chcking incremental file count" + count.ToString(), sApploc);

            try
            {
                // One short pause if the archive is not visible yet. If it is still missing,
                // ZipFile.Read throws and the outer catch returns false.
                if (!System.IO.File.Exists(zipfilepath))
                {
                    System.Threading.Thread.Sleep(100);
                }

                using (global::Ionic.Zip.ZipFile zip = ZipFile.Read(zipfilepath))
                {
                    writetrace("unzipping the folder for chcking incremental file " + zipfilepath, sApploc);

                    foreach (ZipEntry e in zip)
                    {
                        try
                        {
                            // The test ignores case, so a name like [Sales]_1.LOG also counts. A
                            // failure on one entry is traced and the count continues.
                            if (e.FileName.ToString().ToLower().EndsWith(".log"))
                            {
                                writetrace("unzipping the folder for chcking incremental file filename " + e.FileName, sApploc);
                                incrementalfilecount = incrementalfilecount + 1;
                            }
                        } 
                        catch(System.Exception exx)
                         {
                             writetrace("error in checkincrementalfile in reading" + exx.ToString(), sApploc);
                             
                         }
                        
                    }
                    // One less than Count because the full backup that created the set folder set
                    // Count to 1 without adding a log. Each incremental backup then adds one log
                    // and one to Count.
                    int tempcount = count - 1;
                    if (incrementalfilecount == tempcount)
                    {
                        writetrace("checkincrementalfile in reading returned true ", sApploc);

                        return true;
                    }
                    else
                    {
                        writetrace("checkincrementalfile in reading returned false ", sApploc);

                        return false;
                    }
                      
                    
                   
                }
            }

            catch (System.Exception ex)
            {
                writetrace("error in checkincrementalfile" + ex.ToString(), sApploc);

               
            }

            return false;
        }

        /// <summary>
        /// Chooses the next backup kind for one database and returns "FULLBACKUP" or
        /// "INCREMENTALDIFF". It falls back to a full backup on the first unmet condition: a system
        /// database, a LastBkp failure marker, a missing Sqlbackup.ini, Sqldb.ini, [database].dmp
        /// or database.linc, a BackupStatus failure, a Count of 15 or more, an empty full-backup
        /// time, any difference between server and saved values, a changed schedule type, or a
        /// short log chain. recoverymodel receives the server's recovery model when the checks get
        /// that far. Any exception also yields a full backup.
        /// </summary>
        public string checkstatus(string servername, string databasename, string backuppath, string bkptype, ref string recoverymodel)
        {

            StringBuilder recoverymodel1 = new StringBuilder(1020);
            string tmprecoverymodel;
            string fullbkptime;
            string diffbkptime;
            string logbkptime;
            string backuptype;


            StringBuilder serfullbkptime = new StringBuilder(1020);
            StringBuilder serdiffbkptime = new StringBuilder(1020);
            StringBuilder serlogbkptime = new StringBuilder(1020);
            StringBuilder sbackupType = new StringBuilder(1020);
            StringBuilder sbackupStatus = new StringBuilder(1020);

            tmprecoverymodel = "";
            fullbkptime = "";
            diffbkptime = "";
            logbkptime = "";
            backuptype = "";
            string sPhysicalpath="";
            string sCommand = "";
            string sverstring = "";
            try
            {


                // sPhysicalpath is the per-server folder name, with backslashes replaced by spaces
                // exactly as the backup methods create it.
                sPhysicalpath = servername;
                if (servername.Contains("\\"))
                {
                    sPhysicalpath = servername.Replace("\\", " ");

                }

                // System databases are never given an incremental or differential run.
                if (checksystemdb(databasename))
                {
                    sCommand = "FULLBACKUP";
                    return sCommand;
                }

                // LastBkp=Failure is written by the backup methods when a run fails. Seeing it
                // forces a full backup and clears the marker first, so the marker triggers one
                // full backup and is set again only if a later backup fails.
                GetPrivateProfileString(servername + "->" + databasename, "LastBkp", "", sbackupStatus, 1020, backuppath + "\\Sqlbackup.ini");
                string sstatus = sbackupStatus.ToString();

                if (sstatus.ToLower() == "failure")
                {
                    WritePrivateProfileString(servername + "->" + databasename, "LastBkp", "", backuppath + "\\Sqlbackup.ini");
                    writetrace("Resetting LastBkp to empty for " + databasename, sApploc);
                    sCommand = "FULLBACKUP";
                    return sCommand;
                }

                // Without Sqlbackup.ini there are no server-side times to compare against.
                if (!System.IO.File.Exists(backuppath + "\\Sqlbackup.ini"))
                {
                    sCommand = "FULLBACKUP";
                    return sCommand;
                }

                string sfile = backuppath + "\\" + sPhysicalpath + "\\" + databasename + "\\Sqldb.ini";

                // The three existence checks confirm a complete earlier set in the database
                // folder: its Sqldb.ini, the base [database].dmp and the database.linc archive.
                // After them, sfile names the .linc path, which the incremental log check opens
                // later.
                if (!System.IO.File.Exists(sfile))
                {
                    writetrace("Sqldb.ini doest not exists " + sfile, sApploc);
                     sCommand = "FULLBACKUP";
                     return sCommand;
                }

                sfile = backuppath + "\\" + sPhysicalpath + "\\" + databasename + "\\[" + databasename + "].dmp";
                if (!System.IO.File.Exists(sfile))
                {
                    writetrace("dmpfilefile doest not exists " + sfile, sApploc);
                    sCommand = "FULLBACKUP";
                    return sCommand;
                }

                sfile = backuppath + "\\" + sPhysicalpath + "\\" + databasename + "\\" + databasename + ".linc";
                if (!System.IO.File.Exists(sfile))
                {
                    writetrace("lincpath path doest not exists  " + sfile, sApploc);
                    sCommand = "FULLBACKUP";
                    return sCommand;
                }

                // Count is kept as text. An empty value skips the numeric threshold test below and
                // leaves cnt at 0.
                GetPrivateProfileString("Backup", "Count", "", sbackupType, 1020, backuppath + "\\" + sPhysicalpath + "\\" + databasename + "\\Sqldb.ini");
                sverstring = sbackupType.ToString();

                // BackupStatus is read from the per-database section of the set's Sqldb.ini; a
                // value of "failure" in any case forces a full backup.
                GetPrivateProfileString(servername + "->" + databasename, "BackupStatus", "", sbackupStatus, 1020, backuppath + "\\" + sPhysicalpath + "\\" + databasename + "\\Sqldb.ini");
                string lastbkpstatus = sbackupStatus.ToString();


                if (lastbkpstatus.ToLower() == "failure")
                {
                    writetrace("Last backup failure from sqldb.ini,returning  FULLBACKUP ", sApploc);
                    sCommand = "FULLBACKUP";
                    return sCommand;
                }

                // Any Count of 15 or more forces a full backup, and SQLDBbackup then empties the
                // set folder so Count restarts at 1. Example: a full backup sets Count to 1 and
                // fourteen follow-up backups raise it to 15, so the next run is a full one. A
                // non-numeric Count is caught and ignored, leaving cnt at 0.
                if (sverstring == "15")
                {
                    sCommand = "FULLBACKUP";
                    return sCommand;
                }
                // cnt stays 0 unless Count parses, which also keeps the incremental log check
                // below from running.
                int cnt = 0;
                if (sverstring.Length > 0)
                {
                    try
                    {
                        cnt = Convert.ToInt32(sverstring);

                        if (cnt >= 15)
                        {
                            sCommand = "FULLBACKUP";
                            return sCommand;
                        }
                    }
                    catch (System.Exception ex)
                    {
                    }

                }

                // The server-side values were written to Sqlbackup.ini by GetDBdetails at the
                // start of SQLDBbackup. The saved values come from the set's Sqldb.ini through
                // getdbstatus on the next lines.
                GetPrivateProfileString(servername + "->" + databasename, "Recovery Model", "", recoverymodel1, 1020, backuppath + "\\Sqlbackup.ini");
                recoverymodel = recoverymodel1.ToString();

                GetPrivateProfileString(servername + "->" + databasename, "Full Backup Time", "", serfullbkptime, 1020, backuppath + "\\Sqlbackup.ini");
                GetPrivateProfileString(servername + "->" + databasename, "Diff Backup Time", "", serdiffbkptime, 1020, backuppath + "\\Sqlbackup.ini");
                GetPrivateProfileString(servername + "->" + databasename, "Log Backup Time", "", serlogbkptime, 1020, backuppath + "\\Sqlbackup.ini");
                // Fills the tmp and plain locals with the values saved at this tool's last backup;
                // they are compared with the server-side StringBuilders below.
                getdbstatus(servername, databasename, backuppath, ref tmprecoverymodel, ref fullbkptime, ref diffbkptime, ref logbkptime, ref backuptype);

                writetrace("Recovery model for database  " + recoverymodel1.ToString(), sApploc);

                // A full-backup time shorter than three characters, normally an empty string,
                // means no full backup is known on that side.
                if (serfullbkptime.ToString().Length < 3)
                {
                    sCommand = "FULLBACKUP";
                    return sCommand;
                }
                if (fullbkptime.ToString().Length < 3)
                {
                    sCommand = "FULLBACKUP";
                    return sCommand;
                }
                writetrace("serfullbkptime  " + serfullbkptime.ToString(), sApploc);
                writetrace("tmpfullbkptime  " + fullbkptime.ToString(), sApploc);

                writetrace("serdiffbkptime  " + serdiffbkptime.ToString(), sApploc);
                writetrace("tmpdiffbkptime  " + diffbkptime.ToString(), sApploc);

                writetrace("serlogbkptime  " + serlogbkptime.ToString(), sApploc);
                writetrace("tmplogbkptime  " + logbkptime.ToString(), sApploc);

                // All four pairs must match exactly as strings. A backup recorded on the server
                // after WriteDBdetails last ran changes a server-side time and so forces a full
                // backup. Both writers format times with DateTime.ToString(), so the comparison is
                // textual.
                if ((recoverymodel1.ToString() == tmprecoverymodel) && (serfullbkptime.ToString() == fullbkptime) && (serdiffbkptime.ToString() == diffbkptime) && (serlogbkptime.ToString() == logbkptime))
                {
                    // Switching schedule types since the last recorded backup, e.g. from "diff" to
                    // "inc", forces a full backup.
                    if (backuptype.ToLower() == bkptype.ToLower())
                    {
                        writetrace("Selected inc/diff backup for database " + databasename, sApploc);
                    }
                    else
                    {
                        writetrace("Previous backuptype  for database " + databasename + " " + backuptype.ToString().ToLower(), sApploc);
                        writetrace("Present backuptype  for database " + databasename + " " + bkptype.ToString().ToLower(), sApploc);
                        writetrace("Selected Full backup for database " + databasename, sApploc);
                        sCommand = "FULLBACKUP";
                        return sCommand;
                    }

                    // For incremental runs with a Count of 2 or more, the archive must already
                    // hold Count - 1 logs. checkincrementalfile verifies this against the .linc
                    // path held in sfile.
                    if (bkptype.ToLower() == "inc")
                    {
                        if (cnt >= 2)
                        {
                            bool bsfile = checkincrementalfile(cnt, sfile);
                            if (!bsfile)
                            {
                                writetrace("checkincrementalfile " + databasename + " returned false, so selecting the FULLBACKUP", sApploc);
                                sCommand = "FULLBACKUP";
                                return sCommand;


                            }
                        }
                    }


                    // In simple recovery an "inc" schedule becomes a full backup, while "diff"
                    // proceeds. INCREMENTALDIFF only means "not full"; SQLDBbackup then picks the
                    // differential or incremental method from the schedule type.
                    if (recoverymodel1.ToString().ToLower() == "simple")
                    {
                        if (bkptype.ToLower() == "inc")
                        {
                            writetrace("Recovery modele for the database " + databasename + " is simple, incremental backup is not supported, performing the full backup", sApploc);
                            sCommand = "FULLBACKUP";
                        }
                        else
                        {
                            writetrace("Recovery modele for the database " + databasename + " is simple, Differential backup is supported, performing the differential backup", sApploc);
                            sCommand = "INCREMENTALDIFF";
                        }
                        return sCommand;
                    }
                    else
                    {
                        sCommand = "INCREMENTALDIFF";
                        return sCommand;
                    }
                }
                else
                {
                    // Any mismatch ends here. A recovery-model change is traced separately before
                    // the full backup is chosen.
                    if (recoverymodel1.ToString() != tmprecoverymodel)
                    {
                        writetrace("Recovery model is different selecting the Fullbackup" + databasename, sApploc);
                        writetrace("Recovery model serrecoverymodel::" + recoverymodel1, sApploc);
                        writetrace("Recovery model tmpservermodel::" + tmprecoverymodel, sApploc);
                    }
                    writetrace("Selected Full backup for database " + databasename, sApploc);
                    sCommand = "FULLBACKUP";
                    return sCommand;
                }



            }
            catch (System.Exception ex)
            {
                writetrace("Error in checkstatus", sApploc);
            }
            // Reached only after an exception was caught.
            return "FULLBACKUP";
        }
        /// <summary>
        /// Starts the helper without a window and polls once per second until it exits, calling
        /// Checkforcancel on each pass. On a cancel request it sets nchkcancel and kills the
        /// process. The call blocks for the whole run. Exceptions such as a missing executable are
        /// traced and swallowed, so callers detect failure from the files the helper should have
        /// produced.
        /// </summary>
        public void ExecuteShellforSQLExchange(string executablepath, string cmdlineargs)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo(executablepath, cmdlineargs);
                info.UseShellExecute = false;
                info.ErrorDialog = false;
                info.CreateNoWindow = true;
                // Standard output is redirected and read asynchronously by BeginOutputReadLine,
                // which keeps the pipe drained while the child runs. No handler is attached, so
                // the lines are discarded.
                info.RedirectStandardOutput = true;

                Process myprocess = Process.Start(info);
                myprocess.BeginOutputReadLine();
                writetrace("command line from shell execute ::" + cmdlineargs, sApploc);
                do
                {
                    // The one-second sleep sets how quickly a cancel request is noticed.
                    Thread.Sleep(1000);
                    if (Checkforcancel())
                    {
                        try
                        {
                            writetrace("Cancelled by user true", sApploc);
                            nchkcancel = true;
                            // A Kill failure, for instance because the process has just exited, is
                            // ignored. The loop ends only when HasExited becomes true.
                            myprocess.Kill();
                        }
                        catch (System.Exception ex)
                        { }
                    }
                } while (!myprocess.HasExited);

            }
            catch (System.Exception ex)
            {
                writetrace("Error in ExecuteShellforSQLExchange", sApploc);
            }
        }
        /// <summary>
        /// Same launch as ExecuteShellforSQLExchange but without cancellation checks, so each
        /// restore step runs until the helper exits on its own.
        /// </summary>
        public void ExecuteShellforSQLExchangerestore(string executablepath, string cmdlineargs)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo(executablepath, cmdlineargs);
                info.UseShellExecute = false;
                info.ErrorDialog = false;
                info.CreateNoWindow = true;
                info.RedirectStandardOutput = true;

                Process myprocess = Process.Start(info);
                myprocess.BeginOutputReadLine();

                writetrace("command line from shell execute ::" + cmdlineargs, sApploc);
                do
                {

                    Thread.Sleep(1000);

                } while (!myprocess.HasExited);



            }
            catch (System.Exception ex)
            {
                writetrace("Error in ExecuteShellforSQLExchangerestore", sApploc);
            }
        }
        /// <summary>
        /// Reads every line of file_dblist into a list, and returns at once when the file does not
        /// exist.
        /// </summary>
        public void SQLBackup(string servername, string username, string password, string file_dblist, string backuppath)
        {
            try
            {
                List<string> richTextBox1 = new List<string>();
                if (System.IO.File.Exists(file_dblist))
                {
                    string line = "";
                    System.IO.StreamReader objstreamwriter = new System.IO.StreamReader(file_dblist);
                    if (objstreamwriter != null)
                    {
                        while ((line = objstreamwriter.ReadLine()) != null)
                        {
                            richTextBox1.Add(line);
                        }
                        objstreamwriter.Close();
                    }
                }
                else
                {
                    return;
                }
                for (int i = 0; i < richTextBox1.Count; i++)
                {

                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in SQLBackup", sApploc);

            }
        }
        /// <summary>
        /// Extracts from the archive at source_directory only the entries whose name equals
        /// filename, ignoring case, overwriting files in restorefolder. It appends "#" plus each
        /// extracted name to filelist. checkforrestorediff uses it to pull Sqldb.ini out of a .linc
        /// archive.
        /// </summary>
        public void unzipfileini(string source_directory, string restorefolder, string filename, ref string filelist)
        {
            try
            {
                writetrace("unzipfileini source_directory" + source_directory, sApploc);
                writetrace("unzipfileini restorefolder" + restorefolder, sApploc);
                writetrace("unzipfileini filename" + filename, sApploc);
                using (global::Ionic.Zip.ZipFile zip = ZipFile.Read(source_directory))
                {
                    foreach (ZipEntry e in zip)
                    {
                        writetrace("unzipfileini e.FileName" + e.FileName, sApploc);
                        if (e.FileName.ToLower() == filename.ToLower())
                        {
                           
                            try
                            {
                                // An entry whose resolved path falls outside restorefolder, e.g. a
                                // name beginning with "..\", is skipped and traced.
                                if (!IsEntryInsideFolder(restorefolder, e.FileName))
                                {
                                    writetrace("skipping entry outside restore folder " + e.FileName, sApploc);
                                    continue;
                                }
                                e.Extract(restorefolder, ExtractExistingFileAction.OverwriteSilently);
                                // Names are appended as stored in the archive, so Deleteunzipfiles
                                // can rebuild each path under the same folder.
                                filelist += "#" + e.FileName;
                            }
                            catch (System.Exception ex)
                            { }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in unzipfileini", sApploc);
            }
        }
        /// <summary>
        /// Extracts every entry of the archive into restorefolder, overwriting existing files, and
        /// appends "#name" for each extracted entry to filelist. Example: starting from an empty
        /// filelist, two entries give "#[Sales]_1.dmp#Sqldb.ini". A failing entry is skipped
        /// silently; a failure to open the archive is traced.
        /// </summary>
        public void unzipfile(string source_directory, string restorefolder, ref string filelist)
        {
            try
            {
				using (global::Ionic.Zip.ZipFile zip = ZipFile.Read(source_directory))
                {
                    writetrace("unzipping the folder " + source_directory, sApploc);
                    foreach (ZipEntry e in zip)
                    {
                        try
                        {
                            // The same containment test as unzipfileini is applied to every entry
                            // before extraction.
                            if (!IsEntryInsideFolder(restorefolder, e.FileName))
                            {
                                writetrace("skipping entry outside restore folder " + e.FileName, sApploc);
                                continue;
                            }
                            writetrace("unzipping the file " + e.FileName, sApploc);
                            e.Extract(restorefolder, ExtractExistingFileAction.OverwriteSilently);
                            filelist += "#" + e.FileName;

                        }
                        catch (System.Exception ex)
                        { }
                    }
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in unzipfile", sApploc);
            }
        }

        /// <summary>
        /// Extracts the first entry named exactly zipfilename + ".log" (case-sensitive) and stops.
        /// Restoredatabase uses it to pull one log of the chain at a time; e.g. "[Sales]_2"
        /// extracts "[Sales]_2.log". If no entry matches, nothing is extracted and nothing is
        /// traced.
        /// </summary>
        public void unzipfile_specific(string source_directory, string restorefolder, string zipfilename)
        {
            try
            {
                using (global::Ionic.Zip.ZipFile zip = ZipFile.Read(source_directory))
                {
                    writetrace("unzipping the folder " + source_directory, sApploc);
                    foreach (ZipEntry e in zip)
                    {
                        try
                        {
                            if (e.FileName == zipfilename + ".log")
                            {
                                if (!IsEntryInsideFolder(restorefolder, e.FileName))
                                {
                                    writetrace("skipping entry outside restore folder " + e.FileName, sApploc);
                                    // A matching entry that resolves outside the folder ends the
                                    // search, because only one entry can have this name.
                                    break;
                                }
                                writetrace("unzipping the file " + e.FileName, sApploc);
                                e.Extract(restorefolder, ExtractExistingFileAction.OverwriteSilently);
                                break;
                            }

                        }
                        catch (System.Exception ex)
                        {
                            writetrace("error in unzipping unzipfile_specific" + ex.ToString(), sApploc);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in unzipfile_specific", sApploc);
            }
        }

        /// <summary>
        /// Resolves the entry name against the folder and requires the result to start with the
        /// folder's full path plus a trailing separator, compared ignoring case. The added
        /// separator stops a sibling folder with a longer name from passing. Example: for folder
        /// C:\r, entry "..\rx\a.log" resolves to C:\rx\a.log, which does not start with C:\r\, so
        /// it is rejected. An empty folder means the current directory.
        /// </summary>
        private static bool IsEntryInsideFolder(string folder, string entryName)
        {
            // TrimEnd removes any trailing slashes before exactly one separator is appended, so
            // "C:\r\" and "C:\r" give the same base.
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(Path.Combine(basePath, entryName));
            return target.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        public void restoretoorginallocation1(string sServerName, string sUsername, string sPassword, string sDatabase, string sDestPath, string mdfpath, string ldfpath, bool bDiffloc)
        {

        }

        /// <summary>
        /// Runs one differential-chain restore step into a database under a new name and file
        /// locations. It writes operation code 12 and the restore parameters to IBCOMMON\SQLcmd.txt
        /// and runs the helper with that file's quoted path as its only argument. With
        /// recovery_option "No Recovery" the file-number line is empty; any other value passes
        /// fileneumber and the word "Recovery". Restoredatabase calls it with newdbname already
        /// bracketed.
        /// </summary>
        public void restorediffdmpdiff(string sServerName, string sUsername, string sPassword, string sDatabase, string sDestPath, string mdfpath, string ldfpath, string fileneumber, string newdbname, string recovery_option, bool bDiffloc)
        {
            try
            {

                // sfullpath is the IBCOMMON folder under sApploc. The four file names below are
                // written into the command file next to it, and Restoredatabase looks for
                // SQLErrorAttachFile.txt in that same folder to detect a failed step.
                string sfullpath = sApploc + @"\IBCOMMON";
                string OutputFile = @"SQLOutputLog.txt";
                string SqlStatus = @"SQLAttachStatus.txt";
                string errorfile = @"SQLErrorAttachFile.txt";
                string SqlTrace = @"SQLAttachTraceFile.txt";

                // The helper executable is expected in the same folder as this assembly.
                string expath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ib_sqlbackup.exe";
                string sCmdLine = "";

                writetrace("Restore database with  differential to different location::", sApploc);
                if (recovery_option == "No Recovery")
                {
                    string operationCode = "12";
                    // sCmdLine is only traced. It mirrors the command file with asterisks in place
                    // of the password and with trailing separators added to the paths; the helper
                    // receives the command file instead.
                    sCmdLine = "\"" + operationCode + "\"" + " " + "\"" + sServerName + "\"" + " " + "\"" + "[" + sDatabase + "]" + "\"" + " " + "\"" + sUsername + "\"" + " " + "\"" + "*******" + "\"" + " " + "\"" + sDestPath + "\\" + "\"" + " " + "\"" + sfullpath + "\"" + " " + "\"" + OutputFile + "\"" + " " + "\"" + errorfile + "\"" + " " + "\"" + SqlStatus + "\"" + " " + "\"" + SqlTrace + "\"" + " " + "\"" + newdbname + "\"" + " " + "\"" + mdfpath + "\\" + "\"" + " " + "\"" + ldfpath + "\\" + "\"" + " " + "\"" + "\"" + " " + "\"" + "No Recovery" + "\"";

                    // An old command file is removed first. If that delete throws, the
                    // StreamWriter below still truncates and rewrites the file.
                    if (System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLcmd.txt"))
                    {
                        try
                        {
                            System.IO.File.Delete(sApploc + "\\IBCOMMON\\SQLcmd.txt");
                        }
                        catch (System.Exception ex)
                        { }
                    }

                    // Every command file in this class has 18 lines in this order: operation code,
                    // server, bracketed database, user, password, destination folder, IBCOMMON
                    // folder, four file names (output, error, status, trace by content), new
                    // database name, data-file folder, log-file folder, file number, recovery
                    // option, "No Debug" and a final blank line.
                    System.IO.StreamWriter myobst = new System.IO.StreamWriter(sApploc + "\\IBCOMMON\\SQLcmd.txt");

                    if (myobst == null)
                        return;
                    writetrace("Entered restore restorediffdmpdiff", sApploc);
                    myobst.WriteLine(operationCode);
                    myobst.WriteLine(sServerName);
                    myobst.WriteLine("[" + sDatabase + "]");
                    myobst.WriteLine(sUsername);
                    myobst.WriteLine(sPassword);
                    myobst.WriteLine(sDestPath);
                    myobst.WriteLine(sfullpath);
                    myobst.WriteLine(OutputFile);
                    myobst.WriteLine(errorfile);
                    myobst.WriteLine(SqlStatus);
                    myobst.WriteLine(SqlTrace);
                    myobst.WriteLine(newdbname);
                    myobst.WriteLine(mdfpath);
                    myobst.WriteLine(ldfpath);
                    myobst.WriteLine("");
                    myobst.WriteLine("No Recovery");
                    myobst.WriteLine("No Debug");
                    myobst.WriteLine("");
                    myobst.Close();

                    // The helper's only argument is the command file path in quotes, so a path
                    // with spaces stays one argument.
                    string commands = "\"" + sApploc + "\\IBCOMMON\\SQLcmd.txt" + "\"";
                    writetrace("Entered restore diff dmp" + sCmdLine, sApploc);
                    writetrace("Restoredatabase commands  ::" + commands, sApploc);
                    // Blocks until the helper exits; cancellation is not checked for restore
                    // steps.
                    ExecuteShellforSQLExchangerestore(expath, commands);
                }
                else
                {
                    string operationCode = "12";
                    // Only traced; the command file written below is what the helper receives.
                    sCmdLine = "\"" + operationCode + "\"" + " " + "\"" + sServerName + "\"" + " " + "\"" + "[" + sDatabase + "]" + "\"" + " " + "\"" + sUsername + "\"" + " " + "\"" + "*******" + "\"" + " " + "\"" + sDestPath + "\\" + "\"" + " " + "\"" + sfullpath + "\"" + " " + "\"" + OutputFile + "\"" + " " + "\"" + errorfile + "\"" + " " + "\"" + SqlStatus + "\"" + " " + "\"" + SqlTrace + "\"" + " " + "\"" + newdbname + "\"" + " " + "\"" + mdfpath + "\\" + "\"" + " " + "\"" + ldfpath + "\\" + "\"" + " " + "\"" + fileneumber + "\"" + " " + "\"" + "Recovery" + "\"";

                    if (System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLcmd.txt"))
                    {
                        try
                        {
                            System.IO.File.Delete(sApploc + "\\IBCOMMON\\SQLcmd.txt");
                        }
                        catch (System.Exception ex)
                        { }
                    }

                    System.IO.StreamWriter myobst = new System.IO.StreamWriter(sApploc + "\\IBCOMMON\\SQLcmd.txt");

                    if (myobst == null)
                        return;
                    writetrace("Entered restorediffdmps", sApploc);
                    myobst.WriteLine(operationCode);
                    myobst.WriteLine(sServerName);
                    myobst.WriteLine("[" + sDatabase + "]");
                    myobst.WriteLine(sUsername);
                    myobst.WriteLine(sPassword);
                    myobst.WriteLine(sDestPath);
                    myobst.WriteLine(sfullpath);
                    myobst.WriteLine(OutputFile);
                    myobst.WriteLine(errorfile);
                    myobst.WriteLine(SqlStatus);
                    myobst.WriteLine(SqlTrace);
                    myobst.WriteLine(newdbname);
                    myobst.WriteLine(mdfpath);
                    myobst.WriteLine(ldfpath);
                    myobst.WriteLine(fileneumber);
                    myobst.WriteLine("Recovery");
                    myobst.WriteLine("No Debug");
                    myobst.WriteLine("");
                    myobst.Close();


                    string commands = "\"" + sApploc + "\\IBCOMMON\\SQLcmd.txt" + "\"";
                    writetrace("Restoredatabase commands  ::" + sCmdLine, sApploc);
                    writetrace("Restoredatabase commands  ::" + commands, sApploc);
                    ExecuteShellforSQLExchangerestore(expath, commands);
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in restorediffdmpdiff", sApploc);
            }
        }

        /// <summary>
        /// Same steps as restorediffdmpdiff with operation code 9; Restoredatabase calls it when
        /// bDiffloc is false. Restoredatabase passes newdb here without brackets, and mdfpath and
        /// ldfpath are written as given. The helper is again run through the restore variant
        /// without cancellation checks.
        /// </summary>
        public void restorediffdmpsame(string sServerName, string sUsername, string sPassword, string sDatabase, string sDestPath, string mdfpath, string ldfpath, string fileneumber, string newdbname, string recovery_option, bool bDiffloc)
        {
            try
            {

                writetrace("Restore database with  differential to original location::", sApploc);

                string sfullpath = sApploc + @"\IBCOMMON";
                string OutputFile = @"SQLOutputLog.txt";
                string SqlStatus = @"SQLAttachStatus.txt";
                string errorfile = @"SQLErrorAttachFile.txt";
                string SqlTrace = @"SQLAttachTraceFile.txt";

                string expath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ib_sqlbackup.exe";
                string sCmdLine = "";

                if (recovery_option == "No Recovery")
                {
                    // The No Recovery branch leaves the file-number line empty, as in
                    // restorediffdmpdiff.
                    string operationCode = "9";
                    sCmdLine = "\"" + operationCode + "\"" + " " + "\"" + sServerName + "\"" + " " + "\"" + "[" + sDatabase + "]" + "\"" + " " + "\"" + sUsername + "\"" + " " + "\"" + "******" + "\"" + " " + "\"" + sDestPath + "\\" + "\"" + " " + "\"" + sfullpath + "\"" + " " + "\"" + OutputFile + "\"" + " " + "\"" + errorfile + "\"" + " " + "\"" + SqlStatus + "\"" + " " + "\"" + SqlTrace + "\"" + " " + "\"" + newdbname + "\"" + " " + "\"" + mdfpath + "\"" + " " + "\"" + ldfpath + "\"" + " " + "\"" + "\"" + " " + "\"" + "No Recovery" + "\"";

                    if (System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLcmd.txt"))
                    {
                        try
                        {
                            System.IO.File.Delete(sApploc + "\\IBCOMMON\\SQLcmd.txt");
                        }
                        catch (System.Exception ex)
                        { }
                    }

                    System.IO.StreamWriter myobst = new System.IO.StreamWriter(sApploc + "\\IBCOMMON\\SQLcmd.txt");

                    if (myobst == null)
                        return;
                    writetrace("Entered restorediffdmpsmae", sApploc);
                    myobst.WriteLine(operationCode);
                    myobst.WriteLine(sServerName);
                    myobst.WriteLine("[" + sDatabase + "]");
                    myobst.WriteLine(sUsername);
                    myobst.WriteLine(sPassword);
                    myobst.WriteLine(sDestPath);
                    myobst.WriteLine(sfullpath);
                    myobst.WriteLine(OutputFile);
                    myobst.WriteLine(errorfile);
                    myobst.WriteLine(SqlStatus);
                    myobst.WriteLine(SqlTrace);
                    myobst.WriteLine(newdbname);
                    myobst.WriteLine(mdfpath);
                    myobst.WriteLine(ldfpath);
                    myobst.WriteLine("");
                    myobst.WriteLine("No Recovery");
                    myobst.WriteLine("No Debug");
                    myobst.WriteLine("");
                    myobst.Close();

                    string commands = "\"" + sApploc + "\\IBCOMMON\\SQLcmd.txt" + "\"";
                    writetrace("Restoredatabase commands  ::" + sCmdLine, sApploc);
                    writetrace("Restoredatabase commands  ::" + commands, sApploc);
                    ExecuteShellforSQLExchangerestore(expath, commands);
                }
                else
                {
                    string operationCode = "9";
                    // Only traced, with asterisks in place of the password; the file below carries
                    // fileneumber and "Recovery".
                    sCmdLine = "\"" + operationCode + "\"" + " " + "\"" + sServerName + "\"" + " " + "\"" + "[" + sDatabase + "]" + "\"" + " " + "\"" + sUsername + "\"" + " " + "\"" + "*********" + "\"" + " " + "\"" + sDestPath + "\\" + "\"" + " " + "\"" + sfullpath + "\"" + " " + "\"" + OutputFile + "\"" + " " + "\"" + errorfile + "\"" + " " + "\"" + SqlStatus + "\"" + " " + "\"" + SqlTrace + "\"" + " " + "\"" + newdbname + "\"" + " " + "\"" + mdfpath + "\"" + " " + "\"" + ldfpath + "\"" + " " + "\"" + fileneumber + "\"" + " " + "\"" + "Recovery" + "\"";

                    if (System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLcmd.txt"))
                    {
                        try
                        {
                            System.IO.File.Delete(sApploc + "\\IBCOMMON\\SQLcmd.txt");
                        }
                        catch (System.Exception ex)
                        { }
                    }

                    System.IO.StreamWriter myobst = new System.IO.StreamWriter(sApploc + "\\IBCOMMON\\SQLcmd.txt");

                    if (myobst == null)
                        return;
                    myobst.WriteLine(operationCode);
                    myobst.WriteLine(sServerName);
                    myobst.WriteLine("[" + sDatabase + "]");
                    myobst.WriteLine(sUsername);
                    myobst.WriteLine(sPassword);
                    myobst.WriteLine(sDestPath);
                    myobst.WriteLine(sfullpath);
                    myobst.WriteLine(OutputFile);
                    myobst.WriteLine(errorfile);
                    myobst.WriteLine(SqlStatus);
                    myobst.WriteLine(SqlTrace);
                    myobst.WriteLine(newdbname);
                    myobst.WriteLine(mdfpath);
                    myobst.WriteLine(ldfpath);
                    myobst.WriteLine(fileneumber);
                    myobst.WriteLine("Recovery");
                    myobst.WriteLine("No Debug");
                    myobst.WriteLine("");
                    myobst.Close();


                    string commands = "\"" + sApploc + "\\IBCOMMON\\SQLcmd.txt" + "\"";
                    writetrace("Restoredatabase commands  ::" + sCmdLine, sApploc);
                    writetrace("Restoredatabase commands  ::" + commands, sApploc);
                    ExecuteShellforSQLExchangerestore(expath, commands);
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in restorediffdmpsame", sApploc);
            }
        }

        public void restorediffdmp1(string sServerName, string sUsername, string sPassword, string sDatabase, string sDestPath, string mdfpath, string ldfpath, string fileneumber, string recovery_option, bool bDiffloc)
        {

        }

        /// <summary>
        /// Applies one log of the incremental chain for a restore over the original database, using
        /// operation code 15. Restoredatabase calls it once per log with "No Recovery" and the
        /// log's number as filenumber. Unlike the differential methods, both branches write
        /// filenumber into the command file, so the helper always receives the log's number.
        /// </summary>
        public void restorelogdmpsame(string sServerName, string sUsername, string sPassword, string sDatabase, string sDestPath, string mdfpath, string ldfpath, string filenumber, string newdbname, string recovery_option, bool bDiffloc)
        {
            try
            {

                writetrace("Restore database with  differential to original location::", sApploc);

                string sfullpath = sApploc + @"\IBCOMMON";
                string OutputFile = @"SQLOutputLog.txt";
                string SqlStatus = @"SQLAttachStatus.txt";
                string errorfile = @"SQLErrorAttachFile.txt";
                string SqlTrace = @"SQLAttachTraceFile.txt";

                string expath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ib_sqlbackup.exe";
                string sCmdLine = "";

                if (recovery_option == "No Recovery")
                {
                    // Each log step is expected to leave the database ready for the next one;
                    // restorerecovery runs after the last log.
                    string operationCode = "15";
                    sCmdLine = "\"" + operationCode + "\"" + " " + "\"" + sServerName + "\"" + " " + "\"" + "[" + sDatabase + "]" + "\"" + " " + "\"" + sUsername + "\"" + " " + "\"" + "******" + "\"" + " " + "\"" + sDestPath + "\\" + "\"" + " " + "\"" + sfullpath + "\"" + " " + "\"" + OutputFile + "\"" + " " + "\"" + errorfile + "\"" + " " + "\"" + SqlStatus + "\"" + " " + "\"" + SqlTrace + "\"" + " " + "\"" + newdbname + "\"" + " " + "\"" + mdfpath + "\"" + " " + "\"" + ldfpath + "\"" + " " + "\"" + "\"" + " " + "\"" + "No Recovery" + "\"";

                    if (System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLcmd.txt"))
                    {
                        try
                        {
                            System.IO.File.Delete(sApploc + "\\IBCOMMON\\SQLcmd.txt");
                        }
                        catch (System.Exception ex)
                        { }
                    }

                    System.IO.StreamWriter myobst = new System.IO.StreamWriter(sApploc + "\\IBCOMMON\\SQLcmd.txt");

                    if (myobst == null)
                        return;
                    writetrace("Entered restorediffdmpsmae", sApploc);
                    myobst.WriteLine(operationCode);
                    myobst.WriteLine(sServerName);
                    myobst.WriteLine("[" + sDatabase + "]");
                    myobst.WriteLine(sUsername);
                    myobst.WriteLine(sPassword);
                    myobst.WriteLine(sDestPath);
                    myobst.WriteLine(sfullpath);
                    myobst.WriteLine(OutputFile);
                    myobst.WriteLine(errorfile);
                    myobst.WriteLine(SqlStatus);
                    myobst.WriteLine(SqlTrace);
                    myobst.WriteLine(newdbname);
                    myobst.WriteLine(mdfpath);
                    myobst.WriteLine(ldfpath);
                    myobst.WriteLine(filenumber);
                    myobst.WriteLine("No Recovery");
                    myobst.WriteLine("No Debug");
                    myobst.WriteLine("");
                    myobst.Close();


                    string commands = "\"" + sApploc + "\\IBCOMMON\\SQLcmd.txt" + "\"";
                    writetrace("Restoredatabase commands  ::" + sCmdLine, sApploc);
                    writetrace("Restoredatabase commands  ::" + commands, sApploc);
                    ExecuteShellforSQLExchangerestore(expath, commands);
                }
                else
                {
                    string operationCode = "15";
                    // Only traced; the command file below carries filenumber and "Recovery", which
                    // is what the helper receives.
                    sCmdLine = "\"" + operationCode + "\"" + " " + "\"" + sServerName + "\"" + " " + "\"" + "[" + sDatabase + "]" + "\"" + " " + "\"" + sUsername + "\"" + " " + "\"" + "******" + "\"" + " " + "\"" + sDestPath + "\\" + "\"" + " " + "\"" + sfullpath + "\"" + " " + "\"" + OutputFile + "\"" + " " + "\"" + errorfile + "\"" + " " + "\"" + SqlStatus + "\"" + " " + "\"" + SqlTrace + "\"" + " " + "\"" + newdbname + "\"" + " " + "\"" + mdfpath + "\"" + " " + "\"" + ldfpath + "\"" + " " + "\"" + "\"" + " " + "\"" + "No Recovery" + "\"";

                    if (System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLcmd.txt"))
                    {
                        try
                        {
                            System.IO.File.Delete(sApploc + "\\IBCOMMON\\SQLcmd.txt");
                        }
                        catch (System.Exception ex)
                        { }
                    }

                    System.IO.StreamWriter myobst = new System.IO.StreamWriter(sApploc + "\\IBCOMMON\\SQLcmd.txt");

                    if (myobst == null)
                        return;
                    writetrace("Entered restorediffdmpsmae", sApploc);
                    myobst.WriteLine(operationCode);
                    myobst.WriteLine(sServerName);
                    myobst.WriteLine("[" + sDatabase + "]");
                    myobst.WriteLine(sUsername);
                    myobst.WriteLine(sPassword);
                    myobst.WriteLine(sDestPath);
                    myobst.WriteLine(sfullpath);
                    myobst.WriteLine(OutputFile);
                    myobst.WriteLine(errorfile);
                    myobst.WriteLine(SqlStatus);
                    myobst.WriteLine(SqlTrace);
                    myobst.WriteLine(newdbname);
                    myobst.WriteLine(mdfpath);
                    myobst.WriteLine(ldfpath);
                    myobst.WriteLine(filenumber);
                    myobst.WriteLine("Recovery");
                    myobst.WriteLine("No Debug");
                    myobst.WriteLine("");
                    myobst.Close();


                    string commands = "\"" + sApploc + "\\IBCOMMON\\SQLcmd.txt" + "\"";
                    writetrace("Restoredatabase commands  ::" + sCmdLine, sApploc);
                    writetrace("Restoredatabase commands  ::" + commands, sApploc);
                    ExecuteShellforSQLExchangerestore(expath, commands);
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in restorelogdmpsame", sApploc);
            }
        }

        /// <summary>
        /// Counterpart of restorelogdmpsame with operation code 16, for a restore under a new name.
        /// Restoredatabase calls it with "[newdb]" already bracketed. The executable path is
        /// wrapped in quotes before it is handed to ProcessStartInfo, as DoFullBackup also does.
        /// </summary>
        public void restorelogdmpdiff(string sServerName, string sUsername, string sPassword, string sDatabase, string sDestPath, string mdfpath, string ldfpath, string filenumber, string newdbname, string recovery_option, bool bDiffloc)
        {
            try
            {

                writetrace("Restore database with  differential to original location::", sApploc);

                string sfullpath = sApploc + @"\IBCOMMON";
                string OutputFile = @"SQLOutputLog.txt";
                string SqlStatus = @"SQLAttachStatus.txt";
                string errorfile = @"SQLErrorAttachFile.txt";
                string SqlTrace = @"SQLAttachTraceFile.txt";

                string expath = '"' + Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ib_sqlbackup.exe" + '"';
                string sCmdLine = "";

                if (recovery_option == "No Recovery")
                {
                    string operationCode = "16";
                    sCmdLine = "\"" + operationCode + "\"" + " " + "\"" + sServerName + "\"" + " " + "\"" + "[" + sDatabase + "]" + "\"" + " " + "\"" + sUsername + "\"" + " " + "\"" + "******" + "\"" + " " + "\"" + sDestPath + "\\" + "\"" + " " + "\"" + sfullpath + "\"" + " " + "\"" + OutputFile + "\"" + " " + "\"" + errorfile + "\"" + " " + "\"" + SqlStatus + "\"" + " " + "\"" + SqlTrace + "\"" + " " + "\"" + newdbname + "\"" + " " + "\"" + mdfpath + "\"" + " " + "\"" + ldfpath + "\"" + " " + "\"" + "\"" + " " + "\"" + "No Recovery" + "\"";

                    if (System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLcmd.txt"))
                    {
                        try
                        {
                            System.IO.File.Delete(sApploc + "\\IBCOMMON\\SQLcmd.txt");
                        }
                        catch (System.Exception ex)
                        { }
                    }

                    System.IO.StreamWriter myobst = new System.IO.StreamWriter(sApploc + "\\IBCOMMON\\SQLcmd.txt");

                    if (myobst == null)
                        return;
                    writetrace("Entered restorediffdmpsmae", sApploc);
                    myobst.WriteLine(operationCode);
                    myobst.WriteLine(sServerName);
                    myobst.WriteLine("[" + sDatabase + "]");
                    myobst.WriteLine(sUsername);
                    myobst.WriteLine(sPassword);
                    myobst.WriteLine(sDestPath);
                    myobst.WriteLine(sfullpath);
                    myobst.WriteLine(OutputFile);
                    myobst.WriteLine(errorfile);
                    myobst.WriteLine(SqlStatus);
                    myobst.WriteLine(SqlTrace);
                    myobst.WriteLine(newdbname);
                    myobst.WriteLine(mdfpath);
                    myobst.WriteLine(ldfpath);
                    myobst.WriteLine(filenumber);
                    myobst.WriteLine("No Recovery");
                    myobst.WriteLine("No Debug");
                    myobst.WriteLine("");
                    myobst.Close();


                    string commands = "\"" + sApploc + "\\IBCOMMON\\SQLcmd.txt" + "\"";

                    writetrace("Restoredatabase commands  ::" + sCmdLine, sApploc);
                    writetrace("Restoredatabase commands  ::" + commands, sApploc);
                    ExecuteShellforSQLExchangerestore(expath, commands);
                }
                else
                {
                    string operationCode = "16";
                    // Only traced; the command file below, carrying filenumber and "Recovery", is
                    // what the helper receives.
                    sCmdLine = "\"" + operationCode + "\"" + " " + "\"" + sServerName + "\"" + " " + "\"" + "[" + sDatabase + "]" + "\"" + " " + "\"" + sUsername + "\"" + " " + "\"" + "******" + "\"" + " " + "\"" + sDestPath + "\\" + "\"" + " " + "\"" + sfullpath + "\"" + " " + "\"" + OutputFile + "\"" + " " + "\"" + errorfile + "\"" + " " + "\"" + SqlStatus + "\"" + " " + "\"" + SqlTrace + "\"" + " " + "\"" + newdbname + "\"" + " " + "\"" + mdfpath + "\"" + " " + "\"" + ldfpath + "\"" + " " + "\"" + "\"" + " " + "\"" + "Recovery" + "\"";

                    if (System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLcmd.txt"))
                    {
                        try
                        {
                            System.IO.File.Delete(sApploc + "\\IBCOMMON\\SQLcmd.txt");
                        }
                        catch (System.Exception ex)
                        { }
                    }

                    System.IO.StreamWriter myobst = new System.IO.StreamWriter(sApploc + "\\IBCOMMON\\SQLcmd.txt");

                    if (myobst == null)
                        return;
                    writetrace("Entered restorediffdmpsmae", sApploc);
                    myobst.WriteLine(operationCode);
                    myobst.WriteLine(sServerName);
                    myobst.WriteLine("[" + sDatabase + "]");
                    myobst.WriteLine(sUsername);
                    myobst.WriteLine(sPassword);
                    myobst.WriteLine(sDestPath);
                    myobst.WriteLine(sfullpath);
                    myobst.WriteLine(OutputFile);
                    myobst.WriteLine(errorfile);
                    myobst.WriteLine(SqlStatus);
                    myobst.WriteLine(SqlTrace);
                    myobst.WriteLine(newdbname);
                    myobst.WriteLine(mdfpath);
                    myobst.WriteLine(ldfpath);
                    myobst.WriteLine(filenumber);
                    myobst.WriteLine("Recovery");
                    myobst.WriteLine("No Debug");
                    myobst.WriteLine("");
                    myobst.Close();


                    string commands = "\"" + sApploc + "\\IBCOMMON\\SQLcmd.txt" + "\"";
                    writetrace("Restoredatabase commands  ::" + sCmdLine, sApploc);
                    writetrace("Restoredatabase commands  ::" + commands, sApploc);
                    ExecuteShellforSQLExchangerestore(expath, commands);
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in restorelogdmpdiff", sApploc);
            }
        }

        public void restorelogdmp1(string sServerName, string sUsername, string sPassword, string sDatabase, string sDestPath, string mdfpath, string ldfpath, string fileneumber, string recovery_option, bool bDiffloc)
        {

        }

        public void restorefullbackup1(string sServerName, string sUsername, string sPassword, string sDatabase, string sDestPath, string mdfpath, string ldfpath, string fileneumber, string recovery_option, bool bDiffloc)
        {


        }


        /// <summary>
        /// Decides whether a restore needs only the base dump. It returns true unless
        /// backuppath\database\database.linc contains an entry ending in .dmp or .log, in any case.
        /// After a full backup the archive holds only Sqldb.ini, so the answer is true. Once a
        /// differential adds [db]_1.dmp or an incremental adds [db]_1.log, it is false. A missing
        /// archive after one retry also gives true.
        /// </summary>
        public bool checkforfullbkprestore(string backuppath, string database)
        {
            bool boption = true;
            try
            {
                string lincpath = backuppath + "\\" + database + "\\" + database + ".linc";
                writetrace("checking for fullbkprestore extennsion path " + lincpath, sApploc);

                // One one-second retry when the archive is not visible yet; if it is still absent,
                // the default true stands.
                if (!File.Exists(lincpath))
                {
                    writetrace("retrying for lincpath " + lincpath, sApploc);
                    Thread.Sleep(1000);
                }
                if (File.Exists(lincpath))
                {
                    using (global::Ionic.Zip.ZipFile zip = ZipFile.Read(lincpath))
                    {
                        foreach (ZipEntry e in zip)
                        {
                            writetrace("checking for fullbkprestore" + e.FileName, sApploc);
                            // Names of four characters or fewer are skipped, and the last four
                            // characters are taken as the extension. Example: "[Sales]_2.log"
                            // gives ".log".
                            if (e.FileName.Length > 4)
                            {
                                string sext = e.FileName.Substring(e.FileName.Length - 4);
                                writetrace("checking for fullbkprestore extennsion" + sext, sApploc);

                                if (sext.ToLower() == ".dmp")
                                {
                                    writetrace("Incremental dmp present" + sext, sApploc);
                                    boption = false;
                                }
                                if (sext.ToLower() == ".log")
                                {

                                    writetrace("Incremental dmp present" + sext, sApploc);
                                    boption = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in checkforfullbkprestore", sApploc);
            }
            return boption;
        }


        public void restoredmptooriginal(string servername, string username, string password, string database, string destinationpath, string mdfpath, string ldfpath, bool bDiffloc)
        {

        }
        /// <summary>
        /// Deletes a directory tree even when items are read-only or hidden. It walks every
        /// subdirectory with an explicit stack, clears ReadOnly, Hidden and Archive on each
        /// directory and file, deletes the files one by one, and then deletes the whole tree
        /// recursively. Every failure is swallowed, so callers must check whether the path still
        /// exists.
        /// </summary>
        public static void ForceDeleteDirectory(string path)
        {
            try
            {
                var directory = new DirectoryInfo(path);
                var stack = new Stack<DirectoryInfo>();
                stack.Push(directory);

                while (stack.Count > 0)
                {
                    var dir = stack.Pop();
                    // A read-only file or folder makes the delete calls throw, so the attribute is
                    // cleared before deleting; Hidden and Archive are cleared with it.
                    dir.Attributes = dir.Attributes & ~(FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.Archive);
                    foreach (var subDir in dir.GetDirectories())
                        stack.Push(subDir);

                    foreach (var file in dir.GetFiles())
                    {
                        file.Attributes = file.Attributes & ~(FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.Archive);
                        try
                        {
                            file.Delete();

                        }
                        catch { }
                    }
                }

                try
                {
                    // The recursive delete removes the now-empty directory tree. If it fails, the
                    // folder remains and DeleteBackupsetfolder tries again.
                    directory.Delete(true);

                }
                catch { }
            }
            catch { }
        }
        /// <summary>
        /// Removes a backup set folder with up to seven attempts, waiting one second before each
        /// and stopping as soon as the folder is gone. Paths of three characters or fewer are
        /// refused, so a bare drive root such as "D:\" is not deleted. A missing folder returns at
        /// once.
        /// </summary>
        public static void DeleteBackupsetfolder(string Folderpath)
        {
            try
            {
                if (Folderpath.Length <= 3)
                {
                    return;
                }
                if (!System.IO.Directory.Exists(Folderpath))
                {
                    return;
                }

                int autoincrement = 0;
                while (true)
                {

                    try
                    {
                        if (autoincrement >= 7)
                        {
                            break;
                        }
                        // The one-second pause comes before every attempt, including the first, so
                        // even a clean delete takes at least a second.
                        System.Threading.Thread.Sleep(1000);
                        ForceDeleteDirectory(Folderpath);
                        if (System.IO.Directory.Exists(Folderpath))
                        {
                            autoincrement++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    catch
                    {
                        autoincrement++;
                        continue;
                    }

                }
                return;
            }
            catch
            { }
        }
        /// <summary>
        /// Restores a database from its single full dump. When bDiffloc is false it writes
        /// operation code 2 with blank new-name and file-location lines. Otherwise it writes
        /// operation code 5 with the bracketed newdbname, mdfpath and ldfpath. Both variants pass
        /// "Recovery" as the recovery option, so Restoredatabase runs no further step after this
        /// one.
        /// </summary>
        public void restoredmpdatabase(string sServerName, string sUsername, string sPassword, string sDatabase, string sDestPath, string mdfpath, string ldfpath, string newdbname, bool bDiffloc)
        {
            try
            {
                string sfullpath = sApploc + @"\IBCOMMON";
                string OutputFile = @"SQLOutputLog.txt";
                string SqlStatus = @"SQLAttachStatus.txt";
                string errorfile = @"SQLErrorAttachFile.txt";
                string SqlTrace = @"SQLAttachTraceFile.txt";
                writetrace("Entered restoredmpdatabase", sApploc);
                // Uses the database subfolder when it exists. Example: D:\rs with an existing
                // D:\rs\Sales becomes D:\rs\Sales\; without that subfolder it becomes D:\rs\.
                if (System.IO.Directory.Exists(sDestPath + "\\" + sDatabase))
                {
                    sDestPath = sDestPath + "\\" + sDatabase + "\\";
                }
                else
                {
                    sDestPath = sDestPath + "\\";
                }
                string expath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ib_sqlbackup.exe";

                writetrace("Entered restoredmpdatabase exepath" + expath, sApploc);
                writetrace("Entered reading from text file", sApploc);
                if (!bDiffloc)
                {
                    System.IO.StreamWriter myobst = new System.IO.StreamWriter(sApploc + "\\IBCOMMON\\SQLcmd.txt");

                    if (myobst == null)
                        return;
                    writetrace("Entered restoredmpdatabase false", sApploc);
                    // Original-location restore: the new-name and file-folder lines stay blank.
                    string operationCode = "2";
                    myobst.WriteLine(operationCode);
                    myobst.WriteLine(sServerName);
                    myobst.WriteLine("[" + sDatabase + "]");
                    myobst.WriteLine(sUsername);
                    myobst.WriteLine(sPassword);
                    myobst.WriteLine(sDestPath);
                    myobst.WriteLine(sfullpath);
                    myobst.WriteLine(OutputFile);
                    myobst.WriteLine(errorfile);
                    myobst.WriteLine(SqlStatus);
                    myobst.WriteLine(SqlTrace);
                    myobst.WriteLine("");
                    myobst.WriteLine("");
                    myobst.WriteLine("");
                    myobst.WriteLine("");
                    myobst.WriteLine("Recovery");
                    myobst.WriteLine("No Debug");
                    myobst.WriteLine("");
                    myobst.Close();

                    string commands = "\"" + sApploc + "\\IBCOMMON\\SQLcmd.txt" + "\"";

                    string sCmdLine = "\"" + operationCode + "\"" + " " + "\"" + sServerName + "\"" + " " + "\"" + "[" + sDatabase + "]" + "\"" + " " + "\"" + sUsername + "\"" + " " + "\"" + "********" + "\"" + " " + "\"" + sDestPath + "\\" + "\"" + " " + "\"" + sfullpath + "\"" + " " + "\"" + OutputFile + "\"" + " " + "\"" + errorfile + "\"" + " " + "\"" + SqlStatus + "\"" + " " + "\"" + SqlTrace + "\"" + " " + "\"" + "\"" + " " + "\"" + "\"" + " " + "\"" + "\"" + " " + "\"" + "\"" + " " + "\"" + "Recovery" + "\"";

                    writetrace("Restoring the Single dmp to original location cmd " + sCmdLine, sApploc);
                    writetrace("Restoring the Single dmp to original location ", sApploc);

                    writetrace("Restoring the Single dmp to original location cmd " + commands, sApploc);

                    ExecuteShellforSQLExchangerestore(expath, commands);
                }
                else if (bDiffloc)
                {

                    System.IO.StreamWriter myobst = new System.IO.StreamWriter(sApploc + "\\IBCOMMON\\SQLcmd.txt");

                    if (myobst == null)
                        return;
                    // Different-location restore: the database is restored under the bracketed new
                    // name with explicit data and log folders.
                    string operationCode = "5";
                    writetrace("Entered restoredmpdatabase true", sApploc);

                    writetrace("Entered restoredmpdatabase false", sApploc);
                    myobst.WriteLine(operationCode);
                    myobst.WriteLine(sServerName);
                    myobst.WriteLine("[" + sDatabase + "]");
                    myobst.WriteLine(sUsername);
                    myobst.WriteLine(sPassword);
                    myobst.WriteLine(sDestPath);
                    myobst.WriteLine(sfullpath);
                    myobst.WriteLine(OutputFile);
                    myobst.WriteLine(errorfile);
                    myobst.WriteLine(SqlStatus);
                    myobst.WriteLine(SqlTrace);
                    myobst.WriteLine("[" + newdbname + "]");
                    myobst.WriteLine(mdfpath);
                    myobst.WriteLine(ldfpath);
                    myobst.WriteLine("");
                    myobst.WriteLine("Recovery");
                    myobst.WriteLine("No Debug");
                    myobst.WriteLine("");
                    myobst.Close();


                    string commands = "\"" + sApploc + "\\IBCOMMON\\SQLcmd.txt" + "\"";
                    string sCmdLine = "\"" + operationCode + "\"" + " " + "\"" + sServerName + "\"" + " " + "\"" + "[" + sDatabase + "]" + "\"" + " " + "\"" + sUsername + "\"" + " " + "\"" + "******" + "\"" + " " + "\"" + sDestPath + "\\" + "\"" + " " + "\"" + sfullpath + "\"" + " " + "\"" + OutputFile + "\"" + " " + "\"" + errorfile + "\"" + " " + "\"" + SqlStatus + "\"" + " " + "\"" + SqlTrace + "\"" + " " + "\"" + "[" + newdbname + "]" + "\"" + " " + "\"" + mdfpath + "\\" + "\"" + " " + "\"" + ldfpath + "\\" + "\"" + " " + "\"" + "\"" + " " + "\"" + "Recovery" + "\"";
                    writetrace("Restoring the Single dmp to original location cmd " + sCmdLine, sApploc);

                    writetrace("Restoring the Single dmp to original location cmd " + commands, sApploc);
                    ExecuteShellforSQLExchangerestore(expath, commands);
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in restoredmpdatabase", sApploc);
            }
        }
        /// <summary>
        /// Deletes the files named in a "#"-separated list built by the unzip methods, each
        /// relative to destinationfolder. Empty items and Sqldb.ini (any case) are skipped, so the
        /// INI stays in the folder. Example: "#[Sales].dmp#[Sales]_1.dmp#Sqldb.ini" splits into "",
        /// "[Sales].dmp", "[Sales]_1.dmp" and "Sqldb.ini", and only the two dump files are deleted.
        /// A failed delete is retried once and then traced.
        /// </summary>
        public void Deleteunzipfiles(string destinationfolder, string filelist)
        {
            try
            {
                // '#' has no special meaning in a regular expression here, so Regex.Split splits
                // on it literally. The leading "#" produces an empty first element.
                string[] sarr = System.Text.RegularExpressions.Regex.Split(filelist, "#");
                if (sarr.Length > 0)
                {
                    for (int i = 0; i < sarr.Length; i++)
                    {
                        if (sarr[i] != "" && sarr[i].ToLower() != "sqldb.ini")
                        {
                            string tempfile = destinationfolder + "\\" + sarr[i];
                            if (System.IO.File.Exists(tempfile))
                            {
                                try
                                {
                                    System.IO.File.Delete(tempfile);
                                }
                                catch (System.Exception exx)
                                { 
                                    try
                                    {
                                        System.IO.File.Delete(tempfile);
                                    }
                                    catch (System.Exception ex)
                                    {
                                        writetrace("Error in delete file" + ex.ToString(), sApploc);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in Deleteunzipfiles", sApploc);
            }
        }
        /// <summary>
        /// Final step of a restore chain. It writes operation code 18 with the database name,
        /// "Recovery" and blank file-location lines, then runs the helper through
        /// ExecuteShellforSQLExchange. That runner checks for cancellation, but Restoredatabase has
        /// set nrestore, so Checkforcancel returns false during a restore. Its file names differ
        /// from the other restore steps; the ninth line here is SQLErrorLog.txt, not
        /// SQLErrorAttachFile.txt.
        /// </summary>
        public void restorerecovery(string servername, string username, string password, string database, string destinationpath, string mdfpath, string ldfpath, string newdb, bool bDiffloc)
        {
            try
            {

                string sfullpath = sApploc + @"\IBCOMMON";
                string OutputFile = @"SQLOutput.txt";
                string SqlStatus = @"SQLErrorLog.txt";
                string errorfile = @"SQLStatusFile.txt";
                string SqlTrace = @"SQLTraceFile.txt";

                string expath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ib_sqlbackup.exe";

                string operationCode = "18";

                // Callers in Restoredatabase pass an empty destination, so the destination line is
                // blank.
                string destinationfolder = destinationpath;


                string sCmdLine = "\"" + operationCode + "\"" + " " + "\"" + servername + "\"" + " " + "\"" + "[" + database + "]" + "\"" + " " + "\"" + username + "\"" + " " + "\"" + "password" + "\"" + " " + "\"" + destinationpath + "\\" + "\"" + " " + "\"" + sfullpath + "\"" + " " + "\"" + OutputFile + "\"" + " " + "\"" + SqlStatus + "\"" + " " + "\"" + errorfile + "\"" + " " + "\"" + SqlTrace + "\"" + " " + "\"" + "\"" + " " + "\"" + "\"" + " " + "\"" + "\"" + " " + "\"" + "\"" + " " + "\"" + "\"" + " " + "\"" + "Recovery" + "\"";
                System.IO.StreamWriter myobst = new System.IO.StreamWriter(sApploc + "\\IBCOMMON\\SQLcmd.txt");

                if (myobst == null)
                    return;
                writetrace("Entered restorerecovery", sApploc);
                myobst.WriteLine(operationCode);
                myobst.WriteLine(servername);
                myobst.WriteLine("[" + database + "]");
                myobst.WriteLine(username);
                myobst.WriteLine(password);
                myobst.WriteLine(destinationfolder);
                myobst.WriteLine(sfullpath);
                myobst.WriteLine(OutputFile);
                myobst.WriteLine(SqlStatus);
                myobst.WriteLine(errorfile);
                myobst.WriteLine(SqlTrace);
                myobst.WriteLine("");
                myobst.WriteLine("");
                myobst.WriteLine("");
                myobst.WriteLine("");
                myobst.WriteLine("Recovery");
                myobst.WriteLine("No Debug");
                myobst.WriteLine("");
                myobst.Close();

                string commands = "\"" + sApploc + "\\IBCOMMON\\SQLcmd.txt" + "\"";
                writetrace("Restoring the recovery state ", sApploc);

                writetrace("Restoring the recovery state " + sCmdLine, sApploc);
                ExecuteShellforSQLExchange(expath, commands);
            }
            catch (System.Exception ex)
            {
                writetrace("Error in restorerecovery", sApploc);
            }

        }
        /// <summary>
        /// Returns true when the backup set in backuppath was last written by a differential run,
        /// judged by Backup/BackupType in backuppath\Sqldb.ini equalling "diff" in any case. If
        /// that file is absent, it first extracts Sqldb.ini from database.linc into the folder.
        /// "inc", any other value, or a file that still cannot be found give false.
        /// </summary>
        public bool checkforrestorediff(string backuppath, string database)
        {
            bool boption = false;
            try
            {
                writetrace("checkforrestorediff " + backuppath, sApploc);

                // Sqldb.ini may already be on disk, for example from an earlier restore, because
                // Deleteunzipfiles never removes it.
                if (File.Exists(backuppath + "\\Sqldb.ini"))
                {
                    string type = "";
                    StringBuilder sbackupType = new StringBuilder(1020);
                    GetPrivateProfileString("Backup", "BackupType", "", sbackupType, 1020, backuppath + "\\Sqldb.ini");


                    writetrace("checkforrestorediff GetPrivateProfileString" + backuppath, sApploc);
                    type = sbackupType.ToString();
                    if (type.ToLower() == "diff")
                    {
                        boption = true;

                    }
                    if (type.ToLower() == "inc")
                    {
                        boption = false;

                    }
                }
                else
                {
                    string filelist = "";
                    string incpath = backuppath + "\\" + database + ".linc";
                    // Extracts only Sqldb.ini from the archive; the dumps and logs are left
                    // packed.
                    unzipfileini(incpath, backuppath + "\\", "Sqldb.ini", ref filelist);
                    writetrace("backuppath" + backuppath + "\\Sqldb.ini", sApploc);
                    if (File.Exists(backuppath + "\\Sqldb.ini"))
                    {
                        string type = "";
                        StringBuilder sbackupType = new StringBuilder(1020);
                        GetPrivateProfileString("Backup", "BackupType", "", sbackupType, 1020, backuppath + "\\Sqldb.ini");
                        type = sbackupType.ToString();
                        if (type.ToLower() == "diff")
                        {
                            writetrace("type.ToLower()", sApploc);

                            boption = true;

                        }
                        if (type.ToLower() == "inc")
                        {
                            boption = false;

                        }
                    }


                }


            }
            catch (System.Exception ex)
            {
                writetrace("Error in checkforrestorediff", sApploc);
            }
            return boption;
        }

        /// <summary>
        /// Appends a fixed message to the given file, creating it if needed. Restoredatabase points
        /// it at SQLErrorAttachFile.txt when an expected log was not extracted, so the next pass of
        /// the log loop sees the error file and stops.
        /// </summary>
        public void write_errorfileforunzip(string path)
        {
            try
            {
                TextWriter twExceptionFile = new StreamWriter(path, true);
                if (twExceptionFile != null)
                {
                    twExceptionFile.WriteLine("Unable to find the log file from compression");
                    twExceptionFile.Close();
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in write_errorfileforunzip", sApploc);
            }
        }



        /// <summary>
        /// Restore entry point for one database whose backup set sits in destinationpath\database.
        /// After resetting nchkcancel, setting sApploc and setting nrestore, it deletes any stale
        /// SQLErrorAttachFile.txt. It then picks one of three paths: a single full restore when the
        /// archive holds no .dmp or .log entries, a base plus differential when Sqldb.ini says
        /// "diff", or otherwise a base followed by each log in order. Between steps, the presence
        /// of SQLErrorAttachFile.txt is the only failure signal. bDiffloc restores under newdb with
        /// mdfpath and ldfpath.
        /// </summary>
        public void Restoredatabase(string servername, string username, string password, string database, string destinationpath, string mdfpath, string ldfpath, string newdb, bool bDiffloc)
        {
            try
            {
                nchkcancel = false;
                sApploc = getlocalapp();
                // From here on Checkforcancel returns false, so restorerecovery, which uses the
                // cancel-checking runner, cannot be stopped midway.
                nrestore = true;
                // A leftover error file would make every later check see a failure, so it is
                // removed first, with a second attempt if the first delete throws.
                if (System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLErrorAttachFile.txt"))
                {
                    try
                    {
                        System.IO.File.Delete(sApploc + "\\IBCOMMON\\SQLErrorAttachFile.txt");
                    }
                    catch (System.Exception ex)
                    {
                        try
                        {
                            System.IO.File.Delete(sApploc + "\\IBCOMMON\\SQLErrorAttachFile.txt");

                        }
                        catch (System.Exception ex1)
                        {

                        }
                    }
                }
                // Data and log folders of two or more characters get a trailing backslash, e.g.
                // "E:\Data" becomes "E:\Data\". Shorter values, such as an empty string for the
                // original location, are left unchanged.
                if (mdfpath.Length >= 2)
                {
                    writetrace("mdfpath " + mdfpath, sApploc);
                    if (!mdfpath.EndsWith("\\"))
                        mdfpath = mdfpath + "\\";
                }
                if (ldfpath.Length >= 2)
                {
                    writetrace("mdfpath " + ldfpath, sApploc);
                    if (!ldfpath.EndsWith("\\"))
                        ldfpath = ldfpath + "\\";
                }

                writetrace("Entered Restoredatabase", sApploc);
                // True means the archive holds no differential or log dumps, so the single full
                // dump is restored and the method ends.
                bool boption = checkforfullbkprestore(destinationpath, database);
                if (boption)
                {
                    writetrace("Restoring  FULLBackup", sApploc);
                    restoredmpdatabase(servername, username, password, database, destinationpath, mdfpath, ldfpath, newdb, bDiffloc);
                    return;
                }

                string ext = ".linc";
                string path = "";
                // lincpath and path both point into the set folder; path ends with a backslash so
                // log file names can be appended directly.
                string lincpath = destinationpath + "\\" + database + "\\" + database + ext;
                path = destinationpath + "\\" + database + "\\";

                // Reads BackupType from the set folder's Sqldb.ini, extracting it from the archive
                // if needed.
                bool bfulldmp = checkforrestorediff(destinationpath + "\\" + database, database);
                if (bfulldmp)
                {
                    string filelist = "";

                    // Every archive entry, including [db]_1.dmp and Sqldb.ini, is extracted into
                    // the set folder and recorded in filelist for cleanup at the end of this
                    // branch.
                    unzipfile(lincpath, destinationpath + "\\" + database, ref filelist);

                    if (bDiffloc == true)
                    {
                        if (System.IO.File.Exists(destinationpath + "\\" + database + "\\" + "[" + database + "].dmp"))
                        {
                            string resfolder = destinationpath + "\\" + database + "\\";
                            string dbname = database;
                            // The base dump is restored first with "No Recovery". The differential
                            // step, file number 1 with "Recovery", follows only if no error file
                            // appeared. On failure, restorerecovery is run against the original
                            // database name instead.
                            restorediffdmpdiff(servername, username, password, dbname, resfolder, mdfpath, ldfpath, "", "[" + newdb + "]", "No Recovery", bDiffloc);
                            if (!(System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLErrorAttachFile.txt")))
                            {
                                restorediffdmpdiff(servername, username, password, dbname, resfolder, mdfpath, ldfpath, "1", "[" + newdb + "]", "Recovery", bDiffloc);
                            }
                            else
                            {
                                writetrace("Recovery state restoring", sApploc);
                                restorerecovery(servername, username, password, dbname, "", "", "", "", false);
                            }
                        }
                    }

                    if (bDiffloc == false)
                    {
                        if (System.IO.File.Exists(destinationpath + "\\" + database + "\\" + "[" + database + "].dmp"))
                        {

                            string dbname1 = database;
                            string resfolder1 = destinationpath + "\\" + database + "\\";
                            restorediffdmpsame(servername, username, password, dbname1, resfolder1, mdfpath, ldfpath, "", newdb, "No Recovery", bDiffloc);
                            // At the original location the differential step also requires
                            // [db]_1.dmp to have been extracted; without it, the database is left
                            // after the No Recovery base step.
                            if (System.IO.File.Exists(destinationpath + "\\" + database + "\\" + "[" + database + "]_1.dmp"))
                            {
                                if (!(System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLErrorAttachFile.txt")))
                                {
                                    restorediffdmpsame(servername, username, password, dbname1, resfolder1, mdfpath, ldfpath, "1", newdb, "Recovery", bDiffloc);
                                }
                                else
                                {
                                    writetrace("Recovery state restoring bDiffloc == false", sApploc);
                                    restorerecovery(servername, username, password, dbname1, "", "", "", "", false);
                                }
                            }
                        }
                    }
                    // Runs for both locations. Sqldb.ini is kept on disk because Deleteunzipfiles
                    // skips it.
                    Deleteunzipfiles(destinationpath + "\\" + database, filelist);
                }
                else if (!bfulldmp)
                {
                    // Incremental chain. This branch acts only when [db].dmp already exists in the
                    // set folder; it is not extracted from the archive here.
                    if (bDiffloc == false)
                    {
                        writetrace("Entered Restoring to original location ", sApploc);
                        if (System.IO.File.Exists(destinationpath + "\\" + database + "\\" + "[" + database + "].dmp"))
                        {

                            string dbname = database;
                            string resfolder = destinationpath + "\\" + database + "\\";
                            restorediffdmpsame(servername, username, password, dbname, resfolder, mdfpath, ldfpath, "", newdb, "No Recovery", bDiffloc);
                            // A failed base step is traced, but the block below is still entered.
                            // Its own error-file check then skips the log loop and the final
                            // recovery.
                            if (System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLErrorAttachFile.txt"))
                            {
                                writetrace("failed to restore the database for " + dbname, sApploc);
                            }




                            {
                                StringBuilder sbackupType = new StringBuilder(255);
                                string sver1 = "";
                                int sver = 0;
                                GetPrivateProfileString("Backup", "Count", "", sbackupType, 255, destinationpath + "\\" + database + "\\" + "Sqldb.ini");
                                sver1 = sbackupType.ToString();
                                resfolder = destinationpath + "\\" + database + "\\";
                                // Count from the set's Sqldb.ini gives the chain length: logs _1
                                // to _Count-1 exist. Example: Count 4 restores [Sales]_1.log, _2
                                // and _3 in that order. An empty or non-numeric Count throws to
                                // the outer catch, ending the restore after the base step.
                                sver = Convert.ToInt32(sver1);
                                if (!System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLErrorAttachFile.txt"))
                                {
                                    // Each pass extracts one log, applies it with "No Recovery"
                                    // and deletes the extracted file. If an earlier pass left the
                                    // error file, the loop stops before extracting the next log.
                                    for (int i = 1; i <= sver - 1; i++)
                                    {
                                        if (!System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLErrorAttachFile.txt"))
                                        {
                                            unzipfile_specific(lincpath, destinationpath + "\\" + database, "[" + database + "]_" + i.ToString());
                                        }
                                        else
                                        {
                                            writetrace("Failed to restore the log for database " + "[" + database + "]_" + i.ToString() + ".log", sApploc);
                                            break;
                                        }
                                        string logpath = path + "[" + database + "]_" + i.ToString() + ".log";
                                        if (System.IO.File.Exists(logpath))
                                        {
                                            restorelogdmpsame(servername, username, password, database, resfolder, mdfpath, ldfpath, i.ToString(), newdb, "No Recovery", bDiffloc);
                                            try
                                            {
                                                System.IO.File.Delete(logpath);
                                            }
                                            catch (System.Exception ex)
                                            {
                                                writetrace("unable to delete the unzip file" + ex.ToString(), sApploc);
                                            }
                                        }
                                        else
                                        {
                                            // A log that could not be extracted is turned into an
                                            // error file so the next pass breaks.
                                            write_errorfileforunzip(sApploc + "\\IBCOMMON\\SQLErrorAttachFile.txt");
                                        }
                                    }
                                    // Both branches run restorerecovery on the original database
                                    // name. This step runs whatever happened inside the loop,
                                    // because the error-file check guarding it was made before the
                                    // loop started.
                                    if (newdb.Length >= 1)
                                    {
                                        writetrace("Recovery state restoring bDiffloc == false", sApploc);

                                        restorerecovery(servername, username, password, database, "", "", "", "", false);
                                    }
                                    else
                                    {
                                        writetrace("Recovery state restoring bDiffloc == false  else", sApploc);

                                        restorerecovery(servername, username, password, database, "", "", "", "", false);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same chain for a restore under a new name: the base is restored through
                        // restorediffdmpdiff with "[newdb]", the logs through restorelogdmpdiff,
                        // and recovery then runs on newdb when one was given, otherwise on the
                        // original name.
                        if (System.IO.File.Exists(destinationpath + "\\" + database + "\\" + "[" + database + "].dmp"))
                        {

                            StringBuilder sbackupType = new StringBuilder(255);
                            string sver1 = "";
                            GetPrivateProfileString("Backup", "Count", "", sbackupType, 255, destinationpath + "\\" + database + "\\" + "Sqldb.ini");
                            sver1 = sbackupType.ToString();
                            string resfolder = destinationpath + "\\" + database + "\\";
                            string dbname = database;


                            writetrace("Entered Restoring to different location ", sApploc);
                            restorediffdmpdiff(servername, username, password, dbname, resfolder, mdfpath, ldfpath, "", "[" + newdb + "]", "No Recovery", bDiffloc);
                            if (System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLErrorAttachFile.txt"))
                            {
                                writetrace("failed to restore the database for " + dbname, sApploc);
                            }
                            {
                                // Parsed only after the base step has run; an empty Count throws
                                // to the outer catch at this point.
                                int sver = Convert.ToInt32(sver1);

                                if (!System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLErrorAttachFile.txt"))
                                {
                                    for (int i = 1; i <= sver - 1; i++)
                                    {
                                        if (!System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLErrorAttachFile.txt"))
                                        {
                                            unzipfile_specific(lincpath, destinationpath + "\\" + database, "[" + database + "]_" + i.ToString());
                                        }
                                        else
                                        {
                                            writetrace("failed to restore the database for the log" + "[" + dbname + "]_" + i.ToString() + ".log", sApploc);
                                            break;
                                        }

                                        string logpath = path + "[" + database + "]_" + i.ToString() + ".log";

                                        if (System.IO.File.Exists(logpath))
                                        {
                                            restorelogdmpdiff(servername, username, password, database, resfolder, mdfpath, ldfpath, i.ToString(), "[" + newdb + "]", "No Recovery", bDiffloc);
                                            try
                                            {
                                                System.IO.File.Delete(logpath);
                                            }
                                            catch (System.Exception ex)
                                            {
                                                writetrace("error in delete of unzipped log" + ex.ToString(), sApploc);
                                            }
                                        }
                                        else
                                        {
                                            write_errorfileforunzip(sApploc + "\\IBCOMMON\\SQLErrorAttachFile.txt");
                                        }
                                    }
                                    if (newdb.Length >= 1)
                                    {
                                        writetrace("Recovery state restoring newdb.Length >= 1 else", sApploc);
                                        restorerecovery(servername, username, password, newdb, "", "", "", "", false);
                                    }
                                    else
                                    {

                                        restorerecovery(servername, username, password, database, "", "", "", "", false);
                                    }
                                }
                            }
                        }

                    }
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in Restoredatabase", sApploc);
            }
        }

        public void Restoredbdiffsame(string servername, string username, string password, string database, string destinationpath, string mdfpath, string ldfpath, string newdb, bool bDiffloc)
        {

        }


        public void ExecuteSQLCommand(string commadline, string executepath)
        {



        }

        public void GetSuccessfulldetails(string servername, string database, string username)
        {

        }



        /// <summary>
        /// Removes sDatabase from the BackupDB list of section sServerName in
        /// bkppath\Sqlbackup.ini. Each name in the list is preceded by the character with code 8.
        /// The list is rewritten only when the name was present, and the rebuilt value keeps the
        /// leading delimiter. Example, writing &lt;8&gt; for that character: "&lt;8&gt;A&lt;8&gt;B"
        /// without A becomes "&lt;8&gt;B", while removing C leaves the file untouched.
        /// </summary>
        public void removedbfromini(string sServerName, string sDatabase, string bkppath)
        {
            try
            {
                StringBuilder sbackupType = new StringBuilder(1020);
                GetPrivateProfileString(sServerName, "BackupDB", "", sbackupType, 1020, bkppath + "\\Sqlbackup.ini");
                string availabledb = sbackupType.ToString();
                string tempsubsetname = "";
                char delimiter = (char)(8);
                bool exist = false;
                if (availabledb.Length > 0)
                {

                    // That character has no special meaning in a regular expression, so it splits
                    // literally. The leading delimiter produces an empty first element, which is
                    // skipped below.
                    string[] sarr = System.Text.RegularExpressions.Regex.Split(availabledb, delimiter.ToString());
                    if (sarr.Length > 0)
                    {
                        for (int i = 0; i < sarr.Length; i++)
                        {
                            if (sarr[i] != "")
                            {


                                if (sarr[i] == sDatabase)
                                {
                                    exist = true;
                                }
                                else
                                {
                                    // Every name except the one removed is carried over in its
                                    // original order, each with its own leading delimiter.
                                    tempsubsetname = tempsubsetname + delimiter + sarr[i];

                                }
                            }
                        }
                    }

                }
                if (exist)
                {
                    WritePrivateProfileString(sServerName, "BackupDB", tempsubsetname, bkppath + "\\Sqlbackup.ini");
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in removedbfromini", sApploc);
            }
        }
        /// <summary>
        /// Adds sServerName to the Instance list of section BackupInstance in
        /// sDestPath\Sqlbackup.ini, using the same code-8 delimiter. An empty list is first written
        /// as the bare name and then at once rewritten as delimiter plus name. A list without the
        /// name has it appended, and a list that already holds it is not written. Example: empty
        /// gives "&lt;8&gt;SQL01"; adding SQL02 then gives "&lt;8&gt;SQL01&lt;8&gt;SQL02".
        /// </summary>
        public void addservertoini(string sServerName, string sDestPath)
        {
            try
            {
                StringBuilder sbackupType = new StringBuilder(1020);
                GetPrivateProfileString("BackupInstance", "Instance", "", sbackupType, 1020, sDestPath + "\\Sqlbackup.ini");
                string availablesubset = sbackupType.ToString();
                string tempsubsetname = "";
                bool exist = false;
                char delimiter = (char)(8);
                if (availablesubset.Length > 0)
                {

                    string[] sarr = System.Text.RegularExpressions.Regex.Split(availablesubset, delimiter.ToString());
                    if (sarr.Length > 0)
                    {
                        for (int i = 0; i < sarr.Length; i++)
                        {
                            if (sarr[i] != "")
                            {
                                if (sarr[i] == sServerName)
                                {
                                    exist = true;
                                }
                                else
                                {
                                    tempsubsetname = tempsubsetname + delimiter + sarr[i];

                                }
                            }
                        }
                    }
                }
                else
                {
                    WritePrivateProfileString("BackupInstance", "Instance", sServerName, sDestPath + "\\Sqlbackup.ini");
                }
                if (!exist)
                {
                    tempsubsetname = tempsubsetname + delimiter + sServerName;
                    // Fails only when sServerName is empty, which would leave just the delimiter.
                    if (tempsubsetname.Length > 1)
                    {
                        WritePrivateProfileString("BackupInstance", "Instance", tempsubsetname, sDestPath + "\\Sqlbackup.ini");
                    }
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in addservertoini", sApploc);
            }

        }

        /// <summary>
        /// Returns the folder used as sApploc: the first line of IBLocalAppPath.txt beside this
        /// assembly when that file exists, otherwise the assembly's own folder. An empty
        /// IBLocalAppPath.txt makes ReadLine return null; an exception returns an empty string.
        /// </summary>
        public string getlocalapp()
        {
            string localapppath = "";
            try
            {
                string srcPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (File.Exists(srcPath + "\\IBLocalAppPath.txt"))
                {
                    using (System.IO.StreamReader objstreamreader = new System.IO.StreamReader(srcPath + "\\IBLocalAppPath.txt"))
                    {
                        string str = objstreamreader.ReadLine();
                        objstreamreader.Close();
                        localapppath = str;
                    }
                }
                else
                {
                    localapppath = srcPath;
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in getlocalapp", sApploc);
            }
            return localapppath;
        }


        /// <summary>
        /// Appends one line in the form "MM/dd/yyyy H:mm :: text" to
        /// filepath\IBCOMMON\SQLtrace.txt. The file is created if needed but the folder is not.
        /// Every error, including a missing IBCOMMON folder, is swallowed, so tracing never
        /// interrupts an operation. Being static, it depends on callers passing sApploc.
        /// </summary>
        public static void writetrace(string tracecontent, string filepath)
        {
            try
            {
                StreamWriter twException = null;
                twException = new StreamWriter(filepath + "\\IBCOMMON\\SQLtrace.txt", true);

                if (twException != null)
                {
                    DateTime currdatetime = DateTime.Now;
                    // Minute resolution; H gives a 24-hour hour without a leading zero.
                    string strdatetime = currdatetime.ToString("MM/dd/yyyy H:mm");

                    twException.WriteLine(strdatetime + " :: " + tracecontent);
                    twException.Close();
                }
            }
            catch (System.Exception ex)
            { }
        }
        /// <summary>
        /// Takes a full backup of one database into sDestPath\server-folder\database\. It drops the
        /// database from BackupDB, writes operation code 1 and runs the helper with cancel polling.
        /// The run is accepted only if [database].dmp exists, no cancel occurred and
        /// SQLErrorBackupFile.txt is empty or absent. On success it calls WriteDBdetails, starts
        /// database.linc with Sqldb.ini, stamps the archive time and registers server and database
        /// in Sqlbackup.ini. On failure it sets LastBkp=Failure so checkstatus forces another full
        /// backup.
        /// </summary>
        public void DoFullBackup(string sServerName, string sDatabase, string sUsername, string sPassword, string sDestPath, string bkpType, ref bool bsuccess)
        {
            try
            {
                
                sApploc = getlocalapp();
                writetrace("Entered  DoFullBackup SQL Backup for Database:: " + sDatabase, sApploc);
                writetrace("Entered  DoFullBackup SQL Backup for Database:: " + sDatabase.Length.ToString(), sApploc);

                string sfullpath = sApploc + @"\IBCOMMON";
                string OutputFile = @"SQLBackupLog.txt";
                string SqlStatus = @"SQLErrorBackupFile.txt";
                string errorfile = @"SQLStatusFile.txt";
                string SqlTrace = @"SQLTraceFile.txt";
                // A stale error file from an earlier run would be read as this run's failure, so
                // it is deleted before the helper starts.
                if (System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLErrorBackupFile.txt"))
                {
                    try
                    {
                        System.IO.File.Delete(sApploc + "\\IBCOMMON\\SQLErrorBackupFile.txt");
                    }
                    catch (System.Exception ex)
                    {
                        writetrace("Error in deleting file SQLErrorBackupFile" + sApploc + "\\IBCOMMON\\SQLErrorBackupFile.txt", sApploc);
                    }
                }

                string expath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ib_sqlbackup.exe";

                string operationCode = "1";
                string localour = sDestPath;
                string templocalpath;
                // Removed up front so the database appears in BackupDB only once this backup
                // succeeds; it is added back near the end.
                removedbfromini(sServerName, sDatabase, sDestPath);
                templocalpath = "";
                if (sServerName.Contains("\\"))
                    templocalpath = sServerName.Replace("\\", " ");
                else
                    templocalpath = sServerName;

                // sDestPath now names the set folder with a trailing backslash, e.g. D:\bk\HOST
                // INST\Sales\, while localour keeps the backup root for the INI files.
                sDestPath = sDestPath + "\\" + templocalpath + "\\" + sDatabase + "\\";
                System.IO.StreamWriter myobst = new System.IO.StreamWriter(sApploc + "\\IBCOMMON\\SQLcmd.txt");

                if (myobst == null)
                    return;
                myobst.WriteLine(operationCode);
                myobst.WriteLine(sServerName);
                myobst.WriteLine("[" + sDatabase + "]");
                myobst.WriteLine(sUsername);
                myobst.WriteLine(sPassword);
                myobst.WriteLine(sDestPath);
                myobst.WriteLine(sfullpath);
                myobst.WriteLine(OutputFile);
                myobst.WriteLine(SqlStatus);
                myobst.WriteLine(errorfile);
                myobst.WriteLine(SqlTrace);
                myobst.WriteLine("");
                myobst.WriteLine("");
                myobst.WriteLine("");
                myobst.WriteLine("");
                // A full backup passes "No Recovery" and four blank lines where restores put the
                // new name, file folders and file number.
                myobst.WriteLine("No Recovery");
                myobst.WriteLine("No Debug");
                myobst.WriteLine("");
                myobst.Close();
                string commands = "\"" + sApploc + "\\IBCOMMON\\SQLcmd.txt" + "\"";
                string sCmdLine = "\"" + operationCode + "\"" + " " + "\"" + sServerName + "\"" + " " + "\"" + "[" + sDatabase + "]" + "\"" + " " + "\"" + sUsername + "\"" + " " + "\"" + "******" + "\"" + " " + "\"" + sDestPath + "\\" + "\"" + " " + "\"" + sfullpath + "\"" + " " + "\"" + OutputFile + "\"" + " " + "\"" + SqlStatus + "\"" + " " + "\"" + errorfile + "\"" + " " + "\"" + SqlTrace + "\"" + " " + "\"" + "\"" + " " + "\"" + "\"" + " " + "\"" + "\"" + " " + "\"" + "\"" + " " + "\"" + "No Recovery" + "\"";
                writetrace("SQL commands Full backup:: " + sCmdLine, sApploc);

                writetrace("Entered  DoFullBackup SQL commands:: " + commands, sApploc);
                expath = '"' + expath + '"';
                ExecuteShellforSQLExchange(expath, commands);
                // The command file is removed once the helper exits; Trim strips the quotes that
                // were added for the argument.
                if (System.IO.File.Exists(commands.Trim('"')))
                {
                    try
                    {
                        System.IO.File.Delete(commands.Trim('"'));
                    }
                    catch (System.Exception ex)
                    { }
                }

                // One 12-second grace wait when the dump is not yet visible. The same pattern
                // guards Sqldb.ini and the .linc archive further down.
                if (!System.IO.File.Exists(sDestPath + "\\[" + sDatabase + "].dmp"))
                {
                    System.Threading.Thread.Sleep(12000);
                }

                bool bsqlerror = false;
                writetrace("SQLErrorBackupFile path " + sfullpath + "\\SQLErrorBackupFile.txt", sApploc);
                // Any content in the error file counts as failure; an empty file does not.
                if (System.IO.File.Exists(sfullpath + "\\SQLErrorBackupFile.txt"))
                {
                    System.IO.StreamReader objstreamwriter = new System.IO.StreamReader(sfullpath + "\\SQLErrorBackupFile.txt");
                    if (objstreamwriter != null)
                    {
                        string str = objstreamwriter.ReadToEnd();
                        if (str.Length > 0)
                        {
                            bsqlerror = true;
                        }
                        objstreamwriter.Close();
                    }
                }

                if (bsqlerror)
                {
                    writetrace("Failed perform Backup SQL Backup for Database:: " + sDatabase + "Reason::SQLErrorBackupFile", sApploc);

                }

                // All three conditions must hold. A cancelled run fails even if a dump file was
                // produced before the helper was killed.
                if (System.IO.File.Exists(sDestPath + "\\[" + sDatabase + "].dmp") && !nchkcancel && !bsqlerror)
                {
                    writetrace("Successfully  Full Backup SQL Backup for Database:: " + sDatabase, sApploc);
                    // WriteDBdetails creates Sqldb.ini in the freshly created set folder with
                    // Count 1. If it fails, LastBkp=Failure is written so the next checkstatus
                    // forces a full backup.
                    bool bwritdbdetails = WriteDBdetails(sServerName, sDatabase, sUsername, sPassword, localour, bkpType);
                    if (!bwritdbdetails)
                    {
                        writetrace("Unable to get dbdetails in WriteDBdetails Dofullbackup" + sDatabase, sApploc);
                        WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                        bsuccess = true;
                    }
                    bool bzipsuccess1 = false;

                    if (!System.IO.File.Exists(sDestPath + "\\Sqldb.ini"))
                    {
                        System.Threading.Thread.Sleep(12000);
                    }

                    if (System.IO.File.Exists(sDestPath + "\\Sqldb.ini"))
                    {
                        // The archive starts with Sqldb.ini only, while [database].dmp stays a
                        // loose file beside it. That is why checkstatus checks for both files and
                        // why checkforfullbkprestore sees no dump entries after a full backup.
                        // zipfile leaves Sqldb.ini on disk.
                        bzipsuccess1 = zipfile(sDestPath + "\\" + sDatabase + ".linc", sDestPath + "\\Sqldb.ini");

                    }
                    // Without the archive the set cannot take follow-up backups, so this run
                    // counts as failed and is marked for a full backup next time.
                    if (!bzipsuccess1)
                    {
                        writetrace("Unable to get add in Sqldb.ini  Dofullbackup" + sDatabase, sApploc);
                        WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                        bsuccess = false;
                        return;
                    }



                    if (!System.IO.File.Exists(sDestPath + "\\" + sDatabase + ".linc"))
                    {
                        System.Threading.Thread.Sleep(12000);
                    }
                    if (System.IO.File.Exists(sDestPath + "\\" + sDatabase + ".linc"))
                    {

                        try
                        {
                            // Stamps the archive with the completion time; a failure here is
                            // traced and does not change the result.
                            System.IO.File.SetLastWriteTime(sDestPath + "\\" + sDatabase + ".linc", DateTime.Now);
                            writetrace("Setting the datetime ::" + DateTime.Now.ToString(), sApploc);

                        }
                        catch (System.Exception ex)
                        {
                            writetrace("Setting the datetime failed" + ex.ToString(), sApploc);
                        }
                    }

                    // Registers the instance in the BackupInstance list before its database list
                    // is updated.
                    addservertoini(sServerName, localour);
                    StringBuilder sbackupType = new StringBuilder(1020);
                    GetPrivateProfileString(sServerName, "BackupDB", "", sbackupType, 1020, localour + "\\Sqlbackup.ini");
                    string availabledb = sbackupType.ToString();
                    bool exist = false;
                    char delimiter = (char)(8);
                    if (availabledb.Length > 0)
                    {

                        // The database is appended to the server's BackupDB list unless it is
                        // already there. Example: "<8>Sales" becomes "<8>Sales<8>HR". The list is
                        // written back in both cases.
                        string[] sarr = System.Text.RegularExpressions.Regex.Split(availabledb, delimiter.ToString());
                        if (sarr.Length > 0)
                        {
                            for (int i = 0; i < sarr.Length; i++)
                            {
                                if (sarr[i] != "")
                                {

                                    if (sarr[i] == sDatabase)
                                    {
                                        exist = true;
                                    }
                                }
                            }
                        }

                    }
                    if (!exist)
                    {
                        availabledb = availabledb + delimiter + sDatabase;
                    }



                    WritePrivateProfileString(sServerName, "BackupDB", availabledb, localour + "\\Sqlbackup.ini");
                    bsuccess = true;
                }
                else
                {
                    bsuccess = false;
                    // Both failure causes write the same LastBkp marker; only the trace text
                    // differs.
                    if (nchkcancel)
                    {
                        writetrace("Failed to Perform Full Backup SQL Backup for Database due cancel by user:: " + sDatabase, sApploc);
                        WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                    }
                    else
                    {
                        writetrace("Failed to Perform Full Backup SQL Backup for Database:: " + sDatabase, sApploc);
                        WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                    }
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in DoFullBackup " + ex.ToString(), sApploc);
            }
        }
        /// <summary>
        /// Takes one incremental backup into the existing set folder. The helper, with operation
        /// code 7, writes [database]_N.log, which is added to database.linc and then deleted from
        /// disk. WriteDBdetails then records "INC" and Sqldb.ini is refreshed in the archive.
        /// Success also needs no cancellation and an empty error file; any failure sets
        /// LastBkp=Failure so the next run is a full backup.
        /// </summary>
        public void DoINCBackup(string sServerName, string sDatabase, string sUsername, string sPassword, string sDestPath, ref bool bsuccess)
        {
            try
            {
                writetrace("Entered to Perform incremental Backup SQL Backup for Database:: " + sDatabase, sApploc);
                sApploc = getlocalapp();
                string sfullpath = sApploc + @"\IBCOMMON";
                string OutputFile = @"SQLBackupLog.txt";
                string SqlStatus = @"SQLErrorBackupFile.txt";
                string errorfile = @"SQLStatusFile.txt";
                string SqlTrace = @"SQLTraceFile.txt";
                string expath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ib_sqlbackup.exe";
                if (System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLErrorBackupFile.txt"))
                {
                    try
                    {
                        System.IO.File.Delete(sApploc + "\\IBCOMMON\\SQLErrorBackupFile.txt");
                    }
                    catch (System.Exception ex)
                    {
                        writetrace("Error in deleting file SQLErrorBackupFile" + sApploc + "\\IBCOMMON\\SQLErrorBackupFile.txt", sApploc);
                    }
                }
                StringBuilder sbackupType = new StringBuilder(1020);
                // N (nincfile) is 1 unless Count is above 1, in which case it equals Count.
                // Example: after a full backup Count is 1, so the first incremental writes _1.log
                // and WriteDBdetails raises Count to 2; the next run writes _2.log. sver, which is
                // Count + 1, appears only in the traced line.
                int sver = 1;

                string localour = sDestPath;
                string templocalserver = "";
                if (sServerName.Contains("\\"))
                {
                    templocalserver = sServerName.Replace("\\", " ");
                    sDestPath = sDestPath + "\\" + templocalserver + "\\" + sDatabase + "\\";
                }
                else
                {
                    templocalserver = sServerName;
                    sDestPath = sDestPath + "\\" + sServerName + "\\" + sDatabase + "\\";
                }
                // Count is read from the set's Sqldb.ini; a non-numeric value throws to the outer
                // catch before the helper runs.
                GetPrivateProfileString("Backup", "Count", "", sbackupType, 1020, sDestPath + "\\Sqldb.ini");
                int nincfile = 1;
                if (sbackupType.ToString() != "")
                {
                    sver = Convert.ToInt32(sbackupType.ToString());
                    if (sver > 1)
                    {
                        nincfile = sver;
                        sver++;
                    }
                }
                string operationCode = "7";
                System.IO.StreamWriter myobst = new System.IO.StreamWriter(sApploc + "\\IBCOMMON\\SQLcmd.txt");

                if (myobst == null)
                    return;
                myobst.WriteLine(operationCode);
                myobst.WriteLine(sServerName);
                myobst.WriteLine("[" + sDatabase + "]");
                myobst.WriteLine(sUsername);
                myobst.WriteLine(sPassword);
                myobst.WriteLine(sDestPath);
                myobst.WriteLine(sfullpath);
                myobst.WriteLine(OutputFile);
                myobst.WriteLine(SqlStatus);
                myobst.WriteLine(errorfile);
                myobst.WriteLine(SqlTrace);
                myobst.WriteLine("");
                myobst.WriteLine("");
                myobst.WriteLine("");
                // The fifteenth line carries the log number N, and the existence check below
                // expects [database]_N.log.
                myobst.WriteLine(nincfile.ToString());
                myobst.WriteLine("No Recovery");
                myobst.WriteLine("No Debug");
                myobst.WriteLine("");
                myobst.Close();
                string commands = "\"" + sApploc + "\\IBCOMMON\\SQLcmd.txt" + "\"";
                string sCmdLine = "\"" + operationCode + "\"" + " " + "\"" + sServerName + "\"" + " " + "\"" + "[" + sDatabase + "]" + "\"" + " " + "\"" + sUsername + "\"" + " " + "\"" + "*******" + "\"" + " " + "\"" + sDestPath + "\\" + "\"" + " " + "\"" + sfullpath + "\"" + " " + "\"" + OutputFile + "\"" + " " + "\"" + SqlStatus + "\"" + " " + "\"" + errorfile + "\"" + " " + "\"" + SqlTrace + "\"" + " " + "\"" + "\"" + " " + "\"" + "\"" + " " + "\"" + "\"" + " " + "\"" + sver.ToString() + "\"" + " " + "\"" + "No Recovery" + "\"";
                writetrace("Incremental Backup commands :: " + sCmdLine, sApploc);

                ExecuteShellforSQLExchange(expath, commands);


                // One 12-second grace wait when the new log is not yet visible.
                string incfile = sDestPath + "\\" + "[" + sDatabase + "]_" + nincfile.ToString() + ".log";
                if (!System.IO.File.Exists(incfile))
                {
                    System.Threading.Thread.Sleep(12000);
                }

                bool bsqlerror = false;
                // Same error-file test as DoFullBackup: any content means failure.
                if (System.IO.File.Exists(sfullpath + "\\SQLErrorBackupFile.txt"))
                {
                    System.IO.StreamReader objstreamwriter = new System.IO.StreamReader(sfullpath + "\\SQLErrorBackupFile.txt");
                    if (objstreamwriter != null)
                    {
                        string str = objstreamwriter.ReadToEnd();
                        if (str.Length > 0)
                        {
                            bsqlerror = true;
                        }
                        objstreamwriter.Close();
                    }
                }

                if (bsqlerror)
                {
                    writetrace("Failed perform Backup SQL Backup for Database:: " + sDatabase + "Reason::SQLErrorBackupFile", sApploc);

                }
                if (File.Exists(sDestPath + "\\" + "[" + sDatabase + "]_" + nincfile.ToString() + ".log") && !nchkcancel && !bsqlerror)
                {
                    writetrace("Successfully completed Incremental Backup for database :: " + sDatabase, sApploc);
                    string sfile = sDestPath + "\\" + sDatabase + ".linc";

                    // zipfile deletes the .log after adding it, so the chain lives only in the
                    // archive; Restoredatabase later extracts each log again by number.
                    bool bzipsuccess = zipfile(sfile, sDestPath + "\\" + "[" + sDatabase + "]_" + nincfile.ToString() + ".log");
                    if (bzipsuccess)
                    {
                        bool bwritdbdetails = WriteDBdetails(sServerName, sDatabase, sUsername, sPassword, localour, "INC");


                        StringBuilder sbackupType1 = new StringBuilder(1020);
                        // Sqldb.ini, just updated by WriteDBdetails with the new Count, replaces
                        // the older copy inside the archive.
                        bzipsuccess = zipfile(sDestPath + "\\" + sDatabase + ".linc", sDestPath + "\\Sqldb.ini");
                        // A failure in either step marks LastBkp so checkstatus forces a full
                        // backup next time.
                        if (!bwritdbdetails || !bzipsuccess)
                        {
                            bsuccess = false;
                            WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                            writetrace("Failed  to complete Incremental Backup for database due to dbdetails or zip :: " + sDatabase, sApploc);
                            return;
                        }
                        GetPrivateProfileString(sServerName, "BackupDB", "", sbackupType1, 1020, localour + "\\Sqlbackup.ini");
                        string availabledb = sbackupType1.ToString();
                        char delimiter = (char)(8);
                        bool exist = false;
                        if (availabledb.Length > 0)
                        {

                            string[] sarr = System.Text.RegularExpressions.Regex.Split(availabledb, delimiter.ToString());
                            if (sarr.Length > 0)
                            {
                                for (int i = 0; i < sarr.Length; i++)
                                {
                                    if (sarr[i] != "")
                                    {

                                        if (sarr[i] == sDatabase)
                                        {
                                            exist = true;
                                        }

                                    }
                                }
                            }

                        }
                        if (!exist)
                        {
                            availabledb = availabledb + delimiter + sDatabase;
                        }

                        // Written back whether or not the database was already listed.
                        WritePrivateProfileString(sServerName, "BackupDB", availabledb, localour + "\\Sqlbackup.ini");
                        bsuccess = true;
                    }
                    else
                    {
                        bsuccess = false;
                        WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                        writetrace("Failed  to complete differential Backup for database due to zip :: " + sDatabase, sApploc);
                    }
                }
                else
                {
                    bsuccess = false;
                    if (nchkcancel)
                    {
                        writetrace("Failed to perform Incremental Backup for database due cancel by user :: " + sDatabase, sApploc);
                        WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                    }
                    else
                    {
                        writetrace("Failed to perform Incremental Backup for database :: " + sDatabase, sApploc);
                        WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                    }
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in DoINCBackup " + ex.ToString(), sApploc);
            }
        }
        /// <summary>
        /// Adds one file at the root of a zip archive, creating the archive if needed, and returns
        /// true once the archive is saved. After the save, the source file is deleted, with one
        /// retry, unless its name is exactly Sqldb.ini, which must stay on disk for the INI
        /// functions. A missing source returns false without creating an archive; any other
        /// exception is traced and returns false.
        /// </summary>
        public bool zipfile(string zipfilename, string addfilepath)
        {
            bool zipsuccess = false;
            try
            {

                string filename = "";
                int lastindexposition = 0;
                // filename is the text after the last backslash. It names the entry to replace and
                // is tested against Sqldb.ini. With no backslash, or one at index 0, it stays
                // empty and the source is deleted.
                lastindexposition = addfilepath.LastIndexOf("\\");
                if (lastindexposition > 0)
                {
                    filename = addfilepath.Substring(lastindexposition + 1);
                }
                if (!File.Exists(zipfilename))
                {
                    using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
                    {
                        // -1 turns off the library's parallel deflate; Zip64 is used only when
                        // sizes require it.
                        zip.ParallelDeflateThreshold = -1;
                        zip.UseZip64WhenSaving = Zip64Option.AsNecessary;

                        if (File.Exists(addfilepath))
                        {
                            // An empty directory-in-archive places the entry at the root under its
                            // bare file name, e.g. [Sales]_1.log.
                            zip.AddFile(addfilepath, "");
                            zip.Save(zipfilename);
                            zipsuccess = true;
                            try
                            {
                                if (filename != "Sqldb.ini")
                                {
                                    File.Delete(addfilepath);
                                }

                            }
                            catch (System.Exception exx)
                            {
                                try
                                {
                                    if (filename != "Sqldb.ini")
                                    {
                                        File.Delete(addfilepath);
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    writetrace("Error in deleting the file in zipfile " + ex.ToString(), sApploc);
                                }
                            }
                        }


                    }
                }
                else
                {
                    // Opening the existing archive and saving it back in place keeps its earlier
                    // entries, so the set accumulates dumps and logs across runs.
                    using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(zipfilename))
                    {

                        if (File.Exists(addfilepath))
                        {
                            try
                            {
                                zip.ParallelDeflateThreshold = -1;
                                zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                                zip.AddFile(addfilepath, "");
                            }
                            catch (System.Exception ex)
                            {

                                // When AddFile throws, for instance because an entry with the same
                                // name is already present, that entry is removed and the file is
                                // added again. Each run replaces Sqldb.ini this way, and each
                                // differential replaces [database]_1.dmp.
                                writetrace("Adding failed removing file" + filename, sApploc);
                                zip.RemoveEntry(filename);
                                zip.AddFile(addfilepath, "");
                                writetrace("Successfully Added file " + addfilepath, sApploc);

                            }
                            // Save with no name writes back to the file the archive was read from.
                            zip.Save();
                            zipsuccess = true;
                            try
                            {
                                if (filename != "Sqldb.ini")
                                {
                                    File.Delete(addfilepath);
                                }
                            }
                            catch (System.Exception exx)
                            {
                                try
                                {
                                    if (filename != "Sqldb.ini")
                                    {
                                        File.Delete(addfilepath);
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    writetrace("Error in deleting the file zipfile " + ex.ToString(), sApploc);
                                }
                            }
                        }

                    }
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in zip adding " + ex.ToString(), sApploc);
            }
            return zipsuccess;
        }
        /// <summary>
        /// Takes one differential backup into the existing set folder with operation code 6 and
        /// file number 1, so the output is always [database]_1.dmp and each differential replaces
        /// the previous one inside database.linc. WriteDBdetails then records "DIFF", Sqldb.ini is
        /// refreshed in the archive, server and database are registered in Sqlbackup.ini, and the
        /// archive is time-stamped. Success needs the dump, no cancellation and an empty error
        /// file; otherwise LastBkp=Failure is written.
        /// </summary>
        public void DoDIffBackup(string sServerName, string sDatabase, string sUsername, string sPassword, string sDestPath, ref bool bsuccess)
        {
            try
            {
                writetrace("Entered to perform Differential Backup for database :: " + sDatabase, sApploc);
                sApploc = getlocalapp();
                string sfullpath = sApploc + @"\IBCOMMON";
                string OutputFile = @"SQLOutput.txt";
                string SqlStatus = @"SQLErrorBackupFile.txt";
                string errorfile = @"SQLStatusFile.txt";
                string SqlTrace = @"SQLTraceFile.txt";


                string expath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ib_sqlbackup.exe";
                StringBuilder sbackupType = new StringBuilder(1020);
                if (System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLErrorBackupFile.txt"))
                {
                    try
                    {
                        System.IO.File.Delete(sApploc + "\\IBCOMMON\\SQLErrorBackupFile.txt");
                    }
                    catch (System.Exception ex)
                    {
                        writetrace("Error in deleting file SQLErrorBackupFile" + sApploc + "\\IBCOMMON\\SQLErrorBackupFile.txt" + ex.ToString(), sApploc);
                    }
                }
                int sver = 1;
                GetPrivateProfileString(sServerName + "->" + sDatabase, "Count", "", sbackupType, 1020, sDestPath + "\\Sqlbackup.ini");
                if (sbackupType.ToString() != "")
                {
                    sver = Convert.ToInt32(sbackupType.ToString());
                }
                string localour = sDestPath;
                string templocalserver = "";
                if (sServerName.Contains("\\"))
                {
                    templocalserver = sServerName.Replace("\\", " ");

                    sDestPath = sDestPath + "\\" + templocalserver + "\\" + sDatabase + "\\";
                }
                else
                {
                    templocalserver = sServerName;
                    sDestPath = sDestPath + "\\" + sServerName + "\\" + sDatabase + "\\";
                }
                string operationCode = "6";
                // The old command file is deleted explicitly here; if that delete throws, the
                // outer catch ends the method before the helper runs.
                if (System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLcmd.txt"))
                {
                    System.IO.File.Delete(sApploc + "\\IBCOMMON\\SQLcmd.txt");
                }
                System.IO.StreamWriter myobst = new System.IO.StreamWriter(sApploc + "\\IBCOMMON\\SQLcmd.txt");
                if (myobst == null)
                    return;
                myobst.WriteLine(operationCode);
                myobst.WriteLine(sServerName);
                myobst.WriteLine("[" + sDatabase + "]");
                myobst.WriteLine(sUsername);
                myobst.WriteLine(sPassword);
                myobst.WriteLine(sDestPath);
                myobst.WriteLine(sfullpath);
                myobst.WriteLine(OutputFile);
                myobst.WriteLine(SqlStatus);
                myobst.WriteLine(errorfile);
                myobst.WriteLine(SqlTrace);
                myobst.WriteLine("");
                myobst.WriteLine("");
                myobst.WriteLine("");
                // The fixed file number 1 is what makes every differential dump carry the same
                // name.
                myobst.WriteLine("1");
                myobst.WriteLine("No Recovery");
                myobst.WriteLine("No Debug");
                myobst.WriteLine("");
                myobst.Close();
                string commands = "\"" + sApploc + "\\IBCOMMON\\SQLcmd.txt" + "\"";
                string sCmdLine = "\"" + operationCode + "\"" + " " + "\"" + sServerName + "\"" + " " + "\"" + "[" + sDatabase + "]" + "\"" + " " + "\"" + sUsername + "\"" + " " + "\"" + "*******" + "\"" + " " + "\"" + sDestPath + "\\" + "\"" + " " + "\"" + sfullpath + "\"" + " " + "\"" + OutputFile + "\"" + " " + "\"" + SqlStatus + "\"" + " " + "\"" + errorfile + "\"" + " " + "\"" + SqlTrace + "\"" + " " + "\"" + "\"" + " " + "\"" + "\"" + " " + "\"" + "\"" + " " + "\"" + "1" + "\"" + " " + "\"" + "No Recovery" + "\"";
                writetrace("Differential Backup for database commands :: " + sCmdLine, sApploc);

                writetrace("Differential Backup for database commands :: " + commands, sApploc);

                ExecuteShellforSQLExchange(expath, commands);


                // One 12-second grace wait when the dump is not yet visible.
                if (!System.IO.File.Exists(sDestPath + "\\[" + sDatabase + "]_1.dmp"))
                {
                    System.Threading.Thread.Sleep(12000);
                }

                bool bsqlerror = false;
                if (System.IO.File.Exists(sfullpath + "\\SQLErrorBackupFile.txt"))
                {
                    System.IO.StreamReader objstreamwriter = new System.IO.StreamReader(sfullpath + "\\SQLErrorBackupFile.txt");
                    if (objstreamwriter != null)
                    {
                        string str = objstreamwriter.ReadToEnd();
                        if (str.Length > 0)
                        {
                            bsqlerror = true;
                        }
                        objstreamwriter.Close();
                    }
                }

                if (bsqlerror)
                {
                    writetrace("Failed perform Backup SQL Backup for Database:: " + sDatabase + "Reason::SQLErrorBackupFile", sApploc);

                }

                if (System.IO.File.Exists(sDestPath + "\\[" + sDatabase + "]_1.dmp") && !nchkcancel && !bsqlerror)
                {
                    writetrace("Completed the Differential backup.Started to compress ", sApploc);
                    // The dump moves into the archive, because zipfile deletes it from disk.
                    // checkforfullbkprestore later sees this .dmp entry and so chooses a staged
                    // restore.
                    bool bzipsuccess = zipfile(sDestPath + "\\" + sDatabase + ".linc", sDestPath + "\\" + "[" + sDatabase + "]_1.dmp");


                    if (bzipsuccess)
                    {
                        writetrace("Successfully completed differential Backup for database :: " + sDatabase, sApploc);

                        // Raises Count in Sqldb.ini and records "DIFF" as the backup type, which
                        // checkforrestorediff later reads.
                        bool bwritdbdetails = WriteDBdetails(sServerName, sDatabase, sUsername, sPassword, localour, "DIFF");
                        if (!bwritdbdetails)
                        {
                            bsuccess = false;
                            writetrace("Unable to get dbdetails in DoDiffbackup" + sDatabase, sApploc);
                            WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                            return;
                        }
                        
                        if (!System.IO.File.Exists(sDestPath + "\\Sqldb.ini"))
                        {
                            System.Threading.Thread.Sleep(12000);
                        }

                        if (System.IO.File.Exists(sDestPath + "\\Sqldb.ini"))
                        {
                            bzipsuccess = zipfile(sDestPath + "\\" + sDatabase + ".linc", sDestPath + "\\Sqldb.ini");
                        }
                        else
                        {
                            writetrace("Sqldb.ini not found .Path:: " + sDestPath + "\\Sqldb.ini", sApploc);
                            bzipsuccess = false;
                        }


                        // Without a refreshed Sqldb.ini inside the archive, a restore could read
                        // an outdated BackupType, so this counts as failure.
                        if (!bzipsuccess)
                        {
                            bsuccess = false;
                            WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                            writetrace("Failed  to complete differential Backup for database due to zip :: " + sDatabase, sApploc);
                            return;
                        }

                        addservertoini(sServerName, localour);
                        sbackupType = new StringBuilder(1020);
                        GetPrivateProfileString(sServerName, "BackupDB", "", sbackupType, 1020, localour + "\\Sqlbackup.ini");
                        string availabledb = sbackupType.ToString();
                        char delimiter = (char)(8);
                        bool exist = false;
                        if (availabledb.Length > 0)
                        {

                            string[] sarr = System.Text.RegularExpressions.Regex.Split(availabledb, delimiter.ToString());
                            if (sarr.Length > 0)
                            {
                                for (int i = 0; i < sarr.Length; i++)
                                {
                                    if (sarr[i] != "")
                                    {

                                        if (sarr[i] == sDatabase)
                                        {
                                            exist = true;
                                        }

                                    }
                                }
                            }

                        }
                        if (!exist)
                        {
                            availabledb = availabledb + delimiter + sDatabase;
                        }

                        WritePrivateProfileString(sServerName, "BackupDB", availabledb, localour + "\\Sqlbackup.ini");

                        // bsuccess is already final; the time stamp below can only add a trace
                        // line.
                        bsuccess = true;
                        if (!System.IO.File.Exists(sDestPath + "\\" + sDatabase + ".linc"))
                        {
                            System.Threading.Thread.Sleep(12000);
                        }
                        if (System.IO.File.Exists(sDestPath + "\\" + sDatabase + ".linc"))
                        {
                            try
                            {
                                System.IO.File.SetLastWriteTime(sDestPath + "\\" + sDatabase + ".linc", DateTime.Now);
                                writetrace("Setting the datetime ::" + DateTime.Now.ToString(), sApploc);
                            }
                            catch (System.Exception ex)
                            {
                                writetrace("Setting the datetime failed" + ex.ToString(), sApploc);
                            }
                        }
                    }
                    else
                    {
                        bsuccess = false;
                        WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                        writetrace("Failed  to complete differential Backup for database due to zip :: " + sDatabase, sApploc);
                    }
                }
                else
                {
                    bsuccess = false;
                    if (nchkcancel)
                    {
                        writetrace("Failed  to complete differential Backup for database due cancel by user :: " + sDatabase, sApploc);
                        WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                    }
                    else
                    {

                        writetrace("Failed  to complete differential Backup for database :: " + sDatabase, sApploc);
                        WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                    }
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in DoDIFFBackup " + ex.ToString(), sApploc);
            }
        }

        /// <summary>
        /// Takes a log-style backup numbered by the caller. It writes operation code 7 with
        /// filenumber, lowercased, as the fifteenth line and expects [database]_filenumber.log in
        /// the set folder. The log is added to database.linc, and the method then follows the same
        /// recording steps as DoDIffBackup with type "INC". It uses sApploc as already set rather
        /// than calling getlocalapp, and success depends only on the log file and the cancel flag.
        /// </summary>
        public void DoLogBackup(string sServerName, string sDatabase, string sUsername, string sPassword, string sDestPath, string filenumber, ref bool bsuccess)
        {
            try
            {
                writetrace("Entered to perform Differential Backup for database :: " + sDatabase, sApploc);
                string sfullpath = sApploc + @"\IBCOMMON";
                string OutputFile = @"SQLOutput.txt";
                string SqlStatus = @"SQLErrorLog.txt";
                string errorfile = @"SQLStatusFile.txt";
                string SqlTrace = @"SQLTraceFile.txt";
                string expath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ib_sqlbackup.exe";
                StringBuilder sbackupType = new StringBuilder(1020);
                int sver = 1;
                GetPrivateProfileString(sServerName + "->" + sDatabase, "Count", "", sbackupType, 1020, sDestPath + "\\Sqlbackup.ini");
                if (sbackupType.ToString() != "")
                {
                    sver = Convert.ToInt32(sbackupType.ToString());
                }
                sver.ToString();
                string localour = sDestPath;
                string templocalserver = "";
                if (sServerName.Contains("\\"))
                {
                    templocalserver = sServerName.Replace("\\", " ");

                    sDestPath = sDestPath + "\\" + templocalserver + "\\" + sDatabase + "\\";
                }
                else
                {
                    templocalserver = sServerName;
                    sDestPath = sDestPath + "\\" + sServerName + "\\" + sDatabase + "\\";
                }
                string operationCode = "7";
                if (System.IO.File.Exists(sApploc + "\\IBCOMMON\\SQLcmd.txt"))
                {
                    System.IO.File.Delete(sApploc + "\\IBCOMMON\\SQLcmd.txt");
                }
                System.IO.StreamWriter myobst = new System.IO.StreamWriter(sApploc + "\\IBCOMMON\\SQLcmd.txt");

                if (myobst == null)
                    return;
                myobst.WriteLine(operationCode);
                myobst.WriteLine(sServerName);
                myobst.WriteLine("[" + sDatabase + "]");
                myobst.WriteLine(sUsername);
                myobst.WriteLine(sPassword);
                myobst.WriteLine(sDestPath);
                myobst.WriteLine(sfullpath);
                myobst.WriteLine(OutputFile);
                myobst.WriteLine(SqlStatus);
                myobst.WriteLine(errorfile);
                myobst.WriteLine(SqlTrace);
                myobst.WriteLine("");
                myobst.WriteLine("");
                myobst.WriteLine("");
                myobst.WriteLine(filenumber.ToLower());
                myobst.WriteLine("No Recovery");
                myobst.WriteLine("No Debug");
                myobst.WriteLine("");
                myobst.Close();
                string commands = "\"" + sApploc + "\\IBCOMMON\\SQLcmd.txt" + "\"";
                // Only traced; the traced line shows file number 1, while the command file above
                // carries filenumber.
                string sCmdLine = "\"" + operationCode + "\"" + " " + "\"" + sServerName + "\"" + " " + "\"" + "[" + sDatabase + "]" + "\"" + " " + "\"" + sUsername + "\"" + " " + "\"" + "*******" + "\"" + " " + "\"" + sDestPath + "\\" + "\"" + " " + "\"" + sfullpath + "\"" + " " + "\"" + OutputFile + "\"" + " " + "\"" + SqlStatus + "\"" + " " + "\"" + errorfile + "\"" + " " + "\"" + SqlTrace + "\"" + " " + "\"" + "\"" + " " + "\"" + "\"" + " " + "\"" + "\"" + " " + "\"" + "1" + "\"" + " " + "\"" + "No Recovery" + "\"";
                writetrace("Differential Backup for database commands :: " + sCmdLine, sApploc);

                writetrace("Differential Backup for database commands :: " + commands, sApploc);

                ExecuteShellforSQLExchange(expath, commands);


                // One 12-second grace wait when the expected log is not yet visible.
                if (!System.IO.File.Exists(sDestPath + "\\[" + sDatabase + "]_" + filenumber + ".log"))
                {
                    System.Threading.Thread.Sleep(12000);
                }

                if (System.IO.File.Exists(sDestPath + "\\[" + sDatabase + "]_" + filenumber + ".log") && !nchkcancel)
                {
                    writetrace("Completed the Differential backup.Started to compress ", sApploc);

                    // zipfile deletes the log from disk after adding it to the archive.
                    bool bzipsuccess = zipfile(sDestPath + "\\" + sDatabase + ".linc", sDestPath + "\\" + "[" + sDatabase + "]_" + filenumber + ".log");

                    if (bzipsuccess)
                    {
                        writetrace("Successfully completed differential Backup for database :: " + sDatabase, sApploc);
                        // Recorded as "INC", so checkstatus and checkforrestorediff treat the set
                        // as an incremental chain.
                        bool bwritdbdetails = WriteDBdetails(sServerName, sDatabase, sUsername, sPassword, localour, "INC");
                        if (!bwritdbdetails)
                        {
                            bsuccess = false;
                            writetrace("Unable to get dbdetails in DoDiffbackup" + sDatabase, sApploc);
                            WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                            return;
                        }

                        if (!System.IO.File.Exists(sDestPath + "\\Sqldb.ini"))
                        {
                            System.Threading.Thread.Sleep(12000);
                        }

                        if (System.IO.File.Exists(sDestPath + "\\Sqldb.ini"))
                        {
                            bzipsuccess = zipfile(sDestPath + "\\" + sDatabase + ".linc", sDestPath + "\\Sqldb.ini");
                        }
                        else
                        {
                            writetrace("Sqldb.ini not found .Path:: " + sDestPath + "\\Sqldb.ini", sApploc);
                            bzipsuccess = false;
                        }

                        if (!bzipsuccess)
                        {
                            bsuccess = false;
                            WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                            writetrace("Failed  to complete differential Backup for database due to zip :: " + sDatabase, sApploc);
                            return;
                        }

                        addservertoini(sServerName, localour);
                        sbackupType = new StringBuilder(1020);
                        GetPrivateProfileString(sServerName, "BackupDB", "", sbackupType, 1020, localour + "\\Sqlbackup.ini");
                        string availabledb = sbackupType.ToString();
                        char delimiter = (char)(8);
                        bool exist = false;
                        if (availabledb.Length > 0)
                        {

                            string[] sarr = System.Text.RegularExpressions.Regex.Split(availabledb, delimiter.ToString());
                            if (sarr.Length > 0)
                            {
                                for (int i = 0; i < sarr.Length; i++)
                                {
                                    if (sarr[i] != "")
                                    {

                                        if (sarr[i] == sDatabase)
                                        {
                                            exist = true;
                                        }
                                    }
                                }
                            }

                        }
                        if (!exist)
                        {
                            availabledb = availabledb + delimiter + sDatabase;
                        }

                        WritePrivateProfileString(sServerName, "BackupDB", availabledb, localour + "\\Sqlbackup.ini");

                        bsuccess = true;
                        if (!System.IO.File.Exists(sDestPath + "\\" + sDatabase + ".linc"))
                        {
                            System.Threading.Thread.Sleep(12000);
                        }
                        if (System.IO.File.Exists(sDestPath + "\\" + sDatabase + ".linc"))
                        {
                            try
                            {
                                System.IO.File.SetLastWriteTime(sDestPath + "\\" + sDatabase + ".linc", DateTime.Now);
                                writetrace("Setting the datetime ::" + DateTime.Now.ToString(), sApploc);
                            }
                            catch (System.Exception ex)
                            {
                                writetrace("Setting the datetime failed" + ex.ToString(), sApploc);
                            }
                        }
                    }
                    else
                    {
                        bsuccess = false;
                        WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                        writetrace("Failed  to complete differential Backup for database due to zip :: " + sDatabase, sApploc);
                    }
                }
                else
                {
                    bsuccess = false;
                    if (nchkcancel)
                    {
                        writetrace("Failed  to complete differential Backup for database due cancel by user :: " + sDatabase, sApploc);
                        WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                    }
                    else
                    {
                        writetrace("Failed  to complete differential Backup for database :: " + sDatabase, sApploc);
                        WritePrivateProfileString(sServerName + "->" + sDatabase, "LastBkp", "Failure", localour + "\\Sqlbackup.ini");
                    }
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in DoLogBackup " + ex.ToString(), sApploc);
            }
        }
        /// <summary>
        /// Appends each non-empty backslash-separated part of sServername to dirpath, each preceded
        /// by a backslash. Example: "HOST\INST" with dirpath "D:\bk" gives "D:\bk\HOST\INST".
        /// Unlike the backup methods, this keeps the instance as a nested folder instead of
        /// replacing the backslash with a space.
        /// </summary>
        public void checkdirectory(string sServername, string sDestpath, ref string dirpath)
        {
            try
            {
                // The verbatim pattern is an escaped backslash, so the split happens on single
                // backslash characters.
                string[] sarr = System.Text.RegularExpressions.Regex.Split(sServername, @"\\");
                if (sarr.Length > 0)
                {
                    for (int i = 0; i < sarr.Length; i++)
                    {
                        if (sarr[i] != "")
                        {
                            dirpath = dirpath + "\\" + sarr[i];
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                writetrace("Error in checkdirectory " + ex.ToString(), sApploc);
            }
        }


        /// <summary>
        /// Backup entry point for one database. It clears nrestore and nchkcancel, sets sApploc,
        /// refreshes server-side times with GetDBdetails and asks checkstatus which kind of backup
        /// to take. A full backup deletes and recreates backuppath\server-folder\database before
        /// DoFullBackup runs. Otherwise a schduletype of "diff" or "inc", in any case, selects
        /// DoDIffBackup or DoINCBackup, and any other value runs nothing. bsuccess is set by the
        /// chosen method.
        /// </summary>
        public void SQLDBbackup(string servername, string username, string password, string database, string backuppath, string schduletype, ref bool bsuccess)
        {


            string recoverymodel = "";
            // Allows Checkforcancel to report a cancel request during this backup.
            nrestore = false;
            sApploc = getlocalapp();
            nchkcancel = false;
            writetrace("Started SQL Backup for Database:: " + database, sApploc);
            writetrace("Started SQL Backup for Database:: " + database.Length.ToString(), sApploc);
            // The trailing backslash is needed because GetDBdetails appends "Sqlbackup.ini"
            // without a separator. A failure sets bsuccess false but the run continues, and
            // checkstatus then compares against whatever Sqlbackup.ini already holds.
            bool bres = GetDBdetails(servername, username, password, backuppath + "\\");
            if (!bres)
            {
                writetrace("Unable to get DBdetails " + database, sApploc);
                bsuccess = false;
            }

            string tmpservername = servername;
            if (servername.Contains("\\"))
            {
                tmpservername = servername.Replace("\\", " ");

            }

            // checkstatus reads the Sqlbackup.ini just refreshed and the set's Sqldb.ini, so it
            // must run after GetDBdetails.
            string recovery = checkstatus(servername, database, backuppath, schduletype, ref recoverymodel);

            if (recovery.ToLower() == "fullbackup")
            {
                string destinationpath = backuppath + "\\" + tmpservername;
                if (System.IO.Directory.Exists(destinationpath + "\\" + database))
                {
                    // Emptying the set folder restarts Count at 1 and the log numbering at _1 for
                    // the new full backup. DeleteBackupsetfolder retries up to seven times.
                    DeleteBackupsetfolder(destinationpath + "\\" + database);
                }
                if (!System.IO.Directory.Exists(destinationpath))
                    System.IO.Directory.CreateDirectory(destinationpath);
                if (!System.IO.Directory.Exists(destinationpath + "\\" + database))
                    System.IO.Directory.CreateDirectory(destinationpath + "\\" + database);
                nchkcancel = false;
                DoFullBackup(servername, database, username, password, backuppath, schduletype, ref bsuccess);
                writetrace("Returned from DoFullBackup", sApploc);
                return;
            }
            else if (recovery.ToLower() != "fullbackup")
            {

                // Both tests run in turn, but only one can match, since a schedule type cannot be
                // both "diff" and "inc".
                if (schduletype.ToLower() == "diff")
                {
                    nchkcancel = false;
                    DoDIffBackup(servername, database, username, password, backuppath, ref bsuccess);
                    writetrace("Returned from DoDIffBackup", sApploc);
                }
                if (schduletype.ToLower() == "inc")
                {
                    nchkcancel = false;
                    DoINCBackup(servername, database, username, password, backuppath, ref bsuccess);
                    writetrace("Returned from DoIncBackup", sApploc);
                }
            }

        }

    }

}
