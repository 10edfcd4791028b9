/*
 * Drives the Exchange 2010 and 2013 backup helpers for restore and tree building and exchanges
 * data with them through files. The constructor points Applocation at the local application path,
 * where ExchTreeInfo.ini is read after each helper run. ExeName picks the helper by version,
 * looking the version up when ExchVersion is 0. ExchangeRestore writes the database list to a
 * per-user file, then either restores in process or launches the helper, and judges the outcome by
 * failure files it cleared beforehand. The tree methods launch the helper with a mode argument and
 * parse the INI into the caller's hashtable.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security;
using System.Collections;
using System.Collections.Generic;

namespace AdvanceBackup
{
    class ExchangeServer2010
    {
        /// <summary>
        /// Starts as the startup folder, but the constructor replaces it with IBLocalpath, so every
        /// INI read below uses the local application path.
        /// </summary>
        private string Applocation = "";
        /// <summary>
        /// Helper executable names from resources; ExeName returns one of the two.
        /// </summary>
        private static string IB_ID_EXCHBKP2010EXE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IB_ID_EXCHBKP2010EXE");
        private static string IB_ID_EXCHBKP2013EXE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IB_ID_EXCHBKP2013EXE");

        public string IBLocalpath;
        public string GetLocalpath()
        {
            string sTemp = "";
            try
            {
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util("", "");
                objUtil.Read_File_Line_ASCII(Application.StartupPath, "\\IBLocalAppPath.txt", ref sTemp);

            }
            catch (Exception esx)
            { }
            return sTemp;
        }
        public ExchangeServer2010()
        {
            Applocation = Application.StartupPath;
            IBLocalpath = GetLocalpath();
            Applocation = IBLocalpath;
        }

        /// <summary>
        /// Begins restore of Exchange databases
        /// </summary>
        /// <param name="Db_List">List of Exchange DB</param>
        /// <param name="Sch_Username">UserName</param>
        /// <param name="ExchDest">Destination Folder</param>
        /// <param name="sRecDBName">Database name for a single database restore</param>
        /// <returns>true/false</returns>
        public bool ExchangeRestore(List<string> Db_List, string Sch_Username, string ExchDest, string sRecDBName)
        {
            bool Result = true;
            try
            {
                IDComponent.Utility.Util Objutil = new IDComponent.Utility.Util(IBLocalpath, Application.StartupPath);
                
                // Helper path: the short form of the startup folder plus the version-specific name
                // from ExeName, which may trigger a version lookup.
                string strArgv1 = IDComponent.Utility.Util.GetShortPath(Application.StartupPath) + "\\" + ExeName;
                string strArgv2 = "";
                // These status files are cleared first, so the existence checks at the end only
                // see files produced by this restore.
                IDComponent.Utility.Util.Delete(false, IBLocalpath + @"\IBCOMMON\Restorefailure.txt");
                IDComponent.Utility.Util.Delete(false, IBLocalpath + @"\IBCOMMON\mountfailure.txt");
                IDComponent.Utility.Util.Delete(false, IBLocalpath + @"\IBCOMMON\mount.txt");
                IDComponent.Utility.Util.Delete(false, IBLocalpath + @"\IBCOMMON\ExchangeVSS_Trace.txt");
                IDComponent.Utility.Util.Delete(false, IBLocalpath + @"\IBCOMMON\VSS_status.txt");
                // The converted destination is used both in the helper arguments and in the
                // ExchBackupINI.ini lookup.
                ExchDest = Objutil.GetUNCPath(ExchDest);
                string msg = "";
                for (int i = 0; i < Db_List.Count; i++)
                {
                    // Each name is followed by char 8, so DB1 and DB2 give "DB1", char 8, "DB2",
                    // char 8; an empty list writes an empty file.
                    msg = msg + Db_List[i] + (char)8;
                }
                string path = IBLocalpath + "\\IBCOMMON\\" + Sch_Username + "\\RestoresetExch2010.txt";
                Objutil.WriteFile(IBLocalpath + "\\IBCOMMON\\" + Sch_Username, "\\RestoresetExch2010.txt", msg, Encoding.ASCII);
                // The arguments are mode "3", the destination with a trailing backslash and the
                // list file, each quoted; the Replace then doubles every backslash, so C:\Bk\
                // becomes C:\\Bk\\.
                strArgv2 = "\"3\"" + " " + "\"" + ExchDest + "\\\"" + " " + "\"" + path + "\"";
                strArgv2 = strArgv2.Replace(@"\", @"\\");


                string vssCap = string.Empty;
                // VSS_NOSPLIT in the destination's ExchBackupINI.ini selects the path: "yes",
                // trimmed and compared case-insensitively, restores in process, and any other
                // value launches the helper.
                Objutil.ReadUserProfile(ExchDest + "\\", "ExchBackupINI.ini", "EXCHDB_BACKUP", "VSS_NOSPLIT", ref vssCap);
                if (vssCap.Trim().ToLowerInvariant() == "yes")
                {
                    bool bIsSingleDBRestore = false;
                    string sRedirExch = null;
                    string sRedirPath = null;
                    // A non-empty sRecDBName marks a single-database restore; the redirect
                    // arguments stay null.
                    if (!string.IsNullOrEmpty(sRecDBName))
                    {
                        bIsSingleDBRestore = true;
                    }

                    ExchDBBkp.Exch_db objexchrestore = new ExchDBBkp.Exch_db();
                    objexchrestore.ExchangeRestore(ExchDest + "\\", path, sRecDBName, sRedirExch, sRedirPath, bIsSingleDBRestore);
                }
                else
                {
                    AdvanceBackup.Exchange.ExchangeUtil.ShellExecuteforSQlExchange(strArgv1, strArgv2);
                }

                //trace file to check the status of the restore operation
                //verifying Restorefailure.txt as it contains the restore error message and level
                //it verifies the restore for mounted/dismounted
                if (File.Exists(IBLocalpath + @"\IBCOMMON\Restorefailure.txt"))
                    Result = false;

                //trace file to check whether EBP is used & whether dismount/mount worked fine - to set the bWasMounted, so that it can restore the dismounted database.
                if (File.Exists(IBLocalpath + @"\IBCOMMON\mountfailure.txt"))
                    Result = false;
             }
            catch (Exception ex) 
            {
                MessageBox.Show(ex.Message.ToString());
                // Any exception is shown in a message box and reported as failure, skipping the
                // failure-file checks.
                return false;
            }
            return Result;
        }

        /// <summary>
        /// 0 means the version is not yet known; ExeName fills it on first use.
        /// </summary>
        public Int64 ExchVersion { get; set; }

        public string ExeName
        {
            get
            {
                // Looks the version up through a new ExchangeServer object and caches it so later
                // calls skip the lookup; if the lookup leaves 0, it is repeated on the next call.
                if (ExchVersion == 0)
                {
                    ExchangeServer objExchange = new ExchangeServer();
                    objExchange.GetExchangeVersionInfo();
                    ExchVersion = objExchange.sExchangeVersion;
                }
                if (ExchVersion == 2013)
                {
                    return IB_ID_EXCHBKP2013EXE;
                }
                // Any value other than 2013, including 2010 and 0, selects the 2010 helper.
                return IB_ID_EXCHBKP2010EXE;
            }
        }

        public void Fillexchangetreeview()
        {

        }

        /// <summary>
        /// Reads the server name and database names from ExchTreeInfo.ini
        /// </summary>
        /// <param name="ServerName">Name of the server</param>
        /// <param name="m_ExchangeDB">List of DB</param>
        /// <param name="sError">Error message when Exchange is not installed</param>
        public void Fillexchangetreeview(ref string ServerName, ref System.Collections.Hashtable m_ExchangeDB, ref string sError)
        {
            try
            {
                IDComponent.Utility.Util Objutil = new IDComponent.Utility.Util("", "");
                // Helper mode "0" writes the server and database details to ExchTreeInfo.ini,
                // which is read just after; sError is set when the file exists and its flag is
                // not "1", or to the error message when a step fails.
                AdvanceBackup.Exchange.ExchangeUtil.ShellExecuteforSQlExchange(Application.StartupPath + @"\" + ExeName, "0");

                // With no INI file, the outputs are left untouched and sError stays as the caller
                // passed it.
                if (System.IO.File.Exists(Applocation + "\\ExchTreeInfo.ini"))
                {
                    string Exchange = "";
                    Objutil.ReadUserProfile(Applocation, "ExchTreeInfo.ini", "IBEXCHINFO", "EXCHANGE", ref Exchange);

                    if (Exchange == "1")
                    {
                        Exchange = "";
                        Objutil.ReadUserProfile(Applocation, "ExchTreeInfo.ini", "IBEXCHINFO", "EXCHServer", ref  Exchange);
                        // The server name and EXCHDatabaseNames come from the same IBEXCHINFO
                        // section; the database value is stored as one string, not split.
                        ServerName = Exchange;
                        Exchange = "";
                        Objutil.ReadUserProfile(Applocation, "ExchTreeInfo.ini", "IBEXCHINFO", "EXCHDatabaseNames", ref  Exchange);
                        // Hashtable.Add throws if the caller's table already holds this key, and
                        // the catch then passes the error message back through sError.
                        m_ExchangeDB.Add("EXCHDatabaseNames", Exchange);
                    }
                    else
                    {
                        // Any flag other than "1" reports Exchange as not installed.
                        sError = UserControls.Utility.LocalizationUtility.GetLocalizedMessage(@"EXCH_SRV_NOT_INSTALLED");
                    }
                }

            }
            catch (Exception ex) { sError = ex.Message; }
        }

        /// <summary>
        /// Fill Mailbox for tree view.
        /// </summary>
        /// <param name="SRName">SRName</param>
        /// <param name="m_ExchangeInfo">m_ExchangeInfo</param>
        /// <returns>returns bool value </returns>
        public bool FillMailboxfortree(ref List<string> SRName, ref Hashtable m_ExchangeInfo)
        {
            // After the helper runs in mode "4", ExchTreeInfo.ini lists servers in
            // IBEXCHINFO/EXCHServer, separated by char 8. Each server is mapped to its database
            // list, and each server\database key to the value stored for that database under the
            // server's section.
            IDComponent.Utility.Util Objutil = new IDComponent.Utility.Util(IBLocalpath,Application.StartupPath);

            try
            {
                string Exchange = string.Empty;
                // Replaces the caller's table through the ref parameter, so earlier entries are
                // dropped, while SRName is only appended to.
                m_ExchangeInfo = new Hashtable();

                AdvanceBackup.Exchange.ExchangeUtil.ShellExecuteforSQlExchange(Application.StartupPath + @"\" + ExeName, "4");

                if (File.Exists(Applocation + "\\ExchTreeInfo.ini"))
                {
                    // Checking for Exchange or not
                    Objutil.ReadUserProfile(Applocation, "ExchTreeInfo.ini", "IBEXCHINFO", "EXCHANGE", ref Exchange);

                    // Any non-empty EXCHANGE value counts here, unlike the "1" check in
                    // Fillexchangetreeview.
                    if (!string.IsNullOrEmpty(Exchange))
                    {
                        Exchange = string.Empty;
                        Objutil.ReadUserProfile(Applocation, "ExchTreeInfo.ini", "IBEXCHINFO", "EXCHServer", ref Exchange);
                        string[] sVal = Exchange.Split((char)8);
                        // Example: "SRV1", char 8, "SRV2", char 8, splits into three parts and
                        // takes this branch, as does a single "SRV1" followed by char 8 (two
                        // parts); only a name with no separator, such as "SRV1", falls to the else
                        // branch.
                        if (sVal.Length >= 2)
                        {
                            foreach (string sTemp in sVal)
                            {
                                if (!string.IsNullOrEmpty(sTemp))
                                {
                                    SRName.Add(sTemp);
                                    Exchange = string.Empty;
                                    // Each server's database list sits in the server's own section
                                    // under the key Exchdatabase.
                                    Objutil.ReadUserProfile(Applocation, "ExchTreeInfo.ini", sTemp, "Exchdatabase", ref Exchange);
                                    #region HANDLESPECIALCHAR
                                    //This is added to handle special characters appears in database name
                                    //if we are unable to add it in hash table - we are removing and add
                                    try
                                    {
                                        m_ExchangeInfo.Add(sTemp, Exchange);
                                    }
                                    catch(Exception exp)
                                    {
                                        Objutil.Write_Trace("Error in FillMailboxfortree - removing the item: " + exp.Message.ToString());
                                        Objutil.Write_Trace("Error in FillMailboxfortree - removing the item name: " + sTemp);
                                        // On a failed Add, the existing entry is removed and
                                        // re-added, so the last value read for a key wins.
                                        m_ExchangeInfo.Remove(sTemp);
                                        m_ExchangeInfo.Add(sTemp, Exchange);
                                    }
                                    #endregion
                                    if (!string.IsNullOrEmpty(Exchange))
                                    {
                                        // Each non-empty database name is looked up as a key in
                                        // the server's section; only non-empty results are stored,
                                        // under server\database.
                                        string[] sval1 = Exchange.Split((char)8);

                                        for (int i = 0; i < sval1.Length; i++)
                                        {
                                            if (sval1[i] != string.Empty)
                                            {
                                                Exchange = string.Empty;
                                                Objutil.ReadUserProfile(Applocation, "ExchTreeInfo.ini", sTemp, sval1[i], ref Exchange);

                                                if (!string.IsNullOrEmpty(Exchange))
                                                {
                                                    // This Add is not guarded; a duplicate key reaches
                                                    // the outer catch and the method returns false.
                                                    m_ExchangeInfo.Add(sTemp + @"\" + sval1[i], Exchange);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            string sTemp = Exchange;
                            SRName.Add(Exchange);
                            Exchange = string.Empty;
                            // In the single-server case, the database list is read from IBEXCHINFO
                            // under a key named after the server, while the per-database values
                            // below still come from the server's own section.
                            Objutil.ReadUserProfile(Applocation, "ExchTreeInfo.ini", "IBEXCHINFO" , sTemp, ref Exchange);

                            #region HANDLESPECIALCHAR
                            //This is added to handle special characters appears in database name
                            //if we are unable to add it in hash table - we are removing and add
                            try
                            {
                                m_ExchangeInfo.Add(sTemp, Exchange);
                            }
                            catch (Exception exp)
                            {
                                Objutil.Write_Trace("Error in FillMailboxfortree - removing the item: " + exp.Message.ToString());
                                Objutil.Write_Trace("Error in FillMailboxfortree - removing the item name: " + sTemp);
                                m_ExchangeInfo.Remove(sTemp);
                                m_ExchangeInfo.Add(sTemp, Exchange);
                            }
                            #endregion

                            if (!string.IsNullOrEmpty(Exchange))
                            {
                                string[] sval1 = Exchange.Split((char)8);

                                for (int i = 0; i < sval1.Length; i++)
                                {
                                    if (sval1[i] != string.Empty)
                                    {
                                        Exchange = string.Empty;
                                        Objutil.ReadUserProfile(Applocation, "ExchTreeInfo.ini", sTemp, sval1[i], ref Exchange);

                                        if (!string.IsNullOrEmpty(Exchange))
                                        {
                                            m_ExchangeInfo.Add(sTemp + @"\" + sval1[i], Exchange);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }               
            }
            catch (Exception ex) 
            {
                Objutil.Write_Trace("Error in ExchangeServer2010.FillMailboxfortree: " + ex.Message.ToString());
                // Failures are traced and returned as false; entries added before the failure stay
                // in the table.
                return false;
            }
            return true;
        }
    }
}
