namespace Backup.Controls
{
    partial class BackupCntrl
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tablelayout_Backupcntrl = new System.Windows.Forms.TableLayoutPanel();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lblControlHeader = new System.Windows.Forms.Label();
            this.picMinusStrip = new System.Windows.Forms.PictureBox();
            this.lblSpaceUsed_BkpCtrl = new System.Windows.Forms.Label();
            this.flyPnlBkpLocn = new System.Windows.Forms.FlowLayoutPanel();
            this.lblBackupLocation_BkpCtrl = new System.Windows.Forms.Label();
            this.txtBackupLocation = new System.Windows.Forms.TextBox();
            this.cstbtnDriveBrowse = new UserControls.CustomButton();
            this.pnl_BackupContent = new UserControls.BufferedPanel();
            this.lbl_WaterMarkBkpset_BkpCtrl = new System.Windows.Forms.Label();
            this.cstmdtgdBkpSetContent = new UserControls.CustomDataGrid();
            this.pnl_BkpProgress_BkpCtrl = new UserControls.BufferedPanel();
            this.pnlRoundProgress = new System.Windows.Forms.Panel();
            this.circularProgressBar1 = new CircularProgressBar.CircularProgressBar();
            this.lblBackupProgress = new System.Windows.Forms.Label();
            this.lblFilePathName = new System.Windows.Forms.Label();
            this.prgsbar_LocalBackup = new UserControls.ProgressBar();
            this.lblBkpProgressPerc_BkpCtrl = new System.Windows.Forms.Label();
            this.lblTimeElapsed = new System.Windows.Forms.Label();
            this.lblTimeElapsedVal = new System.Windows.Forms.Label();
            this.lblTimeLeft = new System.Windows.Forms.Label();
            this.lblTimeLeftVal = new System.Windows.Forms.Label();
            this.lblBackupeUpFiles = new System.Windows.Forms.Label();
            this.lblRemainingFiles = new System.Windows.Forms.Label();
            this.lblSystemBackupProgress = new System.Windows.Forms.Label();
            this.lblScanning = new System.Windows.Forms.Label();
            this.toolTipScanning = new System.Windows.Forms.PictureBox();
            this.pic_PauseResume = new System.Windows.Forms.PictureBox();
            this.pic_StopBackup = new System.Windows.Forms.PictureBox();
            this.pnl_BackupDetails = new UserControls.BufferedPanel();
            this.lblBkpSetStats_BkpCtrl = new System.Windows.Forms.Label();
            this.cstbtnChangeBkpSet_BkpCtrl = new UserControls.CustomButton();
            this.pic_ShowBkPrgs = new System.Windows.Forms.PictureBox();
            this.fpnl_BackupButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.fpnl_MultiBkpSet = new System.Windows.Forms.FlowLayoutPanel();
            this.pnl_MultelmeRaset = new UserControls.BufferedPanel();
            this.cmbbox_BackupsetName = new System.Windows.Forms.ComboBox();
            this.pic_BkpsetAdd = new System.Windows.Forms.PictureBox();
            this.pic_BkpsetRemove = new System.Windows.Forms.PictureBox();
            this.pic_MultipleBkpset = new System.Windows.Forms.PictureBox();
            this.cstbtnMultiBkpset = new UserControls.CustomButton();
            this.pnl_backbuttons = new System.Windows.Forms.Panel();
            this.pnlBackupButtons = new System.Windows.Forms.Panel();
            this.pictBoxBackupNow = new System.Windows.Forms.PictureBox();
            this.pictBoxSchedule = new System.Windows.Forms.PictureBox();
            this.cstbtnBackupNow = new UserControls.CustomButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer_BackupProgress = new System.Windows.Forms.Timer(this.components);
            this.timer_Demo = new System.Windows.Forms.Timer(this.components);
            this.tablelayout_Backupcntrl.SuspendLayout();
            this.pnlTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMinusStrip)).BeginInit();
            this.flyPnlBkpLocn.SuspendLayout();
            this.pnl_BackupContent.SuspendLayout();
            this.pnl_BkpProgress_BkpCtrl.SuspendLayout();
            this.pnlRoundProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolTipScanning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_PauseResume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_StopBackup)).BeginInit();
            this.pnl_BackupDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_ShowBkPrgs)).BeginInit();
            this.fpnl_BackupButtons.SuspendLayout();
            this.fpnl_MultiBkpSet.SuspendLayout();
            this.pnl_MultelmeRaset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_BkpsetAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_BkpsetRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_MultipleBkpset)).BeginInit();
            this.pnl_backbuttons.SuspendLayout();
            this.pnlBackupButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxBackupNow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxSchedule)).BeginInit();
            this.SuspendLayout();
            // 
            // tablelayout_Backupcntrl
            // 
            this.tablelayout_Backupcntrl.BackColor = System.Drawing.Color.Transparent;
            this.tablelayout_Backupcntrl.ColumnCount = 1;
            this.tablelayout_Backupcntrl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tablelayout_Backupcntrl.Controls.Add(this.pnlTitle, 0, 0);
            this.tablelayout_Backupcntrl.Controls.Add(this.flyPnlBkpLocn, 0, 1);
            this.tablelayout_Backupcntrl.Controls.Add(this.pnl_BackupContent, 0, 2);
            this.tablelayout_Backupcntrl.Controls.Add(this.pnl_BkpProgress_BkpCtrl, 0, 3);
            this.tablelayout_Backupcntrl.Controls.Add(this.pnl_BackupDetails, 0, 4);
            this.tablelayout_Backupcntrl.Controls.Add(this.fpnl_BackupButtons, 0, 5);
            this.tablelayout_Backupcntrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablelayout_Backupcntrl.Location = new System.Drawing.Point(0, 10);
            this.tablelayout_Backupcntrl.Margin = new System.Windows.Forms.Padding(0);
            this.tablelayout_Backupcntrl.Name = "tablelayout_Backupcntrl";
            this.tablelayout_Backupcntrl.RowCount = 6;
            this.tablelayout_Backupcntrl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tablelayout_Backupcntrl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tablelayout_Backupcntrl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tablelayout_Backupcntrl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tablelayout_Backupcntrl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tablelayout_Backupcntrl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tablelayout_Backupcntrl.Size = new System.Drawing.Size(380, 430);
            this.tablelayout_Backupcntrl.TabIndex = 0;
            this.tablelayout_Backupcntrl.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tablelayout_Backupcntrl_CellPaint);
            // 
            // pnlTitle
            // 
            this.pnlTitle.Controls.Add(this.lblControlHeader);
            this.pnlTitle.Controls.Add(this.picMinusStrip);
            this.pnlTitle.Controls.Add(this.lblSpaceUsed_BkpCtrl);
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTitle.Margin = new System.Windows.Forms.Padding(0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(380, 34);
            this.pnlTitle.TabIndex = 0;
            this.pnlTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlTitle_Paint);
            this.pnlTitle.Resize += new System.EventHandler(this.pnlTitle_Resize);
            // 
            // lblControlHeader
            // 
            this.lblControlHeader.AutoSize = true;
            this.lblControlHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblControlHeader.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblControlHeader.ForeColor = System.Drawing.Color.White;
            this.lblControlHeader.Location = new System.Drawing.Point(12, 9);
            this.lblControlHeader.Name = "lblControlHeader";
            this.lblControlHeader.TabIndex = 0;
            this.lblControlHeader.Text = "Online Backup";
            // 
            // picMinusStrip
            // 
            this.picMinusStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picMinusStrip.BackColor = System.Drawing.Color.Transparent;
            this.picMinusStrip.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picMinusStrip.Image = global::Backup.Properties.Resources.ide_main_ico_collapsearrow;
            this.picMinusStrip.Location = new System.Drawing.Point(350, 9);
            this.picMinusStrip.Name = "picMinusStrip";
            this.picMinusStrip.Size = new System.Drawing.Size(16, 16);
            this.picMinusStrip.TabIndex = 1;
            this.picMinusStrip.TabStop = false;
            this.picMinusStrip.Visible = false;
            this.picMinusStrip.Click += new System.EventHandler(this.picMinusStrip_Click);
            // 
            // lblSpaceUsed_BkpCtrl
            // 
            this.lblSpaceUsed_BkpCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSpaceUsed_BkpCtrl.BackColor = System.Drawing.Color.Transparent;
            this.lblSpaceUsed_BkpCtrl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSpaceUsed_BkpCtrl.ForeColor = System.Drawing.Color.White;
            this.lblSpaceUsed_BkpCtrl.Location = new System.Drawing.Point(180, 10);
            this.lblSpaceUsed_BkpCtrl.Name = "lblSpaceUsed_BkpCtrl";
            this.lblSpaceUsed_BkpCtrl.Size = new System.Drawing.Size(165, 16);
            this.lblSpaceUsed_BkpCtrl.TabIndex = 2;
            this.lblSpaceUsed_BkpCtrl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblSpaceUsed_BkpCtrl.Click += new System.EventHandler(this.lblSpaceUsed_BkpCtrl_Click);
            // 
            // flyPnlBkpLocn
            // 
            this.flyPnlBkpLocn.AutoSize = true;
            this.flyPnlBkpLocn.Controls.Add(this.lblBackupLocation_BkpCtrl);
            this.flyPnlBkpLocn.Controls.Add(this.txtBackupLocation);
            this.flyPnlBkpLocn.Controls.Add(this.cstbtnDriveBrowse);
            this.flyPnlBkpLocn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flyPnlBkpLocn.Name = "flyPnlBkpLocn";
            this.flyPnlBkpLocn.Padding = new System.Windows.Forms.Padding(8, 4, 8, 0);
            this.flyPnlBkpLocn.TabIndex = 1;
            this.flyPnlBkpLocn.WrapContents = false;
            // 
            // lblBackupLocation_BkpCtrl
            // 
            this.lblBackupLocation_BkpCtrl.AutoSize = true;
            this.lblBackupLocation_BkpCtrl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblBackupLocation_BkpCtrl.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblBackupLocation_BkpCtrl.Name = "lblBackupLocation_BkpCtrl";
            this.lblBackupLocation_BkpCtrl.TabIndex = 0;
            this.lblBackupLocation_BkpCtrl.Text = "Backup location:";
            // 
            // txtBackupLocation
            // 
            this.txtBackupLocation.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtBackupLocation.Name = "txtBackupLocation";
            this.txtBackupLocation.ReadOnly = true;
            this.txtBackupLocation.Size = new System.Drawing.Size(200, 22);
            this.txtBackupLocation.TabIndex = 1;
            this.txtBackupLocation.TextChanged += new System.EventHandler(this.txtBackupLocation_TextChanged);
            // 
            // cstbtnDriveBrowse
            // 
            this.cstbtnDriveBrowse.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cstbtnDriveBrowse.Name = "cstbtnDriveBrowse";
            this.cstbtnDriveBrowse.Size = new System.Drawing.Size(30, 23);
            this.cstbtnDriveBrowse.TabIndex = 2;
            this.cstbtnDriveBrowse.Text = "...";
            this.cstbtnDriveBrowse.Click += new System.EventHandler(this.cstbtnDriveBrowse_Click);
            // 
            // pnl_BackupContent
            // 
            this.pnl_BackupContent.Controls.Add(this.lbl_WaterMarkBkpset_BkpCtrl);
            this.pnl_BackupContent.Controls.Add(this.cstmdtgdBkpSetContent);
            this.pnl_BackupContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_BackupContent.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
            this.pnl_BackupContent.Name = "pnl_BackupContent";
            this.pnl_BackupContent.TabIndex = 2;
            // 
            // lbl_WaterMarkBkpset_BkpCtrl
            // 
            this.lbl_WaterMarkBkpset_BkpCtrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lbl_WaterMarkBkpset_BkpCtrl.BackColor = System.Drawing.Color.White;
            this.lbl_WaterMarkBkpset_BkpCtrl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lbl_WaterMarkBkpset_BkpCtrl.ForeColor = System.Drawing.Color.Gray;
            this.lbl_WaterMarkBkpset_BkpCtrl.Location = new System.Drawing.Point(40, 100);
            this.lbl_WaterMarkBkpset_BkpCtrl.Name = "lbl_WaterMarkBkpset_BkpCtrl";
            this.lbl_WaterMarkBkpset_BkpCtrl.Size = new System.Drawing.Size(280, 40);
            this.lbl_WaterMarkBkpset_BkpCtrl.TabIndex = 1;
            this.lbl_WaterMarkBkpset_BkpCtrl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_WaterMarkBkpset_BkpCtrl.Visible = false;
            // 
            // cstmdtgdBkpSetContent
            // 
            this.cstmdtgdBkpSetContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cstmdtgdBkpSetContent.Items = new UserControls.ExtendedList<string>();
            this.cstmdtgdBkpSetContent.Name = "cstmdtgdBkpSetContent";
            this.cstmdtgdBkpSetContent.TabIndex = 0;
            // 
            // pnl_BkpProgress_BkpCtrl
            // 
            this.pnl_BkpProgress_BkpCtrl.Controls.Add(this.pnlRoundProgress);
            this.pnl_BkpProgress_BkpCtrl.Controls.Add(this.lblFilePathName);
            this.pnl_BkpProgress_BkpCtrl.Controls.Add(this.prgsbar_LocalBackup);
            this.pnl_BkpProgress_BkpCtrl.Controls.Add(this.lblBkpProgressPerc_BkpCtrl);
            this.pnl_BkpProgress_BkpCtrl.Controls.Add(this.lblTimeElapsed);
            this.pnl_BkpProgress_BkpCtrl.Controls.Add(this.lblTimeElapsedVal);
            this.pnl_BkpProgress_BkpCtrl.Controls.Add(this.lblTimeLeft);
            this.pnl_BkpProgress_BkpCtrl.Controls.Add(this.lblTimeLeftVal);
            this.pnl_BkpProgress_BkpCtrl.Controls.Add(this.lblBackupeUpFiles);
            this.pnl_BkpProgress_BkpCtrl.Controls.Add(this.lblRemainingFiles);
            this.pnl_BkpProgress_BkpCtrl.Controls.Add(this.lblSystemBackupProgress);
            this.pnl_BkpProgress_BkpCtrl.Controls.Add(this.lblScanning);
            this.pnl_BkpProgress_BkpCtrl.Controls.Add(this.toolTipScanning);
            this.pnl_BkpProgress_BkpCtrl.Controls.Add(this.pic_PauseResume);
            this.pnl_BkpProgress_BkpCtrl.Controls.Add(this.pic_StopBackup);
            this.pnl_BkpProgress_BkpCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_BkpProgress_BkpCtrl.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
            this.pnl_BkpProgress_BkpCtrl.Name = "pnl_BkpProgress_BkpCtrl";
            this.pnl_BkpProgress_BkpCtrl.Size = new System.Drawing.Size(364, 200);
            this.pnl_BkpProgress_BkpCtrl.TabIndex = 3;
            this.pnl_BkpProgress_BkpCtrl.Visible = false;
            this.pnl_BkpProgress_BkpCtrl.VisibleChanged += new System.EventHandler(this.pnl_BkpProgress_BkpCtrl_VisibleChanged);
            // 
            // pnlRoundProgress
            // 
            this.pnlRoundProgress.Controls.Add(this.circularProgressBar1);
            this.pnlRoundProgress.Controls.Add(this.lblBackupProgress);
            this.pnlRoundProgress.Location = new System.Drawing.Point(130, 0);
            this.pnlRoundProgress.Name = "pnlRoundProgress";
            this.pnlRoundProgress.Size = new System.Drawing.Size(110, 110);
            this.pnlRoundProgress.TabIndex = 0;
            this.pnlRoundProgress.VisibleChanged += new System.EventHandler(this.pnlRoundProgress_VisibleChanged);
            // 
            // circularProgressBar1
            // 
            this.circularProgressBar1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.circularProgressBar1.Location = new System.Drawing.Point(10, 0);
            this.circularProgressBar1.Name = "circularProgressBar1";
            this.circularProgressBar1.Size = new System.Drawing.Size(90, 90);
            this.circularProgressBar1.TabIndex = 0;
            this.circularProgressBar1.Text = "0%";
            // 
            // lblBackupProgress
            // 
            this.lblBackupProgress.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblBackupProgress.Location = new System.Drawing.Point(0, 92);
            this.lblBackupProgress.Name = "lblBackupProgress";
            this.lblBackupProgress.Size = new System.Drawing.Size(110, 16);
            this.lblBackupProgress.TabIndex = 1;
            this.lblBackupProgress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFilePathName
            // 
            this.lblFilePathName.AutoEllipsis = true;
            this.lblFilePathName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblFilePathName.Location = new System.Drawing.Point(0, 115);
            this.lblFilePathName.Name = "lblFilePathName";
            this.lblFilePathName.Size = new System.Drawing.Size(320, 16);
            this.lblFilePathName.TabIndex = 1;
            // 
            // prgsbar_LocalBackup
            // 
            this.prgsbar_LocalBackup.Location = new System.Drawing.Point(0, 135);
            this.prgsbar_LocalBackup.Name = "prgsbar_LocalBackup";
            this.prgsbar_LocalBackup.Size = new System.Drawing.Size(300, 14);
            this.prgsbar_LocalBackup.TabIndex = 2;
            // 
            // lblBkpProgressPerc_BkpCtrl
            // 
            this.lblBkpProgressPerc_BkpCtrl.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblBkpProgressPerc_BkpCtrl.Location = new System.Drawing.Point(305, 134);
            this.lblBkpProgressPerc_BkpCtrl.Name = "lblBkpProgressPerc_BkpCtrl";
            this.lblBkpProgressPerc_BkpCtrl.Size = new System.Drawing.Size(40, 16);
            this.lblBkpProgressPerc_BkpCtrl.TabIndex = 3;
            // 
            // lblTimeElapsed
            // 
            this.lblTimeElapsed.AutoSize = true;
            this.lblTimeElapsed.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTimeElapsed.Location = new System.Drawing.Point(0, 155);
            this.lblTimeElapsed.Name = "lblTimeElapsed";
            this.lblTimeElapsed.TabIndex = 4;
            this.lblTimeElapsed.Text = "Time elapsed:";
            // 
            // lblTimeElapsedVal
            // 
            this.lblTimeElapsedVal.AutoSize = true;
            this.lblTimeElapsedVal.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTimeElapsedVal.Location = new System.Drawing.Point(90, 155);
            this.lblTimeElapsedVal.Name = "lblTimeElapsedVal";
            this.lblTimeElapsedVal.TabIndex = 5;
            // 
            // lblTimeLeft
            // 
            this.lblTimeLeft.AutoSize = true;
            this.lblTimeLeft.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTimeLeft.Location = new System.Drawing.Point(180, 155);
            this.lblTimeLeft.Name = "lblTimeLeft";
            this.lblTimeLeft.TabIndex = 6;
            this.lblTimeLeft.Text = "Time left:";
            // 
            // lblTimeLeftVal
            // 
            this.lblTimeLeftVal.AutoSize = true;
            this.lblTimeLeftVal.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTimeLeftVal.Location = new System.Drawing.Point(245, 155);
            this.lblTimeLeftVal.Name = "lblTimeLeftVal";
            this.lblTimeLeftVal.TabIndex = 7;
            // 
            // lblBackupeUpFiles
            // 
            this.lblBackupeUpFiles.AutoSize = true;
            this.lblBackupeUpFiles.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblBackupeUpFiles.Location = new System.Drawing.Point(0, 175);
            this.lblBackupeUpFiles.Name = "lblBackupeUpFiles";
            this.lblBackupeUpFiles.TabIndex = 8;
            // 
            // lblRemainingFiles
            // 
            this.lblRemainingFiles.AutoSize = true;
            this.lblRemainingFiles.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblRemainingFiles.Location = new System.Drawing.Point(180, 175);
            this.lblRemainingFiles.Name = "lblRemainingFiles";
            this.lblRemainingFiles.TabIndex = 9;
            // 
            // lblSystemBackupProgress
            // 
            this.lblSystemBackupProgress.AutoSize = true;
            this.lblSystemBackupProgress.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSystemBackupProgress.Location = new System.Drawing.Point(250, 5);
            this.lblSystemBackupProgress.Name = "lblSystemBackupProgress";
            this.lblSystemBackupProgress.TabIndex = 10;
            this.lblSystemBackupProgress.Click += new System.EventHandler(this.BackupProgressClick);
            // 
            // lblScanning
            // 
            this.lblScanning.AutoSize = true;
            this.lblScanning.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblScanning.Location = new System.Drawing.Point(0, 5);
            this.lblScanning.Name = "lblScanning";
            this.lblScanning.TabIndex = 11;
            this.lblScanning.Text = "Scanning...";
            this.lblScanning.Visible = false;
            // 
            // toolTipScanning
            // 
            this.toolTipScanning.Cursor = System.Windows.Forms.Cursors.Hand;
            this.toolTipScanning.Image = global::Backup.Properties.Resources.ide_ico_helpsm_nor;
            this.toolTipScanning.Location = new System.Drawing.Point(80, 5);
            this.toolTipScanning.Name = "toolTipScanning";
            this.toolTipScanning.Size = new System.Drawing.Size(16, 16);
            this.toolTipScanning.TabIndex = 12;
            this.toolTipScanning.TabStop = false;
            this.toolTipScanning.Visible = false;
            this.toolTipScanning.Click += new System.EventHandler(this.pictToolTip_Click);
            this.toolTipScanning.MouseHover += new System.EventHandler(this.pictToolTip_MouseHover);
            this.toolTipScanning.MouseLeave += new System.EventHandler(this.pictToolTip_MouseLeave);
            // 
            // pic_PauseResume
            // 
            this.pic_PauseResume.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pic_PauseResume.Image = global::Backup.Properties.Resources.ide_ico_pause_nor;
            this.pic_PauseResume.Location = new System.Drawing.Point(300, 40);
            this.pic_PauseResume.Name = "pic_PauseResume";
            this.pic_PauseResume.Size = new System.Drawing.Size(24, 24);
            this.pic_PauseResume.TabIndex = 13;
            this.pic_PauseResume.TabStop = false;
            this.pic_PauseResume.Click += new System.EventHandler(this.pic_PauseResume_Click);
            // 
            // pic_StopBackup
            // 
            this.pic_StopBackup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pic_StopBackup.Image = global::Backup.Properties.Resources.ide_ico_stop_nor;
            this.pic_StopBackup.Location = new System.Drawing.Point(330, 40);
            this.pic_StopBackup.Name = "pic_StopBackup";
            this.pic_StopBackup.Size = new System.Drawing.Size(24, 24);
            this.pic_StopBackup.TabIndex = 14;
            this.pic_StopBackup.TabStop = false;
            this.pic_StopBackup.Click += new System.EventHandler(this.pic_StopBackup_Click);
            // 
            // pnl_BackupDetails
            // 
            this.pnl_BackupDetails.Controls.Add(this.lblBkpSetStats_BkpCtrl);
            this.pnl_BackupDetails.Controls.Add(this.cstbtnChangeBkpSet_BkpCtrl);
            this.pnl_BackupDetails.Controls.Add(this.pic_ShowBkPrgs);
            this.pnl_BackupDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_BackupDetails.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.pnl_BackupDetails.Name = "pnl_BackupDetails";
            this.pnl_BackupDetails.Size = new System.Drawing.Size(364, 40);
            this.pnl_BackupDetails.TabIndex = 4;
            this.pnl_BackupDetails.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_BackupDetails_Paint);
            // 
            // lblBkpSetStats_BkpCtrl
            // 
            this.lblBkpSetStats_BkpCtrl.AutoEllipsis = true;
            this.lblBkpSetStats_BkpCtrl.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblBkpSetStats_BkpCtrl.Location = new System.Drawing.Point(0, 12);
            this.lblBkpSetStats_BkpCtrl.Name = "lblBkpSetStats_BkpCtrl";
            this.lblBkpSetStats_BkpCtrl.Size = new System.Drawing.Size(220, 16);
            this.lblBkpSetStats_BkpCtrl.TabIndex = 0;
            // 
            // cstbtnChangeBkpSet_BkpCtrl
            // 
            this.cstbtnChangeBkpSet_BkpCtrl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cstbtnChangeBkpSet_BkpCtrl.Location = new System.Drawing.Point(225, 5);
            this.cstbtnChangeBkpSet_BkpCtrl.Name = "cstbtnChangeBkpSet_BkpCtrl";
            this.cstbtnChangeBkpSet_BkpCtrl.Size = new System.Drawing.Size(105, 28);
            this.cstbtnChangeBkpSet_BkpCtrl.TabIndex = 1;
            this.cstbtnChangeBkpSet_BkpCtrl.Text = "Change";
            this.cstbtnChangeBkpSet_BkpCtrl.Click += new System.EventHandler(this.cstbtnChangeBkpSet_BkpCtrl_Click);
            this.cstbtnChangeBkpSet_BkpCtrl.MouseHover += new System.EventHandler(this.cstbtnChangeBkpSet_BkpCtrl_MouseHover);
            this.cstbtnChangeBkpSet_BkpCtrl.MouseLeave += new System.EventHandler(this.cstbtnChangeBkpSet_BkpCtrl_MouseLeave);
            // 
            // pic_ShowBkPrgs
            // 
            this.pic_ShowBkPrgs.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pic_ShowBkPrgs.Image = global::Backup.Properties.Resources.ide_main_ico_collapsearrow;
            this.pic_ShowBkPrgs.Location = new System.Drawing.Point(340, 12);
            this.pic_ShowBkPrgs.Name = "pic_ShowBkPrgs";
            this.pic_ShowBkPrgs.Size = new System.Drawing.Size(16, 16);
            this.pic_ShowBkPrgs.TabIndex = 2;
            this.pic_ShowBkPrgs.TabStop = false;
            this.pic_ShowBkPrgs.Click += new System.EventHandler(this.pic_ShowBkPrgs_Click);
            // 
            // fpnl_BackupButtons
            // 
            this.fpnl_BackupButtons.AutoSize = true;
            this.fpnl_BackupButtons.Controls.Add(this.pnl_backbuttons);
            this.fpnl_BackupButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fpnl_BackupButtons.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.fpnl_BackupButtons.Name = "fpnl_BackupButtons";
            this.fpnl_BackupButtons.TabIndex = 5;
            this.fpnl_BackupButtons.WrapContents = false;
            // 
            // fpnl_MultiBkpSet
            // 
            this.fpnl_MultiBkpSet.AutoSize = true;
            this.fpnl_MultiBkpSet.Controls.Add(this.pnl_MultelmeRaset);
            this.fpnl_MultiBkpSet.Controls.Add(this.cstbtnMultiBkpset);
            this.fpnl_MultiBkpSet.Name = "fpnl_MultiBkpSet";
            this.fpnl_MultiBkpSet.TabIndex = 0;
            this.fpnl_MultiBkpSet.Visible = false;
            this.fpnl_MultiBkpSet.WrapContents = false;
            // 
            // pnl_MultelmeRaset
            // 
            this.pnl_MultelmeRaset.Controls.Add(this.cmbbox_BackupsetName);
            this.pnl_MultelmeRaset.Controls.Add(this.pic_BkpsetAdd);
            this.pnl_MultelmeRaset.Controls.Add(this.pic_BkpsetRemove);
            this.pnl_MultelmeRaset.Controls.Add(this.pic_MultipleBkpset);
            this.pnl_MultelmeRaset.Name = "pnl_MultelmeRaset";
            this.pnl_MultelmeRaset.Size = new System.Drawing.Size(280, 28);
            this.pnl_MultelmeRaset.TabIndex = 0;
            // 
            // cmbbox_BackupsetName
            // 
            this.cmbbox_BackupsetName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cmbbox_BackupsetName.Location = new System.Drawing.Point(0, 2);
            this.cmbbox_BackupsetName.MaxLength = 100;
            this.cmbbox_BackupsetName.Name = "cmbbox_BackupsetName";
            this.cmbbox_BackupsetName.Size = new System.Drawing.Size(200, 23);
            this.cmbbox_BackupsetName.TabIndex = 0;
            this.cmbbox_BackupsetName.SelectedIndexChanged += new System.EventHandler(this.cmbbox_BackupsetName_SelectedIndexChanged);
            this.cmbbox_BackupsetName.TextUpdate += new System.EventHandler(this.cmbbox_BackupsetName_TextUpdate);
            this.cmbbox_BackupsetName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbbox_BackupsetName_KeyDown);
            this.cmbbox_BackupsetName.Leave += new System.EventHandler(this.cmbbox_BackupsetName_Leave);
            this.cmbbox_BackupsetName.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmbbox_BackupsetName_MouseClick);
            this.cmbbox_BackupsetName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmbbox_BackupsetName_MouseDown);
            // 
            // pic_BkpsetAdd
            // 
            this.pic_BkpsetAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pic_BkpsetAdd.Image = global::Backup.Properties.Resources.ib_ico_bsetadd_nor;
            this.pic_BkpsetAdd.Location = new System.Drawing.Point(205, 4);
            this.pic_BkpsetAdd.Name = "pic_BkpsetAdd";
            this.pic_BkpsetAdd.Size = new System.Drawing.Size(20, 20);
            this.pic_BkpsetAdd.TabIndex = 1;
            this.pic_BkpsetAdd.TabStop = false;
            this.pic_BkpsetAdd.Click += new System.EventHandler(this.pic_BkpsetAdd_Click);
            // 
            // pic_BkpsetRemove
            // 
            this.pic_BkpsetRemove.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pic_BkpsetRemove.Image = global::Backup.Properties.Resources.ib_ico_bsetdelete_nor;
            this.pic_BkpsetRemove.Location = new System.Drawing.Point(230, 4);
            this.pic_BkpsetRemove.Name = "pic_BkpsetRemove";
            this.pic_BkpsetRemove.Size = new System.Drawing.Size(20, 20);
            this.pic_BkpsetRemove.TabIndex = 2;
            this.pic_BkpsetRemove.TabStop = false;
            this.pic_BkpsetRemove.Click += new System.EventHandler(this.pic_BkpsetRemove_Click);
            // 
            // pic_MultipleBkpset
            // 
            this.pic_MultipleBkpset.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pic_MultipleBkpset.Image = global::Backup.Properties.Resources.ib_btn_backupset_nor;
            this.pic_MultipleBkpset.Location = new System.Drawing.Point(255, 4);
            this.pic_MultipleBkpset.Name = "pic_MultipleBkpset";
            this.pic_MultipleBkpset.Size = new System.Drawing.Size(20, 20);
            this.pic_MultipleBkpset.TabIndex = 3;
            this.pic_MultipleBkpset.TabStop = false;
            this.pic_MultipleBkpset.Click += new System.EventHandler(this.pic_MultipleBkpset_Click);
            // 
            // cstbtnMultiBkpset
            // 
            this.cstbtnMultiBkpset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cstbtnMultiBkpset.Name = "cstbtnMultiBkpset";
            this.cstbtnMultiBkpset.Size = new System.Drawing.Size(80, 28);
            this.cstbtnMultiBkpset.TabIndex = 1;
            this.cstbtnMultiBkpset.Text = "Backup sets";
            this.cstbtnMultiBkpset.Click += new System.EventHandler(this.cstbtnMultiBkpset_Click);
            // 
            // pnl_backbuttons
            // 
            this.pnl_backbuttons.Controls.Add(this.pnlBackupButtons);
            this.pnl_backbuttons.Name = "pnl_backbuttons";
            this.pnl_backbuttons.Size = new System.Drawing.Size(364, 60);
            this.pnl_backbuttons.TabIndex = 1;
            // 
            // pnlBackupButtons
            // 
            this.pnlBackupButtons.Controls.Add(this.pictBoxBackupNow);
            this.pnlBackupButtons.Controls.Add(this.pictBoxSchedule);
            this.pnlBackupButtons.Controls.Add(this.cstbtnBackupNow);
            this.pnlBackupButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBackupButtons.Name = "pnlBackupButtons";
            this.pnlBackupButtons.TabIndex = 0;
            // 
            // pictBoxBackupNow
            // 
            this.pictBoxBackupNow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictBoxBackupNow.Image = global::Backup.Properties.Resources.backup;
            this.pictBoxBackupNow.Location = new System.Drawing.Point(60, 5);
            this.pictBoxBackupNow.Name = "pictBoxBackupNow";
            this.pictBoxBackupNow.Size = new System.Drawing.Size(120, 45);
            this.pictBoxBackupNow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictBoxBackupNow.TabIndex = 0;
            this.pictBoxBackupNow.TabStop = false;
            this.pictBoxBackupNow.Click += new System.EventHandler(this.cstbtnBackupNow_Click);
            this.pictBoxBackupNow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictBoxBackupNow_MouseDown);
            this.pictBoxBackupNow.MouseHover += new System.EventHandler(this.pictBoxBackupNow_MouseHover);
            this.pictBoxBackupNow.MouseLeave += new System.EventHandler(this.pictBoxBackupNow_MouseLeave);
            // 
            // pictBoxSchedule
            // 
            this.pictBoxSchedule.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictBoxSchedule.Image = global::Backup.Properties.Resources.schedule;
            this.pictBoxSchedule.Location = new System.Drawing.Point(190, 5);
            this.pictBoxSchedule.Name = "pictBoxSchedule";
            this.pictBoxSchedule.Size = new System.Drawing.Size(120, 45);
            this.pictBoxSchedule.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictBoxSchedule.TabIndex = 1;
            this.pictBoxSchedule.TabStop = false;
            this.pictBoxSchedule.Click += new System.EventHandler(this.pictBoxSchedule_Click);
            this.pictBoxSchedule.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictBoxSchedule_MouseDown);
            this.pictBoxSchedule.MouseHover += new System.EventHandler(this.pictBoxSchedule_MouseHover);
            this.pictBoxSchedule.MouseLeave += new System.EventHandler(this.pictBoxSchedule_MouseLeave);
            // 
            // cstbtnBackupNow
            // 
            this.cstbtnBackupNow.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cstbtnBackupNow.Location = new System.Drawing.Point(60, 5);
            this.cstbtnBackupNow.Name = "cstbtnBackupNow";
            this.cstbtnBackupNow.Size = new System.Drawing.Size(120, 45);
            this.cstbtnBackupNow.TabIndex = 2;
            this.cstbtnBackupNow.Text = "Backup Now";
            this.cstbtnBackupNow.Visible = false;
            this.cstbtnBackupNow.Click += new System.EventHandler(this.cstbtnBackupNow_Click);
            // 
            // timer_BackupProgress
            // 
            this.timer_BackupProgress.Interval = 1000;
            this.timer_BackupProgress.Tick += new System.EventHandler(this.timer_BackupProgress_Tick);
            // 
            // timer_Demo
            // 
            this.timer_Demo.Interval = 1000;
            this.timer_Demo.Tick += new System.EventHandler(this.timer_Demo_Tick);
            // 
            // BackupCntrl
            // 
            this.BackColor = System.Drawing.Color.FromArgb(251, 253, 254);
            this.Controls.Add(this.tablelayout_Backupcntrl);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "BackupCntrl";
            this.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.Size = new System.Drawing.Size(380, 440);
            this.Load += new System.EventHandler(this.BackupCntrl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BackupCntrl_Paint);
            this.Resize += new System.EventHandler(this.BackupCntrl_Resize);
            this.tablelayout_Backupcntrl.ResumeLayout(false);
            this.tablelayout_Backupcntrl.PerformLayout();
            this.pnlTitle.ResumeLayout(false);
            this.pnlTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMinusStrip)).EndInit();
            this.flyPnlBkpLocn.ResumeLayout(false);
            this.flyPnlBkpLocn.PerformLayout();
            this.pnl_BackupContent.ResumeLayout(false);
            this.pnl_BkpProgress_BkpCtrl.ResumeLayout(false);
            this.pnl_BkpProgress_BkpCtrl.PerformLayout();
            this.pnlRoundProgress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.toolTipScanning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_PauseResume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_StopBackup)).EndInit();
            this.pnl_BackupDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_ShowBkPrgs)).EndInit();
            this.fpnl_BackupButtons.ResumeLayout(false);
            this.fpnl_BackupButtons.PerformLayout();
            this.fpnl_MultiBkpSet.ResumeLayout(false);
            this.pnl_MultelmeRaset.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_BkpsetAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_BkpsetRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_MultipleBkpset)).EndInit();
            this.pnl_backbuttons.ResumeLayout(false);
            this.pnlBackupButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxBackupNow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxSchedule)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
