namespace BackupTray
{
    partial class NotificationArea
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
            this.pict_Logo = new System.Windows.Forms.PictureBox();
            this.pic_Close = new System.Windows.Forms.PictureBox();
            this.lblQuota = new System.Windows.Forms.Label();
            this.lblUnameTitle = new System.Windows.Forms.Label();
            this.pnl_Notification = new System.Windows.Forms.Panel();
            this.pictSubscribe = new System.Windows.Forms.PictureBox();
            this.lblMsgDetails = new System.Windows.Forms.Label();
            this.lblMsgTitle = new System.Windows.Forms.Label();
            this.pictUpgradeIcon = new System.Windows.Forms.PictureBox();
            this.prgs_Quota = new UserControls.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Logo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).BeginInit();
            this.pnl_Notification.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictSubscribe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictUpgradeIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // pict_Logo
            // 
            this.pict_Logo.BackColor = System.Drawing.Color.Transparent;
            this.pict_Logo.Image = global::BackupTray.Properties.Resources.ide_pref_logo;
            this.pict_Logo.Location = new System.Drawing.Point(20, 11);
            this.pict_Logo.Name = "pict_Logo";
            this.pict_Logo.Size = new System.Drawing.Size(91, 36);
            this.pict_Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pict_Logo.TabIndex = 43;
            this.pict_Logo.TabStop = false;
            // 
            // pic_Close
            // 
            this.pic_Close.BackColor = System.Drawing.Color.Transparent;
            this.pic_Close.Image = global::BackupTray.Properties.Resources.ide_pic_Close;
            this.pic_Close.Location = new System.Drawing.Point(432, 10);
            this.pic_Close.Name = "pic_Close";
            this.pic_Close.Size = new System.Drawing.Size(9, 10);
            this.pic_Close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_Close.TabIndex = 42;
            this.pic_Close.TabStop = false;
            this.pic_Close.Click += new System.EventHandler(this.pic_Close_Click);
            // 
            // lblQuota
            // 
            this.lblQuota.BackColor = System.Drawing.Color.Transparent;
            this.lblQuota.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblQuota.Location = new System.Drawing.Point(166, 35);
            this.lblQuota.Name = "lblQuota";
            this.lblQuota.Size = new System.Drawing.Size(198, 15);
            this.lblQuota.TabIndex = 40;
            this.lblQuota.Text = "450.25 MB of 5 GB";
            this.lblQuota.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblUnameTitle
            // 
            this.lblUnameTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblUnameTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblUnameTitle.Location = new System.Drawing.Point(153, 6);
            this.lblUnameTitle.Name = "lblUnameTitle";
            this.lblUnameTitle.Size = new System.Drawing.Size(268, 18);
            this.lblUnameTitle.TabIndex = 39;
            this.lblUnameTitle.Text = "user@sample.example";
            this.lblUnameTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnl_Notification
            // 
            this.pnl_Notification.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.pnl_Notification.Controls.Add(this.pictSubscribe);
            this.pnl_Notification.Controls.Add(this.lblMsgDetails);
            this.pnl_Notification.Controls.Add(this.lblMsgTitle);
            this.pnl_Notification.Controls.Add(this.pictUpgradeIcon);
            this.pnl_Notification.Location = new System.Drawing.Point(12, 66);
            this.pnl_Notification.Name = "pnl_Notification";
            this.pnl_Notification.Size = new System.Drawing.Size(430, 200);
            this.pnl_Notification.TabIndex = 44;
            this.pnl_Notification.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Notification_Paint);
            // 
            // pictSubscribe
            // 
            this.pictSubscribe.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictSubscribe.Image = global::BackupTray.Properties.Resources.id_dektopAlert_btn;
            this.pictSubscribe.Location = new System.Drawing.Point(128, 105);
            this.pictSubscribe.Name = "pictSubscribe";
            this.pictSubscribe.Size = new System.Drawing.Size(298, 70);
            this.pictSubscribe.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictSubscribe.TabIndex = 50;
            this.pictSubscribe.TabStop = false;
            this.pictSubscribe.WaitOnLoad = true;
            this.pictSubscribe.Click += new System.EventHandler(this.pictSubscribe_Click);
            // 
            // lblMsgDetails
            // 
            this.lblMsgDetails.AutoSize = true;
            this.lblMsgDetails.BackColor = System.Drawing.Color.Transparent;
            this.lblMsgDetails.Font = new System.Drawing.Font("Arial", 14.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMsgDetails.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(80)))), ((int)(((byte)(104)))));
            this.lblMsgDetails.Location = new System.Drawing.Point(130, 62);
            this.lblMsgDetails.MaximumSize = new System.Drawing.Size(280, 0);
            this.lblMsgDetails.Name = "lblMsgDetails";
            this.lblMsgDetails.Size = new System.Drawing.Size(90, 18);
            this.lblMsgDetails.TabIndex = 48;
            this.lblMsgDetails.Text = "Description";
            // 
            // lblMsgTitle
            // 
            this.lblMsgTitle.AutoSize = true;
            this.lblMsgTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblMsgTitle.Font = new System.Drawing.Font("Arial", 23F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMsgTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.lblMsgTitle.Location = new System.Drawing.Point(130, 20);
            this.lblMsgTitle.MaximumSize = new System.Drawing.Size(280, 0);
            this.lblMsgTitle.Name = "lblMsgTitle";
            this.lblMsgTitle.Size = new System.Drawing.Size(54, 26);
            this.lblMsgTitle.TabIndex = 47;
            this.lblMsgTitle.Text = "Title";
            // 
            // pictUpgradeIcon
            // 
            this.pictUpgradeIcon.Image = global::BackupTray.Properties.Resources.id_dektopAlert_icoDefault;
            this.pictUpgradeIcon.Location = new System.Drawing.Point(5, 5);
            this.pictUpgradeIcon.Name = "pictUpgradeIcon";
            this.pictUpgradeIcon.Size = new System.Drawing.Size(120, 182);
            this.pictUpgradeIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictUpgradeIcon.TabIndex = 44;
            this.pictUpgradeIcon.TabStop = false;
            this.pictUpgradeIcon.WaitOnLoad = true;
            // 
            // prgs_Quota
            // 
            this.prgs_Quota.BackColor = System.Drawing.Color.Transparent;
            this.prgs_Quota.Cursor = System.Windows.Forms.Cursors.Default;
            this.prgs_Quota.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.prgs_Quota.Location = new System.Drawing.Point(370, 32);
            this.prgs_Quota.Name = "prgs_Quota";
            this.prgs_Quota.ProgressText = "0%";
            this.prgs_Quota.ProgressTextLocation = new System.Drawing.Point(21, 2);
            this.prgs_Quota.RedEnd = true;
            this.prgs_Quota.Size = new System.Drawing.Size(70, 18);
            this.prgs_Quota.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(211)))), ((int)(((byte)(40)))));
            this.prgs_Quota.TabIndex = 45;
            // 
            // NotificationArea
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(452, 300);
            this.ControlBox = false;
            this.Controls.Add(this.prgs_Quota);
            this.Controls.Add(this.pnl_Notification);
            this.Controls.Add(this.pict_Logo);
            this.Controls.Add(this.pic_Close);
            this.Controls.Add(this.lblQuota);
            this.Controls.Add(this.lblUnameTitle);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NotificationArea";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NotificationArea";
            this.Load += new System.EventHandler(this.NotificationArea_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NotificationArea_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.pict_Logo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).EndInit();
            this.pnl_Notification.ResumeLayout(false);
            this.pnl_Notification.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictSubscribe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictUpgradeIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pict_Logo;
        private System.Windows.Forms.PictureBox pic_Close;
        private System.Windows.Forms.Label lblQuota;
        private System.Windows.Forms.Label lblUnameTitle;
        private System.Windows.Forms.Panel pnl_Notification;
        private System.Windows.Forms.PictureBox pictUpgradeIcon;
        private System.Windows.Forms.Label lblMsgDetails;
        private System.Windows.Forms.Label lblMsgTitle;
        private System.Windows.Forms.PictureBox pictSubscribe;
        public UserControls.ProgressBar prgs_Quota;

    }
}
