/*
 * A fixed-size modal dialog with one message and two buttons. Instead of click handlers, the Yes
 * and No buttons carry the DialogResult values Yes and No, so the caller reads the choice from the
 * result. AcceptButton maps Enter to Yes and CancelButton maps Escape to No.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Backup.Forms
{
    /// <summary>
    /// Asks whether to stop linking this computer to a device of the account; Yes stops, No goes
    /// back to the adoption window.
    /// </summary>
    public class AdoptionCancelConfirmation : Form
    {
        public AdoptionCancelConfirmation()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label lblCancelMessage;
        private UserControls.CustomButton btnCancelYes;
        private UserControls.CustomButton btnCancelNo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the label and buttons. The buttons' DialogResult values are the only place the
        /// form's answer is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCancelMessage = new System.Windows.Forms.Label();
            this.btnCancelYes = new UserControls.CustomButton();
            this.btnCancelNo = new UserControls.CustomButton();
            this.SuspendLayout();
            // 
            // lblCancelMessage
            // 
            this.lblCancelMessage.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblCancelMessage.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblCancelMessage.Location = new System.Drawing.Point(20, 15);
            this.lblCancelMessage.Name = "lblCancelMessage";
            this.lblCancelMessage.Size = new System.Drawing.Size(380, 40);
            this.lblCancelMessage.TabIndex = 0;
            this.lblCancelMessage.Text = "This computer is not linked to a device of your account yet. Do you want to stop?";
            // 
            // btnCancelYes
            // 
            this.btnCancelYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnCancelYes.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnCancelYes.Location = new System.Drawing.Point(210, 70);
            this.btnCancelYes.Name = "btnCancelYes";
            this.btnCancelYes.Size = new System.Drawing.Size(90, 30);
            this.btnCancelYes.TabIndex = 1;
            this.btnCancelYes.Text = "Yes";
            // 
            // btnCancelNo
            // 
            this.btnCancelNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnCancelNo.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnCancelNo.Location = new System.Drawing.Point(310, 70);
            this.btnCancelNo.Name = "btnCancelNo";
            this.btnCancelNo.Size = new System.Drawing.Size(90, 30);
            this.btnCancelNo.TabIndex = 2;
            this.btnCancelNo.Text = "No";
            // 
            // AdoptionCancelConfirmation
            // 
            this.AcceptButton = this.btnCancelYes;
            this.BackColor = System.Drawing.Color.FromArgb(251, 253, 254);
            this.CancelButton = this.btnCancelNo;
            this.ClientSize = new System.Drawing.Size(420, 115);
            this.Controls.Add(this.lblCancelMessage);
            this.Controls.Add(this.btnCancelYes);
            this.Controls.Add(this.btnCancelNo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdoptionCancelConfirmation";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Link computer";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
