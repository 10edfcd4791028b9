// Stand-in for the tree-view control library (TreeViewAdv): a node of the tree control, one per item the
// model hands out, its columns and the event data the control raises.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
#if TREEVIEWCONTROL
using TreeViewControl.Tree.NodeControls;

namespace TreeViewControl.Tree
#else
using TreeView.Controls.Tree.NodeControls;

namespace TreeView.Controls.Tree
#endif
{
    /// <summary>
    /// A node of the tree: Tag is the model's item, Children its child nodes as read so far.
    /// </summary>
    public class TreeNodeAdv
    {
        private readonly TreeViewAdv _tree;
        private readonly NodeCollection _children;
        private bool _isExpanded;

        internal TreeNodeAdv(TreeViewAdv tree, object tag)
        {
            _tree = tree;
            Tag = tag;
            _children = new NodeCollection(this);
        }

        public TreeViewAdv Tree
        {
            get { return _tree; }
        }

        public object Tag { get; private set; }

        public TreeNodeAdv Parent { get; internal set; }

        public Collection<TreeNodeAdv> Children
        {
            get { return _children; }
        }

        public bool IsLeaf { get; internal set; }

        /// <summary>
        /// Set once the node's children were read from the model.
        /// </summary>
        public bool IsExpandedOnce { get; internal set; }

        /// <summary>
        /// Marks an item that is left out of the backup; it is drawn greyed.
        /// </summary>
        public bool IsExclude { get; set; }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (value)
                {
                    Expand();
                }
                else
                {
                    Collapse();
                }
            }
        }

        /// <summary>
        /// True while the node has children, or may have some not read yet.
        /// </summary>
        public bool CanExpand
        {
            get { return Children.Count > 0 || (!IsExpandedOnce && !IsLeaf); }
        }

        public TreeNodeAdv NextNode
        {
            get
            {
                if (Parent == null)
                {
                    return null;
                }
                int index = Parent.Children.IndexOf(this);
                return index >= 0 && index + 1 < Parent.Children.Count ? Parent.Children[index + 1] : null;
            }
        }

        internal int Level
        {
            get { return Parent == null ? -1 : Parent.Level + 1; }
        }

        public void Expand()
        {
            if (!_isExpanded && !IsLeaf)
            {
                _tree.SetExpanded(this, true);
            }
        }

        public void Collapse()
        {
            if (_isExpanded)
            {
                _tree.SetExpanded(this, false);
            }
        }

        /// <summary>
        /// Collapses every node below this one; each is read from the model again when next
        /// expanded.
        /// </summary>
        public void CollapseAll()
        {
            foreach (TreeNodeAdv child in Children)
            {
                child.CollapseAll();
                child.Collapse();
                child.IsExpandedOnce = false;
            }
        }

        internal void SetExpandedState(bool value)
        {
            _isExpanded = value;
        }

        public override string ToString()
        {
            return Tag != null ? Tag.ToString() : string.Empty;
        }

        /// <summary>
        /// Child nodes; a node put here gets this node as its parent, and the tree is laid out anew.
        /// </summary>
        private class NodeCollection : Collection<TreeNodeAdv>
        {
            private readonly TreeNodeAdv _owner;

            public NodeCollection(TreeNodeAdv owner)
            {
                _owner = owner;
            }

            protected override void InsertItem(int index, TreeNodeAdv item)
            {
                item.Parent = _owner;
                base.InsertItem(index, item);
                _owner._tree.StructureUpdated();
            }

            protected override void SetItem(int index, TreeNodeAdv item)
            {
                item.Parent = _owner;
                base.SetItem(index, item);
                _owner._tree.StructureUpdated();
            }

            protected override void RemoveItem(int index)
            {
                base.RemoveItem(index);
                _owner._tree.StructureUpdated();
            }

            protected override void ClearItems()
            {
                base.ClearItems();
                _owner._tree.StructureUpdated();
            }
        }
    }

    /// <summary>
    /// A column of the tree: its header, width, text alignment and sort order.
    /// </summary>
    public class TreeColumn : Component
    {
        private string _header = string.Empty;
        private int _width = 50;

        public TreeColumn()
        {
        }

        public TreeColumn(string header, int width)
        {
            _header = header;
            _width = width;
        }

        internal TreeViewAdv Owner { get; set; }

        public string Name { get; set; }

        public string Header
        {
            get { return _header; }
            set { _header = value; Changed(); }
        }

        public int Width
        {
            get { return _width; }
            set { _width = Math.Max(0, value); Changed(); }
        }

        public string TooltipText { get; set; }

        public HorizontalAlignment TextAlign { get; set; }

        public bool Sortable { get; set; }

        public SortOrder SortOrder { get; set; }

        private void Changed()
        {
            if (Owner != null)
            {
                Owner.FullUpdate();
            }
        }
    }

    /// <summary>
    /// The node and node control found at a point of the tree, and the bounds of that control.
    /// </summary>
    public struct NodeControlInfo
    {
        public NodeControlInfo(NodeControl control, Rectangle bounds, TreeNodeAdv node)
        {
            Control = control;
            Bounds = bounds;
            Node = node;
        }

        public NodeControl Control { get; private set; }

        public Rectangle Bounds { get; private set; }

        public TreeNodeAdv Node { get; private set; }
    }

    public class TreeViewAdvEventArgs : EventArgs
    {
        public TreeViewAdvEventArgs(TreeNodeAdv node)
        {
            Node = node;
        }

        public TreeNodeAdv Node { get; private set; }
    }

    /// <summary>
    /// A mouse click on a node; a handler sets Handled to keep the tree from acting on it.
    /// </summary>
    public class TreeNodeAdvMouseEventArgs : MouseEventArgs
    {
        public TreeNodeAdvMouseEventArgs(MouseEventArgs args, TreeNodeAdv node, NodeControl control)
            : base(args.Button, args.Clicks, args.X, args.Y, args.Delta)
        {
            Node = node;
            Control = control;
        }

        public TreeNodeAdv Node { get; private set; }

        public NodeControl Control { get; private set; }

        public bool Handled { get; set; }
    }

    public class TreeColumnEventArgs : EventArgs
    {
        public TreeColumnEventArgs(TreeColumn column)
        {
            Column = column;
        }

        public TreeColumn Column { get; private set; }
    }

    /// <summary>
    /// Gives the tool tip text of a node control of a node.
    /// </summary>
    public interface IToolTipProvider
    {
        string GetToolTip(TreeNodeAdv node, NodeControl nodeControl);
    }
}
