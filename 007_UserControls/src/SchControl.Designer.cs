using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

namespace UserControls
{
    public partial class SchControl : UserControl
    {
        /// <summary>
        /// Designer-built layout; tags on day checkboxes run Sunday=1 through Saturday=7.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchControl));
            this.Menu_ManageSchList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnu_Stop = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Refresh = new System.Windows.Forms.ToolStripMenuItem();
            this.schToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.optMonthly = new System.Windows.Forms.CheckBox();
            this.DTPMonthly = new System.Windows.Forms.DateTimePicker();
            this.panelSch6 = new BufferedFlowLayoutPanel();
            this.listview_SchControl = new ListViewControl();
            this.pnl_SchOperations_schctrl = new BufferedFlowLayoutPanel();
            this.lbl_SchRefresh_schctrl = new System.Windows.Forms.Label();
            this.lbl_SchDelete_schctrl = new System.Windows.Forms.Label();
            this.lbl_SchStop_schctrl = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new BufferedFlowLayoutPanel();
            this.panelSch1 = new BufferedFlowLayoutPanel();
            this.label11_schctrl = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1_ToHide = new System.Windows.Forms.PictureBox();
            this.DTPicker = new System.Windows.Forms.DateTimePicker();
            this.pictBkpStartTimeHelp = new System.Windows.Forms.PictureBox();
            this.pnl_BackupsetName = new BufferedFlowLayoutPanel();
            this.lbl_Backupsetname_schctrl = new System.Windows.Forms.Label();
            this.cmbbox_Backupsetname = new System.Windows.Forms.ComboBox();
            this.lbl_BkpsetType_schctrl = new System.Windows.Forms.Label();
            this.pictJobTimeDis = new System.Windows.Forms.PictureBox();
            this.flowPnlDays = new BufferedFlowLayoutPanel();
            this.flowPanelDailySchedule = new BufferedFlowLayoutPanel();
            this.chkDaily_schctrl = new System.Windows.Forms.CheckBox();
            this.pictDailySchHelp = new System.Windows.Forms.PictureBox();
            this.pictSchFreqDis = new System.Windows.Forms.PictureBox();
            this.Panel_DaysCheckBox = new BufferedFlowLayoutPanel();
            this.ChkBox_Monday_schctrl = new System.Windows.Forms.CheckBox();
            this.ChkBox_Tuesday_schctrl = new System.Windows.Forms.CheckBox();
            this.ChkBox_Wednesday_schctrl = new System.Windows.Forms.CheckBox();
            this.ChkBox_Thursday_schctrl = new System.Windows.Forms.CheckBox();
            this.ChkBox_Friday_schctrl = new System.Windows.Forms.CheckBox();
            this.ChkBox_Saturday_schctrl = new System.Windows.Forms.CheckBox();
            this.ChkBox_Sunday_schctrl = new System.Windows.Forms.CheckBox();
            this.pictSelDayHelp = new System.Windows.Forms.PictureBox();
            this.panelSch3_schctrl = new BufferedFlowLayoutPanel();
            this.chkImmediate_schctrl = new System.Windows.Forms.CheckBox();
            this.optHourly_schctrl = new System.Windows.Forms.CheckBox();
            this.chkCutoffTime_schctrl = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox2_ToHide = new System.Windows.Forms.PictureBox();
            this.DTPCutoffTime = new System.Windows.Forms.DateTimePicker();
            this.pictCutOffTimeHelp = new System.Windows.Forms.PictureBox();
            this.pictCutOffDis = new System.Windows.Forms.PictureBox();
            this.pnlEmailNotification = new BufferedFlowLayoutPanel();
            this.flowPnlEmailNotification = new BufferedFlowLayoutPanel();
            this.ChkEmailNotification_schctrl = new System.Windows.Forms.CheckBox();
            this.rbnNotifyAlways_schctrl = new System.Windows.Forms.RadioButton();
            this.rbnNotifyFailure_schctrl = new System.Windows.Forms.RadioButton();
            this.pictEmailNotifyHelp = new System.Windows.Forms.PictureBox();
            this.pictEmailDis = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel3 = new BufferedFlowLayoutPanel();
            this.txtEmailNotification = new System.Windows.Forms.TextBox();
            this.panelSch5_schctrl = new BufferedFlowLayoutPanel();
            this.flowPnlNotifyMeOnDesktop = new BufferedFlowLayoutPanel();
            this.chkdesktop_schctrl = new System.Windows.Forms.CheckBox();
            this.pictNotifyOnDeskHelp_schctrl = new System.Windows.Forms.PictureBox();
            this.pictDeskNotiDis = new System.Windows.Forms.PictureBox();
            this.flowPnlStartMissedBkp = new BufferedFlowLayoutPanel();
            this.chkMissedBackup_schctrl = new System.Windows.Forms.CheckBox();
            this.pictMissedSchDis = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel4 = new BufferedFlowLayoutPanel();
            this.lbl_ManageAllSch_schctrl = new System.Windows.Forms.Label();
            this.bufferedFlowLayoutPanel1 = new BufferedFlowLayoutPanel();
            this.cstbtnSaveChanges = new CustomButton();
            this.Menu_ManageSchList.SuspendLayout();
            this.panelSch6.SuspendLayout();
            this.pnl_SchOperations_schctrl.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panelSch1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1_ToHide)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpStartTimeHelp)).BeginInit();
            this.pnl_BackupsetName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictJobTimeDis)).BeginInit();
            this.flowPnlDays.SuspendLayout();
            this.flowPanelDailySchedule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictDailySchHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictSchFreqDis)).BeginInit();
            this.Panel_DaysCheckBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictSelDayHelp)).BeginInit();
            this.panelSch3_schctrl.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2_ToHide)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictCutOffTimeHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictCutOffDis)).BeginInit();
            this.pnlEmailNotification.SuspendLayout();
            this.flowPnlEmailNotification.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictEmailNotifyHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictEmailDis)).BeginInit();
            this.flowLayoutPanel3.SuspendLayout();
            this.panelSch5_schctrl.SuspendLayout();
            this.flowPnlNotifyMeOnDesktop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictNotifyOnDeskHelp_schctrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictDeskNotiDis)).BeginInit();
            this.flowPnlStartMissedBkp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictMissedSchDis)).BeginInit();
            this.flowLayoutPanel4.SuspendLayout();
            this.bufferedFlowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Menu_ManageSchList
            // 
            this.Menu_ManageSchList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_Stop,
            this.mnu_Delete,
            this.mnu_Refresh});
            this.Menu_ManageSchList.Name = "Menu_ManageSchList";
            this.Menu_ManageSchList.Size = new System.Drawing.Size(114, 70);
            this.Menu_ManageSchList.Opening += new System.ComponentModel.CancelEventHandler(this.Menu_ManageSchList_Opening);
            // 
            // mnu_Stop
            // 
            this.mnu_Stop.Image = ((System.Drawing.Image)(resources.GetObject("mnu_Stop.Image")));
            this.mnu_Stop.Name = "mnu_Stop";
            this.mnu_Stop.Size = new System.Drawing.Size(113, 22);
            this.mnu_Stop.Text = "Stop";
            this.mnu_Stop.Click += new System.EventHandler(this.mnu_Stop_Click);
            // 
            // mnu_Delete
            // 
            this.mnu_Delete.Image = ((System.Drawing.Image)(resources.GetObject("mnu_Delete.Image")));
            this.mnu_Delete.Name = "mnu_Delete";
            this.mnu_Delete.Size = new System.Drawing.Size(113, 22);
            this.mnu_Delete.Text = "Delete";
            this.mnu_Delete.Click += new System.EventHandler(this.mnu_Delete_Click);
            // 
            // mnu_Refresh
            // 
            this.mnu_Refresh.Image = ((System.Drawing.Image)(resources.GetObject("mnu_Refresh.Image")));
            this.mnu_Refresh.Name = "mnu_Refresh";
            this.mnu_Refresh.Size = new System.Drawing.Size(113, 22);
            this.mnu_Refresh.Text = "Refresh";
            this.mnu_Refresh.Click += new System.EventHandler(this.mnu_Refresh_Click);
            // 
            // schToolTip
            // 
            this.schToolTip.AutomaticDelay = 3000;
            this.schToolTip.AutoPopDelay = 30000;
            this.schToolTip.InitialDelay = 200;
            this.schToolTip.ReshowDelay = 200;
            this.schToolTip.ShowAlways = true;
            // 
            // optMonthly
            // 
            this.optMonthly.AutoSize = true;
            this.optMonthly.Location = new System.Drawing.Point(2, 543);
            this.optMonthly.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.optMonthly.Name = "optMonthly";
            this.optMonthly.Size = new System.Drawing.Size(101, 16);
            this.optMonthly.TabIndex = 19;
            this.optMonthly.Text = " Monthly Schedule";
            this.optMonthly.UseVisualStyleBackColor = true;
            this.optMonthly.Visible = false;
            // 
            // DTPMonthly
            // 
            this.DTPMonthly.CustomFormat = "dd";
            this.DTPMonthly.Enabled = false;
            this.DTPMonthly.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DTPMonthly.Location = new System.Drawing.Point(115, 540);
            this.DTPMonthly.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.DTPMonthly.Name = "DTPMonthly";
            this.DTPMonthly.ShowUpDown = true;
            this.DTPMonthly.Size = new System.Drawing.Size(38, 17);
            this.DTPMonthly.TabIndex = 20;
            this.DTPMonthly.Value = new System.DateTime(2012, 7, 31, 0, 0, 0, 0);
            this.DTPMonthly.Visible = false;
            // 
            // panelSch6
            // 
            this.panelSch6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
            this.panelSch6.BackColor = System.Drawing.Color.FromArgb(234, 241, 247);
            this.panelSch6.Controls.Add(this.listview_SchControl);
            this.panelSch6.Controls.Add(this.pnl_SchOperations_schctrl);
            this.panelSch6.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelSch6.Location = new System.Drawing.Point(0, 0);
            this.panelSch6.Margin = new System.Windows.Forms.Padding(0);
            this.panelSch6.Name = "panelSch6";
            this.panelSch6.Size = new System.Drawing.Size(710, 114);
            this.panelSch6.TabIndex = 87;
            this.panelSch6.Visible = false;
            this.panelSch6.WrapContents = false;
            // 
            // listview_SchControl
            // 
            this.listview_SchControl.BackColor = System.Drawing.Color.FromArgb(234, 241, 247);
            this.listview_SchControl.ChkSelectAll = false;
            this.listview_SchControl.EnableDynamicColumns = false;
            this.listview_SchControl.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.listview_SchControl.IsSorting = false;
            this.listview_SchControl.Location = new System.Drawing.Point(0, 0);
            this.listview_SchControl.Margin = new System.Windows.Forms.Padding(0);
            this.listview_SchControl.Name = "listview_SchControl";
            this.listview_SchControl.Size = new System.Drawing.Size(710, 96);
            this.listview_SchControl.TabIndex = 34;
            // 
            // pnl_SchOperations_schctrl
            // 
            this.pnl_SchOperations_schctrl.BackColor = System.Drawing.Color.FromArgb(234, 241, 247);
            this.pnl_SchOperations_schctrl.Controls.Add(this.lbl_SchRefresh_schctrl);
            this.pnl_SchOperations_schctrl.Controls.Add(this.lbl_SchDelete_schctrl);
            this.pnl_SchOperations_schctrl.Controls.Add(this.lbl_SchStop_schctrl);
            this.pnl_SchOperations_schctrl.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnl_SchOperations_schctrl.Location = new System.Drawing.Point(0, 96);
            this.pnl_SchOperations_schctrl.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_SchOperations_schctrl.Name = "pnl_SchOperations_schctrl";
            this.pnl_SchOperations_schctrl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.pnl_SchOperations_schctrl.Size = new System.Drawing.Size(710, 18);
            this.pnl_SchOperations_schctrl.TabIndex = 17;
            // 
            // lbl_SchRefresh_schctrl
            // 
            this.lbl_SchRefresh_schctrl.AutoSize = true;
            this.lbl_SchRefresh_schctrl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl_SchRefresh_schctrl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_SchRefresh_schctrl.ForeColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.lbl_SchRefresh_schctrl.Location = new System.Drawing.Point(665, 0);
            this.lbl_SchRefresh_schctrl.Name = "lbl_SchRefresh_schctrl";
            this.lbl_SchRefresh_schctrl.Size = new System.Drawing.Size(42, 13);
            this.lbl_SchRefresh_schctrl.TabIndex = 3;
            this.lbl_SchRefresh_schctrl.Text = "Refresh";
            this.lbl_SchRefresh_schctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbl_ManageAllSch_MouseDown);
            this.lbl_SchRefresh_schctrl.MouseLeave += new System.EventHandler(this.lbl_ManageAllSch_MouseLeave);
            this.lbl_SchRefresh_schctrl.MouseHover += new System.EventHandler(this.lbl_ManageAllSch_MouseHover);
            this.lbl_SchRefresh_schctrl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbl_SchRefresh_MouseUp);
            // 
            // lbl_SchDelete_schctrl
            // 
            this.lbl_SchDelete_schctrl.AutoSize = true;
            this.lbl_SchDelete_schctrl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl_SchDelete_schctrl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_SchDelete_schctrl.ForeColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.lbl_SchDelete_schctrl.Location = new System.Drawing.Point(621, 0);
            this.lbl_SchDelete_schctrl.Name = "lbl_SchDelete_schctrl";
            this.lbl_SchDelete_schctrl.Size = new System.Drawing.Size(38, 13);
            this.lbl_SchDelete_schctrl.TabIndex = 3;
            this.lbl_SchDelete_schctrl.Text = "Delete";
            this.lbl_SchDelete_schctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbl_ManageAllSch_MouseDown);
            this.lbl_SchDelete_schctrl.MouseLeave += new System.EventHandler(this.lbl_ManageAllSch_MouseLeave);
            this.lbl_SchDelete_schctrl.MouseHover += new System.EventHandler(this.lbl_ManageAllSch_MouseHover);
            this.lbl_SchDelete_schctrl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbl_SchDelete_MouseUp);
            // 
            // lbl_SchStop_schctrl
            // 
            this.lbl_SchStop_schctrl.AutoSize = true;
            this.lbl_SchStop_schctrl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl_SchStop_schctrl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_SchStop_schctrl.ForeColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.lbl_SchStop_schctrl.Location = new System.Drawing.Point(586, 0);
            this.lbl_SchStop_schctrl.Name = "lbl_SchStop_schctrl";
            this.lbl_SchStop_schctrl.Size = new System.Drawing.Size(29, 13);
            this.lbl_SchStop_schctrl.TabIndex = 3;
            this.lbl_SchStop_schctrl.Text = "Stop";
            this.lbl_SchStop_schctrl.Visible = false;
            this.lbl_SchStop_schctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbl_ManageAllSch_MouseDown);
            this.lbl_SchStop_schctrl.MouseLeave += new System.EventHandler(this.lbl_ManageAllSch_MouseLeave);
            this.lbl_SchStop_schctrl.MouseHover += new System.EventHandler(this.lbl_ManageAllSch_MouseHover);
            this.lbl_SchStop_schctrl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbl_SchStop_MouseUp);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this.panelSch1);
            this.flowLayoutPanel1.Controls.Add(this.flowPnlDays);
            this.flowLayoutPanel1.Controls.Add(this.panelSch3_schctrl);
            this.flowLayoutPanel1.Controls.Add(this.pnlEmailNotification);
            this.flowLayoutPanel1.Controls.Add(this.panelSch5_schctrl);
            this.flowLayoutPanel1.Controls.Add(this.flowLayoutPanel4);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 123);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(900, 525);
            this.flowLayoutPanel1.TabIndex = 18;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // panelSch1
            // 
            this.panelSch1.AutoSize = true;
            this.panelSch1.BackColor = System.Drawing.Color.FromArgb(234, 241, 247);
            this.panelSch1.Controls.Add(this.label11_schctrl);
            this.panelSch1.Controls.Add(this.panel1);
            this.panelSch1.Controls.Add(this.pictBkpStartTimeHelp);
            this.panelSch1.Controls.Add(this.pnl_BackupsetName);
            this.panelSch1.Controls.Add(this.pictJobTimeDis);
            this.panelSch1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.panelSch1.ImeMode = System.Windows.Forms.ImeMode.On;
            this.panelSch1.Location = new System.Drawing.Point(20, 20);
            this.panelSch1.Margin = new System.Windows.Forms.Padding(20, 20, 20, 3);
            this.panelSch1.MinimumSize = new System.Drawing.Size(687, 47);
            this.panelSch1.Name = "panelSch1";
            this.panelSch1.Size = new System.Drawing.Size(687, 47);
            this.panelSch1.TabIndex = 10;
            // 
            // label11_schctrl
            // 
            this.label11_schctrl.AutoSize = true;
            this.label11_schctrl.BackColor = System.Drawing.Color.Transparent;
            this.label11_schctrl.Location = new System.Drawing.Point(20, 19);
            this.label11_schctrl.Margin = new System.Windows.Forms.Padding(20, 19, 2, 0);
            this.label11_schctrl.Name = "label11_schctrl";
            this.label11_schctrl.Size = new System.Drawing.Size(84, 15);
            this.label11_schctrl.TabIndex = 31;
            this.label11_schctrl.Text = "Job start time:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox1_ToHide);
            this.panel1.Controls.Add(this.DTPicker);
            this.panel1.Location = new System.Drawing.Point(109, 10);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(108, 29);
            this.panel1.TabIndex = 84;
            // 
            // pictureBox1_ToHide
            // 
            this.pictureBox1_ToHide.BackColor = System.Drawing.Color.White;
            this.pictureBox1_ToHide.Location = new System.Drawing.Point(85, 7);
            this.pictureBox1_ToHide.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
            this.pictureBox1_ToHide.Name = "pictureBox1_ToHide";
            this.pictureBox1_ToHide.Size = new System.Drawing.Size(20, 17);
            this.pictureBox1_ToHide.TabIndex = 33;
            this.pictureBox1_ToHide.TabStop = false;
            // 
            // DTPicker
            // 
            this.DTPicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.DTPicker.Location = new System.Drawing.Point(1, 5);
            this.DTPicker.Margin = new System.Windows.Forms.Padding(10, 10, 2, 3);
            this.DTPicker.Name = "DTPicker";
            this.DTPicker.ShowUpDown = true;
            this.DTPicker.Size = new System.Drawing.Size(105, 21);
            this.DTPicker.TabIndex = 32;
            this.DTPicker.Value = new System.DateTime(2012, 7, 19, 23, 45, 0, 0);
            this.DTPicker.EnabledChanged += new System.EventHandler(this.DTPicker_EnabledChanged);
            this.DTPicker.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DTPicker_KeyPress);
            this.DTPicker.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DTPicker_KeyUp);
            this.DTPicker.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DTPicker_MouseDown);
            this.DTPicker.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DTPicker_MouseUp);
            // 
            // pictBkpStartTimeHelp
            // 
            this.pictBkpStartTimeHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictBkpStartTimeHelp.Image = global::UserControls.Properties.Resources.ide_help12_1;
            this.pictBkpStartTimeHelp.Location = new System.Drawing.Point(223, 20);
            this.pictBkpStartTimeHelp.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
            this.pictBkpStartTimeHelp.Name = "pictBkpStartTimeHelp";
            this.pictBkpStartTimeHelp.Size = new System.Drawing.Size(11, 11);
            this.pictBkpStartTimeHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictBkpStartTimeHelp.TabIndex = 83;
            this.pictBkpStartTimeHelp.TabStop = false;
            this.pictBkpStartTimeHelp.Click += new System.EventHandler(this.SchHelpIcons_Click);
            this.pictBkpStartTimeHelp.MouseLeave += new System.EventHandler(this.SchHelpIcons_MouseLeave);
            // 
            // pnl_BackupsetName
            // 
            this.pnl_BackupsetName.AutoSize = true;
            this.pnl_BackupsetName.Controls.Add(this.lbl_Backupsetname_schctrl);
            this.pnl_BackupsetName.Controls.Add(this.cmbbox_Backupsetname);
            this.pnl_BackupsetName.Controls.Add(this.lbl_BkpsetType_schctrl);
            this.pnl_BackupsetName.Location = new System.Drawing.Point(255, 10);
            this.pnl_BackupsetName.Margin = new System.Windows.Forms.Padding(18, 10, 3, 3);
            this.pnl_BackupsetName.MinimumSize = new System.Drawing.Size(400, 29);
            this.pnl_BackupsetName.Name = "pnl_BackupsetName";
            this.pnl_BackupsetName.Size = new System.Drawing.Size(401, 29);
            this.pnl_BackupsetName.TabIndex = 35;
            this.pnl_BackupsetName.Visible = false;
            // 
            // lbl_Backupsetname_schctrl
            // 
            this.lbl_Backupsetname_schctrl.AutoSize = true;
            this.lbl_Backupsetname_schctrl.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Backupsetname_schctrl.Location = new System.Drawing.Point(2, 6);
            this.lbl_Backupsetname_schctrl.Margin = new System.Windows.Forms.Padding(2, 6, 2, 3);
            this.lbl_Backupsetname_schctrl.Name = "lbl_Backupsetname_schctrl";
            this.lbl_Backupsetname_schctrl.Size = new System.Drawing.Size(99, 15);
            this.lbl_Backupsetname_schctrl.TabIndex = 35;
            this.lbl_Backupsetname_schctrl.Text = "backupset name";
            // 
            // cmbbox_Backupsetname
            // 
            this.cmbbox_Backupsetname.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbbox_Backupsetname.DropDownWidth = 250;
            this.cmbbox_Backupsetname.FormattingEnabled = true;
            this.cmbbox_Backupsetname.Location = new System.Drawing.Point(109, 3);
            this.cmbbox_Backupsetname.Margin = new System.Windows.Forms.Padding(6, 3, 2, 3);
            this.cmbbox_Backupsetname.Name = "cmbbox_Backupsetname";
            this.cmbbox_Backupsetname.Size = new System.Drawing.Size(189, 23);
            this.cmbbox_Backupsetname.TabIndex = 34;
            this.cmbbox_Backupsetname.DropDown += new System.EventHandler(this.cmbbox_Backupsetname_DropDown);
            this.cmbbox_Backupsetname.SelectedIndexChanged += new System.EventHandler(this.cmbbox_Backupsetname_SelectedIndexChanged);
            this.cmbbox_Backupsetname.DropDownClosed += new System.EventHandler(this.cmbbox_Backupsetname_DropDownClosed);
            // 
            // lbl_BkpsetType_schctrl
            // 
            this.lbl_BkpsetType_schctrl.AutoSize = true;
            this.lbl_BkpsetType_schctrl.Location = new System.Drawing.Point(306, 6);
            this.lbl_BkpsetType_schctrl.Margin = new System.Windows.Forms.Padding(6, 6, 2, 3);
            this.lbl_BkpsetType_schctrl.Name = "lbl_BkpsetType_schctrl";
            this.lbl_BkpsetType_schctrl.Size = new System.Drawing.Size(93, 15);
            this.lbl_BkpsetType_schctrl.TabIndex = 85;
            this.lbl_BkpsetType_schctrl.Text = "[Online Backup]";
            // 
            // pictJobTimeDis
            // 
            this.pictJobTimeDis.BackColor = System.Drawing.Color.Transparent;
            this.pictJobTimeDis.Image = global::UserControls.Properties.Resources.lock_icon;
            this.pictJobTimeDis.Location = new System.Drawing.Point(669, 17);
            this.pictJobTimeDis.Margin = new System.Windows.Forms.Padding(10, 17, 3, 3);
            this.pictJobTimeDis.Name = "pictJobTimeDis";
            this.pictJobTimeDis.Size = new System.Drawing.Size(10, 12);
            this.pictJobTimeDis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictJobTimeDis.TabIndex = 85;
            this.pictJobTimeDis.TabStop = false;
            this.pictJobTimeDis.Visible = false;
            this.pictJobTimeDis.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.pictJobTimeDis.MouseLeave += new System.EventHandler(this.SchHelpIcons_MouseLeave);
            this.pictJobTimeDis.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // flowPnlDays
            // 
            this.flowPnlDays.AutoSize = true;
            this.flowPnlDays.BackColor = System.Drawing.Color.FromArgb(234, 241, 247);
            this.flowPnlDays.Controls.Add(this.flowPanelDailySchedule);
            this.flowPnlDays.Controls.Add(this.pictSchFreqDis);
            this.flowPnlDays.Controls.Add(this.Panel_DaysCheckBox);
            this.flowPnlDays.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowPnlDays.Location = new System.Drawing.Point(20, 80);
            this.flowPnlDays.Margin = new System.Windows.Forms.Padding(20, 10, 3, 3);
            this.flowPnlDays.MinimumSize = new System.Drawing.Size(687, 86);
            this.flowPnlDays.Name = "flowPnlDays";
            this.flowPnlDays.Size = new System.Drawing.Size(687, 86);
            this.flowPnlDays.TabIndex = 11;
            this.flowPnlDays.EnabledChanged += new System.EventHandler(this.flowPnlDays_EnabledChanged);
            // 
            // flowPanelDailySchedule
            // 
            this.flowPanelDailySchedule.BackColor = System.Drawing.Color.Transparent;
            this.flowPanelDailySchedule.Controls.Add(this.chkDaily_schctrl);
            this.flowPanelDailySchedule.Controls.Add(this.pictDailySchHelp);
            this.flowPanelDailySchedule.Location = new System.Drawing.Point(20, 10);
            this.flowPanelDailySchedule.Margin = new System.Windows.Forms.Padding(20, 10, 3, 1);
            this.flowPanelDailySchedule.Name = "flowPanelDailySchedule";
            this.flowPanelDailySchedule.Size = new System.Drawing.Size(514, 26);
            this.flowPanelDailySchedule.TabIndex = 85;
            // 
            // chkDaily_schctrl
            // 
            this.chkDaily_schctrl.AutoSize = true;
            this.chkDaily_schctrl.BackColor = System.Drawing.Color.Transparent;
            this.chkDaily_schctrl.Checked = true;
            this.chkDaily_schctrl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDaily_schctrl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkDaily_schctrl.Location = new System.Drawing.Point(2, 3);
            this.chkDaily_schctrl.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.chkDaily_schctrl.Name = "chkDaily_schctrl";
            this.chkDaily_schctrl.Size = new System.Drawing.Size(108, 19);
            this.chkDaily_schctrl.TabIndex = 16;
            this.chkDaily_schctrl.Text = "Daily Schedule";
            this.chkDaily_schctrl.UseVisualStyleBackColor = false;
            this.chkDaily_schctrl.CheckedChanged += new System.EventHandler(this.chkDaily_CheckedChanged);
            this.chkDaily_schctrl.Click += new System.EventHandler(this.chkDaily_Click);
            // 
            // pictDailySchHelp
            // 
            this.pictDailySchHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictDailySchHelp.Image = global::UserControls.Properties.Resources.ide_help12_1;
            this.pictDailySchHelp.Location = new System.Drawing.Point(115, 6);
            this.pictDailySchHelp.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.pictDailySchHelp.Name = "pictDailySchHelp";
            this.pictDailySchHelp.Size = new System.Drawing.Size(11, 11);
            this.pictDailySchHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictDailySchHelp.TabIndex = 84;
            this.pictDailySchHelp.TabStop = false;
            this.pictDailySchHelp.Click += new System.EventHandler(this.SchHelpIcons_Click);
            this.pictDailySchHelp.MouseLeave += new System.EventHandler(this.SchHelpIcons_MouseLeave);
            // 
            // pictSchFreqDis
            // 
            this.pictSchFreqDis.BackColor = System.Drawing.Color.Transparent;
            this.pictSchFreqDis.Image = global::UserControls.Properties.Resources.lock_icon;
            this.pictSchFreqDis.Location = new System.Drawing.Point(670, 38);
            this.pictSchFreqDis.Margin = new System.Windows.Forms.Padding(670, 1, 0, 1);
            this.pictSchFreqDis.Name = "pictSchFreqDis";
            this.pictSchFreqDis.Size = new System.Drawing.Size(10, 12);
            this.pictSchFreqDis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictSchFreqDis.TabIndex = 86;
            this.pictSchFreqDis.TabStop = false;
            this.pictSchFreqDis.Visible = false;
            this.pictSchFreqDis.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.pictSchFreqDis.MouseLeave += new System.EventHandler(this.SchHelpIcons_MouseLeave);
            this.pictSchFreqDis.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // Panel_DaysCheckBox
            // 
            this.Panel_DaysCheckBox.AutoSize = true;
            this.Panel_DaysCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.Panel_DaysCheckBox.Controls.Add(this.ChkBox_Monday_schctrl);
            this.Panel_DaysCheckBox.Controls.Add(this.ChkBox_Tuesday_schctrl);
            this.Panel_DaysCheckBox.Controls.Add(this.ChkBox_Wednesday_schctrl);
            this.Panel_DaysCheckBox.Controls.Add(this.ChkBox_Thursday_schctrl);
            this.Panel_DaysCheckBox.Controls.Add(this.ChkBox_Friday_schctrl);
            this.Panel_DaysCheckBox.Controls.Add(this.ChkBox_Saturday_schctrl);
            this.Panel_DaysCheckBox.Controls.Add(this.ChkBox_Sunday_schctrl);
            this.Panel_DaysCheckBox.Controls.Add(this.pictSelDayHelp);
            this.Panel_DaysCheckBox.Location = new System.Drawing.Point(20, 52);
            this.Panel_DaysCheckBox.Margin = new System.Windows.Forms.Padding(20, 1, 3, 3);
            this.Panel_DaysCheckBox.Name = "Panel_DaysCheckBox";
            this.Panel_DaysCheckBox.Size = new System.Drawing.Size(509, 25);
            this.Panel_DaysCheckBox.TabIndex = 17;
            this.Panel_DaysCheckBox.WrapContents = false;
            // 
            // ChkBox_Monday_schctrl
            // 
            this.ChkBox_Monday_schctrl.AutoSize = true;
            this.ChkBox_Monday_schctrl.BackColor = System.Drawing.Color.Transparent;
            this.ChkBox_Monday_schctrl.Checked = true;
            this.ChkBox_Monday_schctrl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChkBox_Monday_schctrl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ChkBox_Monday_schctrl.Location = new System.Drawing.Point(2, 3);
            this.ChkBox_Monday_schctrl.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.ChkBox_Monday_schctrl.Name = "ChkBox_Monday_schctrl";
            this.ChkBox_Monday_schctrl.Size = new System.Drawing.Size(49, 19);
            this.ChkBox_Monday_schctrl.TabIndex = 17;
            this.ChkBox_Monday_schctrl.Tag = "2";
            this.ChkBox_Monday_schctrl.Text = "Mon";
            this.ChkBox_Monday_schctrl.UseVisualStyleBackColor = false;
            this.ChkBox_Monday_schctrl.CheckedChanged += new System.EventHandler(this.ChkBoxWeeks_CheckedChanged);
            this.ChkBox_Monday_schctrl.Click += new System.EventHandler(this.ChkBox_Weeks_Click);
            // 
            // ChkBox_Tuesday_schctrl
            // 
            this.ChkBox_Tuesday_schctrl.AutoSize = true;
            this.ChkBox_Tuesday_schctrl.BackColor = System.Drawing.Color.Transparent;
            this.ChkBox_Tuesday_schctrl.Checked = true;
            this.ChkBox_Tuesday_schctrl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChkBox_Tuesday_schctrl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ChkBox_Tuesday_schctrl.Location = new System.Drawing.Point(78, 3);
            this.ChkBox_Tuesday_schctrl.Margin = new System.Windows.Forms.Padding(25, 3, 2, 3);
            this.ChkBox_Tuesday_schctrl.Name = "ChkBox_Tuesday_schctrl";
            this.ChkBox_Tuesday_schctrl.Size = new System.Drawing.Size(47, 19);
            this.ChkBox_Tuesday_schctrl.TabIndex = 18;
            this.ChkBox_Tuesday_schctrl.Tag = "3";
            this.ChkBox_Tuesday_schctrl.Text = "Tue";
            this.ChkBox_Tuesday_schctrl.UseVisualStyleBackColor = false;
            this.ChkBox_Tuesday_schctrl.CheckedChanged += new System.EventHandler(this.ChkBoxWeeks_CheckedChanged);
            this.ChkBox_Tuesday_schctrl.Click += new System.EventHandler(this.ChkBox_Weeks_Click);
            // 
            // ChkBox_Wednesday_schctrl
            // 
            this.ChkBox_Wednesday_schctrl.AutoSize = true;
            this.ChkBox_Wednesday_schctrl.BackColor = System.Drawing.Color.Transparent;
            this.ChkBox_Wednesday_schctrl.Checked = true;
            this.ChkBox_Wednesday_schctrl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChkBox_Wednesday_schctrl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ChkBox_Wednesday_schctrl.Location = new System.Drawing.Point(152, 3);
            this.ChkBox_Wednesday_schctrl.Margin = new System.Windows.Forms.Padding(25, 3, 2, 3);
            this.ChkBox_Wednesday_schctrl.Name = "ChkBox_Wednesday_schctrl";
            this.ChkBox_Wednesday_schctrl.Size = new System.Drawing.Size(51, 19);
            this.ChkBox_Wednesday_schctrl.TabIndex = 19;
            this.ChkBox_Wednesday_schctrl.Tag = "4";
            this.ChkBox_Wednesday_schctrl.Text = "Wed";
            this.ChkBox_Wednesday_schctrl.UseVisualStyleBackColor = false;
            this.ChkBox_Wednesday_schctrl.CheckedChanged += new System.EventHandler(this.ChkBoxWeeks_CheckedChanged);
            this.ChkBox_Wednesday_schctrl.Click += new System.EventHandler(this.ChkBox_Weeks_Click);
            // 
            // ChkBox_Thursday_schctrl
            // 
            this.ChkBox_Thursday_schctrl.AutoSize = true;
            this.ChkBox_Thursday_schctrl.BackColor = System.Drawing.Color.Transparent;
            this.ChkBox_Thursday_schctrl.Checked = true;
            this.ChkBox_Thursday_schctrl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChkBox_Thursday_schctrl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ChkBox_Thursday_schctrl.Location = new System.Drawing.Point(230, 3);
            this.ChkBox_Thursday_schctrl.Margin = new System.Windows.Forms.Padding(25, 3, 2, 3);
            this.ChkBox_Thursday_schctrl.Name = "ChkBox_Thursday_schctrl";
            this.ChkBox_Thursday_schctrl.Size = new System.Drawing.Size(47, 19);
            this.ChkBox_Thursday_schctrl.TabIndex = 20;
            this.ChkBox_Thursday_schctrl.Tag = "5";
            this.ChkBox_Thursday_schctrl.Text = "Thu";
            this.ChkBox_Thursday_schctrl.UseVisualStyleBackColor = false;
            this.ChkBox_Thursday_schctrl.CheckedChanged += new System.EventHandler(this.ChkBoxWeeks_CheckedChanged);
            this.ChkBox_Thursday_schctrl.Click += new System.EventHandler(this.ChkBox_Weeks_Click);
            // 
            // ChkBox_Friday_schctrl
            // 
            this.ChkBox_Friday_schctrl.AutoSize = true;
            this.ChkBox_Friday_schctrl.BackColor = System.Drawing.Color.Transparent;
            this.ChkBox_Friday_schctrl.Checked = true;
            this.ChkBox_Friday_schctrl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChkBox_Friday_schctrl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ChkBox_Friday_schctrl.Location = new System.Drawing.Point(304, 3);
            this.ChkBox_Friday_schctrl.Margin = new System.Windows.Forms.Padding(25, 3, 2, 3);
            this.ChkBox_Friday_schctrl.MaximumSize = new System.Drawing.Size(200, 0);
            this.ChkBox_Friday_schctrl.Name = "ChkBox_Friday_schctrl";
            this.ChkBox_Friday_schctrl.Size = new System.Drawing.Size(40, 19);
            this.ChkBox_Friday_schctrl.TabIndex = 21;
            this.ChkBox_Friday_schctrl.Tag = "6";
            this.ChkBox_Friday_schctrl.Text = "Fri";
            this.ChkBox_Friday_schctrl.UseVisualStyleBackColor = false;
            this.ChkBox_Friday_schctrl.CheckedChanged += new System.EventHandler(this.ChkBoxWeeks_CheckedChanged);
            this.ChkBox_Friday_schctrl.Click += new System.EventHandler(this.ChkBox_Weeks_Click);
            // 
            // ChkBox_Saturday_schctrl
            // 
            this.ChkBox_Saturday_schctrl.AutoSize = true;
            this.ChkBox_Saturday_schctrl.BackColor = System.Drawing.Color.Transparent;
            this.ChkBox_Saturday_schctrl.Checked = true;
            this.ChkBox_Saturday_schctrl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChkBox_Saturday_schctrl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ChkBox_Saturday_schctrl.Location = new System.Drawing.Point(371, 3);
            this.ChkBox_Saturday_schctrl.Margin = new System.Windows.Forms.Padding(25, 3, 2, 3);
            this.ChkBox_Saturday_schctrl.Name = "ChkBox_Saturday_schctrl";
            this.ChkBox_Saturday_schctrl.Size = new System.Drawing.Size(44, 19);
            this.ChkBox_Saturday_schctrl.TabIndex = 22;
            this.ChkBox_Saturday_schctrl.Tag = "7";
            this.ChkBox_Saturday_schctrl.Text = "Sat";
            this.ChkBox_Saturday_schctrl.UseVisualStyleBackColor = false;
            this.ChkBox_Saturday_schctrl.CheckedChanged += new System.EventHandler(this.ChkBoxWeeks_CheckedChanged);
            this.ChkBox_Saturday_schctrl.Click += new System.EventHandler(this.ChkBox_Weeks_Click);
            // 
            // ChkBox_Sunday_schctrl
            // 
            this.ChkBox_Sunday_schctrl.AutoSize = true;
            this.ChkBox_Sunday_schctrl.BackColor = System.Drawing.Color.Transparent;
            this.ChkBox_Sunday_schctrl.Checked = true;
            this.ChkBox_Sunday_schctrl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChkBox_Sunday_schctrl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ChkBox_Sunday_schctrl.Location = new System.Drawing.Point(442, 3);
            this.ChkBox_Sunday_schctrl.Margin = new System.Windows.Forms.Padding(25, 3, 2, 3);
            this.ChkBox_Sunday_schctrl.Name = "ChkBox_Sunday_schctrl";
            this.ChkBox_Sunday_schctrl.Size = new System.Drawing.Size(48, 19);
            this.ChkBox_Sunday_schctrl.TabIndex = 23;
            this.ChkBox_Sunday_schctrl.Tag = "1";
            this.ChkBox_Sunday_schctrl.Text = "Sun";
            this.ChkBox_Sunday_schctrl.UseVisualStyleBackColor = false;
            this.ChkBox_Sunday_schctrl.CheckedChanged += new System.EventHandler(this.ChkBoxWeeks_CheckedChanged);
            this.ChkBox_Sunday_schctrl.Click += new System.EventHandler(this.ChkBox_Weeks_Click);
            // 
            // pictSelDayHelp
            // 
            this.pictSelDayHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictSelDayHelp.Image = global::UserControls.Properties.Resources.ide_help12_1;
            this.pictSelDayHelp.Location = new System.Drawing.Point(495, 6);
            this.pictSelDayHelp.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.pictSelDayHelp.Name = "pictSelDayHelp";
            this.pictSelDayHelp.Size = new System.Drawing.Size(11, 11);
            this.pictSelDayHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictSelDayHelp.TabIndex = 84;
            this.pictSelDayHelp.TabStop = false;
            this.pictSelDayHelp.Click += new System.EventHandler(this.SchHelpIcons_Click);
            this.pictSelDayHelp.MouseLeave += new System.EventHandler(this.SchHelpIcons_MouseLeave);
            // 
            // panelSch3_schctrl
            // 
            this.panelSch3_schctrl.AutoSize = true;
            this.panelSch3_schctrl.BackColor = System.Drawing.Color.FromArgb(234, 241, 247);
            this.panelSch3_schctrl.Controls.Add(this.chkImmediate_schctrl);
            this.panelSch3_schctrl.Controls.Add(this.optHourly_schctrl);
            this.panelSch3_schctrl.Controls.Add(this.chkCutoffTime_schctrl);
            this.panelSch3_schctrl.Controls.Add(this.panel2);
            this.panelSch3_schctrl.Controls.Add(this.pictCutOffTimeHelp);
            this.panelSch3_schctrl.Controls.Add(this.pictCutOffDis);
            this.panelSch3_schctrl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.panelSch3_schctrl.Location = new System.Drawing.Point(20, 179);
            this.panelSch3_schctrl.Margin = new System.Windows.Forms.Padding(20, 10, 3, 3);
            this.panelSch3_schctrl.MinimumSize = new System.Drawing.Size(687, 46);
            this.panelSch3_schctrl.Name = "panelSch3_schctrl";
            this.panelSch3_schctrl.Size = new System.Drawing.Size(687, 46);
            this.panelSch3_schctrl.TabIndex = 35;
            // 
            // chkImmediate_schctrl
            // 
            this.chkImmediate_schctrl.AutoSize = true;
            this.chkImmediate_schctrl.BackColor = System.Drawing.Color.Transparent;
            this.chkImmediate_schctrl.Location = new System.Drawing.Point(20, 13);
            this.chkImmediate_schctrl.Margin = new System.Windows.Forms.Padding(20, 13, 2, 3);
            this.chkImmediate_schctrl.Name = "chkImmediate_schctrl";
            this.chkImmediate_schctrl.Size = new System.Drawing.Size(161, 19);
            this.chkImmediate_schctrl.TabIndex = 17;
            this.chkImmediate_schctrl.Text = "Start the job immediately";
            this.chkImmediate_schctrl.UseVisualStyleBackColor = false;
            this.chkImmediate_schctrl.CheckedChanged += new System.EventHandler(this.chkImmediate_CheckedChanged);
            this.chkImmediate_schctrl.EnabledChanged += new System.EventHandler(this.chkImmediate_schctrl_EnabledChanged);
            this.chkImmediate_schctrl.Click += new System.EventHandler(this.chkImmediate_Click);
            // 
            // optHourly_schctrl
            // 
            this.optHourly_schctrl.AutoSize = true;
            this.optHourly_schctrl.Location = new System.Drawing.Point(193, 13);
            this.optHourly_schctrl.Margin = new System.Windows.Forms.Padding(10, 13, 2, 3);
            this.optHourly_schctrl.Name = "optHourly_schctrl";
            this.optHourly_schctrl.Size = new System.Drawing.Size(119, 19);
            this.optHourly_schctrl.TabIndex = 18;
            this.optHourly_schctrl.Text = " Hourly Schedule";
            this.optHourly_schctrl.UseVisualStyleBackColor = true;
            this.optHourly_schctrl.CheckedChanged += new System.EventHandler(this.optHourly_CheckedChanged);
            this.optHourly_schctrl.EnabledChanged += new System.EventHandler(this.optHourly_schctrl_EnabledChanged);
            this.optHourly_schctrl.Click += new System.EventHandler(this.optHourly_Click);
            // 
            // chkCutoffTime_schctrl
            // 
            this.chkCutoffTime_schctrl.AutoSize = true;
            this.chkCutoffTime_schctrl.BackColor = System.Drawing.Color.Transparent;
            this.chkCutoffTime_schctrl.Location = new System.Drawing.Point(324, 13);
            this.chkCutoffTime_schctrl.Margin = new System.Windows.Forms.Padding(10, 13, 2, 3);
            this.chkCutoffTime_schctrl.Name = "chkCutoffTime_schctrl";
            this.chkCutoffTime_schctrl.Size = new System.Drawing.Size(93, 19);
            this.chkCutoffTime_schctrl.TabIndex = 26;
            this.chkCutoffTime_schctrl.Text = "Cut-off Time";
            this.chkCutoffTime_schctrl.UseVisualStyleBackColor = false;
            this.chkCutoffTime_schctrl.CheckStateChanged += new System.EventHandler(this.chkCutoffTime_CheckedChanged);
            this.chkCutoffTime_schctrl.EnabledChanged += new System.EventHandler(this.chkCutoffTime_EnabledChanged);
            this.chkCutoffTime_schctrl.Click += new System.EventHandler(this.chkCutoffTime_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pictureBox2_ToHide);
            this.panel2.Controls.Add(this.DTPCutoffTime);
            this.panel2.Location = new System.Drawing.Point(425, 6);
            this.panel2.Margin = new System.Windows.Forms.Padding(6, 6, 3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(104, 29);
            this.panel2.TabIndex = 35;
            // 
            // pictureBox2_ToHide
            // 
            this.pictureBox2_ToHide.BackColor = System.Drawing.Color.White;
            this.pictureBox2_ToHide.Location = new System.Drawing.Point(79, 7);
            this.pictureBox2_ToHide.Name = "pictureBox2_ToHide";
            this.pictureBox2_ToHide.Size = new System.Drawing.Size(20, 17);
            this.pictureBox2_ToHide.TabIndex = 34;
            this.pictureBox2_ToHide.TabStop = false;
            // 
            // DTPCutoffTime
            // 
            this.DTPCutoffTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.DTPCutoffTime.Location = new System.Drawing.Point(2, 5);
            this.DTPCutoffTime.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.DTPCutoffTime.Name = "DTPCutoffTime";
            this.DTPCutoffTime.ShowUpDown = true;
            this.DTPCutoffTime.Size = new System.Drawing.Size(100, 21);
            this.DTPCutoffTime.TabIndex = 27;
            this.DTPCutoffTime.Value = new System.DateTime(2012, 7, 19, 20, 0, 0, 0);
            this.DTPCutoffTime.ValueChanged += new System.EventHandler(this.DTPCutoffTime_ValueChanged);
            this.DTPCutoffTime.EnabledChanged += new System.EventHandler(this.DTPCutoffTime_EnabledChanged);
            // 
            // pictCutOffTimeHelp
            // 
            this.pictCutOffTimeHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictCutOffTimeHelp.Image = global::UserControls.Properties.Resources.ide_help12_1;
            this.pictCutOffTimeHelp.Location = new System.Drawing.Point(535, 15);
            this.pictCutOffTimeHelp.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.pictCutOffTimeHelp.Name = "pictCutOffTimeHelp";
            this.pictCutOffTimeHelp.Size = new System.Drawing.Size(11, 11);
            this.pictCutOffTimeHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictCutOffTimeHelp.TabIndex = 84;
            this.pictCutOffTimeHelp.TabStop = false;
            this.pictCutOffTimeHelp.Click += new System.EventHandler(this.SchHelpIcons_Click);
            this.pictCutOffTimeHelp.MouseLeave += new System.EventHandler(this.SchHelpIcons_MouseLeave);
            // 
            // pictCutOffDis
            // 
            this.pictCutOffDis.BackColor = System.Drawing.Color.Transparent;
            this.pictCutOffDis.Image = global::UserControls.Properties.Resources.lock_icon;
            this.pictCutOffDis.Location = new System.Drawing.Point(669, 15);
            this.pictCutOffDis.Margin = new System.Windows.Forms.Padding(120, 15, 3, 3);
            this.pictCutOffDis.Name = "pictCutOffDis";
            this.pictCutOffDis.Size = new System.Drawing.Size(10, 12);
            this.pictCutOffDis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictCutOffDis.TabIndex = 85;
            this.pictCutOffDis.TabStop = false;
            this.pictCutOffDis.Visible = false;
            this.pictCutOffDis.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.pictCutOffDis.MouseLeave += new System.EventHandler(this.SchHelpIcons_MouseLeave);
            this.pictCutOffDis.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // pnlEmailNotification
            // 
            this.pnlEmailNotification.AutoSize = true;
            this.pnlEmailNotification.BackColor = System.Drawing.Color.FromArgb(234, 241, 247);
            this.pnlEmailNotification.Controls.Add(this.flowPnlEmailNotification);
            this.pnlEmailNotification.Controls.Add(this.pictEmailDis);
            this.pnlEmailNotification.Controls.Add(this.flowLayoutPanel3);
            this.pnlEmailNotification.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pnlEmailNotification.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.pnlEmailNotification.Location = new System.Drawing.Point(20, 238);
            this.pnlEmailNotification.Margin = new System.Windows.Forms.Padding(20, 10, 3, 3);
            this.pnlEmailNotification.MinimumSize = new System.Drawing.Size(687, 74);
            this.pnlEmailNotification.Name = "pnlEmailNotification";
            this.pnlEmailNotification.Size = new System.Drawing.Size(687, 85);
            this.pnlEmailNotification.TabIndex = 13;
            this.pnlEmailNotification.WrapContents = false;
            this.pnlEmailNotification.EnabledChanged += new System.EventHandler(this.pnlEmailNotification_EnabledChanged);
            // 
            // flowPnlEmailNotification
            // 
            this.flowPnlEmailNotification.AutoSize = true;
            this.flowPnlEmailNotification.Controls.Add(this.ChkEmailNotification_schctrl);
            this.flowPnlEmailNotification.Controls.Add(this.rbnNotifyAlways_schctrl);
            this.flowPnlEmailNotification.Controls.Add(this.rbnNotifyFailure_schctrl);
            this.flowPnlEmailNotification.Controls.Add(this.pictEmailNotifyHelp);
            this.flowPnlEmailNotification.Location = new System.Drawing.Point(3, 3);
            this.flowPnlEmailNotification.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
            this.flowPnlEmailNotification.Name = "flowPnlEmailNotification";
            this.flowPnlEmailNotification.Size = new System.Drawing.Size(393, 30);
            this.flowPnlEmailNotification.TabIndex = 85;
            // 
            // ChkEmailNotification_schctrl
            // 
            this.ChkEmailNotification_schctrl.AutoSize = true;
            this.ChkEmailNotification_schctrl.BackColor = System.Drawing.Color.Transparent;
            this.ChkEmailNotification_schctrl.Location = new System.Drawing.Point(20, 8);
            this.ChkEmailNotification_schctrl.Margin = new System.Windows.Forms.Padding(20, 8, 2, 3);
            this.ChkEmailNotification_schctrl.Name = "ChkEmailNotification_schctrl";
            this.ChkEmailNotification_schctrl.Size = new System.Drawing.Size(120, 19);
            this.ChkEmailNotification_schctrl.TabIndex = 29;
            this.ChkEmailNotification_schctrl.Text = "Email notification";
            this.ChkEmailNotification_schctrl.UseVisualStyleBackColor = false;
            this.ChkEmailNotification_schctrl.CheckedChanged += new System.EventHandler(this.ChkEmailNotification_CheckedChanged);
            this.ChkEmailNotification_schctrl.Click += new System.EventHandler(this.ChkEmailNotification_Click);
            // 
            // rbnNotifyAlways_schctrl
            // 
            this.rbnNotifyAlways_schctrl.AutoSize = true;
            this.rbnNotifyAlways_schctrl.Enabled = false;
            this.rbnNotifyAlways_schctrl.Location = new System.Drawing.Point(162, 8);
            this.rbnNotifyAlways_schctrl.Margin = new System.Windows.Forms.Padding(20, 8, 3, 3);
            this.rbnNotifyAlways_schctrl.Name = "rbnNotifyAlways_schctrl";
            this.rbnNotifyAlways_schctrl.Size = new System.Drawing.Size(96, 19);
            this.rbnNotifyAlways_schctrl.TabIndex = 31;
            this.rbnNotifyAlways_schctrl.TabStop = true;
            this.rbnNotifyAlways_schctrl.Text = "Notify always";
            this.rbnNotifyAlways_schctrl.UseVisualStyleBackColor = true;
            this.rbnNotifyAlways_schctrl.CheckedChanged += new System.EventHandler(this.rbnNotifyAlways_CheckedChanged);
            // 
            // rbnNotifyFailure_schctrl
            // 
            this.rbnNotifyFailure_schctrl.AutoSize = true;
            this.rbnNotifyFailure_schctrl.Enabled = false;
            this.rbnNotifyFailure_schctrl.Location = new System.Drawing.Point(schHeight, 8);
            this.rbnNotifyFailure_schctrl.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.rbnNotifyFailure_schctrl.Name = "rbnNotifyFailure_schctrl";
            this.rbnNotifyFailure_schctrl.Size = new System.Drawing.Size(109, 19);
            this.rbnNotifyFailure_schctrl.TabIndex = 32;
            this.rbnNotifyFailure_schctrl.TabStop = true;
            this.rbnNotifyFailure_schctrl.Text = "Notify on failure";
            this.rbnNotifyFailure_schctrl.UseVisualStyleBackColor = true;
            // 
            // pictEmailNotifyHelp
            // 
            this.pictEmailNotifyHelp.BackColor = System.Drawing.Color.Transparent;
            this.pictEmailNotifyHelp.Image = global::UserControls.Properties.Resources.ide_help12_1;
            this.pictEmailNotifyHelp.Location = new System.Drawing.Point(379, 10);
            this.pictEmailNotifyHelp.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.pictEmailNotifyHelp.Name = "pictEmailNotifyHelp";
            this.pictEmailNotifyHelp.Size = new System.Drawing.Size(11, 11);
            this.pictEmailNotifyHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictEmailNotifyHelp.TabIndex = 85;
            this.pictEmailNotifyHelp.TabStop = false;
            this.pictEmailNotifyHelp.Click += new System.EventHandler(this.SchHelpIcons_Click);
            // 
            // pictEmailDis
            // 
            this.pictEmailDis.BackColor = System.Drawing.Color.Transparent;
            this.pictEmailDis.Image = global::UserControls.Properties.Resources.lock_icon;
            this.pictEmailDis.Location = new System.Drawing.Point(670, 35);
            this.pictEmailDis.Margin = new System.Windows.Forms.Padding(670, 1, 3, 1);
            this.pictEmailDis.Name = "pictEmailDis";
            this.pictEmailDis.Size = new System.Drawing.Size(10, 12);
            this.pictEmailDis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictEmailDis.TabIndex = 87;
            this.pictEmailDis.TabStop = false;
            this.pictEmailDis.Visible = false;
            this.pictEmailDis.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.pictEmailDis.MouseLeave += new System.EventHandler(this.SchHelpIcons_MouseLeave);
            this.pictEmailDis.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Controls.Add(this.txtEmailNotification);
            this.flowLayoutPanel3.Location = new System.Drawing.Point(3, 49);
            this.flowLayoutPanel3.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(451, 33);
            this.flowLayoutPanel3.TabIndex = 86;
            // 
            // txtEmailNotification
            // 
            this.txtEmailNotification.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtEmailNotification.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txtEmailNotification.Enabled = false;
            this.txtEmailNotification.ForeColor = System.Drawing.Color.Gray;
            this.txtEmailNotification.Location = new System.Drawing.Point(20, 3);
            this.txtEmailNotification.Margin = new System.Windows.Forms.Padding(20, 3, 2, 3);
            this.txtEmailNotification.Name = "txtEmailNotification";
            this.txtEmailNotification.Size = new System.Drawing.Size(373, 21);
            this.txtEmailNotification.TabIndex = 30;
            this.txtEmailNotification.Tag = "";
            this.txtEmailNotification.Text = "Example: test@mail.example;test@sample.example";
            this.txtEmailNotification.Click += new System.EventHandler(this.txtEmailNotification_Click);
            this.txtEmailNotification.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtEmailNotification_KeyDown);
            this.txtEmailNotification.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtEmailNotification_KeyUp);
            this.txtEmailNotification.Leave += new System.EventHandler(this.txtEmailNotification_Leave);
            // 
            // panelSch5_schctrl
            // 
            this.panelSch5_schctrl.AutoSize = true;
            this.panelSch5_schctrl.BackColor = System.Drawing.Color.FromArgb(234, 241, 247);
            this.panelSch5_schctrl.Controls.Add(this.flowPnlNotifyMeOnDesktop);
            this.panelSch5_schctrl.Controls.Add(this.flowPnlStartMissedBkp);
            this.panelSch5_schctrl.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelSch5_schctrl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.panelSch5_schctrl.Location = new System.Drawing.Point(20, 336);
            this.panelSch5_schctrl.Margin = new System.Windows.Forms.Padding(20, 10, 3, 3);
            this.panelSch5_schctrl.MinimumSize = new System.Drawing.Size(687, 86);
            this.panelSch5_schctrl.Name = "panelSch5_schctrl";
            this.panelSch5_schctrl.Size = new System.Drawing.Size(687, 86);
            this.panelSch5_schctrl.TabIndex = 85;
            // 
            // flowPnlNotifyMeOnDesktop
            // 
            this.flowPnlNotifyMeOnDesktop.Controls.Add(this.chkdesktop_schctrl);
            this.flowPnlNotifyMeOnDesktop.Controls.Add(this.pictNotifyOnDeskHelp_schctrl);
            this.flowPnlNotifyMeOnDesktop.Controls.Add(this.pictDeskNotiDis);
            this.flowPnlNotifyMeOnDesktop.Location = new System.Drawing.Point(20, 3);
            this.flowPnlNotifyMeOnDesktop.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.flowPnlNotifyMeOnDesktop.Name = "flowPnlNotifyMeOnDesktop";
            this.flowPnlNotifyMeOnDesktop.Size = new System.Drawing.Size(451, 27);
            this.flowPnlNotifyMeOnDesktop.TabIndex = 86;
            // 
            // chkdesktop_schctrl
            // 
            this.chkdesktop_schctrl.AutoSize = true;
            this.chkdesktop_schctrl.BackColor = System.Drawing.Color.Transparent;
            this.chkdesktop_schctrl.Checked = true;
            this.chkdesktop_schctrl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkdesktop_schctrl.Location = new System.Drawing.Point(0, 5);
            this.chkdesktop_schctrl.Margin = new System.Windows.Forms.Padding(0, 5, 2, 3);
            this.chkdesktop_schctrl.Name = "chkdesktop_schctrl";
            this.chkdesktop_schctrl.Size = new System.Drawing.Size(141, 19);
            this.chkdesktop_schctrl.TabIndex = 22;
            this.chkdesktop_schctrl.Text = "Notify me on desktop";
            this.chkdesktop_schctrl.UseVisualStyleBackColor = false;
            this.chkdesktop_schctrl.CheckedChanged += new System.EventHandler(this.chkdesktop_CheckedChanged);
            this.chkdesktop_schctrl.EnabledChanged += new System.EventHandler(this.chkdesktop_schctrl_EnabledChanged);
            this.chkdesktop_schctrl.Click += new System.EventHandler(this.chkdesktop_Click);
            // 
            // pictNotifyOnDeskHelp_schctrl
            // 
            this.pictNotifyOnDeskHelp_schctrl.BackColor = System.Drawing.Color.Transparent;
            this.pictNotifyOnDeskHelp_schctrl.Image = global::UserControls.Properties.Resources.ide_help12_1;
            this.pictNotifyOnDeskHelp_schctrl.Location = new System.Drawing.Point(146, 7);
            this.pictNotifyOnDeskHelp_schctrl.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.pictNotifyOnDeskHelp_schctrl.Name = "pictNotifyOnDeskHelp_schctrl";
            this.pictNotifyOnDeskHelp_schctrl.Size = new System.Drawing.Size(11, 11);
            this.pictNotifyOnDeskHelp_schctrl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictNotifyOnDeskHelp_schctrl.TabIndex = 84;
            this.pictNotifyOnDeskHelp_schctrl.TabStop = false;
            this.pictNotifyOnDeskHelp_schctrl.Click += new System.EventHandler(this.SchHelpIcons_Click);
            this.pictNotifyOnDeskHelp_schctrl.MouseLeave += new System.EventHandler(this.SchHelpIcons_MouseLeave);
            // 
            // pictDeskNotiDis
            // 
            this.pictDeskNotiDis.BackColor = System.Drawing.Color.Transparent;
            this.pictDeskNotiDis.Image = global::UserControls.Properties.Resources.lock_icon;
            this.pictDeskNotiDis.Location = new System.Drawing.Point(163, 7);
            this.pictDeskNotiDis.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.pictDeskNotiDis.Name = "pictDeskNotiDis";
            this.pictDeskNotiDis.Size = new System.Drawing.Size(10, 12);
            this.pictDeskNotiDis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictDeskNotiDis.TabIndex = 85;
            this.pictDeskNotiDis.TabStop = false;
            this.pictDeskNotiDis.Visible = false;
            this.pictDeskNotiDis.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.pictDeskNotiDis.MouseLeave += new System.EventHandler(this.SchHelpIcons_MouseLeave);
            this.pictDeskNotiDis.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // flowPnlStartMissedBkp
            // 
            this.flowPnlStartMissedBkp.Controls.Add(this.chkMissedBackup_schctrl);
            this.flowPnlStartMissedBkp.Controls.Add(this.pictMissedSchDis);
            this.flowPnlStartMissedBkp.Location = new System.Drawing.Point(20, 36);
            this.flowPnlStartMissedBkp.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.flowPnlStartMissedBkp.Name = "flowPnlStartMissedBkp";
            this.flowPnlStartMissedBkp.Size = new System.Drawing.Size(530, 32);
            this.flowPnlStartMissedBkp.TabIndex = 85;
            // 
            // chkMissedBackup_schctrl
            // 
            this.chkMissedBackup_schctrl.AutoSize = true;
            this.chkMissedBackup_schctrl.Location = new System.Drawing.Point(0, 10);
            this.chkMissedBackup_schctrl.Margin = new System.Windows.Forms.Padding(0, 10, 2, 3);
            this.chkMissedBackup_schctrl.Name = "chkMissedBackup_schctrl";
            this.chkMissedBackup_schctrl.Size = new System.Drawing.Size(444, 19);
            this.chkMissedBackup_schctrl.TabIndex = 24;
            this.chkMissedBackup_schctrl.Text = "Start the missed scheduled backup / restore when the computer is turned on";
            this.chkMissedBackup_schctrl.UseVisualStyleBackColor = true;
            this.chkMissedBackup_schctrl.EnabledChanged += new System.EventHandler(this.chkMissedBackup_schctrl_EnabledChanged);
            this.chkMissedBackup_schctrl.Click += new System.EventHandler(this.chkMissedBackup_Click);
            // 
            // pictMissedSchDis
            // 
            this.pictMissedSchDis.BackColor = System.Drawing.Color.Transparent;
            this.pictMissedSchDis.Image = global::UserControls.Properties.Resources.lock_icon;
            this.pictMissedSchDis.Location = new System.Drawing.Point(449, 12);
            this.pictMissedSchDis.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
            this.pictMissedSchDis.Name = "pictMissedSchDis";
            this.pictMissedSchDis.Size = new System.Drawing.Size(10, 12);
            this.pictMissedSchDis.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictMissedSchDis.TabIndex = 47;
            this.pictMissedSchDis.TabStop = false;
            this.pictMissedSchDis.Visible = false;
            this.pictMissedSchDis.Click += new System.EventHandler(this.LockIconsClickOrHover);
            this.pictMissedSchDis.MouseLeave += new System.EventHandler(this.SchHelpIcons_MouseLeave);
            this.pictMissedSchDis.MouseHover += new System.EventHandler(this.LockIconsClickOrHover);
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.AutoSize = true;
            this.flowLayoutPanel4.Controls.Add(this.lbl_ManageAllSch_schctrl);
            this.flowLayoutPanel4.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel4.Location = new System.Drawing.Point(20, 428);
            this.flowLayoutPanel4.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.flowLayoutPanel4.MaximumSize = new System.Drawing.Size(686, 0);
            this.flowLayoutPanel4.MinimumSize = new System.Drawing.Size(686, 0);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.Size = new System.Drawing.Size(686, 15);
            this.flowLayoutPanel4.TabIndex = 86;
            // 
            // lbl_ManageAllSch_schctrl
            // 
            this.lbl_ManageAllSch_schctrl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lbl_ManageAllSch_schctrl.AutoSize = true;
            this.lbl_ManageAllSch_schctrl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl_ManageAllSch_schctrl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_ManageAllSch_schctrl.ForeColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.lbl_ManageAllSch_schctrl.Location = new System.Drawing.Point(453, 0);
            this.lbl_ManageAllSch_schctrl.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
            this.lbl_ManageAllSch_schctrl.Name = "lbl_ManageAllSch_schctrl";
            this.lbl_ManageAllSch_schctrl.Size = new System.Drawing.Size(213, 15);
            this.lbl_ManageAllSch_schctrl.TabIndex = 16;
            this.lbl_ManageAllSch_schctrl.Text = "View and manage all scheduled jobs ";
            this.lbl_ManageAllSch_schctrl.Visible = false;
            this.lbl_ManageAllSch_schctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbl_ManageAllSch_MouseDown);
            this.lbl_ManageAllSch_schctrl.MouseLeave += new System.EventHandler(this.lbl_ManageAllSch_MouseLeave);
            this.lbl_ManageAllSch_schctrl.MouseHover += new System.EventHandler(this.lbl_ManageAllSch_MouseHover);
            this.lbl_ManageAllSch_schctrl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbl_ManageAllSch_MouseUp);
            // 
            // bufferedFlowLayoutPanel1
            // 
            this.bufferedFlowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.bufferedFlowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.bufferedFlowLayoutPanel1.Controls.Add(this.cstbtnSaveChanges);
            this.bufferedFlowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.bufferedFlowLayoutPanel1.Location = new System.Drawing.Point(2, 660);
            this.bufferedFlowLayoutPanel1.MinimumSize = new System.Drawing.Size(686, 0);
            this.bufferedFlowLayoutPanel1.Name = "bufferedFlowLayoutPanel1";
            this.bufferedFlowLayoutPanel1.Size = new System.Drawing.Size(900, 40);
            this.bufferedFlowLayoutPanel1.TabIndex = 87;
            // 
            // cstbtnSaveChanges
            // 
            this.cstbtnSaveChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cstbtnSaveChanges.AutoSize = true;
            this.cstbtnSaveChanges.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cstbtnSaveChanges.BackColor = System.Drawing.Color.Transparent;
            this.cstbtnSaveChanges.BorderThicknes = 0;
            this.cstbtnSaveChanges.CornerRadius.All = 4;
            this.cstbtnSaveChanges.CornerRadius.BottomLeft = 4;
            this.cstbtnSaveChanges.CornerRadius.BottomRight = 4;
            this.cstbtnSaveChanges.CornerRadius.TopLeft = 4;
            this.cstbtnSaveChanges.CornerRadius.TopRight = 4;
            this.cstbtnSaveChanges.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.cstbtnSaveChanges.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.cstbtnSaveChanges.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.cstbtnSaveChanges.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.cstbtnSaveChanges.CustomStyle.EndPoint1 = 0;
            this.cstbtnSaveChanges.CustomStyle.EndPoint2 = 0;
            this.cstbtnSaveChanges.CustomStyle.HasMultiColor = false;
            this.cstbtnSaveChanges.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.cstbtnSaveChanges.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(22, 144, 196);
            this.cstbtnSaveChanges.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.cstbtnSaveChanges.FlatAppearance.BorderSize = 0;
            this.cstbtnSaveChanges.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.cstbtnSaveChanges.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.cstbtnSaveChanges.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cstbtnSaveChanges.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cstbtnSaveChanges.ForeColor = System.Drawing.Color.White;
            this.cstbtnSaveChanges.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.cstbtnSaveChanges.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.cstbtnSaveChanges.ImageStyle.ShowImage = false;
            this.cstbtnSaveChanges.Location = new System.Drawing.Point(776, 3);
            this.cstbtnSaveChanges.Margin = new System.Windows.Forms.Padding(3, 3, 15, 3);
            this.cstbtnSaveChanges.Name = "cstbtnSaveChanges";
            this.cstbtnSaveChanges.Size = new System.Drawing.Size(109, 26);
            this.cstbtnSaveChanges.TabIndex = 17;
            this.cstbtnSaveChanges.Text = "&Save Changes";
            this.cstbtnSaveChanges.UseVisualStyleBackColor = false;
            this.cstbtnSaveChanges.Click += new System.EventHandler(this.cstbtnSaveChanges_Click);
            // 
            // SchControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelSch6);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.optMonthly);
            this.Controls.Add(this.DTPMonthly);
            this.Controls.Add(this.bufferedFlowLayoutPanel1);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "SchControl";
            this.Size = new System.Drawing.Size(900, 700);
            this.Load += new System.EventHandler(this.SchControl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SchControl_Paint);
            this.Resize += new System.EventHandler(this.SchControl_Resize);
            this.Menu_ManageSchList.ResumeLayout(false);
            this.panelSch6.ResumeLayout(false);
            this.pnl_SchOperations_schctrl.ResumeLayout(false);
            this.pnl_SchOperations_schctrl.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panelSch1.ResumeLayout(false);
            this.panelSch1.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1_ToHide)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpStartTimeHelp)).EndInit();
            this.pnl_BackupsetName.ResumeLayout(false);
            this.pnl_BackupsetName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictJobTimeDis)).EndInit();
            this.flowPnlDays.ResumeLayout(false);
            this.flowPnlDays.PerformLayout();
            this.flowPanelDailySchedule.ResumeLayout(false);
            this.flowPanelDailySchedule.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictDailySchHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictSchFreqDis)).EndInit();
            this.Panel_DaysCheckBox.ResumeLayout(false);
            this.Panel_DaysCheckBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictSelDayHelp)).EndInit();
            this.panelSch3_schctrl.ResumeLayout(false);
            this.panelSch3_schctrl.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2_ToHide)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictCutOffTimeHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictCutOffDis)).EndInit();
            this.pnlEmailNotification.ResumeLayout(false);
            this.pnlEmailNotification.PerformLayout();
            this.flowPnlEmailNotification.ResumeLayout(false);
            this.flowPnlEmailNotification.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictEmailNotifyHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictEmailDis)).EndInit();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.panelSch5_schctrl.ResumeLayout(false);
            this.flowPnlNotifyMeOnDesktop.ResumeLayout(false);
            this.flowPnlNotifyMeOnDesktop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictNotifyOnDeskHelp_schctrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictDeskNotiDis)).EndInit();
            this.flowPnlStartMissedBkp.ResumeLayout(false);
            this.flowPnlStartMissedBkp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictMissedSchDis)).EndInit();
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel4.PerformLayout();
            this.bufferedFlowLayoutPanel1.ResumeLayout(false);
            this.bufferedFlowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
