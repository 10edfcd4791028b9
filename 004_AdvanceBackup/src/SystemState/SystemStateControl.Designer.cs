using System;
using System.Windows.Forms;
namespace AdvanceBackup.SystemState
{
partial class SystemStateControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemStateControl));
            this.txtTempPathBkp = new System.Windows.Forms.TextBox();
            this.lblInfo5 = new System.Windows.Forms.Label();
            this.lblInfo8 = new System.Windows.Forms.Label();
            this.lblInfo4 = new System.Windows.Forms.Label();
            this.lblInfo7 = new System.Windows.Forms.Label();
            this.lblInfo3 = new System.Windows.Forms.Label();
            this.lblInfo6 = new System.Windows.Forms.Label();
            this.lblInfo2 = new System.Windows.Forms.Label();
            this.lblInfo1 = new System.Windows.Forms.Label();
            this.lblTempPath = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlSysStateBackup = new System.Windows.Forms.Panel();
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
            this.btnScheduleNow = new UserControls.CustomButton();
            this.pnlSysStateRestore = new System.Windows.Forms.Panel();
            this.btnRestoreBrowse = new UserControls.CustomButton();
            this.pictSysRstHelp = new System.Windows.Forms.PictureBox();
            this.btnViewLog = new UserControls.CustomButton();
            this.btnRestoreNow = new UserControls.CustomButton();
            this.txtTempPathRst = new System.Windows.Forms.TextBox();
            this.LBLRSTINFO5 = new System.Windows.Forms.Label();
            this.lblRestoreProgSysState = new System.Windows.Forms.Label();
            this.LBLRSTINFO8 = new System.Windows.Forms.Label();
            this.LBLRSTINFO4 = new System.Windows.Forms.Label();
            this.LBLRSTINFO7 = new System.Windows.Forms.Label();
            this.LBLRSTINFO3 = new System.Windows.Forms.Label();
            this.LBLRSTINFO6 = new System.Windows.Forms.Label();
            this.LBLRSTINFO2 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblSysStateBkpDir = new System.Windows.Forms.Label();
            this.lblSysStateRestore = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlSysStateBackup.SuspendLayout();
            this.pnlBackupOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).BeginInit();
            this.pnlSysStateRestore.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictSysRstHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // txtTempPathBkp
            // 
            this.txtTempPathBkp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTempPathBkp.BackColor = System.Drawing.Color.White;
            this.txtTempPathBkp.Location = new System.Drawing.Point(272, 293);
            this.txtTempPathBkp.Name = "txtTempPathBkp";
            this.txtTempPathBkp.ReadOnly = true;
            this.txtTempPathBkp.Size = new System.Drawing.Size(375, 21);
            this.txtTempPathBkp.TabIndex = 1;
            // 
            // lblInfo5
            // 
            this.lblInfo5.AutoSize = true;
            this.lblInfo5.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo5.Location = new System.Drawing.Point(51, 170);
            this.lblInfo5.Name = "lblInfo5";
            this.lblInfo5.Size = new System.Drawing.Size(407, 15);
            this.lblInfo5.TabIndex = 9;
            this.lblInfo5.Text = "If the system is a domain controller, then the following are also backed up";
            // 
            // lblInfo8
            // 
            this.lblInfo8.AutoSize = true;
            this.lblInfo8.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo8.Location = new System.Drawing.Point(51, 256);
            this.lblInfo8.Name = "lblInfo8";
            this.lblInfo8.Size = new System.Drawing.Size(373, 15);
            this.lblInfo8.TabIndex = 12;
            this.lblInfo8.Text = "If the system is a certificate server, then that data is also backed up.";
            // 
            // lblInfo4
            // 
            this.lblInfo4.AutoSize = true;
            this.lblInfo4.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblInfo4.Location = new System.Drawing.Point(82, 136);
            this.lblInfo4.Name = "lblInfo4";
            this.lblInfo4.Size = new System.Drawing.Size(77, 15);
            this.lblInfo4.TabIndex = 11;
            this.lblInfo4.Text = "The registry.";
            // 
            // lblInfo7
            // 
            this.lblInfo7.AutoSize = true;
            this.lblInfo7.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblInfo7.Location = new System.Drawing.Point(82, 218);
            this.lblInfo7.Name = "lblInfo7";
            this.lblInfo7.Size = new System.Drawing.Size(178, 15);
            this.lblInfo7.TabIndex = 10;
            this.lblInfo7.Text = "The system volume (SYSVOL).";
            // 
            // lblInfo3
            // 
            this.lblInfo3.AutoSize = true;
            this.lblInfo3.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblInfo3.Location = new System.Drawing.Point(82, 114);
            this.lblInfo3.Name = "lblInfo3";
            this.lblInfo3.Size = new System.Drawing.Size(239, 15);
            this.lblInfo3.TabIndex = 4;
            this.lblInfo3.Text = "The COM+ CLASS Registration Database.";
            // 
            // lblInfo6
            // 
            this.lblInfo6.AutoSize = true;
            this.lblInfo6.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblInfo6.Location = new System.Drawing.Point(82, 194);
            this.lblInfo6.Name = "lblInfo6";
            this.lblInfo6.Size = new System.Drawing.Size(142, 15);
            this.lblInfo6.TabIndex = 3;
            this.lblInfo6.Text = "Active Directory (NTDS).";
            // 
            // lblInfo2
            // 
            this.lblInfo2.AutoSize = true;
            this.lblInfo2.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblInfo2.Location = new System.Drawing.Point(82, 92);
            this.lblInfo2.Name = "lblInfo2";
            this.lblInfo2.Size = new System.Drawing.Size(80, 15);
            this.lblInfo2.TabIndex = 8;
            this.lblInfo2.Text = "The Boot file.";
            // 
            // lblInfo1
            // 
            this.lblInfo1.AutoSize = true;
            this.lblInfo1.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo1.Location = new System.Drawing.Point(51, 67);
            this.lblInfo1.Name = "lblInfo1";
            this.lblInfo1.Size = new System.Drawing.Size(348, 15);
            this.lblInfo1.TabIndex = 7;
            this.lblInfo1.Text = "System state data backup backs up the following components:";
            // 
            // lblTempPath
            // 
            this.lblTempPath.AutoSize = true;
            this.lblTempPath.BackColor = System.Drawing.Color.Transparent;
            this.lblTempPath.Location = new System.Drawing.Point(49, 294);
            this.lblTempPath.Name = "lblTempPath";
            this.lblTempPath.Size = new System.Drawing.Size(226, 15);
            this.lblTempPath.TabIndex = 6;
            this.lblTempPath.Text = "System state data local backup location ";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(21, 30);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(302, 16);
            this.lblTitle.TabIndex = 5;
            this.lblTitle.Text = "Backup your system state data to your account";
            // 
            // pnlSysStateBackup
            // 
            this.pnlSysStateBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSysStateBackup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(239)))), ((int)(((byte)(246)))));
            this.pnlSysStateBackup.Controls.Add(this.btnBrowsePath);
            this.pnlSysStateBackup.Controls.Add(this.pnlBackupOptions);
            this.pnlSysStateBackup.Controls.Add(this.btnSaveBkpset);
            this.pnlSysStateBackup.Controls.Add(this.btnDeleteBkpset);
            this.pnlSysStateBackup.Controls.Add(this.btnScheduleNow);
            this.pnlSysStateBackup.Controls.Add(this.txtTempPathBkp);
            this.pnlSysStateBackup.Controls.Add(this.lblInfo5);
            this.pnlSysStateBackup.Controls.Add(this.lblInfo8);
            this.pnlSysStateBackup.Controls.Add(this.lblInfo4);
            this.pnlSysStateBackup.Controls.Add(this.lblInfo7);
            this.pnlSysStateBackup.Controls.Add(this.lblInfo3);
            this.pnlSysStateBackup.Controls.Add(this.lblInfo6);
            this.pnlSysStateBackup.Controls.Add(this.lblInfo2);
            this.pnlSysStateBackup.Controls.Add(this.lblInfo1);
            this.pnlSysStateBackup.Controls.Add(this.lblTempPath);
            this.pnlSysStateBackup.Controls.Add(this.lblTitle);
            this.pnlSysStateBackup.Location = new System.Drawing.Point(14, 9);
            this.pnlSysStateBackup.Name = "pnlSysStateBackup";
            this.pnlSysStateBackup.Size = new System.Drawing.Size(717, 456);
            this.pnlSysStateBackup.TabIndex = 67;
            // 
            // btnBrowsePath
            // 
            this.btnBrowsePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowsePath.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowsePath.BorderThicknes = 0;
            this.btnBrowsePath.CornerRadius.All = 4;
            this.btnBrowsePath.CornerRadius.BottomLeft = 4;
            this.btnBrowsePath.CornerRadius.BottomRight = 4;
            this.btnBrowsePath.CornerRadius.TopLeft = 4;
            this.btnBrowsePath.CornerRadius.TopRight = 4;
            this.btnBrowsePath.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnBrowsePath.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnBrowsePath.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnBrowsePath.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnBrowsePath.CustomStyle.EndPoint1 = 0;
            this.btnBrowsePath.CustomStyle.EndPoint2 = 0;
            this.btnBrowsePath.CustomStyle.HasMultiColor = false;
            this.btnBrowsePath.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnBrowsePath.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnBrowsePath.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnBrowsePath.FlatAppearance.BorderSize = 0;
            this.btnBrowsePath.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBrowsePath.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBrowsePath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowsePath.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBrowsePath.ForeColor = System.Drawing.Color.White;
            this.btnBrowsePath.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnBrowsePath.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnBrowsePath.ImageStyle.ShowImage = false;
            this.btnBrowsePath.Location = new System.Drawing.Point(640, 292);
            this.btnBrowsePath.Name = "btnBrowsePath";
            this.btnBrowsePath.Size = new System.Drawing.Size(32, 21);
            this.btnBrowsePath.TabIndex = 110;
            this.btnBrowsePath.Text = ". . .";
            this.btnBrowsePath.UseVisualStyleBackColor = false;
            this.btnBrowsePath.Click += new System.EventHandler(this.btnBrowsePath_Click);
            // 
            // pnlBackupOptions
            // 
            this.pnlBackupOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBackupOptions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(214)))), ((int)(((byte)(228)))));
            this.pnlBackupOptions.Controls.Add(this.cmbLocalEncrypt);
            this.pnlBackupOptions.Controls.Add(this.pictOnlineBkpHelp);
            this.pnlBackupOptions.Controls.Add(this.pictLocalBkpHelp);
            this.pnlBackupOptions.Controls.Add(this.rbBothBackup);
            this.pnlBackupOptions.Controls.Add(this.rbLocalBackup);
            this.pnlBackupOptions.Controls.Add(this.rbOnlineBackup);
            this.pnlBackupOptions.Location = new System.Drawing.Point(38, 326);
            this.pnlBackupOptions.Name = "pnlBackupOptions";
            this.pnlBackupOptions.Size = new System.Drawing.Size(645, 29);
            this.pnlBackupOptions.TabIndex = 109;
            this.pnlBackupOptions.MouseHover += new System.EventHandler(this.pnlSysStateRestore_MouseHover);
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
            this.cmbLocalEncrypt.Size = new System.Drawing.Size(189, 23);
            this.cmbLocalEncrypt.TabIndex = 56;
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
            this.pictLocalBkpHelp.Location = new System.Drawing.Point(541, 8);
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
            this.rbBothBackup.Location = new System.Drawing.Point(580, 5);
            this.rbBothBackup.Name = "rbBothBackup";
            this.rbBothBackup.Size = new System.Drawing.Size(50, 19);
            this.rbBothBackup.TabIndex = 4;
            this.rbBothBackup.Text = "Both";
            this.rbBothBackup.UseVisualStyleBackColor = true;
            this.rbBothBackup.Visible = false;
            this.rbBothBackup.CheckedChanged += new System.EventHandler(this.rbBothBackup_CheckedChanged);
            // 
            // rbLocalBackup
            // 
            this.rbLocalBackup.AutoSize = true;
            this.rbLocalBackup.Location = new System.Drawing.Point(250, 5);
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
            this.rbOnlineBackup.Location = new System.Drawing.Point(11, 5);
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
            this.btnSaveBkpset.Location = new System.Drawing.Point(38, 420);
            this.btnSaveBkpset.MinimumSize = new System.Drawing.Size(65, 27);
            this.btnSaveBkpset.Name = "btnSaveBkpset";
            this.btnSaveBkpset.Size = new System.Drawing.Size(65, 27);
            this.btnSaveBkpset.TabIndex = 5;
            this.btnSaveBkpset.Text = "&Save";
            this.btnSaveBkpset.UseVisualStyleBackColor = false;
            this.btnSaveBkpset.Visible = false;
            this.btnSaveBkpset.Click += new System.EventHandler(this.btnSaveBkpset_Click);
            // 
            // btnDeleteBkpset
            // 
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
            this.btnDeleteBkpset.Location = new System.Drawing.Point(110, 420);
            this.btnDeleteBkpset.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnDeleteBkpset.MinimumSize = new System.Drawing.Size(120, 27);
            this.btnDeleteBkpset.Name = "btnDeleteBkpset";
            this.btnDeleteBkpset.Size = new System.Drawing.Size(120, 27);
            this.btnDeleteBkpset.TabIndex = 6;
            this.btnDeleteBkpset.Text = "&Delete Backupset";
            this.btnDeleteBkpset.UseVisualStyleBackColor = false;
            this.btnDeleteBkpset.Visible = false;
            this.btnDeleteBkpset.Click += new System.EventHandler(this.btnDeleteBkpset_Click);
            // 
            // btnScheduleNow
            // 
            this.btnScheduleNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
            this.btnScheduleNow.Location = new System.Drawing.Point(547, 420);
            this.btnScheduleNow.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnScheduleNow.MinimumSize = new System.Drawing.Size(110, 27);
            this.btnScheduleNow.Name = "btnScheduleNow";
            this.btnScheduleNow.Size = new System.Drawing.Size(110, 27);
            this.btnScheduleNow.TabIndex = 7;
            this.btnScheduleNow.Text = "Schedule &Now";
            this.btnScheduleNow.UseVisualStyleBackColor = false;
            this.btnScheduleNow.Click += new System.EventHandler(this.btnScheduleNow_Click);
            // 
            // pnlSysStateRestore
            // 
            this.pnlSysStateRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSysStateRestore.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(239)))), ((int)(((byte)(246)))));
            this.pnlSysStateRestore.Controls.Add(this.btnRestoreBrowse);
            this.pnlSysStateRestore.Controls.Add(this.pictSysRstHelp);
            this.pnlSysStateRestore.Controls.Add(this.btnViewLog);
            this.pnlSysStateRestore.Controls.Add(this.btnRestoreNow);
            this.pnlSysStateRestore.Controls.Add(this.txtTempPathRst);
            this.pnlSysStateRestore.Controls.Add(this.LBLRSTINFO5);
            this.pnlSysStateRestore.Controls.Add(this.lblRestoreProgSysState);
            this.pnlSysStateRestore.Controls.Add(this.LBLRSTINFO8);
            this.pnlSysStateRestore.Controls.Add(this.LBLRSTINFO4);
            this.pnlSysStateRestore.Controls.Add(this.LBLRSTINFO7);
            this.pnlSysStateRestore.Controls.Add(this.LBLRSTINFO3);
            this.pnlSysStateRestore.Controls.Add(this.LBLRSTINFO6);
            this.pnlSysStateRestore.Controls.Add(this.LBLRSTINFO2);
            this.pnlSysStateRestore.Controls.Add(this.label9);
            this.pnlSysStateRestore.Controls.Add(this.lblSysStateBkpDir);
            this.pnlSysStateRestore.Controls.Add(this.lblSysStateRestore);
            this.pnlSysStateRestore.Location = new System.Drawing.Point(14, 9);
            this.pnlSysStateRestore.Name = "pnlSysStateRestore";
            this.pnlSysStateRestore.Size = new System.Drawing.Size(717, 456);
            this.pnlSysStateRestore.TabIndex = 68;
            this.pnlSysStateRestore.Visible = false;
            this.pnlSysStateRestore.MouseHover += new System.EventHandler(this.pnlSysStateRestore_MouseHover);
            // 
            // btnRestoreBrowse
            // 
            this.btnRestoreBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRestoreBrowse.BackColor = System.Drawing.Color.Transparent;
            this.btnRestoreBrowse.BorderThicknes = 0;
            this.btnRestoreBrowse.CornerRadius.All = 4;
            this.btnRestoreBrowse.CornerRadius.BottomLeft = 4;
            this.btnRestoreBrowse.CornerRadius.BottomRight = 4;
            this.btnRestoreBrowse.CornerRadius.TopLeft = 4;
            this.btnRestoreBrowse.CornerRadius.TopRight = 4;
            this.btnRestoreBrowse.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnRestoreBrowse.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnRestoreBrowse.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnRestoreBrowse.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnRestoreBrowse.CustomStyle.EndPoint1 = 0;
            this.btnRestoreBrowse.CustomStyle.EndPoint2 = 0;
            this.btnRestoreBrowse.CustomStyle.HasMultiColor = false;
            this.btnRestoreBrowse.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnRestoreBrowse.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnRestoreBrowse.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnRestoreBrowse.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.btnRestoreBrowse.FlatAppearance.BorderSize = 0;
            this.btnRestoreBrowse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRestoreBrowse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRestoreBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestoreBrowse.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnRestoreBrowse.ForeColor = System.Drawing.SystemColors.Window;
            this.btnRestoreBrowse.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnRestoreBrowse.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnRestoreBrowse.ImageStyle.ShowImage = false;
            this.btnRestoreBrowse.Location = new System.Drawing.Point(654, 75);
            this.btnRestoreBrowse.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnRestoreBrowse.Name = "btnRestoreBrowse";
            this.btnRestoreBrowse.Size = new System.Drawing.Size(32, 22);
            this.btnRestoreBrowse.TabIndex = 114;
            this.btnRestoreBrowse.Text = ". . .";
            this.btnRestoreBrowse.UseVisualStyleBackColor = false;
            this.btnRestoreBrowse.Click += new System.EventHandler(this.btnRestoreBrowse_Click);
            // 
            // pictSysRstHelp
            // 
            this.pictSysRstHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictSysRstHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictSysRstHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictSysRstHelp.Image")));
            this.pictSysRstHelp.Location = new System.Drawing.Point(690, 80);
            this.pictSysRstHelp.Name = "pictSysRstHelp";
            this.pictSysRstHelp.Size = new System.Drawing.Size(13, 13);
            this.pictSysRstHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictSysRstHelp.TabIndex = 74;
            this.pictSysRstHelp.TabStop = false;
            this.pictSysRstHelp.Click += new System.EventHandler(this.pictSysRstHelp_Click);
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
            this.btnViewLog.Location = new System.Drawing.Point(501, 400);
            this.btnViewLog.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnViewLog.MinimumSize = new System.Drawing.Size(85, 27);
            this.btnViewLog.Name = "btnViewLog";
            this.btnViewLog.Size = new System.Drawing.Size(85, 27);
            this.btnViewLog.TabIndex = 73;
            this.btnViewLog.Text = "View Log";
            this.btnViewLog.UseVisualStyleBackColor = false;
            this.btnViewLog.Visible = false;
            this.btnViewLog.Click += new System.EventHandler(this.btnViewLog_Click);
            // 
            // btnRestoreNow
            // 
            this.btnRestoreNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRestoreNow.AutoSize = true;
            this.btnRestoreNow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRestoreNow.BackColor = System.Drawing.Color.Transparent;
            this.btnRestoreNow.BorderThicknes = 0;
            this.btnRestoreNow.CornerRadius.All = 4;
            this.btnRestoreNow.CornerRadius.BottomLeft = 4;
            this.btnRestoreNow.CornerRadius.BottomRight = 4;
            this.btnRestoreNow.CornerRadius.TopLeft = 4;
            this.btnRestoreNow.CornerRadius.TopRight = 4;
            this.btnRestoreNow.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnRestoreNow.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnRestoreNow.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnRestoreNow.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnRestoreNow.CustomStyle.EndPoint1 = 0;
            this.btnRestoreNow.CustomStyle.EndPoint2 = 0;
            this.btnRestoreNow.CustomStyle.HasMultiColor = false;
            this.btnRestoreNow.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnRestoreNow.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnRestoreNow.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnRestoreNow.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.btnRestoreNow.FlatAppearance.BorderSize = 0;
            this.btnRestoreNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRestoreNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRestoreNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestoreNow.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnRestoreNow.ForeColor = System.Drawing.SystemColors.Window;
            this.btnRestoreNow.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnRestoreNow.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnRestoreNow.ImageStyle.ShowImage = false;
            this.btnRestoreNow.Location = new System.Drawing.Point(591, 400);
            this.btnRestoreNow.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnRestoreNow.MinimumSize = new System.Drawing.Size(90, 27);
            this.btnRestoreNow.Name = "btnRestoreNow";
            this.btnRestoreNow.Size = new System.Drawing.Size(90, 27);
            this.btnRestoreNow.TabIndex = 65;
            this.btnRestoreNow.Text = "&Restore";
            this.btnRestoreNow.UseVisualStyleBackColor = false;
            this.btnRestoreNow.Click += new System.EventHandler(this.btnRestoreNow_Click);
            // 
            // txtTempPathRst
            // 
            this.txtTempPathRst.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTempPathRst.BackColor = System.Drawing.Color.White;
            this.txtTempPathRst.Location = new System.Drawing.Point(330, 76);
            this.txtTempPathRst.Name = "txtTempPathRst";
            this.txtTempPathRst.ReadOnly = true;
            this.txtTempPathRst.Size = new System.Drawing.Size(317, 21);
            this.txtTempPathRst.TabIndex = 13;
            // 
            // LBLRSTINFO5
            // 
            this.LBLRSTINFO5.AutoSize = true;
            this.LBLRSTINFO5.BackColor = System.Drawing.Color.Transparent;
            this.LBLRSTINFO5.Location = new System.Drawing.Point(55, 236);
            this.LBLRSTINFO5.Name = "LBLRSTINFO5";
            this.LBLRSTINFO5.Size = new System.Drawing.Size(468, 15);
            this.LBLRSTINFO5.TabIndex = 9;
            this.LBLRSTINFO5.Text = "If the system is a domain controller, then the following components are also rest" +
    "ored";
            // 
            // lblRestoreProgSysState
            // 
            this.lblRestoreProgSysState.AutoSize = true;
            this.lblRestoreProgSysState.BackColor = System.Drawing.Color.Transparent;
            this.lblRestoreProgSysState.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblRestoreProgSysState.ForeColor = System.Drawing.Color.Red;
            this.lblRestoreProgSysState.Location = new System.Drawing.Point(55, 380);
            this.lblRestoreProgSysState.Name = "lblRestoreProgSysState";
            this.lblRestoreProgSysState.Size = new System.Drawing.Size(310, 16);
            this.lblRestoreProgSysState.TabIndex = 12;
            this.lblRestoreProgSysState.Text = "System state data restore operation is in progress...";
            this.lblRestoreProgSysState.Visible = false;
            // 
            // LBLRSTINFO8
            // 
            this.LBLRSTINFO8.AutoSize = true;
            this.LBLRSTINFO8.BackColor = System.Drawing.Color.Transparent;
            this.LBLRSTINFO8.Location = new System.Drawing.Point(55, 322);
            this.LBLRSTINFO8.Name = "LBLRSTINFO8";
            this.LBLRSTINFO8.Size = new System.Drawing.Size(359, 15);
            this.LBLRSTINFO8.TabIndex = 12;
            this.LBLRSTINFO8.Text = "If the system is a certificate server, then that data is also restored";
            // 
            // LBLRSTINFO4
            // 
            this.LBLRSTINFO4.AutoSize = true;
            this.LBLRSTINFO4.BackColor = System.Drawing.Color.Transparent;
            this.LBLRSTINFO4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLRSTINFO4.Location = new System.Drawing.Point(86, 193);
            this.LBLRSTINFO4.Name = "LBLRSTINFO4";
            this.LBLRSTINFO4.Size = new System.Drawing.Size(77, 15);
            this.LBLRSTINFO4.TabIndex = 11;
            this.LBLRSTINFO4.Text = "The registry.";
            // 
            // LBLRSTINFO7
            // 
            this.LBLRSTINFO7.AutoSize = true;
            this.LBLRSTINFO7.BackColor = System.Drawing.Color.Transparent;
            this.LBLRSTINFO7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLRSTINFO7.Location = new System.Drawing.Point(86, 288);
            this.LBLRSTINFO7.Name = "LBLRSTINFO7";
            this.LBLRSTINFO7.Size = new System.Drawing.Size(178, 15);
            this.LBLRSTINFO7.TabIndex = 10;
            this.LBLRSTINFO7.Text = "The system volume (SYSVOL).";
            // 
            // LBLRSTINFO3
            // 
            this.LBLRSTINFO3.AutoSize = true;
            this.LBLRSTINFO3.BackColor = System.Drawing.Color.Transparent;
            this.LBLRSTINFO3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLRSTINFO3.Location = new System.Drawing.Point(86, 172);
            this.LBLRSTINFO3.Name = "LBLRSTINFO3";
            this.LBLRSTINFO3.Size = new System.Drawing.Size(239, 15);
            this.LBLRSTINFO3.TabIndex = 4;
            this.LBLRSTINFO3.Text = "The COM+ CLASS Registration Database.";
            // 
            // LBLRSTINFO6
            // 
            this.LBLRSTINFO6.AutoSize = true;
            this.LBLRSTINFO6.BackColor = System.Drawing.Color.Transparent;
            this.LBLRSTINFO6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLRSTINFO6.Location = new System.Drawing.Point(86, 263);
            this.LBLRSTINFO6.Name = "LBLRSTINFO6";
            this.LBLRSTINFO6.Size = new System.Drawing.Size(142, 15);
            this.LBLRSTINFO6.TabIndex = 3;
            this.LBLRSTINFO6.Text = "Active Directory (NTDS).";
            // 
            // LBLRSTINFO2
            // 
            this.LBLRSTINFO2.AutoSize = true;
            this.LBLRSTINFO2.BackColor = System.Drawing.Color.Transparent;
            this.LBLRSTINFO2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLRSTINFO2.Location = new System.Drawing.Point(86, 151);
            this.LBLRSTINFO2.Name = "LBLRSTINFO2";
            this.LBLRSTINFO2.Size = new System.Drawing.Size(80, 15);
            this.LBLRSTINFO2.TabIndex = 8;
            this.LBLRSTINFO2.Text = "The Boot file.";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(55, 126);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(582, 15);
            this.label9.TabIndex = 7;
            this.label9.Text = "Following components will be restored, provided they are available in the \'IBSys" +
    "temStateData\' backup set.";
            // 
            // lblSysStateBkpDir
            // 
            this.lblSysStateBkpDir.AutoSize = true;
            this.lblSysStateBkpDir.BackColor = System.Drawing.Color.Transparent;
            this.lblSysStateBkpDir.Location = new System.Drawing.Point(50, 79);
            this.lblSysStateBkpDir.Name = "lblSysStateBkpDir";
            this.lblSysStateBkpDir.Size = new System.Drawing.Size(326, 15);
            this.lblSysStateBkpDir.TabIndex = 6;
            this.lblSysStateBkpDir.Text = "Select the System State backup folder \'IBSystemStateData\'";
            // 
            // lblSysStateRestore
            // 
            this.lblSysStateRestore.AutoSize = true;
            this.lblSysStateRestore.BackColor = System.Drawing.Color.Transparent;
            this.lblSysStateRestore.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSysStateRestore.Location = new System.Drawing.Point(35, 31);
            this.lblSysStateRestore.Name = "lblSysStateRestore";
            this.lblSysStateRestore.Size = new System.Drawing.Size(176, 16);
            this.lblSysStateRestore.TabIndex = 5;
            this.lblSysStateRestore.Text = "System State Data Restore";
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
            // SystemStateControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.Controls.Add(this.pnlSysStateBackup);
            this.Controls.Add(this.pnlSysStateRestore);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "SystemStateControl";
            this.Size = new System.Drawing.Size(748, 480);
            this.pnlSysStateBackup.ResumeLayout(false);
            this.pnlSysStateBackup.PerformLayout();
            this.pnlBackupOptions.ResumeLayout(false);
            this.pnlBackupOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).EndInit();
            this.pnlSysStateRestore.ResumeLayout(false);
            this.pnlSysStateRestore.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictSysRstHelp)).EndInit();
            this.ResumeLayout(false);

    }

    #endregion

        private TextBox txtTempPathBkp;
        private Label lblInfo5;
        private Label lblInfo8;
        private Label lblInfo4;
        private Label lblInfo7;
        private Label lblInfo3;
        private Label lblInfo6;
        private Label lblInfo2;
        private Label lblInfo1;
        private Label lblTempPath;
        private Label lblTitle;
        private Panel pnlSysStateBackup;
        private Panel pnlSysStateRestore;
        private TextBox txtTempPathRst;
        private Label LBLRSTINFO5;
        private Label LBLRSTINFO8;
        private Label LBLRSTINFO4;
        private Label LBLRSTINFO7;
        private Label LBLRSTINFO3;
        private Label LBLRSTINFO6;
        private Label LBLRSTINFO2;
        private Label label9;
        private Label lblSysStateBkpDir;
        private Label lblSysStateRestore;
        private Label lblRestoreProgSysState;
        private PictureBox pictSysRstHelp;
        private ToolTip toolTip1;
        private UserControls.BufferedPanel pnlBackupOptions;
        private RadioButton rbBothBackup;
        private RadioButton rbLocalBackup;
        private RadioButton rbOnlineBackup;
        private PictureBox pictOnlineBkpHelp;
        private PictureBox pictLocalBkpHelp;
        private UserControls.CustomButton btnScheduleNow;
        private UserControls.CustomButton btnViewLog;
        private UserControls.CustomButton btnSaveBkpset;
        private UserControls.CustomButton btnDeleteBkpset;
        private UserControls.CustomButton btnRestoreNow;
        private UserControls.CustomButton btnBrowsePath;
        private UserControls.CustomButton btnRestoreBrowse;
        private ComboBox cmbLocalEncrypt;


}
}
