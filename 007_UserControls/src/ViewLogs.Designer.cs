namespace UserControls
{
    partial class ViewLogs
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewLogs));
            this.pictResize = new System.Windows.Forms.PictureBox();
            this.btnClose_LV = new UserControls.CustomButton();
            this.lblMessageTitle_LV = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.logViewer = new UserControls.LogViewer();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.FilterLogFiles_LV = new System.Windows.Forms.ComboBox();
            this.lbl_LogFilter_LV = new System.Windows.Forms.Label();
            this.pictClose = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictResize)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictClose)).BeginInit();
            this.SuspendLayout();
            // 
            // pictResize
            // 
            this.pictResize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictResize.BackColor = System.Drawing.Color.Transparent;
            this.pictResize.Image = global::UserControls.Properties.Resources.ide_main_dragresize;
            this.pictResize.Location = new System.Drawing.Point(609, 445);
            this.pictResize.Name = "pictResize";
            this.pictResize.Size = new System.Drawing.Size(14, 13);
            this.pictResize.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictResize.TabIndex = 47;
            this.pictResize.TabStop = false;
            // 
            // btnClose_LV
            // 
            this.btnClose_LV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose_LV.AutoSize = true;
            this.btnClose_LV.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnClose_LV.BackColor = System.Drawing.Color.Transparent;
            this.btnClose_LV.BorderThicknes = 0;
            this.btnClose_LV.CornerRadius.All = 4;
            this.btnClose_LV.CornerRadius.BottomLeft = 4;
            this.btnClose_LV.CornerRadius.BottomRight = 4;
            this.btnClose_LV.CornerRadius.TopLeft = 4;
            this.btnClose_LV.CornerRadius.TopRight = 4;
            this.btnClose_LV.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose_LV.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnClose_LV.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnClose_LV.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnClose_LV.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnClose_LV.CustomStyle.EndPoint1 = 0;
            this.btnClose_LV.CustomStyle.EndPoint2 = 0;
            this.btnClose_LV.CustomStyle.HasMultiColor = false;
            this.btnClose_LV.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnClose_LV.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnClose_LV.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnClose_LV.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(228)))), ((int)(((byte)(239)))));
            this.btnClose_LV.FlatAppearance.BorderSize = 0;
            this.btnClose_LV.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClose_LV.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnClose_LV.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose_LV.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnClose_LV.ForeColor = System.Drawing.SystemColors.Window;
            this.btnClose_LV.Image = global::UserControls.Properties.Resources.ide_btn_small_nor;
            this.btnClose_LV.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnClose_LV.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnClose_LV.ImageStyle.ShowImage = false;
            this.btnClose_LV.Location = new System.Drawing.Point(514, 416);
            this.btnClose_LV.Name = "btnClose_LV";
            this.btnClose_LV.Size = new System.Drawing.Size(93, 33);
            this.btnClose_LV.TabIndex = 2;
            this.btnClose_LV.Text = "Close";
            this.btnClose_LV.UseVisualStyleBackColor = false;
            this.btnClose_LV.Click += new System.EventHandler(this.pic_Close_Click);
            this.btnClose_LV.MouseHover += new System.EventHandler(this.btnClose_MouseHover);
            // 
            // lblMessageTitle_LV
            // 
            this.lblMessageTitle_LV.AutoSize = true;
            this.lblMessageTitle_LV.BackColor = System.Drawing.Color.Transparent;
            this.lblMessageTitle_LV.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMessageTitle_LV.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lblMessageTitle_LV.Location = new System.Drawing.Point(10, 9);
            this.lblMessageTitle_LV.Name = "lblMessageTitle_LV";
            this.lblMessageTitle_LV.Size = new System.Drawing.Size(93, 19);
            this.lblMessageTitle_LV.TabIndex = 66;
            this.lblMessageTitle_LV.Text = "Activity log";
            // 
            // toolTip1
            // 
            this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup);
            // 
            // logViewer
            // 
            this.logViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logViewer.AppPath = null;
            this.logViewer.ExePath = null;
            this.logViewer.Location = new System.Drawing.Point(10, 61);
            this.logViewer.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.logViewer.Name = "logViewer";
            this.logViewer.Size = new System.Drawing.Size(603, 344);
            this.logViewer.TabIndex = 70;
            this.logViewer.UserName = null;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.FilterLogFiles_LV);
            this.flowLayoutPanel1.Controls.Add(this.lbl_LogFilter_LV);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(216, 15);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(383, 29);
            this.flowLayoutPanel1.TabIndex = 72;
            // 
            // FilterLogFiles_LV
            // 
            this.FilterLogFiles_LV.AllowDrop = true;
            this.FilterLogFiles_LV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.FilterLogFiles_LV.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FilterLogFiles_LV.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FilterLogFiles_LV.FormattingEnabled = true;
            this.FilterLogFiles_LV.Items.AddRange(new object[] {
            "the past 1 week",
            "the past 2 weeks",
            "the past 1 month",
            "the beginning of time"});
            this.FilterLogFiles_LV.Location = new System.Drawing.Point(178, 3);
            this.FilterLogFiles_LV.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.FilterLogFiles_LV.Name = "FilterLogFiles_LV";
            this.FilterLogFiles_LV.Size = new System.Drawing.Size(203, 23);
            this.FilterLogFiles_LV.TabIndex = 68;
            this.FilterLogFiles_LV.SelectedIndexChanged += new System.EventHandler(this.FilterLogFiles_SelectedIndexChanged);
            this.FilterLogFiles_LV.MouseHover += new System.EventHandler(this.FilterLogFiles_MouseHover);
            // 
            // lbl_LogFilter_LV
            // 
            this.lbl_LogFilter_LV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_LogFilter_LV.AutoSize = true;
            this.lbl_LogFilter_LV.BackColor = System.Drawing.Color.Transparent;
            this.lbl_LogFilter_LV.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_LogFilter_LV.ForeColor = System.Drawing.Color.Black;
            this.lbl_LogFilter_LV.Location = new System.Drawing.Point(81, 7);
            this.lbl_LogFilter_LV.Margin = new System.Windows.Forms.Padding(2, 7, 2, 0);
            this.lbl_LogFilter_LV.Name = "lbl_LogFilter_LV";
            this.lbl_LogFilter_LV.Size = new System.Drawing.Size(93, 16);
            this.lbl_LogFilter_LV.TabIndex = 69;
            this.lbl_LogFilter_LV.Text = "View logs from";
            // 
            // pictClose
            // 
            this.pictClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictClose.BackColor = System.Drawing.Color.Transparent;
            this.pictClose.Image = ((System.Drawing.Image)(resources.GetObject("pictClose.Image")));
            this.pictClose.Location = new System.Drawing.Point(611, 5);
            this.pictClose.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pictClose.Name = "pictClose";
            this.pictClose.Size = new System.Drawing.Size(9, 10);
            this.pictClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictClose.TabIndex = 99;
            this.pictClose.TabStop = false;
            this.pictClose.Click += new System.EventHandler(this.pic_Close_Click);
            // 
            // ViewLogs
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(243)))), ((int)(((byte)(249)))));
            this.ClientSize = new System.Drawing.Size(625, 460);
            this.ControlBox = false;
            this.Controls.Add(this.pictClose);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.logViewer);
            this.Controls.Add(this.lblMessageTitle_LV);
            this.Controls.Add(this.btnClose_LV);
            this.Controls.Add(this.pictResize);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(625, 440);
            this.Name = "ViewLogs";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ViewLogs";
            this.Load += new System.EventHandler(this.ViewLogs_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ViewLogs_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ViewLogs_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictResize)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictResize;
        private CustomButton btnClose_LV;
        private System.Windows.Forms.Label lblMessageTitle_LV;
        public System.Windows.Forms.ToolTip toolTip1;
        private LogViewer logViewer;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ComboBox FilterLogFiles_LV;
        private System.Windows.Forms.Label lbl_LogFilter_LV;
        private System.Windows.Forms.PictureBox pictClose;
    }
}
