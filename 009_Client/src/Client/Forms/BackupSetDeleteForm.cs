/*
 * Lists the selected list rows and returns Yes or No through DialogResult. The list is filled only
 * by DisplayFiles, so it stays empty unless that is called before the dialog is shown. Enter and
 * Escape press Yes and No.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Client.Forms
{
    /// <summary>
    /// Asks before several restore sets are deleted at once, listing the sets selected; Yes
    /// deletes them, No keeps them.
    /// </summary>
    public class BackupSetDeleteForm : Form
    {
        public BackupSetDeleteForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lists the names (first column) of the items selected in the given list.
        /// </summary>
        public void DisplayFiles(ListView lstSelected)
        {
            // The list is cleared first so that repeated calls do not pile up names.
            lstSetNames.Items.Clear();
            foreach (ListViewItem item in lstSelected.SelectedItems)
            {
                // Only the first column's text is shown, not the whole row.
                lstSetNames.Items.Add(item.SubItems[0].Text);
            }
        }

        private void btnDelYes_Click(object sender, EventArgs e)
        {
            // The result is set before Close so the caller of ShowDialog reads Yes.
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void btnDelNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label lblDelMessage;
        private ListBox lstSetNames;
        private UserControls.CustomButton btnDelYes;
        private UserControls.CustomButton btnDelNo;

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
            this.lblDelMessage = new System.Windows.Forms.Label();
            this.lstSetNames = new System.Windows.Forms.ListBox();
            this.btnDelYes = new UserControls.CustomButton();
            this.btnDelNo = new UserControls.CustomButton();
            this.SuspendLayout();
            // 
            // lblDelMessage
            // 
            this.lblDelMessage.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDelMessage.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblDelMessage.Location = new System.Drawing.Point(20, 15);
            this.lblDelMessage.Name = "lblDelMessage";
            this.lblDelMessage.Size = new System.Drawing.Size(400, 20);
            this.lblDelMessage.TabIndex = 0;
            this.lblDelMessage.Text = "Do you want to delete these restore sets?";
            // 
            // lstSetNames
            // 
            this.lstSetNames.Location = new System.Drawing.Point(20, 45);
            this.lstSetNames.Name = "lstSetNames";
            this.lstSetNames.Size = new System.Drawing.Size(400, 120);
            this.lstSetNames.TabIndex = 1;
            // 
            // btnDelYes
            // 
            this.btnDelYes.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnDelYes.Location = new System.Drawing.Point(230, 180);
            this.btnDelYes.Name = "btnDelYes";
            this.btnDelYes.Size = new System.Drawing.Size(90, 30);
            this.btnDelYes.TabIndex = 2;
            this.btnDelYes.Text = "Yes";
            this.btnDelYes.Click += new System.EventHandler(this.btnDelYes_Click);
            // 
            // btnDelNo
            // 
            this.btnDelNo.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnDelNo.Location = new System.Drawing.Point(330, 180);
            this.btnDelNo.Name = "btnDelNo";
            this.btnDelNo.Size = new System.Drawing.Size(90, 30);
            this.btnDelNo.TabIndex = 3;
            this.btnDelNo.Text = "No";
            this.btnDelNo.Click += new System.EventHandler(this.btnDelNo_Click);
            // 
            // BackupSetDeleteForm
            // 
            this.AcceptButton = this.btnDelYes;
            this.BackColor = System.Drawing.Color.FromArgb(251, 253, 254);
            this.CancelButton = this.btnDelNo;
            this.ClientSize = new System.Drawing.Size(440, 225);
            this.Controls.Add(this.lblDelMessage);
            this.Controls.Add(this.lstSetNames);
            this.Controls.Add(this.btnDelYes);
            this.Controls.Add(this.btnDelNo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackupSetDeleteForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Delete restore sets";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
