namespace Client.Forms
{
    partial class LocalBrowse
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocalBrowse));
            this.pic_Close = new System.Windows.Forms.PictureBox();
            this.lblWheretoRst = new System.Windows.Forms.Label();
            this.lbl_Permission = new System.Windows.Forms.Label();
            this.Menu_LocalBrowse = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnu_LocalRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_CreateDir = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_txtBoxCreateDir = new System.Windows.Forms.ToolStripTextBox();
            this.chkDontPromptAgain = new System.Windows.Forms.CheckBox();
            this.lbl_RemotePath = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnClose = new UserControls.CustomButton();
            this.btnSelect = new UserControls.CustomButton();
            this.TreeView_Local = new Client.TreeViews.TreeControl();
            this.pic_Resize = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).BeginInit();
            this.Menu_LocalBrowse.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Resize)).BeginInit();
            this.SuspendLayout();
            // 
            // pic_Close
            // 
            this.pic_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pic_Close.BackColor = System.Drawing.Color.Transparent;
            this.pic_Close.Image = ((System.Drawing.Image)(resources.GetObject("pic_Close.Image")));
            this.pic_Close.Location = new System.Drawing.Point(553, 11);
            this.pic_Close.Name = "pic_Close";
            this.pic_Close.Size = new System.Drawing.Size(9, 10);
            this.pic_Close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_Close.TabIndex = 42;
            this.pic_Close.TabStop = false;
            this.pic_Close.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pic_Close_MouseUp);
            // 
            // lblWheretoRst
            // 
            this.lblWheretoRst.AutoSize = true;
            this.lblWheretoRst.BackColor = System.Drawing.Color.Transparent;
            this.lblWheretoRst.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblWheretoRst.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lblWheretoRst.Location = new System.Drawing.Point(42, 27);
            this.lblWheretoRst.Name = "lblWheretoRst";
            this.lblWheretoRst.Size = new System.Drawing.Size(151, 19);
            this.lblWheretoRst.TabIndex = 43;
            this.lblWheretoRst.Text = "Where to Restore?";
            // 
            // lbl_Permission
            // 
            this.lbl_Permission.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_Permission.AutoSize = true;
            this.lbl_Permission.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Permission.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Permission.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lbl_Permission.Location = new System.Drawing.Point(43, 397);
            this.lbl_Permission.Name = "lbl_Permission";
            this.lbl_Permission.Size = new System.Drawing.Size(286, 15);
            this.lbl_Permission.TabIndex = 45;
            this.lbl_Permission.Text = "Write Permission Is Denied in the Selected Folder";
            this.lbl_Permission.Visible = false;
            // 
            // Menu_LocalBrowse
            // 
            this.Menu_LocalBrowse.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_LocalRefresh,
            this.mnu_CreateDir});
            this.Menu_LocalBrowse.Name = "Menu_LocalBrowse";
            this.Menu_LocalBrowse.Size = new System.Drawing.Size(145, 48);
            this.Menu_LocalBrowse.Opening += new System.ComponentModel.CancelEventHandler(this.Menu_LocalBrowse_Opening);
            // 
            // mnu_LocalRefresh
            // 
            this.mnu_LocalRefresh.Image = ((System.Drawing.Image)(resources.GetObject("mnu_LocalRefresh.Image")));
            this.mnu_LocalRefresh.Name = "mnu_LocalRefresh";
            this.mnu_LocalRefresh.Size = new System.Drawing.Size(144, 22);
            this.mnu_LocalRefresh.Text = "Refresh";
            this.mnu_LocalRefresh.Click += new System.EventHandler(this.mnu_LocalRefresh_Click);
            // 
            // mnu_CreateDir
            // 
            this.mnu_CreateDir.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_txtBoxCreateDir});
            this.mnu_CreateDir.Image = global::Backup.Properties.Resources.createfolder;
            this.mnu_CreateDir.Name = "mnu_CreateDir";
            this.mnu_CreateDir.Size = new System.Drawing.Size(144, 22);
            this.mnu_CreateDir.Text = "Create Folder";
            this.mnu_CreateDir.MouseHover += new System.EventHandler(this.mnu_CreateDir_MouseHover);
            // 
            // mnu_txtBoxCreateDir
            // 
            this.mnu_txtBoxCreateDir.AutoSize = false;
            this.mnu_txtBoxCreateDir.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mnu_txtBoxCreateDir.MaxLength = 255;
            this.mnu_txtBoxCreateDir.Name = "mnu_txtBoxCreateDir";
            this.mnu_txtBoxCreateDir.Size = new System.Drawing.Size(250, 23);
            this.mnu_txtBoxCreateDir.Tag = "MNU_TXTBOXCREATEDIR";
            this.mnu_txtBoxCreateDir.ToolTipText = "Enter folder name";
            this.mnu_txtBoxCreateDir.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mnu_txtBoxCreateDir_KeyPress);
            // 
            // chkDontPromptAgain
            // 
            this.chkDontPromptAgain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkDontPromptAgain.AutoSize = true;
            this.chkDontPromptAgain.BackColor = System.Drawing.Color.Transparent;
            this.chkDontPromptAgain.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkDontPromptAgain.Location = new System.Drawing.Point(43, 435);
            this.chkDontPromptAgain.Name = "chkDontPromptAgain";
            this.chkDontPromptAgain.Size = new System.Drawing.Size(164, 19);
            this.chkDontPromptAgain.TabIndex = 2;
            this.chkDontPromptAgain.Text = "Do not prompt this again.";
            this.chkDontPromptAgain.UseVisualStyleBackColor = false;
            this.chkDontPromptAgain.Visible = false;
            this.chkDontPromptAgain.Click += new System.EventHandler(this.chkRestoreDest_Click);
            // 
            // lbl_RemotePath
            // 
            this.lbl_RemotePath.AutoSize = true;
            this.lbl_RemotePath.BackColor = System.Drawing.Color.Transparent;
            this.lbl_RemotePath.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_RemotePath.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lbl_RemotePath.Location = new System.Drawing.Point(43, 76);
            this.lbl_RemotePath.Name = "lbl_RemotePath";
            this.lbl_RemotePath.Size = new System.Drawing.Size(39, 15);
            this.lbl_RemotePath.TabIndex = 49;
            this.lbl_RemotePath.Text = "Path: ";
            this.lbl_RemotePath.Visible = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.btnClose);
            this.flowLayoutPanel1.Controls.Add(this.btnSelect);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(231, 415);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(304, 35);
            this.flowLayoutPanel1.TabIndex = 50;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.BorderThicknes = 0;
            this.btnClose.CornerRadius.All = 4;
            this.btnClose.CornerRadius.BottomLeft = 4;
            this.btnClose.CornerRadius.BottomRight = 4;
            this.btnClose.CornerRadius.TopLeft = 4;
            this.btnClose.CornerRadius.TopRight = 4;
            this.btnClose.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnClose.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnClose.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnClose.CustomStyle.EndPoint1 = 0;
            this.btnClose.CustomStyle.EndPoint2 = 0;
            this.btnClose.CustomStyle.HasMultiColor = false;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnClose.ForeColor = System.Drawing.SystemColors.Window;
            this.btnClose.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnClose.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnClose.ImageStyle.ShowImage = false;
            this.btnClose.Location = new System.Drawing.Point(211, 3);
            this.btnClose.MinimumSize = new System.Drawing.Size(0, 28);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 28);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelect.AutoSize = true;
            this.btnSelect.BackColor = System.Drawing.Color.Transparent;
            this.btnSelect.BorderThicknes = 0;
            this.btnSelect.CornerRadius.All = 4;
            this.btnSelect.CornerRadius.BottomLeft = 4;
            this.btnSelect.CornerRadius.BottomRight = 4;
            this.btnSelect.CornerRadius.TopLeft = 4;
            this.btnSelect.CornerRadius.TopRight = 4;
            this.btnSelect.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnSelect.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnSelect.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnSelect.CustomStyle.EndPoint1 = 0;
            this.btnSelect.CustomStyle.EndPoint2 = 0;
            this.btnSelect.CustomStyle.HasMultiColor = false;
            this.btnSelect.FlatAppearance.BorderSize = 0;
            this.btnSelect.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSelect.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelect.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnSelect.ForeColor = System.Drawing.SystemColors.Window;
            this.btnSelect.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnSelect.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnSelect.ImageStyle.ShowImage = false;
            this.btnSelect.Location = new System.Drawing.Point(115, 3);
            this.btnSelect.MinimumSize = new System.Drawing.Size(0, 28);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(90, 28);
            this.btnSelect.TabIndex = 4;
            this.btnSelect.Text = "&Select";
            this.btnSelect.UseVisualStyleBackColor = false;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            this.btnSelect.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseDown);
            this.btnSelect.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            this.btnSelect.MouseHover += new System.EventHandler(this.btnClose_MouseHover);
            this.btnSelect.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseUp);
            // 
            // TreeView_Local
            // 
            this.TreeView_Local.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TreeView_Local.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.TreeView_Local.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TreeView_Local.ContextMenuStrip = this.Menu_LocalBrowse;
            this.TreeView_Local.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.TreeView_Local.Location = new System.Drawing.Point(44, 95);
            this.TreeView_Local.Name = "TreeView_Local";
            this.TreeView_Local.Size = new System.Drawing.Size(487, 292);
            this.TreeView_Local.TabIndex = 1;
            // 
            // pic_Resize
            // 
            this.pic_Resize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pic_Resize.BackColor = System.Drawing.Color.Transparent;
            this.pic_Resize.Image = global::Backup.Properties.Resources.ide_main_dragresize;
            this.pic_Resize.Location = new System.Drawing.Point(558, 447);
            this.pic_Resize.Name = "pic_Resize";
            this.pic_Resize.Size = new System.Drawing.Size(14, 13);
            this.pic_Resize.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_Resize.TabIndex = 48;
            this.pic_Resize.TabStop = false;
            // 
            // LocalBrowse
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(573, 461);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.lbl_RemotePath);
            this.Controls.Add(this.pic_Resize);
            this.Controls.Add(this.chkDontPromptAgain);
            this.Controls.Add(this.lbl_Permission);
            this.Controls.Add(this.lblWheretoRst);
            this.Controls.Add(this.pic_Close);
            this.Controls.Add(this.TreeView_Local);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(573, 428);
            this.Name = "LocalBrowse";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Local Browse";
            this.Load += new System.EventHandler(this.LocalBrowse_Load);
            this.Shown += new System.EventHandler(this.LocalBrowse_Shown);
            this.ResizeEnd += new System.EventHandler(this.LocalBrowse_ResizeEnd);
            this.VisibleChanged += new System.EventHandler(this.LocalBrowse_VisibleChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LocalBrowse_MouseDown);
            this.Validated += new System.EventHandler(this.LocalBrowse_Validated);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).EndInit();
            this.Menu_LocalBrowse.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Resize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Client.TreeViews.TreeControl TreeView_Local;
        private System.Windows.Forms.PictureBox pic_Close;
        private System.Windows.Forms.Label lblWheretoRst;
        private System.Windows.Forms.Label lbl_Permission;
        private System.Windows.Forms.ContextMenuStrip Menu_LocalBrowse;
        private System.Windows.Forms.ToolStripMenuItem mnu_LocalRefresh;
        private System.Windows.Forms.CheckBox chkDontPromptAgain;
        private System.Windows.Forms.ToolStripMenuItem mnu_CreateDir;
        private System.Windows.Forms.ToolStripTextBox mnu_txtBoxCreateDir;
        private System.Windows.Forms.Label lbl_RemotePath;
        private UserControls.CustomButton btnSelect;
        private UserControls.CustomButton btnClose;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.PictureBox pic_Resize;
    }
}
