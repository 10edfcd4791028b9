/*
 * Runs queued admin backup commands and the NTFS reader process for the AdvMonitor service. A
 * background thread started by StartMonitorAdv polls every ten seconds for two command files under
 * the IBCOMMON folder. GetCommandInfoandLunch reads each one, hands it to the backup routine its
 * fourth line names, records the result in a matching status file and deletes the command file.
 * ProcessDrivesForBitmapError starts LaunchDBProcess on its own thread, and the two coordinate
 * only through files: ntfsLaunched.txt marks that the reader was started, and the EMBStatusPath
 * file carries its outcome. DeleteDBFile and IsEnoughSpaceAvailableForDB clean up and check space
 * for the database and zip files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceProcess;
using IDComponent;
using IDComponent.Utility;
using IDComponent.BackupRestore;

using System.Threading;
using System.IO;
using System.Configuration.Install;
using System.Management;

namespace BrimeRel
{
    partial class AdvMonitor
    {
        #region Method - Private


        /// <summary>
        /// Starts the given executable hidden and waits for it to exit. Once a second it checks
        /// termfile for a cancel request, and roughly every 100 seconds it checks whether
        /// SystemBackUp.exe is still running. The result goes to the strAdmStatus file: "1" if the
        /// process ended on its own, "3" after a cancel or the watchdog stop, and "ERROR" on an
        /// exception. Success here means only that the process ended without a cancel or watchdog
        /// stop; its exit code is not read.
        /// </summary>
        private void LaunchDBProcess(string sExePathAndName, string cmdLine,string termfile, string strAdmStatus)
        {
            try
            {
                string sExeName = string.Empty;
                // Reduces the quoted full path to a bare file name for the process checks. For
                // example, "\"C:\App\NtfsReaderSync.exe\"" is unchanged by TrimEnd, Substring from
                // the last backslash gives "\NtfsReaderSync.exe\"", the trim drops the backslash
                // and the replace drops the quote, leaving NtfsReaderSync.exe. A path with no
                // backslash makes Substring(-1) throw, which lands in the catch and writes ERROR.
                sExeName = sExePathAndName.TrimEnd(new char[] { '\\' });
                sExeName = sExeName.Substring(sExeName.LastIndexOf('\\'));
                sExeName = sExeName.Trim(new char[] { '\\' });
                sExeName = sExeName.Replace("\"", "");

                objUtil.Write_Trace("LaunchDBProcess Parameters -  " + sExePathAndName 
                                    + " cmdLine: " + cmdLine
                                    + " termfile: " + termfile
                                    + " strAdmStatus: " + strAdmStatus);

                // Captured once before the loop; the watchdog's FAILURE is written to this
                // captured path, even if EMBStatusPath changes later.
                string sStatusPath = EntireMachineBackup.Instance.EMBStatusPath;

                // Same call the cancel branch makes to stop the reader, made here before a new
                // copy is started.
                Util.IsExeRunning(sExeName, true);
                // The surrounding quotes are stripped because ProcessStartInfo takes the file name
                // unquoted, with cmdLine passed separately.
                ProcessStartInfo s = new ProcessStartInfo(sExePathAndName.Trim('"').Replace('\\', Path.DirectorySeparatorChar), cmdLine);
                s.UseShellExecute = false;
                s.ErrorDialog = false;
                s.CreateNoWindow = true;
                s.RedirectStandardOutput = false;
                s.Verb = "runas";
                s.WindowStyle = ProcessWindowStyle.Hidden;
                objUtil.Write_Trace("AdvMonitor.LaunchDBProcess: Before exe launch.");
                Process p = Process.Start(s);

                // Written right after the start so that ProcessDrivesForBitmapError, which polls
                // for this file, knows the launch happened. The catch writes it too, so that wait
                // also ends when the launch throws.
                File.WriteAllText(EntireMachineBackup.Instance.EnumerationFolderPath + "ntfsLaunched.txt", "launched");

                bool bIsSuccess = true;
                int localExitCounter = 0;
                do
                {
                    //Periodically check whether the backup process is still running; if not, set status to Failure.
                    localExitCounter++;
                    // The counter limits the SystemBackUp.exe check to one pass in 100, roughly
                    // every 100 seconds given the one-second sleep below.
                    if (localExitCounter == 100)
                    {
                        localExitCounter = 0;
                        // If SystemBackUp.exe is gone, the reader is stopped and FAILURE is
                        // written to the captured status path. When that path is the caller's
                        // error file, this also ends ProcessDrivesForBitmapError's wait for it.
                        if (!Util.IsExeRunning("SystemBackUp.exe", false))
                        {
                            Util.IsExeRunning(sExeName, true);
                            objUtil.Write_SystemBkpRestrTrace("LaunchDBProcess: Setting Failure in status " + EntireMachineBackup.Instance.EMBStatusPath);
                            File.WriteAllText(sStatusPath, "FAILURE");
                            bIsSuccess = false;
                            break;
                        }
                    }

                    Util.IsExeRunning(sExeName, false);


                    System.Threading.Thread.Sleep(1000);

                    //Adding for cancellation flow.
                    string sStatusFromAdmin = string.Empty;
                    // Each pass rereads termfile from strLocalPath. The text "3" there is the
                    // cancel request; the reader is then stopped and "3" is written to the status
                    // file, and written again after the loop.
                    objUtil.ReadUTF8file(strLocalPath, termfile, ref sStatusFromAdmin);
                    if (sStatusFromAdmin.Trim() == "3")
                    {
                        objUtil.Write_SystemBkpRestrTrace("AdvMonitor.LaunchDBProcess:Cancelled, Killing NTFSReader");
                        
                        Util.IsExeRunning(sExeName, true);

                        objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "3", System.Text.Encoding.Unicode);
                        bIsSuccess = false;
                        break;
                    }
                } while (!p.HasExited);
                objUtil.Write_Trace("AdvMonitor.LaunchDBProcess: After exe ended.");
                System.Threading.Thread.Sleep(100);
                // Written to the same status file the cancel branch uses, so a cancelled run
                // writes "3" twice.
                if (bIsSuccess)
                {
                    objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "1", System.Text.Encoding.Unicode);
                }
                else
                {
                    objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "3", System.Text.Encoding.Unicode);
                }

            }
            catch (System.Exception ex)
            {
                // Still writes the launch marker so the waiter in ProcessDrivesForBitmapError
                // stops polling, then records ERROR in the status file.
                File.WriteAllText(EntireMachineBackup.Instance.EnumerationFolderPath + "ntfsLaunched.txt", "launched");

                objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "ERROR", System.Text.Encoding.Unicode);
                objUtil.Write_Trace("ERROR LaunchDBProcess:" + ex.ToString());
            }
        }

        /// <summary>
        /// Clears the IDACL upload folder, then the zip file, then the database file. The folder is
        /// force-deleted and, once gone, created again empty and passed to Compress_Directory; any
        /// exception there is swallowed. Each file gets File.Delete followed by Util.DeleteFileEx
        /// whether or not the first delete threw. A file that survives both is only traced, and
        /// nothing is returned to the caller.
        /// </summary>
        public void DeleteDBFile(string zipPath, string dbPath, string sIDACLUploadFolder)
        {
            //Delete the ntfs folder here
            if (System.IO.Directory.Exists(sIDACLUploadFolder))
            {
                try
                {
                    objUtil.Write_SystemBkpRestrTrace("AdvMonitor:Full backup:Deleting IDACL folder:" + sIDACLUploadFolder);
                    IDComponent.Utility.Util.ForceDeleteDirectory(sIDACLUploadFolder);

                    // Recreated only if the force delete really removed the folder; a folder that
                    // survived keeps its content and is not passed to Compress_Directory.
                    if (!System.IO.Directory.Exists(sIDACLUploadFolder))
                    {
                        System.IO.Directory.CreateDirectory(sIDACLUploadFolder);
                        new EntireMachineBackupProcessManager().Compress_Directory(sIDACLUploadFolder);
                    }
                }
                catch { }
            }

            if (File.Exists(zipPath))
            {
                objUtil.Write_SystemBkpRestrTrace("AdvMonitor:Full backup:Deleting db:" + zipPath);
                try
                {
                    File.Delete(zipPath);
                }
                catch (Exception ex)
                {
                    objUtil.Write_SystemBkpRestrTrace("DeleteDBFile:Exception " + ex.Message);
                }
                IDComponent.Utility.Util.DeleteFileEx(zipPath);

                if (File.Exists(zipPath))
                {
                    objUtil.Write_SystemBkpRestrTrace("AdvMonitor:db still exists after DeleteFileEx" + zipPath);                    
                }
            }
            if (File.Exists(dbPath))
            {
                objUtil.Write_SystemBkpRestrTrace("AdvMonitor:Full backup:Deleting db:" + dbPath);
                try
                {
                    File.Delete(dbPath);
                }
                catch (Exception ex)
                {
                    objUtil.Write_SystemBkpRestrTrace("DeleteDBFile:Exception " + ex.Message);
                }
                IDComponent.Utility.Util.DeleteFileEx(dbPath);
                if (File.Exists(dbPath))
                {
                    objUtil.Write_SystemBkpRestrTrace("AdvMonitor:db still exists after DeleteFileEx" + dbPath);
                }
            }
        }

        /// <summary>
        /// Runs NtfsReaderSync.exe in PROCESSBITMAPERROR mode on a worker thread and waits on files
        /// for its result. It points EMBStatusPath at ntfsReaderProcessError.txt and waits for
        /// LaunchDBProcess to write ntfsLaunched.txt. It then waits until the error file exists,
        /// writing FAILURE itself if the reader is gone and no status file appeared. It returns
        /// false only when the status holds FAILURE and the companion file ending in _error.txt
        /// exists, whose text goes to the session log; FAILURE without that file still returns
        /// true.
        /// </summary>
        private bool ProcessDrivesForBitmapError(string ApplicationStartupPath, string source, string termfile, string strAdmStatus, Util objUtil, Dictionary<string, string> volumes, string username, string sSessionlog)
        {
            bool success = true;
            string exeName = "NtfsReaderSync.exe";
            string exePath = ApplicationStartupPath + "\\" + exeName;
            string dbPath = EntireMachineBackup.Instance.EMBdbPath;
            //Start NTFSReader process in process only bitmap errror mode
            string errorTxtFile = EntireMachineBackup.Instance.EnumerationFolderPath + "ntfsReaderProcessError.txt";            
            // Builds three quoted arguments plus the mode word: the database path, the startup
            // folder and the enumeration folder. The startup folder ends in two backslashes before
            // its closing quote because, under the usual Windows argument parsing, a single
            // backslash would escape the quote. For example, C:\App becomes "C:\App\\", which the
            // reader receives as C:\App\.
            string ntfsCmdArgs = "\"" + dbPath + "\"" + " \"" + ApplicationStartupPath + "\\\\\" " + "\"" + EntireMachineBackup.Instance.EnumerationFolderPath + "\\\" " + "PROCESSBITMAPERROR";
            string ntfsProcessLogZip = EntireMachineBackup.Instance.EnumerationFolderPath + "ntfsLaunched.txt";
            //Reset the Status on every cycle so that we wont get in-progress always.
            EntireMachineBackup.Instance.EMBStatusPath = errorTxtFile;

            objUtil.Write_SystemBkpRestrTrace("AdvMonitor:ProcessDrivesForBitmapError Entered");
            IDComponent.Utility.Util.CreateDirStructure(EntireMachineBackup.Instance.EnumerationFolderPath);

            // The thread starts only after EMBStatusPath is set, because LaunchDBProcess reads
            // that path once at its start for its FAILURE write.
            Thread th = new Thread(() => this.LaunchDBProcess("\"" + ApplicationStartupPath + "\\" + "NtfsReaderSync.exe\"", ntfsCmdArgs, termfile, strAdmStatus));
            th.Start();


            //Waiting for the ntfsreader to launch. If fails, status would be set as Fail.
            do
            {
                // Polls once a second with no time limit; only LaunchDBProcess writing
                // ntfsLaunched.txt, after the start or in its catch, ends this loop.
                System.Threading.Thread.Sleep(1000);

            } while (!File.Exists(ntfsProcessLogZip));
            // Gives the reader time to appear in the process list before the next loop treats "not
            // running" as a failure.
            System.Threading.Thread.Sleep(2000);

            do
            {
                // This loop has no sleep and spins until errorTxtFile exists. Here EMBStatusPath
                // equals errorTxtFile, so writing FAILURE both records the failure and creates the
                // file the loop waits for; the break then leaves at once.
                if (!Util.IsExeRunning(exeName, false) && !File.Exists(EntireMachineBackup.Instance.EMBStatusPath))
                {
                    objUtil.Write_SystemBkpRestrTrace("ProcessNTFSReaderForBitmapError: NTFSReader-ProcessError is not running");
                    File.WriteAllText(EntireMachineBackup.Instance.EMBStatusPath, "FAILURE");
                    break;
                }

            } while (!File.Exists(errorTxtFile));
            // Removing the launch marker makes the next call wait for a fresh launch instead of
            // passing straight through on the old file.
            IDComponent.Utility.Util.DeleteFileEx(ntfsProcessLogZip);

            //Wait for two more secs to ensure NtfsReaderSync terminates completely. Otherwise it overwrites the updated status.
            System.Threading.Thread.Sleep(2000);

            string statusContent = string.Empty;

            try
            {
                // If the retry in the catch also fails, its exception leaves this method, because
                // the retry sits outside any try.
                statusContent = File.ReadAllText(EntireMachineBackup.Instance.EMBStatusPath);
            }
            catch (Exception ex)
            {
                objUtil.Write_SystemBkpRestrTrace("ProcessNTFSReaderForBitmapError: NTFSReader Reading of status failed:" + EntireMachineBackup.Instance.EMBStatusPath + ex.Message );
                //one more retry after 5 sec
                System.Threading.Thread.Sleep(5000);
                statusContent = File.ReadAllText(EntireMachineBackup.Instance.EMBStatusPath);
            }

            // Matches the word anywhere in the status text, not only as the whole content.
            if (statusContent.Contains("FAILURE"))
            {
                objUtil.Write_SystemBkpRestrTrace("ProcessNTFSReaderForBitmapError: Setting Failure in status ");
                if (File.Exists(errorTxtFile+"_error.txt"))
                {
                    //errorContent will give about the last error(reason) for failure.
                    string errorContent = File.ReadAllText(errorTxtFile + "_error.txt");
                    objUtil.Write_Log(sSessionlog, errorContent, 2);
                    objUtil.Write_SystemBkpRestrTrace("AdvMonitor:ProcessDrivesForBitmapError:" + errorContent);
                    success = false;
                }
            }

            objUtil.Write_SystemBkpRestrTrace("AdvMonitor:ProcessDrivesForBitmapError Exited");
            return success;
        }
        /// <summary>
        /// Returns true only when the drive holding path has strictly more than 1 GB free
        /// (1,073,741,824 bytes, which fits in int). A null or empty path gives false without a
        /// trace. A path with no root, such as a relative one, yields an empty root that DriveInfo
        /// rejects; that exception, like the one from a drive that is not ready, is caught and
        /// gives false. TotalFreeSpace ignores per-user quotas, unlike AvailableFreeSpace.
        /// </summary>
        public bool IsEnoughSpaceAvailableForDB(string path)
        {
            bool isAvail = false;
            long minDBFreeSpace = 1 * 1024 * 1024 * 1024;//1 GB           

            try
            {
                if (!string.IsNullOrEmpty(path))
                {
                    DriveInfo d = new DriveInfo(System.IO.Path.GetPathRoot(path).ToLower());
                    if (d.TotalFreeSpace > minDBFreeSpace)
                    {
                        isAvail = true;
                        objUtil.Write_SystemBkpRestrTrace("IsEnoughSpaceAvailableForDB:YES: Total Free space available in drive:" + d.Name + " with space:" + d.TotalFreeSpace);
                    }
                    else
                    {
                        objUtil.Write_SystemBkpRestrTrace("IsEnoughSpaceAvailableForDB:NO: Total Free space available in drive:" + d.Name + " with space:" + d.TotalFreeSpace);                            
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_SystemBkpRestrTrace("Exception in IsEnoughSpaceAvailableForDB:" + ex.Message);
            }
            return isAvail;
        }
        
        /// <summary>
        /// Managed copies of the Win32 disk-layout constants and structures used with the
        /// IOCTL_DISK_GET_DRIVE_LAYOUT_EX control code. Explicit offsets reproduce the native
        /// unions: fields that share an offset overlay the same bytes, and the PartitionStyle field
        /// tells which overlay is valid.
        /// </summary>
        private class Native
        {
            public const uint GENERIC_ALL = 0x10000000;
            public const uint GENERIC_EXECUTE = 0x20000000;
            public const uint GENERIC_WRITE = 0x40000000;
            public const uint GENERIC_READ = 0x80000000;
            public const uint FILE_SHARE_READ = 0x00000001;
            public const uint FILE_SHARE_WRITE = 0x00000002;
            public const uint OPEN_EXISTING = 3;
            public const uint FILE_ATTRIBUTE_READONLY = 0x00000001;
            public const int ERROR_INSUFFICIENT_BUFFER = 122;
            public const uint IOCTL_DISK_GET_DRIVE_LAYOUT_EX = 0x00070050;

            public enum PARTITION_STYLE : uint
            {
                PARTITION_STYLE_MBR,
                PARTITION_STYLE_GPT,
                PARTITION_STYLE_RAW
            }

            /// <summary>
            /// Mbr and Gpt both start at offset 8, and 40 bytes are kept for the larger GPT
            /// variant: a 16-byte Guid, two 8-byte longs and a 4-byte count, padded to 40.
            /// PartitionEntry therefore starts at 48 and maps only the first entry. PartitionCount
            /// tells how many entries follow in the native buffer, so any beyond the first must be
            /// read past this struct.
            /// </summary>
            [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
            public struct DRIVE_LAYOUT_INFORMATION_EX
            {
                [System.Runtime.InteropServices.FieldOffset(0)]
                public PARTITION_STYLE PartitionStyle;

                [System.Runtime.InteropServices.FieldOffset(4)]
                public uint PartitionCount;

                [System.Runtime.InteropServices.FieldOffset(8)]
                public DRIVE_LAYOUT_INFORMATION_MBR Mbr;

                [System.Runtime.InteropServices.FieldOffset(8)]
                public DRIVE_LAYOUT_INFORMATION_GPT Gpt;

                [System.Runtime.InteropServices.FieldOffset(8 + 40)]
                public PARTITION_INFORMATION_EX PartitionEntry;
            }

            [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
            public struct DRIVE_LAYOUT_INFORMATION_GPT
            {
                [System.Runtime.InteropServices.FieldOffset(0)]
                public Guid DiskId;

                [System.Runtime.InteropServices.FieldOffset(16)]
                public long StartingUsableOffset;

                [System.Runtime.InteropServices.FieldOffset(24)]
                public long UsableLength;

                [System.Runtime.InteropServices.FieldOffset(32)]
                public uint MaxPartitionCount;
            }

            [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
            public struct DRIVE_LAYOUT_INFORMATION_MBR
            {
                [System.Runtime.InteropServices.FieldOffset(0)]
                public uint Signature;
            }

            [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
            public struct PARTITION_INFORMATION_EX
            {
                /// <summary>
                /// Offsets 4 to 7 are padding so that StartingOffset is 8-byte aligned; the MBR and
                /// GPT details overlay each other from offset 32.
                /// </summary>
                [System.Runtime.InteropServices.FieldOffset(0)]
                public PARTITION_STYLE PartitionStyle;

                [System.Runtime.InteropServices.FieldOffset(8)]
                public long StartingOffset;

                [System.Runtime.InteropServices.FieldOffset(16)]
                public long PartitionLength;

                [System.Runtime.InteropServices.FieldOffset(24)]
                public uint PartitionNumber;

                [System.Runtime.InteropServices.FieldOffset(28)]
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
                public bool RewritePartition;

                [System.Runtime.InteropServices.FieldOffset(32)]
                public PARTITION_INFORMATION_MBR Mbr;

                [System.Runtime.InteropServices.FieldOffset(32)]
                public PARTITION_INFORMATION_GPT Gpt;
            }

            /// <summary>
            /// Name holds 36 UTF-16 characters inline from offset 40, so the struct spans 112 bytes
            /// and PARTITION_INFORMATION_EX spans 144.
            /// </summary>
            [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
            public struct PARTITION_INFORMATION_GPT
            {
                [System.Runtime.InteropServices.FieldOffset(0)]
                public Guid PartitionType;

                [System.Runtime.InteropServices.FieldOffset(16)]
                public Guid PartitionId;

                [System.Runtime.InteropServices.FieldOffset(32)]
                public ulong Attributes;

                [System.Runtime.InteropServices.FieldOffset(40)]
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 36)]
                public string Name;
            }

            /// <summary>
            /// PartitionType holds one of the byte codes listed above. BootIndicator and
            /// RecognizedPartition are single bytes, and offset 3 is padding before HiddenSectors.
            /// </summary>
            [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
            public struct PARTITION_INFORMATION_MBR
            {
                public const byte PARTITION_ENTRY_UNUSED = 0x00;
                public const byte PARTITION_FAT_12 = 0x01;
                public const byte PARTITION_FAT_16 = 0x04;
                public const byte PARTITION_EXTENDED = 0x05;
                public const byte PARTITION_IFS = 0x07;
                public const byte PARTITION_FAT32 = 0x0B;
                public const byte PARTITION_LDM = 0x42;
                public const byte PARTITION_NTFT = 0x80;
                public const byte PARTITION_VALID_NTFT = 0xC0;

                [System.Runtime.InteropServices.FieldOffset(0)]
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                public byte PartitionType;

                [System.Runtime.InteropServices.FieldOffset(1)]
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
                public bool BootIndicator;

                [System.Runtime.InteropServices.FieldOffset(2)]
                [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
                public bool RecognizedPartition;

                [System.Runtime.InteropServices.FieldOffset(4)]
                public uint HiddenSectors;
            }
        }
        /// <summary>
        /// Plain holder for one disk's details; every value is kept as a string, so callers convert
        /// them as needed.
        /// </summary>
        public class DiskInfo
        {
            public String size { get; set; }

            public String physicalSectorSize { get; set; }


            /// <summary>
            /// This tells if the disk is a boot disk or not.
            /// </summary>
            public String bootFromdisk { get; set; }


            public String index { get; set; }

        }

        #endregion

        #region For Admin Advance Backup
        private void GetCommandInfoandLunch(string strAdmAdvFile, string strAdmStatus)
        {
            string strExpdbw;
            string sSource = string.Empty;
            string strLogPath = string.Empty;
            try
            {
                strExpdbw = "";
                objUtil.Read_File(strLocalPath + IBCOMMON + "\\", strAdmAdvFile, ref strExpdbw);
                string[] sDrives = strExpdbw.Split(new string[] { "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
                string strCmdLine = string.Empty;
                string strPassCode = string.Empty;
                string sType = string.Empty;
                string strVersion = string.Empty;
                // Fewer than three lines skips the dispatch, and the command file is then deleted
                // below.
                if (sDrives.Length >= 3)
                {
                    strCmdLine = sDrives[0].TrimEnd(new char[] { '\r', '\n' });
                    sSource = sDrives[1].TrimEnd(new char[] { '\r', '\n' });
                    strPassCode = sDrives[2].TrimEnd(new char[] { '\r', '\n' });

                    if (sDrives.Length >= 4)
                    {
                        if (sDrives[3].TrimEnd(new char[] { '\r', '\n' }) == "Exchange Server")
                        {
                            // The Exchange version comes from the ini file under IBCOMMON, not
                            // from the command file.
                            objUtil.ReadUserProfile(strLocalPath + IBCOMMON + "\\", IBWININI, ELMERAIDRIVE, "ExchVersion", ref strVersion);
                            if (strVersion == "2010" || strVersion == "2013")
                            {                                
                                if (StartExchangeBackup(strCmdLine,  sSource,  strPassCode, strAdmStatus))
                                {
                                    objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "3", System.Text.Encoding.Unicode);
                                }
                                else
                                {
                                    objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "1", System.Text.Encoding.Unicode);
                                }
                            }
                            else
                            {
                                LaunchAdvacnceProcess(strCmdLine, sSource, strPassCode, strAdmStatus);
                            }
                        }
                        else if (sDrives[3].TrimEnd(new char[] { '\r', '\n' }) == "SQL Server")
                        {
                            string sSQLInstanceName = string.Empty;
                            if (sDrives.Length >= 5)
                            {
                                sSQLInstanceName = sDrives[4];
                            }
                            if (StartSQLBackup(sSource, strPassCode, strAdmStatus,sSQLInstanceName))
                            {
                                objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "3", System.Text.Encoding.Unicode);
                            }
                            else
                            {
                                objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "1", System.Text.Encoding.Unicode);
                            }
                        }
                        else if (sDrives[3].TrimEnd(new char[] { '\r', '\n' }) == "VMware")
                        {
                          
                            string sVMConfPath = string.Empty;
                            if (sDrives.Length >= 5)
                            {
                                sVMConfPath = sDrives[4];
                            }

                            if (StartVMwareBackup(sSource, strPassCode, strAdmStatus, sVMConfPath))
                            {
                                objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "3", System.Text.Encoding.Unicode);
                            }
                            else
                            {
                                objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "1", System.Text.Encoding.Unicode);
                            }
                        }
                        else if (sDrives[3].TrimEnd(new char[] { '\r', '\n' }) == "Hyper-V")
                        {
                            
                            string sHypervVMGUID = string.Empty;
                            if (sDrives.Length >= 5)
                            {
                                sHypervVMGUID = sDrives[4];
                            }

                            string[] sFullCmdLine = sDrives[0].Split(new char[] { '\b' }, System.StringSplitOptions.RemoveEmptyEntries);
                            if (sFullCmdLine.Length > 1)
                            {
                                strCmdLine = sFullCmdLine[0];
                                sSource = sFullCmdLine[1];
                            }
                            if (StartHyperVBackup(strCmdLine, sSource, strPassCode, strAdmStatus, sHypervVMGUID))
                            {
                                objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "3", System.Text.Encoding.Unicode);
                            }
                            else
                            {
                                objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "1", System.Text.Encoding.Unicode);
                            }
                        }
                        else if (sDrives[3].TrimEnd(new char[] { '\r', '\n' }) == "DiskImage")
                        {
                            string sDiskImageExtendedInfo = string.Empty;
                            if (sDrives.Length >= 5)
                            {
                                sDiskImageExtendedInfo = sDrives[4];
                            }
                            if (StartDiskImageBackup(sSource, strPassCode, strAdmStatus, sDiskImageExtendedInfo))
                            {
                                objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "3", System.Text.Encoding.Unicode);
                            }
                            else
                            {
                                objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "1", System.Text.Encoding.Unicode);
                            }
                        }
                        else if (sDrives[3].TrimEnd(new char[] { '\r', '\n' }) == "MachineBackup")
                        {
                            string sSystemBackupOptions = string.Empty;

                            if (sDrives.Length >= 5)
                            {
                                sSystemBackupOptions = sDrives[4];
                            }
                            if (StartSystemBackup(sSource, strPassCode, strAdmStatus, sSystemBackupOptions))
                            {
                                objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "3", System.Text.Encoding.Unicode);
                            }
                            else
                            {
                                objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "1", System.Text.Encoding.Unicode);
                            }
                        }
                        else if (sDrives[3].TrimEnd(new char[] { '\r', '\n' }) == "Office 365")
                        {
                            // The command file is deleted before this backup starts rather than
                            // after; the shared delete after the branches then runs again on the
                            // same path.
                            Thread.Sleep(100);
                            IDComponent.Utility.Util.DeleteFileEx(strLocalPath + IBCOMMON + "\\" + strAdmAdvFile);
                           
                            string O365Options = string.Empty;

                            if (sDrives.Length >= 5)
                            {
                                O365Options = sDrives[4];
                            }



                            if (StartOffice365Backup( sSource, strPassCode, strAdmStatus, O365Options))
                            {
                                objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "3", System.Text.Encoding.Unicode);
                            }
                            else
                            {
                                objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "1", System.Text.Encoding.Unicode);
                            }
                        }
                    }
                    else
                    {
                        LaunchAdvacnceProcess(strCmdLine, sSource, strPassCode, strAdmStatus);
                    }
                }
                // Short pause before the delete, reached on every path except an exception.
                Thread.Sleep(100);
                IDComponent.Utility.Util.DeleteFileEx(strLocalPath + IBCOMMON + "\\" + strAdmAdvFile);
            }
            catch (System.Exception ex)
            {
                objUtil.Write_Trace("ERROR GetCommandInfo:" + ex.ToString());
            }
        }
        /// <summary>
        /// Subscribes the request handler and starts the polling thread; as a background thread it
        /// does not keep the process alive. Each call adds the handler again and starts another
        /// poller, so this is meant to be called once.
        /// </summary>
        public void StartMonitorAdv()
        {
            try
            {
                // The Server tab's screens ask the service over the channel; AdvMonitor.Requests.cs answers them.
                TCPIP.Instance.MessageReceived += AdvanceBackupRequestReceived;

                Thread th = new Thread(() => this.LaunchAdvThread()) { IsBackground = true };
                th.Start();
            }
            catch (System.Exception ex)
            {
                objUtil.Write_Trace("ERROR StartVSS:" + ex.ToString());
            }
        }
        /// <summary>
        /// Checks the general command file first and the disk-image file second, each paired with
        /// its own status file. When both exist, they run one after the other in the same pass, and
        /// a long backup delays the next poll.
        /// </summary>
        private void StartAdvBackup()
        {
            try
            {
                if (IDComponent.Utility.Util.FileExists_Long(strLocalPath + IBCOMMON + "\\" + ADMIN_ADV_FILE))
                {
                    GetCommandInfoandLunch(ADMIN_ADV_FILE, ADMSTATUS);
                }
                if (IDComponent.Utility.Util.FileExists_Long(strLocalPath + IBCOMMON + "\\" + ADMIN_ADV_FILE_DISKIMG))
                {
                    GetCommandInfoandLunch(ADMIN_ADV_FILE_DISKIMG, ADMSTATUS_DISKIMG);
                }
            }
            catch (System.Exception ex)
            {
                objUtil.Write_Trace("ERROR StartAdvBackup:" + ex.ToString());
            }
        }

        /// <summary>
        /// Never returns. It sleeps ten seconds before each check, so a command is picked up no
        /// sooner than ten seconds after start, and StartAdvBackup catches its own exceptions, so a
        /// failing pass does not end the loop.
        /// </summary>
        private void LaunchAdvThread()
        {
            while (true)
            {
                System.Threading.Thread.Sleep(10000);
                StartAdvBackup();
            }
        }

        #endregion


    }
}
