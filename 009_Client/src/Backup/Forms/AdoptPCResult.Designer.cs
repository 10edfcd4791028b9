namespace Backup.Forms
{
    partial class AdoptPCResult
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdoptPCResult));
            this.pict_rght = new System.Windows.Forms.PictureBox();
            this.lblAdoptSuccess = new System.Windows.Forms.Label();
            this.pict_Help = new System.Windows.Forms.PictureBox();
            this.pic_Close = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblCreatSuccess = new System.Windows.Forms.Label();
            this.lblNote2 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnOk = new UserControls.CustomButton();
            ((System.ComponentModel.ISupportInitialize)(this.pict_rght)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Help)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).BeginInit();
            this.SuspendLayout();
            // 
            // pict_rght
            // 
            this.pict_rght.BackColor = System.Drawing.Color.Transparent;
            this.pict_rght.Image = global::Backup.Properties.Resources.ide_rightTick;
            this.pict_rght.Location = new System.Drawing.Point(294, 111);
            this.pict_rght.Name = "pict_rght";
            this.pict_rght.Size = new System.Drawing.Size(83, 85);
            this.pict_rght.TabIndex = 0;
            this.pict_rght.TabStop = false;
            // 
            // lblAdoptSuccess
            // 
            this.lblAdoptSuccess.BackColor = System.Drawing.Color.Transparent;
            this.lblAdoptSuccess.Font = new System.Drawing.Font("Arial", 17F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblAdoptSuccess.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblAdoptSuccess.Location = new System.Drawing.Point(58, 232);
            this.lblAdoptSuccess.Name = "lblAdoptSuccess";
            this.lblAdoptSuccess.Size = new System.Drawing.Size(569, 31);
            this.lblAdoptSuccess.TabIndex = 1;
            this.lblAdoptSuccess.Text = "Successfully adopted the computer";
            this.lblAdoptSuccess.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pict_Help
            // 
            this.pict_Help.BackColor = System.Drawing.Color.Transparent;
            this.pict_Help.Image = global::Backup.Properties.Resources.ide_ico_helpsm_nor;
            this.pict_Help.Location = new System.Drawing.Point(641, 9);
            this.pict_Help.Margin = new System.Windows.Forms.Padding(2, 10, 3, 3);
            this.pict_Help.Name = "pict_Help";
            this.pict_Help.Size = new System.Drawing.Size(16, 16);
            this.pict_Help.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pict_Help.TabIndex = 144;
            this.pict_Help.TabStop = false;
            this.pict_Help.Click += new System.EventHandler(this.pict_Help_Click);
            this.pict_Help.MouseLeave += new System.EventHandler(this.pict_Help_MouseLeave);
            this.pict_Help.MouseHover += new System.EventHandler(this.pict_Help_MouseHover);
            // 
            // pic_Close
            // 
            this.pic_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pic_Close.BackColor = System.Drawing.Color.Transparent;
            this.pic_Close.Image = ((System.Drawing.Image)(resources.GetObject("pic_Close.Image")));
            this.pic_Close.Location = new System.Drawing.Point(667, 13);
            this.pic_Close.Name = "pic_Close";
            this.pic_Close.Size = new System.Drawing.Size(9, 10);
            this.pic_Close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_Close.TabIndex = 143;
            this.pic_Close.TabStop = false;
            this.pic_Close.Click += new System.EventHandler(this.pic_Close_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(0, 112, 187);
            this.lblTitle.Location = new System.Drawing.Point(15, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(269, 19);
            this.lblTitle.TabIndex = 145;
            this.lblTitle.Text = "Setup your new device for backup";
            // 
            // lblCreatSuccess
            // 
            this.lblCreatSuccess.BackColor = System.Drawing.Color.Transparent;
            this.lblCreatSuccess.Font = new System.Drawing.Font("Arial", 17F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblCreatSuccess.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblCreatSuccess.Location = new System.Drawing.Point(62, 252);
            this.lblCreatSuccess.Name = "lblCreatSuccess";
            this.lblCreatSuccess.Size = new System.Drawing.Size(568, 57);
            this.lblCreatSuccess.TabIndex = 146;
            this.lblCreatSuccess.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblNote2
            // 
            this.lblNote2.BackColor = System.Drawing.Color.Transparent;
            this.lblNote2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblNote2.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblNote2.Location = new System.Drawing.Point(120, 278);
            this.lblNote2.Name = "lblNote2";
            this.lblNote2.Size = new System.Drawing.Size(429, 23);
            this.lblNote2.TabIndex = 141;
            this.lblNote2.Text = "note2";
            this.lblNote2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnOk.BackColor = System.Drawing.Color.Transparent;
            this.btnOk.BorderThicknes = 0;
            this.btnOk.CornerRadius.All = 4;
            this.btnOk.CornerRadius.BottomLeft = 4;
            this.btnOk.CornerRadius.BottomRight = 4;
            this.btnOk.CornerRadius.TopLeft = 4;
            this.btnOk.CornerRadius.TopRight = 4;
            this.btnOk.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnOk.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnOk.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnOk.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnOk.CustomStyle.EndPoint1 = 0;
            this.btnOk.CustomStyle.EndPoint2 = 0;
            this.btnOk.CustomStyle.HasMultiColor = false;
            this.btnOk.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.btnOk.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnOk.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnOk.ForeColor = System.Drawing.SystemColors.Window;
            this.btnOk.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnOk.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnOk.ImageStyle.ShowImage = false;
            this.btnOk.Location = new System.Drawing.Point(515, 393);
            this.btnOk.MinimumSize = new System.Drawing.Size(0, 28);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(150, 28);
            this.btnOk.TabIndex = 142;
            this.btnOk.Text = "&Finish";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // AdoptPCResult
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(690, 450);
            this.Controls.Add(this.lblCreatSuccess);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pict_Help);
            this.Controls.Add(this.pic_Close);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblNote2);
            this.Controls.Add(this.lblAdoptSuccess);
            this.Controls.Add(this.pict_rght);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(690, 450);
            this.MinimumSize = new System.Drawing.Size(690, 450);
            this.Name = "AdoptPCResult";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BriveDor";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AdoptPCResult_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.pict_rght)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Help)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox pict_rght;
        private System.Windows.Forms.Label lblAdoptSuccess;
        private UserControls.CustomButton btnOk;
        private System.Windows.Forms.PictureBox pict_Help;
        private System.Windows.Forms.PictureBox pic_Close;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblCreatSuccess;
        private System.Windows.Forms.Label lblNote2;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
