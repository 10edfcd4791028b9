/*
 * Drives a CustomDataGrid through its ExtendedList of paths and through its private multi-row
 * delete handler, checking which events fire and what the grid holds. Single Add and Remove calls
 * update PathCollection and raise ItemsChanged at once. AddRange is handled by a background worker
 * whose result arrives as BackupSetGridChanged, so the tests pump the message loop until it shows
 * up. Each test first binds the Windows Forms synchronization context to its own thread so that
 * those worker callbacks run where the test can pump them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using UserControls;
using Xunit;

namespace Tests.UserControls
{
    public class CustomDataGridTests
    {
        /// <summary>
        /// Pumps Windows messages every 20 ms until the condition holds or 30 seconds pass, and
        /// returns either way, leaving the assertions that follow to report a timeout.
        /// </summary>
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
                // Handlers are attached only after the list is assigned, so changed counts just
                // the edits below.
                grid.Items = new ExtendedList<string>();
                int changed = 0;
                BackupSetGridChangedEventArgs gridChange = null;
                grid.ItemsChanged += delegate { changed++; };
                grid.BackupSetGridChanged += (s, e) => gridChange = e;

                grid.Items.Add(@"C:\Data\");
                grid.Items.Add(@"C:\Data\report.txt");
                Assert.Equal(2, changed);
                // The path ending in a backslash is listed as a folder and the other as a file.
                Assert.Equal(new[] { FileType.Folder, FileType.File }, grid.PathCollection.Select(f => f.Type).ToArray());

                grid.Items.AddRange(new List<string> { @"D:\Photos\", @"D:\notes.txt" });
                // AddRange completes asynchronously, so its change event is awaited rather than
                // counted; the ordinal sort makes the comparison independent of the order the
                // worker reports in.
                WaitFor(() => gridChange != null);
                Assert.Equal(new[] { @"D:\Photos\", @"D:\notes.txt" }, gridChange.ModifiedItems.OrderBy(p => p, StringComparer.Ordinal).ToArray());
                Assert.Equal(4, grid.PathCollection.Count);

                grid.Items.Remove(@"C:\Data\report.txt");
                // Two more ItemsChanged calls have arrived since the two Adds, across AddRange and
                // Remove.
                Assert.Equal(4, changed);
                Assert.DoesNotContain(@"C:\Data\report.txt", grid.PathCollection.Select(f => f.Path));
                Assert.Equal(3, grid.PathCollection.Count);
            }
        }

        [Fact]
        public void DeletingSeveralRowsRaisesItemsChangedOnlyWhenTheUserConfirms()
        {
            UIThread.OfThisTest();
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            using (Form window = new Form())
            using (CustomDataGrid grid = new CustomDataGrid { Dock = DockStyle.Fill })
            using (System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 })
            {
                window.Controls.Add(grid);
                window.Show();
                grid.UserName = "u";
                grid.Items = new ExtendedList<string>();
                // The inner DataGridView is private, so reflection reaches it to select rows as a
                // user would.
                DataGridView rows = (DataGridView)typeof(CustomDataGrid).GetField("dataGridView1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid);
                grid.Items.AddRange(new List<string> { @"C:\Data\a.txt", @"C:\Data\b.txt", @"C:\Data\c.txt" });
                // IsBusy is checked as well, so the delete below cannot overlap the worker that
                // filled the rows.
                WaitFor(() => rows.Rows.Count == 3 && !grid.IsBusy);
                int changed = 0;
                grid.ItemsChanged += delegate { changed++; };
                // The backup control listens to both events; its grid-changed handler is not what saves the set.
                grid.BackupSetGridChanged += delegate { };
                MethodInfo delete = typeof(CustomDataGrid).GetMethod("RemoveSelecteditem_Click", BindingFlags.Instance | BindingFlags.NonPublic);
                string answer = "btnNo";
                // Every 100 ms the timer clicks the button named by answer on the visible
                // BackupSetDelForm, answering the confirmation while the delete call below waits
                // on it.
                user.Tick += delegate
                {
                    Form box = Application.OpenForms.OfType<BackupSetDelForm>().LastOrDefault(form => form.Visible);
                    if (box != null)
                    {
                        ((Button)box.Controls.Find(answer, true).Single()).PerformClick();
                    }
                };
                user.Start();

                // The user selects two rows and presses Delete, then answers No: the set stays as it was.
                Application.DoEvents();
                rows.ClearSelection();
                rows.Rows[0].Selected = true;
                rows.Rows[1].Selected = true;
                // Calls the private click handler as the Delete action would, with a null sender.
                delete.Invoke(grid, new object[] { null, EventArgs.Empty });
                Assert.Equal(0, changed);
                Assert.Equal(3, grid.Items.Count);

                // Again, answered Yes: the set loses both rows and its listeners are told, so the set is written.
                rows.ClearSelection();
                rows.Rows[0].Selected = true;
                rows.Rows[1].Selected = true;
                answer = "btnYes";
                delete.Invoke(grid, new object[] { null, EventArgs.Empty });
                // Two of the three rows are gone, leaving one item, and ItemsChanged fired once
                // for the whole deletion rather than once per row.
                Assert.Equal(1, grid.Items.Count);
                Assert.Equal(1, changed);
                window.Hide();
            }
        }
    }
}
