// Stand-in for the tree-view control library (TreeViewAdv): the node controls that draw one part of a row
// (check box, icon, text) from a property of the node's item, and the columns they stand in.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
#if TREEVIEWCONTROL
using TreeViewControl.Tree;

namespace TreeViewControl.Tree.NodeControls
#else
using TreeView.Controls.Tree;

namespace TreeView.Controls.Tree.NodeControls
#endif
{
    /// <summary>
    /// How an icon larger than its cell is drawn: Clip draws it at its own size, cut at the cell.
    /// </summary>
    public enum ImageScaleMode
    {
        Clip
    }

    /// <summary>
    /// One part of a row, drawn in its ParentColumn (or one after another without columns).
    /// </summary>
    public abstract class NodeControl : Component
    {
        public TreeColumn ParentColumn { get; set; }

        public int LeftMargin { get; set; }

        internal abstract int MeasureWidth(TreeNodeAdv node, TreeViewAdv tree, Graphics g);

        internal abstract void Draw(TreeNodeAdv node, TreeViewAdv tree, Graphics g, Rectangle bounds);

        /// <summary>
        /// A click on this part of a row; returns true when it changed the node.
        /// </summary>
        internal virtual bool Click(TreeNodeAdv node, TreeViewAdv tree)
        {
            return false;
        }

        public override string ToString()
        {
            return GetType().Name;
        }
    }

    /// <summary>
    /// A node control that shows the property DataPropertyName of the node's item.
    /// </summary>
    public abstract class BindableControl : NodeControl
    {
        public string DataPropertyName { get; set; }

        internal object GetValue(TreeNodeAdv node)
        {
            PropertyInfo property = GetProperty(node);
            if (property == null)
            {
                return string.IsNullOrEmpty(DataPropertyName) ? node.Tag : null;
            }
            return property.GetValue(node.Tag, null);
        }

        internal void SetValue(TreeNodeAdv node, object value)
        {
            PropertyInfo property = GetProperty(node);
            if (property != null && property.CanWrite)
            {
                property.SetValue(node.Tag, value, null);
            }
        }

        private PropertyInfo GetProperty(TreeNodeAdv node)
        {
            if (node.Tag == null || string.IsNullOrEmpty(DataPropertyName))
            {
                return null;
            }
            return node.Tag.GetType().GetProperty(DataPropertyName);
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", GetType().Name, DataPropertyName);
        }
    }

    /// <summary>
    /// A check box bound to a CheckState or bool property; a click flips it when EditEnabled.
    /// </summary>
    public class NodeCheckBox : BindableControl
    {
        private const int BoxSize = 13;

        public bool EditEnabled { get; set; }

        internal CheckState GetCheckState(TreeNodeAdv node)
        {
            object value = GetValue(node);
            if (value is CheckState)
            {
                return (CheckState)value;
            }
            if (value is bool)
            {
                return (bool)value ? CheckState.Checked : CheckState.Unchecked;
            }
            return CheckState.Unchecked;
        }

        internal override int MeasureWidth(TreeNodeAdv node, TreeViewAdv tree, Graphics g)
        {
            Image image = tree.CheckImage;
            return LeftMargin + (image != null ? image.Width : BoxSize);
        }

        internal override void Draw(TreeNodeAdv node, TreeViewAdv tree, Graphics g, Rectangle bounds)
        {
            CheckState state = GetCheckState(node);
            Image image = state == CheckState.Checked ? tree.CheckImage : state == CheckState.Indeterminate ? tree.TriCheckImage : tree.UnCheckImage;
            if (image != null)
            {
                g.DrawImage(image, bounds.X, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                return;
            }
            Rectangle box = new Rectangle(bounds.X, bounds.Y + (bounds.Height - BoxSize) / 2, BoxSize, BoxSize);
            ControlPaint.DrawCheckBox(g, box, (state == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
            if (state == CheckState.Indeterminate)
            {
                g.FillRectangle(SystemBrushes.ControlDark, Rectangle.Inflate(box, -3, -3));
            }
        }

        internal override bool Click(TreeNodeAdv node, TreeViewAdv tree)
        {
            if (!EditEnabled)
            {
                return false;
            }
            CheckState newState = GetCheckState(node) == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
            object value = GetValue(node);
            SetValue(node, value is bool ? (object)(newState == CheckState.Checked) : newState);
            return true;
        }
    }

    /// <summary>
    /// The icon of the node's item, drawn at its own size.
    /// </summary>
    public class NodeStateIcon : BindableControl
    {
        private const int IconSize = 16;

        public ImageScaleMode ScaleMode { get; set; }

        internal override int MeasureWidth(TreeNodeAdv node, TreeViewAdv tree, Graphics g)
        {
            return LeftMargin + IconSize;
        }

        internal override void Draw(TreeNodeAdv node, TreeViewAdv tree, Graphics g, Rectangle bounds)
        {
            Image image = GetValue(node) as Image;
            if (image == null)
            {
                return;
            }
            Region clip = g.Clip;
            g.SetClip(bounds, System.Drawing.Drawing2D.CombineMode.Intersect);
            g.DrawImage(image, bounds.X, bounds.Y + Math.Max(0, (bounds.Height - image.Height) / 2), image.Width, image.Height);
            g.Clip = clip;
        }
    }

    /// <summary>
    /// The text of the node's item. With IncrementalSearchEnabled, typing in the tree selects the
    /// next row whose text starts with the typed letters.
    /// </summary>
    public class NodeTextBox : BindableControl
    {
        public bool IncrementalSearchEnabled { get; set; }

        internal string GetText(TreeNodeAdv node)
        {
            object value = GetValue(node);
            return value == null ? string.Empty : value.ToString();
        }

        internal override int MeasureWidth(TreeNodeAdv node, TreeViewAdv tree, Graphics g)
        {
            return LeftMargin + TextRenderer.MeasureText(g, GetText(node), tree.Font).Width;
        }

        internal override void Draw(TreeNodeAdv node, TreeViewAdv tree, Graphics g, Rectangle bounds)
        {
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
            if (ParentColumn != null && ParentColumn.TextAlign == HorizontalAlignment.Right)
            {
                flags |= TextFormatFlags.Right;
            }
            else if (ParentColumn != null && ParentColumn.TextAlign == HorizontalAlignment.Center)
            {
                flags |= TextFormatFlags.HorizontalCenter;
            }
            Color color = node == tree.SelectedNode && tree.Focused ? SystemColors.HighlightText : node.IsExclude ? SystemColors.GrayText : SystemColors.ControlText;
            TextRenderer.DrawText(g, GetText(node), tree.Font, bounds, color, flags);
        }
    }

    /// <summary>
    /// The expand and collapse glyph in front of a node that has children.
    /// </summary>
    internal class NodePlusMinus : NodeControl
    {
        private const int GlyphSize = 9;

        internal override int MeasureWidth(TreeNodeAdv node, TreeViewAdv tree, Graphics g)
        {
            return tree.PlusImage != null ? tree.PlusImage.Width + 4 : GlyphSize + 7;
        }

        internal override void Draw(TreeNodeAdv node, TreeViewAdv tree, Graphics g, Rectangle bounds)
        {
            if (node.IsLeaf)
            {
                return;
            }
            Image image = node.IsExpanded ? tree.MinusImage : tree.PlusImage;
            if (image != null)
            {
                g.DrawImage(image, bounds.X, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                return;
            }
            Rectangle box = new Rectangle(bounds.X, bounds.Y + (bounds.Height - GlyphSize) / 2, GlyphSize - 1, GlyphSize - 1);
            g.FillRectangle(SystemBrushes.Window, box);
            g.DrawRectangle(SystemPens.ControlDark, box);
            int middle = box.Y + box.Height / 2;
            g.DrawLine(SystemPens.ControlText, box.X + 2, middle, box.Right - 2, middle);
            if (!node.IsExpanded)
            {
                int center = box.X + box.Width / 2;
                g.DrawLine(SystemPens.ControlText, center, box.Y + 2, center, box.Bottom - 2);
            }
        }

        internal override bool Click(TreeNodeAdv node, TreeViewAdv tree)
        {
            if (node.IsLeaf)
            {
                return false;
            }
            node.IsExpanded = !node.IsExpanded;
            return true;
        }
    }
}
