namespace AdvanceBackup
{
	partial class SQLLogin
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLLogin));
			this.cmbServer = new System.Windows.Forms.ComboBox();
			this.rbWinAuth = new System.Windows.Forms.RadioButton();
			this.rbSQLAuth = new System.Windows.Forms.RadioButton();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.LBLUSERNAME = new System.Windows.Forms.Label();
			this.LBLSQLSERVER = new System.Windows.Forms.Label();
			this.LBLPASSWORD = new System.Windows.Forms.Label();
			this.LBLCONNECTSERVER = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.pictLognServRefresh = new System.Windows.Forms.PictureBox();
			this.pictLoginClose = new System.Windows.Forms.PictureBox();
			this.BTNLOGINSQL = new UserControls.CustomButton();
			this.lblMessageTitleSql = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pictLognServRefresh)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictLoginClose)).BeginInit();
			this.SuspendLayout();
			// 
			// cmbServer
			// 
			this.cmbServer.FormattingEnabled = true;
			this.cmbServer.Location = new System.Drawing.Point(25, 98);
			this.cmbServer.Name = "cmbServer";
			this.cmbServer.Size = new System.Drawing.Size(315, 21);
			this.cmbServer.TabIndex = 1;
			// 
			// rbWinAuth
			// 
			this.rbWinAuth.AutoSize = true;
			this.rbWinAuth.BackColor = System.Drawing.Color.Transparent;
			this.rbWinAuth.Location = new System.Drawing.Point(21, 160);
			this.rbWinAuth.Name = "rbWinAuth";
			this.rbWinAuth.Size = new System.Drawing.Size(140, 17);
			this.rbWinAuth.TabIndex = 3;
			this.rbWinAuth.TabStop = true;
			this.rbWinAuth.Text = "Windows Authentication";
			this.rbWinAuth.UseVisualStyleBackColor = false;
			// 
			// rbSQLAuth
			// 
			this.rbSQLAuth.AutoSize = true;
			this.rbSQLAuth.BackColor = System.Drawing.Color.Transparent;
			this.rbSQLAuth.Location = new System.Drawing.Point(172, 160);
			this.rbSQLAuth.Name = "rbSQLAuth";
			this.rbSQLAuth.Size = new System.Drawing.Size(117, 17);
			this.rbSQLAuth.TabIndex = 4;
			this.rbSQLAuth.TabStop = true;
			this.rbSQLAuth.Text = "SQL Authentication";
			this.rbSQLAuth.UseVisualStyleBackColor = false;
			this.rbSQLAuth.CheckedChanged += new System.EventHandler(this.rbSQLAuth_CheckedChanged);
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(88, 225);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(252, 20);
			this.txtPassword.TabIndex = 6;
			// 
			// txtUserName
			// 
			this.txtUserName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.txtUserName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			this.txtUserName.Location = new System.Drawing.Point(88, 195);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(252, 20);
			this.txtUserName.TabIndex = 5;
			// 
			// LBLUSERNAME
			// 
			this.LBLUSERNAME.AutoSize = true;
			this.LBLUSERNAME.BackColor = System.Drawing.Color.Transparent;
			this.LBLUSERNAME.Location = new System.Drawing.Point(25, 198);
			this.LBLUSERNAME.Name = "LBLUSERNAME";
			this.LBLUSERNAME.Size = new System.Drawing.Size(55, 13);
			this.LBLUSERNAME.TabIndex = 5;
			this.LBLUSERNAME.Text = "&Username";
			// 
			// LBLSQLSERVER
			// 
			this.LBLSQLSERVER.AutoSize = true;
			this.LBLSQLSERVER.BackColor = System.Drawing.Color.Transparent;
			this.LBLSQLSERVER.Location = new System.Drawing.Point(22, 79);
			this.LBLSQLSERVER.Name = "LBLSQLSERVER";
			this.LBLSQLSERVER.Size = new System.Drawing.Size(62, 13);
			this.LBLSQLSERVER.TabIndex = 5;
			this.LBLSQLSERVER.Text = "SQL Server";
			// 
			// LBLPASSWORD
			// 
			this.LBLPASSWORD.AutoSize = true;
			this.LBLPASSWORD.BackColor = System.Drawing.Color.Transparent;
			this.LBLPASSWORD.Location = new System.Drawing.Point(27, 228);
			this.LBLPASSWORD.Name = "LBLPASSWORD";
			this.LBLPASSWORD.Size = new System.Drawing.Size(53, 13);
			this.LBLPASSWORD.TabIndex = 5;
			this.LBLPASSWORD.Text = "&Password";
			// 
			// LBLCONNECTSERVER
			// 
			this.LBLCONNECTSERVER.AutoSize = true;
			this.LBLCONNECTSERVER.BackColor = System.Drawing.Color.Transparent;
			this.LBLCONNECTSERVER.Location = new System.Drawing.Point(22, 134);
			this.LBLCONNECTSERVER.Name = "LBLCONNECTSERVER";
			this.LBLCONNECTSERVER.Size = new System.Drawing.Size(135, 13);
			this.LBLCONNECTSERVER.TabIndex = 5;
			this.LBLCONNECTSERVER.Text = "Connect to the SQL Server";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "ide_pic_Close.PNG");
			// 
			// pictLognServRefresh
			// 
			this.pictLognServRefresh.BackColor = System.Drawing.Color.Transparent;
			this.pictLognServRefresh.Image = global::AdvanceBackup.Properties.Resources.ib_ico_loginrefresh_normal;
			this.pictLognServRefresh.Location = new System.Drawing.Point(351, 100);
			this.pictLognServRefresh.Name = "pictLognServRefresh";
			this.pictLognServRefresh.Size = new System.Drawing.Size(18, 20);
			this.pictLognServRefresh.TabIndex = 10;
			this.pictLognServRefresh.TabStop = false;
			this.pictLognServRefresh.Click += new System.EventHandler(this.pictLognServRefresh_Click);
			this.pictLognServRefresh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictLognServRefresh_MouseDown);
			this.pictLognServRefresh.MouseLeave += new System.EventHandler(this.pictLognServRefresh_MouseLeave);
			this.pictLognServRefresh.MouseHover += new System.EventHandler(this.pictLognServRefresh_MouseHover);
			this.pictLognServRefresh.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictLognServRefresh_MouseUp);
			// 
			// pictLoginClose
			// 
			this.pictLoginClose.Image = global::AdvanceBackup.Properties.Resources.ide_pic_Close;
			this.pictLoginClose.Location = new System.Drawing.Point(368, 10);
			this.pictLoginClose.Name = "pictLoginClose";
			this.pictLoginClose.Size = new System.Drawing.Size(8, 11);
			this.pictLoginClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictLoginClose.TabIndex = 9;
			this.pictLoginClose.TabStop = false;
			this.pictLoginClose.Click += new System.EventHandler(this.pictLoginClose_Click);
			// 
			// BTNLOGINSQL
			// 
			this.BTNLOGINSQL.BackColor = System.Drawing.Color.Transparent;
			this.BTNLOGINSQL.BorderThicknes = 0;
			this.BTNLOGINSQL.CornerRadius.All = 4;
			this.BTNLOGINSQL.CornerRadius.BottomLeft = 4;
			this.BTNLOGINSQL.CornerRadius.BottomRight = 4;
			this.BTNLOGINSQL.CornerRadius.TopLeft = 4;
			this.BTNLOGINSQL.CornerRadius.TopRight = 4;
			this.BTNLOGINSQL.CustomStyle.BorderColor = System.Drawing.Color.Empty;
			this.BTNLOGINSQL.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
			this.BTNLOGINSQL.CustomStyle.Color1 = System.Drawing.Color.Empty;
			this.BTNLOGINSQL.CustomStyle.Color2 = System.Drawing.Color.Empty;
			this.BTNLOGINSQL.CustomStyle.EndPoint1 = 0;
			this.BTNLOGINSQL.CustomStyle.EndPoint2 = 0;
			this.BTNLOGINSQL.CustomStyle.HasMultiColor = false;
			this.BTNLOGINSQL.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
			this.BTNLOGINSQL.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
			this.BTNLOGINSQL.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
			this.BTNLOGINSQL.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
			this.BTNLOGINSQL.FlatAppearance.BorderSize = 0;
			this.BTNLOGINSQL.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.BTNLOGINSQL.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.BTNLOGINSQL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.BTNLOGINSQL.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.BTNLOGINSQL.ForeColor = System.Drawing.SystemColors.Window;
			this.BTNLOGINSQL.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
			this.BTNLOGINSQL.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
			this.BTNLOGINSQL.ImageStyle.ShowImage = false;
			this.BTNLOGINSQL.Location = new System.Drawing.Point(116, 269);
			this.BTNLOGINSQL.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
			this.BTNLOGINSQL.Name = "BTNLOGINSQL";
			this.BTNLOGINSQL.Size = new System.Drawing.Size(170, 33);
			this.BTNLOGINSQL.TabIndex = 7;
			this.BTNLOGINSQL.Text = "&Connect To SQL Server";
			this.BTNLOGINSQL.UseVisualStyleBackColor = false;
			this.BTNLOGINSQL.Click += new System.EventHandler(this.btnLogin_Click);
			// 
			// lblMessageTitleSql
			// 
			this.lblMessageTitleSql.AutoSize = true;
			this.lblMessageTitleSql.BackColor = System.Drawing.Color.Transparent;
			this.lblMessageTitleSql.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lblMessageTitleSql.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
			this.lblMessageTitleSql.Location = new System.Drawing.Point(18, 23);
			this.lblMessageTitleSql.Name = "lblMessageTitleSql";
			this.lblMessageTitleSql.Size = new System.Drawing.Size(90, 19);
			this.lblMessageTitleSql.TabIndex = 80;
			this.lblMessageTitleSql.Text = "SQL Login";
			// 
			// SQLLogin
			// 
			this.AcceptButton = this.BTNLOGINSQL;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(385, 323);
			this.Controls.Add(this.lblMessageTitleSql);
			this.Controls.Add(this.BTNLOGINSQL);
			this.Controls.Add(this.pictLognServRefresh);
			this.Controls.Add(this.pictLoginClose);
			this.Controls.Add(this.LBLCONNECTSERVER);
			this.Controls.Add(this.LBLPASSWORD);
			this.Controls.Add(this.LBLSQLSERVER);
			this.Controls.Add(this.LBLUSERNAME);
			this.Controls.Add(this.txtUserName);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.rbSQLAuth);
			this.Controls.Add(this.rbWinAuth);
			this.Controls.Add(this.cmbServer);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SQLLogin";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SQLLogin";
			this.Load += new System.EventHandler(this.SQLLogin_Load);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SQLLogin_MouseDown);
			((System.ComponentModel.ISupportInitialize)(this.pictLognServRefresh)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictLoginClose)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ComboBox cmbServer;
		private System.Windows.Forms.RadioButton rbWinAuth;
		private System.Windows.Forms.RadioButton rbSQLAuth;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.Label LBLUSERNAME;
		private System.Windows.Forms.Label LBLSQLSERVER;
		private System.Windows.Forms.Label LBLPASSWORD;
		private System.Windows.Forms.Label LBLCONNECTSERVER;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.PictureBox pictLoginClose;
		private System.Windows.Forms.PictureBox pictLognServRefresh;
		private UserControls.CustomButton BTNLOGINSQL;
		private System.Windows.Forms.Label lblMessageTitleSql;
		private System.Windows.Forms.ToolTip toolTip1;
	}
}
