using UserControls;

namespace AdvanceBackup.SharePoint
{
    partial class SharePointControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SharePointControl));
            this.pnlSharePoint = new System.Windows.Forms.Panel();
            this.btnBrowseRestore = new UserControls.CustomButton();
            this.pictShpRstHelp = new System.Windows.Forms.PictureBox();
            this.lblCaption2 = new System.Windows.Forms.Label();
            this.LBLSELWEBBACKUP = new System.Windows.Forms.Label();
            this.lblRestoreStatus = new System.Windows.Forms.Label();
            this.lblCaption1 = new System.Windows.Forms.Label();
            this.txtRestoreTmpLoc = new System.Windows.Forms.TextBox();
            this.btnViewLog = new UserControls.CustomButton();
            this.btnRestore = new UserControls.CustomButton();
            this.tbl_Treeviews = new System.Windows.Forms.TableLayoutPanel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.treeView2 = new System.Windows.Forms.TreeView();
            this.pnlSharepointBackup = new System.Windows.Forms.Panel();
            this.btnLocalBkpLoc = new UserControls.CustomButton();
            this.pnlBackupOptions = new UserControls.BufferedPanel();
            this.cmbLocalEncrypt = new System.Windows.Forms.ComboBox();
            this.pictOnlineBkpHelp = new System.Windows.Forms.PictureBox();
            this.pictLocalBkpHelp = new System.Windows.Forms.PictureBox();
            this.rbBothBackup = new System.Windows.Forms.RadioButton();
            this.rbLocalBackup = new System.Windows.Forms.RadioButton();
            this.rbOnlineBackup = new System.Windows.Forms.RadioButton();
            this.btnSaveBkpset = new UserControls.CustomButton();
            this.btnDeleteBkpset = new UserControls.CustomButton();
            this.trvSPBackup = new System.Windows.Forms.TreeView();
            this.lblLocalBkpPath = new System.Windows.Forms.Label();
            this.txtLocalBackupLoc = new System.Windows.Forms.TextBox();
            this.LBLWEBAPP = new System.Windows.Forms.Label();
            this.btnScheduleNow = new UserControls.CustomButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlSharePoint.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictShpRstHelp)).BeginInit();
            this.tbl_Treeviews.SuspendLayout();
            this.pnlSharepointBackup.SuspendLayout();
            this.pnlBackupOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlSharePoint
            // 
            this.pnlSharePoint.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSharePoint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(239)))), ((int)(((byte)(246)))));
            this.pnlSharePoint.Controls.Add(this.btnBrowseRestore);
            this.pnlSharePoint.Controls.Add(this.pictShpRstHelp);
            this.pnlSharePoint.Controls.Add(this.lblCaption2);
            this.pnlSharePoint.Controls.Add(this.LBLSELWEBBACKUP);
            this.pnlSharePoint.Controls.Add(this.lblRestoreStatus);
            this.pnlSharePoint.Controls.Add(this.lblCaption1);
            this.pnlSharePoint.Controls.Add(this.txtRestoreTmpLoc);
            this.pnlSharePoint.Controls.Add(this.btnViewLog);
            this.pnlSharePoint.Controls.Add(this.btnRestore);
            this.pnlSharePoint.Controls.Add(this.tbl_Treeviews);
            this.pnlSharePoint.Controls.Add(this.pnlSharepointBackup);
            this.pnlSharePoint.Location = new System.Drawing.Point(14, 3);
            this.pnlSharePoint.Name = "pnlSharePoint";
            this.pnlSharePoint.Size = new System.Drawing.Size(707, 462);
            this.pnlSharePoint.TabIndex = 66;
            this.pnlSharePoint.MouseHover += new System.EventHandler(this.pnlSharePoint_MouseHover);
            // 
            // btnBrowseRestore
            // 
            this.btnBrowseRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseRestore.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowseRestore.BorderThicknes = 0;
            this.btnBrowseRestore.CornerRadius.All = 4;
            this.btnBrowseRestore.CornerRadius.BottomLeft = 4;
            this.btnBrowseRestore.CornerRadius.BottomRight = 4;
            this.btnBrowseRestore.CornerRadius.TopLeft = 4;
            this.btnBrowseRestore.CornerRadius.TopRight = 4;
            this.btnBrowseRestore.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnBrowseRestore.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnBrowseRestore.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnBrowseRestore.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnBrowseRestore.CustomStyle.EndPoint1 = 0;
            this.btnBrowseRestore.CustomStyle.EndPoint2 = 0;
            this.btnBrowseRestore.CustomStyle.HasMultiColor = false;
            this.btnBrowseRestore.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnBrowseRestore.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnBrowseRestore.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnBrowseRestore.FlatAppearance.BorderSize = 0;
            this.btnBrowseRestore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseRestore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseRestore.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBrowseRestore.ForeColor = System.Drawing.Color.White;
            this.btnBrowseRestore.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnBrowseRestore.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnBrowseRestore.ImageStyle.ShowImage = false;
            this.btnBrowseRestore.Location = new System.Drawing.Point(650, 23);
            this.btnBrowseRestore.Name = "btnBrowseRestore";
            this.btnBrowseRestore.Size = new System.Drawing.Size(32, 22);
            this.btnBrowseRestore.TabIndex = 114;
            this.btnBrowseRestore.Text = ". . .";
            this.btnBrowseRestore.UseVisualStyleBackColor = false;
            this.btnBrowseRestore.Click += new System.EventHandler(this.btnBrowseRestore_Click);
            // 
            // pictShpRstHelp
            // 
            this.pictShpRstHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictShpRstHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictShpRstHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictShpRstHelp.Image")));
            this.pictShpRstHelp.Location = new System.Drawing.Point(685, 28);
            this.pictShpRstHelp.Name = "pictShpRstHelp";
            this.pictShpRstHelp.Size = new System.Drawing.Size(13, 13);
            this.pictShpRstHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictShpRstHelp.TabIndex = 78;
            this.pictShpRstHelp.TabStop = false;
            this.pictShpRstHelp.Click += new System.EventHandler(this.pictShpRstHelp_Click);
            // 
            // lblCaption2
            // 
            this.lblCaption2.AutoSize = true;
            this.lblCaption2.BackColor = System.Drawing.Color.Transparent;
            this.lblCaption2.Location = new System.Drawing.Point(324, 59);
            this.lblCaption2.Name = "lblCaption2";
            this.lblCaption2.Size = new System.Drawing.Size(282, 15);
            this.lblCaption2.TabIndex = 68;
            this.lblCaption2.Text = "Web applications in local farm (SharePoint Server)";
            // 
            // LBLSELWEBBACKUP
            // 
            this.LBLSELWEBBACKUP.AutoSize = true;
            this.LBLSELWEBBACKUP.BackColor = System.Drawing.Color.Transparent;
            this.LBLSELWEBBACKUP.Location = new System.Drawing.Point(78, 7);
            this.LBLSELWEBBACKUP.Name = "LBLSELWEBBACKUP";
            this.LBLSELWEBBACKUP.Size = new System.Drawing.Size(337, 15);
            this.LBLSELWEBBACKUP.TabIndex = 74;
            this.LBLSELWEBBACKUP.Text = "Select the website(s) that you want to backup to your account";
            // 
            // lblRestoreStatus
            // 
            this.lblRestoreStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRestoreStatus.AutoSize = true;
            this.lblRestoreStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblRestoreStatus.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblRestoreStatus.ForeColor = System.Drawing.Color.Red;
            this.lblRestoreStatus.Location = new System.Drawing.Point(5, 433);
            this.lblRestoreStatus.Name = "lblRestoreStatus";
            this.lblRestoreStatus.Size = new System.Drawing.Size(266, 15);
            this.lblRestoreStatus.TabIndex = 71;
            this.lblRestoreStatus.Text = "Restore operation is in progress, please wait ...";
            this.lblRestoreStatus.Visible = false;
            // 
            // lblCaption1
            // 
            this.lblCaption1.AutoSize = true;
            this.lblCaption1.BackColor = System.Drawing.Color.Transparent;
            this.lblCaption1.Location = new System.Drawing.Point(5, 59);
            this.lblCaption1.Name = "lblCaption1";
            this.lblCaption1.Size = new System.Drawing.Size(298, 15);
            this.lblCaption1.TabIndex = 67;
            this.lblCaption1.Text = "Site collections in backup folder (\'IBSharePointBkset\')";
            // 
            // txtRestoreTmpLoc
            // 
            this.txtRestoreTmpLoc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRestoreTmpLoc.BackColor = System.Drawing.Color.White;
            this.txtRestoreTmpLoc.Location = new System.Drawing.Point(11, 25);
            this.txtRestoreTmpLoc.Name = "txtRestoreTmpLoc";
            this.txtRestoreTmpLoc.ReadOnly = true;
            this.txtRestoreTmpLoc.Size = new System.Drawing.Size(636, 21);
            this.txtRestoreTmpLoc.TabIndex = 40;
            this.txtRestoreTmpLoc.TabStop = false;
            // 
            // btnViewLog
            // 
            this.btnViewLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnViewLog.AutoSize = true;
            this.btnViewLog.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnViewLog.BackColor = System.Drawing.Color.Transparent;
            this.btnViewLog.BorderThicknes = 0;
            this.btnViewLog.CornerRadius.All = 4;
            this.btnViewLog.CornerRadius.BottomLeft = 4;
            this.btnViewLog.CornerRadius.BottomRight = 4;
            this.btnViewLog.CornerRadius.TopLeft = 4;
            this.btnViewLog.CornerRadius.TopRight = 4;
            this.btnViewLog.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnViewLog.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnViewLog.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnViewLog.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnViewLog.CustomStyle.EndPoint1 = 0;
            this.btnViewLog.CustomStyle.EndPoint2 = 0;
            this.btnViewLog.CustomStyle.HasMultiColor = false;
            this.btnViewLog.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnViewLog.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnViewLog.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnViewLog.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.btnViewLog.FlatAppearance.BorderSize = 0;
            this.btnViewLog.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnViewLog.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnViewLog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnViewLog.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnViewLog.ForeColor = System.Drawing.SystemColors.Window;
            this.btnViewLog.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnViewLog.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnViewLog.ImageStyle.ShowImage = false;
            this.btnViewLog.Location = new System.Drawing.Point(515, 425);
            this.btnViewLog.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnViewLog.MinimumSize = new System.Drawing.Size(90, 27);
            this.btnViewLog.Name = "btnViewLog";
            this.btnViewLog.Size = new System.Drawing.Size(90, 27);
            this.btnViewLog.TabIndex = 72;
            this.btnViewLog.Text = "View Log";
            this.btnViewLog.UseVisualStyleBackColor = false;
            this.btnViewLog.Visible = false;
            this.btnViewLog.Click += new System.EventHandler(this.btnViewLog_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRestore.AutoSize = true;
            this.btnRestore.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRestore.BackColor = System.Drawing.Color.Transparent;
            this.btnRestore.BorderThicknes = 0;
            this.btnRestore.CornerRadius.All = 4;
            this.btnRestore.CornerRadius.BottomLeft = 4;
            this.btnRestore.CornerRadius.BottomRight = 4;
            this.btnRestore.CornerRadius.TopLeft = 4;
            this.btnRestore.CornerRadius.TopRight = 4;
            this.btnRestore.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnRestore.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnRestore.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnRestore.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnRestore.CustomStyle.EndPoint1 = 0;
            this.btnRestore.CustomStyle.EndPoint2 = 0;
            this.btnRestore.CustomStyle.HasMultiColor = false;
            this.btnRestore.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnRestore.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnRestore.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnRestore.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.btnRestore.FlatAppearance.BorderSize = 0;
            this.btnRestore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRestore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestore.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnRestore.ForeColor = System.Drawing.SystemColors.Window;
            this.btnRestore.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnRestore.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnRestore.ImageStyle.ShowImage = false;
            this.btnRestore.Location = new System.Drawing.Point(610, 425);
            this.btnRestore.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnRestore.MinimumSize = new System.Drawing.Size(90, 27);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(90, 27);
            this.btnRestore.TabIndex = 72;
            this.btnRestore.Text = "Restore";
            this.btnRestore.UseVisualStyleBackColor = false;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // tbl_Treeviews
            // 
            this.tbl_Treeviews.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbl_Treeviews.ColumnCount = 3;
            this.tbl_Treeviews.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49F));
            this.tbl_Treeviews.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2F));
            this.tbl_Treeviews.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49F));
            this.tbl_Treeviews.Controls.Add(this.treeView1, 2, 0);
            this.tbl_Treeviews.Controls.Add(this.treeView2, 0, 0);
            this.tbl_Treeviews.Location = new System.Drawing.Point(8, 84);
            this.tbl_Treeviews.Name = "tbl_Treeviews";
            this.tbl_Treeviews.RowCount = 1;
            this.tbl_Treeviews.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tbl_Treeviews.Size = new System.Drawing.Size(692, 331);
            this.tbl_Treeviews.TabIndex = 75;
            this.tbl_Treeviews.Resize += new System.EventHandler(this.tbl_Treeviews_Resize);
            // 
            // treeView1
            // 
            this.treeView1.CheckBoxes = true;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(355, 3);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(334, 325);
            this.treeView1.TabIndex = 71;
            this.treeView1.TabStop = false;
            this.treeView1.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.trvSPBackup_BeforeExpand);
            // 
            // treeView2
            // 
            this.treeView2.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.treeView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView2.HideSelection = false;
            this.treeView2.Location = new System.Drawing.Point(3, 3);
            this.treeView2.Name = "treeView2";
            this.treeView2.Size = new System.Drawing.Size(333, 325);
            this.treeView2.TabIndex = 70;
            this.treeView2.TabStop = false;
            this.treeView2.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView2_BeforeExpand);
            this.treeView2.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView2_AfterSelect);
            // 
            // pnlSharepointBackup
            // 
            this.pnlSharepointBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSharepointBackup.Controls.Add(this.btnLocalBkpLoc);
            this.pnlSharepointBackup.Controls.Add(this.pnlBackupOptions);
            this.pnlSharepointBackup.Controls.Add(this.btnSaveBkpset);
            this.pnlSharepointBackup.Controls.Add(this.btnDeleteBkpset);
            this.pnlSharepointBackup.Controls.Add(this.trvSPBackup);
            this.pnlSharepointBackup.Controls.Add(this.lblLocalBkpPath);
            this.pnlSharepointBackup.Controls.Add(this.txtLocalBackupLoc);
            this.pnlSharepointBackup.Controls.Add(this.LBLWEBAPP);
            this.pnlSharepointBackup.Controls.Add(this.btnScheduleNow);
            this.pnlSharepointBackup.Location = new System.Drawing.Point(1, 0);
            this.pnlSharepointBackup.Name = "pnlSharepointBackup";
            this.pnlSharepointBackup.Size = new System.Drawing.Size(703, 462);
            this.pnlSharepointBackup.TabIndex = 76;
            this.pnlSharepointBackup.MouseHover += new System.EventHandler(this.pnlSharePoint_MouseHover);
            // 
            // btnLocalBkpLoc
            // 
            this.btnLocalBkpLoc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLocalBkpLoc.BackColor = System.Drawing.Color.Transparent;
            this.btnLocalBkpLoc.BorderThicknes = 0;
            this.btnLocalBkpLoc.CornerRadius.All = 4;
            this.btnLocalBkpLoc.CornerRadius.BottomLeft = 4;
            this.btnLocalBkpLoc.CornerRadius.BottomRight = 4;
            this.btnLocalBkpLoc.CornerRadius.TopLeft = 4;
            this.btnLocalBkpLoc.CornerRadius.TopRight = 4;
            this.btnLocalBkpLoc.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnLocalBkpLoc.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnLocalBkpLoc.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnLocalBkpLoc.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnLocalBkpLoc.CustomStyle.EndPoint1 = 0;
            this.btnLocalBkpLoc.CustomStyle.EndPoint2 = 0;
            this.btnLocalBkpLoc.CustomStyle.HasMultiColor = false;
            this.btnLocalBkpLoc.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnLocalBkpLoc.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnLocalBkpLoc.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnLocalBkpLoc.FlatAppearance.BorderSize = 0;
            this.btnLocalBkpLoc.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnLocalBkpLoc.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnLocalBkpLoc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLocalBkpLoc.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnLocalBkpLoc.ForeColor = System.Drawing.Color.White;
            this.btnLocalBkpLoc.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnLocalBkpLoc.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnLocalBkpLoc.ImageStyle.ShowImage = false;
            this.btnLocalBkpLoc.Location = new System.Drawing.Point(635, 360);
            this.btnLocalBkpLoc.Name = "btnLocalBkpLoc";
            this.btnLocalBkpLoc.Size = new System.Drawing.Size(32, 22);
            this.btnLocalBkpLoc.TabIndex = 116;
            this.btnLocalBkpLoc.Text = ". . .";
            this.btnLocalBkpLoc.UseVisualStyleBackColor = false;
            this.btnLocalBkpLoc.Click += new System.EventHandler(this.btnLocalBkpLoc_Click);
            // 
            // pnlBackupOptions
            // 
            this.pnlBackupOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBackupOptions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(214)))), ((int)(((byte)(228)))));
            this.pnlBackupOptions.Controls.Add(this.cmbLocalEncrypt);
            this.pnlBackupOptions.Controls.Add(this.pictOnlineBkpHelp);
            this.pnlBackupOptions.Controls.Add(this.pictLocalBkpHelp);
            this.pnlBackupOptions.Controls.Add(this.rbBothBackup);
            this.pnlBackupOptions.Controls.Add(this.rbLocalBackup);
            this.pnlBackupOptions.Controls.Add(this.rbOnlineBackup);
            this.pnlBackupOptions.Location = new System.Drawing.Point(18, 390);
            this.pnlBackupOptions.Name = "pnlBackupOptions";
            this.pnlBackupOptions.Size = new System.Drawing.Size(668, 29);
            this.pnlBackupOptions.TabIndex = 115;
            // 
            // cmbLocalEncrypt
            // 
            this.cmbLocalEncrypt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocalEncrypt.FormattingEnabled = true;
            this.cmbLocalEncrypt.Items.AddRange(new object[] {
            "Do not encrypt local backup data",
            "Encrypt local backup data"});
            this.cmbLocalEncrypt.Location = new System.Drawing.Point(285, 4);
            this.cmbLocalEncrypt.Margin = new System.Windows.Forms.Padding(6, 3, 2, 3);
            this.cmbLocalEncrypt.Name = "cmbLocalEncrypt";
            this.cmbLocalEncrypt.Size = new System.Drawing.Size(189, 23);
            this.cmbLocalEncrypt.TabIndex = 60;
            this.cmbLocalEncrypt.SelectedIndexChanged += new System.EventHandler(this.cmbLocalEncrypt_SelectedIndexChanged);
            // 
            // pictOnlineBkpHelp
            // 
            this.pictOnlineBkpHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictOnlineBkpHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictOnlineBkpHelp.Image")));
            this.pictOnlineBkpHelp.Location = new System.Drawing.Point(110, 9);
            this.pictOnlineBkpHelp.Name = "pictOnlineBkpHelp";
            this.pictOnlineBkpHelp.Size = new System.Drawing.Size(13, 13);
            this.pictOnlineBkpHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictOnlineBkpHelp.TabIndex = 59;
            this.pictOnlineBkpHelp.TabStop = false;
            this.pictOnlineBkpHelp.Click += new System.EventHandler(this.pictOnlineBkpHelp_Click);
            // 
            // pictLocalBkpHelp
            // 
            this.pictLocalBkpHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictLocalBkpHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictLocalBkpHelp.Image")));
            this.pictLocalBkpHelp.Location = new System.Drawing.Point(480, 9);
            this.pictLocalBkpHelp.Name = "pictLocalBkpHelp";
            this.pictLocalBkpHelp.Size = new System.Drawing.Size(13, 13);
            this.pictLocalBkpHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictLocalBkpHelp.TabIndex = 58;
            this.pictLocalBkpHelp.TabStop = false;
            this.pictLocalBkpHelp.Click += new System.EventHandler(this.pictLocalBkpHelp_Click);
            // 
            // rbBothBackup
            // 
            this.rbBothBackup.AutoSize = true;
            this.rbBothBackup.Location = new System.Drawing.Point(540, 6);
            this.rbBothBackup.Name = "rbBothBackup";
            this.rbBothBackup.Size = new System.Drawing.Size(50, 19);
            this.rbBothBackup.TabIndex = 4;
            this.rbBothBackup.Text = "Both";
            this.rbBothBackup.UseVisualStyleBackColor = true;
            this.rbBothBackup.Visible = false;
            this.rbBothBackup.CheckedChanged += new System.EventHandler(this.rbLocalBackup_CheckedChanged);
            // 
            // rbLocalBackup
            // 
            this.rbLocalBackup.AutoSize = true;
            this.rbLocalBackup.Location = new System.Drawing.Point(187, 6);
            this.rbLocalBackup.Name = "rbLocalBackup";
            this.rbLocalBackup.Size = new System.Drawing.Size(99, 19);
            this.rbLocalBackup.TabIndex = 3;
            this.rbLocalBackup.Text = "Local Backup";
            this.rbLocalBackup.UseVisualStyleBackColor = true;
            this.rbLocalBackup.CheckedChanged += new System.EventHandler(this.rbLocalBackup_CheckedChanged);
            // 
            // rbOnlineBackup
            // 
            this.rbOnlineBackup.AutoSize = true;
            this.rbOnlineBackup.Checked = true;
            this.rbOnlineBackup.Location = new System.Drawing.Point(11, 6);
            this.rbOnlineBackup.Name = "rbOnlineBackup";
            this.rbOnlineBackup.Size = new System.Drawing.Size(105, 19);
            this.rbOnlineBackup.TabIndex = 2;
            this.rbOnlineBackup.TabStop = true;
            this.rbOnlineBackup.Text = "Online Backup";
            this.rbOnlineBackup.UseVisualStyleBackColor = true;
            this.rbOnlineBackup.CheckedChanged += new System.EventHandler(this.rbOnlineBackup_CheckedChanged);
            // 
            // btnSaveBkpset
            // 
            this.btnSaveBkpset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveBkpset.AutoSize = true;
            this.btnSaveBkpset.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSaveBkpset.BackColor = System.Drawing.Color.Transparent;
            this.btnSaveBkpset.BorderThicknes = 0;
            this.btnSaveBkpset.CornerRadius.All = 4;
            this.btnSaveBkpset.CornerRadius.BottomLeft = 4;
            this.btnSaveBkpset.CornerRadius.BottomRight = 4;
            this.btnSaveBkpset.CornerRadius.TopLeft = 4;
            this.btnSaveBkpset.CornerRadius.TopRight = 4;
            this.btnSaveBkpset.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSaveBkpset.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnSaveBkpset.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnSaveBkpset.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnSaveBkpset.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnSaveBkpset.CustomStyle.EndPoint1 = 0;
            this.btnSaveBkpset.CustomStyle.EndPoint2 = 0;
            this.btnSaveBkpset.CustomStyle.HasMultiColor = false;
            this.btnSaveBkpset.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnSaveBkpset.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnSaveBkpset.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnSaveBkpset.FlatAppearance.BorderSize = 0;
            this.btnSaveBkpset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSaveBkpset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSaveBkpset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveBkpset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnSaveBkpset.ForeColor = System.Drawing.SystemColors.Window;
            this.btnSaveBkpset.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnSaveBkpset.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnSaveBkpset.ImageStyle.ShowImage = false;
            this.btnSaveBkpset.Location = new System.Drawing.Point(6, 425);
            this.btnSaveBkpset.MinimumSize = new System.Drawing.Size(65, 27);
            this.btnSaveBkpset.Name = "btnSaveBkpset";
            this.btnSaveBkpset.Size = new System.Drawing.Size(65, 27);
            this.btnSaveBkpset.TabIndex = 106;
            this.btnSaveBkpset.Text = "Save";
            this.btnSaveBkpset.UseVisualStyleBackColor = false;
            this.btnSaveBkpset.Visible = false;
            this.btnSaveBkpset.Click += new System.EventHandler(this.btnSaveBkpset_Click);
            // 
            // btnDeleteBkpset
            // 
            this.btnDeleteBkpset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDeleteBkpset.AutoSize = true;
            this.btnDeleteBkpset.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnDeleteBkpset.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteBkpset.BorderThicknes = 0;
            this.btnDeleteBkpset.CornerRadius.All = 4;
            this.btnDeleteBkpset.CornerRadius.BottomLeft = 4;
            this.btnDeleteBkpset.CornerRadius.BottomRight = 4;
            this.btnDeleteBkpset.CornerRadius.TopLeft = 4;
            this.btnDeleteBkpset.CornerRadius.TopRight = 4;
            this.btnDeleteBkpset.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnDeleteBkpset.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnDeleteBkpset.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnDeleteBkpset.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnDeleteBkpset.CustomStyle.EndPoint1 = 0;
            this.btnDeleteBkpset.CustomStyle.EndPoint2 = 0;
            this.btnDeleteBkpset.CustomStyle.HasMultiColor = false;
            this.btnDeleteBkpset.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnDeleteBkpset.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnDeleteBkpset.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnDeleteBkpset.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.btnDeleteBkpset.FlatAppearance.BorderSize = 0;
            this.btnDeleteBkpset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteBkpset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteBkpset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteBkpset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnDeleteBkpset.ForeColor = System.Drawing.SystemColors.Window;
            this.btnDeleteBkpset.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnDeleteBkpset.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnDeleteBkpset.ImageStyle.ShowImage = false;
            this.btnDeleteBkpset.Location = new System.Drawing.Point(103, 423);
            this.btnDeleteBkpset.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnDeleteBkpset.MinimumSize = new System.Drawing.Size(120, 27);
            this.btnDeleteBkpset.Name = "btnDeleteBkpset";
            this.btnDeleteBkpset.Size = new System.Drawing.Size(120, 27);
            this.btnDeleteBkpset.TabIndex = 105;
            this.btnDeleteBkpset.Text = "Delete Backupset";
            this.btnDeleteBkpset.UseVisualStyleBackColor = false;
            this.btnDeleteBkpset.Visible = false;
            this.btnDeleteBkpset.Click += new System.EventHandler(this.btnDeleteBkpset_Click);
            // 
            // trvSPBackup
            // 
            this.trvSPBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trvSPBackup.CheckBoxes = true;
            this.trvSPBackup.HideSelection = false;
            this.trvSPBackup.Location = new System.Drawing.Point(18, 32);
            this.trvSPBackup.Name = "trvSPBackup";
            this.trvSPBackup.Size = new System.Drawing.Size(668, 319);
            this.trvSPBackup.TabIndex = 74;
            this.trvSPBackup.TabStop = false;
            this.trvSPBackup.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trvSPBackup_AfterCheck);
            this.trvSPBackup.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.trvSPBackup_BeforeExpand);
            // 
            // lblLocalBkpPath
            // 
            this.lblLocalBkpPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLocalBkpPath.AutoSize = true;
            this.lblLocalBkpPath.BackColor = System.Drawing.Color.Transparent;
            this.lblLocalBkpPath.Location = new System.Drawing.Point(18, 365);
            this.lblLocalBkpPath.Name = "lblLocalBkpPath";
            this.lblLocalBkpPath.Size = new System.Drawing.Size(234, 15);
            this.lblLocalBkpPath.TabIndex = 78;
            this.lblLocalBkpPath.Text = "SharePoint Server temporary backup path";
            // 
            // txtLocalBackupLoc
            // 
            this.txtLocalBackupLoc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLocalBackupLoc.BackColor = System.Drawing.Color.White;
            this.txtLocalBackupLoc.Location = new System.Drawing.Point(210, 362);
            this.txtLocalBackupLoc.Name = "txtLocalBackupLoc";
            this.txtLocalBackupLoc.ReadOnly = true;
            this.txtLocalBackupLoc.Size = new System.Drawing.Size(428, 21);
            this.txtLocalBackupLoc.TabIndex = 76;
            this.txtLocalBackupLoc.TabStop = false;
            // 
            // LBLWEBAPP
            // 
            this.LBLWEBAPP.AutoSize = true;
            this.LBLWEBAPP.BackColor = System.Drawing.Color.Transparent;
            this.LBLWEBAPP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLWEBAPP.Location = new System.Drawing.Point(18, 9);
            this.LBLWEBAPP.Name = "LBLWEBAPP";
            this.LBLWEBAPP.Size = new System.Drawing.Size(293, 15);
            this.LBLWEBAPP.TabIndex = 75;
            this.LBLWEBAPP.Text = "Web applications in local farm (SharePoint Server)";
            // 
            // btnScheduleNow
            // 
            this.btnScheduleNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnScheduleNow.AutoSize = true;
            this.btnScheduleNow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnScheduleNow.BackColor = System.Drawing.Color.Transparent;
            this.btnScheduleNow.BorderThicknes = 0;
            this.btnScheduleNow.CornerRadius.All = 4;
            this.btnScheduleNow.CornerRadius.BottomLeft = 4;
            this.btnScheduleNow.CornerRadius.BottomRight = 4;
            this.btnScheduleNow.CornerRadius.TopLeft = 4;
            this.btnScheduleNow.CornerRadius.TopRight = 4;
            this.btnScheduleNow.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnScheduleNow.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnScheduleNow.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnScheduleNow.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnScheduleNow.CustomStyle.EndPoint1 = 0;
            this.btnScheduleNow.CustomStyle.EndPoint2 = 0;
            this.btnScheduleNow.CustomStyle.HasMultiColor = false;
            this.btnScheduleNow.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnScheduleNow.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnScheduleNow.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnScheduleNow.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.btnScheduleNow.FlatAppearance.BorderSize = 0;
            this.btnScheduleNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnScheduleNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnScheduleNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnScheduleNow.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnScheduleNow.ForeColor = System.Drawing.SystemColors.Window;
            this.btnScheduleNow.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnScheduleNow.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnScheduleNow.ImageStyle.ShowImage = false;
            this.btnScheduleNow.Location = new System.Drawing.Point(578, 428);
            this.btnScheduleNow.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnScheduleNow.MinimumSize = new System.Drawing.Size(110, 27);
            this.btnScheduleNow.Name = "btnScheduleNow";
            this.btnScheduleNow.Size = new System.Drawing.Size(110, 27);
            this.btnScheduleNow.TabIndex = 73;
            this.btnScheduleNow.Text = "Schedule Now";
            this.btnScheduleNow.UseVisualStyleBackColor = false;
            this.btnScheduleNow.Click += new System.EventHandler(this.btnScheduleNow_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 3000;
            this.toolTip1.AutoPopDelay = 30000;
            this.toolTip1.InitialDelay = 200;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 200;
            this.toolTip1.ShowAlways = true;
            // 
            // SharePointControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pnlSharePoint);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "SharePointControl";
            this.Size = new System.Drawing.Size(737, 485);
            this.pnlSharePoint.ResumeLayout(false);
            this.pnlSharePoint.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictShpRstHelp)).EndInit();
            this.tbl_Treeviews.ResumeLayout(false);
            this.pnlSharepointBackup.ResumeLayout(false);
            this.pnlSharepointBackup.PerformLayout();
            this.pnlBackupOptions.ResumeLayout(false);
            this.pnlBackupOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlSharePoint;
        private System.Windows.Forms.Label lblCaption2;
        private System.Windows.Forms.Label lblCaption1;
        private System.Windows.Forms.TextBox txtRestoreTmpLoc;
        private CustomButton btnScheduleNow;
        private CustomButton btnRestore;
        private System.Windows.Forms.Label lblRestoreStatus;
        private System.Windows.Forms.Label LBLSELWEBBACKUP;
        private System.Windows.Forms.TableLayoutPanel tbl_Treeviews;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.TreeView treeView2;
        private CustomButton btnViewLog;
        private System.Windows.Forms.Panel pnlSharepointBackup;
        private System.Windows.Forms.Label LBLWEBAPP;
        private System.Windows.Forms.TreeView trvSPBackup;
        private System.Windows.Forms.Label lblLocalBkpPath;
        private System.Windows.Forms.TextBox txtLocalBackupLoc;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox pictShpRstHelp;
        private CustomButton btnSaveBkpset;
        private CustomButton btnDeleteBkpset;
        private BufferedPanel pnlBackupOptions;
        private System.Windows.Forms.RadioButton rbBothBackup;
        private System.Windows.Forms.RadioButton rbLocalBackup;
        private System.Windows.Forms.RadioButton rbOnlineBackup;
        private System.Windows.Forms.PictureBox pictOnlineBkpHelp;
        private System.Windows.Forms.PictureBox pictLocalBkpHelp;
        private CustomButton btnBrowseRestore;
        private CustomButton btnLocalBkpLoc;
        private System.Windows.Forms.ComboBox cmbLocalEncrypt;
    }
}
