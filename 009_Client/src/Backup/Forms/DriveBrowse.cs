/*
 * Lists the backup target drives and returns the one the user picks. The constructor calls
 * LoadDrives once, which fills the private lstDrives list and the visible list box in the same
 * order. Because of that order, a list-box index is also an index into lstDrives, and
 * btnDriveOk_Click relies on this. A double-click on the list runs that same OK handler. Mapped
 * network drives are recorded in NetworkDrivesList as they are loaded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using IDComponent.Utility;
using IDComponent.Wifi;

namespace Backup.Forms
{
    /// <summary>
    /// Picks the drive a local backup goes to: the removable, fixed (other than the system
    /// drive) and mapped network drives that are ready. OK with a drive selected sets
    /// SelectedDrive; NetworkDrivesList holds the letters of the mapped drives listed.
    /// </summary>
    public class DriveBrowse : Form
    {
        /// <summary>
        /// Holds one entry per list-box item, at the same position.
        /// </summary>
        private readonly List<DriveDetails> lstDrives = new List<DriveDetails>();

        public DriveBrowse()
        {
            InitializeComponent();
            // Has to exist before LoadDrives runs, because that method adds to it.
            NetworkDrivesList = new List<string>();
            LoadDrives();
        }

        /// <summary>
        /// The drive picked, or null.
        /// </summary>
        public DriveDetails SelectedDrive { get; private set; }

        /// <summary>
        /// Drive letters ("Z:") of the mapped network drives in the list.
        /// </summary>
        public List<string> NetworkDrivesList { get; private set; }

        /// <summary>
        /// The Wi-Fi storage device picked; this window lists drives only, so it stays null.
        /// </summary>
        public WifiDetails WifiDevice { get; private set; }

        private void LoadDrives()
        {
            // Root of the drive holding the system directory, for example "C:\" from
            // "C:\Windows\system32". If SystemDirectory is empty, the root of a lone separator is
            // used instead.
            string systemRoot = Path.GetPathRoot(Environment.SystemDirectory.Length > 0 ? Environment.SystemDirectory : Path.DirectorySeparatorChar.ToString());
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // A drive that throws IOException, for example when it is removed mid-loop, is
                // left out and the remaining drives still load. Every call that can throw comes
                // before both Add calls, so the two lists never get out of step.
                try
                {
                    // Drives that are not ready, such as an empty card reader, are skipped. The
                    // system drive is skipped too, with a case-insensitive match so "c:\" equals
                    // "C:\".
                    if (!drive.IsReady || string.Equals(drive.RootDirectory.FullName, systemRoot, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    // "E:\" becomes "E:", the form stored in DriveDetails and NetworkDrivesList.
                    string path = drive.RootDirectory.FullName.TrimEnd('\\');
                    DriveConnectionType type;
                    if (drive.DriveType == DriveType.Removable)
                    {
                        type = DriveConnectionType.Removable;
                    }
                    else if (drive.DriveType == DriveType.Network)
                    {
                        type = DriveConnectionType.Network;
                        NetworkDrivesList.Add(path);
                    }
                    else if (drive.DriveType == DriveType.Fixed)
                    {
                        type = DriveConnectionType.Fixed;
                    }
                    else
                    {
                        // CD-ROM, RAM disk and unknown drive types are not offered.
                        continue;
                    }
                    // A volume labelled "Backup" on E: shows as "Backup (E:)". An unlabelled
                    // volume shows as just "E:".
                    string label = string.IsNullOrEmpty(drive.VolumeLabel) ? path : drive.VolumeLabel + " (" + path + ")";
                    lstDrives.Add(new DriveDetails(label, path, type));
                    lstDriveList.Items.Add(label);
                }
                catch (IOException)
                {
                }
            }
            // The "no drive" notice appears only when nothing was added.
            lblNoDrives.Visible = lstDrives.Count == 0;
        }

        private void btnDriveOk_Click(object sender, EventArgs e)
        {
            // When nothing is selected (index -1), the window stays open. This happens after OK
            // with no pick, or after a double-click on empty list space.
            if (lstDriveList.SelectedIndex < 0)
            {
                return;
            }
            // Valid only because lstDrives and the list items share positions.
            SelectedDrive = lstDrives[lstDriveList.SelectedIndex];
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnDriveCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label lblDriveTitle;
        private ListBox lstDriveList;
        private Label lblNoDrives;
        private UserControls.CustomButton btnDriveOk;
        private UserControls.CustomButton btnDriveCancel;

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
            this.lblDriveTitle = new System.Windows.Forms.Label();
            this.lstDriveList = new System.Windows.Forms.ListBox();
            this.lblNoDrives = new System.Windows.Forms.Label();
            this.btnDriveOk = new UserControls.CustomButton();
            this.btnDriveCancel = new UserControls.CustomButton();
            this.SuspendLayout();
            // 
            // lblDriveTitle
            // 
            this.lblDriveTitle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDriveTitle.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblDriveTitle.Location = new System.Drawing.Point(20, 15);
            this.lblDriveTitle.Name = "lblDriveTitle";
            this.lblDriveTitle.Size = new System.Drawing.Size(360, 20);
            this.lblDriveTitle.TabIndex = 0;
            this.lblDriveTitle.Text = "Select the drive to back up to:";
            // 
            // lstDriveList
            // 
            this.lstDriveList.Location = new System.Drawing.Point(20, 45);
            this.lstDriveList.Name = "lstDriveList";
            this.lstDriveList.Size = new System.Drawing.Size(360, 130);
            this.lstDriveList.TabIndex = 1;
            this.lstDriveList.DoubleClick += new System.EventHandler(this.btnDriveOk_Click);
            // 
            // lblNoDrives
            // 
            this.lblNoDrives.BackColor = System.Drawing.Color.White;
            this.lblNoDrives.Location = new System.Drawing.Point(30, 95);
            this.lblNoDrives.Name = "lblNoDrives";
            this.lblNoDrives.Size = new System.Drawing.Size(340, 20);
            this.lblNoDrives.TabIndex = 2;
            this.lblNoDrives.Text = "No drive other than the system drive is available.";
            this.lblNoDrives.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNoDrives.Visible = false;
            // 
            // btnDriveOk
            // 
            this.btnDriveOk.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnDriveOk.Location = new System.Drawing.Point(190, 190);
            this.btnDriveOk.Name = "btnDriveOk";
            this.btnDriveOk.Size = new System.Drawing.Size(90, 30);
            this.btnDriveOk.TabIndex = 3;
            this.btnDriveOk.Text = "OK";
            this.btnDriveOk.Click += new System.EventHandler(this.btnDriveOk_Click);
            // 
            // btnDriveCancel
            // 
            this.btnDriveCancel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnDriveCancel.Location = new System.Drawing.Point(290, 190);
            this.btnDriveCancel.Name = "btnDriveCancel";
            this.btnDriveCancel.Size = new System.Drawing.Size(90, 30);
            this.btnDriveCancel.TabIndex = 4;
            this.btnDriveCancel.Text = "Cancel";
            this.btnDriveCancel.Click += new System.EventHandler(this.btnDriveCancel_Click);
            // 
            // DriveBrowse
            // 
            this.AcceptButton = this.btnDriveOk;
            this.BackColor = System.Drawing.Color.FromArgb(251, 253, 254);
            this.CancelButton = this.btnDriveCancel;
            this.ClientSize = new System.Drawing.Size(400, 235);
            this.Controls.Add(this.lblNoDrives);
            this.Controls.Add(this.lblDriveTitle);
            this.Controls.Add(this.lstDriveList);
            this.Controls.Add(this.btnDriveOk);
            this.Controls.Add(this.btnDriveCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DriveBrowse";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Backup location";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
