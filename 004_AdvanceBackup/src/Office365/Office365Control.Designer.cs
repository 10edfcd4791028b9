namespace AdvanceBackup.Office365
{
    partial class Office365Control
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Office365Control));
            this.pnOffice365Backup = new System.Windows.Forms.Panel();
            this.btnBrowsePath = new UserControls.CustomButton();
            this.pnlBackupOptions = new UserControls.BufferedPanel();
            this.cmbLocalEncrypt = new System.Windows.Forms.ComboBox();
            this.pictOnlineBkpHelp = new System.Windows.Forms.PictureBox();
            this.pictLocalBkpHelp = new System.Windows.Forms.PictureBox();
            this.rbBothBackup = new System.Windows.Forms.RadioButton();
            this.rbLocalBackup = new System.Windows.Forms.RadioButton();
            this.rbOnlineBackup = new System.Windows.Forms.RadioButton();
            this.btnSaveBkpset = new UserControls.CustomButton();
            this.btnDeleteBkpset = new UserControls.CustomButton();
            this.btnOffice365BkpSchNow = new UserControls.CustomButton();
            this.lvwBkpDatabases = new UserControls.ListViewControl();
            this.txtBackupDest = new System.Windows.Forms.TextBox();
            this.lblOffice365LocalBkpPath = new System.Windows.Forms.Label();
            this.lblInfoOffice365 = new System.Windows.Forms.Label();
            this.pnlOffice365Restore = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictRestoreLocal = new System.Windows.Forms.PictureBox();
            this.pictRestoreOffice365 = new System.Windows.Forms.PictureBox();
            this.rbRestoreOffice365 = new System.Windows.Forms.RadioButton();
            this.rbRestoreLocal = new System.Windows.Forms.RadioButton();
            this.btnRstBrowseLocalPath = new UserControls.CustomButton();
            this.txtRestoreLocalPath = new System.Windows.Forms.TextBox();
            this.lblLocalRestorePath = new System.Windows.Forms.Label();
            this.lblOflFilePath = new System.Windows.Forms.Label();
            this.btnBrowseOflFile = new UserControls.CustomButton();
            this.txtOflFilePath = new System.Windows.Forms.TextBox();
            this.lblRestoreProgress = new System.Windows.Forms.Label();
            this.btnRestore = new UserControls.CustomButton();
            this.lvwRstDatabases = new UserControls.ListViewControl();
            this.lblRestoreInfo = new System.Windows.Forms.Label();
            this.BTNVIEWERRORLOG = new UserControls.CustomButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnOffice365Backup.SuspendLayout();
            this.pnlBackupOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).BeginInit();
            this.pnlOffice365Restore.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictRestoreLocal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictRestoreOffice365)).BeginInit();
            this.SuspendLayout();
            // 
            // pnOffice365Backup
            // 
            this.pnOffice365Backup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnOffice365Backup.BackColor = System.Drawing.Color.FromArgb(235, 239, 246);
            this.pnOffice365Backup.Controls.Add(this.btnBrowsePath);
            this.pnOffice365Backup.Controls.Add(this.pnlBackupOptions);
            this.pnOffice365Backup.Controls.Add(this.btnSaveBkpset);
            this.pnOffice365Backup.Controls.Add(this.btnDeleteBkpset);
            this.pnOffice365Backup.Controls.Add(this.btnOffice365BkpSchNow);
            this.pnOffice365Backup.Controls.Add(this.lvwBkpDatabases);
            this.pnOffice365Backup.Controls.Add(this.txtBackupDest);
            this.pnOffice365Backup.Controls.Add(this.lblOffice365LocalBkpPath);
            this.pnOffice365Backup.Controls.Add(this.lblInfoOffice365);
            this.pnOffice365Backup.Location = new System.Drawing.Point(14, 9);
            this.pnOffice365Backup.Margin = new System.Windows.Forms.Padding(20);
            this.pnOffice365Backup.Name = "pnOffice365Backup";
            this.pnOffice365Backup.Size = new System.Drawing.Size(721, 458);
            this.pnOffice365Backup.TabIndex = 2;
            // 
            // btnBrowsePath
            // 
            this.btnBrowsePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
            this.btnBrowsePath.Location = new System.Drawing.Point(678, 326);
            this.btnBrowsePath.Name = "btnBrowsePath";
            this.btnBrowsePath.Size = new System.Drawing.Size(32, 21);
            this.btnBrowsePath.TabIndex = 3;
            this.btnBrowsePath.Text = ". . .";
            this.btnBrowsePath.UseVisualStyleBackColor = false;
            this.btnBrowsePath.Click += new System.EventHandler(this.btnBrowsePath_Click);
            // 
            // pnlBackupOptions
            // 
            this.pnlBackupOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBackupOptions.BackColor = System.Drawing.Color.FromArgb(206, 214, 228);
            this.pnlBackupOptions.Controls.Add(this.cmbLocalEncrypt);
            this.pnlBackupOptions.Controls.Add(this.pictOnlineBkpHelp);
            this.pnlBackupOptions.Controls.Add(this.pictLocalBkpHelp);
            this.pnlBackupOptions.Controls.Add(this.rbBothBackup);
            this.pnlBackupOptions.Controls.Add(this.rbLocalBackup);
            this.pnlBackupOptions.Controls.Add(this.rbOnlineBackup);
            this.pnlBackupOptions.Location = new System.Drawing.Point(37, 365);
            this.pnlBackupOptions.Name = "pnlBackupOptions";
            this.pnlBackupOptions.Size = new System.Drawing.Size(654, 29);
            this.pnlBackupOptions.TabIndex = 111;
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
            this.cmbLocalEncrypt.Size = new System.Drawing.Size(189, 23);
            this.cmbLocalEncrypt.TabIndex = 6;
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
            this.pictOnlineBkpHelp.TabIndex = 57;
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
            this.pictLocalBkpHelp.TabIndex = 56;
            this.pictLocalBkpHelp.TabStop = false;
            this.pictLocalBkpHelp.Click += new System.EventHandler(this.pictLocalBkpHelp_Click);
            // 
            // rbBothBackup
            // 
            this.rbBothBackup.AutoSize = true;
            this.rbBothBackup.Location = new System.Drawing.Point(580, 6);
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
            this.rbLocalBackup.Location = new System.Drawing.Point(250, 6);
            this.rbLocalBackup.Name = "rbLocalBackup";
            this.rbLocalBackup.Size = new System.Drawing.Size(99, 19);
            this.rbLocalBackup.TabIndex = 5;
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
            this.rbOnlineBackup.TabIndex = 4;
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
            this.btnSaveBkpset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnSaveBkpset.ForeColor = System.Drawing.SystemColors.Window;
            this.btnSaveBkpset.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnSaveBkpset.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnSaveBkpset.ImageStyle.ShowImage = false;
            this.btnSaveBkpset.Location = new System.Drawing.Point(29, 415);
            this.btnSaveBkpset.MinimumSize = new System.Drawing.Size(65, 27);
            this.btnSaveBkpset.Name = "btnSaveBkpset";
            this.btnSaveBkpset.Size = new System.Drawing.Size(65, 27);
            this.btnSaveBkpset.TabIndex = 7;
            this.btnSaveBkpset.Text = "&Save";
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
            this.btnDeleteBkpset.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnDeleteBkpset.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnDeleteBkpset.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnDeleteBkpset.CustomStyle.EndPoint1 = 0;
            this.btnDeleteBkpset.CustomStyle.EndPoint2 = 0;
            this.btnDeleteBkpset.CustomStyle.HasMultiColor = false;
            this.btnDeleteBkpset.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.btnDeleteBkpset.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(22, 144, 196);
            this.btnDeleteBkpset.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.btnDeleteBkpset.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(217, 230, 241);
            this.btnDeleteBkpset.FlatAppearance.BorderSize = 0;
            this.btnDeleteBkpset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteBkpset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteBkpset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteBkpset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnDeleteBkpset.ForeColor = System.Drawing.SystemColors.Window;
            this.btnDeleteBkpset.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnDeleteBkpset.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnDeleteBkpset.ImageStyle.ShowImage = false;
            this.btnDeleteBkpset.Location = new System.Drawing.Point(99, 415);
            this.btnDeleteBkpset.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnDeleteBkpset.MinimumSize = new System.Drawing.Size(118, 27);
            this.btnDeleteBkpset.Name = "btnDeleteBkpset";
            this.btnDeleteBkpset.Size = new System.Drawing.Size(118, 27);
            this.btnDeleteBkpset.TabIndex = 8;
            this.btnDeleteBkpset.Text = "&Delete Backupset";
            this.btnDeleteBkpset.UseVisualStyleBackColor = false;
            this.btnDeleteBkpset.Visible = false;
            this.btnDeleteBkpset.Click += new System.EventHandler(this.btnDeleteBkpset_Click);
            // 
            // btnOffice365BkpSchNow
            // 
            this.btnOffice365BkpSchNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOffice365BkpSchNow.AutoSize = true;
            this.btnOffice365BkpSchNow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnOffice365BkpSchNow.BackColor = System.Drawing.Color.Transparent;
            this.btnOffice365BkpSchNow.BorderThicknes = 0;
            this.btnOffice365BkpSchNow.CornerRadius.All = 4;
            this.btnOffice365BkpSchNow.CornerRadius.BottomLeft = 4;
            this.btnOffice365BkpSchNow.CornerRadius.BottomRight = 4;
            this.btnOffice365BkpSchNow.CornerRadius.TopLeft = 4;
            this.btnOffice365BkpSchNow.CornerRadius.TopRight = 4;
            this.btnOffice365BkpSchNow.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnOffice365BkpSchNow.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnOffice365BkpSchNow.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnOffice365BkpSchNow.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnOffice365BkpSchNow.CustomStyle.EndPoint1 = 0;
            this.btnOffice365BkpSchNow.CustomStyle.EndPoint2 = 0;
            this.btnOffice365BkpSchNow.CustomStyle.HasMultiColor = false;
            this.btnOffice365BkpSchNow.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.btnOffice365BkpSchNow.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(22, 144, 196);
            this.btnOffice365BkpSchNow.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.btnOffice365BkpSchNow.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(217, 230, 241);
            this.btnOffice365BkpSchNow.FlatAppearance.BorderSize = 0;
            this.btnOffice365BkpSchNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOffice365BkpSchNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOffice365BkpSchNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOffice365BkpSchNow.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnOffice365BkpSchNow.ForeColor = System.Drawing.SystemColors.Window;
            this.btnOffice365BkpSchNow.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnOffice365BkpSchNow.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnOffice365BkpSchNow.ImageStyle.ShowImage = false;
            this.btnOffice365BkpSchNow.Location = new System.Drawing.Point(581, 415);
            this.btnOffice365BkpSchNow.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnOffice365BkpSchNow.MinimumSize = new System.Drawing.Size(110, 27);
            this.btnOffice365BkpSchNow.Name = "btnOffice365BkpSchNow";
            this.btnOffice365BkpSchNow.Size = new System.Drawing.Size(110, 27);
            this.btnOffice365BkpSchNow.TabIndex = 9;
            this.btnOffice365BkpSchNow.Text = "Schedule &Now";
            this.btnOffice365BkpSchNow.UseVisualStyleBackColor = false;
            this.btnOffice365BkpSchNow.Click += new System.EventHandler(this.btnOffice365BkpSchNow_Click);
            // 
            // lvwBkpDatabases
            // 
            this.lvwBkpDatabases.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwBkpDatabases.ChkSelectAll = false;
            this.lvwBkpDatabases.EnableDynamicColumns = true;
            this.lvwBkpDatabases.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvwBkpDatabases.IsSorting = false;
            this.lvwBkpDatabases.Location = new System.Drawing.Point(35, 41);
            this.lvwBkpDatabases.Name = "lvwBkpDatabases";
            this.lvwBkpDatabases.Size = new System.Drawing.Size(655, 270);
            this.lvwBkpDatabases.TabIndex = 1;
            // 
            // txtBackupDest
            // 
            this.txtBackupDest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBackupDest.BackColor = System.Drawing.Color.White;
            this.txtBackupDest.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtBackupDest.Location = new System.Drawing.Point(215, 327);
            this.txtBackupDest.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtBackupDest.Name = "txtBackupDest";
            this.txtBackupDest.ReadOnly = true;
            this.txtBackupDest.Size = new System.Drawing.Size(473, 21);
            this.txtBackupDest.TabIndex = 2;
            this.txtBackupDest.TabStop = false;
            // 
            // lblOffice365LocalBkpPath
            // 
            this.lblOffice365LocalBkpPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblOffice365LocalBkpPath.AutoSize = true;
            this.lblOffice365LocalBkpPath.BackColor = System.Drawing.Color.Transparent;
            this.lblOffice365LocalBkpPath.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblOffice365LocalBkpPath.Location = new System.Drawing.Point(35, 330);
            this.lblOffice365LocalBkpPath.Name = "lblOffice365LocalBkpPath";
            this.lblOffice365LocalBkpPath.Size = new System.Drawing.Size(179, 15);
            this.lblOffice365LocalBkpPath.TabIndex = 57;
            this.lblOffice365LocalBkpPath.Text = "Microsoft 365 local backup path";
            // 
            // lblInfoOffice365
            // 
            this.lblInfoOffice365.AutoSize = true;
            this.lblInfoOffice365.BackColor = System.Drawing.Color.Transparent;
            this.lblInfoOffice365.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblInfoOffice365.Location = new System.Drawing.Point(34, 15);
            this.lblInfoOffice365.Name = "lblInfoOffice365";
            this.lblInfoOffice365.Size = new System.Drawing.Size(437, 16);
            this.lblInfoOffice365.TabIndex = 56;
            this.lblInfoOffice365.Text = "Select the mailboxes that you want to backup to your account";
            // 
            // pnlOffice365Restore
            // 
            this.pnlOffice365Restore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlOffice365Restore.BackColor = System.Drawing.Color.FromArgb(235, 239, 246);
            this.pnlOffice365Restore.Controls.Add(this.panel1);
            this.pnlOffice365Restore.Controls.Add(this.btnRstBrowseLocalPath);
            this.pnlOffice365Restore.Controls.Add(this.txtRestoreLocalPath);
            this.pnlOffice365Restore.Controls.Add(this.lblLocalRestorePath);
            this.pnlOffice365Restore.Controls.Add(this.lblOflFilePath);
            this.pnlOffice365Restore.Controls.Add(this.btnBrowseOflFile);
            this.pnlOffice365Restore.Controls.Add(this.txtOflFilePath);
            this.pnlOffice365Restore.Controls.Add(this.lblRestoreProgress);
            this.pnlOffice365Restore.Controls.Add(this.btnRestore);
            this.pnlOffice365Restore.Controls.Add(this.lvwRstDatabases);
            this.pnlOffice365Restore.Controls.Add(this.lblRestoreInfo);
            this.pnlOffice365Restore.Controls.Add(this.BTNVIEWERRORLOG);
            this.pnlOffice365Restore.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnlOffice365Restore.Location = new System.Drawing.Point(14, 12);
            this.pnlOffice365Restore.Name = "pnlOffice365Restore";
            this.pnlOffice365Restore.Size = new System.Drawing.Size(721, 458);
            this.pnlOffice365Restore.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(206, 214, 228);
            this.panel1.Controls.Add(this.pictRestoreLocal);
            this.panel1.Controls.Add(this.pictRestoreOffice365);
            this.panel1.Controls.Add(this.rbRestoreOffice365);
            this.panel1.Controls.Add(this.rbRestoreLocal);
            this.panel1.Location = new System.Drawing.Point(29, 344);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(662, 21);
            this.panel1.TabIndex = 115;
            // 
            // pictRestoreLocal
            // 
            this.pictRestoreLocal.BackColor = System.Drawing.Color.Transparent;
            this.pictRestoreLocal.Image = ((System.Drawing.Image)(resources.GetObject("pictRestoreLocal.Image")));
            this.pictRestoreLocal.Location = new System.Drawing.Point(390, 3);
            this.pictRestoreLocal.Name = "pictRestoreLocal";
            this.pictRestoreLocal.Size = new System.Drawing.Size(13, 13);
            this.pictRestoreLocal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictRestoreLocal.TabIndex = 57;
            this.pictRestoreLocal.TabStop = false;
            this.pictRestoreLocal.Click += new System.EventHandler(this.pictRestoreLocal_Click);
            // 
            // pictRestoreOffice365
            // 
            this.pictRestoreOffice365.BackColor = System.Drawing.Color.Transparent;
            this.pictRestoreOffice365.Image = ((System.Drawing.Image)(resources.GetObject("pictRestoreOffice365.Image")));
            this.pictRestoreOffice365.Location = new System.Drawing.Point(177, 3);
            this.pictRestoreOffice365.Name = "pictRestoreOffice365";
            this.pictRestoreOffice365.Size = new System.Drawing.Size(13, 13);
            this.pictRestoreOffice365.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictRestoreOffice365.TabIndex = 56;
            this.pictRestoreOffice365.TabStop = false;
            this.pictRestoreOffice365.Click += new System.EventHandler(this.pictRestoreOffice365_Click);
            // 
            // rbRestoreOffice365
            // 
            this.rbRestoreOffice365.AutoSize = true;
            this.rbRestoreOffice365.BackColor = System.Drawing.Color.Transparent;
            this.rbRestoreOffice365.Checked = true;
            this.rbRestoreOffice365.Location = new System.Drawing.Point(4, 1);
            this.rbRestoreOffice365.Name = "rbRestoreOffice365";
            this.rbRestoreOffice365.Size = new System.Drawing.Size(200, 19);
            this.rbRestoreOffice365.TabIndex = 4;
            this.rbRestoreOffice365.TabStop = true;
            this.rbRestoreOffice365.Text = "Restore to Microsoft 365 mailbox";
            this.rbRestoreOffice365.UseVisualStyleBackColor = false;
            this.rbRestoreOffice365.CheckedChanged += new System.EventHandler(this.rbOffice365_CheckedChanged);
            // 
            // rbRestoreLocal
            // 
            this.rbRestoreLocal.AutoSize = true;
            this.rbRestoreLocal.BackColor = System.Drawing.Color.Transparent;
            this.rbRestoreLocal.Location = new System.Drawing.Point(225, 1);
            this.rbRestoreLocal.Name = "rbRestoreLocal";
            this.rbRestoreLocal.Size = new System.Drawing.Size(192, 19);
            this.rbRestoreLocal.TabIndex = 5;
            this.rbRestoreLocal.Text = "Restore to your local computer";
            this.rbRestoreLocal.UseVisualStyleBackColor = false;
            this.rbRestoreLocal.CheckedChanged += new System.EventHandler(this.rbOffice365_CheckedChanged);
            // 
            // btnRstBrowseLocalPath
            // 
            this.btnRstBrowseLocalPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRstBrowseLocalPath.BackColor = System.Drawing.Color.Transparent;
            this.btnRstBrowseLocalPath.BorderThicknes = 0;
            this.btnRstBrowseLocalPath.CornerRadius.All = 4;
            this.btnRstBrowseLocalPath.CornerRadius.BottomLeft = 4;
            this.btnRstBrowseLocalPath.CornerRadius.BottomRight = 4;
            this.btnRstBrowseLocalPath.CornerRadius.TopLeft = 4;
            this.btnRstBrowseLocalPath.CornerRadius.TopRight = 4;
            this.btnRstBrowseLocalPath.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnRstBrowseLocalPath.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnRstBrowseLocalPath.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnRstBrowseLocalPath.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnRstBrowseLocalPath.CustomStyle.EndPoint1 = 0;
            this.btnRstBrowseLocalPath.CustomStyle.EndPoint2 = 0;
            this.btnRstBrowseLocalPath.CustomStyle.HasMultiColor = false;
            this.btnRstBrowseLocalPath.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.btnRstBrowseLocalPath.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(22, 144, 196);
            this.btnRstBrowseLocalPath.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.btnRstBrowseLocalPath.Enabled = false;
            this.btnRstBrowseLocalPath.FlatAppearance.BorderSize = 0;
            this.btnRstBrowseLocalPath.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRstBrowseLocalPath.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRstBrowseLocalPath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRstBrowseLocalPath.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnRstBrowseLocalPath.ForeColor = System.Drawing.Color.White;
            this.btnRstBrowseLocalPath.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnRstBrowseLocalPath.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnRstBrowseLocalPath.ImageStyle.ShowImage = false;
            this.btnRstBrowseLocalPath.Location = new System.Drawing.Point(659, 377);
            this.btnRstBrowseLocalPath.Name = "btnRstBrowseLocalPath";
            this.btnRstBrowseLocalPath.Size = new System.Drawing.Size(32, 22);
            this.btnRstBrowseLocalPath.TabIndex = 7;
            this.btnRstBrowseLocalPath.Text = ". . .";
            this.btnRstBrowseLocalPath.UseVisualStyleBackColor = false;
            this.btnRstBrowseLocalPath.Click += new System.EventHandler(this.btnBrowseLocalLoc_Click);
            // 
            // txtRestoreLocalPath
            // 
            this.txtRestoreLocalPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRestoreLocalPath.BackColor = System.Drawing.Color.White;
            this.txtRestoreLocalPath.Enabled = false;
            this.txtRestoreLocalPath.Location = new System.Drawing.Point(195, 378);
            this.txtRestoreLocalPath.Name = "txtRestoreLocalPath";
            this.txtRestoreLocalPath.ReadOnly = true;
            this.txtRestoreLocalPath.Size = new System.Drawing.Size(458, 21);
            this.txtRestoreLocalPath.TabIndex = 6;
            // 
            // lblLocalRestorePath
            // 
            this.lblLocalRestorePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLocalRestorePath.AutoSize = true;
            this.lblLocalRestorePath.BackColor = System.Drawing.Color.Transparent;
            this.lblLocalRestorePath.Location = new System.Drawing.Point(26, 380);
            this.lblLocalRestorePath.Name = "lblLocalRestorePath";
            this.lblLocalRestorePath.Size = new System.Drawing.Size(191, 15);
            this.lblLocalRestorePath.TabIndex = 114;
            this.lblLocalRestorePath.Text = "Select the local location to restore";
            // 
            // lblOflFilePath
            // 
            this.lblOflFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblOflFilePath.AutoSize = true;
            this.lblOflFilePath.BackColor = System.Drawing.Color.Transparent;
            this.lblOflFilePath.Location = new System.Drawing.Point(26, 292);
            this.lblOflFilePath.Name = "lblOflFilePath";
            this.lblOflFilePath.Size = new System.Drawing.Size(392, 15);
            this.lblOflFilePath.TabIndex = 111;
            this.lblOflFilePath.Text = "Select Microsoft 365 mailbox folder from 'IDOffice365Backup' for restore";
            // 
            // btnBrowseOflFile
            // 
            this.btnBrowseOflFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseOflFile.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowseOflFile.BorderThicknes = 0;
            this.btnBrowseOflFile.CornerRadius.All = 4;
            this.btnBrowseOflFile.CornerRadius.BottomLeft = 4;
            this.btnBrowseOflFile.CornerRadius.BottomRight = 4;
            this.btnBrowseOflFile.CornerRadius.TopLeft = 4;
            this.btnBrowseOflFile.CornerRadius.TopRight = 4;
            this.btnBrowseOflFile.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnBrowseOflFile.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnBrowseOflFile.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnBrowseOflFile.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnBrowseOflFile.CustomStyle.EndPoint1 = 0;
            this.btnBrowseOflFile.CustomStyle.EndPoint2 = 0;
            this.btnBrowseOflFile.CustomStyle.HasMultiColor = false;
            this.btnBrowseOflFile.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.btnBrowseOflFile.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(22, 144, 196);
            this.btnBrowseOflFile.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.btnBrowseOflFile.FlatAppearance.BorderSize = 0;
            this.btnBrowseOflFile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseOflFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseOflFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseOflFile.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBrowseOflFile.ForeColor = System.Drawing.Color.White;
            this.btnBrowseOflFile.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnBrowseOflFile.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnBrowseOflFile.ImageStyle.ShowImage = false;
            this.btnBrowseOflFile.Location = new System.Drawing.Point(659, 311);
            this.btnBrowseOflFile.Name = "btnBrowseOflFile";
            this.btnBrowseOflFile.Size = new System.Drawing.Size(32, 22);
            this.btnBrowseOflFile.TabIndex = 3;
            this.btnBrowseOflFile.Text = ". . .";
            this.btnBrowseOflFile.UseVisualStyleBackColor = false;
            this.btnBrowseOflFile.Click += new System.EventHandler(this.btnBrowseOflFile_Click);
            // 
            // txtOflFilePath
            // 
            this.txtOflFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOflFilePath.BackColor = System.Drawing.Color.White;
            this.txtOflFilePath.Location = new System.Drawing.Point(29, 312);
            this.txtOflFilePath.Name = "txtOflFilePath";
            this.txtOflFilePath.ReadOnly = true;
            this.txtOflFilePath.Size = new System.Drawing.Size(624, 21);
            this.txtOflFilePath.TabIndex = 2;
            // 
            // lblRestoreProgress
            // 
            this.lblRestoreProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRestoreProgress.AutoSize = true;
            this.lblRestoreProgress.BackColor = System.Drawing.Color.Transparent;
            this.lblRestoreProgress.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblRestoreProgress.ForeColor = System.Drawing.Color.Red;
            this.lblRestoreProgress.Location = new System.Drawing.Point(26, 421);
            this.lblRestoreProgress.Name = "lblRestoreProgress";
            this.lblRestoreProgress.Size = new System.Drawing.Size(266, 15);
            this.lblRestoreProgress.TabIndex = 108;
            this.lblRestoreProgress.Text = "Restore operation is in progress, please wait ...";
            this.lblRestoreProgress.Visible = false;
            // 
            // btnRestore
            // 
            this.btnRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRestore.AutoSize = true;
            this.btnRestore.BackColor = System.Drawing.Color.Transparent;
            this.btnRestore.BorderThicknes = 0;
            this.btnRestore.CornerRadius.All = 4;
            this.btnRestore.CornerRadius.BottomLeft = 4;
            this.btnRestore.CornerRadius.BottomRight = 4;
            this.btnRestore.CornerRadius.TopLeft = 4;
            this.btnRestore.CornerRadius.TopRight = 4;
            this.btnRestore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRestore.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnRestore.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnRestore.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnRestore.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnRestore.CustomStyle.EndPoint1 = 0;
            this.btnRestore.CustomStyle.EndPoint2 = 0;
            this.btnRestore.CustomStyle.HasMultiColor = false;
            this.btnRestore.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.btnRestore.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(22, 144, 196);
            this.btnRestore.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.btnRestore.FlatAppearance.BorderSize = 0;
            this.btnRestore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRestore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestore.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnRestore.ForeColor = System.Drawing.SystemColors.Window;
            this.btnRestore.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnRestore.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnRestore.ImageStyle.ShowImage = false;
            this.btnRestore.Location = new System.Drawing.Point(601, 420);
            this.btnRestore.MinimumSize = new System.Drawing.Size(90, 27);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(90, 27);
            this.btnRestore.TabIndex = 9;
            this.btnRestore.Text = "&Restore";
            this.btnRestore.UseVisualStyleBackColor = false;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // lvwRstDatabases
            // 
            this.lvwRstDatabases.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwRstDatabases.ChkSelectAll = false;
            this.lvwRstDatabases.EnableDynamicColumns = true;
            this.lvwRstDatabases.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvwRstDatabases.IsSorting = false;
            this.lvwRstDatabases.Location = new System.Drawing.Point(29, 48);
            this.lvwRstDatabases.Name = "lvwRstDatabases";
            this.lvwRstDatabases.Size = new System.Drawing.Size(661, 225);
            this.lvwRstDatabases.TabIndex = 1;
            // 
            // lblRestoreInfo
            // 
            this.lblRestoreInfo.AutoSize = true;
            this.lblRestoreInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblRestoreInfo.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblRestoreInfo.Location = new System.Drawing.Point(26, 18);
            this.lblRestoreInfo.Name = "lblRestoreInfo";
            this.lblRestoreInfo.Size = new System.Drawing.Size(325, 16);
            this.lblRestoreInfo.TabIndex = 87;
            this.lblRestoreInfo.Text = "Select the mailboxes that you want to restore";
            // 
            // BTNVIEWERRORLOG
            // 
            this.BTNVIEWERRORLOG.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BTNVIEWERRORLOG.AutoSize = true;
            this.BTNVIEWERRORLOG.BackColor = System.Drawing.Color.Transparent;
            this.BTNVIEWERRORLOG.BorderThicknes = 0;
            this.BTNVIEWERRORLOG.CornerRadius.All = 4;
            this.BTNVIEWERRORLOG.CornerRadius.BottomLeft = 4;
            this.BTNVIEWERRORLOG.CornerRadius.BottomRight = 4;
            this.BTNVIEWERRORLOG.CornerRadius.TopLeft = 4;
            this.BTNVIEWERRORLOG.CornerRadius.TopRight = 4;
            this.BTNVIEWERRORLOG.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BTNVIEWERRORLOG.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.BTNVIEWERRORLOG.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.BTNVIEWERRORLOG.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.BTNVIEWERRORLOG.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.BTNVIEWERRORLOG.CustomStyle.EndPoint1 = 0;
            this.BTNVIEWERRORLOG.CustomStyle.EndPoint2 = 0;
            this.BTNVIEWERRORLOG.CustomStyle.HasMultiColor = false;
            this.BTNVIEWERRORLOG.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.BTNVIEWERRORLOG.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(22, 144, 196);
            this.BTNVIEWERRORLOG.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.BTNVIEWERRORLOG.FlatAppearance.BorderSize = 0;
            this.BTNVIEWERRORLOG.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BTNVIEWERRORLOG.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BTNVIEWERRORLOG.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTNVIEWERRORLOG.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.BTNVIEWERRORLOG.ForeColor = System.Drawing.SystemColors.Window;
            this.BTNVIEWERRORLOG.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.BTNVIEWERRORLOG.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.BTNVIEWERRORLOG.ImageStyle.ShowImage = false;
            this.BTNVIEWERRORLOG.Location = new System.Drawing.Point(476, 420);
            this.BTNVIEWERRORLOG.MinimumSize = new System.Drawing.Size(118, 27);
            this.BTNVIEWERRORLOG.Name = "BTNVIEWERRORLOG";
            this.BTNVIEWERRORLOG.Size = new System.Drawing.Size(118, 27);
            this.BTNVIEWERRORLOG.TabIndex = 8;
            this.BTNVIEWERRORLOG.Text = "View Error Log";
            this.BTNVIEWERRORLOG.UseVisualStyleBackColor = false;
            this.BTNVIEWERRORLOG.Visible = false;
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
            // Office365Control
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlOffice365Restore);
            this.Controls.Add(this.pnOffice365Backup);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "Office365Control";
            this.Size = new System.Drawing.Size(748, 482);
            this.pnOffice365Backup.ResumeLayout(false);
            this.pnOffice365Backup.PerformLayout();
            this.pnlBackupOptions.ResumeLayout(false);
            this.pnlBackupOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).EndInit();
            this.pnlOffice365Restore.ResumeLayout(false);
            this.pnlOffice365Restore.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictRestoreLocal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictRestoreOffice365)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnOffice365Backup;
        private UserControls.CustomButton btnBrowsePath;
        private UserControls.BufferedPanel pnlBackupOptions;
        private System.Windows.Forms.ComboBox cmbLocalEncrypt;
        private System.Windows.Forms.PictureBox pictOnlineBkpHelp;
        private System.Windows.Forms.PictureBox pictLocalBkpHelp;
        private System.Windows.Forms.RadioButton rbBothBackup;
        private System.Windows.Forms.RadioButton rbLocalBackup;
        private System.Windows.Forms.RadioButton rbOnlineBackup;
        private UserControls.CustomButton btnSaveBkpset;
        private UserControls.CustomButton btnDeleteBkpset;
        private UserControls.CustomButton btnOffice365BkpSchNow;
        private UserControls.ListViewControl lvwBkpDatabases;
        public System.Windows.Forms.TextBox txtBackupDest;
        private System.Windows.Forms.Label lblOffice365LocalBkpPath;
        private System.Windows.Forms.Panel pnlOffice365Restore;
        private System.Windows.Forms.Label lblRestoreProgress;
        private UserControls.CustomButton btnRestore;
        private UserControls.ListViewControl lvwRstDatabases;
        private System.Windows.Forms.Label lblRestoreInfo;
        private UserControls.CustomButton BTNVIEWERRORLOG;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblInfoOffice365;
        private UserControls.CustomButton btnBrowseOflFile;
        private System.Windows.Forms.TextBox txtOflFilePath;
        private System.Windows.Forms.Label lblOflFilePath;
        private System.Windows.Forms.RadioButton rbRestoreLocal;
        private System.Windows.Forms.RadioButton rbRestoreOffice365;
        private System.Windows.Forms.Label lblLocalRestorePath;
        private UserControls.CustomButton btnRstBrowseLocalPath;
        private System.Windows.Forms.TextBox txtRestoreLocalPath;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictRestoreLocal;
        private System.Windows.Forms.PictureBox pictRestoreOffice365;
    }
}
