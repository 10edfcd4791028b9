namespace AdvanceBackup
{
    public partial class AdvancedBackup : System.Windows.Forms.UserControl
    {
        private void InitializeComponent()
        {
            pnlHomeScreen = new UserControls.BufferedPanel();
            tbl_AdvBkpPnls = new System.Windows.Forms.TableLayoutPanel();
            pnlOffice365 = new UserControls.BufferedPanel();
            lblOffice365Title = new System.Windows.Forms.Label();
            lblOffice365Desc2 = new System.Windows.Forms.Label();
            lblOffice365Desc1 = new System.Windows.Forms.Label();
            btnOffice365Restore_AdvBkpfrm = new UserControls.CustomButton();
            btnOffice365Backup_AdvBkpfrm = new UserControls.CustomButton();
            pnlVMWare = new UserControls.BufferedPanel();
            lblVMWareTitle = new System.Windows.Forms.Label();
            lblVMWareDesc2 = new System.Windows.Forms.Label();
            lblVMWareDesc1 = new System.Windows.Forms.Label();
            btnVMWareRestore_AdvBkpfrm = new UserControls.CustomButton();
            btnVMWareBackup_AdvBkpfrm = new UserControls.CustomButton();
            pnlHyperV = new UserControls.BufferedPanel();
            lblHyperVTitle = new System.Windows.Forms.Label();
            lblHyperVDesc2 = new System.Windows.Forms.Label();
            lblHyperVDesc1 = new System.Windows.Forms.Label();
            btnHyperVRestore_AdvBkpfrm = new UserControls.CustomButton();
            btnHyperVBackup_AdvBkpfrm = new UserControls.CustomButton();
            pnlSysState = new UserControls.BufferedPanel();
            lblSyaStateTitle = new System.Windows.Forms.Label();
            lblSysState = new System.Windows.Forms.Label();
            btnSysStateRestore_AdvBkpfrm = new UserControls.CustomButton();
            btnSysStateBackup_AdvBkpfrm = new UserControls.CustomButton();
            pnlOracleServer = new UserControls.BufferedPanel();
            lblOracleTitle = new System.Windows.Forms.Label();
            lblOracleDesc2 = new System.Windows.Forms.Label();
            lblOracleDesc1 = new System.Windows.Forms.Label();
            btnOraclekRestore_AdvBkpfrm = new UserControls.CustomButton();
            btnOraclekBackup_AdvBkpfrm = new UserControls.CustomButton();
            pnlSQLServer = new UserControls.BufferedPanel();
            lblSQLTitle = new System.Windows.Forms.Label();
            lblSQLDesc2 = new System.Windows.Forms.Label();
            lblSQLDesc1 = new System.Windows.Forms.Label();
            btnSQLRestore_AdvBkpfrm = new UserControls.CustomButton();
            btnSQLBackup_AdvBkpfrm = new UserControls.CustomButton();
            pnlExchBrick = new UserControls.BufferedPanel();
            lblBrickTitle = new System.Windows.Forms.Label();
            lblBrickDesc2 = new System.Windows.Forms.Label();
            lblBrickDesc1 = new System.Windows.Forms.Label();
            btnExchBrickRestore_AdvBkpfrm = new UserControls.CustomButton();
            btnExchBrickBackup_AdvBkpfrm = new UserControls.CustomButton();
            pnlExchServer = new UserControls.BufferedPanel();
            lblExchTitle = new System.Windows.Forms.Label();
            lblExchDesc2 = new System.Windows.Forms.Label();
            lblExchDesc1 = new System.Windows.Forms.Label();
            btnExchRestore_AdvBkpfrm = new UserControls.CustomButton();
            btnExchBackup_AdvBkpfrm = new UserControls.CustomButton();
            pnlSharePtServer = new UserControls.BufferedPanel();
            lblSharePtTitle = new System.Windows.Forms.Label();
            lblSharePtDesc2 = new System.Windows.Forms.Label();
            lblSharePtDesc1 = new System.Windows.Forms.Label();
            btnSharePtRestore_AdvBkpfrm = new UserControls.CustomButton();
            btnSharePtBackup_AdvBkpfrm = new UserControls.CustomButton();
            sqlServerControl = new AdvanceBackup.SQLServer.SQLServerControl();
            oracleServerControl1 = new AdvanceBackup.Oracle.OracleServerControl();
            exchangeServerControl = new AdvanceBackup.Exchange.ExchangeServerControl();
            exchBrickControl1 = new AdvanceBackup.Exchange.ExchBrickControl();
            sharePointControl1 = new AdvanceBackup.SharePoint.SharePointControl();
            systemStateControl1 = new AdvanceBackup.SystemState.SystemStateControl();
            hyperVControl1 = new AdvanceBackup.HyperV.HyperVControl();
            vMwareControl1 = new AdvanceBackup.VMWare.VMwareControl();
            office365Control1 = new AdvanceBackup.Office365.Office365Control();
            this.pnlHomeScreen.SuspendLayout();
            this.tbl_AdvBkpPnls.SuspendLayout();
            this.pnlOffice365.SuspendLayout();
            this.pnlVMWare.SuspendLayout();
            this.pnlHyperV.SuspendLayout();
            this.pnlSysState.SuspendLayout();
            this.pnlOracleServer.SuspendLayout();
            this.pnlSQLServer.SuspendLayout();
            this.pnlExchBrick.SuspendLayout();
            this.pnlExchServer.SuspendLayout();
            this.pnlSharePtServer.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHomeScreen
            // 
            this.pnlHomeScreen.BackColor = System.Drawing.Color.Transparent;
            this.pnlHomeScreen.Controls.Add(this.tbl_AdvBkpPnls);
            this.pnlHomeScreen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHomeScreen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnlHomeScreen.Location = new System.Drawing.Point(0, 0);
            this.pnlHomeScreen.Name = "pnlHomeScreen";
            this.pnlHomeScreen.Size = new System.Drawing.Size(763, 497);
            this.pnlHomeScreen.TabIndex = 17;
            this.pnlHomeScreen.MouseHover += new System.EventHandler(this.pnlAdvBackupMouseHover);
            // 
            // tbl_AdvBkpPnls
            // 
            this.tbl_AdvBkpPnls.ColumnCount = 5;
            this.tbl_AdvBkpPnls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2F));
            this.tbl_AdvBkpPnls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 47F));
            this.tbl_AdvBkpPnls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2F));
            this.tbl_AdvBkpPnls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 47F));
            this.tbl_AdvBkpPnls.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2F));
            this.tbl_AdvBkpPnls.Controls.Add(this.pnlOffice365, 1, 9);
            this.tbl_AdvBkpPnls.Controls.Add(this.pnlVMWare, 3, 7);
            this.tbl_AdvBkpPnls.Controls.Add(this.pnlHyperV, 1, 7);
            this.tbl_AdvBkpPnls.Controls.Add(this.pnlSysState, 3, 5);
            this.tbl_AdvBkpPnls.Controls.Add(this.pnlOracleServer, 1, 5);
            this.tbl_AdvBkpPnls.Controls.Add(this.pnlSQLServer, 1, 1);
            this.tbl_AdvBkpPnls.Controls.Add(this.pnlExchBrick, 1, 3);
            this.tbl_AdvBkpPnls.Controls.Add(this.pnlExchServer, 3, 1);
            this.tbl_AdvBkpPnls.Controls.Add(this.pnlSharePtServer, 3, 3);
            this.tbl_AdvBkpPnls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbl_AdvBkpPnls.Location = new System.Drawing.Point(0, 0);
            this.tbl_AdvBkpPnls.Name = "tbl_AdvBkpPnls";
            this.tbl_AdvBkpPnls.RowCount = 11;
            this.tbl_AdvBkpPnls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 1.75F));
            this.tbl_AdvBkpPnls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17.9F));
            this.tbl_AdvBkpPnls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 1.75F));
            this.tbl_AdvBkpPnls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17.9F));
            this.tbl_AdvBkpPnls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 1.75F));
            this.tbl_AdvBkpPnls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17.9F));
            this.tbl_AdvBkpPnls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 1.75F));
            this.tbl_AdvBkpPnls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17.9F));
            this.tbl_AdvBkpPnls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 1.75F));
            this.tbl_AdvBkpPnls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17.9F));
            this.tbl_AdvBkpPnls.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 1.75F));
            this.tbl_AdvBkpPnls.Size = new System.Drawing.Size(763, 497);
            this.tbl_AdvBkpPnls.TabIndex = 18;
            this.tbl_AdvBkpPnls.Resize += new System.EventHandler(this.tbl_AdvBkpPnls_Resize);
            this.tbl_AdvBkpPnls.MouseLeave += new System.EventHandler(this.tbl_AdvBkpPnls_MouseLeave);
            // 
            // pnlOffice365
            // 
            this.pnlOffice365.AutoScroll = true;
            this.pnlOffice365.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(233)))), ((int)(((byte)(242)))));
            this.pnlOffice365.Controls.Add(this.lblOffice365Title);
            this.pnlOffice365.Controls.Add(this.lblOffice365Desc2);
            this.pnlOffice365.Controls.Add(this.lblOffice365Desc1);
            this.pnlOffice365.Controls.Add(this.btnOffice365Restore_AdvBkpfrm);
            this.pnlOffice365.Controls.Add(this.btnOffice365Backup_AdvBkpfrm);
            this.pnlOffice365.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOffice365.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnlOffice365.Location = new System.Drawing.Point(18, 395);
            this.pnlOffice365.Name = "pnlOffice365";
            this.pnlOffice365.Size = new System.Drawing.Size(352, 82);
            this.pnlOffice365.TabIndex = 25;
            this.pnlOffice365.Click += new System.EventHandler(this.pnlAdvBackupMouseHover);
            this.pnlOffice365.Scroll += new System.Windows.Forms.ScrollEventHandler(this.AllPanels_Scroll);
            this.pnlOffice365.Paint += new System.Windows.Forms.PaintEventHandler(this.AllPanels_Paint);
            this.pnlOffice365.MouseHover += new System.EventHandler(this.pnlAdvBackupMouseHover);
            // 
            // lblOffice365Title
            // 
            this.lblOffice365Title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOffice365Title.AutoSize = true;
            this.lblOffice365Title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(115)))), ((int)(((byte)(186)))));
            this.lblOffice365Title.Location = new System.Drawing.Point(12, 5);
            this.lblOffice365Title.Name = "lblOffice365Title";
            this.lblOffice365Title.Size = new System.Drawing.Size(85, 15);
            this.lblOffice365Title.TabIndex = 49;
            this.lblOffice365Title.Text = "Office365 Title";
            // 
            // lblOffice365Desc2
            // 
            this.lblOffice365Desc2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOffice365Desc2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(81)))), ((int)(((byte)(102)))));
            this.lblOffice365Desc2.Location = new System.Drawing.Point(22, 50);
            this.lblOffice365Desc2.Name = "lblOffice365Desc2";
            this.lblOffice365Desc2.Size = new System.Drawing.Size(310, 15);
            this.lblOffice365Desc2.TabIndex = 48;
            this.lblOffice365Desc2.Text = "Office365 Desc2";
            this.lblOffice365Desc2.MouseHover += new System.EventHandler(this.lblDesc_MouseHover);
            // 
            // lblOffice365Desc1
            // 
            this.lblOffice365Desc1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOffice365Desc1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(81)))), ((int)(((byte)(102)))));
            this.lblOffice365Desc1.Location = new System.Drawing.Point(22, 28);
            this.lblOffice365Desc1.Name = "lblOffice365Desc1";
            this.lblOffice365Desc1.Size = new System.Drawing.Size(310, 15);
            this.lblOffice365Desc1.TabIndex = 47;
            this.lblOffice365Desc1.Text = "Office365 Desc1";
            this.lblOffice365Desc1.MouseHover += new System.EventHandler(this.lblDesc_MouseHover);
            // 
            // btnOffice365Restore_AdvBkpfrm
            // 
            this.btnOffice365Restore_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOffice365Restore_AdvBkpfrm.AutoSize = true;
            this.btnOffice365Restore_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnOffice365Restore_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnOffice365Restore_AdvBkpfrm.BorderThicknes = 0;
            this.btnOffice365Restore_AdvBkpfrm.CornerRadius.All = 4;
            this.btnOffice365Restore_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnOffice365Restore_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnOffice365Restore_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnOffice365Restore_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnOffice365Restore_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOffice365Restore_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnOffice365Restore_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnOffice365Restore_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnOffice365Restore_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnOffice365Restore_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnOffice365Restore_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnOffice365Restore_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnOffice365Restore_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnOffice365Restore_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnOffice365Restore_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnOffice365Restore_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnOffice365Restore_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOffice365Restore_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOffice365Restore_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOffice365Restore_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnOffice365Restore_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnOffice365Restore_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnOffice365Restore_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnOffice365Restore_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnOffice365Restore_AdvBkpfrm.Location = new System.Drawing.Point(205, 1);
            this.btnOffice365Restore_AdvBkpfrm.MinimumSize = new System.Drawing.Size(85, 30);
            this.btnOffice365Restore_AdvBkpfrm.Name = "btnOffice365Restore_AdvBkpfrm";
            this.btnOffice365Restore_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnOffice365Restore_AdvBkpfrm.TabIndex = 44;
            this.btnOffice365Restore_AdvBkpfrm.Text = "&Restore";
            this.btnOffice365Restore_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnOffice365Restore_AdvBkpfrm.Visible = false;
            this.btnOffice365Restore_AdvBkpfrm.Click += new System.EventHandler(this.btnOffice365BackupRestore_Click);
            // 
            // btnOffice365Backup_AdvBkpfrm
            // 
            this.btnOffice365Backup_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOffice365Backup_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnOffice365Backup_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnOffice365Backup_AdvBkpfrm.BorderThicknes = 0;
            this.btnOffice365Backup_AdvBkpfrm.CornerRadius.All = 4;
            this.btnOffice365Backup_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnOffice365Backup_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnOffice365Backup_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnOffice365Backup_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnOffice365Backup_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOffice365Backup_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnOffice365Backup_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnOffice365Backup_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnOffice365Backup_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnOffice365Backup_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnOffice365Backup_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnOffice365Backup_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnOffice365Backup_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnOffice365Backup_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnOffice365Backup_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnOffice365Backup_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnOffice365Backup_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOffice365Backup_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOffice365Backup_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOffice365Backup_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnOffice365Backup_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnOffice365Backup_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnOffice365Backup_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnOffice365Backup_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnOffice365Backup_AdvBkpfrm.Location = new System.Drawing.Point(115, 1);
            this.btnOffice365Backup_AdvBkpfrm.Name = "btnOffice365Backup_AdvBkpfrm";
            this.btnOffice365Backup_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnOffice365Backup_AdvBkpfrm.TabIndex = 43;
            this.btnOffice365Backup_AdvBkpfrm.Text = "&Backup";
            this.btnOffice365Backup_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnOffice365Backup_AdvBkpfrm.Visible = false;
            this.btnOffice365Backup_AdvBkpfrm.Click += new System.EventHandler(this.btnOffice365BackupRestore_Click);
            // 
            // pnlVMWare
            // 
            this.pnlVMWare.AutoScroll = true;
            this.pnlVMWare.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(233)))), ((int)(((byte)(242)))));
            this.pnlVMWare.Controls.Add(this.lblVMWareTitle);
            this.pnlVMWare.Controls.Add(this.lblVMWareDesc2);
            this.pnlVMWare.Controls.Add(this.lblVMWareDesc1);
            this.pnlVMWare.Controls.Add(this.btnVMWareRestore_AdvBkpfrm);
            this.pnlVMWare.Controls.Add(this.btnVMWareBackup_AdvBkpfrm);
            this.pnlVMWare.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlVMWare.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnlVMWare.Location = new System.Drawing.Point(391, 299);
            this.pnlVMWare.Name = "pnlVMWare";
            this.pnlVMWare.Size = new System.Drawing.Size(352, 82);
            this.pnlVMWare.TabIndex = 24;
            this.pnlVMWare.Click += new System.EventHandler(this.pnlAdvBackupMouseHover);
            this.pnlVMWare.Scroll += new System.Windows.Forms.ScrollEventHandler(this.AllPanels_Scroll);
            this.pnlVMWare.Paint += new System.Windows.Forms.PaintEventHandler(this.AllPanels_Paint);
            this.pnlVMWare.MouseHover += new System.EventHandler(this.pnlAdvBackupMouseHover);
            // 
            // lblVMWareTitle
            // 
            this.lblVMWareTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVMWareTitle.AutoSize = true;
            this.lblVMWareTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(115)))), ((int)(((byte)(186)))));
            this.lblVMWareTitle.Location = new System.Drawing.Point(12, 5);
            this.lblVMWareTitle.Name = "lblVMWareTitle";
            this.lblVMWareTitle.Size = new System.Drawing.Size(78, 15);
            this.lblVMWareTitle.TabIndex = 49;
            this.lblVMWareTitle.Text = "VMWare Title";
            // 
            // lblVMWareDesc2
            // 
            this.lblVMWareDesc2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVMWareDesc2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(81)))), ((int)(((byte)(102)))));
            this.lblVMWareDesc2.Location = new System.Drawing.Point(22, 50);
            this.lblVMWareDesc2.Name = "lblVMWareDesc2";
            this.lblVMWareDesc2.Size = new System.Drawing.Size(310, 15);
            this.lblVMWareDesc2.TabIndex = 48;
            this.lblVMWareDesc2.Text = "VMWare Desc2";
            this.lblVMWareDesc2.MouseHover += new System.EventHandler(this.lblDesc_MouseHover);
            // 
            // lblVMWareDesc1
            // 
            this.lblVMWareDesc1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVMWareDesc1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(81)))), ((int)(((byte)(102)))));
            this.lblVMWareDesc1.Location = new System.Drawing.Point(22, 28);
            this.lblVMWareDesc1.Name = "lblVMWareDesc1";
            this.lblVMWareDesc1.Size = new System.Drawing.Size(310, 15);
            this.lblVMWareDesc1.TabIndex = 47;
            this.lblVMWareDesc1.Text = "VMWare Desc1";
            this.lblVMWareDesc1.MouseHover += new System.EventHandler(this.lblDesc_MouseHover);
            // 
            // btnVMWareRestore_AdvBkpfrm
            // 
            this.btnVMWareRestore_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVMWareRestore_AdvBkpfrm.AutoSize = true;
            this.btnVMWareRestore_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnVMWareRestore_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnVMWareRestore_AdvBkpfrm.BorderThicknes = 0;
            this.btnVMWareRestore_AdvBkpfrm.CornerRadius.All = 4;
            this.btnVMWareRestore_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnVMWareRestore_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnVMWareRestore_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnVMWareRestore_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnVMWareRestore_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnVMWareRestore_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnVMWareRestore_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnVMWareRestore_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnVMWareRestore_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnVMWareRestore_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnVMWareRestore_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnVMWareRestore_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnVMWareRestore_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnVMWareRestore_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnVMWareRestore_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnVMWareRestore_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnVMWareRestore_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnVMWareRestore_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnVMWareRestore_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVMWareRestore_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnVMWareRestore_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnVMWareRestore_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnVMWareRestore_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnVMWareRestore_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnVMWareRestore_AdvBkpfrm.Location = new System.Drawing.Point(205, 1);
            this.btnVMWareRestore_AdvBkpfrm.MinimumSize = new System.Drawing.Size(85, 30);
            this.btnVMWareRestore_AdvBkpfrm.Name = "btnVMWareRestore_AdvBkpfrm";
            this.btnVMWareRestore_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnVMWareRestore_AdvBkpfrm.TabIndex = 44;
            this.btnVMWareRestore_AdvBkpfrm.Text = "&Restore";
            this.btnVMWareRestore_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnVMWareRestore_AdvBkpfrm.Visible = false;
            this.btnVMWareRestore_AdvBkpfrm.Click += new System.EventHandler(this.btnVMWareBackupRestore_Click);
            // 
            // btnVMWareBackup_AdvBkpfrm
            // 
            this.btnVMWareBackup_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVMWareBackup_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnVMWareBackup_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnVMWareBackup_AdvBkpfrm.BorderThicknes = 0;
            this.btnVMWareBackup_AdvBkpfrm.CornerRadius.All = 4;
            this.btnVMWareBackup_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnVMWareBackup_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnVMWareBackup_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnVMWareBackup_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnVMWareBackup_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnVMWareBackup_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnVMWareBackup_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnVMWareBackup_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnVMWareBackup_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnVMWareBackup_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnVMWareBackup_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnVMWareBackup_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnVMWareBackup_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnVMWareBackup_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnVMWareBackup_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnVMWareBackup_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnVMWareBackup_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnVMWareBackup_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnVMWareBackup_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVMWareBackup_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnVMWareBackup_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnVMWareBackup_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnVMWareBackup_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnVMWareBackup_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnVMWareBackup_AdvBkpfrm.Location = new System.Drawing.Point(115, 1);
            this.btnVMWareBackup_AdvBkpfrm.Name = "btnVMWareBackup_AdvBkpfrm";
            this.btnVMWareBackup_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnVMWareBackup_AdvBkpfrm.TabIndex = 43;
            this.btnVMWareBackup_AdvBkpfrm.Text = "&Backup";
            this.btnVMWareBackup_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnVMWareBackup_AdvBkpfrm.Visible = false;
            this.btnVMWareBackup_AdvBkpfrm.Click += new System.EventHandler(this.btnVMWareBackupRestore_Click);
            // 
            // pnlHyperV
            // 
            this.pnlHyperV.AutoScroll = true;
            this.pnlHyperV.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(233)))), ((int)(((byte)(242)))));
            this.pnlHyperV.Controls.Add(this.lblHyperVTitle);
            this.pnlHyperV.Controls.Add(this.lblHyperVDesc2);
            this.pnlHyperV.Controls.Add(this.lblHyperVDesc1);
            this.pnlHyperV.Controls.Add(this.btnHyperVRestore_AdvBkpfrm);
            this.pnlHyperV.Controls.Add(this.btnHyperVBackup_AdvBkpfrm);
            this.pnlHyperV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHyperV.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnlHyperV.Location = new System.Drawing.Point(18, 299);
            this.pnlHyperV.Name = "pnlHyperV";
            this.pnlHyperV.Size = new System.Drawing.Size(352, 82);
            this.pnlHyperV.TabIndex = 22;
            this.pnlHyperV.Click += new System.EventHandler(this.pnlAdvBackupMouseHover);
            this.pnlHyperV.Scroll += new System.Windows.Forms.ScrollEventHandler(this.AllPanels_Scroll);
            this.pnlHyperV.Paint += new System.Windows.Forms.PaintEventHandler(this.AllPanels_Paint);
            this.pnlHyperV.MouseHover += new System.EventHandler(this.pnlAdvBackupMouseHover);
            // 
            // lblHyperVTitle
            // 
            this.lblHyperVTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHyperVTitle.AutoSize = true;
            this.lblHyperVTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(115)))), ((int)(((byte)(186)))));
            this.lblHyperVTitle.Location = new System.Drawing.Point(12, 5);
            this.lblHyperVTitle.Name = "lblHyperVTitle";
            this.lblHyperVTitle.Size = new System.Drawing.Size(72, 15);
            this.lblHyperVTitle.TabIndex = 49;
            this.lblHyperVTitle.Text = "HyperV Title";
            // 
            // lblHyperVDesc2
            // 
            this.lblHyperVDesc2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHyperVDesc2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(81)))), ((int)(((byte)(102)))));
            this.lblHyperVDesc2.Location = new System.Drawing.Point(22, 50);
            this.lblHyperVDesc2.Name = "lblHyperVDesc2";
            this.lblHyperVDesc2.Size = new System.Drawing.Size(310, 15);
            this.lblHyperVDesc2.TabIndex = 48;
            this.lblHyperVDesc2.Text = "HyperV Desc2";
            this.lblHyperVDesc2.MouseHover += new System.EventHandler(this.lblDesc_MouseHover);
            // 
            // lblHyperVDesc1
            // 
            this.lblHyperVDesc1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHyperVDesc1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(81)))), ((int)(((byte)(102)))));
            this.lblHyperVDesc1.Location = new System.Drawing.Point(22, 28);
            this.lblHyperVDesc1.Name = "lblHyperVDesc1";
            this.lblHyperVDesc1.Size = new System.Drawing.Size(310, 15);
            this.lblHyperVDesc1.TabIndex = 47;
            this.lblHyperVDesc1.Text = "HyperV Desc1";
            this.lblHyperVDesc1.MouseHover += new System.EventHandler(this.lblDesc_MouseHover);
            // 
            // btnHyperVRestore_AdvBkpfrm
            // 
            this.btnHyperVRestore_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHyperVRestore_AdvBkpfrm.AutoSize = true;
            this.btnHyperVRestore_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnHyperVRestore_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnHyperVRestore_AdvBkpfrm.BorderThicknes = 0;
            this.btnHyperVRestore_AdvBkpfrm.CornerRadius.All = 4;
            this.btnHyperVRestore_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnHyperVRestore_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnHyperVRestore_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnHyperVRestore_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnHyperVRestore_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnHyperVRestore_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnHyperVRestore_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnHyperVRestore_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnHyperVRestore_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnHyperVRestore_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnHyperVRestore_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnHyperVRestore_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnHyperVRestore_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnHyperVRestore_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnHyperVRestore_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnHyperVRestore_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnHyperVRestore_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnHyperVRestore_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnHyperVRestore_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHyperVRestore_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnHyperVRestore_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnHyperVRestore_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnHyperVRestore_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnHyperVRestore_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnHyperVRestore_AdvBkpfrm.Location = new System.Drawing.Point(205, 1);
            this.btnHyperVRestore_AdvBkpfrm.MinimumSize = new System.Drawing.Size(85, 30);
            this.btnHyperVRestore_AdvBkpfrm.Name = "btnHyperVRestore_AdvBkpfrm";
            this.btnHyperVRestore_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnHyperVRestore_AdvBkpfrm.TabIndex = 44;
            this.btnHyperVRestore_AdvBkpfrm.Text = "&Restore";
            this.btnHyperVRestore_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnHyperVRestore_AdvBkpfrm.Visible = false;
            this.btnHyperVRestore_AdvBkpfrm.Click += new System.EventHandler(this.btnHyperVBackupRestore_Click);
            // 
            // btnHyperVBackup_AdvBkpfrm
            // 
            this.btnHyperVBackup_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHyperVBackup_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnHyperVBackup_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnHyperVBackup_AdvBkpfrm.BorderThicknes = 0;
            this.btnHyperVBackup_AdvBkpfrm.CornerRadius.All = 4;
            this.btnHyperVBackup_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnHyperVBackup_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnHyperVBackup_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnHyperVBackup_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnHyperVBackup_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnHyperVBackup_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnHyperVBackup_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnHyperVBackup_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnHyperVBackup_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnHyperVBackup_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnHyperVBackup_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnHyperVBackup_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnHyperVBackup_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnHyperVBackup_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnHyperVBackup_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnHyperVBackup_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnHyperVBackup_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnHyperVBackup_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnHyperVBackup_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHyperVBackup_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnHyperVBackup_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnHyperVBackup_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnHyperVBackup_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnHyperVBackup_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnHyperVBackup_AdvBkpfrm.Location = new System.Drawing.Point(115, 1);
            this.btnHyperVBackup_AdvBkpfrm.Name = "btnHyperVBackup_AdvBkpfrm";
            this.btnHyperVBackup_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnHyperVBackup_AdvBkpfrm.TabIndex = 43;
            this.btnHyperVBackup_AdvBkpfrm.Text = "&Backup";
            this.btnHyperVBackup_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnHyperVBackup_AdvBkpfrm.Visible = false;
            this.btnHyperVBackup_AdvBkpfrm.Click += new System.EventHandler(this.btnHyperVBackupRestore_Click);
            // 
            // pnlSysState
            // 
            this.pnlSysState.AutoScroll = true;
            this.pnlSysState.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(233)))), ((int)(((byte)(242)))));
            this.pnlSysState.Controls.Add(this.lblSyaStateTitle);
            this.pnlSysState.Controls.Add(this.lblSysState);
            this.pnlSysState.Controls.Add(this.btnSysStateRestore_AdvBkpfrm);
            this.pnlSysState.Controls.Add(this.btnSysStateBackup_AdvBkpfrm);
            this.pnlSysState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSysState.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnlSysState.Location = new System.Drawing.Point(391, 203);
            this.pnlSysState.Name = "pnlSysState";
            this.pnlSysState.Size = new System.Drawing.Size(352, 82);
            this.pnlSysState.TabIndex = 21;
            this.pnlSysState.Click += new System.EventHandler(this.pnlAdvBackupMouseHover);
            this.pnlSysState.Scroll += new System.Windows.Forms.ScrollEventHandler(this.AllPanels_Scroll);
            this.pnlSysState.Paint += new System.Windows.Forms.PaintEventHandler(this.AllPanels_Paint);
            this.pnlSysState.MouseHover += new System.EventHandler(this.pnlAdvBackupMouseHover);
            // 
            // lblSyaStateTitle
            // 
            this.lblSyaStateTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSyaStateTitle.AutoSize = true;
            this.lblSyaStateTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(115)))), ((int)(((byte)(186)))));
            this.lblSyaStateTitle.Location = new System.Drawing.Point(12, 5);
            this.lblSyaStateTitle.Name = "lblSyaStateTitle";
            this.lblSyaStateTitle.Size = new System.Drawing.Size(102, 15);
            this.lblSyaStateTitle.TabIndex = 48;
            this.lblSyaStateTitle.Text = "SystemState Title";
            // 
            // lblSysState
            // 
            this.lblSysState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSysState.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(81)))), ((int)(((byte)(102)))));
            this.lblSysState.Location = new System.Drawing.Point(22, 28);
            this.lblSysState.Name = "lblSysState";
            this.lblSysState.Size = new System.Drawing.Size(310, 15);
            this.lblSysState.TabIndex = 47;
            this.lblSysState.Text = "System State Desc1";
            this.lblSysState.MouseHover += new System.EventHandler(this.lblDesc_MouseHover);
            // 
            // btnSysStateRestore_AdvBkpfrm
            // 
            this.btnSysStateRestore_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSysStateRestore_AdvBkpfrm.AutoSize = true;
            this.btnSysStateRestore_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSysStateRestore_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnSysStateRestore_AdvBkpfrm.BorderThicknes = 0;
            this.btnSysStateRestore_AdvBkpfrm.CornerRadius.All = 4;
            this.btnSysStateRestore_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnSysStateRestore_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnSysStateRestore_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnSysStateRestore_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnSysStateRestore_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSysStateRestore_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnSysStateRestore_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnSysStateRestore_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnSysStateRestore_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnSysStateRestore_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnSysStateRestore_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnSysStateRestore_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnSysStateRestore_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnSysStateRestore_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnSysStateRestore_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnSysStateRestore_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnSysStateRestore_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSysStateRestore_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSysStateRestore_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSysStateRestore_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnSysStateRestore_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnSysStateRestore_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnSysStateRestore_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnSysStateRestore_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnSysStateRestore_AdvBkpfrm.Location = new System.Drawing.Point(205, 1);
            this.btnSysStateRestore_AdvBkpfrm.MinimumSize = new System.Drawing.Size(85, 30);
            this.btnSysStateRestore_AdvBkpfrm.Name = "btnSysStateRestore_AdvBkpfrm";
            this.btnSysStateRestore_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnSysStateRestore_AdvBkpfrm.TabIndex = 44;
            this.btnSysStateRestore_AdvBkpfrm.Text = "&Restore";
            this.btnSysStateRestore_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnSysStateRestore_AdvBkpfrm.Visible = false;
            this.btnSysStateRestore_AdvBkpfrm.Click += new System.EventHandler(this.btnSysStateBackupRestore_Click);
            // 
            // btnSysStateBackup_AdvBkpfrm
            // 
            this.btnSysStateBackup_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSysStateBackup_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSysStateBackup_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnSysStateBackup_AdvBkpfrm.BorderThicknes = 0;
            this.btnSysStateBackup_AdvBkpfrm.CornerRadius.All = 4;
            this.btnSysStateBackup_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnSysStateBackup_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnSysStateBackup_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnSysStateBackup_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnSysStateBackup_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSysStateBackup_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnSysStateBackup_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnSysStateBackup_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnSysStateBackup_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnSysStateBackup_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnSysStateBackup_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnSysStateBackup_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnSysStateBackup_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnSysStateBackup_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnSysStateBackup_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnSysStateBackup_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnSysStateBackup_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSysStateBackup_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSysStateBackup_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSysStateBackup_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnSysStateBackup_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnSysStateBackup_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnSysStateBackup_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnSysStateBackup_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnSysStateBackup_AdvBkpfrm.Location = new System.Drawing.Point(115, 1);
            this.btnSysStateBackup_AdvBkpfrm.Name = "btnSysStateBackup_AdvBkpfrm";
            this.btnSysStateBackup_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnSysStateBackup_AdvBkpfrm.TabIndex = 43;
            this.btnSysStateBackup_AdvBkpfrm.Text = "&Backup";
            this.btnSysStateBackup_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnSysStateBackup_AdvBkpfrm.Visible = false;
            this.btnSysStateBackup_AdvBkpfrm.Click += new System.EventHandler(this.btnSysStateBackupRestore_Click);
            // 
            // pnlOracleServer
            // 
            this.pnlOracleServer.AutoScroll = true;
            this.pnlOracleServer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(233)))), ((int)(((byte)(242)))));
            this.pnlOracleServer.Controls.Add(this.lblOracleTitle);
            this.pnlOracleServer.Controls.Add(this.lblOracleDesc2);
            this.pnlOracleServer.Controls.Add(this.lblOracleDesc1);
            this.pnlOracleServer.Controls.Add(this.btnOraclekRestore_AdvBkpfrm);
            this.pnlOracleServer.Controls.Add(this.btnOraclekBackup_AdvBkpfrm);
            this.pnlOracleServer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOracleServer.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnlOracleServer.Location = new System.Drawing.Point(18, 203);
            this.pnlOracleServer.Name = "pnlOracleServer";
            this.pnlOracleServer.Size = new System.Drawing.Size(352, 82);
            this.pnlOracleServer.TabIndex = 20;
            this.pnlOracleServer.Click += new System.EventHandler(this.pnlAdvBackupMouseHover);
            this.pnlOracleServer.Scroll += new System.Windows.Forms.ScrollEventHandler(this.AllPanels_Scroll);
            this.pnlOracleServer.Paint += new System.Windows.Forms.PaintEventHandler(this.AllPanels_Paint);
            this.pnlOracleServer.MouseHover += new System.EventHandler(this.pnlAdvBackupMouseHover);
            // 
            // lblOracleTitle
            // 
            this.lblOracleTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOracleTitle.AutoSize = true;
            this.lblOracleTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(115)))), ((int)(((byte)(186)))));
            this.lblOracleTitle.Location = new System.Drawing.Point(12, 5);
            this.lblOracleTitle.Name = "lblOracleTitle";
            this.lblOracleTitle.Size = new System.Drawing.Size(69, 15);
            this.lblOracleTitle.TabIndex = 49;
            this.lblOracleTitle.Text = "Oracle Title";
            // 
            // lblOracleDesc2
            // 
            this.lblOracleDesc2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOracleDesc2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(81)))), ((int)(((byte)(102)))));
            this.lblOracleDesc2.Location = new System.Drawing.Point(22, 50);
            this.lblOracleDesc2.Name = "lblOracleDesc2";
            this.lblOracleDesc2.Size = new System.Drawing.Size(310, 15);
            this.lblOracleDesc2.TabIndex = 48;
            this.lblOracleDesc2.Text = "Oracle Desc2";
            this.lblOracleDesc2.MouseHover += new System.EventHandler(this.lblDesc_MouseHover);
            // 
            // lblOracleDesc1
            // 
            this.lblOracleDesc1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOracleDesc1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(81)))), ((int)(((byte)(102)))));
            this.lblOracleDesc1.Location = new System.Drawing.Point(22, 28);
            this.lblOracleDesc1.Name = "lblOracleDesc1";
            this.lblOracleDesc1.Size = new System.Drawing.Size(310, 15);
            this.lblOracleDesc1.TabIndex = 47;
            this.lblOracleDesc1.Text = "Oracle Desc1";
            this.lblOracleDesc1.MouseHover += new System.EventHandler(this.lblDesc_MouseHover);
            // 
            // btnOraclekRestore_AdvBkpfrm
            // 
            this.btnOraclekRestore_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOraclekRestore_AdvBkpfrm.AutoSize = true;
            this.btnOraclekRestore_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnOraclekRestore_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnOraclekRestore_AdvBkpfrm.BorderThicknes = 0;
            this.btnOraclekRestore_AdvBkpfrm.CornerRadius.All = 4;
            this.btnOraclekRestore_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnOraclekRestore_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnOraclekRestore_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnOraclekRestore_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnOraclekRestore_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOraclekRestore_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnOraclekRestore_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnOraclekRestore_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnOraclekRestore_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnOraclekRestore_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnOraclekRestore_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnOraclekRestore_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnOraclekRestore_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnOraclekRestore_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnOraclekRestore_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnOraclekRestore_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnOraclekRestore_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOraclekRestore_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOraclekRestore_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOraclekRestore_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnOraclekRestore_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnOraclekRestore_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnOraclekRestore_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnOraclekRestore_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnOraclekRestore_AdvBkpfrm.Location = new System.Drawing.Point(205, 1);
            this.btnOraclekRestore_AdvBkpfrm.MinimumSize = new System.Drawing.Size(85, 30);
            this.btnOraclekRestore_AdvBkpfrm.Name = "btnOraclekRestore_AdvBkpfrm";
            this.btnOraclekRestore_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnOraclekRestore_AdvBkpfrm.TabIndex = 44;
            this.btnOraclekRestore_AdvBkpfrm.Text = "&Restore";
            this.btnOraclekRestore_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnOraclekRestore_AdvBkpfrm.Visible = false;
            this.btnOraclekRestore_AdvBkpfrm.Click += new System.EventHandler(this.btnOraclekBackup_Click);
            // 
            // btnOraclekBackup_AdvBkpfrm
            // 
            this.btnOraclekBackup_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOraclekBackup_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnOraclekBackup_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnOraclekBackup_AdvBkpfrm.BorderThicknes = 0;
            this.btnOraclekBackup_AdvBkpfrm.CornerRadius.All = 4;
            this.btnOraclekBackup_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnOraclekBackup_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnOraclekBackup_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnOraclekBackup_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnOraclekBackup_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOraclekBackup_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnOraclekBackup_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnOraclekBackup_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnOraclekBackup_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnOraclekBackup_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnOraclekBackup_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnOraclekBackup_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnOraclekBackup_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnOraclekBackup_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnOraclekBackup_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnOraclekBackup_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnOraclekBackup_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOraclekBackup_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOraclekBackup_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOraclekBackup_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnOraclekBackup_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnOraclekBackup_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnOraclekBackup_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnOraclekBackup_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnOraclekBackup_AdvBkpfrm.Location = new System.Drawing.Point(115, 1);
            this.btnOraclekBackup_AdvBkpfrm.Name = "btnOraclekBackup_AdvBkpfrm";
            this.btnOraclekBackup_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnOraclekBackup_AdvBkpfrm.TabIndex = 43;
            this.btnOraclekBackup_AdvBkpfrm.Text = "&Backup";
            this.btnOraclekBackup_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnOraclekBackup_AdvBkpfrm.Visible = false;
            this.btnOraclekBackup_AdvBkpfrm.Click += new System.EventHandler(this.btnOraclekBackup_Click);
            // 
            // pnlSQLServer
            // 
            this.pnlSQLServer.AutoScroll = true;
            this.pnlSQLServer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(233)))), ((int)(((byte)(242)))));
            this.pnlSQLServer.Controls.Add(this.lblSQLTitle);
            this.pnlSQLServer.Controls.Add(this.lblSQLDesc2);
            this.pnlSQLServer.Controls.Add(this.lblSQLDesc1);
            this.pnlSQLServer.Controls.Add(this.btnSQLRestore_AdvBkpfrm);
            this.pnlSQLServer.Controls.Add(this.btnSQLBackup_AdvBkpfrm);
            this.pnlSQLServer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSQLServer.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnlSQLServer.Location = new System.Drawing.Point(18, 11);
            this.pnlSQLServer.Name = "pnlSQLServer";
            this.pnlSQLServer.Size = new System.Drawing.Size(352, 82);
            this.pnlSQLServer.TabIndex = 18;
            this.pnlSQLServer.Click += new System.EventHandler(this.pnlAdvBackupMouseHover);
            this.pnlSQLServer.Scroll += new System.Windows.Forms.ScrollEventHandler(this.AllPanels_Scroll);
            this.pnlSQLServer.Paint += new System.Windows.Forms.PaintEventHandler(this.AllPanels_Paint);
            this.pnlSQLServer.MouseHover += new System.EventHandler(this.pnlAdvBackupMouseHover);
            // 
            // lblSQLTitle
            // 
            this.lblSQLTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSQLTitle.AutoSize = true;
            this.lblSQLTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(115)))), ((int)(((byte)(186)))));
            this.lblSQLTitle.Location = new System.Drawing.Point(12, 5);
            this.lblSQLTitle.Name = "lblSQLTitle";
            this.lblSQLTitle.Size = new System.Drawing.Size(57, 15);
            this.lblSQLTitle.TabIndex = 45;
            this.lblSQLTitle.Text = "SQL Title";
            // 
            // lblSQLDesc2
            // 
            this.lblSQLDesc2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSQLDesc2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(81)))), ((int)(((byte)(102)))));
            this.lblSQLDesc2.Location = new System.Drawing.Point(22, 50);
            this.lblSQLDesc2.Name = "lblSQLDesc2";
            this.lblSQLDesc2.Size = new System.Drawing.Size(310, 15);
            this.lblSQLDesc2.TabIndex = 44;
            this.lblSQLDesc2.Text = "SQL Desc2";
            this.lblSQLDesc2.MouseHover += new System.EventHandler(this.lblDesc_MouseHover);
            // 
            // lblSQLDesc1
            // 
            this.lblSQLDesc1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSQLDesc1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(81)))), ((int)(((byte)(102)))));
            this.lblSQLDesc1.Location = new System.Drawing.Point(22, 28);
            this.lblSQLDesc1.Name = "lblSQLDesc1";
            this.lblSQLDesc1.Size = new System.Drawing.Size(310, 15);
            this.lblSQLDesc1.TabIndex = 43;
            this.lblSQLDesc1.Text = "SQL Desc1";
            this.lblSQLDesc1.MouseHover += new System.EventHandler(this.lblDesc_MouseHover);
            // 
            // btnSQLRestore_AdvBkpfrm
            // 
            this.btnSQLRestore_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSQLRestore_AdvBkpfrm.AutoSize = true;
            this.btnSQLRestore_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSQLRestore_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnSQLRestore_AdvBkpfrm.BorderThicknes = 0;
            this.btnSQLRestore_AdvBkpfrm.CornerRadius.All = 4;
            this.btnSQLRestore_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnSQLRestore_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnSQLRestore_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnSQLRestore_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnSQLRestore_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSQLRestore_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnSQLRestore_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnSQLRestore_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnSQLRestore_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnSQLRestore_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnSQLRestore_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnSQLRestore_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnSQLRestore_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnSQLRestore_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnSQLRestore_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnSQLRestore_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnSQLRestore_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSQLRestore_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSQLRestore_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSQLRestore_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnSQLRestore_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnSQLRestore_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnSQLRestore_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnSQLRestore_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnSQLRestore_AdvBkpfrm.Location = new System.Drawing.Point(205, 1);
            this.btnSQLRestore_AdvBkpfrm.MinimumSize = new System.Drawing.Size(85, 30);
            this.btnSQLRestore_AdvBkpfrm.Name = "btnSQLRestore_AdvBkpfrm";
            this.btnSQLRestore_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnSQLRestore_AdvBkpfrm.TabIndex = 42;
            this.btnSQLRestore_AdvBkpfrm.Text = "&Restore";
            this.btnSQLRestore_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnSQLRestore_AdvBkpfrm.Visible = false;
            this.btnSQLRestore_AdvBkpfrm.Click += new System.EventHandler(this.btnSqlBackup_Click);
            // 
            // btnSQLBackup_AdvBkpfrm
            // 
            this.btnSQLBackup_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSQLBackup_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSQLBackup_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnSQLBackup_AdvBkpfrm.BorderThicknes = 0;
            this.btnSQLBackup_AdvBkpfrm.CornerRadius.All = 4;
            this.btnSQLBackup_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnSQLBackup_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnSQLBackup_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnSQLBackup_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnSQLBackup_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSQLBackup_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnSQLBackup_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnSQLBackup_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnSQLBackup_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnSQLBackup_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnSQLBackup_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnSQLBackup_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnSQLBackup_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnSQLBackup_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnSQLBackup_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnSQLBackup_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnSQLBackup_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSQLBackup_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSQLBackup_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSQLBackup_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnSQLBackup_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnSQLBackup_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnSQLBackup_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnSQLBackup_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnSQLBackup_AdvBkpfrm.Location = new System.Drawing.Point(115, 1);
            this.btnSQLBackup_AdvBkpfrm.Name = "btnSQLBackup_AdvBkpfrm";
            this.btnSQLBackup_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnSQLBackup_AdvBkpfrm.TabIndex = 41;
            this.btnSQLBackup_AdvBkpfrm.Text = "&Backup";
            this.btnSQLBackup_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnSQLBackup_AdvBkpfrm.Visible = false;
            this.btnSQLBackup_AdvBkpfrm.Click += new System.EventHandler(this.btnSqlBackup_Click);
            // 
            // pnlExchBrick
            // 
            this.pnlExchBrick.AutoScroll = true;
            this.pnlExchBrick.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(233)))), ((int)(((byte)(242)))));
            this.pnlExchBrick.Controls.Add(this.lblBrickTitle);
            this.pnlExchBrick.Controls.Add(this.lblBrickDesc2);
            this.pnlExchBrick.Controls.Add(this.lblBrickDesc1);
            this.pnlExchBrick.Controls.Add(this.btnExchBrickRestore_AdvBkpfrm);
            this.pnlExchBrick.Controls.Add(this.btnExchBrickBackup_AdvBkpfrm);
            this.pnlExchBrick.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlExchBrick.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnlExchBrick.Location = new System.Drawing.Point(18, 107);
            this.pnlExchBrick.Name = "pnlExchBrick";
            this.pnlExchBrick.Size = new System.Drawing.Size(352, 82);
            this.pnlExchBrick.TabIndex = 19;
            this.pnlExchBrick.Click += new System.EventHandler(this.pnlAdvBackupMouseHover);
            this.pnlExchBrick.Scroll += new System.Windows.Forms.ScrollEventHandler(this.AllPanels_Scroll);
            this.pnlExchBrick.Paint += new System.Windows.Forms.PaintEventHandler(this.AllPanels_Paint);
            this.pnlExchBrick.MouseHover += new System.EventHandler(this.pnlAdvBackupMouseHover);
            // 
            // lblBrickTitle
            // 
            this.lblBrickTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBrickTitle.AutoSize = true;
            this.lblBrickTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(115)))), ((int)(((byte)(186)))));
            this.lblBrickTitle.Location = new System.Drawing.Point(12, 5);
            this.lblBrickTitle.Name = "lblBrickTitle";
            this.lblBrickTitle.Size = new System.Drawing.Size(60, 15);
            this.lblBrickTitle.TabIndex = 47;
            this.lblBrickTitle.Text = "Brick Title";
            // 
            // lblBrickDesc2
            // 
            this.lblBrickDesc2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBrickDesc2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(81)))), ((int)(((byte)(102)))));
            this.lblBrickDesc2.Location = new System.Drawing.Point(22, 50);
            this.lblBrickDesc2.Name = "lblBrickDesc2";
            this.lblBrickDesc2.Size = new System.Drawing.Size(310, 15);
            this.lblBrickDesc2.TabIndex = 46;
            this.lblBrickDesc2.Text = "Brick Desc2";
            this.lblBrickDesc2.MouseHover += new System.EventHandler(this.lblDesc_MouseHover);
            // 
            // lblBrickDesc1
            // 
            this.lblBrickDesc1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBrickDesc1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(81)))), ((int)(((byte)(102)))));
            this.lblBrickDesc1.Location = new System.Drawing.Point(22, 28);
            this.lblBrickDesc1.Name = "lblBrickDesc1";
            this.lblBrickDesc1.Size = new System.Drawing.Size(310, 15);
            this.lblBrickDesc1.TabIndex = 45;
            this.lblBrickDesc1.Text = "Brick Desc1";
            this.lblBrickDesc1.MouseHover += new System.EventHandler(this.lblDesc_MouseHover);
            // 
            // btnExchBrickRestore_AdvBkpfrm
            // 
            this.btnExchBrickRestore_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExchBrickRestore_AdvBkpfrm.AutoSize = true;
            this.btnExchBrickRestore_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnExchBrickRestore_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnExchBrickRestore_AdvBkpfrm.BorderThicknes = 0;
            this.btnExchBrickRestore_AdvBkpfrm.CornerRadius.All = 4;
            this.btnExchBrickRestore_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnExchBrickRestore_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnExchBrickRestore_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnExchBrickRestore_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnExchBrickRestore_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExchBrickRestore_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnExchBrickRestore_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnExchBrickRestore_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnExchBrickRestore_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnExchBrickRestore_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnExchBrickRestore_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnExchBrickRestore_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnExchBrickRestore_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnExchBrickRestore_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnExchBrickRestore_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnExchBrickRestore_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnExchBrickRestore_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExchBrickRestore_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExchBrickRestore_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExchBrickRestore_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnExchBrickRestore_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnExchBrickRestore_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnExchBrickRestore_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnExchBrickRestore_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnExchBrickRestore_AdvBkpfrm.Location = new System.Drawing.Point(205, 1);
            this.btnExchBrickRestore_AdvBkpfrm.MinimumSize = new System.Drawing.Size(85, 30);
            this.btnExchBrickRestore_AdvBkpfrm.Name = "btnExchBrickRestore_AdvBkpfrm";
            this.btnExchBrickRestore_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnExchBrickRestore_AdvBkpfrm.TabIndex = 44;
            this.btnExchBrickRestore_AdvBkpfrm.Text = "&Restore";
            this.btnExchBrickRestore_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnExchBrickRestore_AdvBkpfrm.Visible = false;
            this.btnExchBrickRestore_AdvBkpfrm.Click += new System.EventHandler(this.btnExchBrickBackupRestore_Click);
            // 
            // btnExchBrickBackup_AdvBkpfrm
            // 
            this.btnExchBrickBackup_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExchBrickBackup_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnExchBrickBackup_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnExchBrickBackup_AdvBkpfrm.BorderThicknes = 0;
            this.btnExchBrickBackup_AdvBkpfrm.CornerRadius.All = 4;
            this.btnExchBrickBackup_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnExchBrickBackup_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnExchBrickBackup_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnExchBrickBackup_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnExchBrickBackup_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExchBrickBackup_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnExchBrickBackup_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnExchBrickBackup_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnExchBrickBackup_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnExchBrickBackup_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnExchBrickBackup_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnExchBrickBackup_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnExchBrickBackup_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnExchBrickBackup_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnExchBrickBackup_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnExchBrickBackup_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnExchBrickBackup_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExchBrickBackup_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExchBrickBackup_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExchBrickBackup_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnExchBrickBackup_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnExchBrickBackup_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnExchBrickBackup_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnExchBrickBackup_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnExchBrickBackup_AdvBkpfrm.Location = new System.Drawing.Point(115, 1);
            this.btnExchBrickBackup_AdvBkpfrm.Name = "btnExchBrickBackup_AdvBkpfrm";
            this.btnExchBrickBackup_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnExchBrickBackup_AdvBkpfrm.TabIndex = 43;
            this.btnExchBrickBackup_AdvBkpfrm.Text = "&Backup";
            this.btnExchBrickBackup_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnExchBrickBackup_AdvBkpfrm.Visible = false;
            this.btnExchBrickBackup_AdvBkpfrm.Click += new System.EventHandler(this.btnExchBrickBackupRestore_Click);
            // 
            // pnlExchServer
            // 
            this.pnlExchServer.AutoScroll = true;
            this.pnlExchServer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(233)))), ((int)(((byte)(242)))));
            this.pnlExchServer.Controls.Add(this.lblExchTitle);
            this.pnlExchServer.Controls.Add(this.lblExchDesc2);
            this.pnlExchServer.Controls.Add(this.lblExchDesc1);
            this.pnlExchServer.Controls.Add(this.btnExchRestore_AdvBkpfrm);
            this.pnlExchServer.Controls.Add(this.btnExchBackup_AdvBkpfrm);
            this.pnlExchServer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlExchServer.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnlExchServer.Location = new System.Drawing.Point(391, 11);
            this.pnlExchServer.Name = "pnlExchServer";
            this.pnlExchServer.Size = new System.Drawing.Size(352, 82);
            this.pnlExchServer.TabIndex = 17;
            this.pnlExchServer.Click += new System.EventHandler(this.pnlAdvBackupMouseHover);
            this.pnlExchServer.Scroll += new System.Windows.Forms.ScrollEventHandler(this.AllPanels_Scroll);
            this.pnlExchServer.Paint += new System.Windows.Forms.PaintEventHandler(this.AllPanels_Paint);
            this.pnlExchServer.MouseHover += new System.EventHandler(this.pnlAdvBackupMouseHover);
            // 
            // lblExchTitle
            // 
            this.lblExchTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExchTitle.AutoSize = true;
            this.lblExchTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(115)))), ((int)(((byte)(186)))));
            this.lblExchTitle.Location = new System.Drawing.Point(12, 5);
            this.lblExchTitle.Name = "lblExchTitle";
            this.lblExchTitle.Size = new System.Drawing.Size(59, 15);
            this.lblExchTitle.TabIndex = 49;
            this.lblExchTitle.Text = "Exch Title";
            // 
            // lblExchDesc2
            // 
            this.lblExchDesc2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExchDesc2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(81)))), ((int)(((byte)(102)))));
            this.lblExchDesc2.Location = new System.Drawing.Point(22, 50);
            this.lblExchDesc2.Name = "lblExchDesc2";
            this.lblExchDesc2.Size = new System.Drawing.Size(310, 15);
            this.lblExchDesc2.TabIndex = 48;
            this.lblExchDesc2.Text = "Exch Desc2";
            this.lblExchDesc2.MouseHover += new System.EventHandler(this.lblDesc_MouseHover);
            // 
            // lblExchDesc1
            // 
            this.lblExchDesc1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExchDesc1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(81)))), ((int)(((byte)(102)))));
            this.lblExchDesc1.Location = new System.Drawing.Point(22, 28);
            this.lblExchDesc1.Name = "lblExchDesc1";
            this.lblExchDesc1.Size = new System.Drawing.Size(310, 15);
            this.lblExchDesc1.TabIndex = 47;
            this.lblExchDesc1.Text = "Exch Desc1";
            this.lblExchDesc1.MouseHover += new System.EventHandler(this.lblDesc_MouseHover);
            // 
            // btnExchRestore_AdvBkpfrm
            // 
            this.btnExchRestore_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExchRestore_AdvBkpfrm.AutoSize = true;
            this.btnExchRestore_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnExchRestore_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnExchRestore_AdvBkpfrm.BorderThicknes = 0;
            this.btnExchRestore_AdvBkpfrm.CornerRadius.All = 4;
            this.btnExchRestore_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnExchRestore_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnExchRestore_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnExchRestore_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnExchRestore_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExchRestore_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnExchRestore_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnExchRestore_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnExchRestore_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnExchRestore_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnExchRestore_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnExchRestore_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnExchRestore_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnExchRestore_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnExchRestore_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnExchRestore_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnExchRestore_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExchRestore_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExchRestore_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExchRestore_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnExchRestore_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnExchRestore_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnExchRestore_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnExchRestore_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnExchRestore_AdvBkpfrm.Location = new System.Drawing.Point(205, 1);
            this.btnExchRestore_AdvBkpfrm.MinimumSize = new System.Drawing.Size(85, 30);
            this.btnExchRestore_AdvBkpfrm.Name = "btnExchRestore_AdvBkpfrm";
            this.btnExchRestore_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnExchRestore_AdvBkpfrm.TabIndex = 44;
            this.btnExchRestore_AdvBkpfrm.Text = "&Restore";
            this.btnExchRestore_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnExchRestore_AdvBkpfrm.Visible = false;
            this.btnExchRestore_AdvBkpfrm.Click += new System.EventHandler(this.btnExchBackup_Click);
            // 
            // btnExchBackup_AdvBkpfrm
            // 
            this.btnExchBackup_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExchBackup_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnExchBackup_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnExchBackup_AdvBkpfrm.BorderThicknes = 0;
            this.btnExchBackup_AdvBkpfrm.CornerRadius.All = 4;
            this.btnExchBackup_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnExchBackup_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnExchBackup_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnExchBackup_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnExchBackup_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExchBackup_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnExchBackup_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnExchBackup_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnExchBackup_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnExchBackup_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnExchBackup_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnExchBackup_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnExchBackup_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnExchBackup_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnExchBackup_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnExchBackup_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnExchBackup_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExchBackup_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExchBackup_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExchBackup_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnExchBackup_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnExchBackup_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnExchBackup_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnExchBackup_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnExchBackup_AdvBkpfrm.Location = new System.Drawing.Point(115, 1);
            this.btnExchBackup_AdvBkpfrm.Name = "btnExchBackup_AdvBkpfrm";
            this.btnExchBackup_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnExchBackup_AdvBkpfrm.TabIndex = 43;
            this.btnExchBackup_AdvBkpfrm.Text = "&Backup";
            this.btnExchBackup_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnExchBackup_AdvBkpfrm.Visible = false;
            this.btnExchBackup_AdvBkpfrm.Click += new System.EventHandler(this.btnExchBackup_Click);
            // 
            // pnlSharePtServer
            // 
            this.pnlSharePtServer.AutoScroll = true;
            this.pnlSharePtServer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(233)))), ((int)(((byte)(242)))));
            this.pnlSharePtServer.Controls.Add(this.lblSharePtTitle);
            this.pnlSharePtServer.Controls.Add(this.lblSharePtDesc2);
            this.pnlSharePtServer.Controls.Add(this.lblSharePtDesc1);
            this.pnlSharePtServer.Controls.Add(this.btnSharePtRestore_AdvBkpfrm);
            this.pnlSharePtServer.Controls.Add(this.btnSharePtBackup_AdvBkpfrm);
            this.pnlSharePtServer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSharePtServer.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pnlSharePtServer.Location = new System.Drawing.Point(391, 107);
            this.pnlSharePtServer.Name = "pnlSharePtServer";
            this.pnlSharePtServer.Size = new System.Drawing.Size(352, 82);
            this.pnlSharePtServer.TabIndex = 17;
            this.pnlSharePtServer.Click += new System.EventHandler(this.pnlAdvBackupMouseHover);
            this.pnlSharePtServer.Scroll += new System.Windows.Forms.ScrollEventHandler(this.AllPanels_Scroll);
            this.pnlSharePtServer.Paint += new System.Windows.Forms.PaintEventHandler(this.AllPanels_Paint);
            this.pnlSharePtServer.MouseHover += new System.EventHandler(this.pnlAdvBackupMouseHover);
            // 
            // lblSharePtTitle
            // 
            this.lblSharePtTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSharePtTitle.AutoSize = true;
            this.lblSharePtTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(115)))), ((int)(((byte)(186)))));
            this.lblSharePtTitle.Location = new System.Drawing.Point(12, 5);
            this.lblSharePtTitle.Name = "lblSharePtTitle";
            this.lblSharePtTitle.Size = new System.Drawing.Size(94, 15);
            this.lblSharePtTitle.TabIndex = 49;
            this.lblSharePtTitle.Text = "SharePoint Title";
            // 
            // lblSharePtDesc2
            // 
            this.lblSharePtDesc2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSharePtDesc2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(81)))), ((int)(((byte)(102)))));
            this.lblSharePtDesc2.Location = new System.Drawing.Point(22, 50);
            this.lblSharePtDesc2.Name = "lblSharePtDesc2";
            this.lblSharePtDesc2.Size = new System.Drawing.Size(310, 15);
            this.lblSharePtDesc2.TabIndex = 48;
            this.lblSharePtDesc2.Text = "SharePoint Desc2";
            this.lblSharePtDesc2.MouseHover += new System.EventHandler(this.lblDesc_MouseHover);
            // 
            // lblSharePtDesc1
            // 
            this.lblSharePtDesc1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSharePtDesc1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(81)))), ((int)(((byte)(102)))));
            this.lblSharePtDesc1.Location = new System.Drawing.Point(22, 28);
            this.lblSharePtDesc1.Name = "lblSharePtDesc1";
            this.lblSharePtDesc1.Size = new System.Drawing.Size(310, 15);
            this.lblSharePtDesc1.TabIndex = 47;
            this.lblSharePtDesc1.Text = "SharePoint Desc1";
            this.lblSharePtDesc1.MouseHover += new System.EventHandler(this.lblDesc_MouseHover);
            // 
            // btnSharePtRestore_AdvBkpfrm
            // 
            this.btnSharePtRestore_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSharePtRestore_AdvBkpfrm.AutoSize = true;
            this.btnSharePtRestore_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSharePtRestore_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnSharePtRestore_AdvBkpfrm.BorderThicknes = 0;
            this.btnSharePtRestore_AdvBkpfrm.CornerRadius.All = 4;
            this.btnSharePtRestore_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnSharePtRestore_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnSharePtRestore_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnSharePtRestore_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnSharePtRestore_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSharePtRestore_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnSharePtRestore_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnSharePtRestore_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnSharePtRestore_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnSharePtRestore_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnSharePtRestore_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnSharePtRestore_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnSharePtRestore_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnSharePtRestore_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnSharePtRestore_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnSharePtRestore_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnSharePtRestore_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSharePtRestore_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSharePtRestore_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSharePtRestore_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnSharePtRestore_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnSharePtRestore_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnSharePtRestore_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnSharePtRestore_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnSharePtRestore_AdvBkpfrm.Location = new System.Drawing.Point(205, 1);
            this.btnSharePtRestore_AdvBkpfrm.MinimumSize = new System.Drawing.Size(85, 30);
            this.btnSharePtRestore_AdvBkpfrm.Name = "btnSharePtRestore_AdvBkpfrm";
            this.btnSharePtRestore_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnSharePtRestore_AdvBkpfrm.TabIndex = 44;
            this.btnSharePtRestore_AdvBkpfrm.Text = "&Restore";
            this.btnSharePtRestore_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnSharePtRestore_AdvBkpfrm.Visible = false;
            this.btnSharePtRestore_AdvBkpfrm.Click += new System.EventHandler(this.btnSharePtBackupRestore_Click);
            // 
            // btnSharePtBackup_AdvBkpfrm
            // 
            this.btnSharePtBackup_AdvBkpfrm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSharePtBackup_AdvBkpfrm.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSharePtBackup_AdvBkpfrm.BackColor = System.Drawing.Color.Transparent;
            this.btnSharePtBackup_AdvBkpfrm.BorderThicknes = 0;
            this.btnSharePtBackup_AdvBkpfrm.CornerRadius.All = 4;
            this.btnSharePtBackup_AdvBkpfrm.CornerRadius.BottomLeft = 4;
            this.btnSharePtBackup_AdvBkpfrm.CornerRadius.BottomRight = 4;
            this.btnSharePtBackup_AdvBkpfrm.CornerRadius.TopLeft = 4;
            this.btnSharePtBackup_AdvBkpfrm.CornerRadius.TopRight = 4;
            this.btnSharePtBackup_AdvBkpfrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSharePtBackup_AdvBkpfrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnSharePtBackup_AdvBkpfrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnSharePtBackup_AdvBkpfrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnSharePtBackup_AdvBkpfrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnSharePtBackup_AdvBkpfrm.CustomStyle.EndPoint1 = 0;
            this.btnSharePtBackup_AdvBkpfrm.CustomStyle.EndPoint2 = 0;
            this.btnSharePtBackup_AdvBkpfrm.CustomStyle.HasMultiColor = false;
            this.btnSharePtBackup_AdvBkpfrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnSharePtBackup_AdvBkpfrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnSharePtBackup_AdvBkpfrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnSharePtBackup_AdvBkpfrm.FlatAppearance.BorderSize = 0;
            this.btnSharePtBackup_AdvBkpfrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSharePtBackup_AdvBkpfrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSharePtBackup_AdvBkpfrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSharePtBackup_AdvBkpfrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnSharePtBackup_AdvBkpfrm.ForeColor = System.Drawing.SystemColors.Window;
            this.btnSharePtBackup_AdvBkpfrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnSharePtBackup_AdvBkpfrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnSharePtBackup_AdvBkpfrm.ImageStyle.ShowImage = false;
            this.btnSharePtBackup_AdvBkpfrm.Location = new System.Drawing.Point(115, 1);
            this.btnSharePtBackup_AdvBkpfrm.Name = "btnSharePtBackup_AdvBkpfrm";
            this.btnSharePtBackup_AdvBkpfrm.Size = new System.Drawing.Size(85, 30);
            this.btnSharePtBackup_AdvBkpfrm.TabIndex = 43;
            this.btnSharePtBackup_AdvBkpfrm.Text = "&Backup";
            this.btnSharePtBackup_AdvBkpfrm.UseVisualStyleBackColor = false;
            this.btnSharePtBackup_AdvBkpfrm.Visible = false;
            this.btnSharePtBackup_AdvBkpfrm.Click += new System.EventHandler(this.btnSharePtBackupRestore_Click);
            // 
            // sqlServerControl
            // 
            this.sqlServerControl.ApplicationDetails = null;
            this.sqlServerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlServerControl.IsRestoreInProgress = false;
            this.sqlServerControl.Location = new System.Drawing.Point(0, 0);
            this.sqlServerControl.Name = "sqlServerControl";
            this.sqlServerControl.Size = new System.Drawing.Size(763, 497);
            this.sqlServerControl.TabIndex = 2;
            // 
            // oracleServerControl1
            // 
            this.oracleServerControl1.ApplicationDetails = null;
            this.oracleServerControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.oracleServerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oracleServerControl1.IsRestoreInProgress = false;
            this.oracleServerControl1.Location = new System.Drawing.Point(0, 0);
            this.oracleServerControl1.Name = "oracleServerControl1";
            this.oracleServerControl1.Size = new System.Drawing.Size(763, 497);
            this.oracleServerControl1.TabIndex = 18;
            // 
            // exchangeServerControl
            // 
            this.exchangeServerControl.ApplicationDetails = null;
            this.exchangeServerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exchangeServerControl.IsRestoreInProgress = false;
            this.exchangeServerControl.Location = new System.Drawing.Point(0, 0);
            this.exchangeServerControl.Name = "exchangeServerControl";
            this.exchangeServerControl.Size = new System.Drawing.Size(763, 497);
            this.exchangeServerControl.TabIndex = 2;
            // 
            // exchBrickControl1
            // 
            this.exchBrickControl1.ApplicationDetails = null;
            this.exchBrickControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exchBrickControl1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.exchBrickControl1.IsRestoreInProgress = false;
            this.exchBrickControl1.Location = new System.Drawing.Point(0, 0);
            this.exchBrickControl1.Margin = new System.Windows.Forms.Padding(4);
            this.exchBrickControl1.Name = "exchBrickControl1";
            this.exchBrickControl1.Size = new System.Drawing.Size(763, 497);
            this.exchBrickControl1.TabIndex = 19;
            // 
            // sharePointControl1
            // 
            this.sharePointControl1.ApplicationDetails = null;
            this.sharePointControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sharePointControl1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sharePointControl1.IsRestoreInProgress = false;
            this.sharePointControl1.Location = new System.Drawing.Point(0, 0);
            this.sharePointControl1.Name = "sharePointControl1";
            this.sharePointControl1.Size = new System.Drawing.Size(763, 497);
            this.sharePointControl1.TabIndex = 20;
            // 
            // systemStateControl1
            // 
            this.systemStateControl1.ApplicationDetails = null;
            this.systemStateControl1.AutoSize = true;
            this.systemStateControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.systemStateControl1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.systemStateControl1.IsRestoreInProgress = false;
            this.systemStateControl1.Location = new System.Drawing.Point(0, 0);
            this.systemStateControl1.Name = "systemStateControl1";
            this.systemStateControl1.Size = new System.Drawing.Size(763, 497);
            this.systemStateControl1.TabIndex = 19;
            // 
            // hyperVControl1
            // 
            this.hyperVControl1.ApplicationDetails = null;
            this.hyperVControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hyperVControl1.IsRestoreInProgress = false;
            this.hyperVControl1.Location = new System.Drawing.Point(0, 0);
            this.hyperVControl1.Name = "hyperVControl1";
            this.hyperVControl1.Size = new System.Drawing.Size(763, 497);
            this.hyperVControl1.TabIndex = 20;
            // 
            // vMwareControl1
            // 
            this.vMwareControl1.ApplicationDetails = null;
            this.vMwareControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.vMwareControl1.BackColor = System.Drawing.Color.Transparent;
            this.vMwareControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vMwareControl1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.vMwareControl1.IsRestoreInProgress = false;
            this.vMwareControl1.Location = new System.Drawing.Point(0, 0);
            this.vMwareControl1.Name = "vMwareControl1";
            this.vMwareControl1.Size = new System.Drawing.Size(763, 497);
            this.vMwareControl1.TabIndex = 21;
            // 
            // office365Control1
            // 
            this.office365Control1.ApplicationDetails = null;
            this.office365Control1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.office365Control1.BackColor = System.Drawing.Color.Transparent;
            this.office365Control1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.office365Control1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.office365Control1.IsRestoreInProgress = false;
            this.office365Control1.Location = new System.Drawing.Point(0, 0);
            this.office365Control1.Name = "office365Control1";
            this.office365Control1.Size = new System.Drawing.Size(763, 497);
            this.office365Control1.TabIndex = 22;
            // 
            // AdvancedBackup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlHomeScreen);
            this.Controls.Add(this.sqlServerControl);
            this.Controls.Add(this.oracleServerControl1);
            this.Controls.Add(this.exchangeServerControl);
            this.Controls.Add(this.exchBrickControl1);
            this.Controls.Add(this.sharePointControl1);
            this.Controls.Add(this.systemStateControl1);
            this.Controls.Add(this.hyperVControl1);
            this.Controls.Add(this.vMwareControl1);
            this.Controls.Add(this.office365Control1);
            this.Name = "AdvancedBackup";
            this.Size = new System.Drawing.Size(763, 497);
            this.Load += new System.EventHandler(this.AdvancedBackup_Load);
            this.pnlHomeScreen.ResumeLayout(false);
            this.tbl_AdvBkpPnls.ResumeLayout(false);
            this.pnlOffice365.ResumeLayout(false);
            this.pnlOffice365.PerformLayout();
            this.pnlVMWare.ResumeLayout(false);
            this.pnlVMWare.PerformLayout();
            this.pnlHyperV.ResumeLayout(false);
            this.pnlHyperV.PerformLayout();
            this.pnlSysState.ResumeLayout(false);
            this.pnlSysState.PerformLayout();
            this.pnlOracleServer.ResumeLayout(false);
            this.pnlOracleServer.PerformLayout();
            this.pnlSQLServer.ResumeLayout(false);
            this.pnlSQLServer.PerformLayout();
            this.pnlExchBrick.ResumeLayout(false);
            this.pnlExchBrick.PerformLayout();
            this.pnlExchServer.ResumeLayout(false);
            this.pnlExchServer.PerformLayout();
            this.pnlSharePtServer.ResumeLayout(false);
            this.pnlSharePtServer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
