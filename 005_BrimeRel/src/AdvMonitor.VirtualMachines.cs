/*
 * Runs virtual machine backups for two hypervisor kinds and reports the outcome through small
 * status files that other parts of the program poll. Both methods first turn a UNC destination
 * into a usable drive. They look it up in saved map information and then in the map drive list,
 * connect it with a net use call, and check that the folder exists and can be written. If this
 * fails they write a code to map_perm.txt and return. Both then run the backup, either in-process,
 * as a separate exe or on a worker thread, and poll the shared termfile for the value "3", which
 * cancels the run. Each method returns true only when that cancellation happened.
 */
using System;
using System.Collections.Generic;

namespace BrimeRel
{
    partial class AdvMonitor
    {
        /// <summary>
        /// Backs up one Hyper-V machine described by HypervInput.dat under strLocalPath. The backup
        /// runs in-process when the machine's configuration version is 8 or more, and otherwise by
        /// launching sExePathAndName with cmdline. cmdline also serves as the network share prefix
        /// that is swapped for a drive letter. Returns true only when the termfile held "3" and the
        /// run was cancelled. A finished backup, a failure and an exception all return false, and
        /// the status file named by strAdmStatus tells them apart.
        /// </summary>
        public bool StartHyperVBackup(string sExePathAndName, string cmdline, string termfile, string strAdmStatus, string sSessionFile)
        {
            // Stays false unless a cancel is seen, so every early return and every failure gives
            // false to the caller.
            bool ishypervbkpcancel = false;
            try
            {
                string strBackupDestPath = string.Empty;
                string sLogFile_vmware = string.Empty;
                string strCommand = string.Empty;
                string driveLetter = string.Empty;
                string strPrintVersion = string.Empty;
                
                bool bAutomatic = false;

                // Reduces the exe path to its bare file name so the polling loop can find the
                // process by name. For example, "C:\Tools\hv.exe" becomes "\hv.exe" after
                // Substring and "hv.exe" after the trim. A path with no backslash makes
                // LastIndexOf return -1, Substring throws, and the outer catch writes "ERROR".
                string sExe = sExePathAndName.TrimEnd(new char[] { '\\' });
                sExe = sExe.Substring(sExe.LastIndexOf('\\'));
                sExe = sExe.Trim(new char[] { '\\' });
                sExe = sExe.Replace("\"", "");

                // An empty session file lets CreateTimeStampFile fill in a log name through the
                // ref argument. Otherwise all log lines go to the caller's session file.
                if (string.IsNullOrEmpty(sSessionFile))
                {
                    IDComponent.Utility.Util.CreateTimeStampFile(ref sLogFile_vmware);
                }
                else
                {
                    sLogFile_vmware = sSessionFile;
                }

                objUtil.Write_Trace("StartHyperVBackup Parameters -  " + sExePathAndName + " cmdline: " + cmdline + " termfile: " + termfile + " strAdmStatus: " + strAdmStatus);
                strCommand = cmdline;

                try
                {
                    // Only the first line of HypervInput.dat is read. Its fields are split on the
                    // backspace character, and empty fields are dropped, which shifts every later
                    // index.
                    List<string> lstVMMachines = new List<string>();

                    //Read input file.
                    if (System.IO.File.Exists(strLocalPath + "HypervInput.dat"))
                    {
                        string[] words = System.IO.File.ReadAllLines(strLocalPath + "HypervInput.dat")[0].Split(new char[] { '\b' }, StringSplitOptions.RemoveEmptyEntries);

                        // A second field is needed before the machine list can be built. words[1]
                        // is used as the host address for the VM listing, as the vmid for the
                        // configuration version lookup and in the in-process backup call.
                        if (words.Length > 1)
                        {
                            string ipaddress = words[1];

                            // Tries the Hyper-V WMI namespaces \root\virtualization and then
                            // \root\virtualization\v2 with GetVMMachines_Path. If both give
                            // nothing, it tries GetVMMachines_path1 in the same order. The first
                            // non-empty list wins.
                            lstVMMachines = IDComponent.AdvanceBackup.HyperV.HyperVUtil.GetVMMachines_Path(@"\root\virtualization", ipaddress);
                            if (lstVMMachines == null || lstVMMachines.Count <= 0)
                                lstVMMachines = IDComponent.AdvanceBackup.HyperV.HyperVUtil.GetVMMachines_Path(@"\root\virtualization\v2", ipaddress);

                            if (lstVMMachines == null || lstVMMachines.Count <= 0)
                            {
                                lstVMMachines = IDComponent.AdvanceBackup.HyperV.HyperVUtil.GetVMMachines_path1(@"\root\virtualization", ipaddress);
                                if (lstVMMachines == null || lstVMMachines.Count <= 0)
                                    lstVMMachines = IDComponent.AdvanceBackup.HyperV.HyperVUtil.GetVMMachines_path1(@"\root\virtualization\v2", ipaddress);
                            }
                            // Writes the found VM paths to HypervPaths.txt. If the list is still
                            // null here, WriteAllLines throws, the catch below handles it, and the
                            // run ends with status "3".
                            System.IO.File.WriteAllLines(strLocalPath + "HypervPaths.txt", lstVMMachines);
                        }

                        // words[7] is the backup destination, so the line must hold at least eight
                        // non-empty fields. With fewer fields the index throws, the inner catch
                        // traces it, and the status becomes "3".
                        string strBackupSetDestPath = words[7];

                        //first of all check if destination path is map drive or physical path.
                        if (strBackupSetDestPath.StartsWith("\\\\"))
                        {
                            // isFound marks a match in the saved map information and isFound1 a
                            // match in the map drive list. If neither is set, the run stops and
                            // map_perm.txt gets "2".
                            bool isFound = false;
                            bool isFound1 = false;

                            // The share searched for is cmdline without trailing backslashes. The
                            // same value is later replaced in the destination by the connected
                            // drive letter.
                            string destPathToSearch = strCommand.TrimEnd(new char[] { '\\' });

                            // If the lookup comes back with an empty UNCPath, it is repeated with
                            // the toggled address or host form of the path, so a share saved under
                            // the other form is still found.
                            var file = objUtil.ReadMapInformation(string.Empty, destPathToSearch);
                            if (string.IsNullOrEmpty(file.UNCPath))
                            {
                                var newPath = objUtil.ToggleIPAddressHostName(destPathToSearch);
                                file = objUtil.ReadMapInformation(string.Empty, newPath);
                            }

                            if (file != null && !string.IsNullOrEmpty(file.DriveLetter))
                            {
                                isFound = true;
                                string umappedUNCPath = string.Empty;
                                List<string> errorMsgLinesList = new List<string>();
                                // Connects the share with the saved credentials and fills
                                // driveLetter. On failure the highest-priority error line is
                                // logged, map_perm.txt gets "3", and the method returns at once.
                                // That return skips the status file write at the end.
                                if (!objUtil.CheckNetUseCommand(destPathToSearch.TrimEnd(new char[] { '\\' }), file.UserName, file.Password, ref errorMsgLinesList, ref driveLetter, ""))
                                {
                                    string strerror = objUtil.GetErrorByPriority(errorMsgLinesList);
                                    string errmsg = "Unable to continue HyperV backup. Reason: Unable to connect to network drive : " + driveLetter + " Error: " + strerror;
                                    objUtil.Write_Trace(errmsg + " Because of Net Use error.");
                                    objUtil.Write_Log(sLogFile_vmware, errmsg, 2);


                                    System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\map_perm.txt", "3");
                                    return false;
                                }
                                System.Threading.Thread.Sleep(100);
                                // Swaps the share prefix for the drive letter and keeps exactly
                                // one trailing backslash. For example, a destination of
                                // "\\srv\share\HV" with cmdline "\\srv\share" and driveLetter "Z:"
                                // becomes "Z:\HV\".
                                strBackupSetDestPath = strBackupSetDestPath.Replace(strCommand.Trim(), driveLetter.Trim());
                                System.Threading.Thread.Sleep(100);
                                strBackupSetDestPath = strBackupSetDestPath.TrimEnd(new char[] { '\\' }) + "\\";
                            }

                            // Falls back to the map drive list only when the saved map information
                            // gave no drive letter.
                            if (!isFound)
                            {
                                objUtil.Write_Trace("[AdvMonitor.StartHyperVBackup()] : Did not find map data in First file. Trying in second file.");
                                List<IDComponent.Utility.MapDetails> objMapList = objUtil.GetMapDriveDetails();
                                string strSourcePath = strCommand.TrimEnd(new char[] { '\\' });

                                // Each entry is compared case-insensitively, first as given and
                                // then in toggled form. Every entry that matches runs its own net
                                // use, and a later match overwrites driveLetter.
                                foreach (IDComponent.Utility.MapDetails itemMap in objMapList)
                                {
                                    string mapPath = itemMap.RemotePath;
                                    mapPath = mapPath.TrimEnd(new char[] { '\\' });
                                    
                                    string strTarget = strSourcePath;
                                    if (strTarget.ToLowerInvariant() != mapPath.ToLowerInvariant())
                                    {
                                        strTarget = objUtil.ToggleIPAddressHostName(strSourcePath);
                                    }

                                    // After the first match has replaced the share prefix, the
                                    // destination no longer contains cmdline. A second match
                                    // therefore leaves the path unchanged even if it returns a
                                    // different drive letter.
                                    if (strTarget.ToLowerInvariant() == mapPath.ToLowerInvariant())
                                    {
                                        isFound1 = true;
                                        string umappedUNCPath = string.Empty;
                                        List<string> errorMsgLinesList = new List<string>();
                                        if (!objUtil.CheckNetUseCommand(strSourcePath.TrimEnd(new char[] { '\\' }), itemMap.UserName, itemMap.Password, ref errorMsgLinesList, ref driveLetter, ""))
                                        {
                                            string strerror = objUtil.GetErrorByPriority(errorMsgLinesList);
                                            string errmsg = "Unable to continue HyperV backup. Reason: Unable to connect to network drive : " + driveLetter + " Error: " + strerror;
                                            objUtil.Write_Trace(errmsg + " Because of Net Use error.");
                                            objUtil.Write_Log(sLogFile_vmware, errmsg, 2);

                                            System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\map_perm.txt", "3");
                                            return false;
                                        }

                                        strBackupSetDestPath = strBackupSetDestPath.Replace(strCommand.Trim(), driveLetter.Trim());
                                        strBackupSetDestPath = strBackupSetDestPath.TrimEnd(new char[] { '\\' }) + "\\";
                                    }
                                }
                            }

                            // Neither lookup found the share, so there are no credentials to
                            // connect with. map_perm.txt gets "2" and the method returns before
                            // any backup starts.
                            if (!isFound && !isFound1)
                            {
                                string errmsg = "Unable to continue HyperV backup. Reason: Unable to connect to network drive : " + strCommand;
                                objUtil.Write_Trace(errmsg + " Because Mapped drive details file not found.");
                                objUtil.Write_Log(sLogFile_vmware, errmsg, 2);
                                System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\map_perm.txt", "2");
                                return false;
                            }
                            // The directory, existence and write-access checks run only for UNC
                            // destinations. A local destination goes to the backup without them.
                            if (!System.IO.Directory.Exists(strBackupSetDestPath))
                            {
                                try
                                {
                                    System.IO.Directory.CreateDirectory(strBackupSetDestPath);
                                }
                                catch (Exception ex)
                                {
                                    objUtil.Write_Log(sLogFile_vmware, "HyperV Backup: Error while creating the directory: " + strBackupSetDestPath + "\\ Reason: " + ex.Message.ToString(), 2);
                                    objUtil.Write_Trace("AdvMonitor.StartHyperVBackup() - Error in CreateDirectory:  " + strBackupSetDestPath + " Reason: " + ex.ToString());
                                    return false;
                                }
                            }

                            if (!System.IO.Directory.Exists(strBackupSetDestPath))
                            {
                                objUtil.Write_Log(sLogFile_vmware, "HyperV Backup: Unable to create the directory: " + strBackupSetDestPath, 2);
                                objUtil.Write_Trace("AdvMonitor.StartHyperVBackup(): HyperV Backup: Unable to create the directory: " + strBackupSetDestPath);
                                return false;
                            }
                            // A folder that exists but cannot be written stops the run and writes
                            // "1" to map_perm.txt. That makes three distinct codes: "1" here, "2"
                            // for no map entry and "3" for a net use failure.
                            if (!objUtil.ChkforWriteAccess_Folder(strBackupSetDestPath))
                            {
                                objUtil.Write_Log(sLogFile_vmware, "HyperV Backup: Unable to continue backup. Reason: Permission denied to the path: " + strBackupSetDestPath, 2);
                                objUtil.Write_Trace("AdvMonitor.StartHyperVBackup(): HyperV Backup: Unable to continue backup. Reason: Permission denied to the path: " + strBackupSetDestPath);
                                System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\map_perm.txt", "1");
                                return false;
                            }
                        }

                        objUtil.Write_Trace("[StartHyperVBackup()] : destinationPath: " + strBackupSetDestPath);
                        //Read configuation version.
                        string err = string.Empty;
                        // config_version stays 0 when the version string is empty, when err is set
                        // or when parsing fails. In each of those cases the external exe is used.
                        float config_version = 0.0f;
                        string str_config_version = Hyperv.vmbackup.get_VmConfigurationVersion(words[1], ref err);

                        //Convert to float.
                        if (!string.IsNullOrEmpty(str_config_version))
                        {
                            if (string.IsNullOrEmpty(err))
                            {
                                try
                                {
                                    // Parsing with en-US culture makes a value such as "8.0" read
                                    // as eight whatever the thread culture is. Under a
                                    // comma-decimal culture it would otherwise fail and fall back
                                    // to 0.
                                    config_version = float.Parse(str_config_version, new System.Globalization.CultureInfo("en-US"));
                                }
                                catch (Exception)
                                {
                                    config_version = 0.0f;
                                }
                            }
                        }
                        objUtil.Write_Trace("AdvMonitor.StartHyperVBackup():: Configuration Version: " + str_config_version);
                        // The check below uses the parsed version: 8 or more runs the in-process
                        // backup, and anything lower, including the fallback 0, launches the
                        // external exe.
                        objUtil.Write_Trace("AdvMonitor.StartHyperVBackup():: Configuration Version Error: " + (string.IsNullOrEmpty(err) ? "No error." : err));

                        //Check whether the HyperV machine configuration version is greater than equals to 8.
                        if (config_version >= 8.0f)
                        {
                            try
                            {
                                err = string.Empty;
                                //Use new method for hyperV > = 2012.
                                Hyperv.vmbackup obj = new Hyperv.vmbackup();
                                // words[0] is the VM name and words[1] the VM id passed to
                                // vm_backup, which writes into the drive-letter destination built
                                // above.
                                objUtil.Write_Trace("AdvMonitor.StartHyperVBackup():: Parameters for obj.vm_backup: vmname: " + words[0] + " vmid: " + words[1] + " backupfolder: " + strBackupSetDestPath);
                                objUtil.Write_Trace("Before calling obj.vm_backup() in AdvMonitor.StartHyperVBackup()");
                                // vm_backup runs synchronously on this thread, so the termfile is
                                // not checked while it runs. A cancel is only seen after it
                                // returns.
                                obj.vm_backup(words[0], words[1], strBackupSetDestPath, ref err);
                                objUtil.Write_Trace("After calling obj.vm_backup() in AdvMonitor.StartHyperVBackup()");
                                if (!string.IsNullOrEmpty(err))
                                    objUtil.Write_Trace("AdvMonitor.StartHyperVBackup():: obj.vm_backup error: " + err);
                                // Success here means vm_backup left err empty. That is the only
                                // signal taken from the in-process backup.
                                bAutomatic = string.IsNullOrEmpty(err);

                                //Read the termfile
                                string sFlag = string.Empty;
                                // A termfile value of "3" after the backup overrides success.
                                // Status "3" is written at once, and ishypervbkpcancel makes the
                                // method return true.
                                objUtil.ReadUTF8file(strLocalPath, termfile, ref sFlag, -1);
                                if (sFlag.Trim() == "3")
                                {
                                    objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "3", System.Text.Encoding.Unicode);
                                    bAutomatic = false;
                                    ishypervbkpcancel = true;
                                }
                            }
                            catch (Exception e)
                            {
                                objUtil.Write_Trace("Eoor in AdvMonitor.StartHyperVBackup() for DLL call:: " + e.Message.ToString());
                            }
                        }
                        else
                        {
                            try
                            {
                                // Starts the exe hidden, with no shell and no error dialog.
                                // Because UseShellExecute is false, the "runas" verb has no effect
                                // on how it starts.
                                System.Diagnostics.ProcessStartInfo p_info = new System.Diagnostics.ProcessStartInfo(sExePathAndName, cmdline);
                                p_info.UseShellExecute = false;
                                p_info.ErrorDialog = false;
                                p_info.CreateNoWindow = true;
                                p_info.RedirectStandardOutput = false;
                                p_info.Verb = "runas";
                                p_info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                                System.Diagnostics.Process process = System.Diagnostics.Process.Start(p_info);
                                // bAutomatic is set as soon as the exe starts. The polling loop
                                // below can only clear it through a cancel.
                                bAutomatic = true;
                                bool bStatus = false;
                                string termstatus = string.Empty;
                                // Polls once a second. The loop ends when IsExeRunning no longer
                                // reports the exe by name, or when the termfile holds "3".
                                do
                                {
                                    bStatus = IDComponent.Utility.Util.IsExeRunning(sExe, false);
                                    System.Threading.Thread.Sleep(1000);

                                    string sFlag = string.Empty;
                                    objUtil.ReadUTF8file(strLocalPath, termfile, ref sFlag, -1);
                                    if (sFlag.Trim() == "3")
                                    {
                                        // On cancel, IsExeRunning is called with true. If that
                                        // reports false, it is tried again with the lowercase name
                                        // and the started process is killed. Any error from Kill
                                        // is ignored because the process may already have exited.
                                        bStatus = IDComponent.Utility.Util.IsExeRunning(sExe, true);
                                        if (!bStatus)
                                        {
                                            bStatus = IDComponent.Utility.Util.IsExeRunning(sExe.ToLowerInvariant(), true);
                                            System.GC.Collect();
                                            try
                                            {
                                                process.Kill();
                                            }
                                            catch { }
                                        }

                                        // The cancel writes status "3" right away, and the final
                                        // write below repeats it because bAutomatic is now false.
                                        objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "3", System.Text.Encoding.Unicode);
                                        bAutomatic = false;
                                        ishypervbkpcancel = true;
                                        break;
                                    }
                                } while (bStatus);
                            }
                            catch (Exception e)
                            {
                                objUtil.Write_Trace("Eoor in AdvMonitor.StartHyperVBackup() for Launch exe:: " + e.Message.ToString());
                            }
                        }
                    }
                    else
                    {
                        // The trace prints the result of File.Exists, which is always False in
                        // this branch, followed by the text "File not found".
                        objUtil.Write_Trace("AdvMonitor.StartHyperVBackup(): " + System.IO.File.Exists(strLocalPath + "HypervInput.dat").ToString() + " File not found");
                    }
                }
                catch (Exception e)
                {
                    objUtil.Write_Trace("Eoor in AdvMonitor.StartHyperVBackup() for HyperV:: " + e.Message.ToString());
                }
                System.Threading.Thread.Sleep(100);
                // bAutomatic is true only after the exe was started, or the in-process backup
                // returned no error, and not cancelled, so status "1" means the backup ran to the
                // end. Every other path, including all early failures caught above, writes "3".
                // The early returns skip this step and write no status.
                if (bAutomatic)
                {
                    objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "1", System.Text.Encoding.Unicode);
                }
                else
                {
                    objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "3", System.Text.Encoding.Unicode);
                }
            }
            catch (Exception e)
            {
                // Only an exception thrown outside the inner try, such as while extracting the exe
                // name, reaches here. The status file then gets "ERROR" instead of "1" or "3".
                objUtil.WriteFile(this.strLocalPath + this.IBCOMMON + "\\", strAdmStatus, "ERROR", System.Text.Encoding.Unicode);
                objUtil.Write_Trace("ERROR StartHyperVBackup():" + e.ToString());
            }
            // True only after a termfile cancel, whether in-process or from the exe loop.
            return ishypervbkpcancel;
        }

        /// <summary>
        /// Backs up every VM listed in the backup set data file to one destination, one VM at a
        /// time. Each VM runs DoVMwareBackup on a worker thread that is polled for cancellation.
        /// sCmdArgs carries backspace-separated paths. Returns false on any setup failure,
        /// exception or normal finish, and true only when the user cancelled. The finally block
        /// disconnects the network drive on every exit.
        /// </summary>
        public bool StartVMwareBackup(string sCmdArgs, string termfile, string strAdmStatus, string sSessionFile)
        {
            string sServerIP = string.Empty;
            string sDataCentre = string.Empty;
            string sVmIP = string.Empty;
            string sPort = string.Empty;
            string sUsername = string.Empty;
            string sPassword = string.Empty;
            string sDestPath = string.Empty;
            string vmname = string.Empty;
            string vmxpath = string.Empty;
            string strVMSize = string.Empty;
            string strLogLine = string.Empty;
            string sData = string.Empty;
            long lnDiskFreeSpace = 0;
            long nVmSize = 0;
            string sVmdkName = string.Empty;
            // ishypervbkpcancel is set when the termfile shows "3". Once set, the current VM is
            // allowed to finish and all later VMs are skipped.
            bool ishypervbkpcancel = false;
            string strBackupSetDestPath = string.Empty;
            string strFileDataPath = string.Empty;
            string sSessionlog = string.Empty;
            string strBackupSetDestPath_ORG = string.Empty;
            string destPathDisplay = string.Empty;
            string driveLetter = string.Empty;

            try
            {
                // Fields are: 0 the destination, 1 the backup set path with a [local] or [both]
                // style suffix, 2 the session log, 3 the folder holding the bin and bin 6.5 trace
                // files, 4 the VM data file, and 5 an optional display path. With five or fewer
                // fields, all of them stay empty strings.
                string[] words = sCmdArgs.Split(new char[] { '\b' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length>4)
                {
                    sDestPath = words[0];
                    strBackupSetDestPath = words[1];
                    sSessionlog = words[2];
                    strBackupSetDestPath_ORG = words[3];
                    strFileDataPath = words[4];
                    // Without a sixth field, a UNC destination is its own display path. A local
                    // destination leaves destPathDisplay empty, so the finally block does not
                    // disconnect anything.
                    if (words.Length > 5)
                    {
                        destPathDisplay = words[5];
                    }
                    else if (sDestPath.StartsWith(@"\\"))
                    {
                        destPathDisplay = sDestPath;
                    }
                }

                //Extracting each VM details from VMData file
                List<IDComponent.Utility.Util.VMListDeatils> VMDataList = objUtil.GetVMwareBackupsetContent(strFileDataPath, strBackupSetDestPath);

                // Nothing to back up returns false before any log or status file is touched.
                if (VMDataList == null || VMDataList.Count <= 0)
                    return false;

                if (string.IsNullOrEmpty(sSessionFile))
                {
                    IDComponent.Utility.Util.CreateTimeStampFile(ref sSessionlog);
                }
                else
                {
                    sSessionlog = sSessionFile;
                }

                string versionStringVMWare = "[HEADER:]";

                objUtil.Write_Log(sSessionlog, versionStringVMWare, 0);

                //Do VDDK check here (while backup start)
                try
                {
                    IDComponent.TCP.ProgressType prgType;

                    // The progress type depends on whether the backup set path ends in [local] or
                    // [both], ignoring case. It is passed to the VDDK checks below.
                    if (strBackupSetDestPath.ToLowerInvariant().EndsWith("[local]") || strBackupSetDestPath.ToLowerInvariant().EndsWith("[both]"))
                    {
                        prgType = IDComponent.TCP.ProgressType.VMwareBackupLocalVdll;
                    }
                    else
                    {
                        prgType = IDComponent.TCP.ProgressType.VMwareBackupvDll;
                    }

                    // Only the first VM's version decides which VDDK files are checked. All VMs in
                    // the list are then backed up with that choice.
                    string sVMVersion = VMDataList[0].vmSrvDetails.VMVersion;

                    //Call common method to download all(vdll, vddk zip and 6.5 vddk zip) files of specific customer
                    if (string.IsNullOrEmpty(sVMVersion))
                    {
                        // An empty version runs CheckVddkFileExistVCenter. A known version runs
                        // CheckVddkFileExist for that version. A false result from either stops
                        // the backup.
                        objUtil.Write_Trace("VMversion is empty in StartVMwareBackup. Hence downloading both 5.5 and 6.5 vddk zip files");
                        if (!AdvanceBackup.AdvanceBackupInterface.CheckVddkFileExistVCenter(prgType))
                        {
                            objUtil.Write_Trace("AdvMonitor.StartVMwareBackup: Error in CheckVddkFileExistVCenter()");
                            return false;
                        }
                    }
                    else
                    {
                        objUtil.Write_Trace("VMversion in StartVMwareBackup for downloading vddk zip file: " + sVMVersion);
                        if (!AdvanceBackup.AdvanceBackupInterface.CheckVddkFileExist(sVMVersion, prgType))
                        {
                            objUtil.Write_Trace("AdvMonitor.StartVMwareBackup: Error in CheckVddkFileExist()");
                            return false;
                        }
                    }

                    AdvanceBackup.AdvanceBackupInterface.CopyVMwareExe();
                }
                catch (Exception ex)
                {
                    // An exception in the VDDK check or in CopyVMwareExe is only traced, and the
                    // backup goes on. Only an explicit false result stops it.
                    objUtil.Write_Trace("Error in AdvMonitor.StartVMwareBackup Check for vddk: " + ex.ToString());
                }

                if (sDestPath.StartsWith(@"\\"))
                {
                    // The display path, not the destination, is looked up in the map information
                    // and later replaced by the drive letter. This lets a destination that is a
                    // subfolder of the mapped share resolve correctly.
                    string destPathToSearch = destPathDisplay.TrimEnd(new char[] { '\\' });
                    var file = objUtil.ReadMapInformation(string.Empty, destPathToSearch);
                    if (string.IsNullOrEmpty(file.UNCPath))
                    {
                        var newPath = objUtil.ToggleIPAddressHostName(destPathToSearch);
                        file = objUtil.ReadMapInformation(string.Empty, newPath);
                    }
                    bool isFound = false;
                    bool isFound1 = false;

                    if (file != null && !string.IsNullOrEmpty(file.DriveLetter))
                    {
                        isFound = true;
                        string umappedUNCPath = string.Empty;
                        List<string> errorMsgLinesList = new List<string>();
                        // Connects through CheckNetUseCommand_upload. On failure, map_perm.txt
                        // gets "3" and the method returns false. The finally block still runs the
                        // disconnect.
                        if (!objUtil.CheckNetUseCommand_upload(destPathToSearch, file.UserName, file.Password, ref errorMsgLinesList, ref driveLetter, ""))
                        {
                            string strerror = objUtil.GetErrorByPriority(errorMsgLinesList);
                            string errmsg = "Unable to continue VMware backup. Reason: Unable to connect to network drive : " + driveLetter + " Error: " + strerror;
                            objUtil.Write_Trace(errmsg + " Because of Net Use error.");
                            objUtil.Write_Log(sSessionlog, errmsg, 2);


                            System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\map_perm.txt", "3");
                            return false;
                        }

                        // For example, destination "\\nas\vm\backups" with display path "\\nas\vm"
                        // and driveLetter "Z:" becomes "Z:\backups\".
                        sDestPath = sDestPath.Replace(destPathDisplay, driveLetter);
                        sDestPath = sDestPath.TrimEnd(new char[] { '\\' }) + "\\";
                    }

                    if (!isFound)
                    {
                        objUtil.Write_Trace("[AdvMonitor.StartVMwareBackup()] : Did not find map data in First file. Trying in second file.");
                        List<IDComponent.Utility.MapDetails> objMapList = objUtil.GetMapDriveDetails();
                        string strSourcePath = destPathDisplay.TrimEnd(new char[] { '\\' });

                        // Matching works as in the Hyper-V path: case-insensitive, with a toggled
                        // retry for each entry. Every matching entry connects again and overwrites
                        // driveLetter.
                        foreach (IDComponent.Utility.MapDetails itemMap in objMapList)
                        {
                            string mapPath = itemMap.RemotePath;
                            mapPath = mapPath.TrimEnd(new char[] { '\\' });

                            string strTarget = strSourcePath;
                            if (strTarget.ToLowerInvariant() != mapPath.ToLowerInvariant())
                            {
                                strTarget = objUtil.ToggleIPAddressHostName(strSourcePath);
                            }

                            if (strTarget.ToLowerInvariant() == mapPath.ToLowerInvariant())
                            {
                                isFound1 = true;
                                string umappedUNCPath = string.Empty;
                                List<string> errorMsgLinesList = new List<string>();
                                if (!objUtil.CheckNetUseCommand_upload(strSourcePath.TrimEnd(new char[] { '\\' }), itemMap.UserName, itemMap.Password, ref errorMsgLinesList, ref driveLetter, ""))
                                {
                                    string strerror = objUtil.GetErrorByPriority(errorMsgLinesList);
                                    string errmsg = "Unable to continue VMware backup. Reason: Unable to connect to network drive : " + driveLetter + " Error: " + strerror;
                                    objUtil.Write_Trace(errmsg + " Because of Net Use error.");
                                    objUtil.Write_Log(sSessionlog, errmsg, 2);

                                    System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\map_perm.txt", "3");
                                    return false;
                                }

                                // Only connections made from the map drive list are recorded in
                                // Util.nUncPaths, and each drive letter is added only once. A
                                // drive connected from the saved map information is not added.
                                if (!IDComponent.Utility.Util.nUncPaths.Contains(driveLetter))
                                {
                                    objUtil.Write_Trace("(2)Adding new connection to list 'Util.nUncPath'. Connection:" + driveLetter);
                                    IDComponent.Utility.Util.nUncPaths.Add(driveLetter);
                                }

                                sDestPath = sDestPath.Replace(destPathDisplay, driveLetter);
                                sDestPath = sDestPath.TrimEnd(new char[] { '\\' }) + "\\";

                            }
                        }
                    }

                    // No map entry for the share means no credentials, so map_perm.txt gets "2"
                    // and the backup stops.
                    if (!isFound && !isFound1)
                    {
                        string errmsg = "Unable to continue VMware backup. Reason: Unable to connect to network drive : " + destPathDisplay;
                        objUtil.Write_Trace(errmsg + " Because Mapped drive details file not found.");
                        objUtil.Write_Log(sSessionlog, errmsg, 2);
                        System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\map_perm.txt", "2");
                        return false;
                    }

                    // Creates the mapped folder, checks again that it exists, then checks write
                    // access. The same map_perm.txt code "1" as in the Hyper-V path marks a
                    // permission failure.
                    if (!System.IO.Directory.Exists(sDestPath))
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(sDestPath);
                        }
                        catch (Exception ex)
                        {
                            objUtil.Write_Log(sSessionlog, "Vmware Backup: Error while creating the directory: " + sDestPath + "\\ Reason: " + ex.Message.ToString(), 2);
                            objUtil.Write_Trace("AdvMonitor.StartVMwareBackup() - Error in CreateDirectory:  " + sDestPath + " Reason: " + ex.ToString());
                            return false;
                        }
                    }

                    if (!System.IO.Directory.Exists(sDestPath))
                    {
                        objUtil.Write_Log(sSessionlog, "VMware Backup: Unable to create the directory: " + sDestPath, 2);
                        objUtil.Write_Trace("AdvMonitor.StartVMwareBackup(): VMware Backup: Unable to create the directory: " + sDestPath);
                        return false;
                    }
                    if (!objUtil.ChkforWriteAccess_Folder(sDestPath))
                    {
                        objUtil.Write_Log(sSessionlog, "VMware Backup: Unable to continue backup. Reason: Permission denied to the path: " + sDestPath, 2);
                        objUtil.Write_Trace("AdvMonitor.StartVMwareBackup(): VMware Backup: Unable to continue backup. Reason: Permission denied to the path: " + sDestPath);
                        System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\map_perm.txt", "1");
                        return false;
                    }
                }

                // Local destinations get the same single trailing backslash here, so later paths
                // such as viminfo.ini are built on one form.
                sDestPath = sDestPath.TrimEnd(new char[] { '\\' }) + @"\";
                try
                {


                    // Exceptions from the existence checks and file deletions in this block are
                    // swallowed by the empty catch. A folder that still cannot be used is caught
                    // by the write-access check after it. A failed CreateDirectory, however,
                    // returns false at once.
                    if (!System.IO.Directory.Exists(sDestPath))
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(sDestPath);
                        }
                        catch (Exception ex)
                        {
                            objUtil.Write_Log(sSessionlog, "VMware Backup: Error while creating the directory: " + sDestPath + " Reason: " + ex.Message.ToString(), 2);
                            objUtil.Write_Trace("AdvanceBackupInterface.StartVMwareBackup() - Error in CreateDirectory:  " + sDestPath + " Reason: " + ex.ToString());
                            return false;
                        }
                    }

                    // Removes cancel markers left by an earlier run, so a stale
                    // sch_term_vmware.txt cannot cancel this backup at its start.
                    if (System.IO.File.Exists(strLocalPath + "\\sch_term_vmware.txt"))
                    {
                        System.IO.File.Delete(strLocalPath + "\\sch_term_vmware.txt");
                    }

                    if (System.IO.File.Exists(strLocalPath + "\\sch_term_vmware_cmp.txt"))
                    {
                        System.IO.File.Delete(strLocalPath + "\\sch_term_vmware_cmp.txt");
                    }
                }
                catch{}

                // This write check covers local destinations, which skipped the UNC block, and
                // checks UNC ones a second time.
                if (!objUtil.ChkforWriteAccess_Folder(sDestPath))
                {
                    objUtil.Write_Trace("Error: Unable to continue VMware backup. Reason: Write permission denied to the folder: " + sDestPath);
                    objUtil.Write_Log(sSessionlog, "Error: Unable to continue VMware backup. Reason: Write permission denied to the folder: " + sDestPath, 2);
                    System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\map_perm.txt", "1");
                    return false;
                }
                // viminfo.ini in the destination stores the first VM's login type, trimmed and
                // lowercased, and resets chk_cancel to "0". The cancel branch below sets
                // chk_cancel to "1".
                objUtil.WriteUserProfile(sDestPath, string.Format("\\{0}", "\\viminfo.ini"), "vmbackup", "LoginType", VMDataList[0].vmSrvDetails.LoginType.Trim().ToLowerInvariant());
                objUtil.WriteUserProfile(sDestPath, string.Format("\\{0}", "\\viminfo.ini"), "vmbackup", "chk_cancel", "0");

                objUtil.Write_Trace("Started VMware Backup to " + sDestPath);
                objUtil.Write_Log(sSessionlog, "Started VMware Backup to " + sDestPath, 6);
                string BriveDorVMwareFile = "vmdisk.exe";
                string BriveDorVMwareFile65 = "vmdisk6.5.exe";
                // The VM fields are copied into locals declared outside the loop, and the worker
                // thread's lambda captures those variables. The wait loop must end before the next
                // iteration reassigns them.
                foreach (IDComponent.Utility.Util.VMListDeatils lstItem in VMDataList)
                {
                    sDataCentre = lstItem.vm_datacentre;
                    sVmIP = lstItem.vm_ip;
                    sServerIP = lstItem.vmSrvDetails.Server;
                    sPort = lstItem.vmSrvDetails.Port;
                    sUsername = lstItem.vmSrvDetails.Username;
                    sPassword = lstItem.vmSrvDetails.Password;
                    vmname = lstItem.vm_name;
                    vmxpath = lstItem.vm_vmxpath;
                    strVMSize = lstItem.vm_size;

                    // Free space is read again for each VM, so space used by earlier VMs in this
                    // run counts against later ones.
                    lnDiskFreeSpace = Convert.ToInt64(IDComponent.Utility.Util.GetDriveFreeSpace(sDestPath));
                    string cc = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
                    System.Threading.Thread.Sleep(10);
                    objUtil.Write_Trace("[StartVMwareBackup]: Current Culture: " + cc + " vmsize: " + strVMSize);
                    System.Threading.Thread.Sleep(10);
                    // The size text from the data file is converted to bytes. A size of zero or
                    // less skips the VM and does not stop the others.
                    nVmSize = IDComponent.Utility.Util.ConvertSizeToBytes(strVMSize);
                    System.Threading.Thread.Sleep(10);
                    objUtil.Write_Trace("[StartVMwareBackup]: nVmSize from first call: " + nVmSize);
                    System.Threading.Thread.Sleep(10);

                    long requiredVmSize = nVmSize;

                    // for vm size showing zero. should not start the backup 
                    if (nVmSize <= 0)
                    {
                        strLogLine = "Selected VM '" + vmname + "' size is: 0 bytes. Hence skipping the backup.";
                        objUtil.Write_Trace(strLogLine);
                        objUtil.Write_Log(sSessionlog, strLogLine, 6);

                        // The skip message is also appended to each trace file in bin 6.5 and bin
                        // under the path from field 3, but only if the file already exists.
                        if (System.IO.File.Exists(strBackupSetDestPath_ORG + @"\bin 6.5\vmwarebkptrace.txt"))
                        {
                            objUtil.File_WriteAppend(strBackupSetDestPath_ORG + @"\bin 6.5\", "vmwarebkptrace.txt", strLogLine, true, true, 6, System.Text.Encoding.ASCII);
                        }

                        if (System.IO.File.Exists(strBackupSetDestPath_ORG + @"\bin\vmwarebkptrace.txt"))
                        {
                            objUtil.File_WriteAppend(strBackupSetDestPath_ORG + @"\bin\", "vmwarebkptrace.txt", strLogLine, true, true, 6, System.Text.Encoding.ASCII);
                        }

                        //Continue operation for othe VMs.
                        continue;
                    }

                    // destPath is the VM's own folder under the destination, built from
                    // datacenter, VM address and name. The incremental check uses the same four
                    // values.
                    var destPath = ConstructVMwareBackupFolderPath(sDestPath, sDataCentre, sVmIP, vmname);
                    bool isIncremental = IsIncrementalBackup(sDestPath, sDataCentre, sVmIP, vmname);
                    if (isIncremental)
                    {
                        long test = objUtil.GetVMBackupLocalSize(destPath);
                        objUtil.Write_Trace("AdvMonitor.StartVMwareBackup - Local vmdk files size in folder " + destPath + " is: " + Convert.ToString(test));

                        // For an incremental backup with existing local disk files, the space
                        // needed is the difference between VM size and local size, whichever is
                        // larger minus the smaller. For example, a 100 GB VM with 60 GB local
                        // needs 40 GB, and with 120 GB local it needs 20 GB. If the local size is
                        // 0, the full VM size is needed.
                        if (test > 0)
                        {
                            if (nVmSize >= test)
                            {
                                requiredVmSize = nVmSize - test;
                            }
                            else if (nVmSize < test)
                            {
                                requiredVmSize = test - nVmSize;
                            }
                        }
                    }

                    objUtil.Write_Trace("[StartVMwareBackup]: isIncremental: " + isIncremental.ToString());
                    System.Threading.Thread.Sleep(10);
                    objUtil.Write_Trace("[StartVMwareBackup]: nDiskFreeSpace: " + lnDiskFreeSpace + " requiredVmSize: " + requiredVmSize);
                    System.Threading.Thread.Sleep(10);

                    // The check compares free space with the required size, which is reduced for
                    // incremental backups. The log line, though, prints the full VM size.
                    if (lnDiskFreeSpace < requiredVmSize)
                    {
                        // destPath is the VM's own backup folder for both full and incremental
                        // backups, so backup.ini is written there.
                        objUtil.WriteUserProfile(destPath, "\\backup.ini", vmname, "BackupStatus", "");
                        objUtil.WriteUserProfile(destPath, "\\backup.ini", vmname, "NoFreeSpace", "true");
                        strLogLine = "Available free disk space " + IDComponent.Utility.Util.FormatSizeWithCulture(lnDiskFreeSpace) + " at " + sDestPath + " is less than vm size " + IDComponent.Utility.Util.FormatSizeWithCulture(nVmSize) + ".\nHence skipping the backup of vmname: " + vmname + " vmxpath: " + vmxpath;
                        objUtil.Write_Trace(strLogLine);
                        objUtil.Write_Log(sSessionlog, strLogLine, 6);

                        if (System.IO.File.Exists(strBackupSetDestPath_ORG + @"\bin 6.5\vmwarebkptrace.txt"))
                        {
                            objUtil.File_WriteAppend(strBackupSetDestPath_ORG + @"\bin 6.5\", "vmwarebkptrace.txt", strLogLine, true, true, 6, System.Text.Encoding.ASCII);
                        }

                        if (System.IO.File.Exists(strBackupSetDestPath_ORG + @"\bin\vmwarebkptrace.txt"))
                        {
                            objUtil.File_WriteAppend(strBackupSetDestPath_ORG + @"\bin\", "vmwarebkptrace.txt", strLogLine, true, true, 6, System.Text.Encoding.ASCII);
                        }

                        //Continue operation for othe VMs.
                        continue;
                    }
                    else
                    {
                        // IsExeRunning is called with true for both disk exe names before each VM
                        // starts, and its results are ignored.
                        IDComponent.Utility.Util.IsExeRunning(BriveDorVMwareFile, true);
                        IDComponent.Utility.Util.IsExeRunning(BriveDorVMwareFile65, true);
                        // The password goes into the trace only after passing through
                        // Util.EncryptPwd.
                        objUtil.Write_Trace("Started VMware backup. cmdarglist - sIPAddress: "
                            + sServerIP + " sUsername: "
                            + sUsername + " sPassword: "
                            + IDComponent.Utility.Util.EncryptPwd(sPassword) + " sPort: "
                            + sPort + " vmname: "
                            + vmname + " vmxpath: "
                            + vmxpath + " sDestPath: '"
                            + sDestPath + "'  sDataCentre: "
                            + sDataCentre + " sVmIP: "
                            + sVmIP);
                        objUtil.Write_Log(sSessionlog, "Started VMware backup of - vmname: " + vmname + " vmxpath: " + vmxpath + " Destination Path: '" + sDestPath + "'", 6);

                        // DoVMwareBackup receives an empty string in its seventh argument, plus
                        // the session log and termfile, so the worker can log to the same session.
                        System.Threading.Thread childStartThread = new System.Threading.Thread(() => DoVMwareBackup(sServerIP, sUsername, sPassword, sPort, vmname, vmxpath, string.Empty, sDestPath, sDataCentre, sVmIP, lstItem.vmSrvDetails.LoginType, sSessionlog, termfile));
                        childStartThread.Start();
                        // The thread is polled every 5 seconds and not joined, so the termfile can
                        // be read while the VM backup runs. The loop ends only when the worker
                        // thread ends.
                        do
                        {
                            System.Threading.Thread.Sleep(5000);

                            string sFlag = string.Empty;
                            objUtil.ReadUTF8file(strLocalPath, termfile, ref sFlag, -1);
                            // A cancel does not stop the thread directly. It sets chk_cancel to
                            // "1" in viminfo.ini and writes "3" to sch_term_vmware.txt, and it
                            // repeats this on each poll until the worker exits.
                            if (sFlag.Trim() == "3")
                            {
                                ishypervbkpcancel = true;
                                objUtil.WriteUserProfile(sDestPath, string.Format("\\{0}", "\\viminfo.ini"), "vmbackup", "chk_cancel", "1");
                                objUtil.WriteFile(strLocalPath + "\\", "sch_term_vmware.txt", "3", System.Text.Encoding.ASCII);
                                objUtil.Write_Trace("VMware backup operation cancelled by user.");
                            }

                        } while (childStartThread.IsAlive);
                        objUtil.Write_Trace("VMware backup: After while loop.");
                        // Once a cancel is seen, the remaining VMs are skipped. Without it, the
                        // loop goes on to the next VM.
                        if (ishypervbkpcancel)
                        {
                            break;
                        }
                    }
                }

                objUtil.Write_Trace("AdvMonitor.End of VMware backup.");
            }
            catch (Exception e)
            {
                // Any exception returns false. The finally block still disconnects the drive.
                objUtil.Write_Trace("Error in AdvMonitor.StartVMwareBackup: " + e.ToString());
                return false;
            }
            finally
            {
                // The disconnect runs on every exit, including early returns and exceptions,
                // whenever the display path is UNC. If no connection was made, driveLetter may
                // still be empty when it is passed.
                if (destPathDisplay.StartsWith(@"\\"))
                {
                    string umappedUNCPath = string.Empty;
                    objUtil.CheckNetUse_Delete(driveLetter, ref umappedUNCPath, "");
                }
            }
            // A finished run over all VMs also returns false. Only a cancel gives true.
            return ishypervbkpcancel;
        }
    }
}
