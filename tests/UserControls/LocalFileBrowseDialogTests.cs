/*
 * Shows a LocalFileBrowseDialog in multi-select mode and walks its tree from the root node down to
 * a temporary file, one path part at a time. It then checks that file's node and expects FileNames
 * to return the file's full path. The file is deleted in finally, so a failed assertion does not
 * leave it behind.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UserControls;
using Xunit;

namespace Tests.UserControls
{
    public class LocalFileBrowseDialogTests
    {
        [Fact]
        public void AFileCheckedUnderTheRootDriveIsHandedBackByItsPath()
        {
            UIThread.OfThisTest();
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".txt");
            File.WriteAllText(file, "exclude me");
            // Settings opens this dialog to pick the files to exclude; a refusal's message box is closed.
            using (Timer user = new Timer { Interval = 100 })
            using (LocalFileBrowseDialog dialog = new LocalFileBrowseDialog { IsMultiSelect = true })
            {
                user.Tick += delegate
                {
                    MessageBoxForm box = Application.OpenForms.OfType<MessageBoxForm>().LastOrDefault(form => form.Visible);
                    box?.Close();
                };
                user.Start();
                try
                {
                    dialog.Show();
                    Application.DoEvents();
                    // The "/" node is looked up among the children of the tree's first top-level
                    // node.
                    TreeNode node = ((System.Windows.Forms.TreeView)dialog.Controls.Find("trvLocalReeview", true).Single()).Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "/");
                    // Splitting an absolute path on '/' gives an empty first part, which Skip(1)
                    // drops.
                    foreach (string part in file.Split('/').Skip(1))
                    {
                        node.Expand();
                        // Each folder is listed by a worker that hands the nodes to the window.
                        for (int i = 0; i < 300 && node.Nodes.Cast<TreeNode>().All(n => n.Text != part); i++)
                        {
                            // Each round pumps messages and sleeps 20 ms; the loop gives up after
                            // 300 rounds, about 6 seconds, and the Single below then fails if the
                            // part never appeared.
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(20);
                        }
                        node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == part);
                    }
                    node.Checked = true;

                    // The dialog may report backslashes, so they are turned into '/' before
                    // comparing with the temporary path.
                    Assert.Equal(file, dialog.FileNames.Single().Replace('\\', '/'));
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }
    }
}
