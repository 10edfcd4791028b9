using System;
using System.IO;
using IDComponent.Utility;

namespace BackupTray
{
    /// <summary>
    /// Finds the two folders every tray form works in: the product's data folder, shared with the
    /// service and the main program, and the folder of the running executable.
    /// </summary>
    public class FileReadWrite
    {
        /// <summary>
        /// Sets strLocalPath to the data folder and strExePath to the executable's folder, each
        /// ending in a separator. A folder that cannot be found leaves its argument unchanged.
        /// </summary>
        public void GetLocalandAppDataPath(ref string strLocalPath, ref string strExePath)
        {
            try
            {
                strLocalPath = Util.GetLocalPath();
            }
            catch
            {
            }
            try
            {
                string exeFolder = AppDomain.CurrentDomain.BaseDirectory;
                if (!exeFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    exeFolder = exeFolder + Path.DirectorySeparatorChar;
                }
                strExePath = exeFolder;
            }
            catch
            {
            }
        }
    }
}
