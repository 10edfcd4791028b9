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
            FolderItem root = new FolderItem(Path.GetPathRoot(Path.GetTempPath()), null, model);

            // A folder under it is chosen by its own path, "/tmp", not "/\tmp".
            Assert.Contains(model.GetLocalFolderContents(root, "*.*", false), item => item.Name == "tmp" && item.ItemPath == Path.Combine(root.ItemPath, "tmp"));
        }
    }
}
