/*
 * Turns one line of output, expected to be a single self-closing element, into fields of an
 * AttributeDetails. XMLParser checks the line's shape and then lets the operation's OpType choose
 * which attributes to read. Each read delegates to Util.GetAttributeValue with a name ending in
 * =". The caller owns the AttributeDetails, and each case overwrites only the fields it reads. A
 * Parser builds its own GlobalOperation and Util at construction, and the authlist case and
 * ParseSnapShotFolders use these.
 */
using System;
using System.Windows.Forms;

namespace Client.Utility
{
    /// <summary>
    /// The result holder that XMLParser fills. Text fields start empty and counts start at zero. A
    /// field keeps its value until some case writes it.
    /// </summary>
    public class AttributeDetails
    {
        public string fName = string.Empty;
        public string fBackUpsetName = string.Empty;
        public string fSize = string.Empty;
        public string frestype = string.Empty;
        public string fMod_Time = string.Empty;
        public string fVersion = string.Empty;
        public string fRefId = string.Empty;
        public string fType = string.Empty;
        public string fCumSize = string.Empty;
        public string fTottrfrate = string.Empty;
        public string fTrfrate = string.Empty;
        public string fTotpercentage = string.Empty;
        public string fTotelapse = string.Empty;
        public string fTotleft = string.Empty;
        public string fBkupstart = string.Empty;
        public string fDesc = string.Empty;
        public string fCount = string.Empty;
        public long fTotalItems;
        public string fTotalQuota = string.Empty;
        public string fUsedQuota = string.Empty;
        public string fQuatoError = string.Empty;
        public string fUserName = string.Empty;
        public long fSyncFilesCount = 0;
        public long fTotalFileCount = 0;
        public long fBackedupFilesCount = 0;
        public long fRemainingFilesCount = 0;
        public string IsEntireMachineBackupIncremental = "";
    }

    public class Parser
    {
        /// <summary>
        /// Built in the constructor from that GlobalOperation's paths. The authlist case uses it to
        /// read the UseCLU setting.
        /// </summary>
        IDComponent.Utility.Util objUtil;
        /// <summary>
        /// Used only by ParseSnapShotFolders. XMLParser's parameter of the same name hides it.
        /// </summary>
        GlobalOperation GlobalOp;
        /// <summary>
        /// Returns true whenever the line is one self-closing element, even if OpType matches no
        /// case and nothing is filled. Returns false for an empty line, a wrong shape or any
        /// exception, such as a null strData or a count that fails to parse. Fields written before
        /// an exception stay written.
        /// </summary>
        public bool XMLParser(GlobalOperation GlobalOp, string strData, ref AttributeDetails fAttributes)
        {
            try
            {
                if (strData.CompareTo("") != 0)
                {
                    // Drops any prefix before the first '<'. For xy<e fname="a"/> the index is 2,
                    // so the line becomes <e fname="a"/>. An index of 0 leaves the line as it is.
                    // An index of -1 (no '<') leaves text that fails the shape test below.
                    int temp_int = strData.IndexOf('<');
                    if (temp_int > 0)
                    {
                        strData = strData.Substring(temp_int);
                    }
                    // Only newline characters are trimmed from the ends. A trailing carriage
                    // return or space therefore makes the EndsWith test fail.
                    strData = strData.Trim(new char[] { '\n' });
                    if (strData.StartsWith("<") && strData.EndsWith("/>"))
                    {
                        // OpType comes from the caller's operation, not from this Parser's own
                        // GlobalOperation.
                        switch (GlobalOp.OpType)
                        {
                            case "Backup":
                                // A non-empty desc marks a message line. For such a line only the
                                // user name and backup set name are read, and the progress fields
                                // keep their earlier values.
                                fAttributes.fDesc = GetAttributeValue("desc=\"", strData);
                                if (fAttributes.fDesc == "")
                                {
                                    fAttributes.fName = GetAttributeValue("fname=\"", strData);
                                    fAttributes.fSize = GetAttributeValue("size=\"",strData );
                                    fAttributes.fVersion = GetAttributeValue("file_ver=\"",strData );
                                    fAttributes.fCumSize = GetAttributeValue("cumsize=\"", strData);
                                    fAttributes.fTotelapse = GetAttributeValue("telapse=\"",strData );
                                    fAttributes.fTotleft = GetAttributeValue("tleft=\"", strData);
                                    fAttributes.fTotpercentage = GetAttributeValue("totpers=\"", strData);
                                    fAttributes.fTottrfrate = GetAttributeValue("totrfsize=\"", strData);
                                    fAttributes.fTrfrate = GetAttributeValue("trfrate=\"", strData);
                                    fAttributes.fBkupstart = GetAttributeValue("bckstart=\"", strData);
                                    fAttributes.fType = GetAttributeValue("type=\"", strData);
                                    fAttributes.fUserName = GetAttributeValue("username=\"", strData);
                                    fAttributes.fBackUpsetName = GetAttributeValue("bkpSetName=\"",strData );

                                    // TryParse sets temp to 0 when the attribute is missing or not
                                    // a number. The count then becomes 0 rather than keeping an
                                    // old value.
                                    long temp;
                                    long.TryParse(GetAttributeValue("backedupFilesCount=\"",strData), out temp);
                                    fAttributes.fBackedupFilesCount = temp;
                                    long.TryParse(GetAttributeValue("remainingFilesCount=\"",strData), out temp);
                                    fAttributes.fRemainingFilesCount = temp;
                                    fAttributes.IsEntireMachineBackupIncremental = GetAttributeValue("IsEntireMachineBackupIncremental=\"", strData);
                                }
                                else
                                {
                                    fAttributes.fUserName = GetAttributeValue("username=\"", strData);
                                    fAttributes.fBackUpsetName = GetAttributeValue("bkpSetName=\"", strData);
                                }
                                break;

                            case "Restore":
                                // Same split as Backup, but without the set name or the file
                                // counts.
                                fAttributes.fDesc = GetAttributeValue("desc=\"",strData);
                                if (fAttributes.fDesc == "")
                                {
                                    fAttributes.fName = GetAttributeValue("fname=\"",strData);
                                    fAttributes.fSize = GetAttributeValue("size=\"",strData);
                                    fAttributes.fVersion = GetAttributeValue("file_ver=\"",strData);
                                    fAttributes.fCumSize = GetAttributeValue("cumsize=\"",strData);
                                    fAttributes.fTotelapse = GetAttributeValue("telapse=\"",strData);
                                    fAttributes.fTotleft = GetAttributeValue("tleft=\"",strData);
                                    fAttributes.fTotpercentage = GetAttributeValue("totpers=\"",strData);
                                    fAttributes.fTottrfrate = GetAttributeValue("totrfsize=\"",strData);
                                    fAttributes.fTrfrate = GetAttributeValue("trfrate=\"",strData);
                                    fAttributes.fBkupstart = GetAttributeValue("bckstart=\"",strData);
                                    fAttributes.fType = GetAttributeValue("type=\"",strData);
                                    fAttributes.fUserName = GetAttributeValue("username=\"", strData);
                                }
                                else
                                {
                                    fAttributes.fUserName = GetAttributeValue("username=\"", strData);                                
                                }
                                break;

                            case "authlist":
                                 string IsOptimizedDB = string.Empty;
                                // Fills IsOptimizedDB from the UseCLU entry read through Util. The
                                // next two checks can force it to "1", which selects the first
                                // attribute set below.
                                objUtil.ReadUserProfile(GlobalOp.sAppPath + IDComponent.Utility.Util.IBCOMMON + "\\", IDComponent.Utility.Util.IBWINIDRIVEINI, IDComponent.Utility.Util.ELMERAIDRIVE, "UseCLU", ref IsOptimizedDB);
                                if (UserDetails.IDRIVEAPPLICATION == 4 && objUtil.IsOptimizedDB(GlobalOp.sUsername) && GlobalOp.isTrashRestore)
                                    IsOptimizedDB = "1";
                                if (IDComponent.Utility.UtilDedup.Instance.IsDedupServer && GlobalOp.IsSnapShotRestore)
                                    IsOptimizedDB = "1";
                                // The first attribute set keeps restype raw. The other set reads
                                // resname, ver and lmd instead and maps restype.
                                if (UserDetails.GetUserDetailsObj().bIsRsyncUser || UserDetails.IDRIVEAPPLICATION==2 || UserDetails.IDRIVEAPPLICATION==3 || GlobalOp.bIsLocalBackup || IsOptimizedDB=="1")
                                {
                                    fAttributes.fName = GetAttributeValue("fname=\"", strData);
                                    fAttributes.fSize = GetAttributeValue("size=\"", strData);
                                    fAttributes.fVersion = GetAttributeValue("file_ver=\"", strData);
                                    fAttributes.fMod_Time = GetAttributeValue("mod_time=\"", strData);
                                    fAttributes.frestype = GetAttributeValue("restype=\"", strData);
                                }
                                else
                                {
                                    fAttributes.fName = GetAttributeValue("resname=\"", strData);
                                    fAttributes.fSize = GetAttributeValue("size=\"", strData);
                                    fAttributes.fVersion = GetAttributeValue("ver=\"", strData);
                                    fAttributes.fMod_Time = GetAttributeValue("lmd=\"", strData);
                                    // A restype of "1" becomes "F". Any other value, including a
                                    // missing attribute, becomes "D".
                                    fAttributes.frestype = GetAttributeValue("restype=\"", strData)=="1"?"F":"D";
                                }
                                
                                break;

                            // Only search lines read ref_id, into fRefId.
                            case "search":
                                fAttributes.fName = GetAttributeValue("fname=\"",strData);
                                fAttributes.fSize = GetAttributeValue("size=\"",strData);
                                fAttributes.fVersion = GetAttributeValue("file_ver=\"",strData);
                                fAttributes.fRefId = GetAttributeValue("ref_id=\"",strData);
                                fAttributes.fMod_Time = GetAttributeValue("mod_time=\"",strData);
                                fAttributes.frestype = GetAttributeValue("restype=\"",strData);

                                break;

                            // Versions read ver, not file_ver, into fVersion.
                            case "versions":
                                fAttributes.fName = GetAttributeValue("fname=\"",strData);
                                fAttributes.fSize = GetAttributeValue("size=\"",strData);
                                fAttributes.fVersion = GetAttributeValue("ver=\"",strData);
                                fAttributes.fMod_Time = GetAttributeValue("mod_time=\"",strData);

                                break;

                            case "getsize":
                                // message goes into fQuatoError for both size and quota lines.
                                fAttributes.fQuatoError = GetAttributeValue("message=\"",strData);
                                fAttributes.fDesc = GetAttributeValue("desc=\"",strData);
                                fAttributes.fSize = GetAttributeValue("folder_size=\"",strData);
                                fAttributes.fCount = GetAttributeValue("files_count=\"",strData);
                                break;

                            case "getquota":
                                fAttributes.fQuatoError = GetAttributeValue("message=\"",strData);
                                fAttributes.fDesc = GetAttributeValue("desc=\"",strData);
                                fAttributes.fTotalQuota = GetAttributeValue("totalquota=\"",strData);
                                fAttributes.fUsedQuota = GetAttributeValue("usedquota=\"",strData);
                                fAttributes.fCount = GetAttributeValue("files_count=\"",strData);
                                break;

                            // These three share one case. tot_items_deleted passes through
                            // ConvertToType before long.Parse. If the value then fails to parse,
                            // long.Parse throws, the method returns false, and fName stays already
                            // set.
                            case "delete":
                            case "dft":
                            case "archive cleanup":
                                fAttributes.fName = GetAttributeValue("fname=\"",strData);
                                string sTempStr = GetAttributeValue("tot_items_deleted=\"",strData);
                                fAttributes.fTotalItems = long.Parse(IDComponent.Utility.Util.ConvertToType("int64", sTempStr));
                                break;
                            case "mto":
                                fAttributes.fName = GetAttributeValue("fname=\"", strData);
                                string sTempStrMTO = GetAttributeValue("tot_items_moved=\"", strData);
                                fAttributes.fTotalItems = long.Parse(IDComponent.Utility.Util.ConvertToType("int64", sTempStrMTO));
                                break;
                            // Both bandwidth directions read only trf_rate.
                            case "bandwidth_up":
                            case "bandwidth_dn":
                                fAttributes.fTrfrate = GetAttributeValue("trf_rate=\"", strData);
                                break;
                            // create_time is stored in fMod_Time.
                            case "getproperties":
                                fAttributes.fMod_Time = GetAttributeValue("create_time=\"", strData);
                                fAttributes.fCount = GetAttributeValue("files_count=\"", strData);
                                fAttributes.fSize = GetAttributeValue("size=\"", strData);
                                break;
                            // Snapshot lines reuse fSize and fCount, as getsize does.
                            case "snap-shot":
                                fAttributes.fSize = GetAttributeValue("folder_size=\"", strData);
                                fAttributes.fCount = GetAttributeValue("files_count=\"", strData);
                                break;
                        }              
                        return true;
                    }
                    else
                        return false;

                }
                else
                    return false;

            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Each Parser captures the current account through a new GlobalOperation.
        /// ParseSnapShotFolders therefore uses the user name as it was when the Parser was built.
        /// </summary>
        public Parser()
        {
            GlobalOp = new GlobalOperation();
            objUtil = new IDComponent.Utility.Util(GlobalOp.sAppPath, GlobalOp.sEXEPath);
        }

        /// <summary>
        /// Callers pass the name with its =" suffix, as in size=". The lookup itself is left to
        /// Util.
        /// </summary>
        public string GetAttributeValue(string strAttribName, string sTemp_str)
        {
            return IDComponent.Utility.Util.GetAttributeValue(strAttribName, sTemp_str);
        }

        /// <summary>
        /// Hands the data and the captured user name to Util.
        /// </summary>
        public string ParseSnapShotFolders(string sData)
        {
            return IDComponent.Utility.Util.ParseSnapShotFolders(sData, GlobalOp.sUsername);
        }
    }
}
