namespace AdvanceBackup.VMware
{
    partial class VDServiceForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblTitleEnVDSer = new System.Windows.Forms.Label();
            this.lblSteps = new System.Windows.Forms.Label();
            this.lblStep1 = new System.Windows.Forms.Label();
            this.lblStep11 = new System.Windows.Forms.Label();
            this.lblStep2 = new System.Windows.Forms.Label();
            this.lblStep22 = new System.Windows.Forms.Label();
            this.lblStep3 = new System.Windows.Forms.Label();
            this.lblStep33 = new System.Windows.Forms.Label();
            this.btnClose = new UserControls.CustomButton();
            this.lnlLblLink = new System.Windows.Forms.LinkLabel();
            this.txtVddkFilePath = new System.Windows.Forms.TextBox();
            this.btnBrowseZipFile = new UserControls.CustomButton();
            this.lblErrorStatus = new System.Windows.Forms.Label();
            this.lblErrorMsg = new System.Windows.Forms.Label();
            this.btnInitVDService = new UserControls.CustomButton();
            this.lnlLblLink65 = new System.Windows.Forms.LinkLabel();
            this.lblStep1165 = new System.Windows.Forms.Label();
            this.fpnl_Processing = new System.Windows.Forms.FlowLayoutPanel();
            this.lbl_Initializing = new System.Windows.Forms.Label();
            this.pictInitializing = new System.Windows.Forms.PictureBox();
            this.pictLoginClose = new System.Windows.Forms.PictureBox();
            this.fpnl_Processing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictInitializing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLoginClose)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitleEnVDSer
            // 
            this.lblTitleEnVDSer.AutoSize = true;
            this.lblTitleEnVDSer.BackColor = System.Drawing.Color.Transparent;
            this.lblTitleEnVDSer.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitleEnVDSer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lblTitleEnVDSer.Location = new System.Drawing.Point(12, 9);
            this.lblTitleEnVDSer.MaximumSize = new System.Drawing.Size(375, 0);
            this.lblTitleEnVDSer.Name = "lblTitleEnVDSer";
            this.lblTitleEnVDSer.Size = new System.Drawing.Size(247, 19);
            this.lblTitleEnVDSer.TabIndex = 82;
            this.lblTitleEnVDSer.Text = "Enable Virtual Disk(VD) Service";
            // 
            // lblSteps
            // 
            this.lblSteps.AutoSize = true;
            this.lblSteps.BackColor = System.Drawing.Color.Transparent;
            this.lblSteps.Location = new System.Drawing.Point(12, 66);
            this.lblSteps.Name = "lblSteps";
            this.lblSteps.Size = new System.Drawing.Size(254, 15);
            this.lblSteps.TabIndex = 91;
            this.lblSteps.Text = "Follow the below steps to start the VD service";
            // 
            // lblStep1
            // 
            this.lblStep1.AutoSize = true;
            this.lblStep1.BackColor = System.Drawing.Color.Transparent;
            this.lblStep1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblStep1.Location = new System.Drawing.Point(13, 100);
            this.lblStep1.Name = "lblStep1";
            this.lblStep1.Size = new System.Drawing.Size(56, 16);
            this.lblStep1.TabIndex = 91;
            this.lblStep1.Text = "Step 1:";
            // 
            // lblStep11
            // 
            this.lblStep11.AutoSize = true;
            this.lblStep11.BackColor = System.Drawing.Color.Transparent;
            this.lblStep11.Location = new System.Drawing.Point(13, 124);
            this.lblStep11.Name = "lblStep11";
            this.lblStep11.Size = new System.Drawing.Size(271, 15);
            this.lblStep11.TabIndex = 91;
            this.lblStep11.Text = "Download VDDK 5.5.1 for ESXI / Vcenter 5.5 / 6.0";
            // 
            // lblStep2
            // 
            this.lblStep2.AutoSize = true;
            this.lblStep2.BackColor = System.Drawing.Color.Transparent;
            this.lblStep2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblStep2.Location = new System.Drawing.Point(13, 222);
            this.lblStep2.Name = "lblStep2";
            this.lblStep2.Size = new System.Drawing.Size(56, 16);
            this.lblStep2.TabIndex = 91;
            this.lblStep2.Text = "Step 2:";
            // 
            // lblStep22
            // 
            this.lblStep22.AutoSize = true;
            this.lblStep22.BackColor = System.Drawing.Color.Transparent;
            this.lblStep22.Location = new System.Drawing.Point(13, 247);
            this.lblStep22.Name = "lblStep22";
            this.lblStep22.Size = new System.Drawing.Size(117, 15);
            this.lblStep22.TabIndex = 91;
            this.lblStep22.Text = "Select VDDK zip file:";
            // 
            // lblStep3
            // 
            this.lblStep3.AutoSize = true;
            this.lblStep3.BackColor = System.Drawing.Color.Transparent;
            this.lblStep3.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblStep3.Location = new System.Drawing.Point(13, 278);
            this.lblStep3.Name = "lblStep3";
            this.lblStep3.Size = new System.Drawing.Size(56, 16);
            this.lblStep3.TabIndex = 91;
            this.lblStep3.Text = "Step 3:";
            // 
            // lblStep33
            // 
            this.lblStep33.AutoSize = true;
            this.lblStep33.BackColor = System.Drawing.Color.Transparent;
            this.lblStep33.Location = new System.Drawing.Point(12, 302);
            this.lblStep33.Name = "lblStep33";
            this.lblStep33.Size = new System.Drawing.Size(306, 15);
            this.lblStep33.TabIndex = 91;
            this.lblStep33.Text = "Click \"Initiate VDDK Service\" to link BriveDor with VDDK lib";
            // 
            // btnClose
            // 
            this.btnClose.AutoSize = true;
            this.btnClose.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.BorderThicknes = 0;
            this.btnClose.CornerRadius.All = 4;
            this.btnClose.CornerRadius.BottomLeft = 4;
            this.btnClose.CornerRadius.BottomRight = 4;
            this.btnClose.CornerRadius.TopLeft = 4;
            this.btnClose.CornerRadius.TopRight = 4;
            this.btnClose.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnClose.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnClose.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnClose.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnClose.CustomStyle.EndPoint1 = 0;
            this.btnClose.CustomStyle.EndPoint2 = 0;
            this.btnClose.CustomStyle.HasMultiColor = false;
            this.btnClose.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnClose.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnClose.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.SystemColors.Window;
            this.btnClose.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnClose.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnClose.ImageStyle.ShowImage = false;
            this.btnClose.Location = new System.Drawing.Point(351, 417);
            this.btnClose.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(49, 25);
            this.btnClose.TabIndex = 92;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lnlLblLink
            // 
            this.lnlLblLink.AutoSize = true;
            this.lnlLblLink.BackColor = System.Drawing.Color.Transparent;
            this.lnlLblLink.Location = new System.Drawing.Point(13, 145);
            this.lnlLblLink.Name = "lnlLblLink";
            this.lnlLblLink.Size = new System.Drawing.Size(297, 15);
            this.lnlLblLink.TabIndex = 93;
            this.lnlLblLink.TabStop = true;
            this.lnlLblLink.Text = "https://developercenter.vmware.com/web/sdk/55/vddk";
            this.lnlLblLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnlLblLink_LinkClicked);
            // 
            // txtVddkFilePath
            // 
            this.txtVddkFilePath.Location = new System.Drawing.Point(136, 244);
            this.txtVddkFilePath.Name = "txtVddkFilePath";
            this.txtVddkFilePath.ReadOnly = true;
            this.txtVddkFilePath.Size = new System.Drawing.Size(224, 21);
            this.txtVddkFilePath.TabIndex = 94;
            // 
            // btnBrowseZipFile
            // 
            this.btnBrowseZipFile.AutoSize = true;
            this.btnBrowseZipFile.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowseZipFile.BorderThicknes = 0;
            this.btnBrowseZipFile.CornerRadius.All = 4;
            this.btnBrowseZipFile.CornerRadius.BottomLeft = 4;
            this.btnBrowseZipFile.CornerRadius.BottomRight = 4;
            this.btnBrowseZipFile.CornerRadius.TopLeft = 4;
            this.btnBrowseZipFile.CornerRadius.TopRight = 4;
            this.btnBrowseZipFile.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnBrowseZipFile.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnBrowseZipFile.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnBrowseZipFile.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnBrowseZipFile.CustomStyle.EndPoint1 = 0;
            this.btnBrowseZipFile.CustomStyle.EndPoint2 = 0;
            this.btnBrowseZipFile.CustomStyle.HasMultiColor = false;
            this.btnBrowseZipFile.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnBrowseZipFile.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnBrowseZipFile.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnBrowseZipFile.FlatAppearance.BorderSize = 0;
            this.btnBrowseZipFile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseZipFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseZipFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseZipFile.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBrowseZipFile.ForeColor = System.Drawing.Color.White;
            this.btnBrowseZipFile.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnBrowseZipFile.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnBrowseZipFile.ImageStyle.ShowImage = false;
            this.btnBrowseZipFile.Location = new System.Drawing.Point(366, 242);
            this.btnBrowseZipFile.Name = "btnBrowseZipFile";
            this.btnBrowseZipFile.Size = new System.Drawing.Size(32, 24);
            this.btnBrowseZipFile.TabIndex = 95;
            this.btnBrowseZipFile.Text = ". . .";
            this.btnBrowseZipFile.UseVisualStyleBackColor = false;
            this.btnBrowseZipFile.Click += new System.EventHandler(this.btnBrowseZipFile_Click);
            // 
            // lblErrorStatus
            // 
            this.lblErrorStatus.AutoSize = true;
            this.lblErrorStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblErrorStatus.Location = new System.Drawing.Point(12, 371);
            this.lblErrorStatus.Name = "lblErrorStatus";
            this.lblErrorStatus.Size = new System.Drawing.Size(111, 15);
            this.lblErrorStatus.TabIndex = 97;
            this.lblErrorStatus.Text = "VM Explorer status:";
            // 
            // lblErrorMsg
            // 
            this.lblErrorMsg.BackColor = System.Drawing.Color.Transparent;
            this.lblErrorMsg.ForeColor = System.Drawing.Color.Red;
            this.lblErrorMsg.Location = new System.Drawing.Point(125, 372);
            this.lblErrorMsg.Name = "lblErrorMsg";
            this.lblErrorMsg.Size = new System.Drawing.Size(266, 39);
            this.lblErrorMsg.TabIndex = 97;
            // 
            // btnInitVDService
            // 
            this.btnInitVDService.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnInitVDService.BackColor = System.Drawing.Color.Transparent;
            this.btnInitVDService.BorderThicknes = 0;
            this.btnInitVDService.CornerRadius.All = 4;
            this.btnInitVDService.CornerRadius.BottomLeft = 4;
            this.btnInitVDService.CornerRadius.BottomRight = 4;
            this.btnInitVDService.CornerRadius.TopLeft = 4;
            this.btnInitVDService.CornerRadius.TopRight = 4;
            this.btnInitVDService.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnInitVDService.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnInitVDService.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnInitVDService.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnInitVDService.CustomStyle.EndPoint1 = 0;
            this.btnInitVDService.CustomStyle.EndPoint2 = 0;
            this.btnInitVDService.CustomStyle.HasMultiColor = false;
            this.btnInitVDService.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnInitVDService.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnInitVDService.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnInitVDService.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.btnInitVDService.FlatAppearance.BorderSize = 0;
            this.btnInitVDService.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnInitVDService.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnInitVDService.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInitVDService.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnInitVDService.ForeColor = System.Drawing.SystemColors.Window;
            this.btnInitVDService.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnInitVDService.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnInitVDService.ImageStyle.ShowImage = false;
            this.btnInitVDService.Location = new System.Drawing.Point(248, 327);
            this.btnInitVDService.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnInitVDService.Name = "btnInitVDService";
            this.btnInitVDService.Size = new System.Drawing.Size(150, 28);
            this.btnInitVDService.TabIndex = 98;
            this.btnInitVDService.Text = "&Initiate VDDK Service";
            this.btnInitVDService.UseVisualStyleBackColor = false;
            this.btnInitVDService.Click += new System.EventHandler(this.btnInitVDService_Click);
            // 
            // lnlLblLink65
            // 
            this.lnlLblLink65.AutoSize = true;
            this.lnlLblLink65.BackColor = System.Drawing.Color.Transparent;
            this.lnlLblLink65.Location = new System.Drawing.Point(12, 196);
            this.lnlLblLink65.Name = "lnlLblLink65";
            this.lnlLblLink65.Size = new System.Drawing.Size(237, 15);
            this.lnlLblLink65.TabIndex = 100;
            this.lnlLblLink65.TabStop = true;
            this.lnlLblLink65.Text = "https://code.vmware.com/web/sdk/65/vddk";
            this.lnlLblLink65.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnlLblLink_LinkClicked);
            // 
            // lblStep1165
            // 
            this.lblStep1165.AutoSize = true;
            this.lblStep1165.BackColor = System.Drawing.Color.Transparent;
            this.lblStep1165.Location = new System.Drawing.Point(12, 174);
            this.lblStep1165.Name = "lblStep1165";
            this.lblStep1165.Size = new System.Drawing.Size(261, 15);
            this.lblStep1165.TabIndex = 99;
            this.lblStep1165.Text = "Download VDDK 6.5 for ESXI / Vcenter 6.5 / 6.7";
            // 
            // fpnl_Processing
            // 
            this.fpnl_Processing.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fpnl_Processing.BackColor = System.Drawing.Color.Transparent;
            this.fpnl_Processing.Controls.Add(this.lbl_Initializing);
            this.fpnl_Processing.Controls.Add(this.pictInitializing);
            this.fpnl_Processing.Location = new System.Drawing.Point(125, 367);
            this.fpnl_Processing.Name = "fpnl_Processing";
            this.fpnl_Processing.Size = new System.Drawing.Size(210, 25);
            this.fpnl_Processing.TabIndex = 126;
            this.fpnl_Processing.Visible = false;
            // 
            // lbl_Initializing
            // 
            this.lbl_Initializing.AutoSize = true;
            this.lbl_Initializing.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_Initializing.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lbl_Initializing.Location = new System.Drawing.Point(3, 4);
            this.lbl_Initializing.Margin = new System.Windows.Forms.Padding(3, 4, 2, 4);
            this.lbl_Initializing.Name = "lbl_Initializing";
            this.lbl_Initializing.Size = new System.Drawing.Size(65, 16);
            this.lbl_Initializing.TabIndex = 39;
            this.lbl_Initializing.Text = "Initializing";
            // 
            // pictInitializing
            // 
            this.pictInitializing.Image = global::AdvanceBackup.Properties.Resources.ide_connecting2;
            this.pictInitializing.Location = new System.Drawing.Point(72, 11);
            this.pictInitializing.Margin = new System.Windows.Forms.Padding(2, 11, 2, 3);
            this.pictInitializing.Name = "pictInitializing";
            this.pictInitializing.Size = new System.Drawing.Size(23, 5);
            this.pictInitializing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictInitializing.TabIndex = 42;
            this.pictInitializing.TabStop = false;
            // 
            // pictLoginClose
            // 
            this.pictLoginClose.Image = global::AdvanceBackup.Properties.Resources.ide_pic_Close;
            this.pictLoginClose.Location = new System.Drawing.Point(391, 12);
            this.pictLoginClose.Name = "pictLoginClose";
            this.pictLoginClose.Size = new System.Drawing.Size(8, 11);
            this.pictLoginClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictLoginClose.TabIndex = 90;
            this.pictLoginClose.TabStop = false;
            this.pictLoginClose.Click += new System.EventHandler(this.pictLoginClose_Click);
            // 
            // VDServiceForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(411, 450);
            this.Controls.Add(this.fpnl_Processing);
            this.Controls.Add(this.lnlLblLink65);
            this.Controls.Add(this.lblStep1165);
            this.Controls.Add(this.btnInitVDService);
            this.Controls.Add(this.lblErrorMsg);
            this.Controls.Add(this.lblErrorStatus);
            this.Controls.Add(this.btnBrowseZipFile);
            this.Controls.Add(this.txtVddkFilePath);
            this.Controls.Add(this.lnlLblLink);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblStep33);
            this.Controls.Add(this.lblStep3);
            this.Controls.Add(this.lblStep22);
            this.Controls.Add(this.lblStep2);
            this.Controls.Add(this.lblStep11);
            this.Controls.Add(this.lblStep1);
            this.Controls.Add(this.lblSteps);
            this.Controls.Add(this.pictLoginClose);
            this.Controls.Add(this.lblTitleEnVDSer);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "VDServiceForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VDService";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VDServiceForm_MouseDown);
            this.fpnl_Processing.ResumeLayout(false);
            this.fpnl_Processing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictInitializing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLoginClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTitleEnVDSer;
        private System.Windows.Forms.PictureBox pictLoginClose;
        private System.Windows.Forms.Label lblSteps;
        private System.Windows.Forms.Label lblStep1;
        private System.Windows.Forms.Label lblStep11;
        private System.Windows.Forms.Label lblStep2;
        private System.Windows.Forms.Label lblStep22;
        private System.Windows.Forms.Label lblStep3;
        private System.Windows.Forms.Label lblStep33;
        private UserControls.CustomButton btnClose;
        private System.Windows.Forms.LinkLabel lnlLblLink;
        private System.Windows.Forms.TextBox txtVddkFilePath;
        private UserControls.CustomButton btnBrowseZipFile;
        private System.Windows.Forms.Label lblErrorStatus;
        private System.Windows.Forms.Label lblErrorMsg;
        private UserControls.CustomButton btnInitVDService;
        private System.Windows.Forms.LinkLabel lnlLblLink65;
        private System.Windows.Forms.Label lblStep1165;
        private System.Windows.Forms.FlowLayoutPanel fpnl_Processing;
        private System.Windows.Forms.Label lbl_Initializing;
        private System.Windows.Forms.PictureBox pictInitializing;
    }
}
