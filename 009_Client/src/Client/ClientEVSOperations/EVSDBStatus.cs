/*
 * Queries the backend database type through ExecuteThread and records two per-user flags from the
 * answer: whether fast-restore search is supported and whether the database is the optimized kind.
 * Both public methods fill a GlobalOperation for the "getdbtype" operation, run it through
 * ThreadInterface, and read the output file named by sOutData from the user's IDTEMP folder. When
 * a run fails with an encryption verification error, each one shows a message and opens the
 * private key screen on the Main_UI form captured in the constructor. IsNewDB decides the
 * optimized flag from the raw output, and Write_Trace logs without ever throwing.
 */
using Client.Forms;
using Client.Utility;
using IDComponent.AppResource;
using IDComponent.Localization;
using IDComponent.Utility;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using UserControls;
using UserControls.Utility;

namespace Client.ClientEVSOperations
{
    class EVSDBStatus
    {
        /// <summary>
        /// Found by name among the open forms; it is null when no Main_UI form is open, and only
        /// the private key branches use it.
        /// </summary>
        Main_UI m_MainUI;
        #region Constructors
        public EVSDBStatus()
        {
            // Sets the UI culture of the constructing thread, so localized text shown later on
            // that thread follows the user's chosen language; a name that is not a valid culture
            // makes the CultureInfo constructor throw.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);

            //additional
            IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            //
            m_MainUI = (Main_UI)Application.OpenForms["Main_UI"];
        }

        private delegate void changeLabel();

        string strResourceValue = "";
        /// <summary>
        /// Receives the verification result from ThreadInterface through a ref argument; it lives
        /// on the instance and both update methods share it.
        /// </summary>
        string sVerificationCheck = "";
        #endregion Constructors
        
        string IBWINSERVERINI = "";
        string IBWINIDRIVEINI = "";
        string ELMERAIDRIVE = "";
        string IBCOMMON = "";
        /// <summary>
        /// Reads the stored size threshold, runs the query, and saves IS_FAST_RESTORE_SEARCH as "1"
        /// or "0". Nothing is saved when the run fails, when no usable output line exists, or when
        /// an exception is caught.
        /// </summary>
        public void UpdateFastRestoreStatus()
        {
            GlobalOperation m_GlobalOp = new GlobalOperation();
            Util objUtil = new Util(m_GlobalOp.sLogPath, m_GlobalOp.sEXEPath);
            try
            {
                string sDBSize = string.Empty;
                long dbFileSize = 0L;

                objUtil.ReadUserProfile(m_GlobalOp.sLogPath + @IBCOMMON + "\\", @IBWINIDRIVEINI, @ELMERAIDRIVE, "FAST_RESTORE_DB_SIZE", ref sDBSize);

                // A missing or blank setting defaults to 1024 * 1024 * 1024 = 1073741824 and is
                // written back, so later runs read the same value.
                if (string.IsNullOrWhiteSpace(sDBSize))
                {
                    sDBSize = (1024L * 1024L * 1024L).ToString();
                    objUtil.WriteUserProfile(m_GlobalOp.sLogPath + @IBCOMMON + "\\", @IBWINIDRIVEINI, @ELMERAIDRIVE, "FAST_RESTORE_DB_SIZE", sDBSize);
                }

                // A stored value that is not a whole number makes long.Parse throw; the query is
                // then skipped and the error is only traced.
                dbFileSize = long.Parse(sDBSize);

                GlobalType.SearchMethods m_SearchEventArgs = new GlobalType.SearchMethods();
                GlobalType.RenameDetail multirnamedtl = new GlobalType.RenameDetail();
                Parser objparser = new Parser();
                ExecuteThread m_ExeThreadNew = new ExecuteThread();

                m_GlobalOp.OpType = "getdbtype";
                String temp = "";
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "DBType_Args", ".txt", ref temp);
                m_GlobalOp.sArgsFile = temp;
                m_GlobalOp.nTotRetryCount = 4;
                m_GlobalOp.pWinProcess = Process.GetCurrentProcess();
                temp = "";
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "DBType_term_" + Util.CurrentUser(m_GlobalOp.sAppPath), ".txt", ref temp);
                m_GlobalOp.sTerminateFile = temp;
                m_GlobalOp.sLocalTemp = Util.CurrentUser(m_GlobalOp.sAppPath) + "\\IDTEMP";
                temp = "";
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "OutputFile_DBType", ".txt", ref temp);
                m_GlobalOp.sOutputLog = temp;
                temp = "";
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "ErrorFile_DBType", ".txt", ref temp);
                m_GlobalOp.sErrorLog = temp;

                // On success sVerificationCheck is not consulted; the output file is used as it
                // is.
                if (m_ExeThreadNew.ThreadInterface(m_GlobalOp, m_SearchEventArgs, multirnamedtl, ref sVerificationCheck, false, null))
                {
                    string sFastRestorequeryResult = "";
                    string connectionEstablished = "connection established";
                    // Keeps the last line that is not blank and is not the "connection
                    // established" banner. For the lines "Connection Established", "X", "" the
                    // result is "X". The line is kept untrimmed. A missing output file makes
                    // File.ReadLines throw into the catch.
                    foreach (string line in System.IO.File.ReadLines(m_GlobalOp.sAppPath + "\\" + m_GlobalOp.sLocalTemp + "\\" + m_ExeThreadNew.sOutData))
                    {
                        if (!String.IsNullOrWhiteSpace(line.Trim()) && line.Trim().ToLowerInvariant() != connectionEstablished)
                        {
                            sFastRestorequeryResult = line;
                        }
                    }

                    if (sFastRestorequeryResult != "")
                    {
                        objUtil.Write_Trace("FastRestore Query Result : " + sFastRestorequeryResult);
                        // The decision rule is in Util.IsFastRestoreSearchSupported, which gets
                        // the query line and the size threshold.
                        bool isFastRestoreSearchSupported = objUtil.IsFastRestoreSearchSupported(sFastRestorequeryResult, dbFileSize);
                        objUtil.Write_Trace("isFastRestore Search Enabled = " + isFastRestoreSearchSupported.ToString());
                        // The flag goes to the per-user folder under Util.GetLocalPath(), while
                        // the threshold above is read from under sLogPath.
                        objUtil.WriteUserProfile(Util.GetLocalPath() + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\", @IBWINSERVERINI,
                                                    @ELMERAIDRIVE, "IS_FAST_RESTORE_SEARCH", isFastRestoreSearchSupported == true ? "1" : "0");
                    }
                }
                else
                {
                    string strPrivateKeyStatus = "";
                        Login m_LoginForm = new Login();
                        if (sVerificationCheck != "")
                        {
                            Write_Trace(sVerificationCheck); //Private Key Verification Failed

                            if (sVerificationCheck.ToLowerInvariant() == "encryption verification failed")
                            {
                                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"), "");
                                objUtil.ReadUserProfile(m_GlobalOp.sLogPath + @IBCOMMON + "\\", @IBWINIDRIVEINI, @ELMERAIDRIVE, "StatusKey", ref strPrivateKeyStatus);
                                // A StatusKey of "1", empty or null opens the private key screen
                                // with true as its fourth argument, and "0" opens it with false;
                                // any other value opens nothing.
                                if (strPrivateKeyStatus == "1" || strPrivateKeyStatus == "" || strPrivateKeyStatus == null)
                                    m_MainUI.ShowPrivateKeyScreen(m_LoginForm, m_GlobalOp.sUsername, m_GlobalOp.sPassword, true, true);
                                else if (strPrivateKeyStatus == "0")
                                    m_MainUI.ShowPrivateKeyScreen(m_LoginForm, m_GlobalOp.sUsername, m_GlobalOp.sPassword, false, true);
                            }
                        }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in UpdateFastRestoreStatus() : " + ex);
            }
        }

        /// <summary>
        /// Clears UserDetails.IsOptimizedDB first, so every path that fails before the assignment
        /// leaves it false. Only readable, non-empty output sets it from IsNewDB and saves
        /// IsOptimizedDB as "1" or "0".
        /// </summary>
        public void UpdateDBStatus()
        {
            UserDetails.IsOptimizedDB = false;
            GlobalType.SearchMethods m_SearchEventArgs = new GlobalType.SearchMethods();
            GlobalType.RenameDetail multirnamedtl = new GlobalType.RenameDetail();
            GlobalOperation m_GlobalOp = new GlobalOperation();
            Parser objparser = new Parser();
            Util objUtil = new Util(m_GlobalOp.sLogPath, m_GlobalOp.sEXEPath);
            ExecuteThread m_ExeThreadNew = new ExecuteThread();
            // This setup runs outside the try, so an exception from these calls reaches the caller
            // instead of being traced.
            m_GlobalOp.OpType = "getdbtype";
            String temp = "";
            objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "DBType_Args", ".txt", ref temp);
            m_GlobalOp.sArgsFile = temp;
            m_GlobalOp.nTotRetryCount = 4;
            m_GlobalOp.pWinProcess = Process.GetCurrentProcess();
            temp = "";
            objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "DBType_term_" + Util.CurrentUser(m_GlobalOp.sAppPath), ".txt", ref temp);
            m_GlobalOp.sTerminateFile = temp;
            m_GlobalOp.sLocalTemp = Util.CurrentUser(m_GlobalOp.sAppPath) + "\\IDTEMP";
            temp = "";
            objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "OutputFile_DBType", ".txt", ref temp);
            m_GlobalOp.sOutputLog = temp;
            temp = "";
            objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "ErrorFile_DBType", ".txt", ref temp);
            m_GlobalOp.sErrorLog = temp;
            try
            {
                if (m_ExeThreadNew.ThreadInterface(m_GlobalOp, m_SearchEventArgs, multirnamedtl, ref sVerificationCheck, false, null))
                {
                    string strOutData = "";
                    AttributeDetails attribs = new AttributeDetails();
                    // Unlike UpdateFastRestoreStatus, the whole output is read as one UTF-8 string
                    // and searched as a unit, not line by line.
                    if ((objUtil.ReadUTF8file(m_GlobalOp.sAppPath + "\\" + m_GlobalOp.sLocalTemp + "\\", m_ExeThreadNew.sOutData, ref strOutData, 0) == true) && strOutData != "")
                    {
                        bool isOptimized = IsNewDB(m_GlobalOp, objUtil, strOutData, ref attribs);
                        UserDetails.IsOptimizedDB = isOptimized;
                        objUtil.WriteUserProfile(Util.GetLocalPath() + IBCOMMON + "\\" + m_GlobalOp.sUsername + "\\", @IBWINSERVERINI,
                                                    @ELMERAIDRIVE, "IsOptimizedDB", isOptimized == true ? "1" : "0");
                    }
                }
                else
                {
                    string strPrivateKeyStatus = "";
                        Login m_LoginForm = new Login();
                        if (sVerificationCheck != "")
                        {
                            Write_Trace(sVerificationCheck); //Private Key Verification Failed
                            if (sVerificationCheck.ToLowerInvariant() == "encryption verification failed")
                            {
                                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"), "");
                                objUtil.ReadUserProfile(m_GlobalOp.sLogPath + @IBCOMMON + "\\", @IBWINIDRIVEINI, @ELMERAIDRIVE, "StatusKey", ref strPrivateKeyStatus);
                                if (strPrivateKeyStatus == "1" || strPrivateKeyStatus == "" || strPrivateKeyStatus == null)
                                    m_MainUI.ShowPrivateKeyScreen(m_LoginForm, m_GlobalOp.sUsername, m_GlobalOp.sPassword, true, true);
                                else if (strPrivateKeyStatus == "0")
                                    m_MainUI.ShowPrivateKeyScreen(m_LoginForm, m_GlobalOp.sUsername, m_GlobalOp.sPassword, false, true);
                            }
                            // Set whenever the verification text is non-empty, whether or not it
                            // is the encryption failure; a fixed English string is used when the
                            // localization key has no value.
                            strResourceValue = LocalizationUtility.GetLocalizationString("MSG_CALC_QUOTA");
                            strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Click to calculate used quota" : strResourceValue;
                        }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is traced; IsOptimizedDB keeps the last value
                // assigned to it.
                Write_Trace("UpdateDBStatus: " + ex.Message);
            }
        }

        /// <summary>
        /// The output counts as optimized when "new db" appears anywhere in it, including at the
        /// very first character. The m_GlobalOp, objUtil and attribs parameters are not read.
        /// </summary>
        private bool IsNewDB(GlobalOperation m_GlobalOp, Util objUtil, string str, ref AttributeDetails attribs)
        {
            try
            {
                // Lowercasing means "New DB" or "NEW DB" also match. The caller only passes
                // non-empty text, so the catch is left for unexpected failures.
                if (str.ToLower().IndexOf("new db") >= 0)
                    return true;
            }
            catch (Exception exception)
            {
                Write_Trace("XMLParsing: " + exception.Message);
            }
            
            return false;
        }


        /// <summary>
        /// Creates its own GlobalOperation and Util for each message and swallows any logging
        /// failure, so callers inside catch blocks cannot be thrown out again.
        /// </summary>
        public void Write_Trace(String str)
        {
            try
            {
                GlobalOperation m_GlobalOp = new GlobalOperation();
                Util objUtil = new Util(m_GlobalOp.sLogPath, m_GlobalOp.sEXEPath);
                objUtil.Write_Trace(str);
            }
            catch
            {

            }
        }

        private delegate void valueDelegate();
    }

}
