/*
 * Folder node that also carries a separate path string in SplPath, set at construction. Name shows
 * the last segment of ItemPath, or an empty string if reading it throws. Unlike FolderItem,
 * setting Name does nothing, so no directory is moved.
 */
using System.IO;
using TreeViewControl.Tree;
using System.Windows.Forms;
using BriveDor.IBwin.CommonCode;

namespace UserControls.Custom
{
    public class SpecialItem : FolderItem
    {
        private string _splpath;
        public override string Name
        {
            get
            {
                // On .NET Framework, Path.GetFileName throws ArgumentException for invalid path
                // characters. The catch turns that into an empty name.
                try
                {
                    return Path.GetFileName(this.ItemPath);
                }
                catch
                {
                    return string.Empty;
                }
            }
            set
            {

            }
        }

        public string SplPath
        {
            get
            {
                return _splpath;
            }
            set
            {
                _splpath = value;
            }
        }

        /// <summary>
        /// The base constructor sets ItemPath and Parent and uses folder image index 2.
        /// </summary>
        public SpecialItem(string name, BaseItem parent, string path)
            : base(name, parent)
        {
            SplPath = path;
        }
    }
}
