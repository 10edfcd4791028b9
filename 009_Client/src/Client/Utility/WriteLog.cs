#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;

using IDComponent.Utility;
using IDComponent.BackupRestore;
using UserControls;
using System.Management;
using UserControls.Utility;
using IDComponent.LDB;
using IDComponent.TCP;

#endregion

namespace Client.Utility
{
    /// <summary>
    /// One instance carries state between calls. The foldername field is set by the two public log
    /// methods and read by CreateHeader, so a call that doesn't set it reuses whatever folder the
    /// previous call chose.
    /// </summary>
    public class WriteLog
    {
        #region Member variable declaration

        /// <summary>
        /// Foldername defines the folder to which to write
        /// </summary>
        private string foldername = "Others";

        /// <summary>
        /// variable to hold the Get localized string Private constant.
        /// </summary>
        private string IBCOMMON = string.Empty;
        #endregion

        /// <summary>
        /// Starts true. DBRecreation sets it to false just before running the engine, and both
        /// ps_ReindexOutputReceived and DBRecreation itself set it back to true, which ends the
        /// wait loop there.
        /// </summary>
        private bool IsReindexComplete = true;

        public WriteLog()
        {
            // The resource value becomes a folder segment in every log path built below, so each
            // write depends on this lookup having run in the constructor.
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
        }

        /// <summary>
        /// Method to write to log file by parsing the XML received by the engine
        /// </summary>
        /// <returns>returns true if successful and false if unsuccessful</returns>
        public bool OperationWriteLog(Util objUtil, GlobalOperation m_GlobalOp, DateTime strSartTime,
            Dictionary<string, string> deviceIDList = null, Dictionary<string, string> serverRootIDList = null)
        {
            string strOutput = "";
            AttributeDetails ParsedText = new AttributeDetails();
            string[] sResult = null;
            string tempresult = "";
            Parser Parser = new Parser();
            string filename = "";
            string compname = "";
            string sXMLFileName = "";
            // Stays 0 unless a parsed output line carries a nonzero fTotalItems, and it is the
            // item count handed to WriteToXMLFile.
            long nTotalItems = 0;
            long nSkippedItems = 0;
            bool bStatus = false;

            // Any exception below is written to the trace and turns into a false return, so a
            // partly written log is possible.
            try
            {
                //Get the compname
                compname = objUtil.GetCompName(m_GlobalOp.sUsername.Trim());

                // The return value fills bStatus, which gates the main logging branch; for archive
                // cleanup both the name and the status are replaced a few lines further on.
                bStatus = Util.CreateTimeStampFile(ref filename);
                // Operation types are compared in lower case. A type not matched here leaves
                // foldername unchanged, which is "Others" on a new instance or the previous call's
                // folder.
                if (m_GlobalOp.OpType.ToLowerInvariant() == "delete" || m_GlobalOp.OpType.ToLowerInvariant() == "dft" || m_GlobalOp.OpType.ToLowerInvariant() == "emptytrash")
                {
                    // While the main form reports that sync is not complete, delete-type results
                    // go to the Archive Cleanup folder rather than Delete.
                    if (!Forms.Main_UI.m_OperComplete.IsSyncComplete)
                    {
                        foldername = "Archive Cleanup";
                    }
                    else
                    {
                        foldername = "Delete";
                    }
                }
                else if (m_GlobalOp.OpType.ToLowerInvariant() == "mto")
                {
                    foldername = "PutBack";
                }
                else if (m_GlobalOp.OpType.ToLowerInvariant() == "archive cleanup")
                {
                    foldername = "Archive Cleanup";
                    // Archive cleanup uses a differently built file name and forces bStatus to
                    // true, so the main branch runs even when the earlier timestamp call failed.
                    filename = Util.CreateCDPTimeStampFile();
                    bStatus = true;
                }
                //Read the result from the output file
                bool bread = objUtil.ReadUTF8file(m_GlobalOp.sAppPath + m_GlobalOp.sLocalTemp + "\\", m_GlobalOp.sOutputLog, ref strOutput, 0);

                // The XML log name is derived from filename, so it has to come after the
                // archive-cleanup replacement above.
                Util.CreateXMLTimeStampFile(filename, ref sXMLFileName);

                // Empty trash is handled on its own and always returns true once it gets past this
                // point; the outcome is recorded only in the log text and in the status passed to
                // WriteToXMLFile.
                if (m_GlobalOp.OpType.ToLowerInvariant() == "emptytrash")
                {
                    string content = string.Empty;
                    int msgFormStatus = 1;
                    CreateHeader(m_GlobalOp, objUtil, filename, sXMLFileName, strSartTime);
                    int empytrashCount = 0;

                    if (!string.IsNullOrEmpty(strOutput))
                    {
                        // For example, tot_items_deleted="12" gives a count of 12, so the log says
                        // success with status 1, while "0" or a missing attribute gives failure
                        // with status 2. A non-numeric value makes Convert.ToInt32 throw, which
                        // ends in the catch and a false return.
                        string tempVal = Util.GetAttributeValue("tot_items_deleted=\"", strOutput);
                        if (!string.IsNullOrEmpty(tempVal.Trim()))
                        {
                            empytrashCount = Convert.ToInt32(tempVal.Trim());
                        }
                        if (empytrashCount > 0)
                        {
                            content = "Empty trash success.";

                        }
                        else
                        {
                            content = "Empty trash failure.";
                            msgFormStatus = 2;

                        }
                    }
                    else
                    {
                        content = "Empty trash failure.";
                        msgFormStatus = 2;

                    }

                    // The same one-line result is appended to the session log and to the
                    // per-computer log, so the two files stay parallel.
                    objUtil.File_WriteAppend(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + Util.CurrentUser(m_GlobalOp.sAppPath) + "\\Session\\" + foldername + "\\", filename, content, true, true, 3, System.Text.Encoding.Unicode);
                    objUtil.File_WriteAppend(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\logs\\" + m_GlobalOp.sUsername + "\\" + compname + "\\log\\", sXMLFileName, content, true, true, 3, System.Text.Encoding.Unicode);

                    // nTotalItems is still 0 on this path, so the recorded item count is 0 even on
                    // success.
                    objUtil.WriteToXMLFile(strSartTime, System.DateTime.Now, m_GlobalOp.sUsername, filename, msgFormStatus, nTotalItems, 0, 0, 0, "emptytrash", "string", false);
                    return true;
                }

                // The main path needs a successful read, non-empty output and a valid timestamp
                // file name; otherwise it returns false without writing a header.
                if (bread == true && strOutput != "" && bStatus == true)
                {
                    //Split the read result into list of string based on the delimiters
                    sResult = strOutput.Split(new char[] { '\n', '\r' });

                    // Splitting on '\n' and '\r' separately turns each CRLF into an extra empty
                    // entry. For example, "line\r\n" becomes "line", "", "" (three entries) and
                    // passes this check, while one line without a newline gives one entry, so the
                    // method returns false with nothing written.
                    if (sResult.Length > 2)
                    {
                        CreateHeader(m_GlobalOp, objUtil, filename, sXMLFileName, strSartTime);
                        string content = "[SUCCESS]" + Environment.NewLine;

                        //Parse the each result to get the list of files that were successfully deleted
                        for (long i = 0; i < sResult.Length; i++)
                        {
                            if (sResult[i] != "")
                            {
                                tempresult = sResult[i];

                                // Text before the first '<' is dropped, so "12: <item .../>"
                                // becomes "<item .../>". A line without '<' is kept as it is and
                                // then fails the element check below.
                                int index = tempresult.IndexOf('<');
                                if (index > 0)
                                    tempresult = tempresult.Substring(index);

                                // Only single-line, self-closing elements are parsed; every other
                                // line is skipped for writing.
                                if (tempresult.StartsWith("<") && tempresult.EndsWith("/>"))
                                {
                                    // ParsedText is one object shared across all lines, and the
                                    // total-items check further down reads it even for lines that
                                    // were not parsed on this pass.
                                    Parser.XMLParser(m_GlobalOp, tempresult, ref ParsedText);

                                    if (ParsedText.fName != "")
                                    {
                                        //set the content to empty to avoid duplicate updation of [SUCCESS] tag
                                        if (!string.IsNullOrEmpty(content))
                                        {
                                            content = string.Empty;
                                        }

                                        string filenameDisp = ParsedText.fName;

                                        //=== Changes done for MTO with PC name ===
                                        if (deviceIDList != null && serverRootIDList != null)
                                        {
                                            // This rewrites the second path segment from a device
                                            // ID into a computer name; it runs only when both
                                            // lookup tables are given.
                                            filenameDisp = GetFileNameWithMPC(ParsedText.fName, deviceIDList, serverRootIDList);
                                        }
                                        //============== End ==========================

                                        if (m_GlobalOp.OpType == "delete" || m_GlobalOp.OpType == "mto" || m_GlobalOp.OpType == "archive cleanup")
                                        {
                                            //put back
                                            if (deviceIDList != null)
                                            {
                                                // When a device table is supplied for these types,
                                                // the name is written here and continue skips the
                                                // total-items update below for this line. The type
                                                // comparison above is case-sensitive, unlike the
                                                // lower-cased checks elsewhere.
                                                objUtil.File_WriteAppend(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + Util.CurrentUser(m_GlobalOp.sAppPath) + "\\Session\\" + foldername + "\\", filename, filenameDisp, true, true, 1, System.Text.Encoding.Unicode);
                                                objUtil.File_WriteAppend(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\logs\\" + m_GlobalOp.sUsername + "\\" + compname + "\\log\\", sXMLFileName, filenameDisp, true, true, 1, System.Text.Encoding.Unicode);
                                                continue;
                                            }
                                        }
                                        // Each parsed name goes to both logs, in the same order as
                                        // the engine output.
                                        objUtil.File_WriteAppend(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + Util.CurrentUser(m_GlobalOp.sAppPath) + "\\Session\\" + foldername + "\\", filename, filenameDisp, true, true, 1, System.Text.Encoding.Unicode);
                                        objUtil.File_WriteAppend(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\logs\\" + m_GlobalOp.sUsername + "\\" + compname + "\\log\\", sXMLFileName, filenameDisp, true, true, 1, System.Text.Encoding.Unicode);
                                    }
                                }

                                if (ParsedText.fTotalItems != 0)
                                {
                                    // For archive cleanup the count comes from the operation's own
                                    // delete counter, not from the parsed value.
                                    if (m_GlobalOp.OpType.ToLowerInvariant() == "archive cleanup")
                                        nTotalItems = m_GlobalOp.nFileDelCount;
                                    else
                                        nTotalItems = ParsedText.fTotalItems;
                                }
                            }

                        }

                        //Archive cleanup - failed items handling

                        if (File.Exists(m_GlobalOp.sAppPath + m_GlobalOp.sLocalTemp + "\\Delete.txt"))
                        {
                            // An optional Delete.txt in the local temp folder replaces strOutput
                            // and sResult. Both are reused from the main parse above.
                            bread = objUtil.ReadUTF8file(m_GlobalOp.sAppPath + m_GlobalOp.sLocalTemp + "\\", "Delete.txt", ref strOutput, 0);
                            if (bread && !string.IsNullOrEmpty(strOutput))
                            {
                                //Split the read result into list of string based on the delimiters
                                sResult = strOutput.Split(new char[] { '\n', '\r' });

                                List<string> archive_Fail = new List<string>();
                                archive_Fail.AddRange(sResult);

                                //Calculate the skipped count
                                nSkippedItems = (sResult.Length / 2) + 1 - nTotalItems;
                                // The skipped count estimates lines from CRLF-split entries. For
                                // example, "a\r\nb\r\nc" splits into 5 entries, so 5 / 2 + 1 = 3
                                // lines, and with nTotalItems of 1 that gives 2 skipped.
                                if (sResult.Length != 0 && nSkippedItems > 0)
                                {
                                    for (long i = 0; i < sResult.Length; i++)
                                    {

                                    }
                                }
                            }
                        }
                        // The summary is recorded with status 1 and the lower-cased operation type
                        // as its kind.
                        objUtil.WriteToXMLFile(strSartTime, System.DateTime.Now, m_GlobalOp.sUsername, filename, 1, nTotalItems, 0, 0, 0, m_GlobalOp.OpType.ToLowerInvariant(), "string", false);
                        if (m_GlobalOp.OpType.ToLowerInvariant() == "archive cleanup")
                        {
                            // Archive cleanup also passes the session file's relative path to
                            // Write_Log.
                            objUtil.Write_Log(@"\Session\" + foldername + @"\" + filename, "", 5);
                        }
                        return true;
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception excpn)
            {
                
                // The trace combines the inner exception text (if any), the message and the stack
                // trace in that order.
                objUtil.Write_Trace("Exception in OperationWriteLog:" +
                    (excpn.InnerException != null ? excpn.InnerException.ToString() : string.Empty) + excpn.Message.ToString() + excpn.StackTrace.ToString());
                return false;
            }
        }

        //get the filename in 'deviceID/fileName' format
        private string GetFileNameWithMPC(string filename, Dictionary<string, string> deviceIDList, Dictionary<string, string> serverRootIDList)
        {
            // Expects a leading '/' so that index 1 is the device ID; for example "/dev1/a/b.txt"
            // splits into "", "dev1", "a", "b.txt". A path with fewer than two segments throws
            // IndexOutOfRangeException.
            char[] split = { '/' };
            string[] str = filename.Split(split);
            // The lookups are chained. A device ID is first mapped through deviceIDList, and that
            // result is then looked up as a key in serverRootIDList.
            if (deviceIDList.ContainsKey(str[1]))
            {
                str[1] = deviceIDList[str[1]];
            }
            if (serverRootIDList != null && serverRootIDList.ContainsKey(str[1]))
            {
                str[1] = serverRootIDList[str[1]];
                // The " (this computer)" suffix is removed so that only the bare name appears in
                // the log.
                if (str[1].Contains(" (this computer)"))
                {
                    str[1] = str[1].Replace(" (this computer)", "");
                }
            }
            string tempFileName = string.Empty;
            foreach (string t in str)
            {
                // Every segment gets a trailing '/', so "/dev1/a/b.txt" with dev1 mapped to PC
                // becomes "/PC/a/b.txt/", including a slash after the file name.
                tempFileName = tempFileName + t + "/";
            }
            return tempFileName;
        }

        /// <summary>
        /// Method to create header for the log file
        /// </summary>
        /// <param name="GlobalOp">GlobalOp object</param>
        /// <param name="objUtil">Util object</param>
        /// <param name="filename">Name of the file to create</param>
        /// <param name="sXMLFileName">XML file name</param>
        /// <param name="strStartTime">start time</param>
        /// <returns>returns true if successful and false if unsuccessful</returns>
        private bool CreateHeader(GlobalOperation GlobalOp, Util objUtil, string filename, string sXMLFileName, DateTime strStartTime)
        {
            try
            {
                // Builds the header that starts both log files; the operation-specific part is
                // chosen from the lower-cased type.
                StringBuilder content = new StringBuilder(string.Empty);

                string version = "[" + Util.ProductName + " version: " + Util.GetAppVersion() + " Release Date: " + Util.GetReleaseDate() + "]";

                //Create header
                content.Append("[HEADER:]" + Environment.NewLine + version + Environment.NewLine + "[Username: " + GlobalOp.sUsername + " ]" + Environment.NewLine + "[Start Time: " + strStartTime + " ]" + Environment.NewLine);

                // The delete/dft and put-back headers end without a trailing newline, while empty
                // trash ends with one; any other type gets only the generic header lines.
                if (GlobalOp.OpType.ToLowerInvariant() == "delete" || GlobalOp.OpType.ToLowerInvariant() == "dft")
                {
                    content.Append("[Delete Operation]" + Environment.NewLine + "[Deleted Content]");
                }
                else if (GlobalOp.OpType.ToLowerInvariant() == "emptytrash")
                {
                    content.Append("[Empty Trash Operation]" + Environment.NewLine);
                }
                else if (GlobalOp.OpType.ToLowerInvariant() == "mto")
                {
                    content.Append("[PutBack Operation]" + Environment.NewLine + "[Moved Content]");
                }
                else if (GlobalOp.OpType.ToLowerInvariant().Equals("archive cleanup"))
                {
                    // Archive cleanup replaces the whole header. It drops the version line, uses
                    // an End Time taken now in the current culture instead of the start time, and
                    // reads the backup set from the open main form. If that form is missing, the
                    // cast throws, which leads to a false return.
                    content.Clear().Append("[HEADER:]" + Environment.NewLine + "[Username: " + GlobalOp.sUsername + " ]" + Environment.NewLine + "[Backup set: " + ((Forms.Main_UI)Application.OpenForms["Main_UI"]).m_CurrentBackupSet + " ]" + Environment.NewLine + "[End Time: " + DateTime.Now.ToString(CultureInfo.CurrentCulture.DateTimeFormat) + " ]" + Environment.NewLine);
                    content.Append("[Archive Cleanup Operation]" + Environment.NewLine + "[Deleted Content]");
                }
                // Both files receive the same header text. The session path uses the foldername
                // field, so the caller must set the field before calling.
                objUtil.File_WriteAppend(GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + Util.CurrentUser(GlobalOp.sAppPath) + "\\Session\\" + foldername + "\\", filename, content.ToString(), true, true, 0, System.Text.Encoding.Unicode);
                string compname = objUtil.GetCompName(GlobalOp.sUsername.Trim());
                objUtil.File_WriteAppend(GlobalOp.sAppPath + "\\" + IBCOMMON + "\\logs\\" + GlobalOp.sUsername + "\\" + compname + "\\log\\", sXMLFileName, content.ToString(), true, true, 0, System.Text.Encoding.Unicode);
                return true;
            }
            catch
            {
                // Every failure here is swallowed, and both callers ignore the returned value.
                return false;
            }
        }
		
		/// <summary>
        /// Method to write to log file by parsing the deleted files list  
        /// </summary>
        /// <param name="objUtil">Object list of IDComponent.Utils</param>
        /// <param name="m_GlobalOp">GlobalOperation object</param>
        /// <param name="strSartTime">start time of operation</param>
        /// <param name="deleteditems">deleted file list</param>
        /// <returns>returns true if successful and false if unsuccessful</returns>
        public bool WriteDeleteLogForPortable(Util objUtil, GlobalOperation m_GlobalOp, DateTime strSartTime, List<string> deleteditems)
        {
            string strOutput = "";
            AttributeDetails ParsedText = new AttributeDetails();
            string strTempfile = "";
            Parser Parser = new Parser();
            string filename = "";
            string compname = "";
            string sXMLFileName = "";
            long ncount = 0;
            EVSLDBOPerations LDB = null;

            StringBuilder strError = new StringBuilder(string.Empty);
            try
            {
                // The folder rule matches OperationWriteLog's: Archive Cleanup until sync is
                // complete, Delete afterwards.
                if (!Forms.Main_UI.m_OperComplete.IsSyncComplete)
                    foldername = "Archive Cleanup";
                else
                    foldername = "Delete";


                // The remote tree's disk ID is used as the server root when the database is opened
                // below; the main form must be open or the cast fails into the catch.
                string sroot = ((Forms.Main_UI)Application.OpenForms["Main_UI"]).TreeView_Remote.m_treeViewAdv.DiskID;

                /* Read the result from the output file */

                bool bread = objUtil.ReadUTF8file(m_GlobalOp.sAppPath + m_GlobalOp.sLocalTemp + "\\", m_GlobalOp.sOutputLog, ref strOutput, 0);

                // Unlike OperationWriteLog, the timestamp call's result is ignored here.
                Util.CreateTimeStampFile(ref filename);

                bool bStatus = false;
                objUtil.Write_Trace("Entered in WriteLog");
                // Rsync users get the regular database object, while others get the portable one
                // located on the drive derived from the app data path.
                if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    LDB = EVSLDBOPerations.GetLDBObject(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath, Util.CurrentUser(m_GlobalOp.sAppPath));
                }
                else
                {
                    LDB = PortableEVSLDBOPerations.GetPortableLDBObject(m_GlobalOp.sAppPath, m_GlobalOp.sEXEPath, Util.CurrentUser(m_GlobalOp.sAppPath), objUtil.GetPortableDrive(objUtil.APPDATA_PATH));
                }
                string sTempFileName = "";

                Util.CreateTimeStampFile(ref sTempFileName);
                sTempFileName = sTempFileName.Replace(" ", "_");

                // For a sync-enabled user the database is opened under the sync username instead
                // of the regular one.
                if (objUtil.IsSyncEnabled(m_GlobalOp.sUsername))
                    bStatus = true;


                if (bStatus)
                {
                    LDB.DB_InitializeDB(m_GlobalOp.sAppPath, m_GlobalOp.sSyncUsername, DBOpType.DB_RW, sroot);
                }
                else
                {
                    LDB.DB_InitializeDB(m_GlobalOp.sAppPath, m_GlobalOp.sUsername, DBOpType.DB_RW, sroot);
                }


                // The XML log name is derived from the session file name before the header is written.
                Util.CreateXMLTimeStampFile(filename, ref sXMLFileName);
                // The header is written before any items, so even an empty list leaves a header in
                // both logs.
                CreateHeader(m_GlobalOp, objUtil, filename, sXMLFileName, strSartTime);

                compname = objUtil.GetCompName(m_GlobalOp.sUsername.Trim());

                // Empty entries are skipped but still count toward deleteditems.Count, which is
                // used for the totals below.
                for (int i = 0; i < deleteditems.Count; i++)
                {
                    if (deleteditems[i] != "")
                    {
                        // Paths are stored with forward slashes in both the logs and the database
                        // calls.
                        strTempfile = deleteditems[i].Replace('\\', '/');
                        if (strTempfile != "")
                        {
                            objUtil.File_WriteAppend(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + Util.CurrentUser(m_GlobalOp.sAppPath) + "\\Session\\" + foldername + "\\", filename, strTempfile, true, true, 1, System.Text.Encoding.Unicode);
                            objUtil.File_WriteAppend(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\logs\\" + m_GlobalOp.sUsername + "\\" + compname + "\\log\\", sXMLFileName, strTempfile, true, true, 1, System.Text.Encoding.Unicode);

                        }
                        if (m_GlobalOp.OpType.ToLowerInvariant() == "delete")
                        {
                            // The "NA" call with 2 is issued after every 1000 recorded deletions
                            // and once more at the end. For example, 2500 items trigger it before
                            // items 1001 and 2001, and then the final block handles the remaining
                            // 500.
                            if (ncount % 1000 == 0 && ncount != 0 && LDB != null && m_GlobalOp.OpType.ToLowerInvariant() == "delete")
                            {
                                LDB.DB_DeleteRecordDB("NA", false, 2);

                                ncount = 0;
                            }

                            if (m_GlobalOp.OpType.ToLowerInvariant() == "delete" && LDB != null)
                            {

                                if (strTempfile != "")
                                {
                                    // A trailing '/' marks the entry as a folder, which is passed
                                    // as true.
                                    if (strTempfile.EndsWith("/"))
                                        LDB.DB_DeleteRecordDB(strTempfile, true, 1);
                                    else
                                        LDB.DB_DeleteRecordDB(strTempfile, false, 1);
                                }

                                ncount++;

                            }

                        }
                    }
                }


                if (deleteditems.Count != 0)
                {
                    // The total line goes to a session path built from the stripped profile name
                    // rather than from CurrentUser, which differs from the per-item writes above.
                    objUtil.File_WriteAppend(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + Util.StripSpecialChars(Util.GetCurrentProfilename()) + "\\Session\\" + foldername + "\\", filename, "Total Number of Items : " + deleteditems.Count, true, true, 0, System.Text.Encoding.Unicode);
                    objUtil.File_WriteAppend(m_GlobalOp.sAppPath + "\\" + IBCOMMON + "\\logs\\" + m_GlobalOp.sUsername + "\\" + compname + "\\log\\", sXMLFileName, ParsedText.fName, true, true, 0, System.Text.Encoding.Unicode);
                }

                // This flushes the remainder left after the last full block of 1000.
                if (ncount > 0 && LDB != null)
                {
                    LDB.DB_DeleteRecordDB("NA", false, 2);

                    ncount = 0;
                }

                if (LDB != null)
                {
                    // In application mode 1 the upload-listing setting is updated before the
                    // database is closed. In modes 2 and 3 the database is cleaned up and merged
                    // after closing, then closed again.
                    if(UserDetails.IDRIVEAPPLICATION==1)
                        objUtil.SetRestLdbIniUploadListing("BgdLdb", m_GlobalOp.sUsername,false);

                    LDB.DB_UnInitializeDB();
                    if (UserDetails.IDRIVEAPPLICATION == 2 || UserDetails.IDRIVEAPPLICATION == 3)
                    {
                        LDB.DB_CleanupDB(m_GlobalOp.sUsername);
                        LDB.DB_BackupMerge(m_GlobalOp.sUsername);
                        LDB.DB_UnInitializeDB();
                    }
                }

                

                // The summary uses foldername as the operation kind and the full list count,
                // including empty entries.
                objUtil.WriteToXMLFile(strSartTime, System.DateTime.Now, m_GlobalOp.sUsername, filename, 1, deleteditems.Count, 0, 0, 0, foldername,"string",true);

                return true;
            }
            catch (Exception excpn)
            {
                // On failure the database is still closed, and the upload-listing update runs for
                // modes 1 and 4.
                if (LDB != null)
                {
                    if (UserDetails.IDRIVEAPPLICATION == 1 || UserDetails.IDRIVEAPPLICATION == 4)
                        objUtil.SetRestLdbIniUploadListing("BgdLdb", m_GlobalOp.sUsername, false);

                    LDB.DB_UnInitializeDB();
                }

                objUtil.Write_Trace("WriteDeleteLogForPortable: " + excpn.Message);
                return false;
            }
            finally
            {
                // Runs after both success and failure. For rsync users doing a delete, it sends a
                // delete-entries command over TCP with Unix-style paths and a job ID of "Default
                // BackupSet_" plus the profile name.
                if (m_GlobalOp.OpType.ToLowerInvariant() == "delete" && UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    string jobId = "Default BackupSet_" + Util.GetCurrentProfilename();
                    deleteditems = deleteditems.Select(item => Util.ConvertToUnixPath(item)).ToList();
                    DBDelete dbdelete = new DBDelete(deleteditems, false, m_GlobalOp.sUsername, Util.StripSpecialChars(m_GlobalOp.sprofilename), IDComponent.LDB.DedupUtility.DBOpType.DB_OPEN_FAILED, "id", false, jobId, true, "");
                    IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(new DeleteDBEntriesApplicationCommand("MAINUI", dbdelete, ApplicationCommands.APPCMD_DELETE_DB_ENTRIES, "delete", System.Diagnostics.Process.GetCurrentProcess().Id));
                }
            }
        }

        /// <summary>
        /// Method to Delegate form to show reindex completed .
        /// </summary>        
        private delegate void Delegatefunc(MessageBoxForm msgFormbox);

        /// <summary>
        /// Method to reindexing completed .In case of re-index case  
        /// </summary>        
        private static void ShowReindexComleted(MessageBoxForm msgForm)
        {
            //Synchronous call
            if (msgForm.InvokeRequired)
            {
                // When called off the UI thread, the same method is invoked on the form's thread,
                // and Invoke waits for it to finish.
                Delegatefunc del = new Delegatefunc(ShowReindexComleted);
                msgForm.Invoke(del, new object[] { msgForm });
            }


            //check whether the message box form is showing
            if (msgForm.Visible)
            {
                // The progress form is hidden first, and then the localized completion message is
                // shown.
                msgForm.Visible = false;
                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REINDEXINGCOMPLETE"));
            }
        }

        /// <summary>
        /// Method to Delegate form to process ReindexSql in background and critical section of read after write blocking. 
        /// </summary> 
        /// <param name="sRecord">Contains Record to write in local db</param>
        /// <returns></returns>
        private event ReindexOutputHandler ReindexOutputReceived;
        /// <summary>
        /// The bool result tells ps_ReindexOutputReceived whether a record was applied, and only a
        /// true result marks the reindex as complete.
        /// </summary>
        private delegate bool ReindexOutputHandler(string sRecord);
        private void ps_ReindexOutputReceived(string sRecord)
        {
            // When the handler reports success for any non-empty record, the wait loop in
            // DBRecreation ends; so does the engine's exit. The event must have a subscriber, or
            // it throws.
            if (!string.IsNullOrEmpty(sRecord) && ReindexOutputReceived(sRecord))
            {
                IsReindexComplete = true;
            }
        }

        public void DBRecreation()
        {
            // Everything comes from a new GlobalOperation, so paths and credentials are its
            // defaults rather than a caller's settings.
            GlobalOperation objGlob = new GlobalOperation();

            Util objUtil = new Util(objGlob.sAppPath, objGlob.sEXEPath);
            EVSOperations evsOps = new EVSOperations(objGlob.sAppPath, objGlob.sEXEPath, UserDetails.GetUserDetailsObj().bIsRsyncUser);
            EVSGlobals evsGlob = new EVSGlobals();
            IDComponent.Utility.GlobalType.OperationTypes enmOperation = new IDComponent.Utility.GlobalType.OperationTypes();
            IDComponent.Utility.GlobalType.SearchMethods enmSearchMethod = new IDComponent.Utility.GlobalType.SearchMethods();
            IDComponent.Utility.GlobalType.RenameDetail objRename = new IDComponent.Utility.GlobalType.RenameDetail();
            PortableEVSLDBOPerations LDB = null;
            Forms.Main_UI ui = null;
            string sMyKey = string.Empty;
            string sUser = string.Empty;
            string sPword = string.Empty;
                
            string sDeviceID = string.Empty;
            string scmdReindexArgs = string.Empty;
            try
            {
                string sTerminateFile = objGlob.sAppPath + "reindex_term.txt";
                // The file written here is also passed to the engine as its terminate file, with
                // the content "1".
                objUtil.WriteFile(objGlob.sAppPath, "reindex_term.txt", "1", System.Text.Encoding.Unicode);

                // The main form must be open. Otherwise ui is null and the call at GetPortablePath
                // throws into the catch.
                ui = ((Forms.Main_UI)System.Windows.Forms.Application.OpenForms["Main_UI"]);

                // Reindex always uses the portable database object, whatever the rsync setting is.
                LDB = PortableEVSLDBOPerations.GetPortableLDBObject(objGlob.sAppPath, objGlob.sEXEPath, Util.CurrentUser(objGlob.sAppPath), objUtil.GetPortableDrive(objUtil.APPDATA_PATH));

                objGlob.sTerminateFile = objGlob.sAppPath + "reindex_term.txt";
                objGlob.sErrorLog = objGlob.sAppPath + objGlob.sLocalTemp + "\\ErrorFile_reindex.txt";
                objGlob.sArgsFile = "ReindexArgs.txt";
                enmOperation.reindex = true;

                evsGlob.sPortablePath = ui.GetPortablePath();

                // Engine output lines flow to ps_ReindexOutputReceived, which forwards them to
                // DB_RecreateDatabase. Both subscriptions must exist before the engine runs, and
                // calling DBRecreation again on one instance adds the database handler a second
                // time, in which case the event returns only the last handler's result.
                evsOps.AuthListOutputReceived += new EVSOperations.AuthListOutputHandler(ps_ReindexOutputReceived);
                ReindexOutputReceived += new ReindexOutputHandler(LDB.DB_RecreateDatabase);
                // Sync-enabled users reindex with the sync credentials, and all other users with
                // the regular ones.
                if (objUtil.IsSyncEnabled(objGlob.sUsername)) { sUser = objGlob.sSyncUsername; sPword = objGlob.sSyncPassword; }
                else { sUser = objGlob.sUsername; sPword = objGlob.sPassword; }

                
                Forms.Main_UI objMainUI = ((Forms.Main_UI)System.Windows.Forms.Application.OpenForms["Main_UI"]);
                // A non-dedup server opens the database with an empty server root, while a dedup
                // server uses the remote tree's disk ID.
                if (!UtilDedup.Instance.IsDedupServer)
                {
                    ((EVSLDBOPerations)LDB).DB_InitializeDB(objGlob.sAppPath, sUser, DBOpType.DB_BACKUP, "");
                }
                else
                {
                    ((EVSLDBOPerations)LDB).DB_InitializeDB(objGlob.sAppPath, sUser, DBOpType.DB_BACKUP, objMainUI.TreeView_Remote.m_treeViewAdv.DiskID);
                }

                // This is cleared just before the engine runs, so any applied record can set it
                // again.
                IsReindexComplete = false;
                EVSAPIParameters evsParam = new EVSAPIParameters();
                evsParam.IntialiseEVSAPIParameters(evsGlob, enmOperation, enmSearchMethod, objRename, sUser, sPword, objGlob.sTerminateFile, string.Empty, objGlob.sPortablePath, objGlob.sOutputLog, objGlob.sErrorLog, string.Empty, objGlob.sArgsFile, string.Empty, string.Empty, string.Empty, sMyKey, objGlob.sPvtKey, 0, false,
                    0, true, string.Empty, objGlob.sAppPath, "reindex", UserDetails.GetUserDetailsObj().bIsRsyncUser, string.Empty, string.Empty, true, string.Empty, string.Empty, 0, objGlob.bIsLocalBackup, Util.CurrentUser(objGlob.sAppPath),
                    false, UtilDedup.Instance.IsDedupServerUser(sUser), UtilDedup.Instance.IsDedupServerEnabledUser(sUser));
                // The server root is set to the disk ID whatever the dedup setting is.
                evsParam.ServerRoot = objMainUI.TreeView_Remote.m_treeViewAdv.DiskID;
                evsOps.EVS_API_EXECUTE(evsParam, null);
                // EVS_API_EXECUTE returns once the engine has exited, so no record can follow: the
                // wait below ends even when the engine failed or sent no record that was applied.
                IsReindexComplete = true;

                // ShowProcessing is called with false and the drive combo box is re-enabled. The
                // same pair runs again after the wait loop, and neither runs if an exception
                // occurs.
                ui.ShowProcessing(false, LocalizationUtility.GetLocalizedMessage("MSG_REINDEX_DB"));
                ui.EnableDisableDriveCmbbox(true);

                // The UI thread is kept responsive by pumping messages every 20 ms. The loop ends
                // once a record has been applied successfully or the engine has exited.
                while (IsReindexComplete == false)
                {
                    Thread.Sleep(20);
                    System.Windows.Forms.Application.DoEvents();
                }
                ui.ShowProcessing(false, LocalizationUtility.GetLocalizedMessage("MSG_REINDEX_DB"));
                ui.EnableDisableDriveCmbbox(true);
            }
            catch (Exception e)
            {
                // Failures are only traced; the method returns nothing, so the caller cannot tell
                // whether the reindex succeeded.
                objUtil.Write_Trace("DBRecreation: " + e.Message);
            }
        }
    }
}
