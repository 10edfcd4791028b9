namespace UserControls
{
    partial class CustomDataGrid
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ContMenuItemRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.ExcludeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnu_RstsetSelItemsDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_RstsetAllItemsDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.MnuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.LBL_SCHREFRESH_SCHCTRL = new System.Windows.Forms.ToolStripMenuItem();
            this.MNUARCHIVECLEANUP = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.timer_BkpProgress = new System.Windows.Forms.Timer(this.components);
            this.timer_BkpElapsed = new System.Windows.Forms.Timer(this.components);
            this.toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.pnlbckupsetsz = new System.Windows.Forms.Panel();
            this.lblBkpsetSizeValue = new System.Windows.Forms.Label();
            this.lblbckstsize = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Path = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Size_Col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.pnlbckupsetsz.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContMenuItemRefresh,
            this.ExcludeMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(170, 48);
            // 
            // ContMenuItemRefresh
            // 
            this.ContMenuItemRefresh.Name = "ContMenuItemRefresh";
            this.ContMenuItemRefresh.Size = new System.Drawing.Size(169, 22);
            this.ContMenuItemRefresh.Text = "Refresh";
            // 
            // ExcludeMenuItem
            // 
            this.ExcludeMenuItem.Name = "ExcludeMenuItem";
            this.ExcludeMenuItem.Size = new System.Drawing.Size(169, 22);
            this.ExcludeMenuItem.Text = "ExcludeMenuItem";
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_RstsetSelItemsDelete,this.mnu_RstsetAllItemsDelete,this.MnuCopy,this.MnuPaste,this.LBL_SCHREFRESH_SCHCTRL});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(205, 136);
            this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);


            // 
            // mnu_RstsetSelItemsDelete
            // 
            this.mnu_RstsetSelItemsDelete.Image = global::UserControls.Properties.Resources.deleteSelected;
            this.mnu_RstsetSelItemsDelete.Name = "mnu_RstsetSelItemsDelete";
            this.mnu_RstsetSelItemsDelete.Size = new System.Drawing.Size(204, 22);
            this.mnu_RstsetSelItemsDelete.Text = "Remove Selected Item(s)";
            this.mnu_RstsetSelItemsDelete.Click += new System.EventHandler(this.RemoveSelecteditem_Click);
            // 
            // mnu_RstsetAllItemsDelete
            // 
            this.mnu_RstsetAllItemsDelete.Image = global::UserControls.Properties.Resources.deleteAll;
            this.mnu_RstsetAllItemsDelete.Name = "mnu_RstsetAllItemsDelete";
            this.mnu_RstsetAllItemsDelete.Size = new System.Drawing.Size(204, 22);
            this.mnu_RstsetAllItemsDelete.Text = "Remove All Items";
            this.mnu_RstsetAllItemsDelete.Click += new System.EventHandler(this.RemoveAllItems_Click);
            // 
            // MnuCopy
            // 
            this.MnuCopy.Image = global::UserControls.Properties.Resources.ide_copy;
            this.MnuCopy.Name = "MnuCopy";
            this.MnuCopy.Size = new System.Drawing.Size(204, 22);
            this.MnuCopy.Text = "Copy selected item(s)";
            this.MnuCopy.Click += new System.EventHandler(this.CopySelectedItem_Click);
            // 
            // MnuPaste
            // 
            this.MnuPaste.Image = global::UserControls.Properties.Resources.ide_paste;
            this.MnuPaste.Name = "MnuPaste";
            this.MnuPaste.Size = new System.Drawing.Size(204, 22);
            this.MnuPaste.Text = "Paste Item(s)";
            this.MnuPaste.Click += new System.EventHandler(this.PasteItem_Click);
            // 
            // LBL_SCHREFRESH_SCHCTRL
            // 
            this.LBL_SCHREFRESH_SCHCTRL.Image = global::UserControls.Properties.Resources.ide_context_refresh;
            this.LBL_SCHREFRESH_SCHCTRL.Name = "LBL_SCHREFRESH_SCHCTRL";
            this.LBL_SCHREFRESH_SCHCTRL.Size = new System.Drawing.Size(204, 22);
            this.LBL_SCHREFRESH_SCHCTRL.Text = "Refresh";
            this.LBL_SCHREFRESH_SCHCTRL.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
			//
            // MNUARCHIVECLEANUP
            // 
            this.MNUARCHIVECLEANUP.Image = global::UserControls.Properties.Resources.ide_ico_arcleanup_nor;
            this.MNUARCHIVECLEANUP.Name = "MNUARCHIVECLEANUP";
            this.MNUARCHIVECLEANUP.Size = new System.Drawing.Size(204, 22);
            this.MNUARCHIVECLEANUP.Text = "Archive Cleanup";
            this.MNUARCHIVECLEANUP.Click += new System.EventHandler(this.archiveToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolTips
            // 
            this.toolTips.ShowAlways = true;
            // 
            // pnlbckupsetsz
            // 
            this.pnlbckupsetsz.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pnlbckupsetsz.Controls.Add(this.lblBkpsetSizeValue);
            this.pnlbckupsetsz.Controls.Add(this.lblbckstsize);
            this.pnlbckupsetsz.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlbckupsetsz.Location = new System.Drawing.Point(2, 275);
            this.pnlbckupsetsz.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.pnlbckupsetsz.Name = "pnlbckupsetsz";
            this.pnlbckupsetsz.Size = new System.Drawing.Size(746, 16);
            this.pnlbckupsetsz.TabIndex = 0;
            this.pnlbckupsetsz.Visible = false;
            // 
            // lblBkpsetSizeValue
            // 
            this.lblBkpsetSizeValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBkpsetSizeValue.AutoSize = true;
            this.lblBkpsetSizeValue.Location = new System.Drawing.Point(635, 1);
            this.lblBkpsetSizeValue.Name = "lblBkpsetSizeValue";
            this.lblBkpsetSizeValue.Size = new System.Drawing.Size(68, 13);
            this.lblBkpsetSizeValue.TabIndex = 1;
            this.lblBkpsetSizeValue.Text = "Calculating...";
            // 
            // lblbckstsize
            // 
            this.lblbckstsize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblbckstsize.AutoSize = true;
            this.lblbckstsize.Location = new System.Drawing.Point(494, 1);
            this.lblbckstsize.Name = "lblbckstsize";
            this.lblbckstsize.Size = new System.Drawing.Size(135, 13);
            this.lblbckstsize.TabIndex = 0;
            this.lblbckstsize.Text = "Estimated BackupSet Size:";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeight = 22;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,this.Path,this.Date,this.Size_Col});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.GridColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.Location = new System.Drawing.Point(2, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(210, 226, 242);
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowTemplate.Height = 20;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(746, 275);
            this.dataGridView1.TabIndex = 2;
            this.dataGridView1.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseDown);
            this.dataGridView1.Click += new System.EventHandler(this.dataGridView1_Click);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "Img";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.NullValue = "System.Drawing.Bitmap";
            this.Column1.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column1.HeaderText = "";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column1.Visible = false;
            this.Column1.Width = 20;
            // 
            // Path
            // 
            this.Path.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Path.DataPropertyName = "Path";
            this.Path.HeaderText = "Files selected for Backup";
            this.Path.MinimumWidth = 150;
            this.Path.Name = "Path";
            this.Path.ReadOnly = true;
            this.Path.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Date
            // 
            this.Date.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Date.DataPropertyName = "Date";
            this.Date.HeaderText = "Count";
            this.Date.MinimumWidth = 100;
            this.Date.Name = "Date";
            this.Date.ReadOnly = true;
            this.Date.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Date.Width = 150;
            // 
            // Size_Col
            // 
            this.Size_Col.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Size_Col.DataPropertyName = "Size";
            this.Size_Col.HeaderText = "Size";
            this.Size_Col.MinimumWidth = 80;
            this.Size_Col.Name = "Size_Col";
            this.Size_Col.ReadOnly = true;
            this.Size_Col.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // CustomDataGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.pnlbckupsetsz);
            this.ForeColor = System.Drawing.SystemColors.Control;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "CustomDataGrid";
            this.Padding = new System.Windows.Forms.Padding(2, 0, 2, 2);
            this.Size = new System.Drawing.Size(750, 293);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.pnlbckupsetsz.ResumeLayout(false);
            this.pnlbckupsetsz.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ContMenuItemRefresh;
        private System.Windows.Forms.ToolStripMenuItem ExcludeMenuItem;
        private System.Windows.Forms.BindingSource fileDetailsBindingSource;
        private System.Windows.Forms.BindingSource fileDetailsBindingSource1;
        private System.Windows.Forms.DataGridViewImageColumn imgDataGridViewImageColumn;
        private System.Windows.Forms.BindingSource fileDetailsBindingSource2;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem mnu_RstsetSelItemsDelete;
        private System.Windows.Forms.ToolStripMenuItem mnu_RstsetAllItemsDelete;
        private System.Windows.Forms.Timer timer_BkpProgress;
        private System.Windows.Forms.Timer timer_BkpElapsed;
        private System.Windows.Forms.ToolTip toolTips;
        private System.Windows.Forms.Panel pnlbckupsetsz;
        private System.Windows.Forms.Label lblBkpsetSizeValue;
        private System.Windows.Forms.Label lblbckstsize;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ToolStripMenuItem MnuCopy;
        private System.Windows.Forms.ToolStripMenuItem MnuPaste;
        private System.Windows.Forms.ToolStripMenuItem LBL_SCHREFRESH_SCHCTRL;
        private System.Windows.Forms.ToolStripMenuItem MNUARCHIVECLEANUP;
        private System.Windows.Forms.DataGridViewImageColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Path;
        private System.Windows.Forms.DataGridViewTextBoxColumn Date;
        private System.Windows.Forms.DataGridViewTextBoxColumn Size_Col;
    }
}
