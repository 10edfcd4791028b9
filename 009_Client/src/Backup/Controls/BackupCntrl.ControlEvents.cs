/*
 * Event handlers for a backup panel that manages named backup sets in a combo box, mirrors the
 * backup progress onto a circular indicator, and adjusts its own images, tooltips and layout. The
 * field backupSetName holds the current set's name. The selection-change handler sets it, and the
 * add, remove, rename, schedule and leave handlers read it. Changes reach the owner only through
 * events such as OnBackupsetAdded, OnDeleteBackupSet, OnBackupSetNameRenamed, OnBackupsetChanged
 * and LaunchSchedulerScreen. The per-profile default name, DEFAULT_BKPSET plus "_" plus the
 * current profile name, can't be removed, renamed or given a context menu.
 */
#region Namespace
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Client.Forms;
using Client.Utility;
using IDComponent;
using IDComponent.Utility;
using UserControls;
using UserControls.Utility;
using Util = IDComponent.Utility.Util;
using Resources = Backup.Properties.Resources;
using AppResource = IDComponent.AppResource;

#endregion

namespace Backup.Controls
{
    public partial class BackupCntrl : UserControl
    {
        private void pic_BkpsetAdd_Click(object sender, EventArgs e)
        {
            GlobalOperation objglobal = new GlobalOperation();
            Util objutil = new Util(objglobal.sAppPath, objglobal.sEXEPath);
            try
            {
                // Puts the add icon back to its normal image when the click is handled.
                pic_BkpsetAdd.Image = Resources.ib_ico_bsetadd_nor;

                // The name match ignores case. For a profile named Home, a set named
                // DEFAULT_BKPSET followed by "_home" already counts as the default and sends the
                // click to the dialog branch.
                if (!cmbbox_BackupsetName.Items.Cast<string>().ToList().Any(s => s.ToLowerInvariant() == DEFAULT_BKPSET.ToLowerInvariant() + "_" + Util.GetCurrentProfilename().ToLowerInvariant()))
                {
                    // Items.Add returns the new item's index, so the default set is added and
                    // selected in one step. Selecting it raises SelectedIndexChanged, which loads
                    // its contents into the grid.
                    cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.Items.Add(DEFAULT_BKPSET + "_" + Util.GetCurrentProfilename());
                    objutil.WriteBackupSetXML(DEFAULT_BKPSET + "_" + Util.GetCurrentProfilename(), objglobal.sUsername, BackupSetType.Backup);
                }
                else
                {
                    List<string> lstBackupSetContent = new List<string>();
                    // Reads the user's existing set names, passing -1 as the type argument, so the
                    // dialog can check the new name against them.
                    objutil.ReadXMLBackupset(objglobal.sUsername, ref lstBackupSetContent, -1);

                    frmMultipleBackupset ObjMultipleBackupset = new frmMultipleBackupset(lstBackupSetContent, true, "");
                    if (ObjMultipleBackupset.ShowDialog() == DialogResult.OK)
                    {
                        string newBackupsetName = ObjMultipleBackupset.BackupsetName.Trim();
                        // The trimmed name is added to the combo box only if writing it to the
                        // backup set XML succeeds, so the list and the file stay in step.
                        if (objutil.WriteBackupSetXML(newBackupsetName, objglobal.sUsername, BackupSetType.Backup))
                        {
                            cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.Items.Add(newBackupsetName);
                            if (OnBackupsetAdded != null)
                                OnBackupsetAdded(backupSetName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void pic_BkpsetRemove_Click(object sender, EventArgs e)
        {
            /// if Cmb box index greater than or equal to 0 means the Cmb box contains items
            if (cmbbox_BackupsetName.SelectedIndex >= 0 && cmbbox_BackupsetName.Text.ToLowerInvariant() != DEFAULT_BKPSET.ToLowerInvariant() + "_" + Util.GetCurrentProfilename().ToLowerInvariant())
            {
                // Deletion is left to the subscriber; this handler changes neither the list nor
                // the XML.
                if (OnDeleteBackupSet != null)
                {
                    OnDeleteBackupSet(backupSetName);
                }
            }
            else if (cmbbox_BackupsetName.Text.ToLowerInvariant() == DEFAULT_BKPSET.ToLowerInvariant() + "_" + Util.GetCurrentProfilename().ToLowerInvariant())
            {
                // Shown when the default set is selected. The localized message gets the set's
                // name filled in. If nothing is selected and the text isn't the default name, the
                // click does nothing.
                UserControls.MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_DEFAULT_DELETE"), cmbbox_BackupsetName.Text), "", MessageBoxFormButtons.OK);
            }
        }

        /// <summary>
        /// Drops the named set from the list and selects the first remaining entry. The name must
        /// be in the list, or IndexOf yields -1 and RemoveAt throws.
        /// </summary>
        public void RemoveBackupSet(string bkpsetname)
        {
            cmbbox_BackupsetName.Items.RemoveAt(cmbbox_BackupsetName.Items.IndexOf(bkpsetname));
            if (cmbbox_BackupsetName.Items.Count > 0)
            {
                cmbbox_BackupsetName.SelectedIndex = 0;
                // Keeps backupSetName in step with the new selection, even when
                // SelectedIndexChanged has already run.
                backupSetName = cmbbox_BackupsetName.Text;
            }
        }

        private void cmbbox_BackupsetName_KeyDown(object sender, KeyEventArgs e)
        {
            string strTxt = cmbbox_BackupsetName.Text;

            // Reserved names are stored in upper case and checked against the upper-cased input,
            // so the check ignores case.
            List<string> DisallowBKPSetNames = new List<string>();
            DisallowBKPSetNames.Add(Constants.EXCH_BKPSET.ToUpper());
            DisallowBKPSetNames.Add(Constants.EXCH_BRICK_BKPSET.ToUpper());
            DisallowBKPSetNames.Add(Constants.ORACLE_BKPSET_NAME.ToUpper());
            DisallowBKPSetNames.Add(Constants.SHP_BKPSET.ToUpper());
            DisallowBKPSetNames.Add(Constants.SYSST_BKPSET.ToUpper());

            GlobalOperation objglobal = new GlobalOperation();
            //Disallow user to edit default backupset's name for CLI and default local backupset and online backupset name
            if (strTxt.ToLowerInvariant() == (DEFAULT_BKPSET + "_" + Util.GetCurrentProfilename()).ToLowerInvariant() ||
                strTxt.ToLowerInvariant() == ("LocalBackupset" + "_" + Util.GetCurrentProfilename()).ToLowerInvariant() ||
                strTxt.ToLowerInvariant() == ("MappeddriveBackupset_Online" + "_" + Util.GetCurrentProfilename()).ToLowerInvariant() ||
                Main_UI.bBackupIsRunning)
            {
                // Any key is swallowed and focus leaves the combo box. This keeps the default,
                // local and online default names from being edited, and blocks all renaming while
                // a backup runs.
                e.SuppressKeyPress = true;
                this.Focus();
                return;
            }

            // A rename happens only on Enter with text that isn't blank. The checks run in order:
            // reserved name, duplicate, then invalid file-name characters, and the first failure
            // shows its message and stops.
            if (e.KeyData == Keys.Return && !string.IsNullOrEmpty(strTxt.Trim()))
            {
                // The SQL prefix check is a plain StartsWith, so it is case-sensitive, unlike the
                // reserved-name list.
                if (DisallowBKPSetNames.Contains(strTxt.ToUpper()) || strTxt.StartsWith(Constants.SQL_BKPSET))
                {
                    UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPS_RESVRD_NAME"), "", MessageBoxFormButtons.OK);
                    return;
                }
                else if (cmbbox_BackupsetName.Items.ContainsString(strTxt, true))
                {
                    UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPS_DUPLICATE_NAME"), "", MessageBoxFormButtons.OK);
                    return;
                }
                else if (strTxt.Trim().IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
                {
                    UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPS_INAVLID_NAME"), "", MessageBoxFormButtons.OK);
                    return;
                }
                // Backup name does not contain Invalid characters
                else
                {
                    //Make Changes in backup xml file
                    objUtil.UpdateBackupSetXML(backupSetName, strTxt, objglobal.sUsername);
                    // The old name is saved before the list is edited, because reselecting the
                    // item can change backupSetName through SelectedIndexChanged.
                    string oldBackupSetName = backupSetName;
                    int currentIndex = cmbbox_BackupsetName.Items.IndexOf(backupSetName);

                    // Removing and inserting at the same index keeps the renamed set where it was
                    // in the list.
                    cmbbox_BackupsetName.Items.RemoveAt(currentIndex);
                    cmbbox_BackupsetName.Items.Insert(currentIndex, strTxt);
                    cmbbox_BackupsetName.SelectedIndex = currentIndex;

                    if (OnBackupSetNameRenamed != null)
                        OnBackupSetNameRenamed(oldBackupSetName, strTxt);
                }
            }
        }

        private void cmbbox_BackupsetName_Leave(object sender, EventArgs e)
        {
            // Only a combo box left empty is restored. Any other text stays as typed until Enter
            // commits it through the KeyDown handler.
            if (string.IsNullOrEmpty(cmbbox_BackupsetName.Text))
            {
                //Case where user removed existing name, restore  its value to previous name OR
                //case where prior to this case, user has entered an invalid name, hence replacing its value with backupsetname
                if (!string.IsNullOrEmpty(backupSetName))
                {
                    // Falls back to the last selected set. If that name is no longer in the list,
                    // IndexOf gives -1 and the selection is cleared.
                    cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.Items.IndexOf(backupSetName);
                }
                else
                {
                    // With no previous set, the per-profile default set is selected instead.
                    cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.Items.IndexOf(DEFAULT_BKPSET + "_" + Util.GetCurrentProfilename());
                }
            }
        }

        private void cmbbox_BackupsetName_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (cmbbox_BackupsetName.Text != DEFAULT_BKPSET + "_" + Util.GetCurrentProfilename())
                {

                }
                else
                {

                }
            }

        }

        private void cmbbox_BackupsetName_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // For the default set, an empty ContextMenu replaces the combo box's right-click
                // menu. SelectedIndexChanged sets it back to null, so this lasts until the
                // selection changes.
                if (cmbbox_BackupsetName.Text == DEFAULT_BKPSET + "_" + Util.GetCurrentProfilename())
                {
                    ContextMenu emptyMenu = new ContextMenu();
                    cmbbox_BackupsetName.ContextMenu = emptyMenu;
                }
            }
        }

        private void cmbbox_BackupsetName_TextUpdate(object sender, EventArgs e)
        {
            //If name is entered containing space, set cmbbox name to previous name
            if (cmbbox_BackupsetName.Text.Contains(" ") && !string.IsNullOrEmpty(backupSetName))
            {
                cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.Items.IndexOf(backupSetName);
                cmbbox_BackupsetName.Text = backupSetName;
            }
        }

        private void cstbtnChangeBkpSet_BkpCtrl_MouseLeave(object sender, EventArgs e)
        {
            toolTip1.RemoveAll();
        }

        private void cstbtnChangeBkpSet_BkpCtrl_MouseHover(object sender, EventArgs e)
        {
            // The lock tooltip appears only when the set type that this control shows is locked.
            if ((isOnlineBkpSetLocked && BackupControlType == Util.BackupControlType.Online) ||
                (isLocalBkpSetLocked && BackupControlType == Util.BackupControlType.Local))
            {
                string toolTiptext = AppResource.ToolTips.GetLocalizationString("MSG_LOCKICON_HELP");
                if (!string.IsNullOrEmpty(toolTiptext))
                {
                    toolTip1.SetToolTip(cstbtnChangeBkpSet_BkpCtrl, toolTiptext);
                }
            }
        }

        private void tablelayout_Backupcntrl_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {

        }

        private void cstbtnChangeBkpSet_BkpCtrl_Click(object sender, EventArgs e)
        {
            ShowLocalTreeView();
        }

        private void picMinusStrip_Click(object sender, EventArgs e)
        {
            try
            {
                if (AlignBackupControls != null)
                    AlignBackupControls(sender, e);
            }
            catch
            {
            }
        }
        private void BackupCntrl_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Draws a border 3 pixels wide, starting 10 pixels down. For a 300 by 200 control
                // the rectangle starts at (1, 10) and measures 299 by 190.
                Graphics g = this.CreateGraphics();
                Pen objpen1 = new Pen(Color.FromArgb(143, 172, 187));
                objpen1.Width = 3;
                g.DrawRectangle(objpen1, 1, 10, this.Width - 1, this.Height - 10);
                g.Dispose();
            }
            catch
            { }
        }

        /// <summary>
        /// The single place where a selection change reaches backupSetName, the grid's set name,
        /// the grid contents, the header text and the OnBackupsetChanged subscribers.
        /// </summary>
        private void cmbbox_BackupsetName_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sBackupsetUserSelected = cmbbox_BackupsetName.Text;
            cmbbox_BackupsetName.ContextMenu = null;
            backupSetName = sBackupsetUserSelected;
            cstmdtgdBkpSetContent.BACKUPSET_NAME = backupSetName;

            // Creates the helper on demand, since this handler can run before objUtil has been
            // set.
            if (objUtil == null)
            {
                GlobalOperation objglobal = new GlobalOperation();
                objUtil = new Util(objglobal.sLogPath, objglobal.sEXEPath);
            }

            // The grid is cleared before reading, so a set whose contents can't be read never
            // shows the previous set's files.
            cstmdtgdBkpSetContent.Items.Clear();
            List<string> lstcollistdetails = new List<string>();
            cstmdtgdBkpSetContent.DataGridView.Columns[1].HeaderText = string.Format("{0}", LocalizationUtility.GetLocalizedMessage("MAINUI_LOCALTV_COLUMN_SELECTEDFILESFORBKP") + " [ " + LocalizationUtility.GetLocalizedMessage("LBLBKPSETNAME") + ":" + backupSetName + " ]");

            // On a successful read, the watermark is hidden and the grid is filled. A failed read
            // with no entries shows the watermark and sets the size label to zero. A failed read
            // that returned entries leaves the grid empty without touching the watermark.
            if (objUtil.ReadBackupSetContent(sBackupsetUserSelected, userName, ref lstcollistdetails))
            {
                lbl_WaterMarkBkpset_BkpCtrl.Hide();
                cstmdtgdBkpSetContent.Items = new ExtendedList<string>(lstcollistdetails);
            }
            else if (lstcollistdetails.Count == 0)
            {
                lblBkpSetStats_BkpCtrl.Text = "Size: 0.00 B";
                lbl_WaterMarkBkpset_BkpCtrl.Show();
            }
            // The header text is always the English online caption with the set name appended.
            ControlHeader = "Files for Online backup [Backupset Name: " + backupSetName + "]";
            if (OnBackupsetChanged != null)
                OnBackupsetChanged(backupSetName);


        }

        private void BackupProgressClick(object sender, EventArgs e)
        {
            try
            {
                ShowProgress = true;
            }
            catch
            {
            }
        }

        private void prgsbar_LocalBackup_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // While the progress timer runs, the ring stays at zero and reports "0%".
                // Otherwise it copies the linear bar, so a value of 42 becomes the text "42%".
                if (!timer_BackupProgress.Enabled)
                    circularProgressBar1.Value = prgsbar_LocalBackup.Value;
                else
                {
                    circularProgressBar1.Value = 0;
                    if (UpdatePrgrsPercentage != null)
                        UpdatePrgrsPercentage(this, new Util.ProgressStateEventArgs("0%", true));
                }

                circularProgressBar1.Text = Convert.ToString(circularProgressBar1.Value) + "%";
            }
            catch
            {
            }
        }

        private void pnlRoundProgress_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (pnlRoundProgress.Visible)
                {
                    // The scanning label and its tooltip icon are hidden while the round progress
                    // panel is visible.
                    toolTipScanning.Visible = lblScanning.Visible = false;
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void pictBoxSchedule_Click(object sender, EventArgs e)
        {
            GlobalOperation objglobal = new GlobalOperation();

            try
            {
                List<string> lsitBackupsets = new List<string>();

                // For APP_ID "4", backup sets are read per profile, using the profile name with
                // special characters removed. Other IDs read by set type only.
                if (APP_ID != "4")
                {
                    objUtil.ReadXMLBackupset(objglobal.sUsername, ref lsitBackupsets, (int)backupsetType);
                }
                else
                {
                    string sProfilename = Util.StripSpecialChars(Util.GetCurrentProfilename());
                    objUtil.ReadXMLBackupsetWithProfile(objglobal.sUsername, ref lsitBackupsets, (int)backupsetType, sProfilename);
                }

                // Create backup set if it does not exist.
                if (!lsitBackupsets.Any(k => k.Equals(backupSetName)))
                    objUtil.WriteBackupSetXML(backupSetName, objglobal.sUsername, backupsetType);

                if (LaunchSchedulerScreen != null)
                    LaunchSchedulerScreen(backupSetName);
            }
            catch
            {
            }
        }

        private void pictBoxBackupNow_MouseHover(object sender, EventArgs e)
        {
            // These hover, leave and mouse-down handlers only swap each button between its normal,
            // hover and pressed images.
            pictBoxBackupNow.Image = Resources.backup_hvr;
        }

        private void pictBoxBackupNow_MouseLeave(object sender, EventArgs e)
        {
            pictBoxBackupNow.Image = Resources.backup;
        }

        private void pictBoxSchedule_MouseHover(object sender, EventArgs e)
        {
            pictBoxSchedule.Image = Resources.schedule_hvr;
        }

        private void pictBoxSchedule_MouseLeave(object sender, EventArgs e)
        {
            pictBoxSchedule.Image = Resources.schedule;
        }

        private void pictBoxBackupNow_MouseDown(object sender, MouseEventArgs e)
        {
            pictBoxBackupNow.Image = Resources.backup_select;
        }

        private void pictBoxSchedule_MouseDown(object sender, MouseEventArgs e)
        {
            pictBoxSchedule.Image = Resources.schedule_select;
        }

        private void pnl_BkpProgress_BkpCtrl_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (pnl_BkpProgress_BkpCtrl.Visible)
                {
                    // While progress shows, the buttons panel is hidden and rows 3 and 4 switch to
                    // AutoSize, which closes the empty space around the progress area.
                    tablelayout_Backupcntrl.RowStyles[4].SizeType = SizeType.AutoSize;
                    pnlBackupButtons.Hide();
                    //shrink the empty space above circular progress bar
                    tablelayout_Backupcntrl.RowStyles[3].SizeType = SizeType.AutoSize;
                }
                else
                {
                    pnlBackupButtons.Show();
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void pictToolTip_Click(object sender, EventArgs e)
        {
            try
            {
                // Sets the tooltip text from the scanning label's current text, so the tip shows
                // the latest status.
                toolTip1.SetToolTip(toolTipScanning, lblScanning.Text);
            }
            catch
            {
            }
        }

        private void pictToolTip_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // Reuses the click handler, which uses neither argument, so hovering shows the
                // same tooltip as clicking.
                pictToolTip_Click(null, null);
            }
            catch
            {
            }
        }

        private void pictToolTip_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                toolTip1.RemoveAll();
            }
            catch
            {
            }
        }

        private void lblSpaceUsed_BkpCtrl_Click(object sender, EventArgs e)
        {
            try
            {
                // Clicking the space-used label reloads quota information through
                // GetPortableQuato.
                GetPortableQuato();
            }
            catch
            {
            }
        }

        public void UpdateArchiveCleanup(string content)
        {
        }

        private void pnlTitle_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // The left title image is drawn at the origin and the right one against the right
                // edge. For a 400-pixel-wide panel and a 30-pixel image, it is drawn at x = 370.
                Image img = Resources.LeftTitle;
                e.Graphics.DrawImage(img, new Point(0, 0));
                img = Resources.RightTitle;
                e.Graphics.DrawImage(img, new Point(pnlTitle.Width - img.Width, 0));
            }
            catch
            { }
        }

        private void pnlTitle_Resize(object sender, EventArgs e)
        {
            try
            {
                pnlTitle.Update();
            }
            catch
            {
            }
        }

        private void BackupCntrl_Resize(object sender, EventArgs e)
        {
            try
            {
                // Keeps the progress label 80 pixels left of the stop button. With the button at x
                // = 500, the label starts at x = 420.
                lblSystemBackupProgress.Left = pic_StopBackup.Left - 80;
                Update();
            }
            catch
            {
            }
        }

        private void txtBackupLocation_TextChanged(object sender, EventArgs e)
        {
            SizeF size;
            size = new SizeF();
            Font font = txtBackupLocation.Font;
            int naturalTextWidth = 0;

            using (Graphics g = this.CreateGraphics())
            {
                size = g.MeasureString(txtBackupLocation.Text, font);
            }

            // The measured text width is rounded, then held between 50 and 200 pixels. A measure
            // of 37.6 gives 50, 120.4 gives 120, and 312 gives 200.
            naturalTextWidth = (int)Math.Round(size.Width);
            //Use minwidth if real width is too short
            //User maxwidth if real width is too long
            if (naturalTextWidth < 50)
                naturalTextWidth = 50;
            else if (naturalTextWidth > 200)
                naturalTextWidth = 200;

            txtBackupLocation.Width = naturalTextWidth;
        }

        /// <summary>
        /// Disposes the designer's component container only when disposing is true, then lets the
        /// base class release the control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
