namespace Client.Forms
{
    public partial class Main_UI : System.Windows.Forms.Form
    {
		private void InitializeComponentPart6()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main_UI));
            this.bufferedPanel4.Name = "bufferedPanel4";
            this.bufferedPanel4.Size = new System.Drawing.Size(170, 25);
            this.bufferedPanel4.TabIndex = 15;
            this.bufferedPanel4.Visible = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.BackColor = System.Drawing.Color.Transparent;
            this.label18.Location = new System.Drawing.Point(CSIDL_COMMON_FAVORITES, 6);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(10, 13);
            this.label18.TabIndex = 12;
            this.label18.Text = "-";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.BackColor = System.Drawing.Color.Transparent;
            this.label19.Location = new System.Drawing.Point(45, 6);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(13, 13);
            this.label19.TabIndex = 11;
            this.label19.Text = "0";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.BackColor = System.Drawing.Color.Transparent;
            this.label20.Location = new System.Drawing.Point(3, 7);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(13, 13);
            this.label20.TabIndex = 10;
            this.label20.Text = "1";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.BackColor = System.Drawing.Color.Transparent;
            this.label21.Location = new System.Drawing.Point(80, 6);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(44, 13);
            this.label21.TabIndex = 9;
            this.label21.Text = "of many";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pictureBox21
            // 
            this.pictureBox21.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox21.Enabled = false;
            this.pictureBox21.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox21.Image")));
            this.pictureBox21.Location = new System.Drawing.Point(128, 4);
            this.pictureBox21.Name = "pictureBox21";
            this.pictureBox21.Size = new System.Drawing.Size(17, 17);
            this.pictureBox21.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox21.TabIndex = 7;
            this.pictureBox21.TabStop = false;
            // 
            // pictureBox22
            // 
            this.pictureBox22.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox22.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox22.Image")));
            this.pictureBox22.Location = new System.Drawing.Point(148, 4);
            this.pictureBox22.Name = "pictureBox22";
            this.pictureBox22.Size = new System.Drawing.Size(17, 17);
            this.pictureBox22.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox22.TabIndex = 8;
            this.pictureBox22.TabStop = false;
            // 
            // bufferedPanel5
            // 
            this.bufferedPanel5.Controls.Add(this.pictureBox13);
            this.bufferedPanel5.Controls.Add(this.pictureBox16);
            this.bufferedPanel5.Location = new System.Drawing.Point(92, 33);
            this.bufferedPanel5.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.bufferedPanel5.Name = "bufferedPanel5";
            this.bufferedPanel5.Size = new System.Drawing.Size(56, 25);
            this.bufferedPanel5.TabIndex = 23;
            this.bufferedPanel5.Visible = false;
            // 
            // pictureBox13
            // 
            this.pictureBox13.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox13.Image")));
            this.pictureBox13.Location = new System.Drawing.Point(6, 4);
            this.pictureBox13.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pictureBox13.Name = "pictureBox13";
            this.pictureBox13.Size = new System.Drawing.Size(18, 18);
            this.pictureBox13.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox13.TabIndex = 7;
            this.pictureBox13.TabStop = false;
            // 
            // pictureBox16
            // 
            this.pictureBox16.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox16.Image")));
            this.pictureBox16.Location = new System.Drawing.Point(32, 4);
            this.pictureBox16.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pictureBox16.Name = "pictureBox16";
            this.pictureBox16.Size = new System.Drawing.Size(18, 18);
            this.pictureBox16.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox16.TabIndex = 8;
            this.pictureBox16.TabStop = false;
            // 
            // bufferedPanel6
            // 
            this.bufferedPanel6.Controls.Add(this.pictureBox25);
            this.bufferedPanel6.Controls.Add(this.pictureBox26);
            this.bufferedPanel6.Location = new System.Drawing.Point(88, 35);
            this.bufferedPanel6.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.bufferedPanel6.Name = "bufferedPanel6";
            this.bufferedPanel6.Size = new System.Drawing.Size(56, 25);
            this.bufferedPanel6.TabIndex = 24;
            this.bufferedPanel6.Visible = false;
            // 
            // pictureBox25
            // 
            this.pictureBox25.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox25.Image")));
            this.pictureBox25.Location = new System.Drawing.Point(6, 4);
            this.pictureBox25.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pictureBox25.Name = "pictureBox25";
            this.pictureBox25.Size = new System.Drawing.Size(18, 18);
            this.pictureBox25.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox25.TabIndex = 7;
            this.pictureBox25.TabStop = false;
            // 
            // pictureBox26
            // 
            this.pictureBox26.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox26.Image")));
            this.pictureBox26.Location = new System.Drawing.Point(32, 4);
            this.pictureBox26.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pictureBox26.Name = "pictureBox26";
            this.pictureBox26.Size = new System.Drawing.Size(18, 18);
            this.pictureBox26.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox26.TabIndex = 8;
            this.pictureBox26.TabStop = false;
            // 
            // pnl_DeviceList
            // 
            this.pnl_DeviceList.AutoSize = true;
            this.pnl_DeviceList.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnl_DeviceList.BackColor = System.Drawing.Color.Transparent;
            this.pnl_DeviceList.Controls.Add(this.cmbbox_DeviceList);
            this.pnl_DeviceList.Location = new System.Drawing.Point(53, 37);
            this.pnl_DeviceList.Name = "pnl_DeviceList";
            this.pnl_DeviceList.Size = new System.Drawing.Size(131, 30);
            this.pnl_DeviceList.TabIndex = 92;
            this.pnl_DeviceList.Visible = false;
            // 
            // cmbbox_DeviceList
            // 
            this.cmbbox_DeviceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbbox_DeviceList.DropDownWidth = 200;
            this.cmbbox_DeviceList.Enabled = false;
            this.cmbbox_DeviceList.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cmbbox_DeviceList.FormattingEnabled = true;
            this.cmbbox_DeviceList.Location = new System.Drawing.Point(3, 3);
            this.cmbbox_DeviceList.Name = "cmbbox_DeviceList";
            this.cmbbox_DeviceList.Size = new System.Drawing.Size(125, 24);
            this.cmbbox_DeviceList.TabIndex = 1;
            // 
            // pnlChooseLanguage
            // 
            this.pnlChooseLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlChooseLanguage.Controls.Add(this.lblChooseLang);
            this.pnlChooseLanguage.Controls.Add(this.cmbChooseLanguages);
            this.pnlChooseLanguage.Location = new System.Drawing.Point(373, 325);
            this.pnlChooseLanguage.Name = "pnlChooseLanguage";
            this.pnlChooseLanguage.Size = new System.Drawing.Size(274, 28);
            this.pnlChooseLanguage.TabIndex = 130;
            this.pnlChooseLanguage.Visible = false;
            // 
            // lblChooseLang
            // 
            this.lblChooseLang.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblChooseLang.AutoSize = true;
            this.lblChooseLang.BackColor = System.Drawing.Color.Transparent;
            this.lblChooseLang.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblChooseLang.Location = new System.Drawing.Point(0, 7);
            this.lblChooseLang.Margin = new System.Windows.Forms.Padding(0, 7, 0, 0);
            this.lblChooseLang.MaximumSize = new System.Drawing.Size(300, 0);
            this.lblChooseLang.Name = "lblChooseLang";
            this.lblChooseLang.Size = new System.Drawing.Size(110, 22);
            this.lblChooseLang.TabIndex = 127;
            this.lblChooseLang.Text = "Choose Language";
            // 
            // cmbChooseLanguages
            // 
            this.cmbChooseLanguages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbChooseLanguages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbChooseLanguages.FormattingEnabled = true;
            this.cmbChooseLanguages.Location = new System.Drawing.Point(113, 3);
            this.cmbChooseLanguages.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.cmbChooseLanguages.Name = "cmbChooseLanguages";
            this.cmbChooseLanguages.Size = new System.Drawing.Size(94, 23);
            this.cmbChooseLanguages.TabIndex = 126;
            this.cmbChooseLanguages.SelectedIndexChanged += new System.EventHandler(this.cmbChooseLanguages_SelectedIndexChanged);
            // 
            // lblSubAcc
            // 
            this.lblSubAcc.AutoSize = true;
            this.lblSubAcc.BackColor = System.Drawing.Color.Transparent;
            this.lblSubAcc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSubAcc.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSubAcc.Location = new System.Drawing.Point(439, 34);
            this.lblSubAcc.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSubAcc.Name = "lblSubAcc";
            this.lblSubAcc.Size = new System.Drawing.Size(108, CSIDL_MYVIDEO);
            this.lblSubAcc.TabIndex = 131;
            this.lblSubAcc.Text = "Sub Acc Quota Used";
            this.lblSubAcc.Click += new System.EventHandler(this.lbl_Quota_Click);
            this.lblSubAcc.MouseHover += new System.EventHandler(this.lbl_Quota_MouseHover);
            // 
            // pnl_RestoreIcons
            // 
            this.pnl_RestoreIcons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnl_RestoreIcons.BackColor = System.Drawing.Color.Transparent;
            this.pnl_RestoreIcons.Controls.Add(this.pic_Trash);
            this.pnl_RestoreIcons.Controls.Add(this.pic_Snapshots);
            this.pnl_RestoreIcons.Controls.Add(this.pictTreeViewShare);
            this.pnl_RestoreIcons.Controls.Add(this.pic_Delete);
            this.pnl_RestoreIcons.Controls.Add(this.pic_Refresh);
            this.pnl_RestoreIcons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnl_RestoreIcons.Location = new System.Drawing.Point(85, 705);
            this.pnl_RestoreIcons.Name = "pnl_RestoreIcons";
            this.pnl_RestoreIcons.Size = new System.Drawing.Size(325, 29);
            this.pnl_RestoreIcons.TabIndex = 132;
            // 
            // btnChange
            // 
            this.btnChange.AutoSize = true;
            this.btnChange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnChange.BackColor = System.Drawing.Color.Transparent;
            this.btnChange.BorderThicknes = 1;
            this.btnChange.CornerRadius.All = 2;
            this.btnChange.CornerRadius.BottomLeft = 2;
            this.btnChange.CornerRadius.BottomRight = 2;
            this.btnChange.CornerRadius.TopLeft = 2;
            this.btnChange.CornerRadius.TopRight = 2;
            this.btnChange.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnChange.CustomStyle.BorderColor = System.Drawing.Color.White;
            this.btnChange.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(62)))), ((int)(((byte)(143)))));
            this.btnChange.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnChange.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnChange.CustomStyle.EndPoint1 = 0;
            this.btnChange.CustomStyle.EndPoint2 = 0;
            this.btnChange.CustomStyle.HasMultiColor = false;
            this.btnChange.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnChange.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(94)))), ((int)(((byte)(104)))));
            this.btnChange.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(94)))), ((int)(((byte)(104)))));
            this.btnChange.FlatAppearance.BorderSize = 0;
            this.btnChange.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnChange.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnChange.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChange.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnChange.ForeColor = System.Drawing.Color.White;
            this.btnChange.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnChange.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnChange.ImageStyle.ShowImage = false;
            this.btnChange.Location = new System.Drawing.Point(184, 20);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new System.Drawing.Size(59, 24);
            this.btnChange.TabIndex = 133;
            this.btnChange.TabStop = false;
            this.btnChange.Tag = "ide_btn_archiveCleanup_nor";
            this.btnChange.Text = "Change";
            this.btnChange.UseVisualStyleBackColor = false;
            this.btnChange.Visible = false;
            this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // mnu_RecreateDB
            // 
            this.mnu_RecreateDB.Name = "mnu_RecreateDB";
            this.mnu_RecreateDB.Size = new System.Drawing.Size(193, 22);
            this.mnu_RecreateDB.Text = "Recreate DB";
            this.mnu_RecreateDB.Image = ((System.Drawing.Image)(resources.GetObject("mnu_Reindex.Image")));
            this.mnu_RecreateDB.Click += new System.EventHandler(this.mnu_RecreateDB_Click);
            // 
            // Main_UI
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(1020, 679);
            this.Controls.Add(this.pnl_TrashIcons);
            this.Controls.Add(this.btnChange);
            this.Controls.Add(this.pnl_RestoreIcons);
            this.Controls.Add(this.lblSubAcc);
            this.Controls.Add(this.pnlChooseLanguage);
            this.Controls.Add(this.pnl_DeviceList);
            this.Controls.Add(this.pnlSaveStatus);
            this.Controls.Add(this.pic_DiskImage);
            this.Controls.Add(this.pnl_DiskImgProgress);
            this.Controls.Add(this.pnl_AdvBkpVersions);
            this.Controls.Add(this.cmbbox_RestoreTreeType);
            this.Controls.Add(this.pict_VisualSyncExp);
            this.Controls.Add(this.pnl_BriveDorSync);
            this.Controls.Add(this.pic_QuotaAlert);
            this.Controls.Add(this.pic_Logo);
            this.Controls.Add(this.pnl_RestoreSch);
            this.Controls.Add(this.pnl_BackupLocation);
            this.Controls.Add(this.pnl_LogFilter);
            this.Controls.Add(this.lblSearchPath);
            this.Controls.Add(this.pic_Back);
            this.Controls.Add(this.lbl_Header);
            this.Controls.Add(this.pnl_BlueStrip);
            this.Controls.Add(this.lbl_TabControlPatch);
            this.Controls.Add(this.lbl_VisualHelp);
            this.Controls.Add(this.pnl_Help);
            this.Controls.Add(this.pnl_Verificationprogress);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pictSelectiveSync);
            this.Controls.Add(this.lblStorageSpace);
            this.Controls.Add(this.pic_BriveDorOnlineBackup);
            this.Controls.Add(this.pnl_RestorePortable);
            this.Controls.Add(this.lbl_Maximize);
            this.Controls.Add(this.pnl_SchBackup);
            this.Controls.Add(this.pict_VisualRest1);
            this.Controls.Add(this.pict_VisualBkp1);
            this.Controls.Add(this.pict_VisualRest2);
            this.Controls.Add(this.pnl_SearchIcons);
            this.Controls.Add(this.pict_VisualBkp3);
            this.Controls.Add(this.pnl_MainUI_ProgRest);
            this.Controls.Add(this.pnl_Sync);
            this.Controls.Add(this.pict_VisualRest3);
            this.Controls.Add(this.pict_VisualBkp2);
            this.Controls.Add(this.pnl_BkpMainUI_Progress);
            this.Controls.Add(this.pic_RefreshTooltip);
            this.Controls.Add(this.pnl_NextSchTime);
            this.Controls.Add(this.pic_TopSeparator);
            this.Controls.Add(this.lbl_Quota);
            this.Controls.Add(this.pnl_Upgrade);
            this.Controls.Add(this.lbl_UserName);
            this.Controls.Add(this.pic_UsernameDownArrow);
            this.Controls.Add(this.lbl_Version_MainUI);
            this.Controls.Add(this.pnl_TopRight);
            this.Controls.Add(this.SearchBar);
            this.Controls.Add(this.tab_MainTabCntrl);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.MinimumSize = new System.Drawing.Size(1012, 650);
            this.Name = "Main_UI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Activated += new System.EventHandler(this.Main_UI_Activated);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Main_UI_Shown);
            this.Click += new System.EventHandler(this.Main_UI_Click);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Main_UI_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Main_UI_MouseUp);
            this.Move += new System.EventHandler(this.Form1_Move);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.pnl_TopRight.ResumeLayout(false);
            this.pnl_TopRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Maximize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Minimize)).EndInit();
            this.pnl_Upgrade.ResumeLayout(false);
            this.pnl_Upgrade.PerformLayout();
            this.pnl_NextSchTime.ResumeLayout(false);
            this.pnl_NextSchTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_TabSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_TabSeparator1)).EndInit();
            this.pnl_BkpMainUI_Progress.ResumeLayout(false);
            this.pnl_BkpMainUI_Progress.PerformLayout();
            this.BackupPauseStop.ResumeLayout(false);
            this.BackupPauseStop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBackupPauseRes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictStopBackup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_ShowBkPrgs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_TabSeperator)).EndInit();
            this.Menu_Restore.ResumeLayout(false);
            this.Menu_Search.ResumeLayout(false);
            this.pnl_MainUI_ProgRest.ResumeLayout(false);
            this.pnl_MainUI_ProgRest.PerformLayout();
            this.RestorePauseStop.ResumeLayout(false);
            this.RestorePauseStop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictRestorePauseRes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictStopRestore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_ShowRestPrgs1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            this.Menu_Local.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Back)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_TopSeparator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_UsernameDownArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Logo)).EndInit();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.bufferedPanel1.ResumeLayout(false);
            this.bufferedPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_VisualBkp1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_VisualBkp3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_VisualBkp2)).EndInit();
            this.Menu_BkpSet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictSelectiveSync)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_VisualRest1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_VisualRest3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_VisualRest2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_RefreshTooltip)).EndInit();
            this.Menu_Resume.ResumeLayout(false);
            this.Menu_SchEnable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_BriveDorOnlineBackup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox28)).EndInit();
            this.pnl_Verificationprogress.ResumeLayout(false);
            this.pnl_Verificationprogress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox32)).EndInit();
            this.Menu_Restoreset.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.pnl_SchBackup.ResumeLayout(false);
            this.pnl_SchBackup.PerformLayout();
            this.pnl_StoppingSch.ResumeLayout(false);
            this.pnl_StoppingSch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_SchStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_QuotaAlert)).EndInit();
            this.pnl_bkpset_footer.ResumeLayout(false);
            this.pnl_bkpset_footer.PerformLayout();
            this.panelBackupProg.ResumeLayout(false);
            this.panelBackupProg.PerformLayout();
            this.flowBkpTimeEstimated.ResumeLayout(false);
            this.flowBkpTimeEstimated.PerformLayout();
            this.flowBkpTimeElapsed.ResumeLayout(false);
            this.flowBkpTimeElapsed.PerformLayout();
            this.pnl_BkpPrgsResumeStop.ResumeLayout(false);
            this.pnl_BkpPrgsResumeStop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpPauseRes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpstop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpHide)).EndInit();
            this.pnl_BandwidthThrottle.ResumeLayout(false);
            this.pnl_BandwidthThrottle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sliderBandwidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_BWHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_AutoPauseHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_VisualSyncExp)).EndInit();
            this.pnl_DiskImgProgress.ResumeLayout(false);
            this.pnl_DiskImgProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictDiskImgProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox37)).EndInit();
            this.pnlSaveStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picSaveStatusClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSaveStatus)).EndInit();
            this.pnl_AdvBkpVersions.ResumeLayout(false);
            this.pnl_AdvBkpVersions.PerformLayout();
            this.pnl_BackupSyncSwitch.ResumeLayout(false);
            this.pnl_BackupSyncSwitch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictSwichBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpSyncBkgd)).EndInit();
            this.pnl_BriveDorSync.ResumeLayout(false);
            this.pnl_BriveDorSync.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_BriveDorSync)).EndInit();
            this.pnl_RestoreSch.ResumeLayout(false);
            this.pnl_RestoreSch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_RestoreSch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox33)).EndInit();
            this.pnl_BackupLocation.ResumeLayout(false);
            this.pnl_BackupLocation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_BackupLocationBrowse)).EndInit();
            this.pnl_LogFilter.ResumeLayout(false);
            this.pnl_LogFilter.PerformLayout();
            this.pnl_BlueStrip.ResumeLayout(false);
            this.pnl_BlueStrip.PerformLayout();
            this.pnl_Help.ResumeLayout(false);
            this.pnl_Help.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox29)).EndInit();
            this.pnl_RestorePortable.ResumeLayout(false);
            this.pnl_RestorePortable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_RefreshPortable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_DeletePortable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Snapshots)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Refresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Delete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictTreeViewShare)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Trash)).EndInit();
            this.pnl_TrashIcons.ResumeLayout(false);
            this.pnl_TrashIcons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Restore_Trash)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_TrashPutBack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_TrashDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_EmptyTrash)).EndInit();
            this.pnl_SearchIcons.ResumeLayout(false);
            this.pnl_SearchIcons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Restore_Search)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_SearchDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictSearchShare)).EndInit();
            this.pnl_Sync.ResumeLayout(false);
            this.pnl_Sync.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).EndInit();
            this.tab_MainTabCntrl.ResumeLayout(false);
            this.Backuptabpage.ResumeLayout(false);
            this.Backuptabpage.PerformLayout();
            this.tableLayout_Backuptab.ResumeLayout(false);
            this.fpnl_BackupRadioButtons.ResumeLayout(false);
            this.fpnl_BackupRadioButtons.PerformLayout();
            this.pnl_NetworkBackupStrip.ResumeLayout(false);
            this.pnl_NetworkBackupStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picNetworkBackupPlus)).EndInit();
            this.pnl_MultelmeRaset.ResumeLayout(false);
            this.pnl_MultelmeRaset.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_BkpsetRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_BkpsetAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_MultipleBkpset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictEditMPC)).EndInit();
            this.pnl_SelectDrive.ResumeLayout(false);
            this.pnl_SelectDrive.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_SelectDrive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_MultipleBackupset)).EndInit();
            this.Restoretabpage.ResumeLayout(false);
            this.Restoretabpage.PerformLayout();
            this.fpnlRestoreFrom.ResumeLayout(false);
            this.fpnlRestoreFrom.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.pnl_VersionHistory.ResumeLayout(false);
            this.pnl_VersionHistory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pict_CloseVerHistory)).EndInit();
            this.panelRestoreProg.ResumeLayout(false);
            this.panelRestoreProg.PerformLayout();
            this.flowRestTimeElapsed.ResumeLayout(false);
            this.flowRestTimeElapsed.PerformLayout();
            this.flowRestTimeLeft.ResumeLayout(false);
            this.flowRestTimeLeft.PerformLayout();
            this.pnl_PrgsResStopRest.ResumeLayout(false);
            this.pnl_PrgsResStopRest.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictReststop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictRestProgHide)).EndInit();
            this.Sch_LV_Restoreset_Ctrl.ResumeLayout(false);
            this.Sch_LV_Restoreset_Ctrl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Processing)).EndInit();
            this.pnl_RestoreDestSelect.ResumeLayout(false);
            this.pnl_RestoreDestSelect.PerformLayout();
            this.pnl_SearchPage.ResumeLayout(false);
            this.pnl_SearchPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictSearchPrev)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictSearchNext)).EndInit();
            this.pnl_OpMessage.ResumeLayout(false);
            this.pnl_OpMessage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_OnProcess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_StopOperartion)).EndInit();
            this.Schtabpage.ResumeLayout(false);
            this.Schtabpage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_VisHlpSch4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_VisHlpSch3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_VisHlpSch2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_VisHlpSch1)).EndInit();
            this.Servertabpage.ResumeLayout(false);
            this.Settingstabpage.ResumeLayout(false);
            this.bufferedPanel2.ResumeLayout(false);
            this.bufferedPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox19)).EndInit();
            this.bufferedPanel3.ResumeLayout(false);
            this.bufferedPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox20)).EndInit();
            this.bufferedPanel4.ResumeLayout(false);
            this.bufferedPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox22)).EndInit();
            this.bufferedPanel5.ResumeLayout(false);
            this.bufferedPanel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox16)).EndInit();
            this.bufferedPanel6.ResumeLayout(false);
            this.bufferedPanel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_DiskImage)).EndInit();
            this.pnl_DeviceList.ResumeLayout(false);
            this.pnlChooseLanguage.ResumeLayout(false);
            this.pnlChooseLanguage.PerformLayout();
            this.pnl_RestoreIcons.ResumeLayout(false);
            this.pnl_RestoreIcons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
