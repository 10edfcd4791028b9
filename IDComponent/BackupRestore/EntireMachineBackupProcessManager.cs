namespace IDComponent.BackupRestore
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using Ionic.Zip;
    using Microsoft.Win32.SafeHandles;

    /// <summary>
    /// File work of the whole-machine backup: the metadata archive (IBMetadata.dat) that holds
    /// the permission databases, and the compressed upload folder.
    /// </summary>
    public class EntireMachineBackupProcessManager
    {
        private const uint FSCTL_SET_COMPRESSION = 0x9C040;
        private const short COMPRESSION_FORMAT_DEFAULT = 1;
        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint FILE_SHARE_ALL = 0x7;
        private const uint OPEN_EXISTING = 3;
        private const uint FILE_FLAG_BACKUP_SEMANTICS = 0x02000000;

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool DeviceIoControl(SafeFileHandle hDevice, uint dwIoControlCode, ref short lpInBuffer, int nInBufferSize, IntPtr lpOutBuffer, int nOutBufferSize, out int lpBytesReturned, IntPtr lpOverlapped);

        /// <summary>
        /// Turns on file-system compression for the folder, so files created in it are stored
        /// compressed. Returns false where the volume or the system has no compression.
        /// </summary>
        public bool Compress_Directory(string sDirectoryPath)
        {
            try
            {
                using (SafeFileHandle handle = CreateFile(sDirectoryPath, GENERIC_READ | GENERIC_WRITE, FILE_SHARE_ALL, IntPtr.Zero, OPEN_EXISTING, FILE_FLAG_BACKUP_SEMANTICS, IntPtr.Zero))
                {
                    if (handle.IsInvalid)
                    {
                        return false;
                    }
                    short format = COMPRESSION_FORMAT_DEFAULT;
                    int returned;
                    return DeviceIoControl(handle, FSCTL_SET_COMPRESSION, ref format, sizeof(short), IntPtr.Zero, 0, out returned, IntPtr.Zero);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Puts <paramref name="sFilePath"/> into the archive <paramref name="sZipFilePath"/> under its
        /// file name, replacing an entry of that name; the archive is created when missing.
        /// </summary>
        public bool DotNetZipFile(string sZipFilePath, string sFilePath)
        {
            try
            {
                using (ZipFile zip = File.Exists(sZipFilePath) ? ZipFile.Read(sZipFilePath) : new ZipFile(sZipFilePath))
                {
                    zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
                    string entryName = Path.GetFileName(sFilePath);
                    if (zip.ContainsEntry(entryName))
                    {
                        zip.RemoveEntry(entryName);
                    }
                    zip.AddFile(sFilePath, string.Empty);
                    zip.Save();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Extracts the entry <paramref name="sEntryName"/> of the archive into the folder.</summary>
        public bool UnzipMainDB(string sEntryName, string sZipFilePath, string sDestFolder)
        {
            try
            {
                using (ZipFile zip = ZipFile.Read(sZipFilePath))
                {
                    if (!zip.ContainsEntry(sEntryName))
                    {
                        return false;
                    }
                    zip[sEntryName].Extract(sDestFolder, ExtractExistingFileAction.OverwriteSilently);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
