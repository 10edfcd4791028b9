/*
 * Tree node for one file. Name shows only the last path segment, and setting it renames the file
 * on disk within the same folder. The node uses image index 3.
 */
using System.IO;
using TreeViewControl.Tree;
using System.Windows.Forms;
using BriveDor.IBwin.CommonCode;

namespace UserControls.Custom
{
    public class FileItem : BaseItem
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
                // If File.Move throws, for example because the target name already exists,
                // ItemPath keeps the old path, since it is assigned only after the move succeeds.
                File.Move(this.ItemPath, sOldPath);
                this.ItemPath = sOldPath;
            }
        }

        public FileItem(string name, BaseItem parent)
        {
            this.ItemPath = name;
            this.Parent = parent;
            this.ImageIndex = 3;
        }
    }
}
