/*
 * Tests the database backup helper Exch_db in a temporary folder that the constructor creates with
 * a DB1 subfolder and Dispose deletes. One test has getstatusofbackup choose between full and
 * incremental backup. It reads the root ExchBackupINI.ini, the per-database Exchindex.ini and
 * whether the .full base file is present. The other test has add_zipincanddelte zip an increment
 * and remove its sources, then has unzip_inc read the versioned zip back.
 */
using System;
using System.IO;
using ExchDBBkp;
using Ionic.Zip;
using Xunit;

namespace Tests.ExchDBBkp
{
    public class Exch_dbTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own GUID-named folder
        /// and no files are shared between tests.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public Exch_dbTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "DB1"));
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void GetstatusofbackupChoosesIncrementalOnlyOnAnUnchangedChainWithItsFullBase()
        {
            string backup = folder + "\\";
            // Both INI files hold the same full and incremental times, so the base file is the
            // only thing an incremental run still lacks.
            File.WriteAllText(Path.Combine(folder, "ExchBackupINI.ini"),
                "[DB1]\r\nDB1->LastFullBackup=1/2/2024 3:00:00 AM\r\nDB1->LastIncrementalBackup=1/3/2024 3:00:00 AM\r\nDB1->Database File Path=D:\\Exch\\DB1\\DB1.edb\r\n");
            File.WriteAllText(Path.Combine(folder, "DB1", "Exchindex.ini"),
                "[EXCHDB_BACKUP]\r\nLastFullBackup=1/2/2024 3:00:00 AM\r\nLastIncrementalBackup=1/3/2024 3:00:00 AM\r\n");
            Exch_db db = new Exch_db();
            string status = "";
            db.getstatusofbackup("DB1", backup, ref status);
            // The .full file the increments build on is missing.
            Assert.Equal("full_backup", status);
            // Adding the base file is the only change between the first and second call, so it
            // alone turns the status into inc_backup.
            File.WriteAllText(Path.Combine(folder, "DB1", "DB1.full"), "edb");
            db.getstatusofbackup("DB1", backup, ref status);
            Assert.Equal("inc_backup", status);
            // Another backup ran since: the server's time no longer matches the stored one.
            File.WriteAllText(Path.Combine(folder, "DB1", "Exchindex.ini"),
                "[EXCHDB_BACKUP]\r\nLastFullBackup=1/2/2024 3:00:00 AM\r\nLastIncrementalBackup=1/1/2024 3:00:00 AM\r\n");
            db.getstatusofbackup("DB1", backup, ref status);
            Assert.Equal("full_backup", status);
        }

        [Fact]
        public void IncrementalZipGoesIntoTheLincArchiveWhichRestoreUnzips()
        {
            string dbFolder = folder + "\\DB1";
            Directory.CreateDirectory(Path.Combine(folder, "DB1", "Logs"));
            File.WriteAllText(Path.Combine(folder, "DB1", "Logs", "E0000001.log"), "log");
            File.WriteAllText(Path.Combine(folder, "DB1", "DB1.xml"), "<xml/>");
            Exch_db db = new Exch_db();
            // Points the helper at the test folder, which is where the stamped ExchBackupINI.ini
            // is read from below.
            db.tmp_backuppath = folder;
            db.add_zipincanddelte(dbFolder, "1", "DB1", "delete");
            // The zipped sources are gone; the versioned zip sits in the .linc, stamped in the INI.
            Assert.False(Directory.Exists(Path.Combine(folder, "DB1", "Logs")));
            Assert.False(File.Exists(Path.Combine(folder, "DB1", "DB1.xml")));
            Assert.False(File.Exists(Path.Combine(folder, "DB1", "DB1.inc.v1")));
            Assert.Contains("DT-DB1.inc.v1=", File.ReadAllText(Path.Combine(folder, "ExchBackupINI.ini")));

            // A single inc_log entry matches the single increment version written above, and the
            // extracted DB1.inc.v1 holds both zipped sources by bare name.
            db.unzip_inc(folder, "DB1");
            Assert.Single(db.inc_log);
            using (ZipFile version = ZipFile.Read(Path.Combine(folder, "DB1", "DB1.inc.v1")))
            {
                Assert.True(version.ContainsEntry("E0000001.log"));
                Assert.True(version.ContainsEntry("DB1.xml"));
            }
        }
    }
}
