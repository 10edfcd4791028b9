/*
 * Lists the virtual machines of a Hyper-V host through WMI, and the machines already backed up
 * into a backup folder. CheckIsHyperVInstalled tests whether a virtualization namespace answers on
 * the local machine. The two list methods query Msvm_ComputerSystem on a chosen host and build one
 * pipe-separated line per machine, with that machine's disk paths taken either from storage
 * allocation settings or from the older resource allocation settings. ParseHyperVData reads the
 * "name_id" subfolders of a backup folder and their metadata files into VMBackupInfo objects.
 */
namespace IDComponent.AdvanceBackup.HyperV
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Management;
    using System.Xml;

    /// <summary>A virtual machine of the Hyper-V host.</summary>
    public class VMDetails
    {
        public string Name { get; set; }
        public string VMID { get; set; }
        public string State { get; set; }
        public string Config { get; set; }
        /// <summary>Its virtual hard disks, comma separated.</summary>
        public string VHDFilePath { get; set; }
    }

    /// <summary>A backed-up virtual machine in a backup folder (name_id\IBHypMetadata.xml).</summary>
    public class VMBackupInfo
    {
        public string Name { get; set; }
        public string VMID { get; set; }
        public string VHDFile { get; set; }
        public string MetaDataFile { get; set; }
    }

    /// <summary>Hyper-V host queries through its WMI virtualization namespaces.</summary>
    public static class HyperVUtil
    {
        public static string strAppDataPath;
        public static string strExePath;

        /// <summary>True when the WMI namespace (\root\virtualization or \root\virtualization\v2) exists.</summary>
        public static bool CheckIsHyperVInstalled(string sNamespace)
        {
            try
            {
                // Leading backslashes are trimmed so that both "\root\virtualization\v2" and
                // "root\virtualization\v2" become \\.\root\virtualization\v2; Connect throws on a
                // missing namespace, and that is reported as false.
                ManagementScope scope = new ManagementScope(@"\\.\" + sNamespace.TrimStart('\\'));
                scope.Connect();
                return scope.IsConnected;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>"name|id|state|vhd,vhd" of each machine of the host, from its settings.</summary>
        public static List<string> GetVMMachines_Path(string sNamespace, string sHost)
        {
            List<string> machines = new List<string>();
            try
            {
                // A null or empty host means the local machine "."; for example, host "HV1" with
                // "\root\virtualization\v2" gives \\HV1\root\virtualization\v2.
                ManagementScope scope = new ManagementScope(@"\\" + (string.IsNullOrEmpty(sHost) ? "." : sHost) + "\\" + sNamespace.TrimStart('\\'));
                foreach (ManagementObject vm in new ManagementObjectSearcher(scope, new ObjectQuery("SELECT * FROM Msvm_ComputerSystem WHERE Caption='Virtual Machine'")).Get())
                {
                    List<string> disks = new List<string>();
                    // Disk settings are matched by an InstanceID that starts with "Microsoft:"
                    // plus the machine's Name, so each machine collects only its own disks.
                    foreach (ManagementObject disk in new ManagementObjectSearcher(scope, new ObjectQuery("SELECT * FROM Msvm_StorageAllocationSettingData WHERE InstanceID LIKE 'Microsoft:" + vm["Name"] + "%'")).Get())
                    {
                        // HostResource is expected as a string array of paths; a null or non-array
                        // value adds nothing.
                        string[] paths = disk["HostResource"] as string[];
                        if (paths != null)
                        {
                            disks.AddRange(paths);
                        }
                    }
                    // Gives, for example, "Web01|<Name>|2|C:\a.vhdx,D:\b.vhdx"; a machine without
                    // disks ends with "|". An exception anywhere stops the scan and returns the
                    // lines gathered so far.
                    machines.Add(vm["ElementName"] + "|" + vm["Name"] + "|" + vm["EnabledState"] + "|" + string.Join(",", disks.ToArray()));
                }
            }
            catch (Exception)
            {
                // host not reachable through WMI
            }
            return machines;
        }

        /// <summary>Same list from the older resource-allocation classes of the host.</summary>
        public static List<string> GetVMMachines_path1(string sNamespace, string sHost)
        {
            List<string> machines = new List<string>();
            try
            {
                ManagementScope scope = new ManagementScope(@"\\" + (string.IsNullOrEmpty(sHost) ? "." : sHost) + "\\" + sNamespace.TrimStart('\\'));
                foreach (ManagementObject vm in new ManagementObjectSearcher(scope, new ObjectQuery("SELECT * FROM Msvm_ComputerSystem WHERE Caption='Virtual Machine'")).Get())
                {
                    List<string> disks = new List<string>();
                    // The older classes carry disks as resource allocations, filtered by subtype,
                    // with their paths in Connection instead of HostResource.
                    foreach (ManagementObject disk in new ManagementObjectSearcher(scope, new ObjectQuery("SELECT * FROM Msvm_ResourceAllocationSettingData WHERE ResourceSubType='Microsoft Virtual Hard Disk' AND InstanceID LIKE 'Microsoft:" + vm["Name"] + "%'")).Get())
                    {
                        string[] paths = disk["Connection"] as string[];
                        if (paths != null)
                        {
                            disks.AddRange(paths);
                        }
                    }
                    machines.Add(vm["ElementName"] + "|" + vm["Name"] + "|" + vm["EnabledState"] + "|" + string.Join(",", disks.ToArray()));
                }
            }
            catch (Exception)
            {
                // host not reachable through WMI
            }
            return machines;
        }

        /// <summary>The machines backed up into the folder, each in a "name_id" folder with IBHypMetadata.xml.</summary>
        public static List<VMBackupInfo> ParseHyperVData(string sBackupFolder)
        {
            List<VMBackupInfo> machines = new List<VMBackupInfo>();
            if (!Directory.Exists(sBackupFolder))
            {
                return machines;
            }
            foreach (string folder in Directory.GetDirectories(sBackupFolder))
            {
                string metadata = Path.Combine(folder, "IBHypMetadata.xml");
                string name = Path.GetFileName(folder);
                // The last underscore splits the folder name, so "my_vm_1234" gives Name "my_vm"
                // and VMID "1234"; split <= 0 skips folders with no underscore or one only at the
                // start.
                int split = name.LastIndexOf('_');
                if (!File.Exists(metadata) || split <= 0)
                {
                    continue;
                }
                VMBackupInfo info = new VMBackupInfo { Name = name.Substring(0, split), VMID = name.Substring(split + 1), MetaDataFile = metadata, VHDFile = string.Empty };
                try
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(metadata);
                    // Takes the first VHDFile or vhd element anywhere in the document; when there
                    // is none, or the XML does not parse, VHDFile stays empty.
                    XmlNode vhd = document.SelectSingleNode("//VHDFile|//vhd");
                    if (vhd != null)
                    {
                        info.VHDFile = vhd.InnerText;
                    }
                }
                catch (XmlException)
                {
                    // metadata without disk entry
                }
                // The machine is listed even when its metadata names no disk.
                machines.Add(info);
            }
            return machines;
        }
    }
}
