/*
 * Loads and lays out the scheduler control and applies lock settings that disable individual
 * schedule options. On load, the layout is arranged for either list-view mode (a schedule list
 * above the editor) or single-schedule mode. The lock string fetched for the current user is then
 * read into schLockSettings_Instance, and the current backup set's type picks where in that string
 * to read. Those flags set which controls are enabled and which lock icons show. Clicking a list
 * row reloads that schedule and its locks, and the picker, e-mail and menu handlers push edits
 * into m_schstruct. EnabledChanged handlers re-apply the locks whenever something else enables a
 * locked picker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;
using IDComponent.Utility;
using UserControls.Utility;
using System.Xml.Linq;

namespace UserControls
{
  public partial class SchControl : UserControl
  {
        #region LockTag

        /// <summary>
        /// Reads six lock flags from the user's lock string, then sets enabled states and lock
        /// icons from those flags and from whether any frequency is chosen. CurrentUserName and
        /// CurrentBackupSetName_Lock must be set before calling, as SchControl_Load and
        /// Sch_list_lv_Click do.
        /// </summary>
        public void UpdateSchedulerLockSettings()
        {
          
            Util Util = new Util(Util.GetLocalPath(), Application.StartupPath);
            string schsettings = Util.GetRemoteManageLockSettings(CurrentUserName);
            bool IsValidSchedule = false;
            
            // When the string is empty or shorter than 22 characters, the flags are not touched
            // and keep whatever values they already had.
            if (!(string.IsNullOrEmpty(schsettings)))
            {
                // The highest index read is 16 + 5 = 21, so 22 characters is the minimum length
                // that keeps every read in range.
                if (schsettings.Length >= 22)
                {
                    // The flags sit in six consecutive characters: positions 10 to 15 by default,
                    // or 16 to 21 when the backup set type is None.
                    int Index = 10;
                    // With no backup set name, IsValidSchedule stays false, so all six flags are
                    // set to false below.
                    if (!(string.IsNullOrEmpty(CurrentBackupSetName_Lock)))
                    {
                        BackupSetType? bkpsetType = Util.GetBackupsetType(CurrentBackupSetName_Lock, CurrentUserName);

                        // Only Backup and None count as valid, so any other type leaves every flag
                        // false.
                        if (bkpsetType == BackupSetType.Backup || bkpsetType == BackupSetType.None)
                        {
                            IsValidSchedule = true;
                        }

                        if (bkpsetType == BackupSetType.None)
                        {
                            Index = 16;
                        }
                    }
                    // Each flag is true only when its character is '1'; any other character, such
                    // as '0', leaves it unlocked. The pre-increment moves Index one place per
                    // flag, e.g. 16, 17, 18 and so on for a None set. When IsValidSchedule is
                    // false, the && short-circuits and Index is not advanced, which is harmless
                    // because every flag is false anyway.
                    schLockSettings_Instance.IsTimeLocked = (IsValidSchedule && schsettings[Index] == '1') ? true : false;
                    schLockSettings_Instance.IsDaysLocked = (IsValidSchedule && schsettings[++Index] == '1') ? true : false;
                    schLockSettings_Instance.IsCutoffTimeLocked = (IsValidSchedule && schsettings[++Index] == '1') ? true : false;
                    schLockSettings_Instance.IsEMailNotificationLocked = (IsValidSchedule && schsettings[++Index] == '1') ? true : false;
                    schLockSettings_Instance.IsNotifyMeOnDesktopLocked = (IsValidSchedule && schsettings[++Index] == '1') ? true : false;
                    schLockSettings_Instance.IsStartMissedSchBkpLocked = (IsValidSchedule && schsettings[++Index] == '1') ? true : false;
                }
            }
            // The lock icon is shown exactly when the matching controls are disabled by the lock.
            ChangeEnableStatus(flowPnlDays, !schLockSettings_Instance.IsDaysLocked);
            pictSchFreqDis.Visible = schLockSettings_Instance.IsDaysLocked;
            chkImmediate_schctrl.Enabled = !schLockSettings_Instance.IsDaysLocked;
            optHourly_schctrl.Enabled = !schLockSettings_Instance.IsDaysLocked;

            #region Schedule Time Lock
            // A frequency counts as chosen if any check box in Panel_DaysCheckBox is checked, or
            // if hourly or immediate is checked. Without one, the time-related options below stay
            // disabled even when unlocked.
            bool isChkAnyDays = false;
            // Only CheckBox children are tested; the loop stops at the first checked one.
            foreach (Control control in Panel_DaysCheckBox.Controls)
            {
                if (control is CheckBox && ((CheckBox)control).CheckState == CheckState.Checked)
                {
                    isChkAnyDays = true;
                    break;
                }
            }

            if(!isChkAnyDays)
            {
                if (optHourly_schctrl.Checked || chkImmediate_schctrl.Checked)
                {
                    isChkAnyDays = true;
                }
            }

            if (!schLockSettings_Instance.IsTimeLocked && (isChkAnyDays==true))
            {
                DTPicker.Enabled = true;
            }
            else
            {
                DTPicker.Enabled = false;
            }
            pictJobTimeDis.Visible = schLockSettings_Instance.IsTimeLocked;
            #endregion

            #region Schedule Cut Off Time Lock
            // The lock icon follows only the lock flag, so it stays hidden when the controls are
            // disabled merely because no frequency is chosen.
            if (!schLockSettings_Instance.IsCutoffTimeLocked && (isChkAnyDays == true))
            {
                chkCutoffTime_schctrl.Enabled = true;
                DTPCutoffTime.Enabled = true;
                pictCutOffDis.Visible = schLockSettings_Instance.IsCutoffTimeLocked;
            }
            else
            {
                chkCutoffTime_schctrl.Enabled = false;
                DTPCutoffTime.Enabled = false;
                pictCutOffDis.Visible = schLockSettings_Instance.IsCutoffTimeLocked;
            }
            #endregion
            #region Schedule Email Notification Lock
            // The #endregion between this if and its else is a preprocessor directive, so it does
            // not split the if/else statement.
            if (!schLockSettings_Instance.IsEMailNotificationLocked && (isChkAnyDays == true))
            {
                ChangeEnableStatus(pnlEmailNotification, true);
            }
            #endregion
            else
            {
                ChangeEnableStatus(pnlEmailNotification, false);
            }
            pictEmailDis.Visible = schLockSettings_Instance.IsEMailNotificationLocked;
            #region Schedule Notification On Desktop Lock
            if (!schLockSettings_Instance.IsNotifyMeOnDesktopLocked && (isChkAnyDays == true))
            {
                chkdesktop_schctrl.Enabled = true;
            }
            else
            {
                chkdesktop_schctrl.Enabled = false;
            }
            pictDeskNotiDis.Visible = schLockSettings_Instance.IsNotifyMeOnDesktopLocked;
            #endregion
            #region Missed Schedule Lock
            if (!schLockSettings_Instance.IsStartMissedSchBkpLocked && (isChkAnyDays == true))
            {
                chkMissedBackup_schctrl.Enabled = true;
            }
            else
            {
                chkMissedBackup_schctrl.Enabled = false;
            }
            pictMissedSchDis.Visible = schLockSettings_Instance.IsStartMissedSchBkpLocked;
            #endregion
        }


        /// <summary>
        /// Sets Enabled on every child of panel, recursing into nested BufferedFlowLayoutPanel
        /// children. PictureBox children are skipped, so the lock icons are never disabled by it.
        /// Exceptions are written to the trace and not rethrown.
        /// </summary>
        private void ChangeEnableStatus(Control panel, bool isEnable)
        {
            try
            {
                for (int i = 0; i < panel.Controls.Count; i++)
                {
                    var _with7 = panel.Controls[i];
                    if (_with7 is BufferedFlowLayoutPanel)
                    {
                        ChangeEnableStatus(_with7, isEnable);
                    }
                    else if (!(_with7 is PictureBox))
                    {
                        // The handler is detached so that SchedulerEmailNotificationEnabledChanged
                        // does not run for this change. After the re-attach, the control has the
                        // handler subscribed even if it had none before.
                        _with7.EnabledChanged -= SchedulerEmailNotificationEnabledChanged;
                        _with7.Enabled = isEnable;
                        _with7.EnabledChanged += SchedulerEmailNotificationEnabledChanged;
                    }
                }

            }
            catch (Exception Ex)
            {
                Util Util = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                Util.Write_Trace(string.Format("Exception in ChangeEnableStatus() : {0}", Ex.Message));
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs layout first and reads locks last, because UpdateSchedulerLockSettings depends on
        /// CurrentUserName and CurrentBackupSetName_Lock, which are assigned just before it.
        /// </summary>
        private void SchControl_Load(object sender, EventArgs e)
        {
            // The placeholder word is localized only while the e-mail box is disabled, so text the
            // user typed into an enabled box is left alone.
            if (txtEmailNotification.Text.Contains("Example") && txtEmailNotification.Enabled == false)
            {
                txtEmailNotification.Text = txtEmailNotification.Text.Replace("Example", Utility.LocalizationUtility.GetLocalizedMessage("MSG_EXAMPLE"));
            }

            // The backup set selector appears only when both flags are set.
            if (ShowMultiBkpset && ShowBackupsetCmbBox)
            {
                pnl_BackupsetName.Show();
            }

            // In list-view mode, the bottom panels panelSch5_schctrl and flowLayoutPanel4 are
            // removed from the flow, and the section panels are widened to the inner width of
            // flowLayoutPanel1.
            if (_showlistview)
            {
                flowLayoutPanel1.Size = this.Size;
                flowLayoutPanel1.Height = schHeight;
                flowLayoutPanel1.Width = flowLayoutPanel1.Width - 2;
                panelSch6.Show();
                if (flowLayoutPanel1.Controls.Contains(panelSch5_schctrl))
                    flowLayoutPanel1.Controls.Remove(panelSch5_schctrl);
                if (flowLayoutPanel1.Controls.Contains(flowLayoutPanel4))
                    flowLayoutPanel1.Controls.Remove(flowLayoutPanel4);
                pnl_SchOperations_schctrl.Show();
                ArrangeComponents();
                DrawPanelBorder();
                lbl_ManageAllSch_schctrl.Visible = false;
                lbl_SchStop_schctrl.Visible = false;
                lbl_SchDelete_schctrl.Visible = false;
                int topMargin = 3;
                int bottomMargin = 0;
                int leftmargin = 0;
                int rightmargin = 0;
                panelSch1.Margin = new Padding(leftmargin, 1, rightmargin, bottomMargin);
                flowPnlDays.Margin = new Padding(leftmargin, topMargin, rightmargin, bottomMargin);
                panelSch3_schctrl.Margin = new Padding(leftmargin, topMargin, rightmargin, bottomMargin);
                pnlEmailNotification.Margin = new Padding(leftmargin, topMargin, rightmargin, bottomMargin);
                int panelSchWidth = 0;
                int panelSchStartPt = panelSch1.Left;
                // The width leaves the same gap on both sides as panelSch1's left offset; e.g. a
                // client width of 600 and Left 1 give 598. MinimumSize is set together with Width
                // so the flow layout cannot shrink the panels below it.
                panelSchWidth = flowLayoutPanel1.ClientSize.Width - panelSchStartPt * 2;
                panelSch1.MinimumSize = new Size(panelSchWidth, panelSch1.Height);
                panelSch1.Width = panelSchWidth;
                flowPnlDays.MinimumSize = new Size(panelSchWidth, flowPnlDays.Height);
                flowPnlDays.Width = panelSchWidth;
                panelSch3_schctrl.MinimumSize = new Size(panelSchWidth, panelSch3_schctrl.Height);
                panelSch3_schctrl.Width = panelSchWidth;
                pnlEmailNotification.MinimumSize = new Size(panelSchWidth, pnlEmailNotification.Height);
                pnlEmailNotification.Width = panelSchWidth;
            }
            else
            {
                pnl_SchOperations_schctrl.Hide();
                lbl_ManageAllSch_schctrl.Visible = true;
                ArrangeComponents();
            }
            CurrentUserName = m_GlobalOp.sUsername;
            CurrentBackupSetName_Lock = _currentBkpSet;
            UpdateSchedulerLockSettings();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Positions the section panels top to bottom, each placed from the previous panel's
        /// Bottom, so the order of these assignments matters. Both branches finish with
        /// SchPanelResize, which sets the final widths.
        /// </summary>
        private void ArrangeComponents()
        {
            if (_showlistview)
            {
                flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                // List-view mode stacks the editor below the header panel panelSch6 with 3-pixel
                // gaps, and puts the operations panel at panelSch6's bottom-right edge.
                flowLayoutPanel1.Location = new Point(1, panelSch6.Bottom + 1);
                panelSch6.BackColor = Color.FromArgb(234, 241, 247);
                panelSch6.Width = flowLayoutPanel1.Width;
                pnl_SchOperations_schctrl.Location = new Point(panelSch6.Right - pnl_SchOperations_schctrl.Width + 5, panelSch6.Bottom);
                panelSch1.Location = new Point(1, panelSch6.Bottom + 20);
                flowPnlDays.Location = new Point(1, panelSch1.Bottom + 3);
                panelSch3_schctrl.Location = new Point(1, flowPnlDays.Bottom + 3);
                pnlEmailNotification.Location = new Point(1, panelSch3_schctrl.Bottom + 3);
                SchPanelResize();
            }
            else
            {
                // Single-schedule mode uses 30-pixel gaps, and the control's own height is fitted
                // to 10 pixels below the manage-all label.
                flowLayoutPanel1.Location = new Point(3, 3);
                panelSch1.Location = new Point(0, 0);
                flowPnlDays.Location = new Point(1, panelSch1.Bottom + 30);
                panelSch3_schctrl.Location = new Point(1, flowPnlDays.Bottom + 30);
                pnlEmailNotification.Location = new Point(1, panelSch3_schctrl.Bottom + 30);
                panelSch5_schctrl.Location = new Point(1, pnlEmailNotification.Bottom + 30);
                lbl_ManageAllSch_schctrl.Location = new Point(panelSch5_schctrl.Right - lbl_ManageAllSch_schctrl.Width, panelSch5_schctrl.Bottom + 10);
                this.Height = lbl_ManageAllSch_schctrl.Bottom + 10;
                SchPanelResize();
            }
        }

        private void DrawPanelBorder()
        {
            try
            {
            }
            catch { }

        }

        /// <summary>
        /// Returns the control's own list instance, so callers that change it change what
        /// DisplaySelectedItem searches.
        /// </summary>
        public List<GlobalType.Scheduledval> GetSchList()
        {
            return m_schlist;
        }

        /// <summary>
        /// Tracing is skipped silently while m_GlobalOp is null.
        /// </summary>
        private void Write_Trace(string str)
        {
            if (m_GlobalOp != null)
            {
                Util Util = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                Util.Write_Trace(str);
            }
        }

        /// <summary>
        /// Checked day boxes turn bold and unchecked ones regular, using a 12-pixel font. The
        /// replaced font is disposed only when it is neither Control.DefaultFont nor the parent's
        /// font, since those instances are shared with other controls.
        /// </summary>
        private void ChkBoxWeeks_CheckedChanged(object sender, EventArgs e)
        {
            Font oldFont = (sender as CheckBox).Font;
            if ((sender as CheckBox).Checked == true) (sender as CheckBox).Font = new Font(strFontName, 12, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            else (sender as CheckBox).Font = new Font(strFontName, 12, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            if (!ReferenceEquals(oldFont, Control.DefaultFont) && ((sender as CheckBox).Parent == null || !ReferenceEquals(oldFont, (sender as CheckBox).Parent.Font)))
                oldFont.Dispose();
        }

        /// <summary>
        /// Sizes flowLayoutPanel1 to fill the control above bufferedFlowLayoutPanel1 (the control's
        /// height minus that panel's height and 10), then pins every section panel to one common
        /// width. Layout is suspended for the whole method so the flow panel reflows only once, at
        /// ResumeLayout.
        /// </summary>
        private void SchPanelResize()
        {
            flowLayoutPanel1.SuspendLayout();
            flowLayoutPanel1.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height - bufferedFlowLayoutPanel1.Height - 10);
            bufferedFlowLayoutPanel1.BackColor = Color.White;
            bufferedFlowLayoutPanel1.Top = flowLayoutPanel1.Height + 9;
            bufferedFlowLayoutPanel1.Size = new System.Drawing.Size(this.Width, bufferedFlowLayoutPanel1.Size.Height);
            // In list-view mode the flow panel's height is fixed at schHeight instead, and the
            // control's own height is recomputed from it.
            if (_showlistview)
            {
                flowLayoutPanel1.Height = schHeight;
                this.Height = flowLayoutPanel1.Bottom + bufferedFlowLayoutPanel1.Height + 5;
                bufferedFlowLayoutPanel1.Width = flowLayoutPanel1.Width - 2;
                bufferedFlowLayoutPanel1.BackColor = flowPnlDays.BackColor;
                cstbtnSaveChanges.Height = 28;}
            // Because Width was reset from this.Size just above, repeated calls do not keep
            // shrinking the panel; the result is always the control width minus 2.
            flowLayoutPanel1.Width = flowLayoutPanel1.Width - 2;
            int panelSchWidth = 0;
            int panelSchStartPt = 0;
            panelSchStartPt = panelSch1.Left;
            // Same formula as in SchControl_Load. Setting both MinimumSize and MaximumSize to this
            // width, while keeping each panel's existing height limits, fixes the width exactly.
            panelSchWidth = flowLayoutPanel1.ClientSize.Width - panelSchStartPt * 2;
            panelSch1.MinimumSize = new Size(panelSchWidth, panelSch1.MinimumSize.Height);
            panelSch1.MaximumSize = new Size(panelSchWidth, panelSch1.MaximumSize.Height);
            panelSch1.Width = panelSchWidth;
            flowPnlDays.MinimumSize = new Size(panelSchWidth, flowPnlDays.MinimumSize.Height);
            flowPnlDays.MaximumSize = new Size(panelSchWidth, flowPnlDays.MaximumSize.Height);
            flowPnlDays.Width = panelSchWidth;
            panelSch3_schctrl.MinimumSize = new Size(panelSchWidth, panelSch3_schctrl.MinimumSize.Height);
            panelSch3_schctrl.MaximumSize = new Size(panelSchWidth, panelSch3_schctrl.MaximumSize.Height);
            panelSch3_schctrl.Width = panelSchWidth;
            pnlEmailNotification.MinimumSize = new Size(panelSchWidth, pnlEmailNotification.MinimumSize.Height);
            pnlEmailNotification.MaximumSize = new Size(panelSchWidth, pnlEmailNotification.MaximumSize.Height);
            pnlEmailNotification.Width = panelSchWidth;
            panelSch5_schctrl.MinimumSize = new Size(panelSchWidth, panelSch5_schctrl.MinimumSize.Height);
            panelSch5_schctrl.MaximumSize = new Size(panelSchWidth, panelSch5_schctrl.MaximumSize.Height);
            panelSch5_schctrl.Width = panelSchWidth;
            flowLayoutPanel4.MinimumSize = new Size(panelSchWidth, flowLayoutPanel4.MinimumSize.Height);
            flowLayoutPanel4.MaximumSize = new Size(panelSchWidth, flowLayoutPanel4.MaximumSize.Height);
            flowLayoutPanel4.Width = panelSchWidth;

            if (_showlistview)
            {
                panelSch6.Width = flowLayoutPanel1.Width + 10;
                panelSch6.Height = 120;
                Sch_list_lv.Columns[0].Width = 160;
            }
            else
                lbl_ManageAllSch_schctrl.Location =
                    new Point(panelSch5_schctrl.Right - lbl_ManageAllSch_schctrl.Width,
                        panelSch5_schctrl.Bottom + 10);
            // Each lock icon's left margin is derived from its panel's width so the icon moves
            // with the panel's right side when the control is resized.
            if(pnl_BackupsetName.Visible)
                pictJobTimeDis.Margin = new Padding(panelSch1.Width - 710, pictJobTimeDis.Margin.Top, pictJobTimeDis.Margin.Right, pictJobTimeDis.Margin.Bottom);
            else
                pictJobTimeDis.Margin = new Padding(panelSch1.Width - 285, pictJobTimeDis.Margin.Top, pictJobTimeDis.Margin.Right, pictJobTimeDis.Margin.Bottom);
            pictSchFreqDis.Margin = new Padding(flowPnlDays.Width - 25, pictSchFreqDis.Margin.Top, pictSchFreqDis.Margin.Right, pictSchFreqDis.Margin.Bottom);
            pictCutOffDis.Margin = new Padding(panelSch3_schctrl.Width - 595, pictCutOffDis.Margin.Top, pictCutOffDis.Margin.Right, pictCutOffDis.Margin.Bottom);
            pictEmailDis.Margin = new Padding(pnlEmailNotification.Width - 25, pictEmailDis.Margin.Top, pictEmailDis.Margin.Right, pictEmailDis.Margin.Bottom);
            flowLayoutPanel1.ResumeLayout();
        }

        #endregion

        /// <summary>
        /// Every resize re-runs the width pinning and lock icon placement.
        /// </summary>
        private void SchControl_Resize(object sender, EventArgs e)
        {
            SchPanelResize();
        }

        #region listview events

        /// <summary>
        /// Row columns are read as sub-item 2 for the user name and sub-item 3 for the backup set
        /// name. The selected schedule is loaded, and the locks are then re-read for that user and
        /// set.
        /// </summary>
        private void Sch_list_lv_Click(object sender, EventArgs e)
        {
            string sValue = "";
            ListView lvSch = sender as ListView;
            try
            {
                if (lvSch.SelectedItems.Count > 0)
                {
                    lbl_SchDelete_schctrl.Visible = true;
                    // The row index is stored in both m_SelectedIndex and SelListIndex.
                    m_SelectedIndex = SelListIndex = lvSch.SelectedItems[0].Index;
                    sValue = lvSch.SelectedItems[0].SubItems[2].Text;
                    // With AppID "1", a row whose Tag contains sBackupnowsetName (compared
                    // case-insensitively) gets its schedule editing panels disabled.
                    if (AppID == "1" && lvSch.SelectedItems[0].Tag != null &&
                        lvSch.SelectedItems[0].Tag.ToString().ToLowerInvariant().Contains(
                            sBackupnowsetName.ToLowerInvariant()))
                    {
                        panelSch1.Enabled = panelSch3_schctrl.Enabled = false;
                        ChangeEnableStatus(pnlEmailNotification, false);
                        ChangeEnableStatus(flowPnlDays, false);
                        lbl_SchStop_schctrl.Visible = false;
                    }
                    else
                    {
                        panelSch1.Enabled = panelSch3_schctrl.Enabled = true;
                        ChangeEnableStatus(pnlEmailNotification, true);
                        ChangeEnableStatus(flowPnlDays, true);
                        lbl_SchStop_schctrl.Visible = false;
                    }

                    // A set named RESTORE_SET switches the editor to the restore schedule type
                    // before the record is displayed.
                    if (lvSch.SelectedItems[0].SubItems[3].Text == RESTORE_SET)
                    {
                        ChangeScheduleType(true);
                    }
                    else
                    {
                        ChangeScheduleType(false);
                    }

                    DisplaySelectedItem(sValue, lvSch.SelectedItems[0].SubItems[3].Text);
                    // These assignments must come before UpdateSchedulerLockSettings, which reads
                    // both values.
                    CurrentUserName = sValue;
                    CurrentBackupSetName_Lock = lvSch.SelectedItems[0].SubItems[3].Text;
                    UpdateSchedulerLockSettings();

                }
                else
                {
                    lbl_SchStop_schctrl.Visible = false;
                    lbl_SchDelete_schctrl.Visible = false;
                }
            }
            catch (Exception ex)
            {
                Write_Trace("Sch_list_lv_Click: " + ex.Message);
            }
        }
        /// <summary>
        /// Display Scheduled Item when selection changed
        /// </summary>
        /// <param name="sUsername">User name of the schedule</param>
        /// <param name="backupsetname">Backup set name of the schedule</param>
        /// <returns></returns>
        public bool DisplaySelectedItem(string sUsername, string backupsetname)
        {
            // Finds the first entry in m_schlist whose user name matches exactly and whose backup
            // set name matches ignoring case, loads it into m_schstruct and shows it. It returns
            // true only when a match was found and no exception occurred.
            bool bvalue = false;

            try
            {
                bvalue = false;
                // When nothing matches, m_schstruct keeps the previous schedule, and the cur_rec
                // comparison below uses that record.
                for (int i = 0; i < m_schlist.Count; i++)
                {
                    if (m_schlist[i].username == sUsername &&
                        m_schlist[i].BackupsetName.ToLowerInvariant() == backupsetname.ToLowerInvariant())
                    {
                        m_schstruct = m_schlist[i];
                        Sch_ShowSelectedRecord(m_schstruct);
                        bvalue = true;
                        break;
                    }
                }
                // Applies the same editing rule as Sch_list_lv_Click, so callers other than the
                // click handler get the same enabled state.
                if (AppID == "1" &&
                    backupsetname.ToLowerInvariant().Contains(sBackupnowsetName.ToLowerInvariant()))
                {
                    panelSch1.Enabled = panelSch3_schctrl.Enabled = false;
                    ChangeEnableStatus(pnlEmailNotification, false);
                    ChangeEnableStatus(flowPnlDays, false);
                }
                else
                {
                    panelSch1.Enabled = panelSch3_schctrl.Enabled = true;
                    ChangeEnableStatus(pnlEmailNotification, true);
                    ChangeEnableStatus(flowPnlDays, true);
                }
                // The cur_rec tag from the schedule data file is compared with the loaded record
                // number. _blockkupdate is true only when they are equal after trimming, and false
                // when the tag is empty or missing.
                string sUP = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath).CustomXMLReadTagValue(
                    m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\",
                    SCHDATAFILE, "cur_rec");
                if (!string.IsNullOrEmpty(sUP))
                {
                    if (m_schstruct.recordno == sUP.Trim())
                        _blockkupdate = true;
                    else
                        _blockkupdate = false;
                }
                else
                    _blockkupdate = false;

            }
            catch (Exception ex)
            {
                Write_Trace("DisplaySelectedItem: " + ex.Message);
                return false;
            }

            return bvalue;
        }


        /// <summary>
        /// Selects bkpsetname in the combo box, adding it first when no item equals it after
        /// trimming and ignoring case, then shows the selector panel. Items that are not strings
        /// make Cast throw, which is traced and returns false.
        /// </summary>
        public bool AddBackupsetToSchCmbbox(string bkpsetname)
        {
            try
            {
                if (cmbbox_Backupsetname.Items.Cast<string>().ToList().Any(s => s.ToLowerInvariant() == bkpsetname.Trim().ToLowerInvariant()))
                {
                    // An existing entry is selected by setting Text to the name exactly as it was
                    // passed in, without trimming.
                    cmbbox_Backupsetname.Text = bkpsetname;
                }
                else
                    cmbbox_Backupsetname.SelectedIndex = cmbbox_Backupsetname.Items.Add(bkpsetname);
                pnl_BackupsetName.Visible = true;
                return true;
            }
            catch (Exception ex)
            {
                Write_Trace("AddBackupsetToSchCmbbox: " + ex.Message);
                return false;
            }
        }

        #endregion

        /// <summary>
        /// In list-view mode, draws a border starting at the bottom of panelSch6 that surrounds
        /// both flow panels. The using block disposes the pen, and drawing errors are swallowed.
        /// </summary>
        private void SchControl_Paint(object sender, PaintEventArgs e)
        {
            if (_showlistview)
            {
                try
                {
                    Graphics g = e.Graphics;
                    using (Pen p = new Pen(Color.FromArgb(255, 171, 180, 197)))
                    {
                        g.DrawRectangle(p, 0, panelSch6.Bottom, flowLayoutPanel1.Width + 3,
                                        flowLayoutPanel1.Height + bufferedFlowLayoutPanel1.Height + 5);
                    }
                }
                catch
                {
                }
            }


        }

        #region date picker events

        private void DTPicker_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        /// <summary>
        /// Commits the picker value only after the control has finished loading (m_LoadFlag false)
        /// and only if the picker is enabled, so locked or programmatic changes are not saved. A
        /// sender that is not a DateTimePicker throws inside the try and is ignored.
        /// </summary>
        private void DTPicker_Update(object sender)
        {
            try
            {
                if (!m_LoadFlag && (sender as DateTimePicker).Enabled)
                {
                    UpdateSchListView();
                    Sch_Filldata(ref m_schstruct);
                    bNeedUpdate = false;
                }
            }
            catch
            { }
        }

        private void DTPicker_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // The first mouse-up only records the current value as a baseline. Later ones
                // commit only when the value's full ToString text differs, e.g. a change from
                // 10:00 to 10:30 commits once, while repeated clicks with no change do nothing.
                if (sPrvDtpicVal == "")
                {
                    sPrvDtpicVal = DTPicker.Value.ToString();
                    return;
                }
                if (sPrvDtpicVal != DTPicker.Value.ToString())
                {
                    sPrvDtpicVal = DTPicker.Value.ToString();
                    DTPicker_Update(sender);
                }
            }
            catch
            { }
        }

        private void DTPicker_ValueChanged(object sender, EventArgs e)
        {

        }

        private void DTPicker_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Uses the same baseline-and-compare rule as DTPicker_MouseUp and shares
                // sPrvDtpicVal with it, so a change is committed once whether it came from the
                // keyboard or the mouse.
                if (sPrvDtpicVal == "")
                {
                    sPrvDtpicVal = DTPicker.Value.ToString();
                    return;
                }
                if (sPrvDtpicVal != DTPicker.Value.ToString())
                {
                    sPrvDtpicVal = DTPicker.Value.ToString();
                    DTPicker_Update(sender);
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Stop is enabled only when the selected row's status column holds exactly "In
        /// Progress...", and Delete only otherwise. With no selection, the menu items keep their
        /// previous states.
        /// </summary>
        private void Menu_ManageSchList_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (Sch_list_lv.SelectedItems.Count > 0)
                {
                    if (Sch_list_lv.SelectedItems[0].SubItems[1].Text == "In Progress...")
                    {
                        mnu_Stop.Enabled = true;
                        mnu_Delete.Enabled = false;
                    }
                    else
                    {
                        mnu_Stop.Enabled = false;
                        mnu_Delete.Enabled = true;
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Delegates to the Stop menu handler with null arguments; that handler uses neither
        /// argument, so the same confirmation and stop path runs.
        /// </summary>
        public void StopSchBackup()
        {
            try
            {
                Util Util = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                mnu_Stop_Click(null, null);
            }
            catch (Exception ex)
            {
                Write_Trace("StopSchBackup: " + ex.Message);
            }
        }

        private void mnu_Stop_Click(object sender, EventArgs e)
        {
            // operation stays empty when no row is selected, and the message then names a backup.
            string operation = "";
            try
            {
                Util Util = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                if (Sch_list_lv.SelectedItems.Count > 0)
                {
                    operation = Sch_list_lv.SelectedItems[0].SubItems[3].Text;
                }

                // The message names restore or backup from the selected row; the stop runs only
                // if a row is still selected.
                if (MessageBoxForm.Show(
                    Util.GetMsg(Utility.LocalizationUtility.GetLocalizedMessage("MSG_STOPSCHEDULEDBKP"), operation == RESTORE_SET ? "restore" : "backup")
                    , ""
                    , MessageBoxFormButtons.YesNo) == System.Windows.Forms.DialogResult.Yes && Sch_list_lv.SelectedItems.Count > 0)
                {
                    // The set name is compared ignoring case to choose which termination file
                    // receives the value "3". The written file is the only stop signal sent from
                    // here.
                    if (operation.ToLowerInvariant() != RESTORE_SET.ToLowerInvariant())
                    {
                        Util.WriteintoUTF8file(m_GlobalOp.sAppPath, SCH_TERM_FILE, "3", true);
                    }
                    else
                    {
                        Util.WriteintoUTF8file(m_GlobalOp.sAppPath, SCH_RESTORE_TERM_FILE, "3", true);
                    }
                    // The row's status text is changed to the localized stopping message right
                    // away, without waiting for the stop to finish.
                    Sch_list_lv.SelectedItems[0].SubItems[1].Text = Utility.LocalizationUtility.GetLocalizedMessage("MSG_STOPNG");
                    lbl_SchStop_schctrl.Visible = false;
                }
            }
            catch (Exception ex)
            {
                Write_Trace("mnu_Stop_Click: " + ex.Message);
            }

        }

        /// <summary>
        /// Deletes the selected schedule after confirmation; rows with an empty user name column
        /// are ignored.
        /// </summary>
        private void mnu_Delete_Click(object sender, EventArgs e)
        {

            try
            {
                if (Sch_list_lv.SelectedItems.Count > 0)
                {
                    if (string.IsNullOrEmpty(Sch_list_lv.SelectedItems[0].SubItems[2].Text))
                    {
                        return;
                    }
                    if (MessageBoxForm.Show(Utility.LocalizationUtility.GetLocalizedMessage("MSG_DELETE_RECORD_CONFIRM")
                                        , ""
                                        , MessageBoxFormButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                    {
                        return;
                    }
                    // The frequency check boxes are cleared before UpdateSchListView and WriteData
                    // are called, so both run against a schedule with no frequency selected.
                    if (this.chkDaily_schctrl.Checked)
                        this.chkDaily_schctrl.CheckState = System.Windows.Forms.CheckState.Unchecked;
                    if (this.chkImmediate_schctrl.Checked)
                        this.chkImmediate_schctrl.CheckState = System.Windows.Forms.CheckState.Unchecked;
                    if (this.optHourly_schctrl.Checked)
                        this.optHourly_schctrl.CheckState = System.Windows.Forms.CheckState.Unchecked;
                    UpdateSchListView();
                    // m_NoSchFlag is set before WriteData so the write runs with the flag already
                    // set.
                    m_NoSchFlag = true;
                    WriteData(m_schstruct);
                    // If rows remain, the click handler is called directly to reload the selection
                    // and locks; it does not use its EventArgs, so null is accepted.
                    if (Sch_list_lv.Items.Count > 0)
                    {
                        Sch_list_lv_Click(Sch_list_lv, null);
                    }
                }
            }
            catch
            { }

        }

        #endregion

        #region text box events

        /// <summary>
        /// Validates the address on every key release. A valid address turns the text green, is
        /// written to the user's profile under the user's own folder, and is copied into
        /// m_schstruct.Mailto. An invalid one only turns the text black and saves nothing.
        /// </summary>
        private void txtEmailNotification_KeyUp(object sender, KeyEventArgs e)
        {
            TextBox txtemail = (sender as TextBox);
            string strtxtemail = txtemail.Text;
            try
            {
                isEmailValid = m_SchPresenter.ValidateMailid(strtxtemail);

                if (isEmailValid)
                {
                    txtemail.ForeColor = System.Drawing.Color.Green;
                    Util Util = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                    Util.WriteUserProfile(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\"
                        , IBWINSERVERINI, ELMERAIDRIVE, "EMAILID", txtemail.Text);
                    m_schstruct.Mailto = strtxtemail;
                    Sch_Filldata(ref m_schstruct);
                }
                else
                {
                    txtemail.ForeColor = System.Drawing.Color.Black;
                }
            }
            catch
            { }
        }

        #endregion

        private void DTPicker_MouseDown(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Re-applies the time lock whenever the picker's Enabled state changes, so code that
        /// enables the picker cannot unlock it. On OS major version 5 or lower, the picture box
        /// next to it is recolored to match the state.
        /// </summary>
        private void DTPicker_EnabledChanged(object sender, EventArgs e)
        {
            try
            {
                if (DTPicker.Enabled == false)
                {
                    // The color is chosen from the state before the lock check below, so a picker
                    // forced back to disabled keeps the color picked for the enabled state.
                    if (Environment.OSVersion.Version.Major <= 5)
                        pictureBox1_ToHide.BackColor = SystemColors.Control;
                }
                else
                {
                    if (Environment.OSVersion.Version.Major <= 5)
                        pictureBox1_ToHide.BackColor = Color.White;
                }
                // The handler is detached while it forces Enabled to false, so that assignment
                // does not raise this event again from inside itself.
                DTPicker.EnabledChanged -= DTPicker_EnabledChanged;
                if (schLockSettings_Instance.IsTimeLocked == true)
                {
                    DTPicker.Enabled = false;
                    pictJobTimeDis.Visible = true;
                }
                DTPicker.EnabledChanged += DTPicker_EnabledChanged;
            }
            catch { }
        }

        /// <summary>
        /// Applies the same rule as DTPicker_EnabledChanged for the cutoff picker. Here the lock is
        /// applied before the color is chosen, so the color reflects the final Enabled state.
        /// </summary>
        private void DTPCutoffTime_EnabledChanged(object sender, EventArgs e)
        {
            DTPCutoffTime.EnabledChanged -= DTPCutoffTime_EnabledChanged;
            if (schLockSettings_Instance.IsCutoffTimeLocked == true)
            {
                DTPCutoffTime.Enabled = false;
                pictCutOffDis.Visible = true;
            }
            DTPCutoffTime.EnabledChanged += DTPCutoffTime_EnabledChanged;
            if (DTPCutoffTime.Enabled == false)
            {
                if (Environment.OSVersion.Version.Major <= 5)
                    pictureBox2_ToHide.BackColor = SystemColors.Control;
            }
            else
            {
                if (Environment.OSVersion.Version.Major <= 5)
                    pictureBox2_ToHide.BackColor = Color.White;
            }
        }
        //common Method
        private void InitializaBriveDorInitSchData()
        {
            // Seeds the default settings: no scheduled day, the cutoff and the three notification
            // flags off ("0"), and the current cutoff picker value and e-mail text as the starting
            // values.
            AddToBriveDorSchInitSettings("SCHEDULEDFORDAY", "");
            AddToBriveDorSchInitSettings("CUTOFFTIME", "0");
            AddToBriveDorSchInitSettings("CUTOFFTIMEVAL", DTPCutoffTime.Value.ToString());
            AddToBriveDorSchInitSettings("EMAILADDRESS", txtEmailNotification.Text);
            AddToBriveDorSchInitSettings("EMAIL", "0");
            AddToBriveDorSchInitSettings("NOTIFYFAILURE", "0");
            AddToBriveDorSchInitSettings("NOTIFYALWAYS", "0");
        }
    }
}
