/*
 * Decides whether the tray should raise a missed-backup or failed-backup popup, and which text it
 * shows, using stamps and codes read from per-user settings files under LOCALPATH + IBCOMMON.
 * After a popup text is built, a fresh Popup_Time stamp is written back, which holds off the next
 * popup. It also builds the notify-icon tooltip on mouse move through a fixed priority chain:
 * service, quota, running job, job status, next schedule, then last backup. The tooltip is written
 * into NotifyIcon through reflection. Shared state includes objUtil, frmProgress, IniParams and
 * brivedorTrayToolTipText, and pHook must run before pUnHook.
 */
using System;
using System.Data;
using System.Security.AccessControl;
using System.Timers;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Reflection.Emit;

using IDComponent;
using IDComponent.Utility;
using IDComponent.AppResource;
using UserControls;
using UserControls.Utility;

using System.Web.UI;
using System.Security;
using System.Xml.XPath;

namespace BackupTray
{
    public partial class Preferences : Form
    {
        #region SystemTray backup details
        /// <summary>
        /// Returns the popup text for the user named by the argument, or "" when nothing should be
        /// shown or any step throws. The parameter is first used as the user folder name, copied
        /// into sFailedValue, and then reused as the buffer for the returned message.
        /// </summary>
        private string CheckforBackupError(string strErrUserName)
        {
            string sNotifyErr = "";
            string sFailedschJob = "";
            string sLastSuccessBackup = string.Empty;
            string sPopUpTime = string.Empty;
            string sPopupNoti = string.Empty;
            DateTime dDateFailed, dLastSuccesBackup, dPopupNoti;
            int iNoofDaysforPopup = 0;
            string sNotifymsg = "";
            string sFailedValue = "";
            string sBsetData = "";
            string strDispVal = "";
            string strSchAlertData = string.Empty;
            TimeSpan tsFailure, gdays, tsPopUpTime;
            bool bNoScheduledJobs = false;
            bool bShowPopUp = false;
            long lbcompfile = 0;
            long lbcompsize = 0;
            long lbfailedfiles = 0;
            long lbskippedbytes = 0;
            string sScanInprogress = string.Empty;
            string sRunning = string.Empty;
            try
            {
                sFailedValue = strErrUserName;
                // Always a value from 1 to 30, or 7 if reading failed; it is turned into an hour
                // threshold further down.
                iNoofDaysforPopup = ReadNoofDaysforNotification(strErrUserName);

                // When this returns true, the popup is forced after 2 whole days since the last
                // popup; otherwise it is forced after 7.
                bool isAutomatic = CheckforEmptySchJob(strErrUserName);
                // Each setting comes from IBWINSERVERINI in the user's own folder, read with
                // ELMERAIDRIVE as the section argument.
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sFailedValue + "\\", IBWINSERVERINI, ELMERAIDRIVE, "Notify_Err", ref sNotifyErr);
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sFailedValue + "\\", IBWINSERVERINI, ELMERAIDRIVE, "Popup_Time", ref sPopUpTime);
                if (string.IsNullOrEmpty(sLastSuccessBackup))
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sFailedValue + "\\", IBWINSERVERINI, ELMERAIDRIVE, "LastSuccBkp_Noti", ref sLastSuccessBackup);
                // Stamps are yyyyMMddHHmmss; an 8-digit yyyyMMdd value gets "000000" so it reads
                // as midnight and the 14-character parse below works.
                if (sLastSuccessBackup.Length == 8)
                    sLastSuccessBackup += "000000";
                // With no popup stamp yet, the last successful backup time stands in. If both are
                // empty, the popup timer check is skipped.
                if (string.IsNullOrEmpty(sPopUpTime))
                    sPopUpTime = sLastSuccessBackup;
                else if (sPopUpTime.Length == 8)
                    sPopUpTime += "000000";
                if (!string.IsNullOrEmpty(sPopUpTime))
                {
                    // A stamp that is neither 8 nor 14 characters long makes Substring or the
                    // DateTime constructor throw, and the catch then returns "".
                    dPopupNoti = new DateTime(Int32.Parse(Util.ConvertToType("Int32", sPopUpTime.Substring(0, 4))), Int32.Parse(Util.ConvertToType("Int32", sPopUpTime.Substring(4, 2))), Int32.Parse(Util.ConvertToType("Int32", sPopUpTime.Substring(6, 2))), Int32.Parse(Util.ConvertToType("Int32", sPopUpTime.Substring(8, 2))), Int32.Parse(Util.ConvertToType("Int32", sPopUpTime.Substring(10, 2))), Int32.Parse(Util.ConvertToType("Int32", sPopUpTime.Substring(12, 2))));
                    tsPopUpTime = System.DateTime.Now.Subtract(dPopupNoti);
                    if (isAutomatic)
                    {
                        // The cast truncates, so 2.9 elapsed days counts as 2 and meets the
                        // automatic threshold, while 1.99 days counts as 1 and does not.
                        if ((int)tsPopUpTime.TotalDays >= 2)
                            bShowPopUp = true;
                    }
                    else
                    {
                        if ((int)tsPopUpTime.TotalDays >= 7)
                            bShowPopUp = true;
                    }
                }
                // The non-short-circuit | evaluates both sides; either an error flag of "1" or an
                // overdue popup opens the detailed check.
                if (Util.StripNull(sNotifyErr, false).Trim() == "1" | bShowPopUp == true)
                {
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sFailedValue.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "SchAlert", ref strSchAlertData);
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sFailedValue + "\\", IBWINSERVERINI, ELMERAIDRIVE, "DateFailed", ref sFailedschJob);
                    // Popup_Time is read again here, which drops the earlier fallback, so an empty
                    // value now falls back to DateFailed instead.
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sFailedValue + "\\", IBWINSERVERINI, ELMERAIDRIVE, "Popup_Time", ref sPopUpTime);
                    // DateFailed is borrowed from the last success time only when the popup was
                    // forced by time. A bare error flag with no failure date ends in "".
                    if (string.IsNullOrEmpty(sFailedschJob) && bShowPopUp)
                        sFailedschJob = sLastSuccessBackup;
                    if (string.IsNullOrEmpty(sPopUpTime))
                        sPopUpTime = sFailedschJob;

                    if (sFailedschJob.Length == 8)
                        sFailedschJob += "000000";

                    if (sPopUpTime.Length == 8)
                        sPopUpTime += "000000";

                    // Only a full 14-character failure stamp continues; anything else falls
                    // through to return "".
                    if (!sFailedschJob.Equals("") && sFailedschJob.Length == 14)
                    {
                        dDateFailed = new DateTime(Int32.Parse(Util.ConvertToType("Int32", sFailedschJob.Substring(0, 4))), Int32.Parse(Util.ConvertToType("Int32", sFailedschJob.Substring(4, 2))), Int32.Parse(Util.ConvertToType("Int32", sFailedschJob.Substring(6, 2))), Int32.Parse(Util.ConvertToType("Int32", sFailedschJob.Substring(8, 2))), Int32.Parse(Util.ConvertToType("Int32", sFailedschJob.Substring(10, 2))), Int32.Parse(Util.ConvertToType("Int32", sFailedschJob.Substring(12, 2))));
                        dLastSuccesBackup = new DateTime(Int32.Parse(Util.ConvertToType("Int32", sPopUpTime.Substring(0, 4))), Int32.Parse(Util.ConvertToType("Int32", sPopUpTime.Substring(4, 2))), Int32.Parse(Util.ConvertToType("Int32", sPopUpTime.Substring(6, 2))), Int32.Parse(Util.ConvertToType("Int32", sPopUpTime.Substring(8, 2))), Int32.Parse(Util.ConvertToType("Int32", sPopUpTime.Substring(10, 2))), Int32.Parse(Util.ConvertToType("Int32", sPopUpTime.Substring(12, 2))));
                        // tsFailure runs from the last popup stamp, not from the failure, so
                        // NoofDays sets the gap between repeated popups.
                        tsFailure = System.DateTime.Now.Subtract(dLastSuccesBackup);
                        gdays = dLastSuccesBackup.Subtract(dDateFailed);

                        // For example, NoofDays 2 gives 48 hours; after 47.9 hours the truncated
                        // value 47 is still below the threshold.
                        int iNoofHours = (Int32.Parse(Util.ConvertToType("Int32", iNoofDaysforPopup.ToString())) * 24);
                        if ((int)tsFailure.TotalHours >= iNoofHours | bShowPopUp == true)
                        {
                            // When a last success time exists, the day count runs from it to now.
                            // Otherwise it stays as the span from the failure date to the popup
                            // stamp.
                            if (!string.IsNullOrEmpty(sLastSuccessBackup))
                            {
                                if (sLastSuccessBackup.Length == 8)
                                    sLastSuccessBackup += "000000";
                                dDateFailed = new DateTime(Int32.Parse(Util.ConvertToType("Int32", sLastSuccessBackup.Substring(0, 4))), Int32.Parse(Util.ConvertToType("Int32", sLastSuccessBackup.Substring(4, 2))), Int32.Parse(Util.ConvertToType("Int32", sLastSuccessBackup.Substring(6, 2))), Int32.Parse(Util.ConvertToType("Int32", sLastSuccessBackup.Substring(8, 2))), Int32.Parse(Util.ConvertToType("Int32", sLastSuccessBackup.Substring(10, 2))), Int32.Parse(Util.ConvertToType("Int32", sLastSuccessBackup.Substring(12, 2))));
                                gdays = DateTime.Now.Subtract(dDateFailed);
                            }
                            // Whole days are counted, plus one for a leftover hour part. For
                            // example, 3 days 5 hours gives 4, while 3 days 0 hours 40 minutes
                            // gives 3.
                            double iFinalCount = Math.Round(Math.Truncate(gdays.TotalDays), 0);
                            // Less than one whole day yields no message at all.
                            if (iFinalCount <= 0)
                                return "";
                            else if (gdays.Hours > 0)
                                iFinalCount++;


                            DateTime todaysDates = DateTime.Now;
                            sPopupNoti = String.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}", todaysDates.Year, todaysDates.Month, todaysDates.Day, todaysDates.Hour, todaysDates.Minute, todaysDates.Second);

                            // The new stamp is written before any message is chosen, so cancelled,
                            // expired and unmatched cases also reset the timer. On the next call
                            // the elapsed time is near zero and the method returns "".
                            objUtil.WriteUserServerProfile("Popup_Time", sPopupNoti, sFailedValue);
                            // From here the variable holds the result; a Notifymsg value that
                            // matches no branch leaves it empty, so "" is returned.
                            strErrUserName = string.Empty;
                            string sTempType = string.Empty;
                            // The account state code "C" or "E" takes priority over every
                            // Notifymsg reason.
                            objUtil.CheckForCancelAccount(sFailedValue, "", ref sTempType);
                            if (sTempType == "C")
                            {
                                strErrUserName = LocalizationUtility.GetLocalizedMessage("MSG_ACCOUNT_CANC");// "This account is suspended. Please contact your administrator for more information.";
                            }
                            else if (sTempType == "E")
                            {
                                strErrUserName = LocalizationUtility.GetLocalizedMessage("MSG_ACCOUNT_EXP");// "The expiration date of your account has been reached. Please contact your administrator for license renewal instructions.";
                            }
                            else
                            {
                                // Only the display text from this call is used here, to tell
                                // whether any scheduled jobs exist; the counts it returns are not
                                // read.
                                BackupNotificaiton(false, out lbcompfile, out lbcompsize, out lbfailedfiles, out lbskippedbytes, out strDispVal);
                                // The lower-cased comparison makes this match regardless of how
                                // the returned text is cased.
                                if (strDispVal.ToLowerInvariant().Contains("no scheduled jobs"))
                                    bNoScheduledJobs = true;

                                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sFailedValue + "\\", IBWINSERVERINI, ELMERAIDRIVE, "Notifymsg", ref sNotifymsg);


                                // The notification text is cleared, then replaced by the message
                                // prefix that the day count is appended to.
                                strDispVal = String.Empty;

                                if (bNoScheduledJobs == false)
                                {
                                    strDispVal = LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_NOT_TAKEN_FOR_PAST");// "Your scheduled backup has not been taken for the past ";
                                }
                                else
                                {
                                    strDispVal = LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_NOT_TAKEN_FOR_PAST_NO_SCH_JOB");// "Your backup has not been taken for the past ";
                                }

                                if (!sNotifymsg.Equals(""))
                                {
                                    // Each reason code is compared in upper case, so the stored
                                    // value's casing does not matter.
                                    if (sNotifymsg.ToUpper() == "MISSEDBACKUP")
                                        strErrUserName = strDispVal + iFinalCount.ToString() + LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_NOT_TAKEN_FOR_PAST_DAYS");//" day(s)."
                                    else if (sNotifymsg.ToUpper() == "NOSCHEDULEJOB")
                                        strErrUserName = LocalizationUtility.GetLocalizedMessage("MSG_YOU_HAV_NOT_SCHD_ANY_JOBS");//"You have not scheduled any backup jobs.";
                                    else if (sNotifymsg.ToUpper().IndexOf("NOBACUPSETDATA_") > -1)
                                    {
                                        // The text after the "NOBACUPSETDATA_" prefix is kept as
                                        // the backup set name.
                                        sBsetData = sNotifymsg.Substring(("NOBACUPSETDATA_".Length));
                                        strErrUserName = strDispVal + iFinalCount.ToString() + LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_NOT_TAKEN_FOR_PAST_DAYS_NO_ITEMS");// " day(s). No files/folders have been selected for backup.";
                                    }
                                    else if (sNotifymsg.ToUpper() == "LOGINFAILED_CANCEL")
                                        strErrUserName = LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_ERR_ACC_CANC");//"Your account has been suspended or blocked due to security reasons.";
                                    else if (sNotifymsg.ToUpper() == "LOGINFAILED_MAINTENANCE")
                                        strErrUserName = LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_ERR_ACC_MNTC");//"Our servers are under scheduled maintenance at this time. Please try again in a little while.";
                                    else if (sNotifymsg.ToUpper() == "LOGINFAILED_BLOCKED")
                                        strErrUserName = strDispVal + iFinalCount.ToString() + LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_NOT_TAKEN_FOR_PAST_ACC_BLOCKED");//" day(s) because your account has been blocked for security reasons. Please contact your administrator for more information.";
                                    else if (sNotifymsg.ToUpper() == "LOGINFAILED_PWD_RESET")
                                        strErrUserName = strDispVal + String.Format(LocalizationUtility.GetLocalizedMessage("MSG_DAYS"), iFinalCount.ToString()) + ". " + LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_CON") + LocalizationUtility.GetLocalizedMessage("MSG_EVS_LOGIN_ERR_USER_PWD_RESET") + Environment.NewLine + Environment.NewLine + LocalizationUtility.GetLocalizedMessage("MSG_EVS_LOGIN_ERR_USER_PWD_RESET_NOTE");
                                    else if (sNotifymsg.ToUpper() == "LOGINFAILED_EXPIRE")
                                        strErrUserName = LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_ERR_ACC_EXP");//"Your account has expired. Please contact your administrator for license renewal instructions.";
                                    else if (sNotifymsg.ToUpper() == "LOCALPERMISSIONDENIED")
                                    {
                                        string sDriveLetter = string.Empty;
                                        objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref sDriveLetter);
                                        // The drive letter comes from the shared IBWINIDRIVEINI in
                                        // the common folder, not from the user's folder. The
                                        // resource path and a closing quote are appended after it.
                                        strErrUserName = LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_ERR_PERM") + sDriveLetter + ":\\" + ResourceDictionary.Resources.GetResource("StrPortablePath") + "\\'.";
                                    }
                                    else if (sNotifymsg.ToUpper() == "DRIVENOTCONNECTED")
                                    {
                                        //Added for External hardrive backup
                                        string sPortableDrive = string.Empty;
                                        // The last scheduled backup set decides which key holds
                                        // the drive: EMBLOCALBACKUPPATH for the machine set,
                                        // DISKIMGLOCALBACKUPPATH for the disk or system image
                                        // sets, and PortableDrive for any other set.
                                        objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "LastSchBkpset", ref sBsetData);
                                        if (sBsetData == "IBMachineBkset[Local]")
                                        {
                                            objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sFailedValue + "\\", IBWINSERVERINI, ELMERAIDRIVE, "EMBLOCALBACKUPPATH", ref sPortableDrive);
                                            DriveInfo driveInfo = new DriveInfo(sPortableDrive);
                                            // The string[] is passed as the params object[] array
                                            // itself, so its two entries fill the {0} and {1}
                                            // placeholders.
                                            strErrUserName = String.Format(LocalizationUtility.GetLocalizedMessage("MSG_DRIVE_NOT_CONNECTED"), new string[] { LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_TO_CONTINUE_SCH"), sPortableDrive + ":\\" });
                                        }
                                        else if (sBsetData == "IDDiskImageBkset[Local]" || sBsetData == "IDSystemImageBkset[Local]")
                                        {
                                            objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sFailedValue + "\\", IBWINSERVERINI, ELMERAIDRIVE, "DISKIMGLOCALBACKUPPATH", ref sPortableDrive);
                                            DriveInfo driveInfo = new DriveInfo(sPortableDrive);
                                            strErrUserName = String.Format(LocalizationUtility.GetLocalizedMessage("MSG_DRIVE_NOT_CONNECTED"), new string[] { LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_TO_CONTINUE_SCH"), sPortableDrive + ":\\" });
                                        }
                                        else
                                        {
                                            // This fallback reads PortableDrive from the common
                                            // IBWINIDRIVEINI, the same source as the
                                            // permission-denied case.
                                            objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref sPortableDrive);
                                            strErrUserName = String.Format(LocalizationUtility.GetLocalizedMessage("MSG_DRIVE_NOT_CONNECTED"), new string[] { LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_TO_CONTINUE_SCH"), sPortableDrive + ":\\" });
                                        }
                                    }
                                    else if (sNotifymsg.ToUpper() == "DEVICENOTCONNECTED")
                                    {
                                        string sPortableDeviceNameType = string.Empty;
                                        objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableNameAndType", ref sPortableDeviceNameType);
                                        // The stored value is split on backspace characters. The
                                        // device name is taken only when at least two parts exist;
                                        // otherwise it stays empty.
                                        string[] arSplit = sPortableDeviceNameType.Split(new char[] { '\b' }, StringSplitOptions.RemoveEmptyEntries);
                                        string sdevicename = string.Empty;
                                        if (arSplit.Length > 1)
                                            sdevicename = arSplit[0];
                                        strErrUserName = String.Format(LocalizationUtility.GetLocalizedMessage("MSG_DEVICE_NOT_CONNECTED"), new string[] { LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_TO_CONTINUE_SCH"), sdevicename });
                                    }
                                    else if (sNotifymsg.ToUpper() == "MOBILEONLY")
                                    {
                                        strErrUserName = LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_ERR") + LocalizationUtility.GetLocalizedMessage("MSG_ACCT_MOBILE_ONLY") + ".";//"Your account has been configured to backup mobile devices only.";
                                    }
                                    else if (sNotifymsg.ToUpper() == "SERVICENOTRUNNING")
                                    {
                                        // The day count goes into MSG_DAYS, followed by a blank
                                        // line and a description that names the product's stopped
                                        // service.
                                        strErrUserName = strDispVal + String.Format(LocalizationUtility.GetLocalizedMessage("MSG_DAYS"), iFinalCount.ToString()) + "\n\n" + LocalizationUtility.GetLocalizedMessage("MSG_DESCRIPTION") + String.Format(LocalizationUtility.GetLocalizedMessage("MSG_SERVICE_STOPPED"), Util.ProductName) + ".";
                                    }
                                    else if (sNotifymsg.ToUpper() == "LOGINFAILED")
                                    {
                                        string strJobName = string.Empty;
                                        // The current job name is read from a per-profile text
                                        // file whose name uses the profile name with special
                                        // characters stripped. It is inserted in lower case.
                                        objUtil.Read_File_ASCII(LOCALPATH + "\\" + IBCOMMON + "\\", "ibwincurjobname_" + Util.StripSpecialChars(Util.GetCurrentProfilename()) + ".txt", ref strJobName);
                                        strErrUserName = String.Format(LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_ERR"), strJobName.ToLowerInvariant()) + LocalizationUtility.GetLocalizedMessage("MSG_SCH_LOGIN_FAILED_GENERIC_MSG") + ".";
                                    }
                                    else if (sNotifymsg.ToUpper() == "EVS_ERR_DEVICEID_NOT_FOUND")
                                    {
                                        string strJobName = string.Empty;
                                        objUtil.Read_File_ASCII(LOCALPATH + "\\" + IBCOMMON + "\\", "ibwincurjobname_" + Util.StripSpecialChars(Util.GetCurrentProfilename()) + ".txt", ref strJobName);
                                        strErrUserName = LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_ERR") + "failed to get the device information";
                                    }
                                }
                                else
                                {
                                    // With no reason code stored, the generic missed-days text
                                    // with assistance wording is used.
                                    strErrUserName = strDispVal + iFinalCount.ToString() + LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_NOT_TAKEN_FOR_PAST_DAYS_FOR_ASSIST");
                                }
                            }
                            return strErrUserName;
                        }
                    }
                }
                // Reached when neither trigger fired, the failure stamp was not 14 characters, or
                // the hour threshold was not met.
                return "";
            }
            catch (Exception ex)
            {
                // Any parse or read failure is traced and treated as nothing to show.
                objUtil.Write_Trace("Error in Preferences.CheckforBackupError: " + ex.Message);
                return "";
            }
        }


        /// <summary>
        /// Return NoofDays for No backup
        /// </summary>
        /// <param name="strUserName">current userName.</param>
        /// <returns>int</returns>
        private int ReadNoofDaysforNotification(string strUserName)
        {
            // "0" is the starting value before the read, and any blank result is replaced below.
            string sValue = "0";
            try
            {
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "NoofDays", ref sValue);
                // A missing or blank setting means the default of 2 days.
                if (sValue.Trim() == "")
                {
                    sValue = "2";
                }
                // Clamps the value: for example, "45" becomes 30, "0" or a negative value becomes
                // 2, and "5" stays 5.
                if (Int32.Parse(Util.ConvertToType("Int32", sValue)) > 30)
                {
                    sValue = "30";
                }
                else if (Int32.Parse(Util.ConvertToType("Int32", sValue)) < 1)
                {
                    sValue = "2";
                }

                return Int32.Parse(Util.ConvertToType("Int32", sValue));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.ReadNoofDaysforNotification: " + ex.Message);
                // If the value cannot be parsed, this returns 7, not the normal default of 2.
                return 7;
            }
        }
        #endregion

        #region SCHEDULER
        /// <summary>
        /// Fills the form fields sSchedulerDateTime, sSmallDate, sBackupsetname and sDesktopName
        /// with the user's next scheduled run. The fields are passed by ref to the scheduler
        /// component.
        /// </summary>
        private void GetImmediateSchedulerData(string strSchUserName)
        {
            bool bScheduled=false;
            try
            {
                IDComponent.Scheduler.Scheduler objScheduler = new IDComponent.Scheduler.Scheduler(LOCALPATH);
                // Whether a job is scheduled comes back in a local flag that is discarded. If the
                // call throws, the fields keep whatever values they already had.
                objScheduler.GetImmediateSchedulerData(strSchUserName, objUtil, IBCOMMON, ref sSchedulerDateTime, ref sSmallDate, ref sBackupsetname, ref sDesktopName, ref bScheduled);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.GetImmediateSchedulerData: " + ex.Message);
            }
        }
        #endregion
        #region EventHandlers

        /// <summary>
        /// Replaces this window's procedure with newWndProc and stores the previous one so pUnHook
        /// can put it back.
        /// </summary>
        private void pHook()
        {
            try
            {
                // The delegate is held in a field, which keeps it from being garbage collected
                // while native code still calls through the pointer.
                int newHwndProc = Marshal.GetFunctionPointerForDelegate(newWndProc).ToInt32();
                lpPrevWndProc = SetWindowLong(this.Handle, -4, newHwndProc); // GWL_WNDPROC=-4
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.pHook: " + ex.Message);
            }
        }

        /// <summary>
        /// Restores the window procedure saved by pHook. It must not run before pHook has stored
        /// lpPrevWndProc.
        /// </summary>
        private void pUnHook()
        {
            try
            {
                SetWindowLong(this.Handle, -4, this.lpPrevWndProc);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.pUnHook: " + ex.Message);
            }
        }

        /// <summary>
        /// The only visible effect is opening the progress window when bShowBalloon is true; the
        /// mouse-move handler passes false.
        /// </summary>
        private void notifyIconTray_Progress(bool bShowBalloon)
        {
            try
            {
                string strValue = string.Empty;
                if (!frmProgress.Visible)
                {
                    int backuptoexec = (int)dt_struct.dwData;
                }
                if (bShowBalloon)
                    ShowSchProgress();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.notifyIconTray_Progress: " + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the tooltip on every pointer move over the tray icon. The first matching
        /// condition wins, and goto ShowToolTip skips the rest, including hiding the progress
        /// window.
        /// </summary>
        private void notifyIconTray_MouseMove(object sender,
                MouseEventArgs e)
        {
            string sIBStatus = string.Empty;
            string sTraytooltip = string.Empty;
            string sTemp = string.Empty;
            try
            {
                notifyIconTray_Progress(false);

                #region S3/UAT account service restart wording
                // A stopped-service flag with the service executable not running gives restart
                // steps. With the executable running, a not-working message is shown instead.
                if (ServiceStopped == true && IDComponent.Utility.Util.IsExeRunning(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("SERVICEEXE"), false) == false)
                {
                    brivedorTrayToolTipText = string.Format(LocalizationUtility.GetLocalizedMessage("MSG_SERVICE_NOT_RUNNING"), Util.ProductName) +
                    " To restart, follow the steps:\n\n" +
                    $"1. Open the Service Control Manager (SCM) \n" +
                    $"2. Locate '{IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ServiceDisplayName")}' in SCM \n" +
                    $"3. Right-click and choose 'Start'";

                    goto ShowToolTip;
                }
                else if (ServiceStopped && IDComponent.Utility.Util.IsExeRunning(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("SERVICEEXE"), false) == true)
                {
                    brivedorTrayToolTipText = LocalizationUtility.GetLocalizedMessage("MSG_SERVICE_NOT_WORKING");
                    goto ShowToolTip;
                }
                #endregion
                #region Quota Exceeded wording
                // The quota message outranks any job or schedule state.
                if (IniParams.ContainsKey("QUOTALIMIT") && IniParams["QUOTALIMIT"] == "1")
                {
                    brivedorTrayToolTipText = LocalizationUtility.GetLocalizedMessage("MSG_QUOTA_EXCEEDED");
                    goto ShowToolTip;
                }
                #endregion
                #region Schedule job in progress
                // While a scheduled job runs, the tooltip shows progress, or a paused message when
                // PauseStatus is "1".
                if (CheckforSchduleBackupStatus())
                {
                    brivedorTrayToolTipText = LocalizationUtility.GetLocalizedMessage("MSG_SCHJOB_PRGS");
                    string sPauseStatus = string.Empty;
                    if (IniParams.ContainsKey("PauseStatus"))
                        if (IniParams["PauseStatus"] == "1")
                            brivedorTrayToolTipText = LocalizationUtility.GetLocalizedMessage("MSG_BKP_PAUSE");
                    goto ShowToolTip;
                }
                #endregion
                // Any non-empty job status text is used as-is and ends the chain.
                sIBStatus = GetSchedulejobStatus();
                if (!sIBStatus.Trim().Equals(""))
                {
                    sTraytooltip = sIBStatus;
                    brivedorTrayToolTipText = sTraytooltip;
                    goto ShowToolTip;
                }
                #region next schejob in Progress or Last backup date
                // If this returns "", brivedorTrayToolTipText keeps its earlier value, which is
                // then shown.
                sIBStatus = GetNextImmediateSchedulerData(sUserName);
                // This re-checks the job state after the next-schedule lookup, in case a job
                // started in between. Like the earlier check, it reads PauseStatus only when
                // the key is present.
                if (CheckforSchduleBackupStatus())
                {
                    sIBStatus = LocalizationUtility.GetLocalizedMessage("MSG_SCHJOB_PRGS");
                    string sPauseStatus = string.Empty;
                    if (IniParams.ContainsKey("PauseStatus") && IniParams["PauseStatus"] == "1")
                        sIBStatus = LocalizationUtility.GetLocalizedMessage("MSG_BKP_PAUSE");
                    brivedorTrayToolTipText = sIBStatus;
                    goto ShowToolTip;
                }
                #endregion
                // This is reached only when no job is running, so any visible progress window is
                // hidden. The hide runs on the form's own thread when called from elsewhere.
                strBalloonTipText = string.Empty;
                if (frmProgress.InvokeRequired)
                {
                    frmProgress.Invoke(new MethodInvoker(delegate ()
                    {
                        if (frmProgress.Visible)
                            frmProgress.Hide();
                    }));
                }
                else
                {
                    if (frmProgress.Visible)
                        frmProgress.Hide();
                }

                #region Next schejob status or Last backupdate
                if (!sIBStatus.Trim().Equals(""))
                {
                    sTemp = sIBStatus;
                    // Next-schedule text is shown unless it contains the no-scheduled-jobs
                    // message. In that case, the last backup text is preferred when it is
                    // non-empty.
                    if (sTemp.IndexOf(LocalizationUtility.GetLocalizedMessage("MSG_NO_SCH_JOBS")) < 0)
                    {
                        sTraytooltip = sIBStatus;
                        brivedorTrayToolTipText = sTraytooltip;
                    }
                    else
                    {
                        sIBStatus = GetLastBackup(sUserName);
                        if (!sIBStatus.Trim().Equals(""))
                        {
                            sTraytooltip = sIBStatus;
                            brivedorTrayToolTipText = sTraytooltip;
                        }
                        else
                        {
                            sTraytooltip = sTemp;
                            brivedorTrayToolTipText = sTraytooltip;
                        }
                    }
                }
                #endregion
            ShowToolTip:
                if (IDRIVEAPPLICATION == 1)
                {
                    // An empty tooltip falls back to strPortable.
                    brivedorTrayToolTipText = !string.IsNullOrEmpty(brivedorTrayToolTipText) ? brivedorTrayToolTipText : strPortable;
                }
                else
                {
                    brivedorTrayToolTipText = !string.IsNullOrEmpty(brivedorTrayToolTipText) ? brivedorTrayToolTipText : strPortable;
                }
                #region SetNotifyText
                SetNotifyIconText(brivedorTrayToolTipText);
                #endregion
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.notifyIconTray_MouseMove: " + ex.Message);
            }
        }

        /// <summary>
        /// Sets the tray tooltip by writing NotifyIcon's private text field, bypassing the length
        /// check of the public Text setter. A null text, or a missing private member that makes
        /// reflection return null, throws and is traced.
        /// </summary>
        public void SetNotifyIconText(string text)
        {
            try
            {
                // Text of 128 or more characters is cut to 124 plus "...", which is 127; for
                // example, 200 characters become 127.
                if (text.Length >= 128)
                    text = text.Substring(0, 124) + "...";
                Type t = typeof(NotifyIcon);
                System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                t.GetField("text", hidden).SetValue(notifyIconTray, text);
                // The change is pushed to the shell only when the icon is already added. Otherwise
                // the stored text is used once the icon is added.
                if ((bool)t.GetField("added", hidden).GetValue(notifyIconTray))
                    t.GetMethod("UpdateIcon", hidden).Invoke(notifyIconTray, new object[] { true });
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SetNotifyIconText : " + ex.ToString());
            }
        }

        /// <summary>
        /// Brings the progress window to the front on its own thread. Invoke blocks the caller
        /// until this is done, and nothing happens when frmProgress is null.
        /// </summary>
        private void ShowSchProgress()
        {
            try
            {
                string strScheduleMode = string.Empty;
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "SchBackupMode", ref strScheduleMode);
                if (frmProgress != null)
                {
                    string sTempSyncEnabled = string.Empty;
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sUserName + "\\", IBWINSERVERINI, "Sync", "SyncEnabled", ref sTempSyncEnabled);
                    if (frmProgress.InvokeRequired)
                    {
                        frmProgress.Invoke(new MethodInvoker(delegate ()
                        {
                            bShowBallon = false;
                            // TopMost is turned on and then off, so the window is raised above
                            // other windows once without staying pinned on top.
                            frmProgress.TopMost = true;
                            frmProgress.Show();
                            // Show command 1 displays the window in its normal state, which also
                            // restores it if it was minimized.
                            ShowWindow((int)frmProgress.Handle, 1);
                            SetForegroundWindow((int)frmProgress.Handle);
                            frmProgress.TopMost = false;
                        }));
                    }
                    else
                    {
                        bShowBallon = false;
                        frmProgress.TopMost = true;
                        frmProgress.Show();
                        ShowWindow((int)frmProgress.Handle, 1);
                        SetForegroundWindow((int)frmProgress.Handle);
                        frmProgress.TopMost = false;
                    }
                }

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.ShowSchProgress: " + ex.Message);
            }
        }
        /// <summary>
        /// Balloon Tip Clicked.
        /// Brings up a progress form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void notifyIconTray_BalloonTipClicked(object sender, EventArgs e)
        {
            try
            {
                // The progress window opens only if the click-details text appears after the first
                // character of the balloon text; a match at position 0 is ignored.
                if (notifyIconTray.BalloonTipText.IndexOf(LocalizationUtility.GetLocalizedMessage("MSG_CLICK_DETAILS")) > 0)
                {
                    //Click on details.
                    ShowSchProgress();
                }
                // The balloon is marked as gone after every click, whether or not the progress
                // window was opened.
                bBallonVisible = false;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.notifyIconTray_BalloonTipClicked: " + ex.Message);
            }
        }

        #endregion

    }
}
