/*
 * Checks the rules of Util against a fresh temporary folder for each test. That folder is passed
 * as both paths to the Util constructor and is deleted recursively in Dispose. Each test builds
 * its own Util, sometimes with a profile name, and then checks what it wrote by reading it back.
 * Reads go through Util or straight from the files in the folder. No state crosses tests except
 * the files each test leaves in its own folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using IDComponent.Utility;
using Xunit;

namespace Tests.IDComponent
{
    /// <summary>
    /// The rules of IDComponent.Utility.Util that the programs' jobs rest on, each in a data
    /// folder of its own.
    /// </summary>
    public class UtilTests : IDisposable
    {
        /// <summary>
        /// A GUID name keeps runs apart. The trailing separator matters because the tests append
        /// names such as "IBCOMMON" directly onto this string.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public UtilTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The recursive delete removes the INI, backup-set and output files the tests leave
            // behind.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void IniValuesRoundTripWhateverTheSeparatorsAndCase()
        {
            Util util = new Util(folder, folder);
            // The two writes put the backslash in different places and spell section and key in
            // different case. The file must still end up with a single port line holding the later
            // value, 3128.
            Assert.True(util.WriteIntoIni(folder + "IBCOMMON", "\\settings.ini", "Proxy", "Port", "8080"));
            Assert.True(util.WriteIntoIni(folder + "IBCOMMON\\", "settings.ini", "PROXY", "port", "3128"));

            string value = string.Empty;
            Assert.True(util.ReadFromIni(folder + "IBCOMMON\\", "settings.ini", "proxy", "PORT", ref value));
            Assert.Equal("3128", value);
            Assert.Single(File.ReadAllLines(Path.Combine(folder, "IBCOMMON", "settings.ini")), l => l.StartsWith("port=", StringComparison.OrdinalIgnoreCase));

            // A stale value is set first so the failed lookup can be seen to reset the ref
            // argument to empty rather than leave it unchanged.
            value = "stale";
            Assert.False(util.ReadFromIni(folder + "IBCOMMON\\", "settings.ini", "Proxy", "Host", ref value));
            Assert.Equal(string.Empty, value);
        }

        [Fact]
        public void MachineIniKeepsEachProfilesSettingsApartAndListsSignedInProfiles()
        {
            Util alice = new Util(folder, folder, "alice");
            Util bob = new Util(folder, folder, "bob");
            // Each Util carries a profile name, and WriteUserProfile writes into a section named
            // after that profile, as the direct read below with "alice" prefixed shows. So bob's
            // write does not overwrite alice's UserName.
            alice.WriteUserProfile(alice.APPDATA_PATH + Util.IBCOMMON + "\\", Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "UserName", "alice@example.com");
            alice.WriteUserProfile(alice.APPDATA_PATH + Util.IBCOMMON + "\\", Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "Loggedin", "1");
            bob.WriteUserProfile(bob.APPDATA_PATH + Util.IBCOMMON + "\\", Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "UserName", "bob@example.com");

            string user = string.Empty;
            bob.ReadUserProfile(bob.APPDATA_PATH + Util.IBCOMMON + "\\", Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "UserName", ref user);
            Assert.Equal("bob@example.com", user);

            // The remote manage helper reads the section profile + ELMERAIDRIVE directly.
            string direct = string.Empty;
            // The direct read also spells the key in different case, so the lookup has to ignore
            // case.
            Assert.True(alice.ReadFromIni(alice.APPDATA_PATH + Util.IBCOMMON + "\\", Util.IBWINIDRIVEINI, "alice" + Util.ELMERAIDRIVE, "USERNAME", ref direct));
            Assert.Equal("alice@example.com", direct);

            // Only alice wrote Loggedin, so the map from profile to account holds one entry; bob
            // has a UserName but is left out.
            Dictionary<string, string> signedIn = alice.GetLoggedInProfileUsers();
            Assert.Single(signedIn);
            Assert.Equal("alice@example.com", signedIn["alice"]);
        }

        [Fact]
        public void StoredPasswordsAndContentDecodeToWhatWasEncoded()
        {
            // The sample holds a space, an @ and a non-ASCII ö, to check that the round trip keeps
            // all of them.
            string encoded = Util.EncryptPwd("p@ss wörd");
            Assert.NotEqual("p@ss wörd", encoded);
            Assert.Equal("p@ss wörd", Util.DecryptPwd(encoded));
            Assert.Equal(string.Empty, Util.DecryptPwd(string.Empty));

            string content = Util.EncryptContent("<item cmd=\"ok\"/>");
            Assert.Equal("<item cmd=\"ok\"/>", Util.DecryptContent(content));
            // Text that was never encoded decodes to empty rather than throwing or being passed
            // through.
            Assert.Equal(string.Empty, Util.DecryptContent("not encrypted"));
        }

        [Fact]
        public void SizesFormatAndReadBack()
        {
            // Below 1024 the size stays in whole bytes; above that it is divided by 1024 per unit
            // and shown with two decimals. For example, 1536 / 1024 = 1.50 KB, and 2^31 / 1024^3 =
            // 2.00 GB.
            Assert.Equal("512 Bytes", Util.FormatSize(512));
            Assert.Equal("1.50 KB", Util.FormatSize(1536));
            Assert.Equal("2.00 GB", Util.FormatSize(2L * 1024 * 1024 * 1024));
            Assert.Equal(1536, Util.GetSizeinBytes("1.50 KB"));
            Assert.Equal(2L * 1024 * 1024 * 1024, Util.GetSizeinBytes(Util.FormatSizeWithCulture(2L * 1024 * 1024 * 1024)));
            // A string with no number in it parses to 0.
            Assert.Equal(0, Util.GetSizeinBytes("TotalSize"));
            // GetProperBytes gives the same byte count as GetSizeinBytes, but as a string.
            Assert.Equal("1536", Util.GetProperBytes("1.50 KB"));
        }

        [Fact]
        public void BackupSetListAndItemsRoundTrip()
        {
            Util util = new Util(folder, folder, "alice");
            // Sets are filed under the account folder "john", while the profile stays part of the
            // set name. The type passed here decides which list queries return the set.
            Assert.True(util.WriteBackupSetXML("Default BackupSet_alice", "john", BackupSetType.Default));
            Assert.True(util.WriteBackupSetXML("LocalBackupSet_alice", "john", BackupSetType.LocalBackup));
            Assert.True(util.WriteBackupSetContent("Default BackupSet_alice", "john", "C:\\Docs\r\nD:\\Photos\r\n"));

            List<string> online = new List<string>();
            // Filtering by the Default type returns only the default set; the -1 passed below
            // returns both sets of the profile.
            util.ReadXMLBackupset("john", ref online, (int)BackupSetType.Default);
            Assert.Equal(new[] { "Default BackupSet_alice" }, online);
            List<string> all = new List<string>();
            util.ReadXMLBackupsetWithProfile("john", ref all, -1, "alice");
            Assert.Equal(2, all.Count);
            // A set written as LocalBackup reads back as Local, so the stored type and the type
            // asked for are different enum members.
            Assert.Equal(BackupSetType.Local, util.GetBackupsetType("LocalBackupSet_alice", "john"));

            List<string> items = new List<string>();
            Assert.True(util.ReadBackupSetContent("Default BackupSet_alice", "john", ref items));
            // The content is split on CRLF, and the trailing empty line is dropped.
            Assert.Equal(new[] { "C:\\Docs", "D:\\Photos" }, items);
            // A set's file name differs from its set name; GetBackupSetName maps the .txt path
            // back to the set name.
            string file = util.GetBackupsetFilename("Default BackupSet_alice", "john", false);
            Assert.Equal("Default BackupSet_alice", util.GetBackupSetName("john", folder + "IBCOMMON\\john\\" + file + ".txt"));

            // Removal deletes both the list entry, so the type lookup then returns null, and the
            // content file.
            Assert.True(util.RemoveBackupSet("Default BackupSet_alice", BackupSetType.Default, "john"));
            Assert.Null(util.GetBackupsetType("Default BackupSet_alice", "john"));
            Assert.False(File.Exists(Path.Combine(folder, "IBCOMMON", "john", file + ".txt")));
        }

        [Fact]
        public void ScheduleRecordAndEngineAttributesAreReadByField()
        {
            GlobalType.Scheduledval record = new GlobalType.Scheduledval();
            // The record is filled from the attributes of one item element: recno, bksetname and
            // email become recordno, BackupsetName and Mailto.
            Assert.True(Util.LoadSchedulerStructure("<item recno=\"3\" bksetname=\"Default BackupSet\" nxttrftime=\"05-01-2024 10:00:00\" email=\"me@example.com\" uname=\"u\" freq=\"Daily\"/>", ref record));
            Assert.Equal("3", record.recordno);
            Assert.Equal("Default BackupSet", record.BackupsetName);
            Assert.Equal("me@example.com", record.Mailto);

            string line = "<item fname=\"a &amp; b.txt\" cumsize=\"900\" size=\"100\"/>";
            // "cumsize=\"" contains "size=\"" and comes first in the line, yet the expected value
            // is 100, so the match must not stop inside cumsize.
            Assert.Equal("100", Util.GetAttributeValue("size=\"", line));
            // XML entities are decoded, so &amp; comes back as &.
            Assert.Equal("a & b.txt", Util.GetAttributeValue("fname=\"", line));
            Assert.Equal(string.Empty, Util.GetAttributeValue("type=\"", line));
        }

        [Fact]
        public void OutputFileNamesNeverRepeat()
        {
            Util util = new Util(folder, folder);
            string first = string.Empty, second = string.Empty;
            // The first call finds no file and keeps the plain name. Once a file of that name is
            // written, the second call has to choose another name.
            util.VerifyAndReassignFileName(folder, "Outfile_Authlist", ".txt", ref first);
            File.WriteAllText(Path.Combine(folder, first), "x");
            util.VerifyAndReassignFileName(folder, "Outfile_Authlist", ".txt", ref second);
            Assert.Equal("Outfile_Authlist.txt", first);
            Assert.NotEqual(first, second);
        }

        [Fact]
        public void WriteAccessOfAFolderNotMadeYetIsThatOfTheFolderItWouldBeMadeIn()
        {
            // A local backup drive is checked at its backup folder before the first backup makes it.
            Util util = new Util(folder, folder);
            // The check passes for a folder that does not yet exist, and it must not create that
            // folder while checking, as the next assertion confirms.
            Assert.True(util.ChkforWriteAccess_Folder(folder + "ElmeRaLocal\\"));
            Assert.False(Directory.Exists(folder + "ElmeRaLocal"));
        }
    }
}
