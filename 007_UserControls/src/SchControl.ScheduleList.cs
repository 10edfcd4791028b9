/*
 * Keeps the schedule part of the control in step with the schedule data file. ReadSchData rebuilds
 * m_schlist through FillSchList. It then copies the record for the current user and backup set
 * into m_schstruct and, when asked, fills the list view through AddtoListView. UpdateSchListView
 * goes the other way: it builds a next-transfer time from the frequency controls
 * (GetDayChkBoxCaption plus the presenter) and swaps the selected row. When _blockkupdate is set,
 * it first asks before the running record is edited. m_NoSchFlag marks that no schedule exists;
 * SavePreference persists it, and several methods set or clear it alongside DisplayNoSchData. The
 * cur_rec tag of the schedule file identifies the running record for IsSchForCurrentUser,
 * CurrentSchUsername and CurrentSchBkpsetName.
 */
using IDComponent;
using IDComponent.Scheduler;
using IDComponent.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using UserControls.Utility;
using static IDComponent.Utility.Util;
using static IDComponent.Utility.GlobalType;

namespace UserControls
{
    public partial class SchControl : UserControl
    {
        /// <summary>
        /// Checking the box asks the user to confirm the cutoff shown in DTPCutoffTime. Yes enables
        /// the picker; No unchecks the box again and blanks the stored cutoff. Unchecking blanks it
        /// too. Every path that does not throw ends in SavePreference, and the empty catch swallows
        /// any error.
        /// </summary>
        private void chkCutoffTime_Click(object sender, EventArgs e)
        {
            try
            {
                Util ObjPrefs = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                if (((CheckBox)sender).Checked)
                {
                    // The prompt is two localized pieces joined around the picker's long time
                    // text, so the user sees the exact time being set.
                    DialogResult rs = MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_UHAV_SET") + DTPCutoffTime.Value.ToLongTimeString() + LocalizationUtility.GetLocalizedMessage("MSG_CUT_OFF_SCHBKPOP"), "", MessageBoxFormButtons.YesNo);
                    if (rs == DialogResult.Yes)
                    {
                        DTPCutoffTime.Enabled = true;
                    }
                    else
                    {
                        ((CheckBox)sender).CheckState = CheckState.Unchecked;
                        // The cutoff entry is keyed "<backup set>_Cutoff" per user; writing an
                        // empty string is how the setting is cleared.
                        ObjPrefs.WriteUserServerProfile(CurrentBackupsetName + "_Cutoff", string.Empty, m_GlobalOp.sUsername);
                    }
                }
                else { ObjPrefs.WriteUserServerProfile(CurrentBackupsetName + "_Cutoff", string.Empty, m_GlobalOp.sUsername); }
                // SavePreference here persists only the NoSchedule flag, not the cutoff value
                // itself.
                SavePreference();
            }
            catch { }
        }
        private void chkCutoffTime_CheckedChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Checking notification enables both notify options and the address box, and always resets
        /// the choice to "notify always". Unchecking only disables them, so the previous option and
        /// text stay in place for the next time it is checked.
        /// </summary>
        private void ChkEmailNotification_Click(object sender, EventArgs e)
        {
            try
            {
                if (((CheckBox)sender).Checked)
                {
                    rbnNotifyFailure_schctrl.Enabled = true;
                    rbnNotifyAlways_schctrl.Enabled = true;
                    rbnNotifyAlways_schctrl.Checked = true;
                    txtEmailNotification.Enabled = true;
                    // The example-address placeholder keeps its own color; only real text is
                    // turned black.
                    if (txtEmailNotification.Text != LocalizationUtility.GetLocalizedMessage("MSG_EXAMPLE_EMAIL"))
                    {
                        txtEmailNotification.ForeColor = System.Drawing.Color.Black;
                    }
                }
                else
                {
                    rbnNotifyFailure_schctrl.Enabled = false;
                    rbnNotifyAlways_schctrl.Enabled = false;
                    txtEmailNotification.Enabled = false;
                }

                SavePreference();
                // After saving, the shared m_schstruct is handed by reference to Sch_Filldata, as
                // UpdateSchListView does at its end.
                Sch_Filldata(ref m_schstruct);
            }
            catch { }
        }

        /// <summary>
        /// When the cutoff setting is locked, any attempt to enable the box is undone. The handler
        /// detaches itself first, because setting Enabled raises EnabledChanged again and would
        /// re-enter this method. It reattaches afterwards so later changes are still caught.
        /// </summary>
        private void chkCutoffTime_EnabledChanged(object sender, EventArgs e)
        {
            chkCutoffTime_schctrl.EnabledChanged -= chkCutoffTime_EnabledChanged;
            if (schLockSettings_Instance.IsCutoffTimeLocked)
            {
                chkCutoffTime_schctrl.Enabled = false;
            }
            chkCutoffTime_schctrl.EnabledChanged += chkCutoffTime_EnabledChanged;
        }
        /// <summary>
        /// Returns the text to show as the next schedule. The scheduler's immediate data wins when
        /// it returns a time. Next comes "No Event" when m_schstruct has no transfer time, then
        /// "Immediate" for an immediate frequency, and finally the stored time reformatted. Each
        /// localized label falls back to an English literal when the resource is empty.
        /// </summary>
        public string GetNextScheduleTime(bool IsLogin)
        {
            string retval = ""; bool isImmediate = false;
            try
            {
                // Reloads m_schstruct from the file without creating a default record or touching
                // the list view, so the checks below see current data.
                ReadSchData(false, false);
                string backupsetName = string.Empty; string lastBackupTime = string.Empty; string status = string.Empty;
                Util objCommon = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                Scheduler scheduler = new Scheduler(m_GlobalOp.sAppPath);
                scheduler.GetImmediateSchedulerData(m_GlobalOp.sUsername, objCommon, IBCOMMON, ref retval, ref backupsetName, ref lastBackupTime, ref status, ref isImmediate);
                if (retval != "")
                {
                    if (isImmediate)
                    {
                        strResourceValue = LocalizationUtility.GetLocalizationString("LBL_MAINUI_SCH_BKP_STAT_IMDTE");
                        strResourceValue = (string.IsNullOrEmpty(strResourceValue) ? "Immediate" : strResourceValue);
                        return strResourceValue;
                    }
                    // The stored time uses month-day-year with hyphens and a one- or two-digit
                    // hour (for example "9:05:00" for the time part). It is parsed invariantly and
                    // re-rendered in the current culture by ToString.
                    retval = DateTime.ParseExact(retval, "MM-dd-yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture).ToString();
                    return retval;
                }
                if (m_schstruct.Nexttransfer == "")
                {
                    // The no-schedule panel is shown only outside login, and only when the
                    // no-schedule flag is already set.
                    if (!IsLogin && m_NoSchFlag)
                    {
                        DisplayNoSchData(true);
                    }
                    strResourceValue = LocalizationUtility.GetLocalizationString("LBL_MAINUI_SCH_BKP_STAT_NO_EVENT");
                    strResourceValue = (string.IsNullOrEmpty(strResourceValue) ? "No Event" : strResourceValue);
                    return strResourceValue;
                }
                // An immediate frequency is reported as "Immediate" even though a transfer time is
                // stored.
                if (m_schstruct.ScheduledForDay == "Immediate")
                {
                    strResourceValue = LocalizationUtility.GetLocalizationString("LBL_MAINUI_SCH_BKP_STAT_IMDTE");
                    strResourceValue = (string.IsNullOrEmpty(strResourceValue) ? "Immediate" : strResourceValue);
                    return strResourceValue;
                }
                // If either parse fails, the catch returns the stored Nexttransfer string
                // unchanged.
                retval = DateTime.ParseExact(m_schstruct.Nexttransfer, "MM-dd-yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture).ToString();
                return retval;
            }
            catch { return m_schstruct.Nexttransfer; }
        }
        /// <summary>
        /// Rebuilds the selected row of the schedule list from the current frequency controls. When
        /// _blockkupdate is set, the user must first confirm editing the record that cur_rec points
        /// to. Yes goes through EditScheduledJob; No restores the shown record and returns early,
        /// skipping the rebuild and the final Sch_Filldata. A non-empty built time replaces the row
        /// at SelListIndex and leaves the no-schedule state. An empty one removes the row and
        /// enters that state.
        /// </summary>
        public void UpdateSchListView()
        {
            string m_ExDest = string.Empty; string nxttrftime = ""; string gcapt = ""; string currnt_bkpset = "";
            ListViewItem lvwitem = null;
            Util objCommon = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            try
            {
                if (_blockkupdate)
                {
                    currnt_bkpset = CurrentSchBkpsetName();
                    // For AppID "1", a running set whose name contains sBackupnowsetName (ignoring
                    // case) ends the method at once, with no prompt, no list change and no
                    // Sch_Filldata.
                    if (AppID == "1" && currnt_bkpset.ToLowerInvariant().Contains(sBackupnowsetName.ToLowerInvariant()))
                    { return; }
                    // The prompt appears when the list is visible, or when the running record has
                    // this control's set name and user. Names are compared case-insensitively.
                    if (Sch_list_lv.Visible || ((m_schstruct.BackupsetName.ToLowerInvariant() == currnt_bkpset.ToLowerInvariant()) && (CurrentSchUsername().ToLowerInvariant() == m_schstruct.username.ToLowerInvariant())))
                    {
                        m_ExDest = weekdayDescrcode(GetDayChkBoxCaption());
                        // Immediate leaves gcapt empty, so it falls to the immediate prompt below.
                        // With no frequency checked at all, gcapt also stays empty and the "no
                        // scheduled job" prompt is used.
                        if (chkImmediate_schctrl.Checked)
                        {
                            gcapt = "";
                        }
                        else if (optMonthly.Checked || optHourly_schctrl.Checked || chkDaily_schctrl.Checked)
                        {
                            gcapt = m_SchPresenter.pSch_Build_Date(GetDayChkBoxCaption(), DTPMonthly.Value, DTPicker.Value);
                        }
                        // A non-empty gcapt means a timed frequency is selected, so the generic
                        // edit prompt is shown.
                        if (gcapt.CompareTo("") != 0)
                        {
                            DialogResult result1 = MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SCH_IN_PROG_EDIT"), "", MessageBoxFormButtons.YesNo);
                            if (result1 == DialogResult.Yes)
                            {
                                // Confirming marks the running job as edited and clears
                                // _blockkupdate; execution then continues into the rebuild below.
                                EditScheduledJob(currnt_bkpset);
                            }
                            else if (result1 == DialogResult.No)
                            {
                                // Declining puts the stored record back on screen and returns
                                // before the list or the preference is changed.
                                Sch_ShowSelectedRecord(m_schstruct);
                                return;
                            }
                        }
                        else if (chkImmediate_schctrl.Checked)
                        {
                            DialogResult res;
                            // The prompt names the job type: "restore" when the running set is the
                            // restore set (ignoring case), otherwise "backup".
                            if (currnt_bkpset.ToLowerInvariant() == RESTORE_SET.ToLowerInvariant())
                            {
                                res = MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_SCH_IN_PROG_IMEDIATE"), "restore"), "", MessageBoxFormButtons.YesNo);
                            }
                            else
                            {
                                res = MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_SCH_IN_PROG_IMEDIATE"), "backup"), "", MessageBoxFormButtons.YesNo);
                            }
                            if (res == DialogResult.Yes)
                            {
                                EditScheduledJob(currnt_bkpset);
                            }
                            else if (res == DialogResult.No)
                            {
                                Sch_ShowSelectedRecord(m_schstruct);
                                return;
                            }
                        }
                        else
                        {
                            // Reached when no frequency is selected, meaning the edit would leave
                            // the running set with no schedule.
                            DialogResult res = MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SCH_IN_PROG_NO_SCH_JOB"), "", MessageBoxFormButtons.YesNo);
                            if (res == DialogResult.Yes)
                            {
                                EditScheduledJob(currnt_bkpset);
                            }
                            else if (res == DialogResult.No)
                            {
                                Sch_ShowSelectedRecord(m_schstruct);
                                return;
                            }
                        }
                    }
                }
                // The weekday names built here fill the last column only when the built time
                // cannot be converted to a date.
                m_ExDest = weekdayDescrcode(GetDayChkBoxCaption());
                if (chkImmediate_schctrl.Checked)
                {
                    // Immediate builds its time from the current moment for both the date and the
                    // time argument.
                    nxttrftime = m_SchPresenter.pSch_Build_Date(GetDayChkBoxCaption(), System.DateTime.Now, System.DateTime.Now);
                }
                else if (optMonthly.Checked || optHourly_schctrl.Checked || chkDaily_schctrl.Checked)
                {
                    nxttrftime = m_SchPresenter.pSch_Build_Date(GetDayChkBoxCaption(), DTPMonthly.Value, DTPicker.Value);
                }
                if (nxttrftime.CompareTo("") != 0)
                {
                    try
                    {
                        string sfromat = "MM-dd-yyyy H:mm:ss";
                        // The built string is read in the current culture, formatted into the
                        // fixed pattern and parsed back invariantly, which drops fractional
                        // seconds. The row then shows it in current-culture form. If any step
                        // throws, the fallback row keeps the raw string and the weekday names.
                        DateTime tempDate6 = Convert.ToDateTime(nxttrftime);
                        DateTime tempDate = DateTime.ParseExact(tempDate6.ToString(sfromat), sfromat, System.Globalization.CultureInfo.InvariantCulture);
                        lvwitem = new ListViewItem(new[] { tempDate.ToString(), "", m_schstruct.username, m_schstruct.BackupsetName });
                    }
                    catch
                    {
                        lvwitem = new ListViewItem(new[] { nxttrftime, "", m_schstruct.username, m_ExDest });
                    }
                    // The Tag carries the backup set name on both branches.
                    lvwitem.Tag = m_schstruct.BackupsetName;
                    if (chkImmediate_schctrl.Checked)
                    {
                        // m_NxtSchTime holds the literal "Immediate" instead of a time when the
                        // immediate box is checked.
                        m_NxtSchTime = "Immediate";
                    }
                    else
                    {
                        m_NxtSchTime = nxttrftime;
                    }
                    try
                    {
                        // The selected row is replaced in place. Removal is skipped on an empty
                        // list so the insert can add the first row. An index outside the list
                        // makes RemoveAt or Insert throw, and the empty catch ignores it.
                        if (Sch_list_lv.Items.Count > 0)
                            Sch_list_lv.Items.RemoveAt(SelListIndex);
                        Sch_list_lv.Items.Insert(SelListIndex, lvwitem);
                    }
                    catch { }
                    // Leaving the no-schedule state also blanks recordno and persists the cleared
                    // flag; otherwise only the panel is hidden.
                    if (m_NoSchFlag)
                    {
                        DisplayNoSchData(false);
                        m_schstruct.recordno = "";
                        m_NoSchFlag = false;
                        SavePreference();
                    }
                    else
                    { DisplayNoSchData(false); }
                    // m_NextSch always gets the built string, even when m_NxtSchTime says
                    // "Immediate".
                    m_NextSch = nxttrftime;
                }
                else
                {
                    // With nothing to schedule, the selected row is dropped only when the list is
                    // shown and not empty.
                    if (ShowSchListview && Sch_list_lv.Items.Count > 0)
                    {
                        Sch_list_lv.Items.RemoveAt(SelListIndex);
                        // For AppID "1", when the record is the per-user set named
                        // sBackupnowsetName plus the current user, that set is also removed as a
                        // restore-type set.
                        if ((AppID == "1") && (m_schstruct.BackupsetName.ToLowerInvariant() == (sBackupnowsetName + Util.CurrentUser(m_GlobalOp.sAppPath)).ToLowerInvariant()))
                        {
                            objCommon.RemoveBackupSet(sBackupnowsetName + Util.CurrentUser(m_GlobalOp.sAppPath), BackupSetType.Restore, m_schstruct.username);
                        }
                    }
                    // The no-schedule state is shown and persisted whether or not a row was
                    // removed.
                    DisplayNoSchData(true);
                    m_NoSchFlag = true;
                    SavePreference();
                }
            }
            catch (System.Exception ex)
            {
                string ss = ex.Message;
                Write_Trace("UpdateSchListView  " + ss);
            }
            // This runs after a caught exception too, but not after the early returns in the
            // confirmation phase.
            Sch_Filldata(ref m_schstruct);
            // The index is checked against the item count, since this line is outside the try.
            if (_showlistview && Sch_list_lv.Items.Count > 0 && m_SelectedIndex < Sch_list_lv.Items.Count && Sch_list_lv.Items[m_SelectedIndex] != null)
            {
                // The list gets focus before the row is selected.
                Sch_list_lv.Focus();
                Sch_list_lv.Items[m_SelectedIndex].Selected = true;
            }
        }
        /// <summary>
        /// Marks the running job as edited. It writes "3" to the termination file (the restore
        /// variant when the set is the restore set, compared ignoring case) and calls
        /// ChangeSchFileData with "0" and an empty string. Clearing _blockkupdate stops later
        /// UpdateSchListView calls from prompting again. It also records "&lt;set&gt;_Edited" = "1"
        /// in the user's server profile.
        /// </summary>
        private void EditScheduledJob(string sCurrBksetName)
        {
            Util objCommon = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            try
            {
                if (sCurrBksetName.ToLowerInvariant() != RESTORE_SET.ToLowerInvariant())
                {
                    objCommon.WriteintoUTF8file(m_GlobalOp.sAppPath, SCH_TERM_FILE, "3", true);
                }
                else
                {
                    objCommon.WriteintoUTF8file(m_GlobalOp.sAppPath, SCH_RESTORE_TERM_FILE, "3", true);
                }
                objCommon.ChangeSchFileData("0", "");
                _blockkupdate = false;
                objCommon.WriteUserServerProfile(sCurrBksetName + "_Edited", "1", m_GlobalOp.sUsername);
            }
            catch (Exception ex)
            {
                Write_Trace("Error in SchedulerEdit" + ex.Message);
            }
        }
        /// <summary>
        /// Encodes the frequency controls as text. Monthly, Hourly and Immediate are checked in
        /// that order, and the first one set wins. Otherwise the checked weekdays become
        /// comma-separated digits, 1 for Sunday through 7 for Saturday. For example, Monday plus
        /// Friday gives "2,6", all seven give "1,2,3,4,5,6,7", and none gives "". Any exception
        /// yields "".
        /// </summary>
        private String GetDayChkBoxCaption()
        {
            string chkBoxCaptions = "";
            try
            {
                if (optMonthly.Checked)
                {
                    return "Monthly";
                }
                else if (optHourly_schctrl.Checked)
                {
                    return "Hourly";
                }
                else if (chkImmediate_schctrl.Checked)
                {
                    return "Immediate";
                }
                if (ChkBox_Sunday_schctrl.Checked)
                {
                    chkBoxCaptions += "1,";
                }
                if (ChkBox_Monday_schctrl.Checked)
                {
                    chkBoxCaptions += "2,";
                }
                if (ChkBox_Tuesday_schctrl.Checked)
                {
                    chkBoxCaptions += "3,";
                }
                if (ChkBox_Wednesday_schctrl.Checked)
                {
                    chkBoxCaptions += "4,";
                }
                if (ChkBox_Thursday_schctrl.Checked)
                {
                    chkBoxCaptions += "5,";
                }
                if (ChkBox_Friday_schctrl.Checked)
                {
                    chkBoxCaptions += "6,";
                }
                if (ChkBox_Saturday_schctrl.Checked)
                {
                    chkBoxCaptions += "7,";
                }
                // Each digit is appended with a trailing comma, and the last one is trimmed here.
                return chkBoxCaptions.TrimEnd(',');
            }
            catch { return ""; }
        }
        /// <summary>
        /// Turns the text from GetDayChkBoxCaption back into words. "Hourly" and "Monthly" match
        /// ignoring case; "Immediate" must match exactly. Any other input is read one character at
        /// a time: digits 1 to 7 become day names, while commas and other characters are skipped.
        /// For example, "2,6" becomes "Monday,Friday". A null input throws and returns "".
        /// </summary>
        private string weekdayDescrcode(string sdays)
        {
            try
            {
                string weekdays = "";
                if (sdays.ToLowerInvariant() == "Hourly".ToLowerInvariant())
                {
                    return "Hourly";
                }
                if (sdays.ToLowerInvariant() == "Monthly".ToLowerInvariant())
                {
                    return "Monthly";
                }
                if (sdays == "Immediate")
                {
                    return "Immediate";
                }
                for (int iCount = 0; iCount < sdays.Length; iCount++)
                {
                    switch (sdays.Substring(iCount, 1))
                    {
                        case "1":
                            weekdays += "Sunday,";
                            break;
                        case "2":
                            weekdays += "Monday,";
                            break;
                        case "3":
                            weekdays += "Tuesday,";
                            break;
                        case "4":
                            weekdays += "Wednesday,";
                            break;
                        case "5":
                            weekdays += "Thursday,";
                            break;
                        case "6":
                            weekdays += "Friday,";
                            break;
                        case "7":
                            weekdays += "Saturday,";
                            break;
                        default:
                            break;
                    }
                }
                return weekdays.TrimEnd(',');
            }
            catch { return ""; }
        }

        /// <summary>
        /// Persists only m_NoSchFlag, as "1" or "0" under NoSchedule in the per-user ini below the
        /// user's folder. AppID "4" never writes it. Errors are traced, not thrown.
        /// </summary>
        private void SavePreference()
        {
            try
            {
                Util ObjPrefs = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                if ((AppID != "4")) { ObjPrefs.WriteUserProfile(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "NoSchedule", (m_NoSchFlag == true) ? "1" : "0"); }
            }
            catch (System.Exception ex)
            {
                string ss = ex.Message;
                Write_Trace("SavePreference  " + ss);
            }
        }
        /// <summary>
        /// Loads the missed-backup and desktop-notify switches from the shared ini. An empty value
        /// defaults to on, and any value other than "0" also counts as on. Both are forwarded to
        /// AddToBriveDorSchInitSettings; desktopnotify is forwarded under the key NOTIFYDESKTOP.
        /// The email controls are then set from m_schstruct.mailnoti, and the autocomplete list is
        /// loaded last.
        /// </summary>
        public void LoadPreference()
        {
            string buff = "";
            try
            {
                Util ObjPrefs = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                buff = "";
                ObjPrefs.ReadUserProfile(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "MISSEDBACKUP", ref buff);
                if (!string.IsNullOrEmpty(buff))
                {
                    MissedBackup = (buff == "0") ? false : true;
                }
                else
                {
                    MissedBackup = true;
                }
                AddToBriveDorSchInitSettings("MISSEDBACKUP", (MissedBackup) ? "1" : "0");
                ObjPrefs.ReadUserProfile(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "desktopnotify", ref buff);
                if (!string.IsNullOrEmpty(buff))
                {
                    DesktopNotify = (buff == "0") ? false : true;
                }
                else
                {
                    DesktopNotify = true;
                }
                AddToBriveDorSchInitSettings("NOTIFYDESKTOP", (DesktopNotify) ? "1" : "0");
                // A null or empty mailnoti leaves the email controls exactly as they are.
                if (m_schstruct.mailnoti != null && m_schstruct.mailnoti.CompareTo("") != 0)
                {
                    // "3" selects notify always; "2" selects notify on failure. Any other
                    // non-empty value turns notification off.
                    if (m_schstruct.mailnoti.CompareTo("3") == 0)
                    {
                        ChkEmailNotification_schctrl.CheckState = CheckState.Checked;
                        rbnNotifyFailure_schctrl.Enabled = true;
                        rbnNotifyAlways_schctrl.Enabled = true;
                        rbnNotifyAlways_schctrl.Checked = true;
                        // A blank stored address keeps whatever text the box already holds.
                        if (m_schstruct.Mailto != "")
                        {
                            txtEmailNotification.Text = m_schstruct.Mailto;
                        }
                        txtEmailNotification.Enabled = true;
                        // Only the "always" branch forces black text; the "failure" branch keeps
                        // the current color.
                        txtEmailNotification.ForeColor = System.Drawing.Color.Black;
                    }
                    else if (m_schstruct.mailnoti.CompareTo("2") == 0)
                    {
                        ChkEmailNotification_schctrl.CheckState = CheckState.Checked;
                        rbnNotifyFailure_schctrl.Enabled = true;
                        rbnNotifyAlways_schctrl.Enabled = true;
                        rbnNotifyFailure_schctrl.Checked = true;
                        if (m_schstruct.Mailto != "")
                        {
                            txtEmailNotification.Text = m_schstruct.Mailto;
                        }
                        txtEmailNotification.Enabled = true;
                    }
                    else
                    {
                        rbnNotifyFailure_schctrl.Checked = false;
                        rbnNotifyAlways_schctrl.Checked = false;
                        rbnNotifyFailure_schctrl.Enabled = false;
                        rbnNotifyAlways_schctrl.Enabled = false;
                        txtEmailNotification.Enabled = false;
                        ChkEmailNotification_schctrl.CheckState = CheckState.Unchecked;
                        // The address text is erased only in list view mode; otherwise the old
                        // text is kept, but disabled.
                        if (_showlistview)
                        {
                            txtEmailNotification.Text = "";
                            txtEmailNotification.Enabled = false;
                        }
                    }
                }
                // The inner try keeps an autocomplete failure from being traced or from undoing
                // the settings above.
                try
                {
                    string sEmailLst = string.Empty;
                    this.txtEmailNotification.Invalidate();
                    ObjPrefs.ReadFromIni(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", "AutoComp.ini", "Scheduler", "EmailId", ref sEmailLst);
                    if (!string.IsNullOrEmpty(sEmailLst))
                    {
                        // Addresses are split on commas with empty entries dropped, so "a,,b"
                        // yields two suggestions.
                        string[] split = sEmailLst.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        AutoCompleteStringCollection autoEmailList = new AutoCompleteStringCollection();
                        autoEmailList.AddRange(split);
                        txtEmailNotification.AutoCompleteCustomSource = autoEmailList;
                    }
                }
                catch { }
            }
            catch (System.Exception ex)
            {
                string ss = ex.Message;
                Write_Trace("LoadPreference  " + ss);
            }
        }
        /// <summary>
        /// Saves one schedule record through a new SchBackup built on m_schlist. The m_NoSchFlag
        /// value is passed along. Subscribing to ScheduleListUpdated lets the writer hand back a
        /// replacement list, which becomes m_schlist. On failure, the trace includes both the next
        /// and the actual transfer times.
        /// </summary>
        private void WriteSchData(Scheduledval wizsch)
        {
            objWriteSch = new SchBackup(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath, ref m_schlist);
            objWriteSch.ScheduleListUpdated += objWriteSch_ScheduleListUpdated;
            try { objWriteSch.WriteSchData(wizsch, wizsch.username, m_NoSchFlag, false, false); }
            catch (System.Exception ex)
            {
                string ss = ex.Message;
                ss = ss + "        Nexttransfer= " + wizsch.Nexttransfer + "        Actualtransfer= " + wizsch.Actualtransfer;
                Write_Trace("WriteSchData  " + ss);
            }
        }

        /// <summary>
        /// The whole list reference is replaced, not merged, so the writer's list becomes the
        /// control's list.
        /// </summary>
        private void objWriteSch_ScheduleListUpdated(List<Scheduledval> schlist)
        {
            this.m_schlist = schlist;
        }

        /// <summary>
        /// Deletes one record through a fresh SchBackup. Unlike WriteSchData, it does not subscribe
        /// to ScheduleListUpdated. Errors are traced only.
        /// </summary>
        private void DeleteRecord(Scheduledval wizsch)
        {
            SchBackup objDelSch = new SchBackup(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath, ref m_schlist);
            try { objDelSch.DeleteRecord(wizsch); }
            catch (System.Exception ex) { Write_Trace("Error in DeleteRecord. Reason: " + ex.Message); }
        }
        /// <summary>
        /// Decides whether the running record (cur_rec in the schedule file) belongs to sUsername.
        /// If m_schstruct is that user's and AppID is not "4", only its own record number is
        /// compared. Otherwise m_schlist is searched for a match on user and record number. With
        /// the set combo box shown, the match must also be the current set; without it, the match
        /// must be the restore set or the default set. Usernames are compared with case; set names
        /// are not. Any error returns false.
        /// </summary>
        public bool IsSchForCurrentUser(string sUsername)
        {
            string sCurrentSchId = string.Empty;
            Util objCommon = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            try
            {
                sCurrentSchId = objCommon.CustomXMLReadTagValue(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", SCHDATAFILE, "cur_rec");
                if ((m_schstruct.username == sUsername && AppID != "4"))
                {
                    // An empty record number never counts as running, even if cur_rec is also
                    // empty.
                    if (((m_schstruct.recordno == sCurrentSchId) && m_schstruct.recordno != ""))
                    { return true; }
                    else
                    { return false; }
                }
                else
                {
                    foreach (Scheduledval evsch in m_schlist)
                    {
                        if (((evsch.username == sUsername) && (evsch.recordno == sCurrentSchId)) && (evsch.recordno != ""))
                        {
                            if ((ShowBackupsetCmbBox && evsch.BackupsetName.ToLowerInvariant() == _currentBkpSet.ToLowerInvariant()) || (!ShowBackupsetCmbBox && evsch.BackupsetName.ToLowerInvariant() == RESTORE_SET.ToLowerInvariant()) || (!ShowBackupsetCmbBox && evsch.BackupsetName.ToLowerInvariant() == DEFAULT_BKPSET.ToLowerInvariant()))
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
            }
            catch (System.Exception) { return false; }
        }

        /// <summary>
        /// Returns the username of the first record in m_schlist whose number equals cur_rec. It
        /// returns "" when none matches, when cur_rec is empty, or on error.
        /// </summary>
        public string CurrentSchUsername()
        {
            string sCurrentSchId = string.Empty; Util objCommon = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            try
            {
                sCurrentSchId = objCommon.CustomXMLReadTagValue(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", SCHDATAFILE, "cur_rec");
                foreach (Scheduledval evsch in m_schlist)
                {
                    if ((evsch.recordno == sCurrentSchId) && (evsch.recordno != ""))
                    {
                        return evsch.username;
                    }
                }
                return "";
            }
            catch (System.Exception ex)
            {
                string ss = ex.Message;
                Write_Trace("IsSchForCurrentUser  " + ss);
                return "";
            }
        }

        /// <summary>
        /// Same lookup as CurrentSchUsername but returns the backup set name; "" when none matches
        /// or on error.
        /// </summary>
        public string CurrentSchBkpsetName()
        {
            string sCurrentSchId = string.Empty; Util objCommon = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            try
            {
                sCurrentSchId = objCommon.CustomXMLReadTagValue(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", SCHDATAFILE, "cur_rec");
                foreach (Scheduledval evsch in m_schlist)
                {
                    if ((evsch.recordno == sCurrentSchId) && (evsch.recordno != ""))
                    {
                        return evsch.BackupsetName;
                    }
                }
                return "";
            }
            catch (System.Exception ex)
            {
                string ss = ex.Message;
                Write_Trace("CurrentSchBkpsetName  " + ss);
                return "";
            }
        }
        /// <summary>
        /// Reloads schedule records and selects the one for the logged-in user and the current set.
        /// CreateTemp allows a default record to be built when the file is empty or has no match.
        /// ToDisplay adds every record to the list view and shows the match.
        /// </summary>
        public void ReadSchData(bool CreateTemp, bool ToDisplay)
        {
            string TmpBuffer = ""; bool m_SchSetFound = false;
            Util objCommon = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            try
            {
                objCommon.Read_File(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", SCHDATAFILE, ref TmpBuffer);
                // Nexttransfer is cleared first, so a stale time does not survive when no record
                // matches.
                m_schstruct.Nexttransfer = "";
                // An empty file with CreateTemp set builds the default record and skips everything
                // else.
                if (string.IsNullOrEmpty(TmpBuffer) && (CreateTemp != false))
                {
                    CreateTempData();
                    return;
                }
                else
                {
                    // FillSchList takes its records from the presenter, not from TmpBuffer.
                    FillSchList(TmpBuffer);
                    for (int iCount = 0; iCount < m_schlist.Count; iCount++)
                    {
                        if (ToDisplay == true)
                        {
                            AddtoListView(m_schlist[iCount]);
                        }
                        // User and set are compared ignoring case. The loop does not stop, so if
                        // several records match, the last one ends up in m_schstruct.
                        if (m_schlist[iCount].username.ToLowerInvariant() == m_GlobalOp.sUsername.ToLowerInvariant() && m_schlist[iCount].BackupsetName.ToLowerInvariant() == _currentBkpSet.ToLowerInvariant())
                        {
                            // For AppID "4", a match is taken only when the set combo box is
                            // shown.
                            if ((AppID == "4" && ShowBackupsetCmbBox) || (AppID != "4"))
                            {
                                m_schstruct = m_schlist[iCount];
                                if (ToDisplay == true)
                                {
                                    Sch_ShowSelectedRecord(m_schstruct);
                                }
                                m_SchSetFound = true;
                                m_NoUserNameFlag = false;
                            }
                        }
                    }
                    if (!m_SchSetFound && CreateTemp)
                    {
                        CreateTempData();
                    }
                    // When nothing matched and the control is in single-record mode (no list view,
                    // no set panel, not the restore set), the record is stamped with the current
                    // user and its number is blanked.
                    if ((!m_SchSetFound) && (!_showlistview) && (m_schstruct.BackupsetName != RESTORE_SET) && (!pnl_BackupsetName.Visible))
                    {
                        m_schstruct.username = m_GlobalOp.sUsername;
                        m_schstruct.recordno = "";
                    }
                }
            }
            catch (System.Exception ex)
            {
                string ss = ex.Message;
                Write_Trace("ReadSchData  " + ss);
            }
        }

        /// <summary>
        /// Builds a default schedule on first login. It sets m_NoUserNameFlag and, when the
        /// no-schedule flag is off, reads FirstLogin from the user's ini. If that read succeeds,
        /// the account is not mobile-only and FirstLogin is "0" or empty, it checks every day,
        /// selects daily and sets the recommended time. It pre-fills the address when EmailUserName
        /// contains "@", then saves and rebuilds the row. When the flag is on, it only shows the
        /// no-schedule panel.
        /// </summary>
        private void CreateTempData()
        {
            string sFirstLogin = "";
            m_NoUserNameFlag = true;
            Util objCommon = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            string sEmailId = "";
            try
            {
                if (m_NoSchFlag == false)
                {
                    if (objCommon.ReadUserProfile(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "FirstLogin", ref sFirstLogin) == true && !objCommon.CheckforMobileOnlyAcc(m_GlobalOp.sUsername))
                    {
                        if (sFirstLogin == "0" || sFirstLogin == "")
                        {
                            m_schstruct.username = m_GlobalOp.sUsername;
                            bNeedUpdate = true;
                            DTPicker.Value = m_SchPresenter.RecommendedTimeDefault();
                            objCommon.ReadUserProfile(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "EmailUserName", ref sEmailId);
                            if ((sEmailId != "") && (sEmailId.Contains("@")))
                            {
                                ChkEmailNotification_schctrl.CheckState = CheckState.Checked;
                                txtEmailNotification.Text = sEmailId;
                            }
                            // Every CheckBox directly inside Panel_DaysCheckBox is checked, giving
                            // "1,2,3,4,5,6,7" from GetDayChkBoxCaption.
                            foreach (Control ctrl in Panel_DaysCheckBox.Controls)
                            {
                                if (ctrl is CheckBox)
                                {
                                    ((CheckBox)ctrl).CheckState = CheckState.Checked;
                                }
                            }
                            // SaveScheduleData runs before UpdateSchListView, so the row is
                            // rebuilt from the saved settings.
                            this.chkDaily_schctrl.Checked = true; SaveScheduleData(); UpdateSchListView();
                        }
                    }
                    // WriteProfileNames runs whenever the no-schedule flag is off, whether or not
                    // a default was created.
                    objCommon.WriteProfileNames();
                }
                else { DisplayNoSchData(true); }
            }
            catch (System.Exception ex)
            {
                string ss = ex.Message;
                Write_Trace("CreateTempData  " + ss);
            }
        }

        /// <summary>
        /// Adds one record as the top row of the list view; records with no transfer time are
        /// skipped. Without the list view, the row is time, blank, user and weekday names. With it,
        /// the second column reads "in progress" for the record equal to cur_rec, the fourth is the
        /// set name, and the Tag holds the set name. A time that fails to parse is traced and adds
        /// nothing.
        /// </summary>
        private void AddtoListView(Scheduledval schdat)
        {
            ListViewItem lvwitem = null;
            string tempDate2 = "";
            string sCurrentSchId = string.Empty;
            Util objCommon = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            try
            {
                sCurrentSchId = objCommon.CustomXMLReadTagValue(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", SCHDATAFILE, "cur_rec");
                if (schdat.Nexttransfer != null && (schdat.Nexttransfer != ""))
                {
                    tempDate2 = DateTime.ParseExact(schdat.Nexttransfer, "MM-dd-yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture).ToString();
                    if (tempDate2 != "")
                    {
                        if (!_showlistview)
                        {
                            lvwitem = new ListViewItem(new[] { tempDate2, "", schdat.username, weekdayDescrcode(schdat.ScheduledForDay.Trim()) });
                        }
                        else
                        {
                            if (schdat.recordno == sCurrentSchId)
                            {
                                tempDate2 = DateTime.ParseExact(schdat.Nexttransfer, "MM-dd-yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture).ToString();
                                lvwitem = new ListViewItem(new[] { tempDate2, LocalizationUtility.GetLocalizedMessage("MSG_INPRGS"), schdat.username, schdat.BackupsetName });
                            }
                            else
                            {
                                tempDate2 = DateTime.ParseExact(schdat.Nexttransfer, "MM-dd-yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture).ToString();
                                lvwitem = new ListViewItem(new[] { tempDate2, "", schdat.username, schdat.BackupsetName });
                            }
                            lvwitem.Tag = schdat.BackupsetName;
                        }
                        // m_NxtSchTime is overwritten on every call, so after a ReadSchData loop
                        // it holds the last added record's value.
                        if (chkImmediate_schctrl.Checked)
                        {
                            m_NxtSchTime = "Immediate";
                        }
                        else
                        {
                            m_NxtSchTime = tempDate2;
                        }
                        // Inserting at index 0 shows records in reverse of the order they are
                        // added.
                        Sch_list_lv.Items.Insert(0, lvwitem);
                        // Only in list view mode does adding a row leave the no-schedule state and
                        // persist it.
                        if (m_NoSchFlag && (_showlistview))
                        {
                            DisplayNoSchData(false);
                            m_NoSchFlag = false;
                            SavePreference();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Write_Trace("AddtoListView(Scheduledval)  " + ex.Message);
            }
        }
        /// <summary>
        /// Rebuilds m_schlist from the presenter's item strings. An entry is kept only when it has
        /// a non-empty set name and non-null username and record number. Duplicates, as judged by
        /// SchDataCompare, are then dropped, keeping the first of each since Distinct preserves
        /// order. m_schlist ends up as a new list object. Errors are traced and leave whatever was
        /// built so far.
        /// </summary>
        private void FillSchList(string schdata)
        {
            Scheduledval tempsch;
            try
            {
                List<string> strSchList = m_SchPresenter.GetSchListItems(IBCOMMON);
                m_schlist.Clear();
                for (int i = 0; i < strSchList.Count; i++)
                {
                    tempsch = new Scheduledval();
                    LoadToSchedulerStruct(strSchList[i], ref tempsch);
                    // The loader's return value is not used; this field check alone decides which
                    // entries are kept.
                    if (!string.IsNullOrEmpty(tempsch.BackupsetName) && tempsch.username != null && tempsch.recordno != null)
                    {
                        m_schlist.Add(tempsch);
                    }
                }
                m_schlist = m_schlist.Distinct(new SchDataCompare()).ToList();
            }
            catch (System.Exception ex)
            {
                string ss = ex.Message;
                Write_Trace("FillSchList(string)  " + ss);
            }
        }
        private static bool LoadToSchedulerStruct(string schstring, ref Scheduledval schdat)
        {
            return Util.LoadSchedulerStructure(schstring, ref schdat);
        }

        /// <summary>
        /// Renders one record as a self-closing item element with fourteen attributes in fixed
        /// order. Null fields become empty attribute values, since concatenation treats null as "".
        /// It returns false only if building the string throws.
        /// </summary>
        private bool BuildXMLOutput(Scheduledval wizsch, ref string sOutBuffer)
        {
            string sOut = "";
            try
            {
                sOut = "<item recno=\"" + wizsch.recordno + "\" bksetname=\"" + wizsch.BackupsetName + "\" nxttrftime=\"" + wizsch.Nexttransfer + "\" schtime=\"" + wizsch.Actualtransfer + "\" dstpath=\"" + wizsch.destination + "\" encopt=\"" + wizsch.EncOption + "\" mirropt=\"" + wizsch.Mirroring + "\" mailnoti=\"" + wizsch.mailnoti + "\" email=\"" + wizsch.Mailto + "\" uname=\"" + wizsch.username + "\" freq=\"" + wizsch.ScheduledForDay + "\" cutoff=\"" + wizsch.CuttOffTime + "\" ProfileUser=\"" + wizsch.ProfileUser + "\" Drive=\"" + wizsch.Drive + "\"/>";
                sOutBuffer = sOut;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Appends the list view's current rows to the caller's list without clearing it, so
        /// repeated calls add duplicates.
        /// </summary>
        private void GetSchList(ref List<ListViewItem> listviewitems)
        {
            try
            {
                for (int i = 0; i < Sch_list_lv.Items.Count; i++)
                {
                    listviewitems.Add(Sch_list_lv.Items[i]);
                }
            }
            catch (System.Exception ex)
            {
                string ss = ex.Message;
                Write_Trace("GetSchList  " + ss);
            }
        }
        /// <summary>
        /// Maps the exact English frequency labels to 1 through 7, from Once to the weekend label.
        /// Any other text, including a different case or spacing, gives 0.
        /// </summary>
        private int GetFrequencyIndex(string ItemData)
        {
            switch (ItemData)
            {
                case "Once":
                    return 1;
                case "Hourly":
                    return 2;
                case "Daily":
                    return 3;
                case "Weekly":
                    return 4;
                case "Monthly":
                    return 5;
                case "Weekdays (Mon - Fri)":
                    return 6;
                case "WeekEnd (Sun & Sat)":
                    return 7;
                default:
                    return 0;
            }
        }
    }
}
