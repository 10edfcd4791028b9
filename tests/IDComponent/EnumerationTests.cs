using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using IDComponent.MFTEnumeration;
using Xunit;

namespace Tests.IDComponent
{
    public class EnumerationTests
    {
        [Fact]
        public void ExcludeRulesThatAreOnSkipFilesAndFolders()
        {
            string dir = Path.Combine(Path.GetTempPath(), "excl_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "ExcludeFileFullpath.txt"), "C:\\data\\a.txt1\r\nC:\\data\\b.txt0\r\n", Encoding.Unicode);
            File.WriteAllText(Path.Combine(dir, "ExcludeOption.txt"), "C:\\data\\cache1\r\n", Encoding.Unicode);
            File.WriteAllText(Path.Combine(dir, "ExcludeWldFile.txt"), "*.tmp1\r~$0\r", Encoding.Unicode);
            File.WriteAllText(Path.Combine(dir, "ExcludeWldFld.txt"), "node_modules1\r", Encoding.Unicode);
            ExcludedItems excludes = ExcludedItems.Instance;
            excludes.ExcludeFolder = dir;
            excludes.RefreshExcludedItemsLists();

            Assert.True(excludes.IsExcluded("C:\\Data\\A.txt"));
            Assert.False(excludes.IsExcluded("C:\\data\\b.txt"));
            Assert.True(excludes.IsExcluded("C:\\data\\cache\\x\\y.doc"));
            Assert.False(excludes.IsExcluded("C:\\data\\cachefile.doc"));
            Assert.True(excludes.IsExcluded("C:\\work\\build.TMP"));
            Assert.False(excludes.IsExcluded("C:\\work\\~$doc.docx"));
            Assert.True(excludes.IsExcluded("C:\\src\\node_modules\\lib\\x.js"));
        }

        [Fact]
        public void EnumerationCountsSetItemsWithoutExcludedFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), "enum_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "a.txt"), "12345");
            File.WriteAllText(Path.Combine(dir, "sub", "b.txt"), "123");
            File.WriteAllText(Path.Combine(dir, "sub", "c.tmp"), "1234567");
            string rules = Path.Combine(Path.GetTempPath(), "rules_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(rules);
            File.WriteAllText(Path.Combine(rules, "ExcludeWldFile.txt"), "*.tmp1\r", Encoding.Unicode);
            ExcludedItems.Instance.ExcludeFolder = rules;
            ExcludedItems.Instance.RefreshExcludedItemsLists();
            FileEnumHandler handler = FileEnumHandler.Instance;
            handler.ReadItems = r => new List<string> { dir };

            handler.Enumerate(new FileEnumRequest("Set1", "user1", "p", false, BackupSetChangeType.Default, new List<string>(), false, EnumRequestSource.RemoteManage));

            bool completed = false;
            List<Statistics> stats = EnumerationStatistics.Instance.GetStatistics("user1", "Set1", ref completed);
            Assert.True(completed);
            Assert.Single(stats);
            Assert.Equal("8", stats[0].Size);
            Assert.Equal("2", stats[0].Count);
        }
    }
}
