// Stand-in for the tree-view control library (TreeViewAdv): a WinForms control that shows the items of an
// ITreeModel as a tree with column headers, plus/minus glyphs, check boxes, icons and text, read from the
// model as nodes are expanded.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
#if TREEVIEWCONTROL
using TreeViewControl.Tree.NodeControls;

namespace TreeViewControl.Tree
#else
using TreeView.Controls.Tree.NodeControls;

namespace TreeView.Controls.Tree
#endif
{
    public class TreeViewAdv : Control
    {
        private const int HeaderHeight = 20;

        private readonly TreeNodeAdv _root;
        private readonly ColumnCollection _columns;
        private readonly NodeControlCollection _nodeControls;
        private readonly NodePlusMinus _plusMinus = new NodePlusMinus();
        private readonly VScrollBar _vScrollBar = new VScrollBar();
        private readonly List<TreeNodeAdv> _rows = new List<TreeNodeAdv>();
        private readonly ToolTip _toolTip = new ToolTip();
        private ITreeModel _model;
        private TreeNodeAdv _selectedNode;
        private bool _rowsDirty = true;
        private int _rowHeight = 16;
        private bool _useColumns;
        private BorderStyle _borderStyle = BorderStyle.Fixed3D;
        private Point _mouseDownLocation;
        private bool _dragStarted;
        private string _searchText = string.Empty;
        private DateTime _lastSearchKey;
        private string _lastToolTip;

        /// <summary>
        /// The node control and node under the mouse at the last mouse move or press.
        /// </summary>
        public NodeControl _hotControl;
        public TreeNodeAdv _hotNode;

        public TreeViewAdv()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            _root = new TreeNodeAdv(this, null);
            _root.SetExpandedState(true);
            _root.IsExpandedOnce = true;
            _columns = new ColumnCollection(this);
            _nodeControls = new NodeControlCollection(this);
            BackColor = SystemColors.Window;
            Indent = 19;
            LineColor = SystemColors.ControlDark;
            _vScrollBar.Dock = DockStyle.Right;
            _vScrollBar.Visible = false;
            _vScrollBar.ValueChanged += delegate { Invalidate(); };
            Controls.Add(_vScrollBar);
        }

        #region Properties

        public ITreeModel Model
        {
            get { return _model; }
            set
            {
                if (_model == value)
                {
                    return;
                }
                if (_model != null)
                {
                    _model.NodesChanged -= Model_NodesChanged;
                    _model.NodesInserted -= Model_NodesInserted;
                    _model.NodesRemoved -= Model_NodesRemoved;
                    _model.StructureChanged -= Model_StructureChanged;
                }
                _model = value;
                if (_model != null)
                {
                    _model.NodesChanged += Model_NodesChanged;
                    _model.NodesInserted += Model_NodesInserted;
                    _model.NodesRemoved += Model_NodesRemoved;
                    _model.StructureChanged += Model_StructureChanged;
                }
                _selectedNode = null;
                ReadChilds(_root, true);
            }
        }

        /// <summary>
        /// The hidden node above the top items of the model.
        /// </summary>
        public TreeNodeAdv Root
        {
            get { return _root; }
        }

        public TreeNodeAdv SelectedNode
        {
            get { return _selectedNode; }
            set
            {
                _selectedNode = value;
                if (value != null)
                {
                    EnsureVisible(value);
                }
                Invalidate();
            }
        }

        public Collection<TreeColumn> Columns
        {
            get { return _columns; }
        }

        public Collection<NodeControl> NodeControls
        {
            get { return _nodeControls; }
        }

        /// <summary>
        /// The column the tree was last sorted on by a click on its header.
        /// </summary>
        public TreeColumn SortedColumn { get; set; }

        public bool UseColumns
        {
            get { return _useColumns; }
            set { _useColumns = value; FullUpdate(); }
        }

        /// <summary>
        /// When false, the children of every node are read as soon as the node is.
        /// </summary>
        public bool LoadOnDemand { get; set; }

        public int RowHeight
        {
            get { return _rowHeight; }
            set { _rowHeight = Math.Max(1, value); FullUpdate(); }
        }

        public int Indent { get; set; }

        public Color LineColor { get; set; }

        public bool ShowLines { get; set; }

        public bool ShowNodeToolTips { get; set; }

        public IToolTipProvider DefaultToolTipProvider { get; set; }

        public Color DragDropMarkColor { get; set; }

        public BorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; Invalidate(); }
        }

        public Image CheckImage { get; set; }

        public Image UnCheckImage { get; set; }

        public Image TriCheckImage { get; set; }

        public Bitmap PlusImage { get; set; }

        public Bitmap MinusImage { get; set; }

        /// <summary>
        /// The device and the disk root whose backup the tree shows.
        /// </summary>
        public string DeviceID { get; set; }

        public string DiskID { get; set; }

        /// <summary>
        /// Set on a tree that shows the items of a session.
        /// </summary>
        public bool IsSeesionTree { get; set; }

        /// <summary>
        /// The number of rows the tree shows now.
        /// </summary>
        public int ItemCount
        {
            get
            {
                EnsureRows();
                return _rows.Count;
            }
        }

        #endregion

        #region Events

        public event EventHandler<TreeViewAdvEventArgs> Expanded;

        public event EventHandler<TreeNodeAdvMouseEventArgs> NodeMouseClick;

        /// <summary>
        /// A check box of a node was clicked and flipped.
        /// </summary>
        public event EventHandler<TreeNodeAdvMouseEventArgs> NodeCheck;

        public event EventHandler<TreeColumnEventArgs> ColumnClicked;

        public event ItemDragEventHandler ItemDrag;

        #endregion

        #region Public methods

        /// <summary>
        /// Reads the children of the node from the model again; expanded children stay expanded
        /// when their item is still there.
        /// </summary>
        public void ReadChilds(TreeNodeAdv parentNode, bool performFullUpdate)
        {
            if (parentNode == null)
            {
                return;
            }
            Dictionary<object, TreeNodeAdv> oldNodes = new Dictionary<object, TreeNodeAdv>();
            foreach (TreeNodeAdv child in parentNode.Children)
            {
                if (child.Tag != null && !oldNodes.ContainsKey(child.Tag))
                {
                    oldNodes[child.Tag] = child;
                }
            }
            // The node counts as read before the model is asked, so that the children a model
            // inserts while it lists (NodesInserted) are kept.
            parentNode.Children.Clear();
            parentNode.IsExpandedOnce = true;
            if (_model != null)
            {
                TreePath path = GetPath(parentNode);
                foreach (object item in _model.GetChildren(path) ?? new object[0])
                {
                    TreeNodeAdv node;
                    if (parentNode.Children.Any(child => Equals(child.Tag, item)))
                    {
                        continue;
                    }
                    if (item == null || !oldNodes.TryGetValue(item, out node))
                    {
                        node = new TreeNodeAdv(this, item);
                    }
                    node.IsLeaf = _model.IsLeaf(new TreePath(path, item));
                    parentNode.Children.Add(node);
                }
            }
            if (!LoadOnDemand)
            {
                foreach (TreeNodeAdv node in parentNode.Children.ToList())
                {
                    if (!node.IsLeaf && !node.IsExpandedOnce)
                    {
                        ReadChilds(node, false);
                    }
                }
            }
            if (_selectedNode != null && !IsInTree(_selectedNode))
            {
                _selectedNode = null;
            }
            if (performFullUpdate)
            {
                FullUpdate();
            }
        }

        /// <summary>
        /// Lays out and draws every row again.
        /// </summary>
        public void FullUpdate()
        {
            StructureUpdated();
        }

        public void ClearSelection()
        {
            _selectedNode = null;
            Invalidate();
        }

        public NodeControlInfo GetNodeControlInfoAt(Point point)
        {
            int row = GetRowAt(point);
            if (row < 0)
            {
                return new NodeControlInfo(null, Rectangle.Empty, null);
            }
            TreeNodeAdv node = _rows[row];
            using (Graphics g = CreateGraphics())
            {
                foreach (KeyValuePair<NodeControl, Rectangle> part in GetRowLayout(row, g))
                {
                    if (part.Value.Contains(point))
                    {
                        return new NodeControlInfo(part.Key, part.Value, node);
                    }
                }
            }
            return new NodeControlInfo(null, Rectangle.Empty, node);
        }

        #endregion

        #region Expanding and the model

        internal void SetExpanded(TreeNodeAdv node, bool expand)
        {
            if (expand)
            {
                if (!node.IsExpandedOnce)
                {
                    ReadChilds(node, false);
                }
                node.SetExpandedState(true);
                StructureUpdated();
                Expanded?.Invoke(this, new TreeViewAdvEventArgs(node));
            }
            else
            {
                node.SetExpandedState(false);
                if (_selectedNode != null && IsBelow(_selectedNode, node))
                {
                    _selectedNode = node;
                }
                StructureUpdated();
            }
        }

        internal void StructureUpdated()
        {
            _rowsDirty = true;
            if (IsHandleCreated)
            {
                Invalidate();
            }
        }

        private TreePath GetPath(TreeNodeAdv node)
        {
            Stack<object> items = new Stack<object>();
            for (TreeNodeAdv current = node; current != null && current != _root; current = current.Parent)
            {
                items.Push(current.Tag);
            }
            return new TreePath(items.ToArray());
        }

        private TreeNodeAdv FindNode(TreePath path)
        {
            TreeNodeAdv node = _root;
            foreach (object item in path.FullPath)
            {
                TreeNodeAdv next = null;
                foreach (TreeNodeAdv child in node.Children)
                {
                    if (Equals(child.Tag, item))
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                node = next;
            }
            return node;
        }

        private void Model_NodesChanged(object sender, TreeModelEventArgs e)
        {
            RunOnUi(Invalidate);
        }

        private void Model_NodesInserted(object sender, TreeModelEventArgs e)
        {
            RunOnUi(delegate
            {
                TreeNodeAdv parent = FindNode(e.Path);
                if (parent == null || !parent.IsExpandedOnce)
                {
                    return;
                }
                foreach (object item in e.Children)
                {
                    bool present = false;
                    foreach (TreeNodeAdv child in parent.Children)
                    {
                        present |= Equals(child.Tag, item);
                    }
                    if (!present)
                    {
                        TreeNodeAdv node = new TreeNodeAdv(this, item);
                        node.IsLeaf = _model.IsLeaf(new TreePath(e.Path, item));
                        parent.Children.Add(node);
                    }
                }
            });
        }

        private void Model_NodesRemoved(object sender, TreeModelEventArgs e)
        {
            RunOnUi(delegate
            {
                TreeNodeAdv parent = FindNode(e.Path);
                if (parent == null)
                {
                    return;
                }
                foreach (object item in e.Children)
                {
                    for (int i = parent.Children.Count - 1; i >= 0; i--)
                    {
                        if (Equals(parent.Children[i].Tag, item))
                        {
                            parent.Children.RemoveAt(i);
                        }
                    }
                }
                if (_selectedNode != null && !IsInTree(_selectedNode))
                {
                    _selectedNode = null;
                }
            });
        }

        private void Model_StructureChanged(object sender, TreePathEventArgs e)
        {
            RunOnUi(delegate
            {
                TreeNodeAdv node = FindNode(e.Path);
                if (node != null)
                {
                    ReadChilds(node, true);
                }
            });
        }

        private void RunOnUi(MethodInvoker action)
        {
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        private bool IsInTree(TreeNodeAdv node)
        {
            while (node.Parent != null)
            {
                node = node.Parent;
            }
            return node == _root;
        }

        private static bool IsBelow(TreeNodeAdv node, TreeNodeAdv ancestor)
        {
            for (TreeNodeAdv current = node.Parent; current != null; current = current.Parent)
            {
                if (current == ancestor)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Layout

        private int TopOfRows
        {
            get { return (UseColumns ? HeaderHeight : 0) + BorderWidth; }
        }

        private int BorderWidth
        {
            get { return _borderStyle == BorderStyle.None ? 0 : 1; }
        }

        private int VisibleRowCount
        {
            get { return Math.Max(1, (ClientSize.Height - TopOfRows - BorderWidth) / _rowHeight); }
        }

        private void EnsureRows()
        {
            if (!_rowsDirty)
            {
                return;
            }
            _rows.Clear();
            AddRows(_root);
            _rowsDirty = false;
            int maximum = Math.Max(0, _rows.Count - 1);
            _vScrollBar.Maximum = maximum;
            _vScrollBar.LargeChange = VisibleRowCount;
            _vScrollBar.Visible = _rows.Count > VisibleRowCount;
            if (_vScrollBar.Value > Math.Max(0, _rows.Count - VisibleRowCount))
            {
                _vScrollBar.Value = Math.Max(0, _rows.Count - VisibleRowCount);
            }
        }

        private void AddRows(TreeNodeAdv node)
        {
            foreach (TreeNodeAdv child in node.Children)
            {
                _rows.Add(child);
                if (child.IsExpanded)
                {
                    AddRows(child);
                }
            }
        }

        private void EnsureVisible(TreeNodeAdv node)
        {
            for (TreeNodeAdv parent = node.Parent; parent != null && parent != _root; parent = parent.Parent)
            {
                if (!parent.IsExpanded)
                {
                    parent.Expand();
                }
            }
            EnsureRows();
            int row = _rows.IndexOf(node);
            if (row < 0)
            {
                return;
            }
            if (row < _vScrollBar.Value)
            {
                _vScrollBar.Value = row;
            }
            else if (row >= _vScrollBar.Value + VisibleRowCount)
            {
                _vScrollBar.Value = Math.Min(_vScrollBar.Maximum, row - VisibleRowCount + 1);
            }
        }

        private Rectangle GetRowBounds(int row)
        {
            int width = ClientSize.Width - (_vScrollBar.Visible ? _vScrollBar.Width : 0) - 2 * BorderWidth;
            return new Rectangle(BorderWidth, TopOfRows + (row - _vScrollBar.Value) * _rowHeight, width, _rowHeight);
        }

        private int GetRowAt(Point point)
        {
            EnsureRows();
            if (point.Y < TopOfRows)
            {
                return -1;
            }
            int row = (point.Y - TopOfRows) / _rowHeight + _vScrollBar.Value;
            return row >= 0 && row < _rows.Count ? row : -1;
        }

        private TreeColumn GetColumnAt(Point point)
        {
            int x = BorderWidth;
            foreach (TreeColumn column in _columns)
            {
                if (point.X >= x && point.X < x + column.Width)
                {
                    return column;
                }
                x += column.Width;
            }
            return null;
        }

        /// <summary>
        /// The parts of a row, from the left: the plus/minus glyph, then each node control in its
        /// column, or one after another without columns.
        /// </summary>
        private List<KeyValuePair<NodeControl, Rectangle>> GetRowLayout(int row, Graphics g)
        {
            List<KeyValuePair<NodeControl, Rectangle>> parts = new List<KeyValuePair<NodeControl, Rectangle>>();
            TreeNodeAdv node = _rows[row];
            Rectangle rowBounds = GetRowBounds(row);
            int indentX = rowBounds.X + node.Level * Indent;
            int glyphWidth = _plusMinus.MeasureWidth(node, this, g);
            parts.Add(new KeyValuePair<NodeControl, Rectangle>(_plusMinus, new Rectangle(indentX, rowBounds.Y, glyphWidth, rowBounds.Height)));
            if (!UseColumns || _columns.Count == 0)
            {
                int x = indentX + glyphWidth;
                foreach (NodeControl control in _nodeControls)
                {
                    int width = control.MeasureWidth(node, this, g);
                    parts.Add(new KeyValuePair<NodeControl, Rectangle>(control, new Rectangle(x + control.LeftMargin, rowBounds.Y, width - control.LeftMargin, rowBounds.Height)));
                    x += width;
                }
                return parts;
            }
            int columnX = rowBounds.X;
            for (int i = 0; i < _columns.Count; i++)
            {
                TreeColumn column = _columns[i];
                int x = i == 0 ? indentX + glyphWidth : columnX;
                int right = columnX + column.Width;
                foreach (NodeControl control in _nodeControls)
                {
                    if (control.ParentColumn != column && !(i == 0 && !_columns.Contains(control.ParentColumn)))
                    {
                        continue;
                    }
                    int width = control is NodeTextBox ? right - x : Math.Min(control.MeasureWidth(node, this, g), right - x);
                    if (width > control.LeftMargin)
                    {
                        parts.Add(new KeyValuePair<NodeControl, Rectangle>(control, new Rectangle(x + control.LeftMargin, rowBounds.Y, width - control.LeftMargin, rowBounds.Height)));
                    }
                    x += Math.Max(0, width);
                }
                columnX = right;
            }
            return parts;
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            EnsureRows();
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            int last = Math.Min(_rows.Count, _vScrollBar.Value + VisibleRowCount + 1);
            Region clip = g.Clip;
            g.SetClip(new Rectangle(BorderWidth, TopOfRows, ClientSize.Width - 2 * BorderWidth, ClientSize.Height - TopOfRows - BorderWidth));
            for (int row = _vScrollBar.Value; row < last; row++)
            {
                TreeNodeAdv node = _rows[row];
                Rectangle rowBounds = GetRowBounds(row);
                if (node == _selectedNode)
                {
                    g.FillRectangle(Focused ? SystemBrushes.Highlight : SystemBrushes.Control, rowBounds);
                }
                if (ShowLines && node.Level > 0)
                {
                    using (Pen pen = new Pen(LineColor))
                    {
                        int lineX = rowBounds.X + (node.Level - 1) * Indent + Indent / 2;
                        g.DrawLine(pen, lineX, rowBounds.Y, lineX, rowBounds.Y + rowBounds.Height / 2);
                        g.DrawLine(pen, lineX, rowBounds.Y + rowBounds.Height / 2, lineX + Indent / 2, rowBounds.Y + rowBounds.Height / 2);
                    }
                }
                foreach (KeyValuePair<NodeControl, Rectangle> part in GetRowLayout(row, g))
                {
                    part.Key.Draw(node, this, g, part.Value);
                }
            }
            g.Clip = clip;
            if (UseColumns)
            {
                DrawHeaders(g);
            }
            if (_borderStyle != BorderStyle.None)
            {
                ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            }
            base.OnPaint(e);
        }

        private void DrawHeaders(Graphics g)
        {
            int x = BorderWidth;
            Rectangle headerBounds = new Rectangle(x, BorderWidth, ClientSize.Width - 2 * BorderWidth, HeaderHeight);
            g.FillRectangle(SystemBrushes.Control, headerBounds);
            foreach (TreeColumn column in _columns)
            {
                Rectangle bounds = new Rectangle(x, BorderWidth, column.Width, HeaderHeight);
                ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.Etched, Border3DSide.Right | Border3DSide.Bottom);
                Rectangle textBounds = new Rectangle(bounds.X + 4, bounds.Y, bounds.Width - 16, bounds.Height);
                TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
                TextRenderer.DrawText(g, column.Header, Font, textBounds, SystemColors.ControlText, flags);
                if (column == SortedColumn && column.SortOrder != SortOrder.None && bounds.Width > 16)
                {
                    int arrowX = bounds.Right - 12;
                    int arrowY = bounds.Y + HeaderHeight / 2;
                    Point[] arrow = column.SortOrder == SortOrder.Ascending
                        ? new[] { new Point(arrowX, arrowY + 2), new Point(arrowX + 8, arrowY + 2), new Point(arrowX + 4, arrowY - 2) }
                        : new[] { new Point(arrowX, arrowY - 2), new Point(arrowX + 8, arrowY - 2), new Point(arrowX + 4, arrowY + 2) };
                    g.FillPolygon(SystemBrushes.ControlDark, arrow);
                }
                x += column.Width;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            _rowsDirty = true;
            base.OnResize(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            Invalidate();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            Invalidate();
            base.OnLostFocus(e);
        }

        #endregion

        #region Mouse and keys

        /// <summary>
        /// Finds the node and part under the mouse, lets NodeMouseClick handlers claim the click,
        /// then selects the node and flips its check box or its expansion, before the MouseDown
        /// handlers run.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            _mouseDownLocation = e.Location;
            _dragStarted = false;
            if (UseColumns && e.Y < TopOfRows)
            {
                TreeColumn column = GetColumnAt(e.Location);
                if (column != null && e.Button == MouseButtons.Left)
                {
                    if (column.Sortable)
                    {
                        if (SortedColumn == column)
                        {
                            column.SortOrder = column.SortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
                        }
                        else if (column.SortOrder == SortOrder.None)
                        {
                            column.SortOrder = SortOrder.Ascending;
                        }
                        SortedColumn = column;
                    }
                    ColumnClicked?.Invoke(this, new TreeColumnEventArgs(column));
                    Invalidate();
                }
                base.OnMouseDown(e);
                return;
            }
            NodeControlInfo info = GetNodeControlInfoAt(e.Location);
            _hotNode = info.Node;
            _hotControl = info.Control;
            if (info.Node != null)
            {
                TreeNodeAdvMouseEventArgs args = new TreeNodeAdvMouseEventArgs(e, info.Node, info.Control);
                NodeMouseClick?.Invoke(this, args);
                if (!args.Handled)
                {
                    _selectedNode = info.Node;
                    if (e.Button == MouseButtons.Left && info.Control != null)
                    {
                        bool changed = info.Control.Click(info.Node, this);
                        if (changed && info.Control is NodeCheckBox)
                        {
                            NodeCheck?.Invoke(this, args);
                        }
                    }
                    Invalidate();
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            NodeControlInfo info = GetNodeControlInfoAt(e.Location);
            if (info.Node != null && e.Button == MouseButtons.Left && !(info.Control is NodePlusMinus) && !(info.Control is NodeCheckBox))
            {
                info.Node.IsExpanded = !info.Node.IsExpanded;
            }
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            NodeControlInfo info = GetNodeControlInfoAt(e.Location);
            _hotNode = info.Node;
            _hotControl = info.Control;
            if (e.Button == MouseButtons.Left && !_dragStarted && _selectedNode != null && ItemDrag != null)
            {
                Size drag = SystemInformation.DragSize;
                if (Math.Abs(e.X - _mouseDownLocation.X) > drag.Width || Math.Abs(e.Y - _mouseDownLocation.Y) > drag.Height)
                {
                    _dragStarted = true;
                    ItemDrag(this, new ItemDragEventArgs(e.Button, new TreeNodeAdv[] { _selectedNode }));
                }
            }
            UpdateToolTip(info);
            base.OnMouseMove(e);
        }

        private void UpdateToolTip(NodeControlInfo info)
        {
            string text = null;
            if (ShowNodeToolTips && DefaultToolTipProvider != null && info.Node != null && info.Control != null)
            {
                text = DefaultToolTipProvider.GetToolTip(info.Node, info.Control);
            }
            if (text != _lastToolTip)
            {
                _lastToolTip = text;
                _toolTip.SetToolTip(this, text);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            EnsureRows();
            int value = _vScrollBar.Value - Math.Sign(e.Delta) * SystemInformation.MouseWheelScrollLines;
            _vScrollBar.Value = Math.Max(0, Math.Min(Math.Max(0, _rows.Count - VisibleRowCount), value));
            base.OnMouseWheel(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            EnsureRows();
            int row = _selectedNode == null ? -1 : _rows.IndexOf(_selectedNode);
            switch (e.KeyCode)
            {
                case Keys.Up:
                    if (row > 0)
                    {
                        SelectedNode = _rows[row - 1];
                    }
                    break;
                case Keys.Down:
                    if (row + 1 < _rows.Count)
                    {
                        SelectedNode = _rows[row + 1];
                    }
                    break;
                case Keys.Left:
                    if (_selectedNode != null && _selectedNode.IsExpanded)
                    {
                        _selectedNode.Collapse();
                    }
                    else if (_selectedNode != null && _selectedNode.Parent != null && _selectedNode.Parent != _root)
                    {
                        SelectedNode = _selectedNode.Parent;
                    }
                    break;
                case Keys.Right:
                    if (_selectedNode != null)
                    {
                        _selectedNode.Expand();
                    }
                    break;
                case Keys.Space:
                    if (_selectedNode != null)
                    {
                        foreach (NodeControl control in _nodeControls)
                        {
                            if (control is NodeCheckBox && control.Click(_selectedNode, this))
                            {
                                NodeCheck?.Invoke(this, new TreeNodeAdvMouseEventArgs(new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0), _selectedNode, control));
                            }
                        }
                        Invalidate();
                    }
                    break;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar))
            {
                SearchText(e.KeyChar);
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Incremental search: letters typed within a second of each other make one prefix.
        /// </summary>
        private void SearchText(char keyChar)
        {
            List<NodeTextBox> textBoxes = new List<NodeTextBox>();
            foreach (NodeControl control in _nodeControls)
            {
                NodeTextBox textBox = control as NodeTextBox;
                if (textBox != null && textBox.IncrementalSearchEnabled)
                {
                    textBoxes.Add(textBox);
                }
            }
            if (textBoxes.Count == 0)
            {
                return;
            }
            _searchText = (DateTime.Now - _lastSearchKey).TotalSeconds > 1 ? keyChar.ToString() : _searchText + keyChar;
            _lastSearchKey = DateTime.Now;
            EnsureRows();
            int start = _selectedNode == null ? 0 : Math.Max(0, _rows.IndexOf(_selectedNode));
            for (int i = 0; i < _rows.Count; i++)
            {
                TreeNodeAdv node = _rows[(start + i) % _rows.Count];
                foreach (NodeTextBox textBox in textBoxes)
                {
                    if (textBox.GetText(node).StartsWith(_searchText, StringComparison.CurrentCultureIgnoreCase))
                    {
                        SelectedNode = node;
                        return;
                    }
                }
            }
        }

        #endregion

        #region Collections

        private class ColumnCollection : Collection<TreeColumn>
        {
            private readonly TreeViewAdv _tree;

            public ColumnCollection(TreeViewAdv tree)
            {
                _tree = tree;
            }

            protected override void InsertItem(int index, TreeColumn item)
            {
                item.Owner = _tree;
                base.InsertItem(index, item);
                _tree.FullUpdate();
            }

            protected override void RemoveItem(int index)
            {
                this[index].Owner = null;
                base.RemoveItem(index);
                _tree.FullUpdate();
            }

            protected override void SetItem(int index, TreeColumn item)
            {
                item.Owner = _tree;
                base.SetItem(index, item);
                _tree.FullUpdate();
            }

            protected override void ClearItems()
            {
                base.ClearItems();
                _tree.FullUpdate();
            }
        }

        private class NodeControlCollection : Collection<NodeControl>
        {
            private readonly TreeViewAdv _tree;

            public NodeControlCollection(TreeViewAdv tree)
            {
                _tree = tree;
            }

            protected override void InsertItem(int index, NodeControl item)
            {
                base.InsertItem(index, item);
                _tree.FullUpdate();
            }

            protected override void RemoveItem(int index)
            {
                base.RemoveItem(index);
                _tree.FullUpdate();
            }
        }

        #endregion
    }
}
