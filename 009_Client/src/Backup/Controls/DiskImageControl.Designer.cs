using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Backup.Controls
{
    partial class DiskImageControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Backup.Controls.DiskImageControl));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tooltipLocalBkp = new System.Windows.Forms.ToolTip(this.components);
            this.pictBackupTab = new System.Windows.Forms.PictureBox();
            this.pictRestoreTab = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pictRestoreTabHDD = new System.Windows.Forms.PictureBox();
            this.pnlDiskImage = new UserControls.BufferedPanel();
            this.pnlProgress = new UserControls.BufferedPanel();
            this.flow_DiskImgProg_TimeEstimated = new System.Windows.Forms.FlowLayoutPanel();
            this.lblTimeRemaining_Val = new System.Windows.Forms.Label();
            this.lblTimeRemaining = new System.Windows.Forms.Label();
            this.flow_DiskImgProg_TimeElapsed = new System.Windows.Forms.FlowLayoutPanel();
            this.lblTimeElapsed = new System.Windows.Forms.Label();
            this.lblTimeElapsed_Val = new System.Windows.Forms.Label();
            this.lblDiskImgBkpProg = new System.Windows.Forms.Label();
            this.lblDiskImgFilePath = new System.Windows.Forms.Label();
            this.pictBkpstop = new System.Windows.Forms.PictureBox();
            this.progressBarBkp = new UserControls.ProgressBar();
            this.pnlBackupOptions = new UserControls.BufferedPanel();
            this.cmbLocalEncrypt = new System.Windows.Forms.ComboBox();
            this.pictOnlineBkpHelp = new System.Windows.Forms.PictureBox();
            this.pictLocalBkpHelp = new System.Windows.Forms.PictureBox();
            this.rbLocalBkp = new System.Windows.Forms.RadioButton();
            this.rbOnlineBkp = new System.Windows.Forms.RadioButton();
            this.lblRestoreHDDDescp = new System.Windows.Forms.Label();
            this.lvwRestoreHDD = new UserControls.ListViewControl();
            this.listView_DrivesList = new UserControls.ListViewControl();
            this.pnlDummyProg = new UserControls.BufferedPanel();
            this.lblDummyProg = new System.Windows.Forms.Label();
            this.pictBkpstopDummy = new System.Windows.Forms.PictureBox();
            this.progressBarDummy = new UserControls.ProgressBar();
            this.pnlHowTo = new System.Windows.Forms.Panel();
            this.pictDiskImgHelp4 = new System.Windows.Forms.PictureBox();
            this.pictDiskImgHelp3 = new System.Windows.Forms.PictureBox();
            this.pictDiskImgHelp2 = new System.Windows.Forms.PictureBox();
            this.pictHowTo = new System.Windows.Forms.PictureBox();
            this.btnResore = new UserControls.CustomButton();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblBackupDescrption = new System.Windows.Forms.Label();
            this.pictRefreshList = new System.Windows.Forms.PictureBox();
            this.pnlRestorepOptions2 = new UserControls.BufferedPanel();
            this.lblChkDsk = new System.Windows.Forms.Label();
            this.pnlRestorepOptions1 = new UserControls.BufferedPanel();
            this.btnBrowseDiskImgFile = new UserControls.CustomButton();
            this.txtDiskImgFilePath = new System.Windows.Forms.TextBox();
            this.lblSelDiskImgFile = new System.Windows.Forms.Label();
            this.btnScheduleNow = new UserControls.CustomButton();
            this.pnlBackupOptions1 = new UserControls.BufferedFlowLayoutPanel();
            this.lblRefreshMsg = new System.Windows.Forms.Label();
            this.cmbbox_Drives = new System.Windows.Forms.ComboBox();
            this.btnRefreshDrives = new UserControls.CustomButton();
            this.pictRefreshHelp = new System.Windows.Forms.PictureBox();
            this.lblDrivesList = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictBackupTab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictRestoreTab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictRestoreTabHDD)).BeginInit();
            this.pnlDiskImage.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            this.flow_DiskImgProg_TimeEstimated.SuspendLayout();
            this.flow_DiskImgProg_TimeElapsed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpstop)).BeginInit();
            this.pnlBackupOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).BeginInit();
            this.pnlDummyProg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpstopDummy)).BeginInit();
            this.pnlHowTo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictDiskImgHelp4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictDiskImgHelp3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictDiskImgHelp2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictHowTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictRefreshList)).BeginInit();
            this.pnlRestorepOptions2.SuspendLayout();
            this.pnlRestorepOptions1.SuspendLayout();
            this.pnlBackupOptions1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictRefreshHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "LocalDrive.png");
            this.imageList1.Images.SetKeyName(1, "NetworkDrive.png");
            // 
            // tooltipLocalBkp
            // 
            this.tooltipLocalBkp.AutomaticDelay = 3000;
            this.tooltipLocalBkp.AutoPopDelay = 30000;
            this.tooltipLocalBkp.InitialDelay = 200;
            this.tooltipLocalBkp.IsBalloon = true;
            this.tooltipLocalBkp.ReshowDelay = 200;
            this.tooltipLocalBkp.ShowAlways = true;
            // 
            // pictBackupTab
            // 
            this.pictBackupTab.Image = global::Backup.Properties.Resources.backup_diskimg_01;
            this.pictBackupTab.Location = new System.Drawing.Point(20, 0);
            this.pictBackupTab.Name = "pictBackupTab";
            this.pictBackupTab.Size = new System.Drawing.Size(185, 31);
            this.pictBackupTab.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictBackupTab.TabIndex = 119;
            this.pictBackupTab.TabStop = false;
            this.pictBackupTab.Tag = "backup_diskimg_01";
            this.pictBackupTab.Click += new System.EventHandler(this.pictBackupTab_Click);
            // 
            // pictRestoreTab
            // 
            this.pictRestoreTab.Image = global::Backup.Properties.Resources.restore_diskimg_02;
            this.pictRestoreTab.Location = new System.Drawing.Point(205, 0);
            this.pictRestoreTab.Name = "pictRestoreTab";
            this.pictRestoreTab.Size = new System.Drawing.Size(185, 31);
            this.pictRestoreTab.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictRestoreTab.TabIndex = 120;
            this.pictRestoreTab.TabStop = false;
            this.pictRestoreTab.Tag = "restore_diskimg_02";
            this.pictRestoreTab.Click += new System.EventHandler(this.pictRestoreTab_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pictRestoreTabHDD
            // 
            this.pictRestoreTabHDD.Image = ((System.Drawing.Image)(resources.GetObject("pictRestoreTabHDD.Image")));
            this.pictRestoreTabHDD.Location = new System.Drawing.Point(390, 0);
            this.pictRestoreTabHDD.Name = "pictRestoreTabHDD";
            this.pictRestoreTabHDD.Size = new System.Drawing.Size(185, 31);
            this.pictRestoreTabHDD.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictRestoreTabHDD.TabIndex = 153;
            this.pictRestoreTabHDD.TabStop = false;
            this.pictRestoreTabHDD.Tag = "restore_diskimghdd_02";
            this.pictRestoreTabHDD.Click += new System.EventHandler(this.pictRestoreTabHDD_Click);
            // 
            // pnlDiskImage
            // 
            this.pnlDiskImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDiskImage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(239)))), ((int)(((byte)(246)))));
            this.pnlDiskImage.Controls.Add(this.pnlProgress);
            this.pnlDiskImage.Controls.Add(this.pnlBackupOptions);
            this.pnlDiskImage.Controls.Add(this.lblRestoreHDDDescp);
            this.pnlDiskImage.Controls.Add(this.lvwRestoreHDD);
            this.pnlDiskImage.Controls.Add(this.listView_DrivesList);
            this.pnlDiskImage.Controls.Add(this.pnlDummyProg);
            this.pnlDiskImage.Controls.Add(this.pnlHowTo);
            this.pnlDiskImage.Controls.Add(this.btnResore);
            this.pnlDiskImage.Controls.Add(this.lblTitle);
            this.pnlDiskImage.Controls.Add(this.lblBackupDescrption);
            this.pnlDiskImage.Controls.Add(this.pictRefreshList);
            this.pnlDiskImage.Controls.Add(this.pnlRestorepOptions2);
            this.pnlDiskImage.Controls.Add(this.pnlRestorepOptions1);
            this.pnlDiskImage.Controls.Add(this.btnScheduleNow);
            this.pnlDiskImage.Controls.Add(this.pnlBackupOptions1);
            this.pnlDiskImage.Controls.Add(this.lblDrivesList);
            this.pnlDiskImage.Location = new System.Drawing.Point(20, 15);
            this.pnlDiskImage.Name = "pnlDiskImage";
            this.pnlDiskImage.Size = new System.Drawing.Size(705, 500);
            this.pnlDiskImage.TabIndex = 117;
            this.pnlDiskImage.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlDiskImage_Paint);
            this.pnlDiskImage.Resize += new System.EventHandler(this.pnlDiskImage_Resize);
            // 
            // pnlProgress
            // 
            this.pnlProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlProgress.BackColor = System.Drawing.Color.Transparent;
            this.pnlProgress.Controls.Add(this.flow_DiskImgProg_TimeEstimated);
            this.pnlProgress.Controls.Add(this.flow_DiskImgProg_TimeElapsed);
            this.pnlProgress.Controls.Add(this.lblDiskImgBkpProg);
            this.pnlProgress.Controls.Add(this.lblDiskImgFilePath);
            this.pnlProgress.Controls.Add(this.pictBkpstop);
            this.pnlProgress.Controls.Add(this.progressBarBkp);
            this.pnlProgress.Location = new System.Drawing.Point(27, 287);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new System.Drawing.Size(450, 108);
            this.pnlProgress.TabIndex = 126;
            // 
            // flow_DiskImgProg_TimeEstimated
            // 
            this.flow_DiskImgProg_TimeEstimated.BackColor = System.Drawing.Color.Transparent;
            this.flow_DiskImgProg_TimeEstimated.Controls.Add(this.lblTimeRemaining_Val);
            this.flow_DiskImgProg_TimeEstimated.Controls.Add(this.lblTimeRemaining);
            this.flow_DiskImgProg_TimeEstimated.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flow_DiskImgProg_TimeEstimated.Location = new System.Drawing.Point(208, 83);
            this.flow_DiskImgProg_TimeEstimated.Name = "flow_DiskImgProg_TimeEstimated";
            this.flow_DiskImgProg_TimeEstimated.Size = new System.Drawing.Size(224, 18);
            this.flow_DiskImgProg_TimeEstimated.TabIndex = 133;
            this.flow_DiskImgProg_TimeEstimated.Visible = false;
            // 
            // lblTimeRemaining_Val
            // 
            this.lblTimeRemaining_Val.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTimeRemaining_Val.AutoSize = true;
            this.lblTimeRemaining_Val.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTimeRemaining_Val.Location = new System.Drawing.Point(166, 0);
            this.lblTimeRemaining_Val.Name = "lblTimeRemaining_Val";
            this.lblTimeRemaining_Val.Size = new System.Drawing.Size(55, 15);
            this.lblTimeRemaining_Val.TabIndex = 130;
            this.lblTimeRemaining_Val.Text = "00:00:00";
            // 
            // lblTimeRemaining
            // 
            this.lblTimeRemaining.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTimeRemaining.AutoSize = true;
            this.lblTimeRemaining.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTimeRemaining.Location = new System.Drawing.Point(40, 0);
            this.lblTimeRemaining.Name = "lblTimeRemaining";
            this.lblTimeRemaining.Size = new System.Drawing.Size(120, 15);
            this.lblTimeRemaining.TabIndex = 130;
            this.lblTimeRemaining.Text = "Estimated Time Left:";
            // 
            // flow_DiskImgProg_TimeElapsed
            // 
            this.flow_DiskImgProg_TimeElapsed.Controls.Add(this.lblTimeElapsed);
            this.flow_DiskImgProg_TimeElapsed.Controls.Add(this.lblTimeElapsed_Val);
            this.flow_DiskImgProg_TimeElapsed.Location = new System.Drawing.Point(4, 83);
            this.flow_DiskImgProg_TimeElapsed.Name = "flow_DiskImgProg_TimeElapsed";
            this.flow_DiskImgProg_TimeElapsed.Size = new System.Drawing.Size(198, 18);
            this.flow_DiskImgProg_TimeElapsed.TabIndex = 132;
            this.flow_DiskImgProg_TimeElapsed.Visible = false;
            // 
            // lblTimeElapsed
            // 
            this.lblTimeElapsed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTimeElapsed.AutoSize = true;
            this.lblTimeElapsed.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTimeElapsed.Location = new System.Drawing.Point(3, 0);
            this.lblTimeElapsed.Name = "lblTimeElapsed";
            this.lblTimeElapsed.Size = new System.Drawing.Size(90, 15);
            this.lblTimeElapsed.TabIndex = 129;
            this.lblTimeElapsed.Text = "Time Elapsed: ";
            // 
            // lblTimeElapsed_Val
            // 
            this.lblTimeElapsed_Val.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTimeElapsed_Val.AutoSize = true;
            this.lblTimeElapsed_Val.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTimeElapsed_Val.Location = new System.Drawing.Point(99, 0);
            this.lblTimeElapsed_Val.Name = "lblTimeElapsed_Val";
            this.lblTimeElapsed_Val.Size = new System.Drawing.Size(55, 15);
            this.lblTimeElapsed_Val.TabIndex = 129;
            this.lblTimeElapsed_Val.Text = "00:00:00";
            // 
            // lblDiskImgBkpProg
            // 
            this.lblDiskImgBkpProg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDiskImgBkpProg.AutoSize = true;
            this.lblDiskImgBkpProg.BackColor = System.Drawing.Color.Transparent;
            this.lblDiskImgBkpProg.Font = new System.Drawing.Font("Arial", 13f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblDiskImgBkpProg.ForeColor = System.Drawing.Color.Red;
            this.lblDiskImgBkpProg.Location = new System.Drawing.Point(5, 8);
            this.lblDiskImgBkpProg.Name = "lblDiskImgBkpProg";
            this.lblDiskImgBkpProg.Size = new System.Drawing.Size(256, 16);
            this.lblDiskImgBkpProg.TabIndex = 131;
            this.lblDiskImgBkpProg.Text = "Disk Image local backup is in progress . . .";
            this.lblDiskImgBkpProg.Visible = false;
            // 
            // lblDiskImgFilePath
            // 
            this.lblDiskImgFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDiskImgFilePath.AutoSize = true;
            this.lblDiskImgFilePath.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblDiskImgFilePath.Location = new System.Drawing.Point(100, 59);
            this.lblDiskImgFilePath.Name = "lblDiskImgFilePath";
            this.lblDiskImgFilePath.Size = new System.Drawing.Size(142, 15);
            this.lblDiskImgFilePath.TabIndex = 128;
            this.lblDiskImgFilePath.Text = "Preparing for disk image";
            this.lblDiskImgFilePath.Visible = false;
            // 
            // pictBkpstop
            // 
            this.pictBkpstop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pictBkpstop.Image = global::Backup.Properties.Resources.ide_ico_stop_nor;
            this.pictBkpstop.Location = new System.Drawing.Point(410, 32);
            this.pictBkpstop.Name = "pictBkpstop";
            this.pictBkpstop.Size = new System.Drawing.Size(18, 18);
            this.pictBkpstop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictBkpstop.TabIndex = 127;
            this.pictBkpstop.TabStop = false;
            this.pictBkpstop.Visible = false;
            this.pictBkpstop.Click += new System.EventHandler(this.pictBkpstop_Click);
            // 
            // progressBarBkp
            // 
            this.progressBarBkp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.progressBarBkp.BackColor = System.Drawing.Color.Transparent;
            this.progressBarBkp.Font = new System.Drawing.Font("Arial", 11f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.progressBarBkp.Location = new System.Drawing.Point(5, 32);
            this.progressBarBkp.Name = "progressBarBkp";
            this.progressBarBkp.ProgressTextLocation = new System.Drawing.Point(0, 0);
            this.progressBarBkp.RedEnd = false;
            this.progressBarBkp.Size = new System.Drawing.Size(395, 19);
            this.progressBarBkp.TabIndex = 126;
            this.progressBarBkp.Visible = false;
            // 
            // pnlBackupOptions
            // 
            this.pnlBackupOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBackupOptions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(214)))), ((int)(((byte)(228)))));
            this.pnlBackupOptions.Controls.Add(this.cmbLocalEncrypt);
            this.pnlBackupOptions.Controls.Add(this.pictOnlineBkpHelp);
            this.pnlBackupOptions.Controls.Add(this.pictLocalBkpHelp);
            this.pnlBackupOptions.Controls.Add(this.rbLocalBkp);
            this.pnlBackupOptions.Controls.Add(this.rbOnlineBkp);
            this.pnlBackupOptions.Location = new System.Drawing.Point(30, 236);
            this.pnlBackupOptions.Name = "pnlBackupOptions";
            this.pnlBackupOptions.Size = new System.Drawing.Size(655, 32);
            this.pnlBackupOptions.TabIndex = 149;
            this.pnlBackupOptions.Visible = false;
            // 
            // cmbLocalEncrypt
            // 
            this.cmbLocalEncrypt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocalEncrypt.Enabled = false;
            this.cmbLocalEncrypt.FormattingEnabled = true;
            this.cmbLocalEncrypt.Items.AddRange(new object[] {
            "Do not encrypt local backup data",
            "Encrypt local backup data"});
            this.cmbLocalEncrypt.Location = new System.Drawing.Point(400, 4);
            this.cmbLocalEncrypt.Margin = new System.Windows.Forms.Padding(6, 4, 2, 3);
            this.cmbLocalEncrypt.Name = "cmbLocalEncrypt";
            this.cmbLocalEncrypt.Size = new System.Drawing.Size(200, 23);
            this.cmbLocalEncrypt.TabIndex = 56;
            // 
            // pictOnlineBkpHelp
            // 
            this.pictOnlineBkpHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictOnlineBkpHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictOnlineBkpHelp.Image")));
            this.pictOnlineBkpHelp.Location = new System.Drawing.Point(215, 8);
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
            this.pictLocalBkpHelp.Location = new System.Drawing.Point(610, 8);
            this.pictLocalBkpHelp.Name = "pictLocalBkpHelp";
            this.pictLocalBkpHelp.Size = new System.Drawing.Size(13, 13);
            this.pictLocalBkpHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictLocalBkpHelp.TabIndex = 54;
            this.pictLocalBkpHelp.TabStop = false;
            this.pictLocalBkpHelp.Click += new System.EventHandler(this.pictLocalBkpHelp_Click);
            // 
            // rbLocalBkp
            // 
            this.rbLocalBkp.AutoSize = true;
            this.rbLocalBkp.Font = new System.Drawing.Font("Arial", 13f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rbLocalBkp.Location = new System.Drawing.Point(260, 5);
            this.rbLocalBkp.Name = "rbLocalBkp";
            this.rbLocalBkp.Size = new System.Drawing.Size(136, 20);
            this.rbLocalBkp.TabIndex = 3;
            this.rbLocalBkp.Text = "Local Backup Only";
            this.rbLocalBkp.UseVisualStyleBackColor = true;
            this.rbLocalBkp.CheckedChanged += new System.EventHandler(this.rbLocalBackup_CheckedChanged);
            // 
            // rbOnlineBkp
            // 
            this.rbOnlineBkp.AutoSize = true;
            this.rbOnlineBkp.Checked = true;
            this.rbOnlineBkp.Font = new System.Drawing.Font("Arial", 13f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rbOnlineBkp.Location = new System.Drawing.Point(11, 5);
            this.rbOnlineBkp.Name = "rbOnlineBkp";
            this.rbOnlineBkp.Size = new System.Drawing.Size(202, 20);
            this.rbOnlineBkp.TabIndex = 2;
            this.rbOnlineBkp.TabStop = true;
            this.rbOnlineBkp.Text = "Local Backup + Cloud Backup";
            this.rbOnlineBkp.UseVisualStyleBackColor = true;
            this.rbOnlineBkp.CheckedChanged += new System.EventHandler(this.rbOnlineBackup_CheckedChanged);
            // 
            // lblRestoreHDDDescp
            // 
            this.lblRestoreHDDDescp.AutoSize = true;
            this.lblRestoreHDDDescp.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblRestoreHDDDescp.Location = new System.Drawing.Point(122, 95);
            this.lblRestoreHDDDescp.Name = "lblRestoreHDDDescp";
            this.lblRestoreHDDDescp.Size = new System.Drawing.Size(387, 15);
            this.lblRestoreHDDDescp.TabIndex = 155;
            this.lblRestoreHDDDescp.Text = "Restore OS image file to hard disk in order to make the disk bootable.";
            this.lblRestoreHDDDescp.Visible = false;
            // 
            // lvwRestoreHDD
            // 
            this.lvwRestoreHDD.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwRestoreHDD.ChkSelectAll = false;
            this.lvwRestoreHDD.EnableDynamicColumns = true;
            this.lvwRestoreHDD.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvwRestoreHDD.IsSorting = false;
            this.lvwRestoreHDD.Location = new System.Drawing.Point(138, 188);
            this.lvwRestoreHDD.Name = "lvwRestoreHDD";
            this.lvwRestoreHDD.Size = new System.Drawing.Size(655, 125);
            this.lvwRestoreHDD.TabIndex = 154;
            this.lvwRestoreHDD.Visible = false;
            // 
            // listView_DrivesList
            // 
            this.listView_DrivesList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_DrivesList.ChkSelectAll = false;
            this.listView_DrivesList.EnableDynamicColumns = true;
            this.listView_DrivesList.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.listView_DrivesList.IsSorting = false;
            this.listView_DrivesList.Location = new System.Drawing.Point(27, 115);
            this.listView_DrivesList.Name = "listView_DrivesList";
            this.listView_DrivesList.Size = new System.Drawing.Size(428, 200);
            this.listView_DrivesList.TabIndex = 150;
            // 
            // pnlDummyProg
            // 
            this.pnlDummyProg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlDummyProg.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlDummyProg.BackColor = System.Drawing.Color.Transparent;
            this.pnlDummyProg.Controls.Add(this.lblDummyProg);
            this.pnlDummyProg.Controls.Add(this.pictBkpstopDummy);
            this.pnlDummyProg.Controls.Add(this.progressBarDummy);
            this.pnlDummyProg.Location = new System.Drawing.Point(135, 196);
            this.pnlDummyProg.Name = "pnlDummyProg";
            this.pnlDummyProg.Size = new System.Drawing.Size(326, 70);
            this.pnlDummyProg.TabIndex = 147;
            this.pnlDummyProg.Visible = false;
            // 
            // lblDummyProg
            // 
            this.lblDummyProg.AutoSize = true;
            this.lblDummyProg.BackColor = System.Drawing.Color.Transparent;
            this.lblDummyProg.Font = new System.Drawing.Font("Arial", 13f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblDummyProg.ForeColor = System.Drawing.Color.Red;
            this.lblDummyProg.Location = new System.Drawing.Point(5, 8);
            this.lblDummyProg.Name = "lblDummyProg";
            this.lblDummyProg.Size = new System.Drawing.Size(256, 16);
            this.lblDummyProg.TabIndex = 131;
            this.lblDummyProg.Text = "Disk Image local backup is in progress . . .";
            // 
            // pictBkpstopDummy
            // 
            this.pictBkpstopDummy.Image = global::Backup.Properties.Resources.ide_ico_stop_nor;
            this.pictBkpstopDummy.Location = new System.Drawing.Point(300, 32);
            this.pictBkpstopDummy.Name = "pictBkpstopDummy";
            this.pictBkpstopDummy.Size = new System.Drawing.Size(18, 18);
            this.pictBkpstopDummy.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictBkpstopDummy.TabIndex = 127;
            this.pictBkpstopDummy.TabStop = false;
            this.pictBkpstopDummy.Click += new System.EventHandler(this.pictBkpstop_Click);
            // 
            // progressBarDummy
            // 
            this.progressBarDummy.BackColor = System.Drawing.Color.Transparent;
            this.progressBarDummy.Font = new System.Drawing.Font("Arial", 11f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.progressBarDummy.Location = new System.Drawing.Point(5, 32);
            this.progressBarDummy.Name = "progressBarDummy";
            this.progressBarDummy.ProgressTextLocation = new System.Drawing.Point(0, 0);
            this.progressBarDummy.RedEnd = false;
            this.progressBarDummy.Size = new System.Drawing.Size(285, 19);
            this.progressBarDummy.TabIndex = 126;
            // 
            // pnlHowTo
            // 
            this.pnlHowTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlHowTo.BackColor = System.Drawing.Color.Transparent;
            this.pnlHowTo.Controls.Add(this.pictDiskImgHelp4);
            this.pnlHowTo.Controls.Add(this.pictDiskImgHelp3);
            this.pnlHowTo.Controls.Add(this.pictDiskImgHelp2);
            this.pnlHowTo.Controls.Add(this.pictHowTo);
            this.pnlHowTo.Location = new System.Drawing.Point(470, 115);
            this.pnlHowTo.Name = "pnlHowTo";
            this.pnlHowTo.Size = new System.Drawing.Size(226, 232);
            this.pnlHowTo.TabIndex = 145;
            // 
            // pictDiskImgHelp4
            // 
            this.pictDiskImgHelp4.BackColor = System.Drawing.Color.Transparent;
            this.pictDiskImgHelp4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictDiskImgHelp4.Image = global::Backup.Properties.Resources.diskimg_help4;
            this.pictDiskImgHelp4.Location = new System.Drawing.Point(18, 160);
            this.pictDiskImgHelp4.Name = "pictDiskImgHelp4";
            this.pictDiskImgHelp4.Size = new System.Drawing.Size(191, 37);
            this.pictDiskImgHelp4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictDiskImgHelp4.TabIndex = 150;
            this.pictDiskImgHelp4.TabStop = false;
            this.pictDiskImgHelp4.Tag = "diskimg_help4";
            this.pictDiskImgHelp4.Click += new System.EventHandler(this.pictDiskImgHelp4_Click);
            // 
            // pictDiskImgHelp3
            // 
            this.pictDiskImgHelp3.BackColor = System.Drawing.Color.Transparent;
            this.pictDiskImgHelp3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictDiskImgHelp3.Image = global::Backup.Properties.Resources.diskimg_help3;
            this.pictDiskImgHelp3.Location = new System.Drawing.Point(18, 45);
            this.pictDiskImgHelp3.Name = "pictDiskImgHelp3";
            this.pictDiskImgHelp3.Size = new System.Drawing.Size(177, 37);
            this.pictDiskImgHelp3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictDiskImgHelp3.TabIndex = 149;
            this.pictDiskImgHelp3.TabStop = false;
            this.pictDiskImgHelp3.Tag = "diskimg_help3";
            this.pictDiskImgHelp3.Click += new System.EventHandler(this.pictDiskImgHelp3_Click);
            // 
            // pictDiskImgHelp2
            // 
            this.pictDiskImgHelp2.BackColor = System.Drawing.Color.Transparent;
            this.pictDiskImgHelp2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictDiskImgHelp2.Image = global::Backup.Properties.Resources.diskimg_help2;
            this.pictDiskImgHelp2.Location = new System.Drawing.Point(18, 96);
            this.pictDiskImgHelp2.Name = "pictDiskImgHelp2";
            this.pictDiskImgHelp2.Size = new System.Drawing.Size(177, 51);
            this.pictDiskImgHelp2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictDiskImgHelp2.TabIndex = 148;
            this.pictDiskImgHelp2.TabStop = false;
            this.pictDiskImgHelp2.Tag = "diskimg_help2";
            this.pictDiskImgHelp2.Click += new System.EventHandler(this.pictDiskImgHelp2_Click);
            // 
            // pictHowTo
            // 
            this.pictHowTo.BackColor = System.Drawing.Color.Transparent;
            this.pictHowTo.Image = global::Backup.Properties.Resources.diskimg_howto;
            this.pictHowTo.Location = new System.Drawing.Point(2, 2);
            this.pictHowTo.Name = "pictHowTo";
            this.pictHowTo.Size = new System.Drawing.Size(221, 227);
            this.pictHowTo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictHowTo.TabIndex = 139;
            this.pictHowTo.TabStop = false;
            this.pictHowTo.Tag = "diskimg_howto";
            // 
            // btnResore
            // 
            this.btnResore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResore.AutoSize = true;
            this.btnResore.BackColor = System.Drawing.Color.Transparent;
            this.btnResore.BorderThicknes = 0;
            this.btnResore.CornerRadius.All = 4;
            this.btnResore.CornerRadius.BottomLeft = 4;
            this.btnResore.CornerRadius.BottomRight = 4;
            this.btnResore.CornerRadius.TopLeft = 4;
            this.btnResore.CornerRadius.TopRight = 4;
            this.btnResore.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnResore.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnResore.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnResore.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnResore.CustomStyle.EndPoint1 = 0;
            this.btnResore.CustomStyle.EndPoint2 = 0;
            this.btnResore.CustomStyle.HasMultiColor = false;
            this.btnResore.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnResore.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnResore.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnResore.FlatAppearance.BorderSize = 0;
            this.btnResore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnResore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnResore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnResore.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnResore.ForeColor = System.Drawing.Color.White;
            this.btnResore.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnResore.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnResore.ImageStyle.ShowImage = false;
            this.btnResore.Location = new System.Drawing.Point(586, 365);
            this.btnResore.Name = "btnResore";
            this.btnResore.Size = new System.Drawing.Size(102, 32);
            this.btnResore.TabIndex = 17;
            this.btnResore.Text = "Restore Now";
            this.btnResore.UseVisualStyleBackColor = false;
            this.btnResore.Click += new System.EventHandler(this.btnResore_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 13f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(30, 10);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(184, 16);
            this.lblTitle.TabIndex = 132;
            this.lblTitle.Text = "Disk image backup / restore";
            this.lblTitle.Visible = false;
            // 
            // lblBackupDescrption
            // 
            this.lblBackupDescrption.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBackupDescrption.Location = new System.Drawing.Point(25, 27);
            this.lblBackupDescrption.Name = "lblBackupDescrption";
            this.lblBackupDescrption.Size = new System.Drawing.Size(649, 30);
            this.lblBackupDescrption.TabIndex = 131;
            this.lblBackupDescrption.Text = "Backup your entire drive with OS and all, restore the same to similar / dissimilar" +
    " hardware";
            // 
            // pictRefreshList
            // 
            this.pictRefreshList.BackColor = System.Drawing.Color.Transparent;
            this.pictRefreshList.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictRefreshList.Image = global::Backup.Properties.Resources.refresh;
            this.pictRefreshList.Location = new System.Drawing.Point(93, 90);
            this.pictRefreshList.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pictRefreshList.Name = "pictRefreshList";
            this.pictRefreshList.Size = new System.Drawing.Size(20, 20);
            this.pictRefreshList.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictRefreshList.TabIndex = 130;
            this.pictRefreshList.TabStop = false;
            this.pictRefreshList.Click += new System.EventHandler(this.pictRefreshList_Click);
            this.pictRefreshList.MouseHover += new System.EventHandler(this.pictRefreshList_MouseHover);
            // 
            // pnlRestorepOptions2
            // 
            this.pnlRestorepOptions2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlRestorepOptions2.Controls.Add(this.lblChkDsk);
            this.pnlRestorepOptions2.Location = new System.Drawing.Point(27, 448);
            this.pnlRestorepOptions2.Name = "pnlRestorepOptions2";
            this.pnlRestorepOptions2.Size = new System.Drawing.Size(375, 39);
            this.pnlRestorepOptions2.TabIndex = 129;
            // 
            // lblChkDsk
            // 
            this.lblChkDsk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblChkDsk.AutoSize = true;
            this.lblChkDsk.BackColor = System.Drawing.Color.Transparent;
            this.lblChkDsk.Font = new System.Drawing.Font("Arial", 13f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblChkDsk.ForeColor = System.Drawing.Color.Red;
            this.lblChkDsk.Location = new System.Drawing.Point(4, 12);
            this.lblChkDsk.Name = "lblChkDsk";
            this.lblChkDsk.Size = new System.Drawing.Size(301, 16);
            this.lblChkDsk.TabIndex = 18;
            this.lblChkDsk.Text = "Running check disk to check for and fix disk errors";
            this.lblChkDsk.Visible = false;
            // 
            // pnlRestorepOptions1
            // 
            this.pnlRestorepOptions1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlRestorepOptions1.Controls.Add(this.btnBrowseDiskImgFile);
            this.pnlRestorepOptions1.Controls.Add(this.txtDiskImgFilePath);
            this.pnlRestorepOptions1.Controls.Add(this.lblSelDiskImgFile);
            this.pnlRestorepOptions1.Location = new System.Drawing.Point(21, 403);
            this.pnlRestorepOptions1.Name = "pnlRestorepOptions1";
            this.pnlRestorepOptions1.Size = new System.Drawing.Size(670, 37);
            this.pnlRestorepOptions1.TabIndex = 128;
            // 
            // btnBrowseDiskImgFile
            // 
            this.btnBrowseDiskImgFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseDiskImgFile.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowseDiskImgFile.BorderThicknes = 0;
            this.btnBrowseDiskImgFile.CornerRadius.All = 4;
            this.btnBrowseDiskImgFile.CornerRadius.BottomLeft = 4;
            this.btnBrowseDiskImgFile.CornerRadius.BottomRight = 4;
            this.btnBrowseDiskImgFile.CornerRadius.TopLeft = 4;
            this.btnBrowseDiskImgFile.CornerRadius.TopRight = 4;
            this.btnBrowseDiskImgFile.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnBrowseDiskImgFile.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnBrowseDiskImgFile.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnBrowseDiskImgFile.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnBrowseDiskImgFile.CustomStyle.EndPoint1 = 0;
            this.btnBrowseDiskImgFile.CustomStyle.EndPoint2 = 0;
            this.btnBrowseDiskImgFile.CustomStyle.HasMultiColor = false;
            this.btnBrowseDiskImgFile.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnBrowseDiskImgFile.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnBrowseDiskImgFile.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnBrowseDiskImgFile.FlatAppearance.BorderSize = 0;
            this.btnBrowseDiskImgFile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseDiskImgFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseDiskImgFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseDiskImgFile.Font = new System.Drawing.Font("Arial", 11f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBrowseDiskImgFile.ForeColor = System.Drawing.Color.White;
            this.btnBrowseDiskImgFile.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnBrowseDiskImgFile.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnBrowseDiskImgFile.ImageStyle.ShowImage = false;
            this.btnBrowseDiskImgFile.Location = new System.Drawing.Point(631, 6);
            this.btnBrowseDiskImgFile.Name = "btnBrowseDiskImgFile";
            this.btnBrowseDiskImgFile.Size = new System.Drawing.Size(32, 24);
            this.btnBrowseDiskImgFile.TabIndex = 15;
            this.btnBrowseDiskImgFile.Text = ". . .";
            this.btnBrowseDiskImgFile.UseVisualStyleBackColor = false;
            this.btnBrowseDiskImgFile.Click += new System.EventHandler(this.btnBrowseDiskImgFile_Click);
            // 
            // txtDiskImgFilePath
            // 
            this.txtDiskImgFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDiskImgFilePath.BackColor = System.Drawing.SystemColors.Window;
            this.txtDiskImgFilePath.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtDiskImgFilePath.Location = new System.Drawing.Point(143, 8);
            this.txtDiskImgFilePath.Name = "txtDiskImgFilePath";
            this.txtDiskImgFilePath.ReadOnly = true;
            this.txtDiskImgFilePath.Size = new System.Drawing.Size(479, 21);
            this.txtDiskImgFilePath.TabIndex = 14;
            // 
            // lblSelDiskImgFile
            // 
            this.lblSelDiskImgFile.AutoSize = true;
            this.lblSelDiskImgFile.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSelDiskImgFile.Location = new System.Drawing.Point(4, 12);
            this.lblSelDiskImgFile.Name = "lblSelDiskImgFile";
            this.lblSelDiskImgFile.Size = new System.Drawing.Size(130, 15);
            this.lblSelDiskImgFile.TabIndex = 13;
            this.lblSelDiskImgFile.Text = "Select Disk Image File";
            // 
            // btnScheduleNow
            // 
            this.btnScheduleNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnScheduleNow.AutoSize = true;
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
            this.btnScheduleNow.FlatAppearance.BorderSize = 0;
            this.btnScheduleNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnScheduleNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnScheduleNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnScheduleNow.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnScheduleNow.ForeColor = System.Drawing.Color.White;
            this.btnScheduleNow.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnScheduleNow.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnScheduleNow.ImageStyle.ShowImage = false;
            this.btnScheduleNow.Location = new System.Drawing.Point(568, 450);
            this.btnScheduleNow.Name = "btnScheduleNow";
            this.btnScheduleNow.Size = new System.Drawing.Size(121, 32);
            this.btnScheduleNow.TabIndex = 125;
            this.btnScheduleNow.Text = "Schedule Now";
            this.btnScheduleNow.UseVisualStyleBackColor = false;
            this.btnScheduleNow.Click += new System.EventHandler(this.btnCreateDiskImg_Click);
            // 
            // pnlBackupOptions1
            // 
            this.pnlBackupOptions1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBackupOptions1.BackColor = System.Drawing.Color.Transparent;
            this.pnlBackupOptions1.Controls.Add(this.lblRefreshMsg);
            this.pnlBackupOptions1.Controls.Add(this.cmbbox_Drives);
            this.pnlBackupOptions1.Controls.Add(this.btnRefreshDrives);
            this.pnlBackupOptions1.Controls.Add(this.pictRefreshHelp);
            this.pnlBackupOptions1.Location = new System.Drawing.Point(27, 57);
            this.pnlBackupOptions1.Name = "pnlBackupOptions1";
            this.pnlBackupOptions1.Size = new System.Drawing.Size(650, 30);
            this.pnlBackupOptions1.TabIndex = 125;
            // 
            // lblRefreshMsg
            // 
            this.lblRefreshMsg.AutoSize = true;
            this.lblRefreshMsg.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblRefreshMsg.Location = new System.Drawing.Point(3, 7);
            this.lblRefreshMsg.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblRefreshMsg.Name = "lblRefreshMsg";
            this.lblRefreshMsg.Size = new System.Drawing.Size(310, 15);
            this.lblRefreshMsg.TabIndex = 121;
            this.lblRefreshMsg.Text = "Please connect an external hard drive and click Refresh";
            // 
            // cmbbox_Drives
            // 
            this.cmbbox_Drives.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbbox_Drives.FormattingEnabled = true;
            this.cmbbox_Drives.Location = new System.Drawing.Point(319, 3);
            this.cmbbox_Drives.Name = "cmbbox_Drives";
            this.cmbbox_Drives.Size = new System.Drawing.Size(55, 23);
            this.cmbbox_Drives.TabIndex = 119;
            // 
            // btnRefreshDrives
            // 
            this.btnRefreshDrives.AutoSize = true;
            this.btnRefreshDrives.BackColor = System.Drawing.Color.Transparent;
            this.btnRefreshDrives.BorderThicknes = 0;
            this.btnRefreshDrives.CornerRadius.All = 4;
            this.btnRefreshDrives.CornerRadius.BottomLeft = 4;
            this.btnRefreshDrives.CornerRadius.BottomRight = 4;
            this.btnRefreshDrives.CornerRadius.TopLeft = 4;
            this.btnRefreshDrives.CornerRadius.TopRight = 4;
            this.btnRefreshDrives.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnRefreshDrives.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnRefreshDrives.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnRefreshDrives.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnRefreshDrives.CustomStyle.EndPoint1 = 0;
            this.btnRefreshDrives.CustomStyle.EndPoint2 = 0;
            this.btnRefreshDrives.CustomStyle.HasMultiColor = false;
            this.btnRefreshDrives.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnRefreshDrives.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnRefreshDrives.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnRefreshDrives.FlatAppearance.BorderSize = 0;
            this.btnRefreshDrives.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRefreshDrives.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRefreshDrives.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefreshDrives.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnRefreshDrives.ForeColor = System.Drawing.Color.White;
            this.btnRefreshDrives.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnRefreshDrives.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnRefreshDrives.ImageStyle.ShowImage = false;
            this.btnRefreshDrives.Location = new System.Drawing.Point(380, 2);
            this.btnRefreshDrives.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btnRefreshDrives.Name = "btnRefreshDrives";
            this.btnRefreshDrives.Size = new System.Drawing.Size(65, 25);
            this.btnRefreshDrives.TabIndex = 120;
            this.btnRefreshDrives.Text = "&Refresh";
            this.btnRefreshDrives.UseVisualStyleBackColor = false;
            this.btnRefreshDrives.Click += new System.EventHandler(this.btnRefreshDrives_Click);
            // 
            // pictRefreshHelp
            // 
            this.pictRefreshHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictRefreshHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictRefreshHelp.Image")));
            this.pictRefreshHelp.Location = new System.Drawing.Point(451, 8);
            this.pictRefreshHelp.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.pictRefreshHelp.Name = "pictRefreshHelp";
            this.pictRefreshHelp.Size = new System.Drawing.Size(13, 13);
            this.pictRefreshHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictRefreshHelp.TabIndex = 122;
            this.pictRefreshHelp.TabStop = false;
            this.pictRefreshHelp.Click += new System.EventHandler(this.pictRefreshHelp_Click);
            // 
            // lblDrivesList
            // 
            this.lblDrivesList.AutoSize = true;
            this.lblDrivesList.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblDrivesList.Location = new System.Drawing.Point(25, 95);
            this.lblDrivesList.Name = "lblDrivesList";
            this.lblDrivesList.Size = new System.Drawing.Size(61, 15);
            this.lblDrivesList.TabIndex = 117;
            this.lblDrivesList.Text = "Drives list";
            // 
            // DiskImageControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pictRestoreTabHDD);
            this.Controls.Add(this.pictRestoreTab);
            this.Controls.Add(this.pictBackupTab);
            this.Controls.Add(this.pnlDiskImage);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "DiskImageControl";
            this.Size = new System.Drawing.Size(745, 500);
            this.VisibleChanged += new System.EventHandler(this.DiskImageControl_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictBackupTab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictRestoreTab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictRestoreTabHDD)).EndInit();
            this.pnlDiskImage.ResumeLayout(false);
            this.pnlDiskImage.PerformLayout();
            this.pnlProgress.ResumeLayout(false);
            this.pnlProgress.PerformLayout();
            this.flow_DiskImgProg_TimeEstimated.ResumeLayout(false);
            this.flow_DiskImgProg_TimeEstimated.PerformLayout();
            this.flow_DiskImgProg_TimeElapsed.ResumeLayout(false);
            this.flow_DiskImgProg_TimeElapsed.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpstop)).EndInit();
            this.pnlBackupOptions.ResumeLayout(false);
            this.pnlBackupOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).EndInit();
            this.pnlDummyProg.ResumeLayout(false);
            this.pnlDummyProg.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpstopDummy)).EndInit();
            this.pnlHowTo.ResumeLayout(false);
            this.pnlHowTo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictDiskImgHelp4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictDiskImgHelp3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictDiskImgHelp2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictHowTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictRefreshList)).EndInit();
            this.pnlRestorepOptions2.ResumeLayout(false);
            this.pnlRestorepOptions2.PerformLayout();
            this.pnlRestorepOptions1.ResumeLayout(false);
            this.pnlRestorepOptions1.PerformLayout();
            this.pnlBackupOptions1.ResumeLayout(false);
            this.pnlBackupOptions1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictRefreshHelp)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
