/*
 * Exercises SQLDetails against files in a fresh temporary folder: reading a database's INI,
 * registering instances, zipping backup files into an archive and counting its chain, waiting on
 * an external tool, and an incremental backup that fails. xUnit builds a new class instance for
 * each test, so the constructor creates a folder per test and Dispose removes it with everything
 * the test left inside.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Ionic.Zip;
using SQLWrapperdll;
using Xunit;

namespace Tests.SQLWrapperdll
{
    public class SQLDetailsTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps tests from sharing files; the "N" format gives 32 hex
        /// digits with no hyphens.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public SQLDetailsTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Recursive delete, since tests leave subfolders, archives and scripts behind.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void GetdbstatusReadsTheDatabaseIniUnderTheInstanceFolder()
        {
            // A named instance "SRV\INST" keeps its files under the folder "SRV INST".
            Directory.CreateDirectory(Path.Combine(folder, "SRV INST", "Sales"));
            // The section header keeps the instance name with its backslash while the folder uses
            // a space, and the empty Diff Backup Time checks that an empty value reads back as an
            // empty string.
            File.WriteAllText(Path.Combine(folder, "SRV INST", "Sales", "Sqldb.ini"),
                "[SRV\\INST->Sales]\r\nRecovery Model=FULL\r\nFull Backup Time=2024-01-02 03:04:05\r\nDiff Backup Time=\r\nLog Backup Time=2024-01-03 00:00:00\r\n[Backup]\r\nBackupType=Full\r\nCount=2\r\n");
            string recovery = "", full = "", diff = "", log = "", type = "";
            // Results come back through ref arguments, which C# requires to be assigned before the
            // call, hence the empty strings above.
            new SQLDetails().getdbstatus("SRV\\INST", "Sales", folder, ref recovery, ref full, ref diff, ref log, ref type);
            Assert.Equal("FULL", recovery);
            Assert.Equal("2024-01-02 03:04:05", full);
            Assert.Equal("", diff);
            Assert.Equal("2024-01-03 00:00:00", log);
            Assert.Equal("Full", type);
        }

        [Fact]
        public void AddservertoiniListsEachInstanceOnce()
        {
            SQLDetails details = new SQLDetails();
            details.addservertoini("SRV1", folder);
            details.addservertoini("SRV2", folder);
            details.addservertoini("SRV1", folder);
            // Adding SRV1 a second time leaves the list unchanged: the names stay in first-added
            // order, each preceded by a backspace character.
            Assert.Contains("Instance=\bSRV1\bSRV2\r\n", File.ReadAllText(Path.Combine(folder, "Sqlbackup.ini")));
        }

        [Fact]
        public void ZipfileAddsBackupFilesToTheArchiveWhichCheckincrementalfileCounts()
        {
            SQLDetails details = new SQLDetails();
            // The archive path is built with a backslash while the read below uses Path.Combine on
            // the same name; both must reach the same file for the test to pass.
            string archive = folder + "\\Sales.linc";
            foreach (string name in new[] { "Sales_1.log", "Sales_2.log", "Sqldb.ini" })
            {
                File.WriteAllText(Path.Combine(folder, name), name);
                Assert.True(details.zipfile(archive, folder + "\\" + name));
            }
            // The backup files go into the archive only; the INI stays beside it.
            Assert.False(File.Exists(Path.Combine(folder, "Sales_1.log")));
            Assert.True(File.Exists(Path.Combine(folder, "Sqldb.ini")));
            using (ZipFile zip = ZipFile.Read(Path.Combine(folder, "Sales.linc")))
            {
                // Three entries: both logs and the INI, even though the INI also stays on disk.
                Assert.Equal(3, zip.Count);
            }
            // Two logs make a chain whose next backup is number 3.
            Assert.True(details.checkincrementalfile(3, archive));
            Assert.False(details.checkincrementalfile(4, archive));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheToolsWaitReturnsWhenTheToolWritesMuchOutput(bool restore)
        {
            // seq 100000 writes 588,895 bytes, far more than a pipe buffer holds, so a caller that
            // waits for exit before draining redirected output would hang.
            string tool = Path.Combine(folder, "tool.sh");
            File.WriteAllText(tool, "#!/bin/sh\nseq 100000\n");
            // The script must be executable to be started directly, and WaitForExit makes sure the
            // mode is set before the tool runs.
            Process.Start("chmod", "+x " + tool).WaitForExit();
            SQLDetails details = new SQLDetails();
            // Running on a pool thread turns a hang into Wait returning false after 30 seconds
            // instead of a blocked test run; the theory covers both the backup and the restore
            // entry points.
            Assert.True(Task.Run(() => { if (restore) details.ExecuteShellforSQLExchangerestore(tool, ""); else details.ExecuteShellforSQLExchange(tool, ""); }).Wait(30000));
        }

        [Fact]
        public void DoINCBackupFailsWhenTheDatabaseDetailsCannotBeWritten()
        {
            // The first log after a full backup; no server answers, so its details can't be written.
            Directory.CreateDirectory(Path.Combine(new SQLDetails().getlocalapp(), "IBCOMMON"));
            Directory.CreateDirectory(Path.Combine(folder, "SRV", "Sales"));
            // The log name puts the database name in brackets before the chain number, matching
            // Count=1 in the INI.
            File.WriteAllText(Path.Combine(folder, "SRV", "Sales", "Sqldb.ini"), "[Backup]\r\nBackupType=INC\r\nCount=1\r\n");
            File.WriteAllText(Path.Combine(folder, "SRV", "Sales", "[Sales]_1.log"), "log");
            // success starts true so the assertion shows that DoINCBackup itself set it to false.
            bool success = true;
            new SQLDetails().DoINCBackup("SRV", "Sales", "", "", folder, ref success);
            Assert.False(success);
        }
    }
}
