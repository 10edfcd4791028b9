namespace BackupTray.Forms
{
    partial class UpdateNotification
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateNotification));
            this.pic_Close = new System.Windows.Forms.PictureBox();
            this.pict_Logo = new System.Windows.Forms.PictureBox();
            this.timer_CloseForm = new System.Windows.Forms.Timer(this.components);
            this.pnl_AutoUpdate = new System.Windows.Forms.Panel();
            this.flowUpdateCloseBtn = new System.Windows.Forms.FlowLayoutPanel();
            this.btnInstallUpdate = new UserControls.CustomButton();
            this.btnClose = new UserControls.CustomButton();
            this.pnlRemindMe = new System.Windows.Forms.FlowLayoutPanel();
            this.lblRemindMe = new System.Windows.Forms.Label();
            this.pnlStopMsg = new System.Windows.Forms.Panel();
            this.cmbRemindMeFreq = new System.Windows.Forms.ComboBox();
            this.btnNo = new UserControls.CustomButton();
            this.btnYes = new UserControls.CustomButton();
            this.LBLSTOPMSG = new System.Windows.Forms.Label();
            this.pnlProgress = new System.Windows.Forms.FlowLayoutPanel();
            this.lblDownloadPerc = new System.Windows.Forms.Label();
            this.lblDownloading = new System.Windows.Forms.Label();
            this.btnCancel = new UserControls.CustomButton();
            this.lblMessage_UPD = new System.Windows.Forms.Label();
            this.lblBriveDorWin = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Logo)).BeginInit();
            this.pnl_AutoUpdate.SuspendLayout();
            this.flowUpdateCloseBtn.SuspendLayout();
            this.pnlRemindMe.SuspendLayout();
            this.pnlStopMsg.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // pic_Close
            // 
            this.pic_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pic_Close.BackColor = System.Drawing.Color.Transparent;
            this.pic_Close.Image = ((System.Drawing.Image)(resources.GetObject("pic_Close.Image")));
            this.pic_Close.Location = new System.Drawing.Point(437, 7);
            this.pic_Close.Name = "pic_Close";
            this.pic_Close.Size = new System.Drawing.Size(9, 10);
            this.pic_Close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_Close.TabIndex = 129;
            this.pic_Close.TabStop = false;
            this.pic_Close.Visible = false;
            this.pic_Close.Click += new System.EventHandler(this.pic_Close_Click);
            // 
            // pict_Logo
            // 
            this.pict_Logo.BackColor = System.Drawing.Color.Transparent;
            this.pict_Logo.Image = global::BackupTray.Properties.Resources.ide_pref_logo;
            this.pict_Logo.Location = new System.Drawing.Point(12, 7);
            this.pict_Logo.Name = "pict_Logo";
            this.pict_Logo.Size = new System.Drawing.Size(91, 36);
            this.pict_Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pict_Logo.TabIndex = 130;
            this.pict_Logo.TabStop = false;
            // 
            // timer_CloseForm
            // 
            this.timer_CloseForm.Enabled = true;
            this.timer_CloseForm.Interval = 36000000;
            this.timer_CloseForm.Tick += new System.EventHandler(this.timer_CloseForm_Tick);
            // 
            // pnl_AutoUpdate
            // 
            this.pnl_AutoUpdate.BackColor = System.Drawing.Color.FromArgb(218, 230, 240);
            this.pnl_AutoUpdate.Controls.Add(this.flowUpdateCloseBtn);
            this.pnl_AutoUpdate.Controls.Add(this.pnlRemindMe);
            this.pnl_AutoUpdate.Controls.Add(this.pnlStopMsg);
            this.pnl_AutoUpdate.Controls.Add(this.pnlProgress);
            this.pnl_AutoUpdate.Controls.Add(this.lblMessage_UPD);
            this.pnl_AutoUpdate.Location = new System.Drawing.Point(20, 61);
            this.pnl_AutoUpdate.Name = "pnl_AutoUpdate";
            this.pnl_AutoUpdate.Size = new System.Drawing.Size(414, 149);
            this.pnl_AutoUpdate.TabIndex = 136;
            this.pnl_AutoUpdate.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_AutoUpdate_Paint);
            // 
            // flowUpdateCloseBtn
            // 
            this.flowUpdateCloseBtn.Controls.Add(this.btnInstallUpdate);
            this.flowUpdateCloseBtn.Controls.Add(this.btnClose);
            this.flowUpdateCloseBtn.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowUpdateCloseBtn.Location = new System.Drawing.Point(35, 102);
            this.flowUpdateCloseBtn.Name = "flowUpdateCloseBtn";
            this.flowUpdateCloseBtn.Size = new System.Drawing.Size(376, 37);
            this.flowUpdateCloseBtn.TabIndex = 141;
            // 
            // btnInstallUpdate
            // 
            this.btnInstallUpdate.AutoSize = true;
            this.btnInstallUpdate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnInstallUpdate.BackColor = System.Drawing.Color.Transparent;
            this.btnInstallUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnInstallUpdate.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(213, 228, 239);
            this.btnInstallUpdate.FlatAppearance.BorderSize = 0;
            this.btnInstallUpdate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnInstallUpdate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnInstallUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInstallUpdate.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnInstallUpdate.ForeColor = System.Drawing.SystemColors.Window;
            this.btnInstallUpdate.Location = new System.Drawing.Point(246, 3);
            this.btnInstallUpdate.Margin = new System.Windows.Forms.Padding(5, 3, 35, 3);
            this.btnInstallUpdate.MinimumSize = new System.Drawing.Size(0, 30);
            this.btnInstallUpdate.Name = "btnInstallUpdate";
            this.btnInstallUpdate.Size = new System.Drawing.Size(95, 30);
            this.btnInstallUpdate.TabIndex = 137;
            this.btnInstallUpdate.Text = "Update Now";
            this.btnInstallUpdate.UseVisualStyleBackColor = false;
            this.btnInstallUpdate.Click += new System.EventHandler(this.btnInstallUpdate_Click);
            // 
            // btnClose
            // 
            this.btnClose.AutoSize = true;
            this.btnClose.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(213, 228, 239);
            this.btnClose.FlatAppearance.BorderSize = 0;
			this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnClose.ForeColor = System.Drawing.SystemColors.Window;
            this.btnClose.Location = new System.Drawing.Point(185, 3);
            this.btnClose.MinimumSize = new System.Drawing.Size(0, 30);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(53, 30);
            this.btnClose.TabIndex = 139;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pnlRemindMe
            // 
            this.pnlRemindMe.AutoSize = true;
            this.pnlRemindMe.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlRemindMe.BackColor = System.Drawing.Color.Transparent;
            this.pnlRemindMe.Controls.Add(this.lblRemindMe);
            this.pnlRemindMe.Controls.Add(this.cmbRemindMeFreq);
            this.pnlRemindMe.Location = new System.Drawing.Point(22, 77);
            this.pnlRemindMe.Name = "pnlRemindMe";
            this.pnlRemindMe.Size = new System.Drawing.Size(175, 23);
            this.pnlRemindMe.TabIndex = 136;
            // 
            // lblRemindMe
            // 
            this.lblRemindMe.AutoSize = true;
            this.lblRemindMe.BackColor = System.Drawing.Color.Transparent;
            this.lblRemindMe.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblRemindMe.ForeColor = System.Drawing.Color.FromArgb(45, 80, 104);
            this.lblRemindMe.Location = new System.Drawing.Point(3, 3);
            this.lblRemindMe.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblRemindMe.Name = "lblRemindMe";
            this.lblRemindMe.Size = new System.Drawing.Size(103, 16);
            this.lblRemindMe.TabIndex = 134;
            this.lblRemindMe.Text = "Remind me after";
            // 
            // pnlStopMsg
            // 
            this.pnlStopMsg.AutoSize = true;
            this.pnlStopMsg.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlStopMsg.BackColor = System.Drawing.Color.Transparent;
            this.pnlStopMsg.Controls.Add(this.btnNo);
            this.pnlStopMsg.Controls.Add(this.btnYes);
            this.pnlStopMsg.Controls.Add(this.LBLSTOPMSG);
            this.pnlStopMsg.Location = new System.Drawing.Point(89, 59);
            this.pnlStopMsg.Name = "pnlStopMsg";
            this.pnlStopMsg.Size = new System.Drawing.Size(231, 42);
            this.pnlStopMsg.TabIndex = 140;
            this.pnlStopMsg.Visible = false;
            // 
            // cmbRemindMeFreq
            // 
            this.cmbRemindMeFreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRemindMeFreq.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cmbRemindMeFreq.FormattingEnabled = true;
            this.cmbRemindMeFreq.Items.AddRange(new object[] {
            "1 day",
            "2 days",
            "3 days",
            "4 days",
            "5 days",
            "10 days",
            "15 days"});
            this.cmbRemindMeFreq.Location = new System.Drawing.Point(109, 0);
            this.cmbRemindMeFreq.Margin = new System.Windows.Forms.Padding(0);
            this.cmbRemindMeFreq.Name = "cmbRemindMeFreq";
            this.cmbRemindMeFreq.Size = new System.Drawing.Size(66, 23);
            this.cmbRemindMeFreq.TabIndex = 133;
            // 
            // btnNo
            // 
            this.btnNo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnNo.BackColor = System.Drawing.Color.Transparent;
            this.btnNo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNo.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(213, 228, 239);
            this.btnNo.FlatAppearance.BorderSize = 0;
            this.btnNo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNo.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnNo.ForeColor = System.Drawing.SystemColors.Window;
            this.btnNo.Location = new System.Drawing.Point(77, 19);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(33, 21);
            this.btnNo.TabIndex = 141;
            this.btnNo.Text = "No";
            this.btnNo.UseVisualStyleBackColor = false;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // btnYes
            // 
            this.btnYes.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnYes.BackColor = System.Drawing.Color.Transparent;
            this.btnYes.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnYes.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(213, 228, 239);
            this.btnYes.FlatAppearance.BorderSize = 0;
            this.btnYes.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnYes.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnYes.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnYes.ForeColor = System.Drawing.SystemColors.Window;
            this.btnYes.Location = new System.Drawing.Point(109, 19);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(40, 21);
            this.btnYes.TabIndex = 140;
            this.btnYes.Text = "Yes";
            this.btnYes.UseVisualStyleBackColor = false;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // LBLSTOPMSG
            // 
            this.LBLSTOPMSG.AutoSize = true;
            this.LBLSTOPMSG.BackColor = System.Drawing.Color.Transparent;
            this.LBLSTOPMSG.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.LBLSTOPMSG.ForeColor = System.Drawing.Color.FromArgb(45, 80, 104);
            this.LBLSTOPMSG.Location = new System.Drawing.Point(4, 2);
            this.LBLSTOPMSG.Name = "LBLSTOPMSG";
            this.LBLSTOPMSG.Size = new System.Drawing.Size(224, 16);
            this.LBLSTOPMSG.TabIndex = 135;
            this.LBLSTOPMSG.Text = "Would you like to stop the operation?";
            // 
            // pnlProgress
            // 
            this.pnlProgress.AutoSize = true;
            this.pnlProgress.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlProgress.BackColor = System.Drawing.Color.Transparent;
            this.pnlProgress.Controls.Add(this.lblDownloadPerc);
            this.pnlProgress.Controls.Add(this.lblDownloading);
            this.pnlProgress.Controls.Add(this.btnCancel);
            this.pnlProgress.Location = new System.Drawing.Point(13, 117);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new System.Drawing.Size(188, 30);
            this.pnlProgress.TabIndex = 138;
            this.pnlProgress.Visible = false;
            // 
            // lblDownloadPerc
            // 
            this.lblDownloadPerc.AutoSize = true;
            this.lblDownloadPerc.BackColor = System.Drawing.Color.Transparent;
            this.lblDownloadPerc.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblDownloadPerc.ForeColor = System.Drawing.Color.FromArgb(45, 80, 104);
            this.lblDownloadPerc.Location = new System.Drawing.Point(3, 6);
            this.lblDownloadPerc.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblDownloadPerc.Name = "lblDownloadPerc";
            this.lblDownloadPerc.Size = new System.Drawing.Size(27, 16);
            this.lblDownloadPerc.TabIndex = 134;
            this.lblDownloadPerc.Text = "0%";
            // 
            // lblDownloading
            // 
            this.lblDownloading.AutoSize = true;
            this.lblDownloading.BackColor = System.Drawing.Color.Transparent;
            this.lblDownloading.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblDownloading.ForeColor = System.Drawing.Color.FromArgb(45, 80, 104);
            this.lblDownloading.Location = new System.Drawing.Point(36, 6);
            this.lblDownloading.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblDownloading.Name = "lblDownloading";
            this.lblDownloading.Size = new System.Drawing.Size(101, 16);
            this.lblDownloading.TabIndex = 135;
            this.lblDownloading.Text = "Downloading ... ";
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(213, 228, 239);
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnCancel.ForeColor = System.Drawing.SystemColors.Window;
            this.btnCancel.Location = new System.Drawing.Point(143, 3);
            this.btnCancel.MinimumSize = new System.Drawing.Size(0, 21);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(42, 24);
            this.btnCancel.TabIndex = 140;
            this.btnCancel.Text = "Stop";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblMessage_UPD
            // 
            this.lblMessage_UPD.AutoSize = true;
            this.lblMessage_UPD.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage_UPD.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMessage_UPD.ForeColor = System.Drawing.Color.FromArgb(45, 80, 104);
            this.lblMessage_UPD.Location = new System.Drawing.Point(32, 22);
            this.lblMessage_UPD.MaximumSize = new System.Drawing.Size(360, 0);
            this.lblMessage_UPD.Name = "lblMessage_UPD";
            this.lblMessage_UPD.Size = new System.Drawing.Size(344, 34);
            this.lblMessage_UPD.TabIndex = 7;
            this.lblMessage_UPD.Text = "A newer version of the BriveDor application is available. It\'s time for you to upda" +
    "te it!";
            this.lblMessage_UPD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBriveDorWin
            // 
            this.lblBriveDorWin.AutoSize = true;
            this.lblBriveDorWin.BackColor = System.Drawing.Color.Transparent;
            this.lblBriveDorWin.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblBriveDorWin.ForeColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.lblBriveDorWin.Location = new System.Drawing.Point(105, 15);
            this.lblBriveDorWin.Name = "lblBriveDorWin";
            this.lblBriveDorWin.Size = new System.Drawing.Size(88, 24);
            this.lblBriveDorWin.TabIndex = 78;
            this.lblBriveDorWin.Text = "Updates";
            // 
            // UpdateNotification
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(251, 253, 254);
            this.ClientSize = new System.Drawing.Size(453, 229);
            this.Controls.Add(this.pnl_AutoUpdate);
            this.Controls.Add(this.pict_Logo);
            this.Controls.Add(this.pic_Close);
            this.Controls.Add(this.lblBriveDorWin);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateNotification";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "UpdateNotification";
            this.Shown += new System.EventHandler(this.UpdateNotification_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UpdateNotification_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UpdateNotification_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Logo)).EndInit();
            this.pnl_AutoUpdate.ResumeLayout(false);
            this.pnl_AutoUpdate.PerformLayout();
            this.flowUpdateCloseBtn.ResumeLayout(false);
            this.flowUpdateCloseBtn.PerformLayout();
            this.pnlRemindMe.ResumeLayout(false);
            this.pnlRemindMe.PerformLayout();
            this.pnlStopMsg.ResumeLayout(false);
            this.pnlStopMsg.PerformLayout();
            this.pnlProgress.ResumeLayout(false);
            this.pnlProgress.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        
        private System.Windows.Forms.PictureBox pic_Close;
        private System.Windows.Forms.PictureBox pict_Logo;
        private System.Windows.Forms.Timer timer_CloseForm;
        private System.Windows.Forms.Panel pnl_AutoUpdate;
        private System.Windows.Forms.FlowLayoutPanel pnlProgress;
        private System.Windows.Forms.Label lblDownloadPerc;
        private UserControls.CustomButton btnInstallUpdate;
        private System.Windows.Forms.Label lblRemindMe;
        private System.Windows.Forms.ComboBox cmbRemindMeFreq;
        private System.Windows.Forms.Label lblMessage_UPD;
        private System.Windows.Forms.Label lblBriveDorWin;
        private UserControls.CustomButton btnClose;
        private UserControls.CustomButton btnCancel;
        private System.Windows.Forms.Label lblDownloading;
        private System.Windows.Forms.Panel pnlStopMsg;
        private UserControls.CustomButton btnNo;
        private UserControls.CustomButton btnYes;
        private System.Windows.Forms.Label LBLSTOPMSG;
        private System.Windows.Forms.FlowLayoutPanel pnlRemindMe;
        private System.Windows.Forms.FlowLayoutPanel flowUpdateCloseBtn;
    }
}
