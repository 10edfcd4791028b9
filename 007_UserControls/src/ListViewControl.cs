/*
 * Wraps an owner-drawn details list view with checkboxes in a user control, and adds a select-all
 * checkbox, custom header painting with sort glyphs, column sizing rules and column-type-aware
 * sorting. Check state is mirrored into Search_Cache, a dictionary keyed by item text. The
 * select-all click, the per-item check handler and shift-click range checking all write to it, and
 * it decides when the select-all box turns checked. Column widths are recomputed on load and on
 * each list resize, and a flag raised by a user column resize tells the next header paint to refit
 * the last column. Sorting, whether from a header click or either public Sort overload, installs a
 * ListViewItemComparer that uses the column's Tag (or a date flag) to choose how cell text is
 * parsed before comparing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UserControls.Utility;
using System.Globalization;

namespace UserControls
{
    /// <summary>
    /// Carries a file-or-folder kind and an item string for an exclude notification; the
    /// constructor fills both settable properties.
    /// </summary>
    public class ExcludeItemEventArgs : EventArgs
    {
        public string FileOrFolder { get; set; }
        public string Item { get; set; }

        public ExcludeItemEventArgs(string fileOrFolder, string item)
        {
            FileOrFolder = fileOrFolder;
            Item = item;
        }
    }

    public class ListViewControl : UserControl
    {
        /// <summary>
        /// Static, so the font name read in any instance's constructor is shared by every
        /// ListViewControl; the header painter builds its 8.25 point font from it.
        /// </summary>
        public static string strFontName = "Arial";
        /// <summary>
        /// The three m_prv fields hold the last seen widths of the first three columns. They are
        /// refreshed on load, on list resize, and during header painting when fixed columns are in
        /// use.
        /// </summary>
        int m_prvColumnOneWidth = 0;
        int m_prvColumnTwoWidth = 0;
        int m_prvColumnThreeWidth = 0;
        /// <summary>
        /// Keyed by item text, so two items with the same text share one entry; true means checked.
        /// Entries are added as items are checked or unchecked and are never removed here.
        /// </summary>
        public Dictionary<string, bool> Search_Cache;
        #region
        /// <summary>
        /// Anchor for shift-click range checking. It is set to the item whose check changed at the
        /// end of each ItemChecked, and to the first item while still null.
        /// </summary>
        public ListViewItem lastModified;
        #endregion

        /// <summary>
        /// Raised by ColumnWidthChanged and cleared either by the next header paint, after it
        /// refits the last column, or by a resize of this control. While it is raised, the
        /// dynamic-column branch of the list resize leaves widths alone.
        /// </summary>
        private bool bIsColumnSizeChanged;
        private System.ComponentModel.IContainer components;
        private ColumnHeader _Name;
        private ColumnHeader _Size;
        private ColumnHeader _ModifiedDate;
        public BufferdListView m_ListViewControl;
        public CheckBox chk_Selectall;
        private ImageList imlSmall;

        /// <summary>
        /// To enable adding columns dynamically
        /// </summary>
        [Category("Boolean"), DefaultValue("False"), Description("To enable adding columns dynamically")]
        public bool EnableDynamicColumns { get; set; }
        /// <summary>
        /// To enable sorting on listview columns
        /// </summary>
        [Category("Boolean"), DefaultValue("False"), Description("To enable sorting on column header click")]
        public bool IsSorting { get; set; }
        #region Constructor

        /// <summary>
        /// The system font name is fetched before InitializeComponent so the static is ready for
        /// header painting; column sizing waits for Load, when the list's final width is known.
        /// </summary>
        public ListViewControl()
        {
            ListViewControl.strFontName = IDComponent.Utility.Util.GetSysFont();
            this.InitializeComponent();
            this.Load += new EventHandler(ListViewControl_Load);
            this.Search_Cache = new Dictionary<string, bool>();
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Lays out the inner list, then in fixed-column mode sizes the first column from the list
        /// width using integer division, e.g. width 800 gives 400 + 160 - 250 = 310. The last
        /// column is then set to -2, which WinForms treats as auto-size and, for the last column,
        /// fill. Any exception, such as fewer than three columns, is swallowed.
        /// </summary>
        private void ListViewControl_Load(object sender, EventArgs e)
        {
            try
            {
                this.InitializeListView();
                //set default column sizes
                if (this.EnableDynamicColumns == false)
                {
                    this.m_ListViewControl.Columns[0].Width = (this.m_ListViewControl.Width / 2) + (this.m_ListViewControl.Width / 5) - 250;
                    //column 3 is expanded to use full remaining space
                    this.m_prvColumnOneWidth = m_ListViewControl.Columns[0].Width;
                    this.m_prvColumnTwoWidth = m_ListViewControl.Columns[1].Width;
                    this.m_prvColumnThreeWidth = m_ListViewControl.Columns[2].Width;
                }
                this.m_ListViewControl.Columns[this.m_ListViewControl.Columns.Count - 1].Width = -2;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Used to add or remove the Version column in browse page.
        /// </summary>
        public bool VersionColumn
        {
            // Set-only. Finds an existing version column by comparing header text with a localized
            // string. True inserts one at index 1 with key "version" and width 90 only when none
            // was found; false removes by that key only when one was found.
            set
            {
                UserControls.BufferdListView listViewControl = this.m_ListViewControl;
                Func<ColumnHeader, bool> predicate = col => col.Text.Equals(LocalizationUtility.GetLocalizationString("MAINUI_BCKUPSET_HEADER_VERSION"));
                ColumnHeader versionHeader = (from col in listViewControl.Columns.Cast<ColumnHeader>()
                                              where predicate(col)
                                              select col).FirstOrDefault<ColumnHeader>();
                if (value)
                {
                    if (versionHeader == null)
                    {
                        listViewControl.Columns.Insert(1, "version", LocalizationUtility.GetLocalizedMessage("LBL_MAINUI_VERSION"), 90);
                        // The "int" Tag makes ListViewItemComparer parse this column's cells as
                        // integers when sorting.
                        listViewControl.Columns[1].Tag = "int";
                    }
                }
                else if (versionHeader != null)
                {
                    listViewControl.Columns.RemoveByKey("version");
                }
            }
        }
        #endregion


        /// <summary>
        /// To select all the list view items.
        /// </summary>
        [Category("String"), DefaultValue(""), Description("To show checkbox")]
        public bool ChkSelectAll
        {
            // Reads and writes the checkbox state directly; the items themselves are only changed
            // by the checkbox's Click handler.
            get { return this.chk_Selectall.Checked; }
            set { chk_Selectall.Checked = value; }

        }

        /// <summary>
        /// Set-only and inverted: true detaches the custom DrawItem handler and false attaches it.
        /// Removing a delegate that is not attached has no effect.
        /// </summary>
        public bool PropagateItemDrawEvent
        {
            set
            {
                if (value)
                {
                    this.m_ListViewControl.DrawItem -= new DrawListViewItemEventHandler(m_ListViewControl_DrawItem);
                }
                else
                {
                    this.m_ListViewControl.DrawItem += new DrawListViewItemEventHandler(m_ListViewControl_DrawItem);
                }
            }
        }
        #region Methods
        /// <summary>
        /// Keeps a one-pixel margin on every side for the frame lines drawn in
        /// ListViewControl_Paint, and places the select-all checkbox at (5, 5), over the header's
        /// first column.
        /// </summary>
        private void InitializeListView()
        {
            try
            {
                this.m_ListViewControl.Width = this.Width - 2;
                this.m_ListViewControl.Height = this.Height - 2;
                this.m_ListViewControl.Location = new Point(1, 1);
                this.chk_Selectall.Location = new Point(5, 5);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draws an inset frame in the one-pixel margin around the list, with darker lines along
        /// the top and left and lighter lines along the bottom and right. New pens are created on
        /// every call.
        /// </summary>
        private void ListViewControl_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Rectangle r = m_ListViewControl.Bounds;
                e.Graphics.DrawLine(new Pen(Color.FromArgb(255, 143, 143, 143)), r.X - 2, r.Y - 1, r.Right - 1, r.Y - 1);
                e.Graphics.DrawLine(new Pen(Color.FromArgb(255, 143, 143, 143)), r.X - 1, r.Y, r.X - 1, r.Bottom);
                e.Graphics.DrawLine(new Pen(Color.FromArgb(255, 242, 240, 228)), r.X, r.Bottom, r.Right, r.Bottom);
                e.Graphics.DrawLine(new Pen(Color.FromArgb(255, 242, 240, 228)), r.Right, r.Top, r.Right, r.Bottom);
            }
            catch
            {
            }
        }
        #endregion

        #region Listview Control Events

        /// <summary>
        /// Runs for each header cell because OwnerDraw is on. It first syncs the remembered widths,
        /// then refits the last column if the user has resized one (or stretches a lone column to
        /// the list width) and clears the flag. It then paints a flat background and a raised edge,
        /// a sort glyph when sorting is enabled, and finally the header text.
        /// </summary>
        private void m_ListViewControl_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
             try
            {
                if (EnableDynamicColumns == false)
                {
                    // Only the remembered values change in this branch; no column width is
                    // altered.
                    if (m_prvColumnOneWidth != m_ListViewControl.Columns[0].Width || m_prvColumnTwoWidth != m_ListViewControl.Columns[1].Width || m_prvColumnThreeWidth != m_ListViewControl.Columns[2].Width)
                    {
                        this.m_prvColumnOneWidth = m_ListViewControl.Columns[0].Width;
                        this.m_prvColumnTwoWidth = m_ListViewControl.Columns[1].Width;
                        this.m_prvColumnThreeWidth = m_ListViewControl.Columns[2].Width;
                    }
                }

                if (bIsColumnSizeChanged == true)
                {
                    if (m_ListViewControl.Columns.Count > 1)
                    {
                        // -2 lets WinForms stretch the last column over whatever space is left
                        // after the user's resize.
                        this.m_ListViewControl.Columns[m_ListViewControl.Columns.Count - 1].Width = -2;
                    }
                    else if (m_ListViewControl.Columns.Count == 1)
                    {
                        this.m_ListViewControl.Columns[0].Width = m_ListViewControl.Width;
                    }
                    bIsColumnSizeChanged = false;
                }
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(255, 238, 238, 238)), e.Bounds.X, 0, e.Bounds.Width - 1, e.Bounds.Height - 1);
                Graphics g = e.Graphics;
                Rectangle r = e.Bounds;
                Pen topLightPen = SystemPens.ControlLightLight;
                Pen topDarkPen = SystemPens.ControlDark;
                Pen bottomDarkPen = SystemPens.ControlDarkDark;
                g.DrawLine(topLightPen, r.X, r.Y, r.Right, r.Y);
                g.DrawLine(bottomDarkPen, r.X, r.Bottom, r.Right, r.Bottom);
                g.DrawLine(bottomDarkPen, r.Right - 1, r.Y, r.Right - 1, r.Bottom - 1);
                g.DrawLine(topLightPen, r.Left, r.Y + 1, r.Left, r.Bottom - 2);
                g.DrawLine(topDarkPen, r.Right - 2, r.Y + 1, r.Right - 2, r.Bottom - 2);
                g.DrawLine(topDarkPen, r.X, r.Bottom - 1, r.Right - 2, r.Bottom - 1);
                // Image indexes follow the key names set in InitializeComponent: 0 is "Down", 1 is
                // "Up", 2 is "Empty". Before any column click, sortColumn is -1 and column 1 shows
                // the Down glyph. After a click, the sorted column shows Up when ascending and
                // Down otherwise, and every other column shows Empty. Each glyph sits 10 pixels in
                // from the cell's right edge and 3 pixels down.
                if (EnableDynamicColumns || IsSorting)
                {
                    if (sortColumn == -1 && e.ColumnIndex == 1)
                    {
                        SizeF size = imlSmall.Images[0].Size;
                        g.DrawImage(imlSmall.Images[0], r.Right - 10 - size.Width, r.Y + 3, size.Width, size.Height);
                    }
                    else
                    {
                        if (e.ColumnIndex == sortColumn)
                        {
                            if (m_ListViewControl.Sorting == SortOrder.Ascending)
                            {
                                SizeF size = imlSmall.Images[1].Size;
                                g.DrawImage(imlSmall.Images[1], r.Right - 10 - size.Width, r.Y + 3, size.Width, size.Height);
                            }
                            else
                            {
                                SizeF size = imlSmall.Images[0].Size;
                                g.DrawImage(imlSmall.Images[0], r.Right - 10 - size.Width, r.Y + 3, size.Width, size.Height);
                            }
                        }
                        else
                        {
                            SizeF size = imlSmall.Images[2].Size;
                            g.DrawImage(imlSmall.Images[2], r.Right - 10 - size.Width, r.Y + 3, size.Width, size.Height);
                        }
                    }
                }
                using (Font font = new Font(ListViewControl.strFontName, 8.25f, FontStyle.Regular))
                {
                    // The text starts 20 pixels in rather than 15 when the select-all checkbox is
                    // shown, leaving room for the box over the first column.
                    if (chk_Selectall.Visible)
                    {
                        e.Graphics.DrawString(e.Header.Text, font, Brushes.Black, new Point(e.Bounds.X + 20, e.Bounds.Y + 3));
                    }
                    else
                    {
                        e.Graphics.DrawString(e.Header.Text, font, Brushes.Black, new Point(e.Bounds.X + 15, e.Bounds.Y + 3));
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clearing the flag here drops any pending last-column refit from a column drag once the
        /// control itself resizes; the list keeps its one-pixel margin.
        /// </summary>
        private void ListViewControl_Resize(object sender, EventArgs e)
        {
            try
            {
                this.bIsColumnSizeChanged = false;
                this.m_ListViewControl.Width = this.Width - 2;
                this.m_ListViewControl.Height = this.Height - 2;
                this.m_ListViewControl.Location = new Point(1, 1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draws custom rows only for an instance named "lvwBkpDatabases": a checkbox at x 4, the
        /// small image at x 22 when ImageIndex is set, the text at x 22 or 38, and SubItems[1] at
        /// the first column's width plus 5. Selected rows get a highlight fill, a focus rectangle
        /// and highlight-colored text; other rows are filled with the list's background. Every
        /// other instance uses default drawing. An item without a second subitem throws, and the
        /// catch swallows it.
        /// </summary>
        private void m_ListViewControl_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            try
            {
                if ((this.Name == "lvwBkpDatabases"))
                {
                    Color drawingColor = e.Item.ForeColor;
                    if (e.Item.Checked)
                    {
                        CheckBoxRenderer.DrawCheckBox(e.Graphics, new System.Drawing.Point(4, e.Bounds.Top + 1), System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal);
                    }
                    else
                    {
                        CheckBoxRenderer.DrawCheckBox(e.Graphics, new System.Drawing.Point(4, e.Bounds.Top + 1), System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
                    }
                    // The fill starts 20 pixels in, so the checkbox drawn at x 4 is not painted
                    // over.
                    Rectangle textBound = new Rectangle(e.Bounds.X + 20, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                    if ((e.State & ListViewItemStates.Selected) != 0)
                    {
                        e.Graphics.FillRectangle(new SolidBrush(SystemColors.Highlight), textBound);
                        e.DrawFocusRectangle();
                        drawingColor = SystemColors.HighlightText;
                    }
                    else
                    {
                        using (SolidBrush solidBrush = new SolidBrush(m_ListViewControl.BackColor))
                        {
                            e.Graphics.FillRectangle(solidBrush, textBound);
                        }
                    }
                    int textIndent = 22;
                    if (e.Item.ImageIndex != -1)
                    {
                        e.Graphics.DrawImage(e.Item.ImageList.Images[e.Item.ImageIndex], new Point(22, e.Bounds.Top + 1));
                        textIndent = 38;
                    }
                    e.Graphics.DrawString(e.Item.Text, e.Item.Font, new SolidBrush(drawingColor), new PointF(textIndent, e.Bounds.Top + 2));
                    e.Graphics.DrawString(e.Item.SubItems[1].Text, e.Item.Font, new SolidBrush(drawingColor), new PointF(m_ListViewControl.Columns[0].Width + 5, e.Bounds.Top + 2));
                   
                    if (m_ListViewControl.View != View.Details)
                    {
                        e.DrawText();
                    }
                }
                else
                {
                    e.DrawDefault = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fires whenever the inner list's size changes, including from InitializeListView and
        /// ListViewControl_Resize. In fixed mode the last column is set to fill, then the first
        /// column is recomputed (width 800 gives 400 + 160 - 50 = 510) and the three widths are
        /// remembered. In dynamic mode, with at least five columns and no pending user resize,
        /// widths become fractions of the list: width 700 gives 175, 175, 100, 100, 100, and 30 for
        /// the sixth column.
        /// </summary>
        private void m_ListViewControl_Resize(object sender, EventArgs e)
        {
            try
            {
                this.m_ListViewControl.Columns[this.m_ListViewControl.Columns.Count - 1].Width = -2;
                //set column wdiths on resize of listview
                if (this.EnableDynamicColumns == false)
                {
                    this.m_ListViewControl.Columns[0].Width = (this.m_ListViewControl.Width / 2) + (this.m_ListViewControl.Width / 5) - 50;
                    //column 3 is expanded to use full remaining space
                    this.m_prvColumnOneWidth = m_ListViewControl.Columns[0].Width;
                    this.m_prvColumnTwoWidth = m_ListViewControl.Columns[1].Width;
                    this.m_prvColumnThreeWidth = m_ListViewControl.Columns[2].Width;
                }
                else
                {
                    if (this.m_ListViewControl.Columns.Count >= 5 && bIsColumnSizeChanged == false)
                    {
                        this.m_ListViewControl.Columns[0].Width = this.m_ListViewControl.Width / 4;
                        this.m_ListViewControl.Columns[1].Width = this.m_ListViewControl.Width / 4;
                        this.m_ListViewControl.Columns[2].Width = this.m_ListViewControl.Width / 7;
                        this.m_ListViewControl.Columns[3].Width = this.m_ListViewControl.Width / 7;
                        this.m_ListViewControl.Columns[4].Width = this.m_ListViewControl.Width / 7;
                        this.m_ListViewControl.Columns[5].Width = 30;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Applies the checkbox's state to every item and to Search_Cache. Each item.Checked change
        /// also raises ItemChecked, which updates the cache itself and moves lastModified.
        /// </summary>
        private void chk_Selectall_Click(object sender, EventArgs e)
        {
            try
            {
                int checkCount = 0;
                if (this.chk_Selectall.Checked)
                {
                    foreach (ListViewItem item in this.m_ListViewControl.Items)
                    {
                        item.Checked = true;
                        this.Search_Cache[item.Text] = true;
                        // Lets queued messages run while many items are checked. Because
                        // checkCount starts at 0, DoEvents runs at item 1 and again at items 11,
                        // 21 and so on.
                        if (checkCount % 10 == 0)
                        {
                            Application.DoEvents();
                            checkCount = 0;
                        }
                        checkCount++;
                    }
                }
                else
                {
                    foreach (ListViewItem item in this.m_ListViewControl.Items)
                    {
                        item.Checked = false;
                        this.Search_Cache[item.Text] = false;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Keeps Search_Cache and the select-all box in step with item checks. The handler detaches
        /// itself while it changes other items, so those changes do not re-enter it, then
        /// reattaches. With Shift held, every item between lastModified and this item, both ends
        /// included, gets this item's new state. Without Shift, a check turns select-all on only
        /// when the count of true entries, read from the start of the cache up to the first false,
        /// equals the item count.
        /// </summary>
        public void  m_ListViewControl_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            int count = 0;
            try
            {
                if(lastModified == null)
                {
                    // With an empty list this indexing throws, and the outer catch ends the
                    // handler before any state changes.
                    lastModified = this.m_ListViewControl.Items[0];
                }
                if (!e.Item.Checked)
                {
                    this.chk_Selectall.CheckState = CheckState.Unchecked;
                    this.Search_Cache[e.Item.Text] = false;
                    this.m_ListViewControl.ItemChecked -= new ItemCheckedEventHandler(this.m_ListViewControl_ItemChecked);
                    if (Control.ModifierKeys == Keys.Shift)
                    {
                        try
                        {
                            // Start and end are the smaller and larger of the two indexes, e.g.
                            // anchor at 6 and clicked item at 2 gives items 2 through 6. If the
                            // anchor is no longer in the list, IndexOf returns -1, the first
                            // Items[-1] throws and the inner catch leaves the range untouched.
                            int startIndex = ((this.m_ListViewControl.Items.IndexOf(lastModified) > this.m_ListViewControl.Items.IndexOf(e.Item)) ? this.m_ListViewControl.Items.IndexOf(e.Item) : this.m_ListViewControl.Items.IndexOf(lastModified));
                            int endIndex = ((this.m_ListViewControl.Items.IndexOf(lastModified) < this.m_ListViewControl.Items.IndexOf(e.Item)) ? this.m_ListViewControl.Items.IndexOf(e.Item) : this.m_ListViewControl.Items.IndexOf(lastModified));
                            for (int itemIndex = startIndex; itemIndex < endIndex + 1; itemIndex++)
                            {
                                ListViewItem item = this.m_ListViewControl.Items[itemIndex];
                                item.Checked = false;
                                this.Search_Cache[item.Text] = false;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    this.m_ListViewControl.ItemChecked += new ItemCheckedEventHandler(m_ListViewControl_ItemChecked);
                }
                else if (e.Item.Checked)
                {
                    this.Search_Cache[e.Item.Text] = true;
                    this.m_ListViewControl.ItemChecked -= new ItemCheckedEventHandler(this.m_ListViewControl_ItemChecked);

                    if (Control.ModifierKeys == Keys.Shift)
                    {
                        try
                        {
                            int startIndex = ((this.m_ListViewControl.Items.IndexOf(lastModified) > this.m_ListViewControl.Items.IndexOf(e.Item)) ? this.m_ListViewControl.Items.IndexOf(e.Item) : this.m_ListViewControl.Items.IndexOf(lastModified));
                            int endIndex = ((this.m_ListViewControl.Items.IndexOf(lastModified) < this.m_ListViewControl.Items.IndexOf(e.Item)) ? this.m_ListViewControl.Items.IndexOf(e.Item) : this.m_ListViewControl.Items.IndexOf(lastModified));
                            for (int itemIndex = startIndex; itemIndex < endIndex + 1; itemIndex++)
                            {
                                ListViewItem item = this.m_ListViewControl.Items[itemIndex];
                                item.Checked = true;
                                this.Search_Cache[item.Text] = true;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        // The dictionary's enumeration order decides where counting stops. A false
                        // entry for any text, including texts no longer shown in the list, ends
                        // the count early and keeps select-all unchecked.
                        foreach (string key in this.Search_Cache.Keys)
                        {
                            if (this.Search_Cache[key] == false)
                            {
                                break;
                            }
                            else
                            {
                                count = count + 1;
                            }
                        }
                        if (count == m_ListViewControl.Items.Count)
                        {
                            this.chk_Selectall.CheckState = CheckState.Checked;
                        }
                    }
                    this.m_ListViewControl.ItemChecked += new ItemCheckedEventHandler(this.m_ListViewControl_ItemChecked);
                }
                // Skipped when the outer block throws, so the anchor then stays on the previous
                // item.
                lastModified = e.Item;
            }
            catch
            {
            }
        }
      
        /// <summary>
        /// Only raises the flag; the refit itself happens in the next DrawColumnHeader call.
        /// </summary>
        private void m_ListViewControl_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            try
            {
                this.bIsColumnSizeChanged = true;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Active only when IsSorting is set, and clicks on column index 5 or higher are ignored. A
        /// newly clicked column starts ascending, and clicking the same column again toggles the
        /// direction. Every column's ImageKey is set to the same Up or Down key. A comparer built
        /// from the clicked header is then installed, which makes the list sort its items.
        /// </summary>
        private void m_ListViewControl_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
               if(this.IsSorting)
               {
                    if (e.Column >= 5)
                        return;
                    if (e.Column != sortColumn)
                    {
                        sortColumn = e.Column;
                        m_ListViewControl.Sorting = SortOrder.Ascending;
                    }
                    else
                    {
                        if (m_ListViewControl.Sorting == SortOrder.Ascending)
                            m_ListViewControl.Sorting = SortOrder.Descending;
                        else
                        {
                            m_ListViewControl.Sorting = SortOrder.Ascending;
                            m_ListViewControl.Columns[0].ImageIndex = 0;
                        }
                    }
                    for (int i = 0; i < m_ListViewControl.Columns.Count; i++)
                    {
                        switch (m_ListViewControl.Sorting)
                        {
                            case SortOrder.Ascending:
                                m_ListViewControl.Columns[i].ImageKey = "Up";
                                break;
                            case SortOrder.Descending:
                                m_ListViewControl.Columns[i].ImageKey = "Down";
                                break;
                            default:
                                m_ListViewControl.Columns[i].ImageKey = "Empty";
                                break;
                        }
                    }
                    m_ListViewControl.ListViewItemSorter = new ListViewItemComparer(m_ListViewControl.Columns[e.Column], m_ListViewControl.Sorting);
                    m_ListViewControl.Refresh();
                }
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Compares the column's current width, not e.NewWidth, with 50. Once a column is under 50
        /// pixels, every further drag on it, wider or narrower, is cancelled.
        /// </summary>
        private void m_ListViewControl_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            try
            {
                if (m_ListViewControl.Columns[e.ColumnIndex].Width < 50)
                {
                    e.Cancel = true;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// -1 means no column has been clicked yet; DrawColumnHeader then shows the Down glyph on
        /// column 1.
        /// </summary>
        private int sortColumn = -1;


        /// <summary>
        /// Sorts the lisview based on the column type.
        /// </summary>
        /// <param name="columnindex">Column index</param>
        /// <param name="sortorder">Sort order</param>
        /// <param name="columntype">Column type</param>
        public void Sort(int columnindex, SortOrder sortorder, Type columntype)
        {
            // Only the DateTime and plain string comparisons are reachable through this overload,
            // since any type other than DateTime compares as text. Installing the sorter sorts at
            // once, but sortColumn and Sorting are not updated, so header glyphs keep their
            // previous state.
            bool isDateTimeColumn = columntype.Equals(typeof(DateTime));
            m_ListViewControl.ListViewItemSorter = new ListViewItemComparer(columnindex, sortorder, isDateTimeColumn);
            m_ListViewControl.Refresh();
        }

        /// <summary>
        /// Sorts the lisview based on the column type.
        /// </summary>
        /// <param name="column">Column Header</param>
        /// <param name="sortorder">Sort order</param>
        public void Sort(ColumnHeader column, SortOrder sortorder)
        {
            // Sorts by the type named in the header's Tag; a header with no Tag makes every
            // comparison return 0, so the order is left to the sort itself.
            m_ListViewControl.ListViewItemSorter = new ListViewItemComparer(column, sortorder);
            m_ListViewControl.Refresh();
        }

        /// <summary>
        /// The components container owns the image list, so disposing it releases the glyph images.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. OwnerDraw routes header and item painting to the handlers above. The
        /// three default columns carry Tags "string", "formattedsize" and "DateTime", which
        /// ListViewItemComparer uses as type names. Image keys Down, Up and Empty are assigned to
        /// indexes 0, 1 and 2, the order the header painter relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListViewControl));
            this.chk_Selectall = new System.Windows.Forms.CheckBox();
            this.imlSmall = new System.Windows.Forms.ImageList(this.components);
            this.m_ListViewControl = new UserControls.BufferdListView();
            this._Name = new System.Windows.Forms.ColumnHeader();
            this._Size = new System.Windows.Forms.ColumnHeader();
            this._ModifiedDate = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // chk_Selectall
            // 
            this.chk_Selectall.AutoSize = true;
            this.chk_Selectall.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.chk_Selectall.Location = new System.Drawing.Point(54, 25);
            this.chk_Selectall.Name = "chk_Selectall";
            this.chk_Selectall.Size = new System.Drawing.Size(15, 14);
            this.chk_Selectall.TabIndex = 23;
            this.chk_Selectall.UseVisualStyleBackColor = true;
            this.chk_Selectall.Visible = false;
            this.chk_Selectall.Click += new System.EventHandler(this.chk_Selectall_Click);
            // 
            // imlSmall
            // 
            this.imlSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlSmall.ImageStream")));
            this.imlSmall.TransparentColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.imlSmall.Images.SetKeyName(0, "Down");
            this.imlSmall.Images.SetKeyName(1, "Up");
            this.imlSmall.Images.SetKeyName(2, "Empty");
            // 
            // m_ListViewControl
            // 
            this.m_ListViewControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_ListViewControl.CheckBoxes = true;
            this.m_ListViewControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._Name,
            this._Size,
            this._ModifiedDate});
            this.m_ListViewControl.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.m_ListViewControl.FullRowSelect = true;
            this.m_ListViewControl.Location = new System.Drawing.Point(50, 19);
            this.m_ListViewControl.Name = "m_ListViewControl";
            this.m_ListViewControl.OwnerDraw = true;
            this.m_ListViewControl.Size = new System.Drawing.Size(372, 111);
            this.m_ListViewControl.SmallImageList = this.imlSmall;
            this.m_ListViewControl.TabIndex = 0;
            this.m_ListViewControl.UseCompatibleStateImageBehavior = false;
            this.m_ListViewControl.View = System.Windows.Forms.View.Details;
            this.m_ListViewControl.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.m_ListViewControl_DrawColumnHeader);
            this.m_ListViewControl.Resize += new System.EventHandler(this.m_ListViewControl_Resize);
            this.m_ListViewControl.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.m_ListViewControl_ItemChecked);
            this.m_ListViewControl.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.m_ListViewControl_DrawItem);
            this.m_ListViewControl.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.m_ListViewControl_ColumnWidthChanged);
            this.m_ListViewControl.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_ListViewControl_ColumnClick);
            this.m_ListViewControl.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.m_ListViewControl_ColumnWidthChanging);
            // 
            // _Name
            // 
            this._Name.Tag = "string";
            this._Name.Text = "Name";
            this._Name.Width = 400;
            // 
            // _Size
            // 
            this._Size.Tag = "formattedsize";
            this._Size.Text = "Size";
            this._Size.Width = 150;
            // 
            // _ModifiedDate
            // 
            this._ModifiedDate.Tag = "DateTime";
            this._ModifiedDate.Text = "Date Modified";
            this._ModifiedDate.Width = 170;
            // 
            // ListViewControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.chk_Selectall);
            this.Controls.Add(this.m_ListViewControl);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "ListViewControl";
            this.Size = new System.Drawing.Size(561, 150);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ListViewControl_Paint);
            this.Resize += new System.EventHandler(this.ListViewControl_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }

    /// <summary>
    /// Compares two ListViewItems by the text of one subitem, parsed according to a column type. It
    /// is built either from an index plus a date flag or from a ColumnHeader whose Tag and Index
    /// are read at compare time.
    /// </summary>
    class ListViewItemComparer : IComparer
    {
        private int col;
        private SortOrder sortOrder;
        private Boolean bDateColumn;
        private CaseInsensitiveComparer ObjectCompare = new CaseInsensitiveComparer();
        private ColumnHeader columnHeader;

        //This constructor is to sort the listview items based on Date columns
        public ListViewItemComparer(int column, SortOrder order, Boolean IsDateTimeColumn)
        {
            // Leaves columnHeader null, which makes Compare take the index from col and the type
            // from bDateColumn.
            col = column;
            sortOrder = order;
            bDateColumn = IsDateTimeColumn;
        }

        //This constructor is to sort the listview items
        public ListViewItemComparer(ColumnHeader column, SortOrder sortorder)
        {
            // Leaves col and bDateColumn at their defaults; Compare reads the type from column.Tag
            // and the index from column.Index on each call.
            columnHeader = column;
            sortOrder = sortorder;
        }

        /// <summary>
        /// Returns 0 without comparing when a header was given but its Tag is null. Empty cells get
        /// a low sentinel per type (year 1 at noon, minus one second, or -1), so in ascending order
        /// they sort before real values. Any exception, such as a date matching neither format or a
        /// missing subitem, makes the pair compare equal. Descending order negates the result.
        /// </summary>
        public int Compare(object x, object y)
        {
            int CompareResult = 0;
            try
            {
                string objValue1;
                string objValue2;
                string columnType = "string";
                if (columnHeader == null || columnHeader.Tag != null)
                {
                    columnType = columnHeader != null ? columnHeader.Tag.ToString() : (bDateColumn ? "DateTime" : "string");
                    int columnIndex = columnHeader != null ? columnHeader.Index : col;
                    objValue1 = ((ListViewItem)x).SubItems[columnIndex].Text;
                    objValue2 = ((ListViewItem)y).SubItems[columnIndex].Text;

                    switch (columnType)
                    {
                        case "DateTime":
                            {
                                // Accepts either the current culture's short date plus long time
                                // pattern or a fixed year-first pattern; text matching neither
                                // throws, and the catch returns 0.
                                string formatddmmyy = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
                                string formatyymmdd = "yyyy/MM/dd H:mm:ss";
                                string[] formats = { formatddmmyy, formatyymmdd };
                                DateTime date1 = new DateTime(1, 1, 1, 12, 0, 0, 0);
                                if (!String.IsNullOrEmpty(objValue1))
                                {
                                    date1 = DateTime.ParseExact(objValue1, formats, CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None);
                                }
                                DateTime date2 = new DateTime(1, 1, 1, 12, 0, 0, 0);
                                if (!String.IsNullOrEmpty(objValue2))
                                {
                                    date2 = DateTime.ParseExact(objValue2, formats, CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None);
                                }
                                CompareResult = date1.CompareTo(date2);
                            }
                            break;
                        case "TimeSpan":
                            {
                                TimeSpan timeSpanValue1 = new TimeSpan(0, 0, -1);
                                if (!String.IsNullOrEmpty(objValue1))
                                {
                                    // A failed TryParse sets the value to zero, so unparsable text
                                    // sorts above empty cells, which stay at minus one second.
                                    TimeSpan.TryParse(objValue1, out timeSpanValue1);
                                }
                                TimeSpan timeSpanValue2 = new TimeSpan(0, 0, -1);
                                if (!String.IsNullOrEmpty(objValue2))
                                {
                                    TimeSpan.TryParse(objValue2, out timeSpanValue2);
                                }
                                CompareResult = timeSpanValue1.CompareTo(timeSpanValue2);
                            }
                            break;
                        case "formattedsize":
                            {
                                long longValue1 = -1;
                                if (!String.IsNullOrEmpty(objValue1))
                                {
                                    // The size text is converted to a byte count by a helper, so
                                    // values such as differently scaled sizes compare by bytes;
                                    // empty cells stay at -1.
                                    longValue1 = IDComponent.Utility.Util.GetSizeinBytes(objValue1);
                                }
                                long longValue2 = -1;
                                if (!String.IsNullOrEmpty(objValue2))
                                {
                                    longValue2 = IDComponent.Utility.Util.GetSizeinBytes(objValue2);
                                }
                                CompareResult = longValue1.CompareTo(longValue2);
                            }
                            break;
                        case "long":
                            {
                                long longValue1 = -1;
                                if (!String.IsNullOrEmpty(objValue1))
                                {
                                    // A failed parse sets the value to 0, so unparsable text sorts
                                    // just above empty cells at -1.
                                    long.TryParse(objValue1, out longValue1);
                                }
                                long longValue2 = -1;
                                if (!String.IsNullOrEmpty(objValue2))
                                {
                                    long.TryParse(objValue2, out longValue2);
                                }
                                CompareResult = longValue1.CompareTo(longValue2);
                            }
                            break;
                        case "int":
                            {
                                int intValue1 = -1;
                                if (!String.IsNullOrEmpty(objValue1))
                                {
                                    // Same rule as the long case: a failed parse gives 0 and an
                                    // empty cell gives -1.
                                    int.TryParse(objValue1, out intValue1);
                                }
                                int intValue2 = -1;
                                if (!String.IsNullOrEmpty(objValue2))
                                {
                                    int.TryParse(objValue2, out intValue2);
                                }
                                CompareResult = intValue1.CompareTo(intValue2);
                            }
                            break;
                        default:
                            // Culture-sensitive, case-sensitive comparison of the raw texts, used
                            // for "string" and for any Tag not matched above.
                            CompareResult = string.Compare(objValue1, objValue2);
                            break;
                    }
                    if (sortOrder == SortOrder.Descending)
                    {
                        // Flips the ascending order, so empty cells with their low sentinels then
                        // sort last.
                        CompareResult = CompareResult * (-1);
                    }
                }
            }
            catch
            {
                CompareResult = 0;
            }
            return CompareResult;
        }
    }
}
