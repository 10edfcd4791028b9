/*
 * Lets the user pick a backup set in a combo box, loads that set's schedule record for the current
 * user, and saves edits to it. Opening or closing the combo's list refills it from the stored
 * backup-set list. A selection change updates the set-type label, calls WriteMultipleBkpSet(true)
 * and then updates the lock settings. WriteMultipleBkpSet finds the record in m_schlist and fills
 * m_schstruct and m_NextSch, or resets the form to defaults when no record matches. Saving
 * validates the e-mail field, writes the schedule records, raises ScheduleDataChanged, and copies
 * the form into BriveDorInitSchData and the user profile ini. Several methods share
 * _currentBkpSet, m_schlist and m_schstruct, so the order in which they run decides which set is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IDComponent.Utility;
using IDComponent.AppResource;
using IDComponent.TCP;
using IDComponent.Scheduler;
using IDComponent.Log;
using UserControls.Utility;
using System.Diagnostics;
using System.Linq;
using System.Globalization;


namespace UserControls
{
    public partial class SchControl : UserControl
    {
        #region "Class Constructors"

        #endregion "Class Constructors"

        #region "Scheduler User Control Variable Declarations"

        #endregion "Scheduler User Control Variable Declarations"

        #region "Public Functions"

        #region "WriteMultipleBkpSet()"

        /// <summary>
        /// Loads the schedule of the set named in the combo into m_schstruct and the form. It
        /// returns true when a record is found and also when none is; it returns false only when
        /// some other step throws. When no record matches and create is false, m_schstruct keeps
        /// whatever record it held before, and only the form is reset.
        /// </summary>
        public bool WriteMultipleBkpSet(bool create)
        {
            try
            {
                // Runs before the lookup below, which searches m_schlist.
                ReadSchData(false, false);
                IDComponent.Utility.GlobalType.Scheduledval _struct = new IDComponent.Utility.GlobalType.Scheduledval();
                this.m_NoSchFlag = false;

                try
                {
                    // Matching ignores case on both user and set name. Single throws when zero or
                    // several records match, and it also throws when a record's name is null.
                    // Every one of these cases ends in the catch below and is handled as "no
                    // schedule".
                    this.m_schstruct = this.m_schlist.Single(sch => (sch.username.ToLowerInvariant() == m_GlobalOp.sUsername.ToLowerInvariant() && sch.BackupsetName.ToLowerInvariant() == this.cmbbox_Backupsetname.Text.ToLowerInvariant()));

                }
                catch
                {
                    // With create set, the unmatched set gets a fresh record holding only its name
                    // and user, so a later save writes a new entry for it.
                    if (create)
                    {
                        _struct.BackupsetName = this.cmbbox_Backupsetname.Text;
                        _struct.username = m_GlobalOp.sUsername;
                        m_schstruct = _struct;
                    }
                    m_NextSch = string.Empty;
                    // Resets the form to the no-schedule state and the default init data, then
                    // proposes the presenter's recommended time. SCHDATE stores the picker value
                    // in the current culture's DateTime.ToString form.
                    DisplayNoSchData(true);
                    InitializaBriveDorInitSchData();
                    DTPicker.Value = m_SchPresenter.RecommendedTimeDefault();
                    AddToBriveDorSchInitSettings("SCHDATE", DTPicker.Value.ToString());
                    return true;
                }
                
                // Nexttransfer is stored as "MM-dd-yyyy H:mm:ss", and m_NextSch is saved back as
                // Nexttransfer, so a parsed value is rendered in that same form.
                try
                {
                    // Parse the date in the invariant culture. InvariantCulture specifies that we want to parse 
                    // the date in "Gregorian Calendar", where otherwise culture specific calendar will be used.
                    // We also use ParseExact method to specify the format of the date
                    m_NextSch = DateTime.ParseExact(m_schstruct.Nexttransfer, "MM-dd-yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture).ToString("MM-dd-yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    // A value that is null or not in that exact format is kept unchanged rather
                    // than rejected. A value that does parse is normalised: "H" accepts one or two
                    // hour digits, so a stored "09:05:00" comes back as "9:05:00".
                    m_NextSch = m_schstruct.Nexttransfer;
                }

                // The record exists, so the detail view is filled for the current user and the
                // combo's set name.
                DisplaySelectedItem(m_GlobalOp.sUsername, this.cmbbox_Backupsetname.Text);
                return true;
            }
            catch (Exception ex)
            {
                Write_Trace("WriteMultipleBkpSet: " + ex.Message);
                return false;
            }
        }

        #endregion "WriteMultipleBkpSet()"

        #region "DisplayRestoreSchData()"

        /// <summary>
        /// Works like WriteMultipleBkpSet, but for the fixed restore set RESTORE_SET. The lookup
        /// keys on m_GlobalOp.sUsername. A missing restore record is always replaced by a fresh
        /// one, and unlike the backup path the default init data is not reinitialised. A found
        /// record is shown through Sch_ShowSelectedRecord.
        /// </summary>
        public bool DisplayRestoreSchData(string sUsername,string RetoreLocation)
        {
            try
            {
                // The restore location is stored before anything else, so it is set even when a
                // later step throws.
                CurRestoreLocation = RetoreLocation;
                ReadSchData(false, false);
                IDComponent.Utility.GlobalType.Scheduledval _struct = new IDComponent.Utility.GlobalType.Scheduledval();
                this.m_NoSchFlag = false;
                try
                {
                    this.m_schstruct = this.m_schlist.Single(sch => (sch.username.ToLowerInvariant() == m_GlobalOp.sUsername.ToLowerInvariant() && sch.BackupsetName.ToLowerInvariant() == RESTORE_SET.ToLowerInvariant()));

                }
                catch
                {
                    _struct.BackupsetName = RESTORE_SET;
                    _struct.username = m_GlobalOp.sUsername;
                    m_schstruct = _struct;
                    m_NextSch = string.Empty;
                    DisplayNoSchData(true);                    
                    DTPicker.Value = m_SchPresenter.RecommendedTimeDefault();
                    AddToBriveDorSchInitSettings("SCHDATE", DTPicker.Value.ToString());
                    return true;
                }

                try
                {
                    // Parse the date in the invariant culture. InvariantCulture specifies that we want to parse 
                    // the date in "Gregorian Calendar", where otherwise culture specific calendar will be used.
                    // We also use ParseExact method to specify the format of the date
                    m_NextSch = DateTime.ParseExact(m_schstruct.Nexttransfer, "MM-dd-yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture).ToString("MM-dd-yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    m_NextSch = m_schstruct.Nexttransfer;
                }

                Sch_ShowSelectedRecord(m_schstruct);
                return true;
            }
            catch (Exception ex)
            {
                Write_Trace("WriteMultipleBkpSet: " + ex.Message);
                return false;
            }
        }

        #endregion "DisplayRestoreSchData()"

        #endregion "Public Functions"

        #region "Common Event Handlers"

        #region "DeviceBackupsetChange()"

        /// <summary>
        /// Rebuilds the combo list each time it runs, from the backup sets stored for the user.
        /// When AppID is "4", the read is limited to the current profile, whose name is passed
        /// through StripSpecialChars.
        /// </summary>
        private void cmbbox_Backupsetname_DropDown(object sender, EventArgs e)
        {
            IDComponent.Utility.Util nUtil = new IDComponent.Utility.Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            List<String> list = new List<String>();
            String sbackupsetname = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("DEFAULT_BKPSET");
            String slocalbackupsetname = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("LOCAL_BKPSET");
            String smappedbackupsetname = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("MAPPED_BKPSET");
            try
            {
                if (AppID != "4")
                    nUtil.ReadXMLBackupset(m_GlobalOp.sUsername, ref  list, -1);
                else
                    nUtil.ReadXMLBackupsetWithProfile(m_GlobalOp.sUsername, ref  list, -1, Util.StripSpecialChars(Util.GetCurrentProfilename()));

                // Items are cleared before the loop, so an exception partway through leaves a
                // partial list.
                cmbbox_Backupsetname.Items.Clear();

                //Remove existing user prefix from default and local backup set
                sbackupsetname = sbackupsetname.Replace("_" + Util.CurrentUser(m_GlobalOp.sAppPath), "");
                slocalbackupsetname = slocalbackupsetname.Replace("_" + Util.CurrentUser(m_GlobalOp.sAppPath), "");

                // The Contains tests ignore case, but the EndsWith suffix test below is
                // case-sensitive. A default, local or mapped set owned by another user is
                // therefore dropped unless the ELMERAIDRIVE test passes.
                foreach (string s in list)
                {
                    //Check username is default bkpset or local bkpset - for online only backup select default or local bkpset as per username suffix
                    if (s.ToLowerInvariant().Contains(sbackupsetname.ToLowerInvariant()) || s.ToLowerInvariant().Contains(slocalbackupsetname.ToLowerInvariant()) || s.ToLowerInvariant().Contains(smappedbackupsetname.ToLowerInvariant()))
                    {
                        // Of the default, local and mapped sets, only those carrying the current
                        // user's suffix are listed. When ELMERAIDRIVE contains "ElmeRa", all of
                        // them are listed.
                        if (s.EndsWith("_" + Util.CurrentUser(m_GlobalOp.sAppPath)))
                        {
                            cmbbox_Backupsetname.Items.Add(s);
                        }
                        else if (ELMERAIDRIVE.Contains("ElmeRa"))
                        {
                            cmbbox_Backupsetname.Items.Add(s);
                        }
                    }
                    else if (!(s.ToLowerInvariant().Contains(sBackupnowsetName.ToLowerInvariant())))
                        cmbbox_Backupsetname.Items.Add(s);

                }
            }
            catch (Exception ex)
            {
                Write_Trace("cmbbox_Backupsetname_DropDown: " + ex.Message);
            }
        }

        /// <summary>
        /// Refills the combo and selects _currentBkpSet, comparing trimmed text without regard to
        /// case, or selects the first item when that set is not listed. Setting SelectedIndex to a
        /// new value raises SelectedIndexChanged. It does nothing when m_GlobalOp is null, because
        /// the fill reads paths and the user name from it.
        /// </summary>
        private void SetCurrentBkpsetinCmbBox()
        {
            try
            {
                //When no backupset has been created from client and no input file created
                if (this.m_GlobalOp == null)
                    return;

                // The handler ignores sender and args, so it can be called directly to refill the
                // list.
                cmbbox_Backupsetname_DropDown(null, null);
                if (cmbbox_Backupsetname.Items.Count > 0)
                {
                    //If no backupsetname is set, default the cmb box to default backupset. Else set the backupset name.
                    if (this.cmbbox_Backupsetname.Items.Cast<string>().ToList<string>().Any(s => s.ToLowerInvariant() == _currentBkpSet.Trim().ToLowerInvariant()))
                        this.cmbbox_Backupsetname.SelectedIndex = this.cmbbox_Backupsetname.Items.Cast<string>().ToList<string>().FindIndex(s => s.ToLowerInvariant() == _currentBkpSet.Trim().ToLowerInvariant());
                    else
                        this.cmbbox_Backupsetname.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                Write_Trace("SetCurrentBkpsetinCmbBox: " + ex.Message);
            }
        }

        /// <summary>
        /// Classifies the chosen set and loads its schedule. The "[local]" suffix counts as local
        /// only when the looked-up type differs from the enum's default value, and a null type
        /// passes that test. LocalBkpSet and MappedBkpSet are always shown as local.
        /// </summary>
        private void cmbbox_Backupsetname_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                BackupSetType? backupSetType = objUtil.GetBackupsetType(cmbbox_Backupsetname.Text, m_GlobalOp.sUsername);
                if (((backupSetType != default(BackupSetType)) && (cmbbox_Backupsetname.Text.ToLowerInvariant().EndsWith("[local]"))) || (backupSetType == BackupSetType.LocalBkpSet) || (backupSetType == BackupSetType.MappedBkpSet))
                {
                    strResourceValue = "[" + UserControls.Utility.LocalizationUtility.GetLocalizationString("BACKUPTYPE_LOCAL") + "]";
                    lbl_BkpsetType_schctrl.Text = strResourceValue;
                }
                else if (objUtil.CheckforMobileOnlyAcc(m_GlobalOp.sUsername) && IsDropDown)
                {
                    // The flag is cleared before Text is reset, because changing Text can raise
                    // this handler again. The nested call then does not prompt a second time.
                    IsDropDown = false;
                    cmbbox_Backupsetname.Text = _currentBkpSet;
                    // A Yes answer raises SchUpgradeClick if anyone has subscribed.
                    if (MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_ACCT_MOBILE_ONLY")
                           , string.Empty, MessageBoxFormButtons.UpgradeClose) == DialogResult.Yes)
                        if (SchUpgradeClick != null)
                            SchUpgradeClick();
                    return;
                }
                else
                    lbl_BkpsetType_schctrl.Text = "[" + UserControls.Utility.LocalizationUtility.GetLocalizationString("BACKUPTYPE_ONLINE") + "]";

                // _currentBkpSet must be updated before WriteMultipleBkpSet and the lock name are
                // set, because other methods select by it. Passing create=true makes an
                // unscheduled set start with a fresh record.
                _currentBkpSet = cmbbox_Backupsetname.Text;
                WriteMultipleBkpSet(true);
                CurrentBackupSetName_Lock = _currentBkpSet;
                UpdateSchedulerLockSettings();
            }
            catch (Exception ex)
            {
                Write_Trace("SetCurrentBkpsetinCmbBox: " + ex.Message);
            }
        }

        /// <summary>
        /// Marks that the user has just closed the list, which arms the mobile-only check above. If
        /// nothing is selected, the first item is picked, and that can raise SelectedIndexChanged
        /// while the flag is set.
        /// </summary>
        private void cmbbox_Backupsetname_DropDownClosed(object sender, EventArgs e)
        {
            try
            {
                IsDropDown = true;
                if ((cmbbox_Backupsetname.SelectedIndex == -1) && (cmbbox_Backupsetname.Items.Count > 0))
                    cmbbox_Backupsetname.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Write_Trace("SetCurrentBkpsetinCmbBox: " + ex.Message);
            }
        }
        #endregion "DeviceBackupsetChange()"

        #region "Label Click"

        /// <summary>
        /// Brings the schedule manager forward. A failed launch returns early. Otherwise the window
        /// titled "Schedule Manager" is raised when FindWindow finds it (non-zero handle). Errors
        /// log the stack trace, not the message.
        /// </summary>
        private void lbl_ManageAllSch_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                (sender as Label).ForeColor = Color.FromArgb(0, 113, 188);
                Util objUtil = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                if (!CheckAndLaunchMXData(objUtil))
                    return;
                else
                {
                    int hwnd = UtilDeclare.FindWindow(null, "Schedule Manager");
                    if (hwnd != 0)
                        UtilDeclare.SetForegroundWindow(hwnd);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("pic_ManageAllSch_MouseUp: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Starts the schedule manager program named in the resource data (MXDATAEXE, in the exe
        /// folder) unless it already runs. False when no such program is installed or it fails to
        /// start.
        /// </summary>
        private bool CheckAndLaunchMXData(Util objUtil)
        {
            string exeName = ResourceDictionary.Resources.GetResource("MXDATAEXE");
            if (string.IsNullOrEmpty(exeName))
            {
                return false;
            }
            // A copy that is already running counts as success, so no second copy is started.
            if (Util.IsExeRunning(exeName))
            {
                return true;
            }
            string exePath = System.IO.Path.Combine(m_GlobalOp.sEXEPath, exeName);
            if (!System.IO.File.Exists(exePath))
            {
                // The missing program is traced through the Util instance passed in, not through
                // this control's Write_Trace.
                objUtil.Write_Trace("CheckAndLaunchMXData: " + exePath + " not found.");
                return false;
            }
            Util.StartProcess(exePath, string.Empty);
            return true;
        }

        /// <summary>
        /// The label colour handlers give hover a lighter blue, press a darker one, and leave or
        /// release the base blue. A sender that is not a Label throws and only gets traced.
        /// </summary>
        private void lbl_ManageAllSch_MouseHover(object sender, EventArgs e)
        {
            try
            {
                (sender as Label).ForeColor = Color.FromArgb(106, 159, 197);
            }
            catch (Exception ex)
            {
                Write_Trace("lbl_ManageAllSch_MouseHover: " + ex.Message);
            }

        }

        private void lbl_ManageAllSch_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                (sender as Label).ForeColor = Color.FromArgb(0, 113, 188);
            }
            catch (Exception ex)
            {
                Write_Trace("Error in Login.Labels_MouseLeave: " + ex.Message);
            }
        }

        private void lbl_ManageAllSch_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                (sender as Label).ForeColor = Color.FromArgb(0, 66, 109);
            }
            catch (Exception ex)
            {
                Write_Trace("Error in Login.Labels_MouseDown: " + ex.Message);
            }
        }

        #endregion "Label Click"

        #endregion "Common Event Handlers"

        #region "Private Functions"

        #region "Grid Data Retrieving Functions"

        /// <summary>
        /// Reloads the list view and tries to keep the selected row by its position, not by its
        /// content. For example, if row 3 was selected and the reload yields two rows, row 0 is
        /// selected instead. Only in that fallback is the detail view refreshed here.
        /// </summary>
        private void mnu_Refresh_Click(object sender, EventArgs e)
        {
            try
            {
                int selectedindex = -1;
                if (Sch_list_lv.Items.Count > 0)
                {
                    if (Sch_list_lv.SelectedIndices.Count > 0)
                    {
                        selectedindex = Sch_list_lv.SelectedIndices[0];
                    }
                }

                Sch_list_lv.Items.Clear();

                // The list view was just cleared, so this reload (second argument true) is
                // expected to fill it again; the checks below handle an empty result.
                ReadSchData(false, true);

                if (Sch_list_lv.Items.Count > 0)
                {
                    // Select gives the list view focus, so the restored selection shows as active.
                    Sch_list_lv.Select();
                    if (selectedindex != -1 && selectedindex < Sch_list_lv.Items.Count && Sch_list_lv.Items[selectedindex] != null)
                    {
                        Sch_list_lv.Items[selectedindex].Selected = true;
                    }
                    else
                    {
                        Sch_list_lv.Items[0].Selected = true;
                        // SubItems 2 and 3 are passed as user and set name, the same order
                        // WriteMultipleBkpSet uses for DisplaySelectedItem.
                        DisplaySelectedItem(Sch_list_lv.SelectedItems[0].SubItems[2].Text, Sch_list_lv.SelectedItems[0].SubItems[3].Text);
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("Error in mnu_Refresh_Click: " + ex.Message);
            }

        }

        #endregion "Grid Data Retrieving Functions"

        /// <summary>
        /// The Stop, Delete and Refresh labels restore the base colour and run the matching menu
        /// handler with null arguments.
        /// </summary>
        private void lbl_SchStop_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                (sender as Label).ForeColor = Color.FromArgb(0, 113, 188);
                mnu_Stop_Click(null, null);
            }
            catch (Exception ex)
            {
                Write_Trace("Error in pic_SchStop_MouseUp: " + ex.Message);
            }
        }

        private void lbl_SchDelete_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                (sender as Label).ForeColor = Color.FromArgb(0, 113, 188);
                mnu_Delete_Click(null, null);
            }
            catch (Exception ex)
            {
                Write_Trace("Error in lbl_SchDelete_MouseUp: " + ex.Message);
            }
        }

        private void lbl_SchRefresh_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                (sender as Label).ForeColor = Color.FromArgb(0, 113, 188);
                mnu_Refresh_Click(null, null);
            }
            catch (Exception ex)
            {
                Write_Trace("Error in pic_SchRefresh_MouseUp: " + ex.Message);
            }
        }

        /// <summary>
        /// Resets the 'Delete' and 'Stop' operation labels.
        /// </summary>
        public void ResetOperationLabels()
        {
            try
            {
                lbl_SchStop_schctrl.Visible = false;
                lbl_SchDelete_schctrl.Visible = false;
            }
            catch (Exception ex)
            {
                Write_Trace("Error in ResetOperationLabels: " + ex.Message);
            }
        }


        /// <summary>
        /// Reads the schedule file directly instead of using m_schlist, parses it, and deletes each
        /// record of the current user whose set name matches, ignoring case. The user name is
        /// compared case-sensitively here, unlike in the lookups above. Each deletion resets
        /// _currentBkpSet to the user's default set name.
        /// </summary>
        public void RemoveSchRecord(string sBkpsetName)
        {

            string s = "";
            Util util = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            try
            {
                util.Read_File(m_GlobalOp.sAppPath + @"\" + IBCOMMON + @"\", SCHDATAFILE, ref s);
                // Clears the held record's next-run time before the file is parsed into the list.
                m_schstruct.Nexttransfer = "";
                FillSchList(s);
                for (int i = 0; i < m_schlist.Count; i++)
                {
                    if (m_schlist[i].username == m_GlobalOp.sUsername && !string.IsNullOrEmpty(m_schlist[i].BackupsetName) && m_schlist[i].BackupsetName.ToLowerInvariant() == sBkpsetName.ToLowerInvariant())
                    {
                        m_schstruct = m_schlist[i];
                        // The deletion is keyed by the record number and works on m_schlist, which
                        // is passed by reference.
                        new SchBackup(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath, ref m_schlist).DeleteRecordbyNo(m_schstruct.recordno.ToString());
                        m_NoUserNameFlag = false;
                        _currentBkpSet = "Default BackupSet_" + Util.CurrentUser(m_GlobalOp.sAppPath);

                    }
                }
            }
            catch (Exception err)
            {
                string _strErrorMsg = err.Message;
                Write_Trace("ReadSchData  " + _strErrorMsg);
            }
        }

        /// <summary>
        /// Uses the same scan as RemoveSchRecord, but writes each matching record back under the
        /// new name through WriteSchData. The user name is compared case-sensitively, the old set
        /// name without regard to case.
        /// </summary>
        public void RenameBckSetName(string sPrevBckSetName, string sNewBcksetName)
        {

            string s = "";
            Util util = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            try
            {
                util.Read_File(m_GlobalOp.sAppPath + @"\" + IBCOMMON + @"\", SCHDATAFILE, ref s);
                m_schstruct.Nexttransfer = "";
                FillSchList(s);
                for (int i = 0; i < m_schlist.Count; i++)
                {
                    if (m_schlist[i].username == m_GlobalOp.sUsername && !string.IsNullOrEmpty(m_schlist[i].BackupsetName) && m_schlist[i].BackupsetName.ToLowerInvariant() == sPrevBckSetName.ToLowerInvariant())
                    {
                        m_schstruct = m_schlist[i];
                        m_schstruct.BackupsetName = string.Copy(sNewBcksetName);
                        WriteSchData(m_schstruct);
                    }
                }
            }
            catch (Exception err)
            {
                string _strErrorMsg = err.Message;
                Write_Trace("ReadSchData  " + _strErrorMsg);
            }
        }

        /// <summary>
        /// Asks the scheduler which set the current user's immediate schedule uses, and selects it
        /// in the combo. Nothing changes when the scheduler returns no set name.
        /// </summary>
        public void SetCurrBckName()
        {
            try
            {
                string nextExpectedTime = string.Empty;
                bool bImmediate = false;
                string sSchDate = string.Empty;
                string sCurrBackupsetName = string.Empty;
                string scheduledBackupType = string.Empty;
                Util objUtil = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                new Scheduler(m_GlobalOp.sAppPath).GetImmediateSchedulerData(m_GlobalOp.sUsername, objUtil, IBCOMMON, ref sSchDate, ref sCurrBackupsetName, ref nextExpectedTime, ref scheduledBackupType, ref bImmediate);
                if (!string.IsNullOrEmpty(sCurrBackupsetName))
                {
                    cmbbox_Backupsetname_DropDown(null, null);
                    if (cmbbox_Backupsetname.Items.Count > 0)
                    {
                        // Items.Contains needs an exact, case-sensitive match. When neither name
                        // is listed, _currentBkpSet keeps its earlier value.
                        if (cmbbox_Backupsetname.Items.Contains(sCurrBackupsetName))
                            _currentBkpSet = sCurrBackupsetName;
                        else if (cmbbox_Backupsetname.Items.Contains("Default BackupSet_" + Util.CurrentUser(m_GlobalOp.sAppPath)))
                            _currentBkpSet = "Default BackupSet_" + Util.CurrentUser(m_GlobalOp.sAppPath);
                    }

                    // FindIndex returns -1 when _currentBkpSet is not in the list, and a
                    // SelectedIndex of -1 clears the selection. The IndexOf branch behaves the
                    // same way when the default set is missing.
                    if (!string.IsNullOrEmpty(_currentBkpSet))
                        this.cmbbox_Backupsetname.SelectedIndex = this.cmbbox_Backupsetname.Items.Cast<string>().ToList<string>().FindIndex(s => s.ToLowerInvariant() == _currentBkpSet.Trim().ToLowerInvariant());
                    else
                        this.cmbbox_Backupsetname.SelectedIndex = this.cmbbox_Backupsetname.Items.IndexOf("Default BackupSet_" + Util.CurrentUser(m_GlobalOp.sAppPath));
                }
            }
            catch (Exception ex)
            {
                Write_Trace("SetCurrBckName: " + ex.Message);
            }
        }

        /// <summary>
        /// Checks only the in-memory m_schlist, so it reflects the last read and not the file. The
        /// user name is trimmed, the set name is not; both ignore case. Any exception, such as a
        /// null name, yields false.
        /// </summary>
        public bool IsSchDataAvailable(string username, string backupsetname)
        {
            try
            {
                return m_schlist.Any(s => s.username.ToLowerInvariant() == username.Trim().ToLowerInvariant() && s.BackupsetName.ToLowerInvariant() == backupsetname.ToLowerInvariant());
            }
            catch (Exception ex)
            {
                Write_Trace("IsSchDataAvailable: " + ex.Message);
                return false;
            }
        }

        #region "Schedule Creator Event handlers"

        /// <summary>
        /// Copies the form into m_schstruct only when e-mail notification is on, and not while
        /// m_bIsShowMode is set.
        /// </summary>
        private void rbnNotifyAlways_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_bIsShowMode)
            {
                if (ChkEmailNotification_schctrl.Checked)
                    Sch_Filldata(ref m_schstruct);
            }
        }

        /// <summary>
        /// Checking hourly unchecks the immediate, daily and monthly options, disables the time
        /// picker and sets it to now. The list view is refreshed whether or not the box ended up
        /// checked. Errors are swallowed.
        /// </summary>
        private void optHourly_Click(object sender, EventArgs e)
        {
            try
            {
                if ((sender as CheckBox).Checked)
                {
                    chkImmediate_schctrl.CheckState = CheckState.Unchecked;
                    chkDaily_schctrl.CheckState = CheckState.Unchecked;
                    optMonthly.CheckState = CheckState.Unchecked;
                    bNeedUpdate = true;
                    DTPicker.Enabled = false;
                    DTPicker.Value = DateTime.Now;
                }
                UpdateSchListView();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only disables the picker; it never enables it again when hourly is unchecked.
        /// </summary>
        private void optHourly_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (optHourly_schctrl.Checked)
                {
                    DTPicker.Enabled = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows a balloon tip for the clicked help icon, chosen by the icon's control name. The
        /// lower-cased operation word goes into the {0} slot of the localized text.
        /// </summary>
        private void SchHelpIcons_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender is PictureBox)
                {
                    PictureBox helpIcons = sender as PictureBox;
                    String helpString = string.Empty;
                    // OperationName is set once, from the selected row's Tag: "restore" for
                    // RESTORE_SET, otherwise "backup". It then stays set for later calls. With no
                    // row selected, this throws and no tip is shown.
                    if (String.IsNullOrEmpty(OperationName))
                    {
                        if (Sch_list_lv.SelectedItems[0].Tag.ToString() != RESTORE_SET)
                            OperationName = "backup";
                        else
                            OperationName = "restore";
                    }
                    switch (helpIcons.Name)
                    {
                        case "pictBkpStartTimeHelp":
                            helpString = String.Format(IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_BKPSTARTTIME_HELP"), OperationName.ToLowerInvariant());
                            break;
                        case "pictDailySchHelp":
                            // When only some days are checked, the daily icon shows the
                            // selected-days text instead of the daily text.
                            if (IsAllDaysChecked())
                                helpString = String.Format(IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_DAILYSCH_HELP"), OperationName.ToLowerInvariant());
                            else
                                helpString = String.Format(IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_SELDAY_HELP"), OperationName.ToLowerInvariant());
                            break;
                        case "pictSelDayHelp":
                            helpString = String.Format(IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_SELDAY_HELP"), OperationName.ToLowerInvariant());
                            break;
                        case "pictCutOffTimeHelp":
                            helpString = String.Format(IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_CUTOFFTIME_HELP"), OperationName.ToLowerInvariant());
                            break;
                        case "pictNotifyOnDeskHelp_schctrl":
                            helpString = String.Format(IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_NOTIFYONDESK_HELP"), OperationName.ToLowerInvariant());
                            break;
                        case "pictEmailNotifyHelp":
                            helpString = String.Format(IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_EMAILNOTIFY_HELP"), OperationName.ToLowerInvariant());
                            break;
                        default:
                            break;
                    }
                    if (!string.IsNullOrEmpty(helpString))
                    {
                        schToolTip.IsBalloon = true;
                        schToolTip.SetToolTip(helpIcons, helpString);
                        // Pumps pending window messages after the tip is assigned.
                        Application.DoEvents();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns false only when between one and six day check boxes are unchecked. For example,
        /// five weekdays checked and two weekend days unchecked gives a count of 2, so false. Zero
        /// unchecked, or seven or more, gives true. Indeterminate boxes count as checked. Any error
        /// also gives true.
        /// </summary>
        private bool IsAllDaysChecked()
        {
            try
            {
                int iUnchkCnt = 0;
                foreach (Control cntrlObj in Panel_DaysCheckBox.Controls)
                {
                    if (cntrlObj is CheckBox)
                    {
                        if ((cntrlObj as CheckBox).CheckState == CheckState.Unchecked)
                            iUnchkCnt += 1;
                    }
                }
                if (iUnchkCnt > 0 && iUnchkCnt < 7)
                    return false;
                else
                    return true;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Removes every tip this tooltip holds, not only the one for this icon.
        /// </summary>
        private void SchHelpIcons_MouseLeave(object sender, EventArgs e)
        {
            schToolTip.RemoveAll();
        }

        #endregion "Schedule Creator Event handlers"

        #region "View/Manage Grid Events"

        /// <summary>
        /// Selects the first row if none is selected, shows it and reveals the Delete label. With
        /// an empty list, SelectedItems[0] throws and is swallowed, so the Delete label keeps its
        /// earlier state.
        /// </summary>
        public void DisplayAllSelected()
        {
            try
            {
                if (Sch_list_lv.Items.Count > 0 && Sch_list_lv.SelectedItems.Count == 0)
                    Sch_list_lv.Items[0].Selected = true;
                DisplaySelectedItem(Sch_list_lv.SelectedItems[0].SubItems[2].Text, Sch_list_lv.SelectedItems[0].SubItems[3].Text);
                lbl_SchDelete_schctrl.Visible = true;
            }
            catch { }
        }

        #endregion "View/Manage Grid Events"

        #region "Save Scheduler data"

        /// <summary>
        /// Listeners first receive a "not saved" status. The "saved" status follows only when the
        /// e-mail check passes, so an invalid address leaves the status at not saved.
        /// </summary>
        private void cstbtnSaveChanges_Click(object sender, EventArgs e)
        {
            if (UpdateSaveStatus != null)
                UpdateSaveStatus(this, new Util.UpdateStatusEventArgs(false));
            if (IfEmailValid())
            {
                SaveScheduleData();

                //Writing to new file "inifiles/AutoComp.ini" to simplify the email auto completion in the management console.
                try
                {
                    if (this.ChkEmailNotification_schctrl.Checked)
                    {
                        var objUtil = new IDComponent.Utility.Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
                        string sOldEmailIds = string.Empty;
                        objUtil.ReadFromIni(m_GlobalOp.sAppPath + @"\" + IBCOMMON + @"\", "AutoComp.ini", "Scheduler", "EmailId", ref sOldEmailIds);
                        // New addresses are appended to the stored list. Semicolons count as
                        // separators, matching is case-sensitive, and the stored list is not
                        // updated inside the loop. For example, stored "a" with input "b;a" gives
                        // "a,b", while stored "" with input "c;c" gives "c,c".
                        List<string> lstOldEmailIds = new List<string>(sOldEmailIds.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
                        foreach (string mailid in txtEmailNotification.Text.Replace(';', ',').Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            if (!lstOldEmailIds.Contains(mailid))
                                sOldEmailIds += "," + mailid;
                        }

                        // Trimming commas drops the leading comma left when the stored list was
                        // empty.
                        objUtil.WriteIntoIni(m_GlobalOp.sAppPath + @"\" + IBCOMMON + @"\", "AutoComp.ini", "Scheduler", "EmailId", sOldEmailIds.Trim(new char[] { ',' }));
                        lstOldEmailIds.Clear();
                    }
                }
                catch
                {
                }
                //Writing to new file "inifiles/AutoComp.ini" to simplify the email auto completion in the management console - ends

                if (UpdateSaveStatus != null)
                    UpdateSaveStatus(this, new Util.UpdateStatusEventArgs(true));
            }
        }

        /// <summary>
        /// Always runs the presenter's validation and stores the result in isEmailValid. An invalid
        /// address blocks saving, with a message, only when e-mail notification is checked.
        /// </summary>
        public bool IfEmailValid()
        {
            string sText = txtEmailNotification.Text;
            isEmailValid = m_SchPresenter.ValidateMailid(sText);
            if (ChkEmailNotification_schctrl.Checked && !isEmailValid)
            {
                MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_INVALID_EMAIL_ADDRESS"));
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Runs the picker's key-up handler with null args before anything is written. In list-view
        /// mode, every record in m_schlist is written as it is and no change message is raised.
        /// Otherwise the form is copied into m_schstruct, written, and sent as XML through
        /// ScheduleDataChanged with an empty cluster key. SaveSettings runs in both modes.
        /// </summary>
        public void SaveScheduleData()
        {
            DTPicker_KeyUp(DTPicker, null);
            if (_showlistview)
            {
                foreach (IDComponent.Utility.GlobalType.Scheduledval _bksch in m_schlist)
                    WriteSchData(_bksch);
            }
            else
            {
                Sch_Filldata(ref m_schstruct);
                WriteSchData(m_schstruct);
                //To inform the scheduler shell
                string sClusterKey = string.Empty;
                string sMsg = string.Empty;
                Util.BuildRemoteManageXMLOutput(m_schstruct, ref sMsg);
                if (ScheduleDataChanged != null)
                    ScheduleDataChanged(sClusterKey, sMsg);
            }

            SaveSettings();
        }

        /// <summary>
        /// Mirrors the form into BriveDorInitSchData, with check boxes as "1"/"0" and dates in the
        /// current culture's string form. Three values are also written under the ELMERAIDRIVE
        /// section of the ini. In the dictionary CUTOFFTIME is only the on/off flag, while
        /// CUTOFFTIMEVAL holds DTPCutoffTime. Finally the settings-changed flag is cleared.
        /// </summary>
        private void SaveSettings()
        {
            Util objUtil = new Util(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath);
            BriveDorInitSchData["SCHDATE"] = DTPicker.Value.ToString();
            BriveDorInitSchData["SCHEDULEDFORDAY"] = GetSchedule();
            BriveDorInitSchData["CUTOFFTIMEVAL"] = DTPCutoffTime.Value.ToString();
            BriveDorInitSchData["CUTOFFTIME"] = chkCutoffTime_schctrl.Checked ? "1" : "0";
            BriveDorInitSchData["EMAILADDRESS"] = txtEmailNotification.Text;
            BriveDorInitSchData["EMAIL"] = ChkEmailNotification_schctrl.Checked ? "1" : "0";
            BriveDorInitSchData["NOTIFYFAILURE"] = rbnNotifyFailure_schctrl.Checked ? "1" : "0";
            BriveDorInitSchData["NOTIFYALWAYS"] = rbnNotifyAlways_schctrl.Checked ? "1" : "0";
            BriveDorInitSchData["MISSEDBACKUP"] = chkMissedBackup_schctrl.Checked ? "1" : "0";
            BriveDorInitSchData["NOTIFYDESKTOP"] = chkdesktop_schctrl.Checked ? "1" : "0";
            // The cutoff is stored as a long time string when it is enabled and as "0" when it is
            // off, under the ELMERAIDRIVE section.
            objUtil.WriteUserProfile(m_GlobalOp.sAppPath + @"\" + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "CUTOFFTIME", chkCutoffTime_schctrl.Checked ? CutoffTime.ToLongTimeString() : "0");
            // Missed-backup and desktop-notify flags go to the profile as "1" or "0".
            objUtil.WriteUserProfile(m_GlobalOp.sAppPath + @"\" + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "MISSEDBACKUP", chkMissedBackup_schctrl.Checked ? "1" : "0");
            objUtil.WriteUserProfile(m_GlobalOp.sAppPath + @"\" + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "desktopnotify", chkdesktop_schctrl.Checked ? "1" : "0");
            bsettingschanged = false;
        }

        #endregion "Save Scheduler data"

        /// <summary>
        /// While the days setting is locked, the day panel is kept disabled whenever its enabled
        /// state changes. The handler detaches itself first so that its own enable change does not
        /// re-enter it, and attaches itself again afterwards.
        /// </summary>
        private void flowPnlDays_EnabledChanged(object sender, EventArgs e)
        {
            flowPnlDays.EnabledChanged -= flowPnlDays_EnabledChanged;
            if (schLockSettings_Instance.IsDaysLocked)
            {
                ChangeEnableStatus(flowPnlDays, false);
                pictSchFreqDis.Visible = true;
            }
            flowPnlDays.EnabledChanged += flowPnlDays_EnabledChanged;
        }

        /// <summary>
        /// Keeps the immediate option disabled while the days setting is locked, using the same
        /// detach and reattach guard.
        /// </summary>
        private void chkImmediate_schctrl_EnabledChanged(object sender, EventArgs e)
        {
            chkImmediate_schctrl.EnabledChanged -= chkImmediate_schctrl_EnabledChanged;
            if (schLockSettings_Instance.IsDaysLocked)
                chkImmediate_schctrl.Enabled = false;
            chkImmediate_schctrl.EnabledChanged += chkImmediate_schctrl_EnabledChanged;
        }

        /// <summary>
        /// Keeps the hourly option disabled under the same days lock and guard.
        /// </summary>
        private void optHourly_schctrl_EnabledChanged(object sender, EventArgs e)
        {
            optHourly_schctrl.EnabledChanged -= optHourly_schctrl_EnabledChanged;
            if (schLockSettings_Instance.IsDaysLocked)
                optHourly_schctrl.Enabled = false;
            optHourly_schctrl.EnabledChanged += optHourly_schctrl_EnabledChanged;
        }
        #endregion "Private Functions"
    }

}
