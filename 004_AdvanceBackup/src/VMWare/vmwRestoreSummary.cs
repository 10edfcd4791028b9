/*
 * Builds a borderless dialog that lists restored and failed virtual machines. The constructor
 * calls InitializeComponent first, then fills both lists and sets each label with its count. The
 * failed section is hidden when nothing failed, and OK closes the dialog with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IDComponent.AppResource;
using UserControls;

namespace AdvanceBackup.VMware
{
    /// <summary>
    /// Summary shown when a VMware restore ends: the virtual machines restored and those that
    /// failed.
    /// </summary>
    public class vmwRestoreSummary : RoundEdgedForm
    {
        private Label lblTitle;
        private Label lblSucceeded;
        private ListBox lstSucceeded;
        private Label lblFailed;
        private ListBox lstFailed;
        private CustomButton btnOK;

        public vmwRestoreSummary(List<string> succeededVMs, List<string> failedVMs)
        {
            InitializeComponent();
            // Both arguments must be non-null, because ToArray is called on them. An empty list
            // leaves its box empty and its label showing "(0)".
            lstSucceeded.Items.AddRange(succeededVMs.ToArray());
            lstFailed.Items.AddRange(failedVMs.ToArray());
            lblSucceeded.Text = string.Format("Restored successfully ({0}):", succeededVMs.Count);
            lblFailed.Text = string.Format("Failed ({0}):", failedVMs.Count);
            lblFailed.Visible = lstFailed.Visible = failedVMs.Count > 0;
        }

        private void InitializeComponent()
        {
            lblTitle = new Label { AutoSize = true, Location = new Point(12, 9), Text = "VMware restore summary" };
            lblTitle.Font = new Font("Arial", 16F, FontStyle.Bold, GraphicsUnit.Pixel);
            lblTitle.ForeColor = Color.FromArgb(0, 113, 188);
            lblSucceeded = new Label { AutoSize = true, Location = new Point(13, 45) };
            lstSucceeded = new ListBox { Location = new Point(16, 65), Size = new Size(368, 95) };
            lblFailed = new Label { AutoSize = true, Location = new Point(13, 170) };
            lstFailed = new ListBox { Location = new Point(16, 190), Size = new Size(368, 95) };
            btnOK = new CustomButton { Location = new Point(299, 300), Size = new Size(85, 28), Text = "OK", DialogResult = DialogResult.OK };

            BackColor = AppColors.APP_BACKGRND;
            ClientSize = new Size(400, 340);
            Controls.AddRange(new Control[] { lblTitle, lblSucceeded, lstSucceeded, lblFailed, lstFailed, btnOK });
            Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            FormBorderStyle = FormBorderStyle.None;
            AcceptButton = btnOK;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Name = "vmwRestoreSummary";
        }
    }
}
