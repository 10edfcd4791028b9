/*
 * Runs a backup and a restore through the service over TCP and compares the bytes in the cloud
 * store and in the restore target with the source files; a second test checks that a wrong private
 * key ends the backup with the key error. Each test instance makes its own cloud folder with one
 * account line and points CLOUD_DATA at it. Job builds the job parameters, and Send posts them as
 * an ApplicationCommand and blocks until a BackupRestoreResult for the same user arrives. The
 * service comes from the shared collection fixture, so these tests never run alongside the
 * ServiceTests.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using IDComponent.TCP;
using IDComponent.Utility;
using Xunit;

namespace Tests.BrimeRel
{
    /// <summary>
    /// Backups and restores sent to the service as the client's ExecuteThread.BackupThread sends
    /// them (TCP StartBackup/StartRestore), run by the service through the engine stand-in on a
    /// cloud data folder of the test's own.
    /// </summary>
    [Collection("BrimeRel service")]
    public class EngineJobTests
    {
        /// <summary>
        /// Shared by every class in the "BrimeRel service" collection; the service it started runs
        /// inside this test process.
        /// </summary>
        private readonly ServiceFixture service;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets an empty cloud folder of
        /// its own.
        /// </summary>
        private readonly string cloud = Path.Combine(Path.GetTempPath(), "cloud_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Eight random hex characters keep the account apart from those of earlier runs in the
        /// service's data folder.
        /// </summary>
        private readonly string account = "eng" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public EngineJobTests(ServiceFixture service)
        {
            this.service = service;
            Directory.CreateDirectory(cloud);
            // The account line carries key1234, which the backup test passes as sPvtKey; the key
            // test passes "wrong99" against this same line.
            File.WriteAllText(Path.Combine(cloud, "accounts.txt"), account + "@example.com|" + account + "|Secret1|A|PRIVATE|SET|key1234|0|1073741824|0\n");
            // The variable is process-wide and the service runs in this process, so it can see it;
            // each new test instance overwrites it with its own folder.
            Environment.SetEnvironmentVariable("CLOUD_DATA", cloud);
        }

        /// <summary>
        /// Builds the job that is sent to the service. For operation "Backup" this gives OpName
        /// "backup", a temp path of profile + "\BackupTemp" and a close file
        /// "backup_term_&lt;account&gt;.txt".
        /// </summary>
        private GlobalType.StructParams Job(string operation, string setFile, string destination, string pvtKey)
        {
            string session = string.Empty;
            // Fills session by ref with the name of a new timestamp file.
            Util.CreateTimeStampFile(ref session);
            string profile = Util.CurrentUser(service.LocalPath);
            return new GlobalType.StructParams
            {
                sUsername = account, sPassword = "Secret1", sPvtKey = pvtKey, sOpType = operation, OpName = operation.ToLowerInvariant(), sSourcePath = "/",
                sBksetFile = setFile, sDestination = destination, nRetryCnt = 26, sCLUTempPath = profile + "\\" + operation + "Temp",
                sCLUCloseFile = operation.ToLowerInvariant() + "_term_" + account + ".txt", sAppDataPath = service.LocalPath,
                sExePath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\')), sSessionFile = session, sPortNum = "443", sRestoreVersion = "0"
            };
        }

        /// <summary>
        /// Subscribes before sending so that an answer arriving quickly is not lost. Results for
        /// other users are ignored. After 120 seconds TryTake gives up and leaves result null, so
        /// the test fails at Assert.NotNull instead of hanging.
        /// </summary>
        private static BackupRestoreResult Send(ApplicationCommands command, GlobalType.StructParams job)
        {
            TCPClient client = new TCPClient();
            BlockingCollection<BackupRestoreResult> results = new BlockingCollection<BackupRestoreResult>();
            client.MessageReceived += (sender, message) =>
            {
                // Only results for this job's account count, because the handler may also see
                // results that belong to other jobs.
                if (message is BackupRestoreResult && ((BackupRestoreResult)message).UserName == job.sUsername)
                {
                    results.Add((BackupRestoreResult)message);
                }
            };
            // CommandBuilder turns the job into the command text, and the current process id is
            // sent along with it.
            client.SendMessage(new ApplicationCommand("MAINUI", command, new CommandBuilder(job).ToString(), Process.GetCurrentProcess().Id, job.sUsername, job.sBksetName));
            BackupRestoreResult result;
            results.TryTake(out result, TimeSpan.FromSeconds(120));
            // The client stops listening before the asserts, so a failing assert does not leave
            // the listener running.
            client.StopListening();
            Assert.NotNull(result);
            return result;
        }

        /// <summary>
        /// Random content in every file means a byte comparison cannot pass by chance against files
        /// from an earlier run.
        /// </summary>
        [Fact]
        public void BackupOfTwoFoldersThenTheirRestoreGiveTheSameBytes()
        {
            string source = Path.Combine(cloud, "source");
            string[] files = { "Docs/a.txt", "Docs/sub/b.txt", "Pics/c.bin" };
            foreach (string file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(source, file)));
                File.WriteAllText(Path.Combine(source, file), file + Guid.NewGuid());
            }
            Util util = new Util(service.LocalPath, null);
            // The backup set holds the two top folders, so the nested Docs/sub/b.txt checks that
            // the backup recurses into subfolders.
            util.WriteBackupSetContent("Default BackupSet_" + account, account, new[] { Path.Combine(source, "Docs"), Path.Combine(source, "Pics") }.ToList(), 0, false, false);

            // The key passed here matches the key in the account line, so the backup is expected
            // to succeed.
            BackupRestoreResult backup = Send(ApplicationCommands.StartBackup, Job("Backup", util.GetBackupsetFilename("Default BackupSet_" + account, account, true), "/PC1/", "key1234"));

            Assert.True(backup.Result, backup.Errors);
            // Under the store's PC1 folder the backup keeps each file under the full path of the
            // source, in Unix form.
            string store = Path.Combine(cloud, "store", account, "default", "files", "PC1") + Util.ConvertToUnixPath(source);
            foreach (string file in files)
            {
                Assert.Equal(File.ReadAllBytes(Path.Combine(source, file)), File.ReadAllBytes(Path.Combine(store, file)));
            }

            string restoreSet = Path.Combine(cloud, "RestoresetData.txt");
            // The restore set file is UTF-16, with one cloud path per CRLF-ended line, one line
            // for each backed-up folder.
            File.WriteAllText(restoreSet, "/PC1" + Util.ConvertToUnixPath(source) + "/Docs\r\n/PC1" + Util.ConvertToUnixPath(source) + "/Pics\r\n", Encoding.Unicode);
            string target = Path.Combine(cloud, "restored");
            BackupRestoreResult restore = Send(ApplicationCommands.StartRestore, Job("Restore", restoreSet, target, "key1234"));

            Assert.True(restore.Result, restore.Errors);
            foreach (string file in files)
            {
                Assert.Equal(File.ReadAllBytes(Path.Combine(source, file)), File.ReadAllBytes(Path.Combine(target, file)));
            }
        }

        /// <summary>
        /// The backup list names the cloud folder itself. The backup is expected to stop at key
        /// verification.
        /// </summary>
        [Fact]
        public void WrongPrivateKeyEndsTheBackupWithTheKeyError()
        {
            string list = Path.Combine(cloud, "list.txt");
            File.WriteAllText(list, cloud + "\r\n", Encoding.Unicode);

            BackupRestoreResult backup = Send(ApplicationCommands.StartBackup, Job("Backup", list, "/PC1/", "wrong99"));

            Assert.False(backup.Result);
            // The exact error text is compared, so any change to the service's wording fails this
            // test.
            Assert.Equal("encryption verification failed", backup.Errors);
        }
    }
}
