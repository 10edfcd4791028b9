/*
 * Runs SQL database backups and virtual machine backups for AdvMonitor, reporting through a
 * session log, a trace and small status files. StartSQLBackup unpacks a delimited argument string.
 * For a UNC target it finds stored credentials in one of two map sources, connects the share, and
 * checks that the folder exists and can be written. It then backs up each database in turn through
 * the SQL wrapper, reading a terminate file between databases. When "select all" is set, it first
 * rebuilds the database list and saves it back into the backup set through SaveSQLServerBackupSet.
 * DoVMwareBackup calls the VM wrapper once, then judges the result from the files it left on disk.
 * Both methods use the class's objUtil, strLocalPath and IBCOMMON members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using IDComponent.Utility;

namespace BrimeRel
{
    partial class AdvMonitor
    {
        #region Methods

        #region SQL Monitor

        /// <summary>
        /// Returns true only when the database loop stops because the terminate file reads "3". A
        /// completed run and every error path return false, so callers cannot tell success from
        /// failure through this value alone. Only a completed or cancelled loop writes the status
        /// file named by strAdmStatus.
        /// </summary>
        public bool StartSQLBackup(string sCmdArgs, string termfile, string strAdmStatus, string sSessionFile)
        {
            // Declared outside the try so the finally block can still read the path and the
            // connection when an early return or exception leaves the method.
            string sBackupPath = string.Empty;
            // Filled by CheckNetUseCommand with the name the share was connected under. It is used
            // both to rewrite the backup path and to release the connection in finally.
            string strNetUse = string.Empty;

            try
            {
                string sSQLserverName = string.Empty;
                string sSQLUsername = string.Empty;
                string sSQLPassword = string.Empty;
                string sBackupType = string.Empty;
                string strSessionFile = string.Empty;
                string sUNCDataBackupPath = string.Empty;

                string sSelectAll = string.Empty;
                string sBackupSetName = string.Empty;
                string sBackupSetusername = string.Empty;
                // Passed by ref to the wrapper for every database and never reset between
                // iterations, so each status written afterwards reflects whatever the wrapper left
                // in it.
                bool isSQLBackupSucces = false;

                bool isBackupCancelled = false;

                SQLWrapperdll.SQLDetails objSQL = new SQLWrapperdll.SQLDetails();

                // Packed layout is "details||databases", and each half uses '\b' as its field
                // separator. For example, "SRV\INST\bsa\b...\bSet1\bjoe||master\bsales" gives nine
                // detail fields and the list [master, sales]. Empty detail fields are kept so
                // indexes 0–8 stay positional; empty database names are dropped. Fewer than two
                // halves or nine fields makes the indexing throw, and the outer catch returns
                // false.
                string[] dbBackupsetData = sCmdArgs.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                string[] dbBackupDetails = dbBackupsetData[0].Split(new char[] { '\b' });
                List<string> dblist = dbBackupsetData[1].Split(new char[] { '\b' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                sSQLserverName = dbBackupDetails[0].ToString();
                sSQLUsername = dbBackupDetails[1].ToString();
                sSQLPassword = dbBackupDetails[2].ToString();
                sBackupPath = dbBackupDetails[3].ToString();
                sBackupType = dbBackupDetails[4].ToString();
                sUNCDataBackupPath = dbBackupDetails[5].ToString();

                sSelectAll = dbBackupDetails[6].ToString();
                sBackupSetName = dbBackupDetails[7].ToString();
                sBackupSetusername = dbBackupDetails[8].ToString();
                // Folder name for the server inside the backup root, with both slash kinds turned
                // into spaces. For example, "SRV\INST" becomes "SRV INST". It is only used to
                // place the per-database Sqldb.ini status file.
                string dbRelativePath = sSQLserverName.Replace("\\", " ");
                dbRelativePath = dbRelativePath.Replace("/", " ");
                if (objSQL == null)
                {
                    objUtil.Write_Trace("SQL backup - Error in AdvMonitor.GetCommandInfoandLunch: Cannot initialize object.");
                    return false;
                }

                string sSessionFilePath = string.Empty;
                // A caller-supplied session log is reused. Otherwise CreateTimeStampFile produces
                // a new path, so every later Write_Log in this run goes to one file.
                if (string.IsNullOrEmpty(sSessionFile))
                {
                    Util.CreateTimeStampFile(ref sSessionFilePath);
                }
                else
                {
                    sSessionFilePath = sSessionFile;
                }
                objUtil.Write_Log(sSessionFilePath, "[HEADER:]", 0);
                // Only UNC targets need the share connected and checked. Local paths skip straight
                // to the short-path conversion below.
                if (sBackupPath.StartsWith("\\\\"))
                {
                    bool isSameDrive = false;
                    bool issearchedUsingIPAddress = false;

                    string strSearchDrive = sUNCDataBackupPath.TrimEnd('\\');
                    // First lookup is by UNC path in the stored map information. If nothing
                    // matches, the same path is retried with its host part switched between IP
                    // address and host name, so a share saved under either form is still found.
                    MapDriveUNCInfo objMapDriveData = objUtil.ReadMapInformation(string.Empty, strSearchDrive);
                    if (string.IsNullOrEmpty(objMapDriveData.UNCPath))
                    {
                        string strTogglededSearchDrive = objUtil.ToggleIPAddressHostName(strSearchDrive);
                        objMapDriveData = objUtil.ReadMapInformation(string.Empty, strTogglededSearchDrive);
                    }
                    // A match needs a drive letter to count. The share is then connected with the
                    // stored user name and password before the backup path is rewritten.
                    if ((objMapDriveData != null) && !string.IsNullOrEmpty(objMapDriveData.DriveLetter))
                    {

                        isSameDrive = true;

                        List<string> results = new List<string>();
                        if (!objUtil.CheckNetUseCommand(strSearchDrive, objMapDriveData.UserName, objMapDriveData.Password, ref results, ref strNetUse, string.Empty))
                        {
                            string strNetUseError = objUtil.GetErrorByPriority(results);
                            string strMessage = "Unable to continue SQL backup. Reason: Unable to connect to network drive : " + strNetUse + " Error: " + strNetUseError;
                            objUtil.Write_Trace(strMessage + " Because of Net Use error.");
                            objUtil.Write_Log(sSessionFilePath, strMessage, 2);
                            System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\map_perm.txt", "3");//net use error
                            return false;
                        }

                        else
                        {
                            // Swaps the UNC root for the connected name and forces one trailing
                            // backslash. For example, with "\\nas\share\sql", root "\\nas\share"
                            // and strNetUse "Z:", the result is "Z:\sql\".
                            sBackupPath = sBackupPath.Replace(sUNCDataBackupPath, strNetUse);
                            sBackupPath = sBackupPath.TrimEnd('\\') + "\\";

                        }
                    }

                    // Fallback to the second map source, the list from GetMapDriveDetails, used
                    // only when the first lookup gave no drive letter.
                    if (!isSameDrive)
                    {
                        objUtil.Write_Trace("[DoSQLImageBackup] : Did not find map data in First file. Trying in second file.");
                        List<MapDetails> lstMapDriveData = objUtil.GetMapDriveDetails();

                        string strSearchMailDrive = sUNCDataBackupPath.TrimEnd('\\');
                        foreach (MapDetails objDetails in lstMapDriveData)
                        {
                            string strActualDrive = objDetails.RemotePath;
                            strActualDrive = strActualDrive.TrimEnd('\\');
                            string strSearchBoxDrive = strSearchMailDrive;

                            // Comparison is case-insensitive and ignores trailing backslashes. If
                            // the direct form does not match an entry, the toggled IP/host form is
                            // tried against that same entry.
                            if (strSearchBoxDrive.ToLowerInvariant() != strActualDrive.ToLowerInvariant())
                            {
                                strSearchBoxDrive = objUtil.ToggleIPAddressHostName(strSearchMailDrive);
                            }

                            // Every matching entry connects and rewrites the path. After the first
                            // rewrite, a later match no longer finds the UNC root in sBackupPath
                            // to replace.
                            if (strSearchBoxDrive.ToLowerInvariant() == strActualDrive.ToLowerInvariant())
                            {
                                issearchedUsingIPAddress = true;

                                List<string> results = new List<string>();
                                if (!objUtil.CheckNetUseCommand(strSearchMailDrive, objDetails.UserName, objDetails.Password, ref results, ref strNetUse, string.Empty))
                                {
                                    string strNetUseError = objUtil.GetErrorByPriority(results);
                                    string strMessage = "Unable to continue SQL backup. Reason: Unable to connect to network drive : " + strNetUse + " Error: " + strNetUseError;
                                    objUtil.Write_Trace(strMessage + " Because of Net Use error.");
                                    objUtil.Write_Log(sSessionFilePath, strMessage, 2);
                                    System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\map_perm.txt", "3");//net use error

                                    return false;
                                }
                                else
                                {
                                    sBackupPath = sBackupPath.Replace(sUNCDataBackupPath, strNetUse);
                                    sBackupPath = sBackupPath.TrimEnd('\\') + "\\";
                                }
                            }
                        }
                    }

                    // Neither source yielded credentials, so the run stops and map_perm.txt
                    // records code 2. Net use failures above record 3, and a folder that cannot be
                    // written records 1.
                    if (!isSameDrive && !issearchedUsingIPAddress)
                    {
                        string strMessage = "Unable to continue SQL backup. Reason: Unable to connect to network drive : " + sUNCDataBackupPath;
                        objUtil.Write_Trace(strMessage + " Because Mapped drive details file not found.");
                        objUtil.Write_Log(sSessionFilePath, strMessage, 2);
                        System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\map_perm.txt", "2");//drive not mppaed error

                        return false;
                    }

                    // Creation failures are logged with the exception and abort the run. The
                    // second Exists check catches a folder that still is not there even though
                    // CreateDirectory did not throw.
                    if (!Directory.Exists(sBackupPath))
                    {
                        try
                        {
                            Directory.CreateDirectory(sBackupPath);
                        }
                        catch (Exception ex)
                        {
                            objUtil.Write_Log(sSessionFilePath, "SQL Backup: Error while creating the directory: " + sBackupPath + "\\ " + "Reason: " + ex.Message.ToString(), 2);
                            objUtil.Write_Trace("AdvMonitor.StartSQLBackup - Error in CreateDirectory:  " + sBackupPath + " Reason: " + ex.ToString());
                            return false;
                        }
                    }
                    if (!Directory.Exists(sBackupPath))
                    {
                        objUtil.Write_Log(sSessionFilePath, "SQL Backup: Unable to create the directory: " + sBackupPath, 2);
                        objUtil.Write_Trace("AdvMonitor.StartSQLBackup: SQL Backup: Unable to create the directory: " + sBackupPath);
                        return false;
                    }
                    else if (!objUtil.ChkforWriteAccess_Folder(sBackupPath))
                    {
                        objUtil.Write_Log(sSessionFilePath, "SQL Backup: Unable to continue backup. Reason: Permission denied to the path: " + sBackupPath, 2);
                        objUtil.Write_Trace("AdvMonitor.StartSQLBackup: SQL Backup: Unable to continue backup. Reason: Permission denied to the path: " + sBackupPath);
                        System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\map_perm.txt", "1");
                        return false;
                    }
                }

                // Converted to a short path with no trailing backslash, so the per-database paths
                // built below add exactly one separator. Log lines turn it back with GetLongPath
                // for readability.
                sBackupPath = Util.GetShortPath(sBackupPath).TrimEnd('\\');
                // With "select all" set, the live server list replaces the database list from the
                // arguments. An empty result or an exception leaves the argument list in use and
                // only writes a trace line.
                if (sSelectAll.Trim().ToLower().Equals(Constants.SELECTALLTRUE))
                {
                    try
                    {
                        List<string> lstDatabases;
                        objUtil.Write_Trace("AdvMonitor.StartSQLBackup: Select all check box is checked. Getting database list and do the backup of all databases.");
                        lstDatabases = GetSQLDatabaseList(sSQLserverName, sSQLUsername, sSQLPassword);

                        if (lstDatabases.Count > 0)
                        {
                            // skip tempdb if selected all.
                            dblist = lstDatabases.Where(item => item != "tempdb").ToList();
                            // Saves the refreshed list into the stored backup set, so the set's
                            // data file names the databases actually being backed up. tempdb has
                            // already been removed from the list.
                            SaveSQLServerBackupSet(sBackupSetName, sBackupSetusername, dblist);
                        }
                        else
                        {
                            objUtil.Write_Trace("SQLBackup: Select all checked and cannot get database list.");
                        }
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("Error in AdvMonitor.StartSQLBackup - Check for select all: " + ex.Message.ToString());
                    }
                }
                // Databases run one after another. A cancel request is only seen after the current
                // database's wrapper call returns.
                foreach (string database in dblist)
                {
                    objUtil.Write_Log(sSessionFilePath, "Started backup of database '" + database + "' to '" + Util.GetLongPath(sBackupPath) + "' ", 6);
                    objUtil.Write_Trace("StartSQLBackup - Parameters: servername: " + sSQLserverName + " username: " + sSQLUsername + " password: **** database: "
                    + database + " backuppath: " + Util.GetLongPath(sBackupPath) + " backuptype: " + sBackupType);

                    // Clears BackupStatus in the database's Sqldb.ini under "<backup root>\<server
                    // folder>\<database>\" before the call. After the call it is set to Success or
                    // Failure, so an empty value means the wrapper call never returned.
                    objUtil.WriteUserProfile(sBackupPath + "\\" + dbRelativePath + "\\" + database + "\\", "Sqldb.ini", "Backup", "BackupStatus", string.Empty);

                    objUtil.Write_Trace("Before calling objSQL.SQLDBbackup() function from SQLWrapperdll for the database: " + database);
                    objSQL.SQLDBbackup(sSQLserverName, sSQLUsername, sSQLPassword, database, sBackupPath, sBackupType, ref isSQLBackupSucces);
                    objUtil.Write_Trace("After calling objSQL.SQLDBbackup() function from SQLWrapperdll for the database: " + database);
                    System.Threading.Thread.Sleep(100);

                    objUtil.WriteUserProfile(sBackupPath + "\\" + dbRelativePath + "\\" + database + "\\", "Sqldb.ini", "Backup", "BackupStatus", isSQLBackupSucces ? "Success" : "Failure");

                    if (isSQLBackupSucces)
                    {
                        objUtil.Write_Trace("Completed SQL backup of database: " + database + " BackupPath: " + Util.GetLongPath(sBackupPath));
                        objUtil.Write_Log(sSessionFilePath, "Completed SQL backup of database: " + database + " BackupPath: " + Util.GetLongPath(sBackupPath),
                            1);
                    }
                    else
                    {
                        objUtil.Write_Trace("SQL Backup failed for - database: " + database + " BackupPath: " + Util.GetLongPath(sBackupPath));
                        objUtil.Write_Log(sSessionFilePath, "SQL Backup failed for - database: " + database + " BackupPath: " + Util.GetLongPath(sBackupPath),
                            2);
                    }
                    // Re-reads the terminate file after every database. Trimmed content of "3"
                    // marks the run cancelled and skips the remaining databases.
                    objUtil.ReadUTF8file(strLocalPath, termfile, ref strSessionFile, -1);
                    if (strSessionFile.Trim() == "3")
                    {
                        isBackupCancelled = true;
                        break;
                    }
                }
                System.Threading.Thread.Sleep(100);
                // Writes the overall status as Unicode text into the IBCOMMON folder: "3" for a
                // cancelled run, otherwise "1". Per-database failures still give "1".
                if (isBackupCancelled)
                {
                    objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "3", System.Text.Encoding.Unicode);
                }
                else
                {
                    objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "1", System.Text.Encoding.Unicode);
                }
                return isBackupCancelled;
            }
            catch (Exception ex)
            {
                // Any unexpected exception, including a malformed argument string, is traced and
                // reported as false. The status file is not written on this path.
                objUtil.Write_Trace("Error in StartSQLBackup: " + ex.Message.ToString());
                return false;
            }
            finally
            {
                // Runs on every exit, including the early returns. When sBackupPath still starts
                // with "\\", the connection recorded in strNetUse is released.
                if (sBackupPath.StartsWith("\\\\"))
                {
                    string strDelMaps = string.Empty;
                    objUtil.CheckNetUse_Delete(strNetUse, ref strDelMaps, string.Empty);
                }
            }
        }

        /// <summary>
        /// Rewrites a SQL backup set's data file with the current database list. Server,
        /// credential, path, type and select-all values are taken from the stored set content.
        /// Errors are only traced, so a failed save never stops the backup that called it.
        /// </summary>
        private void SaveSQLServerBackupSet(string backupSetName, string appUserName, List<string> databases)
        {
            try
            {
                // Reads the stored set content before the XML is rewritten, so the values below
                // come from the set as it was saved.
                Hashtable htBackupContent = objUtil.GetSQLBackupsetContent(appUserName, backupSetName);
                if (objUtil.WriteBackupSetXML(backupSetName, appUserName, IDComponent.Utility.BackupSetType.SQL))
                {
                    // Builds CRLF-separated key=value lines, then one database name per line. For
                    // example: "Server=SRV\INST", "Username=sa", an encrypted "Password=...",
                    // "LocalPath=...", "BackupType=...", "SelectAll=...", "master", "sales". A
                    // missing Username or Password key throws on ToString and ends in the catch.
                    string configuration = string.Format("Server={0}", htBackupContent["Server"]);
                    configuration = string.Format("{0}\r\n{1}", configuration, "Username=" + htBackupContent["Username"].ToString());
                    configuration = string.Format("{0}\r\n{1}", configuration, "Password=" + Util.EncryptPwd(htBackupContent["Password"].ToString()));
                    configuration = string.Format("{0}\r\n{1}", configuration, "LocalPath=" + htBackupContent["LocalPath"]);
                    configuration = string.Format("{0}\r\n{1}", configuration, "BackupType=" + htBackupContent["BackupType"]);
                    configuration = string.Format("{0}\r\n{1}", configuration, "SelectAll=" + htBackupContent["SelectAll"]);
                    configuration = string.Format("{0}\r\n{1}", configuration, String.Join(Environment.NewLine, databases.ToArray()));

                    string backupsetFileName = objUtil.GetBackupsetFilename(backupSetName, appUserName, false);

                    // Writes the file into strLocalPath\IBCOMMON\<user>\, named after the set's
                    // file name with "_bkpdata.txt" appended, in Unicode encoding.
                    if (!objUtil.WriteFile(
                        string.Format("{0}\\{1}\\{2}\\", strLocalPath, "IBCOMMON", appUserName), backupsetFileName + "_bkpdata.txt",
                        configuration, Encoding.Unicode))
                    {
                        objUtil.Write_Trace("[SaveSQLServerBackupSet]: Error while writing SQL backup set");
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        #endregion SQL monitor

        #region VMWare monitor

        /// <summary>
        /// Backs up one virtual machine through the VM wrapper, then decides the outcome from disk.
        /// Success needs three things: a .vmdk file in the output folder, no lingering .lck folder,
        /// and BackupStatus "success" in backup.ini. The result goes only to the session log and
        /// trace; nothing is returned.
        /// </summary>
        public void DoVMwareBackup(string sIPAddress, string sUsername, string sPassword, string sPort, string vmname, string vmxpath, string vmdkpath, string sDestPath, string sDataCentre, string sVMIP, string sLoginType, string sSessionlog, string termfile)
        {
            string sData = string.Empty;
            string strvmPath = string.Empty;
            bool isbackupinProgress = false;
            bool isBackupCancelled = false;
            List<string> lstListofCurrentFiles = new List<string>();
            try
            {
                objUtil.Write_Trace("Entered AdvMonitor.DoVMwareBackup()");

                objUtil.Write_Trace("AdvMonitor.DoVMwareBackup() SecurityProtocol: " + ServicePointManager.SecurityProtocol);
                // Adds TLS 1.2 only when it is missing from the process-wide ServicePointManager
                // setting. The assignment replaces the whole set with TLS 1.0, 1.1 and 1.2 for
                // every later connection in the process.
                if (!ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Tls12))
                {
                    objUtil.Write_Trace("AdvMonitor.DoVMwareBackup(): Security Protocol does not have TLS2 protocol enabled. Adding Tls2");

                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                    objUtil.Write_Trace("AdvMonitor.DoVMwareBackup() SecurityProtocol updated: " + ServicePointManager.SecurityProtocol);
                }
                VmwareBackup.Vmware objVMWare = new VmwareBackup.Vmware();
                if (objVMWare == null)
                {
                    objUtil.Write_Trace("Error in AdvanceBackupInterface.DoVMwareBackup: Cannot initialize object.");
                    return;
                }
                objUtil.Write_Trace("VMWare Backup: Before calling objVMware.Vm_backup");
                // Only a "vcenter" login passes the data centre and VM IP. Any other login type
                // passes null for both.
                if (sLoginType.Trim().ToLowerInvariant() == "vcenter")
                {
                    objVMWare.Vm_backup(sIPAddress, sUsername, sPassword, sPort, vmname, vmxpath, vmdkpath, sDestPath, string.Empty, ref sData, sDataCentre, sVMIP);
                }
                else
                {
                    objVMWare.Vm_backup(sIPAddress, sUsername, sPassword, sPort, vmname, vmxpath, vmdkpath, sDestPath, string.Empty, ref sData, null, null);
                }

                objUtil.Write_Trace("VMWare Backup: After calling objVMware.Vm_backup");
                // Waits five seconds after the wrapper returns before inspecting the output
                // folder.
                System.Threading.Thread.Sleep(1000 * 5);
                if (sLoginType.Trim().ToLowerInvariant() == "vcenter")
                {
                    strvmPath = sDestPath + sDataCentre + "\\" + sVMIP + " " + vmname + "\\";
                }
                else
                {
                    strvmPath = sDestPath + sIPAddress + " " + vmname + "\\";
                }
                if (Directory.Exists(strvmPath))
                {
                    // Any entry ending in ".vmdk", in any letter case, counts as evidence that
                    // disk data was written.
                    objUtil.GetListofFolders(strvmPath, true, ref lstListofCurrentFiles);
                    foreach (string fpath in lstListofCurrentFiles)
                    {
                        if (fpath.ToLowerInvariant().EndsWith(".vmdk"))
                        {
                            isbackupinProgress = true;
                            break;
                        }
                    }
                }
                //Check .lck folder
                if (Directory.Exists(strvmPath))
                {
                    // A .lck subfolder that survives two more five-second waits marks the backup
                    // as incomplete. The whole VM folder is then deleted and the run treated as
                    // cancelled. The cancel message reaches the session log only when the
                    // terminate file reads "3"; otherwise only the trace records it.
                    foreach (string dirvmPath in Directory.GetDirectories(strvmPath))
                    {
                        if (dirvmPath.ToLowerInvariant().TrimEnd('\\').EndsWith(".lck"))
                        {
                            System.Threading.Thread.Sleep(1000 * 5);
                            if (Directory.Exists(dirvmPath))
                            {
                                System.Threading.Thread.Sleep(1000 * 5);
                                if (Directory.Exists(dirvmPath))
                                {
                                    objUtil.Write_Trace("VMware Backup: Backup completed incorrectly, because .lck directory exists for vmname: " + vmname + " sDestPath: " + sDestPath + ". Hence deleted folder: " + strvmPath);
                                    string strTermSession = string.Empty;
                                    objUtil.ReadUTF8file(strLocalPath, termfile, ref strTermSession, -1);
                                    if (strTermSession.Trim() == "3")
                                    {
                                        objUtil.Write_Log(sSessionlog, "VMware Backup: Backup cancelled for vmname: " + vmname + " sDestPath: " + sDestPath, 6);
                                    }
                                    Util.DeleteBackupsetfolder(strvmPath);
                                    isBackupCancelled = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                string strBackupFlag = string.Empty;
                bool isbackupSuccess = false;
                // Status is read from section <vmname>, key BackupStatus in backup.ini inside the
                // VM folder. The comparison is case-insensitive.
                objUtil.ReadUserProfile(strvmPath, "backup.ini", vmname, "BackupStatus", ref strBackupFlag);
                if (strBackupFlag.ToLowerInvariant() == "success")
                {
                    // An ini status of success alone is not enough; disk files must exist and no
                    // lock may have caused a cancel.
                    if (isbackupinProgress && !isBackupCancelled)
                    {
                        isbackupSuccess = true;
                        objUtil.Write_Trace("Completed VMware backup of vmname: " + vmname + " sDestPath: " + sDestPath);
                        objUtil.Write_Log(sSessionlog, "Completed VMware backup of VM Name: " + vmname + " Destination Path: " + sDestPath, 6);
                    }
                }
                // Every path that is not a success reaches this block, including the lock-folder
                // cancel.
                if (!isbackupSuccess)
                {
                    // An empty wrapper message is replaced with the generic reason, and that
                    // branch logs it to the session log as a failure. Other
                    // messages are matched by lower-case substrings, and the first match decides
                    // the log text.
                    if (string.IsNullOrEmpty(sData.Trim()))
                    {
                        sData = "Unable to perform Backup for vmware, Please check the configuration and network connectivity";
                        objUtil.Write_Log(sSessionlog, "VMware Backup failed for - VM Name: " + vmname + " Destination Path: " + sDestPath + "\nReason: " + sData, 2);
                    }
                    else if (sData.ToLowerInvariant().Contains("snapshot failure"))
                    {
                        objUtil.Write_Log(sSessionlog, "VMware Backup failed for - VM Name: " + vmname + " Destination Path: " + sDestPath + "\nReason: " + sData, 2);
                    }
                    else if (sData.ToLowerInvariant().Contains("incremental changes for 6.5/6.7 failure"))
                    {
                        objUtil.Write_Log(sSessionlog, "VMware Backup failed for - VM Name: " + vmname + " Destination Path: " + sDestPath, 2);
                    }
                    else if (sData.ToLowerInvariant().Contains("incremental changes for 6.0,5.5  failure"))
                    {
                        objUtil.Write_Log(sSessionlog, "VMware Backup failed for - VM Name: " + vmname + " Destination Path: " + sDestPath, 2);
                    }
                    else if (sData.ToLowerInvariant().Contains("full backup failure"))
                    {
                        objUtil.Write_Log(sSessionlog, "VMware Backup failed for - VM Name: " + vmname + " Destination Path: " + sDestPath, 2);
                    }
                    else if (sData.ToLowerInvariant().Contains("vmware machine not found"))
                    {
                        objUtil.Write_Log(sSessionlog, "VMware Backup failed for - VM Name: " + vmname + " Destination Path: " +
                            sDestPath + "\nReason: " + sData, 2);
                    }
                    else if (sData.ToLowerInvariant().Contains("unable to connect to the remote server"))
                    {
                        objUtil.Write_Log(sSessionlog, "VMware Backup failed for - VM Name: " + vmname + " Destination Path: " +
                            sDestPath + "\nReason: " + sData, 2);
                    }
                    else if (sData.ToLowerInvariant().Contains("unable to perform incremental backup for vmware"))
                    {
                        objUtil.Write_Log(sSessionlog, "VMware Backup failed for - VM Name: " + vmname + " Destination Path: " +
                            sDestPath + "\nReason: " + sData, 2);
                    }
                    else if (sData.ToLowerInvariant().Contains("unable to perform full backup for vmware"))
                    {
                        objUtil.Write_Log(sSessionlog, "VMware Backup failed for - VM Name: " + vmname + " Destination Path: " +
                            sDestPath + "\nReason: " + sData, 2);
                    }
                    else if (sData.ToLowerInvariant().Contains("snapshot creation failed, please check the license of vmware for creation of snapshot"))
                    {
                        objUtil.Write_Log(sSessionlog, "VMware Backup failed for - VM Name: " + vmname + " Destination Path: " +
                            sDestPath + "\nReason: " + sData, 2);
                    }
                    else if (sData.ToLowerInvariant().Contains("snapshot creation failed, please check configuration settings of vmware"))
                    {
                        objUtil.Write_Log(sSessionlog, "VMware Backup failed for - VM Name: " + vmname + " Destination Path: " +
                            sDestPath + "\nReason: " + sData, 2);
                    }
                    else if (sData.ToLowerInvariant().Contains("other snapshots found"))
                    {
                        objUtil.Write_Log(sSessionlog, "VMware Backup failed for - VM Name: " + vmname + " Destination Path: " +
                            sDestPath + "\nReason: Snapshotd found for the backup, Please delete the snapshot (select VM > Snapshot > Snapshot Manager > delete all) to perform the CBT enabled backup", 2);
                    }
                    else
                    {
                        objUtil.Write_Log(sSessionlog, "VMware Backup failed for - VM Name: " + vmname + " Destination Path: " + sDestPath + "\nReason: Unable to perform Backup for vmware, Please check the configuration and network connectivity", 2);
                    }
                    // Traces the raw wrapper message for every failure, including message kinds
                    // whose session log line leaves the reason out.
                    objUtil.Write_Trace("VMware Backup failed for - vmname: " + vmname + " sDestPath: " + sDestPath + "vmdk file not found. \nReason: " + sData);
                }
                objUtil.Write_Trace("Exited AdvMonitor.DoVMwareBackup()");
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in AdvMonitor.DoVMwareBackup(). Reason: " + exp.ToString());
            }
        }
        #endregion VMWare monitor

        #endregion  Methods
    }
}
