/*
 * Models the entries of a checkable tree. An abstract item holds a path, size text, date text,
 * icon, image index, parent link, check state and several flags. A concrete root item takes its
 * displayed name straight from its path. Every property is a plain backing field with no
 * validation or change notification, so callers keep related values such as parent links and check
 * states consistent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TreeViewControl.Tree;

namespace UserControls.Custom
{
    /// <summary>
    /// Subclasses supply only Name. ItemName forwards to it, so whatever a subclass does with Name
    /// decides what ItemName stores and returns.
    /// </summary>
    public abstract class BaseItem : IItem
    {
        private string _path = "";
        private string _size = "";
        private string _date = "";
        private Image _icon;
        private BaseItem _parent;
        private CheckState _checkState;
        private bool _isRoot;
        private int _imageindex = 0;
        private bool isexcluded = false;
        private bool isMissing = false;
        /// <summary>
        /// IsDedup starts true while IsExcluded and IsMissing start false, so a new item counts as
        /// dedup until a caller clears it.
        /// </summary>
        private bool isDedup = true;

        public string ItemPath
        {
            get
            {
                return _path;
            }
            set
            {
                _path = value;
            }
        }
        public Image Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                _icon = value;
            }
        }
        public string Size
        {
            get
            {
                return _size;
            }
            set
            {
                _size = value;
            }
        }
        public String Date
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;
            }
        }
        /// <summary>
        /// Upward link only: nothing here keeps a child list, and RootItem never sets it, so a
        /// root's Parent stays null.
        /// </summary>
        public BaseItem Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        public CheckState CheckState
        {
            get
            {
                return _checkState;
            }
            set
            {
                _checkState = value;
            }
        }

        public bool IsRoot
        {
            get
            {
                return _isRoot;
            }
            set
            {
                _isRoot = value;
            }
        }

        /// <summary>
        /// A write here lands in the subclass's Name setter; on a RootItem that setter discards the
        /// value, so the name is unchanged.
        /// </summary>
        public String ItemName
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        public int ImageIndex
        {
            get
            {
                return _imageindex;
            }
            set
            {
                _imageindex = value;
            }
        }

        public bool IsExcluded
        {
            get
            {
                return isexcluded;
            }
            set
            {
                isexcluded = value;
            }
        }
        public bool IsMissing
        {
            get
            {
                return isMissing;
            }
            set
            {
                isMissing = value;
            }
        }
        public bool IsDedup
        {
            get
            {
                return isDedup;
            }
            set
            {
                isDedup = value;
            }
        }

        public abstract string Name { get; set; }
    }
}

namespace UserControls.Custom
{
    public class RootItem : BaseItem
    {
        /// <summary>
        /// The name is stored as ItemPath because Name reads back from ItemPath; ImageIndex 0 is
        /// the root's image slot.
        /// </summary>
        public RootItem(string name)
        {
            ItemPath = name;
            IsRoot = true;
            ImageIndex = 0;
        }

        public override string Name
        {
            get
            {
                return ItemPath;
            }
            // Empty on purpose of the override: setting Name or ItemName on a root does nothing,
            // so rename a root by assigning ItemPath.
            set
            {
            }
        }
    }
}
