/*
 * Drives the backup tab of the main window and a few related window events. AlignBackupControl is
 * the hub: the plus pictures, the backup controls' align events and the online/local backup radio
 * buttons all call it with a layout mode. It records that mode in BkpCtrlLastVal, resizes the rows
 * of tableLayout_Backuptab and shows or hides the panel in each row. The restore radio buttons
 * restyle themselves and pick a restore tree type, and the language combo asks before restarting
 * the application in a new language. Most handlers wrap their work in try/catch blocks that
 * discard any exception, so failures leave the UI as it was at the point of failure.
 */
#region


using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Client.Utility;
using IDComponent.Localization;
using IDComponent.TCP;
using IDComponent.Utility;
using UserControls;
using UserControls.Utility;
using Panel = System.Windows.Forms.Panel;
using Point = System.Drawing.Point;

#endregion

namespace Client.Forms
{
    /// <summary>
    ///       Class for the Main UI
    /// </summary>
    public partial class Main_UI : Form
    {
        #region Main UI Events

        /// <summary>
        /// Takes action only when the chosen language differs from LocalizationResourceManager's
        /// current choice. Yes saves the language, restarts and closes the window. No puts the
        /// combo back to the current language.
        /// </summary>
        private void cmbChooseLanguages_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbChooseLanguages.SelectedValue != null)
                {
                    var selectedpair = (KeyValuePair<string, string>)(cmbChooseLanguages.SelectedItem);
                    // Setting SelectedValue at the end of this handler raises this event again.
                    // isChangeLanguageLoading makes that nested call return here instead of
                    // showing the prompt a second time.
                    if (isChangeLanguageLoading ||
                        LocalizationResourceManager.Instance.UserChosenLanguage ==
                        cmbChooseLanguages.SelectedValue.ToString())
                        return;
                    // The restart prompt is built while the UI culture is en-US, and the next
                    // statement sets the culture back to the user's chosen language whatever the
                    // answer.
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                    var result = MessageBoxForm.Show(
                        string.Format(LocalizationUtility.GetLocalizationString("MSG_RESTART_APP"), selectedpair.Value,
                                      Util.ProductName), "", MessageBoxFormButtons.YesNo);
                    Thread.CurrentThread.CurrentUICulture =
                        new System.Globalization.CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);
                    if (result == DialogResult.Yes)
                    {
                        ChangeApplicationLanguage(cmbChooseLanguages.SelectedValue.ToString(), false);
                        // The restart call runs before LanguageChanged is raised and before
                        // ApplicationClose. The early return then skips the code that reverts the
                        // combo.
                        Util.RestartApp();
                        if (LanguageChanged != null)
                            LanguageChanged(this, e);
                        ApplicationClose();
                        return;
                    }
                    // Reached on No. The guard flag is set around the assignment so the reverted
                    // value does not reopen the prompt.
                    isChangeLanguageLoading = true;
                    cmbChooseLanguages.SelectedValue = LocalizationResourceManager.Instance.UserChosenLanguage;
                    isChangeLanguageLoading = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only the message "account has been cancelled" is handled, compared in lower case, so any
        /// capitalisation matches and every other message is ignored. A null sErrorMsg throws
        /// inside the try and is discarded.
        /// </summary>
        public void UserStatusMessage(string sErrorMsg, string sUserName)
        {
            try
            {
                if (sErrorMsg.ToLowerInvariant() == "account has been cancelled")
                {
                    MessageBoxForm.Show("Your Account has been cancelled. Contact support for re-activation.", "", MessageBoxFormButtons.OK);
                    // Shutdown order: stop running work, disconnect through the login form, set
                    // the user's 2FA value to "1", then choose how the login form opens.
                    StopOperation();
                    frmLogin.Disconnect_Cancel();
                    var objGlobalOperation = new GlobalOperation();
                    string IsSSO = "";
                    string strMode = "Login";
                    objUtil.Set2FAValue(sUserName, "1");
                    // Reads ISSSOACCOUNT from the user's profile folder, built as sAppPath +
                    // IBCOMMON + "\" + user name + "\". If nothing is read, IsSSO stays empty and
                    // the mode stays "Login".
                    objUtil.ReadUserProfile(objGlobalOperation.sAppPath + IBCOMMON + "\\" + sUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ISSSOACCOUNT", ref IsSSO);
                    if (IsSSO == "1")
                        strMode = "SSO";
                    // The login form is reset to "SSO" or "Login" mode and positioned with
                    // LoginLocation before it is shown.
                    frmLogin.InitialPanelSettings(strMode, string.Empty);
                    LoginLocation(frmLogin);
                    frmLogin.Show();
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Main UI Methods

        /// <summary>
        /// Draws nothing, so the table keeps its default cell painting.
        /// </summary>
        private void tableLayout_Backuptab_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
        }

        /// <summary>
        /// LocalBackupControl's align request maps to the LocalBackupEventControl layout, which
        /// shows OnlineBackupControl full height.
        /// </summary>
        private void LocalBackupControl_AlignBackupControls(object sender, EventArgs e)
        {
            try
            {
                AlignBackupControl(Util.BackupControlAlign.LocalBackupEventControl);
            }
            catch
            {
            }
        }

        /// <summary>
        /// NetworkBackupControl's align request maps to the OnlineBackupControl layout.
        /// </summary>
        private void NetworkBackupControl_AlignBackupControls(object sender, EventArgs e)
        {
            try
            {
                AlignBackupControl(Util.BackupControlAlign.OnlineBackupControl);
            }
            catch
            {
            }

        }

        /// <summary>
        /// The plus picture on the network strip switches to AllControl, which shows the online and
        /// network controls together.
        /// </summary>
        private void picNetworkBackupPlus_Click(object sender, EventArgs e)
        {
            try
            {
                AlignBackupControl(Util.BackupControlAlign.AllControl);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The local plus picture switches to the LocalBackupControl layout, where only
        /// LocalBackupControl is visible.
        /// </summary>
        private void picLocalBackupPlus_Click(object sender, EventArgs e)
        {
            try
            {
                AlignBackupControl(Util.BackupControlAlign.LocalBackupControl);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Align backup control to show based on user options
        /// </summary>
        /// <param name="BkpControlAlign"></param>
        private void AlignBackupControl(Util.BackupControlAlign BkpControlAlign)
        {
            try
            {
                // Stored before any row is touched, so BkpCtrlLastVal holds the requested mode
                // even if an exception stops the switch part way.
                BkpCtrlLastVal = BkpControlAlign;
                // Row changes are batched while layout is suspended. The finally block always
                // resumes layout and repaints, even after an exception.
                tableLayout_Backuptab.SuspendLayout();
                switch (BkpControlAlign)
                {
                    // Rows 1 and 3 share the space 60/40 percent between OnlineBackupControl and
                    // NetworkBackupControl, with a fixed 15 pixel row 2 between them. Rows 4 to 7
                    // are AutoSize with their panels hidden, so they take no height.
                    case Util.BackupControlAlign.AllControl:
                        tableLayout_Backuptab.RowStyles[1].SizeType = SizeType.Percent;
                        tableLayout_Backuptab.RowStyles[1].Height = 60;
                        OnlineBackupControl.Show();
                        tableLayout_Backuptab.RowStyles[2].SizeType = SizeType.Absolute;
                        tableLayout_Backuptab.RowStyles[2].Height = 15;
                        tableLayout_Backuptab.RowStyles[3].SizeType = SizeType.Percent;
                        tableLayout_Backuptab.RowStyles[3].Height = 40;
                        NetworkBackupControl.Show();
                        tableLayout_Backuptab.RowStyles[4].SizeType = SizeType.AutoSize;
                        pnl_Dummy3.Hide();
                        tableLayout_Backuptab.RowStyles[5].SizeType = SizeType.AutoSize;
                        LocalBackupControl.Hide();
                        tableLayout_Backuptab.RowStyles[6].SizeType = SizeType.AutoSize;
                        pnl_dummy5.Hide();
                        tableLayout_Backuptab.RowStyles[7].SizeType = SizeType.AutoSize;
                        pnl_dummy7.Hide();
                        pnl_NetworkBackupStrip.Hide();
                        break;
                    // Row 5 alone gets 100 percent for LocalBackupControl. Rows 1 to 4 and 6 to 8
                    // are AutoSize with their content hidden, so they collapse.
                    case Util.BackupControlAlign.LocalBackupControl:
                        tableLayout_Backuptab.RowStyles[1].SizeType = SizeType.AutoSize;
                        OnlineBackupControl.Hide();
                        tableLayout_Backuptab.RowStyles[2].SizeType = SizeType.AutoSize;
                        pnl_Dummy1.Hide();
                        tableLayout_Backuptab.RowStyles[3].SizeType = SizeType.AutoSize;
                        NetworkBackupControl.Hide();
                        tableLayout_Backuptab.RowStyles[4].SizeType = SizeType.AutoSize;
                        pnl_Dummy3.Hide();
                        tableLayout_Backuptab.RowStyles[5].SizeType = SizeType.Percent;
                        tableLayout_Backuptab.RowStyles[5].Height = 100;
                        LocalBackupControl.Show();
                        tableLayout_Backuptab.RowStyles[6].SizeType = SizeType.AutoSize;
                        pnl_dummy5.Hide();
                        tableLayout_Backuptab.RowStyles[7].SizeType = SizeType.AutoSize;
                        pnl_dummy7.Hide();
                        tableLayout_Backuptab.RowStyles[8].SizeType = SizeType.AutoSize;
                        pnl_NetworkBackupStrip.Hide();
                        break;
                    // This case gives row 1 100 percent and shows OnlineBackupControl, and it
                    // hides NetworkBackupControl in row 3.
                    case Util.BackupControlAlign.NetworkBackupControl:
                        tableLayout_Backuptab.RowStyles[1].SizeType = SizeType.Percent;
                        tableLayout_Backuptab.RowStyles[1].Height = 100;
                        OnlineBackupControl.Show();

                        tableLayout_Backuptab.RowStyles[2].SizeType = SizeType.AutoSize;
                        pnl_Dummy1.Hide();
                        tableLayout_Backuptab.RowStyles[3].SizeType = SizeType.AutoSize;
                        NetworkBackupControl.Hide();
                        tableLayout_Backuptab.RowStyles[4].SizeType = SizeType.AutoSize;
                        pnl_Dummy3.Hide();
                        tableLayout_Backuptab.RowStyles[5].SizeType = SizeType.AutoSize;
                        LocalBackupControl.Hide();
                        // With a mapped drive, row 6 becomes a 15 pixel row and the network strip
                        // is shown before ShowNetworkControl runs.
                        if (bOnlineBkpHasMapDrive)
                        {
                            tableLayout_Backuptab.RowStyles[6].SizeType = SizeType.Absolute;
                            tableLayout_Backuptab.RowStyles[6].Height = 15;
                            pnl_NetworkBackupStrip.Show();
                        }

                        ShowNetworkControl();


                        // When IDRIVEAPPLICATION is not 4, row 6 is collapsed again and the strip
                        // hidden. The strip therefore stays only when bOnlineBkpHasMapDrive is
                        // true and IDRIVEAPPLICATION equals 4.
                        if (Client.Utility.UserDetails.IDRIVEAPPLICATION != 4)
                        {
                            tableLayout_Backuptab.RowStyles[6].SizeType = SizeType.AutoSize;
                            pnl_dummy5.Hide();
                            pnl_NetworkBackupStrip.Hide();
                        }



                        tableLayout_Backuptab.RowStyles[7].SizeType = SizeType.AutoSize;
                        pnl_dummy7.Hide();
                        break;
                    // Row 1 takes 100 percent for OnlineBackupControl. Row 2 becomes a 15 pixel
                    // row with pnl_Dummy1 shown only when bOnlineBkpHasMapDrive is true; otherwise
                    // it collapses.
                    case Util.BackupControlAlign.OnlineBackupControl:
                        tableLayout_Backuptab.RowStyles[1].SizeType = SizeType.Percent;
                        tableLayout_Backuptab.RowStyles[1].Height = 100;
                        OnlineBackupControl.Show();
                        if (bOnlineBkpHasMapDrive)
                        {
                            tableLayout_Backuptab.RowStyles[2].SizeType = SizeType.Absolute;
                            tableLayout_Backuptab.RowStyles[2].Height = 15;
                            pnl_Dummy1.Show();
                        }
                        else
                        {
                            tableLayout_Backuptab.RowStyles[2].SizeType = SizeType.AutoSize;
                            pnl_Dummy1.Hide();
                        }
                        tableLayout_Backuptab.RowStyles[3].SizeType = SizeType.AutoSize;
                        NetworkBackupControl.Hide();
                        tableLayout_Backuptab.RowStyles[4].SizeType = SizeType.AutoSize;
                        pnl_Dummy3.Hide();
                        tableLayout_Backuptab.RowStyles[5].SizeType = SizeType.AutoSize;
                        LocalBackupControl.Hide();
                        tableLayout_Backuptab.RowStyles[6].SizeType = SizeType.AutoSize;
                        pnl_dummy5.Hide();
                        tableLayout_Backuptab.RowStyles[8].SizeType = SizeType.AutoSize;
                        pnl_dummy7.Hide();
                        // Strip visibility follows bOnlineBkpHasMapDrive directly rather than
                        // being forced hidden.
                        pnl_NetworkBackupStrip.Visible = bOnlineBkpHasMapDrive;
                        break;
                    // Same as the OnlineBackupControl layout, except that row 2 always collapses
                    // and pnl_Dummy1 stays hidden whatever the mapped drive flag.
                    case Util.BackupControlAlign.LocalBackupEventControl:
                        tableLayout_Backuptab.RowStyles[1].SizeType = SizeType.Percent;
                        tableLayout_Backuptab.RowStyles[1].Height = 100;
                        OnlineBackupControl.Show();

                        tableLayout_Backuptab.RowStyles[2].SizeType = SizeType.AutoSize;
                        pnl_Dummy1.Hide();
                        tableLayout_Backuptab.RowStyles[3].SizeType = SizeType.AutoSize;
                        NetworkBackupControl.Hide();
                        tableLayout_Backuptab.RowStyles[4].SizeType = SizeType.AutoSize;
                        pnl_Dummy3.Hide();
                        tableLayout_Backuptab.RowStyles[5].SizeType = SizeType.AutoSize;
                        LocalBackupControl.Hide();
                        tableLayout_Backuptab.RowStyles[6].SizeType = SizeType.AutoSize;
                        pnl_dummy5.Hide();
                        tableLayout_Backuptab.RowStyles[7].SizeType = SizeType.AutoSize;
                        pnl_dummy7.Hide();
                        pnl_NetworkBackupStrip.Visible = bOnlineBkpHasMapDrive;
                        break;
                }


            }
            catch
            {
            }
            finally
            {
                // A mode with no case here changes no rows, but BkpCtrlLastVal has already been
                // updated.
                tableLayout_Backuptab.ResumeLayout();
                tableLayout_Backuptab.Refresh();
            }
        }

        /// <summary>
        /// Fills the sender panel's Bounds with a solid brush with 8 pixel rounded top corners and
        /// square bottom corners. The brush is disposed after each paint. A sender that is not a
        /// Panel makes the cast null, and the resulting exception is discarded.
        /// </summary>
        private void BackupPanelStrip_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                using (var stripBrush = new SolidBrush(Color.FromArgb(143, 172, 187)))
                    e.Graphics.FillRoundedRectangle(stripBrush, (sender as Panel).Bounds
                                                , new Point(0, 0), new UserControls.Utility.CornerRadius() { TopLeft = 8, TopRight = 8, BottomLeft = 0, BottomRight = 0 });
            }
            catch
            { }
        }

        /// <summary>
        /// Both restore radio buttons raise CheckedChanged on every switch, so only the one now
        /// checked acts. Online restore hides the drive list, disables snapshots and selects tree
        /// type 0.
        /// </summary>
        private void rbOnlineRestore_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rbOnlineRestore.Checked)
                {
                    cmbbox_drivelist.Visible = false;
                    // The checked button is drawn bold in blue (0,113,188) and the other in
                    // regular black, using new Font objects built from the current ones.
                    rbOnlineRestore.Font = new Font(rbOnlineRestore.Font, FontStyle.Bold);
                    rbOnlineRestore.ForeColor = Color.FromArgb(0, 113, 188);
                    rbLocalRestore.Font = new Font(rbLocalRestore.Font, FontStyle.Regular);
                    rbLocalRestore.ForeColor = Color.Black;
                    pic_Snapshots.Enabled = false;
                    cmbbox_RestoreTreeType.SelectedIndex = 0;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Local restore closes the version history panel if it is open, then selects tree type 1.
        /// </summary>
        private void rbLocalRestore_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                
                if (rbLocalRestore.Checked)
                {
                    rbLocalRestore.Font = new Font(rbLocalRestore.Font, FontStyle.Bold);
                    rbLocalRestore.ForeColor = Color.FromArgb(0, 113, 188);
                    rbOnlineRestore.Font = new Font(rbOnlineRestore.Font, FontStyle.Regular);
                    rbOnlineRestore.ForeColor = Color.Black;
                    if (pnl_VersionHistory.Visible)
                        CloseVersionHistory();
                    cmbbox_RestoreTreeType.SelectedIndex = 1;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Choosing online backup applies the NetworkBackupControl layout, which shows
        /// OnlineBackupControl. The handler then restyles both buttons, shows pnl_Sync unless
        /// _NoMirrorPath is set, and reports the change with true.
        /// </summary>
        private void rdbOnlineBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdbOnlineBackup.Checked)
                {
                    AlignBackupControl(Util.BackupControlAlign.NetworkBackupControl);
                    rdbOnlineBackup.Font = new Font(rdbOnlineBackup.Font, FontStyle.Bold);
                    rdbOnlineBackup.ForeColor = Color.FromArgb(0, 113, 188);
                    rdbLocalBackup.Font = new Font(rdbLocalBackup.Font, FontStyle.Regular);
                    rdbLocalBackup.ForeColor = Color.Black;
                    if (!_NoMirrorPath)
                        pnl_Sync.Visible = true;
                    else
                        pnl_Sync.Visible = false;
                    // Right-aligns pnl_Sync in the blue strip, leaving 15 pixels plus the help
                    // icon's width, at y = 5. For example, strip 800, sync 120 and help 24 give x
                    // = 800 − 135 − 24 = 641.
                    pnl_Sync.Location = new Point((pnl_BlueStrip.Width - (pnl_Sync.Width + 15)) - pictHelp.Width, 5);
                    OnlineBackupControl.Focus();
                    backupControl_BackupTypeChanged(true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Choosing local backup applies the LocalBackupControl layout and hides pnl_Sync. It
        /// builds the local drive restore tree only while IsLocalTreeview is false, then reports
        /// the change with false.
        /// </summary>
        private void rdbLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdbLocalBackup.Checked)
                {
                    AlignBackupControl(Util.BackupControlAlign.LocalBackupControl);
                    rdbLocalBackup.Font = new Font(rdbLocalBackup.Font, FontStyle.Bold);
                    rdbLocalBackup.ForeColor = Color.FromArgb(0, 113, 188);
                    rdbOnlineBackup.Font = new Font(rdbOnlineBackup.Font, FontStyle.Regular);
                    rdbOnlineBackup.ForeColor = Color.Black;
                    pnl_Sync.Hide();
                    if (!IsLocalTreeview)
                    {
                        SetLocalDriveinRestoreTree();

                    }
                    LocalBackupControl.Focus();
                    backupControl_BackupTypeChanged(false);
                }
                // Runs on both check and uncheck, so every switch between backup types resets the
                // table to the tab page height minus 10, for example 600 to 590.
                tableLayout_Backuptab.Height = Backuptabpage.Height - 10;
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Reuses the snapshot picture's mouse-down handler, passing null for both sender and event
        /// args.
        /// </summary>
        private void btnChange_Click(object sender, EventArgs e)
        {
            pic_Snapshots_MouseDown(null, null);
        }

        private void pic_Snapshots_MouseHover(object sender, EventArgs e)
        {
            // The tooltip text is assigned again on every hover.
            toolTips.SetToolTip(pic_Snapshots, "Snapshots");
        }

        private void pnl_NetworkBackupStrip_Resize(object sender, EventArgs e)
        {
            try
            {
                // Update makes any pending repaint of the strip run at once after a resize, so
                // BackupPanelStrip_Paint redraws against the new bounds.
                pnl_NetworkBackupStrip.Update();
            }
            catch
            {

            }
        }

        /// <summary>
        /// The user and profile names come from a new GlobalOperation. ProfileName on the command
        /// is then overwritten with the current profile name stripped of special characters. The
        /// message goes through the shared TCP client, and no try block catches a send failure.
        /// </summary>
        private void mnu_RecreateDB_Click(object sender, EventArgs e)
        {
            var tmpGO = new GlobalOperation();
            string UserName = tmpGO.sUsername;
            string CurrentProfileName = tmpGO.sprofilename;
            TCPClientWrapper.Instance.SendMessage(new StartArchiveCleanupDBRecreationCommand(UserName, CurrentProfileName, DEFAULT_BKPSET, string.Empty) { ProfileName = Util.StripSpecialChars(Util.GetCurrentProfilename()) });
        }

        /// <summary>
        /// Follows the designer disposal pattern: the components container is released only when
        /// disposing is true, and base.Dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
