namespace AdvanceBackup.Oracle
{
    partial class OracleServerControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OracleServerControl));
            this.pnlOracleBackup = new System.Windows.Forms.Panel();
            this.btnBackupLocBrowse = new UserControls.CustomButton();
            this.pnlBackupOptions = new UserControls.BufferedPanel();
            this.cmbLocalEncrypt = new System.Windows.Forms.ComboBox();
            this.pictOnlineBkpHelp = new System.Windows.Forms.PictureBox();
            this.pictLocalBkpHelp = new System.Windows.Forms.PictureBox();
            this.rbBothBackup = new System.Windows.Forms.RadioButton();
            this.rbLocalBackup = new System.Windows.Forms.RadioButton();
            this.rbOnlineBackup = new System.Windows.Forms.RadioButton();
            this.btnSaveBkpset = new UserControls.CustomButton();
            this.btnDeleteBkpset = new UserControls.CustomButton();
            this.btnOracleBkpSchNow = new UserControls.CustomButton();
            this.txtOracleBackupLoc = new System.Windows.Forms.TextBox();
            this.LBLNOTEORACLE = new System.Windows.Forms.Label();
            this.lblBackupLoc = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lvwOracleBackup = new UserControls.ListViewControl();
            this.pnlOracleRestore = new System.Windows.Forms.Panel();
            this.btnOracleBkpFolderBrowse = new UserControls.CustomButton();
            this.pictOraRstHelp = new System.Windows.Forms.PictureBox();
            this.btnViewErrLog = new UserControls.CustomButton();
            this.btnOracleRestore = new UserControls.CustomButton();
            this.rbInComplete = new System.Windows.Forms.RadioButton();
            this.rbComplete = new System.Windows.Forms.RadioButton();
            this.txtBackupDir = new System.Windows.Forms.TextBox();
            this.lblMessage3 = new System.Windows.Forms.Label();
            this.lblMessage2 = new System.Windows.Forms.Label();
            this.lblProgress = new System.Windows.Forms.Label();
            this.lblMessage4 = new System.Windows.Forms.Label();
            this.lblMessage1 = new System.Windows.Forms.Label();
            this.lblBackupDir = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lvwOracleRestore = new UserControls.ListViewControl();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlOracleBackup.SuspendLayout();
            this.pnlBackupOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).BeginInit();
            this.pnlOracleRestore.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOraRstHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlOracleBackup
            // 
            this.pnlOracleBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlOracleBackup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(239)))), ((int)(((byte)(246)))));
            this.pnlOracleBackup.Controls.Add(this.btnBackupLocBrowse);
            this.pnlOracleBackup.Controls.Add(this.pnlBackupOptions);
            this.pnlOracleBackup.Controls.Add(this.btnSaveBkpset);
            this.pnlOracleBackup.Controls.Add(this.btnDeleteBkpset);
            this.pnlOracleBackup.Controls.Add(this.btnOracleBkpSchNow);
            this.pnlOracleBackup.Controls.Add(this.txtOracleBackupLoc);
            this.pnlOracleBackup.Controls.Add(this.LBLNOTEORACLE);
            this.pnlOracleBackup.Controls.Add(this.lblBackupLoc);
            this.pnlOracleBackup.Controls.Add(this.lblTitle);
            this.pnlOracleBackup.Controls.Add(this.lvwOracleBackup);
            this.pnlOracleBackup.Location = new System.Drawing.Point(14, 9);
            this.pnlOracleBackup.Name = "pnlOracleBackup";
            this.pnlOracleBackup.Size = new System.Drawing.Size(720, 456);
            this.pnlOracleBackup.TabIndex = 0;
            // 
            // btnBackupLocBrowse
            // 
            this.btnBackupLocBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBackupLocBrowse.BackColor = System.Drawing.Color.Transparent;
            this.btnBackupLocBrowse.BorderThicknes = 0;
            this.btnBackupLocBrowse.CornerRadius.All = 4;
            this.btnBackupLocBrowse.CornerRadius.BottomLeft = 4;
            this.btnBackupLocBrowse.CornerRadius.BottomRight = 4;
            this.btnBackupLocBrowse.CornerRadius.TopLeft = 4;
            this.btnBackupLocBrowse.CornerRadius.TopRight = 4;
            this.btnBackupLocBrowse.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnBackupLocBrowse.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnBackupLocBrowse.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnBackupLocBrowse.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnBackupLocBrowse.CustomStyle.EndPoint1 = 0;
            this.btnBackupLocBrowse.CustomStyle.EndPoint2 = 0;
            this.btnBackupLocBrowse.CustomStyle.HasMultiColor = false;
            this.btnBackupLocBrowse.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnBackupLocBrowse.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnBackupLocBrowse.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnBackupLocBrowse.FlatAppearance.BorderSize = 0;
            this.btnBackupLocBrowse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBackupLocBrowse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBackupLocBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackupLocBrowse.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBackupLocBrowse.ForeColor = System.Drawing.Color.White;
            this.btnBackupLocBrowse.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnBackupLocBrowse.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnBackupLocBrowse.ImageStyle.ShowImage = false;
            this.btnBackupLocBrowse.Location = new System.Drawing.Point(675, 307);
            this.btnBackupLocBrowse.Name = "btnBackupLocBrowse";
            this.btnBackupLocBrowse.Size = new System.Drawing.Size(32, 22);
            this.btnBackupLocBrowse.TabIndex = 113;
            this.btnBackupLocBrowse.Text = ". . .";
            this.btnBackupLocBrowse.UseVisualStyleBackColor = false;
            this.btnBackupLocBrowse.Click += new System.EventHandler(this.btnBackupLocBrowse_Click);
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
            this.pnlBackupOptions.Location = new System.Drawing.Point(23, 365);
            this.pnlBackupOptions.Name = "pnlBackupOptions";
            this.pnlBackupOptions.Size = new System.Drawing.Size(673, 29);
            this.pnlBackupOptions.TabIndex = 112;
            // 
            // cmbLocalEncrypt
            // 
            this.cmbLocalEncrypt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocalEncrypt.FormattingEnabled = true;
            this.cmbLocalEncrypt.Items.AddRange(new object[] {
            "Do not encrypt local backup data",
            "Encrypt local backup data"});
            this.cmbLocalEncrypt.Location = new System.Drawing.Point(347, 4);
            this.cmbLocalEncrypt.Margin = new System.Windows.Forms.Padding(6, 3, 2, 3);
            this.cmbLocalEncrypt.Name = "cmbLocalEncrypt";
            this.cmbLocalEncrypt.Size = new System.Drawing.Size(189, 21);
            this.cmbLocalEncrypt.TabIndex = 58;
            this.cmbLocalEncrypt.SelectedIndexChanged += new System.EventHandler(this.cmbLocalEncrypt_SelectedIndexChanged);
            // 
            // pictOnlineBkpHelp
            // 
            this.pictOnlineBkpHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictOnlineBkpHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictOnlineBkpHelp.Image")));
            this.pictOnlineBkpHelp.Location = new System.Drawing.Point(120, 9);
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
            this.pictLocalBkpHelp.Location = new System.Drawing.Point(545, 8);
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
            this.rbBothBackup.Size = new System.Drawing.Size(47, 17);
            this.rbBothBackup.TabIndex = 4;
            this.rbBothBackup.Text = "Both";
            this.rbBothBackup.UseVisualStyleBackColor = true;
            this.rbBothBackup.Visible = false;
            this.rbBothBackup.CheckedChanged += new System.EventHandler(this.rbLocalOrBothBackup_CheckedChanged);
            // 
            // rbLocalBackup
            // 
            this.rbLocalBackup.AutoSize = true;
            this.rbLocalBackup.Location = new System.Drawing.Point(250, 6);
            this.rbLocalBackup.Name = "rbLocalBackup";
            this.rbLocalBackup.Size = new System.Drawing.Size(91, 17);
            this.rbLocalBackup.TabIndex = 3;
            this.rbLocalBackup.Text = "Local Backup";
            this.rbLocalBackup.UseVisualStyleBackColor = true;
            this.rbLocalBackup.CheckedChanged += new System.EventHandler(this.rbLocalOrBothBackup_CheckedChanged);
            // 
            // rbOnlineBackup
            // 
            this.rbOnlineBackup.AutoSize = true;
            this.rbOnlineBackup.Checked = true;
            this.rbOnlineBackup.Location = new System.Drawing.Point(20, 6);
            this.rbOnlineBackup.Name = "rbOnlineBackup";
            this.rbOnlineBackup.Size = new System.Drawing.Size(95, 17);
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
            this.btnSaveBkpset.Location = new System.Drawing.Point(23, 409);
            this.btnSaveBkpset.MinimumSize = new System.Drawing.Size(85, 27);
            this.btnSaveBkpset.Name = "btnSaveBkpset";
            this.btnSaveBkpset.Size = new System.Drawing.Size(85, 27);
            this.btnSaveBkpset.TabIndex = 100;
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
            this.btnDeleteBkpset.Location = new System.Drawing.Point(113, 409);
            this.btnDeleteBkpset.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnDeleteBkpset.MinimumSize = new System.Drawing.Size(120, 27);
            this.btnDeleteBkpset.Name = "btnDeleteBkpset";
            this.btnDeleteBkpset.Size = new System.Drawing.Size(120, 27);
            this.btnDeleteBkpset.TabIndex = 99;
            this.btnDeleteBkpset.Text = "Delete Backupset";
            this.btnDeleteBkpset.UseVisualStyleBackColor = false;
            this.btnDeleteBkpset.Visible = false;
            this.btnDeleteBkpset.Click += new System.EventHandler(this.btnDeleteBkpset_Click);
            // 
            // btnOracleBkpSchNow
            // 
            this.btnOracleBkpSchNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOracleBkpSchNow.AutoSize = true;
            this.btnOracleBkpSchNow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnOracleBkpSchNow.BackColor = System.Drawing.Color.Transparent;
            this.btnOracleBkpSchNow.BorderThicknes = 0;
            this.btnOracleBkpSchNow.CornerRadius.All = 4;
            this.btnOracleBkpSchNow.CornerRadius.BottomLeft = 4;
            this.btnOracleBkpSchNow.CornerRadius.BottomRight = 4;
            this.btnOracleBkpSchNow.CornerRadius.TopLeft = 4;
            this.btnOracleBkpSchNow.CornerRadius.TopRight = 4;
            this.btnOracleBkpSchNow.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnOracleBkpSchNow.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnOracleBkpSchNow.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnOracleBkpSchNow.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnOracleBkpSchNow.CustomStyle.EndPoint1 = 0;
            this.btnOracleBkpSchNow.CustomStyle.EndPoint2 = 0;
            this.btnOracleBkpSchNow.CustomStyle.HasMultiColor = false;
            this.btnOracleBkpSchNow.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnOracleBkpSchNow.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnOracleBkpSchNow.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnOracleBkpSchNow.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(236)))), ((int)(((byte)(244)))));
            this.btnOracleBkpSchNow.FlatAppearance.BorderSize = 0;
            this.btnOracleBkpSchNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOracleBkpSchNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOracleBkpSchNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOracleBkpSchNow.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnOracleBkpSchNow.ForeColor = System.Drawing.SystemColors.Window;
            this.btnOracleBkpSchNow.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnOracleBkpSchNow.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnOracleBkpSchNow.ImageStyle.ShowImage = false;
            this.btnOracleBkpSchNow.Location = new System.Drawing.Point(587, 409);
            this.btnOracleBkpSchNow.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnOracleBkpSchNow.MinimumSize = new System.Drawing.Size(110, 27);
            this.btnOracleBkpSchNow.Name = "btnOracleBkpSchNow";
            this.btnOracleBkpSchNow.Size = new System.Drawing.Size(110, 27);
            this.btnOracleBkpSchNow.TabIndex = 97;
            this.btnOracleBkpSchNow.Text = "&Schedule Now";
            this.btnOracleBkpSchNow.UseVisualStyleBackColor = true;
            this.btnOracleBkpSchNow.Click += new System.EventHandler(this.btnOracleBkpSchNow_Click);
            // 
            // txtOracleBackupLoc
            // 
            this.txtOracleBackupLoc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOracleBackupLoc.BackColor = System.Drawing.Color.White;
            this.txtOracleBackupLoc.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtOracleBackupLoc.Location = new System.Drawing.Point(230, 309);
            this.txtOracleBackupLoc.Name = "txtOracleBackupLoc";
            this.txtOracleBackupLoc.ReadOnly = true;
            this.txtOracleBackupLoc.Size = new System.Drawing.Size(452, 21);
            this.txtOracleBackupLoc.TabIndex = 13;
            // 
            // LBLNOTEORACLE
            // 
            this.LBLNOTEORACLE.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LBLNOTEORACLE.AutoSize = true;
            this.LBLNOTEORACLE.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLNOTEORACLE.Location = new System.Drawing.Point(24, 338);
            this.LBLNOTEORACLE.Name = "LBLNOTEORACLE";
            this.LBLNOTEORACLE.Size = new System.Drawing.Size(576, 15);
            this.LBLNOTEORACLE.TabIndex = 10;
            this.LBLNOTEORACLE.Text = "Note: The backup location should be at the place where the Oracle database service is currently running.";
            // 
            // lblBackupLoc
            // 
            this.lblBackupLoc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblBackupLoc.AutoSize = true;
            this.lblBackupLoc.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBackupLoc.Location = new System.Drawing.Point(24, 311);
            this.lblBackupLoc.Name = "lblBackupLoc";
            this.lblBackupLoc.Size = new System.Drawing.Size(209, 15);
            this.lblBackupLoc.TabIndex = 11;
            this.lblBackupLoc.Text = "Oracle Server temporary backup path";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(23, 28);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(364, 15);
            this.lblTitle.TabIndex = 12;
            this.lblTitle.Text = "Select the database(s) that you want to backup to your account";
            // 
            // lvwOracleBackup
            // 
            this.lvwOracleBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwOracleBackup.ChkSelectAll = false;
            this.lvwOracleBackup.EnableDynamicColumns = true;
            this.lvwOracleBackup.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvwOracleBackup.IsSorting = false;
            this.lvwOracleBackup.Location = new System.Drawing.Point(23, 52);
            this.lvwOracleBackup.Name = "lvwOracleBackup";
            this.lvwOracleBackup.Size = new System.Drawing.Size(672, 250);
            this.lvwOracleBackup.TabIndex = 98;
            // 
            // pnlOracleRestore
            // 
            this.pnlOracleRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlOracleRestore.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(239)))), ((int)(((byte)(246)))));
            this.pnlOracleRestore.Controls.Add(this.btnOracleBkpFolderBrowse);
            this.pnlOracleRestore.Controls.Add(this.pictOraRstHelp);
            this.pnlOracleRestore.Controls.Add(this.btnViewErrLog);
            this.pnlOracleRestore.Controls.Add(this.btnOracleRestore);
            this.pnlOracleRestore.Controls.Add(this.rbInComplete);
            this.pnlOracleRestore.Controls.Add(this.rbComplete);
            this.pnlOracleRestore.Controls.Add(this.txtBackupDir);
            this.pnlOracleRestore.Controls.Add(this.lblMessage3);
            this.pnlOracleRestore.Controls.Add(this.lblMessage2);
            this.pnlOracleRestore.Controls.Add(this.lblProgress);
            this.pnlOracleRestore.Controls.Add(this.lblMessage4);
            this.pnlOracleRestore.Controls.Add(this.lblMessage1);
            this.pnlOracleRestore.Controls.Add(this.lblBackupDir);
            this.pnlOracleRestore.Controls.Add(this.label2);
            this.pnlOracleRestore.Controls.Add(this.lvwOracleRestore);
            this.pnlOracleRestore.Location = new System.Drawing.Point(14, 9);
            this.pnlOracleRestore.Name = "pnlOracleRestore";
            this.pnlOracleRestore.Size = new System.Drawing.Size(720, 454);
            this.pnlOracleRestore.TabIndex = 97;
            this.pnlOracleRestore.MouseHover += new System.EventHandler(this.pnlOracleRestore_MouseHover);
            // 
            // btnOracleBkpFolderBrowse
            // 
            this.btnOracleBkpFolderBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOracleBkpFolderBrowse.BackColor = System.Drawing.Color.Transparent;
            this.btnOracleBkpFolderBrowse.BorderThicknes = 0;
            this.btnOracleBkpFolderBrowse.CornerRadius.All = 4;
            this.btnOracleBkpFolderBrowse.CornerRadius.BottomLeft = 4;
            this.btnOracleBkpFolderBrowse.CornerRadius.BottomRight = 4;
            this.btnOracleBkpFolderBrowse.CornerRadius.TopLeft = 4;
            this.btnOracleBkpFolderBrowse.CornerRadius.TopRight = 4;
            this.btnOracleBkpFolderBrowse.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnOracleBkpFolderBrowse.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnOracleBkpFolderBrowse.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnOracleBkpFolderBrowse.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnOracleBkpFolderBrowse.CustomStyle.EndPoint1 = 0;
            this.btnOracleBkpFolderBrowse.CustomStyle.EndPoint2 = 0;
            this.btnOracleBkpFolderBrowse.CustomStyle.HasMultiColor = false;
            this.btnOracleBkpFolderBrowse.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnOracleBkpFolderBrowse.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnOracleBkpFolderBrowse.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnOracleBkpFolderBrowse.FlatAppearance.BorderSize = 0;
            this.btnOracleBkpFolderBrowse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOracleBkpFolderBrowse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOracleBkpFolderBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOracleBkpFolderBrowse.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnOracleBkpFolderBrowse.ForeColor = System.Drawing.Color.White;
            this.btnOracleBkpFolderBrowse.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnOracleBkpFolderBrowse.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnOracleBkpFolderBrowse.ImageStyle.ShowImage = false;
            this.btnOracleBkpFolderBrowse.Location = new System.Drawing.Point(632, 50);
            this.btnOracleBkpFolderBrowse.Name = "btnOracleBkpFolderBrowse";
            this.btnOracleBkpFolderBrowse.Size = new System.Drawing.Size(32, 22);
            this.btnOracleBkpFolderBrowse.TabIndex = 84;
            this.btnOracleBkpFolderBrowse.Text = ". . .";
            this.btnOracleBkpFolderBrowse.UseVisualStyleBackColor = false;
            this.btnOracleBkpFolderBrowse.Click += new System.EventHandler(this.btnOracleBkpFolderBrowse_Click);
            // 
            // pictOraRstHelp
            // 
            this.pictOraRstHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictOraRstHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictOraRstHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictOraRstHelp.Image")));
            this.pictOraRstHelp.Location = new System.Drawing.Point(680, 56);
            this.pictOraRstHelp.Name = "pictOraRstHelp";
            this.pictOraRstHelp.Size = new System.Drawing.Size(13, 13);
            this.pictOraRstHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictOraRstHelp.TabIndex = 83;
            this.pictOraRstHelp.TabStop = false;
            this.pictOraRstHelp.Click += new System.EventHandler(this.pictOraRstHelp_Click);
            // 
            // btnViewErrLog
            // 
            this.btnViewErrLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnViewErrLog.AutoSize = true;
            this.btnViewErrLog.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnViewErrLog.BackColor = System.Drawing.Color.Transparent;
            this.btnViewErrLog.BorderThicknes = 0;
            this.btnViewErrLog.CornerRadius.All = 4;
            this.btnViewErrLog.CornerRadius.BottomLeft = 4;
            this.btnViewErrLog.CornerRadius.BottomRight = 4;
            this.btnViewErrLog.CornerRadius.TopLeft = 4;
            this.btnViewErrLog.CornerRadius.TopRight = 4;
            this.btnViewErrLog.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnViewErrLog.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnViewErrLog.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnViewErrLog.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnViewErrLog.CustomStyle.EndPoint1 = 0;
            this.btnViewErrLog.CustomStyle.EndPoint2 = 0;
            this.btnViewErrLog.CustomStyle.HasMultiColor = false;
            this.btnViewErrLog.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnViewErrLog.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnViewErrLog.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnViewErrLog.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(236)))), ((int)(((byte)(244)))));
            this.btnViewErrLog.FlatAppearance.BorderSize = 0;
            this.btnViewErrLog.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnViewErrLog.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnViewErrLog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnViewErrLog.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnViewErrLog.ForeColor = System.Drawing.SystemColors.Window;
            this.btnViewErrLog.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnViewErrLog.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnViewErrLog.ImageStyle.ShowImage = false;
            this.btnViewErrLog.Location = new System.Drawing.Point(488, 415);
            this.btnViewErrLog.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnViewErrLog.MinimumSize = new System.Drawing.Size(110, 27);
            this.btnViewErrLog.Name = "btnViewErrLog";
            this.btnViewErrLog.Size = new System.Drawing.Size(110, 27);
            this.btnViewErrLog.TabIndex = 81;
            this.btnViewErrLog.Text = "&View Error Log";
            this.btnViewErrLog.UseVisualStyleBackColor = true;
            this.btnViewErrLog.Visible = false;
            this.btnViewErrLog.Click += new System.EventHandler(this.btnViewErrLog_Click);
            // 
            // btnOracleRestore
            // 
            this.btnOracleRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOracleRestore.AutoSize = true;
            this.btnOracleRestore.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnOracleRestore.BackColor = System.Drawing.Color.Transparent;
            this.btnOracleRestore.BorderThicknes = 0;
            this.btnOracleRestore.CornerRadius.All = 4;
            this.btnOracleRestore.CornerRadius.BottomLeft = 4;
            this.btnOracleRestore.CornerRadius.BottomRight = 4;
            this.btnOracleRestore.CornerRadius.TopLeft = 4;
            this.btnOracleRestore.CornerRadius.TopRight = 4;
            this.btnOracleRestore.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnOracleRestore.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnOracleRestore.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnOracleRestore.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnOracleRestore.CustomStyle.EndPoint1 = 0;
            this.btnOracleRestore.CustomStyle.EndPoint2 = 0;
            this.btnOracleRestore.CustomStyle.HasMultiColor = false;
            this.btnOracleRestore.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnOracleRestore.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnOracleRestore.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnOracleRestore.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(236)))), ((int)(((byte)(244)))));
            this.btnOracleRestore.FlatAppearance.BorderSize = 0;
            this.btnOracleRestore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOracleRestore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOracleRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOracleRestore.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnOracleRestore.ForeColor = System.Drawing.SystemColors.Window;
            this.btnOracleRestore.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnOracleRestore.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnOracleRestore.ImageStyle.ShowImage = false;
            this.btnOracleRestore.Location = new System.Drawing.Point(606, 415);
            this.btnOracleRestore.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnOracleRestore.MinimumSize = new System.Drawing.Size(90, 27);
            this.btnOracleRestore.Name = "btnOracleRestore";
            this.btnOracleRestore.Size = new System.Drawing.Size(90, 27);
            this.btnOracleRestore.TabIndex = 80;
            this.btnOracleRestore.Text = "&Restore";
            this.btnOracleRestore.UseVisualStyleBackColor = false;
            this.btnOracleRestore.Click += new System.EventHandler(this.btnOracleRestore_Click);
            // 
            // rbInComplete
            // 
            this.rbInComplete.AutoSize = true;
            this.rbInComplete.Location = new System.Drawing.Point(28, 184);
            this.rbInComplete.Name = "rbInComplete";
            this.rbInComplete.Size = new System.Drawing.Size(126, 17);
            this.rbInComplete.TabIndex = 19;
            this.rbInComplete.Text = "Incomplete Recovery";
            this.rbInComplete.UseVisualStyleBackColor = true;
            // 
            // rbComplete
            // 
            this.rbComplete.AutoSize = true;
            this.rbComplete.Checked = true;
            this.rbComplete.Location = new System.Drawing.Point(28, 159);
            this.rbComplete.Name = "rbComplete";
            this.rbComplete.Size = new System.Drawing.Size(118, 17);
            this.rbComplete.TabIndex = 18;
            this.rbComplete.TabStop = true;
            this.rbComplete.Text = "Complete Recovery";
            this.rbComplete.UseVisualStyleBackColor = true;
            this.rbComplete.CheckedChanged += new System.EventHandler(this.rbComplete_CheckedChanged);
            // 
            // txtBackupDir
            // 
            this.txtBackupDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBackupDir.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtBackupDir.Location = new System.Drawing.Point(280, 52);
            this.txtBackupDir.Name = "txtBackupDir";
            this.txtBackupDir.Size = new System.Drawing.Size(348, 21);
            this.txtBackupDir.TabIndex = 16;
            // 
            // lblMessage3
            // 
            this.lblMessage3.AutoSize = true;
            this.lblMessage3.Location = new System.Drawing.Point(28, 121);
            this.lblMessage3.MaximumSize = new System.Drawing.Size(620, 0);
            this.lblMessage3.Name = "lblMessage3";
            this.lblMessage3.Size = new System.Drawing.Size(618, 26);
            this.lblMessage3.TabIndex = 14;
            this.lblMessage3.Text = "If the Oracle server database service is running on a remote computer, then map the folder/drive from the remote server and place the 'IBORACLEBackup' backup folder at the original backup location.";
            // 
            // lblMessage2
            // 
            this.lblMessage2.AutoSize = true;
            this.lblMessage2.Location = new System.Drawing.Point(28, 97);
            this.lblMessage2.MaximumSize = new System.Drawing.Size(640, 0);
            this.lblMessage2.Name = "lblMessage2";
            this.lblMessage2.Size = new System.Drawing.Size(555, 13);
            this.lblMessage2.TabIndex = 10;
            this.lblMessage2.Text = "To perform the Oracle restore operation, place the 'IBORACLEBackup' backup folder to the original backup location.";
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblProgress.AutoSize = true;
            this.lblProgress.ForeColor = System.Drawing.Color.Red;
            this.lblProgress.Location = new System.Drawing.Point(30, 420);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(262, 13);
            this.lblProgress.TabIndex = 15;
            this.lblProgress.Text = "The Oracle database restore operation is in progress...";
            this.lblProgress.Visible = false;
            // 
            // lblMessage4
            // 
            this.lblMessage4.AutoSize = true;
            this.lblMessage4.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblMessage4.Location = new System.Drawing.Point(28, 208);
            this.lblMessage4.Name = "lblMessage4";
            this.lblMessage4.Size = new System.Drawing.Size(449, 13);
            this.lblMessage4.TabIndex = 9;
            this.lblMessage4.Text = "Enter the date and time up to which you want to recover the data for the Incomplete recovery.";
            this.lblMessage4.Visible = false;
            // 
            // lblMessage1
            // 
            this.lblMessage1.AutoSize = true;
            this.lblMessage1.Location = new System.Drawing.Point(28, 75);
            this.lblMessage1.Name = "lblMessage1";
            this.lblMessage1.Size = new System.Drawing.Size(33, 13);
            this.lblMessage1.TabIndex = 11;
            this.lblMessage1.Text = "Note:";
            // 
            // lblBackupDir
            // 
            this.lblBackupDir.AutoSize = true;
            this.lblBackupDir.Location = new System.Drawing.Point(28, 53);
            this.lblBackupDir.Name = "lblBackupDir";
            this.lblBackupDir.Size = new System.Drawing.Size(255, 13);
            this.lblBackupDir.TabIndex = 13;
            this.lblBackupDir.Text = "Select the Oracle Backup folder 'IBORACLEBackup'";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(28, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(334, 15);
            this.label2.TabIndex = 12;
            this.label2.Text = "Restore the database backup file(s) to your Oracle server.";
            // 
            // lvwOracleRestore
            // 
            this.lvwOracleRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwOracleRestore.ChkSelectAll = false;
            this.lvwOracleRestore.EnableDynamicColumns = true;
            this.lvwOracleRestore.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvwOracleRestore.IsSorting = false;
            this.lvwOracleRestore.Location = new System.Drawing.Point(28, 232);
            this.lvwOracleRestore.Name = "lvwOracleRestore";
            this.lvwOracleRestore.Size = new System.Drawing.Size(669, 171);
            this.lvwOracleRestore.TabIndex = 82;
            this.lvwOracleRestore.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvwOracleRestore_MouseDoubleClick);
            // 
            // toolTip2
            // 
            this.toolTip2.AutomaticDelay = 3000;
            this.toolTip2.AutoPopDelay = 30000;
            this.toolTip2.InitialDelay = 200;
            this.toolTip2.IsBalloon = true;
            this.toolTip2.ReshowDelay = 200;
            this.toolTip2.ShowAlways = true;
            // 
            // OracleServerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.pnlOracleBackup);
            this.Controls.Add(this.pnlOracleRestore);
            this.Name = "OracleServerControl";
            this.Size = new System.Drawing.Size(748, 480);
            this.pnlOracleBackup.ResumeLayout(false);
            this.pnlOracleBackup.PerformLayout();
            this.pnlBackupOptions.ResumeLayout(false);
            this.pnlBackupOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).EndInit();
            this.pnlOracleRestore.ResumeLayout(false);
            this.pnlOracleRestore.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOraRstHelp)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlOracleBackup;
        private System.Windows.Forms.TextBox txtOracleBackupLoc;
        private System.Windows.Forms.Label LBLNOTEORACLE;
        private System.Windows.Forms.Label lblBackupLoc;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pnlOracleRestore;
        private System.Windows.Forms.RadioButton rbInComplete;
        private System.Windows.Forms.RadioButton rbComplete;
        private System.Windows.Forms.TextBox txtBackupDir;
        private System.Windows.Forms.Label lblMessage3;
        private System.Windows.Forms.Label lblMessage2;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Label lblMessage4;
        private System.Windows.Forms.Label lblMessage1;
        private System.Windows.Forms.Label lblBackupDir;
        private System.Windows.Forms.Label label2;
        private UserControls.CustomButton btnOracleRestore;
        private UserControls.CustomButton btnViewErrLog;
        private UserControls.CustomButton btnOracleBkpSchNow;
        private UserControls.ListViewControl lvwOracleBackup;
        private UserControls.ListViewControl lvwOracleRestore;
        private System.Windows.Forms.PictureBox pictOraRstHelp;
        private System.Windows.Forms.ToolTip toolTip1;
        private UserControls.CustomButton btnSaveBkpset;
        private UserControls.CustomButton btnDeleteBkpset;
        private UserControls.BufferedPanel pnlBackupOptions;
        private System.Windows.Forms.RadioButton rbBothBackup;
        private System.Windows.Forms.RadioButton rbLocalBackup;
        private System.Windows.Forms.RadioButton rbOnlineBackup;
        private UserControls.CustomButton btnBackupLocBrowse;
        private System.Windows.Forms.PictureBox pictOnlineBkpHelp;
        private System.Windows.Forms.PictureBox pictLocalBkpHelp;
        private System.Windows.Forms.ToolTip toolTip2;
        private UserControls.CustomButton btnOracleBkpFolderBrowse;
        private System.Windows.Forms.ComboBox cmbLocalEncrypt;
    }
}
