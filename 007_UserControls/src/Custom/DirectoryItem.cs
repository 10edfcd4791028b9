/*
 * Tree node for a drive or top-level location whose shown Name is the full ItemPath. The Name
 * setter discards the value, so a rename leaves the path unchanged. The image index defaults to 1
 * unless one is passed.
 */
using TreeViewControl.Tree;
using System.Windows.Forms;
using BriveDor.IBwin.CommonCode;

namespace UserControls.Custom
{
    public class DirectoryItem : BaseItem
    {
        public override string Name
        {
            get
            {
                return this.ItemPath;
            }
            set
            {
            }
        }

        public DirectoryItem(string name, BaseItem parent)
        {
            this.ItemPath = name;
            this.Parent = parent;
            this.ImageIndex = 1;
        }
        public DirectoryItem(string name, BaseItem parent, int imgindex)
        {
            this.ItemPath = name;
            this.Parent = parent;
            this.ImageIndex = imgindex;
        }
    }
}
