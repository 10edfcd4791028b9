/*
 * Event handlers for the settings page. Check boxes, sliders, combos and up-down boxes each pass a
 * key and a string value to AddToBriveDorIniDict or AddToBriveDorServerIniDict, and some also
 * enable, disable or show related controls. The two exclusion lists, lvwExclFullPath and
 * lvwExclPartPath, are edited with keys, mouse-up and context menus. In the full-path list, the
 * first nDefaultCount rows cannot be deleted by key. Help icons fill the shared toolTip1 on click.
 * pnlKnowMore is a floating hint that appears when CDP is checked and hides on close, mouse-down
 * or scroll. "Verify selection now" raises its event on a new thread.
 */
namespace UserControls
{
    using Client;
    using Client.Forms;
    using Client.Utility;
    using Client.Properties;
    using System;
    using System.Security.AccessControl;
    using System.Timers;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Threading;
    using System.Collections.Generic;
    using System.Linq;
    using UserControls;
    using IDComponent;
    using IDComponent.AppResource;
    using AppResource = IDComponent.AppResource;
    using IDComponent.Utility;

    public partial class Settings : UserControl
    {
        #region Mouse Events
        /// <summary>
        /// Delete removes only selected rows whose index is past the first nDefaultCount rows. For
        /// example, with nDefaultCount 3, rows 0 to 2 stay even when selected, and a selected row 3
        /// is removed. F2 opens the list's context menu at the control's top-left corner instead of
        /// renaming.
        /// </summary>
        void lvwExclFullPath_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Delete)
                {
                    foreach (ListViewItem li in lvwExclFullPath.SelectedItems)
                    {
                        if (li.Index > (nDefaultCount - 1))
                        {
                            li.Remove();
                        }
                    }
                }
                else if (e.KeyCode == Keys.F2)
                {
                    mnu_lvwExclFullPath.Show(0, 0);
                }
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in Settings.lvwExclFullPath_KeyUp: " + exp.Message);
            }
        }

        /// <summary>
        /// When the list has rows, the delete menu item is enabled and the last row is tidied. The
        /// last row is removed if an earlier row has the same text and the same image index, so a
        /// file and a folder with the same text both stay. It is also removed if its text is blank
        /// after trimming.
        /// </summary>
        void lvwExclPartPath_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (lvwExclPartPath.Items.Count > 0)
                {
                    mnuExclDeletePartPath.Enabled = true;
                    // Each match removes whichever row is last at that moment. The loop bound is
                    // re-read each pass, so it shrinks as rows go.
                    for (int nTemp = 0; nTemp < (lvwExclPartPath.Items.Count - 1); nTemp++)
                    {
                        if (((lvwExclPartPath.Items[nTemp].Text == lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Text) && (lvwExclPartPath.Items[nTemp].ImageIndex == lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].ImageIndex)))
                        {
                            lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Remove();
                        }
                    }
                    // A row added from the insert menus and left blank is dropped here, for
                    // example "   " after trimming.
                    if (lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Text.Trim() == "")
                    {
                        lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Remove();
                    }
                }
                else
                {
                    mnuExclDeletePartPath.Enabled = false;
                }
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in Settings.lvwExclPartPath_MouseUp: " + exp.Message);
            }
        }

        /// <summary>
        /// Unlike the full-path list, Delete here removes every selected row, with no protected
        /// default rows. F2 shows the menu when nothing is selected and starts an in-place rename
        /// when exactly one row is selected. With two or more rows selected, F2 does nothing.
        /// </summary>
        void lvwExclPartPath_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Delete)
                {
                    foreach (ListViewItem li in lvwExclPartPath.SelectedItems)
                    {
                        li.Remove();
                    }
                }
                else if (e.KeyCode == Keys.F2)
                {
                    if (lvwExclPartPath.SelectedItems.Count == 0)
                    {
                        mnu_lvwExclPartPath.Show(0, 0);
                    }
                    else if (lvwExclPartPath.SelectedItems.Count == 1)
                    {
                        lvwExclPartPath.SelectedItems[0].BeginEdit();
                    }
                }

                // This runs after every key, not just Delete or F2, so a trailing blank row never
                // survives a key press in the list.
                if (lvwExclPartPath.Items.Count > 0 && lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Text.Trim() == "")
                {
                    lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Remove();
                }
                // The duplicate check on the last row runs only when Return is released over the
                // list. It uses the same text and image index rule as the mouse-up handler.
                if (e.KeyCode == Keys.Return)
                {
                    for (int nTemp = 0; nTemp < (lvwExclPartPath.Items.Count - 1); nTemp++)
                    {
                        if (((lvwExclPartPath.Items[nTemp].Text == lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Text) && (lvwExclPartPath.Items[nTemp].ImageIndex == lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].ImageIndex)))
                        {
                            lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Remove();
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in Settings.lvwExclPartPath_KeyUp: " + exp.Message);
            }
        }
        #endregion

        #region flowLayoutPanel Events

        /// <summary>
        /// All four flowLayoutPanel1 handlers move focus to fpnl_OuterPanel, on mouse enter, click,
        /// enter and every paint.
        /// </summary>
        private void flowLayoutPanel1_MouseEnter(object sender, EventArgs e)
        {
            fpnl_OuterPanel.Focus();
        }

        private void flowLayoutPanel1_Click(object sender, EventArgs e)
        {
            fpnl_OuterPanel.Focus();
        }

        private void flowLayoutPanel1_Enter(object sender, EventArgs e)
        {
            fpnl_OuterPanel.Focus();
        }

        private void flowLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {
            fpnl_OuterPanel.Focus();
        }
        #endregion

        #region CheckBox Events

        /// <summary>
        /// Checking CDP stores CDPCHECKED "1" together with the frequency now shown in the combo.
        /// Unchecking stores "0" and disables the frequency controls. Any exception is swallowed,
        /// so a failed step leaves the later steps undone.
        /// </summary>
        private void chkCDP_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkCDP.Checked)
                {
                    AddToBriveDorIniDict("CDPCHECKED", "1");
                    cmbCDPFreq.Enabled = true;
                    lblCDPFreq.Enabled = true;
                    pnlKnowMore.Visible = true;
                    // The hint panel is placed 22 px right of and 50 px below pnlCDP's top-left
                    // corner. For example, pnlCDP at (10, 200) puts it at (32, 250).
                    pnlKnowMore.Location = new Point(pnlCDP.Left + 22, pnlCDP.Top + 50);
                    // The combo shows display text, and the stored CDPFREQ is the dictionary value
                    // whose key equals that text, compared case-insensitively after trimming. If
                    // no key matches, FirstOrDefault's default pair supplies the value.
                    AddToBriveDorIniDict("CDPFREQ", dictCDPFrequencyItems.FirstOrDefault(item => string.Compare(item.Key, cmbCDPFreq.Text.Trim(), true) == 0).Value);
                }
                else
                {
                    AddToBriveDorIniDict("CDPCHECKED", "0");
                    cmbCDPFreq.Enabled = false;
                    lblCDPFreq.Enabled = false;
                    pnlKnowMore.Visible = false;
                }
            }
            catch
            {
                // Do nothing for now
            }
        }

        /// <summary>
        /// <para>This event fires when chkMultiProfile is checked/unchecked</para>
        /// </summary>
        private void chkMultiProfile_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The stored key is "SingleProfile", written "1" when chkMultiProfile is checked
                // and "0" when it is not.
                AddToBriveDorIniDict("SingleProfile", chkMultiProfile.Checked ? "1" : "0");
            }
            catch
            {
                // Do nothing for now
            }
        }

        /// <summary>
        /// <para>Name : chkEnableAutoUpdate_CheckedChanged</para>
        /// <para>Description :  Fires when Auto update is enabled/disabled</para>
        /// </summary>
        private void chkEnableAutoUpdate_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                AddToBriveDorIniDict("AutoUpdateStatus", chkEnableAutoUpdate.Checked ? "1" : "0");
                // AutoUpdateDate is reset to empty on every toggle, whichever way the box goes.
                AddToBriveDorIniDict("AutoUpdateDate", string.Empty);
            }
            catch
            {
                // Do nothing for now
            }
        }

        /// <summary>
        /// <para>Name : chkRestoreDest_CheckedChanged</para>
        /// <para>Description : This event is triggered when chkRestoreDest is checked/unchecked.</para>
        /// </summary>
        private void chkRestoreDest_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                AddToBriveDorIniDict("RESTORELOC", chkRestoreDest.Checked ? "1" : "0");
            }
            catch
            {
                // Do nothing for now
            }
        }

        /// <summary>
        /// <para>Name : chkIgnoreErrors_CheckedChanged</para>
        /// <para>Description : This event is triggered when chkIgnoreErrors is checked/unchecked.</para>
        /// </summary>
        private void chkIgnoreErrors_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                AddToBriveDorIniDict("IGNOREPROTECTIONERRORS", chkIgnoreErrors.Checked ? "1" : "0");
            }
            catch
            {
                // Do nothing for now
            }
        }

        /// <summary>
        /// <para>Name : chkMultiEngine_CheckedChanged</para>
        /// <para>Description : This event is triggered when chkMultiEngine is checked/unchecked.</para>
        /// </summary>
        private void chkMultiEngine_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                AddToBriveDorIniDict("MULTIENGINE", chkMultiEngine.Checked ? "1" : "0");
            }
            catch
            {
                // Do nothing for now
            }
        }

        /// <summary>
        /// <para>Name : chkSleepMode_CheckedChanged</para>
        /// <para>Description : This event is triggered when chkSleepMode is checked/unchecked.</para>
        /// </summary>
        private void chkSleepMode_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                AddToBriveDorIniDict("SLEEPMODE", chkSleepMode.Checked ? "1" : "0");
                // Turning sleep mode on forces checkBoxdntslp checked and locks it. Turning it off
                // unchecks it and unlocks it. Both changes raise checkBoxdntslp_CheckedChanged,
                // which writes SLEEPMODEATBACKUP to match.
                if (chkSleepMode.Checked == true)
                {
                    checkBoxdntslp.CheckState = CheckState.Checked;
                    checkBoxdntslp.Enabled = false;
                }
                else
                {
                    checkBoxdntslp.CheckState = CheckState.Unchecked;
                    checkBoxdntslp.Enabled = true;
                }
            }
            catch
            {
                // Do nothing for now
            }
        }

        /// <summary>
        /// <para>Name : chkshutdown_CheckedChanged</para>
        /// <para>Description : This event is triggered when chkshutdown is checked/unchecked.</para>
        /// </summary>
        private void chkshutdown_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                AddToBriveDorIniDict("SHUTDOWN", chkshutdown.Checked ? "1" : "0");
            }
            catch
            {
                // Do nothing for now
            }
        }

        /// <summary>
        /// <para>This event fires when key is pressed in txtMPCName</para>
        /// </summary>
        private void txtMPCName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // function to check alphanumeric,control key and '_' char('-' allowed)
            e.Handled = !(char.IsLetterOrDigit(e.KeyChar) || char.IsControl(e.KeyChar) || e.KeyChar == '_' || e.KeyChar == '-');
        }

        /// <summary>
        /// <para>This event fires when key is pressed up in txtMPCName</para>
        /// </summary>
        private void txtMPCName_KeyUp(object sender, KeyEventArgs e)
        {
            // Clearing the name falls back to the machine name in upper case. The check runs on
            // key-up, so the box refills as soon as the last character is deleted.
            if (this.txtMPCName.Text.Trim().ToUpper() == "")
            {
                this.txtMPCName.Text = System.Environment.MachineName.ToUpper();
            }
        }

        private void chkEncryption_Click(object sender, EventArgs e)
        {
            try
            {
                // The GlobalOp field is replaced with a new GlobalOperation on each click.
                GlobalOp = new GlobalOperation();
                Util objUtil = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                // Checking with no key entered enables both key boxes and focuses the first, so
                // one can be typed. Unchecking while a key exists disables both boxes but keeps
                // the text.
                if (chkEncryption.Checked)
                {
                    if (txtEncKey.Text.Trim() == "")
                    {
                        txtEncKey.Enabled = true;
                        txtChfEncKey.Enabled = true;
                        txtEncKey.Focus();
                    }
                    // ENCON goes through AddToBriveDorServerIniDict, unlike the check boxes above,
                    // which use AddToBriveDorIniDict.
                    AddToBriveDorServerIniDict("ENCON", "1");
                }
                else
                {
                    if (!string.IsNullOrEmpty(txtEncKey.Text.Trim()))
                    {
                        txtEncKey.Enabled = false;
                        txtChfEncKey.Enabled = false;
                    }
                    AddToBriveDorServerIniDict("ENCON", "0");
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region CustomButton Events

        /// <summary>
        /// Toggles the encryption section. Collapsed, the panel is 35 px taller than the button's
        /// bottom edge; expanded, it is 40 px taller than the contents' bottom edge. The button is
        /// put back at (25, 5) either way.
        /// </summary>
        private void cstBtnEncryption_Click(object sender, EventArgs e)
        {
            if (pnlEncryptionContents.Visible == true)
            {
                pnlEncryptionContents.Hide();
                pnlEncryption.Height = cstBtnEncryption.Bottom + 35;
            }
            else
            {
                pnlEncryptionContents.Show();
                pnlEncryption.Height = pnlEncryptionContents.Bottom + 40;
            }
            cstBtnEncryption.Location = new Point(25, 5);
        }
        #endregion
        private bool MirrorRelativeMsgFrm(string strMirrRelative)
        {
            bool Result = false;

            try
            {
                Result = true;
            }
            catch (Exception)
            {
                Result = false;
            }
            return Result;
        }

        private void cmbMirrRel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The choice is recorded before the custom-build test, so cmbMirrorRelativeText
            // follows the combo in every build, while the MIRROR key and the controls change only
            // in custom builds.
            cmbMirrorRelativeText = cmbMirrRel.Text;
            if (Util.IsCustomBuildSetup)
            {
                try
                {
                    if (cmbMirrRel.SelectedIndex == 0)
                    {
                        AddToBriveDorServerIniDict("MIRROR", "1");
                        // Index 0 selects mirror. The name box is editable only once
                        // IsInteractiveBackupCompleted returns true, and it is refilled from
                        // GetCompName for g_strUserName.
                        IsMPCEditable = IsInteractiveBackupCompleted();
                        txtMPCName.Text = objUtil.GetCompName(g_strUserName);
                        btnBackupLocation.Visible = false;
                    }
                    else
                    {
                        AddToBriveDorServerIniDict("MIRROR", "0");
                        string BackupLoc = string.Empty;
                        // The stored backup location is read from the BACKUP_LOCATION file in the
                        // user's folder, sAppPath + IBCOMMON + "\" + g_strUserName + "\". In this
                        // mode the name box holds that path rather than a computer name and cannot
                        // be edited.
                        objUtil.Read_File_Line(GlobalOp.sAppPath + IBCOMMON + "\\" + g_strUserName + "\\", BACKUP_LOCATION, ref BackupLoc);
                        IsMPCEditable = false;
                        // An empty or missing stored location leaves whatever text the box already
                        // had.
                        if (!string.IsNullOrEmpty(BackupLoc))
                        {
                            txtMPCName.Text = BackupLoc;
                        }
                        btnBackupLocation.Visible = true;
                    }
                }
                catch
                {
                    // Do nothing for now
                }
            }
        }

        /// <summary>
        /// A NumericUpDown holds an inner TextBox. When its text does not parse as an integer, for
        /// example after the user clears it, the value is reset to 5 and "5" is stored as
        /// FailPercentValue. Text that parses is left alone, and nothing is written here.
        /// </summary>
        private void UpDnFailPerc_Leave(object sender, EventArgs e)
        {
            int val = 0;
            foreach (Control item in UpDnFailPerc.Controls)
            {
                if (item is TextBox)
                {
                    if (!Int32.TryParse(((TextBox)item).Text, out val))
                    {
                        UpDnFailPerc.Value = 5;
                        ((TextBox)item).Text = "5";
                        AddToBriveDorServerIniDict("FailPercentValue", "5");
                    }
                }
            }
        }

        /// <summary>
        /// Same recovery as the fail-percentage box, with 2 as the fallback stored under NoofDays.
        /// </summary>
        private void UpDnNotify_Leave(object sender, EventArgs e)
        {
            int val = 0;
            foreach (Control item in UpDnNotify.Controls)
            {
                if (item is TextBox)
                {
                    if (!Int32.TryParse(((TextBox)item).Text, out val))
                    {
                        UpDnNotify.Value = 2;
                        ((TextBox)item).Text = "2";
                        AddToBriveDorServerIniDict("NoofDays", "2");
                    }
                }
            }
        }

        /// <summary>
        /// Opens the LocalBrowse dialog in "backup" mode and returns the chosen BackupPath. It
        /// returns an empty string when the dialog closes with anything but Yes, or when an
        /// exception occurs.
        /// </summary>
        private string GetBackupLocation()
        {
            string strPreferencesCancelBtn = string.Empty;
            try
            {
                m_RemoteBrowser = new LocalBrowse("RemoteBrowser", "*.*");
                GlobalOperation GlobalOp = new GlobalOperation();
                Util objUtil = new Util(GlobalOp.sAppPath, GlobalOp.sEXEPath);
                m_RemoteBrowser.SetWindowType("backup");
                if (m_RemoteBrowser.ShowDialog() == DialogResult.Yes)
                {
                    strPreferencesCancelBtn = m_RemoteBrowser.BackupPath;
                }
            }
            catch
            {
                // Do nothing for now
            }
            return strPreferencesCancelBtn;
        }

        private void btnBackupLocation_Click(object sender, EventArgs e)
        {
            string strLocation = GetBackupLocation();
            // An empty result, from a cancel or an error, keeps the current text in txtMPCName.
            if (!string.IsNullOrEmpty(strLocation))
            {
                txtMPCName.Text = strLocation;
            }        
        }

        /// <summary>
        /// The tooltip carries the box's full text, so a long backup path that is cut off in the
        /// box can still be read.
        /// </summary>
        private void txtMPCName_MouseHover(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(txtMPCName, txtMPCName.Text);
        }

        private void pictMirrorRelative_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictMirrorRelative, TextMessages.ToolTipMessage("Preferences.pictMirrorRelative"));
        }

        private void ComboVerifySelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The up-down value is clamped for the new unit before PrepareVerifySelectionValue
                // builds the stored string, so a value such as 45 carried over from minutes is cut
                // down when switching to days.
                VaildateUpDnVal();
                if (ComboVerifySelection.SelectedIndex == 0)
                {
                    // Only index 0 shows the "at" label and the time picker.
                    lblAt.Visible = DTPickerVerifySelection.Visible = true;
                }
                else
                {
                    lblAt.Visible = DTPickerVerifySelection.Visible = false;
                }
                // VerifySelectionDuration is rebuilt from the combo, the up-down and the time
                // picker on every change to any of them.
                AddToBriveDorServerIniDict("VerifySelectionDuration", PrepareVerifySelectionValue());
            }
            catch
            {
                // Do nothing for now
            }
        }

        private void UpDownVerifySelection_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                VaildateUpDnVal();
                AddToBriveDorServerIniDict("VerifySelectionDuration", PrepareVerifySelectionValue());
            }
            catch
            {
                // Do nothing for now
            }
        }

        private void DTPickerVerifySelection_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                AddToBriveDorServerIniDict("VerifySelectionDuration", PrepareVerifySelectionValue());
            }
            catch
            {
                // Do nothing for now
            }
        }

        /// <summary>
        /// <para>Viewed Period validating method</para>
        /// </summary>
        private void VaildateUpDnVal()
        {
            // The range depends on the unit index. Index 0 is clamped to 1..30, for example 0
            // becomes 1 and 45 becomes 30. Index 1 has only an upper cap, and index 2 is capped at
            // 59. Any other index is left unclamped.
            switch (ComboVerifySelection.SelectedIndex)
            {
                case 0:
                    if (UpDownVerifySelection.Value > 30)
                    {
                        // Assigning Value raises ValueChanged, which re-enters this method through
                        // UpDownVerifySelection_ValueChanged. The second pass finds the value in
                        // range and stores it.
                        UpDownVerifySelection.Value = 30;
                    }
                    if (UpDownVerifySelection.Value < 1)
                    {
                        UpDownVerifySelection.Value = 1;
                    }
                    break;

                case 1:
                    if (UpDownVerifySelection.Value > 22)
                    {
                        // Anything above 22 becomes 23, so 23 is the largest value kept. For
                        // example, 25 becomes 23, and 23 itself is rewritten as 23.
                        UpDownVerifySelection.Value = 23;
                    }
                    break;
                case 2:
                    if (UpDownVerifySelection.Value > 59)
                    {
                        UpDownVerifySelection.Value = 59;
                    }
                    break;
            }
        }

        /// <summary>
        /// Shared handler for the lock icons. It shows the localized lock-help text as the sender's
        /// tooltip, and does nothing when the text is empty or the sender is not a PictureBox.
        /// </summary>
        private void LockIconsClickOrHover(object sender, EventArgs e)
        {
            try
            {
                if (sender is PictureBox)
                {
                    string strMessage = string.Empty;
                    PictureBox thisPictBox = (sender as PictureBox);

                    strMessage = AppResource.ToolTips.GetLocalizationString("MSG_LOCKICON_HELP");

                    if (!string.IsNullOrEmpty(strMessage))
                    {
                        toolTip1.SetToolTip(thisPictBox, strMessage);
                    }
                }
            }
            catch
            {
            }
        }

        private void CheckBoxesMouseHover(object sender, EventArgs e)
        {
            try
            {
                if (sender is CheckBox)
                {
                    string strMessage = string.Empty;
                    CheckBox thisChkBox = (sender as CheckBox);

                    // An AutoCheck box is one the user can toggle, so it gets no lock hint.
                    // chk7DaysAlert is also treated as unlocked when IsSchBkpFailureAlertLocked is
                    // false, even if AutoCheck is off.
                    if(thisChkBox.AutoCheck == true || 
                        (thisChkBox.Name == "chk7DaysAlert" && prefLockSettings_Instance.IsSchBkpFailureAlertLocked == false))
                    {
                        // RemoveAll clears the tooltip of every control on toolTip1, including the
                        // help icons. Those are set again the next time each icon is clicked.
                        toolTip1.RemoveAll();
                        return;
                    }
                    
                    strMessage = AppResource.ToolTips.GetLocalizationString("MSG_LOCKICON_HELP");

                    if (!string.IsNullOrEmpty(strMessage))
                    {
                        toolTip1.SetToolTip(thisChkBox, strMessage);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// <para>Raises the VerifySelectionNowClicked event</para>
        /// </summary>
        /// <param name="e">Empty EventArgs</param>
        private void OnVerifySelectionNowClicked(EventArgs e)
        {
            // Subscribers run on the thread that calls this method, which is the worker thread
            // started by btn_VerifySelectionNow_Click.
            if (VerifySelectionNowClicked != null)
            {
                VerifySelectionNowClicked(this, e);
            }
        }

        private void btn_VerifySelectionNow_Click(object sender, EventArgs e)
        {
            // The handlers of VerifySelectionNowClicked run off the UI thread, so any control
            // access in them must be marshalled to the UI thread. The new thread is a foreground
            // thread by default and keeps the process alive until the handlers return.
            Thread thread = new Thread(new ThreadStart(VerifySelectionNowThreadProc));
            thread.Start();
        }

        /// <summary>
        /// <para>Verify selection thread</para>
        /// </summary>
        private void VerifySelectionNowThreadProc()
        {
            OnVerifySelectionNowClicked(new EventArgs());
        }

        /// <summary>
        /// Both radio handlers fire when the choice changes. Each shows one list and hides the
        /// other, and they agree on the end state.
        /// </summary>
        private void rbFullPathExclude_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (PREF_EXCLUDE_LSTVIEW_HEADER1.Checked)
                {
                    lvwExclFullPath.Show();
                    lvwExclPartPath.Hide();
                }
                else
                {
                    lvwExclFullPath.Hide();
                    lvwExclPartPath.Show();
                }
            }
            catch
            {
            }
        }

        private void rbPartialPathExclude_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (PREF_EXCLUDE_LSTVIEW_HEADER2.Checked)
                {
                    lvwExclPartPath.Show();
                    lvwExclFullPath.Hide();
                }
                else
                {
                    lvwExclPartPath.Hide();
                    lvwExclFullPath.Show();
                }
            }
            catch
            {
            }
        }

        private void upDnStartAutoBkpInMinutes_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Only positive values are stored as AUTO_BKP_INTERVAL. A 0 leaves the previously
                // recorded interval in place.
                if (UpDnStartAutoBkpInMinutes.Value > 0)
                {
                    AddToBriveDorServerIniDict("AUTO_BKP_INTERVAL", string.Format("{0}", UpDnStartAutoBkpInMinutes.Value));
                }
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in Settings.UpDnNotify_ValueChanged: " + exp.Message);
            }
        }

        private void chkStartAutoBkp_CheckedChanged(object sender, EventArgs e)
        {
            AddToBriveDorServerIniDict("AUTO_BKP_ENABLED", chkStartAutoBkp.Checked ? "1" : "0");
            // The minutes box is usable only while automatic backup is on.
            UpDnStartAutoBkpInMinutes.Enabled = chkStartAutoBkp.Checked;
        }

        private void pictFailPerc_Click(object sender, EventArgs e)
        {
            string strMessage = TextMessages.ToolTipMessage("Preferences.pictFailPerc");
            // The tooltip format receives the product name and the current fail percentage as its
            // two arguments, in that order.
            strMessage = string.Format(strMessage, Util.ProductName, UpDnFailPerc.Value.ToString());
            toolTip1.SetToolTip(pictFailPerc, strMessage);
        }

        private void pictVerifyBkpSet_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictVerifyBkpSet, TextMessages.ToolTipMessage("Preferences.pictVerifyBkpSet"));
        }
        private void pictBkpLocation_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictBkpLocation, TextMessages.ToolTipMessage("Preferences.pictBkpLocation"));
        }
        private void pictStartAutoBkp_Click(object sender, EventArgs e)
        {
            string strMessage = TextMessages.ToolTipMessage("Preferences.pictStartAutoBkp");
            // The current minute count is placed into the tooltip format, so the hint matches the
            // up-down's value.
            strMessage = string.Format(strMessage, UpDnStartAutoBkpInMinutes.Value.ToString());
            toolTip1.SetToolTip(pictStartAutoBkp, strMessage);
        }

        private void pictIgnoreErrorsHelp_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictIgnoreErrorsHelp, TextMessages.ToolTipMessage("Preferences.pictIgnoreErrorsHelp"));
        }

        private void pictMultiEngineHelp_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictMultiEngineHelp, TextMessages.ToolTipMessage("Preferences.pictMultiEngineHelp"));
        }

        private void pictMoreClose_Click(object sender, EventArgs e)
        {
            try
            {
                // The close icon, a mouse-down on a panel and a scroll of the outer panel each
                // hide the CDP hint.
                pnlKnowMore.Visible = false;
            }
            catch
            {
                //  Do Nothing
            }
        }

        private void pnl_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                pnlKnowMore.Visible = false;
            }
            catch
            {
                //  Do Nothing
            }
        }

        private void fpnl_OuterPanel_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                pnlKnowMore.Visible = false;
            }
            catch
            {
                //  Do Nothing
            }
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Shows the same fail-percentage tooltip as pictFailPerc_Click, attached to
            // pictFailPerc.
            string strMessage = TextMessages.ToolTipMessage("Preferences.pictFailPerc");
            strMessage = string.Format(strMessage, Util.ProductName, UpDnFailPerc.Value.ToString());
            toolTip1.SetToolTip(pictFailPerc, strMessage);
        }

        private void pctCPUThrottle_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pctCPUThrottle, TextMessages.ToolTipMessage("Preferences.CPUThrottle"));
        }

        private void trackBarCPUThrottle_Scroll_1(object sender, EventArgs e)
        {
            // The raw track-bar value is stored as CPUTHROTTLE, and the label adds "%", so 40
            // becomes "40%".
            AddToBriveDorIniDict("CPUTHROTTLE", trackBarCPUThrottle.Value.ToString());
            lblThrottlePercentage.Text = string.Format("{0}", trackBarCPUThrottle.Value) + "%";
        }
        #region picturebox for how to upload optimal cpu usage during rename/copy
        private void pictoptintwrkUpdate_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictoptintwrkUpdate, TextMessages.ToolTipMessage("Preferences.pictoptintwrkUpdate"));
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's components container only on an explicit dispose, then lets
            // the base class release the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
        #endregion
}
