// Stand-in for the tree-view control library (TreeViewAdv): the model side, a tree model interface the
// control reads its nodes from, the path of a node in the model and the events a model raises.
using System;
using System.Collections;
using System.Collections.ObjectModel;

#if TREEVIEWCONTROL
namespace TreeViewControl.Tree
#else
namespace TreeView.Controls.Tree
#endif
{
    /// <summary>
    /// A tree of items: the control asks for the children of a path and whether a path is a leaf,
    /// and follows the model's change events.
    /// </summary>
    public interface ITreeModel
    {
        IEnumerable GetChildren(TreePath treePath);

        bool IsLeaf(TreePath treePath);

        event EventHandler<TreeModelEventArgs> NodesChanged;

        event EventHandler<TreeModelEventArgs> NodesInserted;

        event EventHandler<TreeModelEventArgs> NodesRemoved;

        event EventHandler<TreePathEventArgs> StructureChanged;
    }

    /// <summary>
    /// Marks an item that a model hands to the tree.
    /// </summary>
    public interface IItem
    {
    }

    /// <summary>
    /// The items from the top of the model down to one item; the empty path stands for the root.
    /// </summary>
    public class TreePath
    {
        public static readonly TreePath Empty = new TreePath();

        private readonly object[] _path;

        public TreePath()
        {
            _path = new object[0];
        }

        public TreePath(object[] path)
        {
            _path = path ?? new object[0];
        }

        public TreePath(TreePath parent, object node)
        {
            _path = new object[parent._path.Length + 1];
            Array.Copy(parent._path, _path, parent._path.Length);
            _path[_path.Length - 1] = node;
        }

        public object[] FullPath
        {
            get { return _path; }
        }

        public object LastNode
        {
            get { return _path.Length > 0 ? _path[_path.Length - 1] : null; }
        }

        public bool IsEmpty()
        {
            return _path.Length == 0;
        }
    }

    public class TreePathEventArgs : EventArgs
    {
        private readonly TreePath _path;

        /// <summary>
        /// Without a path the whole tree has changed.
        /// </summary>
        public TreePathEventArgs()
        {
            _path = TreePath.Empty;
        }

        public TreePathEventArgs(TreePath path)
        {
            _path = path ?? TreePath.Empty;
        }

        public TreePath Path
        {
            get { return _path; }
        }
    }

    /// <summary>
    /// Names the parent path and the child items that were changed, inserted or removed.
    /// </summary>
    public class TreeModelEventArgs : TreePathEventArgs
    {
        private readonly object[] _children;

        public TreeModelEventArgs(TreePath parent, object[] children)
            : base(parent)
        {
            _children = children ?? new object[0];
        }

        public object[] Children
        {
            get { return _children; }
        }
    }

    /// <summary>
    /// Wraps another model and hands on its children and its change events.
    /// </summary>
    public class SortedTreeModel : ITreeModel
    {
        private readonly ITreeModel _innerModel;

        public SortedTreeModel(ITreeModel innerModel)
        {
            _innerModel = innerModel;
            _innerModel.NodesChanged += (s, e) => NodesChanged?.Invoke(this, e);
            _innerModel.NodesInserted += (s, e) => NodesInserted?.Invoke(this, e);
            _innerModel.NodesRemoved += (s, e) => NodesRemoved?.Invoke(this, e);
            _innerModel.StructureChanged += (s, e) => StructureChanged?.Invoke(this, e);
        }

        public IEnumerable GetChildren(TreePath treePath)
        {
            return _innerModel.GetChildren(treePath);
        }

        public bool IsLeaf(TreePath treePath)
        {
            return _innerModel.IsLeaf(treePath);
        }

        public event EventHandler<TreeModelEventArgs> NodesChanged;

        public event EventHandler<TreeModelEventArgs> NodesInserted;

        public event EventHandler<TreeModelEventArgs> NodesRemoved;

        public event EventHandler<TreePathEventArgs> StructureChanged;
    }

    /// <summary>
    /// A plain node with a text and child nodes, for building a tree by hand.
    /// </summary>
    public class Node
    {
        private readonly Collection<Node> _nodes = new Collection<Node>();

        public Node(string text)
        {
            Text = text;
        }

        public virtual string Text { get; set; }

        public Collection<Node> Nodes
        {
            get { return _nodes; }
        }
    }
}
