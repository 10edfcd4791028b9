namespace Backup.Forms
{
    partial class DiskImageForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Backup.Controls.DiskImageControl diskImageControl1;
        private System.Windows.Forms.Label lblDiskImageHeader;
        private System.Windows.Forms.PictureBox pictHelp;
        private System.Windows.Forms.PictureBox pict_close;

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
            this.diskImageControl1 = new Backup.Controls.DiskImageControl();
            this.lblDiskImageHeader = new System.Windows.Forms.Label();
            this.pictHelp = new System.Windows.Forms.PictureBox();
            this.pict_close = new System.Windows.Forms.PictureBox();

            ((System.ComponentModel.ISupportInitialize)(this.pictHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_close)).BeginInit();
            this.SuspendLayout();
            // 
            // diskImageControl1
            // 
            this.diskImageControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.diskImageControl1.BackColor = System.Drawing.Color.Transparent;
            this.diskImageControl1.BckupStopped = false;
            this.diskImageControl1.bDiskImageRunning = Backup.Controls.DiskImageOpType.Backup;
            this.diskImageControl1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.diskImageControl1.Launched = false;
            this.diskImageControl1.Location = new System.Drawing.Point(0, 56);
            this.diskImageControl1.Name = "diskImageControl1";
            this.diskImageControl1.ShowResult = true;
            this.diskImageControl1.Size = new System.Drawing.Size(771, 508);
            this.diskImageControl1.TabIndex = 0;

            // 
            // lblDiskImageHeader
            // 
            this.lblDiskImageHeader.AutoSize = true;
            this.lblDiskImageHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblDiskImageHeader.Font = new System.Drawing.Font("Arial", 21F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblDiskImageHeader.ForeColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.lblDiskImageHeader.Location = new System.Drawing.Point(21, 12);
            this.lblDiskImageHeader.Name = "lblDiskImageHeader";
            this.lblDiskImageHeader.Size = new System.Drawing.Size(189, 24);
            this.lblDiskImageHeader.TabIndex = 25;
            this.lblDiskImageHeader.Text = "Disk Image Backup";
            // 
            // pictHelp
            // 
            this.pictHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictHelp.Image = global::Backup.Properties.Resources.ide_ico_helpsm_nor;
            this.pictHelp.Location = new System.Drawing.Point(730, 6);
            this.pictHelp.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pictHelp.Name = "pictHelp";
            this.pictHelp.Size = new System.Drawing.Size(16, 16);
            this.pictHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictHelp.TabIndex = 69;
            this.pictHelp.TabStop = false;
            this.pictHelp.Click += new System.EventHandler(this.pictHelp_Click);
            // 
            // pict_close
            // 
            this.pict_close.BackColor = System.Drawing.Color.Transparent;
            this.pict_close.Image = global::Backup.Properties.Resources.ide_ico_miniclose;
            this.pict_close.Location = new System.Drawing.Point(750, 6);
            this.pict_close.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pict_close.Name = "pict_close";
            this.pict_close.Size = new System.Drawing.Size(16, 16);
            this.pict_close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pict_close.TabIndex = 70;
            this.pict_close.TabStop = false;
            this.pict_close.Click += new System.EventHandler(this.pic_Close_Click);
            // 
            // DiskImageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(771, 571);
            this.Controls.Add(this.pict_close);
            this.Controls.Add(this.pictHelp);
            this.Controls.Add(this.lblDiskImageHeader);
            this.Controls.Add(this.diskImageControl1);
            this.Name = "DiskImageForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "DiskImageForm";
            this.Load += new System.EventHandler(this.DiskImageForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DiskImageForm_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DiskImageForm_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_close)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
