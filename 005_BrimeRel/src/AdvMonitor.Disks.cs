/*
 * Deletes backup folders with retries, decides whether an earlier VMware backup set can be built
 * on, launches and watches an external imaging executable, and describes the machine's operating
 * system, internal disks and partitions as XML elements built from WMI queries. Disk discovery
 * starts with GetDiskInformation, which fills the shared InternalDiskInfo map and returns the disk
 * indexes that the later calls filter on. getAllPartitions_wmi then reads that map when it closes
 * each Disk element. Most methods catch their own exceptions and write them to the trace, so
 * callers get empty strings, empty collections, false or 0 instead of exceptions.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using IDComponent;
using System.Management;
using System.Xml;
using System.Text;
using System.Reflection;
using System.Threading;
using System.Linq;
using System.Resources;
using System.Collections;

namespace BrimeRel
{
    internal partial class AdvMonitor
    {
        /// <summary>
        /// Walks the tree with an explicit stack instead of recursion, clearing attribute bits on
        /// every directory and file it reaches and deleting each file on its own, then removes the
        /// emptied tree with one recursive Delete. Every exception is swallowed, including the one
        /// for a missing path, so the call never reports failure; DeleteBackupsetfolder checks
        /// Directory.Exists afterwards to learn whether it worked.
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
                    // The mask keeps every other attribute and drops only ReadOnly, Hidden and
                    // Archive; for example ReadOnly|Directory becomes Directory.
                    dir.Attributes = dir.Attributes & ~(FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.Archive);
                    // Subdirectories are pushed before this directory's files are handled, so
                    // later passes go into them; directories themselves are not removed until the
                    // final Delete.
                    foreach (var subDir in dir.GetDirectories())
                        stack.Push(subDir);
                    foreach (var file in dir.GetFiles())
                    {
                        file.Attributes = file.Attributes & ~(FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.Archive);
                        // A file that cannot be deleted, being locked or denied, is skipped so the
                        // walk still reaches the rest of the tree; the recursive Delete below then
                        // fails and the directory stays.
                        try
                        {
                            file.Delete();
                        }
                        catch
                        {

                        }
                    }
                }
                try
                {
                    // Recursive delete of the root once its files are gone; if anything is still
                    // left or locked, the exception is ignored and the directory remains.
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

        /// <summary>
        /// Retries ForceDeleteDirectory up to seven times, waiting one second before each attempt,
        /// and stops as soon as the folder no longer exists. A null path throws on Length, and the
        /// outer catch then ends the call with nothing done.
        /// </summary>
        static public void DeleteBackupsetfolder(string Folderpath)
        {
            try
            {
                // Paths of three characters or fewer are refused, so an empty string or a drive
                // root such as "D:\" (exactly three characters) is never passed on for deletion.
                if (Folderpath.Length <= 3)
                {
                    return;
                }
                if (!Directory.Exists(Folderpath))
                {
                    return;
                }
                // _k counts failed attempts. It rises both when the folder survives a pass and
                // when a pass throws, so there are at most seven passes, about seven seconds plus
                // the time the deletes take.
                int _k = 0;
                while (true)
                {
                    try
                    {
                        if (_k >= 7)
                        {
                            break;
                        }
                        // The wait comes before each attempt, so even a folder that disappears on
                        // the first try costs one second.
                        Thread.Sleep(1000);
                        ForceDeleteDirectory(Folderpath);
                        if (Directory.Exists(Folderpath))
                        {
                            _k = _k + 1;
                        }
                        else
                        {
                            break;
                        }
                    }
                    catch
                    {
                        _k = _k + 1;
                        continue;
                    }
                }
            }
            catch
            {
            }
        }

        //if we have any previous backup , we dont need to have overwrite 
        private bool IsIncrementalBackup(string destPath, string dataCentre, string vmIP, string vmName)
        {
            // Defaults to false, which is also the result when backup.ini is missing and when any
            // step throws.
            bool isSuccessfulbackup = false;
            string BackupStatus = string.Empty;
            try
            {

                // The VM folder path ends with a separator, so appending "backup.ini" below gives
                // a file inside it, e.g. "D:\Backups\DC1\X web\backup.ini".
                string vcenterBackupFolderPath = this.ConstructVMwareBackupFolderPath(destPath, dataCentre, vmIP, vmName);
                string source = vcenterBackupFolderPath;
                string vcenterbackupFolderPath = source;
                if (File.Exists(vcenterBackupFolderPath + @"backup.ini"))
                {
                    // Asks objUtil.ReadUserProfile for the BackupStatus value under the vmName key
                    // of backup.ini. The comparison below ignores case, so "Success" and "SUCCESS"
                    // both count.
                    this.objUtil.ReadUserProfile(source, "backup.ini", vmName, "BackupStatus", ref BackupStatus);
                    if (BackupStatus.ToLower() == "success")
                    {
                        isSuccessfulbackup = true;
                    }
                    else
                    {
                        // A recorded status other than success makes the whole VM folder go
                        // through DeleteBackupsetfolder and its retries, and false is returned.
                        this.objUtil.Write_Trace("Failure BackupStatus deleting vmfolder" + vcenterbackupFolderPath);
                        AdvMonitor.DeleteBackupsetfolder(vcenterbackupFolderPath);
                        isSuccessfulbackup = false;
                    }
                }
            }
            catch (Exception ex)
            {
                this.objUtil.Write_Trace(this.objUtil.FormatExceptionData(ex));
            }
            return isSuccessfulbackup;
        }
        /// <summary>
        /// Builds destPath\dataCentre\vmIP vmName\ with one separator between parts and one at the
        /// end. Example: destPath "D:\Backups", dataCentre "DC1", vmIP "X" and vmName "web" give
        /// "D:\Backups\DC1\X web\"; an empty dataCentre gives "D:\Backups\X web\". A null destPath
        /// throws on EndsWith, is traced, and null is returned.
        /// </summary>
        private string ConstructVMwareBackupFolderPath(string destPath, string dataCentre, string vmIP, string vmName)
        {
            string vcenterBackupFolderPath = destPath;
            try
            {
                // The checks look for a literal backslash while the appended character is
                // Path.DirectorySeparatorChar, which is a backslash on Windows, so both steps
                // agree there.
                if (!vcenterBackupFolderPath.EndsWith(@"\"))
                {
                    vcenterBackupFolderPath = vcenterBackupFolderPath + Path.DirectorySeparatorChar;
                }
                if (!string.IsNullOrEmpty(dataCentre))
                {
                    vcenterBackupFolderPath = vcenterBackupFolderPath + dataCentre;
                }
                // Checked again so that an empty dataCentre does not yield a doubled separator,
                // while a non-empty one gets its own separator before the VM folder name.
                if (!vcenterBackupFolderPath.EndsWith(@"\"))
                {
                    vcenterBackupFolderPath = vcenterBackupFolderPath + Path.DirectorySeparatorChar;
                }
                vcenterBackupFolderPath = vcenterBackupFolderPath + vmIP + " " + vmName + Path.DirectorySeparatorChar;
            }
            catch (Exception ex)
            {
                this.objUtil.Write_Trace(this.objUtil.FormatExceptionData(ex));
            }
            return vcenterBackupFolderPath;
        }

        /// <summary>
        /// Starts an executable with cmdline and polls once a second until it ends or the termfile
        /// asks for termination. It reports the outcome as a word written into the strAdmStatus
        /// file under the IBCOMMON folder: "1" when the process ended by itself, "3" after a
        /// termination request, and "ERROR" when anything here threw. For the disk-image executable
        /// with a srcdrive= argument, it first settles the image output path and records it in
        /// DiskImgOpFile.txt. The call blocks until polling ends.
        /// </summary>
        private void LaunchAdvacnceProcess(string sExePathAndName, string cmdline, string termfile, string strAdmStatus)
        {
            //ExeLaunch
            try
            {
                string strAdmstatus = string.Empty;
                string diskExeName = string.Empty;
                // Reduces the path to a bare file name for the process lookups. Example:
                // "\"C:\Tools\Img.exe\"" becomes "\Img.exe\"" after Substring, "Img.exe\"" after
                // Trim, and "Img.exe" once the quote is removed. A path with no backslash makes
                // LastIndexOf return -1 and Substring throw, which ends in the "ERROR" status.
                diskExeName = sExePathAndName.TrimEnd(('\\'));
                diskExeName = diskExeName.Substring(diskExeName.LastIndexOf('\\'));
                diskExeName = diskExeName.Trim(('\\'));
                diskExeName = diskExeName.Replace("\"", "");

                string deleteFilePath = string.Empty;
                string sourcePermissionFile = string.Empty;
                bool IsNewimage = false;
                objUtil.Write_Trace("LaunchAdvacnceProcess Parameters -  " + sExePathAndName + " cmdline: " + cmdline + " termfile: " + termfile + " strAdmStatus: " + strAdmStatus);
                // Only the disk-image executable gets the output path preparation, and the name
                // match ignores case.
                if (diskExeName.ToLowerInvariant() == IBID_DISKIMAGEBACKUPEXE.ToLowerInvariant())
                {
                    // Called before the launch with true as its second argument; its result is not
                    // used.
                    IDComponent.Utility.Util.IsExeRunning(diskExeName, true);
                    string templine = string.Empty;
                    templine = cmdline;
                    // srcdrive= marks a new image. It is cut out of cmdline before launch, and its
                    // value (templine1) supplies the source letter used in a replacement file
                    // name.
                    if (templine.ToLowerInvariant().Contains("srcdrive="))
                    {
                        IsNewimage = true;
                        if (File.Exists(strLocalPath + @IBCOMMON + "\\" + "DiskImgOpFile.txt"))
                        {
                            IDComponent.Utility.Util.DeleteBackupFile(strLocalPath + @IBCOMMON + "\\" + "DiskImgOpFile.txt");
                        }
                        string diskTocheck = string.Empty;
                        // Example: for cmdline "if=A of=E:\Img\disk.img bs=1M srcdrive=C",
                        // templine1 becomes "C" and cmdline becomes "if=A of=E:\Img\disk.img bs=1M
                        // ", with the trailing space kept.
                        string templine1 = templine.Substring(templine.IndexOf("srcdrive="));
                        templine1 = templine1.Replace("srcdrive=", "");
                        cmdline = cmdline.Substring(0, cmdline.IndexOf("srcdrive="));
                        // Extracts the of= value. In the example the slice starting at "of=" has
                        // "bs=" at index 19. Substring(3, 19) ends exactly at the end of "bs=",
                        // the next Substring cuts before "bs=", and Trim leaves "E:\Img\disk.img".
                        // This needs of= to come before bs=.
                        diskTocheck = templine.Substring(templine.IndexOf("of="));
                        diskTocheck = diskTocheck.Substring(3, diskTocheck.IndexOf("bs="));
                        diskTocheck = diskTocheck.Substring(0, diskTocheck.IndexOf("bs="));
                        diskTocheck = diskTocheck.Trim();
                        // The permission probe file sits beside the image, here
                        // "E:\Img\permission.dat"; localDrive is the first character, "E".
                        sourcePermissionFile = diskTocheck.Substring(0, diskTocheck.LastIndexOf(@"\")) + @"\" + "permission.dat";
                        string localDrive = diskTocheck[0].ToString();
                        // An existing image at the target path is deleted first. If it is still
                        // there a second later, the new image goes to a fresh time-stamped file on
                        // the same drive instead, and cmdline is rewritten to point at it.
                        if (File.Exists(diskTocheck))
                        {
                            IDComponent.Utility.Util.DeleteBackupFile(diskTocheck);
                            System.Threading.Thread.Sleep(1000);
                            if (File.Exists(diskTocheck))
                            {
                                string strdatetimestamp = string.Empty;
                                IDComponent.Utility.Util.CreateTimeStampFile(ref strdatetimestamp);
                                strdatetimestamp = strdatetimestamp.Replace("-", "");
                                strdatetimestamp = strdatetimestamp.Replace(" ", "");
                                // The name has the form
                                // <drive>:\<IBIDDISKIMAGEDATA>\DiskImage[<source
                                // letter>]_<stamp>.img, with dashes and spaces removed from the
                                // stamp that CreateTimeStampFile produces. In the example the
                                // drive is "E" and the source letter "C".
                                string Filepath = localDrive + @":\" + IBIDDISKIMAGEDATA + @"\DiskImage[" + templine1[0].ToString() + @"]" + @"_" + strdatetimestamp + @".img";
                                deleteFilePath = Filepath;
                                cmdline = cmdline.Replace(diskTocheck, Filepath);
                                objUtil.WriteFile(strLocalPath + @IBCOMMON + @"\", @"DiskImgOpFile.txt", deleteFilePath, System.Text.Encoding.Unicode);
                            }
                            else
                            {
                                deleteFilePath = diskTocheck;
                            }
                        }
                        else
                        {
                            deleteFilePath = diskTocheck;
                        }
                        // DiskImgOpFile.txt ends up holding the path the image is written to,
                        // whichever branch chose it. The file was deleted above, so no value from
                        // an earlier run remains.
                        objUtil.WriteFile(strLocalPath + @IBCOMMON + @"\", @"DiskImgOpFile.txt", deleteFilePath, System.Text.Encoding.Unicode);
                    }
                }
                Process p1;
                // Runs hidden and without a shell. The runas verb is only honoured by shell
                // execution, so with UseShellExecute false the child runs with this process's own
                // rights.
                p1 = Process.Start(new ProcessStartInfo(sExePathAndName, cmdline)
                {
                    UseShellExecute = false,
                    ErrorDialog = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = false,
                    Verb = "runas",
                    WindowStyle = ProcessWindowStyle.Hidden
                });

                // statusAdm stays true unless the termfile asks for termination, and it chooses
                // between "1" and "3" below.
                bool statusAdm = true;
                bool exeRunning = false;
                string strPath1 = string.Empty;
                // The loop condition is the result of IsExeRunning(diskExeName, false), taken
                // before the one-second sleep. The loop therefore ends on the first pass after the
                // executable is no longer reported, and even a very short run costs one pass.
                do
                {
                    exeRunning = IDComponent.Utility.Util.IsExeRunning(diskExeName, false);
                    Thread.Sleep(1000);
                    string strTemp = string.Empty;
                    // termfile is read from strLocalPath on every pass; its content "3", after
                    // trimming, is the termination request.
                    objUtil.ReadUTF8file(strLocalPath, termfile, ref strTemp, -1L);

                    if (strTemp.Trim() == "3")
                    {
                        // On a termination request the process is looked up by name, then by its
                        // lower-case name. p1 is killed only when the first lookup does not report
                        // it and the lower-case one does, and a failing Kill is ignored. Either
                        // way "3" is written and the loop is left.
                        exeRunning = IDComponent.Utility.Util.IsExeRunning(diskExeName, true);
                        if (!exeRunning)
                        {
                            exeRunning = IDComponent.Utility.Util.IsExeRunning(diskExeName.ToLowerInvariant(), true);
                            if (exeRunning)
                            {
                                GC.Collect();
                                try
                                {
                                    p1.Kill();
                                }
                                catch { }
                            }
                        }
                        objUtil.WriteFile(strLocalPath + @IBCOMMON + @"\", strAdmStatus, "3", Encoding.Unicode);
                        statusAdm = false;
                        break;
                    }
                }
                while (exeRunning);
                // After a new-image run, a missing output file leads to a permission check on the
                // image folder: PermissionError.txt is removed, then written with "3" when write
                // permission is lacking.
                if (IsNewimage)
                {
                    if (!File.Exists(deleteFilePath))
                    {
                        IDComponent.Utility.Util.DeleteFileEx(strLocalPath + @IBCOMMON + "\\" + "PermissionError.txt");
                        if (!objUtil.CheckImgbkfWritePermission(sourcePermissionFile))
                        {
                            objUtil.WriteFile(strLocalPath + @IBCOMMON + @"\", @"PermissionError.txt", "3", Encoding.Unicode);
                        }
                    }
                }
                // A short pause comes before the final status write. On a termination request this
                // rewrites the "3" already written inside the loop with the same value.
                System.Threading.Thread.Sleep(100);
                if (statusAdm)
                {
                    objUtil.WriteFile(strLocalPath + @IBCOMMON + @"\", strAdmStatus, "1", Encoding.Unicode);
                }
                else
                {
                    objUtil.WriteFile(strLocalPath + @IBCOMMON + @"\", strAdmStatus, "3", Encoding.Unicode);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from parsing the executable name or cmdline, leaves
                // "ERROR" as the status.
                objUtil.WriteFile(strLocalPath + @IBCOMMON + @"\", strAdmStatus, "ERROR", Encoding.Unicode);
                objUtil.Write_Trace("ERROR LaunchAdvacnceProcess:" + ex.ToString());
            }
        }

        //getting os version
        public double GetOsVersion(List<XmlElement> diskXmlelement, XmlDocument report)
        {
            // Returns 0 when the WMI query fails or no instance has a Version value.
            double osVersion = 0;
            try
            {
                objUtil.Write_Trace(" enetered GetOsVersion");
                // Each instance returned adds its own OsInfo element to diskXmlelement and
                // overwrites osVersion.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_OperatingSystem");//ROOT\\CIMV2
                foreach (ManagementObject mo in searcher.Get())
                {
                    var version = mo.Properties["Version"].Value;
                    if (version != null)
                    {
                        string osversion = version.ToString();
                        objUtil.Write_Trace("AdvMonitor.GetOsVersion: os version is " + osversion);
                        // Keeps everything up to the last dot: "10.0.19045" gives "10.0" and so
                        // 10.0, and "6.3.9600" gives 6.3. Parsing uses the invariant culture, so
                        // the dot is a decimal point in any locale.
                        string tmpsplit = osversion.Substring(0, osversion.LastIndexOf('.'));
                        try
                        {
                            osVersion = Convert.ToDouble(tmpsplit, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch (Exception ex)
                        {
                            objUtil.Write_Trace("error in converting the os version to double" + "\n " + ex.ToString());
                            // If that text is not a number, as with "6.1.7601.1", which leaves
                            // "6.1.7601", the cut is made at the second dot instead, giving 6.1. A
                            // version with a single dot makes index -1 and Substring throw, and
                            // the outer catch handles that.
                            int index = osversion.IndexOf('.', (osversion.IndexOf('.') + 1));//getting second . index
                            tmpsplit = osversion.Substring(0, index);
                            osVersion = Convert.ToDouble(tmpsplit, System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }

                    // The unboxing casts to uint, ushort and bool throw when a property is null.
                    // That skips the OsInfo element for the instance and ends the method through
                    // the outer catch, keeping the version already parsed; the string casts accept
                    // null.
                    string BuildNumber = (string)mo.Properties["BuildNumber"].Value;
                    string BootDevice = (string)mo.Properties["BootDevice"].Value;
                    string Caption = (string)mo.Properties["Caption"].Value;
                    string Name = (string)mo.Properties["Name"].Value;
                    string OSArchitecture = (string)mo.Properties["OSArchitecture"].Value;
                    uint OSLanguage = (uint)mo.Properties["OSLanguage"].Value;
                    uint OSProductSuite = (uint)mo.Properties["OSProductSuite"].Value;
                    ushort OSType = (ushort)mo.Properties["OSType"].Value;
                    bool PortableOperatingSystem = (bool)mo.Properties["PortableOperatingSystem"].Value;
                    bool Primary = (bool)mo.Properties["Primary"].Value;
                    uint ProductType = (uint)mo.Properties["ProductType"].Value;
                    string Status = (string)mo.Properties["Status"].Value;

                    // The element is created on report so it can be inserted into that document
                    // later; here it is only collected in diskXmlelement, not appended.
                    XmlElement ele = report.CreateElement("OsInfo");
                    ele.SetAttribute("Caption", Caption);
                    ele.SetAttribute("Version", version.ToString());
                    ele.SetAttribute("BuildNumber", BuildNumber);
                    ele.SetAttribute("OSArchitecture", OSArchitecture);
                    ele.SetAttribute("OSLanguage", OSLanguage.ToString());
                    ele.SetAttribute("OSType", OSType.ToString());
                    ele.SetAttribute("OSProductSuite", OSProductSuite.ToString());
                    ele.SetAttribute("ProductType", ProductType.ToString());
                    ele.SetAttribute("Primary", Primary.ToString());
                    ele.SetAttribute("PortableOperatingSystem", PortableOperatingSystem.ToString());
                    ele.SetAttribute("Status", Status);
                    ele.SetAttribute("BootDevice", BootDevice);
                    diskXmlelement.Add(ele);
                }
                objUtil.Write_Trace("  GetOsVersion successfully completed");
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("error in GetOsVersion" + ex.ToString());
            }
            return osVersion;
        }

        /// <summary>
        /// Lists the indexes of physical disks whose MediaType is "Fixed hard disk media" (ignoring
        /// case) and that have at least one associated logical disk. For each one it stores the
        /// size, sector size and boot flag in InternalDiskInfo under the same index string, which
        /// getAllPartitions_wmi reads later. Every qualifying disk costs further WMI queries
        /// through physicaldiskinclude and isbootFromdisk.
        /// </summary>
        public List<string> GetDiskInformation()
        {
            List<string> internalDisk = new List<string>();
            try
            {
                objUtil.Write_Trace("entered GetDiskInformation to get the internal disks list ");
                ManagementObjectSearcher diskSearcher = new ManagementObjectSearcher("Select * FROM Win32_DiskDrive");
                foreach (ManagementObject drive in diskSearcher.Get())
                {
                    // Convert.ToString turns a missing value into an empty string, so a disk with
                    // no MediaType fails the test instead of throwing.
                    string Index = Convert.ToString(drive["Index"]);
                    string MediaType = Convert.ToString(drive["MediaType"]);
                    string Size = Convert.ToString(drive["Size"]);
                    string BytesPerSector = Convert.ToString(drive["BytesPerSector"]);
                    string pysicaldiskmediatype = "Fixed hard disk media";

                    if (MediaType.ToLower() == pysicaldiskmediatype.ToLower() && physicaldiskinclude(Index))
                    {
                        string isBootFromdisk = string.Empty;
                        // Holds "true" or "false", or an empty string when that lookup failed.
                        isBootFromdisk = isbootFromdisk(Index);
                        DiskInfo diskInfo = new DiskInfo();
                        diskInfo.index = Index;
                        diskInfo.bootFromdisk = isBootFromdisk;
                        diskInfo.size = Size;
                        diskInfo.physicalSectorSize = BytesPerSector;
                        internalDisk.Add(Index);
                        InternalDiskInfo.Add(Index, diskInfo);
                    }
                }
                objUtil.Write_Trace("GetDiskInformation completed successfully ");
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("error in GetDiskInformation" + ex.ToString());
            }
            return internalDisk;
        }

        // getting wether bootfromdisk or not for specified disk
        // this parameter is required for GPT partition
        public string isbootFromdisk(string diskIndex)
        {
            // Returns "true" when the storage namespace has an MSFT_Disk with this Number and
            // BootFromDisk set, "false" when the query finds none, and an empty string when
            // parsing the index or running the query throws.
            string isBootFromdisk = string.Empty;
            try
            {
                objUtil.Write_Trace("entered isbootFromdisk ");
                // uint.Parse keeps the WQL clause numeric; a non-numeric index throws here and
                // leads to the empty result.
                ManagementObjectSearcher bootfromdiskSearcher = new ManagementObjectSearcher(@"Root\Microsoft\Windows\Storage", "SELECT * FROM MSFT_Disk WHERE BootFromDisk = TRUE and Number = " + uint.Parse(diskIndex).ToString());
                foreach (ManagementObject drive in bootfromdiskSearcher.Get())
                {
                    string BootFromDisk = Convert.ToString(drive["BootFromDisk"]);
                    string Number = Convert.ToString(drive["Number"]);
                    isBootFromdisk = "true";
                }
                // The query runs a second time to count its results; when there are none, the loop
                // above never ran and "false" is set.
                if (bootfromdiskSearcher.Get().Count == 0)
                {
                    isBootFromdisk = "false";
                }
                objUtil.Write_Trace("isbootFromdisk completed successfully");
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("error in isbootFromdisk" + ex.ToString());
            }
            return isBootFromdisk;
        }

        /// <summary>
        /// Returns true as soon as the disk with this index has a partition with an associated
        /// logical disk, following Win32_DiskDrive to Win32_DiskPartition to Win32_LogicalDisk
        /// through associators queries. An index that no drive matches, a disk whose partitions
        /// have no logical disk, and any WMI error all give false.
        /// </summary>
        public bool physicaldiskinclude(string tempdiskindex)
        {
            bool boolphysicaldiskinclude = false;
            try
            {

                ManagementObjectSearcher hdd = new ManagementObjectSearcher("select * from Win32_DiskDrive");
                foreach (ManagementObject drive in hdd.Get())
                {
                    uint index = (UInt32)drive.Properties["Index"].Value;

                    // Indexes are compared as strings, so the index must be given in plain decimal
                    // form such as "0" or "1".
                    if (tempdiskindex == index.ToString())
                    {
                        ManagementObjectSearcher pdiskDrives = new ManagementObjectSearcher("associators of {" + drive.Path.RelativePath + "} where AssocClass = Win32_DiskDriveToDiskPartition");
                        foreach (ManagementObject drive2 in pdiskDrives.Get())
                        {
                            /* Find Logical/Volume that are loaded on each partition */
                            ManagementObjectSearcher lvolDrive = new ManagementObjectSearcher("associators of {" + drive2.Path.RelativePath + "} where AssocClass = Win32_LogicalDiskToPartition");

                            // The first logical disk found ends the search and the method returns
                            // at once.
                            if (lvolDrive.Get().Count > 0)
                            {
                                foreach (ManagementObject drive3 in lvolDrive.Get())
                                {
                                    boolphysicaldiskinclude = true;
                                    return boolphysicaldiskinclude;

                                }
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("error in  physicaldiskinclude " + ex.ToString());
            }
            return boolphysicaldiskinclude;

        }
        //get dynamic disks from the partition types
        public List<string> GetDynamicDisks(List<string> internalDisks)
        {
            // Returns each internal disk index, at most once, that has a partition whose Type text
            // contains "logical disk manager", the partition type that marks dynamic disks. An
            // empty internalDisks makes no query and returns an empty list.
            List<string> dynamicDisks = new List<string>();
            try
            {
                objUtil.Write_Trace("entered GetDynamicDisks ");
                if (internalDisks.Count > 0)
                {
                    //we are getting the partition type instead and checking whether logical disk manager or not 
                    ManagementObjectSearcher showtypesearcher = new ManagementObjectSearcher("select * from Win32_DiskPartition");
                    foreach (ManagementObject mo in showtypesearcher.Get())
                    {
                        // A null DiskIndex or Type throws here and ends the scan through the
                        // catch, returning the disks found so far.
                        string diskIndex = mo.Properties["DiskIndex"].Value.ToString();
                        string type = (string)mo.Properties["Type"].Value;
                        if (!dynamicDisks.Contains(diskIndex) && internalDisks.Contains(diskIndex) && type.ToLower().Contains("logical disk manager"))
                        {
                            dynamicDisks.Add(diskIndex);
                        }
                    }
                    objUtil.Write_Trace("GetDynamicDisks completed successfully ");
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("error in GetDynamicDisk " + ex.Message);
            }
            return dynamicDisks;
        }

        //get filesystem for all loaded drives
        public Dictionary<string, string> GetFilesystem()
        {
            // Maps each MSFT_Volume to its FileSystem text. Volumes with a drive letter are keyed
            // like "C:\" (the letter plus colon and backslash) and the others by their volume
            // Path, which is the form getAllPartitions_wmi uses for its lookups. Dictionary.Add
            // throws on a repeated key, which ends the scan through the catch and returns the
            // entries made so far.
            Dictionary<string, string> driveFileSystem = new Dictionary<string, string>();
            try
            {
                objUtil.Write_Trace("entered GetFilesystem");
                String wmistring = @"Root\Microsoft\Windows\Storage";
                ManagementScope msWmiScope = new ManagementScope(wmistring, null);
                ManagementObjectSearcher hdd = new ManagementObjectSearcher(wmistring, "Select * from MSFT_Volume  ");
                foreach (ManagementObject drive in hdd.Get())
                {
                    string Driveletter = Convert.ToString(drive.Properties["DriveLetter"].Value);
                    string Driveletterpath = Convert.ToString(drive.Properties["Path"].Value);
                    string FileSystem = Convert.ToString(drive.Properties["FileSystem"].Value);
                    if (Driveletter.Length > 0)
                    {
                        Driveletter = Driveletter + @":\";
                        driveFileSystem.Add(Driveletter, FileSystem);
                    }
                    else if (Driveletter.Length == 0)
                    {
                        driveFileSystem.Add(Driveletterpath, FileSystem);
                    }
                }
                objUtil.Write_Trace(" GetFilesystem completed successfully");
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("error in GetFilesystem" + ex.ToString());
            }
            return driveFileSystem;
        }

        //getting extended drives
        public List<string> getExtendedLogicaldrives(List<string> internaldisks)
        {
            // Collects the logical drives inside non-primary partitions whose Type mentions
            // extended, on the given internal disks only. Each is written as the logical disk Name
            // plus a backslash, e.g. "E:" becomes "E:\", the same form as the partition access
            // paths that getAllPartitions_wmi compares against to flag logical drives.
            List<string> listextended = new List<string>();
            try
            {
                objUtil.Write_Trace("entered getExtendedLogicaldrives ");
                ManagementObjectSearcher searcher1 = new ManagementObjectSearcher("select * from Win32_DiskPartition");
                foreach (ManagementObject mo in searcher1.Get())
                {
                    string type = (string)mo.Properties["Type"].Value;
                    Boolean primary = (bool)mo.Properties["PrimaryPartition"].Value;
                    string diskIndex = mo.Properties["DiskIndex"].Value.ToString();
                    // A partition counts only when both hold: its type text contains "extended"
                    // and PrimaryPartition is false.
                    bool IsExtended = (type.ToLower().Contains("extended") && primary == false) ? true : false;
                    if ((internaldisks.Contains(diskIndex)) && IsExtended == true)
                    {
                        ManagementObjectSearcher pdiskDrives = new ManagementObjectSearcher("associators of {" + mo.Path.RelativePath + "} where AssocClass = Win32_LogicalDiskToPartition");

                        foreach (ManagementObject drive2 in pdiskDrives.Get())
                        {
                            string LogicalDisk = Convert.ToString(drive2.Properties["Name"].Value);
                            LogicalDisk = LogicalDisk + "\\";
                            listextended.Add(LogicalDisk);
                        }
                    }
                }

                objUtil.Write_Trace("getExtendedLogicaldrives completed successfully");
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("error in getExtendedLogicaldrives " + ex.ToString());
            }

            return listextended;
        }


        //getting all partitions for given internal disks
        public string getAllPartitions_wmi(List<string> internaldisk, ref List<XmlElement> diskXmlelement, XmlDocument report, ref string fallbackvolume, ref bool isOsDriveLocked)
        {
            // Walks every MSFT_Partition, skipping partitions outside internaldisk and bit-locked
            // ones, and builds one Disk element per disk with a Partition child for each
            // partition, adding each finished disk to diskXmlelement. It returns a "#"-separated
            // list of access paths and appends lettered paths to fallbackvolume. A bit-locked boot
            // partition sets isOsDriveLocked and returns an empty string at once. A disk is closed
            // when the disk number changes, so the partitions of one disk must arrive together.
            objUtil.Write_Trace("getAllPartitions_wmi entered ");
            string driveletters = string.Empty;
            try
            {
                // Lookups gathered up front: file systems by access path, bit-locked volumes,
                // logical drives inside extended partitions, and used space keyed by drive letter.
                Dictionary<string, string> filesystems = GetFilesystem();
                List<string> listbitlocked = getBitLockedDrives();
                List<string> listExtended = getExtendedLogicaldrives(internaldisk);
                Dictionary<string, string> driveusedspace = GetDrivesUsedSpace();

                try
                {
                    objUtil.Write_Trace("AdvMonitor.getAllPartitions_wmi internaldisk.Count = " + Convert.ToString(internaldisk.Count));
                    objUtil.Write_Trace("AdvMonitor.getAllPartitions_wmi internaldisk = " + String.Join(", ", internaldisk));
                }
                catch
                {
                }
                if (internaldisk.Count > 0)
                {
                    string wmistring1 = @"Root\Microsoft\Windows\Storage";
                    ManagementScope msWmiScope1 = new ManagementScope(wmistring1, null);

                    ManagementObjectSearcher hdd = new ManagementObjectSearcher(wmistring1, "Select * from MSFT_Partition ");
                    List<string> disks = new List<string>();
                    // lastdisk is the disk number of the previous partition processed, and disk is
                    // the Disk element being filled. isGPT and isMBR carry the style of the latest
                    // partition, which labels the Disk element when it is closed. isbasic records
                    // that at least one disk was closed inside the loop.
                    string lastdisk = "0";
                    XmlElement disk = null;
                    bool isbasic = false;
                    bool isGPT = false;
                    bool isMBR = false;
                    foreach (ManagementObject drive in hdd.Get())
                    {
                        try
                        {
                            objUtil.Write_Trace("AdvMonitor.getAllPartitions_wmi inside 1 foreach (ManagementObject drive in hdd.Get()) drive.ToString() = " + drive.ToString());
                        }
                        catch
                        {
                        }
                        string type = string.Empty;
                        // AccessPaths can be null for a partition with no path; the checks below
                        // test for that before using it.
                        string[] AccessPaths = (string[])drive.Properties["AccessPaths"].Value;
                        string diskNumber = string.Empty;
                        string partitionNumber = string.Empty;
                        object Disknumber = drive.Properties["DiskNumber"].Value;
                        object PartitionNumber = drive.Properties["PartitionNumber"].Value;

                        if (Disknumber != null)
                        {
                            diskNumber = Disknumber.ToString();
                        }
                        if (PartitionNumber != null)
                        {
                            partitionNumber = PartitionNumber.ToString();
                        }
                        string GptType = (string)drive.Properties["GptType"].Value;
                        object MbrType = drive.Properties["MbrType"].Value;
                        string partitionSize = string.Empty;
                        string IsSystem = string.Empty;
                        string IsBoot = string.Empty;
                        object isboot = drive.Properties["IsBoot"].Value;
                        object size = drive.Properties["Size"].Value;
                        object isSystem = drive.Properties["IsSystem"].Value;

                        if (size != null)
                        {
                            partitionSize = size.ToString();
                        }
                        if (isSystem != null)
                        {
                            IsSystem = isSystem.ToString();
                        }
                        if (isboot != null)
                        {
                            IsBoot = isboot.ToString();
                        }

                        try
                        {
                            objUtil.Write_Trace("AdvMonitor.getAllPartitions_wmi inside 2 foreach (ManagementObject drive in hdd.Get()):: type = " + type + " DiskNumber = " + diskNumber + " PartitionNumber = " + partitionNumber + " GptType = " + GptType + " MbrType.ToString() = " + MbrType.ToString() + " Size = " + partitionSize + " IsSystem = " + IsSystem + " IsBoot = " + IsBoot + " accesspath = " + string.Join(",", AccessPaths));
                        }
                        catch
                        {
                        }
                        bool foundmbr = false;
                        bool foundgpt = false;
                        bool isbitlocked = false;
                        // Only the first access path is checked against the bit-locked list, and a
                        // null array or an empty first path is never treated as locked.
                        if (AccessPaths != null && AccessPaths[0].Length > 0 && listbitlocked.Contains(AccessPaths[0]))
                        {
                            isbitlocked = true;

                            objUtil.Write_Trace(AccessPaths[0] + " is a bit locked drive,  skipping backup for this  drive of disk " + diskNumber);
                            // lastdisk is set to the open Disk element's index, or to this
                            // partition's disk when none is open, so skipping this partition does
                            // not disturb the disk-change check.
                            lastdisk = (disk != null) ? disk.GetAttribute("Index") : diskNumber;

                            if (IsBoot.ToLower() == "true")
                            {
                                objUtil.Write_Trace("os drive is bit locked, skipping the backup");
                                isOsDriveLocked = true;
                                // A locked boot partition abandons the whole scan: Disk elements
                                // already added stay in diskXmlelement, but the returned path list
                                // is empty.
                                return string.Empty;
                            }
                            try
                            {
                                // Each other locked volume's path is appended as a Unicode line to
                                // BitlockedVolumes.txt beside the entry assembly, and write
                                // failures are ignored.
                                using (FileStream fs = File.Open(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\BitlockedVolumes.txt", FileMode.Append, FileAccess.Write, FileShare.Read))
                                {
                                    using (StreamWriter sw = new StreamWriter(fs, Encoding.Unicode))
                                    {
                                        sw.WriteLine(AccessPaths[0]);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        if (internaldisk.Contains(diskNumber) && !isbitlocked)
                        {

                            //for prcocessing each partition one by one
                            if (internaldisk.Count > 1 && lastdisk != diskNumber && disk != null)
                            {
                                if (isGPT)
                                {
                                    disk.SetAttribute("PartitionType", "GPT");
                                }
                                else if (isMBR)
                                {
                                    disk.SetAttribute("PartitionType", "MBR");
                                }
                                DiskInfo driveattributes;
                                // Size, physical sector size and boot flag come from the
                                // InternalDiskInfo entry that GetDiskInformation stored for that
                                // index; without an entry these attributes are left off.
                                InternalDiskInfo.TryGetValue(lastdisk, out driveattributes);
                                if (driveattributes != null)
                                {
                                    disk.SetAttribute("BootFromdisk", driveattributes.bootFromdisk);
                                    disk.SetAttribute("Size", driveattributes.size);
                                    disk.SetAttribute("physicalSectorSize", driveattributes.physicalSectorSize);
                                }
                                diskXmlelement.Add(disk);
                                isbasic = true;
                            }
                            // A Disk element is created the first time a disk number appears; a
                            // number seen before reuses whatever element is open.
                            if (disks.Count == 0 || !disks.Contains(diskNumber))
                            {
                                disk = report.CreateElement("Disk");
                                disk.SetAttribute("DiskType", "Basic");
                                disk.SetAttribute("Index", diskNumber);
                                disks.Add(diskNumber);

                            }
                            XmlElement partition = report.CreateElement("Partition");
                            partition.SetAttribute("PartitionNumber", partitionNumber);
                            partition.SetAttribute("Size", partitionSize);
                            partition.SetAttribute("IsSystem", IsSystem);
                            partition.SetAttribute("IsBoot", IsBoot);

                            //its considered as basic disk  if logical disk then look for enxtended
                            if ((MbrType == null) && (GptType != null))
                            {
                                isGPT = true;
                                isMBR = false;
                                foundgpt = true;
                                partition.SetAttribute("PartitionType", "GPT");
                            }
                            else if ((GptType == null) && (MbrType != null))
                            {
                                isGPT = false;
                                isMBR = true;
                                foundmbr = true;
                                partition.SetAttribute("PartitionType", "MBR");
                            }

                            if (AccessPaths != null && (AccessPaths[0].Length > 0))
                            {


                                //for nt datastore clusters having guid
                                if (AccessPaths[0].Contains(@"?\Volume"))
                                {
                                    int lenname = AccessPaths[0].IndexOf('}') - AccessPaths[0].IndexOf('{') - 1;
                                    string clustername = AccessPaths[0].Substring(AccessPaths[0].IndexOf('{') + 1, lenname);
                                    if (foundgpt)
                                    {
                                        string recordingTypestr = GptType.ToString();
                                        // GptType arrives with braces around the GUID;
                                        // Substring(1, Length - 2) drops them before the type
                                        // lookup.
                                        type = GetGptPartitionType(recordingTypestr.Substring(1, recordingTypestr.Length - 2));
                                    }
                                    else if (foundmbr)
                                    {
                                        ushort recordingType = (ushort)MbrType;
                                        type = GetMbrPartitionType(recordingType);
                                    }

                                    driveletters = driveletters + @"#" + AccessPaths[0] + ";" + type + "_" + clustername;
                                    partition.SetAttribute("PartitionName", type + "_" + clustername);
                                    try
                                    {
                                        // A path missing from GetFilesystem's map throws
                                        // KeyNotFoundException. A GPT partition whose type is
                                        // "system" then gets FAT32; any other such partition is
                                        // traced and left without a FileSystem attribute.
                                        partition.SetAttribute("FileSystem", filesystems[AccessPaths[0]]);
                                    }
                                    catch (Exception e)
                                    {
                                        //  for odd boot location partitions. these are not available in msft_volume database 
                                        if (foundgpt && type.ToLower().Equals("system"))
                                        {
                                            partition.SetAttribute("FileSystem", "FAT32");
                                        }
                                        else
                                        {
                                            objUtil.Write_Trace(" could not able to get the FileSystem for :: " + AccessPaths[0]);
                                        }

                                    }
                                }

                                else
                                {
                                    //to restore the last full backup when ever there is change of drive letter
                                    fallbackvolume = fallbackvolume + @"#" + AccessPaths[0];
                                    // Lettered paths go into both fallbackvolume and driveletters;
                                    // for example, partitions "C:\" and "D:\" make driveletters
                                    // "#C:\#D:\".
                                    driveletters = driveletters + @"#" + AccessPaths[0];
                                    partition.SetAttribute("PartitionName", AccessPaths[0]);
                                    string driveletterused = string.Empty;
                                    try
                                    {
                                        // Used space is keyed by the lower-case drive letter, so
                                        // "C:\" looks up "c". A missing key leaves driveletterused
                                        // null, and no UsedSpace attribute is written.
                                        driveusedspace.TryGetValue(AccessPaths[0].ToLower().Substring(0, 1), out driveletterused);
                                    }
                                    catch (Exception ex)
                                    {
                                        objUtil.Write_Trace("Error in AdvMonitor.getAllPartitions_wmi - DrivesUsedSpace.TryGetValue: " + ex.ToString());
                                    }
                                    if (driveletterused != null)
                                    {
                                        partition.SetAttribute("UsedSpace", driveletterused);
                                    }

                                    try
                                    {
                                        partition.SetAttribute("FileSystem", filesystems[AccessPaths[0]]);
                                    }
                                    catch (Exception e)
                                    {
                                        //  for odd boot location partitions. these are not available in msft_volume database 
                                        if (foundgpt && type.ToLower().Equals("system"))
                                        {
                                            partition.SetAttribute("FileSystem", "FAT32");
                                        }
                                        else
                                        {
                                            objUtil.Write_Trace(" could not able to get the FileSystem for :: " + AccessPaths[0]);
                                        }
                                    }

                                    // Only MBR partitions get IsLogicalDrive: "true" when the path
                                    // is among the logical drives found in extended partitions,
                                    // "false" otherwise.
                                    if (isMBR && listExtended != null && listExtended.Contains(AccessPaths[0]))
                                    {
                                        partition.SetAttribute("IsLogicalDrive", "true");
                                    }
                                    else if (isMBR)
                                    {
                                        partition.SetAttribute("IsLogicalDrive", "false");
                                    }
                                }
                            }
                            else if (AccessPaths == null)
                            {
                                // A partition with no access paths is named only by its type text;
                                // for example, MBR code 0x07 gives "IFS".
                                if (foundgpt)
                                {
                                    string recordingTypestr = GptType.ToString();
                                    type = GetGptPartitionType(recordingTypestr.Substring(1, recordingTypestr.Length - 2));
                                }
                                else if (foundmbr)
                                {
                                    ushort recordingType = (ushort)MbrType;
                                    type = GetMbrPartitionType(recordingType);
                                }
                                partition.SetAttribute("PartitionName", type);
                            }
                            disk.AppendChild(partition);
                            // Partitions outside internaldisk leave lastdisk unchanged, so they
                            // never count as a disk change.
                            lastdisk = diskNumber;
                        }
                    }

                    // The last open disk is closed here when there is exactly one internal disk or
                    // when at least one disk was already closed inside the loop. It uses the style
                    // of the final partition processed and the InternalDiskInfo entry for
                    // lastdisk.
                    if (internaldisk.Count == 1 | isbasic)
                    {
                        if (isGPT)
                        {
                            disk.SetAttribute("PartitionType", "GPT");
                        }
                        else if (isMBR)
                        {
                            disk.SetAttribute("PartitionType", "MBR");
                        }

                        DiskInfo driveattributes;
                        InternalDiskInfo.TryGetValue(lastdisk, out driveattributes);
                        if (driveattributes != null)
                        {
                            disk.SetAttribute("BootFromdisk", driveattributes.bootFromdisk);
                            disk.SetAttribute("Size", driveattributes.size);
                            disk.SetAttribute("physicalSectorSize", driveattributes.physicalSectorSize);
                        }
                        diskXmlelement.Add(disk);
                    }

                    if (driveletters.Length > 0)
                    {
                        // A trailing backslash is doubled, so "#C:\#D:\" becomes "#C:\#D:\\";
                        // fallbackvolume gets the same treatment below.
                        if (driveletters.EndsWith("\\"))
                        {
                            driveletters = driveletters + "\\";
                        }
                    }

                    if (fallbackvolume.Length > 0)
                    {
                        if (fallbackvolume.EndsWith("\\"))
                        {
                            fallbackvolume = fallbackvolume + "\\";
                        }
                    }

                }
                objUtil.Write_Trace("getAllPartitions_wmi completed ");
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("error in getAllPartitions_wmi :: " + ex.ToString());
            }

            // Returns the path list: empty when internaldisk is empty or the boot partition is
            // locked, and otherwise whatever was gathered before any exception.
            return driveletters;
        }

        //Method to get MBR partition type string from
        public string GetMbrPartitionType(UInt16 type)
        {
            // Maps an MBR partition type code to a short name. 0x05 and 0x0F both give "Extended",
            // 0x0C gives "FAT32", and any code not listed gives "Unknown".
            string typeStr = string.Empty;
            try
            {
                objUtil.Write_Trace("entered GetMbrPartitionType ");
                switch (type)
                {
                    case (0x01): typeStr = "FAT12"; break;
                    case (0x04): typeStr = "FAT16"; break;
                    case (0x05): typeStr = "Extended"; break;
                    case (0x06): typeStr = "Huge"; break;
                    case (0x07): typeStr = "IFS"; break;
                    case (0x0C): typeStr = "FAT32"; break;
                    case (0x0F): typeStr = "Extended"; break;
                    default: typeStr = "Unknown"; break;
                }
                objUtil.Write_Trace("GetMbrPartitionType completed successfully");
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("error in GetMbrPartitionType" + ex.ToString());
            }
            return typeStr;
        }
    }
}
