namespace BriveDor.DiskImageBackup
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Management;

    /// <summary>
    /// Prepares disk image backups: the system drive, its disk and partitions (read through
    /// WMI) and the command line of the disk image program for one drive.
    /// </summary>
    public class DiskBackup
    {
        /// <summary>A partition of a disk, in blocks.</summary>
        public class PartitionInfo
        {
            public ulong BlockSize { get; set; }
            public ulong NumberOfBlocks { get; set; }
        }

        /// <summary>Folder the images of the current backup go to.</summary>
        public static string DiskImageDestinationPath { get; set; }

        /// <summary>The drive Windows runs from, e.g. "C:".</summary>
        public string GetOSDrive()
        {
            string system = Environment.GetFolderPath(Environment.SpecialFolder.System);
            return string.IsNullOrEmpty(system) ? Path.GetPathRoot(Environment.CurrentDirectory).TrimEnd('\\', '/') : Path.GetPathRoot(system).TrimEnd('\\');
        }

        /// <summary>Index of the disk that holds the drive, or "" when unknown.</summary>
        public string GetDiskIndex(string sDrive)
        {
            foreach (ManagementObject partition in Query("ASSOCIATORS OF {Win32_LogicalDisk.DeviceID='" + sDrive.TrimEnd('\\') + "'} WHERE AssocClass=Win32_LogicalDiskToPartition"))
            {
                return Convert.ToString(partition["DiskIndex"]);
            }
            return string.Empty;
        }

        /// <summary>True when the system disk has no partition besides the Windows one (no separate boot partition).</summary>
        public bool IsSingleSystemOSPartition()
        {
            string index = GetDiskIndex(GetOSDrive());
            return !string.IsNullOrEmpty(index) && Query("SELECT * FROM Win32_DiskPartition WHERE DiskIndex=" + index).Count() == 1;
        }

        /// <summary>The boot partitions of the disk.</summary>
        public List<PartitionInfo> GetBootablePartitionInfo(string sDiskIndex)
        {
            return Query("SELECT * FROM Win32_DiskPartition WHERE DiskIndex=" + sDiskIndex + " AND BootPartition=TRUE")
                .Select(p => new PartitionInfo { BlockSize = Convert.ToUInt64(p["BlockSize"]), NumberOfBlocks = Convert.ToUInt64(p["NumberOfBlocks"]) }).ToList();
        }

        /// <summary>
        /// The disk image program's arguments for imaging the drive into the destination; the
        /// space needed (the drive's used bytes) comes back in <paramref name="nSpaceNeeded"/>.
        /// </summary>
        public string PrepareDriveBackupCommand(string sSourceDrive, string sDestination, ref ulong nSpaceNeeded, bool bIncremental)
        {
            try
            {
                DriveInfo drive = new DriveInfo(sSourceDrive.Substring(0, 1));
                nSpaceNeeded = (ulong)(drive.TotalSize - drive.TotalFreeSpace);
            }
            catch (Exception)
            {
                nSpaceNeeded = 0;
            }
            return "backup type=" + (bIncremental ? "incremental" : "full") + " dest=\"" + sDestination + "\" space=" + nSpaceNeeded;
        }

        internal static IEnumerable<ManagementObject> Query(string sQuery)
        {
            List<ManagementObject> result = new List<ManagementObject>();
            try
            {
                foreach (ManagementObject item in new ManagementObjectSearcher(sQuery).Get())
                {
                    result.Add(item);
                }
            }
            catch (Exception)
            {
                // no WMI here: no disks are known
            }
            return result;
        }
    }

    /// <summary>The disks of this machine for restoring a disk image.</summary>
    public class RestoreUtil
    {
        /// <summary>A physical disk.</summary>
        public class DiskData
        {
            public string DeviceID { get; set; }
            public string Index { get; set; }
            public string MediaType { get; set; }
            public string Size { get; set; }
        }

        public RestoreUtil(string sUserName, string sProfileName)
        {
        }

        public IEnumerable<DiskData> GetDiskInformation()
        {
            return DiskBackup.Query("SELECT * FROM Win32_DiskDrive").Select(d => new DiskData
            {
                DeviceID = Convert.ToString(d["DeviceID"]),
                Index = Convert.ToString(d["Index"]),
                MediaType = Convert.ToString(d["MediaType"]),
                Size = Convert.ToString(d["Size"])
            }).ToList();
        }

        /// <summary>Index of the disk that holds the drive.</summary>
        public string GetDrivePartitionIndex(string sDrive)
        {
            return new DiskBackup().GetDiskIndex(sDrive);
        }

        /// <summary>Drive letters on the disk with that device id or index.</summary>
        public List<string> GetVolumesOfDisk(string sDiskId)
        {
            List<string> volumes = new List<string>();
            foreach (ManagementObject disk in DiskBackup.Query("SELECT * FROM Win32_DiskDrive"))
            {
                if (Convert.ToString(disk["DeviceID"]) != sDiskId && Convert.ToString(disk["Index"]) != sDiskId)
                {
                    continue;
                }
                foreach (ManagementObject partition in DiskBackup.Query("ASSOCIATORS OF {Win32_DiskDrive.DeviceID='" + Convert.ToString(disk["DeviceID"]).Replace("\\", "\\\\") + "'} WHERE AssocClass=Win32_DiskDriveToDiskPartition"))
                {
                    foreach (ManagementObject logical in DiskBackup.Query("ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" + partition["DeviceID"] + "'} WHERE AssocClass=Win32_LogicalDiskToPartition"))
                    {
                        volumes.Add(Convert.ToString(logical["DeviceID"]));
                    }
                }
            }
            return volumes;
        }

        /// <summary>True when the disk with that index is attached over USB or is removable.</summary>
        public bool IsUSBRemovableDisk(string sDiskIndex)
        {
            return DiskBackup.Query("SELECT * FROM Win32_DiskDrive WHERE Index=" + sDiskIndex)
                .Any(d => Convert.ToString(d["InterfaceType"]) == "USB" || Convert.ToString(d["MediaType"]).IndexOf("Removable", StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
