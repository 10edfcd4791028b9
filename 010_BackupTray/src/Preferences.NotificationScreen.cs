/*
 * Builds and shows the notification that summarizes one user's backup or restore run. The method
 * reads two values from the user's profile INI: the last scheduled backup set type, which decides
 * whether the run counts as local, and a pending error code. It then picks a localized message for
 * that code and passes it, along with the four run counters, to the notification form through
 * SetErrorMessage and InitialPanelSettings. Control first splits on whether every counter is zero,
 * then on the error code. After that it clears the stored code and raises the status form. Any
 * exception is traced and swallowed.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;











namespace BackupTray
{
    public partial class Preferences : System.Windows.Forms.Form
    {
        /// <summary>
        /// The four counters and strNextTransferTime are passed unchanged to every
        /// InitialPanelSettings call. OpType is used only as lower-cased text in the login,
        /// schedule and account messages. bQuotaExceededMessage is a value parameter that every
        /// path reassigns before calling InitialPanelSettings, so the value the caller passes never
        /// reaches the form. A null frmNotify throws at SetUserName and ends in the catch below.
        /// </summary>
        private void ShowBackupNotificationScreen(ref DesktopNotify frmNotify, string strUserName, Int64 nTotCnt, Int64 nTotSyncCnt, Int64 nTotErrCnt, Int64 nTotBkdCnt, string strNextTransferTime, string OpType, bool bQuotaExceededMessage)
        {
            // Any failure in the body lands in the single catch at the end, which skips everything
            // after the failing line. That includes a profile read, an unusable drive value, or a
            // null OpType. In every such case the final ErrMsg reset and the showing of the status
            // form do not happen.
            try
            {
                // A missing name or the literal "0" ends the call at once. This return also skips
                // the ErrMsg reset near the end, so any stored code stays in the profile for the
                // next call.
                if (string.IsNullOrEmpty(strUserName) || strUserName == "0")
                    return;

                // Filled from the LastSchBkpset key. Besides feeding the isLocalBackup test, it is
                // compared exactly with "IBMachineBkset[Local]" in the DRIVENOTCONNECTED branch.
                string strBackupsetType = string.Empty;
                // isLocalBackup has two effects. It picks the MSG_LOG_OPTYPE_16 label instead of
                // MSG_LOG_OPTYPE_1 in several backup messages, and it stops a quota hit from
                // producing the quota error in the fallback branches.
                bool isLocalBackup = false;

                // Reads LastSchBkpset from IBWINIDRIVEINI in the LOCALPATH + IBCOMMON folder under
                // ELMERAIDRIVE. The same file and section also supply ErrMsg, PortableDrive and
                // PortableNameAndType further down.
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "LastSchBkpset", ref strBackupsetType);
                // Either test marks the run as local: the type lookup for the trimmed user name
                // returning LocalMachine, or a suffix check. The suffix check lowers the value
                // first, so "IBMachineBkset[Local]" and "X[LOCAL]" both end with "[local]" and set
                // the flag even when the lookup says otherwise.
                if (objUtil.GetBackupsetType(strBackupsetType, strUserName.Trim()) == IDComponent.Utility.BackupSetType.LocalMachine
                    || strBackupsetType.ToLowerInvariant().EndsWith("[local]"))
                {
                    // Set once here and never changed afterwards, so every branch below sees the
                    // same answer.
                    isLocalBackup = true;
                }
                // Runs on every path past the early return and before any message or layout is
                // chosen, so both the error and the summary layouts get the user name.
                frmNotify.SetUserName(strUserName);
                // All four counters at zero, for example 0/0/0/0, selects the first chain. It
                // alone handles NOBACUPSETDATA, NORESTORESETDATA, the drive, device, permission
                // and machine codes. A single nonzero counter, such as nTotErrCnt = 3, selects the
                // second chain. That chain alone handles UNEXPECTEDERR and the OPRCANCEL_
                // variants.
                if (nTotCnt == 0
                    && nTotSyncCnt == 0
                    && nTotErrCnt == 0
                    && nTotBkdCnt == 0)
                {
                    // Starts empty; the != "" test after the read decides whether a code is
                    // pending.
                    string strErrMsg = ""; // GUI_BUG

                    // ErrMsg holds the pending error code. In this chain every comparison is made
                    // after ToUpper, so the stored casing does not matter.
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "ErrMsg", ref strErrMsg);
                    // With no stored code, control goes to the else far below, where only the
                    // upgrade flag and the quota test choose the layout.
                    if (strErrMsg != "")
                    {
                        // The code is matched exactly as spelled in this literal, so the stored
                        // value must use the same spelling. GetMsg joins MSG_BKP_ERR_NO_FILES with
                        // an operation label. The label is MSG_LOG_OPTYPE_16 for a local run and
                        // MSG_LOG_OPTYPE_1 otherwise.
                        if (strErrMsg.ToUpper() == "NOBACUPSETDATA") //PR-7.13
                        {
                            if (isLocalBackup)
                                frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                    UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKP_ERR_NO_FILES"),
                                    UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_16")));//PR-7.13
                            else
                                frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                    UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKP_ERR_NO_FILES"),
                                    UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_1")));
                            // This if/else leaves bQuotaExceededMessage equal to
                            // IsShowUpgrade(strUserName, false). The same pair recurs in almost
                            // every branch, and the flag becomes the seventh argument of
                            // InitialPanelSettings.
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // The key "errornotification" selects the error layout. The counters
                            // and next transfer time are still passed even though all four
                            // counters are zero here. In this chain the last argument is false,
                            // except for IBMACHINEBKSETERR, MOBILEONLY, SERVICENOTRUNNING, the EVS
                            // codes, DRIVE_NOT_CONNECTED and the quota error, which pass true.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "NORESTORESETDATA")
                        {
                            // A restore with no files uses one localized text with no operation
                            // label, so isLocalBackup has no effect on this message.
                            frmNotify.SetErrorMessage(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_RST_ERR_NO_FILES"));
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // Same layout call as the backup no-data case; the two differ only in
                            // the message set just before.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "PVTKEYMISMATCH" || strErrMsg.ToUpper() == "PVTKEYMISMATCH_RST")
                        {
                            // The two key-mismatch codes share the flag and layout call below. The
                            // plain code uses the backup text plus the local or online label,
                            // while the _RST code uses a fixed restore text.
                            if (strErrMsg.ToUpper() == "PVTKEYMISMATCH")
                            {
                                // The label choice mirrors the no-data case: MSG_LOG_OPTYPE_16
                                // when local, MSG_LOG_OPTYPE_1 otherwise.
                                if (isLocalBackup)
                                    frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                        UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_BKPOP_REASON_PVTENC_FAIL"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_16")));//PR-7.13
                                else
                                    frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                        UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_BKPOP_REASON_PVTENC_FAIL"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_1")));
                            }
                            else if (strErrMsg.ToUpper() == "PVTKEYMISMATCH_RST")
                            {
                                // The restore text needs no GetMsg call because nothing is
                                // inserted into it.
                                frmNotify.SetErrorMessage(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_RESTOP_REASON_PVTENC_FAIL"));
                            }
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // The last argument stays false for key mismatches, as for the no-data
                            // codes.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "OPRCANCEL" || strErrMsg.ToUpper() == "OPRCANCEL_RST")
                        {
                            // The cancel codes follow the same backup/restore split with the
                            // OP_CANCEL texts. In this chain the test uses ToUpper, so a
                            // lower-case stored "oprcancel" still matches.
                            if (strErrMsg.ToUpper() == "OPRCANCEL")
                            {
                                // The local flag only changes the operation label inserted by
                                // GetMsg; the cancel reason text is the same.
                                if (isLocalBackup)
                                    frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                        UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_BKPOP_REASON_OP_CANCEL"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_16")));//PR-7.13
                                else
                                    frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                        UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_BKPOP_REASON_OP_CANCEL"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_1")));
                            }
                            else if (strErrMsg.ToUpper() == "OPRCANCEL_RST")
                            {
                                // The restore cancel text is shown as stored, with no label.
                                frmNotify.SetErrorMessage(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_RESTOP_REASON_OP_CANCEL"));
                            }
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // The cancel codes use the same error layout as the key mismatches,
                            // with false as the last argument.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "UNAMEPSWMISMATCH" || strErrMsg.ToUpper() == "UNAMEPSWMISMATCH_RST")
                        {
                            // The user name and password mismatch codes repeat the pattern with
                            // the UIDPWD_MISMATCH texts: backup with a label, restore without.
                            if (strErrMsg.ToUpper() == "UNAMEPSWMISMATCH")
                            {
                                // MSG_LOG_OPTYPE_16 versus MSG_LOG_OPTYPE_1 again follows
                                // isLocalBackup.
                                if (isLocalBackup)
                                    frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                        UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_BKPOP_REASON_UIDPWD_MISMATCH"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_16")));//PR-7.13
                                else
                                    frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                        UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_BKPOP_REASON_UIDPWD_MISMATCH"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_1")));
                            }
                            else if (strErrMsg.ToUpper() == "UNAMEPSWMISMATCH_RST")
                            {
                                // Restore mismatches take the fixed RESTOP text.
                                frmNotify.SetErrorMessage(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_RESTOP_REASON_UIDPWD_MISMATCH"));
                            }
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // The layout matches the other credential and cancel codes.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "LOGINFAILED_CANCEL")
                        {
                            // The account-cancelled text is formatted with OpType in lower case.
                            // OpType must be non-null in every LOGINFAILED branch, or
                            // ToLowerInvariant throws and the catch ends the call without showing
                            // anything.
                            frmNotify.SetErrorMessage(string.Format(
                                UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHBKPRST_ERR_ACC_CANC"),
                                OpType.ToLowerInvariant()));
                            // The flag is forced off instead of taken from IsShowUpgrade. In each
                            // chain only LOGINFAILED_CANCEL and LOGINFAILED_EXPIRE do this.
                            bQuotaExceededMessage = false;
                            // The flag was forced off just above, so this call always receives
                            // false as its seventh argument.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "LOGINFAILED_MAINTENANCE")
                        {
                            // Unlike the cancelled and expired codes, the maintenance code keeps
                            // the IsShowUpgrade result for the flag.
                            frmNotify.SetErrorMessage(string.Format(
                                UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHBKPRST_ERR_ACC_MNTC"),
                                OpType.ToLowerInvariant()));
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "LOGINFAILED_BLOCKED")
                        {
                            // The blocked-account text is formatted with the lower-cased OpType,
                            // like the other account texts.
                            frmNotify.SetErrorMessage(string.Format(
                                    UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHBKPRST_ERR_ACC_BLOCKED"),
                                    OpType.ToLowerInvariant()));
                            // The upgrade flag is computed normally for blocked accounts.
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "LOGINFAILED_PWD_RESET")
                        {
                            // Three localized texts are joined, with two line breaks before the
                            // note, and the result is formatted once with OpType. A {0}
                            // placeholder in any of the three parts therefore receives the
                            // lower-cased operation name.
                            frmNotify.SetErrorMessage(string.Format(
                                    UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_CON") +
                                    UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_EVS_LOGIN_ERR_USER_PWD_RESET") +
                                    Environment.NewLine + Environment.NewLine +
                                    UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_EVS_LOGIN_ERR_USER_PWD_RESET_NOTE"),
                                    OpType.ToLowerInvariant()));
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // The password-reset case uses the same error layout with false as the
                            // last argument.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "LOGINFAILED_EXPIRE")
                        {
                            // The expired-account text takes OpType like the other account texts;
                            // the flag is then forced off, as for a cancelled account.
                            frmNotify.SetErrorMessage(string.Format(
                                UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHBKPRST_ERR_ACC_EXP"),
                                OpType.ToLowerInvariant()));
                            bQuotaExceededMessage = false;
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "LOGINFAILED")
                        {
                            // The generic login failure is MSG_SCHBKP_ERR formatted with OpType,
                            // then MSG_SCH_LOGIN_FAILED_GENERIC_MSG and a final period. Each test
                            // is an exact equality, so checking LOGINFAILED after the LOGINFAILED_
                            // codes does not change which branch wins.
                            string strMsg = string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_ERR"), OpType.ToLowerInvariant()) + UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCH_LOGIN_FAILED_GENERIC_MSG") + ".";
                            frmNotify.SetErrorMessage(strMsg);
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "SCH_DISABLED")
                        {
                            // The disabled-schedule text inserts the lower-cased OpType through
                            // GetMsg rather than string.Format, which the login texts use.
                            frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_DISABLE_SCH_JOB"), OpType.ToLowerInvariant()));
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "LOCALPERMISSIONDENIED")
                        {
                            // Declared locally, so it does not share a value with the variable of
                            // the same name in the drive branch below.
                            string stPortableDrive = string.Empty;
                            // PortableDrive holds a drive letter in the shared INI. The permission
                            // message below turns it into a root path.
                            objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref stPortableDrive);
                            // The text ends with the drive root, the StrPortablePath resource and
                            // the three characters backslash, quote, period. For a stored F it
                            // ends F:\ then the resource value then \'.
                            frmNotify.SetErrorMessage(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_ERR_PERM") +
                                stPortableDrive + @":\" + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("StrPortablePath") + @"\'.");
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "DRIVENOTCONNECTED")
                        {
                            // The drive source depends on an exact, case-sensitive comparison with
                            // "IBMachineBkset[Local]". This test is stricter than isLocalBackup,
                            // so a type that only differs in case takes the else path.
                            string stPortableDrive = string.Empty, strMsg = string.Empty;
                            if (strBackupsetType == "IBMachineBkset[Local]")//PR-7.13
                            {
                                // For that set type the path comes from EMBLOCALBACKUPPATH in the
                                // per-user IBWINSERVERINI, which sits in a subfolder named after
                                // strUserName.
                                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + @"\" + strUserName + @"\", IBWINSERVERINI, ELMERAIDRIVE, "EMBLOCALBACKUPPATH", ref stPortableDrive);
                                // DriveInfo reduces the stored value to a drive, and drive.Name is
                                // that drive's root, such as E:\ for a value on drive E. An empty
                                // or invalid value makes the constructor throw, and the outer
                                // catch then skips the notification.
                                DriveInfo drive = new DriveInfo(stPortableDrive);
                                strMsg = string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_DRIVE_NOT_CONNECTED"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_TO_CONTINUE_SCH"), drive.Name);
                            }
                            else
                            {
                                // Other set types store only a letter in PortableDrive, so the
                                // root is built by hand: a stored F becomes F:\ in the message.
                                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref stPortableDrive);
                                strMsg = string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_DRIVE_NOT_CONNECTED"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_TO_CONTINUE_SCH"), string.Format(@"{0}:\", stPortableDrive));
                            }
                            // Both paths produce the same MSG_DRIVE_NOT_CONNECTED text, with
                            // MSG_UNABLE_TO_CONTINUE_SCH as its first argument and the root as its
                            // second.
                            frmNotify.SetErrorMessage(strMsg);
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // The drive case keeps false as the last layout argument.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "DEVICENOTCONNECTED")//PR-7.13
                        {
                            string stPortableDrive = string.Empty, strMsg = string.Empty;
                            // Reads the combined device name and type string from the shared INI
                            // into the same local variable name used for drives.
                            objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableNameAndType", ref stPortableDrive);
                            //Name and type added with an \b inside INI File
                            string[] strDeviceNameAndType = stPortableDrive.Split(new char[] { (char)8 }, StringSplitOptions.RemoveEmptyEntries);
                            string strDeviceName = string.Empty;
                            // The name is used only when the split gives at least two parts.
                            // "Phone" + (char)8 + "MTP" splits into "Phone" and "MTP" and gives
                            // "Phone". A value with no separator, or one that starts with it,
                            // yields one part, so the message gets an empty name.
                            if (strDeviceNameAndType.Length > 1)
                                strDeviceName = strDeviceNameAndType[0];
                            // The device message is formatted like the drive message, with the
                            // device name in place of a drive root.
                            strMsg = string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_DEVICE_NOT_CONNECTED"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_TO_CONTINUE_SCH"), strDeviceName);//PR-7.13
                            frmNotify.SetErrorMessage(strMsg);
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // The device case also passes false as the last argument.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "IBMACHINEBKSETERR")
                        {
                            // This code sets no message text; it only computes the flag and
                            // selects the error layout.
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // IBMACHINEBKSETERR is the first code in this chain whose layout call
                            // passes true as the last argument.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, true);
                        }
                        else if (strErrMsg.ToUpper() == "MOBILEONLY")//PR-7.13
                        {
                            // The text is the schedule error prefix followed by the mobile-only
                            // account text, joined without formatting.
                            frmNotify.SetErrorMessage(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_ERR") + UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_ACCT_MOBILE_ONLY"));
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // The mobile-only case passes true as the last argument.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, true);
                        }
                        else if (strErrMsg.ToUpper() == "MISSEDBACKUP")
                        {
                        }
                        else if (strErrMsg.ToUpper() == "SERVICENOTRUNNING")
                        {
                            // Builds a multi-line message. It starts with the stopped-service text
                            // formatted with ProductName. Fixed English restart steps follow, and
                            // they name the service through the ServiceDisplayName resource
                            // filling {0} in a separate string.Format.
                            frmNotify.SetErrorMessage(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_ERR") +
                                                        string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SERVICE_STOPPED"), IDComponent.Utility.Util.ProductName) +
                                                        "\n\n" +
                                                        "To restart, follow the steps:" + "\n\n" +
                                                        string.Format("1. Open the Service Control Manager (SCM) \n" +
                                                        "2. Locate '{0}' in SCM \n" +
                                                        "3. Right-click and choose 'Start'", IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ServiceDisplayName"))
                                                        ); // GUI_BUG                            
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // In this chain the service-stopped case passes true; the second chain
                            // passes false for the same code.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, true);
                        }
                        else if (strErrMsg.ToUpper() == "EVS_ERR_DEVICEID_INVALID")
                        {
                            // A fixed English reason is appended directly to the localized
                            // schedule error prefix.
                            frmNotify.SetErrorMessage(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_ERR") + "failed to get the device information");
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, true);
                        }
                        else if (strErrMsg.ToUpper() == "DRIVE_NOT_CONNECTED")//PR-7.15.1
                        {
                            // DRIVE_NOT_CONNECTED, with underscores, is a separate code from
                            // DRIVENOTCONNECTED above. It shows a fixed English note without any
                            // drive name.
                            frmNotify.SetErrorMessage("Note: Files / folders may not be considered for backup if the selected drives are disconnected");
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, true);
                        }
                        else if (strErrMsg.ToUpper() == "EVS_LOGIN_ERR_UNAUTH_USER") // PR-7.15
                        {
                            // Both EVS codes take their prefix from LocalizationResourceManager
                            // rather than the LocalizationUtility used elsewhere, and append a
                            // fixed English reason.
                            frmNotify.SetErrorMessage(IDComponent.Localization.LocalizationResourceManager.GetLocalizedMessage("MSG_UNABLE_TO_CONTINUE_SCH") + "Unexpected error.");
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, true);
                        }
                        else if (strErrMsg.ToUpper() == "EVS_ERR_DEVICEID_NOT_FOUND") // PR-7.15
                        {
                            // The device-replacement reason is fixed English text added to the
                            // same localized prefix.
                            frmNotify.SetErrorMessage(IDComponent.Localization.LocalizationResourceManager.GetLocalizedMessage("MSG_UNABLE_TO_CONTINUE_SCH") + "This computer has been replaced by another computer.");
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // Both EVS codes pass true as the last argument, in both chains.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, true);
                        }
                        else
                        {
                            // Any stored code not listed above ends up here and is handled like an
                            // empty code: only the quota test chooses the layout.
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // CheckforQuotaExceed is evaluated first and runs even for local runs;
                            // its result counts only when isLocalBackup is false. A hit shows the
                            // quota-abort text on the error layout with true. Otherwise the normal
                            // "desktopnotification" summary is shown with false.
                            if (CheckforQuotaExceed(strUserName) && !isLocalBackup) // PR-7.13
                            {
                                frmNotify.SetErrorMessage(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPOP_ABORTED_DUE_TO_EXCEEDED_QUOTA"));
                                frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, true);
                            }
                            else
                                frmNotify.InitialPanelSettings(@"desktopnotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        // Clears the stored code once it has been dispatched, so the next
                        // notification does not report it again.
                        objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "ErrMsg", "");
                    }
                    else
                    {
                        // With no stored code, this path matches the unmatched-code fallback
                        // exactly, except that there is no ErrMsg write inside it.
                        if (!IsShowUpgrade(strUserName, false))
                        {
                            bQuotaExceededMessage = false;
                        }
                        else
                        {
                            bQuotaExceededMessage = true;
                        }
                        // A non-local run over quota still gets the error layout even though no
                        // code was stored.
                        if (CheckforQuotaExceed(strUserName) && !isLocalBackup) // PR-7.13
                        {
                            frmNotify.SetErrorMessage(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPOP_ABORTED_DUE_TO_EXCEEDED_QUOTA"));
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, true);
                        }
                        else
                        {
                            // The normal summary is the only layout passed "desktopnotification",
                            // and it always passes false as the last argument.
                            frmNotify.InitialPanelSettings(@"desktopnotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                    }
                }
                else //PR-7.13
                {
                    // Second chain, for runs with at least one nonzero counter. It reads the same
                    // ErrMsg key but recognizes a different set of codes.
                    string strErrMsg = ""; // GUI_BUG
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "ErrMsg", ref strErrMsg);
                    if (strErrMsg != "")
                    {
                        // UNEXPECTEDERR exists only in this chain and always uses the online label
                        // MSG_LOG_OPTYPE_1, whatever isLocalBackup says.
                        if (strErrMsg.ToUpper() == "UNEXPECTEDERR")//PR-7.13
                        {
                            frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_BKP_UNEXP_ERR"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_1")));
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // The unexpected-error case passes false as the last argument.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "PVTKEYMISMATCH" || strErrMsg.ToUpper() == "PVTKEYMISMATCH_RST")
                        {
                            // Same split as in the first chain: the backup code gets a label
                            // chosen by isLocalBackup, and the restore code gets a fixed text.
                            if (strErrMsg.ToUpper() == "PVTKEYMISMATCH")
                            {
                                if (isLocalBackup)
                                    frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                        UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_BKPOP_REASON_PVTENC_FAIL"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_16")));
                                else
                                    frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                        UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_BKPOP_REASON_PVTENC_FAIL"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_1")));
                            }
                            else if (strErrMsg.ToUpper() == "PVTKEYMISMATCH_RST")
                            {
                                // The restore key-mismatch text has no inserted label.
                                frmNotify.SetErrorMessage(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_RESTOP_REASON_PVTENC_FAIL"));
                            }
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // The key-mismatch layout passes false in both chains.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg == "OPRCANCEL" || strErrMsg == "OPRCANCEL_RST")
                        {
                            // This test compares the stored string directly, without ToUpper, so
                            // only the exact upper-case OPRCANCEL or OPRCANCEL_RST matches. A
                            // differently cased value falls through to the fallback at the end of
                            // this chain.
                            if (strErrMsg == "OPRCANCEL")
                            {
                                if (isLocalBackup)
                                    frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                        UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_BKPOP_REASON_OP_CANCEL"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_16")));
                                else
                                    frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                        UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_BKPOP_REASON_OP_CANCEL"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_1")));
                            }
                            else if (strErrMsg == "OPRCANCEL_RST")
                            {
                                // The restore cancel text is used as stored.
                                frmNotify.SetErrorMessage(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_RESTOP_REASON_OP_CANCEL"));
                            }
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // The cancel layout passes false, as in the first chain.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }

                            // PR-7.13 (v3.0)
                        else if (strErrMsg.ToUpper() == "OPRCANCEL_VERIFYBACKUPSETNOW")
                        {
                            // The OPRCANCEL_ reason codes from here on exist only in this chain,
                            // and each inserts the online label MSG_LOG_OPTYPE_1. The earlier
                            // plain OPRCANCEL test cannot capture them because it requires exact
                            // equality.
                            frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_BKPOP_REASON_BACKUPSETVERIFYNOWCLICKED"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_1")));
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "OPRCANCEL_EXCLUDELISTCHANGED")
                        {
                            // A changed exclude list uses its own reason text with the same label
                            // and layout.
                            frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_BKPOP_REASON_EXCLUDELISTCHANGED"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_1")));
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "OPRCANCEL_FORCERESTART")
                        {
                            // A forced restart gets its own reason text with the same label and
                            // layout.
                            frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_BKPOP_REASON_OP_FORCERESTART"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_1")));
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "OPRCANCEL_DEVICEID_NOT_FOUND")
                        {
                            // A missing device id inside a running backup is reported with
                            // OP_DEVICEID_NOT_FOUND. This differs from the
                            // EVS_ERR_DEVICEID_NOT_FOUND code further down.
                            frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_BKPOP_REASON_OP_DEVICEID_NOT_FOUND"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_1")));
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }

                        else if (strErrMsg == "UNAMEPSWMISMATCH" || strErrMsg == "UNAMEPSWMISMATCH_RST")
                        {
                            // As with OPRCANCEL here, the credential codes are matched
                            // case-sensitively, without ToUpper.
                            if (strErrMsg == "UNAMEPSWMISMATCH")
                            {
                                if (isLocalBackup)
                                    frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                        UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_BKPOP_REASON_UIDPWD_MISMATCH"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_16")));
                                else
                                    frmNotify.SetErrorMessage(IDComponent.Utility.Util.GetMsg(
                                        UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_BKPOP_REASON_UIDPWD_MISMATCH"), UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOG_OPTYPE_1")));
                            }
                            else if (strErrMsg == "UNAMEPSWMISMATCH_RST")
                            {
                                // The restore credential text is fixed, with no label.
                                frmNotify.SetErrorMessage(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_PERFORM_RESTOP_REASON_UIDPWD_MISMATCH"));
                            }
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // The credential layout passes false as the last argument.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "LOGINFAILED_CANCEL")
                        {
                            // The account-cancelled handling matches the first chain: the text
                            // takes the lower-cased OpType and the flag is forced off.
                            frmNotify.SetErrorMessage(string.Format(
                                UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHBKPRST_ERR_ACC_CANC"),
                                OpType.ToLowerInvariant()));
                            bQuotaExceededMessage = false;
                            // The flag is false on this path no matter what IsShowUpgrade would
                            // return.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "LOGINFAILED_MAINTENANCE")
                        {
                            // Maintenance keeps the IsShowUpgrade result, as in the first chain.
                            frmNotify.SetErrorMessage(string.Format(
                                UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHBKPRST_ERR_ACC_MNTC"),
                                OpType.ToLowerInvariant()));
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "LOGINFAILED_EXPIRE")
                        {
                            // The expired account is handled like a cancelled one, with the flag
                            // forced off.
                            frmNotify.SetErrorMessage(string.Format(
                                UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHBKPRST_ERR_ACC_EXP"),
                                OpType.ToLowerInvariant()));
                            bQuotaExceededMessage = false;
                            // The flag is forced false here as well.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "LOGINFAILED_BLOCKED")
                        {
                            // The blocked account computes the flag normally.
                            frmNotify.SetErrorMessage(string.Format(
                                UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHBKPRST_ERR_ACC_BLOCKED"),
                                OpType.ToLowerInvariant()));
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "LOGINFAILED_PWD_RESET")
                        {
                            // The same three-part password-reset text as in the first chain,
                            // formatted once with the lower-cased OpType.
                            frmNotify.SetErrorMessage(string.Format(
                                    UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UNABLE_CON") +
                                    UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_EVS_LOGIN_ERR_USER_PWD_RESET") +
                                    Environment.NewLine + Environment.NewLine +
                                    UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_EVS_LOGIN_ERR_USER_PWD_RESET_NOTE"),
                                    OpType.ToLowerInvariant()));
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }

                        else if (strErrMsg.ToUpper() == "SERVICENOTRUNNING")
                        {

                            // The text is identical to the first chain's service-stopped message.
                            // Only the last layout argument differs, as noted at the panel call
                            // below.
                            frmNotify.SetErrorMessage(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHBKP_ERR") +
                                                        string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SERVICE_STOPPED"), IDComponent.Utility.Util.ProductName) +
                                                        "\n\n" +
                                                        "To restart, follow the steps:" + "\n\n" +
                                                        string.Format("1. Open the Service Control Manager (SCM) \n" +
                                                        "2. Locate '{0}' in SCM \n" +
                                                        "3. Right-click and choose 'Start'", IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ServiceDisplayName"))
                                                        ); // GUI_BUG 

                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // This chain passes false for SERVICENOTRUNNING, while the first chain
                            // passes true.
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        else if (strErrMsg.ToUpper() == "DRIVE_NOT_CONNECTED") //PR-7.15.2
                        {
                            // The fixed disconnected-drive note is the same in both chains, and so
                            // is the true last argument.
                            frmNotify.SetErrorMessage("Note: Files / folders may not be considered for backup if the selected drives are disconnected");
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, true);
                        }
                        else if (strErrMsg.ToUpper() == "EVS_LOGIN_ERR_UNAUTH_USER") //PR-7.15.2.7
                        {
                            // The EVS unauthorized-user prefix comes from
                            // LocalizationResourceManager, followed by fixed English text.
                            frmNotify.SetErrorMessage(IDComponent.Localization.LocalizationResourceManager.GetLocalizedMessage("MSG_UNABLE_TO_CONTINUE_SCH") + "Unexpected error.");
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, true);
                        }
                        else if (strErrMsg.ToUpper() == "EVS_ERR_DEVICEID_NOT_FOUND") //PR-7.15.2.7
                        {
                            // The replaced-computer text matches the first chain.
                            frmNotify.SetErrorMessage(IDComponent.Localization.LocalizationResourceManager.GetLocalizedMessage("MSG_UNABLE_TO_CONTINUE_SCH") + "This computer has been replaced by another computer.");
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, true);
                        }
                        else
                        {
                            // Unknown codes in this chain fall back to the quota test, exactly as
                            // in the first chain.
                            if (!IsShowUpgrade(strUserName, false))
                            {
                                bQuotaExceededMessage = false;
                            }
                            else
                            {
                                bQuotaExceededMessage = true;
                            }
                            // As before, CheckforQuotaExceed runs first and matters only for
                            // non-local runs. A hit selects the quota-abort text on the error
                            // layout.
                            if (CheckforQuotaExceed(strUserName) && !isLocalBackup) // PR-7.13
                            {
                                frmNotify.SetErrorMessage(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPOP_ABORTED_DUE_TO_EXCEEDED_QUOTA"));
                                frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, true);
                            }
                            else
                                frmNotify.InitialPanelSettings(@"desktopnotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                        }
                        // Clears the dispatched code for this chain.
                        objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "ErrMsg", "");
                    }
                    else
                    {
                        // A nonzero run with no stored code gets the same quota-or-summary choice
                        // as a zero run.
                        if (!IsShowUpgrade(strUserName, false))
                        {
                            bQuotaExceededMessage = false;
                        }
                        else
                        {
                            bQuotaExceededMessage = true;
                        }
                        if (CheckforQuotaExceed(strUserName) && !isLocalBackup) // PR-7.13
                        {
                            frmNotify.SetErrorMessage(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPOP_ABORTED_DUE_TO_EXCEEDED_QUOTA"));
                            frmNotify.InitialPanelSettings(@"errornotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, true);
                        }
                        else
                            frmNotify.InitialPanelSettings(@"desktopnotification", nTotCnt, nTotSyncCnt, nTotErrCnt, nTotBkdCnt, strNextTransferTime, bQuotaExceededMessage, false);
                    }
                }
                // Reached after either chain, this also clears ErrMsg on the paths where no code
                // was stored. The next call therefore starts with no pending code.
                objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "ErrMsg", "");
                // The form raised here is the frmNotifyBackupStatus field, while the settings
                // above went through the frmNotify parameter. Making it TopMost before Show brings
                // it in front of other windows.
                frmNotifyBackupStatus.TopMost = true;
                frmNotifyBackupStatus.Show();
                // DoEvents lets the form handle its pending paint and activation messages while it
                // is still topmost.
                Application.DoEvents();
                // Dropping TopMost afterwards keeps the form from staying pinned above other
                // applications.
                frmNotifyBackupStatus.TopMost = false;
            }
            catch (Exception er)
            {
                // The full exception text goes to the trace. Nothing is rethrown, so the caller
                // cannot tell whether the notification appeared or whether ErrMsg was cleared.
                objUtil.Write_Trace("Error in ShowBackupNotificationScreen, Reason: " + er.ToString());
            }
        }
    }
}
