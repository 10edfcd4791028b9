using System;
using System.Drawing;
using System.Windows.Forms;
using IDComponent.Utility;
using UserControls;
using UserControls.Utility;

namespace BackupTray
{
    /// <summary>
    /// The "Schedule Manager" window of the tray: the schedule control of the main program in its
    /// list mode, showing the scheduled jobs of every user of this machine. The tray keeps one
    /// instance, so closing the window only hides it.
    /// </summary>
    public class ManageScheduler : Form
    {
        public SchControl ManageSch;

        public ManageScheduler()
        {
            string strLocalPath = string.Empty;
            string strExePath = string.Empty;
            new FileReadWrite().GetLocalandAppDataPath(ref strLocalPath, ref strExePath);

            ManageSch = new SchControl();
            ManageSch.ShowSchListview = true;
            ManageSch.Location = new Point(0, 0);
            string strUserName = string.Empty;
            new Util(strLocalPath, strExePath).ReadUserProfile(strLocalPath + Util.IBCOMMON + "\\", Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "UserName", ref strUserName);
            ManageSch.SetUserDetails(strUserName, strLocalPath, strExePath);

            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = ManageSch.Size;
            this.Controls.Add(ManageSch);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ManageScheduler";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Schedule Manager";
            this.Icon = Properties.Resources.form_icon;
            this.FormClosing += new FormClosingEventHandler(ManageScheduler_FormClosing);
            this.ResumeLayout(false);

            RerenderWindow();
        }

        /// <summary>
        /// Selects the first job of the list, when none is selected, and shows its settings.
        /// </summary>
        public void IntializeSelectedRecord()
        {
            ListView list = ManageSch.Sch_list_lv;
            if (list.Items.Count == 0)
            {
                return;
            }
            if (list.SelectedItems.Count == 0)
            {
                list.Items[0].Selected = true;
            }
            ListViewItem item = list.SelectedItems[0];
            item.EnsureVisible();
            ManageSch.DisplaySelectedItem(item.SubItems[2].Text, item.SubItems[3].Text);
            list.Focus();
        }

        /// <summary>
        /// Reloads the texts of the window in the chosen language.
        /// </summary>
        public void RerenderWindow()
        {
            LocalizationUtility.RenderControls(this);
            ManageSch.RerenderControl();
        }

        private void ManageScheduler_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }
    }
}
