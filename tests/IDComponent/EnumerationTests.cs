/*
 * Tests the exclude rules and a backup-set enumeration checked against them. The constructor saves
 * and then deletes the four rule files. Each test writes only the files it needs in UTF-16, and
 * Dispose restores the saved files. RefreshExcludedItemsLists follows every write, including the
 * restore, so the shared ExcludedItems singleton rereads the files from disk.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using IDComponent.MFTEnumeration;
using IDComponent.Utility;
using Xunit;

namespace Tests.IDComponent
{
    /// <summary>
    /// The exclude rules are read from the common folder of the data folder, where the settings
    /// screen saves them; each test puts its rules there and the files as they were back after.
    /// </summary>
    public class EnumerationTests : IDisposable
    {
        private static readonly string Common = Util.GetAppDataPath() + Util.IBCOMMON + "\\";
        private static readonly string[] RuleFiles = { "ExcludeFileFullpath.txt", "ExcludeOption.txt", "ExcludeWldFile.txt", "ExcludeWldFld.txt" };
        /// <summary>
        /// Holds the bytes of rule files that existed before the test, keyed by file name; files
        /// missing at the start are only deleted in Dispose.
        /// </summary>
        private readonly Dictionary<string, byte[]> m_Saved = new Dictionary<string, byte[]>();

        public EnumerationTests()
        {
            Directory.CreateDirectory(Common);
            foreach (string file in RuleFiles)
            {
                if (File.Exists(Common + file))
                {
                    m_Saved[file] = File.ReadAllBytes(Common + file);
                }
                File.Delete(Common + file);
            }
        }

        public void Dispose()
        {
            foreach (string file in RuleFiles)
            {
                File.Delete(Common + file);
                if (m_Saved.ContainsKey(file))
                {
                    File.WriteAllBytes(Common + file, m_Saved[file]);
                }
            }
            ExcludedItems.Instance.RefreshExcludedItemsLists();
        }

        [Fact]
        public void ExcludeRulesThatAreOnSkipFilesAndFolders()
        {
            // Each entry ends in 1 for an active rule or 0 for an inactive one, as the b.txt and
            // ~$ results show. A.txt in other case still matches.
            File.WriteAllText(Common + "ExcludeFileFullpath.txt", "C:\\data\\a.txt1\r\nC:\\data\\b.txt0\r\n", Encoding.Unicode);
            // Everything below cache is excluded, but cachefile.doc beside it is not, so a name
            // that merely starts with the folder's name does not match.
            File.WriteAllText(Common + "ExcludeOption.txt", "C:\\data\\cache1\r\n", Encoding.Unicode);
            // The wildcard files separate entries with lone carriage returns, and *.tmp matches
            // build.TMP regardless of case.
            File.WriteAllText(Common + "ExcludeWldFile.txt", "*.tmp1\r~$0\r", Encoding.Unicode);
            File.WriteAllText(Common + "ExcludeWldFld.txt", "node_modules1\r", Encoding.Unicode);
            ExcludedItems excludes = ExcludedItems.Instance;
            excludes.RefreshExcludedItemsLists();

            Assert.True(excludes.IsExcluded("C:\\Data\\A.txt"));
            Assert.False(excludes.IsExcluded("C:\\data\\b.txt"));
            Assert.True(excludes.IsExcluded("C:\\data\\cache\\x\\y.doc"));
            Assert.False(excludes.IsExcluded("C:\\data\\cachefile.doc"));
            Assert.True(excludes.IsExcluded("C:\\work\\build.TMP"));
            Assert.False(excludes.IsExcluded("C:\\work\\~$doc.docx"));
            // The folder wildcard matches node_modules at any depth in the path.
            Assert.True(excludes.IsExcluded("C:\\src\\node_modules\\lib\\x.js"));
        }

        [Fact]
        public void EnumerationCountsAddedItemsWithoutExcludedFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), "enum_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "a.txt"), "12345");
            File.WriteAllText(Path.Combine(dir, "sub", "b.txt"), "123");
            File.WriteAllText(Path.Combine(dir, "sub", "c.tmp"), "1234567");
            File.WriteAllText(Common + "ExcludeWldFile.txt", "*.tmp1\r", Encoding.Unicode);
            ExcludedItems.Instance.RefreshExcludedItemsLists();
            // A unique user keeps these statistics apart from other enumerations held by the
            // shared singletons.
            string user = "enum" + Guid.NewGuid().ToString("N") + "@example.com";

            FileEnumHandler.Instance.EnqueueRequest(new FileEnumRequest("Set1", user, "p", false, BackupSetChangeType.Add, new List<string> { dir }, false, EnumRequestSource.RemoteManage));

            bool completed = false;
            List<Statistics> stats = EnumerationStatistics.Instance.GetStatistics(user, "Set1", ref completed);
            // The request is processed in the background, so this loop polls every 50 ms for up to
            // 30 seconds until the statistics report completion.
            for (Stopwatch waited = Stopwatch.StartNew(); !completed && waited.Elapsed < TimeSpan.FromSeconds(30); Thread.Sleep(50))
            {
                stats = EnumerationStatistics.Instance.GetStatistics(user, "Set1", ref completed);
            }
            Assert.True(completed);
            Assert.Single(stats);
            // a.txt at 5 bytes plus b.txt at 3 bytes gives 8 and a count of 2, and the rule leaves
            // out c.tmp's 7 bytes.
            Assert.Equal("8", stats[0].Size);
            Assert.Equal("2", stats[0].Count);
        }
    }
}
