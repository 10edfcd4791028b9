namespace Backup.Forms
{
    partial class AdoptPC
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private UserControls.CustomButton btnOk;
        private UserControls.CustomButton btnCreateNew;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private UserControls.ListViewControl lvwPCList;
        private System.Windows.Forms.PictureBox pic_Close;
        private System.Windows.Forms.PictureBox picProcessing;
        private System.Windows.Forms.PictureBox pict_Help;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdoptPC));
            this.lblTitle = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnOk = new UserControls.CustomButton();
            this.pict_Help = new System.Windows.Forms.PictureBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.pic_Close = new System.Windows.Forms.PictureBox();
            this.picProcessing = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCreateNew = new UserControls.CustomButton();
            this.lvwPCList = new UserControls.ListViewControl();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Help)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picProcessing)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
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
            this.lblTitle.TabIndex = 44;
            this.lblTitle.Text = "Setup your new device for backup";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.btnOk);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(527, 393);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(149, 34);
            this.flowLayoutPanel1.TabIndex = 52;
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
            this.btnOk.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(22, 144, 196);
            this.btnOk.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnOk.ForeColor = System.Drawing.SystemColors.Window;
            this.btnOk.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnOk.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnOk.ImageStyle.ShowImage = false;
            this.btnOk.Location = new System.Drawing.Point(3, 3);
            this.btnOk.MinimumSize = new System.Drawing.Size(0, 28);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(143, 28);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "&Continue";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // pict_Help
            // 
            this.pict_Help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pict_Help.BackColor = System.Drawing.Color.Transparent;
            this.pict_Help.Image = Backup.Properties.Resources.ide_ico_helpsm_nor;
            this.pict_Help.Location = new System.Drawing.Point(641, 9);
            this.pict_Help.Margin = new System.Windows.Forms.Padding(2, 10, 3, 3);
            this.pict_Help.Name = "pict_Help";
            this.pict_Help.Size = new System.Drawing.Size(16, 16);
            this.pict_Help.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pict_Help.TabIndex = 130;
            this.pict_Help.TabStop = false;
            this.pict_Help.Click += new System.EventHandler(this.pict_Help_Click);
            this.pict_Help.MouseLeave += new System.EventHandler(this.pict_Help_MouseLeave);
            this.pict_Help.MouseHover += new System.EventHandler(this.pict_Help_MouseHover);
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Font = new System.Drawing.Font("Arial", 12.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDescription.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblDescription.Location = new System.Drawing.Point(67, 124);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(0, 16);
            this.lblDescription.TabIndex = 123;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
            this.linkLabel1.Location = new System.Drawing.Point(6, 384);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(267, 15);
            this.linkLabel1.TabIndex = 124;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "What happens when I adopt another computer?";
            this.linkLabel1.Visible = false;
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
            this.pic_Close.TabIndex = 127;
            this.pic_Close.TabStop = false;
            this.pic_Close.Click += new System.EventHandler(this.pic_Close_Click);
            // 
            // picProcessing
            // 
            this.picProcessing.BackColor = System.Drawing.Color.Transparent;
            this.picProcessing.Image = Backup.Properties.Resources.process2;
            this.picProcessing.Location = new System.Drawing.Point(331, 399);
            this.picProcessing.Name = "picProcessing";
            this.picProcessing.Size = new System.Drawing.Size(18, 18);
            this.picProcessing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picProcessing.TabIndex = 134;
            this.picProcessing.TabStop = false;
            this.picProcessing.Visible = false;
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
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial", 17F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.label1.Location = new System.Drawing.Point(70, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(550, 40);
            this.label1.TabIndex = 135;
            this.label1.Text = "Select one of the computer from the list to replace";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel2.Controls.Add(this.btnCreateNew);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(15, 393);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(149, 34);
            this.flowLayoutPanel2.TabIndex = 136;
            // 
            // btnCreateNew
            // 
            this.btnCreateNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreateNew.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCreateNew.BackColor = System.Drawing.Color.Transparent;
            this.btnCreateNew.BorderThicknes = 1;
            this.btnCreateNew.CornerRadius.All = 4;
            this.btnCreateNew.CornerRadius.BottomLeft = 4;
            this.btnCreateNew.CornerRadius.BottomRight = 4;
            this.btnCreateNew.CornerRadius.TopLeft = 4;
            this.btnCreateNew.CornerRadius.TopRight = 4;
            this.btnCreateNew.CustomStyle.BorderColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnCreateNew.CustomStyle.ClickColor = System.Drawing.Color.White;
            this.btnCreateNew.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnCreateNew.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnCreateNew.CustomStyle.EndPoint1 = 0;
            this.btnCreateNew.CustomStyle.EndPoint2 = 0;
            this.btnCreateNew.CustomStyle.HasMultiColor = false;
            this.btnCreateNew.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.btnCreateNew.CustomStyle.NormalColor = System.Drawing.Color.White;
            this.btnCreateNew.CustomStyle.SelectionColor = System.Drawing.Color.White;
            this.btnCreateNew.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnCreateNew.FlatAppearance.BorderSize = 0;
            this.btnCreateNew.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCreateNew.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCreateNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCreateNew.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnCreateNew.ForeColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnCreateNew.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnCreateNew.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnCreateNew.ImageStyle.ShowImage = false;
            this.btnCreateNew.Location = new System.Drawing.Point(3, 3);
            this.btnCreateNew.MinimumSize = new System.Drawing.Size(0, 28);
            this.btnCreateNew.Name = "btnCreateNew";
            this.btnCreateNew.Size = new System.Drawing.Size(143, 28);
            this.btnCreateNew.TabIndex = 4;
            this.btnCreateNew.Text = "&Add New Device";
            this.btnCreateNew.UseVisualStyleBackColor = false;
            this.btnCreateNew.Click += new System.EventHandler(this.btnCreateNew_Click);
            // 
            // lvwPCList
            // 
            this.lvwPCList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwPCList.BackColor = System.Drawing.Color.Transparent;
            this.lvwPCList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvwPCList.ChkSelectAll = false;
            this.lvwPCList.EnableDynamicColumns = true;
            this.lvwPCList.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lvwPCList.IsSorting = false;
            this.lvwPCList.Location = new System.Drawing.Point(70, 124);
            this.lvwPCList.Name = "lvwPCList";
            this.lvwPCList.Size = new System.Drawing.Size(550, 246);
            this.lvwPCList.TabIndex = 125;
            // 
            // AdoptPC
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(690, 450);
            this.ControlBox = false;
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pict_Help);
            this.Controls.Add(this.picProcessing);
            this.Controls.Add(this.pic_Close);
            this.Controls.Add(this.lvwPCList);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.lblTitle);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(690, 450);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(690, 450);
            this.Name = "AdoptPC";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BriveDor";
            this.Load += new System.EventHandler(this.AdoptPC_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AdoptPC_MouseDown);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pict_Help)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picProcessing)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
