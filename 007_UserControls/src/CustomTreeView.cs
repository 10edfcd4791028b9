using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IDComponent.Utility;
using TreeViewControl.Tree;
using TreeViewControl.Tree.NodeControls;
using UserControls.Custom;

namespace UserControls
{
    /// <summary>
    /// The "This PC" tree of the local backup picker: drives, special folders, folders and files
    /// with check boxes, size and date. Checked items are kept in Items as backup set entries
    /// (folders end with a backslash); an item covers everything below it. A right click offers
    /// to exclude an item from backup.
    /// </summary>
    public class CustomTreeView : UserControl
    {
        /// <summary>
        /// Text of the root node; it stands in Items when the root itself is checked.
        /// </summary>
        private const string RootName = "This PC";

        private TreeViewAdv treeView;
        private TreeColumn colName;
        private TreeColumn colSize;
        private TreeColumn colDate;
        private NodeCheckBox nodeCheckBox;
        private NodeStateIcon nodeIcon;
        private NodeTextBox nodeName;
        private NodeTextBox nodeSize;
        private NodeTextBox nodeDate;
        private ContextMenuStrip mnuTree;
        private ToolStripMenuItem mnuExclude;
        private ExtendedList<string> items;
        private bool cancelExpandThreads;
        private Model model;

        /// <summary>
        /// The backup set, user and drives the next tree is built for.
        /// </summary>
        public static string BackupSetName { get; set; }

        public static string UserName { get; set; }

        public static Dictionary<string, DriveType> DrivesInfo { get; set; }

        /// <summary>
        /// Raised after a check box click added or removed entries of Items.
        /// </summary>
        public event EventHandler<EventArgs> ItemsAddedRemvdFrmTreeView;

        /// <summary>
        /// Raised when the user excludes a file or folder from backup.
        /// </summary>
        public event EventHandler<ExcludeItemEventArgs> AddOrRemoveExcludeItem;

        public CustomTreeView()
        {
            InitializeComponent();
            model = string.IsNullOrEmpty(BackupSetName) ? new Model(RootName) : new Model(RootName, Util.isMappedDriveToBeShown, BackupSetName, UserName);
            treeView.Model = model;
            SetChildStates(treeView.Root);
            if (treeView.Root.Children.Count > 0)
            {
                treeView.Root.Children[0].Expand();
            }
        }

        public ExtendedList<string> Items
        {
            get
            {
                return items;
            }
            set
            {
                if (items != null)
                {
                    items.ItemAdded -= Items_Changed;
                    items.ItemRemoved -= Items_Changed;
                    items.ItemRangeAdded -= Items_Changed;
                    items.ItemRangeRemoved -= Items_Changed;
                    items.ItemsCleared -= Items_Cleared;
                }
                items = value;
                if (items != null)
                {
                    items.ItemAdded += Items_Changed;
                    items.ItemRemoved += Items_Changed;
                    items.ItemRangeAdded += Items_Changed;
                    items.ItemRangeRemoved += Items_Changed;
                    items.ItemsCleared += Items_Cleared;
                }
                RefreshStates();
            }
        }

        /// <summary>
        /// Set to stop listing folders in the background.
        /// </summary>
        public bool CancelExpandThreads
        {
            get
            {
                return cancelExpandThreads;
            }
            set
            {
                cancelExpandThreads = value;
                if (model != null)
                {
                    model.CancelThreads = value;
                }
            }
        }

        /// <summary>
        /// Set while the backup service enumerates the backup set; no item can be excluded then.
        /// </summary>
        public bool IsEnumRunning { get; set; }

        /// <summary>
        /// The backup set entry of an item: folders and drives end with a backslash.
        /// </summary>
        private static string GetEntry(BaseItem item)
        {
            if (item is RootItem)
            {
                return RootName;
            }
            if (item is FileItem)
            {
                return item.ItemPath;
            }
            return item.ItemPath.EndsWith("\\") ? item.ItemPath : item.ItemPath + "\\";
        }

        /// <summary>
        /// True when entry lies below the folder entry, or the folder entry is the root.
        /// </summary>
        private static bool IsBelow(string entry, string folderEntry)
        {
            return entry != folderEntry && (folderEntry == RootName || entry.StartsWith(folderEntry, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Checked when the item or a folder above it is an entry, indeterminate when an entry
        /// lies below it.
        /// </summary>
        private CheckState GetState(BaseItem item)
        {
            if (items == null)
            {
                return CheckState.Unchecked;
            }
            string entry = GetEntry(item);
            if (items.Any(i => string.Equals(i, entry, StringComparison.OrdinalIgnoreCase) || IsBelow(entry, i)))
            {
                return CheckState.Checked;
            }
            if (!(item is FileItem) && items.Any(i => IsBelow(i, entry)))
            {
                return CheckState.Indeterminate;
            }
            return CheckState.Unchecked;
        }

        /// <summary>
        /// Gives the children read so far their icon, exclusion mark and check state.
        /// </summary>
        private void SetChildStates(TreeNodeAdv node)
        {
            foreach (TreeNodeAdv child in node.Children)
            {
                BaseItem item = child.Tag as BaseItem;
                if (item == null)
                {
                    continue;
                }
                if (item.Icon == null)
                {
                    item.Icon = GetIcon(item.ImageIndex);
                }
                child.IsExclude = item.IsExcluded;
                item.CheckState = GetState(item);
                SetChildStates(child);
            }
        }

        private static Image GetIcon(int imageIndex)
        {
            switch (imageIndex)
            {
                case 1:
                    return Properties.Resources.idewin_ico_drive;
                case 2:
                    return Properties.Resources.Folder;
                case 3:
                    return Properties.Resources.Leaf;
                case 4:
                    return Properties.Resources.idewin_ico_netdrive;
                case 5:
                    return Properties.Resources.idewin_ico_cddrive;
                default:
                    return null;
            }
        }

        private void RefreshStates()
        {
            if (treeView == null)
            {
                return;
            }
            if (IsHandleCreated && InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(RefreshStates));
                return;
            }
            SetChildStates(treeView.Root);
            treeView.Invalidate();
        }

        /// <summary>
        /// The list raises its events before it changes, so the states are set again once the
        /// change is done.
        /// </summary>
        private void Items_Changed(object sender, ListChangedEventArgs<string> e)
        {
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(RefreshStates));
            }
        }

        private void Items_Cleared(object sender, EventArgs e)
        {
            RefreshStates();
        }

        private void treeView_Expanded(object sender, TreeViewAdvEventArgs e)
        {
            SetChildStates(e.Node);
        }

        /// <summary>
        /// The check box flipped the item's state: a checked item becomes an entry in place of
        /// the entries below it; an unchecked item leaves the set, and a checked folder above it
        /// gives way to its other children.
        /// </summary>
        private void treeView_NodeCheck(object sender, TreeNodeAdvMouseEventArgs e)
        {
            BaseItem item = e.Node.Tag as BaseItem;
            if (item == null || items == null)
            {
                return;
            }
            string entry = GetEntry(item);
            items.RemoveRange(items.Where(i => string.Equals(i, entry, StringComparison.OrdinalIgnoreCase) || IsBelow(i, entry)).ToList());
            if (item.CheckState == CheckState.Checked)
            {
                items.Add(entry);
            }
            else
            {
                SplitCheckedParent(e.Node);
            }
            RefreshStates();
            if (ItemsAddedRemvdFrmTreeView != null)
            {
                ItemsAddedRemvdFrmTreeView(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Replaces the entry of the nearest checked folder above the node by entries for the
        /// node's siblings on the way down.
        /// </summary>
        private void SplitCheckedParent(TreeNodeAdv node)
        {
            for (TreeNodeAdv parent = node.Parent; parent != null && parent.Tag is BaseItem; parent = parent.Parent)
            {
                string parentEntry = GetEntry((BaseItem)parent.Tag);
                if (!items.Any(i => string.Equals(i, parentEntry, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }
                items.Remove(items.First(i => string.Equals(i, parentEntry, StringComparison.OrdinalIgnoreCase)));
                for (TreeNodeAdv current = node; current != parent; current = current.Parent)
                {
                    foreach (TreeNodeAdv sibling in current.Parent.Children)
                    {
                        if (sibling != current && sibling.Tag is BaseItem)
                        {
                            items.Add(GetEntry((BaseItem)sibling.Tag));
                        }
                    }
                }
                return;
            }
        }

        private void mnuTree_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            BaseItem item = treeView.SelectedNode == null ? null : treeView.SelectedNode.Tag as BaseItem;
            e.Cancel = item == null || !(item is FolderItem || item is FileItem) || item.IsExcluded;
            mnuExclude.Enabled = !IsEnumRunning;
        }

        private void mnuExclude_Click(object sender, EventArgs e)
        {
            BaseItem item = treeView.SelectedNode == null ? null : treeView.SelectedNode.Tag as BaseItem;
            if (item == null)
            {
                return;
            }
            if (AddOrRemoveExcludeItem != null)
            {
                AddOrRemoveExcludeItem(this, new ExcludeItemEventArgs(item is FileItem ? "File" : "Folder", item.ItemPath));
            }
            item.IsExcluded = true;
            treeView.SelectedNode.IsExclude = true;
            treeView.Invalidate();
        }

        private void InitializeComponent()
        {
            this.treeView = new TreeViewAdv();
            this.colName = new TreeColumn("Name", 330);
            this.colSize = new TreeColumn("Size", 90);
            this.colDate = new TreeColumn("Date Modified", 160);
            this.nodeCheckBox = new NodeCheckBox();
            this.nodeIcon = new NodeStateIcon();
            this.nodeName = new NodeTextBox();
            this.nodeSize = new NodeTextBox();
            this.nodeDate = new NodeTextBox();
            this.mnuTree = new ContextMenuStrip();
            this.mnuExclude = new ToolStripMenuItem();
            this.mnuTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.BackColor = SystemColors.Window;
            this.treeView.Columns.Add(this.colName);
            this.treeView.Columns.Add(this.colSize);
            this.treeView.Columns.Add(this.colDate);
            this.treeView.ContextMenuStrip = this.mnuTree;
            this.treeView.Dock = DockStyle.Fill;
            this.treeView.LoadOnDemand = true;
            this.treeView.Name = "treeView";
            this.treeView.NodeControls.Add(this.nodeCheckBox);
            this.treeView.NodeControls.Add(this.nodeIcon);
            this.treeView.NodeControls.Add(this.nodeName);
            this.treeView.NodeControls.Add(this.nodeSize);
            this.treeView.NodeControls.Add(this.nodeDate);
            this.treeView.RowHeight = 20;
            this.treeView.UseColumns = true;
            this.treeView.Expanded += new EventHandler<TreeViewAdvEventArgs>(this.treeView_Expanded);
            this.treeView.NodeCheck += new EventHandler<TreeNodeAdvMouseEventArgs>(this.treeView_NodeCheck);
            // 
            // node controls
            // 
            this.nodeCheckBox.DataPropertyName = "CheckState";
            this.nodeCheckBox.EditEnabled = true;
            this.nodeCheckBox.ParentColumn = this.colName;
            this.nodeIcon.DataPropertyName = "Icon";
            this.nodeIcon.LeftMargin = 1;
            this.nodeIcon.ParentColumn = this.colName;
            this.nodeName.DataPropertyName = "Name";
            this.nodeName.IncrementalSearchEnabled = true;
            this.nodeName.LeftMargin = 3;
            this.nodeName.ParentColumn = this.colName;
            this.nodeSize.DataPropertyName = "Size";
            this.nodeSize.LeftMargin = 3;
            this.nodeSize.ParentColumn = this.colSize;
            this.nodeDate.DataPropertyName = "Date";
            this.nodeDate.LeftMargin = 3;
            this.nodeDate.ParentColumn = this.colDate;
            // 
            // mnuTree
            // 
            this.mnuTree.Items.AddRange(new ToolStripItem[] { this.mnuExclude });
            this.mnuTree.Name = "mnuTree";
            this.mnuTree.Opening += new System.ComponentModel.CancelEventHandler(this.mnuTree_Opening);
            // 
            // mnuExclude
            // 
            this.mnuExclude.Image = Properties.Resources.ide_context_exclude.ToBitmap();
            this.mnuExclude.Name = "mnuExclude";
            this.mnuExclude.Text = "Exclude from backup";
            this.mnuExclude.Click += new EventHandler(this.mnuExclude_Click);
            // 
            // CustomTreeView
            // 
            this.Controls.Add(this.treeView);
            this.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "CustomTreeView";
            this.Size = new Size(600, 380);
            this.mnuTree.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
