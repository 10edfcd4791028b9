namespace AdvanceBackup.Office365
{
    partial class Office365Login
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes resources used by the form.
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
            this.pictLoginClose = new System.Windows.Forms.PictureBox();
            this.lblTitleOffice365 = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.pnlConnecting = new System.Windows.Forms.FlowLayoutPanel();
            this.lblConnecting_Lgn = new System.Windows.Forms.Label();
            this.pictConnecting = new System.Windows.Forms.PictureBox();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictLoginClose)).BeginInit();
            this.pnlConnecting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictConnecting)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictLoginClose
            // 
            this.pictLoginClose.Image = global::AdvanceBackup.Properties.Resources.ide_pic_Close;
            this.pictLoginClose.Location = new System.Drawing.Point(539, 9);
            this.pictLoginClose.Name = "pictLoginClose";
            this.pictLoginClose.Size = new System.Drawing.Size(9, 11);
            this.pictLoginClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictLoginClose.TabIndex = 112;
            this.pictLoginClose.TabStop = false;
            this.pictLoginClose.Click += new System.EventHandler(this.pictLoginClose_Click);
            // 
            // lblTitleOffice365
            // 
            this.lblTitleOffice365.AutoSize = true;
            this.lblTitleOffice365.BackColor = System.Drawing.Color.Transparent;
            this.lblTitleOffice365.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitleOffice365.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lblTitleOffice365.Location = new System.Drawing.Point(17, 15);
            this.lblTitleOffice365.Name = "lblTitleOffice365";
            this.lblTitleOffice365.Size = new System.Drawing.Size(159, 19);
            this.lblTitleOffice365.TabIndex = 110;
            this.lblTitleOffice365.Text = "Microsoft 365 Login";
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
              this.lblMessage.Location = new System.Drawing.Point(18, 66);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(175, 16);
            this.lblMessage.TabIndex = 114;
            this.lblMessage.Text = "Select global administrator";
            // 
            // pnlConnecting
            // 
            this.pnlConnecting.BackColor = System.Drawing.Color.Transparent;
            this.pnlConnecting.Controls.Add(this.lblConnecting_Lgn);
            this.pnlConnecting.Controls.Add(this.pictConnecting);
            this.pnlConnecting.Location = new System.Drawing.Point(356, 490);
            this.pnlConnecting.Name = "pnlConnecting";
            this.pnlConnecting.Size = new System.Drawing.Size(160, 24);
            this.pnlConnecting.TabIndex = 116;
            this.pnlConnecting.Visible = false;
            // 
            // lblConnecting_Lgn
            // 
            this.lblConnecting_Lgn.AutoSize = true;
            this.lblConnecting_Lgn.BackColor = System.Drawing.Color.Transparent;
            this.lblConnecting_Lgn.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblConnecting_Lgn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lblConnecting_Lgn.Location = new System.Drawing.Point(4, 4);
            this.lblConnecting_Lgn.Margin = new System.Windows.Forms.Padding(4);
            this.lblConnecting_Lgn.Name = "lblConnecting_Lgn";
            this.lblConnecting_Lgn.Size = new System.Drawing.Size(84, 16);
            this.lblConnecting_Lgn.TabIndex = 96;
            this.lblConnecting_Lgn.Text = "Connecting ";
            // 
            // pictConnecting
            // 
            this.pictConnecting.Image = global::AdvanceBackup.Properties.Resources.ide_connecting2;
            this.pictConnecting.Location = new System.Drawing.Point(94, 10);
            this.pictConnecting.Margin = new System.Windows.Forms.Padding(2, 10, 2, 3);
            this.pictConnecting.Name = "pictConnecting";
            this.pictConnecting.Size = new System.Drawing.Size(23, 5);
            this.pictConnecting.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictConnecting.TabIndex = 97;
            this.pictConnecting.TabStop = false;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new System.Drawing.Point(3, -1);
            this.webBrowser1.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(518, 353);
            this.webBrowser1.TabIndex = 119;
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            this.webBrowser1.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowser1_Navigated);
            this.webBrowser1.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.webBrowser1);
            this.panel1.Location = new System.Drawing.Point(14, 105);
              this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(528, 372);
            this.panel1.TabIndex = 120;
            // 
            // Office365Login
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(557, 533);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pictLoginClose);
            this.Controls.Add(this.lblTitleOffice365);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.pnlConnecting);
            this.DoubleBuffered = true;
              this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
              this.Name = "Office365Login";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Office365Login";
            this.Load += new System.EventHandler(this.Office365Login_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Office365Login_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Office365Login_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictLoginClose)).EndInit();
            this.pnlConnecting.ResumeLayout(false);
            this.pnlConnecting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictConnecting)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictLoginClose;
        private System.Windows.Forms.Label lblTitleOffice365;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.FlowLayoutPanel pnlConnecting;
        private System.Windows.Forms.Label lblConnecting_Lgn;
        private System.Windows.Forms.PictureBox pictConnecting;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.Panel panel1;

    }
}
