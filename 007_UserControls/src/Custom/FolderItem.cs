/*
 * Tree node for a folder. Name shows only the last path segment, and setting it moves the
 * directory to the new name inside the same parent. The node uses image index 2.
 */
using System.IO;
using TreeViewControl.Tree;
using System.Windows.Forms;
using BriveDor.IBwin.CommonCode;

namespace UserControls.Custom
{
    public class FolderItem : BaseItem
    {
        public override string Name
        {
            get
            {
                return Path.GetFileName(this.ItemPath);
            }
            set
            {
                string sOldPath = Path.Combine(Path.GetDirectoryName(this.ItemPath), value);
                // ItemPath changes only after Directory.Move returns, so a move that throws leaves
                // the node pointing at the old folder.
                Directory.Move(this.ItemPath, sOldPath);
                this.ItemPath = sOldPath;
            }
        }

        public FolderItem(string name, BaseItem parent)
        {
            this.ItemPath = name;
            this.Parent = parent;
            this.ImageIndex = 2;
        }
    }
}
