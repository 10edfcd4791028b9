/*
 * A confirmation dialog whose result is Yes only when btnYes is clicked, or when Enter is pressed
 * through AcceptButton. Every other way out, including Escape through btnNo, ends as No. Each
 * button handler sets DialogResult and then closes the form, and the FormClosing handler runs last
 * on every close. IsFromRestoreButton is only stored here for the caller to read; nothing in the
 * form uses it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Backup.Forms
{
    /// <summary>
    /// Asks before a restore to the original location, where the restored files replace the ones
    /// on disk. Yes goes on with the restore, No (or closing the window) cancels it.
    /// </summary>
    public class RestoreOrigLoc : Form
    {
        public RestoreOrigLoc()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True when the restore was started from the restore button, false when the dialog came
        /// up because the "original location" box was ticked; a No then also clears the box.
        /// </summary>
        public bool IsFromRestoreButton { get; set; }

        private void btnYes_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        /// <summary>
        /// This handler runs on every close, including the ones started by the buttons. Their
        /// handlers set DialogResult before Close, so a Yes from btnYes is still there when this
        /// check runs.
        /// </summary>
        private void RestoreOrigLoc_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing from the title bar counts as No, so no restore starts by accident.
            if (this.DialogResult != DialogResult.Yes)
            {
                // A title-bar close arrives here with a result other than Yes and ends as No.
                this.DialogResult = DialogResult.No;
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblMessage;
        private UserControls.CustomButton btnYes;
        private UserControls.CustomButton btnNo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnYes = new UserControls.CustomButton();
            this.btnNo = new UserControls.CustomButton();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 17F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblTitle.Location = new System.Drawing.Point(20, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(440, 25);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Restore to original location";
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblMessage.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblMessage.Location = new System.Drawing.Point(20, 50);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(440, 60);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "The selected files and folders will be restored to the location they were backed up from. Files with the same name there will be replaced. Do you want to continue?";
            // 
            // btnYes
            // 
            this.btnYes.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnYes.Location = new System.Drawing.Point(270, 125);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(90, 30);
            this.btnYes.TabIndex = 2;
            this.btnYes.Text = "Yes";
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // btnNo
            // 
            this.btnNo.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnNo.Location = new System.Drawing.Point(370, 125);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(90, 30);
            this.btnNo.TabIndex = 3;
            this.btnNo.Text = "No";
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // RestoreOrigLoc
            // 
            this.AcceptButton = this.btnYes;
            this.BackColor = System.Drawing.Color.FromArgb(251, 253, 254);
            this.CancelButton = this.btnNo;
            this.ClientSize = new System.Drawing.Size(480, 170);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RestoreOrigLoc";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Restore";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RestoreOrigLoc_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
