using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace BackupTray
{
    partial class DesktopNotify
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesktopNotify));
            this.lblUnameTitle = new System.Windows.Forms.Label();
            this.lblQuota_DNFrm = new System.Windows.Forms.Label();
            this.pnl_DesktopNotify = new System.Windows.Forms.Panel();
            this.bufferedPanel1 = new UserControls.BufferedFlowLayoutPanel();
            this.lblBackedUpCount_DNFrm = new System.Windows.Forms.Label();
            this.lblMore_DNFrm = new System.Windows.Forms.Label();
            this.lblBackupStatus_DNFrm = new System.Windows.Forms.Label();
            this.lblNextSchedule_DNFrm = new System.Windows.Forms.Label();
            this.lblInError_DNFrm = new System.Windows.Forms.Label();
            this.lblInErrorCount_DNFrm = new System.Windows.Forms.Label();
            this.lblInSyncCount_DNFrm = new System.Windows.Forms.Label();
            this.lblConsideredCount_DNFrm = new System.Windows.Forms.Label();
            this.lblBackedUp_DNFrm = new System.Windows.Forms.Label();
            this.lblInSync_DNFrm = new System.Windows.Forms.Label();
            this.lblConsidered_DNFrm = new System.Windows.Forms.Label();
            this.pic_Close = new System.Windows.Forms.PictureBox();
            this.pict_Logo = new System.Windows.Forms.PictureBox();
            this.pnl_Upgrade = new System.Windows.Forms.Panel();
            this.btnUpgradeNow_DNFrm = new UserControls.CustomButton();
            this.lblMoreSpace_DNFrm = new System.Windows.Forms.Label();
            this.lblUpto5GB_DNFrm = new System.Windows.Forms.Label();
            this.pictUpgradeIcon = new System.Windows.Forms.PictureBox();
            this.pnl_Status = new System.Windows.Forms.Panel();
            this.lnklbl_Sch_DNFrm = new System.Windows.Forms.LinkLabel();
            this.lblNextSchStatus_DNFrm = new System.Windows.Forms.Label();
            this.toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.lnklbl_Reactivate_DNFrm = new System.Windows.Forms.LinkLabel();
            this.pnlSyncProgress = new Panel();
            fpnl_SyncProgress = new FlowLayoutPanel();
            this.lblSyncProgress_DNFrm = new Label();
            this.lblSyncPerc_DNFrm = new Label();
            this.lblSyncStatus_DNFrm = new Label();
            this.pnl_Error = new System.Windows.Forms.Panel();
            this.lblErrorMessage_DNFrm = new System.Windows.Forms.LinkLabel();
            this.prgs_Quota = new UserControls.ProgressBar();
            this.picCalcQuota = new System.Windows.Forms.LinkLabel();
            this.pnl_DesktopNotify.SuspendLayout();
            this.bufferedPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Logo)).BeginInit();
            this.pnl_Upgrade.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictUpgradeIcon)).BeginInit();
            this.pnl_Status.SuspendLayout();
            this.pnlSyncProgress.SuspendLayout();
            this.fpnl_SyncProgress.SuspendLayout();
            this.pnl_Error.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblUnameTitle
            // 
            this.lblUnameTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblUnameTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblUnameTitle.Location = new System.Drawing.Point(153, 6);
            this.lblUnameTitle.Name = "lblUnameTitle";
            this.lblUnameTitle.Size = new System.Drawing.Size(268, 18);
            this.lblUnameTitle.TabIndex = 29;
            this.lblUnameTitle.Text = "user@mail.example";
            this.lblUnameTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblUnameTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblUnameTitle_MouseDown);
            // 
            // lblQuota_DNFrm
            // 
            this.lblQuota_DNFrm.BackColor = System.Drawing.Color.Transparent;
            this.lblQuota_DNFrm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblQuota_DNFrm.Location = new System.Drawing.Point(166, 35);
            this.lblQuota_DNFrm.Name = "lblQuota_DNFrm";
            this.lblQuota_DNFrm.Size = new System.Drawing.Size(198, 15);
            this.lblQuota_DNFrm.TabIndex = 30;
            this.lblQuota_DNFrm.Text = "450.25 MB of 5 GB";
            this.lblQuota_DNFrm.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblQuota_DNFrm.MouseHover += new System.EventHandler(this.lblQuota_MouseHover);
            // 
            // pnl_DesktopNotify

            this.pnl_DesktopNotify.BackColor = Color.FromArgb(201, 224, 239);
            this.pnl_DesktopNotify.Controls.Add(this.bufferedPanel1);
            this.pnl_DesktopNotify.Controls.Add(this.lblBackupStatus_DNFrm);
            this.pnl_DesktopNotify.Controls.Add(this.lblNextSchedule_DNFrm);
            this.pnl_DesktopNotify.Controls.Add(this.lblInError_DNFrm);
            this.pnl_DesktopNotify.Controls.Add(this.lblInErrorCount_DNFrm);
            this.pnl_DesktopNotify.Controls.Add(this.lblInSyncCount_DNFrm);
            this.pnl_DesktopNotify.Controls.Add(this.lblConsideredCount_DNFrm);
            this.pnl_DesktopNotify.Controls.Add(this.lblBackedUp_DNFrm);
            this.pnl_DesktopNotify.Controls.Add(this.lblInSync_DNFrm);
            this.pnl_DesktopNotify.Controls.Add(this.lblConsidered_DNFrm);
            this.pnl_DesktopNotify.Location = new System.Drawing.Point(20, 100);
            this.pnl_DesktopNotify.Name = "pnl_DesktopNotify";
            this.pnl_DesktopNotify.Size = new System.Drawing.Size(418, 152);
            this.pnl_DesktopNotify.TabIndex = 35;
            this.pnl_DesktopNotify.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_DesktopNotify_Paint);
            // 
            // bufferedPanel1
            // 
            this.bufferedPanel1.BackColor = System.Drawing.Color.Transparent;
            this.bufferedPanel1.Controls.Add(this.lblBackedUpCount_DNFrm);
            this.bufferedPanel1.Controls.Add(this.lblMore_DNFrm);
            this.bufferedPanel1.Location = new System.Drawing.Point(298, 81);
            this.bufferedPanel1.Name = "bufferedPanel1";
            this.bufferedPanel1.Size = new System.Drawing.Size(117, 20);
            this.bufferedPanel1.TabIndex = 44;
            // 
            // lblBackedUpCount_DNFrm
            // 
            this.lblBackedUpCount_DNFrm.AutoSize = true;
            this.lblBackedUpCount_DNFrm.BackColor = System.Drawing.Color.Transparent;
            this.lblBackedUpCount_DNFrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBackedUpCount_DNFrm.Location = new System.Drawing.Point(0, 0);
            this.lblBackedUpCount_DNFrm.Margin = new System.Windows.Forms.Padding(0);
            this.lblBackedUpCount_DNFrm.Name = "lblBackedUpCount_DNFrm";
            this.lblBackedUpCount_DNFrm.Size = new System.Drawing.Size(29, 16);
            this.lblBackedUpCount_DNFrm.TabIndex = 39;
            this.lblBackedUpCount_DNFrm.Text = "450";
            // 
            // lblMore_DNFrm
            // 
            this.lblMore_DNFrm.AutoSize = true;
            this.lblMore_DNFrm.BackColor = System.Drawing.Color.Transparent;
            this.lblMore_DNFrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblMore_DNFrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMore_DNFrm.ForeColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.lblMore_DNFrm.Location = new System.Drawing.Point(29, 0);
            this.lblMore_DNFrm.Margin = new System.Windows.Forms.Padding(0);
            this.lblMore_DNFrm.Name = "lblMore_DNFrm";
            this.lblMore_DNFrm.Size = new System.Drawing.Size(45, 16);
            this.lblMore_DNFrm.TabIndex = 39;
            this.lblMore_DNFrm.Text = "[more]";
            this.lblMore_DNFrm.Click += new System.EventHandler(this.lblMore_Click);
            // 
            // lblBackupStatus_DNFrm
            // 
            this.lblBackupStatus_DNFrm.AutoSize = true;
            this.lblBackupStatus_DNFrm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBackupStatus_DNFrm.Location = new System.Drawing.Point(12, 3);
            this.lblBackupStatus_DNFrm.Name = "lblBackupStatus_DNFrm";
            this.lblBackupStatus_DNFrm.Size = new System.Drawing.Size(89, 15);
            this.lblBackupStatus_DNFrm.TabIndex = 43;
            this.lblBackupStatus_DNFrm.Text = "Backup status";
            // 
            // lblNextSchedule_DNFrm
            // 
            this.lblNextSchedule_DNFrm.BackColor = System.Drawing.Color.Transparent;
            this.lblNextSchedule_DNFrm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblNextSchedule_DNFrm.Location = new System.Drawing.Point(12, 118);
            this.lblNextSchedule_DNFrm.Name = "lblNextSchedule_DNFrm";
            this.lblNextSchedule_DNFrm.Size = new System.Drawing.Size(403, 34);
            this.lblNextSchedule_DNFrm.TabIndex = 42;
            this.lblNextSchedule_DNFrm.Text = "Your next scheduled event will start on";
            // 
            // lblInError_DNFrm
            // 
            this.lblInError_DNFrm.AutoSize = true;
            this.lblInError_DNFrm.BackColor = System.Drawing.Color.Transparent;
            this.lblInError_DNFrm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblInError_DNFrm.Location = new System.Drawing.Point(11, 65);
            this.lblInError_DNFrm.Name = "lblInError_DNFrm";
            this.lblInError_DNFrm.Size = new System.Drawing.Size(126, 15);
            this.lblInError_DNFrm.TabIndex = 41;
            this.lblInError_DNFrm.Text = "Files failed to backup:";
            // 
            // lblInErrorCount_DNFrm
            // 
            this.lblInErrorCount_DNFrm.AutoSize = true;
            this.lblInErrorCount_DNFrm.BackColor = System.Drawing.Color.Transparent;
            this.lblInErrorCount_DNFrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblInErrorCount_DNFrm.Location = new System.Drawing.Point(298, 64);
            this.lblInErrorCount_DNFrm.Name = "lblInErrorCount_DNFrm";
            this.lblInErrorCount_DNFrm.Size = new System.Drawing.Size(22, 16);
            this.lblInErrorCount_DNFrm.TabIndex = 40;
            this.lblInErrorCount_DNFrm.Text = "10";
            // 
            // lblInSyncCount_DNFrm
            // 
            this.lblInSyncCount_DNFrm.AutoSize = true;
            this.lblInSyncCount_DNFrm.BackColor = System.Drawing.Color.Transparent;
            this.lblInSyncCount_DNFrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblInSyncCount_DNFrm.Location = new System.Drawing.Point(298, 43);
            this.lblInSyncCount_DNFrm.Name = "lblInSyncCount_DNFrm";
            this.lblInSyncCount_DNFrm.Size = new System.Drawing.Size(22, 16);
            this.lblInSyncCount_DNFrm.TabIndex = 40;
            this.lblInSyncCount_DNFrm.Text = "25";
            // 
            // lblConsideredCount_DNFrm
            // 
            this.lblConsideredCount_DNFrm.AutoSize = true;
            this.lblConsideredCount_DNFrm.BackColor = System.Drawing.Color.Transparent;
            this.lblConsideredCount_DNFrm.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblConsideredCount_DNFrm.Location = new System.Drawing.Point(298, 22);
            this.lblConsideredCount_DNFrm.Name = "lblConsideredCount_DNFrm";
            this.lblConsideredCount_DNFrm.Size = new System.Drawing.Size(29, 16);
            this.lblConsideredCount_DNFrm.TabIndex = 38;
            this.lblConsideredCount_DNFrm.Text = "375";
            // 
            // lblBackedUp_DNFrm
            // 
            this.lblBackedUp_DNFrm.AutoSize = true;
            this.lblBackedUp_DNFrm.BackColor = System.Drawing.Color.Transparent;
            this.lblBackedUp_DNFrm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBackedUp_DNFrm.Location = new System.Drawing.Point(11, 86);
            this.lblBackedUp_DNFrm.Name = "lblBackedUp_DNFrm";
            this.lblBackedUp_DNFrm.Size = new System.Drawing.Size(126, 15);
            this.lblBackedUp_DNFrm.TabIndex = 36;
            this.lblBackedUp_DNFrm.Text = "Files backed up now :";
            // 
            // lblInSync_DNFrm
            // 
            this.lblInSync_DNFrm.AutoSize = true;
            this.lblInSync_DNFrm.BackColor = System.Drawing.Color.Transparent;
            this.lblInSync_DNFrm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblInSync_DNFrm.Location = new System.Drawing.Point(11, 44);
            this.lblInSync_DNFrm.Name = "lblInSync_DNFrm";
            this.lblInSync_DNFrm.Size = new System.Drawing.Size(213, 15);
            this.lblInSync_DNFrm.TabIndex = 35;
            this.lblInSync_DNFrm.Text = "Files already present in your account :";
            // 
            // lblConsidered_DNFrm
            // 
            this.lblConsidered_DNFrm.AutoSize = true;
            this.lblConsidered_DNFrm.BackColor = System.Drawing.Color.Transparent;
            this.lblConsidered_DNFrm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblConsidered_DNFrm.Location = new System.Drawing.Point(11, 23);
            this.lblConsidered_DNFrm.Name = "lblConsidered_DNFrm";
            this.lblConsidered_DNFrm.Size = new System.Drawing.Size(165, 15);
            this.lblConsidered_DNFrm.TabIndex = 32;
            this.lblConsidered_DNFrm.Text = "Files considered for backup: ";
            // 
            // pic_Close
            // 
            this.pic_Close.BackColor = System.Drawing.Color.Transparent;
            this.pic_Close.Image = global::BackupTray.Properties.Resources.ide_pic_Close;
            this.pic_Close.Location = new System.Drawing.Point(432, 10);
            this.pic_Close.Name = "pic_Close";
            this.pic_Close.Size = new System.Drawing.Size(9, 10);
            this.pic_Close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_Close.TabIndex = 37;
            this.pic_Close.TabStop = false;
            this.pic_Close.Click += new System.EventHandler(this.pic_Close_Click);
            this.pic_Close.MouseHover += new EventHandler(this.pic_Close_MouseHover);
            // 
            // pict_Logo
            // 
            this.pict_Logo.BackColor = System.Drawing.Color.Transparent;
            this.pict_Logo.Image = global::BackupTray.Properties.Resources.ide_pref_logo;
            this.pict_Logo.Location = new System.Drawing.Point(20, 11);
            this.pict_Logo.Name = "pict_Logo";
            this.pict_Logo.Size = new System.Drawing.Size(91, 36);
            this.pict_Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pict_Logo.TabIndex = 38;
            this.pict_Logo.TabStop = false;
            // 
            // pnl_Upgrade
            // 
            this.pnl_Upgrade.BackColor = Color.FromArgb(253, 236, 236);
            this.pnl_Upgrade.Controls.Add(this.btnUpgradeNow_DNFrm);
            this.pnl_Upgrade.Controls.Add(this.lblMoreSpace_DNFrm);
            this.pnl_Upgrade.Controls.Add(this.lblUpto5GB_DNFrm);
            this.pnl_Upgrade.Controls.Add(this.pictUpgradeIcon);
            this.pnl_Upgrade.Location = new System.Drawing.Point(20, 270);
            this.pnl_Upgrade.Name = "pnl_Upgrade";
            this.pnl_Upgrade.Size = new System.Drawing.Size(418, 182);
            this.pnl_Upgrade.TabIndex = 42;
            this.pnl_Upgrade.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Upgrade_Paint);
            // 
            // btnUpgradeNow_DNFrm
            // 
            this.btnUpgradeNow_DNFrm.BackColor = System.Drawing.Color.Transparent;
            this.btnUpgradeNow_DNFrm.BorderThicknes = 0;
            this.btnUpgradeNow_DNFrm.CornerRadius.All = 4;
            this.btnUpgradeNow_DNFrm.CornerRadius.BottomLeft = 4;
            this.btnUpgradeNow_DNFrm.CornerRadius.BottomRight = 4;
            this.btnUpgradeNow_DNFrm.CornerRadius.TopLeft = 4;
            this.btnUpgradeNow_DNFrm.CornerRadius.TopRight = 4;
            this.btnUpgradeNow_DNFrm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUpgradeNow_DNFrm.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnUpgradeNow_DNFrm.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnUpgradeNow_DNFrm.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnUpgradeNow_DNFrm.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnUpgradeNow_DNFrm.CustomStyle.EndPoint1 = 0;
            this.btnUpgradeNow_DNFrm.CustomStyle.EndPoint2 = 0;
            this.btnUpgradeNow_DNFrm.CustomStyle.HasMultiColor = false;
            this.btnUpgradeNow_DNFrm.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnUpgradeNow_DNFrm.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnUpgradeNow_DNFrm.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnUpgradeNow_DNFrm.FlatAppearance.BorderSize = 0;
            this.btnUpgradeNow_DNFrm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnUpgradeNow_DNFrm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnUpgradeNow_DNFrm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpgradeNow_DNFrm.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnUpgradeNow_DNFrm.ForeColor = System.Drawing.Color.White;
            this.btnUpgradeNow_DNFrm.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnUpgradeNow_DNFrm.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnUpgradeNow_DNFrm.ImageStyle.ShowImage = false;
            this.btnUpgradeNow_DNFrm.Location = new System.Drawing.Point(125, 125);
            this.btnUpgradeNow_DNFrm.Name = "btnUpgradeNow_DNFrm";
            this.btnUpgradeNow_DNFrm.Size = new System.Drawing.Size(170, 47);
            this.btnUpgradeNow_DNFrm.TabIndex = 73;
            this.btnUpgradeNow_DNFrm.Text = "&Upgrade Now";
            this.btnUpgradeNow_DNFrm.UseVisualStyleBackColor = false;
            this.btnUpgradeNow_DNFrm.Click += new System.EventHandler(this.btnUpgradeNow_Click);
            // 
            // lblMoreSpace_DNFrm
            // 
            this.lblMoreSpace_DNFrm.BackColor = System.Drawing.Color.Transparent;
            this.lblMoreSpace_DNFrm.Font = new System.Drawing.Font("Arial", 13.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMoreSpace_DNFrm.ForeColor = Color.FromArgb(45, 80, 104);
            this.lblMoreSpace_DNFrm.Location = new System.Drawing.Point(125, 90);
            this.lblMoreSpace_DNFrm.Name = "lblMoreSpace_DNFrm";
            this.lblMoreSpace_DNFrm.Size = new System.Drawing.Size(272, 32);
            this.lblMoreSpace_DNFrm.TabIndex = 46;
            this.lblMoreSpace_DNFrm.Text = "For more storage space";
            // 
            // lblUpto5GB_DNFrm
            // 
            this.lblUpto5GB_DNFrm.AutoSize = true;
            this.lblUpto5GB_DNFrm.BackColor = System.Drawing.Color.Transparent;
            this.lblUpto5GB_DNFrm.Font = new System.Drawing.Font("Arial", 21F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblUpto5GB_DNFrm.ForeColor = Color.FromArgb(45, 80, 104);
            this.lblUpto5GB_DNFrm.Location = new System.Drawing.Point(125, 21);
            this.lblUpto5GB_DNFrm.MaximumSize = new System.Drawing.Size(280, 0);
            this.lblUpto5GB_DNFrm.Name = "lblUpto5GB_DNFrm";
            this.lblUpto5GB_DNFrm.Size = new System.Drawing.Size(206, 48);
            this.lblUpto5GB_DNFrm.TabIndex = 45;
            this.lblUpto5GB_DNFrm.Text = "Your PC data is only protected up to ";
            // 
            // pictUpgradeIcon
            // 
            this.pictUpgradeIcon.Image = global::BackupTray.Properties.Resources.ide_notification_alerticon;
            this.pictUpgradeIcon.Location = new System.Drawing.Point(16, 21);
            this.pictUpgradeIcon.Name = "pictUpgradeIcon";
            this.pictUpgradeIcon.Size = new System.Drawing.Size(84, 74);
            this.pictUpgradeIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictUpgradeIcon.TabIndex = 44;
            this.pictUpgradeIcon.TabStop = false;
            // 
            // pnl_Status
            // 
            this.pnl_Status.BackColor = System.Drawing.Color.Transparent;
            this.pnl_Status.Controls.Add(this.lnklbl_Sch_DNFrm);
            this.pnl_Status.Controls.Add(this.lblNextSchStatus_DNFrm);
            this.pnl_Status.Location = new System.Drawing.Point(20, 460);
            this.pnl_Status.Name = "pnl_Status";
            this.pnl_Status.Size = new System.Drawing.Size(418, 36);
            this.pnl_Status.TabIndex = 48;
            this.pnl_Status.Paint += new System.Windows.Forms.PaintEventHandler(this.Panels_Paint);
            // 
            // lnklbl_Sch_DNFrm
            // 
            this.lnklbl_Sch_DNFrm.AutoSize = true;
            this.lnklbl_Sch_DNFrm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lnklbl_Sch_DNFrm.Location = new System.Drawing.Point(224, 8);
            this.lnklbl_Sch_DNFrm.Name = "lnklbl_Sch_DNFrm";
            this.lnklbl_Sch_DNFrm.Size = new System.Drawing.Size(195, 15);
            this.lnklbl_Sch_DNFrm.TabIndex = 43;
            this.lnklbl_Sch_DNFrm.TabStop = true;
            this.lnklbl_Sch_DNFrm.Text = "Click here to schedule the backup.";
            this.lnklbl_Sch_DNFrm.Visible = false;
            this.lnklbl_Sch_DNFrm.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklbl_Sch_LinkClicked);
            // 
            // lblNextSchStatus_DNFrm
            // 
            this.lblNextSchStatus_DNFrm.AutoSize = true;
            this.lblNextSchStatus_DNFrm.BackColor = System.Drawing.Color.Transparent;
            this.lblNextSchStatus_DNFrm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblNextSchStatus_DNFrm.Location = new System.Drawing.Point(9, 8);
            this.lblNextSchStatus_DNFrm.MaximumSize = new System.Drawing.Size(400, 0);
            this.lblNextSchStatus_DNFrm.Name = "lblNextSchStatus_DNFrm";
            this.lblNextSchStatus_DNFrm.Size = new System.Drawing.Size(214, 15);
            this.lblNextSchStatus_DNFrm.TabIndex = 42;
            this.lblNextSchStatus_DNFrm.Text = "Your next scheduled event will start on";
            // 
            // toolTips
            this.toolTips.ShowAlways = true;
            // 
            // lnklbl_Reactivate_DNFrm
            // 
            this.lnklbl_Reactivate_DNFrm.AutoSize = true;
            this.lnklbl_Reactivate_DNFrm.BackColor = System.Drawing.Color.Transparent;
            this.lnklbl_Reactivate_DNFrm.Location = new System.Drawing.Point(12, 255);
            this.lnklbl_Reactivate_DNFrm.Name = "lnklbl_Reactivate_DNFrm";
            this.lnklbl_Reactivate_DNFrm.Size = new System.Drawing.Size(241, 15);
            this.lnklbl_Reactivate_DNFrm.TabIndex = 49;
            this.lnklbl_Reactivate_DNFrm.TabStop = true;
            this.lnklbl_Reactivate_DNFrm.Text = "Contact support to re-activate your account.";
            this.lnklbl_Reactivate_DNFrm.Visible = false;
            this.lnklbl_Reactivate_DNFrm.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // pnlSyncProgress
            // 
            this.pnlSyncProgress.BackColor = System.Drawing.Color.FromArgb(204, 232, 223);
            this.pnlSyncProgress.Controls.Add(this.fpnl_SyncProgress);
            this.pnlSyncProgress.Controls.Add(this.lblSyncStatus_DNFrm);
            this.pnlSyncProgress.Location = new System.Drawing.Point(20, 500);
            this.pnlSyncProgress.Name = "pnlSyncProgress";
            this.pnlSyncProgress.Size = new System.Drawing.Size(418, 61);
            this.pnlSyncProgress.TabIndex = 50;
            this.pnlSyncProgress.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlSyncProgress_Paint);
            // 
            // fpnl_SyncProgress
            // 
            this.fpnl_SyncProgress.AutoSize = true;
            this.fpnl_SyncProgress.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.fpnl_SyncProgress.BackColor = Color.Transparent;
            this.fpnl_SyncProgress.Controls.Add(this.lblSyncProgress_DNFrm);
            this.fpnl_SyncProgress.Controls.Add(this.lblSyncPerc_DNFrm);
            this.fpnl_SyncProgress.Location = new System.Drawing.Point(8, 30);
            this.fpnl_SyncProgress.Name = "fpnl_SyncProgress";
            this.fpnl_SyncProgress.Size = new System.Drawing.Size(286, 25);
            this.fpnl_SyncProgress.TabIndex = 7;
            this.fpnl_SyncProgress.SizeChanged += new EventHandler(this.fpnl_SyncProgress_SizeChanged);
            // 
            // lblSyncProgress_DNFrm
            // 
            this.lblSyncProgress_DNFrm.AutoSize = true;
            this.lblSyncProgress_DNFrm.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            this.lblSyncProgress_DNFrm.Location = new System.Drawing.Point(5, 5);
            this.lblSyncProgress_DNFrm.Margin = new System.Windows.Forms.Padding(5);
            this.lblSyncProgress_DNFrm.MaximumSize = new System.Drawing.Size(380, 0);
            this.lblSyncProgress_DNFrm.Name = "lblSyncProgress_DNFrm";
            this.lblSyncProgress_DNFrm.Size = new System.Drawing.Size(124, 15);
            this.lblSyncProgress_DNFrm.TabIndex = 6;
            this.lblSyncProgress_DNFrm.Text = "All files are up to date";
            // 
            // lblSyncPerc_DNFrm
            // 
            this.lblSyncPerc_DNFrm.AutoSize = true;
            this.lblSyncPerc_DNFrm.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            this.lblSyncPerc_DNFrm.Location = new System.Drawing.Point(139, 5);
            this.lblSyncPerc_DNFrm.Margin = new System.Windows.Forms.Padding(5);
            this.lblSyncPerc_DNFrm.MaximumSize = new System.Drawing.Size(183, 0);
            this.lblSyncPerc_DNFrm.Name = "lblSyncPerc_DNFrm";
            this.lblSyncPerc_DNFrm.Size = new System.Drawing.Size(142, 15);
            this.lblSyncPerc_DNFrm.TabIndex = 7;
            this.lblSyncPerc_DNFrm.Text = "10 files   38% completed";
            this.lblSyncPerc_DNFrm.Visible = false;
            // 
            // lblSyncStatus_DNFrm
            // 
            this.lblSyncStatus_DNFrm.AutoSize = true;
            this.lblSyncStatus_DNFrm.Font = new System.Drawing.Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            this.lblSyncStatus_DNFrm.Location = new System.Drawing.Point(13, 10);
            this.lblSyncStatus_DNFrm.Name = "lblSyncStatus_DNFrm";
            this.lblSyncStatus_DNFrm.Size = new System.Drawing.Size(74, 15);
            this.lblSyncStatus_DNFrm.TabIndex = 1;
            this.lblSyncStatus_DNFrm.Text = "Sync status";
            // 
            // pnl_Error

            this.pnl_Error.BackColor = System.Drawing.Color.Transparent;
            this.pnl_Error.Controls.Add(this.lblErrorMessage_DNFrm);
            this.pnl_Error.Location = new System.Drawing.Point(20, 60);
            this.pnl_Error.Name = "pnl_Error";
            this.pnl_Error.Size = new System.Drawing.Size(418, 35);
            this.pnl_Error.TabIndex = 51;
            this.pnl_Error.Paint += new System.Windows.Forms.PaintEventHandler(this.Panels_Paint);
            // 
            // lblErrorMessage_DNFrm
            // 
            this.lblErrorMessage_DNFrm.AutoSize = true;
            this.lblErrorMessage_DNFrm.BackColor = System.Drawing.Color.Transparent;
            this.lblErrorMessage_DNFrm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblErrorMessage_DNFrm.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.lblErrorMessage_DNFrm.Location = new System.Drawing.Point(9, 10);
            this.lblErrorMessage_DNFrm.MaximumSize = new System.Drawing.Size(410, 0);
            this.lblErrorMessage_DNFrm.Name = "lblErrorMessage_DNFrm";
            this.lblErrorMessage_DNFrm.Size = new System.Drawing.Size(88, 15);
            this.lblErrorMessage_DNFrm.TabIndex = 47;
            this.lblErrorMessage_DNFrm.Text = "Error Message";
            this.lblErrorMessage_DNFrm.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblErrorMessage_LinkClicked);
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
            this.prgs_Quota.TabIndex = 36;
            this.prgs_Quota.MouseHover += new System.EventHandler(this.prgs_Quota_MouseHover);
            // 
            // picCalcQuota
            // 
            this.picCalcQuota.AutoSize = true;
            this.picCalcQuota.BackColor = System.Drawing.Color.Transparent;
            this.picCalcQuota.Location = new System.Drawing.Point(259, 34);
            this.picCalcQuota.Name = "picCalcQuota";
            this.picCalcQuota.Size = new System.Drawing.Size(163, 15);
            this.picCalcQuota.TabIndex = 54;
            this.picCalcQuota.TabStop = true;
            this.picCalcQuota.Text = "Click here to calculate Quota";
            this.picCalcQuota.Visible = false;
            this.picCalcQuota.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.picCalcQuota_LinkClicked);
            this.picCalcQuota.MouseHover += new System.EventHandler(this.picCalcQuota_MouseHover);
            // 
            // DesktopNotify
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;

            this.ClientSize = new System.Drawing.Size(447, 570);
            this.ControlBox = false;
            this.Controls.Add(this.picCalcQuota);
            this.Controls.Add(this.pnl_Error);
            this.Controls.Add(this.pnlSyncProgress);
            this.Controls.Add(this.lnklbl_Reactivate_DNFrm);
            this.Controls.Add(this.pnl_Status);
            this.Controls.Add(this.pnl_DesktopNotify);
            this.Controls.Add(this.pnl_Upgrade);
            this.Controls.Add(this.pict_Logo);
            this.Controls.Add(this.pic_Close);
            this.Controls.Add(this.prgs_Quota);
            this.Controls.Add(this.lblQuota_DNFrm);
            this.Controls.Add(this.lblUnameTitle);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DesktopNotify";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Desktop Notification";
            this.Load += new System.EventHandler(this.DesktopNotify_Load);
            this.VisibleChanged += new EventHandler(this.DesktopNotify_VisibleChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DesktopNotify_MouseDown);
            this.pnl_DesktopNotify.ResumeLayout(false);
            this.pnl_DesktopNotify.PerformLayout();
            this.bufferedPanel1.ResumeLayout(false);
            this.bufferedPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Logo)).EndInit();
            this.pnl_Upgrade.ResumeLayout(false);
            this.pnl_Upgrade.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictUpgradeIcon)).EndInit();
            this.pnl_Status.ResumeLayout(false);
            this.pnl_Status.PerformLayout();
            this.pnlSyncProgress.ResumeLayout(false);
            this.pnlSyncProgress.PerformLayout();
            this.fpnl_SyncProgress.ResumeLayout(false);
            this.fpnl_SyncProgress.PerformLayout();
            this.pnl_Error.ResumeLayout(false);
            this.pnl_Error.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblUnameTitle;
        private System.Windows.Forms.Label lblQuota_DNFrm;
        private System.Windows.Forms.Panel pnl_DesktopNotify;
        private System.Windows.Forms.Label lblConsidered_DNFrm;
        private System.Windows.Forms.Label lblBackedUp_DNFrm;
        private System.Windows.Forms.Label lblInSync_DNFrm;
        private System.Windows.Forms.Label lblConsideredCount_DNFrm;
        private System.Windows.Forms.Label lblBackedUpCount_DNFrm;
        private System.Windows.Forms.Label lblMore_DNFrm;
        public UserControls.ProgressBar prgs_Quota;
        private System.Windows.Forms.PictureBox pic_Close;

        private System.Windows.Forms.PictureBox pict_Logo;

        private System.Windows.Forms.Label lblInSyncCount_DNFrm;
        private System.Windows.Forms.Panel pnl_Upgrade;
        private System.Windows.Forms.PictureBox pictUpgradeIcon;
        private System.Windows.Forms.Label lblInError_DNFrm;
        private System.Windows.Forms.Label lblInErrorCount_DNFrm;

        private System.Windows.Forms.Label lblNextSchedule_DNFrm;

        private System.Windows.Forms.Panel pnl_Status;
        private System.Windows.Forms.LinkLabel lnklbl_Sch_DNFrm;
        private System.Windows.Forms.Label lblNextSchStatus_DNFrm;
        private System.Windows.Forms.ToolTip toolTips;
        private System.Windows.Forms.Label lblMoreSpace_DNFrm;
        private System.Windows.Forms.Label lblUpto5GB_DNFrm;
        private System.Windows.Forms.LinkLabel lnklbl_Reactivate_DNFrm;
        private System.Windows.Forms.Label lblBackupStatus_DNFrm;
        private Panel pnlSyncProgress;
        private Label lblSyncStatus_DNFrm;
        private Panel pnl_Error;
        private LinkLabel lblErrorMessage_DNFrm;
        private UserControls.CustomButton btnUpgradeNow_DNFrm;
        private UserControls.BufferedFlowLayoutPanel bufferedPanel1;
        private LinkLabel picCalcQuota;
        private FlowLayoutPanel fpnl_SyncProgress;
        private Label lblSyncProgress_DNFrm;
        private Label lblSyncPerc_DNFrm;
    }
}
