/*
 * A small modal dialog that picks a date and a time of day in two separate pickers and returns
 * their combination through SelectedDateTime. OK and Cancel set DialogResult and close the dialog,
 * and Enter and Esc trigger the same buttons through AcceptButton and CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Backup.Forms
{
    /// <summary>
    /// Lets the user pick the date and time a snapshot view of a dedup account ends at. OK keeps
    /// the choice; Cancel leaves the snapshot view as it is.
    /// </summary>
    public class SnapshotDateTimePicker : Form
    {
        public SnapshotDateTimePicker()
        {
            InitializeComponent();
            // The date picker is capped at the moment the dialog is built, so no later day can be
            // chosen.
            this.dtpSnapshotDate.MaxDate = DateTime.Now;
            this.dtpSnapshotDate.Value = DateTime.Now;
            this.dtpSnapshotTime.Value = DateTime.Now;
        }

        /// <summary>
        /// The picked day with the picked time of day. Until the user confirms, this is the time
        /// the window opened.
        /// </summary>
        public DateTime SelectedDateTime
        {
            get
            {
                // Takes only the day from the date picker and only the time of day from the time
                // picker. For example, day D from one and 14:30:05 from the other give D at
                // 14:30:05.
                return this.dtpSnapshotDate.Value.Date + this.dtpSnapshotTime.Value.TimeOfDay;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A caller of ShowDialog reads DialogResult to tell OK from Cancel, and Close ends the
            // modal loop.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label lblSnapshotTitle;
        private DateTimePicker dtpSnapshotDate;
        private DateTimePicker dtpSnapshotTime;
        private UserControls.CustomButton btnOk;
        private UserControls.CustomButton btnCancel;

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
            this.lblSnapshotTitle = new System.Windows.Forms.Label();
            this.dtpSnapshotDate = new System.Windows.Forms.DateTimePicker();
            this.dtpSnapshotTime = new System.Windows.Forms.DateTimePicker();
            this.btnOk = new UserControls.CustomButton();
            this.btnCancel = new UserControls.CustomButton();
            this.SuspendLayout();
            // 
            // lblSnapshotTitle
            // 
            this.lblSnapshotTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblSnapshotTitle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSnapshotTitle.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblSnapshotTitle.Location = new System.Drawing.Point(20, 15);
            this.lblSnapshotTitle.Name = "lblSnapshotTitle";
            this.lblSnapshotTitle.Size = new System.Drawing.Size(300, 20);
            this.lblSnapshotTitle.TabIndex = 0;
            this.lblSnapshotTitle.Text = "Show the backed up data as it was on:";
            // 
            // dtpSnapshotDate
            // 
            this.dtpSnapshotDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpSnapshotDate.Location = new System.Drawing.Point(20, 45);
            this.dtpSnapshotDate.Name = "dtpSnapshotDate";
            this.dtpSnapshotDate.Size = new System.Drawing.Size(140, 20);
            this.dtpSnapshotDate.TabIndex = 1;
            // 
            // dtpSnapshotTime
            // 
            this.dtpSnapshotTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpSnapshotTime.Location = new System.Drawing.Point(180, 45);
            this.dtpSnapshotTime.Name = "dtpSnapshotTime";
            this.dtpSnapshotTime.ShowUpDown = true;
            this.dtpSnapshotTime.Size = new System.Drawing.Size(120, 20);
            this.dtpSnapshotTime.TabIndex = 2;
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnOk.Location = new System.Drawing.Point(110, 85);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(90, 30);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnCancel.Location = new System.Drawing.Point(210, 85);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SnapshotDateTimePicker
            // 
            this.AcceptButton = this.btnOk;
            this.BackColor = System.Drawing.Color.FromArgb(251, 253, 254);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 130);
            this.Controls.Add(this.lblSnapshotTitle);
            this.Controls.Add(this.dtpSnapshotDate);
            this.Controls.Add(this.dtpSnapshotTime);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SnapshotDateTimePicker";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Snapshots";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
