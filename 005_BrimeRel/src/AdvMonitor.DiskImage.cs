/*
 * Runs a disk image backup of one source volume to a local folder or a UNC share, and separately
 * fetches the database names of a SQL Server instance. DoDiskImageBackup first connects a UNC
 * destination with credentials found in stored map data, then checks free space against the source
 * volume size, the destination file system and the folder, and picks an incremental or full run.
 * It then passes a six-line command to ServerOperationsManager and reads the outcome back from
 * Backup.ini. State is shared through files: the session log, map_perm.txt status codes, and
 * Backup.ini in the per-computer, per-drive folder. Failures after the share is connected call
 * DeleteNetUseConnection, which releases the connection for UNC paths only.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using IDComponent;
using IDComponent.TCP;
using IDComponent.Utility;
using BriveDor.DiskImageBackup;
using System.Security.AccessControl;
using System.Security.Principal;

namespace BrimeRel
{
    partial class AdvMonitor
    {
        /// <summary>
        /// Returns whatever StartDiskImageBackup reports, and false on every earlier failure or
        /// exception. strSourceDiveLetter must have at least two characters, because its first
        /// character names the image file and Substring(0, 2) is compared with the OS drive. A
        /// local strDiskImgDestPath needs at least three characters for the DriveInfo root, and a
        /// shorter one throws into the catch that returns false.
        /// </summary>
        public bool DoDiskImageBackup(String username, string strDiskImgDestPath, String strSourceDiveLetter, String strDiskId, bool bSchedule, string sSessionFile)
        {
            // Stays false on every path that returns before the backup is launched.
            bool returnValue = false;

            try
            {

                string strIDPATH = objUtil.EXEPATH + @"\";
                string diskcmd = string.Empty;
                string destFolder = string.Empty;
                // Root folder of the destination, which the remote path from the net use check
                // replaces for UNC destinations.
                string destKeeperfoler = strDiskImgDestPath;
                // For source "D:\" this gives "DiskImage[D].img", and the single-partition case
                // below may rewrite it.
                string sssDiskImgFileName = @"DiskImage[" + strSourceDiveLetter[0].ToString() + @"].img";
                bool bIsOS = false;
                string sIniVal = string.Empty;
                // Set only just before an early return on a net use failure, then checked again
                // after the launch.
                ErrorCodes eErrorOccured = ErrorCodes.NoError;
                // Filled by ref from CheckNetUseCommand, then used both as the destination root
                // and as the connection to delete afterwards.
                string strAccMissing = string.Empty;
                string strSessionFile = string.Empty;

                //Create session file
                if (string.IsNullOrEmpty(sSessionFile))
                {
                    // With no session file from the caller, a new timestamped file is created and
                    // its path comes back through strSessionFile.
                    IDComponent.Utility.Util.CreateTimeStampFile(ref strSessionFile);
                }
                else
                {
                    // Reusing the caller's session file keeps a scheduled run's entries in one
                    // log.
                    strSessionFile = sSessionFile;
                }

                //Write header into session file
                objUtil.Write_Log(strSessionFile, "[HEADER:]", 0);

                //UNC path disk status
                if (strDiskImgDestPath.StartsWith(@"\\"))
                {
                    // Credentials are looked up in two places in turn: the map information first,
                    // then the map drive details list if the first lookup finds no drive letter.
                    bool bNetUseFound = false; //Indicates whether Netuse details saved in map files
                    bool bNetUseFoundInSecondFile = false; //Indicates whether Netuse details save in temp_Net use file

                    // Trimming makes "\\srv\share\" and "\\srv\share" match the same stored entry.
                    string sDiskImgDestPath = strDiskImgDestPath.TrimEnd('\\');
                    
                    IDComponent.Utility.MapDriveUNCInfo objMap = objUtil.ReadMapInformation(string.Empty, sDiskImgDestPath);

                    // Retries with the host part switched between IP address and host name, in
                    // case the map data stored the other form.
                    if (string.IsNullOrEmpty(objMap.UNCPath))
                    {
                        String sTempDestName = objUtil.ToggleIPAddressHostName(sDiskImgDestPath);
                        objMap = objUtil.ReadMapInformation(string.Empty, sTempDestName);
                    }

                    if (objMap != null && !string.IsNullOrEmpty(objMap.DriveLetter))
                    {
                        bNetUseFound = true;

                        List<String> sNetUseFailureList = new List<String>();

                        // On a failed connection the highest-priority error is logged,
                        // map_perm.txt gets "3", and the method returns false without launching
                        // anything.
                        if(!objUtil.CheckNetUseCommand(sDiskImgDestPath, objMap.UserName, objMap.Password, ref sNetUseFailureList, ref strAccMissing, ""))
                        { // Try to handle reconnect/shared drive cases
                            String sFailureMsg = objUtil.GetErrorByPriority(sNetUseFailureList);
                            String sErrorMsg = "Unable to continue disk image backup. Reason: Unable to connect to network drive : " + strAccMissing + " Error: " + sFailureMsg;
                            objUtil.Write_Trace(sErrorMsg + " Because of Net Use error.");
                            objUtil.Write_Log(strSessionFile, sErrorMsg, 2);
                            eErrorOccured = ErrorCodes.MappedDriveConnectionError;
                            System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\map_perm.txt", "3");  // may be reconnect/shared drive
                            return returnValue;
                        }

                        // From here the destination is the path returned in strAccMissing, and the
                        // root gets exactly one trailing backslash, so "Z:" and "Z:\" both become
                        // "Z:\".
                        destKeeperfoler = strDiskImgDestPath = strAccMissing;
                        destKeeperfoler = destKeeperfoler.TrimEnd('\\') + @"\";
                    }
                    if (bNetUseFound == false)
                    {
                        /* Sometimes the username and password is not available in map information,
                          * so trying to get the necessary info from network map storing file directly.
                         */         

                        objUtil.Write_Trace("[DoDiskImageBackup] : Did not find map data in First file. Trying in second file.");
                        // Fallback source for credentials when the map information had no drive
                        // letter for this destination.
                        List<IDComponent.Utility.MapDetails> listMapDetails = objUtil.GetMapDriveDetails();

                        String sDest = strDiskImgDestPath.TrimEnd('\\');

                        foreach (IDComponent.Utility.MapDetails detail in listMapDetails)
                        {
                            String sMapDetail = detail.RemotePath;
                            sMapDetail = sMapDetail.TrimEnd('\\');

                            String sTempDestName = sDest;

                            // Comparison ignores case, and the IP/host toggle is tried only when
                            // the plain names differ.
                            if (sTempDestName.ToLowerInvariant() != sMapDetail.ToLowerInvariant())
                            {
                                sTempDestName = objUtil.ToggleIPAddressHostName(sDest);
                            }

                            // The loop does not stop at a match, so every matching entry runs the
                            // net use check and the last successful one sets the destination.
                            if (sTempDestName.ToLowerInvariant() == sMapDetail.ToLowerInvariant())
                            {
                                //Found the remote drive name in map details
                                bNetUseFound = true;
                                bNetUseFoundInSecondFile = true;

                                List<string> sNetUseFailureList = new List<string>();

                                if (!objUtil.CheckNetUseCommand(sDest, detail.UserName, detail.Password, ref sNetUseFailureList, ref strAccMissing, ""))
                                { // Try to handle reconnect/shared drive cases
                                    string sFailureMsg = objUtil.GetErrorByPriority(sNetUseFailureList);
                                    string sErrorMsg = "Unable to continue disk image backup. Reason: Unable to connect to network drive : " + strAccMissing + " Error: " + sFailureMsg;
                                    objUtil.Write_Trace(sErrorMsg + " Because of Net Use error.");
                                    objUtil.Write_Log(strSessionFile, sErrorMsg, 2);
                                    eErrorOccured = ErrorCodes.MappedDriveConnectionError;
                                    System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\map_perm.txt", "3"); // may be reconnect/shared drive
                                    return returnValue;
                                }

                                destKeeperfoler = strDiskImgDestPath = strAccMissing;
                                destKeeperfoler = destKeeperfoler.TrimEnd('\\') + @"\";
                                
                            }
                        }
                    }

                    // Reached only when neither source had an entry for the share; map_perm.txt
                    // gets "2" and nothing is connected, so there is no connection to delete.
                    if (bNetUseFound == false && bNetUseFoundInSecondFile == false)
                    {
                        string sErrorMsg = "Unable to continue disk image backup. Reason: Unable to connect to network drive : " + strDiskImgDestPath;
                        objUtil.Write_Trace(sErrorMsg + " Because Mapped drive details file not found.");
                        objUtil.Write_Log(strSessionFile, sErrorMsg, 2);
                        System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\map_perm.txt", "2"); // different user remote drive
                        return returnValue;
                    }
                }

                long ullDriveSize = 0;
                string sCompName = string.Empty;
                // The machine name names the per-computer subfolder, with GetCompName used only
                // when the environment returns an empty name.
                sCompName = System.Environment.MachineName;
               
                if (string.IsNullOrEmpty(sCompName))
                {
                    sCompName = objUtil.GetCompName(username);
                }

                try
                {
                    // Deletes an image file with this name directly under the IBIDDISKIMAGEDATA
                    // folder, not in the per-computer folder, and a failure here is only traced.
                    if (File.Exists(destKeeperfoler + IBIDDISKIMAGEDATA + @"\" + sssDiskImgFileName))
                        File.Delete(destKeeperfoler + IBIDDISKIMAGEDATA + @"\" + sssDiskImgFileName);
                }
                catch (Exception e)
                {
                    objUtil.Write_Trace("Delete exception" + e.Message.ToString());
                    objUtil.Write_Trace(objUtil.FormatExceptionData(e));
                }

                // Example: root "E:\Backup\", computer "PC1" and source "D:\" give "E:\Backup\" +
                // IBIDDISKIMAGEDATA + "\PC1\D".
                destFolder = destKeeperfoler + IBIDDISKIMAGEDATA + @"\" + sCompName + Path.DirectorySeparatorChar + strSourceDiveLetter[0].ToString();

                #region Check for for single partition
                try
                {
                    sIniVal = string.Empty;
                    // If the previous run did not record BackupStatus as "success", the folder's
                    // files are cleared so this run does not build on a failed image.
                    objUtil.ReadUserProfile(destFolder + @"\", "Backup.ini", "DiskBackup", "BackupStatus", ref sIniVal);
                    if (sIniVal.ToLowerInvariant().Trim() != "success".Trim())
                    {
                        this.ClearBackupFolder(destFolder);
                    }
                    // Reset to True on each run, and set to False further down only when space is
                    // short.
                    objUtil.WriteDiskBackupIniFile(destFolder + @"\", "Backup.ini", "DiskBackup", "BackupDiskSpaceAvailable", "True");

                    sIniVal = string.Empty;
                    objUtil.ReadUserProfile(destFolder + @"\", "Backup.ini", "DiskBackup", "IsSinglePartition", ref sIniVal);
                    objUtil.Write_Trace("sIniVal: " + sIniVal);
                    if (sIniVal.Trim().ToLowerInvariant() == "true")
                    {
                        string sDiskType = string.Empty;
                        objUtil.ReadUserProfile(destFolder + @"\", "Backup.ini", "DiskBackup", "DiskType", ref sDiskType);
                        // For a single partition the disk type goes into the name, so DiskType "T"
                        // turns "DiskImage[D].img" into "DiskImage[T_D].img".
                        sssDiskImgFileName = sssDiskImgFileName.Replace(@"DiskImage[", @"DiskImage[" + sDiskType + @"_");
                        objUtil.Write_Trace("checking image file name for single partition in ssDiskImgFileName " + sssDiskImgFileName);
                        objUtil.Write_Trace("checking image file name for single partition in single parition size " + destKeeperfoler);
                    }
                }
                catch (Exception e)
                {
                    // A failure reading or writing the ini is traced and the backup goes on with
                    // the default file name.
                    objUtil.Write_Trace("Exception in inival single part " + e.ToString());
                }
                #endregion

                destFolder = destKeeperfoler + IBIDDISKIMAGEDATA + @"\" + sCompName + Path.DirectorySeparatorChar + strSourceDiveLetter[0].ToString();

                string sErrorMesg = string.Empty;
                long ullNeededSize = 0; //Size in bytes
                long ullExistingDiskImgSize = 0; //We need the size of existing image file to add it to the available free space, since the image file itself can be overwritten.
                long llTotalAvailableSpace = 0;
                ulong ullAvailableFreeSpace = 0;
                try
                {
                    DriveInfo drvSource = null;
                    objUtil.Write_Trace("AdvMonitor.DoDiskImageBackup() : strDiskImgDestPath: " + strDiskImgDestPath);
                    if (strDiskImgDestPath.StartsWith(@"\"))  //UNC path
                    {
                        // For UNC destinations free space comes from the connected share path, not
                        // from a DriveInfo.
                        ullAvailableFreeSpace = IDComponent.Utility.Util.GetDriveFreeSpace(strDiskImgDestPath);
                        objUtil.Write_Trace(@"DiskImage Backup - Available free space for mapped Drive : " + Convert.ToString(ullAvailableFreeSpace));

                        if (ullAvailableFreeSpace <= 0)
                        {
                            // map_perm.txt gets "1" and the share connection is released before
                            // returning false.
                            sErrorMesg = "Unable to continue disk image backup to the mapped drive: " + strDiskImgDestPath + " Run ElmeRa service in Administrator mode.";
                            objUtil.Write_Trace(sErrorMesg);
                            objUtil.Write_Log(strSessionFile, sErrorMesg, 2);
                            System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\map_perm.txt", "1"); // may be user doesn't have permission to map the drive
                            DeleteNetUseConnection(strDiskImgDestPath, strAccMissing);
                            return returnValue;
                        }
                    }
                    else //Local path - i.e DriveInfo 
                    {
                        objUtil.Write_Trace("AdvMonitor.DoDiskImageBackup() : Inside else condition - strDiskImgDestPath: " + strDiskImgDestPath);
                        // The first three characters, such as "E:\", form the DriveInfo root of a
                        // local destination.
                        drvSource = new DriveInfo(strDiskImgDestPath.Substring(0, 3));
                        // A drive that is not ready stops the run before any size is read.
                        if (!drvSource.IsReady)
                        {
                            objUtil.Write_Trace("AdvMonitor.DoDiskImageBackup() : Drive not ready condition - Drive: " + strDiskImgDestPath.Substring(0, 3));
                            sErrorMesg = string.Format("Selected drive {0} is not ready.", strDiskImgDestPath.Substring(0, 3));
                            objUtil.Write_Trace(sErrorMesg);
                            objUtil.Write_Log(strSessionFile, sErrorMesg, 2);
                            return returnValue;
                        }
                        ullAvailableFreeSpace = Convert.ToUInt64(drvSource.TotalFreeSpace);
                    }

                    //Handle incremental
                    try
                    {
                        // Uses the current file name, which may already carry the single-partition
                        // disk type, so the size read matches the file an incremental run would
                        // overwrite.
                        string sExistingDiskImgSize = destFolder + @"\" + sssDiskImgFileName;
                        if (File.Exists(sExistingDiskImgSize))
                        {
                            FileInfo diskImgFileInfo = new FileInfo(sExistingDiskImgSize);
                            ullExistingDiskImgSize = diskImgFileInfo.Length;
                        }
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
                    }

                    // Example: 40 GB free plus a 60 GB existing image counts as 100 GB available,
                    // since the old image is overwritten.
                    llTotalAvailableSpace = Convert.ToInt64(ullAvailableFreeSpace) + ullExistingDiskImgSize;

                    drvSource = new DriveInfo(strSourceDiveLetter);
                    // The needed size is the whole source volume's capacity, not its used space,
                    // and ullDriveSize keeps that value for the incremental check.
                    ullNeededSize = ullDriveSize = drvSource.TotalSize;

                    /* If the drive to be backed up is OS drive then add the size of system partition 
                    * available in OS drive. Because we copy the entire system partition to OS image (kernel.img).
                    * This calculation is very imperative for ROBO backups.
                    */
                    DiskBackup objDiskBackup = new DiskBackup();
                    string osDriveLetter = objDiskBackup.GetOSDrive();
                    // Compares the drive prefix, such as "C:", with the OS drive reported by
                    // DiskBackup.
                    bIsOS = (osDriveLetter.Equals(strSourceDiveLetter.Substring(0, 2)));

                    if (bIsOS)
                    {
                        // The destination folder is set on the DiskBackup type before the
                        // partition queries that follow.
                        DiskBackup.DiskImageDestinationPath = destFolder;

                        if (!objDiskBackup.IsSingleSystemOSPartition())
                        {
                            string osDriveIndex = objDiskBackup.GetDiskIndex(osDriveLetter);
                            List<DiskBackup.PartitionInfo> lstPartitionInfo = objDiskBackup.GetBootablePartitionInfo(osDriveIndex);
                            if (lstPartitionInfo != null && lstPartitionInfo.Count > 0)
                            {
                                // Only the first bootable partition is counted: 204,800 blocks of
                                // 512 bytes add 104,857,600 bytes to the needed size.
                                ulong ulRequiredSize = lstPartitionInfo[0].NumberOfBlocks * lstPartitionInfo[0].BlockSize;
                                ullNeededSize += Convert.ToInt64(ulRequiredSize);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while sizing the source or destination releases the share and
                    // returns false.
                    objUtil.Write_Trace("Error in AdvMonitor.DoDiskImageBackup DriveInfo" + objUtil.FormatExceptionData(ex));
                    DeleteNetUseConnection(strDiskImgDestPath, strAccMissing);
                    return returnValue;
                }
                
                try
                {
                    objUtil.GetDriveFormat(strSourceDiveLetter);
                    string sDestDrv = objUtil.GetDriveFormat(Convert.ToString(strDiskImgDestPath[0]));
                    
                    // An empty file system name skips this check; "fat" also matches FAT32 and
                    // exFAT names.
                    if (!String.IsNullOrEmpty(sDestDrv))
                    {
                        if (!(sDestDrv.ToLowerInvariant().Contains("ntfs") || sDestDrv.ToLowerInvariant().Contains("fat") || sDestDrv.ToLowerInvariant().Contains("xfat") || sDestDrv.ToLowerInvariant().Contains("refs")))
                        {
                            string sMsg = string.Format("File system type of destination location is not supported. You may try again by changing the destination location from \"{0}:\" drive to any other drive of your choice.", destFolder[0].ToString());
                            objUtil.Write_Trace(sMsg);
                            objUtil.Write_Log(strSessionFile, sMsg, 2);
                            DeleteNetUseConnection(strDiskImgDestPath, strAccMissing);
                            return returnValue;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure in the file system check is only traced, and the backup continues.
                    objUtil.Write_Trace("Error in AdvMonitor.DoDiskImageBackup GetDriveFormat" + objUtil.FormatExceptionData(ex));
                }

                
                // Equal sizes also fail: 100 GB available against 100 GB needed stops the run.
                if (llTotalAvailableSpace <= ullNeededSize)
                {
                    // For the OS drive the message marks the size as including the boot partition.
                    string sOSFileSize = (bIsOS) ? Util.FormatSize(ullNeededSize) + " (OS + MBR/GPT)" : Util.FormatSize(ullNeededSize);
                    string sErrMsg = string.Format("Unable to create Disk Image. \n\nReason: Available disk space ({0}) on selected drive ({1}) is lesser than the space required ({2}) for creating Disk Image of ({3}) drive.",
                                                    Util.FormatSize(llTotalAvailableSpace), (strDiskImgDestPath.StartsWith(@"\")) ? strDiskImgDestPath.ToString() : strDiskImgDestPath[0].ToString(), sOSFileSize, strSourceDiveLetter);
                    objUtil.Write_Trace(sErrMsg);
                    objUtil.Write_Log(strSessionFile, sErrMsg, 2);
                    // Records the shortage in Backup.ini so it stays visible after the run ends.
                    objUtil.WriteDiskBackupIniFile(destFolder + @"\", "Backup.ini", "DiskBackup", "BackupDiskSpaceAvailable", "False");
                    DeleteNetUseConnection(strDiskImgDestPath, strAccMissing);
                    return returnValue;
                }

                //Avoids incremental backup failures when the disk image is created in a shared drive folder
                Thread.Sleep(100);

                // Creates the per-drive folder with the long-path helpers first; failing that, it
                // reports missing write access and returns false.
                try
                {
                    if (!string.IsNullOrEmpty(destFolder) && Util.DirectoryExists_Long(destFolder) == false && !Util.CreateDirStructure(destFolder + @"\"))
                    {
                        sErrorMesg = string.Format("Unable to continue the operation. Ensure that you have write access permission for the destination location", ELMERAIDRIVE);
                        objUtil.Write_Trace(sErrorMesg);
                        objUtil.Write_Log(strSessionFile, sErrorMesg, 2);
                        DeleteNetUseConnection(strDiskImgDestPath, strAccMissing);
                        return returnValue;
                    }
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
                    DeleteNetUseConnection(strDiskImgDestPath, strAccMissing);
                    return returnValue;
                }

                try
                {
                    // A second creation attempt with the standard API covers a folder the
                    // long-path helpers did not create.
                    if (!Directory.Exists(destFolder))
                        Directory.CreateDirectory(destFolder);
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
                    DeleteNetUseConnection(strDiskImgDestPath, strAccMissing);
                    return returnValue;
                }

                // The executable path is quoted so a path with spaces stays one token in the
                // command.
                string strCmdName = string.Concat("\"", strIDPATH, IBID_DISKIMAGEBACKUPEXE, "\"");
                string strBackendDestFolder = destFolder;
                string strIniFile = strBackendDestFolder + @"\" + "Backup.ini";
                // From here destFolder holds the full image file path, while strBackendDestFolder
                // keeps the folder that holds Backup.ini.
                destFolder = strBackendDestFolder + @"\" + sssDiskImgFileName;
                // Example: "\\?\X\" becomes "\\.\X".
                strDiskId = strDiskId.Replace("?", ".").TrimEnd('\\');

                bool bIncremental;
                string strLogMsg;

                // Incremental or full is decided from the source size, the folder, its Backup.ini
                // and the existing image path.
                bIncremental = objUtil.CheckForIncremental(ullDriveSize, strBackendDestFolder, strIniFile, destFolder);
                objUtil.Write_Trace("DiskImageControl.DoDiskImageBackup - Incrementalbackup = " + (bIncremental ? "true" : "false"));

                strLogMsg = "Started disk image " + ((bIncremental) ? "incremental" : "full") + " backup of " + strSourceDiveLetter + " drive to " + strDiskImgDestPath;
                objUtil.Write_Log(strSessionFile, strLogMsg, 1);
                objUtil.Write_Trace(strLogMsg);

                try
                {
                    ulong dwSpaceNeededToBackup = 0;
                    DiskBackup objDiskBackup = new DiskBackup();
                    objUtil.Write_Trace("\n\n\n[New Disk Image]: Start ********************************************************************************************************");
                    // The required space is filled in by ref and becomes the last line of the
                    // launch command.
                    diskcmd = objDiskBackup.PrepareDriveBackupCommand(strSourceDiveLetter, destFolder, ref dwSpaceNeededToBackup, bIncremental);
                    // The source drive is appended to the command after DiskBackup has built it.
                    diskcmd = diskcmd + " srcdrive=" + strSourceDiveLetter;

                    objUtil.Write_Trace("Disk Image Backup Cmdline : " + diskcmd);

                    objUtil.Write_Trace("Started Disk Image backup for '" + strSourceDiveLetter + "' drive with disk name: " + strDiskId);

                    if(bIncremental)
                    {
                        // An incremental run writes into the existing image, so a read-only file
                        // or a Deny rule on writing for this account stops the run before the
                        // backup is started.
                        if(! CheckForFileWriteAccess(destFolder))
                        {
                             string strMsgToShow = "There is no write permission for the file " + destFolder + "Incremental backup cannot continue.";
                             objUtil.Write_Trace(strMsgToShow);
                             objUtil.Write_Log(strSessionFile, strMsgToShow, 2);
                             DeleteNetUseConnection(strDiskImgDestPath, strAccMissing);
                             return returnValue;
                        }
                    }
                    else
                    {
                        // A full run empties the folder and resets the space flag, and an image
                        // file that still exists afterwards stops the run, because the new image
                        // cannot replace it.
                        this.ClearBackupFolder(strBackendDestFolder);
                        objUtil.WriteDiskBackupIniFile(strBackendDestFolder + @"\", "Backup.ini", "DiskBackup", "BackupDiskSpaceAvailable", "True");

                        if (File.Exists(destFolder))
                        {
                            string strMsgToShow = "Unable to continue backup as " + destFolder + " file could not be deleted. \n" + "\n" + "Try deleting the file manually and then try the backup again.";
                            objUtil.Write_Trace(strMsgToShow);
                            objUtil.Write_Log(strSessionFile, strMsgToShow, 2);
                            DeleteNetUseConnection(strDiskImgDestPath, strAccMissing);
                            return returnValue;
                        }

                        // A full run resets the backup count in Backup.ini to zero.
                        objUtil.WriteDiskBackupCount(strBackendDestFolder, @"Backup.ini", 0);
                    }

                    // Removes status files and the scheduled-termination marker from an earlier
                    // run so they are not read as this run's results.
                    Util.DeleteFileEx(objUtil.APPDATA_PATH + IBCOMMON + "\\DiskImgOpFile.txt");
                    Util.DeleteFileEx(objUtil.APPDATA_PATH + IBCOMMON + "\\PermissionError.txt");
                    if (File.Exists(objUtil.APPDATA_PATH + "sch_term_diskimg.txt"))
                        File.Delete(objUtil.APPDATA_PATH + "sch_term_diskimg.txt");

                    // Six CRLF-separated lines: "DiskBackup", the quoted executable, the command
                    // line, the source drive, the image file path and the required space.
                    string strBackupCmd = string.Format("{0}\r\n{1}\r\n{2}\r\n{3}\r\n{4}\r\n{5}", "DiskBackup", strCmdName, diskcmd, strSourceDiveLetter, destFolder, dwSpaceNeededToBackup);

                    // If the helper leaves disk_output.txt behind, a second delete with another
                    // helper is tried.
                    Util.DeleteFileEx(objUtil.APPDATA_PATH + IBCOMMON + "\\disk_output.txt");
                    if (File.Exists(objUtil.APPDATA_PATH + IBCOMMON + "\\disk_output.txt"))
                    {
                        Util.DeleteBackupFile(objUtil.APPDATA_PATH + IBCOMMON + "\\disk_output.txt");
                    }
                    // This result is what the method returns; the status logged below comes from
                    // Backup.ini, not from this value.
                    returnValue = ServerOperationsManager.Instance.StartDiskImageBackup(strBackupCmd, username, string.Empty);
                    
                    //---------------------------------------------------------------------

                    if (strDiskImgDestPath.StartsWith(@"\\"))
                    {
                        if (eErrorOccured != ErrorCodes.MappedDriveConnectionError)
                        {
                            // Delete net use connection
                            string sNetUseDisCMDOutput = string.Empty;
                            // After the launch a UNC connection is removed here directly rather
                            // than through DeleteNetUseConnection, and a failure is only traced.
                            if (objUtil.CheckNetUse_Delete(strAccMissing, ref sNetUseDisCMDOutput, ""))
                            {
                                objUtil.Write_Trace("[ExecuteNetUseCommands]: Connection deleted successfully. ");
                            }
                            else
                            {
                                objUtil.Write_Trace("[ExecuteNetUseCommands]: Connection could not be deleted. Error:" + sNetUseDisCMDOutput);
                            }
                        }
                    }

                    string strSucStatus = string.Empty;
                    // Success or failure is logged from BackupStatus in Backup.ini, compared
                    // without regard to case or surrounding spaces.
                    objUtil.ReadUserProfile(strBackendDestFolder + @"\", "Backup.ini", "DiskBackup", "BackupStatus", ref strSucStatus);
                    if (strSucStatus.ToLowerInvariant().Trim() == "success".Trim())
                    {
                        objUtil.Write_Trace("Completed disk image backup of " + strSourceDiveLetter + " drive.");
                        objUtil.Write_Log(strSessionFile, "Completed disk image backup of " + strSourceDiveLetter + " drive to " + destFolder, 1);
                    }
                    else
                    {
                        objUtil.Write_Trace("Disk image backup failed for " + strSourceDiveLetter + " drive.");
                        objUtil.Write_Log(strSessionFile, "Disk image backup failed for " + strSourceDiveLetter + " drive to " + destFolder, 2);
                    }
                    //---------------------------------------------------------------------

                    string sSrcDisk = string.Empty;
                    // The DiskType value selects a per-disk key, "T_BackupStatus" for type "T"; a
                    // missing or empty value skips this check.
                    objUtil.ReadUserProfile(strBackendDestFolder + @"\", "Backup.ini", "DiskBackup", "DiskType", ref sSrcDisk);
                    if (!string.IsNullOrEmpty(sSrcDisk))
                    {
                        string sTempDiskSuc = string.Empty;
                        objUtil.ReadUserProfile(strBackendDestFolder + @"\", "Backup.ini", "DiskBackup", sSrcDisk + "_BackupStatus", ref sTempDiskSuc);
                        // Only a status that is present and not "success" logs the MBR/GPT
                        // warning, which goes to the session log only.
                        if (!string.IsNullOrEmpty(sTempDiskSuc) && sTempDiskSuc.Trim().ToLowerInvariant() != "success")
                        {
                            objUtil.Write_Log(strSessionFile, "MBR/GPT Partition backup of drive failed. MBR/GPT Partition is required for restoring Operating System drive on dissimilar hardware[different computer].", 2);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Errors after the launch are traced and do not change a returnValue already
                    // set by StartDiskImageBackup.
                    objUtil.Write_Trace("Error in AdvMonitor.DoDiskImageBackup : " + ex.ToString());
                }
                return returnValue;

            }
            catch (Exception ex)
            {
                // Errors outside the inner handlers are traced and the method returns false.
                objUtil.Write_Trace("Error in AdvMonitor.DoDiskImageBackup : " + ex.ToString());
            }
            return returnValue;
        }

        /// <summary>
        /// This method checks whether the user has write access permission for deleting the existing file or not.
        /// If the existing file has no write access permission, then incremental backup would fail as the original image file would not overwrite
        /// </summary>
        /// <param name="sDestinationpath"></param>
        /// <returns></returns>
        private static bool CheckForFileWriteAccess(string sDestinationpath)
        {
            // Any exception, such as a missing file or an unreadable ACL, is treated as no write
            // access.
            try
            {
                FileInfo f = new FileInfo(sDestinationpath);

                // A read-only attribute fails the check before the ACL is read.
                if (f.IsReadOnly)
                {
                    return false;
                }

                // Explicit and inherited rules are read as security identifiers, so they compare
                // directly with the current user's SID and group SIDs.
                AuthorizationRuleCollection acl = f.GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier));
                WindowsIdentity identity = WindowsIdentity.GetCurrent();

                foreach (FileSystemAccessRule rule in acl)
                {
                    // Allow rules are not examined; only a Deny rule covering WriteData or
                    // AppendData for the user or one of their groups returns false.
                    if (rule.AccessControlType == AccessControlType.Deny
                        && (rule.FileSystemRights & (FileSystemRights.WriteData | FileSystemRights.AppendData)) != 0
                        && (rule.IdentityReference.Equals(identity.User) || (identity.Groups != null && identity.Groups.Contains(rule.IdentityReference))))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void DeleteNetUseConnection(string strDestPath, string strConnection)
        {
            // Non-UNC or empty paths are a no-op, so callers can call this on every exit without
            // checking the path type.
            if (string.IsNullOrEmpty(strDestPath) || !strDestPath.StartsWith(@"\\"))
            {
                return;
            }
            string sNetUseDisCMDOutput = string.Empty;
            // A failed delete is only traced and does not change the caller's result.
            if (!objUtil.CheckNetUse_Delete(strConnection, ref sNetUseDisCMDOutput, ""))
            {
                objUtil.Write_Trace("[ExecuteNetUseCommands]: Connection could not be deleted. Error:" + sNetUseDisCMDOutput);
            }
        }

        private void ClearBackupFolder(string path)
        {
            try
            {
                // A missing folder counts as already clear.
                if (!Directory.Exists(path))
                {
                    return;
                }
                // Only files directly in the folder are deleted; subfolders and their files stay.
                foreach (string filename in Directory.GetFiles(path))
                {
                    objUtil.Write_Trace("DiskImageControl.ClearBackupFolder - ::" + filename);
                        IDComponent.Utility.Util.DeleteFileEx(filename);
                        // After a 100 ms pause, a file that still exists gets a second delete
                        // attempt through DeleteBackupFile.
                        System.Threading.Thread.Sleep(100);

                        if (File.Exists(filename))
                        {
                            IDComponent.Utility.Util.DeleteBackupFile(filename);
                        }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop, so files after the failing one are left in place.
                objUtil.Write_Trace("Error in AdvMonitor.ClearBackupFolder:" + ex.Message.ToString());
            }
        }

        /* This Method is used to fetch the SQL Database list of the given server. */
        private List<string> GetSQLDatabaseList(string servername, string username, string password)
        {
            // The list is returned even on failure, so callers get an empty list and not null.
            List<string> lstDatabaseNames;
            lstDatabaseNames = lstDatabaseNames = new List<string>();
            try
            {
                List<IDComponent.AdvanceBackup.SQLUserDefinedTypes.DatabaseDetail> objDatabases = new List<IDComponent.AdvanceBackup.SQLUserDefinedTypes.DatabaseDetail>();

                IDComponent.AdvanceBackup.SQL.SQLInstance objSQLInstance = new IDComponent.AdvanceBackup.SQL.SQLInstance();
                string sError = string.Empty;
                objSQLInstance.ServerName = servername;
                objSQLInstance.Username = username;
                objSQLInstance.Password = password;
                objSQLInstance.TraceFile = "SQLTraceFile.txt";
                objSQLInstance.ErrorLog = "SQLError.txt";
                objSQLInstance.OutputLog = "SQLDBList.txt";
                objSQLInstance.Error = sError;
                // The error, trace and output files are named under the instance's local
                // application path.
                objSQLInstance.AppPath = objSQLInstance.LocalAppPath + "\\";
                string sErrorFile = string.Format("{0}{1}", objSQLInstance.AppPath, objSQLInstance.ErrorLog);
                string sTraceFile = string.Format("{0}{1}", objSQLInstance.AppPath, objSQLInstance.TraceFile);
                string sOutputFile = string.Format("{0}{1}", objSQLInstance.AppPath, objSQLInstance.OutputLog);
                // Old log files are deleted first, so an error file found after the call comes
                // from this call only.
                Util.Delete(false, sErrorFile);
                Util.Delete(false, sTraceFile);
                Util.Delete(false, sOutputFile);
                objSQLInstance.GetDatabaseFromDLL();

                // The list is fetched only when the instance reports no error and no error file
                // exists; otherwise the error text is read into sError and the list stays empty.
                if (String.IsNullOrEmpty(objSQLInstance.Error))
                {
                    if (File.Exists(sErrorFile))
                    {
                        StreamReader objError = new StreamReader(sErrorFile);
                        if (objError != null)
                        {
                            sError = objError.ReadToEnd();
                            objError.Close();
                        }
                    }
                    else
                    {
                        objDatabases = objSQLInstance.GetDatabaseList();
                    }
                }

                // Only database names are copied out; the other details are dropped.
                if (objDatabases.Count > 0)
                {
                    foreach (IDComponent.AdvanceBackup.SQLUserDefinedTypes.DatabaseDetail dbDetail in objDatabases)
                    {
                        lstDatabaseNames.Add(dbDetail.Name);
                    }
                }
            }

            catch (Exception ex)
            {
                // Any exception is traced and the names gathered up to that point are returned.
                objUtil.Write_Trace("SQL backup - Error in AdvMonitor.GetSQLDatabaseList: " + ex.ToString());
            }
            return lstDatabaseNames;
        }
    }
}
