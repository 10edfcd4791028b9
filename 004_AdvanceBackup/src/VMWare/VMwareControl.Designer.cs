using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace AdvanceBackup.VMWare
{
    partial class VMwareControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VMwareControl));
            this.pnlVMwareBackup = new System.Windows.Forms.Panel();
            this.pictVerifyNetworkBackup = new System.Windows.Forms.PictureBox();
            this.linkLabelEdit = new System.Windows.Forms.LinkLabel();
            this.fpnlConnecting = new System.Windows.Forms.FlowLayoutPanel();
            this.lblConnecting = new System.Windows.Forms.Label();
            this.pictConnectingDots = new System.Windows.Forms.PictureBox();
            this.lblToolTipMessage = new System.Windows.Forms.LinkLabel();
            this.picToolTipImage = new System.Windows.Forms.PictureBox();
            this.pictCBTHelp = new System.Windows.Forms.PictureBox();
            this.lblCBTMessage = new System.Windows.Forms.Label();
            this.treeListViewCtrl1 = new AdvanceBackup.VMware.TreeListViewCtrl();
            this.pnlBackupOptions = new UserControls.BufferedPanel();
            this.cmbLocalEncrypt = new System.Windows.Forms.ComboBox();
            this.pictOnlineBkpHelp = new System.Windows.Forms.PictureBox();
            this.pictLocalBkpHelp = new System.Windows.Forms.PictureBox();
            this.rbBothBackup = new System.Windows.Forms.RadioButton();
            this.rbLocalBkp = new System.Windows.Forms.RadioButton();
            this.rbOnlineBkp = new System.Windows.Forms.RadioButton();
            this.btnBkpBrowsePath = new UserControls.CustomButton();
            this.txtTempPathBkp = new System.Windows.Forms.TextBox();
            this.lblLocalBkpPathVM = new System.Windows.Forms.Label();
            this.btnScheduleNow = new UserControls.CustomButton();
            this.lblVMwareBackup = new System.Windows.Forms.Label();
            this.pnlVMwareRestore = new System.Windows.Forms.Panel();
            this.fpnlConnectingRst = new System.Windows.Forms.FlowLayoutPanel();
            this.lblConnectingRst = new System.Windows.Forms.Label();
            this.pictConnectingRst = new System.Windows.Forms.PictureBox();
            this.linkLabelRestore = new System.Windows.Forms.LinkLabel();
            this.pictVerifyNetworkRestore = new System.Windows.Forms.PictureBox();
            this.tvVMwareRestore = new System.Windows.Forms.TreeView();
            this.lblRestoreProgVMware = new System.Windows.Forms.Label();
            this.btnBrowseVMwareDir = new UserControls.CustomButton();
            this.txtBackupDir = new System.Windows.Forms.TextBox();
            this.lblSelVMwareDir = new System.Windows.Forms.Label();
            this.btnResore = new UserControls.CustomButton();
            this.lblVMwareRestore = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pnlVMwareBackup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictVerifyNetworkBackup)).BeginInit();
            this.fpnlConnecting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictConnectingDots)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picToolTipImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictCBTHelp)).BeginInit();
            this.pnlBackupOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).BeginInit();
            this.pnlVMwareRestore.SuspendLayout();
            this.fpnlConnectingRst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictConnectingRst)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictVerifyNetworkRestore)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlVMwareBackup
            // 
            this.pnlVMwareBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlVMwareBackup.BackColor = System.Drawing.Color.White;
            this.pnlVMwareBackup.Controls.Add(this.pictVerifyNetworkBackup);
            this.pnlVMwareBackup.Controls.Add(this.linkLabelEdit);
            this.pnlVMwareBackup.Controls.Add(this.fpnlConnecting);
            this.pnlVMwareBackup.Controls.Add(this.lblToolTipMessage);
            this.pnlVMwareBackup.Controls.Add(this.picToolTipImage);
            this.pnlVMwareBackup.Controls.Add(this.pictCBTHelp);
            this.pnlVMwareBackup.Controls.Add(this.lblCBTMessage);
            this.pnlVMwareBackup.Controls.Add(this.treeListViewCtrl1);
            this.pnlVMwareBackup.Controls.Add(this.pnlBackupOptions);
            this.pnlVMwareBackup.Controls.Add(this.btnBkpBrowsePath);
            this.pnlVMwareBackup.Controls.Add(this.txtTempPathBkp);
            this.pnlVMwareBackup.Controls.Add(this.lblLocalBkpPathVM);
            this.pnlVMwareBackup.Controls.Add(this.btnScheduleNow);
            this.pnlVMwareBackup.Controls.Add(this.lblVMwareBackup);
            this.pnlVMwareBackup.Location = new System.Drawing.Point(11, 10);
            this.pnlVMwareBackup.Name = "pnlVMwareBackup";
            this.pnlVMwareBackup.Size = new System.Drawing.Size(670, 486);
            this.pnlVMwareBackup.TabIndex = 1;
            this.pnlVMwareBackup.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlVMwareBackup_Paint);
            this.pnlVMwareBackup.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlVMwareBackup_MouseClick);
            // 
            // pictVerifyNetworkBackup
            // 
            this.pictVerifyNetworkBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pictVerifyNetworkBackup.BackColor = System.Drawing.Color.Transparent;
            this.pictVerifyNetworkBackup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictVerifyNetworkBackup.Image = ((System.Drawing.Image)(resources.GetObject("pictVerifyNetworkBackup.Image")));
            this.pictVerifyNetworkBackup.Location = new System.Drawing.Point(295, 447);
            this.pictVerifyNetworkBackup.Name = "pictVerifyNetworkBackup";
            this.pictVerifyNetworkBackup.Size = new System.Drawing.Size(13, 13);
            this.pictVerifyNetworkBackup.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictVerifyNetworkBackup.TabIndex = 164;
            this.pictVerifyNetworkBackup.TabStop = false;
            this.pictVerifyNetworkBackup.Visible = false;
            this.pictVerifyNetworkBackup.Click += new System.EventHandler(this.pictVerifyNetworkBackup_Click);
            // 
            // linkLabelEdit
            // 
            this.linkLabelEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabelEdit.AutoSize = true;
            this.linkLabelEdit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.linkLabelEdit.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(139)))), ((int)(((byte)(199)))));
            this.linkLabelEdit.Location = new System.Drawing.Point(29, 445);
            this.linkLabelEdit.Name = "linkLabelEdit";
            this.linkLabelEdit.Size = new System.Drawing.Size(260, 15);
            this.linkLabelEdit.TabIndex = 163;
            this.linkLabelEdit.TabStop = true;
            this.linkLabelEdit.Visible = false;
            this.linkLabelEdit.Text = "Verify access to network location for backup";
            this.linkLabelEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEdit_LinkClicked);
            // 
            // fpnlConnecting
            // 
            this.fpnlConnecting.BackColor = System.Drawing.Color.Transparent;
            this.fpnlConnecting.Controls.Add(this.lblConnecting);
            this.fpnlConnecting.Controls.Add(this.pictConnectingDots);
            this.fpnlConnecting.Location = new System.Drawing.Point(262, 229);
            this.fpnlConnecting.Name = "fpnlConnecting";
            this.fpnlConnecting.Size = new System.Drawing.Size(146, 28);
            this.fpnlConnecting.TabIndex = 159;
            this.fpnlConnecting.Visible = false;
            // 
            // lblConnecting
            // 
            this.lblConnecting.AutoSize = true;
            this.lblConnecting.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblConnecting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lblConnecting.Location = new System.Drawing.Point(5, 5);
            this.lblConnecting.Margin = new System.Windows.Forms.Padding(5);
            this.lblConnecting.Name = "lblConnecting";
            this.lblConnecting.Size = new System.Drawing.Size(77, 16);
            this.lblConnecting.TabIndex = 130;
            this.lblConnecting.Text = "Connecting ";
            // 
            // pictConnectingDots
            // 
            this.pictConnectingDots.Image = global::AdvanceBackup.Properties.Resources.ide_connecting2;
            this.pictConnectingDots.Location = new System.Drawing.Point(87, 12);
            this.pictConnectingDots.Margin = new System.Windows.Forms.Padding(0, 12, 5, 5);
            this.pictConnectingDots.Name = "pictConnectingDots";
            this.pictConnectingDots.Size = new System.Drawing.Size(23, 5);
            this.pictConnectingDots.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictConnectingDots.TabIndex = 131;
            this.pictConnectingDots.TabStop = false;
            // 
            // lblToolTipMessage
            // 
            this.lblToolTipMessage.AutoSize = true;
            this.lblToolTipMessage.BackColor = System.Drawing.Color.White;
            this.lblToolTipMessage.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblToolTipMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblToolTipMessage.Location = new System.Drawing.Point(400, 446);
            this.lblToolTipMessage.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblToolTipMessage.Name = "lblToolTipMessage";
            this.lblToolTipMessage.Size = new System.Drawing.Size(78, 15);
            this.lblToolTipMessage.TabIndex = 134;
            this.lblToolTipMessage.TabStop = true;
            this.lblToolTipMessage.Text = "ToolTipLabel";
            this.lblToolTipMessage.Visible = false;
            this.lblToolTipMessage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblToolTipMessage_LinkClicked);
            // 
            // picToolTipImage
            // 
            this.picToolTipImage.BackColor = System.Drawing.Color.Transparent;
            this.picToolTipImage.Image = global::AdvanceBackup.Properties.Resources.ide_cbt_tooltip;
            this.picToolTipImage.Location = new System.Drawing.Point(159, 113);
            this.picToolTipImage.Name = "picToolTipImage";
            this.picToolTipImage.Size = new System.Drawing.Size(353, 135);
            this.picToolTipImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picToolTipImage.TabIndex = 133;
            this.picToolTipImage.TabStop = false;
            this.picToolTipImage.Visible = false;
            this.picToolTipImage.Click += new System.EventHandler(this.picToolTip_Click);
            // 
            // pictCBTHelp
            // 
            this.pictCBTHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pictCBTHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictCBTHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictCBTHelp.Image")));
            this.pictCBTHelp.Location = new System.Drawing.Point(591, 378);
            this.pictCBTHelp.Name = "pictCBTHelp";
            this.pictCBTHelp.Size = new System.Drawing.Size(13, 13);
            this.pictCBTHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictCBTHelp.TabIndex = 130;
            this.pictCBTHelp.TabStop = false;
            this.pictCBTHelp.Click += new System.EventHandler(this.pictCBTHelp_Click);
            // 
            // lblCBTMessage
            // 
            this.lblCBTMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCBTMessage.AutoSize = true;
            this.lblCBTMessage.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblCBTMessage.ForeColor = System.Drawing.Color.Blue;
            this.lblCBTMessage.Location = new System.Drawing.Point(29, 377);
            this.lblCBTMessage.Name = "lblCBTMessage";
            this.lblCBTMessage.Size = new System.Drawing.Size(560, 15);
            this.lblCBTMessage.TabIndex = 129;
            this.lblCBTMessage.Text = "Note: Change Block Tracking (CBT) is automatically enabled for VMs to perform incr" +
    "emental backups.";
            // 
            // treeListViewCtrl1
            // 
            this.treeListViewCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeListViewCtrl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.treeListViewCtrl1.BackColor = System.Drawing.Color.Transparent;
            this.treeListViewCtrl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeListViewCtrl1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.treeListViewCtrl1.Location = new System.Drawing.Point(31, 83);
            this.treeListViewCtrl1.Name = "treeListViewCtrl1";
            this.treeListViewCtrl1.Size = new System.Drawing.Size(610, 280);
            this.treeListViewCtrl1.TabIndex = 128;
            // 
            // pnlBackupOptions
            // 
            this.pnlBackupOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBackupOptions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(240)))), ((int)(((byte)(244)))));
            this.pnlBackupOptions.Controls.Add(this.cmbLocalEncrypt);
            this.pnlBackupOptions.Controls.Add(this.pictOnlineBkpHelp);
            this.pnlBackupOptions.Controls.Add(this.pictLocalBkpHelp);
            this.pnlBackupOptions.Controls.Add(this.rbBothBackup);
            this.pnlBackupOptions.Controls.Add(this.rbLocalBkp);
            this.pnlBackupOptions.Controls.Add(this.rbOnlineBkp);
            this.pnlBackupOptions.Location = new System.Drawing.Point(31, 40);
            this.pnlBackupOptions.Name = "pnlBackupOptions";
            this.pnlBackupOptions.Size = new System.Drawing.Size(608, 29);
            this.pnlBackupOptions.TabIndex = 125;
            // 
            // cmbLocalEncrypt
            // 
            this.cmbLocalEncrypt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocalEncrypt.FormattingEnabled = true;
            this.cmbLocalEncrypt.Items.AddRange(new object[] {
            "Do not encrypt local backup data",
            "Encrypt local backup data"});
            this.cmbLocalEncrypt.Location = new System.Drawing.Point(350, 4);
            this.cmbLocalEncrypt.Margin = new System.Windows.Forms.Padding(6, 3, 2, 3);
            this.cmbLocalEncrypt.Name = "cmbLocalEncrypt";
            this.cmbLocalEncrypt.Size = new System.Drawing.Size(189, 23);
            this.cmbLocalEncrypt.TabIndex = 57;
            this.cmbLocalEncrypt.SelectedIndexChanged += new System.EventHandler(this.cmbLocalEncrypt_SelectedIndexChanged);
            // 
            // pictOnlineBkpHelp
            // 
            this.pictOnlineBkpHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictOnlineBkpHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictOnlineBkpHelp.Image")));
            this.pictOnlineBkpHelp.Location = new System.Drawing.Point(118, 8);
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
            this.pictLocalBkpHelp.Location = new System.Drawing.Point(540, 8);
            this.pictLocalBkpHelp.Name = "pictLocalBkpHelp";
            this.pictLocalBkpHelp.Size = new System.Drawing.Size(13, 13);
            this.pictLocalBkpHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictLocalBkpHelp.TabIndex = 54;
            this.pictLocalBkpHelp.TabStop = false;
            this.pictLocalBkpHelp.Click += new System.EventHandler(this.pictLocalBkpHelp_Click);
            // 
            // rbBothBackup
            // 
            this.rbBothBackup.AutoSize = true;
            this.rbBothBackup.Location = new System.Drawing.Point(560, 5);
            this.rbBothBackup.Name = "rbBothBackup";
            this.rbBothBackup.Size = new System.Drawing.Size(50, 19);
            this.rbBothBackup.TabIndex = 4;
            this.rbBothBackup.Text = "Both";
            this.rbBothBackup.UseVisualStyleBackColor = true;
            this.rbBothBackup.Visible = false;
            // 
            // rbLocalBkp
            // 
            this.rbLocalBkp.AutoSize = true;
            this.rbLocalBkp.Location = new System.Drawing.Point(250, 5);
            this.rbLocalBkp.Name = "rbLocalBkp";
            this.rbLocalBkp.Size = new System.Drawing.Size(126, 19);
            this.rbLocalBkp.TabIndex = 3;
            this.rbLocalBkp.Text = "Local Backup Only";
            this.rbLocalBkp.UseVisualStyleBackColor = true;
            this.rbLocalBkp.CheckedChanged += new System.EventHandler(this.rbLocalBackup_CheckedChanged);
            // 
            // rbOnlineBkp
            // 
            this.rbOnlineBkp.AutoSize = true;
            this.rbOnlineBkp.Checked = true;
            this.rbOnlineBkp.Location = new System.Drawing.Point(11, 5);
            this.rbOnlineBkp.Name = "rbOnlineBkp";
            this.rbOnlineBkp.Size = new System.Drawing.Size(189, 19);
            this.rbOnlineBkp.TabIndex = 2;
            this.rbOnlineBkp.TabStop = true;
            this.rbOnlineBkp.Text = "Local Backup + Cloud Backup";
            this.rbOnlineBkp.UseVisualStyleBackColor = true;
            this.rbOnlineBkp.CheckedChanged += new System.EventHandler(this.rbOnlineBackup_CheckedChanged);
            // 
            // btnBkpBrowsePath
            // 
            this.btnBkpBrowsePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBkpBrowsePath.AutoSize = true;
            this.btnBkpBrowsePath.BackColor = System.Drawing.Color.Transparent;
            this.btnBkpBrowsePath.BorderThicknes = 0;
            this.btnBkpBrowsePath.CornerRadius.All = 0;
            this.btnBkpBrowsePath.CornerRadius.BottomLeft = 0;
            this.btnBkpBrowsePath.CornerRadius.BottomRight = 0;
            this.btnBkpBrowsePath.CornerRadius.TopLeft = 0;
            this.btnBkpBrowsePath.CornerRadius.TopRight = 0;
            this.btnBkpBrowsePath.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnBkpBrowsePath.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(94)))), ((int)(((byte)(121)))));
            this.btnBkpBrowsePath.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(94)))), ((int)(((byte)(121)))));
            this.btnBkpBrowsePath.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnBkpBrowsePath.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnBkpBrowsePath.CustomStyle.EndPoint1 = 0;
            this.btnBkpBrowsePath.CustomStyle.EndPoint2 = 0;
            this.btnBkpBrowsePath.CustomStyle.HasMultiColor = false;
            this.btnBkpBrowsePath.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(53)))), ((int)(((byte)(96)))));
            this.btnBkpBrowsePath.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(163)))), ((int)(((byte)(199)))));
            this.btnBkpBrowsePath.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(147)))), ((int)(((byte)(177)))));
            this.btnBkpBrowsePath.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnBkpBrowsePath.FlatAppearance.BorderSize = 0;
            this.btnBkpBrowsePath.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBkpBrowsePath.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBkpBrowsePath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBkpBrowsePath.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBkpBrowsePath.ForeColor = System.Drawing.Color.White;
            this.btnBkpBrowsePath.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnBkpBrowsePath.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnBkpBrowsePath.ImageStyle.ShowImage = false;
            this.btnBkpBrowsePath.Location = new System.Drawing.Point(611, 406);
            this.btnBkpBrowsePath.Name = "btnBkpBrowsePath";
            this.btnBkpBrowsePath.Size = new System.Drawing.Size(32, 24);
            this.btnBkpBrowsePath.TabIndex = 12;
            this.btnBkpBrowsePath.Text = ". . .";
            this.btnBkpBrowsePath.UseVisualStyleBackColor = false;
            this.btnBkpBrowsePath.Click += new System.EventHandler(this.btnBrowsePath_Click);
            // 
            // txtTempPathBkp
            // 
            this.txtTempPathBkp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTempPathBkp.BackColor = System.Drawing.SystemColors.Window;
            this.txtTempPathBkp.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtTempPathBkp.Location = new System.Drawing.Point(206, 409);
            this.txtTempPathBkp.Name = "txtTempPathBkp";
            this.txtTempPathBkp.ReadOnly = true;
            this.txtTempPathBkp.Size = new System.Drawing.Size(401, 21);
            this.txtTempPathBkp.TabIndex = 11;
            // 
            // lblLocalBkpPathVM
            // 
            this.lblLocalBkpPathVM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLocalBkpPathVM.AutoSize = true;
            this.lblLocalBkpPathVM.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblLocalBkpPathVM.Location = new System.Drawing.Point(29, 412);
            this.lblLocalBkpPathVM.Name = "lblLocalBkpPathVM";
            this.lblLocalBkpPathVM.Size = new System.Drawing.Size(171, 15);
            this.lblLocalBkpPathVM.TabIndex = 10;
            this.lblLocalBkpPathVM.Text = "VMware local backup location ";
            // 
            // btnScheduleNow
            // 
            this.btnScheduleNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnScheduleNow.AutoSize = true;
            this.btnScheduleNow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnScheduleNow.BackColor = System.Drawing.Color.Transparent;
            this.btnScheduleNow.BorderThicknes = 0;
            this.btnScheduleNow.CornerRadius.All = 0;
            this.btnScheduleNow.CornerRadius.BottomLeft = 0;
            this.btnScheduleNow.CornerRadius.BottomRight = 0;
            this.btnScheduleNow.CornerRadius.TopLeft = 0;
            this.btnScheduleNow.CornerRadius.TopRight = 0;
            this.btnScheduleNow.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnScheduleNow.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnScheduleNow.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnScheduleNow.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnScheduleNow.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnScheduleNow.CustomStyle.EndPoint1 = 0;
            this.btnScheduleNow.CustomStyle.EndPoint2 = 0;
            this.btnScheduleNow.CustomStyle.HasMultiColor = false;
            this.btnScheduleNow.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnScheduleNow.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(134)))), ((int)(((byte)(198)))));
            this.btnScheduleNow.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnScheduleNow.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnScheduleNow.FlatAppearance.BorderSize = 0;
            this.btnScheduleNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnScheduleNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnScheduleNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnScheduleNow.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnScheduleNow.ForeColor = System.Drawing.Color.White;
            this.btnScheduleNow.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnScheduleNow.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnScheduleNow.ImageStyle.ShowImage = false;
            this.btnScheduleNow.Location = new System.Drawing.Point(534, 446);
            this.btnScheduleNow.MinimumSize = new System.Drawing.Size(110, 27);
            this.btnScheduleNow.Name = "btnScheduleNow";
            this.btnScheduleNow.Size = new System.Drawing.Size(110, 27);
            this.btnScheduleNow.TabIndex = 8;
            this.btnScheduleNow.Text = "Schedule &Now";
            this.btnScheduleNow.UseVisualStyleBackColor = false;
            this.btnScheduleNow.Click += new System.EventHandler(this.btnScheduleNow_Click);
            // 
            // lblVMwareBackup
            // 
            this.lblVMwareBackup.AutoSize = true;
            this.lblVMwareBackup.BackColor = System.Drawing.Color.Transparent;
            this.lblVMwareBackup.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblVMwareBackup.Location = new System.Drawing.Point(29, 2);
            this.lblVMwareBackup.Name = "lblVMwareBackup";
            this.lblVMwareBackup.Size = new System.Drawing.Size(380, 16);
            this.lblVMwareBackup.TabIndex = 6;
            this.lblVMwareBackup.Text = "Backup your VMware virtual machine data to your account";
            // 
            // pnlVMwareRestore
            // 
            this.pnlVMwareRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlVMwareRestore.BackColor = System.Drawing.Color.White;
            this.pnlVMwareRestore.Controls.Add(this.fpnlConnectingRst);
            this.pnlVMwareRestore.Controls.Add(this.linkLabelRestore);
            this.pnlVMwareRestore.Controls.Add(this.pictVerifyNetworkRestore);
            this.pnlVMwareRestore.Controls.Add(this.tvVMwareRestore);
            this.pnlVMwareRestore.Controls.Add(this.lblRestoreProgVMware);
            this.pnlVMwareRestore.Controls.Add(this.btnBrowseVMwareDir);
            this.pnlVMwareRestore.Controls.Add(this.txtBackupDir);
            this.pnlVMwareRestore.Controls.Add(this.lblSelVMwareDir);
            this.pnlVMwareRestore.Controls.Add(this.btnResore);
            this.pnlVMwareRestore.Controls.Add(this.lblVMwareRestore);
            this.pnlVMwareRestore.Location = new System.Drawing.Point(10, 12);
            this.pnlVMwareRestore.Name = "pnlVMwareRestore";
            this.pnlVMwareRestore.Size = new System.Drawing.Size(670, 486);
            this.pnlVMwareRestore.TabIndex = 17;
            this.pnlVMwareRestore.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlVMwareBackup_Paint);
            // 
            // fpnlConnectingRst
            // 
            this.fpnlConnectingRst.BackColor = System.Drawing.Color.Transparent;
            this.fpnlConnectingRst.Controls.Add(this.lblConnectingRst);
            this.fpnlConnectingRst.Controls.Add(this.pictConnectingRst);
            this.fpnlConnectingRst.Location = new System.Drawing.Point(174, 72);
            this.fpnlConnectingRst.Name = "fpnlConnectingRst";
            this.fpnlConnectingRst.Size = new System.Drawing.Size(146, 28);
            this.fpnlConnectingRst.TabIndex = 169;
            this.fpnlConnectingRst.Visible = false;
            // 
            // lblConnectingRst
            // 
            this.lblConnectingRst.AutoSize = true;
            this.lblConnectingRst.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblConnectingRst.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lblConnectingRst.Location = new System.Drawing.Point(5, 5);
            this.lblConnectingRst.Margin = new System.Windows.Forms.Padding(5);
            this.lblConnectingRst.Name = "lblConnectingRst";
            this.lblConnectingRst.Size = new System.Drawing.Size(77, 16);
            this.lblConnectingRst.TabIndex = 130;
            this.lblConnectingRst.Text = "Connecting ";
            // 
            // pictConnectingRst
            // 
            this.pictConnectingRst.Image = global::AdvanceBackup.Properties.Resources.ide_connecting2;
            this.pictConnectingRst.Location = new System.Drawing.Point(87, 12);
            this.pictConnectingRst.Margin = new System.Windows.Forms.Padding(0, 12, 5, 5);
            this.pictConnectingRst.Name = "pictConnectingRst";
            this.pictConnectingRst.Size = new System.Drawing.Size(23, 5);
            this.pictConnectingRst.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictConnectingRst.TabIndex = 131;
            this.pictConnectingRst.TabStop = false;
            // 
            // linkLabelRestore
            // 
            this.linkLabelRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelRestore.AutoSize = true;
            this.linkLabelRestore.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.linkLabelRestore.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(139)))), ((int)(((byte)(199)))));
            this.linkLabelRestore.Location = new System.Drawing.Point(337, 75);
            this.linkLabelRestore.Name = "linkLabelRestore";
            this.linkLabelRestore.Size = new System.Drawing.Size(260, 15);
            this.linkLabelRestore.TabIndex = 168;
            this.linkLabelRestore.TabStop = true;
            this.linkLabelRestore.Visible = false;
            this.linkLabelRestore.Text = "Verify access to network location for restore";
            this.linkLabelRestore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelRestore_LinkClicked);
            // 
            // pictVerifyNetworkRestore
            // 
            this.pictVerifyNetworkRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictVerifyNetworkRestore.BackColor = System.Drawing.Color.Transparent;
            this.pictVerifyNetworkRestore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictVerifyNetworkRestore.Image = ((System.Drawing.Image)(resources.GetObject("pictVerifyNetworkRestore.Image")));
            this.pictVerifyNetworkRestore.Location = new System.Drawing.Point(598, 78);
            this.pictVerifyNetworkRestore.Name = "pictVerifyNetworkRestore";
            this.pictVerifyNetworkRestore.Size = new System.Drawing.Size(13, 13);
            this.pictVerifyNetworkRestore.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictVerifyNetworkRestore.TabIndex = 167;
            this.pictVerifyNetworkRestore.TabStop = false;
            this.pictVerifyNetworkRestore.Visible = false;
            this.pictVerifyNetworkRestore.Click += new System.EventHandler(this.pictVerifyNetworkRestore_Click);
            // 
            // tvVMwareRestore
            // 
            this.tvVMwareRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvVMwareRestore.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tvVMwareRestore.CheckBoxes = true;
            this.tvVMwareRestore.ItemHeight = 20;
            this.tvVMwareRestore.Location = new System.Drawing.Point(31, 102);
            this.tvVMwareRestore.Name = "tvVMwareRestore";
            this.tvVMwareRestore.Size = new System.Drawing.Size(610, 328);
            this.tvVMwareRestore.TabIndex = 126;
            this.tvVMwareRestore.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvVMwareRestore_AfterCheck);
            this.tvVMwareRestore.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvVMwareRestore_AfterExpand);
            // 
            // lblRestoreProgVMware
            // 
            this.lblRestoreProgVMware.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRestoreProgVMware.AutoSize = true;
            this.lblRestoreProgVMware.BackColor = System.Drawing.Color.Transparent;
            this.lblRestoreProgVMware.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblRestoreProgVMware.ForeColor = System.Drawing.Color.Red;
            this.lblRestoreProgVMware.Location = new System.Drawing.Point(31, 453);
            this.lblRestoreProgVMware.MaximumSize = new System.Drawing.Size(475, 0);
            this.lblRestoreProgVMware.Name = "lblRestoreProgVMware";
            this.lblRestoreProgVMware.Size = new System.Drawing.Size(291, 16);
            this.lblRestoreProgVMware.TabIndex = 16;
            this.lblRestoreProgVMware.Text = "VMware data restore operation is in progress . . .";
            this.lblRestoreProgVMware.Visible = false;
            // 
            // btnBrowseVMwareDir
            // 
            this.btnBrowseVMwareDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseVMwareDir.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowseVMwareDir.BorderThicknes = 0;
            this.btnBrowseVMwareDir.CornerRadius.All = 0;
            this.btnBrowseVMwareDir.CornerRadius.BottomLeft = 0;
            this.btnBrowseVMwareDir.CornerRadius.BottomRight = 0;
            this.btnBrowseVMwareDir.CornerRadius.TopLeft = 0;
            this.btnBrowseVMwareDir.CornerRadius.TopRight = 0;
            this.btnBrowseVMwareDir.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnBrowseVMwareDir.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(94)))), ((int)(((byte)(121)))));
            this.btnBrowseVMwareDir.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(94)))), ((int)(((byte)(121)))));
            this.btnBrowseVMwareDir.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnBrowseVMwareDir.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnBrowseVMwareDir.CustomStyle.EndPoint1 = 0;
            this.btnBrowseVMwareDir.CustomStyle.EndPoint2 = 0;
            this.btnBrowseVMwareDir.CustomStyle.HasMultiColor = false;
            this.btnBrowseVMwareDir.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(53)))), ((int)(((byte)(96)))));
            this.btnBrowseVMwareDir.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(163)))), ((int)(((byte)(199)))));
            this.btnBrowseVMwareDir.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(147)))), ((int)(((byte)(177)))));
            this.btnBrowseVMwareDir.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnBrowseVMwareDir.FlatAppearance.BorderSize = 0;
            this.btnBrowseVMwareDir.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseVMwareDir.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBrowseVMwareDir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseVMwareDir.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnBrowseVMwareDir.ForeColor = System.Drawing.Color.White;
            this.btnBrowseVMwareDir.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnBrowseVMwareDir.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnBrowseVMwareDir.ImageStyle.ShowImage = false;
            this.btnBrowseVMwareDir.Location = new System.Drawing.Point(608, 45);
            this.btnBrowseVMwareDir.Name = "btnBrowseVMwareDir";
            this.btnBrowseVMwareDir.Size = new System.Drawing.Size(32, 24);
            this.btnBrowseVMwareDir.TabIndex = 12;
            this.btnBrowseVMwareDir.Text = ". . .";
            this.btnBrowseVMwareDir.UseVisualStyleBackColor = false;
            this.btnBrowseVMwareDir.Click += new System.EventHandler(this.btnBrowseVMWareDir_Click);
            // 
            // txtBackupDir
            // 
            this.txtBackupDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBackupDir.BackColor = System.Drawing.SystemColors.Window;
            this.txtBackupDir.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtBackupDir.Location = new System.Drawing.Point(177, 48);
            this.txtBackupDir.Name = "txtBackupDir";
            this.txtBackupDir.ReadOnly = true;
            this.txtBackupDir.Size = new System.Drawing.Size(430, 21);
            this.txtBackupDir.TabIndex = 11;
            // 
            // lblSelVMwareDir
            // 
            this.lblSelVMwareDir.AutoSize = true;
            this.lblSelVMwareDir.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSelVMwareDir.Location = new System.Drawing.Point(31, 51);
            this.lblSelVMwareDir.Name = "lblSelVMwareDir";
            this.lblSelVMwareDir.Size = new System.Drawing.Size(167, 15);
            this.lblSelVMwareDir.TabIndex = 10;
            this.lblSelVMwareDir.Text = "Select VMware backup folder ";
            // 
            // btnResore
            // 
            this.btnResore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResore.AutoSize = true;
            this.btnResore.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnResore.BackColor = System.Drawing.Color.Transparent;
            this.btnResore.BorderThicknes = 0;
            this.btnResore.CornerRadius.All = 0;
            this.btnResore.CornerRadius.BottomLeft = 0;
            this.btnResore.CornerRadius.BottomRight = 0;
            this.btnResore.CornerRadius.TopLeft = 0;
            this.btnResore.CornerRadius.TopRight = 0;
            this.btnResore.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnResore.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnResore.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnResore.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnResore.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnResore.CustomStyle.EndPoint1 = 0;
            this.btnResore.CustomStyle.EndPoint2 = 0;
            this.btnResore.CustomStyle.HasMultiColor = false;
            this.btnResore.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnResore.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(134)))), ((int)(((byte)(198)))));
            this.btnResore.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnResore.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnResore.FlatAppearance.BorderSize = 0;
            this.btnResore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnResore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnResore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnResore.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnResore.ForeColor = System.Drawing.Color.White;
            this.btnResore.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnResore.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnResore.ImageStyle.ShowImage = false;
            this.btnResore.Location = new System.Drawing.Point(530, 446);
            this.btnResore.MinimumSize = new System.Drawing.Size(110, 27);
            this.btnResore.Name = "btnResore";
            this.btnResore.Size = new System.Drawing.Size(110, 27);
            this.btnResore.TabIndex = 8;
            this.btnResore.Text = "&Restore Now";
            this.btnResore.UseVisualStyleBackColor = false;
            this.btnResore.Click += new System.EventHandler(this.btnResore_Click);
            // 
            // lblVMwareRestore
            // 
            this.lblVMwareRestore.AutoSize = true;
            this.lblVMwareRestore.BackColor = System.Drawing.Color.Transparent;
            this.lblVMwareRestore.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblVMwareRestore.Location = new System.Drawing.Point(29, 2);
            this.lblVMwareRestore.Name = "lblVMwareRestore";
            this.lblVMwareRestore.Size = new System.Drawing.Size(362, 16);
            this.lblVMwareRestore.TabIndex = 6;
            this.lblVMwareRestore.Text = "Restore VMware virtual machine data from your backup";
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
            // timer1
            // 
            this.timer1.Interval = 10000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // VMwareControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.pnlVMwareBackup);
            this.Controls.Add(this.pnlVMwareRestore);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "VMwareControl";
            this.Size = new System.Drawing.Size(690, 510);
            this.Resize += new System.EventHandler(this.VMwareControl_Resize);
            this.pnlVMwareBackup.ResumeLayout(false);
            this.pnlVMwareBackup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictVerifyNetworkBackup)).EndInit();
            this.fpnlConnecting.ResumeLayout(false);
            this.fpnlConnecting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictConnectingDots)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picToolTipImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictCBTHelp)).EndInit();
            this.pnlBackupOptions.ResumeLayout(false);
            this.pnlBackupOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictOnlineBkpHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLocalBkpHelp)).EndInit();
            this.pnlVMwareRestore.ResumeLayout(false);
            this.pnlVMwareRestore.PerformLayout();
            this.fpnlConnectingRst.ResumeLayout(false);
            this.fpnlConnectingRst.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictConnectingRst)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictVerifyNetworkRestore)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Declarations
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        private System.Windows.Forms.Panel pnlVMwareBackup;
        private UserControls.CustomButton btnBkpBrowsePath;
        private System.Windows.Forms.TextBox txtTempPathBkp;
        private System.Windows.Forms.Label lblLocalBkpPathVM;
        private UserControls.CustomButton btnScheduleNow;
        private System.Windows.Forms.Label lblVMwareBackup;
        private System.Windows.Forms.Panel pnlVMwareRestore;
        private System.Windows.Forms.Label lblRestoreProgVMware;
        private UserControls.CustomButton btnBrowseVMwareDir;
        private System.Windows.Forms.TextBox txtBackupDir;
        private System.Windows.Forms.Label lblSelVMwareDir;
        private UserControls.CustomButton btnResore;
        private System.Windows.Forms.Label lblVMwareRestore;
        private System.Windows.Forms.TreeView tvVMwareRestore;
        UserControls.BufferedPanel pnlBackupOptions;
        private System.Windows.Forms.PictureBox pictOnlineBkpHelp;
        private System.Windows.Forms.PictureBox pictLocalBkpHelp;
        private System.Windows.Forms.RadioButton rbBothBackup;
        private System.Windows.Forms.RadioButton rbLocalBkp;
        private System.Windows.Forms.RadioButton rbOnlineBkp;
        private System.Windows.Forms.ToolTip toolTip1;
        AdvanceBackup.VMware.TreeListViewCtrl treeListViewCtrl1;
        public static List<string> NewUNCList = new List<string>();
        VMwareControl.BackupType BackupTypeValue;
        ComboBox cmbLocalEncrypt;
        private System.Windows.Forms.Label lblCBTMessage;
        private System.Windows.Forms.PictureBox pictCBTHelp;
        private System.Windows.Forms.LinkLabel lblToolTipMessage;
        private System.Windows.Forms.PictureBox picToolTipImage;
        private System.Windows.Forms.Timer timer1;
        FlowLayoutPanel fpnlConnecting;
        Label lblConnecting;
        PictureBox pictConnectingDots;
        private System.Windows.Forms.PictureBox pictVerifyNetworkBackup;
        LinkLabel linkLabelEdit;
        LinkLabel linkLabelRestore;
        private System.Windows.Forms.PictureBox pictVerifyNetworkRestore;
        FlowLayoutPanel fpnlConnectingRst;
        Label lblConnectingRst;
        PictureBox pictConnectingRst;
        #endregion
    }
}
