/*
 * Queries a local Exchange installation through the native ExchangeAPI64.dll and an external
 * helper executable, and records what it finds in INI files under the local application path.
 * IsExchange stores the native library's version code in sExchangeVersion, and the two
 * tree-filling methods read that field right after it, acting only when it equals 1. Before any
 * lookups, those methods must gain the backup privilege and load the Exchange DLL. They then walk
 * server name, registered backup applications, instance names and database names, and each level's
 * '#'-separated result drives the next call. GetExchangeVersionInfo instead derives a release year
 * from file versions and overwrites the same field.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;


namespace AdvanceBackup
{
    class ExchangeServer2007
    {
        /// <summary>
        /// Base folder for every INI write in this class; the constructor sets it from
        /// GetLocalpath, so it is empty if that file could not be read.
        /// </summary>
        public string IBLocalpath;
        /// <summary>
        /// Shared by IsExchange, which stores the native version code (the tree methods treat 1 as
        /// 2007), and GetExchangeVersionInfo, which stores a release year such as 2007; whichever
        /// ran last decides the value.
        /// </summary>
        public long sExchangeVersion;
        /// <summary>
        /// Holds the trimmed server name from the last successful GetServerName call in either tree
        /// method.
        /// </summary>
        private string sExchangeServerName;
        /// <summary>
        /// Helper executable file name, looked up once from the resource dictionary when the type
        /// is first used; ISExchange launches it from the startup folder.
        /// </summary>
        private static string IB_ID_EXCHBKP64EXE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IB_ID_EXCHBKP64EXE");
        /// <summary>
        /// INI section name under which GetExchangeVersionInfo writes its ExchVersion and ExchSPNo
        /// keys.
        /// </summary>
        private static string ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");

        /// <summary>
        /// Callers treat a 0 result as Exchange being unavailable and any other value as a version
        /// code.
        /// </summary>
        [DllImport("ExchangeAPI64.dll", EntryPoint = "IsExchangeInstalled")]
        extern static private Int64 IsExchangeInstalled();

        [DllImport("ExchangeAPI64.dll", EntryPoint = "FreeExchangeDll")]
        extern static private bool FreeExchangeDll();

        [DllImport("ExchangeAPI64.dll", EntryPoint = "LoadExchangeDll")]
        extern static private bool LoadExchangeDll();

        /// <summary>
        /// The tree methods call this first and stop with false when it reports failure.
        /// </summary>
        [DllImport("ExchangeAPI64.dll", EntryPoint = "SetPrivilegeBkp")]
        extern static private bool SetPrivilegeBkp();

        [DllImport("ExchangeAPI64.dll", EntryPoint = "ReleasePrivilege")]
        extern static private bool ReleasePrivilege();

        /// <summary>
        /// The tree methods pass a 600-space string and, when the call returns 0, read the name
        /// back from that same string, trimming spaces and nulls.
        /// </summary>
        [DllImport("ExchangeAPI64.dll", EntryPoint = "GetServerName")]
        extern static private Int64 GetServerName([MarshalAs(UnmanagedType.LPWStr)] string wszServername);

        /// <summary>
        /// Called with an empty server name; the result is read back from the 3000-character
        /// argument as a '#'-separated list of registered application names.
        /// </summary>
        [DllImport("ExchangeAPI64.dll", EntryPoint = "GetBackupRestoreRegistered")]
        extern static private Int64 GetBackupRestoreRegistered([MarshalAs(UnmanagedType.LPWStr)] string wszServername, [MarshalAs(UnmanagedType.LPWStr)] string wszRegisterApps);

        /// <summary>
        /// The callers pass a 6000-character string as the third argument and afterwards split it
        /// on '#' into instance names.
        /// </summary>
        [DllImport("ExchangeAPI64.dll", EntryPoint = "GetInstanceNames")]
        extern static private Int64 GetInstanceNames([MarshalAs(UnmanagedType.LPWStr)] String wszServername, [MarshalAs(UnmanagedType.LPWStr)] String wszAnnotation, [MarshalAs(UnmanagedType.LPWStr)] string wszInstancenames);

        [DllImport("ExchangeAPI64.dll", EntryPoint = "GetDatabaseDisplaynames")]
        extern static private Int64 GetDatabaseDisplaynames([MarshalAs(UnmanagedType.LPWStr)] String wszServername, [MarshalAs(UnmanagedType.LPWStr)] String wszAnnotation, [MarshalAs(UnmanagedType.LPWStr)] String wszInstancenames, [MarshalAs(UnmanagedType.LPWStr)] string wszDatabasename);
        
        /// <summary>
        /// Verifies whether Exchange server is installed or not
        /// </summary>
        /// <returns>The Exchange version value reported by the native library; 0 if the check fails.</returns>
        public Int64 IsExchange()
        {
            // Stays 0 when the native call throws, so a missing or failing DLL reads as no
            // Exchange.
            Int32 lReturn = 0;
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(IBLocalpath, Application.StartupPath);

            try
            {
                lReturn =(int)IsExchangeInstalled();
                // The same value is kept in sExchangeVersion so callers can test it as a version
                // code after this call.
                sExchangeVersion = lReturn;
            }
            catch(Exception ex)
            {
                // Exceptions are only traced; the caller sees the 0 result.
                objUtil.Write_Trace("Error in IsExchange " + ex.ToString());
            }

            return lReturn;
        }

        /// <summary>
        /// Reads IBLocalAppPath.txt from the startup folder through Read_File_Line_ASCII; any
        /// exception is swallowed and the empty string is returned.
        /// </summary>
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

        /// <summary>
        /// INI file name read from resources; the field initializer runs before the constructor
        /// body, so the value is ready for GetExchangeVersionInfo.
        /// </summary>
        private string IBWININI = (string)IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
        public ExchangeServer2007()
        {
            // Every later INI path in this class builds on this value.
            IBLocalpath = GetLocalpath();
        }

        /// <summary>
        /// Asks the helper executable, with argument "3", whether Exchange is present, then reads
        /// the EXCHANGE key of the IBEXCHINFO section in ExchTreeInfo.ini in the startup folder;
        /// only the value "1" gives true, and any exception gives false.
        /// </summary>
        public bool ISExchange()
        {
            try
            {
                string ExchangeInformation = "";
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util("", "");
                // This delete runs before the helper call, so the read sees only the file the
                // helper writes in this call.
                IDComponent.Utility.Util.Delete(false, Application.StartupPath + "\\ExchTreeInfo.ini");
                Exchange.ExchangeUtil.ShellExecuteforSQlExchange(Application.StartupPath + "\\" + IB_ID_EXCHBKP64EXE, "3");
                // If the read leaves ExchangeInformation at its empty start value, the result is
                // false.
                objUtil.ReadUserProfile(Application.StartupPath, "\\ExchTreeInfo.ini", "IBEXCHINFO", "EXCHANGE", ref  ExchangeInformation);
                if (ExchangeInformation == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Runs the same native chain as FillExchangeTreeview and also fills m_ExchangeInfo: key
        /// EXCHAnnotName, the server name mapped to its '#'-separated instance list, and each
        /// instance mapped to its trimmed database names. It returns false only when
        /// SetPrivilegeBkp or LoadExchangeDll fails. A missing Exchange, a version code other than
        /// 1 and any exception all end in true, so the table may be only partly filled.
        /// </summary>
        public bool FillExchangeTreefor2007(ref string ServerName, ref System.Collections.Hashtable m_ExchangeInfo)
        {
            try
            {
                String pszServername = "";
                String pszAnnotation = "";
                String[] annotatAry = null;
                Int64 iRegisterStatus = 0;
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(IBLocalpath, Application.StartupPath);
                try
                {
                    // IsExchange also refreshes sExchangeVersion, which is read just below.
                    iRegisterStatus = IsExchange();

                    if (iRegisterStatus == 0)
                    {
                        objUtil.Write_Trace("Unable to retrieve the information from Exchange Server.\\nPlease check if exchange server is running.");
                        // A missing Exchange is only traced; the caller still sees true and an
                        // untouched table.
                        return true;
                    }
                    Int64 iVersion = this.sExchangeVersion;
                    bool bRet = SetPrivilegeBkp();

                    if (!bRet)
                    {
                        objUtil.Write_Trace("Error in SetPrivilegeBkp");
                        return bRet;
                    }
                    // Runs only after the privilege is granted; a failure returns false without
                    // any further native calls.
                    bool blLoadDll = LoadExchangeDll();
                    if (!blLoadDll)
                    {
                        objUtil.Write_Trace("Error in LoadExchangeDll");
                        return false;
                    }
                    string szTest = "";
                    // Blank strings of fixed length, 600 for the server name and 3000 for the
                    // annotation list; the native calls' results are read back from them.
                    szTest = szTest.PadLeft(600, ' ');

                    string szTest2 = "";
                    szTest2 = szTest2.PadLeft(3000, ' ');

                    pszServername = szTest;
                    pszAnnotation = szTest2;

                    // 2007: Version = 1
                    if (iVersion == 1)
                    {
                        // On a non-zero return ServerName is left as the caller passed it and
                        // nothing is written to the INI.
                        if (GetServerName(pszServername) == 0)
                        {
                            sExchangeServerName = pszServername.Trim().Trim('\0');
                            //No Need to modify which break other code flow
                            pszServername = pszServername.Trim().Trim('\0');
                            ServerName = pszServername;
                            objUtil.WriteUserProfile(IBLocalpath,"\\ExchTreeInfo.ini", "IBEXCHINFO", "EXCHServer", pszServername);
                        }
                        if (GetBackupRestoreRegistered("", pszAnnotation) == 0)
                        {
                            pszAnnotation = pszAnnotation.Trim().Trim('\0');
                            objUtil.WriteUserProfile(IBLocalpath, "\\ExchTreeInfo.ini", "IBEXCHINFO", "EXCHAnnotName", pszAnnotation);
                            // Example: an annotation list "Microsoft Information Store#Other"
                            // splits into two entries, and only the first, compared
                            // case-insensitively, is expanded.
                            annotatAry = pszAnnotation.Split('#'); // The values are filled by the native call GetBackupRestoreRegistered
                            for (int i = 0; i < annotatAry.Length; i++)
                            {
                                if (annotatAry[i].ToLowerInvariant() == "Microsoft Information Store".ToLowerInvariant())
                                {
                                    // Hashtable.Add throws if the caller's table already holds
                                    // this key, and the inner catch then ends the walk.
                                    m_ExchangeInfo.Add("EXCHAnnotName", "Microsoft Information Store");
                                    String pszInstancenames1 = "";
                                    pszInstancenames1 = pszInstancenames1.PadLeft(6000, ' ');
                                    GetInstanceNames(pszServername, annotatAry[i], pszInstancenames1);
                                    objUtil.WriteUserProfile(IBLocalpath, "\\ExchTreeInfo.ini", "IBEXCHINFO", "EXCHInstanceNames", pszInstancenames1);
                                    pszInstancenames1 = pszInstancenames1.Trim().Trim('\0');
                                    m_ExchangeInfo.Add(pszServername, pszInstancenames1);
                                    // Example: "SG1#SG2#" gives SG1, SG2 and a trailing empty
                                    // entry, which the check below skips.
                                    string[] strInstances1 = pszInstancenames1.Split('#');
                                    for (int j = 0; j < strInstances1.Length; j++)
                                    {
                                        if (strInstances1[j] != "")
                                        {
                                            String pszDatabasename = "";
                                            pszDatabasename = pszDatabasename.PadLeft(600, ' ');
                                            GetDatabaseDisplaynames(pszServername, annotatAry[i], strInstances1[j], pszDatabasename);
                                            // Each instance gets its own INI section, named after
                                            // the instance, holding its database names.
                                            objUtil.WriteUserProfile(IBLocalpath, "\\ExchTreeInfo.ini", strInstances1[j], "EXCHDatabaseNames", pszDatabasename);
                                            pszDatabasename = pszDatabasename.Trim().Trim('\0');
                                            // Empty database results are kept out of the table but
                                            // are still written to the INI above.
                                            if (pszDatabasename != "")
                                            {
                                                m_ExchangeInfo.Add(strInstances1[j], pszDatabasename);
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
            // Also reached after any swallowed exception, so true does not mean the table is
            // complete.
            return true;
        }

        /// <summary>
        /// Gets the Storage Group names and database names for Exchange 2007
        /// and writes them, together with the server name, to ExchTreeInfo.ini.
        /// </summary>
        public bool FillExchangeTreeview()
        {
            // Writes its results only to ExchTreeInfo.ini under the local path and gives nothing
            // back to the caller. It returns false only on privilege or DLL-load failure and true
            // otherwise, including when no Exchange is found or an exception is swallowed.
            try
            {
                String pszServername = "";
                String pszAnnotation = "";
                String pszDatabasename = "";
                String[] annotatAry = null;
                String[] strInstances = null;
                Int64 iRegisterStatus = 0;
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(IBLocalpath, Application.StartupPath);
                try
                {
                    iRegisterStatus = IsExchange();

                    if (iRegisterStatus == 0)
                    {
                        objUtil.Write_Trace("Unable to retrieve the information from Exchange Server.\\nPlease check if exchange server is running.");
                        return true;
                    }
                    Int64 iVersion = this.sExchangeVersion;
                    bool bRet = SetPrivilegeBkp();

                    if (!bRet)
                    {
                        objUtil.Write_Trace("Error in SetPrivilegeBkp");
                        return bRet;
                    }
                    bool blLoadDll = LoadExchangeDll();
                    if (!blLoadDll)
                    {
                        objUtil.Write_Trace("Error in LoadExchangeDll");
                        return false;
                    }
                    string szTest = "";
                    szTest = szTest.PadLeft(600, ' ');

                    String szTest1 = "";
                    // Separate 600-space buffer that is handed to GetDatabaseDisplaynames for each
                    // instance.
                    szTest1 = szTest1.PadLeft(600, ' ');


                    string szTest2 = "";
                    szTest2 = szTest2.PadLeft(3000, ' ');

                    pszServername = szTest;
                    pszAnnotation = szTest2;

                    // 2007: Version = 1
                    if (iVersion == 1)
                    {
                        if (GetServerName(pszServername) == 0)
                        {
                            sExchangeServerName = pszServername.Trim().Trim('\0');
                            //No Need to modify which break other code flow
                            pszServername = pszServername.Trim().Trim('\0');

                            objUtil.WriteUserProfile(IBLocalpath, "\\ExchTreeInfo.ini", "IBEXCHINFO", "EXCHServer", pszServername);
                        }
                        if (GetBackupRestoreRegistered("", pszAnnotation) == 0)
                        {
                            pszAnnotation = pszAnnotation.Trim().Trim('\0');
                            objUtil.WriteUserProfile(IBLocalpath, "\\ExchTreeInfo.ini", "IBEXCHINFO", "EXCHAnnotName", pszAnnotation);
                            annotatAry = pszAnnotation.Split('#');
                            for (int i = 0; i < annotatAry.Length; i++)
                            {
                                if (annotatAry[i].ToLowerInvariant() == "Microsoft Information Store".ToLowerInvariant())
                                {
                                    String pszInstancenames1 = "";
                                    pszInstancenames1 = pszInstancenames1.PadLeft(6000, ' ');
                                    GetInstanceNames(pszServername, annotatAry[i], pszInstancenames1);
                                    objUtil.WriteUserProfile(IBLocalpath, "\\ExchTreeInfo.ini", "IBEXCHINFO", "EXCHInstanceNames", pszInstancenames1);
                                    pszInstancenames1 = pszInstancenames1.Trim().Trim('\0');
                                    // Splits on '#'; the empty entry after a trailing separator is
                                    // skipped by the check below.
                                    strInstances = pszInstancenames1.Split('#');
                                    for (int j = 0; j < strInstances.Length; j++)
                                    {
                                        // Every non-empty instance starts from this one shared
                                        // buffer, and the value written to the INI is taken from
                                        // it as is, without trimming.
                                        pszDatabasename = szTest1;
                                        if (strInstances[j] != "")
                                        {
                                            GetDatabaseDisplaynames(pszServername, annotatAry[i], strInstances[j], pszDatabasename);
                                            objUtil.WriteUserProfile(IBLocalpath, "\\ExchTreeInfo.ini", strInstances[j], "EXCHDatabaseNames", pszDatabasename);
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
        /// Derives the Exchange release from file versions and records it as ExchVersion and
        /// ExchSPNo in the IBWININI file under section ELMERAIDRIVE, also setting sExchangeVersion
        /// to the year. It prefers exifs.sys in the system Drivers folder and otherwise uses the
        /// esebcli2 path from the BackupRestore DllPaths registry key. Any exception ends the
        /// method silently, possibly before anything is written.
        /// </summary>
        public void GetExchangeVersionInfo()
        {
            try
            {
                String strFileName;
                String exchangeVersion = "";
                String strSPNo = "";
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(IBLocalpath, Application.StartupPath);
                strFileName = System.Environment.SystemDirectory;
                if (!strFileName.EndsWith(@"\"))
                    strFileName += @"\";
                strFileName += @"Drivers\exifs.sys";

                if (System.IO.File.Exists(strFileName) == true)
                {
                    exchangeVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(strFileName).FileVersion;
                    strSPNo = exchangeVersion.Substring(4);
                    exchangeVersion = exchangeVersion.Substring(0, 3);
                }
                else
                {
                    // Takes the first character of the OS version text as the major version
                    // number.
                    int iVal = System.Convert.ToInt32(System.Environment.OSVersion.Version.ToString().Substring(0, 1));
                    string exchangeVersionPath = "";
                    if (iVal >= 6)
                    {
                        exchangeVersionPath = (IDComponent.Utility.Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", @"SYSTEM\CurrentControlSet\Control\BackupRestore\DllPaths", "esebcli2")).ToString();
                    }
                    else
                    {
                        exchangeVersionPath = (IDComponent.Utility.Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", @"SYSTEM\CurrentControlSet\Control\BackupRestore\DllPaths", "esebcli2")).ToString();
                    }
                    // On this path strSPNo stays empty, so ExchSPNo is written blank.
                    if (System.IO.File.Exists(exchangeVersionPath) == true)
                    {
                        exchangeVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(exchangeVersionPath).FileVersion;
                        exchangeVersion = exchangeVersion.Substring(0, 3);
                    }
                }
                if (exchangeVersion == "6.0")
                {
                    objUtil.WriteUserProfile(IBLocalpath, "\\" + IBWININI, (string)ELMERAIDRIVE, "ExchVersion", "2000");
                    sExchangeVersion = System.Convert.ToInt32("2000");
                }
                else if (exchangeVersion == "6.5")
                {
                    objUtil.WriteUserProfile(IBLocalpath, "\\" + IBWININI, (string)ELMERAIDRIVE, "ExchVersion", "2003");
                    sExchangeVersion = System.Convert.ToInt32("2003");
                }
                else if (exchangeVersion.StartsWith("8"))
                {
                    objUtil.WriteUserProfile(IBLocalpath, "\\" + IBWININI, (string)ELMERAIDRIVE, "ExchVersion", "2007");
                    sExchangeVersion = System.Convert.ToInt32("2007");
                }
                else if (exchangeVersion.StartsWith("14"))
                {
                    objUtil.WriteUserProfile(IBLocalpath, "\\" + IBWININI, (string)ELMERAIDRIVE, "ExchVersion", "2010");
                    sExchangeVersion = System.Convert.ToInt32("2010");
                }
                else if (exchangeVersion.StartsWith("15"))
                {
                    objUtil.WriteUserProfile(IBLocalpath, "\\" + IBWININI, (string)ELMERAIDRIVE, "ExchVersion", "2013");
                    sExchangeVersion = System.Convert.ToInt32("2013");
                }
                else
                {
                    // Unrecognised or missing versions write "0" and leave sExchangeVersion as it
                    // was.
                    objUtil.WriteUserProfile(IBLocalpath, "\\" + IBWININI, (string)ELMERAIDRIVE, "ExchVersion", "0");
                }
                // Written in every case that gets this far, even when the version was
                // unrecognised.
                objUtil.WriteUserProfile(IBLocalpath, "\\" + IBWININI, (string)ELMERAIDRIVE, "ExchSPNo", strSPNo);

            }
            catch (Exception)
            {

            }
        }
    }

}
