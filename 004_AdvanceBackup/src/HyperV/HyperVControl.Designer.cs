namespace AdvanceBackup.HyperV
{
    partial class HyperVControl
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HyperVControl));
            this.pnlHypBackup = new System.Windows.Forms.Panel();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.treeListViewCtrl1 = new AdvanceBackup.VMware.TreeListViewCtrl();
            this.pnlBackupOptions = new UserControls.BufferedPanel();
            this.cmbLocalEncrypt = new System.Windows.Forms.ComboBox();
            this.pictOnlineBkpHelp = new System.Windows.Forms.PictureBox();
            this.pictLocalBkpHelp = new System.Windows.Forms.PictureBox();
            this.rbBothBackup = new System.Windows.Forms.RadioButton();
            this.rbLocalBkp = new System.Windows.Forms.RadioButton();
            this.rbOnlineBkp = new System.Windows.Forms.RadioButton();
            this.lblServerName = new System.Windows.Forms.Label();
            this.lblServer = new System.Windows.Forms.Label();
            this.btnBrowsePath = new UserControls.CustomButton();
            this.txtTempPathBkp = new System.Windows.Forms.TextBox();
            this.lblLocalBkpPath = new System.Windows.Forms.Label();
            this.btnSaveBkpset = new UserControls.CustomButton();
            this.btnDeleteBkpset = new UserControls.CustomButton();
            this.btnScheduleNow = new UserControls.CustomButton();
            this.lblHyperVBackup = new System.Windows.Forms.Label();
            this.pnlHypRestore = new System.Windows.Forms.Panel();
            this.treeListViewCtrlRestore = new AdvanceBackup.VMware.TreeListViewCtrl();
            this.LBLRESTOREPROGHYPERV = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnBrowseHypFolder = new UserControls.CustomButton();
            this.txtBackupDir = new System.Windows.Forms.TextBox();
            this.LBLSELFOLDER = new System.Windows.Forms.Label();
            this.btnResore = new UserControls.CustomButton();
            this.LBLHYPERVRESTORE = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlHypBackup.SuspendLayout();
            this.pnlBackupOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).BeginInit();
            this.pnlHypRestore.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHypBackup
            // 
            this.pnlHypBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlHypBackup.BackColor = System.Drawing.Color.FromArgb(235, 239, 246);
            this.pnlHypBackup.Controls.Add(this.chkSelectAll);
            this.pnlHypBackup.Controls.Add(this.treeListViewCtrl1);
            this.pnlHypBackup.Controls.Add(this.pnlBackupOptions);
            this.pnlHypBackup.Controls.Add(this.lblServerName);
            this.pnlHypBackup.Controls.Add(this.lblServer);
            this.pnlHypBackup.Controls.Add(this.btnBrowsePath);
            this.pnlHypBackup.Controls.Add(this.txtTempPathBkp);
            this.pnlHypBackup.Controls.Add(this.lblLocalBkpPath);
            this.pnlHypBackup.Controls.Add(this.btnSaveBkpset);
            this.pnlHypBackup.Controls.Add(this.btnDeleteBkpset);
            this.pnlHypBackup.Controls.Add(this.btnScheduleNow);
            this.pnlHypBackup.Controls.Add(this.lblHyperVBackup);
            this.pnlHypBackup.Location = new System.Drawing.Point(11, 10);
            this.pnlHypBackup.Name = "pnlHypBackup";
            this.pnlHypBackup.Size = new System.Drawing.Size(670, 486);
            this.pnlHypBackup.TabIndex = 0;
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.Location = new System.Drawing.Point(31, 396);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Size = new System.Drawing.Size(69, 17);
            this.chkSelectAll.TabIndex = 113;
            this.chkSelectAll.Text = "Select all";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.Click += new System.EventHandler(this.chkSelectAll_Click);
            // 
            // treeListViewCtrl1
            // 
            this.treeListViewCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeListViewCtrl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.treeListViewCtrl1.BackColor = System.Drawing.Color.Transparent;
            this.treeListViewCtrl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeListViewCtrl1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.treeListViewCtrl1.Location = new System.Drawing.Point(31, 100);
            this.treeListViewCtrl1.Name = "treeListViewCtrl1";
            this.treeListViewCtrl1.Size = new System.Drawing.Size(611, 280);
            this.treeListViewCtrl1.TabIndex = 111;
            // 
            // pnlBackupOptions
            // 
            this.pnlBackupOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBackupOptions.BackColor = System.Drawing.Color.FromArgb(206, 214, 228);
            this.pnlBackupOptions.Controls.Add(this.cmbLocalEncrypt);
            this.pnlBackupOptions.Controls.Add(this.pictOnlineBkpHelp);
            this.pnlBackupOptions.Controls.Add(this.pictLocalBkpHelp);
            this.pnlBackupOptions.Controls.Add(this.rbBothBackup);
            this.pnlBackupOptions.Controls.Add(this.rbLocalBkp);
            this.pnlBackupOptions.Controls.Add(this.rbOnlineBkp);
            this.pnlBackupOptions.Location = new System.Drawing.Point(33, 40);
            this.pnlBackupOptions.Name = "pnlBackupOptions";
            this.pnlBackupOptions.Size = new System.Drawing.Size(608, 29);
            this.pnlBackupOptions.TabIndex = 110;
            // 
            // cmbLocalEncrypt
            // 
            this.cmbLocalEncrypt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocalEncrypt.FormattingEnabled = true;
            this.cmbLocalEncrypt.Items.AddRange(new object[] {
            "Do not encrypt local backup data",
            "Encrypt local backup data"});
            this.cmbLocalEncrypt.Location = new System.Drawing.Point(340, 4);
            this.cmbLocalEncrypt.Margin = new System.Windows.Forms.Padding(6, 3, 2, 3);
            this.cmbLocalEncrypt.Name = "cmbLocalEncrypt";
            this.cmbLocalEncrypt.Size = new System.Drawing.Size(189, 21);
            this.cmbLocalEncrypt.TabIndex = 57;
            this.cmbLocalEncrypt.SelectedIndexChanged += new System.EventHandler(this.cmbLocalEncrypt_SelectedIndexChanged);
            // 
            // pictOnlineBkpHelp
            // 
            this.pictOnlineBkpHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictOnlineBkpHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictOnlineBkpHelp.Image")));
            this.pictOnlineBkpHelp.Location = new System.Drawing.Point(118, 8);
            this.pictOnlineBkpHelp.Name = "pictOnlineBkpHelp";
            this.pictOnlineBkpHelp.Size = new System.Drawing.Size(13, 13);
            this.pictOnlineBkpHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictOnlineBkpHelp.TabIndex = 55;
            this.pictOnlineBkpHelp.TabStop = false;
            this.pictOnlineBkpHelp.Click += new System.EventHandler(this.pictOnlineBkpHelp_Click);
            // 
            // pictLocalBkpHelp
            // 
            this.pictLocalBkpHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictLocalBkpHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictLocalBkpHelp.Image")));
            this.pictLocalBkpHelp.Location = new System.Drawing.Point(540, 8);
            this.pictLocalBkpHelp.Name = "pictLocalBkpHelp";
            this.pictLocalBkpHelp.Size = new System.Drawing.Size(13, 13);
            this.pictLocalBkpHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictLocalBkpHelp.TabIndex = 54;
            this.pictLocalBkpHelp.TabStop = false;
            this.pictLocalBkpHelp.Click += new System.EventHandler(this.pictLocalBkpHelp_Click);
            // 
            // rbBothBackup
            // 
            this.rbBothBackup.AutoSize = true;
            this.rbBothBackup.Location = new System.Drawing.Point(555, 5);
            this.rbBothBackup.Name = "rbBothBackup";
            this.rbBothBackup.Size = new System.Drawing.Size(47, 17);
            this.rbBothBackup.TabIndex = 4;
            this.rbBothBackup.Text = "Both";
            this.rbBothBackup.UseVisualStyleBackColor = true;
            this.rbBothBackup.Visible = false;
            // 
            // rbLocalBkp
            // 
            this.rbLocalBkp.AutoSize = true;
            this.rbLocalBkp.Location = new System.Drawing.Point(250, 5);
            this.rbLocalBkp.Name = "rbLocalBkp";
            this.rbLocalBkp.Size = new System.Drawing.Size(115, 17);
            this.rbLocalBkp.TabIndex = 3;
            this.rbLocalBkp.Text = "Local Backup Only";
            this.rbLocalBkp.UseVisualStyleBackColor = true;
            this.rbLocalBkp.CheckedChanged += new System.EventHandler(this.rbLocalBackup_CheckedChanged);
            // 
            // rbOnlineBkp
            // 
            this.rbOnlineBkp.AutoSize = true;
            this.rbOnlineBkp.Checked = true;
            this.rbOnlineBkp.Location = new System.Drawing.Point(11, 5);
            this.rbOnlineBkp.Name = "rbOnlineBkp";
            this.rbOnlineBkp.Size = new System.Drawing.Size(170, 17);
            this.rbOnlineBkp.TabIndex = 2;
            this.rbOnlineBkp.TabStop = true;
            this.rbOnlineBkp.Text = "Local Backup + Cloud Backup";
            this.rbOnlineBkp.UseVisualStyleBackColor = true;
            this.rbOnlineBkp.CheckedChanged += new System.EventHandler(this.rbOnlineBackup_CheckedChanged);
            // 
            // lblServerName
            // 
            this.lblServerName.AutoSize = true;
            this.lblServerName.BackColor = System.Drawing.Color.Transparent;
            this.lblServerName.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblServerName.Location = new System.Drawing.Point(85, 80);
            this.lblServerName.Name = "lblServerName";
            this.lblServerName.Size = new System.Drawing.Size(0, 16);
            this.lblServerName.TabIndex = 15;
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.BackColor = System.Drawing.Color.Transparent;
            this.lblServer.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblServer.Location = new System.Drawing.Point(29, 80);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(56, 16);
            this.lblServer.TabIndex = 14;
            this.lblServer.Text = "Server : ";
            // 
            // btnBrowsePath
            // 
            this.btnBrowsePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowsePath.AutoSize = true;
            this.btnBrowsePath.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowsePath.BorderThicknes = 0;
            this.btnBrowsePath.CornerRadius.All = 4;
            this.btnBrowsePath.CornerRadius.BottomLeft = 4;
            this.btnBrowsePath.CornerRadius.BottomRight = 4;
            this.btnBrowsePath.CornerRadius.TopLeft = 4;
            this.btnBrowsePath.CornerRadius.TopRight = 4;
            this.btnBrowsePath.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnBrowsePath.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnBrowsePath.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnBrowsePath.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnBrowsePath.CustomStyle.EndPoint1 = 0;
            this.btnBrowsePath.CustomStyle.EndPoint2 = 0;
            this.btnBrowsePath.CustomStyle.HasMultiColor = false;
            this.btnBrowsePath.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.btnBrowsePath.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(22, 144, 196);
            this.btnBrowsePath.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.btnBrowsePath.FlatAppearance.BorderSize = 0;
            this.btnBrowsePath.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBrowsePath.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBrowsePath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowsePath.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBrowsePath.ForeColor = System.Drawing.Color.White;
            this.btnBrowsePath.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnBrowsePath.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnBrowsePath.ImageStyle.ShowImage = false;
            this.btnBrowsePath.Location = new System.Drawing.Point(611, 404);
            this.btnBrowsePath.Name = "btnBrowsePath";
            this.btnBrowsePath.Size = new System.Drawing.Size(32, 24);
            this.btnBrowsePath.TabIndex = 12;
            this.btnBrowsePath.Text = ". . .";
            this.btnBrowsePath.UseVisualStyleBackColor = false;
            this.btnBrowsePath.Click += new System.EventHandler(this.btnBrowsePath_Click);
            // 
            // txtTempPathBkp
            // 
            this.txtTempPathBkp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTempPathBkp.BackColor = System.Drawing.SystemColors.Window;
            this.txtTempPathBkp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtTempPathBkp.Location = new System.Drawing.Point(206, 407);
            this.txtTempPathBkp.Name = "txtTempPathBkp";
            this.txtTempPathBkp.ReadOnly = true;
            this.txtTempPathBkp.Size = new System.Drawing.Size(401, 21);
            this.txtTempPathBkp.TabIndex = 11;
            // 
            // lblLocalBkpPath
            // 
            this.lblLocalBkpPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLocalBkpPath.AutoSize = true;
            this.lblLocalBkpPath.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblLocalBkpPath.Location = new System.Drawing.Point(29, 410);
            this.lblLocalBkpPath.Name = "lblLocalBkpPath";
            this.lblLocalBkpPath.Size = new System.Drawing.Size(171, 15);
            this.lblLocalBkpPath.TabIndex = 10;
            this.lblLocalBkpPath.Text = "Hyper-V local backup location ";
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
            this.btnSaveBkpset.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnSaveBkpset.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnSaveBkpset.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnSaveBkpset.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnSaveBkpset.CustomStyle.EndPoint1 = 0;
            this.btnSaveBkpset.CustomStyle.EndPoint2 = 0;
            this.btnSaveBkpset.CustomStyle.HasMultiColor = false;
            this.btnSaveBkpset.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.btnSaveBkpset.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(22, 144, 196);
            this.btnSaveBkpset.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.btnSaveBkpset.FlatAppearance.BorderSize = 0;
            this.btnSaveBkpset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSaveBkpset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSaveBkpset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveBkpset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnSaveBkpset.ForeColor = System.Drawing.Color.White;
            this.btnSaveBkpset.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnSaveBkpset.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnSaveBkpset.ImageStyle.ShowImage = false;
            this.btnSaveBkpset.Location = new System.Drawing.Point(32, 446);
            this.btnSaveBkpset.MinimumSize = new System.Drawing.Size(75, 27);
            this.btnSaveBkpset.Name = "btnSaveBkpset";
            this.btnSaveBkpset.Size = new System.Drawing.Size(75, 27);
            this.btnSaveBkpset.TabIndex = 8;
            this.btnSaveBkpset.Text = "&Save";
            this.btnSaveBkpset.UseVisualStyleBackColor = false;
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
            this.btnDeleteBkpset.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnDeleteBkpset.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnDeleteBkpset.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnDeleteBkpset.CustomStyle.EndPoint1 = 0;
            this.btnDeleteBkpset.CustomStyle.EndPoint2 = 0;
            this.btnDeleteBkpset.CustomStyle.HasMultiColor = false;
            this.btnDeleteBkpset.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.btnDeleteBkpset.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(22, 144, 196);
            this.btnDeleteBkpset.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.btnDeleteBkpset.FlatAppearance.BorderSize = 0;
            this.btnDeleteBkpset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteBkpset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteBkpset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteBkpset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnDeleteBkpset.ForeColor = System.Drawing.Color.White;
            this.btnDeleteBkpset.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnDeleteBkpset.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnDeleteBkpset.ImageStyle.ShowImage = false;
            this.btnDeleteBkpset.Location = new System.Drawing.Point(113, 446);
            this.btnDeleteBkpset.MinimumSize = new System.Drawing.Size(120, 27);
            this.btnDeleteBkpset.Name = "btnDeleteBkpset";
            this.btnDeleteBkpset.Size = new System.Drawing.Size(120, 27);
            this.btnDeleteBkpset.TabIndex = 8;
            this.btnDeleteBkpset.Text = "&Delete Backupset";
            this.btnDeleteBkpset.UseVisualStyleBackColor = false;
            this.btnDeleteBkpset.Click += new System.EventHandler(this.btnDeleteBkpset_Click);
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
            this.btnScheduleNow.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnScheduleNow.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnScheduleNow.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnScheduleNow.CustomStyle.EndPoint1 = 0;
            this.btnScheduleNow.CustomStyle.EndPoint2 = 0;
            this.btnScheduleNow.CustomStyle.HasMultiColor = false;
            this.btnScheduleNow.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.btnScheduleNow.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(22, 144, 196);
            this.btnScheduleNow.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.btnScheduleNow.FlatAppearance.BorderSize = 0;
            this.btnScheduleNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnScheduleNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnScheduleNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnScheduleNow.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnScheduleNow.ForeColor = System.Drawing.Color.White;
            this.btnScheduleNow.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnScheduleNow.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnScheduleNow.ImageStyle.ShowImage = false;
            this.btnScheduleNow.Location = new System.Drawing.Point(541, 446);
            this.btnScheduleNow.MinimumSize = new System.Drawing.Size(110, 27);
            this.btnScheduleNow.Name = "btnScheduleNow";
            this.btnScheduleNow.Size = new System.Drawing.Size(110, 27);
            this.btnScheduleNow.TabIndex = 8;
            this.btnScheduleNow.Text = "Schedule &Now";
            this.btnScheduleNow.UseVisualStyleBackColor = false;
            this.btnScheduleNow.Click += new System.EventHandler(this.btnScheduleNow_Click);
            // 
            // lblHyperVBackup
            // 
            this.lblHyperVBackup.AutoSize = true;
            this.lblHyperVBackup.BackColor = System.Drawing.Color.Transparent;
            this.lblHyperVBackup.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblHyperVBackup.Location = new System.Drawing.Point(29, 16);
            this.lblHyperVBackup.Name = "lblHyperVBackup";
            this.lblHyperVBackup.Size = new System.Drawing.Size(275, 16);
            this.lblHyperVBackup.TabIndex = 6;
            this.lblHyperVBackup.Text = "Backup your Hyper-V data to your account";
            // 
            // pnlHypRestore
            // 
            this.pnlHypRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlHypRestore.BackColor = System.Drawing.Color.FromArgb(235, 239, 246);
            this.pnlHypRestore.Controls.Add(this.treeListViewCtrlRestore);
            this.pnlHypRestore.Controls.Add(this.LBLRESTOREPROGHYPERV);
            this.pnlHypRestore.Controls.Add(this.label3);
            this.pnlHypRestore.Controls.Add(this.btnBrowseHypFolder);
            this.pnlHypRestore.Controls.Add(this.txtBackupDir);
            this.pnlHypRestore.Controls.Add(this.LBLSELFOLDER);
            this.pnlHypRestore.Controls.Add(this.btnResore);
            this.pnlHypRestore.Controls.Add(this.LBLHYPERVRESTORE);
            this.pnlHypRestore.Location = new System.Drawing.Point(11, 10);
            this.pnlHypRestore.Name = "pnlHypRestore";
            this.pnlHypRestore.Size = new System.Drawing.Size(670, 486);
            this.pnlHypRestore.TabIndex = 16;
            // 
            // treeListViewCtrlRestore
            // 
            this.treeListViewCtrlRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeListViewCtrlRestore.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.treeListViewCtrlRestore.BackColor = System.Drawing.Color.Transparent;
            this.treeListViewCtrlRestore.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeListViewCtrlRestore.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.treeListViewCtrlRestore.Location = new System.Drawing.Point(31, 106);
            this.treeListViewCtrlRestore.Name = "treeListViewCtrlRestore";
            this.treeListViewCtrlRestore.Size = new System.Drawing.Size(611, 330);
            this.treeListViewCtrlRestore.TabIndex = 112;
            // 
            // LBLRESTOREPROGHYPERV
            // 
            this.LBLRESTOREPROGHYPERV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LBLRESTOREPROGHYPERV.AutoSize = true;
            this.LBLRESTOREPROGHYPERV.BackColor = System.Drawing.Color.Transparent;
            this.LBLRESTOREPROGHYPERV.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLRESTOREPROGHYPERV.ForeColor = System.Drawing.Color.Red;
            this.LBLRESTOREPROGHYPERV.Location = new System.Drawing.Point(31, 453);
            this.LBLRESTOREPROGHYPERV.Name = "LBLRESTOREPROGHYPERV";
            this.LBLRESTOREPROGHYPERV.Size = new System.Drawing.Size(279, 16);
            this.LBLRESTOREPROGHYPERV.TabIndex = 16;
            this.LBLRESTOREPROGHYPERV.Text = "Hyper-V data restore operation is in progress...";
            this.LBLRESTOREPROGHYPERV.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(85, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 16);
            this.label3.TabIndex = 15;
            // 
            // btnBrowseHypFolder
            // 
            this.btnBrowseHypFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseHypFolder.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowseHypFolder.BorderThicknes = 0;
            this.btnBrowseHypFolder.CornerRadius.All = 4;
            this.btnBrowseHypFolder.CornerRadius.BottomLeft = 4;
            this.btnBrowseHypFolder.CornerRadius.BottomRight = 4;
            this.btnBrowseHypFolder.CornerRadius.TopLeft = 4;
            this.btnBrowseHypFolder.CornerRadius.TopRight = 4;
            this.btnBrowseHypFolder.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnBrowseHypFolder.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnBrowseHypFolder.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnBrowseHypFolder.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnBrowseHypFolder.CustomStyle.EndPoint1 = 0;
            this.btnBrowseHypFolder.CustomStyle.EndPoint2 = 0;
            this.btnBrowseHypFolder.CustomStyle.HasMultiColor = false;
            this.btnBrowseHypFolder.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.btnBrowseHypFolder.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(22, 144, 196);
            this.btnBrowseHypFolder.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.btnBrowseHypFolder.FlatAppearance.BorderSize = 0;
            this.btnBrowseHypFolder.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseHypFolder.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseHypFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseHypFolder.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBrowseHypFolder.ForeColor = System.Drawing.Color.White;
            this.btnBrowseHypFolder.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnBrowseHypFolder.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnBrowseHypFolder.ImageStyle.ShowImage = false;
            this.btnBrowseHypFolder.Location = new System.Drawing.Point(610, 64);
            this.btnBrowseHypFolder.Name = "btnBrowseHypFolder";
            this.btnBrowseHypFolder.Size = new System.Drawing.Size(32, 24);
            this.btnBrowseHypFolder.TabIndex = 12;
            this.btnBrowseHypFolder.Text = ". . .";
            this.btnBrowseHypFolder.UseVisualStyleBackColor = false;
            this.btnBrowseHypFolder.Click += new System.EventHandler(this.btnBrowseHypFolder_Click);
            // 
            // txtBackupDir
            // 
            this.txtBackupDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBackupDir.BackColor = System.Drawing.SystemColors.Window;
            this.txtBackupDir.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtBackupDir.Location = new System.Drawing.Point(177, 67);
            this.txtBackupDir.Name = "txtBackupDir";
            this.txtBackupDir.ReadOnly = true;
            this.txtBackupDir.Size = new System.Drawing.Size(430, 21);
            this.txtBackupDir.TabIndex = 11;
            // 
            // LBLSELFOLDER
            // 
            this.LBLSELFOLDER.AutoSize = true;
            this.LBLSELFOLDER.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLSELFOLDER.Location = new System.Drawing.Point(31, 70);
            this.LBLSELFOLDER.Name = "LBLSELFOLDER";
            this.LBLSELFOLDER.Size = new System.Drawing.Size(124, 15);
            this.LBLSELFOLDER.TabIndex = 10;
            this.LBLSELFOLDER.Text = "Select Hyper-V folder ";
            // 
            // btnResore
            // 
            this.btnResore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResore.AutoSize = true;
            this.btnResore.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnResore.BackColor = System.Drawing.Color.Transparent;
            this.btnResore.BorderThicknes = 0;
            this.btnResore.CornerRadius.All = 4;
            this.btnResore.CornerRadius.BottomLeft = 4;
            this.btnResore.CornerRadius.BottomRight = 4;
            this.btnResore.CornerRadius.TopLeft = 4;
            this.btnResore.CornerRadius.TopRight = 4;
            this.btnResore.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnResore.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnResore.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnResore.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnResore.CustomStyle.EndPoint1 = 0;
            this.btnResore.CustomStyle.EndPoint2 = 0;
            this.btnResore.CustomStyle.HasMultiColor = false;
            this.btnResore.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.btnResore.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(22, 144, 196);
            this.btnResore.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.btnResore.FlatAppearance.BorderSize = 0;
            this.btnResore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnResore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnResore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnResore.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnResore.ForeColor = System.Drawing.Color.White;
            this.btnResore.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnResore.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnResore.ImageStyle.ShowImage = false;
            this.btnResore.Location = new System.Drawing.Point(541, 446);
            this.btnResore.MinimumSize = new System.Drawing.Size(110, 27);
            this.btnResore.Name = "btnResore";
            this.btnResore.Size = new System.Drawing.Size(110, 27);
            this.btnResore.TabIndex = 8;
            this.btnResore.Text = "&Restore Now";
            this.btnResore.UseVisualStyleBackColor = false;
            this.btnResore.Click += new System.EventHandler(this.btnResore_Click);
            // 
            // LBLHYPERVRESTORE
            // 
            this.LBLHYPERVRESTORE.AutoSize = true;
            this.LBLHYPERVRESTORE.BackColor = System.Drawing.Color.Transparent;
            this.LBLHYPERVRESTORE.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLHYPERVRESTORE.Location = new System.Drawing.Point(29, 16);
            this.LBLHYPERVRESTORE.Name = "LBLHYPERVRESTORE";
            this.LBLHYPERVRESTORE.Size = new System.Drawing.Size(261, 16);
            this.LBLHYPERVRESTORE.TabIndex = 6;
            this.LBLHYPERVRESTORE.Text = "Restore Hyper-V data from your account";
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
            // HyperVControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlHypBackup);
            this.Controls.Add(this.pnlHypRestore);
            this.Name = "HyperVControl";
            this.Size = new System.Drawing.Size(691, 510);
            this.Resize += new System.EventHandler(this.HyperVControl_Resize);
            this.pnlHypBackup.ResumeLayout(false);
            this.pnlHypBackup.PerformLayout();
            this.pnlBackupOptions.ResumeLayout(false);
            this.pnlBackupOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).EndInit();
            this.pnlHypRestore.ResumeLayout(false);
            this.pnlHypRestore.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlHypBackup;
        private UserControls.CustomButton btnScheduleNow;
        private System.Windows.Forms.Label lblHyperVBackup;
        private UserControls.CustomButton btnDeleteBkpset;
        private UserControls.CustomButton btnSaveBkpset;
        private System.Windows.Forms.Label lblLocalBkpPath;
        private UserControls.CustomButton btnBrowsePath;
        private System.Windows.Forms.TextBox txtTempPathBkp;
        private System.Windows.Forms.Label lblServerName;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.Panel pnlHypRestore;
        private System.Windows.Forms.Label label3;
        private UserControls.CustomButton btnBrowseHypFolder;
        private System.Windows.Forms.TextBox txtBackupDir;
        private System.Windows.Forms.Label LBLSELFOLDER;
        private UserControls.CustomButton btnResore;
        private System.Windows.Forms.Label LBLHYPERVRESTORE;
        private System.Windows.Forms.Label LBLRESTOREPROGHYPERV;
        private UserControls.BufferedPanel pnlBackupOptions;
        private System.Windows.Forms.PictureBox pictOnlineBkpHelp;
        private System.Windows.Forms.PictureBox pictLocalBkpHelp;
        private System.Windows.Forms.RadioButton rbBothBackup;
        private System.Windows.Forms.RadioButton rbLocalBkp;
        private System.Windows.Forms.RadioButton rbOnlineBkp;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ComboBox cmbLocalEncrypt;
        private AdvanceBackup.VMware.TreeListViewCtrl treeListViewCtrl1;
        private AdvanceBackup.VMware.TreeListViewCtrl treeListViewCtrlRestore;
        private System.Windows.Forms.CheckBox chkSelectAll;
    }
}
