/*
 * Runs EVSOperations.EVS_API_EXECUTE end to end in two ways. In the first, a shell script sits in
 * the engine's place and echoes its arguments, and the script tests return early unless the path
 * separator is '/'. In the second, the parent of the test binaries' folder is passed as the second
 * path and CLOUD_DATA names a cloud data folder that the test builds. Parameters come from the
 * long positional IntialiseEVSAPIParameters call, and the helpers vary only the operation type,
 * flags, list file, source and destination. Engine output lines arrive through the
 * AuthListOutputReceived event, so a test subscribes its list before it calls execute.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Text;
using IDComponent.AppResource;
using IDComponent.BackupRestore;
using IDComponent.Utility;
using Xunit;

namespace Tests.IDComponent
{
    public class EVSOperationsTests
    {
        /// <summary>
        /// Each call gives a new GUID-named folder that ends in a separator, so callers can add
        /// file names straight on.
        /// </summary>
        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "evs_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Only the type string, operation flags, source and destination vary. The fixed values,
        /// such as port 443, retry 4 and profile prof, are what the expected argument lists below
        /// are built from.
        /// </summary>
        private static EVSAPIParameters Parameters(string opType, GlobalType.OperationTypes op, string source, string dest)
        {
            EVSAPIParameters p = new EVSAPIParameters();
            p.IntialiseEVSAPIParameters(new EVSGlobals(), op, new GlobalType.SearchMethods(), new GlobalType.RenameDetail(), "user@example.com", "secret", "term.txt", "files.txt", source, "OutputFile.txt", "ErrorFile.txt", "", "Args.txt", dest, "prof", "", "", "key", 4, false,
                0, false, "", "", opType, false, "443", "", false, "0", "", 0, false, "prof", false, false, false);
            return p;
        }

        /// <summary>Puts a shell script in the engine's place in the exe folder.</summary>
        private static void WriteEngine(string app, string script)
        {
            string engine = ResourceDictionary.Resources.GetResource("EVSEXE");
            // Falls back to Engine.exe when the resource lookup returns an empty name.
            engine = Path.Combine(app, string.IsNullOrEmpty(engine) ? "Engine.exe" : engine);
            File.WriteAllText(engine, "#!/bin/sh\n" + script);
            // The shebang lets the text file run once chmod marks it executable. WaitForExit makes
            // sure the mode is set before any test starts the engine.
            Process.Start("chmod", "+x " + engine).WaitForExit();
        }

        [Fact]
        public void CommandLinesForBackupRestoreAndQuota()
        {
            if (Path.DirectorySeparatorChar != '/')
            {
                return;
            }
            string app = NewFolder();
            // The script prints each argument on its own line, so the collected list is the
            // engine's argument vector in order.
            WriteEngine(app, "for a in \"$@\"; do echo \"$a\"; done\n");
            EVSOperations evs = new EVSOperations(app, app, false);
            List<string> args = new List<string>();
            evs.AuthListOutputReceived += args.Add;
            // Profile files resolve under the prof subfolder of the app folder. The expected list
            // shows the terminate file as the one exception, resolved in the app folder itself.
            string temp = Path.Combine(app, "prof");

            // The values dev1 and PC1 show up as --device-id and --device-name, and the order of
            // the expected array is the exact order the engine receives.
            Assert.True(evs.EVS_API_EXECUTE(Parameters("Backup", new GlobalType.OperationTypes(), "C:\\Docs", "/"), "", "dev1", "", "PC1", null));
            Assert.Equal(new[] { "--backup", "--args-file=" + Path.Combine(temp, "Args.txt"), "--output-file=" + Path.Combine(temp, "OutputFile.txt"), "--error-file=" + Path.Combine(temp, "ErrorFile.txt"),
                "--terminate-file=" + Path.Combine(app, "term.txt"), "--files-from=" + Path.Combine(temp, "files.txt"), "--source=C:\\Docs", "--dest=/", "--device-id=dev1", "--device-name=PC1", "--port=443", "--retry=4", "--profile=prof" }, args.ToArray());
            // User, password and private key go to Args.txt as newline-separated key=value lines,
            // not onto the command line.
            Assert.Equal("user=user@example.com\npassword=secret\npvtkey=key\n", File.ReadAllText(Path.Combine(temp, "Args.txt")));

            args.Clear();
            // For a restore, bucket1 becomes --server-root, and the Unix-style source and
            // Windows-style target pass through unchanged.
            evs.EVS_API_EXECUTE(Parameters("Restore", new GlobalType.OperationTypes(), "/Docs/a.txt", "D:\\Restore"), "bucket1", "", "", "", null);
            Assert.Equal("--restore", args[0]);
            Assert.Contains("--source=/Docs/a.txt", args);
            Assert.Contains("--dest=D:\\Restore", args);
            Assert.Contains("--server-root=bucket1", args);

            GlobalType.OperationTypes quota = new GlobalType.OperationTypes();
            // InitializeOpStruct fills the getquota flags, and the next call shows that these
            // flags, not the mdt-check type string, select --get-quota.
            evs.InitializeOpStruct("getquota", ref quota);
            args.Clear();
            evs.EVS_API_EXECUTE(Parameters("mdt-check", quota, "", ""), null);
            Assert.Equal("--get-quota", args[0]);
            args.Clear();
            // With getquotasizefrom set, the same getquota type yields --quota-fromfile instead.
            evs.EVS_API_EXECUTE(Parameters("getquota", new GlobalType.OperationTypes { getquotasizefrom = true }, "", ""), null);
            Assert.Equal("--quota-fromfile", args[0]);
        }

        [Fact]
        public void EngineRecordsAndErrorLineComeBack()
        {
            if (Path.DirectorySeparatorChar != '/')
            {
                return;
            }
            string app = NewFolder();
            // The script prints one item line on stdout, writes a message into the file named by
            // --error-file, and exits with status 1.
            WriteEngine(app, "echo '<item message=\"SUCCESS\" totalquota=\"100\" usedquota=\"40\"/>'\nfor a in \"$@\"; do case \"$a\" in --error-file=*) echo 'encryption verification failed' > \"${a#--error-file=}\";; esac; done\nexit 1\n");
            EVSOperations evs = new EVSOperations(app, app, false);
            List<string> records = new List<string>();
            evs.AuthListOutputReceived += records.Add;
            EVSAPIParameters p = Parameters("getquota", new GlobalType.OperationTypes { getquotasize = true }, "", "");

            // The non-zero exit makes execute return false, yet the stdout record still reaches
            // the event and the error file text lands in sErrors.
            Assert.False(evs.EVS_API_EXECUTE(p, null));

            // Assert.Single checks that exactly one line came through and hands that line to the
            // attribute reader.
            Assert.Equal("40", Util.GetAttributeValue("usedquota=\"", Assert.Single(records)));
            Assert.Equal("encryption verification failed", p.sErrors);
        }

        [Fact]
        public void SearchFindsABackedUpFileByName()
        {
            // The engine stand-in on a cloud data folder of the test's own, with one backed-up file.
            string app = NewFolder();
            string cloud = NewFolder();
            Environment.SetEnvironmentVariable("CLOUD_DATA", cloud);
            // The account line's second and third fields, srch and Secret1, are the login and
            // password passed in the parameters below.
            File.WriteAllText(Path.Combine(cloud, "accounts.txt"), "srch@example.com|srch|Secret1|A|DEFAULT|NOT SET||0|1073741824|0\n");
            // Files stored under files/PC1/Docs come back in search results as /PC1/Docs/....
            string files = Path.Combine(cloud, "store", "srch", "default", "files", "PC1", "Docs");
            Directory.CreateDirectory(files);
            File.WriteAllText(Path.Combine(files, "Report 2024.txt"), "report");
            File.WriteAllText(Path.Combine(files, "notes.txt"), "notes");
            EVSOperations evs = new EVSOperations(app, Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/')), false);

            // The options Search.cont_Search sets: the folder and the text in the source, one page of 1000.
            EVSAPIParameters p = new EVSAPIParameters();
            p.IntialiseEVSAPIParameters(new EVSGlobals(), new GlobalType.OperationTypes(), new GlobalType.SearchMethods { search = true, Limit = true, nStartVal = 0, nMaxLimit = 1000 }, new GlobalType.RenameDetail(),
                "srch", "Secret1", "search_term_prof.txt", "", "/report", "OutputFile_Search.txt", "ErrortFile_Search.txt", "Cancel.txt", "Search_Args.txt", "", "prof", "", "", "DEFAULTACCOUNT", 4, false,
                0, false, "", "", "search", false, "443", "", false, "0", "", 0, false, "prof", false, false, false);

            // Passing sErrors as the assertion message shows the engine's error text if the run
            // fails.
            Assert.True(evs.EVS_API_EXECUTE(p, null), p.sErrors);

            string output = File.ReadAllText(Path.Combine(app, "prof", "OutputFile_Search.txt"));
            // The term /report finds Report 2024.txt despite the different case and keeps the
            // space in the name, while notes.txt is not returned.
            Assert.Equal("/PC1/Docs/Report 2024.txt", Util.GetAttributeValue("fname=\"", output));
            Assert.DoesNotContain("notes.txt", output);
        }

        /// <summary>The engine stand-in on a cloud data folder of the test's own, for one account.</summary>
        private static string NewCloud(string account)
        {
            // Each call makes a new cloud folder, points the process-wide CLOUD_DATA at it, and
            // writes one account whose login is the given name and whose password is Secret1.
            string cloud = NewFolder();
            Environment.SetEnvironmentVariable("CLOUD_DATA", cloud);
            File.WriteAllText(Path.Combine(cloud, "accounts.txt"), account + "@example.com|" + account + "|Secret1|A|DEFAULT|NOT SET||0|1073741824|0\n");
            return cloud;
        }

        /// <summary>
        /// The source is always /, filesFrom names the list file under prof, dest is the target,
        /// and the type string picks backup or restore.
        /// </summary>
        private static EVSAPIParameters Job(string opType, string filesFrom, string dest)
        {
            EVSAPIParameters p = new EVSAPIParameters();
            p.IntialiseEVSAPIParameters(new EVSGlobals(), new GlobalType.OperationTypes(), new GlobalType.SearchMethods(), new GlobalType.RenameDetail(), "job", "Secret1", "job_term.txt", filesFrom, "/", "OutputFile.txt", "ErrorFile.txt",
                "Cancel.txt", "Args.txt", dest, "prof", "", "", "DEFAULTACCOUNT", 4, false, 0, false, "", "", opType, false, "443", "", false, "0", "", 0, false, "prof", false, false, false);
            return p;
        }

        [Fact]
        public void RestoreOfAFileLineAndAVersionLineGivesTheirBytes()
        {
            string app = NewFolder();
            string store = Path.Combine(NewCloud("job"), "store", "job", "default");
            Directory.CreateDirectory(Path.Combine(store, "files", "PC1", "Docs"));
            Directory.CreateDirectory(Path.Combine(store, "versions", "PC1", "Docs", "a.txt"));
            File.WriteAllText(Path.Combine(store, "files", "PC1", "Docs", "a.txt"), "second");
            // The current a.txt holds "second" and version 1 holds "first", so the restored text
            // shows which of the two was taken.
            File.WriteAllText(Path.Combine(store, "versions", "PC1", "Docs", "a.txt", "1"), "first");
            File.WriteAllText(Path.Combine(store, "files", "PC1", "Docs", "b.txt"), "bee");
            Directory.CreateDirectory(Path.Combine(app, "prof"));
            // the lines the client writes into a restore set for a file and for version 1 of a file
            File.WriteAllText(Path.Combine(app, "prof", "RestoresetData.txt"), "/PC1/Docs/b.txt:3\r\n/PC1/Docs/a.txt_IBVER001:5 Bytes\r\n", Encoding.Unicode);
            string target = NewFolder();
            EVSOperations evs = new EVSOperations(app, Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/')), false);
            EVSAPIParameters p = Job("Restore", "RestoresetData.txt", target);

            Assert.True(evs.EVS_API_EXECUTE(p, null), p.sErrors);

            Assert.Equal("bee", File.ReadAllText(Path.Combine(target, "b.txt")));
            // Getting "first" shows that the suffixed line selects the stored version rather than
            // the current file. Both files land directly in the target, without their /PC1/Docs
            // folders.
            Assert.Equal("first", File.ReadAllText(Path.Combine(target, "a.txt")));
        }

        [Fact]
        public void BackupOfAFolderLeavesOutAnExcludedFile()
        {
            string app = NewFolder();
            string cloud = NewCloud("job");
            string source = Path.Combine(NewFolder(), "docs");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "keep.txt"), "keep");
            File.WriteAllText(Path.Combine(source, "skip.tmp"), "skip");
            Directory.CreateDirectory(Path.Combine(app, "prof"));
            // The set names the folder itself, one UTF-16 line, so both files can only be reached
            // by walking it.
            File.WriteAllText(Path.Combine(app, "prof", "BackupSet_1.txt"), source + "\r\n", Encoding.Unicode);
            // the full-path list as the settings' Exclude screen saves it, the rule on
            string rules = Util.GetAppDataPath() + Util.IBCOMMON + "\\ExcludeFileFullpath.txt";
            // Any rule file the user already had is kept in memory and written back in finally,
            // whether or not the run succeeds.
            byte[] saved = File.Exists(rules) ? File.ReadAllBytes(rules) : null;
            Directory.CreateDirectory(Util.GetAppDataPath() + Util.IBCOMMON);
            // A single full-path rule for skip.tmp, ended by a carriage return, with a trailing 1
            // that turns the rule on.
            File.WriteAllText(rules, Path.Combine(source, "skip.tmp") + "1\r", Encoding.Unicode);
            EVSOperations evs = new EVSOperations(app, Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/')), false);
            EVSAPIParameters p = Job("Backup", "BackupSet_1.txt", "/PC1/");
            try
            {
                Assert.True(evs.EVS_API_EXECUTE(p, null), p.sErrors);
            }
            finally
            {
                File.Delete(rules);
                if (saved != null)
                {
                    File.WriteAllBytes(rules, saved);
                }
            }

            // The store mirrors the source's full path, in Unix form, under the PC1 destination
            // folder.
            string stored = Path.Combine(cloud, "store", "job", "default", "files", "PC1") + Util.ConvertToUnixPath(source);
            Assert.True(File.Exists(Path.Combine(stored, "keep.txt")));
            Assert.False(File.Exists(Path.Combine(stored, "skip.tmp")));
        }

        [Fact]
        public void BackupHoldsWhileTheBackupPageHasPausedIt()
        {
            // The engine stand-in backs up one file while the account's PAUSEBACKUP, which the pause of the Backup page writes, is 1.
            string app = NewFolder();
            // A random account name keeps this run's pause setting apart from every other run and
            // account.
            string account = "pau" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string cloud = NewCloud(account);
            string source = Path.Combine(app, "a.txt");
            File.WriteAllText(source, "a");
            Directory.CreateDirectory(Path.Combine(app, "prof"));
            File.WriteAllText(Path.Combine(app, "prof", "files.txt"), source + "\n");
            // The pause flag is written into the server INI inside this account's folder under the
            // common folder of the local path.
            string common = Util.GetLocalPath() + Util.IBCOMMON + "\\" + account + "\\";
            Util util = new Util(Util.GetLocalPath(), app);
            util.WriteUserProfile(common, Util.IBWINSERVERINI, Util.ELMERAIDRIVE, "PAUSEBACKUP", "1");
            EVSOperations evs = new EVSOperations(app, Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/')), false);
            EVSAPIParameters p = new EVSAPIParameters();
            p.IntialiseEVSAPIParameters(new EVSGlobals(), new GlobalType.OperationTypes(), new GlobalType.SearchMethods(), new GlobalType.RenameDetail(), account, "Secret1", "backup_term_" + account + ".txt", "files.txt", "/",
                "OutputFile.txt", "ErrorFile.txt", "", "Args.txt", "/PC1/", "prof", "", "", "DEFAULTACCOUNT", 4, false, 0, false, "", "", "Backup", false, "443", "", false, "0", "", 0, false, "prof", false, false, false);
            string stored = Path.Combine(cloud, "store", account, "default", "files", "PC1") + Util.ConvertToUnixPath(source);

            // The run goes on a worker task so the test can watch it while it is held.
            System.Threading.Tasks.Task<bool> backup = System.Threading.Tasks.Task.Run(() => evs.EVS_API_EXECUTE(p, null));
            // After five seconds the run must still be pending and the file must not yet be
            // stored.
            System.Threading.Thread.Sleep(5000);
            Assert.False(backup.IsCompleted);
            Assert.False(File.Exists(stored));

            util.WriteUserProfile(common, Util.IBWINSERVERINI, Util.ELMERAIDRIVE, "PAUSEBACKUP", "0");
            // Clearing the flag releases the run, and Result blocks until execute returns.
            Assert.True(backup.Result, p.sErrors);
            Assert.True(File.Exists(stored));
        }
    }
}
