/*
 * Runs an upload or download bandwidth test through ExecuteThread and turns the transfer rate it
 * reports into a localized speed message. cont_BWTest fills a GlobalOperation with the operation
 * type and per-run file names, hands it to ThreadInterface, then reads the output file named by
 * sOutData from the user's IDTEMP folder and parses its self-closing XML lines. The shared flag
 * Main_UI.m_OperComplete.IsBWTestComplete keeps two tests from overlapping: it is cleared when a
 * test starts and set again on every exit after that. Write_Trace sends diagnostics to the Util
 * trace log and never throws.
 */
using Client.Forms;
using Client.Utility;
using IDComponent.AppResource;
using IDComponent.Localization;
using IDComponent.Utility;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using UserControls.Utility;

namespace Client.ClientEVSOperations
{
    class EVSBWTest
    {
        #region Constructors
        /// <summary>
        /// Filled by ThreadInterface through a ref argument; an empty value after a successful run
        /// means it passed verification, while a non-empty one is traced and compared with the
        /// encryption failure text.
        /// </summary>
        string sVerificationCheck = "";

        #endregion Constructors

        string IBWINSERVERINI = "";
        string IBWINIDRIVEINI = "";
        string ELMERAIDRIVE = "";
        string IBCOMMON = "";
        public EVSBWTest()
        {
            // Pumps pending window messages before the resource lookups run.
            Application.DoEvents();

            IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
        }

        #region cont_BWTest
        /// <summary>
        /// Returns one of four things: a busy message, a filled-in speed message, the fixed
        /// encryption-failure text, or an empty string. Any strUpDnType other than "upload"
        /// (trimmed, any case) runs the download test, so "dn" or an empty string also measure
        /// download.
        /// </summary>
        public string cont_BWTest(String strUpDnType)
        {
            String[] arrOutLines = null;
            string temp = "";
            string resultString = "";
            GlobalType.SearchMethods m_SearchEventArgs = new GlobalType.SearchMethods();
            GlobalType.RenameDetail multirnamedtl = new GlobalType.RenameDetail();
            Parser objparser = new Parser();
            ExecuteThread m_ExeThreadNew = new ExecuteThread();
            GlobalOperation m_BWGlobalOp = new GlobalOperation();
            Util objUtil = new Util(m_BWGlobalOp.sLogPath, m_BWGlobalOp.sEXEPath);

            try
            {
                // While a test runs the flag is false, so a second call returns the in-progress
                // message without touching the flag; only the running call sets it back.
                if (!Main_UI.m_OperComplete.IsBWTestComplete)
                {
                    return LocalizationUtility.GetLocalizedMessage("MSG_BWTEST_PROG");
                }
                else
                {
                    // Every return from here on, including the catch, sets the flag true again;
                    // without that, later calls would keep getting the in-progress message.
                    Main_UI.m_OperComplete.IsBWTestComplete = false;
                }
                if (strUpDnType.Trim().ToLowerInvariant() == "upload")
                {
                    m_BWGlobalOp.OpType = "bandwidth_up";
                    resultString = LocalizationUtility.GetLocalizedMessage("MSG_BWTEST_UPLOAD");
                }
                else
                {
                    m_BWGlobalOp.OpType = "bandwidth_dn";
                    resultString = LocalizationUtility.GetLocalizedMessage("MSG_BWTEST_DNLOAD");
                }
                //initialize for operation
                String temp1 = "";
                // temp1 is emptied before each VerifyAndReassignFileName call so one resolved name
                // cannot carry into the next field.
                objUtil.VerifyAndReassignFileName(m_BWGlobalOp.sAppPath, "BWTest_Args", ".txt", ref temp1);
                m_BWGlobalOp.sArgsFile = temp1;
                m_BWGlobalOp.sSourcePath = "";
                m_BWGlobalOp.nTotRetryCount = 4;
                m_BWGlobalOp.frmHandle = 0;
                m_BWGlobalOp.pWinProcess = Process.GetCurrentProcess();
                temp1 = "";
                objUtil.VerifyAndReassignFileName(m_BWGlobalOp.sAppPath, "BWTest_term_" + Util.CurrentUser(m_BWGlobalOp.sAppPath), ".txt", ref temp1);
                m_BWGlobalOp.sTerminateFile = temp1;
                m_BWGlobalOp.sLocalTemp = Util.CurrentUser(m_BWGlobalOp.sAppPath) + "\\IDTEMP";
                temp1 = "";
                objUtil.VerifyAndReassignFileName(m_BWGlobalOp.sAppPath, "OutputFile_BWTest", ".txt", ref temp1);
                m_BWGlobalOp.sOutputLog = temp1;
                temp1 = "";
                objUtil.VerifyAndReassignFileName(m_BWGlobalOp.sAppPath, "ErrorFile_BWTest", ".txt", ref temp1);
                m_BWGlobalOp.sErrorLog = temp1;

                if (m_ExeThreadNew.ThreadInterface(m_BWGlobalOp, m_SearchEventArgs, multirnamedtl, ref sVerificationCheck, false, null))
                {
                    // Success alone is not enough: a non-empty verification result skips parsing
                    // and ends at the empty return below.
                    if (sVerificationCheck == "")
                    {
                        string strOutData = "";
                        AttributeDetails attribs = new AttributeDetails();
                        if (
                            (objUtil.ReadUTF8file(m_BWGlobalOp.sAppPath + "\\" + m_BWGlobalOp.sLocalTemp + "\\", m_ExeThreadNew.sOutData, ref strOutData, 0) == true)
                            && strOutData != ""
                        )
                        {
                            // Splitting on both '\r' and '\n' leaves an empty entry inside each
                            // CRLF pair; those are skipped below. Output with no line break gives
                            // a single entry and fails the Length > 1 test, so no rate is read.
                            arrOutLines = strOutData.Split('\n', '\r');
                            if (arrOutLines.Length > 1)
                            {
                                for (long index = 0; index < arrOutLines.Length; index++)
                                {
                                    if (arrOutLines[index] != "")
                                    {
                                        temp = arrOutLines[index];
                                        // Text before the first '<' is dropped; a line with no '<'
                                        // keeps its text and then fails the StartsWith check.
                                        int startPosTag = temp.IndexOf('<');
                                        if (startPosTag > 0)
                                        {
                                            temp = temp.Substring(startPosTag);
                                        }
                                        // Only one-line self-closing elements are parsed, and the
                                        // loop ends at the first one whose parsed rate is
                                        // non-empty.
                                        if (temp.StartsWith("<") && temp.EndsWith("/>"))
                                        {
                                            if (objparser.XMLParser(m_BWGlobalOp, temp, ref attribs) == true)
                                            {
                                                Application.DoEvents();
                                                if (attribs.fTrfrate != "")
                                                {
                                                    string strSpeedMsg = string.Empty;
                                                    decimal decimalValue = default(decimal);

                                                    // Rates become megabits per second: "512 KB/s" gives
                                                    // 512 * 8 / 1024 = 4, "2 MB/s" gives 2 * 8 = 16. The
                                                    // space left after removing the unit is accepted by
                                                    // decimal.Parse. A rate with neither unit leaves
                                                    // decimalValue at 0.
                                                    if (attribs.fTrfrate.Trim().ToLowerInvariant().Contains("kb/s"))
                                                    {
                                                        strSpeedMsg = attribs.fTrfrate.Trim().ToLowerInvariant().Replace("kb/s", "");
                                                        decimalValue = ((decimal.Parse(strSpeedMsg, CultureInfo.InvariantCulture) * 8) / 1024);
                                                    }
                                                    else if (attribs.fTrfrate.Trim().ToLowerInvariant().Contains("mb/s"))
                                                    {
                                                        strSpeedMsg = attribs.fTrfrate.Trim().ToLowerInvariant().Replace("mb/s", "");
                                                        decimalValue = (decimal.Parse(strSpeedMsg, CultureInfo.InvariantCulture) * 8);
                                                    }

                                                    strSpeedMsg = Math.Round(decimalValue, 2) + " Mb/s";

                                                    resultString += strSpeedMsg + "\n";
                                                    // Divides the constant 136 by the rate, then by 60,
                                                    // rounded to two places. At 8 Mb/s: 136 / 8 = 17, 17
                                                    // / 60 = 0.2833, rounded 0.28, so hours gets 0 and
                                                    // finalSeconds gets 0.28 * 60 = 16.8, truncated to
                                                    // 16. A rate of 0 throws DivideByZeroException,
                                                    // which the catch turns into an empty result.
                                                    decimal minutes = Math.Round(((136 / decimalValue) / 60), 2);
                                                    int hours = (int)decimal.Truncate(minutes);
                                                    int finalSeconds = (int)((minutes - decimal.Truncate(minutes)) * 60);
                                                    // The text built so far (direction message plus
                                                    // speed line) goes into the MSG_BW_SPEED template
                                                    // along with the two counts and the localized
                                                    // direction word.
                                                    resultString = Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_BW_SPEED"),
                                                        resultString, Convert.ToString(hours), Convert.ToString(finalSeconds),
                                                        (strUpDnType.Trim().ToLowerInvariant() == "upload") ? LocalizationUtility.GetLocalizedMessage("MSG_UPLOAD") : LocalizationUtility.GetLocalizedMessage("MSG_DOWNLOAD"));
                                                    Main_UI.m_OperComplete.IsBWTestComplete = true;
                                                    return resultString;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                        Login m_LoginForm = new Login();
                        if (sVerificationCheck != "")
                        {
                            Write_Trace(sVerificationCheck); //Private Key Verification Failed

                            // Reached when ThreadInterface returns false. Only this verification
                            // text, compared case-insensitively, produces a message; any other
                            // failure returns an empty string after tracing.
                            if (sVerificationCheck.ToLowerInvariant() == "encryption verification failed")
                            {
                                Main_UI.m_OperComplete.IsBWTestComplete = true;
                                return "Unable to continue the operation as the private encryption key verification has failed.";
                            }
                        }
                        Main_UI.m_OperComplete.IsBWTestComplete = true;
                        return "";
                }
                // Reached when the run succeeded but verification text was set, the output was
                // unreadable or empty, or no line carried a rate.
                Main_UI.m_OperComplete.IsBWTestComplete = true;
                return "";
            }
            catch (Exception ex)
            {
                // Parsing, file and division errors end here; the caller gets an empty string and
                // the busy flag is released.
                Write_Trace("cont_BWTest: " + ex.Message);
                Main_UI.m_OperComplete.IsBWTestComplete = true;
                return "";
            }
        }
        #endregion cont_BWTest
        /// <summary>
        /// Builds a fresh GlobalOperation and Util for each message, so it depends on no instance
        /// state; any logging failure is swallowed so tracing cannot break the caller.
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

    }
}
