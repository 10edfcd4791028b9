/*
 * Answers log requests with XML fragment strings: it returns the text of one session log file,
 * lists a user's recent log entries from every profile, and deletes a log item. Every path is
 * built as APPPATH + IBCOMMON + profile name + a Session subfolder, so the constructor must have
 * set those values first. The Util instance built from the same paths lists profiles, reads files
 * and deletes items. Failures are swallowed, and the methods return an "empty" or "fail" item or
 * an empty string instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using IDComponent.Log;
using IDComponent.Utility;
using IDComponent.AppResource;

namespace BrimeRel.RemoteManage
{
    #region Class LogviewProcess

    /// <summary>
    /// Contains methods to read logs based on input from client.
    /// </summary>
    internal class LogviewProcess
    {
        #region private variables

        /// <summary>
        /// List containing the column names of log data
        /// </summary>
        private List<string> logColumns;

        /// <summary>
        /// Base folder that the IBCOMMON folder name is appended to when building every log path.
        /// </summary>
        private string APPPATH = string.Empty;

        private string EXEPATH = string.Empty;

        /// <summary>
        /// Folder name looked up once from the resource dictionary under the key IBCOMMON.
        /// </summary>
        private string IBCOMMON = string.Empty;

        private Util objUtil;

        #endregion

        /// <summary>
        /// Parameterized Constructor for the class
        /// </summary>
        /// <param name="apppath">application path</param>
        /// <param name="exepath">executable path</param>
        public LogviewProcess(string apppath, string exepath)
        {
            this.APPPATH = apppath;
            this.EXEPATH = exepath;
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            // Attribute names are matched by position to the columns of each log DataTable row, so
            // this order must follow the column order of GetLogDetails.
            logColumns = new List<string> { "optype", "datetime", "duration", "status", "files", "bkpfiles", "type", "size", "alert", "mpc", "lpath", "filename" };
            objUtil = new Util(apppath, exepath);
        }

        /// <summary>
        /// Method to read log file of the given name 
        /// </summary>
        public string ReadLogfile(string content, string profilename)
        {
            string strResult = string.Empty;
            // Both values come from the request content, keyed by their attribute markers.
            string strFilename = Util.GetAttributeValue("filename=\"", content);
            string strOptype = Util.GetAttributeValue("operation=\"", content);
            try
            {
                // Backup-like names are normalised before restore names, so "backup restore"
                // becomes "Backup", and "Backup" no longer contains "restore". Any other value is
                // used as the folder name unchanged.
                if ((strOptype.ToLowerInvariant().Contains("backup")) || (strOptype.ToLowerInvariant().Contains("continuous")) || (strOptype.ToLowerInvariant().Contains("cdp")))
                {
                    strOptype = "Backup";
                }
                if ((strOptype.ToLowerInvariant().Contains("restore")))
                {
                    strOptype = "Restore";
                }
                string strCommonFolder = APPPATH + IBCOMMON + "\\";
                string strOpFolder = strCommonFolder + profilename + "\\Session\\" + strOptype + "\\";
                string strLogPath = strOpFolder + strFilename;
                // Both resolved paths must stay under the folder above them, so a profile name or
                // file name holding ".." cannot reach files outside the operation folder.
                if (IsInsideFolder(strOpFolder, strCommonFolder) && IsInsideFolder(strLogPath, strOpFolder))
                {
                    strResult = objUtil.ReadLogFile(strLogPath, (char)10, 4096L, 2);
                }
            }
            catch (Exception) { }
            // Covers a path rejected by the folder check, an exception and an empty file alike.
            if (string.IsNullOrEmpty(strResult))
                strResult = "<item cmd=\"empty\"/>";
            return strResult;
        }

        /// <summary>
        /// Checks whether the given path resolves to a location below the given folder
        /// </summary>
        private static bool IsInsideFolder(string path, string folder)
        {
            // The separator is appended before the prefix test so that a sibling such as
            // "...\Backup2\x" does not match the folder "...\Backup".
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Read the user's latest logs from the Log folder of each profile
        /// </summary>
        public string ReadLatestLogs(string username, int noofdays)
        {
            string strLogData = string.Empty;
            string strLogfolderPath = string.Empty;
            int iCount = 0;
            Dictionary<string, List<string>> dictLogs = new Dictionary<string, List<string>>();
            // Each profile is read on its own, and an exception in one profile only drops that
            // profile.
            List<string> profilenames = objUtil.GetProfileNames();
            foreach (string profilename in profilenames)
            {
                try
                {
                    strLogfolderPath = APPPATH + IBCOMMON + "\\" + profilename + "\\Session\\LOGXML\\";
                    if (Directory.Exists(strLogfolderPath))
                    {
                        List<string> lstLogs = new List<string>();
                        int eachProfileLogCount = 0;
                        // The cutoff is midnight today minus noofdays, so 7 keeps entries from
                        // midnight seven days ago onward.
                        DataTable data = LogManager.Instance.GetLogDetails(strLogfolderPath, DateTime.Now.Date.Subtract(new TimeSpan(noofdays, 0, 0, 0, 0)), false);
                        // Rows are taken newest first, so the later trimming keeps the most recent
                        // entries of each profile.
                        foreach (DataRow row in data.Select(string.Empty, "DateTime DESC"))
                        {
                            // Only rows whose Username equals the requested name, ignoring case,
                            // become items.
                            if (row["Username"].ToString().ToLowerInvariant() == username.ToLowerInvariant())
                            {
                                string strLogRow = "<item ";
                                Object[] items = row.ItemArray;
                                // The last column is never written, and the second-last column is
                                // treated as a path.
                                for (int i = 0; i < items.Length - 1; i++)
                                {
                                    if (i == (items.Length - 2))
                                    {
                                        string source = (string)items[i];
                                        int index = source.LastIndexOf("\\");
                                        // Only the part after the last backslash is kept, so
                                        // "C:\a\b.log" becomes "b.log". A value with no backslash
                                        // gives LastIndexOf -1 and is kept whole.
                                        source = source.Substring(index + 1);                                     
                                        strLogRow += logColumns[i] + "=\"" + Util.xmlCharConversion(source) + "\" ";
                                    }
                                    else
                                    {
                                        // Operation labels are shortened to the names used in
                                        // ReadLogfile, and an empty value omits its attribute
                                        // entirely.
                                        if (items[i].ToString() == "Continuous Data Protection")
                                            items[i] = "CDP";
                                        else if (items[i].ToString() == "Local Backup")
                                            items[i] = "Backup";
                                        else if (items[i].ToString() == "Local Restore")
                                            items[i] = "Restore";
                                        else if (items[i].ToString() == "DiskImage Backup")
                                            items[i] = "Backup";
                                        else if (items[i].ToString() == "DiskImage Restore")
                                            items[i] = "Restore";
                                        else if (items[i].ToString() == String.Empty)
                                            continue;
                                        // The mpc value is passed through XML character
                                        // conversion, and the lpath value is escaped as it
                                        // goes into its attribute.
                                        items[i] = logColumns[i] == "mpc" ? Util.xmlCharConversion(items[i].ToString(), false) : items[i];
                                        strLogRow += logColumns[i] + "=\"" + (logColumns[i] == "lpath" ? Util.xmlCharConversion(items[i].ToString()) : items[i]) + "\" ";
                                    }
                                }
                                // The profile is added so that each item can be traced back to its
                                // profile once all profiles are merged.
                                strLogRow += "prof=\"" + Util.xmlCharConversion(profilename, false) + "\"";
                                strLogRow += "/>" + Environment.NewLine;
                                lstLogs.Add(strLogRow);
                                eachProfileLogCount++;
                                iCount++;
                            }
                        }
                        // A repeated profile name makes Add throw, and the catch then skips that
                        // profile's second set of rows.
                        dictLogs.Add(profilename, lstLogs);
                    }
                }
                catch (Exception) { }
            }
            // Under 500 items in total, every item is returned in profile order.
            if (dictLogs.Values.Sum(k => k.Count) < 500)
            {
                strLogData = string.Join(string.Empty, dictLogs.Values.SelectMany(item => item).ToArray());
            }
            else
            {
                // The share is divided by all profile names, including those without a LOGXML
                // folder. For example, 4 profiles give 125 items each.
                int pendingLogCount = 0, logCountPerProfile = 500 / profilenames.Count;
                // Profiles are taken smallest first, so the slots that small profiles leave unused
                // can be passed on to the larger ones.
                Dictionary<string, List<string>> dictionary = dictLogs.OrderBy(item => item.Value.Count).ToDictionary(item => item.Key, item => item.Value);
                for (int countProfile = 0; countProfile < dictionary.Count; countProfile++)
                {
                    List<string> lstOfLog = dictionary.Values.ElementAt(countProfile);
                    if (lstOfLog.Count < logCountPerProfile)
                    {
                        strLogData += string.Join(string.Empty, lstOfLog.ToArray());
                        pendingLogCount += (logCountPerProfile - lstOfLog.Count);
                        continue;
                    }
                    // Unused slots are spread over the profiles still to come. With counts 100,
                    // 300 and 400, the share is 166 and the first profile leaves 66 unused. The
                    // second profile then gets 166 + 66/2 = 199 and takes 198 items, and the third
                    // gets 166 + 66 = 232 and takes 231 items.
                    int iIndex = logCountPerProfile + (pendingLogCount / (dictionary.Count - countProfile));
                    // GetRange takes iIndex - 1 items, capped at the list length, from the newest
                    // end.
                    strLogData += string.Join(string.Empty, lstOfLog.GetRange(0, Math.Min(iIndex - 1, lstOfLog.Count)).ToArray());
                }
            }
            return strLogData;
        }

        public string LogDelete(string profiename, string content)
        {
            try
            {
                // The ok or fail result depends only on the Boolean from DeleteLogItem.
                if (objUtil.DeleteLogItem(profiename, content))
                    return "<item cmd=\"ok\"/>";
                else
                    return "<item cmd=\"fail\"/>";
            }
            catch
            {
                // An exception during the deletion is reported as fail, the same as a false
                // result.
                return "<item cmd=\"fail\"/>";
            }

        }
    }

    #endregion
}
