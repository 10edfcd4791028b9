/*
 * Fetches the account's storage quota, shows it on the main form's quota progress bar and labels,
 * and saves the values in per-user profile entries. cont_GetQuota builds a GlobalOperation with
 * argument, terminate, output and error file names and runs it through ExecuteThread. It then
 * reads the output file and hands it to XMLParsing, which extracts used and total values and
 * passes them to CalculateandDisplayQuota. Whenever the output is missing or unusable,
 * QuatoFromFile redisplays values saved by an earlier run. CalculateandDisplayQuota computes the
 * percentage, picks the display text, writes QUOTALIMIT and sends it over TCPClientWrapper, while
 * the static Main_UI flags IsGetQuatoComplete and bShowQuotaExceed block overlapping runs and gate
 * the upgrade prompt. RSyncQuotaDisplay reuses the same display paths and can compute used quota
 * from a local database on a separate thread.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using Client.Forms;
using Client.Utility;

using IDComponent.Utility;
using IDComponent.AppResource;
using IDComponent.LDB;
using IDComponent.Localization;
using IDComponent.TCP;
using UserControls.Utility;

namespace Client.ClientEVSOperations 
{
    /// <summary>
    /// One instance keeps the main form reference and a success flag across calls; every UI write
    /// goes through m_MainUI, and each public entry point builds its own GlobalOperation and Util
    /// rather than sharing them through fields.
    /// </summary>
    class EVSGetQuota
    {
        /// <summary>
        /// Main form looked up by name in the constructor; if no open form has that name this stays
        /// null, and the UI calls below then throw inside their try blocks and are only traced.
        /// </summary>
        Main_UI m_MainUI;
        /// <summary>
        /// Set to true by XMLParsing when the command output has the expected markers;
        /// CalculateandDisplayQuota reads it to decide whether the over-quota block and upgrade
        /// prompt may run.
        /// </summary>
        bool bQuotaSuccess = false;
        /// <summary>
        /// Both delegate types wrap a re-call of the same method so it can be passed to
        /// Control.Invoke and run again on the form's thread.
        /// </summary>
        private delegate void valueDelegate();
        private delegate void changeLabel();
        /// <summary>
        /// Scratch field for localized strings, shared by several methods; each use assigns it
        /// before reading, so no value is meant to survive between methods.
        /// </summary>
        private string strResourceValue = "";
        /// <summary>
        /// Filled by reference from ThreadInterface; a non-empty value after a failed run is traced
        /// and checked for the encryption verification message.
        /// </summary>
        private string sVerificationCheck = "";

        #region INI file parameters declaration
        /// <summary>
        /// Profile file names and a value passed with every profile read and write, resolved from
        /// resources in the constructor; IBWINSERVERINI holds per-user quota values, IBWINIDRIVEINI
        /// holds the app-level last-run stamp.
        /// </summary>
        string IBWINSERVERINI = "";
        string IBWINIDRIVEINI = "";
        string ELMERAIDRIVE = "";
        string IBCOMMON = "";
        #endregion  

        public EVSGetQuota()
        {
            #region Getting localized INI Values
            // Sets the UI culture of whichever thread constructs the object to the user's chosen
            // language before the resource lookups below, and it stays set on that thread after
            // construction.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);
            IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            #endregion
            // Application.OpenForms looks the form up by its Name, and the as-cast gives null
            // instead of throwing when the form found is of another type.
            m_MainUI = Application.OpenForms["Main_UI"] as Main_UI;
        }

        /// <summary>
        /// Method To Perform Get Quota.
        /// </summary>
        public void cont_GetQuota(bool bQuotaFrom)
        {
            // These search and rename objects are created empty and passed only because
            // ThreadInterface takes them as arguments.
            GlobalType.SearchMethods m_SearchType = new GlobalType.SearchMethods();
            GlobalType.RenameDetail m_Renamedetails = new GlobalType.RenameDetail();

            // A new GlobalOperation per call carries every path, file name and operation setting
            // that ThreadInterface receives.
            GlobalOperation m_GlobalOp = new GlobalOperation();
            Parser objParser = new Parser();

            Util objUtil = new Util(m_GlobalOp.sLogPath, m_GlobalOp.sEXEPath);

            ExecuteThread thrExecute = new ExecuteThread();

            // Keeps the caller's original flag because bQuotaFrom may be cleared below; it later
            // decides whether Execute_Cont_Login runs, even when the time check switched the run
            // to plain getquota.
            bool bQuotaFirst = bQuotaFrom;

            if (!bQuotaFrom)
            {
                m_GlobalOp.OpType = "getquota";
            }
            else
            {
                // The time check limits getquotafrom runs by the minutes since the stored stamp.
                double iTimeDiff = -1;
                iTimeDiff = GetQutoafromTimeDifferent(m_GlobalOp.sUsername, objUtil, m_GlobalOp);
                // Example: stamp 3.5 minutes old gives 3.5, which is non-zero and below 5, so
                // getquota runs; 7 minutes gives getquotafrom. A return of 0 means no usable stamp
                // or a read error, and it also selects getquotafrom.
                if (iTimeDiff >= 5 || iTimeDiff == 0)
                {
                    m_GlobalOp.OpType = "getquotafrom";
                    Write_Trace("--quota-fromfile will be executed");
                    // Refreshes the stamp to now as month/day/year/hour/minute/second, with month
                    // and day two digits, year four digits and the time parts unpadded;
                    // GetQutoafromTimeDifferent splits it on '/' in this order.
                    objUtil.WriteUserProfile(m_GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, m_GlobalOp.sUsername + "_QuotaFrom", DateTime.Now.Month.ToString("00") + "/" + DateTime.Now.Day.ToString("00") + "/" + DateTime.Now.Year.ToString("0000") + "/" + DateTime.Now.Hour + "/" + DateTime.Now.Minute + "/" + DateTime.Now.Second);
                }
                else
                {
                    // Clearing the flag makes XMLParsing expect the getquota output format instead
                    // of the getquotafrom one.
                    bQuotaFrom = false;
                    m_GlobalOp.OpType = "getquota";
                    Write_Trace("--get-quota will be executed");
                }
            }

            string sTempArgs = "";
            // VerifyAndReassignFileName returns a file name by reference for the given prefix and
            // extension under sAppPath; sTempArgs is cleared before each later reuse so one result
            // does not carry into the next call.
            objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "Quota_Args", ".txt", ref sTempArgs);
            m_GlobalOp.sArgsFile = sTempArgs;
            m_GlobalOp.nTotRetryCount = 4;

            m_GlobalOp.pWinProcess = Process.GetCurrentProcess();

            sTempArgs = "";
            // The terminate file name includes the current user name returned by Util.CurrentUser.
            objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, @"GetQuota_term_" + Util.CurrentUser(m_GlobalOp.sAppPath), ".txt", ref sTempArgs);
            m_GlobalOp.sTerminateFile = sTempArgs;

            // Relative folder under sAppPath; the output file named by thrExecute.sOutData is read
            // from sAppPath\sLocalTemp\ after the run.
            m_GlobalOp.sLocalTemp = Util.CurrentUser(m_GlobalOp.sAppPath) + @"\IDTEMP";

            sTempArgs = "";
            objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "OutputFile_GetQuota", ".txt", ref sTempArgs);
            m_GlobalOp.sOutputLog = sTempArgs;

            sTempArgs = "";
            objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "ErrorFile_GetQuota", ".txt", ref sTempArgs);
            m_GlobalOp.sErrorLog = sTempArgs;

            try
            {
                // For IDRIVEAPPLICATION 2 or 3 the portable mode and a per-user portable path with
                // a trailing backslash are set; mode 2 with sync enabled uses sSyncUsername in the
                // path instead of sUsername.
                if (UserDetails.IDRIVEAPPLICATION == 2 || UserDetails.IDRIVEAPPLICATION == 3)
                {
                    m_GlobalOp.nPortable = UserDetails.IDRIVEAPPLICATION;
                    if (UserDetails.IDRIVEAPPLICATION == 2 && objUtil.IsSyncEnabled(m_GlobalOp.sUsername))
                        m_GlobalOp.sPortablePath = m_MainUI.GetPortablePath() + m_GlobalOp.sSyncUsername + "\\";
                    else
                        m_GlobalOp.sPortablePath = m_MainUI.GetPortablePath() + m_GlobalOp.sUsername + "\\";
                }

                // IsGetQuatoComplete is static on Main_UI, so a run started by any instance blocks
                // this one; false means a run is in progress and this call returns without doing
                // anything further.
                if (Main_UI.m_OperComplete.IsGetQuatoComplete == false)
                    return;

                // Cleared before the run and set back to true on the success path, the failure
                // path and in the catch, so a thrown exception does not leave later calls blocked.
                Main_UI.m_OperComplete.IsGetQuatoComplete = false;

                // Shows the calculating text and wait cursors before the blocking ThreadInterface
                // call.
                DisplayCalculating(objUtil, m_GlobalOp);

                // Runs the operation and returns whether it succeeded; sVerificationCheck may be
                // filled by reference with a message explaining a failure.
                bool bReturn = thrExecute.ThreadInterface(m_GlobalOp, m_SearchType, m_Renamedetails, ref sVerificationCheck, false, null);
                if (bReturn)
                {
                    string argsVal = "";
                    string stroutputcontents = "";
                    AttributeDetails attribs = new AttributeDetails();
                    // Reads the UTF-8 output; an unreadable file or empty contents fall back to
                    // QuatoFromFile, which shows the last saved values instead.
                    if (objUtil.ReadUTF8file(m_GlobalOp.sAppPath + "\\" + m_GlobalOp.sLocalTemp + "\\", thrExecute.sOutData, ref stroutputcontents, 0) == true)
                    {
                        if (stroutputcontents != "")
                        {
                            // Only when the caller originally asked for quota-from, the login
                            // routine runs with a false flag before parsing.
                            if (bQuotaFirst)
                            {
                                m_MainUI.Execute_Cont_Login(m_GlobalOp.sUsername, m_GlobalOp.sPassword, false);
                            }
                            // attribs starts as a fresh AttributeDetails and is filled by
                            // XMLParsing; if neither attribute is found, its fields keep their
                            // defaults.
                            XMLParsing(m_GlobalOp, objUtil, stroutputcontents, ref attribs, bQuotaFrom);
                        }
                        else
                            QuatoFromFile(objUtil, m_GlobalOp);
                    }
                    else
                        QuatoFromFile(objUtil, m_GlobalOp);
                    // After any successful run the retry counter and the PTRY entries are reset,
                    // whether or not the output parsed.
                    m_MainUI.nPvtRetryCnt = 0;
                    objUtil.WriteUserProfile(m_GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PTRY_" + m_GlobalOp.sUsername, "0");
                    objUtil.WriteUserProfile(m_GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PTRYTIME_" + m_GlobalOp.sUsername, "");
                }
                else
                {
                    string sTempContent = "";
                    Login LoginUI = new Login();
                    if (sVerificationCheck != "")
                    {
                        Write_Trace(sVerificationCheck);
                        // Only this exact message, compared case-insensitively, leads to the
                        // private key screen; other failure messages are traced and fall through
                        // to the prompt text below.
                        if (sVerificationCheck.ToLowerInvariant() == "encryption verification failed")
                        {
                            UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"), "", UserControls.MessageBoxFormButtons.OK);
                            objUtil.ReadUserProfile(m_GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref sTempContent);

                            // StatusKey "1", empty or null opens the private key screen with the
                            // first flag true, "0" opens it with false, and any other value only
                            // shows the message box.
                            if (sTempContent == "1" || sTempContent == "" || sTempContent == null)
                                m_MainUI.ShowPrivateKeyScreen(LoginUI, m_GlobalOp.sUsername, m_GlobalOp.sPassword, true, true);
                            else if (sTempContent == "0")
                                m_MainUI.ShowPrivateKeyScreen(LoginUI, m_GlobalOp.sUsername, m_GlobalOp.sPassword, false, true);                            
                        }
                    }
                    // The English text is the fallback when the resource is missing; percentage 0
                    // empties the progress bar.
                    strResourceValue = LocalizationUtility.GetLocalizationString("MSG_CALC_QUOTA");
                    strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Click to calculate used quota" : strResourceValue;
                    DisplayQuota(0, strResourceValue);
                }
                Main_UI.m_OperComplete.IsGetQuatoComplete = true;
            }
            catch (Exception ex)
            {
                Write_Trace("cont_GetQuota: " + ex.Message);
                Main_UI.m_OperComplete.IsGetQuatoComplete = true;
            }
        }

        /// <summary>
        /// Parses two output formats: for getquota it needs "SUCCESS" and reads totalquota and
        /// usedquota attributes; for getquotafrom it needs quota_used and files_count and takes the
        /// total from the saved TQUOTA. In both formats a non-empty, non-"0" saved EVSUSEDQUOTA
        /// replaces the parsed used value. Output without the markers falls back to QuatoFromFile,
        /// and any exception is only traced.
        /// </summary>
        private void XMLParsing(GlobalOperation m_GlobalOp, Util objUtil, string str, ref AttributeDetails attribs, bool bQuotafrom)
        {
            string strCloudusedQuota = "";
            try
            {
                if (!bQuotafrom)
                {
                    if (str.IndexOf("SUCCESS") > 0)
                    {
                        bQuotaSuccess = true;
                        #region Assigning TotalQuota

                        // Extraction takes the text between the opening totalquota=" and the next
                        // quote; e.g. totalquota="1073741824" gives "1073741824", and an empty
                        // value leaves fTotalQuota unchanged.
                        int i = str.IndexOf("totalquota=\"");
                        if (i >= 0)
                        {
                            #region Getting totalquota

                            i = i + "totalquota=\"".Length;
                            int k = str.IndexOf("\"", i);
                            String totalquota = str.Substring(i, k - i);

                            #endregion

                            if (totalquota != "")
                                attribs.fTotalQuota = totalquota;
                        }

                        #endregion

                        #region Assigning UsedQuota

                        i = 0;
                        // Same extraction for usedquota, searched from the start of the whole
                        // output again.
                        i = str.IndexOf("usedquota=\"");
                        if (i >= 0)
                        {
                            #region Getting usedquota

                            i = i + "usedquota=\"".Length;
                            int k = str.IndexOf("\"", i);
                            String usedquota = str.Substring(i, k - i);
                            #endregion
                            if (usedquota != "")
                                attribs.fUsedQuota = usedquota;
                        }

                        #endregion

                        #region Assigning UsedQuota for Cloud

                        // A saved EVSUSEDQUOTA overrides the parsed used value unless it is empty
                        // or "0".
                        objUtil.ReadUserProfile((m_GlobalOp.sLogPath + IBCOMMON) + "\\" + m_GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "EVSUSEDQUOTA", ref strCloudusedQuota);

                        if (strCloudusedQuota != "" && strCloudusedQuota != "0")
                            attribs.fUsedQuota = strCloudusedQuota;

                        #endregion

                        // The display comes first; WriteQuotaToINI then saves the used value,
                        // while the TotalSpace it writes comes from the stored TQUOTA, not from
                        // the parsed total.
                        CalculateandDisplayQuota(attribs, objUtil, m_GlobalOp);

                        WriteQuotaToINI(attribs.fUsedQuota, objUtil, m_GlobalOp);
                    }
                    else
                    {
                        QuatoFromFile(objUtil, m_GlobalOp);
                    }

                }
                else
                {
                    // Both markers must appear in the output for it to count as a quota-from
                    // result; otherwise the saved values are shown instead.
                    if (str.IndexOf("quota_used") > 0 && str.IndexOf("files_count") > 0)
                    {
                        bQuotaSuccess = true;

                        #region Assigning UsedQuota

                        int i = str.IndexOf("quota_used=\"");
                        if (i >= 0)
                        {
                            i = i + "quota_used=\"".Length;
                            int k = str.IndexOf("\"", i);
                            String usedquota = str.Substring(i, k - i);
                            // The quota_used value is a number, a space and a trailing word;
                            // everything from the last space on is dropped, so "2048 X" gives
                            // "2048". A value with no space makes Substring throw, which ends in
                            // the catch below.
                            usedquota = usedquota.Substring(0, usedquota.LastIndexOf(" "));
                            usedquota = usedquota.Trim();

                            if (usedquota != "")
                                attribs.fUsedQuota = usedquota;
                        }

                        #endregion

                        #region Assigning TotalQuota & UsedQuota

                        string strTotalQuotaFrom = "";
                        // This format gives no total, so the total shown comes only from the
                        // TQUOTA saved in the user's profile.
                        objUtil.ReadUserProfile((m_GlobalOp.sLogPath + IBCOMMON) + "\\" + m_GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "TQUOTA", ref strTotalQuotaFrom);
                        objUtil.ReadUserProfile((m_GlobalOp.sLogPath + IBCOMMON) + "\\" + m_GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "EVSUSEDQUOTA", ref strCloudusedQuota);

                        if (strTotalQuotaFrom != "")
                            attribs.fTotalQuota = strTotalQuotaFrom;

                        if (strCloudusedQuota != "" && strCloudusedQuota != "0")
                            attribs.fUsedQuota = strCloudusedQuota;
                        #endregion

                        CalculateandDisplayQuota(attribs, objUtil, m_GlobalOp);

                        WriteQuotaToINI(attribs.fUsedQuota, objUtil, m_GlobalOp);
                    }
                    else
                    {
                        QuatoFromFile(objUtil, m_GlobalOp);
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("XMLParsing: " + ex.Message);
            }

        }

        /// <summary>
        /// Method to Write quota values in INI file.
        /// </summary>
        /// <param name="usedQuota"></param>
        private void WriteQuotaToINI(string usedQuota, Util ObjUtil, GlobalOperation GlobalOp)
        {
            string totalQuota = "";
            try
            {
                // The raw used value goes to USPACEBYTES first, then whole megabytes to UsedSpace.
                ObjUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "USPACEBYTES", usedQuota);
                long oneMBytes = 1024 * 1024;
                // Integer division truncates: 5,242,880 gives 5, and 1,572,864 gives 1; a parse
                // failure is caught below and also sets IsGetQuatoComplete back to true.
                long value = Int64.Parse(Util.ConvertToType("int64", usedQuota));

                if (value != 0)
                    value = value / oneMBytes;
                ObjUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "UsedSpace", value.ToString());

                // TotalSpace is derived from the stored TQUOTA in the same way, e.g. 1,073,741,824
                // gives 1024.
                ObjUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "TQUOTA", ref totalQuota);
                long totValue = Int64.Parse(Util.ConvertToType("int64", totalQuota));
                if (totValue != 0)
                    totValue = totValue / oneMBytes;
                ObjUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "TotalSpace", totValue.ToString());
            }
            catch (Exception ex)
            {
                Write_Trace("WriteQuotaToINI: " + ex.Message);
                Main_UI.m_OperComplete.IsGetQuatoComplete = true;
            }
        }

        private void QuatoFromFile(Util objUtil, GlobalOperation GlobalOp)
        {
            string sUsedQuota = "";
            string sLimit = "";
            string sTotQuota = "";
            // Rebuilds the display only from saved profile values, without running any command.
            AttributeDetails attribs = new AttributeDetails();
            try
            {
                objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\" + GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "TQUOTA", ref sTotQuota);
                objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\" + GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "QUOTALIMIT", ref sLimit);
                objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\" + GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "USPACEBYTES", ref sUsedQuota);

                // Both the used and total values must be saved for the normal calculation path.
                if (sUsedQuota != "" && sTotQuota != "")
                {
                    attribs.fTotalQuota = sTotQuota;
                    attribs.fUsedQuota = sUsedQuota;
                    CalculateandDisplayQuota(attribs, objUtil, GlobalOp);
                }
                else if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    if (!string.IsNullOrEmpty(sTotQuota))
                    {
                        strResourceValue = LocalizationUtility.GetLocalizationString("MSG_OF");
                        strResourceValue = string.IsNullOrEmpty(strResourceValue) ? " of " : strResourceValue;

                        DisplayQuota(0, "0 KB" + strResourceValue + m_MainUI.FormatSize(sTotQuota).ToString());
                    }
                }
                else
                {
                    // Non-rsync users with incomplete saved values see the prompt to calculate and
                    // an empty bar.
                    strResourceValue = LocalizationUtility.GetLocalizationString("MSG_CALC_QUOTA");
                    strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Click to calculate used quota" : strResourceValue;
                    DisplayQuota(0, strResourceValue);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("QuatoFromFile: " + ex.Message);
            }
        }

        /// <summary>
        /// Method to Verify TotalQuota and UsedQuota, then Display Proper Values on Quota Control.
        /// </summary>
        /// <param name="totalQuota"></param>
        /// <param name="usedQuota"></param>
        private void CalculateandDisplayQuota(AttributeDetails sAttribs, Util ObjUtil, GlobalOperation GlobalOp)
        {
            string totalQuota = "";
            string usedQuota = "";
            int percentage = 0;
            string displayString = "";
            string quotaLimit = "";
            string accountType = string.Empty;

            try
            {

                // Both values arrive as strings from XMLParsing or QuatoFromFile and are converted
                // to numbers only when non-empty and not "0".
                totalQuota = sAttribs.fTotalQuota;
                usedQuota = sAttribs.fUsedQuota;


                // SUBACC equal to "true" switches the display to used-space-only text and blocks
                // the "1" quota limit below.
                ObjUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + GlobalOp.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "SUBACC", ref accountType);

                if (usedQuota != "" && usedQuota != "0" && totalQuota != "" && totalQuota != "0")
                {
                    double dQuotaValue = Convert.ToDouble(usedQuota);
                    double dTotalQuota = Convert.ToDouble(totalQuota);

                    // Example: used 536,870,912 and total 1,073,741,824 give 50; the cast
                    // truncates 99.9 to 99, and values over the total give more than 100, which
                    // DisplayQuota clamps for the bar while the checks below still see the full
                    // value.
                    percentage = (int)((dQuotaValue / dTotalQuota) * 100);

                    // Mobile-only accounts show only the used space, never the total.
                    if (!ObjUtil.CheckforMobileOnlyAcc(GlobalOp.sUsername))
                    {
                        double uQuota = Convert.ToDouble(usedQuota);

                        // For SUBACC "true", rsync users see used of total and others see used
                        // only; zero used gives an empty string, which DisplayQuota treats as
                        // leaving the labels unchanged.
                        if (accountType == "true")
                        {
                            if (uQuota > 0)
                            {
                                if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                                {
                                    displayString = "Space Used: " + m_MainUI.FormatSize(usedQuota) + " of " + m_MainUI.FormatSize(totalQuota);                                    
                                }
                                else
                                {
                                    displayString = "Space Used: " + m_MainUI.FormatSize(usedQuota);
                                }
                            }
                            else
                                displayString = "";
                        }
                        else if (uQuota > 0)
                        {
                            // The localized format receives the formatted used size as its first
                            // argument and the total as its second.
                            displayString = string.Format(LocalizationUtility.GetLocalizationString("MSG_OF_USED"), m_MainUI.FormatSize(usedQuota), m_MainUI.FormatSize(totalQuota));
                        }
                        else
                            displayString = "Quota: " + m_MainUI.FormatSize(totalQuota); // No I18N
                    }
                    else
                    {
                        strResourceValue = LocalizationUtility.GetLocalizationString("MSG_USED_SPACE");
                        strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Used space: " : strResourceValue;
                        displayString = strResourceValue + m_MainUI.FormatSize(usedQuota);
                    }
                }
                else
                {
                    // With used or total missing or zero the bar is empty, and the text shows the
                    // total, nothing for SUBACC "true", or "0 KB" used for mobile-only accounts.
                    percentage = 0;
                    if (!ObjUtil.CheckforMobileOnlyAcc(GlobalOp.sUsername))
                    {
                        if (accountType == "true")
                            displayString = "";
                        else
                            displayString = "Quota: " + m_MainUI.FormatSize(totalQuota); // No I18N
                    }
                    else
                    {
                        strResourceValue = LocalizationUtility.GetLocalizationString("MSG_USED_SPACE");
                        strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Used space: " : strResourceValue;
                        displayString = strResourceValue + "0 KB";
                    }
                }

                // The display is updated before the limit rules below, so a failure in them leaves
                // the new display in place.
                DisplayQuota(percentage, displayString);

                String planType = "";

                ObjUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + GlobalOp.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PLAN", ref planType);

                // QUOTALIMIT becomes "1" only when the percentage is at least 100, the trimmed
                // plan is "unpaid" in any case, IDRIVEAPPLICATION is not 4 and SUBACC is not
                // "true"; e.g. 102 percent, plan " Unpaid ", app 1, SUBACC "false" gives "1", and
                // every other case writes "0".
                if (percentage >= 100)
                {
                    if ((planType.Trim().ToLowerInvariant() == "Unpaid".ToLowerInvariant()) && (UserDetails.IDRIVEAPPLICATION != 4))
                    {
                        if (accountType.ToLowerInvariant() != "true")
                        {
                            ObjUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "QUOTALIMIT", "1");
                            quotaLimit = "1";
                        }
                        else
                        {
                            ObjUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "QUOTALIMIT", "0");
                            quotaLimit = "0";
                        }
                    }
                    else
                    {
                        ObjUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "QUOTALIMIT", "0");
                        quotaLimit = "0";
                    }
                }
                else
                {
                    ObjUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "QUOTALIMIT", "0");
                    quotaLimit = "0";
                }

                // When a parse succeeded and the exceed prompt is enabled, the same rule is
                // applied again, and at 100 percent or more the upgrade confirmation is shown on
                // the form's thread whatever the plan.
                if (bQuotaSuccess && Main_UI.bShowQuotaExceed)
                {
                    if (percentage >= 100)
                    {
                            if ((planType.Trim().ToLowerInvariant() == "Unpaid".ToLowerInvariant()) && (UserDetails.IDRIVEAPPLICATION != 4))
                            {
                                if (accountType.ToLowerInvariant() != "true")
                                {
                                    ObjUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "QUOTALIMIT", "1");
                                    quotaLimit = "1";
                                }
                                else
                                {
                                    ObjUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "QUOTALIMIT", "0");
                                    quotaLimit = "0";
                                }
                            }
                            else
                            {
                                ObjUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "QUOTALIMIT", "0");
                                quotaLimit = "0";
                            }

                            if (m_MainUI.InvokeRequired)
                            {
                                m_MainUI.Invoke(new MethodInvoker(m_MainUI.DisplayQuaotaUpgradeConfirmation));
                            }
                            else
                            {
                                m_MainUI.DisplayQuaotaUpgradeConfirmation();
                            }                        
                    }
                    else
                    {
                        ObjUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "QUOTALIMIT", "0");
                        quotaLimit = "0";
                    }
                }

                // Sends the limit and user name separated by the U+0003 control character; this
                // happens on every pass that reaches here without an exception.
                TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.WHISQUOTA, quotaLimit + "\u0003" + GlobalOp.sUsername));
                
                // Cleared after each pass so the upgrade prompt appears at most once until other
                // code sets the flag again.
                Main_UI.bShowQuotaExceed = false;
            }
            catch (Exception ex)
            {
                Write_Trace("CalculateandDisplayQuota: " + ex.Message);
            }
        }

        private void DisplayQuota(int percentage, string displaystring)
        {
            // Clamps to the progress bar's 0..100 range, e.g. 137 becomes 100 and -5 becomes 0.
            if (percentage >= 100)
                percentage = 100;
            if (percentage <= 0)
                percentage = 0;
            try
            {
                // If any of the three controls needs it, the whole method runs again on the form's
                // thread with the already clamped values.
                if (m_MainUI.InvokeRequired || m_MainUI.prgs_Quota.InvokeRequired || m_MainUI.lbl_Quota.InvokeRequired)
                {
                    m_MainUI.Invoke(new valueDelegate(delegate { DisplayQuota(percentage, displaystring); }));
                }
                else
                {
                    m_MainUI.prgs_Quota.Value = percentage;
                    m_MainUI.prgs_Quota.ProgressText = percentage.ToString() + "%";

                    // An empty string leaves both labels as they were; otherwise both labels get
                    // the same text.
                    if (displaystring != "")
                        m_MainUI.lbl_Quota.Text = m_MainUI.lblSubAcc.Text = displaystring;

                    // Non-rsync users get hand cursors back after the wait cursors set by
                    // DisplayCalculating, and the alert icon is hidden.
                    if (!UserDetails.GetUserDetailsObj().bIsRsyncUser)
                    {
                        m_MainUI.prgs_Quota.Cursor = Cursors.Hand;
                        m_MainUI.lbl_Quota.Cursor = Cursors.Hand;
                        m_MainUI.pic_QuotaAlert.Visible = false;
                    }
                    else
                    {
                        strResourceValue = LocalizationUtility.GetLocalizationString("MSG_OUTOF");
                        strResourceValue = string.IsNullOrEmpty(strResourceValue) ? " of " : strResourceValue;
                        // For rsync users a "0 KB of" text shows the alert; otherwise it is hidden
                        // only when the stored status is "1", and any other status leaves its
                        // visibility unchanged.
                        if (displaystring.Contains("0 KB" + strResourceValue))
                        {
                            m_MainUI.pic_QuotaAlert.Visible = true;
                        }
                        else
                        {
                            string status = string.Empty;
                            int iActiondays = 0;
                            Clientutil utilObj = new Clientutil();
                            utilObj.GetDBStatusAndDate(UserDetails.GetUserDetailsObj().sUsername, ref status, ref iActiondays);
                            if (status == "1")
                            {
                                m_MainUI.pic_QuotaAlert.Visible = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("DisplayQuota: " + ex.Message);
            }
        }

        private void DisplayCalculating(Util objUtil, GlobalOperation GlobalOp)
        {
            string sLimit = "";
            try
            {
                objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + @"\" + GlobalOp.sUsername, IBWINSERVERINI, ELMERAIDRIVE, "TQUOTA", ref sLimit);
                // Off the UI thread the method runs again through Invoke, so the profile read
                // above happens on both threads.
                if (m_MainUI.InvokeRequired)
                {
                    m_MainUI.Invoke(new changeLabel(delegate { DisplayCalculating(objUtil, GlobalOp); }));
                }
                else
                {
                    // Wait cursors stay until DisplayQuota sets hand cursors, which it does only
                    // for non-rsync users.
                    m_MainUI.prgs_Quota.Cursor = Cursors.WaitCursor;
                    m_MainUI.lbl_Quota.Cursor = Cursors.WaitCursor;

                    if (!UserDetails.GetUserDetailsObj().bIsRsyncUser)
                        m_MainUI.pic_QuotaAlert.Visible = false;                
                    strResourceValue = LocalizationUtility.GetLocalizationString("MSG_CAL_QUOTA");
                    strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Calculating Quota..." : strResourceValue;
                    m_MainUI.lbl_Quota.Text = m_MainUI.lblSubAcc.Text  = strResourceValue;
                }
            }
            catch (Exception ex)
            {
                Write_Trace("DisplayCalculating: " + ex.Message);
            }
        }
        public void Write_Trace(string str)
        {
            try
            {
                // A fresh GlobalOperation and Util supply the log paths on each call; any
                // exception is swallowed so tracing never interrupts the caller.
                GlobalOperation m_GlobalOp = new GlobalOperation();
                Util objUtil = new Util(m_GlobalOp.sLogPath, m_GlobalOp.sEXEPath);
                objUtil.Write_Trace(str);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Method To Get the minutes passed since the last quota-from-file run
        /// </summary>
        /// <param name="sUserName">sUserName</param>
        /// <param name="objUtil">objUtil</param>
        /// <param name="GlobalOp">GlobalOp</param>
        /// <returns></returns>
        public double GetQutoafromTimeDifferent(string sUserName, Util objUtil, GlobalOperation GlobalOp)
        {
            TimeSpan ts;

            string value = "";

            DateTime stopTime;

            try
            {
                // The stamp sits in the app-path profile under "<user>_QuotaFrom", written by
                // cont_GetQuota and by this method.
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, sUserName + "_QuotaFrom", ref value);

                string[] tmpDate = null;

                // A missing stamp is created with the current time and 0 is returned, which
                // cont_GetQuota treats as allowing getquotafrom.
                if (value != "")
                {
                    tmpDate = value.Split('/');
                    if (tmpDate.Length >= 5)
                    {
                        // Fields are taken in stored order: year from part 2, month 0, day 1, hour
                        // 3, minute 4, second 5.
                        stopTime = new DateTime(Int32.Parse(Util.ConvertToType("Int32", tmpDate[2])), Int32.Parse(Util.ConvertToType("Int32", tmpDate[0])), Int32.Parse(Util.ConvertToType("Int32", tmpDate[1])), Int32.Parse(Util.ConvertToType("Int32", tmpDate[3])), Int32.Parse(Util.ConvertToType("Int32", tmpDate[4])), Int32.Parse(Util.ConvertToType("Int32", tmpDate[5])));

                        // Now is rebuilt without milliseconds to match the stamp; e.g. a stamp at
                        // 10:00:00 and now 10:07:30 give 7.5 minutes.
                        ts = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second) - stopTime;
                        return ts.TotalMinutes;
                    }
                    else
                    {
                        // A stamp with too few parts is replaced with the current time, and 0 is
                        // returned as for a first run.
                        objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, sUserName + "_QuotaFrom", DateTime.Now.Month.ToString("00") + "/" + DateTime.Now.Day.ToString("00") + "/" + DateTime.Now.Year.ToString("0000") + "/" + DateTime.Now.Hour + "/" + DateTime.Now.Minute + "/" + DateTime.Now.Second);
                        return 0;
                    }
                }
                else
                {
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, sUserName + "_QuotaFrom", DateTime.Now.Month.ToString("00") + "/" + DateTime.Now.Day.ToString("00") + "/" + DateTime.Now.Year.ToString("0000") + "/" + DateTime.Now.Hour + "/" + DateTime.Now.Minute + "/" + DateTime.Now.Second);
                    return 0;
                }
            }
            catch (Exception ex)
            {
                Write_Trace("GetQutoafromTimeDifferent: " + ex.Message);
                // Any parse or profile error also returns 0, which counts as allowing
                // getquotafrom.
                return 0;
            }
        }

        //For RSync - 
        private void QuotaCalcThread(GlobalOperation GlobalOp, Util objUtil, String usedQuota)
        {
            try
            {                
                // The folder is built from sAppPath, the literal IBCOMMON folder name, the user
                // name and the stripped profile name; if it does not exist, only the saved values
                // are redisplayed.
                DirectoryInfo myDirLocal = new DirectoryInfo(GlobalOp.sAppPath + "IBCOMMON\\" + GlobalOp.sUsername + "\\" + "LDBNEW\\" + Util.StripSpecialChars(GlobalOp.sprofilename));
                if (myDirLocal.Exists)
                {
                    FileInfo ibtFile = null;
                    try
                    {
                        // First throws on no match, which the empty catch absorbs, so ibtFile
                        // stays null and the local database is queried only when no .ibt file
                        // exists anywhere under the folder.
                        ibtFile = myDirLocal.GetFiles("*.ibt", SearchOption.AllDirectories).First();
                    }
                    catch { }
                    if (ibtFile == null)
                    {
                        EVSLDBOPerations objLDb = EVSLDBOPerations.GetLDBObject(GlobalOp.sAppPath, GlobalOp.sEXEPath, Util.CurrentUser(GlobalOp.sAppPath));

                        // The database is initialized, queried for used quota, then uninitialized,
                        // in that order, before any value is saved.
                        objLDb.DB_InitializeDB(GlobalOp.sAppPath, GlobalOp.sUsername, DBOpType.BACKUP, "");
                        usedQuota = objLDb.DB_GetUsedQuotaFromLDB();

                        objLDb.DB_UnInitializeDB();

                        // A "0" result leaves the saved values untouched; any other value is saved
                        // so QuatoFromFile below shows it.
                        if (usedQuota != "0")
                        {
                            WriteQuotaToINI(usedQuota, objUtil, GlobalOp);
                        }
                    }
                }

                // Runs after the database step or directly when the folder is missing, displaying
                // whatever the profile now holds.
                QuatoFromFile(objUtil, GlobalOp);

            }
            catch { }
            
        }

        public void RSyncQuotaDisplay(String method, String usedQuota)
        {
            // Method names are compared case-sensitively, and an unknown name does nothing.
            GlobalOperation GlobalOp = new GlobalOperation();
            Util objUtil = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);

            try
            {
                if (method.Equals("QuotaFromFile"))
                {
                    QuatoFromFile(objUtil, GlobalOp);
                }
                else if (method.Equals("DisplayCalculating"))
                {
                    DisplayCalculating(objUtil, GlobalOp);
                }
                else if (method.Equals("CalculateAndDisplay"))
                {                    
                    // The calculation runs on a new thread so the caller returns at once; display
                    // calls inside marshal to the form's thread through Invoke, and exceptions
                    // there are absorbed by QuotaCalcThread's own catch.
                    Thread thread = new Thread(() =>
                    {
                        QuotaCalcThread(GlobalOp, objUtil, usedQuota);
                    });
                    thread.Start();
                }

            }
            catch (Exception e)
            {
                Write_Trace("RSyncQuotaDisplay: " + e.Message);
            }
        }
    }
}
