/*
 * Collects Exchange server details for a backup and restore tool and saves them in INI files that
 * later steps read back. GetExchangeVersionInfo turns a file version into a year,
 * GetExchangeStatusinfo records storage groups and database states through CDOEXM, and the tree
 * methods list registered instances and database names through native ExchangeAPI.dll calls.
 * ReadExchnageBackupIni loads a backup's INI into a Hashtable. WriteExchangeProfile then matches
 * that table against the backup folder tree and the saved database states to build
 * ExchRestoreINI.ini. ExchSrvrRestore writes ExRestStatus.ini, starts a version-specific restore
 * program and reads its status back. The working methods catch their own exceptions, so failures
 * show up as traces, missing INI keys, partial tables or false or zero results rather than throws.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security;
using System.Security.Authentication;
using IDComponent.Utility;
using System.Windows.Forms;
using IDComponent.AppResource;
using CDOEXM;
using ADODB;


namespace AdvanceBackup
{
    class ExchangeServer
    {

        public const int MAX_PATH = 3072;
        public const int MAX_ALTERNATE = 14;

        /// <summary>
        /// Resource values are looked up by key once, when the class is first used. Below, some of
        /// them act as a section name, an INI file name, a path fragment or the restore program to
        /// start.
        /// </summary>
        private static string IBIDSYSTEMSTATE = ResourceDictionary.Resources.GetResource("IBIDSYSTEMSTATE");
        private static string IB_ID_SQLBACKUPEXE = ResourceDictionary.Resources.GetResource("IB_ID_SQLBACKUPEXE");
        private static string IB_ID_SQLDBLISTEXE = ResourceDictionary.Resources.GetResource("IB_ID_SQLDBLISTEXE");
        private static string IB_ID_SHAREPOINTEXE = ResourceDictionary.Resources.GetResource("IB_ID_SHAREPOINTEXE");
        private static string IB_ID_EXCHBKP64EXE = ResourceDictionary.Resources.GetResource("IB_ID_EXCHBKP64EXE");
        private static string IB_ID_EXCHBKP2010EXE = ResourceDictionary.Resources.GetResource("IB_ID_EXCHBKP2010EXE");
        private static string IB_ID_EXCHBKP2013EXE = ResourceDictionary.Resources.GetResource("IB_ID_EXCHBKP2013EXE");
        private static string IB_ID_EXCHBKPEXE = ResourceDictionary.Resources.GetResource("IB_ID_EXCHBKPEXE");
        private static string IB_ID_EXCHBRICKEXE = ResourceDictionary.Resources.GetResource("IB_ID_EXCHBRICKEXE");
        private static string ELMERA_BRIVEDOR_REGEXE = ResourceDictionary.Resources.GetResource("ELMERA_BRIVEDOR_REGEXE");
        private static string IB_ID_SYSTEMBKPEXE = ResourceDictionary.Resources.GetResource("IB_ID_SYSTEMBKPEXE");
        private static string IBIDEXCHBRICKBKSET = ResourceDictionary.Resources.GetResource("IBIDEXCHBRICKBKSET");
        private static string IBIDEXCHBRICKINI = ResourceDictionary.Resources.GetResource("IBIDEXCHBRICKINI");
        private static string ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
        private static string IBIDEXCHBRICK = ResourceDictionary.Resources.GetResource("IBIDEXCHBRICK");
        private static string ELMERAIDRIVEEXCHBACKUPSET = ResourceDictionary.Resources.GetResource("ELMERAIDRIVEEXCHBACKUPSET");
        private static string IBIDSYSTEMSTATEDATA = ResourceDictionary.Resources.GetResource("IBIDSYSTEMSTATEDATA");
        private static string IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
        private static string IBWININI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");

        /// <summary>
        /// Base folder for the INI files written and read here. It is set in the constructor, and
        /// GetExchangeStatusinfo and WriteExchangeProfile refresh it from Util.GetLocalPath.
        /// </summary>
        public string IBLocalpath;
        /// <summary>
        /// Two writers store different kinds of value here. GetExchangeVersionInfo stores a year
        /// such as 2007, while IsExchange stores the raw IsExchangeInstalled result. The tree
        /// methods call IsExchange just before testing this field for 1.
        /// </summary>
        public long sExchangeVersion;
        /// <summary>
        /// Set only when GetServerName succeeds, to the returned name trimmed of spaces and '\0'
        /// characters.
        /// </summary>
        private String sExchangeServerName;


        /// <summary>
        /// Native entry points of ExchangeAPI.dll. If the DLL cannot be loaded, the call throws.
        /// IsExchange catches that and returns 0.
        /// </summary>
        [DllImport("ExchangeAPI.dll", EntryPoint = "IsExchangeInstalled")]
        static extern long IsExchangeInstalled();

        [DllImport("ExchangeAPI.dll", EntryPoint = "FreeExchangeDll")]
        static extern Boolean FreeExchangeDll();

        [DllImport("ExchangeAPI.dll", EntryPoint = "LoadExchangeDll")]
        static extern Boolean LoadExchangeDll();

        [DllImport("ExchangeAPI.dll", EntryPoint = "SetPrivilegeBkp")]
        static extern Boolean SetPrivilegeBkp();

        [DllImport("ExchangeAPI.dll", EntryPoint = "ReleasePrivilege")]
        static extern Boolean ReleasePrivilege();

        /// <summary>
        /// String parameters are marshalled as LPWStr. Callers pass strings pre-padded with spaces
        /// as output buffers and read the same strings back afterwards, trimming spaces and '\0'.
        /// </summary>
        [DllImport("ExchangeAPI.dll", EntryPoint = "GetServerName")]
        private static extern long GetServerName([MarshalAs(UnmanagedType.LPWStr)] String wszServername);

        [DllImport("ExchangeAPI.dll", EntryPoint = "GetBackupRestoreRegistered")]
        private static extern long GetBackupRestoreRegistered([MarshalAs(UnmanagedType.LPWStr)] String wszServername, [MarshalAs(UnmanagedType.LPWStr)] String wszRegisterApps);

        [DllImport("ExchangeAPI.dll", EntryPoint = "GetInstanceNames")]
        private static extern long GetInstanceNames([MarshalAs(UnmanagedType.LPWStr)] String wszServername, [MarshalAs(UnmanagedType.LPWStr)] String wszAnnotation, [MarshalAs(UnmanagedType.LPWStr)] String wszInstancenames);
        
        [DllImport("ExchangeAPI.dll", EntryPoint = "GetDatabaseDisplaynames")]
        private static extern long GetDatabaseDisplaynames([MarshalAs(UnmanagedType.LPWStr)] String wszServername, [MarshalAs(UnmanagedType.LPWStr)] String wszAnnotation, [MarshalAs(UnmanagedType.LPWStr)] String wszInstancenames, [MarshalAs(UnmanagedType.LPWStr)] String wszDatabasename);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal,int size, string filePath);

        /// <summary>
        /// The Win32 INVALID_HANDLE_VALUE (-1), compared with the handle from FindFirstFile to tell
        /// whether a search was opened.
        /// </summary>
        private IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        public ExchangeServer()
        {
            // Fixing the local path here gives methods that do not refresh it an INI base folder
            // from the start.
            IBLocalpath = Util.GetLocalPath();
        }

        #region com wrapper module

        /// <summary>
        ///To Get Exch Version
        /// </summary>
        public void GetExchangeVersionInfo()
        {
            try
            {
                string fileName;
                string sVersion = "";
                string sVer = "";

                // Builds "<system dir>\Drivers\exifs.sys", adding a backslash only when the system
                // directory lacks one.
                fileName = System.Environment.SystemDirectory;
                if (fileName.EndsWith(@"\") == false)
                {
                    fileName += @"\";
                }
                fileName += @"Drivers\exifs.sys";

                Util objUtil = new Util(IBLocalpath, Application.StartupPath);

                if (System.IO.File.Exists(fileName))
                {
                    sVersion = FileVersionInfo.GetVersionInfo(fileName).FileVersion;
                    sVersion = sVersion.Substring(0, 3);
                }
                else
                {
                    int intOSVersion = Convert.ToInt32(System.Environment.OSVersion.Version.ToString().Substring(0, 1));
                    string strValue = "";

                    // A missing registry value leaves strValue empty, so File.Exists fails,
                    // sVersion stays empty and ExchVersion is written as 0 below.
                    object rVal = Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", @"SYSTEM\CurrentControlSet\Control\BackupRestore\DllPaths", "esebcli2");
                    if (rVal != null)
                        strValue = rVal.ToString();

                    if (System.IO.File.Exists(strValue))
                    {
                        sVersion = FileVersionInfo.GetVersionInfo(strValue).FileVersion;
                        sVersion = sVersion.Substring(0, 3);
                    }
                }

                // Maps the three-character prefix to the year written as ExchVersion in the
                // ELMERAIDRIVE section of the IBWININI file. "6.0" gives 2000, "6.5" gives 2003, a
                // leading "8" or "08" gives 2007, "14" gives 2010, and both "15" and "16" give
                // 2013. Any other prefix writes 0 and leaves sExchangeVersion as it was.
                if (!string.IsNullOrEmpty(sVersion))
                {
                    if (sVersion == "6.0")
                    {
                        objUtil.WriteUserProfile(IBLocalpath, @"\" + IBWININI, ELMERAIDRIVE, "ExchVersion", "2000");
                        this.sExchangeVersion = Convert.ToInt32("2000");
                    }
                    else if (sVersion == "6.5")
                    {
                        objUtil.WriteUserProfile(IBLocalpath, @"\" + IBWININI, ELMERAIDRIVE, "ExchVersion", "2003");
                        this.sExchangeVersion = Convert.ToInt32("2003");
                    }
                    else if ((sVersion.Substring(0, 1) == "8" || sVersion.Substring(0, 2) == "08"))
                    {
                        objUtil.WriteUserProfile(IBLocalpath, @"\" + IBWININI, ELMERAIDRIVE, "ExchVersion", "2007");
                        this.sExchangeVersion = Convert.ToInt32("2007");
                    }
                    else if (sVersion.Substring(0, 2) == "14")
                    {
                        objUtil.WriteUserProfile(IBLocalpath, @"\" + IBWININI, ELMERAIDRIVE, "ExchVersion", "2010");
                        this.sExchangeVersion = Convert.ToInt32("2010");
                    }
                    else if (sVersion.Substring(0, 2) == "15")
                    {
                        objUtil.WriteUserProfile(IBLocalpath, @"\" + IBWININI, ELMERAIDRIVE, "ExchVersion", "2013");
                        this.sExchangeVersion = Convert.ToInt32("2013");
                    }
                    else if (sVersion.Substring(0, 2) == "16")
                    {
                        objUtil.WriteUserProfile(IBLocalpath, @"\" + IBWININI, ELMERAIDRIVE, "ExchVersion", "2013");
                        this.sExchangeVersion = Convert.ToInt32("2013");
                    }
                    else
                    {
                        objUtil.WriteUserProfile(IBLocalpath, @"\" + IBWININI, ELMERAIDRIVE, "ExchVersion", "0");
                    }
                }
                else
                {
                    objUtil.WriteUserProfile(IBLocalpath, @"\" + IBWININI, ELMERAIDRIVE, "ExchVersion", "0");
                }

                // ExchSPNo is written after ExchVersion on every pass that reaches here. A
                // FileVersion shorter than three characters, or a null one, throws at the
                // Substring above, and the empty catch then skips both writes.
                objUtil.WriteUserProfile(IBLocalpath, @"\" + IBWININI, ELMERAIDRIVE, "ExchSPNo", sVer);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///To Get Exch Status
        /// </summary>
        public bool GetExchangeStatusinfo()
        {
            try
            {
                // Refreshing IBLocalpath puts this INI in the IBCOMMON folder from which
                // WriteExchangeProfile later reads the database states.
                IBLocalpath = Util.GetLocalPath();
                Util objUtil = new Util(IBLocalpath, Application.StartupPath);
                string strpath = "";
                strpath = IBLocalpath + @"\IBCOMMON\ExchSystemPathRestore.ini";

                // One CDOEXM object of each kind is created and reopened for every URL in the
                // loops, so each holds only the item opened last.
                ExchangeServerClass objExchSrvr = new CDOEXM.ExchangeServerClass();
                IStorageGroup objSG = new CDOEXM.StorageGroupClass();
                MailboxStoreDB objSGMBDB = new CDOEXM.MailboxStoreDBClass();
                PublicStoreDB cdoexm_pstdb = new CDOEXM.PublicStoreDBClass();

                string txtAnnotName = System.Environment.MachineName;
               
                // Binds to the Exchange server named after the local machine. If this open fails,
                // the catch returns false before anything is written.
                objExchSrvr.DataSource.Open(txtAnnotName, null, ADODB.ConnectModeEnum.adModeReadWrite, ADODB.RecordCreateOptionsEnum.adOpenIfExists, ADODB.RecordOpenOptionsEnum.adOpenSource, null, null);

                int i = 0, j = 0;
                String strDB = "";

                // Storage groups are numbered from 1 in enumeration order. For each group, SYSPATH
                // maps its name to its system file path and EXCHDETAILS maps SGn to the name. NOSG
                // is rewritten with the running count, so after the loop it holds the total, e.g.
                // 2 for two groups.
                foreach (object oSE in objExchSrvr.StorageGroups)
                {
                    j += 1;
                    objSG.DataSource.Open(oSE.ToString(), null, ADODB.ConnectModeEnum.adModeReadWrite, ADODB.RecordCreateOptionsEnum.adOpenIfExists, ADODB.RecordOpenOptionsEnum.adOpenSource, null, null);
                    
                    strDB = "SG" + Convert.ToString(j);
                    string sStateKeyName = objSG.Name;

                    objUtil.WriteUserProfile(IBLocalpath + @"\IBCOMMON", "ExchSystemPathRestore.ini", "SYSPATH", objSG.Name, objSG.SystemFilePath);
                    objUtil.WriteUserProfile(IBLocalpath + @"\IBCOMMON", "ExchSystemPathRestore.ini", "EXCHDETAILS", strDB, objSG.Name);
                    objUtil.WriteUserProfile(IBLocalpath + @"\IBCOMMON", "ExchSystemPathRestore.ini", "EXCHDETAILS", "NOSG", Convert.ToString(j));

                    // Database numbering restarts for each storage group.
                    i = 0;
                    // Mailbox databases get DB1, DB2, ... in a section named after their storage
                    // group, with NODB rewritten to the running count. Each state goes into a
                    // "Status <group>" section keyed by database name. WriteExchangeProfile reads
                    // it to decide which databases may be written for restore.
                    foreach ( string sMBDB in objSG.MailboxStoreDBs)
                    {
                        i += 1;
                        objSGMBDB.DataSource.Open(sMBDB, null, ADODB.ConnectModeEnum.adModeReadWrite, ADODB.RecordCreateOptionsEnum.adOpenIfExists, ADODB.RecordOpenOptionsEnum.adOpenSource, null, null);
                        strDB = "DB" + i;
                        
                        Console.WriteLine(("Store Name: " + objSGMBDB.Name));
                        Console.WriteLine(("Status: " + objSGMBDB.Status));
                        Console.WriteLine(("Storage Quota Limit: " + objSGMBDB.StoreQuota));
                        Console.WriteLine(("Over Quota Limit: " + objSGMBDB.OverQuotaLimit));
                        Console.WriteLine(("HardLimit: " + objSGMBDB.HardLimit));
                        Console.WriteLine("");
                        objUtil.WriteUserProfile(IBLocalpath + @"\IBCOMMON", "ExchSystemPathRestore.ini", sStateKeyName, strDB, objSGMBDB.Name);
                        objUtil.WriteUserProfile(IBLocalpath + @"\IBCOMMON", "ExchSystemPathRestore.ini", sStateKeyName, "NODB", Convert.ToString(i));

                        strDB = objSGMBDB.Status.ToString();
                        objUtil.WriteUserProfile(IBLocalpath + @"\IBCOMMON", "ExchSystemPathRestore.ini", "Status "+ sStateKeyName, objSGMBDB.Name, strDB);
                        objUtil.WriteUserProfile(IBLocalpath + @"\IBCOMMON", "ExchSystemPathRestore.ini", "Status " + sStateKeyName, "NODB", Convert.ToString(i));

                    }
                    // Public store databases continue the same counter rather than restarting.
                    // With two mailbox databases, the first public store becomes DB3 and NODB ends
                    // at 3.
                    foreach ( string sPST in objSG.PublicStoreDBs)
                    {
                        cdoexm_pstdb.DataSource.Open(sPST, null, ADODB.ConnectModeEnum.adModeReadWrite, ADODB.RecordCreateOptionsEnum.adOpenIfExists, ADODB.RecordOpenOptionsEnum.adOpenSource, null, null);

                        Console.WriteLine(("Store Name: " + cdoexm_pstdb.Name));
                        Console.WriteLine(("Status: " + cdoexm_pstdb.Status));                        
                        Console.WriteLine("");
                        i += 1;
                        strDB = "DB" + i;
                        objUtil.WriteUserProfile(IBLocalpath + @"\IBCOMMON", "ExchSystemPathRestore.ini", sStateKeyName, strDB, cdoexm_pstdb.Name);
                        objUtil.WriteUserProfile(IBLocalpath + @"\IBCOMMON", "ExchSystemPathRestore.ini", sStateKeyName, "NODB", Convert.ToString(i));

                        strDB = cdoexm_pstdb.Status.ToString();
                        objUtil.WriteUserProfile(IBLocalpath + @"\IBCOMMON", "ExchSystemPathRestore.ini","Status " + sStateKeyName, cdoexm_pstdb.Name, strDB);
                        objUtil.WriteUserProfile(IBLocalpath + @"\IBCOMMON", "ExchSystemPathRestore.ini", "Status " + sStateKeyName, "NODB", Convert.ToString(i));
                    }
                }

            }
            catch (Exception)
            {
                // A failure part-way through the loops also returns false, and the INI entries
                // already written stay in place.
                return false;
            }
            return true;
        }

        /// <summary>
        /// To get the Parent Folder Path
        /// </summary>
        /// <param name="sPath">parent string</param>
        /// <returns>return Path string</returns>
        public string GetEndIndex(string sPath)
        {
            Util Utility = new Util(IBLocalpath, Application.StartupPath);
            try
            {
                // Returns everything before the last backslash, e.g.
                // "C:\Backup\Set1\ExchBackupINI.ini" gives "C:\Backup\Set1". With no backslash,
                // LastIndexOf gives -1 and Substring throws. The catch then traces the error and
                // returns an empty string, and a null path ends the same way.
                int intIndex = sPath.LastIndexOf('\\');
                string tempPath = sPath.Substring(0, intIndex);
                return tempPath;
            }
            catch (Exception eGetEndIndex)
            {
                Utility.Write_Trace("Error in  GetEndIndex reason " + eGetEndIndex.ToString());
                return "";
            }
        }

        /// <summary>
        /// To Write The Exchange Profile
        /// </summary>
        /// <param name="Exchgangeinfo">Exchgangeinfo</param>
        /// <param name="m_Folderpath">m_Folderpath</param>
        /// <param name="Storagepath">Storagepath</param>
        /// <param name="nversion">nversion</param>
        /// <param name="nStgCount">nStgCount</param>
        /// <param name="dbcount">dbcount</param>
        public void WriteExchangeProfile(ref Hashtable Exchgangeinfo, string m_Folderpath, string Storagepath, int nversion, ref int nStgCount, ref int dbcount)
        {
            try
            {

                List<string> lstKey = new System.Collections.Generic.List<string>();

                // htSgName and htMBName are local, so their duplicate checks hold only within one
                // call. nStgCount and dbcount are ref counters that carry on from the caller's
                // values.
                Hashtable htSgName = new Hashtable();
                Hashtable htMBName = new Hashtable();
                string[] sMBDBDetails;

                // Storagepath lists the selected items separated by '\b', each as "<storage
                // group>\<database>". Empty pieces from leading or trailing separators are skipped
                // in the loop.
                sMBDBDetails = Storagepath.Split('\b');

                // if clear the exchane restore ini file every time
                IBLocalpath = Util.GetLocalPath();
                // ExchRestoreINI.ini is deleted from both the local-path and startup-path IBCOMMON
                // folders first, so entries from an earlier restore cannot mix with this one.
                Util.Delete(false, IBLocalpath + @"\IBCOMMON\\ExchRestoreINI.ini");
                Util.Delete(false, Application.StartupPath + @"\IBCOMMON\\ExchRestoreINI.ini");

                // to segregate the db info
                for (int iPos = 0; iPos < sMBDBDetails.Length; ++iPos)
                {
                    string SG = "";
                    if (sMBDBDetails[iPos] != string.Empty)
                    {
                        // The storage group is the text before the first backslash, e.g. "SG1\DB1"
                        // gives "SG1". An entry with no backslash makes Substring throw, and the
                        // outer catch then ends the whole method.
                        int index = sMBDBDetails[iPos].IndexOf(@"\");
                        SG = sMBDBDetails[iPos].Substring(0, index);

                        Util obj_Util = new Util(IBLocalpath, Application.StartupPath);

                        List<string> lstEnumFiles = new System.Collections.Generic.List<string>();
                        // The backup folder tree is enumerated again for each selected entry.
                        // lstEnumFiles holds full file paths, used only to confirm that a folder
                        // for a storage group exists in the backup.
                        GetFolderSizeitems(m_Folderpath, @"*.*", false, ref lstEnumFiles);

                        obj_Util.Write_Trace("File List : " + string.Join("+", lstEnumFiles.ToArray()) + "\r\nApp data path : " + IBLocalpath);

                        int pos = m_Folderpath.IndexOf(ELMERAIDRIVEEXCHBACKUPSET);
                        
                        List<string> SgList = new System.Collections.Generic.List<string>();
                        //For the data bases to be restored
                        foreach (string MasterKey1 in Exchgangeinfo.Keys)
                        {
                            // Each key of Exchgangeinfo, as built by ReadExchnageBackupIni, is
                            // treated as a folder name under m_Folderpath. The join has no
                            // separator, so m_Folderpath must end with a backslash for ActPath to
                            // name a subfolder.
                            string ActPath = m_Folderpath + MasterKey1;

                            for (int mf = 0; mf < lstEnumFiles.Count; mf++)
                            {
                                // The length check keeps Substring from throwing on paths shorter
                                // than ActPath. The first file whose path starts with ActPath
                                // marks the group as present.
                                if (lstEnumFiles[mf].Length >= ActPath.Length)
                                {
                                    if (lstEnumFiles[mf].Substring(0, ActPath.Length) == ActPath)
                                    {
                                        if (SG.IndexOf('\\') > 0)
                                        {
                                            SG = SG.Substring(0, SG.IndexOf('\\'));
                                        }
                                        if (SG == MasterKey1)
                                        {
                                            // The first time a group is seen in this call, it
                                            // takes the next nStgCount number, written as NOSG and
                                            // SGn in the RESTORE INFORMATION section. For version
                                            // 2007 the same keys also go to the startup-path copy.
                                            // E.g. a caller passing nStgCount = 0 gets SG1 for the
                                            // first group.
                                            object val = htSgName[MasterKey1];
                                            if (val == null)
                                            {
                                                htSgName.Add(MasterKey1, MasterKey1);
                                                nStgCount += 1;
                                                if (nversion == 2007)
                                                {
                                                    obj_Util.WriteUserProfile(Application.StartupPath, @"\IBCOMMON\ExchRestoreINI.ini", "RESTORE INFORMATION", "NOSG", nStgCount.ToString());
                                                    obj_Util.WriteUserProfile(Application.StartupPath, @"\IBCOMMON\ExchRestoreINI.ini", "RESTORE INFORMATION", "SG" + nStgCount.ToString(), MasterKey1);
                                                }
                                                obj_Util.Write_Trace("App data path1 : " + IBLocalpath);
                                                obj_Util.WriteUserProfile(IBLocalpath, @"\IBCOMMON\ExchRestoreINI.ini", "RESTORE INFORMATION", "NOSG", nStgCount.ToString());
                                                obj_Util.WriteUserProfile(IBLocalpath, @"\IBCOMMON\ExchRestoreINI.ini", "RESTORE INFORMATION", "SG" + nStgCount.ToString(), MasterKey1);
                                            }
                                            // The group is queued for the database pass even when
                                            // already seen, but a repeat stops at the next check
                                            // without rewriting its log path.
                                            SgList.Add(MasterKey1);

                                            if (val != null)
                                            {
                                                break;
                                            }
                                            // The log folder is the matched prefix plus "\\Log
                                            // Files\\", with the doubled backslashes kept by the
                                            // verbatim string. When that folder does not exist, no
                                            // LOG PATH is written and the search for this key
                                            // stops.
                                            string strFilesPath = lstEnumFiles[mf].Substring(0, ActPath.Length) + @"\\Log Files\\"; ;
                                            if (Directory.Exists(strFilesPath) == false)
                                            {
                                                break;
                                            }
                                            // For 2007 the LOG PATH goes only to the startup-path
                                            // file, and for other versions only to the local-path
                                            // file.
                                            if (nversion == 2007)
                                            {
                                                obj_Util.WriteUserProfile(Application.StartupPath, @"\IBCOMMON\\ExchRestoreINI.ini", "RST OF->" + MasterKey1, MasterKey1 + "->LOG PATH", strFilesPath);
                                            }
                                            else
                                            {
                                                obj_Util.WriteUserProfile(IBLocalpath, @"\IBCOMMON\\ExchRestoreINI.ini", "RST OF->" + MasterKey1, MasterKey1 + "->LOG PATH", strFilesPath);
                                            }
                                            break;

                                        }
                                    }
                                }
                            }

                        }

                        // Second pass. For each queued group, its Exchgangeinfo value is a
                        // '\b'-separated list of database names, and each non-empty name is
                        // compared with the current Storagepath entry.
                        for (int iMBDBCnt = 0; iMBDBCnt < SgList.Count; ++iMBDBCnt)
                        {
                            // A group missing from the table gives null and is skipped.
                            object MasterValue = Exchgangeinfo[SgList[iMBDBCnt]];
                            if (MasterValue != null)
                            {
                                string[] SplitArray1 = MasterValue.ToString().Split('\b');
                                for (int iMbCnt = 0; iMbCnt < SplitArray1.Length; ++iMbCnt)
                                {
                                    if (SplitArray1[iMbCnt] != "")
                                    {
                                        string sFilePath = sMBDBDetails[iPos];
                                        char ch = '\b';
                                        sFilePath.Replace(@"\\\\", ch.ToString());
                                        string sActPath = SgList[iMBDBCnt] + "\\" + SplitArray1[iMbCnt];
                                        string sComparePath = string.Empty;

                                        // A name matches when "<group>\<database>" equals the
                                        // entry, or when the entry is its leading part. For
                                        // example, the entry "SG1\Mail" matches "SG1\Mail Store".
                                        if (sActPath.Length > sFilePath.Length)
                                        {
                                            sComparePath = sActPath.Substring(0, sFilePath.Length);
                                        }
                                        if (sFilePath == sActPath || sComparePath == sFilePath)
                                        {
                                            string val = "";
                                            string path = "Status " + SgList[iMBDBCnt];
                                            string path1 = SplitArray1[iMbCnt];
                                            // The state comes from the "Status <group>" section
                                            // that GetExchangeStatusinfo wrote. Only a database
                                            // recorded as cdoexmOffline, or not recorded at all,
                                            // goes on to be written for restore. Any other state
                                            // is traced and skipped.
                                            obj_Util.ReadUserProfile(IBLocalpath + @"\IBCOMMON\", "ExchSystemPathRestore.ini", path, path1, ref val);
                                            if (val == "cdoexmOffline" || val == "")
                                            {
                                                string sActPath1 = SgList[iMBDBCnt] + "\\" + SplitArray1[iMbCnt];
                                                string sComparePath1 = string.Empty;

                                                if (sActPath1.Length > sFilePath.Length)
                                                {
                                                    sComparePath1 = sActPath1.Substring(0, sFilePath.Length);
                                                }
                                                // htMBName keeps one key per Storagepath item, so an
                                                // item is counted once per call even if several
                                                // database names match it.
                                                if ((sFilePath == sActPath1 || sComparePath1 == sFilePath) && htMBName[sFilePath] == null)
                                                {
                                                    htMBName.Add(sFilePath, sFilePath);
                                                    dbcount += 1;

                                                    // Each accepted database increments dbcount and gets
                                                    // NODB, "<db>->BKP PATH" (m_Folderpath + group + "\"
                                                    // + db + "\") and DBn in the "RST OF-><group>"
                                                    // section. A database with no recorded state goes to
                                                    // the startup-path file, an offline one to the
                                                    // local-path file. E.g. dbcount 0 and offline
                                                    // SG1\DB1 give NODB=1 and DB1=DB1 locally.
                                                    if (val == "")
                                                    {
                                                        obj_Util.WriteUserProfile(Application.StartupPath + @"\IBCOMMON\", @"\ExchRestoreINI.ini", "RST OF->" + SgList[iMBDBCnt], "NODB", dbcount.ToString());
                                                        obj_Util.WriteUserProfile(Application.StartupPath + @"\IBCOMMON\", @"\ExchRestoreINI.ini", "RST OF->" + SgList[iMBDBCnt], SplitArray1[iMbCnt] + "->BKP PATH", m_Folderpath + SgList[iMBDBCnt] + @"\" + SplitArray1[iMbCnt] + @"\");
                                                        obj_Util.WriteUserProfile(Application.StartupPath + @"\IBCOMMON\", @"\ExchRestoreINI.ini", "RST OF->" + SgList[iMBDBCnt], "DB" + dbcount.ToString(), SplitArray1[iMbCnt]);
                                                    }
                                                    else
                                                    {
                                                        obj_Util.WriteUserProfile(IBLocalpath + @"\IBCOMMON\", @"\ExchRestoreINI.ini", "RST OF->" + SgList[iMBDBCnt], "NODB", dbcount.ToString());
                                                        obj_Util.WriteUserProfile(IBLocalpath + @"\IBCOMMON\", @"\ExchRestoreINI.ini", "RST OF->" + SgList[iMBDBCnt], SplitArray1[iMbCnt] + "->BKP PATH", m_Folderpath + SgList[iMBDBCnt] + @"\" + SplitArray1[iMbCnt] + @"\");
                                                        obj_Util.WriteUserProfile(IBLocalpath + @"\IBCOMMON\", @"\ExchRestoreINI.ini", "RST OF->" + SgList[iMBDBCnt], "DB" + dbcount.ToString(), SplitArray1[iMbCnt]);
                                                    }
                                                    lstKey.Add(SgList[iMBDBCnt] + "\\" + SplitArray1[iMbCnt]);
                                                }
                                            }
                                            else
                                            {
                                                obj_Util.Write_Trace("Unable Reastore the Database");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// To Enumerate The Folders and Files 
        /// </summary>
        /// <param name="sEnumPath">sEnumPath</param>
        /// <param name="SearchCriteria">SearchCriteria</param>
        /// <param name="bFile">bFile</param>
        /// <param name="m_enumFiles">m_enumFiles</param>
        public void GetFolderSizeitems(String sEnumPath, String SearchCriteria, Boolean bFile, ref List<string> m_enumFiles)
        {
            // Starts as the invalid handle, so the closing checks skip FindClose when no search
            // was opened.
            IntPtr currentFile = new IntPtr(-1);
            String fileName = "";
            UtilDeclare.WIN32_FIND_DATA findFileData = new UtilDeclare.WIN32_FIND_DATA();
            bool result = false;
            String m_strFolderOnly = "";
            String fileAndFolderString = "";
            String dir = "";
            String lngPathPrefix = @"\\?\";
            int i = 0;


            try
            {
                dir = sEnumPath;
                // For a folder search, the path gets a trailing backslash and the pattern
                // appended. A single character is read as a drive letter, so "D" becomes "D:\".
                // The trailing '\0' ends the string for the native call. With bFile true, the path
                // is passed unchanged.
                if (bFile == false)
                {
                    if (dir.Length == 1)
                    {
                        dir += ":\\";
                    }
                    if (!dir.EndsWith(@"\"))
                    {
                        dir += @"\";
                    }
                    fileAndFolderString = dir + SearchCriteria + '\0';
                }
                else
                {
                    fileAndFolderString = dir;
                }
                // Paths over 240 characters get the \\?\ prefix, which lets the Win32 find
                // functions take paths beyond the usual length limit.
                if (fileAndFolderString.Length > 240)
                {
                    currentFile = UtilDeclare.FindFirstFile(lngPathPrefix + fileAndFolderString, ref findFileData);
                }
                else
                {
                    currentFile = UtilDeclare.FindFirstFile(fileAndFolderString, ref findFileData);
                }

                // When FindFirstFile fails, for a missing folder or no match, the list is left
                // untouched.
                if (currentFile != INVALID_HANDLE_VALUE)
                {
                    do
                    {
                        // Sleeps 1 ms per entry, which throttles the walk of large trees at about
                        // a millisecond per file.
                        System.Threading.Thread.Sleep(1);
                        i++;
                        // cFileName is a fixed buffer that StripNull cuts down to the name.
                        // Skipping "." and ".." keeps the recursion from climbing back up or
                        // looping on itself.
                        fileName = Util.StripNull(findFileData.cFileName, false);
                        if (fileName != "." && fileName != "..")
                        {
                            findFileData.cFileName = Util.StripNull(findFileData.cFileName, false);
                            // An empty name moves to the next entry, and the loop condition then
                            // tests the result of that call.
                            if (findFileData.cFileName.CompareTo("") == 0)
                            {
                                result = UtilDeclare.FindNextFile(currentFile, ref findFileData);
                                continue;
                            }
                            if (bFile == false)
                            {
                                m_strFolderOnly = findFileData.cFileName;
                            }
                            if (i % 10 == 0)
                            {
                                i = 0;
                            }
                            // An entry whose GetFileAttributes result is exactly 0x16 is neither
                            // entered nor listed. Other directories are searched recursively with
                            // the same pattern, and files are added as folder path plus name, e.g.
                            // "D:\Set\SG1\a.edb".
                            if (UtilDeclare.GetFileAttributes(dir + m_strFolderOnly) != 0x16)
                            {
                                if (m_strFolderOnly != "" && (findFileData.dwFileAttributes & FileAttributes.Directory) != 0)
                                {

                                    GetFolderSizeitems(dir + m_strFolderOnly, SearchCriteria, bFile, ref m_enumFiles);


                                }
                                else
                                {
                                    m_enumFiles.Add(dir + m_strFolderOnly);
                                }
                            }
                        }
                        result = UtilDeclare.FindNextFile(currentFile, ref findFileData);
                    }
                    while (result == true);
                    // The handle is closed when enumeration ends. Exceptions are swallowed, so the
                    // caller gets whatever entries were gathered before the failure.
                    if (currentFile != INVALID_HANDLE_VALUE)
                    {
                        UtilDeclare.FindClose(currentFile);
                        currentFile = INVALID_HANDLE_VALUE;
                    }
                }
                if (currentFile != INVALID_HANDLE_VALUE)
                {
                    UtilDeclare.FindClose(currentFile);
                    currentFile = INVALID_HANDLE_VALUE;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// To Read the Exchnage Backup Ini
        /// </summary>
        /// <param name="sIniFilePath">sIniFilePath</param>
        /// <param name="sServername">sServername</param>
        /// <param name="sExchVer">sExchVer</param>
        /// <param name="Exchgangeinfo">Exchgangeinfo</param>
        public void ReadExchnageBackupIni(string sIniFilePath, ref string sServername, ref string sExchVer, ref Hashtable Exchgangeinfo)
        {
            Util Utility = new Util(IBLocalpath, Application.StartupPath);
            try
            {
                string Value = string.Empty;
                string Value2 = string.Empty;
                int NoOfSG;
                // Every read uses ExchBackupINI.ini in the folder that contains sIniFilePath, so
                // only the folder part of the given path matters.
                string Parent = GetEndIndex(sIniFilePath);

                // The server name comes from SNAME, falling back to SAName when that is empty, and
                // is returned through sServername.
                Utility.ReadUserProfile(GetEndIndex(sIniFilePath), @"ExchBackupINI.ini", "Microsoft Exchange Server", "SNAME", ref Value);

                if (string.IsNullOrEmpty(Value))
                {
                    Utility.ReadUserProfile(GetEndIndex(sIniFilePath), "ExchBackupINI.ini", "Microsoft Exchange Server", "SAName", ref Value);
                }

                sServername = Value;
                Value = string.Empty;

                Utility.ReadUserProfile(GetEndIndex(sIniFilePath), @"ExchBackupINI.ini", "EXCHDB_BACKUP", "VSS_NOSPLIT", ref Value);

                // When VSS_NOSPLIT is "yes" (any case, surrounding spaces ignored), the databases
                // come from one '#'-separated DB value. Each is appended after a '\b', e.g.
                // "DB1#DB2#" becomes "\bDB1\bDB2". The result is stored under the server name, and
                // the method returns without setting sExchVer.
                if (Value.Trim().ToLowerInvariant() == "yes")
                {
                    Value = string.Empty;
                    Utility.ReadUserProfile(GetEndIndex(sIniFilePath), @"ExchBackupINI.ini", "BACKEDUP Databases", "DB", ref Value);

                    if (!string.IsNullOrEmpty(Value))
                    {
                        foreach (string oneDB in Value.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            Value2 = Value2 + '\b' + oneDB;
                        }

                        Exchgangeinfo.Add(sServername, Value2);
                    }

                    return;
                }

                // A VSSBackup value longer than one character selects the per-database layout:
                // sExchVer becomes "VSSBackup", and NODB and DB1..DBn are read.
                Utility.ReadUserProfile(GetEndIndex(sIniFilePath), @"ExchBackupINI.ini", "Microsoft Exchange Server", "VSSBackup", ref Value);

                if (Value.Length > 1)
                {
                    sExchVer = "VSSBackup";
                    Utility.ReadUserProfile(GetEndIndex(sIniFilePath), @"ExchBackupINI.ini", "BACKEDUP Databases", "NODB", ref Value);

                    // A missing or non-numeric NODB makes Convert.ToInt32 throw, and the catch
                    // traces it with nothing added to the table.
                    NoOfSG = Convert.ToInt32(Value);
                    Value2 = string.Empty;
                    for (int iTempInc = 1; iTempInc <= NoOfSG; ++iTempInc)
                    {
                        string VariableSTName = "";
                        Utility.ReadUserProfile(GetEndIndex(sIniFilePath), @"ExchBackupINI.ini", "BACKEDUP Databases", "DB" + Convert.ToString(iTempInc), ref VariableSTName);
                        // Each name is put in front of the string built so far, so the list ends
                        // reversed: DB1=A and DB2=B give "B\bA\b". Readers split on '\b' and skip
                        // empty pieces.
                        Value2 = VariableSTName + '\b' + Value2;
                    }

                    Exchgangeinfo.Add(sServername, Value2);
                }
                else
                {
                    string childName = "";
                    string childText = "";

                    // Otherwise storage groups are read from NOSG and SG1..SGn. Each group name
                    // longer than one character is appended to childName after a '\b', and its
                    // databases are read from the "BKP INFO OF-><group>" section.
                    Utility.ReadUserProfile(GetEndIndex(sIniFilePath), @"ExchBackupINI.ini", "BACKEDUP STORAGE GROUPS", "NOSG", ref Value);
                    if (Value.Length >= 1)
                    {
                        int number = Convert.ToInt32(Value);
                        for (int iTempInc = 1; iTempInc <= number; ++iTempInc)
                        {
                            Utility.ReadUserProfile(Parent, @"ExchBackupINI.ini", "BACKEDUP STORAGE GROUPS", "SG" + Convert.ToString(iTempInc), ref Value);

                            if (Value.Length > 1)
                            {
                                childName = childName + '\b' + Value;
                                string sDBVal = "";
                                string sBakSg = "BKP INFO OF->" + Value;
                                string sNoDBKey = "NODB";

                                Utility.ReadUserProfile(Parent, @"ExchBackupINI.ini", sBakSg, sNoDBKey, ref sDBVal);
                                if (sDBVal.Length >= 1)
                                {
                                    int nNoDB = Convert.ToInt32(sDBVal);
                                    childText = "";
                                    for (int iLopCnt = 1; iLopCnt <= nNoDB; ++iLopCnt)
                                    {
                                        string Value1 = "";
                                        Utility.ReadUserProfile(GetEndIndex(sIniFilePath), @"ExchBackupINI.ini", "BKP INFO OF->" + Value, "DB" + Convert.ToString(iLopCnt), ref Value1);
                                        // Each database is put in front and a '\b' is added after
                                        // it, e.g. DB1=A and DB2=B give "B\bA\b\b\b". The extra
                                        // separators become empty pieces that WriteExchangeProfile
                                        // skips.
                                        childText = Value1 + '\b' + childText + '\b';


                                    }
                                }
                                // Hashtable.Add throws on a repeated key, such as a group listed
                                // twice or one named like the server. The catch then traces it,
                                // and the remaining groups and the server entry are not added.
                                Exchgangeinfo.Add(Value, childText);
                            }
                        }
                        // The server name maps to the '\b'-separated group list, e.g.
                        // "\bSG1\bSG2", next to one entry per group holding its databases.
                        Exchgangeinfo.Add(sServername, childName);
                    }
                }
            }
            catch (Exception eReadExchangeBackupIni)
            {
                Utility.Write_Trace("Error in Read in ReadExchangeBackupIni Reason::" + eReadExchangeBackupIni.ToString());
            }
        }

        /// <summary>
        /// To  Exchange Restore
        /// </summary>
        public void ExchangeRestore()
        {
            Util Utility = new Util(IBLocalpath, Application.StartupPath);
        }

        /// <summary>
        ///GETS EXCHANGE VERSION INFORMATION FROM EXCHANGE SERVER
        /// </summary>
        public long IsExchange()
        {
            int iExchVer = 0;
            Util Utility = new Util(IBLocalpath, Application.StartupPath);
            try
            {
                // The native result is cast to int, stored in sExchangeVersion and returned. A
                // load or call failure is traced and returns 0, leaving the field unchanged. The
                // tree methods treat 0 as no Exchange server.
                iExchVer = (int)IsExchangeInstalled();
                sExchangeVersion = iExchVer;

            }
            catch (Exception eIsExchange)
            {
                Utility.Write_Trace("Error in IsExchange " + eIsExchange.ToString());
            }
            return iExchVer;
        }

        /// <summary>
        /// Fill Exchange for 2007
        /// </summary>
        public bool FillExchangeTreefor2007()
        {
            try
            {
                string wszAnnotation = "";
                string wszInstancenames = "";
                string wszDatabasename = "";
                string[] strAnnonames = null;
                long version = 0;


                Util Utility = new Util(this.IBLocalpath, Application.StartupPath);
                try
                {
                    // Enumeration needs this order: IsExchange non-zero, then SetPrivilegeBkp,
                    // then LoadExchangeDll. A failure of either of the last two returns false,
                    // while a 0 from IsExchange only traces and still returns true.
                    if (IsExchange() == 0)
                    {
                        Utility.Write_Trace("Unable to retrieve the information from Exchange Server.\\nPlease check if exchange server is running.");
                    }
                    else
                    {
                        version = this.sExchangeVersion;

                        bool bCheck = SetPrivilegeBkp();
                        if (bCheck == false)
                        {
                            Utility.Write_Trace("Error in SetPrivilegeBkp");
                            return bCheck;
                        }

                        bool bBCheck = LoadExchangeDll();
                        if (bBCheck == false)
                        {
                            Utility.Write_Trace("Error in LoadExchangeDll");
                            return false;
                        }

                        // Space-padded strings act as output buffers for the native calls. The
                        // server name gets 600 characters and the registered names 3000; below,
                        // instance names get 6000 and each database list 600.
                        string bufServername = "";
                        bufServername = bufServername.PadLeft(600, ' ');

                        string bufAnnotation = "";
                        string bufDatabasename = "";
                        bufDatabasename = bufDatabasename.PadLeft(600, ' ');
                        string bufInstancenames = bufAnnotation.PadLeft(3000, ' ');

                        wszAnnotation = bufServername;
                        wszInstancenames = bufInstancenames;

                        // Names are listed only when IsExchangeInstalled returned exactly 1. Any
                        // other non-zero value skips straight to returning true.
                        if (version == 1)
                        {
                            // On success, the returned name is trimmed of spaces and nulls and
                            // saved as EXCHServer in ExchTreeInfo.ini. On failure, wszAnnotation
                            // stays as 600 spaces and is still passed to the calls below.
                            long result = GetServerName(wszAnnotation);
                            if (result == 0)
                            {
                                sExchangeServerName = wszAnnotation.Trim().Trim('\0');
                                wszAnnotation = wszAnnotation.Trim().Trim('\0');
                                Utility.WriteUserProfile(this.IBLocalpath, "\\ExchTreeInfo.ini", "IBEXCHINFO", "EXCHServer", wszAnnotation);
                            }

                            // Registered backup applications come back '#'-separated, and only the
                            // one equal to "Microsoft Information Store", ignoring case, is
                            // expanded.
                            result = GetBackupRestoreRegistered("", wszInstancenames);
                            if (result == 0)
                            {
                                wszInstancenames = wszInstancenames.Trim().Trim('\0');
                                Utility.WriteUserProfile(IBLocalpath, "\\ExchTreeInfo.ini", "IBEXCHINFO", "EXCHAnnotName", wszInstancenames);
                                strAnnonames = wszInstancenames.Split('#');
                                for (int jj = 0; jj < strAnnonames.Length; ++jj)
                                {
                                    if (strAnnonames[jj].ToLowerInvariant() == "Microsoft Information Store".ToLowerInvariant())
                                    {
                                        string NodeValue = "";
                                        NodeValue = NodeValue.PadLeft(6000, ' ');
                                        // The instance list is written to EXCHInstanceNames before
                                        // the trim below, and the trimmed copy is then split on
                                        // '#'.
                                        GetInstanceNames(wszAnnotation, strAnnonames[jj], NodeValue);
                                        Utility.WriteUserProfile(IBLocalpath, "\\ExchTreeInfo.ini", "IBEXCHINFO", "EXCHInstanceNames", NodeValue);
                                        NodeValue = NodeValue.Trim().Trim('\0');
                                        string[] childNode = NodeValue.Split('#');

                                        for (int ik = 0; ik < childNode.Length; ++ik)
                                        {
                                            // Each non-empty instance gets its database display
                                            // names written as EXCHDatabaseNames in a section
                                            // named after the instance. The buffer is written back
                                            // without trimming.
                                            wszDatabasename = bufDatabasename;

                                            if (childNode[ik] != "")
                                            {
                                                GetDatabaseDisplaynames(wszAnnotation, strAnnonames[jj], childNode[ik], wszDatabasename);
                                                Utility.WriteUserProfile(IBLocalpath, "\\ExchTreeInfo.ini", childNode[ik], "EXCHDatabaseNames", wszDatabasename);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
            // Returns true whenever the privilege and DLL steps did not fail, even if an exception
            // cut the enumeration short.
            return true;
        }

        /// <summary>
        /// To Fill Exchange Tree View
        /// </summary>
        public bool FillExchangeTreeview()
        {
            try
            {
                string wszAnnotation = "";
                string wszInstancenames = "";
                string wszDatabasename = "";
                string[] strAnnonames = null;
                long version = 0;


                Util Utility = new Util(this.IBLocalpath, Application.StartupPath);
                try
                {
                    // Same gate as FillExchangeTreefor2007: a 0 from IsExchange is traced, nothing
                    // is listed, and the result is still true.
                    if (IsExchange() == 0)
                    {
                        Utility.Write_Trace("Unable to retrieve the information from Exchange Server.\\nPlease check if exchange server is running.");
                    }
                    else
                    {
                        version = this.sExchangeVersion;

                        bool bCheck = SetPrivilegeBkp();
                        if (bCheck == false)
                        {
                            Utility.Write_Trace("Error in SetPrivilegeBkp");
                            return bCheck;
                        }

                        // Privilege and DLL loading must both succeed before any native listing
                        // call. Either failure returns false.
                        bool bBCheck = LoadExchangeDll();
                        if (bBCheck == false)
                        {
                            Utility.Write_Trace("Error in LoadExchangeDll");
                            return false;
                        }

                        string bufServername = "";
                        bufServername = bufServername.PadLeft(600, ' ');

                        string bufAnnotation = "";
                        string bufDatabasename = "";
                        bufDatabasename = bufDatabasename.PadLeft(600, ' ');
                        string bufInstancenames = bufAnnotation.PadLeft(3000, ' ');

                        wszAnnotation = bufServername;
                        wszInstancenames = bufInstancenames;

                        // Only an IsExchangeInstalled result of 1 leads on to GetServerName and
                        // the listing calls, which write the same ExchTreeInfo.ini keys as
                        // FillExchangeTreefor2007.
                        if (version == 1)
                        {
                            long result = GetServerName(wszAnnotation);
                            if (result == 0)
                            {
                                sExchangeServerName = wszAnnotation.Trim().Trim('\0');
                                wszAnnotation = wszAnnotation.Trim().Trim('\0');
                                Utility.WriteUserProfile(this.IBLocalpath, "\\ExchTreeInfo.ini", "IBEXCHINFO", "EXCHServer", wszAnnotation);
                            }

                            result = GetBackupRestoreRegistered("", wszInstancenames);
                            if (result == 0)
                            {
                                wszInstancenames = wszInstancenames.Trim().Trim('\0');
                                Utility.WriteUserProfile(IBLocalpath, "\\ExchTreeInfo.ini", "IBEXCHINFO", "EXCHAnnotName", wszInstancenames);
                                strAnnonames = wszInstancenames.Split('#');
                                for (int jj = 0; jj < strAnnonames.Length; ++jj)
                                {
                                    if (strAnnonames[jj].ToLowerInvariant() == "Microsoft Information Store".ToLowerInvariant())
                                    {
                                        string NodeValue = "";
                                        NodeValue = NodeValue.PadLeft(6000, ' ');
                                        // The instance buffer is 6000 characters, and the
                                        // untrimmed value is saved before splitting on '#'.
                                        GetInstanceNames(wszAnnotation, strAnnonames[jj], NodeValue);
                                        Utility.WriteUserProfile(IBLocalpath, "\\ExchTreeInfo.ini", "IBEXCHINFO", "EXCHInstanceNames", NodeValue);
                                        NodeValue = NodeValue.Trim().Trim('\0');
                                        string[] childNode = NodeValue.Split('#');

                                        for (int ik = 0; ik < childNode.Length; ++ik)
                                        {
                                            wszDatabasename = bufDatabasename;

                                            if (childNode[ik] != "")
                                            {
                                                GetDatabaseDisplaynames(wszAnnotation, strAnnonames[jj], childNode[ik], wszDatabasename);
                                                Utility.WriteUserProfile(IBLocalpath, "\\ExchTreeInfo.ini", childNode[ik], "EXCHDatabaseNames", wszDatabasename);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
            // Exceptions from the native calls or INI writes are swallowed here too, so true does
            // not show that every key was written.
            return true;
        }

        /// <summary>
        /// To Fill Exchange View
        /// </summary>
        /// <param name="Server">Server Name</param>
        /// <param name="ExchangeTree">ExchangeTree Hasgtable</param>
        public bool FillExchangeview(ref string Server, ref Hashtable ExchangeTree)
        {
            try
            {
                string wszAnnotation = "";
                string wszInstancenames = "";
                string wszDatabasename = "";
                string[] strAnnonames = null;
                long version = 0;


                Util Utility = new Util(IBLocalpath, Application.StartupPath);
                try
                {
                    // Without a non-zero IsExchange result, ExchangeTree and Server are left
                    // untouched and true is returned.
                    if (IsExchange() == 0)
                    {
                        Utility.Write_Trace("Unable to retrieve the information from Exchange Server.\\nPlease check if exchange server is running.");
                    }
                    else
                    {
                        version = this.sExchangeVersion;

                        bool bCheck = SetPrivilegeBkp();
                        if (bCheck == false)
                        {
                            Utility.Write_Trace("Error in SetPrivilegeBkp");
                            return bCheck;
                        }

                        bool bBCheck = LoadExchangeDll();
                        if (bBCheck == false)
                        {
                            Utility.Write_Trace("Error in LoadExchangeDll");
                            return false;
                        }

                        string bufServername = "";
                        bufServername = bufServername.PadLeft(600, ' ');

                        string bufAnnotation = "";
                        string bufInstancenames = bufAnnotation.PadLeft(3000, ' ');

                        wszAnnotation = bufServername;
                        wszInstancenames = bufInstancenames;

                        if (version == 1)
                        {
                            // Server is set only when GetServerName succeeds. Otherwise it keeps
                            // the caller's value, which then becomes the key for the instance list
                            // below.
                            long result = GetServerName(wszAnnotation);
                            if (result == 0)
                            {
                                sExchangeServerName = wszAnnotation.Trim().Trim('\0');
                                wszAnnotation = wszAnnotation.Trim().Trim('\0');
                                Server = wszAnnotation;
                                Utility.WriteUserProfile(IBLocalpath, "\\ExchTreeInfo.ini", "IBEXCHINFO", "EXCHServer", wszAnnotation);
                            }

                            result = GetBackupRestoreRegistered("", wszInstancenames);
                            if (result == 0)
                            {
                                wszInstancenames = wszInstancenames.Trim().Trim('\0');
                                Utility.WriteUserProfile(IBLocalpath, "\\ExchTreeInfo.ini", "IBEXCHINFO", "EXCHAnnotName", wszInstancenames);
                                strAnnonames = wszInstancenames.Split('#');
                                for (int jj = 0; jj < strAnnonames.Length; ++jj)
                                {
                                    if (strAnnonames[jj].ToLowerInvariant() == "Microsoft Information Store".ToLowerInvariant())
                                    {
                                        // ExchangeTree gets a fixed EXCHAnnotName entry, the
                                        // server name mapped to the '#'-separated instance list,
                                        // and one entry per instance holding its trimmed database
                                        // names.
                                        ExchangeTree.Add("EXCHAnnotName", "Microsoft Information Store");
                                        string NodeValue = "";
                                        NodeValue = NodeValue.PadLeft(6000, ' ');
                                        GetInstanceNames(wszAnnotation, strAnnonames[jj], NodeValue);
                                        Utility.WriteUserProfile(IBLocalpath, "\\ExchTreeInfo.ini", "IBEXCHINFO", "EXCHInstanceNames", NodeValue);
                                        NodeValue = NodeValue.Trim().Trim('\0');
                                        ExchangeTree.Add(Server, NodeValue);
                                        string[] childNode = NodeValue.Split('#');

                                        for (int ik = 0; ik < childNode.Length; ++ik)
                                        {
                                            // Each instance gets a fresh 600-space buffer, and the
                                            // result is trimmed before it goes into both
                                            // ExchangeTree and the INI.
                                            wszDatabasename = "".PadLeft(600, ' ');

                                            if (childNode[ik] != "")
                                            {

                                                GetDatabaseDisplaynames(wszAnnotation, strAnnonames[jj], childNode[ik], wszDatabasename);
                                                wszDatabasename = wszDatabasename.Trim().Trim('\0');
                                                // Hashtable.Add throws on a repeated key or a null
                                                // Server, for example when the same table is passed
                                                // twice. The catch swallows it, and true is returned
                                                // with the table filled only up to that point.
                                                ExchangeTree.Add(childNode[ik], wszDatabasename);
                                                Utility.WriteUserProfile(IBLocalpath, "\\ExchTreeInfo.ini", childNode[ik], "EXCHDatabaseNames", wszDatabasename);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
            return true;

        }

        /// <summary>
        /// To Restore Exchange Server
        /// </summary>
        /// <param name="TempPath">TempPath</param>
        /// <param name="ExchIniPath">ExchIniPath</param>
        /// <param name="VersionExch">VersionExch</param>
        public bool ExchSrvrRestore(string TempPath, string ExchIniPath, long VersionExch)
        {
            string cmdExchEng = "";
            string sShortPath = "";
            string sExchSvrRestore = "";
            bool bRetStatus = true;
            try
            {
                Util Utility = new Util(IBLocalpath, Application.StartupPath);

                // The short form of the startup folder, with a trailing backslash, is used both to
                // locate the restore program and as the argument after the mode digit.
                sShortPath = Util.GetShortPath(Application.StartupPath + @"\");

                // ExRestStatus.ini is deleted first, so the Status read at the end cannot come
                // from an earlier run. The temp path, ending in a doubled backslash from the
                // verbatim string, and the backup INI path are then written to it.
                Util.Delete(false, IBLocalpath + @"\IBCOMMON\ExRestStatus.ini");
                Utility.WriteUserProfile(IBLocalpath + @"\IBCOMMON\", "ExRestStatus.ini", "EXCHRESTORE", "RestTempPath", TempPath + @"\\");
                Utility.WriteUserProfile(IBLocalpath + @"\IBCOMMON\", "ExRestStatus.ini", "EXCHRESTORE", "BackupINIFilePath", ExchIniPath);


                // To Check Exchange Version 2000,2003,2007 to Select Exhange Exe File 

                if (VersionExch == 2007)
                {
                    // For 2007, the IB_ID_EXCHBKP64EXE program from the startup folder is quoted
                    // and given the arguments " 2" followed by the short path.
                    cmdExchEng = " 2" + sShortPath;   //Setting as a Normal Mode.
                    sExchSvrRestore = "\"" + sShortPath + IB_ID_EXCHBKP64EXE + "\"";
                }
                else if (VersionExch == 2010)
                {
                    // For 2010 and 2013, the resource values are used alone, with no
                    // startup-folder prefix, quotes or arguments.
                    sExchSvrRestore = IB_ID_EXCHBKP2010EXE;
                }
                else if (VersionExch == 2013)
                {
                    sExchSvrRestore = IB_ID_EXCHBKP2013EXE;
                }
                else
                {
                    // Any other version, such as 2000 or 2003, runs the IB_ID_EXCHBKPEXE program
                    // with the same arguments as 2007.
                    cmdExchEng = " 2" + sShortPath;   //Setting as a Normal Mode.
                    sExchSvrRestore = "\"" + sShortPath + IB_ID_EXCHBKPEXE + "\"";
                }
                // The program and argument string go to ExchangeUtil.ShellExecuteforSQlExchange,
                // and the status check follows as soon as that call returns.
                AdvanceBackup.Exchange.ExchangeUtil.ShellExecuteforSQlExchange(sExchSvrRestore, cmdExchEng);

                string bRetVal = "";
                Utility.ReadUserProfile(IBLocalpath + @"\IBCOMMON\", "ExRestStatus.ini", "EXCHRESTORE", "Status", ref bRetVal);
                // Only a Status of exactly "1" counts as success. A missing file or key, any other
                // value, or an exception returns false.
                if (bRetVal == "1")
                    bRetStatus = true;
                else
                    bRetStatus = false;
            }
            catch (Exception)
            {
                bRetStatus = false;
            }
            return bRetStatus;
        }
        #endregion
    }
}
