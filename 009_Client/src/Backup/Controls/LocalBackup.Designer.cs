namespace Backup.Controls
{
    partial class LocalBackup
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
            UserControls.ExtendedList<string> extendedList1 = new UserControls.ExtendedList<string>();
            this.timer_BackupProgress = new System.Windows.Forms.Timer(this.components);
            this.timer_BkpElapsed = new System.Windows.Forms.Timer(this.components);
            this.pictVisCueBkpLoc = new System.Windows.Forms.PictureBox();
            this.pictVisCueBkpSet = new System.Windows.Forms.PictureBox();
            this.pictVisCueBkpNow = new System.Windows.Forms.PictureBox();
            this.pictVisCueBkpSch = new System.Windows.Forms.PictureBox();
            this.timer_Demo = new System.Windows.Forms.Timer(this.components);
            this.pnl_BkpProgress = new UserControls.BufferedPanel();
            this.flowLocalBkpEstimatedTimeLeft = new System.Windows.Forms.FlowLayoutPanel();
            this.lblTimeLeftVal = new System.Windows.Forms.Label();
            this.lblTimeLeft = new System.Windows.Forms.Label();
            this.flowLocalBkpTimeElapsed = new System.Windows.Forms.FlowLayoutPanel();
            this.lblTimeElapsedVal = new System.Windows.Forms.Label();
            this.lblTimeElapsed = new System.Windows.Forms.Label();
            this.pic_StopLocalBkp = new System.Windows.Forms.PictureBox();
            this.pic_PauseResume = new System.Windows.Forms.PictureBox();
            this.prgsbar_LocalBackup = new UserControls.ProgressBar();
            this.pic_ShowBkPrgs = new System.Windows.Forms.PictureBox();
            this.lblLocalBkpPerc = new System.Windows.Forms.Label();
            this.lblFilePathName = new System.Windows.Forms.Label();
            this.lblBkpProgress = new System.Windows.Forms.Label();
            this.pnl_BkpNowSch = new UserControls.BufferedPanel();
            this.btnBackupNow_LocalBkpfrm = new UserControls.CustomButton();
            this.btnRestore_LocalBkpfrm = new UserControls.CustomButton();
            this.btnSchNow_LocalBkpfrm = new UserControls.CustomButton();
            this.pnl_BackupContent = new UserControls.BufferedPanel();
            this.lblBkpSetSizeLabel_LocalBkpfrm = new System.Windows.Forms.Label();
            this.lblBkpSetSize = new System.Windows.Forms.Label();
            this.lbl_WaterMarkLocalBkpset = new System.Windows.Forms.Label();
            this.btnChangeBkpSet_LocalBkpfrm = new UserControls.CustomButton();
            this.cstmdtgdLclBkpSetContent = new UserControls.CustomDataGrid();
            this.lblBackupContent_LocalBkpfrm = new System.Windows.Forms.Label();
            this.pnl_BackupLoc = new UserControls.BufferedPanel();
            this.lblSpaceOnDev_LocalBkpfrm = new System.Windows.Forms.Label();
            this.cstbtnDriveBrowse = new UserControls.CustomButton();
            this.lblSpaceUsed = new System.Windows.Forms.Label();
            this.txtDrive = new System.Windows.Forms.TextBox();
            this.pic_RefreshSpace = new System.Windows.Forms.PictureBox();
            this.lbl_StaticBkpPath_LocalBkpfrm = new System.Windows.Forms.Label();
            this.lbl_LocalBkpPath = new System.Windows.Forms.LinkLabel();
            this.lblBackupDrive_LocalBkpfrm = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictVisCueBkpLoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictVisCueBkpSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictVisCueBkpNow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictVisCueBkpSch)).BeginInit();
            this.pnl_BkpProgress.SuspendLayout();
            this.flowLocalBkpEstimatedTimeLeft.SuspendLayout();
            this.flowLocalBkpTimeElapsed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_StopLocalBkp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_PauseResume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_ShowBkPrgs)).BeginInit();
            this.pnl_BkpNowSch.SuspendLayout();
            this.pnl_BackupContent.SuspendLayout();
            this.pnl_BackupLoc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_RefreshSpace)).BeginInit();
            this.SuspendLayout();
            // 
            // timer_BackupProgress
            // 
            this.timer_BackupProgress.Interval = 1000;
            this.timer_BackupProgress.Tick += new System.EventHandler(this.timer_BackupProgress_Tick);
            // 
            // timer_BkpElapsed
            // 
            this.timer_BkpElapsed.Interval = 1000;
            this.timer_BkpElapsed.Tick += new System.EventHandler(this.timer_BkpElapsed_Tick);
            // 
            // pictVisCueBkpLoc
            // 
            this.pictVisCueBkpLoc.BackColor = System.Drawing.Color.Transparent;
            this.pictVisCueBkpLoc.Location = new System.Drawing.Point(584, 381);
            this.pictVisCueBkpLoc.Name = "pictVisCueBkpLoc";
            this.pictVisCueBkpLoc.Size = new System.Drawing.Size(25, 25);
            this.pictVisCueBkpLoc.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictVisCueBkpLoc.TabIndex = 58;
            this.pictVisCueBkpLoc.TabStop = false;
            this.pictVisCueBkpLoc.Visible = false;
            this.pictVisCueBkpLoc.Click += new System.EventHandler(this.pictVisCue_Click);
            // 
            // pictVisCueBkpSet
            // 
            this.pictVisCueBkpSet.BackColor = System.Drawing.Color.Transparent;
            this.pictVisCueBkpSet.Location = new System.Drawing.Point(619, 381);
            this.pictVisCueBkpSet.Name = "pictVisCueBkpSet";
            this.pictVisCueBkpSet.Size = new System.Drawing.Size(25, 25);
            this.pictVisCueBkpSet.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictVisCueBkpSet.TabIndex = 59;
            this.pictVisCueBkpSet.TabStop = false;
            this.pictVisCueBkpSet.Visible = false;
            this.pictVisCueBkpSet.Click += new System.EventHandler(this.pictVisCue_Click);
            // 
            // pictVisCueBkpNow
            // 
            this.pictVisCueBkpNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictVisCueBkpNow.BackColor = System.Drawing.Color.Transparent;
            this.pictVisCueBkpNow.Location = new System.Drawing.Point(654, 381);
            this.pictVisCueBkpNow.Name = "pictVisCueBkpNow";
            this.pictVisCueBkpNow.Size = new System.Drawing.Size(25, 25);
            this.pictVisCueBkpNow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictVisCueBkpNow.TabIndex = 60;
            this.pictVisCueBkpNow.TabStop = false;
            this.pictVisCueBkpNow.Visible = false;
            this.pictVisCueBkpNow.Click += new System.EventHandler(this.pictVisCue_Click);
            // 
            // pictVisCueBkpSch
            // 
            this.pictVisCueBkpSch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictVisCueBkpSch.BackColor = System.Drawing.Color.Transparent;
            this.pictVisCueBkpSch.Location = new System.Drawing.Point(689, 381);
            this.pictVisCueBkpSch.Name = "pictVisCueBkpSch";
            this.pictVisCueBkpSch.Size = new System.Drawing.Size(25, 25);
            this.pictVisCueBkpSch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictVisCueBkpSch.TabIndex = 61;
            this.pictVisCueBkpSch.TabStop = false;
            this.pictVisCueBkpSch.Visible = false;
            this.pictVisCueBkpSch.Click += new System.EventHandler(this.pictVisCue_Click);
            // 
            // timer_Demo
            // 
            this.timer_Demo.Interval = 10000;
            this.timer_Demo.Tick += new System.EventHandler(this.timer_Demo_Tick);
            // 
            // pnl_BkpProgress
            // 
            this.pnl_BkpProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_BkpProgress.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(239)))), ((int)(((byte)(246)))));
            this.pnl_BkpProgress.Controls.Add(this.flowLocalBkpEstimatedTimeLeft);
            this.pnl_BkpProgress.Controls.Add(this.flowLocalBkpTimeElapsed);
            this.pnl_BkpProgress.Controls.Add(this.pic_StopLocalBkp);
            this.pnl_BkpProgress.Controls.Add(this.pic_PauseResume);
            this.pnl_BkpProgress.Controls.Add(this.prgsbar_LocalBackup);
            this.pnl_BkpProgress.Controls.Add(this.pic_ShowBkPrgs);
            this.pnl_BkpProgress.Controls.Add(this.lblLocalBkpPerc);
            this.pnl_BkpProgress.Controls.Add(this.lblFilePathName);
            this.pnl_BkpProgress.Controls.Add(this.lblBkpProgress);
            this.pnl_BkpProgress.Location = new System.Drawing.Point(25, 252);
            this.pnl_BkpProgress.Name = "pnl_BkpProgress";
            this.pnl_BkpProgress.Size = new System.Drawing.Size(696, 130);
            this.pnl_BkpProgress.TabIndex = 3;
            this.pnl_BkpProgress.Click += new System.EventHandler(this.Panels_Click);
            // 
            // flowLocalBkpEstimatedTimeLeft
            // 
            this.flowLocalBkpEstimatedTimeLeft.Controls.Add(this.lblTimeLeftVal);
            this.flowLocalBkpEstimatedTimeLeft.Controls.Add(this.lblTimeLeft);
            this.flowLocalBkpEstimatedTimeLeft.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLocalBkpEstimatedTimeLeft.Location = new System.Drawing.Point(434, 101);
            this.flowLocalBkpEstimatedTimeLeft.Name = "flowLocalBkpEstimatedTimeLeft";
            this.flowLocalBkpEstimatedTimeLeft.Size = new System.Drawing.Size(244, 19);
            this.flowLocalBkpEstimatedTimeLeft.TabIndex = 29;
            // 
            // lblTimeLeftVal
            // 
            this.lblTimeLeftVal.AutoSize = true;
            this.lblTimeLeftVal.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTimeLeftVal.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(65)))), ((int)(((byte)(67)))));
            this.lblTimeLeftVal.Location = new System.Drawing.Point(179, 0);
            this.lblTimeLeftVal.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblTimeLeftVal.Name = "lblTimeLeftVal";
            this.lblTimeLeftVal.Size = new System.Drawing.Size(62, 16);
            this.lblTimeLeftVal.TabIndex = 27;
            this.lblTimeLeftVal.Text = " 00:00:50";
            // 
            // lblTimeLeft
            // 
            this.lblTimeLeft.AutoSize = true;
            this.lblTimeLeft.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTimeLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(65)))), ((int)(((byte)(67)))));
            this.lblTimeLeft.Location = new System.Drawing.Point(47, 0);
            this.lblTimeLeft.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblTimeLeft.Name = "lblTimeLeft";
            this.lblTimeLeft.Size = new System.Drawing.Size(132, 16);
            this.lblTimeLeft.TabIndex = 1;
            this.lblTimeLeft.Text = "Estimated Time Left: ";
            // 
            // flowLocalBkpTimeElapsed
            // 
            this.flowLocalBkpTimeElapsed.Controls.Add(this.lblTimeElapsedVal);
            this.flowLocalBkpTimeElapsed.Controls.Add(this.lblTimeElapsed);
            this.flowLocalBkpTimeElapsed.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLocalBkpTimeElapsed.Location = new System.Drawing.Point(175, 101);
            this.flowLocalBkpTimeElapsed.Name = "flowLocalBkpTimeElapsed";
            this.flowLocalBkpTimeElapsed.Size = new System.Drawing.Size(247, 19);
            this.flowLocalBkpTimeElapsed.TabIndex = 28;
            // 
            // lblTimeElapsedVal
            // 
            this.lblTimeElapsedVal.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTimeElapsedVal.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(65)))), ((int)(((byte)(67)))));
            this.lblTimeElapsedVal.Location = new System.Drawing.Point(186, 0);
            this.lblTimeElapsedVal.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblTimeElapsedVal.Name = "lblTimeElapsedVal";
            this.lblTimeElapsedVal.Size = new System.Drawing.Size(58, 16);
            this.lblTimeElapsedVal.TabIndex = 26;
            this.lblTimeElapsedVal.Text = "00:00:00";
            // 
            // lblTimeElapsed
            // 
            this.lblTimeElapsed.AutoSize = true;
            this.lblTimeElapsed.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTimeElapsed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(65)))), ((int)(((byte)(67)))));
            this.lblTimeElapsed.Location = new System.Drawing.Point(95, 0);
            this.lblTimeElapsed.Margin = new System.Windows.Forms.Padding(0);
            this.lblTimeElapsed.Name = "lblTimeElapsed";
            this.lblTimeElapsed.Size = new System.Drawing.Size(91, 16);
            this.lblTimeElapsed.TabIndex = 1;
            this.lblTimeElapsed.Text = "Time Elapsed:";
            this.lblTimeElapsed.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pic_StopLocalBkp
            // 
            this.pic_StopLocalBkp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pic_StopLocalBkp.Image = global::Backup.Properties.Resources.ide_main_ico_stop;
            this.pic_StopLocalBkp.Location = new System.Drawing.Point(660, 68);
            this.pic_StopLocalBkp.Name = "pic_StopLocalBkp";
            this.pic_StopLocalBkp.Size = new System.Drawing.Size(18, 18);
            this.pic_StopLocalBkp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_StopLocalBkp.TabIndex = 25;
            this.pic_StopLocalBkp.TabStop = false;
            this.pic_StopLocalBkp.Click += new System.EventHandler(this.pic_StopLocalBkp_Click);
            // 
            // pic_PauseResume
            // 
            this.pic_PauseResume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pic_PauseResume.Image = global::Backup.Properties.Resources.ide_main_ico_pause;
            this.pic_PauseResume.Location = new System.Drawing.Point(634, 68);
            this.pic_PauseResume.Name = "pic_PauseResume";
            this.pic_PauseResume.Size = new System.Drawing.Size(18, 18);
            this.pic_PauseResume.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_PauseResume.TabIndex = 24;
            this.pic_PauseResume.TabStop = false;
            this.pic_PauseResume.Click += new System.EventHandler(this.pic_PauseResume_Click);
            // 
            // prgsbar_LocalBackup
            // 
            this.prgsbar_LocalBackup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prgsbar_LocalBackup.BackColor = System.Drawing.Color.Transparent;
            this.prgsbar_LocalBackup.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.prgsbar_LocalBackup.Location = new System.Drawing.Point(18, 68);
            this.prgsbar_LocalBackup.Name = "prgsbar_LocalBackup";
            this.prgsbar_LocalBackup.ProgressTextLocation = new System.Drawing.Point(5, 2);
            this.prgsbar_LocalBackup.RedEnd = false;
            this.prgsbar_LocalBackup.Size = new System.Drawing.Size(599, 19);
            this.prgsbar_LocalBackup.TabIndex = 23;
            this.prgsbar_LocalBackup.Value = 2;
            // 
            // pic_ShowBkPrgs
            // 
            this.pic_ShowBkPrgs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pic_ShowBkPrgs.BackColor = System.Drawing.Color.Transparent;
            this.pic_ShowBkPrgs.Image = global::Backup.Properties.Resources.ide_main_ico_collapsearrow;
            this.pic_ShowBkPrgs.Location = new System.Drawing.Point(664, 7);
            this.pic_ShowBkPrgs.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pic_ShowBkPrgs.Name = "pic_ShowBkPrgs";
            this.pic_ShowBkPrgs.Size = new System.Drawing.Size(16, 16);
            this.pic_ShowBkPrgs.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_ShowBkPrgs.TabIndex = 22;
            this.pic_ShowBkPrgs.TabStop = false;
            this.pic_ShowBkPrgs.Click += new System.EventHandler(this.pic_ShowBkPrgs_Click);
            // 
            // lblLocalBkpPerc
            // 
            this.lblLocalBkpPerc.AutoSize = true;
            this.lblLocalBkpPerc.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblLocalBkpPerc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(65)))), ((int)(((byte)(67)))));
            this.lblLocalBkpPerc.Location = new System.Drawing.Point(200, 6);
            this.lblLocalBkpPerc.Name = "lblLocalBkpPerc";
            this.lblLocalBkpPerc.Size = new System.Drawing.Size(29, 18);
            this.lblLocalBkpPerc.TabIndex = 2;
            this.lblLocalBkpPerc.Text = "1%";
            this.lblLocalBkpPerc.Visible = false;
            // 
            // lblFilePathName
            // 
            this.lblFilePathName.AutoSize = true;
            this.lblFilePathName.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblFilePathName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(65)))), ((int)(((byte)(67)))));
            this.lblFilePathName.Location = new System.Drawing.Point(15, 34);
            this.lblFilePathName.MaximumSize = new System.Drawing.Size(670, 33);
            this.lblFilePathName.Name = "lblFilePathName";
            this.lblFilePathName.Size = new System.Drawing.Size(116, 16);
            this.lblFilePathName.TabIndex = 1;
            this.lblFilePathName.Text = "Preparing file list...";
            // 
            // lblBkpProgress
            // 
            this.lblBkpProgress.AutoSize = true;
            this.lblBkpProgress.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBkpProgress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(65)))), ((int)(((byte)(67)))));
            this.lblBkpProgress.Location = new System.Drawing.Point(15, 7);
            this.lblBkpProgress.Name = "lblBkpProgress";
            this.lblBkpProgress.Size = new System.Drawing.Size(151, 16);
            this.lblBkpProgress.TabIndex = 1;
            this.lblBkpProgress.Text = "Local backup progress...";
            // 
            // pnl_BkpNowSch
            // 
            this.pnl_BkpNowSch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_BkpNowSch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(239)))), ((int)(((byte)(246)))));
            this.pnl_BkpNowSch.Controls.Add(this.btnBackupNow_LocalBkpfrm);
            this.pnl_BkpNowSch.Controls.Add(this.btnRestore_LocalBkpfrm);
            this.pnl_BkpNowSch.Controls.Add(this.btnSchNow_LocalBkpfrm);
            this.pnl_BkpNowSch.Location = new System.Drawing.Point(25, 186);
            this.pnl_BkpNowSch.Name = "pnl_BkpNowSch";
            this.pnl_BkpNowSch.Size = new System.Drawing.Size(696, 53);
            this.pnl_BkpNowSch.TabIndex = 0;
            this.pnl_BkpNowSch.Click += new System.EventHandler(this.Panels_Click);
            // 
            // btnBackupNow_LocalBkpfrm
            // 
            this.btnBackupNow_LocalBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBackupNow_LocalBkpfrm.AutoSize = true;
            this.btnBackupNow_LocalBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnBackupNow_LocalBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnBackupNow_LocalBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnBackupNow_LocalBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBackupNow_LocalBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBackupNow_LocalBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackupNow_LocalBkpfrm.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBackupNow_LocalBkpfrm.ForeColor = System.Drawing.Color.White;
            this.btnBackupNow_LocalBkpfrm.Location = new System.Drawing.Point(546, 10);
            this.btnBackupNow_LocalBkpfrm.MinimumSize = new System.Drawing.Size(134, 36);
            this.btnBackupNow_LocalBkpfrm.Name = "btnBackupNow_LocalBkpfrm";
            this.btnBackupNow_LocalBkpfrm.Size = new System.Drawing.Size(134, 36);
            this.btnBackupNow_LocalBkpfrm.TabIndex = 5;
            this.btnBackupNow_LocalBkpfrm.Text = "&Backup Now";
            this.btnBackupNow_LocalBkpfrm.UseVisualStyleBackColor = false;
            this.btnBackupNow_LocalBkpfrm.Click += new System.EventHandler(this.btnBackupNow_Click);
            // 
            // btnRestore_LocalBkpfrm
            // 
            this.btnRestore_LocalBkpfrm.AutoSize = true;
            this.btnRestore_LocalBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRestore_LocalBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnRestore_LocalBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnRestore_LocalBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRestore_LocalBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRestore_LocalBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestore_LocalBkpfrm.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnRestore_LocalBkpfrm.ForeColor = System.Drawing.Color.White;
            this.btnRestore_LocalBkpfrm.Location = new System.Drawing.Point(10, 10);
            this.btnRestore_LocalBkpfrm.MinimumSize = new System.Drawing.Size(110, 36);
            this.btnRestore_LocalBkpfrm.Name = "btnRestore_LocalBkpfrm";
            this.btnRestore_LocalBkpfrm.Size = new System.Drawing.Size(110, 36);
            this.btnRestore_LocalBkpfrm.TabIndex = 7;
            this.btnRestore_LocalBkpfrm.Text = "&Restore";
            this.btnRestore_LocalBkpfrm.UseVisualStyleBackColor = false;
            this.btnRestore_LocalBkpfrm.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnSchNow_LocalBkpfrm
            // 
            this.btnSchNow_LocalBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSchNow_LocalBkpfrm.AutoSize = true;
            this.btnSchNow_LocalBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSchNow_LocalBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnSchNow_LocalBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnSchNow_LocalBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSchNow_LocalBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSchNow_LocalBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSchNow_LocalBkpfrm.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnSchNow_LocalBkpfrm.ForeColor = System.Drawing.Color.White;
            this.btnSchNow_LocalBkpfrm.Location = new System.Drawing.Point(398, 10);
            this.btnSchNow_LocalBkpfrm.MinimumSize = new System.Drawing.Size(140, 36);
            this.btnSchNow_LocalBkpfrm.Name = "btnSchNow_LocalBkpfrm";
            this.btnSchNow_LocalBkpfrm.Size = new System.Drawing.Size(140, 36);
            this.btnSchNow_LocalBkpfrm.TabIndex = 6;
            this.btnSchNow_LocalBkpfrm.Text = "&Schedule Backup";
            this.btnSchNow_LocalBkpfrm.UseVisualStyleBackColor = false;
            this.btnSchNow_LocalBkpfrm.Click += new System.EventHandler(this.btnSchNow_Click);
            // 
            // pnl_BackupContent
            // 
            this.pnl_BackupContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_BackupContent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(239)))), ((int)(((byte)(246)))));
            this.pnl_BackupContent.Controls.Add(this.lblBkpSetSizeLabel_LocalBkpfrm);
            this.pnl_BackupContent.Controls.Add(this.lblBkpSetSize);
            this.pnl_BackupContent.Controls.Add(this.lbl_WaterMarkLocalBkpset);
            this.pnl_BackupContent.Controls.Add(this.btnChangeBkpSet_LocalBkpfrm);
            this.pnl_BackupContent.Controls.Add(this.cstmdtgdLclBkpSetContent);
            this.pnl_BackupContent.Controls.Add(this.lblBackupContent_LocalBkpfrm);
            this.pnl_BackupContent.Location = new System.Drawing.Point(25, 69);
            this.pnl_BackupContent.Name = "pnl_BackupContent";
            this.pnl_BackupContent.Size = new System.Drawing.Size(696, 104);
            this.pnl_BackupContent.TabIndex = 0;
            this.pnl_BackupContent.Click += new System.EventHandler(this.Panels_Click);
            // 
            // lblBkpSetSizeLabel_LocalBkpfrm
            // 
            this.lblBkpSetSizeLabel_LocalBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblBkpSetSizeLabel_LocalBkpfrm.AutoSize = true;
            this.lblBkpSetSizeLabel_LocalBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBkpSetSizeLabel_LocalBkpfrm.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(65)))), ((int)(((byte)(67)))));
            this.lblBkpSetSizeLabel_LocalBkpfrm.Location = new System.Drawing.Point(15, 78);
            this.lblBkpSetSizeLabel_LocalBkpfrm.Name = "lblBkpSetSizeLabel_LocalBkpfrm";
            this.lblBkpSetSizeLabel_LocalBkpfrm.Size = new System.Drawing.Size(268, 16);
            this.lblBkpSetSizeLabel_LocalBkpfrm.TabIndex = 1;
            this.lblBkpSetSizeLabel_LocalBkpfrm.Text = "Size of the files / folders selected for backup:";
            // 
            // lblBkpSetSize
            // 
            this.lblBkpSetSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblBkpSetSize.AutoSize = true;
            this.lblBkpSetSize.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBkpSetSize.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(65)))), ((int)(((byte)(67)))));
            this.lblBkpSetSize.Location = new System.Drawing.Point(289, 79);
            this.lblBkpSetSize.Name = "lblBkpSetSize";
            this.lblBkpSetSize.Size = new System.Drawing.Size(78, 15);
            this.lblBkpSetSize.TabIndex = 1;
            this.lblBkpSetSize.Text = "Calculating...";
            // 
            // lbl_WaterMarkLocalBkpset
            // 
            this.lbl_WaterMarkLocalBkpset.BackColor = System.Drawing.Color.White;
            this.lbl_WaterMarkLocalBkpset.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_WaterMarkLocalBkpset.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.lbl_WaterMarkLocalBkpset.Location = new System.Drawing.Point(18, 38);
            this.lbl_WaterMarkLocalBkpset.Name = "lbl_WaterMarkLocalBkpset";
            this.lbl_WaterMarkLocalBkpset.Size = new System.Drawing.Size(662, 22);
            this.lbl_WaterMarkLocalBkpset.TabIndex = 4;
            this.lbl_WaterMarkLocalBkpset.Text = "Add contents to backup set";
            this.lbl_WaterMarkLocalBkpset.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.lbl_WaterMarkLocalBkpset.Visible = false;
            this.lbl_WaterMarkLocalBkpset.VisibleChanged += new System.EventHandler(this.lbl_WaterMarkLocalBkpset_VisibleChanged);
            this.lbl_WaterMarkLocalBkpset.Click += new System.EventHandler(this.lbl_WaterMarkLocalBkpset_Click);
            // 
            // btnChangeBkpSet_LocalBkpfrm
            // 
            this.btnChangeBkpSet_LocalBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChangeBkpSet_LocalBkpfrm.AutoSize = true;
            this.btnChangeBkpSet_LocalBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnChangeBkpSet_LocalBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnChangeBkpSet_LocalBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnChangeBkpSet_LocalBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnChangeBkpSet_LocalBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChangeBkpSet_LocalBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnChangeBkpSet_LocalBkpfrm.ForeColor = System.Drawing.Color.White;
            this.btnChangeBkpSet_LocalBkpfrm.Location = new System.Drawing.Point(525, 68);
            this.btnChangeBkpSet_LocalBkpfrm.Name = "btnChangeBkpSet_LocalBkpfrm";
            this.btnChangeBkpSet_LocalBkpfrm.Size = new System.Drawing.Size(155, 26);
            this.btnChangeBkpSet_LocalBkpfrm.TabIndex = 3;
            this.btnChangeBkpSet_LocalBkpfrm.Text = "&Change Backup set";
            this.btnChangeBkpSet_LocalBkpfrm.UseVisualStyleBackColor = false;
            this.btnChangeBkpSet_LocalBkpfrm.Click += new System.EventHandler(this.btnChangeBkpSet_Click);
            // 
            // cstmdtgdLclBkpSetContent
            // 
            this.cstmdtgdLclBkpSetContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cstmdtgdLclBkpSetContent.BACKUPSET_NAME = "";
            this.cstmdtgdLclBkpSetContent.IsBkpSizeVisible = false;
            this.cstmdtgdLclBkpSetContent.IsBusy = false;
            this.cstmdtgdLclBkpSetContent.Items = extendedList1;
            this.cstmdtgdLclBkpSetContent.Location = new System.Drawing.Point(18, 31);
            this.cstmdtgdLclBkpSetContent.Name = "cstmdtgdLclBkpSetContent";
            this.cstmdtgdLclBkpSetContent.ShowGridHeaders = false;
            this.cstmdtgdLclBkpSetContent.Size = new System.Drawing.Size(662, 31);
            this.cstmdtgdLclBkpSetContent.TabIndex = 2;
            this.cstmdtgdLclBkpSetContent.UserName = "";
            this.cstmdtgdLclBkpSetContent.Click += new System.EventHandler(this.Panels_Click);
            // 
            // lblBackupContent_LocalBkpfrm
            // 
            this.lblBackupContent_LocalBkpfrm.AutoSize = true;
            this.lblBackupContent_LocalBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBackupContent_LocalBkpfrm.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(65)))), ((int)(((byte)(67)))));
            this.lblBackupContent_LocalBkpfrm.Location = new System.Drawing.Point(15, 7);
            this.lblBackupContent_LocalBkpfrm.Name = "lblBackupContent_LocalBkpfrm";
            this.lblBackupContent_LocalBkpfrm.Size = new System.Drawing.Size(234, 16);
            this.lblBackupContent_LocalBkpfrm.TabIndex = 1;
            this.lblBackupContent_LocalBkpfrm.Text = "Files / folders selected for local backup";
            // 
            // pnl_BackupLoc
            // 
            this.pnl_BackupLoc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_BackupLoc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(239)))), ((int)(((byte)(246)))));
            this.pnl_BackupLoc.Controls.Add(this.lblSpaceOnDev_LocalBkpfrm);
            this.pnl_BackupLoc.Controls.Add(this.cstbtnDriveBrowse);
            this.pnl_BackupLoc.Controls.Add(this.lblSpaceUsed);
            this.pnl_BackupLoc.Controls.Add(this.txtDrive);
            this.pnl_BackupLoc.Controls.Add(this.pic_RefreshSpace);
            this.pnl_BackupLoc.Controls.Add(this.lbl_StaticBkpPath_LocalBkpfrm);
            this.pnl_BackupLoc.Controls.Add(this.lbl_LocalBkpPath);
            this.pnl_BackupLoc.Controls.Add(this.lblBackupDrive_LocalBkpfrm);
            this.pnl_BackupLoc.Location = new System.Drawing.Point(25, 7);
            this.pnl_BackupLoc.Name = "pnl_BackupLoc";
            this.pnl_BackupLoc.Size = new System.Drawing.Size(696, 56);
            this.pnl_BackupLoc.TabIndex = 0;
            this.pnl_BackupLoc.Click += new System.EventHandler(this.Panels_Click);
            // 
            // lblSpaceOnDev_LocalBkpfrm
            // 
            this.lblSpaceOnDev_LocalBkpfrm.AutoSize = true;
            this.lblSpaceOnDev_LocalBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSpaceOnDev_LocalBkpfrm.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(65)))), ((int)(((byte)(67)))));
            this.lblSpaceOnDev_LocalBkpfrm.Location = new System.Drawing.Point(395, 33);
            this.lblSpaceOnDev_LocalBkpfrm.Name = "lblSpaceOnDev_LocalBkpfrm";
            this.lblSpaceOnDev_LocalBkpfrm.Size = new System.Drawing.Size(110, 16);
            this.lblSpaceOnDev_LocalBkpfrm.TabIndex = 4;
            this.lblSpaceOnDev_LocalBkpfrm.Text = "Total space used:";
            // 
            // cstbtnDriveBrowse
            // 
            this.cstbtnDriveBrowse.BackColor = System.Drawing.Color.Transparent;
            this.cstbtnDriveBrowse.FlatAppearance.BorderSize = 0;
            this.cstbtnDriveBrowse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.cstbtnDriveBrowse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.cstbtnDriveBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cstbtnDriveBrowse.ForeColor = System.Drawing.Color.White;
            this.cstbtnDriveBrowse.Location = new System.Drawing.Point(263, 26);
            this.cstbtnDriveBrowse.Name = "cstbtnDriveBrowse";
            this.cstbtnDriveBrowse.Size = new System.Drawing.Size(30, 23);
            this.cstbtnDriveBrowse.TabIndex = 25;
            this.cstbtnDriveBrowse.Text = "...";
            this.cstbtnDriveBrowse.UseVisualStyleBackColor = false;
            this.cstbtnDriveBrowse.Click += new System.EventHandler(this.cstbtnDriveBrowse_Click);
            // 
            // lblSpaceUsed
            // 
            this.lblSpaceUsed.AutoSize = true;
            this.lblSpaceUsed.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSpaceUsed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(65)))), ((int)(((byte)(67)))));
            this.lblSpaceUsed.Location = new System.Drawing.Point(511, 33);
            this.lblSpaceUsed.Name = "lblSpaceUsed";
            this.lblSpaceUsed.Size = new System.Drawing.Size(37, 16);
            this.lblSpaceUsed.TabIndex = 5;
            this.lblSpaceUsed.Text = "0 KB";
            // 
            // txtDrive
            // 
            this.txtDrive.BackColor = System.Drawing.SystemColors.Window;
            this.txtDrive.Location = new System.Drawing.Point(23, 27);
            this.txtDrive.Name = "txtDrive";
            this.txtDrive.ReadOnly = true;
            this.txtDrive.Size = new System.Drawing.Size(234, 21);
            this.txtDrive.TabIndex = 24;
            // 
            // pic_RefreshSpace
            // 
            this.pic_RefreshSpace.BackColor = System.Drawing.Color.Transparent;
            this.pic_RefreshSpace.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pic_RefreshSpace.Image = global::Backup.Properties.Resources.refresh;
            this.pic_RefreshSpace.Location = new System.Drawing.Point(553, 29);
            this.pic_RefreshSpace.Margin = new System.Windows.Forms.Padding(2, 0, 2, 3);
            this.pic_RefreshSpace.Name = "pic_RefreshSpace";
            this.pic_RefreshSpace.Size = new System.Drawing.Size(20, 20);
            this.pic_RefreshSpace.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_RefreshSpace.TabIndex = 23;
            this.pic_RefreshSpace.TabStop = false;
            this.pic_RefreshSpace.Click += new System.EventHandler(this.pic_RefreshSpace_Click);
            // 
            // lbl_StaticBkpPath_LocalBkpfrm
            // 
            this.lbl_StaticBkpPath_LocalBkpfrm.AutoSize = true;
            this.lbl_StaticBkpPath_LocalBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_StaticBkpPath_LocalBkpfrm.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(65)))), ((int)(((byte)(67)))));
            this.lbl_StaticBkpPath_LocalBkpfrm.Location = new System.Drawing.Point(395, 7);
            this.lbl_StaticBkpPath_LocalBkpfrm.Name = "lbl_StaticBkpPath_LocalBkpfrm";
            this.lbl_StaticBkpPath_LocalBkpfrm.Size = new System.Drawing.Size(87, 16);
            this.lbl_StaticBkpPath_LocalBkpfrm.TabIndex = 3;
            this.lbl_StaticBkpPath_LocalBkpfrm.Text = "Backup Path:";
            // 
            // lbl_LocalBkpPath
            // 
            this.lbl_LocalBkpPath.AutoSize = true;
            this.lbl_LocalBkpPath.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_LocalBkpPath.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lbl_LocalBkpPath.Location = new System.Drawing.Point(504, 7);
            this.lbl_LocalBkpPath.Name = "lbl_LocalBkpPath";
            this.lbl_LocalBkpPath.Size = new System.Drawing.Size(66, 16);
            this.lbl_LocalBkpPath.TabIndex = 2;
            this.lbl_LocalBkpPath.TabStop = true;
            this.lbl_LocalBkpPath.Text = "linkLabel1";
            this.lbl_LocalBkpPath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl_LocalBkpPath_LinkClicked);
            // 
            // lblBackupDrive_LocalBkpfrm
            // 
            this.lblBackupDrive_LocalBkpfrm.AutoSize = true;
            this.lblBackupDrive_LocalBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBackupDrive_LocalBkpfrm.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(65)))), ((int)(((byte)(67)))));
            this.lblBackupDrive_LocalBkpfrm.Location = new System.Drawing.Point(22, 7);
            this.lblBackupDrive_LocalBkpfrm.Name = "lblBackupDrive_LocalBkpfrm";
            this.lblBackupDrive_LocalBkpfrm.Size = new System.Drawing.Size(142, 16);
            this.lblBackupDrive_LocalBkpfrm.TabIndex = 0;
            this.lblBackupDrive_LocalBkpfrm.Text = "Local backup location: ";
            // 
            // LocalBackup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pictVisCueBkpSch);
            this.Controls.Add(this.pictVisCueBkpNow);
            this.Controls.Add(this.pictVisCueBkpSet);
            this.Controls.Add(this.pictVisCueBkpLoc);
            this.Controls.Add(this.pnl_BkpProgress);
            this.Controls.Add(this.pnl_BkpNowSch);
            this.Controls.Add(this.pnl_BackupContent);
            this.Controls.Add(this.pnl_BackupLoc);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "LocalBackup";
            this.Size = new System.Drawing.Size(745, 406);
            this.Load += new System.EventHandler(this.LocalBackup_Load);
            this.Click += new System.EventHandler(this.Panels_Click);
            this.Resize += new System.EventHandler(this.LocalBackup_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictVisCueBkpLoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictVisCueBkpSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictVisCueBkpNow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictVisCueBkpSch)).EndInit();
            this.pnl_BkpProgress.ResumeLayout(false);
            this.pnl_BkpProgress.PerformLayout();
            this.flowLocalBkpEstimatedTimeLeft.ResumeLayout(false);
            this.flowLocalBkpEstimatedTimeLeft.PerformLayout();
            this.flowLocalBkpTimeElapsed.ResumeLayout(false);
            this.flowLocalBkpTimeElapsed.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_StopLocalBkp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_PauseResume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_ShowBkPrgs)).EndInit();
            this.pnl_BkpNowSch.ResumeLayout(false);
            this.pnl_BkpNowSch.PerformLayout();
            this.pnl_BackupContent.ResumeLayout(false);
            this.pnl_BackupContent.PerformLayout();
            this.pnl_BackupLoc.ResumeLayout(false);
            this.pnl_BackupLoc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_RefreshSpace)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private UserControls.BufferedPanel pnl_BackupLoc;
        private UserControls.BufferedPanel pnl_BackupContent;
        private UserControls.BufferedPanel pnl_BkpNowSch;
        private System.Windows.Forms.Label lblBackupDrive_LocalBkpfrm;
        private System.Windows.Forms.Label lblBackupContent_LocalBkpfrm;
        private System.Windows.Forms.Label lblBkpSetSizeLabel_LocalBkpfrm;
        private System.Windows.Forms.Label lblBkpSetSize;
        private UserControls.CustomDataGrid cstmdtgdLclBkpSetContent;
        private UserControls.CustomButton btnSchNow_LocalBkpfrm;
        private UserControls.CustomButton btnBackupNow_LocalBkpfrm;
        private UserControls.CustomButton btnChangeBkpSet_LocalBkpfrm;
        private UserControls.BufferedPanel pnl_BkpProgress;
        private UserControls.ProgressBar prgsbar_LocalBackup;
        private System.Windows.Forms.PictureBox pic_ShowBkPrgs;
        private System.Windows.Forms.Label lblLocalBkpPerc;
        private System.Windows.Forms.Label lblTimeLeft;
        private System.Windows.Forms.Label lblTimeElapsed;
        private System.Windows.Forms.Label lblFilePathName;
        private System.Windows.Forms.Label lblBkpProgress;
        private System.Windows.Forms.Timer timer_BackupProgress;
        private System.Windows.Forms.Timer timer_BkpElapsed;
        private System.Windows.Forms.PictureBox pic_PauseResume;
        private System.Windows.Forms.LinkLabel lbl_LocalBkpPath;
        private System.Windows.Forms.PictureBox pic_StopLocalBkp;
        private System.Windows.Forms.Label lbl_StaticBkpPath_LocalBkpfrm;
        private System.Windows.Forms.Label lbl_WaterMarkLocalBkpset;
        private System.Windows.Forms.PictureBox pictVisCueBkpLoc;
        private System.Windows.Forms.PictureBox pictVisCueBkpSet;
        private System.Windows.Forms.PictureBox pictVisCueBkpNow;
        private System.Windows.Forms.PictureBox pictVisCueBkpSch;
        private System.Windows.Forms.Timer timer_Demo;
        private UserControls.CustomButton btnRestore_LocalBkpfrm;
        private UserControls.CustomButton cstbtnDriveBrowse;
        private System.Windows.Forms.TextBox txtDrive;
        private System.Windows.Forms.Label lblTimeElapsedVal;
        private System.Windows.Forms.Label lblTimeLeftVal;
        private System.Windows.Forms.FlowLayoutPanel flowLocalBkpEstimatedTimeLeft;
        private System.Windows.Forms.FlowLayoutPanel flowLocalBkpTimeElapsed;
        private System.Windows.Forms.Label lblSpaceOnDev_LocalBkpfrm;
        private System.Windows.Forms.Label lblSpaceUsed;
        private System.Windows.Forms.PictureBox pic_RefreshSpace;
    }
}
