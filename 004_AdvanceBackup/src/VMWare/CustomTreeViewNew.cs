/*
 * Builds a tree with columns out of two controls: a thin ListView docked on top supplies only the
 * owner-drawn column headers and their widths, and an owner-drawn tree view fills the rest,
 * painting each node as a row across those columns. Changing a column width, or dragging to change
 * it, focuses and invalidates the tree so its rows repaint at the new widths. Cell text for
 * columns after the first comes from a string array in each node's Tag. Checking a node by user
 * action cascades the state through its subtree. Checkboxes can be hidden at one configured depth,
 * which is applied while nodes are drawn by sending a native tree-view message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using UserControls.Utility;


namespace AdvanceBackup.VMware
{
    public class CustomTreeViewNew : TreeView
    {
        #region Constants.
        /// <summary>
        /// Left-button double-click message; it is intercepted so the native tree takes no
        /// double-click action of its own, such as expanding or collapsing the node.
        /// </summary>
        private const int WM_LBUTTONDBLCLK = 0x0203;
        #endregion

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDBLCLK)
            {
                // Returning without calling the base skips default processing for this message
                // only; every other message falls through to the base below.
                m.Result = IntPtr.Zero;
                return;
            }

            base.WndProc(ref m);
        }

    }
   
        public class TreeListViewCtrl: System.Windows.Forms.UserControl
        {
            private IContainer components;
            private System.Windows.Forms.ListView listView1;
            private System.Windows.Forms.ColumnHeader columnHeader1;
            private System.Windows.Forms.ColumnHeader columnHeader2;
            private System.Windows.Forms.ColumnHeader columnHeader3;
            private CustomTreeViewNew treeView1;
            /// <summary>
            /// TVIF_STATE tells TVM_SETITEM that only the state and stateMask fields of TVITEM are
            /// to be applied.
            /// </summary>
            public const int TVIF_STATE = 0x8;
            /// <summary>
            /// Bits of the item state that hold the state image index, which is where a tree view
            /// with checkboxes keeps the checkbox image; writing 0 under this mask leaves the node
            /// with no checkbox.
            /// </summary>
            public const int TVIS_STATEIMAGEMASK = 0xF000;
            public const int TV_FIRST = 0x1100;
            /// <summary>
            /// 0x1100 + 63 = 0x113F.
            /// </summary>
            public const int TVM_SETITEM = TV_FIRST + 63;

            [DllImport("user32.dll")]
            static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam,
                IntPtr lParam);

            /// <summary>
            /// Mirrors the native tree item structure and is copied field by field into unmanaged
            /// memory, so the field order and types must stay as they are; only mask, hItem, state
            /// and stateMask are filled here.
            /// </summary>
            public struct TVITEM
            {
                public int mask;
                public IntPtr hItem;
                public int state;
                public int stateMask;
                [MarshalAs(UnmanagedType.LPTStr)]
                public string lpszText;
                public int cchTextMax;
                public int iImage;
                public int iSelectedImage;
                public int cChildren;
                public IntPtr lParam;
            }

            [Description("TreeView associated with the control")]
            [Category("Behavior")]
            public TreeView TreeView
            {
                get { return this.treeView1; }
            }

            /// <summary>
            /// The drawing code indexes Columns[0], [1] and [2] directly, so at least three columns
            /// must remain.
            /// </summary>
            [Description("Columns associated with the control")]
            [Category("Behavior")]
            public ListView.ColumnHeaderCollection Columns
            {
                get { return this.listView1.Columns; }
            }


            [Description("ListView associated with the control")]
            [Category("Behavior")]
            public System.Windows.Forms.ListView ListView
            {
                get { return listView1; }
            }
            
            /// <summary>
            /// Node level at which checkboxes are hidden; -1 means checkboxes are shown at every level.
            /// For example if this value is 0, treeview will not contain a checkbox at root level
            /// </summary>
            private int _nodeLevelToHideCheckbox = -1;

            public TreeListViewCtrl()
            {
                
                // Handlers are attached only after InitializeComponent because the child controls
                // are created there.
                InitializeComponent();
                try
                {
                   
                    listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
                    listView1.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.listView1_ColumnWidthChanged);
                    listView1.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listView1_ColumnWidthChanging);
                    listView1.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView1_DrawColumnHeader);
                    treeView1.Click += new EventHandler(this.treeView1_Click);
                    treeView1.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeView1_DrawNode);
                    treeView1.AfterCheck += new TreeViewEventHandler(treeView1_AfterCheck);
                    // Localized header texts replace the designer text; an exception at any step
                    // silently skips the remaining steps.
                    columnHeader1.Text = LocalizationUtility.GetLocalizationString("VMWARE_ESX_IP_VM_NAME");
                    columnHeader2.Text = LocalizationUtility.GetLocalizationString("VMWARE_VMX_PATH");
                    columnHeader3.Text = LocalizationUtility.GetLocalizationString("VMW_COL_HEADER_SIZE");
                }
                catch
                {
                }
            }

        /// <summary>
        /// If anley node is checked then select checkboxes of all the child nodes  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            try
            {
                // Checked values set from code arrive with Action Unknown, and that includes each
                // child set by CheckAllChildNodes, so this test stops the cascade from restarting
                // at every child; it runs once, from the node the user actually toggled, and leaf
                // nodes are skipped.
                if ((e.Action != System.Windows.Forms.TreeViewAction.Unknown) && (e.Node.Nodes.Count > 0))
                {
                    /* Calls the CheckAllChildsNodes method, passing in the current 
                    Checked value of the current node  */

                    CheckAllChildNodes(e.Node, e.Node.Checked);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// This is the recursive Method , which first called on click on any node and which checks 
        /// the node which is been clicked 
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="nodeChecked"></param>
        private void CheckAllChildNodes(System.Windows.Forms.TreeNode treeNode, bool nodeChecked)
        {
            // Depth-first: each child is set and then its own children, so checking a root that
            // has two VM nodes with one child each sets four nodes; every one of those sets raises
            // AfterCheck, which ignores it.
            TreeNode tempNode;
            foreach (TreeNode node in treeNode.Nodes)
            {
                tempNode = node;
                tempNode.Checked = nodeChecked;
                if (node.Nodes.Count > 0)
                {
                    /* If the current node has child nodes, call the CheckAllChildsNodes method recursively. */

                    this.CheckAllChildNodes(node, nodeChecked);
                }
            }
        }

        /// <summary>
        /// Using this method, we can restrict checkbox to specific node level
        /// For example if parameter is set to 0, treeview will not contain a checkbox at root level
        /// 1st child node onwards all the node containing checkboxes
        /// </summary>
        /// <param name="nodeLevel"></param>
        public void HideCheckboxForNodeLevel(int nodeLevel = -1)
            {
                // An argument of -1 leaves the stored level unchanged, so after a level is set
                // this method cannot bring back checkboxes at every level; level 0 means root
                // nodes.
                if (nodeLevel != -1)
                {
                    _nodeLevelToHideCheckbox = nodeLevel;
                }
            }

            private void HideCheckBox(TreeNode node)
            {
                try
                {
                    // Clears the node's state image bits through TVM_SETITEM, removing the
                    // checkbox for this node only.
                    TVITEM tvItem = new TVITEM();
                    tvItem.hItem = node.Handle;
                    tvItem.mask = TVIF_STATE;
                    tvItem.stateMask = TVIS_STATEIMAGEMASK;
                    tvItem.state = 0x0;

                    // The native message needs a pointer to the structure, so it is copied into
                    // unmanaged memory, which the finally block frees even when the send throws.
                    IntPtr lparam = Marshal.AllocHGlobal(Marshal.SizeOf(tvItem));
                    try
                    {
                        // false because the memory was just allocated and holds no earlier
                        // structure to release.
                        Marshal.StructureToPtr(tvItem, lparam, false);

                        SendMessage(node.TreeView.Handle, TVM_SETITEM, IntPtr.Zero, lparam);
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(lparam);
                    }
                }
                catch (Exception)
                {
                }
            }

            private void treeView1_DrawNode(object sender, System.Windows.Forms.DrawTreeNodeEventArgs e)
            {
                try
                {
                
                    // Checkbox visibility level, If equal to current node then hide checkbox for the node
                    if (_nodeLevelToHideCheckbox != -1 && e.Node.Level == _nodeLevelToHideCheckbox)
                    {
                        HideCheckBox(e.Node);
                    }

                    // Row rectangle starting at the node's indented X; its width is the row width
                    // plus columns 1 and 2 minus the row's X, so it reaches past the last column.
                    Rectangle setBounds = new System.Drawing.Rectangle(e.Node.Bounds.X, e.Bounds.Y, (e.Bounds.Width + listView1.Columns[1].Width + listView1.Columns[2].Width) - (e.Bounds.X), e.Bounds.Height);

                    if ((e.State & TreeNodeStates.Selected) != 0)
                    {
                        // Highlight width is the sum of the column widths minus the row's X; with
                        // the default 200, 300 and 150 and X 0 that is 650 px, starting at the
                        // node's indent.
                        Rectangle focusBound = new Rectangle(setBounds.X, setBounds.Y, (listView1.Columns[0].Width + listView1.Columns[1].Width + listView1.Columns[2].Width) - (e.Bounds.X), setBounds.Height);
                        // Focused selection gets the system highlight fill; a selected row in an
                        // unfocused tree gets the plain control color.
                        if ((e.State & TreeNodeStates.Focused) != 0)
                            e.Graphics.FillRectangle(SystemBrushes.Highlight, focusBound);
                        else
                            e.Graphics.FillRectangle(SystemBrushes.Control, focusBound); 
                    }
                    else
                    {
                        e.Graphics.FillRectangle(Brushes.White, setBounds);
                    }
                 
                    e.Graphics.DrawRectangle(SystemPens.Control, new System.Drawing.Rectangle(setBounds.X, setBounds.Y, (listView1.Columns[0].Width + listView1.Columns[1].Width + listView1.Columns[2].Width) - (e.Bounds.X), setBounds.Height));
                    // Column 0 text is clipped to the first column width minus the indent, so a
                    // node indented to X 40 gets 160 of the default 200 px and deeper nodes get
                    // less.
                    TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.NodeFont, new Rectangle(setBounds.X, setBounds.Y, listView1.Columns[0].Width - setBounds.X, setBounds.Height), e.Node.ForeColor, e.Node.BackColor, TextFormatFlags.EndEllipsis | TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                    for (int i = 1; i < listView1.Columns.Count; i++)
                    {
                        if (i == 1)
                        {
                            // First move goes from the node's indent to the left edge of column 1:
                            // X + (200 − X) − 1 = 199 with the default width, whatever the indent.
                            setBounds.Offset((listView1.Columns[i - 1].Width - (e.Node.Bounds.X)) - 1, 0);
                        }
                        else
                        {
                            // Each later column starts one previous-column width further right,
                            // e.g. 199 + 300 = 499 for column 2.
                            setBounds.Offset((listView1.Columns[i - 1].Width), 0);
                        }
                        setBounds.Width = listView1.Columns[i].Width;
                        e.Graphics.DrawRectangle(SystemPens.Control, setBounds);

                        string value;
                        // Tag entry i−1 feeds column i, so Tag[0] is column 1 and Tag[1] is column
                        // 2; the i <= Length test keeps the index in range, and a missing entry
                        // shows the column number and node text instead, e.g. a one-element Tag
                        // gives "2 " plus the text in column 2.
                        string[] columnData = e.Node.Tag as string[];
                        if (columnData != null && i <= columnData.Length)
                        {
                            value = columnData[i - 1];
                        }
                        else
                            value = i + " " + e.Node.Text;

                        TextFormatFlags textFormatFlags = TextFormatFlags.EndEllipsis;
                        switch (listView1.Columns[i].TextAlign)
                        {
                            case HorizontalAlignment.Center:
                                textFormatFlags |= TextFormatFlags.HorizontalCenter; break;
                            case HorizontalAlignment.Left:
                                // Default adds no flag because left alignment is what TextRenderer
                                // does without one.
                                textFormatFlags |= TextFormatFlags.Default; break;
                            case HorizontalAlignment.Right:
                                textFormatFlags |= TextFormatFlags.Right; break;
                        }

                        // Text is drawn one pixel lower than its cell border, and the Y shift is
                        // undone after drawing so the next column's rectangle lines up with this
                        // one.
                        setBounds.Y = setBounds.Y + 1;
                        // Highlight text color only when the row is both selected and focused,
                        // matching the Highlight fill chosen above.
                        if (((e.State & TreeNodeStates.Selected) != 0) && ((e.State & TreeNodeStates.Focused) != 0))
                        {

                            TextRenderer.DrawText(e.Graphics, value, e.Node.NodeFont, setBounds, SystemColors.HighlightText, textFormatFlags);
                        }
                        else
                        {
                            TextRenderer.DrawText(e.Graphics, value, e.Node.NodeFont, setBounds, e.Node.ForeColor, e.Node.BackColor, textFormatFlags);
                        }
                        setBounds.Y = setBounds.Y - 1;
                    }
                
                }catch(Exception){}

            }


            private void treeView1_Click(object sender, EventArgs e)
            {
                try
                {
                    // MousePosition is in screen coordinates, so it is converted to tree
                    // coordinates before the hit test; a click on empty space leaves the selection
                    // alone.
                    Point clickedPoint = treeView1.PointToClient(System.Windows.Forms.Control.MousePosition);
                    TreeNode node = treeView1.GetNodeAt(clickedPoint);
                    if (node != null)
                    {
                        treeView1.SelectedNode = node;
                    }
                }
                catch
                {
                }
            }

            private void listView1_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
            {
                using (SolidBrush headerBrush = new SolidBrush(Color.FromArgb(255, 238, 238, 238)))
                {
                    // The fill is one pixel short of the header's width and height so a thin edge
                    // of the default background stays visible between headers.
                    e.Graphics.FillRectangle(headerBrush, e.Bounds.X, 0, e.Bounds.Width - 1, e.Bounds.Height - 1);
                }
                // The brush and font are created and disposed on every header paint; the text sits
                // 15 px in from the left edge and 3 px down from the top.
                using (Font font = new Font("Arial", 13, FontStyle.Regular, GraphicsUnit.Pixel))
                {
                    e.Graphics.DrawString(e.Header.Text, font, Brushes.Black, new Point(e.Bounds.X + 15, e.Bounds.Y + 3));
                }

            }

            private void ListViewColWidthChange()
            {
                try
                {
                    // Invalidating the whole tree repaints every row, so cells follow the new
                    // column widths.
                    treeView1.Focus();
                    treeView1.Invalidate();
                }
                catch
                {

                }
            }

            private void listView1_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
            {
                try
                {
                    // Repainting while the width is still changing keeps the rows in step with the
                    // header during the drag, not just when it ends.
                    ListViewColWidthChange();
                }
                catch
                {

                }
            }

            private void listView1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
            {
                try
                {
                    ListViewColWidthChange();
                }
                catch
                {

                }
            }

            private void listView1_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
            {
                try
                {
                    // Moves keyboard focus back to the tree, where the rows and checkboxes are.
                    treeView1.Focus();
                }
                catch
                {
                }
            }

            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            #region Window Designer generated code

            /// <summary>
            /// Required method for Designer support - do not modify
            /// the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent()
            {
                this.listView1 = new System.Windows.Forms.ListView();
                this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
                this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
                this.treeView1 = new CustomTreeViewNew();
                this.SuspendLayout();
                // 
                // listView1
                // 
                this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
                this.listView1.Dock = System.Windows.Forms.DockStyle.Top;
                this.listView1.FullRowSelect = true;
                this.listView1.GridLines = true;
                this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
                this.listView1.Location = new System.Drawing.Point(0, 0);
                this.listView1.MultiSelect = false;
                this.listView1.Name = "listView1";
                this.listView1.OwnerDraw = true;
                this.listView1.Scrollable = false;
                this.listView1.Size = new System.Drawing.Size(750, 20);
                this.listView1.TabIndex = 5;
                this.listView1.UseCompatibleStateImageBehavior = false;
                this.listView1.View = System.Windows.Forms.View.Details;
                // 
                // columnHeader1
                // 
                this.columnHeader1.Text = "ESXi IP / VM Name";
                this.columnHeader1.Width = 200;
                // 
                // columnHeader2
                // 
                this.columnHeader2.Text = "VMX Path";
                this.columnHeader2.Width = 300;
                // 
                // columnHeader3
                // 
                this.columnHeader3.Text = "Size";
                this.columnHeader3.Width = 150;                     
                // 
                // treeView1
                // 
                this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.treeView1.CheckBoxes = true;
                this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.treeView1.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
                this.treeView1.HideSelection = false;
                this.treeView1.Location = new System.Drawing.Point(0, 20);
                this.treeView1.Name = "treeView1";
                this.treeView1.Size = new System.Drawing.Size(750, 280);
                this.treeView1.TabIndex = 6;

                // 
                // TreeListViewCtrl
                // 
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
                this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.BackColor = System.Drawing.Color.Transparent;
                this.Controls.Add(this.treeView1);
                this.Controls.Add(this.listView1);
                this.DoubleBuffered = true;
                this.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
                this.Name = "TreeListViewCtrl";
                this.Size = new System.Drawing.Size(750, 300);
                this.ResumeLayout(false);

            }
            #endregion
        }
    }
