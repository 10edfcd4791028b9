using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using UserControls;
using Xunit;

namespace Tests.UserControls
{
    public class CustomDataGridTests
    {
        private static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(30))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void ListsTheBackupSetItemsAddedAndRemovedAndRaisesItsChangedEvents()
        {
            // The grid's workers report back on the thread that started them, as on the program's UI thread.
            UIThread.OfThisTest();
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            using (CustomDataGrid grid = new CustomDataGrid())
            {
                grid.UserName = "u";
                grid.Items = new ExtendedList<string>();
                int changed = 0;
                BackupSetGridChangedEventArgs gridChange = null;
                grid.ItemsChanged += delegate { changed++; };
                grid.BackupSetGridChanged += (s, e) => gridChange = e;

                grid.Items.Add(@"C:\Data\");
                grid.Items.Add(@"C:\Data\report.txt");
                Assert.Equal(2, changed);
                Assert.Equal(new[] { FileType.Folder, FileType.File }, grid.PathCollection.Select(f => f.Type).ToArray());

                grid.Items.AddRange(new List<string> { @"D:\Photos\", @"D:\notes.txt" });
                WaitFor(() => gridChange != null);
                Assert.Equal(new[] { @"D:\Photos\", @"D:\notes.txt" }, gridChange.ModifiedItems.OrderBy(p => p, StringComparer.Ordinal).ToArray());
                Assert.Equal(4, grid.PathCollection.Count);

                grid.Items.Remove(@"C:\Data\report.txt");
                Assert.Equal(4, changed);
                Assert.DoesNotContain(@"C:\Data\report.txt", grid.PathCollection.Select(f => f.Path));
                Assert.Equal(3, grid.PathCollection.Count);
            }
        }
    }
}
