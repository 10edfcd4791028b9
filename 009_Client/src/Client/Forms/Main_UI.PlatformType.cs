using System;
using Microsoft.Win32;

using Client.Utility;

namespace Client.Forms
{
    public partial class Main_UI
    {
        /// <summary>
        /// The kind of machine this runs on: a Mac, a Windows server (the registry's
        /// InstallationType), Windows 7 or later, or another workstation.
        /// </summary>
        private UtilConstants.OSType PlatFormType
        {
            get
            {
                if (Environment.OSVersion.Platform == PlatformID.MacOSX)
                {
                    return UtilConstants.OSType.MAC;
                }
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    return UtilConstants.OSType.Workstation;
                }
                try
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                    {
                        if (key != null && string.Equals(key.GetValue("InstallationType") as string, "Server", StringComparison.OrdinalIgnoreCase))
                        {
                            return UtilConstants.OSType.Server;
                        }
                    }
                }
                catch (Exception)
                {
                }
                Version version = Environment.OSVersion.Version;
                return (version.Major > 6 || (version.Major == 6 && version.Minor >= 1)) ? UtilConstants.OSType.WIN7 : UtilConstants.OSType.Workstation;
            }
        }

        /// <summary>
        /// Writes one entry of the function trace: the kind and the text.
        /// </summary>
        private void inout(string message, UserLogging.FunctionType type)
        {
            Write_Trace("[" + type + "] " + message);
        }
    }
}
