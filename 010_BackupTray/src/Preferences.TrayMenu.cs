// SHA-1: d0ca67850ed788792d4a9820e848be95b30f5aaf
#region NameSpaces
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Timers;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Globalization;
using IDComponent;
using IDComponent.Utility;
using IDComponent.AppResource;
using IDComponent.TCP;
using Microsoft.Win32;
using UserControls;
using UserControls.Utility;
#endregion
namespace BackupTray
{
    public partial class Preferences : System.Windows.Forms.Form
    {

        /// <summary>
        /// To update the back up notifications i.e. files in backup set, files ready for backup and files backed up.
        /// </summary>
        /// <param name="nTotCnt">Out: nTotCount</param>
        /// <param name="nTotSyncCnt">Out: nTotSyncCnt</param>
        /// <param name="nTotErrCnt">Out: nTotErrCnt</param>
        /// <param name="nTotBkdCnt">Out: nTotBkdCnt</param>
        /// <param name="strNextTransferTime">Out: strNextTransferTime</param>
        /// <returns>bool</returns>
        public bool BackupNotificaiton(bool bUseCurrentLoginUser, out long nTotCnt, out long nTotSyncCnt, out long nTotErrCnt, out long nTotBkdCnt, out string strNextTransferTime)
        {
            // Working values. strTempUser ends up holding the account name that selects the
            // per-user folder, the scheduler data and the scheduled-job check below.
            string strTempUser = "";
            string strTemp = "";
            string sNextTranfer = "";
            string strConsiderCount = "";
            string sCaption = string.Empty;
            try
            {

                // C# requires every out parameter to be assigned on each path, so they are zeroed
                // first. The catch block repeats this because any exception below leaves the
                // method through it with all counts 0 and an empty transfer text.
                nTotCnt = 0; nTotSyncCnt = 0; nTotErrCnt = 0; nTotBkdCnt = 0; strNextTransferTime = ""; strConsiderCount = "";

                #region Read Consider/Sync/Error/Backedup Notifications Count and store
                strConsiderCount = "";
                // Each of the four counters is read from the shared ini the same way: an empty
                // value gives 0, and anything else goes through Util.ConvertToType and
                // Int64.Parse. If the converted text is not a valid Int64, Parse throws, and the
                // whole call returns false with all outputs zeroed, not just this counter.
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CONSIDERCNT", ref strConsiderCount);
                if (strConsiderCount != "")
                {
                    nTotCnt = Int64.Parse(IDComponent.Utility.Util.ConvertToType("Int64", strConsiderCount));
                }
                else
                {
                    nTotCnt = 0;
                }

                // strConsiderCount is reused as the buffer. It is reset before each read so that a
                // read which leaves it untouched yields 0 rather than the previous counter's
                // value.
                strConsiderCount = "";
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "SYNCCNT", ref strConsiderCount);
                if (strConsiderCount != "")
                {
                    nTotSyncCnt = Int64.Parse(IDComponent.Utility.Util.ConvertToType("Int64", strConsiderCount));
                }
                else
                {
                    nTotSyncCnt = 0;
                }

                strConsiderCount = "";
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ERRORCNT", ref strConsiderCount);
                // Same rule as the other counters, written as two separate tests: an empty value
                // gives 0 and a non-empty value is parsed.
                if (strConsiderCount == "")
                {
                    nTotErrCnt = 0;
                }
                if (strConsiderCount != "")
                {
                    nTotErrCnt = Int64.Parse(IDComponent.Utility.Util.ConvertToType("Int64", strConsiderCount));
                }

                strConsiderCount = "";
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BACKEDUPCNT", ref strConsiderCount);
                if (strConsiderCount != "")
                {
                    nTotBkdCnt = Int64.Parse(IDComponent.Utility.Util.ConvertToType("Int64", strConsiderCount));
                }
                else
                {
                    nTotBkdCnt = 0;
                }
                #endregion

                #region Read UserName and Password
                // With bUseCurrentLoginUser false, the account in CURRBACC is tried first. With
                // true, or when CURRBACC is empty or "0", the UserName entry is used. Example:
                // CURRBACC "0" and UserName "abc" leave strTempUser as "abc".
                if (!bUseCurrentLoginUser)
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CURRBACC", ref strTempUser);

                if (string.IsNullOrEmpty(strTempUser) || strTempUser.Trim() == "0")
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref strTempUser);

                // Both the per-user folder and the file name <user>.txt are built from the trimmed
                // account name, so user "abc" reads abc.txt inside the abc folder; the content is
                // then passed through Util.DecryptPwd.
                objUtil.Read_File(LOCALPATH + IBCOMMON + "\\" + strTempUser.Trim() + "\\", strTempUser.Trim() + ".txt", ref strTemp);
                strTemp = IDComponent.Utility.Util.DecryptPwd(strTemp);
                #endregion

                #region Update the Next Scheudle time
                // Called before the branches below, which read sBackupsetname, sSchedulerDateTime
                // and sSmallDate.
                GetImmediateSchedulerData(strTempUser);
                // A case-insensitive match against RESTORE_SET picks the restore wording for both
                // the caption and the sync caption. A null sBackupsetname throws here and ends in
                // the catch block.
                if (sBackupsetname.ToLowerInvariant() == RESTORE_SET.ToLowerInvariant())
                {
                    sCaption = LocalizationUtility.GetLocalizedMessage("MSG_OPTIT_REST");
                    frmStatusNotify.SetSyncCaption(LocalizationUtility.GetLocalizedMessage("MSG_FILES_PRESENT_LOC"));
                }
                else
                {
                    // sCaption is later inserted into the next-schedule text, so it has to be set
                    // in both branches before that text is built.
                    sCaption = LocalizationUtility.GetLocalizedMessage("MSG_OPTIT_BKP");
                    frmStatusNotify.SetSyncCaption(LocalizationUtility.GetLocalizedMessage("MSG_FILES_PRESENT_ACC")); //"Files present in your backup account waiting to be backed up");

                    string strLastSchBkpset = string.Empty;
                    // For backups, the last scheduled backup set decides whether the sync caption
                    // is switched to the device wording.
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "LastSchBkpset", ref strLastSchBkpset);
                    if (!string.IsNullOrEmpty(strLastSchBkpset))
                    {
                        BackupSetType? backupSetType = objUtil.GetBackupsetType(strLastSchBkpset, strTempUser);
                        // Either check is enough: the set type reported for this user is
                        // LocalComputer, or the set name ends with "[local]" in any letter case,
                        // such as "Docs [LOCAL]".
                        if ((backupSetType != null && backupSetType == BackupSetType.LocalComputer) || strLastSchBkpset.ToLowerInvariant().EndsWith("[local]"))
                        {
                            frmStatusNotify.SetSyncCaption(LocalizationUtility.GetLocalizedMessage("MSG_FILES_PRESENT_DEVC"));
                        }
                    }
                }

                // A concrete next time is shown only when a scheduler time exists, sSmallDate is
                // neither of the two listed values, and an account name was found. Otherwise the
                // else branch picks a fixed message.
                if (sSchedulerDateTime != "" && sSmallDate != "000000010000" && sSmallDate != "000000000000" && strTempUser != "")
                {
                    // If sSmallDate is shorter than 12 characters, nothing is assigned.
                    // sNextTranfer then stays empty, and the caller gets an empty transfer text
                    // unless the scheduled-job block below overwrites it.
                    if (sSmallDate.Length >= 12)
                    {
                        try
                        {
                            // sSchedulerDateTime is parsed with the invariant culture in the form
                            // MM-dd-yyyy H:mm:ss, then rendered by DateTime.ToString in the
                            // current culture. Text that does not match that form throws, and the
                            // catch below shows it unparsed inside the same message.
                            sNextTranfer = string.Format(LocalizationUtility.GetLocalizedMessage("MSG_YOUR_NXT_SCHED"), sCaption, LocalizationUtility.GetLocalizedMessage("MSG_START_ON"), DateTime.ParseExact(sSchedulerDateTime, "MM-dd-yyyy H:mm:ss", CultureInfo.InvariantCulture).ToString());
                        }
                        catch
                        {
                            sNextTranfer = string.Format(LocalizationUtility.GetLocalizedMessage("MSG_YOUR_NXT_SCHED"), sCaption, LocalizationUtility.GetLocalizedMessage("MSG_START_ON"), sSchedulerDateTime);
                        }
                    }
                }
                else
                {
                    // strNextTrfValue receives the raw scheduler time only on this path; the
                    // formatted path leaves the field as it was.
                    strNextTrfValue = sSchedulerDateTime;
                    if (sSmallDate == "000000010000") //Starts for Next Transfer immediately //"Next transfer will start immediately"
                    {
                        sNextTranfer = LocalizationUtility.GetLocalizedMessage("MSG_NEXT") + sCaption + LocalizationUtility.GetLocalizedMessage("MSG_OP_START_IMDTLY");
                    }
                    else
                    {
                        // Every other combination reaches this message, including the other
                        // excluded sSmallDate value, an empty scheduler time or a missing account
                        // name.
                        sNextTranfer = LocalizationUtility.GetLocalizedMessage("MSG_YOUR_NXT_SCH_EVENT_NO_SCHJOBS");//"Your next backup with scheduling is not scheduled";
                    }
                }
                #endregion

                // When a scheduled job is running, its state overrides the text built above. The
                // pause check comes after the job check, so a paused job shows the pause message
                // even when the job belongs to the current user.
                if (CheckforSchduleBackupStatus())
                {
                    try
                    {
                        // The ManageScheduler form is created lazily on first need and reused on
                        // later calls.
                        if (frm_ManageSch == null)
                            frm_ManageSch = new ManageScheduler();
                        //Read the data to reflect the Local changes
                        frm_ManageSch.ManageSch.ReadSchData(false,false);

                        // Only a running job that belongs to strTempUser replaces the text with
                        // the in-progress message; jobs of other accounts leave the earlier text
                        // unchanged.
                        if (frm_ManageSch.ManageSch.IsSchForCurrentUser(strTempUser))
                        {
                            sNextTranfer = LocalizationUtility.GetLocalizedMessage("MSG_SCHJOB_PRGS");
                        }

                        string sTemp = string.Empty;
                        objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", ref sTemp);
                        if (sTemp == "1")
                        {
                            sNextTranfer = LocalizationUtility.GetLocalizedMessage("MSG_BKP_PAUSE");
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }
                else
                {
                    // With no scheduled job running, the progress window is hidden if it is shown.
                    // InvokeRequired is true when this runs on a thread other than the one that
                    // created frmProgress; the hide is then marshalled through Invoke, which waits
                    // until the UI thread has run it.
                    if (frmProgress.InvokeRequired)
                    {
                        frmProgress.Invoke(new MethodInvoker(() =>
                        {
                            if (frmProgress.Visible)
                            {
                                frmProgress.Hide();

                            }
                        }));
                    }
                    else
                    {
                        if (frmProgress.Visible)
                        {
                            frmProgress.Hide();
                        }
                    }
                }


                // Only this path hands back the built text; returning true tells the caller that
                // all five outputs were filled.
                strNextTransferTime = sNextTranfer;
                return true;
            }
            catch (Exception Ex)
            {
                // Any failure, such as a parse error or a null field, reports false with every
                // output reset, and the reason goes to the trace log.
                nTotCnt = 0; nTotSyncCnt = 0; nTotErrCnt = 0; nTotBkdCnt = 0; strNextTransferTime = "";
                objUtil.Write_Trace("Error in Preferences.BackupNotificaiton: " + Ex.Message);
                return false;
            }

        }

        /// <summary>
        /// To get the status for the quota exceeded case
        /// </summary>
        /// <param name="strUsrName">string value</param>
        /// <param name="bQuotaExceeded">Specifies whether case is of quota exceeded or not</param>
        /// <returns>True if quota exceeded message has to be done</returns>
        private bool getQuotaExceedMessageStatus(string strUsrName, bool bQuotaExceeded)
        {
            // PLAN is read from the per-user server ini. Every comparison trims it and ignores
            // case, so " paid " matches "Paid".
            string sPlanType = "";
            bool bRet = false;
            try
            {
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + @"\" + strUsrName.Trim() + @"\", IBWINSERVERINI, ELMERAIDRIVE, "PLAN", ref sPlanType);
                // Results by plan: BUSINESS and Unpaid give true whatever bQuotaExceeded is. Paid
                // gives true in both cases, through the second branch when not exceeded and the
                // third when exceeded. Personal gives true only when the quota is not exceeded.
                // Any other or empty value gives false. Example: Personal with bQuotaExceeded true
                // falls through every branch and returns false.
                if (sPlanType.Trim().ToLowerInvariant() == "BUSINESS".ToLowerInvariant())
                {
                    bRet = true;
                }
                else if ((sPlanType.Trim().ToLowerInvariant() == "Personal".ToLowerInvariant() || sPlanType.Trim().ToLowerInvariant() == "Paid".ToLowerInvariant()) && !bQuotaExceeded)
                {
                    bRet = true;
                }
                else if (sPlanType.Trim().ToLowerInvariant() == "Paid".ToLowerInvariant())
                {
                    if (bQuotaExceeded)
                    {
                        bRet = true;
                    }
                }

                // Checked separately from the chain above. Since Unpaid matches none of those
                // branches, this test can only turn the result to true.
                if (sPlanType.Trim().ToLowerInvariant() == "Unpaid".ToLowerInvariant())
                {
                    bRet = true;
                }

                return bRet;
            }
            catch (Exception ex)
            {
                // Failures, such as a null strUsrName reaching Trim, are logged and treated as no
                // message.
                objUtil.Write_Trace("Error in Preferences.getQuotaExceedMessageStatus: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// To launch the BriveDor Program to appear on Double click on Tray Icon
        /// </summary>
        private void notifyIconTray_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            LaunchBriveDor();
        }

        /// <summary>
        /// To launch the BriveDor Program .
        /// </summary>
        private void LaunchBriveDor()
        {
            string sMainUILoading = string.Empty;
            try
            {
                // A MAINUI_LOADING value of "1" in the shared ini makes the call a no-op, so
                // repeated double-clicks while the GUI is loading do not start another instance.
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "MAINUI_LOADING", ref sMainUILoading);
                if (sMainUILoading == "1")
                {
                    return;
                }

                // FindWindow looks up a top-level window titled strPortable and gives 0 when none
                // exists. A new process is started if there is no such window, or if the GUI
                // executable is not running from the current profile; a window belonging to
                // another profile's instance is therefore not reused.
                int WINDOWTHERE = FindWindow(null, strPortable);
                if (WINDOWTHERE == 0 || !IDComponent.Utility.Util.IsProcessRunningFromCurrentProfile(BRIVEDOR_GUI_EXE_NAME))
                {
                    string sPath = FILEPATHNAME + BRIVEDOR_GUI_EXE_NAME;
                    if (File.Exists(sPath))
                    {
                        // IsSettingsCall is consumed once: the "settings" argument goes to this
                        // launch only, and the flag is cleared so the next launch opens normally.
                        if (IsSettingsCall)
                        {
                            // Backslashes are swapped for Path.DirectorySeparatorChar, which on
                            // Windows is itself a backslash, so the path is unchanged there.
                            Process.Start(sPath.Replace('\\', Path.DirectorySeparatorChar), "settings");
                            IsSettingsCall = false;
                        }
                        else
                        {
                            Process.Start(sPath.Replace('\\', Path.DirectorySeparatorChar));
                        }
                        // After the GUI is started, the WM_MAINUI_LOADCOMPLETE entry and
                        // m_MainUILoadComplete are both reset, so the stored state matches a GUI
                        // that has not finished loading. These writes happen only when the
                        // executable exists and a process was started.
                        objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "WM_MAINUI_LOADCOMPLETE", "0");
                        m_MainUILoadComplete = false;
                    }
                }
                else
                {
                    // An existing instance is shown with the Win32 value 1 (SW_SHOWNORMAL), which
                    // restores it if minimised, and is then brought to the foreground.
                    ShowWindow(WINDOWTHERE, 1);
                    SetForegroundWindow(WINDOWTHERE);
                }
            }
            catch (Exception Ex)
            {
                objUtil.Write_Trace("Error in Preferences.LaunchBriveDor: " + Ex.Message);
            }
        }

        /// <summary>
        /// Write the First Bit value taking from IBWin.ini
        /// </summary>
        /// <param name="sBitInfo">Bit Info</param>
        /// <returns></returns>
        private bool WriteFirstBit(string sFileName, string sBitInfo)
        {
            // Puts sBitInfo at the front of the Unicode file sFileName under LOCALPATH and
            // IBCOMMON, keeping whatever followed the old first two characters.
            string sOldFirstBit = "";
            string sAllBits = "";
            System.IO.FileStream fsSync = null;
            byte[] fileData = null;

            try
            {
                if (System.IO.File.Exists(LOCALPATH + IBCOMMON + "\\" + sFileName))
                {
                    // The file is opened ReadWrite with FileShare.ReadWrite, so the read still
                    // succeeds while another process has the file open for reading or writing.
                    fsSync = System.IO.File.Open(LOCALPATH + IBCOMMON + "\\" + sFileName, FileMode.Open, System.IO.FileAccess.ReadWrite, FileShare.ReadWrite);
                    BinaryReader binReader = new BinaryReader(fsSync);
                    // The whole file is read as bytes. int.Parse on the length fails for files
                    // over int.MaxValue bytes; that lands in the catch, and the method returns
                    // false.
                    fileData = binReader.ReadBytes(int.Parse(fsSync.Length.ToString()));
                    if (fileData.Length != 0)
                    {
                        // The bytes are decoded as UTF-16 little endian (Encoding.Unicode), the
                        // same encoding used for the rewrite below.
                        sOldFirstBit = System.Text.Encoding.Unicode.GetString(fileData);
                    }

                    // An empty file, like a missing one, gets "\r\n" after sBitInfo because there
                    // is no older content to follow it.
                    if (sOldFirstBit == "")
                    {
                        sBitInfo = sBitInfo + "\r\n";
                    }

                    if (fsSync != null)
                    {
                        // The stream is closed before WriteFile, so this method no longer holds
                        // the file open while it is rewritten.
                        fsSync.Close();
                        fsSync.Dispose();
                    }
                }
                else
                {
                    sBitInfo = sBitInfo + "\r\n";
                }
                // The old text loses its first two characters, and sBitInfo takes their place.
                // Example: old "XYrest" with sBitInfo "Z" gives "Zrest", and a missing file with
                // sBitInfo "Z" gives "Z\r\n". A one-character old text is neither empty nor long
                // enough to keep, so only sBitInfo is written, without a line break.
                sAllBits = sBitInfo + (sOldFirstBit.Length >= 2 ? sOldFirstBit.Substring(2) : "");
                objUtil.WriteFile(LOCALPATH + @"\" + IBCOMMON + @"\", sFileName, sAllBits, System.Text.Encoding.Unicode);
                return true;
            }
            catch
            {
                // Any I/O or parse failure returns false without writing a trace.
                return false;
            }
        }

        /// <summary>
        /// To create elmera menu while right click on tray.
        /// </summary> 
        private void mnuTray_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string sTemp = "";
            try
            {
                // Runs each time the tray menu opens. It rebuilds the items' text, images, enabled
                // and visible states from the shared ini, the per-user server ini, the scheduler
                // data file and the running processes. Here the current Windows profile is saved
                // as AppProfileUser whenever Util.CurrentUser for LOCALPATH reports someone else.
                if (IDComponent.Utility.Util.CurrentUser(LOCALPATH) != IDComponent.Utility.Util.GetCurrentProfilename())
                {
                    objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AppProfileUser", IDComponent.Utility.Util.GetCurrentProfilename());
                }

                toolStripSeparator3.Visible = false;

                string sAccount = string.Empty;
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sUserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref sAccount);
                // Only an ACCTYPE of exactly "IBWIN" (the comparison is case-sensitive) sets
                // bIsRSyncUser. The flag later changes the remote-management label and hides CDP.
                bIsRSyncUser = (sAccount == "IBWIN") ? true : false;

                if (CheckforSchduleBackupStatus())//If schedule backup is running enable the pause button and stop button
                {
                    mnuStopSchBackup.Enabled = true;
                    mnuPauseBackup.Enabled = true;


                    // Progress can be viewed from the tray only while the GUI executable is not
                    // running in this profile.
                    if (!IDComponent.Utility.Util.IsExeRunning(BRIVEDOR_GUI_EXE_NAME, IDComponent.Utility.Util.GetCurrentProfilename()))
                    {
                        mnu_ViewProgress_1.Enabled = true;
                    }
                    else
                    {
                        mnu_ViewProgress_1.Enabled = false;
                    }

                    // For IDRIVEAPPLICATION 4 the pause item is decided again. It is disabled when
                    // dt_struct.dwData is 2 or when the running scheduled set is the restore set
                    // (compared ignoring case), and enabled otherwise.
                    if (IDRIVEAPPLICATION == 4)
                    {
                        if ((int)dt_struct.dwData == 2)
                        {
                            mnuPauseBackup.Enabled = false;
                        }
                        else if (objUtil.GetCurrentScheduledBackupSetName().ToLowerInvariant().Equals(RESTORE_SET.ToLowerInvariant()))
                        {
                            mnuPauseBackup.Enabled = false;
                        }
                        else
                        {
                            mnuPauseBackup.Enabled = true;
                        }
                    }

                    // The pause item switches between pause and resume wording and image according
                    // to PAUSEBACKUP_SCH, where "1" means paused. mnuPauseBackup_Click relies on
                    // this text to choose its action.
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", ref sTemp);
                    if (sTemp == "1")
                    {
                        mnuPauseBackup.Image = (Image)resourceManager.GetObject(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_RESUME"));
                        mnuPauseBackup.Text = LocalizationUtility.GetLocalizedMessage("TT_RESUMESCHBACKUP");
                    }
                    else
                    {
                        mnuPauseBackup.Image = (Image)resourceManager.GetObject(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_PAUSE"));
                        mnuPauseBackup.Text = LocalizationUtility.GetLocalizedMessage("TT_PAUSESCHBACKUP");
                    }

                }
                else //Starts if Nothing is running show no files to Sync
                {
                    // The label is refreshed even while nothing runs, so it matches the stored
                    // pause state, but the item itself is disabled.
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", ref sTemp);
                    if (sTemp == "1")
                    {
                        mnuPauseBackup.Image = (Image)resourceManager.GetObject(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_RESUME"));
                        mnuPauseBackup.Text = LocalizationUtility.GetLocalizedMessage("TT_RESUMESCHBACKUP");
                    }
                    else
                    {
                        mnuPauseBackup.Image = (Image)resourceManager.GetObject(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_PAUSE"));
                        mnuPauseBackup.Text = LocalizationUtility.GetLocalizedMessage("TT_PAUSESCHBACKUP");
                    }
                    mnuPauseBackup.Enabled = false;
                    mnuStopSchBackup.Enabled = false;

                    // ContainsKey is checked before indexing, so a missing InteractiveRunning
                    // entry leaves View Progress disabled.
                    if (IniParams.ContainsKey("InteractiveRunning") && IniParams["InteractiveRunning"] == "1" && !IDComponent.Utility.Util.IsExeRunning(BRIVEDOR_GUI_EXE_NAME, IDComponent.Utility.Util.GetCurrentProfilename()))
                    {
                        mnu_ViewProgress_1.Enabled = true;
                    }
                    else
                    {
                        mnu_ViewProgress_1.Enabled = false;
                    }
                }//Ends if Nothing is running show no files to Sync

                string sDisable = "";
                // With all schedulers disabled, the item offers to enable them and Manage All jobs
                // is disabled. That enabled state can be replaced further down by the
                // scheduler-file check.
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "DisableAllSchdulers", ref sDisable);
                if (sDisable.Trim() == "1")
                {
                    mnuDisableBackupSch.Text = LocalizationUtility.GetLocalizedMessage("MSG_ENBLE_JOBS");// "Enable All Backup Jobs";
                    mnuDisableBackupSch.Image = (Image)resourceManager.GetObject(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_ENABLE"));
                    mnuManageAllSchJob.Enabled = false;
                }
                else
                {
                    mnuDisableBackupSch.Text = LocalizationUtility.GetLocalizedMessage("MSG_DISABLE_JOBS");// "Disable All Backup Jobs";
                    mnuDisableBackupSch.Image = (Image)resourceManager.GetObject(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_DISABLE"));
                    mnuManageAllSchJob.Enabled = true;
                }
                #region "Check for CDP Status"

                // The CDP check mark and image are refreshed only when optype equals the Backup
                // progress type; otherwise they keep their previous state.
                if ((int)IDComponent.TCP.ProgressType.Backup == optype)
                {
                    sTemp = "";
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CDPCHECKED", ref sTemp);
                    if (sTemp == "1")
                    {
                        mnuCDP.Image = (Image)resourceManager.GetObject(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_CDP_CLK"));
                        mnuCDP.Checked = true;
                    }
                    else
                    {
                        mnuCDP.Image = (Image)resourceManager.GetObject(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_CDP_NOR"));
                        mnuCDP.Checked = false;
                    }
                }

                #endregion

                #region "Enabling and Disabling the Feature Items based on UserLogin and File existance"

                sTemp = ""; string strTemp = ""; string sTempPwd = "";
                // The login-dependent items need both a UserName and non-empty decrypted content
                // in that user's .txt file. If either is empty, the items are disabled.
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sTemp);
                if (sTemp != "")
                {
                    objUtil.Read_File(LOCALPATH + IBCOMMON + "\\" + sTemp.Trim() + "\\", sTemp.Trim() + ".txt", ref sTempPwd);
                    sTempPwd = IDComponent.Utility.Util.DecryptPwd(sTempPwd);
                }

                if (sTemp == "" || sTempPwd == "")
                {
                    mnuWebManagement.Enabled = false;
                    mnuCDP.Enabled = false;
                    mnuStatus.Enabled = false;
                    mnuDisableBackupSch.Enabled = false;
                }
                else
                {
                    mnuWebManagement.Enabled = true;

                    strTemp = "";
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sTemp.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "RemoteManage", ref strTemp);
                    // A missing RemoteManage value, or a value of "1", counts as enabled. Rsync
                    // users see the plain label; other users see the action that a click would
                    // perform, disable when it is on and enable when it is off.
                    if (string.IsNullOrEmpty(strTemp) || strTemp.Trim() == "1")
                    {
                        mnuWebManagement.Checked = true;
                        mnuWebManagement.Image = (Image)resourceManager.GetObject(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_REMOTEMNG_CLK"));
                        if (!bIsRSyncUser)
                        {
                            mnuWebManagement.Text = LocalizationUtility.GetLocalizedMessage("MSG_MNUWEBMANAGEMENT_DISABLE");//"Disable remote management";
                        }
                        else
                        {
                            mnuWebManagement.Text = LocalizationUtility.GetLocalizedMessage("MNUWEBMANAGEMENT");//"Remote Management";
                        }
                    }
                    else
                    {
                        mnuWebManagement.Checked = false;
                        mnuWebManagement.Image = (Image)resourceManager.GetObject(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_REMOTEMNG_NOR"));
                        if (!bIsRSyncUser)
                        {
                            mnuWebManagement.Text = LocalizationUtility.GetLocalizedMessage("MSG_MNUWEBMANAGEMENT_ENABLE");//"Enable remote management";
                        }
                        else
                        {
                            mnuWebManagement.Text = LocalizationUtility.GetLocalizedMessage("MNUWEBMANAGEMENT");//"Remote Management";
                        }
                    }
                    mnuStatus.Enabled = true;
                    mnuDisableBackupSch.Enabled = true;
                    mnuCDP.Enabled = false;
                }

                strTemp = "";
                // If Read_File returns false, or the file holds 10 characters or fewer, the
                // scheduler item is disabled. A longer file enables it and sets Manage All jobs by
                // whether "bksetname=" appears in any case, overriding the value chosen from
                // DisableAllSchdulers.
                if (objUtil.Read_File(LOCALPATH + IBCOMMON + "\\", SCHDATAFILE, ref strTemp))
                {
                    mnuScheduler.Enabled = true;
                    if (strTemp.Length > 10)
                    {
                        if (strTemp.ToLowerInvariant().Contains("bksetname="))
                        {
                            mnuManageAllSchJob.Enabled = true;
                        }
                        else
                        {
                            mnuManageAllSchJob.Enabled = false;
                        }
                    }
                    else
                    {
                        mnuScheduler.Enabled = false;
                    }
                }
                else
                {
                    mnuScheduler.Enabled = false;
                }
                // The status tag in the scheduler file decides the disable item last, replacing
                // the login-based setting above: "1" disables it, and anything else enables it
                // even when no user is logged in.
                if (objUtil.CustomXMLReadTagValue(LOCALPATH + @"\" + IBCOMMON + @"\", SCHDATAFILE, "status") == "1")
                {
                    mnuDisableBackupSch.Enabled = false;
                }
                else
                {
                    mnuDisableBackupSch.Enabled = true;
                }

                // CDP is hidden for rsync users and for IDRIVEAPPLICATION 2 or 3; nothing in this
                // method makes it visible again.
                if (bIsRSyncUser)
                {
                    mnuCDP.Visible = false;
                }
                else
                {
                    if (IDRIVEAPPLICATION == 2 || IDRIVEAPPLICATION == 3)
                    {
                        mnuCDP.Visible = false;
                    }

                    // DoEvents processes this thread's pending window messages before the menu is
                    // shown.
                    System.Windows.Forms.Application.DoEvents();
                }


                #endregion "Enabling and Disabling the Feature Items based on UserLogin and File existance"
            }

            catch (Exception Ex)
            {
                // A failure part way through leaves the items already updated as they are and the
                // rest in their previous state.
                objUtil.Write_Trace("Error in mnuTray_Opening, reason: " + Ex.Message);
            }

        }

        /// <summary>
        /// To change Backup or resume backup on click of brackup in context menu of the tray
        /// </summary>
        private void mnuPauseBackup_Click(object sender, EventArgs e)
        {
            try
            {
                // The action is chosen by comparing the item text with the localized pause string
                // that mnuTray_Opening assigns, so both places must use the same resource key.
                if (mnuPauseBackup.Text == LocalizationUtility.GetLocalizedMessage("TT_PAUSESCHBACKUP")) //Pause the scheduled backup
                {
                    mnuPauseBackup.Text = LocalizationUtility.GetLocalizedMessage("TT_RESUMESCHBACKUP"); ;
                    mnuPauseBackup.Image = (Image)resourceManager.GetObject(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_RESUME"));
                    // The pause state is kept in three places that have to agree: PAUSEBACKUP_SCH
                    // in the ini, PauseStatus in IniParams, and the command sent over TCP. The
                    // progress window is updated last.
                    objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", "1");
                    AddToIniParams("PauseStatus", "1");
                    // The optype value decides only which PauseType is sent, Lobby_Schedule for 5
                    // and Backup_Schedule otherwise; "1" requests a pause for sUserName.
                    if (optype == 5)
                    {
                        //Send message to Lobby
                        TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.Lobby_Schedule, sUserName, "1"));

                    }
                    else
                    {
                        //Send message to Backup
                        TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.Backup_Schedule, sUserName, "1"));
                    }
                    frmProgress.SetRestPauseStatus(true);
                }
                else//Resume the scheduled backup
                {
                    // Resume mirrors pause, with "0" everywhere, and restores the pause wording
                    // and image.
                    mnuPauseBackup.Text = LocalizationUtility.GetLocalizedMessage("TT_PAUSESCHBACKUP");
                    mnuPauseBackup.Image = (Image)resourceManager.GetObject(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_PAUSE"));
                    objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", "0");
                    AddToIniParams("PauseStatus", "0");
                    if (optype == 5)
                    {
                        //Send message to Lobby
                        TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.Lobby_Schedule, sUserName, "0"));

                    }
                    else
                    {
                        //Send message to Backup
                        TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.Backup_Schedule, sUserName, "0"));
                    }
                    frmProgress.SetRestPauseStatus(false);
                }

            }
            catch (Exception Ex)
            {
                objUtil.Write_Trace("Error in mnuPauseBackup_Click, reason: " + Ex.Message);
            }
        }

        /// <summary>
        /// To Disable/ Enable all the schedules on Click of Disable/Enable Scheduler in context menu of tray.
        /// </summary>
        private void mnuDisableBackupSch_Click(object sender, EventArgs e)
        {
            string sTemp = "";
            try
            {
                // The stored DisableAllSchdulers value, not the menu text, decides the direction:
                // "1" enables all schedulers, and anything else, including empty, disables all.
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "DisableAllSchdulers", ref sTemp);
                if (sTemp.Trim() == "1")
                {
                    objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "DisableAllSchdulers", "0");

                    AddToIniParams("DisableAllSchdulers", "0");
                    // The command carries IsProfileSpecific set to false and is sent after both
                    // the ini and IniParams have been updated.
                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.DISABLE_ALLSCHEDULERS, "0") { IsProfileSpecific = false });

                    mnuDisableBackupSch.Text = LocalizationUtility.GetLocalizedMessage("MSG_DISABLE_JOBS");// "Disable All Backup Jobs";
                    mnuDisableBackupSch.Image = (Image)resourceManager.GetObject(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_DISABLE"));
                    mnuManageAllSchJob.Enabled = true;
                }
                else
                {
                    objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "DisableAllSchdulers", "1");

                    AddToIniParams("DisableAllSchdulers", "1");
                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.DISABLE_ALLSCHEDULERS, "1") { IsProfileSpecific = false });

                    mnuDisableBackupSch.Text = LocalizationUtility.GetLocalizedMessage("MSG_ENBLE_JOBS");// "Enable All Backup Jobs"; 
                    mnuDisableBackupSch.Image = (Image)resourceManager.GetObject(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_ENABLE"));
                    // Manage All jobs is enabled in both directions here, whereas mnuTray_Opening
                    // disables it while all schedulers are disabled; the next menu opening
                    // recomputes it.
                    mnuManageAllSchJob.Enabled = true;
                }
            }
            catch (Exception Ex)
            {
                objUtil.Write_Trace("Error in mnuDisableBackupSch_Click, reason: " + Ex.Message);
            }
        }

        /// <summary>
        /// To stop scheduled Backup on click of Stop Backup in context menu of the tray
        /// </summary>
        private void mnuStopSchBackup_Click(object sender, EventArgs e)
        {
            // Resets the scheduler file data and then writes "3" into both the backup and the
            // restore term files, so either kind of scheduled job is covered. The balloon tip text
            // is cleared last.
            objUtil.ChangeSchFileData("0", "");
            objUtil.WriteintoUTF8file(LOCALPATH, SCH_TERM_FILE, "3", true);
            objUtil.WriteintoUTF8file(LOCALPATH, SCH_RESTORE_TERM_FILE, "3", true);
            strBalloonTipText = "";
        }

        /// <summary>
        /// To launch the BriveDor Program for scheduler
        /// </summary>
        private void mnuEditScheduler_Click(object sender, EventArgs e)
        {
            try
            {
                // FindWindow gives 0 when no top-level window carries that title.
                int WINDOWTHERE = FindWindow(null, ELMERAIDRIVE);
                // Unlike LaunchBriveDor, this looks for the window titled ELMERAIDRIVE and uses
                // the process check with false. It opens the scheduler tab with "schtab" only when
                // a new process is started.
                if (WINDOWTHERE == 0 || !IDComponent.Utility.Util.IsExeRunning(BRIVEDOR_GUI_EXE_NAME, false))
                {
                    string sPath = FILEPATHNAME + BRIVEDOR_GUI_EXE_NAME;
                    if (File.Exists(sPath))
                    {
                        Process.Start(sPath.Replace('\\', Path.DirectorySeparatorChar), "schtab");
                    }
                }
                else
                {
                    ShowWindow(WINDOWTHERE, 1);
                    SetForegroundWindow(WINDOWTHERE);
                    // DoEvents processes this thread's pending messages after the existing window
                    // has been activated.
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            catch (Exception Ex)
            {
                objUtil.Write_Trace("Error in mnuEditScheduler_Click, reason: " + Ex.Message);
            }
        }

        /// <summary>
        /// To Enable/Disable CDP on Click of CDP in context menu of the tray
        /// </summary>
        private void mnuCDP_Click(object sender, EventArgs e)
        {
            // The remote-manage settings command at the end is sent on every click, whether the
            // user confirmed, declined or ProceedWithOperation refused.
            try
            {

                // The current check mark decides the direction. Enabling needs
                // ProceedWithOperation to return true first; because of &&, the confirmation box
                // is not shown when it returns false.
                if (!mnuCDP.Checked)
                {
                    // The confirmation text is built by Util.GetMsg from the localized message and
                    // the CDPLimit resource value, and only a Yes answer continues.
                    if (ProceedWithOperation() && MessageBoxForm.Show(IDComponent.Utility.Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_ENABLECDPOPTION"), ResourceDictionary.Resources.GetResource("CDPLimit")), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                    {
                        mnuCDP.Checked = true;
                        mnuCDP.Image = (Image)resourceManager.GetObject(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_CDP_CLK"));
                        // Enabling stores CDPCHECKED "1" and CDPFREQ "Real-time", resets dllstat
                        // in WatcherStatus.ini to "0", and then sends CDP_Enable_Status "1" to the
                        // running process.
                        objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CDPCHECKED", "1");

                        objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CDPFREQ", "Real-time");
                        objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", "WatcherStatus.ini", "CDP", "dllstat", "0");//update the Cdp enabled status
                        TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.CDP_Enable_Status, "1"));//Update the active datasets based on the Cdp enabled status
                    }
                }
                else if (mnuCDP.Checked && MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_DISABLECDPOPTION"), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                {
                    // Disabling stores CDPCHECKED "0", clears CDPFREQ and sends CDP_Enable_Status
                    // "0". WatcherStatus.ini is left unchanged on this path.
                    mnuCDP.Checked = false;
                    mnuCDP.Image = (Image)resourceManager.GetObject(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_CDP_NOR"));
                    objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CDPCHECKED", "0");
                    objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CDPFREQ", "");
                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.CDP_Enable_Status, "0"));//Update the active datasets based on the Cdp enabled status
                }

                //Update settings remote manage entry
                TCPClientWrapper.Instance.SendMessage(new RemoteManageSettingsCommand(sUserName, IDComponent.Utility.Util.GetCurrentProfilename(), string.Empty, string.Empty, string.Empty, false)
                {
                    ProfileName = System.Environment.UserName
                });
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in mnuCDP_Click, Reason: " + ex.Message);
            }
        }

    }
}
