using System;
using System.IO;
using System.Windows.Forms;
using IDComponent.TCP;
using IDComponent.Utility;

namespace AdvanceBackup
{
    /// <summary>
    /// Checks shared by the VMware screen and the service's monitor on the VMware Virtual Disk
    /// Development Kit (VDDK). A kit is installed beside the application as "bin\" (vixDiskLib.dll
    /// with vmdisk.exe) or, for hosts of version 6.5 and later, "bin 6.5\" (with vmdisk6.5.exe), as
    /// the VD service form unpacks it.
    /// </summary>
    public static class AdvanceBackupInterface
    {
        private const string KitLibrary = "vixDiskLib.dll";

        /// <summary>
        /// True when the kit the host version needs is not installed yet.
        /// </summary>
        public static bool IsVddkDownloadRequired(string strVMVersion)
        {
            return !File.Exists(Path.Combine(KitFolder(strVMVersion), KitLibrary));
        }

        /// <summary>
        /// True when the kit for the host version is installed; otherwise the missing kit is traced
        /// for the run given by prgType and false is returned.
        /// </summary>
        public static bool CheckVddkFileExist(string sVMVersion, ProgressType prgType)
        {
            if (!IsVddkDownloadRequired(sVMVersion))
            {
                return true;
            }
            Trace(string.Format("AdvanceBackupInterface.CheckVddkFileExist ({0}): the VDDK for version {1} is not installed in {2}", prgType, sVMVersion, KitFolder(sVMVersion)));
            return false;
        }

        /// <summary>
        /// For a vCenter set, whose host version is not known: true when both kits are installed.
        /// </summary>
        public static bool CheckVddkFileExistVCenter(ProgressType prgType)
        {
            return CheckVddkFileExist("5.5", prgType) & CheckVddkFileExist("6.5", prgType);
        }

        /// <summary>
        /// Copies vmdisk.exe and vmdisk6.5.exe from the application folder into the kit folders
        /// that exist, so each runs beside its vixDiskLib.dll.
        /// </summary>
        public static void CopyVMwareExe()
        {
            CopyIntoKit("vmdisk.exe", KitFolder("5.5"));
            CopyIntoKit("vmdisk6.5.exe", KitFolder("6.5"));
        }

        private static void CopyIntoKit(string strExeName, string strKitFolder)
        {
            string source = Path.Combine(Application.StartupPath, strExeName);
            try
            {
                if (File.Exists(source) && Directory.Exists(strKitFolder))
                {
                    string target = Path.Combine(strKitFolder, strExeName);
                    File.Copy(source, target, true);
                    File.SetAttributes(target, FileAttributes.Normal);
                }
            }
            catch (Exception ex)
            {
                Trace("AdvanceBackupInterface.CopyVMwareExe: " + ex.Message);
            }
        }

        /// <summary>
        /// "bin 6.5" for hosts of version 6.5, 6.7, 7.0 and 8.0, "bin" for the others.
        /// </summary>
        private static string KitFolder(string strVMVersion)
        {
            string version = strVMVersion ?? string.Empty;
            bool isKit65 = version.StartsWith("6.5") || version.StartsWith("6.7") || version.StartsWith("7.0") || version.StartsWith("8.0");
            return Path.Combine(Application.StartupPath, isKit65 ? "bin 6.5" : "bin");
        }

        private static void Trace(string strMessage)
        {
            new Util(Util.GetLocalPath(), Application.StartupPath).Write_Trace(strMessage);
        }
    }
}
