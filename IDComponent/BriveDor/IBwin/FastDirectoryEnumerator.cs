namespace BriveDor.IBwin.CommonCode
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>A file or folder found by <see cref="FastDirectoryEnumerator"/>.</summary>
    public class FileData
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public FileAttributes Attributes { get; set; }
    }

    /// <summary>Lists the entries of a folder, files and folders, without failing on unreadable ones.</summary>
    public static class FastDirectoryEnumerator
    {
        public static IEnumerable<FileData> EnumerateFiles(string sPath)
        {
            List<FileData> entries = new List<FileData>();
            try
            {
                foreach (FileSystemInfo info in new DirectoryInfo(sPath).EnumerateFileSystemInfos())
                {
                    entries.Add(new FileData { Name = info.Name, Path = info.FullName, Attributes = info.Attributes });
                }
            }
            catch (Exception)
            {
                // an unreadable folder lists nothing
            }
            return entries;
        }
    }
}
