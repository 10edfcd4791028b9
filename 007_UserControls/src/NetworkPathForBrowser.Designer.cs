using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UserControls
{
    partial class NetworkPathForBrowser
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkPathForBrowser));
            this.ippathcomboBox = new System.Windows.Forms.ComboBox();
            this.pic_Close = new System.Windows.Forms.PictureBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.IpPathLabel = new System.Windows.Forms.Label();
            this.btnValidate = new UserControls.CustomButton();
            this.lblTitle = new System.Windows.Forms.Label();
            this.fpnlConnecting = new System.Windows.Forms.FlowLayoutPanel();
            this.lblConnecting = new System.Windows.Forms.Label();
            this.pictConnectingDots = new System.Windows.Forms.PictureBox();
            this.txtUNCPath = new System.Windows.Forms.TextBox();
            this.btnReset = new UserControls.CustomButton();
            this.pictHelp = new System.Windows.Forms.PictureBox();
            this.tooltipUsername = new System.Windows.Forms.ToolTip(this.components);
            this.lblErrorMsg = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).BeginInit();
            this.fpnlConnecting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictConnectingDots)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // ippathcomboBox
            // 
            this.ippathcomboBox.FormattingEnabled = true;
            this.ippathcomboBox.Location = new System.Drawing.Point(12, 39);
            this.ippathcomboBox.Name = "ippathcomboBox";
            this.ippathcomboBox.Size = new System.Drawing.Size(226, 23);
            this.ippathcomboBox.TabIndex = 1;
            this.ippathcomboBox.Visible = false;
            this.ippathcomboBox.SelectedIndexChanged += new System.EventHandler(this.ippathcomboBox_SelectedIndexChanged);
            this.ippathcomboBox.TextChanged += new System.EventHandler(this.ippathcomboBox_TextChanged);
            // 
            // pic_Close
            // 
            this.pic_Close.BackColor = System.Drawing.Color.Transparent;
            this.pic_Close.Image = ((System.Drawing.Image)(resources.GetObject("pic_Close.Image")));
            this.pic_Close.Location = new System.Drawing.Point(330, 12);
            this.pic_Close.Name = "pic_Close";
            this.pic_Close.Size = new System.Drawing.Size(9, 10);
            this.pic_Close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_Close.TabIndex = 70;
            this.pic_Close.TabStop = false;
            this.pic_Close.Visible = false;
            this.pic_Close.Click += new System.EventHandler(this.pic_Close_Click);
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(94, 141);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(226, 21);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(94, 106);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.ForeColor = System.Drawing.Color.Gray;
            this.txtUserName.Text = "domain\\username";
            this.txtUserName.Size = new System.Drawing.Size(226, 21);
            this.txtUserName.TabIndex = 2;
            this.txtUserName.TextChanged += new System.EventHandler(this.txtUserName_TextChanged);
            this.txtUserName.Enter += new EventHandler(txtUserName_Enter);
            this.txtUserName.Leave += new EventHandler(txtUserName_Leave);
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.AutoSize = true;
            this.PasswordLabel.BackColor = System.Drawing.Color.Transparent;
            this.PasswordLabel.Location = new System.Drawing.Point(22, 144);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Size = new System.Drawing.Size(66, 15);
            this.PasswordLabel.TabIndex = 67;
            this.PasswordLabel.Text = "Password:";
            // 
            // userNameLabel
            // 
            this.userNameLabel.AutoSize = true;
            this.userNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.userNameLabel.Location = new System.Drawing.Point(18, 108);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new System.Drawing.Size(74, 15);
            this.userNameLabel.TabIndex = 66;
            this.userNameLabel.Text = "Username:";
            // 
            // IpPathLabel
            // 
            this.IpPathLabel.AutoSize = true;
            this.IpPathLabel.BackColor = System.Drawing.Color.Transparent;
            this.IpPathLabel.Location = new System.Drawing.Point(23, 73);
            this.IpPathLabel.Name = "IpPathLabel";
            this.IpPathLabel.Size = new System.Drawing.Size(65, 15);
            this.IpPathLabel.TabIndex = 65;
            this.IpPathLabel.Text = "UNC Path:";
            // 
            // btnValidate
            // 
            this.btnValidate.AutoSize = true;
            this.btnValidate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnValidate.BackColor = System.Drawing.Color.Transparent;
            this.btnValidate.BorderThicknes = 0;
            this.btnValidate.CornerRadius.All = 4;
            this.btnValidate.CornerRadius.BottomLeft = 4;
            this.btnValidate.CornerRadius.BottomRight = 4;
            this.btnValidate.CornerRadius.TopLeft = 4;
            this.btnValidate.CornerRadius.TopRight = 4;
            this.btnValidate.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnValidate.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnValidate.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(208)))), ((int)(((byte)(121)))));
            this.btnValidate.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnValidate.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnValidate.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnValidate.CustomStyle.EndPoint1 = 0;
            this.btnValidate.CustomStyle.EndPoint2 = 0;
            this.btnValidate.CustomStyle.HasMultiColor = false;
            this.btnValidate.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnValidate.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(134)))), ((int)(((byte)(198)))));
            this.btnValidate.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnValidate.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnValidate.FlatAppearance.BorderSize = 0;
            this.btnValidate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnValidate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnValidate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnValidate.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnValidate.ForeColor = System.Drawing.SystemColors.Window;
            this.btnValidate.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnValidate.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnValidate.ImageStyle.ShowImage = false;
            this.btnValidate.Location = new System.Drawing.Point(250, 189);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(70, 26);
            this.btnValidate.TabIndex = 5;
            this.btnValidate.Text = "Validate";
            this.btnValidate.UseVisualStyleBackColor = false;
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lblTitle.Location = new System.Drawing.Point(12, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(136, 21);
            this.lblTitle.TabIndex = 106;
            this.lblTitle.Text = "Network Details";
            // 
            // fpnlConnecting
            // 
            this.fpnlConnecting.BackColor = System.Drawing.Color.Transparent;
            this.fpnlConnecting.Controls.Add(this.lblConnecting);
            this.fpnlConnecting.Controls.Add(this.pictConnectingDots);
            this.fpnlConnecting.Location = new System.Drawing.Point(16, 189);
            this.fpnlConnecting.Name = "fpnlConnecting";
            this.fpnlConnecting.Size = new System.Drawing.Size(132, 28);
            this.fpnlConnecting.TabIndex = 132;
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
            this.pictConnectingDots.Image = global::UserControls.Properties.Resources.connecting;
            this.pictConnectingDots.Location = new System.Drawing.Point(87, 12);
            this.pictConnectingDots.Margin = new System.Windows.Forms.Padding(0, 12, 5, 5);
            this.pictConnectingDots.Name = "pictConnectingDots";
            this.pictConnectingDots.Size = new System.Drawing.Size(23, 5);
            this.pictConnectingDots.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictConnectingDots.TabIndex = 131;
            this.pictConnectingDots.TabStop = false;
            // 
            // txtUNCPath
            // 
            this.txtUNCPath.Location = new System.Drawing.Point(94, 71);
            this.txtUNCPath.Name = "txtUNCPath";
            this.txtUNCPath.Size = new System.Drawing.Size(226, 21);
            this.txtUNCPath.TabIndex = 0;
            this.txtUNCPath.TextChanged += new System.EventHandler(this.txtUNCPath_TextChanged);
            // 
            // btnReset
            // 
            this.btnReset.AutoSize = true;
            this.btnReset.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnReset.BackColor = System.Drawing.Color.Transparent;
            this.btnReset.BorderThicknes = 0;
            this.btnReset.CornerRadius.All = 4;
            this.btnReset.CornerRadius.BottomLeft = 4;
            this.btnReset.CornerRadius.BottomRight = 4;
            this.btnReset.CornerRadius.TopLeft = 4;
            this.btnReset.CornerRadius.TopRight = 4;
            this.btnReset.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnReset.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnReset.CustomStyle.ClickBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(208)))), ((int)(((byte)(121)))));
            this.btnReset.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnReset.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnReset.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnReset.CustomStyle.EndPoint1 = 0;
            this.btnReset.CustomStyle.EndPoint2 = 0;
            this.btnReset.CustomStyle.HasMultiColor = false;
            this.btnReset.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnReset.CustomStyle.MouseHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(134)))), ((int)(((byte)(198)))));
            this.btnReset.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnReset.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnReset.FlatAppearance.BorderSize = 0;
            this.btnReset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnReset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnReset.ForeColor = System.Drawing.SystemColors.Window;
            this.btnReset.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnReset.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnReset.ImageStyle.ShowImage = false;
            this.btnReset.Location = new System.Drawing.Point(185, 190);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(53, 26);
            this.btnReset.TabIndex = 4;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // pictHelp
            // 
            this.pictHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictHelp.Image = ((System.Drawing.Image)(resources.GetObject("pictHelp.Image")));
            this.pictHelp.Location = new System.Drawing.Point(326, 74 + 36);
            this.pictHelp.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.pictHelp.Name = "pictHelp";
            this.pictHelp.Size = new System.Drawing.Size(13, 13);
            this.pictHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictHelp.TabIndex = 134;
            this.pictHelp.TabStop = false;
            this.pictHelp.Click += new System.EventHandler(this.pictHelp_Click);
            this.pictHelp.MouseHover += new System.EventHandler(this.pictHelp_MouseHover);
            // 
            // tooltipUsername
            // 
            this.tooltipUsername.AutomaticDelay = 3000;
            this.tooltipUsername.AutoPopDelay = 30000;
            this.tooltipUsername.InitialDelay = 200;
            this.tooltipUsername.IsBalloon = true;
            this.tooltipUsername.ReshowDelay = 200;
            this.tooltipUsername.ShowAlways = true;
            // 
            // lblErrorMsg
            // 
            this.lblErrorMsg.AutoSize = true;
            this.lblErrorMsg.BackColor = System.Drawing.Color.Transparent;
            this.lblErrorMsg.ForeColor = System.Drawing.Color.Red;
            this.lblErrorMsg.Location = new System.Drawing.Point(14, 222);
            this.lblErrorMsg.Margin = new System.Windows.Forms.Padding(2);
            this.lblErrorMsg.MaximumSize = new System.Drawing.Size(285, 0);
            this.lblErrorMsg.Name = "lblErrorMsg";
            this.lblErrorMsg.Size = new System.Drawing.Size(90, 15);
            this.lblErrorMsg.TabIndex = 0;
            this.lblErrorMsg.Text = "Error message";
            this.lblErrorMsg.Visible = false;
            // 
            // NetworkPathForBrowser
            // 
            this.AcceptButton = this.btnValidate;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(357, 241);
            this.Controls.Add(this.lblErrorMsg);
            this.Controls.Add(this.pictHelp);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.txtUNCPath);
            this.Controls.Add(this.fpnlConnecting);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.ippathcomboBox);
            this.Controls.Add(this.btnValidate);
            this.Controls.Add(this.pic_Close);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.PasswordLabel);
            this.Controls.Add(this.userNameLabel);
            this.Controls.Add(this.IpPathLabel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetworkPathForBrowser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ElmeRa";
            this.Load += new System.EventHandler(this.NetworkPath_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NetworkPathForBrowser_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).EndInit();
            this.fpnlConnecting.ResumeLayout(false);
            this.fpnlConnecting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictConnectingDots)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictHelp)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private Label IpPathLabel;
        private Label userNameLabel;
        private Label PasswordLabel;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private ComboBox ippathcomboBox;
        private PictureBox pic_Close;
        private CustomButton btnValidate;
        private Label lblTitle;
        private FlowLayoutPanel fpnlConnecting;
        private Label lblConnecting;
        private PictureBox pictConnectingDots;
        private TextBox txtUNCPath;
        private CustomButton btnReset;
        private PictureBox pictHelp;
        private ToolTip tooltipUsername;
        private Label lblErrorMsg;
    }
}
