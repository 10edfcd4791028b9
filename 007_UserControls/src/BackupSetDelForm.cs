/*
 * Shows a borderless confirmation dialog that lists the path of each given item. Yes and No carry
 * DialogResult values, so either closes the form with that result, and Enter and Escape act as Yes
 * and No.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IDComponent.AppResource;

namespace UserControls
{
    /// <summary>
    /// Asks before several items are removed from a backup set: lists their paths and closes
    /// with Yes to remove them or No to keep them.
    /// </summary>
    public class BackupSetDelForm : RoundEdgedForm
    {
        private Label lblMessage;
        private ListBox lstItems;
        private CustomButton btnYes;
        private CustomButton btnNo;

        public BackupSetDelForm(List<FileDetails> items)
        {
            InitializeComponent();
            BackColor = AppColors.APP_BACKGRND;
            foreach (FileDetails item in items)
            {
                // Only each item's path is listed; with SelectionMode None the list can only be
                // read and scrolled.
                lstItems.Items.Add(item.Path);
            }
        }

        private void BackupSetDelForm_Paint(object sender, PaintEventArgs e)
        {
            using (Pen borderPen = new Pen(AppColors.POPUP_BORDER))
            {
                // With no border style, Width equals the client width, so a 500-wide form gets its
                // right edge at x 499.
                e.Graphics.DrawRectangle(borderPen, 0, 0, Width - 1, Height - 1);
            }
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.lstItems = new ListBox();
            this.btnYes = new CustomButton();
            this.btnNo = new CustomButton();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = Color.Transparent;
            this.lblMessage.Font = new Font("Arial", 13F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMessage.Location = new Point(20, 20);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Text = "Are you sure you want to remove the following items from the backup set?";
            // 
            // lstItems
            // 
            this.lstItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstItems.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.lstItems.HorizontalScrollbar = true;
            this.lstItems.IntegralHeight = false;
            this.lstItems.Location = new Point(20, 50);
            this.lstItems.Name = "lstItems";
            this.lstItems.SelectionMode = SelectionMode.None;
            this.lstItems.Size = new Size(460, 200);
            // 
            // btnYes
            // 
            this.btnYes.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnYes.DialogResult = DialogResult.Yes;
            this.btnYes.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
            this.btnYes.Location = new Point(326, 264);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(75, 27);
            this.btnYes.Text = "Yes";
            // 
            // btnNo
            // 
            this.btnNo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnNo.DialogResult = DialogResult.No;
            this.btnNo.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
            this.btnNo.Location = new Point(405, 264);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(75, 27);
            this.btnNo.Text = "No";
            // 
            // BackupSetDelForm
            // 
            this.AcceptButton = this.btnYes;
            this.CancelButton = this.btnNo;
            this.ClientSize = new Size(500, 310);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lstItems);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackupSetDelForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Paint += new PaintEventHandler(this.BackupSetDelForm_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
