#region

using System;
using System.Windows.Forms;
using IDComponent.AppResource;

#endregion

namespace UserControls {
	public partial class SchControl : UserControl {
		private void
		pnlEmailNotification_EnabledChanged(object sender, EventArgs e) {
			// Method to ensure if the Email Notification Setting is locked then the setting is kept as locked always
			pnlEmailNotification.EnabledChanged -=
				new EventHandler(pnlEmailNotification_EnabledChanged);
			if (schLockSettings_Instance.IsEMailNotificationLocked) {
				ChangeEnableStatus(pnlEmailNotification, false);
				pictEmailDis.Visible = !pnlEmailNotification.Enabled;
			}
			pnlEmailNotification.EnabledChanged +=
				new EventHandler(pnlEmailNotification_EnabledChanged);
		}

		private void
		chkdesktop_schctrl_EnabledChanged(object sender, EventArgs e) {
			// Method to ensure if the Notify Me On Desktop Setting is locked then the setting is kept as locked always
			chkdesktop_schctrl.EnabledChanged -=
				new EventHandler(chkdesktop_schctrl_EnabledChanged);
			if (schLockSettings_Instance.IsNotifyMeOnDesktopLocked) {
				chkdesktop_schctrl.Enabled = false;
				pictDeskNotiDis.Visible = !chkdesktop_schctrl.Enabled;
			}
			chkdesktop_schctrl.EnabledChanged +=
				new EventHandler(chkdesktop_schctrl_EnabledChanged);
		}

		private void
		chkMissedBackup_schctrl_EnabledChanged(object sender, EventArgs e) {
			// Method to ensure if the Start Missed Schedule Backup option is locked then the setting is kept as locked always
			chkMissedBackup_schctrl.EnabledChanged -=
				new EventHandler(chkMissedBackup_schctrl_EnabledChanged);
			if (schLockSettings_Instance.IsStartMissedSchBkpLocked) {
				chkMissedBackup_schctrl.Enabled = false;
			}
			chkMissedBackup_schctrl.EnabledChanged +=
				new EventHandler(chkMissedBackup_schctrl_EnabledChanged);
		}

		private void LockIconsClickOrHover(object sender, EventArgs e) {
			// Method to show tool tips on hovering on lock icons
			try {
				if (sender is PictureBox) {
					string str = string.Empty;
					PictureBox senderImage = sender as PictureBox;
					str = ToolTips.GetLocalizationString("MSG_LOCKICON_HELP");
					if (!String.IsNullOrEmpty(str)) {
						schToolTip.IsBalloon = true;
						schToolTip.SetToolTip(senderImage, str);
					}
				}
			} catch {
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
