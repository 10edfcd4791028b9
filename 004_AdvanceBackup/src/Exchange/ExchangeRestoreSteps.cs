/*
 * Shows a borderless dialog that lists the steps to take on an Exchange server around a restore to
 * the original location. The constructor fixes the mode. With isBeforeRestore, both OK and Cancel
 * are shown. Otherwise only one button is shown, captioned Close, which still returns
 * DialogResult.OK. OnLoad picks the step text from ExchVersion, so ExchVersion has to be set
 * before the form is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IDComponent.AppResource;
using UserControls;

namespace AdvanceBackup.Exchange
{
    /// <summary>
    /// The steps to take on the Exchange server before databases are restored to their original
    /// location. Opened before a restore it asks to go on (OK) or not (Cancel); opened from the
    /// restore hints it only shows the steps.
    /// </summary>
    public class ExchangeRestoreSteps : RoundEdgedForm
    {
        private readonly bool isBeforeRestore;
        private Label lblTitle;
        private Label lblSteps;
        private CustomButton btnOK;
        private CustomButton btnCancel;

        public ExchangeRestoreSteps(bool isBeforeRestore)
        {
            this.isBeforeRestore = isBeforeRestore;
            InitializeComponent();
            btnCancel.Visible = isBeforeRestore;
            btnOK.Text = isBeforeRestore ? "OK" : "Close";
        }

        /// <summary>
        /// The Exchange version (2000, 2003, 2007, 2010 or 2013) whose steps are shown.
        /// </summary>
        public long ExchVersion { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only 2010 and 2013 get the Management Console and shell cmdlet steps. Any other
            // value, including the default 0, gets the System Manager steps.
            if (ExchVersion == 2010 || ExchVersion == 2013)
            {
                lblSteps.Text = "1. In the Exchange Management Console open the properties of each database to restore and check "
                    + "\"This database can be overwritten by a restore\" (Set-MailboxDatabase -AllowFileRestore $true).\r\n\r\n"
                    + "2. Dismount the databases to restore (Dismount-Database).\r\n\r\n"
                    + "3. After the restore, mount the databases again (Mount-Database).";
            }
            else
            {
                lblSteps.Text = "1. In Exchange System Manager open the properties of each store to restore and check "
                    + "\"This database can be overwritten by a restore\" on the Database tab.\r\n\r\n"
                    + "2. Dismount the stores to restore.\r\n\r\n"
                    + "3. After the restore, mount the stores again.";
            }
            lblTitle.Text = isBeforeRestore ? "Before you restore" : "Exchange Server restore steps";
        }

        private void InitializeComponent()
        {
            lblTitle = new Label { AutoSize = true, Location = new Point(12, 9) };
            lblTitle.Font = new Font("Arial", 16F, FontStyle.Bold, GraphicsUnit.Pixel);
            lblTitle.ForeColor = Color.FromArgb(0, 113, 188);
            lblSteps = new Label { Location = new Point(14, 45), Size = new Size(372, 170) };
            btnOK = new CustomButton { Location = new Point(210, 225), Size = new Size(85, 28), DialogResult = DialogResult.OK };
            btnCancel = new CustomButton { Location = new Point(301, 225), Size = new Size(85, 28), Text = "Cancel", DialogResult = DialogResult.Cancel };

            BackColor = AppColors.APP_BACKGRND;
            ClientSize = new Size(400, 265);
            Controls.AddRange(new Control[] { lblTitle, lblSteps, btnOK, btnCancel });
            Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            FormBorderStyle = FormBorderStyle.None;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Name = "ExchangeRestoreSteps";
        }
    }
}
