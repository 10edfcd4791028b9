namespace AdvanceBackup.VMware
{
    partial class VMwareLogin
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VMwareLogin));
            this.lblTitleVMware = new System.Windows.Forms.Label();
            this.btnVMwareLogin = new UserControls.CustomButton();
            this.lblErrorMessage = new System.Windows.Forms.Label();
            this.pnlLoginDetails = new UserControls.BufferedPanel();
            this.cmbIPAddress = new System.Windows.Forms.ComboBox();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.LBLPASSWORD = new System.Windows.Forms.Label();
            this.lblPort = new System.Windows.Forms.Label();
            this.lblIPAddress = new System.Windows.Forms.Label();
            this.LBLUSERNAME = new System.Windows.Forms.Label();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.pnlHostType = new UserControls.BufferedPanel();
            this.rbvCenter = new System.Windows.Forms.RadioButton();
            this.rbEsx = new System.Windows.Forms.RadioButton();
            this.lblHostType = new System.Windows.Forms.Label();
            this.pictLoginClose = new System.Windows.Forms.PictureBox();
            this.pnlConnecting = new System.Windows.Forms.FlowLayoutPanel();
            this.lblConnecting_Lgn = new System.Windows.Forms.Label();
            this.pictConnecting = new System.Windows.Forms.PictureBox();
            this.contextMenuStripReset = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuDeleteSelCred = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteAllCred = new System.Windows.Forms.ToolStripMenuItem();
            this.fpnlReset = new System.Windows.Forms.FlowLayoutPanel();
            this.btnVMwareReset = new UserControls.CustomButton();
            this.pictDownArrow = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlLoginDetails.SuspendLayout();
            this.pnlHostType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictLoginClose)).BeginInit();
            this.pnlConnecting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictConnecting)).BeginInit();
            this.contextMenuStripReset.SuspendLayout();
            this.fpnlReset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictDownArrow)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitleVMware
            // 
            this.lblTitleVMware.AutoSize = true;
            this.lblTitleVMware.BackColor = System.Drawing.Color.Transparent;
            this.lblTitleVMware.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitleVMware.ForeColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.lblTitleVMware.Location = new System.Drawing.Point(14, 21);
            this.lblTitleVMware.Name = "lblTitleVMware";
            this.lblTitleVMware.Size = new System.Drawing.Size(118, 19);
            this.lblTitleVMware.TabIndex = 81;
            this.lblTitleVMware.Text = "VMware Login";
            // 
            // btnVMwareLogin
            // 
            this.btnVMwareLogin.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnVMwareLogin.BackColor = System.Drawing.Color.Transparent;
            this.btnVMwareLogin.BorderThicknes = 0;
            this.btnVMwareLogin.CornerRadius.All = 0;
            this.btnVMwareLogin.CornerRadius.BottomLeft = 0;
            this.btnVMwareLogin.CornerRadius.BottomRight = 0;
            this.btnVMwareLogin.CornerRadius.TopLeft = 0;
            this.btnVMwareLogin.CornerRadius.TopRight = 0;
            this.btnVMwareLogin.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnVMwareLogin.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(0, 73, 122);
            this.btnVMwareLogin.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(0, 73, 122);
            this.btnVMwareLogin.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnVMwareLogin.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnVMwareLogin.CustomStyle.EndPoint1 = 0;
            this.btnVMwareLogin.CustomStyle.EndPoint2 = 0;
            this.btnVMwareLogin.CustomStyle.HasMultiColor = false;
            this.btnVMwareLogin.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(0, 73, 122);
            this.btnVMwareLogin.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(38, 134, 198);
            this.btnVMwareLogin.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.btnVMwareLogin.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.btnVMwareLogin.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(217, 230, 241);
            this.btnVMwareLogin.FlatAppearance.BorderSize = 0;
            this.btnVMwareLogin.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnVMwareLogin.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnVMwareLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVMwareLogin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnVMwareLogin.ForeColor = System.Drawing.SystemColors.Window;
            this.btnVMwareLogin.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnVMwareLogin.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnVMwareLogin.ImageStyle.ShowImage = false;
            this.btnVMwareLogin.Location = new System.Drawing.Point(204, 253);
            this.btnVMwareLogin.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnVMwareLogin.Name = "btnVMwareLogin";
            this.btnVMwareLogin.Size = new System.Drawing.Size(150, 28);
            this.btnVMwareLogin.TabIndex = 8;
            this.btnVMwareLogin.Text = "Login to ESXi";
            this.btnVMwareLogin.UseVisualStyleBackColor = false;
            this.btnVMwareLogin.Click += new System.EventHandler(this.btnVMwareLogin_Click);
            // 
            // lblErrorMessage
            // 
            this.lblErrorMessage.AutoSize = true;
            this.lblErrorMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblErrorMessage.ForeColor = System.Drawing.Color.Red;
            this.lblErrorMessage.Location = new System.Drawing.Point(10, 234);
            this.lblErrorMessage.Name = "lblErrorMessage";
            this.lblErrorMessage.Size = new System.Drawing.Size(34, 15);
            this.lblErrorMessage.TabIndex = 83;
            this.lblErrorMessage.Text = "Error";
            this.lblErrorMessage.Visible = false;
            // 
            // pnlLoginDetails
            // 
            this.pnlLoginDetails.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlLoginDetails.BackColor = System.Drawing.Color.Transparent;
            this.pnlLoginDetails.Controls.Add(this.cmbIPAddress);
            this.pnlLoginDetails.Controls.Add(this.txtPort);
            this.pnlLoginDetails.Controls.Add(this.LBLPASSWORD);
            this.pnlLoginDetails.Controls.Add(this.lblPort);
            this.pnlLoginDetails.Controls.Add(this.lblIPAddress);
            this.pnlLoginDetails.Controls.Add(this.LBLUSERNAME);
            this.pnlLoginDetails.Controls.Add(this.txtIPAddress);
            this.pnlLoginDetails.Controls.Add(this.txtUserName);
            this.pnlLoginDetails.Controls.Add(this.txtPassword);
            this.pnlLoginDetails.Location = new System.Drawing.Point(12, 105);
            this.pnlLoginDetails.Name = "pnlLoginDetails";
            this.pnlLoginDetails.Size = new System.Drawing.Size(349, 121);
            this.pnlLoginDetails.TabIndex = 91;
            // 
            // cmbIPAddress
            // 
            this.cmbIPAddress.FormattingEnabled = true;
            this.cmbIPAddress.Location = new System.Drawing.Point(46, 49);
            this.cmbIPAddress.Name = "cmbIPAddress";
            this.cmbIPAddress.Size = new System.Drawing.Size(257, 23);
            this.cmbIPAddress.TabIndex = 4;
            this.cmbIPAddress.Visible = false;
            this.cmbIPAddress.SelectedIndexChanged += new System.EventHandler(this.cmbIPAddress_SelectedIndexChanged);
            this.cmbIPAddress.TextChanged += new System.EventHandler(this.cmbIPAddress_TextChanged);
            // 
            // txtPort
            // 
            this.txtPort.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPort.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtPort.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txtPort.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtPort.Location = new System.Drawing.Point(84, 36);
            this.txtPort.MaxLength = 128;
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(257, 21);
            this.txtPort.TabIndex = 5;
            this.txtPort.Text = "443";
            this.txtPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPort_KeyPress);
            // 
            // LBLPASSWORD
            // 
            this.LBLPASSWORD.AutoSize = true;
            this.LBLPASSWORD.BackColor = System.Drawing.Color.Transparent;
            this.LBLPASSWORD.Location = new System.Drawing.Point(11, 100);
            this.LBLPASSWORD.Name = "LBLPASSWORD";
            this.LBLPASSWORD.Size = new System.Drawing.Size(63, 15);
            this.LBLPASSWORD.TabIndex = 90;
            this.LBLPASSWORD.Text = "Password";
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.BackColor = System.Drawing.Color.Transparent;
            this.lblPort.Location = new System.Drawing.Point(45, 40);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(29, 15);
            this.lblPort.TabIndex = 91;
            this.lblPort.Text = "Port";
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.AutoSize = true;
            this.lblIPAddress.BackColor = System.Drawing.Color.Transparent;
            this.lblIPAddress.Location = new System.Drawing.Point(8, 10);
            this.lblIPAddress.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.Size = new System.Drawing.Size(67, 15);
            this.lblIPAddress.TabIndex = 92;
            this.lblIPAddress.Text = "IP address";
            // 
            // LBLUSERNAME
            // 
            this.LBLUSERNAME.AutoSize = true;
            this.LBLUSERNAME.BackColor = System.Drawing.Color.Transparent;
            this.LBLUSERNAME.Location = new System.Drawing.Point(8, 70);
            this.LBLUSERNAME.Name = "LBLUSERNAME";
            this.LBLUSERNAME.Size = new System.Drawing.Size(66, 15);
            this.LBLUSERNAME.TabIndex = 93;
            this.LBLUSERNAME.Text = "Username";
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtIPAddress.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txtIPAddress.Location = new System.Drawing.Point(84, 6);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(257, 21);
            this.txtIPAddress.TabIndex = 3;
            this.txtIPAddress.TextChanged += new System.EventHandler(this.txtIPAddress_TextChanged);
            // 
            // txtUserName
            // 
            this.txtUserName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtUserName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txtUserName.Location = new System.Drawing.Point(84, 66);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(257, 21);
            this.txtUserName.TabIndex = 6;
            this.txtUserName.TextChanged += new System.EventHandler(this.txtUserName_TextChanged);
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(84, 96);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(257, 21);
            this.txtPassword.TabIndex = 7;
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            this.txtPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPassword_KeyDown);
            // 
            // pnlHostType
            // 
            this.pnlHostType.BackColor = System.Drawing.Color.Transparent;
            this.pnlHostType.Controls.Add(this.rbvCenter);
            this.pnlHostType.Controls.Add(this.rbEsx);
            this.pnlHostType.Controls.Add(this.lblHostType);
            this.pnlHostType.Location = new System.Drawing.Point(13, 65);
            this.pnlHostType.Name = "pnlHostType";
            this.pnlHostType.Size = new System.Drawing.Size(360, 33);
            this.pnlHostType.TabIndex = 92;
            // 
            // rbvCenter
            // 
            this.rbvCenter.AutoSize = true;
            this.rbvCenter.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rbvCenter.Location = new System.Drawing.Point(270, 8);
            this.rbvCenter.Name = "rbvCenter";
            this.rbvCenter.Size = new System.Drawing.Size(69, 20);
            this.rbvCenter.TabIndex = 2;
            this.rbvCenter.Text = "vCenter";
            this.rbvCenter.UseVisualStyleBackColor = true;
            this.rbvCenter.Click += new System.EventHandler(this.rbHostType_Click);
            // 
            // rbEsx
            // 
            this.rbEsx.AutoSize = true;
            this.rbEsx.Checked = true;
            this.rbEsx.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.rbEsx.ForeColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.rbEsx.Location = new System.Drawing.Point(78, 8);
            this.rbEsx.Name = "rbEsx";
            this.rbEsx.Size = new System.Drawing.Size(188, 20);
            this.rbEsx.TabIndex = 1;
            this.rbEsx.TabStop = true;
            this.rbEsx.Text = "ESXi 5.5/6.0/6.5/6.7/7.0/8.0";
            this.rbEsx.UseVisualStyleBackColor = true;
            this.rbEsx.Click += new System.EventHandler(this.rbHostType_Click);
            // 
            // lblHostType
            // 
            this.lblHostType.AutoSize = true;
            this.lblHostType.BackColor = System.Drawing.Color.Transparent;
            this.lblHostType.Location = new System.Drawing.Point(1, 8);
            this.lblHostType.Name = "lblHostType";
            this.lblHostType.Size = new System.Drawing.Size(61, 15);
            this.lblHostType.TabIndex = 86;
            this.lblHostType.Text = "Host Type";
            // 
            // pictLoginClose
            // 
            this.pictLoginClose.BackColor = System.Drawing.Color.Transparent;
            this.pictLoginClose.Image = ((System.Drawing.Image)(resources.GetObject("pictLoginClose.Image")));
            this.pictLoginClose.Location = new System.Drawing.Point(358, 14);
            this.pictLoginClose.Name = "pictLoginClose";
            this.pictLoginClose.Size = new System.Drawing.Size(9, 11);
            this.pictLoginClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictLoginClose.TabIndex = 89;
            this.pictLoginClose.TabStop = false;
            this.pictLoginClose.Click += new System.EventHandler(this.pictLoginClose_Click);
            this.pictLoginClose.MouseHover += new System.EventHandler(this.pictLoginClose_MouseHover);
            // 
            // pnlConnecting
            // 
            this.pnlConnecting.BackColor = System.Drawing.Color.Transparent;
            this.pnlConnecting.Controls.Add(this.lblConnecting_Lgn);
            this.pnlConnecting.Controls.Add(this.pictConnecting);
            this.pnlConnecting.Location = new System.Drawing.Point(12, 254);
            this.pnlConnecting.Name = "pnlConnecting";
            this.pnlConnecting.Size = new System.Drawing.Size(160, 24);
            this.pnlConnecting.TabIndex = 96;
            this.pnlConnecting.Visible = false;
            // 
            // lblConnecting_Lgn
            // 
            this.lblConnecting_Lgn.AutoSize = true;
            this.lblConnecting_Lgn.BackColor = System.Drawing.Color.Transparent;
            this.lblConnecting_Lgn.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblConnecting_Lgn.ForeColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.lblConnecting_Lgn.Location = new System.Drawing.Point(4, 4);
            this.lblConnecting_Lgn.Margin = new System.Windows.Forms.Padding(4);
            this.lblConnecting_Lgn.Name = "lblConnecting_Lgn";
            this.lblConnecting_Lgn.Size = new System.Drawing.Size(77, 16);
            this.lblConnecting_Lgn.TabIndex = 96;
            this.lblConnecting_Lgn.Text = "Connecting ";
            // 
            // pictConnecting
            // 
            this.pictConnecting.Image = global::AdvanceBackup.Properties.Resources.ide_connecting2;
            this.pictConnecting.Location = new System.Drawing.Point(87, 10);
            this.pictConnecting.Margin = new System.Windows.Forms.Padding(2, 10, 2, 3);
            this.pictConnecting.Name = "pictConnecting";
            this.pictConnecting.Size = new System.Drawing.Size(23, 5);
            this.pictConnecting.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictConnecting.TabIndex = 97;
            this.pictConnecting.TabStop = false;
            // 
            // contextMenuStripReset
            // 
            this.contextMenuStripReset.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDeleteSelCred,
            this.mnuDeleteAllCred});
            this.contextMenuStripReset.Name = "contextMenuStripReset";
            this.contextMenuStripReset.Size = new System.Drawing.Size(224, 48);
            // 
            // mnuDeleteSelCred
            // 
            this.mnuDeleteSelCred.Name = "mnuDeleteSelCred";
            this.mnuDeleteSelCred.Size = new System.Drawing.Size(223, 22);
            this.mnuDeleteSelCred.Text = "Remove selected credentials";
            this.mnuDeleteSelCred.Click += new System.EventHandler(this.mnuDeleteSelCred_Click);
            // 
            // mnuDeleteAllCred
            // 
            this.mnuDeleteAllCred.Name = "mnuDeleteAllCred";
            this.mnuDeleteAllCred.Size = new System.Drawing.Size(223, 22);
            this.mnuDeleteAllCred.Text = "Remove all credentials";
            this.mnuDeleteAllCred.Click += new System.EventHandler(this.mnuDeleteAllCred_Click);
            // 
            // fpnlReset
            // 
            this.fpnlReset.AutoSize = true;
            this.fpnlReset.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fpnlReset.BackColor = System.Drawing.Color.FromArgb(22, 144, 196);
            this.fpnlReset.Controls.Add(this.btnVMwareReset);
            this.fpnlReset.Controls.Add(this.pictDownArrow);
            this.fpnlReset.Location = new System.Drawing.Point(143, 13);
            this.fpnlReset.Name = "fpnlReset";
            this.fpnlReset.Size = new System.Drawing.Size(71, 25);
            this.fpnlReset.TabIndex = 99;
            // 
            // btnVMwareReset
            // 
            this.btnVMwareReset.AutoSize = true;
            this.btnVMwareReset.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnVMwareReset.BackColor = System.Drawing.Color.Transparent;
            this.btnVMwareReset.BorderThicknes = 0;
            this.btnVMwareReset.CornerRadius.All = 0;
            this.btnVMwareReset.CornerRadius.BottomLeft = 0;
            this.btnVMwareReset.CornerRadius.BottomRight = 0;
            this.btnVMwareReset.CornerRadius.TopLeft = 0;
            this.btnVMwareReset.CornerRadius.TopRight = 0;
            this.btnVMwareReset.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnVMwareReset.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(0, 73, 122);
            this.btnVMwareReset.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(0, 73, 122);
            this.btnVMwareReset.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnVMwareReset.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnVMwareReset.CustomStyle.EndPoint1 = 0;
            this.btnVMwareReset.CustomStyle.EndPoint2 = 0;
            this.btnVMwareReset.CustomStyle.HasMultiColor = false;
            this.btnVMwareReset.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(0, 73, 122);
            this.btnVMwareReset.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(38, 134, 198);
            this.btnVMwareReset.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.btnVMwareReset.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.btnVMwareReset.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(217, 230, 241);
            this.btnVMwareReset.FlatAppearance.BorderSize = 0;
            this.btnVMwareReset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnVMwareReset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnVMwareReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVMwareReset.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnVMwareReset.ForeColor = System.Drawing.SystemColors.Window;
            this.btnVMwareReset.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnVMwareReset.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnVMwareReset.ImageStyle.ShowImage = false;
            this.btnVMwareReset.Location = new System.Drawing.Point(0, 0);
            this.btnVMwareReset.Margin = new System.Windows.Forms.Padding(0);
            this.btnVMwareReset.Name = "btnVMwareReset";
            this.btnVMwareReset.Size = new System.Drawing.Size(50, 25);
            this.btnVMwareReset.TabIndex = 97;
            this.btnVMwareReset.Text = "Reset";
            this.btnVMwareReset.UseVisualStyleBackColor = false;
            this.btnVMwareReset.Click += new System.EventHandler(this.btnVMwareReset_Click);
            // 
            // pictDownArrow
            // 
            this.pictDownArrow.Image = global::AdvanceBackup.Properties.Resources.whitedownarrow_nor;
            this.pictDownArrow.Location = new System.Drawing.Point(50, 0);
            this.pictDownArrow.Margin = new System.Windows.Forms.Padding(0);
            this.pictDownArrow.Name = "pictDownArrow";
            this.pictDownArrow.Size = new System.Drawing.Size(21, 25);
            this.pictDownArrow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictDownArrow.TabIndex = 98;
            this.pictDownArrow.TabStop = false;
            this.pictDownArrow.Click += new System.EventHandler(this.pictDownArrow_Click);
            this.pictDownArrow.MouseLeave += new System.EventHandler(this.pictDownArrow_MouseLeave);
            this.pictDownArrow.MouseHover += new System.EventHandler(this.pictDownArrow_MouseHover);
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
            // VMwareLogin
            // 
            this.AcceptButton = this.btnVMwareLogin;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(376, 289);
            this.Controls.Add(this.fpnlReset);
            this.Controls.Add(this.pnlConnecting);
            this.Controls.Add(this.pnlHostType);
            this.Controls.Add(this.pnlLoginDetails);
            this.Controls.Add(this.btnVMwareLogin);
            this.Controls.Add(this.pictLoginClose);
            this.Controls.Add(this.lblErrorMessage);
            this.Controls.Add(this.lblTitleVMware);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "VMwareLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VMwareLogin";
            this.Load += new System.EventHandler(this.VMwareLogin_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VMwareLogin_MouseDown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.VMwareLogin_Paint);
            this.pnlLoginDetails.ResumeLayout(false);
            this.pnlLoginDetails.PerformLayout();
            this.pnlHostType.ResumeLayout(false);
            this.pnlHostType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictLoginClose)).EndInit();
            this.pnlConnecting.ResumeLayout(false);
            this.pnlConnecting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictConnecting)).EndInit();
            this.contextMenuStripReset.ResumeLayout(false);
            this.fpnlReset.ResumeLayout(false);
            this.fpnlReset.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictDownArrow)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTitleVMware;
        private UserControls.CustomButton btnVMwareLogin;
        private System.Windows.Forms.PictureBox pictLoginClose;
        private System.Windows.Forms.Label lblErrorMessage;
        private UserControls.BufferedPanel pnlLoginDetails;
        private System.Windows.Forms.Label LBLPASSWORD;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Label lblIPAddress;
        private System.Windows.Forms.Label LBLUSERNAME;
        private System.Windows.Forms.TextBox txtIPAddress;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.TextBox txtPassword;
        private UserControls.BufferedPanel pnlHostType;
        private System.Windows.Forms.Label lblHostType;
        private System.Windows.Forms.FlowLayoutPanel pnlConnecting;
        private System.Windows.Forms.Label lblConnecting_Lgn;
        private System.Windows.Forms.PictureBox pictConnecting;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.RadioButton rbvCenter;
        private System.Windows.Forms.RadioButton rbEsx;
        private System.Windows.Forms.ComboBox cmbIPAddress;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripReset;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteSelCred;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteAllCred;
        private System.Windows.Forms.FlowLayoutPanel fpnlReset;
        private UserControls.CustomButton btnVMwareReset;
        private System.Windows.Forms.PictureBox pictDownArrow;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
