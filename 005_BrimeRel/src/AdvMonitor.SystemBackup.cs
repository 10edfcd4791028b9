/*
 * Runs an entire-machine backup: it checks the preconditions, takes volume snapshots by running
 * SystemBackUp.exe, merges disk details into the resulting state.xml, and then chooses a full or
 * an incremental run. This code and the processes it launches coordinate through files. A
 * termination file holding "3" means the user cancelled. The appearance of globalpath.txt ends a
 * snapshot attempt, and "3" in it marks failure. Status files in the enumeration folder track
 * NtfsReaderSync.exe. StartSystemBackup fills the shared EntireMachineBackup singleton (database
 * paths, operation type, drive list, isEmptyBackupSet) that IncrementalEMBBackup later reads, and
 * it starts that method on its own thread without waiting for it.
 */
using System;
using System.IO;
using IDComponent.BackupRestore;
using System.ServiceProcess;
using System.Xml;
using IDComponent;
using IDComponent.Utility;
using System.IO.Pipes;
using System.Security.Principal;
using System.Threading;
using System.Collections.Generic;
using System.Text;
using UsnJournal;


namespace BrimeRel
{
    partial class AdvMonitor
    {
        #region public
        /// <summary>
        /// Returns bUserCancelled when it reaches the end. It returns true when it stops early for
        /// low disk space, no usable volumes, VSS setup failure, a cancel during a snapshot wait,
        /// or two failed snapshot attempts. It returns false when the OS version check fails or an
        /// exception escapes. sCmdArgs holds character-8-separated fields: set name, a second field
        /// not read here, application folder, user name.
        /// </summary>
        public bool StartSystemBackup(string sCmdArgs, string termfile, string strAdmStatus, string sSessionFile)
        {

            try
            {
                string sLastBackupStatus = string.Empty;
                bool bUserCancelled = false;
                string sAppStartupPath = string.Empty;
                string cmdArgs = string.Empty;
                string username = string.Empty;
                string sSessionlog = string.Empty;
                string ApplicationStartupPath = string.Empty;
                string strdiskInfofile = string.Empty;
                InternalDiskInfo.Clear();
                XmlDocument stateXmlreport = new XmlDocument();
                List<XmlElement> diskXmlelement = new List<XmlElement>();
                string sbkpsetName = string.Empty;
                bool isOnlineBackup = false;
                objUtil.Write_Trace("Entered AdvMonitor.StartSystemBackup() diskinfo changes");
                // With RemoveEmptyEntries an empty field is dropped rather than kept, so every
                // later field moves down one index.
                string[] val = sCmdArgs.Split(Convert.ToChar(8).ToString().ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                // The guard only checks for more than one piece. val[2] and val[3] are read
                // only when present; otherwise the service's folder and the saved user are used.
                if (val.Length > 1)
                {
                    sbkpsetName = val[0];
                    ApplicationStartupPath = val.Length > 2 ? val[2] : APPPATH.TrimEnd(Path.DirectorySeparatorChar);
                    username = val.Length > 3 ? val[3] : string.Empty;
                    // Only the exact, case-sensitive name IBMachineBkset marks an online backup;
                    // IBMachineBkset[Local] does not.
                    if (val[0].Equals("IBMachineBkset"))
                    {
                        isOnlineBackup = true;
                    }

                }
                // With no session file passed in, Util.CreateTimeStampFile supplies a new log path
                // through the ref argument.
                if (string.IsNullOrEmpty(sSessionFile))
                {
                    Util.CreateTimeStampFile(ref sSessionlog);
                }
                else
                {
                    sSessionlog = sSessionFile;
                }

                objUtil.Write_Log(sSessionlog, "[HEADER:]", 0);

                if (File.Exists(ApplicationStartupPath + "\\" + "BitlockedVolumes.txt"))
                {
                    File.Delete(ApplicationStartupPath + "\\" + "BitlockedVolumes.txt");

                }
                // When the command line gave no user, the name falls back to the UserName entry of
                // the profile INI under the application data path.
                if (string.IsNullOrEmpty(username))
                {
                    objUtil.ReadUserProfile(objUtil.APPDATA_PATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref username);
                }
                // The previous status is read before it is overwritten with true, so backupStatus
                // reflects the prior run. Only a value of 1 can lead to an incremental backup, and
                // several checks below force it to 0.
                int backupStatus = EntireMachineBackup.Instance.GetBackupStatus(username);
                EntireMachineBackup.Instance.SetBackupStatus(username, true);
                // globalpath.txt is the completion signal for the snapshot wait loops below, so a
                // leftover copy must be removed or the first loop would end at once on an old
                // result.
                if (File.Exists(ApplicationStartupPath + "\\" + "globalpath.txt"))
                    Util.DeleteFileEx(ApplicationStartupPath + "\\" + "globalpath.txt");

                DriveInfo cdrive = new DriveInfo(System.Environment.GetEnvironmentVariable("SystemDrive"));
                // The limit is 1024 * 1024 * 400 = 419,430,400 bytes (400 MiB), and a free space
                // exactly equal to it also stops the run, writing "3" to globalpath.txt and
                // returning true.
                if (cdrive.AvailableFreeSpace <= 1024L * 1024 * 400)
                {
                    objUtil.Write_Log(sSessionlog, "Entire Machine Backup failure, Reason: Operating System Drive has insufficient space for Machine Backup snapshot creation, Please have Freespace more than 1 GB for successfull backup", 2);
                    File.WriteAllText(ApplicationStartupPath + "\\" + @"globalpath.txt", "3");
                    return true;
                }

                string bitLockerOSDrive = string.Empty;
                double verNum = 0;
                // getAllVolumes returns the volume list for the snapshot command. Through ref
                // arguments it also yields the '#'-separated disk info string, a span/BitLocker
                // code and the OS version number.
                string volName = getAllVolumes(ref diskXmlelement, stateXmlreport, ref strdiskInfofile, ref bitLockerOSDrive, ref verNum);
                objUtil.Write_Trace("AdvMonitor.StartSystemBackup() - Volumes: " + volName);

                // A verNum of exactly 6.0 is rejected and 6.1 or higher continues; unlike the
                // other early stops, this one returns false.
                if (verNum <= 6.0)
                {
                    objUtil.Write_Log(sSessionlog, "Entire Machine Backup could not be initiated as it is supported for Windows 7 and above only", 2);
                    objUtil.Write_Trace("Entire Machine Backup supported for Windows 7 and above operating system, Skipping the Backup: " + verNum.ToString());
                    File.WriteAllText(ApplicationStartupPath + "\\" + @"globalpath.txt", "3");
                    return false;
                }

                // An empty volume list ends the run. bitLockerOSDrive adds a specific reason to
                // the log only when it is "1" (span disk) or "2" (BitLocker on the OS drive); any
                // other value logs just the generic error.
                if (string.IsNullOrEmpty(volName))
                {
                    if (!string.IsNullOrEmpty(bitLockerOSDrive))
                    {
                        if (bitLockerOSDrive == "1")
                        {
                            objUtil.Write_Log(sSessionlog, "Sytem Backup failure:: Span disk found, Skipping the Backup.Reason:Shadow Copy cannot be created for disk", 2);
                            objUtil.Write_Trace("AdvMonitor.StartSystemBackup: Span disk found, Skiping the Backup");

                        }
                        else if (bitLockerOSDrive == "2")
                        {
                            objUtil.Write_Log(sSessionlog, "Sytem Backup failure:: OS drive is bit locked, Skipping the Backup.Reason:Shadow Copy cannot be created for disk", 2);
                            objUtil.Write_Trace("AdvMonitor.StartSystemBackup: Os drive is bit locked, Skiping the Backup");

                        }

                    }
                    objUtil.Write_Trace("AdvMonitor.StartSystemBackup: Volumes list is empty for disk ");
                    File.WriteAllText(ApplicationStartupPath + "\\" + @"globalpath.txt", "3");
                    objUtil.Write_Log(sSessionlog, "Error while getting volumes from disk", 2);

                    return true;
                }

                string systemBKpPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                // state.xml is passed to SystemBackUp.exe through /statefile; after a successful
                // snapshot this code waits for it and merges the disk elements into it.
                string statefile = strLocalPath + IBCOMMON + "\\" + "state.xml";
                string strState = "/statefile=" + "\"" + statefile + "\"";
                string removeSnapshot = "/r";
                string skipDenied = @"/skipdenied";
                string cmdVerbosity = "/verbosity=3";

                string getvolumes = volName;
                string diskname = string.Empty;
                // A non-empty SystemVolumes entry, read from the INI under strLocalPath, replaces
                // the getAllVolumes list, but only in the first command line.
                objUtil.ReadUserProfile(strLocalPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "SystemVolumes", ref diskname);

                if (!string.IsNullOrEmpty(diskname))
                {
                    getvolumes = diskname;
                }

                // cmdLine names the volumes directly, while cmdLine2 passes the disk info string
                // instead. cmdLine2 is used only if the first snapshot attempt leaves "3" in
                // globalpath.txt.
                string cmdLine = strState + " " + cmdVerbosity + " " + removeSnapshot + " " + skipDenied + " " + getvolumes + " ";
                string cmdLine2 = strState + " " + cmdVerbosity + " " + removeSnapshot + " " + skipDenied + " " + strdiskInfofile + " ";

                string strinc = cmdLine;
                objUtil.Write_Trace("AdvMonitor.StartSystemBackup() - strCmdLine: " + strinc);
                // The launcher lambdas capture the variable cmdArgs itself, which is reassigned to
                // cmdLine2 before the second thread is created.
                cmdArgs = strinc.ToString();
                // A VSS setup failure stops the run with the same "3" signal and a true return.
                if (!initializevss())
                {
                    objUtil.Write_Log(sSessionlog, "Sytem Backup failure. Reason: Unable to create volume shadow copy snapshots, COM Failure.", 2);
                    File.WriteAllText(ApplicationStartupPath + "\\" + @"globalpath.txt", "3");
                    objUtil.Write_Trace("error in initilaising the vss service");
                    return true;
                }

                UsnJournal.UsnProgram.GetUsnInfoForNtFsVolumes(strdiskInfofile, objUtil);

                try
                {
                    // The total is in bytes, since DriveInfo reports bytes: entries starting with
                    // C and D add each drive's TotalSize minus AvailableFreeSpace. Empty pieces,
                    // such as one after a trailing '#', are skipped.
                    long usedSpaceinMB = 0;
                    string[] volumes = strdiskInfofile.Split(new char[] { '#' });
                    foreach (string vol in volumes)
                    {
                        if (vol != string.Empty)
                        {
                            // Only the first character of each entry is used as the drive name, so
                            // every entry must begin with its drive letter.
                            DriveInfo drive = new DriveInfo(vol.Substring(0, 1));
                            usedSpaceinMB = usedSpaceinMB + (drive.TotalSize - drive.AvailableFreeSpace);
                        }
                    }
                    objUtil.WriteUserProfile(objUtil.APPDATA_PATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "EmbSize", usedSpaceinMB.ToString());
                }
                catch (Exception)
                {
                    // Any failure, for example a drive that is not ready, records EmbSize as 0
                    // rather than a partial sum.
                    int tmpSize = 0;
                    objUtil.WriteUserProfile(objUtil.APPDATA_PATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "EmbSize", tmpSize.ToString());
                }
                // SystemBackUp.exe is launched on a separate, unjoined thread so this thread can
                // keep polling for cancel and completion.
                Thread getQStatThread = new Thread(delegate ()
                {
                    LaunchSystemBkpProcess("\"" + ApplicationStartupPath + "\\" + "SystemBackUp.exe" + "\"", cmdArgs, termfile, strAdmStatus);
                });
                getQStatThread.Start();

                // Polls once a second. A "3" in the termination file means cancel: "3" is written
                // to globalpath.txt and true is returned. Otherwise the loop ends only once
                // globalpath.txt appears.
                do
                {
                    objUtil.ReadUTF8file(strLocalPath, termfile, ref sLastBackupStatus, -1);
                    if (sLastBackupStatus.Trim() == "3")
                    {
                        objUtil.Write_Trace("emb backup cancelled, breaking while loop1");
                        File.WriteAllText(ApplicationStartupPath + "\\" + @"globalpath.txt", "3");
                        return true;
                    }

                    Thread.Sleep(1000);
                } while (!File.Exists(ApplicationStartupPath + "\\" + @"globalpath.txt"));

                string errorstr = string.Empty;
                // The content of globalpath.txt decides the outcome: "3" means the snapshot
                // failed, and any other content is treated as success.
                objUtil.Read_File(ApplicationStartupPath + "\\", "globalpath.txt", Encoding.ASCII, ref errorstr);

                // After a failed first attempt, globalpath.txt is deleted so the second wait does
                // not end at once. SystemBackUp.exe then runs again with the disk info string in
                // place of the volume list.
                if (!string.IsNullOrEmpty(errorstr) && errorstr.Trim() == "3")
                {
                    objUtil.Write_Trace("error while creating the snapshots continuing with second method");
                    if (File.Exists(ApplicationStartupPath + "\\" + @"globalpath.txt"))
                        Util.DeleteFileEx(ApplicationStartupPath + "\\" + @"globalpath.txt");
                    cmdArgs = cmdLine2.ToString();
                    objUtil.Write_Trace("Continuing Fallback shadow copy with second method cmdargs::" + cmdArgs);
                    getQStatThread = new Thread(delegate ()
                    {
                        LaunchSystemBkpProcess("\"" + ApplicationStartupPath + "\\" + "SystemBackUp.exe" + "\"", cmdArgs, termfile, strAdmStatus);
                    });
                    getQStatThread.Start();

                    // Same cancel and completion polling as for the first attempt.
                    do
                    {
                        objUtil.ReadUTF8file(strLocalPath, termfile, ref sLastBackupStatus, -1);
                        if (sLastBackupStatus.Trim() == "3")
                        {
                            objUtil.Write_Trace("emb backup cancelled, breaking while loop2");
                            File.WriteAllText(ApplicationStartupPath + "\\" + @"globalpath.txt", "3");
                            return true;
                        }
                        Thread.Sleep(1000);
                    } while (!File.Exists(ApplicationStartupPath + "\\" + @"globalpath.txt"));

                    errorstr = string.Empty;
                    objUtil.Read_File(ApplicationStartupPath + "\\", "globalpath.txt", Encoding.ASCII, ref errorstr);
                    // A second "3" ends the run with true and leaves globalpath.txt in place.
                    if (!string.IsNullOrEmpty(errorstr) && errorstr.Trim() == "3")
                    {

                        objUtil.Write_Log(sSessionlog, "Entire Machine Backup failure. Reason: Unable to create volume shadow copy snapshots, COM failure.", 2);
                        objUtil.Write_Trace("error while creating the snapshots , check systembkptrce file for more info");
                        return true;
                    }
                }

                // Disk elements can be merged only once state.xml exists, so this waits for it in
                // one-second steps.
                do
                {
                    Thread.Sleep(1000);
                } while (!File.Exists(statefile));

                // The flag is cleared first so that only a failure in the merge below sets it.
                EntireMachineBackup.Instance.isDiskInfoUpdateFailed = false;

                #region update state.xml with content in statediskinfo.xml file
                try
                {
                    // The singleton receives these same List and XmlDocument objects, not copies,
                    // so the Clear after saving also empties the singleton's list.
                    EntireMachineBackup.Instance.diskXmlelement = diskXmlelement;
                    EntireMachineBackup.Instance.stateXmlreport = stateXmlreport;

                    // Load replaces the content but reuses the XmlDocument that was handed to
                    // getAllVolumes; XmlNode.AppendChild throws for a node owned by a different
                    // document.
                    stateXmlreport.Load(statefile);

                    XmlNodeList elemList = stateXmlreport.GetElementsByTagName("BriveDorCopyState");

                    foreach (XmlElement elem in diskXmlelement)
                    {
                        // Every disk element is appended under the first BriveDorCopyState node.
                        // If that node is absent, elemList[0] is null, and the catch marks the
                        // disk info update as failed.
                        elemList[0].AppendChild(elem);
                    }
                    stateXmlreport.Save(statefile);
                    diskXmlelement.Clear();
                    objUtil.AddAttributeToStateXml(Util.GetHostNameWithUUID(), "ComputerName", statefile);
                }
                catch (Exception exp)
                {
                    EntireMachineBackup.Instance.isDiskInfoUpdateFailed = true;
                    objUtil.Write_Trace("error while adding disk information to state.xml " + exp.ToString());
                }
                #endregion

                // The termination file is read once more after the merge, so a cancel that arrived
                // in the meantime is reported. strAdmStatus gets "3" for cancel and "1" otherwise,
                // written as UTF-16.
                Thread.Sleep(100);
                objUtil.ReadUTF8file(strLocalPath, termfile, ref sLastBackupStatus, -1);
                if (sLastBackupStatus.Trim() == "3")
                {
                    bUserCancelled = true;
                }
                Thread.Sleep(100);
                if (bUserCancelled)
                {
                    objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "3", Encoding.Unicode);
                }
                else
                {
                    objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "1", Encoding.Unicode);
                }

                // The block flag starts false on every run. It turns true only for the set name
                // IBMachineBkset[Local], matched ignoring case, while EMBLocalBackupBlock is on;
                // when true, the backup-count checks below are skipped.
                EntireMachineBackup.Instance.EMBBlockCurrentLocalBackup = false;
                if (sbkpsetName.ToLowerInvariant().Equals("IBMachineBkset[Local]".ToLowerInvariant()) && EntireMachineBackup.Instance.EMBLocalBackupBlock)
                {
                    EntireMachineBackup.Instance.EMBBlockCurrentLocalBackup = true;
                    objUtil.Write_SystemBkpRestrTrace("AdvMonitor: EMB Local backup using USN is blocked", Util.Operation.SystemBackup);
                }
                
                string strUser = Util.CurrentUser(objUtil.APPDATA_PATH);
                string baseFolderPath = (strLocalPath + IBCOMMON);
                if (!baseFolderPath.EndsWith(@"\"))
                    baseFolderPath = baseFolderPath + @"\";
                // embPath uses Util.CurrentUser, while the database paths use the username
                // resolved earlier. Their shape is base, user, IBACLUpload, computer name,
                // IBMachineBackup, host with UUID, then IBMetadata_db.dat or IBMetadata.dat.
                string embPath = baseFolderPath + strUser + @"\EMB";
                EntireMachineBackup.Instance.EMBdbPath = baseFolderPath + @"\" + username + @"\" + @"IBACLUpload"  + @"\" + objUtil.GetCompName(username) + @"\" + @"IBMachineBackup" + @"\" + Util.GetHostNameWithUUID() + @"\" + "IBMetadata_db.dat";
                EntireMachineBackup.Instance.EMBdbZipPath = baseFolderPath + @"\" + username + @"\" + @"IBACLUpload" + @"\" + objUtil.GetCompName(username) + @"\" + @"IBMachineBackup" + @"\" + Util.GetHostNameWithUUID() + @"\" + "IBMetadata.dat";
                // Reset to None here; every path that reaches the end sets it again to Full or
                // Incremental.
                EntireMachineBackup.Instance.OperationType = EntireMachineBackupType.None;
                List<string> driveletters = new List<string>();
                // Besides the returned volume dictionary, driveletters is filled; an empty
                // dictionary rules out an incremental backup.
                Dictionary<string, string> globalVolumes = GetVolumesFromGlobalPath(ApplicationStartupPath, driveletters);
                string ACLDirectory = baseFolderPath + @"\" + username + @"\" + @"IBACLUpload\";
                if (!Directory.Exists(ACLDirectory))
                {
                    Directory.CreateDirectory(ACLDirectory);

                }
                EntireMachineBackupProcessManager processManager = new EntireMachineBackupProcessManager();
                processManager.Compress_Directory(ACLDirectory);

                EntireMachineBackup.Instance.Initialize(ApplicationStartupPath);
                // The per-user EMB folder is removed so the incremental branch rebuilds the
                // per-drive folders from scratch.
                if (Directory.Exists(embPath + @"\"))
                {
                    Util.ForceDeleteDirectory(embPath + @"\");

                }

                string embdbOpfile = EntireMachineBackup.Instance.EnumerationFolderPath + "DBOperation.txt";
                if (File.Exists(embdbOpfile))
                {
                    Util.DeleteFileEx(embdbOpfile);
                }

                // backupCount stays 0 when local backup is blocked, and with 0 the type below can
                // only be Full, because Incremental needs backupCount > 0.
                int backupCount = 0;
                if (!EntireMachineBackup.Instance.EMBBlockCurrentLocalBackup)
                {
                    objUtil.Write_SystemBkpRestrTrace("AdvMonitor: Dedup User:" + username, Util.Operation.SystemBackup);
                    // The second argument compares the set name with IBMachineBkset ignoring case,
                    // unlike isOnlineBackup, which was set by an exact match.
                    backupCount = EntireMachineBackup.Instance.GetBackupCount(username, sbkpsetName.ToLowerInvariant() == "IBMachineBkset".ToLowerInvariant());
                    objUtil.Write_SystemBkpRestrTrace("AdvMonitor: backupCount:" + backupCount, Util.Operation.SystemBackup);
                    // A missing metadata zip or too little space for the database each downgrade
                    // the run to full by setting backupStatus to 0.
                    if (!File.Exists(EntireMachineBackup.Instance.EMBdbZipPath))
                    {
                        objUtil.Write_SystemBkpRestrTrace("AdvMonitor: EMB zip does not exist, going for full backup", Util.Operation.SystemBackup);
                        backupStatus = 0;
                    }
                    if (!IsEnoughSpaceAvailableForDB(baseFolderPath))
                    {
                        objUtil.Write_SystemBkpRestrTrace("AdvMonitor: enough space not available, going for full backup", Util.Operation.SystemBackup);
                        backupStatus = 0;
                    }
                    // ProcessDrivesForBitmapError runs only while an incremental run is still
                    // possible, and a false result also forces a full backup.
                    if ((backupStatus == 1) && (backupCount > 0))
                    {
                        if(!ProcessDrivesForBitmapError(ApplicationStartupPath, getvolumes, termfile, strAdmStatus, objUtil, globalVolumes, username, sSessionlog))
                        {
                            backupStatus = 0;
                        }
                    }
                }
                // Worked cases: status 1 with three globalVolumes entries and backupCount 2 gives
                // Incremental. Status 1 with no volumes or with backupCount 0 gives Full. Status 0
                // goes straight to Full.
                if (backupStatus == 1)
                {
                    objUtil.Write_SystemBkpRestrTrace("AdvMonitor:globalVolumes.Count:" + globalVolumes.Count, Util.Operation.SystemBackup);
                    EntireMachineBackup.Instance.OperationType = (globalVolumes.Count > 0 && backupCount > 0) ? EntireMachineBackupType.Incremental : EntireMachineBackupType.Full;
                    objUtil.Write_SystemBkpRestrTrace("AdvMonitor: EntireMachineBackup.Instance.OperationType:" + EntireMachineBackup.Instance.OperationType, Util.Operation.SystemBackup);

                    // Incremental work goes ahead only when the USN check reports that no full
                    // scan is needed; otherwise the else branch sets up a full backup.
                    if (EntireMachineBackup.Instance.OperationType == EntireMachineBackupType.Incremental && !UsnJournal.UsnProgram.CheckIfFullScanRequired(globalVolumes, objUtil, username, isOnlineBackup))
                    {
                        objUtil.Write_SystemBkpRestrTrace("AdvMonitor: System Backup considered for incremental backup of volumes:" + getvolumes, Util.Operation.SystemBackup);
                        objUtil.Write_Trace("AdvMonitor: System Backup considered for incremental backup of volumes:" + getvolumes);
                        // isEmptyBackupSet starts true and is cleared only when at least one drive
                        // letter exists; IncrementalEMBBackup waits on emptyBkpsetEvent only while
                        // it is still true.
                        EntireMachineBackup.Instance.isEmptyBackupSet = true;
                        if (driveletters.Count > 0)
                        {
                            foreach (string volume in driveletters)
                            {
                                // For a drive entry v, its folder under embPath is recreated to
                                // hold v_file1.txt, which contains the single line RESCAN in
                                // UTF-16. The drive is then registered as already enumerated, with
                                // an empty snapshot path and zero files.
                                string embVolPath = embPath + @"\" + volume;
                                if (!embVolPath.EndsWith(@"\"))
                                    embVolPath = embVolPath + @"\";
                                if (Directory.Exists(embVolPath))
                                {
                                    Util.ForceDeleteDirectory(embVolPath);
                                }
                                Util.CreateDirStructure(embVolPath);
                                using (FileStream fs = File.Open(embVolPath + '\\' + volume + "_file1.txt", FileMode.Create, FileAccess.Write, FileShare.Write))
                                {
                                    using (StreamWriter sw = new StreamWriter(fs, Encoding.Unicode))
                                    {
                                        sw.WriteLine("RESCAN");
                                    }
                                }
                                EntireMachineBackup.Instance.AddDrive(new EntireMachineBackupDriveInfo() { Drive = volume, EnumerationCompleteStatus = EnumerationStatus.Complete, SnapshotPath = "", TotalFilesCount = 0 });
                            }
                            EntireMachineBackup.Instance.isEmptyBackupSet = false;
                        }
                        // This thread is not awaited, so StartSystemBackup returns bUserCancelled
                        // while the incremental work continues.
                        Thread EMBBackupThread = new Thread(delegate ()
                        {
                            IncrementalEMBBackup(ApplicationStartupPath, getvolumes, termfile, strAdmStatus, objUtil, globalVolumes, username, isOnlineBackup, sSessionlog);
                        });
                        EMBBackupThread.Start();

                    }
                    else
                    {
                        objUtil.Write_SystemBkpRestrTrace("AdvMonitor: System Backup considered for Full backup:" + getvolumes, Util.Operation.SystemBackup);
                        objUtil.Write_Trace("AdvMonitor: System Backup considered for Full backup:" + getvolumes);
                        EntireMachineBackup.Instance.OperationType = EntireMachineBackupType.Full;
                        // The stored backup count is reset to 0 before DeleteDBFile receives both
                        // database paths and the ACL folder.
                        EntireMachineBackup.Instance.SetBackupCountForCurrentBackup(username, isOnlineBackup, 0, true);
                        DeleteDBFile(EntireMachineBackup.Instance.EMBdbZipPath, EntireMachineBackup.Instance.EMBdbPath, ACLDirectory);
                    }
                }
                else
                {
                    objUtil.Write_SystemBkpRestrTrace("AdvMonitor: System Backup considered for Full backup" + getvolumes, Util.Operation.SystemBackup);
                    objUtil.Write_Trace("AdvMonitor: System Backup considered for Full backup" + getvolumes);
                    // Same full-backup setup as above, reached when the status was 0 or was forced
                    // to 0.
                    EntireMachineBackup.Instance.OperationType = EntireMachineBackupType.Full;
                    EntireMachineBackup.Instance.SetBackupCountForCurrentBackup(username, isOnlineBackup, 0, true);
                    DeleteDBFile(EntireMachineBackup.Instance.EMBdbZipPath, EntireMachineBackup.Instance.EMBdbPath, ACLDirectory);

                }

                // Reached only after a successful snapshot; the value is true only if the
                // termination file held "3" at the check after the merge.
                return bUserCancelled;
            }
            catch (Exception ex)
            {
                // Any exception, including the one raised when sCmdArgs is null, is traced and
                // returns false.
                objUtil.Write_Trace("Error in StartSystemBackup: " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Runs on the thread started by StartSystemBackup and drives NtfsReaderSync.exe in two
        /// passes, UPDATE and then UPDATEACL, through files in EnumerationFolderPath.
        /// ntfsReaderSyncComplete.txt is the result file: this method writes FAILURE or, when
        /// nothing changed, SUCCESS into it, and otherwise waits for it to appear.
        /// </summary>
        private void IncrementalEMBBackup(string ApplicationStartupPath, string source, string termfile, string strAdmStatus, Util objUtil,
                                            Dictionary<string, string> volumes, string username, bool isOnlineBackup,string sSessionlog)
        {
            try
            {
                string ntfsReaderName = "NtfsReaderSync.exe";
                string ntfsReaderPath = ApplicationStartupPath + "\\" + ntfsReaderName;
                string ntfsDBFolder = EntireMachineBackup.Instance.EMBdbPath;
                string ntfsStatusFile = EntireMachineBackup.Instance.EnumerationFolderPath + "ntfsReaderSync.txt";
                string ntfsStatusCompleteFile = EntireMachineBackup.Instance.EnumerationFolderPath + "ntfsReaderSyncComplete.txt";
                string usnStatusFile = EntireMachineBackup.Instance.EnumerationFolderPath + "UsnStatus.txt";
                // Under the standard Windows command-line rules, a backslash right before a quote
                // escapes it. The doubled backslash after the application folder therefore yields
                // one backslash and lets the quote close the argument.
                string ntfsCmdArgs = "\"" + ntfsDBFolder + "\" \"" + ApplicationStartupPath + @"\\" + "\" \"" + EntireMachineBackup.Instance.EnumerationFolderPath + @"\" + "\" UPDATE";

                string ntfsLaunchedFile = EntireMachineBackup.Instance.EnumerationFolderPath + "ntfsLaunched.txt";
                string DBntfsFile = EntireMachineBackup.Instance.EMBdbPath + "_NTFS";
                string DBfatFile = EntireMachineBackup.Instance.EMBdbPath + "_FAT";
                // Old status files are deleted because the wait loops below treat the mere
                // existence of a file as completion.
                if (File.Exists(ntfsStatusFile))
                    Util.DeleteFileEx(ntfsStatusFile);
                if (File.Exists(ntfsStatusCompleteFile))
                    Util.DeleteFileEx(ntfsStatusCompleteFile);
                // EMBStatusPath points at the UPDATE status file now and is switched to the
                // complete file after the first pass, so FAILURE written through it lands in the
                // file of the pass being watched.
                EntireMachineBackup.Instance.EMBStatusPath = ntfsStatusFile;
                // The event is reset before the journal thread starts, so a signal left set from
                // earlier cannot release the wait below.
                EntireMachineBackup.Instance.emptyBkpsetEvent.Reset(); 
                Thread GetVolumeThread = new Thread(delegate ()
                {
                    UsnProgram.GetJournalService(volumes, objUtil, false, username, isOnlineBackup);
                });
                GetVolumeThread.Start();
                // True here only when the caller found no drive letters. The wait lasts until
                // emptyBkpsetEvent is signalled, and the flag is read again afterwards.
                if (EntireMachineBackup.Instance.isEmptyBackupSet)
                {
                    objUtil.Write_SystemBkpRestrTrace("waiting for signal to deteremine empty set or not", Util.Operation.SystemBackup);
                    EntireMachineBackup.Instance.emptyBkpsetEvent.WaitOne();
                    objUtil.Write_SystemBkpRestrTrace("signalled to deteremine empty set or not", Util.Operation.SystemBackup);
                }
                
                if (!EntireMachineBackup.Instance.isEmptyBackupSet)
                {
                    Thread getQStatThread = new Thread(delegate ()
                    {
                        LaunchDBProcess("\"" + ApplicationStartupPath + "\\" + "NtfsReaderSync.exe" + "\"", ntfsCmdArgs, termfile, strAdmStatus);

                    });
                    getQStatThread.Start();
                    // The UPDATE pass runs on its own thread, while this thread waits for
                    // UsnStatus.txt to appear.
                    do
                    {
                        Thread.Sleep(1000);

                    } while (!File.Exists(usnStatusFile));
                    // A fullscan status, matched in any case, checks the reader through
                    // IsExeRunning with true. If the database file exists, it is deleted and the
                    // backup count reset to 0; either way rescan is written back into
                    // UsnStatus.txt.
                    if (File.Exists(usnStatusFile) && File.ReadAllText(usnStatusFile).ToLowerInvariant().Contains("fullscan"))
                    {
                        Util.IsExeRunning(ntfsReaderName, true);
                        if (File.Exists(ntfsDBFolder))
                        {
                            Util.DeleteFileEx(ntfsDBFolder);
                            objUtil.Write_SystemBkpRestrTrace("AdvMonitor:IncrementalEMBBackup:fullscan case:Deleting db", Util.Operation.SystemBackup);
                            Util.DeleteFileEx(ntfsDBFolder);
                            if (File.Exists(ntfsDBFolder))
                            {
                                objUtil.Write_SystemBkpRestrTrace("AdvMonitor:IncrementalEMBBackup:fullscan case:db still exists", Util.Operation.SystemBackup);
                            }
                            EntireMachineBackup.Instance.SetBackupCountForCurrentBackup(username, isOnlineBackup, 0, true);
                        }
                        File.WriteAllText(usnStatusFile, "rescan");
                    }
                    // ntfsLaunched.txt marks that a reader pass has started; after it appears,
                    // five more seconds pass before the status file is watched.
                    do
                    {
                        Thread.Sleep(1000);

                    } while (!File.Exists(ntfsLaunchedFile));
                    Thread.Sleep(5000);
                    //wait till the process completes
                    do
                    {
                        // The loop ends when the UPDATE status file appears. If the reader is no
                        // longer running and no status file exists, FAILURE is written through
                        // EMBStatusPath, which is that same file here, so the read below sees
                        // FAILURE.
                        if(!Util.IsExeRunning(ntfsReaderName, false) && !File.Exists(ntfsStatusFile))
                        {
                            objUtil.Write_SystemBkpRestrTrace("IncrementalEMBBackup: NTFSReader is not running", Util.Operation.SystemBackup);
                            File.WriteAllText(EntireMachineBackup.Instance.EMBStatusPath, "FAILURE");
                            break;
                        }
                    } while (!File.Exists(ntfsStatusFile));
                    objUtil.Write_SystemBkpRestrTrace("IncrementalEMBBackup: NTFSReader UPDATE completed", Util.Operation.SystemBackup);

                    //after updating the NtfsDB, delete the FAT and NTFS db files
                    if (File.Exists(DBfatFile))
                    {
                        // A false result from DeleteFileEx is only logged, and the method
                        // continues either way.
                        if (!Util.DeleteFileEx(DBfatFile))
                        {
                            objUtil.Write_SystemBkpRestrTrace("IncrementalEMBBackup:UpdateForIncrementalBackup:Client FATDB exist:" + DBfatFile, Util.Operation.SystemBackup);
                        }
                        else
                        {
                            objUtil.Write_SystemBkpRestrTrace("IncrementalEMBBackup:UpdateForIncrementalBackup:FATDB deleted from client ", Util.Operation.SystemBackup);
                        }
                    }
                    if (File.Exists(DBntfsFile))
                    {
                        if (!Util.DeleteFileEx(DBntfsFile))
                        {
                            objUtil.Write_SystemBkpRestrTrace("IncrementalEMBBackup:UpdateForIncrementalBackup:client NTFSDB exist:" + DBntfsFile, Util.Operation.SystemBackup);
                        }
                        else
                        {
                            objUtil.Write_SystemBkpRestrTrace("IncrementalEMBBackup:UpdateForIncrementalBackup:NTFSDB deleted from client ", Util.Operation.SystemBackup);
                        }
                    }
                    // Removing this file keeps the UPDATEACL pass's wait for ntfsLaunched.txt from
                    // ending at once on the UPDATE pass's copy.
                    Util.DeleteFileEx(ntfsLaunchedFile);
                    Thread.Sleep(5000);
                    string resultText;
                    // The status read is retried once after five seconds. A second failure throws
                    // to the outer catch, which only traces it.
                    try
                    {
                        resultText = File.ReadAllText(EntireMachineBackup.Instance.EMBStatusPath);
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_SystemBkpRestrTrace("IncrementalEMBBackup: NTFSReader Reading of status failed:" + EntireMachineBackup.Instance.EMBStatusPath + ex.Message, Util.Operation.SystemBackup);
                        Thread.Sleep(5000);
                        resultText = File.ReadAllText(EntireMachineBackup.Instance.EMBStatusPath);
                    }
                    EntireMachineBackup.Instance.EMBStatusPath = ntfsStatusCompleteFile;
                    // On FAILURE, the text of the reader's _error.txt, if present, goes to the
                    // session log. FAILURE is then written to the complete file before returning,
                    // so UPDATEACL never runs.
                    if (resultText.Contains("FAILURE"))
                    {
                        if (File.Exists(ntfsStatusFile + "_error.txt"))
                        {
                            string errorText = File.ReadAllText(ntfsStatusFile + "_error.txt");

                            objUtil.Write_Log(sSessionlog, errorText, 2);
                        }
                        File.WriteAllText(EntireMachineBackup.Instance.EMBStatusPath, "FAILURE");
                        objUtil.Write_SystemBkpRestrTrace("IncrementalEMBBackup: Setting Failure in status " + EntireMachineBackup.Instance.EMBStatusPath, Util.Operation.SystemBackup);
                        return;
                    }
                    // The second pass reuses the arguments with UPDATEACL; the lambda captures
                    // ntfsCmdArgs, which is reassigned before this thread starts.
                    ntfsCmdArgs = "\"" + ntfsDBFolder + "\" \"" + ApplicationStartupPath + @"\\" + "\" \"" + EntireMachineBackup.Instance.EnumerationFolderPath + @"\" + "\" UPDATEACL";
                    Thread updateAclThread = new Thread(delegate ()
                    {
                        LaunchDBProcess("\"" + ApplicationStartupPath + "\\" + "NtfsReaderSync.exe" + "\"", ntfsCmdArgs, termfile, strAdmStatus);

                    });
                    updateAclThread.Start();
                    do
                    {
                        Thread.Sleep(1000);

                    } while (!File.Exists(ntfsLaunchedFile));
                    Thread.Sleep(5000);
                    //wait till the process completes
                    do
                    {
                        // In this loop EMBStatusPath and ntfsStatusCompleteFile are the same file.
                        // A reader that has stopped without leaving that file gets FAILURE written
                        // into it, which also ends the loop.
                        if (!Util.IsExeRunning(ntfsReaderName, false) && !File.Exists(EntireMachineBackup.Instance.EMBStatusPath))
                        {
                            objUtil.Write_SystemBkpRestrTrace("IncrementalEMBBackup: NTFSReader-Updateacl is not running", Util.Operation.SystemBackup);
                            File.WriteAllText(EntireMachineBackup.Instance.EMBStatusPath, "FAILURE");
                            break;
                        }
                    } while (!File.Exists(ntfsStatusCompleteFile));
                    // A missing metadata zip after UPDATEACL is only logged; the pass is still
                    // reported as completed.
                    if (!File.Exists(EntireMachineBackup.Instance.EMBdbZipPath))
                    {
                        objUtil.Write_SystemBkpRestrTrace("IncrementalEMBBackup: NTFSReader-DB does not exist:" + EntireMachineBackup.Instance.EMBdbZipPath, Util.Operation.SystemBackup);
                    }
                    objUtil.Write_SystemBkpRestrTrace("IncrementalEMBBackup: NTFSReader UPDATEACL completed", Util.Operation.SystemBackup);
                }
                else
                {
                    // No changes from the USN data means NtfsReaderSync is not run at all, and
                    // SUCCESS goes straight into the complete file.
                    objUtil.Write_SystemBkpRestrTrace("no changes found  from usn , skipping ntfsreader ", Util.Operation.SystemBackup);
                    //skip ntfsreader
                    File.WriteAllText(ntfsStatusCompleteFile, "SUCCESS");
                }
            }
            catch (Exception ex)
            {
                // An exception here is only traced; this catch writes nothing to the complete
                // file.
                objUtil.Write_Trace("Error in IncrementalEMBBackup: " + ex.Message.ToString());
            }
        }

        #endregion
    }
}
