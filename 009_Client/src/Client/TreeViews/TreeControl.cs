/*
 * Hosts a TreeViewAdv with checkbox, icon, name, size, version and date columns, and defines the
 * item classes whose properties those columns read by name. BaseItem holds the shared fields.
 * RootItem, FolderItem, FileItem and ExpanderItem differ in how Name is derived from ItemPath and
 * in the IsFile flag they set. The control keeps the tree inset by one pixel, paints a two-tone
 * border in that gap, and widens the first column whenever the control is resized.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TreeView.Controls.Tree;
using TreeView.Controls.Tree.NodeControls;
using Client.Utility;
using System.IO;
using Backup;
using IDComponent.Utility;

namespace Client.TreeViews
{
    public class TreeControl : UserControl
    {
        private IContainer components = null;
        public TreeViewAdv m_treeViewAdv;
        private TreeColumn treeColumn1;
        private TreeColumn treeColumn2;
        private TreeColumn treeColumn3;
        private NodeCheckBox nodeCheckBox1;
        private NodeTextBox _name;
        private NodeTextBox _size;
        private NodeTextBox _date;
        private NodeStateIcon _icon;
        private TreeColumn treeColumn4;
        private NodeTextBox _version;

        public TreeControl()
        {
            InitializeComponent();
            // The one-pixel inset on every side leaves room for the border lines drawn in
            // TreeControl_Paint.
            m_treeViewAdv.Size = new Size(this.Width - 2, this.Height - 2);
            m_treeViewAdv.Location = new Point(1, 1);
        }

        public void ResizeColumns(int ParentWidth)
        {
            // Uses integer division. For example, a ParentWidth of 700 gives 350 + 100 + 55 = 505
            // for the Name column, while the other columns keep their widths.
            m_treeViewAdv.Columns[0].Width = (ParentWidth / 2) + (ParentWidth / 7) + 55;
        }

        private void TreeControl_Paint(object sender, PaintEventArgs e)
        {
            // The size is refitted on every paint so the tree follows the control even if a resize
            // happened before the handler ran.
            m_treeViewAdv.Size = new Size(this.Width - 2, this.Height - 2);
            Pen pen = new Pen(Color.FromArgb(255, 143, 143, 143));
            Rectangle rec = m_treeViewAdv.Bounds;
            // Dark grey lines run along the top and left just outside the tree; the light lines
            // below run along its bottom and right edges.
            e.Graphics.DrawLine(pen, rec.X - 2, rec.Y - 1, rec.Right - 1, rec.Y - 1);
            e.Graphics.DrawLine(pen, rec.X - 1, rec.Y, rec.X - 1, rec.Bottom);
            pen.Dispose();
            pen = new Pen(Color.FromArgb(255, 242, 240, 228));
            e.Graphics.DrawLine(pen, rec.Left, rec.Bottom, rec.Right, rec.Bottom);
            e.Graphics.DrawLine(pen, rec.Right, rec.Top, rec.Right, rec.Bottom);
            pen.Dispose();
        }

        private void TreeControl_Resize(object sender, EventArgs e)
        {
            // The sender is this control, because the handler is attached to its own Resize event.
            ResizeColumns((sender as Control).Width);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each node control's DataPropertyName ("IsChecked", "Icon", "Name", "Size", "Version",
        /// "Date") must match a BaseItem property name for values to appear. The columns are added
        /// in the order Name, Size, Version, Date, so treeColumn4 is the third column.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TreeControl));
            this.m_treeViewAdv = new TreeViewAdv();
            this.treeColumn1 = new TreeColumn();
            this.treeColumn2 = new TreeColumn();
            this.treeColumn4 = new TreeColumn();
            this.treeColumn3 = new TreeColumn();
            this.nodeCheckBox1 = new NodeCheckBox();
            this._icon = new NodeStateIcon();
            this._name = new NodeTextBox();
            this._size = new NodeTextBox();
            this._version = new NodeTextBox();
            this._date = new NodeTextBox();
            this.SuspendLayout();
            // 
            // m_treeViewAdv
            // 
            this.m_treeViewAdv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_treeViewAdv.BackColor = SystemColors.Window;
            this.m_treeViewAdv.BorderStyle = BorderStyle.None;
            this.m_treeViewAdv.CheckImage = Backup.Properties.Resources.check;
            this.m_treeViewAdv.Columns.Add(this.treeColumn1);
            this.m_treeViewAdv.Columns.Add(this.treeColumn2);
            this.m_treeViewAdv.Columns.Add(this.treeColumn4);
            this.m_treeViewAdv.Columns.Add(this.treeColumn3);
            this.m_treeViewAdv.DefaultToolTipProvider = null;
            this.m_treeViewAdv.DragDropMarkColor = Color.Black;
            this.m_treeViewAdv.Indent = 24;
            this.m_treeViewAdv.IsSeesionTree = false;
            this.m_treeViewAdv.LineColor = SystemColors.ControlDark;
            this.m_treeViewAdv.LoadOnDemand = true;
            this.m_treeViewAdv.Location = new Point(3, 16);
            this.m_treeViewAdv.MinusImage = (Bitmap)resources.GetObject("m_treeViewAdv.MinusImage");
            this.m_treeViewAdv.Model = null;
            this.m_treeViewAdv.Name = "m_treeViewAdv";
            this.m_treeViewAdv.NodeControls.Add(this.nodeCheckBox1);
            this.m_treeViewAdv.NodeControls.Add(this._icon);
            this.m_treeViewAdv.NodeControls.Add(this._name);
            this.m_treeViewAdv.NodeControls.Add(this._size);
            this.m_treeViewAdv.NodeControls.Add(this._version);
            this.m_treeViewAdv.NodeControls.Add(this._date);
            this.m_treeViewAdv.PlusImage = (Bitmap)resources.GetObject("m_treeViewAdv.PlusImage");
            this.m_treeViewAdv.RowHeight = 20;
            this.m_treeViewAdv.SelectedNode = null;
            this.m_treeViewAdv.ShowLines = false;
            this.m_treeViewAdv.ShowNodeToolTips = true;
            this.m_treeViewAdv.Size = new Size(195, 78);
            this.m_treeViewAdv.SortedColumn = null;
            this.m_treeViewAdv.TabIndex = 2;
            this.m_treeViewAdv.Text = "treeViewAdv1";
            this.m_treeViewAdv.TriCheckImage = Backup.Properties.Resources.unknown;
            this.m_treeViewAdv.UnCheckImage = Backup.Properties.Resources.uncheck;
            this.m_treeViewAdv.UseColumns = true;
            // 
            // treeColumn1
            // 
            this.treeColumn1.Header = "Name";
            this.treeColumn1.Name = "colName";
            this.treeColumn1.SortOrder = SortOrder.None;
            this.treeColumn1.TooltipText = null;
            this.treeColumn1.Width = 500;
            // 
            // treeColumn2
            // 
            this.treeColumn2.Header = "Size";
            this.treeColumn2.Name = "colSize";
            this.treeColumn2.SortOrder = SortOrder.None;
            this.treeColumn2.TooltipText = null;
            this.treeColumn2.Width = 75;
            // 
            // treeColumn4
            // 
            this.treeColumn4.Header = "Version";
            this.treeColumn4.Name = "colVersion";
            this.treeColumn4.SortOrder = SortOrder.None;
            this.treeColumn4.TextAlign = HorizontalAlignment.Right;
            this.treeColumn4.TooltipText = "File Version";
            // 
            // treeColumn3
            // 
            this.treeColumn3.Header = "Date Modified";
            this.treeColumn3.Name = "colDateModified";
            this.treeColumn3.SortOrder = SortOrder.None;
            this.treeColumn3.TooltipText = null;
            this.treeColumn3.Width = 200;
            // 
            // nodeCheckBox1
            // 
            this.nodeCheckBox1.DataPropertyName = "IsChecked";
            this.nodeCheckBox1.EditEnabled = true;
            this.nodeCheckBox1.LeftMargin = 0;
            this.nodeCheckBox1.ParentColumn = this.treeColumn1;
            // 
            // _icon
            // 
            this._icon.DataPropertyName = "Icon";
            this._icon.LeftMargin = 1;
            this._icon.ParentColumn = this.treeColumn1;
            this._icon.ScaleMode = ImageScaleMode.Clip;
            // 
            // _name
            // 
            this._name.DataPropertyName = "Name";
            this._name.IncrementalSearchEnabled = true;
            this._name.LeftMargin = 3;
            this._name.ParentColumn = this.treeColumn1;
            // 
            // _size
            // 
            this._size.DataPropertyName = "Size";
            this._size.IncrementalSearchEnabled = true;
            this._size.LeftMargin = 3;
            this._size.ParentColumn = this.treeColumn2;
            // 
            // _version
            // 
            this._version.DataPropertyName = "Version";
            this._version.IncrementalSearchEnabled = true;
            this._version.LeftMargin = 3;
            this._version.ParentColumn = this.treeColumn4;
            // 
            // _date
            // 
            this._date.DataPropertyName = "Date";
            this._date.IncrementalSearchEnabled = true;
            this._date.LeftMargin = 3;
            this._date.ParentColumn = this.treeColumn3;
            // 
            // TreeControl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.m_treeViewAdv);
            this.DoubleBuffered = true;
            this.Font = new Font(Program.strFontName, 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "TreeControl";
            this.Size = new Size(221, 114);
            this.Paint += new PaintEventHandler(this.TreeControl_Paint);
            this.Resize += new EventHandler(this.TreeControl_Resize);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Shared state for every tree item; subclasses decide only how Name is produced.
    /// </summary>
    public abstract class BaseItem
    {
        private string _path = "";
        private Image _icon;
        private bool _IsFile;
        private string _size;
        private string _displayName = null;
        private string _version = "";
        private string _date;
        private BaseItem _parent;
        /// <summary>
        /// Defaults to 1 for every item unless a caller changes it.
        /// </summary>
        private int _nPortable = 1;
        private CheckState _isChecked;
        private ITreeModel _owner;

        public abstract string Name
        {
            get;
            set;
        }

        public string ItemPath
        {
            get { return _path; }
            set { _path = value; }
        }

        public Image Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        public bool IsFile
        {
            get { return _IsFile; }
            set { _IsFile = value; }
        }

        public int nPortable
        {
            get { return _nPortable; }
            set { _nPortable = value; }
        }

        public string Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public string Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public BaseItem Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public CheckState IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; }
        }

        public ITreeModel Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        /// <summary>
        /// Returns the full path, not the display name.
        /// </summary>
        public override string ToString()
        {
            return _path;
        }
    }

    public class RootItem : BaseItem
    {
        public RootItem(string name, ITreeModel owner)
        {
            ItemPath = name;
            Owner = owner;
        }

        /// <summary>
        /// The setter ignores the value, so a root's name is always its path as given.
        /// </summary>
        public override string Name
        {
            get
            {
                return ItemPath;
            }
            set
            {
            }
        }
    }
    public class FolderItem : BaseItem
    {
        public override string Name
        {
            get
            {
                if (DisplayName != null)
                {
                    return DisplayName;
                }

                // DisplayName wins when set. Otherwise trailing backslashes are trimmed and the
                // last segment is taken: "C:\Data\Photos\" gives "Photos", and "C:\" gives "C:". A
                // path with no backslash is returned whole.
                return ItemPath.TrimEnd(new char[] { '\\' }).Substring(ItemPath.TrimEnd(new char[] { '\\' }).LastIndexOf("\\") + 1);
            }
            set
            {
            }
        }

        public FolderItem(string name, BaseItem parent, ITreeModel owner)
        {
            ItemPath = name;
            Parent = parent;
            Owner = owner;
            IsFile = false;
        }
    }

    public class FileItem : BaseItem
    {
        public override string Name
        {
            get
            {
                if (DisplayName != null)
                {
                    return DisplayName;
                }

                // Unlike FolderItem, nothing is trimmed here, so "C:\Data\a.txt" gives "a.txt" but
                // a path ending in a backslash gives an empty name.
                return ItemPath.Substring(ItemPath.LastIndexOf("\\") + 1);
            }
            set
            {
            }
        }

        /// <summary>
        /// This constructor requires a FolderBrowserModel owner, whereas FolderItem accepts any
        /// ITreeModel.
        /// </summary>
        public FileItem(string name, BaseItem parent, FolderBrowserModel owner)
        {         
                ItemPath = name;
                Parent = parent;
                Owner = owner;
                IsFile = true;
        }
    }

    public class MyNode : Node
    {
        private bool _checked;

        public override string Text
        {
            get { return base.Text; }
            set
            {
                // Empty text is rejected with ArgumentNullException, the same as null.
                if (String.IsNullOrEmpty(value))
                    throw new ArgumentNullException();
                base.Text = value;
            }
        }

        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; }
        }

        public MyNode(string text)
            : base(text)
        {
        }
    }

    /// <summary>
    /// Inherits FolderItem's name logic and IsFile false, and adds a log file path and a seek
    /// position that nothing in this file reads.
    /// </summary>
    public class ExpanderItem : FolderItem
    {
        public string LogFile
        {
            get;
            set;
        }

        public long FileSeekPosition
        {
            get;
            set;
        }
        public ExpanderItem(string name, BaseItem parent, FolderBrowserModel owner) : base(name, parent, owner)
        {
        }
    }
}
