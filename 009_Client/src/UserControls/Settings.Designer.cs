namespace UserControls
{
    public partial class Settings : System.Windows.Forms.UserControl
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Settings));
            this.fpnl_OuterPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlCDP = new System.Windows.Forms.FlowLayoutPanel();
            this.lblGeneralSettings = new System.Windows.Forms.Label();
            this.fpnl_CDP1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblCDP = new System.Windows.Forms.Label();
            this.chkCDP = new System.Windows.Forms.CheckBox();
            this.pictCDPHelp = new System.Windows.Forms.PictureBox();
            this.pictCDPDis = new System.Windows.Forms.PictureBox();
            this.fpnlStartAutoBkp = new System.Windows.Forms.Panel();
            this.chkStartAutoBkp = new System.Windows.Forms.CheckBox();
            this.pictStartAutoBkp = new System.Windows.Forms.PictureBox();
            this.UpDnStartAutoBkpInMinutes = new System.Windows.Forms.NumericUpDown();
            this.lblAutoBkp = new System.Windows.Forms.Label();
            this.pnlChooseLanguage = new System.Windows.Forms.FlowLayoutPanel();
            this.lblChooseLang = new System.Windows.Forms.Label();
            this.cmbChooseLanguages = new System.Windows.Forms.ComboBox();
            this.fpnl_CDP2 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblCDPFreq = new System.Windows.Forms.Label();
            this.cmbCDPFreq = new System.Windows.Forms.ComboBox();
            this.fpnl_VerifySelection = new System.Windows.Forms.Panel();
            this.lblVerifyBkpSet = new System.Windows.Forms.Label();
            this.pictVerifyLock = new System.Windows.Forms.PictureBox();
            this.UpDownVerifySelection = new System.Windows.Forms.NumericUpDown();
            this.pictVerifyBkpSet = new System.Windows.Forms.PictureBox();
            this.btn_VerifySelectionNow = new UserControls.CustomButton();
            this.lblAt = new System.Windows.Forms.Label();
            this.lblOR = new System.Windows.Forms.Label();
            this.DTPickerVerifySelection = new System.Windows.Forms.DateTimePicker();
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.chkoptintwrk = new System.Windows.Forms.CheckBox();
            this.pictoptintwrkUpdate = new System.Windows.Forms.PictureBox();
            this.pictFailPercLock = new System.Windows.Forms.PictureBox();
            this.chkMultiEngine = new System.Windows.Forms.CheckBox();
            this.pictMultiEngineHelp = new System.Windows.Forms.PictureBox();
            this.chkSleepMode = new System.Windows.Forms.CheckBox();
            this.picMutliChunksLock = new System.Windows.Forms.PictureBox();
            this.fpnl_StopBkpBattery = new System.Windows.Forms.Panel();
            this.checkBoxpowerstat = new System.Windows.Forms.CheckBox();
            this.numericUpDownPower = new System.Windows.Forms.NumericUpDown();
            this.checkBoxdntslp = new System.Windows.Forms.CheckBox();
            this.ComboVerifySelection = new System.Windows.Forms.ComboBox();
            this.pictSleepModeHelp = new System.Windows.Forms.PictureBox();
            this.chkshutdown = new System.Windows.Forms.CheckBox();
            this.pictSleepModDis = new System.Windows.Forms.PictureBox();
            this.pictShutDownDis = new System.Windows.Forms.PictureBox();
            this.flowPanelAllowBriveDorForProfile = new System.Windows.Forms.Panel();
            this.chkMultiProfile = new System.Windows.Forms.CheckBox();
            this.allowCurrentProfLock = new System.Windows.Forms.PictureBox();
            this.pictMultiProfileHelp = new System.Windows.Forms.PictureBox();
            this.chk7DaysAlert = new System.Windows.Forms.CheckBox();
            this.pictAlertDis = new System.Windows.Forms.PictureBox();
            this.chkRestoreDest = new System.Windows.Forms.CheckBox();
            this.UpDnNotify = new System.Windows.Forms.NumericUpDown();
            this.pictRestoreHelp = new System.Windows.Forms.PictureBox();
            this.pictAlert7days = new System.Windows.Forms.PictureBox();
            this.chkIgnoreErrors = new System.Windows.Forms.CheckBox();
            this.lblAlertMsg = new System.Windows.Forms.Label();
            this.pictRestoreDis = new System.Windows.Forms.PictureBox();
            this.pictIgnoreErrorsHelp = new System.Windows.Forms.PictureBox();
            this.chkFailPerc = new System.Windows.Forms.CheckBox();
            this.pictIgnoreErrorsDis = new System.Windows.Forms.PictureBox();
            this.UpDnFailPerc = new System.Windows.Forms.NumericUpDown();
            this.chkEnableAutoUpdate = new System.Windows.Forms.CheckBox();
            this.lblFailPerc = new System.Windows.Forms.Label();
            this.pictEnableAutoUpdate = new System.Windows.Forms.PictureBox();
            this.pictFailPerc = new System.Windows.Forms.PictureBox();
            this.pictUpdateDis = new System.Windows.Forms.PictureBox();
            this.pnlMPC = new System.Windows.Forms.Panel();
            this.fpnl_BackupLocation = new System.Windows.Forms.FlowLayoutPanel();
            this.lblBackupLocation = new System.Windows.Forms.Label();
            this.txtMPCName = new System.Windows.Forms.TextBox();
            this.btnBackupLocation = new UserControls.CustomButton();
            this.pictBkpLocation = new System.Windows.Forms.PictureBox();
            this.pnlOpenFile = new System.Windows.Forms.Panel();
            this.flowLayoutPanel13 = new System.Windows.Forms.FlowLayoutPanel();
            this.chkVSSforOPenfiles = new System.Windows.Forms.CheckBox();
            this.pictOpenFile = new System.Windows.Forms.PictureBox();
            this.picOpenBkpLock = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel14 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblCache = new System.Windows.Forms.Label();
            this.txtVSStemppath = new System.Windows.Forms.TextBox();
            this.btnVSStemppath = new UserControls.CustomButton();
            this.pictOpenFileBrowse = new System.Windows.Forms.PictureBox();
            this.pnlExclude = new System.Windows.Forms.Panel();
            this.lvwExclFullPath = new System.Windows.Forms.ListView();
            this.colmn1 = new System.Windows.Forms.ColumnHeader();
            this.mnu_lvwExclFullPath = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuExclInsertFullPathFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExclDeleteFullPath = new System.Windows.Forms.ToolStripMenuItem();
            this.lvwExclPartPath = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.mnu_lvwExclPartPath = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuExclInserPartPathFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExclInsertPartPathDir = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExclDeletePartPath = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLyt_RadioButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.PREF_EXCLUDE_LSTVIEW_HEADER1 = new System.Windows.Forms.RadioButton();
            this.PREF_EXCLUDE_LSTVIEW_HEADER2 = new System.Windows.Forms.RadioButton();
            this.lblExclInfo = new System.Windows.Forms.Label();
            this.flowLayoutPanel12 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblExclTitle = new System.Windows.Forms.Label();
            this.pictExclHelp = new System.Windows.Forms.PictureBox();
            this.pictExclDis = new System.Windows.Forms.PictureBox();
            this.pnlBWThrottle = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel7 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblBWThrottle = new System.Windows.Forms.Label();
            this.pictBW = new System.Windows.Forms.PictureBox();
            this.pictBWDis = new System.Windows.Forms.PictureBox();
            this.chkbandwidth = new System.Windows.Forms.CheckBox();
            this.pictAutoPause = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblBW1 = new System.Windows.Forms.Label();
            this.sliderBandwidth = new System.Windows.Forms.TrackBar();
            this.lablBandWidth = new System.Windows.Forms.Label();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblBW2 = new System.Windows.Forms.Label();
            this.Sliderpause = new System.Windows.Forms.TrackBar();
            this.lblPause = new System.Windows.Forms.Label();
            this.flowPnlCpuThrottling = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel6 = new System.Windows.Forms.FlowLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.pctCPUThrottle = new System.Windows.Forms.PictureBox();
            this.flowPnlThrottleCPU = new System.Windows.Forms.FlowLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.trackBarCPUThrottle = new System.Windows.Forms.TrackBar();
            this.lblThrottlePercentage = new System.Windows.Forms.Label();
            this.pnlMapped = new System.Windows.Forms.Panel();
            this.flowLayoutPanel16 = new System.Windows.Forms.FlowLayoutPanel();
            this.chkAuthentication = new System.Windows.Forms.CheckBox();
            this.pictMapSetupHelp = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel15 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblMapDriveSetup = new System.Windows.Forms.Label();
            this.pictMapDriveHelp = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel20 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblDrives = new System.Windows.Forms.Label();
            this.cmbMapDriveList = new System.Windows.Forms.ComboBox();
            this.lblShareName = new System.Windows.Forms.Label();
            this.txtShareName = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel18 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblUsername = new System.Windows.Forms.Label();
            this.txtMapUsername = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtMapPassword = new System.Windows.Forms.TextBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.pnlMirrRel = new UserControls.BufferedPanel();
            this.pnlMirrorPath = new System.Windows.Forms.FlowLayoutPanel();
            this.chkMirrRel = new System.Windows.Forms.CheckBox();
            this.cmbMirrRel = new System.Windows.Forms.ComboBox();
            this.lblMirrorRelative2 = new System.Windows.Forms.Label();
            this.pictMirrorRelative = new System.Windows.Forms.PictureBox();
            this.pnlEncryption = new System.Windows.Forms.Panel();
            this.pnlEncryptionContents = new UserControls.BufferedPanel();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblMsg1 = new System.Windows.Forms.Label();
            this.lblMsg2 = new System.Windows.Forms.Label();
            this.lblMsg3 = new System.Windows.Forms.Label();
            this.lblMsg4 = new System.Windows.Forms.Label();
            this.lblMsg5 = new System.Windows.Forms.Label();
            this.lblMsg6 = new System.Windows.Forms.Label();
            this.flowPnlEncKey = new System.Windows.Forms.FlowLayoutPanel();
            this.lblEncKey = new System.Windows.Forms.Label();
            this.txtEncKey = new System.Windows.Forms.TextBox();
            this.lblCnfEncKey = new System.Windows.Forms.Label();
            this.txtChfEncKey = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel11 = new System.Windows.Forms.FlowLayoutPanel();
            this.chkEncryption = new System.Windows.Forms.CheckBox();
            this.cstBtnEncryption = new UserControls.CustomButton();
            this.imageListFilesDir = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlKnowMore = new System.Windows.Forms.Panel();
            this.pictMoreClose = new System.Windows.Forms.PictureBox();
            this.lblknowMore = new System.Windows.Forms.Label();
            this.btnSaveSettings = new UserControls.CustomButton();
            this.fpnl_OuterPanel.SuspendLayout();
            this.pnlCDP.SuspendLayout();
            this.fpnl_CDP1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictCDPHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictCDPDis)).BeginInit();
            this.fpnlStartAutoBkp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictStartAutoBkp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDnStartAutoBkpInMinutes)).BeginInit();
            this.pnlChooseLanguage.SuspendLayout();
            this.fpnl_CDP2.SuspendLayout();
            this.fpnl_VerifySelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictVerifyLock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownVerifySelection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictVerifyBkpSet)).BeginInit();
            this.pnlOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictoptintwrkUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictFailPercLock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictMultiEngineHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMutliChunksLock)).BeginInit();
            this.fpnl_StopBkpBattery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictSleepModeHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictSleepModDis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictShutDownDis)).BeginInit();
            this.flowPanelAllowBriveDorForProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.allowCurrentProfLock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictMultiProfileHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictAlertDis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDnNotify)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictRestoreHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictAlert7days)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictRestoreDis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictIgnoreErrorsHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictIgnoreErrorsDis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDnFailPerc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictEnableAutoUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictFailPerc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictUpdateDis)).BeginInit();
            this.pnlMPC.SuspendLayout();
            this.fpnl_BackupLocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpLocation)).BeginInit();
            this.pnlOpenFile.SuspendLayout();
            this.flowLayoutPanel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOpenFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOpenBkpLock)).BeginInit();
            this.flowLayoutPanel14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOpenFileBrowse)).BeginInit();
            this.pnlExclude.SuspendLayout();
            this.mnu_lvwExclFullPath.SuspendLayout();
            this.mnu_lvwExclPartPath.SuspendLayout();
            this.flowLyt_RadioButtons.SuspendLayout();
            this.flowLayoutPanel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictExclHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictExclDis)).BeginInit();
            this.pnlBWThrottle.SuspendLayout();
            this.flowLayoutPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBWDis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictAutoPause)).BeginInit();
            this.flowLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sliderBandwidth)).BeginInit();
            this.flowLayoutPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Sliderpause)).BeginInit();
            this.flowPnlCpuThrottling.SuspendLayout();
            this.flowLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctCPUThrottle)).BeginInit();
            this.flowPnlThrottleCPU.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarCPUThrottle)).BeginInit();
            this.pnlMapped.SuspendLayout();
            this.flowLayoutPanel16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictMapSetupHelp)).BeginInit();
            this.flowLayoutPanel15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictMapDriveHelp)).BeginInit();
            this.flowLayoutPanel20.SuspendLayout();
            this.flowLayoutPanel18.SuspendLayout();
            this.pnlMirrRel.SuspendLayout();
            this.pnlMirrorPath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictMirrorRelative)).BeginInit();
            this.pnlEncryption.SuspendLayout();
            this.pnlEncryptionContents.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.flowPnlEncKey.SuspendLayout();
            this.flowLayoutPanel11.SuspendLayout();
            this.pnlKnowMore.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictMoreClose)).BeginInit();
            this.SuspendLayout();
            // 
            // fpnl_OuterPanel
            // 
            this.fpnl_OuterPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fpnl_OuterPanel.AutoScroll = true;
            this.fpnl_OuterPanel.BackColor = System.Drawing.Color.White;
            this.fpnl_OuterPanel.Controls.Add(this.pnlCDP);
            this.fpnl_OuterPanel.Controls.Add(this.fpnl_VerifySelection);
            this.fpnl_OuterPanel.Controls.Add(this.pnlOptions);
            this.fpnl_OuterPanel.Controls.Add(this.pnlMPC);
            this.fpnl_OuterPanel.Controls.Add(this.pnlOpenFile);
            this.fpnl_OuterPanel.Controls.Add(this.pnlExclude);
            this.fpnl_OuterPanel.Controls.Add(this.pnlBWThrottle);
            this.fpnl_OuterPanel.Controls.Add(this.flowPnlCpuThrottling);
            this.fpnl_OuterPanel.Controls.Add(this.pnlMapped);
            this.fpnl_OuterPanel.Controls.Add(this.pnlMirrRel);
            this.fpnl_OuterPanel.Controls.Add(this.pnlEncryption);
            this.fpnl_OuterPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.fpnl_OuterPanel.Location = new System.Drawing.Point(22, 15);
            this.fpnl_OuterPanel.Name = "fpnl_OuterPanel";
            this.fpnl_OuterPanel.Size = new System.Drawing.Size(820, 445);
            this.fpnl_OuterPanel.TabIndex = 0;
            this.fpnl_OuterPanel.WrapContents = false;
            this.fpnl_OuterPanel.Scroll += new System.Windows.Forms.ScrollEventHandler(this.fpnl_OuterPanel_Scroll);
            this.fpnl_OuterPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.flowLayoutPanel1_Paint);
            // 
            // pnlCDP
            // 
            this.pnlCDP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCDP.AutoSize = true;
            this.pnlCDP.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlCDP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(243)))), ((int)(((byte)(250)))));
            this.pnlCDP.Controls.Add(this.lblGeneralSettings);
            this.pnlCDP.Controls.Add(this.fpnl_CDP1);
            this.pnlCDP.Controls.Add(this.fpnlStartAutoBkp);
            this.pnlCDP.Controls.Add(this.pnlChooseLanguage);
            this.pnlCDP.Controls.Add(this.fpnl_CDP2);
            this.pnlCDP.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pnlCDP.Location = new System.Drawing.Point(3, 3);
            this.pnlCDP.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.pnlCDP.Name = "pnlCDP";
            this.pnlCDP.Size = new System.Drawing.Size(797, 165);
            this.pnlCDP.TabIndex = 2;
            this.pnlCDP.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
            // 
            // lblGeneralSettings
            // 
            this.lblGeneralSettings.AutoSize = true;
            this.lblGeneralSettings.BackColor = System.Drawing.Color.Transparent;
            this.lblGeneralSettings.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblGeneralSettings.Location = new System.Drawing.Point(28, 3);
            this.lblGeneralSettings.Margin = new System.Windows.Forms.Padding(28, 3, 3, 3);
            this.lblGeneralSettings.Name = "lblGeneralSettings";
            this.lblGeneralSettings.Size = new System.Drawing.Size(125, 16);
            this.lblGeneralSettings.TabIndex = 119;
            this.lblGeneralSettings.Text = "General settings";
            this.lblGeneralSettings.Visible = false;
            // 
            // fpnl_CDP1
            // 
            this.fpnl_CDP1.AutoSize = true;
            this.fpnl_CDP1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fpnl_CDP1.BackColor = System.Drawing.Color.Transparent;
            this.fpnl_CDP1.Controls.Add(this.lblCDP);
            this.fpnl_CDP1.Controls.Add(this.chkCDP);
            this.fpnl_CDP1.Controls.Add(this.pictCDPHelp);
            this.fpnl_CDP1.Controls.Add(this.pictCDPDis);
            this.fpnl_CDP1.Location = new System.Drawing.Point(3, 27);
            this.fpnl_CDP1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.fpnl_CDP1.Name = "fpnl_CDP1";
            this.fpnl_CDP1.Size = new System.Drawing.Size(455, 26);
            this.fpnl_CDP1.TabIndex = 130;
            // 
            // lblCDP
            // 
            this.lblCDP.AutoSize = true;
            this.lblCDP.BackColor = System.Drawing.Color.Transparent;
            this.lblCDP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblCDP.Location = new System.Drawing.Point(25, 3);
            this.lblCDP.Margin = new System.Windows.Forms.Padding(25, 3, 0, 3);
            this.lblCDP.Name = "lblCDP";
            this.lblCDP.Size = new System.Drawing.Size(181, 16);
            this.lblCDP.TabIndex = 119;
            this.lblCDP.Text = "Continuous Data Protection";
            this.lblCDP.Visible = false;
            // 
            // chkCDP
            // 
            this.chkCDP.AutoSize = true;
            this.chkCDP.BackColor = System.Drawing.Color.Transparent;
            this.chkCDP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkCDP.Location = new System.Drawing.Point(231, 3);
            this.chkCDP.Margin = new System.Windows.Forms.Padding(25, 3, 0, 3);
            this.chkCDP.Name = "chkCDP";
            this.chkCDP.Size = new System.Drawing.Size(189, 20);
            this.chkCDP.TabIndex = 42;
            this.chkCDP.Text = "Continuous Data Protection";
            this.chkCDP.UseVisualStyleBackColor = false;
            this.chkCDP.Visible = false;
            this.chkCDP.MouseHover += new System.EventHandler(this.CheckBoxesMouseHover);
            // 
            // pictCDPHelp
            // 
            this.pictCDPHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictCDPHelp.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictCDPHelp.Location = new System.Drawing.Point(425, 5);
            this.pictCDPHelp.Margin = new System.Windows.Forms.Padding(5, 5, 3, 3);
            this.pictCDPHelp.Name = "pictCDPHelp";
            this.pictCDPHelp.Size = new System.Drawing.Size(11, 11);
            this.pictCDPHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictCDPHelp.TabIndex = 45;
            this.pictCDPHelp.TabStop = false;
            this.pictCDPHelp.Click += new System.EventHandler(this.pictCDPHelp_Click);
            // 
            // pictCDPDis
            // 
            this.pictCDPDis.BackColor = System.Drawing.Color.Transparent;
            this.pictCDPDis.Image = global::Backup.Properties.Resources.lock_icon;
            this.pictCDPDis.Location = new System.Drawing.Point(442, 5);
            this.pictCDPDis.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pictCDPDis.Name = "pictCDPDis";
            this.pictCDPDis.Size = new System.Drawing.Size(10, 12);
            this.pictCDPDis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictCDPDis.TabIndex = 46;
            this.pictCDPDis.TabStop = false;
            this.pictCDPDis.Visible = false;
            this.pictCDPDis.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.pictCDPDis.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // fpnlStartAutoBkp
            // 
            this.fpnlStartAutoBkp.Controls.Add(this.chkStartAutoBkp);
            this.fpnlStartAutoBkp.Controls.Add(this.pictStartAutoBkp);
            this.fpnlStartAutoBkp.Controls.Add(this.UpDnStartAutoBkpInMinutes);
            this.fpnlStartAutoBkp.Controls.Add(this.lblAutoBkp);
            this.fpnlStartAutoBkp.Location = new System.Drawing.Point(3, 59);
            this.fpnlStartAutoBkp.Name = "fpnlStartAutoBkp";
            this.fpnlStartAutoBkp.Size = new System.Drawing.Size(540, 30);
            this.fpnlStartAutoBkp.TabIndex = 131;
            // 
            // chkStartAutoBkp
            // 
            this.chkStartAutoBkp.AutoSize = true;
            this.chkStartAutoBkp.BackColor = System.Drawing.Color.Transparent;
            this.chkStartAutoBkp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkStartAutoBkp.Location = new System.Drawing.Point(24, 3);
            this.chkStartAutoBkp.Margin = new System.Windows.Forms.Padding(25, 3, 0, 3);
            this.chkStartAutoBkp.Name = "chkStartAutoBkp";
            this.chkStartAutoBkp.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.chkStartAutoBkp.Size = new System.Drawing.Size(163, 23);
            this.chkStartAutoBkp.TabIndex = 115;
            this.chkStartAutoBkp.Text = "Start the backup within";
            this.chkStartAutoBkp.UseVisualStyleBackColor = false;
            this.chkStartAutoBkp.CheckedChanged += new System.EventHandler(this.chkStartAutoBkp_CheckedChanged);
            // 
            // pictStartAutoBkp
            // 
            this.pictStartAutoBkp.BackColor = System.Drawing.Color.Transparent;
            this.pictStartAutoBkp.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictStartAutoBkp.Location = new System.Drawing.Point(525, 8);
            this.pictStartAutoBkp.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.pictStartAutoBkp.Name = "pictStartAutoBkp";
            this.pictStartAutoBkp.Size = new System.Drawing.Size(11, 11);
            this.pictStartAutoBkp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictStartAutoBkp.TabIndex = 116;
            this.pictStartAutoBkp.TabStop = false;
            this.pictStartAutoBkp.Visible = false;
            this.pictStartAutoBkp.Click += new System.EventHandler(this.pictStartAutoBkp_Click);
            // 
            // UpDnStartAutoBkpInMinutes
            // 
            this.UpDnStartAutoBkpInMinutes.AutoSize = true;
            this.UpDnStartAutoBkpInMinutes.BackColor = System.Drawing.SystemColors.Window;
            this.UpDnStartAutoBkpInMinutes.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.UpDnStartAutoBkpInMinutes.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.UpDnStartAutoBkpInMinutes.Location = new System.Drawing.Point(176, 3);
            this.UpDnStartAutoBkpInMinutes.Margin = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.UpDnStartAutoBkpInMinutes.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.UpDnStartAutoBkpInMinutes.Minimum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.UpDnStartAutoBkpInMinutes.Name = "UpDnStartAutoBkpInMinutes";
            this.UpDnStartAutoBkpInMinutes.ReadOnly = true;
            this.UpDnStartAutoBkpInMinutes.Size = new System.Drawing.Size(42, 21);
            this.UpDnStartAutoBkpInMinutes.TabIndex = 117;
            this.UpDnStartAutoBkpInMinutes.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.UpDnStartAutoBkpInMinutes.ValueChanged += new System.EventHandler(this.upDnStartAutoBkpInMinutes_ValueChanged);
            // 
            // lblAutoBkp
            // 
            this.lblAutoBkp.AutoSize = true;
            this.lblAutoBkp.BackColor = System.Drawing.Color.Transparent;
            this.lblAutoBkp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblAutoBkp.Location = new System.Drawing.Point(218, 6);
            this.lblAutoBkp.Margin = new System.Windows.Forms.Padding(5, 6, 3, 3);
            this.lblAutoBkp.Name = "lblAutoBkp";
            this.lblAutoBkp.Size = new System.Drawing.Size(319, 16);
            this.lblAutoBkp.TabIndex = 118;
            this.lblAutoBkp.Text = "minutes of the changes made to the backup set (files)";
            // 
            // pnlChooseLanguage
            // 
            this.pnlChooseLanguage.AutoSize = true;
            this.pnlChooseLanguage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlChooseLanguage.BackColor = System.Drawing.Color.Transparent;
            this.pnlChooseLanguage.Controls.Add(this.lblChooseLang);
            this.pnlChooseLanguage.Controls.Add(this.cmbChooseLanguages);
            this.pnlChooseLanguage.Location = new System.Drawing.Point(3, 95);
            this.pnlChooseLanguage.Name = "pnlChooseLanguage";
            this.pnlChooseLanguage.Size = new System.Drawing.Size(244, 31);
            this.pnlChooseLanguage.TabIndex = 129;
            // 
            // lblChooseLang
            // 
            this.lblChooseLang.AutoSize = true;
            this.lblChooseLang.BackColor = System.Drawing.Color.Transparent;
            this.lblChooseLang.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblChooseLang.Location = new System.Drawing.Point(25, 7);
            this.lblChooseLang.Margin = new System.Windows.Forms.Padding(25, 7, 0, 0);
            this.lblChooseLang.MaximumSize = new System.Drawing.Size(300, 0);
            this.lblChooseLang.Name = "lblChooseLang";
            this.lblChooseLang.Size = new System.Drawing.Size(112, 16);
            this.lblChooseLang.TabIndex = 127;
            this.lblChooseLang.Text = "Choose Language";
            // 
            // cmbChooseLanguages
            // 
            this.cmbChooseLanguages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbChooseLanguages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbChooseLanguages.FormattingEnabled = true;
            this.cmbChooseLanguages.Location = new System.Drawing.Point(140, 3);
            this.cmbChooseLanguages.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.cmbChooseLanguages.Name = "cmbChooseLanguages";
            this.cmbChooseLanguages.Size = new System.Drawing.Size(94, 23);
            this.cmbChooseLanguages.TabIndex = 126;
            this.cmbChooseLanguages.SelectedIndexChanged += new System.EventHandler(this.cmbChooseLanguages_SelectedIndexChanged);
            // 
            // fpnl_CDP2
            // 
            this.fpnl_CDP2.AutoSize = true;
            this.fpnl_CDP2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fpnl_CDP2.BackColor = System.Drawing.Color.Transparent;
            this.fpnl_CDP2.Controls.Add(this.lblCDPFreq);
            this.fpnl_CDP2.Controls.Add(this.cmbCDPFreq);
            this.fpnl_CDP2.Location = new System.Drawing.Point(3, 132);
            this.fpnl_CDP2.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.fpnl_CDP2.Name = "fpnl_CDP2";
            this.fpnl_CDP2.Size = new System.Drawing.Size(230, 27);
            this.fpnl_CDP2.TabIndex = 128;
            this.fpnl_CDP2.Visible = false;
            // 
            // lblCDPFreq
            // 
            this.lblCDPFreq.AutoSize = true;
            this.lblCDPFreq.BackColor = System.Drawing.Color.Transparent;
            this.lblCDPFreq.Enabled = false;
            this.lblCDPFreq.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblCDPFreq.Location = new System.Drawing.Point(25, 7);
            this.lblCDPFreq.Margin = new System.Windows.Forms.Padding(25, 7, 0, 0);
            this.lblCDPFreq.Name = "lblCDPFreq";
            this.lblCDPFreq.Size = new System.Drawing.Size(69, 16);
            this.lblCDPFreq.TabIndex = 44;
            this.lblCDPFreq.Text = "Frequency";
            // 
            // cmbCDPFreq
            // 
            this.cmbCDPFreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCDPFreq.Enabled = false;
            this.cmbCDPFreq.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cmbCDPFreq.FormattingEnabled = true;
            this.cmbCDPFreq.Items.AddRange(new object[] {
            "Real time",
            "10 Minutes",
            "30 Minutes",
            "60 Minutes"});
            this.cmbCDPFreq.Location = new System.Drawing.Point(97, 3);
            this.cmbCDPFreq.Margin = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.cmbCDPFreq.Name = "cmbCDPFreq";
            this.cmbCDPFreq.Size = new System.Drawing.Size(133, 23);
            this.cmbCDPFreq.TabIndex = 43;
            this.cmbCDPFreq.SelectedIndexChanged += new System.EventHandler(this.cmbCDPFreq_SelectedIndexChanged);
            // 
            // fpnl_VerifySelection
            // 
            this.fpnl_VerifySelection.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(243)))), ((int)(((byte)(250)))));
            this.fpnl_VerifySelection.Controls.Add(this.lblVerifyBkpSet);
            this.fpnl_VerifySelection.Controls.Add(this.pictVerifyLock);
            this.fpnl_VerifySelection.Controls.Add(this.UpDownVerifySelection);
            this.fpnl_VerifySelection.Controls.Add(this.pictVerifyBkpSet);
            this.fpnl_VerifySelection.Controls.Add(this.btn_VerifySelectionNow);
            this.fpnl_VerifySelection.Controls.Add(this.lblAt);
            this.fpnl_VerifySelection.Controls.Add(this.lblOR);
            this.fpnl_VerifySelection.Controls.Add(this.DTPickerVerifySelection);
            this.fpnl_VerifySelection.Location = new System.Drawing.Point(3, 176);
            this.fpnl_VerifySelection.Name = "fpnl_VerifySelection";
            this.fpnl_VerifySelection.Size = new System.Drawing.Size(569, 33);
            this.fpnl_VerifySelection.TabIndex = 139;
            // 
            // lblVerifyBkpSet
            // 
            this.lblVerifyBkpSet.AutoSize = true;
            this.lblVerifyBkpSet.BackColor = System.Drawing.Color.Transparent;
            this.lblVerifyBkpSet.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblVerifyBkpSet.Location = new System.Drawing.Point(24, 7);
            this.lblVerifyBkpSet.Margin = new System.Windows.Forms.Padding(25, 7, 3, 3);
            this.lblVerifyBkpSet.Name = "lblVerifyBkpSet";
            this.lblVerifyBkpSet.Size = new System.Drawing.Size(142, 16);
            this.lblVerifyBkpSet.TabIndex = 44;
            this.lblVerifyBkpSet.Text = "Verify backup set every";
            // 
            // pictVerifyLock
            // 
            this.pictVerifyLock.BackColor = System.Drawing.Color.Transparent;
            this.pictVerifyLock.Image = global::Backup.Properties.Resources.lock_icon;
            this.pictVerifyLock.Location = new System.Drawing.Point(474, 8);
            this.pictVerifyLock.Margin = new System.Windows.Forms.Padding(3, 9, 3, 3);
            this.pictVerifyLock.Name = "pictVerifyLock";
            this.pictVerifyLock.Size = new System.Drawing.Size(10, 12);
            this.pictVerifyLock.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictVerifyLock.TabIndex = 121;
            this.pictVerifyLock.TabStop = false;
            this.pictVerifyLock.Visible = false;
            // 
            // UpDownVerifySelection
            // 
            this.UpDownVerifySelection.AutoSize = true;
            this.UpDownVerifySelection.BackColor = System.Drawing.SystemColors.Window;
            this.UpDownVerifySelection.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.UpDownVerifySelection.Location = new System.Drawing.Point(156, 4);
            this.UpDownVerifySelection.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.UpDownVerifySelection.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.UpDownVerifySelection.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpDownVerifySelection.Name = "UpDownVerifySelection";
            this.UpDownVerifySelection.ReadOnly = true;
            this.UpDownVerifySelection.Size = new System.Drawing.Size(42, 21);
            this.UpDownVerifySelection.TabIndex = 111;
            this.UpDownVerifySelection.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // pictVerifyBkpSet
            // 
            this.pictVerifyBkpSet.BackColor = System.Drawing.Color.Transparent;
            this.pictVerifyBkpSet.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictVerifyBkpSet.Location = new System.Drawing.Point(457, 9);
            this.pictVerifyBkpSet.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.pictVerifyBkpSet.Name = "pictVerifyBkpSet";
            this.pictVerifyBkpSet.Size = new System.Drawing.Size(11, 11);
            this.pictVerifyBkpSet.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictVerifyBkpSet.TabIndex = 119;
            this.pictVerifyBkpSet.TabStop = false;
            this.pictVerifyBkpSet.Visible = false;
            this.pictVerifyBkpSet.Click += new System.EventHandler(this.pictVerifyBkpSet_Click);
            // 
            // btn_VerifySelectionNow
            // 
            this.btn_VerifySelectionNow.AutoSize = true;
            this.btn_VerifySelectionNow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btn_VerifySelectionNow.BackColor = System.Drawing.Color.Transparent;
            this.btn_VerifySelectionNow.BorderThicknes = 0;
            this.btn_VerifySelectionNow.CornerRadius.All = 4;
            this.btn_VerifySelectionNow.CornerRadius.BottomLeft = 4;
            this.btn_VerifySelectionNow.CornerRadius.BottomRight = 4;
            this.btn_VerifySelectionNow.CornerRadius.TopLeft = 4;
            this.btn_VerifySelectionNow.CornerRadius.TopRight = 4;
            this.btn_VerifySelectionNow.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btn_VerifySelectionNow.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btn_VerifySelectionNow.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btn_VerifySelectionNow.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btn_VerifySelectionNow.CustomStyle.EndPoint1 = 0;
            this.btn_VerifySelectionNow.CustomStyle.EndPoint2 = 0;
            this.btn_VerifySelectionNow.CustomStyle.HasMultiColor = false;
            this.btn_VerifySelectionNow.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btn_VerifySelectionNow.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btn_VerifySelectionNow.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btn_VerifySelectionNow.FlatAppearance.BorderSize = 0;
            this.btn_VerifySelectionNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_VerifySelectionNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_VerifySelectionNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_VerifySelectionNow.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btn_VerifySelectionNow.ForeColor = System.Drawing.Color.White;
            this.btn_VerifySelectionNow.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btn_VerifySelectionNow.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btn_VerifySelectionNow.ImageStyle.ShowImage = false;
            this.btn_VerifySelectionNow.Location = new System.Drawing.Point(375, 2);
            this.btn_VerifySelectionNow.Name = "btn_VerifySelectionNow";
            this.btn_VerifySelectionNow.Size = new System.Drawing.Size(77, 25);
            this.btn_VerifySelectionNow.TabIndex = 109;
            this.btn_VerifySelectionNow.Text = "Verify Now";
            this.btn_VerifySelectionNow.UseVisualStyleBackColor = false;
            this.btn_VerifySelectionNow.Click += new System.EventHandler(this.btn_VerifySelectionNow_Click);
            // 
            // lblAt
            // 
            this.lblAt.AutoSize = true;
            this.lblAt.BackColor = System.Drawing.Color.Transparent;
            this.lblAt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblAt.Location = new System.Drawing.Point(196, 6);
            this.lblAt.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblAt.Name = "lblAt";
            this.lblAt.Size = new System.Drawing.Size(55, 16);
            this.lblAt.TabIndex = 44;
            this.lblAt.Text = "days at ";
            // 
            // lblOR
            // 
            this.lblOR.AutoSize = true;
            this.lblOR.BackColor = System.Drawing.Color.Transparent;
            this.lblOR.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblOR.Location = new System.Drawing.Point(351, 6);
            this.lblOR.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblOR.Name = "lblOR";
            this.lblOR.Size = new System.Drawing.Size(19, 16);
            this.lblOR.TabIndex = 120;
            this.lblOR.Text = "or";
            // 
            // DTPickerVerifySelection
            // 
            this.DTPickerVerifySelection.CustomFormat = "";
            this.DTPickerVerifySelection.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.DTPickerVerifySelection.Location = new System.Drawing.Point(252, 3);
            this.DTPickerVerifySelection.Margin = new System.Windows.Forms.Padding(4);
            this.DTPickerVerifySelection.Name = "DTPickerVerifySelection";
            this.DTPickerVerifySelection.ShowUpDown = true;
            this.DTPickerVerifySelection.Size = new System.Drawing.Size(92, 21);
            this.DTPickerVerifySelection.TabIndex = 110;
            this.DTPickerVerifySelection.Value = new System.DateTime(2012, 7, 19, 23, 45, 0, 0);
            // 
            // pnlOptions
            // 
            this.pnlOptions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(243)))), ((int)(((byte)(250)))));
            this.pnlOptions.Controls.Add(this.chkoptintwrk);
            this.pnlOptions.Controls.Add(this.pictoptintwrkUpdate);
            this.pnlOptions.Controls.Add(this.pictFailPercLock);
            this.pnlOptions.Controls.Add(this.chkMultiEngine);
            this.pnlOptions.Controls.Add(this.pictMultiEngineHelp);
            this.pnlOptions.Controls.Add(this.chkSleepMode);
            this.pnlOptions.Controls.Add(this.picMutliChunksLock);
            this.pnlOptions.Controls.Add(this.fpnl_StopBkpBattery);
            this.pnlOptions.Controls.Add(this.checkBoxdntslp);
            this.pnlOptions.Controls.Add(this.ComboVerifySelection);
            this.pnlOptions.Controls.Add(this.pictSleepModeHelp);
            this.pnlOptions.Controls.Add(this.chkshutdown);
            this.pnlOptions.Controls.Add(this.pictSleepModDis);
            this.pnlOptions.Controls.Add(this.pictShutDownDis);
            this.pnlOptions.Controls.Add(this.flowPanelAllowBriveDorForProfile);
            this.pnlOptions.Controls.Add(this.chk7DaysAlert);
            this.pnlOptions.Controls.Add(this.pictAlertDis);
            this.pnlOptions.Controls.Add(this.chkRestoreDest);
            this.pnlOptions.Controls.Add(this.UpDnNotify);
            this.pnlOptions.Controls.Add(this.pictRestoreHelp);
            this.pnlOptions.Controls.Add(this.pictAlert7days);
            this.pnlOptions.Controls.Add(this.chkIgnoreErrors);
            this.pnlOptions.Controls.Add(this.lblAlertMsg);
            this.pnlOptions.Controls.Add(this.pictRestoreDis);
            this.pnlOptions.Controls.Add(this.pictIgnoreErrorsHelp);
            this.pnlOptions.Controls.Add(this.chkFailPerc);
            this.pnlOptions.Controls.Add(this.pictIgnoreErrorsDis);
            this.pnlOptions.Controls.Add(this.UpDnFailPerc);
            this.pnlOptions.Controls.Add(this.chkEnableAutoUpdate);
            this.pnlOptions.Controls.Add(this.lblFailPerc);
            this.pnlOptions.Controls.Add(this.pictEnableAutoUpdate);
            this.pnlOptions.Controls.Add(this.pictFailPerc);
            this.pnlOptions.Controls.Add(this.pictUpdateDis);
            this.pnlOptions.Location = new System.Drawing.Point(3, 215);
            this.pnlOptions.Name = "pnlOptions";
            this.pnlOptions.Size = new System.Drawing.Size(797, 277);
            this.pnlOptions.TabIndex = 140;
            // 
            // pictoptintwrkUpdate
            // 
            this.pictoptintwrkUpdate.BackColor = System.Drawing.Color.Transparent;
            this.pictoptintwrkUpdate.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictoptintwrkUpdate.Location = new System.Drawing.Point(207, 11);
            this.pictoptintwrkUpdate.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pictoptintwrkUpdate.Name = "pictoptintwrkUpdate";
            this.pictoptintwrkUpdate.Size = new System.Drawing.Size(11, 11);
            this.pictoptintwrkUpdate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictoptintwrkUpdate.TabIndex = 118;
            this.pictoptintwrkUpdate.TabStop = false;
            this.pictoptintwrkUpdate.Click += new System.EventHandler(this.pictoptintwrkUpdate_Click);
            // 
            // chkoptintwrk
            // 
            this.chkoptintwrk.AutoSize = true;
            this.chkoptintwrk.BackColor = System.Drawing.Color.Transparent;
            this.chkoptintwrk.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkoptintwrk.Location = new System.Drawing.Point(27, 9);
            this.chkoptintwrk.Margin = new System.Windows.Forms.Padding(25, 3, 0, 3);
            this.chkoptintwrk.Name = "chkoptintwrk";
            this.chkoptintwrk.Size = new System.Drawing.Size(179, 19);
            this.chkoptintwrk.TabIndex = 117;
            this.chkoptintwrk.Text = "Optimize network resources";
            this.chkoptintwrk.UseVisualStyleBackColor = false;
            this.chkoptintwrk.MouseHover += new System.EventHandler(this.CheckBoxesMouseHover);
            // 
            // pictFailPercLock
            // 
            this.pictFailPercLock.BackColor = System.Drawing.Color.Transparent;
            this.pictFailPercLock.Image = ((System.Drawing.Image)(resources.GetObject("pictFailPercLock.Image")));
            this.pictFailPercLock.Location = new System.Drawing.Point(617, 72);
            this.pictFailPercLock.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.pictFailPercLock.Name = "pictFailPercLock";
            this.pictFailPercLock.Size = new System.Drawing.Size(10, 12);
            this.pictFailPercLock.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictFailPercLock.TabIndex = 131;
            this.pictFailPercLock.TabStop = false;
            this.pictFailPercLock.Visible = false;
            this.pictFailPercLock.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.pictFailPercLock.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // chkMultiEngine
            // 
            this.chkMultiEngine.AutoSize = true;
            this.chkMultiEngine.BackColor = System.Drawing.Color.Transparent;
            this.chkMultiEngine.Checked = true;
            this.chkMultiEngine.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMultiEngine.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkMultiEngine.Location = new System.Drawing.Point(28, 244);
            this.chkMultiEngine.Margin = new System.Windows.Forms.Padding(25, 3, 0, 3);
            this.chkMultiEngine.Name = "chkMultiEngine";
            this.chkMultiEngine.Size = new System.Drawing.Size(276, 20);
            this.chkMultiEngine.TabIndex = 115;
            this.chkMultiEngine.Text = "Upload multiple file chunks simultaneously";
            this.chkMultiEngine.UseVisualStyleBackColor = false;
            // 
            // pictMultiEngineHelp
            // 
            this.pictMultiEngineHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictMultiEngineHelp.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictMultiEngineHelp.Location = new System.Drawing.Point(293, 246);
            this.pictMultiEngineHelp.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pictMultiEngineHelp.Name = "pictMultiEngineHelp";
            this.pictMultiEngineHelp.Size = new System.Drawing.Size(11, 11);
            this.pictMultiEngineHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictMultiEngineHelp.TabIndex = 116;
            this.pictMultiEngineHelp.TabStop = false;
            this.pictMultiEngineHelp.Click += new System.EventHandler(this.pictMultiEngineHelp_Click);
            // 
            // chkSleepMode
            // 
            this.chkSleepMode.AutoSize = true;
            this.chkSleepMode.BackColor = System.Drawing.Color.Transparent;
            this.chkSleepMode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkSleepMode.Location = new System.Drawing.Point(27, 214);
            this.chkSleepMode.Margin = new System.Windows.Forms.Padding(25, 3, 0, 3);
            this.chkSleepMode.Name = "chkSleepMode";
            this.chkSleepMode.Size = new System.Drawing.Size(331, 20);
            this.chkSleepMode.TabIndex = 112;
            this.chkSleepMode.Text = "Wake up the computer from Hibernate / Sleep mode";
            this.chkSleepMode.UseVisualStyleBackColor = false;
            this.chkSleepMode.MouseHover += new System.EventHandler(this.CheckBoxesMouseHover);
            // 
            // picMutliChunksLock
            // 
            this.picMutliChunksLock.BackColor = System.Drawing.Color.Transparent;
            this.picMutliChunksLock.Image = ((System.Drawing.Image)(resources.GetObject("picMutliChunksLock.Image")));
            this.picMutliChunksLock.Location = new System.Drawing.Point(310, 246);
            this.picMutliChunksLock.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.picMutliChunksLock.Name = "picMutliChunksLock";
            this.picMutliChunksLock.Size = new System.Drawing.Size(10, 12);
            this.picMutliChunksLock.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picMutliChunksLock.TabIndex = 119;
            this.picMutliChunksLock.TabStop = false;
            this.picMutliChunksLock.Visible = false;
            this.picMutliChunksLock.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.picMutliChunksLock.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // fpnl_StopBkpBattery
            // 
            this.fpnl_StopBkpBattery.Controls.Add(this.checkBoxpowerstat);
            this.fpnl_StopBkpBattery.Controls.Add(this.numericUpDownPower);
            this.fpnl_StopBkpBattery.Location = new System.Drawing.Point(367, 239);
            this.fpnl_StopBkpBattery.Name = "fpnl_StopBkpBattery";
            this.fpnl_StopBkpBattery.Size = new System.Drawing.Size(287, 29);
            this.fpnl_StopBkpBattery.TabIndex = 130;
            this.fpnl_StopBkpBattery.Visible = false;
            // 
            // checkBoxpowerstat
            // 
            this.checkBoxpowerstat.AutoSize = true;
            this.checkBoxpowerstat.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxpowerstat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.checkBoxpowerstat.Location = new System.Drawing.Point(25, 5);
            this.checkBoxpowerstat.Margin = new System.Windows.Forms.Padding(25, 5, 3, 3);
            this.checkBoxpowerstat.Name = "checkBoxpowerstat";
            this.checkBoxpowerstat.Size = new System.Drawing.Size(231, 20);
            this.checkBoxpowerstat.TabIndex = 111;
            this.checkBoxpowerstat.Text = "Stop backup when battery reaches";
            this.checkBoxpowerstat.UseVisualStyleBackColor = false;
            this.checkBoxpowerstat.Visible = false;
            this.checkBoxpowerstat.CheckedChanged += new System.EventHandler(this.checkBoxpowerstat_CheckedChanged);
            // 
            // numericUpDownPower
            // 
            this.numericUpDownPower.AutoSize = true;
            this.numericUpDownPower.BackColor = System.Drawing.SystemColors.Window;
            this.numericUpDownPower.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.numericUpDownPower.Location = new System.Drawing.Point(245, 3);
            this.numericUpDownPower.Margin = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.numericUpDownPower.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownPower.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericUpDownPower.Name = "numericUpDownPower";
            this.numericUpDownPower.Size = new System.Drawing.Size(42, 21);
            this.numericUpDownPower.TabIndex = 125;
            this.numericUpDownPower.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericUpDownPower.Visible = false;
            this.numericUpDownPower.ValueChanged += new System.EventHandler(this.numericUpDownPower_ValueChanged);
            // 
            // checkBoxdntslp
            // 
            this.checkBoxdntslp.AutoSize = true;
            this.checkBoxdntslp.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxdntslp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.checkBoxdntslp.Location = new System.Drawing.Point(419, 278);
            this.checkBoxdntslp.Margin = new System.Windows.Forms.Padding(28, 3, 3, 3);
            this.checkBoxdntslp.Name = "checkBoxdntslp";
            this.checkBoxdntslp.Size = new System.Drawing.Size(403, 20);
            this.checkBoxdntslp.TabIndex = 124;
            this.checkBoxdntslp.Text = "Do not let your computer go to sleep when backup is in progress";
            this.checkBoxdntslp.UseVisualStyleBackColor = false;
            this.checkBoxdntslp.Visible = false;
            this.checkBoxdntslp.CheckedChanged += new System.EventHandler(this.checkBoxdntslp_CheckedChanged);
            // 
            // ComboVerifySelection
            // 
            this.ComboVerifySelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboVerifySelection.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ComboVerifySelection.FormattingEnabled = true;
            this.ComboVerifySelection.Items.AddRange(new object[] {
            "Days",
            "Hours"});
            this.ComboVerifySelection.Location = new System.Drawing.Point(700, 25);
            this.ComboVerifySelection.Margin = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.ComboVerifySelection.Name = "ComboVerifySelection";
            this.ComboVerifySelection.Size = new System.Drawing.Size(70, 23);
            this.ComboVerifySelection.TabIndex = 43;
            this.ComboVerifySelection.Visible = false;
            // 
            // pictSleepModeHelp
            // 
            this.pictSleepModeHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictSleepModeHelp.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictSleepModeHelp.Location = new System.Drawing.Point(340, 216);
            this.pictSleepModeHelp.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pictSleepModeHelp.Name = "pictSleepModeHelp";
            this.pictSleepModeHelp.Size = new System.Drawing.Size(11, 11);
            this.pictSleepModeHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictSleepModeHelp.TabIndex = 111;
            this.pictSleepModeHelp.TabStop = false;
            this.pictSleepModeHelp.Click += new System.EventHandler(this.pictSleepModeHelp_Click);
            // 
            // chkshutdown
            // 
            this.chkshutdown.AutoSize = true;
            this.chkshutdown.BackColor = System.Drawing.Color.Transparent;
            this.chkshutdown.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkshutdown.Location = new System.Drawing.Point(27, 186);
            this.chkshutdown.Margin = new System.Windows.Forms.Padding(25, 3, 3, 3);
            this.chkshutdown.Name = "chkshutdown";
            this.chkshutdown.Size = new System.Drawing.Size(389, 20);
            this.chkshutdown.TabIndex = 111;
            this.chkshutdown.Text = "Automatic power off after the completion of the scheduled jobs";
            this.chkshutdown.UseVisualStyleBackColor = false;
            this.chkshutdown.MouseHover += new System.EventHandler(this.CheckBoxesMouseHover);
            // 
            // pictSleepModDis
            // 
            this.pictSleepModDis.BackColor = System.Drawing.Color.Transparent;
            this.pictSleepModDis.Image = ((System.Drawing.Image)(resources.GetObject("pictSleepModDis.Image")));
            this.pictSleepModDis.Location = new System.Drawing.Point(357, 216);
            this.pictSleepModDis.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pictSleepModDis.Name = "pictSleepModDis";
            this.pictSleepModDis.Size = new System.Drawing.Size(10, 12);
            this.pictSleepModDis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictSleepModDis.TabIndex = 113;
            this.pictSleepModDis.TabStop = false;
            this.pictSleepModDis.Visible = false;
            this.pictSleepModDis.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.pictSleepModDis.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // pictShutDownDis
            // 
            this.pictShutDownDis.BackColor = System.Drawing.Color.Transparent;
            this.pictShutDownDis.Image = ((System.Drawing.Image)(resources.GetObject("pictShutDownDis.Image")));
            this.pictShutDownDis.Location = new System.Drawing.Point(398, 188);
            this.pictShutDownDis.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pictShutDownDis.Name = "pictShutDownDis";
            this.pictShutDownDis.Size = new System.Drawing.Size(10, 12);
            this.pictShutDownDis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictShutDownDis.TabIndex = 118;
            this.pictShutDownDis.TabStop = false;
            this.pictShutDownDis.Visible = false;
            this.pictShutDownDis.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.pictShutDownDis.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // flowPanelAllowBriveDorForProfile
            // 
            this.flowPanelAllowBriveDorForProfile.Controls.Add(this.chkMultiProfile);
            this.flowPanelAllowBriveDorForProfile.Controls.Add(this.allowCurrentProfLock);
            this.flowPanelAllowBriveDorForProfile.Controls.Add(this.pictMultiProfileHelp);
            this.flowPanelAllowBriveDorForProfile.Location = new System.Drawing.Point(3, 265);
            this.flowPanelAllowBriveDorForProfile.Name = "flowPanelAllowBriveDorForProfile";
            this.flowPanelAllowBriveDorForProfile.Size = new System.Drawing.Size(465, 32);
            this.flowPanelAllowBriveDorForProfile.TabIndex = 130;
            // 
            // chkMultiProfile
            // 
            this.chkMultiProfile.AutoSize = true;
            this.chkMultiProfile.BackColor = System.Drawing.Color.Transparent;
            this.chkMultiProfile.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkMultiProfile.Location = new System.Drawing.Point(24, 9);
            this.chkMultiProfile.Margin = new System.Windows.Forms.Padding(25, 3, 0, 3);
            this.chkMultiProfile.Name = "chkMultiProfile";
            this.chkMultiProfile.Size = new System.Drawing.Size(253, 27);
            this.chkMultiProfile.TabIndex = 115;
            this.chkMultiProfile.Text = "Allow BriveDor only for current profile (test)";
            this.chkMultiProfile.UseVisualStyleBackColor = false;
            // 
            // allowCurrentProfLock
            // 
            this.allowCurrentProfLock.BackColor = System.Drawing.Color.Transparent;
            this.allowCurrentProfLock.Image = ((System.Drawing.Image)(resources.GetObject("allowCurrentProfLock.Image")));
            this.allowCurrentProfLock.Location = new System.Drawing.Point(284, 10);
            this.allowCurrentProfLock.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.allowCurrentProfLock.Name = "allowCurrentProfLock";
            this.allowCurrentProfLock.Size = new System.Drawing.Size(10, 12);
            this.allowCurrentProfLock.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.allowCurrentProfLock.TabIndex = 120;
            this.allowCurrentProfLock.TabStop = false;
            this.allowCurrentProfLock.Visible = false;
            this.allowCurrentProfLock.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.allowCurrentProfLock.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // pictMultiProfileHelp
            // 
            this.pictMultiProfileHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictMultiProfileHelp.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictMultiProfileHelp.Location = new System.Drawing.Point(267, 11);
            this.pictMultiProfileHelp.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pictMultiProfileHelp.Name = "pictMultiProfileHelp";
            this.pictMultiProfileHelp.Size = new System.Drawing.Size(11, 11);
            this.pictMultiProfileHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictMultiProfileHelp.TabIndex = 116;
            this.pictMultiProfileHelp.TabStop = false;
            this.pictMultiProfileHelp.Click += new System.EventHandler(this.pictMultiProfileHelp_Click);
            // 
            // chk7DaysAlert
            // 
            this.chk7DaysAlert.AutoCheck = false;
            this.chk7DaysAlert.AutoSize = true;
            this.chk7DaysAlert.BackColor = System.Drawing.Color.Transparent;
            this.chk7DaysAlert.Checked = true;
            this.chk7DaysAlert.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk7DaysAlert.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chk7DaysAlert.Location = new System.Drawing.Point(27, 158);
            this.chk7DaysAlert.Margin = new System.Windows.Forms.Padding(25, 3, 0, 0);
            this.chk7DaysAlert.Name = "chk7DaysAlert";
            this.chk7DaysAlert.Size = new System.Drawing.Size(265, 20);
            this.chk7DaysAlert.TabIndex = 106;
            this.chk7DaysAlert.Text = "Alert me if the scheduled backup fails for";
            this.chk7DaysAlert.UseVisualStyleBackColor = false;
            this.chk7DaysAlert.MouseHover += new System.EventHandler(this.CheckBoxesMouseHover);
            // 
            // pictAlertDis
            // 
            this.pictAlertDis.BackColor = System.Drawing.Color.Transparent;
            this.pictAlertDis.Image = ((System.Drawing.Image)(resources.GetObject("pictAlertDis.Image")));
            this.pictAlertDis.Location = new System.Drawing.Point(367, 162);
            this.pictAlertDis.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.pictAlertDis.Name = "pictAlertDis";
            this.pictAlertDis.Size = new System.Drawing.Size(10, 12);
            this.pictAlertDis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictAlertDis.TabIndex = 110;
            this.pictAlertDis.TabStop = false;
            this.pictAlertDis.Visible = false;
            this.pictAlertDis.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.pictAlertDis.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // chkRestoreDest
            // 
            this.chkRestoreDest.AutoSize = true;
            this.chkRestoreDest.BackColor = System.Drawing.Color.Transparent;
            this.chkRestoreDest.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkRestoreDest.Location = new System.Drawing.Point(27, 128);
            this.chkRestoreDest.Margin = new System.Windows.Forms.Padding(25, 3, 0, 3);
            this.chkRestoreDest.Name = "chkRestoreDest";
            this.chkRestoreDest.Size = new System.Drawing.Size(296, 20);
            this.chkRestoreDest.TabIndex = 113;
            this.chkRestoreDest.Text = "Ask where to save files / folders before restore";
            this.chkRestoreDest.UseVisualStyleBackColor = false;
            this.chkRestoreDest.MouseHover += new System.EventHandler(this.CheckBoxesMouseHover);
            // 
            // UpDnNotify
            // 
            this.UpDnNotify.AutoSize = true;
            this.UpDnNotify.BackColor = System.Drawing.SystemColors.Window;
            this.UpDnNotify.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.UpDnNotify.Location = new System.Drawing.Point(274, 158);
            this.UpDnNotify.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.UpDnNotify.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.UpDnNotify.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpDnNotify.Name = "UpDnNotify";
            this.UpDnNotify.Size = new System.Drawing.Size(42, 21);
            this.UpDnNotify.TabIndex = 107;
            this.UpDnNotify.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.UpDnNotify.ValueChanged += new System.EventHandler(this.UpDnNotify_ValueChanged);
            this.UpDnNotify.Leave += new System.EventHandler(this.UpDnNotify_Leave);
            // 
            // pictRestoreHelp
            // 
            this.pictRestoreHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictRestoreHelp.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictRestoreHelp.Location = new System.Drawing.Point(308, 131);
            this.pictRestoreHelp.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pictRestoreHelp.Name = "pictRestoreHelp";
            this.pictRestoreHelp.Size = new System.Drawing.Size(11, 11);
            this.pictRestoreHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictRestoreHelp.TabIndex = 114;
            this.pictRestoreHelp.TabStop = false;
            this.pictRestoreHelp.Click += new System.EventHandler(this.pictRestoreHelp_Click);
            // 
            // pictAlert7days
            // 
            this.pictAlert7days.BackColor = System.Drawing.Color.Transparent;
            this.pictAlert7days.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictAlert7days.Location = new System.Drawing.Point(350, 164);
            this.pictAlert7days.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.pictAlert7days.Name = "pictAlert7days";
            this.pictAlert7days.Size = new System.Drawing.Size(11, 11);
            this.pictAlert7days.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictAlert7days.TabIndex = 109;
            this.pictAlert7days.TabStop = false;
            this.pictAlert7days.Click += new System.EventHandler(this.pictAlert7days_Click);
            // 
            // chkIgnoreErrors
            // 
            this.chkIgnoreErrors.AutoSize = true;
            this.chkIgnoreErrors.BackColor = System.Drawing.Color.Transparent;
            this.chkIgnoreErrors.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkIgnoreErrors.Location = new System.Drawing.Point(27, 97);
            this.chkIgnoreErrors.Margin = new System.Windows.Forms.Padding(25, 3, 0, 3);
            this.chkIgnoreErrors.Name = "chkIgnoreErrors";
            this.chkIgnoreErrors.Size = new System.Drawing.Size(346, 27);
            this.chkIgnoreErrors.TabIndex = 112;
            this.chkIgnoreErrors.Text = "Ignore file / folder level access rights / permission errors";
            this.chkIgnoreErrors.UseVisualStyleBackColor = false;
            this.chkIgnoreErrors.MouseHover += new System.EventHandler(this.CheckBoxesMouseHover);
            // 
            // lblAlertMsg
            // 
            this.lblAlertMsg.AutoSize = true;
            this.lblAlertMsg.BackColor = System.Drawing.Color.Transparent;
            this.lblAlertMsg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblAlertMsg.Location = new System.Drawing.Point(314, 160);
            this.lblAlertMsg.Margin = new System.Windows.Forms.Padding(3, 5, 0, 0);
            this.lblAlertMsg.Name = "lblAlertMsg";
            this.lblAlertMsg.Size = new System.Drawing.Size(36, 16);
            this.lblAlertMsg.TabIndex = 108;
            this.lblAlertMsg.Text = "days";
            // 
            // pictRestoreDis
            // 
            this.pictRestoreDis.BackColor = System.Drawing.Color.Transparent;
            this.pictRestoreDis.Image = ((System.Drawing.Image)(resources.GetObject("pictRestoreDis.Image")));
            this.pictRestoreDis.Location = new System.Drawing.Point(325, 131);
            this.pictRestoreDis.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pictRestoreDis.Name = "pictRestoreDis";
            this.pictRestoreDis.Size = new System.Drawing.Size(10, 12);
            this.pictRestoreDis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictRestoreDis.TabIndex = 115;
            this.pictRestoreDis.TabStop = false;
            this.pictRestoreDis.Visible = false;
            this.pictRestoreDis.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.pictRestoreDis.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // pictIgnoreErrorsHelp
            // 
            this.pictIgnoreErrorsHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictIgnoreErrorsHelp.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictIgnoreErrorsHelp.Location = new System.Drawing.Point(363, 99);
            this.pictIgnoreErrorsHelp.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pictIgnoreErrorsHelp.Name = "pictIgnoreErrorsHelp";
            this.pictIgnoreErrorsHelp.Size = new System.Drawing.Size(11, 11);
            this.pictIgnoreErrorsHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictIgnoreErrorsHelp.TabIndex = 111;
            this.pictIgnoreErrorsHelp.TabStop = false;
            this.pictIgnoreErrorsHelp.Click += new System.EventHandler(this.pictIgnoreErrorsHelp_Click);
            // 
            // chkFailPerc
            // 
            this.chkFailPerc.AutoCheck = false;
            this.chkFailPerc.AutoSize = true;
            this.chkFailPerc.BackColor = System.Drawing.Color.Transparent;
            this.chkFailPerc.Checked = true;
            this.chkFailPerc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFailPerc.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkFailPerc.Location = new System.Drawing.Point(27, 68);
            this.chkFailPerc.Margin = new System.Windows.Forms.Padding(25, 3, 0, 0);
            this.chkFailPerc.Name = "chkFailPerc";
            this.chkFailPerc.Size = new System.Drawing.Size(390, 20);
            this.chkFailPerc.TabIndex = 111;
            this.chkFailPerc.Text = "Notify as \'Failure\' if the total files failed for backup is more than";
            this.chkFailPerc.UseVisualStyleBackColor = false;
            // 
            // pictIgnoreErrorsDis
            // 
            this.pictIgnoreErrorsDis.BackColor = System.Drawing.Color.Transparent;
            this.pictIgnoreErrorsDis.Image = ((System.Drawing.Image)(resources.GetObject("pictIgnoreErrorsDis.Image")));
            this.pictIgnoreErrorsDis.Location = new System.Drawing.Point(380, 99);
            this.pictIgnoreErrorsDis.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pictIgnoreErrorsDis.Name = "pictIgnoreErrorsDis";
            this.pictIgnoreErrorsDis.Size = new System.Drawing.Size(10, 12);
            this.pictIgnoreErrorsDis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictIgnoreErrorsDis.TabIndex = 113;
            this.pictIgnoreErrorsDis.TabStop = false;
            this.pictIgnoreErrorsDis.Visible = false;
            this.pictIgnoreErrorsDis.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.pictIgnoreErrorsDis.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // UpDnFailPerc
            // 
            this.UpDnFailPerc.AutoSize = true;
            this.UpDnFailPerc.BackColor = System.Drawing.SystemColors.Window;
            this.UpDnFailPerc.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.UpDnFailPerc.Location = new System.Drawing.Point(394, 68);
            this.UpDnFailPerc.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.UpDnFailPerc.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.UpDnFailPerc.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpDnFailPerc.Name = "UpDnFailPerc";
            this.UpDnFailPerc.Size = new System.Drawing.Size(42, 21);
            this.UpDnFailPerc.TabIndex = 112;
            this.UpDnFailPerc.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.UpDnFailPerc.ValueChanged += new System.EventHandler(this.UpDnFailPerc_ValueChanged);
            this.UpDnFailPerc.Leave += new System.EventHandler(this.UpDnFailPerc_Leave);
            // 
            // chkEnableAutoUpdate
            // 
            this.chkEnableAutoUpdate.AutoSize = true;
            this.chkEnableAutoUpdate.BackColor = System.Drawing.Color.Transparent;
            this.chkEnableAutoUpdate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkEnableAutoUpdate.Location = new System.Drawing.Point(27, 39);
            this.chkEnableAutoUpdate.Margin = new System.Windows.Forms.Padding(25, 3, 0, 3);
            this.chkEnableAutoUpdate.Name = "chkEnableAutoUpdate";
            this.chkEnableAutoUpdate.Size = new System.Drawing.Size(183, 20);
            this.chkEnableAutoUpdate.TabIndex = 117;
            this.chkEnableAutoUpdate.Text = "Notify for software updates";
            this.chkEnableAutoUpdate.UseVisualStyleBackColor = false;
            this.chkEnableAutoUpdate.MouseHover += new System.EventHandler(this.CheckBoxesMouseHover);
            // 
            // lblFailPerc
            // 
            this.lblFailPerc.AutoSize = true;
            this.lblFailPerc.BackColor = System.Drawing.Color.Transparent;
            this.lblFailPerc.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblFailPerc.Location = new System.Drawing.Point(434, 70);
            this.lblFailPerc.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lblFailPerc.Name = "lblFailPerc";
            this.lblFailPerc.Size = new System.Drawing.Size(176, 16);
            this.lblFailPerc.TabIndex = 113;
            this.lblFailPerc.Text = "% of the total files backed up";
            // 
            // pictEnableAutoUpdate
            // 
            this.pictEnableAutoUpdate.BackColor = System.Drawing.Color.Transparent;
            this.pictEnableAutoUpdate.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictEnableAutoUpdate.Location = new System.Drawing.Point(201, 41);
            this.pictEnableAutoUpdate.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pictEnableAutoUpdate.Name = "pictEnableAutoUpdate";
            this.pictEnableAutoUpdate.Size = new System.Drawing.Size(11, 11);
            this.pictEnableAutoUpdate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictEnableAutoUpdate.TabIndex = 118;
            this.pictEnableAutoUpdate.TabStop = false;
            this.pictEnableAutoUpdate.Click += new System.EventHandler(this.pictEnableAutoUpdate_Click);
            // 
            // pictFailPerc
            // 
            this.pictFailPerc.BackColor = System.Drawing.Color.Transparent;
            this.pictFailPerc.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictFailPerc.Location = new System.Drawing.Point(600, 72);
            this.pictFailPerc.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.pictFailPerc.Name = "pictFailPerc";
            this.pictFailPerc.Size = new System.Drawing.Size(11, 11);
            this.pictFailPerc.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictFailPerc.TabIndex = 114;
            this.pictFailPerc.TabStop = false;
            this.pictFailPerc.Click += new System.EventHandler(this.pictFailPerc_Click);
            // 
            // pictUpdateDis
            // 
            this.pictUpdateDis.BackColor = System.Drawing.Color.Transparent;
            this.pictUpdateDis.Image = ((System.Drawing.Image)(resources.GetObject("pictUpdateDis.Image")));
            this.pictUpdateDis.Location = new System.Drawing.Point(218, 41);
            this.pictUpdateDis.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pictUpdateDis.Name = "pictUpdateDis";
            this.pictUpdateDis.Size = new System.Drawing.Size(10, 12);
            this.pictUpdateDis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictUpdateDis.TabIndex = 119;
            this.pictUpdateDis.TabStop = false;
            this.pictUpdateDis.Visible = false;
            this.pictUpdateDis.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.pictUpdateDis.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // pnlMPC
            // 
            this.pnlMPC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(243)))), ((int)(((byte)(250)))));
            this.pnlMPC.Controls.Add(this.fpnl_BackupLocation);
            this.pnlMPC.Location = new System.Drawing.Point(3, 528);
            this.pnlMPC.Name = "pnlMPC";
            this.pnlMPC.Size = new System.Drawing.Size(797, 40);
            this.pnlMPC.TabIndex = 141;
            // 
            // fpnl_BackupLocation
            // 
            this.fpnl_BackupLocation.AutoSize = true;
            this.fpnl_BackupLocation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fpnl_BackupLocation.BackColor = System.Drawing.Color.Transparent;
            this.fpnl_BackupLocation.Controls.Add(this.lblBackupLocation);
            this.fpnl_BackupLocation.Controls.Add(this.txtMPCName);
            this.fpnl_BackupLocation.Controls.Add(this.btnBackupLocation);
            this.fpnl_BackupLocation.Controls.Add(this.pictBkpLocation);
            this.fpnl_BackupLocation.Location = new System.Drawing.Point(0, 3);
            this.fpnl_BackupLocation.Name = "fpnl_BackupLocation";
            this.fpnl_BackupLocation.Size = new System.Drawing.Size(514, 31);
            this.fpnl_BackupLocation.TabIndex = 129;
            this.fpnl_BackupLocation.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
            // 
            // lblBackupLocation
            // 
            this.lblBackupLocation.AutoSize = true;
            this.lblBackupLocation.BackColor = System.Drawing.Color.Transparent;
            this.lblBackupLocation.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBackupLocation.Location = new System.Drawing.Point(25, 7);
            this.lblBackupLocation.Margin = new System.Windows.Forms.Padding(25, 7, 3, 3);
            this.lblBackupLocation.Name = "lblBackupLocation";
            this.lblBackupLocation.Size = new System.Drawing.Size(233, 16);
            this.lblBackupLocation.TabIndex = 44;
            this.lblBackupLocation.Text = "Backup location on your BriveDor account";
            // 
            // txtMPCName
            // 
            this.txtMPCName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtMPCName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txtMPCName.BackColor = System.Drawing.SystemColors.Window;
            this.txtMPCName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtMPCName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtMPCName.Location = new System.Drawing.Point(264, 5);
            this.txtMPCName.Margin = new System.Windows.Forms.Padding(3, 5, 0, 0);
            this.txtMPCName.MaxLength = 64;
            this.txtMPCName.Name = "txtMPCName";
            this.txtMPCName.ShortcutsEnabled = false;
            this.txtMPCName.Size = new System.Drawing.Size(193, 21);
            this.txtMPCName.TabIndex = 97;
            this.txtMPCName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMPCName_KeyPress);
            this.txtMPCName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtMPCName_KeyUp);
            this.txtMPCName.MouseHover += new System.EventHandler(this.txtMPCName_MouseHover);
            // 
            // btnBackupLocation
            // 
            this.btnBackupLocation.AutoSize = true;
            this.btnBackupLocation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnBackupLocation.BackColor = System.Drawing.Color.Transparent;
            this.btnBackupLocation.BorderThicknes = 0;
            this.btnBackupLocation.CornerRadius.All = 4;
            this.btnBackupLocation.CornerRadius.BottomLeft = 4;
            this.btnBackupLocation.CornerRadius.BottomRight = 4;
            this.btnBackupLocation.CornerRadius.TopLeft = 4;
            this.btnBackupLocation.CornerRadius.TopRight = 4;
            this.btnBackupLocation.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnBackupLocation.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnBackupLocation.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnBackupLocation.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnBackupLocation.CustomStyle.EndPoint1 = 0;
            this.btnBackupLocation.CustomStyle.EndPoint2 = 0;
            this.btnBackupLocation.CustomStyle.HasMultiColor = false;
            this.btnBackupLocation.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnBackupLocation.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnBackupLocation.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnBackupLocation.FlatAppearance.BorderSize = 0;
            this.btnBackupLocation.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBackupLocation.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBackupLocation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackupLocation.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBackupLocation.ForeColor = System.Drawing.Color.White;
            this.btnBackupLocation.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnBackupLocation.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnBackupLocation.ImageStyle.ShowImage = false;
            this.btnBackupLocation.Location = new System.Drawing.Point(460, 3);
            this.btnBackupLocation.Name = "btnBackupLocation";
            this.btnBackupLocation.Size = new System.Drawing.Size(32, 25);
            this.btnBackupLocation.TabIndex = 103;
            this.btnBackupLocation.Text = ". . .";
            this.btnBackupLocation.UseVisualStyleBackColor = false;
            this.btnBackupLocation.Visible = false;
            this.btnBackupLocation.Click += new System.EventHandler(this.btnBackupLocation_Click);
            // 
            // pictBkpLocation
            // 
            this.pictBkpLocation.BackColor = System.Drawing.Color.Transparent;
            this.pictBkpLocation.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictBkpLocation.Location = new System.Drawing.Point(500, 10);
            this.pictBkpLocation.Margin = new System.Windows.Forms.Padding(5, 10, 3, 3);
            this.pictBkpLocation.Name = "pictBkpLocation";
            this.pictBkpLocation.Size = new System.Drawing.Size(11, 11);
            this.pictBkpLocation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictBkpLocation.TabIndex = 117;
            this.pictBkpLocation.TabStop = false;
            this.pictBkpLocation.Visible = false;
            this.pictBkpLocation.Click += new System.EventHandler(this.pictBkpLocation_Click);
            // 
            // pnlOpenFile
            // 
            this.pnlOpenFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlOpenFile.AutoSize = true;
            this.pnlOpenFile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlOpenFile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(243)))), ((int)(((byte)(250)))));
            this.pnlOpenFile.Controls.Add(this.flowLayoutPanel13);
            this.pnlOpenFile.Controls.Add(this.flowLayoutPanel14);
            this.pnlOpenFile.Location = new System.Drawing.Point(3, 574);
            this.pnlOpenFile.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.pnlOpenFile.Name = "pnlOpenFile";
            this.pnlOpenFile.Size = new System.Drawing.Size(797, 68);
            this.pnlOpenFile.TabIndex = 7;
            this.pnlOpenFile.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
            // 
            // flowLayoutPanel13
            // 
            this.flowLayoutPanel13.AutoSize = true;
            this.flowLayoutPanel13.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel13.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel13.Controls.Add(this.chkVSSforOPenfiles);
            this.flowLayoutPanel13.Controls.Add(this.pictOpenFile);
            this.flowLayoutPanel13.Controls.Add(this.picOpenBkpLock);
            this.flowLayoutPanel13.Location = new System.Drawing.Point(25, 7);
            this.flowLayoutPanel13.Name = "flowLayoutPanel13";
            this.flowLayoutPanel13.Size = new System.Drawing.Size(172, 26);
            this.flowLayoutPanel13.TabIndex = 120;
            // 
            // chkVSSforOPenfiles
            // 
            this.chkVSSforOPenfiles.AutoSize = true;
            this.chkVSSforOPenfiles.Checked = true;
            this.chkVSSforOPenfiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkVSSforOPenfiles.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkVSSforOPenfiles.Location = new System.Drawing.Point(3, 3);
            this.chkVSSforOPenfiles.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.chkVSSforOPenfiles.Name = "chkVSSforOPenfiles";
            this.chkVSSforOPenfiles.Size = new System.Drawing.Size(139, 20);
            this.chkVSSforOPenfiles.TabIndex = 95;
            this.chkVSSforOPenfiles.Text = "Open file Backup";
            this.chkVSSforOPenfiles.UseVisualStyleBackColor = true;
            this.chkVSSforOPenfiles.Click += new System.EventHandler(this.chkVSSforOPenfiles_Click);
            // 
            // pictOpenFile
            // 
            this.pictOpenFile.BackColor = System.Drawing.Color.Transparent;
            this.pictOpenFile.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictOpenFile.Location = new System.Drawing.Point(142, 6);
            this.pictOpenFile.Margin = new System.Windows.Forms.Padding(0, 6, 3, 3);
            this.pictOpenFile.Name = "pictOpenFile";
            this.pictOpenFile.Size = new System.Drawing.Size(11, 11);
            this.pictOpenFile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictOpenFile.TabIndex = 98;
            this.pictOpenFile.TabStop = false;
            this.pictOpenFile.Click += new System.EventHandler(this.pictOpenFile_Click);
            // 
            // picOpenBkpLock
            // 
            this.picOpenBkpLock.BackColor = System.Drawing.Color.Transparent;
            this.picOpenBkpLock.Image = ((System.Drawing.Image)(resources.GetObject("picOpenBkpLock.Image")));
            this.picOpenBkpLock.Location = new System.Drawing.Point(159, 5);
            this.picOpenBkpLock.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.picOpenBkpLock.Name = "picOpenBkpLock";
            this.picOpenBkpLock.Size = new System.Drawing.Size(10, 12);
            this.picOpenBkpLock.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picOpenBkpLock.TabIndex = 119;
            this.picOpenBkpLock.TabStop = false;
            this.picOpenBkpLock.Visible = false;
            this.picOpenBkpLock.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.picOpenBkpLock.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // flowLayoutPanel14
            // 
            this.flowLayoutPanel14.AutoSize = true;
            this.flowLayoutPanel14.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel14.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel14.Controls.Add(this.lblCache);
            this.flowLayoutPanel14.Controls.Add(this.txtVSStemppath);
            this.flowLayoutPanel14.Controls.Add(this.btnVSStemppath);
            this.flowLayoutPanel14.Controls.Add(this.pictOpenFileBrowse);
            this.flowLayoutPanel14.Location = new System.Drawing.Point(25, 34);
            this.flowLayoutPanel14.Name = "flowLayoutPanel14";
            this.flowLayoutPanel14.Size = new System.Drawing.Size(390, 31);
            this.flowLayoutPanel14.TabIndex = 120;
            // 
            // lblCache
            // 
            this.lblCache.AutoSize = true;
            this.lblCache.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblCache.Location = new System.Drawing.Point(3, 7);
            this.lblCache.Margin = new System.Windows.Forms.Padding(3, 7, 0, 0);
            this.lblCache.Name = "lblCache";
            this.lblCache.Size = new System.Drawing.Size(45, 16);
            this.lblCache.TabIndex = 97;
            this.lblCache.Text = "Cache";
            // 
            // txtVSStemppath
            // 
            this.txtVSStemppath.BackColor = System.Drawing.Color.White;
            this.txtVSStemppath.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtVSStemppath.Location = new System.Drawing.Point(51, 5);
            this.txtVSStemppath.Margin = new System.Windows.Forms.Padding(3, 5, 0, 0);
            this.txtVSStemppath.Name = "txtVSStemppath";
            this.txtVSStemppath.ReadOnly = true;
            this.txtVSStemppath.ShortcutsEnabled = false;
            this.txtVSStemppath.Size = new System.Drawing.Size(284, 21);
            this.txtVSStemppath.TabIndex = 96;
            // 
            // btnVSStemppath
            // 
            this.btnVSStemppath.AutoSize = true;
            this.btnVSStemppath.BackColor = System.Drawing.Color.Transparent;
            this.btnVSStemppath.BorderThicknes = 0;
            this.btnVSStemppath.CornerRadius.All = 4;
            this.btnVSStemppath.CornerRadius.BottomLeft = 4;
            this.btnVSStemppath.CornerRadius.BottomRight = 4;
            this.btnVSStemppath.CornerRadius.TopLeft = 4;
            this.btnVSStemppath.CornerRadius.TopRight = 4;
            this.btnVSStemppath.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnVSStemppath.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnVSStemppath.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnVSStemppath.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnVSStemppath.CustomStyle.EndPoint1 = 0;
            this.btnVSStemppath.CustomStyle.EndPoint2 = 0;
            this.btnVSStemppath.CustomStyle.HasMultiColor = false;
            this.btnVSStemppath.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnVSStemppath.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnVSStemppath.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnVSStemppath.FlatAppearance.BorderSize = 0;
            this.btnVSStemppath.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnVSStemppath.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnVSStemppath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVSStemppath.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnVSStemppath.ForeColor = System.Drawing.Color.White;
            this.btnVSStemppath.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnVSStemppath.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnVSStemppath.ImageStyle.ShowImage = false;
            this.btnVSStemppath.Location = new System.Drawing.Point(338, 3);
            this.btnVSStemppath.Name = "btnVSStemppath";
            this.btnVSStemppath.Size = new System.Drawing.Size(32, 25);
            this.btnVSStemppath.TabIndex = 100;
            this.btnVSStemppath.Text = ". . .";
            this.btnVSStemppath.UseVisualStyleBackColor = false;
            this.btnVSStemppath.Click += new System.EventHandler(this.btnVSStemppath_Click);
            // 
            // pictOpenFileBrowse
            // 
            this.pictOpenFileBrowse.BackColor = System.Drawing.Color.Transparent;
            this.pictOpenFileBrowse.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictOpenFileBrowse.Location = new System.Drawing.Point(376, 8);
            this.pictOpenFileBrowse.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.pictOpenFileBrowse.Name = "pictOpenFileBrowse";
            this.pictOpenFileBrowse.Size = new System.Drawing.Size(11, 11);
            this.pictOpenFileBrowse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictOpenFileBrowse.TabIndex = 99;
            this.pictOpenFileBrowse.TabStop = false;
            this.pictOpenFileBrowse.Click += new System.EventHandler(this.pictOpenFileBrowse_Click);
            // 
            // pnlExclude
            // 
            this.pnlExclude.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(243)))), ((int)(((byte)(250)))));
            this.pnlExclude.Controls.Add(this.lvwExclFullPath);
            this.pnlExclude.Controls.Add(this.lvwExclPartPath);
            this.pnlExclude.Controls.Add(this.flowLyt_RadioButtons);
            this.pnlExclude.Controls.Add(this.lblExclInfo);
            this.pnlExclude.Controls.Add(this.flowLayoutPanel12);
            this.pnlExclude.Location = new System.Drawing.Point(3, 650);
            this.pnlExclude.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.pnlExclude.Name = "pnlExclude";
            this.pnlExclude.Size = new System.Drawing.Size(594, 367);
            this.pnlExclude.TabIndex = 135;
            this.pnlExclude.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
            // 
            // lvwExclFullPath
            // 
            this.lvwExclFullPath.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.lvwExclFullPath.AllowColumnReorder = true;
            this.lvwExclFullPath.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwExclFullPath.BackColor = System.Drawing.SystemColors.Window;
            this.lvwExclFullPath.CheckBoxes = true;
            this.lvwExclFullPath.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colmn1});
            this.lvwExclFullPath.ContextMenuStrip = this.mnu_lvwExclFullPath;
            this.lvwExclFullPath.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvwExclFullPath.FullRowSelect = true;
            this.lvwExclFullPath.GridLines = true;
            this.lvwExclFullPath.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvwExclFullPath.Location = new System.Drawing.Point(20, 70);
            this.lvwExclFullPath.Name = "lvwExclFullPath";
            this.lvwExclFullPath.ShowGroups = false;
            this.lvwExclFullPath.Size = new System.Drawing.Size(500, 260);
            this.lvwExclFullPath.TabIndex = 128;
            this.lvwExclFullPath.UseCompatibleStateImageBehavior = false;
            this.lvwExclFullPath.View = System.Windows.Forms.View.Details;
            this.lvwExclFullPath.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwExclFullPath_ColumnClick);
            this.lvwExclFullPath.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvwExclFullPath_KeyUp);
            // 
            // colmn1
            // 
            this.colmn1.Text = "Files / Folders with full path names";
            this.colmn1.Width = 1200;
            // 
            // mnu_lvwExclFullPath
            // 
            this.mnu_lvwExclFullPath.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mnu_lvwExclFullPath.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuExclInsertFullPathFile,
            this.mnuExclDeleteFullPath});
            this.mnu_lvwExclFullPath.Name = "mnu_lvwExclFullPath";
            this.mnu_lvwExclFullPath.Size = new System.Drawing.Size(214, 56);
            // 
            // mnuExclInsertFullPathFile
            // 
            this.mnuExclInsertFullPathFile.Image = ((System.Drawing.Image)(resources.GetObject("mnuExclInsertFullPathFile.Image")));
            this.mnuExclInsertFullPathFile.Name = "mnuExclInsertFullPathFile";
            this.mnuExclInsertFullPathFile.Size = new System.Drawing.Size(213, 26);
            this.mnuExclInsertFullPathFile.Text = "Insert Files / Folders";
            this.mnuExclInsertFullPathFile.Click += new System.EventHandler(this.mnuExclInsertFullPathFile_Click);
            // 
            // mnuExclDeleteFullPath
            // 
            this.mnuExclDeleteFullPath.Image = ((System.Drawing.Image)(resources.GetObject("mnuExclDeleteFullPath.Image")));
            this.mnuExclDeleteFullPath.Name = "mnuExclDeleteFullPath";
            this.mnuExclDeleteFullPath.Size = new System.Drawing.Size(213, 26);
            this.mnuExclDeleteFullPath.Text = "Delete";
            this.mnuExclDeleteFullPath.Click += new System.EventHandler(this.mnuExclDeleteFullPath_Click);
            // 
            // lvwExclPartPath
            // 
            this.lvwExclPartPath.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.lvwExclPartPath.AllowColumnReorder = true;
            this.lvwExclPartPath.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwExclPartPath.CheckBoxes = true;
            this.lvwExclPartPath.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvwExclPartPath.ContextMenuStrip = this.mnu_lvwExclPartPath;
            this.lvwExclPartPath.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvwExclPartPath.FullRowSelect = true;
            this.lvwExclPartPath.GridLines = true;
            this.lvwExclPartPath.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvwExclPartPath.LabelEdit = true;
            this.lvwExclPartPath.Location = new System.Drawing.Point(20, 70);
            this.lvwExclPartPath.Name = "lvwExclPartPath";
            this.lvwExclPartPath.ShowGroups = false;
            this.lvwExclPartPath.Size = new System.Drawing.Size(500, 260);
            this.lvwExclPartPath.TabIndex = 127;
            this.lvwExclPartPath.UseCompatibleStateImageBehavior = false;
            this.lvwExclPartPath.View = System.Windows.Forms.View.Details;
            this.lvwExclPartPath.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwExclPartPath_ColumnClick);
            this.lvwExclPartPath.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvwExclPartPath_KeyUp);
            this.lvwExclPartPath.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvwExclPartPath_MouseUp);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Files / Folders with partial names";
            this.columnHeader1.Width = 1200;
            // 
            // mnu_lvwExclPartPath
            // 
            this.mnu_lvwExclPartPath.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mnu_lvwExclPartPath.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuExclInserPartPathFile,
            this.mnuExclInsertPartPathDir,
            this.mnuExclDeletePartPath});
            this.mnu_lvwExclPartPath.Name = "mnu_lvwFileFullPath";
            this.mnu_lvwExclPartPath.Size = new System.Drawing.Size(251, 82);
            // 
            // mnuExclInserPartPathFile
            // 
            this.mnuExclInserPartPathFile.Image = ((System.Drawing.Image)(resources.GetObject("mnuExclInserPartPathFile.Image")));
            this.mnuExclInserPartPathFile.Name = "mnuExclInserPartPathFile";
            this.mnuExclInserPartPathFile.Size = new System.Drawing.Size(250, 26);
            this.mnuExclInserPartPathFile.Text = "Insert partial file name";
            this.mnuExclInserPartPathFile.Click += new System.EventHandler(this.mnuExclInserPartPathFile_Click);
            // 
            // mnuExclInsertPartPathDir
            // 
            this.mnuExclInsertPartPathDir.Image = ((System.Drawing.Image)(resources.GetObject("mnuExclInsertPartPathDir.Image")));
            this.mnuExclInsertPartPathDir.Name = "mnuExclInsertPartPathDir";
            this.mnuExclInsertPartPathDir.Size = new System.Drawing.Size(250, 26);
            this.mnuExclInsertPartPathDir.Text = "Insert partial folder name";
            this.mnuExclInsertPartPathDir.Click += new System.EventHandler(this.mnuExclInsertPartPathDir_Click);
            // 
            // mnuExclDeletePartPath
            // 
            this.mnuExclDeletePartPath.Image = ((System.Drawing.Image)(resources.GetObject("mnuExclDeletePartPath.Image")));
            this.mnuExclDeletePartPath.Name = "mnuExclDeletePartPath";
            this.mnuExclDeletePartPath.Size = new System.Drawing.Size(250, 26);
            this.mnuExclDeletePartPath.Text = "Delete";
            this.mnuExclDeletePartPath.Click += new System.EventHandler(this.mnuExclDeletePartPath_Click);
            // 
            // flowLyt_RadioButtons
            // 
            this.flowLyt_RadioButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLyt_RadioButtons.AutoSize = true;
            this.flowLyt_RadioButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLyt_RadioButtons.BackColor = System.Drawing.Color.Transparent;
            this.flowLyt_RadioButtons.Controls.Add(this.PREF_EXCLUDE_LSTVIEW_HEADER1);
            this.flowLyt_RadioButtons.Controls.Add(this.PREF_EXCLUDE_LSTVIEW_HEADER2);
            this.flowLyt_RadioButtons.Location = new System.Drawing.Point(21, 36);
            this.flowLyt_RadioButtons.Name = "flowLyt_RadioButtons";
            this.flowLyt_RadioButtons.Size = new System.Drawing.Size(499, 26);
            this.flowLyt_RadioButtons.TabIndex = 126;
            this.flowLyt_RadioButtons.WrapContents = false;
            // 
            // PREF_EXCLUDE_LSTVIEW_HEADER1
            // 
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.AutoSize = true;
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.BackColor = System.Drawing.Color.Transparent;
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.Checked = true;
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.Location = new System.Drawing.Point(10, 3);
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.Name = "PREF_EXCLUDE_LSTVIEW_HEADER1";
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.Size = new System.Drawing.Size(242, 20);
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.TabIndex = 1;
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.TabStop = true;
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.Text = "Files / folders with full path names";
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.UseVisualStyleBackColor = false;
            this.PREF_EXCLUDE_LSTVIEW_HEADER1.CheckedChanged += new System.EventHandler(this.rbFullPathExclude_CheckedChanged);
            // 
            // PREF_EXCLUDE_LSTVIEW_HEADER2
            // 
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.AutoSize = true;
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.BackColor = System.Drawing.Color.Transparent;
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.Location = new System.Drawing.Point(265, 3);
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.Name = "PREF_EXCLUDE_LSTVIEW_HEADER2";
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.Size = new System.Drawing.Size(231, 20);
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.TabIndex = 2;
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.Text = "Files / folders with partial names";
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.UseVisualStyleBackColor = false;
            this.PREF_EXCLUDE_LSTVIEW_HEADER2.CheckedChanged += new System.EventHandler(this.rbPartialPathExclude_CheckedChanged);
            // 
            // lblExclInfo
            // 
            this.lblExclInfo.AutoSize = true;
            this.lblExclInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblExclInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(137)))), ((int)(((byte)(137)))));
            this.lblExclInfo.Location = new System.Drawing.Point(18, 337);
            this.lblExclInfo.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblExclInfo.Name = "lblExclInfo";
            this.lblExclInfo.Size = new System.Drawing.Size(201, 16);
            this.lblExclInfo.TabIndex = 123;
            this.lblExclInfo.Text = "*Right click to add / delete items.";
            // 
            // flowLayoutPanel12
            // 
            this.flowLayoutPanel12.Controls.Add(this.lblExclTitle);
            this.flowLayoutPanel12.Controls.Add(this.pictExclHelp);
            this.flowLayoutPanel12.Controls.Add(this.pictExclDis);
            this.flowLayoutPanel12.Location = new System.Drawing.Point(21, 10);
            this.flowLayoutPanel12.Name = "flowLayoutPanel12";
            this.flowLayoutPanel12.Size = new System.Drawing.Size(522, 20);
            this.flowLayoutPanel12.TabIndex = 120;
            // 
            // lblExclTitle
            // 
            this.lblExclTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExclTitle.AutoSize = true;
            this.lblExclTitle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblExclTitle.Location = new System.Drawing.Point(3, 1);
            this.lblExclTitle.Margin = new System.Windows.Forms.Padding(3, 1, 0, 0);
            this.lblExclTitle.Name = "lblExclTitle";
            this.lblExclTitle.Size = new System.Drawing.Size(251, 19);
            this.lblExclTitle.TabIndex = 43;
            this.lblExclTitle.Text = "Exclude files / folders from backup";
            // 
            // pictExclHelp
            // 
            this.pictExclHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictExclHelp.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictExclHelp.Location = new System.Drawing.Point(257, 5);
            this.pictExclHelp.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pictExclHelp.Name = "pictExclHelp";
            this.pictExclHelp.Size = new System.Drawing.Size(11, 11);
            this.pictExclHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictExclHelp.TabIndex = 44;
            this.pictExclHelp.TabStop = false;
            this.pictExclHelp.Click += new System.EventHandler(this.pictExclHelp_Click);
            // 
            // pictExclDis
            // 
            this.pictExclDis.BackColor = System.Drawing.Color.Transparent;
            this.pictExclDis.Image = ((System.Drawing.Image)(resources.GetObject("pictExclDis.Image")));
            this.pictExclDis.Location = new System.Drawing.Point(274, 5);
            this.pictExclDis.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pictExclDis.Name = "pictExclDis";
            this.pictExclDis.Size = new System.Drawing.Size(10, 12);
            this.pictExclDis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictExclDis.TabIndex = 116;
            this.pictExclDis.TabStop = false;
            this.pictExclDis.Visible = false;
            this.pictExclDis.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.pictExclDis.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // pnlBWThrottle
            // 
            this.pnlBWThrottle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBWThrottle.AutoSize = true;
            this.pnlBWThrottle.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlBWThrottle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(243)))), ((int)(((byte)(250)))));
            this.pnlBWThrottle.Controls.Add(this.flowLayoutPanel7);
            this.pnlBWThrottle.Controls.Add(this.flowLayoutPanel4);
            this.pnlBWThrottle.Controls.Add(this.flowLayoutPanel5);
            this.pnlBWThrottle.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pnlBWThrottle.Location = new System.Drawing.Point(3, 1025);
            this.pnlBWThrottle.Name = "pnlBWThrottle";
            this.pnlBWThrottle.Size = new System.Drawing.Size(797, 111);
            this.pnlBWThrottle.TabIndex = 138;
            this.pnlBWThrottle.WrapContents = false;
            this.pnlBWThrottle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
            // 
            // flowLayoutPanel7
            // 
            this.flowLayoutPanel7.AutoSize = true;
            this.flowLayoutPanel7.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel7.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel7.Controls.Add(this.lblBWThrottle);
            this.flowLayoutPanel7.Controls.Add(this.pictBW);
            this.flowLayoutPanel7.Controls.Add(this.pictBWDis);
            this.flowLayoutPanel7.Controls.Add(this.chkbandwidth);
            this.flowLayoutPanel7.Controls.Add(this.pictAutoPause);
            this.flowLayoutPanel7.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel7.Name = "flowLayoutPanel7";
            this.flowLayoutPanel7.Size = new System.Drawing.Size(367, 27);
            this.flowLayoutPanel7.TabIndex = 55;
            // 
            // lblBWThrottle
            // 
            this.lblBWThrottle.AutoSize = true;
            this.lblBWThrottle.BackColor = System.Drawing.Color.Transparent;
            this.lblBWThrottle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBWThrottle.Location = new System.Drawing.Point(25, 5);
            this.lblBWThrottle.Margin = new System.Windows.Forms.Padding(25, 5, 3, 0);
            this.lblBWThrottle.Name = "lblBWThrottle";
            this.lblBWThrottle.Size = new System.Drawing.Size(138, 16);
            this.lblBWThrottle.TabIndex = 45;
            this.lblBWThrottle.Text = "Bandwidth throttle";
            // 
            // pictBW
            // 
            this.pictBW.BackColor = System.Drawing.Color.Transparent;
            this.pictBW.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictBW.Location = new System.Drawing.Point(169, 7);
            this.pictBW.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.pictBW.Name = "pictBW";
            this.pictBW.Size = new System.Drawing.Size(11, 11);
            this.pictBW.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictBW.TabIndex = 48;
            this.pictBW.TabStop = false;
            this.pictBW.Visible = false;
            this.pictBW.Click += new System.EventHandler(this.pictBW_Click);
            // 
            // pictBWDis
            // 
            this.pictBWDis.BackColor = System.Drawing.Color.Transparent;
            this.pictBWDis.Image = ((System.Drawing.Image)(resources.GetObject("pictBWDis.Image")));
            this.pictBWDis.Location = new System.Drawing.Point(186, 7);
            this.pictBWDis.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.pictBWDis.Name = "pictBWDis";
            this.pictBWDis.Size = new System.Drawing.Size(10, 12);
            this.pictBWDis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictBWDis.TabIndex = 114;
            this.pictBWDis.TabStop = false;
            this.pictBWDis.Visible = false;
            this.pictBWDis.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.pictBWDis.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // chkbandwidth
            // 
            this.chkbandwidth.AutoSize = true;
            this.chkbandwidth.BackColor = System.Drawing.Color.Transparent;
            this.chkbandwidth.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkbandwidth.Location = new System.Drawing.Point(249, 4);
            this.chkbandwidth.Margin = new System.Windows.Forms.Padding(50, 4, 3, 3);
            this.chkbandwidth.Name = "chkbandwidth";
            this.chkbandwidth.Size = new System.Drawing.Size(98, 20);
            this.chkbandwidth.TabIndex = 9;
            this.chkbandwidth.Text = "Auto-Pause";
            this.chkbandwidth.UseVisualStyleBackColor = false;
            this.chkbandwidth.CheckedChanged += new System.EventHandler(this.chkbandwidth_CheckedChanged);
            // 
            // pictAutoPause
            // 
            this.pictAutoPause.BackColor = System.Drawing.Color.Transparent;
            this.pictAutoPause.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictAutoPause.Location = new System.Drawing.Point(353, 7);
            this.pictAutoPause.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.pictAutoPause.Name = "pictAutoPause";
            this.pictAutoPause.Size = new System.Drawing.Size(11, 11);
            this.pictAutoPause.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictAutoPause.TabIndex = 46;
            this.pictAutoPause.TabStop = false;
            this.pictAutoPause.Click += new System.EventHandler(this.pictAutoPause_Click);
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.AutoSize = true;
            this.flowLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel4.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel4.Controls.Add(this.lblBW1);
            this.flowLayoutPanel4.Controls.Add(this.sliderBandwidth);
            this.flowLayoutPanel4.Controls.Add(this.lablBandWidth);
            this.flowLayoutPanel4.Location = new System.Drawing.Point(3, 36);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.Size = new System.Drawing.Size(424, 33);
            this.flowLayoutPanel4.TabIndex = 56;
            // 
            // lblBW1
            // 
            this.lblBW1.AutoSize = true;
            this.lblBW1.BackColor = System.Drawing.Color.Transparent;
            this.lblBW1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBW1.Location = new System.Drawing.Point(25, 5);
            this.lblBW1.Margin = new System.Windows.Forms.Padding(25, 5, 3, 0);
            this.lblBW1.Name = "lblBW1";
            this.lblBW1.Size = new System.Drawing.Size(65, 16);
            this.lblBW1.TabIndex = 39;
            this.lblBW1.Text = "PC in use";
            // 
            // sliderBandwidth
            // 
            this.sliderBandwidth.AutoSize = false;
            this.sliderBandwidth.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(243)))), ((int)(((byte)(250)))));
            this.sliderBandwidth.Location = new System.Drawing.Point(96, 3);
            this.sliderBandwidth.Maximum = 100;
            this.sliderBandwidth.Minimum = 1;
            this.sliderBandwidth.MinimumSize = new System.Drawing.Size(0, 27);
            this.sliderBandwidth.Name = "sliderBandwidth";
            this.sliderBandwidth.Size = new System.Drawing.Size(278, 27);
            this.sliderBandwidth.TabIndex = 10;
            this.sliderBandwidth.TickStyle = System.Windows.Forms.TickStyle.None;
            this.sliderBandwidth.Value = 100;
            this.sliderBandwidth.Scroll += new System.EventHandler(this.sliderBandwidth_Scroll);
            // 
            // lablBandWidth
            // 
            this.lablBandWidth.AutoSize = true;
            this.lablBandWidth.BackColor = System.Drawing.Color.Transparent;
            this.lablBandWidth.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lablBandWidth.Location = new System.Drawing.Point(380, 7);
            this.lablBandWidth.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lablBandWidth.Name = "lablBandWidth";
            this.lablBandWidth.Size = new System.Drawing.Size(41, 16);
            this.lablBandWidth.TabIndex = 41;
            this.lablBandWidth.Text = "100%";
            // 
            // flowLayoutPanel5
            // 
            this.flowLayoutPanel5.AutoSize = true;
            this.flowLayoutPanel5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel5.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel5.Controls.Add(this.lblBW2);
            this.flowLayoutPanel5.Controls.Add(this.Sliderpause);
            this.flowLayoutPanel5.Controls.Add(this.lblPause);
            this.flowLayoutPanel5.Location = new System.Drawing.Point(3, 75);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.Size = new System.Drawing.Size(446, 33);
            this.flowLayoutPanel5.TabIndex = 57;
            // 
            // lblBW2
            // 
            this.lblBW2.AutoSize = true;
            this.lblBW2.BackColor = System.Drawing.Color.Transparent;
            this.lblBW2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBW2.Location = new System.Drawing.Point(25, 5);
            this.lblBW2.Margin = new System.Windows.Forms.Padding(25, 5, 3, 0);
            this.lblBW2.Name = "lblBW2";
            this.lblBW2.Size = new System.Drawing.Size(87, 16);
            this.lblBW2.TabIndex = 40;
            this.lblBW2.Text = "PC not in use";
            this.lblBW2.Visible = false;
            // 
            // Sliderpause
            // 
            this.Sliderpause.AutoSize = false;
            this.Sliderpause.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(243)))), ((int)(((byte)(250)))));
            this.Sliderpause.Location = new System.Drawing.Point(118, 3);
            this.Sliderpause.Maximum = 100;
            this.Sliderpause.Minimum = 1;
            this.Sliderpause.MinimumSize = new System.Drawing.Size(0, 27);
            this.Sliderpause.Name = "Sliderpause";
            this.Sliderpause.Size = new System.Drawing.Size(278, 27);
            this.Sliderpause.TabIndex = 11;
            this.Sliderpause.TickStyle = System.Windows.Forms.TickStyle.None;
            this.Sliderpause.Value = 100;
            this.Sliderpause.Visible = false;
            this.Sliderpause.Scroll += new System.EventHandler(this.Sliderpause_Scroll);
            // 
            // lblPause
            // 
            this.lblPause.AutoSize = true;
            this.lblPause.BackColor = System.Drawing.Color.Transparent;
            this.lblPause.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblPause.Location = new System.Drawing.Point(402, 7);
            this.lblPause.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblPause.Name = "lblPause";
            this.lblPause.Size = new System.Drawing.Size(41, 16);
            this.lblPause.TabIndex = 42;
            this.lblPause.Text = "100%";
            this.lblPause.Visible = false;
            // 
            // flowPnlCpuThrottling
            // 
            this.flowPnlCpuThrottling.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.flowPnlCpuThrottling.AutoSize = true;
            this.flowPnlCpuThrottling.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowPnlCpuThrottling.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(243)))), ((int)(((byte)(250)))));
            this.flowPnlCpuThrottling.Controls.Add(this.flowLayoutPanel6);
            this.flowPnlCpuThrottling.Controls.Add(this.flowPnlThrottleCPU);
            this.flowPnlCpuThrottling.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowPnlCpuThrottling.Location = new System.Drawing.Point(3, 1137);
            this.flowPnlCpuThrottling.Name = "flowPnlCpuThrottling";
            this.flowPnlCpuThrottling.Size = new System.Drawing.Size(797, 75);
            this.flowPnlCpuThrottling.TabIndex = 126;
            // 
            // flowLayoutPanel6
            // 
            this.flowLayoutPanel6.Controls.Add(this.label3);
            this.flowLayoutPanel6.Controls.Add(this.pctCPUThrottle);
            this.flowLayoutPanel6.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel6.Name = "flowLayoutPanel6";
            this.flowLayoutPanel6.Size = new System.Drawing.Size(150, 30);
            this.flowLayoutPanel6.TabIndex = 126;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(25, 3);
            this.label3.Margin = new System.Windows.Forms.Padding(25, 3, 3, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 16);
            this.label3.TabIndex = 44;
            this.label3.Text = "CPU throttle";
            // 
            // pctCPUThrottle
            // 
            this.pctCPUThrottle.BackColor = System.Drawing.Color.Transparent;
            this.pctCPUThrottle.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pctCPUThrottle.Location = new System.Drawing.Point(115, 7);
            this.pctCPUThrottle.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.pctCPUThrottle.Name = "pctCPUThrottle";
            this.pctCPUThrottle.Size = new System.Drawing.Size(11, 11);
            this.pctCPUThrottle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pctCPUThrottle.TabIndex = 49;
            this.pctCPUThrottle.TabStop = false;
            this.pctCPUThrottle.Click += new System.EventHandler(this.pctCPUThrottle_Click);
            // 
            // flowPnlThrottleCPU
            // 
            this.flowPnlThrottleCPU.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowPnlThrottleCPU.Controls.Add(this.label2);
            this.flowPnlThrottleCPU.Controls.Add(this.trackBarCPUThrottle);
            this.flowPnlThrottleCPU.Controls.Add(this.lblThrottlePercentage);
            this.flowPnlThrottleCPU.Location = new System.Drawing.Point(3, 39);
            this.flowPnlThrottleCPU.Name = "flowPnlThrottleCPU";
            this.flowPnlThrottleCPU.Size = new System.Drawing.Size(622, 33);
            this.flowPnlThrottleCPU.TabIndex = 125;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(25, 5);
            this.label2.Margin = new System.Windows.Forms.Padding(25, 5, 3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 15);
            this.label2.TabIndex = 40;
            this.label2.Text = "Throttle Value";
            // 
            // trackBarCPUThrottle
            // 
            this.trackBarCPUThrottle.AutoSize = false;
            this.trackBarCPUThrottle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(243)))), ((int)(((byte)(250)))));
            this.trackBarCPUThrottle.Location = new System.Drawing.Point(112, 3);
            this.trackBarCPUThrottle.Maximum = 100;
            this.trackBarCPUThrottle.Minimum = 20;
            this.trackBarCPUThrottle.MinimumSize = new System.Drawing.Size(0, 27);
            this.trackBarCPUThrottle.Name = "trackBarCPUThrottle";
            this.trackBarCPUThrottle.Size = new System.Drawing.Size(278, 27);
            this.trackBarCPUThrottle.TabIndex = 11;
            this.trackBarCPUThrottle.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarCPUThrottle.Value = 100;
            this.trackBarCPUThrottle.Scroll += new System.EventHandler(this.trackBarCPUThrottle_Scroll_1);
            // 
            // lblThrottlePercentage
            // 
            this.lblThrottlePercentage.AutoSize = true;
            this.lblThrottlePercentage.BackColor = System.Drawing.Color.Transparent;
            this.lblThrottlePercentage.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblThrottlePercentage.Location = new System.Drawing.Point(396, 7);
            this.lblThrottlePercentage.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblThrottlePercentage.Name = "lblThrottlePercentage";
            this.lblThrottlePercentage.Size = new System.Drawing.Size(39, 15);
            this.lblThrottlePercentage.TabIndex = 42;
            this.lblThrottlePercentage.Text = "100%";
            // 
            // pnlMapped
            // 
            this.pnlMapped.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMapped.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlMapped.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(243)))), ((int)(((byte)(250)))));
            this.pnlMapped.Controls.Add(this.flowLayoutPanel16);
            this.pnlMapped.Controls.Add(this.flowLayoutPanel15);
            this.pnlMapped.Controls.Add(this.flowLayoutPanel20);
            this.pnlMapped.Controls.Add(this.flowLayoutPanel18);
            this.pnlMapped.Controls.Add(this.lblMessage);
            this.pnlMapped.Location = new System.Drawing.Point(3, 1142);
            this.pnlMapped.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.pnlMapped.Name = "pnlMapped";
            this.pnlMapped.Size = new System.Drawing.Size(797, 230);
            this.pnlMapped.TabIndex = 8;
            this.pnlMapped.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
            // 
            // flowLayoutPanel16
            // 
            this.flowLayoutPanel16.AutoSize = true;
            this.flowLayoutPanel16.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel16.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel16.Controls.Add(this.chkAuthentication);
            this.flowLayoutPanel16.Controls.Add(this.pictMapSetupHelp);
            this.flowLayoutPanel16.Location = new System.Drawing.Point(25, 131);
            this.flowLayoutPanel16.Name = "flowLayoutPanel16";
            this.flowLayoutPanel16.Size = new System.Drawing.Size(152, 26);
            this.flowLayoutPanel16.TabIndex = 120;
            // 
            // chkAuthentication
            // 
            this.chkAuthentication.AutoSize = true;
            this.chkAuthentication.BackColor = System.Drawing.Color.Transparent;
            this.chkAuthentication.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkAuthentication.Location = new System.Drawing.Point(3, 3);
            this.chkAuthentication.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.chkAuthentication.Name = "chkAuthentication";
            this.chkAuthentication.Size = new System.Drawing.Size(132, 20);
            this.chkAuthentication.TabIndex = 78;
            this.chkAuthentication.Text = "Authentication";
            this.chkAuthentication.UseVisualStyleBackColor = false;
            this.chkAuthentication.Click += new System.EventHandler(this.chkAuthentication_Click);
            // 
            // pictMapSetupHelp
            // 
            this.pictMapSetupHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictMapSetupHelp.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictMapSetupHelp.Location = new System.Drawing.Point(138, 6);
            this.pictMapSetupHelp.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.pictMapSetupHelp.Name = "pictMapSetupHelp";
            this.pictMapSetupHelp.Size = new System.Drawing.Size(11, 11);
            this.pictMapSetupHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictMapSetupHelp.TabIndex = 79;
            this.pictMapSetupHelp.TabStop = false;
            this.pictMapSetupHelp.Click += new System.EventHandler(this.pictMapSetupHelp_Click);
            // 
            // flowLayoutPanel15
            // 
            this.flowLayoutPanel15.AutoSize = true;
            this.flowLayoutPanel15.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel15.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel15.Controls.Add(this.lblMapDriveSetup);
            this.flowLayoutPanel15.Controls.Add(this.pictMapDriveHelp);
            this.flowLayoutPanel15.Location = new System.Drawing.Point(25, 10);
            this.flowLayoutPanel15.Name = "flowLayoutPanel15";
            this.flowLayoutPanel15.Size = new System.Drawing.Size(173, 22);
            this.flowLayoutPanel15.TabIndex = 120;
            // 
            // lblMapDriveSetup
            // 
            this.lblMapDriveSetup.AutoSize = true;
            this.lblMapDriveSetup.BackColor = System.Drawing.Color.Transparent;
            this.lblMapDriveSetup.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMapDriveSetup.Location = new System.Drawing.Point(3, 3);
            this.lblMapDriveSetup.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.lblMapDriveSetup.Name = "lblMapDriveSetup";
            this.lblMapDriveSetup.Size = new System.Drawing.Size(150, 16);
            this.lblMapDriveSetup.TabIndex = 42;
            this.lblMapDriveSetup.Text = "Mapped drive setup";
            // 
            // pictMapDriveHelp
            // 
            this.pictMapDriveHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictMapDriveHelp.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictMapDriveHelp.Location = new System.Drawing.Point(159, 5);
            this.pictMapDriveHelp.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pictMapDriveHelp.Name = "pictMapDriveHelp";
            this.pictMapDriveHelp.Size = new System.Drawing.Size(11, 11);
            this.pictMapDriveHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictMapDriveHelp.TabIndex = 43;
            this.pictMapDriveHelp.TabStop = false;
            this.pictMapDriveHelp.Click += new System.EventHandler(this.pictMapDriveHelp_Click);
            // 
            // flowLayoutPanel20
            // 
            this.flowLayoutPanel20.AutoSize = true;
            this.flowLayoutPanel20.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel20.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel20.Controls.Add(this.lblDrives);
            this.flowLayoutPanel20.Controls.Add(this.cmbMapDriveList);
            this.flowLayoutPanel20.Controls.Add(this.lblShareName);
            this.flowLayoutPanel20.Controls.Add(this.txtShareName);
            this.flowLayoutPanel20.Location = new System.Drawing.Point(25, 42);
            this.flowLayoutPanel20.Name = "flowLayoutPanel20";
            this.flowLayoutPanel20.Size = new System.Drawing.Size(538, 30);
            this.flowLayoutPanel20.TabIndex = 123;
            this.flowLayoutPanel20.WrapContents = false;
            // 
            // lblDrives
            // 
            this.lblDrives.AutoSize = true;
            this.lblDrives.BackColor = System.Drawing.Color.Transparent;
            this.lblDrives.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblDrives.Location = new System.Drawing.Point(3, 6);
            this.lblDrives.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblDrives.Name = "lblDrives";
            this.lblDrives.Size = new System.Drawing.Size(43, 16);
            this.lblDrives.TabIndex = 74;
            this.lblDrives.Text = "Drives";
            // 
            // cmbMapDriveList
            // 
            this.cmbMapDriveList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMapDriveList.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cmbMapDriveList.FormattingEnabled = true;
            this.cmbMapDriveList.Location = new System.Drawing.Point(52, 3);
            this.cmbMapDriveList.MaxDropDownItems = 25;
            this.cmbMapDriveList.Name = "cmbMapDriveList";
            this.cmbMapDriveList.Size = new System.Drawing.Size(113, 23);
            this.cmbMapDriveList.TabIndex = 73;
            this.cmbMapDriveList.SelectedIndexChanged += new System.EventHandler(this.cmbMapDriveList_SelectedIndexChanged);
            // 
            // lblShareName
            // 
            this.lblShareName.AutoSize = true;
            this.lblShareName.BackColor = System.Drawing.Color.Transparent;
            this.lblShareName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblShareName.Location = new System.Drawing.Point(238, 6);
            this.lblShareName.Margin = new System.Windows.Forms.Padding(70, 6, 3, 3);
            this.lblShareName.Name = "lblShareName";
            this.lblShareName.Size = new System.Drawing.Size(78, 16);
            this.lblShareName.TabIndex = 76;
            this.lblShareName.Text = "Share name";
            // 
            // txtShareName
            // 
            this.txtShareName.BackColor = System.Drawing.SystemColors.Window;
            this.txtShareName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtShareName.Location = new System.Drawing.Point(322, 3);
            this.txtShareName.Name = "txtShareName";
            this.txtShareName.ReadOnly = true;
            this.txtShareName.ShortcutsEnabled = false;
            this.txtShareName.Size = new System.Drawing.Size(213, 21);
            this.txtShareName.TabIndex = 75;
            // 
            // flowLayoutPanel18
            // 
            this.flowLayoutPanel18.AutoSize = true;
            this.flowLayoutPanel18.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel18.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel18.Controls.Add(this.lblUsername);
            this.flowLayoutPanel18.Controls.Add(this.txtMapUsername);
            this.flowLayoutPanel18.Controls.Add(this.lblPassword);
            this.flowLayoutPanel18.Controls.Add(this.txtMapPassword);
            this.flowLayoutPanel18.Location = new System.Drawing.Point(25, 167);
            this.flowLayoutPanel18.Name = "flowLayoutPanel18";
            this.flowLayoutPanel18.Size = new System.Drawing.Size(537, 27);
            this.flowLayoutPanel18.TabIndex = 121;
            this.flowLayoutPanel18.WrapContents = false;
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.BackColor = System.Drawing.Color.Transparent;
            this.lblUsername.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblUsername.Location = new System.Drawing.Point(3, 6);
            this.lblUsername.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(67, 16);
            this.lblUsername.TabIndex = 81;
            this.lblUsername.Text = "Username";
            // 
            // txtMapUsername
            // 
            this.txtMapUsername.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtMapUsername.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txtMapUsername.Enabled = false;
            this.txtMapUsername.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtMapUsername.Location = new System.Drawing.Point(76, 3);
            this.txtMapUsername.MaxLength = 128;
            this.txtMapUsername.Name = "txtMapUsername";
            this.txtMapUsername.ShortcutsEnabled = false;
            this.txtMapUsername.Size = new System.Drawing.Size(142, 21);
            this.txtMapUsername.TabIndex = 80;
            this.txtMapUsername.TextChanged += new System.EventHandler(this.txtMapUsername_TextChanged);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblPassword.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblPassword.Location = new System.Drawing.Point(296, 6);
            this.lblPassword.Margin = new System.Windows.Forms.Padding(75, 6, 3, 3);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(65, 16);
            this.lblPassword.TabIndex = 83;
            this.lblPassword.Text = "Password";
            // 
            // txtMapPassword
            // 
            this.txtMapPassword.Enabled = false;
            this.txtMapPassword.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtMapPassword.Location = new System.Drawing.Point(367, 3);
            this.txtMapPassword.MaxLength = 128;
            this.txtMapPassword.Name = "txtMapPassword";
            this.txtMapPassword.PasswordChar = '*';
            this.txtMapPassword.ShortcutsEnabled = false;
            this.txtMapPassword.Size = new System.Drawing.Size(167, 21);
            this.txtMapPassword.TabIndex = 82;
            this.txtMapPassword.TextChanged += new System.EventHandler(this.txtMapPassword_TextChanged);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(25, 98);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(486, 15);
            this.lblMessage.TabIndex = 77;
            this.lblMessage.Text = "Authenticate to allow the scheduled backup of the mapped drive in system Log-off" +
    " mode";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlMirrRel
            // 
            this.pnlMirrRel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMirrRel.AutoSize = true;
            this.pnlMirrRel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlMirrRel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(243)))), ((int)(((byte)(250)))));
            this.pnlMirrRel.Controls.Add(this.pnlMirrorPath);
            this.pnlMirrRel.Location = new System.Drawing.Point(3, 1380);
            this.pnlMirrRel.Name = "pnlMirrRel";
            this.pnlMirrRel.Size = new System.Drawing.Size(797, 41);
            this.pnlMirrRel.TabIndex = 132;
            this.pnlMirrRel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnl_MouseDown);
            // 
            // pnlMirrorPath
            // 
            this.pnlMirrorPath.AutoSize = true;
            this.pnlMirrorPath.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlMirrorPath.BackColor = System.Drawing.Color.Transparent;
            this.pnlMirrorPath.Controls.Add(this.chkMirrRel);
            this.pnlMirrorPath.Controls.Add(this.cmbMirrRel);
            this.pnlMirrorPath.Controls.Add(this.lblMirrorRelative2);
            this.pnlMirrorPath.Controls.Add(this.pictMirrorRelative);
            this.pnlMirrorPath.Location = new System.Drawing.Point(25, 7);
            this.pnlMirrorPath.Name = "pnlMirrorPath";
            this.pnlMirrorPath.Size = new System.Drawing.Size(287, 31);
            this.pnlMirrorPath.TabIndex = 121;
            // 
            // chkMirrRel
            // 
            this.chkMirrRel.AutoSize = true;
            this.chkMirrRel.BackColor = System.Drawing.Color.Transparent;
            this.chkMirrRel.Checked = true;
            this.chkMirrRel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMirrRel.Enabled = false;
            this.chkMirrRel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkMirrRel.Location = new System.Drawing.Point(3, 5);
            this.chkMirrRel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.chkMirrRel.Name = "chkMirrRel";
            this.chkMirrRel.Size = new System.Drawing.Size(70, 20);
            this.chkMirrRel.TabIndex = 77;
            this.chkMirrRel.Text = "Enable";
            this.chkMirrRel.UseVisualStyleBackColor = false;
            // 
            // cmbMirrRel
            // 
            this.cmbMirrRel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMirrRel.FormattingEnabled = true;
            this.cmbMirrRel.Items.AddRange(new object[] {
            "Mirror Path",
            "Relative Path"});
            this.cmbMirrRel.Location = new System.Drawing.Point(79, 3);
            this.cmbMirrRel.Name = "cmbMirrRel";
            this.cmbMirrRel.Size = new System.Drawing.Size(115, 23);
            this.cmbMirrRel.TabIndex = 76;
            this.cmbMirrRel.SelectedIndexChanged += new System.EventHandler(this.cmbMirrRel_SelectedIndexChanged);
            // 
            // lblMirrorRelative2
            // 
            this.lblMirrorRelative2.AutoSize = true;
            this.lblMirrorRelative2.BackColor = System.Drawing.Color.Transparent;
            this.lblMirrorRelative2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblMirrorRelative2.Location = new System.Drawing.Point(200, 7);
            this.lblMirrorRelative2.Margin = new System.Windows.Forms.Padding(3, 7, 0, 0);
            this.lblMirrorRelative2.Name = "lblMirrorRelative2";
            this.lblMirrorRelative2.Size = new System.Drawing.Size(68, 16);
            this.lblMirrorRelative2.TabIndex = 75;
            this.lblMirrorRelative2.Text = "for backup";
            // 
            // pictMirrorRelative
            // 
            this.pictMirrorRelative.BackColor = System.Drawing.Color.Transparent;
            this.pictMirrorRelative.Image = global::Backup.Properties.Resources.ide_help12_1;
            this.pictMirrorRelative.Location = new System.Drawing.Point(273, 8);
            this.pictMirrorRelative.Margin = new System.Windows.Forms.Padding(5, 8, 3, 3);
            this.pictMirrorRelative.Name = "pictMirrorRelative";
            this.pictMirrorRelative.Size = new System.Drawing.Size(11, 11);
            this.pictMirrorRelative.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictMirrorRelative.TabIndex = 117;
            this.pictMirrorRelative.TabStop = false;
            this.pictMirrorRelative.Click += new System.EventHandler(this.pictMirrorRelative_Click);
            // 
            // pnlEncryption
            // 
            this.pnlEncryption.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(243)))), ((int)(((byte)(250)))));
            this.pnlEncryption.Controls.Add(this.pnlEncryptionContents);
            this.pnlEncryption.Controls.Add(this.cstBtnEncryption);
            this.pnlEncryption.Location = new System.Drawing.Point(3, 1427);
            this.pnlEncryption.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.pnlEncryption.Name = "pnlEncryption";
            this.pnlEncryption.Size = new System.Drawing.Size(610, 305);
            this.pnlEncryption.TabIndex = 133;
            // 
            // pnlEncryptionContents
            // 
            this.pnlEncryptionContents.BackColor = System.Drawing.Color.Transparent;
            this.pnlEncryptionContents.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlEncryptionContents.Controls.Add(this.flowLayoutPanel3);
            this.pnlEncryptionContents.Controls.Add(this.flowPnlEncKey);
            this.pnlEncryptionContents.Controls.Add(this.flowLayoutPanel11);
            this.pnlEncryptionContents.Location = new System.Drawing.Point(25, 42);
            this.pnlEncryptionContents.Name = "pnlEncryptionContents";
            this.pnlEncryptionContents.Size = new System.Drawing.Size(575, 254);
            this.pnlEncryptionContents.TabIndex = 135;
            this.pnlEncryptionContents.Visible = false;
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel3.Controls.Add(this.lblMsg1);
            this.flowLayoutPanel3.Controls.Add(this.lblMsg2);
            this.flowLayoutPanel3.Controls.Add(this.lblMsg3);
            this.flowLayoutPanel3.Controls.Add(this.lblMsg4);
            this.flowLayoutPanel3.Controls.Add(this.lblMsg5);
            this.flowLayoutPanel3.Controls.Add(this.lblMsg6);
            this.flowLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(15, 75);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(554, 169);
            this.flowLayoutPanel3.TabIndex = 124;
            // 
            // lblMsg1
            // 
            this.lblMsg1.AutoSize = true;
            this.lblMsg1.BackColor = System.Drawing.Color.Transparent;
            this.lblMsg1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMsg1.Location = new System.Drawing.Point(6, 4);
            this.lblMsg1.Margin = new System.Windows.Forms.Padding(6, 4, 3, 0);
            this.lblMsg1.Name = "lblMsg1";
            this.lblMsg1.Size = new System.Drawing.Size(56, 16);
            this.lblMsg1.TabIndex = 65;
            this.lblMsg1.Text = "Warning";
            // 
            // lblMsg2
            // 
            this.lblMsg2.AutoSize = true;
            this.lblMsg2.BackColor = System.Drawing.Color.Transparent;
            this.lblMsg2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMsg2.Location = new System.Drawing.Point(6, 24);
            this.lblMsg2.Margin = new System.Windows.Forms.Padding(6, 4, 3, 0);
            this.lblMsg2.Name = "lblMsg2";
            this.lblMsg2.Size = new System.Drawing.Size(499, 16);
            this.lblMsg2.TabIndex = 66;
            this.lblMsg2.Text = "1. This is in addition to the default 128-bit SSL encryption, used to transfer yo" +
    "ur data.";
            // 
            // lblMsg3
            // 
            this.lblMsg3.AutoSize = true;
            this.lblMsg3.BackColor = System.Drawing.Color.Transparent;
            this.lblMsg3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMsg3.Location = new System.Drawing.Point(6, 44);
            this.lblMsg3.Margin = new System.Windows.Forms.Padding(6, 4, 3, 0);
            this.lblMsg3.Name = "lblMsg3";
            this.lblMsg3.Size = new System.Drawing.Size(545, 48);
            this.lblMsg3.TabIndex = 67;
            this.lblMsg3.Text = resources.GetString("lblMsg3.Text");
            // 
            // lblMsg4
            // 
            this.lblMsg4.AutoSize = true;
            this.lblMsg4.BackColor = System.Drawing.Color.Transparent;
            this.lblMsg4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMsg4.Location = new System.Drawing.Point(6, 96);
            this.lblMsg4.Margin = new System.Windows.Forms.Padding(6, 4, 3, 0);
            this.lblMsg4.Name = "lblMsg4";
            this.lblMsg4.Size = new System.Drawing.Size(541, 32);
            this.lblMsg4.TabIndex = 68;
            this.lblMsg4.Text = "3. Encryption key once set, can not be changed. To use this option on another com" +
    "puter for the same account, the same key must be provided for it to work correc" +
    "tly.";
            // 
            // lblMsg5
            // 
            this.lblMsg5.BackColor = System.Drawing.Color.Transparent;
            this.lblMsg5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMsg5.Location = new System.Drawing.Point(6, 132);
            this.lblMsg5.Margin = new System.Windows.Forms.Padding(6, 4, 3, 0);
            this.lblMsg5.Name = "lblMsg5";
            this.lblMsg5.Size = new System.Drawing.Size(540, 14);
            this.lblMsg5.TabIndex = 69;
            this.lblMsg5.Text = "4. Files encrypted using ElmeRa for Windows can be decrypted only with this appli" +
    "cation.";
            // 
            // lblMsg6
            // 
            this.lblMsg6.AutoSize = true;
            this.lblMsg6.BackColor = System.Drawing.Color.Transparent;
            this.lblMsg6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMsg6.Location = new System.Drawing.Point(6, 150);
            this.lblMsg6.Margin = new System.Windows.Forms.Padding(6, 4, 3, 0);
            this.lblMsg6.Name = "lblMsg6";
            this.lblMsg6.Size = new System.Drawing.Size(435, 16);
            this.lblMsg6.TabIndex = 70;
            this.lblMsg6.Text = "5. All encrypted data will be backed up to a folder called \'Encrypted_Data\'.";
            // 
            // flowPnlEncKey
            // 
            this.flowPnlEncKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.flowPnlEncKey.AutoSize = true;
            this.flowPnlEncKey.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowPnlEncKey.BackColor = System.Drawing.Color.Transparent;
            this.flowPnlEncKey.Controls.Add(this.lblEncKey);
            this.flowPnlEncKey.Controls.Add(this.txtEncKey);
            this.flowPnlEncKey.Controls.Add(this.lblCnfEncKey);
            this.flowPnlEncKey.Controls.Add(this.txtChfEncKey);
            this.flowPnlEncKey.Location = new System.Drawing.Point(15, 42);
            this.flowPnlEncKey.Name = "flowPnlEncKey";
            this.flowPnlEncKey.Size = new System.Drawing.Size(433, 40);
            this.flowPnlEncKey.TabIndex = 123;
            // 
            // lblEncKey
            // 
            this.lblEncKey.AutoSize = true;
            this.lblEncKey.BackColor = System.Drawing.Color.Transparent;
            this.lblEncKey.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblEncKey.Location = new System.Drawing.Point(3, 5);
            this.lblEncKey.Margin = new System.Windows.Forms.Padding(3, 5, 3, 8);
            this.lblEncKey.Name = "lblEncKey";
            this.lblEncKey.Size = new System.Drawing.Size(95, 16);
            this.lblEncKey.TabIndex = 67;
            this.lblEncKey.Text = "Encryption key";
            // 
            // txtEncKey
            // 
            this.txtEncKey.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEncKey.Enabled = false;
            this.txtEncKey.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtEncKey.Location = new System.Drawing.Point(104, 3);
            this.txtEncKey.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.txtEncKey.MaxLength = 128;
            this.txtEncKey.Name = "txtEncKey";
            this.txtEncKey.PasswordChar = '*';
            this.txtEncKey.Size = new System.Drawing.Size(130, 21);
            this.txtEncKey.TabIndex = 65;
            // 
            // lblCnfEncKey
            // 
            this.lblCnfEncKey.AutoSize = true;
            this.lblCnfEncKey.BackColor = System.Drawing.Color.Transparent;
            this.lblCnfEncKey.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblCnfEncKey.Location = new System.Drawing.Point(287, 5);
            this.lblCnfEncKey.Margin = new System.Windows.Forms.Padding(50, 5, 3, 5);
            this.lblCnfEncKey.Name = "lblCnfEncKey";
            this.lblCnfEncKey.Size = new System.Drawing.Size(143, 16);
            this.lblCnfEncKey.TabIndex = 68;
            this.lblCnfEncKey.Text = "Confirm Encryption key";
            // 
            // txtChfEncKey
            // 
            this.txtChfEncKey.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChfEncKey.Enabled = false;
            this.txtChfEncKey.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtChfEncKey.Location = new System.Drawing.Point(3, 32);
            this.txtChfEncKey.Margin = new System.Windows.Forms.Padding(3, 3, 3, 8);
            this.txtChfEncKey.MaxLength = 128;
            this.txtChfEncKey.Name = "txtChfEncKey";
            this.txtChfEncKey.PasswordChar = '*';
            this.txtChfEncKey.Size = new System.Drawing.Size(130, 21);
            this.txtChfEncKey.TabIndex = 66;
            // 
            // flowLayoutPanel11
            // 
            this.flowLayoutPanel11.AutoSize = true;
            this.flowLayoutPanel11.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel11.Controls.Add(this.chkEncryption);
            this.flowLayoutPanel11.Location = new System.Drawing.Point(15, 11);
            this.flowLayoutPanel11.Name = "flowLayoutPanel11";
            this.flowLayoutPanel11.Size = new System.Drawing.Size(341, 26);
            this.flowLayoutPanel11.TabIndex = 122;
            // 
            // chkEncryption
            // 
            this.chkEncryption.AutoSize = true;
            this.chkEncryption.BackColor = System.Drawing.Color.Transparent;
            this.chkEncryption.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkEncryption.Location = new System.Drawing.Point(3, 3);
            this.chkEncryption.Name = "chkEncryption";
            this.chkEncryption.Size = new System.Drawing.Size(335, 20);
            this.chkEncryption.TabIndex = 64;
            this.chkEncryption.Text = "Enable 256-bit proprietary encryption on storage";
            this.chkEncryption.UseVisualStyleBackColor = false;
            this.chkEncryption.Click += new System.EventHandler(this.chkEncryption_Click);
            // 
            // cstBtnEncryption
            // 
            this.cstBtnEncryption.AutoSize = true;
            this.cstBtnEncryption.BackColor = System.Drawing.Color.Transparent;
            this.cstBtnEncryption.BorderThicknes = 1;
            this.cstBtnEncryption.CornerRadius.All = 4;
            this.cstBtnEncryption.CornerRadius.BottomLeft = 4;
            this.cstBtnEncryption.CornerRadius.BottomRight = 4;
            this.cstBtnEncryption.CornerRadius.TopLeft = 4;
            this.cstBtnEncryption.CornerRadius.TopRight = 4;
            this.cstBtnEncryption.CustomStyle.BorderColor = System.Drawing.Color.LightBlue;
            this.cstBtnEncryption.CustomStyle.ClickColor = System.Drawing.Color.White;
            this.cstBtnEncryption.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.cstBtnEncryption.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.cstBtnEncryption.CustomStyle.EndPoint1 = 0;
            this.cstBtnEncryption.CustomStyle.EndPoint2 = 0;
            this.cstBtnEncryption.CustomStyle.HasMultiColor = false;
            this.cstBtnEncryption.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.LightGray;
            this.cstBtnEncryption.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.cstBtnEncryption.CustomStyle.SelectionColor = System.Drawing.Color.White;
            this.cstBtnEncryption.FlatAppearance.BorderSize = 0;
            this.cstBtnEncryption.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.cstBtnEncryption.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.cstBtnEncryption.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cstBtnEncryption.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cstBtnEncryption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(14)))), ((int)(((byte)(99)))), ((int)(((byte)(127)))));
            this.cstBtnEncryption.Image = global::Backup.Properties.Resources.ide_popup;
            this.cstBtnEncryption.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cstBtnEncryption.ImageStyle.ImageSize = new System.Drawing.Size(15, 15);
            this.cstBtnEncryption.ImageStyle.Padding = new System.Windows.Forms.Padding(10, 8, 5, 5);
            this.cstBtnEncryption.ImageStyle.ShowImage = true;
            this.cstBtnEncryption.Location = new System.Drawing.Point(1, 8);
            this.cstBtnEncryption.Margin = new System.Windows.Forms.Padding(10, 8, 3, 3);
            this.cstBtnEncryption.Name = "cstBtnEncryption";
            this.cstBtnEncryption.Size = new System.Drawing.Size(576, 34);
            this.cstBtnEncryption.TabIndex = 125;
            this.cstBtnEncryption.Text = "Encryption on storage";
            this.cstBtnEncryption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cstBtnEncryption.UseVisualStyleBackColor = false;
            this.cstBtnEncryption.Click += new System.EventHandler(this.cstBtnEncryption_Click);
            // 
            // imageListFilesDir
            // 
            this.imageListFilesDir.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListFilesDir.ImageStream")));
            this.imageListFilesDir.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListFilesDir.Images.SetKeyName(0, "idewin_ico_file.bmp");
            this.imageListFilesDir.Images.SetKeyName(1, "idewin_ico_folder.bmp");
            this.imageListFilesDir.Images.SetKeyName(2, "idewin_ico_drive.bmp");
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
            // pnlKnowMore
            // 
            this.pnlKnowMore.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlKnowMore.BackColor = System.Drawing.SystemColors.Info;
            this.pnlKnowMore.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlKnowMore.Controls.Add(this.pictMoreClose);
            this.pnlKnowMore.Controls.Add(this.lblknowMore);
            this.pnlKnowMore.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnlKnowMore.Location = new System.Drawing.Point(450, 300);
            this.pnlKnowMore.Name = "pnlKnowMore";
            this.pnlKnowMore.Size = new System.Drawing.Size(392, 145);
            this.pnlKnowMore.TabIndex = 139;
            this.pnlKnowMore.Visible = false;
            // 
            // pictMoreClose
            // 
            this.pictMoreClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictMoreClose.BackColor = System.Drawing.Color.Transparent;
            this.pictMoreClose.Image = global::Backup.Properties.Resources.ide_pic_Close_nor;
            this.pictMoreClose.Location = new System.Drawing.Point(376, 5);
            this.pictMoreClose.Name = "pictMoreClose";
            this.pictMoreClose.Size = new System.Drawing.Size(9, 10);
            this.pictMoreClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictMoreClose.TabIndex = 87;
            this.pictMoreClose.TabStop = false;
            this.pictMoreClose.Click += new System.EventHandler(this.pictMoreClose_Click);
            // 
            // lblknowMore
            // 
            this.lblknowMore.BackColor = System.Drawing.Color.Transparent;
            this.lblknowMore.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblknowMore.Location = new System.Drawing.Point(5, 5);
            this.lblknowMore.Name = "lblknowMore";
            this.lblknowMore.Size = new System.Drawing.Size(366, 138);
            this.lblknowMore.TabIndex = 0;
            this.lblknowMore.Text = "CDP - know more message";
            // 
            // btnSaveSettings
            // 
            this.btnSaveSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveSettings.AutoSize = true;
            this.btnSaveSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSaveSettings.BackColor = System.Drawing.Color.Transparent;
            this.btnSaveSettings.BorderThicknes = 1;
            this.btnSaveSettings.CornerRadius.All = 4;
            this.btnSaveSettings.CornerRadius.BottomLeft = 4;
            this.btnSaveSettings.CornerRadius.BottomRight = 4;
            this.btnSaveSettings.CornerRadius.TopLeft = 4;
            this.btnSaveSettings.CornerRadius.TopRight = 4;
            this.btnSaveSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSaveSettings.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnSaveSettings.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnSaveSettings.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnSaveSettings.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnSaveSettings.CustomStyle.EndPoint1 = 0;
            this.btnSaveSettings.CustomStyle.EndPoint2 = 0;
            this.btnSaveSettings.CustomStyle.HasMultiColor = false;
            this.btnSaveSettings.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnSaveSettings.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnSaveSettings.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnSaveSettings.FlatAppearance.BorderSize = 0;
            this.btnSaveSettings.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSaveSettings.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSaveSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveSettings.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnSaveSettings.ForeColor = System.Drawing.SystemColors.Window;
            this.btnSaveSettings.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnSaveSettings.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnSaveSettings.ImageStyle.ShowImage = false;
            this.btnSaveSettings.Location = new System.Drawing.Point(727, 472);
            this.btnSaveSettings.Name = "btnSaveSettings";
            this.btnSaveSettings.Size = new System.Drawing.Size(115, 26);
            this.btnSaveSettings.TabIndex = 67;
            this.btnSaveSettings.Text = "&Save Settings";
            this.btnSaveSettings.UseVisualStyleBackColor = false;
            this.btnSaveSettings.Click += new System.EventHandler(this.btnSaveSettings_Click);
            // 
            // Settings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlKnowMore);
            this.Controls.Add(this.btnSaveSettings);
            this.Controls.Add(this.fpnl_OuterPanel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.Name = "Settings";
            this.Size = new System.Drawing.Size(850, 502);
            this.Load += new System.EventHandler(this.Settings_Load);
            this.Resize += new System.EventHandler(this.Settings_Resize);
            this.fpnl_OuterPanel.ResumeLayout(false);
            this.fpnl_OuterPanel.PerformLayout();
            this.pnlCDP.ResumeLayout(false);
            this.pnlCDP.PerformLayout();
            this.fpnl_CDP1.ResumeLayout(false);
            this.fpnl_CDP1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictCDPHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictCDPDis)).EndInit();
            this.fpnlStartAutoBkp.ResumeLayout(false);
            this.fpnlStartAutoBkp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictStartAutoBkp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDnStartAutoBkpInMinutes)).EndInit();
            this.pnlChooseLanguage.ResumeLayout(false);
            this.pnlChooseLanguage.PerformLayout();
            this.fpnl_CDP2.ResumeLayout(false);
            this.fpnl_CDP2.PerformLayout();
            this.fpnl_VerifySelection.ResumeLayout(false);
            this.fpnl_VerifySelection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictVerifyLock)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownVerifySelection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictVerifyBkpSet)).EndInit();
            this.pnlOptions.ResumeLayout(false);
            this.pnlOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictoptintwrkUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictFailPercLock)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictMultiEngineHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMutliChunksLock)).EndInit();
            this.fpnl_StopBkpBattery.ResumeLayout(false);
            this.fpnl_StopBkpBattery.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictSleepModeHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictSleepModDis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictShutDownDis)).EndInit();
            this.flowPanelAllowBriveDorForProfile.ResumeLayout(false);
            this.flowPanelAllowBriveDorForProfile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.allowCurrentProfLock)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictMultiProfileHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictAlertDis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDnNotify)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictRestoreHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictAlert7days)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictRestoreDis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictIgnoreErrorsHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictIgnoreErrorsDis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpDnFailPerc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictEnableAutoUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictFailPerc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictUpdateDis)).EndInit();
            this.pnlMPC.ResumeLayout(false);
            this.pnlMPC.PerformLayout();
            this.fpnl_BackupLocation.ResumeLayout(false);
            this.fpnl_BackupLocation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpLocation)).EndInit();
            this.pnlOpenFile.ResumeLayout(false);
            this.pnlOpenFile.PerformLayout();
            this.flowLayoutPanel13.ResumeLayout(false);
            this.flowLayoutPanel13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOpenFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOpenBkpLock)).EndInit();
            this.flowLayoutPanel14.ResumeLayout(false);
            this.flowLayoutPanel14.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOpenFileBrowse)).EndInit();
            this.pnlExclude.ResumeLayout(false);
            this.pnlExclude.PerformLayout();
            this.mnu_lvwExclFullPath.ResumeLayout(false);
            this.mnu_lvwExclPartPath.ResumeLayout(false);
            this.flowLyt_RadioButtons.ResumeLayout(false);
            this.flowLyt_RadioButtons.PerformLayout();
            this.flowLayoutPanel12.ResumeLayout(false);
            this.flowLayoutPanel12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictExclHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictExclDis)).EndInit();
            this.pnlBWThrottle.ResumeLayout(false);
            this.pnlBWThrottle.PerformLayout();
            this.flowLayoutPanel7.ResumeLayout(false);
            this.flowLayoutPanel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBWDis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictAutoPause)).EndInit();
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sliderBandwidth)).EndInit();
            this.flowLayoutPanel5.ResumeLayout(false);
            this.flowLayoutPanel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Sliderpause)).EndInit();
            this.flowPnlCpuThrottling.ResumeLayout(false);
            this.flowLayoutPanel6.ResumeLayout(false);
            this.flowLayoutPanel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctCPUThrottle)).EndInit();
            this.flowPnlThrottleCPU.ResumeLayout(false);
            this.flowPnlThrottleCPU.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarCPUThrottle)).EndInit();
            this.pnlMapped.ResumeLayout(false);
            this.pnlMapped.PerformLayout();
            this.flowLayoutPanel16.ResumeLayout(false);
            this.flowLayoutPanel16.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictMapSetupHelp)).EndInit();
            this.flowLayoutPanel15.ResumeLayout(false);
            this.flowLayoutPanel15.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictMapDriveHelp)).EndInit();
            this.flowLayoutPanel20.ResumeLayout(false);
            this.flowLayoutPanel20.PerformLayout();
            this.flowLayoutPanel18.ResumeLayout(false);
            this.flowLayoutPanel18.PerformLayout();
            this.pnlMirrRel.ResumeLayout(false);
            this.pnlMirrRel.PerformLayout();
            this.pnlMirrorPath.ResumeLayout(false);
            this.pnlMirrorPath.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictMirrorRelative)).EndInit();
            this.pnlEncryption.ResumeLayout(false);
            this.pnlEncryption.PerformLayout();
            this.pnlEncryptionContents.ResumeLayout(false);
            this.pnlEncryptionContents.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.flowPnlEncKey.ResumeLayout(false);
            this.flowPnlEncKey.PerformLayout();
            this.flowLayoutPanel11.ResumeLayout(false);
            this.flowLayoutPanel11.PerformLayout();
            this.pnlKnowMore.ResumeLayout(false);
            this.pnlKnowMore.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictMoreClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
