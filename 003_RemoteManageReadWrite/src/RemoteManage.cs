/*
 * Runs as a command-line tool that applies context-menu and remote-management changes to one
 * user's backup sets and backup schedule. Its single argument packs an application id (first
 * character), a function code (second character) and a temporary list-file name (the rest). Main
 * builds a RemoteManage object, whose constructor loads resource strings, resolves the program and
 * data folders, reads the user name and creates the Util and SchBackup helpers.
 * SetProfileSecificData must run next, because it appends profile or user suffixes to the backup
 * set names that every later handler reads and writes. Main then shows message boxes for some
 * codes, takes a named global mutex so only one instance edits the sets at a time, and dispatches
 * to a handler. Most handlers read a temporary text file under the user's folder, merge its paths
 * into a stored backup set, and notify other processes through the TCP client singleton.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

using System.IO;
using IDComponent.Connect;
using IDComponent.Utility;
using IDComponent.Scheduler;
using IDComponent.MFTEnumeration;
using IDComponent.AppResource;
using IDComponent.TCP;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Web;
using System.Linq;
using System.Globalization;
using System.Threading;
using IDComponent.Localization;
using Microsoft.Win32;

namespace RemoteManageReadWrite
{
    /// <summary>
    /// Holds the resolved paths, user name and backup set names for one run; every handler depends
    /// on the constructor and SetProfileSecificData having filled these fields first.
    /// </summary>
    class RemoteManage
    {
        /// <summary>
        /// applicationPath is the folder of the running executable and localPath the data folder;
        /// GetLocalandAppDataPath sets both, each ending with a backslash.
        /// </summary>
        string applicationPath, localPath;
        /// <summary>
        /// Set from the profile INI in the constructor; SetProfileSecificData may replace it. It
        /// names the per-user folder under localPath + IBCOMMON that holds the temporary list
        /// files.
        /// </summary>
        string strUserName;
        /// <summary>
        /// Buffer size in characters for the GetModuleFileName and GetPrivateProfileString calls.
        /// </summary>
        const int MAX_PATH_LEN = 1024;
        /// <summary>
        /// Resource-loaded names; the backup set names among them get a "_" suffix appended by
        /// SetProfileSecificData, so calling that method twice would append two suffixes.
        /// </summary>
        string BACKUPSET_FILE_NAME = string.Empty, IBWINSERVERINI = string.Empty, IBWINIDRIVEINI = string.Empty;
        string ELMERAIDRIVE = string.Empty, IBCOMMON = string.Empty, SCHDATAFILE = string.Empty;
        string BACKUPSET_NAME = string.Empty, MAPPED_DRIVE_BACKUPSET_NAME = string.Empty, REMOTE_MANAGE_DEFAULT_BKPSET = string.Empty;
        string IBLOCAL_PATH_FILE_NAME = string.Empty, BACKUPNOWSET = string.Empty;
        /// <summary>
        /// Application id held as text and compared with "1", "3" and "4" to choose set names and
        /// upgrade behavior.
        /// </summary>
        string APPID = string.Empty;
        private static string guid = string.Empty;
        /// <summary>
        /// Records the backup set chosen by AddContextMenuItemsToBackupSet so that Main can report
        /// it in the content-changed message; it stays empty if that method returns before a set is
        /// chosen.
        /// </summary>
        string bkpset_name = string.Empty;
        private string strCurLanguageCode = string.Empty;

        Util objUtil;
        SchBackup objScheduler;

        /// <summary>
        /// The call order matters: resources must be loaded before GetLocalandAppDataPath, which
        /// needs IBLOCAL_PATH_FILE_NAME, and both paths must exist before Util and SchBackup are
        /// built from them.
        /// </summary>
        public RemoteManage(int nAPP_ID)
        {

            IDComponent.AppResource.ResourceDictionary.Resources.LoadResources(nAPP_ID);
            IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            SCHDATAFILE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("schDataFile");
            BACKUPSET_FILE_NAME = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("BackupsetFileName");
            BACKUPSET_NAME = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("BackupsetName");
            MAPPED_DRIVE_BACKUPSET_NAME = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("MappedDriveBackupsetName");
            REMOTE_MANAGE_DEFAULT_BKPSET = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("RemoteMgmtBksetName");
            IBLOCAL_PATH_FILE_NAME = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBLocalAppPathFName");
            APPID = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Id");
            BACKUPNOWSET = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("BackupNowSetName");
            // Fills localPath and applicationPath through ref parameters; on failure they keep
            // their prior values.
            GetLocalandAppDataPath(ref localPath, ref applicationPath);
            objUtil = new Util(localPath, applicationPath);

            string strPropVal = "";
            // Reads the "UserName" key from the ELMERAIDRIVE section of IBWINIDRIVEINI in
            // localPath\IBCOMMON\; if nothing is found, strPropVal stays empty and so does
            // strUserName.
            objUtil.ReadUserProfile(localPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref strPropVal);
            if (strPropVal != "") { strPropVal.TrimEnd(); strPropVal.TrimStart(); }
            strUserName = strPropVal;

            objScheduler = new SchBackup(localPath, applicationPath);

            // Sets the UI culture so that the localized messages shown later by MessageBoxForm
            // follow the language the user chose; CurrentCulture is left unchanged.
            LocalizationResourceManager.Instance.ConfigureLocalizationLanguage();
            System.Threading.Thread.CurrentThread.CurrentUICulture = new
                System.Globalization.CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);
        }

        /// <summary>
        /// Win32 call that, given a null module handle, writes the full path of the current process
        /// executable into the buffer.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern uint GetModuleFileName([In]IntPtr hModule, [Out]StringBuilder lpFilename, [In][MarshalAs(UnmanagedType.U4)] int nSize);

        /// <summary>
        /// Returns the executable's full path. Any exception from the native call is swallowed, so
        /// callers get whatever the builder then holds and must handle a string that has no
        /// directory separator.
        /// </summary>
        private string GetWindowModuleFileName()
        {
            StringBuilder strExePath = new StringBuilder(MAX_PATH_LEN);
            strExePath.Append('\0', MAX_PATH_LEN);
            try
            {
                GetModuleFileName(IntPtr.Zero, strExePath, strExePath.Capacity);
            }
            catch { }

            return strExePath.ToString();
        }

        /// <summary>
        /// Reads the first line (bReadLine true) or the whole file into sFileData using the given
        /// encoding. The folder is prepended by plain concatenation, so it must already end with a
        /// separator. Returns true whenever the file could be opened, even if it was empty, and
        /// false if the file is missing or on any exception; in those cases sFileData keeps its
        /// incoming value.
        /// </summary>
        private bool FileReadLineAll(string sFolderPath, string sFilePath, Boolean bReadLine, Encoding EncMode, ref string sFileData)
        {
            StreamReader objReader = null;
            FileStream ObjFileStream = null;
            try
            {
                string strFolder;
                if (sFolderPath != "") { strFolder = sFolderPath + sFilePath; } else { strFolder = sFilePath; }
                if (strFolder != "")
                {
                    if (File.Exists(strFolder))
                    {
                        // FileShare.Read allows other readers but no writers while the file is
                        // open.
                        ObjFileStream = File.Open(strFolder, FileMode.Open, FileAccess.Read, FileShare.Read);
                    }
                }

                if (ObjFileStream != null)
                {
                    objReader = new StreamReader(ObjFileStream, EncMode);

                    // On an empty file nothing is assigned, so the caller's default value survives
                    // even though the method returns true.
                    if (!objReader.EndOfStream)
                    {
                        if (bReadLine) { sFileData = objReader.ReadLine(); }
                        else { sFileData = objReader.ReadToEnd(); }
                    }

                    objReader.Close();
                    objReader.Dispose();

                    ObjFileStream.Close();
                    ObjFileStream.Dispose();

                    return true;
                }

                if (ObjFileStream != null) { ObjFileStream.Close(); ObjFileStream.Dispose(); }

                return false;
            }
            catch
            {
                if (objReader != null) { objReader.Close(); objReader.Dispose(); }
                if (ObjFileStream != null) { ObjFileStream.Close(); ObjFileStream.Dispose(); }

                return false;
            }
        }

        /// <summary>
        /// Sets strExePath to the executable's folder and strLocalPath to the folder named in the
        /// IBLOCAL_PATH_FILE_NAME file beside the executable, falling back to the executable
        /// folder. Exceptions are swallowed and leave both ref values as they were.
        /// </summary>
        private void GetLocalandAppDataPath(ref string strLocalPath, ref string strExePath)
        {
            string LocalPath = string.Empty;
            try
            {
                string filePath = GetWindowModuleFileName();

                // The directory is cut at the last directory separator (a backslash on Windows).
                // If there is none, strExePath keeps its incoming value.
                if (filePath.LastIndexOf(Path.DirectorySeparatorChar) > 0)
                {
                    strExePath = filePath.Substring(0, filePath.LastIndexOf(Path.DirectorySeparatorChar));
                }

                // A trailing backslash is needed because FileReadLineAll joins the folder and the
                // file name by plain concatenation.
                if (!strExePath.EndsWith(@"\")) { strExePath = strExePath + @"\"; }

                // The redirect file is read as UTF-16 (Encoding.Unicode); its whole content is
                // taken, not just the first line.
                FileReadLineAll(strExePath, IBLOCAL_PATH_FILE_NAME, false, Encoding.Unicode, ref LocalPath);
                // Only CR and LF are stripped from the chosen value. Example: an executable at
                // C:\App\x.exe with a file containing "D:\Data\r\n" gives strExePath "C:\App\" and
                // strLocalPath "D:\Data\" once the backslash below is added; a blank file gives
                // strLocalPath "C:\App\".
                strLocalPath = !string.IsNullOrEmpty(LocalPath.Trim()) ? LocalPath.Trim('\n', '\r') : strExePath;

                if (!strLocalPath.EndsWith(@"\")) { strLocalPath = strLocalPath + @"\"; }
                if (!strExePath.EndsWith(@"\")) { strExePath = strExePath + @"\"; }
            }
            catch { }
        }

        private bool SaveBackupSetData(string strBksetFname)
        {
            try
            {
                string filePath = localPath + IBCOMMON + @"\" + strUserName + @"\" + strBksetFname + ".txt";

                if (Util.FileExists_Long(filePath))
                {
                    objUtil.WriteBackupSetXML(BACKUPSET_NAME, strUserName, BackupSetType.Backup);
                    List<string> fileList = new List<string>();
                    objUtil.ReadBackupSetData(strUserName, "", ref fileList, filePath, true);
                    objUtil.WriteBackupSetContent(BACKUPSET_NAME, strUserName, fileList, 0, false, false);
                    Util.DeleteFileEx(filePath);

                    return true;
                }

                return false;
            }
            catch
            {
                objUtil.Write_Trace("Error in SaveBackupSetData");

                return false;
            }
        }

        /// <summary>
        /// Handler for function code 2 and the last step of AddSchBackupSet; it delegates to
        /// SchBackup and logs a trace when the write reports failure or throws.
        /// </summary>
        private bool SaveDefaultBackupSetSchedule()
        {
            try
            {
                if (objScheduler.WriteDefaultBkupSch(strUserName))
                {
                    return true;
                }

                objUtil.Write_Trace("Error SaveDefaultBackupSetSchedule");
                return false;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SaveDefaultBackupSetSchedule" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Handler for function code 3: reads the user's default set contents and writes them into
        /// the set named "RemoteBkset".
        /// </summary>
        private bool ProcessDefaultBksetItems()
        {
            try
            {
                List<string> fileList = new List<string>();
                objUtil.ReadBackupSetContent(BACKUPSET_NAME, strUserName, ref fileList);
                objUtil.WriteBackupSetContent("RemoteBkset", strUserName, fileList, 0, true, false);

                return true;
            }
            catch
            {
                objUtil.Write_Trace("Error in ProcessDefaultBksetItems");
                return false;
            }
        }

        /// <summary>
        /// Handler for function code 4; it reports only whether SchBackup.LoadDefaultSchData threw.
        /// </summary>
        private bool ProcessDefaultSchItems()
        {
            try
            {
                objScheduler.LoadDefaultSchData(strUserName);
                return true;
            }
            catch
            {
                objUtil.Write_Trace("Error in ProcessDefaultSchItems");
                return false;
            }
        }

        /// <summary>
        /// Checks if the Local Drive is NOT a fixed drive,By passing validation for 
        /// adding removable drives and network paths as we don't know the drive letters from install_context_menu util.
        /// </summary>
        private bool IsMappedDriveContextMenuItemAdded(string newlyAddedDrivePath)
        {
            // A path counts as mapped when Util's UNC form of it starts with a double backslash or
            // when Util reports it as a removable drive.
            if (objUtil.GetUNCPath(newlyAddedDrivePath).StartsWith(@"\\") || objUtil.IsRemovableDrive(newlyAddedDrivePath))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Merges the paths in a temporary list file into a stored backup set. The file's first
        /// line names the target set and the remaining lines are paths. Existing entries that lie
        /// under a newly added folder are replaced by that folder, paths already covered by an
        /// existing entry are skipped, and other paths are appended. Returns true when the file
        /// existed and was processed (it is then deleted), and false when it was absent or an
        /// exception occurred.
        /// </summary>
        private bool AddContextMenuItemsToBackupSet(string sTempContextBkSetName)
        {
            try
            {
                // The handler is attached before anything is sent, so that the client registers as
                // "CONTEXTMENU" as soon as a connection is made.
                TCPClientWrapper.Instance.clientConnected += new EventHandler<EventArgs>(client_clientConnected);

                string filePath = localPath + IBCOMMON + @"\" + strUserName + @"\" + sTempContextBkSetName + ".txt";
                string bkSetName = string.Empty;
                string drivePath = string.Empty;

                bool contentChanged = false;
                bool isMappedDriveContextBkpSet = false;

                if (Util.FileExists_Long(filePath))
                {
                    List<string> fileList = new List<string>();
                    objUtil.ReadBackupSetData(strUserName, "", ref fileList, filePath, true);

                    // The file needs at least a name line and one path; with fewer lines nothing
                    // is merged but the file is still deleted below.
                    if (fileList.Count() > 1)
                    {
                        // A copy is taken so that fileList keeps its header line until it is
                        // removed further down.
                        List<string> fileList1 = new List<string>(fileList);

                        bkSetName = fileList.ElementAt(0);

                        if (!string.IsNullOrEmpty(bkSetName))
                        {
                            List<string> newFileList = new List<string>();

                            // For application id 1 the header is mapped: exactly "default
                            // backupset" (in any case) selects BACKUPSET_NAME and anything else
                            // selects BACKUPNOWSET. Other ids use the header as written.
                            if (APPID == "1")
                            {
                                if (bkSetName.ToLowerInvariant() == "default backupset")
                                {
                                    bkSetName = BACKUPSET_NAME;
                                }
                                else
                                {
                                    bkSetName = BACKUPNOWSET;
                                }
                            }
                            fileList1.RemoveAt(0);
                            // Only the first listed path picks the drive: a UNC path is kept whole
                            // and anything else is cut to three characters, for example
                            // "D:\Photos\a.jpg" gives "D:\". A path shorter than three characters
                            // throws, and the catch below returns false without deleting the file.
                            drivePath = fileList1[0].StartsWith(@"\\") ? fileList1[0] : (fileList1[0].Substring(0, 3));

                            // The Backup Now set is never redirected. A network or removable first
                            // path sends the merge to the mapped-drive set and sets the flag
                            // passed to the write; a local path whose header named the
                            // mapped-drive set is sent to the default set instead.
                            if (bkSetName != BACKUPNOWSET)
                            {
                                if (IsMappedDriveContextMenuItemAdded(drivePath) || drivePath.StartsWith(@"\\"))
                                {
                                    bkSetName = MAPPED_DRIVE_BACKUPSET_NAME;
                                    isMappedDriveContextBkpSet = true;
                                }
                                else if (bkSetName == MAPPED_DRIVE_BACKUPSET_NAME)
                                {
                                    bkSetName = BACKUPSET_NAME;
                                }
                            }

                            bkpset_name = bkSetName;

                            objUtil.ReadBackupSetContent(bkSetName, strUserName, ref newFileList);

                            fileList.RemoveAt(0);

                            // Sorting places entries that share a path prefix next to each other;
                            // the removal loop below relies on this, since it removes a
                            // consecutive run starting at the first entry found under the new
                            // folder.
                            newFileList.Sort();

                            // Distinct ensures duplicate lines in the list file are merged only
                            // once.
                            foreach (string fileName in fileList.Distinct().ToList())
                            {
                                if (!(string.IsNullOrEmpty(fileName)))
                                {
                                    // inx mirrors the position of item in newFileList. Every
                                    // branch that changes the list breaks out right away, so the
                                    // enumerator is never advanced over a changed list.
                                    int inx = 0;

                                    int itemsCount = newFileList.Count();

                                    foreach (string item in newFileList)
                                    {
                                        if (!string.IsNullOrEmpty(item))
                                        {
                                            // Containment is a path-prefix test. For example,
                                            // "C:\Doc" does not match "C:\Docs\a.txt".
                                            if (IsSameOrUnderPath(item, fileName))
                                            {
                                                // An exact match means the path is already present;
                                                // the break leaves inx below itemsCount, so the path
                                                // is not appended.
                                                if (item.Equals(fileName))
                                                {
                                                    break;
                                                }
                                                else if ((File.GetAttributes(fileName) & FileAttributes.Directory) == FileAttributes.Directory)
                                                {
                                                    int index = 0;
                                                    string newItem = item;
                                                    // Counts the run of entries under the new folder.
                                                    // Example: with ["C:\A\x", "C:\A\y", "C:\B"] and
                                                    // fileName "C:\A" at inx 0, index reaches 2 when
                                                    // "C:\B" fails the test; RemoveRange(0, 2) then
                                                    // leaves ["C:\B"], and "C:\A" is added. If the run
                                                    // reaches the end of the list, the itemsCount check
                                                    // stops the loop.
                                                    while (IsSameOrUnderPath(newItem, fileName))
                                                    {
                                                        index++;
                                                        if ((inx + index) >= itemsCount)
                                                        {
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            newItem = newFileList[inx + index];
                                                        }
                                                    }

                                                    newFileList.RemoveRange(inx, index);
                                                    // The folder is appended at the end, so the list is
                                                    // no longer sorted; later paths in this call still
                                                    // scan the whole list, so the membership checks stay
                                                    // correct.
                                                    newFileList.Add(fileName);
                                                    contentChanged = true;
                                                    break;
                                                }
                                            }
                                            else if (IsSameOrUnderPath(fileName, item))
                                            {
                                                if ((File.GetAttributes(item) & FileAttributes.Directory) == FileAttributes.Directory)
                                                {
                                                    break;
                                                }
                                            }
                                        }

                                        inx++;
                                    }

                                    // Reaching the end without a break means no existing entry
                                    // equals, contains or lies under the path, so it is appended.
                                    if (inx == itemsCount)
                                    {
                                        if (!string.IsNullOrEmpty(fileName))
                                        {
                                            newFileList.Add(fileName);
                                            contentChanged = true;
                                        }
                                    }
                                }
                            }

                            // Nothing is written or sent when every listed path was already
                            // covered.
                            if (contentChanged)
                            {
                                objUtil.WriteBackupSetContent(bkSetName, strUserName, newFileList, 0, false, isMappedDriveContextBkpSet);

                                if (bkSetName != BACKUPNOWSET)
                                {
                                    // The pauses space the MODIFYBKSET command and the change
                                    // notice and keep the process running for five seconds after
                                    // the last send. The notice carries the listed paths (without
                                    // the header line), the Windows account name and the
                                    // application user name.
                                    System.Threading.Thread.Sleep(1000);
                                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.MODIFYBKSET, bkSetName));
                                    System.Threading.Thread.Sleep(500);
                                    TCPClientWrapper.Instance.SendMessage(new BackupSetChangedFromContextMenu(bkSetName, fileList, Environment.UserName, strUserName));
                                    System.Threading.Thread.Sleep(5000);
                                }
                            }
                        }
                    }

                    // The file is deleted whenever it existed and no exception occurred, even if
                    // nothing was merged.
                    Util.DeleteFileEx(filePath);

                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in AddContextMenuItemsToBackupSet. Reason: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// True when path equals folder or starts with folder plus exactly one separator; any
        /// trailing separator on folder is trimmed first. The comparison is ordinal and so
        /// case-sensitive: "C:\Docs\" contains "C:\Docs\a.txt", but "C:\docs\a.txt" does not match
        /// "C:\Docs".
        /// </summary>
        private static bool IsSameOrUnderPath(string path, string folder)
        {
            return path.Equals(folder) || path.StartsWith(folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.Ordinal);
        }

        /// <summary>
        /// Runs when the TCP client connects; it registers this process as the "CONTEXTMENU" client
        /// and then blocks the raising thread for three seconds.
        /// </summary>
        void client_clientConnected(object sender, EventArgs e)
        {
            TCPServer.WriteTrace("RemoteManage Connected");
            objUtil.Write_Trace("CONTEXTMENU Connected.Sending Register client message.");
            TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.REGISTERCLIENT, "CONTEXTMENU"));
            System.Threading.Thread.Sleep(3000);
        }

        /// <summary>
        /// Handler for function code 6. The scheduler's context-menu flag is set for the duration
        /// and cleared in finally, even on an exception. The steps create the Backup Now set, merge
        /// the listed items into it (its result is ignored), write the remote-management schedule
        /// INI, then write an immediate-frequency profile and the default schedule.
        /// </summary>
        private void AddSchBackupSet(string sTempContextBkSetName)
        {
            try
            {
                objScheduler.IsContextMenuBkpset = true;
                objUtil.WriteBackupSetXML(BACKUPNOWSET, strUserName, BackupSetType.BackupNow);
                AddContextMenuItemsToBackupSet(sTempContextBkSetName);
                objScheduler.WriteWebMgmtSchINI("1", "", "", "", "", "", "");
                // DateTime.Now.ToString() follows the thread's CurrentCulture, so the stored NTT
                // text is in the machine's local date format.
                string presentTime = System.DateTime.Now.ToString();

                // These profile writes go under Util's APPDATA_PATH rather than localPath.
                objUtil.WriteUserProfile(objUtil.APPDATA_PATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "Frequency", "Immediate");
                objUtil.WriteUserProfile(objUtil.APPDATA_PATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "NTT", presentTime);
                objUtil.WriteUserProfile(objUtil.APPDATA_PATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "Cutoff", "");
                SaveDefaultBackupSetSchedule();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error AddSchBackupSet: " + ex.Message);
            }
            finally
            {
                objScheduler.IsContextMenuBkpset = false;
            }
        }

        /// <summary>
        /// Appends a suffix to the backup set names so that each profile or user has its own sets.
        /// Main passes true for function codes below 5. In that mode the user name is re-read from
        /// the current profile's section, and the profile name becomes the suffix; otherwise
        /// Util.CurrentUser does. The mapped-drive set always uses CurrentUser, and BACKUPNOWSET is
        /// suffixed only for application id 1. For example, a set "Default" under profile "P1"
        /// becomes "Default_P1".
        /// </summary>
        public void SetProfileSecificData(bool isRemoteManage)
        {
            if (isRemoteManage)
            {
                StringBuilder sbUserName = new StringBuilder(MAX_PATH_LEN);
                // The section name is the current profile name followed by ELMERAIDRIVE, with an
                // empty default. The return value is the number of characters copied, which is
                // used below to cut the buffer.
                uint bytesWritten = UtilDeclare.GetPrivateProfileString(Util.GetCurrentProfilename() + ELMERAIDRIVE, "USERNAME", "", sbUserName, MAX_PATH_LEN, localPath + IBCOMMON + "\\" + IBWINIDRIVEINI);
                strUserName = sbUserName.ToString();
                strUserName = strUserName.Substring(0, (int)bytesWritten);
                // The scheduler's set name gets the same suffix, so that schedule and set names
                // stay paired.
                objScheduler.BackupsetName += "_" + Util.GetCurrentProfilename();

                BACKUPSET_NAME += "_" + Util.GetCurrentProfilename();
                MAPPED_DRIVE_BACKUPSET_NAME += "_" + Util.CurrentUser(objUtil.APPDATA_PATH);

                // For application ids other than 1, this early return also skips the trace written
                // at the end.
                if (APPID != "1")
                {
                    return;
                }

                BACKUPNOWSET += "_" + Util.GetCurrentProfilename();
            }
            else
            {
                objScheduler.BackupsetName += "_" + Util.CurrentUser(objUtil.APPDATA_PATH);

                BACKUPSET_NAME += "_" + Util.CurrentUser(objUtil.APPDATA_PATH);
                MAPPED_DRIVE_BACKUPSET_NAME += "_" + Util.CurrentUser(objUtil.APPDATA_PATH);

                if (APPID != "1")
                {
                    return;
                }

                BACKUPNOWSET += "_" + Util.CurrentUser(objUtil.APPDATA_PATH);
            }

            objUtil.Write_Trace("Remote Manage - App Path: " + objUtil.APPDATA_PATH + " Backupset name: " + BACKUPSET_NAME + " User Name: " + strUserName);
        }

        /// <summary>
        /// Asks the account server for an upgrade and opens the resulting page in the default
        /// browser. The password is read from an encrypted per-user file and decrypted. The server
        /// host depends on the application id and, for id 4, on the account type; the form-encoded
        /// post body comes from resource templates. All exceptions are logged and swallowed.
        /// </summary>
        public void UpgradeAccount()
        {
            string strresult = "", ServerPostString = "", strServerName = "", strresponseData = "", strUserPwd = "", strOutput = "";
            bool rsyncac = false, isProxyEnabledOnIE = false;

            try
            {
                //Getting Encrypted User password
                string strEncPassword = string.Empty;
                objUtil.Read_File(localPath + "IBCOMMON" + "\\" + strUserName + "\\", strUserName + ".txt", ref strEncPassword);
                // The decrypted password is URL-encoded into the post body below.
                strUserPwd = Util.DecryptPwd(strEncPassword);

                if (APPID == "4")
                {
                    // For application id 4, an ACCTYPE reply equal to the shown constant marks the
                    // account as the rsync kind, which changes the host, the post template and the
                    // success link.
                    if (objUtil.ReadServerProfile(localPath + IBCOMMON + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", strUserName, strUserPwd, ref strOutput))
                    {
                        if (strOutput != "" && strOutput == "IBWIN")
                        {
                            rsyncac = true;
                        }
                    }
                }

                if (APPID == "3" || APPID == "4")
                {
                    objUtil.ReadUserProfile(localPath + IBCOMMON + "\\" + strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "SERVERNAME", ref strresponseData);
                    if (!string.IsNullOrEmpty(strresponseData))
                    {
                        if (!rsyncac)
                        {
                            // A stored server name equal to the shown public host is swapped for a
                            // second host; any other stored value is used as is, and rsync
                            // accounts always use the fixed host.
                            if (strresponseData.ToLowerInvariant() == "www.elmera.com")
                            {
                                strServerName = "www5.elmera.com";
                            }
                            else
                            {
                                strServerName = strresponseData;
                            }
                        }
                        else
                        {
                            strServerName = "www.elmera.com";
                        }
                    }
                    else
                    {
                        // With no stored server name, the HomeLink page is opened (formatted with
                        // strCurLanguageCode) and the upgrade post is skipped.
                        if (ResourceDictionary.Resources.GetResource("HomeLink").Length > 0)
                        {
                            Process.Start(string.Format(ResourceDictionary.Resources.GetResource("HomeLink"),
                                strCurLanguageCode));
                            return;
                        }
                    }
                }
                else
                {
                    if (ResourceDictionary.Resources.GetResource("TomcatServerName").Length > 0)
                    {
                        strServerName = ResourceDictionary.Resources.GetResource("TomcatServerName");
                    }
                }

                // If the ServerParameters resource is empty, the post body stays empty for both
                // account kinds.
                if (ResourceDictionary.Resources.GetResource("ServerParameters").Length > 0)
                {
                    if (rsyncac)
                    {
                        ServerPostString = ResourceDictionary.Resources.GetResource("ServerParametersrsync") + HttpUtility.UrlEncode(strUserName) + "&pwd=" + HttpUtility.UrlEncode(strUserPwd) + "&op_type=upgrade";
                    }
                    else
                    {
                        ServerPostString = ResourceDictionary.Resources.GetResource("ServerParameters") + HttpUtility.UrlEncode(strUserName) + "&pwd=" + HttpUtility.UrlEncode(strUserPwd) + "&op_type=upgrade";
                    }
                }

                isProxyEnabledOnIE = objUtil.GetProxyStatus();

                HttpConnect obj_HttpConnect = new HttpConnect(localPath, applicationPath);
                // On success the response body arrives in strresult. A failed post opens the
                // UpgradeLink page instead.
                if (obj_HttpConnect.ExecutePost(strServerName, ServerPostString, "", isProxyEnabledOnIE, "POST", out strresult, "application/x-www-form-urlencoded"))
                {
                    strresult = strresult.Trim('\n', '\r');
                    if (strresult.Contains("SUCCESS:"))
                    {
                        // Every "SUCCESS:" marker is removed and the remainder is appended to the
                        // success link; for example "SUCCESS:abc123\r\n" becomes "abc123".
                        strresult = strresult.Replace("SUCCESS:", "");

                        if (!rsyncac)
                        {
                            if (ResourceDictionary.Resources.GetResource("SuccessLink").Length > 0)
                            {
                                // Application id 4 builds an https URL from the server name and
                                // the link path; id 1 uses the link as a full URL; other ids open
                                // nothing here.
                                if (APPID == "4")
                                {
                                    Process.Start(@"https://" + strServerName + ResourceDictionary.Resources.GetResource("SuccessLink") + strresult);
                                }
                                else if (APPID == "1")
                                {
                                    Process.Start(ResourceDictionary.Resources.GetResource("SuccessLink") + strresult);
                                }

                            }
                        }
                        else
                        {
                            if (ResourceDictionary.Resources.GetResource("SuccessLinkrsync").Length > 0)
                                Process.Start(ResourceDictionary.Resources.GetResource("SuccessLinkrsync") + strresult);
                        }
                    }
                }
                else
                {
                    //Launch the ElmeRa Page.                   
                    if (ResourceDictionary.Resources.GetResource("UpgradeLink").Length > 0)
                        Process.Start(ResourceDictionary.Resources.GetResource("UpgradeLink"));
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("id_web_read - UpgradeAccount: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns true for a mobile-only account, whether the user picks Upgrade or Cancel, and
        /// false otherwise. Main then exits for application id 1, so such accounts never reach the
        /// handlers.
        /// </summary>
        public bool CheckIfMobileOnlyAcc()
        {
            if (objUtil.CheckforMobileOnlyAcc(strUserName))
            {
                if (UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_ACCT_MOBILE_ONLY"), string.Empty, UserControls.MessageBoxFormButtons.UpgradeCancel) == System.Windows.Forms.DialogResult.Yes)
                {
                    UpgradeAccount();
                    return true;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The single argument is read as: digit 0 is the application id, character 1 is the
        /// function code, and the rest names the list file without ".txt". For example, "15MyItems"
        /// means id 1, code 5 and file MyItems.txt. A non-digit first character, or an argument of
        /// one character, throws before the try block.
        /// </summary>
        static void Main(string[] args)
        {
            string strFuncFlag = "";

            if (args.Length == 0 || string.IsNullOrEmpty(args[0]))
            {
                return;
            }
            string appPath = args[0].Trim();
            // Only the first character of the untrimmed argument is used as the id.
            appPath = args[0].Substring(0, 1);
            int appID = Convert.ToInt32(appPath);

            strFuncFlag = args[0].Substring(1, 1);

            Mutex mutex = null;

            try
            {
                RemoteManage objWebmgmet = new RemoteManage(appID);

                int profileIndexNo = 0;
                // A non-numeric code parses as 0, which, like codes 1 to 4, selects profile mode;
                // codes 5 to 9 select per-user naming.
                int.TryParse(strFuncFlag, out profileIndexNo);
                objWebmgmet.SetProfileSecificData(profileIndexNo < 5);

                if (appID == 1 && objWebmgmet.CheckIfMobileOnlyAcc())
                {
                    return;
                }

                // This first switch handles codes that need a prompt or only a message, before the
                // shared mutex is taken. Codes 7, 8 and 9 show a message and exit.
                switch (strFuncFlag.ToLowerInvariant())
                {
                    case "6":
                        // The per-application Backup Now mutex is polled without waiting; if
                        // another instance holds it, this run exits. The guard lasts only until
                        // the using block is left.
                        using (Mutex onlyBackupNowMutex = new Mutex(false, @"Global\" + "ContextMenu_BackupNow" + appPath))
                        {
                            if (!onlyBackupNowMutex.WaitOne(0, false))
                            {
                                return;
                            }
                            if (UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPNOW_STATUS"), string.Empty, UserControls.MessageBoxFormButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
                            {
                                return;
                            }
                            break;
                        }
                    case "7":
                        UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPNOW_CANT_START"),
                            UserControls.MessageBoxFormButtons.Ok);
                        return;
                    case "8":
                        UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPNOW_NO_BKPSET"),
                            UserControls.MessageBoxFormButtons.Ok);
                        return;
                    case "9":
                        UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPNOW_CANT_START_LOGIN"),
                            UserControls.MessageBoxFormButtons.Ok);
                        return;
                }

                // The Global\ prefix makes the mutex visible across all sessions; the application
                // id in the name keeps the applications apart. A run that cannot acquire it within
                // three seconds exits silently.
                mutex = new Mutex(false, @"Global\" + "098F39BC302A4fbc8A45CA7361C8611A" + appPath);

                if (!mutex.WaitOne(3000, false))
                {
                    return;
                }
                switch (strFuncFlag.ToLowerInvariant())
                {
                    case "1":
                        if (args[0].Length < 2)
                        {
                            break;
                        }

                        // Characters from index 2 onward name the list file; an argument of
                        // exactly two characters gives an empty name, so the path ends in just
                        // ".txt".
                        objWebmgmet.SaveBackupSetData(args[0].Substring(2, args[0].Length - 2));
                        break;

                    case "2":
                        objWebmgmet.SaveDefaultBackupSetSchedule();
                        break;

                    case "3":
                        objWebmgmet.ProcessDefaultBksetItems();
                        break;

                    case "4":
                        objWebmgmet.ProcessDefaultSchItems();
                        break;

                    case "5":
                        bool islocked = false;

                        string strLockFlagData = objWebmgmet.objUtil.GetRemoteManageLockSettings(objWebmgmet.strUserName);

                        // The lock string counts only when it has at least 22 characters; a '1' at
                        // index 7 blocks the context-menu change and shows the admin-locked
                        // message.
                        if (!string.IsNullOrEmpty(strLockFlagData) && strLockFlagData.Length >= 22)
                        {
                            if (strLockFlagData[7] == '1')
                            {
                                islocked = true;
                            }
                        }

                        if (islocked)
                        {
                            UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("ERROR_ADMIN_LOCKED_SETTING"),
                                string.Empty,
                                UserControls.MessageBoxFormButtons.Ok);
                            break;
                        }

                        List<string> fileList = new List<string>();

                        // The list file is read here before merging, because a successful merge
                        // deletes it.
                        string filePath = objWebmgmet.localPath + objWebmgmet.IBCOMMON + @"\" + objWebmgmet.strUserName + @"\" + args[0].Substring(2, args[0].Length - 2) + ".txt";
                        objWebmgmet.objUtil.ReadBackupSetData(objWebmgmet.strUserName, "", ref fileList, filePath, true);
                        // During a running backup for a deduplication-server user, the change is
                        // applied only after the user confirms. On No, nothing is merged and the
                        // list file is kept.
                        if (Util.IsBackupRunning(objWebmgmet.strUserName) && UtilDedup.Instance.IsDedupServerUser(objWebmgmet.strUserName))
                        {
                            if (UserControls.MessageBoxForm.Show("Backupset content is changed during ongoing backup operation. Do you like to restart with backup with existing change?", string.Empty, UserControls.MessageBoxFormButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                            {
                                objWebmgmet.AddContextMenuItemsToBackupSet(args[0].Substring(2, args[0].Length - 2));
                                string item = string.Format("<item username=\"{0}\" optype=\"{1}\"/>", objWebmgmet.strUserName, "backup");
                                // For a user name u1 the item is <item username="u1"
                                // optype="backup"/>; the job request goes to the main UI with this
                                // process id and the default set name.
                                TCPClientWrapper.Instance.SendMessage(new ApplicationCommand(ApplicationNames.MAINUI, ApplicationCommands.RUNJOB, item, Process.GetCurrentProcess().Id, objWebmgmet.BACKUPSET_NAME));
                                Thread.Sleep(2000);
                                // Both abort-reason keys are set to "99" before the stop command,
                                // which follows a two-second pause after the job request.
                                objWebmgmet.objUtil.WriteUserProfile(objWebmgmet.localPath + objWebmgmet.IBCOMMON + "\\", objWebmgmet.IBWINIDRIVEINI, objWebmgmet.ELMERAIDRIVE, "ABORT_REASON_sch", "99");
                                objWebmgmet.objUtil.WriteUserProfile(objWebmgmet.localPath + objWebmgmet.IBCOMMON + "\\", objWebmgmet.IBWINIDRIVEINI, objWebmgmet.ELMERAIDRIVE, "ABORT_REASON_backup", "99");
                                objWebmgmet.objUtil.Write_Trace("BackupSet is changed from Context Menu.Terminating the Backup Process");
                                TCPClientWrapper.Instance.SendMessage(new BkpRestStopCommand(objWebmgmet.strUserName, true, "1"));
                            }
                        }
                        else
                        {
                            objWebmgmet.AddContextMenuItemsToBackupSet(args[0].Substring(2, args[0].Length - 2));
                        }

                        if (fileList != null && fileList.Count > 0)
                        {
                            // Drops the header line so that only paths are tested.
                            fileList.RemoveAt(0);

                            // The content-changed notice is sent only when no listed path has a
                            // network UNC form. It names bkpset_name, which is empty if the merge
                            // returned before choosing a set.
                            if (!fileList.Any(item => objWebmgmet.objUtil.GetUNCPath(item).StartsWith(@"\\")))
                            {
                                TCPClientWrapper.Instance.SendMessage(new BackupSetContentChanged(objWebmgmet.strUserName, objWebmgmet.bkpset_name, false, BackupSetChangeType.Undefined, new List<string>(), string.Empty, EnumRequestSource.REMOTEMANAGE) { ProfileName = Util.StripSpecialChars(Util.GetCurrentProfilename()) });
                            }
                        }

                        break;

                    case "6":
                        // Code 6 reaches here only after the earlier confirmation prompt was
                        // accepted.
                        objWebmgmet.AddSchBackupSet(args[0].Substring(2, args[0].Length - 2));
                        break;

                    case "7":
                        break;
                }

                // On the normal path the mutex is released and closed before exit.
                mutex.ReleaseMutex();

                if (mutex != null)
                {
                    mutex.Close();
                }
            }
            catch
            {
                // Any exception from the handlers is swallowed here without logging, and the same
                // release and close are attempted.
                if (mutex != null)
                {
                    mutex.ReleaseMutex();
                }

                if (mutex != null)
                {
                    mutex.Close();
                }
            }
        }
    }
}
