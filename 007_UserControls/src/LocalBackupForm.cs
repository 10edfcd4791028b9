/*
 * A borderless modal dialog for picking files and folders to back up from a CustomTreeView. The
 * caller sets SelectedFiles before the form loads, because Load reads its Count. The tree's change
 * events decide whether OK is enabled. OK copies the tree's items into SelectedFiles and returns
 * DialogResult.OK. Excluding an item from the tree saves the exclusion, sends a scheduled-backup
 * request over TCP and refreshes the excluded-item lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using IDComponent;
using IDComponent.Utility;
using UserControls.Utility;

namespace UserControls
{
    public class LocalBackupForm : RoundEdgedForm
    {
        /// <summary>
        /// Win32 message and hit-test codes; sending them together makes a press on the client area
        /// act like a press on the title bar.
        /// </summary>
        const int WM_NCLBUTTONDOWN = 0xA1;
        const int HT_CAPTION = 0x2;

        [DllImportAttribute("user32.dll")]
        static extern int SendMessage(IntPtr hWnd,
                         int Msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        static extern bool ReleaseCapture();
        private ExtendedList<string> _selectedFiles;
        /// <summary>
        /// Becomes true in Load when the form opens with a selection, and nothing resets it
        /// afterwards.
        /// </summary>
        private bool isBtnEnabledAtLoad = false;

        private IContainer components;
        private PictureBox pic_Close;
        private CustomTreeView customTreeView1;
        private Label lblSelectFilesForBkp;
        private CustomButton btnOk;
        private CustomButton btnCancel_LocalBkp;

        public LocalBackupForm()
        {
            InitializeComponent();

            // This runs after InitializeComponent, so it replaces the background colour the
            // designer code sets.
            this.BackColor = IDComponent.AppResource.AppColors.APP_BACKGRND;
            customTreeView1.ItemsAddedRemvdFrmTreeView += new EventHandler<EventArgs>(customTreeView1_ItemsAddedRemvdFrmTreeView);

            // For en-US the designer's English text is kept unchanged.
            if (IDComponent.Localization.LocalizationResourceManager.Instance.UserChosenLanguage != "en-US")
	        {
                LocalizationUtility.RenderControls(this);
	        }
            customTreeView1.AddOrRemoveExcludeItem += new EventHandler<ExcludeItemEventArgs>(customTreeView1_AddOrRemoveExcludeItem);
        }

        public LocalBackupForm(string bkpSetName,string userName,Dictionary<string, DriveType> drivesInfo)
        {
            // These are static members of the CustomTreeView type, shared by every tree view, and
            // they are assigned before InitializeComponent creates customTreeView1.
            CustomTreeView.BackupSetName = bkpSetName;
            CustomTreeView.UserName = userName;
            CustomTreeView.DrivesInfo = drivesInfo;

            InitializeComponent();

            this.BackColor = IDComponent.AppResource.AppColors.APP_BACKGRND;
            customTreeView1.ItemsAddedRemvdFrmTreeView += new EventHandler<EventArgs>(customTreeView1_ItemsAddedRemvdFrmTreeView);

            if (IDComponent.Localization.LocalizationResourceManager.Instance.UserChosenLanguage != "en-US")
            {
                LocalizationUtility.RenderControls(this);
            }
            customTreeView1.AddOrRemoveExcludeItem += new EventHandler<ExcludeItemEventArgs>(customTreeView1_AddOrRemoveExcludeItem);
        }

        public void UpdateEnumRunningStatus(bool isEnumRunning)
        {
            customTreeView1.IsEnumRunning = isEnumRunning;
        }

        public void UpdateBackusetName(string backupsetName)
        {
            CustomTreeView.BackupSetName = backupsetName;
        }

        void customTreeView1_AddOrRemoveExcludeItem(object sender, ExcludeItemEventArgs e)
        {
            // The exclusion is saved first, then a single scheduled backup is requested, then the
            // in-memory exclusion lists are reloaded.
            new Util(Util.GetLocalPath(), Application.StartupPath).AddItemExcludeList(e.FileOrFolder, e.Item);
            IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(new IDComponent.TCP.TCPCommand(IDComponent.TCP.Commands.SINGLE_SCHEDULED_BACKUP_REQUEST, string.Empty));
            IDComponent.MFTEnumeration.ExcludedItems.Instance.RefreshExcludedItemsLists();
        }

        void customTreeView1_ItemsAddedRemvdFrmTreeView(object sender, EventArgs e)
        {
            // While isBtnEnabledAtLoad is true, OK never gets disabled. For example, a form opened
            // with 2 files still lets the user confirm after removing both.
            if (customTreeView1.Items.Count > 0 || isBtnEnabledAtLoad)
            {
                if (!btnOk.Enabled)
                {
                    btnOk.Enabled = true;
                    btnOk.Select();
                }
            }
            else if (customTreeView1.Items.Count == 0 && btnOk.Enabled && !isBtnEnabledAtLoad)
            {
                btnOk.Enabled = false;
            }
        }


        /// <summary>
        /// Items are added one at a time, so a path that throws is traced and skipped while the
        /// rest are still added.
        /// </summary>
        public void customTreeView1_MappedDriveItemsAdded(List<string> mapped_items)
        {
            Util util = new Util(Util.GetLocalPath(), Application.StartupPath);
            string exception_string = string.Empty;
            foreach (string item in mapped_items)
            {
                try
                {
                    exception_string = item;
                    customTreeView1.Items.Add(item);
                }
                catch (Exception)
                {
                    util.Write_Trace("Error while accessing the path : " + exception_string);
                }
            }
        }

        public ExtendedList<string> SelectedFiles
        {

            get
            {
                return _selectedFiles;
            }
            set
            {
                _selectedFiles = value;
                // The setter also pushes the list into the tree view so it shows the current
                // selection.
                customTreeView1.Items = _selectedFiles;
            }
        }

        private void pic_Close_Click(object sender, EventArgs e)
        {
            // The tree's cancel flag is set before closing, as it is in the OK and Cancel
            // handlers.
            customTreeView1.CancelExpandThreads = true;
            Close();
        }

        private void LocalBackupForm_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Releasing the mouse capture first lets the fake caption press start a window
                // drag of this borderless form.
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch (Exception)
            {

                throw;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing ends the dialog with DialogResult.Cancel, because this button's DialogResult
            // is Cancel.
            customTreeView1.CancelExpandThreads = true;
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            customTreeView1.CancelExpandThreads = true;
            // The "This PC" entry is removed so it is never part of the returned selection.
            if(customTreeView1.Items.Contains("This PC"))
            {
                customTreeView1.Items.Remove("This PC");
            }
            // A copy is taken so that the Clear in FormClosing, which runs after this handler,
            // does not empty the list handed back to the caller. The result is set only then:
            // Mono closes a modal form as soon as its DialogResult is set.
            _selectedFiles = new ExtendedList<string>(customTreeView1.Items);
            this.DialogResult = DialogResult.OK;
        }

        private void LocalBackupForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen borderPen = new Pen(IDComponent.AppResource.AppColors.POPUP_BORDER);
            borderPen.Width = 1f;
            // Width - 1 and Height - 1 keep the 1-pixel border inside the form; at a width of 646,
            // the right edge is drawn at x = 645.
            g.DrawRectangle(borderPen, 0, 0, this.Width - 1, this.Height - 1);
        }

        private void LocalBackupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (customTreeView1.Items != null)
            {
                customTreeView1.Items.Clear();
                GC.Collect(); // explicitly calling GC for clean up of allocations
            }
        }

        private void LocalBackupForm_Load(object sender, EventArgs e)
        {
            // A null SelectedFiles would throw here, so it must be set before the form is shown.
            if (SelectedFiles.Count == 0)
            {
                btnOk.Enabled = false;
            }
            else
            {
                isBtnEnabledAtLoad = true;
            }
        }

        /// <summary>
        /// Gives the focused button a darker blue; btnLeave restores the lighter one.
        /// </summary>
        private void btnEnter(object sender, EventArgs e)
        {
            (sender as UserControls.CustomButton).CustomStyle.NormalColor = Color.FromArgb(0, 113, 188);
        }

        private void btnLeave(object sender, EventArgs e)
        {
            (sender as UserControls.CustomButton).CustomStyle.NormalColor = Color.FromArgb(83, 145, 194);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tree starts with an empty list, which the SelectedFiles setter later replaces.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LocalBackupForm));
            ExtendedList<string> treeItems = new ExtendedList<string>();
            this.pic_Close = new PictureBox();
            this.customTreeView1 = new CustomTreeView();
            this.lblSelectFilesForBkp = new Label();
            this.btnOk = new CustomButton();
            this.btnCancel_LocalBkp = new CustomButton();
            ((ISupportInitialize)(this.pic_Close)).BeginInit();
            this.SuspendLayout();
            // 
            // pic_Close
            // 
            this.pic_Close.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pic_Close.BackColor = Color.Transparent;
            this.pic_Close.Image = ((Image)(resources.GetObject("pic_Close.Image")));
            this.pic_Close.Location = new Point(625, 16);
            this.pic_Close.Name = "pic_Close";
            this.pic_Close.Size = new Size(9, 10);
            this.pic_Close.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pic_Close.TabIndex = 43;
            this.pic_Close.TabStop = false;
            this.pic_Close.Click += new EventHandler(this.pic_Close_Click);
            // 
            // customTreeView1
            // 
            this.customTreeView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.customTreeView1.CancelExpandThreads = false;
            this.customTreeView1.Items = treeItems;
            this.customTreeView1.Location = new Point(20, 75);
            this.customTreeView1.Name = "customTreeView1";
            this.customTreeView1.Size = new Size(607, 379);
            this.customTreeView1.TabIndex = 50;
            // 
            // lblSelectFilesForBkp
            // 
            this.lblSelectFilesForBkp.AutoSize = true;
            this.lblSelectFilesForBkp.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectFilesForBkp.ForeColor = Color.FromArgb(0, 113, 188);
            this.lblSelectFilesForBkp.Location = new Point(18, 14);
            this.lblSelectFilesForBkp.Name = "lblSelectFilesForBkp";
            this.lblSelectFilesForBkp.Size = new Size(227, 20);
            this.lblSelectFilesForBkp.TabIndex = 51;
            this.lblSelectFilesForBkp.Text = "Select files / folders for Backup";
            // 
            // btnOk
            // 
            this.btnOk.AutoSize = true;
            this.btnOk.BackColor = Color.Transparent;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnOk.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
            this.btnOk.ForeColor = Color.White;
            this.btnOk.Location = new Point(437, 463);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(88, 30);
            this.btnOk.TabIndex = 52;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnOk.Enter += new EventHandler(this.btnEnter);
            this.btnOk.Leave += new EventHandler(this.btnLeave);
            // 
            // btnCancel_LocalBkp
            // 
            this.btnCancel_LocalBkp.AutoSize = true;
            this.btnCancel_LocalBkp.BackColor = Color.Transparent;
            this.btnCancel_LocalBkp.DialogResult = DialogResult.Cancel;
            this.btnCancel_LocalBkp.FlatAppearance.BorderSize = 0;
            this.btnCancel_LocalBkp.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnCancel_LocalBkp.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnCancel_LocalBkp.FlatStyle = FlatStyle.Flat;
            this.btnCancel_LocalBkp.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
            this.btnCancel_LocalBkp.ForeColor = Color.White;
            this.btnCancel_LocalBkp.Location = new Point(539, 463);
            this.btnCancel_LocalBkp.Name = "btnCancel_LocalBkp";
            this.btnCancel_LocalBkp.Size = new Size(88, 30);
            this.btnCancel_LocalBkp.TabIndex = 52;
            this.btnCancel_LocalBkp.Text = "&Cancel";
            this.btnCancel_LocalBkp.UseVisualStyleBackColor = false;
            this.btnCancel_LocalBkp.Click += new EventHandler(this.btnCancel_Click);
            this.btnCancel_LocalBkp.Enter += new EventHandler(this.btnEnter);
            this.btnCancel_LocalBkp.Leave += new EventHandler(this.btnLeave);
            // 
            // LocalBackupForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(251, 253, 254);
            this.CancelButton = this.btnCancel_LocalBkp;
            this.ClientSize = new Size(646, 510);
            this.Controls.Add(this.btnCancel_LocalBkp);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblSelectFilesForBkp);
            this.Controls.Add(this.customTreeView1);
            this.Controls.Add(this.pic_Close);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LocalBackupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormClosing += new FormClosingEventHandler(this.LocalBackupForm_FormClosing);
            this.Load += new EventHandler(this.LocalBackupForm_Load);
            this.Paint += new PaintEventHandler(this.LocalBackupForm_Paint);
            this.MouseDown += new MouseEventHandler(this.LocalBackupForm_MouseDown);
            ((ISupportInitialize)(this.pic_Close)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
