namespace Backup.Forms
{
    partial class AdoptPCHome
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdoptPCHome));
            this.lblTitle = new System.Windows.Forms.Label();
            this.pict_Help = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnLinkComputer = new UserControls.CustomButton();
            this.btnCreateNewLocation = new UserControls.CustomButton();
            this.label2 = new System.Windows.Forms.Label();
            this.picProcessing = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Help)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picProcessing)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lblTitle.Location = new System.Drawing.Point(15, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(269, 19);
            this.lblTitle.TabIndex = 44;
            this.lblTitle.Text = "Setup your new device for backup";
            // 
            // pict_Help
            // 
            this.pict_Help.BackColor = System.Drawing.Color.Transparent;
            this.pict_Help.Image = global::Backup.Properties.Resources.ide_ico_helpsm_nor;
            this.pict_Help.Location = new System.Drawing.Point(660, 10);
            this.pict_Help.Margin = new System.Windows.Forms.Padding(2, 5, 3, 3);
            this.pict_Help.Name = "pict_Help";
            this.pict_Help.Size = new System.Drawing.Size(16, 16);
            this.pict_Help.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pict_Help.TabIndex = 129;
            this.pict_Help.TabStop = false;
            this.pict_Help.Click += new System.EventHandler(this.pict_Help_Click);
            this.pict_Help.MouseLeave += new System.EventHandler(this.pict_Help_MouseLeave);
            this.pict_Help.MouseHover += new System.EventHandler(this.pict_Help_MouseHover);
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
            // btnLinkComputer
            // 
            this.btnLinkComputer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnLinkComputer.BackColor = System.Drawing.Color.Transparent;
            this.btnLinkComputer.BorderThicknes = 0;
            this.btnLinkComputer.CornerRadius.All = 4;
            this.btnLinkComputer.CornerRadius.BottomLeft = 4;
            this.btnLinkComputer.CornerRadius.BottomRight = 4;
            this.btnLinkComputer.CornerRadius.TopLeft = 4;
            this.btnLinkComputer.CornerRadius.TopRight = 4;
            this.btnLinkComputer.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnLinkComputer.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnLinkComputer.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnLinkComputer.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnLinkComputer.CustomStyle.EndPoint1 = 0;
            this.btnLinkComputer.CustomStyle.EndPoint2 = 0;
            this.btnLinkComputer.CustomStyle.HasMultiColor = false;
            this.btnLinkComputer.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnLinkComputer.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnLinkComputer.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnLinkComputer.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnLinkComputer.FlatAppearance.BorderSize = 0;
            this.btnLinkComputer.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnLinkComputer.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnLinkComputer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLinkComputer.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnLinkComputer.ForeColor = System.Drawing.SystemColors.Window;
            this.btnLinkComputer.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnLinkComputer.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnLinkComputer.ImageStyle.ShowImage = false;
            this.btnLinkComputer.Location = new System.Drawing.Point(350, 246);
            this.btnLinkComputer.MinimumSize = new System.Drawing.Size(0, 28);
            this.btnLinkComputer.Name = "btnLinkComputer";
            this.btnLinkComputer.Size = new System.Drawing.Size(169, 28);
            this.btnLinkComputer.TabIndex = 4;
            this.btnLinkComputer.Text = "&Replace Existing";
            this.btnLinkComputer.UseVisualStyleBackColor = false;
            this.btnLinkComputer.Click += new System.EventHandler(this.btnLinkComputer_Click);
            // 
            // btnCreateNewLocation
            // 
            this.btnCreateNewLocation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCreateNewLocation.BackColor = System.Drawing.Color.Transparent;
            this.btnCreateNewLocation.BorderThicknes = 0;
            this.btnCreateNewLocation.CornerRadius.All = 4;
            this.btnCreateNewLocation.CornerRadius.BottomLeft = 4;
            this.btnCreateNewLocation.CornerRadius.BottomRight = 4;
            this.btnCreateNewLocation.CornerRadius.TopLeft = 4;
            this.btnCreateNewLocation.CornerRadius.TopRight = 4;
            this.btnCreateNewLocation.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnCreateNewLocation.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnCreateNewLocation.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnCreateNewLocation.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnCreateNewLocation.CustomStyle.EndPoint1 = 0;
            this.btnCreateNewLocation.CustomStyle.EndPoint2 = 0;
            this.btnCreateNewLocation.CustomStyle.HasMultiColor = false;
            this.btnCreateNewLocation.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnCreateNewLocation.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnCreateNewLocation.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnCreateNewLocation.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnCreateNewLocation.FlatAppearance.BorderSize = 0;
            this.btnCreateNewLocation.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCreateNewLocation.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCreateNewLocation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCreateNewLocation.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnCreateNewLocation.ForeColor = System.Drawing.SystemColors.Window;
            this.btnCreateNewLocation.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnCreateNewLocation.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnCreateNewLocation.ImageStyle.ShowImage = false;
            this.btnCreateNewLocation.Location = new System.Drawing.Point(161, 246);
            this.btnCreateNewLocation.MinimumSize = new System.Drawing.Size(0, 28);
            this.btnCreateNewLocation.Name = "btnCreateNewLocation";
            this.btnCreateNewLocation.Size = new System.Drawing.Size(164, 28);
            this.btnCreateNewLocation.TabIndex = 3;
            this.btnCreateNewLocation.Text = "&Add New Device";
            this.btnCreateNewLocation.UseVisualStyleBackColor = false;
            this.btnCreateNewLocation.Click += new System.EventHandler(this.btnCreateNewLocation_Click);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Arial", 17F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(94)))), ((int)(((byte)(103)))));
            this.label2.Location = new System.Drawing.Point(91, 161);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(512, 38);
            this.label2.TabIndex = 136;
            this.label2.Text = "Do you want to add this computer as a new device or replace it                             with an existing computer?";
            // 
            // picProcessing
            // 
            this.picProcessing.BackColor = System.Drawing.Color.Transparent;
            this.picProcessing.Image = global::Backup.Properties.Resources.process2;
            this.picProcessing.Location = new System.Drawing.Point(328, 331);
            this.picProcessing.Name = "picProcessing";
            this.picProcessing.Size = new System.Drawing.Size(18, 18);
            this.picProcessing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picProcessing.TabIndex = 137;
            this.picProcessing.TabStop = false;
            this.picProcessing.Visible = false;
            this.picProcessing.Click += new System.EventHandler(this.picProcessing_Click);
            // 
            // AdoptPCHome
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(690, 450);
            this.ControlBox = false;
            this.Controls.Add(this.picProcessing);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pict_Help);
            this.Controls.Add(this.btnLinkComputer);
            this.Controls.Add(this.btnCreateNewLocation);
            this.Controls.Add(this.lblTitle);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(690, 450);
            this.MinimumSize = new System.Drawing.Size(690, 450);
            this.Name = "AdoptPCHome";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BriveDor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdoptPC_FormClosing);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AdoptPC_MouseDown);
            this.Resize += new System.EventHandler(this.AdoptPC_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pict_Help)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picProcessing)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private UserControls.CustomButton btnCreateNewLocation;
        private UserControls.CustomButton btnLinkComputer;
        private System.Windows.Forms.PictureBox pict_Help;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox picProcessing;
    }
}
