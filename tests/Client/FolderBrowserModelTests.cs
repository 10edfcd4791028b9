/*
 * Tests FolderBrowserModel.GetLocalFolderContents on the root of the temp path and on a new
 * folder. The first test checks that each child's ItemPath is built with Path.Combine on the
 * root's path. The second checks that folders come before files, each group sorted by name.
 */
using System.IO;
using System.Linq;
using Client.TreeViews;
using Client.Utility;
using Xunit;

namespace Tests.Client
{
    public class FolderBrowserModelTests
    {
        [Fact]
        public void TheRestoreDestinationBrowserListsTheFoldersOfARootThatIsNoDriveLetterByTheirOwnPaths()
        {
            // "/" is the drive that Environment.GetLogicalDrives gives here; the browser cuts each drive to one character.
            FolderBrowserModel model = new FolderBrowserModel("RemoteBrowser");
            // The root is taken from the temp path, so the "tmp" folder it expects exists on this
            // machine.
            FolderItem root = new FolderItem(Path.GetPathRoot(Path.GetTempPath()), null, model);

            // A folder under it is chosen by its own path, "/tmp", not "/\tmp".
            Assert.Contains(model.GetLocalFolderContents(root, "*.*", false), item => item.Name == "tmp" && item.ItemPath == Path.Combine(root.ItemPath, "tmp"));
        }

        [Fact]
        public void TheLocalTreeListsTheFoldersOfAFolderBeforeItsFilesEachInOrderOfName()
        {
            // The entries are made in the order d, c.txt, b, a.txt, so the expected order cannot
            // come from creation order.
            string folder = Path.Combine(Path.GetTempPath(), "listing" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "d"));
            File.WriteAllText(Path.Combine(folder, "c.txt"), "c");
            Directory.CreateDirectory(Path.Combine(folder, "b"));
            File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
            try
            {
                FolderBrowserModel model = new FolderBrowserModel("Local");
                FolderItem parent = new FolderItem(folder, null, model);

                Assert.Equal(new[] { "b", "d", "a.txt", "c.txt" }, model.GetLocalFolderContents(parent, "*.*", false).Select(item => item.Name).ToArray());
            }
            finally
            {
                // The finally block removes the folder even when the assert fails.
                Directory.Delete(folder, true);
            }
        }
    }
}
