/*
 * Runs NtfsReaderSync.exe as a separate process over a volume made of temporary folders.
 * globalpath.txt maps that volume folder to drive C, and an earlier metadata archive is built with
 * DotNetZipFile. After UPDATE, the test expects a SUCCESS status file in the enum folder. It also
 * expects the archive to hold both the old database entry and an NTFS listing that names the file
 * by its drive-letter path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using IDComponent.BackupRestore;
using Ionic.Zip;
using Xunit;

namespace Tests.NtfsReaderSync
{
    /// <summary>
    /// NtfsReaderSync.exe started as the service starts it: "&lt;db&gt;" "&lt;app&gt;\" "&lt;enum&gt;\" UPDATE.
    /// </summary>
    public class NtfsReaderSyncTests
    {
        [Fact]
        public void UpdateListsTheFilesOfTheVolumeInIBMetadata()
        {
            string work = Path.Combine(Path.GetTempPath(), "ntfs_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(work + "volume/docs");
            File.WriteAllText(work + "volume/docs/a.txt", "a");
            Directory.CreateDirectory(work + "app");
            Directory.CreateDirectory(work + "enum");
            Directory.CreateDirectory(work + "db");
            // The line pairs the temporary volume folder with drive letter C after '#', so
            // docs/a.txt is expected to be listed as C:\docs\a.txt.
            File.WriteAllText(work + "app/globalpath.txt", work + "volume#C" + Environment.NewLine);
            // The archive of an earlier full backup, which UPDATE adds its databases to.
            File.WriteAllText(work + "db/IBMetadata_db.dat", "full");
            new EntireMachineBackupProcessManager().DotNetZipFile(work + "db/IBMetadata.dat", work + "db/IBMetadata_db.dat");
            File.Delete(work + "db/IBMetadata_db.dat");

            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NtfsReaderSync.exe"),
                "\"" + work + "db/IBMetadata_db.dat\" \"" + work + "app/\" \"" + work + "enum/\" UPDATE");
            start.UseShellExecute = false;
            using (Process reader = Process.Start(start))
            {
                // A run longer than one minute fails the test instead of hanging it.
                Assert.True(reader.WaitForExit(60000));
            }

            Assert.Equal("SUCCESS", File.ReadAllText(work + "enum/ntfsReaderSync.txt"));
            using (ZipFile archive = ZipFile.Read(work + "db/IBMetadata.dat"))
            {
                Assert.True(archive.ContainsEntry("IBMetadata_db.dat"));
                // the volume's folders and files are listed by their drive-letter paths
                MemoryStream database = new MemoryStream();
                // The listing is stored under the database name plus _NTFS, and it is extracted
                // into memory so its text can be searched.
                archive["IBMetadata_db.dat_NTFS"].Extract(database);
                Assert.Contains("C:\\docs\\a.txt", Encoding.UTF8.GetString(database.ToArray()));
            }
        }
    }
}
