/*
 * Moves one backup schedule between the control's UI and a Scheduledval structure, in both
 * directions. Sch_Filldata reads the checkboxes, pickers and per-user INI profile values into the
 * structure. When it needs one, it takes a new record number from the presenter, then writes the
 * result back into m_schlist. Sch_ShowSelectedRecord does the reverse: it pushes a structure's
 * values into the controls and records each applied value in BriveDorInitSchData. While it runs,
 * m_bIsShowMode is set so that value-change handlers don't feed the half-loaded UI back through
 * Sch_Filldata. m_NoSchFlag gates both paths, and the click, tab and exit handlers at the end call
 * SavePreference and Sch_Filldata to keep the stored schedule in step with the UI.
 */
using System;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Globalization;
using Microsoft.Win32;
using UserControls.Utility;

using IDComponent.Utility;
using IDComponent.Scheduler;
using Scheduledval = IDComponent.Utility.GlobalType.Scheduledval;

namespace UserControls
{
    public partial class SchControl : UserControl
    {
        #region SchControl Events

        /// <summary>
        /// Filling the Backup Scheduler Data to the Structure
        /// </summary>
        /// <param name="schstruct">Scheduler data structure</param>
        private void Sch_Filldata(ref Scheduledval schstruct)
        {
            // One Util instance per call, built from the app and exe paths; it does every profile
            // read and write and the trace in this method.
            IDComponent.Utility.Util util = new IDComponent.Utility.Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            // Keeps the incoming record number for the lookup at the end of the method; it is
            // replaced only when a new record number is assigned below.
            string recordNum = schstruct.recordno;
            try
            {
                // When m_NoSchFlag is set, the method does nothing and the structure passed by ref
                // comes back unchanged.
                if (!m_NoSchFlag) 
                {
                    // FILL schedule Backup set name with default value if its blank in ui.
                    if (String.IsNullOrEmpty(schstruct.BackupsetName))
                    {
                        schstruct.BackupsetName = "Default BackupSet_" + IDComponent.Utility.Util.CurrentUser(m_GlobalOp.sAppPath);;
                    }

                    if (ChkEmailNotification_schctrl.Checked)
                    {
                        // Semicolon separators become commas, so "a@x;b@y" is stored as "a@x,b@y".
                        schstruct.Mailto = txtEmailNotification.Text.Replace(';', ',');

                        // The mailnoti codes are "3" when Notify Always is checked, "2" whenever
                        // it isn't, and "0" when the box is checked but the address is blank or
                        // the box is unchecked. Sch_ShowSelectedRecord maps these same codes back
                        // onto the radios.
                        if (txtEmailNotification.Text.Trim() != "")
                        {
                            if (rbnNotifyAlways_schctrl.Checked == true)
                            {
                                schstruct.mailnoti = "3";
                            }
                            else
                            {
                                schstruct.mailnoti = "2";
                            }
                        }
                        else
                        {
                            schstruct.mailnoti = "0";
                        }
                    }
                    else
                    {
                        schstruct.Mailto = "";
                        schstruct.mailnoti = "0";
                    }
                    // An empty CuttOffTime means no cutoff; Sch_ShowSelectedRecord unchecks the
                    // cutoff box for empty or null.
                    if ((chkCutoffTime_schctrl.Checked == true))
                    {
                        schstruct.CuttOffTime = DTPCutoffTime.Text;
                        if (_blockkupdate == true) // Added for Non-USS
                        {
                            // Only when _blockkupdate is set is the cutoff text also saved to the
                            // server profile, under the set name plus "_Cutoff"; a set named
                            // "Docs" uses key "Docs_Cutoff".
                            util.WriteUserServerProfile(schstruct.BackupsetName + "_Cutoff", DTPCutoffTime.Text, m_GlobalOp.sUsername);// Cutt-off time in datetimeformat saving here.
                        }
                    }
                    else
                    {
                        schstruct.CuttOffTime = "";
                    }
                    if (chkImmediate_schctrl.Checked == true)  // if immediate is selected.
                    {
                        // Nexttransfer uses the invariant "MM-dd-yyyy H:mm:ss" pattern, which is
                        // the exact pattern Sch_ShowSelectedRecord passes to ParseExact; the hour
                        // has no leading zero, so 9 AM reads "9:05:00".
                        schstruct.Nexttransfer = DateTime.Now.ToString("MM-dd-yyyy H:mm:ss", CultureInfo.InvariantCulture);
                        schstruct.ScheduledForDay = "Immediate";
                    }
                    else  // is bksn_date is selected
                    {

                       
                        // A non-empty m_NextSch wins. Otherwise the presenter builds the date from
                        // the day-checkbox caption, the monthly picker and the time picker.
                        string nextSchTime = m_NextSch == "" ? m_SchPresenter.pSch_Build_Date(GetDayChkBoxCaption(), DTPMonthly.Value, DTPicker.Value) : m_NextSch;

                        try
                        {
                            schstruct.Nexttransfer = nextSchTime;
                        }
                        catch (Exception ex)
                        {
                            util.Write_Trace("Sch_Filldata nextSchTime: " + nextSchTime + ": " + ex.Message);
                        }
                        // Commas are stripped from the caption, so "2,4" is stored as "24". That
                        // is the digit form that Sch_ShowSelectedRecord checks day by day.
                        schstruct.ScheduledForDay = GetDayChkBoxCaption().Replace(",", "");
                    }
                    // Actualtransfer uses the current culture's default DateTime format, unlike
                    // Nexttransfer; WritePrvSchData parses it back with Convert.ToDateTime.
                    schstruct.Actualtransfer = DateTime.Now.ToString();

                    string strencrypt = "";

                    // The MIRROR value from the user's server INI decides the destination below.
                    // If the key is missing, strencrypt stays "" and the mirror branch is taken.
                    util.ReadUserProfile(m_GlobalOp.sAppPath + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\",
                                                     IBWINSERVERINI,
                                                     ELMERAIDRIVE,
                                                     "MIRROR",
                                                     ref strencrypt);
                    BackupSetType? bkpSetType = util.GetBackupsetType(schstruct.BackupsetName, m_GlobalOp.sUsername);
                    // The non-mirror branch needs all three conditions: MIRROR "0", a set type
                    // other than SYSTEMSTATE, and a name not ending in "[local]" in any case.
                    // Anything else sets Mirroring "1" with destination "/".
                    if (strencrypt == "0" && bkpSetType != BackupSetType.SYSTEMSTATE && !schstruct.BackupsetName.ToLowerInvariant().EndsWith("[local]")) //is not mirror
                    {
                        schstruct.Mirroring = "0";
                        string backup_loc_temp = "";
                        util.Read_File_Line(m_GlobalOp.sAppPath + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\",
                                                 BACKUP_LOCATION,
                                                 ref backup_loc_temp);
                        // The destination is the first line of the BACKUP_LOCATION file. If that
                        // line is empty, it becomes "//" + computer name + "//", e.g. "//PC1//".
                        if (backup_loc_temp != "")
                        {
                            schstruct.destination = backup_loc_temp;
                        }
                        else
                        {
                            schstruct.destination = string.Concat("//" , util.GetCompName(m_GlobalOp.sUsername) , "//");
                        }
                    }
                    else
                    {
                        schstruct.Mirroring = "1";
                        schstruct.destination = "/";
                    }

                    // if the schedule backupset is default flowstate set load restore location or load default restore location
                    if (schstruct.BackupsetName.ToLowerInvariant() == RESTORE_SET.ToLowerInvariant())
                    {
                        // For the restore set, this overrides the destination chosen above. It
                        // uses the current restore location if set, else the user's Documents
                        // folder (SpecialFolder.Personal).
                        if (!String.IsNullOrEmpty(CurRestoreLocation))
                        {
                            schstruct.destination = CurRestoreLocation;
                        }
                        else
                        {
                            schstruct.destination = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        }
                    }

                    // EncOption starts at "0" and becomes "1" only when ACCTYPE is "IBWIN" and
                    // ENCON is "1"; a missing key leaves "0".
                    schstruct.EncOption = "0";

                    string strAccType = "";
                    util.ReadUserProfile(m_GlobalOp.sAppPath + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\",
                                                 IBWINSERVERINI,
                                                 ELMERAIDRIVE,
                                                 "ACCTYPE",
                                                 ref strAccType);
                    if (strAccType == "IBWIN")
                    {
                        string getEncOption = "";
                        util.ReadUserProfile(m_GlobalOp.sAppPath + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\",
                                                     IBWINSERVERINI,
                                                     ELMERAIDRIVE,
                                                     "ENCON",
                                                     ref getEncOption);
                        if (getEncOption == "1")
                        {
                            schstruct.EncOption = "1"; // if setencryption is used then need to enable IDPVT option.
                        }
                    }

                    // A null-safe copy of the record number for the lambda below, so a null
                    // recordno compares as empty.
                    string recno = schstruct.recordno != null ? schstruct.recordno : string.Empty;
                    // Because && binds tighter than ||, this reads: (m_NoUserNameFlag and not the
                    // restore set) or the record number is empty or null or not in m_schlist. The
                    // String.Equals here is case-sensitive, unlike the lowercase restore-set check
                    // above.
                    if ((m_NoUserNameFlag == true && !String.Equals(schstruct.BackupsetName, RESTORE_SET)
                        || schstruct.recordno == "" || schstruct.recordno == null
                        || !m_schlist.Any(k => k.recordno == recno)))
                    {
                        // A new record number comes from the presenter, and the entry is appended
                        // to m_schlist. recordNum is updated so the lookup at the end finds this
                        // entry and overwrites it with the fully filled structure.
                        schstruct.recordno = m_SchPresenter.GetNewSchRecordNo(IBCOMMON).ToString();
                        schstruct.ProfileUser = IDComponent.Utility.Util.CurrentUser(m_GlobalOp.sAppPath);
                        recordNum = schstruct.recordno;
                        m_schlist.Add(schstruct);
                        // Clearing the flag makes the next fill reuse this record instead of
                        // appending another one.
                        m_NoUserNameFlag = false;  // this flag is used because, while using refresh in manage schedule, it gets the current profile user.
                        // and add a new schedule everytime.
                    }                    
                    string localDrive = string.Empty;
                    // Drive depends on the set name, trimmed and lowercased. The local system set
                    // reads EMBLOCALBACKUPPATH, and the disk and system image local sets read
                    // DISKIMGLOCALBACKUPPATH. Each falls back to PortableDrive in the common
                    // IBWINIDRIVEINI, and every other set reads PortableDrive directly.
                    if (schstruct.BackupsetName.Trim().ToLower() == string.Concat(IDComponent.Utility.Constants.SYSTEM_BKPSET,"[Local]").Trim().ToLower())
                    {
                        string embDrive = string.Empty;
                        util.ReadUserProfile(m_GlobalOp.sAppPath + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\",
                                                                IBWINSERVERINI,
                                                                ELMERAIDRIVE,
                                                                "EMBLOCALBACKUPPATH",
                                                                ref embDrive);
                        if (string.IsNullOrEmpty(embDrive))
                        {
                            embDrive = string.Empty;
                            util.ReadUserProfile(m_GlobalOp.sAppPath + IBCOMMON + "\\" ,
                                                                    IBWINIDRIVEINI,
                                                                    ELMERAIDRIVE,
                                                                    "PortableDrive",
                                                                    ref embDrive);
                        }
                        localDrive = embDrive;
                    }
                    else if (schstruct.BackupsetName.Trim().ToLower() == "ibdiskimagebkset[local]".Trim().ToLower() ||
                        schstruct.BackupsetName.Trim().ToLower() == "ibsystemimagebkset[local]".Trim().ToLower())
                    {
                        string diskImgDrive = string.Empty;
                        util.ReadUserProfile(m_GlobalOp.sAppPath + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\",
                                                                IBWINSERVERINI,
                                                                ELMERAIDRIVE,
                                                                "DISKIMGLOCALBACKUPPATH",
                                                                ref diskImgDrive);
                        if (string.IsNullOrEmpty(diskImgDrive))
                        {
                            diskImgDrive = string.Empty;
                            util.ReadUserProfile(m_GlobalOp.sAppPath + IBCOMMON + "\\" ,
                                                                    IBWINIDRIVEINI,
                                                                    ELMERAIDRIVE,
                                                                    "PortableDrive",
                                                                    ref diskImgDrive);
                        }
                        localDrive = diskImgDrive;
                    }
                    else
                    {
                        util.ReadUserProfile(m_GlobalOp.sAppPath + IBCOMMON + "\\",
                                                                IBWINIDRIVEINI,
                                                                ELMERAIDRIVE,
                                                                "PortableDrive",
                                                                ref localDrive);
                    }

                    // Drive is trimmed, and a null or empty value is stored as "".
                    if (!string.IsNullOrEmpty(localDrive))
                        schstruct.Drive = localDrive.Trim();
                    else
                        schstruct.Drive = "";
                    

                    // Finds the entry by recordNum, the original number or the one just assigned,
                    // and replaces that slot with the filled structure.
                    int index = m_schlist.IndexOf(m_schlist.Where(itm => itm.recordno == recordNum).FirstOrDefault());
                    m_schlist[index] = schstruct;
                }
            }
            catch (Exception ex)
            {
                // Failures are only traced; fields already set stay in schstruct, which the caller
                // sees through ref.
                String ErrMessage = ex.Message;
                Write_Trace("Sch_Filldata(string)  " + ErrMessage);
            }

        }
        public string CurrentUserName { get; set; }
        public string CurrentBackupSetName_Lock { get; set; }
        /// <summary>
        /// Writing Backup scheduler Data
        /// </summary>
        /// <param name="schstruct">Scheduler data structure</param>
        private void WriteData(Scheduledval schstruct)
        {
            // Writing is delegated entirely to WriteSchData.
            WriteSchData(schstruct);
        }

        /// <summary>
        /// This method is used to Write the data for marker file.
        /// </summary>
        /// <param name="m_schstruct">this is a structure</param>
        private void WritePrvSchData(Scheduledval m_schstruct)
        {
            string schdata = "";
            IDComponent.Utility.Util util = new IDComponent.Utility.Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            try
            {
                // A schedule with no next-transfer time is not written at all.
                if (m_schstruct.Nexttransfer == "") return;
                // One record per call, with fields joined by two backspace characters in this
                // fixed order; a reader must split on the same "\b\b" and keep the same order.
                // Both dates are parsed with Convert.ToDateTime and reformatted, and a parse
                // failure throws before anything is written.
                schdata = m_schstruct.recordno + "\b\b" +
                        m_schstruct.BackupsetName + "\b\b" +
                        Convert.ToDateTime(m_schstruct.Nexttransfer).ToString("MM-dd-yyyy H:mm:ss") + "\b\b" +
                        Convert.ToDateTime(m_schstruct.Actualtransfer).ToString("MM-dd-yyyy H:mm:ss") + "\b\b" +
                        m_schstruct.destination + "\b\b" +
                        m_schstruct.Frequency + "\b\b" +
                        m_schstruct.Type + "\b\b" +
                        m_schstruct.Mailto + "\b\b" +
                        m_schstruct.Ccto + "\b\b" +
                        m_schstruct.hostname + "\b\b" +
                        m_schstruct.Attachlog + "\b\b" +
                        m_schstruct.EncOption + "\b\b" +
                        m_schstruct.Mirroring + "\b\b" +
                        m_schstruct.mailnoti + "\b\b" +
                        m_schstruct.Datesort + "\b\b" +
                        m_GlobalOp.sUsername + "\b\b" +
                        m_schstruct.deletefile + "\b\b" +
                        m_schstruct.ScheduledForDay;

                // The record goes to PRV_SCH_DATA_FILE in the common folder, encoded as UTF-16
                // (Encoding.Unicode).
                util.File_WriteAppend(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", PRV_SCH_DATA_FILE, schdata, false, false, 0, System.Text.Encoding.Unicode);
            }
            catch (Exception ex)
            {
                String ErrMessage = ex.Message;
                Write_Trace("WritePrvSchData(Scheduledval)  " + ErrMessage);
            }

        }

        #endregion

        #region Local Methods

        /// <summary>
        /// Loads Schedule days to check boxes.
        /// </summary>
        /// <param name="dateforschedule"> string of weekdays</param>
        /// <param name="nexttrfdatetime">Next transfer date</param>
        /// <returns>string of dates</returns>
        private string LoadScheduledDateParam(string dateforschedule, string nexttrfdatetime)
        {
            // Digits 1 to 7 stand for Sunday to Saturday, the same mapping as the day switch in
            // Sch_ShowSelectedRecord.
            string tmpsch, wkdays, wkend, strDeatilSchedule;
            string weeklyday1 = "1";
            // "0" is returned when no pattern matches; for example, "246" maps to "0".
            string m_ReadChkBox = "0";
            // to set the value for the combobox in schedule backup
            string tmpfordate = dateforschedule;

            #region  loading daily schedule and week number options
            wkend = "17";// weekend = 'sun' and 'sat';
            wkdays = "23456"; // weekday = 'mon', "tues" , "wed" , "thus" , "fri"
            tmpsch = "1234567"; // "daily";
            #endregion

            #region if days mentioned is daily
            // Only exact whole-string matches count: "1234567" gives Daily, "17" gives the weekend
            // label, "23456" gives the weekdays label, and any single digit gives Weekly. "71" is
            // therefore not the weekend, and lowercasing has no effect on digits.
            if (tmpfordate.ToLowerInvariant() == (tmpsch.ToLowerInvariant()))
            {
                m_ReadChkBox = "Daily";

            }
            //if days is weekend
            else if (tmpfordate.ToLowerInvariant() == wkend.ToLowerInvariant())
            {
                m_ReadChkBox = "WeekEnd (Sun & Sat)";

            }
            // if days mentioned is weekdays
            else if (tmpfordate.ToLowerInvariant() == (wkdays.ToLowerInvariant()))
            {
                m_ReadChkBox = "Weekdays (Mon - Fri)";

            }
            // if days mentioned is weekwise
            else if (tmpfordate.ToLowerInvariant() == weeklyday1.ToLowerInvariant() ||
          tmpfordate.ToLowerInvariant() == "2" ||
          tmpfordate.ToLowerInvariant() == "3" ||
          tmpfordate.ToLowerInvariant() == "4" ||
          tmpfordate.ToLowerInvariant() == "5" ||
          tmpfordate.ToLowerInvariant() == "6" ||
          tmpfordate.ToLowerInvariant() == "7"
                )
            {
                m_ReadChkBox = "Weekly";

            }
            #endregion
            strDeatilSchedule = m_ReadChkBox;
            return strDeatilSchedule;
        }
        /// <summary>
        /// This method is used to set the scheduler values.
        /// </summary>
        /// <param name="schdata">this is structure</param>
        public void Sch_ShowSelectedRecord(Scheduledval schdata)
        {
            int iMax = 0;
            string str = "";
            IDComponent.Utility.Util util = new IDComponent.Utility.Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            // Show mode stays on until the finally block, so DTPCutoffTime_ValueChanged skips
            // Sch_Filldata while the controls are being set.
            m_bIsShowMode = true;
            try
            {
                // When the list view is showing, m_NoSchFlag is cleared, so the selected record is
                // always loaded.
                if (_showlistview == true)
                {
                    m_NoSchFlag = false;//Added for Non-USS
                }

                // With no schedule, the controls are disabled and the method returns before
                // LoadPreference; the finally block still clears show mode.
                if (m_NoSchFlag)
                {
                    DisplayNoSchData(true);
                    return;
                }
                DisplayNoSchData(false);

                bNeedUpdate = false;

                // ParseExact throws unless Nexttransfer matches the pattern Sch_Filldata writes.
                // The outer catch then traces the error, and every later step, LoadPreference
                // included, is skipped.
                DTPicker.Value = DateTime.ParseExact(schdata.Nexttransfer, "MM-dd-yyyy H:mm:ss",
                    CultureInfo.InvariantCulture);

                // Each value applied to the UI is also recorded through
                // AddToBriveDorSchInitSettings under a fixed key.
                AddToBriveDorSchInitSettings("SCHDATE", DTPicker.Value.ToString());

                // An empty ScheduledForDay skips the day, email and cutoff updates, but
                // LoadPreference still runs.
                if (!(schdata.ScheduledForDay.Equals("")))
                {
                    str = schdata.ScheduledForDay.Trim();

                    // All day boxes and mode options are cleared first, so only the stored
                    // schedule's choices end up checked.
                    foreach (Control p in Panel_DaysCheckBox.Controls)
                    {
                        if (p is CheckBox)
                        {
                            ((CheckBox)p).CheckState = CheckState.Unchecked;
                        }
                    }
                    chkDaily_schctrl.CheckState = CheckState.Unchecked;
                    chkImmediate_schctrl.CheckState = CheckState.Unchecked;
                    optHourly_schctrl.CheckState = CheckState.Unchecked;

                    strResourceValue = LocalizationUtility.GetLocalizationString("MSG_DLYSCH");

                    strResourceValue = !string.IsNullOrEmpty(strResourceValue) ? strResourceValue : "Daily Schedule";

                    chkDaily_schctrl.Text = strResourceValue;
                    pictSelDayHelp.Show();

                    // Any value other than "1234567", "Immediate", "monthly" or "hourly" (the last
                    // two in any case) is treated as a string of day digits.
                    if (str.CompareTo("1234567") != 0 && str.CompareTo("Immediate") != 0 && str.ToLowerInvariant().CompareTo("monthly") != 0 && str.ToLowerInvariant().CompareTo("hourly") != 0)
                    {
                        for (int j = 0; j < str.Length; j++)
                        {
                            strResourceValue = LocalizationUtility.GetLocalizationString("MSG_WEEKDAYS");
                            strResourceValue = !string.IsNullOrEmpty(strResourceValue) ? strResourceValue : " Week-Day(s)";

                            // Each digit checks its day box, and characters outside 1 to 7 are
                            // ignored. For a non-empty string, the caption switches to the
                            // week-days text and the help icon is hidden.
                            switch (str.Substring(j, 1))
                            {
                                case "1":
                                    ChkBox_Sunday_schctrl.CheckState = CheckState.Checked;
                                    break;

                                case "2":
                                    ChkBox_Monday_schctrl.CheckState = CheckState.Checked;
                                    break;

                                case "3":
                                    ChkBox_Tuesday_schctrl.CheckState = CheckState.Checked;
                                    break;

                                case "4":
                                    ChkBox_Wednesday_schctrl.CheckState = CheckState.Checked;
                                    break;

                                case "5":
                                    ChkBox_Thursday_schctrl.CheckState = CheckState.Checked;
                                    break;

                                case "6":
                                    ChkBox_Friday_schctrl.CheckState = CheckState.Checked;
                                    break;

                                case "7":
                                    ChkBox_Saturday_schctrl.CheckState = CheckState.Checked;
                                    break;
                            }
                            chkDaily_schctrl.Text = strResourceValue;
                            pictSelDayHelp.Hide();
                        }
                        // If any day checkbox is checked then daily schedule chkbox is checked.
                        iMax = 0;
                        // The daily box is checked when at least one day box is checked.
                        while ((iMax < Panel_DaysCheckBox.Controls.Count))
                        {
                            if (Panel_DaysCheckBox.Controls[iMax] is CheckBox && ((CheckBox)Panel_DaysCheckBox.Controls[iMax]).Checked)
                            {
                                chkDaily_schctrl.CheckState = CheckState.Checked;
                            }
                            iMax++;
                        }

                        chkImmediate_schctrl.CheckState = CheckState.Unchecked;
                        optMonthly.CheckState = CheckState.Unchecked;
                        optHourly_schctrl.CheckState = CheckState.Unchecked;
                        DTPicker.Enabled = true;

                        // The digits are sorted numerically before they are recorded, so "427" is
                        // stored as "247". A non-digit character makes short.Parse throw, which
                        // the outer catch handles.
                        var sortedDays = Enumerable.Cast<char>(str.ToArray()).OrderBy(day => short.Parse(day + "")).Select(day => day + "").ToArray();
                        AddToBriveDorSchInitSettings("SCHEDULEDFORDAY", string.Join("", sortedDays));
                    }
                    else if (str.CompareTo("Immediate") == 0)
                    {
                        // m_NxtSchTime marks the schedule as immediate. The time picker is not
                        // re-enabled in this branch.
                        chkImmediate_schctrl.CheckState = CheckState.Checked;
                        m_NxtSchTime = "Immediate";

                        strResourceValue = LocalizationUtility.GetLocalizationString("MSG_DLYSCH");
                        strResourceValue = !string.IsNullOrEmpty(strResourceValue) ? strResourceValue : "Daily Schedule";

                        chkDaily_schctrl.Text = strResourceValue;
                        pictSelDayHelp.Show();
                        AddToBriveDorSchInitSettings("SCHEDULEDFORDAY", "Immediate");
                    }
                    else if (str.CompareTo("Monthly") == 0)
                    {
                        optMonthly.CheckState = System.Windows.Forms.CheckState.Checked;
                        DTPMonthly.Enabled = true;
                        // The monthly picker takes its date from the same Nexttransfer string as
                        // DTPicker.
                        DTPMonthly.Value = DateTime.ParseExact(schdata.Nexttransfer, "MM-dd-yyyy H:mm:ss", CultureInfo.InvariantCulture);
                        AddToBriveDorSchInitSettings("SCHEDULEDFORDAY", "Monthly");
                    }
                    else if (str.ToLowerInvariant().CompareTo("Hourly".ToLowerInvariant()) == 0)
                    {
                        optHourly_schctrl.CheckState = CheckState.Checked;

                        strResourceValue = LocalizationUtility.GetLocalizationString("MSG_DLYSCH");
                        strResourceValue = !string.IsNullOrEmpty(strResourceValue) ? strResourceValue : "Daily Schedule";

                        chkDaily_schctrl.Text = strResourceValue;
                        pictSelDayHelp.Show();
                        AddToBriveDorSchInitSettings("SCHEDULEDFORDAY", "Hourly");
                    }
                    else if (str.CompareTo("1234567") == 0)
                    {
                        // Daily checks the daily box and every day box.
                        chkDaily_schctrl.CheckState = CheckState.Checked;
                        foreach (Control p in Panel_DaysCheckBox.Controls)
                        {
                            if (p is CheckBox)
                            {
                                ((CheckBox)p).CheckState = CheckState.Checked;
                            }
                        }

                        strResourceValue = LocalizationUtility.GetLocalizationString("MSG_DLYSCH");
                        strResourceValue = !string.IsNullOrEmpty(strResourceValue) ? strResourceValue : "Daily Schedule";
                        
                        chkDaily_schctrl.Text = strResourceValue;
                        pictSelDayHelp.Show();
                        DTPicker.Enabled = true;
                        AddToBriveDorSchInitSettings("SCHEDULEDFORDAY", "1234567");
                    }

                    // The mailnoti codes from Sch_Filldata are mapped back: "3" is Notify Always,
                    // "2" is Notify on Failure, and anything else turns email off. Mailto is
                    // copied only when non-empty, so otherwise the text box keeps its current
                    // text.
                    if (schdata.mailnoti.CompareTo("3") == 0)
                    {
                        ChkEmailNotification_schctrl.CheckState = CheckState.Checked;
                        rbnNotifyFailure_schctrl.Enabled = true;
                        rbnNotifyAlways_schctrl.Enabled = true;
                        rbnNotifyAlways_schctrl.Checked = true;
                        //Added for Non-USS - starts
                        if (schdata.Mailto != "")
                        {
                            txtEmailNotification.Text = schdata.Mailto;
                        }
                        //Added for Non-USS - ends
                        txtEmailNotification.Enabled = true;
                        txtEmailNotification.ForeColor = Color.Black;
                        AddToBriveDorSchInitSettings("EMAIL", "1");
                        AddToBriveDorSchInitSettings("NOTIFYALWAYS", "1");
                        AddToBriveDorSchInitSettings("NOTIFYFAILURE", "0");
                    }
                    else if (schdata.mailnoti.CompareTo("2") == 0)
                    {
                        //Added for Non-USS - starts
                        ChkEmailNotification_schctrl.CheckState = CheckState.Checked;
                        rbnNotifyFailure_schctrl.Enabled = true;
                        rbnNotifyAlways_schctrl.Enabled = true;
                        //Added for Non-USS - ends
                        rbnNotifyFailure_schctrl.Checked = true;
                        if (schdata.Mailto != "")
                        {
                            txtEmailNotification.Text = schdata.Mailto;
                        }

                        txtEmailNotification.Enabled = true;
                        AddToBriveDorSchInitSettings("EMAIL", "1");
                        AddToBriveDorSchInitSettings("NOTIFYFAILURE", "1");
                        AddToBriveDorSchInitSettings("NOTIFYALWAYS", "0");
                    }
                    else
                    {
                        rbnNotifyFailure_schctrl.Checked = false;
                        rbnNotifyAlways_schctrl.Checked = false;
                        rbnNotifyFailure_schctrl.Enabled = false;
                        rbnNotifyAlways_schctrl.Enabled = false;
                        ChkEmailNotification_schctrl.CheckState = CheckState.Unchecked;
                        txtEmailNotification.Enabled = false;
                        // The address text is cleared only in list-view mode; otherwise it is left
                        // as it is.
                        if (_showlistview == true)
                        {
                            //Added for Non-USS - starts
                            txtEmailNotification.Text = "";
                            txtEmailNotification.Enabled = false;
                        }
                        AddToBriveDorSchInitSettings("EMAIL", "0");
                        AddToBriveDorSchInitSettings("NOTIFYFAILURE", "0");
                        AddToBriveDorSchInitSettings("NOTIFYALWAYS", "0");
                    }

                    // EMAILADDRESS records the text box content, including the grey placeholder
                    // text when that is showing.
                    if (!string.IsNullOrEmpty(txtEmailNotification.Text) && txtEmailNotification.Text == LocalizationUtility.GetLocalizedMessage("MSG_EXAMPLE_EMAIL"))
                    {
                        AddToBriveDorSchInitSettings("EMAILADDRESS", LocalizationUtility.GetLocalizedMessage("MSG_EXAMPLE_EMAIL"));
                    }
                    else
                    {
                        AddToBriveDorSchInitSettings("EMAILADDRESS", txtEmailNotification.Text);
                    }



                    // A null or empty cutoff unchecks the box. If Convert.ToDateTime fails, the
                    // box stays checked but neither CUTOFFTIMEVAL nor CUTOFFTIME is updated.
                    if ((schdata.CuttOffTime != null) && (schdata.CuttOffTime != ""))
                    {
                        chkCutoffTime_schctrl.CheckState = CheckState.Checked;
                        DTPCutoffTime.Enabled = true;

                        pictCutOffDis.Visible = false;

                        chkCutoffTime_schctrl.Enabled = true;
                        try
                        {
                            CutoffTime = Convert.ToDateTime(schdata.CuttOffTime);  // for reading saving cutoff time for Non-USS
                            // update settings
                            AddToBriveDorSchInitSettings("CUTOFFTIMEVAL", CutoffTime.ToString());
                            AddToBriveDorSchInitSettings("CUTOFFTIME", "1");
                        }
                        catch { }
                    }
                    else
                    {
                        chkCutoffTime_schctrl.CheckState = CheckState.Unchecked;
                        // The cutoff picker stays enabled even when no cutoff is set.
                        DTPCutoffTime.Enabled = true;
                        pictCutOffDis.Visible = false;
                        AddToBriveDorSchInitSettings("CUTOFFTIME", "0");
                    }
                }

                // Preferences load only after all schedule values are applied, and only if no
                // exception occurred.
                LoadPreference();
            }
            catch (Exception ex)
            {
                String ErrMessage = ex.Message;
                Write_Trace("Sch_ShowSelectedRecord(Scheduledval)  " + ErrMessage);
            }
            finally
            {
                // Show mode is cleared on every exit path, including the early return and
                // exceptions.
                m_bIsShowMode = false;
            }

        }

        private void AddToBriveDorSchInitSettings(string key, string value)
        {
            // Adds the key or overwrites it, so the last call wins: "EMAIL" set to "1" and then
            // "0" ends as "0".
            if (!BriveDorInitSchData.ContainsKey(key))
            {
                BriveDorInitSchData.Add(key, value);
            }
            else
            {
                BriveDorInitSchData[key] = value;
            }
        }

        /// <summary>
        /// Enables or disables the schedule controls depending on whether a schedule exists.
        /// </summary>
        /// <param name="NoSch">bool type</param>       
        public void DisplayNoSchData(bool NoSch)
        {
            try
            {
                if (NoSch)
                {

                    // The no-schedule state unchecks every day and mode option, disables email,
                    // desktop, missed-backup and the time picker, and sets m_NxtSchTime to "No
                    // Event".
                    chkDaily_schctrl.CheckState = CheckState.Unchecked;

                    foreach (Control p in Panel_DaysCheckBox.Controls)
                    {
                        if (p is CheckBox)
                        {
                            ((CheckBox)p).CheckState = CheckState.Unchecked;
                        }
                    }

                    ChkEmailNotification_schctrl.CheckState = CheckState.Unchecked;

                    txtEmailNotification.Enabled = false;
                    ChkEmailNotification_schctrl.Enabled = false;
                    chkdesktop_schctrl.Enabled = false;
                    chkMissedBackup_schctrl.Enabled = false;

                    DTPicker.Enabled = false;

                    chkImmediate_schctrl.CheckState = CheckState.Unchecked;

                    optHourly_schctrl.CheckState = CheckState.Unchecked;
                    m_NxtSchTime = "No Event";
                    // The cutoff picker stays enabled here while its checkbox is disabled and
                    // unchecked.
                    DTPCutoffTime.Enabled = true;
                    pictCutOffDis.Visible = false;

                    chkCutoffTime_schctrl.Enabled = false;
                    chkCutoffTime_schctrl.CheckState = CheckState.Unchecked;
                }
                else
                {
                    // Leaving the no-schedule state re-enables the option boxes without changing
                    // their check states.
                    ChkEmailNotification_schctrl.Enabled = true;
                    chkCutoffTime_schctrl.Enabled = true;

                    if (chkCutoffTime_schctrl.Checked)
                    {
                        DTPCutoffTime.Enabled = true;
                        pictCutOffDis.Visible = false;
                    }

                    chkdesktop_schctrl.Enabled = true;
                    chkMissedBackup_schctrl.Enabled = true;

                    // The time picker is enabled only when neither Immediate nor Hourly is
                    // checked.
                    if (!chkImmediate_schctrl.Checked && !optHourly_schctrl.Checked)
                    {
                        DTPicker.Enabled = true;
                    }
                    
                    chkCutoffTime_schctrl.Enabled = true;
                }

            }
            catch (Exception e)
            {
                Write_Trace("DisplayNoSchData  " + e.ToString());
            }
           

        }

        private string ReadFirstbit(string path)
        {
            string temp = "";
            IDComponent.Utility.Util util = new IDComponent.Utility.Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            try
            {
                // Only the first line of SCHDATAFILE in the common folder is read; the path
                // argument does not affect which file is read.
                util.Read_File_Line(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\", SCHDATAFILE, ref temp);
                if (temp != "")
                {
                    // A one-character line is returned as is, unless it is a lone '\r' or '\n',
                    // which is trimmed to "". A longer line returns "0", so "1" gives "1" and "10"
                    // gives "0". An empty line or a read failure returns "".
                    if (temp.Length == 1)
                    {
                        temp = temp.TrimEnd("\r\n".ToCharArray());
                    }
                    else
                    {
                        return "0";
                    }
                }
            }
            catch (Exception ex)
            {
                String ErrMessage = ex.Message;
                Write_Trace("ReadFirstbit(string)  " + ErrMessage);
            }
            return temp;
        }

       
        #endregion

        private void SetDefaults()
        {
            
            // Only the monthly picker is reset, to the current time.
            DTPMonthly.Value = DateTime.Now;

        }

        private void Exit_Click(object sender, EventArgs e)
        {
            // Preferences are saved and the schedule is refilled into m_schlist before the
            // application exits.
            SavePreference();
            Sch_Filldata(ref m_schstruct);

            Application.Exit();
        }

        private void chkdesktop_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void chkMissedBackup_Click(object sender, EventArgs e)
        {
            // Each click on the missed-backup option saves preferences straight away.
            SavePreference();
        }

        private void chkdesktop_Click(object sender, EventArgs e)
        {
            SavePreference();
        }

        private void DTPCutoffTime_ValueChanged(object sender, EventArgs e)
        {
            // The fill is skipped while Sch_ShowSelectedRecord is loading values into the
            // controls.
            if (!m_bIsShowMode)
            {
                Sch_Filldata(ref m_schstruct);
            }
        }

        private void tabControlEx1_Selected(object sender, TabControlEventArgs e)
        {
            // Switching tabs saves preferences and refreshes the schedule structure from the UI.
            SavePreference();
            Sch_Filldata(ref m_schstruct);
        }

        private void txtEmailNotification_KeyDown(object sender, KeyEventArgs e)
        {
            // Typing turns the text black again after the grey placeholder.
            txtEmailNotification.ForeColor = Color.Black;
        }

        private void txtEmailNotification_Leave(object sender, EventArgs e)
        {
            // Leaving the box blank puts back the grey placeholder and unchecks email. If email
            // was checked, this raises ChkEmailNotification_CheckedChanged.
            if (txtEmailNotification.Text.Trim() == "")
            {
                txtEmailNotification.Text = LocalizationUtility.GetLocalizedMessage("MSG_EXAMPLE_EMAIL");
                txtEmailNotification.ForeColor = Color.Gray;
                ChkEmailNotification_schctrl.Checked = false;
            }
        }

        private void txtEmailNotification_Click(object sender, EventArgs e)
        {
            // Clicking on the placeholder only moves the caret to the start; the text is cleared
            // when email is checked.
            if (txtEmailNotification.Text == LocalizationUtility.GetLocalizedMessage("MSG_EXAMPLE_EMAIL"))
            {
                txtEmailNotification.SelectionStart = 0;
            }
        }
        private void ChkEmailNotification_CheckedChanged(object sender, EventArgs e)
        {
            IDComponent.Utility.Util util = new IDComponent.Utility.Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            if (ChkEmailNotification_schctrl.Checked == true)
            {
                // Checking email removes the placeholder so an address can be typed.
                if (txtEmailNotification.Text == LocalizationUtility.GetLocalizedMessage("MSG_EXAMPLE_EMAIL"))
                {
                    txtEmailNotification.Text = "";
                }
            }
            else
            {
                // Unchecking email clears and disables both radios and writes MAILNOTI "0" to the
                // user's server INI. It then runs the Leave handler, which sets Checked false
                // again without raising another change, since the box is already unchecked.
                rbnNotifyAlways_schctrl.Checked = rbnNotifyFailure_schctrl.Checked = false;
                rbnNotifyAlways_schctrl.Enabled = rbnNotifyFailure_schctrl.Enabled = false;
                util.WriteUserProfile(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\",
                                                                    IBWINSERVERINI,
                                                                    ELMERAIDRIVE,
                                                                    "MAILNOTI",
                                                                    "0");
                txtEmailNotification_Leave(sender, e);
            }
        }
    }

}
