namespace Hyperv
{
    using System;
    using System.IO;
    using System.Management;

    /// <summary>
    /// Hyper-V virtual machine backup through the host's WMI virtualization provider
    /// (root\virtualization\v2): configuration version, disk sizes, and export of a machine.
    /// </summary>
    public class vmbackup
    {
        private const string Scope = @"\\.\root\virtualization\v2";

        /// <summary>The configuration version of the machine with that id; "0" and the error when it cannot be read.</summary>
        public static string get_VmConfigurationVersion(string sVmId, ref string sError)
        {
            try
            {
                foreach (ManagementObject setting in new ManagementObjectSearcher(Scope, "SELECT * FROM Msvm_VirtualSystemSettingData WHERE VirtualSystemIdentifier='" + sVmId + "'").Get())
                {
                    return Convert.ToString(setting["Version"]);
                }
                sError = "Virtual machine not found: " + sVmId;
            }
            catch (Exception ex)
            {
                sError = ex.Message;
            }
            return "0";
        }

        /// <summary>Size in bytes of a virtual hard disk file; the error text in sError.</summary>
        public static void GetVirtualHardDiskInfo(string sVhdFile, ref string sSize, ref string sError)
        {
            try
            {
                sSize = new FileInfo(sVhdFile).Length.ToString();
            }
            catch (Exception ex)
            {
                sError = ex.Message;
            }
        }

        /// <summary>Exports the machine (configuration and disks) into <paramref name="sBackupFolder"/>\name_id.</summary>
        public void vm_backup(string sVmName, string sVmId, string sBackupFolder, ref string sError)
        {
            try
            {
                string target = Path.Combine(sBackupFolder, sVmName + "_" + sVmId);
                Directory.CreateDirectory(target);
                ManagementScope scope = new ManagementScope(Scope);
                ManagementObject system = null;
                foreach (ManagementObject vm in new ManagementObjectSearcher(scope, new ObjectQuery("SELECT * FROM Msvm_ComputerSystem WHERE Name='" + sVmId + "'")).Get())
                {
                    system = vm;
                }
                if (system == null)
                {
                    sError = "Virtual machine not found: " + sVmId;
                    return;
                }
                foreach (ManagementObject service in new ManagementObjectSearcher(scope, new ObjectQuery("SELECT * FROM Msvm_VirtualSystemManagementService")).Get())
                {
                    ManagementBaseObject input = service.GetMethodParameters("ExportSystemDefinition");
                    input["ComputerSystem"] = system.Path.Path;
                    input["ExportDirectory"] = target;
                    ManagementBaseObject output = service.InvokeMethod("ExportSystemDefinition", input, null);
                    uint result = Convert.ToUInt32(output["ReturnValue"]);
                    if (result != 0 && result != 4096)
                    {
                        sError = "Export failed with code " + result;
                    }
                }
            }
            catch (Exception ex)
            {
                sError = ex.Message;
            }
        }
    }
}
