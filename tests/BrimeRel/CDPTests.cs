/*
 * Runs against the shared service from the "BrimeRel service" collection, with a temporary cloud
 * folder named through CLOUD_DATA, a one-account accounts file and a source folder. It signs the
 * account in by writing the machine INI and the stored password and key files, then saves the set
 * with the source folder. It switches the setting on, changes files and waits up to 120 seconds
 * for their copies. It then switches the setting off and checks that for 45 seconds no newer copy
 * appears. SaveSetting waits until CDPBkpsetUtil's item list reflects the switch. Stored looks for
 * a file under the computer's folder in the store.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using IDComponent.TCP;
using IDComponent.Utility;
using IDComponent.Utility.CDP;
using Xunit;

namespace Tests.BrimeRel
{
    /// <summary>
    /// Continuous backup switched on and off as the client's Settings page does it: CDPCHECKED in
    /// the profile's section of the machine INI, then LOAD_USERSETTINGS to the service.
    /// </summary>
    [Collection("BrimeRel service")]
    public class CDPTests
    {
        private readonly ServiceFixture service;

        public CDPTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void ChangedFilesAreBackedUpWhileTheSettingIsOnAndNotAfterItIsSwitchedOff()
        {
            string cloud = Path.Combine(Path.GetTempPath(), "cdp_" + Guid.NewGuid().ToString("N"));
            // Eight random hex digits keep each run's account apart from earlier ones.
            string account = "cdp" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string profile = "CDPTest";
            string source = Path.Combine(cloud, "source");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "a.txt"), "first");
            File.WriteAllText(Path.Combine(cloud, "accounts.txt"), account + "@example.com|" + account + "|Secret1|A|PRIVATE|SET|key1234|0|1073741824|0\n");
            // The variable is set for the whole test process, not only for this test.
            Environment.SetEnvironmentVariable("CLOUD_DATA", cloud);

            // Signed in as the client leaves it: the profile's section, the stored password and key, the set.
            Util util = new Util(service.LocalPath, null, profile);
            string common = service.LocalPath + Util.IBCOMMON + "\\";
            util.WriteUserProfile(common, Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "UserName", account);
            util.WriteUserProfile(common, Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "Loggedin", "1");
            util.WriteFile(common + account + "\\", account + ".txt", Util.EncryptPwd("Secret1"), Encoding.Unicode);
            util.WriteFile(common + account + "\\", Constants.PVT_KEY, Util.EncryptPwd("key1234"), Encoding.Unicode);
            // The folder entry ends in a backslash, the form the set stores folders in.
            util.WriteBackupSetContent("Default BackupSet_" + profile, account, new[] { source + "\\" }.ToList(), 0, false, false);
            // With no schedule the copies go where Backup Now puts them: under the computer's name.
            string computer = util.GetCompName(account);
            try
            {
                SaveSetting(util, common, profile, "1");
                File.AppendAllText(Path.Combine(source, "a.txt"), " changed");
                File.WriteAllText(Path.Combine(source, "c.txt"), "new");

                // Both the appended change and the new file must reach the store.
                Assert.True(WaitFor(() => Stored(cloud, computer, "a.txt") == "first changed" && Stored(cloud, computer, "c.txt") == "new", 120));

                SaveSetting(util, common, profile, "0");
                File.AppendAllText(Path.Combine(source, "a.txt"), " again");

                // WaitFor gives false only if a.txt still reads "first changed" after 45 seconds.
                // A missing copy (null) counts as changed and fails the test.
                Assert.False(WaitFor(() => Stored(cloud, computer, "a.txt") != "first changed", 45));
            }
            finally
            {
                // Signed out and switched off even on failure, so later tests of the collection
                // start from "0".
                util.WriteUserProfile(common, Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "Loggedin", "0");
                util.WriteUserProfile(common, Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "CDPCHECKED", "0");
            }
        }

        /// <summary>Settings' Save: the switch into the machine INI, then LOAD_USERSETTINGS, until the service took it up.</summary>
        private static void SaveSetting(Util util, string common, string profile, string value)
        {
            util.WriteUserProfile(common, Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "CDPCHECKED", value);
            TCPClient client = new TCPClient();
            client.SendMessage(new TCPCommand(Commands.LOAD_USERSETTINGS, string.Empty));
            // On "1" this waits for the profile to appear in the list, and on "0" for it to leave.
            Assert.True(WaitFor(() => CDPBkpsetUtil.Instance.CDPItems.ContainsKey(profile) == (value == "1"), 30));
            // The watchers are set up right after the list.
            Thread.Sleep(2000);
            client.StopListening();
        }

        private static string Stored(string cloud, string computer, string name)
        {
            string store = Path.Combine(cloud, "store");
            // Separators on both sides make the computer name match a whole folder under "files".
            string file = Directory.Exists(store) ? Directory.GetFiles(store, name, SearchOption.AllDirectories).FirstOrDefault(f => f.Contains(Path.DirectorySeparatorChar + "files" + Path.DirectorySeparatorChar + computer + Path.DirectorySeparatorChar)) : null;
            return file == null ? null : File.ReadAllText(file);
        }

        private static bool WaitFor(Func<bool> done, int seconds)
        {
            Stopwatch waited = Stopwatch.StartNew();
            while (!done() && waited.Elapsed < TimeSpan.FromSeconds(seconds))
            {
                // Checks once a second until done or out of time.
                Thread.Sleep(1000);
            }
            // done is checked once more after time runs out, so a change in the last second still
            // counts.
            return done();
        }
    }
}
