/*
 * Switches the window's display language and refreshes localized text afterward. A change in the
 * language combo box prompts for a restart; on yes, ChangeApplicationLanguage records the old and
 * new language, saves the new one to the user profile and sets the thread UI culture. It then
 * calls RerenderWindow, syncs the combo and sends a TCP notice before the app restarts and closes.
 * RerenderWindow re-applies strings to this form and any open child windows, then re-centers the
 * update panel. The shared isChangeLanguageLoading flag mutes the combo handler while code sets
 * the selection itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Security;
using Microsoft.Win32;
using System.Web;

using IDComponent;
using IDComponent.AppResource;
using IDComponent.Localization;
using IDComponent.Utility;
using IDComponent.TCP;
using UserControls;
using UserControls.Utility;


namespace BackupTray
{
	public partial class Preferences : System.Windows.Forms.Form
	{
        #region Old Designer Code

		/// <summary>
		/// Fires for user picks and for selections set in code, so the guard below tells them
		/// apart.
		/// </summary>
		private void cmbChooseLanguages_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (cmbChooseLanguages.SelectedValue != null)
				{
                    // The cast requires every combo item to be a KeyValuePair<string, string>. Its
                    // Value goes into the prompt text, and SelectedValue supplies the language
                    // key.
                    KeyValuePair<string, string> item = (KeyValuePair<string, string>)cmbChooseLanguages.SelectedItem;
					// Returns early during programmatic changes or when the pick equals the
					// current language. Without this, reverting the selection would prompt again.
					if (isChangeLanguageLoading || LocalizationResourceManager.Instance.UserChosenLanguage == cmbChooseLanguages.SelectedValue.ToString())
					{
						return;
					}
					
                    // The prompt is looked up and shown under en-US. The next culture line
                    // restores the still-unchanged chosen language.
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");

                    DialogResult dResult = UserControls.MessageBoxForm.Show(String.Format(UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_RESTART_APP"), item.Value, Util.ProductName), "", MessageBoxFormButtons.YesNo);

                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);
                    
                    if (dResult == DialogResult.Yes)
                    {
                        // Passing false sends the bb_LanguageChanged message. The language is
                        // saved before RestartApp and ApplicationClose run.
                        ChangeApplicationLanguage(cmbChooseLanguages.SelectedValue.ToString(), false);
                        Util.RestartApp();
                        ApplicationClose();
                    }
                    else
					{
						// On No, the combo goes back to the current language. The flag makes the
						// resulting re-entry return at the guard.
						isChangeLanguageLoading = true;
						cmbChooseLanguages.SelectedValue = LocalizationResourceManager.Instance.UserChosenLanguage;
						isChangeLanguageLoading = false;
					}
				}
			}
			catch (Exception ex)
			{
				objUtil.Write_Trace("Exception in : cmbChooseLanguages_SelectedIndexChanged " + ex.ToString());
			}
		}

        /// <summary>
        /// Does nothing when selectedLanguage is already current. A true isFromMainUI skips the TCP
        /// notice.
        /// </summary>
        private void ChangeApplicationLanguage(string selectedLanguage, bool isFromMainUI)
        {
            if (LocalizationResourceManager.Instance.UserChosenLanguage != selectedLanguage)
            {                
                string newLanguage = selectedLanguage.ToString();

                // The previous language must be copied before it is overwritten.
                LocalizationResourceManager.Instance.UserChosenPrevLanguage = LocalizationResourceManager.Instance.UserChosenLanguage;
                LocalizationResourceManager.Instance.UserChosenLanguage = newLanguage;

                // Saves the language under the CurrentLanguage key in the profile at LOCALPATH +
                // IBCOMMON.
                objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CurrentLanguage", newLanguage);
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);

                // Runs after the culture is set, so string lookups return the new language.
                RerenderWindow();
                isChangeLanguageLoading = true;
                cmbChooseLanguages.SelectedValue = LocalizationResourceManager.Instance.UserChosenLanguage;
                isChangeLanguageLoading = false;

                if (!isFromMainUI)
				{
					TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.bb_LanguageChanged, newLanguage));
				}
			}
        }

        #endregion

        /// <summary>
        /// Text is re-applied first, so alignment uses the widths after the new text. Child windows
        /// are refreshed only if they exist.
        /// </summary>
        private void RerenderWindow()
        {
            UserControls.Utility.LocalizationUtility.RenderControls(this);
            RefreshContextMenuStrips();
            AlignControlsByApplication();
            AlignCommonControls();
            AlignUpdateControls();

            this.toolTips.SetToolTip(this.pictHelp, IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_ONLINE_HELP"));

            if (this.frm_ManageSch != null)
            {
                this.frm_ManageSch.RerenderWindow();
            }
            if (this.frmSendReport != null)
            {
                this.frmSendReport.RerenderWindow();
            }
            if (this.frmViewLogs != null)
            {
                this.frmViewLogs.RerenderWindow();
            }
            if (this.frmStatusNotify != null)
            {
                UserControls.Utility.LocalizationUtility.RenderControls(this.frmStatusNotify);
            }
            if (this.frmNotifyBackupStatus != null)
            {
                UserControls.Utility.LocalizationUtility.RenderControls(this.frmNotifyBackupStatus);
            }
            if (this.frmNotifyArea != null)
            {
                UserControls.Utility.LocalizationUtility.RenderControls(this.frmNotifyArea);
            }
            if (this.frmProgress != null)
            {
                this.frmProgress.RerenderWindow();
            }

            // Rebuilt from a localized format string with strPortable as its argument.
            this.mnuLaunchBriveDor.Text = String.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_START"), strPortable);
        }

        /// <summary>
        /// Gives each control a left margin that puts its center at the panel's center. Example:
        /// panel width 400 and logo width 100 give 200 - 50 = 150.
        /// </summary>
        private void AlignUpdateControls()
        {
			int centerX = this.updateFlowPanel.Width / 2;
			int logoXAlign = pict_Logo.Width / 2;
			int versionXAlign = lbl_Version_Pref.Width / 2;
			int chkUpdtXAlign = this.btnCheckUpdate.Width / 2;

			this.pict_Logo.Margin = new Padding(centerX - logoXAlign, this.pict_Logo.Margin.Top, this.pict_Logo.Margin.Right, this.pict_Logo.Margin.Bottom);
			this.lbl_Version_Pref.Margin = new Padding(centerX - versionXAlign, this.lbl_Version_Pref.Margin.Top, this.lbl_Version_Pref.Margin.Right, this.lbl_Version_Pref.Margin.Bottom);
			this.btnCheckUpdate.Margin = new Padding(centerX - chkUpdtXAlign, this.btnCheckUpdate.Margin.Top, this.btnCheckUpdate.Margin.Right, this.btnCheckUpdate.Margin.Bottom);
        }

		/// <summary>
		/// Expects sender to be a ToolStripMenuItem. Its text becomes displayusername before
		/// notifyIconTray_Progress(true) runs.
		/// </summary>
		private void item_Click(Object sender, System.EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			displayusername = item.Text;
			notifyIconTray_Progress(true);
		}

		private void toolStripMenuItem7_Click(Object sender, System.EventArgs e)
		{
            // Set before LaunchBriveDor runs, then bb_DialogLaunch is sent with an empty payload.
            IsSettingsCall = true;
            LaunchBriveDor();
            TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.bb_DialogLaunch, String.Empty));
        }


        private void button1_Click(object sender, EventArgs e)
        {
            objUtil.ReadExcludeItems(true);
        }
		#region  Designer Code

		/// <summary>
		/// Child components are disposed only on explicit disposal, and the base class is always
		/// called.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        #endregion
	}
}
