// Stand-in for the System.IO.Filesystem.Ntfs library (an NTFS master file table reader, not served by
// any registry). Reading the MFT needs a Windows NTFS volume; this replacement lists the volume's
// nodes from the file system instead and records each of them in the permission database, the way
// NtfsReaderSync (011) expects the reader to fill it.
using System.Collections.Generic;
using IDComponent.BackupRestore;

namespace System.IO.Filesystem.Ntfs
{
    /// <summary>
    /// How much of each node the reader fetches; NtfsReaderSync only asks for the minimal set
    /// (name and kind).
    /// </summary>
    public enum RetrieveMode
    {
        Minimal
    }

    /// <summary>
    /// Reader of one volume, given as its drive letter and the root it is read from (the
    /// snapshot or mount point of that drive).
    /// </summary>
    public class NtfsReader
    {
        private readonly string driveLetter;

        /// <summary>
        /// Opens the volume. With processBitmapError the volume's allocation data is checked at
        /// once; a volume that cannot be read fails with "No Bitmap Data", the message callers
        /// turn into their chkdsk advice.
        /// </summary>
        public NtfsReader(string driveLetter, string volumeRoot, RetrieveMode retrieveMode, bool processBitmapError)
        {
            this.driveLetter = driveLetter;

            if (!Directory.Exists(volumeRoot))
            {
                throw new DirectoryNotFoundException("Volume " + driveLetter + " not found at " + volumeRoot);
            }
            if (processBitmapError)
            {
                try
                {
                    using (IEnumerator<string> entries = Directory.EnumerateFileSystemEntries(volumeRoot).GetEnumerator())
                    {
                        entries.MoveNext();
                    }
                }
                catch (Exception ex)
                {
                    throw new IOException("No Bitmap Data for volume " + driveLetter + ": " + ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Lists every folder and file under rootPath and records each in the permission database
        /// at dbPath, keyed by its drive-letter path (rootPath\a.txt is stored as X:\a.txt).
        /// Junctions and links are recorded but not followed. For a full insert the caller commits
        /// the database itself after all volumes; for an update the rows are committed here.
        /// </summary>
        public void GetNodes(string rootPath, string dbPath, bool isFullInsert)
        {
            SystemBackupACL systemBackupACL = SystemBackupACL.GetInstance(dbPath, "");
            if (!isFullInsert)
            {
                systemBackupACL.BeginTransaction();
            }
            string root = rootPath.TrimEnd('\\', '/');
            systemBackupACL.AddAcl_directory(rootPath, driveLetter + ":\\", 1);

            Stack<string> folders = new Stack<string>();
            folders.Push(root);
            while (folders.Count > 0)
            {
                string folder = folders.Pop();
                try
                {
                    foreach (string entry in Directory.EnumerateFileSystemEntries(folder))
                    {
                        string bitmapPath = driveLetter + ":\\" + entry.Substring(root.Length).TrimStart('\\', '/').Replace('/', '\\');
                        FileAttributes attributes = File.GetAttributes(entry);
                        if ((attributes & FileAttributes.Directory) != 0)
                        {
                            systemBackupACL.AddAcl_directory(entry, bitmapPath, 1);
                            if ((attributes & FileAttributes.ReparsePoint) == 0)
                            {
                                folders.Push(entry);
                            }
                        }
                        else
                        {
                            systemBackupACL.AddAcl_forfile(entry, bitmapPath, 1);
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // An unreadable folder is skipped; its siblings are still listed.
                }
            }

            if (!isFullInsert)
            {
                systemBackupACL.CommitAll();
            }
        }
    }
}
