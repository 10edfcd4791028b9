/*
 * Fetches a user's storage quota for the tray, either as a plain get-quota call or as a
 * quota-from-file call limited to one every five minutes, and stores the result in INI profiles.
 * cont_GetQuota picks the operation from a per-user timestamp, loads the saved password and
 * private key into fields, then runs EVSExecute on a worker thread while pumping UI messages until
 * it ends. When the output file has text, XMLParsing pulls the quota values from it, and
 * WriteQuotaToINI saves them as raw bytes and as megabytes. All INI paths are built from sAppPath,
 * IBCOMMON and the user name.
 */
namespace BackupTray.Forms
{
    using IDComponent.Utility;
    using System;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Forms;
    using IDComponent.AppResource;
    using IDComponent.Localization;
    using UserControls.Utility;

    /// <summary>
    /// Each instance serves one user, and most members read that user's profile through the shared
    /// objUtil built in the constructor.
    /// </summary>
    class EVSGetTrayQuota
    {
        /// <summary>
        /// Set to true by XMLParsing when the output holds the markers of the chosen branch;
        /// nothing here resets it.
        /// </summary>
        private bool bQuotaSuccess;
        private Util objUtil;
        /// <summary>
        /// Label text chosen by QuatoFromFile: a localized string, or an English fallback when the
        /// lookup returns null or empty.
        /// </summary>
        string strResourceValue = string.Empty;
        string sVerificationCheck = string.Empty;
        /// <summary>
        /// The INI file names, the section name and the common folder come from the resource
        /// dictionary, so every profile path depends on those lookups.
        /// </summary>
        private string IBWINSERVERINI = string.Empty;
        private string IBWINIDRIVEINI = string.Empty;
        private string ELMERAIDRIVE = string.Empty;
        private string IBCOMMON = string.Empty;
        private string sAppPath = string.Empty;
        private string sExePath = string.Empty;
        private string sUserName = string.Empty;
        /// <summary>
        /// Both are filled by cont_GetQuota before the worker thread starts, and are read there by
        /// EVSExecute; IsRsyncUser also sends sPassword, which is empty until cont_GetQuota has
        /// run.
        /// </summary>
        private string sPassword = string.Empty;
        private string sPvtKey = string.Empty;
        string IDRIVEAPPLICATION = string.Empty;

        public EVSGetTrayQuota(string sUser_Name,string sApp_Path,string sExe_Path)
        {           
            // Only the thread that builds the object gets the user's language; the worker thread
            // started later keeps its own culture.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);

            IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            IDRIVEAPPLICATION = ResourceDictionary.Resources.GetResource("Id");           
            
            sUserName = sUser_Name;
            sAppPath = sApp_Path;
            sExePath = sExe_Path;
            // objUtil serves the private helpers, while cont_GetQuota makes its own Util instance
            // from the same two paths.
            objUtil = new Util(sAppPath, sExePath);
        }


        /// <summary>
        /// Blocks the caller until the quota call ends, keeping the UI alive meanwhile, and traces
        /// any exception instead of throwing it, so the PTRY keys are not reset if something fails
        /// after the thread starts.
        /// </summary>
        public void cont_GetQuota(bool bQuotaFrom)
        {
            //Initialise API params
            EVSGlobals objGlobal = new EVSGlobals();
            GlobalType.OperationTypes strucOptType;
            GlobalType.SearchMethods strucSearch;
            GlobalType.RenameDetail strucRename;            
            Thread objThread = null;

            //Initialise EVS API Struct            
            strucSearch = default(GlobalType.SearchMethods);
            strucRename = default(GlobalType.RenameDetail);
            strucOptType = default(GlobalType.OperationTypes);

            Parser objParser = new Parser();
            Util objUtil_q = new Util(sAppPath, sExePath);
            
            AttributeDetails attribs = new AttributeDetails();
            
            // A quota-from-file request is honoured only when at least five minutes have passed
            // since the stored stamp; otherwise it falls back to a plain get-quota.
            if (bQuotaFrom)
            {                
                double differentMinutes=GetQutoafromTimeDifferent(sUserName, objUtil_q);                
                // A result of 0 also means no usable stamp or a read error, so a first call always
                // runs from file; a stamp taken 4.5 minutes earlier gives 4.5 and falls through to
                // get-quota.
                if (differentMinutes >= 5 || differentMinutes==0)
                {
                    objUtil_q.Write_Trace("--quota-fromfile will be executed from Tray");
                    // Stamp format is month/day/year/hour/minute/second, with month, day and year
                    // zero-padded and the time parts not; GetQutoafromTimeDifferent splits it back
                    // in this order.
                    objUtil_q.WriteUserProfile(sAppPath+IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, sUserName+"_QuotaFrom", DateTime.Now.Month.ToString("00") + "/" +DateTime.Now.Day.ToString("00")+ "/" +DateTime.Now.Year.ToString("0000") + "/" +DateTime.Now.Hour + "/" +DateTime.Now.Minute + "/" + DateTime.Now.Second );                
                    strucOptType.getquotasizefrom = true;
                    strucOptType.getquotasize = false;
                }
                else
                {
                    // Clearing the flag makes XMLParsing read the output with the SUCCESS branch,
                    // which fits the get-quota result.
                    bQuotaFrom = false;                      
                    objUtil_q.Write_Trace("--get-quota will be executed from Tray");
                    strucOptType.getquotasize = true;
                    strucOptType.getquotasizefrom = false;
                }
            }
            else
            {
                objUtil_q.Write_Trace("--get-quota will be executed from Tray");
                strucOptType.getquotasize = true;
                strucOptType.getquotasizefrom = false;
            }

            string sPwd = string.Empty;
            // The stored password file is read from the user's own folder and decrypted into a
            // field, because the worker thread reads sPassword rather than a parameter.
            objUtil_q.Read_File(sAppPath + IBCOMMON + "\\" + sUserName.Trim() + "\\", sUserName + ".txt", ref sPwd);
            sPassword = Util.DecryptPwd(sPwd);
            objUtil_q.GetPvtKey(sUserName, ref sPvtKey);
            try
            {
                // strucOptType is a struct copied into the closure here, so its flags are fixed at
                // this point for the worker.
                objThread = new Thread(delegate()
                {
                    EVSExecute(objGlobal, strucOptType, strucSearch, strucRename);
                });
                objThread.Start();
                // The polling loop wakes about every 2 ms to pump window messages, so the tray
                // stays responsive while the quota command runs.
                do
                {
                    Thread.Sleep(2);
                    Application.DoEvents();
                } while (objThread.IsAlive);
                string sSummaryErrMsg = string.Empty;
                // The output is parsed only if the file could be read and was not empty; otherwise
                // the INI quota values are left as they were.
                if (objUtil_q.ReadUTF8file(sAppPath + Util.CurrentUser(sAppPath) + "\\IDTEMP\\", "OutputFile_GetQuota.txt", ref sSummaryErrMsg,0) && sSummaryErrMsg!="")
                {
                    XMLParsing(objUtil_q, sSummaryErrMsg, ref attribs, bQuotaFrom);
                }
                // After the call the PTRY flag is set to 0 and PTRYTIME is cleared for this user,
                // whether or not parsing found anything.
                objUtil_q.WriteUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PTRY_" + sUserName, "0");
                objUtil_q.WriteUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PTRYTIME_" + sUserName, "");
            }
            catch (Exception ex1)
            {
                objUtil_q.Write_Trace("cont_GetQuota (Tray): " + ex1.Message);
            }
        }


        /// <summary>
        /// Runs on the worker thread and catches its own exceptions, so a failure is traced and the
        /// thread simply ends, letting the caller's wait loop finish.
        /// </summary>
        private void EVSExecute(EVSGlobals objGlobal,GlobalType.OperationTypes strucOptType, GlobalType.SearchMethods strucSearch, GlobalType.RenameDetail strucRename)
        {
            string sFullpath = string.Empty;
            string sOperItemFile = string.Empty;
            try
            {                
                // Four work file names are reserved in turn; sFullpath is cleared before each call
                // because it is passed by ref and reused.
                objUtil.VerifyAndReassignFileName(sAppPath, "Quota_Args", ".txt", ref sFullpath);
                sOperItemFile = sFullpath;
                sFullpath = "";                
                objUtil.VerifyAndReassignFileName(sAppPath, "GetQuota_term_" + Util.CurrentUser(sAppPath), ".txt", ref sFullpath);
                string sEVSCmdTemp = sFullpath;
                string sIDTempEVSSet = Util.CurrentUser(sAppPath) + "\\IDTEMP";
                sFullpath = "";
                // cont_GetQuota later reads the result from the current user's IDTEMP folder under
                // the name OutputFile_GetQuota.txt.
                objUtil.VerifyAndReassignFileName(sAppPath, "OutputFile_GetQuota", ".txt", ref sFullpath);
                string sOuptputFile = sFullpath;
                sFullpath = "";
                objUtil.VerifyAndReassignFileName(sAppPath, "ErrorFile_GetQuota", ".txt", ref sFullpath);
                string sUsrErrPath = sFullpath;

                IDComponent.BackupRestore.EVSOperations objEVS = new IDComponent.BackupRestore.EVSOperations(sAppPath, sExePath, false);
                GlobalType.SearchMethods tempstrcSearch;
                tempstrcSearch = new GlobalType.SearchMethods();
                GlobalType.RenameDetail tempstrcRename;
                tempstrcRename = new GlobalType.RenameDetail();
                EVSAPIParameters tempstrcEvsApi = new EVSAPIParameters();

                // Fresh search and rename structs are built for the call, while the operation
                // flags come from the caller's strucOptType.
                tempstrcEvsApi.IntialiseEVSAPIParameters(objGlobal, strucOptType, tempstrcSearch,
                    tempstrcRename, sUserName, sPassword, sEVSCmdTemp, "", "",
                    sOuptputFile, sUsrErrPath, "", sOperItemFile, "",
                    sIDTempEVSSet, "", "", sPvtKey, 1, false,
                    0, true, "", "",
                    "mdt-check", false, "443", "",
                    false, "", "", 0, false, Util.CurrentUser(sAppPath), false,
                    UtilDedup.Instance.IsDedupServerUser(sUserName), UtilDedup.Instance.IsDedupServerEnabledUser(sUserName), false, "", false, false, "", false);

                objEVS.EVS_API_EXECUTE(tempstrcEvsApi, null);
            }
            catch (Exception exc)
            {
                objUtil.Write_Trace("EVSExecute (Tray): " + exc.ToString());
            }
        }

        /// <summary>
        /// True only when the application code equals "4", the ACCTYPE lookup succeeds, and its
        /// value is exactly "IBWIN"; any exception gives false.
        /// </summary>
        private bool IsRsyncUser()
        {
            string value = string.Empty;
            try
            {
                if (IDRIVEAPPLICATION == "4" && objUtil.ReadServerProfile(sAppPath + IBCOMMON + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", sUserName, sPassword, ref value))
                {
                    if (value != "" && value == "IBWIN")
                    {
                        return true;
                    }
                    return false;

                }
                return false;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("IsRsyncUser (Tray): " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Both ProxyName and ProxyPort in the Proxy section must be non-empty; if either is
        /// missing or a read throws, it reports false.
        /// </summary>
        public bool GetProxyStatus()
        {
            string ProxyName = "";
            string ProxyPort = "";
            try
            {
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, "Proxy", "ProxyName", ref ProxyName);
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, "Proxy", "ProxyPort", ref ProxyPort);
                if (ProxyName != "" && ProxyPort != "")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Values are found by plain text search: the text between attribute=" and the next quote
        /// is taken, so it does not depend on an XML parser or on the order of attributes.
        /// </summary>
        private void XMLParsing(Util objUtil, string str, ref AttributeDetails attribs,bool bQuotafrom)
        {
            string usedQuota = "";
            try
            {
                if (!bQuotafrom)
                {
                    // IndexOf returns 0 when the word starts the text, so a marker found at the
                    // very start does not count as success here.
                    if (str.IndexOf("SUCCESS") > 0)
                    {
                        bQuotaSuccess = true;
                        int startIndex = str.IndexOf("totalquota=\"");
                        if (startIndex >= 0)
                        {
                            startIndex += "totalquota=\"".Length;
                            int endIndex = str.IndexOf("\"", startIndex);
                            // For totalquota="1073741824", startIndex moves past the opening quote
                            // and the substring up to the closing quote gives "1073741824".
                            string totalQuota = str.Substring(startIndex, endIndex - startIndex);
                            if (totalQuota != "")
                            {
                                attribs.fTotalQuota = totalQuota;
                            }
                        }
                        startIndex = 0;
                        startIndex = str.IndexOf("usedquota=\"");
                        if (startIndex >= 0)
                        {
                            startIndex += "usedquota=\"".Length;
                            int endIndex = str.IndexOf("\"", startIndex);
                            string uQuota = str.Substring(startIndex, endIndex - startIndex);
                            if (uQuota != "")
                            {
                                attribs.fUsedQuota = uQuota;
                            }
                        }
                        // A stored EVSUSEDQUOTA that is non-empty and not "0" overrides the parsed
                        // used value before it is written back.
                        objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\" + sUserName, IBWINSERVERINI, ELMERAIDRIVE, "EVSUSEDQUOTA", ref usedQuota);
                        if (usedQuota != "" && usedQuota != "0")
                        {
                            attribs.fUsedQuota = usedQuota;
                        }
                        
                        WriteQuotaToINI(attribs.fUsedQuota);
                    }
                }
                else
                {
                    if (str.IndexOf("quota_used") > 0 && str.IndexOf("files_count") > 0)
                    {
                        bQuotaSuccess = true;
                        int startIndex = str.IndexOf("quota_used=\"");
                        if (startIndex >= 0)
                        {
                            startIndex += "quota_used=\"".Length;
                            int endIndex = str.IndexOf("\"", startIndex);
                            string uQuota = str.Substring(startIndex, endIndex - startIndex);
                            // Everything from the last space on is dropped, so "1048576 X" becomes
                            // "1048576"; a value with no space makes Substring throw, which the
                            // catch only traces.
                            uQuota = uQuota.Substring(0, uQuota.LastIndexOf(" "));
                            uQuota = uQuota.Trim();

                            if (uQuota != "")
                            {
                                attribs.fUsedQuota = uQuota;
                            }
                        }                        
                        string tquota="";
                        objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\" + sUserName, IBWINSERVERINI, ELMERAIDRIVE, "TQUOTA", ref tquota);
                        objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\" + sUserName, IBWINSERVERINI, ELMERAIDRIVE, "EVSUSEDQUOTA", ref usedQuota);                        
                        // Here the parsed value is written before the TQUOTA and EVSUSEDQUOTA
                        // overrides, so the INI keeps the output's number while attribs may take
                        // the stored ones.
                        WriteQuotaToINI(attribs.fUsedQuota);
                        if (tquota != "")
                        {
                            attribs.fTotalQuota = tquota;
                        }
                        if (usedQuota != "" && usedQuota != "0")
                        {
                            attribs.fUsedQuota = usedQuota;
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                objUtil.Write_Trace("XMLParsing (Tray): " + exc.Message);
            }
        }

        /// <summary>
        /// Reads cached quota keys from the user's INI and fills a local attribs; when either value
        /// is missing it only sets strResourceValue.
        /// </summary>
        private void QuatoFromFile()
        {
            string usedQuota = "";
            string allocQuota = "";
            string tQuota = "";
            AttributeDetails attribs = new AttributeDetails();            
            try
            {
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\" + sUserName, IBWINSERVERINI, ELMERAIDRIVE, "TQUOTA", ref tQuota);
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\" + sUserName, IBWINSERVERINI, ELMERAIDRIVE, "QUOTALIMIT", ref allocQuota);
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\" + sUserName, IBWINSERVERINI, ELMERAIDRIVE, "USPACEBYTES", ref usedQuota);
                
                if (usedQuota != "" && tQuota != "")
                {
                    attribs.fTotalQuota = tQuota;
                    attribs.fUsedQuota = usedQuota; 
                }
                else
                {
                    // An account with IsRsyncUser true gets the "of" text only if a total quota is
                    // stored; any other account gets the calculate prompt.
                    if (IsRsyncUser())
                    {
                        if (!string.IsNullOrEmpty(tQuota))
                        {
                            strResourceValue = LocalizationUtility.GetLocalizationString("MSG_OF");
                            strResourceValue = string.IsNullOrEmpty(strResourceValue) ? " of " : strResourceValue;                            
                        }
                    }
                    else
                    {
                        strResourceValue = LocalizationUtility.GetLocalizationString("MSG_CALC_QUOTA");
                        strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Click to calculate used quota" : strResourceValue;
                    }
                }
            }
            catch (Exception exc)
            {
                objUtil.Write_Trace("QuatoFromFile (Tray): " + exc.Message);
            }
        }

        /// <summary>
        /// Writes the raw byte count first, then megabyte figures for the used and total space; if
        /// either parse throws, the later writes are skipped.
        /// </summary>
        private void WriteQuotaToINI(string usedQuota)
        {
            string TQUOTA = "";            
            try
            {
                objUtil.WriteUserProfile(sAppPath + IBCOMMON + "\\" + sUserName, IBWINSERVERINI, ELMERAIDRIVE, "USPACEBYTES", usedQuota);
                long ptrVal=long.Parse(Util.ConvertToType("int64", usedQuota));
                if (ptrVal != 0)
                {
                    // Integer division truncates twice, so 5368709120 bytes becomes 5120 and
                    // 1048575 bytes becomes 0.
                    ptrVal = ptrVal / 1024 / 1024;
                }
                objUtil.WriteUserProfile(sAppPath + IBCOMMON + "\\" + sUserName, IBWINSERVERINI, ELMERAIDRIVE, "UsedSpace", ptrVal.ToString());
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\" + sUserName, IBWINSERVERINI, ELMERAIDRIVE, "TQUOTA", ref TQUOTA);
                // The total comes from TQUOTA already in the INI, not from the parsed output, so
                // it is only as current as the last stored value.
                long TotalBytes = long.Parse(Util.ConvertToType("int64", TQUOTA));
                if (TotalBytes != 0)
                {
                    TotalBytes = TotalBytes / 1024 / 1024;
                }                
                objUtil.WriteUserProfile(sAppPath + IBCOMMON + "\\" + sUserName, IBWINSERVERINI, ELMERAIDRIVE, "TotalSpace", TotalBytes.ToString());
            }
            catch (Exception exc)
            {
                objUtil.Write_Trace("WriteQuotaToINI (Tray): " + exc.Message);
            }
        }

        /// <summary>
        /// Returns the minutes since the stored quota-from-file stamp; when the stamp is missing or
        /// too short it writes the current time and returns 0.
        /// </summary>
        public double GetQutoafromTimeDifferent(string sUserName, Util objUtil)
        {
            string _StartDateTime = "";            
            TimeSpan ts;
            string[] timeArr = null;
            try
            {
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, sUserName + "_QuotaFrom", ref _StartDateTime);
                if (_StartDateTime != "")
                {
                    timeArr = _StartDateTime.Split("/".ToCharArray());
                    if (timeArr.Length >= 5)
                    {
                        // Parts are taken as month, day, year, hour, minute, second, matching the
                        // order in which cont_GetQuota writes them.
                        DateTime start=new DateTime(int.Parse(Util.ConvertToType("Int32", timeArr[2])),int.Parse(Util.ConvertToType("Int32", timeArr[0])),int.Parse(Util.ConvertToType("Int32", timeArr[1])),int.Parse(Util.ConvertToType("Int32", timeArr[3])),int.Parse(Util.ConvertToType("Int32", timeArr[4])),int.Parse(Util.ConvertToType("Int32", timeArr[5])));
                        // Building now from whole parts drops milliseconds, so both ends have
                        // one-second precision.
                        DateTime end=new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,DateTime.Now.Hour,DateTime.Now.Minute,DateTime.Now.Second);                        
                        ts = end - start;                        
                        // A stamp 7 minutes 30 seconds old gives 7.5, which is at least 5, so the
                        // from-file call runs.
                        return ts.TotalMinutes;
                    }
                    else
                    {
                        objUtil.WriteUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, sUserName + "_QuotaFrom", DateTime.Now.Month.ToString("00") + "/" +DateTime.Now.Day.ToString("00")+ "/" +DateTime.Now.Year.ToString("0000") + "/" +DateTime.Now.Hour + "/" +DateTime.Now.Minute + "/" + DateTime.Now.Second);
                        return 0;
                    }
                }
                else
                {
                    objUtil.WriteUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, sUserName + "_QuotaFrom", DateTime.Now.Month.ToString("00") + "/" +DateTime.Now.Day.ToString("00")+ "/" +DateTime.Now.Year.ToString("0000") + "/" +DateTime.Now.Hour + "/" +DateTime.Now.Minute + "/" + DateTime.Now.Second);
                    return 0;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("GetQutoafromTimeDifferent (Tray): " + ex.Message);
                // An error also yields 0, which the caller treats the same as a due
                // quota-from-file request.
                return 0;
            }
        }

        public void RSyncQuotaDisplay(string method, string usedQuota)
        {            
        }
    }
}
