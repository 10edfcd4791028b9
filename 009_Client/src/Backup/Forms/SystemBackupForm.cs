/*
 * A user control for backing up the whole machine. The host's BackupTab and RestoreTab settings
 * choose whether the backup choices or the restore note is shown. The user picks an online or a
 * local backup, and for a local backup the control lists candidate drives and records the chosen
 * one in SelectedDrive. Pressing Schedule checks that a local backup has a drive and then raises
 * LaunchSchedulerScreen with the system backup set name, with "[Local]" appended for a local
 * backup.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using IDComponent.Utility;

namespace Backup.Forms
{
    /// <summary>
    /// The entire machine backup page: the backup set is the whole computer (the service builds
    /// its content), so the page only chooses online or local and hands the set to the scheduler.
    /// A local machine backup is written to the drive chosen here.
    /// </summary>
    public class SystemBackupForm : UserControl
    {
        public delegate void LaunchScheduleHandler(AdvanceBackup.ScheduleEventArgs e);

        /// <summary>
        /// Raised by "Schedule" with the machine backup set (with "[Local]" appended for a local
        /// backup), so the main window can open the scheduler on it.
        /// </summary>
        public event LaunchScheduleHandler LaunchSchedulerScreen;

        /// <summary>
        /// These are the backing fields of BackupTab and RestoreTab. The property setters also
        /// toggle visibility, so assign through the properties and not through these fields.
        /// </summary>
        private bool bBackupTab = true;
        private bool bRestoreTab = false;

        public SystemBackupForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the backup choices.
        /// </summary>
        public bool BackupTab
        {
            get
            {
                return bBackupTab;
            }
            set
            {
                bBackupTab = value;
                // Hiding the panel hides every control on it, including the drive list and the
                // Schedule button.
                pnlSysBackup.Visible = value;
            }
        }

        /// <summary>
        /// Shows the note on how a machine backup is restored.
        /// </summary>
        public bool RestoreTab
        {
            get
            {
                return bRestoreTab;
            }
            set
            {
                bRestoreTab = value;
                lblSysRestoreNote.Visible = value;
            }
        }

        /// <summary>
        /// The drive a local machine backup goes to; null until one is picked.
        /// </summary>
        public DriveDetails SelectedDrive { get; set; }

        private void rbSysLocalBkp_CheckedChanged(object sender, EventArgs e)
        {
            // The drive list can only be used while Local is checked. The list is rebuilt each
            // time Local becomes checked, so drives attached since the last time are included.
            cmbSysDrives.Enabled = rbSysLocalBkp.Checked;
            if (rbSysLocalBkp.Checked)
            {
                LoadDrives();
            }
        }

        /// <summary>
        /// Lists the ready drives other than the one the system runs from.
        /// </summary>
        private void LoadDrives()
        {
            // Clearing first keeps repeated calls from listing the same drive twice.
            cmbSysDrives.Items.Clear();
            // This is the root of the system directory, for example C:\ for C:\Windows\System32.
            // It is left out of the list, so the system drive cannot be chosen as the target.
            string systemRoot = Path.GetPathRoot(Environment.SystemDirectory);
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // Only ready fixed or removable drives qualify, so network, optical and RAM drives
                // and drives without media are skipped. Root names are compared ignoring case.
                if (drive.IsReady && (drive.DriveType == DriveType.Fixed || drive.DriveType == DriveType.Removable)
                    && !string.Equals(drive.RootDirectory.FullName, systemRoot, StringComparison.OrdinalIgnoreCase))
                {
                    cmbSysDrives.Items.Add(drive.RootDirectory.FullName);
                }
            }
            if (cmbSysDrives.Items.Count > 0)
            {
                // Selecting the first entry raises SelectedIndexChanged, which fills
                // SelectedDrive. When no drive qualifies, nothing is selected and SelectedDrive
                // keeps its earlier value, which is null on a new control.
                cmbSysDrives.SelectedIndex = 0;
            }
        }

        private void cmbSysDrives_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo text is a root such as E:\. The trailing backslash is trimmed to give E:
            // for the first two DriveDetails arguments. DriveInfo is built from the untrimmed root
            // to read the drive type.
            string path = cmbSysDrives.Text.TrimEnd('\\');
            SelectedDrive = new DriveDetails(path, path, new DriveInfo(cmbSysDrives.Text).DriveType == DriveType.Removable ? DriveConnectionType.Removable : DriveConnectionType.Fixed);
        }

        private void btnSysSchedule_Click(object sender, EventArgs e)
        {
            bool isLocal = rbSysLocalBkp.Checked;
            // Only a local backup needs a drive; an online backup ignores SelectedDrive.
            if (isLocal && SelectedDrive == null)
            {
                lblSysMessage.Text = "Select the drive to back up to.";
                lblSysMessage.Visible = true;
                return;
            }
            lblSysMessage.Visible = false;
            // With no subscriber, the click does nothing beyond hiding the message.
            if (LaunchSchedulerScreen != null)
            {
                LaunchSchedulerScreen(new AdvanceBackup.ScheduleEventArgs
                {
                    BackupSet = isLocal ? Constants.SYSTEM_BKPSET + "[Local]" : Constants.SYSTEM_BKPSET,
                    IsLocalBackup = isLocal
                });
            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Panel pnlSysBackup;
        private Label lblSysTitle;
        private Label lblSysDescription;
        private RadioButton rbSysOnlineBkp;
        private RadioButton rbSysLocalBkp;
        private ComboBox cmbSysDrives;
        private Label lblSysMessage;
        private UserControls.CustomButton btnSysSchedule;
        private Label lblSysRestoreNote;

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
            this.pnlSysBackup = new System.Windows.Forms.Panel();
            this.lblSysTitle = new System.Windows.Forms.Label();
            this.lblSysDescription = new System.Windows.Forms.Label();
            this.rbSysOnlineBkp = new System.Windows.Forms.RadioButton();
            this.rbSysLocalBkp = new System.Windows.Forms.RadioButton();
            this.cmbSysDrives = new System.Windows.Forms.ComboBox();
            this.lblSysMessage = new System.Windows.Forms.Label();
            this.btnSysSchedule = new UserControls.CustomButton();
            this.lblSysRestoreNote = new System.Windows.Forms.Label();
            this.pnlSysBackup.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSysBackup
            // 
            this.pnlSysBackup.Controls.Add(this.lblSysTitle);
            this.pnlSysBackup.Controls.Add(this.lblSysDescription);
            this.pnlSysBackup.Controls.Add(this.rbSysOnlineBkp);
            this.pnlSysBackup.Controls.Add(this.rbSysLocalBkp);
            this.pnlSysBackup.Controls.Add(this.cmbSysDrives);
            this.pnlSysBackup.Controls.Add(this.lblSysMessage);
            this.pnlSysBackup.Controls.Add(this.btnSysSchedule);
            this.pnlSysBackup.Location = new System.Drawing.Point(20, 20);
            this.pnlSysBackup.Name = "pnlSysBackup";
            this.pnlSysBackup.Size = new System.Drawing.Size(700, 260);
            this.pnlSysBackup.TabIndex = 0;
            // 
            // lblSysTitle
            // 
            this.lblSysTitle.Font = new System.Drawing.Font("Arial", 17F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSysTitle.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblSysTitle.Location = new System.Drawing.Point(0, 0);
            this.lblSysTitle.Name = "lblSysTitle";
            this.lblSysTitle.Size = new System.Drawing.Size(680, 25);
            this.lblSysTitle.TabIndex = 0;
            this.lblSysTitle.Text = "Back up the entire machine";
            // 
            // lblSysDescription
            // 
            this.lblSysDescription.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSysDescription.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblSysDescription.Location = new System.Drawing.Point(0, 35);
            this.lblSysDescription.Name = "lblSysDescription";
            this.lblSysDescription.Size = new System.Drawing.Size(680, 40);
            this.lblSysDescription.TabIndex = 1;
            this.lblSysDescription.Text = "The operating system, programs, settings and files of this computer are backed up together on the schedule you set.";
            // 
            // rbSysOnlineBkp
            // 
            this.rbSysOnlineBkp.AutoSize = true;
            this.rbSysOnlineBkp.Checked = true;
            this.rbSysOnlineBkp.Location = new System.Drawing.Point(0, 85);
            this.rbSysOnlineBkp.Name = "rbSysOnlineBkp";
            this.rbSysOnlineBkp.TabIndex = 2;
            this.rbSysOnlineBkp.TabStop = true;
            this.rbSysOnlineBkp.Text = "Online backup";
            // 
            // rbSysLocalBkp
            // 
            this.rbSysLocalBkp.AutoSize = true;
            this.rbSysLocalBkp.Location = new System.Drawing.Point(0, 115);
            this.rbSysLocalBkp.Name = "rbSysLocalBkp";
            this.rbSysLocalBkp.TabIndex = 3;
            this.rbSysLocalBkp.Text = "Local backup to";
            this.rbSysLocalBkp.CheckedChanged += new System.EventHandler(this.rbSysLocalBkp_CheckedChanged);
            // 
            // cmbSysDrives
            // 
            this.cmbSysDrives.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSysDrives.Enabled = false;
            this.cmbSysDrives.Location = new System.Drawing.Point(140, 113);
            this.cmbSysDrives.Name = "cmbSysDrives";
            this.cmbSysDrives.Size = new System.Drawing.Size(200, 21);
            this.cmbSysDrives.TabIndex = 4;
            this.cmbSysDrives.SelectedIndexChanged += new System.EventHandler(this.cmbSysDrives_SelectedIndexChanged);
            // 
            // lblSysMessage
            // 
            this.lblSysMessage.ForeColor = System.Drawing.Color.FromArgb(226, 41, 41);
            this.lblSysMessage.Location = new System.Drawing.Point(0, 150);
            this.lblSysMessage.Name = "lblSysMessage";
            this.lblSysMessage.Size = new System.Drawing.Size(680, 20);
            this.lblSysMessage.TabIndex = 5;
            this.lblSysMessage.Visible = false;
            // 
            // btnSysSchedule
            // 
            this.btnSysSchedule.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnSysSchedule.Location = new System.Drawing.Point(0, 185);
            this.btnSysSchedule.Name = "btnSysSchedule";
            this.btnSysSchedule.Size = new System.Drawing.Size(140, 32);
            this.btnSysSchedule.TabIndex = 6;
            this.btnSysSchedule.Text = "Schedule";
            this.btnSysSchedule.Click += new System.EventHandler(this.btnSysSchedule_Click);
            // 
            // lblSysRestoreNote
            // 
            this.lblSysRestoreNote.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSysRestoreNote.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblSysRestoreNote.Location = new System.Drawing.Point(20, 290);
            this.lblSysRestoreNote.Name = "lblSysRestoreNote";
            this.lblSysRestoreNote.Size = new System.Drawing.Size(700, 40);
            this.lblSysRestoreNote.TabIndex = 1;
            this.lblSysRestoreNote.Text = "A machine backup is restored from the Restore tab like any other backup set.";
            this.lblSysRestoreNote.Visible = false;
            // 
            // SystemBackupForm
            // 
            this.Controls.Add(this.pnlSysBackup);
            this.Controls.Add(this.lblSysRestoreNote);
            this.Name = "SystemBackupForm";
            this.Size = new System.Drawing.Size(780, 507);
            this.pnlSysBackup.ResumeLayout(false);
            this.pnlSysBackup.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
